/*
 * Runs continuous acquisition against the simulated QuantumX, shared as the fixture of the
 * "QuantumX" collection; its Uuid addresses the device. xUnit runs tests of one collection one
 * after another, so tests that share the static QXSimpleDAQ state do not overlap. The first test
 * uses an instance of QXSimpleDAQ_, the others the static QXSimpleDAQ. The order is subscribe,
 * StartDAQ, GetDataBlock then GetSignalData or GetSignalDescription, and StopDAQ in finally. After
 * StopDAQ no description is left. A failed start throws with its problems and leaves nothing
 * running.
 */
using System;
using System.Linq;
using SELDAVIK.DeviceComponents;
using Xunit;

namespace SELDAVIK.QuantumX.Tests
{
    /// <summary>
    /// Continuous acquisition through QXSimpleDAQ on the streaming stand-in.
    /// </summary>
    [Collection("QuantumX")]
    public class QXSimpleDAQTests
    {
        private readonly ulong _uuid;

        public QXSimpleDAQTests(SimulatedQuantumX device)
        {
            _uuid = device.Uuid;
        }

        [Fact]
        public void SubscribedSignalsComeInDataBlocksWithValuesTimestampsAndStates()
        {
            var daq = new QXSimpleDAQ_();
            // Ids 1, 2 and 3 given at subscription are the keys that GetSignalData and
            // GetSignalDescription take later. Signal 2 asks for 20 values, and each GetSignalData
            // returns 20.
            daq.SubscribeSignal(_uuid.ToString(), 0, 0, 0, eConnectorTypes.AnalogIn, 1, 1000);
            daq.SubscribeSignal_4(_uuid.ToString(), "AnalogIn_Connector2.Signal1", 2, 20);
            daq.SubscribeDigitalIOSignal(_uuid.ToString(), 1, 3, 1000);
            try
            {
                daq.StartDAQ(false);
                // Each GetDataBlock call fetches the next block, and the data read after it belong
                // to that block.
                daq.GetDataBlock();
                MeasurementValues first;
                Assert.Equal(20, daq.GetSignalData(2, out first));
                daq.GetDataBlock();
                MeasurementValues second;
                Assert.Equal(20, daq.GetSignalData(2, out second));

                // The second block goes on where the first ended, at the signal's rate.
                double step = first.TimeStamps[1] - first.TimeStamps[0];
                Assert.True(step > 0);
                // Checked to six decimal places. For example, with a step of 0.001, the second
                // block starts at the first block's last stamp plus 0.001.
                Assert.Equal(first.TimeStamps[19] + step, second.TimeStamps[0], 6);
                Assert.All(second.States, s => Assert.Equal(eDAQValueState.OK, s));
                Assert.Contains(second.Values, v => v != 0);

                // The signal subscribed with a buffer gets what arrived while the other waited.
                SignalDescription buffered = daq.GetSignalDescription(1);
                // The upper bound of 1000 is the number given for this signal when it was
                // subscribed.
                Assert.InRange(buffered.NumValidMeasurements, 1u, 1000u);
                Assert.Equal(SignalDescription.eMeasValType.DOUBLE, buffered.MeasuringValueType);
                Assert.InRange(daq.GetSignalDescription(3).NumValidMeasurements, 1u, 1000u);
            }
            finally
            {
                daq.StopDAQ();
            }

            // After StopDAQ the subscriptions are gone, so asking for id 1 gives null, and the run
            // recorded no problems.
            Assert.Null(daq.GetSignalDescription(1));
            Assert.Empty(daq.ReadLastProblems());
        }

        [Fact]
        public void AnUnknownSignalIsADAQProblemAndNothingRuns()
        {
            // Connector1 is valid and Connector99 is not, so only the second subscription should
            // make StartDAQ fail.
            QXSimpleDAQ.SubscribeSignal(_uuid, "AnalogIn_Connector1.Signal1", 1, 100);
            QXSimpleDAQ.SubscribeSignal(_uuid, "AnalogIn_Connector99.Signal1", 2, 100);

            var e = Assert.Throws<StartDAQFailedException>(() => QXSimpleDAQ.StartDAQ());

            // Exactly one problem is reported, the unknown reference, so the valid signal adds
            // none.
            DAQProblem problem = Assert.Single(e.DAQProblems);
            Assert.Equal(eDAQErrors.StartDAQFailed, problem.DAQError);
            Assert.Equal(_uuid, problem.UUID);
            Assert.Contains("AnalogIn_Connector99.Signal1", problem.Message);
            Assert.Single(QXSimpleDAQ.ReadLastProblems());
            // Nothing runs after the failed start: the valid id 1 has no description and
            // GetDataBlock throws.
            Assert.Null(QXSimpleDAQ.GetSignalDescription(1));
            Assert.Throws<GetDataBlockFailedException>(() => QXSimpleDAQ.GetDataBlock());
        }

        [Fact]
        public void ASignalIsSubscribedOnceUnderAnIdAndOnlyWithAReference()
        {
            try
            {
                QXSimpleDAQ.SubscribeSignal(_uuid, "AnalogIn_Connector1.Signal1", 1, 10);

                // Id 1 is already taken, so a second subscription under it fails even though its
                // reference differs.
                Assert.Throws<SubscribeSignalFailedException>(() => QXSimpleDAQ.SubscribeSignal(_uuid, "AnalogIn_Connector2.Signal1", 1, 10));
                // A connector type without a signal reference.
                Assert.Throws<SubscribeSignalFailedException>(() => QXSimpleDAQ.SubscribeSignal(_uuid, 0, 0, 0, (eConnectorTypes)2, 2, 10));
            }
            finally
            {
                // StopDAQ is called though nothing was started, to drop the id 1 subscription made
                // here before later tests subscribe again.
                QXSimpleDAQ.StopDAQ();
            }
        }
    }
}

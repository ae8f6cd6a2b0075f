/*
 * Checks the order that DaqMeasurement enforces on the simulated streaming device, one step at a
 * time: AddSignals, then PrepareDaq, then StartDaq, then FillMeasurementValues, then StopDaq. Each
 * test scans and connects its own device instance and disconnects it in a finally block, so the
 * next test in the collection can connect again. A stop throws away the preparation. Another
 * PrepareDaq is needed before the next start, and signals added after a stop take part in that
 * next run.
 */
using System.Linq;
using System.Threading;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Exceptions;
using Xunit;

namespace Seldavik.Api.GenericStreaming.Tests
{
    /// <summary>
    /// Putting these tests in the simulated-device collection makes xUnit run them one at a time,
    /// never alongside the other tests that use the same device.
    /// </summary>
    [Collection(SimulatedDevice.COLLECTION)]
    public class DaqMeasurementTests
    {
        [Fact]
        public void MeasurementRefusesStepsOutOfOrder()
        {
            var device = SimulatedDevice.ScanAndConnect();
            var measurement = new DaqMeasurement();
            try
            {
                // With no signals added, both prepare and stop are refused, and each throws its
                // own exception.
                Assert.Throws<DaqNoSignalsAddedException>(() => measurement.PrepareDaq());
                Assert.Throws<DaqNotStartedException>(() => measurement.StopDaq());

                measurement.AddSignals(device, device.GetAllSignals().Take(1).ToList());
                // Signals are added but not prepared, so start is refused. Preparation is a
                // separate step that start requires.
                Assert.Throws<DaqNoSignalsPreparedException>(() => measurement.StartDaq());
                measurement.PrepareDaq();
                // The measurement is prepared but not started, so filling values is refused just
                // as stopping was.
                Assert.Throws<DaqNotStartedException>(() => measurement.FillMeasurementValues());

                measurement.StartDaq();
                Assert.Throws<DaqAlreadyStartedException>(() => measurement.StartDaq());
                // While the measurement runs, its signal set is fixed. Adding signals throws the
                // same already-started exception as a second start.
                Assert.Throws<DaqAlreadyStartedException>(() => measurement.AddSignals(device, device.GetAllSignals()));
                measurement.StopDaq();
                Assert.False(measurement.IsRunning);
                Assert.Throws<DaqNotStartedException>(() => measurement.StopDaq());
                // Stopping clears the prepared state, so a restart without a new PrepareDaq fails.
                Assert.Throws<DaqNoSignalsPreparedException>(() => measurement.StartDaq());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void MeasurementRunsAgainAfterStopWithTheNewlyAddedSignals()
        {
            var device = SimulatedDevice.ScanAndConnect();
            var measurement = new DaqMeasurement();
            var signals = device.GetAllSignals();
            try
            {
                measurement.AddSignals(device, signals.Take(1).ToList());
                measurement.PrepareDaq();
                measurement.StartDaq();
                measurement.StopDaq();

                measurement.AddSignals(device, signals);
                // The first signal is added, and then all three are added. The result is three
                // signals, not four, so the earlier signal is not counted twice.
                Assert.Equal(3, measurement.Signals.Count);
                measurement.PrepareDaq();
                measurement.StartDaq();
                // The pause lets the stream deliver data before FillMeasurementValues copies it
                // into the signals.
                Thread.Sleep(300);
                measurement.FillMeasurementValues();
                measurement.StopDaq();
                // Every signal must have received values in the second run, including the two
                // added after the stop.
                Assert.All(signals, signal => Assert.True(signal.ContinuousMeasurementValues.UpdatedValueCount > 0, signal.Name));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void SignalsOfAnotherDeviceOrOfADisconnectedDeviceAreRefused()
        {
            var device = SimulatedDevice.ScanAndConnect();
            var measurement = new DaqMeasurement();
            try
            {
                // A newly scanned instance of the same device does not own these signal objects,
                // so adding them under it is refused.
                Assert.Throws<UnknownSignalException>(() => measurement.AddSignals(SimulatedDevice.Scan(), device.GetAllSignals()));

                measurement.AddSignals(device, device.GetAllSignals());
                DaqEnvironment.GetInstance().Disconnect(device);
                // The device is disconnected after AddSignals, so PrepareDaq fails. The connection
                // error comes back as the inner exception of the prepare failure.
                Assert.IsType<DeviceNotConnectedException>(Assert.Throws<PrepareDaqFailedException>(() => measurement.PrepareDaq()).InnerException);
                // A failed prepare leaves nothing prepared, so start is still refused.
                Assert.Throws<DaqNoSignalsPreparedException>(() => measurement.StartDaq());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }
    }
}

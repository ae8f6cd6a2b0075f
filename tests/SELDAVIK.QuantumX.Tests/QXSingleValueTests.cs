/*
 * Reads values from the shared simulated module through two entry points: QXSimpleDAQ_ instance
 * methods, which take the device id as a string, and QXSimpleDAQ static methods, which take it as
 * a number. One test reads single points three ways and checks each against its connector's
 * amplitude. The other compares the value states of a device shot with those of a system shot. In
 * both, an unknown address or device id must throw the method's own failure exception.
 */
using System;
using System.Linq;
using SELDAVIK.DeviceComponents;
using Xunit;

namespace SELDAVIK.QuantumX.Tests
{
    /// <summary>
    /// Single points and single/system shots through QXSimpleDAQ. The simulated module has sines of
    /// amplitude 5 (connector 1, bridge) and 2 (connector 2) and no sensor on connector 3.
    /// </summary>
    [Collection("QuantumX")]
    public class QXSingleValueTests
    {
        private readonly ulong _uuid;

        /// <summary>
        /// xUnit hands every class in the "QuantumX" collection the same fixture instance, so these
        /// tests share one connection and its id.
        /// </summary>
        public QXSingleValueTests(SimulatedQuantumX device)
        {
            _uuid = device.Uuid;
        }

        [Fact]
        public void SinglePointsAreReadByNumbersReferenceAndScale()
        {
            var daq = new QXSimpleDAQ_();
            float byNumbers;
            double byReference, electrical;
            daq.GetSinglePoint(_uuid.ToString(), 0, 0, 0, eConnectorTypes.AnalogIn, out byNumbers);
            daq.GetSinglePoint_3(_uuid.ToString(), "AnalogIn_Connector2.Signal1", out byReference);
            // Connector index 0 is read with the electrical scale instead of the physical one.
            daq.GetSinglePoint_2(_uuid.ToString(), 0, 0, eScaleType.SCALETP_ELECTRICAL, out electrical);

            Assert.InRange(byNumbers, -5f, 5f);
            Assert.InRange(byReference, -2, 2);
            // The bridge's electrical range is +-2 mV/V for +-5 kN.
            Assert.InRange(electrical, -1, 1);

            // Connector 9 does not exist on the module, so the reference cannot be resolved.
            var e = Assert.Throws<GetSinglePointFailedException>(() => QXSimpleDAQ.GetSinglePoint(_uuid, "AnalogIn_Connector9.Signal1", out byReference));
            Assert.Equal("Error: Wrong address for multiplexer.", e.Message);
            // The fixture's id plus one names no connected device.
            Assert.Throws<GetSinglePointFailedException>(() => QXSimpleDAQ.GetSinglePoint(_uuid + 1, 0, 0, eScaleType.SCALETP_PHYS, out electrical));
        }

        [Fact]
        public void ShotsGiveEverySignalWithItsState()
        {
            double[] values;
            eDAQValueState[] states;
            new QXSimpleDAQ_().GetSingleShot(_uuid.ToString(), true, out values, out states);

            // connectors 1-3, then the digital pins 1 and 2
            Assert.Equal(5, values.Length);
            // Connector 3 has no sensor and is reported as positive overflow, and every other
            // entry is OK.
            Assert.Equal(new[] { eDAQValueState.OK, eDAQValueState.OK, eDAQValueState.PosOVR, eDAQValueState.OK, eDAQValueState.OK }, states);
            Assert.InRange(values[0], -5, 5);

            double[] systemValues;
            eDAQValueState[] systemStates;
            QXSimpleDAQ_.GetSystemShot(true, out systemValues, out systemStates);
            // Equal states mean the system shot lists the same five signals in the same order.
            Assert.Equal(states, systemStates);

            Assert.Throws<GetSingleShotFailedException>(() => QXSimpleDAQ.GetSingleShot(_uuid + 1, true, out values, out states));
        }
    }
}

using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Xunit;

namespace Seldavik.Api.Pmx.Tests
{
    [Collection(SimulatedPmx.COLLECTION)]
    public class PmxDeviceTests
    {
        // P1
        [Fact]
        public void ScannedDeviceConnectsAndReadsSlotsConnectorsPinsAndSensors()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                Assert.Equal("0009E5000301", device.SerialNo);
                var connectionInfo = Assert.IsType<EthernetConnectionInfo>(device.ConnectionInfo);
                Assert.Equal(15003, connectionInfo.Port);

                var analogIn = device.Connectors.OfType<PmxAnalogInConnector>().ToList();
                Assert.Equal(new[] { "1,1", "1,2", "1,3", "1,4" }, analogIn.Select(c => c.GetUniqueID()));
                Assert.Equal("PX1-0001", analogIn[0].AmplifierSerialNumber);
                var bridge = Assert.IsType<BridgeSensor>(((PmxAnalogInChannel)analogIn[0].Channels[0]).Sensor);
                Assert.Equal(2.5m, bridge.PreferredExcitationVoltage);
                Assert.IsType<VoltageSensor>(((PmxAnalogInChannel)analogIn[1].Channels[0]).Sensor);
                Assert.IsType<CurrentSensor>(((PmxAnalogInChannel)analogIn[2].Channels[0]).Sensor);
                Assert.IsType<FrequencySensor>(((PmxAnalogInChannel)analogIn[3].Channels[0]).Sensor);
                Assert.Equal("Ch1.2", analogIn[1].Channels[0].Name);
                Assert.Equal(100m, analogIn[1].Channels[0].Signals[0].SampleRate);

                var digital = device.Connectors.OfType<PmxDigitalConnector>().ToList();
                Assert.Equal(32, digital.Count);
                Assert.Equal(16, digital.Count(c => c.Direction == DirectionType.Input));
                Assert.Equal("2,2,16", digital.Last().GetUniqueID());
                Assert.Equal(2, device.Connectors.OfType<PmxAnalogOutConnector>().Count());
                Assert.Equal(2, device.Connectors.OfType<PmxVirtualConnector>().Count());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }
    }
}

using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Mgc.Channels;
using Seldavik.Api.Mgc.Connectors;
using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Xunit;

namespace Seldavik.Api.Mgc.Tests
{
    [Collection(SimulatedMgc.COLLECTION)]
    public class MgcDeviceTests
    {
        // M1
        [Fact]
        public void ScannedDeviceConnectsAndReadsSlotsAmplifiersConnectorsCanAndOutputs()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                Assert.Equal("0009E5000401", device.SerialNo);
                Assert.Equal(15004, Assert.IsType<EthernetConnectionInfo>(device.ConnectionInfo).Port);

                var analogIn = device.Connectors.OfType<MgcAnalogInConnector>().ToList();
                Assert.Equal(new[] { "1,1", "2,1", "2,2", "2,3", "2,4" }, analogIn.Select(c => c.GetUniqueID()));
                Assert.Equal(AmplifierType.ML55, analogIn[0].AmplifierType);
                Assert.Equal("MA1-0001", analogIn[0].AmplifierSerialNumber);
                Assert.Equal(ConnectionBoardType.NoAP, analogIn[0].ConnectionBoardType);
                Assert.Equal(AmplifierType.ML801, analogIn[1].AmplifierType);

                var can = device.Connectors.OfType<MgcCanConnector>().ToList();
                Assert.Equal(2, can.Count);
                Assert.Equal(new[] { 2, 1 }, can.Select(c => c.Channels.Count));
                Assert.Equal(293, ((CanBusSensor)((MgcCanInChannel)can[1].Channels[0]).Sensor).MessageID);

                var digital = device.Connectors.OfType<MgcDigitalConnector>().ToList();
                Assert.Equal(16, digital.Count);
                Assert.Equal(8, digital.Count(c => c.Direction == DirectionType.Input));
                var analogOut = device.Connectors.OfType<MgcAnalogOutConnector>().ToList();
                Assert.Equal(10, analogOut.Count);
                Assert.Equal(ConnectionBoardType.AP78, analogOut.Last().ConnectionBoardType);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }
    }
}

/*
 * Checks the QuantumX device as DaqEnvironment scans it, and the skills it reports when queried
 * with the flag true, as the Offline test names have it: jack type, sample rates per data-rate
 * domain, sensor and scaling types, CAN bit rates and filters. The scan tests take the single
 * scanned device and change its state in place, such as its data-rate domain or connectors, before
 * each query. Each query therefore sees the device as the lines above it left it.
 */
using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.SensorDB.Enums;
using Xunit;

namespace Seldavik.Api.QuantumX.Tests
{
    /// <summary>
    /// The QuantumX family as DaqEnvironment loads it from DeviceDriver.plugins: scan of the
    /// simulated device of SimulatedDevices.ini, and the skills of the shipped QuantumXSkills.json.
    /// </summary>
    public class QuantumXFamilyTests
    {
        /// <summary>
        /// Serial number the scanned simulated device must report, checked first among its five
        /// identity strings.
        /// </summary>
        private const string QX_UUID = "0009E5000101";

        [Fact]
        public void Scan_GivesTheSimulatedQuantumXDeviceWithItsPorts()
        {
            // Scan must find exactly one device for the family, since Assert.Single fails on none
            // or several.
            var devices = DaqEnvironment.GetInstance().Scan("QuantumX");

            var device = Assert.IsType<QuantumXDevice>(Assert.Single(devices));
            Assert.Equal(new[] { QX_UUID, "QX-Sim-1", "MX840B", "MX840B", "4.40.2.0" },
                new[] { device.SerialNo, device.Name, device.Model, device.ModuleLabel, device.FirmwareVersion });
            var connectionInfo = Assert.IsType<StreamingConnectionInfo>(device.ConnectionInfo);
            Assert.Equal("127.0.0.1", connectionInfo.IpAddress);
            // Control, streaming and HTTP ports are compared as one array, so a swap between two
            // of them fails as well.
            Assert.Equal(new[] { 15001, 17411, 18080 }, new[] { connectionInfo.Port, connectionInfo.StreamingPort, connectionInfo.HttpPort });
            Assert.Equal("4.0.0.0", device.MinimumFirmwareVersionSupported);
        }

        [Fact]
        public void OfflineJackType_OfADeviceWithoutLabelComesFromTheDefaultAmplifier()
        {
            // A device made from an IP address alone has no module label, so its jack type can
            // only come from the default amplifier.
            var device = new QuantumXDevice("127.0.0.1");
            Assert.Equal("D-SUB-15HD", device.GetSupportedJackType(new QuantumXAnalogInSignal(), true));
        }

        [Fact]
        public void OfflineSkills_FollowTheDataRateDomainOfTheDevice()
        {
            var device = (QuantumXDevice)DaqEnvironment.GetInstance().Scan("QuantumX").Single();
            var signal = new QuantumXAnalogInSignal { SampleRate = 600 };

            device.DataRateDomain = DataRateDomainType.Classic;
            Assert.Contains(19200m, device.GetSupportedSampleRates(signal, true));
            Assert.Contains(SensorType.Bridge, device.GetSupportedSensorTypes(null, true));
            Assert.Contains(ScalingType.Polynomial, device.GetSupportedScalingTypes(null, true));
            // The CAN bit rates list is empty until a CAN connector is on the device; adding one
            // makes the four rates from 125000 to 1000000 appear.
            Assert.Empty(device.GetSupportedCanBitRates());
            device.Connectors.Add(new QuantumXCanConnector());
            Assert.Equal(new[] { 125000, 250000, 500000, 1000000 }, device.GetSupportedCanBitRates());

            // Switching the domain changes the offered rates at once: 40000 is offered, and 19200
            // from the Classic domain is gone.
            device.DataRateDomain = DataRateDomainType.Decimal;
            Assert.Contains(40000m, device.GetSupportedSampleRates(signal, true));
            Assert.DoesNotContain(19200m, device.GetSupportedSampleRates(signal, true));

            device.DataRateDomain = DataRateDomainType.Binary;
            // In the Binary domain a power-of-two rate, 32768 = 2^15, is offered.
            Assert.Contains(32768m, device.GetSupportedSampleRates(signal, true));
        }

        [Fact]
        public void OfflineFilters_AreOneFilterPerTypeAndFrequencyAndFrequenciesFollowTheSelectedType()
        {
            var device = (QuantumXDevice)DaqEnvironment.GetInstance().Scan("QuantumX").Single();
            // The signal is placed under a channel and a connector added to the device before
            // filters are asked for; its selected Butterworth filter is what the later frequency
            // query uses.
            var signal = new QuantumXAnalogInSignal { SampleRate = 600, SelectedFilter = new ButterworthFilter() };
            var channel = new QuantumXAnalogInChannel();
            channel.Signals.Add(signal);
            var connector = new QuantumXAnalogInConnector();
            connector.Channels.Add(channel);
            device.Connectors.Add(connector);

            var filters = device.GetSupportedFilters(signal, true);
            // The list holds one object per filter type and frequency, so NoFilter appears once
            // and Bessel 15 times, once per frequency.
            Assert.Single(filters.OfType<NoFilter>());
            Assert.Equal(15, filters.OfType<BesselFilter>().Count());
            Assert.Contains(filters.OfType<ButterworthFilter>(), f => f.Frequency == 3200m);
            Assert.Equal(15, device.GetSupportedFilterFrequencies(signal.SelectedFilter, true).Count);

            // A filter type the skills do not list has no frequencies.
            signal.SelectedFilter = new LinearPhaseFilter();
            Assert.Empty(device.GetSupportedFilterFrequencies(signal.SelectedFilter, true));
        }
    }
}

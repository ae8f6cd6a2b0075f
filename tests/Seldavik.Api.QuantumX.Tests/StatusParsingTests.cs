/*
 * Feeds hand-built Status elements, one at a time, to the private status parser of the device's
 * CommunicationManager, and checks the statuses it files by StatusType. xUnit builds a new class
 * instance per test, so each test starts from a device holding one analog-in connector at position
 * 1 with one channel at address 1. A Status element names its owner by connector and channel, and
 * one that names no existing owner yields nothing. The FBG test adds a second connector to this
 * same list before it parses.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Statuses;
using Xunit;

namespace Seldavik.Api.QuantumX.Tests
{
    /// <summary>
    /// The module status elements as the device status list gives them (busy, TEDS, per-channel
    /// bits), parsed into device statuses for the connectors and channels of a device.
    /// </summary>
    public class StatusParsingTests
    {
        private readonly QuantumXDevice _device = new QuantumXDevice("127.0.0.1");
        /// <summary>
        /// Automatic TEDS use is the mode in which a valid TEDS reads as TedsValid; the TEDS test
        /// switches it off to get the other value.
        /// </summary>
        private readonly QuantumXAnalogInChannel _channel = new QuantumXAnalogInChannel { XmlAddressPosition = 1, TedsUsageMode = TedsUsageMode.AUTOMATIC_AT_ASSIGNMENT };
        private readonly QuantumXAnalogInConnector _connector = new QuantumXAnalogInConnector { Position = 1, XmlAddressPosition = 1 };

        public StatusParsingTests()
        {
            _connector.Channels.Add(_channel);
            // The connector list is replaced rather than appended to, so only this connector, and
            // any a test adds, can own a status.
            _device.Connectors = new List<Connector> { _connector };
        }

        [Fact]
        public void ChannelBits_GiveConnectedOverflowParamBusyTestSignalAndShunt()
        {
            // bit0 clear = connected, bit5 overflow, bit6 parametrization busy, bit8 test signal, bit13 shunt
            var statuses = Parse(Status(0x8000, 0x20 | 0x40 | 0x100 | 0x2000));

            // All five bits are set in one value, so a single parse yields a connected, overflow,
            // busy, test-signal and shunt status, each under its own key.
            Assert.Equal(ChannelConnectedValueType.IsConnected, Single<ChannelConnectedStatus>(statuses, StatusType.ChannelConnected).Value);
            Assert.Equal(ChannelOverflowValueType.MeasValOverflow, Single<ChannelOverflowStatus>(statuses, StatusType.ChannelOverflow).Value);
            Assert.Equal(ConnectorParamBusyValueType.Busy, Single<ConnectorParamBusyStatus>(statuses, StatusType.ConnectorBusy).Value);
            Assert.Equal(QuantumXTestSignalActiveValueType.Active, Single<QuantumXChannelTestSignalActiveStatus>(statuses, StatusType.ChannelTestSignalActive).Value);
            var shunt = Single<QuantumXConnectorShuntStatus>(statuses, StatusType.ConnectorShuntEnabled);
            Assert.Equal(ShuntMode.Enabled, shunt.Value);
            // The shunt status points at the connector that owns the channel, not at the channel
            // itself.
            Assert.Same(_connector, shunt.Connector);

            // With only bit0 set, the channel reads as not connected and the other bits give their
            // cleared values, such as no overflow and shunt disabled.
            statuses = Parse(Status(0x8000, 0x1));
            Assert.Equal(ChannelConnectedValueType.NotConnected, Single<ChannelConnectedStatus>(statuses, StatusType.ChannelConnected).Value);
            Assert.Equal(ChannelOverflowValueType.NoMeasValOverflow, Single<ChannelOverflowStatus>(statuses, StatusType.ChannelOverflow).Value);
            Assert.Equal(ShuntMode.Disabled, Single<QuantumXConnectorShuntStatus>(statuses, StatusType.Shunt).Value);
        }

        [Fact]
        public void FbgChannel_IsConnectedWhenBit4IsSet()
        {
            var fbgChannel = new QuantumXFbgChannel { XmlAddressPosition = 1 };
            var fbgConnector = new QuantumXFbgConnector { XmlAddressPosition = 2 };
            fbgConnector.Channels.Add(fbgChannel);
            _device.Connectors.Add(fbgConnector);

            // For an FBG channel, 0x10 (bit4 set) gives connected, while 0x1, which lacks bit4,
            // gives not connected.
            Assert.Equal(ChannelConnectedValueType.IsConnected, Single<ChannelConnectedStatus>(Parse(Status(0x8000, 0x10, connector: 2)), StatusType.ChannelConnected).Value);
            Assert.Equal(ChannelConnectedValueType.NotConnected, Single<ChannelConnectedStatus>(Parse(Status(0x8000, 0x1, connector: 2)), StatusType.ChannelConnected).Value);
        }

        [Fact]
        public void TedsStatus_IsStoredUnderTheTypeTheTedsJobsRead()
        {
            // Status id 8 with value 1 yields a TEDS status, filed under ChannelTeds and tied to
            // the channel at address 1.
            var status = Single<ChannelTedsStatus>(Parse(Status(8, 1)), StatusType.ChannelTeds);

            Assert.Equal(TedsValidationValueType.TedsValid, status.Value);
            Assert.Same(_channel, status.Channel);

            // A TEDS the channel does not use counts as validated but deactivated.
            _channel.TedsUsageMode = TedsUsageMode.Off;
            Assert.Equal(TedsValidationValueType.TedsValidatedButDeactivated, Single<ChannelTedsStatus>(Parse(Status(8, 1)), StatusType.ChannelTeds).Value);
        }

        [Fact]
        public void DeviceBusy_AndStatusesOfUnknownChannelsAreDropped()
        {
            // Value 1 of this status id marks the device busy; value 0 gives ClearUiBlockingLayer
            // rather than a plain not-busy value.
            Assert.Equal(DeviceBusyValueType.DeviceIsBusy, Single<DeviceBusyStatus>(Parse(Status(0x400000, 1)), StatusType.DeviceBusyState).Value);
            Assert.Equal(DeviceBusyValueType.ClearUiBlockingLayer, Single<DeviceBusyStatus>(Parse(Status(0x400000, 0)), StatusType.DeviceBusyState).Value);

            // A connector or channel that the device lacks drops the status entirely, so the
            // dictionary does not even get an empty key.
            Assert.Empty(Parse(Status(0x8000, 0x20, connector: 5)));
            Assert.Empty(Parse(Status(0x8000, 0x20, channel: 3)));
        }

        /// <summary>
        /// Connector and channel default to 1, which points at the fixture's own connector and
        /// channel.
        /// </summary>
        private static XElement Status(uint statusId, ulong value, int connector = 1, int channel = 1)
        {
            return new XElement("Status",
                new XElement("StatusId", statusId),
                new XElement("Value", value),
                new XElement("Connector", connector),
                new XElement("Channel", channel));
        }

        /// <summary>
        /// Reflection reaches the private parser by its name. If the method is renamed, GetMethod
        /// returns null and the Invoke call fails; if its parameters change, Invoke throws. Either
        /// way every test here fails. The parser adds to the dictionary passed in, so a fresh
        /// dictionary per call keeps separate parses apart.
        /// </summary>
        private Dictionary<StatusType, List<DeviceStatus>> Parse(XElement statusElement)
        {
            // The parser of CommunicationManager that GetDeviceStatusList runs for every Status
            // element of the module status string.
            var statuses = new Dictionary<StatusType, List<DeviceStatus>>();
            typeof(CommunicationManager)
                .GetMethod("ParseStatusElementAndAddToList", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(_device.ComManager, new object[] { statusElement, statuses });
            return statuses;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException when the parser filed nothing under
        /// the type, and Assert.Single fails when the list holds more than one status.
        /// </summary>
        private static T Single<T>(Dictionary<StatusType, List<DeviceStatus>> statuses, StatusType statusType) where T : DeviceStatus
        {
            return Assert.IsType<T>(Assert.Single(statuses[statusType]));
        }
    }
}

/*
 * Tests the logic of the Device base class itself, with TestDevice.WithChannels supplying a small
 * tree of connectors, channels and signals. The tests cover finding items in the tree, the
 * device's unique id, zero balancing from queued single values, and Find with its connection info
 * mapping. Feed loads the values that TestDevice.ReadSingleMeasurementValue hands out one per
 * read. The balancing test then expects the balanced channels, in order, in
 * TestDevice.AssignedZeros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Xunit;

namespace Seldavik.Api.Common.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void BrowsingFindsEachItemWhereItSits()
        {
            // This builds connector "1" with signal "1,1,1" and connector "2" with signals "2,1,1"
            // and "2,1,2". The test then picks connector "2", channel "2,1" and signal "2,1,2".
            var device = TestDevice.WithChannels(1, 2);
            var connector = device.Connectors[1];
            var channel = (TestChannel)connector.Channels[0];
            var signal = (TestSignal)channel.Signals[1];
            var sensor = new VoltageSensor();
            channel.Sensor = sensor;
            var filter = new NoFilter();
            signal.SelectedFilter = filter;
            // The foreign device's ids repeat the first connector's, so the null and false results
            // below show that lookups match objects rather than ids.
            var foreign = TestDevice.WithChannels(1);

            Assert.Equal(new[] { "1,1,1", "2,1,1", "2,1,2" }, device.GetAllSignals().Select(s => s.GetUniqueID()));
            Assert.Same(connector, device.FindConnector(channel));
            Assert.Same(connector, device.FindConnector(signal));
            Assert.Same(channel, device.FindChannel(signal));
            Assert.Same(channel, device.FindChannel(sensor));
            Assert.Same(signal, device.FindSignal(filter));
            Assert.True(device.IsConnectorPartOfDevice(connector) && device.IsChannelPartOfDevice(channel) && device.IsSignalPartOfDevice(signal));

            Assert.Null(device.FindChannel(foreign.Connectors[0].Channels[0].Signals[0]));
            Assert.Null(device.FindChannel(new VoltageSensor()));
            Assert.Null(device.FindSignal(new NoFilter()));
            Assert.False(device.IsConnectorPartOfDevice(foreign.Connectors[0]));
            Assert.False(device.IsChannelPartOfDevice(foreign.Connectors[0].Channels[0]));
            Assert.False(device.IsSignalPartOfDevice(foreign.Connectors[0].Channels[0].Signals[0]));
        }

        [Fact]
        public void ADeviceIsKnownBySerialNumberOrElseByItsAddress()
        {
            var device = new TestDevice { ConnectionInfo = new EthernetConnectionInfo { IpAddress = "127.0.0.1" } };

            // Without a serial number the id falls back to the Ethernet address, and once a serial
            // is set it takes over.
            Assert.Equal("127.0.0.1", device.GetUniqueID());
            device.SerialNo = "SN7";
            Assert.Equal("SN7", device.GetUniqueID());
        }

        [Fact]
        public void ZeroBalanceMovesTheOffsetByTheMeanOfTheValidValuesOffTheTarget()
        {
            var device = TestDevice.WithChannels(1, 1);
            var first = device.Connectors[0].Channels[0];
            var second = device.Connectors[1].Channels[0];
            ((IZero)first).Zero = new Zero(0.5, 1.0, false);
            // Each channel gets three reads, matching the count of 3 passed to SetZeroBalance.
            Feed(device, first, 2.0, 4.0, 6.0);
            // The overflow read is left out of the mean, so this channel's mean is (1 + 3) / 2 =
            // 2.
            Feed(device, second, 1.0, Device.Overflow, 3.0);

            var done = device.SetZeroBalance(new List<Channel> { first, second }, out var problems, 3);

            Assert.True(done);
            Assert.Empty(problems);
            // Starting from the 0.5 and 1.0 passed to Zero, the mean of 2, 4 and 6 is 4, so the
            // expected offset is 0.5 + 4 - 1.0 = 3.5.
            Assert.Equal(0.5 + 4.0 - 1.0, ((IZero)first).Zero.Offset, 9);
            // The second channel starts from a default Zero, and its expected offset equals the
            // mean of its valid reads, 2.
            Assert.Equal(2.0, ((IZero)second).Zero.Offset, 9);
            // Both channels are handed to AssignZero in the order they were listed.
            Assert.Equal(new[] { first, second }, device.AssignedZeros);
        }

        [Fact]
        public void ZeroBalanceLeavesInhibitedUnusableAndOverflowingChannels()
        {
            var device = TestDevice.WithChannels(1, 1, 0);
            var inhibited = device.Connectors[0].Channels[0];
            var overflowing = device.Connectors[1].Channels[0];
            var withoutSignal = device.Connectors[2].Channels[0];
            ((IZero)inhibited).Zero.IsZeroBalancingInhibited = true;
            // The inhibited channel gets no queued values, so any read of its signal would throw
            // in TestDevice's dictionary lookup.
            Feed(device, overflowing, Device.Overflow);

            // Each channel gets one read, and the third channel has no signal at all.
            var done = device.SetZeroBalance(new List<Channel> { inhibited, overflowing, withoutSignal }, out var problems, 1);

            Assert.False(done);
            // The call reports failure with exactly these three problem kinds in this order, and
            // no channel is assigned.
            Assert.Equal(new[] { typeof(ValueNotAssignedWarning), typeof(TypeNotSupportedError), typeof(OperationFailedError) }, problems.Select(p => p.GetType()));
            Assert.Empty(device.AssignedZeros);
            // The failed balance leaves the overflowing channel's offset at 0.
            Assert.Equal(0, ((IZero)overflowing).Zero.Offset);
        }

        [Fact]
        public void FindTakesTheAddressInTheDevicesOwnKindOrRefusesIt()
        {
            var device = new TestDevice();

            Assert.True(device.Find(new EthernetConnectionInfo { IpAddress = "127.0.0.1", Port = 5001 }, out var problems));
            Assert.Empty(problems);
            // A successful Find has run TestDevice.RefreshDeviceInfo, the only place that sets
            // IsRefreshed.
            Assert.True(device.IsRefreshed);
            // TestDevice.MapConnectionInfo turns the Ethernet address into a
            // StreamingConnectionInfo with the same address and port.
            var connectionInfo = Assert.IsType<StreamingConnectionInfo>(device.ConnectionInfo);
            Assert.Equal("127.0.0.1:5001", connectionInfo.ToString());

            // MapConnectionInfo returns null for any other kind, and Find then answers false with
            // a single ConnectionNotSupportedError.
            Assert.False(new TestDevice().Find(new OtherConnectionInfo(), out problems));
            Assert.IsType<ConnectionNotSupportedError>(Assert.Single(problems));
            Assert.Throws<ArgumentNullException>(() => device.Find(null, out problems));
        }

        /// <summary>
        /// The values the channel's first signal reads, one per read; Device.Overflow reads as overflow.
        /// </summary>
        private static void Feed(TestDevice device, Channel channel, params double[] values)
        {
            // The timestamps are the positions 0, 1, 2 and so on. A value equal to Device.Overflow
            // gets the overflow state, and every other value is valid.
            device.Values[channel.Signals[0]] = new Queue<MeasurementValue>(values.Select((v, i) =>
                new MeasurementValue(v, i, v == Device.Overflow ? MeasurementValueState.Overflow : MeasurementValueState.Valid)));
        }

        /// <summary>
        /// This empty ConnectionInfo subtype is one that TestDevice cannot map.
        /// </summary>
        private class OtherConnectionInfo : ConnectionInfo
        {
        }
    }
}

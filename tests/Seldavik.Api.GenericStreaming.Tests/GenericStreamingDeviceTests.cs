/*
 * Tests the streaming device family end to end against the simulated device. It covers scan
 * results and connection info, connect, reconnect and disconnect events, the layout of signals,
 * channels and connectors, and a short continuous measurement. Tests that need a live device
 * connect through SimulatedDevice.ScanAndConnect and disconnect in finally. The others only scan a
 * fresh instance. The event test subscribes to the static MessageBroker events and counts them
 * with semaphores, filtering by device ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Common.Messaging;
using Seldavik.Api.GenericStreaming.SkillReaders;
using Xunit;

namespace Seldavik.Api.GenericStreaming.Tests
{
    [Collection(SimulatedDevice.COLLECTION)]
    public class GenericStreamingDeviceTests
    {
        [Fact]
        public void ScannedDeviceConnectsViaTheStreamListsItsSignalsAndMeasures()
        {
            var device = SimulatedDevice.ScanAndConnect();
            try
            {
                var signals = device.GetAllSignals();
                // Signal IDs come in this order, and the rates line up with them: Force and
                // Pressure at 100, Temperature at 10.
                Assert.Equal(new[] { "Force", "Pressure", "Temperature" }, signals.Select(signal => signal.GetUniqueID()));
                Assert.Equal(new[] { 100m, 100m, 10m }, signals.Select(signal => signal.SampleRate));
                // The channel of the first signal implements IUnit, and its unit is the force unit
                // N.
                Assert.Equal("N", ((IUnit)device.FindChannel(signals[0])).Unit);

                var measurement = new DaqMeasurement();
                measurement.AddSignals(device, signals);
                measurement.PrepareDaq();
                measurement.StartDaq();
                // Half a second of streaming gives roughly five Temperature samples at 10 per
                // second and about fifty for the two 100-per-second signals. That is enough for
                // the more-than-one check below.
                Thread.Sleep(500);
                measurement.FillMeasurementValues();
                measurement.StopDaq();

                foreach (var signal in signals)
                {
                    var values = signal.ContinuousMeasurementValues;
                    Assert.True(values.UpdatedValueCount > 1, signal.Name);
                    // Only the first UpdatedValueCount timestamps are compared.
                    var timestamps = values.Timestamps.Take(values.UpdatedValueCount).ToList();
                    // Neighbouring timestamps must differ by exactly one sample period, to six
                    // decimals. For example, 1/100 = 0.01 s for Force and 1/10 = 0.1 s for
                    // Temperature.
                    Assert.All(timestamps.Zip(timestamps.Skip(1), (first, second) => second - first),
                        step => Assert.Equal(1 / (double)signal.SampleRate, step, 6));
                }
                var force = signals[0].ContinuousMeasurementValues;
                // Force values must stay within ±250 and must not all be equal, so the stream
                // really delivers a changing signal.
                Assert.All(force.Values.Take(force.UpdatedValueCount), value => Assert.InRange(value, -250, 250));
                Assert.True(force.Values.Take(force.UpdatedValueCount).Distinct().Count() > 1);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void ScanFindsTheFamilysDevicesWithTheirStreamAndRefusesUnknownFamilies()
        {
            var environment = DaqEnvironment.GetInstance();
            var device = SimulatedDevice.Scan();

            // The scan reports the serial number, the same text for Model and ModuleLabel, and a
            // streaming connection info with separate streaming and HTTP ports.
            Assert.Equal(SimulatedDevice.UUID, device.SerialNo);
            Assert.Equal("CX23R", device.Model);
            Assert.Equal("CX23R", device.ModuleLabel);
            Assert.True(device.IsConnectable);
            var connectionInfo = Assert.IsType<StreamingConnectionInfo>(device.ConnectionInfo);
            Assert.Equal("127.0.0.1", connectionInfo.IpAddress);
            Assert.Equal(17412, connectionInfo.StreamingPort);
            Assert.Equal(18081, connectionInfo.HttpPort);

            // Scanning by a list of family names finds the same device as scanning by a single
            // name.
            Assert.Contains(environment.Scan(new List<string> { "GenericStreaming" }), scanned => scanned.SerialNo == SimulatedDevice.UUID);
            Assert.IsType<GenericStreamingSkillReader>(environment.GetSkillReader("GenericStreaming"));
            // An unknown family and an empty family name fail with different exceptions.
            Assert.Throws<DeviceFamilyNotFoundException>(() => environment.Scan("NoSuchFamily"));
            Assert.Throws<FamilyNameNotSetException>(() => environment.Scan(""));
        }

        [Fact]
        public void ConnectReconnectAndDisconnectRaiseTheirEvents()
        {
            var environment = DaqEnvironment.GetInstance();
            var device = SimulatedDevice.Scan();
            var connected = new SemaphoreSlim(0);
            var disconnected = new SemaphoreSlim(0);
            // Both handlers count only events for this device's ID, because the broker events are
            // static and other devices could raise them too.
            EventHandler<DeviceEventArgs> onConnected = (sender, e) => { if (e.UniqueDeviceID == SimulatedDevice.UUID) connected.Release(); };
            EventHandler<DeviceEventArgs> onDisconnected = (sender, e) => { if (e.UniqueDeviceID == SimulatedDevice.UUID) disconnected.Release(); };
            MessageBroker.DeviceConnected += onConnected;
            MessageBroker.DeviceDisconnected += onDisconnected;
            try
            {
                // Connect returns true and raises DeviceConnected. The wait gives the event up to
                // five seconds to arrive.
                Assert.True(environment.Connect(device, out _));
                Assert.True(device.IsConnected);
                Assert.True(connected.Wait(5000));

                // Reconnect must raise a disconnect event and a connect event, and the device must
                // end up connected. If it fails, the problems become the assertion message.
                Assert.True(environment.Reconnect(device, out var problems), problems.BuildReadableString());
                Assert.True(device.IsConnected);
                Assert.True(disconnected.Wait(5000));
                Assert.True(connected.Wait(5000));

                environment.Disconnect(device);
                Assert.False(device.IsConnected);
                Assert.True(disconnected.Wait(5000));
            }
            finally
            {
                // The handlers are removed in finally so they do not stay attached to the static
                // events after the test.
                MessageBroker.DeviceConnected -= onConnected;
                MessageBroker.DeviceDisconnected -= onDisconnected;
                environment.Disconnect(device);
            }
        }

        [Fact]
        public void ConnectFailsWhereNoStreamAnswersAndReconnectRefusesAnotherDevice()
        {
            var environment = DaqEnvironment.GetInstance();
            var device = SimulatedDevice.Scan();
            ((StreamingConnectionInfo)device.ConnectionInfo).StreamingPort = 1;
            // The port of this scanned instance was changed, so nothing answers there. Connect
            // then returns false and reports an error in problems instead of throwing.
            Assert.False(environment.Connect(device, out var problems));
            Assert.True(problems.HasError());
            Assert.False(device.IsConnected);

            var otherDevice = SimulatedDevice.Scan();
            otherDevice.SerialNo = "another serial number";
            // Reconnecting an instance whose serial number was changed fails with exactly one
            // CommunicationFailedError.
            Assert.False(environment.Reconnect(otherDevice, out problems));
            Assert.IsType<CommunicationFailedError>(problems.Single());
            Assert.False(otherDevice.IsConnected);
        }

        [Fact]
        public void EachSignalHasItsOwnChannelAndConnectorNamedAfterItsPath()
        {
            var device = SimulatedDevice.ScanAndConnect();
            var otherInstance = SimulatedDevice.Scan();
            try
            {
                // The device's unique ID equals the serial number reported by the scan.
                Assert.Equal(SimulatedDevice.UUID, device.GetUniqueID());
                // There is one connector per signal: three signals, three connectors.
                Assert.Equal(3, device.Connectors.Count);
                foreach (var signal in device.GetAllSignals())
                {
                    var channel = device.FindChannel(signal);
                    // A channel's name is the device name, a colon and the signal ID, for example
                    // "GS-Sim-1:Force". The channel and connector IDs are the bare signal ID.
                    Assert.Equal(SimulatedDevice.NAME + ":" + signal.GetUniqueID(), channel.Name);
                    Assert.Equal(signal.GetUniqueID(), channel.GetUniqueID());
                    Assert.Equal(signal.GetUniqueID(), device.FindConnector(signal).GetUniqueID());
                    // Looking up the connector by signal or by channel returns the same object.
                    Assert.Same(device.FindConnector(signal), device.FindConnector(channel));
                    Assert.True(device.IsSignalPartOfDevice(signal));
                    // Another scanned instance of the same device does not claim these signal
                    // objects, so ownership belongs to the instance, not the serial number.
                    Assert.False(otherInstance.IsSignalPartOfDevice(signal));
                    // The only supported sample rate for each signal is its own rate.
                    Assert.Equal(new List<decimal> { signal.SampleRate }, device.GetSupportedSampleRates(signal));
                }
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }
    }
}

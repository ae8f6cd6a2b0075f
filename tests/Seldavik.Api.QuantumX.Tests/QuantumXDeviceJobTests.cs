/*
 * Drives the QuantumX device API end to end against the one shared simulated device. Each test
 * connects a fresh instance through SimulatedQuantumX, exercises setters, single reads or a
 * measurement, and disconnects in a finally block. To check that a setting reached the device, the
 * test reconnects, keeps the returned instance and fetches connectors, channels and signals again
 * from it, so the assertions see values read back and not the objects it changed locally. The
 * xUnit collection attribute keeps these tests from running in parallel with the other tests of
 * that collection, which use the same device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Xunit;

namespace Seldavik.Api.QuantumX.Tests
{
    /// <summary>
    /// The QuantumX device through DaqEnvironment on the simulated device of SimulatedDevices.ini
    /// (native stand-in SELDAVIK_QX_Framework): connectors 1 bridge, 2 and 3 voltage (3 without
    /// sensor), 4 off, analog output 5, fiber connector 6 with two FBG channels, digital pins 1 (out) and 2 (in).
    /// </summary>
    [Collection(SimulatedQuantumX.COLLECTION)]
    public class QuantumXDeviceJobTests
    {
        /// <summary>
        /// Checks the layout that connecting builds from the device views. Unique IDs join a type
        /// prefix, the 1-based connector number and the signal number, while the list index is
        /// 0-based: index 0 gives "AnalogIn_Connector1.Signal1" and index 4 gives
        /// "AnalogOut_Connector5.Signal1".
        /// </summary>
        [Fact]
        public void ScannedDeviceConnectsWithConnectorsChannelsAndSignalsOfItsViews()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                Assert.True(device.IsConnected);
                // The order of the type names is the connector order: index 3 is the switched-off
                // connector, and indices 6 and 7 are the two digital pins.
                Assert.Equal(new[] { "QuantumXAnalogInConnector", "QuantumXAnalogInConnector", "QuantumXAnalogInConnector", "QuantumXOffConnector",
                    "QuantumXAnalogOutConnector", "QuantumXFbgConnector", "QuantumXDigitalConnector", "QuantumXDigitalConnector" },
                    device.Connectors.Select(connector => connector.GetType().Name));
                // Single() also asserts that the connector carries exactly one channel, because it
                // throws on zero or several.
                var bridge = (QuantumXAnalogInChannel)device.Connectors[0].Channels.Single();
                Assert.IsType<BridgeSensor>(bridge.Sensor);
                Assert.Equal("kN", bridge.Sensor.Scaling.EngineeringUnit);
                var signal = (AnalogInSignal)bridge.Signals.Single();
                Assert.Equal("AnalogIn_Connector1.Signal1", signal.GetUniqueID());
                // The sample rate is a decimal, so the expected value is written as 100m for
                // Assert.Equal to compare like types.
                Assert.Equal(100m, signal.SampleRate);
                Assert.IsType<VoltageSensor>(((AnalogInChannel)device.Connectors[1].Channels.Single()).Sensor);
                Assert.Equal("AnalogOut_Connector5.Signal1", device.Connectors[4].Channels.Single().Signals.Single().GetUniqueID());
                // The fiber connector at index 5 is the only one here with more than one channel.
                Assert.Equal(2, device.Connectors[5].Channels.Count);
                Assert.Equal(DirectionType.Output, ((QuantumXDigitalConnector)device.Connectors[6]).Direction);
            }
            finally
            {
                // Disconnecting in finally releases the shared device even when an assertion
                // fails, so the next test can connect.
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Identity, time source, data rate domain and routing support come from the device after
        /// connecting. The raw system XML view must also name the module.
        /// </summary>
        [Fact]
        public void ConfigurationIsReadFromTheSystemAndCommunicationViews()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                // Comparing the three values as one array shows all of them when any one differs.
                Assert.Equal(new[] { "QX-Sim-1", "MX840B", "4.40.2.0" }, new[] { device.Name, device.Model, device.FirmwareVersion });
                Assert.IsType<AutoTimeSource>(device.TimeSource);
                Assert.Equal(DataRateDomainType.Classic, device.DataRateDomain);
                Assert.Equal(new List<DataRateDomainType> { DataRateDomainType.Classic, DataRateDomainType.Decimal, DataRateDomainType.Binary }, device.SupportedDataRateDomains);
                Assert.True(device.IsEnablingRoutingSupported);
                Assert.Contains("<ModuleName>QX-Sim-1</ModuleName>", device.AdditionalFeatures.GetXmlView(XmlViewType.System));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Each change is made on the local object and then sent by its matching Assign or Set
        /// call, whose result and problem text are asserted. The reconnect afterwards confirms that
        /// the device stored every value.
        /// </summary>
        [Fact]
        public void ParametrisingGoesToTheDeviceAndIsReadBack()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                // Index 1 is connector 2, the voltage input with a sensor.
                var channel = (QuantumXAnalogInChannel)device.Connectors[1].Channels.Single();
                var signal = (AnalogInSignal)channel.Signals.Single();
                Assert.True(device.SetDeviceName("QX-Renamed", out var problems), problems.BuildReadableString());
                Assert.True(device.SetChannelName(channel, "Pressure", out problems), problems.BuildReadableString());
                Assert.True(device.SetSignalName(signal, "Pressure raw", out problems), problems.BuildReadableString());
                Assert.True(device.SetUnit(channel, "bar", out problems), problems.BuildReadableString());
                // Setting SampleRate changes only the local signal. AssignSignal is the step that
                // sends it to the device.
                signal.SampleRate = 200;
                Assert.True(device.AssignSignal(signal, out problems), problems.BuildReadableString());
                // The zero offset and the auto-calibration mode each have their own Assign call.
                // Setting the property alone does not reach the device.
                channel.Zero.Offset = 0.5;
                Assert.True(device.AssignZero(channel, out problems), problems.BuildReadableString());
                channel.AutoCalibrationMode = AutoCalibrationMode.Off;
                Assert.True(device.AssignAutoCalibrationMode(channel, out problems), problems.BuildReadableString());
                // connector 3 has no TEDS chip: assigning it activates no TEDS
                var open = device.Connectors[2].Channels.Single();
                // The name and sample rate of the open connector are set locally and then sent
                // together by one AssignConnector call.
                open.Name = "Open";
                open.Signals.Single().SampleRate = 200;
                Assert.True(device.AssignConnector(device.Connectors[2], out problems), problems.BuildReadableString());
                // A loopback address gives an NTP server that the simulated module reaches.
                device.TimeSource = new NtpTimeSource("127.0.0.1");
                Assert.True(device.AssignTimeSource(out problems), problems.BuildReadableString());
                Assert.True(device.SetDataRateDomain(DataRateDomainType.Decimal, out problems), problems.BuildReadableString());

                // From here on, channel and signal are fetched again from the reconnected instance
                // before any assertion.
                device = SimulatedQuantumX.Reconnect(device);
                channel = (QuantumXAnalogInChannel)device.Connectors[1].Channels.Single();
                signal = (AnalogInSignal)channel.Signals.Single();
                // The names and the unit of the renamed device, channel and signal are compared as
                // one array.
                Assert.Equal(new[] { "QX-Renamed", "Pressure", "Pressure raw", "bar" }, new[] { device.Name, channel.Name, signal.Name, channel.Sensor.Scaling.EngineeringUnit });
                Assert.Equal(200m, signal.SampleRate);
                Assert.Equal(0.5, channel.Zero.Offset);
                Assert.Equal(AutoCalibrationMode.Off, channel.AutoCalibrationMode);
                Assert.Equal("127.0.0.1", Assert.IsType<NtpTimeSource>(device.TimeSource).ServerIpAddress);
                Assert.Equal(DataRateDomainType.Decimal, device.DataRateDomain);
                open = device.Connectors[2].Channels.Single();
                Assert.Equal("Open", open.Name);
                Assert.Equal(200m, open.Signals.Single().SampleRate);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// A rejected value makes AssignSensor return false with an error problem. The odd sample
        /// rate only has to produce some problem. The reconnect shows that neither value was
        /// stored: the excitation is still 2.5 and the sample rate still 100.
        /// </summary>
        [Fact]
        public void ValuesTheDeviceRejectsOrAdaptsComeBackAsProblems()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                var channel = (QuantumXAnalogInChannel)device.Connectors[0].Channels.Single();
                ((BridgeSensor)channel.Sensor).PreferredExcitationVoltage = 3.3m;
                // The excitation voltage of 3.3 is set only locally, and AssignSensor sends it.
                Assert.False(device.AssignSensor(channel, out var problems));
                Assert.True(problems.HasError());

                var signal = (AnalogInSignal)device.Connectors[1].Channels.Single().Signals.Single();
                signal.SampleRate = 123;
                // The return value is ignored. The test only requires that the device reports
                // something about the rate 123, whether a warning or an error.
                device.AssignSignal(signal, out problems);
                Assert.NotEmpty(problems);

                device = SimulatedQuantumX.Reconnect(device);
                Assert.Equal(2.5m, ((BridgeSensor)((AnalogInChannel)device.Connectors[0].Channels.Single()).Sensor).PreferredExcitationVoltage);
                Assert.Equal(100m, device.Connectors[1].Channels.Single().Signals.Single().SampleRate);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Covers three connector operations: enabling the switched-off connector 4, switching
        /// connector 1 to CAN bus, and pointing analog output 5 at the input signal of connector 2.
        /// </summary>
        [Fact]
        public void ConnectorsAreEnabledSwitchedToCanAndReferenceAnInputSignal()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                // EnableConnector hands back the connector that replaces the switched-off one
                // through the enabled out parameter, and that connector is an analog input.
                Assert.True(device.AdditionalFeatures.EnableConnector((QuantumXOffConnector)device.Connectors[3], out var enabled, out var problems), problems.BuildReadableString());
                Assert.IsType<QuantumXAnalogInConnector>(enabled);

                // The type change is checked only after a reconnect, when index 0 is read again
                // from the device and must now be a CAN connector.
                Assert.True(device.ChangingConnectorType((IQuantumXConnector)device.Connectors[0], ConnectorType.CanBus, out problems), problems.BuildReadableString());
                device = SimulatedQuantumX.Reconnect(device);
                var can = Assert.IsType<QuantumXCanConnector>(device.Connectors[0]);
                // The bit rate is a local change, and SetCanBusParameters sends it to the device.
                can.BitRate = 250000;
                Assert.True(device.SetCanBusParameters(can, out problems), problems.BuildReadableString());
                // ResetCanController returns no result here, so the test checks only that the
                // problem list is empty.
                device.ResetCanController(can, out problems);
                Assert.Empty(problems);

                var output = (QuantumXAnalogOutChannel)device.Connectors[4].Channels.Single();
                var input = device.Connectors[1].Channels.Single().Signals.Single();
                // The output is given both the device and the input signal, so the reference can
                // name a signal by device. Here the signal belongs to the same device.
                Assert.True(device.SetInputSignalReference(output, device, input, out problems), problems.BuildReadableString());

                device = SimulatedQuantumX.Reconnect(device);
                Assert.IsType<QuantumXAnalogInConnector>(device.Connectors[3]);
                Assert.Equal(250000, ((QuantumXCanConnector)device.Connectors[0]).BitRate);
                output = (QuantumXAnalogOutChannel)device.Connectors[4].Channels.Single();
                // The reference is stored as the unique ID of the input signal, so connector index
                // 1 reads back as Connector2.Signal1.
                Assert.Equal("AnalogIn_Connector2.Signal1", output.InputSignalReference);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Sets the detection threshold, activation and detection range of the fiber channels, then
        /// checks them after a reconnect. It also shows how the detection range decides whether a
        /// peak is found.
        /// </summary>
        [Fact]
        public void FbgThresholdChannelActivationAndDetectionRangeGoToTheDevice()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                var fiber = (QuantumXFbgConnector)device.Connectors[5];
                var channels = fiber.Channels.Cast<FbgChannel>().ToList();
                // The threshold applies to the whole fiber connector, while activation takes a
                // list of channels.
                Assert.True(device.SetFbgDetectionThreshold(fiber, -25, out var problems), problems.BuildReadableString());
                Assert.True(device.SetFbgChannelActivation(channels, true, out problems), problems.BuildReadableString());
                // channel 2 swings by 0.3 nm around 1540 nm: a detection range of 1545 to 1546 nm misses its peak
                Assert.True(device.SetFbgChannelDetectionRange(channels[1], 1545, 1546, out problems), problems.BuildReadableString());

                device = SimulatedQuantumX.Reconnect(device);
                fiber = (QuantumXFbgConnector)device.Connectors[5];
                Assert.Equal(-25, fiber.DetectionThreshold);
                Assert.All(fiber.Channels.Cast<FbgChannel>(), channel => Assert.True(channel.IsActivated));
                // Only the upper bound of the range set for channel 2 is checked after the
                // reconnect.
                Assert.Equal(1546, ((FbgChannel)fiber.Channels[1]).DetectionRange.WavelengthHigh);
                var found = fiber.Channels[0].Signals.Single();
                var missed = fiber.Channels[1].Signals.Single();
                // One call reads both signals, and each keeps its own value and state.
                device.ReadSingleMeasurementValue(new List<Signal> { found, missed });
                Assert.Equal(MeasurementValueState.Valid, found.GetSingleMeasurementValue().State);
                // Channel 1 keeps its default range and finds its peak, and its value must lie
                // within ±0.5.
                Assert.InRange(found.GetSingleMeasurementValue().Value, -0.5, 0.5);
                // A peak outside the detection range shows up as the Overflow state and not as an
                // error.
                Assert.Equal(MeasurementValueState.Overflow, missed.GetSingleMeasurementValue().State);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// The supported values are asked of the connected device for the specific signal or
        /// channel.
        /// </summary>
        [Fact]
        public void SupportedSettingsFollowTheSkillsOfTheConnectedDevice()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                var channel = device.Connectors[1].Channels.Single();
                Assert.Contains(19200m, device.GetSupportedSampleRates(channel.Signals.Single()));
                // The false argument is passed through unchanged, and only the presence of the
                // voltage type is checked.
                Assert.Contains(SensorDB.Enums.SensorType.Voltage, device.GetSupportedSensorTypes(channel, false));
                Assert.Equal("D-SUB-15HD", device.GetSupportedJackType(channel.Signals.Single()));
                Assert.True(device.IsFirmwareVersionSupported(device.FirmwareVersion));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Single values must change over time, an input without a sensor reads as Overflow, and
        /// the measured value must follow the electrical value through the connector's scaling.
        /// </summary>
        [Fact]
        public void SingleAndElectricalValuesAreComputedLiveAndAnOpenInputIsOverflow()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                var voltage = (AnalogInSignal)device.Connectors[1].Channels.Single().Signals.Single();
                var open = device.Connectors[2].Channels.Single().Signals.Single();
                var seen = new HashSet<double>();
                // Three reads, 20 ms apart, must give at least two different values, so a fixed
                // value would fail the count check after the loop.
                for (int i = 0; i < 3; i++)
                {
                    // This reads every signal, including the open input, whose state from the last
                    // pass is checked after the loop.
                    device.ReadSingleMeasurementValueOfAllSignals();
                    var value = voltage.GetSingleMeasurementValue();
                    Assert.Equal(MeasurementValueState.Valid, value.State);
                    // Each value must be valid and lie between -2 and 2.
                    Assert.InRange(value.Value, -2, 2);
                    seen.Add(value.Value);
                    System.Threading.Thread.Sleep(20);
                }
                Assert.True(seen.Count > 1);
                Assert.Equal(MeasurementValueState.Overflow, open.GetSingleMeasurementValue().State);

                // zero-span scaling of connector 2: 10 V electrical are 4 V physical
                double electrical = device.ReadSingleElectricalValue(voltage);
                // The measured value is read right after the electrical one, and the tolerance of
                // 0.1 covers the change in between. For example, 5 V electrical gives 5 * 4 / 10 =
                // 2.0, so the measured value must lie between 1.9 and 2.1.
                device.ReadSingleMeasurementValue(new List<Signal> { voltage });
                Assert.InRange(voltage.GetSingleMeasurementValue().Value - electrical * 4 / 10, -0.1, 0.1);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Each output is set and read back without a reconnect.
        /// </summary>
        [Fact]
        public void DigitalAndAnalogOutputsAndShuntAreSet()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                var pin = (DigitalSignal)device.Connectors[6].Channels.Single().Signals.Single();
                // The pin at index 6 is the output pin. After setting it High, a single read must
                // give 1.
                device.SetDigitalIO(pin, DigitalValueType.High);
                device.ReadSingleMeasurementValue(new List<Signal> { pin });
                Assert.Equal(1, pin.GetSingleMeasurementValue().Value);
                var output = (AnalogOutSignal)device.Connectors[4].Channels.Single().Signals.Single();
                device.SetAnalogOut(output, 2.5m);
                // A value of 2.5 is accepted. For the refused value 12, SetAnalogOut throws
                // CommunicationFailedException instead of returning a problem list.
                Assert.Throws<CommunicationFailedException>(() => device.SetAnalogOut(output, 12m));

                var connector = device.Connectors[1];
                // Each shunt change is confirmed right away by GetShunt, first for enabled and
                // then for disabled.
                Assert.True(device.SetShunt(connector, ShuntMode.ShuntEnabled, out var problems), problems.BuildReadableString());
                Assert.Equal(ShuntMode.ShuntEnabled, device.GetShunt(connector));
                Assert.True(device.SetShunt(connector, ShuntMode.ShuntDisabled, out problems), problems.BuildReadableString());
                Assert.Equal(ShuntMode.ShuntDisabled, device.GetShunt(connector));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Without a chip, reading the TEDS returns null with problems and activating it fails.
        /// Once a sensor and an identifier have been written, both can be read back and the TEDS
        /// can be activated.
        /// </summary>
        [Fact]
        public void TedsIsWrittenReadActivatedAndItsUsageModeSet()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                var connector = device.Connectors[1];
                var sensor = ((AnalogInChannel)connector.Channels.Single()).Sensor;
                Assert.Null(device.ReadTeds(connector, out _, out var problems));
                Assert.NotEmpty(problems);
                Assert.False(device.ActivateTeds(connector, out problems));

                sensor.ManufacturerName = "Sensor works";
                sensor.SerialNumber = "4711";
                // The problem list comes before the sensor and the identifier in the parameter
                // list of WriteTeds.
                Assert.True(device.WriteTeds(connector, out problems, sensor, "0123456789ABCDEF"), problems.BuildReadableString());
                // The identifier is returned through the tid out parameter, and the sensor is
                // rebuilt as a voltage sensor.
                var read = device.ReadTeds(connector, out var tid, out problems);
                Assert.Equal("0123456789ABCDEF", tid);
                Assert.IsType<VoltageSensor>(read);
                // the connector had no chip, so its TEDS usage was off
                Assert.True(device.SetTedsUsageMode(connector, TedsUsageMode.AUTOMATIC_AT_ASSIGNMENT, out problems), problems.BuildReadableString());
                Assert.True(device.ActivateTeds(connector, out problems), problems.BuildReadableString());
                // Setting the usage mode back to Off after activating still leaves the sensor
                // values that the TEDS wrote, as the checks after the reconnect show.
                Assert.True(device.SetTedsUsageMode(connector, TedsUsageMode.Off, out problems), problems.BuildReadableString());

                // the activated TEDS parametrised the connector's sensor
                device = SimulatedQuantumX.Reconnect(device);
                var channel = (AnalogInChannel)device.Connectors[1].Channels.Single();
                // The reconnected channel reports the usage mode set last.
                Assert.Equal(TedsUsageMode.Off, channel.TedsUsageMode);
                Assert.Equal(new[] { "Sensor works", "4711" }, new[] { channel.Sensor.ManufacturerName, channel.Sensor.SerialNumber });
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Combines the status checks: the open input shows up as not connected, the NTP quality is
        /// read, and the acquisition modes depend on whether the module is in sync.
        /// </summary>
        [Fact]
        public void StatusListsTellTheOpenInputTimeSourceQualityAndPossibleAcquisitionModes()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                var open = device.Connectors[2].Channels.Single();
                var statuses = device.GetDeviceStatusList(open, out var problems);
                // Among the statuses of the open channel, at least one must be a
                // ChannelConnectedStatus that reports the channel as not connected.
                Assert.Contains(statuses.OfType<ChannelConnectedStatus>(), status => status.Value == ChannelConnectedValueType.ChannelIsNotConnected);
                var errors = device.GetDeviceErrorStatusList(out problems);
                // The error list must hold an entry whose Channel is the open channel object
                // fetched above.
                Assert.Contains(errors, error => error.Channel == open);

                device.TimeSource = new NtpTimeSource("127.0.0.1");
                Assert.True(device.AssignTimeSource(out problems), problems.BuildReadableString());
                // With a reachable server, the offset must lie between 0 and 1 ms, and the quality
                // text must have exactly ten comma-separated fields.
                device.GetTimeSourceQuality(out double offsetInMs, out string quality);
                Assert.InRange(offsetInMs, 0, 1);
                Assert.Equal(10, quality.Split(',').Length);
                Assert.Contains(DataAcquisitionMode.ContinuousMode, device.GetPossibleDataAcquisitionModes());

                // an NTP server the module does not reach leaves it out of sync: user mode only
                device.TimeSource = new NtpTimeSource("192.0.2.1");
                Assert.True(device.AssignTimeSource(out problems), problems.BuildReadableString());
                // Assigning an unreachable server still succeeds. The error list must then contain
                // code -1015009, and user mode becomes the only possible acquisition mode.
                Assert.Contains(device.GetDeviceErrorStatusList(out problems), error => error.ErrorCode == -1015009);
                Assert.Equal(new List<DataAcquisitionMode> { DataAcquisitionMode.UserMode }, device.GetPossibleDataAcquisitionModes());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Queries the quality of the time source on a disconnected device whose source is
        /// automatic.
        /// </summary>
        [Fact]
        public void TimeSourceQualityWithoutAQueryLeavesADisconnectedDeviceDisconnected()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            DaqEnvironment.GetInstance().Disconnect(device);
            Assert.IsType<AutoTimeSource>(device.TimeSource);
            device.GetTimeSourceQuality(out double offsetInMs, out _);
            // Without a query, the offset comes back as double.MaxValue, and the device does not
            // reconnect on its own.
            Assert.Equal(double.MaxValue, offsetInMs);
            Assert.False(device.IsConnected);
        }

        /// <summary>
        /// Covers device-wide actions and their persistence, including across a reboot and a reset.
        /// </summary>
        [Fact]
        public void LedResetRebootRoutingIpAndCalibrationCertificates()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                Assert.True(device.FlashLed(LedFlashMode.Yellow, out var problems), problems.BuildReadableString());
                Assert.True(device.EnableRouting(out problems), problems.BuildReadableString());
                // The arguments are, in order, an address, a mask, a flag passed as false, a
                // gateway, port 15001 and the interface name.
                Assert.True(device.ChangeIp("127.0.0.1", "255.0.0.0", false, "0.0.0.0", 15001, "eth0", out problems), problems.BuildReadableString());
                // A GUID in the folder name keeps test runs from sharing a folder, and the folder
                // is created before the certificates are written into it.
                string folder = Path.Combine(Path.GetTempPath(), "qx-certificates-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                var certificates = device.GetCalibrationCertificateFileInfos(ReleaseType.Latest, folder, out problems);
                // Exactly one certificate file is expected, and its FullPath must exist on disk.
                Assert.True(File.Exists(Assert.Single(certificates).FullPath));

                device = SimulatedQuantumX.Reconnect(device);
                Assert.True(device.IsRoutingEnabled);
                // Reboot drops the connection, so the device must be reconnected before it can be
                // used again.
                device.AdditionalFeatures.Reboot();
                Assert.False(device.IsConnected);
                device = SimulatedQuantumX.Reconnect(device);
                // Routing must still be enabled after the reboot.
                Assert.True(device.IsRoutingEnabled);
                Assert.True(device.DisableRouting(out problems), problems.BuildReadableString());
                // The rename result is not checked. The reconnect after Reset shows the start name
                // "QX-Sim-1" with routing disabled.
                device.SetDeviceName("QX-Renamed", out problems);
                device.Reset(out problems);
                Assert.Empty(problems);
                device = SimulatedQuantumX.Reconnect(device);
                Assert.Equal("QX-Sim-1", device.Name);
                Assert.False(device.IsRoutingEnabled);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Records the force and voltage signals continuously for about half a second and checks
        /// the count, spacing and range of the values.
        /// </summary>
        [Fact]
        public void ContinuousMeasurementDeliversTheSignalsOfTheDevice()
        {
            var device = SimulatedQuantumX.ScanAndConnect();
            try
            {
                var force = device.Connectors[0].Channels.Single().Signals.Single();
                var voltage = device.Connectors[1].Channels.Single().Signals.Single();
                var measurement = new DaqMeasurement();
                // The order matters: add signals, prepare, start, wait, then fill the values
                // before stopping.
                measurement.AddSignals(device, new List<Signal> { force, voltage });
                measurement.PrepareDaq();
                measurement.StartDaq();
                System.Threading.Thread.Sleep(500);
                // FillMeasurementValues copies the data gathered so far into each signal's
                // ContinuousMeasurementValues.
                measurement.FillMeasurementValues();
                measurement.StopDaq();

                foreach (var signal in new[] { force, voltage })
                {
                    var values = signal.ContinuousMeasurementValues;
                    Assert.True(values.UpdatedValueCount > 1, signal.GetUniqueID());
                    // Only the first UpdatedValueCount entries belong to this fill, so the rest of
                    // the buffer is skipped.
                    var timestamps = values.Timestamps.Take(values.UpdatedValueCount).ToList();
                    // Consecutive timestamps must differ by 1 / SampleRate, checked to four
                    // decimals. At 100 Hz each step must be 0.01.
                    Assert.All(timestamps.Zip(timestamps.Skip(1), (a, b) => b - a), step => Assert.Equal(1 / (double)signal.SampleRate, step, 4));
                }
                // The continuous voltage values must lie within the same range of -2 to 2 as the
                // single reads.
                Assert.All(voltage.ContinuousMeasurementValues.Values.Take(voltage.ContinuousMeasurementValues.UpdatedValueCount), value => Assert.InRange(value, -2, 2));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }
    }
}

/*
 * Exercises the Mgc device driver against a simulated device. It reads the device's hardware
 * layout and sensor setup, and reads single and continuous values. It writes outputs, links, CAN
 * activation, TEDS, time source and sync settings and raw commands, and it checks reset, reboot
 * and how auto-calibration modes are adapted. Each test connects with SimulatedMgc.ScanAndConnect
 * and disconnects in finally. Tests that check whether a setting persists disconnect midway,
 * reconnect with ScanAndConnect(false) into the same variable, and read the setting back from the
 * new instance. Two helpers find an analog input channel by slot and position and an analog output
 * channel by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Mgc.Channels;
using Seldavik.Api.Mgc.Connectors;
using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Mgc.Signals;
using Seldavik.Api.SensorDB;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Xunit;

namespace Seldavik.Api.Mgc.Tests
{
    /// <summary>
    /// Shares the simulated Mgc collection, so xUnit never runs these tests alongside one another.
    /// </summary>
    [Collection(SimulatedMgc.COLLECTION)]
    public class MgcDeviceTests
    {
        [Fact]
        public void ScannedDeviceConnectsAndReadsSlotsAmplifiersConnectorsCanAndOutputs()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                Assert.Equal("0009E5000401", device.SerialNo);
                // This family's connection info is an EthernetConnectionInfo with a single port.
                Assert.Equal(15004, Assert.IsType<EthernetConnectionInfo>(device.ConnectionInfo).Port);

                var analogIn = device.Connectors.OfType<MgcAnalogInConnector>().ToList();
                // Analog input connector IDs are "slot,position". Slot 1 has one connector and
                // slot 2 has four, giving five in all.
                Assert.Equal(new[] { "1,1", "2,1", "2,2", "2,3", "2,4" }, analogIn.Select(c => c.GetUniqueID()));
                // The amplifier in slot 1 reports its type, serial number and connection board.
                // The first connector of slot 2 reports a different amplifier type.
                Assert.Equal(AmplifierType.ML55, analogIn[0].AmplifierType);
                Assert.Equal("MA1-0001", analogIn[0].AmplifierSerialNumber);
                Assert.Equal(ConnectionBoardType.NoAP, analogIn[0].ConnectionBoardType);
                Assert.Equal(AmplifierType.ML801, analogIn[1].AmplifierType);

                var can = device.Connectors.OfType<MgcCanConnector>().ToList();
                Assert.Equal(2, can.Count);
                // The two CAN connectors hold two channels and one channel. The sensor of the
                // second connector's only channel is a CanBusSensor with its own message ID.
                Assert.Equal(new[] { 2, 1 }, can.Select(c => c.Channels.Count));
                Assert.Equal(293, ((CanBusSensor)((MgcCanInChannel)can[1].Channels[0]).Sensor).MessageID);

                var digital = device.Connectors.OfType<MgcDigitalConnector>().ToList();
                // There are sixteen digital connectors: eight inputs, and so eight others.
                Assert.Equal(16, digital.Count);
                Assert.Equal(8, digital.Count(c => c.Direction == DirectionType.Input));
                var analogOut = device.Connectors.OfType<MgcAnalogOutConnector>().ToList();
                Assert.Equal(10, analogOut.Count);
                // The last analog output sits on a connection board type that differs from the one
                // behind slot 1.
                Assert.Equal(ConnectionBoardType.AP78, analogOut.Last().ConnectionBoardType);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void SensorSetupOfTheAmplifiersIsReadBack()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                // Slot 1 reads back as a full bridge with six-wire wiring, a preferred excitation
                // and a specified carrier frequency.
                var bridge = Assert.IsType<BridgeSensor>(AnalogInChannel(device, 1, 1).Sensor);
                Assert.Equal(2.5m, bridge.PreferredExcitationVoltage);
                Assert.Equal(BridgeType.FullBridge, bridge.BridgeType);
                Assert.Equal(BridgeSensorWiring.SixWire, bridge.Wiring);
                Assert.Equal(4800m, bridge.CarrierFrequencyValue);
                Assert.Equal(CarrierFrequencyType.Specified, bridge.CarrierFrequencyType);
                // The scaling keeps MaxEngineeringRange (1000) and MaxHardwareEngineeringRange
                // (2000) as separate values, and its minimum reads back as -2000.
                var scaling = Assert.IsType<TwoPointScaling>(bridge.Scaling);
                Assert.Equal("N", scaling.EngineeringUnit);
                Assert.Equal(1000m, scaling.EngineeringP2);
                Assert.Equal(1000m, scaling.MaxEngineeringRange);
                Assert.Equal(2000m, scaling.MaxHardwareEngineeringRange);
                Assert.Equal(-2000m, scaling.MinEngineeringRange);

                // Slot 2, positions 1 to 4, hold one sensor type each: voltage, thermocouple, Pt
                // resistance and frequency, each with its own unit.
                var voltage = Assert.IsType<VoltageSensor>(AnalogInChannel(device, 2, 1).Sensor);
                Assert.Equal("V", voltage.Scaling.EngineeringUnit);
                Assert.Equal(-10m, voltage.Scaling.MinEngineeringRange);
                var thermoCouple = Assert.IsType<ThermoCoupleSensor>(AnalogInChannel(device, 2, 2).Sensor);
                Assert.Equal("K", thermoCouple.ThermoCoupleType);
                Assert.Equal("°C", thermoCouple.Scaling.EngineeringUnit);
                var pt = Assert.IsType<PtSensor>(AnalogInChannel(device, 2, 3).Sensor);
                Assert.Equal(100, pt.NominalResistance);
                Assert.Equal(PtSensorWiring.FourWire, pt.Wiring);
                var frequency = Assert.IsType<FrequencySensor>(AnalogInChannel(device, 2, 4).Sensor);
                Assert.False(frequency.IsInductive);
                Assert.Equal("Hz", frequency.Scaling.EngineeringUnit);

                // Signal names use a dot, as in "2.1", while connector IDs use a comma, as in
                // "2,1".
                var signal = (MgcAnalogInSignal)AnalogInChannel(device, 2, 1).Signals[0];
                Assert.Equal(50m, signal.SampleRate);
                Assert.Equal("2.1", signal.Name);
                Assert.Equal(10, signal.IndicationScaling.InputRange);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void OutputsLinksAndCanChannelActivationGoToTheDevice()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                // Picks the digital output on pin 3. Its single channel carries a single signal.
                var pin = (MgcDigitalSignal)device.Connectors.OfType<MgcDigitalConnector>()
                    .Single(c => c.Direction == DirectionType.Output && c.Pin == 3).Channels[0].Signals[0];
                // Writing High and then Low, with a read after each, gives 1 and then 0. The state
                // of an output can therefore be read back as a measurement value.
                device.SetDigitalIO(pin, DigitalValueType.High);
                device.ReadSingleMeasurementValue(new List<Signal> { pin });
                Assert.Equal(1, pin.GetSingleMeasurementValue().Value);
                device.SetDigitalIO(pin, DigitalValueType.Low);
                device.ReadSingleMeasurementValue(new List<Signal> { pin });
                Assert.Equal(0, pin.GetSingleMeasurementValue().Value);
                var inputPin = device.Connectors.OfType<MgcDigitalConnector>().First(c => c.Direction == DirectionType.Input).Channels[0].Signals[0];
                // Writing to a digital input is refused.
                Assert.Throws<InvalidOperationException>(() => device.SetDigitalIO((DigitalSignal)inputPin, DigitalValueType.High));

                var analogOut = (MgcAnalogOutSignal)AnalogOutChannel(device, 1).Signals[0];
                // Setting a value switches the output into Adjustable mode.
                device.SetAnalogOut(analogOut, 5m);
                Assert.Equal(AnalogOutMode.Adjustable, analogOut.AnalogOutMode);
                // 5 was accepted on this output, but 20 is refused.
                Assert.Throws<InvalidOperationException>(() => device.SetAnalogOut(analogOut, 20m));

                var linked = AnalogOutChannel(device, 3);
                var source = AnalogInChannel(device, 2, 1).Signals[0];
                // Links analog output 3 to the input signal at slot 2, position 1. On failure, the
                // problem messages are joined into the assertion text.
                Assert.True(device.SetInputSignalReference(linked, device, source, out var problems), string.Join("; ", problems.Select(problem => problem.Message)));
                // The link is stored as the connector-style ID "2,1", not the signal name "2.1".
                Assert.Equal("2,1", linked.InputSignalReference);

                var canChannel = (MgcCanInChannel)device.Connectors.OfType<MgcCanConnector>().First().Channels[1];
                // Only the second channel of the first CAN connector is deactivated.
                Assert.True(device.SetCanChannelActivation(new List<Channel> { canChannel }, false, out problems));
                // Disconnecting and scanning again gives a new instance, so the checks below see
                // what the device kept rather than this object's state.
                DaqEnvironment.GetInstance().Disconnect(device);

                // Assigning device again makes the finally block disconnect the new instance.
                device = SimulatedMgc.ScanAndConnect(false);
                linked = AnalogOutChannel(device, 3);
                // After the reconnect, the link shows as LinkedToSignal mode, and the module
                // reference holds this device's serial number.
                Assert.Equal(AnalogOutMode.LinkedToSignal, ((MgcAnalogOutSignal)linked.Signals[0]).AnalogOutMode);
                Assert.Equal("2,1", linked.InputSignalReference);
                Assert.Equal(device.SerialNo, linked.InputModuleReference);
                // Only the deactivated CAN channel is off. Its neighbour on the same connector is
                // still active.
                Assert.False(((MgcCanInChannel)device.Connectors.OfType<MgcCanConnector>().First().Channels[1]).IsActivated);
                Assert.True(((MgcCanInChannel)device.Connectors.OfType<MgcCanConnector>().First().Channels[0]).IsActivated);

                // Removing the link puts the output back to Fixed0V and leaves an empty reference.
                Assert.True(device.RemoveInputSignalReference(linked, out problems));
                Assert.Equal(AnalogOutMode.Fixed0V, ((MgcAnalogOutSignal)linked.Signals[0]).AnalogOutMode);
                Assert.Equal("", linked.InputSignalReference);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void SingleAnalogCanAndDigitalValuesAreRead()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                var voltage = AnalogInChannel(device, 2, 1).Signals[0];
                var can = device.Connectors.OfType<MgcCanConnector>().Last().Channels[0].Signals[0];
                var inputs = device.Connectors.OfType<MgcDigitalConnector>().Where(c => c.Direction == DirectionType.Input)
                    .Select(c => c.Channels[0].Signals[0]).ToList();
                // A single read covers an analog signal, a CAN signal and all eight digital inputs
                // together.
                device.ReadSingleMeasurementValue(new List<Signal> { voltage, can }.Concat(inputs).ToList());

                // Timestamps are seconds since the device's NtpStartDate, so "now" is computed the
                // same way for the range checks.
                double now = (DateTime.UtcNow - device.NtpStartDate).TotalSeconds;
                var voltageValue = voltage.GetSingleMeasurementValue();
                Assert.Equal(MeasurementValueState.Valid, voltageValue.State);
                // The voltage value must be valid, between 2.5 and 7.5, and taken within the last
                // ten seconds.
                Assert.InRange(voltageValue.Value, 2.5, 7.5);
                Assert.InRange(voltageValue.Timestamp, now - 10, now);
                Assert.InRange(can.GetSingleMeasurementValue().Value, -100, 100);
                Assert.All(inputs, input => Assert.Contains(input.GetSingleMeasurementValue().Value, new[] { 0.0, 1.0 }));
                // The first and last digital inputs carry the same timestamp from this one read.
                Assert.Equal(inputs[0].GetSingleMeasurementValue().Timestamp, inputs[7].GetSingleMeasurementValue().Timestamp);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void ContinuousMeasurementThroughDaqMeasurement()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                var voltage = AnalogInChannel(device, 2, 1).Signals[0];
                var bridge = AnalogInChannel(device, 1, 1).Signals[0];
                // Raising the bridge to 100 makes it sample faster than the voltage signal, which
                // reads at 50. Its value count must therefore end up higher.
                bridge.SampleRate = 100;
                var can = device.Connectors.OfType<MgcCanConnector>().First().Channels[0].Signals[0];
                // Only digital inputs with a pin number of 3 or less are measured.
                var pins = device.Connectors.OfType<MgcDigitalConnector>().Where(c => c.Direction == DirectionType.Input && c.Pin <= 3)
                    .Select(c => c.Channels[0].Signals[0]).ToList();
                var signals = new List<Signal> { voltage, bridge, can }.Concat(pins).ToList();

                var measurement = new DaqMeasurement();
                measurement.AddSignals(device, signals);
                measurement.PrepareDaq();
                measurement.StartDaq();
                // 600 ms of acquisition gives roughly 60 bridge values at 100 and 30 voltage
                // values at 50.
                System.Threading.Thread.Sleep(600);
                measurement.FillMeasurementValues();
                measurement.StopDaq();

                double now = (DateTime.UtcNow - device.NtpStartDate).TotalSeconds;
                foreach (var signal in signals)
                {
                    var values = signal.ContinuousMeasurementValues;
                    Assert.True(values.UpdatedValueCount > 1, signal.Name);
                    var timestamps = values.Timestamps.Take(values.UpdatedValueCount).ToList();
                    // The first timestamp must fall within the last ten seconds on the device's
                    // NTP time scale.
                    Assert.InRange(timestamps[0], now - 10, now);
                    // Gaps must equal one sample period to four decimals, for example 1/50 = 0.02
                    // s for the voltage signal and 1/100 = 0.01 s for the bridge.
                    Assert.All(timestamps.Zip(timestamps.Skip(1), (a, b) => b - a), step => Assert.Equal(1 / (double)signal.SampleRate, step, 4));
                }
                Assert.True(bridge.ContinuousMeasurementValues.UpdatedValueCount > voltage.ContinuousMeasurementValues.UpdatedValueCount);
                var voltageValues = voltage.ContinuousMeasurementValues.Values.Take(voltage.ContinuousMeasurementValues.UpdatedValueCount).ToList();
                Assert.All(voltageValues, value => Assert.InRange(value, 2.5, 7.5));
                // Voltage values must stay in range and must not be constant.
                Assert.True(voltageValues.Distinct().Count() > 1);
                Assert.All(pins, pin => Assert.All(pin.ContinuousMeasurementValues.Values.Take(pin.ContinuousMeasurementValues.UpdatedValueCount),
                    value => Assert.Contains(value, new[] { 0.0, 1.0 })));
                // The first selected pin must show both 0 and 1, so it changes state during the
                // run.
                Assert.Equal(2, pins[0].ContinuousMeasurementValues.Values.Take(pins[0].ContinuousMeasurementValues.UpdatedValueCount).Distinct().Count());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void TedsStatusWriteReadAndActivate()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                // The slot 1 connector has a valid TEDS status. The first slot 2 connector reports
                // TEDS as not supported.
                var withChip = device.Connectors.OfType<MgcAnalogInConnector>().Single(c => c.Slot == 1);
                var noTeds = device.Connectors.OfType<MgcAnalogInConnector>().First(c => c.Slot == 2);
                Assert.Equal(TedsValidationValueType.Valid, ((ChannelTedsStatus)Assert.Single(device.GetDeviceStatusList(withChip, out _))).Value);
                Assert.Equal(TedsValidationValueType.NotSupported, ((ChannelTedsStatus)Assert.Single(device.GetDeviceStatusList(noTeds, out _))).Value);
                // Before anything is written, the TEDS holds a bridge sensor with its own serial
                // number and reads without problems.
                var shipped = device.ReadTeds(withChip, out _, out var shippedProblems);
                Assert.Empty(shippedProblems);
                Assert.Equal("LC-1001", Assert.IsType<BridgeSensor>(shipped).SerialNumber);

                // Writes a voltage sensor with a bar scaling. The read-back returns that type,
                // serial number and unit, plus a non-empty tid.
                var sensor = SensorFactory.CreateSensor(SensorType.Voltage);
                sensor.Scaling = new TwoPointScaling(0, 10, "bar", 0, 200);
                sensor.SerialNumber = "SN-4711";
                Assert.True(device.WriteTeds(withChip, out var problems, sensor), string.Join("; ", problems.Select(problem => problem.Message)));
                var read = device.ReadTeds(withChip, out var tid, out problems);
                Assert.Empty(problems);
                Assert.IsType<VoltageSensor>(read);
                Assert.Equal("SN-4711", read.SerialNumber);
                Assert.Equal("bar", read.Scaling.EngineeringUnit);
                Assert.False(string.IsNullOrEmpty(tid));
                // After ActivateTeds succeeds, the channel's sensor is checked to be a
                // BridgeSensor.
                Assert.True(device.ActivateTeds(withChip, out problems));
                Assert.IsType<BridgeSensor>(((MgcAnalogInChannel)withChip.Channels[0]).Sensor);

                // Reading TEDS where it is not supported returns null with a single warning.
                // Writing TEDS to a CAN connector returns false with the same warning type.
                Assert.Null(device.ReadTeds(noTeds, out tid, out problems));
                Assert.IsType<TedsNotSupportedWarning>(Assert.Single(problems));
                Assert.False(device.WriteTeds(device.Connectors.OfType<MgcCanConnector>().First(), out problems, sensor));
                Assert.IsType<TedsNotSupportedWarning>(Assert.Single(problems));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void ErrorStatusTimeSourceSyncModeAndTimeChannelFormat()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                var features = device.AdditionalFeatures;
                // An unknown command is answered with "?" and leaves the device in a
                // device-dependent error state.
                Assert.Equal("?", features.SendCommand("XYZ?"));
                Assert.Equal(MgcDeviceStatus.DeviceDependentError, features.GetDeviceStatus());
                // The error list holds exactly that one error with the message "Unknown command".
                // A second query returns an empty list, so reading the list clears it.
                var error = Assert.Single(device.GetDeviceErrorStatusList(out var problems));
                Assert.Equal(32, error.ErrorCode);
                Assert.Equal("Unknown command", error.Message);
                Assert.Empty(device.GetDeviceErrorStatusList(out problems));

                // The default time source is automatic. An NTP source is then assigned, and the
                // sync mode and the time channel format are set.
                Assert.IsType<AutoTimeSource>(device.TimeSource);
                device.TimeSource = new NtpTimeSource("127.0.0.1");
                Assert.True(device.AssignTimeSource(out problems));
                features.SetSyncMode(SyncModeType.Sync);
                Assert.Equal(SyncModeType.Sync, device.SyncMode);
                features.SetTimeChannelFormat(TimeChannelType.Ntp64BitTime);
                // A value outside the enum is refused with InvalidEnumArgumentException.
                Assert.Throws<InvalidEnumArgumentException>(() => features.SetTimeChannelFormat((TimeChannelType)7001));
                DaqEnvironment.GetInstance().Disconnect(device);

                // After reconnecting, the NTP server, the sync mode and the time source quality
                // are read back from the device.
                device = SimulatedMgc.ScanAndConnect(false);
                Assert.Equal("127.0.0.1", Assert.IsType<NtpTimeSource>(device.TimeSource).ServerIpAddress);
                // The quality call returns the offset in milliseconds and a status string that
                // begins with the server.
                device.GetTimeSourceQuality(out var offsetInMs, out var quality);
                Assert.Equal(0.25, offsetInMs);
                Assert.StartsWith("*127.0.0.1,", quality);
                Assert.Equal(SyncModeType.Sync, device.SyncMode);
                // A further sync mode change followed by a second reconnect checks that
                // InternalNtpServer persists too.
                device.AdditionalFeatures.SetSyncMode(SyncModeType.InternalNtpServer);
                DaqEnvironment.GetInstance().Disconnect(device);

                device = SimulatedMgc.ScanAndConnect(false);
                Assert.Equal(SyncModeType.InternalNtpServer, device.SyncMode);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void ResetRestoresFactorySettingsAndRebootIsAccepted()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                var analogOut = (MgcAnalogOutSignal)AnalogOutChannel(device, 1).Signals[0];
                // Changes four settings first: the analog output value, the activation of a CAN
                // channel, the shunt of the first analog input, and the device name.
                device.SetAnalogOut(analogOut, 5m);
                var canChannel = (MgcCanInChannel)device.Connectors.OfType<MgcCanConnector>().First().Channels[0];
                Assert.True(device.SetCanChannelActivation(new List<Channel> { canChannel }, false, out var problems));
                Assert.True(device.SetShunt(device.Connectors.OfType<MgcAnalogInConnector>().First(), ShuntMode.On, out problems));
                Assert.Equal(ShuntMode.On, device.GetShunt(device.Connectors.OfType<MgcAnalogInConnector>().First()));
                Assert.True(device.SetDeviceName("Renamed", out problems));
                Assert.Equal("Renamed", device.Name);

                // Reset must report no problems and undo the changes: the output goes back to
                // Fixed0V, the CAN channel is active again, the shunt is off, and the channel at
                // 2,1 is named "2.1".
                device.Reset(out problems);
                Assert.Empty(problems);
                Assert.Equal(AnalogOutMode.Fixed0V, ((MgcAnalogOutSignal)AnalogOutChannel(device, 1).Signals[0]).AnalogOutMode);
                Assert.True(((MgcCanInChannel)device.Connectors.OfType<MgcCanConnector>().First().Channels[0]).IsActivated);
                Assert.Equal(ShuntMode.Off, device.GetShunt(device.Connectors.OfType<MgcAnalogInConnector>().First()));
                Assert.Equal("2.1", AnalogInChannel(device, 2, 1).Name);

                // Reboot is only required to return true.
                Assert.True(device.Reboot(out problems));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void RawCommandsThroughAdditionalFeatures()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                var features = device.AdditionalFeatures;
                // Raw commands return the device's reply text unchanged.
                Assert.Equal("1,2,3,4", features.SendCommand("SLT?"));
                Assert.Equal("0", features.SendCommand("SLT2"));
                // The reply to a command sent without reply is collected afterwards with
                // ReceiveReply.
                features.SendCommandWithoutReply("AMP?");
                Assert.Equal("5015", features.ReceiveReply());
                // A null command is refused with ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => features.SendCommand(null));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void AutoCalibrationModesTheDeviceLacksAreAdaptedForTheWholeAmplifier()
        {
            var device = SimulatedMgc.ScanAndConnect();
            try
            {
                var channel = AnalogInChannel(device, 2, 1);
                // Requests ShuntAndNullSignal on slot 2. The call succeeds, but the mode is
                // adapted to AutoCalibration and one ValueAdaptedWarning is reported.
                channel.AutoCalibrationMode = AutoCalibrationMode.ShuntAndNullSignal;
                Assert.True(device.AssignAutoCalibrationMode(channel, out var problems));
                Assert.IsType<ValueAdaptedWarning>(Assert.Single(problems));
                Assert.Equal(AutoCalibrationMode.AutoCalibration, channel.AutoCalibrationMode);
                // The adaptation also applies to position 4 on the same amplifier, but not to the
                // channel in slot 1.
                Assert.Equal(AutoCalibrationMode.AutoCalibration, AnalogInChannel(device, 2, 4).AutoCalibrationMode);
                Assert.NotEqual(AutoCalibrationMode.AutoCalibration, AnalogInChannel(device, 1, 1).AutoCalibrationMode);

                // NotSet is refused outright, with a false result and a single ValueNotSetError.
                channel.AutoCalibrationMode = AutoCalibrationMode.NotSet;
                Assert.False(device.AssignAutoCalibrationMode(channel, out problems));
                Assert.IsType<ValueNotSetError>(Assert.Single(problems));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Single throws unless exactly one analog input connector matches both slot and position.
        /// The channel returned is that connector's first.
        /// </summary>
        private static MgcAnalogInChannel AnalogInChannel(MgcDevice device, int slot, int position)
        {
            return (MgcAnalogInChannel)device.Connectors.OfType<MgcAnalogInConnector>().Single(c => c.Slot == slot && c.Position == position).Channels[0];
        }

        /// <summary>
        /// Single throws unless exactly one analog output connector has this position. The channel
        /// returned is that connector's first.
        /// </summary>
        private static MgcAnalogOutChannel AnalogOutChannel(MgcDevice device, int position)
        {
            return (MgcAnalogOutChannel)device.Connectors.OfType<MgcAnalogOutConnector>().Single(c => c.Position == position).Channels[0];
        }
    }
}

/*
 * Tests a simulated PMX device through the shared DaqEnvironment singleton. Each test scans and
 * connects, exercises one feature area through the device's methods, checks the returned values
 * and the problem lists from the out parameters, and disconnects in a finally block. Several tests
 * write settings, disconnect, and reconnect with ScanAndConnect(false). The object tree is then
 * rebuilt from the device, so the assertions check what the device stored rather than the local
 * objects that were edited. All tests share one device and change its state, so they rely on the
 * collection attribute to run one after the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Signals;
using Seldavik.Api.SensorDB;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Xunit;

namespace Seldavik.Api.Pmx.Tests
{
    /// <summary>
    /// xUnit runs tests in the same collection one at a time. These tests need that because they
    /// all reach one simulated device and change its settings.
    /// </summary>
    [Collection(SimulatedPmx.COLLECTION)]
    public class PmxDeviceTests
    {
        /// <summary>
        /// Checks the tree built on connect: the device's identity and address, the four analog
        /// inputs with their sensor types, and the counts of digital, analog-out and virtual
        /// connectors.
        /// </summary>
        [Fact]
        public void ScannedDeviceConnectsAndReadsSlotsConnectorsPinsAndSensors()
        {
            var device = SimulatedPmx.ScanAndConnect();
            // The finally block disconnects even when an assertion throws, so a failing test does
            // not leave the device connected for the next test in the collection.
            try
            {
                Assert.Equal("0009E5000301", device.SerialNo);
                var connectionInfo = Assert.IsType<EthernetConnectionInfo>(device.ConnectionInfo);
                Assert.Equal(15003, connectionInfo.Port);

                var analogIn = device.Connectors.OfType<PmxAnalogInConnector>().ToList();
                // Analog inputs are identified as slot,position. The expected order also
                // guarantees that analogIn[0] to analogIn[3] are positions 1 to 4, which the
                // indexed sensor checks below rely on.
                Assert.Equal(new[] { "1,1", "1,2", "1,3", "1,4" }, analogIn.Select(c => c.GetUniqueID()));
                Assert.Equal("PX1-0001", analogIn[0].AmplifierSerialNumber);
                // Connector 1,1 carries a bridge sensor, so the cast inside Assert.IsType is
                // expected to succeed, and its preferred excitation must be 2.5.
                var bridge = Assert.IsType<BridgeSensor>(((PmxAnalogInChannel)analogIn[0].Channels[0]).Sensor);
                Assert.Equal(2.5m, bridge.PreferredExcitationVoltage);
                Assert.IsType<VoltageSensor>(((PmxAnalogInChannel)analogIn[1].Channels[0]).Sensor);
                Assert.IsType<CurrentSensor>(((PmxAnalogInChannel)analogIn[2].Channels[0]).Sensor);
                Assert.IsType<FrequencySensor>(((PmxAnalogInChannel)analogIn[3].Channels[0]).Sensor);
                Assert.Equal("Ch1.2", analogIn[1].Channels[0].Name);
                Assert.Equal(100m, analogIn[1].Channels[0].Signals[0].SampleRate);

                var digital = device.Connectors.OfType<PmxDigitalConnector>().ToList();
                // There are 32 digital connectors in all, half of them inputs. The last ID has
                // three parts, with a pin number after slot and position: 2,2,16.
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

        /// <summary>
        /// Edits connector 1,2 locally and sends it with AssignConnector. Values the device cannot
        /// take exactly are adapted and reported as warnings while the call still succeeds. A value
        /// it rejects makes AssignSensor return false.
        /// </summary>
        [Fact]
        public void ConnectorSettingsGoToTheDeviceAndARejectedValueIsAProblem()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                // Position 2 is connector 1,2. After reconnecting, the same connector is reached
                // as Connectors[1].
                var connector = device.Connectors.OfType<PmxAnalogInConnector>().Single(c => c.Position == 2);
                var channel = (PmxAnalogInChannel)connector.Channels[0];
                var signal = (PmxAnalogInSignal)channel.Signals[0];
                channel.Sensor = SensorFactory.CreateSensor(SensorType.Voltage);
                channel.Sensor.Scaling = new TwoPointScaling(0, 10, "N", 0, 500);
                signal.Name = "Force";
                // The filter frequency of 30 and the Unlocked mode set here are not what the
                // device keeps: after the assign they read 20 and UnlockedFixed, as asserted
                // below.
                signal.SelectedFilter = new BesselFilter { Frequency = 30 };
                // The single reading below is expected near -1000, between -1250 and -750. That
                // value follows from this zero setting together with the 0–10 to 0–500 N scaling
                // and the live input.
                channel.Zero = new Zero(1000, 0, false);
                channel.AutoCalibrationMode = AutoCalibrationMode.Unlocked;

                // If the assign fails, the message joins every problem's text so the cause appears
                // in the test output. The same pattern recurs after each call that must succeed.
                Assert.True(device.AssignConnector(connector, out var problems), string.Join("; ", problems.Select(problem => problem.Message)));
                Assert.Equal(20m, signal.SelectedFilter.Frequency);
                Assert.Equal(AutoCalibrationMode.UnlockedFixed, channel.AutoCalibrationMode);
                // Exactly three warnings are expected, in this order. Name is adapted as well,
                // although the name reads back as Force after reconnecting.
                Assert.Equal(new[] { "Name", "Frequency", "AutoCalibrationMode" }, problems.OfType<ValueAdaptedWarning>().Select(warning => warning.PropertyName));
                device.ReadSingleMeasurementValue(new List<Signal> { signal });
                Assert.InRange(signal.GetSingleMeasurementValue().Value, -1250, -750);

                // An impedance of 50 is refused: AssignSensor returns false with a
                // ValueNotSetError whose message names Impedance.
                var bridgeChannel = (PmxAnalogInChannel)device.Connectors[0].Channels[0];
                ((BridgeSensor)bridgeChannel.Sensor).Impedance = 50m;
                Assert.False(device.AssignSensor(bridgeChannel, out problems));
                Assert.Contains(problems, problem => problem is ValueNotSetError && problem.Message.Contains("Impedance"));

                // Reconnects without reset, so the asserts below see stored values. Connector 1,1
                // still reports a bridge sensor after the refused impedance.
                DaqEnvironment.GetInstance().Disconnect(device);
                device = SimulatedPmx.ScanAndConnect(false);
                channel = (PmxAnalogInChannel)device.Connectors[1].Channels[0];
                Assert.Equal("Force", channel.Name);
                var scaling = Assert.IsType<TwoPointScaling>(Assert.IsType<VoltageSensor>(channel.Sensor).Scaling);
                Assert.Equal(new[] { 0m, 10m, 0m, 500m }, new[] { scaling.ElectricalP1, scaling.ElectricalP2, scaling.EngineeringP1, scaling.EngineeringP2 });
                Assert.Equal("N", scaling.EngineeringUnit);
                Assert.IsType<BridgeSensor>(((PmxAnalogInChannel)device.Connectors[0].Channels[0]).Sensor);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Covers digital outputs through the bit mask and both analog outputs. One output is set
        /// to a fixed value, and the other is tied to an input signal.
        /// </summary>
        [Fact]
        public void OutputsAreSetAndAnAnalogOutputFollowsItsInputSignal()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var pins = device.Connectors.OfType<PmxDigitalConnector>().Select(c => (PmxDigitalSignal)c.Channels[0].Signals[0]).ToList();
                // Digital pin signals are identified by names such as DigOutput3 rather than by
                // slot,position strings.
                var outputPin3 = pins.Single(pin => pin.GetUniqueID() == "DigOutput3");
                device.SetDigitalIO(outputPin3, DigitalValueType.High);
                // With only output 3 high, the mask is 4. Bit n-1 carries output n, so 1 << (3-1)
                // = 4. After setting it low, the mask is 0.
                Assert.Equal(4, device.GetDigitalOutBitMask());
                device.ReadSingleMeasurementValueOfAllSignals();
                Assert.Equal(1.0, outputPin3.GetSingleMeasurementValue().Value);
                Assert.Equal(0.0, pins.Single(pin => pin.GetUniqueID() == "DigOutput4").GetSingleMeasurementValue().Value);
                device.SetDigitalIO(outputPin3, DigitalValueType.Low);
                Assert.Equal(0, device.GetDigitalOutBitMask());
                // Driving an input pin throws InvalidOperationException instead of reporting a
                // problem.
                Assert.Throws<InvalidOperationException>(() => device.SetDigitalIO(pins.Single(pin => pin.GetUniqueID() == "DigInput3"), DigitalValueType.High));

                var outputs = device.Connectors.OfType<PmxAnalogOutConnector>().Select(c => (PmxAnalogOutChannel)c.Channels[0]).ToList();
                device.SetAnalogOut((AnalogOutSignal)outputs[0].Signals[0], 2.5m);
                var input = device.Connectors[1].Channels[0].Signals[0];
                // Passing the device as the source ties outputs[1] to the input.
                // InputSignalReference then holds that input's unique ID, "1,2".
                Assert.True(device.SetInputSignalReference(outputs[1], device, input, out var problems), string.Join("; ", problems.Select(problem => problem.Message)));
                Assert.Equal("1,2", outputs[1].InputSignalReference);
                device.ReadSingleMeasurementValueOfAllSignals();
                Assert.Equal(2.5, outputs[0].Signals[0].GetSingleMeasurementValue().Value);
                // Both values come from the same read. Equality with a nonzero input shows that
                // the output follows live data rather than staying at 0.
                Assert.Equal(input.GetSingleMeasurementValue().Value, outputs[1].Signals[0].GetSingleMeasurementValue().Value);
                Assert.NotEqual(0.0, input.GetSingleMeasurementValue().Value);

                // After the reference is removed, a single read of that output returns 0.
                Assert.True(device.RemoveInputSignalReference(outputs[1], out problems));
                device.ReadSingleMeasurementValue(new List<Signal> { outputs[1].Signals[0] });
                Assert.Equal(0.0, outputs[1].Signals[0].GetSingleMeasurementValue().Value);
                // A null source device makes the call fail with exactly one TypeNotSupportedError.
                Assert.False(device.SetInputSignalReference(outputs[1], null, input, out problems));
                Assert.IsType<TypeNotSupportedError>(Assert.Single(problems));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// ReadSingleMeasurementValueOfAllSignals fills every signal's single value, while
        /// ReadSingleMeasurementValue fills only the listed ones. Inputs must read as valid and in
        /// range, and digital pins must read 0 or 1.
        /// </summary>
        [Fact]
        public void SingleValuesAreReadLiveForOneSignalOrAllSignals()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var voltage = device.Connectors[1].Channels[0].Signals[0];
                var current = device.Connectors[2].Channels[0].Signals[0];
                device.ReadSingleMeasurementValueOfAllSignals();
                Assert.Equal(MeasurementValueState.Valid, voltage.GetSingleMeasurementValue().State);
                Assert.InRange(voltage.GetSingleMeasurementValue().Value, -5, 5);
                Assert.InRange(current.GetSingleMeasurementValue().Value, -10, 10);
                var inputPins = device.Connectors.OfType<PmxDigitalConnector>().Where(c => c.Direction == DirectionType.Input)
                    .Select(c => c.Channels[0].Signals[0]).ToList();
                Assert.All(inputPins, pin => Assert.Contains(pin.GetSingleMeasurementValue().Value, new[] { 0.0, 1.0 }));

                device.ReadSingleMeasurementValue(new List<Signal> { voltage });
                var first = voltage.GetSingleMeasurementValue();
                // The 200 ms pause lets the simulated input move between the two reads, so the
                // value differs and the timestamp grows.
                System.Threading.Thread.Sleep(200);
                device.ReadSingleMeasurementValue(new List<Signal> { voltage });
                var second = voltage.GetSingleMeasurementValue();
                Assert.NotEqual(first.Value, second.Value);
                Assert.True(second.Timestamp > first.Timestamp);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Runs a continuous measurement over two analog rates plus three digital input pins, then
        /// checks the count, start time, spacing and content of each signal's buffer.
        /// </summary>
        [Fact]
        public void ContinuousMeasurementDeliversEveryGroupAndTheDigitalPins()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var voltage = device.Connectors[1].Channels[0].Signals[0];
                var current = device.Connectors[2].Channels[0].Signals[0];
                // Only current changes to 10 Hz. Voltage keeps the 100 Hz it has after reset, as
                // the first test asserts, so the measurement spans two rates.
                current.SampleRate = 10m;
                var pins = device.Connectors.OfType<PmxDigitalConnector>().Where(c => c.Direction == DirectionType.Input).Take(3)
                    .Select(c => c.Channels[0].Signals[0]).ToList();
                var signals = new List<Signal> { voltage, current }.Concat(pins).ToList();

                var measurement = new DaqMeasurement();
                measurement.AddSignals(device, signals);
                // The order of calls is prepare, start, wait, fill, then stop.
                // FillMeasurementValues moves what arrived during the 600 ms into each signal's
                // ContinuousMeasurementValues.
                measurement.PrepareDaq();
                measurement.StartDaq();
                System.Threading.Thread.Sleep(600);
                measurement.FillMeasurementValues();
                measurement.StopDaq();

                // Timestamps count seconds from NtpStartDate, so now is computed on that scale.
                // The first sample must fall within the last 10 seconds.
                double now = (DateTime.UtcNow - device.NtpStartDate).TotalSeconds;
                foreach (var signal in signals)
                {
                    var values = signal.ContinuousMeasurementValues;
                    Assert.True(values.UpdatedValueCount > 1, signal.Name);
                    // Only the first UpdatedValueCount entries are new, so the rest of each buffer
                    // is ignored.
                    var timestamps = values.Timestamps.Take(values.UpdatedValueCount).ToList();
                    Assert.InRange(timestamps[0], now - 10, now);
                    // Neighbouring timestamps must lie exactly 1/rate apart to four decimals: 0.01
                    // s at 100 Hz and 0.1 s at 10 Hz. At 10 Hz, 600 ms still gives several
                    // samples, so the count above exceeds 1.
                    Assert.All(timestamps.Zip(timestamps.Skip(1), (a, b) => b - a), step => Assert.Equal(1 / (double)signal.SampleRate, step, 4));
                }
                var voltageValues = voltage.ContinuousMeasurementValues.Values.Take(voltage.ContinuousMeasurementValues.UpdatedValueCount).ToList();
                Assert.All(voltageValues, value => Assert.InRange(value, -5, 5));
                Assert.True(voltageValues.Distinct().Count() > 1);
                Assert.All(pins, pin => Assert.All(pin.ContinuousMeasurementValues.Values.Take(pin.ContinuousMeasurementValues.UpdatedValueCount),
                    value => Assert.Contains(value, new[] { 0.0, 1.0 })));
                // The first input pin must show both 0 and 1 within the window, which proves the
                // pin toggles during acquisition.
                Assert.Equal(2, pins[0].ContinuousMeasurementValues.Values.Take(pins[0].ContinuousMeasurementValues.UpdatedValueCount).Distinct().Count());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Connector 1,1 has a TEDS chip and 1,2 has none. The status list for each holds exactly
        /// one ChannelTedsStatus reporting that.
        /// </summary>
        [Fact]
        public void TedsStatusWriteReadAndActivate()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var withChip = device.Connectors[0];
                var withoutChip = device.Connectors[1];
                Assert.Equal(TedsValidationValueType.True, ((ChannelTedsStatus)Assert.Single(device.GetDeviceStatusList(withChip, out _))).Value);
                Assert.Equal(TedsValidationValueType.False, ((ChannelTedsStatus)Assert.Single(device.GetDeviceStatusList(withoutChip, out _))).Value);
                // The chip's initial content reads as a bridge sensor with serial LC-1001 before
                // the test overwrites it.
                var shipped = device.ReadTeds(withChip, out _, out var shippedProblems);
                Assert.Empty(shippedProblems);
                Assert.Equal("LC-1001", Assert.IsType<BridgeSensor>(shipped).SerialNumber);

                var sensor = SensorFactory.CreateSensor(SensorType.Voltage);
                sensor.Scaling = new TwoPointScaling(0, 10, "bar", 0, 200);
                sensor.SerialNumber = "SN-4711";
                // WriteTeds takes the sensor after the out parameter. Reading back returns the
                // written voltage sensor and a non-empty ID in tid.
                Assert.True(device.WriteTeds(withChip, out var problems, sensor), string.Join("; ", problems.Select(problem => problem.Message)));
                var read = device.ReadTeds(withChip, out var tid, out problems);
                Assert.Empty(problems);
                Assert.IsType<VoltageSensor>(read);
                Assert.Equal("SN-4711", read.SerialNumber);
                Assert.False(string.IsNullOrEmpty(tid));
                Assert.True(device.ActivateTeds(withChip, out problems));

                // Without a chip, ReadTeds returns null with one TedsNotAvailableWarning and
                // activation fails. A digital connector instead gives TedsNotSupportedWarning.
                Assert.Null(device.ReadTeds(withoutChip, out tid, out problems));
                Assert.IsType<TedsNotAvailableWarning>(Assert.Single(problems));
                Assert.False(device.ActivateTeds(withoutChip, out problems));
                Assert.False(device.WriteTeds(device.Connectors.OfType<PmxDigitalConnector>().First(), out problems, sensor));
                Assert.IsType<TedsNotSupportedWarning>(Assert.Single(problems));
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void ErrorsShuntLedResetAndTimeSource()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var bridge = device.Connectors[0];
                var voltage = device.Connectors[1];
                Assert.True(device.SetShunt(bridge, ShuntMode.On, out var problems));
                Assert.Equal(ShuntMode.On, device.GetShunt(bridge));
                // Shunt is refused on the voltage input with one ValueNotSetError, and GetShunt
                // then reports Unknown for it.
                Assert.False(device.SetShunt(voltage, ShuntMode.On, out problems));
                Assert.IsType<ValueNotSetError>(Assert.Single(problems));
                Assert.Equal(ShuntMode.Unknown, device.GetShunt(voltage));
                // The error list holds two "Parameter not accepted" entries. Reading the list
                // empties it, so the second call returns none.
                var errors = device.GetDeviceErrorStatusList(out problems);
                Assert.Equal(2, errors.Count);
                Assert.All(errors, error => Assert.Equal("Parameter not accepted", error.Message));
                Assert.Empty(device.GetDeviceErrorStatusList(out problems));

                Assert.True(device.FlashLed(LedFlashMode.Green, out problems));
                Assert.True(device.FlashLed(device.Connectors, LedFlashMode.Red, out problems));

                Assert.True(device.SetChannelName(voltage.Channels[0], "Renamed", out problems));
                // Reset restores the start settings: the channel name is back to Ch1.2, shunt is
                // off, the time source is automatic, and Slave acquisition is not offered.
                device.Reset(out problems);
                Assert.Empty(problems);
                Assert.Equal("Ch1.2", device.Connectors[1].Channels[0].Name);
                Assert.Equal(ShuntMode.Off, device.GetShunt(device.Connectors[0]));
                Assert.IsType<AutoTimeSource>(device.TimeSource);
                Assert.DoesNotContain(DataAcquisitionMode.Slave, device.GetPossibleDataAcquisitionModes());

                device.TimeSource = new NtpTimeSource("127.0.0.1");
                Assert.True(device.AssignTimeSource(out problems));
                device.TimeSource = new NtpTimeSource("no.address");
                Assert.False(device.AssignTimeSource(out problems));
                Assert.IsType<ValueNotSetError>(Assert.Single(problems));
                DaqEnvironment.GetInstance().Disconnect(device);

                device = SimulatedPmx.ScanAndConnect(false);
                Assert.Equal("127.0.0.1", Assert.IsType<NtpTimeSource>(device.TimeSource).ServerIpAddress);
                // Under NTP the reported offset is 0.25 ms, and Slave becomes available, listed
                // after Api and StandAlone.
                device.GetTimeSourceQuality(out var offsetInMs, out var quality);
                Assert.Equal(0.25, offsetInMs);
                Assert.Equal(new List<DataAcquisitionMode> { DataAcquisitionMode.Api, DataAcquisitionMode.StandAlone, DataAcquisitionMode.Slave }, device.GetPossibleDataAcquisitionModes());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void PeakValuesAndParameterSets()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var voltage = device.Connectors[1].Channels[0].Signals[0];
                // Clears the peaks with all three flags set and lets 300 ms of input collect
                // before holding.
                device.ClearPeakValues(voltage, true, true, true);
                System.Threading.Thread.Sleep(300);
                device.HoldPeakValues(voltage, true, true, true);
                double min = device.GetMinValue(voltage);
                double max = device.GetMaxValue(voltage);
                Assert.InRange(min, -5, 5);
                Assert.InRange(max, min, 5);
                // Peak-to-peak must match max minus min to one decimal place.
                Assert.Equal(max - min, device.GetPeakToPeakValue(voltage), 1);
                // While held, the minimum must stay unchanged 200 ms later.
                System.Threading.Thread.Sleep(200);
                Assert.Equal(min, device.GetMinValue(voltage));

                // Loading set 3 makes it current. Loading set 99 throws nothing and leaves 3 as
                // current.
                device.LoadParameterSet(3);
                Assert.Equal(3, device.GetCurrentParameterSetNumber());
                device.LoadParameterSet(99);
                Assert.Equal(3, device.GetCurrentParameterSetNumber());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Assigns a frequency sensor and a current sensor, then reconnects without reset to check
        /// that their settings were stored.
        /// </summary>
        [Fact]
        public void FrequencyAndFourToTwentyMilliampereSensorsReadBackAsWritten()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var frequencyChannel = (PmxAnalogInChannel)device.Connectors[3].Channels[0];
                var frequency = (FrequencySensor)SensorFactory.CreateSensor(SensorType.Frequency);
                frequency.Scaling = new TwoPointScaling(0, 1000, "Hz", 0, 1000, 0, 1000, false);
                frequency.DigitalInputType = DigitalInputType.PNP;
                frequency.Polarity = PolarityType.Positive;
                frequencyChannel.Sensor = frequency;
                Assert.True(device.AssignSensor(frequencyChannel, out var problems), string.Join("; ", problems.Select(problem => problem.Message)));

                var currentChannel = (PmxAnalogInChannel)device.Connectors[2].Channels[0];
                currentChannel.Sensor = SensorFactory.CreateSensor(SensorType.Current);
                // Maps 4–20 electrical onto 0–100 %. After reconnecting, the engineering range
                // reads back as 0 to 100.
                currentChannel.Sensor.Scaling = new TwoPointScaling(4, 20, "%", 0, 100, 0, 100, false);
                Assert.True(device.AssignSensor(currentChannel, out problems), string.Join("; ", problems.Select(problem => problem.Message)));
                DaqEnvironment.GetInstance().Disconnect(device);

                device = SimulatedPmx.ScanAndConnect(false);
                var readFrequency = Assert.IsType<FrequencySensor>(((PmxAnalogInChannel)device.Connectors[3].Channels[0]).Sensor);
                Assert.Equal(DigitalInputType.PNP, readFrequency.DigitalInputType);
                Assert.Equal(1000m, ((TwoPointScaling)readFrequency.Scaling).ElectricalP2);
                var readCurrent = ((PmxAnalogInChannel)device.Connectors[2].Channels[0]).Sensor;
                Assert.Equal(new[] { 0m, 100m }, new[] { readCurrent.Scaling.MinEngineeringRange, readCurrent.Scaling.MaxEngineeringRange });
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void DeviceIsFoundByItsAddressAndAnAddressWithoutDeviceIsAProblem()
        {
            SimulatedPmx.Scan();
            var device = new PmxDevice();
            Assert.True(device.Find(new EthernetConnectionInfo { IpAddress = "127.0.0.1", Port = 15003 }, out var problems));
            Assert.Equal(SimulatedPmx.NAME, device.Name);
            Assert.Equal("0009E5000301", device.SerialNo);

            // Nothing answers on port 1: Connect returns false with one CommunicationFailedError,
            // and the device stays unconnected. No disconnect follows, since nothing was
            // connected.
            var nowhere = new PmxDevice { ConnectionInfo = new EthernetConnectionInfo { IpAddress = "127.0.0.1", Port = 1 } };
            Assert.False(DaqEnvironment.GetInstance().Connect(nowhere, out problems));
            Assert.IsType<CommunicationFailedError>(Assert.Single(problems));
            Assert.False(nowhere.IsConnected);
        }

        /// <summary>
        /// The device has no 30 Hz rate. Instead of adding a problem, PrepareDaq throws
        /// PrepareDaqFailedException.
        /// </summary>
        [Fact]
        public void MeasurementWithASampleRateTheDeviceLacksIsNotPrepared()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var voltage = device.Connectors[1].Channels[0].Signals[0];
                voltage.SampleRate = 30m;
                var measurement = new DaqMeasurement();
                measurement.AddSignals(device, new List<Signal> { voltage });
                Assert.Throws<PrepareDaqFailedException>(() => measurement.PrepareDaq());
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        /// <summary>
        /// Assigns counter, SSI and PWM sensors to the first three inputs, checks one adaptation
        /// and one refusal, then reconnects to read back the extra settings.
        /// </summary>
        [Fact]
        public void CounterPwmAndSsiSensorsReadBackTheirAdditionalFunctions()
        {
            var device = SimulatedPmx.ScanAndConnect();
            try
            {
                var channel = (PmxAnalogInChannel)device.Connectors[1].Channels[0];
                var counter = (CounterSensor)SensorFactory.CreateSensor(SensorType.Counter);
                counter.Scaling = new TwoPointScaling(0, 1, "m", 0, 2, -10, 10, false);
                counter.Signal2Type = Signal2Type.Dynamic;
                counter.IsQuadFrequencyEnabled = true;
                counter.PulsesPerRound = 360;
                counter.GlitchFilter = 90;
                channel.Sensor = counter;
                Assert.True(device.AssignSensor(channel, out var problems), string.Join("; ", problems.Select(problem => problem.Message)));
                // The device adapts the glitch filter from 90 to 100 and writes that back into the
                // local sensor object, which is why the check is on the counter itself.
                Assert.Equal(100, counter.GlitchFilter);

                channel = (PmxAnalogInChannel)device.Connectors[2].Channels[0];
                var ssi = (SsiSensor)SensorFactory.CreateSensor(SensorType.Ssi);
                ssi.Scaling = new TwoPointScaling(0, 1, "mm", 0, 0.01m, -100, 100, false);
                ssi.ResolutionBits = 24;
                ssi.ClockFrequency = 500000;
                channel.Sensor = ssi;
                Assert.True(device.AssignSensor(channel, out problems), string.Join("; ", problems.Select(problem => problem.Message)));

                channel = (PmxAnalogInChannel)device.Connectors[0].Channels[0];
                var pwm = (PwmSensor)SensorFactory.CreateSensor(SensorType.Pwm);
                pwm.Scaling = new TwoPointScaling(0, 100, "%", 0, 100, 0, 100, false);
                channel.Sensor = pwm;
                // The ssi object is still the sensor of connector 1,2. Changing its clock to
                // 300000 makes the later AssignSensor on that channel fail with a problem on
                // ClockFrequency.
                ssi.ClockFrequency = 300000;
                Assert.True(device.AssignSensor(channel, out problems), string.Join("; ", problems.Select(problem => problem.Message)));
                Assert.False(device.AssignSensor(device.Connectors[2].Channels[0], out problems));
                Assert.Contains(problems, problem => problem.PropertyName == "ClockFrequency");
                DaqEnvironment.GetInstance().Disconnect(device);

                device = SimulatedPmx.ScanAndConnect(false);
                var readCounter = Assert.IsType<CounterSensor>(((PmxAnalogInChannel)device.Connectors[1].Channels[0]).Sensor);
                Assert.Equal(Signal2Type.Dynamic, readCounter.Signal2Type);
                Assert.True(readCounter.IsQuadFrequencyEnabled);
                Assert.Equal(360, readCounter.PulsesPerRound);
                Assert.Equal(100, readCounter.GlitchFilter);
                var readSsi = Assert.IsType<SsiSensor>(((PmxAnalogInChannel)device.Connectors[2].Channels[0]).Sensor);
                Assert.Equal(24, readSsi.ResolutionBits);
                // The refused assign left the stored clock at 500000.
                Assert.Equal(500000, readSsi.ClockFrequency);
                Assert.IsType<PwmSensor>(((PmxAnalogInChannel)device.Connectors[0].Channels[0]).Sensor);
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }
    }
}

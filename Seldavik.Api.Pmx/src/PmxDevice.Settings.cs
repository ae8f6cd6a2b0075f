using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Signals;
using Seldavik.Api.SensorDB.Dal.Converter;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.Pmx
{
    /// <summary>
    /// Settings, outputs, TEDS, statuses and the PMX-only functions (peak values, parameter sets).
    /// </summary>
    public partial class PmxDevice
    {
        #region assign

        /// <summary>
        /// PMX devices have no data rate domains.
        /// </summary>
        public override bool SetDataRateDomain(DataRateDomainType dataRateDomain, out List<Problem> problems)
        {
            problems = new List<Problem> { new TypeNotSupportedError(this, SettingType.Device, dataRateDomain.ToString()) };
            return false;
        }

        /// <summary>
        /// Transfers all settings of the connector (name, sensor, scaling, unit, filter, zero,
        /// autocalibration) to the device.
        /// </summary>
        public override bool AssignConnector(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                CheckPartOfDevice(connector);
                _comManager.AssignConnector(connector, problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Transfers the connector of the channel.
        /// </summary>
        public override bool AssignChannel(Channel channel, out List<Problem> problems)
        {
            return AssignConnector(FindConnector(channel), out problems);
        }

        /// <summary>
        /// Transfers name and filter of the signal.
        /// </summary>
        public override bool AssignSignal(Signal signal, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                CheckPartOfDevice(FindConnector(signal));
                _comManager.AssignSignal(signal, problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Transfers the sensor (and its scaling) of an analog input channel.
        /// </summary>
        public override bool AssignSensor(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                var connector = SelectConnectorOf<PmxAnalogInConnector>(channel, problems);
                if (connector != null)
                {
                    _comManager.AssignSensorToSelectedConnector(connector, problems);
                }
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Transfers zero offset and target of an analog input channel.
        /// </summary>
        public override bool AssignZero(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                var connector = SelectConnectorOf<PmxAnalogInConnector>(channel, problems);
                if (connector != null)
                {
                    _comManager.AssignZeroToSelectedConnector(connector, problems);
                }
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Transfers the autocalibration mode of an analog input channel.
        /// </summary>
        public override bool AssignAutoCalibrationMode(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                if (SelectConnectorOf<PmxAnalogInConnector>(channel, problems) != null)
                {
                    _comManager.AssignAutoCalibrationModeToSelectedChannel((PmxAnalogInChannel)channel, problems);
                }
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Transfers the time source (an NTP server; auto leaves the device as it is).
        /// </summary>
        public override bool AssignTimeSource(out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                _comManager.AssignTimeSource(problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Renames the device: PMX devices keep their scanned name.
        /// </summary>
        public override bool SetDeviceName(string newName, out List<Problem> problems)
        {
            problems = new List<Problem> { new TypeNotSupportedError(this, SettingType.Device, newName) };
            return false;
        }

        /// <summary>
        /// Sets the name of the channel and its signal.
        /// </summary>
        public override bool SetChannelName(Channel channel, string channelName, out List<Problem> problems)
        {
            return SetSignalName(channel.Signals[0], channelName, out problems);
        }

        /// <summary>
        /// Sets the name of the signal and its channel (the device keeps one name per connector).
        /// </summary>
        public override bool SetSignalName(Signal signal, string signalName, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                var connector = SelectConnectorOf<Connector>(FindChannel(signal), problems);
                if (connector != null)
                {
                    signal.Name = signalName;
                    if (connector is PmxDigitalConnector)
                    {
                        _comManager.AssignSignal(signal, problems);
                    }
                    else
                    {
                        _comManager.AssignSignalNameToSelectedConnectorChannelAndSignal(connector, problems);
                    }
                }
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Sets the engineering unit of the channel.
        /// </summary>
        public override bool SetUnit(Channel channel, string unit, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                var connector = SelectConnectorOf<Connector>(channel, problems);
                var analogInConnector = connector as PmxAnalogInConnector;
                if (analogInConnector != null)
                {
                    ((AnalogInChannel)channel).Sensor.Scaling.EngineeringUnit = unit;
                    _comManager.AssignEngineeringUnitToSelectedConnector(analogInConnector, problems);
                }
                else if (connector != null)
                {
                    _comManager.AssignEngineeringUnitToSelectedConnector((IUnit)channel, unit, problems);
                }
            }
            return !problems.HasError();
        }

        /// <summary>
        /// PMX devices have no CAN connectors.
        /// </summary>
        public override bool SetCanChannelActivation(List<Channel> canChannels, bool activated, out List<Problem> problems)
        {
            problems = new List<Problem> { new TypeNotSupportedError(this, SettingType.Device, "CAN") };
            return false;
        }

        /// <summary>
        /// PMX devices have no CAN connectors.
        /// </summary>
        public override bool SetCanBusParameters(CanConnector canConnector, out List<Problem> problems)
        {
            problems = new List<Problem> { new TypeNotSupportedError(this, SettingType.Device, "CAN") };
            return false;
        }

        #endregion

        #region outputs

        /// <summary>
        /// Sets a pin of the digital outputs.
        /// </summary>
        public override void SetDigitalIO(DigitalSignal digitalSignal, DigitalValueType value)
        {
            lock (SyncLock)
            {
                _comManager.SetDigitalIO((PmxDigitalSignal)digitalSignal, value);
            }
        }

        /// <summary>
        /// Sets the value of an analog output.
        /// </summary>
        public override void SetAnalogOut(AnalogOutSignal analogOutSignal, decimal value)
        {
            lock (SyncLock)
            {
                _comManager.SetAnalogOut((PmxAnalogOutSignal)analogOutSignal, value);
            }
        }

        /// <summary>
        /// Lets an analog output follow an input signal of this device.
        /// </summary>
        public override bool SetInputSignalReference(IInputSignalReference channel, Device inputSignalDevice, Signal inputSignal, out List<Problem> problems)
        {
            problems = new List<Problem>();
            if (inputSignalDevice != this || !(inputSignal is IPmxSignal) || !(channel is PmxAnalogOutChannel))
            {
                problems.Add(new TypeNotSupportedError(this, channel as Channel, SettingType.Generic, "InputSignalReference"));
                return false;
            }
            lock (SyncLock)
            {
                _comManager.SetAnalogOutSourceSignal(channel, (IPmxSignal)inputSignal, problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Ends the link of an analog output; the output goes to 0 V.
        /// </summary>
        public override bool RemoveInputSignalReference(IInputSignalReference channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                _comManager.RemoveAnalogOutSourceSignal(channel, problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Switches the shunt of a bridge input on or off.
        /// </summary>
        public override bool SetShunt(Connector connector, ShuntMode mode, out List<Problem> problems)
        {
            return SetShunt(new List<Connector> { connector }, mode, out problems);
        }

        /// <summary>
        /// Switches the shunt of bridge inputs on or off.
        /// </summary>
        public override bool SetShunt(List<Connector> connectors, ShuntMode mode, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                foreach (var connector in connectors)
                {
                    if (SelectConnectorOf<Connector>(connector.Channels[0], problems) != null)
                    {
                        _comManager.SetShuntOfSelectedConnector((IPmxConnector)connector, mode == ShuntMode.On, problems);
                    }
                }
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Shunt state of a connector.
        /// </summary>
        public override ShuntMode GetShunt(Connector connector)
        {
            lock (SyncLock)
            {
                SelectConnector((IPmxConnector)connector);
                return _comManager.GetShuntOfSelectedConnector();
            }
        }

        /// <summary>
        /// Shunt states of connectors.
        /// </summary>
        public override List<ShuntMode> GetShunt(List<Connector> connectors)
        {
            return connectors.Select(GetShunt).ToList();
        }

        /// <summary>
        /// Flashes the device LED.
        /// </summary>
        public override bool FlashLed(LedFlashMode mode, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                _comManager.SetLedModeOfDevice(mode, problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Flashes the LED of a connector.
        /// </summary>
        public override bool FlashLed(Connector connector, LedFlashMode mode, out List<Problem> problems)
        {
            return FlashLed(new List<Connector> { connector }, mode, out problems);
        }

        /// <summary>
        /// Flashes the LEDs of connectors.
        /// </summary>
        public override bool FlashLed(List<Connector> connectors, LedFlashMode mode, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                foreach (var connector in connectors)
                {
                    SelectConnector((IPmxConnector)connector);
                    _comManager.SetLedModeOfSelectedConnector((IPmxConnector)connector, mode, problems);
                }
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Resets the device to its start settings and reads its layout again.
        /// </summary>
        public override void Reset(out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                _comManager.ResetDevice(problems);
                if (!problems.HasError())
                {
                    Connectors = _comManager.GetConnectors();
                    _comManager.ReadTimeSource();
                }
            }
        }

        #endregion

        #region TEDS

        /// <summary>
        /// Reads the TEDS of an analog input and returns the sensor it describes (null on failure).
        /// </summary>
        public override Sensor ReadTeds(Connector connector, out string tid, out List<Problem> problems)
        {
            problems = new List<Problem>();
            tid = null;
            byte[] teds;
            lock (SyncLock)
            {
                if (!(connector is PmxAnalogInConnector))
                {
                    problems.Add(new TedsNotSupportedWarning(this, connector, SettingType.Common) { OriginalMessage = "TEDS not supported for this connector." });
                    return null;
                }
                if (!_comManager.ReadTedsBinaryDataBlock((PmxAnalogInConnector)connector, problems, out tid, out teds))
                {
                    return null;
                }
            }
            tid = tid.Trim('"');
            try
            {
                return new TedsConverter().GetSensor(teds, tid);
            }
            catch (Exception e)
            {
                problems.Add(new TedsReadingWarning(this, connector, SettingType.Common) { OriginalMessage = "TEDS could not be decoded: " + e.Message });
                return null;
            }
        }

        /// <summary>
        /// Writes the sensor into the TEDS of an analog input and activates it.
        /// </summary>
        public override bool WriteTeds(Connector connector, out List<Problem> problems, Sensor sensor, string tid = null, string channelName = null)
        {
            problems = new List<Problem>();
            if (!(connector is PmxAnalogInConnector))
            {
                problems.Add(new TedsNotSupportedWarning(this, connector, SettingType.Common) { OriginalMessage = "TEDS not supported for this connector." });
                return false;
            }
            byte[] teds;
            try
            {
                teds = new TedsConverter().GetBinaryTedsImage(tid, null, sensor, channelName != null, channelName);
            }
            catch (Exception e)
            {
                problems.Add(new TedsWritingWarning(this, connector, SettingType.Common) { OriginalMessage = "TEDS could not be encoded: " + e.Message });
                return false;
            }
            lock (SyncLock)
            {
                return _comManager.WriteTedsBinaryDataBlock((PmxAnalogInConnector)connector, problems, teds) && !problems.HasError();
            }
        }

        /// <summary>
        /// Activates the TEDS of an analog input and reads the sensor it sets.
        /// </summary>
        public override bool ActivateTeds(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>();
            var analogInConnector = connector as PmxAnalogInConnector;
            if (analogInConnector == null)
            {
                problems.Add(new TedsNotSupportedWarning(this, connector, SettingType.Common) { OriginalMessage = "TEDS not supported for this connector." });
                return false;
            }
            lock (SyncLock)
            {
                ChannelTedsStatus tedsStatus;
                if (!_comManager.ActivateTeds(analogInConnector, problems, out tedsStatus))
                {
                    return false;
                }
                HandleChannelsChangesTriggeredByTedsActivation(new Dictionary<Connector, Channel> { { connector, connector.Channels[0] } }, problems);
            }
            return !problems.HasError();
        }

        #endregion

        #region supported settings

        /// <summary>
        /// Sensor types the analog input accepts.
        /// </summary>
        public override List<SensorType> GetSupportedSensorTypes(Channel channel, bool isOfflineQuery = false)
        {
            if (!(channel is PmxAnalogInChannel))
            {
                return new List<SensorType>();
            }
            lock (SyncLock)
            {
                return _comManager.GetSupportedSensorTypes(channel);
            }
        }

        /// <summary>
        /// Filter frequencies of the kind of the filter that its signal's input supports.
        /// </summary>
        public override List<decimal> GetSupportedFilterFrequencies(Filter filter, bool isOfflineQuery = false)
        {
            lock (SyncLock)
            {
                var signal = FindSignal(filter);
                if (signal != null)
                {
                    SelectConnector(GetPmxSignal(signal));
                }
                return _comManager.GetSupportedFilterFrequenciesOfSelectedConnector(filter);
            }
        }

        /// <summary>
        /// Sample rates of the measurement groups.
        /// </summary>
        public override List<decimal> GetSupportedSampleRates(Signal signal, bool isOfflineQuery = false)
        {
            return _comManager.GetSupportedSampleRates();
        }

        /// <summary>
        /// The device takes two-point scalings (zero/span ones are turned into them).
        /// </summary>
        public override List<ScalingType> GetSupportedScalingTypes(Channel channel, bool isOfflineQuery = false)
        {
            return channel is PmxAnalogInChannel ? new List<ScalingType> { ScalingType.TwoPointScaling, ScalingType.ZeroSpan } : new List<ScalingType>();
        }

        /// <summary>
        /// Bessel, Butterworth or no filter on analog inputs.
        /// </summary>
        public override List<Filter> GetSupportedFilters(Signal signal, bool isOfflineQuery = false)
        {
            return signal is PmxAnalogInSignal ? new List<Filter> { new BesselFilter(), new ButterworthFilter(), new NoFilter() } : new List<Filter>();
        }

        /// <summary>
        /// PMX cards report no jack type.
        /// </summary>
        public override string GetSupportedJackType(Signal signal, bool isOfflineQuery = false)
        {
            return string.Empty;
        }

        /// <summary>
        /// Every firmware version is supported.
        /// </summary>
        public override bool IsFirmwareVersionSupported(string firmwareVersion)
        {
            return true;
        }

        #endregion

        #region status and information

        /// <summary>
        /// Offset to the time server in ms and the time server information line.
        /// </summary>
        public override void GetTimeSourceQuality(out double offsetInMs, out string quality)
        {
            lock (SyncLock)
            {
                string serverIpAddress;
                _comManager.ReadNtpInfo(out serverIpAddress, out offsetInMs, out quality);
            }
        }

        /// <summary>
        /// TEDS statuses of all channels.
        /// </summary>
        public override List<DeviceStatus> GetDeviceStatusList(out List<Problem> problems, StatusType statusTypesToGet = StatusType.AllTypes)
        {
            problems = new List<Problem>();
            var statuses = new List<DeviceStatus>();
            if ((statusTypesToGet & StatusType.Teds) != 0)
            {
                foreach (var connector in Connectors)
                {
                    List<Problem> connectorProblems;
                    statuses.AddRange(GetDeviceStatusList(connector, out connectorProblems));
                    problems.AddRange(connectorProblems);
                }
            }
            return statuses;
        }

        /// <summary>
        /// TEDS status of the channel of the connector.
        /// </summary>
        public override List<DeviceStatus> GetDeviceStatusList(Connector connector, out List<Problem> problems)
        {
            return GetDeviceStatusList(connector.Channels[0], out problems);
        }

        /// <summary>
        /// TEDS status of the channel.
        /// </summary>
        public override List<DeviceStatus> GetDeviceStatusList(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                SelectConnector((IPmxChannel)channel);
                return new List<DeviceStatus> { _comManager.GetTedsStatusOfSelectedChannel((IPmxChannel)channel) };
            }
        }

        /// <summary>
        /// Errors of the device with their texts.
        /// </summary>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                return _comManager.GetErrorStatusOfSelectedChannel(null);
            }
        }

        /// <summary>
        /// Errors of the device, reported for the channel of the connector.
        /// </summary>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(Connector connector, out List<Problem> problems)
        {
            return GetDeviceErrorStatusList(connector.Channels[0], out problems);
        }

        /// <summary>
        /// Errors of the device, reported for the channel.
        /// </summary>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                SelectConnector((IPmxChannel)channel);
                return _comManager.GetErrorStatusOfSelectedChannel(channel);
            }
        }

        /// <summary>
        /// Card type of the channel.
        /// </summary>
        public override string GetAmplifierType(Channel channel)
        {
            return GetAmplifierInfo(channel, false);
        }

        /// <summary>
        /// Serial number of the card of the channel.
        /// </summary>
        public override string GetAmplifierSerialNumber(Channel channel)
        {
            return GetAmplifierInfo(channel, true);
        }

        /// <summary>
        /// Card type, serial number, slot and connector of the channel.
        /// </summary>
        public override string GetChannelHardwareInfo(Channel channel)
        {
            var pmxChannel = (IPmxChannel)channel;
            return string.Format("{0} {1}, slot {2}, connector {3}", GetAmplifierType(channel), GetAmplifierSerialNumber(channel), pmxChannel.Slot, pmxChannel.Position);
        }

        #endregion

        #region PMX functions

        /// <summary>
        /// Minimum value of the signal since its last reset.
        /// </summary>
        public double GetMinValue(Signal signal)
        {
            lock (SyncLock)
            {
                return _comManager.GetMinValue(GetSlotNumberOfSignal(signal), GetPositionNumberOfSignal(signal));
            }
        }

        /// <summary>
        /// Maximum value of the signal since its last reset.
        /// </summary>
        public double GetMaxValue(Signal signal)
        {
            lock (SyncLock)
            {
                return _comManager.GetMaxValue(GetSlotNumberOfSignal(signal), GetPositionNumberOfSignal(signal));
            }
        }

        /// <summary>
        /// Peak-to-peak value of the signal since its last reset.
        /// </summary>
        public double GetPeakToPeakValue(Signal signal)
        {
            lock (SyncLock)
            {
                return _comManager.GetPeakToPeakValue(GetSlotNumberOfSignal(signal), GetPositionNumberOfSignal(signal));
            }
        }

        /// <summary>
        /// Resets the chosen peak values of the signal.
        /// </summary>
        public void ClearPeakValues(Signal signal, bool clearMin, bool clearMax, bool clearPeakToPeak)
        {
            lock (SyncLock)
            {
                _comManager.ClearPeakValue(GetSlotNumberOfSignal(signal), GetPositionNumberOfSignal(signal), clearMin, clearMax, clearPeakToPeak);
            }
        }

        /// <summary>
        /// Holds the chosen peak values of the signal and releases the others.
        /// </summary>
        public void HoldPeakValues(Signal signal, bool holdMin, bool holdMax, bool holdPeakToPeak)
        {
            lock (SyncLock)
            {
                _comManager.HoldPeakValue(GetSlotNumberOfSignal(signal), GetPositionNumberOfSignal(signal), holdMin, holdMax, holdPeakToPeak);
            }
        }

        /// <summary>
        /// States of the digital outputs as a bit mask.
        /// </summary>
        public ushort GetDigitalOutBitMask()
        {
            lock (SyncLock)
            {
                return _comManager.GetDigitalOutBitMask();
            }
        }

        /// <summary>
        /// Loads a parameter set of the device.
        /// </summary>
        public void LoadParameterSet(int parameterSetNumber)
        {
            lock (SyncLock)
            {
                _comManager.LoadParameterSet(parameterSetNumber);
            }
        }

        /// <summary>
        /// Number of the loaded parameter set.
        /// </summary>
        public int GetCurrentParameterSetNumber()
        {
            lock (SyncLock)
            {
                return _comManager.GetCurrentParameterSetNumber();
            }
        }

        #endregion

        #region helpers

        private static string GetAmplifierInfo(Channel channel, bool serialNumber)
        {
            var analogIn = channel as PmxAnalogInChannel;
            if (analogIn != null) return serialNumber ? analogIn.AmplifierSerialNumber : analogIn.AmplifierTypeName;
            var analogOut = channel as PmxAnalogOutChannel;
            if (analogOut != null) return serialNumber ? analogOut.AmplifierSerialNumber : analogOut.AmplifierTypeName;
            var digital = channel as PmxDigitalChannel;
            if (digital != null) return serialNumber ? digital.AmplifierSerialNumber : digital.AmplifierTypeName;
            var calculated = (PmxVirtualChannel)channel;
            return serialNumber ? calculated.AmplifierSerialNumber : calculated.AmplifierTypeName;
        }

        private void CheckPartOfDevice(Connector connector)
        {
            if (connector == null || !IsConnectorPartOfDevice(connector))
            {
                throw new ArgumentException("The connector is not part of device " + Name);
            }
        }

        private void SelectConnector(IPmxConnector connector)
        {
            _comManager.SelectSlot(connector.Slot);
            _comManager.SelectConnectorOfSelectedSlot(connector.Position);
        }

        private void SelectConnector(IPmxChannel channel)
        {
            _comManager.SelectSlot(channel.Slot);
            _comManager.SelectConnectorOfSelectedSlot(channel.Position);
        }

        private void SelectConnector(IPmxSignal signal)
        {
            _comManager.SelectSlot(signal.Slot);
            _comManager.SelectConnectorOfSelectedSlot(signal.Position);
        }

        /// <summary>
        /// Selects the connector of the channel when it is of the wanted kind; else reports the
        /// channel as not supported and returns null.
        /// </summary>
        private T SelectConnectorOf<T>(Channel channel, List<Problem> problems) where T : Connector
        {
            var connector = channel == null ? null : FindConnector(channel) as T;
            if (connector == null)
            {
                problems.Add(new TypeNotSupportedError(this, channel, SettingType.Channel, channel == null ? string.Empty : channel.GetType().Name));
                return null;
            }
            SelectConnector((IPmxConnector)connector);
            return connector;
        }

        #endregion
    }
}

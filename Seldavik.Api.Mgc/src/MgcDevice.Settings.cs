/*
 * Implements the assignment, TEDS, capability, output, settings and diagnostics members of the
 * MGCplus device by forwarding them to the shared _comManager. Most device-touching members hold
 * SyncLock while they first select a slot and a connector position on the com manager and then
 * issue a command that acts on the selected connector or channel. Selection and command therefore
 * belong inside one lock, so another thread cannot change the selection between them. Input checks
 * throw for null or foreign connectors and channels, while device-side failures are collected in
 * the problems list. Most bool results are true when HasError finds no error in that list, and
 * members with no matching command return false with a single OperationFailedError from
 * NotSupported.
 */
#region Using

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
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Mgc.Channels;
using Seldavik.Api.Mgc.Connectors;
using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Mgc.Signals;
using Seldavik.Api.SensorDB.Dal.Converter;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.Utils;

#endregion

namespace Seldavik.Api.Mgc
{
    public sealed partial class MgcDevice
    {
        #region Assign

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool SetDataRateDomain(DataRateDomainType dataRateDomain, out List<Problem> problems)
        {
            // Like every NotSupported member below, this takes no lock and sends nothing to the
            // device; the list holds exactly one OperationFailedError, so the false return and
            // HasError agree.
            problems = NotSupported(SettingType.Device, "DataRateDomain");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool AssignConnector(Connector connector, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Connector, "Connector");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool AssignChannel(Channel channel, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Channel, "Channel");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool AssignSignal(Signal signal, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Signal, "Signal");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool AssignSensor(Channel channel, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Sensor, "Sensor");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool AssignZero(Channel channel, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Zero, "Zero");
            return false;
        }

        /// <summary>
        /// Writes the autocalibration mode of an analog input channel; the other channels of its
        /// amplifier take the same mode.
        /// </summary>
        public override bool AssignAutoCalibrationMode(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // A null or foreign channel throws ArgumentNullException or
                // UnknownChannelException here instead of being reported as a problem, so such a
                // call aborts before anything is selected.
                CheckChannel(channel);
                // Only analog input channels get an autocalibration command; for any other channel
                // type nothing is sent and the TypeNotSupportedError makes the result false.
                if (channel is MgcAnalogInChannel analogInChannel)
                {
                    // Slot first, then the connector position inside that slot. The command below
                    // acts on whatever is selected, so this order, kept under the lock, decides
                    // which amplifier receives the mode.
                    _comManager.SelectSlot(analogInChannel.Slot);
                    _comManager.SelectConnectorOfSelectedSlot(analogInChannel.Position);
                    _comManager.AssignAutoCalibrationModeToSelectedChannel(analogInChannel, problems);
                }
                else
                {
                    problems.Add(new TypeNotSupportedError(this, channel, SettingType.CalibrationMode, channel.GetType().Name));
                }
            }
            // The result comes from the problem list, not from the com manager call, so warnings
            // alone still give true.
            return !problems.HasError();
        }

        /// <summary>
        /// see <see cref="Device.AssignTimeSource"/>
        /// </summary>
        public override bool AssignTimeSource(out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // The call takes no channel or connector, so no slot or connector selection
                // precedes it.
                _comManager.AssignTimeSource(problems);
            }
            return !problems.HasError();
        }

        #endregion

        #region TEDS

        /// <summary>
        /// see <see cref="Device.ReadTeds"/>
        /// </summary>
        public override Sensor ReadTeds(Connector connector, out string tid, out List<Problem> problems)
        {
            problems = new List<Problem>();
            tid = null;
            lock (SyncLock)
            {
                // A connector of another type only adds a TedsNotSupportedWarning and yields null.
                // That ends the read with a null sensor and a null tid, but no exception.
                var analogInConnector = CheckTedsConnector(connector, problems);
                // The short-circuit keeps the binary read from running when the connector check
                // failed. A failed read also returns null, and the problems the com manager added
                // stay in the list.
                if (analogInConnector == null || !_comManager.ReadTedsBinaryDataBlock(analogInConnector, problems, out tid, out byte[] binaryTeds))
                {
                    return null;
                }

                try
                {
                    // The tid read from the device is passed along with the binary image, so the
                    // converter gets both parts of what the connector reported.
                    Sensor sensor = new TedsConverter().GetSensor(binaryTeds, tid);
                    // A null sensor means the converter matched no template. This is only a
                    // warning, so the caller sees a null sensor while HasError stays false.
                    if (sensor == null)
                    {
                        problems.Add(new TedsReadingWarning(this, connector, SettingType.TedsParameterization) { OriginalMessage = "No sensor template found" });
                    }
                    return sensor;
                }
                catch (Exception)
                {
                    // Any exception from decoding becomes a warning instead of propagating, and
                    // the caller gets null.
                    problems.Add(new TedsReadingWarning(this, connector, SettingType.TedsParameterization));
                    return null;
                }
            }
        }

        /// <summary>
        /// see <see cref="Device.WriteTeds"/>
        /// </summary>
        public override bool WriteTeds(Connector connector, out List<Problem> problems, Sensor sensor, string tid = null, string channelName = null)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // The same check as in ReadTeds applies: it throws for null or foreign connectors
                // and warns for connectors that are not analog inputs.
                var analogInConnector = CheckTedsConnector(connector, problems);
                if (analogInConnector == null)
                {
                    return false;
                }

                byte[] binaryTeds;
                try
                {
                    // The sensor is dereferenced inside the try. A null sensor therefore throws
                    // here and ends as a TedsWritingWarning with a false result, and nothing is
                    // written.
                    binaryTeds = new TedsConverter().GetBinaryTedsImage(tid, sensor.SensorID.ToString(), sensor, false, channelName);
                }
                catch (Exception)
                {
                    problems.Add(new TedsWritingWarning(this, connector, SettingType.TedsParameterization));
                    return false;
                }
                // Data is written only after encoding succeeded. The com manager's bool is
                // returned directly, so unlike most members the result does not come from
                // HasError.
                return _comManager.WriteTedsBinaryDataBlock(analogInConnector, problems, binaryTeds);
            }
        }

        /// <summary>
        /// Activates the TEDS of the connector and reads the sensor the amplifier is set up for
        /// afterwards.
        /// </summary>
        public override bool ActivateTeds(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                var analogInConnector = CheckTedsConnector(connector, problems);
                // When activation fails, the method returns false and does not touch the channel's
                // sensor.
                if (analogInConnector == null || !_comManager.ActivateTeds(analogInConnector, problems, out ChannelTedsStatus tedsStatus))
                {
                    return false;
                }

                // The first channel of the analog input connector is taken as the one whose sensor
                // changes. The cast throws InvalidCastException if that channel is not an
                // MgcAnalogInChannel.
                var channel = (MgcAnalogInChannel)analogInConnector.Channels[0];
                // No selection is made here, so the sensor is read from whichever connector the
                // com manager has selected at this point; the amplifier type of the connector is
                // passed along.
                channel.Sensor = _comManager.GetAnalogInSensorOfSelectedConnector(analogInConnector.AmplifierType);
                // A one-entry map from the connector to its updated channel hands the change to
                // the shared TEDS-activation handling, which adds its problems to the same list.
                HandleChannelsChangesTriggeredByTedsActivation(new Dictionary<Connector, Channel>() { { connector, channel } }, problems);
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Throws for null connectors and for connectors outside this device, but only warns for
        /// connectors that are not analog inputs and then returns null, so the caller can end with
        /// problems instead of an exception.
        /// </summary>
        private MgcAnalogInConnector CheckTedsConnector(Connector connector, List<Problem> problems)
        {
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            if (!IsConnectorPartOfDevice(connector))
            {
                throw new UnknownConnectorException("Connector does not belong to current device!");
            }
            var analogInConnector = connector as MgcAnalogInConnector;
            if (analogInConnector == null)
            {
                problems.Add(new TedsNotSupportedWarning(this, connector, SettingType.TedsParameterization));
            }
            return analogInConnector;
        }

        #endregion

        #region Skills

        /// <summary>
        /// see <see cref="Device.GetSupportedSensorTypes"/>
        /// </summary>
        public override List<SensorType> GetSupportedSensorTypes(Channel channel, bool isOfflineQuery = false)
        {
            // This and the other empty-list capability members answer the same way for every
            // channel, filter or signal, online or offline.
            return new List<SensorType>();
        }

        /// <summary>
        /// see <see cref="Device.GetSupportedFilterFrequencies"/>
        /// </summary>
        public override List<decimal> GetSupportedFilterFrequencies(Filter filter, bool isOfflineQuery = false)
        {
            return new List<decimal>();
        }

        /// <summary>
        /// The sample rates of the MGCplus.
        /// </summary>
        public override List<decimal> GetSupportedSampleRates(Signal signal, bool isOfflineQuery = false)
        {
            // The list holds the additional values of every SampleRate member, cast to decimal, so
            // it is the same for each signal and for offline queries.
            return EnumConverter<SampleRate>.GetAdditionalValues().Cast<decimal>().ToList();
        }

        /// <summary>
        /// see <see cref="Device.GetSupportedScalingTypes"/>
        /// </summary>
        public override List<ScalingType> GetSupportedScalingTypes(Channel channel, bool isOfflineQuery = false)
        {
            return new List<ScalingType>();
        }

        /// <summary>
        /// see <see cref="Device.GetSupportedFilters"/>
        /// </summary>
        public override List<Filter> GetSupportedFilters(Signal signal, bool isOfflineQuery = false)
        {
            return new List<Filter>();
        }

        /// <summary>
        /// see <see cref="Device.GetSupportedJackType"/>
        /// </summary>
        public override string GetSupportedJackType(Signal signal, bool isOfflineQuery = false)
        {
            // An empty jack type is returned for every signal.
            return string.Empty;
        }

        /// <summary>
        /// see <see cref="Device.IsFirmwareVersionSupported"/>
        /// </summary>
        public override bool IsFirmwareVersionSupported(string firmwareVersion)
        {
            // Every firmware string passes, including null or empty.
            return true;
        }

        #endregion

        #region Outputs

        /// <summary>
        /// see <see cref="Device.SetDigitalIO"/>
        /// </summary>
        public override void SetDigitalIO(DigitalSignal digitalSignal, DigitalValueType value)
        {
            // The direction check runs before the lock. A signal with no connector, or with a
            // connector that is not digital, gives a null Direction, so it throws the same
            // InvalidOperationException as a digital input.
            if ((FindConnector(digitalSignal) as DigitalConnector)?.Direction != DirectionType.Output)
            {
                throw new InvalidOperationException($"Connector of signal {digitalSignal.GetUniqueID()} must have the DirectionType {DirectionType.Output}!");
            }
            lock (SyncLock)
            {
                // The direct cast throws InvalidCastException for a signal that is not an
                // MgcDigitalSignal; the lock statement still releases SyncLock.
                _comManager.SetDigitalIO((MgcDigitalSignal)digitalSignal, value);
            }
        }

        /// <summary>
        /// see <see cref="Device.SetAnalogOut"/>
        /// </summary>
        public override void SetAnalogOut(AnalogOutSignal analogOutSignal, decimal value)
        {
            lock (SyncLock)
            {
                // No direction check is made here; the cast alone rejects signals that are not MGC
                // analog output signals.
                _comManager.SetAnalogOut((MgcAnalogOutSignal)analogOutSignal, value);
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Links the analog output to a signal of this device.
        /// </summary>
        public override bool SetInputSignalReference(IInputSignalReference channel, Device inputSignalDevice, Signal inputSignal, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // The device test compares references, so only signals of this very device object
                // that implement IMgcSignal can feed the output. A signal from another device
                // object is rejected before anything is sent.
                if (inputSignalDevice != this || !(inputSignal is IMgcSignal mgcSignal))
                {
                    problems.Add(new TypeNotSupportedError(this, inputSignal, SettingType.Signal, "InputSignalReference"));
                    return false;
                }
                // The output channel itself is passed on unchecked; any problem with it comes back
                // from the com manager in the list.
                _comManager.SetAnalogOutSourceSignal(channel, mgcSignal, problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// see <see cref="Device.RemoveInputSignalReference"/>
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
        /// see <see cref="Device.SetDeviceName"/>
        /// </summary>
        public override bool SetDeviceName(string newName, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // The name is passed on without validation, so only the com manager decides
                // whether it is accepted.
                _comManager.SetDeviceName(newName, problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool SetChannelName(Channel channel, string channelName, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Channel, "Name");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool SetSignalName(Signal signal, string signalName, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Signal, "Name");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool SetUnit(Channel channel, string unit, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Channel, "Unit");
            return false;
        }

        /// <summary>
        /// Switches the CAN channels on or off.
        /// </summary>
        public override bool SetCanChannelActivation(List<Channel> canChannels, bool activated, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // Each channel is handled on its own. A wrong type adds an error and the loop goes
                // on, but a null or foreign channel throws from CheckChannel and stops the loop,
                // leaving earlier channels already switched.
                foreach (Channel channel in canChannels)
                {
                    CheckChannel(channel);
                    if (channel is MgcCanInChannel canInChannel)
                    {
                        _comManager.SelectSlot(canInChannel.Slot);
                        _comManager.SelectConnectorOfSelectedSlot(canInChannel.Position);
                        // The flag on the channel object is set before the write, and this method
                        // does not reset it if the write reports a problem.
                        canInChannel.IsActivated = activated;
                        _comManager.SetChannelActivationOfSelectedChannel(canInChannel, problems);
                    }
                    else
                    {
                        problems.Add(new TypeNotSupportedError(this, channel, SettingType.Channel, channel.GetType().Name));
                    }
                }
            }
            return !problems.HasError();
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool SetCanBusParameters(CanConnector canConnector, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Connector, "CanBusParameters");
            return false;
        }

        /// <summary>
        /// see <see cref="Device.SetShunt"/>
        /// </summary>
        public override bool SetShunt(Connector connector, ShuntMode mode, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // SelectConnector throws for null or foreign connectors before any command is
                // sent, then selects the connector's slot and position.
                SelectConnector(connector);
                // Only ShuntMode.On switches the shunt on; any other mode value sends off.
                _comManager.SetShuntOfSelectedConnector((IMgcConnector)connector, mode == ShuntMode.On, problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// see <see cref="Device.SetShunt"/>
        /// </summary>
        public override bool SetShunt(List<Connector> connectors, ShuntMode mode, out List<Problem> problems)
        {
            problems = new List<Problem>();
            // Each connector goes through the single-connector overload, which takes and releases
            // the lock separately. Another thread's command can run between connectors, and an
            // exception for one connector stops the rest.
            foreach (Connector connector in connectors)
            {
                SetShunt(connector, mode, out List<Problem> connectorProblems);
                problems.AddRange(connectorProblems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// see <see cref="Device.GetShunt"/>
        /// </summary>
        public override ShuntMode GetShunt(Connector connector)
        {
            lock (SyncLock)
            {
                SelectConnector(connector);
                // Returning inside the lock keeps the read tied to the connector selected just
                // before it.
                return _comManager.GetShuntOfSelectedConnector();
            }
        }

        /// <summary>
        /// see <see cref="Device.GetShunt"/>
        /// </summary>
        public override List<ShuntMode> GetShunt(List<Connector> connectors)
        {
            // The method group binds to the single-connector overload. Results keep the input
            // order, and each connector is locked separately.
            return connectors.Select(GetShunt).ToList();
        }

        #endregion

        #region Status and diagnostics

        /// <summary>
        /// Offset to the NTP server and the peer line the device reports.
        /// </summary>
        public override void GetTimeSourceQuality(out double offsetInMs, out string quality)
        {
            lock (SyncLock)
            {
                // The offset and quality come straight from the NTP information the com manager
                // reads, under the lock.
                _comManager.ReadNtpInfo(out string serverIpAddress, out offsetInMs, out quality);
            }
        }

        /// <summary>
        /// The TEDS status of every analog input channel.
        /// </summary>
        public override List<DeviceStatus> GetDeviceStatusList(out List<Problem> problems, StatusType statusTypesToGet = StatusType.AllTypes)
        {
            problems = new List<Problem>();
            var statusList = new List<DeviceStatus>();
            // Only the Teds bit of the mask is honoured. A mask without it returns an empty list
            // and sends nothing to the device.
            if ((statusTypesToGet & StatusType.Teds) != 0)
            {
                // Only analog input connectors are queried, each through the per-connector
                // overload, with all their problems merged into one list.
                foreach (Connector connector in Connectors.OfType<MgcAnalogInConnector>())
                {
                    statusList.AddRange(GetDeviceStatusList(connector, out List<Problem> connectorProblems));
                    problems.AddRange(connectorProblems);
                }
            }
            return statusList;
        }

        /// <summary>
        /// see <see cref="Device.GetDeviceStatusList"/>
        /// </summary>
        public override List<DeviceStatus> GetDeviceStatusList(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>();
            var statusList = new List<DeviceStatus>();
            // No device-membership check is done here, but the per-channel overload checks each
            // channel and throws for a foreign one.
            foreach (Channel channel in connector.Channels)
            {
                statusList.AddRange(GetDeviceStatusList(channel, out List<Problem> channelProblems));
                problems.AddRange(channelProblems);
            }
            return statusList;
        }

        /// <summary>
        /// The TEDS status of the channel.
        /// </summary>
        public override List<DeviceStatus> GetDeviceStatusList(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                CheckChannel(channel);
                // Once the channel is confirmed, it is cast to IMgcChannel; a channel of this
                // device that does not implement it throws InvalidCastException.
                var mgcChannel = (IMgcChannel)channel;
                _comManager.SelectSlot(mgcChannel.Slot);
                _comManager.SelectConnectorOfSelectedSlot(mgcChannel.Position);
                // The result always holds exactly one status, the TEDS status of the selected
                // channel.
                return new List<DeviceStatus>() { _comManager.GetTedsStatusOfSelectedChannel(mgcChannel) };
            }
        }

        /// <summary>
        /// The errors the device reports, with their message texts.
        /// </summary>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(out List<Problem> problems)
        {
            // The problems list stays empty here, because device errors come back as the returned
            // status list.
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // A null channel is passed and no selection is made first, so the result depends
                // on the com manager's current selection.
                return _comManager.GetErrorStatusOfSelectedChannel(null);
            }
        }

        /// <summary>
        /// see <see cref="Device.GetDeviceErrorStatusList"/>
        /// </summary>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                SelectConnector(connector);
                // After the connector is selected, null is still passed as the channel; only the
                // channel overload passes a channel object.
                return _comManager.GetErrorStatusOfSelectedChannel(null);
            }
        }

        /// <summary>
        /// see <see cref="Device.GetDeviceErrorStatusList"/>
        /// </summary>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                CheckChannel(channel);
                _comManager.SelectSlot(((IMgcChannel)channel).Slot);
                _comManager.SelectConnectorOfSelectedSlot(((IMgcChannel)channel).Position);
                // Selecting the slot and position first matters here too, because the status is
                // read for the selected channel.
                return _comManager.GetErrorStatusOfSelectedChannel(channel);
            }
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool FlashLed(LedFlashMode mode, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Device, "Led");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool FlashLed(Connector connector, LedFlashMode mode, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Connector, "Led");
            return false;
        }

        /// <summary>
        /// Not supported by the MGCplus: returns an OperationFailedError.
        /// </summary>
        public override bool FlashLed(List<Connector> connectors, LedFlashMode mode, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Connector, "Led");
            return false;
        }

        /// <summary>
        /// Resets the device and its connectors to factory settings and reads the connectors again.
        /// </summary>
        public override void Reset(out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // The connector list is read again and assigned to Connectors inside the same
                // lock. Other locked members therefore see the new list as soon as the reset is
                // done, and failures show only in problems.
                _comManager.ResetDevice(problems);
                Connectors = _comManager.GetConnectors();
            }
        }

        /// <summary>
        /// Reboots the device.
        /// </summary>
        public bool Reboot(out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                // Unlike Reset, a reboot does not read the connectors again.
                _comManager.RebootDevice(problems);
            }
            return !problems.HasError();
        }

        /// <summary>
        /// see <see cref="Device.GetAmplifierType"/>
        /// </summary>
        public override string GetAmplifierType(Channel channel)
        {
            // Only the type name is returned; the serial number and board are discarded. No lock
            // is taken, because only properties of the channel object are read.
            return GetAmplifierInfo(channel, out string serialNumber, out string connectionBoard);
        }

        /// <summary>
        /// see <see cref="Device.GetAmplifierSerialNumber"/>
        /// </summary>
        public override string GetAmplifierSerialNumber(Channel channel)
        {
            GetAmplifierInfo(channel, out string serialNumber, out string connectionBoard);
            return serialNumber;
        }

        /// <summary>
        /// see <see cref="Device.GetChannelHardwareInfo"/>
        /// </summary>
        public override string GetChannelHardwareInfo(Channel channel)
        {
            string amplifierType = GetAmplifierInfo(channel, out string serialNumber, out string connectionBoard);
            // For example, type name "A", serial number "123" and board AP75 give "A (123), AP75".
            return string.Format("{0} ({1}), {2}", amplifierType, serialNumber, connectionBoard);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Throws instead of adding a problem, so callers stop before any selection or command when
        /// the channel is null or belongs to another device.
        /// </summary>
        private void CheckChannel(Channel channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException(nameof(channel));
            }
            if (!IsChannelPartOfDevice(channel))
            {
                throw new UnknownChannelException("Channel does not belong to current device!");
            }
        }

        /// <summary>
        /// Every caller here holds SyncLock, since the selection only matters for the com manager
        /// command that follows.
        /// </summary>
        private void SelectConnector(Connector connector)
        {
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }
            if (!IsConnectorPartOfDevice(connector))
            {
                throw new UnknownConnectorException("Connector does not belong to current device!");
            }
            // The cast runs after the membership check, so a connector of this device that is not
            // an IMgcConnector throws InvalidCastException.
            _comManager.SelectSlot(((IMgcConnector)connector).Slot);
            _comManager.SelectConnectorOfSelectedSlot(((IMgcConnector)connector).Position);
        }

        /// <summary>
        /// Amplifier type name, amplifier serial number and connection board of an MGCplus channel.
        /// </summary>
        private static string GetAmplifierInfo(Channel channel, out string serialNumber, out string connectionBoard)
        {
            // Each case reads the same three properties from its own channel type.
            // ConnectionBoardType.ToString gives the member name, such as NoAP, or the number for
            // a value outside the enum.
            switch (channel)
            {
                case MgcAnalogInChannel c:
                    serialNumber = c.AmplifierSerialNumber;
                    connectionBoard = c.ConnectionBoardType.ToString();
                    return c.AmplifierTypeName;
                case MgcAnalogOutChannel c:
                    serialNumber = c.AmplifierSerialNumber;
                    connectionBoard = c.ConnectionBoardType.ToString();
                    return c.AmplifierTypeName;
                case MgcCanInChannel c:
                    serialNumber = c.AmplifierSerialNumber;
                    connectionBoard = c.ConnectionBoardType.ToString();
                    return c.AmplifierTypeName;
                case MgcDigitalChannel c:
                    serialNumber = c.AmplifierSerialNumber;
                    connectionBoard = c.ConnectionBoardType.ToString();
                    return c.AmplifierTypeName;
                case MgcVirtualChannel c:
                    serialNumber = c.AmplifierSerialNumber;
                    connectionBoard = c.ConnectionBoardType.ToString();
                    return c.AmplifierTypeName;
                default:
                    // A null channel matches no type pattern and ends here too; concatenating null
                    // adds an empty string to the message.
                    throw new UnknownChannelException("Channel is no MGCplus channel: " + channel);
            }
        }

        /// <summary>
        /// The answer of the members the MGCplus command set has no command for.
        /// </summary>
        private List<Problem> NotSupported(SettingType settingType, string propertyName)
        {
            // A new list is built on each call, so callers can add to the returned list without
            // affecting other calls.
            return new List<Problem> { new OperationFailedError(this, settingType, propertyName) { OriginalMessage = "Not supported by MgcDevice." } };
        }

        #endregion
    }
}

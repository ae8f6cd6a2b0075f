using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Common.Messaging;
using Seldavik.Api.Logging;
using Seldavik.Api.Mgc.Channels;
using Seldavik.Api.Mgc.Connectors;
using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Mgc.Signals;
using System.Linq;
using System.Text;
using Seldavik.Api.Mgc.Sorter;

namespace Seldavik.Api.Mgc.Core
{
    internal partial class CommunicationManager:IDisposable
    {
        #region Functions

        /// <summary>
        /// Sets the connector that belongs to the given analog in channel to the right autocalibration mode.
        /// </summary>
        /// <param name="mgcAnalogInChannel">Analog in channel that contains the source signal.</param>
        /// <param name="problemsDuringAssign">The list where message are stored in during assign to the device.</param>
        internal void AssignAutoCalibrationModeToSelectedChannel(MgcAnalogInChannel mgcAnalogInChannel,
            List<Problem> problemsDuringAssign)
        {
            // Modes the device cannot take are adapted: None becomes ShuntOnly and
            // ShuntAndNullSignal becomes AutoCalibration, each with a warning, and the channel
            // property is rewritten so later steps see the adapted value.
            switch (mgcAnalogInChannel.AutoCalibrationMode)
            {
                case AutoCalibrationMode.NotSet:
                    // NotSet records an error and sends nothing to the device.
                    problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, mgcAnalogInChannel,
                        SettingType.Format,
                        "AutoCalibrationMode", mgcAnalogInChannel.AutoCalibrationMode.ToString()));
                    break;
                case AutoCalibrationMode.None:
                    problemsDuringAssign.Add(new ValueAdaptedWarning(_mgcDevice, mgcAnalogInChannel,
                        SettingType.Format,
                        "AutoCalibrationMode",
                        mgcAnalogInChannel.AutoCalibrationMode.ToString(),
                        AutoCalibrationMode.ShuntOnly.ToString()));
                    mgcAnalogInChannel.AutoCalibrationMode = AutoCalibrationMode.ShuntOnly;
                    SetAutoCalibrationOfSelectedChannel(mgcAnalogInChannel, false,
                        problemsDuringAssign);
                    break;
                case AutoCalibrationMode.ShuntAndNullSignal:
                    problemsDuringAssign.Add(new ValueAdaptedWarning(_mgcDevice, mgcAnalogInChannel,
                        SettingType.Format,
                        "AutoCalibrationMode",
                        mgcAnalogInChannel.AutoCalibrationMode.ToString(),
                        AutoCalibrationMode.AutoCalibration.ToString()));
                    mgcAnalogInChannel.AutoCalibrationMode = AutoCalibrationMode.AutoCalibration;
                    SetAutoCalibrationOfSelectedChannel(mgcAnalogInChannel, true, problemsDuringAssign);
                    break;
                case AutoCalibrationMode.AutoCalibration:
                    SetAutoCalibrationOfSelectedChannel(mgcAnalogInChannel, true, problemsDuringAssign);
                    break;
                case AutoCalibrationMode.ShuntOnly:
                    SetAutoCalibrationOfSelectedChannel(mgcAnalogInChannel, false, problemsDuringAssign);
                    break;
            }

            // Dependent channels are only aligned when a mode was actually applied; after the
            // switch only NotSet is skipped.
            if (mgcAnalogInChannel.AutoCalibrationMode != AutoCalibrationMode.NotSet)
            {
                UnifyAutoCalibrationModeOfDependentChannels(mgcAnalogInChannel);
            }
        }

        internal void AssignSyncMode(SyncModeType syncMode)
        {
            var syncModeString = "";
            // Any value other than InternalNtpServer and Sync falls to the default code.
            switch (syncMode)
            {
                case SyncModeType.InternalNtpServer:
                    syncModeString = ((int) SyncOption.InternalNTPServer).ToString();
                    break;
                case SyncModeType.Sync:
                    syncModeString = "6711";
                    break;
                default:
                    syncModeString = "6713";
                    break;
            }
            
            SendMessage(String.Format(SET_SYNC_STATE, syncModeString));
            // Sync mode additionally needs the start trigger set to immediate.
            if (syncMode == SyncModeType.Sync)
            {
                SendMessage(SET_START_TRIGGER_IMMEDIATELY);
            }

            // The stored mode is updated even if the device rejected the command, since replies
            // are not checked here.
            _mgcDevice.SyncMode = syncMode;
        }

        /// <summary>
        /// Set the time channel type of the device to count format: NTP 64Bit.
        /// </summary>
        internal void SetTimeChannelFormat(TimeChannelType timeChannelType)
        {
            // Only the 64-bit NTP format is accepted; any other value throws before anything is
            // sent.
            if (timeChannelType != TimeChannelType.Ntp64BitTime)
            {
                throw new InvalidEnumArgumentException(nameof(timeChannelType));
            }

            var timeChannelTypeString = ((int) timeChannelType).ToString();
            SendMessage(String.Format(SET_TIMECHANNEL_FORMAT, timeChannelTypeString));
        }

        /// <summary>
        /// Determines which time source has to be set to the device and then assigns it via the protocol.
        /// </summary>
        internal void AssignTimeSource(List<Problem> problemsDuringAssign)
        {
            if (_mgcDevice.TimeSource is AutoTimeSource)
            {
                AssignAutoTimeSource(problemsDuringAssign);
            }
            else if (_mgcDevice.TimeSource is NtpTimeSource)
            {
                AssignNtpTimeSource(problemsDuringAssign);
            }
            else
            {
                // A time source that is neither auto nor NTP is recorded as unsupported; a null
                // TimeSource throws here.
                problemsDuringAssign.Add(new TypeNotSupportedError(_mgcDevice, SettingType.TimeSource,
                    _mgcDevice.TimeSource.ToString()));
            }
        }

        /// <summary>
        /// Assigns the output value of the given digital signal via the networkprotocol.
        /// </summary>
        /// <param name="digitalSignal">The output signal of the device.</param>
        /// <param name="value">The demanded output value.</param>
        internal void SetDigitalIO(MgcDigitalSignal digitalSignal, DigitalValueType value)
        {
            string all = "";
            // Replies of all steps are joined so one "?" check afterwards covers slot, pin, mode
            // and value commands.
            all += SendMessage(string.Format(SLOT_SELECT, digitalSignal.Slot));
            all += SendMessage(string.Format("PAR130,{0}", digitalSignal.Pin));
            // Switching to program control is sent only once; the signal then remembers Adjustable
            // and later calls skip it.
            if (digitalSignal.DigitalOutMode != DigitalOutMode.Adjustable)
            {
                all += SendMessage(SET_DIG_OUTPUT_TO_PROGRAM_CONTROLLED);
                digitalSignal.DigitalOutMode = DigitalOutMode.Adjustable;
            }
            all += value == DigitalValueType.High ? SendMessage(string.Format(SET_DIGITAL_OUT_HIGH, digitalSignal.Pin)) : SendMessage(string.Format(SET_DIGITAL_OUT_LOW, digitalSignal.Pin));

            if (all.Contains("?"))
            {
                throw new InvalidOperationException("DigitalSignal could not be set to demanded output value");
            }
        }

        /// <summary>
        /// Assigns the output value of the given analog signal via the networkprotocol.
        /// </summary>
        /// <param name="analogOutSignal">The output signal of the device.</param>
        /// <param name="value">The demanded output value in Volt.</param>
        internal void SetAnalogOut(MgcAnalogOutSignal analogOutSignal, decimal value)
        {
            string all = "";
            all += SendMessage(string.Format(SLOT_SELECT, analogOutSignal.Slot));
            if (analogOutSignal.AnalogOutMode != AnalogOutMode.Adjustable)
            {
                all += SendMessage(string.Format(SET_ANALOG_OUTPUT_TO_PROGRAM_CONTROLLED, analogOutSignal.Position));
                analogOutSignal.AnalogOutMode = AnalogOutMode.Adjustable;
            }
            // Invariant format keeps a dot as decimal separator regardless of the machine's
            // culture.
            all += SendMessage(string.Format(NumberFormatInfo.InvariantInfo, SET_ANALOG_OUTPUT_VALUE, analogOutSignal.Position, value));
            if (all.Contains("?"))
            {
                throw new InvalidOperationException("AnalogOutSignal could not be set to demanded output value (" + value + ")");
            }
        }

        /// <summary>
        /// Sets the ChannelActivationProperty of the selected channel(MgcOpen / MgcClosed).
        /// </summary>
        /// <param name="mgcCanInChannel">Channel to set the protocol activation-bit of.</param>
        /// <param name="problemsDuringAssign">bath to store massage in during assign to device</param>
        internal void SetChannelActivationOfSelectedChannel(MgcCanInChannel mgcCanInChannel,
            List<Problem> problemsDuringAssign)
        {
            // Only an exact "?" reply counts as failure here, unlike the Contains checks
            // elsewhere.
            if (SendMessage(string.Format(SET_CAN_CHANNEL_ACTIVATED_FLAG,
                    mgcCanInChannel.IsActivated ? 1 : 0)) == "?")
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, mgcCanInChannel,
                    SettingType.Format,
                    "IsActivated", mgcCanInChannel.IsActivated.ToString()));
            }
        }

        /// <summary>
        /// Assigns the cource signal of an analog out channel via the networkprotocol.
        /// </summary>
        /// <param name="analogOutChannel">The analog out channel contains the analog out signal as a signal. That is an output reference signal comparing to a source signal.</param>
        /// <param name="sourceSignal">Signal which is send to mgctelegrams.</param>
        /// <param name="problemsDuringAssign">bath to store message in during assign to device</param>
        internal void SetAnalogOutSourceSignal(IInputSignalReference analogOutChannel,
            IMgcSignal sourceSignal, List<Problem> problemsDuringAssign)
        {
            var all = "";
            // The references are written before any command is sent, so they stay set even when
            // the device rejects the link.
            analogOutChannel.InputModuleReference = _mgcDevice.SerialNo;
            analogOutChannel.InputSignalReference = (sourceSignal as Signal)?.GetUniqueID();

            //Connect the analog out SOURCE-channel to the different channel

            // set the right analog out port to analog out file slot
            var signal = ((analogOutChannel as MgcAnalogOutChannel).Signals[0]) as MgcAnalogOutSignal;
            SelectSlot(signal.Slot);

            //set the right analog out port to select
            SelectConnectorOfSelectedSlot(signal.Position);
            if (signal.AnalogOutMode != AnalogOutMode.LinkedToSignal)
            {
                // Assigned with '=' rather than '+=', which is fine only because all is still
                // empty at this point.
                all = SendMessage(string.Format(SET_ANALOG_OUTPUT_TO_LINKEDTOSIGNAL, signal.Position));
                signal.AnalogOutMode = AnalogOutMode.LinkedToSignal;
            }

            all += SendMessage(string.Format(SET_INPUT_SIGNAL_REFERENCE, sourceSignal.Slot,
                sourceSignal.Position)); // 1910
            
            //0=A/D signal, 1=NET signal
            all += SendMessage(SET_SIGNALTYPE_OF_SOURCECHANNEL_TO_NET);
            if (all.Contains("?"))
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, analogOutChannel as Channel,
                    SettingType.Format, "InputSignalReference",
                    analogOutChannel.InputSignalReference));
            }
        }

        /// <summary>
        /// Removes the source signal by setting the correct values in DB Config and DB InputModuleReference.
        /// </summary>
        /// <param name="analogOutChannel">The analog out channel contains the analog out signal as a signal. That is an output reference signal comparing to a source signal.</param>
        /// <param name="problemsDuringAssign">bath to store message in during assign to device</param>
        internal void RemoveAnalogOutSourceSignal(IInputSignalReference analogOutChannel,
            List<Problem> problemsDuringAssign)
        {
            var all = "";
            var analogOutSignalChannel = (analogOutChannel) as MgcAnalogOutChannel;
            // A channel that is not an MgcAnalogOutChannel is reported and left unchanged.
            if (analogOutSignalChannel == null)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, analogOutChannel as Channel,
                    SettingType.Format, "analogOutChannel", analogOutChannel.GetType().ToString()));
                return;
            }

            var analogOutSignal = analogOutSignalChannel.Signals[0];

            var mgcAnalogOutSignal = analogOutSignal as MgcAnalogOutSignal;
            if (mgcAnalogOutSignal == null)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, analogOutSignal,
                    SettingType.Range, "signal", analogOutSignal.GetType().ToString()));
                return;
            }

            // References are cleared before the device is told to output zero, so the error below
            // reports an empty reference.
            analogOutChannel.InputModuleReference = "";
            analogOutChannel.InputSignalReference = "";

            //set the right analog out port
            SelectSlot(mgcAnalogOutSignal.Slot);

            //set the right analog out port to select
            SelectConnectorOfSelectedSlot(mgcAnalogOutSignal.Position);

            all += SendMessage(String.Format(SET_ANALOG_OUTPUT_TO_NULL, mgcAnalogOutSignal.Position));
            // The mode is set to Fixed0V whether or not the device accepted the command.
            mgcAnalogOutSignal.AnalogOutMode = AnalogOutMode.Fixed0V;
            if (all.Contains("?"))
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice,
                    analogOutChannel as Channel, SettingType.Format, "InputSignalReference",
                    analogOutChannel.InputSignalReference));
            }
        }

        /// <summary>
        /// Assigns the shunt value of the selected connector via the networkprotocol.
        /// </summary>
        /// <param name="connector">Connector to select.</param>
        /// <param name="enable">Value of shunt on.</param>
        /// <param name="problemsDuringAssign">Bath to store message in during assign to device.</param>
        internal void SetShuntOfSelectedConnector(IMgcConnector connector, bool enable,
            List<Problem> problemsDuringAssign)
        {
            if (SendMessage(string.Format(SET_SHUNT, enable ? "1" : "0")).Contains("?"))
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, connector as Connector,
                    SettingType.CalibrationMode, "Shunt", enable.ToString()));
            }
        }

        /// <summary>
        /// Get the shunt value of the selected connector via the networkprotocol.
        /// </summary>
        /// <returns>Value of shunt.</returns>
        internal ShuntMode GetShuntOfSelectedConnector()
        {
            ShuntMode shuntMode;
            try
            {
                var shuntString = SendMessage(GET_SHUNT);
                // Any reply other than exactly "1" or "0" yields NotSet.
                if (shuntString.Contains("?"))
                {
                    shuntMode = ShuntMode.NotSet;
                }
                else if (shuntString == "1")
                {
                    shuntMode = ShuntMode.Calibration;
                }
                else if (shuntString == "0")
                {
                    shuntMode = ShuntMode.Measure;
                }
                else
                {
                    shuntMode = ShuntMode.NotSet;
                }
            }
            catch (Exception)
            {
                throw;
            }
            
            return shuntMode;
        }

        /// <summary>
        /// Assigns the autocalibration to selected channel.
        /// </summary>
        /// <param name="channel">Channel to select.</param>
        /// <param name="enable">Value of auto calibration on.</param>
        /// <param name="problemsDuringAssign">Bath to store message in during assign to device.</param>
        internal void SetAutoCalibrationOfSelectedChannel(IMgcChannel channel, bool enable, 
            List<Problem> problemsDuringAssign)
        {
            if (SendMessage(string.Format(SET_AUTOCALIBRATION, enable ? "1" : "0")).Contains("?"))
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, channel as Channel,
                    SettingType.Format, "AutoCalibration", enable.ToString()));
            }
        }

        /// <summary>
        /// Reboots the device.
        /// </summary>
        /// <param name="problemsDuringAssign">bath to store massage in during assign to device</param>
        internal void RebootDevice(List<Problem> problemsDuringAssign)
        {
            if (SendMessage(REBOOTDEVICE).Contains("?"))
            {
                problemsDuringAssign.Add(new OperationFailedError(_mgcDevice, SettingType.None)
                {
                    OriginalMessage =
                        "Device could not be rebooted."
                });
            }
        }

        /// <summary>
        /// Resets the MGC Plus to factory state.
        /// </summary>
        /// <param name="problemsDuringAssign">bath to store massage in during assign to device</param>
        internal void ResetDevice(List<Problem> problemsDuringAssign)
        {
            var message = new StringBuilder();
            var lastSlotNumber = -1;
            var actualSlot = 0;
            var actualPosition = 0;
            // Flash deletion runs between switching process and switching back; replies are
            // collected so one "?" check covers the sequence.
            message.Append(SendMessage(INITIALIZE));
            message.Append(SendMessage(SWITCH_TO_ABXX_PROCESS));

            // there may be no answer
            SendMessageWithoutReply(STOP_CONTINUOUS_MEASUREMENT);

            // test with no effect
            message.Append(SendMessage("MCS")); // "Auto trigger timer"
            
            message.Append(SendMessage(DELETE_FLASH)); // really delete flash now
            message.Append(SendMessage(SWITCH_BACK_TO_ORIGINAL_PROCESS));
            if (message.ToString().Contains("?"))
            {
                // The buffer is cleared after a warning so the connector checks below only see
                // their own replies.
                message.Clear();
                problemsDuringAssign.Add(new Warning(_mgcDevice, SettingType.None)
                {
                    OriginalMessage =
                        "Inconstancies during resetting the device."
                });
            }

            foreach (IMgcConnector connector in _mgcDevice.Connectors)
            {
                //select slot
                actualSlot = connector.Slot;
                actualPosition = connector.Position;
                // Factory settings are loaded once per slot; this assumes connectors of a slot are
                // adjacent in the list, otherwise a slot is reset again.
                if (actualSlot != lastSlotNumber)
                {
                    SelectSlot(actualSlot);
                    lastSlotNumber = actualSlot;

                    //set connector prameter zu factory settings 
                    // select all connectors
                    SelectConnectorOfSelectedSlot(0);
                    message.Append(SendMessage(LOAD_FACTORY_SETTINGS));
                }

                if (connector is MgcAnalogInConnector)
                {
                    //set connector
                    SelectConnectorOfSelectedSlot(actualPosition);
                    // channel is changed in connectorlist  
                    message.Append(SendMessage(string.Format(SET_DEFAULT_CHANNEL_NAME, actualSlot,
                        actualPosition)));

                    // supress autocal // case about not set autocal-state
                    message.Append(SendMessage(SUPPRESS_CYCLICAL_AUTOCALIBRATION));

                    // 11914 User-identification empty
                    message.Append(SendMessage(SET_IDENT_USER)); // case about not supported shunt, autocal

                    // 11850 / 11914 Factory Reset Filterringsetting
                    message.Append(SendMessage(SET_DEFAULT_FILTER));
                }
                else if (connector is MgcCanConnector)
                {
                    // CAN connectors rename each channel by its own position instead of the
                    // connector's.
                    foreach (MgcCanInChannel channel in ((connector as MgcCanConnector).Channels))
                    {
                        //set connector
                        SelectConnectorOfSelectedSlot(channel.Position);
                        message.Append(SendMessage(string.Format(SET_DEFAULT_CHANNEL_NAME, actualSlot,
                            channel.Position)));
                    }
                }
                else if (connector is MgcAnalogOutConnector)
                {
                    //set connector
                    SelectConnectorOfSelectedSlot(actualPosition);
                    // channel is changed in connectorlist  
                    message.Append(SendMessage(string.Format(SET_DEFAULT_CHANNEL_NAME, actualSlot,
                        actualPosition)));
                }

                // check logging errors
                if (message.ToString().Contains("?"))
                {
                    message.Clear();
                    problemsDuringAssign.Add(new Warning(_mgcDevice, connector as Connector, SettingType.CalibrationMode)
                    {
                        OriginalMessage = "Inconstancies during resetting the connector."
                    });
                }

            }
        }

        /// <summary>
        /// Sets the name of the MGC Plus.
        /// </summary>
        /// <param name="deviceName">Name of the MGC Plus.</param>
        /// <param name="problemsDuringAssign">bath to store massage in during assign to device</param>
        internal void SetDeviceName(string deviceName, List<Problem> problemsDuringAssign)
        {
            if (SendMessage(string.Format(SET_DEVICENAME, deviceName)).Contains("?"))
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, SettingType.None, "Name", deviceName));
            }

            // The name is stored and the change event raised only when the list has no error,
            // including errors added by earlier calls.
            if (!problemsDuringAssign.HasError())
            {
                var oldName = _mgcDevice.Name;
                _mgcDevice.Name = deviceName;
                MessageBroker.RaiseDeviceNameChangedAsync(_mgcDevice,
                    new DeviceNameEventArgs(_mgcDevice.GetUniqueID(),
                        oldName, deviceName));
            }
        }

        /// <summary>
        /// Reads all physical signals of MGC Plus via database network protocol.
        /// </summary>
        /// <param name="signalList">List of signals to read the measurement value of.</param>
        internal void ReadAllAnalogInAndVirtualAndCanInMeasurementValues(List<Signal> signalList)
        {
            double[] measvalAndStatus;
            int j = 0;
            MeasurementValueState measvalState;
            var signalListOfAnalogInAndCanInAndVirtual = 
                signalList.Where(signal => signal is AnalogInSignal || signal is VirtualSignal || signal is CanInSignal).ToList();
            try
            {
                // Nothing to read means no messages are sent to the device.
                if (signalListOfAnalogInAndCanInAndVirtual.Count == 0)
                {
                    return;
                }
                // The full ordered set is read, not just the requested signals, because the reply
                // covers every selected connector and positions must line up with it.
                var orderedPhysicalSignals = GetAllAnalogInAndVirtualAndCanInSignals();
                // Orders the signals ascending by their slot and position number.
                orderedPhysicalSignals.Sort(SignalSorter.CompareSignalsBySlotPosition);

                // If there is no network connection, no signals are measured.
                if (!IsNetworkConnectionAlive || SelectSlotsOfSignals(orderedPhysicalSignals) == "?" ||
                    SendMessage(CONNECTOR_SELECT_ALL) == "?")
                {
                    return;
                }

                // Time stamp is seconds since the device's NTP start date, taken once so every
                // signal in this read shares the same stamp.
                var timeSpan = DateTime.Now.ToUniversalTime().Subtract(_mgcDevice.NtpStartDate);
                var timeStamp = timeSpan.TotalSeconds;

                measvalAndStatus = GetMeasvalAndStatusOfSelectedConnectors();


                foreach (var orderedSignal in orderedPhysicalSignals)
                {
                    foreach (var signal in signalListOfAnalogInAndCanInAndVirtual)
                    {
                        if (signal == orderedSignal)
                        {
                            // Replies hold two numbers per connector in sorted slot/position
                            // order, value first and status second, so signal k uses entries 2k
                            // and 2k+1.
                            measvalState = ConvertToMeasurementValueState(measvalAndStatus[j + 1]);
                            if (measvalState == MeasurementValueState.Ok)
                            {
                                signal.SetSingleMeasurementValue(timeStamp, measvalAndStatus[j], measvalState);
                            }
                            else
                            {
                                // Any state other than Ok stores Device.Overflow instead of the
                                // raw number, so callers never see a value the device flagged as
                                // invalid.
                                signal.SetSingleMeasurementValue(timeStamp, Device.Overflow, measvalState);
                            }
                            break;
                        }
                    }

                    // Advances for every ordered signal, including ones not in the requested list,
                    // so the index stays aligned with the reply; moving this inside the match
                    // would shift later signals onto wrong entries.
                    j += 2;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads all digital signals of MGC Plus via database network protocol.
        /// </summary>
        /// <param name="signalList">The list of signals whose digital signals are read.</param>
        internal void ReadAllDigitalMeasurementValues(List<Signal> signalList)
        {
            var digitalSignals = 
                signalList.Where(signal => signal is MgcDigitalSignal).ToList();
            try
            {
                if (digitalSignals.Count == 0)
                {
                    return;
                }

                // If there is no network connection, no signals are measured.
                if (!IsNetworkConnectionAlive || SelectSlotsOfSignals(digitalSignals) == "?")
                {
                    return;
                }

                var amountOfSlot = new List<int>();
                var inputValues = new List<int>();
                var outputValues = new List<int>();

                //Lists the amount of Slots used in the digitalSignals, to set it within the DigitalIO
                foreach (IMgcSignal signal in digitalSignals)
                {
                    // Collects each slot once, keeping first-seen order, which fixes the index
                    // used into the input and output values below.
                    if (!amountOfSlot.Contains(signal.Slot))
                    {
                        amountOfSlot.Add(signal.Slot);
                    }
                }

                var timeSpan = DateTime.Now.ToUniversalTime().Subtract(_mgcDevice.NtpStartDate);
                var timeStamp = timeSpan.TotalSeconds;

                //"SPS1"
                SelectConnectorOfSelectedSlot(1);

                var inputString = SendMessage(GET_DIGITAL_IN);

                // result:":232:48:" For the example: Slot 1 = 232/Slot 2 = 48
                var inputStrings = inputString.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                var outputString = SendMessage("ROP?");
                var outputStrings = outputString.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // Values split on ':' (empty parts of the leading and trailing colon dropped) are
                // parsed with int.Parse, so a non-numeric reply throws FormatException to the
                // caller.
                foreach (var s in inputStrings)
                {
                    inputValues.Add(int.Parse(s));
                }
                foreach (var s in outputStrings)
                {
                    outputValues.Add(int.Parse(s));
                }

                //sorting the list, so each couple of bits can be taken out of the the input/output values
                for (int i = 0; i < amountOfSlot.Count; i++)
                {
                    foreach (MgcDigitalSignal signal in digitalSignals)
                    {
                        if (signal.Slot == amountOfSlot[i] && signal.Position == ((int) DigitalConnectorPosition.Input))
                        {
                            // A signal reads 1 when any bit of its mask is set in its slot's byte,
                            // otherwise 0; e.g. 232 masked with 8 gives 8, so 1.
                            signal.SetSingleMeasurementValue(timeStamp, ((inputValues[i] & signal.MaskedBitValue) > 0 ? 1 : 0), MeasurementValueState.Ok);
                        }
                        if (signal.Slot == amountOfSlot[i] && signal.Position == ((int)DigitalConnectorPosition.Output))
                        {
                            signal.SetSingleMeasurementValue(timeStamp, ((outputValues[i] & signal.MaskedBitValue) > 0 ? 1 : 0), MeasurementValueState.Ok);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the measurement groups of the given signals.
        /// </summary>
        /// <param name="signalLists">The signal lists to set the measurement groups for.</param>
        internal void AssignMeasurementGroups(List<List<Signal>> signalLists)
        {
            var lastSlotNumber = -1;
            var actualSlot = 0;
            var actualPosition = 0;
            // Counter starts at -1 so the first list becomes group 0; each inner list maps to one
            // group number.
            var counter = -1;

            foreach (var list in signalLists)
            {
                counter++;
                foreach (var signal in list)
                {
                    actualSlot = _mgcDevice.GetSlotNumberOfSignal(signal);

                    // if slot is changed, select it, else leave actual slot selected
                    if (actualSlot != lastSlotNumber)
                    {
                        lastSlotNumber = actualSlot;
                        SelectSlot(actualSlot);
                    }

                    // select connector
                    actualPosition = _mgcDevice.GetPositionNumberOfSignal(signal);
                    
                    SelectConnectorOfSelectedSlot(actualPosition);

                    // assign signal to measurement group without internal channels
                    if (SendMessage(string.Format(SET_MEASUREMENTGROUP, counter)) == "?")
                    {                        
                        // A "?" reply aborts the whole assignment; groups set before it stay on
                        // the device.
                        throw new PrepareDaqFailedException("Couldn't set measurement group: " + counter);                        
                    }                    
                }
            }
        }

        
        #endregion
    }
}

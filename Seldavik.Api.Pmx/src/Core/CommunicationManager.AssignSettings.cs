/*
 * Pushes settings from the connector, channel, signal and device model to a PMX device and brings
 * the model into line with what the device accepts. Most methods send text commands through
 * SendMessage, built from format constants, and treat a reply that is, or contains, "?" as a
 * rejection. Rejections and adjustments go into the caller's problem list instead of being thrown.
 * An adjustment becomes a ValueAdaptedWarning and the adjusted value is written back into the
 * model; a refusal becomes an error. The Assign methods select no slot themselves and act on
 * whatever connector is already selected, while the output methods select their signal's slot and
 * position first. SetDigitalIO and SetAnalogOut throw InvalidOperationException on rejection.
 */
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Enums;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Signals;
using Filter = Seldavik.Api.Common.Entities.Filters.Filter;

namespace Seldavik.Api.Pmx.Core
{
    /// <summary>
    /// Provides generic actions for assigning of Sensors and Setups and communicating with devices
    /// </summary>
    internal partial class CommunicationManager : IDisposable
    {
        /// <summary>
        /// Transfers all Settings (Sensor, Scaling, Filter, Connectorname etc) of pmxAnalogInConnector to device
        /// </summary>
        /// <param name="pmxAnalogInConnector">the pmx connector that´s combination of Channel and Signal and there Settings</param>
        /// <param name="problemsDuringAssign">transfer to Device if any occured</param>
        internal void AssignSensorToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            #region Check preconditions
            // Baseline error count for the check at the end, so that only errors added during this
            // call's sensor transfer stop the scaling step. Problems already in the list on entry
            // are left out of the comparison.
            int numberOfProblemsBeforeTransfer = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            AnalogInChannel analogChannel = pmxAnalogInConnector.Channels[0] as AnalogInChannel;

            /*sensor could be of type NotSpecified because it´s the preconfigured (default) sensortype for AnalogInChannels
            user must select a supported concrete sensor type before transfer*/
            if (analogChannel.Sensor.SensorType == SensorType.NotSpecified)
            {
                // A NotSpecified sensor gives only a warning, and the method returns before any
                // sensor or scaling command is sent.
                problemsDuringAssign.Add(new ValueNotAssignedWarning(_pmxDevice, analogChannel.Sensor, SettingType.Sensor) { OriginalMessage = "Not supported sensor types cannot be assigned!" });
                return;
            }

            //check Sensor : value must be defined in SupportedSensorTypes of Connector
            if (!GetSupportedSensorTypes(pmxAnalogInConnector.Channels[0]).Contains(analogChannel.Sensor.SensorType))
            {
                // The sensor type must be among those the first channel reports as supported;
                // otherwise an error is recorded and nothing is sent.
                problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, analogChannel.Sensor, SettingType.Sensor, analogChannel.Sensor.SensorType.ToString()));
                return;
            }

            //we use always TwoPointScaling for PMX devices
            if (!TransformScalingToTwoPointScaling(pmxAnalogInConnector, problemsDuringAssign))
                return;
            #endregion Check preconditions

            //Transfer Sensor to device
            switch (((PmxAnalogInChannel)pmxAnalogInConnector.Channels[0]).Sensor.SensorType)
            {
                // Reached only after TransformScalingToTwoPointScaling returned true; a false
                // result ends the method before any sensor command.
                case SensorType.BridgeSensor:
                    // Bridge sensors are routed on two axes: IsInductive picks the inductive or
                    // the resistive assign methods, and BridgeType picks full or half bridge.
                    // Quarter bridges are rejected in both branches with TypeNotSupportedError,
                    // which also raises the error count and so stops the scaling step below.
                    BridgeSensor bridgeSensor = ((PmxAnalogInChannel)pmxAnalogInConnector.Channels[0]).Sensor as BridgeSensor;
                    if (bridgeSensor.IsInductive)
                    {
                        switch (bridgeSensor.BridgeType)
                        {
                            case BridgeType.FullBridge:
                                AssignInductiveFullBridgeSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                                break;
                            case BridgeType.HalfBridge:
                                AssignInductiveHalfBridgeSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                                break;
                            case BridgeType.QuarterBridge:
                                problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, bridgeSensor, SettingType.Sensor, bridgeSensor.SensorType.ToString()));
                                break;
                        }
                    }
                    else
                    {
                        switch (bridgeSensor.BridgeType)
                        {
                            case BridgeType.FullBridge:
                                AssignFullBridgeSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                                break;
                            case BridgeType.HalfBridge:
                                AssignHalfBridgeSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                                break;
                            case BridgeType.QuarterBridge:
                                problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, bridgeSensor, SettingType.Sensor, bridgeSensor.SensorType.ToString()));
                                break;
                        }
                    }

                    break;

                // Each remaining listed sensor type maps one to one to its own assign method.
                // Those methods add their own problems, and any error they add changes the count
                // checked after the switch.
                case SensorType.Counter:
                    AssignCounterSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                    break;

                case SensorType.Current:
                    AssignCurrentSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                    break;

                case SensorType.Frequency:
                    AssignFrequencySensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                    break;

                case SensorType.LVDT:
                    AssignLvdtSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                    break;

                case SensorType.Potentiometer:
                    AssignPotentiometerSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                    break;

                case SensorType.PWM:
                    AssignPWMSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                    break;

                case SensorType.SSI:
                    AssignSSISensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                    break;

                case SensorType.Voltage:
                    AssignVoltageSensorToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
                    break;

                default:
                    // A type that passed the supported-types check but has no branch here is still
                    // rejected, and returning skips unification and scaling.
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, analogChannel.Sensor, SettingType.Sensor, analogChannel.Sensor.SensorType.ToString()));
                    return;
            }

            // Scaling is transferred only when the sensor transfer added no error. Example: with 2
            // errors in the list on entry and a half bridge assign that adds 1, the counts 2 and 3
            // differ, so neither unification nor scaling runs.
            if (numberOfProblemsBeforeTransfer == GetNumberOfErrorsFromProblemList(problemsDuringAssign))
            {
                // Dependent channels are unified first and the scaling is sent afterwards; both
                // happen only on this success path.
                UnifySensorSettingsOfDependentChannels(pmxAnalogInConnector);
                AssignScalingToSelectedConnector(pmxAnalogInConnector, problemsDuringAssign);
            }
        }

        /// <summary>
        /// Transfers EngineeringUnit of the Connector of type PmxAnalogInConnector
        /// </summary>
        /// <param name="pmxAnalogInConnector">the pmx connector that´s contains analogue channel with scalingsettings</param>
        /// <param name="problemsDuringAssign">transfer to Device if any occured</param>
        internal void AssignEngineeringUnitToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            // The unit comes from the sensor scaling of the first channel. In the null case below
            // a single space is written back to the model, so the model holds the same text that
            // is sent.
            string originalUnit = (pmxAnalogInConnector.Channels[0] as PmxAnalogInChannel).Sensor.Scaling.EngineeringUnit;
            string send = "";

            #region prepare PMX Unit - value transfer
            // unit param contains the value to set. It can be letters or enum number value

            if (originalUnit == null)
            {
                originalUnit = " ";
                (pmxAnalogInConnector.Channels[0] as PmxAnalogInChannel).Sensor.Scaling.EngineeringUnit = originalUnit;
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, (pmxAnalogInConnector.Channels[0] as PmxAnalogInChannel).Sensor, SettingType.Scaling, "EngineeringUnit", "null", " "));
            }

            EngineeringUnit pmxUnit = ConvertValueToEngineeringUnit(originalUnit);

            // When the unit maps to UserDefined the text itself is sent; any other result is sent
            // as its integer code.
            if (pmxUnit == EngineeringUnit.UserDefined)
            {
                string instrument = originalUnit;
                // An empty unit is replaced by a single space before sending. Example:
                // originalUnit "" that maps to UserDefined becomes " ", the command is sent with "
                // ", and the block below records "" → " " and writes " " back to the model.
                if (instrument == "") instrument = " ";
                send += SendMessage(string.Format(SET_ENGINEERING_UNIT_USERDEFINED, instrument));

                if (instrument != originalUnit)
                {
                    problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, (pmxAnalogInConnector.Channels[0] as PmxAnalogInChannel).Sensor, SettingType.Scaling, "EngineeringUnit", originalUnit, instrument));
                    (pmxAnalogInConnector.Channels[0] as PmxAnalogInChannel).Sensor.Scaling.EngineeringUnit = instrument;
                    return;
                }
            }
            else
            {
                // The cast sends the numeric value declared by the EngineeringUnit enum, so these
                // numbers are what the device receives.
                send += SendMessage(string.Format(SET_ENGINEERING_UNIT, (int)pmxUnit));
            }
            #endregion
        }

        /// <summary>
        /// Sends the unit for any IUnit channel, then reads the unit back from the device and
        /// stores it as the channel's unit. A warning is recorded when the device reports something
        /// other than the requested text. Example: a request of "" is first stored as " "; if the
        /// device then reports a different unit, the warning shows " " → that unit, and
        /// channel.Unit takes it.
        /// </summary>
        internal void AssignEngineeringUnitToSelectedConnector(IUnit channel, string unit, List<Problem> problemsDuringAssign)
        {
            string send = "";

            #region prepare PMX Unit - value transfer
            // unit param contains the value to set. It can be letters or enum number value
            if (string.IsNullOrEmpty(unit))
            {
                // Unlike the connector overload, both null and empty text are replaced here. The
                // warning's old value reads "null" in either case.
                unit = " ";
                channel.Unit = unit;
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, channel as Channel, SettingType.Generic, "Unit", "null", " "));
            }

            EngineeringUnit sensorUnitValueAsPmxEnumValue = ConvertValueToEngineeringUnit(unit);

            if (sensorUnitValueAsPmxEnumValue == EngineeringUnit.UserDefined)
            {
                string instrument = unit;
                if (instrument == "") instrument = " ";
                send += SendMessage(string.Format(SET_ENGINEERING_UNIT_USERDEFINED, instrument));
            }
            else
            {
                send += SendMessage(string.Format(SET_ENGINEERING_UNIT, (int)sensorUnitValueAsPmxEnumValue));
            }
            #endregion

            // The device readback wins: channel.Unit is overwritten with it even when it matches
            // and no warning is raised.
            string engineeringUnitOfDevice = GetEngineeringUnitOfSelectedConnector();
            if (engineeringUnitOfDevice != unit)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, channel as Channel, SettingType.Generic, "Unit", unit, engineeringUnitOfDevice));
            }
            channel.Unit = engineeringUnitOfDevice;
        }

        /// <summary>
        /// Transfers the SignalName
        /// </summary>
        /// <param name="pmxConnector">the pmx connector that´s containining analoge channel with scalingsettings</param>
        /// <param name="problemsDuringAssign">transfer the problems to device, if any occured</param>
        internal void AssignSignalNameToSelectedConnectorChannelAndSignal(Connector pmxConnector, List<Problem> problemsDuringAssign)
        {
            // Quotes, spaces and tabs are trimmed from both ends of the first signal's name.
            // Example: "\"Torque 1\" " becomes Torque 1. The trimmed name is then given to both
            // the first channel and its first signal, with one warning for each object whose name
            // changed.
            string name = pmxConnector.Channels[0].Signals[0].Name.Trim('"', ' ', '\t'); //in instrument the name is set with quotes

            if (pmxConnector.Channels[0].Name != name)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, pmxConnector.Channels[0], SettingType.Generic, "Name", pmxConnector.Channels[0].Name, name));
                pmxConnector.Channels[0].Name = name;
            }

            if (pmxConnector.Channels[0].Signals[0].Name != name)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, pmxConnector.Channels[0].Signals[0], SettingType.Signal, "Name", pmxConnector.Channels[0].Signals[0].Name, name));
                pmxConnector.Channels[0].Signals[0].Name = name;
            }

            // Only an exact "?" reply counts as failure here. The model names stay changed even
            // when the device refuses the new name.
            if (SendMessage(string.Format(SET_CONNECTOR_NAME, name)) == "?")
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, pmxConnector.Channels[0].Signals[0], SettingType.Signal, "Name", name));
        }

        /// <summary>
        /// Transfers Filter of pmxAnalogInConnector to Device.
        /// If the user assigns a NoFilter then a Filter witch max measvalrate is used.
        ///    
        /// </summary>
        /// <param name="pmxAnalogInConnector">the pmx connector that´s combination of Channel and Signal and there Settings</param>
        /// <param name="problemsDuringAssign">occurring problems that must be shown to user</param>
        internal void AssignFilterToSelectedAnalogInConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            // ApplyAutoFilter runs before SelectedFilter is read, so the filter sent is whatever
            // the signal holds after that call.
            AnalogInSignal signal = pmxAnalogInConnector.Channels[0].Signals[0] as AnalogInSignal;
            if (signal.UseAutoFilter)
                ApplyAutoFilter(signal, problemsDuringAssign);

            Filter filter = signal.SelectedFilter;
            string statementReceive = "";

            // Bessel and Butterworth share the frequency handling and differ only in the command
            // sent.
            if (filter is BesselFilter || filter is ButterworthFilter)
            {
                // The requested frequency is replaced by the best fitting one, and the filter
                // object is changed in place. Example: a request of 37 with a best fit of 40 gives
                // a warning 37 → 40, Frequency becomes 40, and the enum member whose additional
                // value is 40 is sent as its integer.
                decimal bestFittingFilterFrequency = GetBestFittingFilterFrequencyOfSelectedConnector(filter);
                if (bestFittingFilterFrequency != filter.Frequency)
                {
                    problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, pmxAnalogInConnector.Channels[0].Signals[0], SettingType.Filter,
                        "Frequency", filter.Frequency.ToString(), bestFittingFilterFrequency.ToString()));

                    filter.Frequency = bestFittingFilterFrequency;
                }

                // The mapping goes through the enum's additional values, so after the adjustment
                // above filter.Frequency is expected to equal one of them.
                FilterFrequency bestFittingPmxFilterFrequency = EnumConverter<FilterFrequency>.
                    ToEnumFromAdditionalValue(filter.Frequency);

                if (filter is BesselFilter)
                {
                    statementReceive = SendMessage(string.Format(SET_SIGNALFILTERBESSELFREQ, (int)bestFittingPmxFilterFrequency));
                }
                if (filter is ButterworthFilter)
                {
                    statementReceive = SendMessage(string.Format(SET_SIGNALFILTERBUTTERWORTHFREQ, (int)bestFittingPmxFilterFrequency));
                }
                // The outer condition guarantees that one of the two commands above ran, so
                // statementReceive holds a real reply here.
                if (statementReceive == "?")
                {
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, pmxAnalogInConnector.Channels[0].Signals[0], SettingType.Filter, filter.GetType().Name));
                    return;
                }
            }
            else if (filter is NoFilter)
            {
                // NoFilter is sent as a Butterworth filter at the frequency whose additional value
                // equals MEASVALBUFFERSIZE. No unfiltered mode is requested from the device.
                FilterFrequency pmxMaximumFilterFrequency = EnumConverter<FilterFrequency>.ToEnumFromAdditionalValue((decimal)MEASVALBUFFERSIZE);
                statementReceive = SendMessage(string.Format(SET_SIGNALFILTERBUTTERWORTHFREQ, (int)pmxMaximumFilterFrequency));
                if (statementReceive == "?")
                {
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, pmxAnalogInConnector.Channels[0].Signals[0], SettingType.Filter, filter.GetType().Name));
                    return;
                }
            }
            else //NotSpecified
            {
                // Reached for a null filter and for any type other than the three above. A null
                // filter is reported with an empty type name, and nothing is sent.
                string filterInfo = filter != null ? filter.GetType().Name : string.Empty;
                problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, pmxAnalogInConnector.Channels[0].Signals[0], SettingType.Filter, filterInfo));
            }
        }

        /// <summary>
        /// Transfers Zero of pmxAnalogInConnector to Device
        /// </summary>
        /// <param name="pmxAnalogInConnector">the pmx connector that´s combination of Channel and Signal and there Settings</param>
        /// <param name="problemsDuringAssign">transfer to Device if any occured</param>
        internal void AssignZeroToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            // Offset and target go out as two separate commands. A failure of the first does not
            // stop the second, and each failure gets its own error.
            Zero pmxZero = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Zero;

            // Invariant formatting keeps a period as the decimal separator whatever the current
            // culture, so 0.5 is sent as 0.5, not 0,5.
            if ((SendMessage(string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, SET_ZERO, pmxZero.Offset))).Contains("?"))
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, pmxAnalogInConnector.Channels[0], SettingType.Zero, "Offset", pmxZero.Offset.ToString()));
            
            if ((SendMessage(string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, SET_ZERO_TARGET, pmxZero.Target))).Contains("?"))
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, pmxAnalogInConnector.Channels[0], SettingType.Zero, "Target", pmxZero.Target.ToString()));
        }

        /// <summary>
        /// Transfers AutoCalibrationMode of pmxAnalogInChannel to Device
        /// </summary>
        /// <param name="pmxAnalogInChannel">contains the AutoCalibrationMode to set on PMX device</param>
        /// <param name="problemsDuringAssign">is occurring problem, it it put in this list that is shown at the and of an assign process to the user</param>
        internal void AssignAutoCalibrationModeToSelectedChannel(PmxAnalogInChannel pmxAnalogInChannel, List<Problem> problemsDuringAssign)
        {
            // Non-fixed modes are stored in the model as their fixed counterparts, with a warning,
            // and then sent. Unlocked and UnlockedFixed both send true; Locked and LockedFixed
            // both send false. NotSupported records an error and sends nothing.
            switch (pmxAnalogInChannel.AutoCalibrationMode)
            {
                case AutoCalibrationMode.NotSupported:
                    problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, pmxAnalogInChannel, SettingType.Generic, "AutoCalibrationMode", pmxAnalogInChannel.AutoCalibrationMode.ToString()));
                    break;
                case AutoCalibrationMode.Unlocked:
                    problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, pmxAnalogInChannel, SettingType.Generic, "AutoCalibrationMode", pmxAnalogInChannel.AutoCalibrationMode.ToString(), AutoCalibrationMode.UnlockedFixed.ToString()));
                    pmxAnalogInChannel.AutoCalibrationMode = AutoCalibrationMode.UnlockedFixed;
                    SetAutoCalibrationOfSelectedChannel(pmxAnalogInChannel, true, problemsDuringAssign);
                    break;
                case AutoCalibrationMode.Locked:
                    problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, pmxAnalogInChannel, SettingType.Generic, "AutoCalibrationMode", pmxAnalogInChannel.AutoCalibrationMode.ToString(), AutoCalibrationMode.LockedFixed.ToString()));
                    pmxAnalogInChannel.AutoCalibrationMode = AutoCalibrationMode.LockedFixed;
                    SetAutoCalibrationOfSelectedChannel(pmxAnalogInChannel, false, problemsDuringAssign);
                    break;
                case AutoCalibrationMode.UnlockedFixed:
                    SetAutoCalibrationOfSelectedChannel(pmxAnalogInChannel, true, problemsDuringAssign);
                    break;
                case AutoCalibrationMode.LockedFixed:
                    SetAutoCalibrationOfSelectedChannel(pmxAnalogInChannel, false, problemsDuringAssign);
                    break;
            }

        }

        /// <summary>
        /// Transfers TimeSource of PmxDevice to Device
        /// </summary>
        /// <param name="problemsDuringAssign">transfer to Device if any occured</param>
        internal void AssignTimeSource(List<Problem> problemsDuringAssign)
        {
            //can occur when Time setting failed or is not supported by (DIO module)
            if (_pmxDevice.TimeSource is AutoTimeSource)
                return;

            // The auto time source has already returned above with nothing sent and no problem
            // recorded, so only NTP reaches the device.
            NtpTimeSource time = _pmxDevice.TimeSource as NtpTimeSource;
            if (time == null)
            {
                // Any time source other than auto or NTP is reported as unsupported.
                problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, SettingType.TimeSource, _pmxDevice.TimeSource.ToString()));
                return;
            }

            // The NTP server address is formatted into the command as it is. A reply containing
            // "?" records an error that names the address.
            if ((SendMessage(string.Format(SET_TIMESOURCE, time.ServerIpAddress))).Contains("?"))
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, SettingType.TimeSource, "ServerIpAddress", time.ServerIpAddress));
        }

        /// <summary>
        /// Set value at digital io module.
        /// </summary>
        /// <param name="digitalSignal"></param>
        /// <param name="value"></param>
        internal void SetDigitalIO(PmxDigitalSignal digitalSignal, DigitalValueType value)
        {
            string toReceive = "";
            // Slot and position are selected first because the output command carries only the
            // masked bit value.
            SelectSlot(digitalSignal.Slot);
            SelectConnectorOfSelectedSlot(digitalSignal.Position);
            // Every value other than High takes the low branch.
            if (value == DigitalValueType.High)
            {
                toReceive = SendMessage(string.Format(SET_DIGITAL_OUTHIGH, digitalSignal.MaskedBitValue.ToString()));
            }
            else //Low
            {
                toReceive = SendMessage(string.Format(SET_DIGITAL_OUTLOW, digitalSignal.MaskedBitValue.ToString()));
            }

            // Unlike the Assign methods, a rejection here throws instead of going into a problem
            // list, so callers have to catch it.
            if (toReceive == "?")
                throw new System.InvalidOperationException("DigitalSignal could not be set to demanded output value");
        }

        /// <summary>
        /// Selects the signal's slot and connector, then sends the value with invariant formatting.
        /// A reply containing "?" throws InvalidOperationException with the value in its message.
        /// </summary>
        internal void SetAnalogOut(PmxAnalogOutSignal analogOutSignal, decimal value)
        {
            SelectSlot(analogOutSignal.Slot);
            SelectConnectorOfSelectedSlot(analogOutSignal.Position);

            if ((SendMessage(string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, SET_ANALOG_OUTPUT_VALUE, value))).Contains("?"))
                throw new System.InvalidOperationException("AnalogOutSignal could not be set to demanded output value (" + value.ToString() + ")");
        }

        internal void SetAnalogOutSourceSignal(IInputSignalReference analogOutChannel, IPmxSignal sourceSignal, List<Problem> problemsDuringAssign)
        {
            string receivedMessage = "";

            // Only the output channel's first signal is used. Its slot and position select the
            // output, while the source signal's slot and position go into the command.
            PmxAnalogOutSignal analogOutSignal = (analogOutChannel as PmxAnalogOutChannel).Signals[0] as PmxAnalogOutSignal;
            // The model references are written before the device is asked, so they remain set even
            // when the device rejects the command. A source that is not a Signal leaves
            // InputSignalReference null through the ?. operator.
            analogOutChannel.InputModuleReference = _pmxDevice.SerialNo;
            analogOutChannel.InputSignalReference = (sourceSignal as Signal)?.GetUniqueID();

            SelectSlot(analogOutSignal.Slot);
            SelectConnectorOfSelectedSlot(analogOutSignal.Position);

            // The source is addressed by slot and position only; the unique ID stored above stays
            // in the model and is not sent.
            receivedMessage += SendMessage(string.Format(SET_INPUT_SIGNAL_REFERENCE, sourceSignal.Slot, sourceSignal.Position));
            if (receivedMessage.Contains("?"))
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, analogOutChannel as Channel, SettingType.Generic, "InputSignalReference", analogOutChannel.InputSignalReference));
            }
        }

        /// <summary>
        /// A channel or signal of the wrong type is recorded as ValueNotSetError with its actual
        /// type name, and the method returns before the model or the device is touched.
        /// </summary>
        internal void RemoveAnalogOutSourceSignal(IInputSignalReference analogOutChannel,
            List<Problem> problemsDuringAssign)
        {
            PmxAnalogOutChannel analogOutPmx = analogOutChannel as PmxAnalogOutChannel;
            if (analogOutPmx == null)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, analogOutChannel as Channel, SettingType.Generic, "analogOutChannel", analogOutChannel.GetType().ToString()));
                return;
            }
            Signal signal = analogOutPmx.Signals[0];
            PmxAnalogOutSignal analogOutSignal = signal as PmxAnalogOutSignal;
            if (analogOutSignal == null)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, signal, SettingType.Signal, "signal", signal.GetType().ToString()));
                return;
            }

            string receivedMessage = "";
            // References are cleared in the model before the output is driven to zero volts, and
            // they stay cleared whether or not the device accepts the command.
            analogOutChannel.InputModuleReference = "";
            analogOutChannel.InputSignalReference = "";

            SelectSlot(analogOutSignal.Slot);
            SelectConnectorOfSelectedSlot(analogOutSignal.Position);

            // Removing the source sends no reference command at all; the selected output is simply
            // set to zero volts.
            receivedMessage += SendMessage(SET_ANALOG_OUTPUT_TO_ZERO_VOLT);
            if (receivedMessage.Contains("?"))
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, analogOutChannel as Channel, SettingType.Generic, "InputSignalReference", analogOutChannel.InputSignalReference));
            }
        }
    }
}

/*
 * Turns one parameterization problem reported by the device into an API-level Problem for the
 * caller. The integer error code is cast to FrameworkError and matched in a switch. Each branch
 * picks three things: the error class, the object the problem is attached to (channel, signal,
 * sensor or connector), and the setting category with the property name and current value. The
 * value is read from the matching sensor or signal subtype when one is available. Codes without a
 * named case are sorted by numeric range in the default branch, and any exception thrown while
 * mapping is logged and returned as an UnexpectedError instead of propagating.
 */
using System;
using System.Globalization;

using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.Logging;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Core.Entities;


namespace Seldavik.Api.QuantumX.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>
        /// Every argument except the problem may be null; most branches read the current value
        /// through an "as" cast or "?." and fall back to "" when the object is missing or of
        /// another type. _device is the first argument of each problem created here.
        /// </summary>
        private Problem MapParameterizationProblem(ParametrizationProblem parameterizationProblem, Connector connector, Channel channel, Sensor sensor, Signal signal, Zero zero)
        {
            // Null stays the result whenever no branch assigns a problem. Examples are
            // ERR_PAR_CHOICEINVALID for a property other than the three listed, a filter code with
            // a null signal, or a default-branch code outside every range.
            Problem apiProblem = null;

            // This return comes before the try, so the catch block can read Context, ErrorCode and
            // the other fields of parameterizationProblem when it builds its message.
            if (parameterizationProblem == null)
                return apiProblem;

            try
            {
                string propertyName;
                string frameworkErrorCode;
                // The cast does not check that the integer is a defined FrameworkError member;
                // such values never match a named case and go to the default branch, where they
                // are tested as plain numbers.
                FrameworkError frameworkError = (FrameworkError) parameterizationProblem.ErrorCode;

                switch (frameworkError)
                {
                    case FrameworkError.WARN_SSI_RESOLUTION_CHANGED:
                        // A sensor that is not an SsiSensor, or a null sensor, makes the cast
                        // yield null, so the reported value becomes "" while the property name is
                        // still given.
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "ResolutionBits", (sensor as SsiSensor)?.ResolutionBits.ToString() ?? "");
                        break;

                    case FrameworkError.WARN_SSI_CLK_FREQ_CHANGED:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "ClockFrequency", (sensor as SsiSensor)?.ClockFrequency.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_CAN_COMBINATION_STARTBIT_LENGTH:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "StartBit", (sensor as CanBusSensor)?.StartBit.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_CAN_DECODER_MODESTARTBIT_63:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "ModeSignalStartBit", (sensor as CanBusSensor)?.ModeSignalStartBit.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_CAN_DECODER_MODELENGTH_64:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "ModeSignalBitCount", (sensor as CanBusSensor)?.ModeSignalBitCount.ToString() ?? "");
                        break;

                    case FrameworkError.WARN_OUTPUTRATE_CHANGED:
                        // Sample-rate problems are attached to the signal, not the channel.
                        // InvariantCulture keeps the decimal separator as '.', so a rate of 1200.5
                        // is reported as "1200.5" under any locale.
                        apiProblem = new ValueNotSetError(_device, signal, SettingType.SampleRate, "SampleRate", signal?.SampleRate.ToString(CultureInfo.InvariantCulture) ?? "");
                        break;

                    case FrameworkError.ERR_FIR_FILTER_NOT_SUPPORTED_BY_HIGHSPEED:
                    case FrameworkError.ERR_IIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE:
                    case FrameworkError.ERR_IIR_FILTER_NOT_SUPPORTED_BY_MODULE:
                    case FrameworkError.ERR_FIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE:
                    case FrameworkError.ERR_FIR_FILTER_NOT_SUPPORTED_BY_MODULE:
                    case FrameworkError.ERR_FIR_FILTER_NOT_SUPPORTED_BY_2ND_SIGNAL:
                    case FrameworkError.ERR_FILTERCHARACT_NOT_SUPPORTED:
                    case FrameworkError.ERR_FILTERTYPE_NOT_SUPPORTED:
                    case FrameworkError.WARN_FILTER_SWITCHED_OFF_FIR_NO_HIGHSPEED:
                        // Every filter code is reported as an unsupported type carrying the
                        // runtime class name of the selected filter. With a null signal no problem
                        // is created and the method returns null; a signal that is not IFilterable
                        // gives the name "".
                        if (signal != null)
                            apiProblem = new TypeNotSupportedError(_device, signal, SettingType.ModuleSpecific, (signal as IFilterable)?.SelectedFilter.GetType().Name ?? "");
                        break;

                    case FrameworkError.ERR_FILTERFREQ_NOT_SUPPORTED:
                        // Only the frequency of the selected filter is reported here, formatted
                        // with InvariantCulture; a null signal again leaves the result null.
                        if (signal != null)
                            apiProblem = new ValueNotSetError(_device, signal, SettingType.ModuleSpecific, "Frequency", (signal as IFilterable)?.SelectedFilter.Frequency.ToString(CultureInfo.InvariantCulture) ?? "");
                        break;

                    case FrameworkError.ERR_SCALING_LINTABLE_NOT_ENOUGH_POINTS:
                    case FrameworkError.ERR_SCALING_LINTABLE_WRONG_NUMBER_OF_POINTS:
                    case FrameworkError.ERR_SCALING_DIV_BY_ZERO:
                    case FrameworkError.ERR_PARAMSETTINGS_CRANK_FREQUENCY:
                    case FrameworkError.ERR_PARAMSETTINGS_CRANK_COUNTER:
                    case FrameworkError.ERR_PARAMSETTINGS_RESISTOR:
                    case FrameworkError.ERR_PARAMSETTINGS_PERIOD:
                    case FrameworkError.ERR_PARAMSETTINGS_PULSEWIDTH:
                    case FrameworkError.ERR_PARAMSETTINGS_PWM:
                    case FrameworkError.ERR_PARAMSETTINGS_IEPE:
                    case FrameworkError.ERR_PARAMSETTINGS_PRESSURE:
                    case FrameworkError.ERR_PARAMSETTINGS_LVDT:
                    case FrameworkError.ERR_PARAMSETTINGS_INDBRIDGE:
                    case FrameworkError.ERR_PARAMSETTINGS_FREQUENCY:
                    case FrameworkError.ERR_PARAMSETTINGS_COUNTER:
                    case FrameworkError.ERR_PARAMSETTINGS_SSI:
                    case FrameworkError.ERR_PARAMSETTINGS_POTI:
                    case FrameworkError.ERR_PARAMSETTINGS_PT_ELEMENT:
                    case FrameworkError.ERR_PARAMSETTINGS_THERMOCOUPLE:
                    case FrameworkError.ERR_PARAMSETTINGS_CURRENT:
                    case FrameworkError.ERR_PARAMSETTINGS_VOLTAGE:
                    case FrameworkError.ERR_PARAMSETTINGS_BRIDGE:
                    case FrameworkError.ERR_PARAMSETTINGS_IND_FREQUENCY:
                    case FrameworkError.ERR_PARAMSETTINGS_IND_COUNTER:
                        // These scaling and parameter-settings codes attach the problem to the
                        // sensor with an empty property name and an empty value, so the caller
                        // learns only that a scaling-specific setting of that sensor was rejected.
                        apiProblem = new ValueNotSetError(_device, sensor, SettingType.ScalingSpecific, "", "");
                        break;

                    case FrameworkError.ERR_RESTORING_FACTORY_SCALING:
                    case FrameworkError.ERR_SCALING_STRAINGAGE_NOT_SUPPORTED:
                    case FrameworkError.ERR_SCALING_INVALID_TYPE:
                    case FrameworkError.ERR_SCALING_NOT_SUPPORTED_BY_SENSORTYPE:
                    case FrameworkError.ERR_SCALING_NOT_SUPPORTED:
                        // Scaling is dereferenced without "?." here, so a non-null sensor whose
                        // Scaling is null throws, and the catch block returns an UnexpectedError
                        // instead.
                        apiProblem = new TypeNotSupportedError(_device, channel, SettingType.ScalingSpecific, sensor?.Scaling.ScalingType.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_SENSORTYPE_NOT_SUPPORTED:
                        apiProblem = new TypeNotSupportedError(_device, channel, SettingType.SensorSpecific, sensor?.SensorType.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_CURRENTRANGE_NOT_SUPP:
                    case FrameworkError.ERR_VOLTAGERANGE_NOT_SUPP:
                    case FrameworkError.ERR_FREQUENCYRANGE_NOT_SUPPORTED:
                        // The three range codes for current, voltage and frequency share one
                        // mapping: the maximum engineering range of the scaling, formatted with
                        // InvariantCulture.
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.ScalingSpecific, "MaxEngineeringRange", sensor?.Scaling.MaxEngineeringRange.ToString(CultureInfo.InvariantCulture) ?? "");
                        break;

                    case FrameworkError.ERR_WIRING_NOT_SUPPORTED_CHECK_HW_REVISION:
                    case FrameworkError.ERR_WIRING_NOT_SUPPORTED:
                    case FrameworkError.WARN_WIRING_ALTERED:
                        // Wiring and the following bridge properties are read only when the sensor
                        // is a BridgeSensor; for any other sensor type the value is "".
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "Wiring", (sensor as BridgeSensor)?.Wiring.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_EXCITFREQ_NOT_SUPPORTED:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "CarrierFrequencyValue", (sensor as BridgeSensor)?.CarrierFrequencyValue.ToString(CultureInfo.InvariantCulture) ?? "");
                        break;

                    case FrameworkError.ERR_EXCITAMPL_NOT_SUPPORTED:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "PreferredExcitationVoltage", (sensor as BridgeSensor)?.PreferredExcitationVoltage.ToString(CultureInfo.InvariantCulture) ?? "");
                        break;

                    case FrameworkError.ERR_IMPEDANCE_NOT_SUPPORTED:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "Impedance", (sensor as BridgeSensor)?.Impedance.ToString(CultureInfo.InvariantCulture) ?? "");
                        break;

                    case FrameworkError.ERR_PT_RESISTANCE_NOT_SUPPORTED:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "NominalResistance", (sensor as PtSensor)?.NominalResistance.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_TC_TYPE_NOT_SUPPORTED:
                        // ThermoCoupleType is passed without ToString, so the conditional yields
                        // it for a ThermoCoupleSensor and "" for any other sensor or null.
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "ThermoCoupleType", sensor is ThermoCoupleSensor ? ((ThermoCoupleSensor) sensor).ThermoCoupleType : "");
                        break;

                    case FrameworkError.ERR_RESISTOR_NOT_SUPPORTED:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "NominalResistance", (sensor as ResistanceSensor)?.NominalResistance.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_SSI_CODING_NOT_SUPPORTED:
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "CodingType", (sensor as SsiSensor)?.CodingType.ToString() ?? "");
                        break;

                    case FrameworkError.ERR_SUPPLY_VOLTAGE_BELOW_MINIMUM:
                    case FrameworkError.ERR_SET_SENSOR_SUPPLY_NOT_ALLOWED_IF_USED_BY_PARAMETER_SET:
                    case FrameworkError.ERR_SENSORSUPPLY_NOT_SUPPORTED:
                    case FrameworkError.WARN_SUPPLY_VOLTAGE_SWITCHED_OFF:
                    case FrameworkError.WARN_SUPPLY_VOLTAGE_CHANGED_TO_MAX_POSSIBLE:
                        // Supply-voltage codes name the property but report no current value.
                        apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "ActiveSupplyValue", "");
                        break;

                    case FrameworkError.ERR_SPEEDMODE_HIGH_NOT_SUPPORTED:
                    case FrameworkError.ERR_SPEEDMODE_MIXED_MODE_NOT_POSSIBLE:
                    case FrameworkError.WARN_SPEEDMODE_CHANGED_TO_HIGH:
                    case FrameworkError.WARN_HIGHSPEEDMODE_NOT_SUPPORTED:
                    case FrameworkError.WARN_SCALING_PARAMS_DONT_SUPPORT_HIGHSPEEDMODE:
                    case FrameworkError.WARN_SENSOR_PARAMS_DONT_SUPPORT_HIGHSPEEDMODE:
                        {
                            // The enum name of the code becomes the error text, for example
                            // "WARN_SPEEDMODE_CHANGED_TO_HIGH". The connector overload is used
                            // when a connector is known; otherwise the error applies to the whole
                            // device.
                            frameworkErrorCode = ((FrameworkError) parameterizationProblem.ErrorCode).ToString();
                            if(connector != null)
                                apiProblem = new ExtendedSampleRateModeError(_device, connector, frameworkErrorCode);
                            else
                                apiProblem = new ExtendedSampleRateModeError(_device, frameworkErrorCode);
                        }
                        break;

                    case FrameworkError.ERR_PAR_OUTOFRANGE:
                        // Context holds an XML path; the last property is taken from it and
                        // renamed to its common API name. "SelectedFilter" becomes a filter-type
                        // problem on the signal, and any other name becomes a ValueNotSetError on
                        // the sensor with that name and no value.
                        propertyName = MapXmlPropertyToCommonProperty(GetPropertyFromXmlPath(parameterizationProblem.Context));

                        if (propertyName == "SelectedFilter")
                            apiProblem = new TypeNotSupportedError(_device, signal, SettingType.ModuleSpecific, (signal as IFilterable)?.SelectedFilter.GetType().Name ?? "");
                        else
                            apiProblem = new ValueNotSetError(_device, sensor, SettingType.SensorSpecific, propertyName, "");
                        break;

                    case FrameworkError.ERR_PAR_CHOICEINVALID:
                        // Only the three property names below produce a problem; for any other
                        // name the inner switch assigns nothing and the method returns null.
                        switch (MapXmlPropertyToCommonProperty(GetPropertyFromXmlPath(parameterizationProblem.Context)))
                        {
                            case "SelectedFilter":
                                apiProblem = new TypeNotSupportedError(_device, signal, SettingType.ModuleSpecific, (signal as IFilterable)?.SelectedFilter.GetType().Name ?? "");
                                break;
                            case "SensorType":
                                apiProblem = new TypeNotSupportedError(_device, channel, SettingType.SensorSpecific, sensor?.SensorType.ToString() ?? "");
                                break;
                            case "ScalingType":
                                // Unlike the scaling cases above, "?." on Scaling lets a sensor
                                // without scaling yield "" instead of throwing.
                                apiProblem = new TypeNotSupportedError(_device, channel, SettingType.ScalingSpecific, sensor?.Scaling?.ScalingType.ToString() ?? "");
                                break;
                        }
                        break;

                    default:
                        // Codes with no named case are matched here by inclusive numeric ranges.
                        // The ranges do not overlap, so at most one branch applies, and a code
                        // outside all of them leaves the result null.
                        int errorCode = (int) frameworkError;

                        // For negative codes the lower bound is the more negative number, so both
                        // -1014230 and -1014229 match this range and are reported as a
                        // SignalLength problem.
                        if (errorCode >= -1014230 && errorCode <= -1014229)
                        {
                            apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "SignalLength", (sensor as CanBusSensor)?.SignalLength.ToString() ?? "");
                        }
                        else if (errorCode >= -1014121 && errorCode <= -1014116)
                        {
                            // This range gets the same property-less sensor scaling problem as the
                            // named scaling cases above.
                            apiProblem = new ValueNotSetError(_device, sensor, SettingType.ScalingSpecific, "", "");
                        }
                        else if (errorCode >= -105202 && errorCode <= -105201)
                        {
                            // Enum ToString gives the member name for a defined value and the
                            // decimal number for an undefined one, so a code such as -105201 with
                            // no named member is reported as "-105201".
                            frameworkErrorCode = ((FrameworkError) parameterizationProblem.ErrorCode).ToString();
                            if (connector != null)
                                apiProblem = new ExtendedSampleRateModeError(_device, connector, frameworkErrorCode);
                            else
                                apiProblem = new ExtendedSampleRateModeError(_device, frameworkErrorCode);
                        }
                        else if (errorCode >= -101111 && errorCode <= -101110)
                        {
                            // A zero-related code reports the offset of the given Zero, formatted
                            // with InvariantCulture, or "" when no Zero was passed.
                            apiProblem = new ValueNotSetError(_device, channel, SettingType.Zero, "Offset", zero != null ? zero.Offset.ToString(CultureInfo.InvariantCulture) : "");
                        }
                        else if (errorCode >= -101016 && errorCode <= -101010)
                        {
                            // Pressure-sensor codes in this range are reported under a fixed
                            // property name with no value.
                            apiProblem = new ValueNotSetError(_device, channel, SettingType.SensorSpecific, "NotYetSupportedPressureSensorProperty", "");
                        }
                        else if (errorCode >= -100512 && errorCode <= -100511)
                        {
                            // This range is handled like WARN_OUTPUTRATE_CHANGED: a sample-rate
                            // problem on the signal.
                            apiProblem = new ValueNotSetError(_device, signal, SettingType.SampleRate, "SampleRate", signal?.SampleRate.ToString(CultureInfo.InvariantCulture) ?? "");
                        }
                        else if (errorCode >= 100204 && errorCode <= 100211)
                        {
                            // This is the only positive range; like the named filter cases it
                            // needs a non-null signal and otherwise leaves the result null.
                            if (signal != null)
                                apiProblem = new TypeNotSupportedError(_device, signal, SettingType.ModuleSpecific, (signal as IFilterable)?.SelectedFilter.GetType().Name ?? "");
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                // The message is built once and used both for the log entry and as
                // OriginalMessage, so both carry the raw context, code, text, type and value of
                // the device problem.
                string exceptionMessage = $"Problem during mapping of XmlProblems from device to API-Problems (Conext: {parameterizationProblem.Context}, ErrorCode: {parameterizationProblem.ErrorCode}, Text: {parameterizationProblem.Text}, Type: {parameterizationProblem.Type}, Value: {parameterizationProblem.Value}). ";
                Logger.Error(_logContextDevQuXCommunication, exception, () => exceptionMessage);
                // The connector may be null here. The original error code and context are kept on
                // the error, so the raw device problem can still be identified from the API
                // result.
                apiProblem = new UnexpectedError(_device, connector, exception) {OriginalErrorCode = parameterizationProblem.ErrorCode.ToString(), OriginalContext = parameterizationProblem.Context, OriginalMessage = exceptionMessage };
            }

            // The result is null, the mapped problem, or the UnexpectedError created in the catch
            // block.
            return apiProblem;
        }
    }
}

/*
 * Checks the sensor on a PMX analog input connector against the limits the input accepts, and
 * sends the matching setup command when those checks add no errors. Each Assign method takes the
 * sensor from the connector's first channel and runs every check in one pass. Unsupported settings
 * add an error and stay as they are. Adaptable settings add a warning and are overwritten on the
 * sensor object. The method then derives an engineering range and compares the caller's error
 * count before and after. The command goes out only when the count is unchanged, and a "?" reply
 * becomes a TypeNotSupportedError. No slot or position is passed to SendMessage here.
 */
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Enums;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using System;
using System.Collections.Generic;

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager : IDisposable
    {
        /// <summary>
        /// The sensor must sit on Channels[0] as an AnalogInChannel holding a BridgeSensor. Unlike
        /// the inductive variants, the range here comes from the bridge sensitivity, and the
        /// sensitivity is appended to the setup command. Overwritten values such as the excitation
        /// voltage stay changed on the sensor even when a later error keeps the command from being
        /// sent.
        /// </summary>
        private void AssignFullBridgeSensorToSelectedConnector(PmxAnalogInConnector pmxAnaogInConnector, List<Problem> problemsDuringAssign)
        {
            // Both casts use as, so a different channel or sensor type gives null, and the next
            // member access throws NullReferenceException.
            BridgeSensor bridgeSensor = (pmxAnaogInConnector.Channels[0] as AnalogInChannel).Sensor as BridgeSensor;

            // The caller's list may already hold problems, so only errors added by this method
            // decide whether the command is sent.
            int beginErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            // Only four-wire wiring is accepted; any other wiring is reported but not changed, and
            // checking goes on.
            if (bridgeSensor.Wiring != BridgeSensorWiring.P4Wire)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, bridgeSensor, SettingType.Write, "Wiring", bridgeSensor.Wiring.ToString()));
            }

            // A Fixed carrier frequency type adds an error here, which later blocks the setup
            // command.
            AssingCarrierFrequency(bridgeSensor, problemsDuringAssign);

            // 2.5 V must lie within Min..Max, and a preferred voltage below 2.5 is an error. So
            // the else branch is reached only for a preferred voltage above 2.5. Example: Min 1,
            // Max 10, Preferred 5 gives a warning and 2.5; Preferred 2 gives an error and stays 2.
            if (bridgeSensor.MinExcitationVoltage > 2.5M || bridgeSensor.MaxExcitationVoltage < 2.5M || bridgeSensor.PreferredExcitationVoltage < 2.5M)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, bridgeSensor, SettingType.Write, "PreferredExcitationVoltage", bridgeSensor.PreferredExcitationVoltage.ToString()));
            }
            else if (bridgeSensor.PreferredExcitationVoltage != 2.5M)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, bridgeSensor, SettingType.Write, "PreferredExcitationVoltage", bridgeSensor.PreferredExcitationVoltage.ToString(), "2.5"));
                bridgeSensor.PreferredExcitationVoltage = 2.5M;
            }

            // Bounds are inclusive: 120 and 1000 pass, 100 or 1200 add an error, and the impedance
            // is not adapted.
            if (bridgeSensor.Impedance < 120M || bridgeSensor.Impedance > 1000M)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, bridgeSensor, SettingType.Write, "Impedance", bridgeSensor.Impedance.ToString())
                { OriginalMessage = "Min=120, Max=1000" });
            }

            decimal minEngineeringValue;
            decimal maxEngineeringValue;
            // The out values bound the engineering range, and the returned sensitivity is reused
            // for the setup command.
            TransducerSensitivity transducerSensitivity = GetBridgeSensitivityAndUpdateRanges(pmxAnaogInConnector, problemsDuringAssign, bridgeSensor, out minEngineeringValue, out maxEngineeringValue);

            AdaptEngineeringRanges(_pmxDevice, bridgeSensor, minEngineeringValue, maxEngineeringValue, problemsDuringAssign);

            int endErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            // Equal counts mean that no check since beginErrors added an error, so the device is
            // configured.
            if (beginErrors == endErrors)
            {
                // The sensitivity is sent as its enum's numeric value; a value of 2 appends "2" to
                // SETUP_FULLBRIDGE_SENSOR.
                string dummy = SendMessage(SETUP_FULLBRIDGE_SENSOR + ((int)transducerSensitivity).ToString());
                // A "?" answer means the device refused the command, and it is reported as an
                // unsupported sensor type.
                if (dummy == "?")
                {
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, bridgeSensor, SettingType.Write, bridgeSensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Same checks as the full bridge, except that three-wire wiring is required. The range
        /// here comes from the scaling, and the command carries no parameter.
        /// </summary>
        private void AssignInductiveHalfBridgeSensorToSelectedConnector(PmxAnalogInConnector pmxAnaogInConnector, List<Problem> problemsDuringAssign)
        {
            BridgeSensor bridgeSensor = (pmxAnaogInConnector.Channels[0] as AnalogInChannel).Sensor as BridgeSensor;
            int beginErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            if (bridgeSensor.Wiring != BridgeSensorWiring.P3Wire)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, bridgeSensor, SettingType.Write, "Wiring", bridgeSensor.Wiring.ToString()));
            }

            AssingCarrierFrequency(bridgeSensor, problemsDuringAssign);

            if (bridgeSensor.MinExcitationVoltage > 2.5M || bridgeSensor.MaxExcitationVoltage < 2.5M || bridgeSensor.PreferredExcitationVoltage < 2.5M)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, bridgeSensor, SettingType.Write, "PreferredExcitationVoltage", bridgeSensor.PreferredExcitationVoltage.ToString()));
            }
            else if (bridgeSensor.PreferredExcitationVoltage != 2.5M)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, bridgeSensor, SettingType.Write, "PreferredExcitationVoltage", bridgeSensor.PreferredExcitationVoltage.ToString(), "2.5"));
                bridgeSensor.PreferredExcitationVoltage = 2.5M;
            }

            if (bridgeSensor.Impedance < 120M || bridgeSensor.Impedance > 1000M)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, bridgeSensor, SettingType.Write, "Impedance", bridgeSensor.Impedance.ToString())
                { OriginalMessage = "Min=120, Max=1000" });
            }

            // A scaling that is not a TwoPointScaling reaches CalculateYfromGivenX as null.
            TwoPointScaling scaling = bridgeSensor.Scaling as TwoPointScaling;
            // The values returned for inputs -100 and 100 are the limits handed to
            // AdaptEngineeringRanges.
            decimal minSensorY = CalculateYfromGivenX(scaling, -100M);
            decimal maxSensorY = CalculateYfromGivenX(scaling, 100M);

            AdaptEngineeringRanges(_pmxDevice, bridgeSensor, minSensorY, maxSensorY, problemsDuringAssign);

            int endErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            if (beginErrors == endErrors)
            {
                string dummy = SendMessage(SETUP_INDHALFBRIDGE_SENSOR);
                if (dummy == "?")
                {
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, bridgeSensor, SettingType.Write, bridgeSensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Matches the inductive half bridge except for the four-wire requirement and the
        /// SETUP_INDFULLBRIDGE_SENSOR command.
        /// </summary>
        private void AssignInductiveFullBridgeSensorToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            BridgeSensor inductiveBridgeSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as BridgeSensor;
            int beginErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            if (inductiveBridgeSensor.Wiring != BridgeSensorWiring.P4Wire)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, inductiveBridgeSensor, SettingType.Write, "Wiring", inductiveBridgeSensor.Wiring.ToString()));
            }

            AssingCarrierFrequency(inductiveBridgeSensor, problemsDuringAssign);

            if (inductiveBridgeSensor.MinExcitationVoltage > 2.5M || inductiveBridgeSensor.MaxExcitationVoltage < 2.5M || inductiveBridgeSensor.PreferredExcitationVoltage < 2.5M)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, inductiveBridgeSensor, SettingType.Write, "PreferredExcitationVoltage", inductiveBridgeSensor.PreferredExcitationVoltage.ToString()));
            }
            else if (inductiveBridgeSensor.PreferredExcitationVoltage != 2.5M)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, inductiveBridgeSensor, SettingType.Write, "PreferredExcitationVoltage", inductiveBridgeSensor.PreferredExcitationVoltage.ToString(), "2.5"));
                inductiveBridgeSensor.PreferredExcitationVoltage = 2.5M;
            }

            if (inductiveBridgeSensor.Impedance < 120M || inductiveBridgeSensor.Impedance > 1000M)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, inductiveBridgeSensor, SettingType.Write, "Impedance", inductiveBridgeSensor.Impedance.ToString())
                { OriginalMessage = "Min=120, Max=1000" });
            }

            TwoPointScaling scaling = inductiveBridgeSensor.Scaling as TwoPointScaling;
            decimal minSensorY = CalculateYfromGivenX(scaling, -100M);
            decimal maxSensorY = CalculateYfromGivenX(scaling, 100M);

            AdaptEngineeringRanges(_pmxDevice, inductiveBridgeSensor, minSensorY, maxSensorY, problemsDuringAssign);

            int endErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            if (beginErrors == endErrors)
            {
                string dummy = SendMessage(SETUP_INDFULLBRIDGE_SENSOR);
                if (dummy == "?")
                {
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, inductiveBridgeSensor, SettingType.Write, inductiveBridgeSensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Assigns the carrier frequency following 2 rules:
        ///  1. Frequency must not be fixed
        ///  2. If the given value differs from 4800 Hz it will be overwritten by 4800 Hz
        /// </summary>
        /// <param name="bridgeSensor">The sensor whose carrier frequency has to be assigned to the PmxDevice</param>
        /// <param name="problemsDuringAssign">List of problems to add problems to</param>
        private void AssingCarrierFrequency(BridgeSensor bridgeSensor, List<Problem> problemsDuringAssign)
        {
            // Rule 1
            if (bridgeSensor.CarrierFrequencyType == CarrierFrequencyType.Fixed)
            {
                // A fixed carrier frequency cannot be switched to the device's mode, so it is an
                // error rather than a warning.
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, bridgeSensor, SettingType.Write, "CarrierFrequencyType", bridgeSensor.CarrierFrequencyType.ToString()));
                // Returning here skips rule 2, so a fixed sensor keeps its frequency value and
                // gets no 4800 warning.
                return;
            }
            else if (bridgeSensor.CarrierFrequencyType == CarrierFrequencyType.Variable
                || bridgeSensor.CarrierFrequencyType == CarrierFrequencyType.AutomatchProvider)
            {
                // Variable and AutomatchProvider are turned into AutomatchConsumer with a warning;
                // any other type that is not Fixed passes unchanged.
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, bridgeSensor, SettingType.Write, "CarrierFrequencyType", bridgeSensor.CarrierFrequencyType.ToString(), CarrierFrequencyType.AutomatchConsumer.ToString()));
                bridgeSensor.CarrierFrequencyType = CarrierFrequencyType.AutomatchConsumer;
            }

            // Rule2
            if (bridgeSensor.CarrierFrequencyValue != 4800M)
            {
                // Any other value is replaced. Example: Variable at 5000 Hz ends as
                // AutomatchConsumer at 4800 Hz with two warnings.
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, bridgeSensor, SettingType.Write, "CarrierFrequencyValue", bridgeSensor.CarrierFrequencyValue.ToString(), "4800"));
                bridgeSensor.CarrierFrequencyValue = 4800M;
            }
        }

        /// <summary>
        /// Unlike the bridge methods, the excitation voltage is forced to 2.5 V without checking
        /// the sensor's min and max. The nominal resistance must be exactly 1000.
        /// </summary>
        private void AssignPotentiometerSensorToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            PotentiometerSensor potentiometerSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as PotentiometerSensor;

            int beginErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            if (potentiometerSensor.PreferredExcitationVoltage != 2.5M)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, potentiometerSensor, SettingType.Write, "PreferredExcitationVoltage", potentiometerSensor.PreferredExcitationVoltage.ToString(), "2.5")
                {
                    OriginalMessage = "Only 2.5V possible for excitation voltage!"
                });
                potentiometerSensor.PreferredExcitationVoltage = 2.5M;
            }

            // Exact comparison: 999 or 1001 adds an error, and the resistance is never adapted.
            if (potentiometerSensor.NominalResistance != 1000)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, potentiometerSensor, SettingType.Write, "NominalResistance", potentiometerSensor.NominalResistance.ToString()));
            }

            if (potentiometerSensor.Wiring != PotentiometerSensorWiring.FourThreeWire)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, potentiometerSensor, SettingType.Write, "Wiring", potentiometerSensor.Wiring.ToString()));
            }

            // The values returned for inputs -1000 and 1000 bound the engineering range.
            TwoPointScaling scaling = potentiometerSensor.Scaling as TwoPointScaling;
            decimal minSupportedY = CalculateYfromGivenX(scaling, -1000M);
            decimal maxSupportedY = CalculateYfromGivenX(scaling, 1000M);

            AdaptEngineeringRanges(_pmxDevice, potentiometerSensor, minSupportedY, maxSupportedY, problemsDuringAssign);

            int endErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            if (beginErrors == endErrors)
            {
                string dummy = SendMessage(SETUP_POTENTIOMETER_SENSOR);
                if (dummy == "?")
                {
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, potentiometerSensor, SettingType.Write, potentiometerSensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Picks between the 4-20 mA and plain 20 mA modes from where the engineering range starts.
        /// Out-of-range limits are clamped with warnings instead of errors.
        /// </summary>
        private void AssignCurrentSensorToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            // Only read after one of the SendMessage calls has overwritten it.
            string dummy = "?";
            Boolean mA4to20Used = false;
            CurrentSensor currentSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as CurrentSensor;
            // A scaling that is not a TwoPointScaling gives null, and the later
            // MinEngineeringRange access throws NullReferenceException.
            TwoPointScaling scaling = currentSensor.Scaling as TwoPointScaling;
            // Stores the number of errors before executing current function
            int beginErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            // Three reference values come from the scaling: the lowest supported value, the 4 mA
            // point and the highest supported value.
            decimal minSupportedY = CalculateYfromGivenX(scaling, -20);
            decimal active4mAPoint = CalculateYfromGivenX(scaling, 4);
            decimal maxSupportedY = CalculateYfromGivenX(scaling, 20);

            // The minimum is raised to the supported limit with a warning; these warnings carry
            // SettingType.Read, unlike the Write errors elsewhere.
            if (scaling.MinEngineeringRange < minSupportedY)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, currentSensor, SettingType.Read, "MinEngineeringRange",
                    scaling.MinEngineeringRange.ToString(), minSupportedY.ToString()));
                scaling.MinEngineeringRange = minSupportedY;
            }

            // The mode is decided on the already clamped minimum. Example: with a 4 mA point of 0,
            // a minimum of 0 selects 4-20 mA, because 0 >= 0; a minimum of -10 keeps the plain
            // mode.
            if (scaling.MinEngineeringRange >= active4mAPoint)
            {
                mA4to20Used = true;
            }

            // The maximum is lowered to the supported limit, in the same way as the minimum.
            if (scaling.MaxEngineeringRange > maxSupportedY)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, currentSensor, SettingType.Read, "MaxEngineeringRange",
                    scaling.MaxEngineeringRange.ToString(), maxSupportedY.ToString()));
                scaling.MaxEngineeringRange = maxSupportedY;
            }

            // In 4-20 mA mode the hardware range starts at the 4 mA point instead of the -20 mA
            // value.
            if (mA4to20Used == true)
            {
                AdaptHardwareEngineeringRange(_pmxDevice, currentSensor, active4mAPoint, maxSupportedY, problemsDuringAssign);
            }
            else
            {
                AdaptHardwareEngineeringRange(_pmxDevice, currentSensor, minSupportedY, maxSupportedY, problemsDuringAssign);
            }

            // Sensors that take AC only are refused; any other current type passes.
            if (currentSensor.CurrentType == CurrentType.AcOnly)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, currentSensor, SettingType.Write, "CurrentType", currentSensor.CurrentType.ToString()));
            }
            // Both parts must hold for an error: a supply type other than None alone, or a zero
            // supply value, is accepted.
            if (currentSensor.ActiveSupplyType != ActiveSupplyType.None && currentSensor.ActiveSupplyValue != decimal.Zero)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, currentSensor, SettingType.Write, "ActiveSupplyType", currentSensor.ActiveSupplyType.ToString()));
            }

            // Check if problems occurred during validation
            int endErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            if (beginErrors == endErrors)
            {
                // If the engineering range starts at or above the 4 mA point use 4-20mA mode...
                if (mA4to20Used == true)
                {
                    // The mode chosen above decides which setup command is sent, so the hardware
                    // range and the command always agree.
                    dummy = SendMessage(SETUP_CURRENT_4TO20MA_SENSOR);
                }
                // ...else normal mode
                else
                {
                    dummy = SendMessage(SETUP_CURRENT_20MA_SENSOR);
                }

                // Acknowledge of command doesn´t fit --> excitation type is not supported by controller
                if (dummy == "?")
                {
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, currentSensor, SettingType.Write, currentSensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Applies the same supply and current-type rules as the current sensor, then bounds the
        /// range with the scaling's values at -10 and 10.
        /// </summary>
        private void AssignVoltageSensorToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            VoltageSensor voltageSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as VoltageSensor;
            int beginErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            if (voltageSensor.ActiveSupplyType != ActiveSupplyType.None && voltageSensor.ActiveSupplyValue != decimal.Zero)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, voltageSensor, SettingType.Write, "ActiveSupplyType", voltageSensor.ActiveSupplyType.ToString()));
            }
            if (voltageSensor.CurrentType == CurrentType.AcOnly)
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, voltageSensor, SettingType.Write, "CurrentType", voltageSensor.CurrentType.ToString()));
            }

            TwoPointScaling scaling = voltageSensor.Scaling as TwoPointScaling;
            decimal minSupportedY = CalculateYfromGivenX(scaling, -10);
            decimal maxSupportedY = CalculateYfromGivenX(scaling, 10);
            AdaptEngineeringRanges(_pmxDevice, voltageSensor, minSupportedY, maxSupportedY, problemsDuringAssign);

            int endErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            if (beginErrors == endErrors)
            {
                // The reply is tested directly; "?" means the device refused the setup.
                if (SendMessage(SETUP_VOLTAGE_SENSOR) == "?")
                {
                    problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, voltageSensor, SettingType.Write, voltageSensor.SensorType.ToString()));
                }
            }
        }
    }
}

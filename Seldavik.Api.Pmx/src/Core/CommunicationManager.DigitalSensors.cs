/*
 * Validates the PWM, counter, SSI and frequency sensor settings held by a connector's first
 * channel, records each rejected or adapted value in the caller's problem list, and sends the
 * matching setup commands to the device. Each Assign method takes the error count from the shared
 * problem list first, runs its checks and the engineering-range adaptation, and sends commands
 * only if that count is unchanged afterwards. Adapted values such as the glitch filter are written
 * back into the sensor object, so the sensor matches what the device receives. A "?" reply to any
 * command becomes a TypeNotSupportedError. The helpers at the end pick the nearest supported value
 * from a list, and derive bridge sensitivity and engineering ranges from a two-point scaling.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Enums;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.Utils;

namespace Seldavik.Api.Pmx.Core
{
    /// <summary>
    /// Sends and receives commands and communication frames
    /// </summary>
    internal partial class CommunicationManager : IDisposable
    {
        #region Methods

        /// <summary>
        /// Assign settings to selected connector
        /// </summary>
        /// <param name="pmxAnalogInConnector">
        /// Memory object of the selected connector
        /// </param>
        /// <param name="problemsDuringAssign">List of unsolved problems to commit during sensor assignment</param>
        private void AssignPWMSensorToSelectedConnector(
           PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            // Holds the three SAF arguments: the glitch filter divided by 1000, the digital input
            // type code and the termination flag.
            double[] valueArray = new double[3];
            // The cast expects the caller to have placed a PwmSensor on the first channel. Any
            // other sensor type makes pwmSensor null, and the first property access below then
            // throws.
            PwmSensor pwmSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as PwmSensor;

            // This count is compared with the count after validation. Only an unchanged count lets
            // the setup commands below be sent.
            var numberOfErrorsDuringAssign = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            // An active supply is rejected only when a supply type is chosen and its value is also
            // non-zero. Either condition alone passes.
            if (pwmSensor.ActiveSupplyType != ActiveSupplyType.No_active_supply
                && pwmSensor.ActiveSupplyValue != 0m)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(
                        _pmxDevice,
                        pwmSensor,
                        SettingType.Sensor,
                        "ActiveSupplyType",
                        pwmSensor.ActiveSupplyType.ToString()));
            }

            // Only unipolar PWM is accepted. Other types are reported but left unchanged on the
            // sensor.
            if (pwmSensor.PwmType != PwmType.Unipolar)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(_pmxDevice, pwmSensor, SettingType.Sensor, "PwmType", pwmSensor.PwmType.ToString()));
            }

            if (pwmSensor.Polarity != PolarityType.Positive)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(
                        _pmxDevice, pwmSensor, SettingType.Sensor, "Polarity", pwmSensor.Polarity.ToString()));
            }

            // The engineering range is the scaling evaluated at electrical inputs 0 and 100.
            // AdaptEngineeringRanges gets the same problem list, so anything it adds takes part in
            // the error-count check below.
            var scaling = pwmSensor.Scaling as TwoPointScaling;
            decimal minEngineeringRange = this.CalculateYfromGivenX(scaling, 0);
            decimal maxEngineeringRange = this.CalculateYfromGivenX(scaling, 100);
            this.AdaptEngineeringRanges(
                this._pmxDevice,
                pwmSensor,
                minEngineeringRange,
                maxEngineeringRange,
                problemsDuringAssign);

            //Set additional functions of sensor
            if (numberOfErrorsDuringAssign == this.GetNumberOfErrorsFromProblemList(problemsDuringAssign))
            {
                // This selects the PWM sensor type on the device. A "?" reply adds an error but
                // does not stop the SAF command below, so one call can add two errors.
                if (SendMessage(SETUP_PWM_SENSOR) == "?")
                {
                    problemsDuringAssign.Add(
                        new TypeNotSupportedError(_pmxDevice, pwmSensor, SettingType.Sensor, pwmSensor.SensorType.ToString()));
                }

                // The glitch filter is replaced by the nearest supported value. When the value
                // differs, the warning records the old and new values and the sensor is updated so
                // it matches what is sent.
                valueArray[0] = this.GetBestFittingGlitchFilter(pwmSensor.GlitchFilter);
                if (valueArray[0] != pwmSensor.GlitchFilter)
                {
                    problemsDuringAssign.Add(
                        new ValueAdaptedWarning(
                            _pmxDevice,
                            pwmSensor,
                            SettingType.Sensor,
                            "GlitchFilter",
                            pwmSensor.GlitchFilter.ToString(),
                            ((int)valueArray[0]).ToString()));
                    pwmSensor.GlitchFilter = (int)valueArray[0];
                }

                // The device gets the glitch filter divided by 1000; for example, 500 is sent as
                // 0.5.
                valueArray[0] = valueArray[0] / 1000.0;
                // PNP is encoded as 0 and any other input type as 1. The read-back in
                // AdaptFrequencySensorSettingsToMeetRestrictionsForPosition1And3 uses the same
                // encoding.
                valueArray[1] = pwmSensor.DigitalInputType == DigitalInputType.PNP ? 0 : 1;
                valueArray[2] = pwmSensor.IsTerminationEnabled ? 1 : 0;
                // Invariant formatting keeps a decimal point in the first argument whatever the
                // current culture, so 500, PNP and termination on give "SAF0.5,0,1". The other two
                // arguments are whole numbers, so culture does not affect them.
                var command = string.Format(
                        "SAF{0},{1},{2}",
                        valueArray[0].ToString(NumberFormatInfo.InvariantInfo),
                        valueArray[1],
                        valueArray[2]);
                if (SendMessage(command) == "?")
                {
                    problemsDuringAssign.Add(
                        new TypeNotSupportedError(_pmxDevice, pwmSensor, SettingType.Sensor, pwmSensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Validates a counter sensor and, if no errors were added, sends SETUP_COUNTER_SENSOR
        /// followed by the eleven-argument additional-function command. Unlike the PWM path, the
        /// glitch filter is adapted before the error check, so the sensor is updated even when
        /// nothing is sent.
        /// </summary>
        private void AssignCounterSensorToSelectedConnector(
            PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            // Has one slot for each argument passed to the SETUP_ADDITIONAL_COUNTER_FUNCTION
            // format call: indices 0 to 9, plus DIGITALIOSLOT.
            double[] valueArray = new double[11];
            CounterSensor counterSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as CounterSensor;

            var numberOfErrorsDuringAssign = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            //Set additional parameters of the setup command
            var bestFittingGlitchFilter = this.GetBestFittingGlitchFilter(counterSensor.GlitchFilter);
            // A differing nearest value is a warning, not an error, and is written back into the
            // sensor.
            if (bestFittingGlitchFilter != counterSensor.GlitchFilter)
            {
                problemsDuringAssign.Add(
                    new ValueAdaptedWarning(
                        _pmxDevice,
                        counterSensor,
                        SettingType.Sensor,
                        "GlitchFilter",
                        counterSensor.GlitchFilter.ToString(),
                        ((int)bestFittingGlitchFilter).ToString()));
                counterSensor.GlitchFilter = (int)bestFittingGlitchFilter;
            }

            // This is the same division by 1000 as in the PWM path; it is formatted with the
            // invariant culture when the command is built.
            valueArray[0] = bestFittingGlitchFilter / 1000.0;
            valueArray[1] = counterSensor.DigitalInputType == DigitalInputType.PNP ? 0 : 1;
            valueArray[2] = counterSensor.IsTerminationEnabled ? 1 : 0;
            valueArray[3] = 525;
            // Maps None, Dynamic and Static to 0, 1 and 2. Any other enum value leaves slot 4 at
            // its default 0, which is the same code as None.
            switch (counterSensor.Signal2Type)
            {
                case Signal2Type.None:
                    valueArray[4] = 0;
                    break;
                case Signal2Type.Dynamic:
                    valueArray[4] = 1;
                    break;
                case Signal2Type.Static:
                    valueArray[4] = 2;
                    break;
            }

            valueArray[5] = counterSensor.IsQuadFrequencyEnabled ? 1 : 0;
            // Frequency quadrupling needs a dynamic second signal. The flag still goes into slot
            // 5, but the error stops the command from being sent.
            if (counterSensor.IsQuadFrequencyEnabled
                 && counterSensor.Signal2Type != Signal2Type.Dynamic)
            {

                problemsDuringAssign.Add(
                    new ValueNotSetError(_pmxDevice, counterSensor, SettingType.Sensor, "IsQuadFrequencyEnabled", counterSensor.IsQuadFrequencyEnabled.ToString())
                        {
                            OriginalMessage =
                                "Signal2Type has to be set to Dynamic to enable frequency quadrupling"
                        });
            }

            valueArray[6] = counterSensor.UseReferencePulse ? 1 : 0;
            // Slot 7 tells the device whether a pulse count is given: 1 for a positive count, 0
            // for zero or a negative count.
            valueArray[7] = counterSensor.PulsesPerRound > 0 ? 1 : 0;
            // The accepted range is 0 to 16000 inclusive. For example, 16001 or -1 adds an error,
            // while the raw value is still placed in slot 8.
            if (counterSensor.PulsesPerRound > 16000
                || counterSensor.PulsesPerRound < 0)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(_pmxDevice, counterSensor, SettingType.Sensor, "PulsesPerRound", counterSensor.PulsesPerRound.ToString()) { OriginalMessage = "Min=0, Max=16000" });
            }

            valueArray[8] = counterSensor.PulsesPerRound;
            valueArray[9] = 0;
            // Negative polarity is encoded as 1 and positive as 0. DIGITALIOSLOT must index into
            // the eleven-element array, and this slot is passed as the last format argument.
            valueArray[DIGITALIOSLOT] = counterSensor.Polarity == PolarityType.Negative ? 1 : 0;

            if (counterSensor.ActiveSupplyType != ActiveSupplyType.No_active_supply
                && counterSensor.ActiveSupplyValue != 0m)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(
                        _pmxDevice,
                        counterSensor,
                        SettingType.Sensor,
                        "ActiveSupplyType",
                        counterSensor.ActiveSupplyType.ToString()));
            }

            // Inductive counter sensors are reported as not set. The flag is not cleared on the
            // sensor.
            if (counterSensor.IsInductive)
            {
                problemsDuringAssign.Add(
                  new ValueNotSetError(
                      _pmxDevice,
                      counterSensor,
                      SettingType.Sensor,
                      "IsInductive",
                      counterSensor.IsInductive.ToString()));
            }

            var scaling = counterSensor.Scaling as TwoPointScaling;
            // The engineering range is evaluated at the symmetric electrical limits -8388.608 and
            // 8388.608.
            decimal minEngineeringRange = this.CalculateYfromGivenX(scaling, -8388.608m);
            decimal maxEngineeringRange = this.CalculateYfromGivenX(scaling, 8388.608m);
            this.AdaptEngineeringRanges(
                this._pmxDevice,
                counterSensor,
                minEngineeringRange,
                maxEngineeringRange,
                problemsDuringAssign);




            //Set additional functions of sensor
            if (numberOfErrorsDuringAssign == this.GetNumberOfErrorsFromProblemList(problemsDuringAssign))
            {
                // A "?" reply adds an error, but the additional-function command below is still
                // sent.
                if (SendMessage(SETUP_COUNTER_SENSOR) == "?")
                {
                    problemsDuringAssign.Add(
                        new TypeNotSupportedError(
                            _pmxDevice, counterSensor, SettingType.Sensor, counterSensor.SensorType.ToString()));
                }

                // Only the first argument is fractional and needs the invariant culture. All other
                // slots hold whole numbers.
                var command = string.Format(
                        SETUP_ADDITIONAL_COUNTER_FUNCTION,
                        valueArray[0].ToString(NumberFormatInfo.InvariantInfo),
                        valueArray[1],
                        valueArray[2],
                        valueArray[3],
                        valueArray[4],
                        valueArray[5],
                        valueArray[6],
                        valueArray[7],
                        valueArray[8],
                        valueArray[9],
                        valueArray[DIGITALIOSLOT]);
                if (SendMessage(command) == "?")
                {
                    problemsDuringAssign.Add(
                        new TypeNotSupportedError(
                            _pmxDevice, counterSensor, SettingType.Sensor, counterSensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Validates an SSI sensor's resolution and clock frequency and, if no errors were added,
        /// sends SETUP_SSI_SENSOR and the seven-argument SSI function command. The clock frequency
        /// is never adapted: a value that is not in the supported list is an error.
        /// </summary>
        private void AssignSSISensorToSelectedConnector(
           PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            double[] valueArray = new double[7];
            // This placeholder value is always overwritten by the nearest supported frequency
            // before it is used.
            var bestFittingClockFrequency = 0;
            SsiSensor ssiSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as SsiSensor;

            var numberOfErrorsDuringAssign = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            // The accepted resolution is 6 to 32 bits inclusive.
            if (ssiSensor.ResolutionBits < 6
                || ssiSensor.ResolutionBits > 32)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(
                        _pmxDevice,
                        ssiSensor,
                        SettingType.Sensor,
                        "ResolutionBits",
                        ssiSensor.ResolutionBits.ToString()) { OriginalMessage = "Min=6, Max=32" });
            }

            // The nearest value comes from the additional values of SsiBaudRate. Any mismatch is
            // an error, so whenever the commands are sent, ClockFrequency is exactly one of those
            // listed values.
            bestFittingClockFrequency = this.GetBestFittingClockFrequency(ssiSensor.ClockFrequency);
            if (ssiSensor.ClockFrequency != bestFittingClockFrequency)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(
                        _pmxDevice,
                        ssiSensor,
                        SettingType.Sensor,
                        "ClockFrequency",
                        ssiSensor.ClockFrequency.ToString()));
            }

            var scaling = ssiSensor.Scaling as TwoPointScaling;
            // Subtraction binds tighter than <<, so this is 1 << (ResolutionBits - 1). For 12
            // bits, 1 << 11 = 2048, which gives a minimum of -2047 and a maximum of 2047. The
            // range is computed even for an out-of-range resolution, but the error added above
            // then blocks the commands.
            decimal minEngineeringRange =
                this.CalculateYfromGivenX(scaling, (1 << ssiSensor.ResolutionBits - 1) * -1 + 1);
            decimal maxEngineeringRange =
                this.CalculateYfromGivenX(scaling, (1 << ssiSensor.ResolutionBits - 1) - 1);
            this.AdaptEngineeringRanges(
                this._pmxDevice,
                ssiSensor,
                minEngineeringRange,
                maxEngineeringRange,
                problemsDuringAssign);


            //Set additional functions of sensor
            if (numberOfErrorsDuringAssign == this.GetNumberOfErrorsFromProblemList(problemsDuringAssign))
            {
                // A "?" reply adds an error but does not stop the remaining steps.
                if (SendMessage(SETUP_SSI_SENSOR) == "?")
                {
                    problemsDuringAssign.Add(
                        new TypeNotSupportedError(_pmxDevice, ssiSensor, SettingType.Sensor, ssiSensor.SensorType.ToString()));
                }

                // This check sits inside the error-count check, after the setup command was sent.
                // An error added here therefore cannot stop the additional SSI command below.
                if (ssiSensor.ActiveSupplyType != ActiveSupplyType.No_active_supply
                     && ssiSensor.ActiveSupplyValue != 0m)
                {
                    problemsDuringAssign.Add(
                        new ValueNotSetError(
                            _pmxDevice,
                            ssiSensor,
                            SettingType.Sensor,
                            "ActiveSupplyType",
                            ssiSensor.ActiveSupplyType.ToString()));
                }

                // Slot 0 is always 0 for SSI. It is still formatted with the invariant culture,
                // like the glitch slot of the other commands.
                valueArray[0] = 0;
                valueArray[1] = ssiSensor.DigitalInputType == DigitalInputType.PNP ? 0 : 1;
                valueArray[2] = ssiSensor.IsTerminationEnabled ? 1 : 0;
                valueArray[3] = 580;
                // The device receives the numeric value of the coding type enum.
                valueArray[4] = (int)ssiSensor.CodingType;
                valueArray[5] = ssiSensor.ResolutionBits;
                // Reverse lookup of the SsiBaudRate member whose additional value equals the clock
                // frequency. The check above ensures the frequency comes from that same list.
                valueArray[6] = (int)EnumConverter<SsiBaudRate>.ToEnumFromAdditionalValue(ssiSensor.ClockFrequency);
                var command = string.Format(
                        SETUP_ADDITIONAL_SSI_FUNCTION,
                        valueArray[0].ToString(NumberFormatInfo.InvariantInfo),
                        valueArray[1],
                        valueArray[2],
                        valueArray[3],
                        valueArray[4],
                        valueArray[5],
                        valueArray[6]);
                if (SendMessage(command) == "?")
                {
                    problemsDuringAssign.Add(
                        new TypeNotSupportedError(_pmxDevice, ssiSensor, SettingType.Sensor, ssiSensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Corrects the settings of a frequency sensor from the device for positions other than 2
        /// and 4, then validates it. Inductive sensors get the inductive setup command and all
        /// others the digital one, followed by the SAF command.
        /// </summary>
        private void AssignFrequencySensorToSelectedConnector(
            PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            // Runs before the error count is taken, so its warnings are part of the baseline and
            // never block the commands. It may also clear IsInductive, which changes the range
            // limits and the setup command chosen below.
            AdaptFrequencySensorSettingsToMeetRestrictionsForPosition1And3(
                pmxAnalogInConnector, problemsDuringAssign);

            double[] valueArray = new double[3];
            FrequencySensor frequencySensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as FrequencySensor;

            var numberOfErrorsDuringAssign = GetNumberOfErrorsFromProblemList(problemsDuringAssign);

            if (frequencySensor.ActiveSupplyType != ActiveSupplyType.No_active_supply
                && frequencySensor.ActiveSupplyValue != 0m)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(
                        _pmxDevice,
                        frequencySensor,
                        SettingType.Sensor,
                        "ActiveSupplyType",
                        frequencySensor.ActiveSupplyType.ToString()));
            }

            var scaling = frequencySensor.Scaling as TwoPointScaling;
            decimal minEngineeringRange;
            decimal maxEngineeringRange;
            // Both sensor kinds use a minimum input of 0.01. The maximum is 50 for inductive
            // sensors and 2000 for digital ones.
            if (frequencySensor.IsInductive)
            {
                minEngineeringRange = this.CalculateYfromGivenX(scaling, 0.01m);
                maxEngineeringRange = this.CalculateYfromGivenX(scaling, 50m);
            }
            else
            {
                minEngineeringRange = this.CalculateYfromGivenX(scaling, 0.01m);
                maxEngineeringRange = this.CalculateYfromGivenX(scaling, 2000m);
            }

            this.AdaptEngineeringRanges(
                this._pmxDevice,
                frequencySensor,
                minEngineeringRange,
                maxEngineeringRange,
                problemsDuringAssign);

            // Only positive polarity, no quadrupling and no second signal are accepted. Each other
            // setting adds an error that blocks the commands.
            if (frequencySensor.Polarity != PolarityType.Positive)
            {
                problemsDuringAssign.Add(
                    new ValueNotSetError(
                        _pmxDevice,
                        frequencySensor,
                        SettingType.Sensor,
                        "Polarity",
                        frequencySensor.Polarity.ToString()));
            }

            if (frequencySensor.IsQuadFrequencyEnabled)
            {
                problemsDuringAssign.Add(
                 new ValueNotSetError(
                     _pmxDevice,
                     frequencySensor,
                     SettingType.Sensor,
                     "QuadFrequencyEnabled",
                     frequencySensor.IsQuadFrequencyEnabled.ToString()));
            }

            if (frequencySensor.Signal2Type != Signal2Type.None)
            {
                problemsDuringAssign.Add(
                 new ValueNotSetError(
                     _pmxDevice,
                     frequencySensor,
                     SettingType.Sensor,
                     "Signal2Type",
                     frequencySensor.Signal2Type.ToString()));
            }


            //Set additional functions of sensor
            if (numberOfErrorsDuringAssign == this.GetNumberOfErrorsFromProblemList(problemsDuringAssign))
            {
                // After the position adaptation, sensors on positions other than 2 and 4 are never
                // inductive and always get the digital setup command.
                if (SendMessage(frequencySensor.IsInductive ? SETUP_INDFREQUENCY_SENSOR : SETUP_DIGFREQUENCY_SENSOR) ==
                    "?")
                {
                    problemsDuringAssign.Add(
                        new TypeNotSupportedError(
                            _pmxDevice, frequencySensor, SettingType.Sensor, frequencySensor.SensorType.ToString()));
                }

                // The glitch filter is adapted as in the PWM path, including the write-back into
                // the sensor when the nearest value differs.
                valueArray[0] = this.GetBestFittingGlitchFilter(frequencySensor.GlitchFilter);
                if (valueArray[0] != frequencySensor.GlitchFilter)
                {
                    problemsDuringAssign.Add(
                        new ValueAdaptedWarning(
                            _pmxDevice,
                            frequencySensor,
                            SettingType.Formula,
                            "GlitchFilter",
                            frequencySensor.GlitchFilter.ToString(),
                            ((int)valueArray[0]).ToString()));
                    frequencySensor.GlitchFilter = (int)valueArray[0];
                }

                // The glitch filter is sent divided by 1000, with PNP as 0 and termination as 1.
                // This is the same encoding that the position adaptation reads back.
                valueArray[0] = valueArray[0] / 1000.0;
                valueArray[1] = frequencySensor.DigitalInputType == DigitalInputType.PNP ? 0 : 1;
                valueArray[2] = frequencySensor.IsTerminationEnabled ? 1 : 0;
                var command = string.Format(
                        "SAF{0},{1},{2}",
                        valueArray[0].ToString(NumberFormatInfo.InvariantInfo),
                        valueArray[1],
                        valueArray[2]);
                if (SendMessage(command) == "?")
                {
                    problemsDuringAssign.Add(
                        new TypeNotSupportedError(
                            _pmxDevice, frequencySensor, SettingType.Sensor, frequencySensor.SensorType.ToString()));
                }
            }
        }

        /// <summary>
        /// Correct glitch filter, digital input type and termination to reflect the real sensor input on transducer.
        /// Continuing setting up the sensor after correction may cause faulty setting.
        /// </summary>
        /// <param name="pmxAnalogInConnector">
        /// Memory object of the selected connector
        /// </param>
        /// <param name="problemsDuringAssign">List of unsolved problems to commit during sensor assignment</param>
        private void AdaptFrequencySensorSettingsToMeetRestrictionsForPosition1And3(
            PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            // Positions 2 and 4 are left as they are. Every other position is brought into line
            // with the values read from the device.
            if (pmxAnalogInConnector.Position == 2 || pmxAnalogInConnector.Position == 4)
            {
                return;
            }

            // Here the channel is cast to PmxAnalogInChannel. If the sensor is not a
            // FrequencySensor, nothing is adapted.
            var frequencySensor =
                ((pmxAnalogInConnector.Channels[0] as PmxAnalogInChannel).Sensor as FrequencySensor);
            if (frequencySensor == null)
            {
                return;
            }

            // Inductive mode is switched off on these positions, with a warning that records the
            // change.
            if (frequencySensor.IsInductive)
            {
                problemsDuringAssign.Add(
                   new ValueAdaptedWarning(
                       _pmxDevice,
                       frequencySensor,
                       SettingType.Formula,
                       "IsInductive",
                       frequencySensor.IsInductive.ToString(),
                       false.ToString()));
                frequencySensor.IsInductive = false;
            }

            var returnValueList = new List<double>();
            // Reads three values from the device in the encoding that SAF writes: the glitch
            // filter divided by 1000, the input type code (0 for PNP, 1 for NPN) and the
            // termination flag.
            returnValueList = GetParameterList(
                SENSOR_ADDITIONAL_FUNCTION_QUERY, 3, 0);
            // The device value is scaled back by 1000. For example, a reported 0.05 becomes 50, so
            // a sensor set to 100 gets a warning from 100 to 50 and is set to 50.
            if (frequencySensor.GlitchFilter != returnValueList[0] * 1000)
            {
                problemsDuringAssign.Add(
                    new ValueAdaptedWarning(
                        _pmxDevice,
                        frequencySensor,
                        SettingType.Formula,
                        "GlitchFilter",
                        frequencySensor.GlitchFilter.ToString(),
                        ((int)(returnValueList[0] * 1000)).ToString()));
                frequencySensor.GlitchFilter = (int)(returnValueList[0] * 1000);
            }

            // A device code of 1 means NPN, so a PNP sensor is switched to NPN.
            if (frequencySensor.DigitalInputType == DigitalInputType.PNP && returnValueList[1] == 1)
            {
                problemsDuringAssign.Add(
                    new ValueAdaptedWarning(
                        _pmxDevice,
                        frequencySensor,
                        SettingType.Formula,
                        "DigitalInputType",
                        frequencySensor.DigitalInputType.ToString(),
                        DigitalInputType.NPN.ToString()));
                frequencySensor.DigitalInputType = DigitalInputType.NPN;
            }
            // A device code of 0 means PNP. Any code other than 0 or 1 leaves the input type
            // unchanged.
            if (frequencySensor.DigitalInputType == DigitalInputType.NPN && returnValueList[1] == 0)
            {
                problemsDuringAssign.Add(
                    new ValueAdaptedWarning(
                        _pmxDevice,
                        frequencySensor,
                        SettingType.Sensor,
                        "DigitalInputType",
                        frequencySensor.DigitalInputType.ToString(),
                        DigitalInputType.PNP.ToString()));
                frequencySensor.DigitalInputType = DigitalInputType.PNP;
            }

            // Termination follows the device flag in both directions. A flag other than 0 or 1
            // changes nothing.
            if (frequencySensor.IsTerminationEnabled && returnValueList[2] == 0)
            {
                problemsDuringAssign.Add(
                    new ValueAdaptedWarning(
                        _pmxDevice,
                        frequencySensor,
                        SettingType.Sensor,
                        "IsTerminationEnabled",
                        frequencySensor.IsTerminationEnabled.ToString(),
                        false.ToString()));
                frequencySensor.IsTerminationEnabled = false;
            }

            if (!frequencySensor.IsTerminationEnabled && returnValueList[2] == 1)
            {
                problemsDuringAssign.Add(
                    new ValueAdaptedWarning(
                        _pmxDevice,
                        frequencySensor,
                        SettingType.Sensor,
                        "IsTerminationEnabled",
                        frequencySensor.IsTerminationEnabled.ToString(),
                        true.ToString()));
                frequencySensor.IsTerminationEnabled = true;
            }
        }

        /// <summary>
        /// Picks the smallest sensitivity that covers the scaling's MaxElectricalRange and returns
        /// the engineering range at plus and minus that sensitivity through the out parameters. For
        /// example, a maximum electrical range of 2.5 gives _4mVV, and the range is the scaling
        /// evaluated at -4 and 4.
        /// </summary>
        private TransducerSensitivity GetBridgeSensitivityAndUpdateRanges(
            PmxAnalogInConnector pmxAnaogInConnector,
            List<Problem> problemsDuringAssign,
            BridgeSensor tempSensor,
            out decimal calculatedMinEngineeringRange,
            out decimal calculatedMaxEngineeringRange)
        {
            var scaling = tempSensor.Scaling as TwoPointScaling;
            decimal maxElectricalRange = ((IScalingCalculation)scaling).MaxElectricalRange;
            TransducerSensitivity transducerSensitivity = this.GetBestFittingTransducerSensitivity(maxElectricalRange);
            decimal calculatedSensitivity = this.ConvertTransducerSensitivityToValue(transducerSensitivity);

            calculatedMinEngineeringRange = this.CalculateYfromGivenX(
                scaling, -calculatedSensitivity);
            calculatedMaxEngineeringRange = this.CalculateYfromGivenX(
                scaling, calculatedSensitivity);

            return transducerSensitivity;
        }

        /// <summary>
        /// Uses the absolute value with inclusive limits of 4 and 100. For example, -50 gives
        /// _100mVV, and 150 gives _1000mVV. Anything above 1000 still gives _1000mVV.
        /// </summary>
        private TransducerSensitivity GetBestFittingTransducerSensitivity(decimal electricalRange)
        {
            if (Math.Abs(electricalRange) <= 40m / 10)
            {
                return TransducerSensitivity._4mVV;
            }

            if (Math.Abs(electricalRange) <= 1000m / 10)
            {
                return TransducerSensitivity._100mVV;
            }

            return TransducerSensitivity._1000mVV;
        }

        /// <summary>
        /// Returns the supported rate with the smallest absolute difference. OrderBy is stable, so
        /// a tie keeps the earlier list entry. An empty list makes First throw.
        /// </summary>
        private decimal GetBestFittingSampleRate(decimal demandedSampleRate)
        {
            return
                this.GetSupportedSampleRates().OrderBy(item => Math.Abs(demandedSampleRate - item)).First();
        }

        /// <summary>
        /// Uses the same nearest-value rule over the SsiBaudRate additional values. The cast
        /// requires the returned object to actually be a List&lt;int&gt;.
        /// </summary>
        private int GetBestFittingClockFrequency(int demandedClockFrequency)
        {
            return ((List<int>)EnumConverter<SsiBaudRate>.GetAdditionalValues()).OrderBy(
                item => Math.Abs(demandedClockFrequency - item)).First();
        }

        /// <summary>
        /// Any unlisted value falls back to 1000, the largest sensitivity.
        /// </summary>
        private decimal ConvertTransducerSensitivityToValue(TransducerSensitivity sensitivity)
        {
            switch (sensitivity)
            {
                case TransducerSensitivity._4mVV:
                    return 4m;
                case TransducerSensitivity._100mVV:
                    return 100m;
                case TransducerSensitivity._1000mVV:
                    return 1000m;
                default:
                    return 1000m;
            }
        }
        /// <summary>
        /// Returns the supported filter frequency nearest to demandedFilter.Frequency. A tie keeps
        /// the earlier entry, and an empty list makes First throw.
        /// </summary>
        private decimal GetBestFittingFilterFrequencyOfSelectedConnector(Filter demandedFilter)
        {
            return
                this.GetSupportedFilterFrequenciesOfSelectedConnector(demandedFilter).OrderBy(
                    item => Math.Abs(demandedFilter.Frequency - item)).First();
        }

        #endregion
    }
}

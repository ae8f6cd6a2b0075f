#region

using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Enums;
using Seldavik.Api.Pmx.Signals;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    /// <summary>
    /// Transfer of connectors and signals, and the checks shared by the sensor transfers.
    /// </summary>
    internal partial class CommunicationManager
    {
        #region consts

        /// <summary>
        /// Glitch filter values (in the unit of the sensor property) the digital inputs support.
        /// </summary>
        private static readonly int[] GLITCHFILTERS = { 0, 1, 10, 100, 1000 };

        #endregion

        #region DAQ buffers

        private readonly double[] _tempTimeStamps = new double[MEASVALBUFFERSIZE];
        private readonly double[] _tempMeasVals = new double[MEASVALBUFFERSIZE];
        private readonly MeasurementValueState[] _tempStatus = new MeasurementValueState[MEASVALBUFFERSIZE];

        /// <summary>
        /// Start of the NTP era, from which the time channel of the device counts.
        /// </summary>
        private static readonly DateTime NTP_ERA_START = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Seconds from the start of the NTP era to the NtpStartDate of the device, from which the
        /// time stamps of the API count.
        /// </summary>
        private readonly uint _secondsFrom1970ToNTPStartDate;

        /// <summary>
        /// Hands the values of a DAQ line set to the signal; each pin of a digital group signal gets
        /// its bit of the connector value.
        /// </summary>
        private void SetMeasurementValuesOfSignal(Signal signal, int numberOfValues)
        {
            DigitalCompressedGroupSignal group = signal as DigitalCompressedGroupSignal;
            if (group == null)
            {
                signal.SetMeasurementValues(_tempTimeStamps, _tempMeasVals, _tempStatus, numberOfValues);
                return;
            }
            double[] pinValues = new double[numberOfValues];
            foreach (DigitalCompressedSignal pin in group.DigitalCompressedSignals)
            {
                for (int index = 0; index < numberOfValues; index++)
                    pinValues[index] = ((int)_tempMeasVals[index] & pin.MaskedBitValue) != 0 ? 1.0 : 0.0;
                pin.SetMeasurementValues(_tempTimeStamps, pinValues, _tempStatus, numberOfValues);
            }
        }

        #endregion

        #region Assign connectors and signals

        private void AssignAnalogInConnector(PmxAnalogInConnector connector, List<Problem> problemsDuringAssign)
        {
            SelectSlot(connector.Slot);
            SelectConnectorOfSelectedSlot(connector.Position);
            AssignSignalNameToSelectedConnectorChannelAndSignal(connector, problemsDuringAssign);
            AssignSensorToSelectedConnector(connector, problemsDuringAssign);
            AssignEngineeringUnitToSelectedConnector(connector, problemsDuringAssign);
            AssignFilterToSelectedAnalogInConnector(connector, problemsDuringAssign);
            AssignZeroToSelectedConnector(connector, problemsDuringAssign);
            AssignAutoCalibrationModeToSelectedChannel((PmxAnalogInChannel)connector.Channels[0], problemsDuringAssign);
        }

        private void AssignVirtualConnector(PmxVirtualConnector connector, List<Problem> problemsDuringAssign)
        {
            SelectSlot(connector.Slot);
            SelectConnectorOfSelectedSlot(connector.Position);
            AssignSignalNameToSelectedConnectorChannelAndSignal(connector, problemsDuringAssign);
            AssignEngineeringUnitToSelectedConnector((IUnit)connector.Channels[0], ((IUnit)connector.Channels[0]).Unit, problemsDuringAssign);
        }

        private void AssignDigitalConnector(PmxDigitalConnector connector, List<Problem> problemsDuringAssign)
        {
            SelectSlot(connector.Slot);
            SelectConnectorOfSelectedSlot(connector.Position);
            AssignEngineeringUnitToSelectedConnector((IUnit)connector.Channels[0], ((IUnit)connector.Channels[0]).Unit, problemsDuringAssign);
            AssignDigitalSignal((PmxDigitalSignal)connector.Channels[0].Signals[0], problemsDuringAssign);
        }

        private void AssignAnalogOutConnector(PmxAnalogOutConnector connector, List<Problem> problemsDuringAssign)
        {
            SelectSlot(connector.Slot);
            SelectConnectorOfSelectedSlot(connector.Position);
            AssignSignalNameToSelectedConnectorChannelAndSignal(connector, problemsDuringAssign);
            AssignEngineeringUnitToSelectedConnector((IUnit)connector.Channels[0], ((IUnit)connector.Channels[0]).Unit, problemsDuringAssign);
        }

        private void AssignAnalogInSignal(PmxAnalogInSignal signal, List<Problem> problemsDuringAssign)
        {
            PmxAnalogInConnector connector = (PmxAnalogInConnector)_pmxDevice.FindConnector(signal);
            SelectSlot(signal.Slot);
            SelectConnectorOfSelectedSlot(signal.Position);
            AssignSignalNameToSelectedConnectorChannelAndSignal(connector, problemsDuringAssign);
            AssignFilterToSelectedAnalogInConnector(connector, problemsDuringAssign);
        }

        private void AssignVirtualSignal(PmxVirtualSignal signal, List<Problem> problemsDuringAssign)
        {
            SelectSlot(signal.Slot);
            SelectConnectorOfSelectedSlot(signal.Position);
            AssignSignalNameToSelectedConnectorChannelAndSignal(_pmxDevice.FindConnector(signal), problemsDuringAssign);
        }

        /// <summary>
        /// The pins of a digital IO card carry fixed names; another name is adapted back.
        /// </summary>
        private void AssignDigitalSignal(PmxDigitalSignal signal, List<Problem> problemsDuringAssign)
        {
            string name = GenerateDigitalChannelName(signal.Position, signal.Pin);
            if (signal.Name != name)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, signal, SettingType.Signal, "Name", signal.Name, name));
                signal.Name = name;
            }
        }

        private void AssignAnalogOutSignal(PmxAnalogOutSignal signal, List<Problem> problemsDuringAssign)
        {
            SelectSlot(signal.Slot);
            SelectConnectorOfSelectedSlot(signal.Position);
            AssignSignalNameToSelectedConnectorChannelAndSignal(_pmxDevice.FindConnector(signal), problemsDuringAssign);
        }

        #endregion

        #region Assign helpers

        /// <summary>
        /// Counts the errors (not the warnings) of the list.
        /// </summary>
        private int GetNumberOfErrorsFromProblemList(List<Problem> problems)
        {
            return problems.Count(problem => problem is Error);
        }

        /// <summary>
        /// Narrows the engineering range of the sensor to what the input supports (min..max of
        /// the two limits) and sets the hardware range to those limits.
        /// </summary>
        private void AdaptEngineeringRanges(Device device, Sensor sensor, decimal minSupported, decimal maxSupported, List<Problem> problemsDuringAssign)
        {
            decimal lower = Math.Min(minSupported, maxSupported);
            decimal upper = Math.Max(minSupported, maxSupported);
            Scaling scaling = sensor.Scaling;
            if (scaling.MinEngineeringRange < lower || scaling.MinEngineeringRange > upper)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(device, sensor, SettingType.Scaling, "MinEngineeringRange", scaling.MinEngineeringRange.ToString(), lower.ToString()));
                scaling.MinEngineeringRange = lower;
            }
            if (scaling.MaxEngineeringRange > upper || scaling.MaxEngineeringRange < lower)
            {
                problemsDuringAssign.Add(new ValueAdaptedWarning(device, sensor, SettingType.Scaling, "MaxEngineeringRange", scaling.MaxEngineeringRange.ToString(), upper.ToString()));
                scaling.MaxEngineeringRange = upper;
            }
            AdaptHardwareEngineeringRange(device, sensor, lower, upper, problemsDuringAssign);
        }

        /// <summary>
        /// Sets the hardware range of the sensor to the range of the input.
        /// </summary>
        private void AdaptHardwareEngineeringRange(Device device, Sensor sensor, decimal minSupported, decimal maxSupported, List<Problem> problemsDuringAssign)
        {
            sensor.Scaling.MinHardwareEngineeringRange = Math.Min(minSupported, maxSupported);
            sensor.Scaling.MaxHardwareEngineeringRange = Math.Max(minSupported, maxSupported);
        }

        /// <summary>
        /// Nearest supported glitch filter; on a tie the smaller one.
        /// </summary>
        private double GetBestFittingGlitchFilter(int demandedGlitchFilter)
        {
            return GLITCHFILTERS.OrderBy(item => Math.Abs(demandedGlitchFilter - item)).First();
        }

        /// <summary>
        /// The device takes a two-point scaling only. A zero/span scaling is turned into one
        /// (reported as adapted); any other scaling is not supported.
        /// </summary>
        private bool TransformScalingToTwoPointScaling(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            Sensor sensor = ((AnalogInChannel)pmxAnalogInConnector.Channels[0]).Sensor;
            if (sensor.Scaling is TwoPointScaling)
                return true;

            ZeroSpanScaling zeroSpan = sensor.Scaling as ZeroSpanScaling;
            if (zeroSpan == null)
            {
                problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, sensor, SettingType.Scaling, sensor.Scaling == null ? string.Empty : sensor.Scaling.ScalingType.ToString()));
                return false;
            }

            decimal electricalP2 = zeroSpan.MaxElectricalRange != 0 ? zeroSpan.MaxElectricalRange : 1m;
            TwoPointScaling twoPoint = new TwoPointScaling(0m, electricalP2, zeroSpan.EngineeringUnit, zeroSpan.CalculateEngineeringValue(0m), zeroSpan.CalculateEngineeringValue(electricalP2),
                zeroSpan.MinEngineeringRange, zeroSpan.MaxEngineeringRange, zeroSpan.IsEngineeringRangeRms);
            problemsDuringAssign.Add(new ValueAdaptedWarning(_pmxDevice, sensor, SettingType.Scaling, "ScalingType", zeroSpan.ScalingType.ToString(), twoPoint.ScalingType.ToString()));
            sensor.Scaling = twoPoint;
            return true;
        }

        /// <summary>
        /// The digital inputs at positions 1 and 3 use the input stage of positions 2 and 4, so a
        /// digital sensor set on position 2 or 4 passes glitch filter, input type and termination on
        /// to the digital sensor of the position before it.
        /// </summary>
        private void UnifySensorSettingsOfDependentChannels(PmxAnalogInConnector pmxAnalogInConnector)
        {
            if (pmxAnalogInConnector.Position != 2 && pmxAnalogInConnector.Position != 4)
                return;
            FrequencySensor source = ((AnalogInChannel)pmxAnalogInConnector.Channels[0]).Sensor as FrequencySensor;
            PmxAnalogInConnector dependent = _pmxDevice.Connectors.OfType<PmxAnalogInConnector>()
                .FirstOrDefault(c => c.Slot == pmxAnalogInConnector.Slot && c.Position == pmxAnalogInConnector.Position - 1);
            FrequencySensor target = dependent == null ? null : ((AnalogInChannel)dependent.Channels[0]).Sensor as FrequencySensor;
            if (source == null || target == null)
                return;
            target.GlitchFilter = source.GlitchFilter;
            target.DigitalInputType = source.DigitalInputType;
            target.IsTerminationEnabled = source.IsTerminationEnabled;
        }

        /// <summary>
        /// Writes the two scaling points; the electrical points of frequency and counter inputs go
        /// to the device in thousandths.
        /// </summary>
        private void AssignScalingToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            Sensor sensor = ((AnalogInChannel)pmxAnalogInConnector.Channels[0]).Sensor;
            TwoPointScaling scaling = (TwoPointScaling)sensor.Scaling;
            decimal factor = (sensor.SensorType == SensorType.Frequency || sensor.SensorType == SensorType.Counter) ? 1000m : 1m;
            if (SendMessage(string.Format(NumberFormatInfo.InvariantInfo, SET_SCALING_POINT, 1, scaling.ElectricalP1 * factor, scaling.EngineeringP1)) == "?"
                || SendMessage(string.Format(NumberFormatInfo.InvariantInfo, SET_SCALING_POINT, 2, scaling.ElectricalP2 * factor, scaling.EngineeringP2)) == "?")
            {
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, sensor, SettingType.Scaling, "Scaling", scaling.ScalingType.ToString()));
            }
        }

        /// <summary>
        /// Chooses a Bessel filter at a quarter of the sample rate (snapped later to a supported
        /// frequency).
        /// </summary>
        private void ApplyAutoFilter(AnalogInSignal signal, List<Problem> problemsDuringAssign)
        {
            if (!(signal.SelectedFilter is BesselFilter))
                signal.SelectedFilter = new BesselFilter();
            signal.SelectedFilter.Frequency = signal.SampleRate / 4;
        }

        /// <summary>
        /// Same checks as the full bridge, with 3-wire wiring; the sensitivity code is appended.
        /// </summary>
        private void AssignHalfBridgeSensorToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            BridgeSensor bridgeSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor as BridgeSensor;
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

            decimal minEngineeringValue;
            decimal maxEngineeringValue;
            TransducerSensitivity transducerSensitivity = GetBridgeSensitivityAndUpdateRanges(pmxAnalogInConnector, problemsDuringAssign, bridgeSensor, out minEngineeringValue, out maxEngineeringValue);
            AdaptEngineeringRanges(_pmxDevice, bridgeSensor, minEngineeringValue, maxEngineeringValue, problemsDuringAssign);

            if (beginErrors == GetNumberOfErrorsFromProblemList(problemsDuringAssign)
                && SendMessage(SETUP_HALFBRIDGE_SENSOR + ((int)transducerSensitivity).ToString()) == "?")
            {
                problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, bridgeSensor, SettingType.Write, bridgeSensor.SensorType.ToString()));
            }
        }

        /// <summary>
        /// An LVDT runs on the inductive full bridge input; its range comes from X = -1000..1000.
        /// </summary>
        private void AssignLvdtSensorToSelectedConnector(PmxAnalogInConnector pmxAnalogInConnector, List<Problem> problemsDuringAssign)
        {
            Sensor lvdtSensor = (pmxAnalogInConnector.Channels[0] as AnalogInChannel).Sensor;
            int beginErrors = GetNumberOfErrorsFromProblemList(problemsDuringAssign);
            TwoPointScaling scaling = lvdtSensor.Scaling as TwoPointScaling;
            AdaptEngineeringRanges(_pmxDevice, lvdtSensor, CalculateYfromGivenX(scaling, -1000M), CalculateYfromGivenX(scaling, 1000M), problemsDuringAssign);

            if (beginErrors == GetNumberOfErrorsFromProblemList(problemsDuringAssign)
                && SendMessage(SETUP_INDFULLBRIDGE_SENSOR) == "?")
            {
                problemsDuringAssign.Add(new TypeNotSupportedError(_pmxDevice, lvdtSensor, SettingType.Write, lvdtSensor.SensorType.ToString()));
            }
        }

        #endregion
    }
}

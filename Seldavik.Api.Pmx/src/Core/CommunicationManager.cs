/*
 * Queries the currently selected connector of a measurement device over a text message channel,
 * and turns the comma-separated replies into sensor, name and acquisition-mode objects. It also
 * dispatches assignment requests to type-specific Assign methods.
 * GetAnalogInSensorOfSelectedConnector sends its queries in a fixed order: adaptation first, then
 * the additional-function list for some sub types, then both scaling points. The adaptation reply
 * decides which sensor class is built and how its engineering range is derived. Problems found
 * along the way are added to a caller-owned list, and _pmxDevice is passed into each one; nothing
 * is thrown for them.
 */
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Logging;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Enums;
using Seldavik.Api.Pmx.Signals;
using Seldavik.Api.SensorDB;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.Utils;
using System;
using System.Collections.Generic;

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager : IDisposable
    {
        #region consts
        /// <summary>
        /// Index into the additional-function parameter list whose value sets a counter sensor's
        /// polarity: 0 gives ActiveHigh and any other value gives ActiveLow.
        /// </summary>
        const int DIGITALIOSLOT = 10;

        #endregion

        /// <summary>
        /// Device reference passed into every Problem created here, so that each reported error
        /// names the device it came from.
        /// </summary>
        private PmxDevice _pmxDevice;

        #region SensorInformation
        /// <summary>
        /// Query strings sent through SendMessage; each reply is split on commas and read by field
        /// position.
        /// </summary>
        private const string SENSOR_ADAPTATION_QUERY = "SAD?";
        private const string SENSOR_ADDITIONAL_FUNCTION_QUERY = "SAF?";
        /// <summary>
        /// The two scaling-point replies are read at fields 1 (electrical value) and 2 (engineering
        /// value); field 0 is ignored, so each reply needs at least three fields or the indexing
        /// throws.
        /// </summary>
        private const string SCALING_POINT1_QUERY = "CAP?1";
        private const string SCALING_POINT2_QUERY = "CAP?2";

        /// <summary>
        /// Builds a Sensor for the selected connector from the adaptation reply
        /// "sensorTyp,subTyp,appl". The result is null when that reply has fewer than two fields,
        /// because the scaling block is skipped and no sensor is created. Example: the reply
        /// "13,351,778" gives sensorTyp 13, subTyp 351 and appl 778. That produces a half-bridge
        /// sensor with 2.5 V excitation, whose range comes from electrical limits -4 and 4.
        /// </summary>
        internal Sensor GetAnalogInSensorOfSelectedConnector()
        {
            Sensor sensor = null;
            try
            {
                string[] parameter;
                int sensorTyp = 0;
                int subTyp = 0;
                int appl = 0;
                // Starts empty and is only filled for sub types 520, 525, 527 and 580; those are
                // the only branches that read paramList below.
                List<double> paramList = new List<double>();

                //Sensoradaption
                //Return: connectortype,subtyp,appl
                parameter = SendMessage(SENSOR_ADAPTATION_QUERY).Split(',');
                // Fields are read from the end backwards so that each index is checked against the
                // length first. Split always returns at least one element, so field 0 is always
                // parsed.
                if (parameter.Length > 2)
                    appl = Int32.Parse(parameter[2]);
                if (parameter.Length > 1)
                    subTyp = Int32.Parse(parameter[1]);
                if (parameter.Length > 0)
                    sensorTyp = Int32.Parse(parameter[0]);
                // The digital sub types need the extra parameter list before the sensor is built.
                // Fetching it here keeps the query order fixed: adaptation first, then additional
                // function, then the scaling points.
                switch (subTyp)
                {
                    case 520:
                    case 525:
                    case 527:
                    case 580:
                        // The branches below read indexes 0 to 10 of this list, so for those sub
                        // types the reply must yield that many values or indexing throws.
                        paramList = GetParameterList(SENSOR_ADDITIONAL_FUNCTION_QUERY, 11, 0);
                        break;
                }

                // A sub type is required to choose a sensor class, so without a second field no
                // scaling queries are sent and null is returned.
                if (parameter.Length > 1)
                {
                    TwoPointScaling scaling = (TwoPointScaling)ScalingFactory.CreateScaling(ScalingType.TwoPointScaling);
                    string[] scalingPoint = SendMessage(SCALING_POINT1_QUERY).Split(',');
                    // Invariant culture means a dot is always the decimal separator, whatever the
                    // host's regional settings. NumberStyles.Float also accepts exponent notation
                    // such as "1E-3".
                    scaling.ElectricalP1 = decimal.Parse(scalingPoint[1], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
                    scaling.EngineeringP1 = decimal.Parse(scalingPoint[2], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
                    scalingPoint = SendMessage(SCALING_POINT2_QUERY).Split(',');
                    scaling.ElectricalP2 = decimal.Parse(scalingPoint[1], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
                    scaling.EngineeringP2 = decimal.Parse(scalingPoint[2], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
                    // The unit is queried after both scaling points, so it costs one more round
                    // trip on every path that creates a sensor.
                    scaling.EngineeringUnit = GetEngineeringUnitOfSelectedConnector();

                    // Each branch creates the sensor class for its sub type, fixes the electrical
                    // limits, and sets the engineering range by passing those limits through
                    // CalculateYfromGivenX with the scaling just read.
                    switch (subTyp)
                    {
                        case 426:
                            VoltageSensor voltageSensor = (VoltageSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.VoltageSensor);
                            voltageSensor.ActiveSupplyType = ActiveSupplyType.no;

                            voltageSensor.ActiveSupplyValue = 0.0m;

                            // The Scaling property is assigned before the range is set, so the two
                            // lines below change the same scaling object that the voltage sensor
                            // holds.
                            voltageSensor.Scaling = scaling;
                            voltageSensor.Scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -10.0m);
                            voltageSensor.Scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 10.0m);

                            voltageSensor.CurrentType = CurrentType.no;

                            sensor = voltageSensor;
                            break;

                        case 427:
                            CurrentSensor currentSensor = (CurrentSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.CurrentSensor);
                            // Electrical limits -20 and 20 are mapped here, while sub type 435
                            // below uses 4 and 20; the two current branches differ only in these
                            // limits.
                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -20.0m);
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 20.0m);


                            currentSensor.Scaling = scaling;
                            currentSensor.ActiveSupplyType = ActiveSupplyType.no;
                            currentSensor.ActiveSupplyValue = 0.0m;
                            currentSensor.CurrentType = CurrentType.no;

                            sensor = currentSensor;
                            break;

                        case 435:
                            CurrentSensor currentSensor2 = (CurrentSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.CurrentSensor);
                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, 4.0m);
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 20.0m);

                            currentSensor2.Scaling = scaling;
                            currentSensor2.ActiveSupplyType = ActiveSupplyType.no;
                            currentSensor2.ActiveSupplyValue = 0.0m;

                            currentSensor2.CurrentType = CurrentType.no;

                            sensor = currentSensor2;
                            break;

                        case 351:
                            BridgeSensor bridgeSensorMV = (BridgeSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.BridgeSensor);
                            bridgeSensorMV.BridgeType = BridgeType.HalfBridge;
                            bridgeSensorMV.Wiring = BridgeSensorWiring._4_Wire;
                            bridgeSensorMV.CarrierFrequencyValue = 4800.0m;
                            bridgeSensorMV.CarrierFrequencyType = CarrierFrequencyType.none;
                            bridgeSensorMV.IsInductive = false;
                            bridgeSensorMV.Impedance = 350m;
                            bridgeSensorMV.PreferredExcitationVoltage = 0m;

                            // Sensor type 13 pins the preferred, minimum and maximum excitation
                            // all to 2.5. For other sensor types only the preferred value is set,
                            // to 0, and min and max keep the factory defaults.
                            if (sensorTyp == 13)
                            {
                                bridgeSensorMV.PreferredExcitationVoltage = 2.5m;
                                bridgeSensorMV.MinExcitationVoltage = 2.5m;
                                bridgeSensorMV.MaxExcitationVoltage = 2.5m;
                            }

                            // The application code chooses the electrical span: 778 gives ±4, 774
                            // gives ±100 and 776 gives ±1000. Any other code skips the scaling and
                            // sets the engineering range to ±100 directly, so the result does not
                            // depend on the scaling points.
                            switch (appl)
                            {
                                case 778:
                                    scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -4.0m);
                                    scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 4.0m);
                                    break;
                                case 774:
                                    scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -100.0m);
                                    scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 100.0m);
                                    break;
                                case 776:
                                    scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -1000.0m);
                                    scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 1000.0m);
                                    break;
                                default:
                                    scaling.MaxEngineeringRange = 100m;
                                    scaling.MinEngineeringRange = -100m;
                                    break;
                            }

                            bridgeSensorMV.Scaling = scaling;
                            sensor = bridgeSensorMV;
                            break;

                        case 357:
                            // Same as sub type 351 except that IsInductive is true, and the range
                            // is always taken from ±1000 regardless of appl.
                            BridgeSensor bridgeSensorMFV = (BridgeSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.BridgeSensor);
                            bridgeSensorMFV.BridgeType = BridgeType.HalfBridge;
                            bridgeSensorMFV.Wiring = BridgeSensorWiring._4_Wire;
                            bridgeSensorMFV.CarrierFrequencyValue = 4800.0m;
                            bridgeSensorMFV.CarrierFrequencyType = CarrierFrequencyType.none;
                            bridgeSensorMFV.IsInductive = true;
                            bridgeSensorMFV.Impedance = 350m;
                            bridgeSensorMFV.PreferredExcitationVoltage = 0m;
                            if (sensorTyp == 13)
                            {
                                bridgeSensorMFV.PreferredExcitationVoltage = 2.5m;
                                bridgeSensorMFV.MinExcitationVoltage = 2.5m;
                                bridgeSensorMFV.MaxExcitationVoltage = 2.5m;
                            }
                            
                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -1000.0m);
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 1000.0m);
                            bridgeSensorMFV.Scaling = scaling;
                            sensor = bridgeSensorMFV;
                            break;

                        case 350:
                            // Full-bridge, 6-wire counterpart of sub type 351, with the same
                            // sensorTyp 13 excitation rule and the same appl-based range table.
                            BridgeSensor bridgeSensorMVP = (BridgeSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.BridgeSensor);
                            bridgeSensorMVP.BridgeType = BridgeType.FullBridge;
                            bridgeSensorMVP.Wiring = BridgeSensorWiring._6_Wire;
                            bridgeSensorMVP.CarrierFrequencyValue = 4800m;
                            bridgeSensorMVP.CarrierFrequencyType = CarrierFrequencyType.none;
                            bridgeSensorMVP.IsInductive = false;
                            bridgeSensorMVP.Impedance = 350m;
                            bridgeSensorMVP.PreferredExcitationVoltage = 0m;
                            if (sensorTyp == 13)
                            {
                                bridgeSensorMVP.PreferredExcitationVoltage = 2.5m;
                                bridgeSensorMVP.MinExcitationVoltage = 2.5m;
                                bridgeSensorMVP.MaxExcitationVoltage = 2.5m;
                            }
                            switch (appl)
                            {
                                case 778:
                                    scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -4.0m);
                                    scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 4.0m);
                                    break;
                                case 774:
                                    scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -100.0m);
                                    scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 100.0m);
                                    break;
                                case 776:
                                    scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -1000.0m);
                                    scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 1000.0m);
                                    break;
                                default:
                                    scaling.MaxEngineeringRange = 100m;
                                    scaling.MinEngineeringRange = -100m;
                                    break;
                            }
                            bridgeSensorMVP.Scaling = scaling;
                            sensor = bridgeSensorMVP;
                            break;

                        case 356:
                            // Full-bridge, inductive counterpart of sub type 357; appl is ignored
                            // and the range always comes from ±1000.
                            BridgeSensor bridgeSensorMVFP = (BridgeSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.BridgeSensor);
                            bridgeSensorMVFP.BridgeType = BridgeType.FullBridge;
                            bridgeSensorMVFP.Wiring = BridgeSensorWiring._6_Wire;
                            bridgeSensorMVFP.CarrierFrequencyValue = 4800m;
                            bridgeSensorMVFP.CarrierFrequencyType = CarrierFrequencyType.none;
                            bridgeSensorMVFP.IsInductive = true;
                            bridgeSensorMVFP.Impedance = 350m;
                            bridgeSensorMVFP.PreferredExcitationVoltage = 0m;
                            if (sensorTyp == 13)
                            {
                                bridgeSensorMVFP.PreferredExcitationVoltage = 2.5m;
                                bridgeSensorMVFP.MinExcitationVoltage = 2.5m;
                                bridgeSensorMVFP.MaxExcitationVoltage = 2.5m;
                            }
                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -1000.0m);
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 1000.0m);

                            bridgeSensorMVFP.Scaling = scaling;
                            sensor = bridgeSensorMVFP;
                            break;

                        case 380:
                            // The thermocouple is built through the base Sensor type, so only the
                            // scaling is set on it here.
                            sensor = SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.Thermocouple);
                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -1000.0m);
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 1000.0m);
                            sensor.Scaling = scaling;
                            break;

                        case 385:
                            // Excitation, wiring and nominal resistance are fixed values and are
                            // not read from the device.
                            PotentiometerSensor potentiometerSensor = (PotentiometerSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.PotentiometerSensor);
                            potentiometerSensor.PreferredExcitationVoltage = 2.5m;
                            potentiometerSensor.Wiring = PotentiometerSensorWiring._6_Wire;
                            potentiometerSensor.NominalResistance = 1000m;

                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -1000.0m);
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 1000.0m);

                            potentiometerSensor.Scaling = scaling;
                            sensor = potentiometerSensor;
                            break;

                        case 520:
                            // Both electrical points are divided by 1000 before any range is
                            // computed, so the ranges below use the reduced points. For example, a
                            // reported ElectricalP1 of 2000 becomes 2.
                            scaling.ElectricalP1 /= 1000;
                            scaling.ElectricalP2 /= 1000;
                            FrequencySensor frequencySensor = (FrequencySensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.FrequencySensor);
                            // Sensor type 23 maps electrical limits 0.01 to 2000 and type 24 maps
                            // 0.01 to 50. For any other sensor type IsInductive and the range keep
                            // their factory values.
                            switch (sensorTyp)
                            {
                                case 23:
                                    frequencySensor.IsInductive = false;
                                    scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, 0.01m);
                                    scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 2000m);
                                    break;
                                case 24:
                                    frequencySensor.IsInductive = true;
                                    scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, 0.01m);
                                    scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 50m);
                                    break;
                            }
                            // The first parameter is multiplied by 1000 and truncated to an int;
                            // for example 0.005 becomes 5.
                            frequencySensor.GlitchFilter = (int)(paramList[0] * 1000);
                            // Parameter 1 set to 0 selects ActiveLow and any other value selects
                            // ActiveHigh. Parameter 2 enables termination only when it equals
                            // exactly 1.
                            frequencySensor.DigitalInputType = (int)paramList[1] == 0 ? Seldavik.Api.SensorDB.Enums.DigitalInputType.ActiveLow : Seldavik.Api.SensorDB.Enums.DigitalInputType.ActiveHigh;
                            frequencySensor.IsTerminationEnabled = (int)paramList[2] == 1;
                            frequencySensor.ActiveSupplyValue = 0.0m;
                            frequencySensor.ActiveSupplyType = ActiveSupplyType.no;
                            frequencySensor.Polarity = PolarityType.ActiveHigh;
                            frequencySensor.IsQuadFrequencyEnabled = false;
                            frequencySensor.Signal2Type = Signal2Type.none;

                            frequencySensor.Scaling = scaling;
                            sensor = frequencySensor;
                            break;

                        case 525:
                            // The same division by 1000 as for sub type 520 is applied before the
                            // counter range is computed.
                            scaling.ElectricalP1 /= 1000;
                            scaling.ElectricalP2 /= 1000;
                            CounterSensor counterSensor = (CounterSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.CounterSensor);
                            // The symmetric electrical limits are ±8388.608 (8388608 × 0.001).
                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -(8388608 * 1e-3m));
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 8388608 * 1e-3m);
                            counterSensor.IsInductive = false;
                            counterSensor.ActiveSupplyValue = 0.0m;
                            counterSensor.ActiveSupplyType = ActiveSupplyType.no;
                            counterSensor.GlitchFilter = (int)(paramList[0] * 1000);
                            counterSensor.DigitalInputType = (int)paramList[1] == 0 ? Seldavik.Api.SensorDB.Enums.DigitalInputType.ActiveLow : Seldavik.Api.SensorDB.Enums.DigitalInputType.ActiveHigh;
                            counterSensor.IsTerminationEnabled = (int)paramList[2] == 1;
                            // Parameter 4 chooses the second signal: 0 none, 1 Direction, 2
                            // Enable. Any other value leaves Signal2Type at the factory default.
                            switch ((int)paramList[4])
                            {
                                case 0:
                                    counterSensor.Signal2Type = Signal2Type.none;
                                    break;
                                case 1:
                                    counterSensor.Signal2Type = Signal2Type.Direction;
                                    break;
                                case 2:
                                    counterSensor.Signal2Type = Signal2Type.Enable;
                                    break;
                            }
                            // Any nonzero value enables the feature, so parameters 5 and 6 work as
                            // booleans. Parameter 8 is taken as the pulses per round, truncated to
                            // an int.
                            counterSensor.IsQuadFrequencyEnabled = ((int)paramList[5] == 0 ? 0 : 1) == 1;
                            counterSensor.UseReferencePulse = ((int) paramList[6] == 0 ? 0 : 1) == 1;
                            counterSensor.PulsesPerRound = (int)paramList[8];
                            counterSensor.Polarity = (int)paramList[DIGITALIOSLOT] == 0 ? PolarityType.ActiveHigh : PolarityType.ActiveLow;
                            counterSensor.Scaling = scaling;
                            sensor = counterSensor;
                            break;

                        case 527:
                            PwmSensor pwmSensor = (PwmSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.PwmSensor);
                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, 0.0m);
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, 100.0m);
                            pwmSensor.PwmType = PwmType.Signed;
                            pwmSensor.Polarity = PolarityType.ActiveHigh;
                            pwmSensor.ActiveSupplyValue = 0.0m;
                            pwmSensor.ActiveSupplyType = ActiveSupplyType.no;
                            pwmSensor.DigitalInputType = (int)paramList[1] == 0 ? Seldavik.Api.SensorDB.Enums.DigitalInputType.ActiveLow : Seldavik.Api.SensorDB.Enums.DigitalInputType.ActiveHigh;
                            pwmSensor.GlitchFilter = (int)(paramList[0] * 1000);
                            pwmSensor.IsTerminationEnabled = (int)paramList[2] == 1;
                            pwmSensor.Scaling = scaling;
                            sensor = pwmSensor;
                            break;

                        case 580:
                            SsiSensor ssiSensor = (SsiSensor)SensorFactory.CreateSensor(Seldavik.Api.SensorDB.Enums.SensorType.SsiSensor);
                            // The resolution is read first because the range depends on it. In 1
                            // << ResolutionBits - 1, subtraction binds tighter than the shift, so
                            // it means 1 << (bits - 1). For example, 13 bits gives 4096, and the
                            // electrical limits become -4095 and 4095.
                            ssiSensor.ResolutionBits = (int)paramList[5];
                            scaling.MinEngineeringRange = CalculateYfromGivenX(scaling, -((decimal)(1 << ssiSensor.ResolutionBits - 1)) + 1);
                            scaling.MaxEngineeringRange = CalculateYfromGivenX(scaling, ((decimal)(1 << ssiSensor.ResolutionBits - 1)) - 1);
                            // Parameter 4 set to 0 selects binary coding and any other value
                            // selects gray. Parameter 6 is turned into a clock frequency through
                            // the additional value of the SsiBaudRate enum.
                            ssiSensor.CodingType = (int)paramList[4] == 0 ? SsiCodingType.binary : SsiCodingType.gray;
                            ssiSensor.ClockFrequency = (int)EnumConverter<SsiBaudRate>.ToAdditionalValueFromValue((int)paramList[6]);
                            ssiSensor.DigitalInputType = (int)paramList[1] == 0 ? Seldavik.Api.SensorDB.Enums.DigitalInputType.ActiveLow : Seldavik.Api.SensorDB.Enums.DigitalInputType.ActiveHigh;
                            ssiSensor.ActiveSupplyType = ActiveSupplyType.no;
                            ssiSensor.ActiveSupplyValue = 0.0m;
                            ssiSensor.IsTerminationEnabled = (int)paramList[2] == 1;
                            ssiSensor.Scaling = scaling;
                            sensor = ssiSensor;
                            break;
                        default:
                            // Sub types not listed here are passed to the factory as SensorType
                            // -1; what comes back depends on SensorFactory.
                            sensor = SensorFactory.CreateSensor((Seldavik.Api.SensorDB.Enums.SensorType)(-1));
                            break;
                    }
                    // Runs after every branch, so the hardware range always starts equal to the
                    // engineering range that was just set.
                    sensor.Scaling.MinHardwareEngineeringRange = sensor.Scaling.MinEngineeringRange;
                    sensor.Scaling.MaxHardwareEngineeringRange = sensor.Scaling.MaxEngineeringRange;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return sensor;
        }

        /// <summary>
        /// Returns the selected connector's name. A reply of "?" counts as a failed read: a
        /// CommunicationFailedError is added for the Name setting and null is returned, so callers
        /// must handle null.
        /// </summary>
        internal string ReadConnectorNameOfSelectedConnector(Connector pmxConnector, List<Problem> problemsDuringAssign)
        {
            string connectorName = GetNameOfSelectedConnector();
            if (connectorName == "?")
            {
                problemsDuringAssign.Add(new CommunicationFailedError(_pmxDevice, pmxConnector, SettingType.Device, null, "Name"));
                return null;
            }
            return connectorName;
        }

        /// <summary>
        /// Lists the acquisition modes the device can support now. Api is always included;
        /// StandAlone and Slave are added from the NTP info and the device status flags.
        /// </summary>
        internal List<DataAcquisitionMode> GetPossibleDataAcquisitionModes()
        {
            List<DataAcquisitionMode> possibleDataAcquisitionModes = new List<DataAcquisitionMode>
                                                                         {
                                                                             DataAcquisitionMode.Api
                                                                         };
            double epochTime;
            string ntpServer;
            string timeZone;
            // Only the epoch time affects the result; the NTP server and time zone outputs are
            // read but not used here.
            ReadNtpInfo(out ntpServer, out epochTime, out timeZone);
            // A time of 0 or Double.MaxValue is treated as no valid time, and StandAlone is
            // offered only when the device reports a real time.
            if (epochTime < Double.MaxValue && epochTime != 0)
            {
                possibleDataAcquisitionModes.Add(DataAcquisitionMode.StandAlone);
            }

            var devStatus = GetDeviceStatus();
            // Slave is offered only when the device is not sync master and reports no sync message
            // error. For example, a status with SyncMaster set gives just Api, plus StandAlone if
            // a time is valid.
            if (((devStatus & PmxDeviceStatus.SyncMaster) == 0) && ((devStatus & PmxDeviceStatus.SyncMessageError) == 0))
            {
                possibleDataAcquisitionModes.Add(DataAcquisitionMode.Slave);
            }

            return possibleDataAcquisitionModes;
        }

        #endregion

        #region Assign connector

        /// <summary>
        /// Depending on the type of the received connector object, a specific Assign Method is called.
        /// </summary>
        /// <param name="connectorToAssign"></param>
        /// <param name="problemsDuringAssign"></param>
        internal void AssignConnector(Connector connectorToAssign, List<Problem> problemsDuringAssign)
        {
            // Each is-check pairs with an as-cast of the same type, so the cast result is not
            // null. A connector of none of the four types is ignored, and no problem is added for
            // it.
            if (connectorToAssign is PmxAnalogInConnector)
                AssignAnalogInConnector(connectorToAssign as PmxAnalogInConnector, problemsDuringAssign);

            else if (connectorToAssign is PmxVirtualConnector)
                AssignVirtualConnector(connectorToAssign as PmxVirtualConnector, problemsDuringAssign);

            else if (connectorToAssign is PmxDigitalConnector)
                AssignDigitalConnector(connectorToAssign as PmxDigitalConnector, problemsDuringAssign);

            else if (connectorToAssign is PmxAnalogOutConnector)
                AssignAnalogOutConnector(connectorToAssign as PmxAnalogOutConnector, problemsDuringAssign);
        }

        /// <summary>
        /// Depending on the type of the received signal object, a specific Assign Method is called.
        /// </summary>
        /// <param name="signalToAssign"></param>
        /// <param name="problemsDuringAssign"></param>
        internal void AssignSignal(Signal signalToAssign, List<Problem> problemsDuringAssign)
        {
            // Works the same way for signals; a signal of an unlisted type is skipped without
            // adding a problem.
            if (signalToAssign is PmxAnalogInSignal)
                AssignAnalogInSignal(signalToAssign as PmxAnalogInSignal, problemsDuringAssign);

            else if (signalToAssign is PmxVirtualSignal)
                AssignVirtualSignal(signalToAssign as PmxVirtualSignal, problemsDuringAssign);

            else if (signalToAssign is PmxDigitalSignal)
                AssignDigitalSignal(signalToAssign as PmxDigitalSignal, problemsDuringAssign);

            else if (signalToAssign is PmxAnalogOutSignal)
                AssignAnalogOutSignal(signalToAssign as PmxAnalogOutSignal, problemsDuringAssign);
        }

        /// <summary>
        /// Checks that device will be operated in SynchronousData mode, "NonEquidistant" is required then.
        /// </summary>
        /// <param name="connectorToAssign"></param>
        /// <param name="problemsDuringAssign"></param>
        internal void AssignSynchronMode(Connector connectorToAssign, List<Problem> problemsDuringAssign)
        {
            // Only the first signal of the first channel is checked, so the connector needs at
            // least one channel with one signal. The mode is not changed; a mismatch only adds a
            // ValueNotSetError that names NonEquidistant as the expected value.
            if (connectorToAssign.Channels[0].Signals[0].SynchronousMode != SynchronousMode.NonEquidistant)
                problemsDuringAssign.Add(new ValueNotSetError(_pmxDevice, connectorToAssign.Channels[0].Signals[0], SettingType.Signal, "SynchronMode", "NonEquidistant"));
        }
        #endregion
    }
}

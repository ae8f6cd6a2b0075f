/*
 * Maps a SensorType value to a newly built Sensor subclass through one switch in CreateSensor,
 * which keeps no state between calls. Aliases in SensorType share their numbers with the primary
 * members, so an alias such as Thermocouple or Temperature_Thermocouple reaches the same case as
 * ThermoCouple. Members with no case of their own fall to the default branch and give a
 * NotSupportedSensor. Only a number that is no member at all throws.
 */
using System;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB
{
    /// <summary>
    /// Single place that maps a SensorType value to its Sensor subclass; every enum member is
    /// accepted. Types the model has no sensor class for give a <see cref="NotSupportedSensor"/>.
    /// </summary>
    public static class SensorFactory
    {
        /// <summary>
        /// Returns a new instance with its default scaling on every call, so callers never share
        /// state.
        /// </summary>
        public static Sensor CreateSensor(SensorType sensorType)
        {
            // Stays null only until a branch assigns it: every path through the switch either sets
            // it or throws, so the method never returns null.
            Sensor sensor = null;
            switch (sensorType)
            {
                case SensorType.Bridge:
                    sensor = new BridgeSensor();
                    break;
                case SensorType.CanBus:
                    sensor = new CanBusSensor();
                    break;
                case SensorType.Counter:
                    sensor = new CounterSensor();
                    break;
                case SensorType.Current:
                    sensor = new CurrentSensor();
                    break;
                case SensorType.CurrentProbe:
                    sensor = new CurrentProbeSensor();
                    break;
                case SensorType.Frequency:
                    sensor = new FrequencySensor();
                    break;
                case SensorType.Iepe:
                    sensor = new IepeSensor();
                    break;
                case SensorType.Lvdt:
                    sensor = new LvdtSensor();
                    break;
                case SensorType.PiezoPassive:
                    sensor = new PiezoPassiveSensor();
                    break;
                case SensorType.Potentiometer:
                    sensor = new PotentiometerSensor();
                    break;
                case SensorType.Pt:
                    sensor = new PtSensor();
                    break;
                case SensorType.Pwm:
                    sensor = new PwmSensor();
                    break;
                case SensorType.Resistance:
                    sensor = new ResistanceSensor();
                    break;
                case SensorType.Ssi:
                    sensor = new SsiSensor();
                    break;
                case SensorType.ThermoCouple:
                    sensor = new ThermoCoupleSensor();
                    break;
                case SensorType.Voltage:
                    sensor = new VoltageSensor();
                    break;
                case SensorType.VoltageProbe:
                    sensor = new VoltageProbeSensor();
                    break;
                case SensorType.FbgGeneric:
                    sensor = new FbgGenericSensor();
                    break;
                case SensorType.FbgStrainGage:
                    sensor = new FbgStrainGageSensor();
                    break;
                case SensorType.FbgTemperature:
                    sensor = new FbgTemperatureSensor();
                    break;
                case SensorType.FbgWavelength:
                    sensor = new FbgWavelengthSensor();
                    break;
                case SensorType.FbgAccelerometer:
                    sensor = new FbgAccelerometerSensor();
                    break;
                default:
                    // A cast integer outside the defined members throws, and the message names the
                    // offending value.
                    if (!Enum.IsDefined(typeof(SensorType), sensorType))
                    {
                        // An undefined enum value formats as its bare number, so (SensorType)40
                        // gives the message "No implementation for sensor type: 40 in
                        // SensorFactory".
                        throw new NotImplementedException(string.Format("No implementation for sensor type: {0} in SensorFactory", sensorType));
                    }
                    // Reached by the defined members without a case: NotSupported (0) and its
                    // aliases, plus Digital (23) through PressureCompact (39). For example,
                    // (SensorType)26, Accelerometer, gives a NotSupportedSensor, while
                    // (SensorType)40 throws above.
                    sensor = new NotSupportedSensor();
                    break;
            }
            return sensor;
        }
    }
}

/*
 * Defines the sensor type reported as NotSupported; its constructor sets an empty electrical unit
 * and pairs the sensor with a NotSupportedScaling.
 */
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    [System.Serializable]
    public class NotSupportedSensor : Sensor
    {
        public NotSupportedSensor()
        {
            ElectricalUnit = string.Empty;
            Scaling = new NotSupportedScaling();
        }

        public override SensorType SensorType =>
            SensorType.NotSupported;
    }
}

/*
 * Defines the Iepe sensor type; its constructor presets the electrical unit "V" and a default
 * TwoPointScaling(0, 1, "%", 0, 100).
 */
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    [System.Serializable]
    public class IepeSensor : Sensor
    {
        public IepeSensor()
        {
            ElectricalUnit = "V";
            Scaling = new TwoPointScaling(0, 1, "%", 0, 100);
        }

        public override SensorType SensorType => 
            SensorType.Iepe;
    }
}

/*
 * Defines the Voltage sensor type with current type and supply settings. The constructor presets
 * DC, a voltage supply at 0, the unit "V" and TwoPointScaling(0, 1, "%", 0, 100), and each value
 * can be changed freely afterwards.
 */
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    [System.Serializable]
    public class VoltageSensor : Sensor
    {
        public VoltageSensor()
        {
            CurrentType = CurrentType.DC;
            ActiveSupplyType = ActiveSupplyType.Voltage;
            ActiveSupplyValue = 0;
            ElectricalUnit = "V";
            Scaling = new TwoPointScaling(0, 1, "%", 0, 100);
        }

        public override SensorType SensorType => 
            SensorType.Voltage;

        public CurrentType CurrentType { get; set; }

        public ActiveSupplyType ActiveSupplyType { get; set; }

        public decimal ActiveSupplyValue { get; set; }
    }
}

/*
 * Defines the VoltageProbe sensor type with probe kind, compensation range and supply settings.
 * The constructor presets a passive single-ended probe, a compensation range of 0 to 0, a voltage
 * supply at 0, the unit "V" and TwoPointScaling(0, 1, "%", 0, 100); nothing enforces an order
 * between the two range ends.
 */
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    [System.Serializable]
    public class VoltageProbeSensor : Sensor
    {
        public VoltageProbeSensor()
        {
            VoltageProbeType = VoltageProbeType.PassiveSingleEnded;
            MinCompensationRange = 0;
            MaxCompensationRange = 0;
            ActiveSupplyType = ActiveSupplyType.Voltage;
            ActiveSupplyValue = 0;
            ElectricalUnit = "V";
            Scaling = new TwoPointScaling(0, 1, "%", 0, 100);
        }

        public override SensorType SensorType => 
            SensorType.VoltageProbe;

        public VoltageProbeType VoltageProbeType { get; set; }
     
        public decimal MinCompensationRange { get; set; }

        public decimal MaxCompensationRange { get; set; }
      

        public ActiveSupplyType ActiveSupplyType { get; set; }

        public decimal ActiveSupplyValue { get; set; }
    }
}

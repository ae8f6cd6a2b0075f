/*
 * Defines the Potentiometer sensor type with excitation voltage, nominal resistance and wiring
 * settings. The constructor presets an excitation voltage of 1, a resistance of 1000, three-wire
 * wiring, the unit "mV/V" and TwoPointScaling(0, 1, "%", 0, 100); nothing ties these values
 * together afterwards.
 */
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
  
    [System.Serializable]
    public class PotentiometerSensor : Sensor
    {
        public PotentiometerSensor()
        {
            NominalResistance = 1000m;
            Wiring = PotentiometerSensorWiring.ThreeWire;
            PreferredExcitationVoltage = 1m;
            ElectricalUnit = "mV/V";
            Scaling = new TwoPointScaling(0, 1, "%", 0, 100);
        }

        public override SensorType SensorType => 
            SensorType.Potentiometer;

        public decimal PreferredExcitationVoltage { get; set; }

        public decimal NominalResistance { get; set; }

        public PotentiometerSensorWiring Wiring { get; set; }

      
    }
}

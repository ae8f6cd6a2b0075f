/*
 * Defines the Resistance sensor type with an integer nominal resistance and a wiring setting. The
 * constructor presets a resistance of 500, four-wire wiring, the unit "Ohm" and TwoPointScaling(0,
 * 500, "%", 0, 100); changing NominalResistance later does not update that scaling.
 */
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    [System.Serializable]
    public class ResistanceSensor : Sensor
    {
        public ResistanceSensor()
        {
            NominalResistance = 500;
            Wiring = ResistanceSensorWiring.FourWire;
            ElectricalUnit = "Ohm";
            Scaling = new TwoPointScaling(0, 500, "%", 0, 100);
        }

        public override SensorType SensorType =>
            SensorType.Resistance;

        public int NominalResistance { get; set; }

        public ResistanceSensorWiring Wiring { get; set; }
    }
}

/*
 * Defines the Ssi sensor type with digital input, clock, resolution, coding and supply settings.
 * The constructor presets differential input, no termination, a clock frequency of 100, 12
 * resolution bits, Gray coding, a voltage supply at 0, the unit "Imp" and TwoPointScaling(0, 1,
 * "%", 0, 100); no setter validates its value.
 */
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    [System.Serializable]
    public class SsiSensor : Sensor
    {
        public SsiSensor()
        {
            DigitalInputType = DigitalInputType.Differential;
            IsTerminationEnabled = false;
            ClockFrequency = 100;
            ResolutionBits = 12;
            CodingType = SsiCodingType.Gray;
            ActiveSupplyType = ActiveSupplyType.Voltage;
            ActiveSupplyValue = 0;
            ElectricalUnit = "Imp";
            Scaling = new TwoPointScaling(0, 1, "%", 0, 100);
        }

        public override SensorType SensorType => 
            SensorType.Ssi;

        public DigitalInputType DigitalInputType { get; set; }

        
        public bool IsTerminationEnabled { get; set; }

        public int ClockFrequency { get; set; }

        public int ResolutionBits { get; set; }

        public SsiCodingType CodingType { get; set; }

        public ActiveSupplyType ActiveSupplyType { get; set; }

        public decimal ActiveSupplyValue { get; set; }

    }
}

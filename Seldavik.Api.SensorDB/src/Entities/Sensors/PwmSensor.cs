/*
 * Defines the Pwm sensor type with digital input, polarity, supply and glitch filter settings, and
 * ties its electrical unit to PwmType. The constructor presets differential input, no termination,
 * non-inverted polarity, duty-cycle mode, a voltage supply at 0, a filter of 0 and
 * TwoPointScaling(0, 1, "%", 0, 1).
 */
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    [System.Serializable]
    public class PwmSensor : Sensor
    {
        private PwmType _pwmType;

        public PwmSensor()
        {
            DigitalInputType = DigitalInputType.Differential;
            IsTerminationEnabled = false;
            Polarity = PolarityType.NotInverted;
            PwmType = PwmType.DutyCycle;
            ActiveSupplyType = ActiveSupplyType.Voltage;
            ActiveSupplyValue = 0;
            GlitchFilter = 0;
            ElectricalUnit = "%";
            Scaling = new TwoPointScaling(0, 1, "%", 0, 1);
        }

        public override SensorType SensorType => 
            SensorType.Pwm;

        public DigitalInputType DigitalInputType { get; set; }

       
        public bool IsTerminationEnabled { get; set; }

        public PolarityType Polarity { get; set; }

        public PwmType PwmType
        {
            get => _pwmType;
            set
            {
                // Setting PwmType overwrites ElectricalUnit: DutyCycle gives "%" and any other
                // type gives "ms", so a unit set earlier by hand is lost; setting ElectricalUnit
                // afterwards is not checked against the type.
                if (value == PwmType.DutyCycle)
                {
                    ElectricalUnit = "%";
                }
                else
                {
                    ElectricalUnit = "ms";
                }
                _pwmType = value;
            }
        }

        public ActiveSupplyType ActiveSupplyType { get; set; }

        public decimal ActiveSupplyValue { get; set; }

        public int GlitchFilter { get; set; }
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a frequency sensor.
    /// </summary>
    [Serializable]
    public class FrequencySensor : Sensor
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="FrequencySensor"/> class.
        /// </summary>
        public FrequencySensor()
        {
            // These are the same input defaults as CounterSensor, without the reference-pulse
            // fields.
            DigitalInputType = DigitalInputType.Differential;
            IsTerminationEnabled = false;
            // Signal2Type is a non-nullable enum, so it can never be null. Off is the value for
            // sensors with a single pulse input.
            Signal2Type = Signal2Type.Off;
            // false matches the value that sensors had before this property existed.
            IsQuadFrequencyEnabled = false;
            Polarity = PolarityType.NotInverted;
            ActiveSupplyType = ActiveSupplyType.Voltage;
            ActiveSupplyValue = 0;
            // 0 means the glitch filter is disabled. The setter accepts any int, so the documented
            // 0 to 1000 Hz range must be kept by callers.
            GlitchFilter = 0;
            IsInductive = false;
            // The electrical unit is "kHz", while the scaling below uses "%".
            ElectricalUnit = "kHz";
            // This is the same default scaling as CounterSensor, CurrentSensor and
            // CurrentProbeSensor.
            Scaling = new TwoPointScaling(0, decimal.One, "%", 0, 100, false);
        }
        #endregion

        #region Public ReadOnly PROPERTY declarations
        /// <summary>
        /// Gets the type of the sensor (FREQUENCY).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.Frequency; } }
        #endregion

        #region Public PROPERTY declarations
        /// <summary>
        /// Gets or sets the type of the digital input.
        /// </summary>
        public DigitalInputType DigitalInputType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether termination is enabled.
        /// </summary>
        public bool IsTerminationEnabled { get; set; }

        /// <summary>
        /// Gets or sets the signal 2 type.
        /// This property can be null because there are sensors with only one pulse input.
        /// </summary>
        public Signal2Type Signal2Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether quad-frequency mode is enabled.
        /// <para>
        /// This property is available since version 5.2.0.0 of this library.
        /// In earlier versions the value was always <code>false</code>.
        /// </para>
        /// </summary>
        public bool IsQuadFrequencyEnabled { get; set; }

        /// <summary>
        /// Gets or sets the polarity.
        /// </summary>
        public PolarityType Polarity { get; set; }

        /// <summary>
        /// Gets or sets the type of the active supply.
        /// </summary>
        public ActiveSupplyType ActiveSupplyType { get; set; }

        /// <summary>
        /// Gets or sets the active supply value.
        /// </summary>
        public decimal ActiveSupplyValue { get; set; }

        /// <summary>
        /// Gets or sets the frequency in Hz that the input signal must not exceed so that the frequency will not increment; it reduces the effect of electrical interference.
        /// <para> Valid values ranges from 0 (disabled) to 1000 Hz </para>
        /// </summary>
        public int GlitchFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sensor is inductive.
        /// </summary>
        public bool IsInductive { get; set; }
        #endregion
    }
}

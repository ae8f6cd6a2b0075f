using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a bridge sensor.
    /// </summary>
    [Serializable]
    public class BridgeSensor : Sensor
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeSensor"/> class.
        /// </summary>
        public BridgeSensor()
        {
            // Defaults for a new bridge sensor: a full bridge with six-wire connection.
            BridgeType = BridgeType.FullBridge;
            Wiring = BridgeSensorWiring.SixWire;
            MinExcitationVoltage = 0.1m;
            MaxExcitationVoltage = 2.5m;
            // The preferred excitation voltage starts at the top of the 0.1 to 2.5 range given by
            // the min and max defaults.
            PreferredExcitationVoltage = 2.5m;
            CarrierFrequencyType = CarrierFrequencyType.Auto;
            // With CarrierFrequencyType Auto, the value starts at zero.
            CarrierFrequencyValue = 0.0m;
            Impedance = 350m;
            IsInductive = false;
            // ElectricalUnit must be set before the next line, because the scaling receives it as
            // its unit. Swapping the lines would pass null.
            ElectricalUnit = "mV/V";
            // Unlike the other sensors shown, this scaling uses ElectricalUnit ("mV/V") as its
            // unit instead of "%".
            Scaling = new TwoPointScaling(0, 2m, ElectricalUnit, 0, 2m, false);
        }
        #endregion

        #region Public ReadOnly PROPERTY declarations
        /// <summary>
        /// Gets the type of the sensor (BRIDGE).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.Bridge; } }
        #endregion

        #region PUBLIC PROPERTY declarations
        /// <summary>
        /// Gets or sets the type of the bridge sensor.
        /// </summary>
        public BridgeType BridgeType { get; set; }

        /// <summary>
        /// Gets or sets the wiring of the bridge sensor.
        /// </summary>
        public BridgeSensorWiring Wiring { get; set; }

        /// <summary>
        /// Gets or sets the minimum excitation voltage of the bridge sensor.
        /// </summary>
        public decimal MinExcitationVoltage { get; set; }

        /// <summary>
        /// Gets or sets the maximum excitation voltage of the bridge sensor.
        /// </summary>
        public decimal MaxExcitationVoltage { get; set; }

        /// <summary>
        /// Gets or sets the preferred excitation voltage of the bridge sensor.
        /// </summary>
        public decimal PreferredExcitationVoltage { get; set; }

        /// <summary>
        /// Gets or sets the type of the carrier frequency.
        /// </summary>
        public CarrierFrequencyType CarrierFrequencyType { get; set; }

        /// <summary>
        /// Gets or sets the carrier frequency value.
        /// </summary>
        public decimal CarrierFrequencyValue { get; set; }

        /// <summary>
        /// Gets or sets the impedance of the bridge sensor.
        /// </summary>
        public decimal Impedance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sensor is inductive.
        /// </summary>
        public bool IsInductive { get; set; }
        #endregion
    }
}

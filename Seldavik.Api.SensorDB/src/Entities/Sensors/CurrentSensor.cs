using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a current sensor.
    /// </summary>
    [Serializable]
    public class CurrentSensor : Sensor
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentSensor"/> class.
        /// </summary>
        public CurrentSensor()
        {
            // DC is the default current type. The supply defaults match CurrentProbeSensor:
            // Voltage type with value 0.
            CurrentType = CurrentType.DC;
            ActiveSupplyType = ActiveSupplyType.Voltage;
            ActiveSupplyValue = 0;
            ElectricalUnit = "mA";
            // ElectricalUnit is "mA", but the scaling's unit is "%".
            Scaling = new TwoPointScaling(0, decimal.One, "%", 0, 100, false);
        }
        #endregion

        #region Public ReadOnly PROPERTY declarations
        /// <summary>
        /// Gets the type of the sensor (CURRENT).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.Current; } }
        #endregion

        #region Public PROPERTY declarations
        /// <summary>
        /// Gets or sets the type of the current.
        /// </summary>
        public CurrentType CurrentType { get; set; }

        /// <summary>
        /// Gets or sets the type of the active supply.
        /// </summary>
        public ActiveSupplyType ActiveSupplyType { get; set; }

        /// <summary>
        /// Gets or sets the active supply value.
        /// </summary>
        public decimal ActiveSupplyValue { get; set; }
        #endregion
    }
}

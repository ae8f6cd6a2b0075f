using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a current probe sensor.
    /// </summary>
    [Serializable]
    public class CurrentProbeSensor : Sensor
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentProbeSensor"/> class.
        /// </summary>
        public CurrentProbeSensor()
        {
            ActiveSupplyType = ActiveSupplyType.Voltage;
            // A value of 0 goes with the Voltage supply type set above.
            ActiveSupplyValue = 0;
            ElectricalUnit = "mA";
            // These are the same defaults as CurrentSensor, but with no CurrentType. Only
            // SensorType tells the two apart.
            Scaling = new TwoPointScaling(0, decimal.One, "%", 0, 100, false);
        }
        #endregion

        #region Public ReadOnly PROPERTY declarations
        /// <summary>
        /// Gets the type of the sensor (CurrentProbe).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.CurrentProbe; } }
        #endregion

        #region Public PROPERTY declarations
        /// <summary>
        /// Gets or sets the type of the active power supply.
        /// </summary>
        public ActiveSupplyType ActiveSupplyType { get; set; }

        /// <summary>
        /// Gets or sets the active power supply value.
        /// </summary>
        public decimal ActiveSupplyValue { get; set; }
        #endregion
    }
}

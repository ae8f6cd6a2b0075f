using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Utils;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a thermocouple.
    /// </summary>
    [Serializable]
    public class ThermoCoupleSensor : Sensor
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="ThermoCoupleSensor"/> class.
        /// </summary>
        public ThermoCoupleSensor()
        {
            // Defaults for a new thermocouple: type K, measured in °C.
            ThermoCoupleType = "K";
            ElectricalUnit = "°C";
            Scaling = new InternalScaling() { EngineeringUnit = "°C" };
        }
        #endregion

        #region Public ReadOnly PROPERTY declarations
        /// <summary>
        /// Gets the type of the sensor (THERMOCOUPLE).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.ThermoCouple; } }
        #endregion

        #region PUBLIC PROPERTY declarations
        /// <summary>
        /// Gets or sets the thermocouple type, a letter A, B, C, E, J, K, N, R, S or T.
        /// </summary>
        public string ThermoCoupleType { get; set; }
        #endregion

        #region PUBLIC METHOD declarations
        /// <summary>
        /// Gets the minimum engineering value of the thermocouple type in the scaling's unit.
        /// </summary>
        public decimal GetMinEngineering()
        {
            return ThermoSensorRangesaa.GetMinEngineeringOfThermoCouple(this);
        }

        /// <summary>
        /// Gets the maximum engineering value of the thermocouple type in the scaling's unit.
        /// </summary>
        public decimal GetMaxEngineering()
        {
            return ThermoSensorRangesaa.GetMaxEngineeringOfThermoCouple(this);
        }
        #endregion
    }
}

using System;
using System.Xml.Serialization;

using Seldavik.Api.SensorDB.Enums;

using Newtonsoft.Json;

namespace Seldavik.Api.SensorDB.Entities
{
    /// <summary>
    /// Abstract base class for sensor scalings.
    /// </summary>
    [Serializable]
    public abstract class Scaling
    {
        /// <summary>
        /// Gets the sensor scaling type.
        /// </summary>
        public abstract ScalingType ScalingType { get; }

        #region INTERNAL PROPERTY declarations
        /// <summary>
        /// Gets the scaling id.
        /// </summary>       
        [XmlIgnore]
        [JsonIgnore]
        internal int ScalingID { get; set; }
        #endregion

        #region PUBLIC PROPERTY declarations
        /// <summary>
        /// Gets or sets the min engineering range.
        /// </summary>
        public decimal MinEngineeringRange { get; set; }

        /// <summary>
        /// Gets or sets the max engineering range.
        /// </summary>
        public decimal MaxEngineeringRange { get; set; }

        /// <summary>
        /// Gets or sets the minimal hardware engineering range that is configured on the hardware.
        /// <para>If the sensor is connected to a hardware this property was read from the hardware.</para>
        /// </summary>
        public decimal MinHardwareEngineeringRange { get; set; }

        /// <summary>
        /// Gets or sets the maximal hardware engineering range that is configured on the hardware.
        /// <para>If the sensor is connected to a hardware this property was read from the hardware.</para>
        /// </summary>
        public decimal MaxHardwareEngineeringRange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the hardware engineering range is in root mean square (RMS) or not.
        /// <para>If the sensor is connected to a hardware this property was read from the hardware.</para>
        /// </summary>
        public bool IsEngineeringRangeRms { get; set; }

        /// <summary>
        /// Gets or sets the engineering unit.
        /// </summary>
        public string EngineeringUnit { get; set; }
        #endregion

        #region PROTECTED METHOD declarations
        /// <summary>
        /// Rounds the result to a specific number of digits to achieve a clean descripition.
        /// </summary>
        /// <param name="value">The value that should be formated to a specific number of digits.</param>
        /// <returns>The result of the rounded value to a specific number of digits.</returns>
        protected decimal RoundResult(decimal value)
        {
            // Math.Round on decimal uses banker's rounding (MidpointRounding.ToEven). So 0.0000125
            // becomes 0.000012, but 0.0000135 becomes 0.000014.
            return Math.Round(value, NUM_DECIMALS_TO_ROUND);
        }
        #endregion

        #region Constants declarations
        /// <summary>
        /// Six decimals keep 0.1234567 as 0.123457. Changing this alters every value that
        /// subclasses pass through RoundResult.
        /// </summary>
        private const int NUM_DECIMALS_TO_ROUND = 6;
        #endregion
    }
}

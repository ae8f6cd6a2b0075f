using Seldavik.Api.SensorDB.Entities.Scalings;

namespace Seldavik.Api.Common.Entities.Scalings
{
    /// <summary>
    /// Represents a point with x and y value.
    /// </summary>
    public class OutputScalingPoint
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputScalingPoint"/> class.
        /// </summary>
        public OutputScalingPoint()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputScalingPoint"/> class.
        /// </summary>
        public OutputScalingPoint(decimal x, decimal y)
        {
           // x is stored as Source (unscaled) and y as Out (result), matching the naming of
           // ScalingPoint.
           Source = x;
            Out = y;
        }

        /// <summary>
        /// Unscaled value
        /// </summary>
        public decimal Source { get; set; }

        /// <summary>
        /// Result values
        /// </summary>
        public decimal Out { get; set; }
    }
}

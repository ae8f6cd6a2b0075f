using System;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Scalings
{
    /// <summary>
    /// OutputScaling of a physical measuring signal by describing a relation between x and y values
    /// </summary>
    public abstract class OutputScaling
    {
        /// <summary>
        /// Type of scaling
        /// </summary>
        public abstract OutputScalingType ScalingType { get; }

        /// <summary>
        /// The Unit of X of the sensor as described in the scaling, e.g. ‘°C’ or ‘mV/V’.
        /// </summary>
        public string SourceUnit { get; set; }

        /// <summary>
        /// Unit of the result value e.g. mA/V or mV/V
        /// </summary>
        public string OutUnit { get; protected set; }
    }
}

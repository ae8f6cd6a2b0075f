using System.Collections.Generic;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities.Scalings;

namespace Seldavik.Api.Common.Entities.Scalings
{
    /// <summary>
    /// Scaling based on a list of ScalingPoints
    /// </summary>
    public class OutputTableScaling : OutputScaling
    {
        /// <summary>
        /// Creates a new instance of the OutputTableScaling class.
        /// </summary>
        public OutputTableScaling()
        {
            // The list is created before any points are added, so ScalingPoints is never null
            // after construction.
            ScalingPoints = new List<OutputScalingPoint>();
            // The output unit is always set to V here; OutUnit has only a protected setter.
            OutUnit = "V";
        }

        /// <summary>
        /// Creates a new instance of the OutputTableScaling class.
        /// </summary>
        /// <param name="tableScaling">source scaling</param>
        public OutputTableScaling(TableScaling tableScaling)
            : this()
        {
            // A null scaling or point list yields an empty table instead of throwing.
            if (tableScaling == null || tableScaling.ScalingPoints == null)
                return;

            foreach (ScalingPoint scalingPoint in tableScaling.ScalingPoints)
            {
                // Points are copied one by one in source order, so later edits to the source list
                // do not change this table.
                OutputScalingPoint newOutputScalingPoint = new OutputScalingPoint(scalingPoint.X, scalingPoint.Y);
                ScalingPoints.Add(newOutputScalingPoint);
            }
        }

        /// <summary>
        /// Type of the scaling
        /// </summary>
        public override OutputScalingType ScalingType
        {
            get { return OutputScalingType.Table; }
        }

        /// <summary>
        /// Result points, 
        /// </summary>
        public List<OutputScalingPoint> ScalingPoints { get; set; }
    }
}

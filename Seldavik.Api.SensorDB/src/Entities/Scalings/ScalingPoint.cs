/*
 * Holds one point for PointScalingBase, where X is read as the electrical value and Y as the
 * engineering value.
 */
using System;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [Serializable]
    public class ScalingPoint
    {
        public ScalingPoint()
        {
        }

        public ScalingPoint(decimal x, decimal y)
        {
            X = x;
            Y = y;
        }

      
        public decimal X { get; set; }

        public decimal Y { get; set; }
    }
}

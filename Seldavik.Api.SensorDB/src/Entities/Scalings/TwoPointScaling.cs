using System;
using System.Collections.Generic;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    /// <summary>
    /// Holds the parameters of a point scaling with two scaling points.
    /// </summary>
    [Serializable]
    public class TwoPointScaling : PointScalingBase
    {
        private decimal _electricalP1;
        private decimal _electricalP2;
        private decimal _engineeringP1;
        private decimal _engineeringP2;

        /// <summary>
        /// Initializes a new instance of the <see cref="TwoPointScaling" /> class.
        /// </summary>
        public TwoPointScaling()
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TwoPointScaling" /> class.
        /// </summary>
        /// <param name="electricalP1">First point in the electrical range.</param>
        /// <param name="electricalP2">Second point in the electrical range.</param>
        /// <param name="engineeringUnit">Unit in the engineering range.</param>
        /// <param name="engineeringP1">First point in the engineering range.</param>
        /// <param name="engineeringP2">Second point in the engineering range.</param>
        /// <param name="isEngineeringRangeRms">if set to <c>true</c> the engineering range is rms.</param>
        public TwoPointScaling(
            decimal electricalP1, 
            decimal electricalP2,             
            string engineeringUnit, 
            decimal engineeringP1,
            decimal engineeringP2,            
            bool isEngineeringRangeRms = false)            
        {
            ElectricalP1 = electricalP1;
            ElectricalP2 = electricalP2;
            EngineeringUnit = engineeringUnit;
            EngineeringP1 = engineeringP1;
            EngineeringP2 = engineeringP2;
            // When only the second engineering point is given, the range is assumed to be
            // symmetric about zero. For example, engineeringP2 = 500 gives a range of -500 to 500.
            MinEngineeringRange = -engineeringP2;
            MaxEngineeringRange = engineeringP2;
            IsEngineeringRangeRms = isEngineeringRangeRms;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TwoPointScaling" /> class.
        /// </summary>
        /// <param name="electricalP1">First point in the electrical range.</param>
        /// <param name="electricalP2">Second point in the electrical range.</param>
        /// <param name="engineeringUnit">Unit in the engineering range.</param>
        /// <param name="engineeringP1">First point in the engineering range.</param>
        /// <param name="engineeringP2">Second point in the engineering range.</param>
        /// <param name="minEngineeringRange">The minimum value in the engineering range.</param>
        /// <param name="maxEngineeringRange">The maximum value in the engineering range.</param>
        /// <param name="isEngineeringRangeRms">if set to <c>true</c> the engineering range is rms.</param>
        public TwoPointScaling(
            decimal electricalP1, 
            decimal electricalP2, 
            string engineeringUnit, 
            decimal engineeringP1,
            decimal engineeringP2, 
            decimal minEngineeringRange, 
            decimal maxEngineeringRange,             
            bool isEngineeringRangeRms)
            : this(                    
                  electricalP1, 
                  electricalP2, 
                  engineeringUnit, 
                  engineeringP1,
                  engineeringP2, 
                  isEngineeringRangeRms)                
        {
            // These overwrite the symmetric range that the chained constructor set from
            // engineeringP2.
            MinEngineeringRange = minEngineeringRange;
            MaxEngineeringRange = maxEngineeringRange;
        }

        /// <summary>
        /// Gets the type of the scaling.
        /// </summary>
        public override ScalingType ScalingType
        {
            get { return ScalingType.TwoPoint; }
        }
        
        /// <summary>
        /// Gets or sets the first point in the electrical range.
        /// </summary>        
        public decimal ElectricalP1
        {
            // The getters read from ScalingPoints rather than the backing fields, so values loaded
            // through SetScalingPoints are returned even before any setter runs.
            get
            {
                PrepareTwoPointList();
                return ScalingPoints[0].X;
            }
            set
            {
                // Each setter writes all four fields back into the point list. The other three
                // fields must already hold the current values, or a single set would overwrite the
                // remaining points with stale numbers.
                _electricalP1 = value;
                MapValuesToTwoPointList();
            }
        }

        /// <summary>
        /// Gets or sets the second point in the electrical range.
        /// </summary>        
        public decimal ElectricalP2
        {
            get
            {
                PrepareTwoPointList();
                return ScalingPoints[1].X;
            }
            set
            {
                _electricalP2 = value;
                MapValuesToTwoPointList();
            }
        }

        /// <summary>
        /// Gets or sets the first point in the engineering range.
        /// </summary>        
        public decimal EngineeringP1
        {
            get
            {
                PrepareTwoPointList();
                return ScalingPoints[0].Y;
            }
            set
            {
                _engineeringP1 = value;
                MapValuesToTwoPointList();
            }
        }

        /// <summary>
        /// Gets or sets the second point in the engineering range.
        /// </summary>        
        public decimal EngineeringP2
        {
            get
            {
                PrepareTwoPointList();
                return ScalingPoints[1].Y;
            }
            set
            {
                _engineeringP2 = value;
                MapValuesToTwoPointList();
            }
        }

        /// <summary>
        /// Sets the scaling points.
        /// </summary>
        /// <param name="scalingPoints">The scaling points.</param>
        internal override void SetScalingPoints(List<ScalingPoint> scalingPoints)
        {
            // After the base class replaces the point list, the backing fields are refreshed from
            // it. This keeps a later setter from writing outdated values over the loaded points.
            base.SetScalingPoints(scalingPoints);
            MapTwoPointListToValues();
        }

        /// <summary>
        /// Writes all four cached values into the first two scaling points. Point 0 holds
        /// (electricalP1, engineeringP1) and point 1 holds (electricalP2, engineeringP2).
        /// </summary>
        private void MapValuesToTwoPointList()
        {
            PrepareTwoPointList();

            ScalingPoint point1 = ScalingPoints[0];
            ScalingPoint point2 = ScalingPoints[1];

            point1.X = _electricalP1;
            point2.X = _electricalP2;
            point1.Y = _engineeringP1;
            point2.Y = _engineeringP2;            
        }

        /// <summary>
        /// This is the reverse of MapValuesToTwoPointList and runs after points are loaded from
        /// storage.
        /// </summary>
        private void MapTwoPointListToValues()
        {
            PrepareTwoPointList();

            ScalingPoint point1 = ScalingPoints[0];
            ScalingPoint point2 = ScalingPoints[1];

            _electricalP1 = point1.X;
            _electricalP2 = point2.X;
            _engineeringP1 = point1.Y;
            _engineeringP2 = point2.Y;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
        /// <summary>
    /// Holds the parameters of a point scaling with two scaling points.
    /// </summary>
    [Serializable]
    public class ZeroSpanScaling : PointScalingBase
    {
        private decimal _electricalZero;
        private decimal _electricalSensitivity;        
        private decimal _engineeringNominal;

        /// <summary>
        /// Gets the type of the scaling.
        /// </summary>
        public override ScalingType ScalingType
        {
            get { return ScalingType.ZeroSpan; }
        }

        /// <summary>
        /// Gets the maximum electrical range.
        /// </summary>
        /// <remarks>
        /// The maximum electrical value from the sensor (depending on the scaling) that can be scaled to a specified engineering value.
        /// </remarks>
        /// <value>
        /// The maximum electrical range.
        /// </value>
        public override decimal MaxElectricalRange
        {
            // Span is measured from the electrical zero, and the engineering value at zero is
            // fixed at 0. For example, zero 4, sensitivity 16 and nominal 100 give the line
            // through (4,0) and (20,100). A MaxEngineeringRange of 100 then maps back to 20.
            get 
            {
                decimal x1 = this.ElectricalZero;
                decimal x2 = this.ElectricalSensitivity + x1;

                decimal y1;
                y1 = default(decimal);

                decimal y2 = this.EngineeringNominal + y1;

                // The linear solve uses the points (zero, 0) and (zero + sensitivity, nominal).
                return CalculateXFromLinearEquation(this.MaxEngineeringRange, x1, y1, x2, y2);
            }
        }
        
        /// <summary>
        /// Gets or sets the electrical sensor reading for zero.
        /// </summary>        
        public decimal ElectricalZero
        {
            get { return this.GetElectricalZero(); }
            set
            {
                _electricalZero = value;
                // As in the other setters, all three cached fields are written to the point list,
                // so they must stay in sync with it.
                MapValuesToTwoPointList();
            }
        }

        /// <summary>
        /// Gets or sets the electrical sensor reading for on span.
        /// </summary>        
        public decimal ElectricalSensitivity 
        {
            get { return this.GetElectricalSensitivity(); }
            set
            {
                _electricalSensitivity = value;
                MapValuesToTwoPointList();
            }
        }

        /// <summary>
        /// Gets or sets the nominal value in the engineering range.
        /// </summary>        
        public decimal EngineeringNominal 
        {
            get { return this.GetEngineeringNominal(); }
            set
            {
                _engineeringNominal = value;
                MapValuesToTwoPointList();
            }
        }

        /// <summary>
        /// Calculates the value in the engineering range assigned to the specified electrical value.
        /// </summary>
        /// <param name="electricalValue">The value in the electrical range.</param>
        /// <returns>The assigned value in the engineering range.</returns>
        public override decimal CalculateEngineeringValue(decimal electricalValue)
        {
            // With zero 4, sensitivity 16 and nominal 100, an electrical value of 12 gives
            // (12-4)/16*100 = 50.
            decimal x1 = this.ElectricalZero;
            decimal x2 = this.ElectricalSensitivity + x1;

            decimal y1;
            y1 = default(decimal);

            decimal y2 = this.EngineeringNominal + y1;

            return CalculateYFromLinearEquation(electricalValue, x1, y1, x2, y2);
        }

        /// <summary>
        /// Calculates the value in the electrical range assigned to the specified engineering value.
        /// </summary>
        /// <param name="engineeringValue">The value in the engineering range.</param>
        /// <returns>The assigned value in the electrical range.</returns>
        public override decimal CalculateElectricalValue(decimal engineeringValue)
        {
            decimal x1 = this.ElectricalZero;
            decimal x2 = this.ElectricalSensitivity + x1;

            decimal y1;
            y1 = default(decimal);

            decimal y2 = this.EngineeringNominal + y1;

            return CalculateXFromLinearEquation(engineeringValue, x1, y1, x2, y2);
        }

        /// <summary>
        /// Sets the scaling points.
        /// </summary>
        /// <param name="scalingPoints">The scaling points.</param>
        internal override void SetScalingPoints(List<ScalingPoint> scalingPoints)
        {
            base.SetScalingPoints(scalingPoints);
            MapTwoPointListToValues();
        }

        private void MapValuesToTwoPointList()
        {
            PrepareTwoPointList();            

            ScalingPoint point1 = ScalingPoints[0];
            ScalingPoint point2 = ScalingPoints[1];
            
            point1.X = _electricalZero;
            // The second point stores the sensitivity itself, not zero + sensitivity. The
            // calculations add the zero back when they build x2.
            point2.X = _electricalSensitivity;
            // The engineering value at the zero point is always forced to 0.
            point1.Y = 0;
            point2.Y = _engineeringNominal;
        }

        private void MapTwoPointListToValues()
        {
            PrepareTwoPointList();  

            ScalingPoint point1 = ScalingPoints[0];
            ScalingPoint point2 = ScalingPoints[1];

            _electricalZero = point1.X;
            _electricalSensitivity = point2.X;
            // The stored Y of the first point is reset to 0 rather than read, so a loaded list
            // always has its first point at engineering 0.
            point1.Y = 0;
            _engineeringNominal = point2.Y;
        }

        #region private methods        

        private decimal GetElectricalZero()
        {
            PrepareTwoPointList();
            return ScalingPoints[0].X;
        }

        private decimal GetElectricalSensitivity() 
        {
            PrepareTwoPointList();
            return ScalingPoints[1].X;
        }
                
        private decimal GetEngineeringNominal()
        {
            PrepareTwoPointList();
            return ScalingPoints[1].Y;
        }
        #endregion
    }
}

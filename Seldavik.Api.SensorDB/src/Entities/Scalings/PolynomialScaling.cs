/*
 * Maps an electrical value to an engineering value with piecewise polynomials: the segment with
 * the largest StartX not above the value is evaluated as the sum of each coefficient times the
 * value raised to its exponent. Evaluation runs in double and is converted back to decimal before
 * RoundResult. MaxElectricalRange is stored as set, not derived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [Serializable]
    public class PolynomialScaling : Scaling, IScalingCalculation
    {
        public PolynomialScaling()
        {
            PolynomialSegments = new List<PolynomialSegment>();
        }

        public override ScalingType ScalingType =>
            ScalingType.Polynomial;

        public decimal MaxElectricalRange { get; set; }

        /// <summary>
        /// The setter accepts null, which the calculation treats like an empty list and answers
        /// with zero.
        /// </summary>
        public List<PolynomialSegment> PolynomialSegments { get; set; }


        public decimal CalculateEngineeringValue(decimal electricalValue)
        {
            var elecValue = Convert.ToDouble(electricalValue);

            decimal result;

            if (PolynomialSegments == null || PolynomialSegments.Count == 0)
            {
                result = 0m;
            }
            else
            {
                // Values below every StartX find no segment and give zero. Example: with segments
                // starting at 0 and 10, value 12 picks the segment at 10, and terms 2x^1 and 3x^0
                // give 27, since x is used as is and not relative to StartX.
                var offsetSegment = PolynomialSegments
                    .OrderByDescending(s => s.StartX)
                    .Where(s => s.StartX <= elecValue)
                    .FirstOrDefault();

                result = offsetSegment != null
                    ? ComputePolynom(elecValue, offsetSegment)
                    : 0m;
            }

            return RoundResult(result);
        }

        private decimal ComputePolynom(double x, PolynomialSegment segment)
        {
            if (segment.PolynomialTerms == null || segment.PolynomialTerms.Count == 0)
            {
                return decimal.Zero;
            }

            var result = 0d;

            foreach (var term in segment.PolynomialTerms)
            {
                result += Convert.ToDouble(term.Coefficient)*Math.Pow(x, term.Exponent);
            }

            // The cast throws OverflowException if the double sum is NaN, infinite or outside the
            // decimal range.
            return (decimal) result;
        }
    }
}

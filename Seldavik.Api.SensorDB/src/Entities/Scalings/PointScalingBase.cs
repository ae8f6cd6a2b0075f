/*
 * Converts between electrical and engineering values by linear interpolation over a list of
 * points, where each point's X is the electrical value and Y the engineering value. The public
 * calls pass the stored list to private overloads. These return zero for fewer than two points;
 * otherwise they let FindIntervalPoints pick two neighbouring points and solve the straight line
 * through them. With more than two points, the list is sorted by X, and values beyond the first or
 * last interval are extrapolated from the end segments. Results go through RoundResult except in
 * the early-return cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [Serializable]
    public abstract class PointScalingBase : Scaling, IScalingCalculation
    {
        /// <summary>
        /// Every calculation reads this list; derived classes replace it through SetScalingPoints,
        /// and the private setter keeps other code from assigning it directly.
        /// </summary>
        internal List<ScalingPoint> ScalingPoints { get; private set; }

        /// <summary>
        /// Returned when no interval contains the value; because it is zero, callers cannot tell it
        /// apart from a real zero result or from the fewer-than-two-points case.
        /// </summary>
        private static readonly decimal INVALID_VALUE = 0m;

        /// <summary>
        /// Starting with an empty list makes the calculations return zero, not throw
        /// ArgumentNullException, until points are supplied.
        /// </summary>
        public PointScalingBase()
        {
            ScalingPoints = new List<ScalingPoint>();
        }

        /// <summary>
        /// Takes the larger absolute electrical value at the two engineering range ends; for
        /// example, ends mapping to -3 and 2 give 3, and with fewer than two points both ends give
        /// zero.
        /// </summary>
        public virtual decimal MaxElectricalRange
        {
            get
            {
                var minElectricalRange = CalculateElectricalValue(MinEngineeringRange, ScalingPoints);
                var maxElectricalValue = CalculateElectricalValue(MaxEngineeringRange, ScalingPoints);
                return Math.Max(Math.Abs(minElectricalRange), Math.Abs(maxElectricalValue));

            }
        }

        /// <summary>
        /// Virtual so a subclass can change the conversion; the base version interpolates over
        /// ScalingPoints by X.
        /// </summary>
        public virtual decimal CalculateEngineeringValue(decimal electricalValue)
        {
            return CalculateEngineeringValue(electricalValue, ScalingPoints);
        }

        /// <summary>
        /// The base version interpolates over ScalingPoints by Y and solves for X.
        /// </summary>
        public virtual decimal CalculateElectricalValue(decimal engineeringValue)
        {
            return CalculateElectricalValue(engineeringValue, ScalingPoints);
        }

        /// <summary>
        /// Stores the list reference without copying, so later changes to the caller's list change
        /// the results; a null list is accepted and then makes both calculations throw
        /// ArgumentNullException.
        /// </summary>
        internal virtual void SetScalingPoints(List<ScalingPoint> scalingPoints)
        {
            ScalingPoints = scalingPoints;
        }

        /// <summary>
        /// Prepares the list of points. Adds one or two points if the list is 
        /// initialized with 0 or 1 element and reduces the list to 2 elements 
        /// if the list was initialized with more than two elements.
        /// </summary>
        protected void PrepareTwoPointList()
        {
            if (ScalingPoints == null)
            {
                ScalingPoints = new List<ScalingPoint>();
            }
            // Points added here are default ScalingPoint instances, so both of their coordinates
            // are zero.
            if (ScalingPoints.Count == 0)
            {
                ScalingPoints.Add(new ScalingPoint());
            }
            if (ScalingPoints.Count == 1)
            {
                ScalingPoints.Add(new ScalingPoint());
            }
            if (ScalingPoints.Count > 2)
            {
                // Keeps the first two entries in list order, not the two with the lowest X.
                ScalingPoints.RemoveRange(2, ScalingPoints.Count - 2);
            }
        }

        /// <summary>
        /// Calculates the x value for a given y value with a linear equation using x1,y1, x2 and y2.
        /// </summary>
        /// <param name="y">The y.</param>
        /// <param name="x1">The x1.</param>
        /// <param name="y1">The y1.</param>
        /// <param name="x2">The x2.</param>
        /// <param name="y2">The y2.</param>
        /// <returns></returns>
        protected decimal CalculateXFromLinearEquation(decimal y, decimal x1, decimal y1, decimal x2, decimal y2)
        {
            // Sonderfall Man wurde mit identischen y-Werten aufgerufen.

            if (y2 == y1) return y2;


            // Solves the line through (x1,y1) and (x2,y2) for x. The guard above avoids a division
            // by zero and returns y2 as is, without rounding. Example: y = 20 between (1,10) and
            // (2,30) gives (20-10) × (1/20) + 1 = 1.5.
            var xFromLin = (y - y1) * ((x2 - x1) / (y2 - y1)) + x1;

            return RoundResult(xFromLin);
        }

        /// <summary>
        /// Calculates the y value for a given x value with a linear equation using x1,y1, x2 and y2.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="x1">The x1.</param>
        /// <param name="y1">The y1.</param>
        /// <param name="x2">The x2.</param>
        /// <param name="y2">The y2.</param>
        /// <returns></returns>
        protected decimal CalculateYFromLinearEquation(decimal x, decimal x1, decimal y1, decimal x2, decimal y2)
        {
            // When both x values match, this returns x2 before the zero denominator is reached,
            // and that result skips RoundResult.
            if (x2 == x1) return x2;
            // Example: x = 1.5 between (1,10) and (2,30) gives 20/1 × 0.5 + 10 = 20.
            var yFromLin = (y2 - y1) / (x2 - x1) * (x - x1) + y1;
            return RoundResult(yFromLin);
        }

        private decimal CalculateElectricalValue(decimal engineeringValue, List<ScalingPoint> scalingPoints)
        {
            if (scalingPoints == null)
                throw new ArgumentNullException(nameof(scalingPoints));

            // Checked here so that FindIntervalPoints, which throws ArgumentException for fewer
            // than two points, is never reached with them.
            if (scalingPoints.Count < 2)
                return decimal.Zero;

            var points = FindIntervalPoints(engineeringValue, scalingPoints, FindBy.EngineeringValue);

            // If the Y values do not run one way along X, the scan can find no interval, and the
            // result is INVALID_VALUE.
            return points != null
                ? CalculateXFromLinearEquation(engineeringValue,
                    points[0].X, points[0].Y,
                    points[1].X, points[1].Y)
                : INVALID_VALUE;
        }

        private decimal CalculateEngineeringValue(decimal electricalValue, List<ScalingPoint> scalingPoints)
        {
            if (scalingPoints == null)
                throw new ArgumentNullException(nameof(scalingPoints));

            if (scalingPoints.Count < 2)
                return decimal.Zero;

            // The interval is searched by X; since the points are sorted by X, this always takes
            // the increasing search.
            var points = FindIntervalPoints(electricalValue, scalingPoints, FindBy.ElectricalValue);

            return points != null
                ? CalculateYFromLinearEquation(electricalValue,
                    points[0].X, points[0].Y,
                    points[1].X, points[1].Y)
                : INVALID_VALUE;
        }

        /// <summary>
        /// Returns two neighbouring points to interpolate between, or null when no interval
        /// contains the value.
        /// </summary>
        private List<ScalingPoint> FindIntervalPoints(decimal givenValue, List<ScalingPoint> scalingPoints,
            FindBy findBy)
        {
            if (scalingPoints == null || scalingPoints.Count < 2)
                throw new ArgumentException("Not enough scalingPoints");

            // we only have two points - we found them and we are done
            if (scalingPoints.Count == 2)
            {
                // With exactly two points no sorting is needed, and their order does not matter
                // because the line through them is the same either way.
                return new List<ScalingPoint> { scalingPoints[0], scalingPoints[1] };
            }

            // do some converting and sorting first:

            var sortedPoints = scalingPoints.OrderBy(p => p.X).ToList();

            List<ScalingPoint> pointsFound = null;

            // Electrical values (X) always rise after sorting. For engineering values, equal first
            // two Y values fall through to the decreasing search.
            if (findBy == FindBy.ElectricalValue || sortedPoints[0].Y < sortedPoints[1].Y)
            {
                // Increasing example with (0,0),(1,10),(2,30),(3,60) searched by Y: 5 is at or
                // below 10 and uses the first segment, 100 is at or above 30 and uses the last,
                // and 20 lies between, so the scan picks (1,10),(2,30).
                pointsFound = FindStrictlyIncreasingIntervalPoints(givenValue, sortedPoints, findBy);
            }
            else
            {
                // Decreasing example with (0,100),(1,50),(2,20) searched by Y: 30 is below 50, so
                // the last segment (1,50),(2,20) is used, giving x = 1.6667 before rounding.
                pointsFound = FindStrictlyDecreasingIntervalPoints(givenValue, sortedPoints, findBy);
            }

            return pointsFound;
        }

        private List<ScalingPoint> FindStrictlyIncreasingIntervalPoints(decimal givenValue,
            List<ScalingPoint> sortedPoints, FindBy findBy)
        {
            List<ScalingPoint> result = null;

            // Values at or below the first interval's upper bound, or at or above the last
            // interval's lower bound, take the end segments, so anything outside the points is
            // extrapolated, not rejected.
            var firstSecondValue = GetValue(sortedPoints[1], findBy);
            var lastPrevValue = GetValue(sortedPoints[sortedPoints.Count - 2], findBy);

            if (givenValue <= firstSecondValue)
            {
                result = new List<ScalingPoint> { sortedPoints[0], sortedPoints[1] };
            }
            else if (givenValue >= lastPrevValue)
            {
                result = new List<ScalingPoint> { sortedPoints[sortedPoints.Count - 2], sortedPoints[sortedPoints.Count - 1] };
            }
            else
            {
                // Bounds are inclusive at both ends, so a value equal to a shared point matches
                // the earlier interval first.
                for (var i = 0; i < sortedPoints.Count - 1; i++)
                {
                    var value1 = GetValue(sortedPoints[i], findBy);
                    var value2 = GetValue(sortedPoints[i + 1], findBy);

                    if (givenValue >= value1 && givenValue <= value2)
                    {
                        result = new List<ScalingPoint> { sortedPoints[i], sortedPoints[i + 1] };
                        break;
                    }
                }
            }

            return result;
        }

        private List<ScalingPoint> FindStrictlyDecreasingIntervalPoints(decimal givenValue,
            List<ScalingPoint> sortedPoints, FindBy findBy)
        {
            List<ScalingPoint> result = null;

            var firstSecondValue = GetValue(sortedPoints[1], findBy);
            var lastPrevValue = GetValue(sortedPoints[sortedPoints.Count - 2], findBy);

            // This mirrors the increasing search with the comparisons reversed, because here Y
            // falls as X rises.
            if (givenValue >= firstSecondValue)
            {
                result = new List<ScalingPoint> { sortedPoints[0], sortedPoints[1] };
            }
            else if (givenValue <= lastPrevValue)
            {
                result = new List<ScalingPoint> { sortedPoints[sortedPoints.Count - 2], sortedPoints[sortedPoints.Count - 1] };
            }
            else
            {
                for (var i = 0; i < sortedPoints.Count - 1; i++)
                {
                    var value1 = GetValue(sortedPoints[i], findBy);
                    var value2 = GetValue(sortedPoints[i + 1], findBy);

                    // A value matches when it lies between the falling pair, inclusive at both
                    // ends.
                    if (givenValue >= value2 && givenValue <= value1)
                    {
                        result = new List<ScalingPoint> { sortedPoints[i], sortedPoints[i + 1] };
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Engineering values are read from Y and electrical values from X, which fixes the meaning
        /// of ScalingPoint coordinates for the whole class.
        /// </summary>
        private decimal GetValue(ScalingPoint point, FindBy findBy)
        {
            return findBy == FindBy.EngineeringValue ? point.Y : point.X;
        }

        private enum FindBy
        {
            EngineeringValue,
            ElectricalValue
        }
    }
}

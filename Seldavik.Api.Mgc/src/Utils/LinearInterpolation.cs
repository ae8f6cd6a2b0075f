/*
 * Maps values linearly between electrical and engineering units along the line through a scaling's
 * two calibration points, in either direction.
 */
using Seldavik.Api.SensorDB.Entities.Scalings;

namespace Seldavik.Api.Mgc.Utils
{
    public static class LinearInterpolation
    {
        public static decimal CalculateYfromGivenX(TwoPointScaling twoPointScaling, decimal x)
        {
            // Slope times x plus intercept: with electrical 4..20 and engineering 0..100, the
            // slope is 6.25 and the intercept -25, so x=12 gives 50. Equal electrical points throw
            // DivideByZeroException.
            return (twoPointScaling.EngineeringP2 - twoPointScaling.EngineeringP1)
                   / (twoPointScaling.ElectricalP2 - twoPointScaling.ElectricalP1) * x
                   + (twoPointScaling.ElectricalP2 * twoPointScaling.EngineeringP1 -
                      twoPointScaling.ElectricalP1 * twoPointScaling.EngineeringP2) /
                   (twoPointScaling.ElectricalP2 - twoPointScaling.ElectricalP1);
        }

        public static decimal CalculateXfromGivenY(TwoPointScaling twoPointScaling, decimal y)
        {
            // Inverts the same line as (y - intercept) / slope, so y=50 gives 12 back; equal
            // engineering points make the slope zero and throw.
            return
                (y - (twoPointScaling.ElectricalP2 * twoPointScaling.EngineeringP1 -
                      twoPointScaling.ElectricalP1 * twoPointScaling.EngineeringP2) /
                 (twoPointScaling.ElectricalP2 - twoPointScaling.ElectricalP1))
                / ((twoPointScaling.EngineeringP2 - twoPointScaling.EngineeringP1) /
                   (twoPointScaling.ElectricalP2 - twoPointScaling.ElectricalP1));
        }
    }
}

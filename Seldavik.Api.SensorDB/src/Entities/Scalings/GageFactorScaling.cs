/*
 * Converts between engineering and electrical values with one fixed linear formula, electrical =
 * engineering × BridgeFactor × GageFactor / 4000, and its inverse. Both directions pass through
 * RoundResult, and MaxElectricalRange reuses the forward formula on the two engineering range
 * ends.
 */
using System;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [System.Serializable]
    public class GageFactorScaling : Scaling, IScalingCalculation
    {
        public override ScalingType ScalingType =>
            ScalingType.Gage;

        public decimal GageFactor { get; set; }

        public decimal BridgeFactor { get; set; }

        public decimal MaxElectricalRange
        {
            get
            {
                var minElectricalRange = CalculateElectricalValue(MinEngineeringRange);
                var maxElectricalValue = CalculateElectricalValue(MaxEngineeringRange);
                return Math.Max(Math.Abs(minElectricalRange), Math.Abs(maxElectricalValue));
            }
        }

        public decimal CalculateElectricalValue(decimal engineeringValue)
        {
            // Example: engineering 1000 with BridgeFactor 1 and GageFactor 2 gives 1000 × 1 × 2 /
            // 4000 = 0.5 before rounding.
            var result = (engineeringValue*BridgeFactor*GageFactor)/4000;
            return RoundResult(result);
        }

        public decimal CalculateEngineeringValue(decimal electricalValue)
        {
            // If BridgeFactor or GageFactor is zero, the decimal division throws
            // DivideByZeroException.
            var result = (electricalValue*4000)/(BridgeFactor*GageFactor);
            return RoundResult(result);
        }
    }
}

/*
 * Holds a CanBus scaling as plain data: an Offset and a Factor alongside the inherited engineering
 * unit and range, with no conversion method of its own.
 */
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [System.Serializable]
    public class CanBusScaling : Scaling
    {
        public CanBusScaling()
        {
        }

        /// <summary>
        /// Fills the inherited unit, range and Rms flag as well as Offset and Factor, and does not
        /// check that the range minimum lies below the maximum.
        /// </summary>
        public CanBusScaling(decimal offset, decimal factor, string engineeringUnit, decimal minEngineeringRange,
            decimal maxEngineeringRange, bool isEngineeringRangeRms)
        {
            Offset = offset;
            Factor = factor;
            EngineeringUnit = engineeringUnit;
            MinEngineeringRange = minEngineeringRange;
            MaxEngineeringRange = maxEngineeringRange;
            IsEngineeringRangeRms = isEngineeringRangeRms;
        }

        public override ScalingType ScalingType =>
            ScalingType.CanBus;

        public decimal Offset { get; set; }

        public decimal Factor { get; set; }
    }
}

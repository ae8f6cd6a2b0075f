/*
 * Fixes the generic measurement value base to double samples, passing value, time stamp and state
 * straight to it.
 */
using Seldavik.Api.Common.Entities.Values;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities
{
    public class MeasurementValue : MeasurementValueBase<double>
    {
        public MeasurementValue(double value, double timeStamp, MeasurementValueState state) : base(value, timeStamp, state)
        {
        }
    }
}

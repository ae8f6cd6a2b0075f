using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Values
{
    /// <summary>
    /// Single measurement value including time stamp and status.
    /// </summary>
    public class CanRawMeasurementValue : MeasurementValueBase<CanRawMessage>
    {
        /// <summary>
        /// Create instance with specified parameters.
        /// </summary>
        /// <param name="value">raw CAN message</param>
        /// <param name="timeStamp">message time stamp</param>
        /// <param name="state">signal state</param>
        public CanRawMeasurementValue(CanRawMessage value, double timeStamp, MeasurementValueState state) : base(value, timeStamp, state)
        {
        }
    }
}

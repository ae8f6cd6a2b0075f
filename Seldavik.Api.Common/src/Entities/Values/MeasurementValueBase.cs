using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Values
{
    /// <summary>
    /// Base measurement value.
    /// </summary>
    public abstract class MeasurementValueBase<T>
    {
        /// <summary>
        /// Create a new instance with specified parameters.
        /// </summary>
        /// <param name="value">actual measurement value</param>
        /// <param name="timestamp">actual time stamp</param>
        /// <param name="state">actual signal state</param>
        protected MeasurementValueBase(T value, double timestamp, MeasurementValueState state)
        {
            // The value is stored as given; for reference types such as CanRawMessage the instance
            // is shared, not copied.
            Value = value;
            Timestamp = timestamp;
            State = state;
        }

        /// <summary>
        /// Measured value
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// Measured value's time stamp
        /// </summary>
        public double Timestamp { get; set; }

        /// <summary>
        /// Measured value's signal state
        /// </summary>
        public MeasurementValueState State { get; set; }
    }
}

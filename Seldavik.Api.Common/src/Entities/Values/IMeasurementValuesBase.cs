/*
 * Declares the type-independent side of a measurement value store: timestamp and state arrays,
 * buffer size, updated and total counts, first-only request flags and a buffer overrun flag.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Values
{
    public interface IMeasurementValuesBase
    {
        void ResetBuffers();
        int BufferSize { get; set; }
        bool IsFirstTimeStampOnlyRequested { get; set; }
        bool IsFirstStatusOnlyRequested { get; set; }
        int UpdatedValueCount { get; set; }
        long TotalValueCount { get; }
        double[] Timestamps { get; set; }
        MeasurementValueState[] States { get; set; }
        bool BufferOverrunOccurred { get; set; }
    }
}

/*
 * Declares buffer handling for a signal without naming its value type: a circular buffer with a
 * timeout and a minimum fill count, copying from that buffer, and setting timestamps, values and
 * states directly.
 */
using Seldavik.Api.Common.Entities.Values;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Signals
{
    public interface IGenericSignal
    {
        IMeasurementValuesBase GenericMeasurementValues { get; }
        void CreateGenericCircularBuffer(int bufferTimeout, int minNumberOfBufferedValues);
        void InitGenericMeasurementValues();
        void FreeGenericCircularBuffer();
        void CopyAllValuesFromCircularBufferToMeasurementValues();
        void SetGenericMeasurementValues(double[] timeStamps, double[] measurementValues, MeasurementValueState[] states, int numberOfValuesToAdd);
    }
}

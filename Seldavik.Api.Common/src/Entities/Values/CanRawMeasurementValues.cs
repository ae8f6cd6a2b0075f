namespace Seldavik.Api.Common.Entities.Values
{
    /// <summary>
    /// Buffers measured values for a signal.
    /// </summary>
    public class CanRawMeasurementValues : MeasurementValuesBase<CanRawMessage>
    {
        // intentionally empty

    }
}

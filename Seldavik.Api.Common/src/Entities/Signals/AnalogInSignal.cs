namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Represent a signal from AnalogInChannel that has been synchronously acquired with other signals.
    /// </summary>
    /// <remarks>
    /// Provides all measured values and the special signal related attributes
    /// </remarks>
    public abstract class AnalogInSignal : SyncSignal
    {
    }
}

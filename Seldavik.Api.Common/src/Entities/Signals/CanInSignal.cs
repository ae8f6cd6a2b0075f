namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Represents a single signal of a CAN in channel.
    /// </summary>
    public abstract class CanInSignal : Signal
    {
    }
}

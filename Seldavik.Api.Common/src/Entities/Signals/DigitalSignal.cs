namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Base class for digital signals.
    /// </summary>
    public  abstract class DigitalSignal : Signal
    {
    }
}

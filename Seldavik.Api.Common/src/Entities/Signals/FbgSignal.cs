using Seldavik.Api.Common.Entities.Filters;

namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Represent a signal from <see cref="SyncSignal"/> that has been synchronously
    /// calculated with other signals (measurement signals from AnalogInChannels or
    /// bridge signals from FBG sensors). 
    /// </summary>
    /// <remarks>
    /// Provides all measured values and the special signal related attributes
    /// </remarks>
    public abstract class FbgSignal : SyncSignal
    {  
    }
}

/*
 * Abstract Signal subtype whose constructor only runs Signal's defaults.
 */
namespace Seldavik.Api.Common.Entities.Signals
{
    public abstract class VirtualSignal : Signal
    {
        protected VirtualSignal() : base()
        {
        }
    }
}

namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// Digital Input ChannelSignal
    /// Provides Input or Output Channel Signal 
    /// </summary>
    public abstract class DigitalChannel : Channel, IUnit
    {
        /// <summary>
        /// Unit of the measuring signal
        /// </summary>
        public string Unit { get; set; }
    }
}

namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// Virtual Channel 
    /// </summary>
    public abstract class VirtualChannel : Channel, IUnit
    {
        /// <summary>
        /// Unit of the measuring signal
        /// </summary>
        public string Unit { get; set; }
    }
}

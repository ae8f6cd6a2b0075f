namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// CanOut Channel
    /// </summary>
    /// <remarks>
    /// Hardware support: CX and FX3 series
    /// </remarks>
    /// <remarks>
    /// This channel expects a digital float value input from the CanOut Channel. 
    /// This signal has no scaling, because it is corresponding to CAN DBC file and its header.
    /// </remarks>
    public abstract class CanOutChannel : Channel, IUnit
    {
        /// <summary>
        /// Unit of the measuring signal
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Specifies if the channel is activated or not
        /// </summary>
        public bool IsActivated { get; set; }
    }
}

namespace Seldavik.Api.Mgc.Channels
{
    /// <summary>
    /// An MGCplus channel, located by the slot of its amplifier and its position (connector) on that amplifier.
    /// </summary>
    public interface IMgcChannel
    {
        /// <summary>
        /// slot number of the amplifier
        /// </summary>
        int Slot { get; }

        /// <summary>
        /// connector position within the slot
        /// </summary>
        int Position { get; }
    }
}

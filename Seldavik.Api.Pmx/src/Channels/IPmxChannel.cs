namespace Seldavik.Api.Pmx.Channels
{
    /// <summary>
    /// A PMX channel, located by the slot of its amplifier card and its position (connector) on that card.
    /// </summary>
    public interface IPmxChannel
    {
        /// <summary>
        /// slot number of the amplifier card
        /// </summary>
        int Slot { get; }

        /// <summary>
        /// connector position within the slot
        /// </summary>
        int Position { get; }
    }
}

namespace Seldavik.Api.Pmx.Signals
{
    /// <summary>
    /// A PMX signal, located by the slot of its amplifier card and its position (connector) on that card.
    /// </summary>
    public interface IPmxSignal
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

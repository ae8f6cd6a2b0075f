namespace Seldavik.Api.Mgc.Signals
{
    /// <summary>
    /// An MGCplus signal, located by the slot of its amplifier and its position (connector) on that amplifier.
    /// </summary>
    public interface IMgcSignal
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

namespace Seldavik.Api.Mgc.Connectors
{
    /// <summary>
    /// An MGCplus connector, located by the slot of its amplifier and its position (connector) on that amplifier.
    /// </summary>
    public interface IMgcConnector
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

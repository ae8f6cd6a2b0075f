namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Byte order of mode signal data; 0 is little-endian Intel, 1 big-endian Motorola.
    /// </summary>
    public enum ModeSignalByteOrder
    {
        /// <summary>
        /// E_MODE_SIGNAL_BYTE_ORDER_SELECTION_INTEL (0)
        /// </summary>
        Intel = 0,

        /// <summary>
        /// E_MODE_SIGNAL_BYTE_ORDER_SELECTION_MOTOROLA (1)
        /// </summary>
        Motorola = 1
    }
}

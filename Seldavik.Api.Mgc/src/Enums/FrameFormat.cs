namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// CAN identifier length; 0 means 11-bit standard, 1 means 29-bit extended.
    /// </summary>
    public enum FrameFormat
    {
        /// <summary>
        /// E_STANDARD_FRAME_FORMAT_11_BIT (0)
        /// </summary>
        Standard_11BitID = 0,

        /// <summary>
        /// E_EXTENDED_FRAME_FORMAT_29_BIT (1)
        /// </summary>
        Extended_29BitID = 1
    }
}

namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// the available options for the channel's data format
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// The values 1, 2 and 4 are not consecutive, so do not derive them from an index.
        /// </summary>
        SignedInt = 1,

        UnsignedInt = 2,

        Float = 4
    }
}

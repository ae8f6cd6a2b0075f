namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// the enum to list all supported byte orders
    /// </summary>
    public enum ByteOrder
    {
        /// <summary>
        /// Least significant byte first.
        /// </summary>
        Intel = 0,

        /// <summary>
        /// Most significant byte first.
        /// </summary>
        Motorola = 1
    }
}

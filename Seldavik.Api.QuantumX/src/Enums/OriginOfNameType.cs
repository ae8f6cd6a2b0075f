namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Value for <see cref="QuantumXModuleInfoProperties.ModuleOriginOfName"/>.
    /// </summary>
    public enum OriginOfNameType
    {
        /// <summary>
        /// Default.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Manual.
        /// </summary>
        User = 1,

        /// <summary>
        /// By Teds.
        /// </summary>
        Teds = 2,

        /// <summary>
        /// Unknown. That may appear when reading the parameter once.
        /// </summary>
        Unknown = 3
    }
}

using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.TedsUsageMode"/>.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum QuantumXTedsUsageMode
    {
        /// <summary>
        /// Teds is not supported by module.
        /// </summary>
        [AdditionalValue("-1")]
        NotSupported = int.MaxValue,

        /// <summary>
        /// Ignore Teds.
        /// </summary>
        [AdditionalValue("0")]
        Ignore = 0,

        /// <summary>
        /// Use if available.
        /// </summary>
        [AdditionalValue("1")]
        UseIfAvailable = 2,

        /// <summary>
        /// Use required.
        /// </summary>
        [AdditionalValue("2")]
        UseRequired = 3
    }
}

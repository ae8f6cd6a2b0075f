using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.DataRateDomain"/>.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum QuantumXDataRateDomainType
    {
        /// <summary>
        /// Classic.
        /// </summary>
        [AdditionalValue("0")]
        Classic = 0,

        /// <summary>
        /// Decimal.
        /// </summary>
        [AdditionalValue("2")]
        Decimal = 2,

        /// <summary>
        /// Binary.
        /// </summary>
        [AdditionalValue("3")]
        Binary = 3
    }
}

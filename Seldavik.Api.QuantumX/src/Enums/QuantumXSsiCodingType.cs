using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.SsiCodingType"/>.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum QuantumXSsiCodingType
    {
        /// <summary>
        /// Gray.
        /// </summary>
        [AdditionalValue("0")]
        Gray = 0,

        /// <summary>
        /// Dual.
        /// </summary>
        [AdditionalValue("1")]
        Dual = 1
    }
}

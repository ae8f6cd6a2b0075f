using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.CarrierFrequencyType"/>.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum QuantumXCarrierFrequencyType
    {
        /// <summary>
        /// Automatic carrier frequency.
        /// </summary>
        [AdditionalValue("0")]
        Auto = 0,

        /// <summary>
        /// Fixed carrier frequency.
        /// </summary>
        [AdditionalValue("2")]
        Dc = 1,

        /// <summary>
        /// Auto AC supply.
        /// </summary>
        [AdditionalValue("1")]
        AutoAc = 7
    }
}

using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.Polarity"/>.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum QuantumXPolarityType
    {
        /// <summary>
        /// Not inverted.
        /// </summary>
        [AdditionalValue("0")]
        NotInverted = 0,

        /// <summary>
        /// Inverted.
        /// </summary>
        [AdditionalValue("1")]
        Inverted = 1
    }
}

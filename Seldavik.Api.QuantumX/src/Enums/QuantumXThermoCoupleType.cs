using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.ThermoCoupleType"/>.
    /// </summary>
    [AdditionalValueType(typeof(string))]
    internal enum QuantumXThermoCoupleType
    {
        /// <summary>
        /// B.
        /// </summary>
        [AdditionalValue("B")]
        B = 0,

        /// <summary>
        /// C.
        /// </summary>
        [AdditionalValue("C")]
        C = 8,

        /// <summary>
        /// E.
        /// </summary>
        [AdditionalValue("E")]
        E = 1,

        /// <summary>
        /// J.
        /// </summary>
        [AdditionalValue("J")]
        J = 2,

        /// <summary>
        /// K.
        /// </summary>
        [AdditionalValue("K")]
        K = 3,

        /// <summary>
        /// N.
        /// </summary>
        [AdditionalValue("N")]
        N = 4,

        /// <summary>
        /// R.
        /// </summary>
        [AdditionalValue("R")]
        R = 5,

        /// <summary>
        /// S.
        /// </summary>
        [AdditionalValue("S")]
        S = 6,

        /// <summary>
        /// T.
        /// </summary>
        [AdditionalValue("T")]
        T = 7,
    }
}

using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.PtType"/>.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum QuantumXPtType
    {
        /// <summary>
        /// Pt10.
        /// </summary>
        [AdditionalValue("10")]
        Pt10 = 0,

        /// <summary>
        /// Pt100.
        /// </summary>
        [AdditionalValue("100")]
        Pt100 = 1,

        /// <summary>
        /// Pt500.
        /// </summary>
        [AdditionalValue("500")]
        Pt500 = 2,

        /// <summary>
        /// Pt1000.
        /// </summary>
        [AdditionalValue("1000")]
        Pt1000 = 3
    }
}

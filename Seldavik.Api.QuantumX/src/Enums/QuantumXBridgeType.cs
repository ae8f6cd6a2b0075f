using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.ModuleBridgeType"/>.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum QuantumXBridgeType
    {
        /// <summary>
        /// Full bridge
        /// </summary>
        [AdditionalValue("0")]
        FullBridge = 4,

        /// <summary>
        /// Half bridge
        /// </summary>
        [AdditionalValue("1")]
        HalfBridge = 2,

        /// <summary>
        /// Quarter bridge
        /// </summary>
        [AdditionalValue("2")]
        QuarterBridge = 1
    }
}

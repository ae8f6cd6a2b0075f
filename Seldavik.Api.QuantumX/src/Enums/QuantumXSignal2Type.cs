using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.SignalEnvelopeType"/>.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum QuantumXSignal2Type
    {
        /// <summary>
        /// Off.
        /// </summary>
        [AdditionalValue("0")]
        Off = 0,

        /// <summary>
        /// Dynamic.
        /// </summary>
        [AdditionalValue("1")]
        Dynamic = 1,

        /// <summary>
        /// Static.
        /// </summary>
        [AdditionalValue("2")]
        Static = 2
    }
}

using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for checking <see cref="QuantumXModuleInfoProperties.Direction"/>.
    /// </summary>
    [AdditionalValueType(typeof(string))]
    internal enum QuantumXDirectionType
    {
        /// <summary>
        /// Digital input.
        /// </summary>
        [AdditionalValue("DigitalIn")]
        DigitalIn = 0,

        /// <summary>
        /// DIgital output.
        /// </summary>
        [AdditionalValue("DigitalOut")]
        DigitalOut = 1
    }
}

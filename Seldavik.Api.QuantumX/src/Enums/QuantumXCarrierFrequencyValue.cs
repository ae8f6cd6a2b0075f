using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for the carrier frequency in Hz.
    /// </summary>
    [AdditionalValueType(typeof(decimal))]
    internal enum QuantumXCarrierFrequencyValue
    {
        /// <summary>
        /// 75 Hz.
        /// </summary>
        [AdditionalValue("75")]
        Hz75 = 2,

        /// <summary>
        /// 600 Hz.
        /// </summary>
        [AdditionalValue("600")]
        Hz600 = 3,

        /// <summary>
        /// 1200 Hz.
        /// </summary>
        [AdditionalValue("1200")]
        Hz1200 = 4,

        /// <summary>
        /// 4800 Hz.
        /// </summary>
        [AdditionalValue("4800")]
        Hz4800 = 5,

        /// <summary>
        /// 9600 Hz.
        /// </summary>
        [AdditionalValue("9600")]
        Hz9600 = 6,

        /// <summary>
        /// 225 Hz.
        /// </summary>
        [AdditionalValue("225")]
        Hz225 = 8
    }
}

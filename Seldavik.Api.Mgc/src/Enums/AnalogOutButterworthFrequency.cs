/*
 * Butterworth-filter cutoff choices for an analog output, each integer code paired with its cutoff
 * in hertz as a decimal AdditionalValue string.
 */
using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// the analog out signal output filter options
    /// </summary>
    [AdditionalValueType(typeof(decimal))]
    internal enum AnalogOutButterworthFrequency
    {
        [AdditionalValue("10.0")]
        Hz10 = 941,

        [AdditionalValue("20.0")]
        Hz20_0 = 945,

        [AdditionalValue("40.0")]
        Hz40_0 = 948,

        [AdditionalValue("80.0")]
        Hz80 = 953,

        [AdditionalValue("250.0")]
        Hz250 = 959,

        [AdditionalValue("500.0")]
        Hz500 = 962,

        [AdditionalValue("1000.0")]
        Hz1000 = 969,

        /// <summary>
        /// Hz1500 is the highest cutoff here, and the codes rise with the frequency.
        /// </summary>
        [AdditionalValue("1500.0")]
        Hz1500 = 972
    }
}

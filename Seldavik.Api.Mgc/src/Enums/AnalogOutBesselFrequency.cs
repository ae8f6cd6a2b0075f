/*
 * Bessel-filter cutoff choices for an analog output: each integer value is a code, and its
 * AdditionalValue string gives the cutoff in hertz as a decimal.
 */
using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// the analog out signal output filter options
    /// </summary>
    [AdditionalValueType(typeof(decimal))]
    internal enum AnalogOutBesselFrequency
    {
        [AdditionalValue("0.050")]
        Hz0_05 = 908,

        [AdditionalValue("0.100")]
        Hz0_1 = 914,

        [AdditionalValue("0.200")]
        Hz0_2 = 917,

        [AdditionalValue("0.500")]
        Hz0_5 = 921,

        [AdditionalValue("1.25")]
        Hz1_25 = 929,

        [AdditionalValue("2.5")]
        Hz2_5 = 932,

        [AdditionalValue("5.0")]
        Hz5_0 = 935,

        /// <summary>
        /// Hz10, Hz20_0 and Hz40_0 share their integer codes with the same-named
        /// AnalogOutButterworthFrequency members, so a code alone does not reveal the filter type.
        /// </summary>
        [AdditionalValue("10.0")]
        Hz10 = 941,

        [AdditionalValue("20.0")]
        Hz20_0 = 945,

        [AdditionalValue("40.0")]
        Hz40_0 = 948,

        [AdditionalValue("100.0")]
        Hz100 = 955,

        [AdditionalValue("200.0")]
        Hz200 = 958,

        [AdditionalValue("400.0")]
        Hz400 = 961,

        [AdditionalValue("900.0")]
        Hz900 = 968
    }
}

using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Pmx.Enums
{
    /// <summary>
    /// Cut-off frequency codes of the Bessel and Butterworth signal filters; the additional value is the frequency in Hz.
    /// </summary>
    [AdditionalValueType(typeof(decimal))]
    internal enum FilterFrequency
    {
        /// <summary>
        /// 0.1 Hz
        /// </summary>
        [AdditionalValue("0.1")]
        Hz0_1 = 1,
        /// <summary>
        /// 0.2 Hz
        /// </summary>
        [AdditionalValue("0.2")]
        Hz0_2 = 2,
        /// <summary>
        /// 0.5 Hz
        /// </summary>
        [AdditionalValue("0.5")]
        Hz0_5 = 3,
        /// <summary>
        /// 1 Hz
        /// </summary>
        [AdditionalValue("1")]
        Hz1 = 4,
        /// <summary>
        /// 2 Hz
        /// </summary>
        [AdditionalValue("2")]
        Hz2 = 5,
        /// <summary>
        /// 5 Hz
        /// </summary>
        [AdditionalValue("5")]
        Hz5 = 6,
        /// <summary>
        /// 10 Hz
        /// </summary>
        [AdditionalValue("10")]
        Hz10 = 7,
        /// <summary>
        /// 20 Hz
        /// </summary>
        [AdditionalValue("20")]
        Hz20 = 8,
        /// <summary>
        /// 50 Hz
        /// </summary>
        [AdditionalValue("50")]
        Hz50 = 9,
        /// <summary>
        /// 100 Hz
        /// </summary>
        [AdditionalValue("100")]
        Hz100 = 10,
        /// <summary>
        /// 200 Hz
        /// </summary>
        [AdditionalValue("200")]
        Hz200 = 11,
        /// <summary>
        /// 500 Hz
        /// </summary>
        [AdditionalValue("500")]
        Hz500 = 12,
        /// <summary>
        /// 1000 Hz
        /// </summary>
        [AdditionalValue("1000")]
        Hz1000 = 13,
        /// <summary>
        /// 2000 Hz
        /// </summary>
        [AdditionalValue("2000")]
        Hz2000 = 14
    }
}

using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Pmx.Enums
{
    /// <summary>
    /// Sample rate codes of a measurement group; the additional value is the rate in Hz.
    /// </summary>
    [AdditionalValueType(typeof(decimal))]
    internal enum SampleRate
    {
        /// <summary>
        /// 1 Hz
        /// </summary>
        [AdditionalValue("1.0")]
        _1Hz = 1,
        /// <summary>
        /// 2 Hz
        /// </summary>
        [AdditionalValue("2.0")]
        _2Hz = 2,
        /// <summary>
        /// 5 Hz
        /// </summary>
        [AdditionalValue("5.0")]
        _5Hz = 3,
        /// <summary>
        /// 10 Hz
        /// </summary>
        [AdditionalValue("10.0")]
        _10Hz = 4,
        /// <summary>
        /// 20 Hz
        /// </summary>
        [AdditionalValue("20.0")]
        _20Hz = 5,
        /// <summary>
        /// 50 Hz
        /// </summary>
        [AdditionalValue("50.0")]
        _50Hz = 6,
        /// <summary>
        /// 100 Hz
        /// </summary>
        [AdditionalValue("100.0")]
        _100Hz = 7,
        /// <summary>
        /// 200 Hz
        /// </summary>
        [AdditionalValue("200.0")]
        _200Hz = 8,
        /// <summary>
        /// 500 Hz
        /// </summary>
        [AdditionalValue("500.0")]
        _500Hz = 9,
        /// <summary>
        /// 1000 Hz
        /// </summary>
        [AdditionalValue("1000.0")]
        _1000Hz = 10,
        /// <summary>
        /// 2000 Hz
        /// </summary>
        [AdditionalValue("2000.0")]
        _2000Hz = 11
    }
}

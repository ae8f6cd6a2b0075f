using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Pmx.Enums
{
    /// <summary>
    /// Clock frequency codes of an SSI input; the additional value is the clock frequency in Hz.
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum SsiBaudRate
    {
        /// <summary>
        /// 100 kHz
        /// </summary>
        [AdditionalValue("100000")]
        _100kHz = 0,
        /// <summary>
        /// 200 kHz
        /// </summary>
        [AdditionalValue("200000")]
        _200kHz = 1,
        /// <summary>
        /// 500 kHz
        /// </summary>
        [AdditionalValue("500000")]
        _500kHz = 2,
        /// <summary>
        /// 1 MHz
        /// </summary>
        [AdditionalValue("1000000")]
        _1MHz = 3
    }
}

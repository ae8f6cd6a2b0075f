using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// the enum to list all supported baud rates for a can based amplifier module
    /// </summary>
    [AdditionalValueType(typeof(int))]
    internal enum BaudRate
    {
        /// <summary>The BaudRate 10000</summary>
        [AdditionalValue("10000")]
        Bd_10000 = 1409,

        /// <summary>The BaudRate 20000</summary>
        [AdditionalValue("20000")]
        Bd_20000 = 1411,

        /// <summary>The BaudRate 50000</summary>
        [AdditionalValue("50000")]
        Bd_50000 = 1413,

        /// <summary>The BaudRate 100000</summary>
        [AdditionalValue("100000")]
        Bd_100000 = 1427,

        /// <summary>The BaudRate 125000</summary>
        [AdditionalValue("125000")]
        Bd_125000 = 1417,

        /// <summary>The BaudRate 250000</summary>
        [AdditionalValue("250000")]
        Bd_250000 = 1419,

        /// <summary>The BaudRate 500000</summary>
        [AdditionalValue("500000")]
        Bd_500000 = 1421,

        /// <summary>The BaudRate 1000000</summary>
        [AdditionalValue("1000000")]
        Bd_1000000 = 1424
    }
}

using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Excitation of bridge and potentiometer sensors, given by the sensor adaptation code (field 0
    /// of the adaptation reply); the additional value is the excitation in V.
    /// </summary>
    [AdditionalValueType(typeof(decimal))]
    internal enum ExcitationAmplitude
    {
        /// <summary>
        /// 11 0.5 V
        /// </summary>
        [AdditionalValue("0.5")]
        _0_5V = 11,
        /// <summary>
        /// 12 1 V
        /// </summary>
        [AdditionalValue("1.0")]
        _1V = 12,
        /// <summary>
        /// 13 2.5 V
        /// </summary>
        [AdditionalValue("2.5")]
        _2_5V = 13,
        /// <summary>
        /// 14 5 V
        /// </summary>
        [AdditionalValue("5.0")]
        _5V = 14,
        /// <summary>
        /// 15 10 V
        /// </summary>
        [AdditionalValue("10.0")]
        _10V = 15
    }
}

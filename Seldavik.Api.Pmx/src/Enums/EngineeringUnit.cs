using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Pmx.Enums
{
    /// <summary>
    /// Engineering unit codes of a connector; the additional value is the unit text.
    /// </summary>
    [AdditionalValueType(typeof(string))]
    internal enum EngineeringUnit
    {
        /// <summary>
        /// unit V
        /// </summary>
        [AdditionalValue("V")]
        V = 1,
        /// <summary>
        /// unit mV
        /// </summary>
        [AdditionalValue("mV")]
        mV = 2,
        /// <summary>
        /// unit mA
        /// </summary>
        [AdditionalValue("mA")]
        mA = 3,
        /// <summary>
        /// unit mV/V
        /// </summary>
        [AdditionalValue("mV/V")]
        mV_V = 4,
        /// <summary>
        /// unit N
        /// </summary>
        [AdditionalValue("N")]
        N = 5,
        /// <summary>
        /// unit kN
        /// </summary>
        [AdditionalValue("kN")]
        kN = 6,
        /// <summary>
        /// unit kg
        /// </summary>
        [AdditionalValue("kg")]
        kg = 7,
        /// <summary>
        /// unit t
        /// </summary>
        [AdditionalValue("t")]
        t = 8,
        /// <summary>
        /// unit bar
        /// </summary>
        [AdditionalValue("bar")]
        bar = 9,
        /// <summary>
        /// unit Hz
        /// </summary>
        [AdditionalValue("Hz")]
        Hz = 10,
        /// <summary>
        /// unit °C
        /// </summary>
        [AdditionalValue("°C")]
        degC = 11,
        /// <summary>
        /// unit mm
        /// </summary>
        [AdditionalValue("mm")]
        mm = 12,
        /// <summary>
        /// unit m
        /// </summary>
        [AdditionalValue("m")]
        m = 13,
        /// <summary>
        /// unit %
        /// </summary>
        [AdditionalValue("%")]
        Percent = 14,
        /// <summary>
        /// unit Nm
        /// </summary>
        [AdditionalValue("Nm")]
        Nm = 15,
        /// <summary>
        /// unit µm/m
        /// </summary>
        [AdditionalValue("µm/m")]
        um_m = 16,
        /// <summary>
        /// unit s
        /// </summary>
        [AdditionalValue("s")]
        s = 17,
        /// <summary>
        /// a unit text set on the device (code 2000, see MEASVALBUFFERSIZE)
        /// </summary>
        [AdditionalValue("")]
        UserDefined = 2000
    }
}

namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// "See ""MGC plus – Enumerations"""
    /// </summary>
    internal enum TransducerSensitivity
    {
        /// <summary>
        /// 778 4 mV/V
        /// </summary>
        _4mVV = 778,
        /// <summary>
        /// 774 100 mV/V
        /// </summary>
        _100mVV = 774,
        /// <summary>
        /// 776 1000 mV/V
        /// </summary>
        _1000mVV = 776
    }
}

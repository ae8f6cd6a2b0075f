namespace Seldavik.Api.Pmx.Enums
{
    /// <summary>
    /// Sensitivity codes of a bridge input, appended to the bridge setup command and reported as the
    /// application field of the sensor adaptation query.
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

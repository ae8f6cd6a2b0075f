namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// E_LIMITS_OPERATING_DIRECTION
    /// </summary>
    public enum LimitSwitchOperatingDirection
    {
        /// <summary>
        /// Error
        /// </summary>
        Off = -1,

        /// <summary>
        /// E_LIMITS_TRIGGER_WHEN_ABOVE_LIMIT (130)
        /// </summary>
        AboveLimit = 130,

        /// <summary>
        /// E_LIMITS_TRIGGER_WHEN_BELOW_LIMIT (131)
        /// </summary>
        BelowLimit = 131,

        /// <summary>
        /// E_LIMITS_TRIGGER_WHEN_IN_BAND (132)
        /// </summary>
        InBand = 132,

        /// <summary>
        /// E_LIMITS_TRIGGER_WHEN_OUT_OF_BAND (133)
        /// </summary>
        OutOfBand = 133
    }
}

namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Selects whether gross or net measured values are used; integers are device codes.
    /// </summary>
    public enum MeasurementSignalType
    {
        /// <summary>
        /// E_GROSS_SIGNAL_TYPE (214)
        /// </summary>
        GrossSignalType = 214,

        /// <summary>
        /// E_NET_SIGNAL_TYPE (215)
        /// </summary>
        NetSignalType = 215
    }
}

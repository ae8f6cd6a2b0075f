namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Sync states beyond the trigger operation modes (E_TRIGGER_OPERATION_MODE 6711-6713).
    /// </summary>
    public enum SyncOption
    {
        /// <summary>
        /// The device is its own NTP server. 6714
        /// </summary>
        InternalNTPServer = 6714
    }
}

namespace Seldavik.Api.Common.Messaging
{
    /// <summary>
    /// Why a change event was raised.
    /// </summary>
    public enum ChangeReason
    {
        /// <summary>
        /// No reason given.
        /// </summary>
        Unspecific = 0,

        /// <summary>
        /// The user changed it through the API.
        /// </summary>
        User = 1,

        /// <summary>
        /// The device reported an update.
        /// </summary>
        Update = 2,

        /// <summary>
        /// The device was read again (connect, reconnect, disconnect).
        /// </summary>
        Refresh = 3
    }
}

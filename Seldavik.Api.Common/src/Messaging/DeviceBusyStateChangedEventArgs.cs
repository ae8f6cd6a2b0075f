namespace Seldavik.Api.Common.Messaging
{
    using Enums;
    using DataTransferObjects;

    /// <summary>
    /// Busy-state notices always report ChangeReason.Unspecific; the cause travels in
    /// DeviceBusyStateChange instead.
    /// </summary>
    public class DeviceBusyStateChangedEventArgs : DeviceEventArgs
    {
        #region Constructor
        public DeviceBusyStateChangedEventArgs(string uniqueDeviceId, DeviceBusyStateChange deviceBusyStateChange)
            : base(uniqueDeviceId, ChangeReason.Unspecific)
        {
            DeviceBusyStateChange = deviceBusyStateChange;
        }
        #endregion

        /// <summary>
        /// The task that causes the change of the busy state
        /// </summary>
        public DeviceBusyStateChange DeviceBusyStateChange { get;}
    }
}

namespace Seldavik.Api.Common.Messaging
{
    using Enums;

    /// <summary>
    /// Unlike most payloads here, both names have public setters, so a handler can change them for
    /// later listeners.
    /// </summary>
    public class DeviceNameEventArgs : DeviceEventArgs
    {
        public DeviceNameEventArgs(string uniqueDeviceID, string oldName, string newName, ChangeReason reason = ChangeReason.Unspecific)
            : base(uniqueDeviceID, reason)
        {
            OldName = oldName;
            NewName = newName;
        }


        /// <summary>
        /// The old Name of the Device before the change happened.
        /// </summary>
        public string OldName { get; set; }

        /// <summary>
        /// The new Name of the Device after the change.
        /// </summary>
        public string NewName { get; set; }
    }
}

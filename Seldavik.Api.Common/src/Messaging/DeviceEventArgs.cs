/*
 * Base event data shared by the device-related event arguments: a device id and a ChangeReason,
 * both set once in the constructor.
 */
using System;

namespace Seldavik.Api.Common.Messaging
{
    using Seldavik.Api.Common.Enums;

    public class DeviceEventArgs : EventArgs
    {
        #region Constructor
        /// <summary>
        /// Reason is optional and defaults to ChangeReason.Unspecific; subclasses pass their own
        /// value or a fixed one.
        /// </summary>
        public DeviceEventArgs(string uniqueDeviceID, ChangeReason reason = ChangeReason.Unspecific)
        {
            UniqueDeviceID = uniqueDeviceID;
            Reason = reason;
        }
        #endregion

        /// <summary>
        /// Private setter means the value can change only inside this class, and here only the
        /// constructor assigns it.
        /// </summary>
        public string UniqueDeviceID { get; private set; }

        public ChangeReason Reason { get; private set; }
    }
}

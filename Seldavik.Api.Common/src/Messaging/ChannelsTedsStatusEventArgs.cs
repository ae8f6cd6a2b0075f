/*
 * Event data pairing a device id with a list of ChannelTedsChange entries; the change reason falls
 * back to ChangeReason.Unspecific when the caller leaves it out.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging
{
    using Enums;
    using DataTransferObjects;

    public class ChannelsTedsStatusEventArgs : DeviceEventArgs
    {
        #region Constructor
        public ChannelsTedsStatusEventArgs(string uniqueDeviceID, List<ChannelTedsChange> tedsValidationValueTypes, ChangeReason reason = ChangeReason.Unspecific)
            : base(uniqueDeviceID, reason)
        {
            // Stores the caller's list reference without copying or null checking, so a null
            // argument stays null in the property.
            TedsValidationValueTypes = tedsValidationValueTypes;
        }
        #endregion

        /// <summary>
        /// A list of channels for which the teds status change
        /// </summary>
        public List<ChannelTedsChange> TedsValidationValueTypes { get;  }
    }
}

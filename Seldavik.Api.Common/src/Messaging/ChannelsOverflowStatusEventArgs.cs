namespace Seldavik.Api.Common.Messaging
{
    using System.Collections.Generic;

    using Seldavik.Api.Common.Enums;
    using Seldavik.Api.Common.Messaging.DataTransferObjects;

    /// <summary>
    /// Event type for notifications about changes of the "in overflow" status of channels.
    /// </summary>
    public class ChannelsOverflowStatusEventArgs : DeviceEventArgs
    {
        /// <summary>Initializes a new instance of the ChannelsOverflowStatusEventArgs class.</summary>
        /// <param name="uniqueDeviceID">Device ID.</param>
        /// <param name="channelsOverflowState">"In overflow" status for multiple channels.</param>
        /// <param name="reason">Event origin reason.</param>
        public ChannelsOverflowStatusEventArgs(
            string uniqueDeviceID,
            List<ChannelOverflowChange> channelsOverflowState,
            ChangeReason reason = ChangeReason.Unspecific)
            : base(uniqueDeviceID, reason)
        {
            // The list is stored as passed, not copied, so later changes by the caller show
            // through this property; a null list is kept as null.
            this.ChannelsOverflowState = channelsOverflowState;
        }

        /// <summary>Gets the "in overflow" status for multiple channels.</summary>
        public List<ChannelOverflowChange> ChannelsOverflowState { get; }
    }
}

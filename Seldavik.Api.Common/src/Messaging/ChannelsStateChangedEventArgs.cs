/*
 * Event data naming a device and the list of ChannelStateChange entries raised with it; the
 * constructor takes no reason argument, so Reason is fixed to ChangeReason.Unspecific.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging
{
    using Enums;
    using DataTransferObjects;

    public class ChannelsStateChangedEventArgs : DeviceEventArgs
    {
        #region Constructor
        public ChannelsStateChangedEventArgs(string uniqueDeviceId, List<ChannelStateChange> channelsStateChanges)
            : base(uniqueDeviceId, ChangeReason.Unspecific)
        {
            // The caller's list reference is kept as is, so later edits to that list remain
            // visible through this property.
            ChannelsStateChanges = channelsStateChanges;
        }
        #endregion

        /// <summary>
        /// A list of channels for which the state(valid status) change
        /// </summary>
        public List<ChannelStateChange> ChannelsStateChanges { get; }
    }
}

using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging
{
    using Enums;

    /// <summary>
    /// Base for per-channel notices; the id list is kept by reference and may be null.
    /// </summary>
    public class ChannelsEventArgs : DeviceEventArgs
    {

        public ChannelsEventArgs(string uniqueDeviceID, List<string> uniqueChannelIDs, ChangeReason reason = ChangeReason.Unspecific)
            : base(uniqueDeviceID, reason)
        {
            UniqueChannelIDs = uniqueChannelIDs;
        }


        /// <summary>
        /// List of unique Channel IDs the change to which this event belongs to.
        /// </summary>
        public List<string> UniqueChannelIDs { get; }
    }
}

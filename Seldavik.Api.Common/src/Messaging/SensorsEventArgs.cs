/*
 * Event data for a sensor change on channels: ChannelsEventArgs keeps the device id, affected
 * channel ids and reason, and this class adds previous sensor values per channel.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Messaging
{
    using DataTransferObjects;
    using Enums;

    public class SensorsEventArgs : ChannelsEventArgs
    {
        /// <summary>
        /// Reason is required here, unlike the optional reason in ChannelsEventArgs, so the default
        /// Unspecific applies only if passed explicitly.
        /// </summary>
        public SensorsEventArgs(string uniqueDeviceId, List<ChannelSensorValueChange> oldSensorsByUniqueChannelIDs, List<string> uniqueChannelIDs, ChangeReason reason)
            : base(uniqueDeviceId, uniqueChannelIDs, reason)
        {
            OldSensorsByUniqueChannelIDs = oldSensorsByUniqueChannelIDs;
        }

        /// <summary>
        /// A list holding the old values and the corresponding
        /// channel ids
        /// </summary>
        public List<ChannelSensorValueChange> OldSensorsByUniqueChannelIDs { get; }
    }
}

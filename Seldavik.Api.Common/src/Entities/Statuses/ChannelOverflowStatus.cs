/*
 * Overflow status of a channel, tagged StatusType.Overflow; besides the original ID, the channel
 * is its only source part.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Statuses
{
    public class ChannelOverflowStatus : DeviceStatus
    {
        public ChannelOverflowStatus(int originalId, ChannelOverflowValueType value, Channel channel) : base(originalId, null, channel, null)
        {
            Value = value;
            StatusType = StatusType.Overflow;
        }
        /// <summary>
        /// The internal setter lets code in this assembly change the value of an existing status.
        /// </summary>
        public ChannelOverflowValueType Value { get; internal set; }


        /// <summary>
        /// Requires the same source, a ChannelOverflowStatus (or subclass, since `as` is used) and
        /// an equal Value.
        /// </summary>
        public override bool IsEqual(DeviceStatus status)
        {
            if (status.HasSameSource(this))
            {
                var statusCasted = status as ChannelOverflowStatus;
                if (statusCasted != null)
                {
                    return (Value == statusCasted.Value);
                }
            }
            return false;
        }
    }
}

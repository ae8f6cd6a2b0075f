/*
 * Connection status of a channel, tagged StatusType.Connected; besides the original ID, the
 * channel is its only source part.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Statuses
{
    public class ChannelConnectedStatus : DeviceStatus
    {
        public ChannelConnectedStatus(int originalId, ChannelConnectedValueType value, Channel channel) : base(originalId, null, channel, null)
        {
            Value = value;
            StatusType = StatusType.Connected;
        }
        /// <summary>
        /// Get-only, so the value is fixed at construction, unlike the internal setters of the
        /// other statuses.
        /// </summary>
        public ChannelConnectedValueType Value { get; }


        /// <summary>
        /// Equal only when HasSameSource matches and the other status is a ChannelConnectedStatus
        /// with the same Value; any other type gives false.
        /// </summary>
        public override bool IsEqual(DeviceStatus status)
        {
            if (status.HasSameSource(this))
            {
                var statusCasted = status as ChannelConnectedStatus;
                if (statusCasted != null)
                {
                    return (Value == statusCasted.Value);
                }
            }
            return false;
        }
    }
}

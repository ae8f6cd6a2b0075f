/*
 * Status reporting a channel's measured-value validity, always typed StatusType.Invalid, with null
 * passed as the second base argument.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Statuses
{
    public class ChannelInvalidStatus : DeviceStatus
    {
        public ChannelInvalidStatus(int originalId, ChannelInvalidValueType value, Channel channel) 
            : base(originalId, null, channel)
        {
            this.Value = value;
            this.StatusType = StatusType.Invalid;
        }

        public ChannelInvalidValueType Value { get; internal set; }

        /// <summary>
        /// Equal only when HasSameSource holds, the other status is also a ChannelInvalidStatus,
        /// and both Values match, e.g. MeasValInvalid against NoMeasValInvalid gives false.
        /// </summary>
        public override bool IsEqual(DeviceStatus status)
        {
            if (this.HasSameSource(status))
            {
                if (status is ChannelInvalidStatus networkStatus)
                {
                    return this.Value == networkStatus.Value;
                }
            }

            return false;
        }
    }
}

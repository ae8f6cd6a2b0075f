/*
 * TEDS validation status of a channel, compared by source and validation value.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Statuses
{
    public class ChannelTedsStatus : DeviceStatus
    {
        public ChannelTedsStatus(int originalID, TedsValidationValueType value, Channel channel) : base(originalID, null, channel, null)
        {
            Value = value;
            StatusType = StatusType.Teds;
        }
        public TedsValidationValueType Value { get; internal set; }


        public override bool IsEqual(DeviceStatus status)
        {
            // The && chain short-circuits, so the cast runs only after the source and type checks
            // pass, and another status type returns false instead of throwing.
            return status.HasSameSource(this) && status is ChannelTedsStatus && this.Value == ((ChannelTedsStatus)status).Value;
        }
    }
}

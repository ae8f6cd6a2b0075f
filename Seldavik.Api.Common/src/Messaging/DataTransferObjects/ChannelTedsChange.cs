/*
 * Reports a new TEDS validation state for a channel identified by id; the state is fixed at
 * construction because the property has no setter.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class ChannelTedsChange : ChannelChange
    {
        public ChannelTedsChange(string channelId, TedsValidationValueType tedsValidationValueType)
            : base(channelId)
        {
            TedsValidationValueType = tedsValidationValueType;
        }
        
        public TedsValidationValueType TedsValidationValueType { get; }
    }
}

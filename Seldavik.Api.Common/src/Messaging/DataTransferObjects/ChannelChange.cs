/*
 * Abstract base that fixes a channel identifier at construction for every channel change message.
 */
namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public abstract class ChannelChange
    {
        protected ChannelChange(string channelId)
        {
            ChannelUniqueId = channelId;
        }

        public string ChannelUniqueId { get; }
    }
}

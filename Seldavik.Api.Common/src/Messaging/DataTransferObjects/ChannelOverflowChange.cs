namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    /// <summary>"In overflow" status of a channel.</summary>
    public class ChannelOverflowChange : ChannelChange
    {
        /// <summary>Initializes a new instance of the ChannelOverflowChange class.</summary>
        /// <param name="channelId">Channel ID.</param>
        /// <param name="isInOverflow">Whether the channel is currently or still in overflow. Or not anymore.</param>
        public ChannelOverflowChange(string channelId, bool isInOverflow)
            : base(channelId)
        {
            // True means the channel is in overflow now, false means it has left overflow; the
            // event carries the new state, not the transition itself.
            this.IsInOverflow = isInOverflow;
        }

        /// <summary>Gets a value indicating whether the channel is currently or still in overflow. Or not anymore.</summary>
        public bool IsInOverflow { get; }
    }
}

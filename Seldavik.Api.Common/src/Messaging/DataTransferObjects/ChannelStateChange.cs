/*
 * Reports a change in a channel's connection or overflow state, keyed by the channel id held in
 * the base class.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Messaging.DataTransferObjects
{
    public class ChannelStateChange : ChannelChange
    {
        /// <summary>
        /// Both flags default to null, so one change can carry only connection state, only overflow
        /// state, or neither.
        /// </summary>
        public ChannelStateChange(string channelId, bool? isConnected = null, bool? isInOverflow = null) : base(channelId)
        {
            IsConnected = isConnected;
            IsInOverflow = isInOverflow;
        }

        public bool? IsConnected { get; set; }
        
        public bool? IsInOverflow { get; set; }
    }
}

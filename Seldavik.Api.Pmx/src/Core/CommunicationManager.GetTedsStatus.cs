#region

using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Channels;
using System;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>Gets the status of the TEDS chip of a channel.</summary>
        /// <param name="channel">Channel to the TEDS chip of which the status shall be read.</param>
        /// <returns>The status of the connector</returns>
        /// <exception cref="PmxCommunicationException">Sending the message there was an non TCP/IP error.</exception>
        /// <exception cref="TcpCommunicationException">Sending the message there was an error at TCP/IP layer.</exception>
        internal DeviceStatus GetTedsStatusOfSelectedChannel(IPmxChannel channel)
        {
            try
            {
                // Channel kinds that carry no sensor chip get NotSpecified without touching the
                // device, so callers can tell "not supported" from "no chip present" (False).
                if (channel is PmxVirtualChannel || channel is PmxDigitalChannel || channel is PmxAnalogOutChannel)
                    return new ChannelTedsStatus(0, TedsValidationValueType.NotSpecified, channel as Channel);
                //No TEDS if the TID query fails
                if (SendMessage("TID?1") == "?")
                    return new ChannelTedsStatus(0, TedsValidationValueType.False, channel as Channel);
                // Any answer other than "?" counts as a chip being present; the TID text itself is
                // not checked here. The query goes to whatever connector is currently selected, so
                // callers must select slot and connector first.
                return new ChannelTedsStatus(0, TedsValidationValueType.True, channel as Channel);
            }
            catch (Exception)
            {
                throw;
            }
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core

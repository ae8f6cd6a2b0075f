/*
 * Reads the error codes of the selected channel as one comma-separated device answer. It builds
 * one DeviceErrorStatus per code and fetches each code's message text with a follow-up query. A
 * "?" answer or a leading "0" gives an empty list.
 */
#region

using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using System;
using System.Collections.Generic;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        internal List<DeviceErrorStatus> GetErrorStatusOfSelectedChannel(Channel channel)
        {
            try
            {
                var deviceErrorStatusses = new List<DeviceErrorStatus>();
                string answer = SendMessage(GET_ERROR_STATUS);

                // The device answers "?" when the query fails; this is reported as no errors
                // rather than as an exception.
                if (answer == "?") return deviceErrorStatusses;

                string[] codes = answer.Split(new[] {','});

                if (codes.Length == 0) return deviceErrorStatusses;
                // A first code of "0" means no errors. For example, "0" gives an empty list, while
                // "12,7" gives two statuses and two message queries.
                if (codes[0] == "0") return deviceErrorStatusses;
                for (int i = 0; i < codes.Length; i++)
                {
                    // A code that is not an integer makes Int32.Parse throw. Each code costs one
                    // extra round trip to the device for its message.
                    var status = new DeviceErrorStatus(Int32.Parse(codes[i]), null, channel, null, SendMessage(String.Format(GET_MESSAGE_FROM_IDS_CODE, codes[i])));

                    deviceErrorStatusses.Add(status);
                }
                return deviceErrorStatusses;
            }
            catch (Exception)
            {
                throw;
            }
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core

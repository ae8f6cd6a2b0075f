/*
 * Queries the connected device through SendMessage for the selected channel's TEDS availability,
 * its list of error codes with their message texts, and the connector name. Replies are parsed as
 * comma-separated text, and a reply of "?" is read as an unsupported command rather than as an
 * error. Reading error statuses issues one extra query per reported code to fetch that code's
 * text, so these calls run in sequence on the same connection.
 */
namespace Seldavik.Api.Mgc.Core
{
    using Seldavik.Api.Common.Entities;
    using Seldavik.Api.Common.Entities.Channels;
    using Seldavik.Api.Common.Entities.Statuses;
    using Seldavik.Api.Common.Enums;
    using Seldavik.Api.Mgc.Channels;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    internal partial class CommunicationManager : IDisposable
    {
        internal DeviceStatus GetTedsStatusOfSelectedChannel(IMgcChannel channel)
        {
            try
            {
                // These channel types are answered as NotSupported without sending anything to the
                // device.
                if (channel is MgcVirtualChannel || channel is MgcDigitalChannel
                    || channel is MgcAnalogOutChannel || channel is MgcCanInChannel)
                {
                    return new ChannelTedsStatus(0, TedsValidationValueType.NotSupported, channel as Channel);
                }

                string returnMessage = SendMessage(IS_TEDS_AVAILABLE);

                if (returnMessage == "?")
                {
                    // device responds with message "?" in case of unsupported commands, so TEDS status is not queried at device side
                    return new ChannelTedsStatus(0, TedsValidationValueType.NotSupported, channel as Channel);
                }

                // Only the first comma-separated field decides the result; any further fields are
                // ignored.
                string[] messageCodes = returnMessage.Split(new char[] { ',' });
                if (messageCodes.Length != 0)
                {
                    // Any first field other than "0" counts as valid, so a reply of "1,x" gives
                    // Valid and "0" gives Invalid.
                    if (messageCodes[0] != "0")
                    {
                        return new ChannelTedsStatus(0,
                            TedsValidationValueType.Valid, channel as Channel);
                    }

                    return new ChannelTedsStatus(0,
                            TedsValidationValueType.Invalid, channel as Channel);
                }

                return new ChannelTedsStatus(0, TedsValidationValueType.NotSupported, channel as Channel);
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal List<DeviceErrorStatus> GetErrorStatusOfSelectedChannel(Channel channel)
        {
            try
            {
                List<DeviceErrorStatus> errorStatusList = new List<DeviceErrorStatus>();

                // The query does not include the channel, which is only attached to each resulting
                // status.
                string returnMessage = SendMessage(GET_ERROR_STATUS);

                if (returnMessage == "?")
                {
                    //device responds with message "?" in case of unsupported commands, so no further error information is available
                    return errorStatusList;
                }

                // A reply of "2,101,205" yields two entries with codes 101 and 205.
                string[] messageCodes = returnMessage.Split(new char[] { ',' });
                if (messageCodes.Length != 0)
                {
                    //first item is the number of sent status/warning/info messages (element 0 = "0")
                    if (messageCodes[0] == "0")
                    {
                        return errorStatusList;
                    }

                    //starting with element 1 of the array, all errors are listed one after another
                    for (int i = 1; i < messageCodes.Length; i++)
                    {
                        // int.Parse throws on a non-numeric field; the catch below rethrows it, so
                        // the caller gets no partial list. The text for each code comes from a
                        // separate query built by formatting the code into
                        // GET_MESSAGE_FROM_IDS_CODE.
                        DeviceErrorStatus errorStatus = new DeviceErrorStatus(
                            int.Parse(messageCodes[i]), null, channel, null,
                            SendMessage(string.Format(CultureInfo.InvariantCulture, GET_MESSAGE_FROM_IDS_CODE, messageCodes[i])));

                        errorStatusList.Add(errorStatus);
                    }
                }

                return errorStatusList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal string GetNameOfSelectedConnector()
        {
            // A null or empty reply returns this empty string.
            string returnMessage = string.Empty;

            //get the connector name
            string unformattedConnectorMessage = SendMessage(CONNECTOR_NAME_QUERY);

            //remove quotations and \t and ' ' characters
            if (!string.IsNullOrEmpty(unformattedConnectorMessage))
            {
                // Only leading and trailing quotes, spaces and tabs are removed, so a reply of
                // "\"Conn A\" " becomes Conn A and inner spaces stay.
                returnMessage = unformattedConnectorMessage.Trim(new char[] { '"', ' ', '\t' });
            }

            return returnMessage;
        }
    }
}

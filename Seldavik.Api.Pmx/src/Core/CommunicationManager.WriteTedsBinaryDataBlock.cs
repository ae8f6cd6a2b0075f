#region

using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Connectors;
using System;
using System.Collections.Generic;
using System.Text;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>
        ///     Writes a TEDS block to a selected connector.
        /// </summary>
        /// <param name="connector">Connector on which to write the TEDS.</param>
        /// <param name="problems">list of problems</param>
        /// <param name="binaryTeds">ByteArray of Teds data to write</param>
        /// <returns>
        ///     Boolean TRUE if TEDS was successfully Wwitten.
        ///     False if writing Teds was unsuccessful. 
        /// </returns>
        internal bool WriteTedsBinaryDataBlock(PmxAnalogInConnector connector, List<Problem> problems, byte[] binaryTeds)
        {
            try
            {
                //Select Slot
                SelectSlot(connector.Slot);
                // The selection must come before the status query and the write, since both act on
                // the current connector.
                SelectConnectorOfSelectedSlot(connector.Position);

                //Determine TEDS status of the connector
                ChannelTedsStatus cts = GetTedsStatusOfSelectedChannel(connector.Channels[0] as Channels.IPmxChannel) as ChannelTedsStatus;

                //Check if connector has TEDS possibility
                if (cts == null || cts.Value == TedsValidationValueType.NotSpecified)
                {
                    // The same support and presence checks as the read path, each adding one
                    // warning.
                    problems.Add(new TedsNotSupportedWarning(_pmxDevice, connector, SettingType.Common) { OriginalMessage = "TEDS not supported for this connector." });
                    return false;
                }
                //Check if if TEDS is available
                else if (cts.Value == TedsValidationValueType.False)
                {
                    problems.Add(new TedsNotAvailableWarning(_pmxDevice, connector, SettingType.Common) { OriginalMessage = "There is no TEDS connected to be activated." });
                    return false;
                }


                //build TEDS string
                StringBuilder sb = new StringBuilder();
                foreach (byte b in binaryTeds)
                {
                    // Each byte is sent as two uppercase hex digits. For example, bytes {0x0A,
                    // 0xFF} give "0AFF" and the command "TED1,2,0AFF".
                    sb.Append(b.ToString("X2"));
                }

                //send write TEDS string
                if (SendMessage("TED1" + "," + binaryTeds.Length.ToString() + "," + sb.ToString()) == "?")
                {
                    // Only a "?" reply counts as a write failure; any other reply is taken as
                    // success.
                    problems.Add(new TedsWritingWarning(_pmxDevice, connector, SettingType.Common) { OriginalMessage = "Error writing TEDS block." });
                    return false;
                }

                //activate 
                ActivateTeds(connector, problems, out cts);


                // we wrote our bytes, but didnt test them

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core

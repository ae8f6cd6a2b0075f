#region

using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Connectors;
using System;
using System.Collections.Generic;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    internal partial class CommunicationManager
    {
        /// <summary>
        ///     Reads the TEDS of a selected connector to SELDAVIK.PMX.PmxDevice memory.
        ///     Reads binary teds and tid
        /// </summary>
        /// <param name="connector">Connector on which to read the TEDS.</param>
        /// <param name="tid">The TID of the read Teds</param>
        /// <param name="binaryTeds">The binary date from the Teds</param>
        /// <returns>
        ///     Boolean TRUE if TEDS was successfully read.
        /// </returns>
        internal bool ReadTedsBinaryDataBlock(PmxAnalogInConnector connector, List<Problem> problems, out string tid, out byte[] binaryTeds)
        {
            try
            {
                // This starting length is always overwritten by the length header read from the
                // device.
                int lengthOfTeds = 496;
                tid = string.Empty;
                binaryTeds = null;

                byte[] tedsLengthBytes = new byte[3];

                //Select connector
                SelectSlot(connector.Slot);
                // Slot, then connector, must be selected before the status query, because
                // GetTedsStatusOfSelectedChannel acts on the current selection.
                SelectConnectorOfSelectedSlot(connector.Position);

                //Determine TEDS status of the connector
                ChannelTedsStatus cts = GetTedsStatusOfSelectedChannel(connector.Channels[0] as Channels.IPmxChannel) as ChannelTedsStatus;

                //Check if connector has TEDS possibility
                if (cts == null || cts.Value == TedsValidationValueType.NotSpecified)
                {
                    // Each failed check adds exactly one warning to problems and returns false;
                    // the out values stay empty or null.
                    problems.Add(new TedsNotSupportedWarning(_pmxDevice, connector, SettingType.Common) { OriginalMessage = "TEDS not supported for this connector." });
                    return false;
                }
                //Check if if TEDS is available
                else if (cts.Value == TedsValidationValueType.False)
                {
                    problems.Add(new TedsNotAvailableWarning(_pmxDevice, connector, SettingType.Common) { OriginalMessage = "There is no TEDS connected to be activated." });
                    return false;
                }

                //Read binary teds - first put binary into amplifier input buffer
                if (SendMessage(READ_BINARY_TEDS_INTO_AMPLIFIER).Equals("?"))
                {
                    problems.Add(new TedsReadingWarning(_pmxDevice, connector, SettingType.Common) { OriginalMessage = "TEDS could not readfrom chip this connector." });
                    return false;
                }

                //Get length of TEDS block (first 3 received bytes)
                tedsLengthBytes = SendMessage(READ_BINARY_TEDS, 3);
                // The length is little-endian in bytes 1 and 2, and byte 0 is not used. For
                // example, the bytes xx,0xF0,0x01 give 240 + 1*256 = 496.
                lengthOfTeds = tedsLengthBytes[1] + tedsLengthBytes[2] * 256; // low byte first

                //Read Teds block
                binaryTeds = new byte[lengthOfTeds];
                // The block is pulled from the receive queue right after the header, so no other
                // message may be sent in between or the bytes would be misread.
                System.Buffer.BlockCopy(ReadBytesFromQueue(lengthOfTeds), 0, binaryTeds, 0, lengthOfTeds);

                //Read TID string
                tid = SendMessage("TID?1");

                //if TID is empty cancel operation
                if (tid == "?")
                {
                    // When false is returned here, binaryTeds has already been filled but tid
                    // holds "?".
                    problems.Add(new TedsReadingWarning(_pmxDevice, connector, SettingType.Common) { OriginalMessage = "TID string could not be read." });
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    } // public class CommunicationManager
} // namespace Seldavik.Api.Pmx.Core

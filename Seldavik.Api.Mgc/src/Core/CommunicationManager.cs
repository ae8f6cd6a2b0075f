/*
 * Queries the device through the class's SendMessage text commands and turns the replies into
 * model objects. It covers the time source and sync mode, slot and connector numbers, amplifier
 * and connection board types and serial numbers, binary TEDS contents, and the connector list.
 * Most queries act on the slot and connector that an earlier SelectSlot and
 * SelectConnectorOfSelectedSlot call left selected on the device, so callers must select before
 * they query. A reply of "?" counts as the device rejecting a command: failed selections throw,
 * while the TEDS methods add a warning to the caller's problem list and return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Globalization;

using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Entities.Problems;

using Seldavik.Api.Mgc.Connectors;
using Seldavik.Api.Mgc.Channels;
using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Utils;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Common;

namespace Seldavik.Api.Mgc.Core
{
    internal partial class CommunicationManager : IDisposable
    {
        /// <summary>
        /// Sets the device's TimeSource from the NTP IP query reply: a device that answers "0" or
        /// "?" gets an AutoTimeSource, and any other reply gets an NtpTimeSource built from the
        /// server address that ReadNtpInfo returns.
        /// </summary>
        internal void ReadTimeSource()
        {
            // The reply is compared as an exact string, so a "0" with surrounding spaces or quotes
            // falls into the server branch.
            string response = SendMessage(NTPTIMESOURCE_IP_QUERY);

            if (response == "0" || response == "?")
            {
                //this is a device- no automatic mode
                _mgcDevice.TimeSource = new AutoTimeSource();
            }
            else
            {
                //this is a server
                string ip;
                double offset;
                string infoString;
                // When the info reply doesn't have ten fields, ReadNtpInfo sends the IP query a
                // second time to get the address, so this path can cost three round trips.
                ReadNtpInfo(out ip, out offset, out infoString);

                var ts = new NtpTimeSource(ip);
                _mgcDevice.TimeSource = ts;
            }
        }

        /// <summary>
        /// Reads the current server ip, time offset information and an info string
        /// </summary>
        internal void ReadNtpInfo(out string serverIpAddress, out double offsetInMs, out string infoString)
        {
            // These defaults are what callers get back whenever the info reply can't be split into
            // the expected fields: an empty address and double.MaxValue as the offset.
            serverIpAddress = "";
            offsetInMs = double.MaxValue;
            infoString = "";
            
            // infoString keeps the raw reply from here on, so on the fallback path below it holds
            // the unformatted text rather than a comma-joined one.
            infoString = SendMessage(NTPTIMESOURCE_INFO_QUERY);

            // Splitting on spaces with RemoveEmptyEntries folds runs of padding into single
            // separators, so column-aligned output still yields one entry per field.
            string[] values = infoString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Any reply that doesn't split into exactly ten fields, including an empty one, is
            // treated as having no usable info line: only the address is fetched, and the offset
            // stays double.MaxValue.
            if (values.Length != 10)
            {
                // Only double quotes are trimmed from the IP reply, and only at both ends; spaces
                // are kept.
                serverIpAddress = SendMessage(NTPTIMESOURCE_IP_QUERY).Trim('\"');
                return;
            }

            //For human readable log
            var infoSting = new StringBuilder(values[0]);
            // Joins the fields with commas, so a reply of ten space-separated fields becomes one
            // comma-separated line of the same ten values.
            for (int i = 1; i < values.Length; i++) { infoSting.Append(","); infoSting.Append(values[i]); }

            infoString = infoSting.ToString();

            // A leading '*' on the first field is dropped so that only the address remains; a
            // first field without it is used as it is.
            serverIpAddress = (values[0].StartsWith("*")) ? values[0].Substring(1) : values[0];

            // The ninth field (index 8) is the offset, parsed with the invariant culture so that
            // '.' is always the decimal point. If the parse fails, TryParse sets the value to 0.
            Double.TryParse(values[8], NumberStyles.Float, CultureInfo.InvariantCulture, out offsetInMs);
            // A zero offset, whether parsed as 0 or left by a failed parse, is mapped to
            // double.MaxValue, the same value used when nothing could be read.
            if (offsetInMs == 0) offsetInMs = double.MaxValue;
        }

        /// <summary>
        /// Maps the first comma-separated field of the sync state reply to a SyncModeType. A failed
        /// send, a reply with a non-integer first field, or an unmatched code all give AutoSlave,
        /// because every exception is caught.
        /// </summary>
        internal SyncModeType ReadSyncMode()
        {
            SyncModeType redSyncMode = SyncModeType.AutoSlave;
            try
            {
                string response = SendMessage(GET_SYNC_STATE);
                string[] chuncks = response.Split(',');
                // int.Parse throws on an empty or non-numeric first field; the empty catch below
                // turns that into the AutoSlave default.
                int tommode = int.Parse(chuncks[0]);
                switch ((TriggerOperationMode)tommode)
                {
                    case TriggerOperationMode.TriggerSlave:
                        redSyncMode = SyncModeType.Slave;
                        break;
                    // AssignSyncMode writes the master code for Sync
                    case TriggerOperationMode.TriggerMaster:
                        redSyncMode = SyncModeType.Sync;
                        break;
                    // The internal NTP server code is a SyncOption value cast into the trigger
                    // mode switch, so it is matched against the same integer read from the reply.
                    case (TriggerOperationMode)SyncOption.InternalNTPServer:
                        redSyncMode = SyncModeType.InternalNtpServer;
                        break;
                    default:
                    case TriggerOperationMode.StandAlone:
                        redSyncMode = SyncModeType.AutoSlave;
                        break;
                }
            }
            catch (Exception)
            {
            }
            return redSyncMode;
        }

        /// <summary>
        /// Returns the slot numbers from the "all slots" query. A blank, whitespace-only or "?"
        /// reply gives an empty list, so callers see a device without slots rather than an error.
        /// </summary>
        internal List<int> GetSlotNumbers()
        {
            List<int> slotNumbers = new List<int>();
            try
            {
                string slotsString = SendMessage(SLOTS_QUERY_ALL);
                if (!string.IsNullOrWhiteSpace(slotsString) && slotsString != "?")
                {
                    List<string> slotNumbersString = slotsString.Split(',').ToList();
                    foreach (string slnbr in slotNumbersString)
                    {
                        // Convert.ToInt32 accepts surrounding whitespace but throws
                        // FormatException on an empty or non-numeric entry. For example, "1,2,5"
                        // gives [1, 2, 5], while "1,,5" throws, and the catch passes the exception
                        // on.
                        slotNumbers.Add(System.Convert.ToInt32(slnbr));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return slotNumbers;
        }

        /// <summary>
        /// Changes which slot the device addresses; every later "OfSelectedSlot" query and
        /// connector selection refers to this slot until another SelectSlot call.
        /// </summary>
        internal void SelectSlot(int slotNumber)
        {
            // Only a reply of exactly "?" counts as failure; any other reply, including an empty
            // one, is taken as success.
            if (this.SendMessage(string.Format(SLOT_SELECT, slotNumber)) == "?")
            {
                throw new ArgumentException("Couldn't select slot " + slotNumber);
            }
        }

        /// <summary>
        /// Works like GetSlotNumbers but reads connector numbers for the slot selected last. The
        /// result is only meaningful after a successful SelectSlot.
        /// </summary>
        internal List<int> GetConnectorNumbersOfSelectedSlot()
        {
            List<int> connectorNumbers = new List<int>();
            try
            {
                string connectorelementsString = SendMessage(CONNECTOR_QUERY_ALL);
                if (!string.IsNullOrWhiteSpace(connectorelementsString) && connectorelementsString != "?")
                {
                    List<string> connectorNumbersString = connectorelementsString.Split(',').ToList();
                    foreach (string connectorNr in connectorNumbersString)
                    {
                        connectorNumbers.Add(System.Convert.ToInt32(connectorNr));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return connectorNumbers;
        }

        /// <summary>
        /// Selects a connector within the slot selected last; the TEDS methods and GetConnectors
        /// depend on this pair of selections being in place before they query.
        /// </summary>
        internal void SelectConnectorOfSelectedSlot(int connectorNumber)
        {
            if (this.SendMessage(string.Format(CONNECTOR_SELECT, connectorNumber)) == "?")
            {
                throw new ArgumentException("Couldn't select connector " + connectorNumber);
            }
        }

        /// <summary>
        /// Returns the type of the connection board at position 0 or 1 of the selected slot; any
        /// other position throws before a message is sent.
        /// </summary>
        internal ConnectionBoardType GetConnectionBoardTypeOfSelectedSlot(int connectionBoardPosition = 0)
        {
            if( (connectionBoardPosition > 1) || (connectionBoardPosition < 0) ) throw new ArgumentException("connectionBoardPosition");

            ConnectionBoardType connectionBoardType = ConnectionBoardType.Unknown;
            try
            {
                string response = this.SendMessage(CONNECTIONBOARDTYPE_QUERY);

                // A comma-separated reply lists both boards, for example "A,B" gives "A" for
                // position 0 and "B" for position 1.
                if (response.Contains(','))
                {
                    // Enum.TryParse also accepts numeric text, and on failure it sets the output
                    // to the enum's zero value, which replaces the initial Unknown.
                    Enum.TryParse(response.Split(',')[connectionBoardPosition], out connectionBoardType);
                }
                else
                {
                    //there is no second connection board reported
                    if (connectionBoardPosition == 1) connectionBoardType = ConnectionBoardType.NoAP;
                    else Enum.TryParse(response, out connectionBoardType);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return connectionBoardType;
        }

        /// <summary>
        /// Parses the amplifier type reply for the selected slot by enum name or number. Send
        /// failures are logged under the MGC communication context and then thrown on to the
        /// caller.
        /// </summary>
        internal AmplifierType GetAmplifierTypeOfSelectedSlot()
        {
            AmplifierType amplifierType = AmplifierType.Unknown;
            try
            {
                string response = this.SendMessage(AMPLIFIERTYPE_QUERY);
                // A reply that doesn't parse leaves the enum's zero value rather than Unknown;
                // GetConnectors then skips the slot unless that value is one of its listed types.
                Enum.TryParse(response, out amplifierType);
            }
            catch (Exception e)
            {
                _logger.Error(_logContextDevMGCCommunication, e);
                throw e;
            }
            return amplifierType;
        }

        /// <summary>
        /// Reads the amplifier serial number of the selected slot; send failures are logged and
        /// thrown on.
        /// </summary>
        internal string GetAmplifierSerialNumberOfSelectedSlot()
        {
            string serialNumber = string.Empty;
            try
            {
                // Quotes, spaces and tabs are trimmed from both ends only, so a reply of "\"
                // 123\t\"" becomes "123".
                serialNumber = this.SendMessage(SERIAL_NUMBER_AMPLIFIER_QUERY).Trim('"', ' ', '\t');
            }
            catch (Exception e)
            {
                _logger.Error(_logContextDevMGCCommunication, e);
                throw e;
            }
            return serialNumber;
        }

        /// <summary>
        /// Reads the connection board's serial number the same way as the amplifier serial number,
        /// trimming quotes, spaces and tabs from both ends.
        /// </summary>
        internal string GetConnectionBoardSerialNumberOfSelectedSlot()
        {
            string serialNumber = string.Empty;
            try
            {
                serialNumber = this.SendMessage(SERIAL_NUMBER_CONNECTION_BOARD_QUERY).Trim('"', ' ', '\t');
            }
            catch (Exception e)
            {
                _logger.Error(_logContextDevMGCCommunication, e);
                throw e;
            }
            return serialNumber;
        }


        /// <summary>
        /// Copies the TEDS contents of a connector into binaryTeds and the TEDS ID into tid. It
        /// first loads the TEDS into the amplifier, then reads the buffer size, fetches the data in
        /// numbered blocks and finally reads the ID. Each rejected step adds a warning to problems
        /// and returns false. Exceptions, including failed slot or connector selection, reach the
        /// caller. The caller must supply a non-null problems list.
        /// </summary>
        internal bool ReadTedsBinaryDataBlock(MgcAnalogInConnector connector, List<Problem> problems, out string tid, out byte[] binaryTeds)
        {
            int decodeBlockLength = 0;
            int decodeTransferLength = 0, xftransferblocks = 0, xftransfermodulo = 0;
            string response = string.Empty;
            try
            {
                int MESSAGE_SIZE = 496;
                tid = string.Empty;
                binaryTeds = null;
                byte[] singleTed = new byte[3];//14 sets on each transfer
                // The connector's slot and position are selected first, because the status query
                // and every later TEDS command act on the current selection.
                SelectSlot(connector.Slot);
                SelectConnectorOfSelectedSlot(connector.Position);
                // The status is read from the connector's first channel only.
                ChannelTedsStatus tedsStatus = this.GetTedsStatusOfSelectedChannel(connector.Channels[0] as IMgcChannel) as ChannelTedsStatus;

                // A null status or the raw value -1 marks a connector without TEDS support.
                if ((tedsStatus == null) || ((int)(tedsStatus.Value) == -1)) //-1 for not supported for ML801
                {
                    problems.Add(new TedsNotSupportedWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TEDS not supported for this connector." });
                    return false;
                }

                if (tedsStatus.Value == TedsValidationValueType.NoTeds) //not available for ML801 -1
                {
                    problems.Add(new TedsNotAvailableWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "There is no TEDS connected to be activated." });
                    return false;
                }

                // Only a ValidTeds status leads to the read. Any other status that is not caught
                // above falls through to the final return false without adding a problem.
                if (tedsStatus.Value == TedsValidationValueType.ValidTeds)
                {
                    // Not supported on all amplifier models
                    response = this.SendMessage(READ_BINARY_TEDS_INTO_AMPLIFIER);
                    // Loading the TEDS from the chip into the amplifier has to succeed before the
                    // buffer can be read.
                    if (response.Equals("?"))
                    {
                        problems.Add(new TedsReadingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TEDS could not be read from chip to amplifier." });
                        return false;
                    }

                    /* STEP 1: read TEDS buffer infomation
                        1. Receives an amount of chars
                        2. Read all block info in blocks of the transfer length
                     */
                    response = this.SendMessage(READ_TEDS_TRANSFERBLOCK_INFO);
                    if (response.Equals("?"))
                    {
                        problems.Add(new TedsReadingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TEDS buffer size could not be read." });
                        return false;
                    }

                    string[] xfattrs = response.Split(',');
                    // The reply is read as a comma list with the transfer length at index 1 and
                    // the block length at index 2.
                    if (xfattrs.GetLength(0) > 2)
                    {
                        // A field that doesn't parse leaves 0. With a transfer length of 0 both
                        // counts stay 0, so no block is fetched and binaryTeds keeps the zeros it
                        // was created with.
                        int.TryParse(xfattrs[1], out decodeTransferLength);
                        int.TryParse(xfattrs[2], out decodeBlockLength);
                        if (decodeTransferLength > 0)
                        {
                            // For example, a block length of 100 and a transfer length of 32 give
                            // 3 full transfers of 32 bytes and a remainder of 4 bytes.
                            xftransferblocks = decodeBlockLength / decodeTransferLength;
                            xftransfermodulo = decodeBlockLength % decodeTransferLength;
                        }
                    }
                    else
                    {
                        problems.Add(new TedsReadingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TEDS buffer size could not be read." });
                        return false;
                    }
                    // The array is sized to the reported block length, and the blocks are copied
                    // into it in order, each starting where the previous one ended.
                    binaryTeds = new byte[decodeBlockLength];//tid buffer
                    byte[] tedsblockout = new byte[MESSAGE_SIZE];//ted output buffer
                    int xfblockoffset = 0;
                    // The offset grows with the number of decimal digits in the transfer length.
                    // For a length of 32 it is 4 + 2 = 6, so each request asks for 38 bytes, and
                    // the data is taken from index 4 onward.
                    int nthoffset = 4 + decodeTransferLength.ToString().Length;             //nth value string has a float behavior 	  	  
                    // Block numbers sent to the device start at 1, not 0.
                    for (int nthBlock = 1; nthBlock <= xftransferblocks; nthBlock++)
                    {
                        // Copies exactly one transfer length from each reply into binaryTeds at
                        // the running offset.
                        Buffer.BlockCopy(SendMessage(READ_BINARY_TEDS + "," + nthBlock, decodeTransferLength + nthoffset), nthoffset - 2, binaryTeds, xfblockoffset, decodeTransferLength);
                        xfblockoffset += (decodeTransferLength);
                    }
                    // The remaining bytes are fetched as one extra block with the next number, for
                    // example block 4 for the 4 bytes left over in the 100/32 case.
                    if (xftransfermodulo > 0)
                    {
                        nthoffset = 4 + xftransfermodulo.ToString().Length;             //nth value string has a float behavior 
                        // The offset is recomputed from the remainder's own digit count. For 4
                        // bytes it is 5, so 9 bytes are requested and the copy starts at index 3.
                        Buffer.BlockCopy(SendMessage(READ_BINARY_TEDS + "," + (xftransferblocks + 1), xftransfermodulo + nthoffset), nthoffset - 2, binaryTeds, xfblockoffset, xftransfermodulo);
                    }

                    /* STEP 3: read TEDS ID string
                     */
                    response = this.SendMessage(IS_TEDS_AVAILABLE);
                    // When this step fails, the method returns false even though binaryTeds is
                    // already filled.
                    if (response == "?")
                    {
                        problems.Add(new TedsReadingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TID string could not be read." });
                        return false;
                    }

                    // The ID is the second comma-separated field; a reply with fewer than two
                    // fields adds a warning and returns false.
                    string[] tidattrs = response.Split(',');

                    if (tidattrs.GetLength(0) > 1)
                    {
                        tid = tidattrs[1];
                    }
                    else
                    {
                        problems.Add(new TedsReadingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TID string could not be read." });
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Writes binaryTeds to a connector's TEDS. It runs the same status checks as the read,
        /// then reads the transfer length and announces the total size. Next it sends the bytes as
        /// quoted uppercase hex strings, half a transfer length per message, numbered from 1 in the
        /// order sent. A rejected command adds a TedsWritingWarning and returns false. binaryTeds
        /// must be non-null, because its Length is read.
        /// </summary>
        internal bool WriteTedsBinaryDataBlock(MgcAnalogInConnector connector, List<Problem> problems, byte[] binaryTeds)
        {
            int decodeTransferLength = 0, xftransferblocks = 0, xftransfermodulo = 0;
            int xftransferbytesread = 0;
            string response = string.Empty;
            try
            {
                byte[] singleTed = new byte[3];//14 sets on each transfer
                SelectSlot(connector.Slot);
                SelectConnectorOfSelectedSlot(connector.Position);
                // The write also goes by the status of the connector's first channel, read after
                // the slot and connector have been selected.
                ChannelTedsStatus tedsStatus = this.GetTedsStatusOfSelectedChannel(connector.Channels[0] as IMgcChannel) as ChannelTedsStatus;

                if ((tedsStatus == null) || ((int)(tedsStatus.Value) == -1)) //-1 for not supported for ML801
                {
                    problems.Add(new TedsNotSupportedWarning(this._mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TEDS not supported for this connector." });
                    return false;
                }

                if (tedsStatus.Value == TedsValidationValueType.NoTeds) //not available for ML801 -1
                {
                    problems.Add(new TedsNotAvailableWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "There is no TEDS connected to be activated." });
                    return false;
                }

                // The write only runs for a ValidTeds status; any other status ends at the final
                // return false without adding a problem.
                if (tedsStatus.Value == TedsValidationValueType.ValidTeds)
                {
                    // Only the transfer length (field 1) determines how the data is split; field 2
                    // is parsed but has no effect on what is sent.
                    response = this.SendMessage(READ_TEDS_TRANSFERBLOCK_INFO);
                    if (response.Equals("?"))
                    {
                        problems.Add(new TedsWritingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TEDS buffer size could not be read." });
                        return false;
                    }

                    string[] xfattrs = response.Split(',');
                    if (xfattrs.GetLength(0) > 2)
                    {
                        // If the transfer length can't be parsed or is 0, both counts stay 0, and
                        // no data message follows the prepare step.
                        int.TryParse(xfattrs[1], out decodeTransferLength);
                        int.TryParse(xfattrs[2], out xftransferbytesread);
                        if (decodeTransferLength > 0)
                        {
                            // The blocks cover binaryTeds.Length, the length sent in the prepare
                            // step.
                            xftransferblocks = binaryTeds.Length / decodeTransferLength;
                            xftransfermodulo = binaryTeds.Length % decodeTransferLength;
                        }
                    }
                    else
                    {
                        problems.Add(new TedsWritingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TEDS buffer size could not be read." });
                        return false;
                    }

                    /* STEP 2: Transfer Teds block
                     *  1. Send prepare write binary teds with the size
                     *  2. Send Teds information in TransferBufferSize blocks
                     */
                    response = SendMessage(PREPARE_WRITE_BINARY_TEDS + "," + binaryTeds.Length );
                    // The prepare command carries the total byte count, so the device knows the
                    // size before any data arrives.
                    if (response.Equals("?"))
                    {
                        problems.Add(new TedsWritingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = "TEDS buffer size could not be set." });
                        return false;
                    }

                    char[] tedsblockout = new char[decodeTransferLength];
                    int decodeIndex = 0;
                    string teds;
                    StringBuilder sb = new StringBuilder();

                    // Each full block goes out as two messages of half the transfer length each.
                    // For a transfer length of 32 and 100 bytes, the 3 full blocks become messages
                    // 1 to 6, each carrying 16 bytes as 32 hex characters.
                    for (int nthBlock = 1; nthBlock <= xftransferblocks; nthBlock++)
                    {
                        for (int blockPartNumber = 0; blockPartNumber <= 1; blockPartNumber++)
                        {
                            sb.Clear();
                            sb.Append('"');
                            // Integer division halves the transfer length, so each half covers the
                            // bytes from (block−1)·length + half·part onward.
                            for (int j = 0; j < (decodeTransferLength / 2); j++)
                            {
                                //process all in hex as handled on real ComReadMGCTeds950Bin implementation (fbmathlib)
                                //converted teds string handling to string buffer
                                sb.Append(binaryTeds[(nthBlock - 1) * decodeTransferLength + j + blockPartNumber * decodeTransferLength / 2].ToString("X2"));
                            }
                            sb.Append('"');
                            // The message number is incremented before use and continues across
                            // the blocks and the remainder, so the device gets one unbroken
                            // sequence from 1.
                            teds = WRITE_BINARY_TEDS + ',' + (++decodeIndex).ToString() + ',' + sb.ToString();
                            response = SendMessage(teds);
                            if (response == "?")
                            {
                                problems.Add(new TedsWritingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = ERROR_WRITING_TEDS });
                                return false;
                            }
                        }
                    }
                    // With 100 bytes and a transfer length of 32, the 4 leftover bytes never reach
                    // the flush size of 16, so they are sent after the loop as message 7.
                    if (xftransfermodulo > 0)
                    {
                        sb.Clear();
                        sb.Append('"');
                        // The remainder, the bytes after the full blocks, is sent in messages of up
                        // to half a transfer length; the message is flushed once it holds half a
                        // transfer length.
                        for (int j = 0; j < xftransfermodulo; j++)
                        {
                            //process all in hex as handled on real ComReadMGCTeds950Bin implementation (fbmathlib)
                            //converted teds string handling to string buffer
                            sb.Append(binaryTeds[xftransferblocks * decodeTransferLength + j].ToString("X2"));
                            // A remainder of 20 bytes with a transfer length of 32 is flushed here
                            // after 16 bytes (message 7), and its last 4 bytes go out below as
                            // message 8.
                            if (j + 1 == (decodeTransferLength / 2))
                            {
                                sb.Append('"');
                                teds = WRITE_BINARY_TEDS + ',' + (++decodeIndex).ToString() + ',' + sb.ToString();
                                response = SendMessage(teds);
                                if (response == "?")
                                {
                                    problems.Add(new TedsWritingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = ERROR_WRITING_TEDS });
                                    return false;
                                }
                                sb.Clear();
                                sb.Append('"');
                            }
                        }

                        // The buffer always starts with the opening quote, so a length above 1
                        // means hex digits are still waiting to be sent.
                        if(sb.Length > 1)//>1 because there is a '"' there by default
                        {
                            sb.Append('"');
                            teds = WRITE_BINARY_TEDS + ',' + (++decodeIndex).ToString() + ',' + sb.ToString();
                            response = SendMessage(teds);
                            if (response == "?")
                            {
                                problems.Add(new TedsWritingWarning(_mgcDevice, connector, SettingType.Buffered) { OriginalMessage = ERROR_WRITING_TEDS });
                                return false;
                            }
                        }
                    }
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Selects the connector and, unless TEDS is unsupported or absent, sends the activate
        /// command. It returns true only when the device accepts the command. The status read from
        /// the first channel is handed back through tedsStatus in every case that doesn't throw,
        /// and it can be null.
        /// </summary>
        internal bool ActivateTeds(MgcAnalogInConnector connectorOnWhichToActivateTeds, List<Problem> problemsDuringActivation, out ChannelTedsStatus tedsStatus)
        {
            try
            {
                SelectSlot(connectorOnWhichToActivateTeds.Slot);
                SelectConnectorOfSelectedSlot(connectorOnWhichToActivateTeds.Position);
                tedsStatus = this.GetTedsStatusOfSelectedChannel(connectorOnWhichToActivateTeds.Channels[0] as IMgcChannel) as ChannelTedsStatus;
                // An unsupported connector gets a warning and then falls through to the final
                // return false, with no activate command sent.
                if ((tedsStatus == null) || ((int)(tedsStatus.Value) == -1)) //-1 for not supported for ML801
                {
                    problemsDuringActivation.Add(new TedsNotSupportedWarning(this._mgcDevice, connectorOnWhichToActivateTeds, SettingType.Buffered) { OriginalMessage = "TEDS not supported for this connector." });
                }
                else if (tedsStatus.Value == TedsValidationValueType.NoTeds) //not available for ML801 -1
                {
                    problemsDuringActivation.Add(new TedsNotAvailableWarning(_mgcDevice, connectorOnWhichToActivateTeds, SettingType.Buffered) { OriginalMessage = "There is no TEDS connected to be activated." });
                    return false;
                }
                else if (this.SendMessage(ACTIVATE_TEDS) == "?")
                {
                    // Unlike the read and write, activation is attempted for any status other than
                    // unsupported or NoTeds, and a "?" reply is recorded as an
                    // OperationFailedError.
                    problemsDuringActivation.Add(new OperationFailedError(_mgcDevice, connectorOnWhichToActivateTeds, Seldavik.Api.Common.Enums.SettingType.Buffered, null) { OriginalMessage = "Error activating TEDS." });
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Builds the connector list for all slots. For each slot it selects the slot and connector
        /// 1, reads the amplifier and board types and serial numbers, and then uses the amplifier
        /// type to decide how connectors are created. An amplifier type not named in the switch,
        /// including Unknown, adds nothing for that slot. Any exception aborts the whole
        /// enumeration and reaches the caller without a partial result. Afterwards the device is
        /// left with the last slot and connector selected.
        /// </summary>
        internal List<Connector> GetConnectors()
        {
            //Results
            List<Connector> result = new List<Connector>();

            //To read a connector we will store the slot features in this place
            AmplifierType amplifierType;
            string serialNumberAmplifier;
            ConnectionBoardType connectionBoardType;
            string serialNumberConnectionBoard;

            try
            {
                //Read available slot numbers
                List<int> slotNumbers = this.GetSlotNumbers();

                //Iterate
                for (int j = 0; j < slotNumbers.Count; j++)
                {
                    //Select slot
                    this.SelectSlot(slotNumbers[j]);
                    // Connector 1 is selected before the slot-level queries, so a slot that
                    // rejects this selection throws an ArgumentException and stops the enumeration
                    // of every slot.
                    this.SelectConnectorOfSelectedSlot(1);
                    
                    //Read information about the current slot
                    amplifierType = this.GetAmplifierTypeOfSelectedSlot();
                    serialNumberAmplifier = this.GetAmplifierSerialNumberOfSelectedSlot();
                    connectionBoardType = this.GetConnectionBoardTypeOfSelectedSlot();
                    serialNumberConnectionBoard = this.GetConnectionBoardSerialNumberOfSelectedSlot();

                    // The types are read while connector 1 is selected, and the board type is read
                    // at position 0.
                    switch (amplifierType)
                    {
                        //SPECIAL!!!!
                        //ML78 also needs the connection board at position 1
                        case AmplifierType.ML78:
                            // ML78 slots also receive the board type at position 1; if only one
                            // board is reported, that value is NoAP.
                            List<Connector> listML78 = this.GetML78ConnectorsOfSelectedSlot(slotNumbers[j],
                                                                serialNumberAmplifier,
                                                                connectionBoardType,
                                                                serialNumberConnectionBoard,
                                                                this.GetConnectionBoardTypeOfSelectedSlot(1));
                            if (listML78 != null)
                                result.AddRange(listML78);
                            break;

                        //SPECIAL!!!!
                        //ML71: There are no connectors on the board: Just create one ML71 representative connector-object
                        case AmplifierType.ML71:
                            List<Connector> listML71 =  this.GetML71ConnectorsOfSelectedSlot(slotNumbers[j],
                                                                                        amplifierType,
                                                                                        serialNumberAmplifier,
                                                                                        connectionBoardType,
                                                                                        serialNumberConnectionBoard);
                            if (listML71 != null)
                                result.AddRange(listML71);
                            break;

                        // All the amplifier types listed here are handled the same way: each
                        // connector the slot reports is selected in turn and turned into one
                        // Connector.
                        case AmplifierType.ML30:
                        case AmplifierType.ML50:
                        case AmplifierType.ML01:
                        case AmplifierType.ML55:
                        case AmplifierType.ML60:
                        case AmplifierType.ML35:
                        case AmplifierType.ML10:
                        case AmplifierType.ML51:
                        case AmplifierType.ML55S6:
                        case AmplifierType.ML38:
                        case AmplifierType.ML85_3:
                        case AmplifierType.ML85_1:
                        case AmplifierType.ML801:
                        case AmplifierType.ML460:
                        case AmplifierType.ML74:
                        case AmplifierType.ML455:
                            List<int> connectorNumbers = this.GetConnectorNumbersOfSelectedSlot();
                            for (int i = 0; i < connectorNumbers.Count; i++)
                            {
                                // The connector is selected before
                                // GetConnectorOfSelectedSlotAndConnectorNumber runs, because that
                                // method reads from the current selection.
                                this.SelectConnectorOfSelectedSlot(connectorNumbers[i]);
                                Connector connector = this.GetConnectorOfSelectedSlotAndConnectorNumber(slotNumbers[j],
                                                                                                        connectorNumbers[i],
                                                                                                        amplifierType,
                                                                                                        serialNumberAmplifier,
                                                                                                        connectionBoardType,
                                                                                                        serialNumberConnectionBoard);
                                result.Add(connector);
                            }
                            break;
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }
    }
}

/*
 * Reads the layout of a PMX device over its command interface and turns it into Connector, Channel
 * and Signal objects, and it also reads the device's time source. Queries act on the slot and
 * connector chosen last, so discovery runs in order: GetSlotNumbers, then SelectSlot, then
 * amplifier type and connector numbers, then SelectConnectorOfSelectedSlot, and finally
 * GetConnectorsOfSelectedSlotAndConnectorNumber. Both select methods throw ArgumentException when
 * the device replies "?", which keeps later queries from silently reading another slot. The same
 * class also builds the location hints and digital pin names used by the connectors and by
 * AssignDigitalSignal.
 */
#region

using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Enums;
using Seldavik.Api.Pmx.Signals;
using Seldavik.Api.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    /// <summary>
    /// Slot and connector selection, the layout of the device and its time source.
    /// </summary>
    internal partial class CommunicationManager
    {
        #region consts

        /// <summary>
        /// Slot 3, connector 2 gives "Slot 3, Connector 2", and with pin 15 the short digital hint
        /// is "3.2.15".
        /// </summary>
        private const string LOCATIONHINT = "Slot {0}, Connector {1}";
        private const string SHORTDIGITALLOCATIONHINT = "{0}.{1}.{2}";
        /// <summary>
        /// Each number is padded to two digits, so slot 3, connector 2, pin 15 gives "03.02.15",
        /// and text sorting follows numeric order up to 99.
        /// </summary>
        private const string SORTABLEDIGITALLOCATIONHINT = "{0:D2}.{1:D2}.{2:D2}";
        /// <summary>
        /// The pin number is appended, so pin 5 gives "DigInput5".
        /// </summary>
        private const string DIGITALINPUTSIGNALNAME = "DigInput{0}";
        private const string DIGITALOUTPUTSIGNALNAME = "DigOutput{0}";

        #endregion

        #region time source

        /// <summary>
        /// Reads the time source of the device into the PmxDevice.
        /// </summary>
        internal void ReadTimeSource()
        {
            string response = SendMessage(NTPTIMESOURCE_IP_QUERY);

            // Both "0" and "?" lead to an AutoTimeSource; any other reply is taken as a configured
            // NTP server.
            if (response == "0" || response == "?")
            {
                _pmxDevice.TimeSource = new AutoTimeSource();
            }
            else
            {
                string ip;
                double offset;
                string infoString;
                // ReadNtpInfo sends NTI? and, when that reply does not have ten fields, sends NTP?
                // again to get the address.
                ReadNtpInfo(out ip, out offset, out infoString);
                _pmxDevice.TimeSource = new NtpTimeSource(ip);
            }
        }

        /// <summary>
        /// Reads the current server ip, time offset information and an info string
        /// </summary>
        internal void ReadNtpInfo(out string serverIpAddress, out double offsetInMs, out string infoString)
        {
            // An offset of double.MaxValue means no usable offset, and it stays so when the info
            // reply does not have ten fields.
            serverIpAddress = "";
            offsetInMs = double.MaxValue;
            infoString = "";

            infoString = SendMessage(NTPTIMESOURCE_INFO_QUERY);

            // Empty entries are removed, so several spaces between columns count as one separator.
            string[] values = infoString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length != 10)
            {
                // The address is taken from the NTP? reply with its surrounding double quotes
                // removed.
                serverIpAddress = SendMessage(NTPTIMESOURCE_IP_QUERY).Trim('\"');
                return;
            }

            //For human readable log
            var infoSting = new StringBuilder(values[0]);
            // The fields are joined with commas, so the reply "a b c" is logged as "a,b,c".
            for (int i = 1; i < values.Length; i++) { infoSting.Append(","); infoSting.Append(values[i]); }

            infoString = infoSting.ToString();

            // A leading '*' on the first field is dropped, so only the address is kept.
            serverIpAddress = (values[0].StartsWith("*")) ? values[0].Substring(1) : values[0];

            // Field 8 of the ten-field info line is the offset in milliseconds; zero or unreadable
            // is reported as double.MaxValue.
            Double.TryParse(values[8], NumberStyles.Float, CultureInfo.InvariantCulture, out offsetInMs);
            if (offsetInMs == 0) offsetInMs = double.MaxValue;
        }

        /// <summary>
        /// Reads the status bits of the device.
        /// </summary>
        internal PmxDeviceStatus GetDeviceStatus()
        {
            // int.Parse throws FormatException when the device answers "?" or anything that is not
            // a number.
            return (PmxDeviceStatus)int.Parse(SendMessage(DEVICE_STATUS_QUERY), CultureInfo.InvariantCulture);
        }

        #endregion

        #region slots and connectors

        internal List<int> GetSlotNumbers()
        {
            List<int> slotNumbers = new List<int>();
            // A reply of "1,2,5" gives [1, 2, 5]; an empty, blank or "?" reply gives an empty
            // list, and a non-numeric entry makes Convert.ToInt32 throw.
            string slotsString = SendMessage(SLOTS_QUERY_ALL);
            if (!string.IsNullOrWhiteSpace(slotsString) && slotsString != "?")
            {
                foreach (string slnbr in slotsString.Split(','))
                {
                    slotNumbers.Add(System.Convert.ToInt32(slnbr));
                }
            }
            return slotNumbers;
        }

        internal void SelectSlot(int slotNumber)
        {
            // Later queries work on whichever slot was selected last, so a failed select must not
            // be ignored.
            if (this.SendMessage(string.Format(SLOT_SELECT, slotNumber)) == "?")
            {
                throw new ArgumentException("Couldn't select slot " + slotNumber);
            }
        }

        internal List<int> GetConnectorNumbersOfSelectedSlot()
        {
            List<int> connectorNumbers = new List<int>();
            // The list belongs to the slot selected last, so SelectSlot must come first.
            string connectorelementsString = SendMessage(CONNECTOR_QUERY_ALL);
            if (!string.IsNullOrWhiteSpace(connectorelementsString) && connectorelementsString != "?")
            {
                foreach (string connectorNr in connectorelementsString.Split(','))
                {
                    connectorNumbers.Add(System.Convert.ToInt32(connectorNr));
                }
            }
            return connectorNumbers;
        }

        internal void SelectConnectorOfSelectedSlot(int connectorNumber)
        {
            // The number is a connector of the slot selected last, so this must follow SelectSlot.
            if (this.SendMessage(string.Format(CONNECTOR_SELECT, connectorNumber)) == "?")
            {
                throw new ArgumentException("Couldn't select connector " + connectorNumber);
            }
        }

        internal AmplifierType GetAmplifierTypeOfSelectedSlot()
        {
            AmplifierType amplifierType = AmplifierType.Unknown;
            // The reply is parsed as the name or numeric value of an AmplifierType member.
            Enum.TryParse(this.SendMessage(AMPLIFIERTYPE_QUERY), out amplifierType);
            return amplifierType;
        }

        internal string GetAmplifierSerialNumberOfSelectedSlot()
        {
            // Double quotes, spaces and tabs are trimmed from both ends of the reply.
            return this.SendMessage(SERIAL_NUMBER_AMPLIFIER_QUERY).Trim('"', ' ', '\t');
        }

        /// <summary>
        /// Sample rate in Hz of the measurement group of the selected connector.
        /// </summary>
        internal decimal GetSampleRateOfSelectedConnector()
        {
            // SRT? answers an integer code, which EnumConverter maps to the SampleRate value's
            // additional value in Hz; a "?" reply makes int.Parse throw.
            return (decimal)EnumConverter<SampleRate>.ToAdditionalValueFromValue(int.Parse(SendMessage(SAMPLERATE_QUERY), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sends the query and parses its comma-separated reply; missing values are filled with
        /// defaultValue up to numberOfValues.
        /// </summary>
        internal List<double> GetParameterList(string query, int numberOfValues, double defaultValue)
        {
            // A reply of "1.5,2" with numberOfValues 4 and defaultValue 0 gives [1.5, 2, 0, 0];
            // longer replies are not cut, and an empty reply throws because Split yields one empty
            // string.
            List<double> values = SendMessage(query).Split(',')
                .Select(value => double.Parse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo)).ToList();
            while (values.Count < numberOfValues)
                values.Add(defaultValue);
            return values;
        }

        /// <summary>
        /// Builds the connectors of the selected connector of an amplifier: one per analog input,
        /// output or calculated channel, sixteen (one per pin) for a digital IO connector.
        /// </summary>
        internal List<Connector> GetConnectorsOfSelectedSlotAndConnectorNumber(int slotNumber, int connectorNumber, AmplifierType amplifierType)
        {
            var connectors = new List<Connector>();
            // The serial number is read once per call and copied into every connector and channel
            // built below.
            string amplifierSerialNumber = GetAmplifierSerialNumberOfSelectedSlot();
            string name;
            switch (amplifierType)
            {
                case AmplifierType.DigitalIO:
                    // These connectors come from GetDigitalConnectors and may already carry
                    // location hints, which the loop below leaves in place.
                    connectors.AddRange(GetDigitalConnectors(slotNumber, amplifierSerialNumber, connectorNumber, amplifierType));
                    break;

                case AmplifierType.AnalogIn:
                    // One name read from the device is used for both channel and signal, and the
                    // sensor and sample rate are read from the same selected connector.
                    name = GetNameOfSelectedConnector();
                    var analogInConnector = new PmxAnalogInConnector { Slot = slotNumber, Position = connectorNumber, AmplifierType = amplifierType, AmplifierSerialNumber = amplifierSerialNumber };
                    var analogInChannel = new PmxAnalogInChannel { Name = name, Slot = slotNumber, Position = connectorNumber, AmplifierType = amplifierType, AmplifierSerialNumber = amplifierSerialNumber };
                    analogInChannel.Sensor = GetAnalogInSensorOfSelectedConnector();
                    analogInChannel.Signals.Add(new PmxAnalogInSignal { Name = name, Slot = slotNumber, Position = connectorNumber, SynchronousMode = SynchronousMode.Equidistant, SampleRate = GetSampleRateOfSelectedConnector() });
                    analogInConnector.Channels.Add(analogInChannel);
                    connectors.Add(analogInConnector);
                    break;

                case AmplifierType.AnalogOut:
                    name = GetNameOfSelectedConnector();
                    var analogOutConnector = new PmxAnalogOutConnector { Slot = slotNumber, Position = connectorNumber, AmplifierType = amplifierType, AmplifierSerialNumber = amplifierSerialNumber };
                    var analogOutChannel = new PmxAnalogOutChannel { Name = name, Slot = slotNumber, Position = connectorNumber, AmplifierType = amplifierType, AmplifierSerialNumber = amplifierSerialNumber };
                    analogOutChannel.Unit = GetEngineeringUnitOfSelectedConnector();
                    analogOutChannel.Signals.Add(new PmxAnalogOutSignal { Name = name, Slot = slotNumber, Position = connectorNumber, SynchronousMode = SynchronousMode.Equidistant, SampleRate = GetSampleRateOfSelectedConnector() });
                    analogOutConnector.Channels.Add(analogOutChannel);
                    connectors.Add(analogOutConnector);
                    break;

                // A Calculated amplifier becomes a virtual connector, whose unit is read from the
                // device like an analog output's.
                case AmplifierType.Calculated:
                    name = GetNameOfSelectedConnector();
                    var virtualConnector = new PmxVirtualConnector { Slot = slotNumber, Position = connectorNumber, AmplifierType = amplifierType, AmplifierSerialNumber = amplifierSerialNumber };
                    var virtualChannel = new PmxVirtualChannel { Name = name, Slot = slotNumber, Position = connectorNumber, AmplifierType = amplifierType, AmplifierSerialNumber = amplifierSerialNumber };
                    virtualChannel.Unit = GetEngineeringUnitOfSelectedConnector();
                    virtualChannel.Signals.Add(new PmxVirtualSignal { Name = name, Slot = slotNumber, Position = connectorNumber, SynchronousMode = SynchronousMode.Equidistant, SampleRate = GetSampleRateOfSelectedConnector() });
                    virtualConnector.Channels.Add(virtualChannel);
                    connectors.Add(virtualConnector);
                    break;
            }

            // Only connectors without a hint are filled in; slot 3, connector 2 gets "Slot 3,
            // Connector 2", "3.2" and "03.02", and an amplifier type with no case returns an empty
            // list.
            foreach (Connector connector in connectors)
            {
                if (connector.LocationHint == null)
                {
                    connector.LocationHint = FormatLocationHint(slotNumber, connectorNumber);
                    connector.ShortLocationHint = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", slotNumber, connectorNumber);
                    connector.SortableLocationHint = string.Format(CultureInfo.InvariantCulture, "{0:D2}.{1:D2}", slotNumber, connectorNumber);
                }
            }
            return connectors;
        }

        internal string FormatLocationHint(int slot, int connector)
        {
            return string.Format(CultureInfo.InvariantCulture, LOCATIONHINT, slot, connector);
        }

        internal string FormatShortDigitalLocationHint(int slot, int connector, int pin)
        {
            return string.Format(CultureInfo.InvariantCulture, SHORTDIGITALLOCATIONHINT, slot, connector, pin);
        }

        internal string FormatSortableDigitalLocationHint(int slot, int connector, int pin)
        {
            return string.Format(CultureInfo.InvariantCulture, SORTABLEDIGITALLOCATIONHINT, slot, connector, pin);
        }

        /// <summary>
        /// Name of a digital pin; connector 1 holds the inputs, connector 2 the outputs.
        /// </summary>
        internal string GenerateDigitalChannelName(int connector, int pin)
        {
            // Connector 1 gives input names and every other connector output names, so (2, 7)
            // gives "DigOutput7"; AssignDigitalSignal renames signals to match this.
            return string.Format(CultureInfo.InvariantCulture, connector == 1 ? DIGITALINPUTSIGNALNAME : DIGITALOUTPUTSIGNALNAME, pin);
        }

        #endregion
    }
}

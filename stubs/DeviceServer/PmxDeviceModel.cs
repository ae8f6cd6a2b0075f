// Part of the stand-in for the PMX amplifier: the device state (cards in slots, per-connector
// settings, digital outputs, time source, errors, continuous measurement) and its command table,
// the one of Seldavik.Api.Pmx CommunicationManager.Constants.cs. Layout and start settings come
// from the PMX section of stubs/SimulatedDevices.ini:
//   slot = <slot> <AnalogIn|AnalogOut|DigitalIO|Calculated> <number of connectors> <serial number>
//   sensor = <slot> <connector> <sensor adaptation fields, e.g. 13,350,778>
//   teds = <slot> <connector> <hex bytes of the TEDS chip>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Seldavik.Stubs.DeviceServer
{
    /// <summary>The simulated PMX device.</summary>
    internal sealed class PmxDeviceModel : SimulatedDevice
    {
        #region consts

        private const int MEASVALBUFFERSIZE = 2000;
        private const int UNIT_TEXT_CODE = 2000;

        /// <summary>Sample rate codes and their rates in Hz.</summary>
        private static readonly double[] SAMPLE_RATES = { 0, 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000 };
        private const int DEFAULT_SAMPLE_RATE_CODE = 7;
        private const int MAX_BESSEL_CODE = 13;
        private const int MAX_BUTTERWORTH_CODE = 14;
        private static readonly int[] SENSOR_SUBTYPES = { 426, 427, 435, 350, 351, 356, 357, 380, 385, 520, 525, 527, 580 };
        private static readonly int[] BRIDGE_SUBTYPES = { 350, 351, 356, 357 };

        #endregion

        #region state

        private sealed class Card
        {
            public int Slot;
            public string Type;
            public string SerialNumber;
            public SortedDictionary<int, Connector> Connectors = new SortedDictionary<int, Connector>();
            public ushort DigitalOutputs;
            public List<int> RecordingMask = new List<int>();
        }

        private sealed class Connector
        {
            public Card Card;
            public int Position;
            public string Name;
            public int[] Adaptation = { 0, 426, 0 };
            public double[] AdditionalFunction = new double[11];
            public double[] Electrical = { 0, 1 };
            public double[] Engineering = { 0, 1 };
            public int UnitCode = 1;
            public string UnitText = "";
            public string FilterKind = "FBE";
            public int FilterCode = 10;
            public double ZeroOffset;
            public double ZeroTarget;
            public bool AutoCalibration = true;
            public bool Shunt;
            public int Led;
            public int Group;
            public byte[] TedsChip;
            public byte[] TedsBuffer = new byte[0];
            public bool TedsActive;
            public double OutputValue;
            public int[] InputReference;
            public DateTime[] PeakReset = new DateTime[4];
            public DateTime?[] PeakHold = new DateTime?[4];
        }

        private readonly SimulatedDeviceSettings _settings;
        private readonly SortedDictionary<int, Card> _cards = new SortedDictionary<int, Card>();
        private int _selectedSlot;
        private int _selectedConnector;
        private string _ntpServer;
        private int _deviceLed;
        private int _parameterSet = 1;
        private int _timeFormat;
        private readonly Dictionary<int, int> _groupRates = new Dictionary<int, int>();
        private List<int> _channelSelection = new List<int>();
        private bool _running;
        private DateTime _daqStart;
        private readonly Dictionary<int, long> _consumedLines = new Dictionary<int, long>();

        #endregion

        internal PmxDeviceModel(SimulatedDeviceSettings settings)
        {
            _settings = settings;
            LoadStartSettings();
        }

        /// <summary>Builds the cards and connectors from the settings file (also used by RES).</summary>
        private void LoadStartSettings()
        {
            _cards.Clear();
            foreach (string slotLine in _settings.GetAll("slot"))
            {
                string[] f = Fields(slotLine);
                var card = new Card { Slot = int.Parse(f[0], INV), Type = f[1], SerialNumber = f.Length > 3 ? f[3] : "" };
                for (int position = 1; position <= int.Parse(f[2], INV); position++)
                    card.Connectors[position] = new Connector { Card = card, Position = position, Name = string.Format(INV, "Ch{0}.{1}", card.Slot, position) };
                _cards[card.Slot] = card;
            }
            foreach (string sensorLine in _settings.GetAll("sensor"))
            {
                string[] f = Fields(sensorLine);
                int[] adaptation = f[2].Split(',').Select(v => int.Parse(v, INV)).ToArray();
                Array.Copy(adaptation, FindConnector(f[0], f[1]).Adaptation, adaptation.Length);
            }
            foreach (string tedsLine in _settings.GetAll("teds"))
            {
                string[] f = Fields(tedsLine);
                FindConnector(f[0], f[1]).TedsChip = FromHex(f[2]);
            }
            _groupRates.Clear();
            _channelSelection = new List<int>();
            _running = false;
            _ntpServer = null;
            _parameterSet = 1;
        }

        #region command dispatch

        protected override byte[] Query(string mnemonic, string args)
        {
            Connector c = Selected();
            switch (mnemonic)
            {
                case "SLT": return Text(string.Join(",", _cards.Keys));
                case "CON": return _selectedSlot == 0 ? null : Text(string.Join(",", _cards[_selectedSlot].Connectors.Keys));
                case "AMP": return _selectedSlot == 0 ? null : Text(_cards[_selectedSlot].Type);
                case "ASN": return _selectedSlot == 0 ? null : Text(Quote(_cards[_selectedSlot].SerialNumber));
                case "SRT": return c == null ? null : Text(GroupRateCode(c.Group).ToString(INV));
                case "DST": return Text(_ntpServer == null ? "1" : "0");
                case "CNM": return c == null ? null : Text(Quote(c.Name));
                case "ENU": return c == null ? null : Text(c.UnitCode.ToString(INV));
                case "ENT": return c == null ? null : Text(c.UnitText);
                case "SAD": return IsAnalogIn(c) ? Text(string.Join(",", c.Adaptation)) : null;
                case "SAF": return IsAnalogIn(c) ? Text(string.Join(",", c.AdditionalFunction.Select(v => v.ToString("R", INV)))) : null;
                case "CAP":
                    int point = int.Parse(args, INV) - 1;
                    return IsAnalogIn(c) ? Text(string.Format(INV, "{0},{1:R},{2:R}", point + 1, c.Electrical[point], c.Engineering[point])) : null;
                case "SST": return IsAnalogIn(c) ? Text(string.Join(",", SENSOR_SUBTYPES)) : null;
                case "SBF": return IsAnalogIn(c) ? Text(string.Join(",", Enumerable.Range(1, MAX_BESSEL_CODE))) : null;
                case "SWF": return IsAnalogIn(c) ? Text(string.Join(",", Enumerable.Range(1, MAX_BUTTERWORTH_CODE))) : null;
                case "SHT": return IsBridge(c) ? Text(c.Shunt ? "1" : "0") : null;
                case "NTP": return Text(_ntpServer == null ? "0" : Quote(_ntpServer));
                // The peer fields, the offset included, are fixed text here, whereas a running
                // device reports the timing it measures against the server; this stub contacts no
                // server and only echoes the address stored by NTP.
                case "NTI":
                    // ten fields like an NTP peer line; field 8 is the offset in ms
                    return _ntpServer == null ? null : Text(string.Format(INV, "*{0} .GPS. 1 u 16 64 377 0.120 0.250 0.010", _ntpServer));
                case "DOU": return Text(DigitalOutputCard().DigitalOutputs.ToString(INV));
                case "MSV": return MeasurementValues();
                case "BUF": return Text(LinesInBuffer(int.Parse(args, INV)).ToString(INV));
                case "MVB":
                    string[] lineArgs = args.Split(',');
                    return MeasurementBlock(int.Parse(lineArgs[0], INV), int.Parse(lineArgs[1], INV));
                case "PKN": return c == null ? null : Text(Peak(c, 2).ToString("R", INV));
                case "PKX": return c == null ? null : Text(Peak(c, 1).ToString("R", INV));
                case "PKP": return c == null ? null : Text(Peak(c, 3).ToString("R", INV));
                case "PST": return Text(_parameterSet.ToString(INV));
                case "TID": return IsAnalogIn(c) && c.TedsChip != null ? Text(Quote(ToHex(c.TedsChip.Take(8).ToArray()))) : null;
                case "TED":
                    if (!IsAnalogIn(c)) return null;
                    var block = new List<byte> { (byte)'#', (byte)(c.TedsBuffer.Length & 0xFF), (byte)(c.TedsBuffer.Length >> 8) };
                    block.AddRange(c.TedsBuffer);
                    return block.ToArray();
                case "ERR":
                    string errors = _errors.Count == 0 ? "0" : string.Join(",", _errors);
                    _errors.Clear();
                    return Text(errors);
                case "ERT": return ErrorText(int.Parse(args, INV));
            }
            return Fail(ERROR_UNKNOWN_COMMAND);
        }

        protected override byte[] Set(string mnemonic, string args)
        {
            Connector c = Selected();
            string[] a = args.Length == 0 ? new string[0] : args.Split(',');
            switch (mnemonic)
            {
                case "SLT":
                    int slot = int.Parse(args, INV);
                    if (slot != 0 && !_cards.ContainsKey(slot)) return null;
                    _selectedSlot = slot;
                    _selectedConnector = 0;
                    return Ok();
                case "CON":
                    int position = int.Parse(args, INV);
                    if (position != 0 && (_selectedSlot == 0 || !_cards[_selectedSlot].Connectors.ContainsKey(position))) return null;
                    _selectedConnector = position;
                    return Ok();
                case "CNM":
                    if (c == null) return null;
                    c.Name = Unquote(args);
                    return Ok();
                case "ENU":
                    if (c == null) return null;
                    c.UnitCode = int.Parse(args, INV);
                    return Ok();
                case "ENT":
                    if (c == null) return null;
                    c.UnitCode = UNIT_TEXT_CODE;
                    c.UnitText = Unquote(args);
                    return Ok();
                case "SAD":
                    if (!IsAnalogIn(c) || a.Length < 2 || !SENSOR_SUBTYPES.Contains(int.Parse(a[1], INV))) return null;
                    c.Adaptation = new[] { int.Parse(a[0], INV), int.Parse(a[1], INV), a.Length > 2 ? int.Parse(a[2], INV) : 0 };
                    if (!BRIDGE_SUBTYPES.Contains(c.Adaptation[1])) c.Shunt = false;
                    return Ok();
                case "SAF":
                    if (!IsAnalogIn(c) || a.Length > 11) return null;
                    for (int i = 0; i < a.Length; i++)
                        c.AdditionalFunction[i] = double.Parse(a[i], INV);
                    return Ok();
                case "CAP":
                    int point = int.Parse(a[0], INV) - 1;
                    if (!IsAnalogIn(c) || point < 0 || point > 1) return null;
                    c.Electrical[point] = double.Parse(a[1], INV);
                    c.Engineering[point] = double.Parse(a[2], INV);
                    return Ok();
                case "FBE":
                case "FBW":
                    int filterCode = int.Parse(args, INV);
                    if (!IsAnalogIn(c) || filterCode < 1 || filterCode > (mnemonic == "FBE" ? MAX_BESSEL_CODE : MAX_BUTTERWORTH_CODE)) return null;
                    c.FilterKind = mnemonic;
                    c.FilterCode = filterCode;
                    return Ok();
                case "ZRO":
                    if (!IsAnalogIn(c)) return null;
                    c.ZeroOffset = double.Parse(args, INV);
                    return Ok();
                case "ZTG":
                    if (!IsAnalogIn(c)) return null;
                    c.ZeroTarget = double.Parse(args, INV);
                    return Ok();
                case "ACL":
                    if (!IsAnalogIn(c)) return null;
                    c.AutoCalibration = Flag(args);
                    return Ok();
                case "SHT":
                    if (!IsBridge(c)) return null;
                    c.Shunt = Flag(args);
                    return Ok();
                case "LED":
                    int led = int.Parse(args, INV);
                    if (c == null || led < 0 || led > 3) return null;
                    c.Led = led;
                    return Ok();
                case "DLD":
                    int deviceLed = int.Parse(args, INV);
                    if (deviceLed < 0 || deviceLed > 3) return null;
                    _deviceLed = deviceLed;
                    return Ok();
                case "RES":
                    LoadStartSettings();
                    _selectedSlot = 0;
                    _selectedConnector = 0;
                    return Ok();
                case "NTP":
                    IPAddress address;
                    if (!IPAddress.TryParse(Unquote(args), out address)) return null;
                    _ntpServer = address.ToString();
                    return Ok();
                case "DOH":
                case "DOL":
                    if (c == null || c.Card.Type != "DigitalIO" || c.Position != 2) return null;
                    ushort mask = ushort.Parse(args, INV);
                    c.Card.DigitalOutputs = mnemonic == "DOH" ? (ushort)(c.Card.DigitalOutputs | mask) : (ushort)(c.Card.DigitalOutputs & ~mask);
                    return Ok();
                case "AOV":
                    if (c == null || c.Card.Type != "AnalogOut") return null;
                    c.OutputValue = double.Parse(args, INV);
                    c.InputReference = null;
                    return Ok();
                case "AOZ":
                    if (c == null || c.Card.Type != "AnalogOut") return null;
                    c.OutputValue = 0;
                    c.InputReference = null;
                    return Ok();
                case "ISR":
                    if (c == null || c.Card.Type != "AnalogOut" || FindConnector(a[0], a[1]) == null) return null;
                    c.InputReference = new[] { int.Parse(a[0], INV), int.Parse(a[1], INV) };
                    return Ok();
                case "MGR":
                    int group = int.Parse(args, INV);
                    if (c == null || group < 0 || group > 2) return null;
                    c.Group = group;
                    return Ok();
                case "SRT":
                    int rateCode = int.Parse(a[0], INV);
                    if (rateCode < 1 || rateCode >= SAMPLE_RATES.Length) return null;
                    _groupRates[int.Parse(a[1], INV)] = rateCode;
                    return Ok();
                case "TCF":
                    _timeFormat = int.Parse(args, INV);
                    return Ok();
                case "RMK":
                    if (_selectedSlot == 0) return null;
                    List<int> positions = a.Select(p => int.Parse(p, INV)).Distinct().ToList();
                    if (positions.Any(p => !_cards[_selectedSlot].Connectors.ContainsKey(p))) return null;
                    _cards[_selectedSlot].RecordingMask = positions;
                    return Ok();
                case "MCS":
                    List<int> channels = a.Select(p => int.Parse(p, INV)).ToList();
                    if (channels.Any(n => n < 17 && !_cards.ContainsKey(n))) return null;
                    _channelSelection = channels;
                    return Ok();
                case "STA":
                    if (!_channelSelection.Any(n => n < 17)) return null;
                    _running = true;
                    _daqStart = DateTime.UtcNow;
                    _consumedLines.Clear();
                    return Ok();
                case "STP":
                    _running = false;
                    return Ok();
                case "CPV":
                    int resetKind = int.Parse(args, INV);
                    if (c == null || resetKind < 1 || resetKind > 3) return null;
                    c.PeakReset[resetKind] = DateTime.UtcNow;
                    return Ok();
                case "HPV":
                    int holdKind = int.Parse(a[0], INV);
                    if (c == null || holdKind < 1 || holdKind > 3) return null;
                    c.PeakHold[holdKind] = Flag(a[1]) ? (DateTime?)DateTime.UtcNow : null;
                    return Ok();
                case "PST":
                    int set = int.Parse(args, INV);
                    if (set < 1 || set > 8) return null;
                    _parameterSet = set;
                    return Ok();
                case "TRD":
                    if (!IsAnalogIn(c) || c.TedsChip == null) return null;
                    c.TedsBuffer = (byte[])c.TedsChip.Clone();
                    return Ok();
                case "TED":
                    // TED1,<length>,<hex>: writes the chip of the selected connector
                    if (!IsAnalogIn(c) || c.TedsChip == null || a.Length != 3 || a[0] != "1") return null;
                    byte[] teds = FromHex(a[2]);
                    if (teds.Length != int.Parse(a[1], INV)) return null;
                    c.TedsChip = teds;
                    c.TedsActive = false;
                    return Ok();
                case "TEA":
                    if (!IsAnalogIn(c) || c.TedsChip == null) return null;
                    c.TedsActive = true;
                    return Ok();
            }
            return Fail(ERROR_UNKNOWN_COMMAND);
        }

        #endregion

        #region values

        /// <summary>Value of a connector at a time: analog inputs follow a sine through their scaling.</summary>
        private double Value(Connector c, DateTime time)
        {
            double t = (time - _startTime).TotalSeconds;
            switch (c.Card.Type)
            {
                case "DigitalIO":
                    // Position 1 of a DigitalIO card returns a counter that rises four steps a
                    // second from the start time, not the levels on wired input pins as on a real
                    // card. Position 2 echoes the outputs set with DOH and DOL.
                    return c.Position == 1 ? ((int)(t * 4)) & 0xFFFF : c.Card.DigitalOutputs;
                case "AnalogOut":
                    return c.InputReference == null ? c.OutputValue : Value(_cards[c.InputReference[0]].Connectors[c.InputReference[1]], time);
                case "Calculated":
                    List<Connector> inputs = _cards.Values.Where(card => card.Type == "AnalogIn").SelectMany(card => card.Connectors.Values).ToList();
                    // A calculated channel returns its position times the mean of every analog
                    // input, not the result of a calculation set up on the device. For example,
                    // position 2 with inputs at 1.0 and 3.0 gives 4.0.
                    return inputs.Count == 0 ? 0 : c.Position * inputs.Average(input => Value(input, time));
            }
            double offset, amplitude;
            ElectricalRange(c.Adaptation, out offset, out amplitude);
            double electrical = offset + amplitude * Math.Sin(2 * Math.PI * 0.5 * t + c.Card.Slot + c.Position);
            if (c.Adaptation[1] == 525)
                electrical = (t * 100000) % 8388608;
            if (c.Shunt)
                electrical += amplitude / 2;
            double slope = (c.Engineering[1] - c.Engineering[0]) / (c.Electrical[1] - c.Electrical[0]);
            return c.Engineering[0] + (electrical - c.Electrical[0]) * slope - c.ZeroOffset + c.ZeroTarget;
        }

        /// <summary>Centre and amplitude of the electrical signal, in the device unit of the sensor adaptation.</summary>
        private static void ElectricalRange(int[] adaptation, out double offset, out double amplitude)
        {
            offset = 0;
            switch (adaptation[1])
            {
                case 350:
                case 351:
                    amplitude = adaptation[2] == 774 ? 50 : adaptation[2] == 776 ? 500 : 2;
                    break;
                case 356:
                case 357: amplitude = 100; break;
                case 426: amplitude = 5; break;
                case 427: amplitude = 10; break;
                case 435: offset = 12; amplitude = 6; break;
                case 380: offset = 20; amplitude = 5; break;
                case 520: offset = 1000000; amplitude = 500000; break;
                case 527: offset = 50; amplitude = 25; break;
                default: amplitude = 500; break;
            }
        }

        private byte[] MeasurementValues()
        {
            DateTime now = DateTime.UtcNow;
            if (_selectedSlot == 0 && _selectedConnector == 0)
                return Text(string.Join(",", _cards.Values.SelectMany(card => card.Connectors.Values).Select(c => Value(c, now).ToString("R", INV))));
            Connector selected = Selected();
            return selected == null ? null : Text(Value(selected, now).ToString("R", INV));
        }

        /// <summary>Min (2), max (1) or peak-to-peak (3) of the connector.</summary>
        private double Peak(Connector c, int kind)
        {
            return PeakValue(time => Value(c, time), c.PeakReset[kind], c.PeakHold[kind], kind);
        }

        #endregion

        #region continuous measurement

        private int GroupRateCode(int group)
        {
            int code;
            return _groupRates.TryGetValue(group, out code) ? code : DEFAULT_SAMPLE_RATE_CODE;
        }

        /// <summary>Recorded connectors of a group, in slot and position order.</summary>
        private List<Connector> RecordedConnectors(int group)
        {
            return _cards.Values.Where(card => _channelSelection.Contains(card.Slot))
                .SelectMany(card => card.Connectors.Values.Where(c => card.RecordingMask.Contains(c.Position) && c.Group == group)).ToList();
        }

        private long LinesInBuffer(int group)
        {
            if (!_running)
                return 0;
            // No samples are acquired. Lines are counted from the host clock since STA at the
            // group's nominal rate. For example, 3 s at code 7 (100 Hz) gives 300 produced lines,
            // and the values are computed only when MVB reads them.
            long produced = (long)((DateTime.UtcNow - _daqStart).TotalSeconds * SAMPLE_RATES[GroupRateCode(group)]);
            long consumed;
            _consumedLines.TryGetValue(group, out consumed);
            // the buffer keeps the newest MEASVALBUFFERSIZE lines
            if (produced - consumed > MEASVALBUFFERSIZE)
                _consumedLines[group] = consumed = produced - MEASVALBUFFERSIZE;
            return produced - consumed;
        }

        /// <summary>The next lines of the group, in the layout of SimulatedDevice.BuildMeasurementBlock.</summary>
        private byte[] MeasurementBlock(int lines, int group)
        {
            if (lines < 0 || lines > LinesInBuffer(group))
                return null;
            long consumed;
            _consumedLines.TryGetValue(group, out consumed);
            List<Func<DateTime, double>> recorded = RecordedConnectors(group).Select(c => (Func<DateTime, double>)(time => Value(c, time))).ToList();
            _consumedLines[group] = consumed + lines;
            return BuildMeasurementBlock(consumed, lines, SAMPLE_RATES[GroupRateCode(group)], _daqStart, recorded);
        }

        #endregion

        #region helpers

        private Connector Selected()
        {
            Card card;
            Connector c;
            if (_selectedConnector == 0 || !_cards.TryGetValue(_selectedSlot, out card) || !card.Connectors.TryGetValue(_selectedConnector, out c))
                return null;
            return c;
        }

        private Connector FindConnector(string slot, string position)
        {
            Card card;
            Connector c;
            return _cards.TryGetValue(int.Parse(slot, INV), out card) && card.Connectors.TryGetValue(int.Parse(position, INV), out c) ? c : null;
        }

        private Card DigitalOutputCard()
        {
            Card card;
            if (_cards.TryGetValue(_selectedSlot, out card) && card.Type == "DigitalIO")
                return card;
            return _cards.Values.First(k => k.Type == "DigitalIO");
        }

        private static bool IsAnalogIn(Connector c)
        {
            return c != null && c.Card.Type == "AnalogIn";
        }

        private static bool IsBridge(Connector c)
        {
            return IsAnalogIn(c) && BRIDGE_SUBTYPES.Contains(c.Adaptation[1]);
        }

        #endregion
    }
}

// Part of the stand-in for the MGCplus amplifier: the device state (amplifiers in slots with their
// connection boards, sensors, CAN channels, ML78 outputs, TEDS chips and transfer buffers, sync
// state, errors, measurement groups, continuous measurement) and its command table, the one of
// Seldavik.Api.Mgc CommunicationManager.Constants.cs. Layout and start settings come from the
// MGCplus section of stubs/SimulatedDevices.ini:
//   slot = <slot> <amplifier type code> <amplifier serial> <board[,second board]> <board serial> <connectors>
//   sensor = <slot> <connector> <adaptation>,<function> <electrical 1> <engineering 1> <electrical 2> <engineering 2> <unit code>
//   can = <slot> <channel> <port> <CAN id>
//   teds = <slot> <connector> <hex bytes of the TEDS chip>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Seldavik.Stubs.DeviceServer
{
    /// <summary>The simulated MGCplus device.</summary>
    internal sealed class MgcDeviceModel : SimulatedDevice
    {
        #region consts

        private const int ML71 = 5013;
        private const int ML801 = 5015;
        private const int ML78 = 5016;
        private const int UNIT_TEXT_CODE = 2000;
        private const int TEDS_TRANSFER_LENGTH = 64;
        private const int DIGITAL_OUT_ADJUSTABLE = 1942;
        private const int DIGITAL_OUT_LINKED = 1941;
        private const int ANALOG_OUT_FIXED_0V = 1908;
        private const int ANALOG_OUT_ADJUSTABLE = 1909;
        private const int ANALOG_OUT_LINKED = 1910;
        private const int SYNC_STANDALONE = 6713;
        private const int NTP64BITTIME = 7002;
        private const int DEFAULT_SAMPLE_RATE_CODE = 6305;

        /// <summary>Sample rate codes (E_SAMPLE_RATE) and their rates in Hz.</summary>
        private static readonly Dictionary<int, double> SAMPLE_RATES = new Dictionary<int, double>
        {
            { 6300, 1 }, { 6301, 2 }, { 6302, 5 }, { 6303, 10 }, { 6326, 20 }, { 6304, 25 }, { 6305, 50 }, { 6307, 75 }, { 6308, 100 },
            { 6309, 150 }, { 6310, 200 }, { 6311, 300 }, { 6313, 600 }, { 6315, 1200 }, { 6317, 2400 }, { 6319, 4800 }, { 6320, 9600 }, { 6345, 19200 }
        };

        /// <summary>Additional function codes whose sensor has 7 additional parameters.</summary>
        private static readonly int[] DIGITAL_FUNCTIONS = { 520, 521, 525, 527, 530, 531, 532, 537, 538 };

        #endregion

        #region state

        private sealed class Slot
        {
            public int Number;
            public int AmplifierType;
            public string SerialNumber;
            public string Boards;
            public string BoardSerialNumber;
            public SortedDictionary<int, Channel> Channels = new SortedDictionary<int, Channel>();
            public int[] DigitalOutModes = new int[17];
            public int DigitalOutputs;
            public SortedDictionary<int, AnalogOut> AnalogOuts = new SortedDictionary<int, AnalogOut>();
            public int SelectedPin;
        }

        /// <summary>A measuring connector: an analog input, a CAN channel or an ML78 digital port.</summary>
        private sealed class Channel
        {
            public Slot Slot;
            public int Position;
            public string Name;
            public int[] Adaptation = { 0, 426 };
            public double[] Electrical = { 0, 10 };
            public double[] Engineering = { 0, 10 };
            public int UnitCode = 1;
            public string UnitText = "";
            public int SampleRateCode = DEFAULT_SAMPLE_RATE_CODE;
            public int Group = -1;
            public bool Shunt;
            public bool AutoCalibration = true;
            public int CanPort;
            public int CanId;
            public bool CanActivated = true;
            public byte[] TedsChip;
            public byte[] TedsBuffer = new byte[0];
            public List<byte> TedsWrite;
            public int TedsWriteLength;
            public DateTime[] PeakReset = new DateTime[4];
            public DateTime?[] PeakHold = new DateTime?[4];
        }

        private sealed class AnalogOut
        {
            public string Name;
            public int Mode = ANALOG_OUT_FIXED_0V;
            public double Value;
            public int[] InputReference;
        }

        private readonly SimulatedDeviceSettings _settings;
        private readonly SortedDictionary<int, Slot> _slots = new SortedDictionary<int, Slot>();
        private List<int> _selectedSlots = new List<int>();
        private int _selectedConnector;
        private string _deviceName;
        private string _ntpServer;
        private int _syncState = SYNC_STANDALONE;
        private int _parameterSet = 1;
        private readonly Dictionary<int, int> _groupRates = new Dictionary<int, int>();
        private bool _running;
        private DateTime _daqStart;
        private readonly Dictionary<int, long> _consumedLines = new Dictionary<int, long>();

        #endregion

        internal MgcDeviceModel(SimulatedDeviceSettings settings)
        {
            _settings = settings;
            _deviceName = settings.Get("name");
            foreach (string slotLine in _settings.GetAll("slot"))
                LoadSlot(int.Parse(Fields(slotLine)[0], INV));
        }

        /// <summary>Builds a slot with its start settings from the settings file (also used by LFS).</summary>
        private void LoadSlot(int number)
        {
            string[] f = _settings.GetAll("slot").Select(Fields).First(line => int.Parse(line[0], INV) == number);
            var slot = new Slot { Number = number, AmplifierType = int.Parse(f[1], INV), SerialNumber = f[2], Boards = f[3], BoardSerialNumber = f[4] };
            for (int position = 1; position <= int.Parse(f[5], INV); position++)
                slot.Channels[position] = new Channel { Slot = slot, Position = position };
            if (slot.AmplifierType == ML78)
            {
                // connector 1: digital inputs, connector 2: digital outputs (one value, a bit mask each)
                slot.Channels[1] = new Channel { Slot = slot, Position = 1 };
                slot.Channels[2] = new Channel { Slot = slot, Position = 2 };
                for (int pin = 1; pin <= 16; pin++)
                    slot.DigitalOutModes[pin] = DIGITAL_OUT_LINKED;
                int lastAnalogOut = slot.Boards.Contains("AP78") ? 10 : 2;
                for (int position = 1; position <= lastAnalogOut; position++)
                    slot.AnalogOuts[position] = new AnalogOut { Name = string.Format(INV, "{0}.{1}", number, position) };
            }
            foreach (string[] sensor in _settings.GetAll("sensor").Select(Fields).Where(line => int.Parse(line[0], INV) == number))
            {
                Channel c = slot.Channels[int.Parse(sensor[1], INV)];
                c.Adaptation = sensor[2].Split(',').Select(v => int.Parse(v, INV)).ToArray();
                c.Electrical = new[] { double.Parse(sensor[3], INV), double.Parse(sensor[5], INV) };
                c.Engineering = new[] { double.Parse(sensor[4], INV), double.Parse(sensor[6], INV) };
                c.UnitCode = int.Parse(sensor[7], INV);
            }
            foreach (string[] can in _settings.GetAll("can").Select(Fields).Where(line => int.Parse(line[0], INV) == number))
            {
                Channel c = slot.Channels[int.Parse(can[1], INV)];
                c.CanPort = int.Parse(can[2], INV);
                c.CanId = int.Parse(can[3], INV);
            }
            foreach (string[] teds in _settings.GetAll("teds").Select(Fields).Where(line => int.Parse(line[0], INV) == number))
                slot.Channels[int.Parse(teds[1], INV)].TedsChip = FromHex(teds[2]);
            foreach (Channel c in slot.Channels.Values)
                c.Name = string.Format(INV, "{0}.{1}", number, c.Position);
            _slots[number] = slot;
        }

        #region command dispatch

        protected override byte[] Query(string mnemonic, string args)
        {
            Slot slot = SelectedSlot();
            Channel c = Selected();
            AnalogOut ao = SelectedAnalogOut();
            switch (mnemonic)
            {
                case "SLT": return Text(string.Join(",", _slots.Keys));
                case "CON": return slot == null ? null : Text(string.Join(",", slot.Channels.Keys));
                case "AMP": return slot == null ? null : Text(slot.AmplifierType.ToString(INV));
                case "ASN": return slot == null ? null : Text(Quote(slot.SerialNumber));
                case "APT": return slot == null ? null : Text(slot.Boards);
                case "APS": return slot == null ? null : Text(Quote(slot.BoardSerialNumber));
                case "CNM": return ao != null ? Text(Quote(ao.Name)) : c == null ? null : Text(Quote(c.Name));
                case "SRT": return c == null ? null : Text(c.SampleRateCode.ToString(INV));
                case "ENU": return ao != null ? Text("1") : c == null ? null : Text(c.UnitCode.ToString(INV));
                case "ENT": return c == null ? null : Text(Quote(c.UnitText));
                case "IDS": return c == null ? null : Text(string.Format(INV, "{0:R},{1:R}", c.Engineering[1], c.Engineering[0]));
                case "DST": return Text(_errors.Count > 0 ? "8" : "0");
                case "SAD": return IsAnalogIn(c) ? Text(string.Join(",", c.Adaptation)) : null;
                case "SAF": return IsAnalogIn(c) && DIGITAL_FUNCTIONS.Contains(c.Adaptation[1]) ? Text("0,0,0,0,0,0,0") : null;
                case "CAP":
                    int point = int.Parse(args, INV) - 1;
                    return IsAnalogIn(c) ? Text(string.Format(INV, "{0},{1:R},{2:R}", point + 1, c.Electrical[point], c.Engineering[point])) : null;
                case "GFS": return IsAnalogIn(c) ? Text("0,0") : null;
                case "MXE": return IsAnalogIn(c) ? Text(c.Engineering[1].ToString("R", INV)) : null;
                case "SHT": return IsBridge(c) ? Text(c.Shunt ? "1" : "0") : null;
                case "NTP": return Text(_ntpServer == null ? "0" : Quote(_ntpServer));
                // The peer line here has constant delay, offset and jitter figures for whatever
                // server is set, whereas an NTP peer list reports measured figures that change
                // over time.
                case "NTI":
                    // ten fields like an NTP peer line; field 8 is the offset in ms
                    return Text(_ntpServer == null ? "no peer" : string.Format(INV, "*{0} .GPS. 1 u 16 64 377 0.120 0.250 0.010", _ntpServer));
                case "SYN": return Text(_syncState.ToString(INV) + ",0");
                case "DOM": return slot == null || slot.SelectedPin == 0 ? null : Text(slot.DigitalOutModes[slot.SelectedPin].ToString(INV));
                case "DOU": return slot == null ? null : Text(slot.DigitalOutputs.ToString(INV));
                case "DIN": return DigitalStates(true);
                case "ROP": return DigitalStates(false);
                case "AOM":
                    AnalogOut queried = slot?.AnalogOuts[int.Parse(args, INV)];
                    return queried == null ? null : Text(string.Format(INV, "{0},{1}", args, queried.Mode));
                case "AOF": return ao == null ? null : Text("140,0");
                case "ISR": return ao?.InputReference == null ? null : Text(Quote(string.Format(INV, "{0}.{1}", ao.InputReference[0], ao.InputReference[1])));
                case "OSP":
                    // point 1: 0 in the input unit is 0 V; point 2: 1000 in the input unit is 10 V
                    string[] p = args.Split(',');
                    return ao == null ? null : Text(p[0] == "1" ? "0" : p[1] == "1" ? "1000" : "10");
                case "CAC": return IsCan(c) ? Text(c.CanActivated ? "1" : "0") : null;
                case "CST": return IsCan(c) ? Text("16") : null;
                case "CFF": return IsCan(c) ? Text("0") : null;
                case "CID": return IsCan(c) ? Text(Quote(c.CanId.ToString(INV))) : null;
                case "CMC": case "CMD": case "CMS": case "CMO": case "CSB": case "CBO": case "CSO":
                    return IsCan(c) ? Text("0") : null;
                case "CNB": return IsCan(c) ? Text("8") : null;
                case "CNL": return IsCan(c) ? Text("16.0") : null;
                case "CDF": return IsCan(c) ? Text("1") : null;
                case "CMX": return IsCan(c) ? Text("3276.7") : null;
                case "CMN": return IsCan(c) ? Text("-3276.8") : null;
                case "CSF": return IsCan(c) ? Text("0.1") : null;
                case "CPT": return IsCan(c) ? Text(c.CanPort.ToString(INV)) : null;
                case "MSS": return MeasurementValuesAndStates();
                case "BUF": return Text(LinesInBuffer(int.Parse(args, INV)).ToString(INV));
                case "MVB":
                    string[] lineArgs = args.Split(',');
                    return MeasurementBlock(int.Parse(lineArgs[0], INV), int.Parse(lineArgs[1], INV));
                case "PKN": return c == null ? null : Text(Peak(c, 2).ToString("R", INV));
                case "PKX": return c == null ? null : Text(Peak(c, 1).ToString("R", INV));
                case "PKP": return c == null ? null : Text(Peak(c, 3).ToString("R", INV));
                case "PST": return Text(_parameterSet.ToString(INV));
                case "TID":
                    if (!IsAnalogIn(c) || c.Slot.AmplifierType == ML801) return null;
                    return Text(c.TedsChip == null ? "0,0" : "1," + (c.TedsChip.Length == 0 ? "0" : ToHex(c.TedsChip.Take(8).ToArray())));
                case "TXI": return IsAnalogIn(c) ? Text(string.Format(INV, "1,{0},{1}", TEDS_TRANSFER_LENGTH, c.TedsBuffer.Length)) : null;
                case "TED": return IsAnalogIn(c) ? TedsBlock(c, int.Parse(args, INV)) : null;
                case "ERR":
                    string errors = _errors.Count.ToString(INV) + string.Concat(_errors.Select(code => "," + code.ToString(INV)));
                    _errors.Clear();
                    return Text(errors);
                case "ERT": return ErrorText(int.Parse(args, INV));
            }
            return Fail(ERROR_UNKNOWN_COMMAND);
        }

        protected override byte[] Set(string mnemonic, string args)
        {
            Slot slot = SelectedSlot();
            Channel c = Selected();
            AnalogOut ao = SelectedAnalogOut();
            string[] a = args.Length == 0 ? new string[0] : args.Split(',');
            switch (mnemonic)
            {
                case "SLT":
                    List<int> slots = a.Select(v => int.Parse(v, INV)).ToList();
                    if (slots.Count == 0 || slots.Any(number => !_slots.ContainsKey(number))) return null;
                    _selectedSlots = slots;
                    _selectedConnector = 0;
                    return Ok();
                case "CON":
                    int position = int.Parse(args, INV);
                    if (slot == null || (position != 0 && !slot.Channels.ContainsKey(position) && !slot.AnalogOuts.ContainsKey(position))) return null;
                    _selectedConnector = position;
                    return Ok();
                case "CNM":
                    if (ao != null) ao.Name = Unquote(args);
                    else if (c != null) c.Name = Unquote(args);
                    else return null;
                    return Ok();
                case "DNM":
                    _deviceName = Unquote(args);
                    return Ok();
                case "ACL":
                    bool autoCalibration = Flag(args);
                    if (c != null && !IsAnalogIn(c)) return null;
                    foreach (Channel channel in c == null ? Measuring() : new List<Channel> { c })
                        channel.AutoCalibration = autoCalibration;
                    return Ok();
                case "SHT":
                    if (!IsBridge(c)) return null;
                    c.Shunt = Flag(args);
                    return Ok();
                case "NTP":
                    _ntpServer = args == "0" ? null : Unquote(args);
                    return Ok();
                case "SYN":
                    int syncState = int.Parse(args, INV);
                    if (syncState < 6711 || syncState > 6714) return null;
                    _syncState = syncState;
                    return Ok();
                case "TRG":
                    return Ok();
                case "TCF":
                    return int.Parse(args, INV) == NTP64BITTIME ? Ok() : null;
                case "RBT":
                    // In this stub a reboot only clears the running flag: selections, settings and
                    // the TCP connection all stay as they were, whereas restarting real hardware
                    // would drop the connection.
                    _running = false;
                    return Ok();
                case "INI":
                    _ntpServer = null;
                    _syncState = SYNC_STANDALONE;
                    _parameterSet = 1;
                    return Ok();
                case "PRC": case "DFL": case "MCS": case "IDU": case "FDF":
                    return Ok();
                case "LFS":
                    if (slot == null) return null;
                    foreach (Slot selected in _selectedSlots.Select(number => _slots[number]).ToList())
                        LoadSlot(selected.Number);
                    return Ok();
                case "PAR":
                    // parameter 130: the digital pin the following output commands act on
                    if (slot == null || slot.AmplifierType != ML78 || a[0] != "130") return null;
                    int pin = int.Parse(a[1], INV);
                    if (pin < 1 || pin > 16) return null;
                    slot.SelectedPin = pin;
                    return Ok();
                case "DOM":
                    if (slot == null || slot.SelectedPin == 0) return null;
                    slot.DigitalOutModes[slot.SelectedPin] = int.Parse(args, INV);
                    return Ok();
                case "DOH":
                case "DOL":
                    int outputPin = int.Parse(args, INV);
                    if (slot == null || slot.AmplifierType != ML78 || slot.DigitalOutModes[outputPin] != DIGITAL_OUT_ADJUSTABLE) return null;
                    slot.DigitalOutputs = mnemonic == "DOH" ? slot.DigitalOutputs | (1 << (outputPin - 1)) : slot.DigitalOutputs & ~(1 << (outputPin - 1));
                    return Ok();
                case "AOM":
                    AnalogOut output = slot?.AnalogOuts[int.Parse(a[0], INV)];
                    int mode = int.Parse(a[1], INV);
                    if (output == null || mode < ANALOG_OUT_FIXED_0V || mode > ANALOG_OUT_LINKED) return null;
                    output.Mode = mode;
                    if (mode != ANALOG_OUT_LINKED) output.InputReference = null;
                    if (mode == ANALOG_OUT_FIXED_0V) output.Value = 0;
                    return Ok();
                case "AOV":
                    AnalogOut adjusted = slot?.AnalogOuts[int.Parse(a[0], INV)];
                    double value = double.Parse(a[1], INV);
                    if (adjusted == null || adjusted.Mode != ANALOG_OUT_ADJUSTABLE || Math.Abs(value) > 10) return null;
                    adjusted.Value = value;
                    return Ok();
                case "ISR":
                    if (ao == null || ao.Mode != ANALOG_OUT_LINKED || FindChannel(int.Parse(a[0], INV), int.Parse(a[1], INV)) == null) return null;
                    ao.InputReference = new[] { int.Parse(a[0], INV), int.Parse(a[1], INV) };
                    return Ok();
                case "IST":
                    return ao == null ? null : Ok();
                case "CAC":
                    if (!IsCan(c)) return null;
                    c.CanActivated = Flag(args);
                    return Ok();
                case "MGR":
                    if (c == null) return null;
                    c.Group = int.Parse(args, INV);
                    return Ok();
                case "SRT":
                    int rateCode = int.Parse(a[0], INV);
                    if (!SAMPLE_RATES.ContainsKey(rateCode)) return null;
                    int group = int.Parse(a[1], INV);
                    _groupRates[group] = rateCode;
                    foreach (Channel channel in Measuring().Where(channel => channel.Group == group))
                        channel.SampleRateCode = rateCode;
                    return Ok();
                case "STA":
                    if (_running || !Measuring().Any(channel => channel.Group >= 0)) return null;
                    _running = true;
                    _daqStart = DateTime.UtcNow;
                    _consumedLines.Clear();
                    return Ok();
                case "STP":
                    // answers only a running measurement; the groups belong to that measurement
                    if (!_running) return new byte[0];
                    _running = false;
                    foreach (Channel channel in Measuring())
                        channel.Group = -1;
                    return Ok();
                case "CPV":
                    if (c == null) return null;
                    c.PeakReset[int.Parse(args, INV)] = DateTime.UtcNow;
                    return Ok();
                case "HPV":
                    if (c == null) return null;
                    c.PeakHold[int.Parse(a[0], INV)] = Flag(a[1]) ? (DateTime?)DateTime.UtcNow : null;
                    return Ok();
                case "PST":
                    _parameterSet = int.Parse(args, INV);
                    return Ok();
                case "TRD":
                    if (!IsAnalogIn(c) || c.TedsChip == null) return null;
                    c.TedsBuffer = c.TedsChip.ToArray();
                    return Ok();
                case "TWP":
                    if (!IsAnalogIn(c) || c.TedsChip == null) return null;
                    c.TedsWriteLength = int.Parse(args, INV);
                    c.TedsWrite = new List<byte>();
                    return Ok();
                case "TWB":
                    if (!IsAnalogIn(c) || c.TedsWrite == null || int.Parse(a[0], INV) < 1) return null;
                    c.TedsWrite.AddRange(FromHex(Unquote(a[1])));
                    if (c.TedsWrite.Count > c.TedsWriteLength) return null;
                    if (c.TedsWrite.Count == c.TedsWriteLength)
                    {
                        // The written bytes replace the chip contents as soon as the announced
                        // length is reached; no separate commit step is needed in this stub.
                        c.TedsChip = c.TedsWrite.ToArray();
                        c.TedsWrite = null;
                    }
                    return Ok();
                case "TEA":
                    return IsAnalogIn(c) && c.TedsChip != null ? Ok() : null;
            }
            return Fail(ERROR_UNKNOWN_COMMAND);
        }

        #endregion

        #region values

        /// <summary>
        /// Value of a measuring connector at a time: analog inputs and CAN channels follow a sine
        /// through their scaling, ML78 connector 1 counts up its digital inputs, connector 2 holds
        /// the digital outputs.
        /// </summary>
        private double Value(Channel c, DateTime time)
        {
            double t = (time - _startTime).TotalSeconds;
            if (c.Slot.AmplifierType == ML78)
                return c.Position == 1 ? ((int)(t * 4)) & 0xFFFF : c.Slot.DigitalOutputs;
            // Values in this stub are computed from elapsed time alone, not measured from any
            // input: a 0.5 Hz sine, phase-shifted by slot and position number, is mapped through
            // the connector's two-point scaling. For example, with electrical 0 and 10 and
            // engineering 0 and 100, the electrical value swings from 2.5 to 7.5, giving 25 to 75;
            // with Shunt on, 2.5 is added, giving 50 to 100.
            double sine = Math.Sin(2 * Math.PI * 0.5 * t + c.Slot.Number + c.Position);
            if (c.Slot.AmplifierType == ML71)
                return c.CanActivated ? 100 * sine : 0;
            double centre = (c.Electrical[0] + c.Electrical[1]) / 2;
            double electrical = centre + (c.Electrical[1] - c.Electrical[0]) / 4 * sine;
            if (c.Shunt)
                electrical += (c.Electrical[1] - c.Electrical[0]) / 4;
            double slope = (c.Engineering[1] - c.Engineering[0]) / (c.Electrical[1] - c.Electrical[0]);
            return c.Engineering[0] + (electrical - c.Electrical[0]) * slope;
        }

        /// <summary>Value and state (0 = valid) of every measuring connector of the selected slots.</summary>
        private byte[] MeasurementValuesAndStates()
        {
            if (_selectedSlots.Count == 0)
                return null;
            DateTime now = DateTime.UtcNow;
            IEnumerable<Channel> channels = _selectedSlots.OrderBy(number => number).Select(number => _slots[number])
                .Where(slot => slot.AmplifierType != ML78).SelectMany(slot => slot.Channels.Values);
            // The state of every value is a fixed 0 in this stub, whatever the connector or its
            // scaling.
            return Text(string.Join(",", channels.Select(c => Value(c, now).ToString("R", INV) + ",0")));
        }

        /// <summary>":in1:in2:" (or the outputs) of the selected ML78 slots, one byte each.</summary>
        private byte[] DigitalStates(bool inputs)
        {
            List<Slot> slots = _selectedSlots.Select(number => _slots[number]).Where(slot => slot.AmplifierType == ML78).ToList();
            if (slots.Count == 0)
                return null;
            DateTime now = DateTime.UtcNow;
            return Text(":" + string.Concat(slots.Select(slot => ((int)Value(slot.Channels[inputs ? 1 : 2], now)).ToString(INV) + ":")));
        }

        /// <summary>Min (2), max (1) or peak-to-peak (3) of the connector.</summary>
        private double Peak(Channel c, int kind)
        {
            return PeakValue(time => Value(c, time), c.PeakReset[kind], c.PeakHold[kind], kind);
        }

        #endregion

        #region continuous measurement

        private long LinesInBuffer(int group)
        {
            if (!_running || !_groupRates.ContainsKey(group))
                return 0;
            // The line count grows with wall-clock time and has no upper limit in this stub. For
            // example, 2 s at rate code 6305 (50 Hz) gives 100 lines, minus those already fetched
            // through MVB.
            long produced = (long)((DateTime.UtcNow - _daqStart).TotalSeconds * SAMPLE_RATES[_groupRates[group]]);
            long consumed;
            _consumedLines.TryGetValue(group, out consumed);
            return produced - consumed;
        }

        /// <summary>
        /// The next lines of the group (its connectors in slot and position order), in the layout of
        /// SimulatedDevice.BuildMeasurementBlock.
        /// </summary>
        private byte[] MeasurementBlock(int lines, int group)
        {
            if (lines < 0 || lines > LinesInBuffer(group))
                return null;
            long consumed;
            _consumedLines.TryGetValue(group, out consumed);
            List<Func<DateTime, double>> recorded = Measuring().Where(c => c.Group == group).Select(c => (Func<DateTime, double>)(time => Value(c, time))).ToList();
            _consumedLines[group] = consumed + lines;
            return BuildMeasurementBlock(consumed, lines, SAMPLE_RATES[_groupRates[group]], _daqStart, recorded);
        }

        #endregion

        #region TEDS

        /// <summary>Block k (from 1) of the amplifier's TEDS buffer: "#", digits of L, L, data, CR LF.</summary>
        private byte[] TedsBlock(Channel c, int block)
        {
            int offset = (block - 1) * TEDS_TRANSFER_LENGTH;
            if (block < 1 || offset >= c.TedsBuffer.Length)
                return null;
            int length = Math.Min(TEDS_TRANSFER_LENGTH, c.TedsBuffer.Length - offset);
            string lengthText = length.ToString(INV);
            var reply = new List<byte>(Encoding.ASCII.GetBytes("#" + lengthText.Length.ToString(INV) + lengthText));
            reply.AddRange(c.TedsBuffer.Skip(offset).Take(length));
            reply.Add((byte)'\r');
            reply.Add((byte)'\n');
            return reply.ToArray();
        }

        #endregion

        #region helpers

        private Slot SelectedSlot()
        {
            return _selectedSlots.Count == 0 ? null : _slots[_selectedSlots[0]];
        }

        /// <summary>The selected measuring connector; on ML78 slots only the digital ports 1 and 2.</summary>
        private Channel Selected()
        {
            Slot slot = SelectedSlot();
            Channel c;
            if (slot == null || _selectedConnector == 0 || !slot.Channels.TryGetValue(_selectedConnector, out c))
                return null;
            return c;
        }

        private AnalogOut SelectedAnalogOut()
        {
            Slot slot = SelectedSlot();
            AnalogOut ao;
            if (slot == null || _selectedConnector == 0 || !slot.AnalogOuts.TryGetValue(_selectedConnector, out ao))
                return null;
            return ao;
        }

        private Channel FindChannel(int slot, int position)
        {
            Slot s;
            Channel c;
            return _slots.TryGetValue(slot, out s) && s.Channels.TryGetValue(position, out c) ? c : null;
        }

        /// <summary>All measuring connectors in slot and position order.</summary>
        private List<Channel> Measuring()
        {
            return _slots.Values.SelectMany(slot => slot.Channels.Values).ToList();
        }

        private static bool IsAnalogIn(Channel c)
        {
            return c != null && c.Slot.AmplifierType != ML71 && c.Slot.AmplifierType != ML78;
        }

        private static bool IsBridge(Channel c)
        {
            return IsAnalogIn(c) && c.Adaptation[1] >= 350 && c.Adaptation[1] <= 357;
        }

        private static bool IsCan(Channel c)
        {
            return c != null && c.Slot.AmplifierType == ML71;
        }

        #endregion
    }
}

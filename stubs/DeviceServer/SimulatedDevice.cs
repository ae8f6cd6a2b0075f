// Part of the stand-in for the PMX and MGCplus amplifiers: what both simulated devices share (command
// parsing, replies, error list, peak values, measurement blocks).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Seldavik.Stubs.DeviceServer
{
    /// <summary>A simulated device: answers one command line with the reply bytes.</summary>
    internal abstract class SimulatedDevice
    {
        #region consts

        protected const int ERROR_UNKNOWN_COMMAND = 32;
        protected const int ERROR_PARAMETER = 16;
        private const uint SECONDS_FROM_1900_TO_1970 = 2208988800;
        protected static readonly CultureInfo INV = CultureInfo.InvariantCulture;

        #endregion

        #region state

        protected readonly DateTime _startTime = DateTime.UtcNow;
        protected readonly List<int> _errors = new List<int>();

        #endregion

        #region command dispatch

        /// <summary>
        /// Splits the command into mnemonic, "?" and arguments and answers it; a rejected command
        /// or argument answers "?" and goes to the error list.
        /// </summary>
        public byte[] Handle(string command)
        {
            if (command.Length < 3)
                return Fail(ERROR_UNKNOWN_COMMAND);
            string mnemonic = command.Substring(0, 3);
            bool query = command.Length > 3 && command[3] == '?';
            string args = command.Substring(query ? 4 : 3);
            // TEDS transfer commands put a comma between mnemonic and arguments
            if (args.StartsWith(","))
                args = args.Substring(1);
            try
            {
                return (query ? Query(mnemonic, args) : Set(mnemonic, args)) ?? Fail(ERROR_PARAMETER);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException || e is InvalidOperationException)
            {
                return Fail(ERROR_PARAMETER);
            }
        }

        /// <summary>Answers a query; null for a rejected one.</summary>
        protected abstract byte[] Query(string mnemonic, string args);

        /// <summary>Carries out a setting command; null for a rejected one.</summary>
        protected abstract byte[] Set(string mnemonic, string args);

        /// <summary>Text of an error code of the error list, or null.</summary>
        protected static byte[] ErrorText(int code)
        {
            return code == ERROR_UNKNOWN_COMMAND ? Text("Unknown command") : code == ERROR_PARAMETER ? Text("Parameter not accepted") : null;
        }

        #endregion

        #region values

        /// <summary>Min (2), max (1) or peak-to-peak (3) since the reset of that kind, up to the hold time.</summary>
        protected double PeakValue(Func<DateTime, double> value, DateTime reset, DateTime? hold, int kind)
        {
            DateTime end = hold ?? DateTime.UtcNow;
            DateTime begin = reset > _startTime ? reset : _startTime;
            double step = Math.Max(0.01, (end - begin).TotalSeconds / 10000);
            var values = new List<double>();
            for (DateTime time = begin; time <= end; time = time.AddSeconds(step))
                values.Add(value(time));
            values.Add(value(end));
            return kind == 1 ? values.Max() : kind == 2 ? values.Min() : values.Max() - values.Min();
        }

        /// <summary>
        /// "#0", then per line (from line number "first" on, at the rate since the start) the float32
        /// values of the recorded connectors and the NTP time (fraction, seconds; little endian),
        /// then CR LF.
        /// </summary>
        protected static byte[] BuildMeasurementBlock(long first, int lines, double rate, DateTime start, List<Func<DateTime, double>> recorded)
        {
            var block = new List<byte> { (byte)'#', (byte)'0' };
            for (long line = first; line < first + lines; line++)
            {
                DateTime time = start.AddTicks((long)(line / rate * TimeSpan.TicksPerSecond));
                foreach (Func<DateTime, double> value in recorded)
                    block.AddRange(BitConverter.GetBytes((float)value(time)));
                double ntp = (time - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds + SECONDS_FROM_1900_TO_1970;
                block.AddRange(BitConverter.GetBytes((uint)((ntp - Math.Floor(ntp)) * 4294967296.0)));
                block.AddRange(BitConverter.GetBytes((uint)Math.Floor(ntp)));
            }
            block.Add((byte)'\r');
            block.Add((byte)'\n');
            return block.ToArray();
        }

        #endregion

        #region helpers

        protected static bool Flag(string value)
        {
            if (value != "0" && value != "1")
                throw new FormatException(value);
            return value == "1";
        }

        protected static string[] Fields(string value)
        {
            return value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        protected static string Quote(string value)
        {
            return "\"" + value + "\"";
        }

        protected static string Unquote(string value)
        {
            if (value.Length < 2 || value[0] != '"' || value[value.Length - 1] != '"')
                throw new FormatException(value);
            return value.Substring(1, value.Length - 2);
        }

        protected static byte[] FromHex(string hex)
        {
            if (hex.Length % 2 != 0)
                throw new FormatException(hex);
            return Enumerable.Range(0, hex.Length / 2).Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, INV)).ToArray();
        }

        protected static string ToHex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2", INV)));
        }

        protected static byte[] Text(string reply)
        {
            return Encoding.UTF8.GetBytes(reply + "\r\n");
        }

        protected static byte[] Ok()
        {
            return Text("0");
        }

        protected byte[] Fail(int errorCode)
        {
            _errors.Add(errorCode);
            return Text("?");
        }

        #endregion
    }
}

/*
 * Turns one peer line of ntpq output into typed, read-only values for display in a property grid.
 * The constructor first sets every property to a sentinel. It then fills the Info properties only
 * if all ten space-separated tokens parse. Two flags tell empty input apart from badly formed
 * input. Attributes on each property give the grid its order, label, category and converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using SELDAVIK.DeviceComponents;

namespace SELDAVIK.QuantumX
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<NtpQuality>))]
    public class NtpQuality
    {
        /// <summary>
        /// Parses the content of the string returned by "ntpq -cpeer"
        /// </summary>
        internal NtpQuality(string ntpq)
        {
            // Sentinels mark values that were never parsed: MinValue for numbers, an empty string
            // for text and '\0' for Type. Callers should check IsNtpqStringValid before trusting
            // any Info property.
            IsServerAvailable       = false;
            IsNtpqStringValid       = false;
            NtpQ                    = string.Empty;
            Remote                  = string.Empty;
            RefID                   = string.Empty;
            Stratum                 = int.MinValue;
            Type                    = '\0';
            When                    = int.MinValue;
            Poll                    = int.MinValue;
            Reach                   = int.MinValue;
            Delay                   = double.MinValue;
            Offset                  = double.MinValue;
            Jitter                  = double.MinValue;

            // Null or empty input means no peer line was returned, so both flags stay false.
            if (string.IsNullOrEmpty(ntpq))
                return;

            // Any non-empty input counts as an available server, even input made only of
            // whitespace. IsNtpqStringValid separately records whether the line parsed.
            IsServerAvailable = true;

            NtpQ = ntpq.Trim();
            if (string.IsNullOrEmpty(NtpQ))
                return;

            // Removing empty entries collapses the column padding, so only space characters act as
            // separators. Fewer than ten tokens ends parsing, and any tokens after the tenth are
            // ignored.
            var splitted = NtpQ.Split(new[]{' '}, StringSplitOptions.RemoveEmptyEntries);
            if (splitted.Length < 10)
                return;

            var remote  = splitted[0];
            var refid   = splitted[1];
            int stratum;
            if (!int.TryParse(splitted[2], out stratum))
                return;
            // Empty entries were removed, so the token is non-empty and only its first character
            // is kept.
            var type = string.IsNullOrEmpty(splitted[3]) ? '\0' : splitted[3][0];

            int when;
            if (!int.TryParse(splitted[4], out when))
                return;
            int poll;
            if (!int.TryParse(splitted[5], out poll))
                return;

            int reach;
            try
            {
                // Reach is read as base 8 and stored in decimal. For example, "377" becomes 3*64 +
                // 7*8 + 7 = 255, meaning all eight recent polls succeeded. A non-octal digit such
                // as "8" makes Convert throw, and the catch leaves every field at its sentinel.
                reach = Convert.ToInt32(splitted[6], 8); // is reach in octal
            }
            catch
            {
                return;
            }

            double delay;
            // If any of the three floating-point columns fails to parse, every Info property stays
            // at its sentinel.
            if (!double.TryParse(splitted[7], NumberStyles.Float, IFP.Point, out delay))
                return;
            double offset;
            if (!double.TryParse(splitted[8], NumberStyles.Float, IFP.Point, out offset))
                return;
            double jitter;
            if (!double.TryParse(splitted[9],NumberStyles.Float, IFP.Point, out jitter))
                return;

            // Values are held in locals until every token has parsed, so a failure part-way never
            // leaves parsed values mixed with sentinels.
            Remote  = remote;
            RefID   = refid;
            Stratum = stratum;
            Type    = type;
            When    = when;
            Poll    = poll;
            Reach   = reach;
            Delay   = delay;
            Offset  = offset;
            Jitter  = jitter;

            // Set last, so true guarantees that every Info property holds a parsed value.
            IsNtpqStringValid = true;
        }

        [SELDAVIKPropertyOrder(0)]
        [DisplayName("Server available")]
        [Description("Determines whether the NTPQ result has been empty or not.")]
        [Category("State")]
        [TypeConverter(typeof(SELDAVIKYesNoConverter))]
        public bool IsServerAvailable { get; private set; }

        [SELDAVIKPropertyOrder(1)]
        [DisplayName("NTPQ result valid")]
        [Description("Determines whether the NTPQ result is of the expected format.")]
        [Category("State")]
        [TypeConverter(typeof(SELDAVIKYesNoConverter))]
        public bool IsNtpqStringValid { get; private set; }

        /// <summary>
        /// Holds the trimmed input, or an empty string when the input was null or empty.
        /// </summary>
        [SELDAVIKPropertyOrder(2)]
        [DisplayName("NTPQ result")]
        [Description("The raw NTPQ result.")]
        [Category("Raw")]
        public string NtpQ { get; private set; }

        [SELDAVIKPropertyOrder(3)]
        [DisplayName("Remote")]
        [Description("The remote peer or server being synced to. \"LOCAL\" is this local host (included in case there are no remote peers or servers available).")]
        [Category("Info")]
        public string Remote { get; private set; }

        [SELDAVIKPropertyOrder(4)]
        [DisplayName("Reference ID")]
        [Description("Where or what the remote peer or server is itself synchronized to.")]
        [Category("Info")]
        public string RefID { get; private set; }

        [SELDAVIKPropertyOrder(5)]
        [DisplayName("Stratum")]
        [Description("The remote peer or server Stratum.")]
        [Category("Info")]
        public int Stratum { get; private set; }

        [SELDAVIKPropertyOrder(6)]
        [DisplayName("Type")]
        [Description("The type.\nu: unicast or manycast client,\nb: broadcast or multicast client,\nl: local reference clock,\ns: symmetric peer,\nA: manycast server,\nB: broadcast server,\nM: multicast server")]
        [Category("Info")]
        public char Type { get; private set; }

        [SELDAVIKPropertyOrder(7)]
        [DisplayName("When")]
        [Description("When last polled (seconds ago, \"h\" hours ago, or \"d\" days ago).")]
        [Category("Info")]
        public int When { get; private set; }

        [SELDAVIKPropertyOrder(8)]
        [DisplayName("Poll")]
        [Description("The polling frequency.")]
        [Category("Info")]
        public int Poll { get; private set; }

        /// <summary>
        /// The decimal form of the octal token, from 0 upward, or int.MinValue when the line was
        /// not valid.
        /// </summary>
        [SELDAVIKPropertyOrder(9)]
        [DisplayName("Reach")]
        [Description("An 8-bit left-shift shift register value recording polls (bit set = successful, bit reset = fail).\nNormally displayed in octal but here in decimal.")]
        [Category("Info")]
        public int Reach { get; private set; }

        /// <summary>
        /// Delay, Offset and Jitter keep double.MinValue unless the whole line parsed.
        /// </summary>
        [SELDAVIKPropertyOrder(10)]
        [DisplayName("Delay")]
        [Description("Round trip communication delay to the remote peer or server (milliseconds).")]
        [Category("Info")]
        public double Delay { get; private set; }

        [SELDAVIKPropertyOrder(11)]
        [DisplayName("Offset")]
        [Description("Mean offset (phase) in the times reported between this local host and the remote peer or server (RMS, milliseconds).")]
        [Category("Info")]
        public double Offset { get; private set; }

        [SELDAVIKPropertyOrder(12)]
        [DisplayName("Jitter")]
        [Description("Mean deviation (jitter) in the time reported for that remote peer or server (RMS of difference of multiple time samples, milliseconds).")]
        [Category("Info")]
        public double Jitter { get; private set; }
    }
}

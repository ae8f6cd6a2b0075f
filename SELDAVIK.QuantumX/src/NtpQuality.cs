/*
 * Parses one peer line of ntpq output into typed fields for a property grid and for COM clients.
 * The internal constructor does all the work: it trims the line, splits it on spaces and parses
 * the first ten columns into locals. It copies them into the properties only if every column
 * parses, so a single failure leaves every field at its MinValue or empty default.
 * IsServerAvailable and IsNtpqStringValid record how far parsing got. NTPQTryParse turns the when
 * and poll columns, which may carry a unit suffix, into seconds.
 */
using SELDAVIK.DeviceComponents;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace SELDAVIK.QuantumX
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(SELDAVIKExpandableObjectConverter<NtpQuality>))]
	public class NtpQuality
	{
		internal NtpQuality(string ntpq)
		{
			// These defaults mark a field as not parsed: MinValue for numbers, char.MinValue for
			// Type and empty strings for text, so callers should check IsNtpqStringValid before
			// trusting any field.
			this.IsServerAvailable = false;
			this.IsNtpqStringValid = false;
			this.NtpQ = String.Empty;
			this.Remote = String.Empty;
			this.RefID = String.Empty;
			this.Stratum = Int32.MinValue;
			this.Type = char.MinValue;
			this.When = Int32.MinValue;
			this.Poll = Int32.MinValue;
			this.Reach = Int32.MinValue;
			this.Delay = Double.MinValue;
			this.Offset = Double.MinValue;
			this.Jitter = Double.MinValue;

			// Null or empty input leaves both flags false; any other input, even one made only of
			// spaces, marks the server as available.
			if (String.IsNullOrEmpty(ntpq))
			{
				return;
			}

			//Server is available.
			this.IsServerAvailable = true;
			this.NtpQ = ntpq.Trim();

			// A line of only whitespace stops here with IsServerAvailable true but
			// IsNtpqStringValid false.
			if (String.IsNullOrEmpty(this.NtpQ))
			{
				return;
			}

			//Split string.
			string[] ntpqsplit = this.NtpQ.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

			//Nummer of substrings must fit.
			if (ntpqsplit.Length < 10)
			{
				// Columns after the tenth are accepted and ignored.
				return;
			}

			//Substring 0: Remote;
			string remote = ntpqsplit[0];

			//Substring 1: Reference ID;
			string refID = ntpqsplit[1];

			//Substring 2: Stratum;
			Int32 stratum;
			if (!Int32.TryParse(ntpqsplit[2], out stratum))
			{
				return;
			}

			//Substring 3: Type;
			char type = string.IsNullOrEmpty(ntpqsplit[3]) ? '\0' : ntpqsplit[3][0];

			//Substring 4: When;
			Int32 when;
			// When may be '-' for a peer that has not answered yet; NTPQTryParse accepts that and
			// yields Int32.MinValue, so the line can still count as valid.
			if (!NTPQTryParse(ntpqsplit[4], out when))
			{
				return;
			}

			//Substring 5: Poll;
			Int32 poll;
			if (!NTPQTryParse(ntpqsplit[5], out poll))
			{
				return;
			}

			//Substring 6: Reach;
			Int32 reach;
			try
			{
				// Reach is printed in octal, so it is parsed in base 8: "377" gives 255 and "17"
				// gives 15, while a digit 8 or 9 throws and abandons the line.
				reach = Convert.ToInt32(ntpqsplit[6], 8);
			}
			catch
			{
				return;
			}

			//Substring 7: Delay;
			double delay;
			// Delay, offset and jitter use NumberStyles.Float, which allows a sign, a decimal
			// point and an exponent, and the IFP.Point format provider instead of the thread's
			// current culture.
			if (!Double.TryParse(ntpqsplit[7], NumberStyles.Float, IFP.Point, out delay))
			{
				return;
			}

			//Substring 8: Offset;
			double offset;
			if (!Double.TryParse(ntpqsplit[8], NumberStyles.Float, IFP.Point, out offset))
			{
				return;
			}

			//Substring 9: Jitter;
			double jitter;
			if (!Double.TryParse(ntpqsplit[9], NumberStyles.Float, IFP.Point, out jitter))
			{
				return;
			}

			//Everything fits, store results;
			this.Remote = remote;
			this.RefID = refID;
			this.Stratum = stratum;
			this.Type = type;
			this.When = when;
			this.Poll = poll;
			this.Reach = reach;
			this.Delay = delay;
			this.Offset = offset;
			this.Jitter = jitter;

			//NTPQ string valid;
			this.IsNtpqStringValid = true;
		}

		#region Properties
		[TypeConverter(typeof(SELDAVIKYesNoConverter))]
		[Category("State"), DisplayName("Server available"), Description("Determines whether the NTPQ result has been empty or not.")]
		[SELDAVIKPropertyOrder(0)]
		public bool IsServerAvailable { get; private set; }

		[TypeConverter(typeof(SELDAVIKYesNoConverter))]
		[Category("State"), DisplayName("NTPQ result valid"), Description("Determines whether the NTPQ result is of the expected format.")]
		[SELDAVIKPropertyOrder(1)]
		public bool IsNtpqStringValid { get; private set; }

		[Category("Raw"), DisplayName("NTPQ result"), Description("The raw NTPQ result.")]
		[SELDAVIKPropertyOrder(2)]
		public string NtpQ { get; private set; }

		[Category("Info"), DisplayName("Remote"), Description("The remote peer or server being synced to. \"LOCAL\" is this local host (included in case there are no remote peers or servers available).")]
		[SELDAVIKPropertyOrder(3)]
		public string Remote { get; private set; }

		[Category("Info"), DisplayName("Reference ID"), Description("Where or what the remote peer or server is itself synchronized to.")]
		[SELDAVIKPropertyOrder(4)]
		public string RefID { get; private set; }

		[Category("Info"), DisplayName("Stratum"), Description("The remote peer or server Stratum.")]
		[SELDAVIKPropertyOrder(5)]
		public Int32 Stratum { get; private set; }

		[Category("Info"), DisplayName("Type"), Description("The type.\nu: unicast or manycast client,\nb: broadcast or multicast client,\nl: local reference clock,\ns: symmetric peer,\nA: manycast server,\nB: broadcast server,\nM: multicast server")]
		[SELDAVIKPropertyOrder(6)]
		public char Type { get; private set; }

		[Category("Info"), DisplayName("When"), Description("Timespan passed since last response (seconds ago, \"m\" minutes ago, \"h\" hours ago, or \"d\" days ago).")]
		[SELDAVIKPropertyOrder(7)]
		public Int32 When { get; private set; }

		[Category("Info"), DisplayName("Poll"), Description("The polling interval (in seconds, \"m\" in minutes, \"h\" in hours, or \"d\" in days).")]
		[SELDAVIKPropertyOrder(8)]
		public Int32 Poll { get; private set; }

		[Category("Info"), DisplayName("Reach"), Description("An 8-bit left-shift shift register value recording polls (bit set = successful, bit reset = fail).\nNormally displayed in octal but here in decimal.")]
		[SELDAVIKPropertyOrder(9)]
		public Int32 Reach { get; private set; }

		[Category("Info"), DisplayName("Delay"), Description("Round trip communication delay to the remote peer or server (milliseconds).")]
		[SELDAVIKPropertyOrder(10)]
		public double Delay { get; private set; }

		[Category("Info"), DisplayName("Offset"), Description("Mean offset (phase) in the times reported between this local host and the remote peer or server (RMS, milliseconds).")]
		[SELDAVIKPropertyOrder(11)]
		public double Offset { get; private set; }

		[Category("Info"), DisplayName("Jitter"), Description("Mean deviation (jitter) in the time reported for that remote peer or server (RMS of difference of multiple time samples, milliseconds).")]
		[SELDAVIKPropertyOrder(12)]
		public double Jitter { get; private set; }
		#endregion \\Properties

		#region Private methods
		/// <summary>
		/// Converts a when or poll column to seconds and returns false if it cannot; on false the
		/// constructor abandons the whole line.
		/// </summary>
		private bool NTPQTryParse(string element, out Int32 timeInSeconds)
		{
			// The "-" case returns true with this Int32.MinValue left in place, which marks an
			// absent time.
			timeInSeconds = Int32.MinValue;

			if (element.Equals("-", StringComparison.Ordinal))
			{
				return true;
			}

			//Find factor.
			if (Int32.TryParse(element, out timeInSeconds))
			{
				return true;
			}

			// A plain number is already seconds ("64" gives 64); otherwise the last character is
			// read as a unit, so "5m" fails the plain parse, "5" parses here and the 'm' case
			// gives 300, "2h" gives 7200 and "1d" gives 86400.
			if (!Int32.TryParse(element.Substring(0, element.Length - 1), out timeInSeconds))
			{
				return false;
			}

			char factor = element[element.Length - 1];

			switch (factor)
			{
				case 'h':
					{
						timeInSeconds = timeInSeconds * 3600; //3600 Seconds per h;
						return true;
					}
				case 'd':
					{
						timeInSeconds = timeInSeconds * 86400; //86400 Seconds per day;
						return true;
					}
				case 'm':
					{
						timeInSeconds = timeInSeconds * 60; //60 Seconds per minute;
						return true;
					}
			}

			// Any other suffix, such as "5s", rejects the element and with it the whole line.
			return false;
		}
		#endregion \\Private methods
	}
}

using System;

namespace Seldavik.Api.Common.Entities.TimeSources
{
	/// <summary>
	/// Base type for TimeSources.
	/// </summary>
	public abstract class TimeSource
	{
		/// <summary>
		/// Returns a System.String that represents the current System.Object.
		/// </summary>
		/// <returns>
		/// A System.String that represents the current System.Object.
		/// </returns>
		public override string ToString()
		{
			// The type name starts the string, so subclasses get their own name without
			// overriding.
			string timeSourceString = GetType().Name;

			String endOfTimeSourceString = "";
			// Each known subclass must be listed here to show its properties; an unlisted type
			// falls through to the final placeholder text.
			if (this is NtpTimeSource) endOfTimeSourceString = " { ServerIpAddress = " + (this as NtpTimeSource).ServerIpAddress + " }";
			else if (this is AutoTimeSource || this is EtherCatTimeSource || this is NotSupportedTimeSource) endOfTimeSourceString = " {}";
			else if (this is PtpTimeSource) endOfTimeSourceString = " { DelayMechanism = " + (this as PtpTimeSource).DelayMechanism + ", TransportMode = " + (this as PtpTimeSource).TransportMode + " }";
			else endOfTimeSourceString = " { please add properties in TimeSource.ToString() for this TimeSource type! }";

			return timeSourceString + endOfTimeSourceString;
		}
	}
}

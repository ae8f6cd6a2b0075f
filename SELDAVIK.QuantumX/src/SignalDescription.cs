using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELDAVIK.QuantumX
{
	/// <summary>
	/// A description for signal. These objects are returned by <see cref="CDevice.GetSignalDescription"/>.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class SignalDescription
	{
		#region Constructors
		// this must be a constructor readable from AddIn, hide it from any dll-user
		#pragma warning disable 1591

		/// <summary>Constructs the object, internal purpose</summary>
		/// <param name="XMLChannelPath">XPath to channel structure of device xml-description</param>
		/// <param name="UserSignalNumber">User-signal number, redundant</param>
		/// <param name="ValueArraySize">Size to allocate for the arrays</param>
		public SignalDescription(string XMLChannelPath, int UserSignalNumber, int ValueArraySize)
		{
			mXMLChannelPath = XMLChannelPath;
			mUserSignalNumber = UserSignalNumber;
			// Values are always allocated at full size. Only one of the two timestamp arrays gets
			// that size and the other gets length zero, so readers must pick the array by the
			// format flag, not by a null check.
			DoubleValues = new double[ValueArraySize];
			// The format flag is read only here, so changing it later leaves this object with its
			// old layout. Example: size 1000 with the flag false gives TimeStamps 1000 entries and
			// TimeStamps64 none.
			TimeStamps = new double[SignalDescription.ms_IsUseNtpTimestampFormat ? 0 : ValueArraySize];
			TimeStamps64 = new ulong[SignalDescription.ms_IsUseNtpTimestampFormat ? ValueArraySize : 0];
		}
		#pragma warning restore 1591
		#endregion

		/// <summary>
		/// The types of measured values available
		/// </summary>
		/// <remarks>
		/// The following constants are defined
		/// <list type="bullet">
		/// <item><term>FLOAT</term></item>
		/// <item><term>DOUBLE</term></item>
		/// <item><term>BYTE</term></item>
		/// <item><term>INT16</term></item>
		/// <item><term>INT32</term></item>
		/// <item><term>INT64</term></item>
		/// <item><term>CANRAW</term></item>
		/// <item><term>FLOAT_ASYNC</term></item>
		/// <item><term>DOUBLE_ASYNC</term></item>
		/// <item><term>INT32_ASYNC</term></item>
		/// <item><term>INT64_ASYNC</term></item>
		/// <item><term>UINT32_ASYNC</term></item>
		/// <item><term>UINT64_ASYNC</term></item>
		/// </list>
		/// </remarks>
		public enum eMeasValType
		{
			/// <summary>Single precision float (32bit)</summary>
			FLOAT = 20,
			/// <summary>Double precision float (64bit)</summary>
			DOUBLE = 24,
			/// <summary>Binary coded (8bit)</summary>
			BYTE = 33,
			/// <summary>Signed 16-bit integer</summary>
			INT16 = 34,
			/// <summary>Signed 32-bit integer</summary>
			INT32 = 36,
			/// <summary>Signed 64-bit integer</summary>
			INT64 = 40,
			/// <summary>Raw CAN data</summary>
			CANRAW = 62,
			// -------------------------------------------------
			/// <summary>Single precision float (32bit)</summary>
			FLOAT_ASYNC = 92,
			/// <summary>Double precision float (64bit)</summary>
			DOUBLE_ASYNC = 80,
			/// <summary>Signed 32-bit integer</summary>
			INT32_ASYNC = 108,
			/// <summary>Signed 64-bit integer</summary>
			INT64_ASYNC = 96,
			/// <summary>Unsigned 32-bit integer</summary>
			UINT32_ASYNC = 236,
			/// <summary>Unsigned 64-bit integer</summary>
			UINT64_ASYNC = 224
		}

		#region Properties and Fields (all public, because of active-x)
		/// <summary>
		/// Static, so one setting governs every instance. It only shapes objects constructed after
		/// it changes.
		/// </summary>
		static bool ms_IsUseNtpTimestampFormat;

		string mXMLChannelPath = string.Empty;
		int mUserSignalNumber;
		/// <summary>
		/// Stays 0 until set. The setter does not compare it with the array lengths, so whoever
		/// sets it must keep it within DoubleValues.Length.
		/// </summary>
		uint mNumValidMeasurements;
		/// <summary>
		/// Stays FLOAT until the driver assigns the actual type through the internal setter.
		/// </summary>
		eMeasValType mMeasuringValueType = eMeasValType.FLOAT;
		/// <summary>
		/// Whether to use NTP timestamp format for all timestamps
		/// </summary>
		/// <remarks>
		/// The client needs to use the NTP timestamp format iff the unsigned integer value
		/// of the first long (Int32) in the raw message is bigger than INT_MAX.
		/// Once this is the case, the client has to use the NTP timestamp format for all messages.
		/// This is the case by default for PC-based systems and can be configured
		/// with instrument-based systems, too.
		/// 
		/// For optimal performance, this property should have a quasi-constant value.
		/// </remarks>
		[ComVisible(false)]
		public static bool IsUseNtpTimestampFormat
		{
			get { return ms_IsUseNtpTimestampFormat; }
			// Existing objects keep their arrays when this changes. After switching formats, only
			// newly constructed descriptions hold the matching timestamp array.
			internal set { ms_IsUseNtpTimestampFormat = value; }
		}

		/// <summary>
		/// The numerical type of the measured values in this object
		/// </summary>
		public eMeasValType MeasuringValueType
		{
			get
			{
				return mMeasuringValueType;
			}
			internal set
			{
				mMeasuringValueType = value;
			}
		}

		/// <summary>
		/// The user signal number (usnr) as stored in the device. That is usually a small, consecutive 
		/// number starting from zero.
		/// </summary>
		/// <remarks>Coherent to hbmdaqxs.usnr</remarks>
		public int UserSignalNumber
		{
			get { return mUserSignalNumber; }
			set { mUserSignalNumber = value; }
		}

		/// <summary>
		/// Number of valid entries in the arrays (timestamps and values)
		/// </summary>
		/// <remarks>
		/// Equal to <see cref="CSignals.LastScannedCount"/> during read-operations.
		/// Always less than or equal to the size of the arrays
		/// </remarks>
		[ComVisible(false)]
		public uint NumValidMeasurements
		{
			get { return mNumValidMeasurements; }
			set { mNumValidMeasurements = value; }
		}
		#region active-x, not verified
		/// <summary>
		/// Number of valid entries in the arrays (timestamps and values)
		/// </summary>
		/// <remarks>
		/// Is equal to <see cref="NumValidMeasurements"/>, but does not include UINT_MAX as value.
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public int NumValidMeasurements_
		{
			// Plain casts between uint and int. Counts up to int.MaxValue pass through unchanged
			// in both directions, which is why UINT_MAX cannot be represented through this
			// property.
			get { return (int)NumValidMeasurements; }
			set { mNumValidMeasurements = (uint)value; }
		}
		#endregion

		[ComVisible(false), EditorBrowsable(EditorBrowsableState.Never)]
		internal UInt32 MinValueCount { get; set; }

		/// <summary>
		/// Values, assigned in the same order as the timestamps
		/// </summary>
		public double[] DoubleValues;
		/// <summary>Timestamps, if <see cref="IsUseNtpTimestampFormat"/> is false</summary>
		public double[] TimeStamps;
		/// <summary>
		/// Timestamps, if <see cref="IsUseNtpTimestampFormat"/> is true
		/// </summary>
		/// <remarks>
		/// K) The timestamp length MUST be 64bit (double) or 32bit (UInt32) depending on
		/// the value of the first long (Int32) of the packet in hexadecimal representation:
		/// 80000000 is reserved for the old 64-bit timestamp format. 
		/// All other values (including the legacy 0 of all QuantumX) are used 
		/// for the new RFC5905 NTP Timestamps (with first long = 0x00011EE1, e.g.).
		/// The client needs to use the NTP timestamp format iff this condition check is positive,
		/// i.e. if the unsigned integer value of the first long (Int32) is bigger than INT_MAX.
		/// Once this is the case, the client has to use the NTP timestamp format for all messages.
		/// This is the case by default for PC-based systems and can be configured
		/// with instrument-based systems, too.
		///
		/// I) The fractional part of the NTP Timestamp has a precision of 32 bit
		/// NTP Timestamps only; in the old timestamp format, the 2nd double is used for timestamp T0 of the first sample,
		/// without fractional part. <br/>
		/// Thus, a reasonable way for comparing timestamps is by discarding the last digits while comparison for equality.
		/// However, one needs to take care of the fraction: "it can fall by one on array edges"
		/// For example, (2, 100000007) and (3, 99999992), are equal within a tolerance of 15 in the 9th digit of the fractional part,
		/// or a difference of about 0.000000003 milliseconds.
		/// </remarks>
		[ComVisible(false)]
		public ulong[] TimeStamps64;
		#endregion
	}
}

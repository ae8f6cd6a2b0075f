/*
 * Declares the P/Invoke surface of the native SELDAVIK_Streaming.dll: marshalled structs for error
 * text and service endpoints, enums that name the integer codes the native functions return, and
 * the extern functions themselves. Calls without a device id act on the library as a whole.
 * Per-device calls are keyed by the int DevId passed to ConnectDevice, and signal reads by the int
 * SigId passed to InitDeviceSignal. The class also holds one static dictionary of packet rates
 * keyed by a 64-bit value and shared by every caller.
 */
using SELDAVIK.DeviceComponents;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace SELDAVIK.QuantumX
{
	internal static class SELDAVIKStreamingDll
	{
		/// <summary>
		/// Character counts of the fixed inline string buffers in the structs below; they must
		/// match the native struct layout, or the struct size and the offsets of later fields stop
		/// agreeing.
		/// </summary>
		private const int INF_MSG_LEN = 128;
		private const int SERV_TYPE_LEN = 16;

		internal struct stSELDAVIK_Stream_Info
		{
			public Int32 Code;
			/// <summary>
			/// ByValTStr marshals the string as a fixed array of INF_MSG_LEN characters inside the
			/// struct rather than as a pointer, so native code writes the text directly into it.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = INF_MSG_LEN)]
			public string Message;
		}
		internal struct stSELDAVIK_Stream_Service
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = SERV_TYPE_LEN)]
			public string Type;
			public UInt16 Port;
		}
		public enum eStreamState
		{
			/// <summary>
			/// Codes -103 to -1 have the same values in all three enums, so they can be compared
			/// across enums after a cast to int; this enum adds the lifecycle states 0 to 4.
			/// </summary>
			SELDAVIK_STREAM_SIG_BUFFER_OVERRUN = -103,
			SELDAVIK_STREAM_SIG_BLOCK_TOO_BIG = -102,
			SELDAVIK_STREAM_SIG_DATA_NOT_AVAIL = -101,
			SELDAVIK_STREAM_SIG_NOT_AVAIL = -100,
			SELDAVIK_STREAM_CMD_NOTFOUND = -9,
			SELDAVIK_STREAM_CMD_JSONRPC = -8,
			SELDAVIK_STREAM_CMD_TIMEOUT = -7,
			SELDAVIK_STREAM_CMD_PENDING = -6,
			SELDAVIK_STREAM_INACTIVE = -5,
			SELDAVIK_STREAM_WRONG_STATE = -4,
			SELDAVIK_STREAM_WRONG_ID = -3,
			SELDAVIK_STREAM_STOPPED = -2,
			SELDAVIK_STREAM_ERROR = -1,
			SELDAVIK_STREAM_INITIALIZED = 0,
			SELDAVIK_STREAM_PREPARED = 1,
			SELDAVIK_STREAM_RUNNING = 2,
			SELDAVIK_STREAM_PROVIDING = 3,
			SELDAVIK_STREAM_DISCARDED = 4,
		}
		public enum eStreamError
		{
			SELDAVIK_STREAM_SIG_BUFFER_OVERRUN = -103,
			SELDAVIK_STREAM_SIG_BLOCK_TOO_BIG = -102,
			SELDAVIK_STREAM_SIG_DATA_NOT_AVAIL = -101,
			SELDAVIK_STREAM_SIG_NOT_AVAIL = -100,
			SELDAVIK_STREAM_CMD_NOTFOUND = -9,
			SELDAVIK_STREAM_CMD_JSONRPC = -8,
			SELDAVIK_STREAM_CMD_TIMEOUT = -7,
			SELDAVIK_STREAM_CMD_PENDING = -6,
			SELDAVIK_STREAM_INACTIVE = -5,
			SELDAVIK_STREAM_WRONG_STATE = -4,
			SELDAVIK_STREAM_WRONG_ID = -3,
			SELDAVIK_STREAM_STOPPED = -2,
			SELDAVIK_STREAM_ERROR = -1,
			SELDAVIK_STREAM_SUCCESS = 0,
		}
		public enum eStreamDeviceError
		{
			SELDAVIK_STREAM_SIG_BUFFER_OVERRUN = -103,
			SELDAVIK_STREAM_SIG_BLOCK_TOO_BIG = -102,
			SELDAVIK_STREAM_SIG_DATA_NOT_AVAIL = -101,
			SELDAVIK_STREAM_SIG_NOT_AVAIL = -100,
			SELDAVIK_STREAM_CMD_NOTFOUND = -9,
			SELDAVIK_STREAM_CMD_JSONRPC = -8,
			SELDAVIK_STREAM_CMD_TIMEOUT = -7,
			SELDAVIK_STREAM_CMD_PENDING = -6,
			SELDAVIK_STREAM_INACTIVE = -5,
			SELDAVIK_STREAM_WRONG_STATE = -4,
			SELDAVIK_STREAM_WRONG_ID = -3,
			SELDAVIK_STREAM_STOPPED = -2,
			SELDAVIK_STREAM_ERROR = -1,
			SELDAVIK_STREAM_SUCCESS = 0,
			/// <summary>
			/// Positive device errors come in three ranges: 1 to 11, 101 to 103 and 201 to 202.
			/// </summary>
			SELDAVIK_STREAM_ERR_CON_DEV = 1,
			SELDAVIK_STREAM_ERR_RDY_DEV = 2,
			SELDAVIK_STREAM_ERR_INIT_MEAS = 3,
			SELDAVIK_STREAM_ERR_START_MEAS = 4,
			SELDAVIK_STREAM_ERR_PROV_MEAS = 5,
			SELDAVIK_STREAM_ERR_DISC_MEAS = 6,
			SELDAVIK_STREAM_ERR_STOP_MEAS = 7,
			SELDAVIK_STREAM_ERR_EXIT_MEAS = 8,
			SELDAVIK_STREAM_ERR_TIMEOUT = 9,
			SELDAVIK_STREAM_ERR_ALIVE = 10,
			SELDAVIK_STREAM_ERR_RDY_DEV_DONE = 11,
			SELDAVIK_STREAM_ERR_DATA_SYNC = 101,
			SELDAVIK_STREAM_ERR_DATA_CLIENT = 102,
			SELDAVIK_STREAM_ERR_COMMAND_CLIENT = 103,
			SELDAVIK_STREAM_ERR_DATA_WORKER = 201,
			SELDAVIK_STREAM_ERR_WORKER = 202,
		}
		public enum eTrigType
		{
			unused
		}

		#region DLL imports
		/// <summary>
		/// Returns eStreamError, where 0 is SELDAVIK_STREAM_SUCCESS and negative values are the
		/// shared failure codes.
		/// </summary>
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_Init();
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_Exit();

		//These functions on .NET level affect all DEVICES, not just one.
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_EnableNtpTimestampUsage();

		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_DisableResyncDetection();

		/// <summary>
		/// IPServ is marshalled in both directions, and Num gives its element count as a
		/// pointer-sized unsigned integer that matches a native size_t; Timeout defaults to 0 when
		/// omitted.
		/// </summary>
		[DllImport("SELDAVIK_Streaming.dll", CharSet = CharSet.Ansi)]
		public static extern eStreamError SELDAVIK_Stream_ConnectDevice(int DevId, String IPAddr, [In, Out] stSELDAVIK_Stream_Service[] IPServ, UIntPtr Num, uint Timeout = 0);
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_DisconnectDevice(int DevId);
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamState SELDAVIK_Stream_GetDeviceState(int DevId);
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamDeviceError SELDAVIK_Stream_GetDeviceError(int DevId);
		/// <summary>
		/// pErrorInfo is passed by reference, so the native side fills Code and Message in the
		/// caller's own struct.
		/// </summary>
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_ReadDeviceErrorInfo(int DevId, ref stSELDAVIK_Stream_Info pErrorInfo);
		[DllImport("SELDAVIK_Streaming.dll", CharSet = CharSet.Ansi)]
		public static extern eStreamError SELDAVIK_Stream_InitDeviceSignal(int DevId, int SigId, String SigPath);

		/// <summary>
		/// Takes no DevId, so it is not tied to a single device; Timeout defaults to 0 when
		/// omitted.
		/// </summary>
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_Start(uint Timeout = 0);
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_Stop();

		/// <summary>
		/// MinMeasurements returns a plain count, not a status code. The read functions below
		/// expect a caller-allocated array with room for at least the given maximum and report
		/// through the ref parameter how many entries they wrote; only that many entries are
		/// meaningful.
		/// </summary>
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern uint SELDAVIK_Stream_GetDeviceSignalMinMeasurements(int DevId, int SigId);
		//Changed parameter meaning. Are not "Samples" received anymore but "ValuesRead", so differentiated 2composite and 3simple values.
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalValues(int DevId, int SigId, [In, Out] double[] pValues, UInt32 MaxValues, ref uint NumValuesRead);
		//Added Timestamps
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalTimestamps(int DevId, int SigId, [In, Out] double[] pTimestamps, UInt32 MaxTimestamps, ref uint NumTimestampsRead);
		//Added NTP Timestamps
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalTimestampsNtp(int DevId, int SigId, [In, Out] UInt64[] pTimestamps, UInt32 MaxTimestamps, ref uint NumTimestampsRead);

		/// <summary>
		/// The two connection-time getters below return values, not status codes. The NTP variant
		/// is a 64-bit fixed-point value holding seconds since 1900 in the upper 32 bits and the
		/// fraction of a second in the lower 32 bits.
		/// </summary>
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern eStreamError SELDAVIK_Stream_ChooseDevicePacketRate(int DevId, Double Rate);
		//Added getter for Connection Time
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern double SELDAVIK_Stream_GetDeviceConnectionTime(int DevId);
		//Added getter for Connection Time in NTP format.
		[DllImport("SELDAVIK_Streaming.dll")]
		public static extern UInt64 SELDAVIK_Stream_GetDeviceConnectionTimeNtp(int DevId);
		#endregion

		//Data rate (resampled, 100Hz, ...).
		public static Dictionary<UInt64, UInt32> mDevicePacketRates = new Dictionary<UInt64, UInt32>();
	}
}

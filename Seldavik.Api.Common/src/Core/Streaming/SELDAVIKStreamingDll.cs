using System;
using System.Runtime.InteropServices;

namespace Seldavik.Api.Common.Core.Streaming
{
    /// <summary>
    /// P/Invoke declarations for the native streaming client, as SELDAVIK.QuantumX declares them
    /// (same names and signatures), plus the signal list and array reads the StreamingManager needs.
    /// Struct layouts must match the native definitions exactly.
    /// </summary>
    internal static class SELDAVIKStreamingDll
    {
        private const int INF_MSG_LEN = 128;
        private const int SERV_TYPE_LEN = 16;
        private const int SIG_PATH_LEN = 128;
        private const int SIG_UNIT_LEN = 16;

        internal struct stSELDAVIK_Stream_Info
        {
            public Int32 Code;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = INF_MSG_LEN)]
            public string Message;
        }

        internal struct stSELDAVIK_Stream_Service
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SERV_TYPE_LEN)]
            public string Type;
            public UInt16 Port;
        }

        /// <summary>
        /// One signal of a device's signal list: its path, unit and sample rate (0 for
        /// non-equidistant signals).
        /// </summary>
        internal struct stSELDAVIK_Stream_SignalInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SIG_PATH_LEN)]
            public string Path;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SIG_UNIT_LEN)]
            public string Unit;
            public Double SampleRate;
        }

        /// <summary>
        /// Device state codes. The negative values are shared with eStreamError, but 0 means
        /// INITIALIZED here and SUCCESS there, so the two must not be interchanged.
        /// </summary>
        public enum eStreamState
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

        #region DLL imports
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_Init();
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_Exit();

        //These functions on .NET level affect all DEVICES, not just one.
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_EnableNtpTimestampUsage();

        [DllImport("SELDAVIK_Streaming.dll", CharSet = CharSet.Ansi)]
        public static extern eStreamError SELDAVIK_Stream_ConnectDevice(int DevId, String IPAddr, [In, Out] stSELDAVIK_Stream_Service[] IPServ, UIntPtr Num, uint Timeout = 0);
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_DisconnectDevice(int DevId);
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamState SELDAVIK_Stream_GetDeviceState(int DevId);
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceErrorInfo(int DevId, ref stSELDAVIK_Stream_Info pErrorInfo);

        /// <summary>
        /// Read in two calls: first with pSignals null to get Avail, then with a buffer and
        /// Max = its length; Max returns the number of entries written.
        /// </summary>
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalList(int DevId, [In, Out] stSELDAVIK_Stream_SignalInfo[] pSignals, ref UIntPtr Max, ref UIntPtr Avail);

        [DllImport("SELDAVIK_Streaming.dll", CharSet = CharSet.Ansi)]
        public static extern eStreamError SELDAVIK_Stream_InitDeviceSignal(int DevId, int SigId, String SigPath);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_Start(uint Timeout = 0);
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_Stop();

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern uint SELDAVIK_Stream_GetDeviceSignalMinMeasurements(int DevId, int SigId);
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalValues(int DevId, int SigId, [In, Out] double[] pValues, UInt32 MaxValues, ref uint NumValuesRead);
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalTimestamps(int DevId, int SigId, [In, Out] double[] pTimestamps, UInt32 MaxTimestamps, ref uint NumTimestampsRead);

        /// <summary>
        /// Reads the current values of an array signal (flattened over its dimensions), with the
        /// timestamp of the array and the x value of its first element.
        /// </summary>
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceArrayValues(int DevId, int SigId, [In, Out] double[] pValues, UInt32 MaxValues, ref uint NumValuesRead,
            ref uint Dimensions, ref double Timestamp, ref double FirstXValue);
        #endregion
    }
}

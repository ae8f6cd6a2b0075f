using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SELDAVIK.QuantumX
{
    /// <summary>
    /// Class used to import SELDAVIK_Streaming.dll functions 
    /// </summary>
    internal static class SELDAVIKStreamingDll
    {
        /// <summary>
        /// SELDAVIK streaming return codes and device error codes
        /// </summary>
        public enum eStreamDeviceError
        {
            /// <summary>
            /// Values below zero are session or command states, zero is success, and values above
            /// zero are device faults meant for the user. The numbering must match the native
            /// library exactly, since the return value is cast straight to this enum.
            /// </summary>
            SELDAVIK_STREAM_SIG_BUFFER_OVERRUN = -103,   //!< no proper error state
            SELDAVIK_STREAM_SIG_BLOCK_TOO_BIG = -102,   //!< no proper error state
            SELDAVIK_STREAM_SIG_DATA_NOT_AVAIL = -101,   //!< no proper error state
            SELDAVIK_STREAM_SIG_NOT_AVAIL = -100,   //!< no proper error state
            SELDAVIK_STREAM_CMD_NOTFOUND = -9,   //!< no proper error state
            SELDAVIK_STREAM_CMD_JSONRPC = -8,   //!< no proper error state
            SELDAVIK_STREAM_CMD_TIMEOUT = -7,   //!< no proper error state
            SELDAVIK_STREAM_CMD_PENDING = -6,   //!< no proper error state
            SELDAVIK_STREAM_INACTIVE = -5,   //!< no proper error state
            SELDAVIK_STREAM_WRONG_STATE = -4,   //!< no proper error state
            SELDAVIK_STREAM_WRONG_ID = -3,   //!< no proper error state
            SELDAVIK_STREAM_STOPPED = -2,   //!< no proper error state, stream session stopped on regular basis (not some reason for alarm)
            SELDAVIK_STREAM_ERROR = -1,   //!< no proper error state
            SELDAVIK_STREAM_SUCCESS = 0,   //!< no error, nothing bad happened; everything fine :-) 
            SELDAVIK_STREAM_ERR_CON_DEV = 1,   //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_RDY_DEV = 2,   //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_INIT_MEAS = 3,  //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_START_MEAS = 4,  //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_PROV_MEAS = 5,  //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_DISC_MEAS = 6,  //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_STOP_MEAS = 7,  //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_EXIT_MEAS = 8,  //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_TIMEOUT = 9,  //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_ALIVE = 10,   //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_RDY_DEV_DONE = 11,// ! < error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_DATA_SYNC = 101, //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_DATA_CLIENT = 102, //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_COMMAND_CLIENT = 103, //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_DATA_WORKER = 201, //!< error description, maybe display as alarm to user
            SELDAVIK_STREAM_ERR_WORKER = 202, //!< error description, maybe display as alarm to user
        }
        
        /// <summary>
        /// SELDAVIK streaming return codes for Start
        /// </summary>
        public enum eStreamError
        {
            /// <summary>
            /// Only the codes from -103 to 0 are declared here. Any other value returned by the
            /// native call still casts to this enum, but it has no named member.
            /// </summary>
            SELDAVIK_STREAM_SIG_BUFFER_OVERRUN = -103,   //!< no proper error state
            SELDAVIK_STREAM_SIG_BLOCK_TOO_BIG = -102,   //!< no proper error state
            SELDAVIK_STREAM_SIG_DATA_NOT_AVAIL = -101,   //!< no proper error state
            SELDAVIK_STREAM_SIG_NOT_AVAIL = -100,   //!< no proper error state
            SELDAVIK_STREAM_CMD_NOTFOUND = -9,   //!< no proper error state
            SELDAVIK_STREAM_CMD_JSONRPC = -8,   //!< no proper error state
            SELDAVIK_STREAM_CMD_TIMEOUT = -7,   //!< no proper error state
            SELDAVIK_STREAM_CMD_PENDING = -6,   //!< no proper error state
            SELDAVIK_STREAM_INACTIVE = -5,   //!< no proper error state
            SELDAVIK_STREAM_WRONG_STATE = -4,   //!< no proper error state
            SELDAVIK_STREAM_WRONG_ID = -3,   //!< no proper error state
            SELDAVIK_STREAM_STOPPED = -2,   //!< no proper error state, stream session stopped on regular basis (not some reason for alarm)
            SELDAVIK_STREAM_ERROR = -1,   //!< no proper error state
            SELDAVIK_STREAM_SUCCESS = 0,   //!< no error, nothing bad happened; everything fine :-) 
        }

        /// <summary>
        /// SELDAVIK streaming return codes for GetState
        /// </summary>
        public enum eStreamState
        {
            SELDAVIK_STREAM_SIG_BUFFER_OVERRUN = -103,   //!< no proper error state
            SELDAVIK_STREAM_SIG_BLOCK_TOO_BIG = -102,   //!< no proper error state
            SELDAVIK_STREAM_SIG_DATA_NOT_AVAIL = -101,   //!< no proper error state
            SELDAVIK_STREAM_SIG_NOT_AVAIL = -100,   //!< no proper error state
            SELDAVIK_STREAM_CMD_NOTFOUND = -9,   //!< no proper error state
            SELDAVIK_STREAM_CMD_JSONRPC = -8,   //!< no proper error state
            SELDAVIK_STREAM_CMD_TIMEOUT = -7,   //!< no proper error state
            SELDAVIK_STREAM_CMD_PENDING = -6,   //!< no proper error state
            SELDAVIK_STREAM_INACTIVE = -5,   //!< no proper error state
            SELDAVIK_STREAM_WRONG_STATE = -4,   //!< no proper error state
            SELDAVIK_STREAM_WRONG_ID = -3,   //!< no proper error state
            SELDAVIK_STREAM_STOPPED = -2,   //!< no proper error state, stream session stopped on regular basis (not some reason for alarm)
            SELDAVIK_STREAM_ERROR = -1,   //!< no proper error state
            /// <summary>
            /// From zero upward these values are session stages, not errors, so a caller must test
            /// for a negative value before treating a result as a failure.
            /// </summary>
            SELDAVIK_STREAM_INITIALIZED = 0,   //!< stream session initialized
            SELDAVIK_STREAM_PREPARED = 1,   //!< stream session prepared
            SELDAVIK_STREAM_RUNNING = 2,   //!< stream session running
            SELDAVIK_STREAM_PROVIDING = 3,   //!< stream session providing
            SELDAVIK_STREAM_DISCARDED = 4,   //!< stream session discarded
        }

        public enum eTrigType
        {
            unused=0,
        }

        //!< device info
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct stSELDAVIK_Stream_Info
        {
            public Int32 Code; //!< error detail code
            /// <summary>
            /// The message is copied into a fixed inline buffer of INF_MSG_LEN bytes. That count
            /// includes the terminating null, so at most 127 characters come back.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = INF_MSG_LEN)]
            public string Message;
        }; 
        
        //!< service description, idea is to describe the service (type/port/whatever), server delivers it and gets it back as struct
        [StructLayout(LayoutKind.Sequential, Pack=4, CharSet = CharSet.Ansi)]
        internal struct stSELDAVIK_Stream_Service
        {
            /// <summary>
            /// The fixed SERV_TYPE_LEN of 16 includes the terminator, so a type string keeps at
            /// most 15 characters. A longer one is cut short during marshalling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SERV_TYPE_LEN)]
            public string Type; //!< service type string
            public UInt16 Port; //!< port to be used
        }

        #region Functions

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_Init();

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_Exit();

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_EnableNtpTimestampUsage();

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_DisableResyncDetection();

        /// <summary>
        /// IPServ is marshalled both in and out, so the native side may write back into the array.
        /// Num gives the number of elements and should match IPServ.Length.
        /// </summary>
        [DllImport("SELDAVIK_Streaming.dll", CharSet = CharSet.Ansi)]
        public static extern eStreamError SELDAVIK_Stream_ConnectDevice(
            int DevId,
            string IPAddr,
            [In, Out]
            stSELDAVIK_Stream_Service[] IPServ,
            UIntPtr Num,
            uint Timeout = 0);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_DisconnectDevice(int DevId);

        /// <summary>
        /// The return value can be a session stage (zero or above) or a negative error code from
        /// the same enum.
        /// </summary>
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamState SELDAVIK_Stream_GetDeviceState(int DevId);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamDeviceError SELDAVIK_Stream_GetDeviceError(int DevId);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceErrorInfo(
            int DevId,
            ref stSELDAVIK_Stream_Info pErrorInfo);

        [DllImport("SELDAVIK_Streaming.dll", CharSet = CharSet.Ansi)]
        public static extern eStreamError SELDAVIK_Stream_InitDeviceSignal(
            int DevId,
            int SigId,
            string SigPath);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_Start(uint Timeout = 0);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_Stop();

        /// <summary>
        /// The return is a bare count, not an eStreamError, so it carries no error code.
        /// </summary>
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern UInt32 SELDAVIK_Stream_GetDeviceSignalMinMeasurements(
            int DevId,
            int SigId);

        /// <summary>
        /// pValues must hold at least MaxValues elements. NumValuesRead reports how many were
        /// actually filled, and only that prefix holds valid data.
        /// </summary>
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalValues(
            int DevId,
            int SigId,
            [In, Out]
            double[] pValues,
            UInt32 MaxValues,
            ref UInt32 NumValuesRead);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalTimestamps(
            int DevId,
            int SigId,
            [In, Out]
            double[] pTimestamps,
            UInt32 MaxTimestamps,
            ref UInt32 NumTimestampsRead);

        /// <summary>
        /// This uses 64-bit NTP timestamps instead of double ones; see
        /// SELDAVIK_Stream_EnableNtpTimestampUsage.
        /// </summary>
        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ReadDeviceSignalTimestampsNtp(
            int DevId,
            int SigId,
            [In, Out]
            UInt64[] pTimestamps,
            UInt32 MaxTimestamps,
            ref UInt32 NumTimestampsRead);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern eStreamError SELDAVIK_Stream_ChooseDevicePacketRate(
            int DevId,
            double Rate);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern double SELDAVIK_Stream_GetDeviceConnectionTime(
            int DevId);

        [DllImport("SELDAVIK_Streaming.dll")]
        public static extern UInt64 SELDAVIK_Stream_GetDeviceConnectionTimeNtp(
            int DevId);

        #endregion

        /// <summary>
        /// This is a shared mutable static with no locking of its own, so every thread that uses it
        /// goes through the same instance.
        /// </summary>
        public static Dictionary<UInt64, UInt32> mDevicePacketRates = new Dictionary<UInt64, UInt32>();

        /// <summary>
        /// The buffer sizes are part of the native ABI, and changing them shifts the struct layout.
        /// </summary>
        private const int SERV_TYPE_LEN = 16; //!< service type length incl. terminating null byte
        private const int INF_MSG_LEN = 128; //!< info message length incl. terminating null byte
    }
}

/*
 * Declares the enumerations that the QuantumX client API uses for scaling, logging, PTP time
 * synchronisation, change timing, UI language, LEDs, data acquisition status and device topology.
 * Several logging enums are marked obsolete, and the compiler warns wherever they are used. Some
 * enums are bit-flag sets that are meant to be combined.
 */
using System;
using System.ComponentModel;
using SELDAVIK.DeviceComponents;

namespace SELDAVIK.QuantumX
{

    /// <summary>
    /// SCALETP_NONE is the first member, so it has the value 0 and is the default of an
    /// uninitialised field.
    /// </summary>
    public enum eScaleType
    {
        SCALETP_NONE,
        /** @var electrical scale param */
        SCALETP_ELECTRICAL,
        /** @var physical scale param */
        SCALETP_PHYS
    }

    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    public enum eLogFileMode
    {
        Console,
        Ascii,
        LogViewer
    }

    /// <summary>
    /// The numbers follow the syslog severity scale, so there is a gap where severity 5 would sit.
    /// </summary>
    public enum eSysLogLevel
    {
        Error = 3,
        Warning = 4,
        Info = 6,
        Debug = 7
    }

    /// <summary>
    /// Each named source takes its own bit, so sources combine with bitwise OR. DBGSRC_ALL sets all
    /// 32 bits, including bits that have no named member.
    /// </summary>
    [Flags]
    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    public enum eDebugLogFlags : uint
    {
        DBGSRC_MTXS = 0x00000001,
        DBGSRC_MEMFIXALLOC = 0x00000002,
        DBGSRC_MEMDYNALLOC = 0x00000004,
        DBGSRC_STLALLOC = 0x00000008,
        DBGSRC_CATMANDRV = 0x00000010,
        DBGSRC_COMMSGHNDLR = 0x00000020,
        DBGSRC_HAL = 0x00000040,
        DBGSRC_SYS = 0x00000080,
        DBGSRC_THREADS = 0x00000100,
        DBGSRC_ALL = 0xffffffff
    }

    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    [Flags]
    public enum eErrorLogFlags : uint
    {
        ERRLVL_DEBUG = 0x00000001,
        ERRLVL_COM = 0x00000002,
        ERRLVL_SRV = 0x00000004,
        ERRLVL_MTHD = 0x00000008,
        ERRLVL_HAL = 0x00000010,
        ERRLVL_DAQ = 0x00000020,
        ERRLVL_PAR = 0x00000040,
        ERRLVL_CTRL = 0x00000080,
        ERRLVL_MEAS = 0x00000100,
        ERRLVL_MEM = 0x00000200,
        ERRLVL_TEDS = 0x00000400,
        /// <summary>
        /// Like the other ALL members, this sets every bit of the uint, not only the bits named
        /// above.
        /// </summary>
        ERRLVL_ALL = 0xffffffff
    }

    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    [Flags]
    public enum eComLogFlags : uint
    {
        COMSRC_INFO = 0x00000001,
        COMSRC_LOWLVL_IN = 0x00000002,
        COMSRC_LOWLVL_OUT = 0x00000004,
        COMSRC_1394_DEV = 0x00000008,
        COMSRC_IPSOCKET = 0x00000010,
        COMSRC_CONN_IN = 0x00000020,
        COMSRC_CONN_OUT = 0x00000040,
        COMSRC_ADR_RES = 0x00000080,
        COMSRC_ROUTERTRANS = 0x00000100,
        COMSRC_RESPTRANS = 0x00000200,
        COMSRC_REQTRANS = 0x00000400,
        COMSRC_SERVICE = 0x00000800,
        COMSRC_SRVDATA_OUT_XML = 0x00001000,
        COMSRC_SRVDATA_IN_XML = 0x00002000,
        COMSRC_SRVDATA_IN_MVAL = 0x00004000,
        COMSRC_SRVDATA_OUT_MVAL = 0x00008000,
        COMSRC_ALL = 0xffffffff,
    };

    /// <summary>
    /// The flags are single bits and can be combined. For example, leap61 | currentUtcOffsetValid
    /// gives 0x5.
    /// </summary>
    [Flags]
    public enum ePtpTimeScaleFlags : uint
    {
        /// <summary>
        /// Browsable(false) hides the zero value from property-grid editors. It can still be
        /// assigned in code.
        /// </summary>
        [Browsable(false)]
        none                        = 0x00000000,		/* none flag */   
        leap61                      = 0x00000001,		/* last minute of the current UTC day contains 61 seconds. */
        leap59                      = 0x00000002,		/* last minute of the current UTC day contains 59 seconds. */
        currentUtcOffsetValid	    = 0x00000004,		/* currentUtcOffset value is known to be correct. */
        /// <summary>
        /// When this bit is clear, the epoch is arbitrary rather than PTP.
        /// </summary>
        ptpTimescale			    = 0x00000008,		/* true =  epoch is PTP, false = epoch is ARB */
        timeTraceable			    = 0x00000010,	    /* the timeSource is traceable to a primary reference. */
        frequencyTraceable		    = 0x00000020	    /* the frequency determining this timescale is traceable to a primary reference. */
    };

    [TypeConverter(typeof(LocalizedEnumConverter<ePtpSyncMode>))]
    public enum ePtpSyncMode
    {
        /// <summary>
        /// UNKNOWN is hidden from browsing. Because default(ePtpSyncMode) is 0, an unset value
        /// reads as SLAVE, not UNKNOWN.
        /// </summary>
        [Browsable(false)]
        UNKNOWN						 = -1,
        SLAVE						 = 0,
        MASTER						 = 1,
    };
   
    /// <summary>
    /// The short underlying type keeps each value two bytes wide.
    /// </summary>
    public enum enChangeMode : short 
    {
        CHANGE_IMMEDIATLY = 0,
        CHANGE_AFTER_CYCLE = 1,
        CHANGE_AT_NTPTIME = 2,
    }

    public enum eUILanguage
    {
        Default,
        English,
        German
    }

    public enum eLedMode
    {
        Normal,
        Blink_Green,
        Blink_Orange,
        Blink_Red
    }

    /// <summary>
    /// No values are given explicitly, so they run from 0 to 6 in declaration order. Reordering the
    /// members changes their numbers.
    /// </summary>
    public enum eDAQErrors
    {
        DeviceLost,
        NoData,
        BufferOverflow,
        ReqTimeOut,
        StartDAQFailed,
        Unknown,
        DAQStreamLost
    }

    public enum eDAQValueState
    {
        OK = 0,
        NOK = 1,
        PosOVR = 2,
        NegOVR = 3
    }



    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    internal enum eLogType
    {
        Comlog,
        ErrorLog,
        DebugLog
    }

    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    internal enum eLoggingType
    {
         /// <summary>
         /// These ids are fixed numbers rather than ordinals, so they must not be renumbered.
         /// </summary>
         LOGID_COMMUNICATION = 5002,
         LOGID_ERROR         = 5003,
         LOGID_DEBUG         = 5004 
    } 

    [Obsolete("The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
    internal enum eLogSizeMode
    {
        Infinity,
        Restricted
    }

    /// <summary>
    /// Bit 31 marks a device that is reached through a router. Clearing that bit recovers the base
    /// type.
    /// </summary>
    public enum eDeviceTypes : uint
    {
        UNKNOWN = 0,
        ROUTER = 1,
        LEAF = 2,
        ROUTER_VIAROUTER = (1u << 31) + ROUTER,
        /// <summary>
        /// For example, (1u &lt;&lt; 31) + LEAF = 0x80000000 + 2 = 0x80000002. This only fits
        /// because the underlying type is uint.
        /// </summary>
        LEAF_VIAROUTER = (1u << 31) + LEAF
    }

}

/*
 * Holds the command texts and fixed values that the other parts of CommunicationManager send to
 * the device or use to read its replies, grouped by area. Templates with {n} placeholders are
 * filled with string.Format before SendMessage sends them. Each connector query depends on a slot
 * and connector being selected first, so SLT and CON come before these queries.
 */
namespace Seldavik.Api.Mgc.Core
{
    /// <summary>
    /// Command table of the MGCplus device. A command is a 3-letter mnemonic; a "?" after it makes
    /// it a query; arguments follow comma-separated, numbers in the invariant culture, texts in
    /// quotes. Every connector command acts on the slot(s) and connector selected last; "?" as reply
    /// means rejected or unknown.
    /// </summary>
    internal partial class CommunicationManager
    {
        #region consts

        /// <summary>
        /// Measurement value lines the device buffers per group; also the unit code of a unit text.
        /// </summary>
        private const int MEASVALBUFFERSIZE = 2000;

        /// <summary>
        /// Values above this level are overflows.
        /// </summary>
        private const double OVERFLOWVALUE = 1.0E+30;

        /// <summary>
        /// 2^32 parts of one second of an NTP time stamp.
        /// </summary>
        private const double NTP_MAX_FRACTION_OF_ONE_SECOND = 4294967296.0;

        /// <summary>
        /// Reply of the unit number query for a binary TEDS unit.
        /// </summary>
        private const string BINARY_UNIT = "BINARY";

        /// <summary>
        /// Message of a rejected TEDS transfer block.
        /// </summary>
        private const string ERROR_WRITING_TEDS = "Error writing TEDS block.";

        /// <summary>
        /// Name of a digital input pin: {0} pin, {1} slot, {2} device name.
        /// </summary>
        private const string DIGITALINPUTSIGNALNAME = "{2} DI{1}.{0}";

        /// <summary>
        /// Name of a digital output pin: {0} pin, {1} slot, {2} device name.
        /// </summary>
        private const string DIGITALOUTPUTSIGNALNAME = "{2} DO{1}.{0}";

        #endregion

        #region commands

        // layout
        private const string SLOTS_QUERY_ALL = "SLT?";
        /// <summary>
        /// SelectSlotsOfSignals fills this with the distinct slots of its signals, comma-joined in
        /// list order; signals on slots 3, 3 and 5 give "SLT3,5".
        /// </summary>
        private const string SLOT_SELECT = "SLT{0}";
        private const string CONNECTOR_QUERY_ALL = "CON?";
        private const string CONNECTOR_SELECT = "CON{0}";
        /// <summary>
        /// Same command as CONNECTOR_SELECT, filled with 0.
        /// </summary>
        private const string CONNECTOR_SELECT_ALL = "CON0";
        private const string AMPLIFIERTYPE_QUERY = "AMP?";
        private const string SERIAL_NUMBER_AMPLIFIER_QUERY = "ASN?";
        private const string CONNECTIONBOARDTYPE_QUERY = "APT?";
        private const string SERIAL_NUMBER_CONNECTION_BOARD_QUERY = "APS?";
        private const string CONNECTOR_NAME_QUERY = "CNM?";
        /// <summary>
        /// Both values go inside one quoted text in the same dotted form as SHORTLOCATIONHINT; slot
        /// 2, connector 3 gives CNM"2.3".
        /// </summary>
        private const string SET_DEFAULT_CHANNEL_NAME = "CNM\"{0}.{1}\"";
        private const string SET_DEVICENAME = "DNM\"{0}\"";
        /// <summary>
        /// The reply is an integer code, which GetSampleRateOfSelectedConnector maps to Hz through
        /// the additional value of SampleRate.
        /// </summary>
        private const string SAMPLERATE_QUERY = "SRT?";
        /// <summary>
        /// The reply is BINARY, a unit code, or the free-text code, which equals MEASVALBUFFERSIZE;
        /// the free-text code triggers a second query, ENT?, whose quoted reply is unquoted.
        /// </summary>
        private const string ENGINEERING_UNITNUMBER_QUERY = "ENU?";
        private const string ENGINEERING_UNITSTRING_QUERY = "ENT?";
        /// <summary>
        /// Reply "inputRange,zeroPoint"; a missing field is padded with 0.
        /// </summary>
        private const string INDICATION_SCALING_QUERY = "IDS?";
        /// <summary>
        /// The integer reply is cast directly to the MgcDeviceStatus flags.
        /// </summary>
        private const string DEVICE_STATUS_QUERY = "DST?";

        // sensor
        private const string SENSOR_ADAPTATION_QUERY = "SAD?";
        private const string SENSOR_ADDITIONAL_FUNCTION_QUERY = "SAF?";
        /// <summary>
        /// Filled with 1 or 2. Of the three reply numbers, index 1 is electrical and index 2 is
        /// engineering; index 0 is ignored.
        /// </summary>
        private const string SCALING_POINT_QUERY = "CAP?{0}";
        private const string GAGE_FACTOR_QUERY = "GFS?";
        private const string MAX_ENGINEERING_QUERY = "MXE?";

        // device settings
        private const string SET_AUTOCALIBRATION = "ACL{0}";
        private const string SET_SHUNT = "SHT{0}";
        private const string GET_SHUNT = "SHT?";
        private const string NTPTIMESOURCE_IP_QUERY = "NTP?";
        private const string NTPTIMESOURCE_INFO_QUERY = "NTI?";
        /// <summary>
        /// The server address is sent quoted. A "?" reply is added to the problem list as a
        /// ValueNotSetError rather than thrown.
        /// </summary>
        private const string SET_TIMESOURCE = "NTP\"{0}\"";
        private const string SET_TIMESOURCE_AUTO = "NTP0";
        private const string GET_SYNC_STATE = "SYN?";
        private const string SET_SYNC_STATE = "SYN{0}";
        private const string SET_START_TRIGGER_IMMEDIATELY = "TRG0";
        private const string SET_TIMECHANNEL_FORMAT = "TCF{0}";
        private const string REBOOTDEVICE = "RBT";
        private const string INITIALIZE = "INI";
        private const string SWITCH_TO_ABXX_PROCESS = "PRC1";
        private const string SWITCH_BACK_TO_ORIGINAL_PROCESS = "PRC0";
        private const string DELETE_FLASH = "DFL";
        private const string LOAD_FACTORY_SETTINGS = "LFS";
        private const string SUPPRESS_CYCLICAL_AUTOCALIBRATION = "ACL0";
        private const string SET_IDENT_USER = "IDU\"\"";
        private const string SET_DEFAULT_FILTER = "FDF";

        // outputs
        private const string SET_DIG_OUTPUT_TO_PROGRAM_CONTROLLED = "DOM1942";
        private const string GET_DIGITAL_OUT_MODE = "DOM?";
        private const string SET_DIGITAL_OUT_HIGH = "DOH{0}";
        private const string SET_DIGITAL_OUT_LOW = "DOL{0}";
        /// <summary>
        /// Parsed as ushort, so a reply above 65535 makes the parse throw.
        /// </summary>
        private const string GET_DIGITAL_OUTPUT = "DOU?";
        private const string GET_DIGITAL_IN = "DIN?";
        private const string SET_ANALOG_OUTPUT_TO_PROGRAM_CONTROLLED = "AOM{0},1909";
        private const string SET_ANALOG_OUTPUT_TO_LINKEDTOSIGNAL = "AOM{0},1910";
        private const string SET_ANALOG_OUTPUT_TO_NULL = "AOM{0},1908";
        private const string GET_ANALOG_OUT_MODE = "AOM?{0}";
        private const string SET_ANALOG_OUTPUT_VALUE = "AOV{0},{1}";
        /// <summary>
        /// Only Bessel and Butterworth read the frequency code in the second field. Any other
        /// characteristic code yields NoFilter.
        /// </summary>
        private const string GET_ANALOG_OUT_FILTER = "AOF?";
        private const string SET_INPUT_SIGNAL_REFERENCE = "ISR{0},{1}";
        private const string GET_INPUT_SIGNAL_REFERENCE = "ISR?";
        private const string SET_SIGNALTYPE_OF_SOURCECHANNEL_TO_NET = "IST1";
        private const string GET_SCALINGPOINT1_IN_INPUT_UNIT = "OSP?1,1";
        private const string GET_SCALINGPOINT1_IN_V = "OSP?1,2";
        private const string GET_SCALINGPOINT2_IN_INPUT_UNIT = "OSP?2,1";
        private const string GET_SCALINGPOINT2_IN_V = "OSP?2,2";

        // CAN
        private const string GET_CAN_CHANNEL_ACTIVATED_FLAG = "CAC?";
        private const string SET_CAN_CHANNEL_ACTIVATED_FLAG = "CAC{0}";
        private const string GET_CAN_SIGNALTYPE = "CST?";
        private const string GET_CAN_FRAMEFORMAT = "CFF?";
        private const string GET_CAN_ID = "CID?";
        private const string GET_CAN_MODESIGNAL_BITCOUNT = "CMC?";
        private const string GET_CAN_MODE = "CMD?";
        private const string GET_CAN_MODESIGNAL_STARTBIT = "CMS?";
        private const string GET_CAN_MODESIGNAL_BYTEORDER = "CMO?";
        private const string GET_CAN_NUMBEROFBYTES = "CNB?";
        private const string GET_CAN_NUMBEROFBITS = "CNL?";
        private const string GET_CAN_STARTBIT = "CSB?";
        private const string GET_CAN_BYTEORDER = "CBO?";
        private const string GET_CAN_DATAFORMAT = "CDF?";
        private const string GET_CAN_MAXVALUE = "CMX?";
        private const string GET_CAN_MINVALUE = "CMN?";
        private const string GET_CAN_SCALINGFACTOR = "CSF?";
        private const string GET_CAN_SCALINGOFFSET = "CSO?";
        private const string GET_CAN_PORT = "CPT?";

        // values and acquisition
        private const string MEASVAL_AND_STATUS_QUERY = "MSS?";
        private const string SET_MEASUREMENTGROUP = "MGR{0}";
        /// <summary>
        /// {0} is the sample-rate code of the group's first signal and {1} is the group index,
        /// counted from 0. A "?" reply throws PrepareDaqFailedException.
        /// </summary>
        private const string SET_SAMPLERATE_FOR_GROUP = "SRT{0},{1}";
        /// <summary>
        /// BeginConcurrentStartDaq sends this without reading the reply. EndConcurrentStartDaq must
        /// read that reply before any other SendMessage; otherwise the next query would receive
        /// STA's reply instead of its own.
        /// </summary>
        private const string START_CONTINUOUS_MEASUREMENT = "STA";
        /// <summary>
        /// The reply is read but not checked.
        /// </summary>
        private const string STOP_CONTINUOUS_MEASUREMENT = "STP";
        /// <summary>
        /// Filled with the group index. Only the first comma-separated field, the line count, is
        /// used; a count of 0 skips the group.
        /// </summary>
        private const string GET_NUMBER_OF_MEASVALLINES_IN_BUFFER = "BUF?{0}";
        /// <summary>
        /// The argument order is line count, then group, which is the reverse of BUF?. The binary
        /// reply is read by byte count: with 3 connectors and 10 lines, the line length is 3*4+8 =
        /// 20 bytes, so 2+200+2 = 204 bytes are read.
        /// </summary>
        private const string GET_MEASVALS_FROM_BUFFER = "MVB?{0},{1}";

        // peaks and parameter sets
        private const string GET_MIN_VALUE = "PKN?";
        /// <summary>
        /// PKN?, PKX? and PKP? replies are parsed as invariant doubles after the slot and connector
        /// are selected.
        /// </summary>
        private const string GET_MAX_VALUE = "PKX?";
        private const string GET_PEAKTOPEAK_VALUE = "PKP?";
        /// <summary>
        /// ClearPeakValue sends CPV2 (min), then CPV1 (max), then CPV3 (peak-to-peak), and only
        /// those whose flag is set.
        /// </summary>
        private const string RESET_MAX_VALUE = "CPV1";
        private const string RESET_MIN_VALUE = "CPV2";
        private const string RESET_PEAKTOPEAK_VALUE = "CPV3";
        /// <summary>
        /// {0} is the peak kind and {1} is 1 or 0. HoldPeakValue sends all three kinds on every
        /// call, so a false flag switches the hold off for that kind.
        /// </summary>
        private const string HOLD_PEAK_VALUE = "HPV{0},{1}";
        private const string LOAD_PARAMETER_SET = "PST{0}";
        /// <summary>
        /// The reply is parsed as the invariant integer number of the current parameter set.
        /// </summary>
        private const string GET_PARAMETER_SET_NUMBER = "PST?";

        // TEDS
        private const string IS_TEDS_AVAILABLE = "TID?";
        private const string READ_BINARY_TEDS_INTO_AMPLIFIER = "TRD";
        private const string READ_TEDS_TRANSFERBLOCK_INFO = "TXI?";
        private const string READ_BINARY_TEDS = "TED?";
        private const string PREPARE_WRITE_BINARY_TEDS = "TWP";
        private const string WRITE_BINARY_TEDS = "TWB";
        private const string ACTIVATE_TEDS = "TEA";

        // errors
        private const string GET_ERROR_STATUS = "ERR?";
        private const string GET_MESSAGE_FROM_IDS_CODE = "ERT?{0}";

        #endregion
    }
}

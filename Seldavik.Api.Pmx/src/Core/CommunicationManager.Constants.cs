/*
 * Holds the fixed values and text templates of the PMX command set, which the other parts of
 * CommunicationManager fill with string.Format and hand to SendMessage. A template with
 * placeholders becomes a concrete command once its arguments are inserted; for example,
 * SLOT_SELECT with slot 3 becomes "SLT3". A connector command only works after SLT and CON have
 * chosen the target, which SelectSlot and SelectConnectorOfSelectedSlot do.
 */
namespace Seldavik.Api.Pmx.Core
{
    /// <summary>
    /// Command table of the PMX device. A command is a 3-letter mnemonic; a "?" after it makes it a
    /// query; arguments follow comma-separated, numbers in the invariant culture, texts in quotes.
    /// Every connector command acts on the slot and connector selected last; "?" as reply means
    /// rejected or unknown.
    /// </summary>
    internal partial class CommunicationManager
    {
        #region consts

        /// <summary>
        /// Measurement value buffer of the device in lines; also the unit code of a unit text and
        /// the highest filter frequency.
        /// </summary>
        private const int MEASVALBUFFERSIZE = 2000;

        /// <summary>
        /// Values above this level are overflows.
        /// </summary>
        internal const double OVERFLOWVALUE = 1.0E+30;

        /// <summary>
        /// 2^32 parts of one second of an NTP time stamp.
        /// </summary>
        private const double NTP_MAX_FRACTION_OF_ONE_SECOND = 4294967296.0;

        /// <summary>
        /// Clock ticks per second of a relative tick time stamp.
        /// </summary>
        private const double TICKS_PER_SECOND = 1.0E+7;

        /// <summary>
        /// Reply of the unit number query for a binary TEDS unit.
        /// </summary>
        private const string BINARY_UNIT = "BINARY";

        #endregion

        #region commands

        /// <summary>
        /// GetSlotNumbers reads the SLT? reply as a comma-separated list of slot numbers, and
        /// SelectSlot sends SLT{0} and throws when the reply is "?".
        /// </summary>
        private const string SLOTS_QUERY_ALL = "SLT?";
        private const string SLOT_SELECT = "SLT{0}";
        private const string SLOT_SELECT_ALL = "SLT0";
        /// <summary>
        /// The CON? reply lists the connectors of the slot selected last and is parsed by
        /// GetConnectorNumbersOfSelectedSlot.
        /// </summary>
        private const string CONNECTOR_QUERY_ALL = "CON?";
        private const string CONNECTOR_SELECT = "CON{0}";
        private const string CONNECTOR_SELECT_ALL = "CON0";
        /// <summary>
        /// The AMP? reply is parsed into an AmplifierType, and the ASN? reply is stripped of quotes
        /// and blanks before use.
        /// </summary>
        private const string AMPLIFIERTYPE_QUERY = "AMP?";
        private const string SERIAL_NUMBER_AMPLIFIER_QUERY = "ASN?";
        /// <summary>
        /// SRT? answers an integer code that GetSampleRateOfSelectedConnector maps to Hz, and the
        /// DST? reply is cast directly to PmxDeviceStatus.
        /// </summary>
        private const string SAMPLERATE_QUERY = "SRT?";
        private const string DEVICE_STATUS_QUERY = "DST?";

        private const string CONNECTOR_NAME_QUERY = "CNM?";
        /// <summary>
        /// The name is wrapped in double quotes, so the name Force is sent as CNM"Force".
        /// </summary>
        private const string SET_CONNECTOR_NAME = "CNM\"{0}\"";
        private const string ENGINEERING_UNITNUMBER_QUERY = "ENU?";
        private const string ENGINEERING_UNITSTRING_QUERY = "ENT?";
        private const string SET_ENGINEERING_UNIT = "ENU{0}";
        private const string SET_ENGINEERING_UNIT_USERDEFINED = "ENT\"{0}\"";
        /// <summary>
        /// The arguments are the point index, the electrical value and the engineering value,
        /// formatted in the invariant culture; a frequency sensor with ElectricalP2 10 and
        /// EngineeringP2 500 is sent as CAP2,10000,500 because its electrical values are multiplied
        /// by 1000.
        /// </summary>
        private const string SET_SCALING_POINT = "CAP{0},{1},{2}";

        private const string SETUP_VOLTAGE_SENSOR = "SAD0,426";
        private const string SETUP_CURRENT_20MA_SENSOR = "SAD0,427";
        private const string SETUP_CURRENT_4TO20MA_SENSOR = "SAD0,435";
        /// <summary>
        /// The bridge setups end in a comma so the caller can append a code; the half bridge
        /// appends the integer value of its TransducerSensitivity.
        /// </summary>
        private const string SETUP_FULLBRIDGE_SENSOR = "SAD13,350,";
        private const string SETUP_HALFBRIDGE_SENSOR = "SAD13,351,";
        private const string SETUP_INDFULLBRIDGE_SENSOR = "SAD13,356";
        private const string SETUP_INDHALFBRIDGE_SENSOR = "SAD13,357";
        private const string SETUP_POTENTIOMETER_SENSOR = "SAD13,385";
        private const string SETUP_DIGFREQUENCY_SENSOR = "SAD23,520";
        private const string SETUP_INDFREQUENCY_SENSOR = "SAD24,520";
        private const string SETUP_COUNTER_SENSOR = "SAD0,525";
        private const string SETUP_PWM_SENSOR = "SAD0,527";
        private const string SETUP_SSI_SENSOR = "SAD0,580";
        /// <summary>
        /// The counter form has eleven placeholders and the SSI form seven, and string.Format
        /// throws FormatException if fewer arguments are passed than there are placeholders.
        /// </summary>
        private const string SETUP_ADDITIONAL_COUNTER_FUNCTION = "SAF{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}";
        private const string SETUP_ADDITIONAL_SSI_FUNCTION = "SAF{0},{1},{2},{3},{4},{5},{6}";

        private const string SUPPORTED_SENSORTYPES_QUERY = "SST?";
        /// <summary>
        /// SBF? and SWF? query the supported Bessel and Butterworth frequencies of the selected
        /// connector, and FBE and FBW set one of them.
        /// </summary>
        private const string SUPPORTED_BESSELFREQ_QUERY = "SBF?";
        private const string SUPPORTED_BUTTERWORTHFREQ_QUERY = "SWF?";
        private const string SET_SIGNALFILTERBESSELFREQ = "FBE{0}";
        private const string SET_SIGNALFILTERBUTTERWORTHFREQ = "FBW{0}";

        private const string SET_ZERO = "ZRO{0}";
        private const string SET_ZERO_TARGET = "ZTG{0}";
        private const string SET_AUTOCALIBRATION = "ACL{0}";
        private const string SET_SHUNT = "SHT{0}";
        private const string GET_SHUNT = "SHT?";
        private const string SET_LEDNORMAL = "LED0";
        private const string SET_LEDGREEN = "LED1";
        private const string SET_LEDYELLOW = "LED2";
        private const string SET_LEDRED = "LED3";
        private const string SET_DEVICELEDNORMAL = "DLD0";
        private const string SET_DEVICELEDGREEN = "DLD1";
        private const string SET_DEVICELEDYELLOW = "DLD2";
        private const string SET_DEVICELEDRED = "DLD3";
        private const string RESETDEVICE = "RES";
        /// <summary>
        /// The NTP server address is sent in quotes, and ReadTimeSource treats an NTP? reply of "0"
        /// or "?" as an automatic time source.
        /// </summary>
        private const string SET_TIMESOURCE = "NTP\"{0}\"";
        private const string NTPTIMESOURCE_IP_QUERY = "NTP?";
        /// <summary>
        /// ReadNtpInfo only uses the NTI? reply when it splits into exactly ten space-separated
        /// fields.
        /// </summary>
        private const string NTPTIMESOURCE_INFO_QUERY = "NTI?";

        private const string SET_DIGITAL_OUTHIGH = "DOH{0}";
        private const string SET_DIGITAL_OUTLOW = "DOL{0}";
        private const string GET_DIGITAL_OUTPUT = "DOU?";
        private const string SET_ANALOG_OUTPUT_VALUE = "AOV{0}";
        private const string SET_ANALOG_OUTPUT_TO_ZERO_VOLT = "AOZ";
        private const string SET_INPUT_SIGNAL_REFERENCE = "ISR{0},{1}";

        private const string MEASUREMENT_VALUE_QUERY = "MSV?";
        private const string SET_MEASUREMENTGROUP = "MGR{0}";
        private const string SET_SAMPLERATE_FOR_GROUP = "SRT{0},{1}";
        /// <summary>
        /// In NTP format the time channel counts from NTP_ERA_START, and the fraction is divided by
        /// 2^32, so a fraction of 2147483648 is half a second.
        /// </summary>
        private const string SET_TIMECHANNEL_TO_NTP_FORMAT = "TCF1";
        private const string SET_RECORDING_MASK = "RMK{0}";
        private const string SET_MEASURING_CHANNEL_SELECTION = "MCS";
        private const string START_CONTINUOUS_MEASUREMENT = "STA";
        private const string STOP_CONTINUOUS_MEASUREMENT = "STP";
        /// <summary>
        /// The temporary DAQ arrays hold MEASVALBUFFERSIZE (2000) values each, which bounds how
        /// many lines one read can hand to a signal.
        /// </summary>
        private const string GET_NUMBER_OF_MEASVALLINES_IN_BUFFER = "BUF?{0}";
        private const string GET_MEASVALS_FROM_BUFFER = "MVB?{0},{1}";

        private const string GET_MIN_VALUE = "PKN?";
        private const string GET_MAX_VALUE = "PKX?";
        private const string GET_PEAKTOPEAK_VALUE = "PKP?";
        /// <summary>
        /// The three reset codes match the queries above them: 1 resets the maximum (PKX?), 2 the
        /// minimum (PKN?) and 3 the peak-to-peak value (PKP?).
        /// </summary>
        private const string RESET_MAX_VALUE = "CPV1";
        private const string RESET_MIN_VALUE = "CPV2";
        private const string RESET_PEAKTOPEAK_VALUE = "CPV3";
        private const string HOLD_PEAK_VALUE = "HPV{0},{1}";
        private const string LOAD_PARAMETER_SET = "PST{0}";
        private const string GET_PARAMETER_SET_NUMBER = "PST?";

        private const string READ_BINARY_TEDS_INTO_AMPLIFIER = "TRD";
        private const string READ_BINARY_TEDS = "TED?1";
        private const string ACTIVATE_TEDS = "TEA";

        /// <summary>
        /// ERR? reads the error status, and ERT?{0} asks for the message text belonging to a code.
        /// </summary>
        private const string GET_ERROR_STATUS = "ERR?";
        private const string GET_MESSAGE_FROM_IDS_CODE = "ERT?{0}";

        #endregion
    }
}

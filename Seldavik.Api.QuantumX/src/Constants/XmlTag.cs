/*
 * Holds, as compile-time string constants, the element names, attribute names and fixed value
 * texts of the XML configuration. They are grouped by prefix and region: system, connectors,
 * channels, signals, filters, sensors, scaling, service parameters, replies and status,
 * communication, routing and spectrum. XML names are case-sensitive, so each value must match the
 * document's spelling exactly, including odd capitals. Many constants in different groups carry
 * the same text, and only the group a constant sits in tells which context it belongs to.
 */
using System;

namespace Seldavik.Api.QuantumX.Constants
{
    /// <summary>
    /// Tag-Namen aus der C5-XML-Datei
    /// </summary>
    internal class XmlTag
    {
        /// <summary>
        /// Each value is a single element name, not a path, and the SYSTEM_ prefix only groups the
        /// constants inside this class without adding anything to the text.
        /// </summary>
        internal const string SYSTEM = "System";
        internal const string SYSTEM_MODULENAME = "ModuleName";
        internal const string SYSTEM_MODULETYPE = "ModuleType";
        internal const string SYSTEM_MODULELABEL = "ModuleLabel";
        internal const string SYSTEM_EXTENSION = "Extension";
        internal const string SYSTEM_SELECTION = "Selection";
        internal const string SYSTEM_REVISION = "Revision";
        internal const string SYSTEM_SPECIALVERSION = "SpecialVersion";
        internal const string SYSTEM_SPECIALFW = "SpecialFw";
        internal const string SYSTEM_HOUSING = "Housing";
        /// <summary>
        /// Spelling of Id differs between tags: "ModuleID" here, but "SensorId", "ConnectorId" and
        /// "StatusId" further down. Each must stay exactly as written.
        /// </summary>
        internal const string SYSTEM_MODULEID = "ModuleID";

        /// <summary>
        /// Status der Synchronisation
        /// </summary>
        internal const string SYSTEM_SYNCSTATUS = "SyncStatus";
        /// <summary>
        /// These three sync status values are upper-case, unlike most other values here. A
        /// case-sensitive comparison with them only matches upper-case text.
        /// </summary>
        internal const string SYSTEM_SYNCSTATUS_SYNCMASTER = "SYNCMASTER";
        internal const string SYSTEM_SYNCSTATUS_SLAVE = "SLAVE";
        internal const string SYSTEM_SYNCSTATUS_SINGLE = "SINGLE";
        internal const string SYSTEM_PLATFORM = "Platform";
        internal const string SYSTEM_FIRMWAREVERSION = "FirmwareVersion";
        internal const string SYSTEM_HARDWAREREVISION = "HardwareRevision";
        internal const string SYSTEM_FPGAVERSION = "FPGAVersion";
        internal const string SYSTEM_HARDWAREIDENTIFICATION = "HardwareIdentification";
        internal const string SYSTEM_CTRLLOADERVERSION = "CtrlLoaderVersion";
        internal const string SYSTEM_CTRLLOADERDATE = "CtrlLoaderDate";
        internal const string SYSTEM_CTRLAPPLVERSION = "CtrlApplVersion";
        internal const string SYSTEM_CTRLAPPLDATE = "CtrlApplDate";

        /// <summary>
        /// Einstellung der Zeit-Quelle
        /// </summary>
        internal const string SYSTEM_TIMESOURCE = "TimeSource";
        /// <summary>
        /// "Auto" is also the text of SYSTEM_TIMESOURCE_TYPE_PTP_DELAYMECHANISM_AUTO. The two
        /// strings are equal, so only their context tells them apart.
        /// </summary>
        internal const string SYSTEM_TIMESOURCE_TYPE_AUTO = "Auto";
        internal const string SYSTEM_TIMESOURCE_TYPE_ETHERCAT = "EtherCAT";
        internal const string SYSTEM_TIMESOURCE_TYPE_NTP = "Ntp";
        /// <summary>
        /// These two names belong to the NTP time-source group by prefix and are distinct from the
        /// "IpAdr" name used in the communication group below.
        /// </summary>
        internal const string SYSTEM_TIMESOURCE_TYPE_NTP_IPADDRESS = "IpAddress";
        internal const string SYSTEM_TIMESOURCE_TYPE_NTP_THRESHOLDOUTOFSYNC = "ThresholdOutOfSync";
        internal const string SYSTEM_TIMESOURCE_TYPE_NTPQUALITY = "NTPQuality";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP = "Ptp";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_DELAYMECHANISM = "DelayMechanism";
        /// <summary>
        /// Three delay-mechanism value texts follow: "E2E", "Auto" and "P2P".
        /// </summary>
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_DELAYMECHANISM_E2_E = "E2E";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_DELAYMECHANISM_AUTO = "Auto";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_DELAYMECHANISM_PTP = "P2P";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_TRANSPORT = "Transport";
        /// <summary>
        /// The three transport value texts "UDPIPV6", "UDPIPV4" and "IEEE" are all upper-case.
        /// </summary>
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_TRANSPORT_UDPIPV6 = "UDPIPV6";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_TRANSPORT_UDPIPV4 = "UDPIPV4";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_TRANSPORT_IEEE = "IEEE";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_DOMAIN = "Domain";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_UDP6_SCOPE = "UDP6Scope";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTPQUALITY = "PTPQuality";
        /// <summary>
        /// Unlike every other constant, this is a slash-separated path of two names: "Values", then
        /// "PTPQuality". Since '/' is not allowed in an XML name, it can serve only as a relative
        /// path in a query, never as the name of one element. Its last step equals
        /// SYSTEM_TIMESOURCE_TYPE_PTPQUALITY.
        /// </summary>
        internal const string SYSTEM_TIMESOURCE_TYPE_PTP_VALUES_PTPQUALITY = "Values/PTPQuality";
        /// <summary>
        /// Member names and values differ in places: SYSTEM_TIMESOURCE_TYPE_PTPQUALITY_MASTEROFFSET
        /// holds "PTPMasterOffset", so search by value when matching against a document.
        /// </summary>
        internal const string SYSTEM_TIMESOURCE_TYPE_PTPQUALITY_PTPGRANDMASTERID = "PTPGrandmasterID";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTPQUALITY_PTPSYNCMODE = "PTPSyncMode";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTPQUALITY_PTPTIMESCALEFLAGS = "PTPTimeScaleFlags";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTPQUALITY_PTPUTCOFFSET = "PTPUtcOffset";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTPQUALITY_PTPUTCOFFSETUSED = "PTPUtcOffsetUsed";
        internal const string SYSTEM_TIMESOURCE_TYPE_PTPQUALITY_MASTEROFFSET = "PTPMasterOffset";

        /// <summary>
        /// Einstellung der Datenrate
        /// </summary>
        internal const string SYSTEM_DATARATEDOMAIN = "DataRateDomain";
        /// <summary>
        /// "Request" and "CurrentState" recur with the same text under SENSOR_DRIFTCOMPENSATION.
        /// </summary>
        internal const string SYSTEM_DATARATEDOMAIN_REQUEST = "Request";
        internal const string SYSTEM_DATARATEDOMAIN_CURRENTSTATE = "CurrentState";
        /// <summary>
        /// The data-rate domain values are all lower-case: "classic", "decimal" and "binary".
        /// </summary>
        internal const string SYSTEM_DATARATEDOMAIN_CLASSIC = "classic";
        internal const string SYSTEM_DATARATEDOMAIN_DECIMAL = "decimal";
        internal const string SYSTEM_DATARATEDOMAIN_BINARY = "binary";

        #region Connectors
        /// <summary>
        /// CONN_CONNECTOR and CONN_MODE have the same text as ADDCONN_CONNECTOR and ADDCONN_MODE,
        /// so either pair produces identical strings. Only "Amplifier" is unique to this group.
        /// </summary>
        internal const string CONN_AMPLIFIER = "Amplifier";
        internal const string CONN_CONNECTOR = "Connector";
        internal const string CONN_MODE = "Mode";
        #endregion

        #region Additional-Connectors
        internal const string ADDCONN_ADDITIONALCONNECTOR = "AdditionalConnector";
        internal const string ADDCONN_MODE = "Mode";
        internal const string ADDCONN_CONNECTOR = "Connector";

        /// <summary>
        /// "GasCell" and "Etalon" are also the values of SPECTRUM_GASCELL and SPECTRUM_ETALON.
        /// </summary>
        internal const string ADDCONN_GASCELL = "GasCell";
        internal const string ADDCONN_ETALON = "Etalon";

        internal const string ADDCONN_DIGITALIO = "DigitalIO";
        internal const string ADDCONN_DIGITALIO_PIN = "Pin";
        /// <summary>
        /// The two digital IO mode value texts are "DigitalIn" and "DigitalOut".
        /// </summary>
        internal const string ADDCONN_DIGITALIO_MODE_DIGITALIN = "DigitalIn";
        internal const string ADDCONN_DIGITALIO_MODE_DIGITALOUT = "DigitalOut";
        internal const string ADDCONN_DIGITALIO_INPUTTHRESHOLD = "InputThreshold";

        internal const string ADDCONN_CANBUS = "CanBus";
        /// <summary>
        /// Bitrate, sample point ratio and SJW each come as a pair of distinct tags, one with an
        /// "Active" prefix and one without: "ActiveBitrate"/"Baudrate",
        /// "ActiveSamplePointRatio"/"SamplePointRatio" and "ActiveSJW"/"SJW".
        /// </summary>
        internal const string ADDCONN_CANBUS_ACTIVEBITRATE = "ActiveBitrate";
        internal const string ADDCONN_CANBUS_BAUDRATE = "Baudrate";
        internal const string ADDCONN_CANBUS_TERMINATION = "Termination";
        internal const string ADDCONN_CANBUS_LISTENONLY = "ListenOnly";
        internal const string ADDCONN_CANBUS_ACTIVESAMPLEPOINTRATIO = "ActiveSamplePointRatio";
        internal const string ADDCONN_CANBUS_SAMPLEPOINTRATIO = "SamplePointRatio";
        internal const string ADDCONN_CANBUS_ACTIVESJW = "ActiveSJW";
        internal const string ADDCONN_CANBUS_SJW = "SJW";
        internal const string ADDCONN_CANFD = "CanFD";
        /// <summary>
        /// The error-mode names nest by prefix: ErrorMode, then Removal, then the values "OnRead"
        /// or "Delayed", with "DelayTime" under the delayed case.
        /// </summary>
        internal const string ADDCONN_CANBUS_ERRORMODE = "ErrorMode";
        internal const string ADDCONN_CANBUS_ERRORMODE_REMOVAL = "Removal";
        internal const string ADDCONN_CANBUS_ERRORMODE_REMOVAL_ONREAD = "OnRead";
        internal const string ADDCONN_CANBUS_ERRORMODE_REMOVAL_DELAYED = "Delayed";
        internal const string ADDCONN_CANBUS_ERRORMODE_REMOVAL_DELAYED_DELAYTIME = "DelayTime";
        /// <summary>
        /// "Active" under ECU has the same text as CHANNEL_ACTIVE.
        /// </summary>
        internal const string ADDCONN_CANBUS_ECU = "ECU";
        internal const string ADDCONN_CANBUS_ECU_ACTIVE = "Active";
        internal const string ADDCONN_CANBUS_ECU_DBC = "DBC";
        internal const string ADDCONN_CANBUS_ECU_SKB = "SKB";
        internal const string ADDCONN_CANBUS_ECU_FILENAME = "FileName";
        internal const string ADDCONN_CANBUS_ECU_CONTENT = "Content";

        /// <summary>
        /// "Fiber" equals SPECTRUM_FIBER.
        /// </summary>
        internal const string ADDCONN_FIBER = "Fiber";
        internal const string ADDCONN_FIBER_DETECTION_THRESHOLD = "DetectionThreshold";

        /// <summary>
        /// This member's prefix is ADDCON_ with one N, so a search for ADDCONN_ does not find it.
        /// Its value "Spectrum" equals SPECTRUM.
        /// </summary>
        internal const string ADDCON_FIBER_SPECTRUM = "Spectrum";
        #endregion

        #region Channels
        internal const string CHANNEL_ACTIVE = "Active";

        /// <summary>
        /// Three of the channel type texts end in "Channel", but "AnalogOut" does not, so these
        /// values cannot be built from one pattern. "Off" also equals FILTERTYPE_OFF and
        /// SCALING_SCALINGTYPE_OFF.
        /// </summary>
        internal const string CHANNEL_TYPE_OFF = "Off";
        internal const string CHANNEL_TYPE_ANALOGINCHANNEL = "AnalogInChannel";
        internal const string CHANNEL_TYPE_ANALOGOUTCHANNEL = "AnalogOut";
        internal const string CHANNEL_TYPE_FIBER = "FiberChannel";

        internal const string CHANNEL_NAME = "ChannelName";

        /// <summary>
        /// The zero offset names nest by prefix: ZeroOffset, then Target, Offset and Inhibit.
        /// </summary>
        internal const string CHANNEL_ZEROOFFSET = "ZeroOffset";
        internal const string CHANNEL_ZEROOFFSET_TARGET = "Target";
        internal const string CHANNEL_ZEROOFFSET_OFFSET = "Offset";
        internal const string CHANNEL_ZEROOFFSET_INHIBIT = "Inhibit";

        /// <summary>
        /// The output unit names nest by prefix: OutputUnit, then UnitId, UserText and
        /// FollowSensor.
        /// </summary>
        internal const string CHANNEL_OUTPUTUNIT = "OutputUnit";
        internal const string CHANNEL_OUTPUTUNIT_UNITID = "UnitId";
        internal const string CHANNEL_OUTPUTUNIT_USERTEXT = "UserText";
        internal const string CHANNEL_OUTPUTUNIT_FOLLOWSENSOR = "FollowSensor";

        /// <summary>
        /// "OriginOfName" is also the text of SYNCSIGNAL_ORIGINOFNAME and
        /// DIGITALSIGNAL_ORIGINOFNAME.
        /// </summary>
        internal const string CHANNEL_ORIGINOFNAME = "OriginOfName";

        internal const string CHANNEL_SPEEDMODE = "SpeedMode";

        /// <summary>
        /// "SignalReference" appears with the same text in the input, sync, analog-out, digital,
        /// async and service-parameter groups.
        /// </summary>
        internal const string CHANNEL_INPUT = "Input";
        internal const string CHANNEL_INPUT_MODULEREFERENCE = "ModuleReference";
        internal const string CHANNEL_INPUT_SIGNALREFERENCE = "SignalReference";

        /// <summary>
        /// "Identification" and the three Cal* names have the same text as SENSOR_IDENTIFICATION
        /// and its CalDate, CalPeriod and CalInitials members.
        /// </summary>
        internal const string CHANNEL_ANALOGOUT_IDENTIFICATION_CONNECTORID = "ConnectorId";
        internal const string CHANNEL_ANALOGOUT_IDENTIFICATION_CONNECTORNAME = "ConnectorName";
        internal const string CHANNEL_ANALOGOUT_IDENTIFICATION = "Identification";
        internal const string CHANNEL_ANALOGOUT_IDENTIFICATION_CALDATE = "CalDate";
        internal const string CHANNEL_ANALOGOUT_IDENTIFICATION_CALPERIOD = "CalPeriod";
        internal const string CHANNEL_ANALOGOUT_IDENTIFICATION_CALINITIALS = "CalInitials";

        // Digital IO
        internal const string CHANNEL_DIGITALIO_POLARITY = "Polarity";
        /// <summary>
        /// "Default" is also the text of SENSOR_DRIFTCOMPENSATION_DEFAULT.
        /// </summary>
        internal const string CHANNEL_DIGITALIO_DEFAULT = "Default";

        // CAN
        internal const string CHANNEL_CANBUS_CANINCHANNEL = "CanInChannel";
        /// <summary>
        /// The three CAN channel names are "CanInChannel", "CanTransmit" and "CanRawReceiver".
        /// </summary>
        internal const string CHANNEL_CANBUS_CANTRANSMIT = "CanTransmit";
        internal const string CHANNEL_CANBUS_CANRAWRECEIVER = "CanRawReceiver";

        //Fiber
        internal const string CHANNEL_FIBER_DETECTIONRANGE = "DetectionRange";
        /// <summary>
        /// The two wavelength bounds, "WavelengthLow" and "WavelengthHigh", sit under
        /// DetectionRange by prefix.
        /// </summary>
        internal const string CHANNEL_FIBER_DETECTIONRANGE_WAVELENGTHLOW = "WavelengthLow";
        internal const string CHANNEL_FIBER_DETECTIONRANGE_WAVELENGTHHIGH = "WavelengthHigh";
        #endregion

        #region SyncSignal
        internal const string SYNCSIGNAL = "SyncSignal";

        internal const string SYNCSIGNAL_SIGNALNAME = "SignalName";

        internal const string SYNCSIGNAL_ORIGINOFNAME = "OriginOfName";

        internal const string SYNCSIGNAL_OUTPUTRATE = "OutputRate";

        /// <summary>
        /// The four names grouped under "Output" (SignalReference, Description, DaqAvailable,
        /// RtAvailable) repeat with the same text in the digital and async signal groups. The
        /// analog-out group has only Description and SignalReference.
        /// </summary>
        internal const string SYNCSIGNAL_OUTPUT = "Output";
        internal const string SYNCSIGNAL_OUTPUT_SIGNALREFERENCE = "SignalReference";
        internal const string SYNCSIGNAL_OUTPUT_DESCRIPTION = "Description";
        internal const string SYNCSIGNAL_OUTPUT_DAQAVAILABLE = "DaqAvailable";
        internal const string SYNCSIGNAL_OUTPUT_RTAVAILABLE = "RtAvailable";
        #endregion

        #region AnalogOutSignal
        internal const string ANALOGOUTSIGNAL_OUTPUT = "Output";
        internal const string ANALOGOUTSIGNAL_OUTPUT_DESCRIPTION = "Description";
        internal const string ANALOGOUTSIGNAL_OUTPUT_SIGNALREFERENCE = "SignalReference";
        #endregion

        #region DigitalSignal
        /// <summary>
        /// "Signal" is also the text of SRVPARAMS_SIGNAL, XMLSTATUS_SIGNAL and
        /// XMLERRORSTATUS_SIGNAL.
        /// </summary>
        internal const string DIGITALSIGNAL = "Signal";
        internal const string DIGITALSIGNAL_SIGNALNAME = "SignalName";
        internal const string DIGITALSIGNAL_ORIGINOFNAME = "OriginOfName";
        internal const string DIGITALSIGNAL_OUTPUT = "Output";
        internal const string DIGITALSIGNAL_OUTPUT_SIGNALREFERENCE = "SignalReference";
        internal const string DIGITALSIGNAL_OUTPUT_DESCRIPTION = "Description";
        internal const string DIGITALSIGNAL_OUTPUT_DAQAVAILABLE = "DaqAvailable";
        internal const string DIGITALSIGNAL_OUTPUT_RTAVAILABLE = "RtAvailable";
        #endregion

        #region AsyncSignal

        internal const string ASYNCSIGNAL = "AsyncSignal";

        /// <summary>
        /// "MaxRepTime" and "SignalFormat" are the only async-signal names outside its Output
        /// group.
        /// </summary>
        internal const string ASYNCSIGNAL_MAXREPTIME = "MaxRepTime";

        internal const string ASYNCSIGNAL_SIGNALFORMAT = "SignalFormat";

        #region Output

        internal const string ASYNCSIGNAL_OUTPUT = "Output";
        internal const string ASYNCSIGNAL_OUTPUT_SIGNALREFERENCE = "SignalReference";
        internal const string ASYNCSIGNAL_OUTPUT_DESCRIPTION = "Description";
        internal const string ASYNCSIGNAL_OUTPUT_DAQAVAILABLE = "DaqAvailable";
        internal const string ASYNCSIGNAL_OUTPUT_RTAVAILABLE = "RtAvailable";
        #endregion

        #endregion

        #region FilterType

        internal const string FILTERTYPE = "FilterType";

        internal const string FILTERTYPE_OFF = "Off";
        internal const string FILTERTYPE_LOWPASS = "Lowpass";
        /// <summary>
        /// Lowpass and highpass use the same child texts, "FiltCharact" and "FiltFreq", which are
        /// shorter than the member names.
        /// </summary>
        internal const string FILTERTYPE_LOWPASS_FILTERCHARACT = "FiltCharact";
        internal const string FILTERTYPE_LOWPASS_FILTERFREQ = "FiltFreq";

        internal const string FILTERTYPE_HIGHPASS = "Highpass";
        internal const string FILTERTYPE_HIGHPASS_FILTERCHARACT = "FiltCharact";
        internal const string FILTERTYPE_HIGHPASS_FILTERFREQ = "FiltFreq";

        #endregion

        /// <summary>
        /// These two attribute names are lower-case, unlike the element names. "address" is also
        /// the text of SPECTRUM_ADDRESS.
        /// </summary>
        internal const string ATTRIBUTE_CHOICE = "choice";
        internal const string ATTRIBUTE_ADDRESS = "address";

        #region Sensor
        internal const string SENSOR = "Sensor";

        /// <summary>
        ///Sensortypen
        ///</summary>
        internal const string SENSOR_SENSORTYPE = "Sensortype";
        /// <summary>
        /// The element name above is "Sensortype" with a lower-case t, as "Scalingtype" is. A
        /// lookup under "SensorType" would not match.
        /// </summary>
        internal const string SENSOR_SENSORTYPE_BRIDGE = "Bridge";
        internal const string SENSOR_SENSORTYPE_INDBRIDGE = "IndBridge";
        internal const string SENSOR_SENSORTYPE_VOLTAGE = "Voltage";
        internal const string SENSOR_SENSORTYPE_CURRENT = "Current";
        internal const string SENSOR_SENSORTYPE_THERMOCOUPLE = "Thermocouple";
        internal const string SENSOR_SENSORTYPE_PT = "Pt";
        internal const string SENSOR_SENSORTYPE_POTENTIOMETER = "Potentiometer";
        internal const string SENSOR_SENSORTYPE_LVDT = "LVDT";
        internal const string SENSOR_SENSORTYPE_RESISTOR = "Resistor";
        internal const string SENSOR_SENSORTYPE_COUNTER = "Counter";
        internal const string SENSOR_SENSORTYPE_INDCOUNTER = "IndCounter";
        internal const string SENSOR_SENSORTYPE_FREQUENCY = "Frequency";
        internal const string SENSOR_SENSORTYPE_INDFREQUENCY = "IndFrequency";
        internal const string SENSOR_SENSORTYPE_SSI = "SSI";
        internal const string SENSOR_SENSORTYPE_IEPE = "IEPE";
        internal const string SENSOR_SENSORTYPE_PWM = "Pwm";
        internal const string SENSOR_SENSORTYPE_PULSEWIDTH = "PulseWidth";
        internal const string SENSOR_SENSORTYPE_PERIOD = "Period";
        /// <summary>
        /// The CAN bus sensor type text is "CanSensor".
        /// </summary>
        internal const string SENSOR_SENSORTYPE_CANBUS = "CanSensor";
        /// <summary>
        /// All five FBG type texts start with "FBG". Note that SENSOR_SENSORTYPE_FBGTHERMOCOUPLE
        /// holds "FBGTemperatureSensor".
        /// </summary>
        internal const string SENSOR_SENSORTYPE_FBGGENERIC = "FBGGeneric";
        internal const string SENSOR_SENSORTYPE_FBGSTRAINGAGE = "FBGStraingage";
        internal const string SENSOR_SENSORTYPE_FBGTHERMOCOUPLE = "FBGTemperatureSensor";
        internal const string SENSOR_SENSORTYPE_FBGWAVELENGTH = "FBGWavelength";
        internal const string SENSOR_SENSORTYPE_FBGACCELEROMETER = "FBGAccelerometer";

        /// <summary>
        /// "Type" also appears as SENSOR_FBG_WAVELENGTH_TYPE and XMLPROBLEM_MESSAGE_TYPE.
        /// </summary>
        internal const string  SENSOR_FBG_GENERIC_TYPE = "Type";
        internal const string  SENSOR_FBG_WAVELENGTHREF = "RefWavelength";
        internal const string  SENSOR_FBG_POLYNOMIALX0 = "CalibrationFactorS0";
        internal const string  SENSOR_FBG_POLYNOMIALX1 = "CalibrationFactorS1";
        internal const string  SENSOR_FBG_POLYNOMIALX2 = "CalibrationFactorS2";

        /// <summary>
        /// This is the common prefix of the three values above: "CalibrationFactorS" + "1" gives
        /// the same text as SENSOR_FBG_POLYNOMIALX1.
        /// </summary>
        internal const string SENSOR_FBG_POLYNOMIAL = "CalibrationFactorS";
        internal const string SENSOR_FBG_WAVELENGTH_TYPE = "Type";

        /// <summary>
        ///Parameter 
        ///</summary>
        internal const string SENSOR_SPECIALPARAMETERS = "SpecialParameters";

        internal const string SENSOR_DRIFTCOMPENSATION = "DriftCompensation";
        internal const string SENSOR_DRIFTCOMPENSATION_REQUEST = "Request";
        internal const string SENSOR_DRIFTCOMPENSATION_CURRENTSTATE = "CurrentState";

        /// <summary>
        /// The four drift compensation value texts are "Default", "AutoAdjust", "AutoCal" and
        /// "CalOff".
        /// </summary>
        internal const string SENSOR_DRIFTCOMPENSATION_DEFAULT = "Default";
        internal const string SENSOR_DRIFTCOMPENSATION_AUTOADJUST = "AutoAdjust";
        internal const string SENSOR_DRIFTCOMPENSATION_AUTOCAL = "AutoCal";
        internal const string SENSOR_DRIFTCOMPENSATION_CALOFF = "CalOff";

        internal const string SENSOR_DRIFTCOMPENSATION_REPETITIONTIME = "RepetitionTime";

        /// <summary>
        ///Sensordaten 
        ///</summary>
        internal const string SENSOR_IDENTIFICATION = "Identification";

        /// <summary>
        /// The identification field names include "ManuName" and "UserDefId", with a lower-case d
        /// in "Id".
        /// </summary>
        internal const string SENSOR_IDENTIFICATION_SENSORID = "SensorId";
        internal const string SENSOR_IDENTIFICATION_SENSORNAME = "SensorName";
        internal const string SENSOR_IDENTIFICATION_MANUNAME = "ManuName";
        internal const string SENSOR_IDENTIFICATION_SERIALNUMBER = "SerialNumber";
        internal const string SENSOR_IDENTIFICATION_TYPENAME = "TypeName";
        internal const string SENSOR_IDENTIFICATION_CALDATE = "CalDate";
        internal const string SENSOR_IDENTIFICATION_CALPERIOD = "CalPeriod";
        internal const string SENSOR_IDENTIFICATION_CALINITIALS = "CalInitials";
        internal const string SENSOR_IDENTIFICATION_LOCATION = "Location";
        internal const string SENSOR_IDENTIFICATION_USERDEFID = "UserDefId";

        internal const string SENSOR_MAXELECTRICAL = "MaxElectrical";
        /// <summary>
        /// The value here is "Supply", without the "Voltage" that appears in the member name.
        /// </summary>
        internal const string SENSOR_SUPPLYVOLTAGE = "Supply";
 
        internal const string SENSOR_PHYSUNIT = "PhysUnit";
        /// <summary>
        /// "PhysUnit" and "PhysUnitUsr" are two distinct tags.
        /// </summary>
        internal const string SENSOR_PHYSUNITUSR = "PhysUnitUsr";
        internal const string SENSOR_THERMOCOUPLE_THERMOCOUPLETYPE = "ThermocoupleType";
        /// <summary>
        /// "Resistance" also equals SENSOR_POTENTIOMETER_RESISTANCE.
        /// </summary>
        internal const string SENSOR_THERMOCOUPLE_RESISTANCE = "Resistance";
 
        internal const string SENSOR_BRIDGE_EXCITEAMPL = "ExciteAmpl";
        internal const string SENSOR_BRIDGE_EXCITEFREQ = "ExciteFreq";
        internal const string SENSOR_BRIDGE_BRIDGETYPE = "BridgeType";
        internal const string SENSOR_BRIDGE_WIRING = "Wiring";
        internal const string SENSOR_BRIDGE_IMPEDANCE = "Impedance";
        /// <summary>
        /// The member name is spelled PTTPYPE, while the value is "PtType".
        /// </summary>
        internal const string SENSOR_PT_PTTPYPE = "PtType";
        /// <summary>
        /// "Wiring" is shared by the bridge, Pt, potentiometer and resistance groups.
        /// </summary>
        internal const string SENSOR_PT_WIRING = "Wiring";

        internal const string SENSOR_POTENTIOMETER_RESISTANCE = "Resistance";
        internal const string SENSOR_POTENTIOMETER_WIRING = "Wiring";

        internal const string SENSOR_RESISTANCE_WIRING = "Wiring";

        /// <summary>
        /// The SSI names all begin with "Ssi".
        /// </summary>
        internal const string SENSOR_SSI_CLOCKFREQUENCY = "SsiClockFreq";
        internal const string SENSOR_SSI_RESOLUTION = "SsiResolution";
        internal const string SENSOR_SSI_CODINGTYPE = "SsiCoding";

        /// <summary>
        /// Value texts abbreviate "Enable" as "Enbl", for example "IndexEnbl" and
        /// "InterpolationEnbl".
        /// </summary>
        internal const string SENSOR_COUNTER_INDEXENBL = "IndexEnbl";
        internal const string SENSOR_COUNTER_INDEXDIVISOR = "IndexDivisor";
        /// <summary>
        /// "S2Enbl" and "F4Enbl" recur with the same text in the frequency group.
        /// </summary>
        internal const string SENSOR_COUNTER_S2_ENABLED = "S2Enbl";
        internal const string SENSOR_COUNTER_F4_ENABLED = "F4Enbl";
        internal const string SENSOR_COUNTER_PULSESPERROUND = "PulsesPerRound";
        internal const string SENSOR_COUNTER_INDEXSHIFT = "IndexShift";
        internal const string SENSOR_COUNTER_INTERPOLATIONENBL = "InterpolationEnbl";

        /// <summary>
        /// "GlitchFilter", "Polarity" and "Termination" repeat unchanged for counter, frequency and
        /// PWM. "Polarity" also equals CHANNEL_DIGITALIO_POLARITY, and "Termination" equals
        /// ADDCONN_CANBUS_TERMINATION.
        /// </summary>
        internal const string SENSOR_COUNTER_SPECIAL_GLITCHFILTER = "GlitchFilter";
        internal const string SENSOR_COUNTER_SPECIAL_POLARITY = "Polarity";
        internal const string SENSOR_COUNTER_SPECIAL_TERMINATION = "Termination";

        internal const string SENSOR_FREQUENCY_S2_ENABLED = "S2Enbl";
        internal const string SENSOR_FREQUENCY_F4_ENABLED = "F4Enbl";

        internal const string SENSOR_FREQUENCY_SPECIAL_GLITCHFILTER = "GlitchFilter";
        internal const string SENSOR_FREQUENCY_SPECIAL_POLARITY = "Polarity";
        internal const string SENSOR_FREQUENCY_SPECIAL_TERMINATION = "Termination";

        internal const string SENSOR_PWM_SPECIAL_GLITCHFILTER = "GlitchFilter";
        internal const string SENSOR_PWM_SPECIAL_POLARITY = "Polarity";
        internal const string SENSOR_PWM_SPECIAL_TERMINATION = "Termination";

        /// <summary>
        /// Can-Bus Sensor
        /// </summary>
        internal const string SENSOR_CANBUS_IDENTIFIER = "Identifier";                 
        internal const string SENSOR_CANBUS_EXTENDEDFRAME = "ExtendedFrame";             
        internal const string SENSOR_CANBUS_BITSEQUENCE = "BitSequence";                  
        internal const string SENSOR_CANBUS_RAWVALUEFORMAT = "RawValueFormat";              
        internal const string SENSOR_CANBUS_SIGNALTYPE = "SignalType";                   
        internal const string SENSOR_CANBUS_STARTBIT = "StartBit";                    
        internal const string SENSOR_CANBUS_SIGNALLENGTH = "SignalLength";                 
        internal const string SENSOR_CANBUS_SCALINGFACTOR = "ScalingFactor";                
        internal const string SENSOR_CANBUS_SCALINGOFFSET = "ScalingOffset";                
        /// <summary>
        /// "Min" and "Max" also equal SPECTRUM_MIN and SPECTRUM_MAX.
        /// </summary>
        internal const string SENSOR_CANBUS_MIN = "Min";                         
        internal const string SENSOR_CANBUS_MAX = "Max";
        internal const string SENSOR_CANBUS_MODEVALUEFORMAT = "ModeValueFormat";               
        internal const string SENSOR_CANBUS_MODEBITSEQUENCE = "ModeBitSequence";                
        internal const string SENSOR_CANBUS_MODEVALUE = "ModeValue";                       
        /// <summary>
        /// This value is "ModeStartbit" with a lower-case b, while SENSOR_CANBUS_STARTBIT is
        /// "StartBit".
        /// </summary>
        internal const string SENSOR_CANBUS_MODESTARTBIT = "ModeStartbit";                   
        internal const string SENSOR_CANBUS_MODELENGTH = "ModeLength";                    
        /// <summary>
        /// Teds
        /// </summary>
        internal const string SENSOR_TEDS_OPTIONS = "TedsOptions";
        /// <summary>
        /// The TEDS option names are "UseTeds" and "BinData".
        /// </summary>
        internal const string SENSOR_TEDS_OPTIONS_USETEDS = "UseTeds";
        internal const string SENSOR_TEDS_OPTIONS_BINDATA = "BinData";

        #endregion
        #region Scaling

        internal const string SCALING = "Scaling";

        internal const string SCALING_SCALINGTYPE = "Scalingtype";
        /// <summary>
        /// Seven scaling type texts follow; "Off" is the same text as the channel and filter "Off".
        /// </summary>
        internal const string SCALING_SCALINGTYPE_OFF = "Off";
        internal const string SCALING_SCALINGTYPE_INTERNAL = "Internal";
        internal const string SCALING_SCALINGTYPE_ZEROSPAN = "ZeroSpan";
        internal const string SCALING_SCALINGTYPE_POLYNOM = "Polynom";
        internal const string SCALING_SCALINGTYPE_LINTABLE = "LinTable";
        internal const string SCALING_SCALINGTYPE_STRAINGAGE = "Straingage";
        internal const string SCALING_SCALINGTYPE_GAIN = "Gain";

        /// <summary>
        /// The zero-span names are "ElecZero", "ElecSpan" and "PhysSpan".
        /// </summary>
        internal const string SCALING_ZEROSPAN_ELECZERO = "ElecZero";
        internal const string SCALING_ZEROSPAN_ELECSPAN = "ElecSpan";
        internal const string SCALING_ZEROSPAN_PHYSSPAN = "PhysSpan";

        /// <summary>
        /// "kFactor" begins lower-case and "Bridgefactor" has a lower-case f.
        /// </summary>
        internal const string SCALING_GAGEFACTOR_KFACTOR = "kFactor";
        internal const string SCALING_GAGEFACTOR_BRIDGEFACTOR = "Bridgefactor";

        /// <summary>
        /// "Count" is the same text here, for the polynomial, for a segment and for its
        /// coefficients, so every such constant yields "Count".
        /// </summary>
        internal const string SCALING_TABLE_COUNT = "Count";
        internal const string SCALING_TABLE_POINT = "Point";
        internal const string SCALING_TABLE_POINT_X = "X";
        internal const string SCALING_TABLE_POINT_Y = "Y";

        internal const string SCALING_POLYNOMIAL_COUNT = "Count";
        internal const string SCALING_POLYNOMIAL_SEGMENT = "Segment";
        internal const string SCALING_POLYNOMIAL_SEGMENT_COUNT = "Count";
        internal const string SCALING_POLYNOMIAL_SEGMENT_START = "Start";
        internal const string SCALING_POLYNOMIAL_SEGMENT_COEFF = "Coeff";
        internal const string SCALING_POLYNOMIAL_SEGMENT_COEFF_COUNT = "Count";
        internal const string SCALING_POLYNOMIAL_SEGMENT_COEFF_FACTOR = "Factor";

        /// <summary>
        /// These two values are the single lower-case letters "m" and "b".
        /// </summary>
        internal const string SCALING_GAIN_M = "m";
        internal const string SCALING_GAIN_B = "b";
        #endregion
        #region SrvParams
        internal const string SRVPARAMS = "SrvParams";
        internal const string SRVPARAMS_SIGNAL = "Signal";
        internal const string SRVPARAMS_SIGNAL_SIGNALREFERENCE = "SignalReference";
        #endregion

        #region XmlProblem
        /// <summary>
        /// für die MessageReply
        /// </summary>
        internal const string XMLPROBLEM_REPLY = "Reply";
        /// <summary>
        /// The message type values "warning" and "error" are lower-case. "Value" also equals
        /// XMLSTATUS_VALUE.
        /// </summary>
        internal const string XMLPROBLEM_MESSAGE = "Message";
        internal const string XMLPROBLEM_MESSAGE_TYPE = "Type";
        internal const string XMLPROBLEM_MESSAGE_TYPE_CONTENT_WARNING = "warning";
        internal const string XMLPROBLEM_MESSAGE_TYPE_CONTENT_ERROR = "error";
        internal const string XMLPROBLEM_MESSAGE_ID = "Id";
        internal const string XMLPROBLEM_MESSAGE_TEXT = "Text";
        internal const string XMLPROBLEM_MESSAGE_VALUE = "Value";
        internal const string XMLPROBLEM_MESSAGE_CONTEXT = "Context";

        /// <summary>
        /// Control
        /// </summary>
        internal const string XMLCONTROL_CONTROLPARAMS = "ControlParams";
        internal const string XMLCONTROL_PAR = "Par";

        /// <summary>
        /// Control GetValues
        /// </summary>
        internal const string XMLCONTROL_GETVALUES = "GETVALUES";
        /// <summary>
        /// Unlike the names around them, these hold the digit strings "4" and "15". They are text,
        /// so any numeric use needs parsing.
        /// </summary>
        internal const string XMLCONTROL_GETNTPQUALITY = "4";
        internal const string XMLCONTROL_GETPTPQUALITY = "15";

        /// <summary>
        /// Control Fiber
        /// </summary>
        internal const string XMLCONTROL_GETFIBERSPECTRUM = "GETFIBERSPECTRUM";
        /// <summary>
        /// The two fiber control command texts are upper-case, like "GETVALUES".
        /// </summary>
        internal const string XMLCONTROL_AUTODETECTFIBERBANDS = "AUTODETECTFIBERBANDS";

        /// <summary>
        /// für StatusQuery
        /// </summary>
        internal const string XMLSTATUS_STATUS = "Status";
        /// <summary>
        /// The status names include "Connector", "Channel" and "Signal", which repeat unchanged in
        /// the error status group.
        /// </summary>
        internal const string XMLSTATUS_STATUSID = "StatusId";
        internal const string XMLSTATUS_INFO = "Info";
        internal const string XMLSTATUS_VALUE = "Value";
        internal const string XMLSTATUS_CONNECTOR = "Connector";
        internal const string XMLSTATUS_CHANNEL = "Channel";
        internal const string XMLSTATUS_SIGNAL = "Signal";

        /// <summary>
        /// für StatusErrorQuery
        /// </summary>
        internal const string XMLERRORSTATUS_ERROR = "Error";
        /// <summary>
        /// The error status names are "ErrLevel", "ErrCode" and "Text".
        /// </summary>
        internal const string XMLERRORSTATUS_LEVEL = "ErrLevel";
	    internal const string XMLERRORSTATUS_CODE = "ErrCode";
	    internal const string XMLERRORSTATUS_TEXT = "Text";
        internal const string XMLERRORSTATUS_CONNECTOR = "Connector";
        internal const string XMLERRORSTATUS_CHANNEL = "Channel";
        internal const string XMLERRORSTATUS_SIGNAL = "Signal";

        #endregion
        #region Communication
        /// <summary>
        /// Members from here on are declared public, but the class is internal. Public on a member
        /// of an internal type does not widen its access beyond the assembly.
        /// </summary>
        public const string COMMUNICATION = "Communication";
        /// <summary>
        /// "ModuleName" equals SYSTEM_MODULENAME.
        /// </summary>
        public const string MODULENAME = "ModuleName";

        public const string NETWORK = "Network";
        /// <summary>
        /// "eth" is the common prefix of the three names below: "eth" + "0" gives the same text as
        /// ETH0.
        /// </summary>
        public const string ETH = "eth";

        public const string ETH0 = "eth0";
        public const string ETH1 = "eth1";
        public const string ETH2 = "eth2";

        public const string CONFIG = "Config";
        public const string IPADR = "IpAdr";
        public const string SUBMASK = "SubMask";
        public const string GATEWAY = "GateWay";
        /// <summary>
        /// "Ntp" equals SYSTEM_TIMESOURCE_TYPE_NTP.
        /// </summary>
        public const string NTP = "Ntp";
        public const string TCPPORT = "TcpPort";
        #endregion

        #region RoutingInformation
        /// <summary>
        /// The routing names are "Supported" and "Enabled".
        /// </summary>
        public const string ROUTING = "Routing";
        public const string ROUTING_SUPPORTED = "Supported";
        public const string ROUTING_ENABLED = "Enabled";
        #endregion

        #region Spectrum
        public const string SPECTRUM = "Spectrum";
        public const string SPECTRUM_FIBER = "Fiber";
        public const string SPECTRUM_ETALON = "Etalon";
        public const string SPECTRUM_GASCELL = "GasCell";

        /// <summary>
        /// "Start", "Delta" and "Amplitude" are the spectrum data names.
        /// </summary>
        public const string SPECTRUM_START = "Start";
        public const string SPECTRUM_DELTA = "Delta";
        public const string SPECTRUM_AMPLITUDE = "Amplitude";

        /// <summary>
        /// "MinBandWidth" has a capital W, while SPECTRUM_BANDWIDTH is "Bandwidth" with a
        /// lower-case w.
        /// </summary>
        public const string FIBER_MIN_BANDWIDTH = "MinBandWidth";
        public const string FIBER_MIN_BANDGAP = "MinBandGap";

        public const string SPECTRUM_THRESHOLD = "Threshold";
        public const string SPECTRUM_BANDWIDTH = "Bandwidth";

        /// <summary>
        /// "AutoDetection", "Reference", "Min" and "Max" follow; "Min" and "Max" have the same text
        /// as the CAN bus sensor limits.
        /// </summary>
        public const string SPECTRUM_AUTODETECTION = "AutoDetection";
        public const string SPECTRUM_REFERENCE = "Reference";
        public const string SPECTRUM_MIN = "Min";
        public const string SPECTRUM_MAX = "Max";

        /// <summary>
        /// "Connector" is shared with the connector, status and error status groups. "address" is
        /// the lower-case attribute text also held by ATTRIBUTE_ADDRESS.
        /// </summary>
        public const string SPECTRUM_CONNECTOR = "Connector";
        public const string SPECTRUM_BAND = "Band";
        public const string SPECTRUM_ADDRESS = "address";
        #endregion
    }
}

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// QuantumX errors
    /// <remarks>
    /// Currently 3 ids per line are used (versioning)
    /// </remarks>
    /// </summary>
    public enum FrameworkError
    {
        /// <summary>
        /// [Warning]
        /// No success
        /// </summary>
        ERR_NO_SUCCESS = -1,
        /// <summary>
        /// [Success]
        /// Used as Flag
        /// </summary>
        ERR_SUCCESS = 0, // Used as Flag

        /// <summary>
        /// [Error]
        /// Not supported
        /// </summary>
        ERR_NOT_SUPPORTED = -110, // Wrapper defined return value for non-existing functions

        /// <summary>
        /// [Warning]
        /// Unspecified
        /// </summary>
        WARN_UNSPECIFIED = 1000,
        /// <summary>
        /// Value changed
        /// </summary>
        WARN_VALUE_CHANGED = 9,
        /// <summary>
        /// [HAL]
        /// activate profinet interface - per default
        /// </summary>
        INTERNAL_ACTIVATE_PROFINET = 1,
        /// <summary>
        /// [HAL]
        /// activate profinet interface - done
        /// </summary>
        INTERNAL_ACTIVATE_PROFINET_DONE = 2,

        // Fieldbus
        #region FIELDBUS
        /// <summary>
        /// [Error]
        /// driver
        /// </summary>
        ERR_FIELDBUS_INIT_DRIVER = -1000,
        /// <summary>
        /// [Error] 
        /// core driver
        /// </summary>
        ERR_FIELDBUS_ACCESS_OD = -1001,
        /// <summary>
        /// [Error]
        /// subscriber
        /// </summary>
        ERR_FIELDBUS_READ_ODXML = -1002,

        /// <summary>
        /// [Error]
        /// start acquisition
        /// </summary>
        ERR_FIELDBUS_START_OD = -1005,      // Could not start acquisition
        /// <summary>
        /// [Error]
        /// stop acquisition
        /// </summary>
        ERR_FIELDBUS_STOP_OD = -1006,       // Could not stop acquisition

        /// <summary>
        /// [Error] fieldbus (generic error to be assigned by driver / clients) 
        /// </summary>
        ERR_FIELDBUS = -1010,	            // General fieldbus error to be assigned from device driver

        /// <summary>
        /// [Error]
        /// state change tsd could not be send
        /// </summary>
        ERR_FIELDBUS_STATECHANGE = -1106,   // state change tsd could not be send

        /// <summary>
        /// [Error]
        /// invalid value
        /// </summary>
        ERR_FIELDBUS_INVALIDTIME = -1107,   // invalid value

        /// <summary>
        /// [Warning]
        /// index unavailable
        /// </summary>
        ERR_FIELDBUS_UNAVAILABLPAR = -1109, // index unavailable
        #endregion

        // General
        /// <summary>
        /// [Error]
        /// invalid revision string
        /// </summary>
        ERR_INVALID_REVISION_STRING = -9000,    // invalid revision string
        /// <summary>
        /// [Error]
        /// module type string empty
        /// </summary>
        ERR_MODULETYPE_STRING_EMPTY = -9001,    // module type string empty
        /// <summary>
        /// [Error]
        /// module label string empty
        /// </summary>
        ERR_MODULELABEL_STRING_EMPTY = -9002,   // module label string empty
        /// <summary>
        /// [Error]
        /// invalid mac address string
        /// </summary>
        ERR_INVALID_MAC_ADDRESS_STRING = -9003, // invalid mac address string

        /// <summary>
        ///  [Error]
        /// scaling not supported
        /// </summary>
        ERR_SCALING_NOT_SUPPORTED = -100101,    // Scaling not supported (Wrapper)

        /// <summary>
        /// [Warning]
        /// scaling changed
        /// </summary>
        WARN_SCALING_CHANGED_TO_STANDARD_FOR_SENSORTYPE = 100102,
        /// <summary>
        /// [Error]
        /// scaling not supported by sensortype
        /// </summary>
        ERR_SCALING_NOT_SUPPORTED_BY_SENSORTYPE = -100103,
        /// <summary>
        /// [Error]
        /// invalid scaling type
        /// </summary>
        ERR_SCALING_INVALID_TYPE = -100104,       // invalid scaling type
        /// <summary>
        /// [Error]
        /// strain gage scaling not supported
        /// </summary>
        ERR_SCALING_STRAINGAGE_NOT_SUPPORTED = -100105,   // strain gage scaling not supported
        /// <summary>
        /// No summary, so documentation tools show nothing for this member; the negative sign alone
        /// marks it as an error, as in the rest of the enum.
        /// </summary>
        ERR_RESTORING_FACTORY_SCALING = -100106,         // restoring factory scaling
        /// <summary>
        /// The scaling block runs from -100101 to -100110. New scaling codes fit between -100106
        /// and -100110 without touching existing values, which the devices report as plain
        /// integers.
        /// </summary>
        ERR_SCALING_DIV_BY_ZERO = -100110,       // scaling split by zero

        /// <summary>
        /// [Error]
        /// filter type not supported
        /// </summary>
        ERR_FILTERTYPE_NOT_SUPPORTED = -100201,   // Filter type not supported
        /// <summary>
        /// [Error]
        /// filter characteristic not supported
        /// </summary>
        ERR_FILTERCHARACT_NOT_SUPPORTED = -100202,   // Filter characteristic not supported
        /// <summary>
        /// [Error]
        /// filter frequency not supported
        /// </summary>
        ERR_FILTERFREQ_NOT_SUPPORTED = -100203,   // Filter freq. not supported
        /// <summary>
        /// [Error]
        /// FIR filter not supported by simultaneous input
        /// </summary>
        ERR_FIR_FILTER_NOT_SUPPORTED_BY_2ND_SIGNAL = -100204,   // FIR filter not supported by simultaneous input
        /// <summary>
        /// [Warning]
        /// </summary>
        /// <summary>
        /// FIR filter not supported by simultaneous input
        /// </summary>
        WARN_FIR_FILTER_NOT_SUPPORTED_BY_2ND_SIGNAL = 100204,   // FIR filter not supported by simultaneous input
        /// <summary>
        /// [Error]
        /// FIR filter not supported by classic amplifier
        /// </summary>
        ERR_FIR_FILTER_NOT_SUPPORTED_BY_CLASSIC = -100205,    // FIR filter not supported by classic amplifier
        /// <summary>
        /// [Warning]
        /// FIR filter not supported by module
        /// </summary>
        WARN_FIR_FILTER_NOT_SUPPORTED_BY_CLASSIC = 100205,    // FIR filter not supported by classic amplifier
        /// <summary>
        /// [Error]
        /// FIR filter not supported by module
        /// </summary>
        ERR_FIR_FILTER_NOT_SUPPORTED_BY_MODULE = -100206,    // FIR filter not supported by module
        /// <summary>
        /// [Warning]
        /// FIR filter not supported by module
        /// </summary>
        WARN_FIR_FILTER_NOT_SUPPORTED_BY_MODULE = 100206,    // FIR filter not supported by module
        /// <summary>
        /// [Error]
        /// FIR filter not supported by sensor type or measurement range
        /// </summary>
        ERR_FIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = -100207,    // FIR filter not supported by sensortype or measurerange
        /// <summary>
        /// [Warning]
        /// FIR filter not supported by sensor type or measurement range
        /// </summary>
        WARN_FIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = 100207,// FIR filter not supported by sensortype or measurerange
        /// <summary>
        /// [Error]
        /// IIR filter not supported by module
        /// </summary>
        ERR_IIR_FILTER_NOT_SUPPORTED_BY_MODULE = -100208,    // IIR filter not supported by module
        /// <summary>
        /// [Warning]
        /// IIR filter not supported by module
        /// </summary>
        WARN_IIR_FILTER_NOT_SUPPORTED_BY_MODULE = 100208,    // IIR filter not supported by module
        /// <summary>
        /// [Error]
        /// IIR filter not supported by sensortype or measurerange
        /// </summary>
        ERR_IIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = -100209,    // IIR filter not supported by sensortype or measurerange
        /// <summary>
        /// [Warning]
        /// IIR filter not supported by sensor type or measurement range
        /// </summary>
        WARN_IIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = 100209,// IIR filter not supported by sensortype or measurerange
        /// <summary>
        /// [Warning]
        /// Filter characteristic changed to Bessel 
        /// </summary>
        WARN_FILTERCHAR_CHANGED_TO_IIR_BESSEL_FIR_NO_HIGHSPEED = 100210,    // Filter characteristic changed to Bessel 
        /// <summary>
        /// [Warning]
        /// Filter characteristic changed to Butterworth 
        /// </summary>
        WARN_FILTERCHAR_CHANGED_TO_IIR_BUTTERWORTH_FIR_NO_HIGHSPEED = 100211,    // Filter characteristic changed to Butterworth
        /// <summary>
        /// [Error]
        /// FIR filter not supported in highspeed mode
        /// </summary>
        ERR_FIR_FILTER_NOT_SUPPORTED_BY_HIGHSPEED = -100212,    // FIR filters are not supported in highspeed mode
        /// <summary>
        /// [Warning]
        /// FIR filter not supported in highspeed mode
        /// </summary>
        WARN_FIR_FILTER_NOT_SUPPORTED_BY_HIGHSPEED = 100212,    // FIR filters are not supported in highspeed mode
        /// <summary>
        /// [Warning]
        /// Filter not supported, FIR filter disabled in highspeed mode
        /// </summary>
        WARN_FILTER_SWITCHED_OFF_FIR_NO_HIGHSPEED = 100213,    // Filter not supported, FIR filters are not supported in highspeed mode
        /// <summary>
        /// [Warning]
        /// Filter not supported, switched off
        /// </summary>
        WARN_FILTER_CHARACT_NOT_SUPPORTED_CHANGED_TO_OFF = 100214,    // Filter not supported by module, switched off
        /// <summary>
        /// [Warning]
        /// Filter not supported, switched off
        /// </summary>
        WARN_FILTER_CHARACT_NOT_SUPPORTED_BY_2ND_SIGNAL_CHANGED_TO_OFF = 100215,    // Filter not supported by simultaneous input, switched off
        /// <summary>
        /// [Warning]
        /// Filter not supported, switched off
        /// </summary>
        WARN_FILTER_CHARACT_NOT_SUPPORTED_BY_HIGHSPEED_CHANGED_TO_OFF = 100216,    // Filter not in highspeed mode supported, switched off
        /// <summary>
        /// [Warning]
        /// FIR filter not supported, switched off
        /// </summary>
        WARN_FIR_FILTER_NOT_SUPPORTED_BY_CLASSIC_CHANGED_TO_OFF = 100217,    // FIR filter not supported by classic amplifier, switched off
        /// <summary>
        /// [Warning]
        /// Filter not supported switched to IIR Bessel
        /// </summary>
        WARN_FILTER_OFF_NOT_SUPPORTED_CHANGED_TO_MAX_IIR_BESSEL = 100218,    // Filter not supported, switched to IIR Bessel
        /// <summary>
        /// [Warning]
        /// Filter not supported switched to IIR Butterworth
        /// </summary>
        WARN_FILTER_OFF_NOT_SUPPORTED_CHANGED_TO_MAX_IIR_BUTTERWORTH = 100219,    // Filter not supported, switched to IIR Butterworth
        /// <summary>
        /// [Warning]
        /// Filter not supported, switched to FIR Linear phase
        /// </summary>
        WARN_FILTER_OFF_NOT_SUPPORTED_CHANGED_TO_MAX_FIR_LINEARPHASE = 100220,    // Filter not supported, switched to FIR Linear phase
        /// <summary>
        /// [Warning]
        /// Filter not supported, switched to FIR Butterworth
        /// </summary>
        WARN_FILTER_OFF_NOT_SUPPORTED_CHANGED_TO_MAX_FIR_BUTTERWORTH = 100221,    // Filter not supported, switched to FIR Butterworth

        /// <summary>
        /// [Error]
        /// connection mode not supported
        /// </summary>
        ERR_CONNMODE_NOT_SUPPORTED = -100450,   // connection mode not supported

        /// <summary>
        /// [Error]
        /// sensor type not supported at selected connector
        /// </summary>
        ERR_SENSORTYPE_NOT_SUPPORTED = -100506,   // sensor type not supported at selected connector
        /// <summary>
        /// [Error]
        /// output rate not supported
        /// </summary>
        ERR_OUTPUTRATE_VS_FILTER_NOT_SUPPORTED = -100510,   // output rate not supported by filter
        /// <summary>
        /// [Error]
        /// output rate not supported
        /// </summary>
        ERR_OUTPUTRATE_NOT_SUPPORTED = -100511,   // output rate not supported

        /// <summary>
        /// [Error]
        /// physical unit not native
        /// </summary>
        ERR_PHYSICAL_UNIT_NOT_NATIVE = -100520,   // physical unit not native
        /// <summary>
        /// [Warning]
        /// physical unit not native (not known yet)
        /// </summary>
        WARN_PHYSICAL_UNIT_NOT_NATIVE = 100520,   // physical unit not native (not known yet)
        /// <summary>
        /// [Warning]
        /// physical unit changed
        /// </summary>
        WARN_PHYSICAL_UNIT_CHANGED_TO_NATIVE = 100521,   // physical unit changed

        /// <summary>
        /// [Error]
        /// voltage range not supported
        /// </summary>
        ERR_VOLTAGERANGE_NOT_SUPP = -100700,     // Voltage range not supported
        /// <summary>
        /// [Error]
        /// current range not supported
        /// </summary>
        ERR_CURRENTRANGE_NOT_SUPP = -100710,     // Current range not supported

        /// <summary>
        /// [Error]
        /// wiring not supported
        /// </summary>
        ERR_WIRING_NOT_SUPPORTED = -100802,     // Wiring 3,5,6 not supported
        /// <summary>
        /// [Error]
        /// wiring not supported - check hardware revision
        /// </summary>
        ERR_WIRING_NOT_SUPPORTED_CHECK_HW_REVISION = -100803,     // Wiring 3,5,6 not supported HW-REV1
        /// <summary>
        /// [Error]
        /// excitation frequency not supported
        /// </summary>
        ERR_EXCITFREQ_NOT_SUPPORTED = -100804,     // Excitation frequency not supported
        /// <summary>
        /// [Error]
        /// excitation amplitude not supported
        /// </summary>
        ERR_EXCITAMPL_NOT_SUPPORTED = -100806,     // Excitation amplitude not supported

        /// <summary>
        /// This code sits between the excitation codes (-100806) and the PT resistance code
        /// (-100850). Its value, not its position, is what a device result is matched against, so
        /// moving the line changes nothing at run time.
        /// </summary>
        ERR_IMPEDANCE_NOT_SUPPORTED = -100807,     // Impedance not supported

        /// <summary>
        /// [Error]
        /// pt element resistance not supported
        /// </summary>
        ERR_PT_RESISTANCE_NOT_SUPPORTED = -100850,   // Impedance / Resistance for PT elements not supported
        /// <summary>
        /// [Error]
        /// tc type not supported
        /// </summary>
        ERR_TC_TYPE_NOT_SUPPORTED = -100860,     // TC type not supported

        /// <summary>
        /// [Error]
        /// resistor not supported
        /// </summary>
        ERR_RESISTOR_NOT_SUPPORTED = -100904,     // Resistor not supported

        /// <summary>
        /// [Error]
        /// ssi coding not supported
        /// </summary>
        ERR_SSI_CODING_NOT_SUPPORTED = -101002,        //SSI coding not supported

        /// <summary>
        /// [Error]
        /// pressure range not supported
        /// </summary>
        ERR_PRESSURE_RANGE_NOT_SUPPORTED = -101010,   // Pressure range not supported
        /// <summary>
        /// [Error]
        /// pressure max available
        /// </summary>
        ERR_PRESSURE_MAX_AVAILABLE = -101011,   // Only 50bar available
        /// <summary>
        /// [Error]
        /// no relative pressure sensors available
        /// </summary>
        ERR_PRESSURE_TYPE_ONLY_ABSOLUTE_SUPPORTED = -101012,   // Only are absolute pressure sensors available
        /// <summary>
        /// The pressure codes form a run from -101010 to -101016.
        /// WARN_REQUESTED_MAX_COUNTER_EXCEEDS_POSSIBLE below uses +101010, the same magnitude as
        /// ERR_PRESSURE_RANGE_NOT_SUPPORTED, but reports something unrelated. Do not derive a
        /// warning from an error by flipping the sign without checking the name.
        /// </summary>
        ERR_PRESSURE_TYPE_ONLY_RELATIVE_SUPPORTED = -101013,   // Only are relative pressure sensors available
        /// <summary>
        /// Keep the pressure codes unique. An enum allows two names with one value, but then
        /// ToString and Enum.GetName return only one of them for a device result.
        /// </summary>
        ERR_PRESSURE_TYPE_NOT_SUPPORTED = -101014,   // Pressure type not supported
        /// <summary>
        /// Part of the -101010 to -101016 pressure run. The next free slot in the run is -101017.
        /// </summary>
        ERR_PRESSURE_SENSOR_NOT_AVAILABLE = -101015,   // Pressure sensor not available
        /// <summary>
        /// Last code of the pressure run. Frequency range starts the next block at -101020.
        /// </summary>
        ERR_PRESSURE_MIN_AVAILABLE = -101016,   // Only 250 bar min available

        /// <summary>
        /// Frequency range is a single error with no warning twin.
        /// </summary>
        ERR_FREQUENCYRANGE_NOT_SUPPORTED = -101020,       // Frequency range not supported
        /// <summary>
        /// The positive sign makes this a warning. The value sits among the pressure errors only by
        /// magnitude, and it does not mirror -101010.
        /// </summary>
        WARN_REQUESTED_MAX_COUNTER_EXCEEDS_POSSIBLE = 101010,   // requested max. counter value for analog out greater than counter range of active physical unit

        /// <summary>
        /// [Error]
        /// sensor supply not supported
        /// </summary>
        ERR_SENSORSUPPLY_NOT_SUPPORTED = -101100,     // sensor supply not supported
        /// <summary>
        /// [Error]
        /// cannot switch of sensor supply
        /// </summary>
        ERR_SET_SENSOR_SUPPLY_NOT_ALLOWED_IF_USED_BY_PARAMETER_SET = -101102,     // can't switch of sensor supply (don't know why) 

        /// <summary>
        /// [Error]
        /// setzero disabled
        /// </summary>
        ERR_SETZERO_INHIBITED = -101110,     // setzero disabled
        /// <summary>
        /// [Error]
        /// setzero not supported
        /// </summary>
        ERR_SETZERO_NOT_SUPPORTED = -101111,     // setzero not supported

        /// <summary>
        /// [Error]
        /// analog out. setzero not supported
        /// </summary>
        ERR_ANALOG_OUT_SETZERO = -101202,     // analog out. setzero not supported

        /// <summary>
        /// [Error]
        /// param settings ind. Counter
        /// </summary>
        ERR_PARAMSETTINGS_IND_COUNTER = -102017,     // param settings ind. counter
        /// <summary>
        /// [Error]
        /// param settings ind. frequency
        /// </summary>
        ERR_PARAMSETTINGS_IND_FREQUENCY = -102018,     // param settings ind. freq.
        /// <summary>
        /// [Error]
        /// param settings bridge
        /// </summary>
        ERR_PARAMSETTINGS_BRIDGE = -102020,     // param settings bridge
        /// <summary>
        /// [Error]
        /// param settings voltage
        /// </summary>
        ERR_PARAMSETTINGS_VOLTAGE = -102021,     // param settings voltage
        /// <summary>
        /// [Error]
        /// param settings current
        /// </summary>
        ERR_PARAMSETTINGS_CURRENT = -102022,     // param settings current
        /// <summary>
        /// [Error]
        /// param settings thermo couple
        /// </summary>
        ERR_PARAMSETTINGS_THERMOCOUPLE = -102023,     // param settings tc
        /// <summary>
        /// [Error]
        /// param settings pt element
        /// </summary>
        ERR_PARAMSETTINGS_PT_ELEMENT = -102024,     // param settings pt-element
        /// <summary>
        /// [Error]
        /// param settings poti
        /// </summary>
        ERR_PARAMSETTINGS_POTI = -102025,     // param settings poti
        /// <summary>
        /// [Error]
        /// param settings SSI
        /// </summary>
        ERR_PARAMSETTINGS_SSI = -102026,     // param settings SSI
        /// <summary>
        /// [Error]
        /// param settings counter
        /// </summary>
        ERR_PARAMSETTINGS_COUNTER = -102027,     // param settings counter
        /// <summary>
        /// [Error]
        /// param settings frequency
        /// </summary>
        ERR_PARAMSETTINGS_FREQUENCY = -102028,     // param settings freq.
        /// <summary>
        /// [Error]
        /// param settings ind. Brigde
        /// </summary>
        ERR_PARAMSETTINGS_INDBRIDGE = -102029,     // param settings ind. bridge
        /// <summary>
        /// [Error]
        /// param settings LVDT
        /// </summary>
        ERR_PARAMSETTINGS_LVDT = -102030,     // param settings LVDT
        /// <summary>
        /// [Error]
        /// param settings pressure
        /// </summary>
        ERR_PARAMSETTINGS_PRESSURE = -102031,     // param settings pressure sensor
        /// <summary>
        /// [Error]
        /// param settings iepe
        /// </summary>
        ERR_PARAMSETTINGS_IEPE = -102032,     // param settings iepe
        /// <summary>
        /// [Error]
        /// param settings pwm
        /// </summary>
        ERR_PARAMSETTINGS_PWM = -102033,     // param settings pwm frequency
        /// <summary>
        /// [Error]
        /// param settings pulsewidth
        /// </summary>
        ERR_PARAMSETTINGS_PULSEWIDTH = -102034,     // param settings pwm pulsewidth 
        /// <summary>
        /// [Error]
        /// param settings period
        /// </summary>
        ERR_PARAMSETTINGS_PERIOD = -102035,     // param settings pwm period 
        /// <summary>
        /// [Error]
        /// param settings resistor
        /// </summary>
        ERR_PARAMSETTINGS_RESISTOR = -102036,     // param settings resistor
        /// <summary>
        /// [Error]
        /// irig format not supported
        /// </summary>
        ERR_IRIG_FORMAT_NOT_SUPPORTED = -102037,     // IRIG format not supported
        /// <summary>
        /// [Warning]
        /// connector voltage because another connector irig
        /// </summary>
        WARN_CONNECTOR_SET_TO_VOLTAGE_BECAUSE_ANOTHER_SET_TO_IRIG = 102038,     // connector set to voltage because another connector set to irig
        /// <summary>
        /// [Warning]
        /// irig sensor can only be active once
        /// </summary>
        WARN_IRIG_SENSOR_CAN_ONLY_BE_ACTIVE_ONCE = 102039,     // irig sensor can only be active once

        /// <summary>
        /// The crank and gap position codes continue the parameter-settings run from -102040 to
        /// -102053. Several have a warning twin with the same magnitude and the opposite sign.
        /// </summary>
        ERR_PARAMSETTINGS_IND_CRANK_COUNTER = -102040,     // param settings ind. crank counter
        /// <summary>
        /// Crank frequency settings, next to the crank counter code above.
        /// </summary>
        ERR_PARAMSETTINGS_IND_CRANK_FREQUENCY = -102041,     // param settings ind. crank freq.
        /// <summary>
        /// The gap position codes (-102042 to -102047) cover the checks a gap position string goes
        /// through: syntax, zero, repetition, upper bound and count.
        /// </summary>
        ERR_GAP_POSITION_SYNTAX = -102042,     // gap position string syntax error
        /// <summary>
        /// A gap position of zero is rejected with its own code instead of the generic range code.
        /// </summary>
        ERR_GAP_POSITION_ZERO_NOT_ALLOWED = -102043,     // gap position cannot be zero
        /// <summary>
        /// Repeated gap positions are rejected; the sequence has to increase.
        /// </summary>
        ERR_GAP_POSITION_REPETITION_NOT_ALLOWED = -102044,     // gap position increasing sequence required
        /// <summary>
        /// Upper bound check of a gap position against the number of teeth.
        /// </summary>
        ERR_GAP_POSITION_VALUE_GREATER_THAN_NUMBER_OF_TEETH = -102045,     // gap position value greater than number of teeth
        /// <summary>
        /// Same bound as the gap check above, applied to the index position.
        /// </summary>
        ERR_INDEX_POSITION_VALUE_GREATER_THAN_NUMBER_OF_TEETH = -102046,     // cam position value greater than number of teeth
        /// <summary>
        /// Count limit on gap positions, reported separately from the value checks.
        /// </summary>
        ERR_TOO_MUCH_GAP_POSITIONS_DEFINED = -102047,     // too much gap positions defined
        /// <summary>
        /// Error and warning pair: -102048 refuses the value, +102048 reports that it was replaced
        /// by zero.
        /// </summary>
        ERR_PULSES_PER_ROUND_OUT_OF_RANGE = -102048,     // pulses per crank round out of range
        /// <summary>
        /// The positive twin of -102048: the device accepted the request but set pulses per round
        /// to zero.
        /// </summary>
        WARN_PULSES_PER_ROUND_OUT_OF_RANGE_SET_TO_ZERO = 102048,     // pulses per crank round out of range set to zero
        /// <summary>
        /// Error and warning pair: -102049 refuses, +102049 reports that the shift was set to zero.
        /// </summary>
        ERR_INDEX_SHIFT_OUT_OF_RANGE = -102049,     // crank position shift out of range
        /// <summary>
        /// The positive twin of -102049.
        /// </summary>
        WARN_INDEX_SHIFT_OUT_OF_RANGE_SET_TO_ZERO = 102049,     // position shift out of range set to zero
        /// <summary>
        /// Warnings only; these divisor codes have no negative twin. 102050 means the divisor was
        /// clamped to the minimum.
        /// </summary>
        WARN_INDEX_DIVISOR_OUT_OF_RANGE_SET_TO_MINIMUM = 102050,     // position divisor out of range set to minimum
        /// <summary>
        /// 102051 means the divisor was clamped to the maximum.
        /// </summary>
        WARN_INDEX_DIVISOR_OUT_OF_RANGE_SET_TO_MAXIMUM = 102051,     // position divisor out of range set to maximum
        /// <summary>
        /// -102052 and -102053 close the crank block. The parameter-settings codes further up
        /// (-102017 to -102036) are for the other sensor types.
        /// </summary>
        ERR_PARAMSETTINGS_CRANK_COUNTER = -102052,     // param settings crank counter
        /// <summary>
        /// Last crank code. The next used value is -103000.
        /// </summary>
        ERR_PARAMSETTINGS_CRANK_FREQUENCY = -102053,     // param settings crank frequency
        /// <summary>
        /// [Error]
        /// param settings zero not valid
        /// </summary>
        ERR_PARAM_ZERO_NOT_VALID = -103000,     // param settings zero not valid

        /// <summary>
        /// [Error]
        /// previous setting restored
        /// </summary>
        ERR_PREVIOUS_SETTING_RESTORED = -104010,   // previous setting restored
        /// <summary>
        /// [Error]
        /// parameterization refused
        /// </summary>
        ERR_PARAMETERIZATION_REFUSED = -104011,   // parameterization refused
        /// <summary>
        /// [Error]
        /// scaling lintable wrong number of points
        /// </summary>
        ERR_SCALING_LINTABLE_WRONG_NUMBER_OF_POINTS = -104099,   // scaling lintable wrong number of points
        /// <summary>
        /// [Warning]
        /// scaling number of segments changed
        /// </summary>
        WARN_SCALING_NR_OF_SEGMENTS_CHANGED = 104100,   // scaling number of segments changed
        /// <summary>
        /// [Warning]
        /// scaling number of coeffs changed
        /// </summary>
        WARN_SCALING_NR_OF_COEFFS_CHANGED = 104101,   // scaling number of coeffs changed
        /// <summary>
        /// [Error]
        /// space in strings are not allowed
        /// </summary>
        ERR_SPACE_IN_STRING_NOT_ALLOWED = -104103,
        /// <summary>
        /// [Error]
        /// string size too long
        /// </summary>
        ERR_STRING_SIZE_TOO_LONG = -104104,

        /// <summary>
        /// [Error]
        /// SCM module with High-Voltage version does not support this voltage range
        /// </summary>
        ERR_SCM_HV_NOT_SUPPORTED_BY_VOLTAGE_RANGE = -104105,
        /// <summary>
        /// [Error]
        /// Voltage exceeds measurement range of module
        /// </summary>
        ERR_VOLTAGE_EXCEEDS_MEAS_RANGE = -104106,
        /// <summary>
        /// [Error]
        /// High-voltage-adaptor not supported
        /// </summary>
        ERR_HIGHVOLTAGE_ADAPTOR_NOT_SUPPORTED = -104107,
        /// <summary>
        /// [Error]
        /// high-voltage-adaptor not supported, voltage range not supported
        /// </summary>
        ERR_VOLTAGE_RANGE_OR_HIGHVOLTAGE_ADAPTOR_NOT_SUPPORTED = -104108,

        /// <summary>
        /// [Warning]
        /// external high-voltage-adaptor not connected
        /// </summary>
        WARN_EXTERNAL_HIGHVOLTAGE_ADAPTOR_NOT_CONNECTED = 104109,
        /// <summary>
        /// [Error]
        /// external high-voltage-adaptor not connected
        /// </summary>
        ERR_EXTERNAL_HIGHVOLTAGE_ADAPTOR_NOT_CONNECTED = -104109,

        /// <summary>
        /// The quarter-bridge adaptor pair uses ±104110, the same pattern as the high-voltage
        /// adaptor pair at ±104109 just above.
        /// </summary>
        WARN_EXTERNAL_QUARTER_BRIDGE_ADAPTOR_NOT_CONNECTED = 104110,
        /// <summary>
        /// The negative of the pair. Callers that tell errors from warnings by sign alone rely on
        /// it.
        /// </summary>
        ERR_EXTERNAL_QUARTER_BRIDGE_ADAPTOR_NOT_CONNECTED = -104110,
        /// <summary>
        /// [Error]
        /// external adaptor coeffs not available
        /// </summary>
        ERR_EXTERNAL_ADAPTOR_COEFFS_NOT_AVAILABLE = -104111,
        /// <summary>
        /// [Warning]
        /// outputunit incompatible to sensorunit; setting physical output unit to native
        /// </summary>
        WARN_OUTPUTUNIT_INCOMPATIBLE_TO_SENSORUNIT = 104112,
        /// <summary>
        /// [Warning]
        /// outputunit is disabled, because physical unit user defined
        /// </summary>
        WARN_OUTPUTUNIT_DISABLED_BECAUSE_PHYS_UNIT_USER_DEF = 104113,
        /// <summary>
        /// [Warning]
        /// outputunit is user defined
        /// </summary>
        WARN_OUTPUTUNIT_IS_USER_DEFINED = 104114,
        /// <summary>
        /// [Error]
        /// autocalibration repetition time not supported
        /// </summary>
        ERR_AUTOCAL_REPTIME_NOT_SUPPORTED = -104200,   // autocalibration repetition time not supported
        /// <summary>
        /// [Error]
        /// autocalibration not supported because sensor
        /// </summary>
        ERR_AUTOCAL_NOT_SUPPORTED_SENSOR = -104201,   // autocalibration not supported because sensor
        /// <summary>
        /// [Error]
        /// autocalibration (time) is switched of
        /// </summary>
        ERR_AUTOCAL_DISABLED = -104203,   // autocalibration (time) is switched of
        /// <summary>
        /// [Error]
        /// autocalibration not supported because sensor is not connected
        /// </summary>
        ERR_AUTOCAL_SENSOR_NOT_CONNECTED = -104204,   // autocalibration not supported because sensor is not connected
        /// <summary>
        /// [Error]
        /// autocalibration not supported because module
        /// </summary>
        ERR_AUTOCAL_NOT_SUPPORTED_MODULE = -104205,   // autocalibration not supported because module
        /// <summary>
        /// [Error]
        /// adjustment not supported because sensor
        /// </summary>
        ERR_ADJUSTMENT_SENSOR_NOT_SUPPORTED = -104206,   // adjustment not supported because sensor
        /// <summary>
        /// [Warning]
        /// adjustment not supported because sensor
        /// </summary>
        WARN_ADJUSTMENT_SENSOR_NOT_SUPPORTED = 104206,
        /// <summary>
        /// [Warning]
        /// adjustment repetition time too short, changed to minimum possible
        /// </summary>
        WARN_ADJUSTMENT_REPTIME_TOO_SHORT = 104207,   // adjustment repetition time to short, changed to minimum possible
        /// <summary>
        /// [Warning]
        /// adjustment repetition time to long, changed to maximum possible
        /// </summary>
        WARN_ADJUSTMENT_REPTIME_TOO_LONG = 104208,   // adjustement repetition time to long, changed to maximum possible
        /// <summary>
        /// [Warning]
        /// adjustment not default
        /// </summary>
        WARN_ADJUSTMENT_NOT_DEFAULT = 104209,   // adjustment not default
        /// <summary>
        /// [Error]
        /// autoadjust not supported because sensor
        /// </summary>
        ERR_AUTOADJUST_NOT_SUPPORTED_SENSOR = -104211,   // autoadjust not supported because sensor
        /// <summary>
        /// [Error]
        /// autocalibration cycle is running, repeat later
        /// </summary>
        ERR_AUTOCAL_CYCLE_IS_RUNNING_REPEAT_LATER = -104212,   //autocalibration is running, repeat later

        /// <summary>
        /// [Error]
        /// tedsaccess: no sensor template found
        /// </summary>
        ERR_TEDS_NO_SENSOR_TEMPLATE = -105000,   // tedsaccess: no sensor template found
        /// <summary>
        /// [Error]
        /// tedsaccess: no data found
        /// </summary>
        ERR_TEDS_NO_DATA_OR_INVALID = -105001,   // tedsaccess: no data found
        /// <summary>
        /// [Error]
        /// tedsaccess: no minimum physical value found
        /// </summary>
        ERR_TEDS_NO_MIN_PHYS_VAL = -105002,   // tedsaccess: no minimum physical value found
        /// <summary>
        /// [Error]
        /// tedsaccess: no maximum physical value found
        /// </summary>
        ERR_TEDS_NO_MAX_PHYS_VAL = -105003,   // tedsaccess: no maximum physical value found
        /// <summary>
        /// [Error]
        /// tedsaccess: no minimum electical value found
        /// </summary>
        ERR_TEDS_NO_MIN_ELEC_VAL = -105004,   // tedsaccess: no minimum electical value found
        /// <summary>
        /// [Error]
        /// tedsaccess: no maximum electical value found
        /// </summary>
        ERR_TEDS_NO_MAX_ELEC_VAL = -105005,   // tedsaccess: no maximum electical value found
        /// <summary>
        /// [Error]
        /// tedsaccess: no template id ucc found
        /// </summary>
        ERR_TEDS_NO_MDEF_UCC = -105007,   // tedsaccess: no template id ucc found
        /// <summary>
        /// [Error]
        /// tedsaccess: invalid calibration curve coeffs found
        /// </summary>
        ERR_TEDS_CALCURVE_COEFFS_INVALID = -105008,   // tedsaccess: invalid calibration curve coeffs found
        /// <summary>
        /// [Error]
        /// tedsaccess: no data available
        /// </summary>
        ERR_TEDS_NODATA = -105010,   // tedsaccess: no data available
        /// <summary>
        /// [Error]
        /// tedsaccess: parse binary failed
        /// </summary>
        ERR_TEDS_NOPARSEBIN = -105014,   // tedsaccess: parse binary failed

        /// <summary>
        /// [Error]
        /// tedsaccess: no template id of sensor-type found
        /// </summary>
        ERR_TEDS_NOAMP = -105018,   // tedsaccess: no template id of sensor-type found

        /// <summary>
        /// [Error]
        /// tedsaccess: no nominal excite amplitude found
        /// </summary>
        ERR_TEDS_NO_EXCITE_AMPL_NOM = -105020,   // tedsaccess: no nominal excite amplitude found
        /// <summary>
        /// [Error]
        /// tedsaccess: no minimum excite amplitude found
        /// </summary>
        ERR_TEDS_NO_EXCITE_AMPL_MIN = -105022,   // tedsaccess: no minimum excite amplitude found
        /// <summary>
        /// [Error]
        /// tedsaccess: no maximum excite amplitude found
        /// </summary>
        ERR_TEDS_NO_EXCITE_AMPL_MAX = -105024,   // tedsaccess: no maximum excite amplitude found

        /// <summary>
        /// [Error]
        /// tedsaccess: no attached serial number found
        /// </summary>
        ERR_TEDS_NO_ATTACHED_SERIALNUM = -105025,   // tedsaccess: no attached serial number found
        /// <summary>
        /// [Error]
        /// tedsaccess: no sensor impedance found
        /// </summary>
        ERR_TEDS_NO_SENSOR_IMPED = -105030,   // tedsaccess: no sensor impedance found
        /// <summary>
        /// [Error]
        /// tedsaccess: gauge factor wrong
        /// </summary>
        ERR_TEDS_GAUGEFACTOR = -105031,   // tedsaccess: gauge factor wrong
        /// <summary>
        /// [Error]
        /// tedsaccess: no bridge type found
        /// </summary>
        ERR_TEDS_NO_BRIDGETYPE = -105032,   // tedsaccess: no bridge type found
        /// <summary>
        /// [Error]
        /// tedsaccess: tc type not found
        /// </summary>
        ERR_TEDS_TC_TYPE = -105034,   // tedsaccess: tc type not found
        /// <summary>
        /// [Error]
        /// tedsaccess: pt type not found
        /// </summary>
        ERR_TEDS_PT_TYPE = -105036,   // tedsaccess: pt type not found

        /// <summary>
        /// [Error]
        /// tedsaccess: no low-pass filter cutoff frequency
        /// </summary>
        ERR_TEDS_LOWPASSFILTER = -105038,   // tedsaccess: no low-pass filter cutoff frequency
        /// <summary>
        /// [Error]
        /// tedsaccess: zero/span scaling not possible
        /// </summary>
        ERR_TEDS_ZEROSPANSCALING = -105040,   // tedsaccess: zero/span scaling not possible
        /// <summary>
        /// [Error]
        /// tedsaccess: gain scaling not possible
        /// </summary>
        ERR_TEDS_GAINSCALING = -105041,   // tedsaccess: gain scaling not possible

        /// <summary>
        /// [Error]
        /// tedsaccess: the specified parameter is not supported
        /// </summary>
        ERR_TEDS_PARAM = -105050,               // tedsaccess: the specified parameter is not supported
        /// <summary>
        /// [Error]
        /// tedsaccess: the specified parameter is not supported by the connector
        /// </summary>
        ERR_TEDS_NOT_SUPPORTED_BY_CONNECTOR = -105051,      // tedsaccess: the specified parameter is not supported by the connector
        /// <summary>
        /// [Warning]
        /// tedsaccess: the specified parameter is not supported by the connector, changed to IGNORE
        /// </summary>
        WARN_TEDS_NOT_SUPPORTED_CHANGED_TO_IGNORE = 105052, // Warning: tedsaccess: the specified parameter is not supported by the connector, changed to IGNORE 
        /// <summary>
        /// [Error]
        /// tedsaccess: no caltable present or data incomplete
        /// </summary>
        ERR_TEDS_NO_CALTABLE = -105054,          // tedsaccess: no caltable present or data incomplete
        /// <summary>
        /// [Error]
        /// tedsaccess: no calcurve present or data incomplete
        /// </summary>
        ERR_TEDS_NO_CALCURVE = -105055,    // tedsaccess: no calcurve present or data incomplete
        /// <summary>
        /// [Error]
        /// tedsaccess: wrong power within calcurve
        /// </summary>
        ERR_TEDS_CALCURVE_POWER_INVALID = -105056,    // tedsaccess: wrong power within calcurve
        /// <summary>
        /// [Error]
        /// tedsaccess: not enough points in caltable
        /// </summary>
        ERR_TEDS_CALTABLE_NOT_ENOUGH_POINTS = -105059,    // tedsaccess: not enough points in caltable
        /// <summary>
        /// [Error]
        /// tedsaccess: too much points in caltable
        /// </summary>
        ERR_TEDS_CALTABLE_TOO_MUCH_POINTS = -105060,    // tedsaccess: too much points in caltable
        /// <summary>
        /// The TEDS access run continues here from -105061 to -105063, after the caltable codes
        /// that end at -105060.
        /// </summary>
        ERR_TEDS_BUFFER_TOO_SMALL = -105061,     // tedsaccess: data buffer too small
        /// <summary>
        /// Write access to TEDS refused.
        /// </summary>
        ERR_TEDS_WRITE_NOT_ALLOWED = -105062,     // tedsaccess: Write access is prohibited
        /// <summary>
        /// Template ids of an attached TEDS do not match.
        /// </summary>
        ERR_TEDS_TID_DONT_MATCH = -105063,    // tedsaccess: attached teds template ids don't match

        /// <summary>
        /// [Error]
        /// Scaling type in TEDS is not supported
        /// </summary>
        ERR_TEDS_SCALINGTYPE_NOT_SUPPORTED = -105100,
        /// <summary>
        /// [Error]
        /// Scaling parameter from TEDS is not valid
        /// </summary>
        ERR_TEDS_SCALING_PARAMETER_INVALID = -105101,
        /// <summary>
        /// [Error]
        /// Unit conversion from TEDS is not supported
        /// </summary>
        ERR_TEDS_UNIT_CONVERSION_NOT_SUPPORTED = -105102,
        /// <summary>
        /// [Error]
        /// changing speed mode not possible, switch off first
        /// </summary>
        ERR_SPEEDMODE_CHANGING_NOT_POSSIBLE_SWITCH_OFF = -105201,
        /// <summary>
        /// [Error]
        /// too much connectors or units used for mixed mode
        /// </summary>
        ERR_SPEEDMODE_TOO_MANY_CONNECTORS_HIGH = -105202,
        /// <summary>
        /// [Error]
        /// mixed mode not possible, switch measurement off
        /// </summary>
        ERR_SPEEDMODE_MIXED_MODE_NOT_POSSIBLE = -105204,
        /// <summary>
        /// [Warning]
        /// speedmode changed to high
        /// </summary>
        WARN_SPEEDMODE_CHANGED_TO_HIGH = 105205,
        /// <summary>
        /// [Warning]
        /// highspeed mode not supported
        /// </summary>
        WARN_HIGHSPEEDMODE_NOT_SUPPORTED = 105206,
        /// <summary>
        /// [Warning]
        /// scaling parameters don't support highspeed mode
        /// </summary>
        WARN_SCALING_PARAMS_DONT_SUPPORT_HIGHSPEEDMODE = 105207,
        /// <summary>
        /// [Error]
        /// high speed mode not supported
        /// </summary>
        ERR_SPEEDMODE_HIGH_NOT_SUPPORTED = -105208,
        /// <summary>
        /// [Warning]
        /// sensor parameters don't support highspeed mode
        /// </summary>
        WARN_SENSOR_PARAMS_DONT_SUPPORT_HIGHSPEEDMODE = 105209,

        /// <summary>
        /// Stands alone between the speed mode codes (-105201 to -105209) and the physical unit
        /// codes starting at -106000.
        /// </summary>
        ERR_CONNECTORSOURCE = -105210,           // no source available that corresponds to input

        /// <summary>
        /// [Error]
        /// physical unit not found
        /// </summary>
        ERR_PHYSUNIT_NOT_FOUND = -106000,
        /// <summary>
        /// [Error]
        /// physical unit not related
        /// </summary>
        ERR_PHYSUNIT_NOT_RELATED = -106004,
        /// <summary>
        /// [Error]
        /// physical unit scaling factor 0
        /// </summary>
        ERR_PHYSUNIT_SCALING_FACTOR_ZERO = -106006,

        //Global warnings
        WARN_SUPPLY_VOLTAGE_SWITCHED_OFF = 119000,
        /// <summary>
        /// The global warnings use 119000 and up. WARN_SSI_CLK_FREQ_CHANGED reuses 119005, the
        /// magnitude of ERR_SUPPLY_VOLTAGE_BELOW_MINIMUM, with an unrelated meaning.
        /// </summary>
        WARN_WIRING_ALTERED = 119001,
        /// <summary>
        /// Warning: the supply voltage was clamped to the largest possible value.
        /// </summary>
        WARN_SUPPLY_VOLTAGE_CHANGED_TO_MAX_POSSIBLE = 119002,
        /// <summary>
        /// Warning: the excitation frequency was adjusted.
        /// </summary>
        WARN_EXCITATION_FREQ_CHANGED = 119003,
        /// <summary>
        /// Warning: the excitation amplitude was adjusted.
        /// </summary>
        WARN_EXCITATION_AMPL_CHANGED = 119004,

        /// <summary>
        /// The only negative value among the 119xxx global warnings. Its magnitude, 119005, is also
        /// the value of WARN_SSI_CLK_FREQ_CHANGED, so the two do not form an error and warning
        /// pair.
        /// </summary>
        ERR_SUPPLY_VOLTAGE_BELOW_MINIMUM = -119005,              // Sensor Supply voltage too low

        /// <summary>
        /// Shares the magnitude 119005 with the supply voltage error above. The sign tells them
        /// apart; their meanings are unrelated.
        /// </summary>
        WARN_SSI_CLK_FREQ_CHANGED = 119005,
        /// <summary>
        /// Warning: the SSI resolution changed.
        /// </summary>
        WARN_SSI_RESOLUTION_CHANGED = 119006,

        /// <summary>
        /// The filter warnings restart at 119010, leaving 119007 to 119009 unused.
        /// </summary>
        WARN_FILTER_CUTOFF_FREQ_CHANGED = 119010,
        /// <summary>
        /// Warning: the filter type changed.
        /// </summary>
        WARN_FILTERTYPE_CHANGED = 119011,
        /// <summary>
        /// Warning: the filter characteristic changed.
        /// </summary>
        WARN_FILTERCHAR_CHANGED = 119012,
        /// <summary>
        /// Warning: the output rate changed.
        /// </summary>
        WARN_OUTPUTRATE_CHANGED = 119015,
        /// <summary>
        /// The glitch filter has an error at -119024 and a warning at 119025, one apart, not a
        /// sign-flipped pair.
        /// </summary>
        ERR_GLITCHFILTER_NOT_SUPPORTED = -119024,    // Glitch filter not supported for that sensor
        /// <summary>
        /// Positive, so a warning: the glitch filter settings were revised.
        /// </summary>
        WARN_GLITCHFILTER_CHANGED = 119025,         // Glitch filter revised
        #region ERR_HAL
        /// <summary>
        /// [Error]
        /// </summary>
        ERRHAL_ERROR = -120000,
        /// <summary>
        /// The HAL codes occupy -120000 to about -120952. Within most groups the steps are 5 or 10,
        /// so new codes can go in between.
        /// </summary>
        ERRHAL_OPENMSPDRV = -120100,     // open mspdriver
        /// <summary>
        /// Opening the CPLD driver.
        /// </summary>
        ERRHAL_OPENCPLDDRV = -120110,    // open cplddriver
        /// <summary>
        /// The two amplifier temperature codes are adjacent: read at -120120, correction at
        /// -120121.
        /// </summary>
        ERRHAL_GETAMPTEMP = -120120,     //tmp101 amplifier temperature
        /// <summary>
        /// Temperature correction, one below the plain read.
        /// </summary>
        ERRHAL_GETAMPTEMPCAL = -120121,  // tmp101 amplifier temperature correction
        /// <summary>
        /// The I2C read and write codes are adjacent.
        /// </summary>
        ERRHAL_READ_I2C = -120125,       // read i2c bus device
        /// <summary>
        /// Writing an I2C bus device.
        /// </summary>
        ERRHAL_WRITE_I2C = -120126,      // write i2c bus device
        /// <summary>
        /// Writing to the MSP.
        /// </summary>
        ERRHAL_WRITE_MSP = -120127,      // ioctl() error - write to MSP

        /// <summary>
        /// A new channel group starts here at -120130.
        /// </summary>
        ERRHAL_ENABLECHN = -120130,      // setChannelOn
        /// <summary>
        /// Connecting the measure input to the ADC.
        /// </summary>
        ERRHAL_SETMEASINPUT = -120134,      // connect measure input to ADC
        /// <summary>
        /// Building the electrical sensor circuit.
        /// </summary>
        ERRHAL_SETSENSCIRCUIT = -120135,      // create correct electrical sensor circuit
        /// <summary>
        /// Connecting the calibration input to the ADC.
        /// </summary>
        ERRHAL_SETCALINPUT = -120140,      // connect calibration input to ADC
        /// <summary>
        /// Setting the gain calibration DAC.
        /// </summary>
        ERRHAL_SETGAINCAL = -120145,      // set gain calibration DAC
        /// <summary>
        /// Setting the gain of the amplifier.
        /// </summary>
        ERRHAL_SETGAINMEAS = -120150,      // set gain of amp
        /// <summary>
        /// Operating the sensor supply.
        /// </summary>
        ERRHAL_SET_SENSORSUPPLY = -120155,      // operation sensor supply
        /// <summary>
        /// Setting the amplifier feedback.
        /// </summary>
        ERRHAL_SETFEEDBACK = -120159,      // set feedback of amp
        /// <summary>
        /// Setting the excitation DAC output voltage.
        /// </summary>
        ERRHAL_SETEXCIT = -120160,      // set output voltage of excitation dac
        /// <summary>
        /// The amplifier EEPROM serial number read has an error at -120165 and a warning at
        /// +120166, one apart in magnitude.
        /// </summary>
        ERRHAL_GETSNAMP = -120165,      // get serial number of AMP-EEPROM
        /// <summary>
        /// Positive: a warning for the same read as -120165 above.
        /// </summary>
        WARN_HAL_GETSNAMP = 120166,      // get serial number of AMP-EEPROM
        /// <summary>
        /// Setting the serial number.
        /// </summary>
        ERRHAL_SETSNAMP = -120170,       // set serial number of AMP-EEPROM
        /// <summary>
        /// Same pattern as the serial number: error at -120175, warning at +120176.
        /// </summary>
        ERRHAL_GETHWRAMP = -120175,      // get hardware revision of AMP-EEPROM
        /// <summary>
        /// Warning twin of -120175.
        /// </summary>
        WARN_HAL_GETHWRAMP = 120176,      // get hardware revision of AMP-EEPROM
        /// <summary>
        /// Setting the hardware revision.
        /// </summary>
        ERRHAL_SETHWRAMP = -120180,      // set hardware revision of AMP-EEPROM
        /// <summary>
        /// The TEDS HAL codes run from -120185 to -120197.
        /// </summary>
        ERRHAL_GETTID = -120185,     // get Template-ID of TEDS-AMP
        /// <summary>
        /// Hardware-level TEDS data retrieval, one below -120190.
        /// </summary>
        ERRHAL_GETTEDSDATHW = -120189,   // TEDS data retrieval
        /// <summary>
        /// TEDS data retrieval.
        /// </summary>
        ERRHAL_GETTEDSDAT = -120190,     // TEDS data retrieval
        /// <summary>
        /// Checksum of the read TEDS data.
        /// </summary>
        ERRHAL_TEDSCHECKSUM = -120191,   // TEDS checksum false
        /// <summary>
        /// TEDS chip absent, reported apart from read failures.
        /// </summary>
        ERRHAL_NOTEDS = -120192,   // TEDS chip not present
        /// <summary>
        /// TEDS data read as all zero, reported as its own case.
        /// </summary>
        ERRHAL_TEDS_ALLZERO = -120193,   // TEDS data only zero
        /// <summary>
        /// Checksum of inserted TEDS data.
        /// </summary>
        ERRHAL_TEDSCHECKSUMINSERT = -120194,  // TEDS checksum false in inserted TEDS 
        /// <summary>
        /// Writing TEDS data.
        /// </summary>
        ERRHAL_SETTEDSDAT = -120195,  // TEDS write data
        /// <summary>
        /// TEDS control.
        /// </summary>
        ERRHAL_SETTEDSCON = -120196,  // TEDS control
        /// <summary>
        /// TEDS data size too big.
        /// </summary>
        ERRHAL_SIZETEDSDAT = -120197,  // TEDS Size of data too big
        /// <summary>
        /// The LED codes are -120200 and -120201.
        /// </summary>
        ERRHAL_SETLEDAMP = -120200,      // setAmpLED
        /// <summary>
        /// System LED.
        /// </summary>
        ERRHAL_SETSYSLEDAMP = -120201,   // setSystemAmpLED
        /// <summary>
        /// Amplifier settings have a mirrored pair: ERRHAL_WRSETTING at -120205 and
        /// WARNHAL_WRSETTING at +120205. The warning name has no underscore after WARN, unlike
        /// WARN_HAL_* elsewhere.
        /// </summary>
        ERRHAL_WRSETTING = -120205,      // write amp settings
        /// <summary>
        /// Positive mirror of ERRHAL_WRSETTING; the name is spelt WARNHAL_.
        /// </summary>
        WARNHAL_WRSETTING = 120205,      // write amp settings
        /// <summary>
        /// A required setting is not available.
        /// </summary>
        ERRHAL_SETTING_NOT_AVAILABLE = -120206, // required setting not available

        /// <summary>
        /// Clock and acquisition configuration: -120210 to -120216.
        /// </summary>
        ERRHAL_SETADCCLK = -120210,      // set ADC internal clockmode
        /// <summary>
        /// Maximum sample rate limited by the ADC clock.
        /// </summary>
        ERRHAL_GETMAXSRAMP = -120211,     // get maximum sample rate cause of ADC clock
        /// <summary>
        /// Frequency mass and pulse-per-round configuration.
        /// </summary>
        ERRHAL_SET_FM_CONF = -120212, // error set frequency mass and pulse per round configuration
        /// <summary>
        /// SSI clock and length configuration.
        /// </summary>
        ERRHAL_SET_SSI_CONF = -120213, // error set SSI clock and length configuration
        /// <summary>
        /// MSP software revision on the amplifier side.
        /// </summary>
        ERRHAL_GETMSPVERAMP = -120215,   // get software revision of MSP 
        /// <summary>
        /// MSP amplifier status.
        /// </summary>
        ERRHAL_GETMSPSTATAMP = -120216,   // get amplifier status of MSP 

        /// <summary>
        /// Synchronising the ADC.
        /// </summary>
        ERRHAL_SYNCADC = -120220,        // Synchronize ADC to zero cross
        /// <summary>
        /// Channel properties.
        /// </summary>
        ERRHAL_SETCHNPROP = -120225,      // setChannelProperties
        /// <summary>
        /// Reading and writing the background control registers are 5 apart, -120230 and -120235.
        /// </summary>
        ERRHAL_GETMSPREG = -120230,      // get Background control registers
        /// <summary>
        /// Write counterpart of -120230.
        /// </summary>
        ERRHAL_SETMSPREG = -120235,      // set Background control registers
        /// <summary>
        /// Test signal to the measure input.
        /// </summary>
        ERRHAL_SETTSTSIGMEAS = -120240,      // set test signal to meas input
        /// <summary>
        /// Test signal to the calibration input.
        /// </summary>
        ERRHAL_SETTSTSIGCAL = -120245,      // set test signal to calib input
        /// <summary>
        /// The simulation value codes are -120246, -120248 and -120249; -120247 is unused.
        /// </summary>
        ERRHAL_SETSIMUVAL = -120246,    // Simulation value invalid
        /// <summary>
        /// Simulation value format.
        /// </summary>
        ERRHAL_SETSIMUVALFORMAT = -120248,    // Simulation value format invalid
        /// <summary>
        /// Simulation type unknown.
        /// </summary>
        ERRHAL_SETSIMUVALTYPE = -120249,    // Simulation type unknown
        /// <summary>
        /// The snapshot codes run from -120250 to -120253.
        /// </summary>
        ERRHAL_GETSNAPSHOT = -120250,      // getSnapshot
        /// <summary>
        /// Snapshot data limit reached.
        /// </summary>
        ERRHAL_SNAPSHOT_MAXDATA = -120251,    // max data limit reached
        /// <summary>
        /// Phase calculation, which returns zero on invalid data.
        /// </summary>
        ERRHAL_CALCPHASE = -120252,      // calcPhase will return zero cause of invalid data
        /// <summary>
        /// No valid snapshot data in the HAL buffer.
        /// </summary>
        ERRHAL_NO_VALID_SNAPSHOTDATA = -120253,    // hal buffer contained no valid snapshotdata
        /// <summary>
        /// Hardware-level calibration data read, one below -120257.
        /// </summary>
        ERRHAL_GETCALDATHW = -120256,      // getCalibData
        /// <summary>
        /// Calibration data read.
        /// </summary>
        ERRHAL_GETCALDAT = -120257,      // getCalibData
        /// <summary>
        /// Calibration data write.
        /// </summary>
        ERRHAL_SETCALDAT = -120258,      // setCalibData
        /// <summary>
        /// Setting the excitation current; the read follows at -120265.
        /// </summary>
        ERRHAL_SETCSURCAL = -120260,     // set excitation current amp
        /// <summary>
        /// Reading the excitation current. Its warning, +120269, is not the same magnitude.
        /// </summary>
        ERRHAL_GETCSURCAL = -120265,     // get excitation current amp
        /// <summary>
        /// Bootloader checksum.
        /// </summary>
        ERRHAL_LDRCHKSUM = -120266,      // wrong checksum of BootLDR
        /// <summary>
        /// Storing sensor supply offset data.
        /// </summary>
        ERRHAL_STORESENSSUPPLYOFFS = -120267,  // Store sensor supply offset data
        /// <summary>
        /// Reading sensor supply offset data; its warning is +120271, three higher in magnitude.
        /// </summary>
        ERRHAL_GETSENSSUPPLYOFFS = -120268,  // Error occured when reading sensor supply offset data
        /// <summary>
        /// Warning for the excitation current read (-120265).
        /// </summary>
        WARN_HAL_GETCSURCAL = 120269,      // excitation current is not plausible
        /// <summary>
        /// SetMeasValue failure.
        /// </summary>
        ERRHAL_SETMEASVALINVAL = -120270,  // SetMeasValue failed
        /// <summary>
        /// Warning for the sensor supply offset read (-120268).
        /// </summary>
        WARN_HAL_GETSENSSUPPLYOFFS = 120271,  // Error occured when reading sensor supply offset data

        /// <summary>
        /// FPGA channel and rate codes: -120272 to -120279.
        /// </summary>
        ERRHAL_SELFPGACHN = -120272,       // Fehler bei der Wahl des Meskanals
        /// <summary>
        /// Reading the data rate.
        /// </summary>
        ERRHAL_REDDATRATE = -120274,       // Fehler beim Lesen der Datenrate
        /// <summary>
        /// Rate not supported by the FPGA.
        /// </summary>
        ERRHAL_RATE_NOT_SUP_BY_FPGA = -120276,  // Rate not supported by FPGA
        /// <summary>
        /// Function block not available.
        /// </summary>
        ERRHAL_FB_NOT_AVAILABLE = -120277,  // FB not supported
        /// <summary>
        /// Unknown function block property.
        /// </summary>
        ERRHAL_FB_UNKNOWN_PROPERTY = -120278,  // Unknown FB property
        /// <summary>
        /// FPGA test not supported by the hardware type.
        /// </summary>
        ERRHAL_FPGATEST_NOT_SUPPORTED = -120279,  // function fpgaTest not supported by this hardware type

        /// <summary>
        /// Here the warning (+120280) and error (-120281) for the same operation differ by one.
        /// </summary>
        WARN_HAL_GETPOTIWIPERFROMMSP = 120280,  //poti wiper cannot be read from MSP
        /// <summary>
        /// Error twin of +120280.
        /// </summary>
        ERRHAL_GETPOTIWIPERFROMMSP = -120281,  //poti wiper cannot be read from MSP
        /// <summary>
        /// Poti wiper comparison through the MSP or I2C.
        /// </summary>
        ERRHAL_POTIWIPERCOMPARE = -120282,  //poti wiper cannot be written/read to/from MSP or I2C
        /// <summary>
        /// Setting the IEPE high pass.
        /// </summary>
        ERRHAL_SETIEPEHP = -120283,  //set IEPE HP
        /// <summary>
        /// The arbitrary generator is busy, so the data feed buffer cannot be set.
        /// </summary>
        ERRHAL_FB_ARBSIGGEN_BUFFER_BUSY = -120284,  //set datafeed buffer not possible cause of arb generator busy

        /// <summary>
        /// Hardware identification: error -120300, warning +120301.
        /// </summary>
        ERRHAL_GETHWIDENTPF = -120300,      // getting hardware identifiCTION of meas.
        /// <summary>
        /// Warning twin of -120300.
        /// </summary>
        WARN_HAL_GETHWIDENTPF = 120301,      // getting hardware identifiCTION of meas.  
        /// <summary>
        /// The setters are -120305 to -120307.
        /// </summary>
        ERRHAL_SETHWIDENTPF = -120305,      // setting hardware identifiCTION of meas.
        /// <summary>
        /// Additional hardware revision set.
        /// </summary>
        ERRHAL_SETADDHWREVPF = -120306,      // setting hardware rev additional to Hwrev 
        /// <summary>
        /// Additional hardware identification set.
        /// </summary>
        ERRHAL_SETADDHWIDENTPF = -120307,      // setting Hardware identification additional to HwIdent 
        /// <summary>
        /// The hardware revision getters are -120310 to -120312. Their warnings are +120313,
        /// +120314 and +120316, not mirrored magnitudes.
        /// </summary>
        ERRHAL_GETHWRPF = -120310,       // getting hardware rev of meas.
        /// <summary>
        /// Additional hardware revision get; its warning is +120314.
        /// </summary>
        ERRHAL_GETADDHWRPF = -120311,       // getting additional hardware rev of meas.  
        /// <summary>
        /// Additional identification get; its warning is +120316.
        /// </summary>
        ERRHAL_GETADDHWIDENTPF = -120312,       // getting additional hardware rev ident of meas.  
        /// <summary>
        /// Warning for -120310.
        /// </summary>
        WARN_HAL_GETHWRPF = 120313,      // getting hardware rev of meas.
        /// <summary>
        /// Warning for -120311.
        /// </summary>
        WARN_HAL_GETADDHWRPF = 120314,      // getting hardware rev of meas.
        /// <summary>
        /// Setting the hardware revision.
        /// </summary>
        ERRHAL_SETHWRPF = -120315,       // setting hardware rev of meas.
        /// <summary>
        /// Warning for -120312.
        /// </summary>
        WARN_HAL_GETADDHWIDENTPF = 120316,       // getting additional hardware rev ident of meas.  
        /// <summary>
        /// The PLL voltage has get (-120317), warning (+120318) and set (-120319) as consecutive
        /// magnitudes.
        /// </summary>
        ERRHAL_GETPLLVOLTAGE = -120317,      // get PLL Voltage from EEPROM
        /// <summary>
        /// Positive, so the call went on using the default PLL voltage.
        /// </summary>
        WARN_HAL_GETPLLVOLTAGE = 120318,      // could not get PLL Voltage from EEPROM, Default is used
        /// <summary>
        /// Writing the PLL voltage.
        /// </summary>
        ERRHAL_SETPLLVOLTAGE = -120319,      // Set PLL Voltage to EEPROM
        /// <summary>
        /// Setting the MAC address.
        /// </summary>
        ERRHAL_SETMACADDR = -120320,     //set MAC address for Ethernet or Firewire interface
        /// <summary>
        /// Reading the MAC address.
        /// </summary>
        ERRHAL_GETMACADDR = -120325,     //get MAC address
        /// <summary>
        /// Setting an LED.
        /// </summary>
        ERRHAL_SETLEDPF = -120330,       // setting LED
        /// <summary>
        /// Reading the temperature.
        /// </summary>
        ERRHAL_GETPFTEMP = -120335,      // get tmp108 amplifier temperature
        /// <summary>
        /// Module voltage.
        /// </summary>
        ERRHAL_GETMODVOL = -120340,      // get module voltage
        /// <summary>
        /// Module current.
        /// </summary>
        ERRHAL_GETMODCUR = -120345,      // get module current
        /// <summary>
        /// External current.
        /// </summary>
        ERRHAL_GETEXTCUR = -120350,      // get external current
        /// <summary>
        /// MSP application date.
        /// </summary>
        ERRHAL_GETMSPAPPLDATEPF = -120358,      // get MSP AppliDate  
        /// <summary>
        /// MSP loader date.
        /// </summary>
        ERRHAL_GETMSPLOADERDATEPF = -120359,      // get MSP flashLoaderDate  
        /// <summary>
        /// MSP software revision; its warning is +120363.
        /// </summary>
        ERRHAL_GETMSPVERPF = -120360,      // get MSP software revision 
        /// <summary>
        /// MSP status.
        /// </summary>
        ERRHAL_GETMSPSTATPF = -120361,       // get MSP status
        /// <summary>
        /// Limited sensor supply current.
        /// </summary>
        ERRHAL_GETLIMCURR = -120362,     // get limited sensor supply current
        /// <summary>
        /// Warning for -120360.
        /// </summary>
        WARN_HAL_GETMSPVERPF = 120363,     // get MSP software revision 
        /// <summary>
        /// Test signal generator output.
        /// </summary>
        ERRHAL_SETTSTSIGGEN = -120365,      // set BNC signal to value
        /// <summary>
        /// Starting and stopping the data stream are -120367 and -120369.
        /// </summary>
        ERRHAL_STRTDATSTRM = -120367,      // start datastream from FPGA to QuantumX PF module
        /// <summary>
        /// Stop counterpart of -120367.
        /// </summary>
        ERRHAL_STOPDATSTRM = -120369,      // stop datastream from FPGA to QuantumX PF module 
        /// <summary>
        /// IIS link codes use odd steps: -120371, -120373 and -120375.
        /// </summary>
        ERRHAL_IISDUMDAT = -120371,      // IIS link output dummy data
        /// <summary>
        /// Enabling the IIS link.
        /// </summary>
        ERRHAL_ENIIS = -120373,      // Enable IIS link in FPGA
        /// <summary>
        /// Resetting the IIS link.
        /// </summary>
        ERRHAL_RSTIIS = -120375,      // Reset IIS link in FPGA
        /// <summary>
        /// Flash read retries.
        /// </summary>
        ERRHAL_CHKFLHETRY = -120377,       // Check number of flash read retries
        /// <summary>
        /// Maximum sample rate.
        /// </summary>
        ERRHAL_GETMAXSRPF = -120379,       // get maximum sample rate 

        /// <summary>
        /// Snapshot driver open and close.
        /// </summary>
        ERRHAL_OPENSNAPSHOTDRV = -120405,     // open SnapshotDriver
        /// <summary>
        /// Close counterpart of -120405.
        /// </summary>
        ERRHAL_CLOSESNAPSHOTDRV = -120406,     // close driver for snapshot

        /// <summary>
        /// Encoder upper count value.
        /// </summary>
        ERRHAL_ENCXUPPER = -120408,  // encX upper count value wrong
        /// <summary>
        /// Signal value generator not found.
        /// </summary>
        ERRHAL_SIGNUMBER = -120410,  // signal value gen not found

        /// <summary>
        /// The signal processing codes run from -120412 to -120434.
        /// </summary>
        ERRHAL_FOSDELAY = -120412,  // FOS delay digi path not working
        /// <summary>
        /// Scaling parameters to the DSP.
        /// </summary>
        ERRHAL_SETSCALPARS = -120414,  // set parameters for scaling to DSP
        /// <summary>
        /// Offset compensation.
        /// </summary>
        ERRHAL_COMPENSATION_OFFSET = -120415,  // offset compensation failed
        /// <summary>
        /// DAC input value type not defined.
        /// </summary>
        ERRHAL_DACINPUTTYPE = -120416,  // type of input values for DAC not defined
        /// <summary>
        /// Unknown sync code.
        /// </summary>
        ERRHAL_UNKNOWNSYNCCODE = -120417,  // Unknown sync code; use 0x00 for disable
        /// <summary>
        /// Additional math function.
        /// </summary>
        ERRHAL_ADDFUNCMATH = -120418,  // Additional function not supported in math
        /// <summary>
        /// Unknown math type.
        /// </summary>
        ERRHAL_UNKNOWN_MATH_TYPE = -120420,  // Unknown math type; use none or multiscalar
        /// <summary>
        /// Measure frequency too high for peak calculation.
        /// </summary>
        ERRHAL_PEAK_OUTRATE = -120422, // Measure frequency to high to calc peak
        /// <summary>
        /// CX synchronisation test.
        /// </summary>
        ERRHAL_CX_SYNC_TEST = -120424, // Error during test of CX synchronisation
        /// <summary>
        /// No valid measured value, so set zero is not carried out.
        /// </summary>
        ERRHAL_SETZERO_NO_VALID_MEASVAL = -120426, // No valid measurement value; setzero not performed
        /// <summary>
        /// FIR filter parameters.
        /// </summary>
        ERRHAL_SET_FILTER_FIR = -120428, // Error setting the FIR filter parameters
        /// <summary>
        /// A parameter is zero.
        /// </summary>
        ERRHAL_PARAM_IS_ZERO = -120429, // Parameter is zero
        /// <summary>
        /// Both FIR table count codes share the same trailing text. The name of -120431 adds SUM.
        /// </summary>
        ERRHAL_FIR_TAB_CNT = -120430, // Wrong number of coefficients in FIR table
        /// <summary>
        /// FIR table coefficient count, sum variant.
        /// </summary>
        ERRHAL_FIR_TAB_CNT_SUM = -120431, // Wrong number of coefficients in FIR table
        /// <summary>
        /// FPGA demodulation factors.
        /// </summary>
        ERRHAL_SETDEMODFACTORS = -120432, // Could not set FPGA demodulation factors
        /// <summary>
        /// FIR demodulation filter to the FPGA.
        /// </summary>
        ERRHAL_SETFIRDEMODFILTER = -120433, // could not set fir demod filter to fpga
        /// <summary>
        /// Polynomial coefficients to the FPGA.
        /// </summary>
        ERRHAL_SETPOLYCOEFFSTOFPGA = -120434,//could not set polynomial coefficents to FPGA
        #region FPGA Driver
        /// <summary>
        /// The FPGA driver codes are -120500 to -120513; -120508 is unused.
        /// </summary>
        ERRHAL_FPGAOPENDRV = -120500,    // error open driver for FPGA
        /// <summary>
        /// Closing the FPGA driver.
        /// </summary>
        ERRHAL_FPGACLOSEDRV = -120501,   // error close driver for FPGA 
        /// <summary>
        /// FPGA bus test.
        /// </summary>
        ERRHAL_FPGABUSTST = -120502,     // error while testing accessing FPGA
        /// <summary>
        /// FPGA read.
        /// </summary>
        ERRHAL_FPGAREAD = -120503,       // error while reading from FPGA
        /// <summary>
        /// FPGA write.
        /// </summary>
        ERRHAL_FPGAWRITE = -120504,      // error while writing to FPGA
        /// <summary>
        /// I2C init in the FPGA.
        /// </summary>
        ERRHAL_FPGAINITI2C = -120505,    // error while resetting i2c in FPGA
        /// <summary>
        /// I2C reset in the FPGA.
        /// </summary>
        ERRHAL_FPGARSTI2C = -120506,     // error while resetting i2c in FPGA
        /// <summary>
        /// HZR reset in the FPGA.
        /// </summary>
        ERRHAL_FPGARSTHZR = -120507,     // error while resetting HZR in FPGA
        /// <summary>
        /// Memory mapping the FPGA.
        /// </summary>
        ERRHAL_FPGAMMAP = -120509,       // error while mmapping FPGA
        /// <summary>
        /// Unmapping the FPGA.
        /// </summary>
        ERRHAL_FPGAMUNMAP = -120510,     // error while munmapping FPGA
        /// <summary>
        /// FPGA time read.
        /// </summary>
        ERRHAL_FPGAGETTIME = -120511,    // error while getting time from FPGA
        /// <summary>
        /// FPGA reset.
        /// </summary>
        ERRHAL_FPGARESET = -120512,      // error while resetting FPGA 
        /// <summary>
        /// FPGA ioctl.
        /// </summary>
        ERRHAL_FPGAIOCTL = -120513,      // error while ioctl to FPGA
        #endregion FPGA Driver
        #region MSP Driver
        /// <summary>
        /// The MSP driver codes run from -120700 to -120824.
        /// </summary>
        ERRHAL_MSPGETTMP = -120700,      // get temperature
        /// <summary>
        /// Disabling overcurrent protection.
        /// </summary>
        ERRHAL_MSPDISOVRCURRPROT = -120701,     // disable Overcurrent protection
        /// <summary>
        /// Reading all switches.
        /// </summary>
        ERRHAL_MSPGETALLSWITCHES = -120702,     // get all switches
        /// <summary>
        /// Setting all switches.
        /// </summary>
        ERRHAL_MSPSETALLSWITCHES = -120703,     // set all switches
        /// <summary>
        /// ADC or timer/counter measurement.
        /// </summary>
        ERRHAL_MSPMEAS = -120705,       // measure with ADC or timer/counter 
        /// <summary>
        /// Reading the control registers.
        /// </summary>
        ERRHAL_MSPRDCTRREG = -120710,   // read control registers
        /// <summary>
        /// Writing the control registers.
        /// </summary>
        ERRHAL_MSPWRCTRREG = -120715,   // write control registers
        /// <summary>
        /// Setting a register bit.
        /// </summary>
        ERRHAL_MSPWRREGBIT = -120720,   // set specified register bit
        /// <summary>
        /// Shunt resistance.
        /// </summary>
        ERRHAL_MSPSETSHUNT = -120721,   // set shunt resistance
        /// <summary>
        /// Variant voltage setting. -120824 below also concerns the variant.
        /// </summary>
        ERRHAL_MSPSETVARIANT = -120722, // set max voltage within 22,5 V < 60V
        /// <summary>
        /// Wiring in the MSP.
        /// </summary>
        ERRHAL_MSPSETWIRING = -120723, // set wiring within MSP
        /// <summary>
        /// Writing the info structure.
        /// </summary>
        ERRHAL_MSPWRINFO = -120725,     // write info structure
        /// <summary>
        /// Reading the info structure.
        /// </summary>
        ERRHAL_MSPRDINFO = -120730,     // read info structure
        /// <summary>
        /// Setting the poti.
        /// </summary>
        ERRHAL_MSPSETPOTI = -120740,    // set poti within MSP
        /// <summary>
        /// Reading the poti.
        /// </summary>
        ERRHAL_MSPGETPOTI = -120745,    // get poti within MSP
        /// <summary>
        /// Serial read.
        /// </summary>
        ERRHAL_MSPGETSLNUM = -120750,   // get serial
        /// <summary>
        /// Software version.
        /// </summary>
        ERRHAL_MSPGETVERSION = -120755,   // get software version
        /// <summary>
        /// MSP status.
        /// </summary>
        ERRHAL_MSPGETSTAT = -120756,   // get MSP status
        /// <summary>
        /// Limited sensor supply trigger.
        /// </summary>
        ERRHAL_MSPGETLIMITEDSENSORSUPPLY = -120757,   // get MSP trigger limited sensor supply
        /// <summary>
        /// MSP error value.
        /// </summary>
        ERRHAL_MSPGETERR = -120760,   // get error value from MSP
        /// <summary>
        /// The 1-wire codes are -120761 to -120780.
        /// </summary>
        ERRHAL_MSPDOOWRST = -120761,   // do 1-wire reset
        /// <summary>
        /// 1-wire mode.
        /// </summary>
        ERRHAL_MSPSETOWMODE = -120762,   // set 1-wire mode
        /// <summary>
        /// TEDS communication blocked by defective hardware.
        /// </summary>
        ERRHAL_TEDSCOM_NOT_POSSIBLE = -120763,   // TEDS communication not possible cause of defective hardware
        /// <summary>
        /// 1-wire device number.
        /// </summary>
        ERRHAL_MSPGETFOWNUM = -120765,      // get device number of 1-wire
        /// <summary>
        /// 1-wire data read.
        /// </summary>
        ERRHAL_MSPGETOWDAT = -120775,       // get 1-wire data 
        /// <summary>
        /// 1-wire data write.
        /// </summary>
        ERRHAL_MSPSETOWDAT = -120780,       // set 1-wire data 
        /// <summary>
        /// Beep.
        /// </summary>
        ERRHAL_MSPBEEP = -120796,   // do Beep
        /// <summary>
        /// Verified block programming.
        /// </summary>
        ERRHAL_MSPPRGBLKV = -120800,    // program block verified
        /// <summary>
        /// Block programming.
        /// </summary>
        ERRHAL_MSPPRGBLK = -120805,     // program block
        /// <summary>
        /// EEPROM block read.
        /// </summary>
        ERRHAL_MSPRDBLK = -120810,      // read EEPROM block
        /// <summary>
        /// EEPROM block read from the pre-buffer.
        /// </summary>
        ERRHAL_MSPPRERDBLK = -120811,   // read EEPROM block from ioctl pre buffer
        /// <summary>
        /// The RFID EEPROM codes include -120815, -120816 and -120818 to -120822.
        /// </summary>
        ERRHAL_MSPRDRFID = -120815,     // read EEPROM via rfid
        /// <summary>
        /// RFID write.
        /// </summary>
        ERRHAL_MSPWRRFID = -120816,   // write EEPROM via rfid
        /// <summary>
        /// LED mode.
        /// </summary>
        ERRHAL_MSPSETLED = -120817,   // Set mode of Led - Caution: may cause mode switching
        /// <summary>
        /// RFID read with no device.
        /// </summary>
        ERRHAL_MSPRD_NO_RFID = -120818,       // EEPROM via rfid receiving no device
        /// <summary>
        /// RFID read returning an error code.
        /// </summary>
        ERRHAL_MSPRD_ERR_RFID = -120819,      // EEPROM via rfid receiving error code
        /// <summary>
        /// RFID EEPROM size.
        /// </summary>
        ERRHAL_MSP_EEPROM_SIZE = -120820,      // EEPROM via rfid wrong size
        /// <summary>
        /// RFID EEPROM write.
        /// </summary>
        ERRHAL_MSPWR_EEPROM = -120821,     // EEPROM via rfid write error
        /// <summary>
        /// RFID EEPROM read.
        /// </summary>
        ERRHAL_MSPRD_EEPROM = -120822,     // EEPROM via rfid read error
        /// <summary>
        /// ADC low-power mode.
        /// </summary>
        ERRHAL_MSP_SET_ADC_LPM = -120823,     // set ADC in lpm
        /// <summary>
        /// Variant selection.
        /// </summary>
        ERRHAL_MSP_SET_VARIANT = -120824,     // set MSP module to V31 or V50 variant
        #endregion MSP Driver
        #region SPI Driver
        /// <summary>
        /// The SPI driver codes are -120900 to -120910.
        /// </summary>
        ERRHAL_SPISETDACPLL = -120900,     // set DAC for PLL locking
        /// <summary>
        /// Opening the SPI driver.
        /// </summary>
        ERRHAL_SPIOPENDRV = -120905,      // error open driver for SPI
        /// <summary>
        /// The name says SS while the trailing text talks about closing; the value is what gets
        /// matched.
        /// </summary>
        ERRHAL_SPISETSS = -120910,      // error close driver for SPI
        #endregion SPI Driver

        #region MAX11054 Driver

        /// <summary>
        /// These names say MAX11245 while the region label says MAX11054; the values -120950 to
        /// -120952 are what gets matched.
        /// </summary>
        ERRHAL_MAX11245_REG_ACCESS = -120950,
        /// <summary>
        /// Command register busy.
        /// </summary>
        ERRHAL_MAX11245_CMD_REG_BUSY = -120951,
        /// <summary>
        /// Power down failed.
        /// </summary>
        ERRHAL_MAX11245_UNABLE_TO_POWER_DOWN = -120952, // May depend on driver timeout setting
        #endregion MAX11054 Driver
        #endregion ERR_HAL

        /// <summary>
        /// The adjustment codes are -130490 to -130494.
        /// </summary>
        ERR_ADJUST_VALUE_OUT_OF_RANGE = -130490, // adjust value out of range
        /// <summary>
        /// Adjustment timeout.
        /// </summary>
        ERR_ADJUSTMENT_TIMEOUT = -130491, // adjustment timeout
        /// <summary>
        /// Adjustment cancelled.
        /// </summary>
        ERR_ADJUSTMENT_CANCELLED = -130492, // adjustment cancelled
        /// <summary>
        /// Zero value out of range.
        /// </summary>
        ERR_ADJUST_ZERO_VALUE_OUT_OF_RANGE = -130493, // adjust zero value out of range
        /// <summary>
        /// Calibration value out of range.
        /// </summary>
        ERR_ADJUST_CAL_VALUE_OUT_OF_RANGE = -130494, // adjust cal value out of range

        /// <summary>
        /// -130500, -130505 and -130510 cover the calculation helpers.
        /// </summary>
        ERR_HAL_CALCAL = -130500,       // calcCalibVal finds no valid data
        /// <summary>
        /// Measured value calculation.
        /// </summary>
        ERR_HAL_CALMEAS = -130505,      // calcMeasVal finds no valid data
        /// <summary>
        /// Phase correction.
        /// </summary>
        ERR_HAL_CORRECTPHASE = -130510,      // findValAt finds no valid data
        /// <summary>
        /// PT coefficient calculation.
        /// </summary>
        ERR_HAL_CALC_PT_COEFFS = -130513,      // calc_pt_coeffs finds no valid data
        /// <summary>
        /// A mirrored pair: -130515 means the settings were not all applied, +130515 means some
        /// were changed.
        /// </summary>
        ERR_HAL_ACTIVATESET = -130515,         // not all settings could be set equally
        /// <summary>
        /// Positive twin of -130515.
        /// </summary>
        WARN_HAL_ACTIVATESET = 130515,         // some settings had to be changed
        /// <summary>
        /// Set zero warnings are 130517 and 130518.
        /// </summary>
        WARN_SET_ZERO_INCL_ANALOGOUT = 130517,         // Some settings are to override due to Set Zero Fct.
        /// <summary>
        /// Set zero related warning.
        /// </summary>
        WARN_SET_ZERO = 130518,         // Some settings are too force to have an effect on Set Zero
        /// <summary>
        /// Signal not available.
        /// </summary>
        WARN_SIG_NOT_AVAILABLE = 130519,         // Signal is  NOT available
        /// <summary>
        /// RMS period adjusted.
        /// </summary>
        WARN_ADJUST_RMS_PERIOD = 130522,    // adjust rms period
        /// <summary>
        /// A circular reference is refused.
        /// </summary>
        ERRHAL_LOOP = -130524,         // loop hierarchy error (no circular reference permitted)
        /// <summary>
        /// Strain gauge correction temperature.
        /// </summary>
        ERRHAL_CORRTEMPERATURE = -130526,// corr temperature for strain gage circuit
        /// <summary>
        /// The cold junction pair differs by one: error -130528, warning +130529.
        /// </summary>
        ERRHAL_COLDJUNCTION = -130528,// Use of cold junction compensation but no cold junction adjustment was done
        /// <summary>
        /// Warning twin of -130528.
        /// </summary>
        WARN_COLDJUNCTION_INITJUST_MISSING = 130529,// Use of cold junction compensation but no cold junction adjustment was done
        /// <summary>
        /// Autoadjust.
        /// </summary>
        ERRHAL_AUTOADJUST = -130530,         // Error occurred in autoadjust
        /// <summary>
        /// External adaptor handling. -1014334 further down covers the same subject at another
        /// level.
        /// </summary>
        ERRHAL_EXTERNAL_ADAPTOR = -130532,// error occured handling external adaptor
        /// <summary>
        /// Wrong channel type.
        /// </summary>
        ERRHAL_WRONG_CHANTYPE = -130560,
        /// <summary>
        /// HAL function not supported. ERR_NOT_SUPPORTED (-110) is a separate code.
        /// </summary>
        ERRHAL_NOT_SUPPORTED = -130600,        // hal function not supported
        /// <summary>
        /// Writing to a connector that is not enabled.
        /// </summary>
        ERR_CONNECTOR_NOT_ENABLED = -130610,  // trying to write data to a connector that is not enabled
        /// <summary>
        /// Positive value, so a warning.
        /// </summary>
        WARN_6_WIRING_POSSIBLE = 130620,    // 6-wiring for scm not possible
        /// <summary>
        /// The broken wiring codes are -130622 and -130623. The name gives the value; the trailing
        /// text numbers it differently.
        /// </summary>
        ERR_WIRING_2_BROKEN = -130622,// wiring 1 broken
        /// <summary>
        /// Broken wiring, second code.
        /// </summary>
        ERR_WIRING_3_BROKEN = -130623,// wiring 2 broken
        #region INTERPOLATION
        /// <summary>
        /// The interpolation codes are -130700 to -130705; -130702 is unused.
        /// </summary>
        ERRHAL_INTERPOLENABLE = -130700, // enable interpolation error
        /// <summary>
        /// Interpolation channel init.
        /// </summary>
        ERRHAL_INTERPOLINIT = -130701, // interpol channel init error
        /// <summary>
        /// Interpolation data rate.
        /// </summary>
        ERRHAL_INTERPOLSETDATARATE = -130703, // setting interpolation data rate error
        /// <summary>
        /// Interpolation scale overflow.
        /// </summary>
        ERRHAL_INTERPOLSETSKALINGOVERFLOW = -130704, // setting interpolation scale overflow error
        /// <summary>
        /// Target scaling not reachable.
        /// </summary>
        ERRHAL_INTERPOLSETSCALING = -130705, // not possible to interpolate to the target scaling
        #endregion INTERPOLATION
        #region DAC SCALING
        /// <summary>
        /// Per the trailing text, all DACs are deactivated on these errors.
        /// </summary>
        ERRHAL_SCALDACNULL = -130706, // scaling dac zero point wrong - note all dac will be deactivated - surity
        /// <summary>
        /// DAC gain, same consequence as the zero point code above.
        /// </summary>
        ERRHAL_SCALDACGAIN = -130707, // scaling dac gain wrong - note all dac will be deactivated - surity
        /// <summary>
        /// The MX410 names are mirrored pairs at ±130708 and ±130709, while the trailing text
        /// refers to another module.
        /// </summary>
        ERRHAL_SCALDACNULL_MX410 = -130708, //  scaling dac zero point wrong for mx1600 also lower channel is deactivated
        /// <summary>
        /// Positive twin of -130708.
        /// </summary>
        WARNHAL_SCALDACNULL_MX410 = 130708, //  scaling dac zero point wrong for mx1600 also lower channel is deactivated
        /// <summary>
        /// DAC gain, mirrored at +130709.
        /// </summary>
        ERRHAL_SCALDACGAIN_MX410 = -130709, // scaling dac gain wrong for mx1600 also lower channel is deactivated - 
        /// <summary>
        /// Positive twin of -130709.
        /// </summary>
        WARNHAL_SCALDACGAIN_MX410 = 130709, // scaling dac gain wrong - for mx1600 also lower channel is deactivated
        #endregion DAC SCALING

        /// <summary>
        /// Positive: a warning, details in the log.
        /// </summary>
        WARN_CONFIGURE_FIREWIRE_FUNCTIONBLOCK = 132000, // Configure Firewire functionblock - see log for details

        /// <summary>
        /// Error for creating the function block, one above the warning in magnitude.
        /// </summary>
        ERR_CREATE_FIREWIRE_FUNCTIONBLOCK = -132001, // Creating functionblock to DSP access for Firmwaremodule - see log for details

        /// <summary>
        /// The kernel driver codes are -140020 to -140025.
        /// </summary>
        ERR_RT_IOCTL = -140020, //  Error in driver IOCTL
        /// <summary>
        /// Copying from kernel to user space.
        /// </summary>
        ERR_RT_COPY_TO_USER = -140024, // Error copy data from kernel to user space
        /// <summary>
        /// Copying from user to kernel space.
        /// </summary>
        ERR_RT_COPY_FROM_USER = -140025,// Error copy data from user to kernel space
        /// <summary>
        /// [Error]
        /// </summary>
        ERR_TEDS_PROPERTY_NOT_FOUND = -160002, //Property not found
        /// <summary>
        /// The TEDS property codes use -160xxx, apart from the -105xxx TEDS access block.
        /// </summary>
        ERR_TEDS_DATA_CORRUPT = -160010, //  TEDS data corrupt
        /// <summary>
        /// No discrete signal configuration.
        /// </summary>
        ERR_TEDS_NO_DISCSIGCONFIG = -160020, //  TEDS no discrete signal configuration found
        /// <summary>
        /// No electrical signal type.
        /// </summary>
        ERR_TEDS_NO_ELECSIGTYPE = -160021, //  TEDS no electrical signal type found
        /// <summary>
        /// No mapping method.
        /// </summary>
        ERR_TEDS_NO_MAPMETH = -160022, //  TEDS no mapping method found
        /// <summary>
        /// Calibration curve domain.
        /// </summary>
        ERR_TEDS_CALCURVE_DOMAIN_INVALID = -160023, //  TEDS calibration curve domain setting is invalid
        /// <summary>
        /// Calibration table domain.
        /// </summary>
        ERR_TEDS_CALTABLE_DOMAIN_INVALID = -160024, //  TEDS calibration table domain setting is invalid

        /// <summary>
        /// -165000 to -165003 are the generic "not supported" codes.
        /// </summary>
        ERR_TYPE_NOT_SUPPORTED = -165000, // (not supported) Type is not supported
        /// <summary>
        /// Selection not supported.
        /// </summary>
        ERR_SELECTION_NOT_SUPPORTED = -165001, // (not supported) Selection is not supported
        /// <summary>
        /// Its name differs from ERR_MATHTYPE_NOT_SUPPORTED (-185100) only by an underscore. Pick
        /// by value.
        /// </summary>
        ERR_MATH_TYPE_NOT_SUPPORTED = -165002, // (not supported) Math driver configuration is not supported
        /// <summary>
        /// Only one connector possible.
        /// </summary>
        ERR_ONLY_SINGLE_CONNECTOR_POSSIBLE = -165003, // Only single connector possible

        /// <summary>
        /// Bit limits are in the trailing text: 511 here, 63 for the -1014235 to -1014238 group.
        /// </summary>
        ERR_CAN_DECODER_MODESTARTBIT_511 = -178000, //  CAN decoder mode startbit out of range
        /// <summary>
        /// CAN decoder start bit.
        /// </summary>
        ERR_CAN_DECODER_STARTBIT_511 = -178001, //  CAN decoder startbit out of range
        /// <summary>
        /// CAN mode not supported.
        /// </summary>
        ERR_CAN_MODE_NOT_SUPPORTED = -178010,  // set CAN mode not supported
        /// <summary>
        /// Mirrored pairs at ±178011 and ±178012.
        /// </summary>
        ERR_CAN_FDFRAME_ONLY_CLASSICAL_SUPPORTED = -178011, // only classical format is supported
        /// <summary>
        /// Positive twin of -178011.
        /// </summary>
        WARN_CAN_FDFRAME_ONLY_CLASSICAL_SUPPORTED = 178011, // only classical format is supported
        /// <summary>
        /// Classical-only, "available" variant.
        /// </summary>
        ERR_CAN_FDFRAME_ONLY_CLASSICAL_AVAILABLE = -178012, // only classical format available
        /// <summary>
        /// Positive twin of -178012.
        /// </summary>
        WARN_CAN_FDFRAME_ONLY_CLASSICAL_AVAILABLE = 178012, // only classical format available
        /// <summary>
        /// Retransmission setting.
        /// </summary>
        ERR_CAN_ONLY_ENDLESS_RETRANSMISSION_SUPPORTED = -178013, // only endless retransmission is supported
        /// <summary>
        /// Retransmission range.
        /// </summary>
        ERR_CAN_RETRANSMISSION_OUT_OF_RANGE = -178014, // only retransmission switched off and on available
        /// <summary>
        /// Transmit byte hex value.
        /// </summary>
        ERR_CAN_TRANSMIT_BYTE_NOT_VALID_HEX_VALUE = -178020, // transmit byte wrong hex value

        /// <summary>
        /// Fieldbus parameter codes.
        /// </summary>
        ERR_ETHERCAT_PARAMETERS = -179800, // EtherCAT parameters wrong
        /// <summary>
        /// ProfiNET parameters: mirrored at ±179850.
        /// </summary>
        ERR_PROFINET_PARAMETERS = -179850, // ProfiNET parameters wrong
        /// <summary>
        /// Positive twin of -179850: the parameters were changed, not refused.
        /// </summary>
        WARN_PROFINET_PARAMETERS = 179850, // ProfiNET parameters changed
        /// <summary>
        /// ProfiNET parameter timeout.
        /// </summary>
        ERR_PROFINET_PARAM_TIMEOUT = -179851, // ProfiNET parameter have no effect because no watchdog present in the network
        /// <summary>
        /// Additional connector mode not supported.
        /// </summary>
        ERR_ADDCONN_MODE_NOT_SUPPORTED = -179900, // ESI_MODE_HIGH_ACCURACY_TIMEROW only supported with EtherCAT communication!

        /// <summary>
        /// The analog output warnings are 179901 to 179905, clamping values to their limits.
        /// </summary>
        WARN_ANALOG_OUT_GUARD_TIMEOUT = 179901,
        /// <summary>
        /// Timeout voltage clamped to the maximum.
        /// </summary>
        WARN_ANALOG_OUT_ONTIMEOUT_VOLTAGE_MAX_POSSIBLE = 179902,
        /// <summary>
        /// Timeout voltage clamped to the minimum.
        /// </summary>
        WARN_ANALOG_OUT_ONTIMEOUT_VOLTAGE_MIN_POSSIBLE = 179903,
        /// <summary>
        /// Guard time clamped to the minimum.
        /// </summary>
        WARN_ANALOG_OUT_GUARDTIME_MIN_POSSIBLE = 179904,
        /// <summary>
        /// Guard time clamped to the maximum.
        /// </summary>
        WARN_ANALOG_OUT_GUARDTIME_MAX_POSSIBLE = 179905,
        /// <summary>
        /// Analog output mode.
        /// </summary>
        ERR_ANALOG_OUT_MODE_NOT_SUPPORTED = -179910,
        /// <summary>
        /// General analog output warning.
        /// </summary>
        WARN_ANALOG_OUT = 179911,
        /// <summary>
        /// Scaling not supported, so disabled.
        /// </summary>
        WARN_ANALOG_OUT_SCALING_NOT_SUPPORTED_DISABLED = 179914,

        /// <summary>
        /// Analog output is refused while the input uses polynomial scaling; -1014121 covers the
        /// reverse case.
        /// </summary>
        ERR_ANALOGOUT_NOT_AVAILABLE_IF_ANALOGIN_POLYNOMIAL_SCALING = -179915, // analogout not available if analogin polynomial scaling activated

        /// <summary>
        /// The digital I/O codes are -179919 to -179922.
        /// </summary>
        ERR_DIGITALIO_MODE_NOT_OUTPUT = -179919,       // digital io mode not output
        /// <summary>
        /// Digital I/O mode not supported.
        /// </summary>
        ERR_DIGITALIO_MODE_NOT_SUPPORTED = -179920,       // digital io mode not supported
        /// <summary>
        /// Trigger level too low.
        /// </summary>
        ERR_DIGITALIO_TRIGGER_LEVEL_TOO_LOW = -179921,       // digital io trigger level low
        /// <summary>
        /// Trigger level too high.
        /// </summary>
        ERR_DIGITALIO_TRIGGER_LEVEL_TOO_HIGH = -179922,       // digital io trigger level high

        /// <summary>
        /// Digital I/O is an input.
        /// </summary>
        WARN_SET_DIGITAL_IO_IS_INPUT = 179930, // digital io is configured as an input
        /// <summary>
        /// Digital I/O is connected to a target.
        /// </summary>
        WARN_SET_DIGITAL_IO_IS_CONNECTED = 179931, // digital io is connected to a target

        /// <summary>
        /// A mask result has to fit in 64 bits.
        /// </summary>
        ERR_MASK_RESULT_LONGER_THAN_64_BITS = -179937, //  mask result not fit into 64 bit
        /// <summary>
        /// A mask may contain only binary digits.
        /// </summary>
        ERR_MASK_SYNTAX = -179938, //  wrong mask syntax, only binary signs
        /// <summary>
        /// Delta must be greater than zero.
        /// </summary>
        ERR_DELTA_MUST_BE_GREATER_THAN_ZERO = -179939, //  Delta must be greater than zero!
        /// <summary>
        /// Divisor check: -179940 refuses, +179940 reports a zero setting.
        /// </summary>
        ERR_DIVISOR_MUST_BE_GREATER_THAN_ZERO = -179940, //  Divisor must be greater than zero!
        /// <summary>
        /// Positive twin of -179940.
        /// </summary>
        WARN_DIVISOR_SET_TO_ZERO = 179940, //  Divisor must be greater than zero!
        /// <summary>
        /// CAN listen only.
        /// </summary>
        ERR_CAN_LISTEN_ONLY = -179941, // set listen only
        /// <summary>
        /// CAN transmit not possible.
        /// </summary>
        WARN_CAN_TRANSMIT_LISTEN_ONLY = 179943, // CAN transmit not possible or CAN channel in listen only

        /// <summary>
        /// Timer warnings: 179944 rounds to the nearest supported value, 179945 clamps to the
        /// minimum.
        /// </summary>
        WARN_TIMER_SET_TO_NEAREST_POSSIBLE = 179944, // Warning: Given interval is between two supported values, set to nearest possible value
        /// <summary>
        /// Timer clamped to the minimum.
        /// </summary>
        WARN_TIMER_SET_TO_MINIMUM_POSSIBLE = 179945, // Warning: Given interval is below minimum possible value, set to minimum possible value

        /// <summary>
        /// The CCP codes are -179950 to -179952.
        /// </summary>
        ERR_CAN_CCP_DBC_DATA_INVALID = -179950, // DBC file not valid
        /// <summary>
        /// Logger creation.
        /// </summary>
        ERR_CAN_CCP_ERROR_CREATING_LOGGER = -179951, // CAN IDs of CCP command or response not valid
        /// <summary>
        /// CCP module not initialised.
        /// </summary>
        ERR_CAN_CCP_NOT_INITIALIZED = -179952, // CCP module not initialized from TEDS or setModuleCcp(...)

        /// <summary>
        /// Math type not supported; see ERR_MATH_TYPE_NOT_SUPPORTED (-165002) for the similarly
        /// named code.
        /// </summary>
        ERR_MATHTYPE_NOT_SUPPORTED = -185100, // mathematic type not supported
        /// <summary>
        /// Check the additional function parameters.
        /// </summary>
        WARN_CHECK_ADDFUNC_PARAMETERS = 185101, // check addfunc parameters
        /// <summary>
        /// Math disabled because the signal reference is off.
        /// </summary>
        WARN_MATH_DISABLED_SIGNALREFERENCE_OFF = 185102,
        /// <summary>
        /// Peak disabled because the signal reference is off.
        /// </summary>
        WARN_PEAK_DISABLED_SIGNALREFERENCE_OFF = 185103,
        /// <summary>
        /// Peak disabled: warning +185104.
        /// </summary>
        WARN_PEAK_DISABLED_ANALOGIN_SCALING_NOT_POSSIBLE = 185104, // peak disabled because analog in scaling not possible
        /// <summary>
        /// Peak not possible: error -185105, one above the warning in magnitude.
        /// </summary>
        ERR_PEAK_NOT_POSSIBLE_ANALOGIN_SCALING = -185105, // peak not possible because analog in scaling

        /// <summary>
        /// -185309 rejects a time of zero or below, -185310 only a negative one.
        /// </summary>
        ERR_TIME_NEGATIVE_OR_ZERO = -185309, // Bleed time negative
        /// <summary>
        /// Negative time only.
        /// </summary>
        ERR_TIME_NEGATIVE = -185310, // revetion time negative
        /// <summary>
        /// RMS period clamped to the minimum.
        /// </summary>
        WARN_MATH_RMS_PERIOD_CHANGED_TO_MIN = 185311, //  rms adjust to min
        /// <summary>
        /// The rotational vibration warnings are 185317 to 185320.
        /// </summary>
        WARN_MATH_ROTVIBE_OUTPUTFILTER_SWITCHED_OFF = 185317,
        /// <summary>
        /// High pass aligned because of the output filter.
        /// </summary>
        WARN_MATH_ROTVIBE_OUPUT_HIGHPASS_ALIGNED = 185318, // Warning: Highpass adjusted because output_filter
        /// <summary>
        /// Filter switched off.
        /// </summary>
        WARN_MATH_ROTVIBE_FILTER_SWITCHED_OFF = 185319,
        /// <summary>
        /// High pass aligned.
        /// </summary>
        WARN_MATH_ROTVIBE_HIGHPASS_ALIGNED = 185320, // Warning: Highpass adjusted because input_measvalindex_freq* to high!

        /// <summary>
        /// Math scaling factor zero.
        /// </summary>
        WARN_MATH_SCALINGFACTOR_ZERO = 185322,
        /// <summary>
        /// Pulses per round have to be at least one.
        /// </summary>
        ERR_MATH_PULSESPERROUND_LESS_THAN_1 = -185323,
        /// <summary>
        /// Integrator not enabled.
        /// </summary>
        ERR_MATH_INTEGRATOR_NOT_ENABLED = -185324,
        /// <summary>
        /// Math unit not enabled: mirrored at ±185325.
        /// </summary>
        ERR_MATH_UNIT_NOT_ENABLED = -185325,
        /// <summary>
        /// Positive twin of -185325.
        /// </summary>
        WARN_MATH_UNIT_NOT_ENABLED = 185325,
        /// <summary>
        /// PID mode not supported.
        /// </summary>
        ERR_MATH_PID_MODE_NOT_SUPPORTED = -185326,// PID math mode not supported
        /// <summary>
        /// Segment count too small.
        /// </summary>
        ERR_SEGMENT_COUNT_TOO_SMALL = -185327,// the number of axis segments > 1
        /// <summary>
        /// Segment count too big; the trailing text gives the limit of 25.
        /// </summary>
        ERR_SEGMENT_COUNT_TOO_BIG = -185328,// the number of axis segments have to be <= 25
        /// <summary>
        /// The refused-parameter codes -185396 to -185398 discard all changes.
        /// </summary>
        ERR_MATH_PARAM_REFUSED = -185396, // math function not refused - all changes will be discarded
        /// <summary>
        /// Peak parameters refused.
        /// </summary>
        ERR_PEAK_PARAM_REFUSED = -185397, // peak function not refused - all changes will be discarded
        /// <summary>
        /// Gate parameters refused.
        /// </summary>
        ERR_GATE_PARAM_REFUSED = -185398, // gate function not refused - all changes will be discarded

        /// <summary>
        /// The test signal codes run from -185400 to -185499.
        /// </summary>
        ERR_TESTSIGNAL_MODE_NOT_SUPPORTED = -185400,  // signal generation mode not supported
        /// <summary>
        /// Test signal generation not supported.
        /// </summary>
        ERR_TESTSIGNAL_NOT_SUPPORTED = -185401, // signal generation not supported
        /// <summary>
        /// Amplitude type.
        /// </summary>
        ERR_TESTSIGNAL_AMPLITUDETYPE_NOT_SUPPORTED = -185402, // test signal amplitude type not supported
        /// <summary>
        /// Amplitude level limits.
        /// </summary>
        ERR_TESTSIGNAL_AMPLITUDE_LEVEL_MIN_MAX = -185403, // test signal amplitude level min must be greater than min+amplitude
        /// <summary>
        /// Peak to peak delta.
        /// </summary>
        ERR_TESTSIGNAL_AMPLITUDE_PEAKPEAK_DELTA = -185404, // test signal amplitude range out of range
        /// <summary>
        /// Division by zero in the test signal calculation.
        /// </summary>
        ERR_TESTSIGNAL_ZERO_DIVISION = -185405, // test signal zero division in calculation cause of values
        /// <summary>
        /// Frequency not supported by the hardware.
        /// </summary>
        ERR_TESTSIGNAL_FREQUENCY = -185407, // test signal frequency not supported by hardware
        /// <summary>
        /// Wrong index.
        /// </summary>
        ERR_TESTSIGNAL_WRONG_INDEX = -185410, // test signal hardware error cause of wrong index
        /// <summary>
        /// Duty cycle clamped to the minimum.
        /// </summary>
        WARN_TESTSIGNAL_DUTYCYCLE_SET_TO_MIN = 185412, // Test amplitude set to min due to DC
        /// <summary>
        /// Duty cycle clamped to the maximum.
        /// </summary>
        WARN_TESTSIGNAL_DUTYCYCLE_SET_TO_MAX = 185413, // Test amplitude set to max due to DC
        /// <summary>
        /// Phase clamped to the minimum.
        /// </summary>
        WARN_TESTSIGNAL_PHASE_SET_TO_MIN = 185414, // Test amplitude set to min due to phase
        /// <summary>
        /// Phase clamped to the maximum.
        /// </summary>
        WARN_TESTSIGNAL_PHASE_SET_TO_MAX = 185415, // Test amplitude set to max due to phase
        /// <summary>
        /// Output voltage out of range.
        /// </summary>
        ERR_TESTSIGNAL_VOLTAGE_OUT_OF_RANGE = -185416, // The mX1616 out impedance is only about 240 Ohm load

        /// <summary>
        /// The arbitration codes are -185420 to -185423.
        /// </summary>
        ERR_TESTSIGNAL_ARBITRATION_SOURCETYPE_NOT_SUPPORTED = -185420, // testsignal arbitration source type not supported
        /// <summary>
        /// Run mode.
        /// </summary>
        ERR_TESTSIGNAL_ARBITRATION_RUNMODE_NOT_SUPPORTED = -185421, // testsignal arbitration run mode not supported
        /// <summary>
        /// Repetition rate.
        /// </summary>
        ERR_TESTSIGNAL_ARBITRATION_REPETITIONRATE_NOT_SUPPORTED = -185422, // testsignal arbitration repetition rate not supported
        /// <summary>
        /// Burst mode.
        /// </summary>
        ERR_TESTSIGNAL_ARBITRATION_BURSTMODE_NOT_SUPPORTED = -185423, // testsignal arbitration burst mode not supported
        /// <summary>
        /// Arbitration needs constant test signals.
        /// </summary>
        ERR_TESTSIGNAL_NOT_ACTIVE_OR_NOT_CONSTANT = -185430, // testsignal arbitration requires constant testsignals

        /// <summary>
        /// Signal generator mode.
        /// </summary>
        ERR_SIGNAL_GENERATOR_MODE_NOT_SUPPORTED = -185440, // Signal generator mode not supported
        /// <summary>
        /// Signal generator not enabled.
        /// </summary>
        ERR_SIGNAL_GENERATOR_NOT_ENABLED = -185441, // Signal generator not enabled

        /// <summary>
        /// Test signal refused; all changes discarded.
        /// </summary>
        ERR_TESTSIGNAL_PARAM_REFUSED = -185499, // testsignal refused - all changes will be discarded

        /// <summary>
        /// From here on the magnitudes exceed a million and no longer fall in numeric order. The
        /// declaration order has no effect on any value.
        /// </summary>
        WARN_MODULE_NOT_READY_FOR_FIELDBUS_ACQ = 1515710, // Warning module not configure for fieldbus mode
        /// <summary>
        /// The EtherCAT codes are -1515700 to -1515708, errors and warnings mixed.
        /// </summary>
        ERR_ECAT_FUNCTIONBLOCK_SET_PDO_STATUS = -1515708, // Could not get sync manager setup from driver
        /// <summary>
        /// PDO index.
        /// </summary>
        ERR_ECAT_FUNCTIONBLOCK_SET_PDO_INDEX = -1515707, // Could not get index from driver
        /// <summary>
        /// Sync manager configuration.
        /// </summary>
        ERR_ECAT_FUNCTIONBLOCK_CREATE_PROBLEM = -1515706, // Could not create sync manager configuration
        /// <summary>
        /// Requested RT signal not available.
        /// </summary>
        ERR_ECAT_RTSIGNALE_NOT_VALID = -1515705, // Client requested RT signal currently not available
        /// <summary>
        /// Positive, so a warning.
        /// </summary>
        WARN_ECAT_DEMUX_SIGNALE_NOT_VALID = 1515704, // Try to address a demux element, which is not used in any channel
        /// <summary>
        /// Module not ready: a warning.
        /// </summary>
        WARN_ECAT_MODULE_PARAM_NOT_READY = 1515703, // Module not ready to transfer data
        /// <summary>
        /// Module status not readable.
        /// </summary>
        ERR_ECAT_MODULE_STATUS_NOT_READABLE = -1515702, // Error reading module status
        /// <summary>
        /// Signal list size corrected: a warning.
        /// </summary>
        WARN_ECAT_CORRECTED_FW_SIGNALE_LIST_SIZE = 1515701, // Correct signal list size of EtherCAT slave device because of system restrictions
        /// <summary>
        /// Signal limit reached.
        /// </summary>
        ERR_ECAT_COUNT_OF_FW_SIGNALS_LIMIT_REACHED = -1515700, // Maximum number of EtherCAT slave signals reached, switch channel off or release used signals

        /// <summary>
        /// NTP server not reached.
        /// </summary>
        ERR_NTP_SERVER_NOT_REACHED = -1515600, // NTP server not reached

        /// <summary>
        /// The firmware and calibration data codes are -1018006 to -1017988, ordered by neither
        /// sign nor value.
        /// </summary>
        ERR_FW_NO_NEC_CHANNEL = -1018005, //error of faulty isolation component
        /// <summary>
        /// Download to the client.
        /// </summary>
        ERR_FW_NO_NEC_DOWNLOAD = -1018006, //error of file download to client
        /// <summary>
        /// MSP channel.
        /// </summary>
        ERR_FW_NO_MSP_CHANNEL = -1018000, //error of faulty isolation component
        /// <summary>
        /// Positive: the excitation defaults were used.
        /// </summary>
        WARN_EXCITATIONCALIBRATION_DATA_MISSING = 1017998, //warning that eeprom data for meas of excitation are incomplete, therefore each setting of excitation defines a default setting
        /// <summary>
        /// Positive: the calibration defaults were used.
        /// </summary>
        WARN_CALCALIBRATION_DATA_MISSING = 1017997, //warning that eeprom data for setting calibration data are incomplete, therefore each DAC value defines a default setting
        /// <summary>
        /// Corrupt MSP calibration data.
        /// </summary>
        ERR_MSP_DATA_CORRUPT = -1017996, //error: corrupt calibration data from MSP
        /// <summary>
        /// Init justification from the MSP.
        /// </summary>
        ERR_INITJUST_FROM_MSP = -1017995, //error: corrupt ganoff data from MSP
        /// <summary>
        /// No valid init justification.
        /// </summary>
        ERR_NO_VALID_INITJUST = -1017993, //error: no valid init justification transmission
        /// <summary>
        /// Storing init justification.
        /// </summary>
        ERR_STORING_INITJUST = -1017992, //error: not possible to store initjust data
        /// <summary>
        /// Reading the data to be adapted.
        /// </summary>
        ERR_GETTING_INITJUST = -1017991, // error: not possible to get data from module to be adapted
        /// <summary>
        /// PLL voltage out of range.
        /// </summary>
        ERR_PLLVOL_OUTOFRANGE = -1017990, //error: pll voltage out of range
        /// <summary>
        /// PLL voltage corrupt.
        /// </summary>
        ERR_PLLVOL_CORRUPT = -1017989, //error: pll voltage corrupted
        /// <summary>
        /// PLL voltage transmission.
        /// </summary>
        ERR_PLLVOL_FROM_MSP = -1017988, //error: no valid pll transmission

        /// <summary>
        /// Data rate domain mode.
        /// </summary>
        ERR_DATA_RATE_DOMAIN_NOT_SUPPORTED = -1016100, // not supported data rate domain mode

        /// <summary>
        /// On the sys file codes -1016050 and -1016049 the file is not transferred.
        /// </summary>
        ERR_SYS_FILENAME = -1016050, // sys: firmware file name and file name in parameter do not match - file is not transferred
        /// <summary>
        /// File too large; not transferred.
        /// </summary>
        ERR_SYS_FILE_TOO_LARGE = -1016049, // sys: file to transfer is too large - file is not transferred
        /// <summary>
        /// Bad delivery.
        /// </summary>
        ERR_SYS_BAD_DELIVERY = -1016045, // sys: bad delivery avoid future updates
        /// <summary>
        /// Framework start.
        /// </summary>
        ERR_SYS_FRAMEWORK_START = -1016035, // sys: start framework error
        /// <summary>
        /// Watchdog open or close.
        /// </summary>
        ERR_SYS_OPEN_CLOSE_WD = -1016030, // sys: watchdog open or close failed
        /// <summary>
        /// Invalid time.
        /// </summary>
        ERR_SYS_INVALID_TIME = -1016025, // sys: Aktuator time invalid
        /// <summary>
        /// Too many event ids.
        /// </summary>
        ERR_SYS_TOO_MANY_EVENTS = -1016003, // sys: number of registered event ids is too big
        /// <summary>
        /// Handler creation.
        /// </summary>
        ERR_SYS_CREATING_OBJECT = -1016002, // sys: error in class containing handler creation 


        /// <summary>
        /// SPI codes -1015050 to -1015039.
        /// </summary>
        ERR_SPI_OPEN_DRIVER = -1015050, // Error opening driver
        /// <summary>
        /// DAC wakeup.
        /// </summary>
        ERR_SPI_WAKEUP_DAC = -1015049, // Could not wakeup DAC
        /// <summary>
        /// Writing digits to the driver buffer.
        /// </summary>
        ERR_SPI_WRITE_DRIVER_DIGITS = -1015048, // Could not write digits to driver buffer
        /// <summary>
        /// Write command to the driver.
        /// </summary>
        ERR_SPI_WRITE_DRIVER_COMMAND = -1015047, // Could not send write command to driver
        /// <summary>
        /// PLL locking activation.
        /// </summary>
        ERR_SPI_VOLT_OUTOF_RANGE = -1015040, // could not activate PLL locking
        /// <summary>
        /// PLL voltage DAC calibration.
        /// </summary>
        ERR_SPI_PLLDAC = -1015039, // Could not set voltage DAC calibration for PLL

        /// <summary>
        /// The sync codes are -1015033 to -1015009. The activation codes -1015029 to -1015025 each
        /// name one time source.
        /// </summary>
        ERR_SYNC_OPEN_DRIVER = -1015033, // error opening timer driver
        /// <summary>
        /// Time status data update.
        /// </summary>
        ERR_SYNC_ANY_TSD_PROBLEM = -1015032, // sync: An unknown problem occured while updating time status data
        /// <summary>
        /// Not all modules in sync.
        /// </summary>
        ERR_SYNC_NOT_ALL_MODULES_READY = -1015031, // sync: Time sync received from installation, not all modules are in sync
        /// <summary>
        /// Time source data invalid.
        /// </summary>
        ERR_SYNC_TIMESOURCE_DATA_NOT_VALID = -1015030, //sync: data received from timesource are invalid
        /// <summary>
        /// Sync source EtherCAT.
        /// </summary>
        ERR_SYNC_ACTIVATE_ETHERCAT = -1015029, // sync: not possible to set sync source to ethercat
        /// <summary>
        /// Sync source IRIG.
        /// </summary>
        ERR_SYNC_ACTIVATE_IRIG = -1015028, // sync: not possible to set sync source to irig
        /// <summary>
        /// Sync source PTP.
        /// </summary>
        ERR_SYNC_ACTIVATE_PTP = -1015027, // sync: not possible to set sync source to ptp
        /// <summary>
        /// Sync source NTP.
        /// </summary>
        ERR_SYNC_ACTIVATE_NTP = -1015026, // sync: not possible to set sync source to ntp
        /// <summary>
        /// Sync source auto.
        /// </summary>
        ERR_SYNC_ACTIVATE_AUTO = -1015025, // sync: not possible to set sync source to auto
        /// <summary>
        /// IP subnet mask syntax.
        /// </summary>
        ERR_PARAM_IP_SUBNETMASK_SYNTAX = -1015024, // ip subnetmask syntax wrong
        /// <summary>
        /// IP address syntax.
        /// </summary>
        ERR_PARAM_IP_ADDRESS_SYNTAX = -1015023, // ip address syntax wrong
        /// <summary>
        /// Time source not supported.
        /// </summary>
        ERR_PARAM_SYNC_TIMESOURCE_NOT_SUPPORTED = -1015022, // sync time source not supported
        /// <summary>
        /// Cycle difference too large.
        /// </summary>
        ERR_SYNC_CYCLEDIFF_TOO_LARGE = -1015021, // sync: cyclediff from timesource too large to synchronize a sampe clock
        /// <summary>
        /// Time sync not possible.
        /// </summary>
        ERR_SYNC_NOT_IN_SYNC = -1015009, // sync: Time sync not possible, not all modules are in sync


        /// <summary>
        /// Adjustment range invalid.
        /// </summary>
        ERR_ADJ_MEASRANGE_INVALID = -1014994,
        /// <summary>
        /// Adjustment range overrun.
        /// </summary>
        ERR_ADJ_MEASRANGE_OVERRUN = -1014993,
        /// <summary>
        /// Wrong connector for adjustment.
        /// </summary>
        ERR_ADJ_WRONG_CONNECTOR = -1014992, // system type cannot be defined

        /// <summary>
        /// Device not supported by the connector.
        /// </summary>
        ERR_CONN_WRONG_CONNECTOR = -1014801, // this device is not supported by the connector -  e.g. stress/strain scaling of QI amplifier

        /// <summary>
        /// The analog output codes are -1014603 to -1014600.
        /// </summary>
        ERR_ANALOGOUT_NOCONN = -1014603, // (not connected) Analog out cannot be connected to target
        /// <summary>
        /// Signal overflow.
        /// </summary>
        ERR_ANALOGOUT_SIGOVFL = -1014602, // (overflow) Signal of analog out is not applicable in analog out target
        /// <summary>
        /// Clipping of input values.
        /// </summary>
        ERR_ANALOGOUT_OCCF = -1014601, // Clipping of input values occured
        /// <summary>
        /// Range overflow.
        /// </summary>
        ERR_ANALOGOUT_OVFL = -1014600, // Range overflow

        /// <summary>
        /// The signal reference codes run from -1014515 to -1014487, mixed with others.
        /// </summary>
        ERR_SIGNALREFERENCE_DECODERINDEX_NOT_SUPPORTED = -1014515,// decoder index not supported

        /// <summary>
        /// Decoder index, local form.
        /// </summary>
        ERR_SIGNALREFERENCE_DECODERINDEX_LOCAL_NOT_SUPPORTED = -1014514, // local is not supported

        /// <summary>
        /// Signal generator index.
        /// </summary>
        ERR_SIGNALREFERENCE_SIGNALGENERATORINDEX_NOT_SUPPORTED = -1014513, // signal generator index not supported
        /// <summary>
        /// Signal generator index, local form.
        /// </summary>
        ERR_SIGNALREFERENCE_SIGNALGENERATORINDEX_LOCAL_NOT_SUPPORTED = -1014512,
        /// <summary>
        /// Digital I/O index, local form.
        /// </summary>
        ERR_SIGNALREFERENCE_DIGITALIOINDEX_LOCAL_NOT_SUPPORTED = -1014511,
        /// <summary>
        /// Peak index, local form.
        /// </summary>
        ERR_SIGNALREFERENCE_PEAKINDEX_LOCAL_NOT_SUPPORTED = -1014510, //  local is not supported
        /// <summary>
        /// Math index, local form.
        /// </summary>
        ERR_SIGNALREFERENCE_MATHINDEX_LOCAL_NOT_SUPPORTED = -1014509, //  local is not supported
        /// <summary>
        /// Alarm index, local form.
        /// </summary>
        ERR_SIGNALREFERENCE_ALARMINDEX_LOCAL_NOT_SUPPORTED = -1014508, //  local is not supported
        /// <summary>
        /// Connector, local form.
        /// </summary>
        ERR_SIGNALREFERENCE_CONNECTOR_LOCAL_NOT_SUPPORTED = -1014507, //  local is not supported
        /// <summary>
        /// Signal index, local form.
        /// </summary>
        ERR_SIGNALREFERENCE_SIGNALINDEX_LOCAL_NOT_SUPPORTED = -1014506, // local is not supported
        /// <summary>
        /// Signal reference cannot be created.
        /// </summary>
        ERR_SIGNALREFERENCE_CANNOT_CREATE = -1014505, // cannot create signalreference
        /// <summary>
        /// Unknown signal reference: mirrored at ±1014504.
        /// </summary>
        ERR_SIGNALREFERENCE_UNKNOWN = -1014504, // unknown
        /// <summary>
        /// Positive twin of -1014504.
        /// </summary>
        WARN_SIGNALREFERENCE_UNKNOWN = 1014504,

        /// <summary>
        /// Identical levels.
        /// </summary>
        ERR_PARAM_LEVELS_IDENTICAL = -1014503, // leves identical measvalindex_leveling

        /// <summary>
        /// Connector not supported.
        /// </summary>
        ERR_SIGNALREFERENCE_CONNECTOR_NOT_SUPPORTED = -1014502, // connector not supported
        /// <summary>
        /// Maximum signal index reached: a warning.
        /// </summary>
        WARN_MAX_ISO_SIGNALINDEX_REACHED = 1014501, // maximum signal index reached - configure only topology
        
        /// <summary>
        /// Signal index not supported.
        /// </summary>
        ERR_SIGNALREFERENCE_SIGNALINDEX_NOT_SUPPORTED=-1014500,// signal index not supported

        /// <summary>
        /// Index not supported.
        /// </summary>
        ERR_INDEX_NOT_SUPPORTED = -1014499,

        /// <summary>
        /// Signal type or syntax.
        /// </summary>
        ERR_SIGNALREFERENCE_SIGNALTYPE_NOT_SUPPORTED_OR_SYNTAX_ERROR = -1014498,
        /// <summary>
        /// Empty signal reference: a warning.
        /// </summary>
        WARN_SIGNALREFERENCE_EMPTY = 1014497,
        /// <summary>
        /// Module reference syntax.
        /// </summary>
        ERR_MODULEREFERENCE_SYNTAX = -1014496, // module reference with wrong syntax
        /// <summary>
        /// Peak index.
        /// </summary>
        ERR_SIGNALREFERENCE_PEAKINDEX_NOT_SUPPORTED = -1014495, // Peak index not supported
        /// <summary>
        /// Math index.
        /// </summary>
        ERR_SIGNALREFERENCE_MATHINDEX_NOT_SUPPORTED = -1014494, // Math index not supported
        /// <summary>
        /// Alarm index.
        /// </summary>
        ERR_SIGNALREFERENCE_ALARMINDEX_NOT_SUPPORTED = -1014493, // Alarm index not supported
        /// <summary>
        /// Module reference not local.
        /// </summary>
        ERR_MODULEREFERENCE_NOT_LOCAL = -1014492,
        /// <summary>
        /// Module reference not external.
        /// </summary>
        ERR_MODULEREFERENCE_NOT_EXTERNAL = -1014491,
        /// <summary>
        /// Signal reference syntax.
        /// </summary>
        ERR_SIGNALREFERENCE_SYNTAX = -1014490, // signal reference syntax error
        /// <summary>
        /// Physical unit not available.
        /// </summary>
        ERR_PHYSUNIT_NOT_AVAILABLE = -1014489, // physical unit not available
        /// <summary>
        /// Async signal not allowed, or syntax.
        /// </summary>
        ERR_SIGNALREFERENCE_ASYNCSIGNAL_NOT_ALLOWED_OR_SYNTAX_ERROR = -1014488,
        /// <summary>
        /// Digital I/O index.
        /// </summary>
        ERR_SIGNALREFERENCE_DIGITALIOINDEX_NOT_SUPPORTED = -1014487,
        /// <summary>
        /// The device access codes are -1014414 to -1014410.
        /// </summary>
        ERR_IOCTL_DEVICE = -1014414, // ioctl to char device  / hardware error
        /// <summary>
        /// Device not open.
        /// </summary>
        ERR_DEVICE_NOT_OPEN = -1014413, // device wasn't opened
        /// <summary>
        /// Closing the device.
        /// </summary>
        ERR_CLOSE_DEVICE = -1014412, // can't close device
        /// <summary>
        /// Device already in use.
        /// </summary>
        ERR_DEVICE_ALREADY_OPEN = -1014411, // device already in use
        /// <summary>
        /// Opening the device.
        /// </summary>
        ERR_OPEN_DEVICE = -1014410, // can't open device

        /// <summary>
        /// The null reference codes are -1014406 to -1014400.
        /// </summary>
        ERR_PINFO_NULL = -1014406, // pointer is null
        /// <summary>
        /// Null pointer.
        /// </summary>
        ERR_POINTER_NULL = -1014405, // pointer null
        /// <summary>
        /// Null parameter settings.
        /// </summary>
        ERR_PARAMSETTINGS_NULL = -1014404, // paramsettings pointer is null 
        /// <summary>
        /// Sync signal calculation; the trailing text repeats the one above.
        /// </summary>
        ERR_PARAM_CALCSYNCSIGNAL = -1014403,// paramsettings pointer is null
        /// <summary>
        /// Null platform reference.
        /// </summary>
        ERR_PPLATFORM_NULL = -1014402, // reference to platform is null
        /// <summary>
        /// Null amplifier reference.
        /// </summary>
        ERR_PAMP_NULL = -1014401, // reference to amplifier is null
        /// <summary>
        /// Null analog module reference.
        /// </summary>
        ERR_PANALOG_NULL = -1014400, // reference to analog module is null

        /// <summary>
        /// TEDS data.
        /// </summary>
        ERR_TEDS_DATA = -1014374, // teds data

        /// <summary>
        /// The "no unit available" codes are -1014348 to -1014340.
        /// </summary>
        ERR_NO_SIGNAL_GENERATOR_UNIT_AVAILABLE = -1014348, // no signal generator unit available
        /// <summary>
        /// No gate unit.
        /// </summary>
        ERR_NO_GATE_UNIT_AVAILABLE = -1014347, // no gate unit available
        /// <summary>
        /// No peak unit.
        /// </summary>
        ERR_NO_PEAK_UNIT_AVAILABLE = -1014346, // no peak unit available
        /// <summary>
        /// No math unit.
        /// </summary>
        ERR_NO_MATH_UNIT_AVAILABLE = -1014345, // no math unit available
        /// <summary>
        /// No alarm unit.
        /// </summary>
        ERR_NO_ALARM_UNIT_AVAILABLE = -1014344, // no alarm unit available
        /// <summary>
        /// No digital I/O.
        /// </summary>
        ERR_NO_DIGITAL_IO_AVAILABLE = -1014343, // no digital IOs available
        /// <summary>
        /// No CAN connectors.
        /// </summary>
        ERR_NO_CAN_CONNECTORS_AVAILABLE = -1014342, // no CAN connectors available
        /// <summary>
        /// No analog output connectors.
        /// </summary>
        ERR_NO_ANALOG_OUT_CONNECTORS_AVALIBALE = -1014341, // no analog out connectors available
        /// <summary>
        /// No analog input connectors.
        /// </summary>
        ERR_NO_ANALOG_IN_CONNECTORS_AVAILABLE = -1014340, // no analog in connectors available

        /// <summary>
        /// External adaptor handling, see also -130532.
        /// </summary>
        ERR_HANDLING_EXTERNAL_ADAPTOR = -1014334, // ERR_HANDLING_EXTERNAL_ADAPTOR

        /// <summary>
        /// From here to -1014319 most codes come as mirrored error and warning pairs.
        /// </summary>
        ERR_MODE_NOT_SUPPORTED_BY_SENSORTYPE = -1014333, // ERR_MODE_NOT_SUPPORTED_BY_SENSORTYPE
        /// <summary>
        /// Positive twin of -1014333.
        /// </summary>
        WARN_MODE_NOT_SUPPORTED_BY_SENSORTYPE = 1014333,

        /// <summary>
        /// Not available with an external adaptor present.
        /// </summary>
        ERR_NOT_AVAILABLE_IF_EXTERNAL_ADAPTOR_PRESENT = -1014332,
        /// <summary>
        /// Positive twin of -1014332.
        /// </summary>
        WARN_NOT_AVAILABLE_IF_EXTERNAL_ADAPTOR_PRESENT = 1014332,

        /// <summary>
        /// Execute control.
        /// </summary>
        ERR_EXECUTE_CONTROL = -1014330, // ERR_EXECUTE_CONTROL
        /// <summary>
        /// Positive twin of -1014330.
        /// </summary>
        WARN_EXECUTE_CONTROL = 1014330, // ERR_EXECUTE_CONTROL

        /// <summary>
        /// Value not supported.
        /// </summary>
        ERR_VALUE_NOT_SUPPORTED = -1014324, // value not supported
        /// <summary>
        /// Positive twin of -1014324.
        /// </summary>
        WARN_VALUE_NOT_SUPPORTED = 1014324, // value not supported

        /// <summary>
        /// Only available with an external adaptor.
        /// </summary>
        ERR_AVAILABLE_ONLY_WITH_EXTERNAL_ADAPTOR = -1014323, // ERR_AVAILABLE_ONLY_WITH_EXTERNAL_ADAPTOR
        /// <summary>
        /// Positive twin of -1014323.
        /// </summary>
        WARN_AVAILABLE_ONLY_WITH_EXTERNAL_ADAPTOR = 1014323, // ERR_AVAILABLE_ONLY_WITH_EXTERNAL_ADAPTOR

        /// <summary>
        /// Control not supported by the sensor type.
        /// </summary>
        ERR_CONTROL_NOT_SUPPORTED_BY_SENSORTYPE = -1014322, // ERR_CONTROL_NOT_SUPPORTED_BY_SENSORTYPE

        /// <summary>
        /// Control not supported at the connector.
        /// </summary>
        ERR_CONTROL_NOT_SUPPORTED_AT_CONNECTOR = -1014321, // ERR_CONTROL_NOT_SUPPORTED_AT_CONNECTOR
        /// <summary>
        /// Control not supported.
        /// </summary>
        ERR_CONTROL_NOT_SUPPORTED = -1014320, // ERR_CONTROL_NOT_SUPPORTED
        /// <summary>
        /// Positive twin of -1014320.
        /// </summary>
        WARN_CONTROL_NOT_SUPPORTED = 1014320, // ERR_CONTROL_NOT_SUPPORTED

        /// <summary>
        /// Mode not supported.
        /// </summary>
        ERR_MODE_NOT_SUPPORTED = -1014319, // ERR_MODE_NOT_SUPPORTED
        /// <summary>
        /// Positive twin of -1014319.
        /// </summary>
        WARN_MODE_NOT_SUPPORTED = 1014319, // ERR_MODE_NOT_SUPPORTED

        /// <summary>
        /// Key id not found.
        /// </summary>
        ERR_KEY_NOT_FOUND = -1014318, // key id not found

        /// <summary>
        /// No space left.
        /// </summary>
        ERR_NO_SPACE_LEFT = -1014317, // ERR_NO_SPACE_LEFT

        /// <summary>
        /// Assembly size not supported.
        /// </summary>
        ERR_ASSEMBLY_SIZE_NOT_SUPPORTED = -1014316,

        /// <summary>
        /// Control warnings at 1014310 and 1014309.
        /// </summary>
        WARN_CTRL_PEAKMODE_SIGNALCTRL = 1014310, // ERR_CTRL_PEAKMODE_SIGNALCTRL
        /// <summary>
        /// Run mode control warning.
        /// </summary>
        WARN_CTRL_RUNMODE_SIGNALCTRL = 1014309, // ERR_CTRL_RUNMODE_SIGNALCTRL

        /// <summary>
        /// The control errors are -1014308 to -1014302.
        /// </summary>
        ERR_CTRL_UNABLE_TO_SET_SIGNALGENERATOR = -1014308, // ERR_CTRL_UNABLE_TO_SET_SIGNALGENERATOR
        /// <summary>
        /// Alarm unit control.
        /// </summary>
        ERR_CTRL_UNABLE_TO_CONTROL_ALARM_UNIT = -1014307, // ERR_CTRL_UNABLE_TO_CONTROL_ALARM_UNIT
        /// <summary>
        /// Peak unit control.
        /// </summary>
        ERR_CTRL_UNABLE_TO_CONTROL_PEAK_UNIT = -1014306, // ERR_CTRL_UNABLE_TO_CONTROL_PEAK_UNIT
        /// <summary>
        /// Set zero control.
        /// </summary>
        ERR_CTRL_UNABLE_TO_SET_ZERO = -1014305, // ERR_CTRL_UNABLE_TO_SET_ZERO
        /// <summary>
        /// Math unit control.
        /// </summary>
        ERR_CTRL_UNABLE_TO_CONTROL_MATH_UNIT = -1014304, // ERR_CTRL_UNABLE_TO_CONTROL_MATH_UNIT
        /// <summary>
        /// Signal generator control.
        /// </summary>
        ERR_CTRL_UNABLE_TO_CONTROL_SIGNAL_GENERATOR = -1014303, // ERR_CTRL_UNABLE_TO_CONTROL_SIGNAL_GENERATOR
        /// <summary>
        /// Unspecified control error.
        /// </summary>
        ERR_CTRL_UNSPECIFIED = -1014302, // ERR_CTRL_UNSPECIFIED

        /// <summary>
        /// Wrong security code.
        /// </summary>
        ERR_WRONG_SECURITY_CODE = -1014301, // Unlock failure due to wrong security code

        /// <summary>
        /// Wrong control parameter.
        /// </summary>
        ERR_CTRL_WRONG_PAR = -1014300, // ERR_CTRL_WRONG_PAR
        /// <summary>
        /// Calibration point type protected.
        /// </summary>
        ERR_CALPOINT_TYPE_PROTECTED = -1014299, // calpoint type protected

        /// <summary>
        /// CAN raw receiver enable or disable.
        /// </summary>
        ERR_CAN_RAW_RECEIVER_ENABLE_DISABLE = -1014285, // enabling or disabling CAN receiver failed
        /// <summary>
        /// CAN resource overload.
        /// </summary>
        ERR_CAN_RESOURCE_OVERLOAD = -1014284, // CAN resource overload

        /// <summary>
        /// Transmission type, source change and 64-bit results.
        /// </summary>
        ERR_TRANSMISSIONTYPE_SOURCECHANGE_NO_SUPPORT_64_BIT = -1014282, // Transmission type, source change flag and 64 bit results not supported
        /// <summary>
        /// CAN wrong index.
        /// </summary>
        ERR_CAN_WRONG_INDEX = -1014281, // CAN decoder, can transmitter or raw receiver initialization value on wrong index

        /// <summary>
        /// Value-on-error type.
        /// </summary>
        ERR_CAN_VALUE_ON_ERROR_TYPE_NOT_SUPPORTED = -1014280, // CAN Decoder, Transmitter, RawReceiver Value on error type not supported
        /// <summary>
        /// Value-on-error type with the given data format.
        /// </summary>
        ERR_CAN_VALUE_ON_ERROR_TYPE_NOT_SUPPORTED_BY_DATAFORMAT = -1014279, // CAN Decoder, Transmitter, RawReceiver Value on error type not supported using data format

        /// <summary>
        /// Setting the bitrate. Its corrections are warnings at 1014273 and 1014272.
        /// </summary>
        ERR_CAN_SET_BITRATE = -1014274,  // Error Setting Bitrate
        /// <summary>
        /// Bitrate corrected.
        /// </summary>
        WARN_CAN_BITRATE_CHANGED = 1014273,  // correction of wrong Bitrate   
        /// <summary>
        /// Sample point ratio corrected.
        /// </summary>
        WARN_CAN_BITRATE_SAMPLEPOINTRATIO_CHANGED = 1014272,  // correction of wrong samplepointratio

        /// <summary>
        /// The decoder timeout and loss-of-signal codes are mirrored pairs.
        /// </summary>
        ERR_CAN_ANY_DECODER_TIMEOUT = -1014271,
        /// <summary>
        /// Positive twin of -1014271.
        /// </summary>
        WARN_CAN_ANY_DECODER_TIMEOUT = 1014271, // All decoders timed out and therefore no valid gateway configuration is possible
        /// <summary>
        /// Decoder loss of signal.
        /// </summary>
        ERR_CAN_ANY_DECODER_LOSS_OF_SIGNAL = -1014270,
        /// <summary>
        /// Positive twin of -1014270.
        /// </summary>
        WARN_CAN_ANY_DECODER_LOSS_OF_SIGNAL = 1014270, // All decoders lost signal and therefore no valid gateway configuration is possible
        /// <summary>
        /// Mapping message inactive.
        /// </summary>
        ERR_CAN_MAPPING_MASSAGE_INACTIVE = -1014269,
        /// <summary>
        /// Source bits overlap.
        /// </summary>
        ERR_CAN_MAPPING_SOURCES_OVERLAP = -1014268, //  source bits overlap
        /// <summary>
        /// No mapping source defined: a warning.
        /// </summary>
        WARN_CAN_MAPPING_NO_SOURCE_DEFINED = 1014266,

        /// <summary>
        /// Only one mapping source.
        /// </summary>
        ERR_ONLY_ONE_MAPPINGSOURCE_POSSIBLE = -1014265, // only one mapping source possible

        /// <summary>
        /// Signal length changed: a warning.
        /// </summary>
        WARN_SIGNALLENGTH_CHANGED = 1014261,

        /// <summary>
        /// CCP operation.
        /// </summary>
        ERR_CAN_CCP = -1014259, // Error in CCP operation
        /// <summary>
        /// Writing a CAN signal.
        /// </summary>
        ERR_CAN_WRITE_CANSIGNAL = -1014258, // Error while writing data to CAN signal

        /// <summary>
        /// Transmit signal reference invalid.
        /// </summary>
        ERR_CAN_TRANSMIT_SIGNALREFERENCE_INVALID = -1014257,  // proper signal reference not set/valid
        /// <summary>
        /// Transmit module reference.
        /// </summary>
        ERR_CAN_TRANSMIT_MODULEREFERENCE_NOT_LOCAL = -1014256, // module reference not set/valid
        /// <summary>
        /// Transmit or receive message.
        /// </summary>
        ERR_CAN_TRANSMIT_MSG = -1014255, // CAN transmit or receive no message
        /// <summary>
        /// Transmission type changed: a warning.
        /// </summary>
        WARN_CAN_TRANSMISSIONTYPE_CHANGED = 1014254, // Warning CAN CCP transmission type changed to XCP dto
        /// <summary>
        /// Transmission type not supported.
        /// </summary>
        ERR_CAN_TRANSMISSIONTYPE_NOT_SUPPORTED = -1014253, // CAN Transmission type not supported
        /// <summary>
        /// CAN connector not supported.
        /// </summary>
        ERR_CAN_CONNECTOR_NOT_SUPPORTED = -1014252,    // CAN connector not supported
        /// <summary>
        /// Transmit channel.
        /// </summary>
        ERR_CAN_TRANSMIT_CHANNEL = -1014250, // channel number wrong
        /// <summary>
        /// User-defined message.
        /// </summary>
        ERR_CAN_TRANSMIT_USERDEF_MSG = -1014245, // CAN no userdef msg
        /// <summary>
        /// Byte order.
        /// </summary>
        ERR_CAN_TRANSMIT_BYTEORDER_NOT_SUPPORTED = -1014244, // byte order not supported
        /// <summary>
        /// Transmit table.
        /// </summary>
        ERR_CAN_TRANSMIT_TABLE = -1014243, // CAN transmit table invalid

        /// <summary>
        /// Byte value.
        /// </summary>
        ERR_CAN_TRANSMIT_BYTEVALUE = -1014242, // CAN byte value invalid
        /// <summary>
        /// Byte count.
        /// </summary>
        ERR_CAN_TRANSMIT_BYTECOUNT = -1014241, // CAN byte count invalid

        /// <summary>
        /// User-defined message table.
        /// </summary>
        ERR_CAN_TRANSMITTER_USERDEF_MSG_SET_TABLE = -1014240, // CAN transmitter user defined set array

        /// <summary>
        /// The limits are in the trailing text: 64 bits for length, 63 for the start bit.
        /// </summary>
        ERR_CAN_DECODER_MODELENGTH_64 = -1014238, // CAN decoder mode length 64
        /// <summary>
        /// Decoder mode start bit.
        /// </summary>
        ERR_CAN_DECODER_MODESTARTBIT_63 = -1014237, // CAN decoder mode startbit 63

        /// <summary>
        /// Decoder length.
        /// </summary>
        ERR_CAN_DECODER_LENGTH_64 = -1014236, // CAN decoder length 64
        /// <summary>
        /// Decoder start bit.
        /// </summary>
        ERR_CAN_DECODER_STARTBIT_63 = -1014235, // CAN decoder startbit 63

        /// <summary>
        /// Identifier and frame format combination.
        /// </summary>
        ERR_CAN_COMBINATION_IDENTIFIER_FRAMEFORMAT = -1014234, // Identifier and CAN frame format not possible
        /// <summary>
        /// Channel number.
        /// </summary>
        ERR_CAN_CHANNELNO = -1014233,  // Invalid channel number

        /// <summary>
        /// Two codes for a start bit and length combination: decoder mode and general.
        /// </summary>
        ERR_CAN_DECODER_MODE_STARTBIT_LENGTH = -1014232,   // error combined with startbit and length 
        /// <summary>
        /// General start bit and length combination.
        /// </summary>
        ERR_CAN_COMBINATION_STARTBIT_LENGTH = -1014231,   // error combined with startbit and length 

        /// <summary>
        /// Format double.
        /// </summary>
        ERR_CAN_DECODER_FORMAT_DOUBLE = -1014230,   // error format double not supported
        /// <summary>
        /// Format float.
        /// </summary>
        ERR_CAN_DECODER_FORMAT_FLOAT = -1014229,   // error format float not supported
        /// <summary>
        /// Format 32-bit.
        /// </summary>
        ERR_CAN_DECODER_FORMAT_32 = -1014228,   // error format 32bit not supported

        /// <summary>
        /// Receive buffer number invalid.
        /// </summary>
        ERR_CAN_DECODER_RBUFNO_INVALID = -1014227,   // decoder rbuf no invalid 
        /// <summary>
        /// Receive buffer number used twice.
        /// </summary>
        ERR_CAN_DECODER_RBUFNO_USED_TWICE = -1014226,   // decoder rbuf no used twice

        /// <summary>
        /// Decoder get table.
        /// </summary>
        ERR_CAN_DECODER_GET_TABLE = -1014225,   // decoder get Table
        /// <summary>
        /// Decoder set table.
        /// </summary>
        ERR_CAN_DECODER_SET_TABLE = -1014224,   // decoder set Table

        /// <summary>
        /// Decoder table full.
        /// </summary>
        ERR_CAN_DECODER_TABLE_FULL = -1014223,  // decoder table full

        /// <summary>
        /// Decoder disable.
        /// </summary>
        ERR_CAN_DECODER_DISABLE = -1014222,   // decoder disable
        /// <summary>
        /// Decoder enable.
        /// </summary>
        ERR_CAN_DECODER_ENABLE = -1014221,   // decoder enable

        /// <summary>
        /// Decoder table no longer valid.
        /// </summary>
        ERR_CAN_DECODER_TABLE_NOT_VALID = -1014220,  // decoder table not valid anymore 
        /// <summary>
        /// CAN signal parameter in the decoder.
        /// </summary>
        ERR_CAN_DECODER_PARAM_CAN_SIGNAL = -1014219, // didn't know better

        /// <summary>
        /// Response does not match the request.
        /// </summary>
        ERR_CAN_NO_RESPONSE = -1014218, // CAN response does not match request

        /// <summary>
        /// Controller re-initialisation: a warning.
        /// </summary>
        WARN_CAN_RESET_REQUEST = 1014217, // CAN controller re-initialisation requested

        /// <summary>
        /// Transmitter overrun.
        /// </summary>
        ERR_CAN_TRANSMITTER_OVERRUN = -1014216, // CAN transmitter hardware overrun
        /// <summary>
        /// Transmitter bus error.
        /// </summary>
        ERR_CAN_BUS_ERROR_TRANSMITTER = -1014215, // CAN module transmitter bus error
        /// <summary>
        /// The bus warning states are mirrored pairs at ±1014214 and ±1014210. The trailing text
        /// gives the error counter limit of 96.
        /// </summary>
        ERR_CAN_BUS_WARNING_TRANSMITTER = -1014214, //  CAN transmitter error counter > 96 on one line and transmit activity
        /// <summary>
        /// Positive twin of -1014214.
        /// </summary>
        WARN_CAN_BUS_WARNING_TRANSMITTER = 1014214, //  CAN transmitter error counter > 96 on one line and transmit activity
        /// <summary>
        /// Receiver overrun.
        /// </summary>
        ERR_CAN_RECEIVER_OVERRUN = -1014213, // CAN module receiver overrun
        /// <summary>
        /// Bus off.
        /// </summary>
        ERR_CAN_BUS_OFF = -1014212, // CAN module bus off state
        /// <summary>
        /// Receiver bus error.
        /// </summary>
        ERR_CAN_BUS_ERROR_RECEIVER = -1014211, // CAN module bus error
        /// <summary>
        /// Receiver bus warning.
        /// </summary>
        ERR_CAN_BUS_WARNING_RECEIVER = -1014210, //  CAN receiver error counter > 96 on one line and transmit activity
        /// <summary>
        /// Positive twin of -1014210.
        /// </summary>
        WARN_CAN_BUS_WARNING_RECEIVER = 1014210, //  CAN receiver error counter > 96 on one line and transmit activity
        /// <summary>
        /// CAN signal parameter init.
        /// </summary>
        ERR_CAN_INIT_CANSIGNAL_PARAMS = -1014209, //  CAN init sent parameter set to CAN signal
        /// <summary>
        /// Reading the bitrate.
        /// </summary>
        ERR_CAN_GET_BITRATE = -1014208,   // Error Getting Bitrate
        /// <summary>
        /// Reading the CAN state.
        /// </summary>
        ERR_CAN_GET_STATE = -1014207,   // Error Getting CAN state
        /// <summary>
        /// Wrong handle.
        /// </summary>
        ERR_CAN_INVALID_HANDLE = -1014206,   // Error wrong handle
        /// <summary>
        /// Channel index unknown.
        /// </summary>
        ERR_CAN_INDEX = -1014205,   // Error channel index unknown
        /// <summary>
        /// CAN ioctl.
        /// </summary>
        ERR_CAN_IOCTL = -1014204,   // Error ioctl() can't set
        /// <summary>
        /// Bitrate not supported.
        /// </summary>
        ERR_CAN_BITRATE_NOT_SUPPORTED = -1014203,   // Bitrate not supported
        /// <summary>
        /// Channel disable.
        /// </summary>
        ERR_CAN_DISABLE = -1014202,   // channel disable
        /// <summary>
        /// Channel enable.
        /// </summary>
        ERR_CAN_ENABLE = -1014201,   // channel enable
        /// <summary>
        /// Opening the CAN driver.
        /// </summary>
        ERR_CAN_OPENDRV = -1014200,   // can't open driver

        /// <summary>
        /// Service interface LED.
        /// </summary>
        ERR_FBFS_ACCESS_LED = -1014191, // Access to Serviceinterface LED failed 
        /// <summary>
        /// Service interface CAN.
        /// </summary>
        ERR_FBFS_ACCESS_CAN = -1014190, // Access to Serviceinterface CAN failed 
        /// <summary>
        /// The DAQ codes run from -1014143 to -1014002, mixed with scaling codes.
        /// </summary>
        ERR_DAQ_SET_CARRIERFREQ_MODE = -1014143, // setting carrier frequency / system frequency mode 
        /// <summary>
        /// Freezed flag.
        /// </summary>
        ERR_DAQ_SET_FREEZED_FLAG = -1014142, // setting freezed flag in meas file; driver flag 
        /// <summary>
        /// RT measurement mode.
        /// </summary>
        ERR_DAQ_SET_RTMEASMODE = -1014141, //  rtmeasmode not possible
        /// <summary>
        /// Trigger time.
        /// </summary>
        ERR_DAQ_TRIGTIME = -1014140,  // trigtime is invalid
        /// <summary>
        /// Unknown trigger.
        /// </summary>
        ERR_DAQ_TRIGGERUNKNOWN = -1014139,
        /// <summary>
        /// ISO signal list version.
        /// </summary>
        ERR_DAQ_ISOSIGNALLIST_VERSION = -1014138,
        /// <summary>
        /// Null amplifier.
        /// </summary>
        ERR_DAQ_AMP_NULL = -1014137,
        /// <summary>
        /// Null RT driver.
        /// </summary>
        ERR_DAQ_RTDRIVER_NULL = -1014133, //  NULL pointer access
        /// <summary>
        /// Wrong channel type.
        /// </summary>
        ERR_DAQ_WRONG_CHAN_TYPE = -1014131, //  wrong channel type
        /// <summary>
        /// Positive: the analog output gain could not be scaled.
        /// </summary>
        WARN_SCALING_ANALOGOUT_GAIN_IF_ANALOGIN_LINTABLE = 1014128, //  warning that analogin linear table could not be scaled also to analogout values because of missing overlap

        /// <summary>
        /// Demodulation information.
        /// </summary>
        ERR_DAQ_GET_DEMOD_INFO = -1014127, //  Error: Get demodulation information
        /// <summary>
        /// Error buffer on the FPGA.
        /// </summary>
        ERR_DAQ_SET_ERRORBUF = -1014125, //  Error set error buffer on FPGA
        /// <summary>
        /// PT coefficients in the driver.
        /// </summary>
        ERR_DAQ_DRV_SET_PT_COEFFS = -1014124, // Error setting PT coeffs in driver fur use in daq directly
        /// <summary>
        /// Cold junction value in the driver.
        /// </summary>
        ERR_DAQ_DRV_SET_COLDJUNCTION = -1014123, // Error setting cold junction adjustment value in driver fur use in daq directly
        /// <summary>
        /// Init adjustment in the driver.
        /// </summary>
        ERR_DAQ_DRV_SET_INITJUST = -1014122, // Error setting init adjustment value in driver fur use in daq directly
        /// <summary>
        /// Reverse case of -179915: polynomial scaling is refused while the analog output is
        /// enabled.
        /// </summary>
        ERR_SCALING_POLYNOM_NOT_SUPPORTED_IF_ANALOGOUT_ENABLED = -1014121, // polynom scaling not supported if analogout enabled
        /// <summary>
        /// The polynomial and table size limits are split into too-much and not-enough codes.
        /// </summary>
        ERR_SCALING_POLYNOM_TOO_MUCH_COEFFS = -1014120, // too much coeffs
        /// <summary>
        /// Not enough coefficients.
        /// </summary>
        ERR_SCALING_POLYNOM_NOT_ENOUGH_COEFFS = -1014119, // not enough coeffs
        /// <summary>
        /// Too many segments.
        /// </summary>
        ERR_SCALING_POLYNOM_TOO_MUCH_SEGMENTS = -1014118, // too much segments
        /// <summary>
        /// Too many table points.
        /// </summary>
        ERR_SCALING_LINTABLE_TOO_MUCH_POINTS = -1014117, // too much points
        /// <summary>
        /// Not enough segments.
        /// </summary>
        ERR_SCALING_POLYNOM_NOT_ENOUGH_SEGMENTS = -1014116, // not enough segments
        /// <summary>
        /// RT driver access.
        /// </summary>
        ERR_ACCESS_RTDRIVER = -1014115, // access rt driver
        /// <summary>
        /// Not enough table points.
        /// </summary>
        ERR_SCALING_LINTABLE_NOT_ENOUGH_POINTS = -1014114, // not enough points
        /// <summary>
        /// Internal scaling.
        /// </summary>
        ERR_DAQ_SCALING_INTERNAL = -1014113,
        /// <summary>
        /// Invalid scaling type.
        /// </summary>
        ERR_DAQ_SCALETYPE = -1014112, //  invalid scalingtype
        /// <summary>
        /// Channel index.
        /// </summary>
        ERR_WRONG_CHANNEL_INDEX = -1014111, // channelIndex not available
        /// <summary>
        /// Signal index.
        /// </summary>
        ERR_WRONG_SIG_INDEX = -1014110,
        /// <summary>
        /// Wrong connector.
        /// </summary>
        ERR_WRONG_CONNECTOR = -1014109,
        /// <summary>
        /// Init justification not found.
        /// </summary>
        ERR_DAQ_INITJUST_NOTFOUND = -1014108, //  init justification not in memory
        /// <summary>
        /// Init justification point number.
        /// </summary>
        ERR_DAQ_INITJUST_POINTNR = -1014107, //  false pointnr
        /// <summary>
        /// Init justification parameter.
        /// </summary>
        ERR_DAQ_INITJUST_WRONGPAR = -1014106,
        /// <summary>
        /// Signal id length.
        /// </summary>
        ERR_DAQ_SIGID_LEN = -1014105, //  signal id name to long
        /// <summary>
        /// Signal id unknown.
        /// </summary>
        ERR_DAQ_SIGID_UNKNOWN = -1014102, //  signal id of isocomp not known
        /// <summary>
        /// DAQ filter.
        /// </summary>
        ERR_DAQ_FILTER = -1014100,
        /// <summary>
        /// Signal not available.
        /// </summary>
        ERR_DAQ_SIGNAL_NOT_AVAILABLE = -1014099, //  signal not available
        /// <summary>
        /// Adding an adapter function block type.
        /// </summary>
        ERR_DAQ_ADD_FBTYPE = -1014098, //  error while adding adapter fb type
        /// <summary>
        /// Adding an adapter function block.
        /// </summary>
        ERR_DAQ_ADD_FB_INSTANCE = -1014097, //  error while adding adapter fb
        /// <summary>
        /// Function block input.
        /// </summary>
        ERR_DAQ_SET_FB_INPUT = -1014096, //  error while setting adapter fb input
        /// <summary>
        /// Output rate change.
        /// </summary>
        ERR_DAQ_OUTRATE = -1014095, //  Output rate change failed
        /// <summary>
        /// Buffer parameters.
        /// </summary>
        ERR_DAQ_SET_BUFFER_PARS = -1014094,
        /// <summary>
        /// Zero value.
        /// </summary>
        ERR_DAQ_SET_ZEROVAL = -1014093, //  Error while setting zero value
        /// <summary>
        /// FIFO settings.
        /// </summary>
        ERR_DAQ_FIFO_PARAMS = -1014092, //  fifo settings wrong
        /// <summary>
        /// FIFO reader calibration settings.
        /// </summary>
        ERR_DAQ_FIFOREADER_CAL_PARAMS = -1014091, //  fifo settings wrong
        /// <summary>
        /// Scaling parameters.
        /// </summary>
        ERR_DAQ_SCALING_PARAMS = -1014090,
        /// <summary>
        /// ISO module id.
        /// </summary>
        ERR_DAQ_SET_ISO_MODULE_ID = -1014089,
        /// <summary>
        /// Setting the ISO signal list.
        /// </summary>
        ERR_DAQ_SET_ISO_TRANSMIT = -1014088,// error set isosignallist for module id for daq
        /// <summary>
        /// Reading the ISO signal list.
        /// </summary>
        ERR_DAQ_GET_ISO_TRANSMIT = -1014087,// error get isosignallist for module id for daq
        /// <summary>
        /// Parameter over the signal list capacity.
        /// </summary>
        ERR_DAQ_OVERRUN = -1014085, //  Error: parameter > signallist capacity
        /// <summary>
        /// Reserved for undefined errors.
        /// </summary>
        ERR_DAQ_UNDEFINED = -1014082, //  bulk error reserved for not defined errors
        /// <summary>
        /// FIFO handling.
        /// </summary>
        ERR_DAQ_FIFO_SYNC = -1014070, // Error: fifo handling unknown / unsynchron
        /// <summary>
        /// Overload is -1014060; process failure follows at -1014061.
        /// </summary>
        ERR_DAQ_OVERLOAD = -1014060, //  subscription overload
        /// <summary>
        /// Data processing failed.
        /// </summary>
        ERR_DAQ_PROCESS = -1014061, //  Error: Data process failed
        /// <summary>
        /// Signal processing.
        /// </summary>
        ERR_DAQ_OCCF = -1014055, //  Error in particular signal processing
        /// <summary>
        /// Negative, so an error, though the trailing text says warning.
        /// </summary>
        ERR_DAQ_LIMSE = -1014050, //  warning limit message
        /// <summary>
        /// No signal subscribed.
        /// </summary>
        ERR_DAQ_NOSIGNALSUBSCRIBED = -1014030, //  no signal subscribed
        /// <summary>
        /// Buffer size.
        /// </summary>
        ERR_DAQ_BUFFERSIZE = -1014025, //  invalid buffersize
        /// <summary>
        /// Amplifier off.
        /// </summary>
        ERR_DAQ_AMPOFF = -1014023, //  standard selection error
        /// <summary>
        /// Opening the RT driver.
        /// </summary>
        ERR_DAQ_OPENRTDRV = -1014010, //  drivererrors
        /// <summary>
        /// The acquisition must be stopped first.
        /// </summary>
        ERR_DAQ_SUBSCR_RUNNING = -1014006, //  acquisition must be stoped
        /// <summary>
        /// UUID unknown.
        /// </summary>
        ERR_DAQ_SUBSCR_UUID = -1014005, //  UUID to actual acquisition not known
        /// <summary>
        /// Subscriber state.
        /// </summary>
        ERR_DAQ_SUBSCR_STATE = -1014004, //  subscriber is in a bad state
        /// <summary>
        /// General stream driver error.
        /// </summary>
        ERR_DAQ_SUBSCRITION = -1014002, //  general stream driver errors

        /// <summary>
        /// Data format not supported.
        /// </summary>
        ERR_DATA_FORMAT_NOT_SUPPORTED = -1010000, // format not supported


        /// <summary>
        /// Status composer.
        /// </summary>
        ERR_SRV_STAT_COMPOSER = -1004305, //  compose status server xml

        /// <summary>
        /// The method codes are -1004260 to -1004201.
        /// </summary>
        ERR_MTHD_SYS_NORESTARTFKT = -1004260, // no restart function
        /// <summary>
        /// Channel type does not match.
        /// </summary>
        ERR_MTHD_SYS_WRONGCHANTYPE = -1004242, // channel type does not match the method's addr index
        /// <summary>
        /// Channel index does not match.
        /// </summary>
        ERR_MTHD_SYS_WRONGCHAN = -1004240, // channel index does not match the method's addr index 
        /// <summary>
        /// Invalid firmware file.
        /// </summary>
        ERR_MTHD_SYS_INVALIDFWFILE = -1004208, // invalid firmware file
        /// <summary>
        /// File not found while writing.
        /// </summary>
        ERR_MTHD_SYS_FILENOTFOUND = -1004201, // cannot find file during writing operation

        /// <summary>
        /// File open, write and read are -1004200 to -1004198.
        /// </summary>
        ERR_OPENFILE = -1004200, // error opening file
        /// <summary>
        /// File write.
        /// </summary>
        ERR_WRITE_FILE = -1004199, // error writing to file
        /// <summary>
        /// File read.
        /// </summary>
        ERR_READ_FILE = -1004198, // error reading file

        /// <summary>
        /// XML setting refused.
        /// </summary>
        ERR_PARSE_XML_SETTING_REFUSED = -1004160, // ERR_PARSE_XML_SETTING_REFUSED

        /// <summary>
        /// The parameter codes are -1004153 to -1004103, with warnings mixed in.
        /// </summary>
        ERR_PAR_WRONG_TYPE = -1004153, // wrong type of parameter change
        /// <summary>
        /// Default value not read: a warning.
        /// </summary>
        WARN_PAR_NODEFSET = 1004148, // default value not read
        /// <summary>
        /// View id in use.
        /// </summary>
        ERR_PAR_VIEWID_INUSE = -1004146, // parameter selection already used
        /// <summary>
        /// Value reading.
        /// </summary>
        ERR_PAR_READING_VAL = -1004144, // xpath value reading error
        /// <summary>
        /// Empty value: a warning.
        /// </summary>
        WARN_PAR_EMPTY_VAL = 1004143, // xpath value reading error - no value found - path invalid
        /// <summary>
        /// View invalid.
        /// </summary>
        ERR_PAR_VIEWINVALID = -1004142, // xpath view invalid
        /// <summary>
        /// Path selection state.
        /// </summary>
        ERR_PAR_WRONGXPATHSTATE = -1004140, // path selection container not valid
        /// <summary>
        /// Path syntax.
        /// </summary>
        ERR_PAR_XPATHINVALID = -1004138, // selected path with invalid syntax
        /// <summary>
        /// No root.
        /// </summary>
        ERR_PAR_NOROOT = -1004136, // no file root found
        /// <summary>
        /// The parsing pair is one apart in magnitude: warning +1004134, error -1004135.
        /// </summary>
        WARN_PAR_PARSING = 1004134, // Warning while parsing xml
        /// <summary>
        /// Parsing error.
        /// </summary>
        ERR_PAR_PARSING = -1004135,// Error while parsing xml
        /// <summary>
        /// Invalid address.
        /// </summary>
        ERR_PAR_INVALIDADDR = -1004118, // index out of range
        /// <summary>
        /// The unknown-tag pair is also one apart: warning +1004112, error -1004111.
        /// </summary>
        WARN_PAR_TAGUNKOWN = 1004112, // value out of range
        /// <summary>
        /// Unknown tag.
        /// </summary>
        ERR_PAR_TAGUNKOWN = -1004111, // value out of range
        /// <summary>
        /// Out of range: mirrored at ±1004110.
        /// </summary>
        ERR_PAR_OUTOFRANGE = -1004110, // value out of range
        /// <summary>
        /// Positive twin of -1004110.
        /// </summary>
        WARN_PAR_OUTOFRANGE = 1004110, // value out of range
        /// <summary>
        /// Invalid attribute.
        /// </summary>
        ERR_PAR_INVALIDATTR = -1004109, // change function invalid
        /// <summary>
        /// Read only: a warning.
        /// </summary>
        WARN_PAR_READONLY = 1004108, // parameter has data access type readonly
        /// <summary>
        /// Choice restriction.
        /// </summary>
        ERR_PAR_CHOICEINVALID = -1004107, // choice restricton failed on xpath
        /// <summary>
        /// Context lost.
        /// </summary>
        ERR_PAR_CNTXTLOST = -1004106, // lost framework context
        /// <summary>
        /// Choice value syntax.
        /// </summary>
        ERR_PAR_CHOICEVALUESYNTAXINVALID = -1004105, // no search from, no search until values given
        /// <summary>
        /// Restore failed.
        /// </summary>
        ERR_PAR_RESTOREFAILED = -1004104, // xml restore failed
        /// <summary>
        /// XML invalid.
        /// </summary>
        ERR_PAR_XMLINVALID = -1004103, // xml invalid - validation inconsistent 
        /// <summary>
        /// Telegram container too small.
        /// </summary>
        ERR_TXTELCONTAINER_TOO_SMALL = -1003001, // the txtel container is to small to hold all incoming data

        /// <summary>
        /// Truncated XML.
        /// </summary>
        ERR_PARSE_PROCESSING_DATA = -1002002, // parsing truncated xml failed (maybe too big?)
        /// <summary>
        /// Incoming XML.
        /// </summary>
        ERR_PARSE_INVALID_DATA = -1002001, // parsing incoming xml failed

        /// <summary>
        /// File restore.
        /// </summary>
        ERR_UTIL_FILE_RESTORE = -1001140, //Error while restoring file
        /// <summary>
        /// Invalid file handle.
        /// </summary>
        ERR_UTIL_INVALID_FILEHANDLE = -1001136, // file handle ist 0
        /// <summary>
        /// String conversion.
        /// </summary>
        ERR_UTIL_STRCONVERT = -1001132, // error while converting a c string to an integer value
        /// <summary>
        /// Pattern match.
        /// </summary>
        ERR_UTIL_NO_PATTERN_MATCH = -1001131, // pattern doesn't match

        /// <summary>
        /// Wait timeout.
        /// </summary>
        ERR_EVFLG_TIMEOUT = -1001130, // timeout while waiting for completion
        /// <summary>
        /// pthread calls.
        /// </summary>
        ERR_EVFLG_PTHREADS = -1001128, // the pthread_mutex or pthread_cond functions were not successfull

        /// <summary>
        /// Timer invalid is -1001125 and its warning is +1001025, not a mirrored magnitude.
        /// </summary>
        ERR_UTIL_TIMER_INVALID = -1001125, // timer invalid handle
        /// <summary>
        /// Timer was running: a warning.
        /// </summary>
        WARN_UTIL_TIMER_WASRUNNING = 1001025, // timer was running, now stopped

        /// <summary>
        /// Language not supported.
        /// </summary>
        ERR_UTIL_LANGUAGE = -1001110, // language not supported

        /// <summary>
        /// Composer tag not defined.
        /// </summary>
        ERR_COMPOSER_TAG_NOT_DEFINED = -1001002, // compose xml - tag not defined somewhere in text

        /// <summary>
        /// Network adapter.
        /// </summary>
        ERR_NET_NETWORKADAPTER = -1000680, // invalid network adapter
        /// <summary>
        /// The UDP codes are -1000658 to -1000650.
        /// </summary>
        ERR_UDP_BINDTODEVICE = -1000658, // udp socket bind failed
        /// <summary>
        /// UDP bind.
        /// </summary>
        ERR_UDP_BIND = -1000656, // udp socket bind failed
        /// <summary>
        /// UDP broadcast.
        /// </summary>
        ERR_UDP_SETBROADCAST = -1000654, // udp set broadcast failed
        /// <summary>
        /// UDP reuse address.
        /// </summary>
        ERR_UDP_SETREUSEADR = -1000652, // udp set reuse address failed
        /// <summary>
        /// UDP socket open.
        /// </summary>
        ERR_UDP_OPENSOCK = -1000650, // udp socket open failed

        /// <summary>
        /// The TCP codes are -1000644 to -1000602.
        /// </summary>
        ERR_TCP_BIND = -1000644, // tcp socket bind failed
        /// <summary>
        /// TCP listen.
        /// </summary>
        ERR_TCP_LISTEN = -1000642, // tcp socket listen failed
        /// <summary>
        /// TCP IP check.
        /// </summary>
        ERR_TCP_CHECKIP = -1000638, // tcp socket check IP failed /wrong ip format?
        /// <summary>
        /// TCP peer address.
        /// </summary>
        ERR_TCP_GETADR = -1000636, // tcp socket get peer ip address failed
        /// <summary>
        /// TCP port.
        /// </summary>
        ERR_TCP_GETPORT = -1000635, // tcp socket get port failed
        /// <summary>
        /// TCP no delay.
        /// </summary>
        ERR_TCP_SETNODELAY = -1000632, // tcp set nodelay failed
        /// <summary>
        /// TCP non-blocking.
        /// </summary>
        ERR_TCP_SETNONBLOCK = -1000630, // tcp set nonblock failed
        /// <summary>
        /// TCP socket open.
        /// </summary>
        ERR_TCP_OPENSOCK = -1000628, // tcp socket open failed
        /// <summary>
        /// TCP connect.
        /// </summary>
        ERR_TCP_CONNECT = -1000626, // tcp socket connect failed
        /// <summary>
        /// TCP accept.
        /// </summary>
        ERR_TCP_ACCEPT = -1000624, // tcp socket accept failed
        /// <summary>
        /// Connection failed.
        /// </summary>
        ERR_TCP_CONNECT_FAILED = -1000620, // connection failed
        /// <summary>
        /// IP address already connected.
        /// </summary>
        ERR_TCP_IPADR_ALREADY_CONNECTED = -1000615, // given IP address already connected
        /// <summary>
        /// Address unknown.
        /// </summary>
        ERR_TCP_ADR_UNKNOWN = -1000612, // tcp adress unknown
        /// <summary>
        /// EINTR on the socket.
        /// </summary>
        ERR_TCP_SOCKET_EINTR = -1000604, // tcp TCP socket EINTR - premature datagram socket close - tel not passed to caller
        /// <summary>
        /// Socket closed.
        /// </summary>
        ERR_TCP_SOCKET_HUP = -1000603, // socket closed
        /// <summary>
        /// Socket descriptor.
        /// </summary>
        ERR_TCP_SOCKET_DESCRIPTOR = -1000602,
        /// <summary>
        /// Communicator receive.
        /// </summary>
        ERR_CON_REC = -1000524, // communicator receiving error
        /// <summary>
        /// Communicator send.
        /// </summary>
        ERR_CON_SENDING = -1000522, // communicator sending error
        /// <summary>
        /// Telegram type.
        /// </summary>
        ERR_CON_INVALID_TELTYPE = -1000510, // communicator invalid teltype 
        /// <summary>
        /// Ini file.
        /// </summary>
        ERR_CON_ADRRESINI_FAILED = -1000504, // ini could not be read

        /// <summary>
        /// Connection handler UUID unknown.
        /// </summary>
        ERR_CON_CONHNDLR_UUIDUNKNOWN = -1000500, // uuid unknown

        /// <summary>
        /// The transaction codes are -1000430 to -1000404. The timeouts are declared in the order
        /// 416, 417, 418, which does not affect their values.
        /// </summary>
        ERR_TRANS_READINGHDR = -1000430, // reading / parsing telegram header error
        /// <summary>
        /// Transaction UUID unknown.
        /// </summary>
        ERR_TRANS_NOTFOUND = -1000420, // uuid unknown
        /// <summary>
        /// Wait cancelled.
        /// </summary>
        ERR_TRANS_CANCELED = -1000419, // wait aborted due to cancel token / request
        /// <summary>
        /// Same trailing text as -1000418; the two values stay distinct.
        /// </summary>
        ERR_TRANS_SEND_REQ_TIMEOUT = -1000416, // transaction timeout requesting (= no response on request )
        /// <summary>
        /// Acknowledge timeout.
        /// </summary>
        ERR_TRANS_ACK_TIMEOUT = -1000417, // transaction timeout receiving (= we sent no acknowledge)
        /// <summary>
        /// Request timeout.
        /// </summary>
        ERR_TRANS_REQ_TIMEOUT = -1000418, // transaction timeout requesting (= no response on request )
        /// <summary>
        /// Not a telegram.
        /// </summary>
        ERR_TRANS_INVALID_TELFORMAT = -1000414, // this is not a txtel
        /// <summary>
        /// Requestor protocol.
        /// </summary>
        ERR_TRANS_REQUESTOR_WRONGPROTTYPE = -1000404, // requestor does not match txtel protocol to send
        /// <summary>
        /// Responder protocol.
        /// </summary>
        ERR_TRANS_RESPONDER_WRONGPROTTYPE = -1000405, // responder does not match txtel protocol to send
        /// <summary>
        /// Telegram not for this receiver.
        /// </summary>
        ERR_TRANS_NOT_FOR_US = -1000406, // responder does not match receiver telegram

        /// <summary>
        /// MSP checksum.
        /// </summary>
        ERR_NO_MSP_CHKSUM = -1000301, // Checksum doesn't fit
        /// <summary>
        /// Control server.
        /// </summary>
        ERR_SRV_CONTROL = -1000300, // error control server
        /// <summary>
        /// Server has no data.
        /// </summary>
        ERR_SRV_NODATA = -1000275, // server has no data stored
        /// <summary>
        /// No response yet.
        /// </summary>
        ERR_SRV_NORESPONSE_YET = -1000271, // response not available (yet)
        /// <summary>
        /// Request method has no request telegram.
        /// </summary>
        ERR_SRV_REQRMTHD_NOREQTEL = -1000265, // request reatled method has no request parameter / telegram
        /// <summary>
        /// Parameter error.
        /// </summary>
        ERR_SRV_PARAMERROR = -1000255, // parameter error
        /// <summary>
        /// Unknown response method.
        /// </summary>
        ERR_SRV_MTHDOUT_UNKNOWNMTHD = -1000203, // unknown response method
        /// <summary>
        /// Wrong response answer.
        /// </summary>
        ERR_SRV_MTHDOUT_WRONGANSW = -1000202, // wrong response answer
        /// <summary>
        /// Too many response values.
        /// </summary>
        ERR_SRV_MTHDOUT_TOOMUCH = -1000201, // to much response values
        /// <summary>
        /// Unknown server.
        /// </summary>
        ERR_SRV_UNKNOWNSRV = -1000107, // unknown server
        /// <summary>
        /// Unknown server method.
        /// </summary>
        ERR_SRV_UNKNOWNMTHD = -1000106, // unknown Server method

        /// <summary>
        /// The smallest magnitude of the -10xxxxx range. Related codes sit at -1109
        /// (ERR_FIELDBUS_UNAVAILABLPAR) and -1014499 (ERR_INDEX_NOT_SUPPORTED).
        /// </summary>
        ERR_INDEX_OUT_OF_RANGE = -1000000, // index unavailable
    }
}

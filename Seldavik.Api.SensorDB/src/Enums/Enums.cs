using System;
using System.Linq;

namespace Seldavik.Api.SensorDB.Enums
{
    /// <summary>
    /// Voltage or current source type of an active sensor.
    /// </summary>
    public enum ActiveSupplyType
    {
        /// <summary>
        /// Supplied by voltage.
        /// </summary>
        Voltage,

        /// <summary>
        /// Supplied by current.
        /// </summary>
        Current,

        /// <summary>
        /// The sensor has no active supply.
        /// </summary>
        None = 2,

        /// <summary>
        /// Supplied by battery or service supply.
        /// </summary>
        BattService = 3,

        no = None,
        No_active_supply = None,
        Off = None
    }

    /// <summary>
    /// The sequence in which data is stored.
    /// </summary>
    public enum BitSequence
    {
        /// <summary>
        /// Data is stored little endian.
        /// </summary>
        Intel,

        /// <summary>
        /// Data is stored big endian.
        /// </summary>
        Motorola,

        LittleEndian = Intel,
        BigEndian = Motorola
    }

    /// <summary>
    /// The wiring configuration of a bridge type sensor.
    /// </summary>
    public enum BridgeSensorWiring
    {
        /// <summary>
        /// The number of sensor wires is not specified.
        /// </summary>
        NotSet,

        /// <summary>
        /// The sensor has three wires.
        /// </summary>
        ThreeWire = 3,

        /// <summary>
        /// The sensor has four wires.
        /// </summary>
        FourWire = 4,

        /// <summary>
        /// The sensor has five wires.
        /// </summary>
        FiveWire = 5,

        /// <summary>
        /// The sensor has six wires.
        /// </summary>
        SixWire = 6,

        P3Wire = ThreeWire,
        P4Wire = FourWire,
        _4_Wire = FourWire,
        _6_Wire = SixWire
    }

    /// <summary>
    /// Indicates how the bridge elements of a bridge type resistance sensor are connected.
    /// </summary>
    public enum BridgeType
    {
        /// <summary>
        /// The bridge is a full bridge.
        /// </summary>
        FullBridge,

        /// <summary>
        /// The bridge is a half bridge.
        /// </summary>
        HalfBridge,

        /// <summary>
        /// The bridge is a quarter bridge.
        /// </summary>
        QuarterBridge
    }

    /// <summary>
    /// Type of CAN signals, abstracting the mode dependent mechanics (such that calculations based on mode dependent signals can
    /// be handled just like in combination with standard instrumentation modes)
    /// </summary>
    public enum CanSignalType
    {
        /// <summary>
        /// Part of a standard instrumentation mode
        /// </summary>
        Standard,

        /// <summary>
        /// Is a mode-dependent signal
        /// </summary>
        ModeDependent,

        /// <summary>
        /// Specifies a localized CAN mode specific to a mode-dependent signal
        /// </summary>
        Mode,

        StandardSignal = Standard,
        ModeDependentSignal = ModeDependent,
        ModeSignal = Mode
    }

    /// <summary>
    /// Indicates the type of the selected carrier frequency to use for resistance sensors.
    /// </summary>
    public enum CarrierFrequencyType
    {
        /// <summary>
        /// Indicates that C-Scanner shall automatically select the carrier frequency to be used for measuring from the settings in the XC.OUTPUT section.
        /// </summary>
        Auto,

        /// <summary>
        /// Indicates that C-Scanner shall automatically select the AC carrier frequency to be used for measuring from the settings in the XC.OUTPUT section.
        /// </summary>
        AutoAc,

        /// <summary>
        /// Indicates that C-Scanner shall select the DC carrier frequency to be used for measuring from the settings in the XC.OUTPUT section.
        /// </summary>
        Dc,

        /// <summary>
        /// Indicates that C-Scanner shall select the carrier frequency to be used for measuring from the settings in the XC.OUTPUT section.
        /// </summary>
        Value,

        /// <summary>
        /// The carrier frequency is fixed and cannot be matched to other devices.
        /// </summary>
        Fixed = 4,

        /// <summary>
        /// The carrier frequency is variable.
        /// </summary>
        Variable = 5,

        /// <summary>
        /// The carrier frequency is given to other devices to match.
        /// </summary>
        AutomatchProvider = 6,

        /// <summary>
        /// The carrier frequency is matched to the one of another device.
        /// </summary>
        AutomatchConsumer = 7,

        none = Dc,
        Disabled = Dc,
        Specified = Value,
        KHz10 = Value
    }

    /// <summary>
    /// The current type from a sensor.
    /// </summary>
    public enum CurrentType
    {
        /// <summary>
        /// The type of the current from the sensor is DC.
        /// </summary>
        DC,

        /// <summary>
        /// The type of the current from the sensor is AC.
        /// </summary>
        AC,

        /// <summary>
        /// The sensor input is single-ended.
        /// </summary>
        SingleEnded = 2,

        no = DC,
        Off = DC,
        AcOnly = AC
    }

    /// <summary>
    /// The type of a digital input.
    /// </summary>
    public enum DigitalInputType
    {
        /// <summary>
        /// The digital input is differential, i.e. has two terminals.<br />
        /// The digital input value is given by the voltage difference between the two terminals.
        /// </summary>
        Differential,

        /// <summary>
        /// The digital input is single-ended, i.e. has only one terminal the digital input value is given by the voltage between the terminal and ground. 
        /// </summary>
        SingleEnded,

        /// <summary>
        /// The digital input is active when low.
        /// </summary>
        ActiveLow = 2,

        /// <summary>
        /// The digital input is active when high.
        /// </summary>
        ActiveHigh = 3,

        /// <summary>
        /// The digital input is active on a pulse.
        /// </summary>
        ActivePulse = 4,

        /// <summary>
        /// The digital input is active on a level.
        /// </summary>
        ActiveLevel = 5,

        LowActive = ActiveLow,
        PNP = ActiveLow,
        NPN = ActiveHigh
    }

    /// <summary>
    /// Type of a piezo sensor's discharge time.
    /// </summary>
    public enum DischargeTimeType
    {
        /// <summary>
        /// The defined as slow.
        /// </summary>
        Slow,

        /// <summary>
        /// The defined as medium.
        /// </summary>
        Medium,

        /// <summary>
        /// The defined as fast.
        /// </summary>
        Fast,

        /// <summary>
        /// The discharge is switched off.
        /// </summary>
        Off = 3,

        Moderate1 = Medium
    }

    /// <summary>
    /// The frame format
    /// </summary>
    public enum FrameFormat
    {
        /// <summary>
        /// The standard (non extended) frame format
        /// </summary>
        Standard,

        /// <summary>
        /// The extended frame format
        /// </summary>
        Extended
    }

    /// <summary>
    /// The polarity type of a sensor or input signal
    /// </summary>
    public enum PolarityType
    {
        /// <summary>
        /// The polarity is not inverted.
        /// </summary>
        NotInverted,

        /// <summary>
        /// The polarity is inverted.
        /// </summary>
        Inverted,

        Normal = NotInverted,
        Positive = NotInverted,
        ActiveHigh = NotInverted,
        Negative = Inverted,
        ActiveLow = Inverted
    }

    /// <summary>
    /// Indicates how the potentiometer (handles like the same type as resistance sensors) is connected.
    /// </summary>
    public enum PotentiometerSensorWiring
    {
        /// <summary>
        /// The number of signal wires is not specified.
        /// </summary>
        NotSet,

        /// <summary>
        /// The potentiometer has three wires.
        /// </summary>
        ThreeWire = 3,

        /// <summary>
        /// The potentiometer has four wires.
        /// </summary>
        FourWire = 4,

        /// <summary>
        /// The potentiometer has five wires.
        /// </summary>
        FiveWire = 5,

        /// <summary>
        /// The potentiometer has six wires.
        /// </summary>
        SixWire = 6,

        /// <summary>
        /// The potentiometer has four or three wires.
        /// </summary>
        FourThreeWire = 7,

        Off = NotSet,
        _6_Wire = SixWire
    }

    /// <summary>
    /// Indicates how the Pt sensor (handles like the same type as resistance sensors) is connected.
    /// </summary>
    public enum PtSensorWiring
    {
        /// <summary>
        /// The number of sensor wires is not specified.
        /// </summary>
        NotSet,

        /// <summary>
        /// The sensor has three wires.
        /// </summary>
        ThreeWire = 3,

        /// <summary>
        /// The sensor has four wires.
        /// </summary>
        FourWire = 4
    }

    /// <summary>
    /// Definition of the type of a PWM (pulse width modulation) sensor.
    /// </summary>
    public enum PwmType
    {
        /// <summary>
        /// The duty cycle contains the information (quantity) for the pwm and will be given in %.
        /// </summary>
        DutyCycle,

        /// <summary>
        /// The duration time contains the information (quantity) for the pwm.
        /// </summary>
        Duration,

        /// <summary>
        /// The period contains the information (quantity) for the pwm and will be given in Hz.
        /// </summary>
        Period,

        General = DutyCycle,
        Signed = DutyCycle,
        Unipolar = DutyCycle,
        PulseWidth = Duration,
        ActiveHiPulse = Duration
    }

    /// <summary>
    /// The underlaying type of a raw value.
    /// </summary>
    public enum RawValueFormat
    {
        /// <summary>
        /// The value is stored as 32 bit unsigned integer
        /// </summary>
        UnsignedInt32,

        /// <summary>
        /// The value is stored as 32 bit signed integer
        /// </summary>
        SignedInt32,

        /// <summary>
        /// The value is stored as 64 bit unsigned integer
        /// </summary>
        UnsignedInt64,

        /// <summary>
        /// The value is stored as 64 bit signed integer
        /// </summary>
        SignedInt64,

        /// <summary>
        /// The value is stored as 32 bit floating point number in IEEE 754 notation
        /// </summary>
        Float32,

        /// <summary>
        /// The value is stored as 64 bit floating point number in IEEE 754 notation
        /// </summary>
        Float64,

        /// <summary>
        /// The value is stored as 8 bit signed integer
        /// </summary>
        Int8 = 6,

        /// <summary>
        /// The value is stored as 8 bit unsigned integer
        /// </summary>
        UInt8 = 7,

        /// <summary>
        /// The value is stored as 16 bit signed integer
        /// </summary>
        Int16 = 8,

        /// <summary>
        /// The value is stored as 16 bit unsigned integer
        /// </summary>
        UInt16 = 9,

        UnsignedInt = UnsignedInt32,
        SignedInt = SignedInt32,
        Int32 = SignedInt32,
        Float = Float32
    }

    /// <summary>
    /// Indicates how the resistance sensor is connected.
    /// </summary>
    public enum ResistanceSensorWiring
    {
        /// <summary>
        /// The number of sensor wires is not specified.
        /// </summary>
        NotSet,

        /// <summary>
        /// The sensor has three wires.
        /// </summary>
        ThreeWire = 3,

        /// <summary>
        /// The sensor has four wires.
        /// </summary>
        FourWire = 4
    }

    /// <summary>
    /// The scaling type setting.
    /// </summary>
    public enum ScalingType
    {
        /// <summary>
        /// Scaling is not supported by the API.
        /// </summary>
        NotSupported = -1,

        /// <summary>
        /// Scaling is performed in two points.
        /// </summary>
        TwoPoint = 0,

        /// <summary>
        /// Scaling is performed in zero span.
        /// </summary>
        ZeroSpan = 1,

        /// <summary>
        /// Scaling is performed in a table.
        /// </summary>
        Table = 2,

        /// <summary>
        /// Scaling is performed as polynomial scaling.
        /// </summary>
        Polynomial = 3,

        /// <summary>
        /// Scaling is performed as gage factor scaling.
        /// </summary>
        Gage = 4,

        /// <summary>
        /// Scaling is performed as internal factor scaling.
        /// </summary>
        Internal = 5,

        /// <summary>
        /// Scaling is done via CAN bus (XCN).
        /// </summary>
        CanBus = 6,

        /// <summary>
        /// Scaling is disabled.
        /// </summary>
        Off = 7,

        /// <summary>
        /// Scaling is performed in two standardized points.
        /// </summary>
        TwoPointStandardized = 8,

        /// <summary>
        /// Scaling is performed in two standardized points plus one.
        /// </summary>
        TowPointPlusOneStandardized = 9,

        /// <summary>
        /// Scaling is performed in four standardized points.
        /// </summary>
        FourPointStandardized = 10,

        /// <summary>
        /// Scaling is performed in four standardized points plus one.
        /// </summary>
        FourPointPlusOneStandardized = 11,

        /// <summary>
        /// Scaling is performed as simple scaling.
        /// </summary>
        Simple = 12,

        None = NotSupported,
        TwoPointScaling = TwoPoint,
        GageFactor = Gage,
        Can = CanBus
    }

    /// <summary>
    /// The secondary signal type.
    /// </summary>
    public enum Signal2Type
    {
        /// <summary>
        /// Secondary signal is turned off.
        /// </summary>
        Off,

        /// <summary>
        /// Secondary signal is dynamic.
        /// </summary>
        Dynamic,

        /// <summary>
        /// Secondary signal is static.
        /// </summary>
        Static,

        None = Off,
        none = Off,
        Unconnected = Off,
        Direction = Dynamic,
        PhaseShifted = Dynamic,
        Enable = Static
    }

    /// <summary>
    /// SSI Coding
    /// </summary>
    public enum SsiCodingType
    {
        /// <summary>
        /// SSI coding is gray.
        /// </summary>
        Gray,

        /// <summary>
        /// SSI coding is dual.
        /// </summary>
        Dual,

        gray = Gray,
        binary = Dual
    }

    /// <summary>
    /// The type of a voltage probe.
    /// </summary>
    public enum VoltageProbeType
    {
        /// <summary>
        /// The voltage probe is passive, i.e. the usual single ended voltage probe, probably using divider ratio 1:1 or 1:10 or 1:100.
        /// </summary>
        PassiveSingleEnded,

        /// <summary>
        /// The voltage probe is passive and has an isolation stage in front.
        /// </summary>
        PassiveSingleEndedWithIsolation,

        /// <summary>
        /// The voltage probe is passive and has an isolation stage in front.<br />
        /// It contains jumpers that can be used to select between different transformation ratios.
        /// </summary>
        PassiveSingleEndedWithIsolationXT,

        /// <summary>
        /// The voltage probe is passive, and differential.<br />
        /// A PRODAS kit is used for connection and isolation.
        /// </summary>
        PassiveDifferential,

        /// <summary>
        /// The voltage probe is active and differential.<br />
        /// A PRODAS kit is used for connection, filtering and isolation.
        /// </summary>
        ActiveDifferential,

        /// <summary>
        /// The voltage probe is a current probe with voltage output and isolation.
        /// </summary>
        CurrentWithVoltageOut
    }
}

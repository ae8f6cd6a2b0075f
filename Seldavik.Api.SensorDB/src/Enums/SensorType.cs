namespace Seldavik.Api.SensorDB.Enums
{
    /// <summary>
    /// The type of a sensor. Stored in the database as its number, so the values must not change.
    /// <para>Names that other parts use for the same type are aliases with the same value.</para>
    /// </summary>
    public enum SensorType
    {
        /// <summary>
        /// The sensor type is not supported by the API.
        /// </summary>
        NotSupported = 0,

        /// <summary>
        /// A bridge sensor.
        /// </summary>
        Bridge = 1,

        /// <summary>
        /// A signal read from a CAN bus.
        /// </summary>
        CanBus = 2,

        /// <summary>
        /// A counter sensor.
        /// </summary>
        Counter = 3,

        /// <summary>
        /// A sensor with current output.
        /// </summary>
        Current = 4,

        /// <summary>
        /// A current probe.
        /// </summary>
        CurrentProbe = 5,

        /// <summary>
        /// A sensor with frequency output.
        /// </summary>
        Frequency = 6,

        /// <summary>
        /// An IEPE sensor.
        /// </summary>
        Iepe = 7,

        /// <summary>
        /// An LVDT sensor.
        /// </summary>
        Lvdt = 8,

        /// <summary>
        /// A passive piezo sensor.
        /// </summary>
        PiezoPassive = 9,

        /// <summary>
        /// A potentiometer.
        /// </summary>
        Potentiometer = 10,

        /// <summary>
        /// A Pt resistance thermometer.
        /// </summary>
        Pt = 11,

        /// <summary>
        /// A PWM (pulse width modulation) sensor.
        /// </summary>
        Pwm = 12,

        /// <summary>
        /// A resistance sensor.
        /// </summary>
        Resistance = 13,

        /// <summary>
        /// An SSI sensor.
        /// </summary>
        Ssi = 14,

        /// <summary>
        /// A thermocouple.
        /// </summary>
        ThermoCouple = 15,

        /// <summary>
        /// A sensor with voltage output.
        /// </summary>
        Voltage = 16,

        /// <summary>
        /// A voltage probe.
        /// </summary>
        VoltageProbe = 17,

        /// <summary>
        /// A generic FBG sensor.
        /// </summary>
        FbgGeneric = 18,

        /// <summary>
        /// An FBG strain gage.
        /// </summary>
        FbgStrainGage = 19,

        /// <summary>
        /// An FBG temperature sensor.
        /// </summary>
        FbgTemperature = 20,

        /// <summary>
        /// An FBG wavelength sensor.
        /// </summary>
        FbgWavelength = 21,

        /// <summary>
        /// An FBG accelerometer.
        /// </summary>
        FbgAccelerometer = 22,

        /// <summary>
        /// A digital input.
        /// </summary>
        Digital = 23,

        /// <summary>
        /// A GPS receiver.
        /// </summary>
        GpGps = 24,

        /// <summary>
        /// A GPS receiver with position and time.
        /// </summary>
        GpGpsPosime = 25,

        /// <summary>
        /// An accelerometer.
        /// </summary>
        Accelerometer = 26,

        /// <summary>
        /// A displacement sensor.
        /// </summary>
        Displacement = 27,

        /// <summary>
        /// A force sensor.
        /// </summary>
        Force = 28,

        /// <summary>
        /// A strain sensor.
        /// </summary>
        Strain = 29,

        /// <summary>
        /// A velocity sensor.
        /// </summary>
        Velocity = 30,

        /// <summary>
        /// A torque sensor.
        /// </summary>
        Torque = 31,

        /// <summary>
        /// A power sensor.
        /// </summary>
        Power = 32,

        /// <summary>
        /// A rotational speed sensor.
        /// </summary>
        RevolutionsPerMinutes = 33,

        /// <summary>
        /// An angle sensor.
        /// </summary>
        AngleInRadians = 34,

        /// <summary>
        /// An angular acceleration sensor.
        /// </summary>
        AngularAccelerationInRadiansPerSecondSquared = 35,

        /// <summary>
        /// An angular velocity sensor.
        /// </summary>
        AngularVelocityInRadiansPerSecond = 36,

        /// <summary>
        /// A compact displacement sensor.
        /// </summary>
        DisplacementCompact = 37,

        /// <summary>
        /// A compact force sensor.
        /// </summary>
        ForceCompact = 38,

        /// <summary>
        /// A compact pressure sensor.
        /// </summary>
        PressureCompact = 39,

        #region Aliases used by other parts
        None = NotSupported,
        NotSpecified = NotSupported,
        Unknown = NotSupported,
        BridgeSensor = Bridge,
        Can = CanBus,
        CanBusSensor = CanBus,
        CounterSensor = Counter,
        CurrentSensor = Current,
        FrequencySensor = Frequency,
        ActiveFrequency = Frequency,
        IEPE = Iepe,
        LVDT = Lvdt,
        PassivePiezo = PiezoPassive,
        PotentiometerSensor = Potentiometer,
        PT = Pt,
        PWM = Pwm,
        PwmSensor = Pwm,
        SSI = Ssi,
        SsiSensor = Ssi,
        Thermocouple = ThermoCouple,
        Temperature_Thermocouple = ThermoCouple,
        VoltageSensor = Voltage,
        FbgStraingage = FbgStrainGage,
        FbgThermocouple = FbgTemperature,
        FbgTemperatureSensor = FbgTemperature,
        #endregion
    }
}

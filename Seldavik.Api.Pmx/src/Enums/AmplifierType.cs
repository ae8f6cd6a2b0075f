namespace Seldavik.Api.Pmx.Enums
{
    /// <summary>The kinds of amplifier cards a PMX slot can hold, as reported by the amplifier type query.</summary>
    public enum AmplifierType
    {
        /// <summary>Unknown amplifier</summary>
        Unknown = -1,

        /// <summary>Analog input card (bridge, voltage, current, potentiometer and digital sensor inputs)</summary>
        AnalogIn = 1,

        /// <summary>Analog output card</summary>
        AnalogOut = 2,

        /// <summary>Digital input/output card; connector 1 holds the inputs, connector 2 the outputs</summary>
        DigitalIO = 3,

        /// <summary>Calculated (virtual) channels of the device</summary>
        Calculated = 4
    }
}

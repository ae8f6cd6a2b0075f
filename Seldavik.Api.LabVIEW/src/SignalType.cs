using System;

namespace Seldavik.Api.LabVIEW
{
    /// <summary>
    /// This flags-enum definces what signal types will be returned
    /// by the signal queries.
    /// </summary>
    [Flags]
    public enum SignalType
    {
        /// <summary>
        /// All available signals.
        /// </summary>
        All = 0xFFFF,

        /// <summary>
        /// Only analog input channels.
        /// </summary>
        AnalogIn = 1,
        AnalogInput = AnalogIn,

        /// <summary>
        /// Only analog output channels.
        /// </summary>
        AnalogOut = 2,
        AnalogOutput = AnalogOut,

        /// <summary>
        /// Only binary input channels.
        /// </summary>
        DigitalIn = 4,
        DigitalInput = DigitalIn,

        /// <summary>
        /// Only binary output channels.
        /// </summary>
        DigitalOut = 8,
        DigitalOutput = DigitalOut,

        /// <summary>
        /// Only virtual channels.
        /// </summary>
        Virtual = 0x10,
        VirtualSignal = Virtual,

        /// <summary>
        /// Only optical channels.
        /// </summary>
        OpticalIn = 0x20,
        Fbg = OpticalIn,

        /// <summary>
        /// CAN channels.
        /// </summary>
        CanIn = 0x40,
        CanDistributedIn = CanIn,

        /// <summary>
        /// CAN raw channels.
        /// </summary>
        CanRaw = 0x80
    }
}

using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Data_Types;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Defines the interface which represents the signal conditioning.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), 
    Guid("13D99FFF-87E3-42F8-988F-25CE911739D3")]
    public interface ISignalConditioning
    {
        /// <summary>
        /// Indication of which signal conditioning properties are in use
        /// </summary>
        [DispId(0x60020000)]
        eSignalConditioningUsage SignalConditioningUsage { get; set; }

        /// <summary>
        /// Type of a lowpass filter (e.g. Bessel)
        /// </summary>
        [DispId(0x60020002)]
        string LowpassFilterCharact { get; set; }

        /// <summary>
        /// Cutoff frequency (= -3 dB frequency) of a lowpass filter
        /// </summary>
        [DispId(0x60020004)]
        double LowpassFilterFreq { get; set; }

        /// <summary>
        /// Cutoff frequency (= -3 dB frequency) of a highpass filter
        /// </summary>
        [DispId(0x60020006)]
        double HighpassFilterFreq { get; set; }

        /// <summary>
        /// Sensor output [Electrical_Units] with no load
        /// </summary>
        [DispId(0x60020008)]
        double ZeroValue { get; set; }

        /// <summary>
        /// Sensor output [Electrical_Units] with a defined dummy load
        /// </summary>
        [DispId(0x6002000A)]
        double TaraValue { get; set; }
    }
}

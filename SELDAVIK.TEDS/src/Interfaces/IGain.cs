using System;
using System.Runtime.InteropServices;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Public interface for gain
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE911739D1"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGain
    {
        /// <summary>
        /// Slope of the sensor model
        /// </summary>
        [DispId(0x60020000)]
        double m { get; set; }

        /// <summary>
        /// Offset of the sensor model
        /// </summary>
        [DispId(0x60020002)]
        double b { get; set; }
    }
}

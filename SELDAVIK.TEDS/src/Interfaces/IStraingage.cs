using System;
using System.Runtime.InteropServices;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Public interface for strain gage
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE911739D5"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IStraingage
    {
        /// <summary>
        /// Strain gage calibration value
        /// </summary>
        [DispId(0x60020000)]
        double kFactor { get; set; }

        /// <summary>
        /// Bridge factor
        /// </summary>
        [DispId(0x60020002)]
        double BridgeFactor { get; set; }
    }
}

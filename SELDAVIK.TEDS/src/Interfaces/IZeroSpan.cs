using System;
using System.Runtime.InteropServices;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Public interface for zero span
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE911739C9"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IZeroSpan
    {
        /// <summary>
        /// Electrical output for phys=0.0
        /// </summary>
        [DispId(0x60020000)]
        double ElecZero { get; set; }

        /// <summary>
        /// Electrical output for phys=PhysSpan
        /// </summary>
        [DispId(0x60020002)]
        double ElecSpan { get; set; }

        /// <summary>
        /// Physical value for electrical output=ElecSpan
        /// </summary>
        [DispId(0x60020004)]
        double PhysSpan { get; set; }
    }
}

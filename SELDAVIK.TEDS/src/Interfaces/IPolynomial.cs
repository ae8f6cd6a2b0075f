using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Data_Types;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Public interface for polynomial
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE911739CB"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPolynomial
    {
        /// <summary>
        /// Number of segments used in the approximation
        /// </summary>
        [DispId(0x60020000)]
        byte SegmentCount { get; set; }

        /// <summary>
        /// Array of segments
        /// </summary>
        [DispId(0x60020002)]
        SegmentArray Segments { get; set; }
    }
}

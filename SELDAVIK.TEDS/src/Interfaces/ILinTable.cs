using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Data_Types;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Public interface for LinTable
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE911739CF"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILinTable
    {
        /// <summary>
        /// Number of coefficients
        /// </summary>
        [DispId(0x60020000)]
        byte PointCount { get; set; }

        /// <summary>
        /// Array of x coefficients
        /// </summary>
        [DispId(0x60020002)]
        DoubleArray X { get; set; }

        /// <summary>
        /// Array of y coefficients
        /// </summary>
        [DispId(0x60020004)]
        DoubleArray Y { get; set; }
    }
}

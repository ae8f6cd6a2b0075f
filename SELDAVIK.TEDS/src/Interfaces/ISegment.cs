using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Data_Types;

namespace SELDAVIK.TEDS.Interfaces
{
    /// <summary>
    /// Public interface for segement
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE911739CD"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISegment
    {
        /// <summary>
        /// Start electrical value of the linear piecewise approximation segment
        /// </summary>
        [DispId(0x60020000)]
        double Start { get; set; }

        /// <summary>
        /// Degree of the polynomial ((= number of coefficient -1)
        /// </summary>
        [DispId(0x60020002)]
        byte PolynomialDegree { get; set; }

        /// <summary>
        /// Coefficients of the polynomial assuming x as electrical value
        /// </summary>
        [DispId(0x60020004)]
        DoubleArray CoeffFactors { get; set; }
    }
}

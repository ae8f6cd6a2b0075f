using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Segment of a polynomial
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE911739CC")]
    public class Segment : ISegment
    {
        /// <summary>
        /// Start electrical value of the linear piecewise approximation segment
        /// </summary>
        public double Start { get; set; }

        /// <summary>
        /// Degree of the polynomial (= number of coefficient -1)
        /// </summary>
        public byte PolynomialDegree { get; set; }

        /// <summary>
        /// Coefficients of the polynomial assuming x as electrical value
        /// </summary>
        public DoubleArray CoeffFactors { get; set; }
    }
}

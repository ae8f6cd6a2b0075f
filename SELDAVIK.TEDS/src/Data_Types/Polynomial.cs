using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Polynomial
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE911739CA")]
    public class Polynomial : IPolynomial
    {
        /// <summary>
        /// Number of segments used in the approximation
        /// </summary>
        public byte SegmentCount { get; set; }

        /// <summary>
        /// Array of segments
        /// </summary>
        public SegmentArray Segments { get; set; }
    }
}

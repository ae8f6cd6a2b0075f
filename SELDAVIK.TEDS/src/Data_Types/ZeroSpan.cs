using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Zero span
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), 
    Guid("13D99FFF-87E3-42F8-988F-25CE911739C8")]
    public class ZeroSpan : IZeroSpan
    {
        /// <summary>
        /// Electrical output for phys=0.0
        /// </summary>
        public double ElecZero { get; set; }

        /// <summary>
        /// Electrical output for phys=PhysSpan
        /// </summary>
        public double ElecSpan { get; set; }

        /// <summary>
        /// Physical value for electrical output=ElecSpan
        /// </summary>
        public double PhysSpan { get; set; }
    }
}

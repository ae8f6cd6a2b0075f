using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Strain gage
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), 
    Guid("13D99FFF-87E3-42F8-988F-25CE911739D4")]
    public class Straingage : IStraingage
    {
        /// <summary>
        /// Strain gage calibration value
        /// </summary>
        public double kFactor { get; set; }

        /// <summary>
        /// Bridge factor
        /// </summary>
        public double BridgeFactor { get; set; }
    }
}

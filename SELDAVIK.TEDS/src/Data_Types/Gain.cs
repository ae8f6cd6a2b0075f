using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Gain
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE911739D0")]
    public class Gain : IGain
    {
        /// <summary>
        /// Slope of the sensor model
        /// </summary>
        public double m { get; set; }

        /// <summary>
        /// Offset of the sensor model
        /// </summary>
        public double b { get; set; }
    }
}

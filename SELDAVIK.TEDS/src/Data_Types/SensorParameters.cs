using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// All parameters of a sensor held in a TEDS
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE911739C0")]
    public class SensorParameters : ISensorParameters
    {
        /// <summary>
        /// Identification parameters
        /// </summary>
        public Identification Identification { get; set; }

        /// <summary>
        /// Sensor parameters
        /// </summary>
        public Sensor Sensor { get; set; }

        /// <summary>
        /// Scaling parameters
        /// </summary>
        public Scaling Scaling { get; set; }

        /// <summary>
        /// SignalConditioning parameters
        /// </summary>
        public SignalConditioning SignalConditioning { get; set; }
    }
}

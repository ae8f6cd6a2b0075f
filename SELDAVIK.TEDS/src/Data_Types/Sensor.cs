using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Sensor
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE911739C4")]
    public class Sensor : ISensor
    {
        /// <summary>
        /// Generic type name of the sensor
        /// </summary>
        public string GenericType { get; set; }

        /// <summary>
        /// Sensor type
        /// </summary>
        public string SensorType { get; set; }

        /// <summary>
        /// Maximum electrical value of the sensor
        /// </summary>
        public double MaxElectrical { get; set; }

        /// <summary>
        /// Electrical unit of the sensor
        /// </summary>
        public string ElecUnit { get; set; }

        /// <summary>
        /// Physcial unit of the sensor
        /// </summary>
        public string PhysUnit { get; set; }

        /// <summary>
        /// Excitation amplitude
        /// </summary>
        public double ExcitationAmpl { get; set; }

        /// <summary>
        /// Excitation frequency
        /// </summary>
        public double ExcitationFreq { get; set; }

        /// <summary>
        /// Sensor impedance
        /// </summary>
        public double Impedance { get; set; }

        /// <summary>
        /// Enables factory setting of zero balance
        /// </summary>
        public bool IndexEnable { get; set; }

        /// <summary>
        /// Enables shunt calibration
        /// </summary>
        public eS2Enable S2Enable { get; set; }

        /// <summary>
        /// Selects the compensation filter, shall be zero
        /// </summary>
        public bool F4Enable { get; set; }

        /// <summary>
        /// Input voltage / currenet
        /// </summary>
        public double Supply { get; set; }
    }
}

using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Data_Types;

namespace SELDAVIK.TEDS.Interfaces
{
	/// <summary>
	/// Defines the interface which represents the sensor.
	/// </summary>
	[ComVisible(true), 
    InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual), 
    Guid("13D99FFF-87E3-42F8-988F-25CE911739C5")]
	public interface ISensor
    {
        /// <summary>
        /// Generic type name of the sensor
        /// </summary>
        [DispId(0x60020000)]
        string GenericType { get; set; }

        /// <summary>
        /// Sensor type
        /// </summary>
        [DispId(0x60020002)]
        string SensorType { get; set; }

        /// <summary>
        /// Maximum electrical value of the sensor
        /// </summary>
        [DispId(0x60020004)]
		double MaxElectrical{ get; set; }

        /// <summary>
        /// Electrical unit of the sensor
        /// </summary>
        [DispId(0x60020006)]
		string ElecUnit { get; set; }

        /// <summary>
        /// Physcial unit of the sensor
        /// </summary>
        [DispId(0x60020008)]
		string PhysUnit { get; set; }

        /// <summary>
        /// Excitation amplitude
        /// </summary>
        [DispId(0x6002000A)]
        double ExcitationAmpl { get; set; }

        /// <summary>
        /// Excitation frequency
        /// </summary>
        [DispId(0x6002000C)]
        double ExcitationFreq { get; set; }

        /// <summary>
        /// Sensor impedance
        /// </summary>
        [DispId(0x6002000E)]
        double Impedance { get; set; }

        /// <summary>
        /// Enables factory setting of zero balance
        /// </summary>
        [DispId(0x60020010)]
        bool IndexEnable { get; set; }
        
        /// <summary>
        /// Enables shunt calibration 
        /// </summary>
        [DispId(0x60020012)]
        eS2Enable S2Enable { get; set; }

        /// <summary>
        /// Selects the compensation filter, shall be zero
        /// </summary>
        [DispId(0x60020014)]
        bool F4Enable { get; set; }

        /// <summary>
        /// Input voltage / currenet
        /// </summary>
        [DispId(0x60020016)]
        double Supply { get; set; }

	}
}

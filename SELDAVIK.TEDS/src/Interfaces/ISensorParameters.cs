using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Data_Types;

namespace SELDAVIK.TEDS.Interfaces
{
	/// <summary>
	/// Defines the interface which represents all sensor parameters.
	/// </summary>
	[ComVisible(true), 
    InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual), 
    Guid("13D99FFF-87E3-42F8-988F-25CE911739C1")]
	public interface ISensorParameters
	{
        /// <summary>
        /// Identification parameters
        /// </summary>
        [DispId(0x60020000)]
		Identification Identification { get; set; }

		/// <summary>
        /// Sensor parameters
		/// </summary>
        [DispId(0x60020002)]
		Sensor Sensor { get; set; }

		/// <summary>
        /// Scaling parameters
		/// </summary>
        [DispId(0x60020004)]
		Scaling Scaling { get; set; }

        /// <summary>
        /// SignalConditioning parameters
        /// </summary>
        [DispId(0x60020006)]
        SignalConditioning SignalConditioning { get; set; }
    }
}

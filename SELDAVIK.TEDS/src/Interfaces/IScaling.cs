using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Data_Types;

namespace SELDAVIK.TEDS.Interfaces
{
	/// <summary>
	/// Defines the interface which represents the scaling definition.
	/// </summary>
	[ComVisible(true), 
    InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual), 
    Guid("13D99FFF-87E3-42F8-988F-25CE911739C7")]
	public interface IScaling
	{
        /// <summary>
		/// Defines that kind of scaling, that shall be used.
		/// </summary>
        [DispId(0x60020000)]
		eScalingType ScalingType { get; set; }

		/// <summary>
		/// Defines the gain or offset scaling, as it is required in several cases.
		/// </summary>
        [DispId(0x60020002)]
		Gain Gain { get; set; }

        /// <summary>
        /// LinTable
        /// </summary>
        [DispId(0x60020004)]
        LinTable LinTable { get; set; }
        
        /// <summary>
        /// Defines a polynomial transfer behavior (e.g. for scale linearization).
        /// </summary>
        [DispId(0x60020006)]
		Polynomial Polynomial { get; set; }

		/// <summary>
        /// Strain gage
		/// </summary>
        [DispId(0x60020008)]
		Straingage Straingage { get; set; }

        /// <summary>
        /// ZeroSpan
        /// </summary>
        [DispId(0x6002000A)]
        ZeroSpan ZeroSpan { get; set; }
    }
}

using System;
using System.Runtime.InteropServices;

namespace SELDAVIK.TEDS.Interfaces
{
	/// <summary>
    /// Public interface for identification
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE911739C3"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IIdentification
	{
        /// <summary>
        /// TID of the TEDS
        /// </summary>
        [DispId(0x60020000)]
		string TID { get; set; }

        /// <summary>
        /// UserDefinedId of the TEDS, is no longer used
        /// </summary>
        [DispId(0x60020002)]
		string UserDefinedId { get; set; }

        /// <summary>
        /// Name assigned to the channel
        /// </summary>
        [DispId(0x60020004)]
		string ChannelName { get; set; }

        /// <summary>
        /// Manufacturer of the transducer
        /// </summary>
        [DispId(0x60020006)]
		string Manufacturer { get; set; }

        /// <summary>
        /// Name of the model, same as Generic Type Name
        /// </summary>
        [DispId(0x60020008)]
		string Model { get; set; }

        /// <summary>
        /// Hardware version letter, which is defined by manufacturer
        /// </summary>
        [DispId(0x6002000A)]
		string VersionLetter { get; set; }

        /// <summary>
        /// Hardware version number, which is defined by manufacturer
        /// </summary>
        [DispId(0x6002000C)]
		string VersionNumber { get; set; }

        /// <summary>
        /// Unique transducer serial number defined by SELDAVIK
        /// </summary>
        [DispId(0x6002000E)]
		string SerialNumber { get; set; }

        /// <summary>
        /// Date of the last calibration
        /// </summary>
        [DispId(0x60020010)]
		string CalDate { get; set; }

        /// <summary>
        /// Initials of person who performed last calibration
        /// </summary>
        [DispId(0x60020012)]
		string CalInitials { get; set; }

        /// <summary>
        /// Calibration period
        /// </summary>
        [DispId(0x60020014)]
		string CalPeriod { get; set; }

        /// <summary>
        /// An ID that used to associate the sheet with a given DAQ zw. NI-MAX Storage LocationID + Terminal
        /// </summary>
        [DispId(0x60020016)]
		string LocationId { get; set; }
	}
}

using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Identification
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
    Guid("13D99FFF-87E3-42F8-988F-25CE911739C2")]
    public class Identification : IIdentification
    {
        /// <summary>
        /// TID of the TEDS
        /// </summary>
        public string TID { get; set; }

        /// <summary>
        /// UserDefinedId of the TEDS, is no longer used
        /// </summary>
        public string UserDefinedId { get; set; }

        /// <summary>
        /// Name assigned to the channel
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// Manufacturer of the transducer
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Name of the model, same as Generic Type Name
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Hardware version letter, which is defined by manufacturer
        /// </summary>
        public string VersionLetter { get; set; }

        /// <summary>
        /// Hardware version number, which is defined by manufacturer
        /// </summary>
        public string VersionNumber { get; set; }

        /// <summary>
        /// Unique transducer serial number defined by SELDAVIK
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Date of the last calibration
        /// </summary>
        public string CalDate { get; set; }

        /// <summary>
        /// Initials of person who performed last calibration
        /// </summary>
        public string CalInitials { get; set; }

        /// <summary>
        /// Calibration period
        /// </summary>
        public string CalPeriod { get; set; }

        /// <summary>
        /// An ID that used to associate the sheet with a given DAQ
        /// </summary>
        public string LocationId { get; set; }
    }
}

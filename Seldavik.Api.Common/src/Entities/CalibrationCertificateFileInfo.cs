/*
 * Locates a device's calibration certificate file and records its date; FullPath joins Directory
 * and FileName, so both must be set before it is read.
 */
using System;
using System.IO;

namespace Seldavik.Api.Common.Entities
{
    public class CalibrationCertificateFileInfo
    {
        public string DeviceUniqueId { get; set; }
        
        public string Directory { get; set; }
        
        public string FileName { get; set; }
        
        public string FullPath => Path.Combine(Directory, FileName);
        
        public DateTime Date {get; set; }
    }
}

using System.Collections.Generic;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Pmx.Core;

namespace Seldavik.Api.Pmx
{
    /// <summary>
    /// The PMX device family, loaded by the DeviceFamilyPluginManager from DeviceDriver.plugins.
    /// </summary>
    public class PmxDeviceFamily : DeviceFamily
    {
        /// <summary>
        /// Family name the network scan reports for PMX devices.
        /// </summary>
        public const string FAMILY_NAME = "PMX";

        /// <summary>
        /// Name of the device family
        /// </summary>
        public override string FamilyName
        {
            get { return FAMILY_NAME; }
        }

        /// <summary>
        /// Scans the network for connectable PMX devices.
        /// </summary>
        public override List<Device> Scan()
        {
            return Scanner.Scan(FamilyName);
        }

        /// <summary>
        /// Scans the network for the PMX device with the given name; null if there is none.
        /// </summary>
        public override Device ScanForDevice(string id)
        {
            return Scanner.ScanForDevice(FamilyName, id);
        }
    }
}

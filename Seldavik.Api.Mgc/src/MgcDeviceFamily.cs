using System.Collections.Generic;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Mgc.Core;

namespace Seldavik.Api.Mgc
{
    /// <summary>
    /// The MGCplus device family, loaded by the DeviceFamilyPluginManager from DeviceDriver.plugins.
    /// </summary>
    public class MgcDeviceFamily : DeviceFamily
    {
        /// <summary>
        /// Family name the network scan reports for MGCplus devices.
        /// </summary>
        public const string FAMILY_NAME = "MGCplus";

        /// <summary>
        /// Name of the device family
        /// </summary>
        public override string FamilyName
        {
            get { return FAMILY_NAME; }
        }

        /// <summary>
        /// Scans the network for connectable MGCplus devices.
        /// </summary>
        public override List<Device> Scan()
        {
            return Scanner.Scan(FamilyName);
        }

        /// <summary>
        /// Scans the network for the MGCplus device with the given name; null if there is none.
        /// </summary>
        public override Device ScanForDevice(string id)
        {
            return Scanner.ScanForDevice(FamilyName, id);
        }
    }
}

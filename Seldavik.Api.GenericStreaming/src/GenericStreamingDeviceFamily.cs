using System.Collections.Generic;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.GenericStreaming.Core;

namespace Seldavik.Api.GenericStreaming
{
    /// <summary>
    /// The GenericStreaming device family, loaded by Common through DeviceDriver.plugins.
    /// </summary>
    public class GenericStreamingDeviceFamily : DeviceFamily
    {
        /// <summary>
        /// The same name as <see cref="GenericStreamingDevice.FamilyName"/>.
        /// </summary>
        public const string FAMILY_NAME = "GenericStreaming";

        /// <inheritdoc/>
        public override string FamilyName
        {
            get { return FAMILY_NAME; }
        }

        /// <inheritdoc/>
        public override List<Device> Scan()
        {
            return Scanner.Scan(FamilyName);
        }

        /// <inheritdoc/>
        public override Device ScanForDevice(string id)
        {
            return Scanner.ScanForDevice(FamilyName, id);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.GenericStreaming.DataConverter;

namespace Seldavik.Api.GenericStreaming.Core
{
    /// <summary>
    /// Scans for GenericStreaming devices through the scan service.
    /// </summary>
    internal static class Scanner
    {
        #region Internal methods

        /// <summary>
        /// Scans the devices of the family and creates a <see cref="GenericStreamingDevice"/> of each one that streams.
        /// </summary>
        internal static List<Device> Scan(string familyName)
        {
            var converter = new GenericStreamingDeviceConverter();
            return Seldavik.Api.Scan.Scan.ScanForDevices(familyName, true)
                .Select(converter.Convert)
                .Where(device => device != null)
                .Cast<Device>()
                .ToList();
        }

        /// <summary>
        /// Scans for the connectable device with the given UUID; null if there is none.
        /// </summary>
        internal static GenericStreamingDevice ScanForDevice(string familyName, string uuid)
        {
            var device = Seldavik.Api.Scan.Scan.ScanForConnectableDevices(familyName).FirstOrDefault(d => d.Uuid == uuid);
            return device == null ? null : new GenericStreamingDeviceConverter().Convert(device);
        }

        #endregion
    }
}

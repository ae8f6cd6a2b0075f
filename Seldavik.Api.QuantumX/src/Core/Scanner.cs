using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.DataConverter;
using Seldavik.Api.QuantumX.Exceptions;

namespace Seldavik.Api.QuantumX.Core
{
    /// <summary>
    /// A class for scanning functions
    /// </summary>
    internal static class Scanner
    {
        #region Internal methods
        /// <summary>
        /// Scans the devices using Scan-Project and creates <see cref="QuantumXDevice"/> from result.
        /// </summary>
        /// <returns>List of <see cref="Device"/> found <see cref="QuantumXDevice"/></returns>
        internal static List<Device> Scan(string familyName)
        {
            var devices = new List<Device>();

            // The true flag is passed through to the scan library unchanged; every device it
            // returns is handed to the converter.
            var scanDevices = Seldavik.Api.Scan.Scan.ScanForDevices(familyName, true);
            var converter = new QuantumXDeviceConverter();
            foreach (var scanDevice in scanDevices)
            {
                // A null from the converter means the scanned device is not usable as a QuantumX
                // device, so it is left out instead of failing the scan.
                var entitiesDevice = converter.Convert(scanDevice);
                if (entitiesDevice != null)
                {
                    // Add valid converted device to scan result list.
                    devices.Add(entitiesDevice);
                }
            }
            // The result is empty, not null, when nothing is found or nothing converts.
            return devices;
        }

        /// <summary>
        /// This method scans just for one <see cref="QuantumXDevice">device</see> and returns it, if it can be connected.
        /// </summary>
        internal static QuantumXDevice ScanForDevice(string familyName, string uuid)
        {
            QuantumXDevice quantumXDevice = null;

            // Only connectable devices are searched, and the UUID must match exactly,
            // case-sensitively; the first match wins if there are duplicates.
            var device = Seldavik.Api.Scan.Scan.ScanForConnectableDevices(familyName)
                .Where(d => d.Uuid == uuid).FirstOrDefault();

            if (device != null)
            {
                var converter = new QuantumXDeviceConverter();
                quantumXDevice = converter.Convert(device);
            }
            // Null when no connectable device has the UUID, or when conversion returns null.
            return quantumXDevice;
        }

        #endregion

    }
}

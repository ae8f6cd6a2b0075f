using System.Collections.Generic;
using Seldavik.Api.Pmx.DataConverter;
using CommonDevice = Seldavik.Api.Common.Entities.Device;
using ScanDevice = Seldavik.Api.Scan.Entities.Device;

namespace Seldavik.Api.Pmx.Core {
    /// <summary>
    /// searches for connectable PMX devices
    /// </summary>
    internal static class Scanner {

        /// <summary>
        /// scans for all connectable devices of the given family and converts them into PMX devices
        /// </summary>
        internal static List<CommonDevice> Scan(string familyName) {
            // Stays empty when the scan finds nothing or nothing converts, so callers get an empty
            // list rather than null.
            List<CommonDevice> devices = new List<CommonDevice>();
            List<ScanDevice> scannedDevices = Seldavik.Api.Scan.Scan.ScanForConnectableDevices(familyName);
            PmxDeviceConverter converter = new PmxDeviceConverter();
            foreach (ScanDevice scannedDevice in scannedDevices) {
                // The converter may return null for a scanned device; such devices are dropped
                // instead of added.
                PmxDevice device = converter.Convert(scannedDevice);
                if (device != null) {
                    devices.Add(device);
                }
            }
            return devices;
        }

        /// <summary>
        /// scans for a device of the given family with the given name
        /// </summary>
        /// <returns>the found device or null</returns>
        internal static PmxDevice ScanForDevice(string familyName, string deviceName) {
            // Each call runs a full network scan.
            List<CommonDevice> devices = Scan(familyName);
            PmxDevice result = null;
            // The cast to PmxDevice holds because Scan only ever adds PmxDevice instances.
            foreach (PmxDevice device in devices) {
                // Names are compared exactly and case-sensitively; with duplicate names the first
                // match in scan order wins.
                if (device.Name == deviceName) {
                    result = device;
                    break;
                }
            }
            return result;
        }
    }
}

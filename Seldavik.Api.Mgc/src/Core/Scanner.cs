#region Using

using System;
using System.Collections.Generic;
using System.Text;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Mgc.DataConverter;
using Seldavik.Api.Scan;

#endregion

// suppress the XML comment warning
#pragma warning disable 1591

namespace Seldavik.Api.Mgc.Core
{
    /// <summary>
    /// Wraps the shared network scan and keeps only the devices the MGCplus converter accepts.
    /// </summary>
    internal static class Scanner
    {
        /// <summary>
        /// Returns an empty list, never null, when nothing is found or no device converts.
        /// </summary>
        internal static List<Device> Scan(string familyName)
        {
            List<Device> devicesList = new List<Device>();
            MgcDeviceConverter deviceConverter = new MgcDeviceConverter();

            // scan for devices
            var devices = Seldavik.Api.Scan.Scan.ScanForDevices(familyName, true);
            // Each scanned entry is converted on its own, so one entry that fails to convert drops
            // only itself.
            foreach (Seldavik.Api.Scan.Entities.Device device in devices)
            {
                // convert the MGcPlus device into a scanned device for coniguration use
                MgcDevice mgcDevice = deviceConverter.Convert(device);
                // if conversion was ok add device to list
                if (mgcDevice != null)
                {
                    // Only non-null conversions are kept, so every element in the list is an
                    // MgcDevice.
                    devicesList.Add(mgcDevice);
                }
            }

            // return list of devices
            return devicesList;
        }

        /// <summary>
        /// Scans for the specified device.
        /// </summary>
        /// <returns>The scanned device or null if the specified device was not found.</returns>
        internal static MgcDevice ScanForDevice(string familyName, string deviceName)
        {
            // scan for all available mgc plus devices
            List<Device> devices = Scan(familyName);

            // look for the device with the specified name
            MgcDevice mgcDevice = null;
            // The cast holds because Scan adds only MgcDevice instances to the list.
            foreach (MgcDevice device in devices)
            {
                // check if this one has the specified name
                if (device.Name == deviceName)
                {
                    // found it... assign to return var and exit loop
                    mgcDevice = device;
                    // The name comparison is ordinal and case-sensitive; with duplicate names the
                    // first match in scan order wins.
                    break;
                }
            }
            // Null here means no scanned device carried exactly this name.
            return mgcDevice;
        }
    }
}

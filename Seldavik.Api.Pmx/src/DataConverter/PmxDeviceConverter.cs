using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Enums;
using System.Linq;

namespace Seldavik.Api.Pmx.DataConverter
{
    /// <summary>
    /// Converts a scanned device into a PmxDevice.
    /// </summary>
    internal class PmxDeviceConverter
    {
        //the scan layer has "seldavikProtocol"
        public const string SELDAVIK_PROTOCOL_NAME = "seldavikProtocol";

        /// <summary>
        /// Converts the specified scanned device to a PmxDevice; null if the device offers no
        /// command service or no network interface for it.
        /// </summary>
        internal PmxDevice Convert(Scan.Entities.Device scanDevice)
        {
            var service = scanDevice == null || scanDevice.Services == null ? null : scanDevice.Services.FirstOrDefault(s => s.Type == SELDAVIK_PROTOCOL_NAME);
            if (service == null || scanDevice.Interfaces == null || service.InterfaceIndex >= scanDevice.Interfaces.Count)
            {
                return null;
            }

            var interf = scanDevice.Interfaces[service.InterfaceIndex];
            if (interf.Ip4Addresses == null || interf.Ip4Addresses.Count == 0)
            {
                return null;
            }

            return new PmxDevice()
            {
                FirmwareVersion = scanDevice.FirmwareVersion,
                Name = scanDevice.Name,
                Model = scanDevice.Type,
                SerialNo = scanDevice.Uuid,
                IsConnectable = scanDevice.IsConnectable,
                ConnectionInfo = new EthernetConnectionInfo()
                {
                    IpAddress = interf.Ip4Addresses[0].IpAddress,
                    SubnetMask = interf.Ip4Addresses[0].SubnetMask,
                    Port = service.Port,
                    NetworkConfiguration = interf.ConfigurationMethod == "dhcp" ? NetworkSettingsConfiguration.DynamicHostConfigurationProtocol : NetworkSettingsConfiguration.Static
                }
            };
        }
    }
}

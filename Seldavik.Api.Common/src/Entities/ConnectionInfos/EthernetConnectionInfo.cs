using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.ConnectionInfos
{
    /// <summary>
    /// Connection to a device over Ethernet.
    /// </summary>
    public class EthernetConnectionInfo : ConnectionInfo
    {
        /// <summary>
        /// IP address of the device.
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// Subnet mask of the device.
        /// </summary>
        public string SubnetMask { get; set; }

        /// <summary>
        /// TCP port of the device's control protocol.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Whether the device has a static or a DHCP address.
        /// </summary>
        public NetworkSettingsConfiguration NetworkConfiguration { get; set; }

        public override string ToString()
        {
            return $"{IpAddress}:{Port}";
        }
    }
}

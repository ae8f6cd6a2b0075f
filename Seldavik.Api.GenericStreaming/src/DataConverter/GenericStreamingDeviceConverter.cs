/*
 * Turns a device record from the scan layer into a GenericStreamingDevice and rejects devices that
 * advertise no "daqStream" service. Each scanned interface becomes a network adapter that carries
 * the services whose interface index points at it. Convert then picks one of these adapters to
 * fill the connection info. FindPortByProtocol reports -1 for a protocol the adapter lacks, so a
 * missing HTTP service shows up as HttpPort -1 instead of failing.
 */
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.GenericStreaming.DataConverter
{
    /// <summary>
    /// Converts a scanned device into a <see cref="GenericStreamingDevice"/>.
    /// </summary>
    internal class GenericStreamingDeviceConverter
    {
        //the scan layer names the data stream "daqStream"
        public const string STREAMING_PROTOCOL_NAME = "daqStream";
        public const string HTTP_PROTOCOL_NAME = "http";

        /// <summary>
        /// Converts the scanned device; null if it offers no data stream.
        /// </summary>
        internal GenericStreamingDevice Convert(Scan.Entities.Device scanDevice)
        {
            // This check covers all services of the device, not one interface, so a device can
            // pass here and still get an empty connection info if its stream service's interface
            // index matches no interface.
            if (scanDevice == null || scanDevice.Services == null || !scanDevice.Services.Exists(service => service.Type == STREAMING_PROTOCOL_NAME))
            {
                return null;
            }

            var result = new GenericStreamingDevice()
            {
                FirmwareVersion = scanDevice.FirmwareVersion,
                Name = scanDevice.Name,
                Model = scanDevice.Type,
                ModuleLabel = scanDevice.Label,
                SerialNo = scanDevice.Uuid,
                IsConnectable = scanDevice.IsConnectable,
            };

            // Without interfaces, the device is returned with no adapters, and ConnectionInfo is
            // not assigned here.
            if (scanDevice.Interfaces == null)
            {
                return result;
            }

            // The interface index of a service is the position of its interface in the list.
            for (int interfaceIndex = 0; interfaceIndex < scanDevice.Interfaces.Count; interfaceIndex++)
            {
                var interf = scanDevice.Interfaces[interfaceIndex];
                // Only the first IPv4 address of an interface is used; if there is none, the
                // address and mask become empty strings.
                var address = interf.Ip4Addresses != null && interf.Ip4Addresses.Count > 0 ? interf.Ip4Addresses[0] : null;
                // A service whose InterfaceIndex matches no interface is attached to no adapter.
                result.NetAdapters.Add(new GenericStreamingAdapter()
                {
                    Name = interf.Name,
                    IpAddress = address != null ? address.IpAddress : string.Empty,
                    SubnetMask = address != null ? address.SubnetMask : string.Empty,
                    NetworkConfiguration = interf.ConfigurationMethod == "dhcp" ? NetworkSettingsConfiguration.DynamicHostConfigurationProtocol : NetworkSettingsConfiguration.Static,
                    RouterUUID = interf.RouterUUID,
                    Services = scanDevice.Services
                        .Where(scanService => scanService.InterfaceIndex == interfaceIndex)
                        .Select(scanService => new Service() { Port = scanService.Port, Protocol = scanService.Type })
                        .ToList(),
                });
            }

            // This runs after the loop because the selection reads the services of every adapter.
            result.ConnectionInfo = CreateConnectionInfo(result.NetAdapters.Cast<GenericStreamingAdapter>().ToList());
            return result;
        }

        /// <summary>
        /// The connection info of the first adapter with a data stream, a direct one before a routed one.
        /// </summary>
        private StreamingConnectionInfo CreateConnectionInfo(List<GenericStreamingAdapter> adapters)
        {
            var connectionInfo = new StreamingConnectionInfo();
            // OrderBy puts a null or empty RouterUUID first. For example, if adapter A is routed
            // via "r1", adapter B has a null RouterUUID and both stream, B is picked and
            // IsRoutedConnection is false.
            var selectedAdapter = adapters.Where(a => a.Services.Exists(s => s.Protocol == STREAMING_PROTOCOL_NAME))
                                          .OrderBy(a => a.RouterUUID)
                                          .FirstOrDefault();
            // Reached when no adapter carries the stream service, so the info keeps its defaults.
            if (selectedAdapter == null)
            {
                return connectionInfo;
            }

            connectionInfo.IpAddress = selectedAdapter.IpAddress;
            connectionInfo.SubnetMask = selectedAdapter.SubnetMask;
            connectionInfo.NetworkConfiguration = selectedAdapter.NetworkConfiguration;
            connectionInfo.StreamingPort = FindPortByProtocol(selectedAdapter, STREAMING_PROTOCOL_NAME);
            // Port mirrors the streaming port; the selected adapter has a stream service, so this
            // never gets the -1 fallback, while HttpPort can.
            connectionInfo.Port = connectionInfo.StreamingPort;
            connectionInfo.HttpPort = FindPortByProtocol(selectedAdapter, HTTP_PROTOCOL_NAME);
            connectionInfo.IsRoutedConnection = !string.IsNullOrEmpty(selectedAdapter.RouterUUID);
            return connectionInfo;
        }

        /// <summary>
        /// The port of the adapter's first service of the protocol, -1 if it has none.
        /// </summary>
        private int FindPortByProtocol(GenericStreamingAdapter adapter, string protocolName)
        {
            var service = adapter.Services.FirstOrDefault(s => s.Protocol == protocolName);
            return service == null ? -1 : service.Port;
        }
    }
}

/*
 * Builds a QuantumXDevice from a device found by a network scan. It copies identity fields, turns
 * each scanned interface into an adapter with its address, configuration method and the services
 * tied to that interface's index, then fills a StreamingConnectionInfo from one selected adapter.
 * A scanned device is accepted only if its type is CX22 or it offers a "seldavikProtocol" service.
 * The selected adapter is the first qualifying one ordered by RouterUUID, and its ports are looked
 * up by protocol name, with -1 for any protocol not found.
 */
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Seldavik.Api.QuantumX.DataConverter
{
    internal class QuantumXDeviceConverter
    {
        //the scan layer has "seldavikProtocol"
        public const string SELDAVIK_PROTOCOL_NAME = "seldavikProtocol";

        /// <summary>
        /// Converts the specified scanned device to a QuantumXDevice.
        /// </summary>
        /// <param name="scanDevice">The scanned device to convert.</param>
        internal QuantumXDevice Convert(Scan.Entities.Device scanDevice)
        {
            // CX22 devices are accepted without checking for the protocol service. For any other
            // device, the seldavikProtocol service is required, or null is returned.
            bool isCX22Device = scanDevice != null && scanDevice.Type.Equals("CX22", StringComparison.InvariantCultureIgnoreCase);
            // The CX22 type check ignores case, but the service type must equal the protocol name
            // exactly.
            if (scanDevice == null || (!isCX22Device && !scanDevice.Services.Exists(service => service.Type.Equals(SELDAVIK_PROTOCOL_NAME))))
            {
                return null;
            }

            var result = new QuantumXDevice()
            {
                FirmwareVersion = scanDevice.FirmwareVersion,
                Name = scanDevice.Name,
                Model = scanDevice.Type,
                ModuleLabel = scanDevice.Label,
                SerialNo = scanDevice.Uuid,
                IsConnectable = scanDevice.IsConnectable,
            };

            // With no interfaces, the device is returned with no adapters added and without
            // ConnectionInfo being assigned here.
            if (scanDevice.Interfaces == null)
            {
                return result;
            }

            for (int interfaceIndex = 0; interfaceIndex < scanDevice.Interfaces.Count; interfaceIndex++)
            {
                var interf = scanDevice.Interfaces[interfaceIndex];
                string ipAddress = string.Empty;
                string subnet = string.Empty;
                // Any value other than exactly "dhcp", including null or other casing, is treated
                // as static.
                NetworkSettingsConfiguration networkConfig = interf.ConfigurationMethod == "dhcp" ? NetworkSettingsConfiguration.DynamicHostConfigurationProtocol : NetworkSettingsConfiguration.Static;

                // IPv4 takes precedence over IPv6, and only the first address of a family is used.
                // If both lists are empty, the address and subnet stay empty strings.
                if (interf.Ip4Addresses != null && interf.Ip4Addresses.Count > 0)
                {
                    ipAddress = interf.Ip4Addresses[0].IpAddress; 
                    subnet = interf.Ip4Addresses[0].SubnetMask;
                }
                else if(interf.Ip6Addresses != null && interf.Ip6Addresses.Count > 0) {
                    ipAddress = interf.Ip6Addresses[0].IpAddress; 
                    subnet = interf.Ip6Addresses[0].SubnetMask;
                }

                QuantumXAdapter qa = new QuantumXAdapter()
                {
                    Name = interf.Name,
                    IpAddress = ipAddress,
                    SubnetMask = subnet,
                    NetworkConfiguration = networkConfig,
                    RouterUUID = interf.RouterUUID,
                    Services = CreateServices(interfaceIndex, scanDevice.Services),
                };
                result.NetAdapters.Add(qa);
            }

            result.ConnectionInfo = CreateConnectionInfo(result.NetAdapters.Cast<QuantumXAdapter>().ToList(), isCX22Device);

            return result;
        }

        private static List<Service> CreateServices(int interfaceIndex, IEnumerable<Scan.Entities.Service> scanServices)
        {
            return scanServices
                .Where(scanService => scanService.InterfaceIndex == interfaceIndex)
                .Select(scanService => new Service() { Port = (int)scanService.Port, Protocol = scanService.Type })
                .ToList();
        }

        /// <summary>
        /// Creates a connection info based on the adapter list and the specified device type.
        /// </summary>
        /// <param name="adapters">The adapters.</param>
        /// <param name="isCX22Device">if set to <c>true</c> the given device is a CX22.</param>
        private StreamingConnectionInfo CreateConnectionInfo(List<QuantumXAdapter> adapters, bool isCX22Device)
        {
            StreamingConnectionInfo connectionInfo = new StreamingConnectionInfo();
            if (adapters == null)
            {
                return connectionInfo;
            }

            // For a CX22 every adapter qualifies. Under the default string ordering a null or
            // empty RouterUUID sorts before any non-empty one, so a direct adapter is picked over
            // a routed one.
            QuantumXAdapter selectedAdapter = adapters.Where(a => isCX22Device || a.Services.Exists(s => s.Protocol == SELDAVIK_PROTOCOL_NAME))
                                                      .OrderBy(a => a.RouterUUID)
                                                      .FirstOrDefault();

            // If no adapter qualifies, the connection info is returned with its default values.
            if (selectedAdapter == null)
            {
                return connectionInfo;
            }

            connectionInfo.IpAddress = selectedAdapter.IpAddress;
            connectionInfo.SubnetMask = selectedAdapter.SubnetMask;
            connectionInfo.NetworkConfiguration = selectedAdapter.NetworkConfiguration;
            connectionInfo.Port = FindPortByProtocol(selectedAdapter, SELDAVIK_PROTOCOL_NAME);
            connectionInfo.StreamingPort = FindPortByProtocol(selectedAdapter, "daqStream");
            connectionInfo.HttpPort = FindPortByProtocol(selectedAdapter, "http");
            // The connection counts as routed whenever the selected adapter carries a non-empty
            // RouterUUID.
            connectionInfo.IsRoutedConnection = !string.IsNullOrEmpty(selectedAdapter.RouterUUID);

            return connectionInfo;
        }

        private int FindPortByProtocol(QuantumXAdapter adapter, string protocolName)
        {
            // Adapters built by Convert always have a Services list, so these checks only guard
            // other callers.
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }
            if (adapter.Services == null)
            {
                throw new ArgumentNullException("adapter.Services");
            }

            // Matching is by exact, case-sensitive protocol name, and the first matching service
            // wins.
            var service = adapter.Services.Where(s => s.Protocol == protocolName).FirstOrDefault();
            if (service == null)
            {
                return -1;
            }

            return service.Port;
        }
    }
}

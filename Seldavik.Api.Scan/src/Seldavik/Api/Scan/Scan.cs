/*
 * Wraps a native scanning library in static methods that discover devices on the network, read the
 * host's own network adapters and change a device's IP settings. The static constructor starts the
 * library once. Every public method locks one shared object, so calls made through this class
 * never overlap; Exit stops the library and a later Init can start it again. ScanForDevices reads
 * the device list, then each device's services, interfaces and per-interface addresses into entity
 * objects, and compares them with the host adapters read by ScanForNetworkAdapters.
 * DetectUnconnectableDevicesAndInterfaces uses IsIp4AddressConnectable to keep only IPv4 addresses
 * that share a subnet with an adapter of the same MAC, and flags interfaces and devices that have
 * none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.Scan.Entities;


namespace Seldavik.Api.Scan
{
   /// <summary>
   /// This is the fascade class for device discovery.
   /// </summary>
   public static class Scan
   {
      #region private fields

      /// <summary>
      /// the logger
      /// </summary>
      private static readonly ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

      /// <summary>
      /// the logger context to log about scan for devices
      /// </summary>
      private static readonly LogContext _logContextScanDevices = new LogContext("Scan.Devices");

      /// <summary>
      /// the logger context to log about scan for network adapters
      /// </summary>
      private static readonly LogContext _logContextScanNetworkAdapters = new LogContext("Scan.NetworkAdapters");

      /// <summary>
      /// SELDAVIK Scan success code
      /// </summary>
      private const int SELDAVIK_SCAN_SUCCESS = 0;

      /// <summary>
      /// Initialized flag for Scan dll
      /// </summary>
      private static bool _isInitialized;

      /// <summary>
      /// locker object
      /// </summary>
      private static object _locker;

      /// <summary>
      /// the default network interface name
      /// </summary>
      private const string DEFAULT_NETWORK_INTERFACE_NAME = "eth0";

      #endregion

      #region constructors and destructors

      /// <summary>
      /// Initializes the <see cref="Scan"/> class.
      /// </summary>
      static Scan()
      {
         // The static constructor runs after the field initializers, so _logger and the log
         // contexts exist when Init logs. _locker must be assigned before Init because Init locks
         // on it. An exception from Init here reaches callers as a TypeInitializationException,
         // and the type can't be used again in that process.
         _isInitialized = false;
         _locker = new object();
         Scan.Init();
      }

      #endregion

      #region public methods

      /// <summary>
      /// Starts the scanning service. This method must be called first to ensure that all resources are correctly deallocated.
      /// </summary>
      /// <exception cref="ScanFailedException"/>
      public static void Init()
      {
         // Init is idempotent: once both native steps have succeeded, later calls, including the
         // one from the static constructor, do nothing.
         lock (_locker)
         {
            if (!_isInitialized)
            {
               int retExecution = 0;

               retExecution = SeldavikScanDll.SELDAVIK_Scan_Init();

               if (retExecution != SELDAVIK_SCAN_SUCCESS)
               {
                  ScanFailedException e = new ScanFailedException("SELDAVIK_Scan_Init failed (return code=" + retExecution + ")");
                  _logger.Error(_logContextScanDevices, e, e.Message);
                  throw e;
               }

               // Servers are started only after Init succeeded; if this step fails _isInitialized
               // stays false, so the next Init call repeats SELDAVIK_Scan_Init as well.
               retExecution = SeldavikScanDll.SELDAVIK_Scan_StartServersAll();
               if (retExecution != SELDAVIK_SCAN_SUCCESS)
               {
                  ScanFailedException e = new ScanFailedException("SELDAVIK_Scan_StartServersAll failed (return code=" + retExecution + ")");
                  _logger.Error(_logContextScanDevices, e, e.Message);
                  throw e;
               }

               // The flag is set only after both native steps return success; Exit checks it to
               // decide whether SELDAVIK_Scan_Exit must be called.
               _isInitialized = true;
               _logger.Debug(_logContextScanDevices, "SELDAVIK_Scan_Init successful.");
            }
         }
      }

      /// <summary>
      /// Ends the scanning service. This method should be called to ensure that all resources are correctly deallocated
      /// </summary>
      public static void Exit()
      {
         lock (_locker)
         {
            // When the library isn't started, Exit does nothing. The native return value is
            // ignored, and the flag is cleared so the next Init starts the library again.
            if (_isInitialized)
            {
               SeldavikScanDll.SELDAVIK_Scan_Exit();
               _isInitialized = false;
               _logger.Debug(_logContextScanDevices, "SELDAVIK_Scan_Exit successful.");
            }
         }
      }

      /// <summary>
      /// Scans all devices in subnet.
      /// </summary>
      /// <param name="deviceFamily">The device family. Only data from devices belonging to deviceFamily are returned. Set to empty String to retrieve all devices.</param>
      /// <param name="detectUnconnectableDevices">if set to <c>true</c> unconnectable devices will be detected</param>
      /// <returns>List of Device objects</returns>
      /// <exception cref="ScanFailedException"/>
      public static List<Device> ScanForDevices(string deviceFamily, bool detectUnconnectableDevices = true)
      {
         // Each native list read takes two steps: a first call with a null buffer and zero counts
         // reports how many entries exist, then a buffer of that size is passed with maxElements
         // set to its length.
         UIntPtr maxElements;
         UIntPtr availableElements;
         // Only the address-list reads store their return codes here, so the catch message reports
         // the last of those, or 0 if no address read ran.
         int retExecution = 0;
         List<Device> listOfDevices = new List<Device>();

         // The lock covers the whole scan, including the adapter scan and connectability pass.
         // Because it is reentrant, ScanForConnectableDevices and ChangeDeviceIpAddress can call
         // this method while they already hold it.
         lock (_locker)
         {
            try
            {
               maxElements = UIntPtr.Zero;
               availableElements = UIntPtr.Zero;
               SeldavikScanDll.SELDAVIK_Scan_ReadDevicesList(null, ref maxElements, ref availableElements);

               // When no devices are reported, services, interfaces and addresses are skipped, but
               // the adapter scan below still runs on the empty list.
               if (availableElements.ToUInt32() > 0)
               {
                  SeldavikScanDll.stSELDAVIK_Scan_Device[] readDevicesArray = new SeldavikScanDll.stSELDAVIK_Scan_Device[(int)availableElements.ToUInt32()];
                  maxElements = availableElements;
                  // The copy loop is bounded by maxElements as this second call leaves it, not by
                  // the array length.
                  SeldavikScanDll.SELDAVIK_Scan_ReadDevicesList(readDevicesArray, ref maxElements, ref availableElements);

                  for (int i = 0; i < (int)maxElements.ToUInt32(); i++)
                  {
                     // An empty family string returns every device. Any other value, including
                     // null, keeps only the devices whose Family equals it by ordinal comparison.
                     if (readDevicesArray[i].Family == deviceFamily || deviceFamily == string.Empty)
                     {
                        // The name is re-encoded with Encoding.Default and the bytes decoded as
                        // UTF-8; where the default is a one-byte code page, this turns UTF-8 text
                        // read one byte per character back into proper characters.
                        listOfDevices.Add(new Device(readDevicesArray[i].UUID,
                           Encoding.UTF8.GetString(Encoding.Default.GetBytes (readDevicesArray[i].Name)),
                           readDevicesArray[i].Type, readDevicesArray[i].Label,
                           readDevicesArray[i].Family, readDevicesArray[i].FwVersion, readDevicesArray[i].GatewayIpAddr,
                           readDevicesArray[i].GatewayIpAddrV6));
                     }
                  }

                  //Read services and interfaces
                  foreach (Device device in listOfDevices)
                  {
                     // Services and interfaces use the same count-then-fill pattern keyed by the
                     // device UUID. A zero count gives an empty array and a loop that doesn't run.
                     maxElements = UIntPtr.Zero;
                     availableElements = UIntPtr.Zero;
                     SeldavikScanDll.SELDAVIK_Scan_ReadDeviceServicesList(device.Uuid, null, ref maxElements, ref availableElements);
                     SeldavikScanDll.stSELDAVIK_Scan_Service[] readServicesArray = new SeldavikScanDll.stSELDAVIK_Scan_Service[(int)availableElements.ToUInt32()];
                     maxElements = availableElements;
                     SeldavikScanDll.SELDAVIK_Scan_ReadDeviceServicesList(device.Uuid, readServicesArray, ref maxElements, ref availableElements);

                     for (int i = 0; i < (int)maxElements.ToUInt32(); i++)
                     {
                        // InterfaceIndex is copied as reported and is not checked against
                        // device.Interfaces here.
                        device.Services.Add(new Service(readServicesArray[i].Type, readServicesArray[i].Port, readServicesArray[i].InterfaceIndex));
                     }

                     maxElements = UIntPtr.Zero;
                     availableElements = UIntPtr.Zero;
                     SeldavikScanDll.SELDAVIK_Scan_ReadDeviceInterfacesList(device.Uuid, null, ref maxElements, ref availableElements);

                     SeldavikScanDll.stSELDAVIK_Scan_Interface[] readInterfacesArray = new SeldavikScanDll.stSELDAVIK_Scan_Interface[(int)availableElements.ToUInt32()];
                     maxElements = availableElements;
                     SeldavikScanDll.SELDAVIK_Scan_ReadDeviceInterfacesList(device.Uuid, readInterfacesArray, ref maxElements, ref availableElements);

                     for (int i = 0; i < (int)maxElements.ToUInt32(); i++)
                     {
                        // AdapterMacAddr is stored as its ToString text. IsIp4AddressConnectable
                        // compares this text with NetworkAdapter.MacAddress.ToString(), so both
                        // sides must produce the same format.
                        device.Interfaces.Add(new Interface(readInterfacesArray[i].AdapterMacAddr.ToString(),
                           readInterfacesArray[i].Name,
                           readInterfacesArray[i].Type,
                           readInterfacesArray[i].ConfMethod,
                           readInterfacesArray[i].Description,
                           readInterfacesArray[i].RouterUUID));
                     }

                     // read addresses of each interface
                     maxElements = new UIntPtr(10u);

                     // The address buffers start with 10 entries, grow when an interface reports
                     // more, and are shared by all interfaces of this device, so each read
                     // overwrites the previous interface's addresses.
                     var interfaceAddresses = new SeldavikScanDll.stSELDAVIK_Scan_Address[(int)maxElements.ToUInt32()];
                     var interfaceAddressesV6 = new SeldavikScanDll.stSELDAVIK_Scan_AddressV6[(int)maxElements.ToUInt32()];

                     // The index i walks device.Interfaces and readInterfacesArray in step. This
                     // works because a new Device starts with an empty list and the interfaces
                     // were appended in array order. The same i is passed to the native address
                     // reads as the interface index.
                     for (int i = 0; i < device.Interfaces.Count; i++)
                     {
                        // IPv4
                        if (interfaceAddresses.Length < (int)readInterfacesArray[i].NumAddresses.ToUInt32())
                        {
                           // Example: with the 10-entry buffer, an interface that reports 3
                           // addresses reuses it, while one that reports 12 gets a new 12-entry
                           // buffer that later interfaces keep.
                           interfaceAddresses = new SeldavikScanDll.stSELDAVIK_Scan_Address[(int)readInterfacesArray[i].NumAddresses.ToUInt32()];
                        }
                        // The count passed is NumAddresses, which after the growth step never
                        // exceeds the buffer length.
                        retExecution = SeldavikScanDll.SELDAVIK_Scan_ReadDeviceInterfaceAddressesList(device.Uuid, (ushort) i, interfaceAddresses, readInterfacesArray[i].NumAddresses);

                        // On a nonzero return code the interface gets no IPv4 addresses and the
                        // scan goes on. The interface record's count bounds the copy.
                        if (retExecution == SELDAVIK_SCAN_SUCCESS)
                        {
                           for (int j = 0; j < (int)readInterfacesArray[i].NumAddresses.ToUInt32(); j++)
                           {
                              device.Interfaces[i].Ip4Addresses.Add(new Ip4Address(interfaceAddresses[j].IpAddr, interfaceAddresses[j].SubNetMask));
                           }
                        }

                        // IPv6
                        if (interfaceAddressesV6.Length < (int)readInterfacesArray[i].NumAddressesV6.ToUInt32())
                        {
                           interfaceAddressesV6 = new SeldavikScanDll.stSELDAVIK_Scan_AddressV6[(int)readInterfacesArray[i].NumAddressesV6.ToUInt32()];
                        }
                        // IPv6 addresses go through the same grow, read and copy steps with their
                        // own buffer and NumAddressesV6 count, and also keep the prefix.
                        retExecution = SeldavikScanDll.SELDAVIK_Scan_ReadDeviceInterfaceAddressesV6List(device.Uuid, (ushort) i, interfaceAddressesV6, readInterfacesArray[i].NumAddressesV6);

                        if (retExecution == SELDAVIK_SCAN_SUCCESS)
                        {
                           for (int j = 0; j < (int)readInterfacesArray[i].NumAddressesV6.ToUInt32(); j++)
                           {
                              device.Interfaces[i].Ip6Addresses.Add(new Ip6Address(interfaceAddressesV6[j].IpAddr, interfaceAddressesV6[j].SubNetMask, interfaceAddressesV6[j].Prefix));
                           }
                        }
                     }
                  }

                  
                  // The summary lists each device as "(n) uuid:name" and is built only when trace
                  // logging is on; the last newline is trimmed.
                  if (_logger.IsTraceEnabled)
                  {
                     string familyForLog = string.IsNullOrEmpty(deviceFamily) ? "<Empty>" : deviceFamily;
                     if (listOfDevices.Count > 0)
                     {
                        StringBuilder sb = new StringBuilder ("Found ").Append(listOfDevices.Count).Append(" devices for family '").Append(familyForLog).Append("':").Append(Environment.NewLine);
                        int deviceCount = 1;
                        foreach (Device device in listOfDevices)
                        {
                           sb.Append('(').Append(deviceCount).Append(") ");
                           sb.Append(device.Uuid).Append(':').Append(device.Name).Append(Environment.NewLine);
                           deviceCount++;
                        }
                        // remove the last newline
                        sb.Remove(sb.Length - Environment.NewLine.Length, Environment.NewLine.Length);
                        _logger.Trace(_logContextScanDevices, sb);
                     }
                     else
                     {
                        _logger.TraceFormat(_logContextScanDevices, "No devices for family '{0}' found.", familyForLog);
                     }
                  }
               }
               else if (_logger.IsTraceEnabled)
               {
                  // The message is passed as a delegate so it is formatted only when the logger
                  // calls it. It shows the counts returned by the first native call.
                  _logger.Trace(_logContextScanDevices, () =>
                  {
                     return string.Format("No devices found -> SeldavikScanDll.SELDAVIK_Scan_ReadDevicesList(null, ref maxElements={0}, ref availableElements={1}).",
                        maxElements, availableElements);
                  });
               }
            }
            catch (Exception e)
            {
               // Any exception from the reads above becomes a ScanFailedException that carries
               // retExecution and the original message. The adapter scan and connectability pass
               // run only when no exception occurred.
               throw new ScanFailedException("Problems during scan! Errornumber=" + retExecution + "  " + e.Message, e.InnerException);
            }

            List<NetworkAdapter> listOfNetworkAdapters = ScanForNetworkAdapters();

            if (detectUnconnectableDevices)
            {
               // With false, unconnectable devices stay in the list and are only flagged.
               // Unreachable IPv4 addresses are still pruned from interfaces that have at least
               // one reachable address.
               DetectUnconnectableDevicesAndInterfaces(listOfDevices, listOfNetworkAdapters, false);
            }

            return listOfDevices;
         }
      }

      /// <summary>
      /// Returns only connectable devices.
      /// </summary>
      /// <param name="deviceFamily">The device family.</param>
      /// <returns>The list of connectable device objects</returns>
      /// <exception cref="ScanFailedException"/>
      public static List<Device> ScanForConnectableDevices(string deviceFamily)
      {
         lock (_locker)
         {
            // ScanForDevices uses its default detectUnconnectableDevices of true, so the flags are
            // already set and the addresses pruned. A fresh adapter scan then repeats the pass
            // with deletion, which drops devices whose interfaces all fail.
            List<Device> listOfDevices = ScanForDevices(deviceFamily);
            if (listOfDevices.Count > 0)
            {
               List<NetworkAdapter> listOfNetworkAdapters = ScanForNetworkAdapters();
               DetectUnconnectableDevicesAndInterfaces(listOfDevices, listOfNetworkAdapters, true);
            }

            return listOfDevices;
         }
      }

      /// <summary>
      /// Changes the network settings for the device interface by using the given parameters.
      /// </summary>
      /// <param name="serialNumber">The device serial number.</param>
      /// <param name="isDhcp">if set to <c>true</c> use dhcp.</param>
      /// <param name="ipAddress">The ip address.</param>
      /// <param name="subnetMask">The subnet mask.</param>
      public static void ChangeDeviceIpAddress(string serialNumber, bool isDhcp, string ipAddress, string subnetMask)
      {
         lock (_locker)
         {
            // Starts at the success value; if an exception occurs before the native call returns,
            // the catch message reports this value.
            SeldavikScanDll.eScanError retExecution = SeldavikScanDll.eScanError.SELDAVIK_SCAN_SUCCESS;

            try
            {
               string uuidString = serialNumber;
               string networkInterfaceName = string.Empty;

               // All devices are scanned without the connectability pass, and the serial number is
               // matched against Uuid by exact string comparison.
               List<Device> listOfDevices =
                  Scan.ScanForDevices(string.Empty, false).Where(d => d.Uuid == uuidString).ToList();

               //Devices are only contactable by the default network interface at the moment!
               if (listOfDevices.Count > 0)
               {
                  // A device with interfaces uses the first interface's name, and one with none
                  // falls back to the default name. If no device matches, networkInterfaceName
                  // stays the empty string and is still marshalled and passed on.
                  if ((listOfDevices.First().Interfaces == null) || (listOfDevices.First().Interfaces.Count == 0))
                  {
                     networkInterfaceName = DEFAULT_NETWORK_INTERFACE_NAME;
                  }
                  else
                  {
                     networkInterfaceName = listOfDevices.First().Interfaces[0].Name;
                  }
               }

               // All pointers start as IntPtr.Zero. The two output pointers stay zero. The address
               // and mask are marshalled as ANSI strings only for manual mode and only when
               // non-null, so a DHCP request passes zero for both.
               IntPtr interfaceNameOut1 = IntPtr.Zero;
               IntPtr interfaceNameOut2 = IntPtr.Zero;
               IntPtr interfaceName = IntPtr.Zero;
               IntPtr interfaceNameIp = IntPtr.Zero;
               IntPtr interfaceNameSubNetMask = IntPtr.Zero;

               if (networkInterfaceName != null)
               {
                  interfaceName = Marshal.StringToHGlobalAnsi(networkInterfaceName);
               }

               if (!isDhcp)
               {
                  if (ipAddress != null)
                  {
                     interfaceNameIp = Marshal.StringToHGlobalAnsi(ipAddress);
                  }
                  if (subnetMask != null)
                  {
                     interfaceNameSubNetMask = Marshal.StringToHGlobalAnsi(subnetMask);
                  }
               }

               // The mode is passed as the literal text "dhcp" or "manual".
               retExecution = (SeldavikScanDll.eScanError)SeldavikScanDll.SELDAVIK_Scan_ConfigureDeviceInterface(uuidString,
                                                                                    interfaceNameOut1,
                                                                                    interfaceNameOut2,
                                                                                    interfaceName,
                                                                                    isDhcp ? "dhcp" : "manual",
                                                                                    interfaceNameIp,
                                                                                    interfaceNameSubNetMask);

               // A nonzero code throws inside the try, so the catch below rethrows it as a
               // NetworkChangeFailedException whose message includes the code.
               if ((int)retExecution != SELDAVIK_SCAN_SUCCESS)
               {
                  throw new NetworkChangeFailedException();
               }
            }
            catch (Exception e)
            {
               throw new NetworkChangeFailedException ("Problems during scan! Assingn device interface failed Errornumber = " + retExecution + "  " + e.Message, e.InnerException);
            }
         }
      }

      #endregion

      #region private methods

      /// <summary>
      /// Scans for network adapters.
      /// </summary>
      /// <returns>the collection of all scanned network adapters</returns>
      /// <exception cref="Seldavik.Api.Scan.Entities.ScanFailedException">Problems during scan for network adapters</exception>
      private static List<NetworkAdapter> ScanForNetworkAdapters()
      {
         // retExecution keeps only the return value of the first adapter-count call, and that is
         // the value the catch message reports. Later return codes are used only in the if tests.
         int retExecution = 0;
         List<NetworkAdapter> networkAdapters = new List<NetworkAdapter>();

         try
         {
            UIntPtr maxElements = UIntPtr.Zero;
            UIntPtr availableElements = UIntPtr.Zero;
            retExecution = SeldavikScanDll.SELDAVIK_Scan_ReadAdaptersList(null, ref maxElements, ref availableElements);

            // Same count-then-fill pattern as the device reads. Adapters are added in array order,
            // so networkAdapters[i] lines up with the index i that the native address reads take.
            SeldavikScanDll.stSELDAVIK_Scan_Adapter[] readAdapterArray = new SeldavikScanDll.stSELDAVIK_Scan_Adapter[(int)availableElements.ToUInt32()];
            maxElements = availableElements;
            SeldavikScanDll.SELDAVIK_Scan_ReadAdaptersList(readAdapterArray, ref maxElements, ref availableElements);
            int gotMaxElements = (int)maxElements.ToUInt32();
            for (int i = 0; i < gotMaxElements; i++)
            {
               networkAdapters.Add(new NetworkAdapter(readAdapterArray[i].MacAddr, readAdapterArray[i].MacAddrStr, readAdapterArray[i].Name, readAdapterArray[i].Description, readAdapterArray[i].FriendlyName, readAdapterArray[i].Active));
            }
            for (int i = 0; i < gotMaxElements; i++)
            {
               // Each adapter gets buffers sized exactly to its reported counts. An adapter with
               // no addresses gets empty arrays, and its copy loops don't run.
               var scanAddresses = new SeldavikScanDll.stSELDAVIK_Scan_Address[(int)readAdapterArray[i].NumAddresses.ToUInt32()];
               var scanAddressesV6 = new SeldavikScanDll.stSELDAVIK_Scan_AddressV6[(int)readAdapterArray[i].NumAddressesV6.ToUInt32()];

               // IPv4
               if (SeldavikScanDll.SELDAVIK_Scan_ReadAdapterAddressesList((ushort)i, scanAddresses, new UIntPtr((uint)scanAddresses.Length)) == SELDAVIK_SCAN_SUCCESS)
               {
                  // Addresses are copied only when the native read returns success; otherwise the
                  // adapter keeps an empty list for that family.
                  for (int j = 0; j < (int)readAdapterArray[i].NumAddresses.ToUInt32(); j++)
                  {
                     networkAdapters[i].ScanAddresses.Add(new Ip4Address(scanAddresses[j].IpAddr, scanAddresses[j].SubNetMask));
                  }
               }

               // IPv6
               if (SeldavikScanDll.SELDAVIK_Scan_ReadAdapterAddressesV6List((ushort)i, scanAddressesV6, new UIntPtr((uint)scanAddressesV6.Length)) == SELDAVIK_SCAN_SUCCESS)
               {
                  for (int j = 0; j < (int)readAdapterArray[i].NumAddressesV6.ToUInt32(); j++)
                  {
                     networkAdapters[i].ScanAddressesV6.Add(new Ip6Address(scanAddressesV6[j].IpAddr, scanAddressesV6[j].SubNetMask, scanAddressesV6[j].Prefix));
                  }
               }
            }

            // The delegate builds one line per adapter: its description, then bracketed IPv4 and
            // IPv6 groups of "address (mask)". With zero adapters only the header remains, and the
            // trailing newline is still trimmed.
            _logger.Trace(_logContextScanNetworkAdapters, () =>
            {
               StringBuilder sb = new StringBuilder ("Found ").Append(networkAdapters.Count).Append(" network adapters:").Append(Environment.NewLine);
               int deviceCount = 1;
               foreach (NetworkAdapter networkAdapter in networkAdapters)
               {
                  sb.Append('(').Append(deviceCount).Append(") ");
                  sb.Append(networkAdapter.Description).Append(" ");
                  if (networkAdapter.ScanAddresses.Count > 0)
                  {
                     sb.Append("[IP4 addresses: ");
                     foreach (Ip4Address ip4Address in networkAdapter.ScanAddresses)
                     {
                        sb.Append(ip4Address.IpAddress).Append(" (").Append(ip4Address.SubnetMask).Append("), ");
                     }
                     // Drops the ", " after the last address. The Count guard keeps this from
                     // running on an empty group.
                     sb.Remove(sb.Length - 2, 2);
                     sb.Append("]");
                  }
                  if (networkAdapter.ScanAddressesV6.Count > 0)
                  {
                     sb.Append("[IP6 addresses: ");
                     foreach (Ip6Address ip6Address in networkAdapter.ScanAddressesV6)
                     {
                        sb.Append(ip6Address.IpAddress).Append(" (").Append(ip6Address.SubnetMask).Append("), ");
                     }
                     sb.Remove(sb.Length - 2, 2);
                     sb.Append("]");
                  }
                  sb.Append(Environment.NewLine);
                  deviceCount++;
               }
               // remove the last newline
               sb.Remove(sb.Length - Environment.NewLine.Length, Environment.NewLine.Length);
               return sb.ToString();
            });
         }
         catch (Exception e)
         {
            // Any failure becomes a ScanFailedException. This method runs outside ScanForDevices'
            // try block, so its callers receive the exception directly.
            throw new ScanFailedException("Problems during scan for network adapters! Errornumber=" + retExecution + "  " + e.Message, e.InnerException);
         }

         return networkAdapters;
      }

      /// <summary>
      /// Sets the is connectable flag of devices and their interfaces to false.
      /// </summary>
      /// <param name="listOfDevices"> The list of discovered devices.</param>
      /// <param name="listOfNetworkAdapters">List of adapter + ip + subnet pairs as discovered by scan.</param>
      /// <param name="deleteNonConnectableDevices">if set to <c>true</c> non connectable devices will be deleted</param>
      private static void DetectUnconnectableDevicesAndInterfaces(List<Device> listOfDevices, List<NetworkAdapter> listOfNetworkAdapters, bool deleteNonConnectableDevices)
      {
         // Unconnectable devices are collected here instead of being removed inside the foreach,
         // because changing listOfDevices while enumerating it would make the enumerator throw.
         List<Device> listOfUnconnectableDevices = new List<Device>();
         foreach (Device device in listOfDevices)
         {
            foreach (Interface deviceInterface in device.Interfaces)
            {
               // Only IPv4 addresses are tested; IPv6 addresses never affect the flags.
               List<Ip4Address> unconnectableDeviceIp4Addresses = deviceInterface.Ip4Addresses.Where(ip4Address => !IsIp4AddressConnectable(ip4Address, deviceInterface.AdapterMacAddress, listOfNetworkAdapters)).ToList();
               // if list with connectable addresse is empty, the interface is not connectable
               if (deviceInterface.Ip4Addresses.Count == unconnectableDeviceIp4Addresses.Count)
               {
                  // An interface with no IPv4 addresses also lands here, since 0 equals 0. This
                  // pass only clears the flag; the Interface constructor is what sets it to true.
                  deviceInterface.IsConnectable = false;
               }
               else
               {
                  // When at least one address is reachable, the unreachable ones are removed. The
                  // predicate is evaluated again rather than reusing the list above.
                  deviceInterface.Ip4Addresses.RemoveAll(ip4Address => !IsIp4AddressConnectable(ip4Address, deviceInterface.AdapterMacAddress, listOfNetworkAdapters));
               }
            }

            // only if all his interfacaes are not connectable the whole device is set to non connectable
            if (device.Interfaces.All(i => !i.IsConnectable))
            {
               // All returns true on an empty collection, so a device with no interfaces also
               // counts as unconnectable.
               listOfUnconnectableDevices.Add(device);
               device.IsConnectable = false;
            }
         }

         if (_logger.IsWarnEnabled && listOfUnconnectableDevices.Count > 0)
         {
            StringBuilder sb = new StringBuilder("Found ").Append(listOfUnconnectableDevices.Count).Append(" devices, which cannot be connected to:").Append(Environment.NewLine);
            int deviceCount = 1;
            foreach (Device device in listOfUnconnectableDevices)
            {
               sb.Append('(').Append(deviceCount).Append(") ");
               sb.Append(device.Uuid).Append(":").Append(device.Name).Append(Environment.NewLine);
               deviceCount++;
            }
            // remove the last newline
            sb.Remove(sb.Length - Environment.NewLine.Length, Environment.NewLine.Length);
            _logger.Warn(_logContextScanDevices, sb);
         }

         // Optional delete non connectable devices.
         if (deleteNonConnectableDevices)
         {
            foreach (Device device in listOfUnconnectableDevices)
            {
               listOfDevices.Remove(device);
            }
         }
      }

      /// <summary>
      /// check if ip4 address is connectable
      /// </summary>
      /// <param name="ip4Address">the discovered device ip4 address</param>
      /// <param name="adapterMacAddress">the discovered device adapter mac address</param>
      /// <param name="listOfNetworkAdapters">the list of current network adapters</param>
      /// <returns>is connectable flag</returns>
      private static bool IsIp4AddressConnectable(Ip4Address ip4Address, string adapterMacAddress, List<NetworkAdapter> listOfNetworkAdapters)
      {
         // Both device strings must parse. The length check then rejects mixed pairs, because an
         // IPv4 address gives 4 bytes and an IPv6 address 16.
         if (IPAddress.TryParse(ip4Address.IpAddress, out var deviceIpAddress) && IPAddress.TryParse(ip4Address.SubnetMask, out var deviceSubnetMask))
         {
            byte[] deviceIpAddressBytes = deviceIpAddress.GetAddressBytes();
            byte[] deviceSubnetMaskBytes = deviceSubnetMask.GetAddressBytes();
            if (deviceIpAddressBytes.Length == deviceSubnetMaskBytes.Length)
            {
               foreach (NetworkAdapter networkAdapter in listOfNetworkAdapters)
               {
                  // Only adapters whose UInt64 MAC, as ToString decimal text, equals the
                  // interface's stored text are checked. Adapter addresses that don't parse, or
                  // whose lengths differ, are skipped silently.
                  if (networkAdapter.MacAddress.ToString () == adapterMacAddress)
                  {
                     foreach (Ip4Address ipSub2 in networkAdapter.ScanAddresses)
                     {
                        if (IPAddress.TryParse(ipSub2.IpAddress, out var adapterIpAddress) && IPAddress.TryParse(ipSub2.SubnetMask, out var adapterSubnetMask))
                        {
                           byte[] adapterIpAddressBytes = adapterIpAddress.GetAddressBytes();
                           byte[] adapterSubnetMaskBytes = adapterSubnetMask.GetAddressBytes();
                           if (deviceIpAddressBytes.Length == adapterIpAddressBytes.Length && deviceSubnetMaskBytes.Length == adapterSubnetMaskBytes.Length)
                           {
                              bool isMatch = false;
                              for (int i = 0; i < deviceSubnetMaskBytes.Length; i++)
                              {
                                 isMatch = ((deviceIpAddressBytes[i] & deviceSubnetMaskBytes[i]) == (adapterIpAddressBytes[i] & deviceSubnetMaskBytes[i]));
                                 if (!isMatch) break; // no point in going further
                                 isMatch = ((deviceIpAddressBytes[i] & adapterSubnetMaskBytes[i]) == (adapterIpAddressBytes[i] & adapterSubnetMaskBytes[i]));
                                 if (!isMatch) break; // again, no reason to continue
                              }
                              // The first matching adapter address returns true. A mismatch is
                              // traced, and the next address or adapter is tried.
                              if (isMatch)
                              {
                                 return true;
                              }

                              _logger.Trace(_logContextScanDevices, string.Format("no match for device {0}/{1} with adapter {2}/{3}",
                                 ip4Address.IpAddress,
                                 ip4Address.SubnetMask,
                                 ipSub2.IpAddress,
                                 ipSub2.SubnetMask));
                           }
                        }
                     }
                  }
               }
            }
         }
         else
         {
            // Only parse failures are warned about. A device address and mask of different lengths
            // fall through to false with no warning.
            _logger.Warn(_logContextScanDevices, string.Format("invalid device address {0}/{1}", ip4Address.IpAddress, ip4Address.SubnetMask));
         }

         // Reached when no adapter with that MAC holds an address in the same subnet, including
         // when no adapter's MAC matches at all.
         return false;
      }

      #endregion
   }

}

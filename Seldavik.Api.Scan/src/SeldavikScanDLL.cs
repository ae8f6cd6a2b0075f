using Seldavik.Api.Logging;
using System;
using System.Runtime.InteropServices;

namespace Seldavik.Api.Scan.Entities
{
    /// <summary>
    /// Wrapper class to access Unmanaged DLL "SELDAVIK_scan"
    /// </summary>
    static class SeldavikScanDll
    {

        #region Private constants

        #region Strings

        /// <summary>
        /// Each length is a fixed buffer size in bytes for ByValTStr fields (ANSI by default),
        /// including the terminating null. A value of 24 therefore holds at most 23 characters, and
        /// longer managed strings are truncated when marshalled.
        /// </summary>
        private const int MAC_ADDR_LEN = 24;
        private const int IP_ADDR_LEN = 16;
        /// <summary>
        /// 46 bytes holds the longest textual IPv6 form (45 characters) plus the terminating null.
        /// </summary>
        private const int IPV6_ADDR_LEN = 46;
        private const int ADAPT_NAME_LEN = 128;
        private const int ADAPT_DESC_LEN = 128;
        private const int DEV_NAME_LEN = 128;
        /// <summary>
        /// 48 bytes leaves room for a 36-character textual UUID with its terminating null.
        /// </summary>
        private const int DEV_UUID_LEN = 48;
        /// <summary>
        /// Type and label each get 16 bytes, so at most 15 characters are kept; family gets 32,
        /// enough for "GenericStreaming".
        /// </summary>
        private const int DEV_TYPE_LEN = 16;
        private const int DEV_LABEL_LEN = 16;
        private const int DEV_FAMILY_LEN = 32;
        /// <summary>
        /// 24 bytes, so at most 23 characters of firmware version are kept.
        /// </summary>
        private const int DEV_FW_VERS_LEN = 24;
        private const int IFACE_NAME_LEN = 16;
        private const int IFACE_TYPE_LEN = 16;
        private const int IFACE_CONF_LEN = 16;
        private const int IFACE_DESC_LEN = 128;
        private const int SERV_TYPE_LEN = 32;
        /// <summary>
        /// This constant is not applied to any field in this file.
        /// </summary>
        private const int RPCRSLT_MSG_LEN = 128;

        #endregion

        /// <summary>
        /// "dhcp"
        /// </summary>
        public const string DHCP_IP_ASSIGN = "dhcp";

        /// <summary>
        /// "manual"
        /// </summary>
        public const string MANUAL_IP_ASSIGN = "manual";

        #endregion


        #region Private structures

        #region Enumerations

        /// <summary>
        /// Enumeration of scan Errors
        /// </summary>
        public enum eScanError
        {
            /// <summary>
            /// Function not yet implemented
            /// </summary>
            SELDAVIK_SCAN_FUNC_NOT_AVAIL = -9,
            /// <summary>
            /// Supplied mac address not found or matched any devices
            /// </summary>
            SELDAVIK_SCAN_WRONG_MACADDR = -8,
            /// <summary>
            /// Ip address supplied invalid
            /// </summary>
            SELDAVIK_SCAN_WRONG_IPADDR = -7,
            /// <summary>
            /// UUID supplied not found or matched any devices
            /// </summary>
            SELDAVIK_SCAN_WRONG_UUID = -6,
            /// <summary>
            /// Index supplied not found or matched any devices
            /// </summary>
            SELDAVIK_SCAN_INVALID_INDEX = -5,
            /// <summary>
            /// Scan has been stopped
            /// </summary>
            SELDAVIK_SCAN_STOPPED = -4,
            /// <summary>
            /// RPC error
            /// </summary>
            SELDAVIK_SCAN_RPC_ERROR = -3,
            /// <summary>
            /// Scan method timed out
            /// </summary>
            SELDAVIK_SCAN_TIMEOUT = -2,
            /// <summary>
            /// Unknown error
            /// </summary>
            SELDAVIK_SCAN_ERROR = -1,
            /// <summary>
            /// No error
            /// </summary>
            SELDAVIK_SCAN_SUCCESS = 0
        }

        #endregion

        #region Structs

        /// <summary>
        /// Adapter definition
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct stSELDAVIK_Scan_Adapter
        {
            /// <summary>
            /// Field order, types and sizes must match the native adapter struct byte for byte,
            /// because arrays of this struct are filled in place by SELDAVIK_Scan_ReadAdaptersList.
            /// Reordering or resizing any field shifts every later field and every later array
            /// element. This 64-bit field comes first, so the struct has 8-byte alignment under
            /// sequential layout.
            /// </summary>
            public UInt64 MacAddr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAC_ADDR_LEN)]
            public string MacAddrStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ADAPT_NAME_LEN)]
            public string Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ADAPT_DESC_LEN)]
            public string Description;
            /// <summary>
            /// This buffer is 128 bytes, matching the width of the name and description buffers
            /// before it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string FriendlyName;
            /// <summary>
            /// UIntPtr is pointer-sized, 4 bytes in an x86 process and 8 in x64, so it follows the
            /// native size_t. Its value is the count the adapter address readers can fill, so it is
            /// a natural MaxNum for the address arrays.
            /// </summary>
            public UIntPtr NumAddresses;
            public UIntPtr NumAddressesV6;
            /// <summary>
            /// I1 marshals the flag as one byte. Without it, bool marshals as a 4-byte Win32 BOOL
            /// and the struct no longer matches the native size.
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            public bool Active;
        }

        /// <summary>
        /// Address definition
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct stSELDAVIK_Scan_Address
        {
            /// <summary>
            /// Both fields are fixed 16-byte IPv4 text buffers, so each element is 32 bytes. The
            /// native reader fills arrays of these up to MaxNum elements.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IP_ADDR_LEN)]
            public string IpAddr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IP_ADDR_LEN)]
            public string SubNetMask;
        }

        /// <summary>
        /// Address IPV6 definition
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct stSELDAVIK_Scan_AddressV6
        {
            /// <summary>
            /// Each text buffer is 46 bytes, so Prefix starts at byte 92. That is already 4-byte
            /// aligned, and the element is 96 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IPV6_ADDR_LEN)]
            public string IpAddr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IPV6_ADDR_LEN)]
            public string SubNetMask;
            /// <summary>
            /// Prefix is a 32-bit prefix length stored next to the mask text.
            /// </summary>
            public UInt32 Prefix;
        }

        /// <summary>
        /// Device definition
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct stSELDAVIK_Scan_Device
        {
            /// <summary>
            /// The UUID read here is the key passed back to the per-device interface, address,
            /// service and configure calls. It is limited to DEV_UUID_LEN - 1 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DEV_UUID_LEN)]
            public string UUID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DEV_NAME_LEN)]
            public string Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DEV_TYPE_LEN)]
            public string Type;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DEV_LABEL_LEN)]
            public string Label;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DEV_FAMILY_LEN)]
            public string Family;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DEV_FW_VERS_LEN)]
            public string FwVersion;
            /// <summary>
            /// The IPv4 and IPv6 gateway texts occupy separate fixed buffers. An unused one
            /// marshals back as an empty string, not null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IP_ADDR_LEN)]
            public string GatewayIpAddr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IPV6_ADDR_LEN)]
            public string GatewayIpAddrV6;
            /// <summary>
            /// This is a one-byte flag, like Adapter.Active. Dropping I1 would change the element
            /// size and misalign every later device in the array.
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            public bool Router;
        }

        /// <summary>
        /// Interface definition
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct stSELDAVIK_Scan_Interface
        {
            /// <summary>
            /// This 64-bit adapter MAC comes first, giving the struct 8-byte alignment. The string
            /// buffers after it are all sized in bytes.
            /// </summary>
            public UInt64 AdapterMacAddr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IFACE_NAME_LEN)]
            public string Name;
            /// <summary>
            /// This field is a 16-byte buffer, the same size as Name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IFACE_NAME_LEN)]
            public string Type;
            /// <summary>
            /// ConfMethod holds method text such as DHCP_IP_ASSIGN or MANUAL_IP_ASSIGN, within
            /// IFACE_CONF_LEN - 1 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IFACE_CONF_LEN)]
            public string ConfMethod;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = IFACE_DESC_LEN)]
            public string Description;
            /// <summary>
            /// These counts are pointer-sized, like the adapter counts. They give how many entries
            /// the device interface address readers can return for this interface.
            /// </summary>
            public UIntPtr NumAddresses;
            public UIntPtr NumAddressesV6;
            /// <summary>
            /// RouterUUID is a device UUID in the same 48-byte form as stSELDAVIK_Scan_Device.UUID.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DEV_UUID_LEN)]
            public string RouterUUID;
        }

        /// <summary>
        /// Service definition
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct stSELDAVIK_Scan_Service
        {
            /// <summary>
            /// The type text (32 bytes, enough for "seldavikProtocol") is followed by two 16-bit
            /// fields. No padding is needed, so each element is 36 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SERV_TYPE_LEN)]
            public string Type;
            public UInt16 Port;
            /// <summary>
            /// This is a 16-bit index, the same width as the InterfaceIndex parameter of the device
            /// interface address readers.
            /// </summary>
            public UInt16 InterfaceIndex;
        }

        #endregion

        #endregion


        #region Private Routines

        /// <summary>
        /// InitDll
        /// </summary>
        /// <returns></returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_Init")]
        public static extern int SELDAVIK_Scan_Init();

        /// <summary>
        /// ExitDll
        /// </summary>
        /// <returns></returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_Exit")]
        public static extern int SELDAVIK_Scan_Exit();

        /// <summary>
        /// Function to read host computer network adapters
        /// </summary>
        /// <param name="pAdaptersList">Adapter list to be populated</param>
        /// <param name="MaxNum">Maximum number of adapters to receive</param>
        /// <param name="NumAvailable">Number of adapters available on host</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ReadAdaptersList")]
        public static extern int SELDAVIK_Scan_ReadAdaptersList(
            [In, Out] stSELDAVIK_Scan_Adapter[] pAdaptersList,
            ref UIntPtr MaxNum, ref UIntPtr NumAvailable);

        /// <summary>
        /// Function to read addresses (IpV4) for a given host adapter
        /// </summary>
        /// <param name="AdapterIndex">Index of the adapter as returned by SELDAVIK_Scan_ReadAdaptersList()</param>
        /// <param name="pAddressesList">Adapter Addresses IpV4 list to be populated</param>
        /// <param name="MaxNum">Maximum number of adapter addresses to receive</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ReadAdapterAddressesList")]
        public static extern int SELDAVIK_Scan_ReadAdapterAddressesList(
            UInt16 AdapterIndex,
            [In, Out] stSELDAVIK_Scan_Address[] pAddressesList,
            UIntPtr MaxNum);

        /// <summary>
        /// Function to read addresses (IpV6) for a given host adapter
        /// </summary>
        /// <param name="AdapterIndex">Index of the adapter as returned by SELDAVIK_Scan_ReadAdaptersList()</param>
        /// <param name="pAddressesList">Adapter Addresses IpV6 list to be populated</param>
        /// <param name="MaxNum">Maximum number of adapter addresses to receive</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ReadAdapterAddressesV6List")]
        public static extern int SELDAVIK_Scan_ReadAdapterAddressesV6List(
            UInt16 AdapterIndex,
            [In, Out] stSELDAVIK_Scan_AddressV6[] pAddressesList,
            UIntPtr MaxNum);

        /// <summary>
        /// Function to initiate a scan for all available adapters.
        /// This masks the creation of scanning sockets on all adapters for probing of the devices.
        /// This also masks the gathering of information and storing it into structures, for later access.
        /// </summary>
        /// <param name="complete">flag to indicate if additional probe messages are to be sent after response timeout</param>
        /// <param name="waitTime">Max wait time for devices to respond in milliseconds</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_InitiateAll")]
        public static extern int SELDAVIK_Scan_InitiateAll(
            [In] bool complete = true,
            [In] UInt32 waitTime = 0);

        /// <summary>
        /// Function to initiate a scan on adapters with registered servers
        /// </summary>
        /// <returns></returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_StartServersAll")]
        public static extern int SELDAVIK_Scan_StartServersAll();

        /// <summary>
        /// Function to initiate a scan for a specific MAC address
        /// This overloaded method is very similar to SELDAVIK_Scan_InitiateAll(bool, uint), except that scanning is only initiated
        /// for a specific or a small number of MACs addresses.
        /// This method masks the creation of scanning sockets on all adapters for probing of the devices corresponding
        /// to the given MAC address.
        /// </summary>
        /// <param name="MacAddr">The Specific MAC address to scan for</param>
        /// <param name="Complete">flag to indicate if additional probe messages are to be sent after response timeout</param>
        /// <param name="WaitTime">Max wait time (in ms) for the device to respond in milliseconds</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_InitiateSingle")]
        public static extern int SELDAVIK_Scan_InitiateSingle(
            UInt64 MacAddr,
            bool Complete = true,
            UInt32 WaitTime = 0);

        /// <summary>
        /// Function to initiate a scan for several MAC addresses
        /// This is a variant of SELDAVIK_Scan_InitiateAll(bool, uint) to accomodate initiating scan for a specific subset
        /// of MAC addresses.
        /// This method masks the creation of scanning sockets on all adapters for probing of the devices corresponding
        /// to the given MAC addresses.
        /// </summary>
        /// <param name="MacAddr">An array of MAC addresses to scan for</param>
        /// <param name="NumMacAddrs">The number of MAC addresses contained in the array</param>
        /// <param name="Complete">flag to indicate if additional probe messages are to be sent after response timeout</param>
        /// <param name="WaitTime">Max wait time (in ms) for the devices to respond in milliseconds</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_InitiateList")]
        public static extern int SELDAVIK_Scan_InitiateList(
            [In, Out] UInt64[] MacAddr,
            UIntPtr NumMacAddrs,
            bool Complete = true,
            UInt32 WaitTime = 0);


        /// <summary>
        /// Function to stop and deactivate the scanning on all sockets and as well as any registered servers
        /// </summary>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_StopServers")]
        public static extern int SELDAVIK_Scan_StopServers();

        /// <summary>
        /// Function to read all the devices that were discovered through scanning
        /// </summary>
        /// <param name="pDevicesList">The device structure list to populate</param>
        /// <param name="MaxNum">The maximum number of devices to return</param>
        /// <param name="NumAvailable">The number of devices available for scanning</param>
        /// <returns></returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ReadDevicesList")]
        public static extern int SELDAVIK_Scan_ReadDevicesList(
            [In, Out] stSELDAVIK_Scan_Device[] pDevicesList,
            ref UIntPtr MaxNum, ref UIntPtr NumAvailable);

        /// <summary>
        /// Function to read all the network interfaces of a device, if any available using the device's UUID
        /// </summary>
        /// <param name="UUID">UUID of the device</param>
        /// <param name="pInterfacesList">The interface list to populate</param>
        /// <param name="MaxNum">The maximum number of interfaces to return</param>
        /// <param name="NumAvailable">The number of interfaces available for the queried device</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ReadDeviceInterfacesList")]
        public static extern int SELDAVIK_Scan_ReadDeviceInterfacesList(
            string UUID,
            [In, Out] stSELDAVIK_Scan_Interface[] pInterfacesList,
            ref UIntPtr MaxNum, ref UIntPtr NumAvailable);

        /// <summary>
        /// Function to read all the network interface addresses (IpV4) for a given device interface
        /// </summary>
        /// <param name="UUID">UUID of the device</param>
        /// <param name="InterfaceIndex">The interface index of the queried device</param>
        /// <param name="pAddressesList">The Interface IpV4 addresses list to populate</param>
        /// <param name="MaxNum">The maximum number of device interface addresses to return</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ReadDeviceInterfaceAddressesList")]
        public static extern int SELDAVIK_Scan_ReadDeviceInterfaceAddressesList(
            string UUID,
            UInt16 InterfaceIndex,
            [In, Out] stSELDAVIK_Scan_Address[] pAddressesList,
            UIntPtr MaxNum);

        /// <summary>
        /// Function to read all the network interface addresses (IpV6) for a given device interface
        /// </summary>
        /// <param name="UUID">UUID of the device</param>
        /// <param name="InterfaceIndex">The interface index of the queried device</param>
        /// <param name="pAddressesList">The Interface IpV6 addresses list to populate</param>
        /// <param name="MaxNum">The maximum number of device interface addresses to return</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ReadDeviceInterfaceAddressesV6List")]
        public static extern int SELDAVIK_Scan_ReadDeviceInterfaceAddressesV6List(
            string UUID,
            UInt16 InterfaceIndex,
            [In, Out] stSELDAVIK_Scan_AddressV6[] pAddressesList,
            UIntPtr MaxNum);

        /// <summary>
        /// Function to read all the services running on a device, if any available using the device's UUID
        /// </summary>
        /// <param name="UUID">UUID of the device</param>
        /// <param name="pServicesList">The services list to populate</param>
        /// <param name="MaxNum">The maximum number of services to return</param>
        /// <param name="NumAvailable">The number of services available for the queried device</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ReadDeviceServicesList")]
        public static extern int SELDAVIK_Scan_ReadDeviceServicesList(
            string UUID,
            [In, Out] stSELDAVIK_Scan_Service[] pServicesList,
            ref UIntPtr MaxNum, ref UIntPtr NumAvailable);

        /// <summary>
        /// Function to configure a network interface of a device, if any available using the device's UUID
        /// </summary>
        /// <param name="UUID">UUID of the device whose interface is being configured</param>
        /// <param name="GatewayIPV4Addr">the IPv4 address of the gateway (for routing devices)</param>
        /// <param name="GatewayIPV6Addr">the IPv6 address of the gateway (for routing devices)</param>
        /// <param name="Name">the adapter interface name</param>
        /// <param name="Method">the chosen configuration method, i.e "dhcp" or "manual"</param>
        /// <param name="IPAddr">The ip address to configure when setting a manual configuration method</param>
        /// <param name="NetMask">The network mask to configure when setting a manual configuration method</param>
        /// <returns>result of operation</returns>
        [DllImport("SELDAVIK_scan.dll", EntryPoint = "SELDAVIK_Scan_ConfigureDeviceInterface")]
        public static extern int SELDAVIK_Scan_ConfigureDeviceInterface(
            string UUID,
            IntPtr GatewayIPV4Addr,
            IntPtr GatewayIPV6Addr,
            IntPtr Name,
            string Method,
            IntPtr IPAddr,
            IntPtr NetMask);
        #endregion
    }
}

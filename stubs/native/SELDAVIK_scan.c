/* Stand-in for the native network scan service SELDAVIK_scan.dll (used by 006 Seldavik.Api.Scan through
 * SeldavikScanDLL.cs). Exports the functions Scan.cs calls, with the struct layouts of SeldavikScanDLL.cs.
 * The devices it discovers are the simulated devices of SimulatedDevices.ini (see simdevices.h); each one
 * answers on the link of the host adapter holding its address (127.0.0.1: the loopback adapter), so the
 * interface's AdapterMacAddr is that adapter's MAC. The host adapters are read with getifaddrs.
 * ConfigureDeviceInterface changes the stored interface settings of a device for the rest of the process. */
#include "simdevices.h"
#include <stdint.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include <linux/if_packet.h>

#define SCAN_SUCCESS 0
#define SCAN_ERROR (-1)
#define SCAN_STOPPED (-4)
#define SCAN_INVALID_INDEX (-5)
#define SCAN_WRONG_UUID (-6)
#define SCAN_WRONG_IPADDR (-7)

#define MAX_ADAPTERS 32
#define MAX_ADAPTER_ADDRESSES 16
#define MAX_SERVICES 16

typedef struct
{
    uint64_t MacAddr;
    char MacAddrStr[24];
    char Name[128];
    char Description[128];
    char FriendlyName[128];
    size_t NumAddresses;
    size_t NumAddressesV6;
    uint8_t Active;
} stSELDAVIK_Scan_Adapter;

typedef struct
{
    char IpAddr[16];
    char SubNetMask[16];
} stSELDAVIK_Scan_Address;

typedef struct
{
    char IpAddr[46];
    char SubNetMask[46];
    uint32_t Prefix;
} stSELDAVIK_Scan_AddressV6;

typedef struct
{
    char UUID[48];
    char Name[128];
    char Type[16];
    char Label[16];
    char Family[32];
    char FwVersion[24];
    char GatewayIpAddr[16];
    char GatewayIpAddrV6[46];
    uint8_t Router;
} stSELDAVIK_Scan_Device;

typedef struct
{
    uint64_t AdapterMacAddr;
    char Name[16];
    char Type[16];
    char ConfMethod[16];
    char Description[128];
    size_t NumAddresses;
    size_t NumAddressesV6;
    char RouterUUID[48];
} stSELDAVIK_Scan_Interface;

typedef struct
{
    char Type[32];
    uint16_t Port;
    uint16_t InterfaceIndex;
} stSELDAVIK_Scan_Service;

_Static_assert(sizeof(stSELDAVIK_Scan_Adapter) == 440, "Adapter layout");
_Static_assert(sizeof(stSELDAVIK_Scan_Address) == 32, "Address layout");
_Static_assert(sizeof(stSELDAVIK_Scan_AddressV6) == 96, "AddressV6 layout");
_Static_assert(sizeof(stSELDAVIK_Scan_Device) == 327, "Device layout");
_Static_assert(sizeof(stSELDAVIK_Scan_Interface) == 248, "Interface layout");
_Static_assert(sizeof(stSELDAVIK_Scan_Service) == 36, "Service layout");

/* A host adapter with its addresses, as read by the last SELDAVIK_Scan_ReadAdaptersList. */
typedef struct
{
    stSELDAVIK_Scan_Adapter info;
    unsigned flags;
    stSELDAVIK_Scan_Address addresses[MAX_ADAPTER_ADDRESSES];
    stSELDAVIK_Scan_AddressV6 addressesV6[MAX_ADAPTER_ADDRESSES];
} host_adapter;

/* A discovered device: its one network interface (index 0) and its services. */
typedef struct
{
    stSELDAVIK_Scan_Device info;
    stSELDAVIK_Scan_Interface iface;
    stSELDAVIK_Scan_Address address;
    stSELDAVIK_Scan_Service services[MAX_SERVICES];
    size_t numServices;
    char configuredAddress[16];
    char configuredNetMask[16];
} scan_device;

static host_adapter _adapters[MAX_ADAPTERS];
static size_t _adapterCount;
static scan_device _devices[SIM_MAX_DEVICES];
static size_t _deviceCount;
static int _isDiscovered;
static int _isInitialized;
static int _isServing;

static void copy_text(char *dest, size_t size, const char *text)
{
    size_t n = text ? strlen(text) : 0;
    if (n >= size) n = size - 1;
    if (n) memcpy(dest, text, n);
    dest[n] = 0;
}

static int is_ip4(const char *text)
{
    struct in_addr a;
    return text && inet_pton(AF_INET, text, &a) == 1;
}

static uint32_t prefix_of(const struct sockaddr_in6 *mask)
{
    uint32_t bits = 0;
    int i;
    for (i = 0; mask && i < 16; i++)
        bits += (uint32_t)__builtin_popcount(mask->sin6_addr.s6_addr[i]);
    return bits;
}

static host_adapter *adapter_named(const char *name)
{
    size_t i;
    for (i = 0; i < _adapterCount; i++)
        if (strcmp(_adapters[i].info.Name, name) == 0) return &_adapters[i];
    if (_adapterCount >= MAX_ADAPTERS) return NULL;
    memset(&_adapters[_adapterCount], 0, sizeof _adapters[0]);
    copy_text(_adapters[_adapterCount].info.Name, sizeof _adapters[0].info.Name, name);
    copy_text(_adapters[_adapterCount].info.Description, sizeof _adapters[0].info.Description, name);
    copy_text(_adapters[_adapterCount].info.FriendlyName, sizeof _adapters[0].info.FriendlyName, name);
    copy_text(_adapters[_adapterCount].info.MacAddrStr, sizeof _adapters[0].info.MacAddrStr, "00:00:00:00:00:00");
    return &_adapters[_adapterCount++];
}

/* Reads the host's network adapters (MAC, IPv4 and IPv6 addresses, state) into _adapters. */
static void read_host_adapters(void)
{
    struct ifaddrs *all, *ifa;
    _adapterCount = 0;
    if (getifaddrs(&all) != 0) return;
    for (ifa = all; ifa; ifa = ifa->ifa_next) {
        host_adapter *a;
        if (!ifa->ifa_name || !ifa->ifa_addr) continue;
        a = adapter_named(ifa->ifa_name);
        if (!a) continue;
        a->flags = ifa->ifa_flags;
        a->info.Active = (ifa->ifa_flags & IFF_UP) && (ifa->ifa_flags & IFF_RUNNING);
        if (ifa->ifa_addr->sa_family == AF_PACKET) {
            const struct sockaddr_ll *ll = (const struct sockaddr_ll *)ifa->ifa_addr;
            int i;
            a->info.MacAddr = 0;
            for (i = 0; i < 6 && i < ll->sll_halen; i++) a->info.MacAddr = (a->info.MacAddr << 8) | ll->sll_addr[i];
            snprintf(a->info.MacAddrStr, sizeof a->info.MacAddrStr, "%02X:%02X:%02X:%02X:%02X:%02X",
                     ll->sll_addr[0], ll->sll_addr[1], ll->sll_addr[2], ll->sll_addr[3], ll->sll_addr[4], ll->sll_addr[5]);
        } else if (ifa->ifa_addr->sa_family == AF_INET && a->info.NumAddresses < MAX_ADAPTER_ADDRESSES) {
            stSELDAVIK_Scan_Address *ad = &a->addresses[a->info.NumAddresses++];
            inet_ntop(AF_INET, &((const struct sockaddr_in *)ifa->ifa_addr)->sin_addr, ad->IpAddr, sizeof ad->IpAddr);
            if (ifa->ifa_netmask)
                inet_ntop(AF_INET, &((const struct sockaddr_in *)ifa->ifa_netmask)->sin_addr, ad->SubNetMask, sizeof ad->SubNetMask);
        } else if (ifa->ifa_addr->sa_family == AF_INET6 && a->info.NumAddressesV6 < MAX_ADAPTER_ADDRESSES) {
            stSELDAVIK_Scan_AddressV6 *ad = &a->addressesV6[a->info.NumAddressesV6++];
            inet_ntop(AF_INET6, &((const struct sockaddr_in6 *)ifa->ifa_addr)->sin6_addr, ad->IpAddr, sizeof ad->IpAddr);
            if (ifa->ifa_netmask)
                inet_ntop(AF_INET6, &((const struct sockaddr_in6 *)ifa->ifa_netmask)->sin6_addr, ad->SubNetMask, sizeof ad->SubNetMask);
            ad->Prefix = prefix_of((const struct sockaddr_in6 *)ifa->ifa_netmask);
        }
    }
    freeifaddrs(all);
}

/* The MAC of the host adapter on whose IPv4 subnet ip lies, else of the loopback adapter. */
static uint64_t link_adapter_mac(const char *ip)
{
    struct in_addr device, address, mask;
    size_t i, j;
    const host_adapter *loopback = NULL;
    if (inet_pton(AF_INET, ip, &device) == 1) {
        for (i = 0; i < _adapterCount; i++) {
            for (j = 0; j < _adapters[i].info.NumAddresses; j++) {
                if (inet_pton(AF_INET, _adapters[i].addresses[j].IpAddr, &address) == 1
                    && inet_pton(AF_INET, _adapters[i].addresses[j].SubNetMask, &mask) == 1
                    && (device.s_addr & mask.s_addr) == (address.s_addr & mask.s_addr))
                    return _adapters[i].info.MacAddr;
            }
        }
    }
    for (i = 0; i < _adapterCount && !loopback; i++)
        if (_adapters[i].flags & IFF_LOOPBACK) loopback = &_adapters[i];
    return loopback ? loopback->info.MacAddr : 0;
}

/* Discovers the simulated devices once per process; later discoveries keep their changed settings. */
static void discover_devices(void)
{
    int i;
    if (_isDiscovered) return;
    read_host_adapters();
    sim_load();
    _deviceCount = 0;
    for (i = 0; i < sim_device_count; i++) {
        const sim_device *s = &sim_devices[i];
        scan_device *d = &_devices[_deviceCount];
        const char *services[MAX_SERVICES];
        int n, k;
        if (!sim_get(s, "uuid")) continue;
        memset(d, 0, sizeof *d);
        copy_text(d->info.UUID, sizeof d->info.UUID, sim_get(s, "uuid"));
        copy_text(d->info.Name, sizeof d->info.Name, sim_get(s, "name"));
        copy_text(d->info.Type, sizeof d->info.Type, sim_get(s, "type"));
        copy_text(d->info.Label, sizeof d->info.Label, sim_get(s, "label"));
        copy_text(d->info.Family, sizeof d->info.Family, sim_get(s, "family"));
        copy_text(d->info.FwVersion, sizeof d->info.FwVersion, sim_get(s, "firmware"));
        copy_text(d->info.GatewayIpAddr, sizeof d->info.GatewayIpAddr, sim_get(s, "gateway"));
        copy_text(d->iface.Name, sizeof d->iface.Name, sim_get(s, "interface"));
        copy_text(d->iface.Type, sizeof d->iface.Type, "ethernet");
        copy_text(d->iface.ConfMethod, sizeof d->iface.ConfMethod, sim_get(s, "method"));
        copy_text(d->iface.Description, sizeof d->iface.Description, sim_get(s, "mac"));
        copy_text(d->address.IpAddr, sizeof d->address.IpAddr, sim_get(s, "ip"));
        copy_text(d->address.SubNetMask, sizeof d->address.SubNetMask, sim_get(s, "netmask"));
        /* the address the device is served on is also the one its DHCP lease gives it */
        copy_text(d->configuredAddress, sizeof d->configuredAddress, d->address.IpAddr);
        copy_text(d->configuredNetMask, sizeof d->configuredNetMask, d->address.SubNetMask);
        d->iface.NumAddresses = d->address.IpAddr[0] ? 1 : 0;
        d->iface.AdapterMacAddr = link_adapter_mac(d->address.IpAddr);
        n = sim_get_all(s, "service", services, MAX_SERVICES);
        for (k = 0; k < n && k < MAX_SERVICES; k++) {
            char type[64];
            int port;
            if (sscanf(services[k], "%63s %d", type, &port) != 2) continue;
            copy_text(d->services[d->numServices].Type, sizeof d->services[0].Type, type);
            d->services[d->numServices].Port = (uint16_t)port;
            d->services[d->numServices].InterfaceIndex = 0;
            d->numServices++;
        }
        _deviceCount++;
    }
    _isDiscovered = 1;
}

static scan_device *device_of(const char *uuid)
{
    size_t i;
    if (!_isServing || !uuid) return NULL;
    for (i = 0; i < _deviceCount; i++)
        if (strcmp(_devices[i].info.UUID, uuid) == 0) return &_devices[i];
    return NULL;
}

/* Copies up to *maxNum of count elements of size each, lying stride bytes apart, into list (when given);
 * *maxNum gets the number written, *numAvailable the count. */
static int read_list(void *list, const void *elements, size_t size, size_t stride, size_t count, size_t *maxNum, size_t *numAvailable)
{
    size_t written = 0, k;
    if (list && elements && maxNum) {
        written = *maxNum < count ? *maxNum : count;
        for (k = 0; k < written; k++) memcpy((char *)list + k * size, (const char *)elements + k * stride, size);
    }
    if (maxNum) *maxNum = written;
    if (numAvailable) *numAvailable = count;
    return SCAN_SUCCESS;
}

/* An empty list and the code of the failure. */
static int read_none(int code, size_t *maxNum, size_t *numAvailable)
{
    read_list(NULL, NULL, 0, 0, 0, maxNum, numAvailable);
    return code;
}

int SELDAVIK_Scan_Init(void)
{
    _isInitialized = 1;
    return SCAN_SUCCESS;
}

int SELDAVIK_Scan_StartServersAll(void)
{
    if (!_isInitialized) return SCAN_ERROR;
    discover_devices();
    _isServing = 1;
    return SCAN_SUCCESS;
}

int SELDAVIK_Scan_Exit(void)
{
    _isServing = 0;
    _isInitialized = 0;
    return SCAN_SUCCESS;
}

int SELDAVIK_Scan_ReadDevicesList(stSELDAVIK_Scan_Device *pDevicesList, size_t *MaxNum, size_t *NumAvailable)
{
    if (!_isServing) return read_none(SCAN_STOPPED, MaxNum, NumAvailable);
    return read_list(pDevicesList, &_devices[0].info, sizeof _devices[0].info, sizeof _devices[0], _deviceCount, MaxNum, NumAvailable);
}

int SELDAVIK_Scan_ReadDeviceServicesList(const char *UUID, stSELDAVIK_Scan_Service *pServicesList, size_t *MaxNum, size_t *NumAvailable)
{
    scan_device *d = device_of(UUID);
    if (!d) return read_none(SCAN_WRONG_UUID, MaxNum, NumAvailable);
    return read_list(pServicesList, d->services, sizeof d->services[0], sizeof d->services[0], d->numServices, MaxNum, NumAvailable);
}

int SELDAVIK_Scan_ReadDeviceInterfacesList(const char *UUID, stSELDAVIK_Scan_Interface *pInterfacesList, size_t *MaxNum, size_t *NumAvailable)
{
    scan_device *d = device_of(UUID);
    if (!d) return read_none(SCAN_WRONG_UUID, MaxNum, NumAvailable);
    return read_list(pInterfacesList, &d->iface, sizeof d->iface, sizeof d->iface, 1, MaxNum, NumAvailable);
}

int SELDAVIK_Scan_ReadDeviceInterfaceAddressesList(const char *UUID, uint16_t InterfaceIndex, stSELDAVIK_Scan_Address *pAddressesList, size_t MaxNum)
{
    scan_device *d = device_of(UUID);
    if (!d) return SCAN_WRONG_UUID;
    if (InterfaceIndex != 0) return SCAN_INVALID_INDEX;
    return read_list(pAddressesList, &d->address, sizeof d->address, sizeof d->address, d->iface.NumAddresses, &MaxNum, NULL);
}

int SELDAVIK_Scan_ReadDeviceInterfaceAddressesV6List(const char *UUID, uint16_t InterfaceIndex, stSELDAVIK_Scan_AddressV6 *pAddressesList, size_t MaxNum)
{
    scan_device *d = device_of(UUID);
    if (!d) return SCAN_WRONG_UUID;
    if (InterfaceIndex != 0) return SCAN_INVALID_INDEX;
    return read_list(pAddressesList, NULL, 0, 0, d->iface.NumAddressesV6, &MaxNum, NULL);
}

/* Method "dhcp" gives the device the lease of its link (the address it is served on); "manual" sets
 * IPAddr/NetMask. Gateways and name are kept when not given; a given name must be the interface's. */
int SELDAVIK_Scan_ConfigureDeviceInterface(const char *UUID, const char *GatewayIPV4Addr, const char *GatewayIPV6Addr,
                                           const char *Name, const char *Method, const char *IPAddr, const char *NetMask)
{
    scan_device *d = device_of(UUID);
    struct in6_addr a6;
    if (!d) return SCAN_WRONG_UUID;
    if (Name && *Name && strcmp(Name, d->iface.Name) != 0) return SCAN_INVALID_INDEX;
    if ((GatewayIPV4Addr && !is_ip4(GatewayIPV4Addr))
        || (GatewayIPV6Addr && inet_pton(AF_INET6, GatewayIPV6Addr, &a6) != 1))
        return SCAN_WRONG_IPADDR;
    if (Method && strcmp(Method, "dhcp") == 0) {
        copy_text(d->address.IpAddr, sizeof d->address.IpAddr, d->configuredAddress);
        copy_text(d->address.SubNetMask, sizeof d->address.SubNetMask, d->configuredNetMask);
    } else if (Method && strcmp(Method, "manual") == 0) {
        if (!is_ip4(IPAddr) || !is_ip4(NetMask)) return SCAN_WRONG_IPADDR;
        copy_text(d->address.IpAddr, sizeof d->address.IpAddr, IPAddr);
        copy_text(d->address.SubNetMask, sizeof d->address.SubNetMask, NetMask);
    } else {
        return SCAN_ERROR;
    }
    copy_text(d->iface.ConfMethod, sizeof d->iface.ConfMethod, Method);
    d->iface.NumAddresses = 1;
    if (GatewayIPV4Addr) copy_text(d->info.GatewayIpAddr, sizeof d->info.GatewayIpAddr, GatewayIPV4Addr);
    if (GatewayIPV6Addr) copy_text(d->info.GatewayIpAddrV6, sizeof d->info.GatewayIpAddrV6, GatewayIPV6Addr);
    return SCAN_SUCCESS;
}

int SELDAVIK_Scan_ReadAdaptersList(stSELDAVIK_Scan_Adapter *pAdaptersList, size_t *MaxNum, size_t *NumAvailable)
{
    if (!_isInitialized) return read_none(SCAN_ERROR, MaxNum, NumAvailable);
    /* the sizing call (no list) reads the host afresh; the filling call hands out that same reading */
    if (!pAdaptersList) read_host_adapters();
    return read_list(pAdaptersList, &_adapters[0].info, sizeof _adapters[0].info, sizeof _adapters[0], _adapterCount, MaxNum, NumAvailable);
}

int SELDAVIK_Scan_ReadAdapterAddressesList(uint16_t AdapterIndex, stSELDAVIK_Scan_Address *pAddressesList, size_t MaxNum)
{
    if (!_isInitialized) return SCAN_ERROR;
    if (AdapterIndex >= _adapterCount) return SCAN_INVALID_INDEX;
    return read_list(pAddressesList, _adapters[AdapterIndex].addresses, sizeof pAddressesList[0], sizeof pAddressesList[0],
                     _adapters[AdapterIndex].info.NumAddresses, &MaxNum, NULL);
}

int SELDAVIK_Scan_ReadAdapterAddressesV6List(uint16_t AdapterIndex, stSELDAVIK_Scan_AddressV6 *pAddressesList, size_t MaxNum)
{
    if (!_isInitialized) return SCAN_ERROR;
    if (AdapterIndex >= _adapterCount) return SCAN_INVALID_INDEX;
    return read_list(pAddressesList, _adapters[AdapterIndex].addressesV6, sizeof pAddressesList[0], sizeof pAddressesList[0],
                     _adapters[AdapterIndex].info.NumAddressesV6, &MaxNum, NULL);
}

/*
 * Three transport choices numbered 0 to 2, each with a Layer-prefixed alias.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum TransportMode
    {
        IEEE = 0,
        UdpIpV4 = 1,
        UdpIpV6 = 2,
        LayerIEEE_802_3 = IEEE,
        LayerUDP_IPv4 = UdpIpV4,
        LayerUDP_IPv6 = UdpIpV6
    }
}

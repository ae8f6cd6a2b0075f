/*
 * Channel connection state: -1 means not supported, with one alias for each of 0 and 1.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum ChannelConnectedValueType
    {
        NotSupported = -1, NotConnected = 0, IsConnected = 1,
        ChannelIsNotConnected = NotConnected, ChannelIsConnected = IsConnected        
    }
}

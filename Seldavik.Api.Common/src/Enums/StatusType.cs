using System;

namespace Seldavik.Api.Common.Enums
{
    /// <summary>
    /// Kinds of device status; flags, so several kinds can be asked for at once.
    /// </summary>
    [Flags]
    public enum StatusType
    {
        /// <summary>
        /// No status.
        /// </summary>
        NoType = 0,

        /// <summary>
        /// Something is connected to the channel or connector.
        /// </summary>
        Connected = 1, ChannelConnected = Connected,

        /// <summary>
        /// The channel is in overflow.
        /// </summary>
        Overflow = 2, ChannelOverflow = Overflow,

        /// <summary>
        /// TEDS state of the channel.
        /// </summary>
        Teds = 4, ChannelTeds = Teds, TedsState = Teds,

        /// <summary>
        /// The connector is being parameterised.
        /// </summary>
        ParamBusy = 8, ConnectorBusy = ParamBusy,

        /// <summary>
        /// The device is busy.
        /// </summary>
        DeviceBusy = 16, DeviceBusyState = DeviceBusy,

        /// <summary>
        /// The device is synchronised.
        /// </summary>
        DeviceInSync = 32,

        /// <summary>
        /// The measurement values of the channel are invalid.
        /// </summary>
        Invalid = 64,

        /// <summary>
        /// The test signal of the channel is active.
        /// </summary>
        ChannelTestSignalActive = 128,

        /// <summary>
        /// The shunt of the connector is enabled.
        /// </summary>
        Shunt = 256, ConnectorShuntEnabled = Shunt,

        /// <summary>
        /// Every kind of status.
        /// </summary>
        AllTypes = Connected | Overflow | Teds | ParamBusy | DeviceBusy | DeviceInSync | Invalid | ChannelTestSignalActive | Shunt,
        All = AllTypes
    }
}

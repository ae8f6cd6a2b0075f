namespace Seldavik.Api.Common.Enums
{
    /// <summary>Type of device connector connection status.</summary>
    public enum ConnectorConnectedValueType
    {
        /// <summary>The connection status is not supported.</summary>
        NotSupported = -1,

        /// <summary>Nothing is connected on device connector.</summary>
        NotConnected = 0,

        /// <summary>A transducer is connected on the device connector.</summary>
        IsConnected = 1
    }
}

namespace Seldavik.Api.Common.Entities.ConnectionInfos
{
    /// <summary>
    /// Ethernet connection to a device that also streams its measurement values. A port of -1
    /// is not set.
    /// </summary>
    public class StreamingConnectionInfo : EthernetConnectionInfo
    {
        public StreamingConnectionInfo()
            : this(string.Empty, -1)
        {
        }

        public StreamingConnectionInfo(string ipAddress, int port, int streamingPort = -1, int httpPort = -1)
        {
            IpAddress = ipAddress;
            Port = port;
            StreamingPort = streamingPort;
            HttpPort = httpPort;
        }

        /// <summary>
        /// Port of the streaming service, -1 when not set.
        /// </summary>
        public int StreamingPort { get; set; }

        /// <summary>
        /// Port of the HTTP service, -1 when not set.
        /// </summary>
        public int HttpPort { get; set; }
    }
}

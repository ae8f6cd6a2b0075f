namespace Seldavik.Api.Common.Entities.ConnectionInfos
{
    /// <summary>
    /// Base for connection details of a device; only the routing flag is shared by all kinds.
    /// </summary>
    public abstract class ConnectionInfo
    {
        /// <summary>
        /// if true, this device is connected on a route, 
        /// otherwise on the network of the host
        /// </summary>
        public bool IsRoutedConnection { get; set; }
    }
}

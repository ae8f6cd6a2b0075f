namespace Seldavik.Api.Common.Entities.Connectors
{
    /// <summary>
    /// Base connector for virtual connectors
    /// </summary>
    public abstract class VirtualConnector : Connector
    {
    }
}

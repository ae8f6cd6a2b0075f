/*
 * Empty abstract base that marks analog output connectors, distinct from other connectors.
 */
namespace Seldavik.Api.Common.Entities.Connectors
{
    public abstract class AnalogOutConnector : Connector
    {
    }
}

/*
 * Empty abstract base that marks analog input connectors, distinct from other connectors.
 */
namespace Seldavik.Api.Common.Entities.Connectors
{
    public abstract class AnalogInConnector : Connector
    {
    }
}

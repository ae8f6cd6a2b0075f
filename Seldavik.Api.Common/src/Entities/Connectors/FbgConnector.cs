/*
 * Abstract base for FBG connectors, adding a settable detection threshold as a double.
 */
namespace Seldavik.Api.Common.Entities.Connectors
{
    public abstract class FbgConnector : Connector
    {
        public double DetectionThreshold { get; set; }
    }
}

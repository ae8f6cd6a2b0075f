/*
 * Abstract base for digital connectors, adding the signal direction as settable state.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Connectors
{
    public abstract class DigitalConnector : Connector
    {
        public DirectionType Direction { get; set; }
    }
}

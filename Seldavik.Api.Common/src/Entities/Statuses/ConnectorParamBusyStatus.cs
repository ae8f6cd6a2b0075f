/*
 * Parameter-busy status of a connector; besides the original ID, the connector is its only source
 * part, so statuses of different connectors never share a source.
 */
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Statuses
{
    public class ConnectorParamBusyStatus : DeviceStatus
    {
        public ConnectorParamBusyStatus(int originalID, ConnectorParamBusyValueType value, Connector connector) : base(originalID, connector, null, null)
        {
            Value = value;
            StatusType = StatusType.ParamBusy;
        }

        public ConnectorParamBusyValueType Value { get; internal set; }

        public override bool IsEqual(DeviceStatus status)
        {
            // Equality needs the same source, the same type and the same busy value.
            return (status.HasSameSource(this) && status is ConnectorParamBusyStatus && this.Value == ((ConnectorParamBusyStatus)status).Value);
        }
    }
}

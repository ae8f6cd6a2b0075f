using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Entities.Statuses;

namespace Seldavik.Api.QuantumX.Statuses
{
    /// <summary>
    /// Status that indicates the switch state of the shunt measurement
    /// </summary>
    public class QuantumXConnectorShuntStatus : DeviceStatus
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuantumXConnectorShuntStatus"/> class.
        /// </summary>
        /// <param name="originalID">The original identifier.</param>
        /// <param name="value">The actual switch state of the shunt measurement.</param>
        /// <param name="connector">The connector.</param>
        public QuantumXConnectorShuntStatus(int originalID, ShuntMode value, Connector connector)
            : base(originalID, connector, null, null)
        {
            // The setter is internal, so the API can update the value of an existing status in
            // place.
            Value = value;
        }

        /// <summary>
        /// The status value: The actual switch state of the shunt measurement.
        /// </summary>
        public ShuntMode Value { get; internal set; }

        /// <summary>
        /// Provides comparison
        /// </summary>
        /// <param name="status">The status to compare.</param>
        /// <returns>true, if equal</returns>
        public override bool IsEqual(DeviceStatus status)
        {
            // Equal only when both the source and the shunt mode match. The type check comes
            // before the cast, so other status types give false rather than throwing.
            return this.HasSameSource(status) &&
                    status is QuantumXConnectorShuntStatus &&
                    this.Value == ((QuantumXConnectorShuntStatus)status).Value;
        }
    }
}

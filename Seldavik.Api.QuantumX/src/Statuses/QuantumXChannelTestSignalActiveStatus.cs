using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.Common.Entities.Statuses;

namespace Seldavik.Api.QuantumX.Statuses
{
    /// <summary>
    /// Status that indicates an active test signal.
    /// </summary>
    public class QuantumXChannelTestSignalActiveStatus : DeviceStatus
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuantumXChannelTestSignalActiveStatus"/> class.
        /// </summary>
        /// <param name="originalID">The original identifier.</param>
        /// <param name="value">The actual active test signal.</param>
        /// <param name="channel">The channel, which is source of the status.</param>
        public QuantumXChannelTestSignalActiveStatus(int originalID, QuantumXTestSignalActiveValueType value, Channel channel)
            : base(originalID, null, channel, null)
        {
			// The setter is internal, so the value can be refreshed in place when the device
			// reports a change.
			Value = value;
        }

		/// <summary>
		/// The status value: The actual active test signal.
		/// </summary>
		public QuantumXTestSignalActiveValueType Value { get; internal set; }

		/// <summary>
		/// Provides comparison
		/// </summary>
		/// <param name="status">The status to compare.</param>
		/// <returns>true, if equal</returns>
		public override bool IsEqual(DeviceStatus status)
        {
            // Equal only when both the source and the test signal match. A status of another type
            // fails the type check before the cast is reached.
            return this.HasSameSource(status) &&
                    status is QuantumXChannelTestSignalActiveStatus &&
                    this.Value == ((QuantumXChannelTestSignalActiveStatus)status).Value;
        }
    }
}

using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// A status reported by a device, for the device itself or one of its connectors, channels
    /// or signals (the subclasses in Entities.Statuses).
    /// </summary>
    public abstract class DeviceStatus
    {
        /// <summary>
        /// Creates a status; connector, channel and signal stay null for a status of the device.
        /// </summary>
        /// <param name="originalId">The id the device reported the status under.</param>
        /// <param name="connector">Connector the status belongs to.</param>
        /// <param name="channel">Channel the status belongs to.</param>
        /// <param name="signal">Signal the status belongs to.</param>
        protected DeviceStatus(int originalId, Connector connector = null, Channel channel = null, Signal signal = null)
        {
            OriginalID = originalId;
            Connector = connector;
            Channel = channel;
            Signal = signal;
        }

        /// <summary>
        /// The id the device reported the status under.
        /// </summary>
        public int OriginalID { get; private set; }

        /// <summary>
        /// Connector the status belongs to, or null.
        /// </summary>
        public Connector Connector { get; private set; }

        /// <summary>
        /// Channel the status belongs to, or null.
        /// </summary>
        public Channel Channel { get; private set; }

        /// <summary>
        /// Signal the status belongs to, or null.
        /// </summary>
        public Signal Signal { get; private set; }

        /// <summary>
        /// Kind of the status.
        /// </summary>
        public StatusType StatusType { get; protected set; }

        /// <summary>
        /// True when the other status has the same source and the same value.
        /// </summary>
        public abstract bool IsEqual(DeviceStatus status);
    }
}

using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;

namespace Seldavik.Api.Common.Entities.Connectors
{
    /// <summary>
    /// Base connector for CAN connectors
    /// </summary>
    public abstract class CanConnector : Connector
    {
        /// <summary>
        /// Bus settings are stored as given; no range or consistency checks are made in this class.
        /// </summary>
        public int BitRate { get; set; }
        public bool IsTerminated { get; set; }
        public decimal SamplePointRatio { get; set; }
        public int SynchronizationJumpWidth { get; set; }
        public decimal SupplyVoltage { get; set; }
        /// <summary>
        /// If true = sending of acknowledgement bit is suppressed, sending of frames is prevented.
        /// </summary>
        public bool IsListenOnly { get; set; }
        public ErrorResetMode ErrorResetMode { get; set; }
        /// <summary>
        /// Stored as a plain int next to ErrorResetMode; no unit or range is enforced here.
        /// </summary>
        public int ErrorResetDelayTime { get; set; }
        public CanFd CanFd { get; set; }
    }
}

using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;

namespace Seldavik.Api.Common.Entities
{
    public class DeviceErrorStatus
    {
        /// <summary>
        /// Creates new instance of <see cref="DeviceErrorStatus"/>
        /// </summary>
        public DeviceErrorStatus()
            : this(0, null, null, null, string.Empty)
        { }

        /// <summary>
        /// Creates new instance of <see cref="DeviceErrorStatus"/>
        /// </summary>
        /// <param name="errorCode">error code of fired error event from driver</param>
        /// <param name="connector">The connector for which the error code is assigned. Null if no connector assigned.</param>
        /// <param name="channel">The related channel information for which error event was fired. Null if no channel assigned.</param>
        /// <param name="signal">The related signal information for which error event was fired. Null if no signal assigned.</param>
        /// <param name="message">Error message</param>
        public DeviceErrorStatus(int errorCode, Connector connector, Channel channel, Signal signal, string message)
        {
            ErrorCode = errorCode;
            Connector = connector;
            Channel = channel;
            Signal = signal;
            Message = message;
        }

        public int ErrorCode { get; internal set; }

        public Connector Connector { get; internal set; }

        public Channel Channel { get; internal set; }

        public Signal Signal { get; internal set; }

        public string Message { get; internal set; }

        /// <summary>
        /// The most specific assignment wins: signal, then channel, then connector, and only when
        /// all three are null the device.
        /// </summary>
        public override string ToString()
        {
            string type = GetType().Name;
            string assignedDevice = string.Empty;
            if (Signal != null)
            {
                assignedDevice = $" (Signal {Signal.GetUniqueID()})";
            }
            else if (Channel != null)
            {
                assignedDevice = $" (Channel {Channel.GetUniqueID()})";
            }
            else if (Connector != null)
            {
                assignedDevice = $" (Connector {Connector.GetUniqueID()})";
            }
            else
            {
                assignedDevice = " (Device)";
            }

            // Doubled braces give literal braces, e.g. code 5 with "Timeout" yields " {#5 -
            // Timeout}".
            string message = $" {{#{ErrorCode} - {Message}}}";
            return type + assignedDevice + message;
        }
    }
}

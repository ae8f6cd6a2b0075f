using Seldavik.Api.SensorDB.Entities.Sensors;

namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// CAN receive channel.
    /// </summary>
    public abstract class CanInChannel : Channel
    {
         /// <summary>
        /// Specifies if the CAN Channel is activated or not
        /// </summary>
        public bool IsActivated { get; set; }

        /// <summary>
        /// Sensor with all signal information
        /// </summary>
        public CanBusSensor Sensor { get; set; }
    }
}

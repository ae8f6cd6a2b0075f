using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// FBG (Measurement) Channel
    /// </summary>
    public abstract class FbgChannel : Channel, IZero
    {
        /// <summary>
        /// Parameter specifies if the Fgb channel is activated or not
        /// </summary>
        public bool IsActivated { get; set; }

        /// <summary>
        /// Sensor detection range.
        /// </summary>
        public DetectionRange DetectionRange { get; set; }

        /// <summary>
        /// Sensor with all corresponding parameters, which are needed for calculation process (alias decouvolution).
        /// </summary>
        public Sensor Sensor { get; set; }

        /// <summary>
        /// Zero reference.
        /// </summary>
        public Zero Zero { get; set; }

    }
}

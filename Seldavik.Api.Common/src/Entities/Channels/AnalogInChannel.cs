using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// AnalogInput Channel
    /// </summary>
    public abstract class AnalogInChannel : Channel, IZero
    {
        /// <summary>
        /// Interface to the SensorDB for settings special sensor features and Tedsfeatures
        /// </summary>
        public Sensor Sensor { get; set; }

        /// <summary>
        /// Interface to the Zero-setting
        /// </summary>
        public Zero Zero { get; set; }

        /// <summary>
        /// Interface to the autocalibration setting
        /// </summary>
        public AutoCalibrationMode AutoCalibrationMode { get; set; }
    }
}

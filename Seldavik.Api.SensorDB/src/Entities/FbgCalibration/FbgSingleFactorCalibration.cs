using System;

namespace Seldavik.Api.SensorDB.Entities.FbgCalibration
{
    /// <summary>
    /// Holds the parameters of a single factor FBG calibration.
    /// </summary>
    [Serializable]
    public class FbgSingleFactorCalibration
    {
        /// <summary>Gets or sets the calibration factor.</summary>
        /// <value>The calibration factor.</value>
        public Double CalibrationFactor { get; set; }
    }
}

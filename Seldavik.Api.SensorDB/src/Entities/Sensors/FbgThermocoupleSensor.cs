using System;
namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    using Enums;
    using FbgCalibration;

    /// <summary>
    /// Serializable like the strain sensor, so the multi-factor calibration type must stay
    /// serializable as well.
    /// </summary>
    [Serializable]
    public class FbgThermocoupleSensor : FbgSensor
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FbgThermocoupleSensor" /> class.
        /// </summary>
        public FbgThermocoupleSensor()
        {
            // Defaults are three factors: 30, 34 and -1; each new instance gets its own
            // calibration object.
            this.FbgMultiFactorCalibration = new FbgMultiFactorCalibration
            {
                CalibrationFactorX0 = 30d,
                CalibrationFactorX1 = 34d,
                CalibrationFactorX2 = -1d
            };

            // Output unit is degrees Celsius, unlike the strain sensor's nanometres.
            this.ElectricalUnit = "°C";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of the sensor.
        /// </summary>
        public override SensorType SensorType
        {
            get { return SensorType.FbgThermocouple; }
        }

        /// <summary>
        /// Gets or sets the Fbg multi factor calibration parameters.
        /// </summary>
        public FbgMultiFactorCalibration FbgMultiFactorCalibration { get; set; }
        #endregion
    }
}

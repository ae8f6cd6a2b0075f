using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.FbgCalibration;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a FBG strain gage sensor.
    /// </summary>
    [Serializable]
    public class FbgStrainGageSensor : FbgSensor
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public FbgStrainGageSensor()
        {
            // ReferenceWavelength from FbgSensor is not set here, so it stays 0.0 until assigned.
            FbgSingleFactorCalibration = new FbgSingleFactorCalibration() { CalibrationFactor = 0.79 };
            ElectricalUnit = "nm";
            // This uses the same units as the accelerometer sensor: "µm/m" for engineering and
            // "nm" for electrical.
            this.Scaling = new InternalScaling() { EngineeringUnit = "µm/m" };
        }

        /// <summary>
        /// Gets the type of the sensor (FBGSTRAIN).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.FbgStrainGage; } }

        /// <summary>
        ///   Gets or sets the FBG calibration factors.
        /// </summary>
        public FbgSingleFactorCalibration FbgSingleFactorCalibration { get; set; }
    }
}

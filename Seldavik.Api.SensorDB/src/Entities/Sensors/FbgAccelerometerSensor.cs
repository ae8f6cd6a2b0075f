using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.FbgCalibration;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a FBG accelerometer sensor.
    /// </summary>
    [Serializable]
    public class FbgAccelerometerSensor : FbgSensor
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public FbgAccelerometerSensor()
        {
            // ReferenceWavelength from FbgSensor is not set here, so it stays 0.0 until assigned.
            FbgSingleFactorCalibration = new FbgSingleFactorCalibration() { CalibrationFactor = 17.782 };
            ElectricalUnit = "nm";
            // The engineering unit "µm/m" differs from the electrical unit "nm". Only
            // EngineeringUnit is set on the scaling.
            this.Scaling = new InternalScaling() { EngineeringUnit = "µm/m" };
        }

        /// <summary>
        /// Gets the type of the sensor (FBGACCEL).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.FbgAccelerometer; } }

        /// <summary>
        ///   Gets or sets the FBG calibration factors.
        /// </summary>
        public FbgSingleFactorCalibration FbgSingleFactorCalibration { get; set; }
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.FbgCalibration;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a FBG temperature sensor.
    /// </summary>
    [Serializable]
    public class FbgTemperatureSensor : FbgSensor
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public FbgTemperatureSensor()
        {
            // All three factors are set in one initializer. The generic sensor instead assigns
            // them one by one after construction.
            FbgMultiFactorCalibration = new FbgMultiFactorCalibration() { CalibrationFactorX0 = 30.0, CalibrationFactorX1 = 33.9, CalibrationFactorX2 = -0.70 };
            this.ElectricalUnit = "nm";
            // "°C" is the same text as DEGREE_CELSIUS in ThermoSensorRangesaa.
            // GetTemperatureFromDegreeCelsius returns such values unchanged.
            this.Scaling = new InternalScaling() { EngineeringUnit = "°C" };
        }

        /// <summary>
        /// Gets the type of the sensor (FBGTEMP).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.FbgTemperature; } }

        /// <summary>
        ///   Gets or sets the FBG calibration factors.
        /// </summary>
        public FbgMultiFactorCalibration FbgMultiFactorCalibration { get; set; }

    }
}

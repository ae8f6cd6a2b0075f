using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.FbgCalibration;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a generic FBG sensor.
    /// </summary>
    [Serializable]
    public class FbgGenericSensor : FbgSensor
    {
        /// <summary>
        /// Default constructor. 
        /// </summary>
        public FbgGenericSensor()
        {
            // The calibration object must exist before its three factors are assigned below.
            this.FbgMultiFactorCalibration = new FbgMultiFactorCalibration();
            // FbgGenericType is a free string, not an enum. "Wavelength" is only the default and
            // is not validated.
            this.FbgGenericType = "Wavelength";

            this.FbgMultiFactorCalibration.CalibrationFactorX0 = 0.0d;
            this.FbgMultiFactorCalibration.CalibrationFactorX1 = 1.0d;
            this.FbgMultiFactorCalibration.CalibrationFactorX2 = 0.0d;
            this.ElectricalUnit = "nm"; 
            // ElectricalUnit and EngineeringUnit are both "nm" for this sensor.
            this.Scaling = new InternalScaling() { EngineeringUnit = "nm" };
        }

        /// <summary>
        /// Gets the type of the sensor (FBGGENERIC).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.FbgGeneric; } }

        /// <summary>
        ///   Gets or sets the generic FBG calibration factors.
        /// </summary>
        public string FbgGenericType { get; set; }

        /// <summary>
        ///   Gets or sets the generic FBG calibration factors.
        /// </summary>
        public FbgMultiFactorCalibration FbgMultiFactorCalibration { get; set; }
    }
}

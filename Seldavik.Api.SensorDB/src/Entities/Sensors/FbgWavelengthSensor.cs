using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a FBG wavelength sensor.
    /// </summary>
    [Serializable]
    public class FbgWavelengthSensor : FbgSensor
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public FbgWavelengthSensor()
        {
            ElectricalUnit = "nm";
            // New wavelength sensors start as not absolute. ElectricalUnit and EngineeringUnit are
            // both "nm".
            this.IsAbsolute = false;
            this.Scaling = new InternalScaling() { EngineeringUnit = "nm" };
        }

        /// <summary>
        /// Gets the type of the sensor (FBGWAVELEN).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.FbgWavelength; } }

        /// <summary>
        /// Gets or sets a value indicating whether the measured wavelength is absolute.
        /// </summary>
        public bool IsAbsolute { get; set; }
    }
}

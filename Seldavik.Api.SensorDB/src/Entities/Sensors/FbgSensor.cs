using System;
using System.Diagnostics.CodeAnalysis;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// Abstract base class for all FBG sensors.
    /// </summary>
    [Serializable]
    public abstract class FbgSensor : Sensor
    {
        #region PROPERTY DECLARATIONS
        /// <summary>
        /// Gets or sets the reference wavelength of this sensor.
        /// </summary>
        public double ReferenceWavelength { get; set; }
        #endregion PROPERTY DECLARATIONS
    }
}

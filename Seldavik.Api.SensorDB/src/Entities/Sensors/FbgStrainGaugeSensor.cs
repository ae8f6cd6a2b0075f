namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    using Enums;
    using FbgCalibration;

    /// <summary>
    /// Marked serializable so the sensor and its calibration object can be persisted together; the
    /// calibration type must stay serializable too.
    /// </summary>
    [System.Serializable]
    public class FbgStrainGaugeSensor : FbgSensor
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FbgStrainGaugeSensor" /> class.
        /// </summary>
        public FbgStrainGaugeSensor()
        {
            // Every new strain sensor starts with a single factor of 0.76; callers may replace the
            // object, so it can later be null.
            this.FbgSingleFactorCalibration = new FbgSingleFactorCalibration
                                                  {
                                                      CalibrationFactor = 0.76
                                                  };
            // Output unit is nanometres, matching the strain type reported below.
            this.ElectricalUnit = "nm";
				}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type of the sensor.
		/// </summary>
		public override SensorType SensorType
        {
            get { return SensorType.FbgStraingage; }
				}

			/// <summary>
			/// Gets or sets the Fbg single factor calibration parameters.
			/// </summary>
			public FbgSingleFactorCalibration FbgSingleFactorCalibration { get; set; }

        #endregion
    }
}

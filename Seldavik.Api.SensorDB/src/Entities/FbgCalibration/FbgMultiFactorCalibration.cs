/*
 * Serializable holder of three double Fbg multi-factor calibration factors, X0 to X2, with no
 * logic.
 */
using System;

namespace Seldavik.Api.SensorDB.Entities.FbgCalibration
{
    [Serializable]
    public class FbgMultiFactorCalibration
    {
        public Double CalibrationFactorX0 { get; set; }

        public Double CalibrationFactorX1 { get; set; }
        
        public Double CalibrationFactorX2 { get; set; }
    }
}

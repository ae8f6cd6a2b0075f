using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.SensorDB.Entities.Sensors;
using System;

namespace Seldavik.Api.QuantumX.Utils
{
    /// <summary>
    /// Class that contains generic methods which are used throughout multiple components of the QX API
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Compute the maximum range of a given QxFbgGroup object
        /// </summary>
        /// <param name="detectionRange">The detection range of the group</param>
        /// <param name="fbgSensor">The FBG sensor assigned to the group</param>
        /// <returns>The maximum range</returns>
        public static decimal ComputeFbgMaxEngineeringRanges(this DetectionRange detectionRange, FbgSensor fbgSensor)
        {
            // The offset from the sensor's reference wavelength to the top of the window; it is
            // negative when the reference lies above WavelengthHigh.
            var deltaWl = detectionRange.WavelengthHigh - fbgSensor.ReferenceWavelength;
            switch (fbgSensor)
            {
                case FbgAccelerometerSensor fbgAccelerometerSensor:
                    // Linear scale: the factor times the offset. For example, a factor of 10 and
                    // an offset of 2 give 20.
                    return Convert.ToDecimal(fbgAccelerometerSensor.FbgSingleFactorCalibration.CalibrationFactor * deltaWl);

                case FbgGenericSensor fbgGenericSensor:
                    // Quadratic in the offset: X2*d^2 + X1*d + X0. With X2=1, X1=2, X0=3 and d=2
                    // this gives 4+4+3=11.
                    return Convert.ToDecimal(fbgGenericSensor.FbgMultiFactorCalibration.CalibrationFactorX2 * Math.Pow(deltaWl, 2) + fbgGenericSensor.FbgMultiFactorCalibration.CalibrationFactorX1 * deltaWl + fbgGenericSensor.FbgMultiFactorCalibration.CalibrationFactorX0);

                case FbgStrainGageSensor fbgStrainGageSensor:
                    // Guards the division below. A zero reference wavelength or factor yields 0
                    // instead of an infinite value, which Convert.ToDecimal would reject.
                    if (Math.Abs(fbgStrainGageSensor.ReferenceWavelength) > double.Epsilon && Math.Abs(fbgStrainGageSensor.FbgSingleFactorCalibration.CalibrationFactor) > double.Epsilon)
                        return Convert.ToDecimal((deltaWl / (fbgStrainGageSensor.ReferenceWavelength * fbgStrainGageSensor.FbgSingleFactorCalibration.CalibrationFactor)) * Math.Pow(10, 6));
                    else
                        return 0;

                case FbgWavelengthSensor fbgWaveLengthSensor:
                    // An absolute sensor reports the raw window edge; otherwise the result is
                    // relative to the reference wavelength.
                    return Convert.ToDecimal(fbgWaveLengthSensor.IsAbsolute ? detectionRange.WavelengthHigh : deltaWl);

                // An unknown sensor type gives a range of 0 and does not throw.
                default: return 0;
            }
        }

        /// <summary>
        /// Compute the minimum range of a given QxFbgGroup object
        /// </summary>
        /// <param name="detectionRange">The detection range of the group</param>
        /// <param name="fbgSensor">The FBG sensor assigned to the group</param>
        /// <returns>The minimum range</returns>
        public static decimal ComputeFbgMinEngineeringRanges(this DetectionRange detectionRange, FbgSensor fbgSensor)
        {
            // Same as the maximum range but taken from the bottom edge, so the result is usually
            // negative for relative sensors.
            var deltaWl = detectionRange.WavelengthLow - fbgSensor.ReferenceWavelength;

            switch (fbgSensor)
            {
                case FbgAccelerometerSensor fbgAccelerometerSensor:
                    return Convert.ToDecimal(fbgAccelerometerSensor.FbgSingleFactorCalibration.CalibrationFactor * deltaWl);

                case FbgGenericSensor fbgGenericSensor:
                    return Convert.ToDecimal(fbgGenericSensor.FbgMultiFactorCalibration.CalibrationFactorX2 * Math.Pow(deltaWl, 2) +
                                                fbgGenericSensor.FbgMultiFactorCalibration.CalibrationFactorX1 * deltaWl + fbgGenericSensor.FbgMultiFactorCalibration.CalibrationFactorX0);

                case FbgStrainGageSensor fbgStrainGageSensor:
                    // Same zero guard as the maximum range: the result is relative strain scaled
                    // by 10^6. For example, d=0.1, ref=1000 and factor=1 give 100.
                    if (Math.Abs(fbgStrainGageSensor.ReferenceWavelength) > double.Epsilon && Math.Abs(fbgStrainGageSensor.FbgSingleFactorCalibration.CalibrationFactor) > double.Epsilon)
                        return Convert.ToDecimal((deltaWl / (fbgStrainGageSensor.ReferenceWavelength * fbgStrainGageSensor.FbgSingleFactorCalibration.CalibrationFactor)) * Math.Pow(10, 6));
                    else
                        return 0;

                case FbgWavelengthSensor fbgWaveLengthSensor:
                    return Convert.ToDecimal(fbgWaveLengthSensor.IsAbsolute ? detectionRange.WavelengthLow : deltaWl);

                default: return 0;
            }
        }
    }
}

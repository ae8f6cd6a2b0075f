namespace Seldavik.Api.Common.Enums
{
    public enum AutoCalibrationMode
    {
        /// <summary>
        /// Minus one marks devices without auto calibration; zero is Default.
        /// </summary>
        NotSupported = -1, Default = 0, AutoAdjust = 1, AutoCalibrate = 2, Off = 3        
    }
}

/*
 * Lists five auto-calibration modes, numbered -1 to 3, with driver-specific alias names that share
 * those numbers.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum AutoCalibrationMode
    {
        NotSupported = -1, Default = 0, AutoAdjust = 1, AutoCalibrate = 2, Off = 3,
        // Names the drivers use for the same modes
        NotSet = NotSupported, Unknown = NotSupported,
        /// <summary>
        /// Five names share 0, so ToString on this value may return any of them.
        /// </summary>
        None = Default, NONE = Default, NoChange = Default, Automatic = Default, Locked = Default,
        Unlocked = AutoAdjust, ShuntAndNullSignal = AutoAdjust,
        AutoCalibration = AutoCalibrate, UnlockedFixed = AutoCalibrate,
        Disable = Off, ShuntOnly = Off, LockedFixed = Off        
    }
}

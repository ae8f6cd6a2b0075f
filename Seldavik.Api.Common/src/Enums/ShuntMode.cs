/*
 * Shunt state -1, 0 or 1 under many aliases; Measure maps to Disabled and Calibration maps to
 * Enabled.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum ShuntMode
    {
        NotSupported = -1, Disabled = 0, Enabled = 1,
        Undefined = NotSupported, Unknown = NotSupported, NotSet = NotSupported,
        Off = Disabled, ShuntDisabled = Disabled, Measure = Disabled,
        On = Enabled, ShuntEnabled = Enabled, NowInternal = Enabled, Calibration = Enabled        
    }
}

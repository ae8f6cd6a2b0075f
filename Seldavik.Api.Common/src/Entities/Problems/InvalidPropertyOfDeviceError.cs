/*
 * Error stating that the device lacks a setting of the given SettingType.
 */
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Problems
{
    public class InvalidPropertyOfDeviceError : Error
    {
        public InvalidPropertyOfDeviceError(Device device, SettingType settingType) : base(device, settingType)
        {
        }

        public override string Message { get { return GetMessage(); } }

        string GetMessage()
        {
            // Formats the SettingType enum value itself, not the EnumConverter text that the other
            // messages use.
            return string.Format("The device does not have this {0}.", SettingType);
        }
    }
}

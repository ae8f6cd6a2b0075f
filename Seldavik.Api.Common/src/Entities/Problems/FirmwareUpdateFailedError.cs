/*
 * Error whose message states that setting or getting the given SettingType, or a named property of
 * it, failed; its constructor takes only a device, with no part and no exception.
 */
using System;
using System.Text;
using Seldavik.Api.Utils;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Problems
{
    public class FirmwareUpdateFailedError : Error
    {
        public override string Message { get { return GetMessage(); } }
        public FirmwareUpdateFailedError(Device device, SettingType settingType, string propertyName = null) : base(device, settingType, propertyName)
        {
        }

		private string GetMessage()
		{
			try
			{
				var sb = new StringBuilder();
				// A blank PropertyName gives the short form; otherwise the property is named
				// before the SettingType text.
				if (string.IsNullOrWhiteSpace(PropertyName))
				{
					sb.AppendFormat("Setting or getting the {0} failed.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
				}
				else
				{
					sb.AppendFormat("Setting or getting the {0} of the {1} failed.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
				}
				return sb.ToString();
			}
			catch (Exception ex)
			{
				return "Exception occurred during the generation of the OperationFailedError message:(" + ex.Message + ")";
			}
		}
	}
}

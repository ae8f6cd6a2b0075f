using System;
using Seldavik.Api.SensorDB.Entities;
using System.Text;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Utils;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Class for all warnings that occur when setting/getting values which are not just adapted to a different value.
    /// </summary>
    public class TedsNotSupportedWarning : Warning
    {
        /// <summary>
        /// Message of the warning.
        /// </summary>
        public override string Message { get { return GetMessage(); } }

        /// <summary>
        /// TedsNotSupportedWarning, e.g. when setting/getting a property that cannot be set, because Teds is not supported.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        public TedsNotSupportedWarning(Device device, SettingType settingType)
            : base(device, settingType)
        {
        }

        /// <summary>
        /// TedsNotSupportedWarning, e.g. when setting/getting a property that cannot be set, because Teds is not supported.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="connector">Connector, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        public TedsNotSupportedWarning(Device device, Connector connector, SettingType settingType)
            : base(device, connector, settingType)
        {
        }

        /// <summary>
        /// TedsNotSupportedWarning, e.g. when setting/getting a property that cannot be set, because Teds is not supported.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="channel">Channel, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        public TedsNotSupportedWarning(Device device, Channel channel, SettingType settingType)
            : base(device, channel, settingType)
        {
        }

        /// <summary>
        /// TedsNotSupportedWarning, e.g. when setting/getting a property that cannot be set, because Teds is not supported.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="signal">Signal, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        public TedsNotSupportedWarning(Device device, Signal signal, SettingType settingType)
            : base(device, signal, settingType)
        {
        }

        /// <summary>
        /// TedsNotSupportedWarning, e.g. when setting/getting a property that cannot be set, because Teds is not supported.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="sensor">Sensor, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        public TedsNotSupportedWarning(Device device, Sensor sensor, SettingType settingType)
            : base(device, sensor, settingType)
        {
        }
        /// <summary>
        /// None of the constructors here takes a property name, so PropertyName comes only from a
        /// base type or a later assignment; when it is blank, only the setting name is shown.
        /// </summary>
        private string GetMessage()
        {
            var sb = new StringBuilder();
            // Catching here keeps reading Message from throwing if the enum lookup or formatting
            // fails.
            try
            {
                // Whitespace-only counts as blank, so a name made of spaces never produces an
                // empty "of the" part.
                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    sb.AppendFormat("TEDS is not supported for the {0}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    sb.AppendFormat("TEDS is not supported for the {0} of the {1}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // The fallback text says "Warning message" and not this class name, so the
                // fallback does not show which warning type failed.
                return "Exception occurred during the generation of the Warning message:(" + ex.Message + ")";
            }
        }

    }
}

/*
 * Base problem type for failures: it adds an optional Exception to Problem and a generic message
 * naming the SettingType and, when given, the property. The constructors differ only in which part
 * of the device (none, connector, channel, signal or sensor) is forwarded to Problem. The derived
 * errors here override Message with their own text, so this message appears only for types that
 * keep it.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Utils;
using System;
using System.Text;

namespace Seldavik.Api.Common.Entities.Problems
{
    public class Error : Problem
    {
        public override string Message { get { return GetMessage(); } }

        /// <summary>
        /// Settable at any time; derived errors fill it from their constructors, and Error's own
        /// message does not read it.
        /// </summary>
        public Exception Exception { get; set; }

        public Error(Device device, SettingType settingType, string propertyName = null) : base(device, settingType, propertyName)
        {
        }
        public Error(Device device, Connector connector, SettingType settingType, string propertyName = null) : base(device, connector, settingType, propertyName)
        {
        }
        public Error(Device device, Channel channel, SettingType settingType, string propertyName = null) : base(device, channel, settingType, propertyName)
        {
        }
        public Error(Device device, Signal signal, SettingType settingType, string propertyName = null) : base(device, signal, settingType, propertyName)
        {
        }
        public Error(Device device, Sensor sensor, SettingType settingType, string propertyName = null) : base(device, sensor, settingType, propertyName)
        {
        }

        private string GetMessage()
        {
            try
            {
                var sb = new StringBuilder();
                // A blank PropertyName (null, empty or whitespace) drops the property from the
                // sentence.
                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    sb.AppendFormat("Unspecific error occurred during setting or getting the {0}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    sb.AppendFormat("Unspecific error occurred during setting or getting {0} of the {1}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Formatting failures become this text instead of propagating out of Message.
                return "Exception occurred during the generation of the Error message:(" + ex.Message + ")";
            }
        }
    }
}

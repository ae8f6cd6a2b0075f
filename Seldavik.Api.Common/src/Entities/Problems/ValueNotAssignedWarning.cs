/*
 * Warning that a value of a device, or of one of its connectors, channels, signals or sensors, was
 * not applied. Message is rebuilt on each read from the inherited PropertyName and DemandedValue
 * and from the SettingType text given by EnumConverter.
 */
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Utils;
using Seldavik.Api.Utils.Attributes;
using System;
using System.ComponentModel;

namespace Seldavik.Api.Common.Entities.Problems
{
    public class ValueNotAssignedWarning : Warning
    {
        public override string Message
        {
            get { return GetMessage(); }
        }

        public ValueNotAssignedWarning(Device device, SettingType settingType) : base(device, settingType)
        {
        }
        /// <summary>
        /// The part constructors pass a null property name explicitly, so after construction the
        /// message takes one of the two forms without a property.
        /// </summary>
        public ValueNotAssignedWarning(Device device, Connector connector, SettingType settingType) : base(device, connector, settingType, null)
        {
        }
        public ValueNotAssignedWarning(Device device, Channel channel, SettingType settingType) : base(device, channel, settingType, null)
        {
        }
        public ValueNotAssignedWarning(Device device, Signal signal, SettingType settingType) : base(device, signal, settingType, null)
        {
        }
        public ValueNotAssignedWarning(Device device, Sensor sensor, SettingType settingType) : base(device, sensor, settingType, null)
        {
        }

        private string GetMessage()
        {
            try
            {
                // Four forms, chosen by which of DemandedValue and PropertyName are non-blank;
                // blank means null, empty or whitespace.
                if (!string.IsNullOrWhiteSpace(DemandedValue) && !string.IsNullOrWhiteSpace(PropertyName))
                {
                    // Example: PropertyName "Range" and DemandedValue "10" give: Range of
                    // <SettingType text> has not been set to "10"!
                    return string.Format("{0} of {1} has not been set to \"{2}\"!", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType), DemandedValue);
                }
                else if (!string.IsNullOrWhiteSpace(PropertyName))
                {
                    return string.Format("{0} of {1} has not been assigned!", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else if (!string.IsNullOrWhiteSpace(DemandedValue))
                {
                    return string.Format("{0} has not been set to \"{1}\"!", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType), DemandedValue);
                }
                else
                {
                    return string.Format("{0} has not been assigned!", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
            }
            catch (Exception ex)
            {
                // A formatting failure yields this text instead of an exception from Message.
                return "Exception occurred during the generation of the Warning message:(" + ex.Message + ")";
            }
        }
    }
}

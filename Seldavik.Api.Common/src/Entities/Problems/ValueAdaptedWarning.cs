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
    /// Class for all errors that occur when setting/getting values which are automatically changed by SELDAVIK software to a different value. 
    /// </summary>
    public class ValueAdaptedWarning : Warning
    {
        /// <summary>
        /// Value that has actually been set/given.
        /// </summary>
        public string RealizedValue { get; set; }

        /// <summary>
        /// Message of the warning.
        /// </summary>
        public override string Message { get { return GetMessage(); } }

        /// <summary>
        /// ValueAdaptedWarning, e.g. when setting/getting a property that cannot be mapped, e.g Enum values 
        /// are different on different devices.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="realizedValue">Value that has actually been set/given.</param>
        public ValueAdaptedWarning(Device device, SettingType settingType, string propertyName, string demandedValue, string realizedValue)
            : base(device, settingType, propertyName)
        {
            // DemandedValue is not declared in this class, so it is held by a base type; it is set
            // here after the base constructor has run.
            DemandedValue = demandedValue;
            // RealizedValue is stored unchecked; a null or empty value still produces a message,
            // just with empty quotes.
            RealizedValue = realizedValue;
        }

        /// <summary>
        /// ValueAdaptedWarning, e.g. when setting/getting a property that cannot be mapped, e.g Enum values 
        /// are different on different devices.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="connector">Connector, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="realizedValue">Value that has actually been set/given.</param>
        public ValueAdaptedWarning(Device device, Connector connector, SettingType settingType, string propertyName, string demandedValue, string realizedValue)
            : base(device, connector, settingType, propertyName)
        {
            DemandedValue = demandedValue;
            RealizedValue = realizedValue;
        }

        /// <summary>
        /// ValueAdaptedWarning, e.g. when setting/getting a property that cannot be mapped, e.g Enum values 
        /// are different on different devices.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="channel">Channel, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="realizedValue">Value that has actually been set/given.</param>
        public ValueAdaptedWarning(Device device, Channel channel, SettingType settingType, string propertyName, string demandedValue, string realizedValue)
            : base(device, channel, settingType, propertyName)
        {
            DemandedValue = demandedValue;
            RealizedValue = realizedValue;
        }

        /// <summary>
        /// ValueAdaptedWarning, e.g. when setting/getting a property that cannot be mapped, e.g Enum values 
        /// are different on different devices.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="signal">Signal, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="realizedValue">Value that has actually been set/given.</param>
        public ValueAdaptedWarning(Device device, Signal signal, SettingType settingType, string propertyName, string demandedValue, string realizedValue)
            : base(device, signal, settingType, propertyName)
        {
            DemandedValue = demandedValue;
            RealizedValue = realizedValue;
        }

        /// <summary>
        /// ValueAdaptedWarning, e.g. when setting/getting a property that cannot be mapped, e.g Enum values 
        /// are different on different devices.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="sensor">Sensor, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="realizedValue">Value that has actually been set/given.</param>
        public ValueAdaptedWarning(Device device, Sensor sensor, SettingType settingType, string propertyName, string demandedValue, string realizedValue)
            : base(device, sensor, settingType, propertyName)
        {
            DemandedValue = demandedValue;
            RealizedValue = realizedValue;
        }

        /// <summary>
        /// Message is a computed property, so this text is rebuilt on every read and always
        /// reflects the current PropertyName, DemandedValue and RealizedValue rather than the
        /// values at construction time.
        /// </summary>
        private string GetMessage()
        {
            var sb = new StringBuilder();
            // Any exception while formatting, for example from the enum lookup, is caught so that
            // reading Message never throws; the returned text then describes the formatting
            // failure instead of the warning.
            try
            {
                // PropertyName, DemandedValue and RealizedValue are inserted as they stand, so a
                // null shows as an empty string inside the quotes; the SettingType is shown
                // through its additional value rather than its enum name.
                sb.AppendFormat("The {0} of the {1} has " +
                                "been changed from the demanded value \"{2}\" to the possible value \"{3}\".",
                                PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType), DemandedValue, RealizedValue);
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return "Exception occurred during the generation of the ValueAdaptedWarning message:(" + ex.Message + ")";
            }
        }
    }
}

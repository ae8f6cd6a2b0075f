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
    /// Class for all errors that occur when setting/getting values which are not just adapted to a different value.
    /// </summary>
    public class ValueNotSetError : Error
    {
        /// <summary>
        /// Message of the warning.
        /// </summary>
        public override string Message { get { return GetMessage(); } }

        /// <summary>
        /// ValueNotSetError, e.g. when setting/getting a property that cannot be set.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        public ValueNotSetError(Device device, SettingType settingType, string propertyName, string demandedValue)
            : base(device, settingType, propertyName)
        {
            // Unlike ValueAdaptedWarning, only the demanded value is stored; there is no realized
            // value for a setting that did not take effect.
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// ValueNotSetError, e.g. when setting/getting a property that cannot be set.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="connector">Connector, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        public ValueNotSetError(Device device, Connector connector, SettingType settingType, string propertyName, string demandedValue)
            : base(device, connector, settingType, propertyName)
        {
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// ValueNotSetError, e.g. when setting/getting a property that cannot be set.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="channel">Channel, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        public ValueNotSetError(Device device, Channel channel, SettingType settingType, string propertyName, string demandedValue)
            : base(device, channel, settingType, propertyName)
        {
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// ValueNotSetError, e.g. when setting/getting a property that cannot be set.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="signal">Signal, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        public ValueNotSetError(Device device, Signal signal, SettingType settingType, string propertyName, string demandedValue)
            : base(device, signal, settingType, propertyName)
        {
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// ValueNotSetError, e.g. when setting/getting a property that cannot be set.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="sensor">Sensor, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        public ValueNotSetError(Device device, Sensor sensor, SettingType settingType, string propertyName, string demandedValue = null)
            : base(device, sensor, settingType, propertyName)
        {
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// One of three texts is chosen by which fields are blank, so the message never shows an
        /// empty "of the" or "to" part.
        /// </summary>
        private string GetMessage()
        {
            var sb = new StringBuilder();
            // Formatting errors are caught so that reading Message never throws; the fallback text
            // names this class and the exception message.
            try
            {
                // Whitespace-only values count as missing here, the same as null or empty.
                if (string.IsNullOrWhiteSpace(PropertyName) && string.IsNullOrWhiteSpace(DemandedValue))
                {
                    // Only the setting name is shown when both the property name and the demanded
                    // value are missing.
                    sb.AppendFormat("The {0} could not be set.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else if (string.IsNullOrWhiteSpace(DemandedValue))
                {
                  sb.AppendFormat("The {0} of the {1} could not be set.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                  sb.AppendFormat("The {0} of the {1} could not be set to {2}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType), DemandedValue);
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return "Exception occurred during the generation of the ValueNotSetError message:(" + ex.Message + ")";
            }
        }

    }
}

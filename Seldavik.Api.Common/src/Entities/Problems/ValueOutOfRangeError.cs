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
    public class ValueOutOfRangeError : Error
    {
        /// <summary>
        /// Maximum value possible.
        /// </summary>
        public string MaxPossibleValue { get; set; }

        /// <summary>
        /// Minimum value possible.
        /// </summary>
        public string MinPossibleValue { get; set; }
        
        /// <summary>
        /// Message of the warning.
        /// </summary>
        public override string Message { get { return GetMessage(); } }

        /// <summary>
        /// ValueOutOfRangeError, e.g. when setting/getting a property that cannot be set, because it is out of range.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="minPossibleValue">Smallest value that can be set.</param>
        /// <param name="maxPossibleValue">Greatest value that can be set.</param>
        public ValueOutOfRangeError(Device device, SettingType settingType, string propertyName, string demandedValue, string minPossibleValue = null, string maxPossibleValue = null)
            : base(device, settingType, propertyName)
        {
            // Both bounds default to null, which the message treats as "not known" and leaves out.
            DemandedValue = demandedValue;
            MinPossibleValue = minPossibleValue;
            MaxPossibleValue = maxPossibleValue;
        }

        /// <summary>
        /// ValueOutOfRangeError, e.g. when setting/getting a property that cannot be set, because it is out of range.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="connector">Connector, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="minPossibleValue">Smallest value that can be set.</param>
        /// <param name="maxPossibleValue">Greatest value that can be set.</param>
        public ValueOutOfRangeError(Device device, Connector connector, SettingType settingType, string propertyName, string demandedValue, string minPossibleValue = null, string maxPossibleValue = null)
            : base(device, connector, settingType, propertyName)
        {
            DemandedValue = demandedValue;
            MinPossibleValue = minPossibleValue;
            MaxPossibleValue = maxPossibleValue;
        }

        /// <summary>
        /// ValueOutOfRangeError, e.g. when setting/getting a property that cannot be set, because it is out of range.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="channel">Channel, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="minPossibleValue">Smallest value that can be set.</param>
        /// <param name="maxPossibleValue">Greatest value that can be set.</param>
        public ValueOutOfRangeError(Device device, Channel channel, SettingType settingType, string propertyName, string demandedValue, string minPossibleValue = null, string maxPossibleValue = null)
            : base(device, channel, settingType, propertyName)
        {
            DemandedValue = demandedValue;
            MinPossibleValue = minPossibleValue;
            MaxPossibleValue = maxPossibleValue;
        }

        /// <summary>
        /// ValueOutOfRangeError, e.g. when setting/getting a property that cannot be set, because it is out of range.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="signal">Signal, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="minPossibleValue">Smallest value that can be set.</param>
        /// <param name="maxPossibleValue">Greatest value that can be set.</param>
        public ValueOutOfRangeError(Device device, Signal signal, SettingType settingType, string propertyName, string demandedValue, string minPossibleValue = null, string maxPossibleValue = null)
            : base(device, signal, settingType, propertyName)
        {
            DemandedValue = demandedValue;
            MinPossibleValue = minPossibleValue;
            MaxPossibleValue = maxPossibleValue;
        }

        /// <summary>
        /// ValueOutOfRangeError, e.g. when setting/getting a property that cannot be set, because it is out of range.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="sensor">Sensor, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        /// <param name="demandedValue">Value that has been demanded to be set.</param>
        /// <param name="minPossibleValue">Smallest value that can be set.</param>
        /// <param name="maxPossibleValue">Greatest value that can be set.</param>
        public ValueOutOfRangeError(Device device, Sensor sensor, SettingType settingType, string propertyName, string demandedValue, string minPossibleValue = null, string maxPossibleValue = null)
            : base(device, sensor, settingType, propertyName)
        {
            DemandedValue = demandedValue;
            MinPossibleValue = minPossibleValue;
            MaxPossibleValue = maxPossibleValue;
        }

        /// <summary>
        /// The range part is optional: with neither bound given the text ends right after "out of
        /// range", and each bound that is given appears on its own.
        /// </summary>
        private string GetMessage()
        {
            var sb = new StringBuilder();
            // Any exception while formatting is caught so that reading Message never throws.
            try
            {
                // DemandedValue is printed without a blank check, so a null demanded value leaves
                // a double space after "The value".
                sb.AppendFormat("The value {0} for the {1} of the {2} is out of range",
                    DemandedValue,
                    PropertyName,
                    EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                // This test is repeated at the closing parenthesis, so the brackets are always
                // either both present or both absent.
                if (!string.IsNullOrWhiteSpace(MinPossibleValue) || !string.IsNullOrWhiteSpace(MaxPossibleValue))
                {
                    sb.Append(" (");
                }
                if (!string.IsNullOrWhiteSpace(MinPossibleValue))
                {
                    // With both bounds the spacing doubles, for example "(min.=0   max.=10 )": two
                    // spaces come from the trailing space here and the leading space on the max
                    // part.
                    sb.AppendFormat("min.={0} ", MinPossibleValue);
                }
                if (!string.IsNullOrWhiteSpace(MaxPossibleValue))
                {
                    // With only a maximum the text reads like "( max.=10 )", because of the
                    // leading space here.
                    sb.AppendFormat(" max.={0} ", MaxPossibleValue);
                }
                if (!string.IsNullOrWhiteSpace(MinPossibleValue) || !string.IsNullOrWhiteSpace(MaxPossibleValue))
                {
                    sb.Append(")");
                }
                // The closing period is always appended, after the optional range part.
                sb.Append(".");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return "Exception occurred during the generation of the ValueOutOfRangeError message:(" + ex.Message + ")";
            }
        }

    }
}

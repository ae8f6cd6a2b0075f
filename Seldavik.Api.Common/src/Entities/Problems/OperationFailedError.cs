using System;
using System.Text;
using Seldavik.Api.Utils;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Class for the creation of an operation failed error.
    /// </summary>
    public class OperationFailedError : Error
    {
        /// <summary>
        /// Gets the full error message.
        /// </summary>
        public override string Message
        {
            get
            {
                return GetMessage();
            }
        }

        #region Constructors

        /// <summary>
        /// Constructor for a device.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        /// <param name="propertyName">Name of the property on which the failure occurred.</param>
        public OperationFailedError(Device device, SettingType settingType, string propertyName = null)
            : base(device, settingType, propertyName)
        {
        }

        /// <summary>
        /// Constructor for a connector.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="connector">Connector on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        /// <param name="propertyName">Name of the property on which the failure occurred.</param>
        public OperationFailedError(Device device, Connector connector, SettingType settingType, string propertyName = null)
            : base(device, connector, settingType, propertyName)
        {
        }

        /// <summary>
        /// Constructor for a channel.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="channel">Channel on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        /// <param name="propertyName">Name of the property on which the failure occurred.</param>
        public OperationFailedError(Device device, Channel channel, SettingType settingType, string propertyName = null)
            : base(device, channel, settingType, propertyName)
        {
        }

        /// <summary>
        /// Constructor for a signal.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="signal">Signal on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        /// <param name="propertyName">Name of the property on which the failure occurred.</param>
        public OperationFailedError(Device device, Signal signal, SettingType settingType, string propertyName = null)
            : base(device, signal, settingType, propertyName)
        {
        }

        /// <summary>
        /// Constructor for a sensors.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="sensor">Sensor on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        /// <param name="propertyName">Name of the property on which the failure occurred.</param>
        public OperationFailedError(Device device, Sensor sensor, SettingType settingType, string propertyName = null)
            : base(device, sensor, settingType, propertyName)
        {
        }

        #endregion

        #region Class methods
        /// <summary>
        /// Builds the message each time Message is read, so it reflects later changes to
        /// PropertyName or SettingType. Any exception while formatting is turned into a message
        /// text instead of escaping from the property getter.
        /// </summary>
        private string GetMessage()
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();

                // A null, empty or whitespace-only PropertyName gives the shorter sentence without
                // a property. For example, PropertyName "Gain" with a setting text of "channel"
                // gives "Setting or getting the Gain of the channel failed."
                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    // The enum value is cast to int and looked up through EnumConverter, so the
                    // readable text comes from the value's additional value rather than from its
                    // identifier.
                    stringBuilder.AppendFormat("Setting or getting the {0} failed.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    stringBuilder.AppendFormat("Setting or getting the {0} of the {1} failed.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }

                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                // Falls back to a fixed prefix plus the exception text, so readers of Message
                // still get a non-null string.
                return "Exception occurred during the generation of the OperationFailedError message:(" + ex.Message + ")";
            }
        }
        #endregion
    }
}

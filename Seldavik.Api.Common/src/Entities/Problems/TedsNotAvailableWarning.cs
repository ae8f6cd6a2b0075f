using System;
using System.Text;
using Seldavik.Api.Utils;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Warning, if teds is not available.
    /// </summary>
    public class TedsNotAvailableWarning : Warning
    {
        #region Properties

        /// <summary>
        /// Gets the full error message.
        /// </summary>
        public override string Message
        {
            // Computed on each read, so changes made to PropertyName or SettingType after
            // construction show up in the message.
            get
            {
                return GetMessage();
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for a device.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        public TedsNotAvailableWarning(Device device, SettingType settingType)
            : base(device, settingType, null)
        {
        }

        /// <summary>
        /// Constructor for a connector.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="connector">Connector on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        public TedsNotAvailableWarning(Device device, Connector connector, SettingType settingType)
            : base(device, connector, settingType, null)
        {
        }

        /// <summary>
        /// Constructor for a channel.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="channel">Channel on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        public TedsNotAvailableWarning(Device device, Channel channel, SettingType settingType)
            : base(device, channel, settingType, null)
        {
        }

        /// <summary>
        /// Constructor for a signal.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="signal">Signal on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        public TedsNotAvailableWarning(Device device, Signal signal, SettingType settingType)
            : base(device, signal, settingType, null)
        {
        }

        /// <summary>
        /// Constructor for a sensors.
        /// </summary>
        /// <param name="device">Device on which the failure occurred.</param>
        /// <param name="sensor">Sensor on which the failure occurred.</param>
        /// <param name="settingType">Type of setting.</param>
        public TedsNotAvailableWarning(Device device, Sensor sensor, SettingType settingType)
            : base(device, sensor, settingType, null)
        {
        }

        #endregion

        #region Class methods
        
        /// <summary>
        /// Uses the same two-sentence pattern as the error message. A null, empty or whitespace
        /// PropertyName gives the shorter form, for example "TEDS is not available for the
        /// channel." when the setting's additional value is "channel".
        /// </summary>
        private string GetMessage()
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();

                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    // The setting text comes from the enum's additional value, looked up through
                    // its int value, not from the enum's identifier.
                    stringBuilder.AppendFormat("TEDS is not available for the {0}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    // With PropertyName "Sensor" and setting text "channel", this gives "TEDS is
                    // not available for the Sensor of the channel."
                    stringBuilder.AppendFormat("TEDS is not available for the {0} of the {1}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }

                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                // Any formatting exception becomes part of the returned text, so reading Message
                // does not throw.
                return "Exception occurred during the generation of the Warning message:(" + ex.Message + ")";
            }
        }
        #endregion
    }
}

using System;
using Seldavik.Api.SensorDB.Entities;
using System.Text;
using Seldavik.Api.Utils;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Class for all warnings occurring.
    /// </summary>
    public class Warning : Problem 
    {
        /// <summary>
        /// Message of the warning.
        /// </summary>
        public override string Message { get { return GetMessage(); } }

        /// <summary>
        /// Unspecific warning from Seldavik.Api.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        public Warning(Device device, SettingType settingType, string propertyName = null)
            : base(device, settingType, propertyName) 
        { 
        }

        /// <summary>
        /// Unspecific warning from Seldavik.Api.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="connector">Connector, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        public Warning(Device device, Connector connector, SettingType settingType, string propertyName = null)
            : base(device, connector, settingType, propertyName) 
        { 
        }

        /// <summary>
        /// Unspecific warning from Seldavik.Api.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="channel">Channel, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        public Warning(Device device, Channel channel, SettingType settingType, string propertyName = null)
            : base(device, channel, settingType, propertyName) 
        { 
        }

        /// <summary>
        /// Unspecific warning from Seldavik.Api.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="signal">Signal, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        public Warning(Device device, Signal signal, SettingType settingType, string propertyName = null)
            : base(device, signal, settingType, propertyName) 
        { 
        }

        /// <summary>
        /// Unspecific warning from Seldavik.Api.
        /// </summary>
        /// <param name="device">Device, which has thrown the warning.</param>
        /// <param name="sensor">Sensor, which has thrown the warning.</param>
        /// <param name="settingType">SettingType, which has thrown the warning.</param>
        /// <param name="propertyName">PropertyName, which has thrown the warning.</param>
        public Warning(Device device, Sensor sensor, SettingType settingType, string propertyName = null)
            : base(device, sensor, settingType, propertyName) 
        { 
        }


        /// <summary>
        /// This is private, so derived classes do not reuse it; each one overrides Message with its
        /// own text, and this one is used only for a plain Warning.
        /// </summary>
        private string GetMessage()
        {
            var sb = new StringBuilder();
            // Any exception while formatting is caught and returned as text, so reading Message
            // never throws.
            try
            {
                // PropertyName defaults to null in every constructor, so the shorter text is the
                // usual one when no name is passed.
                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    sb.AppendFormat("Unspecific warning occurred during setting or getting the {0}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    // The property name comes first and the setting second, as in "the Range of
                    // the Amplifier setting".
                    sb.AppendFormat("Unspecific warning occurred during setting or getting the {0} of the {1}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return "Exception occurred during the generation of the Warning message:(" + ex.Message + ")";
            }
        }
    }
}

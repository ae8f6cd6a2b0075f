using System;
using System.Text;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Utils;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Warning indicating that during the activation of a TEDS a specific warning occurred.
    /// </summary>
    public class TedsActivationWarning : Warning
    {
        /// <summary>
        /// Gets the string that describes the warning.
        /// </summary>
        public override string Message
        {
            // The text is rebuilt on every read, so a PropertyName or SettingType set after
            // construction shows up in the message.
            get
            {
                // GetMessage catches its own exceptions, so reading Message returns a fallback
                // text instead of throwing.
                return GetMessage();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsActivationWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsActivationWarning(Device device, SettingType settingType)
            : base(device, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsActivationWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="connector">Connector that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsActivationWarning(Device device, Connector connector, SettingType settingType)
            : base(device, connector, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsActivationWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="channel">Channel that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsActivationWarning(Device device, Channel channel, SettingType settingType)
            : base(device, channel, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsActivationWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="signal">Signal that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsActivationWarning(Device device, Signal signal, SettingType settingType)
            : base(device, signal, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsActivationWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="sensor">Sensor that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsActivationWarning(Device device, Seldavik.Api.SensorDB.Entities.Sensor sensor, SettingType settingType)
            : base(device, sensor, settingType)
        {

        }

        /// <summary>
        /// Get the message.
        /// </summary>
        /// <returns>Current message of this warning.</returns>
        private string GetMessage()
        {
            // The catch keeps a failed lookup or format from escaping the Message getter; the
            // fallback text carries the exception message instead.
            try
            {
                // string to build up
                StringBuilder sb = new StringBuilder();

                // Null, empty or whitespace-only property names all take the shorter form, so no
                // blank name appears in the text.
                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    // The setting type is shown by its additional value from EnumConverter, not by
                    // the enum member name; the int cast is needed because the converter takes the
                    // numeric value.
                    sb.AppendFormat("TEDS activation failed for the {0}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    // write property name
                    sb.AppendFormat("TEDS activation failed for the {0} of the {1}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }

                // When PropertyName is set, the text reads "TEDS activation failed for the
                // {PropertyName} of the {setting}.", naming the property before the setting.
                return sb.ToString();
            }
            catch (Exception exception)
            {
                // This text only appears when building the normal message threw, so it holds the
                // exception message rather than the setting.
                return "Exception occurred during the generation of the Warning message:(" + exception.Message + ")";
            }
        }
    }
}

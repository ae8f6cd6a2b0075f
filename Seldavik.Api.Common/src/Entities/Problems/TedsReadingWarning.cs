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
    /// Warning indicating that during the reading of a TEDS a specific warning
    /// occurred.
    /// </summary>
    public class TedsReadingWarning : Warning
    {
        /// <summary>
        /// Gets the string that describes the warning.
        /// </summary>
        public override string Message
        {
            // Recomputed on each access; GetMessage catches its own exceptions, so this getter
            // returns text even when formatting fails.
            get
            {
                return GetMessage();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsReadingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsReadingWarning(Device device, SettingType settingType)
            : base(device, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsReadingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="connector">Connector that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsReadingWarning(Device device, Connector connector, SettingType settingType)
            : base(device, connector, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsReadingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="channel">Channel that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsReadingWarning(Device device, Channel channel, SettingType settingType)
            : base(device, channel, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsReadingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="signal">Signal that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsReadingWarning(Device device, Signal signal, SettingType settingType)
            : base(device, signal, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsReadingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="sensor">Sensor that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsReadingWarning(Device device, Seldavik.Api.SensorDB.Entities.Sensor sensor, SettingType settingType)
            : base(device, sensor, settingType)
        {

        }

        /// <summary>
        /// Get the message.
        /// </summary>
        /// <returns>Current message of this warning.</returns>
        private string GetMessage()
        {
            // Failures in the enum lookup or formatting become the fallback text instead of
            // propagating out of Message.
            try
            {
                // string to build up
                StringBuilder sb = new StringBuilder();

                // Whitespace-only names count as missing, same as null or empty.
                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    // The setting is named by the additional value EnumConverter returns for its
                    // numeric value.
                    sb.AppendFormat("Reading of TEDS caused a warning for the {0}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    // write property name
                    sb.AppendFormat("Reading of TEDS caused a warning for the {0} of the {1}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }

                // With a property name the text reads "Reading of TEDS caused a warning for the
                // {PropertyName} of the {setting}.".
                return sb.ToString();
            }
            catch (Exception exception)
            {
                // The fallback carries only the exception message, not the setting or property.
                return "Exception occurred during the generation of the Warning message:(" + exception.Message + ")";
            }
        }
    }
}

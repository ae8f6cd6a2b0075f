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
    /// Warning indicating that during the writing of a TEDS a specific warning
    /// occurred.
    /// </summary>
    public class TedsWritingWarning : Warning
    {
        /// <summary>
        /// Gets the string that describes the warning.
        /// </summary>
        public override string Message
        {
            // Built on each read, so later changes to PropertyName or SettingType are reflected;
            // GetMessage catches its own exceptions.
            get
            {
                return GetMessage();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsWritingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsWritingWarning(Device device, SettingType settingType)
            : base(device, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsWritingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="connector">Connector that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsWritingWarning(Device device, Connector connector, SettingType settingType)
            : base(device, connector, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsWritingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="channel">Channel that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsWritingWarning(Device device, Channel channel, SettingType settingType)
            : base(device, channel, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsWritingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="signal">Signal that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsWritingWarning(Device device, Signal signal, SettingType settingType)
            : base(device, signal, settingType)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TedsWritingWarning"/> class.
        /// </summary>
        /// <param name="device">Device that stores the TEDS.</param>
        /// <param name="sensor">Sensor that stores the TEDS.</param>
        /// <param name="settingType">The setting type.</param>
        public TedsWritingWarning(Device device, Seldavik.Api.SensorDB.Entities.Sensor sensor, SettingType settingType)
            : base(device, sensor, settingType)
        {

        }

        /// <summary>
        /// Get the message.
        /// </summary>
        /// <returns>Current message of this warning.</returns>
        private string GetMessage()
        {
            // Any exception from the enum lookup or formatting is turned into the fallback text,
            // so Message never throws from here.
            try
            {
                // string to build up
                StringBuilder sb = new StringBuilder();

                // A null, empty or whitespace-only name falls back to naming only the setting.
                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    // The int cast matches the converter, which maps a numeric value to the
                    // setting's additional value.
                    sb.AppendFormat("Writing of TEDS caused a warning for the {0}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    // write property name
                    sb.AppendFormat("Writing of TEDS caused a warning for the {0} of the {1}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }

                // With a property name the text reads "Writing of TEDS caused a warning for the
                // {PropertyName} of the {setting}.".
                return sb.ToString();
            }
            catch (Exception exception)
            {
                // Only the exception message is kept; the setting and property are not named in
                // this fallback.
                return "Exception occurred during the generation of the Warning message:(" + exception.Message + ")";
            }
        }
    }
}

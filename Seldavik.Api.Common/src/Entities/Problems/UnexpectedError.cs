using System;
using System.Text;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Utils;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Error indicating a currently unknown problem.
    /// </summary>
    public class UnexpectedError : Error
    {
        /// <summary>
        /// Gets the string that describes the error.
        /// </summary>
        public override string Message
        {
            // Rebuilt on each access from the stored Exception; GetMessage catches its own
            // exceptions, so reading Message returns text even when formatting fails.
            get
            {
                return GetMessage();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnexpectedError"/> class.
        /// </summary>
        /// <param name="device">Device where the problem occurred.</param>
        /// <param name="exception">The exception that was thrown.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="propertyName">Name of the Property.</param>
        public UnexpectedError(Device device, Exception exception, SettingType settingType, string propertyName = null)
            : base(device, settingType, propertyName)
        {
            // The exception is kept whole so its runtime type and message can both be shown. If it
            // is null, GetMessage throws inside its try and Message returns the fallback text.
            Exception = exception;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnexpectedError"/> class.
        /// </summary>
        /// <param name="device">Device where the problem occurred.</param>
        /// <param name="connector">Connector where the problem occurred.</param>
        /// <param name="exception">The exception that was thrown.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="propertyName">Name of the Property.</param>
        public UnexpectedError(Device device, Connector connector, Exception exception, SettingType settingType = SettingType.Connector, string propertyName = null)
            : base(device, connector, settingType, propertyName)
        {
            // Stored as given; the property name, when passed, is handed to the base class, and
            // GetMessage reads it from there.
            Exception = exception;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnexpectedError"/> class.
        /// </summary>
        /// <param name="device">Device where the problem occurred.</param>
        /// <param name="channel">Channel where the problem occurred.</param>
        /// <param name="exception">The exception that was thrown.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="propertyName">Name of the Property.</param>
        public UnexpectedError(Device device, Channel channel, Exception exception, SettingType settingType, string propertyName = null)
            : base(device, channel, settingType, propertyName)
        {
            // Stored as given; only the device part passed to the base differs between these
            // constructors.
            Exception = exception;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnexpectedError"/> class.
        /// </summary>
        /// <param name="device">Device where the problem occurred.</param>
        /// <param name="signal">Signal where the problem occurred.</param>
        /// <param name="exception">The exception that was thrown.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="propertyName">Name of the Property.</param>
        public UnexpectedError(Device device, Signal signal, Exception exception, SettingType settingType, string propertyName = null)
            : base(device, signal, settingType, propertyName)
        {
            // Stored as given, with no check for null.
            Exception = exception;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnexpectedError"/> class.
        /// </summary>
        /// <param name="device">Device where the problem occurred.</param>
        /// <param name="sensor">Sensor where the problem occurred.</param>
        /// <param name="exception">The exception that was thrown.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="propertyName">Name of the Property.</param>
        public UnexpectedError(Device device, Sensor sensor, Exception exception, SettingType settingType, string propertyName = null)
            : base(device, sensor, settingType, propertyName)
        {
            // Stored as given; the optional propertyName defaults to null, which selects the
            // shorter message.
            Exception = exception;
        }

        /// <summary>
        /// Get the message.
        /// </summary>
        /// <returns>Current message of this error.</returns>
        private string GetMessage()
        {
            // Exceptions inside the try, including a null Exception being dereferenced, become the
            // fallback text.
            try
            {
                // string to build up
                StringBuilder sb = new StringBuilder();

                // Null, empty or whitespace-only PropertyName gives the form without "of the", so
                // no blank name appears.
                if (string.IsNullOrWhiteSpace(PropertyName))
                {
                    // GetType().ToString() gives the full type name with namespace, and the
                    // exception's message is quoted so it stands apart from the surrounding text.
                    sb.AppendFormat("{0} Exception (\"{1}\") occurred during setting or getting the {2}.", Exception.GetType().ToString(), Exception.Message, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }
                else
                {
                    // The argument order gives type, message, property, then setting, as in "…
                    // occurred during setting or getting the {PropertyName} of the {setting}.".
                    sb.AppendFormat("{0} Exception (\"{1}\") occurred during setting or getting the {2} of the {3}.", Exception.GetType().ToString(), Exception.Message, PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
                }

                // Only the top exception is formatted; inner exceptions do not appear in the text.
                return sb.ToString();
            }
            catch (Exception exception)
            {
                // The local name hides the Exception property, so this fallback reports the
                // formatting failure, not the stored exception.
                return "Exception occurred during the generation of the UnexpectedError message:(" + exception.Message + ")";
            }
        }
    }
}

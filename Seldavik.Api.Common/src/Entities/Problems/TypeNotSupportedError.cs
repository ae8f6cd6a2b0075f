using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Utils;
using System;
using System.Text;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Error indicating that a type is not supported.
    /// </summary>
    public class TypeNotSupportedError : Error
    {
        /// <summary>
        /// Gets the string that describes the error.
        /// </summary>
        public override string Message
        {
            // Built on each read from SettingType and DemandedValue; GetMessage catches its own
            // exceptions, so the getter returns text even when formatting fails.
            get
            {
                return GetMessage();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeNotSupportedError"/> class.
        /// The specified type is not supported.
        /// </summary>
        /// <param name="device">Device where the setting was requested.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="demandedValue">The given value which is not allowed.</param>
        public TypeNotSupportedError(Device device, SettingType settingType, string demandedValue)
            : base(device, settingType)
        {
            // The rejected value is kept as a string so the message shows it verbatim; a null here
            // is formatted as empty text rather than throwing.
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeNotSupportedError"/> class.
        /// The specified type is not supported.
        /// </summary>
        /// <param name="device">Device where the setting was requested.</param>
        /// <param name="connector">Connector where the setting was requested.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="demandedValue">The given value which is not allowed.</param>
        public TypeNotSupportedError(Device device, Connector connector, SettingType settingType, string demandedValue)
            : base(device, connector, settingType)
        {
            // Each constructor stores the value the same way; only the device part passed to the
            // base differs.
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeNotSupportedError"/> class.
        /// The specified type is not supported.
        /// </summary>
        /// <param name="device">Device where the setting was requested.</param>
        /// <param name="channel">Channel where the setting was requested.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="demandedValue">The given value which is not allowed.</param>
        public TypeNotSupportedError(Device device, Channel channel, SettingType settingType, string demandedValue)
            : base(device, channel, settingType)
        {
            // Stored as given, with no check for null or empty.
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeNotSupportedError"/> class.
        /// The specified type is not supported.
        /// </summary>
        /// <param name="device">Device where the setting was requested.</param>
        /// <param name="signal">Signal where the setting was requested.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="demandedValue">The given value which is not allowed.</param>
        public TypeNotSupportedError(Device device, Signal signal, SettingType settingType, string demandedValue)
            : base(device, signal, settingType)
        {
            // Stored as given; the message inserts it after "the type".
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeNotSupportedError"/> class.
        /// The specified type is not supported.
        /// </summary>
        /// <param name="device">Device where the setting was requested.</param>
        /// <param name="sensor">Sensor where the setting was requested.</param>
        /// <param name="settingType">The setting type.</param>
        /// <param name="demandedValue">The given value which is not allowed.</param>
        public TypeNotSupportedError(Device device, Sensor sensor, SettingType settingType, string demandedValue)
            : base(device, sensor, settingType)
        {
            // Stored as given; the base class takes the sensor, so this part only sets
            // DemandedValue.
            DemandedValue = demandedValue;
        }

        /// <summary>
        /// Get the message.
        /// </summary>
        /// <returns>Current message of this error.</returns>
        private string GetMessage()
        {
            // Unlike the warnings, this message never uses PropertyName; only the setting and the
            // rejected value appear.
            try
            {
                // string to build up
                StringBuilder sb = new StringBuilder();

                // The setting goes first and the demanded value second, e.g. "The {setting} does
                // not support the type {value}.", where the setting is the additional value
                // EnumConverter returns for its number.
                sb.AppendFormat("The {0} does not support the type {1}.", EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType), DemandedValue);

                // The message is built in one call, so no partial text is ever returned.
                return sb.ToString();
            }
            catch (Exception exception)
            {
                // The fallback names this error class so the failing message source can be told
                // apart from the warnings' fallbacks.
                return "Exception occurred during the generation of the TypeNotSupportedError message:(" + exception.Message + ")";
            }
        }
    }
}

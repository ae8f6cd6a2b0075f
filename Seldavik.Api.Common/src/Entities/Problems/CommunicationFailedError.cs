/*
 * Builds the text for an Error raised when communication with a device failed, optionally carrying
 * the causing Exception. Each constructor forwards the device, an optional connector, channel,
 * signal or sensor, the SettingType and a property name to Error, then stores the exception.
 * Message is rebuilt from these on every read.
 */
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Utils;
using System;
using System.Text;

namespace Seldavik.Api.Common.Entities.Problems
{
	public class CommunicationFailedError : Error
	{
		public CommunicationFailedError(Device device, SettingType settingType, Exception exception, string propertyName = null) : base(device, settingType, propertyName)
		{
			Exception = exception;
		}
		/// <summary>
		/// Leaves Exception unset, so Message uses one of the two branches without an exception.
		/// </summary>
		public CommunicationFailedError(Device device, SettingType settingType, string propertyName = null) : base(device, settingType, propertyName)
		{
		}
		public CommunicationFailedError(Device device, Connector connector, SettingType settingType, Exception exception = null, string propertyName = null) : base(device, connector, settingType, propertyName)
		{
			Exception = exception;
		}
		public CommunicationFailedError(Device device, Channel channel, SettingType settingType, Exception exception = null, string propertyName = null) : base(device, channel, settingType, propertyName)
		{
			Exception = exception;
		}
		public CommunicationFailedError(Device device, Signal signal, SettingType settingType, Exception exception = null, string propertyName = null) : base(device, signal, settingType, propertyName)
		{
			Exception = exception;
		}

		public CommunicationFailedError(Device device, Sensor sensor, SettingType settingType, Exception exception = null, string propertyName = null) : base(device, sensor, settingType, propertyName)
		{
			Exception = exception;
		}

		public override string Message { get { return GetMessage(); } }

		private string GetMessage()
		{
			try
			{
				var sb = new StringBuilder();
				// Four cases, set by whether PropertyName is blank (null, empty or whitespace) and
				// whether Exception is null; the final else covers a named property without an
				// exception.
				if (string.IsNullOrWhiteSpace(PropertyName) && Exception == null)
				{
					sb.AppendFormat("Communication failed.");
				}
				else if (Exception != null && string.IsNullOrWhiteSpace(PropertyName))
				{
					sb.AppendFormat("Communication failed due to a {0} ({1})", Exception.GetType().ToString(), Exception.Message);
				}
				else if (Exception != null && !string.IsNullOrWhiteSpace(PropertyName))
				{
					// Example: PropertyName "Gain" with a TimeoutException whose message is "late"
					// gives "... the Gain of the <SettingType text> due to a
					// System.TimeoutException (late)", because GetType().ToString() yields the
					// full type name.
					sb.AppendFormat("Communication failed during setting or getting the {0} of the {1} due to a {2} ({3})", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType), Exception.GetType().ToString(), Exception.Message);
				}
				else
				{
					sb.AppendFormat("Communication failed during setting or getting the {0} of the {1}.", PropertyName, EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType));
				}
				return sb.ToString();
			}
			catch (Exception ex)
			{
				// A failure while formatting, for example inside EnumConverter, is turned into
				// this text instead of propagating out of Message.
				return "Exception occurred during the generation of the CommunicationFailedError message:(" + ex.Message + ")";
			}
		}
	}
}

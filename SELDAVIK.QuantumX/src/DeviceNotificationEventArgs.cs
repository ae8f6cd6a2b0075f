/*
 * Carries one device notification as immutable event data. The constructor sets the device id, the
 * connector, channel and signal address, the event and notification kinds, and an untyped value,
 * and the private setters keep handlers from changing any of them.
 */
using System;

namespace SELDAVIK.QuantumX
{
	public class DeviceNotificationEventArgs : EventArgs
	{
		public DeviceNotificationEventArgs(UInt64 uuid, Int32 connector, Int32 channel, Int32 signal, eDeviceNotificationEventTypes eventType, eDeviceNotificationTypes notificationType, Object value)
		{
			this.UUID = uuid;
			this.Connector = connector;
			this.Channel = channel;
			this.Signal = signal;
			this.EventType = eventType;
			this.NotificationType = notificationType;
			this.Value = value;
		}

		public UInt64 UUID { get; private set; }
		public Int32 Connector { get; private set; }
		public Int32 Channel { get; private set; }
		public Int32 Signal { get; private set; }
		public eDeviceNotificationEventTypes EventType { get; private set; }
		public eDeviceNotificationTypes NotificationType { get; private set; }
		public Object Value { get; private set; }

		public override string ToString()
		{
			// UUID prints as uppercase hex padded to at least six digits, so 0x1A2B appears as
			// 001A2B.
			return String.Format("Notification ({0:X6}.{1}.{2}.{3}): {4} {5} = '{6}'", UUID, Connector, Channel, Signal, EventType, NotificationType, Value);
		}
	}
}

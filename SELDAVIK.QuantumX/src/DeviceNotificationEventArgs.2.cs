namespace SELDAVIK.QuantumX
{
    using System;

    /// <summary>
    /// EventArg class passed by the NotifyEvent to the NotifyHandler
    /// </summary>
    public class DeviceNotificationEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uuid">Device uuid</param>
        /// <param name="connector">Connector of the device</param>
        /// <param name="channel">Channel of the device</param>
        /// <param name="signal">Signal of the device</param>
        /// <param name="eventType">Type of the event</param>
        /// <param name="notificationType">Type of the notification</param>
        /// <param name="value">Notified value</param>
        public DeviceNotificationEventArgs(
            UInt64 uuid,
            int connector,
            int channel,
            int signal,
            eDeviceNotificationEventTypes eventType,
            eDeviceNotificationTypes notificationType,
            object value)
        {
            // All properties are set once here and have private setters, so a handler sees the
            // same values that the sender passed in.
            UUID = uuid;
            Connector = connector;
            Channel = channel;
            Signal = signal;
            EventType = eventType;
            NotificationType = notificationType;
            // Value is typed object because its content depends on NotificationType; the handler
            // has to cast it to match.
            Value = value;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets the UUID of the device.
        /// </summary>
        /// <value>The UUID.</value>
        public UInt64 UUID { get; private set; }
        /// <summary>
        /// Gets the connector of the device.
        /// </summary>
        /// <value>The connector.</value>
        public int Connector { get; private set; }
        /// <summary>
        /// Gets the channel of the device.
        /// </summary>
        /// <value>The channel.</value>
        public int Channel { get; private set; }
        /// <summary>
        /// Gets the signal of the device.
        /// </summary>
        /// <value>The signal.</value>
        public int Signal { get; private set; }
        /// <summary>
        /// Gets the type of the event.
        /// </summary>
        /// <value>The type of the event.</value>
        public eDeviceNotificationEventTypes EventType { get; private set; }
        /// <summary>
        /// Gets the type of the notification.
        /// </summary>
        /// <value>The type of the notification.</value>
        public eDeviceNotificationTypes NotificationType { get; private set; }
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public object Value { get; private set; }
        #endregion
        #region Methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // UUID is printed as uppercase hex padded to at least six digits; longer values are
            // not cut, so a UUID of 0x1A2B3C4D prints as 1A2B3C4D and 0x2A prints as 00002A. Value
            // is quoted as is, so a null value shows as ''.
            return string.Format(
                "Notification ({0:X6}.{1}.{2}.{3}): {4} {5} = '{6}'",
                UUID,
                Connector,
                Channel,
                Signal,
                EventType,
                NotificationType,
                Value);
        }
        #endregion
    }
}

using System;
using System.Threading.Tasks;

namespace Seldavik.Api.Common.Messaging
{
    /// <summary>
    /// Hands the change events of the devices to whoever subscribed. Raising never waits for the
    /// subscribers: each Raise…Async call runs the handlers on the thread pool.
    /// </summary>
    public static class MessageBroker
    {
        #region Events

        /// <summary>
        /// A device was connected or reconnected.
        /// </summary>
        public static event EventHandler<DeviceEventArgs> DeviceConnected;

        /// <summary>
        /// A device was disconnected.
        /// </summary>
        public static event EventHandler<DeviceEventArgs> DeviceDisconnected;

        /// <summary>
        /// The name of a device changed.
        /// </summary>
        public static event EventHandler<DeviceNameEventArgs> DeviceNameChanged;

        /// <summary>
        /// Names of channels changed.
        /// </summary>
        public static event EventHandler<ChannelsEventArgs> ChannelNameChanged;

        /// <summary>
        /// Names of signals changed.
        /// </summary>
        public static event EventHandler<SignalsEventArgs> SignalNameChanged;

        /// <summary>
        /// An FBG channel was updated.
        /// </summary>
        public static event EventHandler<FbgChannelsUpdatedEventArgs> FbgChannelUpdated;

        /// <summary>
        /// Channels changed their connected or overflow state.
        /// </summary>
        public static event EventHandler<ChannelsStateChangedEventArgs> ChannelsStateChanged;

        /// <summary>
        /// Sensors of channels changed (e.g. after a TEDS activation).
        /// </summary>
        public static event EventHandler<SensorsEventArgs> SensorChanged;

        #endregion

        #region Raise

        public static Task RaiseDeviceConnectedAsync(object sender, DeviceEventArgs e)
        {
            return RaiseAsync(DeviceConnected, sender, e);
        }

        public static Task RaiseDeviceDisconnectedAsync(object sender, DeviceEventArgs e)
        {
            return RaiseAsync(DeviceDisconnected, sender, e);
        }

        public static Task RaiseDeviceNameChangedAsync(object sender, DeviceNameEventArgs e)
        {
            return RaiseAsync(DeviceNameChanged, sender, e);
        }

        public static Task RaiseChannelNameChangedAsync(object sender, ChannelsEventArgs e)
        {
            return RaiseAsync(ChannelNameChanged, sender, e);
        }

        public static Task RaiseSignalNameChangedAsync(object sender, SignalsEventArgs e)
        {
            return RaiseAsync(SignalNameChanged, sender, e);
        }

        public static Task RaiseFbgChannelUpdatedAsync(object sender, FbgChannelsUpdatedEventArgs e)
        {
            return RaiseAsync(FbgChannelUpdated, sender, e);
        }

        public static Task RaiseChannelsStateChangedAsync(object sender, ChannelsStateChangedEventArgs e)
        {
            return RaiseAsync(ChannelsStateChanged, sender, e);
        }

        public static Task RaiseSensorChangedAsync(object sender, SensorsEventArgs e)
        {
            return RaiseAsync(SensorChanged, sender, e);
        }

        /// <summary>
        /// The handler list is taken when raising, so a subscriber added later misses this event.
        /// </summary>
        private static Task RaiseAsync<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            if (handler == null)
            {
                return Task.FromResult(0);
            }

            return Task.Run(() => handler(sender, e));
        }

        #endregion
    }
}

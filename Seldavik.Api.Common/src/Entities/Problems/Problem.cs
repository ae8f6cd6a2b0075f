using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using System;
using System.Text;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Base class for problems (warnings and errors).
    /// </summary>
    public abstract class Problem
    {
        #region private static Fields

        /// <summary>
        /// Each level uses the same marker text, so the position string shows "NotSet" for any
        /// level that could not be resolved.
        /// </summary>
        private const string DEVICE_UNIQUEID_NOT_SET = "NotSet";
        private const string CONNECTOR_UNIQUEID_NOT_SET = "NotSet";
        private const string CHANNEL_UNIQUEID_NOT_SET = "NotSet";
        private const string SIGNAL_UNIQUEID_NOT_SET = "NotSet";
        private const string SENSOR_UNIQUEID_NOT_SET = "NotSet";
        #endregion

        #region private Fields

        /// <summary>
        /// The fields start at the marker, so a level that no constructor assigns still reads as
        /// "NotSet" rather than null.
        /// </summary>
        private string _deviceUniqueID = DEVICE_UNIQUEID_NOT_SET;
        private string _connectorUniqueID = CONNECTOR_UNIQUEID_NOT_SET;
        private string _channelUniqueID = CHANNEL_UNIQUEID_NOT_SET;
        private string _signalUniqueID = SIGNAL_UNIQUEID_NOT_SET;
        private string _sensorUniqueID = SENSOR_UNIQUEID_NOT_SET;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for a device.
        /// </summary>
        /// <param name="device">Device on which the problem occurred.</param>
        /// <param name="settingType">Type of setting on which the problem occurred.</param>
        /// <param name="propertyName">Name of the property on which the problem occurred.</param>
        public Problem(Device device, SettingType settingType, string propertyName)
        {
            // SettingType and PropertyName are assigned before the device is touched. If device is
            // null or GetUniqueID throws, the exception is swallowed and those two values are kept
            // while DeviceUniqueID stays "NotSet". Every other constructor chains to this one, so
            // this always runs first.
            try
            {
                SettingType = settingType;
                PropertyName = propertyName;
                DeviceUniqueID = device.GetUniqueID();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Constructor for a connector.
        /// </summary>
        /// <param name="device">Device on which the problem occurred.</param>
        /// <param name="connector">Connector on which the problem occurred.</param>
        /// <param name="settingType">Type of setting on which the problem occurred.</param>
        /// <param name="propertyName">Name of the property on which the problem occurred.</param>
        public Problem(Device device, Connector connector, SettingType settingType, string propertyName)
            : this(device, settingType, propertyName)
        {
            try
            {
                // A null connector, or a failing GetUniqueID, leaves ConnectorUniqueID at "NotSet"
                // without failing construction.
                ConnectorUniqueID = connector.GetUniqueID();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Constructor for a channel.
        /// </summary>
        /// <param name="device">Device on which the problem occurred.</param>
        /// <param name="channel">Channel on which the problem occurred.</param>
        /// <param name="settingType">Type of setting on which the problem occurred.</param>
        /// <param name="propertyName">Name of the property on which the problem occurred.</param>
        public Problem(Device device, Channel channel, SettingType settingType, string propertyName)
            : this(device, settingType, propertyName)
        {
            try
            {
                // The channel's connector is found by searching the device's connector tree rather
                // than asking the channel for it. If the channel is not found under this device,
                // both IDs stay "NotSet".
                foreach (Connector connector in device.Connectors)
                {
                    {
                        foreach (Channel item in connector.Channels)
                        {
                            // Matching uses Equals, so the channel type's equality decides which
                            // entry matches.
                            if (item.Equals(channel))
                            {
                                ConnectorUniqueID = connector.GetUniqueID();
                                ChannelUniqueID = item.GetUniqueID();
                                // Stops at the first match. If the same channel appears under
                                // several connectors, the first connector in enumeration order
                                // wins.
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Constructor for a signal.
        /// </summary>
        /// <param name="device">Device on which the problem occurred.</param>
        /// <param name="signal">Signal on which the problem occurred.</param>
        /// <param name="settingType">Type of setting on which the problem occurred.</param>
        /// <param name="propertyName">Name of the property on which the problem occurred.</param>
        public Problem(Device device, Signal signal, SettingType settingType, string propertyName)
            : this(device, settingType, propertyName)
        {
            try
            {
                // Searches connector, then channel, then signal, so that all three IDs on the path
                // to the signal are filled. A signal that is not under this device leaves all
                // three at "NotSet".
                foreach (Connector connector in device.Connectors)
                {
                    foreach (Channel channel in connector.Channels)
                    {
                        foreach (Signal item in channel.Signals)
                        {
                            if (item.Equals(signal))
                            {
                                ConnectorUniqueID = connector.GetUniqueID();
                                ChannelUniqueID = channel.GetUniqueID();
                                SignalUniqueID = item.GetUniqueID();
                                // Returns on the first match, so later duplicates are ignored.
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Constructor for a sensor.
        /// </summary>
        /// <param name="device">Device on which the problem occurred.</param>
        /// <param name="sensor">Sensor on which the problem occurred.</param>
        /// <param name="settingType">Type of setting on which the problem occurred.</param>
        /// <param name="propertyName">Name of the property on which the problem occurred.</param>
        public Problem(Device device, Sensor sensor, SettingType settingType, string propertyName)
            : this(device, settingType, propertyName)
        {
            try
            {
                // Only analog-in, CAN-in and FBG channels are inspected for a sensor. A sensor
                // attached to any other channel type leaves connector, channel and sensor at
                // "NotSet".
                foreach (Connector connector in device.Connectors)
                {
                    foreach (Channel channel in connector.Channels)
                    {
                        if (channel is AnalogInChannel)
                        {
                            // An exception raised anywhere in the search, for example while
                            // comparing a sensor, ends the whole search. IDs assigned before it
                            // are kept.
                            if ((channel as AnalogInChannel).Sensor.Equals(sensor))
                            {
                                ConnectorUniqueID = connector.GetUniqueID();
                                ChannelUniqueID = channel.GetUniqueID();
                                // The sensor is identified by its UniqueName, not by a GetUniqueID
                                // call as the other levels are.
                                SensorUniqueID = sensor.UniqueName;
                                return;
                            }
                        }
                        else if (channel is CanInChannel)
                        {
                            if ((channel as CanInChannel).Sensor.Equals(sensor))
                            {
                                ConnectorUniqueID = connector.GetUniqueID();
                                ChannelUniqueID = channel.GetUniqueID();
                                SensorUniqueID = sensor.UniqueName;
                                return;
                            }
                        }

                        // This is a separate if rather than part of the else-if chain. A channel
                        // that matched neither branch above is still tested here.
                        if (channel is FbgChannel)
                        {
                            if ((channel as FbgChannel).Sensor.Equals(sensor))
                            {
                                ConnectorUniqueID = connector.GetUniqueID();
                                ChannelUniqueID = channel.GetUniqueID();
                                SensorUniqueID = sensor.UniqueName;
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the problem specific message.
        /// </summary>
        public virtual string Message
        {
            // The base returns an empty message. Derived problems override this property to build
            // their own text.
            get { return ""; }       
        } 

        /// <summary>
        /// Unique ID of the device on which the problem occurred.
        /// </summary>
        public string DeviceUniqueID
        {
            get { return _deviceUniqueID; }
            private set
            {
                // Null or empty input is stored as "NotSet", so this property never returns null
                // or an empty string. The same rule applies to the other four ID setters.
                if (string.IsNullOrEmpty(value))
                {
                    _deviceUniqueID = DEVICE_UNIQUEID_NOT_SET;
                }
                else
                {
                    _deviceUniqueID = value;
                }
            }
        }

        /// <summary>
        /// Unique ID of the connector on which the problem occurred.
        /// </summary>
        public string ConnectorUniqueID
        {
            get { return _connectorUniqueID; }
            private set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _connectorUniqueID = CONNECTOR_UNIQUEID_NOT_SET;
                }
                else
                {
                    _connectorUniqueID = value;
                }
            }
        }

        /// <summary>
        /// Unique ID of the channel on which the problem occurred.
        /// </summary>
        public string ChannelUniqueID
        {
            get { return _channelUniqueID; }
            private set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _channelUniqueID = CHANNEL_UNIQUEID_NOT_SET;
                }
                else
                {
                    _channelUniqueID = value;
                }
            }

        }

        /// <summary>
        /// Unique ID of the signal on which the problem occurred.
        /// </summary>
        public string SignalUniqueID
        {
            get { return _signalUniqueID; }
            private set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _signalUniqueID = SIGNAL_UNIQUEID_NOT_SET;
                }
                else
                {
                    _signalUniqueID = value;
                }
            }
        }

        /// <summary>
        /// Unique ID of the sensor on which the problem occurred.
        /// </summary>
        public string SensorUniqueID
        {
            get { return _sensorUniqueID; }
            private set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _sensorUniqueID = SENSOR_UNIQUEID_NOT_SET;
                }
                else
                {
                    _sensorUniqueID = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of setting on which the error occurred.
        /// </summary>
        public SettingType SettingType { get; set; }

        /// <summary>
        /// Gets or sets the name of the property on which the error occurred.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets the position of the error.
        /// </summary>
        public string Position
        {
            get
            {
                // Computed on every read from the current ID values. Nothing is cached.
                return GetPosition();
            }
        }

        /// <summary>
        /// Gets or sets the original message provided by the Dsa server.
        /// </summary>
        public string OriginalMessage { get; set; }

        /// <summary>
        /// Gets or sets the original context provided by the Dsa server.
        /// </summary>
        public string OriginalContext { get; set; }

        /// <summary>
        /// Gets or sets the original error code provided by the Dsa server.
        /// </summary>
        public string OriginalErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the value that was intended to be set.
        /// </summary>
        public string DemandedValue { get; set; }

        #endregion

        #region Class methods

        /// <summary>
        /// Builds a slash-separated path, for example
        /// Device:"D1"/Connector:"C2"/Channel:"Ch3"/Signal:"S4". Levels are appended from the top
        /// down, and building stops at the first level whose ID is null or empty. The last level is
        /// the signal, or the sensor where the signal is not set.
        /// </summary>
        private string GetPosition()
        {

            try
            {
                StringBuilder stringBuilder = new StringBuilder();

                // check if a device is specified
                if (!string.IsNullOrEmpty(DeviceUniqueID))
                {
                    stringBuilder.AppendFormat("Device:\"{0}\"", DeviceUniqueID);
                }
                else
                {
                    return "";
                }

                // check if a connector is specified
                // the connector may be the CAN connector on the device
                if (!string.IsNullOrEmpty(ConnectorUniqueID))
                {
                    stringBuilder.AppendFormat("/Connector:\"{0}\"", ConnectorUniqueID);
                }
                else
                {
                    return stringBuilder.ToString();
                }

                // check if a channel is specified
                if (!string.IsNullOrEmpty(ChannelUniqueID))
                {
                    stringBuilder.AppendFormat("/Channel:\"{0}\"", ChannelUniqueID);
                }
                else
                {
                    return stringBuilder.ToString();
                }

                // check if a signal is specified
                if (!string.IsNullOrEmpty(SignalUniqueID) && (SignalUniqueID != SIGNAL_UNIQUEID_NOT_SET || SensorUniqueID == SENSOR_UNIQUEID_NOT_SET))
                {
                    stringBuilder.AppendFormat("/Signal:\"{0}\"", SignalUniqueID);
                }
                else if (!string.IsNullOrEmpty(SensorUniqueID))
                {
                    stringBuilder.AppendFormat("/Sensor:\"{0}\"", SensorUniqueID);
                }

                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                // Formatting errors are reported inside the position text instead of being thrown
                // out of the getter.
                return "Error during the generation of the position (" + ex.Message + ")";
            }
        }

        #endregion
    }
}

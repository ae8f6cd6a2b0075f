/*
 * Manages the connection lifecycle of a QuantumX device: connecting, reconnecting to the same
 * unit, briefly connecting to refresh its info, and disconnecting. Connect and Reconnect call
 * ConnectToDevice on _comManager, take the serial number from the device Uuid, fill the device
 * info and rename the log categories. Only after that do they mark the device connected and raise
 * the connected event. Most members lock SyncLock and gather failures into a Problem list instead
 * of throwing. The file also turns connection info into streaming form, finds channel and signal
 * name changes after a TEDS update, and passes single reads through with fallback results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Common.Messaging;
using Seldavik.Api.Common.Messaging.DataTransferObjects;
using Seldavik.Api.Logging;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Utils;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.Utils.Helpers;
using XmlViewType = Seldavik.Api.QuantumX.Enums.XmlViewType;

namespace Seldavik.Api.QuantumX
{
    public sealed partial class QuantumXDevice : StreamingDevice
    {
        /// <summary>
        /// Opens the link only when IsConnected is false; if it is already connected, nothing
        /// happens and the method returns true with an empty problem list. Failures are turned into
        /// problems and never thrown to the caller.
        /// </summary>
        protected override bool Connect(out List<Problem> problems)
        {
            // Set to true only once ConnectToDevice has returned, so the catch block tears down a
            // link only if this call opened it.
            bool madeConnection;
            bool commandPortOpened;
            lock (SyncLock)
            {
                problems = new List<Problem>();
                if (!IsConnected)
                {
                    madeConnection = false;
                    try
                    {
                        // The message is passed as a delegate, so the connection string is only
                        // built inside the logger call; without Ethernet info it reads "Connecting
                        // to ...".
                        Logger.Info(_logContextDevQuStatus, () =>
                        {
                            string connectionData = string.Empty;
                            var ethCi = ConnectionInfo as EthernetConnectionInfo;
                            if (ethCi != null)
                            {
                                connectionData = string.Format("{0}:{1}", ethCi.IpAddress, ethCi.Port);
                            }

                            return "Connecting to " + connectionData + "...";
                        });

                        Uuid = _comManager.ConnectToDevice(out commandPortOpened);
                        // Set right after the connect call, so that a failure in any later step
                        // (device info, scan, connectors) still reaches DisconnectFromDevice in
                        // the catch block.
                        madeConnection = true;

                        // The serial number is not read separately; it is derived from the Uuid
                        // that the device returned.
                        SerialNo = UuidConverter.ToString(Uuid);

                        // fill device info
                        _comManager.FillDeviceInfo();

                        if (LogManager.IsLoggingRunning)
                        {
                            // Dots in the name are replaced because the category path uses dots as
                            // separators. For example, the name "Rig.A" becomes "Rig_A", giving
                            // "Status.QuantumX.Rig_A_[serial]". Without a name, the unique ID is
                            // used in the same way.
                            var deviceNameInCategory = !String.IsNullOrWhiteSpace(Name) ? Name.Replace('.', '_') : GetUniqueID().Replace('.', '_');
                            var serialNoInCategory = UuidConverter.ToString(Uuid);

                            // status
                            _logContextDevQuStatus.Category = "Status.QuantumX." + deviceNameInCategory + "_[" + serialNoInCategory + "]";

                            _logContextMeasurementsSingle.Category = "Measurements.DeviceRead.QuantumX." + deviceNameInCategory + "_[" + serialNoInCategory + "]";
                        }

                        // ConnectionInfo is replaced by the scanned streaming info, and scan
                        // issues are added to problems. From here on the streaming and HTTP ports
                        // can be logged.
                        var streamingConnectionInfo = FillStreamingConnectionInfoByScan(problems);
                        ConnectionInfo = streamingConnectionInfo;
                        // Connectors are fetched freshly from the device view on every connect.
                        // Reconnect keeps the existing list instead.
                        Connectors = _comManager.GetConnectors(XmlViewType.DEVICE_VIEW);

                        Logger.Info(_logContextDevQuStatus, () =>
                        {
                            var info = new StringBuilder(" --- Quantum X module ----");
                            info.AppendLine().AppendLine(">>> Device infos");
                            info.AppendLine("Name: " + Name);
                            info.AppendLine("Model: " + Model);
                            info.AppendLine("Serialnumber: " + SerialNo);
                            info.AppendLine("FirmwareVersion: " + FirmwareVersion);
                            info.AppendLine("HardwareVersion: " + HardwareVersion);
                            info.AppendLine(string.Format("Supported Model: {0}", !IsUnsupportedModel));
                            info.AppendLine(string.Format("Synchronisation Mode: {0}", SyncMode));
                            info.AppendLine(string.Format("TimeSource: {0}", TimeSource));
                            info.AppendLine("FPGA version: " + FpgaVersion);

                            var ethCi = ConnectionInfo as EthernetConnectionInfo;
                            if (ethCi != null)
                            {
                                info.AppendLine("IP address: " + ethCi.IpAddress);
                                info.AppendLine(string.Format("Command port: {0}", ethCi.Port));
                                var streamCi = ConnectionInfo as StreamingConnectionInfo;
                                if (streamCi != null)
                                {
                                    info.AppendLine(string.Format("Streaming port: {0}", streamCi.StreamingPort));
                                    info.AppendLine(string.Format("HTTP port: {0}", streamCi.HttpPort));
                                }
                            }

                            info.AppendLine(string.Format("Connectors ({0})", Connectors.Count));
                            // Groups connectors by runtime type name, so three connectors of one
                            // type log as one line such as "TypeName (3)".
                            foreach (var typeInfo in Connectors.GroupBy(c => { return c.GetType().Name; }).Select(types =>
                            {
                                return new { ConnectorType = types.Key, Count = types.Count() };
                            }))
                            {
                                info.AppendLine(string.Format("{0} ({1})", typeInfo.ConnectorType, typeInfo.Count));
                            }

                            return info.ToString();
                        });
                        // The device is marked connected only after every earlier step succeeded,
                        // and before the connected event goes out, so listeners see IsConnected as
                        // true.
                        IsConnected = true;

                        MessageBroker.RaiseDeviceConnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Update));
                        if (Logger.IsInfoEnabled)
                        {
                            var ethCi = ConnectionInfo as EthernetConnectionInfo;
                            if (ethCi != null)
                            {
                                Logger.InfoFormat(_logContextDevQuStatus, "Connected to {0}:{1}.", ethCi.IpAddress, ethCi.Port);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Undoes a half-made connection so that the device is not left open while
                        // IsConnected is false.
                        if (madeConnection)
                        {
                            _comManager.DisconnectFromDevice();
                        }

                        IsConnected = false;

                        var ipAddressAndPort = "unknown IP address and port";
                        // Building the address text is guarded on its own, so an error here cannot
                        // hide the original exception being reported.
                        try
                        {
                            var tmpEthCi = ConnectionInfo as EthernetConnectionInfo;
                            if (tmpEthCi != null)
                            {
                                ipAddressAndPort = tmpEthCi.IpAddress + "," + tmpEthCi.Port.ToString();
                            }
                        }
                        catch (Exception)
                        {

                        }
                        var errMsg = "Connection to QuantumX device (" + ipAddressAndPort + ") failed.";

                        // A lost device becomes a CommunicationFailedError; any other exception is
                        // reported as an UnexpectedError. Both carry the same address message.
                        if (e is DeviceNotConnectedException)
                        {
                            problems.Add(new CommunicationFailedError(this, SettingType.Device, e) { OriginalMessage = errMsg });
                        }
                        else
                        {
                            problems.Add(new UnexpectedError(this, e, SettingType.Device) { OriginalMessage = errMsg });
                        }
                    }
                }

                if (problems.Count > 0 && LogManager.IsLoggingRunning)
                {
                    problems.Log(Logger, _logContextDevQuStatus, "Connecting to device caused problems.");
                }

                // Success is the negation of HasError over all collected problems, including any
                // that the streaming scan added.
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Unlike Connect, this always disconnects any live link first and then connects again. It
        /// accepts the result only if the answering device matches the stored identity, and then
        /// pushes the existing connector setup back to it.
        /// </summary>
        protected override bool Reconnect(out List<Problem> problems)
        {
            bool madeConnection;
            bool comPortOpened;

            lock (SyncLock)
            {
                problems = new List<Problem>();
                if (IsConnected)
                {
                    Disconnect();
                }

                // Reset after Disconnect so that the catch block only closes a link opened by this
                // attempt.
                madeConnection = false;
                try
                {
                    Logger.Info(_logContextDevQuStatus, () =>
                       {
                           string connectionData = string.Empty;
                           var ethCi = ConnectionInfo as EthernetConnectionInfo;
                           if (ethCi != null)
                           {
                               connectionData = string.Format("{0}:{1}", ethCi.IpAddress, ethCi.Port);
                           }

                           return "Reconnecting to " + connectionData + "...";
                       });
                    var newUuidOfConnectedDevice = _comManager.ConnectToDevice(out comPortOpened);
                    madeConnection = true;

                    // The new Uuid is compared with the stored one. The rest of the setup runs
                    // only for the same physical device; otherwise a CommunicationFailedError is
                    // recorded.
                    if (IsSameDevice(newUuidOfConnectedDevice))
                    {
                        // The stored Uuid is used here, not the newly returned value, since the
                        // check above has just matched them.
                        SerialNo = UuidConverter.ToString(Uuid);

                        // fill device info
                        _comManager.FillDeviceInfo();

                        if (LogManager.IsLoggingRunning)
                        {
                            var deviceNameInCategory = !String.IsNullOrWhiteSpace(Name) ? Name.Replace('.', '_') : GetUniqueID().Replace('.', '_');
                            var serialNoInCategory = SerialNo;

                            // status
                            _logContextDevQuStatus.Category = "Status.QuantumX." + deviceNameInCategory + "_[" + serialNoInCategory + "]";

                            _logContextMeasurementsSingle.Category = "Measurements.DeviceRead.QuantumX." + deviceNameInCategory + "_[" + serialNoInCategory + "]";
                        }

                        Logger.Info(_logContextDevQuStatus, () => {
                            return "Model: " + Model + Environment.NewLine
                            + "Serialnumber: " + SerialNo + Environment.NewLine
                            + "FirmwareVersion: " + FirmwareVersion + Environment.NewLine
                            + string.Format("HardwareVersion: {0}{1}Name: {2}{3}Supported Model: {4}{5}Synchronisation Mode: {6}{7}TimeSource: {8}",
                            HardwareVersion, Environment.NewLine, Name, Environment.NewLine, !IsUnsupportedModel, Environment.NewLine, SyncMode, Environment.NewLine, TimeSource);
                        });

                        // Marked connected before the connectors are assigned, so AssignConnector
                        // and ReadBackConnectors run against a device flagged as connected.
                        IsConnected = true;

                        // Each known connector is assigned again, and its errors are merged into
                        // problems. One failing connector does not stop the rest.
                        foreach (var conn in Connectors)
                        {
                            List<Problem> errors;
                            AssignConnector(conn, out errors);
                            problems.AddRange(errors);
                        }
                        // Runs once, after all connectors have been assigned, to read their state
                        // back from the device.
                        ReadBackConnectors();

                        Logger.Info(_logContextDevQuStatus, () =>
                        {
                            var connMessage = new StringBuilder("Connectors ").AppendFormat("({0}):{1}", Connectors.Count, Environment.NewLine);
                            foreach (var typeInfo in Connectors.GroupBy(c => { return c.GetType().Name; }).Select(types =>
                            {
                                return new { ConnectorType = types.Key, Count = types.Count() };
                            }))
                            {
                                connMessage.AppendFormat("{0} ({1}){2}", typeInfo.ConnectorType, typeInfo.Count, Environment.NewLine);
                            }

                            return connMessage.ToString();
                        });

                        MessageBroker.RaiseDeviceConnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Update));
                        if (Logger.IsInfoEnabled)
                        {
                            var ethCi = ConnectionInfo as EthernetConnectionInfo;
                            if (ethCi != null)
                            {
                                Logger.InfoFormat(_logContextDevQuStatus, "Reconnected to {0}:{1}.", ethCi.IpAddress, ethCi.Port);
                            }
                        }
                    }
                    else
                    {
                        // A UUID mismatch is a problem, not an exception, so the catch cleanup
                        // below does not run for it.
                        problems.Add(new CommunicationFailedError(this, SettingType.Device, "Uuid") { OriginalMessage = "Not same device: UUID of connected device doesn't match" });
                    }
                }
                catch (Exception e)
                {
                    if (madeConnection)
                    {
                        _comManager.DisconnectFromDevice();
                    }

                    IsConnected = false;

                    var ipAddressAndPort = "unknown IP address and port";
                    try
                    {
                        var tmpEthCi = ConnectionInfo as EthernetConnectionInfo;
                        if (tmpEthCi != null)
                        {
                            ipAddressAndPort = tmpEthCi.IpAddress + "," + tmpEthCi.Port.ToString();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    var errMsg = "Connection to QuantumX device (" + ipAddressAndPort + ") failed.";

                    if (e is DeviceNotConnectedException)
                    {
                        // Unlike Connect, the exception is not attached here; a null string is
                        // passed as the detail instead.
                        problems.Add(new CommunicationFailedError(this, SettingType.Device, (string)null) { OriginalMessage = errMsg });
                    }
                    else
                    {
                        problems.Add(new UnexpectedError(this, e, SettingType.Device) { OriginalMessage = errMsg });
                    }
                }

                if (problems.Count > 0 && LogManager.IsLoggingRunning)
                {
                    problems.Log(Logger, _logContextDevQuStatus, "Reconnecting to device caused problems.");
                }
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Connects only long enough to read the identity and device info, then disconnects in
        /// finally unless ConnectToDevice reported that the port was already open. Problems are
        /// appended to the caller's list, and the return value reflects everything in that list,
        /// including earlier entries.
        /// </summary>
        protected override bool RefreshDeviceInfo(List<Problem> problems)
        {
            lock (SyncLock)
            {
                // Starts as false, so if ConnectToDevice throws before setting it, finally still
                // calls DisconnectFromDevice.
                bool comPortOpened = false;
                try
                {
                    Logger.Info(_logContextDevQuStatus, () =>
                    {
                        string connectionData = string.Empty;
                        var ethCi = ConnectionInfo as EthernetConnectionInfo;
                        if (ethCi != null)
                        {
                            connectionData = string.Format("{0}:{1}", ethCi.IpAddress, ethCi.Port);
                        }

                        return "Connecting to " + connectionData + "...";
                    });
                    // Unlike Reconnect, the stored Uuid is overwritten with whatever device
                    // answers, without an identity check.
                    Uuid = _comManager.ConnectToDevice(out comPortOpened);
                    var serNo = UuidConverter.ToString(Uuid);
                    SerialNo = serNo;
                    _comManager.FillDeviceInfo();

                    if (LogManager.IsLoggingRunning)
                    {
                        var deviceNameInCategory = !String.IsNullOrWhiteSpace(Name) ? Name.Replace('.', '_') : GetUniqueID().Replace('.', '_');

                        // status
                        _logContextDevQuStatus.Category = "Status.QuantumX." + deviceNameInCategory + "_[" + serNo + "]";

                        _logContextMeasurementsSingle.Category = "Measurements.DeviceRead.QuantumX." + deviceNameInCategory + "_[" + serNo + "]";
                    }

                    Logger.Info(_logContextDevQuStatus, () =>
                        {
                            return "Model: " + Model + Environment.NewLine
                           + "Serialnumber: " + SerialNo + Environment.NewLine
                           + "FirmwareVersion: " + FirmwareVersion + Environment.NewLine
                           + string.Format("HardwareVersion: {0}{1}Name: {2}{3}Supported Model: {4}{5}Synchronisation Mode: {6}{7}TimeSource: {8}",
                           HardwareVersion, Environment.NewLine, Name, Environment.NewLine, !IsUnsupportedModel, Environment.NewLine, SyncMode, Environment.NewLine, TimeSource);
                        });
                }
                catch (Exception e)
                {
                    var ipAddressAndPort = "unknown IP address and port";
                    try
                    {
                        var tmpEthCi = ConnectionInfo as EthernetConnectionInfo;
                        if (tmpEthCi != null)
                        {
                            ipAddressAndPort = tmpEthCi.IpAddress + "," + tmpEthCi.Port.ToString();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    var errMsg = "Refreshing QuantumX (" + ipAddressAndPort + ") device info failed.";

                    if (e is DeviceNotConnectedException)
                    {
                        problems.Add(new CommunicationFailedError(this, SettingType.Device, e) { OriginalMessage = errMsg });
                    }
                    else
                    {
                        problems.Add(new UnexpectedError(this, e, SettingType.Device) { OriginalMessage = errMsg });
                    }
                }
                finally
                {
                    // Leaves the link open when the port was already open, so a device that is in
                    // use stays connected after a refresh.
                    if (!comPortOpened)
                    {
                        _comManager.DisconnectFromDevice();
                    }
                }

                if (problems.Count > 0 && LogManager.IsLoggingRunning)
                {
                    problems.Log(Logger, _logContextDevQuStatus, "Refreshing device infos caused problems.");
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// Converts any Ethernet or streaming connection info into a new StreamingConnectionInfo. A
        /// port of -1 means "not set" and is replaced by a default. For example, Ethernet info with
        /// Port -1 gives Port = CONNECTION_DEFAULT_PORT, HttpPort = 80 and StreamingPort = 7411.
        /// </summary>
        protected override ConnectionInfo MapConnectionInfo(ConnectionInfo connectionInfo)
        {
            var streamConnInfo = new StreamingConnectionInfo();

            // Streaming info is checked first, so its own HttpPort and StreamingPort values are
            // kept rather than overwritten with the defaults used in the Ethernet branch.
            var streamingConnectionInfo = connectionInfo as StreamingConnectionInfo;
            if (streamingConnectionInfo != null)
            {
                streamConnInfo.IpAddress = streamingConnectionInfo.IpAddress;
                streamConnInfo.SubnetMask = streamingConnectionInfo.SubnetMask;

                streamConnInfo.HttpPort = streamingConnectionInfo.HttpPort == -1 ? 80 : streamingConnectionInfo.HttpPort;
                streamConnInfo.Port = streamingConnectionInfo.Port == -1 ? QuantumXDevice.CONNECTION_DEFAULT_PORT : streamingConnectionInfo.Port;
                streamConnInfo.StreamingPort = streamingConnectionInfo.StreamingPort == -1 ? 7411 : streamingConnectionInfo.StreamingPort;

                return streamConnInfo;
            }
            else
            {
                var ethernetConnectionInfo = connectionInfo as EthernetConnectionInfo;
                if (ethernetConnectionInfo != null)
                {
                    streamConnInfo.IpAddress = ethernetConnectionInfo.IpAddress;
                    streamConnInfo.SubnetMask = ethernetConnectionInfo.SubnetMask;

                    streamConnInfo.Port = ethernetConnectionInfo.Port == -1 ? QuantumXDevice.CONNECTION_DEFAULT_PORT : ethernetConnectionInfo.Port;
                    // Plain Ethernet info has no HTTP or streaming port, so fixed defaults are
                    // always used, even when the command port was given.
                    streamConnInfo.HttpPort = 80; // default http port
                    streamConnInfo.StreamingPort = 7411; // default streaming port
                    return streamConnInfo;
                }
            }

            // Any other connection info type maps to null.
            return null;
        }

        /// <summary>
        /// Acts only when the communication manager still reports a live link; otherwise it changes
        /// nothing and raises no event.
        /// </summary>
        protected override void Disconnect()
        {
            lock (SyncLock)
            {
                if (_comManager.IsConnected)
                {
                    try
                    {
                        // A running acquisition is stopped before the link is dropped, and only
                        // while the device is still flagged as connected.
                        if (IsConnected && IsDaqSessionRunning)
                        {
                            StopDaq();
                        }

                        _comManager.DisconnectFromDevice();

                        if (Logger.IsInfoEnabled)
                        {
                            var ethCi = ConnectionInfo as EthernetConnectionInfo;

                            if (ethCi != null)
                            {
                                Logger.InfoFormat(_logContextDevQuStatus, "Disconnected from {0}:{1}.", ethCi.IpAddress, ethCi.Port);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Nothing to do.
                    }
                    finally
                    {
                        IsConnected = false;
                        MessageBroker.RaiseDeviceDisconnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Update));
                    }
                }
            }
        }

        /// <summary>
        /// Captures the channel name and the first signal's name, reads the channel again from the
        /// device, and reports whether each one changed. Item1 is the channel name and Item2 the
        /// signal name. Signals[0] must exist both before and after the read.
        /// </summary>
        private Tuple<bool, bool> CheckForNameChanges(Connector connector, QuantumXAnalogInChannel qxAnalogInChannel, List<Problem> problems)
        {
            // name changes can occur after TEDS change: default name are provided if a channel is no longer TedsEnabled, and the Name and SignalName are recomputed after reattributing the metaData provided by the newly mounted sensor

            var oldChannelName = qxAnalogInChannel.Name;
            var oldSignalName = qxAnalogInChannel.Signals[0].Name;

            // read this channel again to provide the most recent config
            lock (SyncLock)
            {
                // The read updates the channel object in place and adds its problems to the
                // caller's list; only this read holds SyncLock.
                _comManager.ReadAnalogInChannel((QuantumXAnalogInConnector)connector, qxAnalogInChannel, problems);
            }

            // check for name changes
            var channelNameChanged = (oldChannelName == null && qxAnalogInChannel.Name != null)
                || (oldChannelName != null && !oldChannelName.Equals(qxAnalogInChannel.Name, StringComparison.Ordinal));
            var signalNameChanged = (oldSignalName == null && qxAnalogInChannel.Signals[0].Name != null)
            || (oldSignalName != null && !oldSignalName.Equals(qxAnalogInChannel.Signals[0].Name, StringComparison.Ordinal));

            return new Tuple<bool, bool>(channelNameChanged, signalNameChanged);
        }

        /// <summary>
        /// For each connector/channel pair given, it re-reads the channel, collects name changes
        /// and snapshots the old sensors, then broadcasts the result once. A null or empty
        /// dictionary does nothing.
        /// </summary>
        protected override void HandleChannelsChangesTriggeredByTedsActivation(Dictionary<Connector, Channel> channels, List<Problem> problems)
        {
            if (channels == null || channels.Count == 0)
            {
                return;
            }

            // this is triggered after the TEDS are applied, if new TEDS implies name changes

            // 1. Read each channel again and detect name changes, keeping the previous sensor of each affected channel
            // 2. Broadcast name and sensor changes

            // 1.
            var channelNameChange = new List<string>();
            var signalNamechange = new List<string>();
            var oldSensorsOfAlldependentChannels = new List<ChannelSensorValueChange>();

            // Each pair adds to the shared lists, so a single broadcast covers all channels.
            foreach (var connAndChannel in channels)
            {
                 CheckForTedsChanges(connAndChannel.Key, connAndChannel.Value, channelNameChange, signalNamechange, oldSensorsOfAlldependentChannels, problems);
            }            

            // 2.
            BroadcastSensorChanges(channelNameChange, signalNamechange, oldSensorsOfAlldependentChannels);
        }

        /// <summary>
        /// Handles one channel: it snapshots the sensor, re-reads the channel, and appends the
        /// findings to the shared lists. The cast requires the channel to be a
        /// QuantumXAnalogInChannel.
        /// </summary>
        private void CheckForTedsChanges(Connector connector, Channel channel, List<string> channelNameChange, List<string> signalNamechange, List<ChannelSensorValueChange> oldSensorsOfAlldependentChannels, List<Problem> problems)
        {
            var qxAnalogInChannel = (QuantumXAnalogInChannel)channel;
            // Deep-cloned before the re-read, so the old sensor values survive when the read
            // replaces the channel's sensor metadata.
            var oldSensor = CloningHelper.DeepClone<Sensor>(qxAnalogInChannel.Sensor);

            var changed = CheckForNameChanges(connector, qxAnalogInChannel, problems);

            var currentChannelID = qxAnalogInChannel.GetUniqueID();
            // Each channel lists only itself as the dependent channel, holding its own old sensor.
            var dependency = new List<DependentChannelSensor>() { new DependentChannelSensor(currentChannelID, oldSensor) };
            // The old sensor is recorded for every channel, whether or not any name changed.
            oldSensorsOfAlldependentChannels.Add(new ChannelSensorValueChange(currentChannelID, dependency));

            if (changed.Item1)
            {
                // The new channel name is recorded, not the old one.
                channelNameChange.Add(qxAnalogInChannel.Name);
            }

            if (changed.Item2)
            {
                // The signal's unique ID is recorded rather than its name.
                signalNamechange.Add(qxAnalogInChannel.Signals[0].GetUniqueID());
            }
        }

        /// <summary>
        /// Never throws. On any failure it returns an empty list; a lost device goes to
        /// HandleDeviceNotConnectedException, and other errors are logged.
        /// </summary>
        public override List<DataAcquisitionMode> GetPossibleDataAcquisitionModes()
        {
            lock (SyncLock)
            {
                try
                {
                    return _comManager.GetPossibleDataAcquisitionModes();
                }
                catch (Exception e)
                {
                    if (e is DeviceNotConnectedException)
                    {
                        HandleDeviceNotConnectedException();
                    }
                    else
                    {
                        Logger.Error(_logContextDevQuStatus, e, e.Message);
                    }
                    return new List<DataAcquisitionMode>();
                }
            }
        }

        /// <summary>
        /// A null signal is logged and thrown before the lock is taken. Device errors are not
        /// thrown; they produce the Overflow value instead.
        /// </summary>
        public override double ReadSingleElectricalValue(AnalogInSignal signal)
        {
             if (signal == null)
            {
                var exception = new ArgumentNullException("signal");
                Logger.Error(_logContextMeasurementsSingle, exception, exception.Message);
                throw exception;
            }

            lock (SyncLock)
            {
                try
                {
                    return _comManager.ReadSingleElectricalValue(signal);
                }
                catch (Exception e)
                {
                    if (e is DeviceNotConnectedException)
                    {
                        HandleDeviceNotConnectedException();
                    }
                    else
                    {
                        Logger.Error(_logContextMeasurementsSingle, e, e.Message);
                    }
                    
                    // Overflow is returned as the result of a failed read, so callers need to
                    // check for it instead of catching an exception.
                    return Overflow;
                }
            }
        }
    }
}

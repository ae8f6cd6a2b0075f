using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Messaging;
using Seldavik.Api.Common.Messaging.DataTransferObjects;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core;
using Seldavik.Api.QuantumX.Statuses;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Sensors;

namespace Seldavik.Api.QuantumX
{
    /// <summary>
    /// Device entity of a QuantumX device: the helpers the other parts of the class share.
    /// </summary>
    public sealed partial class QuantumXDevice : StreamingDevice
    {
        #region Fields

        /// <summary>
        /// Held while calibration certificates are made, so callers do not share the output directory.
        /// </summary>
        private readonly object CalCertSyncLock = new object();

        /// <summary>
        /// The channel statuses last broadcast, to tell the changed ones.
        /// </summary>
        private readonly List<DeviceStatus> _lastChannelStatuses = new List<DeviceStatus>();

        #endregion

        #region Connection

        /// <summary>
        /// The device has gone (the framework no longer knows its UUID): it counts as disconnected
        /// and listeners are told once.
        /// </summary>
        internal void HandleDeviceNotConnectedException()
        {
            if (IsConnected)
            {
                IsConnected = false;
                Logger.Info(_logContextDevQuStatus, () => "Device " + GetUniqueID() + " is not connected anymore.");
                MessageBroker.RaiseDeviceDisconnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Update));
            }
        }

        /// <summary>
        /// True when the UUID of a new connection is the UUID of this device.
        /// </summary>
        private bool IsSameDevice(ulong uuidOfConnectedDevice)
        {
            return uuidOfConnectedDevice == Uuid;
        }

        /// <summary>
        /// The connection info of this device with the streaming and HTTP ports the scan reports for
        /// it. A device the scan does not find keeps its ports; that is reported as a warning.
        /// </summary>
        private StreamingConnectionInfo FillStreamingConnectionInfoByScan(List<Problem> problems)
        {
            var ethernetConnectionInfo = ConnectionInfo as EthernetConnectionInfo;
            var streamingConnectionInfo = ConnectionInfo as StreamingConnectionInfo;
            var result = new StreamingConnectionInfo(
                ethernetConnectionInfo?.IpAddress,
                ethernetConnectionInfo?.Port ?? CONNECTION_DEFAULT_PORT,
                streamingConnectionInfo?.StreamingPort ?? -1,
                streamingConnectionInfo?.HttpPort ?? -1)
            {
                SubnetMask = ethernetConnectionInfo?.SubnetMask,
            };

            try
            {
                var scannedConnectionInfo = Scanner.ScanForDevice(FamilyName, SerialNo)?.ConnectionInfo as StreamingConnectionInfo;
                if (scannedConnectionInfo != null)
                {
                    result.StreamingPort = scannedConnectionInfo.StreamingPort;
                    result.HttpPort = scannedConnectionInfo.HttpPort;
                    result.NetworkConfiguration = scannedConnectionInfo.NetworkConfiguration;
                }
                else
                {
                    problems.Add(new Warning(this, SettingType.Connection, "StreamingPort") { OriginalMessage = "Device not found by scan; the streaming ports are kept." });
                }
            }
            catch (Exception exception)
            {
                problems.Add(new Warning(this, SettingType.Connection, "StreamingPort") { OriginalMessage = "Scan for the streaming ports failed: " + exception.Message });
            }

            return result;
        }

        /// <summary>
        /// Reads the connectors from the device again and adds the connectors, channels and
        /// signals this object lacks; present ones are kept as they are.
        /// </summary>
        private void ReadBackConnectors()
        {
            foreach (var deviceConnector in _comManager.GetConnectors())
            {
                var presentConnector = Connectors.FirstOrDefault(c => c.GetUniqueID() == deviceConnector.GetUniqueID());
                if (presentConnector == null)
                {
                    Connectors.Add(deviceConnector);
                    continue;
                }

                foreach (var deviceChannel in deviceConnector.Channels)
                {
                    var presentChannel = presentConnector.Channels.FirstOrDefault(ch => ch.GetUniqueID() == deviceChannel.GetUniqueID());
                    if (presentChannel == null)
                    {
                        presentConnector.Channels.Add(deviceChannel);
                        continue;
                    }

                    foreach (var deviceSignal in deviceChannel.Signals)
                    {
                        if (!presentChannel.Signals.Exists(s => s.GetUniqueID() == deviceSignal.GetUniqueID()))
                        {
                            presentChannel.Signals.Add(deviceSignal);
                        }
                    }
                }
            }

            Connectors.Sort((x, y) => ((IQuantumXConnector)x).Position.CompareTo(((IQuantumXConnector)y).Position));
        }

        #endregion

        #region Checks

        /// <summary>
        /// Checks that the channel is given and belongs to this device.
        /// </summary>
        /// <returns>False, with the problem in the list, when it does not.</returns>
        private bool MakeChecks(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();

            if (channel == null)
            {
                problems.Add(new ValueNotSetError(this, SettingType.Channel, "channel", "null"));
            }
            else if (!IsChannelPartOfDevice(channel))
            {
                problems.Add(new ValueNotSetError(this, channel, SettingType.Channel, "channel", channel.GetUniqueID())
                {
                    OriginalMessage = "The channel does not belong to this device!"
                });
            }

            return !problems.HasError();
        }

        /// <summary>
        /// A CAN sensor is supplied by its connector: a sensor that asks for another supply voltage
        /// than the connector gives is reported.
        /// </summary>
        private void CheckAndAddCanBusSupplyProblem(Sensor sensor, Connector connector, List<Problem> problems)
        {
            var canSensor = sensor as CanBusSensor;
            var canConnector = connector as CanConnector;
            if (canSensor == null || canConnector == null)
            {
                return;
            }

            if (canSensor.ActiveSupplyVoltage != 0 && canSensor.ActiveSupplyVoltage != canConnector.SupplyVoltage)
            {
                problems.Add(new Warning(this, canConnector, SettingType.Connector, "SupplyVoltage")
                {
                    OriginalMessage = string.Format("The CAN sensor needs {0} V supply, the connector gives {1} V.", canSensor.ActiveSupplyVoltage, canConnector.SupplyVoltage)
                });
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// The analog output gives out the values of the source channel: its output scaling takes
        /// the unit of the source channel's sensor.
        /// </summary>
        private List<Problem> SetAnalogOutOutputScaling(AnalogInChannel sourceChannel, AnalogOutSignal analogOutSignal)
        {
            var problems = new List<Problem>();
            if (sourceChannel == null || analogOutSignal == null)
            {
                return problems;
            }

            if (analogOutSignal.Scaling == null)
            {
                problems.Add(new ValueNotSetError(this, analogOutSignal, SettingType.Scaling, "Scaling", "null"));
                return problems;
            }

            analogOutSignal.Scaling.SourceUnit = sourceChannel.Sensor?.Scaling?.EngineeringUnit;
            return problems;
        }

        /// <summary>
        /// Copies the CAN FD settings of one CAN connector to another.
        /// </summary>
        private static void UpdateCanFdProperties(CanConnector source, CanConnector target)
        {
            if (source.CanFd == null)
            {
                target.CanFd = null;
                return;
            }

            target.CanFd = new CanFd
            {
                BitRate = source.CanFd.BitRate,
                SamplePointRatio = source.CanFd.SamplePointRatio,
                SynchronizationJumpWidth = source.CanFd.SynchronizationJumpWidth,
            };
        }

        /// <summary>
        /// The filter used when a signal asks for the automatic one: like the other drivers, a
        /// Bessel filter at a quarter of the sample rate, taken as the highest supported Bessel
        /// frequency not above it (the lowest one when all are above).
        /// </summary>
        internal Filter GetBestFittingAutoFilter(SyncSignal syncSignal)
        {
            decimal limit = syncSignal.SampleRate / 4;
            var besselFrequencies = _skillReader.GetSupportedFilters(this, syncSignal)
                                                .OfType<BesselFilter>()
                                                .Select(f => f.Frequency)
                                                .OrderBy(f => f)
                                                .ToList();
            if (besselFrequencies.Count == 0)
            {
                return new BesselFilter { Frequency = limit };
            }

            return new BesselFilter { Frequency = besselFrequencies.Where(f => f <= limit).DefaultIfEmpty(besselFrequencies[0]).Max() };
        }

        #endregion

        #region Statuses and events

        /// <summary>
        /// The shunt mode of a connector from a status list; NotSupported when the list holds none.
        /// </summary>
        private static ShuntMode GetConnectorShuntStatus(List<DeviceStatus> deviceStatuses, Connector connector)
        {
            var shuntStatus = deviceStatuses.OfType<QuantumXConnectorShuntStatus>().FirstOrDefault(status => status.Connector == connector);
            return shuntStatus != null ? shuntStatus.Value : ShuntMode.NotSupported;
        }

        /// <summary>
        /// Tells listeners which channels changed their connected or overflow state since the
        /// last status read.
        /// </summary>
        private void BroadcastChannelStatusChanges(Dictionary<StatusType, List<DeviceStatus>> deviceStatuses)
        {
            var channelStatuses = new List<DeviceStatus>();
            foreach (var statusType in new[] { StatusType.ChannelConnected, StatusType.ChannelOverflow })
            {
                if (deviceStatuses.TryGetValue(statusType, out var statuses))
                {
                    channelStatuses.AddRange(statuses.Where(status => status.Channel != null));
                }
            }

            var changes = new List<ChannelStateChange>();
            foreach (var status in channelStatuses)
            {
                if (_lastChannelStatuses.Any(last => last.IsEqual(status)))
                {
                    continue;
                }

                var channelId = status.Channel.GetUniqueID();
                var change = changes.FirstOrDefault(c => c.ChannelUniqueId == channelId);
                if (change == null)
                {
                    change = new ChannelStateChange(channelId);
                    changes.Add(change);
                }

                if (status is ChannelConnectedStatus connectedStatus)
                {
                    change.IsConnected = connectedStatus.Value == ChannelConnectedValueType.IsConnected;
                }
                else if (status is ChannelOverflowStatus overflowStatus)
                {
                    change.IsInOverflow = overflowStatus.Value == ChannelOverflowValueType.MeasValOverflow;
                }
            }

            // A status of a channel replaces its last one of the same kind.
            _lastChannelStatuses.RemoveAll(last => channelStatuses.Any(status => status.Channel == last.Channel && status.GetType() == last.GetType()));
            _lastChannelStatuses.AddRange(channelStatuses);

            if (changes.Count > 0)
            {
                MessageBroker.RaiseChannelsStateChangedAsync(this, new ChannelsStateChangedEventArgs(GetUniqueID(), changes));
            }
        }

        /// <summary>
        /// Tells listeners the names and sensors that changed after a TEDS activation.
        /// </summary>
        private void BroadcastSensorChanges(List<string> channelNameChanges, List<string> signalNameChanges, List<ChannelSensorValueChange> oldSensorsOfDependentChannels)
        {
            if (channelNameChanges.Count > 0)
            {
                MessageBroker.RaiseChannelNameChangedAsync(this, new ChannelsEventArgs(GetUniqueID(), channelNameChanges, ChangeReason.Update));
            }

            if (signalNameChanges.Count > 0)
            {
                MessageBroker.RaiseSignalNameChangedAsync(this, new SignalsEventArgs(GetUniqueID(), signalNameChanges, ChangeReason.Update));
            }

            if (oldSensorsOfDependentChannels.Count > 0)
            {
                var channelIds = oldSensorsOfDependentChannels.Select(change => change.ChannelUniqueId).ToList();
                MessageBroker.RaiseSensorChangedAsync(this, new SensorsEventArgs(GetUniqueID(), oldSensorsOfDependentChannels, channelIds, ChangeReason.Update));
            }
        }

        #endregion
    }
}

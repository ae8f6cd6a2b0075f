using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Exceptions;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.QuantumX.Statuses;
using Seldavik.Api.QuantumX.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Seldavik.Api.QuantumX.Core
{
    internal partial class CommunicationManager
    {
        #region Fields

        private static readonly ILogger Logger = LogManager.CreateLogger(typeof(CommunicationManager).FullName);

        #region Establish a connection
        
        /// <summary>
        /// If a QuantumX device has been connected or reconnected, the UUID is inserted into this list.
        /// When it is connected again or queried for the first time, the UUID is removed from this list.
        /// This list is processed by <see cref="CommunicationManager"/>.
        /// </summary>
        private static readonly List<ulong> _connectedDeviceIds = new List<ulong>();
        #endregion

        #endregion

        #region Getting status information

        #region Getting device status info

        /// <summary>
        /// Parse the status element and create a new <see cref="DeviceStatus"/> if its bit set is active.
        /// </summary>
        private void ParseStatusBitsAndAddToList(XElement statusElement, Dictionary<StatusType, List<DeviceStatus>> deviceStatus)
        {
            // Only the low 32 bits of the reported value are kept, so a value such as
            // 0x1_0000_0010 becomes 0x10 and only bit 16 is seen as set.
            uint statusValue = (uint)(statusElement.GetElementValue<ulong>("Value") & 0xFFFFFFFF);
            int connectorIndex = statusElement.GetElementValue<int>("Connector");
            int channelIndex = statusElement.GetElementValue<int>("Channel");

            // Search the connector where this status belongs to.
            Connector connector = FindConnector(connectorIndex, typeof(QuantumXAnalogInConnector), typeof(QuantumXFbgConnector));
            // Statuses for connectors other than analog-in or FBG are dropped silently, with
            // nothing added to the dictionary.
            if (connector == null)
            {
                return;
            }

            // Search inside the connector for the channel where this status belongs to.
            Channel channel = FindChannel(connector, channelIndex);
            // When the channel index has no match on the connector, nothing is added, not even the
            // connector-level busy and shunt entries.
            if (channel == null)
            {
                return;
            }

            // Set the enum values depending of the used bit value in QX.

            // Channel connected
            uint valueForGetBitValue;
            // The polarity differs per channel type: on an FBG channel a set 16 bit means
            // connected, on any other channel a set 1 bit means not connected.
            ChannelConnectedValueType channelConnectedValue;
            // FBG channels report a connected bit, all other channels report a disconnected bit.
            if (channel is FbgChannel)
            {
                valueForGetBitValue = 16u;
                channelConnectedValue = (statusValue & valueForGetBitValue) == valueForGetBitValue ? ChannelConnectedValueType.ChannelIsConnected : ChannelConnectedValueType.ChannelIsNotConnected;
            }
            else
            {
                valueForGetBitValue = 1u;
                channelConnectedValue = (statusValue & valueForGetBitValue) == valueForGetBitValue ? ChannelConnectedValueType.ChannelIsNotConnected : ChannelConnectedValueType.ChannelIsConnected;
            }

            // Each status type gets its list on first use, so repeated calls for many elements
            // append to the same per-type lists.
            if (!deviceStatus.ContainsKey(StatusType.ChannelConnected))
            {
                deviceStatus.Add(StatusType.ChannelConnected, new List<DeviceStatus>());
            }
            // The bit mask, not the raw status value, is stored as the status value, so every
            // connected entry of one channel type carries the same number (16 or 1).
            deviceStatus[StatusType.ChannelConnected].Add(new ChannelConnectedStatus((int)valueForGetBitValue, channelConnectedValue, channel));

            // Channel overflow
            valueForGetBitValue = 32u;
            // Bit 32 is tested with the same mask-equals-mask pattern; a value of 0x20 gives
            // overflow, 0x1F does not.
            ChannelOverflowValueType channelOverflowValue = (statusValue & valueForGetBitValue) == valueForGetBitValue
                ? ChannelOverflowValueType.ChannelHasOverflow
                : ChannelOverflowValueType.ChannelHasNoOverflow;
            if (!deviceStatus.ContainsKey(StatusType.ChannelOverflow))
            {
                deviceStatus.Add(StatusType.ChannelOverflow, new List<DeviceStatus>());
            }
            deviceStatus[StatusType.ChannelOverflow].Add(new ChannelOverflowStatus((int)valueForGetBitValue, channelOverflowValue, channel));

            // Connector parametrization active
            valueForGetBitValue = 64u;
            // This status is attached to the connector, not the channel, so a connector with
            // several channels gets one entry per status element.
            ConnectorParamBusyValueType connectorParamBusyValue = (statusValue & valueForGetBitValue) == valueForGetBitValue
                ? ConnectorParamBusyValueType.ParametrizationIsActive
                : ConnectorParamBusyValueType.ParametrizationIsNotActive;
            if (!deviceStatus.ContainsKey(StatusType.ConnectorBusy))
            {
                deviceStatus.Add(StatusType.ConnectorBusy, new List<DeviceStatus>());
            }
            deviceStatus[StatusType.ConnectorBusy].Add(new ConnectorParamBusyStatus((int)valueForGetBitValue, connectorParamBusyValue,
                connector));

            // Channel test signal active
            valueForGetBitValue = 256u;
            // Bit 256 (0x100) marks an active test signal on the channel.
            QuantumXTestSignalActiveValueType channelTestSignalAvtiveValue =
                (statusValue & valueForGetBitValue) == valueForGetBitValue
                    ? QuantumXTestSignalActiveValueType.ChannelHasActiveTestSignal
                    : QuantumXTestSignalActiveValueType.ChannelHasNoActiveTestSignal;
            if (!deviceStatus.ContainsKey(StatusType.ChannelTestSignalActive))
            {
                deviceStatus.Add(StatusType.ChannelTestSignalActive, new List<DeviceStatus>());
            }
            deviceStatus[StatusType.ChannelTestSignalActive].Add(new QuantumXChannelTestSignalActiveStatus((int)valueForGetBitValue,
                channelTestSignalAvtiveValue, channel));

            // Connector shunt enabled
            valueForGetBitValue = 8192u;
            // Bit 8192 (0x2000) marks an enabled shunt and, like the busy bit, is reported on the
            // connector.
            ShuntMode connectorShuntModeValue = (statusValue & valueForGetBitValue) == valueForGetBitValue
                ? ShuntMode.ShuntEnabled
                : ShuntMode.ShuntDisabled;
            if (!deviceStatus.ContainsKey(StatusType.ConnectorShuntEnabled))
            {
                deviceStatus.Add(StatusType.ConnectorShuntEnabled, new List<DeviceStatus>());
            }
            deviceStatus[StatusType.ConnectorShuntEnabled].Add(new QuantumXConnectorShuntStatus((int)valueForGetBitValue, connectorShuntModeValue,
                connector));
        }
        #endregion

        #region Getting error status info

        /// <summary>
        /// Parse the error status element and create a new <see cref="DeviceErrorStatus"/>.
        /// </summary>
        /// <param name="errorStatusElement">The error status xml element.</param>
        /// <param name="deviceErrorStatuses">The error status list where the new element should be added.</param>
        private void ParseErrorStatusElementAndAddToList(XElement errorStatusElement, List<DeviceErrorStatus> deviceErrorStatuses)
        {
            Connector connector = null;
            Channel channel = null;
            Signal signal = null;

            int errorCode = errorStatusElement.GetElementValue<int>("ErrCode");
            // A missing element yields 0, which the index checks below treat as "not given"
            // because device indices start at 1.
            int connectorIndex = errorStatusElement.HasElement("Connector") ? errorStatusElement.GetElementValue<int>("Connector") : 0; // Indices start with 1 (QX devices)
            int channelIndex = errorStatusElement.HasElement("Channel") ? errorStatusElement.GetElementValue<int>("Channel") : 0; // Indices start with 1 (QX devices)
            int signalIndex = errorStatusElement.HasElement("Signal") ? errorStatusElement.GetElementValue<int>("Signal") : 0; // Indices start with 1 (QX devices)
            string errorText = errorStatusElement.GetElementValue("Text");

            // The lookup goes only as deep as the indices allow; a channel is searched only under
            // a found connector context, and a signal only under a channel index.
            if (connectorIndex > 0)
            {

                // A wider set of connector types is accepted here than for bit statuses, so errors
                // on digital, CAN, analog-out and off connectors are also mapped.
                connector = FindConnector(connectorIndex, typeof(QuantumXAnalogInConnector),
                        typeof(QuantumXDigitalConnector), typeof(QuantumXCanConnector), typeof(QuantumXAnalogOutConnector),
                        typeof(QuantumXOffConnector));
                if (channelIndex > 0)
                {
                    // FindChannel takes a null connector and returns null, so an unknown connector
                    // index leaves both channel and signal null.
                    channel = FindChannel(connector, channelIndex);

                    if (signalIndex > 0)
                    {
                        signal = FindSignal(channel, signalIndex);
                    }
                }
            }

            // set always the higher instance to null
            if (channel != null)
            {
                // Only the most specific match is kept: a found channel clears the connector, and
                // a found signal then clears the channel. If a lookup fails, the error falls back
                // to the deepest level that was found, or to none.
                connector = null;
            }

            if (signal != null)
            {
                channel = null;
            }

            // An error whose indices match nothing is still added, with connector, channel and
            // signal all null.
            deviceErrorStatuses.Add(new DeviceErrorStatus(errorCode, connector, channel, signal, errorText));

        }

        /// <summary>
        /// Compares device error statuses by the error code, the connector, the channel and the signal.
        /// </summary>
        /// <param name="status1">First error state.</param>
        /// <param name="status2">Second error state.</param>
        private static int CompareErrorStatuses(DeviceErrorStatus status1, DeviceErrorStatus status2)
        {
            // Error code is the primary key; the connector, channel and signal only break ties.
            int result = status1.ErrorCode.CompareTo(status2.ErrorCode);
            if (result != 0)
            {
                return result;
            }

            // Connector first
            if (status1.Connector != null && status2.Connector != null)
            {
                // Unique IDs are compared ordinally, so the order is culture-independent and
                // case-sensitive.
                result = string.Compare(status1.Connector.GetUniqueID(), status2.Connector.GetUniqueID(), StringComparison.Ordinal);
            }
            else if (status1.Connector != null && status2.Connector == null)
            {
                // An entry with a connector sorts before one without; the same rule holds for
                // channel and signal below.
                result = -1;
            }
            else if (status1.Connector == null && status2.Connector != null)
            {
                result = 1;
            }

            if (result != 0)
            {
                return result;
            }

            // Next the channel
            if (status1.Channel != null && status2.Channel != null)
            {
                result = string.Compare(status1.Channel.GetUniqueID(), status2.Channel.GetUniqueID(), StringComparison.Ordinal);
            }
            else if (status1.Channel != null && status2.Channel == null)
            {
                result = -1;
            }
            else if (status1.Channel == null && status2.Channel != null)
            {
                result = 1;
            }

            if (result != 0)
            {
                return result;
            }

            // Last but not least the signals.
            if (status1.Signal != null && status2.Signal != null)
            {
                result = string.Compare(status1.Signal.GetUniqueID(), status2.Signal.GetUniqueID(), StringComparison.Ordinal);
            }
            else if (status1.Signal != null && status2.Signal == null)
            {
                result = -1;
            }
            else if (status1.Signal == null && status2.Signal != null)
            {
                result = 1;
            }

            // Two entries with the same code and no connector, channel or signal compare as equal,
            // returning 0.
            return result;
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Find the Connector within a <see cref="QuantumXDevice"/> by its position.
        /// </summary>
        /// <param name="connectorXmlPosition">XML-Position of the connector in the device.</param>
        /// <returns><c>null</c> if the connector can not be found within the device, the <see cref="Connector"/>-object otherwise.</returns>
        private Connector FindConnector(int connectorXmlPosition, params Type[] connectorTypes)
        {
            foreach (Connector connector in _device.Connectors)
            {
                IQuantumXConnector qxConnector =
                    connector as IQuantumXConnector;

                if (qxConnector != null && qxConnector.XmlAddressPosition == connectorXmlPosition)
                {
                    // Look for any of the passed connector types.
                    bool connectorIsNotFromLookedForType = connectorTypes.All(type => qxConnector.GetType() != type);

                    if (connectorIsNotFromLookedForType == false)
                    {
                        // The first connector at the position with an accepted type wins; others
                        // at the same position are skipped.
                        return qxConnector as Connector;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Search a channel within a connector by its position (address inside the XML in param update values).
        /// </summary>
        /// <param name="connector">Connector where the options shall be searched.</param>
        /// <param name="channelXmlPosition">Channel <b>position</b> to search.</param>
        /// <returns><c>null</c> if there is no channel at the requested position, the appropriate <see cref="Channel"/>-object otherwise.</returns>
        private Channel FindChannel(Connector connector, int channelXmlPosition)
        {

            Channel channel = null;

            if (connector != null)
            {
                // Only the first channel with a matching position is returned; a null connector
                // returns null.
                for (int i = 0; i < connector.Channels.Count; i++)
                {
                    IQuantumXChannel quantumXChannel =
                        connector.Channels[i] as IQuantumXChannel;

                    if (quantumXChannel != null && quantumXChannel.XmlAddressPosition == channelXmlPosition)
                    {
                        channel = quantumXChannel as Channel;
                        break;
                    }
                }
            }

            return channel;
        }

        /// <summary>
        /// Search a signal within a channel by its position.
        /// </summary>
        /// <param name="channel">Channel where the options shall be searched.</param>
        /// <param name="signalXmlPosition">Channel <see cref="Signal"/> to search.</param>
        /// <returns><c>null</c> if there is no channel at the requested position, the appropriate <see cref="Signal"/>-object otherwise.</returns>
        private Signal FindSignal(Channel channel, int signalXmlPosition)
        {
            Signal signal = null;

            if (channel != null)
            {
                for (int i = 0; i < channel.Signals.Count; i++)
                {
                    IQuantumXSignal quantumXSignal =
                        channel.Signals[i] as IQuantumXSignal;

                    // Signals are matched on Position, whereas connectors and channels use
                    // XmlAddressPosition.
                    if (quantumXSignal != null && quantumXSignal.Position == signalXmlPosition)
                    {
                        signal = quantumXSignal as Signal;
                        break;
                    }
                }
            }
            return signal;
        }

        #endregion
        #endregion

        private enum ProblemContextType
        {
            ConnectorAssignment = 0,
            ChannelAssignment = 1,
            SignalAssignment = 2,
            SensorAssignment = 3,
            ZeroBalanceAssignment = 4,
            AdditionalFeature = 5
        }
    }
}

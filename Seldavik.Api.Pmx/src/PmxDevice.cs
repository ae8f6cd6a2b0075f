using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Common.Messaging;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.Pmx.Channels;
using Seldavik.Api.Pmx.Connectors;
using Seldavik.Api.Pmx.Core;
using Seldavik.Api.Pmx.Signals;

namespace Seldavik.Api.Pmx
{
    /// <summary>
    /// A PMX amplifier: cards in slots, reached by text commands over TCP. Connect through
    /// DaqEnvironment; continuous measurements run through DaqMeasurement.
    /// </summary>
    public partial class PmxDevice : Device
    {
        #region fields

        /// <summary>
        /// Logger of this class.
        /// </summary>
        private static readonly ILogger _logger = LogManager.CreateLogger(typeof(PmxDevice).FullName);

        /// <summary>
        /// The communication manager.
        /// </summary>
        internal readonly CommunicationManager _comManager;

        #endregion

        /// <summary>
        /// Creates a PMX device; the scan fills in its connection info.
        /// </summary>
        public PmxDevice()
        {
            _comManager = new CommunicationManager(this);
            SignalLists = new List<List<Signal>>();
            DataAcquisitionMode = DataAcquisitionMode.Api;
        }

        #region properties

        /// <summary>
        /// Name of the device family
        /// </summary>
        public override string FamilyName
        {
            get { return PmxDeviceFamily.FAMILY_NAME; }
        }

        /// <summary>
        /// The signals of the prepared measurement, one list per measurement group (one per sample
        /// rate), each in slot and position order; the pins of a digital connector are one group signal.
        /// </summary>
        internal List<List<Signal>> SignalLists { get; private set; }

        #endregion

        #region slot and position of signals

        /// <summary>
        /// Slot of the card of a signal (of the first pin for a digital group signal).
        /// </summary>
        internal int GetSlotNumberOfSignal(Signal signal)
        {
            return GetPmxSignal(signal).Slot;
        }

        /// <summary>
        /// Connector position of a signal (of the first pin for a digital group signal).
        /// </summary>
        internal int GetPositionNumberOfSignal(Signal signal)
        {
            return GetPmxSignal(signal).Position;
        }

        private static IPmxSignal GetPmxSignal(Signal signal)
        {
            var group = signal as DigitalCompressedGroupSignal;
            return (group != null ? group.DigitalCompressedSignals[0] : signal) as IPmxSignal;
        }

        #endregion

        #region connection

        /// <summary>
        /// Opens the connection and reads the layout (cards, connectors, sensors) and the time source.
        /// </summary>
        protected override bool Connect(out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                var connectionInfo = ConnectionInfo as EthernetConnectionInfo;
                if (connectionInfo == null)
                {
                    problems.Add(new ConnectionNotSupportedError(this, SettingType.ConnectionInfo, ConnectionInfo));
                    return false;
                }

                try
                {
                    _comManager.Connect(connectionInfo.IpAddress, connectionInfo.Port);
                    Connectors = _comManager.GetConnectors();
                    _comManager.ReadTimeSource();
                    IsConnected = true;
                }
                catch (CommonAPIException e)
                {
                    _logger.Error(e, "Connecting " + Name + " failed.");
                    _comManager.Disconnect();
                    problems.Add(new CommunicationFailedError(this, SettingType.Connection, e));
                    return false;
                }
            }
            MessageBroker.RaiseDeviceConnectedAsync(this, new DeviceEventArgs(GetUniqueID()));
            return true;
        }

        /// <summary>
        /// Closes and opens the connection again.
        /// </summary>
        protected override bool Reconnect(out List<Problem> problems)
        {
            Disconnect();
            return Connect(out problems);
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        protected override void Disconnect()
        {
            lock (SyncLock)
            {
                _comManager.Disconnect();
                IsConnected = false;
            }
            MessageBroker.RaiseDeviceDisconnectedAsync(this, new DeviceEventArgs(GetUniqueID()));
        }

        /// <summary>
        /// A PMX device is reached by IP address and port.
        /// </summary>
        protected override ConnectionInfo MapConnectionInfo(ConnectionInfo connectionInfo)
        {
            return connectionInfo as EthernetConnectionInfo;
        }

        /// <summary>
        /// Takes name, serial number, model and firmware from the scanned device at the same address.
        /// </summary>
        protected override bool RefreshDeviceInfo(List<Problem> problems)
        {
            var connectionInfo = (EthernetConnectionInfo)ConnectionInfo;
            PmxDevice scanned = Scanner.Scan(FamilyName).Cast<PmxDevice>().FirstOrDefault(device =>
                ((EthernetConnectionInfo)device.ConnectionInfo).IpAddress == connectionInfo.IpAddress
                && ((EthernetConnectionInfo)device.ConnectionInfo).Port == connectionInfo.Port);
            if (scanned == null)
            {
                return false;
            }
            Name = scanned.Name;
            SerialNo = scanned.SerialNo;
            Model = scanned.Model;
            FirmwareVersion = scanned.FirmwareVersion;
            IsConnectable = scanned.IsConnectable;
            return true;
        }

        /// <summary>
        /// Reads the sensors of the channels whose TEDS was activated back from the device.
        /// </summary>
        protected override void HandleChannelsChangesTriggeredByTedsActivation(Dictionary<Connector, Channel> channels, List<Problem> problems)
        {
            foreach (var entry in channels)
            {
                var connector = entry.Key as PmxAnalogInConnector;
                var channel = entry.Value as PmxAnalogInChannel;
                if (connector == null || channel == null)
                {
                    continue;
                }
                _comManager.SelectSlot(connector.Slot);
                _comManager.SelectConnectorOfSelectedSlot(connector.Position);
                channel.Sensor = _comManager.GetAnalogInSensorOfSelectedConnector();
            }
        }

        #endregion

        #region continuous measurement

        /// <summary>
        /// Groups the signals by sample rate (one measurement group each, at most three) and the
        /// pins of a digital connector into one group signal, then sets groups and recording masks.
        /// </summary>
        protected override void PrepareDaq(List<Signal> measurementSignals)
        {
            lock (SyncLock)
            {
                SignalLists = new List<List<Signal>>();
                foreach (var rateSignals in measurementSignals.GroupBy(signal => signal.SampleRate))
                {
                    var signals = rateSignals.Where(signal => !(signal is PmxDigitalSignal)).ToList();
                    foreach (var pins in rateSignals.OfType<PmxDigitalSignal>().GroupBy(pin => new { pin.Slot, pin.Position }))
                    {
                        signals.Add(new DigitalCompressedGroupSignal(pins.Key.Position, pins.Cast<DigitalCompressedSignal>().ToList()));
                    }
                    signals.Sort(SignalSorter.CompareSignalsBySlotPosition);
                    SignalLists.Add(signals);
                }

                var sortedSignals = SignalLists.SelectMany(signals => signals).ToList();
                sortedSignals.Sort(SignalSorter.CompareSignalsBySlotPosition);
                _comManager.AssignMeasurementGroups(SignalLists);
                _comManager.AssignRecordingMasks(sortedSignals, SignalLists.Count);
            }
        }

        /// <summary>
        /// Sends the start command; EndStartDaq takes its reply.
        /// </summary>
        protected override void BeginStartDaq()
        {
            _comManager.BeginConcurrentStartDaq();
        }

        /// <summary>
        /// Takes the reply of the start command.
        /// </summary>
        protected override void EndStartDaq()
        {
            _comManager.EndConcurrentStartDaq();
            IsReadingDaqValues = true;
        }

        /// <summary>
        /// Moves the buffered lines of the device into the signals.
        /// </summary>
        protected override void ReadDaqValues()
        {
            lock (SyncLock)
            {
                _comManager.ReadDaqValues();
            }
        }

        /// <summary>
        /// Stops the continuous measurement.
        /// </summary>
        protected override void StopDaq()
        {
            lock (SyncLock)
            {
                IsReadingDaqValues = false;
                if (_comManager.IsNetworkConnectionAlive)
                {
                    _comManager.StopDaq();
                }
            }
        }

        /// <summary>
        /// Api, and StandAlone and Slave as far as time source and synchronisation allow.
        /// </summary>
        public override List<DataAcquisitionMode> GetPossibleDataAcquisitionModes()
        {
            lock (SyncLock)
            {
                return _comManager.GetPossibleDataAcquisitionModes();
            }
        }

        #endregion

        #region single values

        /// <summary>
        /// Reads the current value of each signal (a digital pin gets 0 or 1).
        /// </summary>
        public override void ReadSingleMeasurementValue(List<Signal> measurementSignals)
        {
            lock (SyncLock)
            {
                foreach (var signal in measurementSignals)
                {
                    double value;
                    bool isValid = _comManager.ReadSingleMeasurementValue(GetSlotNumberOfSignal(signal), GetPositionNumberOfSignal(signal), out value);
                    SetSingleValue(signal, value, isValid);
                }
            }
        }

        /// <summary>
        /// Reads the current values of all connectors with one query.
        /// </summary>
        public override void ReadSingleMeasurementValueOfAllSignals()
        {
            lock (SyncLock)
            {
                double[] values;
                _comManager.ReadAllMeasurementValues(out values);
                // The device answers one value per slot and connector, in the order of the connectors.
                var positions = Connectors.Cast<IPmxConnector>().Select(connector => new { connector.Slot, connector.Position }).Distinct().ToList();
                for (int index = 0; index < positions.Count && index < values.Length; index++)
                {
                    foreach (var connector in Connectors.Where(c => ((IPmxConnector)c).Slot == positions[index].Slot && ((IPmxConnector)c).Position == positions[index].Position))
                    {
                        foreach (var signal in connector.Channels.SelectMany(channel => channel.Signals))
                        {
                            // a value the device could not deliver comes as OVERFLOWVALUE
                            SetSingleValue(signal, values[index], values[index] < CommunicationManager.OVERFLOWVALUE);
                        }
                    }
                }
            }
        }

        private void SetSingleValue(Signal signal, double value, bool isValid)
        {
            var pin = signal as DigitalCompressedSignal;
            if (pin != null)
            {
                value = ((int)value & pin.MaskedBitValue) != 0 ? 1.0 : 0.0;
            }
            signal.SetSingleMeasurementValue((DateTime.UtcNow - NtpStartDate).TotalSeconds, isValid ? value : Overflow,
                isValid ? MeasurementValueState.Valid : MeasurementValueState.Overflow);
        }

        #endregion
    }
}

#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
using Seldavik.Api.Mgc.Core;
using Seldavik.Api.Mgc.Signals;
using Seldavik.Api.Mgc.Sorter;

#endregion

namespace Seldavik.Api.Mgc
{
    /// <summary>
    /// An MGCplus device: amplifiers in slots, reached by text commands over TCP.
    /// </summary>
    public sealed partial class MgcDevice : Device
    {
        #region Fields

        private static readonly ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        /// <summary>
        /// The command connection to the device.
        /// </summary>
        internal readonly CommunicationManager _comManager;

        /// <summary>
        /// Signals of the prepared measurement, one list per measurement group (sample rate), each
        /// sorted by slot and position.
        /// </summary>
        private List<List<Signal>> _signalLists = new List<List<Signal>>();

        private MgcAdditionalFeatures _additionalFeatures;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a device; the scan fills its connection info.
        /// </summary>
        public MgcDevice()
        {
            _comManager = new CommunicationManager(this);
            DataAcquisitionMode = DataAcquisitionMode.Api;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the device family.
        /// </summary>
        public override string FamilyName
        {
            get { return MgcDeviceFamily.FAMILY_NAME; }
        }

        /// <summary>
        /// The MGCplus specific features (direct commands, device status, sync mode, time
        /// channel format).
        /// </summary>
        public MgcAdditionalFeatures AdditionalFeatures
        {
            get { return _additionalFeatures ?? (_additionalFeatures = new MgcAdditionalFeatures(this)); }
        }

        #endregion

        #region Signal location

        /// <summary>
        /// Slot of the amplifier the signal belongs to.
        /// </summary>
        /// <exception cref="UnknownSignalException">The signal is no MGCplus signal.</exception>
        internal int GetSlotNumberOfSignal(Signal signal)
        {
            return GetMgcSignal(signal).Slot;
        }

        /// <summary>
        /// Position (connector) of the signal on its amplifier.
        /// </summary>
        /// <exception cref="UnknownSignalException">The signal is no MGCplus signal.</exception>
        internal int GetPositionNumberOfSignal(Signal signal)
        {
            return GetMgcSignal(signal).Position;
        }

        private static IMgcSignal GetMgcSignal(Signal signal)
        {
            // a group of digital signals is located by its first member
            IMgcSignal mgcSignal = (signal is DigitalCompressedGroupSignal groupSignal && groupSignal.DigitalCompressedSignals.Count > 0)
                ? groupSignal.DigitalCompressedSignals[0] as IMgcSignal
                : signal as IMgcSignal;
            if (mgcSignal == null)
            {
                throw new UnknownSignalException("Signal is no MGCplus signal: " + signal);
            }
            return mgcSignal;
        }

        #endregion

        #region Connection

        /// <summary>
        /// see <see cref="Device.Connect"/>
        /// </summary>
        protected override bool Connect(out List<Problem> problems)
        {
            lock (SyncLock)
            {
                problems = new List<Problem>();
                if (IsConnected)
                {
                    return true;
                }

                var ethernetConnectionInfo = ConnectionInfo as EthernetConnectionInfo;
                try
                {
                    if (ethernetConnectionInfo == null)
                    {
                        throw new ConnectionFailedException("No ethernet connection info");
                    }
                    _comManager.Connect(ethernetConnectionInfo.IpAddress, ethernetConnectionInfo.Port);
                    _comManager.ReadTimeSource();
                    SyncMode = _comManager.ReadSyncMode();
                    Connectors = _comManager.GetConnectors();
                    IsConnected = true;
                    MessageBroker.RaiseDeviceConnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Update));
                    _logger.InfoFormat("Connected to MGCplus {0} ({1} connectors).", Name, Connectors.Count);
                }
                catch (Exception e)
                {
                    _comManager.Disconnect();
                    IsConnected = false;
                    string address = ethernetConnectionInfo == null ? "unknown address" : ethernetConnectionInfo.IpAddress + ":" + ethernetConnectionInfo.Port;
                    problems.Add(new CommunicationFailedError(this, SettingType.Device, e) { OriginalMessage = "Connection to MGCplus device (" + address + ") failed." });
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// see <see cref="Device.Reconnect"/>
        /// </summary>
        protected override bool Reconnect(out List<Problem> problems)
        {
            lock (SyncLock)
            {
                Disconnect();
                return Connect(out problems);
            }
        }

        /// <summary>
        /// see <see cref="Device.Disconnect"/>
        /// </summary>
        protected override void Disconnect()
        {
            lock (SyncLock)
            {
                if (!IsConnected)
                {
                    return;
                }
                try
                {
                    if (IsReadingDaqValues)
                    {
                        StopDaq();
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Stopping the measurement before disconnecting failed.");
                }
                finally
                {
                    _comManager.Disconnect();
                    IsConnected = false;
                    MessageBroker.RaiseDeviceDisconnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Update));
                }
            }
        }

        /// <summary>
        /// The device is reached through an ethernet connection info (address and command port).
        /// </summary>
        protected override ConnectionInfo MapConnectionInfo(ConnectionInfo connectionInfo)
        {
            var ethernetConnectionInfo = connectionInfo as EthernetConnectionInfo;
            if (ethernetConnectionInfo == null)
            {
                return null;
            }
            return new EthernetConnectionInfo()
            {
                IpAddress = ethernetConnectionInfo.IpAddress,
                SubnetMask = ethernetConnectionInfo.SubnetMask,
                Port = ethernetConnectionInfo.Port
            };
        }

        /// <summary>
        /// The device answers on the connection info if it lists its slots there; name and serial
        /// number come from the scan.
        /// </summary>
        protected override bool RefreshDeviceInfo(List<Problem> problems)
        {
            if (IsConnected)
            {
                return _comManager.GetSlotNumbers().Count > 0;
            }

            var ethernetConnectionInfo = (EthernetConnectionInfo)ConnectionInfo;
            try
            {
                _comManager.Connect(ethernetConnectionInfo.IpAddress, ethernetConnectionInfo.Port);
                return _comManager.GetSlotNumbers().Count > 0;
            }
            catch (Exception e)
            {
                problems.Add(new CommunicationFailedError(this, SettingType.Device, e));
                return false;
            }
            finally
            {
                _comManager.Disconnect();
            }
        }

        /// <summary>
        /// Puts the channels read after a TEDS activation in place of the old ones.
        /// </summary>
        protected override void HandleChannelsChangesTriggeredByTedsActivation(Dictionary<Connector, Channel> channels, List<Problem> problems)
        {
            foreach (KeyValuePair<Connector, Channel> entry in channels)
            {
                entry.Key.Channels.Clear();
                entry.Key.Channels.Add(entry.Value);
            }
        }

        #endregion

        #region Data acquisition

        /// <summary>
        /// One measurement group per sample rate; sets the groups, their sample rates and the time
        /// channel format on the device.
        /// </summary>
        protected override void PrepareDaq(List<Signal> measurementSignals)
        {
            lock (SyncLock)
            {
                _signalLists = measurementSignals.GroupBy(signal => signal.SampleRate).Select(group => group.ToList()).ToList();
                foreach (List<Signal> signals in _signalLists)
                {
                    signals.Sort(SignalSorter.CompareSignalsBySlotPosition);
                }
                _comManager.AssignMeasurementGroups(_signalLists);
                _comManager.AssignSampleRatesOfMeasurementGroups(_signalLists);
            }
        }

        /// <summary>
        /// see <see cref="Device.BeginStartDaq"/>
        /// </summary>
        protected override void BeginStartDaq()
        {
            lock (SyncLock)
            {
                _comManager.BeginConcurrentStartDaq();
            }
        }

        /// <summary>
        /// see <see cref="Device.EndStartDaq"/>
        /// </summary>
        protected override void EndStartDaq()
        {
            lock (SyncLock)
            {
                _comManager.EndConcurrentStartDaq();
                IsReadingDaqValues = true;
            }
        }

        /// <summary>
        /// see <see cref="Device.ReadDaqValues"/>
        /// </summary>
        protected override void ReadDaqValues()
        {
            lock (SyncLock)
            {
                _comManager.ReadDaqValues(_signalLists);
            }
        }

        /// <summary>
        /// see <see cref="Device.StopDaq"/>
        /// </summary>
        protected override void StopDaq()
        {
            lock (SyncLock)
            {
                // the device answers the stop command only while it measures
                if (IsReadingDaqValues)
                {
                    IsReadingDaqValues = false;
                    _comManager.StopDaq();
                }
            }
        }

        /// <summary>
        /// see <see cref="Device.GetPossibleDataAcquisitionModes"/>
        /// </summary>
        public override List<DataAcquisitionMode> GetPossibleDataAcquisitionModes()
        {
            return new List<DataAcquisitionMode>() { DataAcquisitionMode.Api };
        }

        /// <summary>
        /// Reads one value of each of the signals (analog input, virtual, CAN and digital signals).
        /// </summary>
        public override void ReadSingleMeasurementValue(List<Signal> measurementSignals)
        {
            lock (SyncLock)
            {
                foreach (Signal signal in measurementSignals)
                {
                    if (!IsSignalPartOfDevice(signal))
                    {
                        throw new UnknownSignalException("Signal does not belong to current device!");
                    }
                }
                _comManager.ReadAllAnalogInAndVirtualAndCanInMeasurementValues(measurementSignals);
                _comManager.ReadAllDigitalMeasurementValues(measurementSignals);
            }
        }

        /// <summary>
        /// see <see cref="Device.ReadSingleMeasurementValueOfAllSignals"/>
        /// </summary>
        public override void ReadSingleMeasurementValueOfAllSignals()
        {
            ReadSingleMeasurementValue(GetAllSignals().Where(signal => signal.IsMeasurable).ToList());
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.SpectrumInfos;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// A measurement device: its connectors, channels and signals, and what can be done with
    /// it. The drivers derive their devices from it (through StreamingDevice where the values
    /// are streamed). Connecting goes through DaqEnvironment.
    /// </summary>
    public abstract class Device
    {
        #region Constants

        /// <summary>
        /// The value a measurement value gets when the amplifier was in overflow.
        /// </summary>
        public const double Overflow = double.MaxValue;

        /// <summary>
        /// Timestamps are seconds since this date (the NTP era).
        /// </summary>
        private static readonly DateTime NTP_START_DATE = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #endregion

        #region Constructor

        protected Device()
        {
            SyncLock = new object();
            Connectors = new List<Connector>();
            SupportedDataRateDomains = new List<DataRateDomainType>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lock that every access to the device and its communication takes.
        /// </summary>
        public object SyncLock { get; private set; }

        /// <summary>
        /// Name of the device family the device belongs to.
        /// </summary>
        public abstract string FamilyName { get; }

        public string Name { get; set; }

        public string SerialNo { get; set; }

        public string Model { get; set; }

        public string FirmwareVersion { get; set; }

        public string HardwareVersion { get; set; }

        public string ProtectionType { get; set; }

        /// <summary>
        /// Lowest firmware version the driver supports.
        /// </summary>
        public string MinimumFirmwareVersionSupported { get; set; }

        public bool IsConnected { get; set; }

        /// <summary>
        /// True when the scan found the device free to connect.
        /// </summary>
        public bool IsConnectable { get; set; }

        /// <summary>
        /// True when the driver knows the device but does not support its model.
        /// </summary>
        public bool IsUnsupportedModel { get; protected set; }

        public ConnectionInfo ConnectionInfo { get; set; }

        public List<Connector> Connectors { get; set; }

        public TimeSource TimeSource { get; set; }

        public SyncModeType SyncMode { get; set; }

        public DataRateDomainType DataRateDomain { get; set; }

        public List<DataRateDomainType> SupportedDataRateDomains { get; set; }

        public DataAcquisitionMode DataAcquisitionMode { get; set; }

        public FbgFiberInfo FbgFiberInfo { get; set; }

        /// <summary>
        /// Start of the timestamps (1900-01-01 UTC).
        /// </summary>
        public DateTime NtpStartDate
        {
            get { return NTP_START_DATE; }
        }

        public bool IsLedFlashSupported { get; set; }

        public bool IsIpChangeSupported { get; set; }

        public bool IsAnalogOutChannelDisablingSupported { get; set; }

        public bool IsCanBusTerminationSupported { get; set; }

        public bool IsCanBusSupplyVoltageSupported { get; set; }

        public bool IsEnablingRoutingSupported { get; set; }

        public bool IsRoutingEnabled { get; set; }

        public virtual bool IsFirmwareUpdateSupported { get; set; }

        public virtual bool IsAutomaticTedsMonitoringSupported
        {
            get { return false; }
        }

        public virtual bool HasAdditionalTedsFieldsSupport
        {
            get { return false; }
        }

        public virtual bool IsReadingFbgSpectrumSupported
        {
            get { return false; }
        }

        public virtual bool IsElectricalSnapshotSupported
        {
            get { return false; }
        }

        /// <summary>
        /// True while the device reads acquisition values.
        /// </summary>
        protected bool IsReadingDaqValues { get; set; }

        #endregion

        #region Browsing

        /// <summary>
        /// The serial number, or the IP address while the serial number is not known.
        /// </summary>
        public string GetUniqueID()
        {
            if (!string.IsNullOrEmpty(SerialNo))
            {
                return SerialNo;
            }

            return (ConnectionInfo as EthernetConnectionInfo)?.IpAddress;
        }

        /// <summary>
        /// The signals of all channels of all connectors, in that order.
        /// </summary>
        public List<Signal> GetAllSignals()
        {
            return Connectors.SelectMany(connector => connector.Channels).SelectMany(channel => channel.Signals).ToList();
        }

        /// <summary>
        /// The connector holding the channel, or null.
        /// </summary>
        public Connector FindConnector(Channel channel)
        {
            return Connectors.FirstOrDefault(connector => connector.Channels.Contains(channel));
        }

        /// <summary>
        /// The connector holding the signal, or null.
        /// </summary>
        public Connector FindConnector(Signal signal)
        {
            return Connectors.FirstOrDefault(connector => connector.Channels.Exists(channel => channel.Signals.Contains(signal)));
        }

        /// <summary>
        /// The channel holding the signal, or null.
        /// </summary>
        public Channel FindChannel(Signal signal)
        {
            return Connectors.SelectMany(connector => connector.Channels).FirstOrDefault(channel => channel.Signals.Contains(signal));
        }

        /// <summary>
        /// The analog-in, CAN-in or FBG channel the sensor is set on, or null.
        /// </summary>
        public Channel FindChannel(Sensor sensor)
        {
            return Connectors.SelectMany(connector => connector.Channels).FirstOrDefault(channel =>
                ((channel as AnalogInChannel)?.Sensor ?? (channel as CanInChannel)?.Sensor ?? (channel as FbgChannel)?.Sensor) == sensor);
        }

        /// <summary>
        /// The signal the filter is selected on, or null.
        /// </summary>
        public Signal FindSignal(Filter filter)
        {
            return GetAllSignals().FirstOrDefault(signal => signal is IFilterable filterable && filterable.SelectedFilter == filter);
        }

        public bool IsConnectorPartOfDevice(Connector connector)
        {
            return Connectors.Contains(connector);
        }

        public bool IsChannelPartOfDevice(Channel channel)
        {
            return FindConnector(channel) != null;
        }

        public bool IsSignalPartOfDevice(Signal signal)
        {
            return FindConnector(signal) != null;
        }

        #endregion

        #region Zero balance

        /// <summary>
        /// Balances the channels to their zero target: reads the first signal of each channel
        /// numberOfMeasurementValuesToUse times, moves the channel's Zero.Offset by the mean minus
        /// the target and assigns the zero to the device. Channels without zero, without signal or
        /// with balancing inhibited are left as they are and reported.
        /// </summary>
        public bool SetZeroBalance(List<Channel> channels, out List<Problem> problems, int numberOfMeasurementValuesToUse = 1)
        {
            problems = new List<Problem>();
            var zeroChannels = new List<Channel>();
            foreach (var channel in channels)
            {
                var zero = (channel as IZero)?.Zero;
                if (zero == null || channel.Signals.Count == 0)
                {
                    problems.Add(new TypeNotSupportedError(this, channel, SettingType.Zero, channel.GetType().Name));
                }
                else if (zero.IsZeroBalancingInhibited)
                {
                    problems.Add(new ValueNotAssignedWarning(this, channel, SettingType.Zero) { OriginalMessage = "Zero balancing is inhibited." });
                }
                else
                {
                    zeroChannels.Add(channel);
                }
            }

            var signals = zeroChannels.Select(channel => channel.Signals[0]).ToList();
            var sums = new double[signals.Count];
            var counts = new int[signals.Count];
            for (int n = 0; n < numberOfMeasurementValuesToUse && signals.Count > 0; n++)
            {
                ReadSingleMeasurementValue(signals);
                for (int i = 0; i < signals.Count; i++)
                {
                    var value = signals[i].GetSingleMeasurementValue();
                    if (value.State == MeasurementValueState.Valid)
                    {
                        sums[i] += value.Value;
                        counts[i]++;
                    }
                }
            }

            for (int i = 0; i < zeroChannels.Count; i++)
            {
                if (counts[i] == 0)
                {
                    problems.Add(new OperationFailedError(this, zeroChannels[i], SettingType.Zero, "Offset") { OriginalMessage = "No valid measurement value." });
                    continue;
                }

                var zero = ((IZero)zeroChannels[i]).Zero;
                zero.Offset += sums[i] / counts[i] - zero.Target;
                AssignZero(zeroChannels[i], out var assignProblems);
                problems.AddRange(assignProblems);
            }

            return !problems.HasError();
        }

        #endregion

        #region Connection

        /// <summary>
        /// Identifies the device at the address: maps the connection info to the device's own
        /// kind and reads the device info from there.
        /// </summary>
        public virtual bool Find(ConnectionInfo connectionInfo, out List<Problem> problems)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException(nameof(connectionInfo));
            }

            lock (SyncLock)
            {
                problems = new List<Problem>();
                var mappedConnectionInfo = MapConnectionInfo(connectionInfo);
                if (mappedConnectionInfo == null)
                {
                    problems.Add(new ConnectionNotSupportedError(this, SettingType.ConnectionInfo, connectionInfo));
                    return false;
                }

                ConnectionInfo = mappedConnectionInfo;
                if (!RefreshDeviceInfo(problems) && !problems.HasError())
                {
                    problems.Add(new ConnectionNotSupportedError(this, SettingType.ConnectionInfo, connectionInfo));
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// Connects the device; called through DaqEnvironment.Connect.
        /// </summary>
        protected internal abstract bool Connect(out List<Problem> problems);

        /// <summary>
        /// Connects the device again and checks that it is the same one; called through
        /// DaqEnvironment.Reconnect.
        /// </summary>
        protected internal abstract bool Reconnect(out List<Problem> problems);

        /// <summary>
        /// Disconnects the device; called through DaqEnvironment.Disconnect.
        /// </summary>
        protected internal abstract void Disconnect();

        /// <summary>
        /// The connection info of the device's own kind for the one given, or null when the
        /// device cannot be reached that way.
        /// </summary>
        protected internal abstract ConnectionInfo MapConnectionInfo(ConnectionInfo connectionInfo);

        /// <summary>
        /// Reads name, model, serial number and versions at the current connection info.
        /// </summary>
        protected internal abstract bool RefreshDeviceInfo(List<Problem> problems);

        /// <summary>
        /// Takes over the channels that changed when TEDS were activated.
        /// </summary>
        protected internal abstract void HandleChannelsChangesTriggeredByTedsActivation(Dictionary<Connector, Channel> channels, List<Problem> problems);

        #endregion

        #region Data acquisition

        protected internal abstract void PrepareDaq(List<Signal> measurementSignals);

        protected internal abstract void BeginStartDaq();

        protected internal abstract void EndStartDaq();

        protected internal abstract void ReadDaqValues();

        protected internal abstract void StopDaq();

        public abstract List<DataAcquisitionMode> GetPossibleDataAcquisitionModes();

        public abstract void ReadSingleMeasurementValue(List<Signal> measurementSignals);

        public abstract void ReadSingleMeasurementValueOfAllSignals();

        /// <summary>
        /// Reads the electrical value of the signal; only where IsElectricalSnapshotSupported.
        /// </summary>
        public virtual double ReadSingleElectricalValue(AnalogInSignal signal)
        {
            throw new NotSupportedException($"Device {GetUniqueID()} has no electrical snapshot.");
        }

        #endregion

        #region Assign

        public abstract bool SetDataRateDomain(DataRateDomainType dataRateDomain, out List<Problem> problems);

        public abstract bool AssignConnector(Connector connector, out List<Problem> problems);

        public abstract bool AssignChannel(Channel channel, out List<Problem> problems);

        public abstract bool AssignSignal(Signal signal, out List<Problem> problems);

        public abstract bool AssignSensor(Channel channel, out List<Problem> problems);

        public abstract bool AssignZero(Channel channel, out List<Problem> problems);

        public abstract bool AssignAutoCalibrationMode(Channel channel, out List<Problem> problems);

        public abstract bool AssignTimeSource(out List<Problem> problems);

        #endregion

        #region TEDS

        public abstract Sensor ReadTeds(Connector connector, out string tid, out List<Problem> problems);

        public abstract bool WriteTeds(Connector connector, out List<Problem> problems, Sensor sensor, string tid = null, string channelName = null);

        public abstract bool ActivateTeds(Connector connector, out List<Problem> problems);

        public virtual bool SetTedsUsageMode(Connector connector, TedsUsageMode tedsUsageMode, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.TedsParameterization, "TedsUsageMode");
            return false;
        }

        #endregion

        #region Skills

        public abstract List<SensorType> GetSupportedSensorTypes(Channel channel, bool isOfflineQuery = false);

        public abstract List<decimal> GetSupportedFilterFrequencies(Filter filter, bool isOfflineQuery = false);

        public abstract List<decimal> GetSupportedSampleRates(Signal signal, bool isOfflineQuery = false);

        public abstract List<ScalingType> GetSupportedScalingTypes(Channel channel, bool isOfflineQuery = false);

        public abstract List<Filter> GetSupportedFilters(Signal signal, bool isOfflineQuery = false);

        public abstract string GetSupportedJackType(Signal signal, bool isOfflineQuery = false);

        public virtual List<int> GetSupportedCanBitRates()
        {
            return new List<int>();
        }

        public abstract bool IsFirmwareVersionSupported(string firmwareVersion);

        #endregion

        #region Outputs

        public abstract void SetDigitalIO(DigitalSignal digitalSignal, DigitalValueType value);

        public abstract void SetAnalogOut(AnalogOutSignal analogOutSignal, decimal value);

        #endregion

        #region Settings

        public abstract bool SetInputSignalReference(IInputSignalReference channel, Device inputSignalDevice, Signal inputSignal, out List<Problem> problems);

        public abstract bool RemoveInputSignalReference(IInputSignalReference channel, out List<Problem> problems);

        public abstract bool SetDeviceName(string newName, out List<Problem> problems);

        public abstract bool SetChannelName(Channel channel, string channelName, out List<Problem> problems);

        public abstract bool SetSignalName(Signal signal, string signalName, out List<Problem> problems);

        public abstract bool SetUnit(Channel channel, string unit, out List<Problem> problems);

        public abstract bool SetCanChannelActivation(List<Channel> canChannels, bool activated, out List<Problem> problems);

        public abstract bool SetCanBusParameters(CanConnector canConnector, out List<Problem> problems);

        public abstract bool SetShunt(Connector connector, ShuntMode mode, out List<Problem> problems);

        public abstract bool SetShunt(List<Connector> connectors, ShuntMode mode, out List<Problem> problems);

        public abstract ShuntMode GetShunt(Connector connector);

        public abstract List<ShuntMode> GetShunt(List<Connector> connectors);

        public virtual bool SetFbgDetectionThreshold(FbgConnector fbgConnector, double detectionThreshold, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Connector, "DetectionThreshold");
            return false;
        }

        public virtual bool SetFbgChannelActivation(List<FbgChannel> fbgChannels, bool activate, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Channel, "IsActive");
            return false;
        }

        public virtual bool SetFbgChannelDetectionRange(FbgChannel fbgChannel, double wavelengthLow, double wavelengthHigh, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Channel, "DetectionRange");
            return false;
        }

        #endregion

        #region Network

        public virtual bool ChangeIp(string ipAddress, string subnetMask, bool isDhcp, string gateWay, uint tcpPort, string interfaceName, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Communication, "IpAddress");
            return false;
        }

        public virtual bool EnableRouting(out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Communication, "IsRoutingEnabled");
            return false;
        }

        public virtual bool DisableRouting(out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Communication, "IsRoutingEnabled");
            return false;
        }

        #endregion

        #region Status and diagnostics

        public abstract void GetTimeSourceQuality(out double offsetInMs, out string quality);

        public abstract List<DeviceStatus> GetDeviceStatusList(out List<Problem> problems, StatusType statusTypesToGet = StatusType.AllTypes);

        public abstract List<DeviceStatus> GetDeviceStatusList(Connector connector, out List<Problem> problems);

        public abstract List<DeviceStatus> GetDeviceStatusList(Channel channel, out List<Problem> problems);

        public virtual List<DeviceErrorStatus> GetDeviceErrorStatusList(out List<Problem> problems)
        {
            problems = new List<Problem>();
            return new List<DeviceErrorStatus>();
        }

        public virtual List<DeviceErrorStatus> GetDeviceErrorStatusList(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>();
            return new List<DeviceErrorStatus>();
        }

        public virtual List<DeviceErrorStatus> GetDeviceErrorStatusList(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            return new List<DeviceErrorStatus>();
        }

        public abstract bool FlashLed(LedFlashMode mode, out List<Problem> problems);

        public abstract bool FlashLed(Connector connector, LedFlashMode mode, out List<Problem> problems);

        public abstract bool FlashLed(List<Connector> connectors, LedFlashMode mode, out List<Problem> problems);

        public abstract void Reset(out List<Problem> problems);

        public abstract string GetAmplifierType(Channel channel);

        public abstract string GetAmplifierSerialNumber(Channel channel);

        public abstract string GetChannelHardwareInfo(Channel channel);

        public virtual List<CalibrationCertificateFileInfo> GetCalibrationCertificateFileInfos(ReleaseType releaseType, string outputDirectory, out List<Problem> problems)
        {
            problems = NotSupported(SettingType.Device, "CalibrationCertificate");
            return new List<CalibrationCertificateFileInfo>();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The answer of the optional members a device does not override.
        /// </summary>
        private List<Problem> NotSupported(SettingType settingType, string propertyName)
        {
            return new List<Problem> { new OperationFailedError(this, settingType, propertyName) { OriginalMessage = $"Not supported by {GetType().Name}." } };
        }

        #endregion
    }
}

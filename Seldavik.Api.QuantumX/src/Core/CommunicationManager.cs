using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Core.Xml;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Scalings;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Signals;


namespace Seldavik.Api.QuantumX.Core
{
    /// <summary>
    /// Manages the direct communication with the QuantumX device.
    /// </summary>
    internal partial class CommunicationManager
    {
        private const XmlViewType ALL_VIEWS = 0;

        private const int MAX_SIGNAL_COUNT = 600;

        private const int MAX_TIME_IN_MS_UNTIL_DEVICE_IS_READY = 30000;

        #region Fields

        private readonly LogContext _logContextDevQuXCommunication = new LogContext();
        private readonly LogContext _logContextMeasurementsSingle = new LogContext();

        private readonly QuantumXDevice _device;

        private readonly XmlDeviceDataManager _xmlDeviceDataManager;
        private readonly XmlConnectorDataManager _xmlConnectorDataManager;
        private readonly XmlChannelDataManager _xmlChannelDataManager;
        private readonly XmlSignalDataManager _xmlSignalDataManager;
        private readonly XmlZeroBalanceDataManager _xmlZeroBalanceDataManager;
        private readonly XmlSensorDataManager _xmlSensorDataManager;

        private Dictionary<string, int> _snapshotSignalList;
        private double[] _snapshotValuesBuffer;

        #endregion

        internal CommunicationManager(QuantumXDevice device)
        {
            if (device == null)
                throw new ArgumentNullException(nameof(device));

            _device = device;

            _xmlDeviceDataManager = new XmlDeviceDataManager(_device);
            _xmlConnectorDataManager = new XmlConnectorDataManager(_device);
            _xmlChannelDataManager = new XmlChannelDataManager(_device);
            _xmlSignalDataManager = new XmlSignalDataManager(_device);
            _xmlZeroBalanceDataManager = new XmlZeroBalanceDataManager(_device);
            _xmlSensorDataManager = new XmlSensorDataManager(_device);

            _snapshotSignalList = new Dictionary<string, int>();
        }

        #region Properties

        public bool IsConnected => _connectedDeviceIds.Contains(_device.Uuid);

        #endregion

        #region Static methods


        /// <summary>
        /// Initializes all resources needed to initialize a QuantumXDevice.
        /// </summary>
        internal static void Initialize()
        {
            FrameworkDllWrapper.Init();
            Logger.Debug(() => $"{nameof(FrameworkDllWrapper)} initialized.");
        }

        /// <summary>
        /// Unloads all resources needed to initialize a QuantumXDevice.
        /// </summary>
        internal static void CleanUp()
        {
            FrameworkDllWrapper.Unload();
            Logger.Debug(() => $"{nameof(FrameworkDllWrapper)} unloaded.");
        }

        #endregion

        /// <summary>
        /// Connects to the QuantumX device with the IP address and port of its connection info.
        /// </summary>
        /// <returns>The UUID of the connected QuantumX device.</returns>
        internal ulong ConnectToDevice(out bool wasAlreadyConnected)
        {
            // A device whose Uuid is already registered returns at once, so the log categories and
            // the snapshot signal data are not rebuilt on a repeated call.
            if (_connectedDeviceIds.Contains(_device.Uuid))
            {
                wasAlreadyConnected = true;
                return _device.Uuid;
            }

            var connectionInfo = _device.ConnectionInfo as StreamingConnectionInfo;
            if (connectionInfo != null)
            {
                var uuid = FrameworkDllWrapper.ConnectToTcpIpDev(connectionInfo.IpAddress, connectionInfo.Port);
                // The returned uuid may belong to a device already registered under another Uuid,
                // so it is checked again before adding to keep the list free of duplicates.
                wasAlreadyConnected = _connectedDeviceIds.Contains(uuid);
                if (!wasAlreadyConnected)
                    _connectedDeviceIds.Add(uuid);

                // The Uuid must be stored before the log categories and the snapshot refresh
                // below, because both use _device.Uuid.
                _device.Uuid = uuid;

                if (LogManager.IsLoggingRunning)
                {
                    // Dots are replaced so the name or unique ID does not create extra levels in
                    // the dot-separated log category, as the categories below are built with dots.
                    var deviceId = (!string.IsNullOrWhiteSpace(_device.Name) ? _device.Name : _device.GetUniqueID()).Replace('.', '_');
                    var uuidString = UuidConverter.ToString(_device.Uuid);
                    _logContextDevQuXCommunication.Category = "Communication.QuantumX." + deviceId + "_[" + uuidString + "]";
                    _logContextMeasurementsSingle.Category = "Measurements.DeviceRead.QuantumX." + deviceId + "_[" + uuidString + "]";
                }

                // This runs only after the Uuid is set, so the snapshot signal list matches the
                // newly connected device.
                RefreshSnapshotSignalData();

                return uuid;
            }
            else
            {
                throw new InvalidOperationException(
                    "Missing " + typeof(StreamingConnectionInfo).Name + " instance for the QuantumX device " +
                    _device.Name + ".");
            }
        }

        /// <summary>
        /// Waits until the TEDS parameterization of the given channel has finished, at most for the given timeout (at least 5 s).
        /// Returns true, if the parameterization is not running anymore within the timeout.
        /// </summary>
        internal bool WaitUntilTedsHasFinishedParameterization(IQuantumXChannel channel, int timeoutInMs = 30000)
        {
            // Values below 5000 ms are raised to 5000 ms, so the quick phase of up to 4 s always
            // leaves at least 1 s for the relaxed phase; for example 2000 becomes 5000.
            if (timeoutInMs < 5000)
                timeoutInMs = 5000;

            var result = false;
            // Both polling phases share one stopwatch, so the 4 s quick phase counts toward
            // timeoutInMs rather than adding to it.
            var stopwatch = Stopwatch.StartNew();

            // first enter a quick query mode for 4 s, so that all teds sensors have a chance to
            //  get recognized and the file evaluation for the signalconditioning data gets loaded:
            while (stopwatch.Elapsed.TotalMilliseconds < 4000)
            {
                var actTedsStatus = GetTedsStatus(channel); // process in progress? If yes, execute slower query process
                // A null status leaves the quick phase at once. The relaxed phase then treats null
                // as finished, so a channel with no TEDS status returns true almost immediately.
                if (actTedsStatus == null || actTedsStatus.Value == TedsValidationValueType.IN_PROCESS_PARAM_ACTIVE)
                    break;

                Thread.Sleep(50);
            }

            // then perform a relaxed query mode until the full timeout is exceeded:
            while (stopwatch.Elapsed.TotalMilliseconds < timeoutInMs)
            {
                var actTedsStatus = GetTedsStatus(channel); // process in progress? If yes, execute slower query process
                // Only IN_PROCESS_PARAM_ACTIVE keeps waiting; any other status, including null,
                // counts as finished and ends the wait with true.
                if (actTedsStatus != null && actTedsStatus.Value == TedsValidationValueType.IN_PROCESS_PARAM_ACTIVE)
                    Thread.Sleep(150);
                else
                {
                    result = true;
                    break;
                }
            }

            stopwatch.Stop();
            // False is returned only when parameterization was still active at every check until
            // the timeout ran out.
            return result;
        }


        /// <summary>
        /// Disconnects from the QuantumX device and removes it from the list of opened/connected devices.
        /// </summary>
        internal void DisconnectFromDevice()
        {
            try
            {
                // The Uuid is removed from the list before the native disconnect, so IsConnected
                // is false even if the disconnect throws; that exception is swallowed.
                _connectedDeviceIds.Remove(_device.Uuid);
                FrameworkDllWrapper.DisconnectFromTcpIpDev(_device.Uuid);
            }
            catch (Exception) { /* do nothing */ }
        }

        /// <summary>
        /// Fills the device info of the given QuantumX device. The QuantumX device has to be connected to the host before calling this method.
        /// </summary>
        internal void FillDeviceInfo()
        {
            // read the device information in the system xml
            var xmlView = ReadXmlView(XmlViewType.System);
            // The order matters only in that all three reads need a connected device; each read
            // fills a separate part of the device info.
            _xmlDeviceDataManager.FillDeviceInfo(_device, xmlView);

            // read the data rates in the system xsd schema
            var xmlSchema = ReadXsdView(XmlViewType.System);
            _xmlDeviceDataManager.FillDataRateDomains(_device, xmlSchema);

            // read the com settings xml file contents and parse the response
            var comSettingsXmlView = ReadXmlView(XmlViewType.ComSettings);
            _xmlDeviceDataManager.FillDeviceCommunicationSettingsInfo(_device, comSettingsXmlView);
        }

        /// <summary>
        /// Returns a list of all possible data acqusition modes of the QuantumX device, including the user mode, depending on its hardware.
        /// </summary>
        internal List<DataAcquisitionMode> GetPossibleDataAcquisitionModes()
        {
            // at least the normal user mode is possible
            var result = new List<DataAcquisitionMode>();
            // UserMode is always in the result, so the list is never empty.
            result.Add(DataAcquisitionMode.UserMode);

            var xmlView = ReadXmlView(XmlViewType.System);
            // The system view is read again so that SyncMode and TimeSource reflect the device's
            // current state before they are evaluated below.
            _xmlDeviceDataManager.FillDeviceInfo(_device, xmlView);

            var deviceErrorStatusList = new List<DeviceErrorStatus>();
            ReadDeviceErrorStatusList(deviceErrorStatusList);
            var isCalibrationError = false;
            foreach (var deviceErrorStatus in deviceErrorStatusList)
            {
                // the calibration error is present..
                if (deviceErrorStatus.ErrorCode == -1015009 /* calibration error */)
                {
                    isCalibrationError = true;
                    break;
                }
            }

            // the calibration error is absent, so that also the frame scan mode is possible:
            if (isCalibrationError == false)
            {
                // A sync slave always gets FrameScanMode, no matter which time source it has.
                if (_device.SyncMode != SyncModeType.TypeSlave)
                {
                    var timeSourceType = _device.TimeSource.GetType();
                    // The exact type is compared, so subclasses of these time sources do not
                    // match.
                    if (timeSourceType == typeof(NtpTimeSource) || timeSourceType == typeof(EtherCatTimeSource) ||
                        timeSourceType == typeof(PtpTimeSource))
                    {
                        // continuous mode is possible if the device is no sync slave and the time source is ntp or ethercat or ptpv2
                        result.Add(DataAcquisitionMode.ContinuousMode);
                        // With NTP, EtherCAT or PTP, a sync master gets both ContinuousMode and
                        // FrameScanMode. Example: master with PTP gives UserMode, ContinuousMode
                        // and FrameScanMode.
                        if (_device.SyncMode == SyncModeType.TypeMaster)
                        {
                            result.Add(DataAcquisitionMode.FrameScanMode);
                        }
                    }
                    else if (timeSourceType == typeof(AutoTimeSource) &&
                               _device.SyncMode != SyncModeType.NoSync)
                    {
                        // frame scan mode is possible in case of Auto-Sync and existing Sync connection
                        result.Add(DataAcquisitionMode.FrameScanMode);
                    }
                }
                else
                {
                    result.Add(DataAcquisitionMode.FrameScanMode);
                }
            }
            else
            {
                // frame scan mode is possible, if the device is sync master
                if (_device.SyncMode == SyncModeType.TypeMaster)
                    result.Add(DataAcquisitionMode.FrameScanMode);
            }

            return result;
        }

        /// <summary>
        /// Returns a list of the connectors after reading the xml data in the sytem or the module view.
        /// Jusify the connector count in every case, so that later the connectors of user specific or system view can be assigned. 
        /// </summary>
        internal List<Connector> GetConnectors(XmlViewType view = ALL_VIEWS)
        {
            var quantumXConnectors = new List<Connector>();

            // read the standard connectors:
            if (view == ALL_VIEWS || view == XmlViewType.Connector)
            {
                // An empty or null view adds no connectors; it does not throw.
                var xmlView = ReadXmlView(XmlViewType.Connector);
                if (!string.IsNullOrEmpty(xmlView))
                {
                    quantumXConnectors.AddRange(_xmlConnectorDataManager.ReadStandardConnectors(xmlView));
                }
            }

            // read the additional connectors:
            if (view == ALL_VIEWS || view == XmlViewType.AdditionalConnector)
            {
                var xmlView = ReadXmlView(XmlViewType.AdditionalConnector);
                if (!string.IsNullOrEmpty(xmlView))
                {
                    // The current count is passed as the starting offset, so additional and
                    // digital connectors are numbered after the connectors already in the list.
                    // This is why the standard connectors must be read first.
                    quantumXConnectors.AddRange(_xmlConnectorDataManager.ReadAdditionalConnectors(xmlView, quantumXConnectors.Count));

                    // read the digital input/output connectors:
                    quantumXConnectors.AddRange(_xmlConnectorDataManager.ReadDigitalIoConnectors(xmlView, quantumXConnectors.Count));

                    // read the fibre bragg sensor data connector
                    _device.FbgFiberInfo = _xmlConnectorDataManager.ReadFbgBandInfo(xmlView);
                }
            }

            // transform the off connectors into analog out connectors to provide all visible output signals
            TransformOffConnectors(quantumXConnectors);

            return quantumXConnectors;
        }

        /// <summary>
        /// Returns the connector for the given position.
        /// </summary>
        internal Connector GetConnector(int connectorPosition)
        {
            // Every connector of the device is cast to IQuantumXConnector, so a connector of any
            // other type makes this throw InvalidCastException.
            var qxConnector = (IQuantumXConnector)_device.Connectors.FirstOrDefault(c => ((IQuantumXConnector)c).Position == connectorPosition);
            if (qxConnector == null)
            {
                throw new InvalidOperationException(string.Format("No Connector found at Position {0}", connectorPosition));
            }
            // The connector's current XML view is read from the device again, so the result
            // reflects device state and not the cached connector.
            var verboseXmlResponse = ReadXmlView(qxConnector.XmlView);
            var xmlAddressPosition = qxConnector.XmlAddressPosition;
            Connector result;
            switch (qxConnector.XmlView)
            {
                case XmlViewType.Connector:
                    result = _xmlConnectorDataManager.ReadStandardConnector(verboseXmlResponse, xmlAddressPosition);
                    break;
                case XmlViewType.AdditionalConnector:
                    result = _xmlConnectorDataManager.ReadAdditionalConnector(verboseXmlResponse, xmlAddressPosition, connectorPosition);
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Unknown xml view {0}", qxConnector.XmlView));
            }

            // The single connector goes through the same off-connector rule as GetConnectors, so
            // both methods return the same type for one position.
            TransformOffConnectors(new List<Connector> { result });
            return result;
        }

        /// <summary>
        /// Parses the standard connectors of the QuantumX device and replaces them in the connector list of the device.
        /// </summary>
        internal void GetAndReplaceStandardConnectors()
        {
            // The standard connectors are assumed to fill the front of the list. The same number
            // of entries are replaced from index 0, so if the count changed, the split between
            // standard and additional connectors moves.
            var connectors = GetConnectors(XmlViewType.Connector);
            _device.Connectors.RemoveRange(0, connectors.Count);
            _device.Connectors.InsertRange(0, connectors);
        }

        /// <summary>
        /// Replaces entries in place. Only QuantumXOffConnector entries on MX410 additional
        /// connectors, or on any MX879 or MX878 connector, become analog out connectors; all others
        /// stay as they are.
        /// </summary>
        internal void TransformOffConnectors(List<Connector> connectors)
        {
            for (var i = 0; i < connectors.Count; i++)
            {
                var connector = connectors[i] as QuantumXOffConnector;
                if (connector == null)
                    continue;

                if (_device.Model.ToUpperInvariant().Contains("MX410") && connector.XmlView == XmlViewType.AdditionalConnector)
                {
                    var module = _device.SerialNo;
                    // On the MX410 the output is linked to the analog input signal at the same XML
                    // address position, with the serial number as the module reference.
                    var signal = $"AnalogIn_Connector{connector.XmlAddressPosition}.Signal1";
                    connectors[i] = TransformOffConnectorToAnalogOutConnector(connector, module, signal);
                }
                else if (_device.Model.ToUpperInvariant().Contains("MX879") || _device.Model.ToUpperInvariant().Contains("MX878"))
                {
                    // For MX879 and MX878 the input references are left empty.
                    connectors[i] = TransformOffConnectorToAnalogOutConnector(connector, "", "");
                }
            }
        }

        /// <summary>
        /// Builds a deactivated analog out connector with one voltage channel and one signal.
        /// Position, XML address and location hints are copied so it takes the place of the off
        /// connector.
        /// </summary>
        private QuantumXAnalogOutConnector TransformOffConnectorToAnalogOutConnector(
            QuantumXOffConnector quantumXOffConnector, string inputModuleReference, string inputSignalReference)
        {
            var signal = new QuantumXAnalogOutSignal();
            signal.IsMeasurable = false;
            // A 1:1 table from 0 to 10, so an output value of 10 maps to 10 and an input of 5 maps
            // to 5.
            signal.Scaling = new OutputTableScaling()
            {
                ScalingPoints = new List<OutputScalingPoint>
                    {
                        new OutputScalingPoint(0m, 0m),
                        new OutputScalingPoint(10m, 10m),
                    }
            };
            signal.SelectedFilter = new NoFilter();
            signal.SignalReference = $"AnalogOut_Connector{quantumXOffConnector.XmlAddressPosition}.Signal1";
            signal.Name = "";
            signal.Position = 1;

            var channel = new QuantumXAnalogOutChannel();
            channel.IsActivated = false;
            channel.ConnectorPosition = quantumXOffConnector.Position;
            channel.Position = 1;
            channel.Indentifier = "";
            channel.XmlAddressPosition = 1;
            channel.InputModuleReference = inputModuleReference;
            channel.InputSignalReference = inputSignalReference;
            channel.Name = "";
            channel.Signals = new List<Signal>();
            channel.Signals.Add(signal);

            var connector = new QuantumXAnalogOutConnector();
            connector.Channels = new List<Seldavik.Api.Common.Entities.Channels.Channel>();
            connector.Channels.Add(channel);
            connector.OutputType = OutputType.Voltage;
            connector.Position = quantumXOffConnector.Position;
            connector.XmlAddressPosition = quantumXOffConnector.XmlAddressPosition;
            connector.ShortLocationHint = quantumXOffConnector.ShortLocationHint;
            connector.LocationHint = quantumXOffConnector.LocationHint;
            connector.SortableLocationHint = quantumXOffConnector.SortableLocationHint;
            connector.XmlView = quantumXOffConnector.XmlView;

            return connector;
        }

        /// <summary>
        /// Writes the connection and signalconditioning details of the given connector.
        /// </summary>
        internal List<Problem> WriteConnector(IQuantumXConnector connector)
        {
            if (connector == null) throw new ArgumentNullException("connector");

            var problemList = new List<Problem>();

            string xpath;
            string xmlConnectorContent;
            switch (connector.XmlView)
            {
                case XmlViewType.Connector:
                    // standard connector:
                    xpath = _xmlConnectorDataManager.GetStandardConnectorXPath(connector);
                    xmlConnectorContent = _xmlConnectorDataManager.GenerateStandardConnectorXml(connector, problemList);
                    break;
                case XmlViewType.AdditionalConnector:
                    // additional connector:
                    if (connector is QuantumXDigitalConnector)
                    {
                        xpath = _xmlConnectorDataManager.GetDigitalIoConnectorXPath(connector);
                        xmlConnectorContent = _xmlConnectorDataManager.GenerateDigitalIoConnectorXml(connector, problemList);
                    }
                    else
                    {
                        var analogOutConn = connector as QuantumXAnalogOutConnector;
                        // A deactivated analog out connector is written as an off connector, which
                        // reverses the transform done when reading. Only the XML address position
                        // and view are copied into it, as the XPath and XML need only these.
                        if ((analogOutConn != null) && (((analogOutConn.Channels[0] as QuantumXAnalogOutChannel).IsActivated) == false))
                        {
                            var offConnector = new QuantumXOffConnector();
                            offConnector.XmlAddressPosition = analogOutConn.XmlAddressPosition;
                            offConnector.XmlView = analogOutConn.XmlView;
                            xpath = _xmlConnectorDataManager.GetAdditionalConnectorXPath(offConnector);
                            xmlConnectorContent = _xmlConnectorDataManager.GenerateAdditionalConnectorXml(offConnector, problemList);
                        }
                        else
                        {
                            xpath = _xmlConnectorDataManager.GetAdditionalConnectorXPath(connector);
                            xmlConnectorContent = _xmlConnectorDataManager.GenerateAdditionalConnectorXml(connector, problemList);
                        }
                    }
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Unknown XML view {0}", connector.XmlView));
            }

            // write the parameters to the QuantumX Device
            var parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlConnectorContent);
            // Problems from generating the XML and from writing it are collected in one list, so a
            // caller sees both.
            AddToProblemList(problemList, parametrizationProblems, ProblemContextType.ConnectorAssignment, connector, null);

            // read out the connector mode to get the current connector mode and its signals:
            ReadAndReflectConnectorModuleData(connector, problemList);

            return problemList;
        }

        /// <summary>
        /// Writes the additional features to the given QuantumX Connector, if the device is connected.
        /// </summary>
        internal List<Problem> WriteEnableConnector(XmlViewType xmlView, int xmlAddressPosition, QuantumXEnableConnectorType connectorType)
        {
            var problemList = new List<Problem>();

            string typeNotSupportedErrorMessage = null;
            if (connectorType == QuantumXEnableConnectorType.CanBus)
            {
                if (xmlView == XmlViewType.Connector)
                {
                    // On the standard view only an MX840 supports CAN bus, and only at XML address
                    // position 1.
                    if (!_device.Model.StartsWith("MX840", StringComparison.InvariantCultureIgnoreCase))
                    {
                        typeNotSupportedErrorMessage = _device.Model + " does not support CAN Bus!";
                    }
                    else if (xmlAddressPosition != 1)
                    {
                        typeNotSupportedErrorMessage = string.Format("Connector {0} of a {1} does not support CAN Bus!", xmlAddressPosition, _device.Model);
                    }
                }
                else if (xmlView == XmlViewType.AdditionalConnector && !_device.Model.StartsWith("MX471", StringComparison.InvariantCultureIgnoreCase))
                {
                    typeNotSupportedErrorMessage = _device.Model + " does not support CAN Bus!";
                }
            }

            if (typeNotSupportedErrorMessage != null)
            {
                problemList.Add(new TypeNotSupportedError(_device, SettingType.Connector, connectorType.ToString())
                {
                    OriginalMessage = typeNotSupportedErrorMessage
                });
            }

            // Nothing is written to the device when the connector type is not supported; the
            // returned list then holds only that error.
            if (problemList.IsEmpty())
            {
                string xpath;
                string xmlEnableConnectorContent;
                switch (xmlView)
                {
                    case XmlViewType.Connector:
                        // standard connector:
                        xpath = _xmlConnectorDataManager.GetStandardConnectorXPath(xmlAddressPosition);
                        xmlEnableConnectorContent = _xmlConnectorDataManager.GenerateEnableStandardConnectorXml(xmlAddressPosition, connectorType);
                        break;
                    case XmlViewType.AdditionalConnector:
                        // additional connector:
                        xpath = _xmlConnectorDataManager.GetAdditionalConnectorXPath(xmlAddressPosition);
                        xmlEnableConnectorContent = _xmlConnectorDataManager.GenerateEnableAdditionalConnectorXml(xmlAddressPosition);
                        break;
                    default:
                        throw new InvalidOperationException(string.Format("Unknown xml view {0}", xmlView));
                }

                var parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, xmlView, xpath, xmlEnableConnectorContent);
                AddToProblemList(problemList, parametrizationProblems, ProblemContextType.AdditionalFeature, null, null);
            }

            return problemList;
        }

        /// <summary>
        /// Writes the CAN bus parameters to the given CAN connector, if the device is connected.
        /// </summary>
        internal List<Problem> WriteCanBusParameters(CanConnector canConnector)
        {
            if (canConnector == null) throw new ArgumentNullException("canConnector");

            var quantumXCanConnector = canConnector as QuantumXCanConnector;
            if (quantumXCanConnector == null)
                throw new InvalidOperationException("The provided connector is not a QuantumXCanConnector.");

            var problemList = new List<Problem>();

            string xpath;
            switch (quantumXCanConnector.XmlView)
            {
                case XmlViewType.Connector:
                    // standard connector:
                    xpath = _xmlConnectorDataManager.GetStandardConnectorXPath(quantumXCanConnector);
                    break;
                case XmlViewType.AdditionalConnector:
                    // additional connector:
                    xpath = _xmlConnectorDataManager.GetAdditionalConnectorXPath(quantumXCanConnector);
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Unknown XML view {0}", quantumXCanConnector.XmlView));
            }
            // This is built after the XPath switch, so an unknown view throws before any XML is
            // generated.
            var xmlEnableConnectorContent = _xmlConnectorDataManager.GenerateCanConnectorParametersXml(quantumXCanConnector, problemList);

            // write the parameters to the QuantumX Device
            var parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, quantumXCanConnector.XmlView, xpath, xmlEnableConnectorContent);

            AddToProblemList(problemList, parametrizationProblems, ProblemContextType.ConnectorAssignment, quantumXCanConnector, null);
            return problemList;
        }

        /// <summary>
        /// Writes the routing enabled flag into the device.
        /// </summary>
        internal List<Problem> WriteRoutingEnabled(bool routingEnabled)
        {
            var problemList = new List<Problem>();
            // When routing cannot be enabled on the device, this returns an empty list without
            // writing and without error.
            if (!_device.IsEnablingRoutingSupported)
                return problemList;

            var xpath = XmlDeviceDataManager.GetModuleRoutingEnabledXPath();
            var xmlContent = XmlDeviceDataManager.GenerateRoutingEnabledXml(routingEnabled);
            // Empty XPath or content throws instead of writing an empty section to the device.
            if (string.IsNullOrWhiteSpace(xpath) || string.IsNullOrWhiteSpace(xmlContent))
                throw new InvalidOperationException("XML for enabling routing functionality could not be generated.");

            var parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.ComSettings, xpath, xmlContent);
            AddToProblemList(problemList, parametrizationProblems, ProblemContextType.AdditionalFeature, null, null);

            return problemList;
        }

        /// <summary>
        /// Writes the connector type (CAN bus or analog) where its type can be switched and leaves the other connectors as the are.
        /// Only connectors of type QuantumXCanConnector and QuantumXAnalogInConnector are supported.
        /// </summary>
        internal List<Problem> ChangeConnectorType(IQuantumXConnector quantumXConnector, ConnectorType connectorType)
        {
            if (quantumXConnector == null)
                throw new ArgumentNullException(nameof(quantumXConnector));
            if (!(quantumXConnector is QuantumXCanConnector) && !(quantumXConnector is QuantumXAnalogInConnector))
                throw new InvalidOperationException("Only a QuantumX CAN or Analog In connector can have its type switched.");

            var problemList = new List<Problem>();

            // Returns without writing when the connector already has the requested type. Any other
            // pair leads to a write.
            if (quantumXConnector is QuantumXCanConnector && connectorType == ConnectorType.CanBus ||
                quantumXConnector is QuantumXAnalogInConnector && connectorType == ConnectorType.Analog)
            {
                // the connector type is already set
                return problemList;
            }

            // The mode switch is written to the fixed /Amplifier path of the connector view; the
            // connector's own position is not part of the XPath.
            var xPath = "/Amplifier";
            var xmlEnableConnectorContent = _xmlConnectorDataManager.GenerateConnectorModeSwitchParametersXml(connectorType, problemList);

            // write the parameters to the QuantumX Device
            var parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.Connector, xPath, xmlEnableConnectorContent);
            AddToProblemList(problemList, parametrizationProblems, ProblemContextType.ConnectorAssignment, quantumXConnector, null);
            return problemList;
        }

        /// <summary>
        /// Resets the can controller of the given QuantumX connector.
        /// </summary>
        internal void ResetCanController(int connectorPosition)
        {
            // The connector position is passed as the only argument, as an invariant-free
            // int-to-string value.
            ExecuteWriteControl("RESETCANCONTROLLER", new List<string>() { connectorPosition.ToString() });
        }
    }
}

/*
 * Builds the device's connector, channel and signal tree at connect time instead of taking it from
 * configuration: it creates one virtual connector, holding one channel with one signal, for each
 * reference string returned by GetSignalReferencesViaStreaming. Find first turns the given
 * connection description into a StreamingConnectionInfo and copies identity data from a scan of
 * the same family at the same IP address. Connect then builds the tree, and Reconnect checks the
 * device against a fresh scan before merging in a read-back copy. Setting, assignment and TEDS
 * calls leave the device as it is and answer with warnings, while capability queries go to the
 * family's skill reader. Connect, Reconnect, Disconnect, Find and the single-value read all run
 * under SyncLock and share one status log context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Common.Messaging;
using Seldavik.Api.GenericStreaming.Channels;
using Seldavik.Api.GenericStreaming.Connectors;
using Seldavik.Api.GenericStreaming.Signals;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.Utils.Helpers;
using Newtonsoft.Json.Linq;

namespace Seldavik.Api.GenericStreaming
{
    public class GenericStreamingDevice : StreamingDevice
    {
        /// <summary>
        /// Returned unchanged by GetOverflowValue; because it is internal, other types in the same
        /// assembly can read the same value.
        /// </summary>
        internal const double OVERFLOWVALUE = 1.999999973982208E+15;

        /// <summary>
        /// Obtained once in the constructor for FamilyName; each GetSupported query below forwards
        /// to it with this device as the first argument.
        /// </summary>
        private ISkillReader _skillReader;

        /// <summary>
        /// Shared by all status messages of this instance; Connect, Reconnect and RefreshDeviceInfo
        /// overwrite its Category while logging runs, so messages logged earlier use whatever
        /// category the context was created with.
        /// </summary>
        private readonly LogContext _logContextDevStatus;
        /// <summary>
        /// Created empty by the constructor.
        /// </summary>
        internal List<Adapter> NetAdapters { get; set; }

        /// <summary>
        /// Written in this class only by RefreshDeviceInfo, which copies it from the matching
        /// scanned device.
        /// </summary>
        public string ModuleLabel { get; set; }

        /// <summary>
        /// Static, so every instance writes to this one logger, including the temporary instance
        /// that ReadBackConnectors creates.
        /// </summary>
        private static readonly ILogger _Logger = LogManager.CreateLogger("Seldavik.Api.GenericStreamingDevice");

        /// <inheritdoc/>
        public override string FamilyName
        {
            // This fixed key fetches the skill reader and filters DaqEnvironment scans, so
            // changing it changes which scanned devices RefreshDeviceInfo and the serial check can
            // match.
            get
            {
                return "GenericStreaming";
            }
        }

        /// <summary>
        /// Realtime is the only supported data rate domain and is selected right away;
        /// SetDataRateDomain does not change it later. FamilyName returns a constant, so it can be
        /// used here before any other state is set.
        /// </summary>
        public GenericStreamingDevice()
        {
            _logContextDevStatus = new LogContext();
            NetAdapters = new List<Adapter>();
            _skillReader = DaqEnvironment.GetInstance().GetSkillReader(FamilyName);
            SupportedDataRateDomains = new List<DataRateDomainType> { DataRateDomainType.Realtime };
            DataRateDomain = DataRateDomainType.Realtime;
        }

        /// <summary>
        /// Returns true with one ValueNotAssignedWarning and ignores the requested domain, so
        /// DataRateDomain stays Realtime; a caller that checks only the bool sees success, and the
        /// warning is the only sign that nothing changed.
        /// </summary>
        public override bool SetDataRateDomain(DataRateDomainType dataRateDomain, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, SettingType.Device)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// Leaves the connector untouched. Reconnect calls this for each connector that existed
        /// before the read-back, so a reconnect collects one such warning per connector.
        /// </summary>
        public override bool AssignConnector(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, connector, SettingType.Connector)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// Same pattern as above; the warning is tagged RangeValue and the channel keeps its
        /// settings.
        /// </summary>
        public override bool AssignChannel(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, channel, SettingType.RangeValue)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// The warning is tagged DecimalPosition, the same setting type that SetSignalName uses.
        /// </summary>
        public override bool AssignSignal(Signal signal, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, signal, SettingType.DecimalPosition)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// The sensor on the channel is not changed; the warning carries SettingType.ScalingBegin.
        /// </summary>
        public override bool AssignSensor(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, channel, SettingType.ScalingBegin)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// The channel's zero is not touched; the warning carries SettingType.TedsData.
        /// </summary>
        public override bool AssignZero(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, channel, SettingType.TedsData)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        public override bool AssignAutoCalibrationMode(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, channel, SettingType.RangeValue)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// Time source priorities stay as they are; the call reports success with a single warning.
        /// </summary>
        public override bool AssignTimeSource(out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, SettingType.TimeSourcePriorities)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// tid is set to an empty string and the result is null, so callers must handle a missing
        /// sensor; the problem list holds one TedsNotSupportedWarning.
        /// </summary>
        public override Sensor ReadTeds(Connector connector, out string tid, out List<Problem> problems)
        {
            tid = string.Empty;
            problems = new List<Problem>
            {
                new TedsNotSupportedWarning(this, connector, SettingType.Connector)
                {
                    OriginalMessage = "TEDS not supported for GenericStreamingDevice."
                }
            };
            return null;
        }

        /// <summary>
        /// Unlike the assignment methods this returns false; sensor, tid and channelName are
        /// ignored.
        /// </summary>
        public override bool WriteTeds(Connector connector, out List<Problem> problems, Sensor sensor, string tid = null, string channelName = null)
        {
            problems = new List<Problem>
            {
                new TedsNotSupportedWarning(this, connector, SettingType.Connector)
                {
                    OriginalMessage = "TEDS not supported for GenericStreamingDevice."
                }
            };
            return false;
        }

        /// <summary>
        /// Also returns false with one TedsNotSupportedWarning, so TEDS activation never reports
        /// success.
        /// </summary>
        public override bool ActivateTeds(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new TedsNotSupportedWarning(this, connector, SettingType.Connector)
                {
                    OriginalMessage = "TEDS not supported for GenericStreamingDevice."
                }
            };
            return false;
        }

        /// <summary>
        /// The offset is double.MaxValue, and quality holds an explanatory sentence rather than a
        /// quality grade.
        /// </summary>
        public override void GetTimeSourceQuality(out double offsetInMs, out string quality)
        {
            offsetInMs = double.MaxValue;
            quality = "TimeSourceQuality not supported for GenericStreamingDevice.";
        }

        /// <summary>
        /// All GetSupported queries ignore isOfflineQuery, so they give the same answer online and
        /// offline.
        /// </summary>
        public override List<SensorType> GetSupportedSensorTypes(Channel channel, bool isOfflineQuery = false)
        {
            return _skillReader.GetSupportedSensorTypes(this, channel);
        }

        public override List<decimal> GetSupportedFilterFrequencies(Filter filter, bool isOfflineQuery = false)
        {
            // A filter is first mapped to its signal through FindSignal, because the skill reader
            // query takes a signal.
            return _skillReader.GetSupportedFilterFrequencies(this, FindSignal(filter));
        }

        public override List<decimal> GetSupportedSampleRates(Signal signal, bool isOfflineQuery = false)
        {
            return _skillReader.GetSupportedSampleRates(this, signal);
        }

        public override List<ScalingType> GetSupportedScalingTypes(Channel channel, bool isOfflineQuery = false)
        {
            return _skillReader.GetSupportedScalingTypes(this, channel);
        }

        public override List<Filter> GetSupportedFilters(Signal signal, bool isOfflineQuery = false)
        {
            return _skillReader.GetSupportedFilters(this, signal);
        }

        public override string GetSupportedJackType(Signal signal, bool isOfflineQuery = false)
        {
            return _skillReader.GetSupportedJackType(this, signal);
        }

        public override void ReadSingleMeasurementValue(List<Signal> measurementSignals)
        {
            // Runs under SyncLock, so a read cannot overlap Connect, Reconnect or Disconnect on
            // the same device.
            lock (SyncLock)
            {
                // use UTC for all internally used timestamps!
                var measurementTimeStamp = DateTime.Now;
                measurementTimeStamp = measurementTimeStamp.ToUniversalTime();
                // The sample time is seconds since NtpStartDate; a read taken 90.5 seconds after
                // it gets measurementTime 90.5.
                var timeSpan = measurementTimeStamp.Subtract(NtpStartDate);
                var measurementTime = timeSpan.TotalSeconds;
                // No hardware value is read: each signal gets 0 with state Ok and the same
                // timestamp. An empty list sets nothing.
                var measurementValue = (double)0;
                foreach (var measurementSignal in measurementSignals)
                {
                    measurementSignal.SetSingleMeasurementValue(measurementTime, measurementValue, MeasurementValueState.Ok);
                }
            }
        }

        public override void ReadSingleMeasurementValueOfAllSignals()
        {
            // GetAllSignals supplies every signal of the device, so every signal receives the zero
            // value.
            ReadSingleMeasurementValue(GetAllSignals());
        }

        public override void SetDigitalIO(DigitalSignal digitalSignal, DigitalValueType value)
        {
            // Throws for any signal passed, so no digital output can be set through this device.
            throw new UnknownSignalException("Signal does not belong to this device!");
        }

        public override void SetAnalogOut(AnalogOutSignal analogOutSignal, decimal value)
        {
            // Throws for any signal passed, the same as SetDigitalIO.
            throw new UnknownSignalException("Signal does not belong to this device!");
        }

        /// <summary>
        /// No reference is stored; the call returns true with one warning.
        /// </summary>
        public override bool SetInputSignalReference(IInputSignalReference channel, Device inputSignalDevice, Signal inputSignal, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, SettingType.RangeValue)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// Nothing is removed, since SetInputSignalReference never stores a reference.
        /// </summary>
        public override bool RemoveInputSignalReference(IInputSignalReference channel, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, SettingType.RangeValue)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// Name is not changed here; in this class only RefreshDeviceInfo writes Name.
        /// </summary>
        public override bool SetDeviceName(string newName, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, SettingType.Device)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// The channel keeps its name; the warning is tagged RangeValue.
        /// </summary>
        public override bool SetChannelName(Channel channel, string channelName, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, channel, SettingType.RangeValue)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// The signal keeps its name.
        /// </summary>
        public override bool SetSignalName(Signal signal, string signalName, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, signal, SettingType.DecimalPosition)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        /// <summary>
        /// The unit is not changed.
        /// </summary>
        public override bool SetUnit(Channel channel, string unit, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, channel, SettingType.RangeValue)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        public override bool SetCanChannelActivation(List<Channel> canChannels, bool activated, out List<Problem> problems)
        {
            // Adds one warning per channel. An empty list gives an empty problem list and true,
            // and a null list makes the foreach throw NullReferenceException.
            problems = new List<Problem>();
            foreach (Channel canChannel in canChannels)
            {
                problems.Add(new ValueNotAssignedWarning(this, canChannel, SettingType.RangeValue)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                });
            }
            return true;
        }

        public override bool SetCanBusParameters(CanConnector canConnector, out List<Problem> problems)
        {
            // Bus parameters are not applied.
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, canConnector, SettingType.Connector)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        public override bool SetShunt(Connector connector, ShuntMode mode, out List<Problem> problems)
        {
            // The shunt mode is not applied to the connector.
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, connector, SettingType.Connector)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        public override bool SetShunt(List<Connector> connectors, ShuntMode mode, out List<Problem> problems)
        {
            // Adds one warning per connector, so the count of problems equals the count of
            // connectors.
            problems = new List<Problem>();
            foreach (Connector connector in connectors)
            {
                problems.Add(new ValueNotAssignedWarning(this, connector, SettingType.Connector)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                });
            }
            return true;
        }

        public override ShuntMode GetShunt(Connector connector)
        {
            // Undefined for any connector, null included.
            return ShuntMode.Undefined;
        }

        public override List<ShuntMode> GetShunt(List<Connector> connectors)
        {
            // The result has the same length and order as the input, with every entry Undefined.
            var shuntModes = new List<ShuntMode>();
            foreach (var connector in connectors)
            {
                shuntModes.Add(GetShunt(connector));
            }

            return shuntModes;
        }

        public override List<DeviceStatus> GetDeviceStatusList(out List<Problem> problems, StatusType statusTypesToGet = StatusType.All)
        {
            // Status queries report no statuses and no problems, for every overload and status
            // type filter.
            problems = new List<Problem>();
            return new List<DeviceStatus>();
        }

        public override List<DeviceStatus> GetDeviceStatusList(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>();
            return new List<DeviceStatus>();
        }

        public override List<DeviceStatus> GetDeviceStatusList(Channel channel, out List<Problem> problems)
        {
            problems = new List<Problem>();
            return new List<DeviceStatus>();
        }

        /// <summary>
        /// No LED is flashed; the call returns true with one warning.
        /// </summary>
        public override bool FlashLed(LedFlashMode mode, out List<Problem> problems)
        {
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, SettingType.Device)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        public override bool FlashLed(Connector connector, LedFlashMode mode, out List<Problem> problems)
        {
            // This single-connector overload tags the warning with SettingType.Connector but
            // passes only the device, while the list overload also passes each connector.
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, SettingType.Connector)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
            return true;
        }

        public override bool FlashLed(List<Connector> connectors, LedFlashMode mode, out List<Problem> problems)
        {
            // Adds one warning per connector; an empty list gives no problems.
            problems = new List<Problem>();
            foreach (var connector in connectors)
            {
                problems.Add(new ValueNotAssignedWarning(this, connector, SettingType.Connector)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                });
            }
            return true;
        }

        public override void Reset(out List<Problem> problems)
        {
            // Nothing is reset; the only output is one warning.
            problems = new List<Problem>
            {
                new ValueNotAssignedWarning(this, SettingType.Device)
                {
                    OriginalMessage = "GenericStreamingDevice does not support any assignments!"
                }
            };
        }

        public override string GetAmplifierType(Channel channel)
        {
            // The amplifier type, the serial number and the hardware info are all empty strings
            // for any channel.
            return string.Empty;
        }

        public override string GetAmplifierSerialNumber(Channel channel)
        {
            return string.Empty;
        }

        public override string GetChannelHardwareInfo(Channel channel)
        {
            return string.Empty;
        }

        public override bool IsFirmwareVersionSupported(string firmwareVersion)
        {
            // Any firmware version string, null included, is accepted.
            return true;
        }

        protected override bool Connect(out List<Problem> problems)
        {
            // The whole build happens under SyncLock, including the sleep below.
            lock (SyncLock)
            {
                problems = new List<Problem>();
                // An existing connection returns true at once with an empty problem list, and the
                // tree is not rebuilt.
                if (IsConnected)
                {
                    return true;
                }

                // The old tree is dropped first. If an exception occurs later, the connectors
                // added before it stay in the list.
                Connectors.Clear();
                try
                {
                    // The call supplies the signal reference strings that drive the whole tree.
                    var signalReferences = GetSignalReferencesViaStreaming();

                    // Sorted with the default string ordering, so connector order follows
                    // reference order: references "b" and "a" give the connector for "a" first.
                    signalReferences.Sort();
                    foreach (var signalReference in signalReferences)
                    {
                        // With device Name "Rig" and reference "speed" the name becomes
                        // "Rig:speed"; with a null or empty Name it stays "speed".
                        var name = signalReference;
                        if (!string.IsNullOrEmpty(Name))
                        {
                            name = Name + ":" + signalReference;
                        }
                        // SignalReference keeps the bare reference while Name may carry the device
                        // prefix; the channel gets the same name.
                        var genericStreamingSignal = new GenericStreamingVirtualSignal { SignalReference = signalReference, Name = name, IsMeasurable = true };
                        var genericStreamingChannel = new GenericStreamingVirtualChannel { Name = name };
                        genericStreamingChannel.Signals.Add(genericStreamingSignal);
                        // Each reference gets its own connector holding exactly one channel, which
                        // holds exactly one signal.
                        var genericStreamingConnector = new GenericStreamingVirtualConnector();
                        genericStreamingConnector.Channels.Add(genericStreamingChannel);
                        Connectors.Add(genericStreamingConnector);
                    }

                    // Blocks for one second while holding SyncLock, so any other locked call on
                    // this device waits at least that long.
                    Thread.Sleep(1000);
                    // Called after the tree exists, so it can reach the signals just created.
                    FillSignalPropertiesViaStreaming();

                    // Set only after the build finished without an exception; the connected event
                    // carries ChangeReason.Refresh.
                    IsConnected = true;
                    MessageBroker.RaiseDeviceConnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Refresh));

                    if (LogManager.IsLoggingRunning)
                    {
                        // Dots in the name are replaced by underscores: Name "Hall.A" with serial
                        // "123" gives the category "Status.GenericStreaming.Hall_A_[123]". A blank
                        // Name falls back to the unique ID.
                        var name = !string.IsNullOrWhiteSpace(Name) ? Name.Replace('.', '_') : GetUniqueID().Replace('.', '_');
                        _logContextDevStatus.Category = "Status.GenericStreaming." + name + "_[" + SerialNo + "]";
                    }
                    // The report is built inside a delegate that is handed to the logger.
                    _Logger.Info(_logContextDevStatus, () =>
                    {
                        var info = new StringBuilder(" --- GenericStreaming module ----");
                        info.AppendLine().AppendLine(">>> Device infos")
                        .AppendLine("Name: " + Name)
                        .AppendLine("Model: " + Model)
                        .AppendLine("SerialNumber: " + SerialNo)
                        .AppendLine("FirmwareVersion: " + FirmwareVersion)
                        .AppendLine("HardwareVersion: " + HardwareVersion)
                        .AppendLine($"Supported Model: {!IsUnsupportedModel}")
                        .AppendLine($"Synchronization Mode: {SyncMode}")
                        .AppendLine($"TimeSource: {TimeSource}");

                        // The IP address appears only for an Ethernet description, and the
                        // streaming port only when it is also a StreamingConnectionInfo.
                        if (ConnectionInfo is EthernetConnectionInfo ethCon)
                        {
                            info.AppendLine("IP address: " + ethCon.IpAddress);
                            if (ConnectionInfo is StreamingConnectionInfo strCon)
                            {
                                info.AppendLine($"Streaming port: {strCon.StreamingPort}");
                            }
                        }

                        info.AppendLine($"Connectors ({Connectors.Count})");
                        // Groups connectors by runtime type name; three connectors of one type
                        // give the line "GenericStreamingVirtualConnector (3)".
                        var connectorTypes = Connectors
                            .GroupBy(c => c.GetType().Name)
                            .Select(types => new
                            {
                                ConnectorType = types.Key,
                                Count = types.Count()
                            });
                        foreach (var connectorType in connectorTypes)
                            info.AppendLine($"{connectorType.ConnectorType} ({connectorType.Count})");

                        return info.ToString();
                    });
                }
                catch (Exception ex)
                {
                    // Any exception from the build or the logging lands here; the connection is
                    // marked down and an UnexpectedError carrying the exception is recorded.
                    IsConnected = false;
                    problems.Add(new UnexpectedError(this, ex, SettingType.Device) { OriginalMessage = "Connection to GenericStreamingDevice " + Name + " failed." });
                    // The count test is always true right after the Add, so only the logging state
                    // decides whether the problems are logged.
                    if (problems.Count > 0 && LogManager.IsLoggingRunning)
                    {
                        problems.Log(_Logger, _logContextDevStatus, "Connecting to device caused problems.");
                    }
                }

                // No exception escapes; the outcome is reported only through the bool and the
                // problem list.
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Reconnect does not rebuild the tree from the stream. It verifies identity against a
        /// scan, marks the device connected, and merges in what a temporary instance reads back.
        /// </summary>
        protected override bool Reconnect(out List<Problem> problems)
        {
            lock (SyncLock)
            {
                problems = new List<Problem>();
                // An existing connection is dropped first; Disconnect also stops a running DAQ
                // session and raises the disconnected event.
                if (IsConnected)
                {
                    Disconnect();
                }

                try
                {
                    // Unlike Connect and RefreshDeviceInfo, this category has no serial number
                    // suffix.
                    if (LogManager.IsLoggingRunning)
                    {
                        var name = !string.IsNullOrWhiteSpace(Name) ? Name.Replace('.', '_') : GetUniqueID().Replace('.', '_');
                        _logContextDevStatus.Category = "Status.GenericStreaming." + name;
                    }
                    _Logger.Info(_logContextDevStatus, () =>
                   {
                       // For a description that is not Ethernet the text stays empty, and the log
                       // line reads "Connecting to ...".
                       var connection = string.Empty;

                       if (ConnectionInfo is EthernetConnectionInfo ethernetConnectionInfo)
                       {
                           connection = $"{ethernetConnectionInfo.IpAddress}:{ethernetConnectionInfo.Port}";
                       }

                       return "Connecting to " + connection + "...";
                   });

                    // This check also passes when no scanned device shares the IP address; it
                    // fails when the device has no IP address.
                    if (DeviceHasSameSerialNumberAndIpAddressAsDeviceInScan())
                    {
                        _Logger.Info(_logContextDevStatus, () =>
                            "Model: " + Model + Environment.NewLine +
                            "SerialNumber: " + SerialNo + Environment.NewLine +
                            "FirmwareVersion: " + FirmwareVersion + Environment.NewLine +
                            $"HardwareVersion: {HardwareVersion}{Environment.NewLine}Name: {Name}{Environment.NewLine}Supported Model: {!IsUnsupportedModel}{Environment.NewLine}" +
                            $"Synchronization Mode: {SyncMode}{Environment.NewLine}TimeSource: {TimeSource}");
                        // IsConnected is set without calling Connect, so the existing tree is kept
                        // and only extended below.
                        IsConnected = true;
                        // For an unsupported model the tree is left exactly as it is.
                        if (!IsUnsupportedModel)
                        {
                            // The snapshot is taken before ReadBackConnectors because that method
                            // can append to Connectors; the loop below visits only the connectors
                            // that existed before the merge.
                            var deviceConnectors = new List<Connector>();
                            deviceConnectors.AddRange(Connectors);
                            ReadBackConnectors();
                            foreach (var connector in deviceConnectors)
                            {
                                // Each call adds one ValueNotAssignedWarning, so the problem list
                                // gains one warning per connector that existed before the merge.
                                AssignConnector(connector, out var problemList);
                                problems.AddRange(problemList);
                            }
                            _Logger.Info(_logContextDevStatus, () =>
                            {
                                var info = new StringBuilder($"Connectors ({Connectors.Count}):{Environment.NewLine}");
                                var connectorTypes = Connectors
                                    .GroupBy(c => c.GetType().Name)
                                    .Select(types => new
                                    {
                                        ConnectorType = types.Key,
                                        Count = types.Count()
                                    });
                                foreach (var connectorType in connectorTypes)
                                    info.AppendFormat("{0} ({1}){2}", connectorType.ConnectorType, connectorType.Count, Environment.NewLine);

                                return info.ToString();
                            });
                        }

                        // Raised for supported and unsupported models alike, as long as the serial
                        // check passed.
                        MessageBroker.RaiseDeviceConnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Refresh));
                        if (_Logger.IsInfoEnabled)
                        {
                            if (ConnectionInfo is EthernetConnectionInfo ethernetConnectionInfoIn)
                            {
                                _Logger.InfoFormat(_logContextDevStatus, "Connected to {0}:{1}.", ethernetConnectionInfoIn.IpAddress, ethernetConnectionInfoIn.Port);
                            }
                        }
                    }
                    else
                    {
                        // On a mismatch IsConnected stays false, either from the Disconnect above
                        // or because it was never set.
                        problems.Add(new CommunicationFailedError(this, SettingType.Device, "SerialNo")
                        { OriginalMessage = "Not same device: Serial number of connected device doesn't match" });
                    }
                }
                catch (Exception ex)
                {
                    // If the exception came after IsConnected was set, Disconnect undoes the
                    // connection and raises the disconnected event before the flag is forced to
                    // false.
                    if (IsConnected)
                    {
                        Disconnect();
                    }

                    IsConnected = false;
                    // Fallback text for the error message; the inner try discards any exception
                    // thrown while reading the description, so the original failure is still
                    // recorded.
                    var connectionInformation = "unknown IP address and port";
                    try
                    {
                        if (ConnectionInfo is EthernetConnectionInfo ethernetConnectionInfo)
                        {
                            connectionInformation = ethernetConnectionInfo.IpAddress + "," + ethernetConnectionInfo.Port
                                                                      .ToString();
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                    problems.Add(new CommunicationFailedError(this, SettingType.Device, ex)
                    { OriginalMessage = "Connection to GenericStreaming device (" + connectionInformation + ") failed." });
                }

                // One log entry covers the success path and the failure path alike.
                if (problems.Count > 0 && LogManager.IsLoggingRunning)
                {
                    problems.Log(_Logger, _logContextDevStatus, "Connecting to device caused problems.");
                }

                // Mismatches and exceptions both add a CommunicationFailedError, while the
                // per-connector warnings on success are also part of the list that HasError
                // inspects.
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Connects a fresh instance of the device and merges its connectors, channels and signals
        /// into the present ones where they are missing.
        /// </summary>
        private void ReadBackConnectors()
        {
            // The temporary device gets a deep clone of the connection description, so it reaches
            // the same address without sharing the description object.
            var readBackModule = new GenericStreamingDevice { ConnectionInfo = CloningHelper.DeepClonePublicMembers(ConnectionInfo) };
            // Problems from this connect are discarded; if it fails, its connector list may be
            // empty or partial, and the merge then adds less.
            readBackModule.Connect(out var _);

            // Update present connectors, channels and signals
            foreach (var deviceCon in readBackModule.Connectors)
            {
                // Matching is by unique ID at every level: a read-back connector whose ID is
                // already present is merged, and any other connector is appended whole.
                var presentCon = Connectors.FirstOrDefault(c => c.GetUniqueID() == deviceCon.GetUniqueID());
                if (presentCon != null)
                {
                    // Within a matched connector, a channel with a known ID has its signals
                    // merged, and an unknown channel is added together with all its signals.
                    foreach (var deviceChannel in deviceCon.Channels)
                    {
                        var presentChannel = presentCon.Channels.FirstOrDefault(ch => ch.GetUniqueID() == deviceChannel.GetUniqueID());
                        if (presentChannel != null)
                        {
                            foreach (var deviceSignal in deviceChannel.Signals)
                            {
                                // Only signals whose ID is missing are added; present signals and
                                // their settings are kept. The read-back objects are inserted
                                // directly, not copied.
                                if (!presentChannel.Signals.Exists(sig => sig.GetUniqueID() == deviceSignal.GetUniqueID()))
                                {
                                    presentChannel.Signals.Add(deviceSignal);
                                }
                            }
                        }
                        else
                        {
                            presentCon.Channels.Add(deviceChannel);
                        }
                    }
                }
                else
                {
                    Connectors.Add(deviceCon);
                }
            }
        }

        /// <summary>
        /// Checks if a GenericStreaming device with the same IP address and the same serial number exists in the communication
        /// interface.
        /// </summary>
        /// <returns>True if the serial numbers match or no scanned device has the same IP address. False otherwise.</returns>
        private bool DeviceHasSameSerialNumberAndIpAddressAsDeviceInScan()
        {
            // No Ethernet description, or an empty IP address, returns false, which Reconnect
            // reports as a serial number mismatch.
            var deviceIpAddress = (ConnectionInfo as EthernetConnectionInfo)?.IpAddress;
            if (string.IsNullOrEmpty(deviceIpAddress))
            {
                return false;
            }

            var environment = DaqEnvironment.GetInstance();
            // Runs a fresh scan on each call.
            var scannedDevices = environment.Scan(FamilyName);
            foreach (var scannedDevice in scannedDevices)
            {
                var scannedDeviceIpAddress = (scannedDevice.ConnectionInfo as EthernetConnectionInfo)?.IpAddress;
                // The first scanned device with the same IP address decides the result, and later
                // ones are not examined.
                if (scannedDeviceIpAddress == deviceIpAddress)
                {
                    return scannedDevice.SerialNo == SerialNo;
                }
            }

            // A device that does not appear in the scan passes this check.
            return true;
        }

        protected override void Disconnect()
        {
            lock (SyncLock)
            {
                // When not connected this does nothing and raises no event.
                if (IsConnected)
                {
                    try
                    {
                        // Exceptions from StopDaq are swallowed, and the finally block still
                        // clears the flag, logs and raises the disconnected event.
                        if (IsDaqSessionRunning)
                        {
                            StopDaq();
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                    finally
                    {
                        IsConnected = false;
                        if (_Logger.IsInfoEnabled)
                        {
                            if (ConnectionInfo is EthernetConnectionInfo ethernetConnectionInfo)
                            {
                                _Logger.InfoFormat(_logContextDevStatus, "Disconnected from {0}:{1}.", ethernetConnectionInfo.IpAddress, ethernetConnectionInfo.Port);
                            }
                        }

                        MessageBroker.RaiseDeviceDisconnectedAsync(this, new DeviceEventArgs(GetUniqueID(), ChangeReason.Refresh));
                    }
                }
            }
        }

        protected override ConnectionInfo MapConnectionInfo(ConnectionInfo connectionInfo)
        {
            // A streaming description keeps its own ports, and -1 placeholders are replaced:
            // HttpPort -1 becomes 80, while StreamingPort 9000 stays 9000 and StreamingPort -1
            // becomes 7411.
            if (connectionInfo is StreamingConnectionInfo streamingConnection)
            {
                return new StreamingConnectionInfo
                {
                    IpAddress = streamingConnection.IpAddress,
                    SubnetMask = streamingConnection.SubnetMask,
                    HttpPort = streamingConnection.HttpPort == -1 ? 80 : streamingConnection.HttpPort,
                    Port = streamingConnection.Port,
                    StreamingPort = streamingConnection.StreamingPort == -1 ? 7411 : streamingConnection.StreamingPort,
                    IsRoutedConnection = streamingConnection.IsRoutedConnection,
                    NetworkConfiguration = streamingConnection.NetworkConfiguration
                };
            }

            // A plain Ethernet description gets HTTP port 80 and streaming port 7411; the other
            // fields are copied.
            if (connectionInfo is EthernetConnectionInfo ethernetConnectionInfo)
            {
                return new StreamingConnectionInfo
                {
                    IpAddress = ethernetConnectionInfo.IpAddress,
                    SubnetMask = ethernetConnectionInfo.SubnetMask,
                    Port = ethernetConnectionInfo.Port,
                    HttpPort = 80,
                    StreamingPort = 7411,
                    IsRoutedConnection = ethernetConnectionInfo.IsRoutedConnection,
                    NetworkConfiguration = ethernetConnectionInfo.NetworkConfiguration
                };
            }

            // Any other kind of description maps to null, which Find turns into a
            // TypeNotSupportedError.
            return null;
        }

        protected override bool RefreshDeviceInfo(List<Problem> problems)
        {
            // Scans the whole family again on each call.
            var allDevices = DaqEnvironment.GetInstance().Scan(FamilyName);

            // Nothing changes when the scan is empty or the own description is not Ethernet; the
            // method still returns true.
            if (allDevices.Count > 0 && ConnectionInfo is EthernetConnectionInfo currentDeviceAddress)
            {
                foreach (var device in allDevices)
                {
                    // The loop does not stop at a match, so if several scanned devices share the
                    // IP address, the values of the last one remain.
                    if (device.ConnectionInfo is EthernetConnectionInfo newDeviceAddress && newDeviceAddress.IpAddress == currentDeviceAddress.IpAddress)
                    {
                        FirmwareVersion = device.FirmwareVersion;
                        Name = device.Name;
                        Model = device.Model;
                        ModuleLabel = (device as GenericStreamingDevice).ModuleLabel;
                        SerialNo = device.SerialNo;
                        IsConnectable = device.IsConnectable;
                        if (LogManager.IsLoggingRunning)
                        {
                            var name = !string.IsNullOrWhiteSpace(Name) ? Name.Replace('.', '_') : GetUniqueID().Replace('.', '_');
                            _logContextDevStatus.Category = "Status.GenericStreaming." + name + "_[" + SerialNo + "]";
                        }
                        _Logger.Info(_logContextDevStatus, () =>
                            "Model: " + Model + Environment.NewLine +
                            "SerialNumber: " + SerialNo + Environment.NewLine +
                            "FirmwareVersion: " + FirmwareVersion + Environment.NewLine +
                            $"HardwareVersion: {HardwareVersion}{Environment.NewLine}Name: {Name}{Environment.NewLine}Supported Model: {!IsUnsupportedModel}{Environment.NewLine}" +
                            $"Synchronization Mode: {SyncMode}{Environment.NewLine}TimeSource: {TimeSource}");
                    }
                }
            }

            // Returns true in every case and adds nothing to problems.
            return true;
        }

        protected override void HandleChannelsChangesTriggeredByTedsActivation(Dictionary<Connector, Channel> channels, List<Problem> problems)
        {
            // There is nothing to do here, because TEDS activation on this device never changes
            // any channel.
            return;
        }

        public override List<DataAcquisitionMode> GetPossibleDataAcquisitionModes()
        {
            // These three modes are offered regardless of connection state.
            return new List<DataAcquisitionMode> { DataAcquisitionMode.Streaming, DataAcquisitionMode.Live, DataAcquisitionMode.Offline };
        }

        public override bool Find(ConnectionInfo connectionInfo, out List<Problem> problems)
        {
            lock (SyncLock)
            {
                // A null description throws before problems is assigned, while SyncLock is already
                // held.
                if (connectionInfo == null)
                {
                    throw new ArgumentNullException(nameof(connectionInfo));
                }

                problems = new List<Problem>();
                // The clone means the caller's object is never stored or changed; after a failure
                // the unmapped clone becomes ConnectionInfo.
                var tmpConnectionInfo = CloningHelper.DeepClonePublicMembers(connectionInfo);

                try
                {
                    var mappedConnectionInfo = MapConnectionInfo(tmpConnectionInfo);
                    if (mappedConnectionInfo != null)
                    {
                        ConnectionInfo = mappedConnectionInfo;
                        // Called after ConnectionInfo is set, because RefreshDeviceInfo reads its
                        // IP address for matching.
                        RefreshDeviceInfo(problems);
                    }
                    else
                    {
                        problems.Add(new TypeNotSupportedError(this, SettingType.ConnectionInfo, tmpConnectionInfo.ToString()));
                    }

                    // Any error so far restores the unmapped clone and adds a
                    // ConnectionNotSupportedError describing it.
                    if (problems.HasError())
                    {
                        ConnectionInfo = tmpConnectionInfo;
                        problems.Add(new ConnectionNotSupportedError(this,
                            SettingType.ConnectionInfo, tmpConnectionInfo));
                    }
                }
                catch (Exception ex)
                {
                    // An exception also restores the clone, and its message travels in the added
                    // error.
                    ConnectionInfo = tmpConnectionInfo;
                    problems.Add(new ConnectionNotSupportedError(this,
                        SettingType.ConnectionInfo, tmpConnectionInfo) { OriginalMessage = ex.Message });
                }

                // True only when the problem list holds no error.
                return !problems.HasError();
            }
        }

        protected override double GetOverflowValue()
        {
            // Supplies the constant declared at the top of the class.
            return OVERFLOWVALUE;
        }
    }
}

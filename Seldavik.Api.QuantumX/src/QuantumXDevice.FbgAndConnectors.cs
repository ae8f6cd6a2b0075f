/*
 * Adds these operations to the QuantumX device: guards before DAQ preparation, calibration
 * certificate generation, FBG setters, and merging connector state read from the device into the
 * local Connectors list. The three FBG setters share one pattern. They first check arguments
 * outside the lock and throw on bad input. Then, under SyncLock, they verify the connection,
 * delegate the write to _comManager and set IsConnected on success, and turn exceptions into
 * Problem entries. Their result is true when the problem list holds no error. The connector update
 * methods read the device's connectors under SyncLock and merge them outside it: unknown unique
 * IDs are added, known ones get their properties copied, and the list is ordered by Position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Common.Messaging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core;
using Seldavik.Api.QuantumX.DataConverter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Utils;

namespace Seldavik.Api.QuantumX
{
    /// <summary>
    /// Device entity of a QuantumX device.
    /// </summary>
    public sealed partial class QuantumXDevice : StreamingDevice
    {
        /// <summary>
        /// In addition to the regular preparation this method checks if the given signals are already parameterized 
        /// (applicable for multiports only). If not an exception is thrown.
        /// </summary>
        /// <param name="measurementSignals"> The signals (indirectly identifying connectors) which are involved in the
        /// DAQ session.
        /// </param>
        protected override void PrepareDaq(List<Signal> measurementSignals)
        {
            // The null check comes before the running-session check, so a null list throws even
            // while a DAQ session is already running.
            if (measurementSignals == null)
            {
                throw new ArgumentNullException("measurementSignals");
            }

            // While a session is running the call returns at once, so the busy check and the base
            // preparation are both skipped.
            if (IsDaqSessionRunning)
            {
                return;
            }

            if (!IsConnected)
            {
                throw new DeviceNotConnectedException("Device " + Name + " is not connected.");
            }

            // The status list is fetched once and narrowed to parameterization-busy statuses, and
            // its out problems are discarded. Each signal is then checked against this one
            // snapshot.
            var busyStatuses = GetDeviceStatusList(out _, StatusType.All)
                .FindAll(ds => ds is Seldavik.Api.Common.Entities.Statuses.ConnectorParamBusyStatus);
            foreach (var signal in measurementSignals)
            {
                // Only connectors resolved as analog inputs are checked for a pending
                // parameterization; signals on any other connector type pass straight through.
                Connector associatedConnector = FindConnector(signal);
                if (associatedConnector is AnalogInConnector)
                {
                    // A status blocks only when it refers to this exact connector and its value is
                    // Busy; statuses for the same connector with another value do not block.
                    if (
                        busyStatuses.Exists(
                            stat => associatedConnector.Equals(stat.Connector)
                                // If a connector becomes busy, this applies to all of its channels. We only need to check one connector status.
                                && ((Seldavik.Api.Common.Entities.Statuses.ConnectorParamBusyStatus)stat).Value
                                == ConnectorParamBusyValueType.Busy))
                    {
                        throw new ParameterizationNotCompletedException(
                            "Error preparing DAQ: A parameterization for connector "
                            + associatedConnector.GetUniqueID() + " of device "
                            + UuidConverter.ToString(Uuid) + " is still running internally.");
                    }
                }
            }

            // The base preparation runs only after every analog-in connector behind the signals
            // has passed the busy check.
            base.PrepareDaq(measurementSignals);
        }

        /// <summary>
        /// Gets the supported CAN bit rates.
        /// </summary>
        /// <returns>The supported CAN bit rates.</returns>
        public override List<int> GetSupportedCanBitRates()
        {
            // A device without any CAN connector gets an empty list, and the skill reader is not
            // queried.
            if (!Connectors.OfType<CanConnector>().Any())
            {
                return new List<int>();
            }

            // If _skillReader is null the null-conditional yields null rather than an empty list,
            // so callers can see either result.
            return _skillReader?.GetSupportedCanBitRates(this);
        }

        /// <summary>
        /// Get calibration certificate files.
        /// </summary>
        /// <param name="releaseType">Whether to return all calibration certificates or only the signed certificates only (since the xml contains only one static calibration certificate while the others are generated dynamically).</param>
        /// <param name="outputDirectory">The output directory for the calibration certificates to be genereted.</param>
        /// <param name="problems">OUT Problems.</param>
        /// <returns>The calibration certificate file infos.</returns>
        public override List<CalibrationCertificateFileInfo> GetCalibrationCertificateFileInfos(
            ReleaseType releaseType,
            string outputDirectory,
            out List<Problem> problems)
        {
            // The out parameter is assigned before the try block, so it is set on every path,
            // including the exception path.
            problems = new List<Problem>();
            var calibrationCertificateFileInfos = new List<CalibrationCertificateFileInfo>();

            try
            {
                // CalCertSyncLock serializes certificate generation, so two calls never create
                // PDFs at the same time.
                lock (CalCertSyncLock)
                {
                    // A missing output directory is created first; a path that cannot be created
                    // throws and is reported through the catch below.
                    if (!Directory.Exists(outputDirectory))
                    {
                        Directory.CreateDirectory(outputDirectory);
                    }

                    string deviceId = GetUniqueID();
                    // The PDFs are produced from the device Uuid into outputDirectory. A null or
                    // empty result leaves the returned list empty without adding any problem.
                    var filenames = CalibrationCertificateConverter.CreateCertificatePdf(Uuid, outputDirectory);
                    if (filenames != null && filenames.Length > 0)
                    {
                        // This is the only step that fills the result, so if generation throws
                        // earlier the caller receives an empty list plus one problem.
                        calibrationCertificateFileInfos.AddRange(
                            CalibrationCertificateConverter.GenerateCalibrationCertificateFileInfo(
                                deviceId,
                                filenames,
                                releaseType));
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown: the message is logged and wrapped in an
                // OperationFailedError that keeps the exception and its message.
                Logger.Error(_logContextDevQuStatus, ex.Message);
                problems.Add(new OperationFailedError(this, SettingType.Get, "CalibrationCertificate") 
                { 
                    Exception = ex,
                    OriginalMessage = ex.Message
                });
            }

            return calibrationCertificateFileInfos;
        }

        /// <summary>
        /// Argument faults throw: a null connector, a connector that is not a QuantumX connector,
        /// or one from another device. Failures during the device write are returned as problems
        /// instead.
        /// </summary>
        public override bool SetFbgDetectionThreshold(FbgConnector fbgConnector, double detectionThreshold, out List<Problem> problems)
        {
            if (fbgConnector == null)
            {
                throw new ArgumentNullException("fbgConnector");
            }

            if (!(fbgConnector is IQuantumXConnector))
            {
                throw new ArgumentException(
                    "Connector (" + fbgConnector.GetUniqueID() + ") does not implement the IQuantumXConnector interface!");
            }

            if (!IsConnectorPartOfDevice(fbgConnector))
            {
                throw new UnknownConnectorException(
                    "Connector (" + fbgConnector.GetUniqueID() + ") does not belong to this device!");
            }

            // SyncLock serializes this write with the other device operations in this class that
            // take the same lock.
            lock (SyncLock)
            {
                // The list is replaced by whatever WriteFbgThreshold returns; if that call throws,
                // this initial empty list collects the error instead.
                problems = new List<Problem>();
                try
                {
                    // When not connected this throws before any write is attempted, and the first
                    // catch handles it.
                    ValidateDeviceConnection();

                    problems = _comManager.WriteFbgThreshold(fbgConnector, detectionThreshold);

                    // This is reached whenever the write did not throw, even if the returned
                    // problems contain errors.
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException ex)
                {
                    // The disconnect handling runs before the problem is recorded, so the
                    // connection state is updated even though the caller only sees a problem.
                    HandleDeviceNotConnectedException();
                    problems.Add(new CommunicationFailedError(this, SettingType.Get, ex) 
                    { 
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = ex.Message
                    });
                }
                catch (Exception ex)
                {
                    // Any other exception becomes an UnexpectedError carrying the exception.
                    problems.Add(new UnexpectedError(this, ex, SettingType.Set) 
                    { 
                        OriginalContext = "Problem setting Fbg Threshold!" 
                    });
                }
            }

            // The result is true only when HasError finds no error in the problems, whichever path
            // filled them.
            return !problems.HasError();
        }

        /// <summary>
        /// An empty list is rejected with the same ArgumentNullException as null. Every channel is
        /// validated before the lock is taken, so one foreign or non-QuantumX channel fails the
        /// whole call before anything is written.
        /// </summary>
        public override bool SetFbgChannelActivation(List<FbgChannel> fbgChannels, bool activate, out List<Problem> problems)
        {
            if (fbgChannels == null || fbgChannels.Count == 0)
            {
                throw new ArgumentNullException("fbgChannels");
            }

            if (fbgChannels.Any(ch => !(ch is QuantumXFbgChannel)))
            {
                throw new ArgumentException("Invalid channels have been provided!");
            }

            foreach (var channel in fbgChannels)
            {
                if (!IsChannelPartOfDevice(channel))
                {
                    throw new UnknownChannelException(
                        "Channel (" + channel.GetUniqueID() + ") does not belong to this device!");
                }
            }

            lock (SyncLock)
            {
                problems = new List<Problem>();
                try
                {
                    ValidateDeviceConnection();

                    // OfType removes no element, because the check above guarantees every entry is
                    // a QuantumXFbgChannel; it only narrows the static type for the write call.
                    problems = _comManager.WriteFbgChannelActivation(
                        fbgChannels.OfType<QuantumXFbgChannel>().ToList(),
                        activate);

                    IsConnected = true;
                }
                catch (DeviceNotConnectedException ex)
                {
                    HandleDeviceNotConnectedException();
                    problems.Add(new CommunicationFailedError(this, SettingType.Get, ex) 
                    { 
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = ex.Message
                    });
                }
                catch (Exception ex)
                {
                    // Unexpected failures are tagged as an Execute setting, unlike the Set tag the
                    // other two FBG setters use.
                    problems.Add(
                        new UnexpectedError(this, ex, SettingType.Execute) 
                        { 
                            OriginalContext = "Problem setting FBG channel activation!" 
                        });
                }

                // The result is computed inside the lock, but it follows the same no-error rule as
                // the other setters.
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Writes a wavelength window for one FBG channel and, on success, announces the change.
        /// The limits are passed through unchanged, with no ordering or range check here.
        /// </summary>
        public override bool SetFbgChannelDetectionRange(
            FbgChannel fbgChannel,
            double wavelengthLow,
            double wavelengthHigh,
            out List<Problem> problems)
        {
            if (fbgChannel == null)
            {
                throw new ArgumentNullException("fbgChannel");
            }

            // The type check requires IQuantumXChannel; a plain FbgChannel from elsewhere throws
            // here.
            if (!(fbgChannel is IQuantumXChannel))
            {
                throw new ArgumentException(
                    "Channel (" + fbgChannel.GetUniqueID() + ") does not implement the interface IQuantumXConnector!");
            }

            if (!IsChannelPartOfDevice(fbgChannel))
            {
                throw new UnknownChannelException(
                    "Channel (" + fbgChannel.GetUniqueID() + ") does not belong to this device!");
            }

            // The owner is the first connector whose Channels contains this channel. The as-cast
            // gives null both when no connector owns it and when the owner is not a
            // QuantumXFbgConnector, and either case throws below. The owner is needed for the
            // connector ID in the event.
            var connector = Connectors.FirstOrDefault(c => c.Channels.Contains(fbgChannel)) as QuantumXFbgConnector;

            if (connector == null)
            {
                throw new InvalidOperationException("The channel's connector has not been found!");
            }

            lock (SyncLock)
            {
                problems = new List<Problem>();
                try
                {
                    ValidateDeviceConnection();

                    problems = _comManager.WriteFbgChannelDetectionRange(
                        fbgChannel,
                        wavelengthLow,
                        wavelengthHigh);
                    // The update event is raised only when the write reported no error. It carries
                    // the device, connector and channel unique IDs, so listeners can locate the
                    // changed channel.
                    if (!problems.HasError())
                    {
                        MessageBroker.RaiseFbgChannelUpdatedAsync(
                            this,
                            new FbgChannelsUpdatedEventArgs(
                                GetUniqueID(),
                                connector.GetUniqueID(),
                                fbgChannel.GetUniqueID()));
                    }

                    // As in the other setters, IsConnected is set whenever no exception occurred.
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException ex)
                {
                    HandleDeviceNotConnectedException();
                    problems.Add(new CommunicationFailedError(this, SettingType.Get, ex) 
                    { 
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = ex.Message
                    });
                }
                catch (Exception ex)
                {
                    problems.Add(
                        new UnexpectedError(this, ex, SettingType.Set) 
                        { 
                            OriginalContext = "Problem setting Fbg Threshold!" 
                        });
                }
            }

            return !problems.HasError();
        }

        /// <summary>
        /// The decision rests only on the model name prefix, ignoring case. For example, "mx410b"
        /// returns true and "MX840" returns false.
        /// </summary>
        public bool SupportsExtendedSampleRateMode()
        {
            return Model.StartsWith("MX403", StringComparison.InvariantCultureIgnoreCase)
                   || Model.StartsWith("MX410", StringComparison.InvariantCultureIgnoreCase)
                   || Model.StartsWith("MX411", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Synchronizes settings of connectors which may have been changed by parameterization.
        /// </summary>
        public void UpdateCanConnectorsSettings()
        {
            List<QuantumXCanConnector> deviceConnectors;

            lock (SyncLock)
            {
                // Only the device read holds SyncLock; the merge into Connectors that follows runs
                // outside the lock.
                deviceConnectors = _comManager.GetConnectors().OfType<QuantumXCanConnector>().ToList();
            }

            foreach (var deviceConnector in deviceConnectors)
            {
                // Local and device connectors are matched by unique ID, not by reference.
                QuantumXCanConnector currentConnector = Connectors
                    .OfType<QuantumXCanConnector>()
                    .FirstOrDefault(
                    c =>
                    c.GetUniqueID()
                    == deviceConnector.GetUniqueID());
                if (currentConnector == null)
                {
                    // A connector not yet known locally is added as the very object returned by
                    // the communication manager.
                    Connectors.Add(deviceConnector);
                }
                else
                {
                    // synchronize all settings
                    currentConnector.BitRate = deviceConnector.BitRate;
                    currentConnector.ErrorResetDelayTime = deviceConnector.ErrorResetDelayTime;
                    currentConnector.ErrorResetMode = deviceConnector.ErrorResetMode;
                    currentConnector.IsListenOnly = deviceConnector.IsListenOnly;
                    currentConnector.IsTerminated = deviceConnector.IsTerminated;
                    currentConnector.LocationHint = deviceConnector.LocationHint;
                    currentConnector.Position = deviceConnector.Position;
                    currentConnector.SamplePointRatio = deviceConnector.SamplePointRatio;
                    currentConnector.ShortLocationHint = deviceConnector.ShortLocationHint;
                    currentConnector.SynchronizationJumpWidth = deviceConnector.SynchronizationJumpWidth;
                    // The CAN FD-specific fields are copied by a helper between the plain property
                    // copies.
                    UpdateCanFdProperties(deviceConnector, currentConnector);
                    currentConnector.SortableLocationHint = deviceConnector.SortableLocationHint;
                    currentConnector.SupplyVoltage = deviceConnector.SupplyVoltage;
                    currentConnector.XmlAddressPosition = deviceConnector.XmlAddressPosition;
                    currentConnector.XmlView = deviceConnector.XmlView;
                }
            }

            // The sort runs once, after all merges, in ascending Position order. The cast requires
            // every element of Connectors to implement IQuantumXConnector; otherwise the
            // comparison throws InvalidCastException.
            Connectors.Sort((x, y) => ((IQuantumXConnector)x).Position.CompareTo(((IQuantumXConnector)y).Position));
        }

        /// <summary>
        /// Refreshes one connector from the device. Only analog-in and CAN connectors are handled;
        /// if the device does not report the ID, connector is null, both type tests fail, and
        /// nothing changes.
        /// </summary>
        public void UpdateConnectorSettings(IQuantumXConnector quantumXConnector)
        {
            IQuantumXConnector connector;

            lock (SyncLock)
            {
                connector =
                    _comManager.GetConnectors()
                        .OfType<IQuantumXConnector>().FirstOrDefault(c => c.GetUniqueID() == quantumXConnector.GetUniqueID());
            }

            // The local lookup uses the caller's ID; the device copy found above supplies the
            // values.
            if (connector is QuantumXAnalogInConnector)
            {
                var analogInConnector =
                    Connectors.OfType<QuantumXAnalogInConnector>()
                              .FirstOrDefault(c => c.GetUniqueID() == quantumXConnector.GetUniqueID());

                if (analogInConnector == null)
                {
                    // The list is re-sorted only when a new connector is added, keeping it ordered
                    // by Position.
                    Connectors.Add((Connector)connector);
                    Connectors.Sort((x, y) => ((IQuantumXConnector)x).Position.CompareTo(((IQuantumXConnector)y).Position));
                }
                else
                {
                    // For analog-in connectors only the location, position and XML addressing
                    // fields are copied; other settings stay unchanged.
                    analogInConnector.LocationHint = ((QuantumXAnalogInConnector)connector).LocationHint;
                    analogInConnector.Position = ((QuantumXAnalogInConnector)connector).Position;
                    analogInConnector.ShortLocationHint = ((QuantumXAnalogInConnector)connector).ShortLocationHint;
                    analogInConnector.SortableLocationHint = ((QuantumXAnalogInConnector)connector).SortableLocationHint;
                    analogInConnector.XmlAddressPosition = ((QuantumXAnalogInConnector)connector).XmlAddressPosition;
                    analogInConnector.XmlView = ((QuantumXAnalogInConnector)connector).XmlView;
                }
            }
            else if (connector is QuantumXCanConnector)
            {
                var canConnector =
                    Connectors.OfType<QuantumXCanConnector>()
                              .FirstOrDefault(c => c.GetUniqueID() == quantumXConnector.GetUniqueID());

                // The cast is done once up front so both branches use the typed device copy.
                var quantumXCanConnector = (QuantumXCanConnector)connector;
                if (canConnector == null)
                {
                    Connectors.Add(quantumXCanConnector);
                    Connectors.Sort((x, y) => ((IQuantumXConnector)x).Position.CompareTo(((IQuantumXConnector)y).Position));
                }
                else
                {
                    // The CAN branch copies the same set of fields as UpdateCanConnectorsSettings,
                    // so both update paths leave a CAN connector in the same state.
                    canConnector.BitRate = quantumXCanConnector.BitRate;
                    canConnector.ErrorResetDelayTime = quantumXCanConnector.ErrorResetDelayTime;
                    canConnector.ErrorResetMode = quantumXCanConnector.ErrorResetMode;
                    canConnector.IsListenOnly = quantumXCanConnector.IsListenOnly;
                    canConnector.IsTerminated = quantumXCanConnector.IsTerminated;
                    canConnector.LocationHint = quantumXCanConnector.LocationHint;
                    canConnector.Position = quantumXCanConnector.Position;
                    canConnector.SamplePointRatio = quantumXCanConnector.SamplePointRatio;
                    canConnector.ShortLocationHint = quantumXCanConnector.ShortLocationHint;
                    canConnector.SortableLocationHint = quantumXCanConnector.SortableLocationHint;
                    canConnector.SupplyVoltage = quantumXCanConnector.SupplyVoltage;
                    canConnector.SynchronizationJumpWidth = quantumXCanConnector.SynchronizationJumpWidth;
                    UpdateCanFdProperties(quantumXCanConnector, canConnector);
                    canConnector.XmlAddressPosition = quantumXCanConnector.XmlAddressPosition;
                    canConnector.XmlView = quantumXCanConnector.XmlView;
                }
            }
        }

        /// <summary>
        /// Validate the device connection
        /// </summary>
        internal void ValidateDeviceConnection()
        {
            // The setters call this inside their try block, so the exception it throws becomes a
            // CommunicationFailedError problem rather than escaping.
            if (!IsConnected)
            {
                throw new DeviceNotConnectedException(
                    "Device " + GetUniqueID() + " is no (longer) connected!");
            }
        }

        /// <summary>
        /// Returns a new list of the QuantumX connectors whose XmlView is Connector, skipping other
        /// views and any connector that is not a QuantumX connector. The list is new, but its
        /// elements are the same connector objects held in Connectors.
        /// </summary>
        internal List<IQuantumXConnector> GetAllStandardConnectors()
        {
            var ret = new List<IQuantumXConnector>();
            foreach (var connector in Connectors.OfType<IQuantumXConnector>())
            {
                if (connector.XmlView == XmlViewType.Connector)
                {
                    ret.Add(connector);
                }
            }
            return ret;
        }

    }
}

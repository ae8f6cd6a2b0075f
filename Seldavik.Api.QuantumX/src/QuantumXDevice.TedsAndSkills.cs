/*
 * Implements TEDS handling, capability queries, single-value reads and output setting for the
 * streaming device, passing all device traffic to the shared _comManager. Every operation that
 * talks to the device takes SyncLock, so calls from several threads are serialized against that
 * one communication manager. TEDS methods act only on analog-in connectors and report most
 * outcomes as Problem lists. Measurement and output methods throw instead, mark the device
 * connected after a successful exchange, and route DeviceNotConnectedException through
 * HandleDeviceNotConnectedException. Capability queries answer offline from _skillReader, which
 * gives empty results when no reader is set, and online from fixed tables in this code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Statuses;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core;
using Seldavik.Api.Scan;
using Seldavik.Api.SensorDB.Dal.Converter;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Utils;
using Seldavik.Api.SensorDB.Dal;
using Seldavik.Api.Utils;
using Newtonsoft.Json.Linq;

namespace Seldavik.Api.QuantumX
{
    /// <summary>
    /// Represents a streaming device of the manufacturer SELDAVIK.
    /// <para/>
    /// This type is thread safe. However the device is not thread safe, if the current type is used as a base type. Therefore
    /// custom methods have to be synchronized manually by wrapping the call into "lock (this.SyncLock)".
    /// </summary>
    /// <remarks>
    /// For example methods: ../Examples/DeviceUsageExample.cs
    /// </remarks>
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed partial class QuantumXDevice : StreamingDevice
    {
        /// <summary>
        /// Activates or Deactivates TEDS-usage for a specific connector.
        /// </summary>
        /// <param name="connector">the connector the TEDS-usage mode should be changed</param>
        /// <param name="tedsUsageMode">the new TedsUsageMode</param>
        /// <param name="problems">A list of problems found at processing.</param>
        /// <returns><see langword="true" /> if the mode could be switched successful.</returns>
        /// <exception cref="ArgumentException">Thrown if connector is not of the specific type of a device.</exception>
        public override bool SetTedsUsageMode(Connector connector, TedsUsageMode tedsUsageMode, out List<Problem> problems)
        {
            // The type test runs before the lock and also rejects null, since a null reference is
            // never an instance of the connector type, so a null connector ends in
            // ArgumentException rather than ArgumentNullException.
            if (!(connector is QuantumXAnalogInConnector))
            {
                throw new ArgumentException("Argument must be a QuantumXAnalogInConnector", nameof(connector));
            }

            var success = false;
            lock (this.SyncLock)
            {
                // When the device is not connected, no command is sent and the caller gets false
                // with a single CommunicationFailedError tagged as TEDS parameterization.
                if (!IsConnected)
                {
                    problems = new List<Problem>();
                    problems.Add(new CommunicationFailedError(this, SettingType.TedsParameterization, null));

                    return false;
                }

                // The list returned here is both the caller's problem list and the one later
                // handed to the channel-change handling, so the result and the follow-up work come
                // from the same call.
                problems = _comManager.SetTedsUsageMode(connector as IQuantumXConnector, tedsUsageMode);

                // Success depends on HasError rather than on the list being empty, unlike the
                // read, write and activate methods below, which test the count.
                success = !problems.HasError();

                // Device is physically connected and TEDS is working
                if (success && tedsUsageMode != TedsUsageMode.Off)
                {
                    // Only the connector's first channel is considered; if it is not an analog-in
                    // channel, the as-cast gives null and the follow-up work is skipped without
                    // adding a problem.
                    var channel = connector.Channels[0] as QuantumXAnalogInChannel;
                    // The follow-up runs only when the TEDS status of that channel reports a
                    // connected TEDS, and the status is read before the wait below.
                    if (channel != null &&
                        _comManager.GetTedsStatus(channel).Value.IsTedsConnected())
                    {
                        // Waits with a timeout argument of 30000 for the device to finish TEDS
                        // parameterization, so the channel-change handling runs only after
                        // parameterization has finished.
                        _comManager.WaitUntilTedsHasFinishedParameterization(channel, 30000);

                        // The handler takes a map from connector to channel, and here the map
                        // holds only the one pair just switched.
                        var affectedConectorsAndChannels = new Dictionary<Connector, Channel> { { connector, channel } };

                        HandleChannelsChangesTriggeredByTedsActivation(affectedConectorsAndChannels, problems);
                    }
                }
            }

            // The result reflects only the mode switch; the status check and the channel-change
            // handling never change it.
            return success;
        }

        /// <summary>
        /// Reads the TEDS of a connector.
        /// Raw TEDS information is stored in <see cref="ITedsSupport.TedsContainer"/>
        /// </summary>
        /// <param name="connector">the connector the teds should be read from.</param>
        /// <param name="tid">The ID (DATAPORT + TID) of the inserted sensor.</param>
        /// <param name="problems">A list of problems found at processing.</param>
        /// <returns>The teds information. Null if no information exists.</returns>
        /// <exception cref="ArgumentNullException">thrown when parameter connector is <see langword="null" />.</exception>
        /// <exception cref="UnknownConnectorException"> thrown when the connector does not belong to the current device.</exception>
        public override Sensor ReadTeds(Connector connector, out string tid, out List<Problem> problems)
        {
            // On every path that does not throw, the caller gets a non-null problem list, and a
            // null sensor comes with an entry that gives the reason, except when the read itself
            // returns problems.
            problems = new List<Problem>();
            byte[] tedsRaw = null;
            Sensor sensor = null;
            tid = null;

            lock (this.SyncLock)
            {
                // Both argument checks run inside the lock, so membership is tested while SyncLock
                // is held.
                if (connector == null)
                {
                    throw new ArgumentNullException(nameof(connector));
                }

                if (!IsConnectorPartOfDevice(connector))
                {
                    throw new UnknownConnectorException("Connector does not belong to current device!");
                }

                if (connector is QuantumXAnalogInConnector analogInConnector)
                {
                    // Fills tid and the raw TEDS bytes through out parameters, and its problem
                    // list replaces the empty one created above.
                    problems = _comManager.ReadTedsBinaryDataBlock(analogInConnector, out tid, out tedsRaw);

                    // Conversion is tried only after a read with no problems at all; any entry,
                    // whatever its kind, leaves the sensor null and tid as the read set it.
                    if (problems.Count == 0)
                    {
                        try
                        {
                            // A new converter builds a sensor from the raw image and tid, and a
                            // null result means no matching template was found, which is reported
                            // with its own message.
                            sensor = new TedsConverter().GetSensor(tedsRaw, tid);
                            if (sensor == null)
                            {
                                problems.Add(new TedsReadingWarning(this, connector, SettingType.TedsParameterization)
                                { OriginalMessage = "No sensor template found" });
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception from the converter is swallowed and turned into a
                            // generic reading warning, so the caller sees a null sensor and this
                            // warning instead of an exception.
                            problems.Add(new TedsReadingWarning(this, connector, SettingType.TedsParameterization));
                        }
                    }
                }
                else
                {
                    // A connector of this device that is not analog-in is not read at all, and tid
                    // stays null.
                    problems.Add(new TedsNotSupportedWarning(this, connector, SettingType.TedsParameterization));
                }
            }

            return sensor;
        }

        /// <summary>
        /// Writes input sensor as TEDS te the device connector.
        /// </summary>
        /// <param name="connector">the connector the TEDS should be written to.</param>
        /// <param name="problems">A list of problems found at processing.</param>
        /// <param name="sensor">Sensor information to be written in Teds (if specified)</param>
        /// <param name="tid">The ID of the outcoming sensor after the write TEDS operation.</param>
        /// <param name="channelName">Name of the channel to receive the TEDS-Template information. (Only for Channel TEDS option relevant.)</param>
        /// <returns>Returns true if no problems have occurred.</returns>
        /// <exception cref="ArgumentNullException">thrown when parameter connector is <see langword="null" />.</exception>
        /// <exception cref="UnknownConnectorException"> thrown when the connector does not belong to the current device.</exception>
        public override bool WriteTeds(Connector connector, out List<Problem> problems, Sensor sensor, string tid = null, string channelName = null)
        {
            problems = new List<Problem>();
            byte[] data = null;

            lock (this.SyncLock)
            {
                if (connector == null)
                {
                    throw new ArgumentNullException(nameof(connector));
                }

                if (!IsConnectorPartOfDevice(connector))
                {
                    throw new UnknownConnectorException("Connector does not belong to current device!");
                }

                // The argument and membership checks match ReadTeds, but a connector of any other
                // type skips the write and the method still returns true with an empty problem
                // list.
                if (connector is QuantumXAnalogInConnector analogInConnector)
                {
                    try
                    {
                        // The tid, the sensor's ID as a string, the sensor and the optional
                        // channel name go to the converter with a false flag. Because the call
                        // sits in the try, a null sensor and a converter failure both end here as
                        // a writing warning and false.
                        data = new TedsConverter().GetBinaryTedsImage(tid, sensor.SensorID.ToString(), sensor, false, channelName);
                    }
                    catch (Exception)
                    {
                        problems.Add(new TedsWritingWarning(this, connector, SettingType.TedsParameterization));
                        return false;
                    }

                    // A null image sends nothing to the device and still yields true.
                    if (data != null)
                    {
                        // The device's problem list replaces the local one, and any entry, not
                        // only errors, makes the result false.
                        problems = _comManager.WriteTedsBinaryDataBlock(analogInConnector, tid, data);
                        if (problems.Count != 0)
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Turns on TEDS for an analog-in connector, waits for parameterization and checks the TEDS
        /// status before the channels are updated; true needs all of these steps to pass.
        /// </summary>
        public override bool ActivateTeds(Connector connector, out List<Problem> problems)
        {
            problems = new List<Problem>();
            bool success = false;
            lock (this.SyncLock)
            {
                // The try exists only for logging: every exception, including the argument checks
                // below, is logged under the device-status context and rethrown unchanged.
                try
                {
                    if (connector == null)
                    {
                        throw new ArgumentNullException(nameof(connector));
                    }

                    if (!IsConnectorPartOfDevice(connector))
                    {
                        throw new UnknownConnectorException("Connector does not belong to current device!");
                    }

                    if (connector is QuantumXAnalogInConnector analogInConnector)
                    {
                        problems = _comManager.ActivateTeds(analogInConnector);
                        // Only an activation that returned no problems continues; otherwise the
                        // device's problems are returned and the result stays false.
                        if (problems.Count == 0)
                        {
                            var channel = connector.Channels[0] as QuantumXAnalogInChannel;
                            if (channel != null)
                            {
                                // Uses the same timeout argument of 30000 as SetTedsUsageMode, and
                                // the status is read only after this wait so it reflects the
                                // finished parameterization.
                                _comManager.WaitUntilTedsHasFinishedParameterization(channel, 30000);

                                // check status
                                var status = _comManager.GetTedsStatus(channel);
                                // If the status does not report TEDS in use, a warning carries the
                                // status value as its error code and the result stays false.
                                if (!status.Value.IsTedsUsed())
                                {
                                    problems.Add(new TedsActivationWarning(this, connector.Channels[0], SettingType.TedsActivation) { OriginalErrorCode = status.Value.ToString() });
                                }
                                else
                                {
                                    // The handler receives the single connector and channel pair
                                    // together with the same problem list that is returned to the
                                    // caller.
                                    var affectedConectorsAndChannels = new Dictionary<Connector, Channel> { { connector, channel } };

                                    HandleChannelsChangesTriggeredByTedsActivation(affectedConectorsAndChannels, problems);
                                    success = true; // only true if at least one channel is successfully updated by the parameter block.
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other connector type yields a not-supported warning attached to the
                        // connector's first channel and a false result.
                        problems.Add(new TedsNotSupportedWarning(this, connector.Channels[0], SettingType.TedsActivation));
                    }
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat(_logContextDevQuStatus, ex, ex.Message);
                    throw;
                }
            }

            return success;
        }

        /// <summary>
        /// Reports the clock offset and a quality text for NTP and PTP time sources, and for any
        /// other source returns without contacting the device.
        /// </summary>
        public override void GetTimeSourceQuality(out double offsetInMs, out string quality)
        {
            lock (this.SyncLock)
            {
                try
                {
                    if (this.TimeSource is NtpTimeSource)
                    {
                        // Returns right after the read; the PTP branch reaches the same end by
                        // falling out of the if chain.
                        _comManager.ReadNtpTimeSourceQuality(out offsetInMs, out quality);
                        // No exception means device is reachable and context is valid.
                        this.IsConnected = true;
                        return;
                    }
                    else if (this.TimeSource is PtpTimeSource)
                    {
                        _comManager.ReadPtpTimeSourceQuality(out offsetInMs, out quality);
                        // No exception means device is reachable and context is valid.
                        this.IsConnected = true;
                    }
                    else
                    {
                        // double.MaxValue stands for an offset that could not be measured, and
                        // IsConnected is left unchanged on this path.
                        offsetInMs = double.MaxValue;
                        quality = "TimeSource does not support quality request!";
                    }
                }
                catch (DeviceNotConnectedException)
                {
                    // Connection loss is handled first and then rethrown as it is, so callers can
                    // tell it apart from other failures, which are wrapped in
                    // CommunicationFailedException below.
                    HandleDeviceNotConnectedException();
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CommunicationFailedException(
                        "Reading single measurement values for device " + GetUniqueID() + " failed.", ex);
                }
            }
        }

        #region implementation of CommandableDevice

        /// <summary>
        /// Offline answers come from the skill reader for the given channel; online the channel is
        /// ignored and every call returns the same fixed list of 19 sensor types.
        /// </summary>
        public override List<SensorType> GetSupportedSensorTypes(Channel channel, bool isOfflineQuery)
        {
            if (isOfflineQuery)
            {
                // Without a skill reader the offline query has no source, so it yields an empty
                // list rather than null.
                if (this._skillReader == null)
                {
                    return new List<SensorType>();
                }

                return this._skillReader.GetSupportedSensorTypes(this, channel);
            }

            // ONLINE
            return new List<SensorType>
                {
                    SensorType.Accelerometer,
                    SensorType.Displacement,
                    SensorType.Force,
                    SensorType.Strain,
                    SensorType.Velocity,
                    SensorType.Voltage,
                    SensorType.Current,
                    SensorType.Resistance,
                    SensorType.Torque,
                    SensorType.Power,
                    SensorType.Frequency,
                    SensorType.Temperature_Thermocouple,
                    SensorType.RevolutionsPerMinutes,
                    SensorType.AngleInRadians,
                    SensorType.AngularAccelerationInRadiansPerSecondSquared,
                    SensorType.AngularVelocityInRadiansPerSecond,
                    SensorType.DisplacementCompact,
                    SensorType.ForceCompact,
                    SensorType.PressureCompact,
                };
        }

        public override List<decimal> GetSupportedFilterFrequencies(Filter filter, bool isOfflineQuery = false)
        {
            if (isOfflineQuery)
            {
                if (this._skillReader == null)
                {
                    return new List<decimal>();
                }

                // The reader works per signal, so the filter is first mapped to the signal it
                // belongs to.
                var signal = FindSignal(filter);

                return this._skillReader.GetSupportedFilterFrequencies(this, signal);
            }

            // The online answer is a list of 26 frequencies, from 40000 down to 0.01, repeating a
            // 4, 2, 1, 0.5 pattern per decade and ending 0.05, 0.02, 0.01; the filter argument is
            // not used.
            return new[]
                   {
                       40000.0M, 20000.0M, 10000.0M, 5000.0M, 4000.0M, 2000.0M, 1000.0M, 500.0M, 400.0M, 200.0M,
                       100.0M, 50.0M, 40.0M, 20.0M, 10.0M, 5.0M, 4.0M, 2.0M, 1.0M,
                       0.5M, 0.4M, 0.2M, 0.1M, 0.05M, 0.02M, 0.01M,
                    }.ToList();
        }

        public override List<decimal> GetSupportedSampleRates(Signal signal, bool isOfflineQuery = false)
        {
            if (isOfflineQuery)
            {
                if (this._skillReader == null)
                {
                    return new List<decimal>();
                }

                return this._skillReader.GetSupportedSampleRates(this, signal);
            }

            // Online the signal is ignored and the list depends only on the device's data rate
            // domain; any domain not matched below throws InvalidOperationException naming it.
            switch (this.DataRateDomain)
            {
                // 31 rates from 0.001 to 192000: 1-2-5 steps up to 20, then 25, 50, 60, 75, 100,
                // 150 and 200, a doubling run from 300 to 19200, and finally 48000, 96000 and
                // 192000.
                case DataRateDomainType.CanoPus:
                    return new List<decimal>
                                {
                                    0.001M,
                                    0.002M,
                                    0.005M,
                                    0.01M,
                                    0.02M,
                                    0.05M,
                                    0.1M,
                                    0.2M,
                                    0.5M,
                                    1.0M,
                                    2.0M,
                                    5.0M,
                                    10.0M,
                                    20.0M,
                                    25.0M,
                                    50.0M,
                                    60.0M,
                                    75.0M,
                                    100.0M,
                                    150.0M,
                                    200.0M,
                                    300.0M,
                                    600.0M,
                                    1200.0M,
                                    2400.0M,
                                    4800.0M,
                                    9600.0M,
                                    19200.0M,
                                    48000.0M,
                                    96000.0M,
                                    192000.0M,
                                };
                // 21 rates from 0.1 to 100000 in 1-2-5 steps, with 2500 inserted between 2000 and
                // 5000 and 25000 between 20000 and 50000.
                case DataRateDomainType.QuantumX_Max:
                    return new List<decimal>
                                {
                                    0.1M,
                                    0.2M,
                                    0.5M,
                                    1.0M,
                                    2.0M,
                                    5.0M,
                                    10.0M,
                                    20.0M,
                                    50.0M,
                                    100.0M,
                                    200.0M,
                                    500.0M,
                                    1000.0M,
                                    2000.0M,
                                    2500.0M,
                                    5000.0M,
                                    10000.0M,
                                    20000.0M,
                                    25000.0M,
                                    50000.0M,
                                    100000.0M,
                                };
                // 24 rates that merge two doubling series in rising order: 0.1 times powers of two
                // from 0.1 to 409.6, and powers of two from 128 to 32768. These are followed by
                // 49152 and 98304, which are 1.5 and 3 times 32768.
                case DataRateDomainType.QuantumX_MX840B_e:
                    return new List<decimal>
                                {
                                    0.1M,
                                    0.2M,
                                    0.4M,
                                    0.8M,
                                    1.6M,
                                    3.2M,
                                    6.4M,
                                    12.8M,
                                    25.6M,
                                    51.2M,
                                    102.4M,
                                    128.0M,
                                    204.8M,
                                    256.0M,
                                    409.6M,
                                    512.0M,
                                    1024.0M,
                                    2048.0M,
                                    4096.0M,
                                    8192.0M,
                                    16384.0M,
                                    32768.0M,
                                    49152.0M,
                                    98304.0M,
                                };
                default:
                    throw new InvalidOperationException(string.Format("Unknown DataRateDomain {0}", this.DataRateDomain));
            }
        }

        public override List<ScalingType> GetSupportedScalingTypes(Channel channel, bool isOfflineQuery = false)
        {
            if (isOfflineQuery)
            {
                if (this._skillReader == null)
                {
                    return new List<ScalingType>();
                }

                return this._skillReader.GetSupportedScalingTypes(this, channel);
            }

            // The online path checks the channel under the lock, while the offline path above
            // passes it to the skill reader without these checks.
            lock (this.SyncLock)
            {
                if (channel == null)
                {
                    throw new ArgumentNullException(nameof(channel));
                }

                if (!IsChannelPartOfDevice(channel))
                {
                    throw new UnknownChannelException("The channel (" + channel.GetUniqueID() + ") does not belong to this device!");
                }

                // Every analog-in channel gets the same six scaling types, and any other channel
                // of this device gets an empty list.
                if (channel is AnalogInChannel)
                {
                    return new List<ScalingType> { ScalingType.FourPointPlusOneStandardized,
                                                   ScalingType.FourPointStandardized,
                                                   ScalingType.Simple,
                                                   ScalingType.Table,
                                                   ScalingType.TowPointPlusOneStandardized,
                                                   ScalingType.TwoPointStandardized };
                }
                return new List<ScalingType> { };
            }
        }

        public override List<Filter> GetSupportedFilters(Signal signal, bool isOfflineQuery = false)
        {
            if (isOfflineQuery)
            {
                if (this._skillReader == null)
                {
                    return new List<Filter>();
                }

                // Only this offline path can return filters; the online path always returns an
                // empty list.
                return this._skillReader.GetSupportedFilters(this, signal);
            }

            // No supported filters are currently known for quantumX devices + it is not possible to get the supported filters by sensorDB.
            return new List<Filter>();
        }

        /// <summary>
        /// Gets the supported jack type for a specific signal.
        /// </summary>
        /// <param name="signal">the signal to query.</param>
        /// <param name="isOfflineQuery">Switch between online and offline request. Online and Offline could return different values, e.g. a device could
        /// support more than one jack type but maybe only one of the supported types is connected. It is not clear, that the online query is
        /// more precise.</param>
        /// <returns>Returns a string representing a jack type (e.g. "BNC").</returns>
        public override string GetSupportedJackType(Signal signal, bool isOfflineQuery = false)
        {
            // isOfflineQuery is not read, so online and offline queries are answered the same way
            // from the skill reader; without a reader the result is an empty string.
            if (this._skillReader == null)
            {
                return string.Empty;
            }

            return this._skillReader.GetSupportedJackType(this, signal); // device knows its jack type
        }

        #endregion // overriden from CommandableDevice

        #region implementation of MeasuringDevice

        public override void ReadSingleMeasurementValue(List<Signal> measurementSignals)
        {
            // Both argument checks run before the lock, and each failure is logged under the
            // single-measurement context before it is thrown.
            if (measurementSignals == null)
            {
                var ex = new ArgumentNullException("measurementSignals");
                Logger.Error(_logContextMeasurementsSingle, ex, ex.Message);
                throw ex;
            }

            if (measurementSignals.Count == 0)
            {
                var ex = new ArgumentException("No signals available for reading single measurement values!");
                Logger.Error(_logContextMeasurementsSingle, ex, ex.Message);
                throw ex;
            }

            lock (this.SyncLock)
            {
                // This check sits outside the try, so whatever it throws reaches the caller
                // without being wrapped.
                ValidateDeviceConnection();

                try
                {
                    // On success the device is marked connected; a lost connection is handled and
                    // rethrown unchanged, and any other exception is wrapped with the device ID.
                    _comManager.ReadSingleMeasurementValues(measurementSignals);

                    // No exception means device is reachable and context is valid.
                    this.IsConnected = true;
                }
                catch (DeviceNotConnectedException)
                {
                    HandleDeviceNotConnectedException();
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CommunicationFailedException(
                        "Reading single measurement values for device " + GetUniqueID() + " failed.", ex);
                }
            }
        }

        public override void ReadSingleMeasurementValueOfAllSignals()
        {
            // If GetAllSignals returns an empty set, the overload throws its ArgumentException;
            // the call does not quietly do nothing.
            ReadSingleMeasurementValue(GetAllSignals());
        }

        #endregion // overriden from MeasuringDevice

        #region implementation of SimulationCabable

        public override void SetDigitalIO(DigitalSignal digitalSignal, DigitalValueType value)
        {
            // The null check comes before the lock. The other checks run under it in a fixed order
            // (connection, membership, connector type, output direction), and each throws before
            // anything is sent.
            if (digitalSignal == null)
            {
                throw new ArgumentNullException(nameof(digitalSignal));
            }

            lock (this.SyncLock)
            {
                ValidateDeviceConnection();

                if (!IsSignalPartOfDevice(digitalSignal))
                {
                    throw new UnknownSignalException("Signal (" + digitalSignal.GetUniqueID() + ") does not belong to this device!");
                }

                // FindConnector's result is cast with as, so a missing connector and one of
                // another type both produce the same InvalidOperationException.
                var dioc = FindConnector(digitalSignal) as QuantumXDigitalConnector;
                if (dioc == null)
                {
                    throw new InvalidOperationException("Connector of signal " + digitalSignal.GetUniqueID() +
                        " is not of type " + typeof(QuantumXDigitalConnector).Name + "!");
                }

                // Only connectors set up as outputs may be driven, so a digital connector
                // configured as an input is rejected here.
                if (dioc.Direction != DirectionType.Output)
                {
                    throw new InvalidOperationException(
                        $"Connector of signal {digitalSignal.GetUniqueID()} must have the DirectionType {DirectionType.Output}!");
                }

                var controlName = CONTROL_NAME_SETDIGITALIO;

                // The parameters are the pin number followed by the numeric form of the digital
                // value, both as strings; for example, pin 3 with a value whose GetValue gives 1
                // sends "3" then "1".
                List<string> paras = new List<string>();
                paras.Add(dioc.Pin.ToString());
                paras.Add(value.GetValue().ToString());

                var pList = paras;
                try
                {
                    // Outcomes are handled as in the single-value read: success marks the device
                    // connected, connection loss is handled and rethrown, and other failures are
                    // wrapped with the device ID and pin.
                    _comManager.ExecuteWriteControl(controlName, pList);
                    // No exception means device is reachable and context is valid.
                    this.IsConnected = true;
                }
                catch (DeviceNotConnectedException)
                {
                    HandleDeviceNotConnectedException();
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CommunicationFailedException(
                        $"Setting digital i/o for device {GetUniqueID()}, pin {dioc.Pin} failed.", ex);
                }
            }
        }

        public override void SetAnalogOut(AnalogOutSignal analogOutSignal, decimal value)
        {
            // The public overload always checks the connection first; only the private overload
            // can skip that check.
            SetAnalogOut(analogOutSignal, true, value);
        }

        /// <summary>
        /// Sets the output voltage of one analog output. The signal must belong to this device and
        /// sit on an analog output connector.
        /// </summary>
        /// <param name="analogOutSignal">The signal of the analog output.</param>
        /// <param name="validateConnection">True to check the device connection before sending.</param>
        /// <param name="value">The output voltage.</param>
        private void SetAnalogOut(AnalogOutSignal analogOutSignal, bool validateConnection, decimal value)
        {
            if (analogOutSignal == null)
            {
                throw new ArgumentNullException(nameof(analogOutSignal));
            }

            lock (this.SyncLock)
            {
                // With false, the method sends without first checking the connection, but the
                // membership and connector-type checks below still apply.
                if (validateConnection)
                {
                    ValidateDeviceConnection();
                }

                if (!IsSignalPartOfDevice(analogOutSignal))
                {
                    throw new UnknownSignalException("Signal (" + analogOutSignal.GetUniqueID() + ") does not belong to this device!");
                }

                var aoc = FindConnector(analogOutSignal) as QuantumXAnalogOutConnector;
                if (aoc == null)
                {
                    throw new InvalidOperationException("Connector of signal " + analogOutSignal.GetUniqueID() +
                        " is not of type " + typeof(QuantumXAnalogOutConnector).Name + "!");
                }

                // Parameter order is connector xml address, then voltage, as the write control
                // expects them.
                List<string> paras = new List<string>();
                paras.Add(aoc.XmlAddressPosition.ToString());
                // Invariant culture fixes the decimal point, so 2.5 is sent as "2.5" even when the
                // current culture would write "2,5".
                paras.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture));

                try
                {
                    // Connection loss and other failures are handled as in SetDigitalIO, and the
                    // wrapped message names the connector's XML address position.
                    _comManager.ExecuteWriteControl(CONTROL_NAME_SETANALOGOUTPUTVOLTAGE, paras);
                    // No exception means device is reachable and context is valid.
                    this.IsConnected = true;
                }
                catch (DeviceNotConnectedException)
                {
                    HandleDeviceNotConnectedException();
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CommunicationFailedException(
                        $"Setting analog output for device {GetUniqueID()}, connector {aoc.XmlAddressPosition} failed.", ex);
                }
            }
        }

        #endregion // overriden from SimulationCabable
    }
}

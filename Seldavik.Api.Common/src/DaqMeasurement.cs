using Seldavik.Api.Common.Core.Streaming;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Seldavik.Api.Common
{
    /// <summary>
    /// A continuous measurement over the signals of one or more connected devices: add signals,
    /// PrepareDaq, StartDaq, FillMeasurementValues (repeatedly; the values arrive in each signal's
    /// ContinuousMeasurementValues), StopDaq.
    /// </summary>
    public class DaqMeasurement
    {
        #region Private Consts

        private const string LOG_CONTEXT_MEASUREMENT_RUN = "MeasurementRun";
        /// <summary>
        /// The smallest circular buffer of a generic signal, as for every signal.
        /// </summary>
        private const int MIN_BUFFERED_VALUES = 1000;
        /// <summary>
        /// The number of different sample rates all devices of a measurement may stream.
        /// </summary>
        private const int MAX_SUPPORTED_SAMPLE_RATES = 8;
        /// <summary>
        /// A running measurement in which no signal got a value for this long has lost its stream.
        /// </summary>
        private const long STREAMING_TIMEOUT_MS = 10000;

        #endregion

        #region Private Fields

        private static readonly Logging.Logger.ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        private readonly object _syncLock = new object();
        /// <summary>
        /// The added signals, grouped per device in the order the devices were added.
        /// </summary>
        private readonly Dictionary<Device, List<Signal>> _deviceSignals = new Dictionary<Device, List<Signal>>();
        private StreamingManager _streamingManager;
        private bool _isPrepared;
        private readonly Stopwatch _lastReadStopwatch = new Stopwatch();

        #endregion

        #region Public Properties

        /// <summary>
        /// True between StartDaq and StopDaq.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// All added signals.
        /// </summary>
        public List<Signal> Signals
        {
            get
            {
                lock (_syncLock)
                {
                    return _deviceSignals.Values.SelectMany(signals => signals).ToList();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds signals of a device to the measurement (a signal already added is kept once).
        /// </summary>
        /// <exception cref="DaqAlreadyStartedException">The measurement runs.</exception>
        /// <exception cref="UnknownSignalException">A signal does not belong to the device.</exception>
        /// <exception cref="TooManySampleRatesException">The signals bring the measurement above the supported number of sample rates.</exception>
        public void AddSignals(Device device, List<Signal> signals)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));
            if (signals == null) throw new ArgumentNullException(nameof(signals));

            lock (_syncLock)
            {
                if (IsRunning)
                {
                    throw new DaqAlreadyStartedException("Signals cannot be added to a running measurement.");
                }

                foreach (var signal in signals)
                {
                    if (!device.IsSignalPartOfDevice(signal))
                    {
                        throw new UnknownSignalException($"Signal does not belong to device {device.Name} ({signal})");
                    }
                }

                var sampleRates = Signals.Concat(signals).Where(signal => signal.HasSampleRate).Select(signal => signal.SampleRate).Distinct().Count();
                if (sampleRates > MAX_SUPPORTED_SAMPLE_RATES)
                {
                    throw new TooManySampleRatesException($"The measurement would stream {sampleRates} sample rates, at most {MAX_SUPPORTED_SAMPLE_RATES} are supported.",
                        device.FamilyName, device.GetUniqueID(), device.Name, MAX_SUPPORTED_SAMPLE_RATES);
                }

                if (!_deviceSignals.TryGetValue(device, out var deviceSignals))
                {
                    deviceSignals = new List<Signal>();
                    _deviceSignals.Add(device, deviceSignals);
                }
                deviceSignals.AddRange(signals.Where(signal => !deviceSignals.Contains(signal)).Distinct());
                _isPrepared = false;
            }
        }

        /// <summary>
        /// Prepares every device for its signals: one streaming manager for all streaming devices,
        /// a circular buffer and empty ContinuousMeasurementValues for every signal.
        /// </summary>
        /// <exception cref="DaqAlreadyStartedException">The measurement runs.</exception>
        /// <exception cref="DaqNoSignalsAddedException">No signal was added.</exception>
        /// <exception cref="PrepareDaqFailedException">A device could not be prepared.</exception>
        public void PrepareDaq()
        {
            lock (_syncLock)
            {
                if (IsRunning)
                {
                    throw new DaqAlreadyStartedException("The measurement is already running.");
                }
                if (_deviceSignals.Values.All(signals => signals.Count == 0))
                {
                    throw new DaqNoSignalsAddedException("Add signals to the measurement before preparing it.");
                }

                ReleaseDevices();
                _streamingManager = new StreamingManager(0, LOG_CONTEXT_MEASUREMENT_RUN, true);
                try
                {
                    foreach (var device in GetPreparedDevices())
                    {
                        var bufferTimeout = (int)_streamingManager.MinBufferTimeout;
                        if (device is StreamingDevice streamingDevice)
                        {
                            streamingDevice.StreamingManager = _streamingManager;
                            bufferTimeout = (int)Math.Max(streamingDevice.MinBufferTimeout, _streamingManager.MinBufferTimeout);
                        }

                        foreach (var signal in _deviceSignals[device])
                        {
                            signal.CreateCircularBuffer(bufferTimeout);
                            signal.InitContinuousMeasurementValues(false, false);
                            signal.IdleTime = 0;
                            if (signal is IGenericSignal genericSignal)
                            {
                                genericSignal.CreateGenericCircularBuffer(bufferTimeout, Math.Max((int)((double)signal.SampleRate * bufferTimeout / 1000.0), MIN_BUFFERED_VALUES));
                                genericSignal.InitGenericMeasurementValues();
                            }
                        }

                        device.PrepareDaq(_deviceSignals[device]);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Preparing the measurement failed.");
                    ReleaseDevices();
                    throw new PrepareDaqFailedException("Preparing the measurement failed: " + ex.Message, ex);
                }
                _isPrepared = true;
            }
        }

        /// <summary>
        /// Starts the measurement: begins the start on every device, then completes it on every
        /// device, so they start together.
        /// </summary>
        /// <exception cref="DaqAlreadyStartedException">The measurement runs.</exception>
        /// <exception cref="DaqNoSignalsPreparedException">PrepareDaq was not called after the last change of signals.</exception>
        /// <exception cref="DaqStartFailedException">A device could not start; all devices are stopped again.</exception>
        public void StartDaq()
        {
            lock (_syncLock)
            {
                if (IsRunning)
                {
                    throw new DaqAlreadyStartedException("The measurement is already running.");
                }
                if (!_isPrepared)
                {
                    throw new DaqNoSignalsPreparedException("Prepare the measurement (PrepareDaq) before starting it.");
                }

                var devices = GetPreparedDevices();
                try
                {
                    foreach (var device in devices)
                    {
                        device.BeginStartDaq();
                    }
                    foreach (var device in devices)
                    {
                        device.EndStartDaq();
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Starting the measurement failed.");
                    ReleaseDevices();
                    throw new DaqStartFailedException("Starting the measurement failed: " + ex.Message, ex);
                }

                IsRunning = true;
                _lastReadStopwatch.Restart();
            }
        }

        /// <summary>
        /// Moves the values streamed since the last call into each signal's
        /// ContinuousMeasurementValues (UpdatedValueCount tells how many are new).
        /// </summary>
        /// <exception cref="DaqNotStartedException">The measurement does not run.</exception>
        /// <exception cref="StreamingTimeoutException">No signal got a value for the streaming timeout.</exception>
        public void FillMeasurementValues()
        {
            lock (_syncLock)
            {
                if (!IsRunning)
                {
                    throw new DaqNotStartedException("Start the measurement before reading its values.");
                }

                foreach (var device in GetPreparedDevices())
                {
                    device.ReadDaqValues();
                }

                var msSinceLastRead = _lastReadStopwatch.ElapsedMilliseconds;
                _lastReadStopwatch.Restart();
                foreach (var signal in Signals)
                {
                    var numberOfValues = signal.CircularBuffer.NumberOfValuesInCircularBuffer;
                    signal.CircularBuffer.GetValues(numberOfValues, signal.ContinuousMeasurementValues);
                    (signal as IGenericSignal)?.CopyAllValuesFromCircularBufferToMeasurementValues();
                    signal.IdleTime = numberOfValues > 0 ? 0 : signal.IdleTime + msSinceLastRead;
                }

                var idleTime = Signals.Min(signal => signal.IdleTime);
                if (idleTime > STREAMING_TIMEOUT_MS)
                {
                    throw new StreamingTimeoutException($"No measurement values arrived for {idleTime} ms.");
                }
            }
        }

        /// <summary>
        /// Stops the measurement on every device and releases the buffers.
        /// </summary>
        /// <exception cref="DaqNotStartedException">The measurement does not run.</exception>
        public void StopDaq()
        {
            lock (_syncLock)
            {
                if (!IsRunning)
                {
                    throw new DaqNotStartedException("The measurement is not running.");
                }

                IsRunning = false;
                var stopException = ReleaseDevices();
                if (stopException != null)
                {
                    throw stopException;
                }
            }
        }

        #endregion

        #region Private Methods

        private List<Device> GetPreparedDevices()
        {
            return _deviceSignals.Where(entry => entry.Value.Count > 0).Select(entry => entry.Key).ToList();
        }

        /// <summary>
        /// Stops every device of the measurement, frees the signal buffers and the streaming
        /// manager; returns the first failure of a device's stop, or null.
        /// </summary>
        private Exception ReleaseDevices()
        {
            Exception stopException = null;
            if (_streamingManager != null)
            {
                foreach (var device in GetPreparedDevices())
                {
                    try
                    {
                        device.StopDaq();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "Stopping device " + device.Name + " failed.");
                        stopException = stopException ?? ex;
                    }
                    foreach (var signal in _deviceSignals[device])
                    {
                        signal.FreeCircularBuffer();
                        (signal as IGenericSignal)?.FreeGenericCircularBuffer();
                    }
                }
                _streamingManager.Dispose();
                _streamingManager = null;
            }
            _isPrepared = false;
            return stopException;
        }

        #endregion
    }
}

/*
 * Drives data acquisition for a device through a StreamingManager, under the shared SyncLock. One
 * path does measurements: PrepareDaq groups signals by sample rate, connects, and registers the
 * groups. Then BeginStartDaq starts streaming, EndStartDaq waits until it runs, ReadDaqValues
 * pulls values and hands them to each signal, and StopDaq stops and disconnects. Other paths
 * create their own short-lived manager to read spectrum arrays or query the signal list. Those
 * paths replace the manager field, so a shared manager must be assigned again afterwards.
 * IsDaqSessionRunning decides whether preparing and starting do anything.
 */
using Seldavik.Api.Common.Core.Streaming;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.Values;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Seldavik.Api.Common.Entities
{
    public abstract class StreamingDevice : Device
    {
        /// <summary>
        /// Static, so one logger serves every derived device; reflection in the static initializer
        /// names it after StreamingDevice.
        /// </summary>
        private static readonly Logging.Logger.ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);
        /// <summary>
        /// Per-instance log context; PrepareDaq sets its category so log lines identify this device
        /// within its manager.
        /// </summary>
        private readonly Logging.Logger.LogContext _logContextMeasurementRunDevice = new Logging.Logger.LogContext();

        /// <summary>
        /// Signals with a sample rate, keyed by that rate; rebuilt by each PrepareDaq that runs
        /// while no session is active.
        /// </summary>
        private Dictionary<decimal, List<StreamingMeasurementSignal>> _sampleRateGroupSignals;
        /// <summary>
        /// One time signal per sample-rate key, created together with that key's list, so both
        /// dictionaries share the same keys.
        /// </summary>
        private Dictionary<decimal, StreamingTimeSignal> _sampleRateGroupTimeSignals;
        /// <summary>
        /// Signals without a sample rate; ReadDaqValues reads them as one group under sample rate
        /// 0.
        /// </summary>
        private List<StreamingMeasurementSignal> _nonEquidistantSignals;
        /// <summary>
        /// Filled with one time signal per non-equidistant signal in PrepareDaq.
        /// </summary>
        private List<StreamingTimeSignal> _nonEquidistantTimeSignals;

        /// <summary>
        /// Threshold at or above which a read value is marked Overflow; fixed once in the
        /// constructor.
        /// </summary>
        private double _overflowValue;

        /// <summary>
        /// Per-instance ID from StreamingIDGenerator, used in the log category built by PrepareDaq.
        /// </summary>
        internal int StreamingUniqueID { get; private set; }
        private StreamingManager _streamingManager;
        /// <summary>
        /// Device-side lower bound for the buffer setting; PrepareDaq uses the larger of this and
        /// the manager's value.
        /// </summary>
        protected internal uint MinBufferTimeout { get; set; }

        /// <summary>
        /// Sets the streaming manager (use one instance for multiple devices if meaningful)
        /// </summary>
        internal StreamingManager StreamingManager
        {
            // Write-only, so one manager can be handed to several devices; PrepareDaq,
            // BeginStartDaq and ReadDaqValues throw while it is null.
            set
            {
                lock (SyncLock)
                {
                    _streamingManager = value;
                }
            }
        }
     
        /// <summary>
        /// Runs before any derived constructor body, so GetOverflowValue overrides must not rely on
        /// fields a derived constructor sets.
        /// </summary>
        public StreamingDevice()
        {
            StreamingUniqueID = StreamingIDGenerator.NewID();
            IsDaqSessionRunning = false;
            _overflowValue = GetOverflowValue();
        }

        /// <summary>
        /// True if the Daq session is currently running
        /// </summary>
        [JsonIgnore]
        protected bool IsDaqSessionRunning { get; set; }

        /// <summary>
        /// Each device type supplies its overflow threshold; it is read only once, in the
        /// constructor.
        /// </summary>
        protected internal abstract double GetOverflowValue();

        /// <summary>
        /// Defaults to false; device types that can change the packet rate override it.
        /// </summary>
        protected internal virtual bool SupportsPacketRateChange()
        {
            return false;
        }

        #region interface functions for direct streaming (without measurement and signal management)

        /// <summary>
        /// Starts the spectrum read.
        /// </summary>
        /// <param name="signalReferences">The signal references.</param>
        /// <exception cref="System.ArgumentNullException">signalReferences</exception>
        /// <exception cref="DeviceNotConnectedException"></exception>
        /// <exception cref="System.InvalidOperationException">Data acquisition is already running when subscribing signal references!</exception>
        public void StartSpectrumRead(List<string> signalReferences)
        {
            // An empty list is rejected with the same ArgumentNullException as null.
            if (signalReferences == null || signalReferences.Count == 0)
                throw new ArgumentNullException("signalReferences");

            lock (SyncLock)
            {
                if (!IsConnected)
                {
                    throw new DeviceNotConnectedException("Device " + Name + " is not connected.");
                }

                if (IsDaqSessionRunning)
                {
                    _logger.Error(_logContextMeasurementRunDevice, "Signal references could not be subscribed due to already running data acquisition");
                    throw new InvalidOperationException("Data acquisition is already running when subscribing signal references!");
                }

                // Replaces whatever manager was set, including one assigned through
                // StreamingManager, with a manager owned by this spectrum read.
                _streamingManager = new StreamingManager(60, "MXFS Streaming data", false);
                _logger.Info(_logContextMeasurementRunDevice, "Subscribing signal references for array acquisition...");
                // Connection must be initialized before signal references can be subscribed.
                ConnectToStreaming();
                _streamingManager.SubscribeSpectrumSignalReferences(this, signalReferences);
                _logger.Info(_logContextMeasurementRunDevice, "Signal references subscribed:");

                // StartStreaming followed by WaitUntilStreamingIsRunning makes the call return
                // only once data flows; IsDaqSessionRunning is left unchanged here.
                _streamingManager.StartStreaming(this, 0);
                _streamingManager.WaitUntilStreamingIsRunning(this);

            }
        }

        /// <summary>
        /// Reads the flat array.
        /// </summary>
        /// <param name="signalReference">The signal reference.</param>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="values">The values.</param>
        /// <param name="numElementsRead">The number elements read.</param>
        /// <param name="firstXvalue">The first xvalue.</param>
        public void ReadFlatArray(
            string signalReference,
            out Double timestamp,
            out Double[] values,
            out UInt32 numElementsRead,
            out Double firstXvalue)
        {

            lock (SyncLock)
            {
                // The manager takes the out values in a different order (values, count, timestamp,
                // first x) than this method declares them.
                _streamingManager.ReadFlatArray(this, signalReference, out values, out numElementsRead, out timestamp,
                    out firstXvalue);
            }

        }

        /// <summary>
        /// Reads the multi dimensional array.
        /// </summary>
        /// <param name="signalReference">The signal reference.</param>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="dimensions">The dimensions.</param>
        /// <param name="values">The values.</param>
        /// <param name="numElementsRead">The number elements read.</param>
        /// <param name="firstXvalue">The first xvalue.</param>
        public void ReadMultiDimensionalArray(
            string signalReference,
            out Double timestamp,
            out UInt32 dimensions,
            out Double[] values,
            out UInt32 numElementsRead,
            out Double firstXvalue)
        {
            lock (SyncLock)
            {
            // As in ReadFlatArray, the manager's out order (values, count, dimensions, timestamp,
            // first x) differs from this method's parameters.
            _streamingManager.ReadMultiDimensionalArray(this, signalReference, out values, out numElementsRead, out dimensions,
                out timestamp, out firstXvalue);
            }

        }

        /// <summary>
        /// Stops the spectrum read.
        /// </summary>
        public void StopSpectrumRead()
        {
            // StopDaq stops, waits and disconnects, and clears the running flag; the
            // null-conditional lets this run when no manager exists.
            StopDaq();
            _streamingManager?.Dispose();
            _streamingManager = null;
        }

        /// <summary>
        /// Retrieves a list of all signal references via a temporary streaming manager. 
        /// Exception will be thrown in case of a running DAQ, 
        /// since the read functionality is is the same manager.
        /// </summary>
        /// <returns>List of signal paths</returns>
        public List<string> GetSignalReferencesViaStreaming()
        {
            // Reading signal references uses the same manager field as a DAQ session, so it is
            // refused while one runs.
            if (IsDaqSessionRunning)
                throw new InvalidOperationException("Do not use GetSignalReferencesViaStreaming during a running DAQ session!");

            lock (SyncLock)
            {
                // Temporary manager; the finally block disposes it and leaves the field null, so
                // any shared manager must be set again before PrepareDaq.
                _streamingManager = new StreamingManager(0, "", false);

                try
                {
                    // Connect, then wait for initialization; the signal path list is only queried
                    // after that.
                    _streamingManager.Connect(this);
                    _streamingManager.WaitUntilStreamingIsInitialized(this);

                    // query actual signals
                    var signalList = _streamingManager.GetSignalPathList(this);

                    // Disconnect before returning; the finally block still disposes the manager.
                    _streamingManager.Disconnect(this);

                    return signalList;
                }
                finally
                {
                    // Dispose runs even if any call above throws. It disconnects only a device
                    // this manager connected, so a failed Connect is reported as it is.
                    _streamingManager.Dispose();
                    _streamingManager = null;
                }
            }
        }

        /// <summary>
        /// Call this function to sync the signal tree with a streaming signal list (i.e. get all signals). 
        /// Exception will be thrown in case of a running DAQ since the read functionality
        /// is is the same manager.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public void FillSignalPropertiesViaStreaming()
        {
            // Same guard as GetSignalReferencesViaStreaming, and the message names that method.
            if (IsDaqSessionRunning)
                throw new InvalidOperationException("Do not use GetSignalReferencesViaStreaming during a running DAQ session!");

            lock (SyncLock)
            {
                // Temporary manager with the same lifecycle as in GetSignalReferencesViaStreaming:
                // connect, wait, work, disconnect, dispose, null.
                _streamingManager = new StreamingManager(0, "", false);

                try
                {
                    _streamingManager.Connect(this);
                    _streamingManager.WaitUntilStreamingIsInitialized(this);

                    // The manager writes the streamed signal information into this device.
                    _streamingManager.FillSignalInformation(this);

                    _streamingManager.Disconnect(this);
                }
                finally
                {
                    _streamingManager.Dispose();
                    _streamingManager = null;
                }
            }
        }
        #endregion

        #region interface functions for measurements with full streaming support

        /// <summary>
        /// Prepares the device for DAQ.
        /// </summary>
        /// <param name="measurementSignals">The measurement signals.</param>
        /// <exception cref="System.ArgumentNullException">measurementSignals</exception>
        /// <exception cref="System.InvalidOperationException">The instance of the streaming manager is not set</exception>
        /// <exception cref="DeviceNotConnectedException"></exception>
        /// <exception cref="UnknownSignalException"></exception>
        protected internal override void PrepareDaq(List<Signal> measurementSignals)
        {
            // Both checks run before taking the lock; a null manager means StreamingManager was
            // never set or a temporary-manager method cleared it.
            if (measurementSignals == null) throw new ArgumentNullException("measurementSignals");
            if (_streamingManager == null)
                throw new InvalidOperationException("The instance of the streaming manager is not set");

            lock (SyncLock)
            {
                // While a session runs, the call does nothing and keeps the existing groups.
                if (!IsDaqSessionRunning)
                {
                    if (!IsConnected)
                    {
                        throw new DeviceNotConnectedException(
                            $"Device {Name} is not connected.");
                    }

                    // All signals are validated before any state changes, so a foreign signal
                    // throws UnknownSignalException and leaves earlier groups intact.
                    foreach (var measurementSignal in measurementSignals)
                    {
                        if (!IsSignalPartOfDevice(measurementSignal))
                        {
                            throw new UnknownSignalException(
                                $"Signal does not belong to device ({measurementSignal.ToString()})");
                        }
                    }

                    // The category is built only when info or debug logging is on.
                    if (_logger.IsInfoEnabled || _logger.IsDebugEnabled)
                    {
                        // The name, or the unique ID when it is blank, has dots replaced by
                        // underscores; for example "rack.m1" becomes "rack_m1", since the category
                        // joins its parts with dots.
                        var name = !string.IsNullOrWhiteSpace(Name) ? Name.Replace('.', '_') : GetUniqueID().Replace('.', '_');
                        _logContextMeasurementRunDevice.Category = $"{_streamingManager.LogContextMeasurementRunMgr}.[{StreamingUniqueID}] {name}";
                    }

                    _logger.Info(_logContextMeasurementRunDevice, "Preparing device streaming for DAQ...");

                    // New collections discard groups from any earlier PrepareDaq.
                    _sampleRateGroupSignals = new Dictionary<decimal, List<StreamingMeasurementSignal>>();
                    _sampleRateGroupTimeSignals = new Dictionary<decimal, StreamingTimeSignal>();
                    _nonEquidistantSignals = new List<StreamingMeasurementSignal>();
                    _nonEquidistantTimeSignals = new List<StreamingTimeSignal>();

                    foreach (Signal signal in measurementSignals)
                    {
                        var streamingMeasurementSignal = new StreamingMeasurementSignal(signal);

                        // Example: signals at 100, 100 and 500 Hz plus one without a rate give
                        // keys 100 (two signals) and 500 (one), and one non-equidistant signal.
                        if (signal.HasSampleRate)
                        {
                            decimal signalSampleRate = streamingMeasurementSignal.SampleRate;
                            if (_sampleRateGroupSignals.ContainsKey(signalSampleRate))
                            {
                                _sampleRateGroupSignals[signalSampleRate].Add(streamingMeasurementSignal);
                            }
                            else
                            {
                                List<StreamingMeasurementSignal> streamingMeasurementSignals = new List<StreamingMeasurementSignal>();
                                streamingMeasurementSignals.Add(streamingMeasurementSignal);
                                _sampleRateGroupSignals.Add(signalSampleRate, streamingMeasurementSignals);
                                // A time signal is created only the first time a rate appears, so
                                // each rate has exactly one.
                                _sampleRateGroupTimeSignals.Add(signalSampleRate, new StreamingTimeSignal(signalSampleRate));
                            }
                        }
                        else
                        {
                            // Each non-equidistant signal gets its own time signal instead of
                            // sharing one per group.
                            _nonEquidistantSignals.Add(streamingMeasurementSignal);
                            _nonEquidistantTimeSignals.Add(new StreamingTimeSignal());
                        }
                    }

                    // Registration needs an initialized connection, so connecting comes after
                    // grouping and before any registration.
                    ConnectToStreaming();

                    // register sample rate groups signals at MXFS
                    foreach (var sampleRate in _sampleRateGroupSignals.Keys)
                    {
                        var streamingTimeSignal = _sampleRateGroupTimeSignals[sampleRate];
                        // Time signals for every group are registered first, flagged true, before
                        // any measurement signal.
                        _streamingManager.RegisterSampleRateGroupSignal(this, streamingTimeSignal, true);
                    }

                    foreach (var streamingMeasurementSignals in _sampleRateGroupSignals.Values)
                    {
                        foreach (var streamingMeasurementSignal in streamingMeasurementSignals)
                        {
                            // Measurement signals are registered flagged false, after all time
                            // signals.
                            _streamingManager.RegisterSampleRateGroupSignal(this, streamingMeasurementSignal, false);
                        }
                    }

                    foreach (decimal sampleRate in _sampleRateGroupSignals.Keys)
                    {
                        // Example: a device value of 2000 and a manager value of 5000 register
                        // 5000 for every group.
                        _streamingManager.RegisterSampleRateGroupBufferSize(this, sampleRate, Math.Max(MinBufferTimeout, _streamingManager.MinBufferTimeout));
                    }

                    // register non-equidistant signals at MXFS
                    foreach (var streamingMeasurementSignal in _nonEquidistantSignals)
                    {
                        // Non-equidistant signals are registered last, without a group time
                        // signal.
                        _streamingManager.RegisterSampleRateGroupSignal(this, streamingMeasurementSignal, false);
                    }

                    _logger.Info(_logContextMeasurementRunDevice, "Prepared device streaming for DAQ.");
                }
            }
        }

        /// <summary>
        /// Begins the start DAQ.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// You have to add signals for a measurement (via PrepareDaq) before you can start a measurement
        /// or
        /// The instance of the streaming manager is not set
        /// </exception>
        protected internal override void BeginStartDaq()
        {
            // Only starts streaming; EndStartDaq does the waiting, so several devices can be
            // started before any of them is awaited.
            lock (SyncLock)
            {
                if (!IsDaqSessionRunning)
                {
                    _logger.Info(_logContextMeasurementRunDevice, "Start streaming...");

                    // Both lists stay null until the first PrepareDaq, so this rejects a start
                    // without preparation.
                    if (_sampleRateGroupSignals == null && _nonEquidistantSignals == null)
                    {
                        throw new InvalidOperationException(
                            "You have to add signals for a measurement (via PrepareDaq) before you can start a measurement");
                    }
                    if (_streamingManager == null)
                    {
                        throw new InvalidOperationException("The instance of the streaming manager is not set");
                    }

                    // The running flag is set only after StartStreaming returns; if it throws, the
                    // flag stays false.
                    _streamingManager.StartStreaming(this, 0);
                    IsDaqSessionRunning = true;
                }
            }
        }

        /// <summary>
        /// Must follow BeginStartDaq; it repeats the checks and blocks until the manager reports
        /// streaming as running.
        /// </summary>
        protected internal override void EndStartDaq()
        {
            lock (SyncLock)
            {
                if (_sampleRateGroupSignals == null && _nonEquidistantSignals == null)
                {
                    throw new InvalidOperationException(
                        "You have to add signals for a measurement (via PrepareDaq) before you can start a measurement");
                }
                if (_streamingManager == null)
                {
                    throw new InvalidOperationException("The instance of the streaming manager is not set");
                }

                _streamingManager.WaitUntilStreamingIsRunning(this);

                _logger.Info(_logContextMeasurementRunDevice, "Started streaming.");
            }
        }

        /// <summary>
        /// Reads the daq values.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// You have to add signals for a measurement (via PrepareDaq) before you can start a measurement
        /// or
        /// The instance of the streaming manager is not set
        /// </exception>
        protected internal override void ReadDaqValues()
        {
            // Runs under SyncLock; each group is read in turn, then the non-equidistant signals.
            lock (SyncLock)
            {
                _logger.Trace(_logContextMeasurementRunDevice, "ReadDaqValues function entered.");

                try
                {
                    if (_sampleRateGroupSignals == null && _nonEquidistantSignals == null)
                    {
                        throw new InvalidOperationException(
                            "You have to add signals for a measurement (via PrepareDaq) before you can start a measurement");
                    }
                    if (_streamingManager == null)
                    {
                        throw new InvalidOperationException("The instance of the streaming manager is not set");
                    }

                    double[] source, measure;
                    MeasurementValueState[] state;
                    int minAvailableValues;
                    // Values are read per sample-rate group, so every signal in a group receives
                    // the same number of values per call.
                    foreach (var sampleRateGroupSignal in _sampleRateGroupSignals)
                    {
                        decimal sampleRate = sampleRateGroupSignal.Key;
                        // ask for available measurement values for this group
                        minAvailableValues = _streamingManager.GetDeviceGroupMinAvailableValues(this, sampleRate);
                        if (_logger.IsTraceEnabled)
                        {
                            _logger.TraceFormat(_logContextMeasurementRunDevice, "sampleRate {0}, minAvailableValues {1} ({2})", sampleRate, minAvailableValues, GetUniqueID());
                        }

                        // With zero available values, the group is skipped until a later call.
                        if (minAvailableValues > 0)
                        {
                            // for this group there are available values
                            var sampleRateGroupTimeSignal = _sampleRateGroupTimeSignals[sampleRate];
                            // get values of sample rate group time signal
                            _streamingManager.GetMeasurementValues(this, sampleRateGroupTimeSignal, minAvailableValues,
                                out measure);

                            // create array with valid measurement value state
                            state = new MeasurementValueState[minAvailableValues];

                            // get values for every signal in the sample rate group
                            foreach (var streamingMeasurementSignal in sampleRateGroupSignal.Value)
                            {
                                // Each signal is asked for exactly minAvailableValues; one state
                                // array per group is refilled for each signal.
                                _streamingManager.GetMeasurementValues(this, streamingMeasurementSignal, minAvailableValues, out source);

                                // Example: 50 requested and 48 returned throws "Only 48 values of
                                // 50"; null throws the "No values" message.
                                if ((source != null) && (source.Length == minAvailableValues))
                                {
                                    // check for overflows
                                    for (int i = 0; i < minAvailableValues; i++)
                                    {
                                        // Values at or above _overflowValue are marked Overflow
                                        // and replaced by Overflow; all others are marked Valid.
                                        state[i] = source[i] >= _overflowValue ? MeasurementValueState.Overflow : MeasurementValueState.Valid;
                                        if (state[i] == MeasurementValueState.Overflow)
                                            source[i] = Overflow;
                                    }

                                    // delegate the date to the client signal
                                    streamingMeasurementSignal.DecoratedSignal.SetMeasurementValues(measure, source, state,
                                        minAvailableValues);

                                }
                                else
                                {
                                    if (source != null)
                                    {
                                        throw new StreamingInvalidDataException(string.Format("Streaming error. Only {0} values of {1} values read available from device", source.Length, minAvailableValues));
                                    }
                                    else
                                    {
                                        throw new StreamingInvalidDataException(string.Format("Streaming error. No values of {0} values read available from device", minAvailableValues));
                                    }
                                }

                            }
                        }
                    }

                    // The non-equidistant signals are read as one group under sample rate 0, using
                    // the maximum rather than the minimum available count.
                    if (_nonEquidistantSignals.Count > 0)
                    {
                        decimal sampleRate = 0;

                        // ask for available measurement values for this group
                        int maxAvailableValues = _streamingManager.GetDeviceGroupMaxAvailableValues(this, sampleRate);
                        if (_logger.IsInfoEnabled)
                        {
                            _logger.InfoFormat(_logContextMeasurementRunDevice, "sampleRate {0}, maxAvailableValues {1} ({2})", sampleRate, maxAvailableValues, GetUniqueID());
                        }

                        // With zero available, nothing is read for these signals in this call.
                        if (maxAvailableValues > 0)
                        {
                            // for this group there are available values

                            // take all measurement values in the group
                            foreach (var nonEquidistantSignal in _nonEquidistantSignals)
                            {
                                // Each signal returns its own count, up to maxAvailableValues, so
                                // lengths may differ between signals.
                                _streamingManager.GetMeasurementValues(this, nonEquidistantSignal, maxAvailableValues, out source);

                                if ((source != null) && (source.Length > 0))
                                {
                                    if (_logger.IsInfoEnabled)
                                    {
                                        _logger.InfoFormat(_logContextMeasurementRunDevice, "availableValues {0} ({1})", source.Length, nonEquidistantSignal.GetUniqueID());
                                    }

                                    double[] measureValues = null;
                                    MeasurementValueState[] stateValues = null;

                                    // Only signals whose decorated signal implements
                                    // IGenericSignal receive the values.
                                    IGenericSignal genericSignal = nonEquidistantSignal.DecoratedSignal as IGenericSignal;
                                    if (genericSignal != null)
                                    {
                                        // At this point the measure and state arrays are still
                                        // null; only source and its length are passed.
                                        genericSignal.SetGenericMeasurementValues(measureValues, source, stateValues, source.Length);

                                        // Handling for CanRaw signals: Set a second set of values onto that CanRaw signal
                                        CanRawSignal canRawSignal = genericSignal as CanRawSignal;
                                        // CanRaw signals also receive a second set: time values
                                        // taken from the source and all states marked Valid.
                                        if (canRawSignal != null)
                                        {
                                            measureValues = new double[source.Length];
                                            stateValues = new MeasurementValueState[source.Length];
                                            for (int newIdx = 0; newIdx < source.Length; newIdx++)
                                            {
                                                // Integer division picks the first value of each
                                                // block of ten; for index 23, 23/10*10 = 20, so
                                                // indexes 20–29 all use source[20].
                                                measureValues[newIdx] = source[newIdx / 10 * 10];
                                                stateValues[newIdx] = MeasurementValueState.Valid;
                                            }
                                            nonEquidistantSignal.DecoratedSignal.SetMeasurementValues(measureValues, source, stateValues);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    _logger.Trace(_logContextMeasurementRunDevice, "ReadDaqValues function exited.");
                }
                catch (Exception ex)
                {
                    // Every exception from reading is logged with this device's log context, then
                    // rethrown.
                    _logger.Error(_logContextMeasurementRunDevice, ex, "Exception occurred during ReadDaqValues()");
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Resets the running flag in every case, even when stopping fails.
        /// </summary>
        protected internal override void StopDaq()
        {
            lock (SyncLock)
            {
                try
                {
                    if (_streamingManager != null)
                    {
                        // Stop, wait until the connection is back in its initialized state, then
                        // disconnect, in this order.
                        _streamingManager.StopStreaming(this);
                        _streamingManager.WaitUntilStreamingIsInitialized(this);
                        _streamingManager.Disconnect(this);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(_logContextMeasurementRunDevice, e, e.Message);
                    // Any failure is logged and wrapped in CommunicationFailedException naming the
                    // device.
                    throw new CommunicationFailedException("Stopping data acquisition for device " + GetUniqueID() + " failed.", e);
                }
                finally
                {
                    IsDaqSessionRunning = false;
                }
            }
        }

        /// <summary>
        /// Callers hold SyncLock; it connects, then blocks until the manager reports the connection
        /// initialized.
        /// </summary>
        private void ConnectToStreaming()
        {
            _logger.Info(_logContextMeasurementRunDevice, "Connecting streaming device...");

            _streamingManager.Connect(this);
            _streamingManager.WaitUntilStreamingIsInitialized(this);

            _logger.Info(_logContextMeasurementRunDevice, "Connected streaming device.");
        }

        #endregion
    }
}

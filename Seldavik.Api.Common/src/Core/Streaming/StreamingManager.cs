using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using static Seldavik.Api.Common.Core.Streaming.SELDAVIKStreamingDll;

namespace Seldavik.Api.Common.Core.Streaming
{
    /// <summary>
    /// Class for internal use.
    /// Drives the native streaming client for one or more streaming devices: connects them over
    /// their streaming port, subscribes their signals (grouped by sample rate, keyed by the
    /// device's and the signal's StreamingUniqueID), starts and stops the stream and reads values,
    /// timestamps and arrays. The signal path of a signal is its unique ID.
    /// </summary>
    internal class StreamingManager : IDisposable
    {
        #region Private Consts

        private const int DEFAULT_TIMEOUT_SECONDS = 10;
        private const int POLL_INTERVAL_MS = 10;
        private const uint MIN_BUFFER_TIMEOUT_MS = 2000;
        private const int MAX_ARRAY_VALUES = 65536;
        private const string STREAMING_SERVICE_TYPE = "daqStream";

        #endregion

        #region Private Fields

        private static readonly Logging.Logger.ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        private readonly object _syncLock = new object();
        private readonly int _timeoutInMs;
        private bool _isDisposed;

        private readonly HashSet<int> _devicesRequestingStart = new HashSet<int>();
        /// <summary>
        /// Per connected device (by its StreamingUniqueID): the subscribed measurement signals by
        /// sample rate (0 for non-equidistant signals), and the number of values a read of a group
        /// may return.
        /// </summary>
        private readonly Dictionary<int, Dictionary<decimal, List<StreamingSignal>>> _sampleRateGroups = new Dictionary<int, Dictionary<decimal, List<StreamingSignal>>>();
        private readonly Dictionary<int, Dictionary<decimal, int>> _sampleRateGroupBufferSizes = new Dictionary<int, Dictionary<decimal, int>>();
        /// <summary>
        /// Per device: the native signal id of each subscribed array (spectrum) signal reference.
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, int>> _arraySignalIds = new Dictionary<int, Dictionary<string, int>>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the native client.
        /// </summary>
        /// <param name="timeoutInSeconds">How long connecting and the waits for a streaming state may take; 0 takes the default (10 s).</param>
        /// <param name="logContextName">Leading part of the log category of the measurement run.</param>
        /// <param name="useNtpTimestamps">True: timestamps are NTP seconds (since 1900), else seconds since the connection.</param>
        internal StreamingManager(int timeoutInSeconds, string logContextName, bool useNtpTimestamps)
        {
            _timeoutInMs = (timeoutInSeconds > 0 ? timeoutInSeconds : DEFAULT_TIMEOUT_SECONDS) * 1000;
            LogContextMeasurementRunMgr = logContextName;

            CheckResult(SELDAVIK_Stream_Init(), null, "Initializing the streaming client");
            if (useNtpTimestamps)
            {
                CheckResult(SELDAVIK_Stream_EnableNtpTimestampUsage(), null, "Enabling NTP timestamps");
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Minimum time in ms the values of a sample rate group are buffered.
        /// </summary>
        internal uint MinBufferTimeout
        {
            get { return MIN_BUFFER_TIMEOUT_MS; }
        }

        internal string LogContextMeasurementRunMgr { get; private set; }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Connects the device's data stream (IP address and streaming port of its connection info).
        /// </summary>
        /// <exception cref="ConnectionFailedException"></exception>
        internal void Connect(StreamingDevice device)
        {
            lock (_syncLock)
            {
                var connectionInfo = device.ConnectionInfo as StreamingConnectionInfo;
                if (connectionInfo == null)
                {
                    throw new ConnectionFailedException($"Device {device.Name} has no streaming connection info.");
                }

                var services = new[] { new stSELDAVIK_Stream_Service { Type = STREAMING_SERVICE_TYPE, Port = (ushort)connectionInfo.StreamingPort } };
                var result = SELDAVIK_Stream_ConnectDevice(device.StreamingUniqueID, connectionInfo.IpAddress, services, (UIntPtr)services.Length, (uint)_timeoutInMs);
                if (result != eStreamError.SELDAVIK_STREAM_SUCCESS)
                {
                    throw new ConnectionFailedException($"Streaming connection to {connectionInfo.IpAddress}:{connectionInfo.StreamingPort} failed ({result}).");
                }

                _sampleRateGroups[device.StreamingUniqueID] = new Dictionary<decimal, List<StreamingSignal>>();
                _sampleRateGroupBufferSizes[device.StreamingUniqueID] = new Dictionary<decimal, int>();
                _arraySignalIds[device.StreamingUniqueID] = new Dictionary<string, int>();
                _logger.Info($"Streaming connected to {connectionInfo.IpAddress}:{connectionInfo.StreamingPort} ({device.StreamingUniqueID}).");
            }
        }

        internal void Disconnect(StreamingDevice device)
        {
            lock (_syncLock)
            {
                var result = SELDAVIK_Stream_DisconnectDevice(device.StreamingUniqueID);
                RemoveDevice(device.StreamingUniqueID);
                CheckResult(result, device, "Disconnecting the stream");
            }
        }

        /// <summary>
        /// Waits until the device's stream is connected and not running.
        /// </summary>
        /// <exception cref="StreamingInitializationFailedException"></exception>
        internal void WaitUntilStreamingIsInitialized(StreamingDevice device)
        {
            if (!WaitForState(device, state => state == eStreamState.SELDAVIK_STREAM_INITIALIZED || state == eStreamState.SELDAVIK_STREAM_PREPARED))
            {
                throw new StreamingInitializationFailedException($"Streaming of device {device.Name} was not initialized within {_timeoutInMs} ms.");
            }
        }

        /// <summary>
        /// Waits until the device streams.
        /// </summary>
        /// <exception cref="StreamingTimeoutException"></exception>
        internal void WaitUntilStreamingIsRunning(StreamingDevice device)
        {
            if (!WaitForState(device, state => state == eStreamState.SELDAVIK_STREAM_RUNNING || state == eStreamState.SELDAVIK_STREAM_PROVIDING))
            {
                throw new StreamingTimeoutException($"Streaming of device {device.Name} did not start within {_timeoutInMs} ms.");
            }
        }

        /// <summary>
        /// Requests the start for the device. The native client starts all its devices together,
        /// so the stream starts once every device connected through this manager has requested it.
        /// </summary>
        internal void StartStreaming(StreamingDevice device, int timeout)
        {
            lock (_syncLock)
            {
                _devicesRequestingStart.Add(device.StreamingUniqueID);
                if (_sampleRateGroups.Keys.All(_devicesRequestingStart.Contains))
                {
                    _devicesRequestingStart.Clear();
                    CheckResult(SELDAVIK_Stream_Start((uint)timeout), device, "Starting the stream");
                }
            }
        }

        /// <summary>
        /// Stops the stream if the device streams. The native client stops all its devices together.
        /// </summary>
        internal void StopStreaming(StreamingDevice device)
        {
            lock (_syncLock)
            {
                _devicesRequestingStart.Remove(device.StreamingUniqueID);
                var state = SELDAVIK_Stream_GetDeviceState(device.StreamingUniqueID);
                if (state == eStreamState.SELDAVIK_STREAM_RUNNING || state == eStreamState.SELDAVIK_STREAM_PROVIDING)
                {
                    CheckResult(SELDAVIK_Stream_Stop(), device, "Stopping the stream");
                }
            }
        }

        /// <summary>
        /// Subscribes array (spectrum) signals for ReadFlatArray and ReadMultiDimensionalArray.
        /// </summary>
        internal void SubscribeSpectrumSignalReferences(StreamingDevice device, List<string> signalReferences)
        {
            lock (_syncLock)
            {
                var arraySignalIds = GetDeviceEntry(_arraySignalIds, device);
                foreach (var signalReference in signalReferences)
                {
                    var signalId = StreamingIDGenerator.NewID();
                    CheckResult(SELDAVIK_Stream_InitDeviceSignal(device.StreamingUniqueID, signalId, signalReference), device, "Subscribing " + signalReference);
                    arraySignalIds[signalReference] = signalId;
                }
            }
        }

        /// <summary>
        /// The paths of all signals the device streams.
        /// </summary>
        internal List<string> GetSignalPathList(StreamingDevice device)
        {
            return ReadSignalList(device).Select(signalInfo => signalInfo.Path).ToList();
        }

        /// <summary>
        /// Sets sample rate, synchronous mode and channel unit of the device's signals from the
        /// stream's signal list (matched by the signal's unique ID, its signal path).
        /// </summary>
        internal void FillSignalInformation(StreamingDevice device)
        {
            var signalInfos = ReadSignalList(device);
            foreach (var signal in device.GetAllSignals())
            {
                var path = signal.GetUniqueID();
                foreach (var signalInfo in signalInfos.Where(info => info.Path == path))
                {
                    signal.SampleRate = (decimal)signalInfo.SampleRate;
                    signal.SynchronousMode = signalInfo.SampleRate > 0 ? SynchronousMode.Equidistant : SynchronousMode.NonEquidistant;
                    if (device.FindChannel(signal) is IUnit channel)
                    {
                        channel.Unit = signalInfo.Unit;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a signal in the sample rate group of its rate (0 for non-equidistant signals).
        /// A time signal only opens its group: its values are the timestamps of the group's first
        /// signal.
        /// </summary>
        /// <exception cref="UnknownSignalException">The device does not stream the signal.</exception>
        internal void RegisterSampleRateGroupSignal(StreamingDevice device, StreamingSignal signal, bool isTimeSignal)
        {
            lock (_syncLock)
            {
                var groups = GetDeviceEntry(_sampleRateGroups, device);
                var sampleRate = isTimeSignal || signal.HasSampleRate ? signal.SampleRate : 0;
                if (!groups.ContainsKey(sampleRate))
                {
                    groups[sampleRate] = new List<StreamingSignal>();
                }
                if (isTimeSignal)
                {
                    return;
                }

                var result = SELDAVIK_Stream_InitDeviceSignal(device.StreamingUniqueID, signal.StreamingUniqueID, signal.GetUniqueID());
                if (result == eStreamError.SELDAVIK_STREAM_SIG_NOT_AVAIL)
                {
                    throw new UnknownSignalException($"Device {device.Name} does not stream signal {signal.GetUniqueID()}.");
                }
                CheckResult(result, device, "Subscribing " + signal.GetUniqueID());
                groups[sampleRate].Add(signal);
            }
        }

        /// <summary>
        /// Limits a read of the group to the values of bufferTimeout ms (at least one).
        /// </summary>
        internal void RegisterSampleRateGroupBufferSize(StreamingDevice device, decimal sampleRate, uint bufferTimeout)
        {
            lock (_syncLock)
            {
                GetDeviceEntry(_sampleRateGroupBufferSizes, device)[sampleRate] = Math.Max(1, (int)(sampleRate * bufferTimeout / 1000));
            }
        }

        /// <summary>
        /// The number of values every signal of the group can deliver.
        /// </summary>
        internal int GetDeviceGroupMinAvailableValues(StreamingDevice device, decimal sampleRate)
        {
            return GetAvailableValues(device, sampleRate, values => values.Min());
        }

        /// <summary>
        /// The number of values the fullest signal of the group can deliver.
        /// </summary>
        internal int GetDeviceGroupMaxAvailableValues(StreamingDevice device, decimal sampleRate)
        {
            return GetAvailableValues(device, sampleRate, values => values.Max());
        }

        /// <summary>
        /// Reads up to numberOfValues values of a measurement signal, or the timestamps of a time
        /// signal's group; values holds as many as were read.
        /// </summary>
        internal void GetMeasurementValues(StreamingDevice device, StreamingSignal signal, int numberOfValues, out double[] values)
        {
            lock (_syncLock)
            {
                values = new double[numberOfValues];
                uint numberOfValuesRead = 0;
                eStreamError result;
                if (signal is StreamingTimeSignal)
                {
                    var groupSignal = GetGroup(device, signal.SampleRate).FirstOrDefault();
                    if (groupSignal == null)
                    {
                        values = new double[0];
                        return;
                    }
                    result = SELDAVIK_Stream_ReadDeviceSignalTimestamps(device.StreamingUniqueID, groupSignal.StreamingUniqueID, values, (uint)numberOfValues, ref numberOfValuesRead);
                }
                else
                {
                    result = SELDAVIK_Stream_ReadDeviceSignalValues(device.StreamingUniqueID, signal.StreamingUniqueID, values, (uint)numberOfValues, ref numberOfValuesRead);
                }
                CheckResult(result, device, "Reading " + signal.GetUniqueID());
                Array.Resize(ref values, (int)numberOfValuesRead);
            }
        }

        internal void ReadFlatArray(StreamingDevice device, string signalReference, out double[] values, out uint numElementsRead, out double timestamp, out double firstXValue)
        {
            ReadMultiDimensionalArray(device, signalReference, out values, out numElementsRead, out _, out timestamp, out firstXValue);
        }

        /// <summary>
        /// Reads the current values of a subscribed array signal, flattened over its dimensions.
        /// </summary>
        /// <exception cref="UnknownSignalException">The signal reference was not subscribed.</exception>
        internal void ReadMultiDimensionalArray(StreamingDevice device, string signalReference, out double[] values, out uint numElementsRead, out uint dimensions, out double timestamp, out double firstXValue)
        {
            lock (_syncLock)
            {
                if (!GetDeviceEntry(_arraySignalIds, device).TryGetValue(signalReference, out var signalId))
                {
                    throw new UnknownSignalException($"Signal reference {signalReference} is not subscribed.");
                }

                values = new double[MAX_ARRAY_VALUES];
                numElementsRead = 0;
                dimensions = 0;
                timestamp = 0;
                firstXValue = 0;
                CheckResult(SELDAVIK_Stream_ReadDeviceArrayValues(device.StreamingUniqueID, signalId, values, (uint)values.Length, ref numElementsRead, ref dimensions, ref timestamp, ref firstXValue),
                    device, "Reading array " + signalReference);
                Array.Resize(ref values, (int)numElementsRead);
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disconnects the devices still connected and releases the native client.
        /// </summary>
        public void Dispose()
        {
            lock (_syncLock)
            {
                if (_isDisposed)
                {
                    return;
                }

                foreach (var deviceId in _sampleRateGroups.Keys.ToList())
                {
                    SELDAVIK_Stream_DisconnectDevice(deviceId);
                    RemoveDevice(deviceId);
                }
                SELDAVIK_Stream_Exit();
                _isDisposed = true;
            }
        }

        #endregion

        #region Private Methods

        private List<stSELDAVIK_Stream_SignalInfo> ReadSignalList(StreamingDevice device)
        {
            lock (_syncLock)
            {
                var max = UIntPtr.Zero;
                var available = UIntPtr.Zero;
                CheckResult(SELDAVIK_Stream_ReadDeviceSignalList(device.StreamingUniqueID, null, ref max, ref available), device, "Reading the signal list");

                var signalInfos = new stSELDAVIK_Stream_SignalInfo[(int)available];
                max = available;
                CheckResult(SELDAVIK_Stream_ReadDeviceSignalList(device.StreamingUniqueID, signalInfos, ref max, ref available), device, "Reading the signal list");
                return signalInfos.Take((int)max).ToList();
            }
        }

        private int GetAvailableValues(StreamingDevice device, decimal sampleRate, Func<IEnumerable<int>, int> aggregate)
        {
            lock (_syncLock)
            {
                var group = GetGroup(device, sampleRate);
                if (group.Count == 0)
                {
                    return 0;
                }

                var availableValues = aggregate(group.Select(signal => (int)SELDAVIK_Stream_GetDeviceSignalMinMeasurements(device.StreamingUniqueID, signal.StreamingUniqueID)));
                if (GetDeviceEntry(_sampleRateGroupBufferSizes, device).TryGetValue(sampleRate, out var bufferSize))
                {
                    availableValues = Math.Min(availableValues, bufferSize);
                }
                return availableValues;
            }
        }

        private List<StreamingSignal> GetGroup(StreamingDevice device, decimal sampleRate)
        {
            return GetDeviceEntry(_sampleRateGroups, device).TryGetValue(sampleRate, out var group) ? group : new List<StreamingSignal>();
        }

        /// <exception cref="DeviceNotConnectedException">The device's stream is not connected through this manager.</exception>
        private T GetDeviceEntry<T>(Dictionary<int, T> entries, StreamingDevice device)
        {
            if (!entries.TryGetValue(device.StreamingUniqueID, out var entry))
            {
                throw new DeviceNotConnectedException($"Streaming of device {device.Name} is not connected.");
            }
            return entry;
        }

        private void RemoveDevice(int deviceId)
        {
            _devicesRequestingStart.Remove(deviceId);
            _sampleRateGroups.Remove(deviceId);
            _sampleRateGroupBufferSizes.Remove(deviceId);
            _arraySignalIds.Remove(deviceId);
        }

        /// <summary>
        /// Polls the device's state until it fulfils the condition (true) or the timeout passes
        /// (false); an error state throws at once.
        /// </summary>
        private bool WaitForState(StreamingDevice device, Func<eStreamState, bool> condition)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(_timeoutInMs);
            while (true)
            {
                var state = SELDAVIK_Stream_GetDeviceState(device.StreamingUniqueID);
                if (condition(state))
                {
                    return true;
                }
                if (state < eStreamState.SELDAVIK_STREAM_INITIALIZED)
                {
                    CheckResult((eStreamError)state, device, "Reading the streaming state");
                }
                if (DateTime.UtcNow > deadline)
                {
                    return false;
                }
                Thread.Sleep(POLL_INTERVAL_MS);
            }
        }

        /// <exception cref="CommunicationFailedException">The native call failed; the message holds the client's error info.</exception>
        private static void CheckResult(eStreamError result, StreamingDevice device, string action)
        {
            if (result == eStreamError.SELDAVIK_STREAM_SUCCESS)
            {
                return;
            }

            var message = $"{action} failed ({result})";
            var errorInfo = new stSELDAVIK_Stream_Info();
            if (device != null && SELDAVIK_Stream_ReadDeviceErrorInfo(device.StreamingUniqueID, ref errorInfo) == eStreamError.SELDAVIK_STREAM_SUCCESS
                && !string.IsNullOrEmpty(errorInfo.Message))
            {
                message += ": " + errorInfo.Message;
            }
            _logger.Error(message);
            throw new CommunicationFailedException(message);
        }

        #endregion
    }
}

using SELDAVIK.DeviceComponents;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Xml;
using static SELDAVIK.QuantumX.SELDAVIKStreamingDll;

namespace SELDAVIK.QuantumX
{
    /// <summary>
    /// Simple data acquisition on QuantumX modules. Signals are subscribed by reference (or by
    /// zero-based connector, channel and signal numbers), StartDAQ connects the streaming client to
    /// their modules and starts it, every GetDataBlock fills the SignalDescription of each signal with
    /// the values received since the last block, and StopDAQ ends the acquisition and clears the
    /// subscriptions. Single points and single shots are read through the framework, without streaming.
    /// Problems of the last StartDAQ, GetDataBlock or StopDAQ are kept for ReadLastProblems.
    /// </summary>
    public static class QXSimpleDAQ
    {
        #region Nested types

        /// <summary>
        /// One subscribed signal: its module, reference and the description its data blocks go to.
        /// The user signal ID is also the signal id of the streaming client.
        /// </summary>
        private class Subscription
        {
            public ulong UUID;
            public string SignalReference;
            public SignalDescription Description;
        }

        #endregion

        #region Members

        private const string STREAMING_SERVICE_TYPE = "daqStream";

        /// <summary>
        /// Milliseconds a data block waits for the value count of a signal subscribed with one.
        /// </summary>
        private const int DATA_BLOCK_TIMEOUT = 10000;

        /// <summary>
        /// A measured value at or beyond this magnitude is an overflow.
        /// </summary>
        private const double OVERFLOW_LIMIT = 1.999999973982208E+15;

        private const int NET_SETTINGS_BUFFER_SIZE = 100000;
        private const int TOPOLOGY_BUFFER_SIZE = 100000;

        private static readonly object mLock = new object();
        private static List<Subscription> mSubscriptions = new List<Subscription>();

        /// <summary>
        /// Modules of the running DAQ; the index is the device id of the streaming client.
        /// </summary>
        private static List<ulong> mDevices = new List<ulong>();
        private static List<DAQProblem> mLastProblems = new List<DAQProblem>();
        private static bool mIsRunning;

        #endregion

        #region Subscribing

        /// <summary>
        /// Subscribes a signal of a connector (numbers zero-based).
        /// </summary>
        public static void SubscribeSignal(ulong UUID, int Connector, int Channel, int Signal, eConnectorTypes ConnectorType, int UserSignalID, int BufferSize)
        {
            SubscribeSignal(UUID, QXFramework.ComposeSignalReference(ConnectorType, Connector, Channel, Signal), UserSignalID, BufferSize);
        }

        /// <summary>
        /// Subscribes a signal of an additional connector (numbers zero-based).
        /// </summary>
        public static void SubscribeSignal(ulong UUID, int Connector, int Channel, int Signal, eAdditionalConnectorTypes ConnectorType, int UserSignalID, int BufferSize)
        {
            SubscribeSignal(UUID, QXFramework.ComposeSignalReference(ConnectorType, Connector, Channel, Signal), UserSignalID, BufferSize);
        }

        /// <summary>
        /// Subscribes a signal of a peak value function (numbers zero-based).
        /// </summary>
        public static void SubscribePeakSignal(ulong UUID, int Peak, int Signal, int UserSignalID, int BufferSize)
        {
            SubscribeSignal(UUID, QXFramework.ComposeSignalReference(QXFramework.eSignalRef.Peak, Peak, Signal), UserSignalID, BufferSize);
        }

        /// <summary>
        /// Subscribes a signal of a math function (numbers zero-based).
        /// </summary>
        public static void SubscribeMathSignal(ulong UUID, int Math, int Signal, int UserSignalID, int BufferSize)
        {
            SubscribeSignal(UUID, QXFramework.ComposeSignalReference(QXFramework.eSignalRef.Math, Math, Signal), UserSignalID, BufferSize);
        }

        /// <summary>
        /// Subscribes a signal of a limit switch, the module's alarm function (numbers zero-based).
        /// </summary>
        public static void SubscribeLimitSwitchSignal(ulong UUID, int LimitSwitch, int Signal, int UserSignalID, int BufferSize)
        {
            SubscribeSignal(UUID, QXFramework.ComposeSignalReference(QXFramework.eSignalRef.Alarm, LimitSwitch, Signal), UserSignalID, BufferSize);
        }

        /// <summary>
        /// Subscribes the signal of a digital I/O pin (zero-based).
        /// </summary>
        public static void SubscribeDigitalIOSignal(ulong UUID, int Pin, int UserSignalID, int BufferSize)
        {
            SubscribeSignal(UUID, QXFramework.ComposeSignalReference(eAdditionalConnectorTypes.DigitalIO, Pin, 0), UserSignalID, BufferSize);
        }

        /// <summary>
        /// Subscribes a signal by its reference, e.g. "AnalogIn_Connector1.Signal1". Each data block
        /// holds the values received since the last one, at most BufferSize.
        /// </summary>
        public static void SubscribeSignal(ulong UUID, string SignalReference, int UserSignalID, int BufferSize)
        {
            AddSubscription(UUID, SignalReference, new SignalDescription(SignalReference, UserSignalID, BufferSize));
        }

        /// <summary>
        /// Subscribes a signal by its reference. Each data block waits for and holds exactly
        /// ValueCount values.
        /// </summary>
        public static void SubscribeSignal(ulong UUID, string SignalReference, int UserSignalID, uint ValueCount)
        {
            var description = new SignalDescription(SignalReference, UserSignalID, (int)ValueCount);
            description.MinValueCount = ValueCount;
            AddSubscription(UUID, SignalReference, description);
        }

        private static void AddSubscription(ulong UUID, string SignalReference, SignalDescription description)
        {
            lock (mLock)
            {
                if (string.IsNullOrEmpty(SignalReference))
                    throw new SubscribeSignalFailedException("There is no signal reference for this signal");
                if (mIsRunning)
                    throw new SubscribeSignalFailedException("Signals cannot be subscribed while the DAQ is running");
                if (mSubscriptions.Exists((s) => s.Description.UserSignalNumber == description.UserSignalNumber))
                    throw new SubscribeSignalFailedException(string.Format("The user signal ID {0} is already subscribed", description.UserSignalNumber));

                // The streaming client delivers every value as double.
                description.MeasuringValueType = SignalDescription.eMeasValType.DOUBLE;
                mSubscriptions.Add(new Subscription { UUID = UUID, SignalReference = SignalReference, Description = description });
            }
        }

        #endregion

        #region DAQ

        /// <summary>
        /// Problems of the last StartDAQ, GetDataBlock or StopDAQ.
        /// </summary>
        public static List<DAQProblem> ReadLastProblems()
        {
            lock (mLock)
            {
                return new List<DAQProblem>(mLastProblems);
            }
        }

        /// <summary>
        /// Connects the streaming client to the modules of the subscribed signals, subscribes the
        /// signals there and starts the acquisition. On any problem nothing keeps running, the
        /// subscriptions are cleared and StartDAQFailedException carries the problems.
        /// </summary>
        public static void StartDAQ()
        {
            lock (mLock)
            {
                mLastProblems.Clear();
                if (mIsRunning)
                    throw new StartDAQFailedException("The DAQ is already running");
                if (mSubscriptions.Count == 0)
                    throw new StartDAQFailedException("No signal is subscribed");

                SELDAVIK_Stream_Init();
                mDevices.Clear();
                foreach (var subscription in mSubscriptions)
                {
                    if (!mDevices.Contains(subscription.UUID))
                        mDevices.Add(subscription.UUID);
                }

                var connected = new List<ulong>();
                for (int devId = 0; devId < mDevices.Count; devId++)
                {
                    if (ConnectDevice(devId, mDevices[devId]))
                        connected.Add(mDevices[devId]);
                }

                foreach (var subscription in mSubscriptions)
                {
                    if (connected.Contains(subscription.UUID))
                    {
                        int devId = mDevices.IndexOf(subscription.UUID);
                        CheckStream(SELDAVIK_Stream_InitDeviceSignal(devId, subscription.Description.UserSignalNumber, subscription.SignalReference),
                                    subscription.UUID, devId, eDAQErrors.StartDAQFailed, "Subscribing " + subscription.SignalReference);
                    }
                }

                if (mLastProblems.Count == 0)
                    CheckStream(SELDAVIK_Stream_Start(), mDevices[0], -1, eDAQErrors.StartDAQFailed, "Starting the DAQ");

                if (mLastProblems.Count > 0)
                {
                    EndStreaming();
                    mSubscriptions.Clear();
                    throw new StartDAQFailedException("StartDAQ failed: " + mLastProblems[0].Message, new List<DAQProblem>(mLastProblems));
                }

                mIsRunning = true;
            }
        }

        /// <summary>
        /// Reads the next data block of every subscribed signal into its SignalDescription.
        /// </summary>
        public static void GetDataBlock()
        {
            lock (mLock)
            {
                mLastProblems.Clear();
                if (!mIsRunning)
                    throw new GetDataBlockFailedException("The DAQ is not running");

                foreach (var subscription in mSubscriptions)
                    ReadDataBlock(subscription);

                if (mLastProblems.Count > 0)
                    throw new GetDataBlockFailedException("GetDataBlock failed: " + mLastProblems[0].Message, new List<DAQProblem>(mLastProblems));
            }
        }

        /// <summary>
        /// The description of a subscribed signal, holding its last data block; null when the ID is
        /// not subscribed.
        /// </summary>
        public static SignalDescription GetSignalDescription(int UserSignalID)
        {
            lock (mLock)
            {
                var subscription = mSubscriptions.Find((s) => s.Description.UserSignalNumber == UserSignalID);
                return subscription == null ? null : subscription.Description;
            }
        }

        /// <summary>
        /// The last data block of a subscribed signal with the state of each value.
        /// </summary>
        /// <returns>The number of values (0 when the ID is not subscribed).</returns>
        public static int GetSignalData(int UserSignalID, out MeasurementValues measurementValues)
        {
            var description = GetSignalDescription(UserSignalID);
            uint count = description == null ? 0 : description.NumValidMeasurements;
            measurementValues = new MeasurementValues(count);
            if (count > 0)
            {
                Array.Copy(description.DoubleValues, measurementValues.Values, count);
                Array.Copy(description.TimeStamps, measurementValues.TimeStamps, count);
                measurementValues.States = GetValueStates(measurementValues.Values);
            }

            return (int)count;
        }

        /// <summary>
        /// Stops the acquisition, disconnects the streaming client and clears the subscriptions.
        /// </summary>
        public static void StopDAQ()
        {
            lock (mLock)
            {
                mLastProblems.Clear();
                if (mIsRunning)
                {
                    var result = SELDAVIK_Stream_Stop();
                    CheckStream(result, mDevices[0], -1, ToDAQError(result), "Stopping the DAQ");
                }

                EndStreaming();
                mSubscriptions.Clear();
                if (mLastProblems.Count > 0)
                    throw new StopDAQFailedException("StopDAQ failed: " + mLastProblems[0].Message, new List<DAQProblem>(mLastProblems));
            }
        }

        #endregion

        #region Single values

        /// <summary>
        /// Reads the current value of a signal of a connector (numbers zero-based).
        /// </summary>
        public static void GetSinglePoint(ulong UUID, int Connector, int Channel, int Signal, eConnectorTypes ConnectorType, out float MeasurementValue)
        {
            double value;
            GetSinglePoint(UUID, QXFramework.ComposeSignalReference(ConnectorType, Connector, Channel, Signal), out value);
            MeasurementValue = (float)value;
        }

        /// <summary>
        /// Reads the current value of an analog input signal (numbers zero-based) on the given scale.
        /// </summary>
        public static void GetSinglePoint(ulong UUID, int Connector, int Signal, eScaleType ScaleType, out double MeasurementValue)
        {
            MeasurementValue = 0;
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XDAQ_GetAnalogMeasVal(UUID, (uint)(Connector + 1), (uint)(Signal + 1), ScaleType, ref MeasurementValue);
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                throw new GetSinglePointFailedException(QXSystem.ReadLastErrorTxt(UUID));
        }

        /// <summary>
        /// Reads the current value of a signal given by its reference.
        /// </summary>
        public static void GetSinglePoint(ulong UUID, string SignalReference, out double MeasurementValue)
        {
            MeasurementValue = 0;
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XDAQ_GetMeasVal(UUID, SignalReference, ref MeasurementValue);
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                throw new GetSinglePointFailedException(QXSystem.ReadLastErrorTxt(UUID));
        }

        /// <summary>
        /// Reads the current values of all (or all enabled) signals of a module, in the order of its signal list.
        /// </summary>
        public static void GetSingleShot(ulong UUID, bool enabledOnly, out double[] measurementValues, out eDAQValueState[] status)
        {
            var values = new double[QXFramework.MAX_SIGNALS];
            var count = UIntPtr.Zero;
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XDAQ_GetAllMeasVals(UUID, enabledOnly ? 1u : 0u, ref count, values, (UIntPtr)values.Length);
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                throw new GetSingleShotFailedException(QXSystem.ReadLastErrorTxt(UUID));

            measurementValues = new double[(int)count.ToUInt32()];
            Array.Copy(values, measurementValues, measurementValues.Length);
            status = GetValueStates(measurementValues);
        }

        /// <summary>
        /// A single shot of every module of the system (the framework's topology), one after the other.
        /// </summary>
        public static void GetSystemShot(bool enabledOnly, out double[] measurementValues, out eDAQValueState[] status)
        {
            var data = new byte[TOPOLOGY_BUFFER_SIZE];
            var dataLen = UIntPtr.Zero;
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XSTAT_GetTopologyString(data, ref dataLen, (UIntPtr)data.Length);
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                throw new GetSingleShotFailedException(QXSystem.ReadLastErrorTxt());

            var topology = new XmlDocument();
            topology.LoadXml(Encoding.UTF8.GetString(data, 0, (int)dataLen.ToUInt32()));
            var values = new List<double>();
            var states = new List<eDAQValueState>();
            foreach (XmlNode uuid in topology.SelectNodes("//Module/UUID"))
            {
                double[] moduleValues;
                eDAQValueState[] moduleStates;
                GetSingleShot(ulong.Parse(uuid.InnerText.Trim(), NumberStyles.HexNumber, IFP.Point), enabledOnly, out moduleValues, out moduleStates);
                values.AddRange(moduleValues);
                states.AddRange(moduleStates);
            }

            measurementValues = values.ToArray();
            status = states.ToArray();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Connects the streaming client to a module at the address and services of its network settings.
        /// </summary>
        private static bool ConnectDevice(int devId, ulong UUID)
        {
            var data = new byte[NET_SETTINGS_BUFFER_SIZE];
            var dataLen = UIntPtr.Zero;
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XCOM_ReadNetSettings(UUID, data, ref dataLen, (UIntPtr)data.Length);
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
            {
                mLastProblems.Add(new DAQProblem(UUID, QXSystem.ReadLastErrorTxt(UUID), eDAQErrors.StartDAQFailed));
                return false;
            }

            var settings = new XmlDocument();
            settings.LoadXml(Encoding.UTF8.GetString(data, 0, (int)dataLen.ToUInt32()));
            var services = new List<stSELDAVIK_Stream_Service>();
            foreach (XmlElement service in settings.SelectNodes("//Service"))
            {
                services.Add(new stSELDAVIK_Stream_Service { Type = service.GetAttribute("type"), Port = ushort.Parse(service.GetAttribute("port"), IFP.Point) });
            }

            var ipAddress = settings.SelectSingleNode("//IpAdr");
            var result = SELDAVIK_Stream_ConnectDevice(devId, ipAddress == null ? string.Empty : ipAddress.InnerText.Trim(), services.ToArray(), (UIntPtr)services.Count);
            return CheckStream(result, UUID, devId, eDAQErrors.StartDAQFailed, "Connecting the " + STREAMING_SERVICE_TYPE + " stream");
        }

        /// <summary>
        /// Reads the next block of one signal. A signal with a value count waits for exactly that many values.
        /// </summary>
        private static void ReadDataBlock(Subscription subscription)
        {
            var description = subscription.Description;
            int devId = mDevices.IndexOf(subscription.UUID);
            int sigId = description.UserSignalNumber;
            uint count = (uint)description.DoubleValues.Length;
            description.NumValidMeasurements = 0;

            if (description.MinValueCount > 0)
            {
                var sw = Stopwatch.StartNew();
                while (SELDAVIK_Stream_GetDeviceSignalMinMeasurements(devId, sigId) < description.MinValueCount)
                {
                    if (sw.ElapsedMilliseconds > DATA_BLOCK_TIMEOUT)
                    {
                        mLastProblems.Add(new DAQProblem(subscription.UUID, string.Format("Reading {0}: {1} values not received within {2} ms", subscription.SignalReference, description.MinValueCount, DATA_BLOCK_TIMEOUT), eDAQErrors.ReqTimeOut));
                        return;
                    }
                    Thread.Sleep(10);
                }
                count = description.MinValueCount;
            }

            uint numValues = 0;
            uint numTimestamps = 0;
            var result = SELDAVIK_Stream_ReadDeviceSignalValues(devId, sigId, description.DoubleValues, count, ref numValues);
            if (!CheckStream(result, subscription.UUID, devId, ToDAQError(result), "Reading " + subscription.SignalReference))
                return;
            result = SELDAVIK_Stream_ReadDeviceSignalTimestamps(devId, sigId, description.TimeStamps, numValues, ref numTimestamps);
            if (!CheckStream(result, subscription.UUID, devId, ToDAQError(result), "Reading the timestamps of " + subscription.SignalReference))
                return;

            description.NumValidMeasurements = numValues;
        }

        /// <summary>
        /// Disconnects the streaming client from every module and ends it.
        /// </summary>
        private static void EndStreaming()
        {
            for (int devId = 0; devId < mDevices.Count; devId++)
                SELDAVIK_Stream_DisconnectDevice(devId);
            SELDAVIK_Stream_Exit();
            mDevices.Clear();
            mIsRunning = false;
        }

        /// <summary>
        /// Adds a problem for a failed streaming call, worded by the client's error info of the device.
        /// </summary>
        /// <returns>true when the call succeeded.</returns>
        private static bool CheckStream(eStreamError result, ulong UUID, int devId, eDAQErrors daqError, string action)
        {
            if (result == eStreamError.SELDAVIK_STREAM_SUCCESS)
                return true;

            var info = new stSELDAVIK_Stream_Info();
            string message = result.ToString();
            if (devId >= 0 && SELDAVIK_Stream_ReadDeviceErrorInfo(devId, ref info) == eStreamError.SELDAVIK_STREAM_SUCCESS && !string.IsNullOrEmpty(info.Message))
                message = info.Message;
            mLastProblems.Add(new DAQProblem(UUID, action + ": " + message, daqError));
            return false;
        }

        private static eDAQErrors ToDAQError(eStreamError result)
        {
            switch (result)
            {
                case eStreamError.SELDAVIK_STREAM_SIG_BUFFER_OVERRUN:
                    return eDAQErrors.BufferOverflow;
                case eStreamError.SELDAVIK_STREAM_SIG_DATA_NOT_AVAIL:
                    return eDAQErrors.NoData;
                case eStreamError.SELDAVIK_STREAM_CMD_TIMEOUT:
                    return eDAQErrors.ReqTimeOut;
                case eStreamError.SELDAVIK_STREAM_WRONG_ID:
                    return eDAQErrors.DeviceLost;
                case eStreamError.SELDAVIK_STREAM_STOPPED:
                case eStreamError.SELDAVIK_STREAM_INACTIVE:
                    return eDAQErrors.DAQStreamLost;
                default:
                    return eDAQErrors.Unknown;
            }
        }

        /// <summary>
        /// Overflow at or beyond OVERFLOW_LIMIT (positive or negative), NOK for a value that is no number.
        /// </summary>
        private static eDAQValueState[] GetValueStates(double[] values)
        {
            var states = new eDAQValueState[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                if (double.IsNaN(values[i]))
                    states[i] = eDAQValueState.NOK;
                else if (values[i] >= OVERFLOW_LIMIT)
                    states[i] = eDAQValueState.PosOVR;
                else if (values[i] <= -OVERFLOW_LIMIT)
                    states[i] = eDAQValueState.NegOVR;
                else
                    states[i] = eDAQValueState.OK;
            }

            return states;
        }

        #endregion
    }
}

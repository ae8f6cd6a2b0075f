/*
 * Test doubles for the device API. The connector, channel and signal types take their unique ids
 * from settable properties. A Device subclass answers only the calls the base class logic needs, a
 * DeviceFamily scans one device, and a skill reader reports its minimum firmware. WithChannels
 * builds the device tree and its ids, ReadSingleMeasurementValue serves values queued in Values,
 * AssignZero records channels, and MapConnectionInfo with RefreshDeviceInfo backs Find. Every
 * other driver member throws NotSupportedException, so a test that reaches one fails at once
 * instead of running on invented results.
 */
using System;
using System.Collections.Generic;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.Common.Tests
{
    /// <summary>
    /// The unique id is Position as text, so problem positions and lookups show plain connector
    /// numbers such as "2".
    /// </summary>
    public class TestConnector : AnalogInConnector
    {
        public int Position { get; set; }

        public override string GetUniqueID() => Position.ToString();
    }

    /// <summary>
    /// The unique id is the Id property unchanged, and WithChannels sets it as "connector,1"
    /// because each connector holds one channel.
    /// </summary>
    public class TestChannel : AnalogInChannel
    {
        public string Id { get; set; }

        public override string GetUniqueID() => Id;
    }

    /// <summary>
    /// The unique id is the Id property unchanged, and WithChannels sets it as
    /// "connector,1,signal", counting both parts from 1.
    /// </summary>
    public class TestSignal : AnalogInSignal
    {
        public string Id { get; set; }

        public override string GetUniqueID() => Id;
    }

    /// <summary>
    /// A device for the logic Device has itself: single values come from Values, one per read,
    /// and AssignZero records the channels. The driver members are not used.
    /// </summary>
    public class TestDevice : Device
    {
        /// <summary>
        /// Each signal has its own queue, and each read takes the front value, so a test queues
        /// exactly as many values as the reads it causes.
        /// </summary>
        public Dictionary<Signal, Queue<MeasurementValue>> Values { get; } = new Dictionary<Signal, Queue<MeasurementValue>>();

        /// <summary>
        /// Holds the channels in the order AssignZero received them, with duplicates kept if a
        /// channel is assigned twice.
        /// </summary>
        public List<Channel> AssignedZeros { get; } = new List<Channel>();

        /// <summary>
        /// Becomes true only in RefreshDeviceInfo and is never reset.
        /// </summary>
        public bool IsRefreshed { get; private set; }

        /// <summary>
        /// This is the same name TestFamily reports.
        /// </summary>
        public override string FamilyName => "TestFamily";

        /// <summary>
        /// One connector per entry, each with one channel holding the given number of signals.
        /// </summary>
        public static TestDevice WithChannels(params int[] signalsPerChannel)
        {
            // The serial SN1 becomes the device's unique id, which is why positions begin with
            // Device:"SN1".
            var device = new TestDevice { SerialNo = "SN1" };
            // For example, WithChannels(0, 2) makes connector 1 with an empty channel "1,1" and
            // connector 2 with channel "2,1" holding "2,1,1" and "2,1,2".
            for (int c = 0; c < signalsPerChannel.Length; c++)
            {
                // Each channel gets its own Zero, which the zero tests read through IZero and
                // change without creating one.
                var channel = new TestChannel { Id = $"{c + 1},1", Zero = new Zero() };
                for (int s = 0; s < signalsPerChannel[c]; s++)
                {
                    // A signal id extends its channel id with the 1-based signal index.
                    channel.Signals.Add(new TestSignal { Id = $"{c + 1},1,{s + 1}" });
                }

                // Position c + 1 makes connectors 1-based, matching the first part of the channel
                // and signal ids.
                var connector = new TestConnector { Position = c + 1 };
                connector.Channels.Add(channel);
                device.Connectors.Add(connector);
            }

            return device;
        }

        public override void ReadSingleMeasurementValue(List<Signal> measurementSignals)
        {
            foreach (var signal in measurementSignals)
            {
                // The lookup throws KeyNotFoundException for a signal with nothing queued, and
                // Dequeue throws InvalidOperationException once the queue is empty, so a test
                // cannot read more values than it fed.
                var value = Values[signal].Dequeue();
                // The value is stored on the signal together with its timestamp and state.
                signal.SetSingleMeasurementValue(value.Timestamp, value.Value, value.State);
            }
        }

        public override bool AssignZero(Channel channel, out List<Problem> problems)
        {
            // This always succeeds with no problems, so balancing tests see only the problems the
            // base class itself produces.
            AssignedZeros.Add(channel);
            problems = new List<Problem>();
            return true;
        }

        protected override ConnectionInfo MapConnectionInfo(ConnectionInfo connectionInfo)
        {
            // Only EthernetConnectionInfo maps, and anything else, including a custom subtype,
            // yields null.
            var ethernet = connectionInfo as EthernetConnectionInfo;
            return ethernet == null ? null : new StreamingConnectionInfo(ethernet.IpAddress, ethernet.Port);
        }

        protected override bool RefreshDeviceInfo(List<Problem> problems)
        {
            // Records that the refresh ran, and reports success without adding problems.
            IsRefreshed = true;
            return true;
        }

        #region Not used by these tests

        /// <summary>
        /// These tests never expect driver work, so this and each member below throw.
        /// </summary>
        protected override bool Connect(out List<Problem> problems) => throw new NotSupportedException();
        protected override bool Reconnect(out List<Problem> problems) => throw new NotSupportedException();
        protected override void Disconnect() => throw new NotSupportedException();
        protected override void HandleChannelsChangesTriggeredByTedsActivation(Dictionary<Connector, Channel> channels, List<Problem> problems) => throw new NotSupportedException();
        protected override void PrepareDaq(List<Signal> measurementSignals) => throw new NotSupportedException();
        protected override void BeginStartDaq() => throw new NotSupportedException();
        protected override void EndStartDaq() => throw new NotSupportedException();
        protected override void ReadDaqValues() => throw new NotSupportedException();
        protected override void StopDaq() => throw new NotSupportedException();
        public override List<DataAcquisitionMode> GetPossibleDataAcquisitionModes() => throw new NotSupportedException();
        public override void ReadSingleMeasurementValueOfAllSignals() => throw new NotSupportedException();
        public override bool SetDataRateDomain(DataRateDomainType dataRateDomain, out List<Problem> problems) => throw new NotSupportedException();
        public override bool AssignConnector(Connector connector, out List<Problem> problems) => throw new NotSupportedException();
        public override bool AssignChannel(Channel channel, out List<Problem> problems) => throw new NotSupportedException();
        public override bool AssignSignal(Signal signal, out List<Problem> problems) => throw new NotSupportedException();
        public override bool AssignSensor(Channel channel, out List<Problem> problems) => throw new NotSupportedException();
        public override bool AssignAutoCalibrationMode(Channel channel, out List<Problem> problems) => throw new NotSupportedException();
        public override bool AssignTimeSource(out List<Problem> problems) => throw new NotSupportedException();
        public override Sensor ReadTeds(Connector connector, out string tid, out List<Problem> problems) => throw new NotSupportedException();
        public override bool WriteTeds(Connector connector, out List<Problem> problems, Sensor sensor, string tid = null, string channelName = null) => throw new NotSupportedException();
        public override bool ActivateTeds(Connector connector, out List<Problem> problems) => throw new NotSupportedException();
        public override List<SensorType> GetSupportedSensorTypes(Channel channel, bool isOfflineQuery = false) => throw new NotSupportedException();
        public override List<decimal> GetSupportedFilterFrequencies(Filter filter, bool isOfflineQuery = false) => throw new NotSupportedException();
        public override List<decimal> GetSupportedSampleRates(Signal signal, bool isOfflineQuery = false) => throw new NotSupportedException();
        public override List<ScalingType> GetSupportedScalingTypes(Channel channel, bool isOfflineQuery = false) => throw new NotSupportedException();
        public override List<Filter> GetSupportedFilters(Signal signal, bool isOfflineQuery = false) => throw new NotSupportedException();
        public override string GetSupportedJackType(Signal signal, bool isOfflineQuery = false) => throw new NotSupportedException();
        public override bool IsFirmwareVersionSupported(string firmwareVersion) => throw new NotSupportedException();
        public override void SetDigitalIO(DigitalSignal digitalSignal, DigitalValueType value) => throw new NotSupportedException();
        public override void SetAnalogOut(AnalogOutSignal analogOutSignal, decimal value) => throw new NotSupportedException();
        public override bool SetInputSignalReference(IInputSignalReference channel, Device inputSignalDevice, Signal inputSignal, out List<Problem> problems) => throw new NotSupportedException();
        public override bool RemoveInputSignalReference(IInputSignalReference channel, out List<Problem> problems) => throw new NotSupportedException();
        public override bool SetDeviceName(string newName, out List<Problem> problems) => throw new NotSupportedException();
        public override bool SetChannelName(Channel channel, string channelName, out List<Problem> problems) => throw new NotSupportedException();
        public override bool SetSignalName(Signal signal, string signalName, out List<Problem> problems) => throw new NotSupportedException();
        public override bool SetUnit(Channel channel, string unit, out List<Problem> problems) => throw new NotSupportedException();
        public override bool SetCanChannelActivation(List<Channel> canChannels, bool activated, out List<Problem> problems) => throw new NotSupportedException();
        public override bool SetCanBusParameters(CanConnector canConnector, out List<Problem> problems) => throw new NotSupportedException();
        public override bool SetShunt(Connector connector, ShuntMode mode, out List<Problem> problems) => throw new NotSupportedException();
        public override bool SetShunt(List<Connector> connectors, ShuntMode mode, out List<Problem> problems) => throw new NotSupportedException();
        public override ShuntMode GetShunt(Connector connector) => throw new NotSupportedException();
        public override List<ShuntMode> GetShunt(List<Connector> connectors) => throw new NotSupportedException();
        public override void GetTimeSourceQuality(out double offsetInMs, out string quality) => throw new NotSupportedException();
        public override List<DeviceStatus> GetDeviceStatusList(out List<Problem> problems, StatusType statusTypesToGet = StatusType.AllTypes) => throw new NotSupportedException();
        public override List<DeviceStatus> GetDeviceStatusList(Connector connector, out List<Problem> problems) => throw new NotSupportedException();
        public override List<DeviceStatus> GetDeviceStatusList(Channel channel, out List<Problem> problems) => throw new NotSupportedException();
        public override bool FlashLed(LedFlashMode mode, out List<Problem> problems) => throw new NotSupportedException();
        public override bool FlashLed(Connector connector, LedFlashMode mode, out List<Problem> problems) => throw new NotSupportedException();
        public override bool FlashLed(List<Connector> connectors, LedFlashMode mode, out List<Problem> problems) => throw new NotSupportedException();
        public override void Reset(out List<Problem> problems) => throw new NotSupportedException();
        public override string GetAmplifierType(Channel channel) => throw new NotSupportedException();
        public override string GetAmplifierSerialNumber(Channel channel) => throw new NotSupportedException();
        public override string GetChannelHardwareInfo(Channel channel) => throw new NotSupportedException();

        #endregion
    }

    /// <summary>
    /// The family the plugin tests list in DeviceDriver.plugins.
    /// </summary>
    public class TestFamily : DeviceFamily
    {
        /// <summary>
        /// This is the name TestDevice reports, and the plugin tests expect it as the only family.
        /// </summary>
        public override string FamilyName => "TestFamily";

        /// <summary>
        /// Each scan creates a new device, always with the serial SN1, so the plugin tests can
        /// expect "SN1".
        /// </summary>
        public override List<Device> Scan() => new List<Device> { new TestDevice { SerialNo = "SN1" } };

        /// <summary>
        /// Only Scan is supported.
        /// </summary>
        public override Device ScanForDevice(string id) => throw new NotSupportedException();
    }

    /// <summary>
    /// Knows its minimum firmware version only after Init.
    /// </summary>
    public class TestSkillReader : ISkillReader
    {
        /// <summary>
        /// Stays null until Init runs.
        /// </summary>
        public string MinimumFirmwareVersionSupported { get; private set; }

        public bool Init()
        {
            // The plugin tests expect "1.2" from the reader the environment hands out, so they
            // pass only once Init has been called on it.
            MinimumFirmwareVersionSupported = "1.2";
            return true;
        }

        /// <summary>
        /// Nothing beyond the firmware version is needed, so this and each member below throw.
        /// </summary>
        public List<SensorType> GetSupportedSensorTypes(Device device, Channel channel) => throw new NotSupportedException();
        public List<decimal> GetSupportedFilterFrequencies(Device device, Signal signal) => throw new NotSupportedException();
        public List<decimal> GetSupportedSampleRates(Device device, Signal signal) => throw new NotSupportedException();
        public List<ScalingType> GetSupportedScalingTypes(Device device, Channel channel) => throw new NotSupportedException();
        public List<Filter> GetSupportedFilters(Device device, Signal signal) => throw new NotSupportedException();
        public List<string> GetSupportedPhysicalUnits(Device device, Channel channel) => throw new NotSupportedException();
        public string GetSupportedJackType(Device device, Signal signal) => throw new NotSupportedException();
        public List<int> GetSupportedCanBitRates(Device device) => throw new NotSupportedException();
        public bool SupportsChangingConnectorType(Device device) => throw new NotSupportedException();
    }
}

/*
 * Represents one device of the QuantumX family and applies configuration to it (connectors,
 * channels, signals, sensors, zero values, auto-calibration mode and time source). The constructor
 * builds a communication manager bound to this instance and a connection info. It also looks up
 * the family's skill reader, which supplies the minimum firmware version and the connector-type
 * capability. Each Assign method checks its argument, takes SyncLock, confirms the item belongs to
 * this device, calls ValidateDeviceConnection and then the matching CommunicationManager write.
 * Failures become Problem entries, and the method returns the negation of problems.HasError(), so
 * callers read the outcome from both the return value and the list.
 */
namespace Seldavik.Api.QuantumX
{
    using Core;
    using Common;
    using Channels;
    using Connectors;
    using Signals;
    using Seldavik.Api.Common.Entities;
    using Seldavik.Api.Common.Entities.Channels;
    using Seldavik.Api.Common.Entities.Connectors;
    using Seldavik.Api.Common.Entities.ConnectionInfos;
    using Seldavik.Api.Common.Entities.Problems;
    using Seldavik.Api.Common.Entities.Signals;
    using Seldavik.Api.Common.Enums;
    using Seldavik.Api.Common.Exceptions;
    using Seldavik.Api.Logging;
    using Seldavik.Api.Logging.Logger;
    using Newtonsoft.Json;
    using SensorDB.Entities;
    using SensorDB.Entities.Sensors;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Utils;

    /// <summary>
    ///  Wraps a QuantumX device.
    /// </summary>
    public sealed partial class QuantumXDevice : StreamingDevice
    {
        /// <summary>
        /// Used both by the parameterless constructor and as the default value of the port
        /// parameter, so a device built with only an address connects on this port.
        /// </summary>
        public const int CONNECTION_DEFAULT_PORT = 5001;

        /// <summary>
        /// The QuantumXDevice's overflow levels.
        /// </summary>
        internal const double OVERFLOWVALUE = 1.999999973982208E+15;

        /// <summary>
        /// The control name setdigitalio.
        /// </summary>
        private const string CONTROL_NAME_SETDIGITALIO = "SETDIGITALIO";

        /// <summary>
        /// The control name setanalogoutputvoltage.
        /// </summary>
        private const string CONTROL_NAME_SETANALOGOUTPUTVOLTAGE = "SETANALOGOUTPUTVOLTAGE";

        /// <summary>
        /// The control name shuntcalibration.
        /// </summary>
        private const string CONTROL_NAME_SHUNTCALIBRATION = "SHUNTCALIBRATION";

        /// <summary>
        /// Max time tolerance to consider data samples as "(nearly) equal timestamp value" for FBG results.
        /// The assumption is that this FBG result will not deviate by even a millisecond from the PEAKLIST because
        /// both are defined to be generated at the same point in time by firmware.
        /// </summary>
        private const double SPECTRUM_MAX_TIMESTAMP_DELTA = 1 /*[ms]*/ * 1E-3 /*[s/ms]*/;

        /// <summary>
        /// To be safe against timestamp mismatching for single event results (in theory it can be assumed that they are
        /// always equal) we must wait for at least this time to conclude that the timestamp of the events is not equal.
        /// The Time must be great enough to finally strongly enough imply that none of PEAKLIST datasets will further on
        /// arrive and won't share a per-se empty SPECTRUMLIST with its FBG dataset counterpart.
        /// </summary>
        private const int SPECTRUM_TIMEOUT_FOR_RECEIVING_COMMON_TIMESTAMPS_IN_MS = 1100;

        /// <summary>
        /// The input address written for an input signal reference; a QuantumX output channel has
        /// one input.
        /// </summary>
        private const int ChannelConfiguration = 1;

        /// <summary>
        /// Logger of this class.
        /// </summary>
        private static readonly ILogger Logger = LogManager.CreateLogger(typeof(QuantumXDevice).FullName);

        /// <summary>
        /// All status types.
        /// </summary>
        private readonly List<StatusType> ALL_STATUS_TYPES = ((StatusType[])Enum.GetValues(typeof(StatusType))).ToList();

        /// <summary>
        /// The communication manager.
        /// </summary>
        private readonly CommunicationManager _comManager;

        /// <summary>
        /// The skill reader of the device family.
        /// </summary>
        private readonly ISkillReader _skillReader;

        /// <summary>
        /// The log context for device status.
        /// </summary>
        private readonly LogContext _logContextDevQuStatus = new LogContext();

        /// <summary>
        /// The log context for single measurements.
        /// </summary>
        private readonly LogContext _logContextMeasurementsSingle = new LogContext();

        /// <summary>
        /// Indicates whether TEDS calibration fields are supported.
        /// </summary>
        public bool SupportsTedsCalibrationFields = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantumXDevice"/> class.
        /// </summary>
        public QuantumXDevice()
            : this(string.Empty, CONNECTION_DEFAULT_PORT)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantumXDevice"/> class.
        /// </summary>
        /// <param name="ipAddress">
        /// The ip address.
        /// </param>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <param name="streamingPort">
        /// The streaming port.
        /// </param>
        /// <param name="httpPort">
        /// The HTTP Port.
        /// </param>
        public QuantumXDevice(string ipAddress, int port = CONNECTION_DEFAULT_PORT, int streamingPort = -1, int httpPort = -1)
        {
            // The manager receives this device instance and is stored in a readonly field;
            // ComManager and all Assign methods reach the device only through this one instance.
            _comManager = new CommunicationManager(this);
            // Port arguments are passed through unchanged; the parameterless constructor supplies
            // an empty address and -1 for the streaming and HTTP ports, and
            // StreamingConnectionInfo decides what those values mean.
            this.ConnectionInfo = new StreamingConnectionInfo(ipAddress, port, streamingPort, httpPort);
            this.AdditionalFeatures = new QuantumXAdditionalFeatures(this);
            // Starts as an empty list, so code adding adapters never meets null.
            NetAdapters = new List<Adapter>();
            // A new device starts disconnected and not reading; the Assign methods set IsConnected
            // to true after each successful write sequence.
            IsConnected = false;
            IsReadingDaqValues = false;
            // These three capability flags are fixed to true for every instance, whatever the
            // model.
            this.IsLedFlashSupported = true;
            this.IsIpChangeSupported = true;
            this.IsAnalogOutChannelDisablingSupported = true;

            // FamilyName is a virtual call made inside the constructor; because the class is
            // sealed, the override below is the one used, so the skill reader is always looked up
            // with "QuantumX".
            _skillReader = DaqEnvironment.GetInstance().GetSkillReader(this.FamilyName);
            // This dereferences _skillReader, so construction fails here if GetSkillReader
            // returned null; after construction the reader is set.
            this.MinimumFirmwareVersionSupported = _skillReader.MinimumFirmwareVersionSupported;
        }

        /// <inheritdoc />
        protected override double GetOverflowValue()
        {
            // Supplies this family's fixed overflow constant to the base class in place of a
            // per-instance value.
            return OVERFLOWVALUE;
        }

        /// <inheritdoc />
        public override string FamilyName
        {
            get
            {
                // The constructor also uses this value to select the skill reader, so changing it
                // changes which skills apply to the device.
                return "QuantumX";
            }
        }

        /// <inheritdoc />
        public override bool IsFirmwareUpdateSupported
        {
            get
            {
                // Only the model CX22 reports false, compared case-insensitively, so "cx22" also
                // gives false; because the constant is the receiver of Equals, a null Model gives
                // true instead of throwing.
                return !"CX22".Equals(this.Model, StringComparison.InvariantCultureIgnoreCase);
            }

            // Assignments are ignored, so the value is always derived from Model.
            set
            {
                // intentionally left blank
            }
        }

        /// <summary>
        /// Gets or sets the additional features.
        /// </summary>
        [JsonIgnore]
        public QuantumXAdditionalFeatures AdditionalFeatures { get; set; }

        /// <summary>
        /// Gets a value indicating whether is device is supporting automatic initialization of TEDS sensors on device interconnection.
        /// </summary>
        [JsonIgnore]
        public override bool IsAutomaticTedsMonitoringSupported
        {
            get
            {
                // Constant for this family; TEDS sensors are monitored automatically no matter
                // which model is connected.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether additional TEDS field variables are supported.
        /// </summary>
        [JsonIgnore]
        public override bool HasAdditionalTedsFieldsSupport
        {
            get
            {
                // Constant for this family; extra TEDS field variables are always reported as
                // available.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether FBG spectrum reading is supported by this device.
        /// </summary>
        [JsonIgnore]
        public override bool IsReadingFbgSpectrumSupported
        {
            get
            {
                // Case-insensitive substring test on the model, so "mxfs..." and "MXFS..." both
                // give true. Model must be non-null here because ToUpperInvariant is called on it.
                return this.Model.ToUpperInvariant().Contains("MXFS");
            }
        }

        /// <summary>
        /// Gets or sets the module label.
        /// </summary>
        /// <value>
        /// The module label.
        /// </value>
        public string ModuleLabel { get; set; }

        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        /// <value>
        /// The extension.
        /// </value>
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the selection.
        /// </summary>
        /// <value>
        /// The selection.
        /// </value>
        public string Selection { get; set; }

        /// <summary>
        /// Gets or sets the revision.
        /// </summary>
        /// <value>
        /// The revision.
        /// </value>
        public string Revision { get; set; }

        /// <summary>
        /// Gets or sets the special version.
        /// </summary>
        /// <value>
        /// The special version.
        /// </value>
        public string SpecialVersion { get; set; }

        /// <summary>
        /// Gets or sets the special firmware version.
        /// </summary>
        /// <value>
        /// The special firmware version.
        /// </value>
        public string SpecialFirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the module id.
        /// </summary>
        /// <value>
        /// The module id.
        /// </value>
        public string ModuleId { get; set; }

        /// <summary>
        /// It is not active any longer - please use <see cref="IsCanBusTerminationSupported"/> instead!
        /// </summary>
        [JsonIgnore, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Do not use this property any longer -please use IsCanBusTerminationSupported instead!")]
        public bool SupportsCanBusTermination
        {
            // Both accessors forward to IsCanBusTerminationSupported, so the old and new names can
            // never disagree.
            get { return this.IsCanBusTerminationSupported; }
            set { this.IsCanBusTerminationSupported = value; }
        }

        /// <summary>
        /// Gets a value indicating whether device is supporting connector type changing.
        /// </summary>
        [JsonIgnore]
        public bool SupportsChangingConnectorType
        {
            get
            {
                // Falls back to false when no skill reader is set; otherwise the skill reader
                // decides for this specific device.
                return _skillReader?.SupportsChangingConnectorType(this) ?? false;
            }
        }

        /// <summary>
        /// Gets or sets the fpga version.
        /// </summary>
        /// <value>
        /// The fpga version.
        /// </value>
        public string FpgaVersion { get; set; }

        /// <summary>
        /// Gets or sets the hardware identification.
        /// </summary>
        public string HardwareIdentification { get; set; }

        /// <summary>
        /// Gets or sets the hardware controller version (SPU version).
        /// </summary>
        public string HardwareControllerVersion { get; set; }

        /// <summary>
        /// Gets or sets the hardware controller date (SPU version).
        /// </summary>
        public string HardwareControllerDate { get; set; }

        /// <summary>
        /// Gets or sets the hardware controller program version (SPU version).
        /// </summary>
        public string HardwareControllerProgramVersion { get; set; }

        /// <summary>
        /// Gets or sets the hardware controller program date (SPU version).
        /// </summary>
        public string HardwareControllerProgramDate { get; set; }

        /// <summary>
        /// Reading under SyncLock makes a caller wait until any Assign method that holds the lock
        /// has finished, even though the field itself is readonly.
        /// </summary>
        internal CommunicationManager ComManager
        {
            get
            {
                lock (SyncLock)
                {
                    return _comManager;
                }
            }
        }

        internal List<Adapter> NetAdapters { get; set; }

        internal ulong Uuid { get; set; }

        /// <inheritdoc />
        public override bool AssignConnector(Connector connector, out List<Problem> problems)
        {
            // Argument checks run before the lock is taken. Each failure is logged with the
            // device-status log context and then rethrown, so the caller gets an exception rather
            // than a Problem.
            if (connector == null)
            {
                var ex = new ArgumentNullException("connector");
                Logger.Error(_logContextDevQuStatus, ex, ex.Message);
                throw ex;
            }

            // The interface check is needed because WriteConnector below takes an
            // IQuantumXConnector.
            if (!(connector is IQuantumXConnector))
            {
                var ex = new ArgumentException("The connector does not implement the interface IQuantumXConnector");
                Logger.Error(_logContextDevQuStatus, ex, ex.Message);
                throw ex;
            }

            // Holding SyncLock keeps this connector write, the CAN supply checks and the TEDS
            // activation together, so other Assign calls or ComManager readers cannot interleave
            // with them.
            lock (SyncLock)
            {
                // A foreign connector is reported as an exception, not as a Problem, and it is
                // thrown before any device communication.
                if (!IsConnectorPartOfDevice(connector))
                {
                    var ex = new UnknownConnectorException("The connector does not belong to this device!");
                    Logger.Error(_logContextDevQuStatus, ex, ex.Message);
                    throw ex;
                }

                try
                {
                    // This must run before the write. When it throws DeviceNotConnectedException,
                    // the first catch handles it and nothing is sent.
                    ValidateDeviceConnection();
                    // Later steps append to this list, so the result of WriteConnector has to be a
                    // list that can be added to.
                    problems = _comManager.WriteConnector(connector as IQuantumXConnector);

                    // The supply-voltage check runs only when the device supports it. It then
                    // checks the sensor of each CAN input channel on the connector.
                    if (IsCanBusSupplyVoltageSupported)
                    {
                        var canConnector = connector as CanConnector;
                        if (canConnector != null)
                        {
                            // Where plus Cast keeps only CanInChannel entries; other channel types
                            // on a CAN connector are skipped rather than causing a cast failure.
                            foreach (var canChannel in canConnector.Channels.Where(ch => ch is CanInChannel).Cast<CanInChannel>())
                            {
                                CheckAndAddCanBusSupplyProblem(canChannel.Sensor, canConnector, problems);
                            }
                        }
                    }

                    if (connector is QuantumXAnalogInConnector)
                    {
                        // Only the first channel decides the TEDS mode. If Channels[0] is not a
                        // QuantumXAnalogInChannel, the cast throws and the general catch turns it
                        // into an UnexpectedError.
                        var tedsUsage = ((QuantumXAnalogInChannel)(connector as QuantumXAnalogInConnector).Channels[0]).TedsUsageMode;
                        // TEDS is activated only for AUTOMATIC_AT_ASSIGNMENT or MANUAL; for any
                        // other mode the connector write stands on its own.
                        if (tedsUsage == TedsUsageMode.AUTOMATIC_AT_ASSIGNMENT ||
                            tedsUsage == TedsUsageMode.MANUAL)
                        {
                            List<Problem> tedsProblems;
                            // TEDS problems are appended to the list, so problems from the
                            // connector write are kept alongside them.
                            this.ActivateTeds(connector, out tedsProblems);
                            if (tedsProblems.Count > 0)
                            {
                                problems.AddRange(tedsProblems);
                            }
                        }
                    }

                    // Reached only when every step above completed without an exception.
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException ex)
                {
                    // The list is replaced, so any problems collected before the failure are
                    // dropped and only the communication error is returned.
                    HandleDeviceNotConnectedException();
                    problems = new List<Problem>
                                   {
                                       new CommunicationFailedError(this, SettingType.DEVICE, ex)
                                           {
                                               OriginalContext = "Device is not connected!",
                                               OriginalMessage = ex.Message
                                           }
                                   };
                }
                catch (Exception ex)
                {
                    // Any other exception, including cast failures above, replaces the collected
                    // list with a single UnexpectedError tied to the connector.
                    problems = new List<Problem>
                                   {
                                       new UnexpectedError(this, connector, ex, SettingType.CONNECTOR)
                                           {
                                               OriginalContext = "Problem assigning connector!"
                                           }
                                   };
                }
                // The problem list goes back to the caller in every case. The return value only
                // summarizes it through HasError, so the caller must still read the list for
                // details.
                return !problems.HasError();
            }
        }

        /// <inheritdoc />
        public override bool AssignChannel(Channel channel, out List<Problem> problems)
        {
            // Unlike AssignConnector, these argument failures are thrown without being logged.
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }
            else if (!(channel is IQuantumXChannel))
            {
                throw new ArgumentException("The channel does not implement the interface IQuantumXChannel");
            }

            lock (SyncLock)
            {
                // Membership is checked under the lock; a foreign channel throws with its unique
                // ID in the message and does not reach the device.
                if (!IsChannelPartOfDevice(channel))
                {
                    throw new UnknownChannelException(string.Format("The channel ({0}) does not belong to this device!", channel.GetUniqueID()));
                }
                else
                {
                    try
                    {
                        // Must come first, so a disconnected device is reported by the catch below
                        // before WriteChannel is attempted.
                        ValidateDeviceConnection();
                        // The as-cast cannot yield null here because the interface was checked
                        // before the lock.
                        problems = _comManager.WriteChannel(channel as IQuantumXChannel);

                        // The supply check runs only when the device supports it and only for a
                        // CAN input channel. FindConnector supplies the owning connector, which
                        // the channel itself does not carry here.
                        if (IsCanBusSupplyVoltageSupported)
                        {
                            var canChannel = channel as CanInChannel;
                            if (canChannel != null)
                            {
                                CheckAndAddCanBusSupplyProblem(canChannel.Sensor, this.FindConnector(channel), problems);
                            }
                        }

                        // Marks the device connected only after the write and the optional supply
                        // check succeed.
                        IsConnected = true;
                    }
                    catch (DeviceNotConnectedException ex)
                    {
                        // Any problems already collected are discarded in favour of one
                        // CommunicationFailedError.
                        this.HandleDeviceNotConnectedException();
                        problems = new List<Problem>
                        {
                            new CommunicationFailedError(this, SettingType.DEVICE, ex)
                            {
                                OriginalContext = "Device is not connected!",
                                OriginalMessage = ex.Message
                            }
                        };
                    }
                    catch (Exception ex)
                    {
                        // Replaces the whole list with one UnexpectedError that names the channel.
                        problems = new List<Problem>
                        {
                            new UnexpectedError(this, channel, ex, SettingType.CHANNEL)
                            {
                                OriginalContext = "Problem assigning channel!"
                            }
                        };
                    }

                    // Same contract as the other Assign methods: true when HasError finds no
                    // error, with the list returned either way.
                    return !problems.HasError();
                }
            }
        }

        /// <inheritdoc />
        public override bool AssignSignal(Signal signal, out List<Problem> problems)
        {
            // Null and type failures are thrown before the lock and are not logged.
            if (signal == null)
            {
                throw new ArgumentNullException("signal");
            }
            else if (!(signal is IQuantumXSignal))
            {
                throw new ArgumentException("The signal does not implement the interface IQuantumXSignal");
            }

            lock (SyncLock)
            {
                // A signal that is not part of this device throws with its unique ID instead of
                // yielding a Problem.
                if (!IsSignalPartOfDevice(signal))
                {
                    throw new UnknownSignalException(string.Format("Signal ({0}) does not belong to this device!", signal.GetUniqueID()));
                }
                else
                {
                    try
                    {
                        // Connection is validated first; a failure jumps to the
                        // DeviceNotConnectedException handler without writing the signal.
                        ValidateDeviceConnection();
                        // The direct cast is safe because the IQuantumXSignal check above already
                        // passed.
                        problems = _comManager.WriteSignal((IQuantumXSignal)signal);
                        IsConnected = true;

                    }
                    catch (DeviceNotConnectedException ex)
                    {
                        // The device-level handler runs, and the result is one
                        // CommunicationFailedError of type DEVICE.
                        this.HandleDeviceNotConnectedException();
                        problems = new List<Problem>
                        {
                            new CommunicationFailedError(this, SettingType.DEVICE, ex)
                            {
                                OriginalContext = "Device is not connected!",
                                OriginalMessage = ex.Message
                            }
                        };
                    }

                    catch (Exception ex)
                    {
                        // Other failures yield one UnexpectedError that references the signal.
                        problems = new List<Problem>
                        {
                            new UnexpectedError(this, signal, ex, SettingType.SIGNAL)
                            {
                                OriginalContext = "Problem assigning signal!"
                            }
                        };
                    }

                    // The caller gets false only when the problem list contains an error.
                    return !problems.HasError();
                }
            }
        }

        /// <inheritdoc />
        public override bool AssignSensor(Channel channel, out List<Problem> problems)
        {
            // Here the lock is taken before the argument checks, so even invalid calls wait for
            // other Assign operations to finish.
            lock (SyncLock)
            {
                if (channel == null)
                {
                    throw new ArgumentNullException("channel");
                }
                else if (!(channel is FbgChannel)
                         && !(channel is AnalogInChannel)
                         && !(channel is CanInChannel))
                {
                    throw new ArgumentException("The channel supports no sensor!");
                }
                else if (!(channel is IQuantumXChannel))
                {
                    throw new ArgumentException("The channel does not realize interface IQuantumXChannel!");
                }
                else if (((channel as AnalogInChannel) != null && (channel as AnalogInChannel).Sensor == null)
                        || ((channel as CanInChannel) != null && (channel as CanInChannel).Sensor == null)
                        || ((channel as FbgChannel) != null && (channel as FbgChannel).Sensor == null))
                {
                    throw new ArgumentNullException("channel");
                }
                else if (!IsChannelPartOfDevice(channel))
                {
                    throw new UnknownChannelException(string.Format("The channel ({0}) does not belong to this device!", channel.GetUniqueID()));
                }
                else
                {
                    // Picks the sensor by type: analog input first, then CAN input, otherwise FBG.
                    // The checks above guarantee the channel is one of these three and that its
                    // sensor is non-null.
                    Sensor sensor = (channel as AnalogInChannel) != null
                                        ? (channel as AnalogInChannel).Sensor
                                        : ((channel as CanInChannel) != null
                                               ? (channel as CanInChannel).Sensor
                                               : (channel as FbgChannel).Sensor);

                    // The connector is looked up, not taken from the channel. If it is not a
                    // QuantumX connector, the InvalidOperationException below is thrown outside
                    // the try, so it reaches the caller instead of becoming a Problem.
                    var connector = this.FindConnector(channel);
                    var qxConnector = connector as IQuantumXConnector;
                    if (qxConnector == null)
                    {
                        throw new InvalidOperationException("The connector of the channel (" + channel.GetUniqueID() + ") must implement the interface IQuantumXConnector!");
                    }

                    try
                    {
                        ValidateDeviceConnection();
                        // Analog sensors are written with the channel's own auto-calibration mode
                        // and TedsUsageMode.NOT_SET.
                        if (channel is AnalogInChannel)
                        {
                            problems = _comManager.WriteSensor(qxConnector, sensor, ((AnalogInChannel)channel).AutoCalibrationMode, TedsUsageMode.NOT_SET);
                        }
                        else if (channel is CanInChannel)
                        {
                            // CAN sensors use a dedicated write, and the supply-voltage problem
                            // for this sensor and connector is appended to the returned list.
                            problems = _comManager.WriteCanBusSensor(qxConnector, sensor);
                            CheckAndAddCanBusSupplyProblem(sensor, connector, problems);
                        }
                        else
                        {

                            // For FBG sensors with a scaling, the engineering ranges are
                            // recomputed from the channel's detection range before writing. The
                            // hardware ranges are set equal to them, which changes the caller's
                            // sensor object. If the sensor is not an FbgSensor, the cast throws
                            // inside the try and becomes an UnexpectedError.
                            if (sensor.Scaling != null)
                            {
                                sensor.Scaling.MinEngineeringRange = Helper.ComputeFbgMinEngineeringRanges(((FbgChannel)channel).DetectionRange, (FbgSensor)sensor);
                                sensor.Scaling.MinHardwareEngineeringRange = sensor.Scaling.MinEngineeringRange;
                                sensor.Scaling.MaxEngineeringRange = Helper.ComputeFbgMaxEngineeringRanges(((FbgChannel)channel).DetectionRange, (FbgSensor)sensor);
                                sensor.Scaling.MaxHardwareEngineeringRange = sensor.Scaling.MaxEngineeringRange;
                            }

                            // FBG sensors are always written with auto-calibration NONE and TEDS
                            // NOT_SET, whatever the channel holds.
                            problems = _comManager.WriteSensor(qxConnector, sensor, AutoCalibrationMode.NONE, TedsUsageMode.NOT_SET);
                        }

                        IsConnected = true;
                    }
                    catch (DeviceNotConnectedException ex)
                    {
                        // As elsewhere, a lost connection replaces the list with a single
                        // device-level communication error.
                        this.HandleDeviceNotConnectedException();
                        problems = new List<Problem>
                        {
                            new CommunicationFailedError(this, SettingType.DEVICE, ex)
                            {
                                OriginalContext = "Device is not connected!",
                                OriginalMessage = ex.Message
                            }
                        };
                    }

                    catch (Exception ex)
                    {
                        // Unlike the other Assign methods, the unexpected error references the
                        // sensor rather than the channel.
                        problems = new List<Problem>
                        {
                            new UnexpectedError(this, sensor, ex, SettingType.SENSOR)
                            {
                                OriginalContext = "Problem assigning sensor!"
                            }
                        };
                    }

                    return !problems.HasError();
                }
            }
        }

        /// <inheritdoc />
        public override bool AssignZero(Channel channel, out List<Problem> problems)
        {
            // All checks below run under the lock, as in AssignSensor.
            lock (SyncLock)
            {
                if (channel == null)
                {
                    throw new ArgumentNullException("channel");
                }
                else if (!(channel is QuantumXAnalogInChannel) && !(channel is QuantumXFbgChannel))
                {
                    throw new ArgumentException("The channel is not of type QuantumXAnalogInChannel or QuantumXFbgChannel!");
                }
                else
                {
                    // The zero is read from whichever of the two accepted types the channel is;
                    // the check above rules out any third case.
                    Zero zero = (channel is QuantumXAnalogInChannel) ? ((QuantumXAnalogInChannel)channel).Zero : ((QuantumXFbgChannel)channel).Zero;

                    // A missing Zero throws before the membership check, so a foreign channel
                    // without a zero reports the null, not the foreign channel.
                    if (zero == null)
                    {
                        throw new ArgumentNullException("Zero");
                    }
                    else if (!IsChannelPartOfDevice(channel))
                    {
                        throw new UnknownChannelException(string.Format("The channel ({0}) does not belong to this device!", channel.GetUniqueID()));
                    }
                    else
                    {
                        try
                        {
                            // Validation precedes the write, so a disconnected device produces the
                            // communication error below and no zero balancing is sent.
                            ValidateDeviceConnection();
                            // The as-cast to IQuantumXChannel is not checked here and relies on
                            // the accepted QuantumX channel types.
                            problems = _comManager.WriteZeroBalancing(channel as IQuantumXChannel, zero);
                            IsConnected = true;
                        }
                        catch (DeviceNotConnectedException ex)
                        {
                            this.HandleDeviceNotConnectedException();
                            problems = new List<Problem>
                            {
                                new CommunicationFailedError(this, SettingType.DEVICE, ex)
                                {
                                    OriginalContext = "Device is not connected!",
                                    OriginalMessage = ex.Message
                                }
                            };
                        }
                        catch (Exception ex)
                        {
                            // Failures are tagged with SettingType.ZERO so callers can tell them
                            // apart from channel errors.
                            problems = new List<Problem>
                            {
                                new UnexpectedError(this, channel, ex, SettingType.ZERO)
                                {
                                    OriginalContext = "Problem assigning zero!"
                                }
                            };
                        }

                        // Returns true only when the zero-balancing problem list has no error.
                        return !problems.HasError();
                    }
                }
            }
        }

        /// <inheritdoc />
        public override bool AssignAutoCalibrationMode(Channel channel, out List<Problem> problems)
        {
            lock (SyncLock)
            {
                if (channel == null)
                {
                    throw new ArgumentNullException("channel");
                }
                else if (!(channel is QuantumXAnalogInChannel))
                {
                    throw new ArgumentException("The channel is not of type QuantumXAnalogInChannel!");
                }
                else if (!IsChannelPartOfDevice(channel))
                {
                    throw new UnknownChannelException(string.Format("The channel ({0}) does not belong to this device!", channel.GetUniqueID()));
                }
                else
                {
                    try
                    {
                        // A lost connection here leads to HandleDeviceNotConnectedException and
                        // one communication error, and nothing is written.
                        ValidateDeviceConnection();
                        // The channel is passed as a plain Channel; the mode to write is taken
                        // from the channel object itself.
                        problems = _comManager.WriteAutoCalibrationMode(channel);
                        IsConnected = true;
                    }
                    catch (DeviceNotConnectedException ex)
                    {
                        this.HandleDeviceNotConnectedException();
                        problems = new List<Problem>
                        {
                            new CommunicationFailedError(this, SettingType.DEVICE, ex)
                            {
                                OriginalContext = "Device is not connected!",
                                OriginalMessage = ex.Message
                            }
                        };
                    }
                    catch (Exception ex)
                    {
                        // Other failures are reported as a CHANNEL problem, not as a separate
                        // calibration setting type.
                        problems = new List<Problem>
                        {
                            new UnexpectedError(this, channel, ex, SettingType.CHANNEL)
                            {
                                OriginalContext = "Problem assigning auto-calibration mode!"
                            }
                        };
                    }

                    // Returns the negation of HasError for whichever list was produced above.
                    return !problems.HasError();
                }
            }
        }

        /// <inheritdoc />
        public override bool AssignTimeSource(out List<Problem> problems)
        {
            // Initialised first so the early-return path below has a list to fill.
            problems = new List<Problem>();

            // Without a TimeSource, nothing is sent and no lock is taken. The method adds an
            // OperationFailedError and returns the negation of HasError for that list.
            if (this.TimeSource == null)
            {
                problems.Add(new OperationFailedError(this, SettingType.TIMESOURCE)
                { DemandedValue = "TimeSource", OriginalContext = "Problem assigning TimeSource!" });
                return !problems.HasError();
            }

            lock (SyncLock)
            {
                try
                {
                    // Validation comes before WriteTimeSource, so a disconnected device never
                    // reaches the write.
                    ValidateDeviceConnection();
                    // The list from 773 is replaced by the write's own result on success.
                    problems = _comManager.WriteTimeSource();
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException ex)
                {
                    // Unlike the other Assign methods, the error is added to the existing list.
                    // When the exception came from validation or the write, that list is still the
                    // empty one from 773, so the outcome matches the replacement done elsewhere.
                    this.HandleDeviceNotConnectedException();
                    problems.Add(new CommunicationFailedError(this, SettingType.DEVICE, ex)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = ex.Message
                    });
                }
                catch (Exception ex)
                {
                    // Any other exception replaces the list with one UnexpectedError of type
                    // TIMESOURCE.
                    problems = new List<Problem>
                    {
                        new UnexpectedError(this, ex, SettingType.TIMESOURCE)
                        {
                            OriginalContext = "Problem assigning TimeSource!"
                        }
                    };
                }

                // Result is derived from the final list, whichever path produced it.
                return !problems.HasError();
            }
        }
    }
}

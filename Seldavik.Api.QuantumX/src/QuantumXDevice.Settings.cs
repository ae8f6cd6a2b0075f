/*
 * Writes settings from the host to a QuantumX device: input-signal references, network, names,
 * units, CAN activation and bus parameters, routing and connector type. Most methods follow the
 * same path. They validate arguments by throwing, take SyncLock, call ValidateDeviceConnection,
 * hand the write to _comManager, and set IsConnected after a write that does not throw. Connection
 * loss goes through HandleDeviceNotConnectedException and becomes a CommunicationFailedError, and
 * any other exception becomes an UnexpectedError. Success means the problems list holds no error,
 * so warnings still count as success. The routing methods skip the lock and exception handling,
 * and they cache the state in IsRoutingEnabled.
 */
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Signals;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Seldavik.Api.QuantumX
{
    /// <summary>
    /// The <see cref="QuantumXDevice"/> class represents the QuantumX devices of type MX42x.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use <see cref="QuantumXDevice"/> to access a MX42x device.
    /// </para>
    /// </remarks>
    public sealed partial class QuantumXDevice : StreamingDevice
    {
        #region Public Methods
        
        /// <summary>
        /// see <see cref="Device.SetInputSignalReference"/>
        /// </summary>
        /// <returns>
        /// <c>true</c> when the method succeeded, otherwise <c>false</c>.
        /// </returns>
        public override bool SetInputSignalReference(IInputSignalReference channel, Device inputSignalDevice, Common.Entities.Signals.Signal inputSignal, out List<Problem> problems)
        {
            // Caller mistakes such as null or wrongly typed arguments throw, while failures on the
            // device are reported through problems.
            if (channel == null)
            {
                throw new ArgumentNullException(nameof(channel));
            }

            if (!(channel is IQuantumXChannel))
            {
                throw new ArgumentException(@"The channel does not implement the interface IQuantumXChannel");
            }
            // The pattern binds qxsddevice, which is the source device that owns inputSignal; it
            // can be a different QuantumXDevice from this one.
            if (!(inputSignalDevice is QuantumXDevice qxsddevice))
            {
                throw new ArgumentException(@"The inputSignalDevice is not a QuantumXDevice");
            }

            // The signal must be the isochronous kind, because streaming may have to be switched
            // on at the source device before it can be referenced.
            if (!(inputSignal is IQuantumXIsochronousSignal signal))
            {
                throw new ArgumentException(@"The inputSignal does not implement the interface IQuantumXSignal");
            }
            // The as-cast gives null for a channel that is not a Channel; localChannel is used for
            // the membership check, for error context and to reach the channel's first signal.
            var localChannel = channel as Channel;
            lock (SyncLock)
            {
                // Records whether this call switched isochronous transfer on, so the catch blocks
                // undo only what this call did; a signal that was already isochronous is left
                // alone.
                var temporaryIsochronousEnabled = false;
                // Membership is checked inside the lock, so the channel set cannot change between
                // the check and the write.
                if (!IsChannelPartOfDevice(localChannel))
                {
                    throw new UnknownChannelException("The channel does not belong to this device!");
                }
                // prepare problems list.
                problems = new List<Problem>();

                try
                {
                    // If the source signal is not streaming yet, transfer is enabled on the source
                    // device first. The out argument replaces the list created above, and on
                    // failure the method returns false with only those problems.
                    if (!signal.IsIsochronous)
                    {
                        temporaryIsochronousEnabled = qxsddevice.AdditionalFeatures.EnableIsochronousDataTransfer(signal, out problems);
                        if (!temporaryIsochronousEnabled)
                        {
                            return false;
                        }
                    }
                    // This runs after isochronous enabling, so a connection failure here reaches
                    // the catch block that disables transfer again.
                    ValidateDeviceConnection();

                    // When transfer was enabled above, problems is the list returned by that call,
                    // so its entries stay in the result together with the reference write's
                    // problems.
                    problems.AddRange(_comManager.WriteInputSignalReference(channel, ChannelConfiguration, qxsddevice, signal));

                    // The channel that carries inputSignal on the source device is looked up. Any
                    // type other than AnalogInChannel gives null, and the first signal of this
                    // channel is taken as the AnalogOutSignal to scale.
                    var analogOutChannel = inputSignalDevice.FindChannel(inputSignal) as AnalogInChannel;
                    var localSignal = localChannel?.Signals[0] as AnalogOutSignal;
                    problems.AddRange(SetAnalogOutOutputScaling(analogOutChannel, localSignal));

                    // Reached only when no call threw, so the device is marked connected even if
                    // problems already contain errors.
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    // Connection loss is handled here, then the isochronous transfer enabled by
                    // this call is rolled back. The rollback's own problems are dropped.
                    HandleDeviceNotConnectedException();

                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });

                    if (temporaryIsochronousEnabled)
                    {
                        qxsddevice.AdditionalFeatures.DisableIsochronousDataTransfer(signal, out _);
                    }
                }
                catch (Exception exception)
                {
                    // Any other exception is recorded against the local channel and also triggers
                    // the rollback; the method still returns normally.
                    problems.Add(new UnexpectedError(this, localChannel, exception, SettingType.Assignment, null)
                    {
                        OriginalContext = "Problem setting input signal-reference!"
                    });

                    if (temporaryIsochronousEnabled)
                    {
                        qxsddevice.AdditionalFeatures.DisableIsochronousDataTransfer(signal, out _);
                    }
                }
            }

            // return result.
            return !problems.HasError();
        }

        /// <summary>
        /// see <see cref="Device.RemoveInputSignalReference(Seldavik.Api.Common.Entities.Channels.IInputSignalReference,System.Collections.Generic.List{Seldavik.Api.Common.Entities.Problems.Problem}@)"/>
        /// </summary>
        public override bool RemoveInputSignalReference(IInputSignalReference channel, out List<Problem> problems)
        {
            var localChannel = channel as Channel;
            // When MakeChecks passes, whatever it put into problems is discarded by the new list
            // created just below.
            if (!MakeChecks(localChannel, out problems))
            {
                return false;
            }

            // prepare problems list.
            problems = new List<Problem>();

            // Unlike SetInputSignalReference, a channel of the wrong type is reported as a
            // TypeNotSupportedError and not thrown.
            if (!(channel is IQuantumXChannel))
            {
                problems.Add(new TypeNotSupportedError(this, SettingType.Assignment, channel.GetType().ToString()));
                return false;
            }

            lock (SyncLock)
            {
                try
                {
                    // There is no ValidateDeviceConnection call before this write, so connection
                    // loss shows up only if the write itself throws.
                    problems.AddRange(_comManager.WriteRemoveInputSignalReference(channel, ChannelConfiguration));

                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    HandleDeviceNotConnectedException();
                    // add error message.
                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });
                }
                catch (Exception exception)
                {
                    problems.Add(new UnexpectedError(this, localChannel, exception, SettingType.Assignment, null)
                    {
                        OriginalContext = "Problem setting input signal-reference!"
                    });
                }
            }

            // return result.
            return !problems.HasError();
        }

        /// <summary>
        /// see <see cref="Device.ChangeIp"/>
        /// </summary>
        public override bool ChangeIp(string ipAddress, string subnetMask, bool isDhcp, string gateWay, uint tcpPort, string interfaceName, out List<Problem> problems)
        {
            // Assigned first so the out parameter is set on every path that returns.
            problems = new List<Problem>();

            // Only the address is checked. Subnet mask, gateway, port and interface name go to
            // _comManager unchecked.
            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                throw new ArgumentNullException(nameof(ipAddress));
            }

            lock (SyncLock)
            {
                try
                {
                    // The returned list replaces the empty one. Connection loss gets no separate
                    // handling here and IsConnected is not touched.
                    problems = _comManager.ChangeIp(ipAddress, subnetMask, isDhcp, gateWay, tcpPort, interfaceName);
                }
                catch (Exception exception)
                {
                    // A fresh list is used because an exception leaves problems as the empty list
                    // from before the call.
                    problems = new List<Problem>();
                    problems.Add(new UnexpectedError(this, exception, SettingType.Communication, null)
                    {
                        OriginalContext = "Problem assigning network to the device!"
                    });
                }

                // Returning inside the lock keeps the result tied to this write.
                return !problems.HasError();
            }
        }

        /// <summary>
        /// see <see cref="Device.SetDeviceName"/>
        /// </summary>
        public override bool SetDeviceName(string newName, out List<Problem> problems)
        {
            // A null, empty or whitespace-only name throws before any device access.
            if (string.IsNullOrWhiteSpace(newName))
            {
                throw new ArgumentNullException(nameof(newName));
            }

            lock (SyncLock)
            {
                try
                {
                    ValidateDeviceConnection();
                    // The returned list becomes the result as it is; the device name is not cached
                    // on this object here.
                    problems = _comManager.WriteDeviceName(newName);
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    HandleDeviceNotConnectedException();
                    // A new list is needed in each catch, because problems is assigned only when
                    // WriteDeviceName returns.
                    problems = new List<Problem>();
                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });
                }
                catch (Exception exception)
                {
                    problems = new List<Problem>();
                    problems.Add(new UnexpectedError(this, exception, SettingType.Communication, null)
                    {
                        OriginalContext = "Problem setting device name!"
                    });
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// see <see cref="Device.SetChannelName"/>
        /// </summary>
        public override bool SetChannelName(Channel channel, string channelName, out List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException(nameof(channel));
            }

            if (!(channel is IQuantumXChannel))
            {
                throw new ArgumentException(@"The channel does not implement the interface IQuantumXChannel");
            }

            lock (SyncLock)
            {
                if (!IsChannelPartOfDevice(channel))
                {
                    // The message carries the channel's unique ID so the failing channel can be
                    // identified.
                    throw new UnknownChannelException(@"The channel (" + channel.GetUniqueID() + ") does not belong to this device!");
                }

                try
                {
                    ValidateDeviceConnection();
                    // channelName is passed on unchecked, so null or empty names are left to
                    // _comManager.
                    problems = _comManager.WriteChannelName((IQuantumXChannel)channel, channelName);
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    HandleDeviceNotConnectedException();
                    problems = new List<Problem>();
                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });
                }
                catch (Exception exception)
                {
                    problems = new List<Problem>();
                    problems.Add(new UnexpectedError(this, channel, exception, SettingType.Assignment, null)
                    {
                        OriginalContext = "Problem setting channel name!"
                    });
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// see <see cref="Device.SetSignalName"/>
        /// </summary>
        public override bool SetSignalName(Common.Entities.Signals.Signal signal, string signalName, out List<Problem> problems)
        {
            if (signal == null)
            {
                throw new ArgumentNullException(nameof(signal));
            }

            if (!(signal is IQuantumXSignal))
            {
                throw new ArgumentException(@"The signal does not implement the interface IQuantumXSignal");
            }

            lock (SyncLock)
            {
                // Signal membership is checked under the same lock that guards the write.
                if (!IsSignalPartOfDevice(signal))
                {
                    throw new UnknownSignalException(@"Signal (" + signal.GetUniqueID() + ") does not belong to this device!");
                }

                try
                {
                    ValidateDeviceConnection();
                    // The cast cannot fail, because the IQuantumXSignal check above already threw
                    // for any other type.
                    problems = _comManager.WriteSignalName((IQuantumXSignal)signal, signalName);
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    HandleDeviceNotConnectedException();
                    problems = new List<Problem>();
                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });
                }
                catch (Exception exception)
                {
                    problems = new List<Problem>();
                    problems.Add(new UnexpectedError(this, signal, exception, SettingType.Signal, null)
                    {
                        OriginalContext = "Problem setting signal name!"
                    });
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// see <see cref="Device.SetUnit"/>
        /// </summary>
        public override bool SetUnit(Channel channel, string unit, out List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException(nameof(channel));
            }

            if (!(channel is IQuantumXChannel))
            {
                throw new ArgumentException(@"The channel does not implement the interface IQuantumXChannel");
            }
            
            lock (SyncLock)
            {
                // The list is created before the membership check so the catch blocks can add to
                // it. It is still this empty list there, because the assignment inside try happens
                // only when the write returns.
                problems = new List<Problem>();
                if (!IsChannelPartOfDevice(channel))
                {
                    throw new UnknownChannelException(@"Channel (" + channel.GetUniqueID() + ") does not belong to this device!");
                }

                try
                {
                    ValidateDeviceConnection();
                    // unit is passed on unchecked, including null.
                    problems = _comManager.WriteEngineeringUnit(channel as IQuantumXChannel, unit);
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    HandleDeviceNotConnectedException();
                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });
                }
                catch (Exception exception)
                {
                    problems.Add(new UnexpectedError(this, channel, exception, SettingType.Assignment, null)
                    {
                        OriginalContext = "Problem setting unit!"
                    });
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// see <see cref="Device.SetCanChannelActivation"/>
        /// </summary>
        public override bool SetCanChannelActivation(List<Channel> canChannels, bool activate, out List<Problem> problems)
        {
            if (canChannels == null)
            {
                throw new ArgumentNullException(nameof(canChannels));
            }

            // Each channel must be a QuantumX CAN input or output; an empty list passes this check
            // and the one below.
            if (canChannels.Any(ch => !(ch is QuantumXCanInChannel) && !(ch is QuantumXCanOutChannel)))
            {
                throw new ArgumentException(@"Invalid channels have been provided!");
            }

            lock (SyncLock)
            {
                // Foreign channels are listed by ID, joined with ", ". For example, foreign
                // channels "A" and "B" give "Channel(s) (A, B) …". Aggregate never sees an empty
                // sequence, because this branch runs only when Any found at least one.
                if (canChannels.Any(ch => !IsChannelPartOfDevice(ch)))
                {
                    throw new UnknownChannelException(@"Channel(s) (" + canChannels.Where(ch => !IsChannelPartOfDevice(ch)).Select(ch => ch.GetUniqueID()).Aggregate((previousChannelId, nextChannelId) => previousChannelId + ", " + nextChannelId) + @") don't not belong to this device!");
                }

                problems = new List<Problem>();

                try
                {
                    ValidateDeviceConnection();
                    // The whole list, even an empty one, goes to _comManager in one write call.
                    problems = _comManager.WriteCanChannelActivation(canChannels, activate);
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    HandleDeviceNotConnectedException();
                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });
                }
                catch (Exception exception)
                {
                    problems.Add(new UnexpectedError(this, exception, SettingType.Assignment, null)
                    {
                        OriginalContext = "Problem setting CAN channel activation!"
                    });
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// see <see cref="Device.SetCanBusParameters"/>
        /// </summary>
        public override bool SetCanBusParameters(CanConnector canConnector, out List<Problem> problems)
        {
            if (canConnector == null)
            {
                throw new ArgumentNullException(nameof(canConnector));
            }
            if (!(canConnector is IQuantumXConnector))
            {
                throw new ArgumentException(@"Connector (" + canConnector.GetUniqueID() + @") does not implement the interface IQuantumXConnector!");
            }
            lock (SyncLock)
            {
                problems = new List<Problem>();
                try
                {
                    ValidateDeviceConnection();
                    // The null check below allows for this write returning null.
                    problems = _comManager.WriteCanBusParameters(canConnector);

                    // Connector settings are updated whenever the write returns any problem,
                    // warning or error; an empty or null list skips the update.
                    if (problems != null && problems.Any())
                    {
                        UpdateCanConnectorsSettings();
                    }

                    // The supply-voltage check runs only on devices that support it, once for each
                    // CAN input channel's sensor, and adds its findings to the same problems list.
                    if (IsCanBusSupplyVoltageSupported)
                    {
                        foreach (var ch in canConnector.Channels)
                        {
                            if (ch is CanInChannel canChannel)
                            {
                                CheckAndAddCanBusSupplyProblem(canChannel.Sensor, canConnector, problems);
                            }
                        }
                    }

                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    HandleDeviceNotConnectedException();
                    // An exception after the write keeps the write's problems in the list. The
                    // null guard covers a null result from WriteCanBusParameters.
                    if (problems == null)
                    {
                        problems = new List<Problem>();
                    }
                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });
                }
                catch (Exception exception)
                {
                    if (problems == null)
                    {
                        problems = new List<Problem>();
                    }
                    problems.Add(new UnexpectedError(this, exception, SettingType.Channel, null)
                    {
                        OriginalContext = "Problem setting CAN Bus parameters!"
                    });
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// see <see cref="Device.EnableRouting"/>
        /// </summary>
        public override bool EnableRouting(out List<Problem> problems)
        {
            // Routing methods neither lock nor validate the connection, and exceptions from
            // WriteRoutingEnabled propagate to the caller. An unsupported device gets a
            // ValueNotSetError naming the property and the intended value.
            if (!IsEnablingRoutingSupported)
            {
                problems = new List<Problem> { new ValueNotSetError(this, SettingType.Communication, "IsRoutingEnabled", "true") };
                return false;                
            }
            // Already enabled: success is returned without writing to the device.
            if (IsRoutingEnabled)
            {
                problems = new List<Problem>();
                return true; // is already enabled.
            }
            
            problems = _comManager.WriteRoutingEnabled(true);
            if (problems.HasError())
            {
                return false; // failed.
            }
            // The cached flag changes only after a write without errors, so a failed attempt
            // leaves it false and a later call writes again.
            IsRoutingEnabled = true;
            return true;
        }

        /// <summary>
        /// see <see cref="Device.DisableRouting"/>
        /// </summary>
        public override bool DisableRouting(out List<Problem> problems)
        {
            // Mirrors EnableRouting, reporting the intended value "false" when routing cannot be
            // switched.
            if (!IsEnablingRoutingSupported)
            {
                problems = new List<Problem> { new ValueNotSetError(this, SettingType.Communication, "IsRoutingEnabled", "false") };
                return false;
            }
            if (!IsRoutingEnabled)
            {
                problems = new List<Problem>();
                return true; // is already disabled.
            }
            
            // The device is written only when the cached flag says routing is on.
            problems = _comManager.WriteRoutingEnabled(false);
            if (problems.HasError())
            {
                return false; // failed.
            }
            // Updated only after an error-free write, which keeps the cache in step with the last
            // successful write.
            IsRoutingEnabled = false;
            return true; // successfully disabled.
        }

        /// <summary>
        /// Changing the connector type.
        /// </summary>
        public bool ChangingConnectorType(IQuantumXConnector quantumXConnector, ConnectorType connectorType, out List<Problem> problems)
        {
            // Only the connector is checked; connectorType is passed through as given.
            if (quantumXConnector == null)
            {
                throw new ArgumentNullException(nameof(quantumXConnector));
            }

            lock (SyncLock)
            {
                problems = new List<Problem>();
                try
                {
                    ValidateDeviceConnection();
                    // UpdateConnectorSettings runs after the write whatever the returned problems
                    // hold, so the connector object reflects the device after the change attempt.
                    problems = _comManager.ChangeConnectorType(quantumXConnector, connectorType);
                    UpdateConnectorSettings(quantumXConnector);
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exception)
                {
                    HandleDeviceNotConnectedException();
                    problems.Add(new CommunicationFailedError(this, SettingType.Communication, exception, null)
                    {
                        OriginalContext = "Device is not connected!",
                        OriginalMessage = exception.Message
                    });
                }
                catch (Exception exception)
                {
                    // The message includes the requested type's name, for example "Problem
                    // changing the connector type to X!" for a ConnectorType value X.
                    problems.Add(new UnexpectedError(this, exception, SettingType.Channel, null)
                    {
                        OriginalContext = $"Problem changing the connector type to {connectorType}!"
                    });
                }
                // Warnings from ChangeConnectorType do not make the method fail; only errors do.
                return !problems.HasError();
            }
        }

        #endregion
    }
}

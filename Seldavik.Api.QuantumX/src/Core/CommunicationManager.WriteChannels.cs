/*
 * Writes channel, signal, device-name, IP and CAN-activation settings to a QuantumX device as XML
 * fragments, each sent through FrameworkDllWrapper.WriteXmlSection under the device Uuid. The
 * channel and signal methods first look up the connector, require it to be an IQuantumXConnector
 * with a Position above zero, and then branch on the runtime type to a type-specific writer or XML
 * generator. Every method gathers failures in a List<Problem>, and the write results are merged
 * into it through AddToProblemList. Where a method updates the in-memory model (names,
 * IsActivated), it does so only when the list holds no error, and name changes then raise async
 * MessageBroker events. A null required argument throws instead of being reported as a problem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Messaging;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Core.Xml;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Signals;

namespace Seldavik.Api.QuantumX.Core
{
    /// <summary>
    /// This class manages everything to do with the communication between the
    /// channels, devices and the module framework.
    /// </summary>
    internal partial class CommunicationManager
    {
        #region MethodsSystemSettings

        #region Generic

        /// <summary>
        /// Writes settings for a channel to a QuantumX device 
        /// </summary>
        /// <param name="channel">The channel assigned to a connector.</param>
        internal List<Problem> WriteChannel(IQuantumXChannel channel)
        {
            // A null channel throws; every later failure is reported in the returned list instead.
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            List<Problem> problems = new List<Problem>();

            // The direct cast requires the IQuantumXChannel to also be a Channel; otherwise an
            // InvalidCastException is thrown before any check below.
            Connector connector = _device.FindConnector((Channel)channel);

            // The as-cast gives null both when no connector was found and when it is another
            // connector type, so both cases end in the TypeNotSupportedError branch.
            var quantumXConnector = connector as IQuantumXConnector;
            if (quantumXConnector != null)
            {
                // A Position of zero or below means the connector is not placed on the device, so
                // nothing is written and a ValueNotSetError is returned.
                if (quantumXConnector.Position > 0)
                {
                    // Analog-in, FBG and the three CAN channel types go to WriteChannelPrivate
                    // overloads, which append to the shared problems list rather than returning a
                    // new one.
                    if (channel is QuantumXAnalogInChannel)
                    {
                        this.WriteChannelPrivate(quantumXConnector, channel as QuantumXAnalogInChannel, problems);
                    }
                    else if (channel is QuantumXFbgChannel)
                    {
                        this.WriteChannelPrivate(quantumXConnector, channel as QuantumXFbgChannel, problems);
                    }
                    else if (channel is QuantumXAnalogOutChannel)
                    {
                        // Analog-out and digital channels are written as their whole connector;
                        // the list is replaced by WriteConnector's result, which loses nothing
                        // because it is still empty at this point.
                        problems = this.WriteConnector(quantumXConnector);
                    }
                    else if (channel is QuantumXDigitalChannel)
                    {
                        problems = this.WriteConnector(quantumXConnector);
                    }
                    else if (channel is QuantumXCanInChannel)
                    {
                        this.WriteChannelPrivate(quantumXConnector, channel as QuantumXCanInChannel, problems);
                    }
                    else if (channel is QuantumXCanOutChannel)
                    {
                        this.WriteChannelPrivate(quantumXConnector, channel as QuantumXCanOutChannel, problems);
                    }
                    else if (channel is QuantumXCanRawChannel)
                    {
                        this.WriteChannelPrivate(quantumXConnector, channel as QuantumXCanRawChannel, problems);
                    }
                    else
                    {
                        // Unknown channel types are reported as an OperationFailedError rather
                        // than thrown, unlike WriteSignal, which throws NotSupportedException.
                        problems.Add(new OperationFailedError(
                            _device, SettingType.Device,
                            channel.GetType().Name)
                        {
                            OriginalMessage = " virtual channels are not yet implemented"
                        });
                    }
                }
                else
                {
                    problems.Add(new ValueNotSetError(_device, connector,
                        SettingType.Connector, "Position", "> 0")
                    {
                        OriginalMessage = "Connector position is missing. The channel cannot be assigned."
                    });
                }
            }
            else
            {
                // connector may be null here and is passed to the error as it is.
                problems.Add(new TypeNotSupportedError(_device, connector, SettingType.Connector, "IQuantumXConnector")
                {
                    OriginalMessage = "Connector is not of type IQuantumXConnector. The channel cannot be assigned."
                });
            }

            // An empty list means the write raised no problem.
            return problems;
        }

        /// <summary>
        /// Activates or deactivates CAN channels at the module.
        /// </summary>
        /// <param name="canChannels">List of all CAN channels. Usually there is only one amplifier per CAN module.</param>
        /// <param name="activate">If set to <c>true</c> the CAN channels will be activated, otherwise deactivated.</param>
        /// <returns>List of problems emerged while writing the channel.</returns>
        internal List<Problem> WriteCanChannelActivation(List<Channel> canChannels, bool activate)
        {
            var problems = new List<Problem>();
            // Sorts the caller's list in place so that index 0 is the first channel in
            // ChannelComparer order. An empty list makes canChannels[0] throw
            // ArgumentOutOfRangeException.
            canChannels.Sort(DataComparer.ChannelComparer.CompareChannels);
            // Only the first channel's connector decides the target view for the whole batch, so
            // all channels are expected to share one module.
            var quantumXConnector = _device.FindConnector(canChannels[0]) as IQuantumXConnector;
            if (quantumXConnector == null)
            {
                throw new InvalidOperationException(
                    @"The connector of the first channel (0) is not an IQuantumXConnector.");
            }

            // The name serves as both the xPath argument and the wrapping element. For example, a
            // Connector view gives data "<Amplifier>…</Amplifier>", and any other view uses
            // "AdditionalConnector".
            var xmlViewName = quantumXConnector.XmlView == XmlViewType.Connector ? "Amplifier" : "AdditionalConnector";
            // The generator may add problems to the list, but the write below still happens
            // whatever it adds.
            var generateXml = GenerateCanChannelActivationXml(canChannels, activate, problems);
            string data = @"<" + xmlViewName + ">" + generateXml + @"</" + xmlViewName + ">";
            var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, quantumXConnector.XmlView, xmlViewName, data);
            // Device-side problems are merged into the same list so that the HasError check sees
            // both generation and write failures.
            AddToProblemList(problems, writeProblems, ProblemContextType.AdditionalFeature);

            // IsActivated is changed only when neither generation nor the device write reported an
            // error, so the model never claims a state the device rejected.
            if (!problems.HasError())
            {
                // CAN raw channels are filtered out and keep their IsActivated value.
                foreach (var channel in canChannels.Where(ch => ch is QuantumXCanInChannel || ch is QuantumXCanOutChannel))
                {
                    // The channel is tested against the CanInChannel base and then cast to
                    // QuantumXCanInChannel; the filter above guarantees it is one of the two
                    // QuantumX CAN types.
                    var inChannel = channel as CanInChannel;
                    if (inChannel != null)
                    {
                        ((QuantumXCanInChannel)inChannel).IsActivated = activate;
                    }
                    else
                    {
                        // Reached only when the channel is not a CanInChannel, i.e. a
                        // QuantumXCanOutChannel from the filter.
                        var outChannel = channel as CanOutChannel;
                        if (outChannel != null)
                        {
                            ((QuantumXCanOutChannel)outChannel).IsActivated = activate;
                        }
                    }
                }
            }

            // Holds the generation problems and the device-write problems together.
            return problems;
        }

        /// <summary>
        /// Changes the IP of the device.
        /// </summary>
        /// <param name="ip">The new IP string.</param>
        /// <param name="subnetMask"> The network mask.</param>
        /// <param name="isDhcp">If set to <c>true</c> use DHCP, otherwise static.</param>
        /// <param name="gateWay">The default gateway.</param>
        /// <param name="tcpPort">The TCP port.</param>
        /// <param name="interfaceName">The network interface.</param>
        /// <returns>
        /// List of  problems.
        /// </returns>
        internal List<Problem> ChangeIp(string ip, string subnetMask, bool isDhcp, string gateWay, uint tcpPort, string interfaceName)
        {
            // Only ip is checked, and an empty or whitespace string also throws
            // ArgumentNullException; the other parameters go to the generator unchecked.
            if (string.IsNullOrWhiteSpace(ip))
            {
                throw new ArgumentNullException("ip");
            }

            // Both the path and the XML come from the device data manager and are written to the
            // ComSettings view, not to a connector view.
            var xPath = _xmlDeviceDataManager.GetModuleIpAdressXPath();
            var xmlData = _xmlDeviceDataManager.GenerateModuleIpAddressXml(ip, subnetMask, isDhcp, gateWay, tcpPort, interfaceName);
            var problemList = new List<Problem>();
            // When the generator yields empty or whitespace XML, nothing is written and an empty
            // list is returned.
            if (!string.IsNullOrWhiteSpace(xmlData))
            {
                List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.ComSettings, xPath, xmlData);

                // No in-memory state is updated and no event is raised here, unlike
                // WriteDeviceName.
                AddToProblemList(problemList, parametrizationProblems, ProblemContextType.AdditionalFeature);
            }

            return problemList;
        }

        /// <summary>
        /// Writes the name of the device.
        /// </summary>
        /// <param name="name">The device name.</param>
        internal List<Problem> WriteDeviceName(string name)
        {
            // Empty or whitespace names throw the same ArgumentNullException as null.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException("name");
            }

            var problemList = new List<Problem>();

            // The name is written to the System view through the device data manager's path.
            var xPath = _xmlDeviceDataManager.GetModuleNameXPath();
            var xmlData = _xmlDeviceDataManager.GenerateModuleNameXml(name);
            // Empty or whitespace generated XML skips the write and returns an empty list without
            // renaming the device.
            if (!string.IsNullOrWhiteSpace(xmlData))
            {
                var parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.System, xPath, xmlData);
                AddToProblemList(problemList, parametrizationProblems, ProblemContextType.AdditionalFeature);

                // The local name changes only after the device accepted the write, so both sides
                // stay consistent.
                if (!problemList.HasError())
                {
                    // The old name is captured before overwriting so that the event carries both
                    // values; renaming "Rig A" to "Rig B" raises an event with old "Rig A" and new
                    // "Rig B".
                    var oldName = this._device.Name;
                    this._device.Name = name;
                    // Raised asynchronously with ChangeReason.User, so listeners may run after
                    // this method has returned.
                    MessageBroker.RaiseDeviceNameChangedAsync(this._device, new DeviceNameEventArgs(this._device.GetUniqueID(), oldName, name, ChangeReason.User));
                }
            }

            return problemList;
        }

        /// <summary>
        /// Writes the name of the channel.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="channelName">The channel name.</param>
        internal List<Problem> WriteChannelName(IQuantumXChannel channel, string channelName)
        {
            // A null channel throws; a missing or unplaced connector is reported as a problem.
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            List<Problem> problems = new List<Problem>();

            // The channel's assigned connector supplies the XmlView and, for several types, the
            // XPath.
            var connector = _device.FindConnector((Channel)channel);

            IQuantumXConnector quantumXConnector = connector as IQuantumXConnector;
            if (quantumXConnector != null)
            {
                if (quantumXConnector.Position > 0)
                {
                    // isSignalNameSet marks the types whose channel name is mirrored onto their
                    // signal: FBG, analog out, digital, CAN out and CAN raw. Analog-in and CAN-in
                    // leave their signal names untouched.
                    string xPath = null;
                    string xmlData = null;
                    bool isSignalNameSet = false;

                    if (channel is QuantumXAnalogInChannel)
                    {
                        xPath = _xmlChannelDataManager.GetAnalogInChannelXPath(quantumXConnector);
                        // Generators may append problems and return empty XML, which stops the
                        // method at the check below.
                        xmlData = _xmlChannelDataManager.GenerateAnalogInChannelNameXml(channelName, problems);
                    }
                    else if (channel is QuantumXFbgChannel)
                    {
                        var fbgChannel = channel as QuantumXFbgChannel;
                        // The FBG path is built from both the channel and the connector through a
                        // static helper.
                        xPath = XmlChannelDataManager.GetFbgChannelXPath(fbgChannel, quantumXConnector);
                        xmlData = _xmlChannelDataManager.GenerateFbgChannelNameXml(fbgChannel, channelName, problems);
                        isSignalNameSet = true;
                    }
                    else if (channel is QuantumXAnalogOutChannel)
                    {
                        xPath = _xmlChannelDataManager.GetAnalogOutChannelXPath(quantumXConnector);
                        xmlData = _xmlChannelDataManager.GenerateAnalogOutChannelNameXml(channelName, problems);
                        isSignalNameSet = true;
                    }
                    else if (channel is QuantumXDigitalChannel)
                    {
                        xPath = _xmlChannelDataManager.GetDigitalChannelXPath(quantumXConnector);
                        // The connector is passed as QuantumXDigitalConnector, which becomes null
                        // if it is any other connector type.
                        xmlData = _xmlChannelDataManager.GenerateDigitalChannelNameXml(quantumXConnector as QuantumXDigitalConnector, channelName, problems);
                        isSignalNameSet = true;
                    }
                    else if (channel is QuantumXCanInChannel)
                    {
                        var canIn = channel as QuantumXCanInChannel;
                        xPath = _xmlChannelDataManager.GetCanInChannelXPath(canIn);
                        xmlData = _xmlChannelDataManager.GenerateCanInChannelNameXml(canIn, channelName, problems);
                    }
                    else if (channel is QuantumXCanOutChannel)
                    {
                        var canOut = channel as QuantumXCanOutChannel;
                        xPath = _xmlChannelDataManager.GetCanOutChannelXPath(canOut);
                        xmlData = _xmlChannelDataManager.GenerateCanOutChannelNameXml(canOut, channelName, problems);
                        isSignalNameSet = true;
                    }
                    else if (channel is QuantumXCanRawChannel)
                    {
                        var canRaw = channel as QuantumXCanRawChannel;
                        xPath = _xmlChannelDataManager.GetCanRawChannelXPath(canRaw);
                        xmlData = _xmlChannelDataManager.GenerateCanRawChannelNameXml(canRaw, channelName, problems);
                        isSignalNameSet = true; // there is only always one signal per CAN-Raw-Channel
                    }
                    else
                    {
                        // For an unsupported type xmlData stays null, so the check below returns
                        // with just this problem.
                        problems.Add(new OperationFailedError(
                            _device, SettingType.Device,
                            channel.GetType().Name)
                        {
                            OriginalMessage = " virtual channels are not yet implemented"
                        });
                    }

                    // Null or empty XML skips the device write and leaves the model unchanged,
                    // returning whatever problems were gathered so far.
                    if (string.IsNullOrEmpty(xmlData))
                    {
                        return problems;
                    }

                    // Written to the connector's own view (XmlView) at the type-specific path.
                    var parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, quantumXConnector.XmlView, xPath, xmlData);
                    // Device problems are tagged with the ChannelAssignment context and the
                    // connector.
                    this.AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, quantumXConnector);

                    // On any error the local name is not changed and no event is raised.
                    if (problems.HasError())
                    {
                        return problems;
                    }

                    var channelAsChannel = (Channel)channel;
                    // Set only after the device accepted the name.
                    channelAsChannel.Name = channelName;
                    MessageBroker.RaiseChannelNameChangedAsync(_device, new ChannelsEventArgs(_device.GetUniqueID(),
                        new List<string> { channelAsChannel.GetUniqueID() }, ChangeReason.User));

                    // Types with several signals, or whose signals carry their own names, stop
                    // here after the channel event.
                    if (!isSignalNameSet)
                    {
                        return problems;
                    }

                    // There is always exactly one signal
                    channelAsChannel.Signals[0].Name = channelName;
                    // Signals[0] is assumed to exist; an empty Signals collection would throw
                    // after the channel was already renamed and announced.
                    MessageBroker.RaiseSignalNameChangedAsync(_device, new SignalsEventArgs(_device.GetUniqueID(), new List<string> { channelAsChannel.Signals[0].GetUniqueID() }, ChangeReason.User));
                }
                else
                {
                    // Same position rule as WriteChannel, with a message naming the channel name.
                    problems.Add(new ValueNotSetError(_device, connector,
                        SettingType.Connector, "Position", "> 0")
                    {
                        OriginalMessage = "Connector position is missing. The channel name cannot be assigned."
                    });
                }
            }
            else
            {
                // connector may be null here when no connector was found.
                problems.Add(new TypeNotSupportedError(_device, connector, SettingType.Connector, "IQuantumXConnector")
                {
                    OriginalMessage = "Connector is not of type IQuantumXConnector. The channel name cannot be assigned."
                });
            }

            // Reached from the two connector-error branches; the success paths return earlier.
            return problems;
        }

        /// <summary>
        /// Writes the settings for a signal.
        /// </summary>
        /// <param name="signal">The signal.</param>
        internal List<Problem> WriteSignal(IQuantumXSignal signal)
        {
            // A null signal throws; the cast below likewise throws if the signal is not a Signal.
            if (signal == null)
            {
                throw new ArgumentNullException("signal");
            }

            List<Problem> problems = new List<Problem>();

            // The signal's connector is looked up directly, not through its channel.
            Connector connector = this._device.FindConnector((Signal)signal);

            var quantumXConnector = connector as IQuantumXConnector;
            if (quantumXConnector != null)
            {
                if (quantumXConnector.Position > 0)
                {
                    if (signal is QuantumXAnalogInSignal)
                    {
                        var analogIn = (QuantumXAnalogInSignal)signal;
                        // The auto filter step runs before WriteSignalPrivate and shares its
                        // problem list, so its problems come before the write's.
                        if (analogIn.UseAutoFilter)
                        {
                            this.ApplyAutoFilter(analogIn, problems);
                        }

                        this.WriteSignalPrivate(quantumXConnector, analogIn, problems);
                    }
                    else if (signal is QuantumXFbgSignal)
                    {
                        var fbgIn = (QuantumXFbgSignal)signal;
                        // FBG signals follow the same auto-filter-then-write order as analog-in
                        // signals.
                        if (fbgIn.UseAutoFilter)
                        {
                            this.ApplyAutoFilter(fbgIn, problems);
                        }

                        this.WriteSignalPrivate(quantumXConnector, fbgIn, problems);
                    }
                    else if (signal is QuantumXAnalogOutSignal)
                    {
                        // Analog-out, digital, CAN-in and CAN-raw signals have no auto-filter
                        // step.
                        this.WriteSignalPrivate(quantumXConnector, signal as QuantumXAnalogOutSignal, problems);
                    }
                    else if (signal is QuantumXDigitalSignal)
                    {
                        this.WriteSignalPrivate(quantumXConnector, signal as QuantumXDigitalSignal, problems);
                    }
                    else if (signal is QuantumXCanInSignal)
                    {
                        this.WriteSignalPrivate(quantumXConnector, signal as QuantumXCanInSignal, problems);
                    }
                    else if (signal is QuantumXCanRawSignal)
                    {
                        this.WriteSignalPrivate(quantumXConnector, signal as QuantumXCanRawSignal, problems);
                    }
                    else
                    {
                        // Any signal type not listed above, including CAN-out signals, throws
                        // instead of adding a problem.
                        throw new NotSupportedException();
                    }
                }
                else
                {
                    // An unplaced connector stops the write before any type dispatch, so even
                    // unsupported types are reported as a problem here rather than thrown.
                    problems.Add(new ValueNotSetError(this._device, connector,
                        SettingType.Connector, "Position", "> 0")
                    {
                        OriginalMessage = "Connector position is missing. The signal cannot be assigned."
                    });
                }
            }
            else
            {
                // connector may be null here when the lookup found none.
                problems.Add(new TypeNotSupportedError(this._device, connector, SettingType.Connector, "IQuantumXConnector")
                {
                    OriginalMessage = "Connector is not of type IQuantumXConnector. The signal cannot be assigned."
                });
            }

            return problems;
        }

        /// <summary>
        /// Writes the name of a signal.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="signalName">The signal name.</param>
        internal List<Problem> WriteSignalName(IQuantumXSignal signal, string signalName)
        {
            if (signal == null)
            {
                throw new ArgumentNullException("signal");
            }

            var problems = new List<Problem>();

            // The owning channel is needed both for the CAN XML generators and for mirroring the
            // name onto the channel.
            var connector = this._device.FindConnector((Signal)signal);
            var channel = this._device.FindChannel((Signal)signal);

            var quantumXConnector = connector as IQuantumXConnector;
            if (quantumXConnector != null)
            {
                if (quantumXConnector.Position > 0)
                {
                    // Each branch below either assigns both variables or throws, which satisfies
                    // definite assignment.
                    string xPath, xmlData;

                    // The name is mirrored onto the channel for FBG, analog-out, digital and
                    // CAN-raw signals, not for analog-in or CAN-in signals.
                    bool isChannelNameToSet = false;
                    var analogInSignal = signal as QuantumXAnalogInSignal;
                    if (analogInSignal != null)
                    {
                        xPath = this._xmlSignalDataManager.GetAnalogInSignalXPath(quantumXConnector, analogInSignal);
                        xmlData = this._xmlSignalDataManager.GenerateAnalogInSignalNameXml(analogInSignal, signalName, problems);
                    }
                    else
                    {
                        var fbgSignal = signal as QuantumXFbgSignal;
                        if (fbgSignal != null)
                        {
                            xPath = this._xmlSignalDataManager.GetFbgSignalXPath(quantumXConnector, fbgSignal);
                            xmlData = this._xmlSignalDataManager.GenerateFbgSignalNameXml(fbgSignal, signalName, problems);
                            isChannelNameToSet = true;
                        }
                        else if (signal is QuantumXAnalogOutSignal)
                        {
                            // For analog-out signals the name is written through the channel's
                            // path and channel-name XML, so the device stores a single name for
                            // both.
                            xPath = this._xmlChannelDataManager.GetAnalogOutChannelXPath(quantumXConnector);
                            xmlData = this._xmlChannelDataManager.GenerateAnalogOutChannelNameXml(signalName, problems);
                            isChannelNameToSet = true;
                        }
                        else if (signal is QuantumXDigitalSignal)
                        {
                            xPath = this._xmlSignalDataManager.GetDigitalSignalXPath(quantumXConnector, signal);
                            xmlData = this._xmlSignalDataManager.GenerateDigitalSignalNameXml(signal as QuantumXDigitalSignal, signalName, problems);
                            isChannelNameToSet = true;
                        }
                        else if (signal is QuantumXCanInSignal)
                        {
                            // CAN-in signal names are written under the channel's path; the cast
                            // gives null if the found channel is another type.
                            xPath = this._xmlChannelDataManager.GetCanInChannelXPath(channel as QuantumXCanInChannel);
                            xmlData = this._xmlChannelDataManager.GenerateCanInSignalNameXml(channel as QuantumXCanInChannel, signalName, problems);
                        }
                        else if (signal is QuantumXCanRawSignal)
                        {
                            // CAN-raw signal names reuse the channel-name generator, so this write
                            // renames the channel on the device too.
                            xPath = this._xmlChannelDataManager.GetCanRawChannelXPath(channel as QuantumXCanRawChannel);
                            xmlData = this._xmlChannelDataManager.GenerateCanRawChannelNameXml(channel as QuantumXCanRawChannel, signalName, problems);
                            isChannelNameToSet = true; // there is only always one signal per CAN-Raw-Channel
                        }
                        else
                        {
                            throw new NotSupportedException();
                        }
                    }

                    // Empty XML skips the write and leaves both names unchanged, returning only
                    // the generator's problems.
                    if (!string.IsNullOrEmpty(xmlData))
                    {
                        var parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, quantumXConnector.XmlView, xPath, xmlData);
                        // Device problems are tagged with SignalAssignment and the connector.
                        this.AddToProblemList(problems, parametrizationProblems, ProblemContextType.SignalAssignment, quantumXConnector);

                        // The signal and channel names are updated only when the whole list is
                        // error-free.
                        if (!problems.HasError())
                        {
                            var signalAsSignal = signal as Signal;
                            // The as-cast gives null if the signal is not a Signal, which would
                            // throw here.
                            signalAsSignal.Name = signalName;
                            MessageBroker.RaiseSignalNameChangedAsync(this._device, new SignalsEventArgs(this._device.GetUniqueID(), new List<string> { signalAsSignal.GetUniqueID() }, ChangeReason.User));

                            if (isChannelNameToSet)
                            {
                                // there is always exactly one signal

                                channel.Name = signalName;
                                // channel comes from FindChannel and is renamed in place just
                                // above; a null channel would throw after the signal event was
                                // already raised.
                                MessageBroker.RaiseChannelNameChangedAsync(this._device, new ChannelsEventArgs(this._device.GetUniqueID(), new List<string> { channel.GetUniqueID() }, ChangeReason.User));
                            }
                        }
                    }
                }
                else
                {
                    // An unplaced connector is reported before any type dispatch, so unsupported
                    // types do not throw in this case.
                    problems.Add(new ValueNotSetError(this._device, connector,
                        SettingType.Connector, "Position", "> 0")
                    {
                        OriginalMessage = "Connector position is missing. The signal name cannot be assigned."
                    });
                }
            }
            else
            {
                // connector may be null here when the lookup found none.
                problems.Add(new TypeNotSupportedError(this._device, connector, SettingType.Connector, "IQuantumXConnector")
                {
                    OriginalMessage = "Connector is not of type IQuantumXConnector. The signal name cannot be assigned."
                });
            }

            // Returned on every path that does not throw NotSupportedException.
            return problems;
        }

        #endregion // Generic

        #endregion // MethodsSystemSettings
    }
}

/*
 * Turns settings held in the in-memory device model into XML fragments through the XML data
 * managers, and writes them to the QuantumX through FrameworkDllWrapper, always addressing the
 * device by its Uuid. Framework ParametrizationProblems are merged by AddToProblemList into the
 * caller's Problem list, so errors and warnings are returned instead of thrown, except for
 * argument and connector-type checks. Both sample-rate mode writes switch all standard connectors
 * off first and stop if that step reports an error. The private write overloads are chosen by the
 * static type of the channel or signal argument, and several of them call a ReadAndReflect method
 * afterwards with the same problems list. The activation XML builders group consecutive channels
 * by connector address and wrap each group in connector start and end tags.
 */
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Core.Xml;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.QuantumX.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Seldavik.Api.QuantumX.Core
{
    /// <summary>
    /// Class responsible for communication with the device.
    /// </summary>
    internal partial class CommunicationManager
    {
        /// <summary>
        /// Calls a method on the QuantumX.
        /// </summary>
        /// <param name="controlName">Name of the method to be called.</param>
        /// <param name="parameters">List of parameters in XML notation.</param>
        internal void ExecuteWriteControl(string controlName, List<string> parameters)
        {
            // A blank or whitespace-only name is rejected here too, and it raises
            // ArgumentNullException, not ArgumentException.
            if (String.IsNullOrWhiteSpace(controlName))
            {
                throw new ArgumentNullException("controlName");
            }
            // An empty list is accepted and passes an empty array, so a control without parameters
            // is still executed.
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // The parameter strings go to the framework as a plain array, one item each; unlike
            // ExecuteReadControl, they are not merged into one XML document.
            FrameworkDllWrapper.ExecuteControl(_device.Uuid, controlName, parameters.ToArray());
        }

        /// <summary>
        /// Calls a method on the QuantumX.
        /// </summary>
        /// <param name="controlName">Name of the method to be called.</param>
        /// <param name="parameters">List of parameters in XML notation.</param>
        /// <returns>XML response parameter list</returns>
        internal string ExecuteReadControl(string controlName, List<string> parameters)
        {
            if (String.IsNullOrWhiteSpace(controlName))
            {
                throw new ArgumentNullException("controlName");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Despite its name, this variable holds the request parameters joined into one XML
            // string; the framework's XML reply is the value returned on the next line.
            string responseParameterXml = ControlXmlConverter.ToXmlParameters(parameters.ToArray());
            return FrameworkDllWrapper.ExecuteControlXml(_device.Uuid, controlName, responseParameterXml);
        }

        /// <summary>
        /// Writes the extended sample rate mode for all connectors that are currently used.
        /// </summary>
        /// <returns>A problem list. Must be nonnull.</returns>
        internal List<Problem> WriteExtendedSampleRateModeConnectors(List<IQuantumXConnector> connectorsForExtendedSampleRate)
        {
            // Switch off all standard connectors
            List<Problem> problems = WriteAllStandardConnectorsOff();
            // If switching the connectors off produced an error, the mode is not written at all,
            // and the caller receives only the switch-off problems.
            if (problems.HasError())
            {
                return problems;
            }

            // The trailing 1 is the mode value written for the given connectors;
            // WriteNormalSampleRateModeForAllConnectors passes 0 to the same generator. Only the
            // connectors in the list are included.
            string extendedSampleRateModeXml = _xmlConnectorDataManager.GenerateExtendedSampleRateModeXml(connectorsForExtendedSampleRate, 1);
            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlView(_device.Uuid, XmlViewType.Connector, extendedSampleRateModeXml);
            // Framework problems are appended to the list that already holds any non-error results
            // of the switch-off step, so one list reports both steps.
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.AdditionalFeature);
            return problems;
        }

        /// <summary>
        /// Writes the normal sample rate mode for all connectors.
        /// </summary>
        /// <returns>A problem list. Must be nonnull.</returns>
        internal List<Problem> WriteNormalSampleRateModeForAllConnectors()
        {
            // Switch off all standard connectors
            List<Problem> problems = WriteAllStandardConnectorsOff();
            if (problems.HasError())
            {
                return problems;
            }

            // Unlike the extended mode, every standard connector of the device is included here,
            // not a subset chosen by the caller.
            List<IQuantumXConnector> allConnectors = _device.GetAllStandardConnectors();
            string normalSampleRateModeXml = _xmlConnectorDataManager.GenerateExtendedSampleRateModeXml(allConnectors, 0);
            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlView(_device.Uuid, XmlViewType.Connector, normalSampleRateModeXml);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.AdditionalFeature);
            return problems;
        }

        /// <summary>
        /// Writes to the same XPath that ReadDigitalIoInputThreshold reads, in the
        /// AdditionalConnector view, so a value written here is the one read back there.
        /// </summary>
        internal List<Problem> WriteDigitalIoInputThreshold(DigitalIoInputThreshold inputThreshold)
        {
            string xpath = _xmlDeviceDataManager.GetDigitalIoInputThresholdXPath();
            string xmlNodeData = _xmlDeviceDataManager.GenerateDigitalIoInputThresholdXml(inputThreshold);
            return WriteXmlSection(xpath, xmlNodeData, XmlViewType.AdditionalConnector);
        }

        /// <summary>
        /// Reads the section written by WriteDigitalIoInputThreshold and lets the device data
        /// manager parse it into a threshold object.
        /// </summary>
        internal DigitalIoInputThreshold ReadDigitalIoInputThreshold()
        {
            // read the intput threshold in the xmlview 'Additional'
            string xpath = _xmlDeviceDataManager.GetDigitalIoInputThresholdXPath();
            string xml = this.ReadXmlSection(XmlViewType.AdditionalConnector, xpath);

            // generate intput threshold object
            return _xmlDeviceDataManager.GetDigitalIoInputThreshold(xml);
        }

        /// <summary>
        /// Writes the state of the isochronous flag.
        /// </summary>
        /// <param name="isoSignal">The channel, input or output signal to which the flag belongs to. Must be nonnull.</param>
        /// <param name="isIsochronous">True: Flag is set, otherwise not.</param>
        /// <returns>A problem list. Must be nonnull.</returns>
        internal List<Problem> WriteIsochronousFlag(IQuantumXIsochronousSignal isoSignal, bool isIsochronous)
        {
            // The 'as' cast yields null when the argument is not a Signal; FindConnector then gets
            // null, and the exception text below leaves out the signal ID.
            Signal signal = isoSignal as Signal;
            string xpath = _xmlSignalDataManager.GetSignalXPath(isoSignal);
            IQuantumXConnector connector = _device.FindConnector(signal) as IQuantumXConnector;
            if (connector == null)
            {
                // A missing or non-QuantumX connector is treated as a programming error and
                // thrown, not added to the problem list.
                throw new InvalidOperationException("The connector of the signal " + (signal == null ? "" : "(" + signal.GetUniqueID() + ")") + ") must implement the interface IQuantumXConnector!");
            }

            List<Problem> problems = new List<Problem>();
            string isochronousFlag = TagConverter.ToElement("RtAvailable", isIsochronous);
            // The flag is written as an RtAvailable element into the Output node below the
            // signal's XPath.
            string xpathOutput = xpath + "/Output";
            // The XML view comes from the connector, so the same signal XPath is resolved in
            // whichever view that connector type uses.
            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpathOutput, isochronousFlag);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.AdditionalFeature);
            return problems;
        }

        /// <summary>
        /// Reads the state of the isochronous flag.
        /// </summary>
        /// <param name="isoSignal">The channel, input or output signal to which the flag belongs to. Must be nonnull.</param>
        /// <returns>True: Flag is set, otherwise not.</returns>
        internal bool ReadIsochronousFlag(IQuantumXIsochronousSignal isoSignal)
        {
            Signal signal = isoSignal as Signal;
            string xpath = _xmlSignalDataManager.GetSignalXPath(isoSignal);
            IQuantumXConnector connector = _device.FindConnector(signal) as IQuantumXConnector;
            if (connector == null)
            {
                throw new InvalidOperationException("The connector of the signal (" + (signal == null ? "" : "(" + signal.GetUniqueID() + ")") + ") must implement the interface IQuantumXConnector!");
            }

            // The read goes one level deeper than the write, straight to the RtAvailable element,
            // so the response root is the flag itself.
            string xpathOutput = xpath + "/Output/RtAvailable";
            string response = FrameworkDllWrapper.ReadXmlSection(_device.Uuid, connector.XmlView, xpathOutput);
            // XDocument.Parse throws if the framework's response is not well-formed XML; the root
            // element's text is then converted to bool.
            XDocument xDoc = XDocument.Parse(response);
            return xDoc.Root.Value<bool>();
        }

        internal List<Problem> WriteInputSignalReference(IInputSignalReference channel, int inputPosition, QuantumXDevice inputSignalDevice, IQuantumXSignal inputSignal)
        {
            // Only the channel is checked here; inputSignalDevice and inputSignal are dereferenced
            // later without a null check.
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            List<Problem> problems = new List<Problem>();
            Connector connector = _device.FindConnector(channel as Channel);
            IQuantumXConnector qxConnector = connector as IQuantumXConnector;
            if (qxConnector == null)
            {
                // Validation failures are recorded as problems instead of thrown. The else-if
                // chain records at most one of them, and nothing is written to the device when any
                // of them applies.
                problems.Add(new TypeNotSupportedError(_device, connector, SettingType.Core, "IQuantumXConnector") { OriginalMessage = "Connector is not of type IQuantumXConnector. The input signal reference cannot be assigned." });
            }

            else if (qxConnector.Position <= 0)
            {
                // A position of zero or below counts as not set.
                problems.Add(new ValueNotSetError(_device, connector, SettingType.Core, "Position", "> 0") { OriginalMessage = "Connector position is missing. The input signal reference cannot be assigned."});
            }

            else if (qxConnector is QuantumXDigitalConnector && (qxConnector as QuantumXDigitalConnector).Direction != DirectionType.Out)
            {
                // The handle joins the input device's Uuid, as 12 uppercase hex digits, with the
                // signal reference. For example, Uuid 0x1A2B gives "000000001A2B, " followed by
                // the reference. It is reported as the value that could not be set on a digital
                // connector whose direction is not Out.
                string inputSignalHandle = inputSignalDevice.Uuid.ToString("X12") + ", " + inputSignal.SignalReference;
                problems.Add(new ValueNotSetError(_device, channel as Channel, SettingType.Application, "InputSignalReference", inputSignalHandle) { OriginalMessage = "The given QuantumXDigitalConnector has not the direction DirectionType.Out. The input signal reference cannot be assigned." });
            }

            else
            {
                // Reached only when the connector is a QuantumX connector with a positive position
                // and is either not digital or digital with direction Out.
                string xpath = _xmlChannelDataManager.GetInputSignalReferenceXPath(channel, inputPosition);
                string xmlNodeData = _xmlChannelDataManager.GenerateInputSignalReferenceXml(inputPosition, inputSignalDevice, inputSignal);
                List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, qxConnector.XmlView, xpath, xmlNodeData);
                AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, qxConnector);

                // The channel object is updated only when the device reported no error, so the
                // model changes only if the device accepted the reference; warnings do not block
                // this.
                if (!problems.HasError())
                {
                    // The model stores the input device's serial number, while the XML written
                    // above was generated from the device object itself.
                    channel.InputModuleReference = inputSignalDevice.SerialNo;
                    channel.InputSignalReference = inputSignal.SignalReference;
                }
            }
            return problems;
        }

        internal List<Problem> WriteRemoveInputSignalReference(IInputSignalReference channel, int inputPosition)
        {
            // Unlike WriteInputSignalReference, this method returns right after the type and
            // position checks, and it does not check the channel for null.
            List<Problem> problems = new List<Problem>();
            Connector connector = _device.FindConnector(channel as Channel);
            IQuantumXConnector qxConnector = connector as IQuantumXConnector;
            if (qxConnector == null)
            {
                problems.Add(new TypeNotSupportedError(_device, connector, SettingType.Core, "IQuantumXConnector") { OriginalMessage = "Connector is not of type IQuantumXConnector. The input signal reference cannot be assigned." });
                return problems;
            }
            // Only a position of exactly 0 stops the removal here.
            if (qxConnector.Position == 0)
            {
                problems.Add(new ValueNotSetError(_device, connector, SettingType.Core, "Position", "> 0") { OriginalMessage = "Connector position is missing. The input signal reference cannot be assigned." });
                return problems;
            }
            // This check records a problem but does not return, so the clearing XML below is still
            // written.
            if (qxConnector is QuantumXDigitalConnector && (qxConnector as QuantumXDigitalConnector).Direction != DirectionType.Out)
            {
                problems.Add(new ValueNotSetError(_device, qxConnector as Connector, SettingType.Core, "Direction", (qxConnector as QuantumXDigitalConnector).Direction.ToString()) { OriginalMessage = "The given QuantumXDigitalConnector doesn't have the direction DirectionType.Out. The input signal reference cannot be assigned." });
            }

            string xpath = _xmlChannelDataManager.GetInputSignalReferenceXPath(channel, inputPosition);
            // Passing null for both device and signal produces the XML for an unassigned input at
            // this position, which is how the reference is cleared on the device.
            string xmlNodeData = _xmlChannelDataManager.GenerateInputSignalReferenceXml(inputPosition, null, null);
            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, qxConnector.XmlView, xpath, xmlNodeData);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, qxConnector);

            if (!problems.HasError())
            {
                // The model references are reset to empty strings only if the whole list,
                // including any problem recorded above, contains no error.
                channel.InputModuleReference = "";
                channel.InputSignalReference = "";
            }
            return problems;
        }

        private void WriteChannelPrivate(IQuantumXConnector connector, QuantumXAnalogInChannel qxAnalogInChannel, List<Problem> problems)
        {
            string xpath = _xmlChannelDataManager.GetAnalogInChannelXPath(connector);
            // The generator can add its own problems to the list before anything is sent to the
            // device.
            string xmlNodeData = _xmlChannelDataManager.GenerateAnalogInChannelXml(qxAnalogInChannel, problems);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, connector);

            // Called after the write whatever the framework returned, so the analog channel object
            // is refreshed from the module even when the write reported errors.
            ReadAndReflectChannelModuleData(connector, qxAnalogInChannel, problems);
        }

        private void WriteChannelPrivate(IQuantumXConnector connector, QuantumXFbgChannel qxFbgChannel, List<Problem> problems)
        {
            // The static XPath helper takes both the channel and the connector, since the path
            // depends on the channel and not only on its connector.
            string xpath = XmlChannelDataManager.GetFbgChannelXPath(qxFbgChannel, connector);
            string xmlNodeData = _xmlChannelDataManager.GenerateFbgChannelXml(qxFbgChannel, problems);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, connector);

            this.ReadAndReflectChannelModuleData(connector, qxFbgChannel, problems);
        }

        /// <summary>
        /// Writes all FBG channels of one connector as a single section, so the device receives the
        /// full channel set in one call instead of one call per channel.
        /// </summary>
        private void WriteChannelsPrivate(IQuantumXConnector connector, List<QuantumXFbgChannel> quantumXFbgChannels, List<Problem> problems)
        {
            // Fiber-Bragg grating
            string xpath = _xmlConnectorDataManager.GetAdditionalConnectorXPath(connector.XmlAddressPosition);
            // The Mode element with choice "Fiber" wraps one Fiber element holding every channel's
            // XML in list order; tags close in reverse order so the nesting stays valid. An empty
            // list still writes an empty Fiber mode.
            StringBuilder xmlNodeData = new StringBuilder();
            xmlNodeData.Append(TagConverter.ToStartTag("Mode", "choice", "Fiber"));
            xmlNodeData.Append(TagConverter.ToStartTag("Fiber"));
            foreach (QuantumXFbgChannel qxFbgChannel in quantumXFbgChannels)
            {
                xmlNodeData.Append(_xmlChannelDataManager.GenerateFbgChannelXml(qxFbgChannel, problems));
            }
            xmlNodeData.Append(TagConverter.ToEndTag("Fiber"));
            xmlNodeData.Append(TagConverter.ToEndTag("Mode"));
            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData.ToString());
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, connector);

            // Reads back data for the whole channel list in one step, matching the single write
            // above.
            ReadAndReflectChannelsModuleData(connector, quantumXFbgChannels, problems);
        }

        private void WriteChannelPrivate(IQuantumXConnector connector, QuantumXCanInChannel qxCanInChannel, List<Problem> problems)
        {
            // The CAN input XPath is derived from the channel alone, and unlike the analog and FBG
            // overloads, no module data is read back afterwards.
            string xpath = _xmlChannelDataManager.GetCanInChannelXPath(qxCanInChannel);
            string xmlNodeData = _xmlChannelDataManager.GenerateCanInChannelXml(qxCanInChannel, problems);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, connector);
        }

        private void WriteChannelPrivate(IQuantumXConnector connector, QuantumXCanRawChannel qxCanRawChannel, List<Problem> problems)
        {
            // Same pattern as the CAN input overload: write the channel section and merge the
            // problems, with no read-back.
            string xpath = _xmlChannelDataManager.GetCanRawChannelXPath(qxCanRawChannel);
            string xmlNodeData = _xmlChannelDataManager.GenerateCanRawChannelXml(qxCanRawChannel, problems);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, connector);
        }

        private void WriteChannelPrivate(IQuantumXConnector connector, QuantumXCanOutChannel qxCanOutChannel, List<Problem> problems)
        {
            // The CAN output channel is written in the same way as the CAN input and raw channels,
            // and nothing is read back.
            string xpath = this._xmlChannelDataManager.GetCanOutChannelXPath(qxCanOutChannel);
            string xmlNodeData = this._xmlChannelDataManager.GenerateCanOutChannelXml(qxCanOutChannel, problems);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.ChannelAssignment, connector);
        }

        /// <summary>
        /// Groups consecutive channels by connector address. For example, channels A and B on
        /// address 2 followed by C on address 3 give start(2) A B end start(3) C end. If address 2
        /// appears again later, it opens a new group for 2. An empty input returns an empty string.
        /// </summary>
        private string GenerateCanChannelActivationXml(IEnumerable<Channel> canChannels, bool activate, ICollection<Problem> problems)
        {
            StringBuilder builder = new StringBuilder();

            // -1 means no connector group is open yet, so the first channel opens one without
            // closing anything before it.
            int connectorXmlAddressPosition = -1;
            foreach (var channel in canChannels)
            {
                var qxConnector = _device.FindConnector(channel) as IQuantumXConnector;
                if (qxConnector == null)
                {
                    // Channels without a QuantumX connector are skipped silently and leave no
                    // trace in the XML or in the problem list.
                    continue;
                }

                if (connectorXmlAddressPosition != qxConnector.XmlAddressPosition)
                {
                    if (connectorXmlAddressPosition > -1)
                    {
                        // End tags of previous connector (if there was a previous connector)
                        XmlConnectorDataManager.GenerateCanConnectorEndTagsXml(builder);
                    }
                    connectorXmlAddressPosition = qxConnector.XmlAddressPosition;
                    // Start tags of new connector
                    XmlConnectorDataManager.GenerateCanConnectorStartTagsXml(builder, connectorXmlAddressPosition);
                }

                if (channel is CanInChannel)
                {
                    // The cast throws InvalidCastException if a CanInChannel is not a
                    // QuantumXCanInChannel; the check above tests only the base type.
                    builder.Append(_xmlChannelDataManager.GenerateCanInChannelActivationXml((QuantumXCanInChannel)channel, activate));
                }
                else if (channel is CanOutChannel)
                {
                    builder.Append(_xmlChannelDataManager.GenerateCanOutChannelActivationXml((QuantumXCanOutChannel)channel, activate));
                }
                else
                {
                    // An unsupported channel type is reported, but the connector start tags
                    // already written for its group stay in the output.
                    problems.Add(new TypeNotSupportedError(_device, channel, SettingType.Application, "Active"));
                }
            }

            // Closes the group left open after the loop; when no channel matched, nothing was
            // opened and nothing is closed.
            if (connectorXmlAddressPosition > -1)
            {
                // End tags of last connector
                XmlConnectorDataManager.GenerateCanConnectorEndTagsXml(builder);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Uses the same grouping by connector address as the CAN version, but every channel here
        /// is an FBG channel, so there is no type branch, and the per-channel generator also
        /// receives the problems list.
        /// </summary>
        private string GenerateFbgChannelActivationXml(List<QuantumXFbgChannel> quantumXFbgChannels, bool activate, List<Problem> problems)
        {
            StringBuilder builder = new StringBuilder();

            int connectorXmlAddressPosition = -1;
            foreach (var qxFbgChannel in quantumXFbgChannels)
            {
                var qxConnector = _device.FindConnector(qxFbgChannel) as IQuantumXConnector;
                if (qxConnector == null)
                {
                    continue;
                }

                if (connectorXmlAddressPosition != qxConnector.XmlAddressPosition)
                {
                    if (connectorXmlAddressPosition > -1)
                    {
                        // End tags of previous connector (if there was a previous connector)
                        XmlConnectorDataManager.GenerateFbgConnectorEndTagsXml(builder);
                    }
                    connectorXmlAddressPosition = qxConnector.XmlAddressPosition;
                    // Start tags of new connector
                    XmlConnectorDataManager.GenerateFbgConnectorStartTagsXml(builder, connectorXmlAddressPosition);
                }

                builder.Append(_xmlChannelDataManager.GenerateFbgChannelActivationXml(qxFbgChannel, activate, problems));
            }

            if (connectorXmlAddressPosition > -1)
            {
                // End tags of last connector
                XmlConnectorDataManager.GenerateFbgConnectorEndTagsXml(builder);
            }

            return builder.ToString();
        }

        private void WriteSignalPrivate(IQuantumXConnector connector, QuantumXAnalogInSignal qxAnalogInSignal, List<Problem> problems)
        {
            string xpath = _xmlSignalDataManager.GetAnalogInSignalXPath(connector, qxAnalogInSignal);
            string xmlNodeData = _xmlSignalDataManager.GenerateAnalogInSignalXml(qxAnalogInSignal, problems);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            // Signal problems carry both the connector and the signal, so each one can be traced
            // to the signal that was written.
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.SignalAssignment, connector, qxAnalogInSignal);

            // Reads the signal's module data back after the write, even if the write returned
            // errors.
            this.ReadAndReflectSignalModuleData(connector, qxAnalogInSignal, problems);
        }

        private void WriteSignalPrivate(IQuantumXConnector connector, QuantumXFbgSignal qxFbgSignal, List<Problem> problems)
        {
            string xpath = _xmlSignalDataManager.GetFbgSignalXPath(connector, qxFbgSignal);
            string xmlNodeData = _xmlSignalDataManager.GenerateFbgSignalXml(qxFbgSignal, problems);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.SignalAssignment, connector, qxFbgSignal);

            // Same as the analog input signal: the write is followed by a signal-level read-back
            // into the FBG signal object.
            this.ReadAndReflectSignalModuleData(connector, qxFbgSignal, problems);
        }

        private void WriteSignalPrivate(IQuantumXConnector connector, QuantumXAnalogOutSignal qxAnalogOutSignal, List<Problem> problems)
        {
            string xpath = _xmlSignalDataManager.GetAnalogOutSignalXPath(connector);
            string xmlNodeData = _xmlSignalDataManager.GenerateAnalogOutSignalXml(qxAnalogOutSignal, problems, true);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.SignalAssignment, connector, qxAnalogOutSignal);

            // For analog output, the read-back refreshes connector-level data and not the signal
            // object.
            this.ReadAndReflectConnectorModuleData(connector, problems);
        }

        private void WriteSignalPrivate(IQuantumXConnector connector, QuantumXDigitalSignal qxDigitalSignal, List<Problem> problems)
        {
            string xpath = _xmlSignalDataManager.GetDigitalSignalXPath(connector, qxDigitalSignal);
            string xmlNodeData = _xmlSignalDataManager.GenerateDigitalSignalXml(qxDigitalSignal, problems);

            List<ParametrizationProblem> parametrizationProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xpath, xmlNodeData);
            // Digital signals are written without any read-back.
            AddToProblemList(problems, parametrizationProblems, ProblemContextType.SignalAssignment, connector, qxDigitalSignal);
        }

        private void WriteSignalPrivate(IQuantumXConnector connector, QuantumXCanInSignal qxCanInSignal, List<Problem> problems)
        {
            // Write the corresponding CAN channel
            QuantumXCanInChannel qxCanInChannel = _device.FindChannel(qxCanInSignal) as QuantumXCanInChannel;
            // CAN signals have no section of their own, so their channel is written instead. If
            // FindChannel finds no matching channel type, the 'as' cast passes null, and the CAN
            // input channel overload is still the one selected at compile time.
            this.WriteChannelPrivate(connector, qxCanInChannel, problems);
        }

        private void WriteSignalPrivate(IQuantumXConnector connector, QuantumXCanRawSignal qxCanRawSignal, List<Problem> problems)
        {
            // Write the corresponding CAN channel
            QuantumXCanRawChannel qxCanRawChannel = _device.FindChannel(qxCanRawSignal) as QuantumXCanRawChannel;
            // The same as the CAN input case, but for raw CAN signals and the raw channel
            // overload.
            this.WriteChannelPrivate(connector, qxCanRawChannel, problems);
        }

        /// <summary>
        /// Replaces the sync signal's filter with the device's best-fitting auto filter and warns
        /// about the change. For example, no filter at all gives a "Filter" warning from "" to the
        /// best type name and frequency; the same type at 50 versus 100 gives a "Frequency" warning
        /// from "50" to "100". A matching type and frequency changes nothing.
        /// </summary>
        private void ApplyAutoFilter(SyncSignal syncSignal, List<Problem> problems)
        {
            // Set the best basic filter
            Filter currentFilter = syncSignal.SelectedFilter;
            Filter bestFittingFilter = _device.GetBestFittingAutoFilter(syncSignal);
            // The best-fitting filter is dereferenced without a null check, so
            // GetBestFittingAutoFilter must return a filter.
            bool typeDiffers = currentFilter == null || bestFittingFilter.GetType() != currentFilter.GetType();
            bool frequencyDiffers = currentFilter == null || bestFittingFilter.Frequency != currentFilter.Frequency;
            if (typeDiffers || frequencyDiffers)
            {
                if (frequencyDiffers && !typeDiffers)
                {
                    // Only a frequency change within the same filter type takes this branch, so
                    // currentFilter is known to be non-null here; frequencies use the invariant
                    // culture.
                    problems.Add(new ValueAdaptedWarning(_device, SettingType.DeviceSyncSignal, "Frequency", currentFilter.Frequency.ToString(CultureInfo.InvariantCulture), bestFittingFilter.Frequency.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    // This branch covers a type change and a missing current filter, and in that
                    // case the old value is reported as an empty string.
                    problems.Add(new ValueAdaptedWarning(_device, SettingType.DeviceSyncSignal, "Filter", currentFilter == null ? "" : currentFilter.GetType().Name, String.Format("{0} {1}", bestFittingFilter.GetType().Name, bestFittingFilter.Frequency)));
                }
                // The new filter is assigned only when something differs, so an equal filter keeps
                // its existing object.
                syncSignal.SelectedFilter = bestFittingFilter;
            }
        }
    }
}

/*
 * Translates between the device's XML connector views and connector objects, in both directions.
 * Standard connectors sit under an Amplifier root and are told apart by element name (Connector1,
 * Connector2 and so on). Additional connectors and digital I/O pins sit under AdditionalConnector
 * and are keyed by an address attribute, and each family's reader, generator and XPath builder
 * must agree on that form. Readers parse a view, pick a connector class from the name of the
 * element chosen under Mode, fill shared position and location-hint data, and hand channel parsing
 * to a channel data manager built on the same device. Generators do the reverse: they append
 * TagConverter fragments and add unsupported connector types to the caller's problem list. Reading
 * a CAN connector sets the device's termination and supply-voltage flags, and CAN generation later
 * checks those flags to decide whether to write those elements, so a view should be read before
 * CAN XML is generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.SpectrumInfos;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Utils;
using Seldavik.Api.Utils;

namespace Seldavik.Api.QuantumX.Core.Xml
{
    /// <summary>
    /// Keeps no connector state between calls. The device it reads and updates comes from the
    /// inherited _device, and channel work goes to the helper below.
    /// </summary>
    internal class XmlConnectorDataManager : XmlDataManager
    {
        /// <summary>
        /// Channel-level reading and XML generation are delegated to this helper, which is given
        /// the same device as this manager.
        /// </summary>
        private readonly XmlChannelDataManager _xmlChannelDataManager;

        internal XmlConnectorDataManager(QuantumXDevice device)
            : base(device)
        {
            // Passes the inherited _device rather than the constructor parameter; the base
            // constructor runs before this body.
            _xmlChannelDataManager = new XmlChannelDataManager(_device);
        }

        internal List<Connector> ReadStandardConnectors(string xmlConnectorView)
        {
            var connectors = new List<Connector>();
            // The whole view is parsed on every call, so a malformed string throws here before any
            // connector is built.
            var xmlDoc = XDocument.Parse(xmlConnectorView);
            // The path is relative to the document node, so it matches children of a root named
            // Amplifier whose names start with Connector, in document order. Each match is parsed
            // fully, so one unknown mode or a non-numeric name suffix throws and aborts the whole
            // list.
            foreach (var connectorElement in xmlDoc.XPathSelectElements("Amplifier/*[starts-with(name(.), \"Connector\")]"))
            {
                var connector = ReadStandardConnector(connectorElement);
                connectors.Add(connector);
            }

            return connectors;
        }

        internal Connector ReadStandardConnector(string xmlConnectorView, int xmlAddressPosition)
        {
            Connector connector = null;

            var xmlDoc = XDocument.Parse(xmlConnectorView);
            // Only the first element at /Amplifier/ConnectorN is used; if none matches, the method
            // returns null instead of throwing.
            var connectorElement = xmlDoc.XPathSelectElements(GetStandardConnectorXPath(xmlAddressPosition)).FirstOrDefault();
            if (connectorElement != null)
            {
                connector = ReadStandardConnector(connectorElement);
            }

            return connector;
        }

        internal string GenerateStandardConnectorXml(IQuantumXConnector connector, List<Problem> problems)
        {
            // Thin wrapper; the type dispatch and problem reporting happen in
            // GenerateStandardConnectorXmlPrivate.
            return GenerateStandardConnectorXmlPrivate(connector, problems);
        }

        internal string GetStandardConnectorXPath(IQuantumXConnector connector)
        {
            return GetStandardConnectorXPath(connector.XmlAddressPosition);
        }

        internal string GetStandardConnectorXPath(int xmlAddressPosition)
        {
            // The address is built into the element name. For example, position 3 gives
            // /Amplifier/Connector3, not an attribute predicate as for additional connectors.
            return string.Format("/{0}/{1}{2}", "Amplifier", "Connector", xmlAddressPosition);
        }

        internal string GenerateEnableStandardConnectorXml(int xmlAddressPosition, QuantumXEnableConnectorType connectorType)
        {
            string setting = "AnalogInChannel";

            // Only CanBus selects the CanBus mode; every other enum value falls back to
            // AnalogInChannel. The output is just a Mode fragment, with no connector element or
            // address written.
            if (connectorType == QuantumXEnableConnectorType.CanBus)
            {
                setting = "CanBus";
            }

            var xml = new StringBuilder();
            xml.Append(TagConverter.ToStartTag("Mode", "choice", setting));
            xml.Append(TagConverter.ToEndTag("Mode"));
            return xml.ToString();
        }

        internal string GenerateAllStandardConnectorsOffXml()
        {
            // Uses every standard connector the device reports, so the result switches all of them
            // to Off in one document.
            var standardConnectors = _device.GetAllStandardConnectors();

            var xml = new StringBuilder();
            xml.Append(TagConverter.ToStartTag("Amplifier"));

            foreach (var standardConnector in standardConnectors)
            {
                // These connectors are written as a Connector element with an address attribute.
                // GenerateStandardConnectorXmlPrivate instead names the element Connector{N}.
                xml.Append(TagConverter.ToStartTag("Connector", "address", standardConnector.XmlAddressPosition.ToString()));
                xml.Append(TagConverter.ToStartTag("Mode", "choice", "Off"));
                xml.Append(TagConverter.ToEndTag("Mode"));
                xml.Append(TagConverter.ToEndTag("Connector"));
            }

            xml.Append(TagConverter.ToEndTag("Amplifier"));
            return xml.ToString();
        }

        internal string GenerateExtendedSampleRateModeXml(List<IQuantumXConnector> connectorsToBeGenerated, int mode)
        {
            var xml = new StringBuilder();
            xml.Append(TagConverter.ToStartTag("Amplifier"));

            // Each connector is forced into AnalogInChannel mode with only SpeedMode set, and the
            // same mode value goes to all of them. An empty list yields only the opening and
            // closing Amplifier tags.
            foreach (var connector in connectorsToBeGenerated)
            {
                xml.Append(TagConverter.ToStartTag("Connector", "address", connector.XmlAddressPosition.ToString()));
                xml.Append(TagConverter.ToStartTag("Mode", "choice", "AnalogInChannel"));
                xml.Append(TagConverter.ToStartTag("AnalogInChannel"));

                xml.Append(TagConverter.ToElement("SpeedMode", mode));

                xml.Append(TagConverter.ToEndTag("AnalogInChannel"));
                xml.Append(TagConverter.ToEndTag("Mode"));
                xml.Append(TagConverter.ToEndTag("Connector"));
            }

            xml.Append(TagConverter.ToEndTag("Amplifier"));
            return xml.ToString();
        }

        internal List<Connector> ReadAdditionalConnectors(string xmlAdditionalConnectorView, int lastUsedConnectorPosition)
        {
            var connectors = new List<Connector>();
            var xmlDoc = XDocument.Parse(xmlAdditionalConnectorView);
            var connectorElements = xmlDoc.XPathSelectElements("AdditionalConnector/Connector");
            // Positions continue after lastUsedConnectorPosition and rise by one per element in
            // document order, whatever the address attribute says. For example, with last position
            // 4 and three Connector elements, they become 5, 6 and 7.
            var connectorPosition = lastUsedConnectorPosition;
            foreach (var connectorElement in connectorElements)
            {
                connectorPosition++;
                var connector = ReadAdditionalConnector(connectorElement, connectorPosition);
                connectors.Add(connector);
            }

            return connectors;
        }

        /// <summary>
        /// The caller supplies the position because it can't be derived from the address here.
        /// Returns null when no Connector has the given address.
        /// </summary>
        internal Connector ReadAdditionalConnector(string xmlAdditionalConnectorView, int xmlAddressPosition, int connectorPosition)
        {
            Connector connector = null;

            var xmlDoc = XDocument.Parse(xmlAdditionalConnectorView);
            var connectorElement = xmlDoc.XPathSelectElements(GetAdditionalConnectorXPath(xmlAddressPosition)).FirstOrDefault();
            if (connectorElement != null)
            {
                connector = ReadAdditionalConnector(connectorElement, connectorPosition);
            }

            return connector;
        }

        internal FbgFiberInfo ReadFbgBandInfo(string xmlAdditionalConnectorView)
        {
            var xmlDoc = XDocument.Parse(xmlAdditionalConnectorView);
            // Returns null when there is no Fiber element directly under AdditionalConnector;
            // otherwise both band values are read as doubles.
            var fiberElement = xmlDoc.XPathSelectElement("AdditionalConnector/Fiber");
            if (fiberElement != null)
            {
                return new FbgFiberInfo
                {
                    MinBandWidth = fiberElement.GetElementValue<double>("MinBandWidth"),
                    MinBandGap = fiberElement.GetElementValue<double>("MinBandGap")
                };
            }

            return null;
        }

        internal string GenerateAdditionalConnectorXml(IQuantumXConnector connector, List<Problem> problems)
        {
            return GenerateAdditionalConnectorXmlPrivate(connector, problems);
        }

        internal string GetAdditionalConnectorXPath(IQuantumXConnector connector)
        {
            return GetAdditionalConnectorXPath(connector.XmlAddressPosition);
        }

        internal string GetAdditionalConnectorXPath(int xmlAddressPosition)
        {
            // For example, address 2 gives /AdditionalConnector/Connector[@address="2"], matching
            // the address attribute written by GenerateAdditionalConnectorXmlPrivate.
            return string.Format(
                "/{0}/{1}[@{2}=\"{3}\"]",
                "AdditionalConnector",
                "Connector",
                "address",
                xmlAddressPosition);
        }

        internal string GenerateEnableAdditionalConnectorXml(int xmlAddressPosition)
        {
            // The prefix check ignores case, so any model beginning with MX471 enables CanBus, and
            // every other model enables AnalogOut.
            var isMx471Xml = _device.Model.StartsWith("MX471", StringComparison.InvariantCultureIgnoreCase);

            var choice = "AnalogOut";
            if (isMx471Xml)
            {
                choice = "CanBus";
            }

            var xml = new StringBuilder();
            xml.Append(TagConverter.ToStartTag("Mode", "choice", choice));
            xml.Append(TagConverter.ToEndTag("Mode"));
            return xml.ToString();
        }

        internal List<Connector> ReadDigitalIoConnectors(string xmlAdditionalConnectorView, int lastUsedConnectorPosition)
        {
            var connectors = new List<Connector>();
            var xmlDoc = XDocument.Parse(xmlAdditionalConnectorView);
            // Only Pin elements under AdditionalConnector/DigitalIO are read. Positions are
            // numbered after lastUsedConnectorPosition exactly as in ReadAdditionalConnectors.
            var connectorElements = xmlDoc.XPathSelectElements("AdditionalConnector/DigitalIO/Pin");
            var connectorPosition = lastUsedConnectorPosition;
            foreach (var connectorElement in connectorElements)
            {
                connectorPosition++;
                var connector = ReadDigitalIoConnector(connectorElement, connectorPosition);
                connectors.Add(connector);
            }

            return connectors;
        }

        internal string GenerateDigitalIoConnectorXml(IQuantumXConnector connector, List<Problem> problems)
        {
            return GenerateDigitalIoConnectorXmlPrivate(connector, problems);
        }

        internal string GetDigitalIoConnectorXPath(IQuantumXConnector connector)
        {
            return GetDigitalIoConnectorXPath(connector.XmlAddressPosition);
        }

        internal string GetDigitalIoConnectorXPath(int xmlAddressPosition)
        {
            // For example, address 5 gives /AdditionalConnector/DigitalIO/Pin[@address="5"].
            return string.Format(
                "/{0}/{1}/{2}[@{3}=\"{4}\"]",
                "AdditionalConnector",
                "DigitalIO",
                "Pin",
                "address",
                xmlAddressPosition);
        }

        internal string GenerateFbgConnectorThresholdXml(
            QuantumXFbgConnector connector,
            double detectionThreshold,
            List<Problem> problems)
        {
            // Builds a Mode/Fiber fragment carrying only DetectionThreshold, with no channel data
            // and no connector element.
            var xml = new StringBuilder();
            string settingName = "Fiber";
            xml.Append(TagConverter.ToStartTag("Mode", "choice", settingName));
            xml.Append(TagConverter.ToStartTag(settingName));
            xml.Append(TagConverter.ToElement("DetectionThreshold", detectionThreshold));
            xml.Append(TagConverter.ToEndTag(settingName));
            xml.Append(TagConverter.ToEndTag("Mode"));
            return xml.ToString();
        }

        internal static void GenerateFbgConnectorStartTagsXml(StringBuilder xml, int connectorIndex)
        {
            // Opens Connector (by address), Mode and Fiber in that order. It must be paired with
            // GenerateFbgConnectorEndTagsXml on the same builder, with the fiber content appended
            // in between.
            xml.Append(TagConverter.ToStartTag("Connector", "address", connectorIndex.ToString()));
            xml.Append(TagConverter.ToStartTag("Mode", "choice", "Fiber"));
            xml.Append(TagConverter.ToStartTag("Fiber"));
        }

        internal static void GenerateFbgConnectorEndTagsXml(StringBuilder xml)
        {
            // Closes the three elements opened by GenerateFbgConnectorStartTagsXml, in reverse
            // order.
            xml.Append(TagConverter.ToEndTag("Fiber"));
            xml.Append(TagConverter.ToEndTag("Mode"));
            xml.Append(TagConverter.ToEndTag("Connector"));
        }

        internal static void GenerateCanConnectorStartTagsXml(StringBuilder xml, int connectorIndex)
        {
            // Opens Connector (by address), Mode and CanBus. It must be paired with
            // GenerateCanConnectorEndTagsXml, which closes them in reverse order.
            xml.Append(TagConverter.ToStartTag("Connector", "address", connectorIndex.ToString()));
            xml.Append(TagConverter.ToStartTag("Mode", "choice", "CanBus"));
            xml.Append(TagConverter.ToStartTag("CanBus"));
        }

        internal static void GenerateCanConnectorEndTagsXml(StringBuilder xml)
        {
            xml.Append(TagConverter.ToEndTag("CanBus"));
            xml.Append(TagConverter.ToEndTag("Mode"));
            xml.Append(TagConverter.ToEndTag("Connector"));
        }

        internal string GenerateCanConnectorParametersXml(
            QuantumXCanConnector connector,
            List<Problem> problems)
        {
            // Writes bus parameters only, with no ErrorMode or channel data.
            // GenerateCanConnectorParametersXmlPrivate repeats the same empty-channel check.
            if (connector.Channels == null || connector.Channels.Count <= 0)
            {
                throw new InvalidOperationException("No channels for QuantumXCanConnector");
            }

            var xml = new StringBuilder();
            string settingName = "CanBus";
            xml.Append(TagConverter.ToStartTag("Mode", "choice", settingName));
            xml.Append(TagConverter.ToStartTag(settingName));
            xml.Append(GenerateCanConnectorParametersXmlPrivate(connector));
            xml.Append(TagConverter.ToEndTag(settingName));
            xml.Append(TagConverter.ToEndTag("Mode"));
            return xml.ToString();
        }

        internal string GenerateConnectorModeSwitchParametersXml(
            ConnectorType connectorType, List<Problem> problems)
        {
            var xml = new StringBuilder();
            // Always targets Connector1, whatever connector the caller has in mind.
            xml.Append(TagConverter.ToStartTag("Connector1"));
            // Any connector type other than AnalogIn maps to CanBus, and the chosen mode is
            // written as an empty element.
            var xmlModeName = connectorType == ConnectorType.AnalogIn ?
                "AnalogInChannel" :
                "CanBus";
            xml.Append(TagConverter.ToStartTag("Mode", "choice", xmlModeName));
            xml.Append(TagConverter.ToEmptyElement(xmlModeName));
            xml.Append(TagConverter.ToEndTag("Mode"));
            xml.Append(TagConverter.ToEndTag("Connector1"));
            return xml.ToString();
        }

        private void FillCommonConnectorData(
            Connector connector,
            int connectorPosition,
            XmlViewType xmlViewType,
            int xmlAddressPosition)
        {
            // Connectors that don't implement IQuantumXConnector throw ArgumentException, so every
            // reader must create a QuantumX connector class.
            var quantumXConnector = connector as IQuantumXConnector;
            if (quantumXConnector == null)
            {
                throw new ArgumentException("connector must implement the interface IQuantumXConnector!");
            }

            // Position must be set before GetLocationHints runs, because the hints are formatted
            // from it. Assigning it afterwards would leave hints built from the old value.
            quantumXConnector.Position = connectorPosition;
            quantumXConnector.XmlView = xmlViewType;
            quantumXConnector.XmlAddressPosition = xmlAddressPosition;

            var locationHints = GetLocationHints(quantumXConnector);
            connector.LocationHint = locationHints.Item1;
            connector.ShortLocationHint = locationHints.Item2;
            connector.SortableLocationHint = locationHints.Item3;
        }

        private Connector ReadStandardConnector(XElement connectorElement)
        {
            Connector connector;

            // The address comes from the element name, so Connector12 gives 12. A bare Connector
            // name or a non-numeric suffix makes Convert.ToInt32 throw FormatException.
            int xmlAddressPosition = Convert.ToInt32(connectorElement.GetName().Replace("Connector", string.Empty));

            // Conectors always starts with 1, so we get as position in device the same as in xml
            int connectorPosition = xmlAddressPosition;

            var channelRootElement = connectorElement.GetElementByChoice("Mode", "choice");
            var xmlChannelTypeString = channelRootElement.GetName();
            // Unlike ReadAdditionalConnector, an unrecognized mode here throws rather than falling
            // back to an Off connector.
            switch (xmlChannelTypeString)
            {
                case "Off":
                    connector = ReadOffConnector();
                    break;

                case "AnalogInChannel":
                    connector = ReadAnalogInConnector(channelRootElement, connectorPosition);
                    break;

                case "CanBus":
                    connector = ReadCanConnector(channelRootElement, connectorPosition);
                    break;

                default:
                    throw new InvalidOperationException("Unknown channel type: " + xmlChannelTypeString);
            }

            // Common data is filled after the switch, so Off connectors also get their position,
            // view type and location hints.
            FillCommonConnectorData(connector, connectorPosition, XmlViewType.Connector, xmlAddressPosition);

            return connector;
        }

        private string GenerateStandardConnectorXmlPrivate(IQuantumXConnector quantumXConnector, List<Problem> problems)
        {
            // Standard connectors are addressed by element name, for example Connector3, to match
            // GetStandardConnectorXPath.
            var connectorTagName = string.Format("{0}{1}", "Connector", quantumXConnector.XmlAddressPosition);
            var channelSettingName = string.Empty;
            var channelXml = string.Empty;

            if (quantumXConnector is QuantumXOffConnector)
            {
                channelXml = GenerateOffConnectorXml(out channelSettingName);
            }
            else if (quantumXConnector is QuantumXAnalogInConnector)
            {
                channelXml = GenerateAnalogInConnectorXml(quantumXConnector as QuantumXAnalogInConnector, problems, out channelSettingName);
            }
            else if (quantumXConnector is QuantumXCanConnector)
            {
                channelXml = GenerateCanConnectorXml(quantumXConnector as QuantumXCanConnector, problems, out channelSettingName);
            }
            else
            {
                // Unsupported types are reported rather than thrown. The empty channel XML then
                // makes the method return an empty string for this connector.
                problems.Add(new TypeNotSupportedError(_device, SettingType.Connector, quantumXConnector.GetType().Name));
                channelXml = string.Empty;
            }

            // The Connector and Mode wrappers are written only around non-empty channel XML, using
            // the root name each type-specific generator returned through its out parameter.
            if (!string.IsNullOrEmpty(channelXml))
            {
                var xml = new StringBuilder();
                xml.Append(TagConverter.ToStartTag(connectorTagName));
                xml.Append(TagConverter.ToStartTag("Mode", "choice", channelSettingName));
                xml.Append(channelXml);
                xml.Append(TagConverter.ToEndTag("Mode"));
                xml.Append(TagConverter.ToEndTag(connectorTagName));
                return xml.ToString();
            }

            return string.Empty;
        }

        private Tuple<string, string, string> GetLocationHints(IQuantumXConnector connector)
        {
            Tuple<string, string, string> tuple;

            // Digital connectors are labelled by Pin, all others by Position. The third value is
            // zero-padded to the digit count of int.MaxValue (10), so 3 becomes 0000000003 and 12
            // becomes 0000000012, and ordinal string sorting then matches numeric order for
            // non-negative values.
            var digitalConnector = connector as QuantumXDigitalConnector;
            if (digitalConnector != null)
            {
                tuple = new Tuple<string, string, string>(
                    string.Format("Pin: {0}", digitalConnector.Pin),
                    string.Format("{0}", digitalConnector.Pin),
                    digitalConnector.Pin.ToString().PadLeft(int.MaxValue.ToString().Length, '0') ?? ""); // zero padding so that sorting is more natural
            }
            else
            {
                tuple = new Tuple<string, string, string>(
                    string.Format("Position: {0}", connector.Position),
                    string.Format("{0}", connector.Position),
                    connector.Position.ToString().PadLeft(int.MaxValue.ToString().Length, '0') ?? ""); // zero padding so that sorting is more natural
            }

            return tuple;
        }

        private Connector ReadAdditionalConnector(XElement connectorElement, int connectorPosition)
        {
            // The connector type is taken from the element chosen under Mode, and the address
            // comes from the attribute rather than the element name.
            var channelRootElement = connectorElement.GetElementByChoice("Mode", "choice");
            var xmlAddressPosition = Convert.ToInt32(connectorElement.GetAttributeValue<int>("address"));
            var xmlChannelTypeString = channelRootElement.GetName();

            Connector connector;
            switch (xmlChannelTypeString)
            {
                case "Off":
                    connector = ReadOffConnector();
                    break;

                case "AnalogOut":
                    connector = ReadAnalogOutConnector(channelRootElement, connectorPosition);
                    break;

                case "CanBus":
                    connector = ReadCanConnector(channelRootElement, connectorPosition);
                    break;

                case "Fiber":
                    connector = ReadFbgConnector(channelRootElement, connectorPosition);
                    break;

                // Any unrecognized mode is read as an Off connector instead of raising, so the
                // original mode isn't kept on the object.
                default:
                    connector = ReadOffConnector();
                    break;
            }

            // Common data is applied for every branch, including the Off fallback, with the
            // caller-supplied position.
            FillCommonConnectorData(connector, connectorPosition, XmlViewType.AdditionalConnector, xmlAddressPosition);

            return connector;
        }

        private string GenerateAdditionalConnectorXmlPrivate(IQuantumXConnector quantumXConnector, List<Problem> problems)
        {
            var channelSettingName = string.Empty;
            var channelXml = string.Empty;

            if (quantumXConnector is QuantumXOffConnector)
            {
                channelXml = GenerateOffConnectorXml(out channelSettingName);
            }
            else if (quantumXConnector is QuantumXAnalogOutConnector)
            {
                channelXml = GenerateAnalogOutConnectorXml(quantumXConnector as QuantumXAnalogOutConnector, problems, out channelSettingName);
            }
            else if (quantumXConnector is QuantumXCanConnector)
            {
                channelXml = GenerateCanConnectorXml(
                    quantumXConnector as QuantumXCanConnector,
                    problems, out channelSettingName);
            }
            else if (quantumXConnector is QuantumXFbgConnector)
            {
                channelXml = GenerateFbgConnectorXml(
                    quantumXConnector as QuantumXFbgConnector,
                    problems, out channelSettingName);
            }
            else
            {
                problems.Add(new TypeNotSupportedError(_device, SettingType.Connector, quantumXConnector.GetType().Name));
                channelXml = string.Empty;
            }

            if (!string.IsNullOrEmpty(channelXml))
            {
                var xml = new StringBuilder();
                // Additional connectors are wrapped in a Connector element keyed by an address
                // attribute, which is the form GetAdditionalConnectorXPath selects.
                xml.Append(TagConverter.ToStartTag("Connector", "address", quantumXConnector.XmlAddressPosition.ToString()));

                xml.Append(TagConverter.ToStartTag("Mode", "choice", channelSettingName));
                xml.Append(channelXml);
                xml.Append(TagConverter.ToEndTag("Mode"));
                xml.Append(TagConverter.ToEndTag("Connector"));

                return xml.ToString();
            }

            return string.Empty;
        }

        private QuantumXOffConnector ReadOffConnector()
        {
            return new QuantumXOffConnector();
        }

        private string GenerateOffConnectorXml(out string rootTagName)
        {
            rootTagName = "Off";
            // Also returns the Off root name through the out parameter, so the caller can write it
            // as the Mode choice.
            return TagConverter.ToEmptyElement(rootTagName);
        }

        private QuantumXAnalogInConnector ReadAnalogInConnector(XElement channelRootElement, int connectorPosition)
        {
            // An analog-in connector holds exactly one channel, read by the channel manager from
            // the chosen mode element. The generator below requires that count.
            var connector = new QuantumXAnalogInConnector();
            var channel = _xmlChannelDataManager.ReadAnalogInChannel(channelRootElement, connectorPosition);
            connector.Channels.Add(channel);
            return connector;
        }

        private string GenerateAnalogInConnectorXml(
            QuantumXAnalogInConnector connector,
            List<Problem> problems, out string rootTagName)
        {
            rootTagName = "AnalogInChannel";
            var xml = new StringBuilder();

            // Requires exactly one channel, and it must be a QuantumXAnalogInChannel. A null list,
            // zero or several channels, or another channel type throws InvalidOperationException
            // rather than being added to problems.
            if (connector.Channels != null && connector.Channels.Count == 1)
            {
                var analogInChannel = connector.Channels[0] as QuantumXAnalogInChannel;
                if (analogInChannel != null)
                {
                    xml.Append(_xmlChannelDataManager.GenerateAnalogInChannelXml(analogInChannel, problems));
                }
                else
                {
                    throw new InvalidOperationException("QuantumXAnalogInChannel has no analog in channel available");
                }
            }
            else
            {
                throw new InvalidOperationException("Invalid number of channels for QuantumXAnalogInChannel");
            }

            return xml.ToString();
        }

        private Connector ReadAnalogOutConnector(XElement channelRootElement, int connectorPosition)
        {
            // OutputType is always set to Voltage on read; no output type is taken from the XML in
            // this method.
            var connector = new QuantumXAnalogOutConnector()
            {
                OutputType = OutputType.Voltage
            };

            var channel = _xmlChannelDataManager.ReadAnalogOutChannel(channelRootElement, connectorPosition);
            connector.Channels.Add(channel);

            return connector;
        }

        private string GenerateAnalogOutConnectorXml(QuantumXAnalogOutConnector connector, List<Problem> problems, out string rootTagName)
        {
            // As with analog-in, exactly one channel of the matching type is required; anything
            // else throws instead of being reported.
            if (connector.Channels == null || connector.Channels.Count != 1)
            {
                throw new InvalidOperationException("Invalid number of channels for QuantumXAnalogOutConnector");
            }

            if (!(connector.Channels[0] is QuantumXAnalogOutChannel))
            {
                throw new InvalidOperationException("QuantumXAnalogOutConnector has no QuantumXAnalogOutChannel available");
            }

            rootTagName = "AnalogOut";
            var xml = new StringBuilder();
            xml.Append(_xmlChannelDataManager.GenerateAnalogOutChannelXml(connector.Channels[0] as QuantumXAnalogOutChannel, problems));

            return xml.ToString();
        }

        private Connector ReadDigitalIoConnector(XElement connectorElement, int connectorPosition)
        {
            var connector = new QuantumXDigitalConnector();

            // The address attribute is read here directly, because digital pins don't go through
            // ReadAdditionalConnector.
            var xmlAddressPosition = Convert.ToInt32(connectorElement.GetAttributeValue<int>("address"));
            var directionString = connectorElement.GetElementByChoice("Mode", "choice").GetName();
            // Direction comes from the name of the element chosen under Mode. It is mapped through
            // QuantumXDirectionType's additional values and then cast to DirectionType.
            connector.Direction = (DirectionType)EnumConverter<QuantumXDirectionType>.ToEnumFromAdditionalValue(directionString);
            // Common data is filled before the channel is read, and Direction is passed to the
            // channel reader, so the channel is built with the connector's direction already
            // known.
            FillCommonConnectorData(connector, connectorPosition, XmlViewType.AdditionalConnector, xmlAddressPosition);

            var channel = _xmlChannelDataManager.ReadDigitalChannel(connectorElement, connectorPosition, connector.Direction);
            connector.Channels.Add(channel);

            return connector;
        }

        private string GenerateDigitalIoConnectorXmlPrivate(IQuantumXConnector connector, List<Problem> problems)
        {
            var digitalConnector = connector as QuantumXDigitalConnector;
            // A connector that isn't a QuantumXDigitalConnector hits the same channel-count
            // exception as a wrong channel count.
            if (digitalConnector == null || digitalConnector.Channels == null ||
                digitalConnector.Channels.Count != 1)
            {
                throw new InvalidOperationException("Invalid number of channels for QuantumXDigitalConnector");
            }

            if (!(digitalConnector.Channels[0] is QuantumXDigitalChannel))
            {
                throw new InvalidOperationException("QuantumXDigitalConnector has no QuantumXDigitalChannel available");
            }

            var xml = new StringBuilder();
            // The output is only what GenerateDigitalChannelXml returns. Unlike the other
            // connector generators, no Connector or Mode wrapper is added here.
            xml.Append(_xmlChannelDataManager.GenerateDigitalChannelXml(
                digitalConnector, digitalConnector.Channels[0] as QuantumXDigitalChannel, problems));

            return xml.ToString();
        }

        private Connector ReadCanConnector(XElement connectorElement, int connectorPosition)
        {
            var connector = new QuantumXCanConnector();

            // Bus settings are read from ActiveBitrate, ActiveSamplePointRatio and ActiveSJW, but
            // generation writes Baudrate, SamplePointRatio and SJW. Each one is optional and keeps
            // its existing value when absent.
            if (connectorElement.HasElement("ActiveBitrate"))
            {
                connector.BitRate = connectorElement.GetElementValue<int>("ActiveBitrate");
            }

            // Termination might not be there
            if (connectorElement.HasElement("Termination"))
            {
                // This changes device state: the flag records whether Termination was present, and
                // it decides whether GenerateCanConnectorParametersXmlPrivate writes Termination.
                // When several CAN connectors are read, the last one decides.
                _device.IsCanBusTerminationSupported = true;
                connector.IsTerminated = connectorElement.GetElementValue<bool>("Termination");
            }
            else
            {
                _device.IsCanBusTerminationSupported = false;
            }

            if (connectorElement.HasElement("ListenOnly"))
            {
                connector.IsListenOnly = connectorElement.GetElementValue<bool>("ListenOnly");
            }

            if (connectorElement.HasElement("ActiveSamplePointRatio"))
            {
                connector.SamplePointRatio = connectorElement.GetElementValue<decimal>("ActiveSamplePointRatio");
            }

            if (connectorElement.HasElement("ActiveSJW"))
            {
                connector.SynchronizationJumpWidth = connectorElement.GetElementValue<int>("ActiveSJW");
            }

            if (connectorElement.HasElement("CanFD"))
            {
                // Once CanFD is present, its three Active values are read without further presence
                // checks.
                var canFdElement = connectorElement.XPathSelectElement("CanFD");

                connector.CanFd = new CanFd
                {
                    BitRate = canFdElement.GetElementValue<int>("ActiveBitrate"),
                    SamplePointRatio = canFdElement.GetElementValue<decimal>("ActiveSamplePointRatio"),
                    SynchronizationJumpWidth = canFdElement.GetElementValue<int>("ActiveSJW")
                };
            }

            if (connectorElement.HasElement("Supply"))
            {
                connector.SupplyVoltage = connectorElement.GetElementValue<decimal>("Supply");
                _device.IsCanBusSupplyVoltageSupported = true;
            }
            else
            {
                // A missing Supply sets the voltage to 0 and clears the device's supply flag, so
                // Supply is then left out when CAN parameter XML is generated.
                connector.SupplyVoltage = 0;
                _device.IsCanBusSupplyVoltageSupported = false;
            }

            if (connectorElement.HasElement("ECU"))
            {
                // Each ECU element gets its address attribute and Active flag. Its DBC and SKB
                // children are looked up without a presence check.
                var ecuElements = connectorElement.XPathSelectElements("ECU");

                foreach (var ecuElement in ecuElements)
                {
                    var ecu = new CanConnectorEcu
                    {
                        Address = ecuElement.GetAttributeValue<int>("address"),
                        Active = ecuElement.GetElementValue<bool>("Active")
                    };

                    var dbcElement = ecuElement.XPathSelectElement("DBC");
                    ecu.Dbc = new CanConnectorEcuDbc
                    {
                        FileName = dbcElement.GetElementValue<string>("FileName"),
                        Content = dbcElement.GetElementValue<string>("Content")
                    };

                    var skbElement = ecuElement.XPathSelectElement("SKB");
                    ecu.Skb = new CanConnectorEcuSkb
                    {
                        FileName = skbElement.GetElementValue<string>("FileName"),
                        Content = skbElement.GetElementValue<string>("Content")
                    };

                    connector.Ecus.Add(ecu);
                }
            }

            if (connectorElement.HasElement("ErrorMode"))
            {
                var errorReset = ErrorResetMode.Off;
                var errorResetDelayTime = 0;

                var errorModeElement = connectorElement.Element("ErrorMode");
                if (errorModeElement.HasElement("Removal"))
                {
                    var removalElement = errorModeElement.GetElementByChoice("Removal", "choice");
                    // If the removal name doesn't parse, Enum.TryParse overwrites errorReset with
                    // default(ErrorResetMode) rather than keeping the Off assigned above.
                    Enum.TryParse(removalElement.GetName(), out errorReset);
                    if (errorReset == ErrorResetMode.Delayed && removalElement.HasElement("DelayTime"))
                    {
                        // DelayTime is given in seconds and stored in milliseconds, so 2.5 becomes
                        // 2500. The int cast truncates, so 0.0015 becomes 1. The delay is read
                        // only in Delayed mode.
                        errorResetDelayTime = (int)(removalElement.GetElementValue<decimal>("DelayTime") * 1000);
                    }
                }

                // These assignments happen only when ErrorMode exists; otherwise the connector's
                // reset settings stay as constructed.
                connector.ErrorResetMode = errorReset;
                connector.ErrorResetDelayTime = errorResetDelayTime;
            }

            // channelPosition starts at 0 and is passed by ref, so out channels continue the
            // numbering after the in channels.
            var channelPosition = 0;

            connector.Channels.AddRange(_xmlChannelDataManager.ReadCanInChannels(connectorElement, connectorPosition, ref channelPosition));
            connector.Channels.AddRange(_xmlChannelDataManager.ReadCanOutChannels(connectorElement, connectorPosition, ref channelPosition));

            // The raw channel is added last, after all in and out channels.
            connector.Channels.Add(_xmlChannelDataManager.ReadCanRawChannels(connectorElement, connectorPosition));

            return connector;
        }

        private string GenerateCanConnectorXml(
            QuantumXCanConnector connector,
            List<Problem> problems, out string rootTagName)
        {
            // An empty channel list throws before any XML is started, and the parameter helper
            // checks the same condition again.
            if (connector.Channels == null || connector.Channels.Count <= 0)
            {
                throw new InvalidOperationException("No channels for QuantumXCanConnector");
            }

            rootTagName = "CanBus";

            var xml = new StringBuilder();
            xml.Append(TagConverter.ToStartTag(rootTagName));
            xml.Append(GenerateCanConnectorParametersXmlPrivate(connector));

            // An ErrorMode element is written only when the reset mode isn't Off. Only OnRead and
            // Delayed add a Removal choice.
            if (connector.ErrorResetMode != ErrorResetMode.Off)
            {
                xml.Append(TagConverter.ToStartTag("ErrorMode"));

                string errorModeName;
                switch (connector.ErrorResetMode)
                {
                    case ErrorResetMode.OnRead:
                        errorModeName = "OnRead";
                        xml.Append(TagConverter.ToStartTag("Removal", "choice", errorModeName));
                        xml.Append(TagConverter.ToEmptyElement(errorModeName));
                        xml.Append(TagConverter.ToEndTag("Removal"));
                        break;

                    case ErrorResetMode.Delayed:
                        errorModeName = "Delayed";
                        xml.Append(TagConverter.ToStartTag("Removal", "choice", errorModeName));
                        xml.Append(TagConverter.ToStartTag(errorModeName));
                        // Converts milliseconds back to seconds with decimal division, so 2500
                        // becomes 2.5, reversing the conversion done on read.
                        xml.Append(TagConverter.ToElement("DelayTime", (decimal)connector.ErrorResetDelayTime / 1000));
                        xml.Append(TagConverter.ToEndTag(errorModeName));
                        xml.Append(TagConverter.ToEndTag("Removal"));
                        break;
                }

                xml.Append(TagConverter.ToEndTag("ErrorMode"));
            }

            // Raw channel XML is written for the first raw channel found at any index in the
            // channel list.
            var rawChannel = connector.Channels.OfType<QuantumXCanRawChannel>().FirstOrDefault();
            if (rawChannel != null)
            {
                xml.Append(_xmlChannelDataManager.GenerateCanRawChannelXml(rawChannel, problems));
            }

            // In and out channels are filtered by type, so list entries of other types are
            // skipped. The raw channel is written before them, even though reading appends it
            // last.
            xml.Append(_xmlChannelDataManager.GenerateCanInChannelsXml(connector.Channels.OfType<QuantumXCanInChannel>(), problems));
            xml.Append(_xmlChannelDataManager.GenerateCanOutChannelsXml(connector.Channels.OfType<QuantumXCanOutChannel>(), problems));

            xml.Append(TagConverter.ToEndTag(rootTagName));

            return xml.ToString();
        }

        private string GenerateCanConnectorParametersXmlPrivate(QuantumXCanConnector connector)
        {
            if (connector.Channels == null || connector.Channels.Count <= 0)
            {
                throw new InvalidOperationException("No channels for QuantumXCanConnector");
            }

            var xml = new StringBuilder();
            // Bus parameters use the Baudrate, SamplePointRatio and SJW names, not the Active
            // names that ReadCanConnector reads.
            xml.Append(TagConverter.ToElement("Baudrate", connector.BitRate));
            xml.Append(TagConverter.ToElement("ListenOnly", connector.IsListenOnly));
            xml.Append(TagConverter.ToElement("SamplePointRatio", connector.SamplePointRatio));
            xml.Append(TagConverter.ToElement("SJW", connector.SynchronizationJumpWidth));

            if (connector.CanFd != null)
            {
                GenerateCanFdSettingsXml(xml, connector.CanFd);
            }

            // Supply and Termination are written only when the device flags set by
            // ReadCanConnector allow it. If no CAN view has been read, the flags hold whatever the
            // device had before.
            if (_device.IsCanBusSupplyVoltageSupported)
            {
                xml.Append(TagConverter.ToElement("Supply", connector.SupplyVoltage));
            }

            if (_device.IsCanBusTerminationSupported)
            {
                xml.Append(TagConverter.ToElement("Termination", connector.IsTerminated));
            }

            var isMx471Xml = _device.Model.StartsWith("MX471", StringComparison.InvariantCultureIgnoreCase);

            // Extension is compared ignoring case, and only the value C is treated as universal.
            var isMx471Universal = _device.Extension.Equals("C", StringComparison.InvariantCultureIgnoreCase);

            // Only MX471 models whose Extension isn't C get an ECU entry. It is a fixed default
            // ECU at address 1, inactive, with newly created DBC and SKB objects; the connector's
            // Ecus list isn't written.
            if (isMx471Xml && !isMx471Universal)
            {
                var ecuDefinition = new CanConnectorEcu
                {
                    Address = 1,
                    Active = false,
                    Dbc = new CanConnectorEcuDbc(),
                    Skb = new CanConnectorEcuSkb()
                };
                GenerateCcpXcpModeSettingXml(xml, ecuDefinition);
            }

            return xml.ToString();
        }

        private static void GenerateCcpXcpModeSettingXml(
            StringBuilder sb,
            CanConnectorEcu ecuDefinition)
        {
            // Writes one ECU element with an address attribute, an Active flag, and DBC and SKB
            // file names and contents, using the element names ReadCanConnector reads.
            sb.Append(TagConverter.ToStartTag("ECU", "address", ecuDefinition.Address.ToString()));
            sb.Append(TagConverter.ToElement("Active", ecuDefinition.Active));

            sb.Append(TagConverter.ToStartTag("DBC"));
            sb.Append(TagConverter.ToElement("FileName", ecuDefinition.Dbc.FileName));
            sb.Append(TagConverter.ToElement("Content", ecuDefinition.Dbc.Content));
            sb.Append(TagConverter.ToEndTag("DBC"));

            sb.Append(TagConverter.ToStartTag("SKB"));
            sb.Append(TagConverter.ToElement("FileName", ecuDefinition.Skb.FileName));
            sb.Append(TagConverter.ToElement("Content", ecuDefinition.Skb.Content));
            sb.Append(TagConverter.ToEndTag("SKB"));

            sb.Append(TagConverter.ToEndTag("ECU"));
        }

        private static void GenerateCanFdSettingsXml(
            StringBuilder sb,
            CanFd canFdSettings)
        {
            // CAN FD values are nested in CanFD and use the same Baudrate, SamplePointRatio and
            // SJW names as the classic bus parameters.
            sb.Append(TagConverter.ToStartTag("CanFD"));
            sb.Append(TagConverter.ToElement("Baudrate", canFdSettings.BitRate));
            sb.Append(TagConverter.ToElement("SamplePointRatio", canFdSettings.SamplePointRatio));
            sb.Append(TagConverter.ToElement("SJW", canFdSettings.SynchronizationJumpWidth));
            sb.Append(TagConverter.ToEndTag("CanFD"));
        }

        private Connector ReadFbgConnector(XElement connectorElement, int connectorPosition)
        {
            var connector = new QuantumXFbgConnector();

            // DetectionThreshold is optional and keeps the connector's default when absent.
            if (connectorElement.HasElement("DetectionThreshold"))
            {
                connector.DetectionThreshold = connectorElement.GetElementValue<double>("DetectionThreshold");
            }

            // Channel numbering starts at 0 for each fiber connector and advances through the ref
            // counter in the channel manager.
            var channelPosition = 0;
            connector.Channels.AddRange(_xmlChannelDataManager.ReadFbgChannels(connectorElement, connectorPosition, ref channelPosition));

            return connector;
        }

        private string GenerateFbgConnectorXml(QuantumXFbgConnector connector, List<Problem> problems, out string rootTagName)
        {
            // An empty or null channel list throws rather than producing a fiber section with no
            // channels.
            if (connector.Channels == null || connector.Channels.Count <= 0)
            {
                throw new InvalidOperationException("Channels is null for QuantumXFbgConnector");
            }

            rootTagName = "Fiber";
            var xml = new StringBuilder();
            xml.Append(TagConverter.ToStartTag(rootTagName));
            // The threshold is always written, using the connector's current value even if it was
            // never read from the device.
            xml.Append(TagConverter.ToElement("DetectionThreshold", connector.DetectionThreshold));
            // Only QuantumXFbgChannel entries reach the channel manager; other channel types are
            // dropped by OfType.
            xml.Append(_xmlChannelDataManager.GenerateFbgChannelsXml(connector.Channels.OfType<QuantumXFbgChannel>(), problems));
            xml.Append(TagConverter.ToEndTag(rootTagName));

            return xml.ToString();
        }
    }
}

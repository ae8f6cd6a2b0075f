/*
 * Fills a QuantumXDevice from XML views returned by the module and builds the XML fragments and
 * XPath strings used to change its settings. The Fill methods parse text, copy values into the
 * device passed in, and return early without changing anything when an expected element is
 * missing; FillDeviceInfo reads the time source through ReadTimeSource. Each Generate method
 * returns a fragment whose root element matches the last step of a matching XPath getter, such as
 * "/System/ModuleName" and a ModuleName element. Enum and flag encodings mirror between the
 * reading and writing sides, for example "1"/"0" for routing and the choice-attribute layout for
 * time sources. GenerateTimeSourceXml is the only member that uses the device held by the base
 * class; all the others work on their arguments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Utils;
using Seldavik.Api.Utils;
using EtherCatTimeSource = Seldavik.Api.Common.Entities.TimeSources.EtherCatTimeSource;

namespace Seldavik.Api.QuantumX.Core.Xml
{
    /// <summary>
    /// Reads and writes device-level settings. The inherited _device is used only when generating
    /// time source XML, so it must already hold the TimeSource to send.
    /// </summary>
    internal class XmlDeviceDataManager : XmlDataManager
    {
        internal XmlDeviceDataManager(QuantumXDevice device) : base(device)
        {
        }

        /// <summary>
        /// XDocument.Parse throws on malformed text. XPathSelectElement("System") run on the
        /// document only matches a root element named System, so a view with any other root leaves
        /// the device untouched.
        /// </summary>
        internal void FillDeviceInfo(QuantumXDevice device, string xmlSystemView)
        {
            var element = XDocument
                .Parse(xmlSystemView)
                .XPathSelectElement("System");

            if (element == null)
            {
                return;
            }

            device.Name = element.GetElementValue("ModuleName");
            device.Model = element.GetElementValue("ModuleType");
            // Reads the TimeSource child of System. An unrecognised time source yields a
            // NotSupportedTimeSource, never null.
            device.TimeSource = ReadTimeSource(element);
            device.ModuleLabel = element.GetElementValue("ModuleLabel");
            device.Extension = element.GetElementValue("Extension");
            device.Selection = element.GetElementValue("Selection");
            device.Revision = element.GetElementValue("Revision");
            device.SpecialVersion = element.GetElementValue("SpecialVersion");
            device.SpecialFirmwareVersion = element.GetElementValue("SpecialFw");
            device.ProtectionType = element.GetElementValue("Housing");
            device.ModuleId = element.GetElementValue("ModuleID");

            // The status is upper-cased and trimmed before the lookup, so case and surrounding
            // whitespace don't matter. Any status without a matching additional value in
            // QuantumXSyncModeType falls back to StandAlone.
            var syncMode = element.GetElementValue("SyncStatus").ToUpper().Trim();
            if (EnumConverter<QuantumXSyncModeType>.HasAdditionalValue(syncMode))
            {
                device.SyncMode = (SyncModeType)EnumConverter<QuantumXSyncModeType>.ToEnumFromAdditionalValue(syncMode);
            }
            else
            {
                device.SyncMode = SyncModeType.StandAlone;
            }

            // Without a Platform element the method stops here. That skips the firmware and
            // hardware fields and also the DataRateDomain read below, even though DataRateDomain
            // sits directly under System.
            var platformElement = element.Element("Platform");
            if (platformElement == null)
            {
                return;
            }

            device.FirmwareVersion = platformElement.GetElementValue("FirmwareVersion");
            device.HardwareVersion = platformElement.GetElementValue("HardwareRevision");
            device.FpgaVersion = platformElement.GetElementValue("FPGAVersion");
            device.HardwareIdentification = platformElement.GetElementValue("HardwareIdentification");
            device.HardwareControllerVersion = platformElement.GetElementValue("CtrlLoaderVersion");
            device.HardwareControllerDate = platformElement.GetElementValue("CtrlLoaderDate");
            device.HardwareControllerProgramVersion = platformElement.GetElementValue("CtrlApplVersion");
            device.HardwareControllerProgramDate = platformElement.GetElementValue("CtrlApplDate");

            // CurrentState is the module's numeric domain value. It is mapped to the
            // QuantumXDataRateDomainType additional value and then cast to DataRateDomainType, the
            // reverse of GenerateDataRateDomainRequestXml.
            var currentModeValue = element.Element("DataRateDomain").GetElementValue<int>("CurrentState");
            device.DataRateDomain = (DataRateDomainType)EnumConverter<QuantumXDataRateDomainType>.ToAdditionalValueFromValue(currentModeValue);
        }

        /// <summary>
        /// The null-conditional chain makes a missing Communication, Network or Routing element
        /// produce null, and the method then returns without touching the routing flags.
        /// </summary>
        internal void FillDeviceCommunicationSettingsInfo(QuantumXDevice device,
            string xmlCommunicationView)
        {
            var element = XDocument
                .Parse(xmlCommunicationView)
                .XPathSelectElement("Communication")
                ?.XPathSelectElement("Network")
                ?.XPathSelectElement("Routing");

            if (element == null)
            {
                return;
            }

            // Supported is read only if present. When it is absent or blank, both flags are set to
            // false and Enabled is never read.
            string routingSupported = null;
            if (element.HasElement("Supported"))
            {
                routingSupported = element.GetElementValue("Supported");
            }

            if (string.IsNullOrWhiteSpace(routingSupported))
            {
                device.IsEnablingRoutingSupported = false;
                device.IsRoutingEnabled = false;
                return;
            }

            // Only the exact text "1" counts as supported, compared ordinally with no trimming, so
            // "true" or " 1" both give false.
            device.IsEnablingRoutingSupported = string.Compare(routingSupported, "1", StringComparison.Ordinal) == 0;

            // Enabled is read even when Supported was "0", so IsRoutingEnabled reflects the
            // module's Enabled value on its own.
            var enabled = element.GetElementValue("Enabled");

            if (string.IsNullOrWhiteSpace(enabled))
            {
                device.IsRoutingEnabled = false;
                return;
            }

            device.IsRoutingEnabled = string.Compare(enabled, "1", StringComparison.Ordinal) == 0;
        }

        /// <summary>
        /// Collects the data rate domains the schema allows for the DataRateDomain request. The
        /// list is cleared first. Any exception from loading or querying is swallowed, leaving only
        /// the entries added before the failure, so an unparsable schema yields an empty list.
        /// </summary>
        internal void FillDataRateDomains(QuantumXDevice device, string xsdSystemView)
        {
            device.SupportedDataRateDomains.Clear();

            try
            {
                var xmlDocument = new XmlDocument();
                // With no resolver, external resources referenced by the schema text are not
                // fetched while loading.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(xsdSystemView);

                XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                // XPath needs a prefix bound to the XML Schema namespace to match schema elements.
                // The prefix "xs" here need not match the prefix used in the document.
                namespaceManager.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");

                // Selects the declaration of the Request element inside the DataRateDomain
                // element's complex type sequence.
                var xPath = "//xs:element[@name='DataRateDomain']/xs:complexType/xs:sequence/xs:element[@name='Request']";

                var rootNode = xmlDocument.DocumentElement?.SelectSingleNode(xPath, namespaceManager);

                if (rootNode == null)
                {
                    return;
                }

                // Each child of the Request declaration is searched for enumeration descendants.
                // The inner text must equal "classic", "decimal" or "binary" exactly, including
                // case; any other text is ignored.
                foreach (XmlNode node in rootNode.ChildNodes)
                {
                    var items = node.SelectNodes(".//xs:enumeration", namespaceManager);

                    if (items == null)
                    {
                        continue;
                    }

                    foreach (XmlElement item in items)
                    {
                        switch (item.InnerText)
                        {
                            case "classic":
                                device.SupportedDataRateDomains.Add(DataRateDomainType.Classic);
                                break;
                            case "decimal":
                                device.SupportedDataRateDomains.Add(DataRateDomainType.Decimal);
                                break;
                            case "binary":
                                device.SupportedDataRateDomains.Add(DataRateDomainType.Binary);
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// GetElementByChoice returns the element for TimeSource and its "choice" attribute, and
        /// that element's name picks the TimeSource subclass. The layout matches what the
        /// Generate*TimeSourceXml methods write. An Ntp element supplies the server address from
        /// its IpAddress child, a Ptp element is handed to ReadPtpTimeSource, and any other name
        /// becomes a NotSupportedTimeSource.
        /// </summary>
        internal TimeSource ReadTimeSource(XElement timeSourceRootElement)
        {
            var timeSourceElement = timeSourceRootElement
                .GetElementByChoice("TimeSource", "choice");

            var timeSourceElementName = timeSourceElement.GetName();

            TimeSource timeSource = null;

            switch (timeSourceElementName)
            {
                case "Auto":
                    timeSource = new AutoTimeSource();
                    break;
                case "EtherCAT":
                    timeSource = new EtherCatTimeSource();
                    break;
                case "Ntp":
                    timeSource = new NtpTimeSource(timeSourceElement.GetElementValue("IpAddress"));
                    break;
                case "Ptp":
                    timeSource = ReadPtpTimeSource(timeSourceElement);
                    break;
                default:
                    timeSource = new NotSupportedTimeSource();
                    break;
            }

            return timeSource;
        }

        /// <summary>
        /// XPath target for the fragment from GenerateModuleNameXml.
        /// </summary>
        internal string GetModuleNameXPath()
        {
            return "/System/ModuleName";
        }

        /// <summary>
        /// generates the xml request to change the module name.
        /// </summary>
        /// <param name="name">new name for the module</param>
        /// <returns></returns>
        internal string GenerateModuleNameXml(string name)
        {
            return TagConverter.ToElement("ModuleName", name);
        }

        /// <summary>
        /// XPath target for the Network fragment built by GenerateModuleIpAddressXml.
        /// </summary>
        internal string GetModuleIpAdressXPath()
        {
            return "/Communication/Network";
        }

        /// <summary>
        /// Builds the three elements that sit inside a network interface element. Config is "1" for
        /// DHCP and "2" for a fixed configuration, so isDhcp false starts the result with
        /// &lt;Config&gt;2&lt;/Config&gt;. The address and mask are written as given.
        /// </summary>
        internal string GetEthernetXml(string ipAddress, string subMask, bool isDhcp)
        {
            var ethernetXml = new StringBuilder();

            ethernetXml.AppendFormat("<{0}>{1}</{0}>", "Config", isDhcp ? "1" : "2");
            ethernetXml.AppendFormat("<{0}>{1}</{0}>", "IpAdr", ipAddress);
            ethernetXml.AppendFormat("<{0}>{1}</{0}>", "SubMask", subMask);

            return ethernetXml.ToString();
        }

        /// <summary>
        /// generates the xml request to change the module ip address.
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="subnetMask"></param>
        /// <param name="isDhcp">use DHCP or a fixed configuration</param>
        /// <param name="gateWay">gateway</param>
        /// <param name="tcpPort">port for TCP communication</param>
        /// <param name="interfaceName">name of the network interface</param>
        /// <returns></returns>
        internal string GenerateModuleIpAddressXml(string ipAddress, string subnetMask, bool isDhcp, string gateWay, uint tcpPort, string interfaceName)
        {
            // The interface name itself becomes the element that wraps the Config, IpAdr and
            // SubMask elements. That element sits in Network next to GateWay and TcpPort, and the
            // port is written as a decimal number.
            var requestContent = new StringBuilder();

            requestContent.AppendFormat("<{0}>", "Network");
            requestContent.AppendFormat("<{0}>{1}</{0}>", interfaceName, GetEthernetXml(ipAddress, subnetMask, isDhcp));
            requestContent.AppendFormat("<{0}>{1}</{0}>", "GateWay", gateWay);
            requestContent.AppendFormat("<{0}>{1}</{0}>", "TcpPort", tcpPort);
            requestContent.AppendFormat("</{0}>", "Network");

            return requestContent.ToString();
        }

        /// <summary>
        /// gets the xpath to the Routing element.
        /// </summary>
        /// <returns></returns>
        internal static string GetModuleRoutingXPath()
        {
            return "/Communication/Network/Routing";
        }

        /// <summary>
        /// gets the xpath to the RoutingEnabled element.
        /// </summary>
        /// <returns></returns>
        internal static string GetModuleRoutingEnabledXPath()
        {
            // Appends "/Enabled" to the routing path, giving
            // "/Communication/Network/Routing/Enabled".
            var result = new StringBuilder();
            result.AppendFormat("{0}/{1}", GetModuleRoutingXPath(), "Enabled");
            return result.ToString();
        }

        /// <summary>
        /// generates the xml request to change the network routing settings
        /// </summary>
        /// <returns>generated xml</returns>
        internal static string GenerateRoutingEnabledXml(bool enabled)
        {
            // Writes the same encoding FillDeviceCommunicationSettingsInfo reads: true becomes "1"
            // and false becomes "0".
            return TagConverter.ToElement("Enabled", enabled ? "1" : "0");
        }

        /// <summary>
        /// gets the xpath to the data rate domain
        /// </summary>
        /// <returns></returns>
        internal string GetDataRateDomainXPath()
        {
            return "/System/DataRateDomain";
        }

        /// <summary>
        /// generates the xml request to change the data rate domain
        /// </summary>
        /// <returns></returns>
        internal string GenerateDataRateDomainRequestXml(DataRateDomainType dataRateDomain)
        {
            // Reverses the mapping in FillDeviceInfo. The enum's additional value from GetValue is
            // mapped back to the module's numeric value and sent in a Request element, the element
            // whose allowed values FillDataRateDomains reads from the schema.
            int requestValue = (int)EnumConverter<QuantumXDataRateDomainType>.ToValueFromAdditionalValue(dataRateDomain.GetValue());
            return TagConverter.ToElement<int>("Request", requestValue);
        }

        internal string GetTimeSourceXPath()
        {
            return "/System/TimeSource";
        }

        /// <summary>
        /// Serialises the time source of the device held by the base class, not one passed in. A
        /// null TimeSource throws. The types are tested in the order Auto, Ntp, Ptp, EtherCAT. Any
        /// other type, including the NotSupportedTimeSource produced when reading, adds a
        /// TypeNotSupportedError to problems and returns an empty string, so callers must check
        /// problems before sending.
        /// </summary>
        internal string GenerateTimeSourceXml(List<Problem> problems)
        {
            if (_device.TimeSource == null)
            {
                throw new ArgumentNullException(nameof(_device.TimeSource));
            }

            if (_device.TimeSource is AutoTimeSource)
            {
                return GenerateAutoTimeSourceXml(_device.TimeSource as AutoTimeSource);
            }

            if (_device.TimeSource is NtpTimeSource)
            {
                return GenerateNtpTimeSourceXml(_device.TimeSource as NtpTimeSource);
            }

            if (_device.TimeSource is PtpTimeSource)
            {
                return GeneratePtpTimeSourceXml(_device.TimeSource as PtpTimeSource);
            }

            if (_device.TimeSource is EtherCatTimeSource)
            {
                return GenerateEtherCatTimeSourceXml(_device.TimeSource as EtherCatTimeSource);
            }

            problems.Add(new TypeNotSupportedError(_device,
                    SettingType.TimeSource,
                    _device.TimeSource.ToString()) { PropertyName = nameof(_device.TimeSource), OriginalMessage = "Not supported time source type"});

            return string.Empty;
        }

        /// <summary>
        /// The XML content must have InputThreshold as its root element. Its integer value is cast
        /// straight to DigitalIoInputThreshold, so numbers the enum does not name pass through
        /// unchecked.
        /// </summary>
        internal DigitalIoInputThreshold GetDigitalIoInputThreshold(string xmlContent)
        {
            var element = XDocument
                .Parse(xmlContent)
                .XPathSelectElement("InputThreshold");

            return (DigitalIoInputThreshold)element.Value<int>();
        }

        internal string GetDigitalIoInputThresholdXPath()
        {
            return "/AdditionalConnector/DigitalIO/InputThreshold";
        }

        /// <summary>
        /// Writes the enum's integer value, the inverse of GetDigitalIoInputThreshold.
        /// </summary>
        internal string GenerateDigitalIoInputThresholdXml(DigitalIoInputThreshold inputThreshold)
        {
            return TagConverter.ToElement<int>("InputThreshold", (int)inputThreshold);
        }

        /// <summary>
        /// Starts from Auto delay and IEEE 802.3 transport. A delay mechanism or transport name not
        /// handled below leaves that default in place rather than failing.
        /// </summary>
        private PtpTimeSource ReadPtpTimeSource(XElement timeSourceElement)
        {
            PtpTimeSource ptpTimeSource = new PtpTimeSource(DelayMechanism.Auto, TransportMode.LayerIEEE_802_3);
               
            var delayMechanismName = timeSourceElement.GetElementByChoice("DelayMechanism", "choice").GetName();
            var transportName = timeSourceElement.GetElementByChoice("Transport", "choice").GetName();

            // Delay names are compared case-sensitively against the same names
            // GeneratePtpTimeSourceXml writes.
            switch (delayMechanismName)
            {
                case "Auto":
                    ptpTimeSource.DelayMechanism = DelayMechanism.Auto;
                    break;
                case "E2E":
                    ptpTimeSource.DelayMechanism = DelayMechanism.E2E;
                    break;
                case "P2P":
                    ptpTimeSource.DelayMechanism = DelayMechanism.P2P;
                    break;
            }

            // Transport names "IEEE", "UDPIPV4" and "UDPIPV6" map to the three TransportMode
            // values; these are the names the generator uses.
            switch (transportName)
            {
                case "IEEE":
                    ptpTimeSource.TransportMode = TransportMode.LayerIEEE_802_3;
                    break;
                case "UDPIPV4":
                    ptpTimeSource.TransportMode = TransportMode.LayerUDP_IPv4;
                    break;
                case "UDPIPV6":
                    ptpTimeSource.TransportMode = TransportMode.LayerUDP_IPv6;
                    break;
            }

            return ptpTimeSource;
        }

        /// <summary>
        /// Writes the layout ReadPtpTimeSource parses: a TimeSource start tag with choice "Ptp",
        /// then a Ptp element. Inside it, DelayMechanism and Transport each carry a choice
        /// attribute and an empty child of the same name; for example, E2E gives choice "E2E" and
        /// an empty E2E element.
        /// </summary>
        private string GeneratePtpTimeSourceXml(PtpTimeSource ptpTimeSource)
        {
            var requestXml = new StringBuilder();

            requestXml.Append(TagConverter.ToStartTag("TimeSource", "choice", "Ptp"));
            requestXml.Append(TagConverter.ToStartTag("Ptp"));

            switch (ptpTimeSource.DelayMechanism)
            {
                case Common.Enums.DelayMechanism.Auto:
                    requestXml.Append(TagConverter.ToStartTag("DelayMechanism", "choice", "Auto"));
                    requestXml.Append(TagConverter.ToEmptyElement("Auto"));
                    break;
                case Common.Enums.DelayMechanism.E2E:
                    requestXml.Append(TagConverter.ToStartTag("DelayMechanism", "choice", "E2E"));
                    requestXml.Append(TagConverter.ToEmptyElement("E2E"));
                    break;
                case Common.Enums.DelayMechanism.P2P:
                    requestXml.Append(TagConverter.ToStartTag("DelayMechanism", "choice", "P2P"));
                    requestXml.Append(TagConverter.ToEmptyElement("P2P"));
                    break;
            }
            // The DelayMechanism end tag is appended after the switch so every handled case shares
            // one closing tag.
            requestXml.Append(TagConverter.ToEndTag("DelayMechanism"));

            switch (ptpTimeSource.TransportMode)
            {
                case Common.Enums.TransportMode.LayerIEEE_802_3:
                    requestXml.Append(TagConverter.ToStartTag("Transport", "choice", "IEEE"));
                    requestXml.Append(TagConverter.ToEmptyElement("IEEE"));
                    break;
                case Common.Enums.TransportMode.LayerUDP_IPv4:
                    requestXml.Append(TagConverter.ToStartTag("Transport", "choice", "UDPIPV4"));
                    requestXml.Append(TagConverter.ToEmptyElement("UDPIPV4"));
                    break;
                case Common.Enums.TransportMode.LayerUDP_IPv6:
                    requestXml.Append(TagConverter.ToStartTag("Transport", "choice", "UDPIPV6"));
                    requestXml.Append(TagConverter.ToEmptyElement("UDPIPV6"));
                    break;
            }
            requestXml.Append(TagConverter.ToEndTag("Transport"));

            // Closing tags are appended in reverse of the opening order so that Ptp closes before
            // TimeSource.
            requestXml.Append(TagConverter.ToEndTag("Ptp"));
            requestXml.Append(TagConverter.ToEndTag("TimeSource"));
            
            return requestXml.ToString();
        }

        /// <summary>
        /// Writes a TimeSource with choice "Ntp" holding the server address taken from the
        /// NtpTimeSource.
        /// </summary>
        private string GenerateNtpTimeSourceXml(NtpTimeSource ntpTimeSource)
        {
            var requestXml = new StringBuilder();

            requestXml.Append(TagConverter.ToStartTag("TimeSource", "choice", "Ntp"));
            requestXml.Append(TagConverter.ToStartTag("Ntp"));

            requestXml.Append(TagConverter.ToElement("IpAddress", ntpTimeSource.ServerIpAddress));
            // ThresholdOutOfSync is not taken from the NtpTimeSource; every NTP request sends this
            // fixed text.
            requestXml.Append(TagConverter.ToElement("ThresholdOutOfSync", "10000.000000"));

            requestXml.Append(TagConverter.ToEndTag("Ntp"));
            requestXml.Append(TagConverter.ToEndTag("TimeSource"));

            return requestXml.ToString();
        }

        /// <summary>
        /// Auto carries no settings, so the fragment holds only the TimeSource tag with choice
        /// "Auto" and an empty Auto element.
        /// </summary>
        private string GenerateAutoTimeSourceXml(AutoTimeSource autoTimeSource)
        {
            var requestXml = new StringBuilder();

            requestXml.Append(TagConverter.ToStartTag("TimeSource", "choice", "Auto"));
            requestXml.Append(TagConverter.ToEmptyElement("Auto"));
            requestXml.Append(TagConverter.ToEndTag("TimeSource"));

            return requestXml.ToString();
        }

        /// <summary>
        /// Like the Auto case, EtherCAT is expressed by the choice attribute and an empty EtherCAT
        /// element alone, the form ReadTimeSource recognises by the element name.
        /// </summary>
        private string GenerateEtherCatTimeSourceXml(EtherCatTimeSource etherCatTimeSource)
        {
            var requestXml = new StringBuilder();

            requestXml.Append(TagConverter.ToStartTag("TimeSource", "choice", "EtherCAT"));
            requestXml.Append(TagConverter.ToEmptyElement("EtherCAT"));
            requestXml.Append(TagConverter.ToEndTag("TimeSource"));

            return requestXml.ToString();
        }
    }
}

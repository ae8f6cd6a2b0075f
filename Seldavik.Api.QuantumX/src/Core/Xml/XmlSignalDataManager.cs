/*
 * Converts the signals of a QuantumX device between the device's XML layout and signal objects,
 * one group of methods per connector kind: analog in and FBG (both stored as SyncSignal elements),
 * analog out, digital, CAN in and CAN raw. Read methods take the XML element of a channel and
 * build signal objects from its children, while Generate methods append XML fragments as strings
 * through TagConverter and hand the filter and scaling parts to two helper managers bound to the
 * same device. The XPath methods build an absolute path to a signal's element from connector,
 * channel and signal positions, and GetSignalXPath picks the builder that fits the signal's
 * connector. The Name methods emit small fragments that carry only the address and the new name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.QuantumX.Utils;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.Utils;

namespace Seldavik.Api.QuantumX.Core.Xml
{
    /// <summary>
    /// This class provides means for serializing and deserializing the signals of a QuantumX device
    /// </summary>
    internal class XmlSignalDataManager : XmlDataManager
    {
        /// <summary>
        /// Reads and writes the filter elements that sit inside signal elements; both sync and
        /// analog out signals go through it.
        /// </summary>
        private readonly XmlFilterDataManager _xmlFilterDataManager;
        /// <summary>
        /// Used only by the analog out methods, for the output scaling that sits in the AnalogOut
        /// element.
        /// </summary>
        private readonly XmlScalingDataManager _xmlScalingDataManager;

        /// <summary>
        /// Both helpers are built from the device held by the base class, so all three managers
        /// resolve connectors and channels against the same device.
        /// </summary>
        internal XmlSignalDataManager(QuantumXDevice device)
            : base(device)
        {
            _xmlFilterDataManager = new XmlFilterDataManager(_device);
            _xmlScalingDataManager = new XmlScalingDataManager(_device);
        }

        /// <summary>
        /// Gets the xpath to the root element of the specified signal.
        /// </summary>
        /// <param name="signal">The signal for which to get the xpath.</param>
        /// <returns>The xpath as a string.</returns>
        internal string GetSignalXPath(IQuantumXSignal signal)
        {
            // A signal whose connector cannot be found, or whose connector does not implement
            // IQuantumXConnector, yields null here and ends in the exception below.
            var connector = _device.FindConnector(signal as Signal) as IQuantumXConnector;

            if (connector == null)
            {
                throw new InvalidOperationException(string.Format(
                    "The connector of the signal ({0}) must implement the interface IQuantumXConnector!",
                    (signal as Signal).GetUniqueID()));
            }

            string signalXPath = null;

            // Only analog in, digital, CAN and FBG connectors are dispatched; any other connector
            // type, analog out included, throws, because GetAnalogOutSignalXPath takes no signal
            // and must be called directly.
            if (connector is QuantumXAnalogInConnector)
            {
                signalXPath = GetAnalogInSignalXPath(connector, signal);
            }
            else if (connector is QuantumXDigitalConnector)
            {
                signalXPath = GetDigitalSignalXPath(connector, signal);
            }
            else if (connector is QuantumXCanConnector)
            {
                signalXPath = GetCanInSignalXPath(connector, signal);
            }
            else if (connector is QuantumXFbgConnector)
            {
                signalXPath = GetFbgSignalXPath(connector, signal);
            }
            else
            {
                throw new InvalidOperationException(
                    string.Format("Unsupported connector type {0} for XPath.", connector.GetType().Name));
            }
            return signalXPath;
        }



        #region SyncSignal
        internal List<Signal> ReadAnalogInSignals(XElement channelRootElement)
        {
            var signals = new List<Signal>();

            // The relative path selects only direct SyncSignal children of the channel element,
            // each of which becomes one analog in signal in document order.
            var signalElements = channelRootElement.XPathSelectElements(string.Format("./{0}", "SyncSignal"));

            foreach (var signalElement in signalElements)
            {
                var signal = ReadAnalogInSignal(signalElement);
                signals.Add(signal);
            }
            return signals;
        }

        internal string GenerateAnalogInSignalXml(QuantumXAnalogInSignal signal, List<Problem> problems)
        {
            return GenerateSyncSignalXmlPrivate(signal, problems);
        }

        internal string GetAnalogInSignalXPath(IQuantumXConnector connector, IQuantumXSignal signal)
        {
            // The connector position is appended to the element name rather than written as an
            // attribute; connector 3 and signal position 2 give
            // /Amplifier/Connector3/Mode/AnalogInChannel/SyncSignal[@address="2"].
            string signalXPath = string.Format("/{0}/{1}{2}/{3}/{4}/{5}[@{6}=\"{7}\"]",
                    "Amplifier", "Connector", connector.XmlAddressPosition,
                    "Mode", "AnalogInChannel", "SyncSignal",
                    "address", signal.Position);
            return signalXPath;
        }

        internal string GenerateAnalogInSignalNameXml(IQuantumXSignal signal, string signalName, List<Problem> problems)
        {
            return GenerateSyncSignalNameXmlPrivate(signal, signalName, problems);
        }
        #endregion


        #region FBG
        internal List<Signal> ReadFbgSignals(XElement channelRootElement)
        {
            var signals = new List<Signal>();

            // Same selection as for analog in, but each SyncSignal becomes a QuantumXFbgSignal.
            var signalElements = channelRootElement.XPathSelectElements("./SyncSignal");

            foreach (var signalElement in signalElements)
            {
                var signal = ReadFbgSignal(signalElement);
                signals.Add(signal);
            }
            return signals;
        }

        internal string GenerateFbgSignalXml(QuantumXFbgSignal signal, List<Problem> problems)
        {
            return GenerateSyncSignalXmlPrivate(signal, problems);
        }

        internal string GetFbgSignalXPath(IQuantumXConnector connector, IQuantumXSignal signal)
        {
            // FBG paths need the fiber channel's own address as well, so the channel is looked up
            // on the device; the hard cast throws if that channel is not an IQuantumXChannel.
            var channel = (IQuantumXChannel)_device.FindChannel(signal as Signal);

            // Connector 1, fiber channel 4 and signal 2 give
            // /AdditionalConnector/Connector[@address="1"]/Mode/Fiber/FiberChannel[@address="4"]/SyncSignal[@address="2"].
            string signalXPath = string.Format("/{0}/{1}[@{2}=\"{3}\"]/{4}/{5}/{6}[@{7}=\"{8}\"]/{9}[@{10}=\"{11}\"]",
                    "AdditionalConnector", "Connector", 
                    "address", connector.XmlAddressPosition,
                    "Mode", "Fiber", 
                    "FiberChannel", "address", channel.XmlAddressPosition,
                    "SyncSignal", "address", signal.Position);

            return signalXPath;
        }

        internal string GenerateFbgSignalNameXml(IQuantumXSignal signal, string signalName, List<Problem> problems)
        {
            return GenerateSyncSignalNameXmlPrivate(signal, signalName, problems);
        }
        #endregion


        #region AnalogOut
        internal List<Signal> ReadAnalogOutSignals(XElement channelRootElement)
        {
            var signals = new List<Signal>();

            //A Quantumx module only supports a single analog out signal per connector
            var signal = ReadAnalogOutSignal(channelRootElement);
            signals.Add(signal);
            return signals;
        }

        /// <summary>
        /// With the default false the result holds only the scaling and filter body, which the
        /// caller must place inside an AnalogOut element itself.
        /// </summary>
        internal string GenerateAnalogOutSignalXml(QuantumXAnalogOutSignal signal, List<Problem> problems, 
            bool generateSurroundingTag = false)
        {
            return GenerateAnalogOutSignalXmlPrivate(signal, problems, generateSurroundingTag);
        }

        internal string GetAnalogOutSignalXPath(IQuantumXConnector connector)
        {
            // No signal index is part of the path because each connector carries one analog out
            // signal; connector 2 gives
            // /AdditionalConnector/Connector[@address="2"]/Mode/AnalogOut.
            string signalXPath = string.Format("/{0}/{1}[@{2}=\"{3}\"]/{4}/{5}",
                    "AdditionalConnector", "Connector",
                    "address", connector.XmlAddressPosition,
                    "Mode", "AnalogOut");

            return signalXPath;
        }

        internal string GenerateAnalogOutSignalNameXml(string signalName, List<Problem> problems)
        {
            return GenerateAnalogOutSignalNameXmlPrivate(signalName, problems);
        }
        #endregion


        #region Digital
        internal List<Signal> ReadDigitalSignals(XElement channelRootElement)
        {
            var signals = new List<Signal>();

            // Only the first Signal child is read, so a digital channel always yields a list of
            // exactly one signal.
            var signalElement = channelRootElement.Element("Signal");
            var signal = ReadDigitalSignal(signalElement);
            signals.Add(signal);

            return signals;
        }

        internal string GenerateDigitalSignalXml(QuantumXDigitalSignal signal, List<Problem> problems)
        {
            return GenerateDigitalSignalXmlPrivate(signal, problems);
        }

        internal string GetDigitalSignalXPath(IQuantumXConnector connector, IQuantumXSignal signal)
        {
            // Here the connector position becomes the Pin address; pin 5 with signal 1 gives
            // /AdditionalConnector/DigitalIO/Pin[@address="5"]/Signal[@address="1"].
            string signalXPath = string.Format("/{0}/{1}/{2}[@{3}=\"{4}\"]/{5}[@{6}=\"{7}\"]",
                "AdditionalConnector", "DigitalIO",
                "Pin", "address", connector.XmlAddressPosition,
                "Signal", "address", signal.Position);

            return signalXPath;
        }

        internal string GenerateDigitalSignalNameXml(QuantumXDigitalSignal signal, string signalName, 
            List<Problem> problems)
        {
            return GenerateDigitalSignalNameXmlPrivate(signal, signalName, problems);
        }
        #endregion


        #region CanIn
        internal Signal ReadCanInSignal(XElement channelRootElement, out int timeout)
        {
            //in this case we expect the timeout to be overwritten by the value from the xml file
            timeout = 1000;
            // If the channel has no AsyncSignal child, null is returned and the timeout keeps its
            // value of 1000.
            Signal signal = null;

            var canSensorElement = channelRootElement.Element("CanSensor");

            // The signal name is taken from the channel's CanSensor element, not from the
            // AsyncSignal element, and is passed on to the private reader.
            string signalName = canSensorElement.GetElementValue("SignalName");

            var asyncSignals = channelRootElement.XPathSelectElements(string.Format("./{0}", "AsyncSignal")).ToList();

            // Only the first AsyncSignal is read; any further ones are ignored.
            if (asyncSignals.Count >= 1)
            {
                var asyncSignalElement = asyncSignals[0];

                signal = ReadCanInSignal(asyncSignalElement, signalName, out timeout);
            }

            return signal;
        }

        internal string GenerateCanInSignalXml(QuantumXCanInSignal signal, List<Problem> problems)
        {
            return GenerateCanInSignalXmlPrivate(signal, problems);
        }

        internal string GetCanInSignalXPath(IQuantumXConnector connector, IQuantumXSignal signal)
        {
            string signalXPath;

            // Connector-view devices address the connector by name suffix under Amplifier, while
            // other views use an address attribute under AdditionalConnector; position 1 gives
            // /Amplifier/Connector1/Mode/CanBus/CanInChannel/AsyncSignal or
            // /AdditionalConnector/Connector[@address="1"]/Mode/CanBus/CanInChannel/AsyncSignal.
            if (connector.XmlView == XmlViewType.Connector)
            {
                signalXPath = string.Format("/{0}/{1}{2}/{3}/{4}/{5}/{6}",
                    "Amplifier", "Connector",connector.XmlAddressPosition,
                    "Mode", "CanBus", "CanInChannel",
                    "AsyncSignal");
            }
            else
            {
                signalXPath = string.Format("/{0}/{1}[@{2}=\"{3}\"]/{4}/{5}/{6}/{7}",
                    "AdditionalConnector", "Connector",
                    "address", connector.XmlAddressPosition,
                    "Mode", "CanBus", "CanInChannel",
                    "AsyncSignal");
            }
            return signalXPath;
        }
        #endregion


        #region CanRaw
        /// <summary>
        /// Returns one signal or null when the channel holds no AsyncSignal; only the first
        /// AsyncSignal is used, and its name is the channel's ChannelName.
        /// </summary>
        internal Signal ReadCanRawSignals(XElement channelRootElement)
        {
            Signal signal = null;

            var asyncSignals = channelRootElement.XPathSelectElements(string.Format("./{0}", "AsyncSignal")).ToList();

            if (asyncSignals.Count >= 1)
            {
                var asyncSignalElement = asyncSignals[0];

                string channelName = channelRootElement.GetElementValue("ChannelName");

                signal = ReadCanRawSignal(asyncSignalElement, channelName);
            }
            return signal;
        }

        internal string GenerateCanRawSignalXml(QuantumXCanRawSignal signal, List<Problem> problems)
        {
            return GenerateCanRawSignalXmlPrivate(signal, problems);
        }
        #endregion

        #region SyncSignal
        private QuantumXAnalogInSignal ReadAnalogInSignal(XElement signalRootElement)
        {
            return new QuantumXAnalogInSignal(ReadSyncSignal(signalRootElement));
        }

        private QuantumXFbgSignal ReadFbgSignal(XElement signalRootElement)
        {
            return new QuantumXFbgSignal(ReadSyncSignal(signalRootElement));
        }

        /// <summary>
        /// Shared by the analog in and FBG readers, which wrap the result in their own signal type.
        /// </summary>
        private QuantumXSyncSignal ReadSyncSignal(XElement signalRootElement)
        {
            var syncSignal = new QuantumXSyncSignal
            {
                Position = signalRootElement.GetAttributeValue<int>("address"),
                SynchronousMode = Common.Enums.SynchronousMode.Synchronous,
                Name = signalRootElement.GetElementValue("SignalName"),
            };

            var originOfNameValue = signalRootElement.GetElementValue<int>("OriginOfName");
            // The stored integer is mapped to OriginOfNameType, with Unknown passed in as the
            // fallback value.
            syncSignal.OriginOfName = EnumConverter<OriginOfNameType>.ToEnumFromValue(originOfNameValue, OriginOfNameType.Unknown);

            syncSignal.SampleRate = signalRootElement.GetElementValue<decimal>("OutputRate");
            // The filter is read from the same SyncSignal element, so filter children are expected
            // next to SignalName and OutputRate.
            syncSignal.SelectedFilter = _xmlFilterDataManager.ReadFilter(signalRootElement);

            var outputElement = signalRootElement.Element("Output");

            syncSignal.SignalReference = outputElement.GetElementValue("SignalReference");
            syncSignal.Description = outputElement.GetElementValue("Description");

            syncSignal.IsDaqAvailable = outputElement.GetElementValue<bool>("DaqAvailable");
            syncSignal.IsIsochronous = outputElement.GetElementValue<bool>("RtAvailable");

            return syncSignal;
        }
        #endregion


        #region SyncSignal
        /// <summary>
        /// Writes only address, name, output rate, filter and RtAvailable; SignalReference,
        /// Description, DaqAvailable and OriginOfName are read by ReadSyncSignal but never written
        /// here.
        /// </summary>
        private string GenerateSyncSignalXmlPrivate(SyncSignal signal, List<Problem> problems)
        {
            var signalXml = new StringBuilder();

            // The conditional access leaves the address value null when the signal does not
            // implement IQuantumXSignal.
            signalXml.Append(TagConverter.ToStartTag("SyncSignal",
                "address", (signal as IQuantumXSignal)?.Position.ToString()));

            signalXml.Append(TagConverter.ToElement("SignalName", signal.Name));
            signalXml.Append(TagConverter.ToElement("OutputRate", signal.SampleRate));
            signalXml.Append(_xmlFilterDataManager.GenerateFilterXml(signal.SelectedFilter, signal, problems));

            signalXml.Append(TagConverter.ToStartTag("Output"));
            // The hard cast throws InvalidCastException for a sync signal that does not implement
            // IQuantumXIsochronousSignal.
            signalXml.Append(TagConverter.ToElement("RtAvailable", ((IQuantumXIsochronousSignal)signal).IsIsochronous));
            signalXml.Append(TagConverter.ToEndTag("Output"));

            signalXml.Append(TagConverter.ToEndTag("SyncSignal"));

            return signalXml.ToString();
        }

        /// <summary>
        /// Builds a rename fragment that holds only the address attribute and the new name; the
        /// problems list is not used.
        /// </summary>
        private string GenerateSyncSignalNameXmlPrivate(IQuantumXSignal signal, string signalName, 
            List<Problem> problems)
        {
            var signalXml = new StringBuilder();

            signalXml.Append(TagConverter.ToStartTag("SyncSignal", 
                "address", signal.Position.ToString()));
            signalXml.Append(TagConverter.ToElement("SignalName", signalName));
            signalXml.Append(TagConverter.ToEndTag("SyncSignal"));

            return signalXml.ToString();
        }
        #endregion


        #region AnalogOut
        private QuantumXAnalogOutSignal ReadAnalogOutSignal(XElement signalRootElement)
        {
            // Position, sample rate and measurability are fixed instead of read, because the XML
            // holds one output signal per connector and no rate for it.
            var signal = new QuantumXAnalogOutSignal
            {
                Position = 1,
                SynchronousMode = Common.Enums.SynchronousMode.Synchronous,
                SampleRate = 0,
                IsMeasurable = false
            };

            var outputElement = signalRootElement.Element("Output");

            signal.SignalReference = outputElement.GetElementValue("SignalReference");

            var identificationElement = signalRootElement.Element("Identification");
            // The signal's name is the connector name stored under Identification, which is where
            // GenerateAnalogOutSignalXmlPrivate also writes it.
            signal.Name = identificationElement.GetElementValue("ConnectorName");

            signal.Scaling = _xmlScalingDataManager.ReadOutputScaling(signalRootElement);

            // A missing FilterType element means no filter is configured, so a NoFilter instance
            // is set instead of calling the filter reader.
            if (signalRootElement.HasElement("FilterType"))
            {
                signal.SelectedFilter = _xmlFilterDataManager.ReadFilter(signalRootElement);
            }
            else
            {
                signal.SelectedFilter = new NoFilter();
            }
            return signal;
        }

        private string GenerateAnalogOutSignalXmlPrivate(QuantumXAnalogOutSignal signal, 
            List<Problem> problems, bool generateSurroundingTag)
        {
            var signalXml = new StringBuilder();

            // The surrounding AnalogOut and Identification tags are optional, so the same scaling
            // and filter body can also be placed inside an AnalogOut element written elsewhere.
            // When the tags are written, the name is inserted with XML escaping inside ConnectorName.
            if (generateSurroundingTag)
            {
                signalXml.Append(TagConverter.ToStartTag("AnalogOut"));
                signalXml.Append(TagConverter.ToStartTag("Identification"));
                signalXml.Append(TagConverter.ToStartTag("ConnectorName"));

                signalXml.Append(XmlStringEscaper.Escape(signal.Name));

                signalXml.Append(TagConverter.ToEndTag("ConnectorName"));
                signalXml.Append(TagConverter.ToEndTag("Identification"));
            }

            // Scaling comes before the filter, and both are written whether or not the surrounding
            // tags are added.
            signalXml.Append(_xmlScalingDataManager.GenerateOutputScalingXml(signal, problems));
            signalXml.Append(_xmlFilterDataManager.GenerateFilterXml(signal.SelectedFilter, signal, problems));

            if (generateSurroundingTag)
            {
                signalXml.Append(TagConverter.ToEndTag("AnalogOut"));
            }

            return signalXml.ToString();
        }

        /// <summary>
        /// Writes the name through TagConverter.ToElement, unlike the full generator, which escapes
        /// the name itself between separate start and end tags.
        /// </summary>
        private string GenerateAnalogOutSignalNameXmlPrivate(string signalName, List<Problem> problems)
        {
            var signalXml = new StringBuilder();

            signalXml.Append(TagConverter.ToStartTag("AnalogOut"));
            signalXml.Append(TagConverter.ToStartTag("Identification"));
            signalXml.Append(TagConverter.ToElement("ConnectorName", signalName));
            signalXml.Append(TagConverter.ToEndTag("Identification"));
            signalXml.Append(TagConverter.ToEndTag("AnalogOut"));

            return signalXml.ToString();
        }
        #endregion

        #region Digital
        private QuantumXDigitalSignal ReadDigitalSignal(XElement signalRootElement)
        {
            var signal = new QuantumXDigitalSignal
            {
                Position = signalRootElement.GetAttributeValue<int>("address"),
                SynchronousMode = Common.Enums.SynchronousMode.Synchronous,
                Name = signalRootElement.GetElementValue("SignalName")
            };

            var originOfNameValue = signalRootElement.GetElementValue<int>("OriginOfName");
            signal.OriginOfName = EnumConverter<OriginOfNameType>.ToEnumFromValue(originOfNameValue, OriginOfNameType.Unknown);

            // The sample rate is set to a fixed 2400 and is not read from the XML.
            signal.SampleRate = 2400M;

            var outputElement = signalRootElement.Element("Output");

            signal.SignalReference = outputElement.GetElementValue("SignalReference");
            signal.Description = outputElement.GetElementValue("Description");

            signal.IsDaqAvailable = outputElement.GetElementValue<bool>("DaqAvailable");
            signal.IsIsochronous = outputElement.GetElementValue<bool>("RtAvailable");

            return signal;
        }

        private string GenerateDigitalSignalXmlPrivate(QuantumXDigitalSignal signal, List<Problem> problems)
        {
            var signalXml = new StringBuilder();

            // Unlike sync signals, digital signals write no rate or filter, only address, name and
            // RtAvailable.
            signalXml.Append(TagConverter.ToStartTag("Signal", 
                "address", signal.Position.ToString()));

            signalXml.Append(TagConverter.ToElement("SignalName", signal.Name));

            signalXml.Append(TagConverter.ToStartTag("Output"));
            signalXml.Append(TagConverter.ToElement("RtAvailable", signal.IsIsochronous));
            signalXml.Append(TagConverter.ToEndTag("Output"));

            signalXml.Append(TagConverter.ToEndTag("Signal"));

            return signalXml.ToString();
        }

        /// <summary>
        /// Rename fragment with the signal's address and the new name; the problems list is not
        /// used.
        /// </summary>
        private string GenerateDigitalSignalNameXmlPrivate(QuantumXDigitalSignal signal, string signalName, 
            List<Problem> problems)
        {
            var signalXml = new StringBuilder();

            signalXml.Append(TagConverter.ToStartTag("Signal", 
                "address", signal.Position.ToString()));
            signalXml.Append(TagConverter.ToElement("SignalName", signalName));
            signalXml.Append(TagConverter.ToEndTag("Signal"));

            return signalXml.ToString();
        }
        #endregion

        #region CanIn
        private QuantumXCanInSignal ReadCanInSignal(XElement signalRootElement, string signalName, out int timeout)
        {
            var signal = new QuantumXCanInSignal
            {
                Position = 1,
                SynchronousMode = Common.Enums.SynchronousMode.Synchronous,
                Name = signalName
            };

            // MaxRepTime is stored in seconds and turned into whole milliseconds; 0.5 gives 500,
            // and the cast drops fractions, so 0.0015 gives 1.
            timeout = (int)(signalRootElement.GetElementValue<decimal>("MaxRepTime") * 1000);

            // The sample rate is fixed at 10 and is not read from the XML.
            signal.SampleRate = 10;

            var outputElement = signalRootElement.Element("Output");

            signal.SignalReference = outputElement.GetElementValue("SignalReference");
            signal.Description = outputElement.GetElementValue("Description");

            signal.IsDaqAvailable = outputElement.GetElementValue<bool>("DaqAvailable");
            signal.IsIsochronous = outputElement.GetElementValue<bool>("RtAvailable");

            return signal;
        }

        private string GenerateCanInSignalXmlPrivate(QuantumXCanInSignal signal, List<Problem> problems)
        {
            // The timeout and sensor format live on the channel, so the signal's channel must be a
            // CanInChannel, or the method throws.
            var canInChannel = _device.FindChannel(signal) as CanInChannel;

            if (canInChannel == null)
            {
                throw new InvalidOperationException(string.Format(
                    "The channel of the signal ({0}) must be of type CanInChannel!", signal.GetUniqueID()));
            }

            var signalXml = new StringBuilder();

            signalXml.Append(TagConverter.ToStartTag("AsyncSignal"));

            // The timeout in milliseconds is divided as a decimal so fractions survive; 500 ms is
            // written as 0.5, where integer division would give 0.
            signalXml.Append(TagConverter.ToElement("MaxRepTime", (decimal)canInChannel.Sensor.Timeout / 1000));

            CanBusSensor canBusSensor = canInChannel.Sensor;

            // Passing true always applies the format mapping of GetFittingCanSignalFormat instead
            // of copying the sensor's raw format, and throws ArgumentException when the sensor's
            // scaling is not a CanBusScaling.
            RawValueFormat canSignalFormat = GetFittingCanSignalFormat(canBusSensor, true);
            // The numeric value returned by GetValue for the chosen format is what is stored in
            // SignalFormat.
            int iCanSignalFormat = (int)canSignalFormat.GetValue();
            signalXml.Append(TagConverter.ToElement("SignalFormat", iCanSignalFormat));

            signalXml.Append(TagConverter.ToStartTag("Output"));
            signalXml.Append(TagConverter.ToElement("RtAvailable", signal.IsIsochronous));
            signalXml.Append(TagConverter.ToEndTag("Output"));

            signalXml.Append(TagConverter.ToEndTag("AsyncSignal"));

            return signalXml.ToString();
        }

        /// <summary>
        /// With compatibleToCatman false, returns the sensor's own raw format unchanged. Otherwise
        /// the default is Float, and Int32 is chosen when the scaling factor is not 1, when the raw
        /// format is Int32, or when an 8 or 16 bit raw format has a SignalLength above 16. Factor
        /// 2.5 gives Int32; factor 1 with UInt16 and length 12 gives Float; factor 1 with Int16 and
        /// length 20 gives Int32.
        /// </summary>
        private RawValueFormat GetFittingCanSignalFormat(CanBusSensor sensor, bool compatibleToCatman)
        {
            var canBusSensor = sensor as CanBusSensor;
            // The parameter is already typed CanBusSensor, so this check only throws when the
            // sensor is null.
            if (canBusSensor == null)
            {
                throw new ArgumentException("GetFittingCanSignalFormat only allows CanBusSensors", nameof(sensor));
            }
            var canBusScaling = canBusSensor.Scaling as CanBusScaling;
            if (canBusScaling == null)
            {
                throw new ArgumentException("GetFittingCanSignalFormat only allows CanBusScaling", nameof(sensor));
            }
            if (!compatibleToCatman)
            {
                return canBusSensor.RawValueFormat;
            }
            var canSignalFormat = RawValueFormat.Float;
            if (canBusScaling.Factor != 1.0M)
            {
                canSignalFormat = RawValueFormat.Int32;
            }
            else
            {
                if ((canBusSensor.RawValueFormat == RawValueFormat.UInt8)
                    || (canBusSensor.RawValueFormat == RawValueFormat.Int8)
                    || (canBusSensor.RawValueFormat == RawValueFormat.UInt16)
                    || (canBusSensor.RawValueFormat == RawValueFormat.Int16)
                    )
                {
                    // A signal longer than 16 bits does not fit the 8 or 16 bit raw type, so it is
                    // widened to Int32 and returned at once.
                    if (canBusSensor.SignalLength > 16)
                    {
                        canSignalFormat = RawValueFormat.Int32;
                        return canSignalFormat;
                    }
                }
                if (canBusSensor.RawValueFormat == RawValueFormat.Int32)
                {
                    canSignalFormat = RawValueFormat.Int32;
                }
            }
            return canSignalFormat;
        }
        #endregion


        #region CanRaw
        private QuantumXCanRawSignal ReadCanRawSignal(XElement signalRootElement, string signalName)
        {
            // CAN raw signals are the only ones here marked asynchronous; their position is fixed
            // to 1.
            var signal = new QuantumXCanRawSignal
            {
                Position = 1,
                SynchronousMode = Common.Enums.SynchronousMode.Asynchronous
            };

            var outputElement = signalRootElement.Element("Output");

            signal.SignalReference = outputElement.GetElementValue("SignalReference");
            signal.IsDaqAvailable = outputElement.GetElementValue<bool>("DaqAvailable");
            signal.IsIsochronous = outputElement.GetElementValue<bool>("RtAvailable");

            signal.Name = signalName;

            return signal;
        }

        /// <summary>
        /// The channel check only ensures the signal belongs to a CanRawChannel; nothing from the
        /// channel is written, and the fragment carries only RtAvailable.
        /// </summary>
        private string GenerateCanRawSignalXmlPrivate(QuantumXCanRawSignal signal, List<Problem> problems)
        {
            var canRawChannel = _device.FindChannel(signal) as CanRawChannel;

            if (canRawChannel == null)
            {
                throw new InvalidOperationException(string.Format(
                    "The channel of the signal ({0}) must be of type CanRawChannel!", signal.GetUniqueID()));
            }

            var signalXml = new StringBuilder();

            signalXml.Append(TagConverter.ToStartTag("AsyncSignal"));
            signalXml.Append(TagConverter.ToStartTag("Output"));
            signalXml.Append(TagConverter.ToElement("RtAvailable", signal.IsIsochronous));
            signalXml.Append(TagConverter.ToEndTag("Output"));
            signalXml.Append(TagConverter.ToEndTag("AsyncSignal"));

            return signalXml.ToString();
        }
        #endregion
    }
}

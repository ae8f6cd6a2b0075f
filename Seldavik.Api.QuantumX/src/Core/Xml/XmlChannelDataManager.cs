/*
 * Converts QuantumX channel objects to and from the device's XML for analog in and out, digital,
 * CAN in, CAN raw, CAN out and fiber (FBG) channels. The Read methods take parsed XElements and
 * build channel objects, handing the sensor, signal, zero-balance and detection-range parts to
 * four helper managers that share this manager's device. The Generate methods do the reverse and
 * build XML text with TagConverter in a fixed element order, adding any adjustments to the
 * caller's problems list. The Get...XPath methods build the path to the element that a generated
 * fragment belongs to, so a full channel or a small fragment (name, activation, unit, input
 * reference) can be written in place. Input module references are kept on the objects without the
 * UUID= prefix and carry it only inside the XML.
 */
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.QuantumX.Utils;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Seldavik.Api.QuantumX.Core.Xml
{
    /// <summary>
    /// Maps each channel kind to its XML element and back. It holds no state of its own beyond the
    /// device from the base class and the four helper managers built from it.
    /// </summary>
    internal class XmlChannelDataManager : XmlDataManager
    {
        #region Private Members

        /// <summary>
        /// Stripped from ModuleReference when reading and put back in front when generating. The
        /// channel objects therefore hold only the bare reference, for example "UUID=00000000A1B2"
        /// in XML becomes "00000000A1B2" on the channel.
        /// </summary>
        private const string INPUT_MODULE_REFERENCE_PREFIX = "UUID=";

        /// <summary>
        /// Reads and writes the signal parts of every channel kind; the digital and analog-out name
        /// fragments are also built there.
        /// </summary>
        private readonly XmlSignalDataManager _xmlSignalDataManager;
        private readonly XmlZeroBalanceDataManager _xmlZeroBalanceDataManager;
        private readonly XmlSensorDataManager _xmlSensorDataManager;
        /// <summary>
        /// Used only for fiber channels. The detection range is read before the sensor because the
        /// sensor read needs it.
        /// </summary>
        private readonly XmlDetectionRangeDataManager _xmlDetectionRangeManager;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// All four helpers get the same device as this manager. Problems they report and lookups
        /// they make therefore refer to the same QuantumX module.
        /// </summary>
        internal XmlChannelDataManager(QuantumXDevice device)
            : base(device)
        {
            this._xmlSignalDataManager = new XmlSignalDataManager(this._device);
            this._xmlZeroBalanceDataManager = new XmlZeroBalanceDataManager(this._device);
            this._xmlSensorDataManager = new XmlSensorDataManager(this._device);
            this._xmlDetectionRangeManager = new XmlDetectionRangeDataManager(this._device);
        }

        #endregion Constructor

        #region Private Methods

        #region Read

        /// <summary>
        /// Builds one CAN input channel from a CanInChannel element. Position is the running index
        /// passed in by ReadCanInChannels, while XmlAddressPosition keeps the element's own address
        /// attribute so the channel can later be written back to the same element.
        /// </summary>
        private QuantumXCanInChannel ReadCanInChannel(XElement channelElement, int connectorPosition, int channelPosition)
        {
            //Read Channel
            QuantumXCanInChannel channel = new QuantumXCanInChannel
            {
                ConnectorPosition = connectorPosition,
                Position = channelPosition,
                XmlAddressPosition = channelElement.GetAttributeValue<int>("address"),
                IsActivated = channelElement.GetElementValue<bool>("Active"),
                //usig InnerText because GetElementValue<string>() will return null if element is empty
                Name = channelElement.GetElementValue("ChannelName")
            };

            //note: read out all settings first, because we need the timeout info from the signal within the sensor type

            //read out origin of name
            int originOfNameValue = channelElement.GetElementValue<int>("OriginOfName");
            // Values that do not map to an OriginOfNameType member become OriginOfNameType.Unknown
            // instead of failing the read.
            channel.OriginOfName = EnumConverter<OriginOfNameType>.ToEnumFromValue(originOfNameValue, OriginOfNameType.Unknown);

            // The "as" cast leaves Sensor null when the sensor read does not return a
            // CanBusSensor. The timeout copy below is then skipped.
            channel.Sensor = this._xmlSensorDataManager.ReadSensor(channelElement) as CanBusSensor;

            // Filled by ReadCanInSignal as it reads the single signal. It has to exist before the
            // sensor can be updated, which is why the sensor is read first and patched afterwards.
            int timeout;
            channel.Signals = new List<Signal>
                {
                    this._xmlSignalDataManager.ReadCanInSignal(channelElement, out timeout)
                };

            //update timeout-value (as it's a CAN related timeout)
            if (channel.Sensor != null)
            {
                // The timeout lives on the signal in the XML but on the sensor in the object
                // model. For example, a signal read with timeout 500 leaves channel.Sensor.Timeout
                // at 500.
                channel.Sensor.Timeout = timeout;
            }

            return channel;
        }

        /// <summary>
        /// A CAN raw channel always has Position 1 and exactly one signal, built from all the raw
        /// signal data in the element. Only ReadCanRawChannels calls it, and only for the first
        /// CanRawReceiver.
        /// </summary>
        private QuantumXCanRawChannel ReadCanRawChannel(XElement channelElement, int connectorPosition)
        {
            //Read Channel
            return new QuantumXCanRawChannel
            {
                ConnectorPosition = connectorPosition,
                Position = 1,
                XmlAddressPosition = channelElement.GetAttributeValue<int>("address"),
                IsActivated = channelElement.GetElementValue<bool>("Active"),
                Name = channelElement.GetElementValue("ChannelName"),
                Signals = new List<Signal> { this._xmlSignalDataManager.ReadCanRawSignals(channelElement) }
            };
        }

        /// <summary>
        /// Shared by analog-out, digital-input and CAN-out channels. It reads the Input child of
        /// the given element, or sets both references to empty strings when there is no Input.
        /// GenerateInputSignalReferenceXml then treats empty strings as "not configured" and writes
        /// no UUID prefix.
        /// </summary>
        private static void FillInputSignalReference(IInputSignalReference channel, XElement channelRootElement)
        {
            if (channelRootElement.HasElement("Input"))
            {
                XElement inputElement = channelRootElement.Element("Input");
                var inputModuleReference = inputElement.GetElementValue("ModuleReference");
                // Replace removes every occurrence of the prefix, not only a leading one. A module
                // reference read here matches what GenerateInputSignalReferenceXml prefixes again
                // on write.
                channel.InputModuleReference = inputModuleReference.Replace(INPUT_MODULE_REFERENCE_PREFIX, string.Empty);
                channel.InputSignalReference = inputElement.GetElementValue("SignalReference");
            }
            else
            {
                // Empty strings rather than null, so callers can test the references without null
                // checks and String.IsNullOrEmpty in the generator sees them as unset.
                channel.InputModuleReference = string.Empty;
                channel.InputSignalReference = string.Empty;
            }
        }

        /// <summary>
        /// Writes the channel's stored input reference back as an Input element with address 1. The
        /// prefix is added only when a module reference is set; for example "00000000A1B2" becomes
        /// "UUID=00000000A1B2", while an empty reference passes null to ModuleReference.
        /// </summary>
        private static string GenerateInputSignalReferenceXml(IInputSignalReference channel)
        {
            //If no input device is configured the string must be wellformed empty, but ot null because the Api application cannot work with nulls
            string inputModuleReference = null;
            // Empty and null are treated alike, so a channel filled by FillInputSignalReference
            // without an Input element produces no prefixed value.
            if (!String.IsNullOrEmpty(channel.InputModuleReference))
            {
                inputModuleReference = INPUT_MODULE_REFERENCE_PREFIX + channel.InputModuleReference;
            }

            StringBuilder sb = new StringBuilder();
            // The address is fixed at 1 here. The overload taking inputPosition lets callers
            // choose it.
            sb.Append(TagConverter.ToStartTag("Input", "address", "1"));
            sb.Append(TagConverter.ToElement("ModuleReference", inputModuleReference));
            sb.Append(TagConverter.ToElement("SignalReference", channel.InputSignalReference));
            sb.Append(TagConverter.ToEndTag("Input"));

            return sb.ToString();
        }

        /// <summary>
        /// Builds the prefixed module reference from a device's Uuid, or returns null when no
        /// device is given. GenerateInputSignalReferenceXml with an input position uses it.
        /// </summary>
        private static string GenerateInputSignalModuleReferenceString(QuantumXDevice inputSignalDevice)
        {
            if (inputSignalDevice != null)
            {
                // "X12" formats the Uuid as uppercase hexadecimal padded to twelve digits. For
                // example, 0x1A2B gives "UUID=000000001A2B".
                return INPUT_MODULE_REFERENCE_PREFIX + inputSignalDevice.Uuid.ToString("X12");
            }
            return null;
        }

        /// <summary>
        /// Reads the single analog input channel of a connector from its channel root element.
        /// Position and XmlAddressPosition are fixed at 1 because each connector carries one such
        /// channel.
        /// </summary>
        internal QuantumXAnalogInChannel ReadAnalogInChannel(XElement channelRootElement, int connectorPosition)
        {
            //Read Channel
            QuantumXAnalogInChannel channel = new QuantumXAnalogInChannel
            {
                ConnectorPosition = connectorPosition,
                Position = 1,
                XmlAddressPosition = 1,
                Name = channelRootElement.GetElementValue<string>("ChannelName")
            };

            //read out origin of name
            int originOfNameValue = channelRootElement.GetElementValue<int>("OriginOfName");
            channel.OriginOfName = EnumConverter<OriginOfNameType>.ToEnumFromValue(originOfNameValue, OriginOfNameType.Unknown);

            //Read Sensor
            AutoCalibrationMode autoCalibrationMode;
            // Auto-calibration and TEDS usage come out of the sensor element but are stored on the
            // channel. GenerateAnalogInChannelXml hands them back to GenerateSensorXml, so both
            // sides must keep them in step.
            TedsUsageMode tedsUsageMode;
            XElement sensorElement = channelRootElement.Element("Sensor");
            // Only the Sensor child element is passed on, while zero balance and signals below are
            // read from the channel root.
            channel.Sensor = this._xmlSensorDataManager.ReadSensor(sensorElement, out autoCalibrationMode, out tedsUsageMode);
            channel.AutoCalibrationMode = autoCalibrationMode;
            channel.TedsUsageMode = tedsUsageMode;

            //Read Zero
            channel.Zero = this._xmlZeroBalanceDataManager.ReadZeroBalance(channelRootElement);

            //Read Signals
            channel.Signals = this._xmlSignalDataManager.ReadAnalogInSignals(channelRootElement);

            return channel;
        }

        #endregion Read

        #region Generate

        /// <summary>
        /// Writes a complete AnalogInChannel element in the order sensor, optional output unit,
        /// signals, zero balance, name. A null signal or one that is not a QuantumXAnalogInSignal
        /// throws, and the partly built text is discarded, so the caller gets no XML at all.
        /// </summary>
        internal string GenerateAnalogInChannelXml(QuantumXAnalogInChannel channel, List<Problem> problems)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(TagConverter.ToStartTag("AnalogInChannel"));

            //generate Sensor
            sb.Append(this._xmlSensorDataManager.GenerateSensorXml(channel.Sensor, channel.AutoCalibrationMode, channel.TedsUsageMode, problems));

            // Only thermocouple and Pt sensors get an OutputUnit element. For them
            // GenerateOutputUnitXml chooses between FollowSensor 0 with an explicit unit and
            // FollowSensor 1.
            if (channel.Sensor is ThermoCoupleSensor || channel.Sensor is PtSensor)
            {
                sb.Append(this.GenerateOutputUnitXml(channel.Sensor, problems));
            }

            //generate Signal
            foreach (Signal signal in channel.Signals)
            {
                // Every signal in the list is written, not only the first.
                if (signal != null)
                {
                    var analogSignal = signal as QuantumXAnalogInSignal;
                    if (analogSignal != null)
                    {
                        sb.Append(this._xmlSignalDataManager.GenerateAnalogInSignalXml(analogSignal, problems));
                    }
                    else
                    {
                        throw new InvalidOperationException(String.Format("Signal is not of type {0}", typeof(QuantumXAnalogInSignal).Name));
                    }
                }
                else
                {
                    throw new InvalidOperationException("signal is null");
                }
            }

            //generate ZeroBalance
            sb.Append(this._xmlZeroBalanceDataManager.GenerateZeroBalancingXml(channel.Zero));

            //generate Name
            sb.Append(TagConverter.ToElement("ChannelName", channel.Name));

            sb.Append(TagConverter.ToEndTag("AnalogInChannel"));

            return sb.ToString();
        }

        /// <summary>
        /// Analog input channels sit under the amplifier connector, whose index is part of the
        /// element name rather than an attribute. For example, XmlAddressPosition 3 gives
        /// "/Amplifier/Connector3/Mode/AnalogInChannel".
        /// </summary>
        internal string GetAnalogInChannelXPath(IQuantumXConnector connector)
        {
            return String.Format("/{0}/{1}{2}/{3}/{4}", 
                "Amplifier",
                "Connector",
                connector.XmlAddressPosition,
                "Mode",
                "AnalogInChannel");
        }

        /// <summary>
        /// Builds an AnalogInChannel element holding only ChannelName, to be written at the path
        /// from GetAnalogInChannelXPath when just the name changes. The problems list is not
        /// touched.
        /// </summary>
        internal string GenerateAnalogInChannelNameXml(string channelName,List<Problem> problems)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(TagConverter.ToStartTag("AnalogInChannel"));

            //generate Name
            sb.Append(TagConverter.ToElement("ChannelName", channelName));

            sb.Append(TagConverter.ToEndTag("AnalogInChannel"));

            return sb.ToString();
        }
        #endregion Generate

        /// <summary>
        /// Builds the OutputUnit element from the sensor's engineering unit. It requires a non-null
        /// sensor with Scaling set, because the unit text is read before any type check.
        /// </summary>
        internal string GenerateOutputUnitXml(Seldavik.Api.SensorDB.Entities.Sensor sensor, List<Problem> problems)
        {
            StringBuilder sb = new StringBuilder();

            int unitId;
            // When ConvertUnit cannot map the unit text, unitId falls back to 100000. The branches
            // below then use that value to pick the element layout.
            if (!FrameworkDllWrapper.ConvertUnit(sensor.Scaling.EngineeringUnit, out unitId))
            {
                unitId = 100000;
            }

            sb.Append(TagConverter.ToStartTag("OutputUnit"));

            // FBG sensors always get UnitId and UserText, even when unitId is the 100000 fallback.
            if (sensor is FbgSensor)
            {
                sb.Append(TagConverter.ToElement("UnitId", unitId));
                sb.Append(TagConverter.ToElement("UserText", sensor.Scaling.EngineeringUnit)); 
            }
            else if ((sensor is ThermoCoupleSensor || sensor is PtSensor) && unitId != 100000)
            {
                // Reached for thermocouple and Pt sensors only when ConvertUnit succeeded.
                // FollowSensor 0 goes with the explicit UnitId and the original unit text.
                sb.Append(TagConverter.ToElement("FollowSensor", "0"));
                sb.Append(TagConverter.ToElement("UnitId", unitId));
                sb.Append(TagConverter.ToElement("UserText",sensor.Scaling.EngineeringUnit)); 
            }
            else
            {
                // Covers thermocouple or Pt sensors whose unit could not be converted, and every
                // other non-FBG sensor. For example, a Pt sensor with a unit text ConvertUnit
                // rejects ends up with FollowSensor 1 and no UnitId.
                sb.Append(TagConverter.ToElement("FollowSensor", "1"));
            }
            
            sb.Append(TagConverter.ToEndTag("OutputUnit"));
            
            return sb.ToString();
        }

        /// <summary>
        /// Reads the single analog output channel of an additional connector. Identification,
        /// calibration data and the name all come from the Identification child, so that element
        /// must be present or the reads below fail.
        /// </summary>
        internal QuantumXAnalogOutChannel ReadAnalogOutChannel(XElement channelRootElement, int connectorPosition)
        {
            //Read Channel
            QuantumXAnalogOutChannel channel = new QuantumXAnalogOutChannel
            {
                ConnectorPosition = connectorPosition,
                Position = 1,
                XmlAddressPosition = 1
            };

            //Read Identification
            XElement identificationElement = channelRootElement.Element("Identification");
            // The property is spelled Indentifier; GenerateAnalogOutChannelXml writes the same
            // property back to ConnectorId.
            channel.Indentifier = identificationElement.GetElementValue("ConnectorId");

            var calDate = identificationElement.GetElementValue("CalDate");
            // The calibration date travels as text in the XML and is converted here.
            // GenerateAnalogOutChannelXml turns it back into text with DateTimeConverter.ToString.
            channel.CalibrationDate = DateTimeConverter.ToDateTime(calDate);
            var calPeriod = identificationElement.GetElementValue<int>("CalPeriod");
            // The object stores an expiration date while the XML stores a period.
            // GenerateAnalogOutChannelXml recomputes CalPeriod from the two dates with
            // CalculateCalibrationExpirationPeriod, so both converters must agree for a
            // read-then-write to keep the value.
            channel.CalibrationExpirationDate = DateTimeConverter.CalculateCalibrationExpirationDate(channel.CalibrationDate, calPeriod);
            channel.CalibratedBy = identificationElement.GetElementValue("CalInitials");
            channel.Name = identificationElement.GetElementValue("ConnectorName");

            // The Input element is looked for directly under the AnalogOut root, where
            // GenerateAnalogOutChannelXml places it after Identification.
            FillInputSignalReference(channel, channelRootElement);

            //Read Signal
            channel.Signals = this._xmlSignalDataManager.ReadAnalogOutSignals(channelRootElement);

            return channel;
        }

        /// <summary>
        /// Writes a complete AnalogOut element: Identification, then the Input reference with
        /// address 1, then the one output signal. The channel must carry exactly one signal, and it
        /// must be a QuantumXAnalogOutSignal.
        /// </summary>
        internal string GenerateAnalogOutChannelXml(QuantumXAnalogOutChannel channel, List<Problem> problems)
        {
            // A null list, an empty list or more than one signal all throw before any XML is
            // built.
            if (channel.Signals == null || channel.Signals.Count != 1)
            {
                throw new InvalidOperationException("Invalid number of signals for QuantumXDigitalSignal");
            }

            if (channel.Signals[0] as QuantumXAnalogOutSignal == null)
            {
                throw new InvalidOperationException("QuantumXAnalogOutSignal has no signal available");
            }

            StringBuilder sb = new StringBuilder();

            // The element order Identification, Input, signal is the one ReadAnalogOutChannel
            // expects to find again.
            sb.Append(TagConverter.ToStartTag("AnalogOut"));

            //indentification
            sb.Append(TagConverter.ToStartTag("Identification"));

            sb.Append(TagConverter.ToElement("ConnectorId", channel.Indentifier));

            string calDate = DateTimeConverter.ToString(channel.CalibrationDate);

            sb.Append(TagConverter.ToElement("CalDate", calDate));
            sb.Append(TagConverter.ToElement("CalPeriod", DateTimeConverter.CalculateCalibrationExpirationPeriod(channel.CalibrationDate, channel.CalibrationExpirationDate)));
            sb.Append(TagConverter.ToElement("CalInitials", channel.CalibratedBy));
            sb.Append(TagConverter.ToElement("ConnectorName", channel.Name));

            sb.Append(TagConverter.ToEndTag("Identification"));

            sb.Append(GenerateInputSignalReferenceXml(channel));
            sb.Append(this._xmlSignalDataManager.GenerateAnalogOutSignalXml(channel.Signals[0] as QuantumXAnalogOutSignal, problems, false));

            sb.Append(TagConverter.ToEndTag("AnalogOut"));

            return sb.ToString();
        }

        internal string GetAnalogOutChannelXPath(IQuantumXConnector connector)
        {
            return String.Format("/{0}/{1}[@{2}=\"{3}\"]/{4}/{5}", 
                "AdditionalConnector",
                "Connector",
                "address", 
                connector.XmlAddressPosition,
                "Mode",
                "AnalogOut");
        }

        /// <summary>
        /// The analog-out name fragment is built entirely by the signal manager, with the problems
        /// list passed through.
        /// </summary>
        internal string GenerateAnalogOutChannelNameXml(string channelName, List<Problem> problems)
        {
            return this._xmlSignalDataManager.GenerateAnalogOutSignalNameXml(channelName,problems);
        }

        /// <summary>
        /// Reads a digital I/O pin. Polarity, default value and input reference come from the Mode
        /// element chosen by its choice attribute, while the signals are read from the connector
        /// root. The channel name is copied from the first signal, so ReadDigitalSignals must
        /// return at least one signal.
        /// </summary>
        internal QuantumXDigitalChannel ReadDigitalChannel(XElement connectorRootElement, int connectorPosition, DirectionType direction)
        {
            // The mode element is whichever child GetElementByChoice selects through the "choice"
            // attribute. GenerateDigitalChannelXml writes that attribute with the direction text.
            XElement modeElement = connectorRootElement.GetElementByChoice("Mode", "choice");
           
            //Read Channel
            QuantumXDigitalChannel channel = new QuantumXDigitalChannel();

            channel.ConnectorPosition = connectorPosition;
            channel.Position = 1;
            channel.XmlAddressPosition = 1;
            // Polarity true is stored as IsInverted, and GenerateDigitalChannelXml writes
            // IsInverted back to Polarity.
            channel.IsInverted = modeElement.GetElementValue<bool>("Polarity");

            // Only input pins carry Default and Input in the XML, and GenerateDigitalChannelXml
            // writes them only for the Input direction.
            if (direction == DirectionType.Input)
            {
                int defaultValue = modeElement.GetElementValue<int>("Default");
                channel.DefaultValue = EnumConverter<DigitalValueType>.ToEnumFromValue(defaultValue);
                FillInputSignalReference(channel, modeElement);
            }
            else
            {
                //Default
                channel.DefaultValue = DigitalValueType.LOW;
                // Pins that are not inputs get fixed values: a LOW default and empty references,
                // the same empty state FillInputSignalReference uses when no Input element exists.
                channel.InputModuleReference = String.Empty;
                channel.InputSignalReference = String.Empty;
            }

            // Read Signal
            channel.Signals = this._xmlSignalDataManager.ReadDigitalSignals(connectorRootElement);

            // Set channel name derived from signalname
            channel.Name = channel.Signals[0].Name;

            return channel;
        }

        /// <summary>
        /// Writes a complete Pin element: Mode with the direction choice, the direction element
        /// with Polarity (plus Default and Input for inputs), then the one digital signal after
        /// Mode. The channel must hold exactly one signal of type QuantumXDigitalSignal.
        /// </summary>
        internal string GenerateDigitalChannelXml(
            QuantumXDigitalConnector connector, 
            QuantumXDigitalChannel channel, 
            List<Problem> problems)
        {
            if (channel.Signals == null || channel.Signals.Count != 1)
            {
                throw new InvalidOperationException("Invalid number of signals for QuantumXDigitalSignal");
            }

            if (channel.Signals[0] as QuantumXDigitalSignal == null)
            {
                throw new InvalidOperationException("QuantumXDigitalSignal has no signal available");
            }

            // The connector's direction is mapped to its additional text value. The same text is
            // used as the choice attribute and as the name of the wrapped element, so both must
            // agree.
            string directionMode = (string)EnumConverter<QuantumXDirectionType>.ToAdditionalValueFromValue((int)connector.Direction);

            StringBuilder sb = new StringBuilder();
            // The address comes from the connector, not the channel, because a digital pin is
            // addressed by its connector position.
            sb.Append(TagConverter.ToStartTag("Pin", 
                "address", connector.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToStartTag("Mode", 
                "choice", directionMode));
            sb.Append(TagConverter.ToStartTag(directionMode));
            sb.Append(TagConverter.ToElement("Polarity", channel.IsInverted));

            // The connector's direction decides whether Default and Input are written, matching
            // the direction test in ReadDigitalChannel.
            if (connector.Direction == DirectionType.Input)
            {
                sb.Append(TagConverter.ToElement("Default", (int)(channel.DefaultValue)));
                sb.Append(GenerateInputSignalReferenceXml(channel));
            }
            
            sb.Append(TagConverter.ToEndTag(directionMode));
            sb.Append(TagConverter.ToEndTag("Mode"));

            // The signal goes after Mode but still inside Pin.
            sb.Append(this._xmlSignalDataManager.GenerateDigitalSignalXml(channel.Signals[0] as QuantumXDigitalSignal, problems));
            sb.Append(TagConverter.ToEndTag("Pin"));

            return sb.ToString();
        }

        internal string GetDigitalChannelXPath(IQuantumXConnector connector)
        {
            return String.Format("/{0}/{1}/{2}[@{3}=\"{4}\"]", 
                "AdditionalConnector",
                "DigitalIO",
                "Pin", 
                "address",
                connector.XmlAddressPosition);
        }

        /// <summary>
        /// Renames a digital channel by writing the new name through the signal XML inside Pin.
        /// This matches ReadDigitalChannel, which takes the channel name from the first signal's
        /// name.
        /// </summary>
        internal string GenerateDigitalChannelNameXml(QuantumXDigitalConnector connector, string channelName, List<Problem> problems)
        {
            // The four checks require exactly one channel of type QuantumXDigitalChannel holding
            // exactly one QuantumXDigitalSignal; anything else throws before building XML.
            if (connector.Channels == null || connector.Channels.Count != 1)
            {
                throw new InvalidOperationException("Invalid number of channels for QuantumXDigitalConnector");
            }

            if (connector.Channels[0] as QuantumXDigitalChannel == null)
            {
                throw new InvalidOperationException("QuantumXDigitalConnector has no channel available");
            }

            if (connector.Channels[0].Signals == null || connector.Channels[0].Signals.Count != 1)
            {
                throw new InvalidOperationException("Invalid number of signals for QuantumXDigitalChannel");
            }

            if (connector.Channels[0].Signals[0] as QuantumXDigitalSignal == null)
            {
                throw new InvalidOperationException("QuantumXDigitalChannel has no signal available");
            }

            // The Pin address comes from the connector, matching GetDigitalChannelXPath.
            StringBuilder sb = new StringBuilder();

            sb.Append(TagConverter.ToStartTag("Pin", 
                "address", connector.XmlAddressPosition.ToString()));
            sb.Append(this._xmlSignalDataManager.GenerateDigitalSignalNameXml(connector.Channels[0].Signals[0] as QuantumXDigitalSignal, channelName,problems));
            sb.Append(TagConverter.ToEndTag("Pin"));

            return sb.ToString();
        }

        /// <summary>
        /// Reads every CanInChannel child of the connector element in document order.
        /// channelPosition is passed by ref and incremented before each read, so a caller starting
        /// at 0 with three elements gets positions 1, 2 and 3 and ends with 3; passing the same
        /// variable on to the next Read...Channels call continues the numbering.
        /// </summary>
        internal List<QuantumXCanInChannel> ReadCanInChannels(XElement connectorElement, int connectorPosition, ref int channelPosition)
        {
            List<QuantumXCanInChannel> channels = new List<QuantumXCanInChannel>();
            foreach (
                XElement channelElement in
                connectorElement.XPathSelectElements(String.Format("{0}", "CanInChannel")))
            {
                //channel position increment
                channelPosition++;

                // The running position becomes the channel's Position, while the element's address
                // attribute becomes XmlAddressPosition. The two can differ.
                QuantumXCanInChannel channel = this.ReadCanInChannel(channelElement, connectorPosition, channelPosition);

                channels.Add(channel);
            }
            return channels;
        }
        /// <summary>
        /// Writes the channels one after the other with no wrapping element. An exception from any
        /// channel stops the whole result.
        /// </summary>
        internal string GenerateCanInChannelsXml(IEnumerable<QuantumXCanInChannel> channels, List<Problem> problems)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var channel in channels)
            {
                sb.Append(this.GenerateCanInChannelXml(channel, problems));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes a full CanInChannel element: Active, ChannelName, sensor, then only the first
        /// signal. Any further signals in the list are ignored.
        /// </summary>
        internal string GenerateCanInChannelXml(QuantumXCanInChannel channel, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            if (channel.Sensor == null)
            {
                throw new ArgumentNullException("channel.Sensor");
            }

            // Signals must exist with a non-null first entry. A null Signals list is not caught
            // here and fails on the Count access.
            if (channel.Signals.Count < 1 || channel.Signals[0] == null)
            {
                throw new ArgumentNullException("channel.Signals");
            }

            string channelStartTag = "CanInChannel";

            StringBuilder sb = new StringBuilder();

            // The address attribute is the channel's XmlAddressPosition, so the element matches
            // the predicate built by GetCanInChannelXPath.
            sb.Append(TagConverter.ToStartTag(channelStartTag,
                "address", channel.XmlAddressPosition.ToString()));

            sb.Append(TagConverter.ToElement("Active",channel.IsActivated));

            sb.Append(TagConverter.ToElement("ChannelName", channel.Name));

            //generate Sensor
            sb.Append(this._xmlSensorDataManager.GenerateSensorXml(channel.Sensor,AutoCalibrationMode.Disable,(TedsUsageMode)(-1),problems));
            
            //generate Signal
            sb.Append(this._xmlSignalDataManager.GenerateCanInSignalXml(channel.Signals[0] as QuantumXCanInSignal, problems));
             
            sb.Append(TagConverter.ToEndTag(channelStartTag));

            return sb.ToString();
        }

        /// <summary>
        /// Writes the CanRawReceiver element with Active, ChannelName and the first raw signal. The
        /// channel name may be changed as a side effect before writing.
        /// </summary>
        internal string GenerateCanRawChannelXml(QuantumXCanRawChannel channel, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            if (channel.Signals.Count < 1 || channel.Signals[0] == null)
            {
                throw new ArgumentNullException("channel.Signals");
            }

            //channel name must always be consistent with signal name
            if (channel.Signals[0].Name != channel.Name)
            {
                // The adjustment is reported as a ValueAdaptedWarning with the old channel name
                // and the signal name that replaces it. The channel object itself is then changed,
                // so the caller sees the new name afterwards.
                problems.Add(new ValueAdaptedWarning(this._device, channel, SettingType.Channel, "Name", channel.Name, channel.Signals[0].Name));
                channel.Name = channel.Signals[0].Name;
            }

            // CanRawReceiver carries no address attribute, because ReadCanRawChannels only uses
            // the first such element of a connector.
            string channelRootElement = "CanRawReceiver";

            StringBuilder sb = new StringBuilder();

            sb.Append(TagConverter.ToStartTag(channelRootElement));

            sb.Append(TagConverter.ToElement("Active", channel.IsActivated));
            sb.Append(TagConverter.ToElement("ChannelName", channel.Name));

            //generate Signal
            sb.Append(this._xmlSignalDataManager.GenerateCanRawSignalXml(channel.Signals[0] as QuantumXCanRawSignal, problems));

            sb.Append(TagConverter.ToEndTag(channelRootElement));

            return sb.ToString();
        }

        /// <summary>
        /// Builds the path to one CAN input channel. The connector is looked up on the device, and
        /// its XmlView decides whether the connector is written as an indexed amplifier connector
        /// or as an additional connector with an address attribute.
        /// </summary>
        internal string GetCanInChannelXPath(QuantumXCanInChannel channel)
        {
            // The code assumes FindConnector returns an IQuantumXConnector for this channel;
            // XmlView is read from it without a null check.
            IQuantumXConnector connector = this._device.FindConnector(channel) as IQuantumXConnector;

            StringBuilder sb = new StringBuilder();
            // Connector view example: connector 1 and channel address 4 give
            // "/Amplifier/Connector1/Mode/CanBus/CanInChannel[@address=\"4\"]".
            if (connector.XmlView == XmlViewType.Connector)
            {
                sb.AppendFormat("/{0}/{1}{2}/{3}",
                    "Amplifier",
                    "Connector",
                    connector.XmlAddressPosition,
                    "Mode");
            }
            else
            {
                // Additional-connector view example: connector 2 and channel address 4 give
                // "/AdditionalConnector/Connector[@address=\"2\"]/Mode/CanBus/CanInChannel[@address=\"4\"]".
                sb.AppendFormat("/{0}/{1}[@{2}=\"{3}\"]/{4}",
                    "AdditionalConnector",
                    "Connector",
                    "address",
                    connector.XmlAddressPosition,
                    "Mode");
            }

            // This suffix is the same for both connector views.
            sb.AppendFormat("/{0}/{1}[@{2}=\"{3}\"]"
                , "CanBus"
                , "CanInChannel"
                , "address"
                , channel.XmlAddressPosition);

            return sb.ToString();
        }

        /// <summary>
        /// Same connector lookup and the same two connector views as GetCanInChannelXPath. The
        /// CanRawReceiver step has no address predicate because a connector has at most one raw
        /// receiver in use.
        /// </summary>
        internal string GetCanRawChannelXPath(QuantumXCanRawChannel channel)
        {
            IQuantumXConnector connector = this._device.FindConnector(channel) as IQuantumXConnector;
            StringBuilder sb = new StringBuilder();
            if (connector.XmlView == XmlViewType.Connector)
            {
                sb.AppendFormat("/{0}/{1}{2}/{3}",
                    "Amplifier",
                    "Connector",
                    connector.XmlAddressPosition,
                    "Mode");
            }
            else
            {
                sb.AppendFormat("/{0}/{1}[@{2}=\"{3}\"]/{4}",
                    "AdditionalConnector",
                    "Connector",
                    "address",
                    connector.XmlAddressPosition,
                    "Mode");
            }

            // For example, connector view with connector 1 gives
            // "/Amplifier/Connector1/Mode/CanBus/CanRawReceiver".
            sb.AppendFormat("/{0}/{1}"
                , "CanBus"
                , "CanRawReceiver");

            return sb.ToString();
        }

        /// <summary>
        /// Builds a CanInChannel element holding only the address and the new ChannelName. The
        /// address lets it match the element found by GetCanInChannelXPath.
        /// </summary>
        internal string GenerateCanInChannelNameXml(QuantumXCanInChannel channel, string channelName, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            string channelRootElement = "CanInChannel";

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag(channelRootElement, 
                "address",channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToElement("ChannelName", channelName));
            sb.Append(TagConverter.ToEndTag(channelRootElement));

            return sb.ToString();
        }

        /// <summary>
        /// Writes the signal name inside the CanSensor child of the addressed CanInChannel, not as
        /// ChannelName, so channel name and signal name of a CAN input are set separately.
        /// </summary>
        internal string GenerateCanInSignalNameXml(QuantumXCanInChannel channel, string signalName, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            string channelRootElement = "CanInChannel";

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag(channelRootElement, "address", channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToStartTag("CanSensor"));
            sb.Append(TagConverter.ToElement("SignalName", signalName));
            sb.Append(TagConverter.ToEndTag("CanSensor"));
            sb.Append(TagConverter.ToEndTag(channelRootElement));

            return sb.ToString();
        }

        /// <summary>
        /// Writes the physical unit inside CanSensor. PhysUnit always gets an id, and PhysUnitUsr
        /// carries the text only when that id is the 100000 fallback.
        /// </summary>
        internal string GenerateCanInChannelUnitXml(QuantumXCanInChannel channel, string unit, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            string channelRootElement = "CanInChannel";

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag(channelRootElement,
                "address", channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToStartTag("CanSensor"));

            int unitId;
            // For a unit ConvertUnit maps, PhysUnit gets its id and PhysUnitUsr stays empty. For a
            // unit it rejects, PhysUnit is 100000 and PhysUnitUsr holds the original text.
            if (!FrameworkDllWrapper.ConvertUnit(unit, out unitId))
            {
                unitId = 100000;
            }

            sb.Append(TagConverter.ToElement("PhysUnit", unitId));
            sb.Append(TagConverter.ToElement("PhysUnitUsr", unitId == 100000 ? unit : string.Empty));

            sb.Append(TagConverter.ToEndTag("CanSensor"));
            sb.Append(TagConverter.ToEndTag(channelRootElement));

            return sb.ToString();
        }

        /// <summary>
        /// Builds a fragment holding only the address attribute and the Active flag. The activate
        /// argument is written instead of the channel's IsActivated, which stays unchanged.
        /// </summary>
        internal string GenerateCanInChannelActivationXml(QuantumXCanInChannel channel, bool activate)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag("CanInChannel",
                "address", channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToElement("Active", activate));
            sb.Append(TagConverter.ToEndTag("CanInChannel"));

            return sb.ToString();
        }


        /// <summary>
        /// Returns a channel only for the first CanRawReceiver child, or null when there is none;
        /// further receivers are ignored. Its Position is always 1, and no ref counter is advanced.
        /// </summary>
        internal QuantumXCanRawChannel ReadCanRawChannels(XElement connectorElement,
            int connectorPosition)
        {
            QuantumXCanRawChannel channel = null;
            List<XElement> channelElements = connectorElement
                .XPathSelectElements(String.Format("{0}", "CanRawReceiver")).ToList();
            // With zero matching elements nothing is read and the null result tells the caller
            // there is no raw channel.
            if (channelElements.Count >= 1)
            {
                channel = this.ReadCanRawChannel(channelElements[0], connectorPosition);
            }

            return channel;
        }

        /// <summary>
        /// Builds a CanRawReceiver element holding only the new ChannelName. Unlike
        /// GenerateCanRawChannelXml it does not check the name against the signal name.
        /// </summary>
        internal string GenerateCanRawChannelNameXml(QuantumXCanRawChannel channel, string channelName, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            string channelRootElement = "CanRawReceiver";

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag(channelRootElement));
            sb.Append(TagConverter.ToElement("ChannelName", channelName));
            sb.Append(TagConverter.ToEndTag(channelRootElement));

            return sb.ToString();
        }

        /// <summary>
        /// Works like ReadCanInChannels for CanTransmit children, with the same pre-increment of
        /// the ref position. A caller that already counted CAN input channels keeps numbering on
        /// from there.
        /// </summary>
        internal List<QuantumXCanOutChannel> ReadCanOutChannels(XElement connectorElement, int connectorPosition, ref int channelPosition)
        {
            List<QuantumXCanOutChannel> channels = new List<QuantumXCanOutChannel>();
            foreach (
                XElement channelElement in
                connectorElement.XPathSelectElements(String.Format("{0}", "CanTransmit")))
            {
                //channel position increment
                channelPosition++;

                QuantumXCanOutChannel channel = this.ReadCanOutChannel(channelElement, connectorPosition, channelPosition);

                channels.Add(channel);
            }
            return channels;
        }

        /// <summary>
        /// A CAN output channel carries only address, activation, name, origin of name and an input
        /// signal reference. No sensor or signals are read for it.
        /// </summary>
        internal QuantumXCanOutChannel ReadCanOutChannel(XElement channelElement, int connectorPosition, int channelPosition)
        {
            //Read Channel
            QuantumXCanOutChannel channel = new QuantumXCanOutChannel
            {
                ConnectorPosition = connectorPosition,
                Position = channelPosition,
                XmlAddressPosition = channelElement.GetAttributeValue<int>("address"),
                IsActivated = channelElement.GetElementValue<bool>("Active"),
                //usig InnerText because GetElementValue<string>() will return null if element is empty
                Name = channelElement.GetElementValue("ChannelName")
            };

            //read out origin of name
            int originOfNameValue = channelElement.GetElementValue<int>("OriginOfName");
            channel.OriginOfName = EnumConverter<OriginOfNameType>.ToEnumFromValue(originOfNameValue, OriginOfNameType.Unknown);

            // The Input element is looked for directly inside CanTransmit, where
            // GenerateCanOutChannelXml writes it.
            FillInputSignalReference(channel, channelElement);

            return channel;
        }

        /// <summary>
        /// Concatenates the CanTransmit elements of all channels with no wrapping element, in
        /// enumeration order.
        /// </summary>
        internal string GenerateCanOutChannelsXml(IEnumerable<QuantumXCanOutChannel> channels, List<Problem> problems)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var channel in channels)
            {
                sb.Append(this.GenerateCanOutChannelXml(channel, problems));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes a full CanTransmit element: address attribute, Active, ChannelName, then the
        /// Input reference from the channel. Only the channel itself is null-checked.
        /// </summary>
        internal string GenerateCanOutChannelXml(QuantumXCanOutChannel channel, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            string channelRootElement = "CanTransmit";

            StringBuilder sb = new StringBuilder();

            sb.Append(TagConverter.ToStartTag(channelRootElement,
                "address", channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToElement("Active", channel.IsActivated));

            sb.Append(TagConverter.ToElement("ChannelName", channel.Name));

            // The Input element always gets address 1 from the channel-based overload, and the
            // module reference gets the UUID= prefix back only when one is set.
            sb.Append(GenerateInputSignalReferenceXml(channel));

            sb.Append(TagConverter.ToEndTag(channelRootElement));
            return sb.ToString();
        }

        /// <summary>
        /// Builds the CanTransmit path in either connector view, with the connector found on the
        /// device as for CAN inputs.
        /// </summary>
        internal string GetCanOutChannelXPath(QuantumXCanOutChannel channel)
        {
            var connector = this._device.FindConnector(channel) as IQuantumXConnector;
            if (connector.XmlView == XmlViewType.Connector)
            {
                return String.Format("/{0}/{1}{2}/{3}/{4}/{5}[@{6}=\"{7}\"]",
                    "Amplifier",
                    "Connector",
                    connector.XmlAddressPosition,
                    "Mode", 
                    "CanBus",
                     "CanTransmit", 
                     "address",
                     channel.XmlAddressPosition);
            }
            else
            {
                // The format reuses placeholder {2} for both address predicates. For example,
                // connector 2 and channel address 3 give
                // "/AdditionalConnector/Connector[@address=\"2\"]/Mode/CanBus/CanTransmit[@address=\"3\"]".
                return String.Format("/{0}/{1}[@{2}=\"{3}\"]/{4}/{5}/{6}[@{2}=\"{7}\"]",
                    "AdditionalConnector",
                    "Connector",
                    "address",
                    connector.XmlAddressPosition,
                    "Mode",
                    "CanBus",
                    "CanTransmit",
                    channel.XmlAddressPosition);
            }
        }

        /// <summary>
        /// Builds a CanTransmit element holding only the address and the new ChannelName, for
        /// writing at the path from GetCanOutChannelXPath.
        /// </summary>
        internal string GenerateCanOutChannelNameXml(QuantumXCanOutChannel channel, string channelName, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            string channelRootElement = "CanTransmit";

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag(channelRootElement,
                "address", channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToElement("ChannelName", channelName));
            sb.Append(TagConverter.ToEndTag(channelRootElement));

            return sb.ToString();
        }

        /// <summary>
        /// Builds a fragment with the address and the given Active value only. The channel's own
        /// IsActivated is not read or changed.
        /// </summary>
        internal string GenerateCanOutChannelActivationXml(QuantumXCanOutChannel channel, bool activate)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag("CanTransmit",
                "address", channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToElement("Active", activate));
            sb.Append(TagConverter.ToEndTag("CanTransmit"));

            return sb.ToString();
        }


        /// <summary>
        /// Builds the path to one Input element of a channel that takes an input signal reference,
        /// addressed by inputPosition. Only analog-out, digital and CAN-out channels are handled.
        /// </summary>
        internal string GetInputSignalReferenceXPath(IInputSignalReference channel, int inputPosition)
        {
            // The connector is looked up through the common Channel base type and used for the
            // analog-out and digital paths. The CAN-out path finds its own connector inside
            // GetCanOutChannelXPath.
            IQuantumXConnector connector = this._device.FindConnector(channel as Seldavik.Api.Common.Entities.Channels.Channel) as IQuantumXConnector;
            StringBuilder sb = new StringBuilder();
            // For example, an analog-out connector at address 2 with inputPosition 1 gives
            // "/AdditionalConnector/Connector[@address=\"2\"]/Mode/AnalogOut/Input[@address=\"1\"]".
            if (channel is QuantumXAnalogOutChannel)
            {
                sb.Append(this.GetAnalogOutChannelXPath(connector));
                sb.AppendFormat("/{0}[@{1}=\"{2}\"]",
                    "Input",
                    "address",
                    inputPosition);

            }
            else if (channel is QuantumXDigitalChannel)
            {
                // The digital path goes through the DigitalOut mode element. For example, pin 4
                // with inputPosition 1 gives
                // "/AdditionalConnector/DigitalIO/Pin[@address=\"4\"]/Mode/DigitalOut/Input[@address=\"1\"]".
                sb.Append(this.GetDigitalChannelXPath(connector));
                sb.AppendFormat("/{0}/{1}/{2}[@{3}=\"{4}\"]",
                    "Mode",
                    "DigitalOut",
                    "Input",
                    "address",
                    inputPosition);

            }
            else if (channel is QuantumXCanOutChannel)
            {
                // The Input predicate is appended to the CanTransmit path, which already carries
                // the channel's address predicate.
                sb.Append(this.GetCanOutChannelXPath(channel as QuantumXCanOutChannel));
                sb.AppendFormat("/{0}[@{1}=\"{2}\"]",
                    "Input",
                    "address",
                    inputPosition);

            }
            // Any other channel type falls through all three branches and yields an empty string.
            return sb.ToString();
        }

        /// <summary>
        /// Builds an Input element for the given position from a device and a signal instead of
        /// from a channel. Its address uses the same inputPosition as GetInputSignalReferenceXPath,
        /// so the two form a pair.
        /// </summary>
        internal string GenerateInputSignalReferenceXml(
            int inputPosition,
            QuantumXDevice inputSignalDevice = null,
            IQuantumXSignal inputSignal = null)
        {
            //If no input device is configured the string must be wellformed empty, but not null because the Api application cannot work with nulls
            string inputModuleReference = GenerateInputSignalModuleReferenceString(inputSignalDevice);

            // A missing signal and a signal without SignalReference both become an empty string.
            // For example, calling with only inputPosition 2 gives an Input with address 2, a null
            // ModuleReference and an empty SignalReference.
            string inputSignalReference = (inputSignal != null ? inputSignal.SignalReference : null) ?? "";

            StringBuilder sb = new StringBuilder();
            // The module reference comes from the device's Uuid, not from a stored string, so no
            // prefix stripping is involved here.
            sb.Append(TagConverter.ToStartTag("Input", "address", inputPosition.ToString()));
            sb.Append(TagConverter.ToElement("ModuleReference", inputModuleReference));
            sb.Append(TagConverter.ToElement("SignalReference", inputSignalReference));
            sb.Append(TagConverter.ToEndTag("Input"));

            return sb.ToString();
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Reads every FiberChannel child in document order, advancing the ref position before each
        /// read just like the CAN readers.
        /// </summary>
        internal List<QuantumXFbgChannel> ReadFbgChannels(XElement connectorElement, int connectorPosition, ref int channelPosition)
        {
            List<QuantumXFbgChannel> channels = new List<QuantumXFbgChannel>();
            foreach (
                XElement channelElement in
                connectorElement.XPathSelectElements(String.Format("{0}", "FiberChannel")))
            {
                //channel position increment
                channelPosition++;

                QuantumXFbgChannel channel = this.ReadFbgChannel(channelElement, connectorPosition, channelPosition);

                // A channel is added only when ReadFbgChannel returns one, but the position has
                // already been advanced for every element.
                if (channel != null)
                {
                    channels.Add(channel);
                }
            }
            return channels;
        }

        /// <summary>
        /// Builds one fiber channel. The detection range is read first and stored on the channel
        /// because the sensor read takes it as input. Name, activation and address come straight
        /// from the FiberChannel element.
        /// </summary>
        internal QuantumXFbgChannel ReadFbgChannel(XElement channelElement, int connectorPosition, int channelPosition)
        {
            // Read from the FiberChannel element itself, where GenerateFbgChannelXml writes it
            // after ChannelName.
            DetectionRange detectionRange = this._xmlDetectionRangeManager.ReadDetectionRange(channelElement);

            //Read Channel
            QuantumXFbgChannel channel = new QuantumXFbgChannel();
            channel.DetectionRange = detectionRange;
            channel.ConnectorPosition = connectorPosition;
            channel.Position = channelPosition;
            channel.XmlAddressPosition = channelElement.GetAttributeValue<int>("address");
            channel.IsActivated = channelElement.GetElementValue<bool>("Active");
            //usig InnerText because GetElementValue<string>() will return null if element is empty
            channel.Name = channelElement.GetElementValue("ChannelName");

            //Read Sensor
            XElement sensorElement = channelElement.Element("Sensor");
            // Unlike the CAN input read, the sensor is read from the Sensor child element and
            // needs the detection range.
            channel.Sensor = this._xmlSensorDataManager.ReadSensor(sensorElement, channel.DetectionRange);

            //Read Zero
            channel.Zero = this._xmlZeroBalanceDataManager.ReadZeroBalance(channelElement);

            //Read Signal
            channel.Signals = this._xmlSignalDataManager.ReadFbgSignals(channelElement);

            return channel;
        }

        /// <summary>
        /// Concatenates the FiberChannel elements of all channels with no wrapping element. A
        /// failing channel stops the whole result.
        /// </summary>
        internal string GenerateFbgChannelsXml(IEnumerable<QuantumXFbgChannel> channels, List<Problem> problems)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var channel in channels)
            {
                sb.Append(this.GenerateFbgChannelXml(channel, problems));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes a full FiberChannel element in the order Active, ChannelName, detection range,
        /// sensor, zero balance, then every signal. A null entry or one that is not a
        /// QuantumXFbgSignal throws, and no XML is returned.
        /// </summary>
        internal string GenerateFbgChannelXml(QuantumXFbgChannel channel, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            if (channel.Sensor == null)
            {
                throw new ArgumentNullException("Sensor");
            }

            // The list must hold at least one signal with a non-null first entry. Later entries
            // are still checked inside the loop.
            if (channel.Signals.Count < 1 || channel.Signals[0] == null)
            {
                throw new ArgumentNullException("Signals");
            }

            StringBuilder sb = new StringBuilder();

            // The address attribute matches the predicate from GetFbgChannelXPath.
            sb.Append(TagConverter.ToStartTag("FiberChannel",
                "address", channel.XmlAddressPosition.ToString()));

            sb.Append(TagConverter.ToElement("Active", channel.IsActivated));

            sb.Append(TagConverter.ToElement("ChannelName", channel.Name));

            // The detection range goes before the sensor, mirroring ReadFbgChannel, which needs it
            // before the sensor can be read.
            sb.Append(this._xmlDetectionRangeManager.GenerateDetectionRangeXml(channel.DetectionRange));

            //generate Sensor
            sb.Append(this._xmlSensorDataManager.GenerateSensorXml(channel.Sensor, AutoCalibrationMode.Disable, (TedsUsageMode)(-1),problems));

            //generate ZeroBalance
            sb.Append(this._xmlZeroBalanceDataManager.GenerateZeroBalancingXml(channel.Zero));

            //generate Signal
            foreach (Signal signal in channel.Signals)
            {
                // The cast runs before the null test, which is harmless because casting null
                // yields null; the null test below decides which error is thrown.
                var fbgSignal = signal as QuantumXFbgSignal;
                if (signal != null)
                {
                    if (fbgSignal != null)
                    {
                        sb.Append(this._xmlSignalDataManager.GenerateFbgSignalXml(fbgSignal, problems));
                    }
                    else
                    {
                        throw new InvalidOperationException("Signal is not of type " + typeof(QuantumXFbgSignal).Name);
                    }
                }
                else
                {
                    throw new InvalidOperationException("signal is null");
                }
            }

            sb.Append(TagConverter.ToEndTag("FiberChannel"));

            return sb.ToString();
        }



        /// <summary>
        /// returns the xml path of the given fbg channel
        /// </summary>
        internal static string GetFbgChannelXPath(QuantumXFbgChannel channel, IQuantumXConnector connector)
        {
            // The connector is passed in rather than looked up on the device. For example,
            // connector 5 and channel address 2 give
            // "/AdditionalConnector/Connector[@address=\"5\"]/Mode/Fiber/FiberChannel[@address=\"2\"]".
            return String.Format("/{0}/{1}[@{2}=\"{3}\"]/{4}/{5}/{6}[@{7}=\"{8}\"]",
                "AdditionalConnector",
                "Connector",
                "address",
                connector.XmlAddressPosition,
                "Mode",
                "Fiber",
                "FiberChannel",
                "address",
                channel.XmlAddressPosition);
        }

        /// <summary>
        /// Builds a FiberChannel element holding only the address and the new ChannelName, for
        /// writing at the path from GetFbgChannelXPath.
        /// </summary>
        internal string GenerateFbgChannelNameXml(QuantumXFbgChannel channel, string channelName, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            string channelRootElement = "FiberChannel";

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag(channelRootElement,
                "address", channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToElement("ChannelName", channelName));
            sb.Append(TagConverter.ToEndTag(channelRootElement));

            return sb.ToString();
        }

        /// <summary>
        /// Builds a fragment with the address and the given Active value only. The problems list is
        /// not used, and the channel's IsActivated is left unchanged.
        /// </summary>
        internal string GenerateFbgChannelActivationXml(QuantumXFbgChannel channel, bool activate, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag("FiberChannel",
                "address", channel.XmlAddressPosition.ToString()));
            sb.Append(TagConverter.ToElement("Active", activate));
            sb.Append(TagConverter.ToEndTag("FiberChannel"));

            return sb.ToString();
        }

        /// <summary>
        /// Writes a new detection range inside the addressed FiberChannel. The range is built from
        /// the two wavelengths given, not taken from channel.DetectionRange, which stays unchanged.
        /// </summary>
        internal string GenerateFbgChannelDetectionRangeXml(QuantumXFbgChannel channel, double wavelengthLow, double wavelengthHigh, List<Problem> problems)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            string channelRootElement = "FiberChannel";

            StringBuilder sb = new StringBuilder();

            sb.Append(TagConverter.ToStartTag(channelRootElement, "address", channel.XmlAddressPosition.ToString()));

            // Only the low and high wavelengths are set on the new DetectionRange, and
            // GenerateDetectionRangeXml gets whatever defaults its other members have.
            sb.Append(this._xmlDetectionRangeManager.GenerateDetectionRangeXml(new DetectionRange()
                {
                    WavelengthLow = wavelengthLow,
                    WavelengthHigh = wavelengthHigh
                }));

            sb.Append(TagConverter.ToEndTag(channelRootElement));

            return sb.ToString();
        }
        
        #endregion Internal Methods
    }
}

/*
 * Reads fixed connector-view and sensor XML strings through the QuantumX XML data managers and
 * checks the objects they build, then writes objects back and checks the XML they produce.
 * SENSOR_XML is the shared base: most tests lift its Sensor element out, swap the Sensortype or
 * Scalingtype child for the variant under test and read it, so everything else, such as the
 * identification, stays as given. Write-back tests read a connector, change a few settings and
 * parse the generated string with XElement.Parse. Numbers are compared through Number in invariant
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Xml;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Xunit;

namespace Seldavik.Api.QuantumX.Tests
{
    /// <summary>
    /// The XML data managers on connector view XML made here: connectors, channel, signal, filter,
    /// sensor and scaling read, and the sections written back for them. Units stay user-defined
    /// and empty, so no unit code is looked up.
    /// </summary>
    public class XmlDataManagerTests
    {
        /// <summary>
        /// Voltage sensor read by most tests: MaxElectrical 10, a zero-span scaling mapping
        /// electrical span 10 to physical span 500, supply 5, UseTeds 2, and a calibration dated
        /// 2024-3-1 for 365 days; the initials carry spaces on both sides.
        /// </summary>
        private const string SENSOR_XML =
            "<Sensor>" +
            "<Sensortype choice=\"Voltage\"><Voltage><MaxElectrical>10</MaxElectrical>" +
            "<DriftCompensation><Request choice=\"AutoAdjust\"><AutoAdjust><RepetitionTime>30</RepetitionTime></AutoAdjust></Request>" +
            "<CurrentState choice=\"AutoAdjust\"><AutoAdjust/></CurrentState></DriftCompensation></Voltage></Sensortype>" +
            "<Scaling><Scalingtype choice=\"ZeroSpan\"><ZeroSpan><ElecZero>0</ElecZero><ElecSpan>10</ElecSpan><PhysSpan>500</PhysSpan></ZeroSpan></Scalingtype></Scaling>" +
            "<PhysUnit>100000</PhysUnit><PhysUnitUsr/>" +
            "<Supply>5</Supply>" +
            "<TedsOptions><UseTeds>2</UseTeds></TedsOptions>" +
            "<Identification><SensorId>S-1</SensorId><SensorName>Load cell</SensorName><ManuName>Maker</ManuName><SerialNumber>123</SerialNumber>" +
            "<TypeName>LC1</TypeName><CalDate>2024-3-1</CalDate><CalPeriod>365</CalPeriod><CalInitials> AB </CalInitials><Location>Lab</Location></Identification>" +
            "</Sensor>";

        /// <summary>
        /// Connector 1 is in analog-in mode with one channel holding SENSOR_XML, an offset of 1.5,
        /// and one sync signal at rate 600 with a lowpass filter of characteristic 1 at 100;
        /// connector 2 is switched off.
        /// </summary>
        private const string CONNECTOR_VIEW =
            "<Amplifier>" +
            "<Connector1><Mode choice=\"AnalogInChannel\"><AnalogInChannel>" +
            "<ChannelName>Force</ChannelName><OriginOfName>0</OriginOfName>" +
            SENSOR_XML +
            "<ZeroOffset><Target>0</Target><Offset>1.5</Offset><Inhibit>0</Inhibit></ZeroOffset>" +
            "<SyncSignal address=\"1\"><SignalName>Force_1</SignalName><OriginOfName>0</OriginOfName><OutputRate>600</OutputRate>" +
            "<FilterType choice=\"Lowpass\"><Lowpass><FiltCharact>1</FiltCharact><FiltFreq>100</FiltFreq></Lowpass></FilterType>" +
            "<Output><SignalReference>AnalogIn_Connector1.Signal1</SignalReference><Description/><DaqAvailable>1</DaqAvailable><RtAvailable>0</RtAvailable></Output>" +
            "</SyncSignal>" +
            "</AnalogInChannel></Mode></Connector1>" +
            "<Connector2><Mode choice=\"Off\"><Off/></Mode></Connector2>" +
            "</Amplifier>";

        /// <summary>
        /// CAN connector at bit rate 500000 with an active transmit channel and an inactive raw
        /// receiver that still carries a name and a signal.
        /// </summary>
        private const string CAN_VIEW =
            "<Amplifier><Connector1><Mode choice=\"CanBus\"><CanBus><ActiveBitrate>500000</ActiveBitrate><ListenOnly>0</ListenOnly>" +
            "<ActiveSamplePointRatio>0.8</ActiveSamplePointRatio><ActiveSJW>1</ActiveSJW><Termination>0</Termination><Supply>0</Supply>" +
            "<CanTransmit address=\"1\"><Active>1</Active><ChannelName>Out</ChannelName><OriginOfName>0</OriginOfName></CanTransmit>" +
            "<CanRawReceiver address=\"1\"><Active>0</Active><ChannelName>CAN raw</ChannelName><AsyncSignal address=\"1\"><Output>" +
            "<SignalReference>CanRaw_Connector1.Signal1</SignalReference><DaqAvailable>1</DaqAvailable><RtAvailable>0</RtAvailable></Output></AsyncSignal></CanRawReceiver>" +
            "</CanBus></Mode></Connector1></Amplifier>";

        /// <summary>
        /// Device made from an IP address only; each test gets a new one, because xUnit builds a
        /// new class instance per test.
        /// </summary>
        private readonly QuantumXDevice _device = new QuantumXDevice("127.0.0.1");

        [Fact]
        public void ConnectorView_IsReadIntoConnectorChannelSignalSensorAndScaling()
        {
            var connectors = new XmlConnectorDataManager(_device).ReadStandardConnectors(CONNECTOR_VIEW);

            // The Off connector is read as well, so the list holds both connectors in document
            // order.
            Assert.Equal(2, connectors.Count);
            var connector = Assert.IsType<QuantumXAnalogInConnector>(connectors[0]);
            // Position and XML address both come out as 1 for the Connector1 tag.
            Assert.Equal(new[] { 1, 1 }, new[] { connector.Position, connector.XmlAddressPosition });
            Assert.Equal(2, Assert.IsType<QuantumXOffConnector>(connectors[1]).Position);

            var channel = Assert.IsType<QuantumXAnalogInChannel>(Assert.Single(connector.Channels));
            Assert.Equal("Force", channel.Name);
            // AutoAdjust is the drift-compensation choice given in the XML, and UseTeds 2 comes
            // out as automatic use at assignment.
            Assert.Equal(AutoCalibrationMode.AutoAdjust, channel.AutoCalibrationMode);
            Assert.Equal(TedsUsageMode.AUTOMATIC_AT_ASSIGNMENT, channel.TedsUsageMode);
            Assert.Equal(1.5, channel.Zero.Offset);

            var sensor = Assert.IsType<VoltageSensor>(channel.Sensor);
            // Supply 5 is kept as the active supply value.
            Assert.Equal(5m, sensor.ActiveSupplyValue);
            // The identification tags map in order: SensorId, SensorName, ManuName, SerialNumber,
            // TypeName, CalInitials with its spaces trimmed, and Location.
            Assert.Equal(new[] { "S-1", "Load cell", "Maker", "123", "LC1", "AB", "Lab" },
                new[] { sensor.UniqueName, sensor.Description, sensor.ManufacturerName, sensor.SerialNumber, sensor.ModelName, sensor.CalibratedBy, sensor.StorageLocation });
            // The expiry date is CalDate plus CalPeriod days: 2024-3-1 plus 365 days, passing the
            // 28 days of February 2025, is 2025-3-1.
            Assert.Equal(new DateTime(2025, 3, 1), sensor.CalibrationExpirationDate);

            // The engineering range is the scaling at -/+ MaxElectrical.
            var scaling = Assert.IsType<ZeroSpanScaling>(sensor.Scaling);
            // ElecZero, ElecSpan and PhysSpan become the zero, the sensitivity and the nominal
            // value.
            Assert.Equal(new[] { 0m, 10m, 500m }, new[] { scaling.ElectricalZero, scaling.ElectricalSensitivity, scaling.EngineeringNominal });
            // Electrical span 10 maps to 500, so MaxElectrical -10 and +10 give -500 and 500.
            Assert.Equal(new[] { -500m, 500m }, new[] { scaling.MinEngineeringRange, scaling.MaxEngineeringRange });
            // PhysUnit 100000 with an empty PhysUnitUsr gives an empty engineering unit.
            Assert.Equal(string.Empty, scaling.EngineeringUnit);

            var signal = Assert.IsType<QuantumXAnalogInSignal>(Assert.Single(channel.Signals));
            // DaqAvailable 1 becomes true, and OutputRate 600 becomes the sample rate as a
            // decimal.
            Assert.Equal(new object[] { "Force_1", 600m, "AnalogIn_Connector1.Signal1", true },
                new object[] { signal.Name, signal.SampleRate, signal.SignalReference, signal.IsDaqAvailable });
            // Lowpass with FiltCharact 1 is read as a Bessel filter at FiltFreq 100.
            Assert.Equal(100m, Assert.IsType<BesselFilter>(signal.SelectedFilter).Frequency);
        }

        [Fact]
        public void ReadConnector_IsWrittenBackWithTheChangedSettings()
        {
            var manager = new XmlConnectorDataManager(_device);
            var connector = (QuantumXAnalogInConnector)manager.ReadStandardConnectors(CONNECTOR_VIEW)[0];
            var channel = (QuantumXAnalogInChannel)connector.Channels[0];
            // Three settings change before writing: the name, the electrical span from 10 to 2,
            // and the filter from Bessel at 100 to Butterworth at 50.
            channel.Name = "Load";
            ((ZeroSpanScaling)channel.Sensor.Scaling).ElectricalSensitivity = 2;
            ((QuantumXAnalogInSignal)channel.Signals[0]).SelectedFilter = new ButterworthFilter { Frequency = 50 };
            var problems = new List<Problem>();

            // Parsing the generated string makes malformed XML fail here, before any of the checks
            // below.
            var written = XElement.Parse(manager.GenerateStandardConnectorXml(connector, problems));

            Assert.Empty(problems);
            // The written section is rooted at the connector's own tag, not at Amplifier.
            Assert.Equal("Connector1", written.Name.LocalName);
            var channelElement = written.Element("Mode").Element("AnalogInChannel");
            Assert.Equal("AnalogInChannel", (string)written.Element("Mode").Attribute("choice"));
            Assert.Equal("Load", (string)channelElement.Element("ChannelName"));

            var sensorElement = channelElement.Element("Sensor");
            Assert.Equal("Voltage", (string)sensorElement.Element("Sensortype").Attribute("choice"));
            var voltage = sensorElement.Element("Sensortype").Element("Voltage");
            // A zero-span scaling gives its span as the electrical range.
            Assert.Equal(2m, Number(voltage.Element("MaxElectrical")));
            // The drift-compensation request that was read as AutoAdjust is written back
            // unchanged.
            Assert.Equal("AutoAdjust", (string)voltage.Element("DriftCompensation").Element("Request").Attribute("choice"));
            var zeroSpan = sensorElement.Element("Scaling").Element("Scalingtype").Element("ZeroSpan");
            // Only ElecSpan changes; the zero and the physical span keep the values that were
            // read.
            Assert.Equal(new[] { 0m, 2m, 500m }, new[] { Number(zeroSpan.Element("ElecZero")), Number(zeroSpan.Element("ElecSpan")), Number(zeroSpan.Element("PhysSpan")) });
            // PhysUnit stays as read, the supply is written with six decimals, and UseTeds 2 comes
            // through the round trip.
            Assert.Equal(new[] { "100000", "5.000000", "2" },
                new[] { (string)sensorElement.Element("PhysUnit"), (string)sensorElement.Element("Supply"), (string)sensorElement.Element("TedsOptions").Element("UseTeds") });
            // The identification is written from the values that were read, so the initials now
            // appear trimmed to AB.
            Assert.Equal(new[] { "S-1", "2024-3-1", "365", "AB" },
                new[] { "SensorId", "CalDate", "CalPeriod", "CalInitials" }.Select(tag => (string)sensorElement.Element("Identification").Element(tag)));

            var signalElement = channelElement.Element("SyncSignal");
            Assert.Equal("1", (string)signalElement.Attribute("address"));
            var lowpass = signalElement.Element("FilterType").Element("Lowpass");
            Assert.Equal("Lowpass", (string)signalElement.Element("FilterType").Attribute("choice"));
            // Butterworth is written as FiltCharact 2, against the 1 that was read as Bessel; the
            // output rate stays 600.
            Assert.Equal(new[] { 2m, 50m, 600m }, new[] { Number(lowpass.Element("FiltCharact")), Number(lowpass.Element("FiltFreq")), Number(signalElement.Element("OutputRate")) });
            // The zero offset of 1.5 read from ZeroOffset is written back.
            Assert.Equal(1.5m, Number(channelElement.Element("ZeroOffset").Element("Offset")));
        }

        /// <summary>
        /// Each row swaps in a new Sensortype child: IndBridge and Bridge both give a BridgeSensor
        /// but only IndBridge is inductive, and an unknown tag gives NotSupportedSensor.
        /// </summary>
        [Theory]
        [InlineData("<IndBridge><ExciteAmpl>2.5</ExciteAmpl><ExciteFreq>0</ExciteFreq><BridgeType>4</BridgeType><Wiring>0</Wiring></IndBridge>", typeof(BridgeSensor), true)]
        [InlineData("<Bridge><ExciteAmpl>2.5</ExciteAmpl><ExciteFreq>0</ExciteFreq><BridgeType>4</BridgeType><Wiring>0</Wiring><Impedance>350</Impedance></Bridge>", typeof(BridgeSensor), false)]
        [InlineData("<IEPE/>", typeof(IepeSensor), false)]
        [InlineData("<SomethingNew/>", typeof(NotSupportedSensor), false)]
        public void SensorTypeTag_PicksTheSensorClass(string sensorTypeXml, Type sensorClass, bool isInductive)
        {
            var sensorTypeElement = XElement.Parse(sensorTypeXml);
            // The Sensor element is placed under an AnalogInChannel element, as in a connector
            // view, and then taken back out for reading.
            var sensorXml = new XElement("AnalogInChannel", XElement.Parse(SENSOR_XML)).Element("Sensor");
            // ReplaceAll removes the old choice attribute and the Voltage child, then sets choice
            // to the new tag's name, so the attribute and the child stay in step.
            sensorXml.Element("Sensortype").ReplaceAll(new XAttribute("choice", sensorTypeElement.Name.LocalName), sensorTypeElement);

            var sensor = new XmlSensorDataManager(_device).ReadSensor(sensorXml);

            Assert.IsType(sensorClass, sensor);
            // Sensors that are not bridges count as not inductive through the null fallback.
            Assert.Equal(isInductive, (sensor as BridgeSensor)?.IsInductive ?? false);
            // The identification is read whatever the sensor type, even for the unsupported one.
            Assert.Equal("S-1", sensor.UniqueName);
        }

        [Fact]
        public void ScalingTypeTag_PicksTheScaling_GainBecomesATableAndUnknownIsNotSupported()
        {
            var manager = new XmlSensorDataManager(_device);

            // One segment starting at 0, with coefficients 1 and 50.
            var polynom = (PolynomialScaling)ReadWithScaling(manager,
                "<Polynom><Count>1</Count><Segment address=\"1\"><Coeff address=\"1\">1</Coeff><Coeff address=\"2\">50</Coeff><Start>0</Start><Count>2</Count></Segment></Polynom>");
            // The terms are sorted by exponent before comparing, so the check does not depend on
            // the order they are stored in.
            Assert.Equal(new[] { 1m, 50m }, polynom.PolynomialSegments.Single().PolynomialTerms.OrderBy(t => t.Exponent).Select(t => t.Coefficient));
            // The polynomial's electrical range matches MaxElectrical 10 of the Voltage element.
            Assert.Equal(10m, polynom.MaxElectricalRange);

            // Gain with m 2.5 and b -1 is turned into a table of two points: x 0 gives -1, and x 1
            // gives 2.5 - 1 = 1.5.
            var gain = (TableScaling)ReadWithScaling(manager, "<Gain><m>2.5</m><b>-1</b></Gain>");
            Assert.Equal(new[] { 0m, -1m, 1m, 1.5m }, gain.ScalingPoints.SelectMany(p => new[] { p.X, p.Y }));
            // The range is the line taken at -/+ MaxElectrical 10: 2.5 * -10 - 1 = -26 and 2.5 *
            // 10 - 1 = 24.
            Assert.Equal(new[] { -26m, 24m }, new[] { gain.MinEngineeringRange, gain.MaxEngineeringRange });

            Assert.IsType<GageFactorScaling>(ReadWithScaling(manager, "<Straingage><kFactor>2</kFactor><Bridgefactor>1</Bridgefactor></Straingage>"));
            // A scaling tag outside the known set yields a NotSupportedScaling instead of
            // throwing.
            Assert.IsType<NotSupportedScaling>(ReadWithScaling(manager, "<Spline/>"));
        }

        [Fact]
        public void CanChannel_ReadsTheCanSensorWithItsOwnScaling()
        {
            // The CAN sensor sits directly in the channel element, with no Sensor wrapper, and the
            // channel element is passed in as is.
            var canChannel = XElement.Parse(
                "<CanInChannel address=\"1\"><CanSensor><Identifier>291</Identifier><ExtendedFrame>1</ExtendedFrame><BitSequence>1</BitSequence>" +
                "<RawValueFormat>0</RawValueFormat><SignalType>0</SignalType><StartBit>8</StartBit><SignalLength>16</SignalLength>" +
                "<ModeValueFormat>0</ModeValueFormat><ModeBitSequence>0</ModeBitSequence><ModeValue>0</ModeValue><ModeStartbit>0</ModeStartbit><ModeLength>0</ModeLength>" +
                "<ScalingOffset>-40</ScalingOffset><ScalingFactor>0.5</ScalingFactor><Min>-40</Min><Max>200</Max><PhysUnit>100000</PhysUnit><PhysUnitUsr/>" +
                "</CanSensor></CanInChannel>");

            var sensor = Assert.IsType<CanBusSensor>(new XmlSensorDataManager(_device).ReadSensor(canChannel));

            // Identifier 291 becomes the message id, ExtendedFrame 1 gives the extended format,
            // and the start bit and length are taken over unchanged.
            Assert.Equal(new object[] { 291, true, 8, 16 }, new object[] { sensor.MessageID, sensor.IsExtendedFrameFormat, sensor.StartBit, sensor.SignalLength });
            var scaling = Assert.IsType<CanBusScaling>(sensor.Scaling);
            // ScalingOffset and ScalingFactor become the offset and factor, and Min and Max become
            // the engineering range.
            Assert.Equal(new[] { -40m, 0.5m, -40m, 200m }, new[] { scaling.Offset, scaling.Factor, scaling.MinEngineeringRange, scaling.MaxEngineeringRange });
        }

        [Fact]
        public void CanConnectorWithATransmitChannel_IsWrittenBackWithItsRawReceiver()
        {
            var device = new QuantumXDevice("127.0.0.1") { Model = "MX840B", Extension = string.Empty };
            var manager = new XmlConnectorDataManager(device);
            var connector = Assert.IsType<QuantumXCanConnector>(manager.ReadStandardConnectors(CAN_VIEW)[0]);
            // The connector is added to the device before it is written.
            device.Connectors.Add(connector);
            // CanTransmit is read as an out channel at index 0.
            Assert.IsType<QuantumXCanOutChannel>(connector.Channels[0]);

            var written = XElement.Parse(manager.GenerateStandardConnectorXml(connector, new List<Problem>()));

            // The raw receiver is written back with its name even though it is inactive.
            Assert.Equal("CAN raw", (string)written.Descendants("CanRawReceiver").Single().Element("ChannelName"));
        }

        [Fact]
        public void CanOutChannel_RenameGoesToItsOwnConnectorWithTheNewName()
        {
            var device = new QuantumXDevice("127.0.0.1");
            // Replace renames both the opening and the closing tag, so the connector is read as
            // Connector3.
            var connector = (QuantumXCanConnector)new XmlConnectorDataManager(device).ReadStandardConnectors(CAN_VIEW.Replace("Connector1>", "Connector3>"))[0];
            device.Connectors.Add(connector);
            var channel = connector.Channels.OfType<QuantumXCanOutChannel>().Single();
            var manager = new XmlChannelDataManager(device);

            // The XPath follows the connector's own tag, here Connector3.
            Assert.StartsWith("/Amplifier/Connector3/", manager.GetCanOutChannelXPath(channel));
            // The name section carries the new name, not the one that was read.
            Assert.Contains("<ChannelName>New</ChannelName>", manager.GenerateCanOutChannelNameXml(channel, "New", new List<Problem>()));
        }

        [Fact]
        public void AnalogOutSignalNamedWithAnAmpersand_IsWrittenAsWellFormedXml()
        {
            // The ampersand has to be escaped in the output, or XElement.Parse below throws.
            var signal = new QuantumXAnalogOutSignal { Name = "In & Out", Scaling = new Seldavik.Api.Common.Entities.Scalings.OutputTableScaling(), SelectedFilter = new NoFilter() };

            var written = XElement.Parse(new XmlSignalDataManager(_device).GenerateAnalogOutSignalXml(signal, new List<Problem>(), true));

            // Reading the element value unescapes it back to the original name.
            Assert.Equal("In & Out", (string)written.Element("Identification").Element("ConnectorName"));
        }

        [Fact]
        public void PolynomialSegmentWithoutTerms_IsWrittenBackWithCountZero()
        {
            var sensorXml = new XElement("AnalogInChannel", XElement.Parse(SENSOR_XML)).Element("Sensor");
            // The segment has Count 0 and no Coeff elements, so the scaling that is read has a
            // segment with no terms.
            sensorXml.Element("Scaling").Element("Scalingtype").ReplaceAll(new XAttribute("choice", "Polynom"),
                XElement.Parse("<Polynom><Count>1</Count><Segment address=\"1\"><Start>0</Start><Count>0</Count></Segment></Polynom>"));
            var sensor = new XmlSensorDataManager(_device).ReadSensor(sensorXml);

            var written = XElement.Parse(new XmlScalingDataManager(_device).GenerateScalingXml(sensor, new List<Problem>()));

            var segment = written.Element("Scalingtype").Element("Polynom").Element("Segment");
            // The segment with no terms is written with Count 0 and no coefficients.
            Assert.Equal("0", (string)segment.Element("Count"));
            Assert.Empty(segment.Elements("Coeff"));
        }

        /// <summary>
        /// Reads SENSOR_XML with its Scalingtype child swapped for the given tag, and returns only
        /// the resulting scaling.
        /// </summary>
        private static Scaling ReadWithScaling(XmlSensorDataManager manager, string scalingTypeXml)
        {
            var scalingTypeElement = XElement.Parse(scalingTypeXml);
            var sensorXml = new XElement("AnalogInChannel", XElement.Parse(SENSOR_XML)).Element("Sensor");
            sensorXml.Element("Scaling").Element("Scalingtype").ReplaceAll(new XAttribute("choice", scalingTypeElement.Name.LocalName), scalingTypeElement);
            return manager.ReadSensor(sensorXml).Scaling;
        }

        private static decimal Number(XElement element)
        {
            // Float allows a sign and a decimal point, and invariant culture takes '.' as the
            // separator, so values such as -1 or 1.5 parse under any machine culture.
            return decimal.Parse(element.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}

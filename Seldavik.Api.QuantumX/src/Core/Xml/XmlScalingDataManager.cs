/*
 * Converts sensor and analog-output scalings between the scaling object model and the XML setting
 * text of the QuantumX device, in both directions. Generation works on strings: each per-type
 * generator returns its body and its tag name, GenerateConcreteScalingXml wraps that body in a
 * Scalingtype element with the tag name as its choice, and the public entry points add the outer
 * Scaling element. Reading walks XElement trees: the choice child of Scaling/Scalingtype is
 * matched by name, a scaling is created through ScalingFactory, and FillCommonScalingData then
 * adds the unit and the engineering ranges. Two-point and gain scalings are turned into two-point
 * tables, and unsupported input is reported into the caller's problem list instead of throwing.
 * CAN sensors skip both wrapper elements and keep their scaling values as plain elements of the
 * sensor element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Scalings;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Utils;

namespace Seldavik.Api.QuantumX.Core.Xml
{
    /// <summary>
    /// Keeps no state of its own; the device handed to the base constructor is the _device that
    /// every Problem raised here refers to.
    /// </summary>
    internal class XmlScalingDataManager : XmlDataManager
    {
        #region Constructors

        internal XmlScalingDataManager(QuantumXDevice device) : base(device)
        {
        }

        #endregion

        #region Scaling

        /// <summary>
        /// The sensor may be changed as a side effect, because a two-point scaling is replaced on
        /// the sensor by the table it is written as. When the concrete XML comes back empty, a
        /// non-CAN sensor still gets an empty Scaling element.
        /// </summary>
        internal string GenerateScalingXml(Sensor sensor, List<Problem> problems)
        {
            var scalingXml = GenerateConcreteScalingXml(sensor, problems);

            // not for CAN-sensors!

            if (sensor.SensorType != SensorType.Can)
            {
                // The wrapper is chosen by sensor type here, while GenerateConcreteScalingXml
                // chooses its own Scalingtype wrapper by scaling type.
                var xmlBuilder = new StringBuilder();
                xmlBuilder.Append(TagConverter.ToStartTag("Scaling"));

                {
                    xmlBuilder.Append(scalingXml);
                }

                xmlBuilder.Append(TagConverter.ToEndTag("Scaling"));
                return xmlBuilder.ToString();
            }
            else
            {
                // CAN scaling values are written as plain sibling elements, which
                // ReadCanBusScaling and FillCommonScalingData read back directly from the sensor
                // element.
                return scalingXml;
            }
        }

        /// <summary>
        /// Reads the scaling of a sensor: the Scaling/Scalingtype choice of the sensor element, or
        /// the plain elements of a CAN sensor; then unit and ranges.
        /// </summary>
        internal Scaling ReadScaling(XElement sensorRootElement, Sensor sensor, DetectionRange detectionRange)
        {
            // When reading, CAN is detected by the runtime type CanBusSensor. Every branch ends in
            // FillCommonScalingData, so the returned scaling always has a unit and ranges set.
            Scaling scaling;

            if (sensor is CanBusSensor)
            {
                scaling = ReadCanBusScaling(sensorRootElement);
            }
            else
            {
                // Selects the child of Scaling/Scalingtype that the choice attribute names, which
                // is the element whose tag name is matched below.
                var scalingElement = sensorRootElement.Element("Scaling").GetElementByChoice("Scalingtype", "choice");

                // The tag names are the ones the Generate…ScalingXml methods write.
                switch (scalingElement.GetName())
                {
                    case "Off":
                        scaling = ReadOffScaling(scalingElement);
                        break;
                    case "Internal":
                        scaling = ReadInternalScaling(scalingElement);
                        break;
                    case "ZeroSpan":
                        scaling = ReadZeroSpanScaling(scalingElement);
                        break;
                    case "Polynom":
                        scaling = ReadPolynomialScaling(scalingElement);
                        break;
                    case "LinTable":
                        scaling = ReadTableScaling(scalingElement);
                        break;
                    case "Straingage":
                        scaling = ReadGageFactorScaling(scalingElement);
                        break;
                    // Gain elements become a two-point table, so a sensor read with gain scaling
                    // comes back as a TableScaling.
                    case "Gain":
                        scaling = ReadAndConvertGainScaling(scalingElement);
                        break;
                    // Unknown tag names do not throw; the NotSupportedScaling still goes through
                    // FillCommonScalingData below.
                    default:
                        scaling = new NotSupportedScaling();
                        break;
                }
            }

            return FillCommonScalingData(sensorRootElement, sensor, scaling, detectionRange);
        }

        internal string GenerateCommonScalingDataXml(Scaling scaling)
        {
            return GenerateCommonScalingDataXmlPrivate(scaling);
        }

        /// <summary>
        /// Uses the same unit encoding as GenerateCommonScalingDataXmlPrivate, but with a fixed
        /// unit of °C instead of the scaling's unit text.
        /// </summary>
        internal string GenerateCommonThermoRelatedScalingDataXml()
        {
            string unit = "°C";

            var xmlBuilder = new StringBuilder();

            if (Seldavik.Api.QuantumX.Core.FrameworkDllWrapper.ConvertUnit(unit, out var unitId))
            {
                xmlBuilder.Append(TagConverter.ToElement("PhysUnit", unitId));
                xmlBuilder.Append(TagConverter.ToEmptyElement("PhysUnitUsr"));
            }
            else
            {
                // The unit is not in the known list, so the numeric id is set to 100000 and the
                // unit text is written to PhysUnitUsr instead.
                xmlBuilder.Append(TagConverter.ToElement("PhysUnit", 100000));
                xmlBuilder.Append(TagConverter.ToElement("PhysUnitUsr", unit));
            }
            return xmlBuilder.ToString();
        }

        internal string GenerateMaxElectricalXml(Sensor sensor, List<Problem> problems)
        {
            return GenerateMaxElectricalXmlPrivate(sensor, problems);
        }

        /// <summary>
        /// Only LinTable and Gain are read. Both are first read as a sensor TableScaling and then
        /// wrapped in an OutputTableScaling, so gain m and b become the points (0, b) and (1, m +
        /// b).
        /// </summary>
        internal OutputScaling ReadOutputScaling(XElement analogOutputSignalElement)
        {
            var scalingElement = analogOutputSignalElement.Element("Scaling").
                GetElementByChoice("Scalingtype", "choice");

            var scalingName = scalingElement.GetName();

            OutputScaling scaling = null;
            switch (scalingName)
            {
                case "LinTable":
                    scaling = new OutputTableScaling(ReadTableScaling(scalingElement));
                    break;
                case "Gain":
                    scaling = new OutputTableScaling(ReadAndConvertGainScaling(scalingElement));
                    break;
                // Any other tag name gives a NotSupportedOutputScaling instead of an exception, so
                // the caller must check the returned type.
                default:
                    // OutputScaling from xml not (yet) supported
                    scaling = new NotSupportedOutputScaling();
                    break;

            }

            return scaling;
        }
        
        /// <summary>
        /// Unlike GenerateScalingXml, this one always adds the Scaling wrapper, even when the inner
        /// XML is empty because the scaling type is not supported.
        /// </summary>
        internal string GenerateOutputScalingXml(AnalogOutSignal signal, List<Problem> problems)
        {
            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag("Scaling"));

            {
                xmlBuilder.Append(GenerateConcreteOutputScalingXml(signal, problems));
            }

            xmlBuilder.Append(TagConverter.ToEndTag("Scaling"));
            return xmlBuilder.ToString();
        }
        #endregion

        #region Scaling (Common)

        /// <summary>
        /// The order matters: the unit is read first, then the ranges. The hardware range is copied
        /// from the engineering range, so both pairs hold the same values when this method returns.
        /// </summary>
        private Scaling FillCommonScalingData(XElement sensorRootElement, Sensor sensor, Scaling scaling, DetectionRange detectionRange)
        {
            scaling.EngineeringUnit = ReadEngineeringUnit(sensorRootElement, scaling);
            scaling.IsEngineeringRangeRms = false;

            // A CAN scaling stores its range as Min and Max on the sensor element, the same
            // elements GenerateCanBusScalingXml writes. Every other scaling derives its range from
            // MaxElectrical or from the FBG detection range.
            if (!(scaling is CanBusScaling))
            {
                scaling.MaxEngineeringRange = ComputeMaxEngineeringRange(sensorRootElement, sensor, scaling, detectionRange);
                scaling.MinEngineeringRange = ComputeMinEngineeringRange(sensorRootElement, sensor, scaling, detectionRange);
            }
            else
            {
                scaling.MinEngineeringRange = sensorRootElement.GetElementValue<decimal>("Min");
                scaling.MaxEngineeringRange = sensorRootElement.GetElementValue<decimal>("Max");
            }

            // Hardware limits are set from the engineering limits just computed, never read
            // separately.
            scaling.MaxHardwareEngineeringRange = scaling.MaxEngineeringRange;
            scaling.MinHardwareEngineeringRange = scaling.MinEngineeringRange;


            return scaling;
        }

        /// <summary>
        /// The unit comes from the numeric unit id when the framework can map that id to a text;
        /// otherwise the free-text user unit is used.
        /// </summary>
        private string ReadEngineeringUnit(XElement sensorRootElement, Scaling scaling)
        {
            string result;
            XElement unitElement;
            string unitTagName;
            string usrUnitTagName;

            // When the parent of the sensor element has an OutputUnit element, it takes priority
            // over PhysUnit/PhysUnitUsr on the sensor element, and it uses the tag names UnitId
            // and UserText.
            if (sensorRootElement.Parent.HasElement("OutputUnit"))
            {
                unitElement = sensorRootElement.Parent.Element("OutputUnit");
                unitTagName = "UnitId";
                usrUnitTagName = "UserText";
            }
            else
            {
                unitElement = sensorRootElement;
                unitTagName = "PhysUnit";
                usrUnitTagName = "PhysUnitUsr";
            }

            // An id that the framework cannot map gives an empty or null string, which falls
            // through to the user text.
            var unit = Seldavik.Api.QuantumX.Core.FrameworkDllWrapper.ConvertUnit(unitElement.GetElementValue<int>(unitTagName));

            if (!string.IsNullOrEmpty(unit))
            {
                result = unit;
            }
            else
            {
                result = unitElement.GetElementValue<string>(usrUnitTagName);
            }

            return result;
        }

        /// <summary>
        /// The unit text is trimmed first; a null or blank unit is passed on as an empty string. A
        /// known unit is written as its id with an empty PhysUnitUsr, and any other unit as the
        /// fixed id 100000 with the text in PhysUnitUsr.
        /// </summary>
        private string GenerateCommonScalingDataXmlPrivate(Scaling scaling)
        {
            var xmlBuilder = new StringBuilder();

            var physUnit = string.Empty;
            if (!string.IsNullOrWhiteSpace(scaling.EngineeringUnit))
            {
                physUnit = scaling.EngineeringUnit.Trim();
            }

            if (Seldavik.Api.QuantumX.Core.FrameworkDllWrapper.ConvertUnit(physUnit, out var unitId))
            {
                xmlBuilder.Append(TagConverter.ToElement("PhysUnit", unitId));
                xmlBuilder.Append(TagConverter.ToEmptyElement("PhysUnitUsr"));
            }
            else
            {
                xmlBuilder.Append(TagConverter.ToElement("PhysUnit", 100000));
                xmlBuilder.Append(TagConverter.ToElement("PhysUnitUsr", physUnit));
            }

            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Returns null when the chosen sensor-type element has no MaxElectrical child, so callers
        /// can tell a missing value from zero.
        /// </summary>
        private decimal? ReadMaxElectrical(XElement sensorRootElement)
        {
            decimal? result;

            {
                // MaxElectrical lives under the child element selected by the Sensortype choice,
                // not directly under the sensor element.
                var mainElement = sensorRootElement.GetElementByChoice("Sensortype", "choice");
                result = mainElement.HasElement("MaxElectrical")
                             ? (decimal?)mainElement.GetElementValue<decimal>("MaxElectrical")
                             : null;
            }

            return result;
        }

        /// <summary>
        /// Scalings that can calculate values map MaxElectrical to engineering units. FBG sensors
        /// use the detection range instead. Anything else, or a missing MaxElectrical, gives 0.
        /// </summary>
        private decimal ComputeMaxEngineeringRange(XElement sensorRootElement, Sensor sensor,
                                                   Scaling scaling, DetectionRange detectionRange)
        {
            decimal maxEngineeringRange;

            // all scaling types except can sensor
            var scalingCalculation = scaling as IScalingCalculation;
            if (scalingCalculation != null)
            {
                // retrieve maxElectrical from xml
                decimal? maxElectrical = ReadMaxElectrical(sensorRootElement);

                if (maxElectrical != null)
                {
                    // For example, a ZeroSpan-style calculation with MaxElectrical 2 gives the
                    // engineering value that the scaling assigns to an input of 2.
                    maxEngineeringRange = scalingCalculation.CalculateEngineeringValue(maxElectrical.Value);
                }
                else
                {
                    maxEngineeringRange = default(decimal);
                }
            }
            else
            {
                // Reached only for scalings without IScalingCalculation; the range then depends on
                // the sensor being an FbgSensor.
                var fbgSensor = sensor as FbgSensor;
                if(fbgSensor != null)
                {
                    maxEngineeringRange = detectionRange.ComputeFbgMaxEngineeringRanges(fbgSensor);
                }
                else
                {
                    maxEngineeringRange = default(decimal);
                }
            }

            return maxEngineeringRange;
        }

        /// <summary>
        /// This mirrors ComputeMaxEngineeringRange, but the electrical limit is taken as symmetric
        /// around zero: the minimum is the engineering value at -MaxElectrical.
        /// </summary>
        private decimal ComputeMinEngineeringRange(XElement sensorRootElement, Sensor sensor,
                                                   Scaling scaling, DetectionRange detectionRange)
        {
            decimal minEngineeringRange;

            // all scaling types except can sensor
            var scalingCalculation = scaling as IScalingCalculation;
            if (scalingCalculation != null)
            {
                // retrieve maxElectrical from xml
                decimal? maxElectrical = ReadMaxElectrical(sensorRootElement);

                if (maxElectrical != null)
                {
                    // For example, MaxElectrical 2 gives the engineering value at an input of -2,
                    // so with a linear scaling the range is symmetric around the scaled zero.
                    minEngineeringRange = scalingCalculation.CalculateEngineeringValue(-maxElectrical.Value);
                }
                else
                {
                    minEngineeringRange = default(decimal);
                }
            }
            else
            {
                var fbgSensor = sensor as FbgSensor;
                if (fbgSensor != null)
                {
                    minEngineeringRange = detectionRange.ComputeFbgMinEngineeringRanges(fbgSensor);
                }
                else
                {
                    minEngineeringRange = default(decimal);
                }
            }

            return minEngineeringRange;
        }

        /// <summary>
        /// Writes MaxElectrical from the scaling's own MaxElectricalRange. A scaling without
        /// IScalingCalculation gives no element and adds a problem instead.
        /// </summary>
        private string GenerateMaxElectricalXmlPrivate(Sensor sensor, List<Problem> problems)
        {
            var scalingCalculation = sensor.Scaling as IScalingCalculation;
            if (scalingCalculation != null)
            {
                decimal maxElectrical = scalingCalculation.MaxElectricalRange;
                return TagConverter.ToElement("MaxElectrical", maxElectrical);
            }
            else
            {
                // The empty string that follows means the caller's XML simply leaves the
                // MaxElectrical tag out.
                problems.Add(new ValueNotSetError
                    (_device, sensor, SettingType.SensorSetting, "MaxElectrical"));
                return string.Empty;
            }
        }

        #endregion

        #region Scaling (Concrete)

        /// <summary>
        /// Each case sets both the body XML and the tag name through out parameters, and the
        /// wrapper below then puts the body inside Scalingtype, with the tag name as the choice
        /// attribute. The local scaling variable can be replaced by the TwoPoint case, so the CAN
        /// check below sees the converted scaling.
        /// </summary>
        private string GenerateConcreteScalingXml(Sensor sensor, List<Problem> problems)
        {
            var scaling = sensor.Scaling;
            string scalingTag;

            string scalingXml = string.Empty;

            switch (scaling.ScalingType)
            {
                case ScalingType.TwoPoint:
                    {
                        // The device has no two-point format, so the scaling is converted to a
                        // two-point table, and the caller is warned that TwoPoint was adapted to
                        // Table.
                        scaling = ConvertToTableScaling(scaling as TwoPointScaling);
                        problems.Add(new ValueAdaptedWarning
                            (_device, sensor, SettingType.SensorSetting, "ScalingType", ScalingType.TwoPoint.ToString(),
                             ScalingType.Table.ToString()));
                        // The sensor keeps the converted table, so the next generation takes the
                        // Table case directly and gives no further warning.
                        sensor.Scaling = scaling;

                        scalingXml = GenerateTableScalingXml(scaling as TableScaling, out scalingTag);
                        break;
                    }
                case ScalingType.ZeroSpan:
                    scalingXml = GenerateZeroSpanScalingXml(scaling as ZeroSpanScaling, out scalingTag);
                    break;
                case ScalingType.Table:
                    scalingXml = GenerateTableScalingXml(scaling as TableScaling, out scalingTag);
                    break;
                case ScalingType.Polynomial:
                    scalingXml = GeneratePolynomialScalingXml(scaling as PolynomialScaling, out scalingTag);
                    break;
                case ScalingType.GageFactor:
                    scalingXml = GenerateGageFactorScalingXml(scaling as GageFactorScaling, out scalingTag);
                    break;
                case ScalingType.Internal:
                    scalingXml = GenerateInternalScalingXml(scaling as InternalScaling, out scalingTag);
                    break;
                case ScalingType.Can:
                    scalingXml = GenerateCanBusScalingXml(scaling as CanBusScaling, out scalingTag);
                    break;
                case ScalingType.Off:
                    scalingXml = GenerateOffScalingXml(scaling as OffScaling, out scalingTag);
                    break;
                // The error reports the sensor type, not the scaling type. The empty result makes
                // GenerateScalingXml write an empty Scaling element.
                case ScalingType.None:
                default:
                    scalingXml = string.Empty;
                    scalingTag = string.Empty;

                    // not supported
                    problems.Add(new TypeNotSupportedError
                                     (_device, sensor, SettingType.SensorSetting, sensor.SensorType.ToString()));
                    break;
            }

            if (!string.IsNullOrEmpty(scalingXml))
            {
                // CAN scaling XML has no enclosing tag and is returned as it stands, so the plain
                // elements sit directly beside the other sensor elements.
                if (scaling.ScalingType != ScalingType.Can)
                {
                    var xmlBuilder = new StringBuilder();
                    xmlBuilder.Append(TagConverter.ToStartTag("Scalingtype", "choice", scalingTag));
                    xmlBuilder.Append(scalingXml);
                    xmlBuilder.Append(TagConverter.ToEndTag("Scalingtype"));
                    return xmlBuilder.ToString();
                }
                else
                {
                    return scalingXml;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only table output scalings can be written. Every other type adds a
        /// TypeNotSupportedError, reported under SettingType.SensorSetting with the output scaling
        /// type as text, and returns an empty string.
        /// </summary>
        private string GenerateConcreteOutputScalingXml(AnalogOutSignal signal, List<Problem> problems)
        {
            var scaling = signal.Scaling;
            string scalingTag;

            string scalingXml;

            switch (scaling.ScalingType)
            {
                case OutputScalingType.LinTable:
                    scalingXml = GenerateOutputTableScalingXml((scaling as OutputTableScaling), out scalingTag);
                    break;
                case OutputScalingType.None:
                case OutputScalingType.NotSupported:
                default:
                    scalingXml = string.Empty;
                    scalingTag = string.Empty;

                    // not supported
                    problems.Add(new TypeNotSupportedError(_device, signal, SettingType.SensorSetting, scaling.ScalingType.ToString()));
                    break;
            }

            if (!string.IsNullOrEmpty(scalingXml))
            {
                var xmlBuilder = new StringBuilder();
                xmlBuilder.Append(TagConverter.ToStartTag("Scalingtype", "choice", scalingTag));
                xmlBuilder.Append(scalingXml);
                xmlBuilder.Append(TagConverter.ToEndTag("Scalingtype"));
                return xmlBuilder.ToString();
            }
            return string.Empty;
        }

        #region OffScaling
        /// <summary>
        /// The Off element carries no values, so only a new scaling is created; the element content
        /// is not read.
        /// </summary>
        private OffScaling ReadOffScaling(XElement scalingElement)
        {
            return ScalingFactory.CreateScaling(ScalingType.Off) as OffScaling;
        }

        /// <summary>
        /// Writes an empty element whose name doubles as the choice value used by the Scalingtype
        /// wrapper.
        /// </summary>
        private string GenerateOffScalingXml(OffScaling scaling, out string scalingTypeTagName)
        {
            scalingTypeTagName = "Off";
            return TagConverter.ToEmptyElement(scalingTypeTagName);
        }
        #endregion

        #region InternalScaling
        private InternalScaling ReadInternalScaling(XElement scalingElement)
        {
            return ScalingFactory.CreateScaling(ScalingType.Internal) as InternalScaling;
        }

        /// <summary>
        /// Like Off, Internal is written as an empty element with no parameters.
        /// </summary>
        private string GenerateInternalScalingXml(InternalScaling scaling, out string scalingTypeTagName)
        {
            scalingTypeTagName = "Internal";
            return TagConverter.ToEmptyElement(scalingTypeTagName);
        }
        #endregion

        #region ZeroSpanScaling

        /// <summary>
        /// Maps ElecZero to ElectricalZero, ElecSpan to ElectricalSensitivity and PhysSpan to
        /// EngineeringNominal, the same mapping GenerateZeroSpanScalingXml writes.
        /// </summary>
        private ZeroSpanScaling ReadZeroSpanScaling(XElement scalingElement)
        {
            var scaling = ScalingFactory.CreateScaling(ScalingType.ZeroSpan) as ZeroSpanScaling;
            scaling.ElectricalZero = scalingElement.GetElementValue<decimal>("ElecZero");
            scaling.ElectricalSensitivity = scalingElement.GetElementValue<decimal>("ElecSpan");
            scaling.EngineeringNominal = scalingElement.GetElementValue<decimal>("PhysSpan");
            return scaling;
        }

        private string GenerateZeroSpanScalingXml(ZeroSpanScaling scaling, out string scalingTypeTagName)
        {
            scalingTypeTagName = "ZeroSpan";

            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag(scalingTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("ElecZero", scaling.ElectricalZero));
            xmlBuilder.Append(TagConverter.ToElement("ElecSpan", scaling.ElectricalSensitivity));

            xmlBuilder.Append(TagConverter.ToElement("PhysSpan", scaling.EngineeringNominal));

            xmlBuilder.Append(TagConverter.ToEndTag(scalingTypeTagName));
            return xmlBuilder.ToString();
        }

        #endregion

		#region PolynomialScaling

        /// <summary>
        /// A Count of zero or less skips every Segment, even if Segment elements are present.
        /// Segments are read in document order, not by their address attribute.
        /// </summary>
        private PolynomialScaling ReadPolynomialScaling(XElement scalingElement)
        {
            var scaling = ScalingFactory.CreateScaling(ScalingType.Polynomial) as PolynomialScaling;
            int count = scalingElement.GetElementValue<int>("Count");
            if (count > 0)
            {
                // read segments

                foreach (var segmentElement in scalingElement.XPathSelectElements(string.Format("./{0}", "Segment")))
                {
                    // Start is read as double while coefficients are read as decimal.
                    var segment = new PolynomialSegment(segmentElement.GetElementValue<double>("Start"));
                    int segmentCount = segmentElement.GetElementValue<int>("Count");

                    if (segmentCount > 0)
                    {
                        var allCoefficientElements = segmentElement.XPathSelectElements(string.Format("./{0}", "Coeff")).
                            ToList();

                        // Coefficients are taken by position up to the segment's Count; fewer
                        // Coeff elements than Count makes the list indexer throw
                        // ArgumentOutOfRangeException.
                        for (int i = 0; i < segmentCount; i++)
                        {
                            var coefficientElement = allCoefficientElements[i];
                            // Addresses are 1-based and exponents 0-based, so address 1 is the
                            // constant term and address 3 the squared term.
                            int exponent = coefficientElement.GetAttributeValue<int>("address") - 1;
                            decimal coeffiecent = coefficientElement.Value<decimal>();

                            segment.PolynomialTerms.Add(new PolynomialTerm(coeffiecent, exponent));
                        }
                    }
                    scaling.PolynomialSegments.Add(segment);
                }
            }

            // retrieve maxElectrical from main xml element
            var sensorRootElement = scalingElement.Parent.Parent.Parent;
            // The scaling element sits inside Scalingtype, inside Scaling, inside the sensor
            // element, so three Parent steps above lead back to the sensor element read here.
            decimal? maxElectrical = ReadMaxElectrical(sensorRootElement);

            // When MaxElectrical is missing, MaxElectricalRange falls back to 0.
            scaling.MaxElectricalRange = maxElectrical.GetValueOrDefault();

            return scaling;
        }

        /// <summary>
        /// Segments are written in ascending StartX order with 1-based addresses. Within each
        /// segment, every exponent from 0 up to the highest one is written, with zero coefficients
        /// filling the gaps.
        /// </summary>
        private string GeneratePolynomialScalingXml(PolynomialScaling scaling, out string scalingTypeTagName)
        {
            scalingTypeTagName = "Polynom";

            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag("Polynom"));

            int count = scaling.PolynomialSegments.Count;
            xmlBuilder.Append(TagConverter.ToElement("Count", count));

            // Sorting gives the device segments in ascending order of start, whatever order the
            // list holds them in.
            var sortedSegments = scaling.PolynomialSegments.OrderBy(s => s.StartX).ToList();

            for (int i = 0; i < count; i++)
            {
                var segment = sortedSegments[i];
                var startX = segment.StartX;
                xmlBuilder.Append(TagConverter.ToStartTag("Segment", "address", (i + 1).ToString()));

                var sortedTerms = segment.PolynomialTerms.OrderBy(t => t.Exponent).ToList();

                // Two terms with the same exponent in one segment make ToDictionary throw
                // ArgumentException.
                var sortedTermsDict = sortedTerms.ToDictionary(key => key.Exponent, value => value.Coefficient);

                // term count is the highest exponent + 1 to include all potentially missing intermediate terms
                int exponentCount = sortedTerms.Count > 0 ? sortedTerms[sortedTerms.Count - 1].Exponent + 1 : 0;

                // coefficient
                for (int eIndex = 0; eIndex < exponentCount; eIndex++)
                {
                    decimal coefficient;
                    // look up if set exponent has also set coefficient
                    if (sortedTermsDict.ContainsKey(eIndex))
                    {
                        coefficient = sortedTermsDict[eIndex];
                    }
                    else
                    {
                        // value not set -> use default value
                        coefficient = default(decimal);
                    }

                    // For example, terms 1.5·x^0 and 0.2·x^2 give an exponent count of 3 and three
                    // Coeff elements with addresses 1, 2 and 3 holding 1.5, 0 and 0.2.
                    xmlBuilder.Append(TagConverter.ToStartTag("Coeff", "address", (eIndex + 1).ToString()));
                    xmlBuilder.Append(TagConverter.ToElement("Factor", coefficient));
                    xmlBuilder.Append(TagConverter.ToEndTag("Coeff"));
                }

                // Start and the coefficient Count come after the Coeff elements inside each
                // Segment; a segment without terms gets Count 0 and no Coeff elements.
                xmlBuilder.Append(TagConverter.ToElement("Start", startX));
                xmlBuilder.Append(TagConverter.ToElement("Count", exponentCount));
                xmlBuilder.Append(TagConverter.ToEndTag("Segment"));
            }

            xmlBuilder.Append(TagConverter.ToEndTag(scalingTypeTagName));

            return xmlBuilder.ToString();
        }

        #endregion

        #region LinTable

        /// <summary>
        /// Points are looked up by their address attribute from 1 to Count, so the table follows
        /// address order even when the elements are stored in another order. A Count of zero or
        /// less gives an empty table.
        /// </summary>
        private TableScaling ReadTableScaling(XElement scalingElement)
        {
            var scaling = ScalingFactory.CreateScaling(ScalingType.Table) as TableScaling;

            int count = scalingElement.GetElementValue<int>("Count");
            if (count > 0)
            {
                for (int pointIndex = 1; pointIndex <= count; pointIndex++)
                {
                    // For example, pointIndex 2 gives the XPath ./Point[@address=2].
                    string xPath = string.Format("./{0}[@{1}={2}]", "Point", "address", pointIndex.ToString());
                    var pointElement = scalingElement.XPathSelectElement(xPath);
                    if (pointElement == null)
                    {
                        // A gap in the addresses stops the whole read with an exception instead of
                        // giving a shorter table.
                        throw new InvalidOperationException(string.Format("TableScaling: missing xml tag {0}", xPath));
                    }

                    var scalingPoint = new ScalingPoint
                    {
                        X = pointElement.GetElementValue<decimal>("X"),
                        Y = pointElement.GetElementValue<decimal>("Y")
                    };

                    scaling.ScalingPoints.Add(scalingPoint);
                }
            }

            return scaling;
        }

        /// <summary>
        /// Points keep their list order and get 1-based addresses, which is the order
        /// ReadTableScaling restores when it reads them back.
        /// </summary>
        private string GenerateTableScalingXml(TableScaling scaling, out string scalingTypeTagName)
        {
            scalingTypeTagName = "LinTable";

            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag(scalingTypeTagName));

            int count = scaling.ScalingPoints.Count;
            xmlBuilder.Append(TagConverter.ToElement("Count", count));

            for (int pointIndex = 0; pointIndex < count; pointIndex++)
            {
                var scalingPoint = scaling.ScalingPoints[pointIndex];
                xmlBuilder.Append(TagConverter.ToStartTag("Point", "address", (pointIndex + 1).ToString()));
                xmlBuilder.Append(TagConverter.ToElement("X", scalingPoint.X));
                xmlBuilder.Append(TagConverter.ToElement("Y", scalingPoint.Y));
                xmlBuilder.Append(TagConverter.ToEndTag("Point"));
            }

            xmlBuilder.Append(TagConverter.ToEndTag(scalingTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Uses the same layout as GenerateTableScalingXml, with Source written as X and Out as Y.
        /// ReadOutputScaling reads this back through ReadTableScaling.
        /// </summary>
        private string GenerateOutputTableScalingXml(OutputTableScaling scaling, out string scalingTypeTagName)
        {
            scalingTypeTagName = "LinTable";

            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag(scalingTypeTagName));

            int count = scaling.ScalingPoints.Count;
            xmlBuilder.Append(TagConverter.ToElement("Count", count));

            for (int pointIndex = 0; pointIndex < count; pointIndex++)
            {
                var scalingPoint = scaling.ScalingPoints[pointIndex];
                xmlBuilder.Append(TagConverter.ToStartTag("Point", "address", (pointIndex + 1).ToString()));
                xmlBuilder.Append(TagConverter.ToElement("X", scalingPoint.Source));
                xmlBuilder.Append(TagConverter.ToElement("Y", scalingPoint.Out));
                xmlBuilder.Append(TagConverter.ToEndTag("Point"));
            }

            xmlBuilder.Append(TagConverter.ToEndTag(scalingTypeTagName));
            return xmlBuilder.ToString();
        }

        #endregion

        #region GageFactor

        /// <summary>
        /// The kFactor element holds GageFactor and Bridgefactor holds BridgeFactor, the same pairs
        /// GenerateGageFactorScalingXml writes.
        /// </summary>
        private GageFactorScaling ReadGageFactorScaling(XElement scalingElement)
        {
            var scaling = ScalingFactory.CreateScaling(ScalingType.GageFactor) as GageFactorScaling;
            scaling.GageFactor = scalingElement.GetElementValue<decimal>("kFactor");
            scaling.BridgeFactor = scalingElement.GetElementValue<decimal>("Bridgefactor");
            return scaling;
        }

        private string GenerateGageFactorScalingXml(GageFactorScaling scaling, out string scalingTypeTagName)
        {
            scalingTypeTagName = "Straingage";

            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag(scalingTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("kFactor", scaling.GageFactor));
            xmlBuilder.Append(TagConverter.ToElement("Bridgefactor", scaling.BridgeFactor));
            xmlBuilder.Append(TagConverter.ToEndTag(scalingTypeTagName));
            return xmlBuilder.ToString();
        }

        #endregion

        #region Gain
        /// <summary>
        /// Gain y = m·x + b is stored as the two table points at x = 0 and x = 1. For example, m =
        /// 2 and b = 0.5 give (0, 0.5) and (1, 2.5), which lie on the same line.
        /// </summary>
        private TableScaling ReadAndConvertGainScaling(XElement scalingElement)
        {
            var m = scalingElement.GetElementValue<decimal>("m");
            var b = scalingElement.GetElementValue<decimal>("b");

            var scaling = ScalingFactory.CreateScaling(ScalingType.Table) as TableScaling;
            var point0 = new ScalingPoint(0, b);
            var point1 = new ScalingPoint(1, m + b);
            scaling.ScalingPoints.Add(point0);
            scaling.ScalingPoints.Add(point1);
            return scaling;
        }
        #endregion

        #region TwoPoint (helper methods)

        /// <summary>
        /// Copies the unit, the RMS flag and the engineering range across. The hardware range is
        /// not copied.
        /// </summary>
        private TableScaling ConvertToTableScaling(TwoPointScaling twoPointScaling)
        {
            var scaling = ScalingFactory.CreateScaling(ScalingType.Table) as TableScaling;
            scaling.EngineeringUnit = twoPointScaling.EngineeringUnit;
            scaling.IsEngineeringRangeRms = twoPointScaling.IsEngineeringRangeRms;
            scaling.MaxEngineeringRange = twoPointScaling.MaxEngineeringRange;
            scaling.MinEngineeringRange = twoPointScaling.MinEngineeringRange;

            // Each point pairs an electrical value with its engineering value. For example, P1 (0,
            // 0) and P2 (2, 1000) become the table points (0, 0) and (2, 1000).
            var point0 = new ScalingPoint(twoPointScaling.ElectricalP1, twoPointScaling.EngineeringP1);
            var point1 = new ScalingPoint(twoPointScaling.ElectricalP2, twoPointScaling.EngineeringP2);

            scaling.ScalingPoints.Add(point0);
            scaling.ScalingPoints.Add(point1);
            return scaling;
        }

        #endregion

        #region CAN-Sensor Scaling

        /// <summary>
        /// It is called with the sensor element itself, because CAN scaling values are not nested
        /// under a Scaling element.
        /// </summary>
        private Scaling ReadCanBusScaling(XElement scalingElement)
        {
            var scaling = ScalingFactory.CreateScaling(ScalingType.Can) as CanBusScaling;

            scaling.Offset = scalingElement.GetElementValue<decimal>("ScalingOffset");
            scaling.Factor = scalingElement.GetElementValue<decimal>("ScalingFactor");
            return scaling;
        }

        /// <summary>
        /// The output has no enclosing tag, and the Min and Max written here are what
        /// FillCommonScalingData reads back as the engineering range of a CAN scaling.
        /// </summary>
        private string GenerateCanBusScalingXml(CanBusScaling scaling, out string scalingTypeTagName)
        {
            scalingTypeTagName = "CanSensor";

            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToElement("ScalingOffset", scaling.Offset));
            xmlBuilder.Append(TagConverter.ToElement("ScalingFactor", scaling.Factor));
            xmlBuilder.Append(TagConverter.ToElement("Min", scaling.MinEngineeringRange));
            xmlBuilder.Append(TagConverter.ToElement("Max", scaling.MaxEngineeringRange));

            return xmlBuilder.ToString();
        }

        #endregion

        #endregion
    }
}

/*
 * Converts a signal's filter settings between device XML and filter entity objects, in both
 * directions. Reading finds the filter-type element by its choice attribute and switches on that
 * element's name to build an off, lowpass or highpass filter. Unknown names become a
 * NotSupportedFilter. Writing works the other way: it tests the filter's runtime type, lets a
 * helper emit the inner element and return its tag name through an out parameter, then wraps the
 * result in a filter-type element whose choice attribute carries that same tag name. Write-side
 * failures go into the caller's problem list and yield an empty string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.QuantumX.Constants;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Utils;
using Seldavik.Api.Utils;

namespace Seldavik.Api.QuantumX.Core.Xml
{
    /// <summary>
    /// service to manage all filter settings
    /// </summary>
    internal class XmlFilterDataManager : XmlDataManager
    {
        #region methods        

        /// <summary>
        /// initializes a new instance of <see cref="XmlFilterDataManager"/>
        /// </summary>
        /// <param name="device"></param>
        internal XmlFilterDataManager(QuantumXDevice device)
            : base(device) { }

        #region read

        /// <summary>
        /// reads filter settings from a signal root element
        /// </summary>
        /// <param name="signalRootElement"></param>
        /// <returns></returns>
        internal Filter ReadFilter(XElement signalRootElement)
        {
            // The element returned here is the one whose name drives the switch below, and each
            // reader is given this element rather than the signal root, so the readers look up
            // their values relative to it.
            XElement filterTypeElement = signalRootElement.GetElementByChoice(XmlTag.FILTERTYPE, XmlTag.ATTRIBUTE_CHOICE);

            string filterTypeElementName = filterTypeElement.GetName();

            Filter filter = null;
            switch (filterTypeElementName)
            {
                case XmlTag.FILTERTYPE_OFF:
                    filter = ReadNoFilter(filterTypeElement);
                    break;
                case XmlTag.FILTERTYPE_LOWPASS:
                    filter = ReadLowpassFilter(filterTypeElement);
                    break;
                case XmlTag.FILTERTYPE_HIGHPASS:
                    filter = ReadHighpassFilter(filterTypeElement);
                    break;
                // An unrecognised filter-type name does not throw; it yields a NotSupportedFilter
                // so the caller still gets a non-null result.
                default:
                    filter = new NotSupportedFilter();
                    break;
            }

            return filter;
        }

        /// <summary>
        /// reads a lowpass filter from a filter element
        /// </summary>
        /// <param name="filterElement"></param>
        /// <returns></returns>
        private Filter ReadLowpassFilter(XElement filterElement)
        {
            // The characteristic is stored as a plain integer and mapped to
            // LowpassFilterCharacteristic below; the write side emits the same integer, so a
            // filter survives a read after a write.
            int filterType = filterElement.GetElementValue<int>(XmlTag.FILTERTYPE_LOWPASS_FILTERCHARACT);

            Filter filter;

            // The frequency is read once before the switch, so every lowpass variant receives the
            // same decimal value unchanged.
            decimal filterFrequency = filterElement.GetElementValue<decimal>(XmlTag.FILTERTYPE_LOWPASS_FILTERFREQ);
            LowpassFilterCharacteristic lowpassFilter = EnumConverter<LowpassFilterCharacteristic>.ToEnumFromValue(filterType);
            switch (lowpassFilter)
            {
                case LowpassFilterCharacteristic.Bessel:
                    filter = new BesselFilter()
                    {
                        Frequency = filterFrequency,
                    };
                    break;
                case LowpassFilterCharacteristic.Butterworth:
                    filter = new ButterworthFilter()
                    {
                        Frequency = filterFrequency,
                    };
                    break;
                case LowpassFilterCharacteristic.ButterworthFir:
                    filter = new ButterworthFirFilter()
                    {
                        Frequency = filterFrequency,
                    };
                    break;
                case LowpassFilterCharacteristic.LinearPhase:
                    filter = new LinearPhaseFilter()
                    {
                        Frequency = filterFrequency,
                    };
                    break;
                // An unmapped characteristic ends the read with InvalidOperationException. This
                // differs from ReadFilter, which falls back to NotSupportedFilter, so callers of
                // ReadFilter can see this exception for a lowpass element.
                default:
                    filter = new NotSupportedFilter();
                    throw new InvalidOperationException(string.Format("Unknown filter characteristic: {0}", lowpassFilter));
            }

            return filter;
        }

        /// <summary>
        /// reads a highpass filter from a filter element
        /// </summary>
        /// <param name="filterElement"></param>
        /// <returns></returns>
        private Filter ReadHighpassFilter(XElement filterElement)
        {
            HighpassFilter filter = new HighpassFilter();

            #region filter type
            // not used because it is fixed on Highpass
            int filterType = filterElement.GetElementValue<int>(XmlTag.FILTERTYPE_HIGHPASS_FILTERCHARACT);
            #endregion

            #region filter frequency
            // Only the frequency is carried into the entity, so this decimal is the whole state of
            // a highpass filter read here.
            decimal filterFrequency = filterElement.GetElementValue<decimal>(XmlTag.FILTERTYPE_HIGHPASS_FILTERFREQ);
            filter.Frequency = filterFrequency;
            #endregion

            return filter;
        }

        /// <summary>
        /// reads an off filter from a filter element
        /// </summary>
        /// <param name="filterElement"></param>
        /// <returns></returns>
        private Filter ReadNoFilter(XElement filterElement)
        {
            // An off filter has no settings, so the element's content is not inspected.
            NoFilter filter = new NoFilter();

            return filter;
        }

        #endregion

        #region write

        /// <summary>
        /// generates filter settings xml from a filter
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="signal"></param>
        /// <param name="problems"></param>
        /// <returns></returns>
        internal string GenerateFilterXml(Filter filter, Signal signal, List<Problem> problems)
        {
            string filterXml;
            string filterTypeTag;

            // Dispatch is by runtime type. The order matters only for readability because the
            // checked types are distinct. A null filter fails every `is` test and ends in the
            // final else branch.
            if (filter is NoFilter)
            {
                filterXml = GenerateOffFilterXml(filter as NoFilter, out filterTypeTag);
            }
            else if (filter is BesselFilter
                | filter is ButterworthFilter
                | filter is ButterworthFirFilter
                | filter is LinearPhaseFilter)
            {
                // All four lowpass entity types share one helper, which maps the concrete type
                // back to its characteristic value.
                filterXml = GenerateLowpassFilterXml(filter, signal, problems, out filterTypeTag);
            }
            else if (filter is HighpassFilter)
            {
                filterXml = GenerateHighpassFilterXml(filter as HighpassFilter, out filterTypeTag);
            }
            else
            {
                // A null filter is reported with the literal type name "null", because GetType
                // cannot be called on it.
                if (filter == null)
                {
                    problems.Add(new TypeNotSupportedError(_device, signal, SettingType.Filter, "null")
                        {
                            OriginalMessage = "Filter type"
                        }
                    );
                }
                else
                {
                    problems.Add(new TypeNotSupportedError(_device, signal, SettingType.Filter, filter.GetType().Name)
                        {
                            OriginalMessage = "Unknown filter type"
                        }
                    );
                }
                // On an unsupported or null filter no wrapper is written at all, so the caller
                // receives an empty string and the reason sits in problems.
                return string.Empty;
            }

            #region Xml Generation variant 2

            var stringBuilder = new System.Text.StringBuilder();
            // The choice attribute is set to the tag name the helper reported, so it names the
            // child element written inside. For example, a HighpassFilter gives
            // FILTERTYPE_HIGHPASS both as the attribute value and as the inner element, which is
            // the pairing ReadFilter relies on.
            stringBuilder.Append(XmlTag.FILTERTYPE.ToStartTag(attributeName: XmlTag.ATTRIBUTE_CHOICE, attributeValue: filterTypeTag));
            stringBuilder.Append(filterXml);
            stringBuilder.Append(XmlTag.FILTERTYPE.ToEndTag());
            return stringBuilder.ToString();

            #endregion
        }

        /// <summary>
        /// generates the line with the lowpass filter
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="signal"></param>
        /// <param name="problems"></param>
        /// <returns></returns>
        private string GenerateLowpassFilterXml(Filter filter, Signal signal, List<Problem> problems, out string filterTypeTagName)
        {
            // The out tag is assigned first, so it is set on every path, including the early
            // return after a problem is recorded.
            filterTypeTagName = XmlTag.FILTERTYPE_LOWPASS;

            LowpassFilterCharacteristic lowpassFilterType;
            if (filter is BesselFilter)
            {
                lowpassFilterType = LowpassFilterCharacteristic.Bessel;
            }
            else if (filter is ButterworthFilter)
            {
                lowpassFilterType = LowpassFilterCharacteristic.Butterworth;
            }
            else if (filter is ButterworthFirFilter)
            {
                lowpassFilterType = LowpassFilterCharacteristic.ButterworthFir;
            }
            else if (filter is LinearPhaseFilter)
            {
                lowpassFilterType = LowpassFilterCharacteristic.LinearPhase;
            }
            else
            {
                // Reaching this branch records a problem and returns an empty string while the out
                // tag still names the lowpass element.
                problems.Add(new TypeNotSupportedError(_device, signal, SettingType.Filter, filter.GetType().Name)
                    {
                        OriginalMessage = "Unknown filter type characteristic"
                    }
                );

                return string.Empty;
            }

            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(filterTypeTagName.ToStartTag());
            // GetValue yields the enum's stored value, written as an int; ReadLowpassFilter reads
            // the same int and converts it back with EnumConverter.ToEnumFromValue.
            stringBuilder.Append(TagConverter.ToElement(XmlTag.FILTERTYPE_LOWPASS_FILTERCHARACT, (int)lowpassFilterType.GetValue()));
            // The decimal frequency is written as-is, matching the decimal that the reader parses.
            stringBuilder.Append(XmlTag.FILTERTYPE_LOWPASS_FILTERFREQ.ToElement(filter.Frequency));
            stringBuilder.Append(filterTypeTagName.ToEndTag());
            return stringBuilder.ToString();
        }

        /// <summary>
        /// generates the line with the highpass filter
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="filterTypeTagName"></param>
        /// <returns></returns>
        private string GenerateHighpassFilterXml(HighpassFilter filter, out string filterTypeTagName)
        {
            filterTypeTagName = XmlTag.FILTERTYPE_HIGHPASS;

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(filterTypeTagName.ToStartTag());
            // The highpass characteristic is written as a fixed value regardless of the entity;
            // ReadHighpassFilter reads it back but ignores it, so only the frequency round-trips.
            stringBuilder.Append(XmlTag.FILTERTYPE_HIGHPASS_FILTERCHARACT.ToElement(1));
            stringBuilder.Append(XmlTag.FILTERTYPE_HIGHPASS_FILTERFREQ.ToElement(filter.Frequency));
            stringBuilder.Append(filterTypeTagName.ToEndTag());
            return stringBuilder.ToString();
        }

        /// <summary>
        /// generates the line with the off filter
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="filterTypeTagName"></param>
        /// <returns></returns>
        private string GenerateOffFilterXml(NoFilter filter, out string filterTypeTagName)
        {
            filterTypeTagName = XmlTag.FILTERTYPE_OFF;
            // The off filter is emitted as a single empty element with no children, and the passed
            // filter is not consulted; ReadNoFilter likewise ignores the element's content.
            return XmlTag.FILTERTYPE_OFF.ToEmptyElement();
        }

        #endregion

        #endregion
    }
}

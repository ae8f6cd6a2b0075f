using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Helper class for establishing the format of XML strings
    /// <para>
    /// The XML string format has some important features and requirements.
    /// </para>
    /// <para>
    /// The XML strings are saved in a database, so they will be compared word by word.
    /// </para>
    /// <para>
    /// Because of this requirement, the XML strings produced must always be completely identical.
    /// </para>
    /// <para>
    /// Therefore it is necessary to specify a fixed, preset string order.
    /// </para>
    /// <para>
    /// Since the strings in a database are case-sensitive, case-sensitivity must also be ensured.
    /// </para>
    /// <para>
    /// Attribute declarations must be next to each other, even with extensions!
    /// </para>
    /// </summary>
    public static class XMLExtensions
    {
        #region Private Fields

        /// <summary>
        /// XML element format.
        /// </summary>
        private const string XML_ELEMENT_FMT = "<{0}>{1}</{0}>";

        /// <summary>
        /// Empty XML element format.
        /// </summary>
        private const string XML_ELEMENT_EMPTY_FMT = "<{0}/>";

        /// <summary>
        /// XML element start format.
        /// </summary>
        private const string XML_ELEMENT_START_FMT = "<{0}>";

        /// <summary>
        /// XML element end format.
        /// </summary>
        private const string XML_ELEMENT_END_FMT = "</{0}>\n";

        /// <summary>
        /// XML attribute start.
        /// </summary>
        private const string XML_ATTRIB_START_FMT = "<{0} {1}=\"{2}\">";

        /// <summary>
        /// XML attribute end.
        /// </summary>
        private const string XML_ATTRIB_END_FMT = "</{0}>\n";

        /// <summary>
        /// XmlElementStart + XmlElementEnd - avoids reding empty elements
        /// Sample="<SampleRates><SampleRates>"
        /// </summary>
        private const string XML_ATTRIB_ELEMENT_FMT = "<{0} {1}=\"{2}\"><{2}></{2}></{0}>";

        /// <summary>
        /// XML comment after element.
        /// </summary>
        private const string XML_COMMENT_4_ELEMENT_FMT = " <!-- {2} -->";

        /// <summary>
        /// XML comment after element containing element numbers.
        /// </summary>
        private const string XML_HEXCOMMENT_4_ELEMENT_FMT = " <!-- {1:X12} -->";
        #endregion //Private Fields

        #region Public Methods

        // append an empty XML element
        /// <summary>
        /// StringBuilder extension method: Appends an empty XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        public static void AppendEmptyElement(this StringBuilder xml, string tag)
        {
            // Produces a self-closing tag such as "<Tag/>", so an empty element always has one
            // fixed spelling in the stored text.
            xml.AppendFormat(XML_ELEMENT_EMPTY_FMT, tag);
        }


        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The string value.</param>
        /// <param name="isIgnoreNull">If true, the element is ignored if the value is null.</param>
        public static void AppendElement(this StringBuilder xml, string tag, string value, bool isIgnoreNull = false)
        {
            // Without isIgnoreNull a null value is still written, as an element with empty
            // content, which keeps the element order fixed.
            if (!isIgnoreNull || value != null)
            {
                // The value is trimmed before escaping, so leading or trailing blanks never reach
                // the stored string and cannot make two saves differ.
                xml.AppendFormat(XML_ELEMENT_FMT, tag, XMLTool2.String2XML(value?.Trim()));
            }
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The bool value.</param>
        public static void AppendElement(this StringBuilder xml, string tag, bool value)
        {
            // Booleans are stored as 1 or 0 rather than "True"/"False", which keeps the text
            // independent of casing, e.g. true gives "<Tag>1</Tag>".
            int intValue = value ? 1 : 0;
            xml.AppendFormat(XML_ELEMENT_FMT, tag, intValue);
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// If value is null, nothing is appended.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The bool value.</param>
        public static void AppendElement(this StringBuilder xml, string tag, bool? value)
        {
            if (!value.HasValue) return;
            // HasValue is already checked above, so the false fallback is never used here.
            AppendElement(xml, tag, value ?? false);
        }

        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The value.</param>
        /// <param name="comment">If not null, a comment will be appended.</param>
        public static void AppendElement<TEnum>(this StringBuilder xml, string tag, TEnum value, string comment = null) where TEnum : Enum
        {
            // The enum is stored as its integer value, not its name, so renaming a member does not
            // change the stored text but renumbering one does.
            int intEnumValue = (int)Convert.ChangeType(value, typeof(int));
            // Members with value -1 (the UNKNOWN entries of several enums) are never written, so
            // the element is left out entirely.
            if (intEnumValue == -1) return; // -1 is invalid value
            // Any member named UNKNOWN, whatever its number, is also skipped; for a flags enum
            // such as eSourceSignalFormats this covers the high bit value.
            if (Convert.ToString(value).Equals("UNKNOWN", StringComparison.OrdinalIgnoreCase)) return; // do not consid 'unknown' values

            string fmt = XML_ELEMENT_FMT;
            comment = comment?.Trim();
            if (!string.IsNullOrEmpty(comment))
            {
                // The comment goes after the closing tag as an XML comment; index 1 is not used by
                // this part, only index 2 holds the text.
                fmt += XML_COMMENT_4_ELEMENT_FMT;
            }

            // Argument order must match the format: 0 is the tag, 1 the number, 2 the comment
            // text.
            xml.AppendFormat(fmt, tag, intEnumValue, comment);
        }

        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The value.</param>
        /// <param name="comment">If not null, a comment will be appended.</param>
        public static void AppendElement<TEnum>(this StringBuilder xml, string tag, TEnum? value, string comment = null) where TEnum : struct, Enum
        {
            if (!value.HasValue) return;
            AppendElement(xml, tag, value.Value, comment);
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The int value.</param>
        public static void AppendElement(this StringBuilder xml, string tag, int value)
        {
            xml.AppendFormat(XML_ELEMENT_FMT, tag, value);
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// If value is null and useDefault a value is provided the defaulkt value is used.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The value.</param>
        /// <param name="useDefault">The default value used if value is null.</param>
        public static void AppendElement(this StringBuilder xml, string tag, int? value, int? useDefault = null)
        {
            // The default only fills in a missing value; when both are null nothing is appended.
            if (!value.HasValue && useDefault.HasValue)
            {
                value = useDefault;
            }
            if (value.HasValue)
            {
                xml.AppendFormat(XML_ELEMENT_FMT, tag, value.Value);
            }
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The uint value.</param>
        public static void AppendElement(this StringBuilder xml, string tag, uint value)
        {
            xml.AppendFormat(XML_ELEMENT_FMT, tag, value);
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// If value is null and useDefault has a value the defaukt value is used.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The value.</param>
        /// <param name="useDefault">The default value used if value is null.</param>
        public static void AppendElement(this StringBuilder xml, string tag, uint? value, uint? useDefault = null)
        {
            if (!value.HasValue && useDefault.HasValue)
            {
                value = useDefault;
            }
            if (value.HasValue)
            {
                xml.AppendFormat(XML_ELEMENT_FMT, tag, value.Value);
            }
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// If value is null and useDefault has a value the defaukt value is used.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The value.</param>
        /// <param name="useDefault">The default value used if value is null.</param>
        public static void AppendElement(this StringBuilder xml, string tag, long? value, long? useDefault = null)
        {
            if (!value.HasValue && useDefault.HasValue)
            {
                value = useDefault;
            }
            if (value.HasValue)
            {
                // The nullable is formatted directly; with a value present this prints the same
                // digits as value.Value.
                xml.AppendFormat(XML_ELEMENT_FMT, tag, value);
            }
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// If value is null and useDefault has a value the defaukt value is used.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The value.</param>
        /// <param name="useDefault">The default value used if value is null.</param>
        public static void AppendElement(this StringBuilder xml, string tag, ulong? value, ulong? useDefault = null, bool isWithCommentInHex = false)
        {
            if (!value.HasValue && useDefault.HasValue)
            {
                value = useDefault;
            }
            if (value.HasValue)
            {
                string fmt = XML_ELEMENT_FMT;
                if (isWithCommentInHex)
                {
                    // Adds the value again as 12 upper-case hex digits, e.g. 255 gives " <!--
                    // 0000000000FF -->"; values wider than 12 digits print in full.
                    fmt += XML_HEXCOMMENT_4_ELEMENT_FMT;
                }
                xml.AppendFormat(fmt, tag, value);
            }
        }


        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The double value.</param>
        public static void AppendElement(this StringBuilder xml, string tag, double value)
        {
            // The IFP.Point format provider is passed so the number is formatted the same way on
            // every machine, which the exact string comparison relies on.
            xml.AppendFormat(IFP.Point, XML_ELEMENT_FMT, tag, value);
        }

        // append an XML element
        /// <summary>
        /// StringBuilder extension method: Appends an XML element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="value">The double value.</param>
        public static void AppendElement(this StringBuilder xml, string tag, double? value, double useDefault = double.NaN)
        {
            // NaN marks "no default", so NaN itself can never be used as a default value.
            if (!value.HasValue && !double.IsNaN(useDefault))
            {
                value = useDefault;
            }

            if (value.HasValue)
            {
                xml.AppendFormat(IFP.Point, XML_ELEMENT_FMT, tag, value);
            }
        }


        // append an XML element start
        /// <summary>
        /// StringBuilder extension method: Appends the start element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        public static void AppendElementStart(this StringBuilder xml, string tag)
        {
            xml.AppendFormat(XML_ELEMENT_START_FMT, tag);
        }


        // append an XML element end
        /// <summary>
        /// StringBuilder extension method: Appends the end element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        public static void AppendElementEnd(this StringBuilder xml, string tag)
        {
            // The closing tag ends with a newline, while start tags and single elements do not;
            // the line breaks in the stored text depend on this.
            xml.AppendFormat(XML_ELEMENT_END_FMT, tag);
        }


        // append an XML attribute start
        /// <summary>
        /// StringBuilder extension method: Appends the atttribute start element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="attribName">The attribute tag.</param>
        /// <param name="attribValue">The attribute value.</param>
        public static void AppendAttributeStart(this StringBuilder xml, string tag, string attribName, object attribValue)
        {
            xml.AppendFormat(XML_ATTRIB_START_FMT, tag, attribName, attribValue);
        }


        // append an XML attribute end
        /// <summary>
        /// StringBuilder extension method: Appends the attribute end element to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        public static void AppendAttributeEnd(this StringBuilder xml, string tag)
        {
            xml.AppendFormat(XML_ATTRIB_END_FMT, tag);
        }


        // append an XML attribute element
        /// <summary>
        /// StringBuilder extension method: Appends the child element of an attribute to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="tag">The XML element tag.</param>
        /// <param name="attribName">The attribute tag.</param>
        /// <param name="childElementTag">The XML tag of the rlement.</param>
        public static void AppendAttributeElement(this StringBuilder xml, string tag, string attribName, string childElementTag)
        {
            // Writes the attribute element with an empty child named after the attribute value,
            // e.g. tag "A", name "n", child "S" gives "<A n="S"><S></S></A>".
            xml.AppendFormat(XML_ATTRIB_ELEMENT_FMT, tag, attribName, childElementTag);
        }



        // append object XML
        /// <summary>
        /// StringBuilder extension method: Appends the transformed child element of an IXmlParamSupport typed variable to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="obj">The element that supports XML transformation by IXmlParamSupport interface</param>
        /// <param name="tag">The XML tag of the rlement.</param>
        /// <returns>Returns true if object xml was appended, false if obj was null</returns>
        public static bool AppendObjectXML(this StringBuilder xml, IXmlParamSupport obj, string tag = null)
        {
            if (obj == null) return false;

            // An empty or null tag means the object's XML is appended bare, without a surrounding
            // element.
            bool useTag = !string.IsNullOrEmpty(tag);
            if (useTag) AppendElementStart(xml, tag);
            xml.Append(obj.ConvertToXML());
            if (useTag) AppendElementEnd(xml, tag);
            return true;
        }


        // append object XML
        /// <summary>
        /// StringBuilder extension method: Appends the transformed child element of an IXmlParamSupport typed variable to the builder string.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="objArray">The array of elements that support the IXmlParamSupport interface.</param>
        /// <param name="tag">The tag of the element array.</param>
        public static void AppendObjectXML(this StringBuilder xml, IXmlParamSupport[] objArray, string tag = null)
        {
            if (objArray == null) return;

            if (string.IsNullOrEmpty(tag))
            {
                foreach (IXmlParamSupport elem in objArray)
                {
                    AppendObjectXML(xml, elem, null);
                }
                return;
            }
            for (int i = 0; i < objArray.Length; i++)
            {
                // Each element gets the tag plus its index, e.g. tag "Input" gives "Input0",
                // "Input1"; null entries are skipped but still use up their index.
                AppendObjectXML(xml, objArray[i], tag + i);
            }
        }

        /// <summary>
        /// StringBuilder extension method: Appends child elements of an XmlNod array to the builder string.
        /// Requires a path to the noches.
        /// </summary>
        /// <param name="xml">The XML builder string.</param>
        /// <param name="xmlTool">The XMLTool2 object with information about the nodes</param>
        /// <param name="nodeListXPath">Path of the XML nodes that are to be appended</param>
        public static void AppendNodes(this StringBuilder xml, XMLTool2 xmlTool, string nodeListXPath)
        {
            var nodeList = xmlTool.GetNodeList(nodeListXPath);
            // A missing or empty node list appends nothing.
            if (nodeList == null || nodeList.Count <= 0) return;
            foreach (System.Xml.XmlNode node in nodeList)
            {
                // Each node is written on its own line with its full outer XML, as returned by the
                // XML tool.
                xml.AppendLine(node.OuterXml);
            }
        }

        /// <summary>
        /// Removes an XML header of type "&lt;?xml ...&gt;"
        /// from the beginning of the string.
        /// </summary>
        /// <param name="xmlString">Xml string that may contain the header at the beginning.</param>
        public static string RemoveXMLHeader(this string xmlString)
        {
            // The match is case-sensitive and only at position 0, so leading white space keeps the
            // header.
            if (xmlString.StartsWith("<?xml"))
            {
                // Removes up to and including the first '>', which is the end of the header.
                xmlString = xmlString.Remove(0, xmlString.IndexOf('>') + 1);
            }
            return xmlString;
        }

        #endregion // Public Methods
    }
}

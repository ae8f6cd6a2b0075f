using System;
using System.Globalization;
using System.Security;
using System.Xml;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Reads the XML of the components: select a surrounding node, then read its entries
    /// (child elements) and attributes. Every Get method returns whether the entry was found and
    /// leaves the value unchanged when it was not; text that does not parse throws.
    /// </summary>
    public class XMLTool2 : IDisposable
    {
        #region Private Fields

        private XmlDocument _document;

        #endregion

        #region Construction

        /// <summary>
        /// Loads the XML; the root element is selected.
        /// </summary>
        public XMLTool2(string xml)
        {
            _document = new XmlDocument();
            _document.LoadXml(xml);
            SelectedNode = _document.DocumentElement;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The node whose entries and attributes are read.
        /// </summary>
        public XmlNode SelectedNode { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Escapes text for use as XML content (&amp;, &lt;, &gt;, quotes); null stays null.
        /// </summary>
        public static string String2XML(string text)
        {
            return SecurityElement.Escape(text);
        }

        /// <summary>
        /// Selects the node at the path from the document, e.g. "Logic" or "OnError/Mode".
        /// </summary>
        /// <returns>false, leaving the selection, when there is no such node.</returns>
        public bool SelectSurroundingNode(string xpath)
        {
            XmlNode node = _document.SelectSingleNode(xpath);
            if (node == null)
            {
                return false;
            }
            SelectedNode = node;
            return true;
        }

        /// <summary>
        /// The text of the entry, or null when it is missing.
        /// </summary>
        public string GetEntry(string tag)
        {
            return SelectedNode?.SelectSingleNode(tag)?.InnerText;
        }

        /// <summary>
        /// Reads a number written with '.' as decimal point.
        /// </summary>
        public bool GetEntryValue(string tag, ref double value)
        {
            string text = GetEntry(tag);
            if (text == null)
            {
                return false;
            }
            value = double.Parse(text, NumberStyles.Float, IFP.Point);
            return true;
        }

        /// <summary>
        /// Reads an integer.
        /// </summary>
        public bool GetEntryValue(string tag, ref int value)
        {
            string text = GetEntry(tag);
            if (text == null)
            {
                return false;
            }
            value = int.Parse(text, NumberStyles.Integer, IFP.Point);
            return true;
        }

        /// <summary>
        /// Reads a text, cut to maxLength characters when maxLength is above 0.
        /// </summary>
        public bool GetEntryValue(string tag, ref string value, int maxLength)
        {
            string text = GetEntry(tag);
            if (text == null)
            {
                return false;
            }
            value = (maxLength > 0 && text.Length > maxLength) ? text.Substring(0, maxLength) : text;
            return true;
        }

        /// <summary>
        /// Reads an enum written as its number (or its member name).
        /// </summary>
        public bool GetEntryValue<TEnum>(string tag, ref TEnum value) where TEnum : struct, Enum
        {
            string text = GetEntry(tag);
            if (text == null)
            {
                return false;
            }
            value = (TEnum)Enum.Parse(typeof(TEnum), text.Trim());
            return true;
        }

        /// <summary>
        /// Passes the entry's XML to the object's ConvertFromXML; a null object is created first.
        /// </summary>
        public bool GetEntryObject<T>(string tag, ref T value) where T : IXmlParamSupport, new()
        {
            XmlNode node = SelectedNode?.SelectSingleNode(tag);
            if (node == null)
            {
                return false;
            }
            if (value == null)
            {
                value = new T();
            }
            value.ConvertFromXML(node.OuterXml);
            return true;
        }

        /// <summary>
        /// Reads all entries with the tag into the array, one element each; the array takes their
        /// count (at most maxLength when that is above 0). Without entries the array stays, or
        /// gets defaultLength new elements when it is null.
        /// </summary>
        public bool GetEntryObject<T>(string tag, ref T[] values, int defaultLength = 0, uint maxLength = 0) where T : IXmlParamSupport, new()
        {
            XmlNodeList nodes = SelectedNode?.SelectNodes(tag);
            int count = nodes?.Count ?? 0;
            if (count == 0)
            {
                if (values == null)
                {
                    CUtil.Reset(ref values, defaultLength);
                }
                return false;
            }
            if (maxLength > 0 && count > maxLength)
            {
                count = (int)maxLength;
            }
            CUtil.Resize(ref values, count);
            for (int i = 0; i < count; i++)
            {
                values[i].ConvertFromXML(nodes[i].OuterXml);
            }
            return true;
        }

        /// <summary>
        /// Reads an integer attribute of the selected node; oneBased turns a 1-based number into a
        /// 0-based index.
        /// </summary>
        public bool GetAttributeValue(string attribute, ref int value, bool oneBased)
        {
            string text = SelectedNode?.Attributes?[attribute]?.Value;
            if (text == null)
            {
                return false;
            }
            value = int.Parse(text, NumberStyles.Integer, IFP.Point);
            if (oneBased)
            {
                value--;
            }
            return true;
        }

        /// <summary>
        /// Reads an attribute of the selected node through the given conversion.
        /// </summary>
        public bool GetAttributeValue<T>(string attribute, ref T value, System20.Func<string, T> convert)
        {
            string text = SelectedNode?.Attributes?[attribute]?.Value;
            if (text == null)
            {
                return false;
            }
            value = convert(text);
            return true;
        }

        /// <summary>
        /// The nodes at the path, seen from the selected node.
        /// </summary>
        public XmlNodeList GetNodeList(string xpath)
        {
            return SelectedNode?.SelectNodes(xpath);
        }

        /// <summary>
        /// Releases the document.
        /// </summary>
        public void Dispose()
        {
            _document = null;
            SelectedNode = null;
        }

        #endregion
    }
}

/*
 * Escapes and unescapes XML text through one shared detached element, setting InnerText and
 * reading InnerXml or the reverse; a lock guards that shared element, and null or empty input
 * comes back unchanged.
 */
using System.Xml;

namespace Seldavik.Api.QuantumX.Utils
{
    internal static class XmlStringEscaper
    {
        private static object _syncLock;
        private static XmlDocument _doc;
        private static XmlElement _temp;

        static XmlStringEscaper()
        {
            _syncLock = new object();
            _doc = new XmlDocument();
            _temp = _doc.CreateElement("temp");
        }

        internal static string Escape(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            lock (_syncLock)
            {
                _temp.InnerText = text;
                return _temp.InnerXml;
            }
        }

        internal static string Unescape(string xmlString)
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                return xmlString;
            }

            lock (_syncLock)
            {
                // The setter parses its input as markup, so malformed text throws XmlException and
                // any element tags are dropped from the result.
                _temp.InnerXml = xmlString;
                return _temp.InnerText;
            }
        }
    }
}

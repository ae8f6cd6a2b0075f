/*
 * Builds a ControlParams fragment whose children are named Par1, Par2 and so on, in array order.
 * For example, {"a","b"} gives <ControlParams><Par1>a</Par1><Par2>b</Par2></ControlParams>. Each
 * value is trimmed and escaped, and a blank value becomes an empty element.
 */
using System.Text;

namespace Seldavik.Api.QuantumX.Core.Xml.Converter
{
    internal static class ControlXmlConverter
    {
        internal static string ToXmlParameters(string[] parameters)
        {
            var builder = new StringBuilder();

            builder.Append(TagConverter.ToStartTag("ControlParams"));

            // A null or empty array still produces one child, the empty element <Par1/>.
            if (parameters == null || parameters.Length == 0)
            {
                builder.Append(TagConverter.ToEmptyElement(string.Format("{0}{1}", "Par", 1)));
            }
            else
            {
                for (int index = 0; index < parameters.Length; ++index)
                {
                    string tagName = string.Format("{0}{1}", "Par", index + 1);

                    builder.Append(TagConverter.ToElement(tagName, parameters[index]));
                }
            }

            builder.Append(TagConverter.ToEndTag("ControlParams"));

            return builder.ToString();
        }
    }
}

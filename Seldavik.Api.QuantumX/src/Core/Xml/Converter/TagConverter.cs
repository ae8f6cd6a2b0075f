/*
 * Builds XML markup as plain strings: start, end and empty tags, and whole elements. Values are
 * trimmed, and a null or blank value becomes an empty element. Only raw strings passed to the
 * public string overload are escaped. Floating-point and decimal values are written in invariant
 * exponential notation with six decimals, and the suffix "e+000" is removed.
 */
using System;
using System.Globalization;
using global::Seldavik.Api.QuantumX.Utils;

namespace Seldavik.Api.QuantumX.Core.Xml.Converter
{
    using global::Seldavik.Api.Utils;

    internal static class TagConverter
    {
        internal static string ToStartTag(this string elementTagName)
        {
            return string.Format("<{0}>", elementTagName);
        }

        internal static string ToStartTag(this string elementTagName, string attributeName, string attributeValue)
        {
            // The attribute value is inserted exactly as given, without escaping.
            return string.Format("<{0} {1}=\"{2}\">", elementTagName, attributeName, attributeValue);
        }

        internal static string ToEndTag(this string elementTagName)
        {
            return string.Format("</{0}>", elementTagName);
        }

        /// <summary>
        /// Marks the value as an unconverted string so that it gets escaped.
        /// </summary>
        internal static string ToElement(string elementTagName, string value)
        {
            return ToElement(elementTagName, value, true);
        }

        internal static string ToElement<T>(this string elementTagName, T value)
            where T : struct
        {
            var type = typeof(T);

            const string PRECISION = "e6";
            const string ZERO = "e+000";

            if (type == typeof(string))
            {
                return ToElement(elementTagName, value.ToString());
            }

            // Booleans are written as 1 or 0.
            if (type == typeof(bool))
            {
                // convert boolean to integer (0 or 1)
                string valueAsString = Convert.ToBoolean(value) ? "1" : "0";

                return ToElement(elementTagName, valueAsString, false);
            }

            if (type == typeof(decimal))
            {
                const string formatString = "e6";

                // For example, 1.5m gives "1.500000e+000" and then "1.500000". 12.5m gives
                // "1.250000e+001", which is kept as written because only a zero exponent is
                // stripped.
                string valueAsString = Convert.ToDecimal(value)
                                            .ToString(formatString, CultureInfo.InvariantCulture)
                                            .Replace(ZERO, string.Empty);

                return ToElement(elementTagName, valueAsString, false);
            }

            if (type == typeof(double))
            {
                // This matches the decimal case. For example, 0.5 gives "5.000000e-001", and that
                // exponent stays.
                string valueAsString = Convert.ToDouble(value)
                                              .ToString(PRECISION, CultureInfo.InvariantCulture)
                                              .Replace(ZERO, string.Empty);

                return ToElement(elementTagName, valueAsString, false);
            }

            if (type == typeof(float))
            {
                string valueAsString = Convert.ToSingle(value)
                                              .ToString(PRECISION, CultureInfo.InvariantCulture)
                                              .Replace(ZERO, string.Empty);

                return ToElement(elementTagName, valueAsString, false);
            }

            // Any other struct, such as an int or an enum, uses parameterless ToString and is
            // written unescaped.
            return ToElement(elementTagName, value.ToString(), false);
        }

        internal static string ToEmptyElement(this string elementTagName)
        {
            return string.Format("<{0}/>", elementTagName);
        }

        private static string ToElement(string elementTagName, string value, bool isUnconvertedString)
        {
            // For example, "  " or null becomes <Tag/>, and " x " becomes <Tag>x</Tag>.
            if (!string.IsNullOrWhiteSpace(value))
            {
                value = value.Trim();

                if (isUnconvertedString)
                {
                    // Escaping runs after trimming. Values that were already converted from
                    // numbers or booleans skip it.
                    value = XmlStringEscaper.Escape(value);
                }

                return string.Format("<{0}>{1}</{0}>", elementTagName, value);
            }

            return ToEmptyElement(elementTagName);
        }
    }
}

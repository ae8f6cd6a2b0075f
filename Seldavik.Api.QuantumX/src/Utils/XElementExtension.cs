/*
 * Reads typed values from LINQ to XML attributes and elements with invariant-culture conversion.
 * Attribute reads fall back to the type's default when the attribute is absent, while element
 * reads go through Value<T>, which adds 0/1 handling for bool and exponent-friendly parsing for
 * floating-point text. GetElementByChoice combines both, letting an attribute on a selection
 * element name the child to return.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Seldavik.Api.QuantumX.Utils
{
    internal static class XElementExtension
    {
        #region internal members

        internal static string GetAttributeValue(this XElement xElement, XName attributeName)
        {
            return GetAttributeValue<string>(xElement, attributeName);
        }

        internal static T GetAttributeValue<T>(this XElement xElement, XName attributeName)
        {
            var type = typeof(T);

            var attribute = xElement.Attribute(attributeName);

            if (attribute == null)
            {
                // A missing attribute yields default(T), which is null for string, 0 for numbers
                // and false for bool.
                return default(T);
            }

            return (T)Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture);
        }

        internal static T Value<T>(this XElement xElement)
        {
            var type = typeof(T);

            var value = xElement.Value;

            if (type == typeof(bool))
            {                         // need some special treatment for bool
                // Text "0" gives false and "1" gives true, while other digits such as "2" fall to
                // the next branch.
                if (value == "0" || value == "1")
                {
                    return (T)Convert.ChangeType(value != "0", type, CultureInfo.InvariantCulture);
                }
                else
                {
                    return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);  // may throw FormatException if not "True" or "False"
                }
            }

            // NumberStyles.Float accepts exponent notation such as 1.5E3, which the plain decimal
            // conversion would reject; the parsed number is then boxed back to T.
            if (type == typeof(decimal))
                return (T)Convert.ChangeType(decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);

            if (type == typeof(double))
                return (T)Convert.ChangeType(double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);

            if (type == typeof(float))
                return (T)Convert.ChangeType(float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);

            // Any other type, string included, uses plain Convert.ChangeType, so string text comes
            // back unchanged.
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        internal static string GetName(this XElement xElement)
        {
            return xElement.Name.LocalName;
        }

        internal static string GetElementValue(this XElement xElement, XName subElementName)
        {
            return GetElementValue<string>(xElement, subElementName);
        }

        internal static T GetElementValue<T>(this XElement xElement, XName subElementName)
        {
            // A missing child element reaches Value<T> as null and throws NullReferenceException
            // instead of returning default.
            return Value<T>(xElement.Element(subElementName));
        }

        internal static bool HasElement(this XElement xElement, XName subElementName)
        {
            return xElement.Element(subElementName) != null;
        }

        /// <summary>
        /// Gets a sub element from a selection tag.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        /// <param name="selectionElementName">The name of the selection sub element.</param>
        /// <param name="choiceAttributeName">Name of the attribute which contains the name of the sub element that should be returned.</param>
        internal static XElement GetElementByChoice(this XElement xElement, XName selectionElementName, XName choiceAttributeName)
        {
            var selectionElement = xElement.Element(selectionElementName);

            // If this attribute reads "Voltage", the child named Voltage of the selection element
            // is returned, and the string converts implicitly to XName.
            var choiceElementName = GetAttributeValue(selectionElement, choiceAttributeName);

            return selectionElement.Element(choiceElementName);
        }

        #endregion internal members
    }
}

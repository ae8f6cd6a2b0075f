using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace SELDAVIK.TEDS
{
    /// <summary>
    /// Helpers for XML serialization and number formats.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Format providers.
        /// </summary>
        public static class IFP
        {
            /// <summary>
            /// Culture-independent number format with '.' as decimal point.
            /// </summary>
            public static readonly IFormatProvider Point = CultureInfo.InvariantCulture;
        }

        // A serializer built with overrides is a new generated assembly each time, so one is kept
        // per type and names.
        private static readonly ConcurrentDictionary<string, XmlSerializer> Serializers = new ConcurrentDictionary<string, XmlSerializer>();

        /// <summary>
        /// Serializes an object to XML text.
        /// </summary>
        /// <typeparam name="T">The type of the object</typeparam>
        /// <param name="value">The object to serialize</param>
        /// <param name="rootName">Name of the root element, where the type names none itself</param>
        /// <param name="collectionName">Name of the element of a collection property, where the type names none itself</param>
        /// <param name="itemName">Name of the elements of a collection's items, where the type names none itself</param>
        /// <returns>The XML text</returns>
        public static string Serialize<T>(T value, string rootName, string collectionName, string itemName)
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();

            if (!typeof(T).IsDefined(typeof(XmlRootAttribute), false))
            {
                overrides.Add(typeof(T), new XmlAttributes { XmlRoot = new XmlRootAttribute(rootName) });
            }

            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                bool isCollection = typeof(IList).IsAssignableFrom(property.PropertyType);
                bool isNamed = property.IsDefined(typeof(XmlElementAttribute), false) || property.IsDefined(typeof(XmlArrayAttribute), false);

                if (isCollection && !isNamed)
                {
                    XmlAttributes attributes = new XmlAttributes { XmlArray = new XmlArrayAttribute(collectionName) };
                    attributes.XmlArrayItems.Add(new XmlArrayItemAttribute(itemName));
                    overrides.Add(typeof(T), property.Name, attributes);
                }
            }

            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                string key = string.Join("|", typeof(T).AssemblyQualifiedName, rootName, collectionName, itemName);
                Serializers.GetOrAdd(key, k => new XmlSerializer(typeof(T), overrides)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Deserializes an object from XML text.
        /// </summary>
        /// <typeparam name="T">The type of the object</typeparam>
        /// <param name="xml">The XML text</param>
        /// <returns>The object</returns>
        public static T Deserialize<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}

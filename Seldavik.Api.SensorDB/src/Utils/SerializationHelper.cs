using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Serialization;

namespace Seldavik.Api.SensorDB.Utils
{
    /// <summary>
    /// Helper class for XML serialization.
    /// </summary>
    internal static class SerializationHelper
    {
        private static readonly ConcurrentDictionary<string, XmlSerializer> Serializers =
            new ConcurrentDictionary<string, XmlSerializer>();

        private static XmlSerializer GetSerializer(Type type, Type[] extraTypes)
        {
            var key = type.AssemblyQualifiedName;
            if (extraTypes != null)
            {
                foreach (var extraType in extraTypes)
                {
                    key += "|" + (extraType == null ? string.Empty : extraType.AssemblyQualifiedName);
                }
            }
            return Serializers.GetOrAdd(key, k => new XmlSerializer(type, extraTypes));
        }
        /// <summary>
        /// Serializes an instance of type T to an XML string.
        /// </summary>
        /// <typeparam name="T">Type of instance.</typeparam>
        /// <param name="instance">The instance to serialize.</param>
        /// <param name="extraTypes">Additional types to serialize.</param>
        /// <returns>The XML content.</returns>
        internal static string XmlSerializeToString<T>(T instance, Type[] extraTypes)
        {
            string result;
            // extraTypes lets XmlSerializer write derived types that sit behind members declared
            // as a base class. Without them Serialize throws InvalidOperationException for such an
            // instance.
            var serializer = GetSerializer(typeof(T), extraTypes);
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, instance);
                result = writer.ToString();
                writer.Close();
            }
            return result;
        }

        /// <summary>
        /// Serializes an instance of type T to an XML file.
        /// </summary>
        /// <typeparam name="T">Type of instance.</typeparam>
        /// <param name="filename">The name of the file to create.</param>
        /// <param name="instance">The instance to serialize.</param>
        /// <param name="extraTypes">Additional types to serialize.</param>
        internal static void XmlSerializeToFile<T>(string filename, T instance, Type[] extraTypes)
        {
            var serializer = GetSerializer(typeof(T), extraTypes);
            // FileMode.Create truncates an existing file to zero length, or creates it if it does
            // not exist.
            using (var stream = new FileStream(filename, FileMode.Create))
            {
                serializer.Serialize(stream, instance);
                stream.Close();
            }
        }

        /// <summary>
        /// Deserializes an instance of type T from an XML string.
        /// </summary>
        /// <typeparam name="T">Type of instance.</typeparam>
        /// <param name="xmlContent">The XML content.</param>
        /// <param name="extraTypes">Additional types to deserialize.</param>
        /// <returns>The deserialized instance.</returns>
        internal static T XmlDeserializeFromString<T>(string xmlContent, Type[] extraTypes)
        {
            T result = default(T);
            var serializer = GetSerializer(typeof(T), extraTypes);
            // The serializer is built from the same typeof(T) and extraTypes as when writing.
            // Reading XML written with other extra types can fail.
            using (var reader = new StringReader(xmlContent))
            {
                // A root element that does not match T, or malformed XML, throws
                // InvalidOperationException with the parse error as the inner exception.
                result = (T)serializer.Deserialize(reader);
                reader.Close();
            }
            return result;
        }

        /// <summary>
        /// Deserializes an instance of type T from an XML file.
        /// </summary>
        /// <typeparam name="T">Type of instance.</typeparam>
        /// <param name="filename">The name of the file to read.</param>
        /// <param name="extraTypes">Additional types to deserialize.</param>
        /// <returns>The deserialized instance.</returns>
        internal static T XmlDeserializeFromFile<T>(string filename, Type[] extraTypes)
        {
            T result = default(T);
            var serializer = GetSerializer(typeof(T), extraTypes);
            // FileMode.Open requires an existing file and throws FileNotFoundException otherwise.
            using (var stream = new FileStream(filename, FileMode.Open))
            {
                result = (T)serializer.Deserialize(stream);
                stream.Close();
            }
            return result;
        }
    }
}

using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Seldavik.Api.SensorDB.Utils
{
    /// <summary>
    /// Helper class for deep cloning
    /// </summary>
    internal static class CloningHelper
    {
        /// <summary>
        /// Deep clone the instance of type T. Original instance must not be <code>null</code>.
        /// </summary>
        /// <typeparam name="T">Type of instance.</typeparam>
        /// <param name="obj">Original instance.</param>
        /// <returns>Deep copy of instance <paramref name="obj"/>.</returns>
        internal static T DeepClone<T>(T obj)
        {
            // The whole object graph goes through BinaryFormatter, so every type reachable from
            // obj must be marked [Serializable]. Otherwise Serialize throws SerializationException
            // before any copy exists.
            using (var memStream = new MemoryStream())
            {
                // create formatter
                var binFormatter = new BinaryFormatter();
                // serialize instance to memory strean
                binFormatter.Serialize(memStream, obj);
                // rewind memory stream to start
                memStream.Position = 0;
                // deserialize memory stream -> we now have a deep copy
                return (T)binFormatter.Deserialize(memStream);
            }
        }
    }
}

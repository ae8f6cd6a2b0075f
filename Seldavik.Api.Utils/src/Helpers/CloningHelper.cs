using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;

namespace Seldavik.Api.Utils.Helpers
{
  /// <summary>
  /// Binary cloning copies the whole graph, including private fields. The JSON methods cover only
  /// the members Json.NET serializes, by default the public ones.
  /// </summary>
  public static class CloningHelper
  {
    /// <summary>
    /// Clones an object
    /// </summary>
    /// <typeparam name="T">The type of the object that is cloned</typeparam>
    /// <param name="obj">The object that is cloned</param>
    /// <returns>The cloned object</returns>
    /// <remarks>
    /// Note: all members of the the object that is about to be cloned must have the Serializable attribute
    /// </remarks>
    public static T DeepClone<T>(T obj)
    {
      using (MemoryStream ms = new MemoryStream())
      {
        BinaryFormatter formatter = new BinaryFormatter();
        // Throws SerializationException if any object in the graph has a type not marked
        // Serializable.
        formatter.Serialize(ms, obj);
        // Rewind, or Deserialize would start reading at the end of the written data.
        ms.Position = 0;

        return (T)formatter.Deserialize(ms);
      }
    }

    /// <summary>
    /// Clones all public members of an object.  
    /// </summary>
    /// <typeparam name="T">The type of the object that is cloned</typeparam>
    /// <param name="obj">The object that is cloned</param>
    /// <returns>The cloned object</returns>
    public static T DeepClonePublicMembers<T>(T obj)
    {
      // TypeNameHandling.Objects records each object's runtime type, so a subclass held in a
      // base-typed member comes back as that subclass.
      string serialized = JsonConvert.SerializeObject(obj, Formatting.None, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
      return JsonConvert.DeserializeObject<T>(serialized, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
    }

    /// <summary>
    /// Determines whether or not two objects have hold the same public members. This method
    /// should be used for simple objects with no aggregations.
    /// </summary>
    /// <param name="object1">First object</param>
    /// <param name="object2">The other object</param>
    /// <returns>true if both objects hold the same public members, false if not</returns>
    public static bool IsSameObjectState(object object1, object object2)
    {
      var object1String = JsonConvert.SerializeObject(object1, Formatting.None, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
      var object2String = JsonConvert.SerializeObject(object2, Formatting.None, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
      // A plain text comparison. Type names are included, so objects of different classes compare
      // unequal even with identical values.
      return object1String == object2String;
    }
  }
}

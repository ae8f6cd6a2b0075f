using System;

namespace Seldavik.Api.Utils.Attributes
{
  /// <summary>
  /// This attribute is used to mark an enumeration as carrying an additional transformation value of a specific type.
  /// This attribute is used in conjunction with AdditionalValueAttribute from the transformation value. The
  /// EnumExtension is capable of handling the appropriate type conversions then.
  /// </summary>
  [AttributeUsage(AttributeTargets.Enum, Inherited = false, AllowMultiple = false)]
  public sealed class AdditionalValueTypeAttribute : System.Attribute
  {
    /// <summary>
    /// Must be an enum type or a type Convert.ChangeType can produce from a string. Lookup
    /// arguments must match this type exactly.
    /// </summary>
    public AdditionalValueTypeAttribute(Type valueType)
    {
      this.ValueType = valueType;
    }
    public Type ValueType { get; private set; }
  }
}

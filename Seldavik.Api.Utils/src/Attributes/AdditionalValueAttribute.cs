using System;

namespace Seldavik.Api.Utils.Attributes
{
  /// <summary>
  /// This attribute is used to mark an enumeration member as carrying an additional transformation value (in string format).
  /// This attribute is used in conjunction with AdditionalValueType from the type of the transformation value. The
  /// EnumExtension class is capable of handling the appropriate type conversions then.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
  public sealed class AdditionalValueAttribute : System.Attribute
  {
    /// <summary>
    /// The value is stored as text and converted on read with invariant culture, so "1.5" is
    /// written with a dot.
    /// </summary>
    public AdditionalValueAttribute(string value)
    {
      this.Value = value;
    }
    public string Value { get; private set; }
  }
}

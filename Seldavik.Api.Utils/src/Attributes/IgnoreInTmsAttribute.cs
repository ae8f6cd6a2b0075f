using System;

namespace Seldavik.Api.Utils.Attributes
{
  /// <summary>
  /// This attribute is used to mark a struct, property or field as ignored when writing / reading
  /// it into / from the TMS binary format.
  /// </summary>
  [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
  public sealed class IgnoreInTmsAttribute : System.Attribute
  {
    /// <summary>
    /// Carries no data, so its presence alone marks the target. It is not inherited, and only one
    /// is allowed per target.
    /// </summary>
    public IgnoreInTmsAttribute()
    {
    }
  }
}

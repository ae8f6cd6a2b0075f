using System;
using System.Globalization;

using Seldavik.Api.Utils.Exceptions;
using Seldavik.Api.Utils.Helpers;

namespace Seldavik.Api.Utils
{
  /// <summary>
  /// Extension methods on Enum that read a member's underlying value and its attribute-defined
  /// additional value.
  /// </summary>
  public static class EnumExtension
  {
    /// <summary>
    /// Returns the underlying value of an enumeration member (which casted as the type of the underlying value).
    /// </summary>
    /// <param name="enumMember">The enumeration member</param>
    /// <returns>The underlying value of the enumeration member</returns>
    public static object GetValue(this Enum enumMember)
    {
      if (enumMember == null)
      {
        throw new ArgumentNullException("enumMember");
      }

      try
      {
        // An enum's GetTypeCode reports its underlying type, so the result is boxed as, say, an
        // int rather than as the enum.
        return Convert.ChangeType(enumMember, enumMember.GetTypeCode());
      }
      catch (Exception e)
      {
        throw new ConversionFailedException(string.Format("Failed to get the value for enumeration member {0}", enumMember.ToString()), e);
      }
    }

    /// <summary>
    /// Returns the additional value of an enumeration member that has an additional value 
    /// (which casted as the type of the additional value).
    /// </summary>
    /// <param name="enumMember">An enumeration member</param>
    /// <returns>The additional value of the enumeration member</returns>
    public static object GetAdditionalValue(this Enum enumMember)
    {
      if (enumMember == null)
      {
        throw new ArgumentNullException("enumMember");
      }
      try
      {
        // The member is looked up by name. An undeclared value has no field of that name, and that
        // failure is wrapped below.
        string valueString = AttributeHelper.GetAdditionalValueString(enumMember.GetType(), enumMember.ToString());

        Type valueType = AttributeHelper.GetAdditionalValueType(enumMember.GetType());

        if (valueType.BaseType == typeof(Enum))
        {
          return Enum.Parse(valueType, valueString);
        }

        // Invariant culture keeps parsing of the stored text independent of the thread culture.
        return Convert.ChangeType(valueString, valueType, CultureInfo.InvariantCulture);
      }
      catch (Exception e)
      {
        throw new ConversionFailedException(string.Format("Failed to get the additional value for enumeration member {0}", enumMember.ToString()), e);
      }
    }
  }
}

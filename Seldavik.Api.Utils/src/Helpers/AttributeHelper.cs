using System;

using Seldavik.Api.Utils.Attributes;
using Seldavik.Api.Utils.Exceptions;

namespace Seldavik.Api.Utils.Helpers
{
  /// <summary>
  /// Helper class for retrieving attributes.
  /// </summary>
  internal static class AttributeHelper
  {
    /// <summary>
    /// Get the value of an AdditionalValueAttribute that an enumeration member is marked with.
    /// </summary>
    /// <param name="enumerationType">The enumeration type</param>
    /// <param name="enumMemberName">Name of the enumeration member</param>
    /// <returns>The value of the AdditionalValueAttribute</returns>
    internal static string GetAdditionalValueString(Type enumerationType, string enumMemberName)
    {
      // GetField returns null for a name that is not a declared field, such as a combined flags
      // value, before any attribute is checked.
      var attributeArray = (AdditionalValueAttribute[])enumerationType.GetField(enumMemberName).GetCustomAttributes(typeof(AdditionalValueAttribute), false);
      if ((attributeArray != null) && (attributeArray.Length > 0))
      {
        // AllowMultiple is false, so the first element is the only one.
        return attributeArray[0].Value;
      }

      // there is only one way to get here - User error. Therefor specified exeption is thrown.
      throw new AttributeNotFoundException(string.Format("Missing attribute AdditionalValueAttribute in enum {0} on enum member {1}", enumerationType, enumMemberName));
    }

    /// <summary>
    /// Get the value of an AdditionalValueTypeAttribute that an enumeration is marked with.
    /// </summary>
    /// <param name="enumerationType">The enumeration type</param>
    /// <returns>Value of the AdditionalValueTypeAttribute</returns>
    internal static Type GetAdditionalValueType(Type enumerationType)
    {
      // The type attribute sits on the enum declaration itself, not on its members.
      var attributeArray = (AdditionalValueTypeAttribute[])enumerationType.GetCustomAttributes(typeof(AdditionalValueTypeAttribute), false);
      if ((attributeArray != null) && (attributeArray.Length > 0))
      {
        return attributeArray[0].ValueType;
      }

      // there is only one way to get here - User error. Therefor specified exeption is thrown.
      throw new AttributeNotFoundException(string.Format("Missing attribute AdditionalValueTypeAttribute on enum {0}", enumerationType));
    }
  }
}

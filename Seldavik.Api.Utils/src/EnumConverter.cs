using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Seldavik.Api.Utils.Exceptions;
using Seldavik.Api.Utils.Helpers;

namespace Seldavik.Api.Utils
{
  /// <summary>
  /// Converter class for converting enumeration values and additional values to and from enumerations 
  /// (as long as they are marked with attributes AdditionalValueAttribute and AdditionalValueTypeAttribute).
  /// </summary>
  /// <typeparam name="T">The enumeration type</typeparam>
  public static class EnumConverter<T> where T : struct, IConvertible
  {
    /// <summary>
    /// Try to convert an object to an enumeration member by using its Value property.
    /// </summary>
    /// <param name="value">Value of an enumeration member</param>
    /// <returns>The enumeration member with the specific value</returns>
    public static T ToEnumFromValue(object value)
    {
      // IsValueDefined throws for null or for a value whose type is not exactly the underlying
      // type. Only an undefined but correctly typed value reaches the exception below.
      if (IsValueDefined(value))
      {
        return (T) Enum.ToObject(typeof (T), value);
      }

      throw new ConversionFailedException(string.Format("Failed to convert the value {0} to a member of enumeration {1}", value, typeof (T)));
    }

    /// <summary>
    /// Try to convert an object to an enumeration member by using its Value property. If the conversion fails
    /// the default enumeration value is returned.
    /// </summary>
    /// <param name="value">Value of an enumeration member</param>
    /// <param name="defaultEnumMember">Return value if conversion fails</param>
    /// <returns>The enumeration member with the specific value</returns>
    public static T ToEnumFromValue(object value, T defaultEnumMember)
    {
      // The fallback covers only undefined values. Null or a wrongly typed value still throws from
      // IsValueDefined.
      if (IsValueDefined(value))
      {
        return (T)Enum.ToObject(typeof(T), value);
      }

      return defaultEnumMember;
    }

    /// <summary>
    /// Try to convert an object to an enumeration member by using its additional value. 
    /// Enumeration must be marked with AdditionalValueTypeAttribute and each member that provides an additional value
    /// must be marked with AdditionalValueAttribute.
    /// </summary>
    /// <param name="additionalValue">Value of type that is defined in AdditionalValueTypeAttribute</param>
    /// <returns>The enumeration member with the specific additional value</returns>
    public static T ToEnumFromAdditionalValue(object additionalValue)
    {
      // The struct and IConvertible constraints also admit types such as int, so the enum check
      // happens at run time.
      if (!typeof(T).IsEnum)
      {
        throw new ArgumentException("T must be an enumeration type");
      }

      if (additionalValue == null)
      {
        throw new ArgumentNullException("additionalValue");
      }

      bool found = false;
      T returnValue = default(T);

      try
      {
        var values = (T[])Enum.GetValues(typeof(T));

        Type type = additionalValue.GetType();

        // Every member must carry AdditionalValueAttribute. One missing attribute fails the whole
        // lookup, even when another member matches.
        foreach (T value in values)
        {
          string valueString = AttributeHelper.GetAdditionalValueString(typeof(T), value.ToString());

          Type valueType = AttributeHelper.GetAdditionalValueType(value.GetType());

          // The argument's runtime type must equal the declared additional value type. An int
          // passed for a long-typed value finds no member.
          if (valueType == type)
          {
            object convertedValue;
            
            // Convert.ChangeType cannot produce enum values from strings, so enum-typed additional
            // values go through Enum.Parse.
            if (valueType.BaseType == typeof(Enum))
            {
              // it's possible that the additional value actually contains the enumeration value and not the additional value
              // -> try to convert the value parameter as a proper value of an enumeration
              convertedValue = Enum.Parse(valueType, valueString);
            }
            else
            {
              convertedValue = Convert.ChangeType(valueString, valueType, CultureInfo.InvariantCulture);
            }

            if (convertedValue.Equals(additionalValue))
            {
              // The scan continues after a match so that a second member with the same additional
              // value is detected.
              if (!found)
              {
                found = true;
                returnValue = value;
              }
              else
              {
                // only one enumeration value may have the same additional value
                throw new DuplicateAttributeException(string.Format("Failed to convert the additional value to an enumeration member. Multiple members of enum {0} have the same AdditionalAttribute with value {1}", typeof(T), additionalValue));
              }
            }
          }
        }

      }
      catch (Exception e)
      {
        // This also catches the DuplicateAttributeException and attribute errors raised above, so
        // callers see them only as the inner exception.
        throw new ConversionFailedException(string.Format("Failed to convert the additional value {0} to a member of enumeration {1}", additionalValue, typeof(T)), e);
      }

      if (!found)
      {
        throw new ConversionFailedException(string.Format("Conversion failed. No member of enum {0} has an AdditionalAttribute with value {1}", typeof(T), additionalValue));
      }

      return returnValue;
    }

    /// <summary>
    /// Returns the additional value of an enumeration member retrieved by using its value.
    /// </summary>
    /// <param name="value">Value of an enumeration member</param>
    /// <returns>The additional value of an enumeration member</returns>
    public static object ToAdditionalValueFromValue(object value)
    {
      if (!typeof(T).IsEnum)
      {
        throw new ArgumentException("T must be an enumeration type");
      }
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }
      // ToEnumFromValue throws for undefined values, so GetAdditionalValue only runs for a
      // declared member.
      return (ToEnumFromValue(value) as Enum).GetAdditionalValue();
    }

    /// <summary>
    /// Returns the value of an enumeration member retrieved by using its additional value.
    /// </summary>
    /// <param name="additionalValue">The additional value of an enumeration member</param>
    /// <returns>The value of an enumeration member</returns>
    public static object ToValueFromAdditionalValue(object additionalValue)
    {
      if (!typeof(T).IsEnum)
      {
        throw new ArgumentException("T must be an enumeration type");
      }
      if (additionalValue == null)
      {
        throw new ArgumentNullException("additionalValue");
      }
      return (ToEnumFromAdditionalValue(additionalValue) as Enum).GetValue();
    }

    /// <summary>
    /// Returns a list of all additional values of an extended enumeration.
    /// </summary>
    /// <returns>List of all additional values</returns>
    public static IList GetAdditionalValues()
    {
      // Enum.GetValues throws ArgumentException for a non-enum T.
      IList<Enum> list = ((T[]) Enum.GetValues(typeof (T))).Cast<Enum>().ToList();
      // Called directly, so a missing type attribute reaches the caller as an unwrapped
      // AttributeNotFoundException.
      Type additionalValueType = AttributeHelper.GetAdditionalValueType(typeof(T));
      // The list is typed with the additional value type, so Contains below never finds a value of
      // another type.
      IList returnValues = (IList) Activator.CreateInstance(typeof (List<>).MakeGenericType(additionalValueType));

      foreach (Enum member in list)
      {
        returnValues.Add(member.GetAdditionalValue());
      }

      return returnValues;
    }

    /// <summary>
    /// Returns wether an enumeration member with a specific additional value exists 
    /// or not.
    /// </summary>
    /// <param name="value">Additional value of an enumeration member</param>
    /// <returns>true or false</returns>
    public static bool HasAdditionalValue(object value)
    {
      IList values = GetAdditionalValues();

      return (values.Count>0) ? values.Contains(value) : false;  
    }

    private static bool IsValueDefined(object value)
    {
      if (!typeof(T).IsEnum)
      {
        throw new ArgumentException("T must be an enumeration type");
      }
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }

      // An exact type match is required. An int 1 for a byte-backed enum is rejected, not
      // converted.
      Type enumType = Enum.GetUnderlyingType(typeof(T));

      if (value.GetType() != enumType)
      {
        throw new ArgumentException(string.Format("The type {0} of the value {1} doesn't match the underlying type {2} of enumeration {3}",
          value.GetType(), value, enumType.Name, typeof(T)));
      }

      // For flag enums, a combination of members that is not itself declared counts as undefined.
      return Enum.IsDefined(typeof(T), value);
    }
  }
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Enum converter that shows each member by the text of the key "enumName.memberName" in the
    /// part's string resource (the member name when there is no such key) and hides members
    /// marked [Browsable(false)].
    /// </summary>
    /// <typeparam name="TEnum">The enum type.</typeparam>
    [ComVisible(false)]
    public class LocalizedEnumConverter<TEnum> : EnumConverter where TEnum : struct
    {
        #region Construction

        /// <summary>
        /// Creates the converter for TEnum.
        /// </summary>
        public LocalizedEnumConverter()
            : base(typeof(TEnum))
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts a member to its localized text; other values (flag combinations) as the base does.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is TEnum && Enum.IsDefined(typeof(TEnum), value))
            {
                return GetText(value.ToString());
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Converts a localized text back to its member; other text as the base does.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                foreach (string name in Enum.GetNames(typeof(TEnum)))
                {
                    if (GetText(name) == text)
                    {
                        return Enum.Parse(typeof(TEnum), name);
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The members offered for choice: all but those marked [Browsable(false)].
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            object[] values = typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.GetCustomAttribute<BrowsableAttribute>()?.Browsable ?? true)
                .Select(f => f.GetValue(null))
                .ToArray();
            return new StandardValuesCollection(values);
        }

        #endregion

        #region Private Methods

        private static string GetText(string memberName)
        {
            return LocalizedStrings.Get(typeof(TEnum).Name + "." + memberName) ?? memberName;
        }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Boolean converter that shows true as "Yes" and false as "No" (texts of the keys
    /// "YesNo.Yes" and "YesNo.No").
    /// </summary>
    [ComVisible(false)]
    public class SELDAVIKYesNoConverter : BooleanConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts a bool to "Yes" or "No".
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
            {
                return (bool)value ? YesText : NoText;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Converts "Yes" or "No" back to a bool; other text as the base does.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == YesText)
            {
                return true;
            }
            if (text == NoText)
            {
                return false;
            }
            return base.ConvertFrom(context, culture, value);
        }

        #endregion

        #region Private Properties

        private static string YesText
        {
            get { return LocalizedStrings.Get("YesNo.Yes") ?? "Yes"; }
        }

        private static string NoText
        {
            get { return LocalizedStrings.Get("YesNo.No") ?? "No"; }
        }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Category looked up by key in the part's string resource; an unknown key is shown as is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    [ComVisible(false)]
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// Creates the attribute for a resource key such as "FixValue".
        /// </summary>
        public LocalizedCategoryAttribute(string key)
            : base(key)
        {
        }

        /// <summary>
        /// Called once by CategoryAttribute.Category; returns the text of the key.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return LocalizedStrings.Get(value) ?? value;
        }
    }
}

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Display name looked up by key in the part's string resource; an unknown key is shown as is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    [ComVisible(false)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// Creates the attribute for a resource key such as "FixValue.PosInvalid.DisplayName".
        /// </summary>
        public LocalizedDisplayNameAttribute(string key)
            : base(key)
        {
        }

        /// <summary>
        /// The text of the key.
        /// </summary>
        public override string DisplayName
        {
            get { return LocalizedStrings.Get(DisplayNameValue) ?? DisplayNameValue; }
        }
    }
}

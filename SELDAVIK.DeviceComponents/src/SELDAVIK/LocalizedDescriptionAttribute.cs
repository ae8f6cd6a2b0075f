using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Description looked up by key in the part's string resource; an unknown key is shown as is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    [ComVisible(false)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Creates the attribute for a resource key such as "FixValue.PosInvalid.Description".
        /// </summary>
        public LocalizedDescriptionAttribute(string key)
            : base(key)
        {
        }

        /// <summary>
        /// The text of the key.
        /// </summary>
        public override string Description
        {
            get { return LocalizedStrings.Get(DescriptionValue) ?? DescriptionValue; }
        }
    }
}

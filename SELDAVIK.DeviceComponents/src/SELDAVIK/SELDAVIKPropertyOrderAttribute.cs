using System;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Sets the place of a property in the property grid; read by
    /// <see cref="SELDAVIKExpandableObjectConverter{T}"/>, which lists lower numbers first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [ComVisible(false)]
    public class SELDAVIKPropertyOrderAttribute : Attribute
    {
        #region Construction

        /// <summary>
        /// Creates the attribute with the given place.
        /// </summary>
        /// <param name="order">Place of the property, lower numbers first.</param>
        public SELDAVIKPropertyOrderAttribute(int order)
        {
            Order = order;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Place of the property, lower numbers first.
        /// </summary>
        public int Order { get; }

        #endregion
    }
}

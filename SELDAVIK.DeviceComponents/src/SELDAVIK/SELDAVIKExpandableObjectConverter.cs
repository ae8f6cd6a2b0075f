using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Expandable object converter that lists the properties ordered by their
    /// <see cref="SELDAVIKPropertyOrderAttribute"/>; properties without one come last, in their
    /// declared order.
    /// </summary>
    /// <typeparam name="T">The type the converter is put on.</typeparam>
    [ComVisible(false)]
    public class SELDAVIKExpandableObjectConverter<T> : ExpandableObjectConverter
    {
        #region Public Methods

        /// <summary>
        /// Returns the properties of the value ordered by SELDAVIKPropertyOrder.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);
            if (properties == null)
            {
                return null;
            }

            // OrderBy is stable, so equal numbers keep their declared order.
            PropertyDescriptor[] ordered = properties.Cast<PropertyDescriptor>()
                .OrderBy(p => (p.Attributes[typeof(SELDAVIKPropertyOrderAttribute)] as SELDAVIKPropertyOrderAttribute)?.Order ?? int.MaxValue)
                .ToArray();
            return new PropertyDescriptorCollection(ordered, true);
        }

        #endregion
    }
}

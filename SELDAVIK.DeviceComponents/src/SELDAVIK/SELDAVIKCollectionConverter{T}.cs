using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Converter of an array of T in the property grid: each element is a row "[index]" that can
    /// be expanded. With showName the row also carries the element's name (its first string
    /// property whose name ends in "Name"); with showValue the collection's own text lists those
    /// names.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    [ComVisible(false)]
    public class SELDAVIKCollectionConverter<T> : ArrayConverter
    {
        #region Private Fields

        private readonly bool _showName;
        private readonly bool _showValue;

        #endregion

        #region Construction

        /// <summary>
        /// Rows "[index]" only.
        /// </summary>
        public SELDAVIKCollectionConverter()
            : this(false, false)
        {
        }

        /// <summary>
        /// Creates the converter.
        /// </summary>
        /// <param name="showName">Show each element's name in its row.</param>
        /// <param name="showValue">Show the element names as the collection's text.</param>
        public SELDAVIKCollectionConverter(bool showName, bool showValue)
        {
            _showName = showName;
            _showValue = showValue;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The collection's text: the element names with showValue, else as the base shows it.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            IList list = value as IList;
            if (_showValue && list != null && destinationType == typeof(string))
            {
                return string.Join("; ", list.Cast<object>().Select(GetName));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// One property per element.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            IList list = value as IList;
            if (list == null)
            {
                return base.GetProperties(context, value, attributes);
            }

            PropertyDescriptor[] properties = new PropertyDescriptor[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                string displayName = "[" + i + "]";
                string name = _showName ? GetName(list[i]) : null;
                if (!string.IsNullOrEmpty(name))
                {
                    displayName += " " + name;
                }
                properties[i] = new ElementDescriptor(value.GetType(), i, displayName);
            }
            return new PropertyDescriptorCollection(properties);
        }

        #endregion

        #region Private Methods

        private static string GetName(object element)
        {
            if (element == null)
            {
                return null;
            }
            PropertyDescriptor nameProperty = TypeDescriptor.GetProperties(element).Cast<PropertyDescriptor>()
                .FirstOrDefault(p => p.PropertyType == typeof(string) && p.Name.EndsWith("Name", StringComparison.Ordinal));
            return nameProperty?.GetValue(element) as string;
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// The element at one index of the array.
        /// </summary>
        private class ElementDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private readonly int _index;
            private readonly string _displayName;

            public ElementDescriptor(Type arrayType, int index, string displayName)
                : base(arrayType, "[" + index + "]", typeof(T))
            {
                _index = index;
                _displayName = displayName;
            }

            public override string DisplayName
            {
                get { return _displayName; }
            }

            public override object GetValue(object component)
            {
                IList list = component as IList;
                return (list != null && _index < list.Count) ? list[_index] : null;
            }

            public override void SetValue(object component, object value)
            {
                IList list = component as IList;
                if (list != null && _index < list.Count)
                {
                    list[_index] = value;
                    OnValueChanged(component, EventArgs.Empty);
                }
            }
        }

        #endregion
    }
}

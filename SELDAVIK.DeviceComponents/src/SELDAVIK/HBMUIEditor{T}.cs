using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Property-grid editor that hands the editing to a value implementing T; values that don't
    /// get no editor.
    /// </summary>
    /// <typeparam name="T">The editing interface, <see cref="IHBMUIEditor"/> or one derived from it.</typeparam>
    [ComVisible(false)]
    public class HBMUIEditor<T> : UITypeEditor where T : IHBMUIEditor
    {
        #region Public Methods

        /// <summary>
        /// The style of the value, or None when the value does not edit itself.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            object value = context?.PropertyDescriptor?.GetValue(context.Instance);
            return (value is T) ? ((T)value).GetEditStyle(context) : UITypeEditorEditStyle.None;
        }

        /// <summary>
        /// Lets the value edit itself; other values come back unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return (value is T) ? ((T)value).EditValue(context, provider) : value;
        }

        #endregion
    }
}

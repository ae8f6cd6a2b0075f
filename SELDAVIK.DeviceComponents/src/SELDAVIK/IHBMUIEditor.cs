using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// An object that edits itself in the property grid through <see cref="HBMUIEditor{T}"/>.
    /// </summary>
    [ComVisible(false)]
    public interface IHBMUIEditor
    {
        /// <summary>
        /// The edit style the object offers.
        /// </summary>
        UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context);

        /// <summary>
        /// Edits the object and returns the value to set.
        /// </summary>
        object EditValue(ITypeDescriptorContext context, IServiceProvider provider);
    }
}

/*
 * Lets a property grid edit a Polynom.Segment in a drop-down: EditValue shows a frmSegmentEditor
 * on the passed segment and then returns a new Segment copied from it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SELDAVIK.DeviceComponents
{
    class MyfrmSegmentEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svr = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // The read-only flag is read from a static setting and handed to the control before it
            // is shown.
            Boolean ReadOnlyChk = SELDAVIKExpandableObjectConverterAttributes.IsReadOnly;

            // Without an editor service no drop-down appears, but a copy of the value is still
            // returned.
            if (svr != null)
            {
                frmSegmentEditor ctrl = new frmSegmentEditor((Polynom.Segment)value);
                ctrl.IsReadOnly = ReadOnlyChk;
                ctrl._wfes = svr;
                svr.DropDownControl(ctrl);
            }

            // The copy is built after DropDownControl returns, so it takes the value's a,
            // NumberOfUsedCoefficients and Start as they stand once the drop-down closes.
            Polynom.Segment TmpValue = new Polynom.Segment();
            Polynom.Segment CurrentValue = (Polynom.Segment)value;
            TmpValue.a = CurrentValue.a;                                                //use temporary values 
            TmpValue.NumberOfUsedCoefficients = CurrentValue.NumberOfUsedCoefficients;
            TmpValue.Start = CurrentValue.Start;
            return TmpValue;
        }
    }
}

/*
 * Checks that the UI type editor found for Segment opens as a drop-down and writes the edited
 * values back. DropDownService stands in for the grid's editor service. The editor passes its
 * control to DropDownControl, and the service shows the control in a form. It then runs the test's
 * action on it, which fills text boxes and clicks OK. After that it pumps messages until
 * CloseDropDown is called or five seconds pass. The read-only test switches a static flag and
 * turns it back off in finally.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using SELDAVIK.DeviceComponents.Polynom;
using Xunit;

namespace SELDAVIK.DeviceComponents.Tests
{
    /// <summary>
    /// A fact that needs a display; it runs only when DISPLAY is set (e.g. under xvfb-run).
    /// </summary>
    public sealed class DisplayFactAttribute : FactAttribute
    {
        /// <summary>
        /// Setting Skip in the constructor makes xUnit report the test as skipped, not failed,
        /// where no display exists.
        /// </summary>
        public DisplayFactAttribute()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                Skip = "needs a display: run under xvfb-run";
            }
        }
    }

    /// <summary>
    /// The polynomial segment editor opens as a drop-down and edits a segment.
    /// </summary>
    public class SegmentEditorTests
    {
        [DisplayFact]
        public void DropDown_EditsStartAndCoefficients()
        {
            // Four coefficients are stored but only three are in use, so the editor should offer
            // boxes for a0 to a2 only. The fourth value, 7.0, must come back unchanged.
            var segment = new Segment { a = new[] { 0.0, 1.0, 0.0, 7.0 }, NumberOfUsedCoefficients = 3, Start = -5.0 };
            var editor = (UITypeEditor)TypeDescriptor.GetEditor(segment, typeof(UITypeEditor));
            var service = new DropDownService(control =>
            {
                // Find with true also searches nested controls, so a null here shows that no box
                // is made for the unused fourth coefficient.
                Assert.Null(control.Controls.Find("txtA3", true).FirstOrDefault());
                SetText(control, "txtStart", "-4");
                SetText(control, "txtA1", "2.5");
                SetText(control, "txtA2", "0.125");
                // The OK click is the only place where CloseDropDown can be reached, and it is
                // what makes the editor take the typed values.
                Click(control, "btnOK");
            });

            // No context is given. The service object serves both as the provider and as the
            // editor service, since GetService returns it.
            var result = (Segment)editor.EditValue(null, service, segment);

            Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle());
            Assert.True(service.Closed);
            Assert.Equal(-4.0, result.Start);
            // Trace: a1 becomes 2.5 and a2 becomes 0.125. a0 stays 0.0 because its box was left as
            // shown, and a3 keeps 7.0 because it has no box.
            Assert.Equal(new[] { 0.0, 2.5, 0.125, 7.0 }, result.a);
            Assert.Equal(3, result.NumberOfUsedCoefficients);
        }

        [DisplayFact]
        public void DropDown_ReadOnly_LeavesTheSegment()
        {
            var segment = new Segment { a = new[] { 1.0, 2.0 }, NumberOfUsedCoefficients = 2, Start = 0.0 };
            var editor = (UITypeEditor)TypeDescriptor.GetEditor(segment, typeof(UITypeEditor));
            var service = new DropDownService(control =>
            {
                SetText(control, "txtA0", "9");
                Click(control, "btnOK");
            });

            // The flag is static and seen by every editor in the process, so the finally block
            // must clear it or later tests would run read-only.
            SELDAVIKExpandableObjectConverterAttributes.IsReadOnly = true;
            try
            {
                editor.EditValue(null, service, segment);
            }
            finally
            {
                SELDAVIKExpandableObjectConverterAttributes.IsReadOnly = false;
            }

            // The drop-down still closes through OK, yet the typed 9 never reaches a0, so the
            // array stays 1.0 and 2.0.
            Assert.True(service.Closed);
            Assert.Equal(new[] { 1.0, 2.0 }, segment.a);
        }

        private static void SetText(Control control, string name, string text)
        {
            // Indexing [0] throws when no control has that name, so a renamed box fails the test
            // at once instead of being skipped silently.
            control.Controls.Find(name, true)[0].Text = text;
        }

        private static void Click(Control control, string name)
        {
            ((Button)control.Controls.Find(name, true)[0]).PerformClick();
        }

        /// <summary>
        /// Editor service of a property grid: shows the drop-down control in a window, lets the
        /// test act on it and waits for CloseDropDown.
        /// </summary>
        private sealed class DropDownService : IWindowsFormsEditorService, IServiceProvider
        {
            private readonly Action<Control> _act;

            public DropDownService(Action<Control> act)
            {
                _act = act;
            }

            public bool Closed { get; private set; }

            public object GetService(Type serviceType)
            {
                // Only the editor service is offered. Any other service request gets null.
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public void DropDownControl(Control control)
            {
                using (var form = new Form())
                {
                    form.Controls.Add(control);
                    // Show, followed by DoEvents, creates and lays out the control's handles
                    // before the action touches them.
                    form.Show();
                    Application.DoEvents();
                    _act(control);
                    // The five-second limit ends the loop when CloseDropDown never comes. The
                    // Closed asserts then fail instead of the test hanging.
                    DateTime end = DateTime.Now.AddSeconds(5);
                    while (!Closed && DateTime.Now < end)
                    {
                        Application.DoEvents();
                    }
                    // Closing and then disposing the form at the end of using also disposes the
                    // editor's control that it holds.
                    form.Close();
                }
            }

            public void CloseDropDown()
            {
                Closed = true;
            }

            public DialogResult ShowDialog(Form dialog)
            {
                // These tests drive the drop-down only, so a call that opens a modal dialog
                // throws.
                throw new NotSupportedException();
            }
        }
    }
}

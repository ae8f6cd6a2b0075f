using System;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Drop-down control of <see cref="MyfrmSegmentEditor"/>: shows the start and the used
    /// coefficients of a polynomial segment in text boxes; OK writes them into the segment and
    /// closes the drop-down.
    /// </summary>
    public class frmSegmentEditor : UserControl
    {
        #region Fields

        /// <summary>
        /// The editor service whose drop-down shows this control; OK closes it.
        /// </summary>
        internal IWindowsFormsEditorService _wfes;

        private readonly Polynom.Segment _segment;
        private readonly TextBox _txtStart;
        private readonly TextBox[] _txtCoefficients;

        #endregion

        #region Construction

        /// <summary>
        /// Builds the control for the segment; the segment itself is changed on OK.
        /// </summary>
        public frmSegmentEditor(Polynom.Segment segment)
        {
            _segment = segment;
            int count = Math.Max(0, Math.Min(segment.NumberOfUsedCoefficients, segment.a?.Length ?? 0));

            TableLayoutPanel table = new TableLayoutPanel
            {
                ColumnCount = 2,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Dock = DockStyle.Fill,
            };

            _txtStart = AddRow(table, "Start", "txtStart", segment.Start);
            _txtCoefficients = new TextBox[count];
            for (int i = 0; i < count; i++)
            {
                _txtCoefficients[i] = AddRow(table, "a" + i, "txtA" + i, segment.a[i]);
            }

            Button btnOK = new Button { Name = "btnOK", Text = "OK" };
            btnOK.Click += OnOK;
            table.Controls.Add(btnOK, 1, table.RowCount);
            table.RowCount++;

            Controls.Add(table);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        #endregion

        #region Properties

        /// <summary>
        /// When true the values are shown but cannot be changed, and OK only closes.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _txtStart.ReadOnly; }
            set
            {
                _txtStart.ReadOnly = value;
                foreach (TextBox textBox in _txtCoefficients)
                {
                    textBox.ReadOnly = value;
                }
            }
        }

        #endregion

        #region Private Methods

        private static TextBox AddRow(TableLayoutPanel table, string label, string name, double value)
        {
            TextBox textBox = new TextBox { Name = name, Text = value.ToString("R", CultureInfo.CurrentCulture) };
            table.Controls.Add(new Label { Text = label, AutoSize = true }, 0, table.RowCount);
            table.Controls.Add(textBox, 1, table.RowCount);
            table.RowCount++;
            return textBox;
        }

        private static bool TryRead(TextBox textBox, out double value)
        {
            if (double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return true;
            }
            textBox.Focus();
            textBox.SelectAll();
            return false;
        }

        private void OnOK(object sender, EventArgs e)
        {
            if (!IsReadOnly)
            {
                // All texts are read first; one that is no number keeps the drop-down open and
                // changes nothing.
                double start;
                if (!TryRead(_txtStart, out start))
                {
                    return;
                }
                double[] coefficients = new double[_txtCoefficients.Length];
                for (int i = 0; i < coefficients.Length; i++)
                {
                    if (!TryRead(_txtCoefficients[i], out coefficients[i]))
                    {
                        return;
                    }
                }

                _segment.Start = start;
                Array.Copy(coefficients, _segment.a, coefficients.Length);
            }
            _wfes?.CloseDropDown();
        }

        #endregion
    }
}

/*
 * Lists the names of ch's series when the form loads, so the caller must set ch before showing it.
 * Apply adds the chosen offset to the first Y value of every point of the chosen series and
 * redraws the chart. The offset runs from -1000 to 1000 in steps of 0.1, with three decimals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace NetStorm
{
    /// <summary>
    /// Shifts one series of a plotter chart, ch, up or down by an offset.
    /// </summary>
    public class frmOffsetAdj : Form
    {
        public Chart ch;
        private ComboBox cboSeries = new ComboBox { Location = new Point(12, 12), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
        private NumericUpDown numOffset = new NumericUpDown { Location = new Point(12, 42), Width = 120, DecimalPlaces = 3, Increment = 0.1M, Minimum = -1000, Maximum = 1000 };

        public frmOffsetAdj()
        {
            Button btnApply = new Button { Text = "Apply", Location = new Point(137, 72) };
            btnApply.Click += btnApply_Click;
            Controls.AddRange(new Control[] { cboSeries, numOffset, btnApply });
            Text = "Offset";
            ClientSize = new Size(224, 106);
            Load += (sender, e) => { foreach (Series s in ch.Series) cboSeries.Items.Add(s.Name); };
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (cboSeries.SelectedItem == null)
            {
                return;
            }
            // Each Apply adds again: applying 0.5 twice moves the series by 1.0, and a negative
            // offset moves it back. Any further Y values of a point are left as they are.
            foreach (DataPoint p in ch.Series[(string)cboSeries.SelectedItem].Points)
            {
                p.YValues[0] += (double)numOffset.Value;
            }
            ch.Invalidate();
        }
    }
}

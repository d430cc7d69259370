/*
 * Lays out five labelled rows and loads the first row of objPlotter.GetUnits into them when the
 * form loads. On OK it passes the five values to objPlotter.SaveUnits, keyed by column name. Each
 * combo box is a drop-down list that starts on its first unit, so those defaults stand wherever
 * the table gives nothing. Cancel runs no code of this form, so it saves nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace NetStorm
{
    /// <summary>
    /// The project's one row of unit definitions: the units of the gage readings, and the flow
    /// unit of the displays. The lists are the units that CSUnitDefinition converts.
    /// </summary>
    public class frmDefineUnits : Form
    {
        private TextBox txtProjectName = new TextBox { Width = 150 };
        private ComboBox cboGageFlow = Units("cfs", "mgd", "gpm", "cms");
        private ComboBox cboGageDepth = Units("feet", "inch", "meter", "psi");
        private ComboBox cboGageVelocity = Units("fps", "mps");
        /// <summary>
        /// The display list offers three of the four gage flow units; cms is not among them.
        /// </summary>
        private ComboBox cboDispUnits_Flow = Units("cfs", "mgd", "gpm");
        private SWMMPlotter objPlotter = new SWMMPlotter();

        public frmDefineUnits()
        {
            string[] labels = { "Project name", "Gage flow", "Gage depth", "Gage velocity", "Display flow" };
            Control[] fields = { txtProjectName, cboGageFlow, cboGageDepth, cboGageVelocity, cboDispUnits_Flow };
            // Row i puts its label at y = 15 + 30i and its field 3 pixels higher; for Gage depth,
            // i = 2, that is 75 and 72.
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + 30 * i), AutoSize = true });
                fields[i].Location = new Point(110, 12 + 30 * i);
                Controls.Add(fields[i]);
            }
            Button btnOK = new Button { Text = "OK", Location = new Point(104, 165), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(185, 165), DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Define Units";
            ClientSize = new Size(272, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Load += frmDefineUnits_Load;
        }

        private static ComboBox Units(params string[] units)
        {
            ComboBox cbo = new ComboBox { Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
            cbo.Items.AddRange(units);
            // Starting on the first item means SelectedItem always holds one of these strings, so
            // the casts in btnOK_Click always get a unit.
            cbo.SelectedIndex = 0;
            return cbo;
        }

        private void frmDefineUnits_Load(object sender, EventArgs e)
        {
            DataTable dtUnitDef = objPlotter.GetUnits();
            // With no table or no row, the fields keep their defaults, and OK saves those
            // defaults.
            if (dtUnitDef == null || dtUnitDef.Rows.Count == 0)
            {
                return;
            }
            DataRow row = dtUnitDef.Rows[0];
            // ToString turns a DBNull cell into an empty string, so a missing project name leaves
            // the box empty.
            txtProjectName.Text = row["ProjectName"].ToString();
            // A stored unit that is not in the list leaves the combo box on its current choice.
            cboGageFlow.SelectedItem = row["GageFlow"].ToString();
            cboGageDepth.SelectedItem = row["GageDepth"].ToString();
            cboGageVelocity.SelectedItem = row["GageVelocity"].ToString();
            // Without this check, a table with no DispUnits_Flow column would make the row indexer
            // throw ArgumentException; such a table leaves the display flow at cfs.
            if (dtUnitDef.Columns.Contains("DispUnits_Flow"))
            {
                cboDispUnits_Flow.SelectedItem = row["DispUnits_Flow"].ToString();
            }
        }

        /// <summary>
        /// The OK button's DialogResult closes the form after this handler has run, so the units
        /// are saved before the caller sees OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // InsertUnitDefinition binds the values by position, so the keys keep the table's order.
            Dictionary<string, string> dictionaryUnits = new Dictionary<string, string>();
            dictionaryUnits.Add("ProjectName", txtProjectName.Text);
            dictionaryUnits.Add("GageFlow", (string)cboGageFlow.SelectedItem);
            dictionaryUnits.Add("GageDepth", (string)cboGageDepth.SelectedItem);
            dictionaryUnits.Add("GageVelocity", (string)cboGageVelocity.SelectedItem);
            dictionaryUnits.Add("DispUnits_Flow", (string)cboDispUnits_Flow.SelectedItem);
            objPlotter.SaveUnits(dictionaryUnits);
        }
    }
}

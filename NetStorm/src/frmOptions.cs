/*
 * When the form loads, it reads the scratch folder and the runoff coefficient format from the
 * registry's options section, and the SQL Server choice from Global. On OK it writes them back.
 * The scratch folder goes to the registry, to Global.PathScratchDir and to the ApplicationSettings
 * object, which is then flagged as changed. The format goes to the registry, and the three SQL
 * Server values go into Global. Browse fills the folder box from a folder dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NetStorm.AppSettings;

namespace NetStorm
{
    /// <summary>
    /// The program's settings: the scratch folder, the format of STORM's runoff coefficient and
    /// the SQL Server that the SWMM Reporter uses in place of Access. OK saves them; Cancel keeps
    /// the saved ones.
    /// </summary>
    public class frmOptions : Form
    {
        private TextBox txtScratchDir = new TextBox { Name = "txtScratchDir", Location = new Point(12, 30), Width = 300 };
        private RadioButton optFraction = new RadioButton { Name = "optFraction", Text = "fraction", Location = new Point(12, 80), AutoSize = true };
        private RadioButton optPercent = new RadioButton { Name = "optPercent", Text = "percent", Location = new Point(112, 80), AutoSize = true };
        private CheckBox chkSQLServer = new CheckBox { Name = "chkSQLServer", Text = "Use SQL Server", Location = new Point(12, 115), AutoSize = true };
        private TextBox txtServer = new TextBox { Name = "txtServer", Location = new Point(90, 143), Width = 222 };
        private TextBox txtDatabase = new TextBox { Name = "txtDatabase", Location = new Point(90, 171), Width = 222 };

        public frmOptions()
        {
            Button btnBrowse = new Button { Name = "btnBrowse", Text = "...", Location = new Point(318, 29), Width = 30 };
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(192, 210), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(273, 210), DialogResult = DialogResult.Cancel };
            btnBrowse.Click += btnBrowse_Click;
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Scratch folder", Location = new Point(12, 12), AutoSize = true }, txtScratchDir, btnBrowse,
                new Label { Text = "Runoff coefficient", Location = new Point(12, 62), AutoSize = true }, optFraction, optPercent,
                chkSQLServer,
                new Label { Text = "Server", Location = new Point(12, 146), AutoSize = true }, txtServer,
                new Label { Text = "Database", Location = new Point(12, 174), AutoSize = true }, txtDatabase,
                btnOK, btnCancel
            });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Options";
            ClientSize = new Size(360, 245);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Load += frmOptions_Load;
        }

        private void frmOptions_Load(object sender, EventArgs e)
        {
            // With nothing saved, the folder box starts empty.
            txtScratchDir.Text = RegistryHelper.GetSetting(Global.SectionOptions, Global.ScratchDirectory, "");
            // The format is stored as the text "0.01" for percent and "1" for fraction. With
            // nothing saved, the default "1" selects fraction, and so does any other text.
            optPercent.Checked = RegistryHelper.GetSetting(Global.SectionOptions, Global.DCIAformat, "1") == "0.01";
            // Setting both keeps exactly one of the two checked after Load.
            optFraction.Checked = !optPercent.Checked;
            chkSQLServer.Checked = Global.UsingSQLServer;
            txtServer.Text = Global.SQLServerDataSource;
            txtDatabase.Text = Global.SQLServerDataBase;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // The dialog opens on the current text, and cancelling it leaves the box
                // unchanged.
                dlg.SelectedPath = txtScratchDir.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtScratchDir.Text = dlg.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Runs on the OK click, before the button's DialogResult closes the form. The values are
        /// saved as typed, with no check on the folder or the server names.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            RegistryHelper.SaveSetting(Global.SectionOptions, Global.ScratchDirectory, txtScratchDir.Text);
            Global.PathScratchDir = txtScratchDir.Text;
            ApplicationSettings.getSingleObject().ScratchDirectory = txtScratchDir.Text;
            // The flag is set on every OK, even when the folder did not change.
            ApplicationSettings.getSingleObject().AppSettingsChanged = true;
            RegistryHelper.SaveSetting(Global.SectionOptions, Global.DCIAformat, optPercent.Checked ? "0.01" : "1");
            // These three go into Global only; this form writes none of them to the registry.
            Global.UsingSQLServer = chkSQLServer.Checked;
            Global.SQLServerDataSource = txtServer.Text;
            Global.SQLServerDataBase = txtDatabase.Text;
        }
    }
}

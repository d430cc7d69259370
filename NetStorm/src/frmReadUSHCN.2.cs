/*
 * Runs a native routine on a chosen input text file, then shows the monthly and annual result
 * files it writes. The file path and state code are restored from the registry on load and saved
 * again before each run. fraDataType.Tag holds the data-type code set by the radio buttons.
 * toolStripLbl starts as null and must be assigned by whoever opens the form before Run or Close
 * is used. btnRun_Click checks the input, ProcessResults does the work, and DisplayData handles
 * file checks, browsing, drag-drop and display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NetStorm.FacadeObjects;
using NetSTORMEngine;

namespace NetStorm
{
    public partial class frmReadUSHCN : Form
    {
        public ToolTip tt;
        public ToolStripLabel toolStripLbl = null;

        private void frmUSHCN_Load(Object eventSender, EventArgs eventArgs)
        {
            HelpSettings.InitParams(this, helpProvider1, "10032");
            HelpSettings.SetHelpParams();
            txtDatFile.Text = RegistryHelper.GetSetting("USHCN", "txtDatFile", null);
            txtState.Text = RegistryHelper.GetSetting("USHCN", "txtState", null);
        }

        /// <summary>
        /// Upper-casing here means the state code passed to the native routine and used in output
        /// file names is in capitals.
        /// </summary>
        private void txtState_Validating(Object eventSender, CancelEventArgs eventArgs)
        {
                txtState.Text = txtState.Text.ToUpper();
        }


        public frmReadUSHCN()
        {
            InitializeComponent();
        }

        private void btnRun_Click(Object sender, EventArgs e)
        {
            try
            {
                if (optDaily.Checked)
                {
                    ProcessResults();
                }
                else
                {
                    // Daily mode hides the state box, so only the monthly modes need a state code.
                    if (txtState.Text.Length > 0)
                    {
                        ProcessResults();
                    }
                    else
                    {
                        toolStripLbl.BackColor = Color.Orange;
                        toolStripLbl.Text = "Enter a state code";
                        txtState.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ProcessResults()
        {
            bool exists = false;

            try
            {
                // If the file is not found, the method does nothing more: it saves no settings and
                // runs nothing.
                exists = DisplayData.FileExists(txtDatFile.Text.Trim());
                if (exists)
                {
                    // For "D:\data\hcn.txt" this gives "D:\data\", and the trailing backslash is
                    // added below. A bare name like "hcn.txt" gives an empty directory, so output
                    // goes to C:\Temp\ instead.
                    string dir = Path.GetDirectoryName(txtDatFile.Text.Trim());
                    if(!String.IsNullOrEmpty(dir))
                    {
                        dir += "\\";
                    } else {
                        dir = "C:\\Temp\\";
                    }

                    RegistryHelper.SaveSetting("USHCN", "txtDatFile", txtDatFile.Text);
                    RegistryHelper.SaveSetting("USHCN", "txtState", txtState.Text);
                    // The stored data type is the tag chosen by the radio buttons, taken before
                    // the Tag is reassigned below.
                    RegistryHelper.SaveSetting("USHCN", "dattyp", (string) fraDataType.Tag);

                    toolStripLbl.BackColor = Color.Orange;

                    // Lets the window repaint so the orange status colour shows before the long
                    // native call starts.
                    System.Windows.Forms.Application.DoEvents();
                    toolStripLbl.Text = "processing...";

                    this.Cursor = Cursors.WaitCursor;
                    fraDataType.Tag = optMonthly.Tag;

                    // The library is loaded just for this call and freed right after it.
                    NativeLibrary.LoadFortranLib();

                    // Each string is followed by its own length, so the native routine gets the
                    // string lengths as separate arguments in the same order.
                    Win32API.HCNMONTHLY(
                        txtDatFile.Text,
                        txtState.Text,
                        fraDataType.Tag.ToString(),
                        dir,
                        txtDatFile.Text.Length,
                        txtState.Text.Length,
                        fraDataType.Tag.ToString().Length,
                        dir.Length);

                    NativeLibrary.FreeFortranLib();

                    System.Windows.Forms.Application.DoEvents();

                    this.Cursor = Cursors.Default;

                    // With dir "D:\data\" and state "CA" the files are D:\data\CAmonthly.txt and
                    // D:\data\CAannual.txt.
                    toolStripLbl.Text = "Results in " + dir + txtState.Text + "monthly.txt and " + dir + txtState.Text + "annual.txt";

                    DisplayData.HeaderText = txtState.Text + " - Monthly";
                    DisplayData.ThisForm = this;
                    DisplayData.OutputFilePath = dir + txtState.Text + "monthly.txt";

                    // The border is fixed while the two result views are shown, then set back to
                    // sizable.
                    this.FormBorderStyle = FormBorderStyle.FixedDialog;
                    DisplayData.ShowData();

                    DisplayData.HeaderText = txtState.Text + " - Annual";
                    DisplayData.ThisForm = this;
                    DisplayData.OutputFilePath = dir + txtState.Text + "annual.txt";
                    DisplayData.ShowData();

                    this.FormBorderStyle = FormBorderStyle.Sizable;
                }
            }
            catch (AccessViolationException ex)
            {
                string message = String.Format("Fortran call failed {0} ", ex.Message);
                MessageBox.Show(message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (DllNotFoundException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (EntryPointNotFoundException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnClose_Click(Object sender, EventArgs e)
        {
            Close();
            toolStripLbl.Text = String.Empty;
        }

        private void optDaily_CheckedChanged(Object sender, EventArgs e)
        {
            // Daily mode needs no state, so the state box and its label are hidden.
            fraDataType.Tag = optDaily.Tag;
            txtState.Visible = false;
            lblState.Visible = false;
            toolStripLbl.Text = String.Empty;
        }

        private void btnInputFile_Click(Object sender, EventArgs e)
        {
            try
            {
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Select File";
                DisplayData.Filter = "Text (.txt)|*.txt|All files|*.*";
                // Starts the dialog at the current path and names txtDatFile as the box for the
                // result.
                DisplayData.FileName = txtDatFile.Text.Trim();
                DisplayData.TxtBox = txtDatFile;
                DisplayData.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void optMonthly_CheckedChanged(Object sender, EventArgs e)
        {
            fraDataType.Tag = optMonthly.Tag;
            txtState.Visible = true;
            lblState.Visible = true;
        }

        private void optMonthlyFileNet_CheckedChanged(Object sender, EventArgs e)
        {
            fraDataType.Tag = optMonthlyFileNet.Tag;
            txtState.Visible = true;
            lblState.Visible = true;
        }

        private void txtDatFile_DragDrop(Object sender, DragEventArgs e)
        {
            // DisplayData needs the target box set before the drop is handled.
            DisplayData.TxtBox = txtDatFile;
            DisplayData.DragDrop(sender, e);
        }

        private void txtDatFile_DragEnter(Object sender, DragEventArgs e)
        {
            DisplayData.DragEnter(sender, e);
        }

        private void txtDatFile_MouseHover(Object sender, EventArgs e)
        {
            // Shows the full path, which may be longer than the box can display.
            tt.SetToolTip(txtDatFile, txtDatFile.Text);
        }

        private void frmReadUSHCN_FormClosed(Object sender, FormClosedEventArgs e)
        {
           toolStripLbl.Text = "Status";
        }
    }
}

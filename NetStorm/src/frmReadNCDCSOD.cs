/*
 * Collects an hourly observation input file, an output path, a station number and a file type,
 * then runs one of two native conversion routines and passes the output path to the shared
 * DisplayData helper for display. Load fills the fields from the registry group "NCDCSOD", and Run
 * writes them back only after its path checks pass and before the native call. File dialogs,
 * drag-and-drop and result display all go through static DisplayData members. Each handler
 * therefore sets the properties that helper reads right before calling it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using NetStorm.FacadeObjects;
using NetSTORMEngine;

namespace NetStorm
{
    /// <summary>
    /// Dialog that converts a station's hourly surface observation file, TD-14 or TD-3280 with one
    /// chosen data element, into an output file through a native routine, then displays the result.
    /// The last used paths, station and file type are kept in the registry under "NCDCSOD".
    /// </summary>
    public class frmReadNCDCSOD : Form
    {
        /// <summary>
        /// Status label owned by the caller. It must be assigned before Run or closing, since both
        /// write to it.
        /// </summary>
        public ToolStripLabel toolStripLbl = null;

        /// <summary>
        /// Copied from Global.NCDCSODParams on each run and indexed by the TD-3280 list's
        /// SelectedIndex. It needs at least 25 entries, one per list item. Otherwise the lookup
        /// raises an exception that none of Run's catch clauses handle.
        /// </summary>
        private string[] NCDCSODParams;

        public System.Windows.Forms.ToolTip tt;
        public System.Windows.Forms.ListBox lstDataType;
        public System.Windows.Forms.GroupBox fraDataType;
        public System.Windows.Forms.TextBox txtStationID;
        public System.Windows.Forms.GroupBox FraStationID;
        public System.Windows.Forms.RadioButton optTD14;
        public System.Windows.Forms.RadioButton optTD3280;
        public System.Windows.Forms.GroupBox FraFileType;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnNCDCDataFile;
        public System.Windows.Forms.TextBox txtFile;
        public System.Windows.Forms.GroupBox FraNCDCDataFile;
        public System.Windows.Forms.Button btnOutputFile;
        public System.Windows.Forms.TextBox txtOFile;
        public System.Windows.Forms.GroupBox FraOutputFile;
        /// <summary>
        /// Owns the tooltip created in InitializeComponent, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button btnRun;
        /// <summary>
        /// Handed to HelpSettings on load so the form's Help button shows this dialog's topic.
        /// </summary>
        private System.Windows.Forms.HelpProvider helpProvider1;

        public frmReadNCDCSOD()
        {
            // The designer checks optTD14 before attaching its CheckedChanged handler, so that
            // initial check runs no handler code.
            InitializeComponent();
        }

        /// <summary>
        /// Restores the last saved settings when the form opens.
        /// </summary>
        private void frmReadNCDCSOD_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // SetHelpParams takes no arguments and works from what InitParams just stored, so the
            // two calls must stay in this order.
            NetStorm.FacadeObjects.HelpSettings.InitParams(this, helpProvider1, Global.HelpIDReadSurfaceAirwaysData);
            NetStorm.FacadeObjects.HelpSettings.SetHelpParams();

            // Path settings fall back to null when absent. The station falls back to the box's
            // current text, which the designer sets to "0".
            txtFile.Text = RegistryHelper.GetSetting("NCDCSOD", "ifile", null);
            txtOFile.Text = RegistryHelper.GetSetting("NCDCSOD", "ofile", null);
            txtStationID.Text = RegistryHelper.GetSetting("NCDCSOD", "station_id", txtStationID.Text);

            // Only the exact text "True" selects TD-14. A missing setting selects TD-3280, whose
            // CheckedChanged handler shows the data type list and selects its first item.
            if (RegistryHelper.GetSetting("NCDCSOD", "file_type_td14", null) == "True")
            {
                optTD14.Checked = true;
            }
            else
            {
                optTD3280.Checked = true;
            }
        }

        /// <summary>
        /// The file dialog helper is static and shared, so every property is set again on each
        /// click.
        /// </summary>
        private void btnNCDCDataFile_Click(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                NetStorm.FacadeObjects.DisplayData.MultiSelect = false;
                NetStorm.FacadeObjects.DisplayData.TitleDialog = "Select File";
                NetStorm.FacadeObjects.DisplayData.Filter = "Data|*.dat|All files|*.*";
                // The trimmed current path is given to the dialog as its starting file name.
                NetStorm.FacadeObjects.DisplayData.FileName = txtFile.Text.Trim();
                // Tells the shared helper which text box receives the chosen path.
                NetStorm.FacadeObjects.DisplayData.TxtBox = txtFile;
                NetStorm.FacadeObjects.DisplayData.ShowDialog();
            }
            catch (Exception ex)
            {
                // The error is shown here instead of propagating out of the click handler.
                MessageBox.Show(ex.Message);
            }
        }

        private void btnOutputFile_Click(Object eventSender, EventArgs eventArgs)
        {
            try
            {
                NetStorm.FacadeObjects.DisplayData.MultiSelect = false;
                NetStorm.FacadeObjects.DisplayData.TitleDialog = "Save output as";
                NetStorm.FacadeObjects.DisplayData.Filter = "Data|*.dat|All files|*.*";
                NetStorm.FacadeObjects.DisplayData.FileName = txtOFile.Text.Trim();
                NetStorm.FacadeObjects.DisplayData.TxtBox = txtOFile;
                // The save variant of the dialog is used because the output file may not exist
                // yet.
                NetStorm.FacadeObjects.DisplayData.ShowDialogSave();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Does nothing unless the input file exists and the output check passes. Settings are
        /// saved only after the paths are checked and found to differ.
        /// </summary>
        private void btnRun_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Both flags start false. If the input file is missing, the output check never runs
            // and the run is skipped without any message from this method.
            bool ifile_exists = false;
            bool ofile_exists = false;

            // Built fresh on each click. The compare helper receives the input path first and the
            // output path second.
            ArrayList InputOutputPath = new ArrayList();

            try
            {
                ifile_exists = NetStorm.FacadeObjects.DisplayData.FileExists(txtFile.Text.Trim());

                // The output check runs only once the input file is known to exist.
                if (ifile_exists)
                {
                    ofile_exists = NetStorm.FacadeObjects.DisplayData.FileExist(txtOFile.Text.Trim());
                }

                // Example: input found and output check true leads to the compare step. Input
                // missing leaves both flags false and ends the method.
                if (ifile_exists & ofile_exists)
                {

                    InputOutputPath.Clear();
                    InputOutputPath.Add(txtFile.Text.Trim());
                    InputOutputPath.Add(txtOFile.Text.Trim());

                    // A false result means the input and output names differ, which is the only
                    // case that runs the conversion.
                    bool res = NetStorm.FacadeObjects.DisplayData.Compare_OP_IP_FileNames(InputOutputPath, 1, 1);

                    if (res == false)
                    {
                        // Written as the text "True" or "False" because Load selects TD-14 only on
                        // an exact match with "True".
                        string file_type_td14 = string.Empty;

                        if (optTD14.Checked)
                        {
                            file_type_td14 = "True";
                        }
                        else
                        {
                            file_type_td14 = "False";
                        }

                        // Read on each run, so the values current at that moment are used.
                        NCDCSODParams = Global.NCDCSODParams;

                        RegistryHelper.SaveSetting("NCDCSOD", "ifile", txtFile.Text.Trim());
                        RegistryHelper.SaveSetting("NCDCSOD", "ofile", txtOFile.Text.Trim());
                        RegistryHelper.SaveSetting("NCDCSOD", "station_id", txtStationID.Text.Trim());
                        RegistryHelper.SaveSetting("NCDCSOD", "file_type_td14", file_type_td14);

                        // MaxLength 5 on the station box caps the value at 99999, which fits in an
                        // int. Empty or non-numeric text makes ToInt32 throw a FormatException.
                        int station_id = System.Convert.ToInt32(txtStationID.Text.Trim());

                        // The status and cursor are set before the native call because the call
                        // blocks the UI thread until it returns.
                        toolStripLbl.BackColor = System.Drawing.Color.Orange;
                        toolStripLbl.Text = "processing...";
                        this.Cursor = Cursors.WaitCursor;

                        if (optTD14.Checked)
                        {
                            // The native library is loaded just before each call and freed right
                            // after, so it is not held between runs.
                            NativeLibrary.LoadFortranLib();
                            // The station is passed by reference, and the two path lengths follow
                            // the other arguments as plain integers.
                            Win32API.UCARTD14(txtFile.Text.Trim(), txtOFile.Text.Trim(), ref station_id, txtFile.Text.Length, txtOFile.Text.Length);
                            NativeLibrary.FreeFortranLib();
                        }
                        else
                        {
                            NativeLibrary.LoadFortranLib();
                            // SelectedIndex picks the parameter code at the same position as the
                            // list entry. The order of the list items must match the order of
                            // NCDCSODParams.
                            Win32API.UCARTD3280(txtFile.Text.Trim(), txtOFile.Text.Trim(), NCDCSODParams[lstDataType.SelectedIndex], ref station_id, txtFile.Text.Length, txtOFile.Text.Length, 4);
                            NativeLibrary.FreeFortranLib();
                        }

                        // Reached only when the native call returns without throwing.
                        this.Cursor = Cursors.Default;

                        toolStripLbl.Text = "Results in " + txtOFile.Text;
                        // ShowData takes no arguments and reads HeaderText, ThisForm and
                        // OutputFilePath, so all three are set first.
                        NetStorm.FacadeObjects.DisplayData.HeaderText = "NCDCSOD data";
                        NetStorm.FacadeObjects.DisplayData.ThisForm = this;
                        NetStorm.FacadeObjects.DisplayData.OutputFilePath = txtOFile.Text.Trim();
                        NetStorm.FacadeObjects.DisplayData.ShowData();
                    }
                    else
                    {
                        // Reached when the compare helper returns true. Nothing is saved and no
                        // native call is made.
                        MessageBox.Show("Input/Output file names cannot be same.", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (AccessViolationException ae)
            {
                // Access violations from the native routine are reported with a prefix naming the
                // Fortran call. The form stays open.
                string buf = string.Format("Fortran call failed {0} ", ae.Message);
                MessageBox.Show(buf, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (DllNotFoundException de)
            {
                // Raised when the native library or its dependency cannot be found at call time.
                MessageBox.Show(de.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (EntryPointNotFoundException ee)
            {
                // Raised when the loaded library lacks the routine for the chosen file type.
                MessageBox.Show(ee.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (FormatException fe)
            {
                // Comes from ToInt32 on an empty or non-numeric station. By then the registry
                // already holds that text. Exception types other than these four are not caught
                // here.
                MessageBox.Show(fe.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnClose_Click(Object eventSender, EventArgs eventArgs)
        {
            // Closing raises FormClosed, which resets the shared status label.
            this.Close();
        }

        private void optTD14_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {
            // TD-14 uses no data element, so the list is hidden.
            if (optTD14.Checked)
            {
                // Unchecking TD-14 does nothing here. The TD-3280 handler takes care of showing
                // the list.
                fraDataType.Visible = false;
            }
        }

        private void optTD3280_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {
            if (optTD3280.Checked)
            {
                // Shown again because the TD-14 handler hides it.
                fraDataType.Visible = true;
                // Selecting item 0 keeps SelectedIndex valid whenever TD-3280 is chosen.
                lstDataType.SelectedIndex = 0;
            }
        }

        private void txtFile_DragEnter(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
        {
            // Both path boxes share this helper for DragEnter, so it must not depend on which box
            // raised the event.
            NetStorm.FacadeObjects.DisplayData.DragEnter(eventSender, eventArgs);
        }

        private void txtFile_DragDrop(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
        {
            // The drop target must be set before DragDrop, because the helper writes into
            // whichever box TxtBox names.
            NetStorm.FacadeObjects.DisplayData.TxtBox = txtFile;
            // Without this assignment, a drop could land in the box chosen by the last browse or
            // drop on either field.
            NetStorm.FacadeObjects.DisplayData.DragDrop(eventSender, eventArgs);
        }

        private void txtOFile_DragDrop(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
        {
            NetStorm.FacadeObjects.DisplayData.TxtBox = txtOFile;
            // Same reason as for the input box: the helper writes to the box last assigned to
            // TxtBox.
            NetStorm.FacadeObjects.DisplayData.DragDrop(eventSender, eventArgs);
        }

        private void txtOFile_DragEnter(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
        {
            // Delegates to the same shared DragEnter logic as the input box.
            NetStorm.FacadeObjects.DisplayData.DragEnter(eventSender, eventArgs);
        }

        /// <summary>
        /// Restores the shared status label that Run changed.
        /// </summary>
        private void frmReadNCDCSOD_FormClosed(Object eventSender, FormClosedEventArgs eventArgs)
        {
            // Runs on every close, including when Run was never clicked.
            toolStripLbl.Text = "Status";
        }

        #region Tooltips

        private void txtFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The tooltip is refreshed on each hover, so a path longer than the box can be read in
            // full.
            tt.SetToolTip(txtFile, txtFile.Text);
        }

        private void txtOFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Refreshed on hover for the same reason as the input path.
            tt.SetToolTip(txtOFile, txtOFile.Text);
        }

        /// <summary>
        /// The tooltip follows the text so the full station value is visible on hover.
        /// </summary>
        private void txtStationID_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            tt.SetToolTip(txtStationID, txtStationID.Text);
        }

        #endregion

        /// <summary>
        /// Disposing components also disposes the tooltip registered in it during
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Designer layout. It fills the 25-item data type list, whose order must match
        /// NCDCSODParams. It caps the station box at five characters and starts it at "0". It
        /// enables dropping on both path boxes and attaches every handler in this class. It also
        /// makes Run the form's AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.fraDataType = new System.Windows.Forms.GroupBox();
            this.lstDataType = new System.Windows.Forms.ListBox();
            this.FraStationID = new System.Windows.Forms.GroupBox();
            this.txtStationID = new System.Windows.Forms.TextBox();
            this.FraFileType = new System.Windows.Forms.GroupBox();
            this.optTD14 = new System.Windows.Forms.RadioButton();
            this.optTD3280 = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.FraNCDCDataFile = new System.Windows.Forms.GroupBox();
            this.btnNCDCDataFile = new System.Windows.Forms.Button();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.FraOutputFile = new System.Windows.Forms.GroupBox();
            this.btnOutputFile = new System.Windows.Forms.Button();
            this.txtOFile = new System.Windows.Forms.TextBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.fraDataType.SuspendLayout();
            this.FraStationID.SuspendLayout();
            this.FraFileType.SuspendLayout();
            this.FraNCDCDataFile.SuspendLayout();
            this.FraOutputFile.SuspendLayout();
            this.SuspendLayout();
            //
            // fraDataType
            //
            this.fraDataType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fraDataType.BackColor = System.Drawing.SystemColors.Control;
            this.fraDataType.Controls.Add(this.lstDataType);
            this.fraDataType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fraDataType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fraDataType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraDataType.Location = new System.Drawing.Point(10, 208);
            this.fraDataType.Name = "fraDataType";
            this.fraDataType.Padding = new System.Windows.Forms.Padding(0);
            this.fraDataType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraDataType.Size = new System.Drawing.Size(436, 196);
            this.fraDataType.TabIndex = 13;
            this.fraDataType.TabStop = false;
            this.fraDataType.Text = "Data Type";
            //
            // lstDataType
            //
            this.lstDataType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstDataType.BackColor = System.Drawing.SystemColors.Window;
            this.lstDataType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstDataType.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstDataType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstDataType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstDataType.ItemHeight = 15;
            this.lstDataType.Items.AddRange(new object[] {
            "Altimeter setting",
            "Sky cover 1st 2 & 1st 3 layers",
            "Sky condition pre-JUN 1951",
            "1st cloud layer amount",
            "2nd cloud layer amount",
            "3rd cloud layer amount",
            "4th cloud layer amount",
            "Ceiling height",
            "1st cloud layer type & Z",
            "2nd cloud layer type & Z",
            "3rd cloud layer type & Z",
            "4th cloud layer type & Z",
            "Dew point temperature",
            "Direct radiation",
            "Global radiation",
            "Horizontal visibility",
            "Station pressure",
            "Present weather",
            "Relative humidity",
            "Sea level pressure",
            "Dry bulb temperature",
            "Wet bulb temperature",
            "Total & opaque sky cover",
            "16pt WBAN direction speed",
            "Wind direction and speed"});
            this.lstDataType.Location = new System.Drawing.Point(18, 17);
            this.lstDataType.Name = "lstDataType";
            this.lstDataType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstDataType.Size = new System.Drawing.Size(401, 137);
            this.lstDataType.TabIndex = 14;
            //
            // FraStationID
            //
            this.FraStationID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FraStationID.BackColor = System.Drawing.SystemColors.Control;
            this.FraStationID.Controls.Add(this.txtStationID);
            this.FraStationID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FraStationID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FraStationID.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraStationID.Location = new System.Drawing.Point(10, 102);
            this.FraStationID.Name = "FraStationID";
            this.FraStationID.Padding = new System.Windows.Forms.Padding(0);
            this.FraStationID.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraStationID.Size = new System.Drawing.Size(436, 49);
            this.FraStationID.TabIndex = 11;
            this.FraStationID.TabStop = false;
            this.FraStationID.Text = "Station ID";
            //
            // txtStationID
            //
            this.txtStationID.AcceptsReturn = true;
            this.txtStationID.BackColor = System.Drawing.SystemColors.Window;
            this.txtStationID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStationID.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtStationID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStationID.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtStationID.Location = new System.Drawing.Point(18, 18);
            this.txtStationID.MaxLength = 5;
            this.txtStationID.Multiline = true;
            this.txtStationID.Name = "txtStationID";
            this.txtStationID.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtStationID.Size = new System.Drawing.Size(89, 22);
            this.txtStationID.TabIndex = 12;
            this.txtStationID.Text = "0";
            this.txtStationID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtStationID.TextChanged += new System.EventHandler(this.txtStationID_TextChanged);
            //
            // FraFileType
            //
            this.FraFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FraFileType.BackColor = System.Drawing.SystemColors.Control;
            this.FraFileType.Controls.Add(this.optTD14);
            this.FraFileType.Controls.Add(this.optTD3280);
            this.FraFileType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FraFileType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraFileType.Location = new System.Drawing.Point(10, 4);
            this.FraFileType.Name = "FraFileType";
            this.FraFileType.Padding = new System.Windows.Forms.Padding(0);
            this.FraFileType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraFileType.Size = new System.Drawing.Size(436, 37);
            this.FraFileType.TabIndex = 8;
            this.FraFileType.TabStop = false;
            this.FraFileType.Text = "File Type";
            //
            // optTD14
            //
            this.optTD14.BackColor = System.Drawing.SystemColors.Control;
            this.optTD14.Checked = true;
            this.optTD14.Cursor = System.Windows.Forms.Cursors.Default;
            this.optTD14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optTD14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optTD14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optTD14.Location = new System.Drawing.Point(99, 13);
            this.optTD14.Name = "optTD14";
            this.optTD14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optTD14.Size = new System.Drawing.Size(92, 22);
            this.optTD14.TabIndex = 10;
            this.optTD14.TabStop = true;
            this.optTD14.Text = "TD-14";
            this.optTD14.UseVisualStyleBackColor = false;
            this.optTD14.CheckedChanged += new System.EventHandler(this.optTD14_CheckedChanged);
            //
            // optTD3280
            //
            this.optTD3280.BackColor = System.Drawing.SystemColors.Control;
            this.optTD3280.Cursor = System.Windows.Forms.Cursors.Default;
            this.optTD3280.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optTD3280.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optTD3280.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optTD3280.Location = new System.Drawing.Point(267, 13);
            this.optTD3280.Name = "optTD3280";
            this.optTD3280.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optTD3280.Size = new System.Drawing.Size(73, 23);
            this.optTD3280.TabIndex = 9;
            this.optTD3280.TabStop = true;
            this.optTD3280.Text = "TD-3280";
            this.optTD3280.UseVisualStyleBackColor = false;
            this.optTD3280.CheckedChanged += new System.EventHandler(this.optTD3280_CheckedChanged);
            //
            // btnClose
            //
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(351, 410);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(95, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // FraNCDCDataFile
            //
            this.FraNCDCDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FraNCDCDataFile.BackColor = System.Drawing.SystemColors.Control;
            this.FraNCDCDataFile.Controls.Add(this.btnNCDCDataFile);
            this.FraNCDCDataFile.Controls.Add(this.txtFile);
            this.FraNCDCDataFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FraNCDCDataFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FraNCDCDataFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraNCDCDataFile.Location = new System.Drawing.Point(10, 48);
            this.FraNCDCDataFile.Name = "FraNCDCDataFile";
            this.FraNCDCDataFile.Padding = new System.Windows.Forms.Padding(0);
            this.FraNCDCDataFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraNCDCDataFile.Size = new System.Drawing.Size(436, 49);
            this.FraNCDCDataFile.TabIndex = 4;
            this.FraNCDCDataFile.TabStop = false;
            this.FraNCDCDataFile.Text = "NCEI Data File";
            //
            // btnNCDCDataFile
            //
            this.btnNCDCDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNCDCDataFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnNCDCDataFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnNCDCDataFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnNCDCDataFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNCDCDataFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNCDCDataFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnNCDCDataFile.Location = new System.Drawing.Point(391, 18);
            this.btnNCDCDataFile.Name = "btnNCDCDataFile";
            this.btnNCDCDataFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnNCDCDataFile.Size = new System.Drawing.Size(30, 22);
            this.btnNCDCDataFile.TabIndex = 6;
            this.btnNCDCDataFile.Text = "…";
            this.btnNCDCDataFile.UseVisualStyleBackColor = false;
            this.btnNCDCDataFile.Click += new System.EventHandler(this.btnNCDCDataFile_Click);
            //
            // txtFile
            //
            this.txtFile.AcceptsReturn = true;
            this.txtFile.AllowDrop = true;
            this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.txtFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFile.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFile.Location = new System.Drawing.Point(18, 18);
            this.txtFile.MaxLength = 0;
            this.txtFile.Name = "txtFile";
            this.txtFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtFile.Size = new System.Drawing.Size(367, 21);
            this.txtFile.TabIndex = 5;
            this.txtFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
            this.txtFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFile_DragEnter);
            this.txtFile.MouseHover += new System.EventHandler(this.txtFile_MouseHover);
            //
            // FraOutputFile
            //
            this.FraOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FraOutputFile.BackColor = System.Drawing.SystemColors.Control;
            this.FraOutputFile.Controls.Add(this.btnOutputFile);
            this.FraOutputFile.Controls.Add(this.txtOFile);
            this.FraOutputFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FraOutputFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FraOutputFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraOutputFile.Location = new System.Drawing.Point(10, 155);
            this.FraOutputFile.Name = "FraOutputFile";
            this.FraOutputFile.Padding = new System.Windows.Forms.Padding(0);
            this.FraOutputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraOutputFile.Size = new System.Drawing.Size(436, 49);
            this.FraOutputFile.TabIndex = 1;
            this.FraOutputFile.TabStop = false;
            this.FraOutputFile.Text = "Output File";
            //
            // btnOutputFile
            //
            this.btnOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOutputFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnOutputFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOutputFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnOutputFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOutputFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutputFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOutputFile.Location = new System.Drawing.Point(391, 18);
            this.btnOutputFile.Name = "btnOutputFile";
            this.btnOutputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnOutputFile.Size = new System.Drawing.Size(30, 22);
            this.btnOutputFile.TabIndex = 3;
            this.btnOutputFile.Text = "…";
            this.btnOutputFile.UseVisualStyleBackColor = false;
            this.btnOutputFile.Click += new System.EventHandler(this.btnOutputFile_Click);
            //
            // txtOFile
            //
            this.txtOFile.AcceptsReturn = true;
            this.txtOFile.AllowDrop = true;
            this.txtOFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtOFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOFile.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtOFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtOFile.Location = new System.Drawing.Point(18, 18);
            this.txtOFile.MaxLength = 0;
            this.txtOFile.Name = "txtOFile";
            this.txtOFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtOFile.Size = new System.Drawing.Size(367, 21);
            this.txtOFile.TabIndex = 2;
            this.txtOFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtOFile_DragDrop);
            this.txtOFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtOFile_DragEnter);
            this.txtOFile.MouseHover += new System.EventHandler(this.txtOFile_MouseHover);
            //
            // btnRun
            //
            this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRun.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRun.Location = new System.Drawing.Point(234, 410);
            this.btnRun.Name = "btnRun";
            this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRun.Size = new System.Drawing.Size(95, 25);
            this.btnRun.TabIndex = 14;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            //
            // frmReadNCDCSOD
            //
            this.AcceptButton = this.btnRun;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(458, 447);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.FraStationID);
            this.Controls.Add(this.FraFileType);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.FraNCDCDataFile);
            this.Controls.Add(this.FraOutputFile);
            this.Controls.Add(this.fraDataType);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Location = new System.Drawing.Point(184, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReadNCDCSOD";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Surface Airway Hourly Observations";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmReadNCDCSOD_FormClosed);
            this.Load += new System.EventHandler(this.frmReadNCDCSOD_Load);
            this.fraDataType.ResumeLayout(false);
            this.FraStationID.ResumeLayout(false);
            this.FraStationID.PerformLayout();
            this.FraFileType.ResumeLayout(false);
            this.FraNCDCDataFile.ResumeLayout(false);
            this.FraNCDCDataFile.PerformLayout();
            this.FraOutputFile.ResumeLayout(false);
            this.FraOutputFile.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

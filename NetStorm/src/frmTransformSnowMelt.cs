/*
 * Runs a snowmelt calculation from a melt coefficient, a base temperature, a precipitation file
 * and a temperature file, then shows the two result files. On load, the four boxes are filled from
 * saved settings. The browse buttons and drag-drop send a chosen path into a box through the
 * shared DisplayData helper; each handler first sets DisplayData.TxtBox to pick the target box.
 * Run checks the inputs, saves them as settings and builds the two output paths in a scratch
 * folder. It then calls the native routine between loading and freeing the library and shows both
 * outputs in turn.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using NetStorm.FacadeObjects;
using NetSTORMEngine;

namespace NetStorm
{
    internal class frmTransformSnowMelt : System.Windows.Forms.Form
    {
        /// <summary>
        /// Run changes both the back colour and the text of this label, but the close handler
        /// resets only its text.
        /// </summary>
        public ToolStripLabel toolStripLbl = null;
        public System.Windows.Forms.Button[] OKButton = new System.Windows.Forms.Button[2];

        public frmTransformSnowMelt()
        {
            InitializeComponent();
            // The constructor shows the form itself as modeless, so callers should not call Show
            // again.
            this.Show();
        }

        /// <summary>
        /// Has the event-handler signature, so it can be attached to an event. Disposing releases
        /// the designer container first and then the base form.
        /// </summary>
        private void ReleaseResources(System.Object eventSender, System.EventArgs eventArgs)
        {
            Dispose(true);
        }

        /// <summary>
        /// The components container is disposed only when Disposing is true, as in the standard
        /// dispose pattern. The finalizer path (false) skips it and goes straight to the base
        /// class.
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
        /// Owns the ToolTip tt, so disposing this container also disposes the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip tt;
        public System.Windows.Forms.TextBox txtBaseTemp;
        public System.Windows.Forms.TextBox txtMeltCoeff;
        public System.Windows.Forms.TextBox txtPrecipFile;
        public System.Windows.Forms.Button btnPrecip;
        public System.Windows.Forms.GroupBox FraMaxfile;
        public System.Windows.Forms.Button btnTempFile;
        public System.Windows.Forms.TextBox txtTempFile;
        public System.Windows.Forms.GroupBox FraMinFile;
        public System.Windows.Forms.Label lblBaseTemp;
        public System.Windows.Forms.Label lblMeltCoeff;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnRun;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.txtBaseTemp = new System.Windows.Forms.TextBox();
            this.txtMeltCoeff = new System.Windows.Forms.TextBox();
            this.FraMaxfile = new System.Windows.Forms.GroupBox();
            this.txtPrecipFile = new System.Windows.Forms.TextBox();
            this.btnPrecip = new System.Windows.Forms.Button();
            this.FraMinFile = new System.Windows.Forms.GroupBox();
            this.btnTempFile = new System.Windows.Forms.Button();
            this.txtTempFile = new System.Windows.Forms.TextBox();
            this.lblBaseTemp = new System.Windows.Forms.Label();
            this.lblMeltCoeff = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRun = new System.Windows.Forms.Button();
            this.FraMaxfile.SuspendLayout();
            this.FraMinFile.SuspendLayout();
            this.SuspendLayout();
            //
            //txtBaseTemp
            //
            this.txtBaseTemp.AcceptsReturn = true;
            this.txtBaseTemp.BackColor = System.Drawing.SystemColors.Window;
            this.txtBaseTemp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBaseTemp.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtBaseTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.txtBaseTemp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtBaseTemp.Location = new System.Drawing.Point(372, 33);
            this.txtBaseTemp.MaxLength = 0;
            this.txtBaseTemp.Name = "txtBaseTemp";
            this.txtBaseTemp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtBaseTemp.Size = new System.Drawing.Size(49, 20);
            this.txtBaseTemp.TabIndex = 11;
            this.txtBaseTemp.Text = "31";
            this.txtBaseTemp.TextChanged += new System.EventHandler(this.txtBaseTemp_TextChanged);
            //
            //txtMeltCoeff
            //
            this.txtMeltCoeff.AcceptsReturn = true;
            this.txtMeltCoeff.BackColor = System.Drawing.SystemColors.Window;
            this.txtMeltCoeff.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMeltCoeff.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtMeltCoeff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.txtMeltCoeff.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMeltCoeff.Location = new System.Drawing.Point(372, 5);
            this.txtMeltCoeff.MaxLength = 0;
            this.txtMeltCoeff.Name = "txtMeltCoeff";
            this.txtMeltCoeff.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtMeltCoeff.Size = new System.Drawing.Size(49, 20);
            this.txtMeltCoeff.TabIndex = 8;
            this.txtMeltCoeff.Text = "0.0080";
            //
            //FraMaxfile
            //
            this.FraMaxfile.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.FraMaxfile.BackColor = System.Drawing.SystemColors.Control;
            this.FraMaxfile.Controls.Add(this.txtPrecipFile);
            this.FraMaxfile.Controls.Add(this.btnPrecip);
            this.FraMaxfile.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.FraMaxfile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraMaxfile.Location = new System.Drawing.Point(16, 61);
            this.FraMaxfile.Name = "FraMaxfile";
            this.FraMaxfile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraMaxfile.Size = new System.Drawing.Size(477, 50);
            this.FraMaxfile.TabIndex = 5;
            this.FraMaxfile.TabStop = false;
            this.FraMaxfile.Text = "Precipitation File";
            //
            //txtPrecipFile
            //
            this.txtPrecipFile.AcceptsReturn = true;
            this.txtPrecipFile.AllowDrop = true;
            this.txtPrecipFile.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.txtPrecipFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtPrecipFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrecipFile.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtPrecipFile.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.txtPrecipFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPrecipFile.Location = new System.Drawing.Point(13, 18);
            this.txtPrecipFile.MaxLength = 0;
            this.txtPrecipFile.Name = "txtPrecipFile";
            this.txtPrecipFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtPrecipFile.Size = new System.Drawing.Size(422, 22);
            this.txtPrecipFile.TabIndex = 7;
            this.txtPrecipFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPrecipFile_DragDrop);
            this.txtPrecipFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPrecipFile_DragEnter);
            this.txtPrecipFile.MouseHover += new System.EventHandler(this.txtPrecipFile_MouseHover);
            //
            //btnPrecip
            //
            this.btnPrecip.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnPrecip.BackColor = System.Drawing.SystemColors.Control;
            this.btnPrecip.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnPrecip.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnPrecip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrecip.Font = new System.Drawing.Font("Arial", 7f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.btnPrecip.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPrecip.Location = new System.Drawing.Point(441, 18);
            this.btnPrecip.Name = "btnPrecip";
            this.btnPrecip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnPrecip.Size = new System.Drawing.Size(30, 22);
            this.btnPrecip.TabIndex = 6;
            this.btnPrecip.Text = "…";
            this.btnPrecip.UseVisualStyleBackColor = false;
            this.btnPrecip.Click += new System.EventHandler(this.btnPrecip_Click);
            //
            //FraMinFile
            //
            this.FraMinFile.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.FraMinFile.BackColor = System.Drawing.SystemColors.Control;
            this.FraMinFile.Controls.Add(this.btnTempFile);
            this.FraMinFile.Controls.Add(this.txtTempFile);
            this.FraMinFile.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.FraMinFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraMinFile.Location = new System.Drawing.Point(16, 125);
            this.FraMinFile.Name = "FraMinFile";
            this.FraMinFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraMinFile.Size = new System.Drawing.Size(477, 50);
            this.FraMinFile.TabIndex = 1;
            this.FraMinFile.TabStop = false;
            this.FraMinFile.Text = "Temperature File";
            //
            //btnTempFile
            //
            this.btnTempFile.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnTempFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnTempFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnTempFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnTempFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTempFile.Font = new System.Drawing.Font("Arial", 7f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.btnTempFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnTempFile.Location = new System.Drawing.Point(441, 17);
            this.btnTempFile.Name = "btnTempFile";
            this.btnTempFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnTempFile.Size = new System.Drawing.Size(30, 22);
            this.btnTempFile.TabIndex = 3;
            this.btnTempFile.Text = "…";
            this.btnTempFile.UseVisualStyleBackColor = false;
            this.btnTempFile.Click += new System.EventHandler(this.btnTempFile_Click);
            //
            //txtTempFile
            //
            this.txtTempFile.AcceptsReturn = true;
            this.txtTempFile.AllowDrop = true;
            this.txtTempFile.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.txtTempFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtTempFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTempFile.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtTempFile.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.txtTempFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtTempFile.Location = new System.Drawing.Point(13, 17);
            this.txtTempFile.MaxLength = 0;
            this.txtTempFile.Name = "txtTempFile";
            this.txtTempFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtTempFile.Size = new System.Drawing.Size(422, 22);
            this.txtTempFile.TabIndex = 2;
            this.txtTempFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtTempFile_DragDrop);
            this.txtTempFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtTempFile_DragEnter);
            this.txtTempFile.MouseHover += new System.EventHandler(this.txtTempFile_MouseHover);
            //
            //lblBaseTemp
            //
            this.lblBaseTemp.AutoSize = true;
            this.lblBaseTemp.BackColor = System.Drawing.SystemColors.Control;
            this.lblBaseTemp.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblBaseTemp.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.lblBaseTemp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblBaseTemp.Location = new System.Drawing.Point(26, 34);
            this.lblBaseTemp.Name = "lblBaseTemp";
            this.lblBaseTemp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblBaseTemp.Size = new System.Drawing.Size(225, 15);
            this.lblBaseTemp.TabIndex = 10;
            this.lblBaseTemp.Text = "Snowfall base temperature (Fahrenheit)";
            //
            //lblMeltCoeff
            //
            this.lblMeltCoeff.AutoSize = true;
            this.lblMeltCoeff.BackColor = System.Drawing.SystemColors.Control;
            this.lblMeltCoeff.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMeltCoeff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblMeltCoeff.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.lblMeltCoeff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMeltCoeff.Location = new System.Drawing.Point(26, 10);
            this.lblMeltCoeff.Name = "lblMeltCoeff";
            this.lblMeltCoeff.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblMeltCoeff.Size = new System.Drawing.Size(273, 15);
            this.lblMeltCoeff.TabIndex = 9;
            this.lblMeltCoeff.Text = "Melt coefficient (inches / degree hour Fahrenheit)";
            //
            //btnClose
            //
            this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(398, 259);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(95, 25);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            //btnRun
            //
            this.btnRun.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRun.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRun.Location = new System.Drawing.Point(297, 259);
            this.btnRun.Name = "btnRun";
            this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRun.Size = new System.Drawing.Size(95, 25);
            this.btnRun.TabIndex = 12;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            //
            //frmTransformSnowMelt
            //
            this.AcceptButton = this.btnRun;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(507, 301);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.txtBaseTemp);
            this.Controls.Add(this.txtMeltCoeff);
            this.Controls.Add(this.FraMaxfile);
            this.Controls.Add(this.FraMinFile);
            this.Controls.Add(this.lblMeltCoeff);
            this.Controls.Add(this.lblBaseTemp);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(184, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTransformSnowMelt";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Compute Snowmelt";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTransformSnowMelt_FormClosed);
            this.Load += new System.EventHandler(this.frmTransformSnowMelt_Load);
            this.FraMaxfile.ResumeLayout(false);
            this.FraMaxfile.PerformLayout();
            this.FraMinFile.ResumeLayout(false);
            this.FraMinFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Control events

        /// <summary>
        /// Sets the shared DisplayData fields for a single-file pick filtered to precipitation
        /// extensions, starting from the box's current text. Any error goes to a message box, and
        /// the form stays open.
        /// </summary>
        private void btnPrecip_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Select File";
                DisplayData.Filter = "Precipitation files|*.1h;*.dat;|All files|*.*";
                DisplayData.FileName = txtPrecipFile.Text.Trim();
                // Tells the shared dialog helper which box receives the chosen path.
                DisplayData.TxtBox = txtPrecipFile;
                DisplayData.ShowDialog();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Same as the precipitation button, but with a temperature filter and txtTempFile as
        /// target. Every field is set again on each click because both buttons use the same shared
        /// fields.
        /// </summary>
        private void btnTempFile_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Select File";
                DisplayData.Filter = "Temperature files|*.tem;*.dat;|All files|*.*";
                DisplayData.FileName = txtTempFile.Text.Trim();
                DisplayData.TxtBox = txtTempFile;
                DisplayData.ShowDialog();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Moves through the stages in a fixed order: existence checks, the input/output name
        /// check, saving settings, number parsing, the native call and then display. A failure
        /// stops at that stage, and earlier stages keep their effects.
        /// </summary>
        private void btnRun_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            System.Boolean Exists1 = false;
            System.Boolean Exists2 = false;
            ArrayList alFileNames = new ArrayList();

            try
            {
                // Both checks run before the combined test, so each file is checked even when the
                // other is missing.
                Exists1 = DisplayData.FileExists(txtPrecipFile.Text.Trim());
                Exists2 = DisplayData.FileExists(txtTempFile.Text.Trim());

                // When either file is missing nothing happens past the checks' messages; the click
                // just returns.
                if ((Exists1 & Exists2))
                {
                    alFileNames.Clear();
                    alFileNames.Add(txtPrecipFile.Text.Trim());
                    alFileNames.Add(txtTempFile.Text.Trim());

                    // Proceeds only when this returns false; a true result means an input name
                    // collides with an output name and the warning below is shown instead.
                    System.Boolean bSame = DisplayData.Compare_OP_IP_FileNames(alFileNames, 1, 1);
                    if (!bSame)
                    {
                        // The scratch folder always ends in a backslash before use, because the
                        // output names below and the folder passed to the native routine are built
                        // by plain concatenation. With no ScratchDir setting the fallback is
                        // C:\Temp\, so with that fallback the melt output becomes
                        // C:\Temp\melt.dat.
                        string scratchDir = RegistryHelper.GetSetting("Options", "ScratchDir", null);
                        if (!string.IsNullOrEmpty(scratchDir))
                        {
                            scratchDir += "\\";
                        }
                        else
                        {
                            scratchDir = "C:\\Temp\\";
                        }
                        // Inputs are saved before the run is attempted, so they are remembered
                        // even when the native call later fails.
                        RegistryHelper.SaveSetting("SnowMelt", "meltrate", txtMeltCoeff.Text);
                        RegistryHelper.SaveSetting("SnowMelt", "basetemp", txtBaseTemp.Text);
                        RegistryHelper.SaveSetting("SnowMelt", "precipfile", txtPrecipFile.Text);
                        RegistryHelper.SaveSetting("SnowMelt", "tempfile", txtTempFile.Text);
                        // temporary file names

                        string MeltFile = scratchDir + "melt.dat";
                        // Both output names are fixed, so every run uses the same two paths in the
                        // scratch folder.
                        string PackFile = scratchDir + "snowpack.dat";
                        // Settings are already saved by this point, so text that fails to parse
                        // here is still stored. Empty or non-numeric text throws FormatException,
                        // which the first catch shows before the status label or cursor changes.
                        float Meltcoefficient = System.Convert.ToSingle(txtMeltCoeff.Text.Trim());
                        // The base temperature must be a whole number: "31" gives 31, but "31.5"
                        // throws FormatException. A value outside the Int32 range throws
                        // OverflowException, which is not among the exceptions caught below, so it
                        // leaves this handler.
                        int BaseTemperature = System.Convert.ToInt32(txtBaseTemp.Text.Trim());
                        // change status label and mouse cursor to indicate that the
                        // output results will be saved in the workspace temp directory
                        // and the mouse cursor will change while Fortran routine is
                        // working on the output results
                        this.toolStripLbl.BackColor = System.Drawing.Color.Orange;
                        // Lets the orange colour paint before the long native call blocks the UI
                        // thread.
                        Application.DoEvents();
                        this.toolStripLbl.Text = "processing...";
                        // Changes the cursor on this form only, not on the form that owns the
                        // status label.
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                        //call fortran to compute the results
                        int TimeInc = 50;

                        // The library is loaded just before the call and freed right after it. If
                        // the call throws, the free call below is skipped and the library stays
                        // loaded.
                        NativeLibrary.LoadFortranLib();

                        // The string arguments are followed by their lengths in the same order
                        // (precipitation, temperature, scratch folder) because the native routine
                        // takes each string with an explicit length; reordering either list
                        // mismatches names and lengths. The scratch folder length includes the
                        // trailing backslash added above.
                        Win32API.RAINTOSNOW(ref Meltcoefficient, ref BaseTemperature, ref TimeInc, txtPrecipFile.Text.Trim(),
                                       txtTempFile.Text.Trim(), scratchDir, txtPrecipFile.Text.Trim().Length, txtTempFile.Text.Trim().Length,
                                       scratchDir.Length);

                        // The cursor is reset here because the catch blocks below return without
                        // restoring it, so a failed call leaves the wait cursor showing.
                        NativeLibrary.FreeFortranLib();

                        // Handles pending messages after the native call returns, so the form can
                        // repaint before the first result viewer opens.
                        Application.DoEvents();
                        this.Cursor = System.Windows.Forms.Cursors.Default;

                        // The two result files are shown one after another with the same shared
                        // DisplayData fields; each field must be set again before every ShowData
                        // call.
                        DisplayData.HeaderText = "Melt File";
                        DisplayData.ThisForm = this;
                        DisplayData.OutputFilePath = MeltFile;
                        DisplayData.ShowData();

                        Application.DoEvents();
                        this.Cursor = System.Windows.Forms.Cursors.Default;

                        DisplayData.HeaderText = "Pack File";
                        DisplayData.ThisForm = this;
                        DisplayData.OutputFilePath = PackFile;
                        DisplayData.ShowData();
                        // The status text stays set after the form closes until the FormClosed
                        // handler resets it.
                        this.toolStripLbl.Text = "Results in " + PackFile + " and " + MeltFile;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Input/Output file names cannot be same.", "NetSTORM",
                                                             System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (System.FormatException e)
            {
                // Reached from either Convert call. Because both conversions come before the
                // status and cursor changes, the label and cursor are still as they were.
                System.Windows.Forms.MessageBox.Show(e.Message, "NetSTORM",
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            catch (System.AccessViolationException e)
            {
                // Only this case adds a fixed prefix to the exception text; the other catches show
                // the message as it is.
                string msg = string.Format("Fortran call failed {0} ", e.Message);
                System.Windows.Forms.MessageBox.Show(msg, "NetSTORM",
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            catch (System.DllNotFoundException e)
            {
                // Raised at call time if the runtime cannot locate the library behind the native
                // routine. The settings saved above are kept.
                System.Windows.Forms.MessageBox.Show(e.Message, "NetSTORM",
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            catch (System.EntryPointNotFoundException e)
            {
                // Raised when the library is found but has no export matching the declared
                // routine.
                System.Windows.Forms.MessageBox.Show(e.Message, "NetSTORM",
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
        }
        /// <summary>
        /// Closing raises FormClosed, which resets the status label text.
        /// </summary>
        private void btnClose_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Close();
        }

        //NOTE: Form events
        private void frmTransformSnowMelt_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Saved values replace the designer defaults. A missing setting comes back as the null
            // default, and a TextBox treats a null Text as empty, so the check below can catch it.
            txtMeltCoeff.Text = RegistryHelper.GetSetting("SnowMelt", "meltrate", null);
            txtBaseTemp.Text = RegistryHelper.GetSetting("SnowMelt", "basetemp", null);

            // The file paths have no fallback; without a setting they stay empty, and Run's
            // existence checks then stop the run.
            txtPrecipFile.Text = RegistryHelper.GetSetting("SnowMelt", "precipfile", null);
            txtTempFile.Text = RegistryHelper.GetSetting("SnowMelt", "tempfile", null);

            // If either numeric setting is empty both are reset to the defaults together, so a
            // saved coefficient is dropped when only the base temperature is missing. The defaults
            // match the designer values.
            if (txtMeltCoeff.Text.Trim().Length == 0 || txtBaseTemp.Text.Trim().Length == 0)
            {
                txtMeltCoeff.Text = "0.0080";
                txtBaseTemp.Text = "31";
            }
        }

        /// <summary>
        /// Runs however the form closes, whether through the Close button or the title bar.
        /// </summary>
        private void frmTransformSnowMelt_FormClosed(System.Object eventSender, System.Windows.Forms.FormClosedEventArgs eventArgs)
        {
            // toolStripLbl is public and starts as null; the caller must set it before Run or
            // close, or these accesses throw NullReferenceException.
            toolStripLbl.Text = "Status";
        }
        #endregion Control events

        #region UI

        #region DragDrop

        #region TextBox

        private void txtPrecipFile_DragDrop(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
        {
            // DisplayData is shared by both text boxes, so the target box is set before each drop
            // to route the dropped path to the right field.
            DisplayData.TxtBox = txtPrecipFile;
            DisplayData.DragDrop(eventSender, eventArgs);
        }

        /// <summary>
        /// Passes the event to the shared helper. TxtBox is not set here, because only the drop
        /// needs to know the target box.
        /// </summary>
        private void txtPrecipFile_DragEnter(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
        {
            DisplayData.DragEnter(eventSender, eventArgs);
        }

        /// <summary>
        /// Sets the tooltip from the current text on every hover, so it shows the path as it is
        /// now, including one just dropped or picked.
        /// </summary>
        private void txtPrecipFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
        {
            // For ToolTips
            tt.SetToolTip(txtPrecipFile, txtPrecipFile.Text);
        }

        /// <summary>
        /// Mirrors the precipitation drop handler, pointing the shared helper at the temperature
        /// box first.
        /// </summary>
        private void txtTempFile_DragDrop(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
        {
            DisplayData.TxtBox = txtTempFile;
            DisplayData.DragDrop(eventSender, eventArgs);
        }

        private void txtTempFile_DragEnter(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
        {
            DisplayData.DragEnter(eventSender, eventArgs);
        }

        /// <summary>
        /// Same tooltip refresh as the precipitation box, using the temperature path.
        /// </summary>
        private void txtTempFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
        {
            // For ToolTips
            tt.SetToolTip(txtTempFile, txtTempFile.Text);
        }
        #endregion TextBox
        #endregion DragDrop

        #endregion UI

        private void txtBaseTemp_TextChanged(object sender, EventArgs e)
        {

        }
    }
}

/*
 * Collects a minimum-temperature file, a maximum-temperature file and an output path, and restores
 * them from saved settings when the dialog opens. On Run it derives the output path, saves all
 * three paths, and passes them with a scratch flag path to the native TMPRDAT routine. It then
 * shows the output file through DisplayData. Browsing, drag-and-drop and result display all go
 * through the one shared FacadeObjects.DisplayData object. Each use therefore sets that object's
 * properties, TxtBox included, before calling it.
 */
using NetStorm.FacadeObjects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NetSTORMEngine;

namespace NetStorm
{
	/// <summary>
	/// Dialog that runs the native temperature data-quality check on a minimum/maximum file pair
	/// and then shows the flag file it writes.
	/// </summary>
	public class frmReadTempr : Form
	{
		/// <summary>
		/// Holds the tool tips that the MouseHover handlers set to each box's current path, so a
		/// path too long for its box can still be read in full.
		/// </summary>
		public System.Windows.Forms.ToolTip tt;
		
		public RadioButton optFSOD;
		public RadioButton optMinMax;
		public GroupBox frmDataType;
		public TextBox txtmaxFile;
		public Button btnMaxFile;
		public GroupBox FraMaxfile;
		public Button btnClose;
		public Button btnMinFile;
		public TextBox txtminFile;
		public GroupBox FraMinFile;
		public Button btnOutputFile;
		public TextBox txtOFile;
		public GroupBox FraOutputFile;
		private IContainer components;
        /// <summary>
        /// Given by the caller and null until assigned; btnRun_Click and frmReadTempr_FormClosed
        /// both write to it without a null check, so it must be set before either runs.
        /// </summary>
        public ToolStripLabel toolStripLbl = null;

        public Button btnRun;
		
		private HelpProvider helpProvider1;
		/// <summary>
		/// Reads back the three values that btnRun_Click stores under the "TmprData" section, so
		/// the last run's paths reappear.
		/// </summary>
		private void frmTempr_Load(Object eventSender, EventArgs eventArgs)
		{
			HelpSettings.InitParams(this, helpProvider1, Global.HelpIDReadNCDCTemperatureData);
            HelpSettings.SetHelpParams();

            // A missing setting leaves the box empty on first use.
            txtminFile.Text = RegistryHelper.GetSetting("TmprData", "minfile",null);
            txtmaxFile.Text = RegistryHelper.GetSetting("TmprData", "maxfile", null);
            txtOFile.Text = RegistryHelper.GetSetting("TmprData", "ofile", null);
		}
		/// <summary>
		/// The minimum-file group is relabelled and reused for a single FSOD file, which has no
		/// separate maximum file.
		/// </summary>
		private void optMinMax_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
			// Moving between the two radio buttons raises CheckedChanged on both, so this handler
			// sees both the checked and unchecked transitions and sets the layout for either mode.
			if (optMinMax.Checked)
			{
				FraMinFile.Text = "Minimum temperature file";
				FraMaxfile.Visible = true;
			}
			else
			{
				FraMinFile.Text = "FSOD file";
				FraMaxfile.Visible = false;
			}
		}
		
		/// <summary>
		/// This repeats the FSOD branch of optMinMax_CheckedChanged, so switching to FSOD applies
		/// the same settings twice with the same result.
		/// </summary>
		private void optFSOD_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
			if (optFSOD.Checked)
			{
				FraMinFile.Text = "FSOD file";
				FraMaxfile.Visible = false;
			}
		}
        
		private void btnMinFile_Click(Object eventSender, EventArgs eventArgs)
		{
			try
			{
                // DisplayData is shared state, so every property is set again on each use rather
                // than relying on values left from an earlier dialog.
                FacadeObjects.DisplayData.MultiSelect = false;
                FacadeObjects.DisplayData.TitleDialog = "Select File";
                // The filter is description|pattern pairs, with several patterns in one entry
                // separated by semicolons; this one shows .dly and .dat files first.
                FacadeObjects.DisplayData.Filter = "Data files (*.dly,*.dat)|*.dly;*.dat|All files|*.*";
                // The trimmed current text is passed in as the starting file name.
                FacadeObjects.DisplayData.FileName = txtminFile.Text.Trim();
                // TxtBox tells DisplayData which text box receives the chosen path.
                FacadeObjects.DisplayData.TxtBox = this.txtminFile;
                FacadeObjects.DisplayData.ShowDialog();
            }
            catch (Exception ex)
			{
                MessageBox.Show(ex.Message);
            }
		}
		
		private void btnMaxFile_Click(Object eventSender, EventArgs eventArgs)
		{
			try
			{
                FacadeObjects.DisplayData.MultiSelect = false;
                FacadeObjects.DisplayData.TitleDialog = "Select File";
                // The maximum-file picker lists .tmn and .dat files rather than .dly files.
                FacadeObjects.DisplayData.Filter = "NCDC files|*.tmn;*.dat|All files|*.*";
                FacadeObjects.DisplayData.FileName = txtmaxFile.Text.Trim();
                FacadeObjects.DisplayData.TxtBox = this.txtmaxFile;
                FacadeObjects.DisplayData.ShowDialog();
            }
            catch (Exception ex)
			{
                MessageBox.Show(ex.Message);
            }
		}
		
		private void btnOutputFile_Click(Object eventSender, EventArgs eventArgs)
		{
			try
			{
                FacadeObjects.DisplayData.MultiSelect = false;
                FacadeObjects.DisplayData.TitleDialog = "Save data flag as";
                FacadeObjects.DisplayData.Filter = "Data|*.dat|All files|*.*";
                FacadeObjects.DisplayData.FileName = txtOFile.Text.Trim();
                FacadeObjects.DisplayData.TxtBox = this.txtOFile;
                // This is a save dialog, so the chosen file does not have to exist yet.
                FacadeObjects.DisplayData.ShowDialogSave();
            }
            catch (Exception ex)
			{
                MessageBox.Show(ex.Message);
            }
		}
		private void btnRun_Click(Object eventSender, EventArgs eventArgs)
		{
			bool FileDirFlag = false;
            // The output path is always rebuilt from the minimum file, replacing any earlier
            // txtOFile value. For example, C:\data\st01.dly becomes C:\data\st01Tem.dat.
            try
            {
                // Only the minimum path is checked for existence; the maximum and output paths go
                // to the native call exactly as typed.
                FileDirFlag = FacadeObjects.DisplayData.FileExists(txtminFile.Text.Trim());
                // If the minimum file does not exist, the click does nothing past the check's message.
                if (FileDirFlag)
                {
                    // Path.GetDirectoryName returns an empty string for a bare name, and Combine
                    // then leaves the name alone, so "st01.dly" gives the relative path
                    // "st01Tem.dat".
                    string outputFile = Path.GetFileNameWithoutExtension(txtminFile.Text.Trim());
                    outputFile = Path.Combine(Path.GetDirectoryName(txtminFile.Text.Trim()), outputFile + "Tem.dat");
                    txtOFile.Text = outputFile;
                    // The native routine needs a scratch flag file. With ScratchDir "D:\scratch"
                    // or "D:\scratch\" this gives D:\scratch\flags.dat. With no setting it falls
                    // back to C:\Temp\flags.dat.
                    string flagFile = RegistryHelper.GetSetting("Options", "ScratchDir", null);
                    // IsNullOrEmpty treats a missing setting and an empty one the same way, and
                    // both get the default path.
                    if (string.IsNullOrEmpty(flagFile))
                    {
                        flagFile = "C:\\Temp\\flags.dat";
                    }
                    else if (flagFile.EndsWith("\\"))
                    {
                        flagFile += "flags.dat";
                    }
                    else
                    {
                        flagFile += "\\flags.dat";
                    }

                    // Paths are saved before the native call, so they are remembered even if that
                    // call fails.
                    RegistryHelper.SaveSetting("TmprData", "minfile", txtminFile.Text);
                    RegistryHelper.SaveSetting("TmprData", "maxfile", txtmaxFile.Text);
                    RegistryHelper.SaveSetting("TmprData", "ofile", txtOFile.Text);

                    // The native call blocks the UI thread, so DoEvents lets pending painting run
                    // before it starts.
                    toolStripLbl.BackColor = Color.Orange;
                    Application.DoEvents();
                    toolStripLbl.Text = "processing...";
                    this.Cursor = Cursors.WaitCursor;

                    // The library is loaded only for the duration of this one call.
                    NativeLibrary.LoadFortranLib();
                    // Each path is followed by its length in characters, because the native
                    // routine takes string lengths as separate arguments. The lengths are taken
                    // from the untrimmed text, exactly as the paths are passed.
                    Win32API.TMPRDAT(txtminFile.Text, txtmaxFile.Text, flagFile, txtOFile.Text, txtminFile.Text.Length, txtmaxFile.Text.Length, flagFile.Length, txtOFile.Text.Length);
                    // Reached only when TMPRDAT returns normally; an exception skips the free call
                    // and everything after it.
                    NativeLibrary.FreeFortranLib();

                    Application.DoEvents();
                    this.Cursor = Cursors.Default;
                    // The status line reports the derived output path, which is the file ShowData
                    // is then pointed at.
                    toolStripLbl.Text = "Results in " + txtOFile.Text;

                    // These three properties are set on the shared DisplayData just before
                    // ShowData, in the same set-then-call pattern the file pickers use.
                    FacadeObjects.DisplayData.HeaderText = "Data Flags";
                    FacadeObjects.DisplayData.ThisForm = this;
                    FacadeObjects.DisplayData.OutputFilePath = txtOFile.Text.Trim();
                    // The border is fixed while ShowData runs and is set back to Sizable once it
                    // returns.
                    FormBorderStyle = FormBorderStyle.FixedSingle;
                    FacadeObjects.DisplayData.ShowData();
                    FormBorderStyle = FormBorderStyle.Sizable;
                }
            }
            catch (AccessViolationException ex)
            {
                string message = string.Format("Fortran call failed {0} ", ex.Message);
                MessageBox.Show(message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (DllNotFoundException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (EntryPointNotFoundException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

		private void btnClose_Click(Object eventSender, EventArgs eventArgs)
		{
			// Closing raises FormClosed, which resets the caller's status label.
			Close();
        }

        /// <summary>
        /// DragEnter is handled the same way for all three boxes, since no target box is needed at
        /// that stage.
        /// </summary>
        private void txtminFile_DragEnter(Object eventSender, DragEventArgs e)
		{
            FacadeObjects.DisplayData.DragEnter(eventSender, e);
		}

        private void txtminFile_DragDrop(Object eventSender, DragEventArgs e)
        {
            // TxtBox must be set before DragDrop so the dropped path goes to this box. DragEnter
            // does not use it.
            FacadeObjects.DisplayData.TxtBox = txtminFile;
            FacadeObjects.DisplayData.DragDrop(eventSender, e);
        }

	    /// <summary>
	    /// Same pattern as txtminFile_DragDrop, with txtmaxFile as the target box.
	    /// </summary>
	    private void txtmaxFile_DragDrop(Object eventSender, DragEventArgs e)
		{
            FacadeObjects.DisplayData.TxtBox = txtmaxFile;
            FacadeObjects.DisplayData.DragDrop(eventSender, e);
		}
		
		private void txtmaxFile_DragEnter(Object eventSender, DragEventArgs e)
		{
            FacadeObjects.DisplayData.DragEnter(eventSender, e);
        }
        
		/// <summary>
		/// Same pattern again, with txtOFile as the target box.
		/// </summary>
		private void txtOFile_DragDrop(Object eventSender, DragEventArgs e)
		{
            FacadeObjects.DisplayData.TxtBox = txtOFile;
            FacadeObjects.DisplayData.DragDrop(eventSender, e);
        }
		private void txtOFile_DragEnter(Object eventSender, DragEventArgs e)
		{
            FacadeObjects.DisplayData.DragEnter(eventSender, e);
        }
        private void txtminFile_MouseHover(Object sender, EventArgs e)
        {
            // The tip is set again on every hover, so it matches text that was typed, picked in a
            // dialog or dropped.
            tt.SetToolTip(txtminFile, txtminFile.Text);
        }
        private void txtmaxFile_MouseHover(Object sender, EventArgs e)
        {
            tt.SetToolTip(txtmaxFile, txtmaxFile.Text);
        }
        private void txtOFile_MouseHover(Object sender, EventArgs e)
        {
            tt.SetToolTip(txtOFile, txtOFile.Text);
        }
        
        private void frmReadTempr_FormClosed(Object sender, FormClosedEventArgs e)
        {
            // The status label belongs to the caller, so it is reset when this dialog closes.
            toolStripLbl.Text = "Status";
        }
        #region "Constructor and Destructor"
        public frmReadTempr()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Only objects added to components are disposed here; the ToolTip is created with that
		/// container, but helpProvider1 is not.
		/// </summary>
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		#endregion
		#region "Windows Form Designer generated code"
		/// <summary>
		/// Creates the controls, places them in their group boxes and on the form, and attaches
		/// every handler above. optMinMax.Checked is set before its CheckedChanged handler is
		/// attached, so the handler does not run during construction and FraMinFile keeps its "Data
		/// File" caption. frmDataType and FraOutputFile start hidden, and btnRun is the form's
		/// AcceptButton.
		/// </summary>
		private void  InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.frmDataType = new System.Windows.Forms.GroupBox();
            this.optFSOD = new System.Windows.Forms.RadioButton();
            this.optMinMax = new System.Windows.Forms.RadioButton();
            this.FraMaxfile = new System.Windows.Forms.GroupBox();
            this.txtmaxFile = new System.Windows.Forms.TextBox();
            this.btnMaxFile = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.FraMinFile = new System.Windows.Forms.GroupBox();
            this.btnMinFile = new System.Windows.Forms.Button();
            this.txtminFile = new System.Windows.Forms.TextBox();
            this.FraOutputFile = new System.Windows.Forms.GroupBox();
            this.btnOutputFile = new System.Windows.Forms.Button();
            this.txtOFile = new System.Windows.Forms.TextBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.frmDataType.SuspendLayout();
            this.FraMaxfile.SuspendLayout();
            this.FraMinFile.SuspendLayout();
            this.FraOutputFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // frmDataType
            // 
            this.frmDataType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.frmDataType.BackColor = System.Drawing.SystemColors.Control;
            this.frmDataType.Controls.Add(this.optFSOD);
            this.frmDataType.Controls.Add(this.optMinMax);
            this.frmDataType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.frmDataType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.frmDataType.Location = new System.Drawing.Point(19, 79);
            this.frmDataType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.frmDataType.Name = "frmDataType";
            this.frmDataType.Padding = new System.Windows.Forms.Padding(0);
            this.frmDataType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.frmDataType.Size = new System.Drawing.Size(488, 50);
            this.frmDataType.TabIndex = 4;
            this.frmDataType.TabStop = false;
            this.frmDataType.Text = "Data Type";
            this.frmDataType.Visible = false;
            // 
            // optFSOD
            // 
            this.optFSOD.BackColor = System.Drawing.SystemColors.Control;
            this.optFSOD.Cursor = System.Windows.Forms.Cursors.Default;
            this.optFSOD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optFSOD.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optFSOD.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optFSOD.Location = new System.Drawing.Point(246, 17);
            this.optFSOD.Name = "optFSOD";
            this.optFSOD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optFSOD.Size = new System.Drawing.Size(85, 30);
            this.optFSOD.TabIndex = 13;
            this.optFSOD.TabStop = true;
            this.optFSOD.Text = "FSOD";
            this.optFSOD.UseVisualStyleBackColor = false;
            this.optFSOD.CheckedChanged += new System.EventHandler(this.optFSOD_CheckedChanged);
            // 
            // optMinMax
            // 
            this.optMinMax.BackColor = System.Drawing.SystemColors.Control;
            this.optMinMax.Checked = true;
            this.optMinMax.Cursor = System.Windows.Forms.Cursors.Default;
            this.optMinMax.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optMinMax.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optMinMax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optMinMax.Location = new System.Drawing.Point(67, 17);
            this.optMinMax.Name = "optMinMax";
            this.optMinMax.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optMinMax.Size = new System.Drawing.Size(141, 30);
            this.optMinMax.TabIndex = 12;
            this.optMinMax.TabStop = true;
            this.optMinMax.Text = "Separate min/max";
            this.optMinMax.UseVisualStyleBackColor = false;
            this.optMinMax.CheckedChanged += new System.EventHandler(this.optMinMax_CheckedChanged);
            // 
            // FraMaxfile
            // 
            this.FraMaxfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FraMaxfile.BackColor = System.Drawing.SystemColors.Control;
            this.FraMaxfile.Controls.Add(this.txtmaxFile);
            this.FraMaxfile.Controls.Add(this.btnMaxFile);
            this.FraMaxfile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FraMaxfile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraMaxfile.Location = new System.Drawing.Point(19, 137);
            this.FraMaxfile.Name = "FraMaxfile";
            this.FraMaxfile.Padding = new System.Windows.Forms.Padding(0);
            this.FraMaxfile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraMaxfile.Size = new System.Drawing.Size(488, 50);
            this.FraMaxfile.TabIndex = 8;
            this.FraMaxfile.TabStop = false;
            this.FraMaxfile.Text = "Maximum Temperature File";
            // 
            // txtmaxFile
            // 
            this.txtmaxFile.AcceptsReturn = true;
            this.txtmaxFile.AllowDrop = true;
            this.txtmaxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtmaxFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtmaxFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtmaxFile.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtmaxFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtmaxFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtmaxFile.Location = new System.Drawing.Point(9, 18);
            this.txtmaxFile.MaxLength = 0;
            this.txtmaxFile.Name = "txtmaxFile";
            this.txtmaxFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtmaxFile.Size = new System.Drawing.Size(433, 22);
            this.txtmaxFile.TabIndex = 10;
            this.txtmaxFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtmaxFile_DragDrop);
            this.txtmaxFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtmaxFile_DragEnter);
            this.txtmaxFile.MouseHover += new System.EventHandler(this.txtmaxFile_MouseHover);
            // 
            // btnMaxFile
            // 
            this.btnMaxFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMaxFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnMaxFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMaxFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnMaxFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMaxFile.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btnMaxFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMaxFile.Location = new System.Drawing.Point(446, 18);
            this.btnMaxFile.Name = "btnMaxFile";
            this.btnMaxFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnMaxFile.Size = new System.Drawing.Size(30, 22);
            this.btnMaxFile.TabIndex = 9;
            this.btnMaxFile.Text = "…";
            this.btnMaxFile.UseVisualStyleBackColor = false;
            this.btnMaxFile.Click += new System.EventHandler(this.btnMaxFile_Click);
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
            this.btnClose.Location = new System.Drawing.Point(411, 77);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(95, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FraMinFile
            // 
            this.FraMinFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FraMinFile.BackColor = System.Drawing.SystemColors.Control;
            this.FraMinFile.Controls.Add(this.btnMinFile);
            this.FraMinFile.Controls.Add(this.txtminFile);
            this.FraMinFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FraMinFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraMinFile.Location = new System.Drawing.Point(19, 13);
            this.FraMinFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.FraMinFile.Name = "FraMinFile";
            this.FraMinFile.Padding = new System.Windows.Forms.Padding(0);
            this.FraMinFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraMinFile.Size = new System.Drawing.Size(488, 50);
            this.FraMinFile.TabIndex = 4;
            this.FraMinFile.TabStop = false;
            this.FraMinFile.Text = "Data File";
            // 
            // btnMinFile
            // 
            this.btnMinFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMinFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnMinFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMinFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnMinFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinFile.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btnMinFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMinFile.Location = new System.Drawing.Point(446, 18);
            this.btnMinFile.Name = "btnMinFile";
            this.btnMinFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnMinFile.Size = new System.Drawing.Size(30, 22);
            this.btnMinFile.TabIndex = 6;
            this.btnMinFile.Text = "…";
            this.btnMinFile.UseVisualStyleBackColor = false;
            this.btnMinFile.Click += new System.EventHandler(this.btnMinFile_Click);
            // 
            // txtminFile
            // 
            this.txtminFile.AcceptsReturn = true;
            this.txtminFile.AllowDrop = true;
            this.txtminFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtminFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtminFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtminFile.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtminFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtminFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtminFile.Location = new System.Drawing.Point(9, 18);
            this.txtminFile.MaxLength = 0;
            this.txtminFile.Name = "txtminFile";
            this.txtminFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtminFile.Size = new System.Drawing.Size(433, 22);
            this.txtminFile.TabIndex = 5;
            this.txtminFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtminFile_DragDrop);
            this.txtminFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtminFile_DragEnter);
            this.txtminFile.MouseHover += new System.EventHandler(this.txtminFile_MouseHover);
            // 
            // FraOutputFile
            // 
            this.FraOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FraOutputFile.BackColor = System.Drawing.SystemColors.Control;
            this.FraOutputFile.Controls.Add(this.btnOutputFile);
            this.FraOutputFile.Controls.Add(this.txtOFile);
            this.FraOutputFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FraOutputFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraOutputFile.Location = new System.Drawing.Point(19, 206);
            this.FraOutputFile.Name = "FraOutputFile";
            this.FraOutputFile.Padding = new System.Windows.Forms.Padding(0);
            this.FraOutputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraOutputFile.Size = new System.Drawing.Size(488, 50);
            this.FraOutputFile.TabIndex = 1;
            this.FraOutputFile.TabStop = false;
            this.FraOutputFile.Text = "Output File";
            this.FraOutputFile.Visible = false;
            // 
            // btnOutputFile
            // 
            this.btnOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOutputFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnOutputFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOutputFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnOutputFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOutputFile.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btnOutputFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOutputFile.Location = new System.Drawing.Point(446, 18);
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
            this.txtOFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtOFile.Location = new System.Drawing.Point(9, 18);
            this.txtOFile.MaxLength = 0;
            this.txtOFile.Name = "txtOFile";
            this.txtOFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtOFile.Size = new System.Drawing.Size(433, 22);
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
            this.btnRun.Location = new System.Drawing.Point(310, 77);
            this.btnRun.Name = "btnRun";
            this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRun.Size = new System.Drawing.Size(95, 25);
            this.btnRun.TabIndex = 9;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // frmReadTempr
            // 
            this.AcceptButton = this.btnRun;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(522, 120);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.frmDataType);
            this.Controls.Add(this.FraMinFile);
            this.Controls.Add(this.FraMaxfile);
            this.Controls.Add(this.FraOutputFile);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpButton = true;
            this.helpProvider1.SetHelpString(this, "10032");
            this.Location = new System.Drawing.Point(328, 278);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReadTempr";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Read NCEI Temperature Data";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmReadTempr_FormClosed);
            this.Load += new System.EventHandler(this.frmTempr_Load);
            this.frmDataType.ResumeLayout(false);
            this.FraMaxfile.ResumeLayout(false);
            this.FraMaxfile.PerformLayout();
            this.FraMinFile.ResumeLayout(false);
            this.FraMinFile.PerformLayout();
            this.FraOutputFile.ResumeLayout(false);
            this.FraOutputFile.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		
	}
}

/*
 * A dialog that collects an input data file path and an output file path, runs the native GEV
 * routine on them, and then shows the output. Paths come from a browse dialog, from typing, or
 * from a drop. Every browse and drop goes through the shared DisplayData helper, and its TxtBox
 * setting decides which box receives the path. Run checks both paths, rejects identical names,
 * saves both paths to the registry, and then calls GETGEV between loading and freeing the native
 * library. Load restores the input path from the registry and sets a default output path.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetStorm.FacadeObjects;
using NetSTORMEngine;

namespace NetStorm
{
	// **********************************************************************************************************************
	// *** MODULE: frmAnalyzeGEV.cs   
	// *** PURPOSE:  Dialog for computing GEV                                                    
	// ***      ALLOWS USER TO (1) PROVIDE INPUT DATA FILE BY BROWSING OR  TYPING THE PATH AND FILENAME
	// ***                     (2) PROVIDE OUTPUT FILE BY BROWSING OR  TYPING THE PATH AND FILENAME 
	// *** CALLS THE FORTRAN SUBROUTINE GETGEV() TO DO COMPUTATION
	// *** **********************************************************************************************************************
	internal class frmAnalyzeGEV : System.Windows.Forms.Form
	{
		#region "Windows Form Designer generated code "

		/// <summary>
		/// Holds the tooltip, so disposing this container in Dispose releases it along with the
		/// form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// This label is never created here, so the owner must assign it before Run is clicked or
		/// the form is closed. Both handlers write to it.
		/// </summary>
		public System.Windows.Forms.ToolStripLabel toolStripLbl = null;
		public System.Windows.Forms.Button[] OKButton = new System.Windows.Forms.Button[2];
		public System.Windows.Forms.ToolTip tt;
		public System.Windows.Forms.Button btnDataFile;
		public System.Windows.Forms.TextBox txtFile;
		public System.Windows.Forms.GroupBox fraDatFile;
		public System.Windows.Forms.Button btnOutputFile;
		public System.Windows.Forms.TextBox txtOFile;
		public System.Windows.Forms.GroupBox fraOutputFile;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.HelpProvider helpProvider1;

		public frmAnalyzeGEV()
		{
			InitializeComponent();
			// The constructor shows the form itself without blocking, so creating it is enough to
			// open it.
			this.Show();
		}

		private void ReleaseResources(System.Object eventSender, System.EventArgs eventArgs)
		{
			Dispose(true);
		}


		//Form overrides Dispose to clean up the component list.
		protected override void Dispose(bool Disposing)
		{
			// Managed components are released only on an explicit dispose, not during
			// finalization, before the base form cleans up its controls.
			if (Disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		/// <summary>
		/// Builds two group boxes, each holding a path box with a browse button beside it. Setting
		/// AllowDrop on both path boxes enables the drag handlers, and making Run the AcceptButton
		/// means Enter starts the analysis.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.tt = new ToolTip(components);
			this.fraDatFile = new GroupBox();
			this.btnDataFile = new Button();
			this.txtFile = new TextBox();
			this.fraOutputFile = new GroupBox();
			this.btnOutputFile = new Button();
			this.txtOFile = new TextBox();
			this.btnClose = new Button();
			this.btnRun = new Button();
			this.helpProvider1 = new HelpProvider();
			this.fraDatFile.SuspendLayout();
			this.fraOutputFile.SuspendLayout();
			this.SuspendLayout();
			this.fraDatFile.BackColor = System.Drawing.SystemColors.Control;
			this.fraDatFile.Controls.Add(this.btnDataFile);
			this.fraDatFile.Controls.Add(this.txtFile);
			this.fraDatFile.Font = new Font("Arial", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.fraDatFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraDatFile.Location = new System.Drawing.Point(16, 16);
			this.fraDatFile.Name = "fraDatFile";
			this.fraDatFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraDatFile.Size = new System.Drawing.Size(405, 50);
			this.fraDatFile.TabIndex = 4;
			this.fraDatFile.TabStop = false;
			this.fraDatFile.Text = "Data File";
			this.btnDataFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnDataFile.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDataFile.FlatAppearance.MouseOverBackColor = Color.Orange;
			this.btnDataFile.FlatStyle = FlatStyle.Flat;
			this.btnDataFile.Font = new System.Drawing.Font("Arial", 7, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.btnDataFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDataFile.Location = new System.Drawing.Point(366, 18);
			this.btnDataFile.Name = "btnDataFile";
			this.btnDataFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnDataFile.Size = new System.Drawing.Size(30, 22);
			this.btnDataFile.TabIndex = 6;
			this.btnDataFile.Text = "…";
			this.btnDataFile.UseVisualStyleBackColor = false;
			this.btnDataFile.Click += new System.EventHandler(this.btnDataFile_Click);
			this.txtFile.AcceptsReturn = true;
			this.txtFile.AllowDrop = true;
			this.txtFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtFile.BorderStyle = BorderStyle.FixedSingle;
			this.txtFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtFile.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFile.Location = new System.Drawing.Point(8, 18);
			this.txtFile.MaxLength = 0;
			this.txtFile.Name = "txtFile";
			this.txtFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtFile.Size = new System.Drawing.Size(350, 22);
			this.txtFile.TabIndex = 5;
			this.txtFile.DragDrop += new DragEventHandler(this.txtFile_DragDrop);
			this.txtFile.DragEnter += new DragEventHandler(this.txtFile_DragEnter);
			this.txtFile.MouseHover += new System.EventHandler(this.txtFile_MouseHover);
			this.fraOutputFile.BackColor = System.Drawing.SystemColors.Control;
			this.fraOutputFile.Controls.Add(this.btnOutputFile);
			this.fraOutputFile.Controls.Add(this.txtOFile);
			this.fraOutputFile.Font = new System.Drawing.Font("Arial", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.fraOutputFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraOutputFile.Location = new System.Drawing.Point(16, 72);
			this.fraOutputFile.Name = "fraOutputFile";
			this.fraOutputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraOutputFile.Size = new System.Drawing.Size(405, 50);
			this.fraOutputFile.TabIndex = 1;
			this.fraOutputFile.TabStop = false;
			this.fraOutputFile.Text = "Output File";
			this.btnOutputFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnOutputFile.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOutputFile.FlatAppearance.MouseOverBackColor = Color.Orange;
			this.btnOutputFile.FlatStyle = FlatStyle.Flat;
			this.btnOutputFile.Font = new System.Drawing.Font("Arial", 7, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.btnOutputFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOutputFile.Location = new System.Drawing.Point(366, 16);
			this.btnOutputFile.Name = "btnOutputFile";
			this.btnOutputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOutputFile.Size = new System.Drawing.Size(30, 22);
			this.btnOutputFile.TabIndex = 3;
			this.btnOutputFile.Text = "...";
			this.btnOutputFile.UseVisualStyleBackColor = false;
			this.btnOutputFile.Click += new System.EventHandler(this.btnOutputFile_Click);
			this.txtOFile.AcceptsReturn = true;
			this.txtOFile.AllowDrop = true;
			this.txtOFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtOFile.BorderStyle = BorderStyle.FixedSingle;
			this.txtOFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtOFile.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtOFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtOFile.Location = new System.Drawing.Point(8, 16);
			this.txtOFile.MaxLength = 0;
			this.txtOFile.Name = "txtOFile";
			this.txtOFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtOFile.Size = new System.Drawing.Size(350, 22);
			this.txtOFile.TabIndex = 2;
			this.txtOFile.DragDrop += new DragEventHandler(this.txtOFile_DragDrop);
			this.txtOFile.DragEnter += new DragEventHandler(this.txtOFile_DragEnter);
			this.txtOFile.MouseHover += new System.EventHandler(this.txtOFile_MouseHover);
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClose.FlatAppearance.MouseOverBackColor = Color.Orange;
			this.btnClose.FlatStyle = FlatStyle.Flat;
			this.btnClose.Font = new System.Drawing.Font("Arial", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(324, 146);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(95, 25);
			this.btnClose.TabIndex = 11;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.btnRun.BackColor = System.Drawing.SystemColors.Control;
			this.btnRun.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRun.FlatAppearance.MouseOverBackColor = Color.Orange;
			this.btnRun.FlatStyle = FlatStyle.Flat;
			this.btnRun.Font = new System.Drawing.Font("Arial", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRun.Location = new System.Drawing.Point(223, 146);
			this.btnRun.Name = "btnRun";
			this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRun.Size = new System.Drawing.Size(95, 25);
			this.btnRun.TabIndex = 10;
			this.btnRun.Text = "Run";
			this.btnRun.UseVisualStyleBackColor = false;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			this.helpProvider1.HelpNamespace = "";
			this.AcceptButton = this.btnRun;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(511, 250);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.fraDatFile);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.fraOutputFile);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Arial", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, "");
			this.helpProvider1.SetHelpString(this, "300");
			this.Location = new System.Drawing.Point(184, 250);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAnalyzeGEV";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "GEV Analysis";
			this.FormClosed += new FormClosedEventHandler(this.frmAnalyzeGEV_FormClosed);
			this.Load += new System.EventHandler(this.frmAnalyzeGEV_Load);
			this.fraDatFile.ResumeLayout(false);
			this.fraDatFile.PerformLayout();
			this.fraOutputFile.ResumeLayout(false);
			this.fraOutputFile.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Opens an open-file dialog that starts from whatever path is already typed in the input
		/// box, allowing a single file only.
		/// </summary>
		private void btnDataFile_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			try {
				DisplayData.MultiSelect = false;
				DisplayData.TitleDialog = "Select File";
				DisplayData.Filter = "Data files|*.dat|All files|*.*";
                DisplayData.FileName = txtFile.Text.Trim();
                // DisplayData writes the chosen path into whichever box is assigned here. Because
                // the setting is shared, it is reset on every click.
                DisplayData.TxtBox = txtFile;
				DisplayData.ShowDialog();

			} catch (System.Exception e) {
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Works like the input browse handler but uses a save dialog, so the output file may be a
		/// new name.
		/// </summary>
		private void btnOutputFile_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			try {
                DisplayData.MultiSelect = false;
				DisplayData.TitleDialog = "Save output as";
				DisplayData.Filter = "Output|*.out|All files|*.*";
                DisplayData.FileName = txtOFile.Text.Trim();
                DisplayData.TxtBox = txtOFile;
				// Any exception from the dialog is reported in a message box rather than escaping
				// the click handler.
				DisplayData.ShowDialogSave();

			} catch (System.Exception e) {
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}

		private void btnRun_Click(System.Object sender, System.EventArgs e)
		{
			// Both flags start false, so the analysis runs only when both checks explicitly return
			// true.
			bool ifileexist = false;
			bool ofileexist = false;
			ArrayList fnames = new ArrayList();

			try {
				// *** CHECKS IF FILE(S) EXIST
				ifileexist = DisplayData.FileExists(txtFile.Text.Trim());
				// The output file is checked only when the input file passes. When either check
				// fails, nothing runs and this method shows no message of its own.
				if (ifileexist) {
					ofileexist = DisplayData.FileExist(txtOFile.Text.Trim());
				}

				// If the input check fails, ofileexist keeps its false default, so this condition
				// cannot pass on the output check alone.
				if (ifileexist & ofileexist) {
						// *** CHECK IF INPUT AND OUTPUT FILE NAMES ARE THE SAME
						fnames.Clear();
						// The input name is added first and the output name second, which is the
						// order the comparison routine receives.
						fnames.Add(txtFile.Text.Trim());
						fnames.Add(txtOFile.Text.Trim());

						// The routine returns false when the two names differ, and only then does
						// the analysis run.
						bool result_compare = DisplayData.Compare_OP_IP_FileNames(fnames, 1, 1);
						if (!result_compare) {
							// *SAVE PATH(S) TO REGISTRY
							RegistryHelper.SaveSetting("GetGEV", "ifile", txtFile.Text);
							RegistryHelper.SaveSetting("GetGEV", "ofile", txtOFile.Text);

							// This pumps pending window messages before the long native call
							// blocks the UI thread.
							Application.DoEvents();
							// The status label turns orange and shows "processing..." until the
							// native call returns.
							toolStripLbl.BackColor = System.Drawing.Color.Orange;
							toolStripLbl.Text = "processing...";
							this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            //' CALL SUBROUTINE IN DLL
                            NativeLibrary.LoadFortranLib();
                            // The path lengths are passed as separate arguments because the native
                            // routine takes each string's length alongside it. They must come from
                            // the same untrimmed text that is passed as the path.
                            Win32API.GETGEV(txtFile.Text, txtOFile.Text, txtFile.Text.Length, txtOFile.Text.Length);
                            // The library is freed straight after the call, so each Run loads it
                            // again.
                            NativeLibrary.FreeFortranLib();
                            // This processes messages queued during the blocking call before the
                            // cursor and status are restored.
                            Application.DoEvents();
							this.Cursor = System.Windows.Forms.Cursors.Default;
							// The status label is left showing the output path once the run
							// finishes.
							toolStripLbl.Text = "Results in " + this.txtOFile.Text;

								// DisplayData receives the header, owner form and output path,
								// then ShowData opens the results of this run.
								DisplayData.HeaderText = "Output";

								// DisplayData keeps shared settings, so the owner form and output
								// path are set before every ShowData call.
								DisplayData.ThisForm = this;
								DisplayData.OutputFilePath = txtOFile.Text;
								DisplayData.ShowData();
						} else {
                            System.Windows.Forms.MessageBox.Show("Input/Output file names cannot be same.", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
				}
            } catch (System.AccessViolationException ex) {
                string msg = string.Format("Fortran call failed {0} ",ex.Message);
                System.Windows.Forms.MessageBox.Show(msg,"NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } catch (System.DllNotFoundException DllNotFoundEx){
				System.Windows.Forms.MessageBox.Show(DllNotFoundEx.Message,
                "NetSTORM",MessageBoxButtons.OK,MessageBoxIcon.Warning);

			} catch (System.EntryPointNotFoundException ExEntry) {
                System.Windows.Forms.MessageBox.Show(ExEntry.Message,
                    "NetSTORM", MessageBoxButtons.OK,MessageBoxIcon.Warning);

            } catch (NetSTORMIOException ExIO) {
                System.Windows.Forms.MessageBox.Show(ExIO.Message,
                    "NetSTORM", MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
		}

		private void btnClose_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Close();
		}

		private void frmAnalyzeGEV_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Ties this form's help to its own help topic ID before the help parameters are
            // applied.
            HelpSettings.InitParams(this, this.helpProvider1, Global.HelpIDAnalyzeGEVAnalysis);
            HelpSettings.SetHelpParams();

            // The scratch directory from the options settings becomes the folder for the default
            // output file.
            string TempDir = RegistryHelper.GetSetting("Options", "ScratchDir", null);
            this.txtFile.Text = RegistryHelper.GetSetting("GetGEV", "ifile", null);
            this.txtOFile.Text = RegistryHelper.GetSetting("GetGEV", "ofile", TempDir + "\\GEV.out");
            
            // After this branch, the output box holds either the scratch directory followed by
            // GEV.out or the fixed C:\Temp\GEV.out. Either value replaces the one just read from
            // the registry.
            if (TempDir != "") {
                txtOFile.Text = TempDir + "\\GEV.out";
            }
            else {
                txtOFile.Text = "C:\\Temp\\GEV.out";
            }

            // Focus starts in the input box, since that is the first field the user fills in.
            this.txtFile.Focus();
        }

		private void txtFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The tooltip repeats the full path, which can be longer than the visible box.
            tt.SetToolTip(txtFile, txtFile.Text);
		}

		/// <summary>
		/// Both path boxes hand drag-enter to the shared helper, so both accept drops in the same
		/// way.
		/// </summary>
		private void txtFile_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			DisplayData.DragEnter(sender, e);
		}

		private void txtFile_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
            // The drop target is set before DragDrop runs so the dropped path lands in this box
            // and not the one used last.
            DisplayData.TxtBox = txtFile;
            DisplayData.DragDrop(sender, e);
		}

		/// <summary>
		/// The output box is made the target before the drop is handled, as in the input box's drop
		/// handler.
		/// </summary>
		private void txtOFile_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
            DisplayData.TxtBox = txtOFile;
			DisplayData.DragDrop(sender, e);
		}

		private void txtOFile_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			DisplayData.DragEnter(sender, e);
		}

		private void txtOFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The full output path is shown on hover, as for the input box.
            tt.SetToolTip(txtOFile, txtOFile.Text);
		}

		/// <summary>
		/// Closing with the Close button or the window frame both reach this handler, because
		/// btnClose only calls Close.
		/// </summary>
		private void frmAnalyzeGEV_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// The status label is returned to its idle text when this dialog closes.
			toolStripLbl.Text = "";
			toolStripLbl.Text = "Status";
		}

	}
}

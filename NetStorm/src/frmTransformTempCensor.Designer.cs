using System;
using System.Drawing;
using System.Windows.Forms;

namespace NetStorm
{
	internal partial class frmTransformTempCensor
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip tt;
		private System.Windows.Forms.RadioButton optTempParamMin;
		private System.Windows.Forms.RadioButton optTempParamMax;
		private System.Windows.Forms.RadioButton optTempParamAvg;
		public System.Windows.Forms.GroupBox fraTempParam;
		public System.Windows.Forms.TextBox txtPrecipFile;
		public System.Windows.Forms.Button btnPrec;
		public System.Windows.Forms.GroupBox FraMaxfile;
		public System.Windows.Forms.Button btnTemp;
		public System.Windows.Forms.TextBox TempFile;
		public System.Windows.Forms.GroupBox FraMinFile;
		public System.Windows.Forms.Button btnOutput;
		public System.Windows.Forms.TextBox txtOFile;
		public System.Windows.Forms.GroupBox Frame2;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.ComboBox cmbTemp;

		[System.Diagnostics.DebuggerNonUserCode]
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

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tt = new System.Windows.Forms.ToolTip(this.components);
			this.fraTempParam = new System.Windows.Forms.GroupBox();
			this.optTempParamMin = new System.Windows.Forms.RadioButton();
			this.optTempParamMax = new System.Windows.Forms.RadioButton();
			this.optTempParamAvg = new System.Windows.Forms.RadioButton();
			this.FraMaxfile = new System.Windows.Forms.GroupBox();
			this.txtPrecipFile = new System.Windows.Forms.TextBox();
			this.btnPrec = new System.Windows.Forms.Button();
			this.FraMinFile = new System.Windows.Forms.GroupBox();
			this.btnTemp = new System.Windows.Forms.Button();
			this.TempFile = new System.Windows.Forms.TextBox();
			this.Frame2 = new System.Windows.Forms.GroupBox();
			this.btnOutput = new System.Windows.Forms.Button();
			this.txtOFile = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnRun = new System.Windows.Forms.Button();
			this.cmbTemp = new System.Windows.Forms.ComboBox();
			this.fraTempParam.SuspendLayout();
			this.FraMaxfile.SuspendLayout();
			this.FraMinFile.SuspendLayout();
			this.Frame2.SuspendLayout();
			this.SuspendLayout();
			// 
			// fraTempParam
			// 
			this.fraTempParam.BackColor = System.Drawing.SystemColors.Control;
			this.fraTempParam.Controls.Add(this.optTempParamMin);
			this.fraTempParam.Controls.Add(this.optTempParamMax);
			this.fraTempParam.Controls.Add(this.optTempParamAvg);
			this.fraTempParam.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fraTempParam.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraTempParam.Location = new System.Drawing.Point(17, 16);
			this.fraTempParam.Name = "fraTempParam";
			this.fraTempParam.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraTempParam.Size = new System.Drawing.Size(287, 50);
			this.fraTempParam.TabIndex = 11;
			this.fraTempParam.TabStop = false;
			this.fraTempParam.Text = "Temperature Parameter";
			// 
			// optTempParamMin
			// 
			this.optTempParamMin.BackColor = System.Drawing.SystemColors.Control;
			this.optTempParamMin.Cursor = System.Windows.Forms.Cursors.Default;
			this.optTempParamMin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optTempParamMin.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.optTempParamMin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optTempParamMin.Location = new System.Drawing.Point(194, 16);
			this.optTempParamMin.Name = "optTempParamMin";
			this.optTempParamMin.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optTempParamMin.Size = new System.Drawing.Size(75, 18);
			this.optTempParamMin.TabIndex = 14;
			this.optTempParamMin.TabStop = true;
			this.optTempParamMin.Text = "Minimum";
			this.optTempParamMin.UseVisualStyleBackColor = false;
			this.optTempParamMin.CheckedChanged += new System.EventHandler(this.optTempParamMin_CheckedChanged);
			// 
			// optTempParamMax
			// 
			this.optTempParamMax.BackColor = System.Drawing.SystemColors.Control;
			this.optTempParamMax.Cursor = System.Windows.Forms.Cursors.Default;
			this.optTempParamMax.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optTempParamMax.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.optTempParamMax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optTempParamMax.Location = new System.Drawing.Point(98, 16);
			this.optTempParamMax.Name = "optTempParamMax";
			this.optTempParamMax.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optTempParamMax.Size = new System.Drawing.Size(90, 18);
			this.optTempParamMax.TabIndex = 13;
			this.optTempParamMax.TabStop = true;
			this.optTempParamMax.Text = "Maximum";
			this.optTempParamMax.UseVisualStyleBackColor = false;
			this.optTempParamMax.CheckedChanged += new System.EventHandler(this.optTempParamMax_CheckedChanged);
			// 
			// optTempParamAvg
			// 
			this.optTempParamAvg.BackColor = System.Drawing.SystemColors.Control;
			this.optTempParamAvg.Checked = true;
			this.optTempParamAvg.Cursor = System.Windows.Forms.Cursors.Default;
			this.optTempParamAvg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optTempParamAvg.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.optTempParamAvg.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optTempParamAvg.Location = new System.Drawing.Point(10, 16);
			this.optTempParamAvg.Name = "optTempParamAvg";
			this.optTempParamAvg.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optTempParamAvg.Size = new System.Drawing.Size(69, 19);
			this.optTempParamAvg.TabIndex = 12;
			this.optTempParamAvg.TabStop = true;
			this.optTempParamAvg.Text = "Average";
			this.optTempParamAvg.UseVisualStyleBackColor = false;
			this.optTempParamAvg.CheckedChanged += new System.EventHandler(this.optTempParamAvg_CheckedChanged);
			// 
			// FraMaxfile
			// 
			this.FraMaxfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.FraMaxfile.BackColor = System.Drawing.SystemColors.Control;
			this.FraMaxfile.Controls.Add(this.txtPrecipFile);
			this.FraMaxfile.Controls.Add(this.btnPrec);
			this.FraMaxfile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FraMaxfile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FraMaxfile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FraMaxfile.Location = new System.Drawing.Point(16, 72);
			this.FraMaxfile.Name = "FraMaxfile";
			this.FraMaxfile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FraMaxfile.Size = new System.Drawing.Size(478, 50);
			this.FraMaxfile.TabIndex = 8;
			this.FraMaxfile.TabStop = false;
			this.FraMaxfile.Text = "Precipitation File";
			// 
			// txtPrecipFile
			// 
			this.txtPrecipFile.AcceptsReturn = true;
			this.txtPrecipFile.AllowDrop = true;
			this.txtPrecipFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPrecipFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtPrecipFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPrecipFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtPrecipFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPrecipFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPrecipFile.Location = new System.Drawing.Point(12, 16);
			this.txtPrecipFile.MaxLength = 0;
			this.txtPrecipFile.Name = "txtPrecipFile";
			this.txtPrecipFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtPrecipFile.Size = new System.Drawing.Size(423, 21);
			this.txtPrecipFile.TabIndex = 10;
			this.txtPrecipFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPrecipFile_DragDrop);
			this.txtPrecipFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPrecipFile_DragEnter);
			this.txtPrecipFile.MouseHover += new System.EventHandler(this.txtPrecipFile_MouseHover);
			// 
			// btnPrec
			// 
			this.btnPrec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrec.BackColor = System.Drawing.SystemColors.Control;
			this.btnPrec.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnPrec.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnPrec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrec.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnPrec.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPrec.Location = new System.Drawing.Point(441, 16);
			this.btnPrec.Name = "btnPrec";
			this.btnPrec.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnPrec.Size = new System.Drawing.Size(30, 22);
			this.btnPrec.TabIndex = 9;
			this.btnPrec.Text = "…";
			this.btnPrec.UseVisualStyleBackColor = false;
			this.btnPrec.Click += new System.EventHandler(this.btnPrec_Click);
			// 
			// FraMinFile
			// 
			this.FraMinFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.FraMinFile.BackColor = System.Drawing.SystemColors.Control;
			this.FraMinFile.Controls.Add(this.btnTemp);
			this.FraMinFile.Controls.Add(this.TempFile);
			this.FraMinFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FraMinFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FraMinFile.Location = new System.Drawing.Point(16, 132);
			this.FraMinFile.Name = "FraMinFile";
			this.FraMinFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FraMinFile.Size = new System.Drawing.Size(478, 50);
			this.FraMinFile.TabIndex = 4;
			this.FraMinFile.TabStop = false;
			this.FraMinFile.Text = "Temperature File";
			// 
			// btnTemp
			// 
			this.btnTemp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTemp.BackColor = System.Drawing.SystemColors.Control;
			this.btnTemp.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnTemp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnTemp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnTemp.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTemp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnTemp.Location = new System.Drawing.Point(441, 16);
			this.btnTemp.Name = "btnTemp";
			this.btnTemp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnTemp.Size = new System.Drawing.Size(30, 22);
			this.btnTemp.TabIndex = 6;
			this.btnTemp.Text = "…";
			this.btnTemp.UseVisualStyleBackColor = false;
			this.btnTemp.Click += new System.EventHandler(this.btnTemp_Click);
			// 
			// TempFile
			// 
			this.TempFile.AcceptsReturn = true;
			this.TempFile.AllowDrop = true;
			this.TempFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TempFile.BackColor = System.Drawing.SystemColors.Window;
			this.TempFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TempFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.TempFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TempFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TempFile.Location = new System.Drawing.Point(12, 16);
			this.TempFile.MaxLength = 0;
			this.TempFile.Name = "TempFile";
			this.TempFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.TempFile.Size = new System.Drawing.Size(423, 21);
			this.TempFile.TabIndex = 5;
			this.TempFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.TempFile_DragDrop);
			this.TempFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.TempFile_DragEnter);
			this.TempFile.MouseHover += new System.EventHandler(this.TempFile_MouseHover);
			// 
			// Frame2
			// 
			this.Frame2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.Frame2.BackColor = System.Drawing.SystemColors.Control;
			this.Frame2.Controls.Add(this.btnOutput);
			this.Frame2.Controls.Add(this.txtOFile);
			this.Frame2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.Location = new System.Drawing.Point(16, 192);
			this.Frame2.Name = "Frame2";
			this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame2.Size = new System.Drawing.Size(478, 50);
			this.Frame2.TabIndex = 1;
			this.Frame2.TabStop = false;
			this.Frame2.Text = "Output File";
			// 
			// btnOutput
			// 
			this.btnOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOutput.BackColor = System.Drawing.SystemColors.Control;
			this.btnOutput.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOutput.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnOutput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOutput.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOutput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOutput.Location = new System.Drawing.Point(441, 16);
			this.btnOutput.Name = "btnOutput";
			this.btnOutput.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOutput.Size = new System.Drawing.Size(30, 22);
			this.btnOutput.TabIndex = 3;
			this.btnOutput.Text = "...";
			this.btnOutput.UseVisualStyleBackColor = false;
			this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
			// 
			// txtOFile
			// 
			this.txtOFile.AcceptsReturn = true;
			this.txtOFile.AllowDrop = true;
			this.txtOFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtOFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtOFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtOFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtOFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtOFile.Location = new System.Drawing.Point(12, 16);
			this.txtOFile.MaxLength = 0;
			this.txtOFile.Name = "txtOFile";
			this.txtOFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtOFile.Size = new System.Drawing.Size(423, 21);
			this.txtOFile.TabIndex = 2;
			this.txtOFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtOFile_DragDrop);
			this.txtOFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtOFile_DragEnter);
			this.txtOFile.MouseHover += new System.EventHandler(this.txtOFile_MouseHover);
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(311, 30);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(19, 20);
			this.Label1.TabIndex = 17;
			this.Label1.Text = "<";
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
			this.btnClose.Location = new System.Drawing.Point(399, 344);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(95, 25);
			this.btnClose.TabIndex = 19;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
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
			this.btnRun.Location = new System.Drawing.Point(298, 344);
			this.btnRun.Name = "btnRun";
			this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRun.Size = new System.Drawing.Size(95, 25);
			this.btnRun.TabIndex = 18;
			this.btnRun.Text = "Run";
			this.btnRun.UseVisualStyleBackColor = false;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// cmbTemp
			// 
			this.cmbTemp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbTemp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbTemp.FormattingEnabled = true;
			this.cmbTemp.Location = new System.Drawing.Point(336, 27);
			this.cmbTemp.Name = "cmbTemp";
			this.cmbTemp.Size = new System.Drawing.Size(78, 24);
			this.cmbTemp.TabIndex = 20;
			// 
			// frmTransformTempCensor
			// 
			this.AcceptButton = this.btnRun;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(509, 387);
			this.Controls.Add(this.cmbTemp);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.fraTempParam);
			this.Controls.Add(this.FraMaxfile);
			this.Controls.Add(this.FraMinFile);
			this.Controls.Add(this.Frame2);
			this.Controls.Add(this.Label1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(184, 250);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTransformTempCensor";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Censor Precipitation by Temperature";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTransformTempCensor_FormClosed);
			this.Load += new System.EventHandler(this.frmTransformTempCensor_Load);
			this.fraTempParam.ResumeLayout(false);
			this.FraMaxfile.ResumeLayout(false);
			this.FraMaxfile.PerformLayout();
			this.FraMinFile.ResumeLayout(false);
			this.FraMinFile.PerformLayout();
			this.Frame2.ResumeLayout(false);
			this.Frame2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

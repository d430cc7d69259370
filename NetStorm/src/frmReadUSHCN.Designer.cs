namespace NetStorm
{
    partial class frmReadUSHCN : System.Windows.Forms.Form
    {

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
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

        public System.Windows.Forms.RadioButton optDaily;


        public System.Windows.Forms.RadioButton optMonthlyFileNet;

        public System.Windows.Forms.GroupBox fraDataType;
        public System.Windows.Forms.TextBox txtState;
        public System.Windows.Forms.TextBox txtDatFile;
        public System.Windows.Forms.GroupBox FraDatFile;
        public System.Windows.Forms.Label lblState;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button btnRun;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnInputFile;
        public System.Windows.Forms.RadioButton optMonthly;
        private System.Windows.Forms.HelpProvider helpProvider1;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tt = new System.Windows.Forms.ToolTip(this.components);

            this.fraDataType = new System.Windows.Forms.GroupBox();

            this.optDaily = new System.Windows.Forms.RadioButton();
            this.optMonthly = new System.Windows.Forms.RadioButton();
            this.optMonthlyFileNet = new System.Windows.Forms.RadioButton();
            this.txtState = new System.Windows.Forms.TextBox();
            this.FraDatFile = new System.Windows.Forms.GroupBox();
            this.btnInputFile = new System.Windows.Forms.Button();
            this.txtDatFile = new System.Windows.Forms.TextBox();
            this.lblState = new System.Windows.Forms.Label();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.fraDataType.SuspendLayout();
            this.FraDatFile.SuspendLayout();
            this.SuspendLayout();

            // 
            // fraDataType
            // 
            this.fraDataType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.fraDataType.BackColor = System.Drawing.SystemColors.Control;
            this.fraDataType.Controls.Add(this.optDaily);
            this.fraDataType.Controls.Add(this.optMonthly);
            this.fraDataType.Controls.Add(this.optMonthlyFileNet);
            this.fraDataType.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fraDataType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraDataType.Location = new System.Drawing.Point(13, 103);
            this.fraDataType.Name = "fraDataType";
            this.fraDataType.Padding = new System.Windows.Forms.Padding(0);
            this.fraDataType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraDataType.Size = new System.Drawing.Size(481, 50);
            this.fraDataType.TabIndex = 7;
            this.fraDataType.TabStop = false;
            this.fraDataType.Tag = "4";
            this.fraDataType.Text = "Data type";
            this.fraDataType.Visible = false;
            // 
            // optDaily
            // 
            this.optDaily.BackColor = System.Drawing.SystemColors.Control;
            this.optDaily.Cursor = System.Windows.Forms.Cursors.Default;
            this.optDaily.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optDaily.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optDaily.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optDaily.Location = new System.Drawing.Point(19, 17);
            this.optDaily.Name = "optDaily";
            this.optDaily.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optDaily.Size = new System.Drawing.Size(76, 30);
            this.optDaily.TabIndex = 10;
            this.optDaily.TabStop = true;
            this.optDaily.Tag = "D";
            this.optDaily.Text = "Daily";
            this.optDaily.UseVisualStyleBackColor = false;
            this.optDaily.CheckedChanged += new System.EventHandler(this.optDaily_CheckedChanged);
            // 
            // optMonthly
            // 
            this.optMonthly.BackColor = System.Drawing.SystemColors.Control;
            this.optMonthly.Checked = true;
            this.optMonthly.Cursor = System.Windows.Forms.Cursors.Default;
            this.optMonthly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optMonthly.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optMonthly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optMonthly.Location = new System.Drawing.Point(132, 17);
            this.optMonthly.Name = "optMonthly";
            this.optMonthly.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optMonthly.Size = new System.Drawing.Size(94, 30);
            this.optMonthly.TabIndex = 9;
            this.optMonthly.TabStop = true;
            this.optMonthly.Tag = "M";
            this.optMonthly.Text = "Monthly areal-edited";
            this.optMonthly.UseVisualStyleBackColor = false;
            this.optMonthly.CheckedChanged += new System.EventHandler(this.optMonthly_CheckedChanged);
            // 
            // optMonthlyFileNet
            // 
            this.optMonthlyFileNet.BackColor = System.Drawing.SystemColors.Control;
            this.optMonthlyFileNet.Cursor = System.Windows.Forms.Cursors.Default;
            this.optMonthlyFileNet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optMonthlyFileNet.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optMonthlyFileNet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optMonthlyFileNet.Location = new System.Drawing.Point(261, 17);
            this.optMonthlyFileNet.Name = "optMonthlyFileNet";
            this.optMonthlyFileNet.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optMonthlyFileNet.Size = new System.Drawing.Size(122, 30);
            this.optMonthlyFileNet.TabIndex = 8;
            this.optMonthlyFileNet.TabStop = true;
            this.optMonthlyFileNet.Tag = "A";
            this.optMonthlyFileNet.Text = "Monthly FILNET";
            this.optMonthlyFileNet.UseVisualStyleBackColor = false;
            this.optMonthlyFileNet.CheckedChanged += new System.EventHandler(this.optMonthlyFileNet_CheckedChanged);
            // 
            // txtState
            // 
            this.txtState.AcceptsReturn = true;
            this.txtState.BackColor = System.Drawing.SystemColors.Window;
            this.txtState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtState.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtState.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtState.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtState.Location = new System.Drawing.Point(143, 7);
            this.txtState.MaxLength = 0;
            this.txtState.Name = "txtState";
            this.txtState.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtState.Size = new System.Drawing.Size(77, 21);
            this.txtState.TabIndex = 5;
            this.txtState.Validating += new System.ComponentModel.CancelEventHandler(this.txtState_Validating);
            // 
            // FraDatFile
            // 
            this.FraDatFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.FraDatFile.BackColor = System.Drawing.SystemColors.Control;
            this.FraDatFile.Controls.Add(this.btnInputFile);
            this.FraDatFile.Controls.Add(this.txtDatFile);
            this.FraDatFile.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FraDatFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FraDatFile.Location = new System.Drawing.Point(13, 38);
            this.FraDatFile.Name = "FraDatFile";
            this.FraDatFile.Padding = new System.Windows.Forms.Padding(0);
            this.FraDatFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.FraDatFile.Size = new System.Drawing.Size(481, 50);
            this.FraDatFile.TabIndex = 2;
            this.FraDatFile.TabStop = false;
            this.FraDatFile.Text = "Input File";
            // 
            // btnInputFile
            // 
            this.btnInputFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnInputFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnInputFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnInputFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnInputFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInputFile.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.btnInputFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnInputFile.Location = new System.Drawing.Point(439, 18);
            this.btnInputFile.Name = "btnInputFile";
            this.btnInputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnInputFile.Size = new System.Drawing.Size(30, 22);
            this.btnInputFile.TabIndex = 10;
            this.btnInputFile.Text = "…";
            this.btnInputFile.UseVisualStyleBackColor = false;
            this.btnInputFile.Click += new System.EventHandler(this.btnInputFile_Click);

            // 
            // txtDatFile
            // 
            this.txtDatFile.AcceptsReturn = true;
            this.txtDatFile.AllowDrop = true;
            this.txtDatFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDatFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtDatFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDatFile.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDatFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDatFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDatFile.Location = new System.Drawing.Point(9, 18);
            this.txtDatFile.MaxLength = 0;
            this.txtDatFile.Name = "txtDatFile";
            this.txtDatFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDatFile.Size = new System.Drawing.Size(426, 22);
            this.txtDatFile.TabIndex = 4;
            this.txtDatFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDatFile_DragDrop);
            this.txtDatFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtDatFile_DragEnter);
            this.txtDatFile.MouseHover += new System.EventHandler(this.txtDatFile_MouseHover);
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.BackColor = System.Drawing.SystemColors.Control;
            this.lblState.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblState.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblState.Location = new System.Drawing.Point(12, 9);
            this.lblState.Name = "lblState";
            this.lblState.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblState.Size = new System.Drawing.Size(105, 15);
            this.lblState.TabIndex = 6;
            this.lblState.Text = "State postal code:";
            // 
            // btnRun
            // 
            this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRun.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRun.Location = new System.Drawing.Point(303, 103);
            this.btnRun.Name = "btnRun";
            this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRun.Size = new System.Drawing.Size(95, 25);
            this.btnRun.TabIndex = 8;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(404, 103);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(95, 25);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmReadUSHCN
            // 
            this.AcceptButton = this.btnRun;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(515, 144);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.fraDataType);
            this.Controls.Add(this.txtState);
            this.Controls.Add(this.FraDatFile);
            this.Controls.Add(this.lblState);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpButton = true;
            this.helpProvider1.SetHelpString(this, "10052");
            this.Location = new System.Drawing.Point(328, 278);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReadUSHCN";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Read GHCN data";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmReadUSHCN_FormClosed);
            this.Load += new System.EventHandler(this.frmUSHCN_Load);
            this.fraDataType.ResumeLayout(false);
            this.FraDatFile.ResumeLayout(false);
            this.FraDatFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

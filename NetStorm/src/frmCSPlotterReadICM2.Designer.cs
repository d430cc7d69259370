namespace NetStorm
{
    partial class frmCSPlotterReadICM2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonRun = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxDatabase = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.textBoxCsv = new System.Windows.Forms.TextBox();
            this.txtCsvFile4 = new System.Windows.Forms.TextBox();
            this.txtCsvFile3 = new System.Windows.Forms.TextBox();
            this.txtCsvFile2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.fraUnits = new System.Windows.Forms.GroupBox();
            this.radgpm = new System.Windows.Forms.RadioButton();
            this.radmgd = new System.Windows.Forms.RadioButton();
            this.radcfs = new System.Windows.Forms.RadioButton();
            this.chkOverwrite = new System.Windows.Forms.CheckBox();
            this.chkUseGenericName = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.fraUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRun
            // 
            this.buttonRun.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRun.Location = new System.Drawing.Point(1047, 220);
            this.buttonRun.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(122, 37);
            this.buttonRun.TabIndex = 0;
            this.buttonRun.Text = "Run";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click_1);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxDatabase);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(18, 382);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox1.Size = new System.Drawing.Size(954, 80);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Database (Gages table must be populated with junction inverts)";
            this.groupBox1.Visible = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // textBoxDatabase
            // 
            this.textBoxDatabase.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxDatabase.Location = new System.Drawing.Point(12, 43);
            this.textBoxDatabase.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.Size = new System.Drawing.Size(888, 28);
            this.textBoxDatabase.TabIndex = 2;
            this.textBoxDatabase.TextChanged += new System.EventHandler(this.textBoxDatabase_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.AutoSize = true;
            this.groupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox2.Controls.Add(this.button3);
            this.groupBox2.Controls.Add(this.textBoxCsv);
            this.groupBox2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(15, 111);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox2.Size = new System.Drawing.Size(1215, 96);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select ICM depnod.csv file";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(1162, 31);
            this.button3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(45, 34);
            this.button3.TabIndex = 4;
            this.button3.Text = "…";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // textBoxCsv
            // 
            this.textBoxCsv.Location = new System.Drawing.Point(9, 32);
            this.textBoxCsv.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textBoxCsv.Name = "textBoxCsv";
            this.textBoxCsv.Size = new System.Drawing.Size(1142, 28);
            this.textBoxCsv.TabIndex = 2;
            // 
            // txtCsvFile4
            // 
            this.txtCsvFile4.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtCsvFile4.Location = new System.Drawing.Point(24, 571);
            this.txtCsvFile4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtCsvFile4.Name = "txtCsvFile4";
            this.txtCsvFile4.Size = new System.Drawing.Size(1142, 26);
            this.txtCsvFile4.TabIndex = 7;
            this.txtCsvFile4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCsvFile4.Visible = false;
            // 
            // txtCsvFile3
            // 
            this.txtCsvFile3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtCsvFile3.Location = new System.Drawing.Point(24, 534);
            this.txtCsvFile3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtCsvFile3.Name = "txtCsvFile3";
            this.txtCsvFile3.Size = new System.Drawing.Size(1142, 26);
            this.txtCsvFile3.TabIndex = 6;
            this.txtCsvFile3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCsvFile3.Visible = false;
            // 
            // txtCsvFile2
            // 
            this.txtCsvFile2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtCsvFile2.Location = new System.Drawing.Point(24, 495);
            this.txtCsvFile2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtCsvFile2.Name = "txtCsvFile2";
            this.txtCsvFile2.Size = new System.Drawing.Size(1142, 26);
            this.txtCsvFile2.TabIndex = 5;
            this.txtCsvFile2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCsvFile2.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(15, 571);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(675, 19);
            this.textBox1.TabIndex = 4;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // fraUnits
            // 
            this.fraUnits.BackColor = System.Drawing.SystemColors.ControlLight;
            this.fraUnits.Controls.Add(this.radgpm);
            this.fraUnits.Controls.Add(this.radmgd);
            this.fraUnits.Controls.Add(this.radcfs);
            this.fraUnits.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fraUnits.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fraUnits.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraUnits.Location = new System.Drawing.Point(27, 20);
            this.fraUnits.Margin = new System.Windows.Forms.Padding(6);
            this.fraUnits.Name = "fraUnits";
            this.fraUnits.Padding = new System.Windows.Forms.Padding(6);
            this.fraUnits.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fraUnits.Size = new System.Drawing.Size(352, 66);
            this.fraUnits.TabIndex = 47;
            this.fraUnits.TabStop = false;
            this.fraUnits.Tag = "cfs";
            this.fraUnits.Text = ".csv file units";
            // 
            // radgpm
            // 
            this.radgpm.AutoSize = true;
            this.radgpm.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radgpm.Location = new System.Drawing.Point(238, 34);
            this.radgpm.Margin = new System.Windows.Forms.Padding(6);
            this.radgpm.Name = "radgpm";
            this.radgpm.Size = new System.Drawing.Size(69, 25);
            this.radgpm.TabIndex = 2;
            this.radgpm.Text = "gpm";
            this.radgpm.UseVisualStyleBackColor = true;
            // 
            // radmgd
            // 
            this.radmgd.AutoSize = true;
            this.radmgd.Location = new System.Drawing.Point(126, 34);
            this.radmgd.Margin = new System.Windows.Forms.Padding(6);
            this.radmgd.Name = "radmgd";
            this.radmgd.Size = new System.Drawing.Size(69, 25);
            this.radmgd.TabIndex = 1;
            this.radmgd.Text = "mgd";
            this.radmgd.UseVisualStyleBackColor = true;
            // 
            // radcfs
            // 
            this.radcfs.AutoSize = true;
            this.radcfs.Checked = true;
            this.radcfs.Location = new System.Drawing.Point(32, 34);
            this.radcfs.Margin = new System.Windows.Forms.Padding(6);
            this.radcfs.Name = "radcfs";
            this.radcfs.Size = new System.Drawing.Size(58, 25);
            this.radcfs.TabIndex = 0;
            this.radcfs.TabStop = true;
            this.radcfs.Text = "cfs";
            this.radcfs.UseVisualStyleBackColor = true;
            this.radcfs.CheckedChanged += new System.EventHandler(this.radcfs_CheckedChanged);
            // 
            // chkOverwrite
            // 
            this.chkOverwrite.AutoSize = true;
            this.chkOverwrite.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOverwrite.Location = new System.Drawing.Point(24, 215);
            this.chkOverwrite.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkOverwrite.Name = "chkOverwrite";
            this.chkOverwrite.Size = new System.Drawing.Size(236, 25);
            this.chkOverwrite.TabIndex = 48;
            this.chkOverwrite.Text = "Overwrite existing results";
            this.chkOverwrite.UseVisualStyleBackColor = true;
            this.chkOverwrite.CheckedChanged += new System.EventHandler(this.chkOverwrite_CheckedChanged);
            // 
            // chkUseGenericName
            // 
            this.chkUseGenericName.AutoSize = true;
            this.chkUseGenericName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkUseGenericName.Location = new System.Drawing.Point(355, 215);
            this.chkUseGenericName.Name = "chkUseGenericName";
            this.chkUseGenericName.Size = new System.Drawing.Size(262, 25);
            this.chkUseGenericName.TabIndex = 49;
            this.chkUseGenericName.Text = "Use \'Simulated\' as run name";
            this.chkUseGenericName.UseVisualStyleBackColor = true;
            this.chkUseGenericName.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // frmCSPlotterReadICM2
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(1257, 286);
            this.Controls.Add(this.chkUseGenericName);
            this.Controls.Add(this.txtCsvFile4);
            this.Controls.Add(this.txtCsvFile3);
            this.Controls.Add(this.chkOverwrite);
            this.Controls.Add(this.txtCsvFile2);
            this.Controls.Add(this.fraUnits);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonRun);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.Name = "frmCSPlotterReadICM2";
            this.ShowIcon = false;
            this.Text = "Read ICM .CSV output";
            this.Load += new System.EventHandler(this.frmCSPlotterReadICM2_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.fraUnits.ResumeLayout(false);
            this.fraUnits.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxDatabase;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxCsv;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox txtCsvFile4;
        private System.Windows.Forms.TextBox txtCsvFile3;
        private System.Windows.Forms.TextBox txtCsvFile2;
        public System.Windows.Forms.GroupBox fraUnits;
        private System.Windows.Forms.RadioButton radgpm;
        private System.Windows.Forms.RadioButton radmgd;
        private System.Windows.Forms.RadioButton radcfs;
        private System.Windows.Forms.CheckBox chkOverwrite;
        private System.Windows.Forms.CheckBox chkUseGenericName;
    }
}

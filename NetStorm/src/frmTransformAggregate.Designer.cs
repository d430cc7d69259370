using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using NetStorm.FacadeObjects;
using NetSTORMEngine;

namespace NetStorm
{
	internal class frmTransformAggregate : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ToolStripLabel toolStripLbl;
		private System.ComponentModel.IContainer components;
		public ToolTip tt;
		public TextBox txtMonthFile;
		public Button btnMonthOFile;
		public GroupBox fraMonthlyOutput;
		public TextBox txtPeriod;
		public GroupBox fraPeriod;
		public Button[] OKButton = new Button[2];
		private RadioButton optSMSubDaily;
		private RadioButton optSMDailyMonth;
		public GroupBox fraMethod;
		public RadioButton[] Option1 = new RadioButton[2];
		public Button btnIFile;
		public TextBox txtFile;
		public GroupBox fraInputFile;
		public Button btnOFile;
		public TextBox txtOFile;
		public GroupBox fraOutputFile;
		public Button btnClose;
		public Button btnRun;
		private HelpProvider helpProvider1;
		private void frmTransformAggregate_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
            txtFile.Text = RegistryHelper.GetSetting("Aggregate", "ifile", null);
            txtOFile.Text = RegistryHelper.GetSetting("Aggregate", "ofile", null);
            txtMonthFile.Text = RegistryHelper.GetSetting("Aggregate", "monthfile", null);
        }
		private void optSMDailyMonth_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (optSMDailyMonth.Checked)
			{
				fraPeriod.Enabled = false;
				fraMonthlyOutput.Enabled = true;
				fraMethod.Tag = 0;
			}
		}
		private void optSMSubDaily_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (optSMSubDaily.Checked)
			{
				fraPeriod.Enabled = true;
				fraMonthlyOutput.Enabled = false;
				fraMethod.Tag = 1;
			}
		}
		private void btnIFile_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Select File";
                DisplayData.Filter = "NetSTORM files|*.15m; *.1h; *.dat;|All files|*.*";
                DisplayData.FileName = txtFile.Text.Trim();
                DisplayData.TxtBox = txtFile;
                DisplayData.ShowDialog();
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private void btnOFile_Click(System.Object sender, System.EventArgs e)
		{

			try
			{
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Save output as";
                DisplayData.Filter = "NetSTORM files|*.1d; *.dat;|All files|*.*";
                DisplayData.FileName = txtOFile.Text.Trim();
                DisplayData.TxtBox = txtOFile;
                DisplayData.ShowDialogSave();
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private void btnMonthOFile_Click(System.Object sender, System.EventArgs e)
		{

			try
			{
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Save output as";
                DisplayData.Filter = "NetSTORM files|*.1d; *.dat;|All files|*.*";
                DisplayData.FileName = txtMonthFile.Text.Trim();
                DisplayData.TxtBox = txtMonthFile;
                DisplayData.ShowDialogSave();
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private void btnClose_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void btnRun_Click(System.Object sender, System.EventArgs e)
		{
			bool FileExists = false;
			bool OPFileExists = false;
			bool MonthFileExists = false;
			bool FileNames = false;
			var FileNamesArrayList = new System.Collections.ArrayList();
			if (fraMethod.Tag.ToString() == "0")
				txtOFile.Text = Path.ChangeExtension(txtFile.Text, ".1d");
			else
				txtOFile.Text = Path.ChangeExtension(txtFile.Text, "." + txtPeriod.Text.Trim() + "m");
			txtMonthFile.Text = Path.ChangeExtension(txtFile.Text, ".1mo");
			try
			{
				FileExists = DisplayData.FileExists(txtFile.Text.Trim());
				if (FileExists)
				{
					OPFileExists = DisplayData.FileExist(txtOFile.Text.Trim());

					if (!optSMSubDaily.Checked)
					{
						MonthFileExists = DisplayData.FileExist(txtMonthFile.Text.Trim());
					}
					else
					{
						MonthFileExists = true;
					}
				}
				if (FileExists & OPFileExists & MonthFileExists)
				{
					if (!optSMSubDaily.Checked)
					{
						FileNamesArrayList.Clear();
						FileNamesArrayList.Add(txtFile.Text.Trim());
						FileNamesArrayList.Add(txtOFile.Text.Trim());
						FileNamesArrayList.Add(txtMonthFile.Text.Trim());
						FileNames = DisplayData.Compare_OP_IP_FileNames(FileNamesArrayList, 1, 2);
					}
					else
					{
						FileNamesArrayList.Clear();
						FileNamesArrayList.Add(txtFile.Text.Trim());
						FileNamesArrayList.Add(txtOFile.Text.Trim());
						FileNames = DisplayData.Compare_OP_IP_FileNames(FileNamesArrayList, 1, 1);
					}
					if (!FileNames)
					{
                        RegistryHelper.SaveSetting("Aggregate", "ifile", txtFile.Text.Trim());
                        RegistryHelper.SaveSetting("Aggregate", "ofile", txtOFile.Text);
                        RegistryHelper.SaveSetting("Aggregate", "monthfile", txtMonthFile.Text.Trim());
                        System.Windows.Forms.Application.DoEvents();
                        toolStripLbl.BackColor = System.Drawing.Color.Orange;
                        System.Windows.Forms.Application.DoEvents();
                        toolStripLbl.Text = "processing...";
                        this.Cursor = Cursors.WaitCursor;
                        NativeLibrary.LoadFortranLib();
                        if (fraMethod.Tag.ToString() == "0")
							Win32API.RAINTOT(txtFile.Text.Trim(), txtOFile.Text.Trim(), txtMonthFile.Text.Trim(), txtFile.Text.Trim().Length, txtOFile.Text.Trim().Length, txtMonthFile.Text.Trim().Length);

						else
						{
                            int pperiod;
                            if (!int.TryParse(txtPeriod.Text.Trim(), out pperiod))
                            {
                                NativeLibrary.FreeFortranLib();
                                this.Cursor = Cursors.Default;
                                toolStripLbl.Text = "Status";
                                System.Windows.Forms.MessageBox.Show("Period must be a whole number of minutes.", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            Win32API.FILTRAIN(txtFile.Text.Trim(), txtOFile.Text.Trim(), ref pperiod, txtFile.Text.Trim().Length, txtOFile.Text.Trim().Length);
                        }
                        NativeLibrary.FreeFortranLib();

                        System.Windows.Forms.Application.DoEvents();
                        this.Cursor = Cursors.Default;
                        if (!optSMSubDaily.Checked)
						{
							toolStripLbl.Text = "Results in " + txtOFile.Text + " and " + txtMonthFile.Text;
							DisplayData.HeaderText = "Output";
							ShowData(txtOFile.Text);
							DisplayData.HeaderText = "Output Monthly";
							ShowData(txtMonthFile.Text);
						}
						else
						{
							toolStripLbl.Text = "Results in " + txtOFile.Text;
							DisplayData.HeaderText = "Output";
							ShowData(txtOFile.Text);
						}
					}
					else
					{
                        System.Windows.Forms.MessageBox.Show("Input/Output file names cannot be same.", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
				}
			}
			catch (System.AccessViolationException r)
			{
                System.Windows.Forms.MessageBox.Show("Fortran call failed " + r.Message + " ", "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

			}
			catch (System.DllNotFoundException eDll)
			{
                System.Windows.Forms.MessageBox.Show(eDll.Message, "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
			catch (System.EntryPointNotFoundException eEntry)
			{
                System.Windows.Forms.MessageBox.Show(eEntry.Message, "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

            }
			catch (NetSTORMIOException eFile)
			{
                System.Windows.Forms.MessageBox.Show(eFile.Message, "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
		}

        private void ShowData(string strOutputFilePath)
        {
            DisplayData.ThisForm = this;
            DisplayData.OutputFilePath = strOutputFilePath;
            DisplayData.ShowData();
        }
        private void txtFile_MouseHover(System.Object sender, System.EventArgs e)
		{
			tt.SetToolTip(this.txtFile, this.txtFile.Text);
		}
		private void txtFile_DragEnter(System.Object sender, DragEventArgs e)  // Handles txtFile.DragEnter
		{
			DisplayData.DragEnter(sender, e);
		}
		private void txtFile_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)  // Handles txtFile.DragDrop 
		{
			DisplayData.TxtBox = txtFile;
			DisplayData.DragDrop(sender, e);
		}
		private void txtOFile_MouseHover(System.Object sender, EventArgs e)  // Handles txtOFile.MouseHover 
		{
			tt.SetToolTip(txtOFile, txtOFile.Text);
		}
		private void txtOFile_DragEnter(Object sender, DragEventArgs e)  // Handles txtOFile.DragEnter
		{
			DisplayData.DragEnter(sender, e);
		}
		private void txtOFile_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)  // Handles txtOFile.DragDrop 
		{
			DisplayData.TxtBox = txtOFile;
			DisplayData.DragDrop(sender, e);
		}
		private void txtMonthFile_DragDrop(Object sender, DragEventArgs e)  // Handles txtMonthFile.DragDrop 
		{
			DisplayData.TxtBox = txtMonthFile;
			DisplayData.DragDrop(sender, e);
		}
		private void txtMonthFile_DragEnter(System.Object sender, DragEventArgs e)  // Handles txtMonthFile.DragEnter 
		{
			DisplayData.DragEnter(sender, e);
		}
		private void txtMonthFile_MouseHover(System.Object sender, EventArgs e)  // Handles txtMonthFile.MouseHover
		{
			tt.SetToolTip(txtMonthFile, txtMonthFile.Text);
		}
		private void frmTransformAggregate_FormClosed(Object sender, FormClosedEventArgs e)
		{
			toolStripLbl.Text = "Status";
		}
		#region Windows Form Designer generated code 
		public frmTransformAggregate() : base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			this.Show();
		}
		//Form overrides dispose to clean up the component list.
		private void ReleaseResources(System.Object eventSender, System.EventArgs eventArgs)
		{
			Dispose(true);
		}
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
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tt = new System.Windows.Forms.ToolTip(components);
			this.fraMonthlyOutput = new System.Windows.Forms.GroupBox();
			this.txtMonthFile = new System.Windows.Forms.TextBox();
			this.btnMonthOFile = new System.Windows.Forms.Button();
			this.fraPeriod = new System.Windows.Forms.GroupBox();
			this.txtPeriod = new System.Windows.Forms.TextBox();
			this.fraMethod = new System.Windows.Forms.GroupBox();
			this.optSMSubDaily = new System.Windows.Forms.RadioButton();
			this.optSMDailyMonth = new System.Windows.Forms.RadioButton();
			this.fraInputFile = new System.Windows.Forms.GroupBox();
			this.btnIFile = new System.Windows.Forms.Button();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.fraOutputFile = new System.Windows.Forms.GroupBox();
			this.btnOFile = new System.Windows.Forms.Button();
			this.txtOFile = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnRun = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.fraMonthlyOutput.SuspendLayout();
			this.fraPeriod.SuspendLayout();
			this.fraMethod.SuspendLayout();
			this.fraInputFile.SuspendLayout();
			this.fraOutputFile.SuspendLayout();
			this.SuspendLayout();
			// 
			// fraMonthlyOutput
			// 
			this.fraMonthlyOutput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.fraMonthlyOutput.BackColor = System.Drawing.SystemColors.Control;
			this.fraMonthlyOutput.Controls.Add(this.txtMonthFile);
			this.fraMonthlyOutput.Controls.Add(this.btnMonthOFile);
			this.fraMonthlyOutput.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fraMonthlyOutput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraMonthlyOutput.Location = new System.Drawing.Point(14, 363);
			this.fraMonthlyOutput.Name = "fraMonthlyOutput";
			this.fraMonthlyOutput.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraMonthlyOutput.Size = new System.Drawing.Size(621, 50);
			this.fraMonthlyOutput.TabIndex = 13;
			this.fraMonthlyOutput.TabStop = false;
			this.fraMonthlyOutput.Text = "Monthly Output File";
			this.fraMonthlyOutput.Visible = false;
			// 
			// txtMonthFile
			// 
			this.txtMonthFile.AcceptsReturn = true;
			this.txtMonthFile.AllowDrop = true;
			this.txtMonthFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtMonthFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMonthFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtMonthFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtMonthFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtMonthFile.Location = new System.Drawing.Point(8, 18);
			this.txtMonthFile.MaxLength = 0;
			this.txtMonthFile.Name = "txtMonthFile";
			this.txtMonthFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtMonthFile.Size = new System.Drawing.Size(499, 22);
			this.txtMonthFile.TabIndex = 15;
			this.txtMonthFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtMonthFile_DragDrop);
			this.txtMonthFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtMonthFile_DragEnter);
			this.txtMonthFile.MouseHover += new System.EventHandler(this.txtMonthFile_MouseHover);
			// 
			// btnMonthOFile
			// 
			this.btnMonthOFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnMonthOFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnMonthOFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMonthOFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnMonthOFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnMonthOFile.Location = new System.Drawing.Point(513, 18);
			this.btnMonthOFile.Name = "btnMonthOFile";
			this.btnMonthOFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMonthOFile.Size = new System.Drawing.Size(30, 22);
			this.btnMonthOFile.TabIndex = 14;
			this.btnMonthOFile.Text = "...";
			this.btnMonthOFile.UseVisualStyleBackColor = false;
			this.btnMonthOFile.Click += new System.EventHandler(this.btnMonthOFile_Click);
			// 
			// fraPeriod
			// 
			this.fraPeriod.BackColor = System.Drawing.SystemColors.Control;
			this.fraPeriod.Controls.Add(this.txtPeriod);
			this.fraPeriod.Enabled = false;
			this.fraPeriod.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fraPeriod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraPeriod.Location = new System.Drawing.Point(14, 120);
			this.fraPeriod.Name = "fraPeriod";
			this.fraPeriod.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraPeriod.Size = new System.Drawing.Size(132, 52);
			this.fraPeriod.TabIndex = 11;
			this.fraPeriod.TabStop = false;
			this.fraPeriod.Text = "Period (minutes)";
			// 
			// txtPeriod
			// 
			this.txtPeriod.AcceptsReturn = true;
			this.txtPeriod.BackColor = System.Drawing.SystemColors.Window;
			this.txtPeriod.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPeriod.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtPeriod.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPeriod.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPeriod.Location = new System.Drawing.Point(43, 20);
			this.txtPeriod.MaxLength = 0;
			this.txtPeriod.Name = "txtPeriod";
			this.txtPeriod.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtPeriod.Size = new System.Drawing.Size(43, 22);
			this.txtPeriod.TabIndex = 12;
			this.txtPeriod.Text = "60";
			// 
			// fraMethod
			// 
			this.fraMethod.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.fraMethod.BackColor = System.Drawing.SystemColors.Control;
			this.fraMethod.Controls.Add(this.optSMSubDaily);
			this.fraMethod.Controls.Add(this.optSMDailyMonth);
			this.fraMethod.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fraMethod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraMethod.Location = new System.Drawing.Point(14, 8);
			this.fraMethod.Name = "fraMethod";
			this.fraMethod.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraMethod.Size = new System.Drawing.Size(621, 50);
			this.fraMethod.TabIndex = 8;
			this.fraMethod.TabStop = false;
			this.fraMethod.Tag = "0";
			this.fraMethod.Text = "Select Method";
			// 
			// optSMSubDaily
			// 
			this.optSMSubDaily.BackColor = System.Drawing.SystemColors.Control;
			this.optSMSubDaily.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optSMSubDaily.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.optSMSubDaily.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optSMSubDaily.Location = new System.Drawing.Point(232, 20);
			this.optSMSubDaily.Name = "optSMSubDaily";
			this.optSMSubDaily.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optSMSubDaily.Size = new System.Drawing.Size(107, 19);
			this.optSMSubDaily.TabIndex = 10;
			this.optSMSubDaily.TabStop = true;
			this.optSMSubDaily.Text = "Sub-daily";
			this.optSMSubDaily.UseVisualStyleBackColor = false;
			this.optSMSubDaily.CheckedChanged += new System.EventHandler(this.optSMSubDaily_CheckedChanged);
			// 
			// optSMDailyMonth
			// 
			this.optSMDailyMonth.BackColor = System.Drawing.SystemColors.Control;
			this.optSMDailyMonth.Checked = true;
			this.optSMDailyMonth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optSMDailyMonth.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.optSMDailyMonth.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optSMDailyMonth.Location = new System.Drawing.Point(43, 20);
			this.optSMDailyMonth.Name = "optSMDailyMonth";
			this.optSMDailyMonth.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optSMDailyMonth.Size = new System.Drawing.Size(108, 19);
			this.optSMDailyMonth.TabIndex = 9;
			this.optSMDailyMonth.TabStop = true;
			this.optSMDailyMonth.Text = "Daily/monthly";
			this.optSMDailyMonth.UseVisualStyleBackColor = false;
			this.optSMDailyMonth.CheckedChanged += new System.EventHandler(this.optSMDailyMonth_CheckedChanged);
			// 
			// fraInputFile
			// 
			this.fraInputFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.fraInputFile.BackColor = System.Drawing.SystemColors.Control;
			this.fraInputFile.Controls.Add(this.btnIFile);
			this.fraInputFile.Controls.Add(this.txtFile);
			this.fraInputFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fraInputFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraInputFile.Location = new System.Drawing.Point(14, 64);
			this.fraInputFile.Name = "fraInputFile";
			this.fraInputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraInputFile.Size = new System.Drawing.Size(621, 50);
			this.fraInputFile.TabIndex = 4;
			this.fraInputFile.TabStop = false;
			this.fraInputFile.Text = "Input Precipitation File";
			// 
			// btnIFile
			// 
			this.btnIFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnIFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnIFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnIFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnIFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnIFile.Location = new System.Drawing.Point(579, 17);
			this.btnIFile.Name = "btnIFile";
			this.btnIFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnIFile.Size = new System.Drawing.Size(30, 22);
			this.btnIFile.TabIndex = 6;
			this.btnIFile.Text = "…";
			this.btnIFile.UseVisualStyleBackColor = false;
			this.btnIFile.Click += new System.EventHandler(this.btnIFile_Click);
			// 
			// txtFile
			// 
			this.txtFile.AcceptsReturn = true;
			this.txtFile.AllowDrop = true;
			this.txtFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFile.Location = new System.Drawing.Point(8, 18);
			this.txtFile.MaxLength = 0;
			this.txtFile.Name = "txtFile";
			this.txtFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtFile.Size = new System.Drawing.Size(565, 22);
			this.txtFile.TabIndex = 5;
			this.txtFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
			this.txtFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFile_DragEnter);
			this.txtFile.MouseHover += new System.EventHandler(this.txtFile_MouseHover);
			// 
			// fraOutputFile
			// 
			this.fraOutputFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.fraOutputFile.BackColor = System.Drawing.SystemColors.Control;
			this.fraOutputFile.Controls.Add(this.btnOFile);
			this.fraOutputFile.Controls.Add(this.txtOFile);
			this.fraOutputFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fraOutputFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraOutputFile.Location = new System.Drawing.Point(14, 299);
			this.fraOutputFile.Name = "fraOutputFile";
			this.fraOutputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraOutputFile.Size = new System.Drawing.Size(621, 50);
			this.fraOutputFile.TabIndex = 1;
			this.fraOutputFile.TabStop = false;
			this.fraOutputFile.Text = "Output File";
			this.fraOutputFile.Visible = false;
			// 
			// btnOFile
			// 
			this.btnOFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnOFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnOFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOFile.Location = new System.Drawing.Point(513, 17);
			this.btnOFile.Name = "btnOFile";
			this.btnOFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOFile.Size = new System.Drawing.Size(30, 22);
			this.btnOFile.TabIndex = 3;
			this.btnOFile.Text = "...";
			this.btnOFile.UseVisualStyleBackColor = false;
			this.btnOFile.Click += new System.EventHandler(this.btnOFile_Click);
			// 
			// txtOFile
			// 
			this.txtOFile.AcceptsReturn = true;
			this.txtOFile.AllowDrop = true;
			this.txtOFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtOFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtOFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtOFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtOFile.Location = new System.Drawing.Point(8, 17);
			this.txtOFile.MaxLength = 0;
			this.txtOFile.Name = "txtOFile";
			this.txtOFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtOFile.Size = new System.Drawing.Size(499, 22);
			this.txtOFile.TabIndex = 2;
			this.txtOFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtOFile_DragDrop);
			this.txtOFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtOFile_DragEnter);
			this.txtOFile.MouseHover += new System.EventHandler(this.txtOFile_MouseHover);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(527, 136);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(95, 25);
			this.btnClose.TabIndex = 14;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnRun
			// 
			this.btnRun.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRun.BackColor = System.Drawing.SystemColors.Control;
			this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRun.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRun.Location = new System.Drawing.Point(417, 136);
			this.btnRun.Name = "btnRun";
			this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRun.Size = new System.Drawing.Size(95, 25);
			this.btnRun.TabIndex = 13;
			this.btnRun.Text = "Run";
			this.btnRun.UseVisualStyleBackColor = false;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "C:\\NetSTORM\\NetStorm\\netstorm.chm";
			// 
			// frmTransformAggregate
			// 
			this.AcceptButton = this.btnRun;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(663, 207);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.fraMonthlyOutput);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.fraPeriod);
			this.Controls.Add(this.fraMethod);
			this.Controls.Add(this.fraInputFile);
			this.Controls.Add(this.fraOutputFile);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, Global.HelpIDTransformMenu);
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Location = new System.Drawing.Point(184, 250);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTransformAggregate";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Data Aggregation";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTransformAggregate_FormClosed);
			this.Load += new System.EventHandler(this.frmTransformAggregate_Load);
			this.fraMonthlyOutput.ResumeLayout(false);
			this.fraMonthlyOutput.PerformLayout();
			this.fraPeriod.ResumeLayout(false);
			this.fraPeriod.PerformLayout();
			this.fraMethod.ResumeLayout(false);
			this.fraInputFile.ResumeLayout(false);
			this.fraInputFile.PerformLayout();
			this.fraOutputFile.ResumeLayout(false);
			this.fraOutputFile.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}

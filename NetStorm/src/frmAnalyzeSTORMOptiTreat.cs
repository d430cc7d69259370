/*
 * Collects rainfall-runoff simulation inputs in a two-column grid and four radio groups, keeps
 * them across sessions in registry settings, and passes them to one of three native routines when
 * Run is pressed. The checked option in each group is mirrored as a digit string in its GroupBox
 * Tag (units, run control, constant, target). The rebuild methods, the Run handler and the closing
 * handler all read those tags. Changing the run control or the target rebuilds the grid: values
 * are saved, the 15 US-labelled rows are recreated and reloaded, the unit labels are reapplied,
 * and the mode trims the grid to 15, 12 or 9 rows. SetUpSpreadSheet must run before any cell is
 * touched, and fraUnits.Tag must be set before SetRC or any rebuild reads it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using NetSTORMEngine;

namespace NetStorm
{
	/// <summary>
	/// The constructor shows the form itself, so creating an instance is enough to display it
	/// modelessly.
	/// </summary>
	internal class frmAnalyzeSTORMOptiTreat : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		public ToolStripLabel toolStripLbl = null;
		public Button[] OKButton = new Button[2];
		public RadioButton[] Option2 = new RadioButton[4];
		public RadioButton[] Option3 = new RadioButton[4];
		public RadioButton[] Option4 = new RadioButton[3];
		public RadioButton[] option1 = new RadioButton[4];
		/// <summary>
		/// InitializeComponent must come first because Show raises Load on first display, and Load
		/// reads and writes the grid and radio buttons created there.
		/// </summary>
		public frmAnalyzeSTORMOptiTreat()
		{
			//This call is required by the Windows Form Designer.
			//
			InitializeComponent();
			this.Show();
		}

		//Form overrides dispose to clean up the component list.
		private void ReleaseResources(Object eventSender, System.EventArgs eventArgs)
		{
			Dispose(true);
		}

		// Dispose
		protected override void Dispose(bool Disposing)
		{
			// With Disposing false, the managed container is left alone and only the base cleanup
			// runs.
			if (Disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The tooltip is owned by components, so it is disposed with them. The hover handlers
		/// reuse it to show the full file paths.
		/// </summary>
		public ToolTip tt;
		private RadioButton optUnitsAcreFt;
		private RadioButton optUnitsMetric;
		private RadioButton optUnitsUS;
		/// <summary>
		/// Its Tag holds the units code: 0 metric, 1 US MG, 2 acre-ft. The designer never sets it,
		/// so it stays null until SetUpUnits checks a known code.
		/// </summary>
		public GroupBox fraUnits;
		private RadioButton optRCGeoSeq;
		private RadioButton optRCGoalSeek;
		private RadioButton optRCSingleSimulation;
		private RadioButton optRCArithSeq;
		/// <summary>
		/// Its Tag holds the run mode: 0 single simulation, 1 goal seek, 2 arithmetic sequence, 3
		/// geometric sequence. The designer's "0" does not match its checked Goal seek button until
		/// Load restores the saved mode.
		/// </summary>
		public GroupBox FraRunControl;
		private RadioButton optTCEfficientSize;
		private RadioButton optTCPercentCapture;
		private RadioButton optTCFirstFlush;
		private RadioButton optTCOverflows;
		/// <summary>
		/// Its Tag holds the target code: 0 overflows, 1 first flush, 2 percent capture, 3 most
		/// efficient size.
		/// </summary>
		public GroupBox FraOverflowMethod;
		private RadioButton optConstDrawdownTime;
		private RadioButton optConstTreatment;
		private RadioButton optConstStorage;
		private RadioButton optConstNone;
		public GroupBox FraChangeParam;
		private Button btnClose;
		public Button btnPrecipFile;
		/// <summary>
		/// Holds the precipitation input path. The text is trimmed everywhere it is read.
		/// </summary>
		public TextBox txtFile;
		public GroupBox Frame1;
		public Button btnOutputFile;
		/// <summary>
		/// Holds the output path. It is trimmed for the checks and the native call, but the final
		/// status text shows it untrimmed.
		/// </summary>
		public TextBox txtOFile;
		public GroupBox Frame2;
		private Button btnRun;
		public Label lblDD;
		/// <summary>
		/// Shows the computed drawdown in days. It starts empty, and only the selection handler
		/// writes to it.
		/// </summary>
		public Label lblDD1;
		private HelpProvider helpProvider1;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.tt = new System.Windows.Forms.ToolTip(this.components);
			this.optConstDrawdownTime = new System.Windows.Forms.RadioButton();
			this.optConstTreatment = new System.Windows.Forms.RadioButton();
			this.optConstStorage = new System.Windows.Forms.RadioButton();
			this.fraUnits = new System.Windows.Forms.GroupBox();
			this.optUnitsAcreFt = new System.Windows.Forms.RadioButton();
			this.optUnitsMetric = new System.Windows.Forms.RadioButton();
			this.optUnitsUS = new System.Windows.Forms.RadioButton();
			this.FraRunControl = new System.Windows.Forms.GroupBox();
			this.optRCGeoSeq = new System.Windows.Forms.RadioButton();
			this.optRCGoalSeek = new System.Windows.Forms.RadioButton();
			this.optRCSingleSimulation = new System.Windows.Forms.RadioButton();
			this.optRCArithSeq = new System.Windows.Forms.RadioButton();
			this.FraOverflowMethod = new System.Windows.Forms.GroupBox();
			this.optTCEfficientSize = new System.Windows.Forms.RadioButton();
			this.optTCPercentCapture = new System.Windows.Forms.RadioButton();
			this.optTCFirstFlush = new System.Windows.Forms.RadioButton();
			this.optTCOverflows = new System.Windows.Forms.RadioButton();
			this.FraChangeParam = new System.Windows.Forms.GroupBox();
			this.optConstNone = new System.Windows.Forms.RadioButton();
			this.btnClose = new System.Windows.Forms.Button();
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this.btnPrecipFile = new System.Windows.Forms.Button();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.Frame2 = new System.Windows.Forms.GroupBox();
			this.btnOutputFile = new System.Windows.Forms.Button();
			this.txtOFile = new System.Windows.Forms.TextBox();
			this.btnRun = new System.Windows.Forms.Button();
			this.lblDD = new System.Windows.Forms.Label();
			this.lblDD1 = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.InputVar = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.InputData = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.fraUnits.SuspendLayout();
			this.FraRunControl.SuspendLayout();
			this.FraOverflowMethod.SuspendLayout();
			this.FraChangeParam.SuspendLayout();
			this.Frame1.SuspendLayout();
			this.Frame2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			//
			//optConstDrawdownTime
			//
			this.optConstDrawdownTime.BackColor = System.Drawing.SystemColors.Control;
			this.optConstDrawdownTime.Checked = true;
			this.optConstDrawdownTime.Cursor = System.Windows.Forms.Cursors.Default;
			this.optConstDrawdownTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optConstDrawdownTime.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optConstDrawdownTime.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optConstDrawdownTime.Location = new System.Drawing.Point(12, 112);
			this.optConstDrawdownTime.Name = "optConstDrawdownTime";
			this.optConstDrawdownTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optConstDrawdownTime.Size = new System.Drawing.Size(147, 22);
			this.optConstDrawdownTime.TabIndex = 26;
			this.optConstDrawdownTime.TabStop = true;
			this.optConstDrawdownTime.Text = "Drawdown time";
			this.tt.SetToolTip(this.optConstDrawdownTime, "Fixed drawdown time");
			this.optConstDrawdownTime.UseVisualStyleBackColor = false;
			this.optConstDrawdownTime.CheckedChanged += new System.EventHandler(this.optConstDrawdownTime_CheckedChanged);
			//
			//optConstTreatment
			//
			this.optConstTreatment.BackColor = System.Drawing.SystemColors.Control;
			this.optConstTreatment.Cursor = System.Windows.Forms.Cursors.Default;
			this.optConstTreatment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optConstTreatment.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optConstTreatment.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optConstTreatment.Location = new System.Drawing.Point(12, 82);
			this.optConstTreatment.Name = "optConstTreatment";
			this.optConstTreatment.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optConstTreatment.Size = new System.Drawing.Size(122, 22);
			this.optConstTreatment.TabIndex = 15;
			this.optConstTreatment.TabStop = true;
			this.optConstTreatment.Text = "Treatment";
			this.tt.SetToolTip(this.optConstTreatment, "Solve for storage volume");
			this.optConstTreatment.UseVisualStyleBackColor = false;
			this.optConstTreatment.CheckedChanged += new System.EventHandler(this.optConstTreatment_CheckedChanged);
			//
			//optConstStorage
			//
			this.optConstStorage.BackColor = System.Drawing.SystemColors.Control;
			this.optConstStorage.Cursor = System.Windows.Forms.Cursors.Default;
			this.optConstStorage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optConstStorage.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optConstStorage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optConstStorage.Location = new System.Drawing.Point(12, 50);
			this.optConstStorage.Name = "optConstStorage";
			this.optConstStorage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optConstStorage.Size = new System.Drawing.Size(168, 25);
			this.optConstStorage.TabIndex = 11;
			this.optConstStorage.TabStop = true;
			this.optConstStorage.Text = "Storage";
			this.tt.SetToolTip(this.optConstStorage, "Solve for treatment rate");
			this.optConstStorage.UseVisualStyleBackColor = false;
			this.optConstStorage.CheckedChanged += new System.EventHandler(this.optConstStorage_CheckedChanged);
			//
			//fraUnits
			//
			this.fraUnits.BackColor = System.Drawing.SystemColors.Control;
			this.fraUnits.Controls.Add(this.optUnitsAcreFt);
			this.fraUnits.Controls.Add(this.optUnitsMetric);
			this.fraUnits.Controls.Add(this.optUnitsUS);
			this.fraUnits.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.fraUnits.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraUnits.Location = new System.Drawing.Point(19, 379);
			this.fraUnits.Name = "fraUnits";
			this.fraUnits.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraUnits.Size = new System.Drawing.Size(472, 61);
			this.fraUnits.TabIndex = 22;
			this.fraUnits.TabStop = false;
			this.fraUnits.Text = "Units";
			//
			//optUnitsAcreFt
			//
			this.optUnitsAcreFt.BackColor = System.Drawing.SystemColors.Control;
			this.optUnitsAcreFt.Cursor = System.Windows.Forms.Cursors.Default;
			this.optUnitsAcreFt.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optUnitsAcreFt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optUnitsAcreFt.Location = new System.Drawing.Point(357, 26);
			this.optUnitsAcreFt.Name = "optUnitsAcreFt";
			this.optUnitsAcreFt.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optUnitsAcreFt.Size = new System.Drawing.Size(98, 22);
			this.optUnitsAcreFt.TabIndex = 29;
			this.optUnitsAcreFt.Text = "US Acre-Ft";
			this.optUnitsAcreFt.UseVisualStyleBackColor = false;
			this.optUnitsAcreFt.CheckedChanged += new System.EventHandler(this.optUnitsAcreFt_CheckedChanged);
			//
			//optUnitsMetric
			//
			this.optUnitsMetric.BackColor = System.Drawing.SystemColors.Control;
			this.optUnitsMetric.Cursor = System.Windows.Forms.Cursors.Default;
			this.optUnitsMetric.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optUnitsMetric.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optUnitsMetric.Location = new System.Drawing.Point(44, 26);
			this.optUnitsMetric.Name = "optUnitsMetric";
			this.optUnitsMetric.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optUnitsMetric.Size = new System.Drawing.Size(68, 22);
			this.optUnitsMetric.TabIndex = 24;
			this.optUnitsMetric.Text = "Metric";
			this.optUnitsMetric.UseVisualStyleBackColor = false;
			this.optUnitsMetric.CheckedChanged += new System.EventHandler(this.optUnitsMetric_CheckedChanged);
			//
			//optUnitsUS
			//
			this.optUnitsUS.BackColor = System.Drawing.SystemColors.Control;
			this.optUnitsUS.Checked = true;
			this.optUnitsUS.Cursor = System.Windows.Forms.Cursors.Default;
			this.optUnitsUS.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optUnitsUS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optUnitsUS.Location = new System.Drawing.Point(194, 26);
			this.optUnitsUS.Name = "optUnitsUS";
			this.optUnitsUS.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optUnitsUS.Size = new System.Drawing.Size(80, 22);
			this.optUnitsUS.TabIndex = 23;
			this.optUnitsUS.TabStop = true;
			this.optUnitsUS.Text = "US MG";
			this.optUnitsUS.UseVisualStyleBackColor = false;
			this.optUnitsUS.CheckedChanged += new System.EventHandler(this.optUnitsUS_CheckedChanged);
			//
			//FraRunControl
			//
			this.FraRunControl.BackColor = System.Drawing.SystemColors.Control;
			this.FraRunControl.Controls.Add(this.optRCGeoSeq);
			this.FraRunControl.Controls.Add(this.optRCGoalSeek);
			this.FraRunControl.Controls.Add(this.optRCSingleSimulation);
			this.FraRunControl.Controls.Add(this.optRCArithSeq);
			this.FraRunControl.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.FraRunControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FraRunControl.Location = new System.Drawing.Point(19, 138);
			this.FraRunControl.Name = "FraRunControl";
			this.FraRunControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FraRunControl.Size = new System.Drawing.Size(472, 83);
			this.FraRunControl.TabIndex = 17;
			this.FraRunControl.TabStop = false;
			this.FraRunControl.Tag = "0";
			this.FraRunControl.Text = "Run Control";
			this.FraRunControl.Enter += new System.EventHandler(this.FraRunControl_Enter);
			//
			//optRCGeoSeq
			//
			this.optRCGeoSeq.BackColor = System.Drawing.SystemColors.Control;
			this.optRCGeoSeq.Cursor = System.Windows.Forms.Cursors.Default;
			this.optRCGeoSeq.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optRCGeoSeq.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optRCGeoSeq.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optRCGeoSeq.Location = new System.Drawing.Point(252, 49);
			this.optRCGeoSeq.Name = "optRCGeoSeq";
			this.optRCGeoSeq.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optRCGeoSeq.Size = new System.Drawing.Size(166, 22);
			this.optRCGeoSeq.TabIndex = 21;
			this.optRCGeoSeq.Text = "Geometric sequence";
			this.optRCGeoSeq.UseVisualStyleBackColor = false;
			this.optRCGeoSeq.CheckedChanged += new System.EventHandler(this.optRC_CheckedChanged);
			//
			//optRCGoalSeek
			//
			this.optRCGoalSeek.BackColor = System.Drawing.SystemColors.Control;
			this.optRCGoalSeek.Checked = true;
			this.optRCGoalSeek.Cursor = System.Windows.Forms.Cursors.Default;
			this.optRCGoalSeek.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optRCGoalSeek.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optRCGoalSeek.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optRCGoalSeek.Location = new System.Drawing.Point(252, 22);
			this.optRCGoalSeek.Name = "optRCGoalSeek";
			this.optRCGoalSeek.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optRCGoalSeek.Size = new System.Drawing.Size(108, 20);
			this.optRCGoalSeek.TabIndex = 20;
			this.optRCGoalSeek.TabStop = true;
			this.optRCGoalSeek.Text = "Goal seek";
			this.optRCGoalSeek.UseVisualStyleBackColor = false;
			this.optRCGoalSeek.CheckedChanged += new System.EventHandler(this.optRC_CheckedChanged);
			//
			//optRCSingleSimulation
			//
			this.optRCSingleSimulation.BackColor = System.Drawing.SystemColors.Control;
			this.optRCSingleSimulation.Cursor = System.Windows.Forms.Cursors.Default;
			this.optRCSingleSimulation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optRCSingleSimulation.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optRCSingleSimulation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optRCSingleSimulation.Location = new System.Drawing.Point(44, 22);
			this.optRCSingleSimulation.Name = "optRCSingleSimulation";
			this.optRCSingleSimulation.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optRCSingleSimulation.Size = new System.Drawing.Size(162, 24);
			this.optRCSingleSimulation.TabIndex = 19;
			this.optRCSingleSimulation.Text = "Single simulation";
			this.optRCSingleSimulation.UseVisualStyleBackColor = false;
			this.optRCSingleSimulation.CheckedChanged += new System.EventHandler(this.optRC_CheckedChanged);
			//
			//optRCArithSeq
			//
			this.optRCArithSeq.BackColor = System.Drawing.SystemColors.Control;
			this.optRCArithSeq.Cursor = System.Windows.Forms.Cursors.Default;
			this.optRCArithSeq.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optRCArithSeq.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optRCArithSeq.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optRCArithSeq.Location = new System.Drawing.Point(44, 50);
			this.optRCArithSeq.Name = "optRCArithSeq";
			this.optRCArithSeq.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optRCArithSeq.Size = new System.Drawing.Size(168, 22);
			this.optRCArithSeq.TabIndex = 18;
			this.optRCArithSeq.Text = "Arithmetic sequence";
			this.optRCArithSeq.UseVisualStyleBackColor = false;
			this.optRCArithSeq.CheckedChanged += new System.EventHandler(this.optRC_CheckedChanged);
			//
			//FraOverflowMethod
			//
			this.FraOverflowMethod.BackColor = System.Drawing.SystemColors.Control;
			this.FraOverflowMethod.Controls.Add(this.optTCEfficientSize);
			this.FraOverflowMethod.Controls.Add(this.optTCPercentCapture);
			this.FraOverflowMethod.Controls.Add(this.optTCFirstFlush);
			this.FraOverflowMethod.Controls.Add(this.optTCOverflows);
			this.FraOverflowMethod.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.FraOverflowMethod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FraOverflowMethod.Location = new System.Drawing.Point(260, 228);
			this.FraOverflowMethod.Name = "FraOverflowMethod";
			this.FraOverflowMethod.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FraOverflowMethod.Size = new System.Drawing.Size(231, 145);
			this.FraOverflowMethod.TabIndex = 9;
			this.FraOverflowMethod.TabStop = false;
			this.FraOverflowMethod.Tag = "0";
			this.FraOverflowMethod.Text = "Target Condition";
			//
			//optTCEfficientSize
			//
			this.optTCEfficientSize.BackColor = System.Drawing.SystemColors.Control;
			this.optTCEfficientSize.Cursor = System.Windows.Forms.Cursors.Default;
			this.optTCEfficientSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optTCEfficientSize.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optTCEfficientSize.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optTCEfficientSize.Location = new System.Drawing.Point(10, 116);
			this.optTCEfficientSize.Name = "optTCEfficientSize";
			this.optTCEfficientSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optTCEfficientSize.Size = new System.Drawing.Size(186, 22);
			this.optTCEfficientSize.TabIndex = 16;
			this.optTCEfficientSize.TabStop = true;
			this.optTCEfficientSize.Text = "Most efficient size";
			this.optTCEfficientSize.UseVisualStyleBackColor = false;
			this.optTCEfficientSize.CheckedChanged += new System.EventHandler(this.optTCEfficientSize_CheckedChanged);
			//
			//optTCPercentCapture
			//
			this.optTCPercentCapture.BackColor = System.Drawing.SystemColors.Control;
			this.optTCPercentCapture.Cursor = System.Windows.Forms.Cursors.Default;
			this.optTCPercentCapture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optTCPercentCapture.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optTCPercentCapture.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optTCPercentCapture.Location = new System.Drawing.Point(10, 86);
			this.optTCPercentCapture.Name = "optTCPercentCapture";
			this.optTCPercentCapture.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optTCPercentCapture.Size = new System.Drawing.Size(186, 22);
			this.optTCPercentCapture.TabIndex = 14;
			this.optTCPercentCapture.TabStop = true;
			this.optTCPercentCapture.Text = "Percent capture";
			this.optTCPercentCapture.UseVisualStyleBackColor = false;
			this.optTCPercentCapture.CheckedChanged += new System.EventHandler(this.optTCPercentCapture_CheckedChanged);
			//
			//optTCFirstFlush
			//
			this.optTCFirstFlush.BackColor = System.Drawing.SystemColors.Control;
			this.optTCFirstFlush.Cursor = System.Windows.Forms.Cursors.Default;
			this.optTCFirstFlush.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optTCFirstFlush.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optTCFirstFlush.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optTCFirstFlush.Location = new System.Drawing.Point(10, 55);
			this.optTCFirstFlush.Name = "optTCFirstFlush";
			this.optTCFirstFlush.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optTCFirstFlush.Size = new System.Drawing.Size(186, 22);
			this.optTCFirstFlush.TabIndex = 13;
			this.optTCFirstFlush.TabStop = true;
			this.optTCFirstFlush.Text = "First flush failures /yr";
			this.optTCFirstFlush.UseVisualStyleBackColor = false;
			this.optTCFirstFlush.CheckedChanged += new System.EventHandler(this.optTCFirstFlush_CheckedChanged);
			//
			//optTCOverflows
			//
			this.optTCOverflows.BackColor = System.Drawing.SystemColors.Control;
			this.optTCOverflows.Checked = true;
			this.optTCOverflows.Cursor = System.Windows.Forms.Cursors.Default;
			this.optTCOverflows.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optTCOverflows.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optTCOverflows.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optTCOverflows.Location = new System.Drawing.Point(10, 26);
			this.optTCOverflows.Name = "optTCOverflows";
			this.optTCOverflows.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optTCOverflows.Size = new System.Drawing.Size(186, 22);
			this.optTCOverflows.TabIndex = 12;
			this.optTCOverflows.TabStop = true;
			this.optTCOverflows.Text = "Overflows /yr";
			this.optTCOverflows.UseVisualStyleBackColor = false;
			this.optTCOverflows.CheckedChanged += new System.EventHandler(this.optTCOverflows_CheckedChanged);
			//
			//FraChangeParam
			//
			this.FraChangeParam.BackColor = System.Drawing.SystemColors.Control;
			this.FraChangeParam.Controls.Add(this.optConstDrawdownTime);
			this.FraChangeParam.Controls.Add(this.optConstTreatment);
			this.FraChangeParam.Controls.Add(this.optConstStorage);
			this.FraChangeParam.Controls.Add(this.optConstNone);
			this.FraChangeParam.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.FraChangeParam.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FraChangeParam.Location = new System.Drawing.Point(19, 228);
			this.FraChangeParam.Name = "FraChangeParam";
			this.FraChangeParam.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FraChangeParam.Size = new System.Drawing.Size(233, 145);
			this.FraChangeParam.TabIndex = 8;
			this.FraChangeParam.TabStop = false;
			this.FraChangeParam.Tag = "0";
			this.FraChangeParam.Text = "Constant";
			//
			//optConstNone
			//
			this.optConstNone.BackColor = System.Drawing.SystemColors.Control;
			this.optConstNone.Cursor = System.Windows.Forms.Cursors.Default;
			this.optConstNone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optConstNone.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.optConstNone.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optConstNone.Location = new System.Drawing.Point(12, 21);
			this.optConstNone.Name = "optConstNone";
			this.optConstNone.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optConstNone.Size = new System.Drawing.Size(116, 21);
			this.optConstNone.TabIndex = 10;
			this.optConstNone.TabStop = true;
			this.optConstNone.Text = "None";
			this.optConstNone.UseVisualStyleBackColor = false;
			this.optConstNone.CheckedChanged += new System.EventHandler(this.optConstNone_CheckedChanged);
			//
			//btnClose
			//
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(792, 489);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(111, 31);
			this.btnClose.TabIndex = 7;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			//
			//Frame1
			//
			this.Frame1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.btnPrecipFile);
			this.Frame1.Controls.Add(this.txtFile);
			this.Frame1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(19, 4);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(472, 64);
			this.Frame1.TabIndex = 4;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Precipitation Data File";
			//
			//btnPrecipFile
			//
			this.btnPrecipFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnPrecipFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnPrecipFile.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnPrecipFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrecipFile.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.btnPrecipFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPrecipFile.Location = new System.Drawing.Point(430, 24);
			this.btnPrecipFile.Name = "btnPrecipFile";
			this.btnPrecipFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnPrecipFile.Size = new System.Drawing.Size(35, 29);
			this.btnPrecipFile.TabIndex = 6;
			this.btnPrecipFile.Text = "…";
			this.btnPrecipFile.UseVisualStyleBackColor = false;
			this.btnPrecipFile.Click += new System.EventHandler(this.btnPrecipFile_Click);
			//
			//txtFile
			//
			this.txtFile.AcceptsReturn = true;
			this.txtFile.AllowDrop = true;
			this.txtFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.txtFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
			this.txtFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtFile.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.txtFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFile.Location = new System.Drawing.Point(9, 24);
			this.txtFile.MaxLength = 0;
			this.txtFile.Name = "txtFile";
			this.txtFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtFile.Size = new System.Drawing.Size(409, 25);
			this.txtFile.TabIndex = 5;
			this.txtFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
			this.txtFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFile_DragEnter);
			this.txtFile.MouseHover += new System.EventHandler(this.txtFile_MouseHover);
			//
			//Frame2
			//
			this.Frame2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Frame2.BackColor = System.Drawing.SystemColors.Control;
			this.Frame2.Controls.Add(this.btnOutputFile);
			this.Frame2.Controls.Add(this.txtOFile);
			this.Frame2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.Location = new System.Drawing.Point(19, 71);
			this.Frame2.Name = "Frame2";
			this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame2.Size = new System.Drawing.Size(472, 64);
			this.Frame2.TabIndex = 1;
			this.Frame2.TabStop = false;
			this.Frame2.Text = "Output File";
			//
			//btnOutputFile
			//
			this.btnOutputFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnOutputFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnOutputFile.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOutputFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOutputFile.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.btnOutputFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOutputFile.Location = new System.Drawing.Point(430, 24);
			this.btnOutputFile.Name = "btnOutputFile";
			this.btnOutputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOutputFile.Size = new System.Drawing.Size(35, 29);
			this.btnOutputFile.TabIndex = 3;
			this.btnOutputFile.Text = "...";
			this.btnOutputFile.UseVisualStyleBackColor = false;
			this.btnOutputFile.Click += new System.EventHandler(this.btnOutputFile_Click);
			//
			//txtOFile
			//
			this.txtOFile.AcceptsReturn = true;
			this.txtOFile.AllowDrop = true;
			this.txtOFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtOFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.txtOFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
			this.txtOFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtOFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtOFile.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.txtOFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtOFile.Location = new System.Drawing.Point(9, 24);
			this.txtOFile.MaxLength = 0;
			this.txtOFile.Name = "txtOFile";
			this.txtOFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtOFile.Size = new System.Drawing.Size(409, 25);
			this.txtOFile.TabIndex = 2;
			this.txtOFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtOFile_DragDrop);
			this.txtOFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtOFile_DragEnter);
			this.txtOFile.MouseHover += new System.EventHandler(this.txtOFile_MouseHover);
			//
			//btnRun
			//
			this.btnRun.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRun.BackColor = System.Drawing.SystemColors.Control;
			this.btnRun.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRun.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRun.Location = new System.Drawing.Point(671, 489);
			this.btnRun.Name = "btnRun";
			this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRun.Size = new System.Drawing.Size(111, 32);
			this.btnRun.TabIndex = 0;
			this.btnRun.Text = "Run";
			this.btnRun.UseVisualStyleBackColor = false;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			//
			//lblDD
			//
			this.lblDD.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.lblDD.BackColor = System.Drawing.Color.Transparent;
			this.lblDD.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDD.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.lblDD.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDD.Location = new System.Drawing.Point(511, 444);
			this.lblDD.Name = "lblDD";
			this.lblDD.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDD.Size = new System.Drawing.Size(203, 22);
			this.lblDD.TabIndex = 27;
			this.lblDD.Text = "Drawdown (days)";
			this.lblDD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblDD1
			//
			this.lblDD1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.lblDD1.BackColor = System.Drawing.Color.Transparent;
			this.lblDD1.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDD1.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.lblDD1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDD1.Location = new System.Drawing.Point(720, 444);
			this.lblDD1.Name = "lblDD1";
			this.lblDD1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDD1.Size = new System.Drawing.Size(112, 22);
			this.lblDD1.TabIndex = 30;
			this.lblDD1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//helpProvider1
			//
            this.helpProvider1.HelpNamespace = NetStorm.Properties.Resources.admins;
            //
            //dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.InputVar,
            this.InputData});
            this.dataGridView1.Location = new System.Drawing.Point(498, 15);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.Size = new System.Drawing.Size(405, 425);
            this.dataGridView1.TabIndex = 31;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.Resize += new System.EventHandler(this.dataGridView1_Resize);
            //
            //InputVar
            //
            this.InputVar.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InputVar.DefaultCellStyle = dataGridViewCellStyle2;
            this.InputVar.HeaderText = "Simulation Parameters";
            this.InputVar.MinimumWidth = 6;
            this.InputVar.Name = "InputVar";
            this.InputVar.ReadOnly = true;
            this.InputVar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.InputVar.Width = 220;
            //
            //InputData
            //
            this.InputData.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.InputData.HeaderText = "";
            this.InputData.MinimumWidth = 6;
            this.InputData.Name = "InputData";
            this.InputData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.InputData.Width = 80;
            //
            //frmAnalyzeSTORMOptiTreat
            //
            this.AcceptButton = this.btnRun;
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 18);
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(925, 539);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.lblDD1);
            this.Controls.Add(this.fraUnits);
            this.Controls.Add(this.FraRunControl);
            this.Controls.Add(this.FraOverflowMethod);
            this.Controls.Add(this.FraChangeParam);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.Frame2);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.lblDD);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, "");
            this.helpProvider1.SetHelpString(this, "180");
            this.Location = new System.Drawing.Point(184, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAnalyzeSTORMOptiTreat";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "STORM";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAnalyzeSTORMOptiTreat_FormClosing);
            this.Load += new System.EventHandler(this.frmAnalyzeSTORMOptiTreat_Load);
            this.fraUnits.ResumeLayout(false);
            this.FraRunControl.ResumeLayout(false);
            this.FraOverflowMethod.ResumeLayout(false);
            this.FraChangeParam.ResumeLayout(false);
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Column 0 holds the read-only row labels and column 1 the values. Every method indexes
		/// cells as [column, row].
		/// </summary>
		private DataGridView dataGridView1;
		private DataGridViewTextBoxColumn InputVar;
		private DataGridViewTextBoxColumn InputData;

		/// <summary>
		/// Restores the last session in a fixed order: help setup, grid rows, file paths, grid
		/// values, units, the three option groups, then a rebuild for the restored run mode and a
		/// column fit.
		/// </summary>
		private void frmAnalyzeSTORMOptiTreat_Load(System.Object sender, System.EventArgs e)
		{
            FacadeObjects.HelpSettings.InitParams(this, helpProvider1, Global.HelpIDAnalyzeIDFSTORM);
            FacadeObjects.HelpSettings.SetHelpParams();

            SetUpSpreadSheet();
			// The grid is built first so the rows exist before any cell is assigned.
			txtFile.Text = RegistryHelper.GetSetting("STORM", "ifile", null);
			txtOFile.Text = RegistryHelper.GetSetting("OptiTreat", "ofile", null);
			string momValue;
			// These STORM "sp" values overwrite the OptiTreat values that SetUpSpreadSheet has
			// just loaded, so the last-run inputs win.
			for (int intIndex = 0; intIndex <= 14; intIndex++) {
				dataGridView1[1, intIndex].Value = RegistryHelper.GetSetting("STORM", "sp" + intIndex, "0");
			}
			string strUnits = RegistryHelper.GetSetting("OptiTreat", "Units", "1");
			// Units are set before the run-control refresh at the end, because that refresh reads
			// fraUnits.Tag for its secondary-treatment label.
			SetUpUnits(strUnits);
			momValue = RegistryHelper.GetSetting("OptiTreat", "ConstantParam", "0");
			SetConstantParam(momValue);
			// Checking a target other than the designer default fires that target's handler, which
			// rebuilds the grid through SetTC before the run mode is restored.
			momValue = RegistryHelper.GetSetting("OptiTreat", "Target", "0");
			SetTarget(momValue);
			momValue = RegistryHelper.GetSetting("OptiTreat", "SimType", "0");
			SetSimType(momValue);
			// This is called directly because restoring the checked states above may not raise the
			// event for the already-checked option. It rebuilds the grid rows for the restored run
			// mode.
			optRC_CheckedChanged(sender, e);
			// The column split is applied once here so the two columns fill the grid's client
			// width from the start.
			dataGridView1_Resize(sender, e);
			string format = RegistryHelper.GetSetting("Options", "DCIAformat", "1");
			// The relabel matches the scaling applied in btnRun_Click, where the coefficient is
			// multiplied by the DCIA factor.
			if (format == "0.01") {
				dataGridView1[0, 1].Value = "Runoff Coefficient (%)";
			}

		}

		/// <summary>
		/// The codes match FraRunControl.Tag and the "SimType" key saved on closing. An unknown
		/// code leaves the designer default checked.
		/// </summary>
		private void SetSimType(string strSimType)
		{
			// Checking a button that was not already checked raises optRC_CheckedChanged twice,
			// once for the button losing its check and once for the new one. The grid is therefore
			// rebuilt twice.
			switch (strSimType) {
				case "0":
					optRCSingleSimulation.Checked = true;
					break;
				case "1":
					optRCGoalSeek.Checked = true;
					break;
				case "2":
					optRCArithSeq.Checked = true;
					break;
				//geometric
				case "3":
					optRCGeoSeq.Checked = true;
					break;
			}
		}

		/// <summary>
		/// The codes match the tags set by the Target option handlers. Those handlers already set
		/// the tag and call SetTC whenever a different button becomes checked.
		/// </summary>
		private void SetTarget(string strTarget)
		{
			switch (strTarget) {
				case "0":
					optTCOverflows.Checked = true;
					break;
				case "1":
					optTCFirstFlush.Checked = true;
					break;
				case "2":
					optTCPercentCapture.Checked = true;
					break;
				case "3":
					optTCEfficientSize.Checked = true;
					break;
			}
			// The tag is set even for an unknown code, and btnRun_Click later converts it to an
			// int.
			FraOverflowMethod.Tag = strTarget;
		}

		/// <summary>
		/// The codes match the tags set by the Constant option handlers: 0 storage, 1 treatment, 2
		/// drawdown time, 3 none.
		/// </summary>
		private void SetConstantParam(string strContantParam)
		{
			switch (strContantParam) {
				case "0":
					optConstStorage.Checked = true;
					break;
				case "1":
					optConstTreatment.Checked = true;
					break;
				case "2":
					optConstDrawdownTime.Checked = true;
					break;
				case "3":
					optConstNone.Checked = true;
					break;
			}
			// Setting the tag after the switch also covers a code whose button was already
			// checked, where no CheckedChanged handler runs.
			FraChangeParam.Tag = strContantParam;
		}

		/// <summary>
		/// The registry keys follow row order 0 to 14. The swallowed catch covers cells that do not
		/// exist when the grid has fewer rows.
		/// </summary>
		protected void GetSpreadSheetValues()
		{
			// The row order here must match SaveSpreadSheetValues and the labels in
			// SetUpSpreadSheet, because each row is tied to its own registry key.
			try {
				dataGridView1[1, 0].Value = RegistryHelper.GetSetting("OptiTreat", "Area", "0");
				dataGridView1[1, 1].Value = RegistryHelper.GetSetting("OptiTreat", "RunoffCoefficient", "0");
				dataGridView1[1, 2].Value = RegistryHelper.GetSetting("OptiTreat", "InfiltrationRate", "0");
				dataGridView1[1, 3].Value = RegistryHelper.GetSetting("OptiTreat", "Dry Weather Flow", "0");
				dataGridView1[1, 4].Value = RegistryHelper.GetSetting("OptiTreat", "Treatment", "0");
				dataGridView1[1, 5].Value = RegistryHelper.GetSetting("OptiTreat", "Storage", "0");
				dataGridView1[1, 6].Value = RegistryHelper.GetSetting("OptiTreat", "InitialAbstraction", "0");
				dataGridView1[1, 7].Value = RegistryHelper.GetSetting("OptiTreat", "EvaporationRate", "0");
				dataGridView1[1, 8].Value = RegistryHelper.GetSetting("OptiTreat", "IntereventTime", "0");
				dataGridView1[1, 9].Value = RegistryHelper.GetSetting("OptiTreat", "FirstFlush", "0");
				dataGridView1[1, 10].Value = RegistryHelper.GetSetting("OptiTreat", "FirstFlushDuration", "0");
				dataGridView1[1, 11].Value = RegistryHelper.GetSetting("OptiTreat", "MaximumNumberOfIterations", "0");
				dataGridView1[1, 12].Value = RegistryHelper.GetSetting("OptiTreat", "MaximumDrawdown", "0");
				dataGridView1[1, 13].Value = RegistryHelper.GetSetting("OptiTreat", "TreatmentMultiplier", "0");
				dataGridView1[1, 14].Value = RegistryHelper.GetSetting("OptiTreat", "StorageMultiplier", "0");
			} catch {
			}
		}

		/// <summary>
		/// If any cell value is null, ToString throws, and every later row is left unsaved.
		/// </summary>
		protected void SaveSpreadSheetValues()
		{
			try {
				// Rows are written in the same order they are read. When the grid has 12 or 9
				// rows, only those rows are written, and the keys for the later rows keep their
				// earlier values.
				RegistryHelper.SaveSetting("OptiTreat", "Area", dataGridView1[1, 0].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "RunoffCoefficient", dataGridView1[1, 1].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "InfiltrationRate", dataGridView1[1, 2].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "Dry Weather Flow", dataGridView1[1, 3].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "Treatment", dataGridView1[1, 4].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "Storage", dataGridView1[1, 5].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "InitialAbstraction", dataGridView1[1, 6].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "EvaporationRate", dataGridView1[1, 7].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "IntereventTime", dataGridView1[1, 8].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "FirstFlush", dataGridView1[1, 9].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "FirstFlushDuration", dataGridView1[1, 10].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "MaximumNumberOfIterations", dataGridView1[1, 11].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "MaximumDrawdown", dataGridView1[1, 12].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "TreatmentMultiplier", dataGridView1[1, 13].Value.ToString());
				RegistryHelper.SaveSetting("OptiTreat", "StorageMultiplier", dataGridView1[1, 14].Value.ToString());
			} catch {
			}
		}
		/// <summary>
		/// This resets the row count to 15 and the US labels. The callers then re-apply the
		/// chosen units and the mode-specific rows and labels.
		/// </summary>
		protected void SetUpSpreadSheet()
		{
			// Setting RowCount on a shorter grid appends empty rows at the end. On a 15-row grid,
			// the existing rows stay until their values are reloaded below.
			dataGridView1.RowCount = 15;
			dataGridView1[0, 0].Value = "Area (acres)";
			dataGridView1[0, 1].Value = "Runoff coefficient";
			dataGridView1[0, 2].Value = "Infiltration rate (inches/hour)";
			dataGridView1[0, 3].Value = "DWF (mgd)";
			dataGridView1[0, 4].Value = "Treatment (mgd)";
			dataGridView1[0, 5].Value = "Storage (MG)";
			dataGridView1[0, 6].Value = "Initial abstraction (inches)";
			dataGridView1[0, 7].Value = "Evaporation rate (inches/day)";
			dataGridView1[0, 8].Value = "Interevent time (hours)";
			dataGridView1[0, 9].Value = "First flush (inches)";
			dataGridView1[0, 10].Value = "First flush duration (hours)";
			dataGridView1[0, 11].Value = "Maximum number of iterations";
			dataGridView1[0, 12].Value = "Maximum drawdown (days)";
			dataGridView1[0, 13].Value = "Treatment multiplier";
			dataGridView1[0, 14].Value = "Storage multiplier";
			// Reloading here overwrites every value the grid held, so any caller that needs the
			// current edits must save them first, as optRC_CheckedChanged does.
			GetSpreadSheetValues();
		}
		protected void SetUpUnits(string strUnits)
		{
			// The Checked* method is called explicitly because setting Checked on a button that is
			// already checked raises no event, and the tag would otherwise stay unset. An unknown
			// code changes nothing.
			switch (strUnits) {
				case "0":
					optUnitsMetric.Checked = true;
					CheckedUnitsMetric();
					break;
				case "1":
					optUnitsUS.Checked = true;
					CheckedUnitsUS();
					break;
				case "2":
					optUnitsAcreFt.Checked = true;
					CheckedUnitsAcreFt();
					break;
			}
		}

		private void btnPrecipFile_Click(System.Object sender, System.EventArgs e)
		{
			// DisplayData is shared, so every property is reassigned and TxtBox is pointed at
			// txtFile before the dialog opens.
			try {
				FacadeObjects.DisplayData.MultiSelect = false;
				FacadeObjects.DisplayData.TitleDialog = "Select File";
				FacadeObjects.DisplayData.Filter = "NetSTORM files|*.1h; *.dat;|All files|*.*";
				FacadeObjects.DisplayData.FileName = txtFile.Text.Trim();
				FacadeObjects.DisplayData.TxtBox = txtFile;
				FacadeObjects.DisplayData.ShowDialog();
			} catch (Exception exc) {
				MessageBox.Show("Could not load the file" + exc.Message);
			}
		}

		private void btnOutputFile_Click(System.Object sender, System.EventArgs e)
		{
			// This uses the same shared facade as the precipitation button but opens the save
			// dialog and targets txtOFile. Each property is reset first so nothing from the other
			// button carries over.
			try {
				FacadeObjects.DisplayData.MultiSelect = false;
				FacadeObjects.DisplayData.TitleDialog = "Save output as";
				FacadeObjects.DisplayData.Filter = "Output file|*.txt; *.dat;|All files|*.*";
				FacadeObjects.DisplayData.FileName = txtOFile.Text.Trim();
				FacadeObjects.DisplayData.TxtBox = txtOFile;
				FacadeObjects.DisplayData.ShowDialogSave();
			} catch (Exception exc) {
				MessageBox.Show("Could not load the file" + exc.Message);
			}
		}


		/// <summary>
		/// This returns the unit label for the secondary-treatment row and re-enables None, which
		/// SetStorageTreatDrawdown disables. fraUnits.Tag must be set first, as SetUpUnits does on
		/// load.
		/// </summary>
		private string SetRC()
		{
			optConstNone.Enabled = true;
			// An unknown units code returns an empty string, so the single-simulation label reads
			// "Secondary Treatment ()".
			string returnvalue = string.Empty;
			switch (fraUnits.Tag.ToString()) {
				case "0":
					returnvalue = "MLD";
					break;
				case "1":
					returnvalue = "mgd";
					break;
				case "2":
					returnvalue = "acre-ft/d";
					break;
			}
			return returnvalue;
		}
		/// <summary>
		/// The rebuild runs in this order: save the values, rebuild the 15 rows, reapply the unit
		/// labels, then set the mode's row count, labels and group states, and record the mode code
		/// in FraRunControl.Tag.
		/// </summary>
		private void optRC_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			//run control
			SaveSpreadSheetValues();
			SetUpSpreadSheet();
			// This runs before the mode's tag is updated, so its row-11 label follows the previous
			// mode. The single-simulation branch overwrites that label anyway.
			SetUpUnits(fraUnits.Tag.ToString());
			if (optRCSingleSimulation.Checked == true) {
				//single
				string strSecondary = SetRC();
				FraRunControl.Tag = "0";
				// Single simulation uses 12 rows. Row 11 is secondary treatment, and neither the
				// Constant nor the Target option group applies.
				dataGridView1.RowCount = 12;
				dataGridView1[0, 11].Value = "Secondary Treatment (" + strSecondary + ")";
				FraChangeParam.Enabled = false;
				FraOverflowMethod.Enabled = false;
				// Row 11 is reloaded from its own key because SetUpSpreadSheet has just filled it
				// with the stored iteration count.
				dataGridView1[1, 11].Value = RegistryHelper.GetSetting("OptiTreat", "Secondary", "0");
			} else if (optRCArithSeq.Checked == true) {
				// This is called here only to re-enable None, because row 11 keeps its iteration
				// label in sequence modes.
				SetRC();
				FraRunControl.Tag = "2";
				SetRCSequences();
				// The arithmetic mode relabels rows 13 and 14 as increments, while the geometric
				// mode keeps them as multipliers. This matches the CURVEGEN branches in
				// btnRun_Click, which hold a quantity fixed with 0 or 1 respectively.
				dataGridView1[0, 13].Value = "Treatment increment";
				dataGridView1[0, 14].Value = "Storage increment";
			} else if (optRCGoalSeek.Checked == true) {
				//goal seek
				SetRC();
				FraRunControl.Tag = "1";
				// SetTC below replaces this count, because it rebuilds the grid again and then
				// sets 12 or 9 rows for the stored target.
				dataGridView1.RowCount = 12;
				FraChangeParam.Enabled = true;
				FraOverflowMethod.Enabled = true;
				// The grid is rebuilt for the stored target. Most efficient size has no target
				// row, so its value is not reloaded.
				SetTC(FraOverflowMethod.Tag.ToString());
				if (FraOverflowMethod.Tag.ToString() != "3")
					dataGridView1[1, 11].Value = RegistryHelper.GetSetting("OptiTreat", "TargetValue", "0");
			} else if (optRCGeoSeq.Checked == true) {
				SetRC();
				FraRunControl.Tag = "3";
				SetRCSequences();
				dataGridView1[0, 13].Value = "Treatment multiplier";
				dataGridView1[0, 14].Value = "Storage multiplier";
			}
		}

		/// <summary>
		/// Sequence modes use all 15 rows. Row 11 is the iteration count and rows 13 and 14 are the
		/// increments or multipliers.
		/// </summary>
		private void SetRCSequences()
		{
			dataGridView1.RowCount = 15;
			dataGridView1[0, 11].Value = "Maximum number of iterations";
			FraChangeParam.Enabled = true;
			// The target condition applies only to goal seek, so it is disabled here. Constant
			// stays enabled to choose which quantity the sequence holds fixed.
			FraOverflowMethod.Enabled = false;
			// The iteration count has its own key, separate from the grid's
			// MaximumNumberOfIterations key, and btnRun_Click writes it before each sequence run.
			dataGridView1[1, 11].Value = RegistryHelper.GetSetting("OptiTreat", "MaxIter", "0");
		}

		/// <summary>
		/// Only the button gaining the check writes the tag, so the unchecking event of the
		/// previous button cannot overwrite the new code.
		/// </summary>
		private void optConstNone_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			//constant
			if (optConstNone.Checked == true)
				FraChangeParam.Tag = "3";
		}

		private void optConstStorage_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (optConstStorage.Checked == true)
				FraChangeParam.Tag = "0";
		}

		private void optConstTreatment_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (optConstTreatment.Checked == true)
				FraChangeParam.Tag = "1";
		}

		private void optConstDrawdownTime_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (optConstDrawdownTime.Checked == true)
				FraChangeParam.Tag = "2";
		}

		/// <summary>
		/// Each target handler stores its code and rebuilds the grid. The Checked test filters out
		/// the event for the button losing its check, so SetTC runs once per change.
		/// </summary>
		private void optTCOverflows_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			//target cndtion
			if (optTCOverflows.Checked == true) {
				FraOverflowMethod.Tag = "0";
				SetTC(FraOverflowMethod.Tag.ToString());
			}
		}

		private void optTCFirstFlush_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (optTCFirstFlush.Checked == true) {
				FraOverflowMethod.Tag = "1";
				SetTC(FraOverflowMethod.Tag.ToString());
			}
		}

		private void optTCPercentCapture_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (optTCPercentCapture.Checked == true) {
				FraOverflowMethod.Tag = "2";
				SetTC(FraOverflowMethod.Tag.ToString());
			}
		}

		private void optTCEfficientSize_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (optTCEfficientSize.Checked == true) {
				FraOverflowMethod.Tag = "3";
				SetTC(FraOverflowMethod.Tag.ToString());
			}
		}
		/// <summary>
		/// This rebuilds the grid for a target condition. The first three targets put the target in
		/// row 11 and forbid None as the constant.
		/// </summary>
		private void SetTC(string FraOverflowMethodTag)
		{
			SetUpSpreadSheet();
			SetUpUnits(fraUnits.Tag.ToString());
			switch (FraOverflowMethodTag) {
				case "0":
					//overflows
					SetStorageTreatDrawdown();
					// Row 11's label is the option text itself, for example "Overflows /yr".
					dataGridView1[0, 11].Value = optTCOverflows.Text;
					break;
				case "1":
					SetStorageTreatDrawdown();
					dataGridView1[0, 11].Value = optTCFirstFlush.Text;
					break;
				case "2":
					SetStorageTreatDrawdown();
					dataGridView1[0, 11].Value = optTCPercentCapture.Text;
					break;
				case "3":
					// Most efficient size drops to 9 rows and fixes drawdown time as the constant.
					dataGridView1.RowCount = 9;
					FraChangeParam.Enabled = false;
					// If the button was not already checked, this fires
					// optConstDrawdownTime_CheckedChanged, which sets FraChangeParam.Tag to "2"
					// for the run.
					optConstDrawdownTime.Checked = true;
					if (optTCEfficientSize.Checked == false) {
						dataGridView1[1, 11].Value = 99.99;
						dataGridView1[0, 11].Value = optConstNone.Text;
					}
					break;
			}
		}

		/// <summary>
		/// Goal seek for a count or percentage needs a constant parameter, so None is switched to
		/// Storage.
		/// </summary>
		private void SetStorageTreatDrawdown()
		{
			dataGridView1.RowCount = 12;
			FraChangeParam.Enabled = true;
			// None is disabled before any switch away from it. Checking Storage then fires its
			// handler, which sets FraChangeParam.Tag to "0".
			optConstNone.Enabled = false;
			if (optConstNone.Checked == true) {
				optConstStorage.Checked = true;
			}
		}

		/// <summary>
		/// The coefficient row's label: "(%)" when the options take the coefficient as a percent.
		/// </summary>
		private static string RunoffCoefficientLabel()
		{
			// The setting is read on every call, so a changed option takes effect at the next
			// relabel.
			return RegistryHelper.GetSetting("Options", "DCIAformat", "1") == "0.01" ? "Runoff Coefficient (%)" : "Runoff Coefficient";
		}

		private void optUnitsMetric_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			CheckedUnitsMetric();
		}
		/// <summary>
		/// Only the labels change. The values in column 1 are not converted, so the existing
		/// numbers are read in the newly chosen units.
		/// </summary>
		private void CheckedUnitsMetric()
		{
			if (optUnitsMetric.Checked == true) {
				//units
				fraUnits.Tag = "0";
				// Rows 8 and 10 are in hours in every unit system, so they are never relabelled.
				dataGridView1[0, 0].Value = "Area (ha)";
				dataGridView1[0, 1].Value = RunoffCoefficientLabel();
				dataGridView1[0, 2].Value = "Infiltration rate (mm/hour)";
				dataGridView1[0, 3].Value = "DWF (MLD)";
				dataGridView1[0, 4].Value = "Treatment (MLD)";
				dataGridView1[0, 5].Value = "Storage (ML) ";
				dataGridView1[0, 6].Value = "Initial abstraction (mm)";
				dataGridView1[0, 7].Value = "Evaporation rate (mm/day)";
				dataGridView1[0, 9].Value = "First flush (mm)";
				// The secondary-treatment label applies only in single-simulation mode, which is
				// the only mode where row 11 holds that value.
				if (FraRunControl.Tag.ToString() == "0")
					dataGridView1[0, 11].Value = "Secondary Treatment(MLD)";
			}
		}

		private void optUnitsUS_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			CheckedUnitsUS();
		}
		private void CheckedUnitsUS()
		{
			if (optUnitsUS.Checked == true) {
				//units
				fraUnits.Tag = "1";
				// These are the same labels SetUpSpreadSheet writes, so choosing US after a
				// rebuild changes only the coefficient label and, in single mode, row 11.
				dataGridView1[0, 0].Value = "Area (acres)";
				dataGridView1[0, 1].Value = RunoffCoefficientLabel();
				dataGridView1[0, 2].Value = "Infiltration rate (inches/hour)";
				dataGridView1[0, 3].Value = "DWF (mgd)";
				dataGridView1[0, 4].Value = "Treatment (mgd)";
				dataGridView1[0, 5].Value = "Storage (MG) ";
				dataGridView1[0, 6].Value = "Initial abstraction (inches)";
				dataGridView1[0, 7].Value = "Evaporation rate (inches/day)";
				dataGridView1[0, 9].Value = "First flush (inches)";
				if (FraRunControl.Tag.ToString() == "0")
					dataGridView1[0, 11].Value = "Secondary Treatment(mgd)";
			}
		}

		private void optUnitsAcreFt_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			CheckedUnitsAcreFt();
		}
		private void CheckedUnitsAcreFt()
		{
			if (optUnitsAcreFt.Checked == true) {
				//units
				fraUnits.Tag = "2";
				dataGridView1[0, 0].Value = "Area (acres)";
				dataGridView1[0, 1].Value = RunoffCoefficientLabel();
				dataGridView1[0, 2].Value = "Infiltration rate (inches/hour)";
				// Only the flow and storage labels differ from the US MG set. Area and depths stay
				// in acres and inches.
				dataGridView1[0, 3].Value = "DWF (acre-ft/d)";
				dataGridView1[0, 4].Value = "Treatment (acre-ft/d)";
				dataGridView1[0, 5].Value = "Storage (acre-ft) ";
				dataGridView1[0, 6].Value = "Initial abstraction (inches)";
				dataGridView1[0, 7].Value = "Evaporation rate (inches/day)";
				dataGridView1[0, 9].Value = "First flush (inches)";
				if (FraRunControl.Tag.ToString() == "0")
					dataGridView1[0, 11].Value = "Secondary Treatment(acre-ft/d)";
			}
		}

		/// <summary>
		/// Checks both paths, saves the grid under the STORM keys, converts the cells to the
		/// solver's float and int arguments, calls the native routine for the run mode, and then
		/// shows the output file.
		/// </summary>
		private void btnRun_Click(System.Object sender, System.EventArgs e)
		{
			//input
			bool ipFileExists = false;
			bool opFileExists = false;
			//output
			ArrayList ifileData = new ArrayList();

			// Native-call, missing-library, NetSTORMIOException and number-format failures are
			// caught here and shown in a message box. Any other exception leaves this handler.
			try {
				// The input is checked with FileExists and the output with FileExist. The output
				// check runs only when the input check passes.
				ipFileExists = FacadeObjects.DisplayData.FileExists(txtFile.Text.Trim());
				if (ipFileExists) {
					opFileExists = FacadeObjects.DisplayData.FileExist(txtOFile.Text.Trim());
					// Both paths must pass their existence checks before anything is saved or run.
					// If either check fails, nothing happens past the checks' own messages.
					if (ipFileExists & opFileExists) {

						ifileData.Clear();

						// Index 0 is the input path and index 1 the output path, which is the list
						// layout Compare_OP_IP_FileNames receives.
						ifileData.Add(txtFile.Text.Trim());
						ifileData.Add(txtOFile.Text.Trim());

						// This is the first of two same-name checks. It uses the facade's
						// comparison, and the plain string comparison further down runs only after
						// the grid values have been saved.
						bool fileNamesAreSame = FacadeObjects.DisplayData.Compare_OP_IP_FileNames(ifileData, 1, 1);
						if (fileNamesAreSame == false) {
							// The DCIA setting is a scale factor for the coefficient row. For
							// example, with "0.01" an entry of 50 becomes 0.5. Convert uses the
							// current culture, so a saved "0.01" must parse under that culture.
							float dciaFactor = System.Convert.ToSingle(RegistryHelper.GetSetting("Options", "DCIAformat", "1"));
							// Empty cells are written back as "0" so the Convert calls below never
							// see a null cell. Every visible row is also stored under the STORM
							// "sp" keys that the Load handler reads.
							for (int intIndex = 0; intIndex < dataGridView1.RowCount; intIndex++) {
								if (dataGridView1[1, intIndex].Value == null) {
									dataGridView1[1, intIndex].Value = "0";
								}
								string strVal = dataGridView1[1, intIndex].Value.ToString();
								RegistryHelper.SaveSetting("STORM", "sp" + intIndex, strVal);
							}
							// A zero infiltration rate is replaced with 100 before the run.
							if (dataGridView1[1, 2].Value.ToString() == "0") {
								dataGridView1[1, 2].Value = "100";
								RegistryHelper.SaveSetting("STORM", "sp2", dataGridView1[1, 2].Value.ToString());
							}
							// String.CompareTo is culture-aware and case-sensitive, so "A.dat" and
							// "a.dat" count as different names here.
							if (txtFile.Text.Trim().CompareTo(txtOFile.Text.Trim()) == 0) {
								MessageBox.Show("Output file has same name as input file", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								return;
							}
							// Pumping messages here lets the wait cursor and the orange status
							// label paint before the blocking native call.
							System.Windows.Forms.Application.DoEvents();
							this.Cursor = Cursors.WaitCursor;
							// toolStripLbl is never assigned in this form. The owner must set it
							// before Run, Close or closing, because all three write to it.
							toolStripLbl.BackColor = System.Drawing.Color.Orange;
							toolStripLbl.Text = "processing...";

							// Set data up to pass to DLL
							float Area = System.Convert.ToSingle((dataGridView1[1, 0].Value));
							// RV is the only input that is scaled before it is passed on. The grid
							// cell itself keeps the unscaled value.
							float RV = System.Convert.ToSingle(dataGridView1[1, 1].Value) * dciaFactor;
							float IRate = System.Convert.ToSingle(dataGridView1[1, 2].Value);
							float DWF = System.Convert.ToSingle(dataGridView1[1, 3].Value);
							float TPT = System.Convert.ToSingle(dataGridView1[1, 4].Value);
							float Storage = System.Convert.ToSingle(dataGridView1[1, 5].Value);
							// Grid rows map to arguments by index, not by their position in the
							// calls: row 8 is interevent time, and rows 6 and 7 are initial
							// abstraction and evaporation.
							float InterEvent = System.Convert.ToSingle(dataGridView1[1, 8].Value);
							float InitAbstract = System.Convert.ToSingle(dataGridView1[1, 6].Value);
							float Evap = System.Convert.ToSingle(dataGridView1[1, 7].Value);
							float FF = 0.0f;
							float FFDur = 0.0f;
							// Goal seek for most efficient size leaves only 9 rows. In that case
							// FF, FFDur and TargetVal keep these defaults, so the solver gets 99
							// as the target.
							float TargetVal = 99e+0f;
							int NumIter = 0;
							// Row 11 means something different in each mode: secondary treatment,
							// the target value, or the maximum iterations. It is read into
							// TargetVal in every mode.
							if (dataGridView1.RowCount > 9) {
								FF = System.Convert.ToSingle(dataGridView1[1, 9].Value);
								FFDur = System.Convert.ToSingle(dataGridView1[1, 10].Value);
								TargetVal = System.Convert.ToSingle(dataGridView1[1, 11].Value);
							}
							float MaxDrawdown = 0.0f;
							float TPMult = 0.0f;
							float STMult = 0.0f;
							// Only the sequence modes show 15 rows, so the drawdown and multiplier
							// cells are read only then.
							if (dataGridView1.RowCount > 12) {
								MaxDrawdown = System.Convert.ToSingle(dataGridView1[1, 12].Value);
								TPMult = System.Convert.ToSingle(dataGridView1[1, 13].Value);
								STMult = System.Convert.ToSingle(dataGridView1[1, 14].Value);
							}

							// These tags are the numeric codes the solver expects. The option
							// handlers keep them in step with the checked radio buttons, so a tag
							// must always hold a digit string.
							int MeasUnits = System.Convert.ToInt32(fraUnits.Tag.ToString());
							int ConstParam = System.Convert.ToInt32(FraChangeParam.Tag.ToString());
							int TargetCnd = System.Convert.ToInt32(FraOverflowMethod.Tag.ToString());

							// FraRunControl.Tag picks the routine: 0 single (STOREFRONT), 1 goal
							// seek (OPTITREAT), 2 and 3 sequences (CURVEGEN).
							switch (FraRunControl.Tag.ToString()) {
								case "0":
									// Each mode stores row 11 under its own key (Secondary,
									// TargetValue, MaxIter). This way, switching modes in
									// optRC_CheckedChanged restores the right value for that mode.
									RegistryHelper.SaveSetting("OptiTreat", "Secondary", TargetVal.ToString());
									SaveSpreadSheetValues();
									// The library is loaded just before each call and freed right
									// after. The native state does not outlive one run.
									NativeLibrary.LoadFortranLib();
									// The last two arguments are the string lengths the native
									// routine takes for the two path arguments. They must stay in
									// step with the trimmed paths passed before them.
									Win32API.STOREFRONT(txtFile.Text.Trim(), txtOFile.Text.Trim(), ref Area, ref InitAbstract, ref Evap, ref InterEvent, ref RV, ref TPT, ref TargetVal, ref DWF, ref Storage, ref FF, ref FFDur, ref IRate, ref MeasUnits, txtFile.Text.Trim().Length, txtOFile.Text.Trim().Length);
									NativeLibrary.FreeFortranLib();
									break;
								case "1":
									RegistryHelper.SaveSetting("OptiTreat", "TargetValue", TargetVal.ToString());
									SaveSpreadSheetValues();
									NativeLibrary.LoadFortranLib();
									// The argument order differs from STOREFRONT: RV, TPT, DWF and
									// Storage come before the abstraction, evaporation and
									// interevent values. Goal seek is the only routine that
									// receives ConstParam and TargetCnd.
									Win32API.OPTITREAT(txtFile.Text.Trim(), txtOFile.Text.Trim(), ref Area, ref RV, ref TPT, ref DWF, ref Storage, ref InitAbstract, ref Evap, ref InterEvent, ref FF, ref FFDur, ref TargetVal, ref ConstParam, ref TargetCnd, ref IRate, ref MeasUnits, txtFile.Text.Trim().Length, txtOFile.Text.Trim().Length);
									NativeLibrary.FreeFortranLib();
									break;
								case "2":
									// In the arithmetic sequence, an increment of 0 holds a
									// quantity fixed. Constant treatment zeroes the storage
									// increment, and constant drawdown zeroes the treatment
									// increment. With None, treatment starts at 0 and steps by 1.
									switch (FraChangeParam.Tag.ToString()) {
										case "1":
											dataGridView1[1, 14].Value = "0";
											STMult = System.Convert.ToSingle(dataGridView1[1, 14].Value.ToString());
											break;
										case "2":
											dataGridView1[1, 13].Value = "0";
											//multiplier = 0
											TPMult = System.Convert.ToSingle(dataGridView1[1, 13].Value.ToString());
											break;
										case "3":
											dataGridView1[1, 4].Value = "0";
											TPT = System.Convert.ToSingle(dataGridView1[1, 4].Value.ToString());
											dataGridView1[1, 13].Value = "1";
											TPMult = System.Convert.ToSingle(dataGridView1[1, 13].Value.ToString());
											break;
									}
									// Row 12 is read again after the switch so that the same cell
									// feeds both the saved drawdown and Elev.
									MaxDrawdown = System.Convert.ToSingle(dataGridView1[1, 12].Value.ToString());
									// The arithmetic and geometric CURVEGEN calls differ only in
									// the sign of Elev and in the held multiplier values. Here the
									// drawdown is passed negated, for example 3 days becomes -3.
									float Elev = -1f * MaxDrawdown;
									RegistryHelper.SaveSetting("OptiTreat", "MaxIter", TargetVal.ToString());
									SaveSpreadSheetValues();
									// Row 11 holds the iteration count in sequence modes.
									// Convert.ToInt32 rounds half to even, so 2.5 becomes 2.
									NumIter = System.Convert.ToInt32(TargetVal);
									NativeLibrary.LoadFortranLib();
									Win32API.CURVEGEN(txtFile.Text.Trim(), txtOFile.Text.Trim(), ref Area, ref RV, ref TPT, ref DWF, ref Storage, ref InitAbstract, ref Evap, ref InterEvent, ref FF, ref FFDur, ref NumIter, ref Elev, ref TPMult, ref STMult, ref IRate, ref MeasUnits, txtFile.Text.Trim().Length, txtOFile.Text.Trim().Length);
									NativeLibrary.FreeFortranLib();
									break;
								case "3":
									// geometric
									switch (FraChangeParam.Tag.ToString()) {
										// In the geometric sequence, a multiplier of 1 holds a
										// quantity fixed, the counterpart of the 0 increment in
										// the arithmetic branch. For example, constant treatment
										// sets the storage multiplier to 1.
										case "1":
											dataGridView1[1, 14].Value = "1";
											STMult = System.Convert.ToSingle(dataGridView1[1, 14].Value.ToString());
											break;
										case "2":
											dataGridView1[1, 13].Value = "1";
											TPMult = System.Convert.ToSingle(dataGridView1[1, 13].Value.ToString());
											break;
										// With None, treatment is set to 0 with a multiplier of 1,
										// so it stays at 0 through the whole geometric sequence.
										case "3":
											dataGridView1[1, 4].Value = "0";
											TPT = System.Convert.ToSingle(dataGridView1[1, 4].Value.ToString());
											dataGridView1[1, 13].Value = "1";
											TPMult = System.Convert.ToSingle(dataGridView1[1, 13].Value.ToString());
											break;
									}
									MaxDrawdown = System.Convert.ToSingle(dataGridView1[1, 12].Value.ToString());
									// Positive drawdown, unlike the negated value in the
									// arithmetic branch.
									Elev = MaxDrawdown;
									RegistryHelper.SaveSetting("OptiTreat", "MaxIter", TargetVal.ToString());
									SaveSpreadSheetValues();
									NumIter = System.Convert.ToInt32(TargetVal);
									NativeLibrary.LoadFortranLib();
									Win32API.CURVEGEN(txtFile.Text.Trim(), txtOFile.Text.Trim(), ref Area, ref RV, ref TPT, ref DWF, ref Storage, ref InitAbstract, ref Evap, ref InterEvent, ref FF, ref FFDur, ref NumIter, ref Elev, ref TPMult, ref STMult, ref IRate, ref MeasUnits, txtFile.Text.Trim().Length, txtOFile.Text.Trim().Length);
									NativeLibrary.FreeFortranLib();
									break;
							}
							// Pumping messages again lets queued input and paint run before the
							// cursor is restored and the output viewer opens.
							System.Windows.Forms.Application.DoEvents();
							this.Cursor = Cursors.Default;
							// The output file is shown only after the native routine has returned.
							ShowDataInRTB(txtOFile.Text.Trim());
							toolStripLbl.Text = "Results in " + txtOFile.Text;
						} else {
							MessageBox.Show("Input/Output file names cannot be same.", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
				}
			} catch (System.AccessViolationException ex) {
				string strMessage = string.Format("Fortran call failed {0} ", ex.Message);
				MessageBox.Show(strMessage, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			} catch (System.DllNotFoundException ex) {
				MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			} catch (System.EntryPointNotFoundException ex) {
				MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			} catch (NetSTORMIOException ex) {
				MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			} catch (FormatException ex) {
				// A FormatException from a cell conversion is raised after the wait cursor and
				// status text were set, so both are reset here before the message is shown.
				this.Cursor = Cursors.Default;
				toolStripLbl.Text = "Status";
				MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void ShowDataInRTB(string strOutputFilePath)
		{
			// The facade's properties are set on every call because DisplayData is also used by
			// the file buttons with other values.
			FacadeObjects.DisplayData.HeaderText = "Output";
			FacadeObjects.DisplayData.ThisForm = this;
			FacadeObjects.DisplayData.OutputFilePath = strOutputFilePath;
			FacadeObjects.DisplayData.ShowData();
		}

		private void btnClose_Click(System.Object sender, System.EventArgs e)
		{
			// Closing raises FormClosing, which saves the settings before this line clears the
			// status label.
			Close();
			toolStripLbl.Text = "";
		}

		private void frmAnalyzeSTORMOptiTreat_FormClosing(Object sender, FormClosingEventArgs e)
		{
			// Only the paths and the four tags are saved here. Grid values are saved by the
			// selection handler and by Run. The input path is stored under the STORM key that Load
			// reads it back from.
			RegistryHelper.SaveSetting("STORM", "ifile", txtFile.Text.Trim());
			RegistryHelper.SaveSetting("OptiTreat", "ofile", txtOFile.Text.Trim());
			RegistryHelper.SaveSetting("OptiTreat", "ConstantParam", FraChangeParam.Tag.ToString());
			RegistryHelper.SaveSetting("OptiTreat", "Target", FraOverflowMethod.Tag.ToString());
			RegistryHelper.SaveSetting("OptiTreat", "SimType", FraRunControl.Tag.ToString());
			RegistryHelper.SaveSetting("OptiTreat", "Units", fraUnits.Tag.ToString());
			// When the form is closed with the Close button, the label ends up empty because
			// btnClose_Click clears it after this handler. Closing any other way leaves "Status".
			toolStripLbl.Text = "Status";
		}

		private void txtFile_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			// TxtBox is set before DragDrop so the shared facade targets this box rather than
			// whichever box it last served. DragEnter needs no target.
			FacadeObjects.DisplayData.TxtBox = txtFile;
			FacadeObjects.DisplayData.DragDrop(sender, e);

		}

		private void txtFile_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			FacadeObjects.DisplayData.DragEnter(sender, e);
		}

		private void txtFile_MouseHover(System.Object sender, System.EventArgs e)
		{
			// The tooltip is refreshed on each hover, so it always shows the current path,
			// including any part the box is too narrow to display.
			tt.SetToolTip(txtFile, txtFile.Text);
		}

		private void txtOFile_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			FacadeObjects.DisplayData.TxtBox = txtOFile;
			FacadeObjects.DisplayData.DragDrop(sender, e);
		}

		private void txtOFile_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			FacadeObjects.DisplayData.DragEnter(sender, e);
		}

		private void txtOFile_MouseHover(System.Object sender, System.EventArgs e)
		{
			tt.SetToolTip(txtOFile, txtOFile.Text);
		}
		private void dataGridView1_SelectionChanged(System.Object sender, System.EventArgs e)
		{
			if (dataGridView1.RowCount > 0) {
				// Only the treatment cell is checked for null. A null DWF or storage cell converts
				// to 0, so an empty storage entry shows 0.00.
				if (dataGridView1[1, 4].Value != null)
					if (dataGridView1[1, 4].Value.ToString() != "") {
						// Drawdown days = storage / (treatment - DWF). For example, 10 / (5 - 1) =
						// 2.50. The label is left unchanged when the difference is zero or
						// negative, so there is no division by zero, and while an entry is not a
						// number.
						try {
							float DDTime = System.Convert.ToSingle(dataGridView1[1, 4].Value) - System.Convert.ToSingle(dataGridView1[1, 3].Value);
							if (DDTime > 0) {
								lblDD1.Text = string.Format("{0:0.00}", System.Convert.ToSingle(dataGridView1[1, 5].Value) / DDTime);
							}
						} catch (FormatException) {
						}
					}
			}
			// Values are saved on every selection change. If there are fewer than 15 rows, the
			// indexer throws at the first missing row, and the swallowed catch means only the rows
			// before it are stored.
			SaveSpreadSheetValues();
		}

		private void dataGridView1_Resize(object sender, System.EventArgs e)
		{
			// This keeps the first column's share of the width. At the designer widths, 220 / 300
			// = 0.733, so a client width of 405 gives round(0.733 * 400) = 293 and 107 for the
			// second column.
			double colWidth = ((float)dataGridView1.Columns[0].Width / (float)(dataGridView1.Columns[0].Width + dataGridView1.Columns[1].Width));
			dataGridView1.Columns[0].Width = System.Convert.ToInt32(colWidth * (dataGridView1.ClientRectangle.Width - 5));
			dataGridView1.Columns[1].Width = dataGridView1.ClientRectangle.Width - dataGridView1.Columns[0].Width - 5;
		}

		private void FraRunControl_Enter(System.Object sender, System.EventArgs e)
		{
		}
	}
}

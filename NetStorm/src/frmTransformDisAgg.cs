/*
 * Collects the settings for a precipitation disaggregation run, passes them to the native DISAGG
 * routine with the chosen file, and then shows the input and output files. Each radio group keeps
 * its current choice as a string in its group box's Tag. The step options copy their Text into
 * that Tag, and the other options copy their own Tag. Load restores the Tags and checked options
 * from saved settings. Run parses the Tags into the native arguments, and Close writes them back
 * before the form closes. DisplayData handles file picking, drag and drop, and showing the files.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NetStorm.FacadeObjects;
using NetSTORMEngine;

namespace NetStorm
{
	/// <summary>
	/// This dialog gathers disaggregation settings into the group boxes' Tag strings, runs the
	/// native routine on the chosen file, and shows the input and output. The caller must assign
	/// toolStripLbl before Run or closing.
	/// </summary>
	internal class frmTransformDisAgg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Run writes progress and the output path here, and FormClosed resets it.
		/// </summary>
		public System.Windows.Forms.ToolStripLabel toolStripLbl;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip tt;
		public System.Windows.Forms.TextBox TxtSpikingFactor;
		private System.Windows.Forms.RadioButton optIP60;
		private System.Windows.Forms.RadioButton optIP30;
		private System.Windows.Forms.RadioButton optIP2;
		private System.Windows.Forms.RadioButton optIP5;
		private System.Windows.Forms.RadioButton optIP10;
		private System.Windows.Forms.RadioButton optIP12;
		private System.Windows.Forms.RadioButton optIP15;
		private System.Windows.Forms.RadioButton optIP20;
		public System.Windows.Forms.GroupBox FraSourceStep;
		public System.Windows.Forms.TextBox txtFile;
		public System.Windows.Forms.Button btnInput;
		public System.Windows.Forms.GroupBox fraInputFile;
		private System.Windows.Forms.RadioButton optPulseDepth1;
		private System.Windows.Forms.RadioButton optPulseDepth0;
		public System.Windows.Forms.GroupBox fraPulse;
		private System.Windows.Forms.RadioButton optOP30;
		private System.Windows.Forms.RadioButton optOP20;
		private System.Windows.Forms.RadioButton optOP15;
		private System.Windows.Forms.RadioButton optOP12;
		private System.Windows.Forms.RadioButton optOP10;
		private System.Windows.Forms.RadioButton optOP5;
		private System.Windows.Forms.RadioButton optOP2;
		private System.Windows.Forms.RadioButton optOP1;
		public System.Windows.Forms.GroupBox fraTimeStep;
		private System.Windows.Forms.RadioButton optStochastic;
		private System.Windows.Forms.RadioButton optDeterministic;
		public System.Windows.Forms.GroupBox fraDisaggMethod;
		public System.Windows.Forms.Label lblSpikingFactor;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.RadioButton optPulseDepth2;
		public System.Windows.Forms.GroupBox FraDateFormat;
		public System.Windows.Forms.RadioButton OptFormatMMDDYY;
		public System.Windows.Forms.RadioButton OptFormatYMD;
		private void btnInput_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				// These DisplayData properties are set before ShowDialog. The current trimmed path
				// is passed as the starting file name, and TxtBox is pointed at this form's path
				// box.
				DisplayData.MultiSelect = false;
				DisplayData.TitleDialog = "Select File";
				DisplayData.Filter = "Precip data|*.dat;*.1h;|All files|*.*";
				DisplayData.FileName = txtFile.Text.Trim();
				DisplayData.TxtBox = txtFile;
				DisplayData.ShowDialog();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		private void btnRun_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				// Nothing below runs unless the trimmed path names an existing file.
				if (DisplayData.FileExists(txtFile.Text.Trim()))
				{
					// A step tag that is not a number makes double.Parse throw FormatException.
					// The last catch below handles it.
					double input_step = double.Parse(FraSourceStep.Tag.ToString());
					double output_step = double.Parse(fraTimeStep.Tag.ToString());
					// The input step must be a whole multiple of the output step and strictly
					// larger. 60 in and 15 out passes. 60 in and 60 out, or 15 in and 20 out, is
					// rejected.
					if (input_step % output_step != 0 || input_step <= output_step)
					{
						MessageBox.Show("Input timestep must be an integer multiple of output timestep !!");
					}
					else
					{
						toolStripLbl.BackColor = System.Drawing.Color.Orange;
						// DoEvents lets the orange status colour paint before the native call
						// blocks the UI thread.
						System.Windows.Forms.Application.DoEvents();
						toolStripLbl.Text = "processing...";
						this.Cursor = Cursors.WaitCursor;
						// fraDisaggMethod.Tag holds the option Tag copied by the radio handlers: 1
						// means deterministic, 2 means stochastic.
						int method = System.Convert.ToInt32(fraDisaggMethod.Tag);
						// The native routine takes these values by ref, so each one needs its own
						// local variable.
						int Time_Step = Convert.ToInt32(fraTimeStep.Tag.ToString());
						int pulse = System.Convert.ToInt32(fraPulse.Tag.ToString());
						int input_time_step = System.Convert.ToInt32(FraSourceStep.Tag.ToString());
						// The spiking factor is parsed and passed even when the deterministic
						// method has disabled the box; text that is not a number is caught below.
						float scaling_factor = System.Convert.ToSingle(TxtSpikingFactor.Text.Trim());
						// The output file goes in the input's folder and uses the input's base
						// name plus "disagg.dat". For example, rain.dat gives raindisagg.dat.
						string outputfile = System.IO.Path.GetDirectoryName(txtFile.Text) + "/" + System.IO.Path.GetFileNameWithoutExtension(txtFile.Text) + "disagg.dat";
						int format = Convert.ToInt32(FraDateFormat.Tag.ToString());
						// The native library is loaded just before the call and freed right after
						// it.
						NativeLibrary.LoadFortranLib();
						// The integers are passed by ref and the two string lengths are appended
						// as trailing arguments, following the Fortran calling convention. The
						// argument order must match the native routine.
						Win32API.DISAGG(txtFile.Text, outputfile, ref method, ref Time_Step, ref pulse, ref input_time_step, ref scaling_factor, ref format, txtFile.Text.Length, outputfile.Length);
						NativeLibrary.FreeFortranLib();
						this.Cursor = Cursors.Default;
						// ShowData is called once per file. HeaderText, ThisForm and
						// OutputFilePath are set again before each call, first for the input and
						// then for the output.
						DisplayData.HeaderText = "Input";
						DisplayData.ThisForm = this;
						DisplayData.OutputFilePath = txtFile.Text;
						DisplayData.ShowData();
						this.Cursor = Cursors.Default;
						DisplayData.HeaderText = "Output";
						DisplayData.ThisForm = this;
						DisplayData.OutputFilePath = outputfile;
						DisplayData.ShowData();
						toolStripLbl.Text = "Results in " + outputfile;
					}
				}
			}
			catch (System.AccessViolationException exception)
			{
				// An AccessViolationException raised inside the native call is reported here.
				MessageBox.Show(string.Format("Fortran call failed {0} ", exception.Message), "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (System.DllNotFoundException exception)
			{
				// This is raised when the native library or its dependency cannot be loaded.
				MessageBox.Show(exception.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (System.EntryPointNotFoundException exception)
			{
				MessageBox.Show(exception.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (System.FormatException exception)
			{
				// This catches a step tag or spiking factor that cannot be parsed. Only this
				// handler puts the cursor and status text back.
				this.Cursor = Cursors.Default;
				toolStripLbl.Text = "Status";
				MessageBox.Show(exception.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		private void btnClose_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Settings are written only from this button. These keys must match the ones read in
			// Load and the two Set methods.
			RegistryHelper.SaveSetting("DisAgg", "ifile", txtFile.Text);
			// Each Tag is saved with ToString, so Load reads back the same strings the radio
			// handlers stored.
			RegistryHelper.SaveSetting("DisAgg", "DisaggMethod", fraDisaggMethod.Tag.ToString());
			RegistryHelper.SaveSetting("DisAgg", "SourceStep", FraSourceStep.Tag.ToString());
			RegistryHelper.SaveSetting("DisAgg", "TimeStep", fraTimeStep.Tag.ToString());
			RegistryHelper.SaveSetting("DisAgg", "Pulse", fraPulse.Tag.ToString());
			RegistryHelper.SaveSetting("DisAgg", "ScaleFactor", TxtSpikingFactor.Text);
			RegistryHelper.SaveSetting("DisAgg", "fileformat", FraDateFormat.Tag.ToString());
			Close();
		}
		private void frmTransformDisAgg_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// F1 on this form opens netstorm.chm at the topic id taken from Global.
			helpProvider1.SetShowHelp(this, true);
			helpProvider1.HelpNamespace = "netstorm.chm";
			helpProvider1.SetHelpNavigator(this, HelpNavigator.TopicId);
			helpProvider1.SetHelpKeyword(this, Global.HelpIDTransformPrecipitationDataDisaggregation);
			txtFile.Text = RegistryHelper.GetSetting("DisAgg", "ifile", null);
			// A saved method that is not an integer makes int.Parse throw here, and Load has no
			// catch.
			int method = int.Parse(RegistryHelper.GetSetting("DisAgg", "DisaggMethod", "2"));
			// The input step tag has to be valid before the output radios are set. Checking an
			// output radio runs CalcPulseDepth01xOP, which parses both step tags.
			SetInputSourceStepRadioBtns();
			SetOutputTimeStepRadioBtns();

            // The pulse tag is set straight from the saved value. optPulseDepth0 starts checked,
            // so selecting it would raise no event to copy its tag.
            fraPulse.Tag = RegistryHelper.GetSetting("DisAgg", "Pulse", "0");
			// The current text, which is "0.3" from the designer, is the fallback when no factor
			// is saved.
			TxtSpikingFactor.Text = RegistryHelper.GetSetting("DisAgg", "ScaleFactor", TxtSpikingFactor.Text);
			string fileformat = RegistryHelper.GetSetting("DisAgg", "fileformat", "1");
			// Only a saved 1 selects m/d/y. Any other value selects the y m d format.
			if (int.Parse(fileformat) == 1)
			{
				OptFormatMMDDYY.Checked = true;
			}
			else
			{
				OptFormatYMD.Checked = true;
			}
			// Both format handlers also run on uncheck and write their own option's tag. The tag
			// is therefore set after the options, so it holds the saved value whichever handler
			// ran last.
			FraDateFormat.Tag = fileformat;
			// Only a saved 1 selects deterministic. Any other value, including the default 2,
			// selects stochastic.
			if (method == 1)
			{
				optDeterministic.Checked = true;
			}
			else
			{
				optStochastic.Checked = true;
			}
			// A saved pulse value other than 0, 1 or 2 leaves the designer choice checked while
			// the tag keeps the saved value.
			switch(fraPulse.Tag.ToString())
			{
				case "0": 
					optPulseDepth0.Checked = true;
					break;
				case "1": 
					optPulseDepth1.Checked = true;
					break;
				case "2": 

					optPulseDepth2.Checked = true;
					// The last pulse option shows 0.01 times output step over input step, to four
					// decimals. 15 out of 60 shows "0.0025", and 5 out of 60 shows "0.0008".
					optPulseDepth2.Text = string.Format("{0:0.####}", 0.01 * int.Parse(fraTimeStep.Tag.ToString()) / int.Parse(FraSourceStep.Tag.ToString()));
					break;
			}
		}
		/// <summary>
		/// Checking an option that is not already checked runs its handler, which stores that
		/// option's text. optOP5 starts checked from the designer, so a saved "5" raises no event.
		/// The call at the end sets the tag in every case.
		/// </summary>
		private void SetOutputTimeStepRadioBtns()// setting output timestep radiobutton
		{
			string timeStepStr = RegistryHelper.GetSetting("DisAgg", "TimeStep", "15");
			// Any value not listed checks optOP15.
			switch (timeStepStr)
			{
				case "1":
					optOP1.Checked = true;
					break;
				case "2":
					optOP2.Checked = true;
					break;
				case "5":
					optOP5.Checked = true;
					break;
				case "10":
					optOP10.Checked = true;
					break;
				case "12":
					optOP12.Checked = true;
					break;
				case "15":
					optOP15.Checked = true;
					break;
				case "20":
					optOP20.Checked = true;
					break;
				case "30":
					optOP30.Checked = true;
					break;
				default:
					optOP15.Checked = true;
					break;
			}
			// The saved string becomes the tag, not the checked option's text. A saved "7" checks
			// optOP15 but stores "7", and that is the value Run sends.
			CalcPulseDepth01xOP(timeStepStr);
		}
		private void SetInputSourceStepRadioBtns()// setting input source time step radiobutton
		{
			string SourceTimeStepStr = RegistryHelper.GetSetting("DisAgg", "SourceStep", "60");
			// An unrecognised value checks optIP60, yet the tag set at the end of this method
			// keeps the raw saved string.
			switch (SourceTimeStepStr)
			{
				case "2":
					optIP2.Checked = true;
					break;
				case "5":
					optIP5.Checked = true;
					break;
				case "10":
					optIP10.Checked = true;
					break;
				case "12":
					optIP12.Checked = true;
					break;
				case "15":
					optIP15.Checked = true;
					break;
				case "20":
					optIP20.Checked = true;
					break;
				case "30":
					optIP30.Checked = true;
					break;
				case "60":
					optIP60.Checked = true;
					break;
				default:
					optIP60.Checked = true;
					break;
			}
			// optIP60 starts checked, so checking it again raises no CheckedChanged. Without this
			// line the tag would keep its designer value of "15" when the saved step is 60.
			FraSourceStep.Tag = SourceTimeStepStr;
		}
		/// <summary>
		/// This stores the new output step and refreshes the pulse label. Both step tags must parse
		/// as integers, and the input step must not be zero.
		/// </summary>
		private void CalcPulseDepth01xOP(string strTag)
		{
			// This example uses output "10" and input "30". 0.01 × 10 / 30 = 0.003333…, which
			// formats as "0.0033". A tag that is not an integer makes int.Parse throw.
			fraTimeStep.Tag = strTag;
			optPulseDepth2.Text = string.Format("{0:0.####}", 0.01 * int.Parse(fraTimeStep.Tag.ToString()) / int.Parse(FraSourceStep.Tag.ToString()));
		}
		/// <summary>
		/// This stores the new input step and refreshes the pulse label with the same formula.
		/// </summary>
		private void CalcPulseDepth01xIP(string strTag)
		{
			// The current output tag is reused, so changing the input step alone updates the
			// label. An input of 20 with output 5 shows "0.0025".
			FraSourceStep.Tag = strTag;
			optPulseDepth2.Text = string.Format("{0:0.####}", 0.01 * int.Parse(fraTimeStep.Tag.ToString()) / int.Parse(FraSourceStep.Tag.ToString()));
		}

		private void optIP2_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optIP2.Checked)
			{
				// The option's visible Text is the step value itself, so these labels must stay
				// plain integers.
				CalcPulseDepth01xIP(optIP2.Text);
			}
		}
		private void optIP5_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optIP5.Checked)
			{
				CalcPulseDepth01xIP(optIP5.Text);
			}
		}
		private void optIP10_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optIP10.Checked)
			{
				CalcPulseDepth01xIP(optIP10.Text);
			}
		}
		private void optIP12_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optIP12.Checked)
			{
				CalcPulseDepth01xIP(optIP12.Text);
			}
		}
		private void optIP15_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optIP15.Checked)
			{
				CalcPulseDepth01xIP(optIP15.Text);
			}
		}
		private void optIP20_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optIP20.Checked)
			{
				CalcPulseDepth01xIP(optIP20.Text);
			}
		}
		private void optIP30_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optIP30.Checked)
			{
				CalcPulseDepth01xIP(optIP30.Text);
			}
		}
		private void optIP60_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optIP60.Checked)
			{
				CalcPulseDepth01xIP(optIP60.Text);
			}
		}
		private void optOP1_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optOP1.Checked)
			{
				// The output step also comes from the option's visible Text, which must parse as
				// an integer in CalcPulseDepth01xOP and in Run.
				CalcPulseDepth01xOP(optOP1.Text);
			}
		}
		private void optOP2_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optOP2.Checked)
			{
				CalcPulseDepth01xOP(optOP2.Text);
			}
		}
		private void optOP5_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optOP5.Checked)
			{
				CalcPulseDepth01xOP(optOP5.Text);
			}
		}
		private void optOP10_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optOP10.Checked)
			{
				CalcPulseDepth01xOP(optOP10.Text);
			}
		}
		private void optOP12_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optOP12.Checked)
			{
				CalcPulseDepth01xOP(optOP12.Text);
			}
		}
		private void optOP15_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optOP15.Checked)
			{
				CalcPulseDepth01xOP(optOP15.Text);
			}
		}
		private void optOP20_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optOP20.Checked)
			{
				CalcPulseDepth01xOP(optOP20.Text);
			}
		}
		private void optOP30_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optOP30.Checked)
			{
				CalcPulseDepth01xOP(optOP30.Text);
			}
		}
		private void optDeterministic_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optDeterministic.Checked)
			{
				// The deterministic method takes no pulse depth or spiking factor, so those
				// controls are disabled.
				fraPulse.Enabled = false;
				lblSpikingFactor.Enabled = false;
				TxtSpikingFactor.Enabled = false;
				// This copies "1" from the designer, which Run reads as the deterministic method.
				fraDisaggMethod.Tag = optDeterministic.Tag;
			}
		}
		private void optStochastic_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (optStochastic.Checked)
			{
				// Selecting stochastic enables the pulse and spiking controls again and stores
				// "2".
				fraPulse.Enabled = true;
				lblSpikingFactor.Enabled = true;
				TxtSpikingFactor.Enabled = true;
				fraDisaggMethod.Tag = optStochastic.Tag;
			}
		}
		/// <summary>
		/// This handler has no Checked test, so it runs on both check and uncheck.
		/// </summary>
		private void optPulseDepth0_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			fraPulse.Tag = optPulseDepth0.Tag;
		}

		private void optPulseDepth1_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// This handler also has no Checked test. With all three running on uncheck, the tag
			// follows whichever pulse handler runs last.
			fraPulse.Tag = optPulseDepth1.Tag;
		}

		private void optPulseDepth2_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			fraPulse.Tag = optPulseDepth2.Tag;
		}
		
		public frmTransformDisAgg()
		{
			// The designer sets the initially checked options before attaching their handlers, so
			// no CheckedChanged fires during InitializeComponent.
			InitializeComponent();
			// Constructing the form also shows it, which raises Load.
			Show();
		}
		private void ReleaseResources(System.Object eventSender, System.EventArgs eventArgs)
		{
			Dispose(true);
		}
		/// <summary>
		/// The designer container, which also owns the tooltip, is disposed only on the Dispose()
		/// path. The base form then releases its controls.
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
		public System.Windows.Forms.Button[] Command2 = new System.Windows.Forms.Button[2];
		public System.Windows.Forms.RadioButton[] Option1 = new System.Windows.Forms.RadioButton[4];
		public System.Windows.Forms.RadioButton[] Option2 = new System.Windows.Forms.RadioButton[8];
		public System.Windows.Forms.RadioButton[] Option3 = new System.Windows.Forms.RadioButton[2];
		public System.Windows.Forms.RadioButton[] Option4 = new System.Windows.Forms.RadioButton[8];
		/// <summary>
		/// Several designer Tags disagree with the option checked at start. The source tag is "15"
		/// with 60 checked, the output tag is "15" with 5 checked, the pulse tag is "1" with 0.01
		/// checked, and the format tag is "1" with y m d checked. Load replaces each of these Tags
		/// from saved settings.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tt = new System.Windows.Forms.ToolTip(components);
			this.TxtSpikingFactor = new System.Windows.Forms.TextBox();
			this.FraSourceStep = new System.Windows.Forms.GroupBox();
			this.optIP60 = new System.Windows.Forms.RadioButton();
			this.optIP30 = new System.Windows.Forms.RadioButton();
			this.optIP2 = new System.Windows.Forms.RadioButton();
			this.optIP5 = new System.Windows.Forms.RadioButton();
			this.optIP10 = new System.Windows.Forms.RadioButton();
			this.optIP12 = new System.Windows.Forms.RadioButton();
			this.optIP15 = new System.Windows.Forms.RadioButton();
			this.optIP20 = new System.Windows.Forms.RadioButton();
			this.fraInputFile = new System.Windows.Forms.GroupBox();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnInput = new System.Windows.Forms.Button();
			this.fraPulse = new System.Windows.Forms.GroupBox();
			this.optPulseDepth2 = new System.Windows.Forms.RadioButton();
			this.optPulseDepth1 = new System.Windows.Forms.RadioButton();
			this.optPulseDepth0 = new System.Windows.Forms.RadioButton();
			this.fraTimeStep = new System.Windows.Forms.GroupBox();
			this.optOP30 = new System.Windows.Forms.RadioButton();
			this.optOP20 = new System.Windows.Forms.RadioButton();
			this.optOP15 = new System.Windows.Forms.RadioButton();
			this.optOP12 = new System.Windows.Forms.RadioButton();
			this.optOP10 = new System.Windows.Forms.RadioButton();
			this.optOP5 = new System.Windows.Forms.RadioButton();
			this.optOP2 = new System.Windows.Forms.RadioButton();
			this.optOP1 = new System.Windows.Forms.RadioButton();
			this.fraDisaggMethod = new System.Windows.Forms.GroupBox();
			this.optStochastic = new System.Windows.Forms.RadioButton();
			this.optDeterministic = new System.Windows.Forms.RadioButton();
			this.lblSpikingFactor = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnRun = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.FraDateFormat = new System.Windows.Forms.GroupBox();
			this.OptFormatMMDDYY = new System.Windows.Forms.RadioButton();
			this.OptFormatYMD = new System.Windows.Forms.RadioButton();
			this.FraSourceStep.SuspendLayout();
            this.fraInputFile.SuspendLayout();
            this.fraPulse.SuspendLayout();
            this.fraTimeStep.SuspendLayout();
            this.fraDisaggMethod.SuspendLayout();
            this.FraDateFormat.SuspendLayout();
            this.SuspendLayout();
			// 
			// TxtSpikingFactor
			// 
			this.TxtSpikingFactor.AcceptsReturn = true;
			this.TxtSpikingFactor.BackColor = System.Drawing.SystemColors.Window;
			this.TxtSpikingFactor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.TxtSpikingFactor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TxtSpikingFactor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TxtSpikingFactor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TxtSpikingFactor.Location = new System.Drawing.Point(108, 226);
			this.TxtSpikingFactor.MaxLength = 0;
			this.TxtSpikingFactor.Name = "TxtSpikingFactor";
			this.TxtSpikingFactor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.TxtSpikingFactor.Size = new System.Drawing.Size(41, 20);
			this.TxtSpikingFactor.TabIndex = 33;
			this.TxtSpikingFactor.Text = "0.3";
			this.TxtSpikingFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tt.SetToolTip(this.TxtSpikingFactor, "between 0 and 1");
			this.TxtSpikingFactor.TextChanged += new System.EventHandler(TxtSpikingFactor_TextChanged);
            // 
            // FraSourceStep
            // 
            this.FraSourceStep.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.FraSourceStep.BackColor = System.Drawing.SystemColors.Control;
			this.FraSourceStep.Controls.Add(this.optIP60);
			this.FraSourceStep.Controls.Add(this.optIP30);
			this.FraSourceStep.Controls.Add(this.optIP2);
			this.FraSourceStep.Controls.Add(this.optIP5);
			this.FraSourceStep.Controls.Add(this.optIP10);
			this.FraSourceStep.Controls.Add(this.optIP12);
			this.FraSourceStep.Controls.Add(this.optIP15);
			this.FraSourceStep.Controls.Add(this.optIP20);
			this.FraSourceStep.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FraSourceStep.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FraSourceStep.Location = new System.Drawing.Point(21, 76);
			this.FraSourceStep.Name = "FraSourceStep";
			this.FraSourceStep.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FraSourceStep.Size = new System.Drawing.Size(422, 41);
			this.FraSourceStep.TabIndex = 22;
			this.FraSourceStep.TabStop = false;
			this.FraSourceStep.Tag = "15";
			this.FraSourceStep.Text = "Input time step (minutes)";
			// 
			// optIP60
			// 
			this.optIP60.Checked = true;
			this.optIP60.BackColor = System.Drawing.SystemColors.Control;
			this.optIP60.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optIP60.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optIP60.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optIP60.Location = new System.Drawing.Point(342, 16);
			this.optIP60.Name = "optIP60";
			this.optIP60.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optIP60.Size = new System.Drawing.Size(52, 17);
			this.optIP60.TabIndex = 30;
			this.optIP60.TabStop = true;
			this.optIP60.Text = "60";
			this.optIP60.UseVisualStyleBackColor = false;
			this.optIP60.CheckedChanged += new System.EventHandler(optIP60_CheckedChanged);
			// 
			// optIP30
			// 
			this.optIP30.BackColor = System.Drawing.SystemColors.Control;
			this.optIP30.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optIP30.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optIP30.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optIP30.Location = new System.Drawing.Point(296, 16);
			this.optIP30.Name = "optIP30";
			this.optIP30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optIP30.Size = new System.Drawing.Size(40, 17);
			this.optIP30.TabIndex = 29;
			this.optIP30.TabStop = true;
			this.optIP30.Text = "30";
			this.optIP30.UseVisualStyleBackColor = false;
			this.optIP30.CheckedChanged += new System.EventHandler(optIP30_CheckedChanged);
			// 
			// optIP2
			// 
			this.optIP2.BackColor = System.Drawing.SystemColors.Control;
			this.optIP2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optIP2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optIP2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optIP2.Location = new System.Drawing.Point(30, 16);
			this.optIP2.Name = "optIP2";
			this.optIP2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optIP2.Size = new System.Drawing.Size(33, 17);
			this.optIP2.TabIndex = 28;
			this.optIP2.TabStop = true;
			this.optIP2.Text = "2";
			this.optIP2.UseVisualStyleBackColor = false;
			this.optIP2.CheckedChanged += new System.EventHandler(optIP2_CheckedChanged);
			// 
			// optIP5
			// 
			this.optIP5.BackColor = System.Drawing.SystemColors.Control;
			this.optIP5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optIP5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optIP5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optIP5.Location = new System.Drawing.Point(69, 16);
			this.optIP5.Name = "optIP5";
			this.optIP5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optIP5.Size = new System.Drawing.Size(33, 17);
			this.optIP5.TabIndex = 27;
			this.optIP5.TabStop = true;
			this.optIP5.Text = "5";
			this.optIP5.UseVisualStyleBackColor = false;
			this.optIP5.CheckedChanged += new System.EventHandler(optIP5_CheckedChanged);
			// 
			// optIP10
			// 
			this.optIP10.BackColor = System.Drawing.SystemColors.Control;
			this.optIP10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optIP10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optIP10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optIP10.Location = new System.Drawing.Point(108, 16);
			this.optIP10.Name = "optIP10";
			this.optIP10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optIP10.Size = new System.Drawing.Size(37, 17);
			this.optIP10.TabIndex = 26;
			this.optIP10.TabStop = true;
			this.optIP10.Text = "10";
			this.optIP10.UseVisualStyleBackColor = false;
			this.optIP10.CheckedChanged += new System.EventHandler(optIP10_CheckedChanged);
			// 
			// optIP12
			// 
			this.optIP12.BackColor = System.Drawing.SystemColors.Control;
			this.optIP12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optIP12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optIP12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optIP12.Location = new System.Drawing.Point(158, 16);
			this.optIP12.Name = "optIP12";
			this.optIP12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optIP12.Size = new System.Drawing.Size(37, 17);
			this.optIP12.TabIndex = 25;
			this.optIP12.TabStop = true;
			this.optIP12.Text = "12";
			this.optIP12.UseVisualStyleBackColor = false;
			this.optIP12.CheckedChanged += new System.EventHandler(optIP12_CheckedChanged);
			// 
			// optIP15
			// 
			this.optIP15.BackColor = System.Drawing.SystemColors.Control;
			this.optIP15.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optIP15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optIP15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optIP15.Location = new System.Drawing.Point(201, 16);
			this.optIP15.Name = "optIP15";
			this.optIP15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optIP15.Size = new System.Drawing.Size(37, 17);
			this.optIP15.TabIndex = 24;
			this.optIP15.TabStop = true;
			this.optIP15.Text = "15";
			this.optIP15.UseVisualStyleBackColor = false;
			this.optIP15.CheckedChanged += new System.EventHandler(optIP15_CheckedChanged);
			// 
			// optIP20
			// 
			this.optIP20.BackColor = System.Drawing.SystemColors.Control;
			this.optIP20.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optIP20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optIP20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optIP20.Location = new System.Drawing.Point(244, 16);
			this.optIP20.Name = "optIP20";
			this.optIP20.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optIP20.Size = new System.Drawing.Size(37, 17);
			this.optIP20.TabIndex = 23;
			this.optIP20.TabStop = true;
			this.optIP20.Text = "20";
			this.optIP20.UseVisualStyleBackColor = false;
			this.optIP20.CheckedChanged += new System.EventHandler(optIP20_CheckedChanged);
			// 
			// fraInputFile
			// 
			this.fraInputFile.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.fraInputFile.BackColor = System.Drawing.SystemColors.Control;
			this.fraInputFile.Controls.Add(this.txtFile);
			this.fraInputFile.Controls.Add(this.btnInput);
			this.fraInputFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.fraInputFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraInputFile.Location = new System.Drawing.Point(21, 10);
			this.fraInputFile.Name = "fraInputFile";
			this.fraInputFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraInputFile.Size = new System.Drawing.Size(752, 50);
			this.fraInputFile.TabIndex = 16;
			this.fraInputFile.TabStop = false;
			this.fraInputFile.Text = "Input data file";
			// 
			// txtFile
			// 
			this.txtFile.AcceptsReturn = true;
			this.txtFile.AllowDrop = true;
			this.txtFile.BackColor = System.Drawing.SystemColors.Window;
			this.txtFile.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFile.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.txtFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtFile.Location = new System.Drawing.Point(8, 16);
			this.txtFile.MaxLength = 0;
			this.txtFile.Name = "txtFile";
			this.txtFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtFile.Size = new System.Drawing.Size(697, 22);
			this.txtFile.TabIndex = 18;
			this.txtFile.DragDrop += new System.Windows.Forms.DragEventHandler(txtFile_DragDrop);
			this.txtFile.DragEnter += new System.Windows.Forms.DragEventHandler(txtFile_DragEnter);
			this.txtFile.MouseHover += new System.EventHandler(txtFile_MouseHover);
			// 
			// btnInput
			// 
			this.btnInput.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnInput.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnInput.BackColor = System.Drawing.SystemColors.Control;
			this.btnInput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnInput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnInput.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnInput.Location = new System.Drawing.Point(711, 16);
			this.btnInput.Name = "btnInput";
			this.btnInput.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnInput.Size = new System.Drawing.Size(30, 22);
			this.btnInput.TabIndex = 17;
			this.btnInput.Text = "...";
			this.btnInput.UseVisualStyleBackColor = false;
			this.btnInput.Click += new System.EventHandler(btnInput_Click);
			// 
			// fraPulse
			// 
			this.fraPulse.BackColor = System.Drawing.SystemColors.Control;
			this.fraPulse.Controls.Add(this.optPulseDepth2);
			this.fraPulse.Controls.Add(this.optPulseDepth1);
			this.fraPulse.Controls.Add(this.optPulseDepth0);
			this.fraPulse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraPulse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.fraPulse.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.fraPulse.Location = new System.Drawing.Point(229, 172);
			this.fraPulse.Name = "fraPulse";
			this.fraPulse.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraPulse.Size = new System.Drawing.Size(224, 41);
			this.fraPulse.TabIndex = 11;
			this.fraPulse.TabStop = false;
			this.fraPulse.Tag = "1";
			this.fraPulse.Text = "Pulse depth";
			// 
			// optPulseDepth2
			// 
			this.optPulseDepth2.BackColor = System.Drawing.SystemColors.Control;
			this.optPulseDepth2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optPulseDepth2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optPulseDepth2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
			this.optPulseDepth2.Location = new System.Drawing.Point(134, 16);
			this.optPulseDepth2.Name = "optPulseDepth2";
			this.optPulseDepth2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optPulseDepth2.Size = new System.Drawing.Size(80, 17);
			this.optPulseDepth2.TabIndex = 14;
			this.optPulseDepth2.Tag = "2";
			this.optPulseDepth2.TabStop = true;
			this.optPulseDepth2.Text = "0.01xT/60";
			this.optPulseDepth2.UseVisualStyleBackColor = false;
			this.optPulseDepth2.CheckedChanged += new System.EventHandler(optPulseDepth2_CheckedChanged);
			// 
			// optPulseDepth1
			// 
			this.optPulseDepth1.BackColor = System.Drawing.SystemColors.Control;
			this.optPulseDepth1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optPulseDepth1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optPulseDepth1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optPulseDepth1.Location = new System.Drawing.Point(80, 16);
			this.optPulseDepth1.Name = "optPulseDepth1";
			this.optPulseDepth1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optPulseDepth1.Size = new System.Drawing.Size(49, 17);
			this.optPulseDepth1.TabIndex = 13;
			this.optPulseDepth1.Tag = "1";
			this.optPulseDepth1.TabStop = true;
			this.optPulseDepth1.Text = "0.1";
			this.optPulseDepth1.UseVisualStyleBackColor = false;
			this.optPulseDepth1.CheckedChanged += new System.EventHandler(optPulseDepth1_CheckedChanged);
			// 
			// optPulseDepth0
			// 
			this.optPulseDepth0.Checked = true;
			this.optPulseDepth0.BackColor = System.Drawing.SystemColors.Control;
			this.optPulseDepth0.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optPulseDepth0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optPulseDepth0.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optPulseDepth0.Location = new System.Drawing.Point(16, 16);
			this.optPulseDepth0.Name = "optPulseDepth0";
			this.optPulseDepth0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optPulseDepth0.Size = new System.Drawing.Size(49, 17);
			this.optPulseDepth0.TabIndex = 12;
			this.optPulseDepth0.Tag = "0";
			this.optPulseDepth0.TabStop = true;
			this.optPulseDepth0.Text = "0.01";
			this.optPulseDepth0.UseVisualStyleBackColor = false;
			this.optPulseDepth0.CheckedChanged += new System.EventHandler(optPulseDepth0_CheckedChanged);
			// 
			// fraTimeStep
			// 
			this.fraTimeStep.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.fraTimeStep.BackColor = System.Drawing.SystemColors.Control;
			this.fraTimeStep.Controls.Add(this.optOP30);
			this.fraTimeStep.Controls.Add(this.optOP20);
			this.fraTimeStep.Controls.Add(this.optOP15);
			this.fraTimeStep.Controls.Add(this.optOP12);
			this.fraTimeStep.Controls.Add(this.optOP10);
			this.fraTimeStep.Controls.Add(this.optOP5);
			this.fraTimeStep.Controls.Add(this.optOP2);
			this.fraTimeStep.Controls.Add(this.optOP1);
			this.fraTimeStep.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraTimeStep.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.fraTimeStep.Location = new System.Drawing.Point(21, 124);
			this.fraTimeStep.Name = "fraTimeStep";
			this.fraTimeStep.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraTimeStep.Size = new System.Drawing.Size(422, 41);
			this.fraTimeStep.TabIndex = 3;
			this.fraTimeStep.TabStop = false;
			this.fraTimeStep.Tag = "15";
			this.fraTimeStep.Text = "Output time step (minutes)";
			// 
			// optOP30
			// 
			this.optOP30.BackColor = System.Drawing.SystemColors.Control;
			this.optOP30.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optOP30.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optOP30.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optOP30.Location = new System.Drawing.Point(342, 16);
			this.optOP30.Name = "optOP30";
			this.optOP30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optOP30.Size = new System.Drawing.Size(38, 17);
			this.optOP30.TabIndex = 31;
			this.optOP30.Text = "30";
			this.optOP30.UseVisualStyleBackColor = false;
			this.optOP30.CheckedChanged += new System.EventHandler(optOP30_CheckedChanged);
			// 
			// optOP20
			// 
			this.optOP20.BackColor = System.Drawing.SystemColors.Control;
			this.optOP20.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optOP20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optOP20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optOP20.Location = new System.Drawing.Point(296, 16);
			this.optOP20.Name = "optOP20";
			this.optOP20.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optOP20.Size = new System.Drawing.Size(38, 17);
			this.optOP20.TabIndex = 10;
			this.optOP20.Text = "20";
			this.optOP20.UseVisualStyleBackColor = false;
			this.optOP20.CheckedChanged += new System.EventHandler(optOP20_CheckedChanged);
			// 
			// optOP15
			// 
			this.optOP15.BackColor = System.Drawing.SystemColors.Control;
			this.optOP15.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optOP15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optOP15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optOP15.Location = new System.Drawing.Point(244, 16);
			this.optOP15.Name = "optOP15";
			this.optOP15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optOP15.Size = new System.Drawing.Size(38, 17);
			this.optOP15.TabIndex = 9;
			this.optOP15.Text = "15";
			this.optOP15.UseVisualStyleBackColor = false;
			this.optOP15.CheckedChanged += new System.EventHandler(optOP15_CheckedChanged);
			// 
			// optOP12
			// 
			this.optOP12.BackColor = System.Drawing.SystemColors.Control;
			this.optOP12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optOP12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optOP12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optOP12.Location = new System.Drawing.Point(201, 16);
			this.optOP12.Name = "optOP12";
			this.optOP12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optOP12.Size = new System.Drawing.Size(37, 17);
			this.optOP12.TabIndex = 8;
			this.optOP12.Text = "12";
			this.optOP12.UseVisualStyleBackColor = false;
			this.optOP12.CheckedChanged += new System.EventHandler(optOP12_CheckedChanged);
			// 
			// optOP10
			// 
			this.optOP10.BackColor = System.Drawing.SystemColors.Control;
			this.optOP10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optOP10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optOP10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optOP10.Location = new System.Drawing.Point(158, 16);
			this.optOP10.Name = "optOP10";
			this.optOP10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optOP10.Size = new System.Drawing.Size(38, 17);
			this.optOP10.TabIndex = 7;
			this.optOP10.Text = "10";
			this.optOP10.UseVisualStyleBackColor = false;
			this.optOP10.CheckedChanged += new System.EventHandler(optOP10_CheckedChanged);
			// 
			// optOP5
			// 
			this.optOP5.Checked = true;
			this.optOP5.BackColor = System.Drawing.SystemColors.Control;
			this.optOP5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optOP5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optOP5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optOP5.Location = new System.Drawing.Point(109, 15);
			this.optOP5.Name = "optOP5";
			this.optOP5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optOP5.Size = new System.Drawing.Size(36, 18);
			this.optOP5.TabIndex = 6;
			this.optOP5.TabStop = true;
			this.optOP5.Text = "5";
			this.optOP5.UseVisualStyleBackColor = false;
			this.optOP5.CheckedChanged += new System.EventHandler(optOP5_CheckedChanged);
			// 
			// optOP2
			// 
			this.optOP2.BackColor = System.Drawing.SystemColors.Control;
			this.optOP2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optOP2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optOP2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optOP2.Location = new System.Drawing.Point(70, 16);
			this.optOP2.Name = "optOP2";
			this.optOP2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optOP2.Size = new System.Drawing.Size(33, 17);
			this.optOP2.TabIndex = 5;
			this.optOP2.Text = "2";
			this.optOP2.UseVisualStyleBackColor = false;
			this.optOP2.CheckedChanged += new System.EventHandler(optOP2_CheckedChanged);
			// 
			// optOP1
			// 
			this.optOP1.BackColor = System.Drawing.SystemColors.Control;
			this.optOP1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optOP1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optOP1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optOP1.Location = new System.Drawing.Point(30, 16);
			this.optOP1.Name = "optOP1";
			this.optOP1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optOP1.Size = new System.Drawing.Size(33, 17);
			this.optOP1.TabIndex = 4;
			this.optOP1.Text = "1";
			this.optOP1.UseVisualStyleBackColor = false;
			this.optOP1.CheckedChanged += new System.EventHandler(optOP1_CheckedChanged);
			// 
			// fraDisaggMethod
			// 
			this.fraDisaggMethod.BackColor = System.Drawing.SystemColors.Control;
			this.fraDisaggMethod.Controls.Add(this.optStochastic);
			this.fraDisaggMethod.Controls.Add(this.optDeterministic);
			this.fraDisaggMethod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fraDisaggMethod.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.fraDisaggMethod.Location = new System.Drawing.Point(21, 172);
			this.fraDisaggMethod.Name = "fraDisaggMethod";
			this.fraDisaggMethod.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fraDisaggMethod.Size = new System.Drawing.Size(193, 41);
			this.fraDisaggMethod.TabIndex = 0;
			this.fraDisaggMethod.TabStop = false;
			this.fraDisaggMethod.Tag = "2";
			this.fraDisaggMethod.Text = "Method";
			this.fraDisaggMethod.Enter += new System.EventHandler(fraDisaggMethod_Enter);
			// 
			// optStochastic
			// 
			this.optStochastic.Checked = true;
			this.optStochastic.BackColor = System.Drawing.SystemColors.Control;
			this.optStochastic.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optStochastic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optStochastic.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optStochastic.Location = new System.Drawing.Point(104, 16);
			this.optStochastic.Name = "optStochastic";
			this.optStochastic.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optStochastic.Size = new System.Drawing.Size(81, 17);
			this.optStochastic.TabIndex = 2;
			this.optStochastic.Tag = "2";
			this.optStochastic.TabStop = true;
			this.optStochastic.Text = "Stochastic";
			this.optStochastic.UseVisualStyleBackColor = false;
			this.optStochastic.CheckedChanged += new System.EventHandler(optStochastic_CheckedChanged);
			// 
			// optDeterministic
			// 
			this.optDeterministic.BackColor = System.Drawing.SystemColors.Control;
			this.optDeterministic.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optDeterministic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.optDeterministic.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optDeterministic.Location = new System.Drawing.Point(8, 16);
			this.optDeterministic.Name = "optDeterministic";
			this.optDeterministic.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optDeterministic.Size = new System.Drawing.Size(86, 17);
			this.optDeterministic.TabIndex = 1;
			this.optDeterministic.Tag = "1";
			this.optDeterministic.Text = "Deterministic";
			this.optDeterministic.UseVisualStyleBackColor = false;
			this.optDeterministic.CheckedChanged += new System.EventHandler(optDeterministic_CheckedChanged);
			// 
			// lblSpikingFactor
			// 
			this.lblSpikingFactor.AutoSize = true;
			this.lblSpikingFactor.BackColor = System.Drawing.SystemColors.Control;
			this.lblSpikingFactor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSpikingFactor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblSpikingFactor.Location = new System.Drawing.Point(21, 228);
			this.lblSpikingFactor.Name = "lblSpikingFactor";
			this.lblSpikingFactor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSpikingFactor.Size = new System.Drawing.Size(81, 15);
			this.lblSpikingFactor.TabIndex = 32;
			this.lblSpikingFactor.Text = "Spiking factor";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnClose.Location = new System.Drawing.Point(680, 224);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(94, 25);
			this.btnClose.TabIndex = 35;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(btnClose_Click);
			// 
			// btnRun
			// 
			this.btnRun.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
			this.btnRun.BackColor = System.Drawing.SystemColors.Control;
			this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRun.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnRun.Location = new System.Drawing.Point(576, 224);
			this.btnRun.Name = "btnRun";
			this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnRun.Size = new System.Drawing.Size(95, 25);
			this.btnRun.TabIndex = 34;
			this.btnRun.Text = "Run";
			this.btnRun.UseVisualStyleBackColor = false;
			this.btnRun.Click += new System.EventHandler(btnRun_Click);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "";
			// 
			// FraDateFormat
			// 
			this.FraDateFormat.BackColor = System.Drawing.SystemColors.Control;
			this.FraDateFormat.Controls.Add(this.OptFormatMMDDYY);
			this.FraDateFormat.Controls.Add(this.OptFormatYMD);
			this.FraDateFormat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FraDateFormat.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FraDateFormat.Location = new System.Drawing.Point(471, 172);
			this.FraDateFormat.Name = "FraDateFormat";
			this.FraDateFormat.Padding = new System.Windows.Forms.Padding(0);
			this.FraDateFormat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.FraDateFormat.Size = new System.Drawing.Size(217, 41);
			this.FraDateFormat.TabIndex = 36;
			this.FraDateFormat.TabStop = false;
			this.FraDateFormat.Tag = "1";
			this.FraDateFormat.Text = "Output Format";
			this.FraDateFormat.Enter += new System.EventHandler(FraDateFormat_Enter);
			// 
			// OptFormatMMDDYY
			// 
			this.OptFormatMMDDYY.BackColor = System.Drawing.SystemColors.Control;
			this.OptFormatMMDDYY.ForeColor = System.Drawing.SystemColors.ControlText;
			this.OptFormatMMDDYY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OptFormatMMDDYY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.OptFormatMMDDYY.Location = new System.Drawing.Point(12, 16);
			this.OptFormatMMDDYY.Name = "OptFormatMMDDYY";
			this.OptFormatMMDDYY.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.OptFormatMMDDYY.Size = new System.Drawing.Size(81, 17);
			this.OptFormatMMDDYY.TabIndex = 19;
			this.OptFormatMMDDYY.Tag = "1";
			this.OptFormatMMDDYY.TabStop = true;
			this.OptFormatMMDDYY.Text = "m/d/y h:m";
			this.OptFormatMMDDYY.UseVisualStyleBackColor = false;
			this.OptFormatMMDDYY.CheckedChanged += new System.EventHandler(OptFormatMMDDYY_CheckedChanged);
			// 
			// OptFormatYMD
			// 
			this.OptFormatYMD.Checked = true;
			this.OptFormatYMD.BackColor = System.Drawing.SystemColors.Control;
			this.OptFormatYMD.ForeColor = System.Drawing.SystemColors.ControlText;
			this.OptFormatYMD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OptFormatYMD.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.OptFormatYMD.Location = new System.Drawing.Point(99, 16);
			this.OptFormatYMD.Name = "OptFormatYMD";
			this.OptFormatYMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.OptFormatYMD.Size = new System.Drawing.Size(81, 17);
			this.OptFormatYMD.TabIndex = 18;
			this.OptFormatYMD.Tag = "2";
			this.OptFormatYMD.TabStop = true;
			this.OptFormatYMD.Text = "y m d h m";
			this.OptFormatYMD.UseVisualStyleBackColor = false;
			this.OptFormatYMD.CheckedChanged += new System.EventHandler(OptFormatYMD_CheckedChanged);
			// 
			// frmTransformDisAgg
			// 
			this.AcceptButton = this.btnRun;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(790, 265);
			this.Controls.Add(this.FraDateFormat);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.TxtSpikingFactor);
			this.Controls.Add(this.FraSourceStep);
			this.Controls.Add(this.fraInputFile);
			this.Controls.Add(this.fraPulse);
			this.Controls.Add(this.fraTimeStep);
			this.Controls.Add(this.fraDisaggMethod);
			this.Controls.Add(this.lblSpikingFactor);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpString(this, "210");
			this.Location = new System.Drawing.Point(328, 278);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTransformDisAgg";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "2-60 minute precipitation disaggregation";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(frmTransformDisAgg_FormClosed);
			this.Load += new System.EventHandler(frmTransformDisAgg_Load);
			this.FraSourceStep.ResumeLayout(false);
            this.fraInputFile.ResumeLayout(false);
            this.fraInputFile.PerformLayout();
            this.fraPulse.ResumeLayout(false);
            this.fraTimeStep.ResumeLayout(false);
            this.fraDisaggMethod.ResumeLayout(false);
            this.FraDateFormat.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		private void fraDisaggMethod_Enter(object sender, EventArgs e)
		{
		}

		private void TxtSpikingFactor_TextChanged(object sender, EventArgs e)
		{

		}

		private void OptFormatMMDDYY_CheckedChanged(object sender, EventArgs e)
		{
			// This handler also has no Checked test, so unchecking m/d/y still writes "1" for a
			// moment before the other handler runs.
			FraDateFormat.Tag = OptFormatMMDDYY.Tag;
		}

		private void OptFormatYMD_CheckedChanged(object sender, EventArgs e)
		{
			// Like the m/d/y handler, it runs on both check and uncheck and stores "2".
			FraDateFormat.Tag = OptFormatYMD.Tag;
		}

		private void frmTransformDisAgg_FormClosed(object sender, FormClosedEventArgs e)
		{
			// This resets the shared status label set by Run.
			toolStripLbl.Text = "Status";
		}

		private void txtFile_DragEnter(object sender, DragEventArgs e)
		{
			// Deciding whether the drag is accepted is left to DisplayData.
			DisplayData.DragEnter(sender, e);
		}

		private void txtFile_MouseHover(object sender, EventArgs e)
		{
			// The tooltip shows the whole path, which may be wider than the box.
			tt.SetToolTip(txtFile, txtFile.Text);
		}

		private void txtFile_DragDrop(object sender, DragEventArgs e)
		{
			// As in the browse handler, DisplayData.TxtBox is pointed at this box before the drop
			// is handled.
			DisplayData.TxtBox = txtFile;
			DisplayData.DragDrop(sender, e);
		}

		private void FraDateFormat_Enter(object sender, EventArgs e)
		{

		}
	}
}

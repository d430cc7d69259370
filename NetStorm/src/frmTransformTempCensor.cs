/*
 * Runs a native routine that censors a precipitation file by a temperature file and writes the
 * result to a chosen output file. The three path boxes are filled by browse dialogs, drag and drop
 * or saved settings, all through the shared DisplayData helper, which is pointed at the target box
 * before each use. The radio group records the chosen statistic as 1, 2 or 3 in fraTempParam.Tag.
 * Run turns that value and the threshold combo into the native arguments, saves every input for
 * the next Load, and then opens the output, precipitation and temperature files for display.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using NetStorm.FacadeObjects;
using NetStorm.Common;
using NetSTORMEngine;

namespace NetStorm
{
	internal partial class frmTransformTempCensor : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Status label supplied by the caller; Run and FormClosed both dereference it, so it must
		/// be assigned before the form is run or closed.
		/// </summary>
		public ToolStripLabel toolStripLbl = null;
		public Button[] OKButton = new Button[2];
		public RadioButton[] Option1 = new RadioButton[3];
		
		
		/// <summary>
		/// The form shows itself as soon as it is built, so the Load handler runs during
		/// construction and the caller does not need to call Show.
		/// </summary>
		public frmTransformTempCensor()
		{
			
			InitializeComponent();
            this.Show();
		}
		
		
		private void ReleaseResources(object eventSender, System.EventArgs eventArgs)
		{
			Dispose(true);
		}
		
		
		/// <summary>
		/// Tag encodes the statistic one-based: Average is 1, Maximum 2 and Minimum 3. The designer
		/// checks Average before this handler is attached, so that first check does not set Tag;
		/// SetTempParamTag sets it in Load.
		/// </summary>
		private void optTempParamAvg_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
            fraTempParam.Tag = 1;			
		}
		
		
		private void optTempParamMax_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
            fraTempParam.Tag = 2;			
		}
		
		
		private void optTempParamMin_CheckedChanged(Object eventSender, System.EventArgs eventArgs)
		{
            fraTempParam.Tag = 3;			
		}
		
		/// <summary>
		/// Each browse handler sets all five DisplayData properties because the one helper serves
		/// all three boxes; TxtBox names the box tied to this dialog.
		/// </summary>
		private void btnPrec_Click(Object eventSender, System.EventArgs eventArgs)
		{

            try
            {
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Select File";
                DisplayData.Filter = "Precipitation files|*.1h; *.dat;|All files|*.*";
                DisplayData.FileName = txtPrecipFile.Text.Trim();
                DisplayData.TxtBox = txtPrecipFile;
                DisplayData.ShowDialog();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}
		
		private void btnTemp_Click(Object eventSender, System.EventArgs eventArgs)
		{

            try
            {
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Select File";
                DisplayData.Filter = "Temperature files|*.tem; *.dat;|All files|*.*";
                DisplayData.FileName = TempFile.Text.Trim();
                DisplayData.TxtBox = TempFile;
                DisplayData.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}
		
		/// <summary>
		/// The output path is picked with ShowDialogSave rather than ShowDialog.
		/// </summary>
		private void btnOutput_Click(Object eventSender, System.EventArgs eventArgs)
		{

            try
            {
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Select File";
                DisplayData.Filter = "Data (.dat)|*.dat|All files|*.*";
                DisplayData.FileName = txtOFile.Text.Trim();
                DisplayData.TxtBox = txtOFile;
                DisplayData.ShowDialogSave();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}
		
		private void btnRun_Click(Object eventSender, System.EventArgs eventArgs)
		{
            bool boolTempFile = false, boolPrecipFile = false, boolOFile = false;
            string THRESHOLD_TEMP = string.Empty;
            ArrayList ar_InputFiles = new ArrayList();

            try
            {
                // The output path is checked only when both inputs exist, and with FileExist
                // rather than FileExists; if any check fails, this method ends without a message
                // of its own.
                boolPrecipFile = DisplayData.FileExists(txtPrecipFile.Text.Trim());
                boolTempFile = DisplayData.FileExists(TempFile.Text.Trim());
                if (boolPrecipFile & boolTempFile)
                {
                    boolOFile = DisplayData.FileExist(txtOFile.Text.Trim());
                }


                if (boolTempFile & boolPrecipFile & boolOFile)
                {
                    // Paths are added as precipitation, temperature, output; a false result means
                    // the names differ, and otherwise the warning below is shown.
                    ar_InputFiles.Clear();
                    ar_InputFiles.Add(txtPrecipFile.Text.Trim());
                    ar_InputFiles.Add(TempFile.Text.Trim());
                    ar_InputFiles.Add(txtOFile.Text.Trim());

                    bool boolFilenameSame;
                    boolFilenameSame = DisplayData.Compare_OP_IP_FileNames(ar_InputFiles, 2, 1);
                    if (boolFilenameSame == false)
                    {
                        // Zero-based form of Tag, used for the saved setting and for the caption;
                        // for Maximum, Tag 2 gives 1.
                        int TEMP_STAT = (int.Parse(fraTempParam.Tag.ToString())-1);


                        //'SAVE SETTINGS FOR NEXT RUN
                        RegistryHelper.SaveSetting("CensorByTemp", "precipfile", txtPrecipFile.Text);
                        RegistryHelper.SaveSetting("CensorByTemp", "tempfile", TempFile.Text);
                        RegistryHelper.SaveSetting("CensorByTemp", "ofile", txtOFile.Text);
                        RegistryHelper.SaveSetting("CensorByTemp", "tempparam", TEMP_STAT.ToString());

                        // A pick from the list wins over typed text, and with neither the
                        // threshold is empty. The value is saved before it is converted below.
                        if (cmbTemp.SelectedItem != null)
                        {
                            THRESHOLD_TEMP = cmbTemp.SelectedItem.ToString();
                        }
                        else if (!string.IsNullOrEmpty(cmbTemp.Text))
                        {
                            THRESHOLD_TEMP = cmbTemp.Text;
                        }
                        else
                        {
                            THRESHOLD_TEMP = "";
                        }
                        RegistryHelper.SaveSetting("CensorByTemp", "threshtemp", THRESHOLD_TEMP);

                        // DoEvents lets the orange label repaint before the blocking native call.
                        toolStripLbl.BackColor = Color.Orange;
                        System.Windows.Forms.Application.DoEvents();
                        toolStripLbl.Text = "processing...";
                        this.Cursor = Cursors.WaitCursor;
                        // The native routine gets the one-based Tag, so Maximum is sent as 2 while
                        // 1 is saved.
                        int TEMP_STATUS = Convert.ToInt32(fraTempParam.Tag.ToString());
                        int TEMP_THRES_GT_OR_LT = 0;
                        // An empty threshold is sent as 0; a non-integer typed entry throws
                        // FormatException here, which the catch clauses below handle.
                        if (THRESHOLD_TEMP != null && ! String.IsNullOrEmpty(THRESHOLD_TEMP))
                        {
                            TEMP_THRES_GT_OR_LT = Convert.ToInt32(THRESHOLD_TEMP);
                        }
                        
                        // Each string passed below is matched by its length in the trailing
                        // arguments, in the same order: temperature, precipitation, output.
                        NativeLibrary.LoadFortranLib();  //Only loading Fortran library here before calling the function.
                        Win32API.CENSORBYTEMP(TempFile.Text, txtPrecipFile.Text, txtOFile.Text,
                            ref TEMP_STATUS,ref TEMP_THRES_GT_OR_LT,
                            TempFile.Text.Length, txtPrecipFile.Text.Length, txtOFile.Text.Length);

                        NativeLibrary.FreeFortranLib();

                        System.Windows.Forms.Application.DoEvents();
                        this.Cursor = Cursors.Default;
                        toolStripLbl.Text = "Results in " + txtOFile.Text;

                        // For Maximum with threshold 5 the header is "Censored Precipitation:
                        // Maximum<5". ShowData is then called three times, each after HeaderText,
                        // ThisForm and OutputFilePath are set again.
                        string RDBCaption = GetRDBCaption(TEMP_STAT);
                        DisplayData.HeaderText = "Censored Precipitation: " + RDBCaption + "<" + THRESHOLD_TEMP;
                        DisplayData.ThisForm = this;
                        DisplayData.OutputFilePath = txtOFile.Text;
                        DisplayData.ShowData();

                        DisplayData.HeaderText = "Precipitation";
                        DisplayData.ThisForm = this;
                        DisplayData.OutputFilePath = txtPrecipFile.Text;
                        DisplayData.ShowData();

                        DisplayData.HeaderText = "Temperature";
                        DisplayData.ThisForm = this;
                        DisplayData.OutputFilePath = TempFile.Text;
                        DisplayData.ShowData();

                    }
                    else
                    {
                        MessageBox.Show("Input/Output file names cannot be same.", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (AccessViolationException ex)
            {
                var sMsg = string.Format("Fortran call failed {0} ", ex.Message);
                MessageBox.Show(sMsg, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (DllNotFoundException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (EntryPointNotFoundException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (FormatException ex)
            {
                this.Cursor = Cursors.Default;
                toolStripLbl.Text = "Status";
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
			
		}
		
		private void btnClose_Click(Object eventSender, System.EventArgs eventArgs)
		{
			this.Close();
		}
		
		private void frmTransformTempCensor_Load(System.Object eventSender, System.EventArgs eventArgs)
		{

            //'LOAD THRESHOLD COMBOS
            LoadParamComboBox();

            //'LOADING VALUES FROM INI FILE AND DISPLAYING ON THE SCREEN TO SAVE USERS TIME
            txtPrecipFile.Text = RegistryHelper.GetSetting("CensorByTemp", "precipfile", null); //'PRECIP FILE
            TempFile.Text = RegistryHelper.GetSetting("CensorByTemp", "tempfile", null);
            txtOFile.Text = RegistryHelper.GetSetting("CensorByTemp", "ofile", null);

            // A missing statistic setting defaults to "2"; a stored value that is not a number
            // makes int.Parse throw inside SetTempParamTag.
            string strTempParam = RegistryHelper.GetSetting("CensorByTemp", "tempparam", "2");
            SetTempParamTag(strTempParam);

            // The combo items are loaded first, so the saved threshold is set as text after the
            // list exists.
            cmbTemp.Text = RegistryHelper.GetSetting("CensorByTemp", "threshtemp", null);
            
		}    
    
		
		/// <summary>
		/// Reverses what Run saves: the stored zero-based value picks the radio button, and Tag
		/// becomes that value plus one. Checking a button also fires its CheckedChanged handler,
		/// and the explicit assignment then sets Tag again. A value matching no case leaves both
		/// the buttons and Tag unchanged.
		/// </summary>
		private void SetTempParamTag(string strTempParam)
		{
			switch(int.Parse(strTempParam))
			{
				case (int)eTempStat.eMean: 
					optTempParamAvg.Checked = true;
                    fraTempParam.Tag = int.Parse(strTempParam) + 1;
					break;
				case (int)eTempStat.eMax: 
					optTempParamMax.Checked = true;
                    fraTempParam.Tag = int.Parse(strTempParam) + 1;
					break;
				case (int)eTempStat.eMin: 
					optTempParamMin.Checked = true;
                    fraTempParam.Tag = int.Parse(strTempParam) + 1;
					break;
			}
		}
		
		/// <summary>
		/// Adds the integers -30 through 100, 131 items in all, as boxed ints, so
		/// SelectedItem.ToString() in Run gives plain numbers.
		/// </summary>
		private void LoadParamComboBox()
		{
			for (int I = - 30; I <=  100; I++)
			{
				cmbTemp.Items.Add(I);
			}
		}
		
		/// <summary>
		/// Maps the zero-based statistic to the matching radio button's label; a value matching no
		/// case yields an empty string.
		/// </summary>
		private string GetRDBCaption(int intRDBCaption)
		{
			string functionReturnValue = String.Empty;
			switch(intRDBCaption)
			{
				case (int)eTempStat.eMean: 
                    functionReturnValue = optTempParamAvg.Text;
					break;
				case (int)eTempStat.eMax: 
                    functionReturnValue = optTempParamMax.Text;
					break;
				case (int)eTempStat.eMin: 
                    functionReturnValue = optTempParamMin.Text;
					break;
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Resets the caller's status label, which Run changes to the processing and result text.
		/// </summary>
		private void frmTransformTempCensor_FormClosed(System.Object eventSender, System.Windows.Forms.FormClosedEventArgs eventArgs)
		{
			toolStripLbl.Text = "Status";
		}
		
		/// <summary>
		/// The tooltip shows the full path, which may be wider than the box.
		/// </summary>
		private void txtPrecipFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
		{
			tt.SetToolTip(txtPrecipFile, txtPrecipFile.Text);
			
		}
		private void TempFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
		{
			tt.SetToolTip(TempFile, TempFile.Text);
			
		}
		private void txtOFile_MouseHover(System.Object eventSender, System.EventArgs eventArgs)
		{
			tt.SetToolTip(txtOFile, txtOFile.Text);
			
		}
		/// <summary>
		/// Drag enter is passed straight to DisplayData; the drop handlers set TxtBox first so
		/// DisplayData.DragDrop works on the matching box.
		/// </summary>
		private void txtPrecipFile_DragEnter(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
		{
			DisplayData.DragEnter(eventSender, eventArgs);
		}
		private void txtPrecipFile_DragDrop(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
		{
			DisplayData.TxtBox = txtPrecipFile;
			DisplayData.DragDrop(eventSender, eventArgs);
		}
		private void TempFile_DragDrop(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
		{
			DisplayData.TxtBox = TempFile;
			DisplayData.DragDrop(eventSender, eventArgs);
		}
		private void TempFile_DragEnter(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
		{
			DisplayData.DragEnter(eventSender, eventArgs);
		}
		private void txtOFile_DragEnter(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
		{
			DisplayData.DragEnter(eventSender, eventArgs);
		}
		private void txtOFile_DragDrop(System.Object eventSender, System.Windows.Forms.DragEventArgs eventArgs)
		{
			DisplayData.TxtBox = txtOFile;
			DisplayData.DragDrop(eventSender, eventArgs);
		}
	}
}

/*
 * Rescales a precipitation time series month by month, or pads it with zeroes through a native
 * routine, and writes the result to a chosen output file. The Load handler restores paths and
 * options from the "RainScale" registry settings and fills a 3×12 grid of per-month multiplier,
 * addition and cutoff values. The radio-button handlers keep the chosen zero handling and output
 * format in the Tag of FraZeroes and fraFileFormat, and ConvertData reads those tags as strings to
 * pick its path. The shared DisplayData helper serves the file dialogs, drag and drop, file
 * checks, line parsing and the result viewers, so its properties are set again before each use.
 * toolStripLbl is owned by the caller and serves as the status line for both runs and closes.
 */
using NetStorm.FacadeObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NetSTORMEngine;

namespace NetStorm
{
    public partial class frmTransformRnScale : Form
    {
        /// <summary>
        /// Stays false until SetupSpreadsheet has filled all three rows. The selection handlers
        /// call ToString on the cell values, which are null before that.
        /// </summary>
        private bool IsCellSelected = false;

        /// <summary>
        /// Must be assigned by the caller before a run or a close, since both write to it without a
        /// null check.
        /// </summary>
        public ToolStripLabel toolStripLbl = null;

        /// <summary>
        /// InitializeComponent only builds the controls and wires the handlers. The grid rows and
        /// saved settings are added later, in the Load handler.
        /// </summary>
        public frmTransformRnScale()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the shared DisplayData dialog for picking one input file, starting from the
        /// current txtFile text. Any exception from the setup or the dialog is shown as a plain
        /// message box.
        /// </summary>
        private void btnDataFile_Click(object sender, EventArgs e)
        {
            try
            {
                //set the dlg forms properties
                DisplayData.MultiSelect = false;
                DisplayData.TitleDialog = "Select File";
                DisplayData.Filter = "NetSTORM files|*.15m; *.1h; *.dat|All files|*.*";
                // The trimmed path seeds the dialog, so surrounding blanks typed into the box are
                // not passed on.
                DisplayData.FileName = txtFile.Text.Trim();
                // DisplayData is shared, so every property it uses is set again before each
                // dialog.
                DisplayData.TxtBox = txtFile;
                //show the dialog
                DisplayData.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same setup as the input picker, but it opens the save dialog and targets txtOFile.
        /// Unlike btnDataFile_Click it has no try/catch of its own.
        /// </summary>
        private void btnOutFile_Click(object sender, EventArgs e)
        {
            //set the dlg forms properties
            DisplayData.MultiSelect = false;
            DisplayData.TitleDialog = "Save output as";
            DisplayData.Filter = "NetSTORM files|*.15m; *.1h; *.dat|All files|*.*";
            DisplayData.FileName = txtOFile.Text.Trim();
            DisplayData.TxtBox = txtOFile;
            //show the dialog
            DisplayData.ShowDialogSave();
        }

        /// <summary>
        /// Writes the same four keys that the Load handler reads back, then closes. Both tags are
        /// read through ToString, and the designer sets each of them to "0", so they start out
        /// non-null.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Only this button and a run store these settings. The FormClosed handler does not.
            RegistryHelper.SaveSetting("RainScale", "ifile", txtFile.Text.Trim());
            RegistryHelper.SaveSetting("RainScale", "ofile", txtOFile.Text.Trim());
            RegistryHelper.SaveSetting("RainScale", "fileformat", fraFileFormat.Tag.ToString());
            RegistryHelper.SaveSetting("RainScale", "zeroes", FraZeroes.Tag.ToString());
            Close();
        }

        private void frmTransformRnScale_Load(object sender, EventArgs e)
        {
            txtFile.Focus();
            // SetupSpreadsheet runs before any option is restored, so the grid already holds
            // values by the time a visibility helper shows or hides it.
            SetupSpreadsheet();
            txtFile.Text = RegistryHelper.GetSetting("RainScale", "ifile");
            txtOFile.Text = RegistryHelper.GetSetting("RainScale", "ofile");
            // Any stored value other than "0" selects m/d/y.
            if (RegistryHelper.GetSetting("RainScale", "fileformat", "0") == "0")
            {
                OptFormatYMD.Checked = true;
                FraGage.Visible = true;
                fraFileFormat.Tag = 0;
            }
            else
            {
                OptFormatMMDDYY.Checked = true;
                FraGage.Visible = false;
                fraFileFormat.Tag = 1;
            }

            // An unrecognised zeroes value leaves the designer defaults: Keep checked and tag "0".
            if (RegistryHelper.GetSetting("RainScale", "zeroes", "0") == "0")
            {
                // The designer already checks Keep, so this assignment changes nothing and raises
                // no event. The explicit call below does the layout.
                OptZeroesKeep.Checked = true;
                VisibilityForKeepRemove("0");
            }
            else if (RegistryHelper.GetSetting("RainScale", "zeroes", "0") == "1")
            {
                OptZeroesRemove.Checked = true;
                // Checking Remove raises its own handler and also unchecks Keep, which raises
                // Keep's handler. Because this call comes last, the final zero tag is "1" whatever
                // order those handlers ran in.
                VisibilityForKeepRemove("1");
            }
            else if (RegistryHelper.GetSetting("RainScale", "zeroes", "0") == "2")
            {
                OptZeroesPad.Checked = true;
                // Checking Pad has already run OptZeroesPad_CheckedChanged, which picked m/d/y.
                // This second VisibilityForPad switches back to y-m-d, so a restored Pad mode ends
                // with y-m-d checked and a format tag of "0".
                VisibilityForPad("2");
            }
            // Spreads the month columns across the grid width once at load.
            dataGridView1_Resize(this, e);
        }

        /// <summary>
        /// Layout for Keep and Remove, the two modes that run the grid transform. The grid is
        /// shown, the format choice is unlocked, and the time-step box is hidden.
        /// </summary>
        private void VisibilityForKeepRemove(string strTag)
        {
            FraTimeStep.Visible = false;
            dataGridView1.Visible = true;
            fraFileFormat.Enabled = true;
            FraZeroes.Tag = strTag;
        }

        /// <summary>
        /// Layout for Pad. The native routine gets only the paths and the time step, so the grid is
        /// hidden and the format group is locked.
        /// </summary>
        private void VisibilityForPad(string strTag)
        {
            FraTimeStep.Visible = true;
            dataGridView1.Visible = false;
            OptFormatYMD.Checked = true;
            fraFileFormat.Enabled = false;
            // This must come after OptFormatYMD.Checked, because that check fires
            // OptFormatYMD_CheckedChanged, which shows FraGage again and sets the format tag to
            // "0".
            FraGage.Visible = false;
            FraZeroes.Tag = strTag;
        }

        /// <summary>
        /// Called once, from the Load handler. A second call would append three more rows beneath
        /// these. The cells hold doubles, and ConvertData reads them back with Convert.ToSingle.
        /// </summary>
        private void SetupSpreadsheet()
        {
            // Row 0 holds the multiplier, row 1 the addition and row 2 the cutoff, with one column
            // per month. The defaults 1, 0, 0 pass non-negative values through unchanged.
            dataGridView1.Rows.Add(3);
            dataGridView1.Rows[0].HeaderCell.Value = "Multiplier";
            dataGridView1.Rows[1].HeaderCell.Value = "Addition";
            dataGridView1.Rows[2].HeaderCell.Value = "Cutoff";
            //set intial values for the rain compute grid
            for (int i = 0; i < 12; i++)
            {
                dataGridView1[i, 0].Value = 1d;
                dataGridView1[i, 1].Value = 0d;
                dataGridView1[i, 2].Value = 0d;
            }

            // Set only after every cell holds a value.
            IsCellSelected = true;
        }

        /// <summary>
        /// The whole run is synchronous on the UI thread. The DoEvents calls inside ConvertData are
        /// the only points where the window repaints.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            ConvertData();
        }

        /// <summary>
        /// Runs one conversion in this order: check the input and output paths, reject identical
        /// names, save settings, truncate the output, then either pad through the native routine or
        /// transform line by line. The resulting files are shown at the end. Every exception is
        /// caught here and shown as a warning, so nothing escapes to the click handler.
        /// </summary>
        private void ConvertData()
        {
            bool exists = false;
            bool bOutputExists = false;
            ArrayList FilePaths = new ArrayList();
            // Both writers are declared outside the try so the finally block can dispose whichever
            // of them were opened.
            System.IO.StreamWriter outputFile = null;
            System.IO.StreamWriter flagFile = null;

            try
            {
                exists = DisplayData.FileExists(txtFile.Text.Trim());
                if (exists)
                {
                    // The output path is checked only when the input file exists.
                    bOutputExists = DisplayData.FileExist(txtOFile.Text.Trim());
                }

                // If either check fails, nothing further happens in this method.
                if ((exists) & (bOutputExists))
                {
                    FilePaths.Clear();
                    FilePaths.Add(txtFile.Text.Trim());
                    FilePaths.Add(txtOFile.Text.Trim());

                    // A true result leads to the same-name warning at the end, before any setting
                    // is saved or file opened.
                    bool bSame = DisplayData.Compare_OP_IP_FileNames(FilePaths, 1, 1);

                    if (!bSame)
                    {
                        lblProcessing.Text = "";
                        int currentYear = 0;
                        string strSite = string.Empty;
                        string strLine = string.Empty;
                        string strFlagFile = string.Empty;
                        string strDateTime = string.Empty;
                        // This initial array is only a placeholder. Each parsed line replaces it
                        // with the array that GetTimeSeriesArray returns.
                        string[] strArray = new string[11];
                        // Year 100 sits below any real record date, so the first record is never
                        // flagged.
                        DateTime dtOld = new DateTime(100, 1, 1);
                        bool bGage = false;
                        // bGage is true only for non-blank gage text, which then replaces the site
                        // from every record.
                        if (txtGage.Text.Trim().Length != 0)
                        {
                            bGage = txtGage.Text.Trim().Length > 0;
                        }
                        // Only the out-of-order check below sets this, and it decides whether the
                        // flag file is shown at the end.
                        bool bErrorFound = false;

                        // Settings are saved at the start of a run, so they persist even if the
                        // window is closed without the Close button.
                        RegistryHelper.SaveSetting("RainScale", "ifile", txtFile.Text.Trim());
                        RegistryHelper.SaveSetting("RainScale", "ofile", txtOFile.Text.Trim());
                        RegistryHelper.SaveSetting("RainScale", "fileformat", fraFileFormat.Tag.ToString());
                        RegistryHelper.SaveSetting("RainScale", "zeroes", FraZeroes.Tag.ToString());
                        // DoEvents lets the form repaint before the long file work starts, so the
                        // status text becomes visible.
                        Application.DoEvents();
                        toolStripLbl.Text = "Status";
                        // CreateText truncates any existing output file, in every zero mode,
                        // before the pad/transform split.
                        outputFile = System.IO.File.CreateText(txtOFile.Text.Trim());

                        // This parse runs in every zero mode. The message does not stop the run.
                        if (System.Convert.ToInt32(txtTimeStep.Text.Trim()) > 60)
                        {
                            MessageBox.Show("Only hourly or finer data can be padded", "Critical", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        // The Pad branch uses none of the grid values, the gage text, the flag
                        // file or the format tag.
                        if (FraZeroes.Tag.ToString() == "2")
                        {
                            //this is the manager function - jump to the data pad and fill in the zeroes
                            int iTimeStep = System.Convert.ToInt32(txtTimeStep.Text.Trim());
                            toolStripLbl.BackColor = Color.Orange;
                            Application.DoEvents();
                            toolStripLbl.Text = "processing...";
                            // The finally block restores the wait cursor even if the native call
                            // throws.
                            Cursor = Cursors.WaitCursor;
                            // wrap for the fortran call
                            outputFile.Close();

                            // The output StreamWriter was already closed so the native routine can
                            // open that file itself. The paths go in untrimmed, and each is
                            // followed by the length of that same untrimmed string.
                            NativeLibrary.LoadFortranLib();
                            //FileName,OFileName, Maxsize
                            Win32API.PADZEROES(txtFile.Text, txtOFile.Text, ref iTimeStep, txtFile.Text.Length, txtOFile.Text.Length);
                            // The library is loaded only around this one call.
                            NativeLibrary.FreeFortranLib();
                        }

                        else
                        {
                            //this is the normal data transformation section
                            toolStripLbl.BackColor = Color.Orange;
                            Application.DoEvents();
                            toolStripLbl.Text = "processing...";
                            Cursor = Cursors.WaitCursor;
                            // Global.PathScratchDir is shared state, and every run refreshes it
                            // here from the Options settings.
                            Global.PathScratchDir = RegistryHelper.GetSetting("Options", "ScratchDir");
                            strFlagFile = RegistryHelper.GetSetting("Options", "ScratchDir");
                            // An empty scratch-directory setting falls back to a fixed flag path.
                            // The flag file is overwritten on each run.
                            if (Global.PathScratchDir == "")
                            {
                                strFlagFile = "C:\\Temp\\flags.dat";
                            }
                            else
                            {
                                strFlagFile = Global.PathScratchDir + "\\flags.dat";
                            }
                            // CreateText throws if the scratch directory does not exist. The
                            // general catch reports that, and the finally block disposes the
                            // output writer.
                            flagFile = System.IO.File.CreateText(strFlagFile);
                            // Header lines start with ';', the same prefix the reader below skips.
                            if (fraFileFormat.Tag.ToString() == "1")
                            {
                                // Only m/d/y output gets these header lines. The y-m-d output
                                // starts directly with data lines.
                                outputFile.WriteLine(";NetSTORM Time Series Export");
                                outputFile.WriteLine(";Read from" + txtFile.Text.Trim());
                            }
                            // The using block closes the input reader on both normal exit and
                            // exception, so only the two writers need the finally block.
                            using (var sr = new System.IO.StreamReader(txtFile.Text.Trim()))
                            {
                                while (!sr.EndOfStream)
                                {
                                    // Comment lines starting with ';' are skipped until a data
                                    // line is found.
                                    do
                                    {
                                        strLine = sr.ReadLine();
                                    }
                                    while (DisplayData.Left(strLine, 1) == ";");
                                    strArray = DisplayData.GetTimeSeriesArray(strLine);
                                    // A null first field means the line was not parsed as a
                                    // record, and it is skipped.
                                    if (strArray[0] != null)
                                    {
                                        // A year in the third field marks m/d/y input: month, day,
                                        // year, hour, minute, value, with the gage in field 6.
                                        // After the shift and swap below the array matches the
                                        // y-m-d layout: [1] year, [2] month, [3] day, [4] hour,
                                        // [5] minute, [6] value. For example
                                        // {1,15,1990,13,45,0.25,123} becomes
                                        // {1,1990,1,15,13,45,0.25}.
                                        if (int.Parse(strArray[2]) > 1000)
                                        {
                                            // actually original date format, look at data
                                            if (bGage)
                                            {
                                                strSite = txtGage.Text.Trim();
                                            }
                                            else
                                            {
                                                strSite = strArray[6];
                                            }
                                            // remove gage number from array for y-m-d
                                            for (int j = 6; j > 0; j--)
                                            {
                                                // Field 6 was read into strSite before this loop
                                                // overwrites it with the value from field 5.
                                                strArray[j] = strArray[j - 1];
                                            }
                                            // reorder array from mm/dd/yyyy to yyyy/mm/dd
                                            strArray[1] = strArray[3];
                                            strArray[3] = strArray[2];
                                            strArray[2] = strArray[0];

                                        }
                                        else
                                        {
                                            // this is y-m-d and if we need to add a gage number
                                            if (bGage)
                                            {
                                                // In y-m-d input the site comes first, so without a
                                                // gage override field 0 supplies strSite.
                                                strSite = txtGage.Text.Trim();
                                            }
                                            else
                                            {
                                                strSite = strArray[0];
                                            }
                                        }
                                        // An empty line raises NetSTORMIOException, which ends the
                                        // run and is shown as a warning below.
                                        if (strLine == "")
                                        {
                                            throw (new NetSTORMIOException(txtFile.Text, "ICD", System.IO.Path.GetFileName(txtFile.Text)));
                                        }

                                        // Records whose value field is "junk" are neither written
                                        // nor checked for order.
                                        if (strArray[6] != "junk")
                                        {
                                            // summary for the measured data
                                            float fcomp;
                                            // The month picks the grid column (January is column
                                            // 0). A month outside 1–12 indexes past the grid.
                                            int mo = System.Convert.ToInt32(strArray[2]) - 1;
                                            // Each record looks up its month's three grid values
                                            // again, so values edited in the grid between runs
                                            // take effect on the next run.
                                            float colmult = System.Convert.ToSingle(dataGridView1[mo, 0].Value);
                                            float coladder = System.Convert.ToSingle(dataGridView1[mo, 1].Value);
                                            float colcutoff = System.Convert.ToSingle(dataGridView1[mo, 2].Value);
                                            // Result is v * multiplier + addition. Anything below
                                            // the cutoff becomes 0, but a result equal to the
                                            // cutoff is kept. With multiplier 1.2, addition 0.1
                                            // and cutoff 0.5, v = 0.3 gives 0.46 and is zeroed,
                                            // while v = 1.0 gives 1.3.
                                            fcomp = ((float.Parse(strArray[6])) * colmult) + coladder;
                                            fcomp = fcomp < colcutoff ? 0 : fcomp;
                                            // Built for every record, because the out-of-order
                                            // flag text uses it even when the line is not written.
                                            strDateTime = string.Format("{0:00}", int.Parse((strArray[2]))) + "/" + string.Format("{0:00}", int.Parse((strArray[3]))) + "/" + string.Format("{0:0000}", int.Parse((strArray[1]))) + " " + string.Format("{0:00}", int.Parse((strArray[4]))) + ":" + string.Format("{0:00}", int.Parse((strArray[5])));
                                            // Keep mode ("0") writes every record. Remove mode
                                            // writes only results above zero. Pad mode never
                                            // reaches this loop.
                                            if (fcomp > 0 || FraZeroes.Tag.ToString() == "0")
                                            {
                                                // A format tag of "0" means y-m-d output, which
                                                // carries the site. The m/d/y line has no site
                                                // field.
                                                if (fraFileFormat.Tag.ToString() == "0")
                                                {
                                                    // The y-m-d line has site, year, month, day, hour
                                                    // and minute, each separated by two spaces, then the
                                                    // value to three decimals, e.g. "123  1990  01  15
                                                    // 13  45  0.300".
                                                    outputFile.WriteLine(string.Format("{0:00000}", strSite) + new string(' ', 2) + string.Format("{0:0000}", int.Parse((strArray[1]))) + new string(' ', 2) +
                                                       string.Format("{0:00}", int.Parse((strArray[2]))) + new string(' ', 2) + string.Format("{0:00}", int.Parse((strArray[3]))) + new string(' ', 2) +
                                                       string.Format("{0:00}", (int.Parse(strArray[4])).ToString("00") + new string(' ', 2) + string.Format("{0:00}", int.Parse((strArray[5]))) + new string(' ', 2) + string.Format("{0:0.000}", fcomp)));
                                                }
                                                else
                                                {
                                                    // The m/d/y line looks like "01/15/1990 13:45
                                                    // 1.300".
                                                    outputFile.WriteLine(strDateTime + "  " + string.Format("{0:0.000}", fcomp));
                                                }
                                            }

                                            // check timestamps to warn about data issues in this file
                                            DateTime dt = new DateTime(int.Parse((strArray[1])), int.Parse((strArray[2])), int.Parse((strArray[3])));
                                            // Hour 24 becomes hour 0 of the next day, which is the
                                            // same instant. This runs after the record is written,
                                            // so the output line and strDateTime keep "24".
                                            if (int.Parse(strArray[4]) == 24)
                                            {
                                                strArray[4] = "0";
                                                dt = dt.AddDays(1);
                                            }
                                            System.TimeSpan ts = new System.TimeSpan(int.Parse(strArray[4]), int.Parse(strArray[5]), 0);
                                            dt = dt.Add(ts);
                                            // Only a step backwards is flagged. A repeated
                                            // timestamp equals dtOld and passes.
                                            if (dt < dtOld)
                                            {
                                                // Each step backwards adds one flag line, and
                                                // processing continues, so one file can collect many
                                                // flags.
                                                flagFile.WriteLine("Dates out of order at " + strDateTime);
                                                bErrorFound = true;
                                            }
                                            // The comparison is always made against the record
                                            // just before, not the latest time seen so far. After
                                            // one step back, later records are checked against the
                                            // earlier time.
                                            dtOld = dt;
                                            // The status label is updated only when the year
                                            // changes, not on every record.
                                            if (!(int.Parse(strArray[1]) == currentYear))
                                            {
                                                // currentYear starts at 0, so the first record
                                                // always sets the status text.
                                                currentYear = int.Parse(strArray[1]);
                                                Application.DoEvents();
                                                toolStripLbl.Text = "Processing " + currentYear.ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            // Both files are closed before ShowData opens them for display.
                            flagFile.Close();
                            outputFile.Close();
                        }

                        // The cursor is restored here and in the finally block, so the success
                        // path resets it twice, which has no further effect.
                        Cursor = Cursors.Default;
                        Application.DoEvents();
                        toolStripLbl.Text = "Results in " + txtOFile.Text;
                        DisplayData.HeaderText = "Ouput Data";
                        // DisplayData holds one shared HeaderText, so it is set before each
                        // ShowData. bErrorFound stays false in pad mode, so no flags are shown
                        // there.
                        ShowData(txtOFile.Text);
                        if (bErrorFound)
                        {
                            DisplayData.HeaderText = "Flag Data";
                            ShowData(strFlagFile);
                        }
                        DisplayData.HeaderText = "Precipitation Data";
                        // The input file is shown last, after the output and any flags.
                        ShowData(txtFile.Text);
                    }
                    else
                    {
                        // Neither file is opened and no setting is saved on this path.
                        MessageBox.Show("Input/Output file names cannot be same.", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (NetSTORMIOException ex)
            {
                // The input file name appears both in the exception's arguments and in the message
                // passed to the user.
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (AccessViolationException ex)
            {
                // An access violation can come only from the native pad call, so the message names
                // that call.
                string strMessage = string.Format("Fortran call failed {0} ", ex.Message);
                MessageBox.Show(strMessage, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (DllNotFoundException ex)
            {
                // Raised when the native library cannot be found. The exception's own message is
                // shown unchanged.
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (EntryPointNotFoundException ex)
            {
                // Raised when the pad routine is missing from the loaded library. Its message is
                // shown unchanged.
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                // Every other failure lands here, including bad numbers in the input, in the
                // time-step box or in the grid, and file I/O errors.
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Disposing a writer that was already closed has no further effect, so this block
                // is needed only when an exception cut the run short. It restores only the cursor;
                // the status label keeps whatever text and color the run last set.
                if (flagFile != null)
                {
                    flagFile.Dispose();
                }
                if (outputFile != null)
                {
                    outputFile.Dispose();
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Points the shared viewer at this form and one file path, then opens it. A successful run
        /// calls this two or three times, once for each file.
        /// </summary>
        private void ShowData(string strOutputFilePath)
        {
            //set the dlg forms properties
            DisplayData.ThisForm = this;
            DisplayData.OutputFilePath = strOutputFilePath;
            DisplayData.ShowData();
        }

        /// <summary>
        /// Runs whenever Keep's checked state changes in either direction, because it does not test
        /// Checked.
        /// </summary>
        private void OptZeroesKeep_CheckedChanged(object sender, EventArgs e)
        {
            VisibilityForKeepRemove("0");
        }

        /// <summary>
        /// Like the Keep handler, this runs on both checking and unchecking, and it stores tag "1"
        /// each time.
        /// </summary>
        private void OptZeroesRemove_CheckedChanged(object sender, EventArgs e)
        {
            VisibilityForKeepRemove("1");
        }

        private void OptZeroesPad_CheckedChanged(object sender, EventArgs e)
        {
            if (OptZeroesPad.Checked)
            {
                VisibilityForPad("2");

                // This runs after VisibilityForPad, so it replaces the y-m-d choice made there and
                // leaves the format tag at "1". Setting Checked in code still works while
                // fraFileFormat is disabled.
                if (!OptFormatMMDDYY.Checked)
                    OptFormatMMDDYY.Checked = true;
            }
        }

        private void OptFormatMMDDYY_CheckedChanged(object sender, EventArgs e)
        {
            // Load stores the tag as int 0/1 and these handlers store strings. Every reader goes
            // through ToString, so both forms compare equal.
            if (OptFormatMMDDYY.Checked)
            {
                // Hiding the box does not clear txtGage. ConvertData still uses non-blank gage
                // text as the site, although the m/d/y line never writes a site.
                FraGage.Visible = false;
                fraFileFormat.Tag = "1";
            }
        }

        private void OptFormatYMD_CheckedChanged(object sender, EventArgs e)
        {
            if (OptFormatYMD.Checked)
            {
                // Only y-m-d output writes a site, so the gage override box is shown again.
                FraGage.Visible = true;
                fraFileFormat.Tag = "0";
            }
        }

        private void frmTransformRnScale_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the form is closed, so the shared status label is reset even when
            // btnClose was not used.
            toolStripLbl.Text = "Status";
        }

        private void txtFile_MouseHover(object sender, EventArgs e)
        {
            // The tooltip is set again on every hover, so it always shows the box's current full
            // path.
            tt.SetToolTip(txtFile, txtFile.Text);
        }

        private void txtOFile_MouseHover(object sender, EventArgs e)
        {
            tt.SetToolTip(txtOFile, txtOFile.Text);
        }

        private void txtFile_DragEnter(object sender, DragEventArgs e)
        {
            // The input and output boxes share the same drag-enter handling from DisplayData.
            DisplayData.DragEnter(sender, e);
        }

        private void txtFile_DragDrop(object sender, DragEventArgs e)
        {
            // TxtBox must be set before DragDrop, because DisplayData holds a single target box
            // for both path fields.
            DisplayData.TxtBox = txtFile;
            DisplayData.DragDrop(sender, e);
        }

        private void txtOFile_DragEnter(object sender, DragEventArgs e)
        {
            DisplayData.DragEnter(sender, e);
        }

        private void txtOFile_DragDrop(object sender, DragEventArgs e)
        {
            DisplayData.TxtBox = txtOFile;
            DisplayData.DragDrop(sender, e);
        }

        /// <summary>
        /// This handler is empty, so typing a time step has no effect until a run parses the text.
        /// </summary>
        private void txtTimeStep_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtTimeStep_MouseHover(object sender, EventArgs e)
        {
            // Each hover replaces the "1 - 60" tooltip that the designer set with "1-60".
            tt.SetToolTip(txtTimeStep, "1-60");
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // With the default cells, selecting January shows "Jan = if (1 v + 0) > 0 , then (1 v
            // + 0) ; otherwise 0". The values use the plain ToString of each double, not the
            // column's N2 display format.
            if (IsCellSelected)
            {
                string stats = string.Empty;
                int c = dataGridView1.CurrentCell.ColumnIndex;
                // The column header text serves as the month name in the formula label.
                string Mon = dataGridView1.Columns[c].HeaderCell.Value.ToString();
                string mult = dataGridView1[c, 0].Value.ToString();
                string add = dataGridView1[c, 1].Value.ToString();
                string cutoff = dataGridView1[c, 2].Value.ToString();
                stats = "(" + mult + " v + " + add + ")";

                lblCellStats.Text = Mon + " = if " + stats + " > " + cutoff + " , then " + stats + " ; otherwise 0";
                lblCellStats.Visible = true;
            }
        }

        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// This builds the same formula label as SelectionChanged.
        /// </summary>
        private void dataGridView1_ColumnHeaderCellChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // This event fires when a column's header cell object is replaced, not when a value
            // cell is edited.
            if (IsCellSelected)
            {
                string stats = string.Empty;
                int c = dataGridView1.CurrentCell.ColumnIndex;
                string Mon = dataGridView1.Columns[c].HeaderCell.Value.ToString();
                string mult = dataGridView1[c, 0].Value.ToString();
                string add = dataGridView1[c, 1].Value.ToString();
                string cutoff = dataGridView1[c, 2].Value.ToString();
                stats = "(" + mult + " v + " + add + ")";

                lblCellStats.Text = Mon + " = if " + stats + " > " + cutoff + " , then " + stats + " ; otherwise 0";
                lblCellStats.Visible = true;
            }
        }

        private void dataGridView1_Resize(object sender, EventArgs e)
        {
            // The width is split over 12 columns and the leftover pixels go one each to the
            // leading columns. With 605 px available, 50.42 rounds to 50 and jump is 5, so
            // January–May get 51. With 611 px, 50.92 rounds to 51 and jump is −1, so no column is
            // widened.
            int totalWidth = dataGridView1.ClientRectangle.Width - dataGridView1.RowHeadersWidth - 5;
            double temp = (float)totalWidth / 12d;
            int jump = totalWidth - (System.Convert.ToInt32(temp) * 12);
            totalWidth = System.Convert.ToInt32(temp);

            for (int i = 0; i < 12; i++)
            {
                // Every month column's AutoSizeMode is None, so the grid keeps these widths
                // instead of recomputing them.
                dataGridView1.Columns[i].Width = totalWidth;
            }

            for (int i = 0; i < jump; i++)
            {
                dataGridView1.Columns[i].Width += 1;
            }
        }

        #region winforms

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        public RadioButton OptFormatMMDDYY;
        public RadioButton OptFormatYMD;
        /// <summary>
        /// The Tag stores the output format, "0" for y-m-d or "1" for m/d/y, and is saved under the
        /// "fileformat" key.
        /// </summary>
        public GroupBox fraFileFormat;
        public RadioButton OptZeroesPad;
        public RadioButton OptZeroesRemove;
        public RadioButton OptZeroesKeep;
        /// <summary>
        /// The Tag stores the zero handling: "0" keep, "1" remove and "2" pad. ConvertData reads
        /// it, and it is saved under the "zeroes" key.
        /// </summary>
        public GroupBox FraZeroes;
        public Button btnClose;
        public Button btnDataFile;
        public TextBox txtFile;
        public GroupBox FraDataFile;
        public Button btnOutFile;
        public TextBox txtOFile;
        public GroupBox FraOutputFile;
        private System.ComponentModel.IContainer components;
        public Button btnRun;
        /// <summary>
        /// Shown only in Pad mode. Its text box is the time step that the native routine receives.
        /// </summary>
        public GroupBox FraTimeStep;
        public TextBox txtTimeStep;
        /// <summary>
        /// Shown only while y-m-d output is selected. It holds the optional gage that replaces each
        /// record's site.
        /// </summary>
        public GroupBox FraGage;
        public TextBox txtGage;

        private System.Windows.Forms.ImageList imageList1;
        private Label lblCellStats;
        /// <summary>
        /// A run only clears this label, and no code shown here ever writes text to it.
        /// </summary>
        private Label lblProcessing;
        public ToolTip tt;
        /// <summary>
        /// The grid has twelve month columns from the designer and three rows that SetupSpreadsheet
        /// adds. Column index = month − 1 and row index = parameter, as ConvertData reads them.
        /// </summary>
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn Jan;
        private DataGridViewTextBoxColumn Feb;
        private DataGridViewTextBoxColumn Mar;
        private DataGridViewTextBoxColumn Apr;
        private DataGridViewTextBoxColumn May;
        private DataGridViewTextBoxColumn Jun;
        private DataGridViewTextBoxColumn Jul;
        private DataGridViewTextBoxColumn Aug;
        private DataGridViewTextBoxColumn Sep;
        private DataGridViewTextBoxColumn Oct;
        private DataGridViewTextBoxColumn Nov;
        private DataGridViewTextBoxColumn Dec;

        /// <summary>
        /// components owns the tooltip and the image list, so disposing it releases both before the
        /// base form cleans up the controls.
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
        /// Creates the controls, sets their designer defaults and wires every handler above. Both
        /// radio groups start on their first option and both tags start at "0"; the Load handler
        /// then replaces the format tag on every load and the zero tag only for a recognised saved
        /// value.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            this.tt = new ToolTip(this.components);
            this.txtTimeStep = new TextBox();
            this.txtGage = new TextBox();
            this.fraFileFormat = new GroupBox();
            this.OptFormatMMDDYY = new RadioButton();
            this.OptFormatYMD = new RadioButton();
            this.FraZeroes = new GroupBox();
            this.OptZeroesPad = new RadioButton();
            this.OptZeroesRemove = new RadioButton();
            this.OptZeroesKeep = new RadioButton();
            this.btnClose = new Button();
            this.FraDataFile = new GroupBox();
            this.btnDataFile = new Button();
            this.txtFile = new TextBox();
            this.FraOutputFile = new GroupBox();
            this.btnOutFile = new Button();
            this.txtOFile = new TextBox();
            this.btnRun = new Button();
            this.FraTimeStep = new GroupBox();
            this.FraGage = new GroupBox();
            this.imageList1 = new ImageList(this.components);
            this.lblCellStats = new Label();
            this.lblProcessing = new Label();
            this.dataGridView1 = new DataGridView();
            this.Jan = new DataGridViewTextBoxColumn();
            this.Feb = new DataGridViewTextBoxColumn();
            this.Mar = new DataGridViewTextBoxColumn();
            this.Apr = new DataGridViewTextBoxColumn();
            this.May = new DataGridViewTextBoxColumn();
            this.Jun = new DataGridViewTextBoxColumn();
            this.Jul = new DataGridViewTextBoxColumn();
            this.Aug = new DataGridViewTextBoxColumn();
            this.Sep = new DataGridViewTextBoxColumn();
            this.Oct = new DataGridViewTextBoxColumn();
            this.Nov = new DataGridViewTextBoxColumn();
            this.Dec = new DataGridViewTextBoxColumn();
            this.fraFileFormat.SuspendLayout();
            this.FraZeroes.SuspendLayout();
            this.FraDataFile.SuspendLayout();
            this.FraOutputFile.SuspendLayout();
            this.FraTimeStep.SuspendLayout();
            this.FraGage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTimeStep
            // 
            this.txtTimeStep.AcceptsReturn = true;
            this.txtTimeStep.BackColor = SystemColors.Window;
            this.txtTimeStep.BorderStyle = BorderStyle.FixedSingle;
            this.txtTimeStep.Cursor = Cursors.IBeam;
            this.txtTimeStep.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtTimeStep.ForeColor = SystemColors.WindowText;
            this.txtTimeStep.Location = new Point(59, 20);
            this.txtTimeStep.MaxLength = 0;
            this.txtTimeStep.Multiline = true;
            this.txtTimeStep.Name = "txtTimeStep";
            this.txtTimeStep.RightToLeft = RightToLeft.No;
            this.txtTimeStep.Size = new Size(112, 22);
            this.txtTimeStep.TabIndex = 13;
            this.txtTimeStep.Text = "60";
            this.txtTimeStep.TextAlign = HorizontalAlignment.Right;
            this.tt.SetToolTip(this.txtTimeStep, "1 - 60");
            this.txtTimeStep.TextChanged += new EventHandler(this.txtTimeStep_TextChanged);
            this.txtTimeStep.MouseHover += new EventHandler(this.txtTimeStep_MouseHover);
            // 
            // txtGage
            // 
            this.txtGage.AcceptsReturn = true;
            this.txtGage.BackColor = SystemColors.Window;
            this.txtGage.BorderStyle = BorderStyle.FixedSingle;
            this.txtGage.Cursor = Cursors.IBeam;
            this.txtGage.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtGage.ForeColor = SystemColors.WindowText;
            this.txtGage.Location = new Point(52, 20);
            this.txtGage.MaxLength = 0;
            this.txtGage.Multiline = true;
            this.txtGage.Name = "txtGage";
            this.txtGage.RightToLeft = RightToLeft.No;
            this.txtGage.Size = new Size(127, 22);
            this.txtGage.TabIndex = 9;
            this.txtGage.TextAlign = HorizontalAlignment.Right;
            this.tt.SetToolTip(this.txtGage, "optional 1-5 digit number");
            // 
            // fraFileFormat
            // 
            this.fraFileFormat.BackColor = SystemColors.Control;
            this.fraFileFormat.Controls.Add(this.OptFormatMMDDYY);
            this.fraFileFormat.Controls.Add(this.OptFormatYMD);
            this.fraFileFormat.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.fraFileFormat.ForeColor = SystemColors.ControlText;
            this.fraFileFormat.Location = new Point(254, 105);
            this.fraFileFormat.Name = "fraFileFormat";
            this.fraFileFormat.Padding = new Padding(0);
            this.fraFileFormat.RightToLeft = RightToLeft.No;
            this.fraFileFormat.Size = new Size(217, 50);
            this.fraFileFormat.TabIndex = 17;
            this.fraFileFormat.TabStop = false;
            this.fraFileFormat.Tag = "0";
            this.fraFileFormat.Text = "Output Format";
            // 
            // OptFormatMMDDYY
            // 
            this.OptFormatMMDDYY.BackColor = SystemColors.Control;
            this.OptFormatMMDDYY.Cursor = Cursors.Default;
            this.OptFormatMMDDYY.FlatStyle = FlatStyle.Flat;
            this.OptFormatMMDDYY.Font = new Font("Arial", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.OptFormatMMDDYY.ForeColor = SystemColors.ControlText;
            this.OptFormatMMDDYY.Location = new Point(99, 21);
            this.OptFormatMMDDYY.Name = "OptFormatMMDDYY";
            this.OptFormatMMDDYY.RightToLeft = RightToLeft.No;
            this.OptFormatMMDDYY.Size = new Size(81, 26);
            this.OptFormatMMDDYY.TabIndex = 19;
            this.OptFormatMMDDYY.TabStop = true;
            this.OptFormatMMDDYY.Text = "m/d/y h:m";
            this.OptFormatMMDDYY.UseVisualStyleBackColor = false;
            this.OptFormatMMDDYY.CheckedChanged += new EventHandler(this.OptFormatMMDDYY_CheckedChanged);
            // 
            // OptFormatYMD
            // 
            this.OptFormatYMD.BackColor = SystemColors.Control;
            this.OptFormatYMD.Checked = true;
            this.OptFormatYMD.Cursor = Cursors.Default;
            this.OptFormatYMD.FlatStyle = FlatStyle.Flat;
            this.OptFormatYMD.Font = new Font("Arial", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.OptFormatYMD.ForeColor = SystemColors.ControlText;
            this.OptFormatYMD.Location = new Point(12, 20);
            this.OptFormatYMD.Name = "OptFormatYMD";
            this.OptFormatYMD.RightToLeft = RightToLeft.No;
            this.OptFormatYMD.Size = new Size(81, 27);
            this.OptFormatYMD.TabIndex = 18;
            this.OptFormatYMD.TabStop = true;
            this.OptFormatYMD.Text = "y m d h m";
            this.OptFormatYMD.UseVisualStyleBackColor = false;
            this.OptFormatYMD.CheckedChanged += new EventHandler(this.OptFormatYMD_CheckedChanged);
            // 
            // FraZeroes
            // 
            this.FraZeroes.BackColor = SystemColors.Control;
            this.FraZeroes.Controls.Add(this.OptZeroesPad);
            this.FraZeroes.Controls.Add(this.OptZeroesRemove);
            this.FraZeroes.Controls.Add(this.OptZeroesKeep);
            this.FraZeroes.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FraZeroes.ForeColor = SystemColors.ControlText;
            this.FraZeroes.Location = new Point(11, 105);
            this.FraZeroes.Name = "FraZeroes";
            this.FraZeroes.Padding = new Padding(0);
            this.FraZeroes.RightToLeft = RightToLeft.No;
            this.FraZeroes.Size = new Size(227, 50);
            this.FraZeroes.TabIndex = 11;
            this.FraZeroes.TabStop = false;
            this.FraZeroes.Tag = "0";
            this.FraZeroes.Text = "Zeroes Handling";
            // 
            // OptZeroesPad
            // 
            this.OptZeroesPad.BackColor = SystemColors.Control;
            this.OptZeroesPad.Cursor = Cursors.Default;
            this.OptZeroesPad.FlatStyle = FlatStyle.Flat;
            this.OptZeroesPad.Font = new Font("Arial", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.OptZeroesPad.ForeColor = SystemColors.ControlText;
            this.OptZeroesPad.Location = new Point(165, 21);
            this.OptZeroesPad.Name = "OptZeroesPad";
            this.OptZeroesPad.RightToLeft = RightToLeft.No;
            this.OptZeroesPad.Size = new Size(59, 26);
            this.OptZeroesPad.TabIndex = 16;
            this.OptZeroesPad.TabStop = true;
            this.OptZeroesPad.Text = "Pad";
            this.OptZeroesPad.UseVisualStyleBackColor = false;
            this.OptZeroesPad.CheckedChanged += new EventHandler(this.OptZeroesPad_CheckedChanged);
            // 
            // OptZeroesRemove
            // 
            this.OptZeroesRemove.BackColor = SystemColors.Control;
            this.OptZeroesRemove.Cursor = Cursors.Default;
            this.OptZeroesRemove.FlatStyle = FlatStyle.Flat;
            this.OptZeroesRemove.Font = new Font("Arial", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.OptZeroesRemove.ForeColor = SystemColors.ControlText;
            this.OptZeroesRemove.Location = new Point(79, 21);
            this.OptZeroesRemove.Name = "OptZeroesRemove";
            this.OptZeroesRemove.RightToLeft = RightToLeft.No;
            this.OptZeroesRemove.Size = new Size(81, 26);
            this.OptZeroesRemove.TabIndex = 15;
            this.OptZeroesRemove.TabStop = true;
            this.OptZeroesRemove.Text = "Remove";
            this.OptZeroesRemove.UseVisualStyleBackColor = false;
            this.OptZeroesRemove.CheckedChanged += new EventHandler(this.OptZeroesRemove_CheckedChanged);
            // 
            // OptZeroesKeep
            // 
            this.OptZeroesKeep.BackColor = SystemColors.Control;
            this.OptZeroesKeep.Checked = true;
            this.OptZeroesKeep.Cursor = Cursors.Default;
            this.OptZeroesKeep.FlatStyle = FlatStyle.Flat;
            this.OptZeroesKeep.Font = new Font("Arial", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.OptZeroesKeep.ForeColor = SystemColors.ControlText;
            this.OptZeroesKeep.Location = new Point(8, 21);
            this.OptZeroesKeep.Name = "OptZeroesKeep";
            this.OptZeroesKeep.RightToLeft = RightToLeft.No;
            this.OptZeroesKeep.Size = new Size(65, 26);
            this.OptZeroesKeep.TabIndex = 14;
            this.OptZeroesKeep.TabStop = true;
            this.OptZeroesKeep.Text = "Keep";
            this.OptZeroesKeep.UseVisualStyleBackColor = false;
            this.OptZeroesKeep.CheckedChanged += new EventHandler(this.OptZeroesKeep_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.BackColor = SystemColors.Control;
            this.btnClose.Cursor = Cursors.Default;
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnClose.ForeColor = SystemColors.ControlText;
            this.btnClose.Location = new Point(605, 405);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = RightToLeft.No;
            this.btnClose.Size = new Size(95, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // FraDataFile
            // 
            this.FraDataFile.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.FraDataFile.BackColor = SystemColors.Control;
            this.FraDataFile.Controls.Add(this.btnDataFile);
            this.FraDataFile.Controls.Add(this.txtFile);
            this.FraDataFile.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FraDataFile.ForeColor = SystemColors.ControlText;
            this.FraDataFile.Location = new Point(11, 7);
            this.FraDataFile.Name = "FraDataFile";
            this.FraDataFile.Padding = new Padding(0);
            this.FraDataFile.RightToLeft = RightToLeft.No;
            this.FraDataFile.Size = new Size(689, 50);
            this.FraDataFile.TabIndex = 4;
            this.FraDataFile.TabStop = false;
            this.FraDataFile.Text = "Precipitation Data File";
            // 
            // btnDataFile
            // 
            this.btnDataFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnDataFile.BackColor = SystemColors.Control;
            this.btnDataFile.Cursor = Cursors.Default;
            this.btnDataFile.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnDataFile.FlatStyle = FlatStyle.Flat;
            this.btnDataFile.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnDataFile.ForeColor = SystemColors.ControlText;
            this.btnDataFile.Location = new Point(648, 18);
            this.btnDataFile.Name = "btnDataFile";
            this.btnDataFile.RightToLeft = RightToLeft.No;
            this.btnDataFile.Size = new Size(30, 22);
            this.btnDataFile.TabIndex = 1;
            this.btnDataFile.Text = "…";
            this.btnDataFile.UseVisualStyleBackColor = false;
            this.btnDataFile.Click += new EventHandler(this.btnDataFile_Click);
            // 
            // txtFile
            // 
            this.txtFile.AcceptsReturn = true;
            this.txtFile.AllowDrop = true;
            this.txtFile.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtFile.BackColor = SystemColors.Window;
            this.txtFile.BorderStyle = BorderStyle.FixedSingle;
            this.txtFile.Cursor = Cursors.IBeam;
            this.txtFile.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtFile.ForeColor = SystemColors.WindowText;
            this.txtFile.Location = new Point(8, 18);
            this.txtFile.MaxLength = 0;
            this.txtFile.Name = "txtFile";
            this.txtFile.RightToLeft = RightToLeft.No;
            this.txtFile.Size = new Size(634, 22);
            this.txtFile.TabIndex = 0;
            this.txtFile.DragDrop += new DragEventHandler(this.txtFile_DragDrop);
            this.txtFile.DragEnter += new DragEventHandler(this.txtFile_DragEnter);
            this.txtFile.MouseHover += new EventHandler(this.txtFile_MouseHover);
            // 
            // FraOutputFile
            // 
            this.FraOutputFile.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.FraOutputFile.BackColor = SystemColors.Control;
            this.FraOutputFile.Controls.Add(this.btnOutFile);
            this.FraOutputFile.Controls.Add(this.txtOFile);
            this.FraOutputFile.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FraOutputFile.ForeColor = SystemColors.ControlText;
            this.FraOutputFile.Location = new Point(11, 55);
            this.FraOutputFile.Name = "FraOutputFile";
            this.FraOutputFile.Padding = new Padding(0);
            this.FraOutputFile.RightToLeft = RightToLeft.No;
            this.FraOutputFile.Size = new Size(689, 50);
            this.FraOutputFile.TabIndex = 1;
            this.FraOutputFile.TabStop = false;
            this.FraOutputFile.Text = "Output File";
            // 
            // btnOutFile
            // 
            this.btnOutFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnOutFile.BackColor = SystemColors.Control;
            this.btnOutFile.Cursor = Cursors.Default;
            this.btnOutFile.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnOutFile.FlatStyle = FlatStyle.Flat;
            this.btnOutFile.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnOutFile.ForeColor = SystemColors.ControlText;
            this.btnOutFile.Location = new Point(648, 17);
            this.btnOutFile.Name = "btnOutFile";
            this.btnOutFile.RightToLeft = RightToLeft.No;
            this.btnOutFile.Size = new Size(30, 22);
            this.btnOutFile.TabIndex = 3;
            this.btnOutFile.Text = "…";
            this.btnOutFile.UseVisualStyleBackColor = false;
            this.btnOutFile.Click += new EventHandler(this.btnOutFile_Click);
            // 
            // txtOFile
            // 
            this.txtOFile.AcceptsReturn = true;
            this.txtOFile.AllowDrop = true;
            this.txtOFile.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtOFile.BackColor = SystemColors.Window;
            this.txtOFile.BorderStyle = BorderStyle.FixedSingle;
            this.txtOFile.Cursor = Cursors.IBeam;
            this.txtOFile.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtOFile.ForeColor = SystemColors.WindowText;
            this.txtOFile.Location = new Point(8, 18);
            this.txtOFile.MaxLength = 0;
            this.txtOFile.Name = "txtOFile";
            this.txtOFile.RightToLeft = RightToLeft.No;
            this.txtOFile.Size = new Size(634, 22);
            this.txtOFile.TabIndex = 2;
            this.txtOFile.DragDrop += new DragEventHandler(this.txtOFile_DragDrop);
            this.txtOFile.DragEnter += new DragEventHandler(this.txtOFile_DragEnter);
            this.txtOFile.MouseHover += new EventHandler(this.txtOFile_MouseHover);
            // 
            // btnRun
            // 
            this.btnRun.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnRun.BackColor = SystemColors.Control;
            this.btnRun.Cursor = Cursors.Default;
            this.btnRun.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnRun.FlatStyle = FlatStyle.Flat;
            this.btnRun.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnRun.ForeColor = SystemColors.ControlText;
            this.btnRun.Location = new Point(494, 405);
            this.btnRun.Name = "btnRun";
            this.btnRun.RightToLeft = RightToLeft.No;
            this.btnRun.Size = new Size(95, 25);
            this.btnRun.TabIndex = 19;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // FraTimeStep
            // 
            this.FraTimeStep.BackColor = SystemColors.Control;
            this.FraTimeStep.Controls.Add(this.txtTimeStep);
            this.FraTimeStep.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FraTimeStep.ForeColor = SystemColors.ControlText;
            this.FraTimeStep.Location = new Point(254, 161);
            this.FraTimeStep.Name = "FraTimeStep";
            this.FraTimeStep.Padding = new Padding(0);
            this.FraTimeStep.RightToLeft = RightToLeft.No;
            this.FraTimeStep.Size = new Size(217, 50);
            this.FraTimeStep.TabIndex = 23;
            this.FraTimeStep.TabStop = false;
            this.FraTimeStep.Text = "Timestep (minutes)";
            // 
            // FraGage
            // 
            this.FraGage.BackColor = SystemColors.Control;
            this.FraGage.Controls.Add(this.txtGage);
            this.FraGage.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FraGage.ForeColor = SystemColors.ControlText;
            this.FraGage.Location = new Point(11, 158);
            this.FraGage.Name = "FraGage";
            this.FraGage.Padding = new Padding(0);
            this.FraGage.RightToLeft = RightToLeft.No;
            this.FraGage.Size = new Size(227, 50);
            this.FraGage.TabIndex = 22;
            this.FraGage.TabStop = false;
            this.FraGage.Text = "New Gage No.";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // lblCellStats
            // 
            this.lblCellStats.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lblCellStats.BackColor = Color.Orange;
            this.lblCellStats.BorderStyle = BorderStyle.FixedSingle;
            this.lblCellStats.FlatStyle = FlatStyle.Flat;
            this.lblCellStats.Font = new Font("Arial", 7F, FontStyle.Bold);
            this.lblCellStats.Location = new Point(10, 345);
            this.lblCellStats.Name = "lblCellStats";
            this.lblCellStats.Size = new Size(690, 22);
            this.lblCellStats.TabIndex = 28;
            this.lblCellStats.Visible = false;
            // 
            // lblProcessing
            // 
            this.lblProcessing.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lblProcessing.BackColor = SystemColors.Control;
            this.lblProcessing.FlatStyle = FlatStyle.Flat;
            this.lblProcessing.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblProcessing.Location = new Point(10, 376);
            this.lblProcessing.Name = "lblProcessing";
            this.lblProcessing.Size = new Size(690, 22);
            this.lblProcessing.TabIndex = 30;
            this.lblProcessing.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Jan,
            this.Feb,
            this.Mar,
            this.Apr,
            this.May,
            this.Jun,
            this.Jul,
            this.Aug,
            this.Sep,
            this.Oct,
            this.Nov,
            this.Dec});
            this.dataGridView1.Location = new Point(11, 238);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.ScrollBars = ScrollBars.None;
            this.dataGridView1.Size = new Size(689, 104);
            this.dataGridView1.TabIndex = 33;
            this.dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            this.dataGridView1.ColumnHeaderCellChanged += new DataGridViewColumnEventHandler(this.dataGridView1_ColumnHeaderCellChanged);
            this.dataGridView1.SelectionChanged += new EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.Resize += new EventHandler(this.dataGridView1_Resize);
            // 
            // Jan
            // 
            this.Jan.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.Format = "N2";
            dataGridViewCellStyle1.NullValue = null;
            this.Jan.DefaultCellStyle = dataGridViewCellStyle1;
            this.Jan.HeaderText = "Jan";
            this.Jan.Name = "Jan";
            this.Jan.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Jan.Width = 36;
            // 
            // Feb
            // 
            this.Feb.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = null;
            this.Feb.DefaultCellStyle = dataGridViewCellStyle2;
            this.Feb.HeaderText = "Feb";
            this.Feb.Name = "Feb";
            this.Feb.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Feb.Width = 39;
            // 
            // Mar
            // 
            this.Mar.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = null;
            this.Mar.DefaultCellStyle = dataGridViewCellStyle3;
            this.Mar.HeaderText = "Mar";
            this.Mar.Name = "Mar";
            this.Mar.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Mar.Width = 38;
            // 
            // Apr
            // 
            this.Apr.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Format = "N2";
            this.Apr.DefaultCellStyle = dataGridViewCellStyle4;
            this.Apr.HeaderText = "Apr";
            this.Apr.Name = "Apr";
            this.Apr.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Apr.Width = 36;
            // 
            // May
            // 
            this.May.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Format = "N2";
            this.May.DefaultCellStyle = dataGridViewCellStyle5;
            this.May.HeaderText = "May";
            this.May.Name = "May";
            this.May.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.May.Width = 40;
            // 
            // Jun
            // 
            this.Jun.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Format = "N2";
            this.Jun.DefaultCellStyle = dataGridViewCellStyle6;
            this.Jun.HeaderText = "Jun";
            this.Jun.Name = "Jun";
            this.Jun.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Jun.Width = 36;
            // 
            // Jul
            // 
            this.Jul.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.Format = "N2";
            this.Jul.DefaultCellStyle = dataGridViewCellStyle7;
            this.Jul.HeaderText = "Jul";
            this.Jul.Name = "Jul";
            this.Jul.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Jul.Width = 31;
            // 
            // Aug
            // 
            this.Aug.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle8.Format = "N2";
            this.Aug.DefaultCellStyle = dataGridViewCellStyle8;
            this.Aug.HeaderText = "Aug";
            this.Aug.Name = "Aug";
            this.Aug.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Aug.Width = 39;
            // 
            // Sep
            // 
            this.Sep.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle9.Format = "N2";
            this.Sep.DefaultCellStyle = dataGridViewCellStyle9;
            this.Sep.HeaderText = "Sep";
            this.Sep.Name = "Sep";
            this.Sep.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Sep.Width = 39;
            // 
            // Oct
            // 
            this.Oct.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle10.Format = "N2";
            this.Oct.DefaultCellStyle = dataGridViewCellStyle10;
            this.Oct.HeaderText = "Oct";
            this.Oct.Name = "Oct";
            this.Oct.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Oct.Width = 36;
            // 
            // Nov
            // 
            this.Nov.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle11.Format = "N2";
            this.Nov.DefaultCellStyle = dataGridViewCellStyle11;
            this.Nov.HeaderText = "Nov";
            this.Nov.Name = "Nov";
            this.Nov.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Nov.Width = 38;
            // 
            // Dec
            // 
            this.Dec.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle12.Format = "N2";
            this.Dec.DefaultCellStyle = dataGridViewCellStyle12;
            this.Dec.HeaderText = "Dec";
            this.Dec.Name = "Dec";
            this.Dec.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Dec.Width = 39;
            // 
            // frmTransformRnScale
            // 
            this.AcceptButton = this.btnRun;
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(712, 442);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.lblProcessing);
            this.Controls.Add(this.lblCellStats);
            this.Controls.Add(this.FraTimeStep);
            this.Controls.Add(this.FraGage);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.fraFileFormat);
            this.Controls.Add(this.FraZeroes);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.FraDataFile);
            this.Controls.Add(this.FraOutputFile);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Location = new Point(184, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTransformRnScale";
            this.RightToLeft = RightToLeft.No;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Data Conversion";
            this.FormClosed += new FormClosedEventHandler(this.frmTransformRnScale_FormClosed);
            this.Load += new EventHandler(this.frmTransformRnScale_Load);
            this.fraFileFormat.ResumeLayout(false);
            this.FraZeroes.ResumeLayout(false);
            this.FraDataFile.ResumeLayout(false);
            this.FraDataFile.PerformLayout();
            this.FraOutputFile.ResumeLayout(false);
            this.FraOutputFile.PerformLayout();
            this.FraTimeStep.ResumeLayout(false);
            this.FraTimeStep.PerformLayout();
            this.FraGage.ResumeLayout(false);
            this.FraGage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Lets the user pick SWMM binary output files and an element list, then loads the results by one
 * of two paths. btnRead_Click joins the listed paths with pipes into shared fields and saves the
 * dialog settings to the registry. It then either builds an SQL Server loader whose events drive
 * the status strip, or starts the background worker. The worker loads the native library, passes
 * those fields and the overwrite flag to READSWMM5, frees the library and runs a macro. Its
 * completion handler creates any missing result files and runs the macro again.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using NetStorm.DataAccessLayer;
using System.Collections.Generic;
using System.Linq;
using System.IO.Compression;
using NetSTORMEngine;

namespace NetStorm
{
    /// <summary>
    /// Collects SWMM output files and an optional element list, then loads results. The SQL Server
    /// loader is used when Global.UsingSQLServer is set; otherwise the native reader runs on the
    /// background worker.
    /// </summary>
    public class frmCSPlotterReadSWMMOUT : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pipe-joined output file paths, rebuilt on each Run click. The worker and
        /// ReadSWMM5_OUT_To_MSAccess read it, and both split or trim it themselves.
        /// </summary>
        private string strInFiles;
        /// <summary>
        /// Pipe-joined report paths, one per output file. It stays empty when the "RPT files in
        /// same directory?" box is unchecked, and only the SQL Server loader receives it.
        /// </summary>
        private string strRPTFiles;
        /// <summary>
        /// Folder part of the database path. The worker passes it to READSWMM5 together with its
        /// length.
        /// </summary>
        private string dbFolder;
        /// <summary>
        /// An int rather than a bool because it is passed by reference to the native reader. 0
        /// means append and 1 means overwrite.
        /// </summary>
        private int overWrite;
        /// <summary>
        /// Trimmed path of the element list file. An empty value makes ReadSWMM5_OUT_To_MSAccess
        /// skip the list, so no elements are written.
        /// </summary>
        private string txtElemLst;
        /// <summary>
        /// Database path read from the registry on each Run click. Run stops with a message when it
        /// is empty, so DoWork always finds it set.
        /// </summary>
        private string db;
        /// <summary>
        /// Result of the latest RunMacro call. It is reset on each Run, set on the worker thread in
        /// DoWork, then replaced on the UI thread by the completion handler.
        /// </summary>
        private bool blnMacroRun;

        /// <summary>
        /// InitializeComponent does not create this label or the progress bar below. They must be
        /// assigned from outside before Load, Run, Close or any progress handler runs, because each
        /// of these writes to them.
        /// </summary>
        public System.Windows.Forms.ToolStripLabel toolStripLbl;
        public System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.GroupBox Frame1;
        public System.Windows.Forms.Button btnInSWMMOUT;
        public System.Windows.Forms.TextBox txtInSWMMOUT;
        public System.Windows.Forms.GroupBox frmOPFolder;
        public System.Windows.Forms.TextBox txtOFolder;
        public System.Windows.Forms.Button btnOFolder;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.Button button2;
        public System.Windows.Forms.TextBox txtElemList;
        public System.Windows.Forms.Button btnELemList;
        private System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.Button btnRemoveFile;
        public System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.ListBox lstInputFiles;
        private System.Windows.Forms.CheckBox chkOverwrite;
        private System.Windows.Forms.HelpProvider helpProvider1;
        /// <summary>
        /// DoWork runs on a pool thread. ProgressChanged and RunWorkerCompleted come back to the
        /// thread that called RunWorkerAsync, here the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.CheckBox checkBoxRPT;

        // Properties
        public string StrInFiles { get => strInFiles; set => strInFiles = value; }
        public string StrRPTFiles { get => strRPTFiles; set => strRPTFiles = value; }
        public string DbFolder { get => dbFolder; set => dbFolder = value; }
        /// <summary>
        /// Wraps the same field that DoWork passes by reference, so a value written here before the
        /// worker starts is the one the native reader sees.
        /// </summary>
        public int OverWrite { get => overWrite; set => overWrite = value; }
        public string TxtElemLst { get => txtElemLst; set => txtElemLst = value; }
        public string Db { get => db; set => db = value; }
        public bool BlnMacroRun { get => blnMacroRun; set => blnMacroRun = value; }

        /// <summary>
        /// These repeat the settings made in InitializeComponent.
        /// </summary>
        public frmCSPlotterReadSWMMOUT()
        {
            // backgroundWorker is created inside InitializeComponent, so that call must come
            // before the two property lines below.
            InitializeComponent();
            // Initialize the BackgroundWorker properties
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// All six dialog settings are set again before ShowDialog, so values left by another user
        /// of the same dialog, such as MultiSelect = true from the add button, do not carry over.
        /// The chosen path lands in txtInSWMMOUT through TxtBox.
        /// </summary>
        private void btnInSWMMOUT_Click(object sender, System.EventArgs e)
        {
            try
            {
                NetStorm.FacadeObjects.DisplayData.TitleDialog = "Select File";
                NetStorm.FacadeObjects.DisplayData.Filter = "SWMM Binary Out File (*.out)|*.out";
                NetStorm.FacadeObjects.DisplayData.FileName = txtInSWMMOUT.Text.Trim();
                NetStorm.FacadeObjects.DisplayData.TxtBox = txtInSWMMOUT;
                NetStorm.FacadeObjects.DisplayData.MultiSelect = false;
                NetStorm.FacadeObjects.DisplayData.IsDataFile = true;
                NetStorm.FacadeObjects.DisplayData.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Could not load the file " + ex.Message);
            }
        }

        private void btnOFolder_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog mydialog = new System.Windows.Forms.FolderBrowserDialog();
            mydialog.Description = "Select location for output files";
            System.Windows.Forms.DialogResult r = mydialog.ShowDialog();
            if (r == System.Windows.Forms.DialogResult.OK)
            {
                _ = System.Windows.Forms.TextRenderer.MeasureText(mydialog.SelectedPath, txtOFolder.Font, new System.Drawing.Size(txtOFolder.Width, txtOFolder.Height), System.Windows.Forms.TextFormatFlags.ModifyString | System.Windows.Forms.TextFormatFlags.SingleLine);
                txtOFolder.Text = mydialog.SelectedPath;
            }
            // This runs whether or not a folder was picked, so the text box's current value is
            // stored either way.
            Global.PathScratchDir = txtOFolder.Text;
            // The path is held in Global.PathScratchDir for this session and saved under
            // Options/ScratchDir for later ones.
            RegistryHelper.SaveSetting("Options", "ScratchDir", Global.PathScratchDir);
        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // The status strip is reset first, so the label and bar are left clean even while the
            // form is closing.
            toolStripLbl.Text = "Status";
            this.toolStripProgressBar.Visible = false;

            // Only the native path uses the worker. The SQL Server loader is not touched here.
            if (!Global.UsingSQLServer)
            {
                backgroundWorker.WorkerSupportsCancellation = true;
                // CancelAsync returns at once and the form then closes without waiting for the
                // worker to stop.
                backgroundWorker.CancelAsync();
                backgroundWorker.Dispose();
            }

            this.Close();
        }

        /// <summary>
        /// Checks the inputs, fills the shared fields, and starts one of the two loaders. An empty
        /// file list or an empty database path shows a message and returns before any field is
        /// changed.
        /// </summary>
        private void btnRead_Click(object sender, System.EventArgs e)
        {
            if (lstInputFiles.Items.Count < 1)
            {
                System.Windows.Forms.MessageBox.Show("Select SWMM 5 output file", "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            // Db is read from the registry on each click, so a database chosen elsewhere after
            // this form opened is used.
            Db = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", Global.DB_SWMMReport);

            if (string.IsNullOrEmpty(Db))
            {
                System.Windows.Forms.MessageBox.Show("Select CS Reporter Database", "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            // This is cleared on each run so the completion handler reflects only this run's
            // macro.
            BlnMacroRun = false;
            // Only the four exception types below are caught here. They can come from the SQL
            // Server loader or RunWorkerAsync. Exceptions thrown inside DoWork do not reach this
            // block and show up in RunWorkerCompleted as e.Error.
            try
            {
                // A click while the worker is still running does nothing, with no message.
                if (!backgroundWorker.IsBusy)
                {
                    StrRPTFiles = "";
                    StrInFiles = "";

                    for (int i = 0; i < lstInputFiles.Items.Count; i++)
                    {
                        // Every path ends with a pipe, e.g. "C:\a.out|C:\b.out|". Splitting this
                        // gives a trailing empty entry, which the readers must tolerate.
                        StrInFiles = StrInFiles + lstInputFiles.Items[i].ToString() + "|";
                    }

                    // Check if "RPT files in same directory?" checkbox is checked
                    if (checkBoxRPT.Checked)
                    {
                        for (int i = 0; i < lstInputFiles.Items.Count; i++)
                        {
                            // The report list has one entry per output file, in the same order.
                            // For example, "C:\runs\a.out" becomes "C:\runs\a.rpt". When the box
                            // is unchecked the string stays empty.
                            StrRPTFiles = StrRPTFiles + lstInputFiles.Items[i].ToString().Replace(".out", ".rpt") + "|";
                        }
                    }
                    //Overwrite
                    OverWrite = 0;
                    // The native reader is given the folder holding the database, not the database
                    // file itself.
                    DbFolder = System.IO.Path.GetDirectoryName(Db);

                    toolStripLbl.Text = "Processing...";
                    // Marquee needs visual styles. Without them the bar keeps its current style
                    // but is still shown below.
                    if (System.Windows.Forms.Application.RenderWithVisualStyles)
                        this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
                    this.toolStripProgressBar.Visible = true;

                    // This writes the backing field directly. It is the same field handed by
                    // reference to the native reader. 1 means overwrite and 0 means append.
                    if (chkOverwrite.Checked)
                        overWrite = 1;

                    // The element list path is saved before the load starts, so the next Load
                    // restores it even if the run fails.
                    RegistryHelper.SaveSetting("ReadSWMMOUTElementList", "ReadSWMMOUTElementListFolder", txtElemList.Text);
                    // CheckState.ToString() stores "Checked" or "Unchecked". The form load
                    // compares against "Checked", so both sides must stay in step.
                    RegistryHelper.SaveSetting("ReadSWMMOUTOverWrite", "ReadSWMMOUTElementListFolder", chkOverwrite.CheckState.ToString());

                    // TxtElemLst is the trimmed path the native reader and the managed reader use.
                    // The SQL Server loader below is given the text box value as it is.
                    TxtElemLst = txtElemList.Text.Trim();

                    if (Global.UsingSQLServer)
                    {
                        // The loader takes the overwrite choice straight from the check box as a
                        // bool, not from the overWrite int.
                        SQLServerHydrographDataLoader loader = new SQLServerHydrographDataLoader
                        {
                            sDatabase = Global.SQLServerDataBase,
                            sServer = Global.SQLServerDataSource,
                            sElements = txtElemList.Text,
                            sOUTFiles = StrInFiles,
                            sRPTFiles = StrRPTFiles,
                            boOverwrite = chkOverwrite.Checked
                        };

                        // The SQL Server loader reports record counts, so the bar switches from
                        // marquee to a filled bar.
                        toolStripProgressBar.Style = System.Windows.Forms.
                           ProgressBarStyle.Continuous;
                        toolStripProgressBar.Value = 0; toolStripProgressBar.Visible = true;
                        // The handlers are attached before the read starts, so no early progress
                        // or completion event is missed.
                        loader.BufferFlushed += new EventHandler<BufferFlushedEventArgs>(this.Loader_BufferFlushed);
                        loader.ProgressMade += new EventHandler<ProgressMadeEventArgs>(this.Loader_ProgressMade);
                        loader.Done += new EventHandler<DoneEventArgs>(this.Loader_Done);
                        loader.ReadSWMM5OUTtoSQLServer(false); // connection to be created
                    }
                    else
                    {
                        // DoWork reads StrInFiles, TxtElemLst, DbFolder, overWrite and Db on
                        // another thread, so every one of them is assigned above, before this
                        // call.
                        backgroundWorker.RunWorkerAsync();
                    }
                }
            }
            catch (AccessViolationException ex)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("Fortran call failed {0} ", ex.Message), "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
            catch (DllNotFoundException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
            catch (EntryPointNotFoundException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
            catch (NetSTORMIOException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
            // This runs as soon as the load has been started, not when it ends. Progress and
            // completion handlers set the label again later.
            toolStripLbl.Text = "Status";
            // Handle is this form's window, so the form is brought to the front after any message
            // box above.
            MDINetSTORM.SetForegroundWindow(Handle);
        }

        /// <summary>
        /// The chosen path lands in txtElemList through TxtBox, and Run later saves it to the
        /// registry.
        /// </summary>
        private void btnELemList_Click(object sender, EventArgs e)
        {


            try
            {
                NetStorm.FacadeObjects.DisplayData.TitleDialog = "Select File";
                NetStorm.FacadeObjects.DisplayData.Filter = "Elements List |*.dat";
                NetStorm.FacadeObjects.DisplayData.FileName = txtElemList.Text.Trim();
                NetStorm.FacadeObjects.DisplayData.TxtBox = txtElemList;
                NetStorm.FacadeObjects.DisplayData.MultiSelect = false;
                NetStorm.FacadeObjects.DisplayData.IsDataFile = true;
                NetStorm.FacadeObjects.DisplayData.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Could not load the file " + ex.Message);
            }
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            try
            {
                NetStorm.FacadeObjects.DisplayData.TitleDialog = "Select File";
                NetStorm.FacadeObjects.DisplayData.Filter = "SWMM Binary Out File (*.out)|*.out";
                // The hidden box's current text seeds the dialog's file name. With MultiSelect on,
                // the selection comes back into that box as pipe-separated paths.
                NetStorm.FacadeObjects.DisplayData.FileName = txtInSWMMOUT.Text.Trim();
                NetStorm.FacadeObjects.DisplayData.TxtBox = txtInSWMMOUT; //Should be hidden
                NetStorm.FacadeObjects.DisplayData.MultiSelect = true;
                NetStorm.FacadeObjects.DisplayData.IsDataFile = true;
                NetStorm.FacadeObjects.DisplayData.ShowDialog();

                // The hidden text box holds the dialog's selection as pipe-separated paths. Empty
                // pieces, such as the one after a trailing pipe, are skipped. Duplicate paths are
                // not filtered.
                var inList = txtInSWMMOUT.Text.Trim().Split('|');

                foreach (var inFile in inList)
                {
                    if (inFile != "")
                        lstInputFiles.Items.Add(inFile);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Could not load the file " + ex.Message);
            }

        }

        private void lstInputFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This is wired to SelectedIndexChanged. With nothing selected, SelectedItem is
                // null and the exception is swallowed.
                toolTip1.SetToolTip(lstInputFiles, lstInputFiles.SelectedItem.ToString());
            }
            catch
            {

            }

        }

        private void btnRemoveFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Remove drops the first item equal to the selected text. If the same path was
                // added twice, one copy stays.
                lstInputFiles.Items.Remove(lstInputFiles.SelectedItem.ToString());
            }
            catch
            {

            }
        }


        private void frmCSPlotterReadSWMMOUT_Load(object sender, EventArgs e)
        {
            NetStorm.FacadeObjects.HelpSettings.InitParams(this, helpProvider1, Global.HelpIDContents);
            NetStorm.FacadeObjects.HelpSettings.SetHelpParams();
            // Restores the element list path that btnRead_Click saved on the last run.
            txtElemList.Text = RegistryHelper.GetSetting("ReadSWMMOUTElementList",
                "ReadSWMMOUTElementListFolder", null);
            // This must match the text written by CheckState.ToString() when a run starts.
            // Anything else, including no stored value, leaves the box unchecked.
            chkOverwrite.Checked = RegistryHelper.GetSetting("ReadSWMMOUTOverWrite",
               "ReadSWMMOUTElementListFolder", null) == "Checked" ? true : false;
            // btnRead is also the form's AcceptButton, so pressing Enter starts a run just as
            // clicking it does.
            btnRead.Focus();
            toolStripLbl.Text = "Status";
        }

        /// <summary>
        /// A flushed buffer only changes the label. The progress bar is left as it is.
        /// </summary>
        public void Loader_BufferFlushed(object sender, BufferFlushedEventArgs e) { toolStripLbl.Text = e.Text; }
        public void Loader_ProgressMade(object sender, ProgressMadeEventArgs e)
        {
            // CurrentRecno doubles as a status code. Below -9 (e.g. -10) the text is an error.
            // From -9 to -1 it is a plain status message. Zero and above is a record position,
            // e.g. 250 of 1000.
            if (e.CurrentRecno < -9)
                toolStripLbl.Text = "ERROR: " + e.Text;
            else if (e.CurrentRecno < 0)
            { toolStripLbl.Text = e.Text; }
            else
            {
                // Maximum is set before Value because a Value above Maximum throws
                // ArgumentOutOfRangeException.
                toolStripProgressBar.Maximum = e.TotalRecs;
                toolStripProgressBar.Value = e.CurrentRecno;
            }
        }
        /// <summary>
        /// This is the end point of the SQL Server path: it hides the bar and leaves the loader's
        /// final message in the label.
        /// </summary>
        public void Loader_Done(object sender, DoneEventArgs e)
        {
            toolStripProgressBar.Visible = false; toolStripLbl.Text = e.Text;
        }

        /// <summary>
        /// Writes the results of the listed elements from each output file as tab-separated rows.
        /// </summary>
        private void ReadSWMM5_OUT_To_MSAccess()
        {
            // In this subroutine, the SWMM out file is read and the results of the listed
            // elements are written to the Junction.txt and Conduit.txt files in the DB folder.

            bool append = !(overWrite == 1); // overWrite = 1 => overwite = true 
            // One reader object is reused for every file, and each file is opened and closed in
            // turn inside the loop below.
            SWMM5iFaceClass SWMM = new SWMM5iFaceClass();

            // For example, "C:\a.out|C:\b.out|" splits into "C:\a.out", "C:\b.out" and "".
            string[] output_file = strInFiles.Split('|');
            var listElemNode = new List<string>();      
            var listElemLink = new List<string>();
            // Names that appear before any section header are treated as nodes.
            bool isNode = true;
            // The folder is read from the registry again rather than taken from Db, so it follows
            // the stored setting at the time of the call.
            var sDbDir = Path.GetDirectoryName(RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null));
            var junc = sDbDir + @"\" + "Junction.txt";
            var cond = sDbDir + @"\" + "Conduit.txt";
            var catc = sDbDir + @"\" + "Catchment.txt";

            //TxtElemLst.Trim() is the text entered in the Element List box. 
            //This section of code reads the list of elements from TxtElemLst into two groups - nodes and conduits.
            
            /*
             * This element ID list file looks like this....
             * [NODE_W]
               JUNC_05
               JUNC_06
               JUNC_07
               [LINK_Q]
               COND_05
               COND_06
               COND_07
            */


            if (TxtElemLst.Trim().Length > 0)
            {
                var reader = new StreamReader(TxtElemLst.Trim());
                try
                {

                    // Traced on the sample list above: "[NODE_W]" sets isNode, JUNC_05 to JUNC_07
                    // go to the node list, "[LINK_Q]" clears isNode, and COND_05 to COND_07 go to
                    // the link list. A header only has to start the line, so "[node_w] extra" also
                    // counts.
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        line = line.Trim();
                        // Blank lines and lines starting with ';' are ignored. Headers are matched
                        // without regard to case.
                        if (line.Length > 0 && !line.StartsWith(";"))
                        {
                            if (line.ToUpper().StartsWith("[NODE_W]"))
                                isNode = true;
                            else if (line.ToUpper().StartsWith("[LINK_Q]"))
                                isNode = false;
                            else if (isNode)
                                listElemNode.Add(line);
                            else
                                listElemLink.Add(line);
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Error in frmCSPlotterReadSWMMOUT.ReadSWMM5");

                }
                finally
                {
                    reader.Close();
                }

                reader = null;
            }

            // The trailing empty entry from the pipe-joined list fails File.Exists and is skipped,
            // as are missing files.
            for (int ifile = 0; ifile < output_file.Count(); ifile++)
            {
                // Entries are trimmed before the existence check, so spaces around a path do not
                // stop the file from being read.
                string fileinfo = output_file[ifile];
                fileinfo = fileinfo.Trim();
                if (File.Exists(fileinfo))
                {
                    // A nonzero result stops the whole run. Files after the failing one are not
                    // read.
                    if (SWMM.OpenSwmmOutFile(fileinfo) > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("There was an error reading SWMM 5 Output file: '" + output_file[ifile]);
                        return;
                    }

                    // NodesIndexOf returns -1 for a name this output file does not contain. That
                    // name is then skipped for this file only, and later files are still searched
                    // for it.
                    foreach (var node in listElemNode)
                    {
                        // Check if the node is part of SQL result
                        if (SWMM.NodesIndexOf(node) > -1)
                        {
                            // Single quotes are doubled for the SQL literal, e.g. O'Brien becomes
                            // 'O''Brien'.
                            DataTable dt = SWMM.ExecuteQuery("Select * from [Junctions] where [Junction]='" + node.Replace("'", "''") + "'");
                            // A new writer is opened and closed for each matching element, so rows
                            // are written element by element in list order.
                            var dataWriter = new StreamWriter(junc, append);

                            append = true; // First file output file header. All other output is appended

                            foreach (DataRow r in dt.Rows)
                            {
                                var line = "";
                                foreach (DataColumn c in dt.Columns)
                                {
                                    // Fields are chosen by the column's type name. For example, a
                                    // row with String "JUNC_05", Single 1.5 and Int32 3 builds
                                    // "JUNC_05\t1.5\t3\t" before the last tab is cut. The Single
                                    // value and the "/" and ":" separators in the date pattern
                                    // follow the current culture.
                                    if (c.DataType.ToString() == "System.String") { line = line + r.Field<System.String>(c) + "\t"; }
                                    else if (c.DataType.ToString() == "System.DateTime") { line = line + r.Field<DateTime>(c).ToString("MM/dd/yyyy HH:mm:ss") + "\t"; }
                                    else if (c.DataType.ToString() == "System.Single") { line = line + r.Field<Single>(c).ToString() + "\t"; }
                                    else if (c.DataType.ToString() == "System.Int32") { line = line + r.Field<Int32>(c).ToString() + "\t"; }
                                }
                                // Each field is followed by a tab, and the last one is cut off.
                                // Columns of types other than the four handled are left out of the
                                // line.
                                dataWriter.WriteLine(line.Substring(0, line.Length - 1));
                            }
                            dataWriter.Close();
                        }
                    }

                    foreach (var link in listElemLink)
                    {
                        // Check if the link is part of SQL result
                        if (SWMM.LinksIndexOf(link) > -1)
                        {
                            // The same steps as the node loop, against the Conduits table, with
                            // rows written to Conduit.txt.
                            DataTable dt = SWMM.ExecuteQuery("Select * from [Conduits] where [Conduit]='" + link.Replace("'", "''") + "'");

                            var dataWriter = new StreamWriter(cond, append);

                            append = true; // First file output file header. All other output is appended

                            foreach (DataRow r in dt.Rows)
                            {
                                var line = "";
                                foreach (DataColumn c in dt.Columns)
                                {
                                    if (c.DataType.ToString() == "System.String") { line = line + r.Field<System.String>(c) + "\t"; }
                                    else if (c.DataType.ToString() == "System.DateTime") { line = line + r.Field<DateTime>(c).ToString("MM/dd/yyyy HH:mm:ss") + "\t"; }
                                    else if (c.DataType.ToString() == "System.Single") { line = line + r.Field<Single>(c).ToString() + "\t"; }
                                    else if (c.DataType.ToString() == "System.Int32") { line = line + r.Field<Int32>(c).ToString() + "\t"; }
                                }
                                dataWriter.WriteLine(line.Substring(0, line.Length - 1));
                            }
                            dataWriter.Close();
                        }
                    }
                    // The file is closed before the next one is opened. The early return on an
                    // open error happens before anything was opened.
                    SWMM.CloseSwmmOutFile();
                }
            }
            // Lets pending UI messages run once all files have been read.
            System.Windows.Forms.Application.DoEvents();
        }

        // Fortran DLL executed here
        private void backgroundWorker_DoWork(object sender,
            DoWorkEventArgs e)
        {
            // Check for cancellation before starting the operation
            BackgroundWorker worker = sender as BackgroundWorker;
            // Cancellation is only checked here, before the native call starts. Once READSWMM5 is
            // running, nothing in this method stops it.
            if (worker.CancellationPending)
            {
                // Marking the result as cancelled makes RunWorkerCompleted show "Canceled!"
                // instead of creating files or running the macro.
                e.Cancel = true;
                return;
            }

            // The library is loaded just for this call and freed right after it, so each run
            // starts from a fresh load.
            NativeLibrary.LoadFortranLib();

            // The relay holds the status label and this worker, and its delegate is passed to the
            // native call as its progress callback.
            var progressRelay = new UpdateProgressOnUI(this.toolStripLbl, worker);
            // The trailing three arguments are the lengths of the three strings, in the same
            // order. The lengths must be taken from the exact strings passed. TxtElemLst was
            // already trimmed when the run started, and StrInFiles is trimmed in both places.
            // overWrite goes by reference, so the native side sees the value set when the run
            // started.
            Win32API.READSWMM5(TxtElemLst, StrInFiles.Trim(), DbFolder, ref overWrite, progressRelay.UpdateProgDelegate,
            TxtElemLst.Trim().Length, StrInFiles.Trim().Length, DbFolder.Length);

            // The library is freed as soon as READSWMM5 returns, before the macro runs.
            NativeLibrary.FreeFortranLib();

            // Db was set in the Read handler, which refuses to start without it.
            if (!string.IsNullOrEmpty(Db))
            {
                try
                {
                    // Any exception from the macro is swallowed, and BlnMacroRun then keeps the
                    // false it was given at the start of the run.
                    BlnMacroRun = NetStorm.frmNewPlotter.RunMacro("ChangeLink");
                }
                catch { }
            }

            else
            {
                System.Windows.Forms.MessageBox.Show(string.Format("SWMM Database NOT selected"),
                "NetSTORM", System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }

        }
        // backgroundWorker_ProgressChanged updates the UI when the background process reports progress.
        private void backgroundWorker_ProgressChanged(object sender,
           ProgressChangedEventArgs e)
        {
            // Only the text in UserState is shown. The percentage is not used, so the bar stays in
            // its marquee style.
            if (e.UserState != null)
            {
                toolStripLbl.Text = e.UserState.ToString();
            }
        }

        // backgroundWorker_RunWorkerCompleted updates the UI when the background process is completed.
        private void backgroundWorker_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
            // Check if cancelled
            if (e.Cancelled == true)
                toolStripLbl.Text = "Canceled!";

            // Check if exception was thrown
            else if (e.Error != null)
                toolStripLbl.Text = "Error: " + e.Error.Message;
            else if (!Global.UsingSQLServer)
            {
                // Create Junction.txt and Conduit.txt if needed
                var sDbDir = Path.GetDirectoryName(RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null));
                // These paths are built the same way as in ReadSWMM5_OUT_To_MSAccess, so both
                // refer to the same three files in the database folder.
                var junc = sDbDir + @"\" + "Junction.txt";
                var cond = sDbDir + @"\" + "Conduit.txt";
                var catc = sDbDir + @"\" + "Catchment.txt";

                // Each missing file gets a single empty line. Existing files are left untouched,
                // so earlier results are kept.
                if (!File.Exists(cond))
                {
                    var txtFile = new StreamWriter(cond);
                    txtFile.WriteLine("");
                    txtFile.Close(); ;
                }
                if (!File.Exists(junc))
                {
                    var txtFile = new StreamWriter(junc);
                    txtFile.WriteLine("");
                    txtFile.Close(); ;
                }
                if (!File.Exists(catc))
                {
                    var txtFile = new StreamWriter(catc);
                    txtFile.WriteLine("");
                    txtFile.Close(); ;
                }

                // The status text depends on the macro's result, not on the native read itself.
                BlnMacroRun = NetStorm.frmNewPlotter.RunMacro("ChangeLink");
                // BlnMacroRun now holds the result of this second RunMacro call, made on the UI
                // thread, which replaces the value stored by DoWork.
                if (BlnMacroRun)
                    toolStripLbl.Text = "SWMM results loaded";
                else
                    toolStripLbl.Text = "SWMM results could not be loaded";


            }
            else
            {
                // The worker is only started when UsingSQLServer is false at click time, so this
                // branch runs only if that flag changed during the run.
                toolStripLbl.Text = "SWMM results loaded";
            }

            toolStripProgressBar.Visible = false;
            backgroundWorker.Dispose();

        }

        /// <summary>
        /// Cancellation is requested only on the native path. DoWork checks for it only before the
        /// native call, so a read already in progress keeps running.
        /// </summary>
        private void frmCSPlotterReadSWMMOUT_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Cancel the asynchronous operation.
            if (!Global.UsingSQLServer) if (this.backgroundWorker.WorkerSupportsCancellation) this.backgroundWorker.CancelAsync();
            toolStripLbl.Text = "Status";
            this.toolStripProgressBar.Visible = false;
        }

        private void chkOverwrite_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxRPT_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// components holds toolTip1, which was created with it. The controls added to the form are
        /// disposed by base.Dispose through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, lays out and wires every control. The handlers above run only because of the +=
        /// lines here, so renaming a handler means changing both places. btnInSWMMOUT, txtInSWMMOUT
        /// and frmOPFolder are created hidden, so files are added only through the + button and the
        /// output folder controls do not show. groupBox1 and groupBox3 sit at Y = -74, above their
        /// parents' top edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.checkBoxRPT = new System.Windows.Forms.CheckBox();
            this.chkOverwrite = new System.Windows.Forms.CheckBox();
            this.btnRemoveFile = new System.Windows.Forms.Button();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.lstInputFiles = new System.Windows.Forms.ListBox();
            this.btnInSWMMOUT = new System.Windows.Forms.Button();
            this.txtInSWMMOUT = new System.Windows.Forms.TextBox();
            this.frmOPFolder = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.txtOFolder = new System.Windows.Forms.TextBox();
            this.btnOFolder = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.txtElemList = new System.Windows.Forms.TextBox();
            this.btnELemList = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.Frame1.SuspendLayout();
            this.frmOPFolder.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Frame1
            // 
            this.Frame1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.checkBoxRPT);
            this.Frame1.Controls.Add(this.chkOverwrite);
            this.Frame1.Controls.Add(this.btnRemoveFile);
            this.Frame1.Controls.Add(this.btnAddFile);
            this.Frame1.Controls.Add(this.lstInputFiles);
            this.Frame1.Controls.Add(this.btnInSWMMOUT);
            this.Frame1.Controls.Add(this.txtInSWMMOUT);
            this.Frame1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(16, 15);
            this.Frame1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Frame1.Name = "Frame1";
            this.Frame1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(521, 169);
            this.Frame1.TabIndex = 3;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "SWMM Output File";
            // 
            // checkBoxRPT
            // 
            this.checkBoxRPT.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxRPT.AutoSize = true;
            this.checkBoxRPT.Location = new System.Drawing.Point(244, 142);
            this.checkBoxRPT.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkBoxRPT.Name = "checkBoxRPT";
            this.checkBoxRPT.Size = new System.Drawing.Size(180, 19);
            this.checkBoxRPT.TabIndex = 48;
            this.checkBoxRPT.Text = "RPT files in same directory?";
            this.checkBoxRPT.UseVisualStyleBackColor = true;
            this.checkBoxRPT.CheckedChanged += new System.EventHandler(this.checkBoxRPT_CheckedChanged);
            // 
            // chkOverwrite
            // 
            this.chkOverwrite.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkOverwrite.AutoSize = true;
            this.chkOverwrite.Location = new System.Drawing.Point(16, 142);
            this.chkOverwrite.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkOverwrite.Name = "chkOverwrite";
            this.chkOverwrite.Size = new System.Drawing.Size(163, 19);
            this.chkOverwrite.TabIndex = 47;
            this.chkOverwrite.Text = "Overwrite existing results";
            this.chkOverwrite.UseVisualStyleBackColor = true;
            this.chkOverwrite.CheckedChanged += new System.EventHandler(this.chkOverwrite_CheckedChanged);
            // 
            // btnRemoveFile
            // 
            this.btnRemoveFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRemoveFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnRemoveFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRemoveFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnRemoveFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnRemoveFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRemoveFile.Location = new System.Drawing.Point(467, 55);
            this.btnRemoveFile.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnRemoveFile.Name = "btnRemoveFile";
            this.btnRemoveFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRemoveFile.Size = new System.Drawing.Size(40, 27);
            this.btnRemoveFile.TabIndex = 46;
            this.btnRemoveFile.Text = "-";
            this.btnRemoveFile.UseVisualStyleBackColor = false;
            this.btnRemoveFile.Click += new System.EventHandler(this.btnRemoveFile_Click);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAddFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAddFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnAddFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnAddFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddFile.Location = new System.Drawing.Point(467, 21);
            this.btnAddFile.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAddFile.Size = new System.Drawing.Size(40, 27);
            this.btnAddFile.TabIndex = 44;
            this.btnAddFile.Text = "+";
            this.btnAddFile.UseVisualStyleBackColor = false;
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // lstInputFiles
            // 
            this.lstInputFiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstInputFiles.FormattingEnabled = true;
            this.lstInputFiles.ItemHeight = 15;
            this.lstInputFiles.Location = new System.Drawing.Point(16, 23);
            this.lstInputFiles.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lstInputFiles.Name = "lstInputFiles";
            this.lstInputFiles.Size = new System.Drawing.Size(445, 64);
            this.lstInputFiles.TabIndex = 45;
            this.lstInputFiles.SelectedIndexChanged += new System.EventHandler(this.lstInputFiles_SelectedIndexChanged);
            // 
            // btnInSWMMOUT
            // 
            this.btnInSWMMOUT.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnInSWMMOUT.BackColor = System.Drawing.SystemColors.Control;
            this.btnInSWMMOUT.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnInSWMMOUT.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnInSWMMOUT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInSWMMOUT.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnInSWMMOUT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnInSWMMOUT.Location = new System.Drawing.Point(467, 89);
            this.btnInSWMMOUT.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnInSWMMOUT.Name = "btnInSWMMOUT";
            this.btnInSWMMOUT.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnInSWMMOUT.Size = new System.Drawing.Size(40, 27);
            this.btnInSWMMOUT.TabIndex = 4;
            this.btnInSWMMOUT.Text = "…";
            this.btnInSWMMOUT.UseVisualStyleBackColor = false;
            this.btnInSWMMOUT.Visible = false;
            this.btnInSWMMOUT.Click += new System.EventHandler(this.btnInSWMMOUT_Click);
            // 
            // txtInSWMMOUT
            // 
            this.txtInSWMMOUT.AcceptsReturn = true;
            this.txtInSWMMOUT.AllowDrop = true;
            this.txtInSWMMOUT.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtInSWMMOUT.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.txtInSWMMOUT.BackColor = System.Drawing.SystemColors.Window;
            this.txtInSWMMOUT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtInSWMMOUT.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtInSWMMOUT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtInSWMMOUT.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtInSWMMOUT.Location = new System.Drawing.Point(15, 22);
            this.txtInSWMMOUT.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtInSWMMOUT.MaxLength = 0;
            this.txtInSWMMOUT.Name = "txtInSWMMOUT";
            this.txtInSWMMOUT.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtInSWMMOUT.Size = new System.Drawing.Size(466, 21);
            this.txtInSWMMOUT.TabIndex = 3;
            this.txtInSWMMOUT.Visible = false;
            // 
            // frmOPFolder
            // 
            this.frmOPFolder.BackColor = System.Drawing.SystemColors.Control;
            this.frmOPFolder.Controls.Add(this.groupBox1);
            this.frmOPFolder.Controls.Add(this.txtOFolder);
            this.frmOPFolder.Controls.Add(this.btnOFolder);
            this.frmOPFolder.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.frmOPFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.frmOPFolder.Location = new System.Drawing.Point(16, 292);
            this.frmOPFolder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.frmOPFolder.Name = "frmOPFolder";
            this.frmOPFolder.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.frmOPFolder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.frmOPFolder.Size = new System.Drawing.Size(540, 54);
            this.frmOPFolder.TabIndex = 38;
            this.frmOPFolder.TabStop = false;
            this.frmOPFolder.Text = "Output Folder";
            this.frmOPFolder.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(0, -74);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.groupBox1.Size = new System.Drawing.Size(540, 54);
            this.groupBox1.TabIndex = 39;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Output Folder";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Cursor = System.Windows.Forms.Cursors.Default;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button1.Location = new System.Drawing.Point(488, 18);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button1.Name = "button1";
            this.button1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button1.Size = new System.Drawing.Size(41, 27);
            this.button1.TabIndex = 6;
            this.button1.Text = "…";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // txtOFolder
            // 
            this.txtOFolder.AcceptsReturn = true;
            this.txtOFolder.AllowDrop = true;
            this.txtOFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtOFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.txtOFolder.BackColor = System.Drawing.SystemColors.Window;
            this.txtOFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOFolder.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtOFolder.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtOFolder.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtOFolder.Location = new System.Drawing.Point(13, 20);
            this.txtOFolder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtOFolder.MaxLength = 0;
            this.txtOFolder.Name = "txtOFolder";
            this.txtOFolder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtOFolder.Size = new System.Drawing.Size(467, 21);
            this.txtOFolder.TabIndex = 7;
            // 
            // btnOFolder
            // 
            this.btnOFolder.BackColor = System.Drawing.SystemColors.Control;
            this.btnOFolder.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnOFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOFolder.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnOFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOFolder.Location = new System.Drawing.Point(488, 17);
            this.btnOFolder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnOFolder.Name = "btnOFolder";
            this.btnOFolder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnOFolder.Size = new System.Drawing.Size(41, 27);
            this.btnOFolder.TabIndex = 6;
            this.btnOFolder.Text = "…";
            this.btnOFolder.UseVisualStyleBackColor = false;
            this.btnOFolder.Click += new System.EventHandler(this.btnOFolder_Click);
            // 
            // btnRead
            // 
            this.btnRead.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnRead.BackColor = System.Drawing.SystemColors.Control;
            this.btnRead.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRead.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnRead.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRead.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnRead.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRead.Location = new System.Drawing.Point(273, 250);
            this.btnRead.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnRead.Name = "btnRead";
            this.btnRead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRead.Size = new System.Drawing.Size(127, 31);
            this.btnRead.TabIndex = 40;
            this.btnRead.Text = "Run";
            this.btnRead.UseVisualStyleBackColor = false;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(408, 250);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(127, 31);
            this.btnClose.TabIndex = 39;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.txtElemList);
            this.groupBox2.Controls.Add(this.btnELemList);
            this.groupBox2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(16, 191);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.groupBox2.Size = new System.Drawing.Size(519, 54);
            this.groupBox2.TabIndex = 41;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Elements List";
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox3.Location = new System.Drawing.Point(0, -74);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.groupBox3.Size = new System.Drawing.Size(540, 54);
            this.groupBox3.TabIndex = 39;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Output Folder";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.Cursor = System.Windows.Forms.Cursors.Default;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.button2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button2.Location = new System.Drawing.Point(488, 18);
            this.button2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button2.Name = "button2";
            this.button2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button2.Size = new System.Drawing.Size(41, 27);
            this.button2.TabIndex = 6;
            this.button2.Text = "…";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // txtElemList
            // 
            this.txtElemList.AcceptsReturn = true;
            this.txtElemList.AllowDrop = true;
            this.txtElemList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.txtElemList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtElemList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.txtElemList.BackColor = System.Drawing.SystemColors.Window;
            this.txtElemList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtElemList.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtElemList.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtElemList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtElemList.Location = new System.Drawing.Point(13, 20);
            this.txtElemList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtElemList.MaxLength = 0;
            this.txtElemList.Name = "txtElemList";
            this.txtElemList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtElemList.Size = new System.Drawing.Size(446, 21);
            this.txtElemList.TabIndex = 7;
            // 
            // btnELemList
            // 
            this.btnELemList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnELemList.BackColor = System.Drawing.SystemColors.Control;
            this.btnELemList.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnELemList.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnELemList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnELemList.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnELemList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnELemList.Location = new System.Drawing.Point(467, 17);
            this.btnELemList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnELemList.Name = "btnELemList";
            this.btnELemList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnELemList.Size = new System.Drawing.Size(41, 27);
            this.btnELemList.TabIndex = 6;
            this.btnELemList.Text = "…";
            this.btnELemList.UseVisualStyleBackColor = false;
            this.btnELemList.Click += new System.EventHandler(this.btnELemList_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // frmCSPlotterReadSWMMOUT
            // 
            this.AcceptButton = this.btnRead;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 290);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.frmOPFolder);
            this.Controls.Add(this.Frame1);
            this.HelpButton = true;
            this.helpProvider1.SetHelpString(this, "10076");
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCSPlotterReadSWMMOUT";
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.Text = "Read SWMM Binary Output";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCSPlotterReadSWMMOUT_FormClosed);
            this.Load += new System.EventHandler(this.frmCSPlotterReadSWMMOUT_Load);
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.frmOPFolder.ResumeLayout(false);
            this.frmOPFolder.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }// class frmCSPlotterReadSWMMOUT
}// namespace NetSTORM

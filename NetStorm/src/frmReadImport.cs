/*
 * Imports a daily weather time series: the user names a data file or a station ID and an output
 * folder, and Run saves both paths to the registry and then calls ImportNCDC. For an entry that is
 * not a rooted path, ImportNCDC first downloads that station's .dly file from the NCEI GHCN daily
 * archive into the output folder. It then passes the input file, the output folder and a flags
 * path to the native PRECIPDAT routine, which is loaded just before the call and freed right after
 * it, and reports progress through the caller's status label. Results are shown in the shared
 * DisplayData viewer. That viewer, the file dialog and the drag-drop helpers read static fields
 * such as TxtBox, ThisForm and OutputFilePath, so those fields are set right before each use.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Color = System.Drawing.Color;

using static NetStorm.FacadeObjects.DisplayData;
using static NetStorm.FacadeObjects.HelpSettings;
using NetSTORMEngine;

namespace NetStorm
{
/// <summary>
/// The import reads only the two path boxes. All other state lives in the static DisplayData
/// fields, the registry, Global, or the caller's toolStripLbl.
/// </summary>
public class frmReadImport : System.Windows.Forms.Form
{
    public ToolTip ttReadImport;
    public Button btnClose;
    public Button btnDataFile;
    public TextBox txtDataFile;
    public GroupBox Frame1;
    public Button btnOutputFile;
    public TextBox txtFileDir;
    public GroupBox Frame2;
    private IContainer components;
    public Button btnRun;
    private HelpProvider helpProvider1;
    private ProgressBar progressBar1;
    /// <summary>
    /// This form does not run the worker itself. ImportNCDC hands it, together with the status
    /// label, to UpdateProgressOnUI, which builds the progress callback for the native routine.
    /// </summary>
    private BackgroundWorker backgroundWorker1;
    private LinkLabel linkLabel1;

    /// <summary>
    /// Starts empty. btnOutputFile_Click sets it, but the import reads txtFileDir rather than this
    /// field.
    /// </summary>
    private string downLoadDirectory = "";

    /// <summary>
    /// The caller must assign this label before the form loads, because Load, Close and the import
    /// all write to it.
    /// </summary>
    public ToolStripLabel toolStripLbl = null;


    public frmReadImport()
    {
        InitializeComponent();
    }

    public string DownLoadDirectory
    {
        get
        {
            return downLoadDirectory;
        }
        set
        {
            downLoadDirectory = value;
        }
    }

    /// <summary>
    /// Opens the shared file dialog seeded with the current text, and picks the filter index from
    /// the current extension. For example, "C:\x\a.dly" gives ".DLY" and index 2, while an empty
    /// box or an unknown extension leaves 0.
    /// </summary>
    private void btnDataFile_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        string filterSpec = "";

        try
        {
            filterSpec = "Data files|*.dly; *.dat; *.ncd; *.txt;|All files|*.*";


            string extension = System.IO.Path.GetExtension(txtDataFile.Text).ToUpper();
            int FilterIndex = 0;
            if (extension == ".NCD")
                FilterIndex = 1;
            else if (extension == ".DLY")
                FilterIndex = 2;
            else if (extension == ".DAT")
                FilterIndex = 3;


            // These are static DisplayData fields, brought in by "using static", and ShowDialog
            // reads them. So every assignment has to come before the call.
            MultiSelect = false;
            TitleDialog = "Select File";
            Filter = filterSpec;
            NetStorm.FacadeObjects.DisplayData.FilterIndex = FilterIndex;
            FileName = txtDataFile.Text.Trim();
            // The shared dialog writes the chosen file into TxtBox.
            TxtBox = txtDataFile;
            _ = NetStorm.FacadeObjects.DisplayData.ShowDialog();
        }
        catch (Exception ex)
        {
            // Any failure in setting up or showing the dialog is reduced to its message, and the
            // box keeps its old text.
            _ = MessageBox.Show(ex.Message);
        }

    }

    /// <summary>
    /// If the dialog is cancelled, txtFileDir is left unchanged, but DownLoadDirectory has already
    /// been reset to the scratch-folder value.
    /// </summary>
    private void btnOutputFile_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        try
        {
            // The download directory starts from the registry scratch folder and is replaced only
            // if the user confirms a folder.
            DownLoadDirectory = RegistryHelper.GetSetting("Options", "ScratchDir", Global.PathScratchDir);

            // A save dialog stands in for a folder picker. Only the directory part of the chosen
            // name is kept, so the placeholder file name is ignored.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = "Save to folder...",
                Filter = "Folder (*.*)|*.*",
                Title = "Select folder"
            };
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    txtFileDir.Text = Path.GetDirectoryName(saveFileDialog.FileName);
                    DownLoadDirectory = txtFileDir.Text;
                }
                catch (Exception ex)
                {
                    _ = MessageBox.Show("Error.\n\nError message: " + ex.Message + "\n\nDetails:\n\n" + ex.StackTrace);
                }
            }
        }
        catch (Exception ex)
        {
            _ = MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

    }

    /// <summary>
    /// On first use the registry has no values, so the null defaults leave both boxes empty, since
    /// a TextBox shows null as empty text. Global.PathScratchDir is overwritten here, and
    /// btnOutputFile_Click later falls back to it.
    /// </summary>
    private void frmImport_Load(System.Object eventSender, System.EventArgs eventArgs)
    {
        InitParams(this, helpProvider1, Global.HelpIDReadImportTimeSeries);
        SetHelpParams();

        toolStripLbl.Text = "";

        // A null default means the scratch path stays null when no registry value exists.
        Global.PathScratchDir = RegistryHelper.GetSetting("Options", "ScratchDir", null);


        // Restores the paths from the last run, which btnRun_Click stores.
        txtDataFile.Text = RegistryHelper.GetSetting("TimeSeriesImport", "ifile", null);
        txtFileDir.Text = RegistryHelper.GetSetting("TimeSeriesImport", "ofile", null);

    }

    /// <summary>
    /// Runs synchronously on the UI thread: an optional download, then the native conversion, then
    /// display of the results. If the input file is still missing after the optional download, the
    /// method returns with no message. Failures of the four caught types become message boxes; any
    /// other exception propagates to btnRun_Click.
    /// </summary>
    public void ImportNCDC()
    {
        bool bInputExists;

        ArrayList TempArr = new ArrayList();

        // Text that is not a rooted path is taken as a station ID. ".dly" is appended, the file is
        // downloaded into the output folder, and the text box is rewritten to that local path. If
        // the download fails, only a message is shown, and the FileExists check below then decides
        // whether to continue.
        if (!Path.IsPathRooted(txtDataFile.Text))
        {
            string myadress;
            myadress = txtDataFile.Text.Trim();

            // For example, an entry of "ABC" becomes "ABC.dly". That name is used both in the
            // archive address and as the local file name.
            myadress += ".dly";
            WebClient webClient = new WebClient();

            // With output folder C:\out, the box becomes C:\out\ABC.dly. The box is rewritten
            // before the download is tried, so it keeps this local path even when the download
            // fails.
            txtDataFile.Text = txtFileDir.Text + "\\" + myadress;

            try
            {
                webClient.DownloadFile("https://www.ncei.noaa.gov/pub/data/ghcn/daily/all/" + myadress, txtDataFile.Text);
            }
            catch
            {
                _ = MessageBox.Show("https://www.ncei.noaa.gov/pub/data/ghcn/daily/all/" + myadress + " not found", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        try
        {
            bInputExists = FileExists(txtDataFile.Text.Trim());
            if (bInputExists)
            {
                TempArr.Clear();
                _ = TempArr.Add(txtDataFile.Text.Trim());
                _ = TempArr.Add(txtFileDir.Text.Trim());
                bool bFileNotExist = false;
                if (!bFileNotExist)
                {
                    string strIData = txtDataFile.Text.Trim();
                    string strOData = txtFileDir.Text.Trim();
                    // The flags file always goes to the output folder under this fixed name, so
                    // each run overwrites the previous one.
                    string strFlags = txtFileDir.Text.Trim() + @"\flags.dat";

                    // DoEvents lets the orange status label repaint before the native call blocks
                    // the UI thread.
                    toolStripLbl.BackColor = Color.Orange;
                    System.Windows.Forms.Application.DoEvents();
                    toolStripLbl.Text = "processing...";
                    Cursor = Cursors.WaitCursor;

                    // The native library is loaded only for this one call and freed right after
                    // it. A call made outside this load/free pair would find no library.
                    NativeLibrary.LoadFortranLib();

                    // Wraps the status label and the worker so the native routine can report
                    // progress through a managed callback while PRECIPDAT runs.
                    var updateProgDel = new UpdateProgressOnUI(toolStripLbl, backgroundWorker1);

                    var updateProgCall = new DUpdateProgress(updateProgDel.UpdateProgDelegate);

                    // The native routine receives each string's length as a separate argument
                    // after the strings. The lengths must match the exact trimmed strings passed.
                    Win32API.PRECIPDAT(strIData, strOData, strFlags, updateProgCall, strIData.Length, strOData.Length, strFlags.Length);

                    NativeLibrary.FreeFortranLib();
                    System.Windows.Forms.Application.DoEvents();

                    Cursor = Cursors.Default;
                    string fileString = Path.GetFileNameWithoutExtension(strIData);

                    // Output names are built from the input's base name. For example, "ABC.dly" in
                    // folder D gives D\ABCPRC.dat, plus D\ABCTEM.dat and D\ABCALL.csv for .dly
                    // input.
                    ShowPrecipitationData(Path.Combine(strOData, fileString + "PRC.dat"));

                    toolStripLbl.Text = "Results in " + strOData;

                    // Only .dly input produces the temperature and combined files. Every other
                    // format shows the flags file written to the output folder instead.
                    if (Path.GetExtension(strIData).ToUpper() != ".DLY")
                    {
                        ShowDataFlags(strFlags);
                    }
                    else if (Path.GetExtension(strIData).ToUpper() == ".DLY")
                    {
                        ShowPrecipitationData(Path.Combine(strOData, fileString + "TEM.dat"));
                        ShowPrecipitationData(Path.Combine(strOData, fileString + "ALL.csv"));
                    }
                }
                else
                {
                    _ = MessageBox.Show("Input(s)/Output(s) file names cannot be same!", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

            }

        }
        catch (AccessViolationException ex)
        {
            // Each of these catches turns a failure in the native step into a message box and
            // leaves the form open for another try.
            string msg;
            msg = string.Format("Fortran call failed {0} ", ex.Message);
            _ = MessageBox.Show(msg, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        catch (DllNotFoundException ex)
        {
            _ = MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        catch (EntryPointNotFoundException ex)
        {
            _ = MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        catch (NetSTORMIOException ex)
        {
            _ = MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

    }

    /// <summary>
    /// Shows one output file in the shared result viewer under a fixed header. ImportNCDC calls it
    /// once for non-.dly input and three times for .dly input. Each call overwrites the shared
    /// fields set by the previous one.
    /// </summary>
    private void ShowPrecipitationData(string strOutputFilePath)
    {
        HeaderText = "NetSTORM-formatted precipitation";

        // ShowData reads these shared DisplayData fields, so they must be set before each call.
        ThisForm = this;
        OutputFilePath = strOutputFilePath;
        // The border is fixed while the result viewer is shown and restored to Sizable afterward.
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        _ = ShowData();
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
    }

    /// <summary>
    /// Follows the same sequence as ShowPrecipitationData but uses the "Data Flags" header.
    /// ImportNCDC calls it only for non-.dly input.
    /// </summary>
    private void ShowDataFlags(string strFlagFile)
    {
        HeaderText = "Data Flags";

        ThisForm = this;
        OutputFilePath = strFlagFile;
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        _ = ShowData();
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
    }

    /// <summary>
    /// Also runs when Enter is pressed, because InitializeComponent makes btnRun the form's
    /// AcceptButton.
    /// </summary>
    private void btnRun_Click(System.Object sender, System.EventArgs e)
    {

        // Paths are saved before the import runs, so they persist even if the import fails.
        RegistryHelper.SaveSetting("TimeSeriesImport", "ifile", txtDataFile.Text);
        RegistryHelper.SaveSetting("TimeSeriesImport", "ofile", txtFileDir.Text);

        ImportNCDC();

    }

    private void btnClose_Click(System.Object sender, System.EventArgs e)
    {
        // Close raises FormClosed, which then sets the label to "Status", so this empty text does
        // not last.
        toolStripLbl.Text = string.Empty;
        Close();
    }

    /// <summary>
    /// Runs on every kind of close, including the title-bar button, so the caller's label reads
    /// "Status" once the form is gone.
    /// </summary>
    private void frmReadImport_FormClosed(object sender, FormClosedEventArgs e)
    {
        toolStripLbl.Text = "Status";
    }


    private void txtDataFile_DragEnter(object sender, DragEventArgs e)
    {
        NetStorm.FacadeObjects.DisplayData.DragEnter(sender, e);
    }

    /// <summary>
    /// Both boxes share the DisplayData drag helpers. Only the TxtBox target differs, and that
    /// decides which box receives the dropped path.
    /// </summary>
    private void txtDataFile_DragDrop(object sender, DragEventArgs e)
    {
        // DisplayData writes the dropped path into whichever box TxtBox names, so it is set before
        // each drop.
        TxtBox = txtDataFile;
        NetStorm.FacadeObjects.DisplayData.DragDrop(sender, e);
    }

    private void txtOutputFile_DragEnter(object sender, DragEventArgs e)
    {
        NetStorm.FacadeObjects.DisplayData.DragEnter(sender, e);
    }

    /// <summary>
    /// Works like txtDataFile_DragDrop, but sends the dropped path into the output folder box
    /// instead.
    /// </summary>
    private void txtOutputFile_DragDrop(object sender, DragEventArgs e)
    {
        TxtBox = txtFileDir;
        NetStorm.FacadeObjects.DisplayData.DragDrop(sender, e);
    }

    private void txtDataFile_MouseHover(object sender, EventArgs e)
    {
        // The tooltip shows the full path, which may be wider than the box.
        ttReadImport.SetToolTip(txtDataFile, txtDataFile.Text);
    }

    private void txtOutputFile_MouseHover(object sender, EventArgs e)
    {
        ttReadImport.SetToolTip(txtFileDir, txtFileDir.Text);
    }

    /// <summary>
    /// Opens the GHCN station list, where the IDs that the data box accepts can be looked up.
    /// Setting LinkVisited only changes how the link is drawn.
    /// </summary>
    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        linkLabel1.LinkVisited = true;
        _ = System.Diagnostics.Process.Start("https://www.ncei.noaa.gov/pub/data/ghcn/daily/ghcnd-stations.txt");
    }

    /// <summary>
    /// Disposing the designer container releases the tooltip, which was created inside it. The
    /// child controls in Controls are disposed by base.Dispose.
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
    /// Designer layout: builds and places the controls, and subscribes every event handler above,
    /// including Load and FormClosed. The handlers are reached only through these subscriptions.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        this.components = new Container();
        this.ttReadImport = new ToolTip(this.components);
        this.btnClose = new Button();
        this.Frame1 = new GroupBox();
        this.btnDataFile = new Button();
        this.txtDataFile = new TextBox();
        this.Frame2 = new GroupBox();
        this.btnOutputFile = new Button();
        this.txtFileDir = new TextBox();
        this.btnRun = new Button();
        this.helpProvider1 = new HelpProvider();
        this.progressBar1 = new ProgressBar();
        this.backgroundWorker1 = new BackgroundWorker();
        this.linkLabel1 = new LinkLabel();
        this.Frame1.SuspendLayout();
        this.Frame2.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnClose
        // 
        this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnClose.BackColor = SystemColors.Control;
        this.btnClose.Cursor = Cursors.Default;
        this.btnClose.FlatAppearance.MouseOverBackColor = Color.Orange;
        this.btnClose.FlatStyle = FlatStyle.Flat;
        this.btnClose.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.btnClose.ForeColor = SystemColors.ControlText;
        this.btnClose.Location = new Point(399, 128);
        this.btnClose.Name = "btnClose";
        this.btnClose.RightToLeft = RightToLeft.No;
        this.btnClose.Size = new Size(95, 25);
        this.btnClose.TabIndex = 7;
        this.btnClose.Text = "Close";
        this.btnClose.UseVisualStyleBackColor = false;
        this.btnClose.Click += new EventHandler(this.btnClose_Click);
        // 
        // Frame1
        // 
        this.Frame1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.Frame1.BackColor = SystemColors.Control;
        this.Frame1.Controls.Add(this.btnDataFile);
        this.Frame1.Controls.Add(this.txtDataFile);
        this.Frame1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.Frame1.ForeColor = SystemColors.ControlText;
        this.Frame1.Location = new Point(17, 8);
        this.Frame1.Name = "Frame1";
        this.Frame1.Padding = new Padding(0);
        this.Frame1.RightToLeft = RightToLeft.No;
        this.Frame1.Size = new Size(477, 50);
        this.Frame1.TabIndex = 0;
        this.Frame1.TabStop = false;
        this.Frame1.Text = "Data File or GHCN ID";
        // 
        // btnDataFile
        // 
        this.btnDataFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnDataFile.BackColor = SystemColors.Control;
        this.btnDataFile.Cursor = Cursors.Default;
        this.btnDataFile.FlatAppearance.MouseOverBackColor = Color.Orange;
        this.btnDataFile.FlatStyle = FlatStyle.Flat;
        this.btnDataFile.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.btnDataFile.ForeColor = SystemColors.ControlText;
        this.btnDataFile.Location = new Point(439, 16);
        this.btnDataFile.Name = "btnDataFile";
        this.btnDataFile.RightToLeft = RightToLeft.No;
        this.btnDataFile.Size = new Size(30, 22);
        this.btnDataFile.TabIndex = 2;
        this.btnDataFile.Text = "…";
        this.btnDataFile.UseVisualStyleBackColor = false;
        this.btnDataFile.Click += new EventHandler(this.btnDataFile_Click);
        // 
        // txtDataFile
        // 
        this.txtDataFile.AcceptsReturn = true;
        this.txtDataFile.AllowDrop = true;
        this.txtDataFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtDataFile.BackColor = SystemColors.Window;
        this.txtDataFile.BorderStyle = BorderStyle.FixedSingle;
        this.txtDataFile.Cursor = Cursors.IBeam;
        this.txtDataFile.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.txtDataFile.ForeColor = SystemColors.WindowText;
        this.txtDataFile.Location = new Point(8, 16);
        this.txtDataFile.MaxLength = 0;
        this.txtDataFile.Name = "txtDataFile";
        this.txtDataFile.RightToLeft = RightToLeft.No;
        this.txtDataFile.Size = new Size(422, 25);
        this.txtDataFile.TabIndex = 1;
        this.txtDataFile.DragDrop += new DragEventHandler(this.txtDataFile_DragDrop);
        this.txtDataFile.DragEnter += new DragEventHandler(this.txtDataFile_DragEnter);
        this.txtDataFile.MouseHover += new EventHandler(this.txtDataFile_MouseHover);
        // 
        // Frame2
        // 
        this.Frame2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.Frame2.BackColor = SystemColors.Control;
        this.Frame2.Controls.Add(this.btnOutputFile);
        this.Frame2.Controls.Add(this.txtFileDir);
        this.Frame2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.Frame2.ForeColor = SystemColors.ControlText;
        this.Frame2.Location = new Point(17, 64);
        this.Frame2.Name = "Frame2";
        this.Frame2.Padding = new Padding(0);
        this.Frame2.RightToLeft = RightToLeft.No;
        this.Frame2.Size = new Size(477, 50);
        this.Frame2.TabIndex = 3;
        this.Frame2.TabStop = false;
        this.Frame2.Text = "Output Folder";
        // 
        // btnOutputFile
        // 
        this.btnOutputFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnOutputFile.BackColor = SystemColors.Control;
        this.btnOutputFile.Cursor = Cursors.Default;
        this.btnOutputFile.FlatAppearance.MouseOverBackColor = Color.Orange;
        this.btnOutputFile.FlatStyle = FlatStyle.Flat;
        this.btnOutputFile.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.btnOutputFile.ForeColor = SystemColors.ControlText;
        this.btnOutputFile.Location = new Point(439, 16);
        this.btnOutputFile.Name = "btnOutputFile";
        this.btnOutputFile.RightToLeft = RightToLeft.No;
        this.btnOutputFile.Size = new Size(30, 22);
        this.btnOutputFile.TabIndex = 5;
        this.btnOutputFile.Text = "...";
        this.btnOutputFile.UseVisualStyleBackColor = false;
        this.btnOutputFile.Click += new EventHandler(this.btnOutputFile_Click);
        // 
        // txtFileDir
        // 
        this.txtFileDir.AcceptsReturn = true;
        this.txtFileDir.AllowDrop = true;
        this.txtFileDir.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtFileDir.AutoCompleteMode = AutoCompleteMode.Suggest;
        this.txtFileDir.AutoCompleteSource = AutoCompleteSource.HistoryList;
        this.txtFileDir.BackColor = SystemColors.Window;
        this.txtFileDir.BorderStyle = BorderStyle.FixedSingle;
        this.txtFileDir.Cursor = Cursors.IBeam;
        this.txtFileDir.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.txtFileDir.ForeColor = SystemColors.WindowText;
        this.txtFileDir.Location = new Point(8, 16);
        this.txtFileDir.MaxLength = 0;
        this.txtFileDir.Name = "txtFileDir";
        this.txtFileDir.RightToLeft = RightToLeft.No;
        this.txtFileDir.Size = new Size(422, 25);
        this.txtFileDir.TabIndex = 4;
        this.txtFileDir.DragDrop += new DragEventHandler(this.txtOutputFile_DragDrop);
        this.txtFileDir.DragEnter += new DragEventHandler(this.txtOutputFile_DragEnter);
        this.txtFileDir.MouseHover += new EventHandler(this.txtOutputFile_MouseHover);
        // 
        // btnRun
        // 
        this.btnRun.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnRun.BackColor = SystemColors.Control;
        this.btnRun.Cursor = Cursors.Default;
        this.btnRun.FlatAppearance.MouseOverBackColor = Color.Orange;
        this.btnRun.FlatStyle = FlatStyle.Flat;
        this.btnRun.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.btnRun.ForeColor = SystemColors.ControlText;
        this.btnRun.Location = new Point(289, 128);
        this.btnRun.Name = "btnRun";
        this.btnRun.RightToLeft = RightToLeft.No;
        this.btnRun.Size = new Size(95, 25);
        this.btnRun.TabIndex = 8;
        this.btnRun.Text = "Run";
        this.btnRun.UseVisualStyleBackColor = false;
        this.btnRun.Click += new EventHandler(this.btnRun_Click);
        // 
        // progressBar1
        // 
        this.progressBar1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.progressBar1.Location = new Point(232, 130);
        this.progressBar1.Name = "progressBar1";
        this.progressBar1.Size = new Size(40, 23);
        this.progressBar1.TabIndex = 9;
        this.progressBar1.Visible = false;
        // 
        // backgroundWorker1
        // 
        this.backgroundWorker1.WorkerReportsProgress = true;
        this.backgroundWorker1.WorkerSupportsCancellation = true;
        // 
        // linkLabel1
        // 
        this.linkLabel1.AutoSize = true;
        this.linkLabel1.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.linkLabel1.Location = new Point(22, 136);
        this.linkLabel1.Name = "linkLabel1";
        this.linkLabel1.Size = new Size(114, 20);
        this.linkLabel1.TabIndex = 10;
        this.linkLabel1.TabStop = true;
        this.linkLabel1.Text = "GHCN ID List";
        this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
        // 
        // frmReadImport
        // 
        this.AcceptButton = this.btnRun;
        this.AutoScaleDimensions = new SizeF(7F, 16F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Control;
        this.ClientSize = new Size(511, 175);
        this.Controls.Add(this.linkLabel1);
        this.Controls.Add(this.btnRun);
        this.Controls.Add(this.btnClose);
        this.Controls.Add(this.Frame1);
        this.Controls.Add(this.Frame2);
        this.Controls.Add(this.progressBar1);
        this.Cursor = Cursors.Default;
        this.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.HelpButton = true;
        this.KeyPreview = true;
        this.Location = new Point(184, 250);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmReadImport";
        this.RightToLeft = RightToLeft.No;
        this.helpProvider1.SetShowHelp(this, true);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Time Series Import";
        this.FormClosed += new FormClosedEventHandler(this.frmReadImport_FormClosed);
        this.Load += new EventHandler(this.frmImport_Load);
        this.Frame1.ResumeLayout(false);
        this.Frame1.PerformLayout();
        this.Frame2.ResumeLayout(false);
        this.Frame2.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}

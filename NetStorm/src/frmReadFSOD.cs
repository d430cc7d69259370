/*
 * Converts a daily climate data file with a native routine and then shows the output. On load, the
 * path boxes are filled from saved settings. The user can then change them through a file dialog
 * or drag-and-drop, both routed through the shared DisplayData helper. Run derives the output path
 * from the input, checks both names, and saves the paths. It then loads the native library, calls
 * it, frees it, and hands the output path to DisplayData for display. The owner-supplied status
 * label reports progress and is reset when the form closes.
 */
using NetStorm.FacadeObjects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetSTORMEngine;

#nullable disable
namespace NetStorm;

/// <summary>
/// Converts a daily climate summary file through a native routine and then shows the results.
/// </summary>
public class frmReadFSOD : Form
{
  /// <summary>
  /// Copied from Global.SODParams on each run and indexed by List1.SelectedIndex, which
  /// btnRun_Click sets to 0, so at least one entry must exist.
  /// </summary>
  private string[] SODParams;
  public ToolTip ttNCDC;
  public ListBox List1;
  public Button btnClose;
  public Button btnNCDCDataFile;
  public TextBox txtFile;
  public GroupBox Frame1;
  public Button btnOutputFile;
  public TextBox txtOFile;
  public GroupBox Frame2;
  /// <summary>
  /// This must be assigned by the owner before Run, Close or closing the form, because all three
  /// write to it.
  /// </summary>
  public ToolStripLabel toolStripLbl ;
  private IContainer components;
  public Button btnRun;
  private HelpProvider helpProvider1;

  private void frmReadFSOD_Load(object eventSender, EventArgs eventArgs)
  {
    HelpSettings.InitParams(this, this.helpProvider1, Global.HelpIDReadNCDCDataFlags);
    HelpSettings.SetHelpParams();
    // The default is null, so the boxes start empty when nothing has been saved yet.
    this.txtFile.Text = RegistryHelper.GetSetting("FSOD", "ifile");
    this.txtOFile.Text = RegistryHelper.GetSetting("FSOD", "ofile");
  }

  private void List1_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
  {
    // List1 is hidden, so a user cannot select in it, and this handler only fires when code
    // changes SelectedIndex, as btnRun_Click does.
    this.btnRun.Enabled = true;
  }

  private void btnNCDCDataFile_Click(object sender, EventArgs e)
  {
    try
    {
      DisplayData.MultiSelect = false;
      DisplayData.TitleDialog = "Select File";
      DisplayData.Filter = "FSOD files (*.dly)|*.dly|All files|*.*";
      // Seeding FileName with the current box text opens the dialog at the path already entered.
      DisplayData.FileName = this.txtFile.Text.Trim();
      // DisplayData is shared state. The target box is set before each dialog so the chosen path
      // lands in the right field.
      DisplayData.TxtBox = this.txtFile;
      DisplayData.ShowDialog();
    }
    catch (Exception ex)
    {
      MessageBox.Show(ex.Message);
    }
  }

  private void btnOutputFile_Click(object sender, EventArgs e)
  {
    try
    {
      DisplayData.TitleDialog = "Save output as";
      DisplayData.Filter = "Data (*.dat)|*.dat|All files|*.*";
      DisplayData.FileName = this.txtOFile.Text.Trim();
      DisplayData.TxtBox = this.txtOFile;
      DisplayData.MultiSelect = false;
      // The input dialog does not set IsDataFile, so it keeps whatever value DisplayData last
      // held.
      DisplayData.IsDataFile = false;
      DisplayData.ShowDialogSave();
    }
    catch (Exception ex)
    {
      MessageBox.Show(ex.Message);
    }
  }

  private void btnRun_Click(object sender, EventArgs e)
  {
    // The output path is always derived from the input and overwrites txtOFile, so the output box
    // has no effect on a run. For example, C:\data\abc.dly gives C:\data\abcAll.dat.
    System.Collections.ArrayList FilePaths = new System.Collections.ArrayList();
    try
    {
      // A missing input file ends the run after the check's own message.
      if (!DisplayData.FileExists(this.txtFile.Text.Trim()))
        return;
      string fileName = System.IO.Path.GetFileNameWithoutExtension(this.txtFile.Text.Trim());
      this.txtOFile.Text = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.txtFile.Text.Trim()), fileName + "All.dat");
      FilePaths.Clear();
      // The input goes first and the output second, and Compare_OP_IP_FileNames receives them in
      // that order.
      FilePaths.Add(this.txtFile.Text.Trim());
      FilePaths.Add(this.txtOFile.Text.Trim());
      // A clash between the input and output names stops the run before anything is saved or
      // converted.
      if (DisplayData.Compare_OP_IP_FileNames(FilePaths, 1, 1))
      {
        MessageBox.Show("Input(s)/Output(s) file names cannot be same!", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        this.SODParams = Global.SODParams;
        // Paths are remembered only after they pass both checks.
        RegistryHelper.SaveSetting("FSOD", "ifile", this.txtFile.Text);
        RegistryHelper.SaveSetting("FSOD", "ofile", this.txtOFile.Text);
        // This forces "All parameters" on every run. List1 is hidden, so its index also selects
        // the matching SODParams entry, and the order of Global.SODParams must follow the list
        // items.
        this.List1.SelectedIndex = 0;
        this.toolStripLbl.BackColor = Color.Orange;
        // This lets the orange label repaint before the native call blocks the UI thread.
        Application.DoEvents();
        this.toolStripLbl.Text = "processing...";
        this.Cursor = Cursors.WaitCursor;
        NativeLibrary.LoadFortranLib();
        // Each string's length is passed separately after the strings. The lengths are taken from
        // the same untrimmed Text values that are passed, so the two must stay paired.
        Win32API.FSOD(this.txtFile.Text, this.txtOFile.Text, this.SODParams[this.List1.SelectedIndex], this.txtFile.Text.Length, this.txtOFile.Text.Length, this.SODParams[this.List1.SelectedIndex].Length);
        NativeLibrary.FreeFortranLib();
        Application.DoEvents();
        this.Cursor = Cursors.Default;
        // The label keeps the orange background set before the call, now showing where the results
        // were written.
        this.toolStripLbl.Text = "Results in " + this.txtOFile.Text;
        DisplayData.HeaderText = "FSOD Data";
        DisplayData.ThisForm = this;
        DisplayData.OutputFilePath = this.txtOFile.Text.Trim();
        // The border is fixed while ShowData runs and is made sizable again afterwards.
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        DisplayData.ShowData();
        this.FormBorderStyle = FormBorderStyle.Sizable;
      }
    }
    catch (AccessViolationException ex)
    {
      // Only these four exception types are handled here, and any other exception propagates out
      // of the click handler.
      string message = $"Fortran call failed {ex.Message} ";
      MessageBox.Show(message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
    catch (DllNotFoundException ex)
    {
      MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
    catch (EntryPointNotFoundException ex)
    {
      MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
    catch (NetSTORMIOException ex)
    {
      MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
  }

  private void btnClose_Click(object sender, EventArgs e)
  {
    // FormClosed runs during Close and overwrites this with "Status", so the empty text is
    // replaced at once.
    this.toolStripLbl.Text = string.Empty;
    this.Close();
  }

  private void txtFile_DragEnter(object sender, DragEventArgs e)
  {
    // DragEnter needs no target box, so both text boxes share this same call.
    DisplayData.DragEnter(sender, e);
  }

  private void txtFile_DragDrop(object sender, DragEventArgs e)
  {
    // As with the dialogs, the shared target box is set before the drop so the dropped path lands
    // in this field.
    DisplayData.TxtBox = this.txtFile;
    DisplayData.DragDrop(sender, e);
  }

  private void txtOFile_DragDrop(object sender, DragEventArgs e)
  {
    DisplayData.TxtBox = this.txtOFile;
    DisplayData.DragDrop(sender, e);
  }

  private void txtOFile_DragEnter(object sender, DragEventArgs e)
  {
    DisplayData.DragEnter(sender, e);
  }

  private void frmReadFSOD_FormClosed(object sender, FormClosedEventArgs e)
  {
    this.toolStripLbl.Text = "Status";
  }

  private void txtFile_MouseHover(object sender, EventArgs e)
  {
    // The tooltip shows the whole path, which may be wider than the box.
    this.ttNCDC.SetToolTip(this.txtFile, this.txtFile.Text);
  }

  private void txtOFile_MouseHover(object sender, EventArgs e)
  {
    this.ttNCDC.SetToolTip(this.txtOFile, this.txtOFile.Text);
  }

  /// <summary>
  /// Only builds the controls here, and settings are read later in the Load handler when the form
  /// is shown.
  /// </summary>
  public frmReadFSOD() => this.InitializeComponent();

  protected override void Dispose(bool Disposing)
  {
    // Only the tooltip is created inside components, so it is what gets disposed here, while the
    // base call disposes the child controls.
    if (Disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(Disposing);
  }

  /// <summary>
  /// List1 and Frame2 are hidden, so the visible controls are the input box with its browse button,
  /// Run and Close. AcceptButton makes Enter trigger Run.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    this.ttNCDC = new ToolTip(this.components);
    this.List1 = new ListBox();
    this.btnClose = new Button();
    this.Frame1 = new GroupBox();
    this.btnNCDCDataFile = new Button();
    this.txtFile = new TextBox();
    this.Frame2 = new GroupBox();
    this.btnOutputFile = new Button();
    this.txtOFile = new TextBox();
    this.btnRun = new Button();
    this.helpProvider1 = new HelpProvider();
    this.Frame1.SuspendLayout();
    this.Frame2.SuspendLayout();
    this.SuspendLayout();
    this.List1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.List1.BackColor = SystemColors.Window;
    this.List1.BorderStyle = BorderStyle.FixedSingle;
    this.List1.Cursor = Cursors.Default;
    this.List1.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.List1.ForeColor = SystemColors.WindowText;
    this.List1.ItemHeight = 16;
    this.List1.Items.AddRange(new object[12]
    {
      "All parameters",
      "Average wind",
      "Cooling degree days",
      "Departure",
      "Dewpoint",
      "Heating degree days",
      "Max Rel Hum",
      "Min Rel Hum",
      "Precipitation",
      "Snow",
      "Snow depth",
      "Total Sunshine"
    });
    this.List1.Location = new Point(19, 116);
    this.List1.Margin = new Padding(3, 4, 3, 4);
    this.List1.Name = "List1";
    this.List1.RightToLeft = RightToLeft.No;
    this.List1.Size = new Size(467, 82);
    this.List1.TabIndex = 4;
    this.List1.Visible = false;
    this.List1.SelectedIndexChanged += new EventHandler(this.List1_SelectedIndexChanged);
    this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.btnClose.BackColor = SystemColors.Control;
    this.btnClose.Cursor = Cursors.Default;
    this.btnClose.FlatAppearance.MouseOverBackColor = Color.Orange;
    this.btnClose.FlatStyle = FlatStyle.Flat;
    this.btnClose.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.btnClose.ForeColor = SystemColors.ControlText;
    this.btnClose.Location = new Point(398, 183);
    this.btnClose.Name = "btnClose";
    this.btnClose.RightToLeft = RightToLeft.No;
    this.btnClose.Size = new Size(95, 25);
    this.btnClose.TabIndex = 6;
    this.btnClose.Text = "Close";
    this.btnClose.UseVisualStyleBackColor = false;
    this.btnClose.Click += new EventHandler(this.btnClose_Click);
    this.Frame1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.Frame1.BackColor = SystemColors.Control;
    this.Frame1.Controls.Add(this.btnNCDCDataFile);
    this.Frame1.Controls.Add(this.txtFile);
    this.Frame1.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.Frame1.ForeColor = Color.Black;
    this.Frame1.Location = new Point(19, 3);
    this.Frame1.Margin = new Padding(3, 4, 3, 4);
    this.Frame1.Name = "Frame1";
    this.Frame1.Padding = new Padding(0);
    this.Frame1.RightToLeft = RightToLeft.No;
    this.Frame1.Size = new Size(475, 50);
    this.Frame1.TabIndex = 4;
    this.Frame1.TabStop = false;
    this.Frame1.Text = "NCEI Data File";
    this.btnNCDCDataFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    this.btnNCDCDataFile.BackColor = SystemColors.Control;
    this.btnNCDCDataFile.Cursor = Cursors.Default;
    this.btnNCDCDataFile.FlatAppearance.MouseOverBackColor = Color.Orange;
    this.btnNCDCDataFile.FlatStyle = FlatStyle.Flat;
    this.btnNCDCDataFile.Font = new Font("Arial", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
    this.btnNCDCDataFile.ForeColor = Color.Black;
    this.btnNCDCDataFile.ImageAlign = ContentAlignment.TopCenter;
    this.btnNCDCDataFile.Location = new Point(437, 20);
    this.btnNCDCDataFile.Margin = new Padding(3, 4, 3, 4);
    this.btnNCDCDataFile.Name = "btnNCDCDataFile";
    this.btnNCDCDataFile.RightToLeft = RightToLeft.No;
    this.btnNCDCDataFile.Size = new Size(30, 22);
    this.btnNCDCDataFile.TabIndex = 1;
    this.btnNCDCDataFile.Text = "…";
    this.btnNCDCDataFile.TextAlign = ContentAlignment.TopCenter;
    this.btnNCDCDataFile.UseVisualStyleBackColor = false;
    this.btnNCDCDataFile.Click += new EventHandler(this.btnNCDCDataFile_Click);
    this.txtFile.AcceptsReturn = true;
    this.txtFile.AllowDrop = true;
    this.txtFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.txtFile.AutoCompleteMode = AutoCompleteMode.Suggest;
    this.txtFile.AutoCompleteSource = AutoCompleteSource.HistoryList;
    this.txtFile.BackColor = SystemColors.Window;
    this.txtFile.BorderStyle = BorderStyle.FixedSingle;
    this.txtFile.Cursor = Cursors.IBeam;
    this.txtFile.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.txtFile.ForeColor = SystemColors.WindowText;
    this.txtFile.Location = new Point(9, 20);
    this.txtFile.Margin = new Padding(0);
    this.txtFile.MaxLength = 0;
    this.txtFile.Name = "txtFile";
    this.txtFile.RightToLeft = RightToLeft.No;
    this.txtFile.Size = new Size(420, 25);
    this.txtFile.TabIndex = 0;
    this.txtFile.DragDrop += new DragEventHandler(this.txtFile_DragDrop);
    this.txtFile.DragEnter += new DragEventHandler(this.txtFile_DragEnter);
    this.txtFile.MouseHover += new EventHandler(this.txtFile_MouseHover);
    this.Frame2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.Frame2.BackColor = SystemColors.Control;
    this.Frame2.Controls.Add(this.btnOutputFile);
    this.Frame2.Controls.Add(this.txtOFile);
    this.Frame2.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.Frame2.ForeColor = Color.Black;
    this.Frame2.Location = new Point(19, 56);
    this.Frame2.Margin = new Padding(3, 4, 3, 4);
    this.Frame2.Name = "Frame2";
    this.Frame2.Padding = new Padding(0);
    this.Frame2.RightToLeft = RightToLeft.No;
    this.Frame2.Size = new Size(475, 50);
    this.Frame2.TabIndex = 1;
    this.Frame2.TabStop = false;
    this.Frame2.Text = "Output File";
    this.Frame2.Visible = false;
    this.btnOutputFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    this.btnOutputFile.BackColor = SystemColors.Control;
    this.btnOutputFile.Cursor = Cursors.Default;
    this.btnOutputFile.FlatAppearance.MouseOverBackColor = Color.Orange;
    this.btnOutputFile.FlatStyle = FlatStyle.Flat;
    this.btnOutputFile.Font = new Font("Arial", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
    this.btnOutputFile.ForeColor = SystemColors.ControlText;
    this.btnOutputFile.Location = new Point(437, 21);
    this.btnOutputFile.Margin = new Padding(3, 4, 3, 4);
    this.btnOutputFile.Name = "btnOutputFile";
    this.btnOutputFile.RightToLeft = RightToLeft.No;
    this.btnOutputFile.Size = new Size(30, 22);
    this.btnOutputFile.TabIndex = 3;
    this.btnOutputFile.Text = "…";
    this.btnOutputFile.UseVisualStyleBackColor = false;
    this.btnOutputFile.Click += new EventHandler(this.btnOutputFile_Click);
    this.txtOFile.AcceptsReturn = true;
    this.txtOFile.AllowDrop = true;
    this.txtOFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.txtOFile.BackColor = SystemColors.Window;
    this.txtOFile.BorderStyle = BorderStyle.FixedSingle;
    this.txtOFile.Cursor = Cursors.IBeam;
    this.txtOFile.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.txtOFile.ForeColor = SystemColors.WindowText;
    this.txtOFile.Location = new Point(9, 21);
    this.txtOFile.Margin = new Padding(3, 4, 3, 4);
    this.txtOFile.MaxLength = 0;
    this.txtOFile.Name = "txtOFile";
    this.txtOFile.RightToLeft = RightToLeft.No;
    this.txtOFile.Size = new Size(420, 25);
    this.txtOFile.TabIndex = 2;
    this.txtOFile.DragDrop += new DragEventHandler(this.txtOFile_DragDrop);
    this.txtOFile.DragEnter += new DragEventHandler(this.txtOFile_DragEnter);
    this.txtOFile.MouseHover += new EventHandler(this.txtOFile_MouseHover);
    this.btnRun.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.btnRun.BackColor = SystemColors.Control;
    this.btnRun.Cursor = Cursors.Default;
    this.btnRun.FlatAppearance.MouseOverBackColor = Color.Orange;
    this.btnRun.FlatStyle = FlatStyle.Flat;
    this.btnRun.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.btnRun.ForeColor = SystemColors.ControlText;
    this.btnRun.Location = new Point(297, 183);
    this.btnRun.Name = "btnRun";
    this.btnRun.RightToLeft = RightToLeft.No;
    this.btnRun.Size = new Size(95, 25);
    this.btnRun.TabIndex = 5;
    this.btnRun.Text = "Run";
    this.btnRun.UseVisualStyleBackColor = false;
    this.btnRun.Click += new EventHandler(this.btnRun_Click);
    this.AcceptButton = this.btnRun;
    this.AutoScaleDimensions = new SizeF(9f, 18f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.BackColor = SystemColors.Control;
    this.ClientSize = new Size(511, 228);
    this.Controls.Add(this.btnRun);
    this.Controls.Add(this.List1);
    this.Controls.Add(this.btnClose);
    this.Controls.Add(this.Frame1);
    this.Controls.Add(this.Frame2);
    this.Cursor = Cursors.Default;
    this.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
    this.ForeColor = Color.Gray;
    this.HelpButton = true;
    this.Location = new Point(184, 250);
    this.Margin = new Padding(3, 4, 3, 4);
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = nameof (frmReadFSOD);
    this.RightToLeft = RightToLeft.No;
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "Data Conversion";
    this.FormClosed += new FormClosedEventHandler(this.frmReadFSOD_FormClosed);
    this.Load += new EventHandler(this.frmReadFSOD_Load);
    this.Frame1.ResumeLayout(false);
    this.Frame1.PerformLayout();
    this.Frame2.ResumeLayout(false);
    this.Frame2.PerformLayout();
    this.ResumeLayout(false);
  }
}

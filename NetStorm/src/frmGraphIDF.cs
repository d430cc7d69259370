/*
 * Reads a plain-text rainfall statistics report, splits it into per-station sections, and shows
 * them across the tabs of a form as labels and grids, with a pop-up chart for some tabs. Setting
 * RainStatsFilename runs ReadRainStatsFile, which resets state with InitializeData and passes each
 * section-opening line to ReadInput. ReadInput pulls the rest of that section from the same reader
 * into the current station's lists, and files those lists into the parallel *List fields when the
 * next station header appears. Choosing a station makes its lists current, and FillGrids parses
 * those raw lines into the grids. The Graph_* methods then read numbers back out of the grid
 * cells, so grids must be filled before any graph is drawn; they all share the single IDFChart,
 * which btnGraphIt_Click moves into a new pop-up form on each click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Drawing2D;

namespace NetStorm
{
    /// <summary>
    /// Summary description for frmGraphIDF.
    /// </summary>
    internal class frmGraphIDF : Form
    {
        /// <summary>
        /// The single lists hold the sections of the station shown now. Each *List field holds
        /// those sections for every station, indexed like comboBoxStation.
        /// </summary>
        private string sInputFile;

        /// <summary>
        /// Station names in the order their headers appear; index i here matches item i of
        /// comboBoxStation and entry i of every *List field.
        /// </summary>
        private List<string> sStations;
        /// <summary>
        /// Counts the station headers read so far in this file; its only use is to tell whether a
        /// finished block exists to save when the next header arrives.
        /// </summary>
        private int iCount;

        private List<string> sDryPreceding;
        private List<string> sMetaData;
        private List<string> sLargestStorms;
        private List<string> sFrequencyAnalysis;
        private List<string> sMetaData2;
        private List<string> sNotes;
        /// <summary>
        /// The duration table being read or filled now; ReadInput builds a fresh one per table, and
        /// FillLargestXGrids reuses the field as its loop variable.
        /// </summary>
        private List<string> sHourDuration;

        /// <summary>
        /// One inner list per "HOUR DURATION TOTALS" table of the current station, in file order;
        /// each inner list starts with its title line.
        /// </summary>
        private List<List<string>> sHourDurations;
        /// <summary>
        /// The grids filled for the current station's duration tables, with index k matching
        /// sHourDurations[k]; entry 0 is the designer grid whenever any table exists.
        /// </summary>
        private List<DataGridView> dgvHourDurations;
        /// <summary>
        /// The annualized block of the current station, from its title through the "Mean" line; the
        /// hour, weekday, month and annual grids all scan it from the top.
        /// </summary>
        private List<string> sAnnualized;

        private List<List<string>> sDryPrecedingList;
        private List<List<string>> sMetaDataList;
        private List<List<string>> sLargestStormsList;
        private List<List<string>> sFrequencyAnalysisList;
        private List<List<string>> sMetaData2List;
        private List<List<string>> sNotesList;
        /// <summary>
        /// Three levels: station, then duration table, then line.
        /// </summary>
        private List<List<List<string>>> sHourDurationsList;
        private List<List<string>> sAnnualizedList;

        /// <summary>
        /// Setting the name shows it in the label and then reads and shows the whole file right
        /// away.
        /// </summary>
        public string RainStatsFilename
        {
            get
            {
                return _RainStatsFilename;
            }
            set
            {
                // The field is set before the label and the read, because ReadRainStatsFile opens
                // the file through the getter.
                _RainStatsFilename = value;
                labelRainStatsFilename.Text = _RainStatsFilename;
                // The read happens inside the setter, on the caller's thread. If the file does not
                // exist, ReadRainStatsFile does nothing, so the label shows the new name while the
                // grids keep the earlier data.
                ReadRainStatsFile();
            }
        }

        private string _RainStatsFilename = "";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelInputFile;
        private System.Windows.Forms.Label labelStation;
        private System.Windows.Forms.Label labelDryPreceding;
        private System.Windows.Forms.Label labelMetaData;
        private System.Windows.Forms.Label labelRainStatsFilename;
        private System.Windows.Forms.Label labelLargestStorms;
        private System.Windows.Forms.Label labelFrequencyAnalysis;
        private System.Windows.Forms.Label labelMetaData2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;

        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TabPage tabPage8;

        private System.Windows.Forms.Label labelAnnualized;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.Label labelLargestX;
        private DataGridView dataGridViewMetaData;
        private DataGridView dataGridViewAnnual;
        private DataGridView dataGridViewMonth;
        private DataGridView dataGridViewWeekday;
        private DataGridView dataGridViewLargestEvents;
        private HelpProvider helpProvider1;
        private DataGridView dataGridViewHourDuration;
        private DataGridView dataGridViewFreqAnal;
        private DataGridView dataGridViewHour;
        private Label label1;
        private Label label2;
        private Label label3;
        public System.Windows.Forms.ToolTip tt;
        private ComboBox comboBoxStation;
        private TabPage tabPageGraph;
        /// <summary>
        /// The one chart that every Graph_* method clears and redraws. It is public, and
        /// btnGraphIt_Click reparents it into each pop-up it creates.
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.Chart IDFChart;
        private ComboBox comboBoxYearPicker;
        private Button btnGraphIt;
        private Button btnClose;

        /// <summary>
        /// Builds the controls only. No file is read, so the section fields stay null until
        /// RainStatsFilename is set.
        /// </summary>
        public frmGraphIDF()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file is parsed here, before the form is shown; the Load handler still runs later and
        /// removes the Graph tab.
        /// </summary>
        public frmGraphIDF(string sInFilename)
        {
            InitializeComponent();

            // Goes through the property so that the label is set and the file is read.
            RainStatsFilename = sInFilename;
        }

        /// <summary>
        /// Handles one report line. For a section header it keeps reading lines from sr until the
        /// section ends. The line that ends a section is read here and then dropped, never handled
        /// as a header. So a section must end with a blank line, or with a line that needs no
        /// handling.
        /// </summary>
        private void ReadInput(string s, StreamReader sr)
        {
            // The tests run in this order, and a line that passes one is never tried against the
            // later ones. A line that matches none, such as a stray data line between sections, is
            // ignored.
            if (s.StartsWith("Input file:"))
            {
                // Skips the 11 characters of "Input file:" plus one separator character.
                sInputFile = s.Substring(12).Trim();
                labelInputFile.Text = sInputFile;
            }
            else if (s.StartsWith("Statistics for station"))
            {
                // Skips the 22 characters of "Statistics for station" plus one separator
                // character.
                string sStation = s.Substring(23).Trim();
                // sStations, the combo items and, later, the *List entries all grow once per
                // header in the same order, which keeps their indexes aligned.
                sStations.Add(sStation);
                comboBoxStation.Items.Add(sStation);

                // These show the most recently read station only until ReadRainStatsFile selects
                // index 0, whose handler resets them to station 0.
                labelStation.Text = sStation;
                this.Text = s;

                // A new station header closes the block before it. The current lists are saved by
                // reference before fresh ones replace them. The first header has no earlier block,
                // so nothing is saved while iCount is 0. The last block is saved by
                // ReadRainStatsFile after the read loop.
                if (iCount > 0)
                {
                    sDryPrecedingList.Add(sDryPreceding);
                    sMetaDataList.Add(sMetaData);
                    sLargestStormsList.Add(sLargestStorms);
                    sFrequencyAnalysisList.Add(sFrequencyAnalysis);
                    sMetaData2List.Add(sMetaData2);
                    sAnnualizedList.Add(sAnnualized);
                    sNotesList.Add(sNotes);
                    sHourDurationsList.Add(sHourDurations);
                }
                iCount++;

                // Any section lines read before the first station header sit in the lists that
                // InitializeData made. They are dropped here, since nothing was saved while iCount
                // was 0.
                sDryPreceding = new List<string>();
                sMetaData = new List<string>();
                sLargestStorms = new List<string>();
                sFrequencyAnalysis = new List<string>();
                sMetaData2 = new List<string>();
                sAnnualized = new List<string>();
                sNotes = new List<string>();
                sHourDurations = new List<List<string>>();
                // The duration grid list is reset here too; FillGrids empties it again before
                // filling.
                dgvHourDurations = new List<DataGridView>();
            }
            else if (s == "ANNUALIZED TOTALS")
            {
                // This block ends at the line starting with "Mean", which is kept, and not at a
                // blank line. The blank lines inside are kept too: FillHourGrid, FillWeekDayGrid
                // and FillMonthGrid use them to find where each table ends.
                while (!s.StartsWith("Mean"))
                {
                    // The loop has no end-of-file test, so the block must reach a "Mean" line
                    // before the file ends.
                    sAnnualized.Add(s);
                    s = sr.ReadLine();
                }
                sAnnualized.Add(s);
            }
            else if (s.StartsWith("Dry preceding"))
            {
                // Takes consecutive lines that start with "Dry preceding" in any case. The first
                // other line stops the loop and is dropped, even if it is not blank.
                while (s.Trim().Length > 0 && s.Trim().ToUpper().StartsWith("DRY PRECEDING"))
                {
                    sDryPreceding.Add(s);
                    s = sr.ReadLine();
                }
            }
            else if (s.StartsWith("Longest drought"))
            {
                // The NOTES, LARGEST EVENTS, HOUR DURATION TOTALS and FREQUENCY ESTIMATES loops
                // work like this one. Each stops only at a blank line and has no end-of-file test,
                // so each of these blocks needs a blank line after it. The blank line itself is
                // not stored.
                while (s.Trim().Length > 0)
                {
                    sMetaData.Add(s);
                    s = sr.ReadLine();
                }
                return;
            }
            else if (s == "NOTES:")
            {
                while (s.Trim().Length > 0)
                {
                    sNotes.Add(s);
                    s = sr.ReadLine();
                }
            }
            else if (s == "LARGEST EVENTS")
            {
                while (s.Trim().Length > 0)
                {
                    sLargestStorms.Add(s);
                    s = sr.ReadLine();
                }
            }
            else if (s.EndsWith("HOUR DURATION TOTALS"))
            {
                // A new list for each table keeps two duration tables of one station apart in
                // sHourDurations.
                sHourDuration = new List<string>();

                while (s.Trim().Length > 0)
                {
                    sHourDuration.Add(s);
                    s = sr.ReadLine();
                }
                sHourDurations.Add(sHourDuration);
            }
            else if (s == "FREQUENCY ESTIMATES")
            {
                while (s.Trim().Length > 0)
                {
                    sFrequencyAnalysis.Add(s);
                    s = sr.ReadLine();
                }
            }
            else if (s.StartsWith("Empirical results"))
            {
                // Only this loop also stops at end of file, so this block may be the file's last
                // lines with no blank line after it.
                while (s != null && s.Trim().Length > 0)
                {
                    sMetaData2.Add(s);
                    s = sr.ReadLine();
                }
            }
        }

        private void ReadRainStatsFile()
        {
            // A missing file shows no message and leaves all earlier state and grids untouched.
            if (File.Exists(_RainStatsFilename))
            {
                // Clearing the combo here raises comboBoxStation_SelectedIndexChanged with index
                // -1, which the handler ignores.
                InitializeData();

                using (StreamReader sr = new StreamReader(RainStatsFilename))
                {
                    string s = "";
                    // Skips any preamble up to this exact header line; the comparison is exact and
                    // does not trim. If the header is missing, the reader stops and the grids are
                    // not refilled.
                    while (s != "NetSTORM intensity-duration-frequency analysis")
                    {
                        // The end test comes before each read, so a header on the file's very last
                        // line is still read and matched.
                        if (sr.EndOfStream)
                        {
                            MessageBox.Show("Could not find expected header in input file.", "ERROR");
                            return;
                        }
                        s = sr.ReadLine();
                    }

                    // ReadInput may read more lines from sr itself, so this loop sees only the
                    // lines that start a section.
                    while (!sr.EndOfStream)
                    {
                        s = sr.ReadLine();
                        // The loop ends once ReadInput has consumed the rest of the file, which
                        // can happen inside one of its section loops.
                        ReadInput(s, sr);
                    }
                }

                // Saves the last station's block. After this every *List holds one entry per item
                // in comboBoxStation, in the same order, so a combo index selects the matching
                // lists.
                sDryPrecedingList.Add(sDryPreceding);
                sMetaDataList.Add(sMetaData);
                sLargestStormsList.Add(sLargestStorms);
                sFrequencyAnalysisList.Add(sFrequencyAnalysis);
                sMetaData2List.Add(sMetaData2);
                sAnnualizedList.Add(sAnnualized);
                sNotesList.Add(sNotes);
                sHourDurationsList.Add(sHourDurations);

                // The file needs at least one "Statistics for station" header. With none, the
                // combo stays empty and the SelectedIndex assignment below throws
                // ArgumentOutOfRangeException.
                labelInputFile.Text = sInputFile;
                // InitializeData cleared the items, so SelectedIndex was -1. Setting it to 0
                // raises comboBoxStation_SelectedIndexChanged, which makes station 0's lists
                // current.
                comboBoxStation.SelectedIndex = 0;

                // With a single station there is nothing to choose, so the picker is hidden.
                if (comboBoxStation.Items.Count < 2)
                {
                    comboBoxStation.Visible = false;
                }
                // Fills the grids from station 0's lists, which the selection above has just made
                // current.
                FillGrids();
            }
        }

        /// <summary>
        /// dgvHourDurations is cleared so that the duration graph sees only the grids built for the
        /// current station.
        /// </summary>
        private void FillGrids()
        {
            dgvHourDurations = new List<DataGridView>();

            // These three sections are shown as raw text, one report line per label line.
            labelDryPreceding.Text = ListToText(sDryPreceding);
            labelNotes.Text = ListToText(sNotes);
            labelMetaData2.Text = ListToText(sMetaData2);

            // Each Fill method clears and rebuilds its own grid from its own section, so their
            // order here is free. FillLargestXGrids must still follow the reset of
            // dgvHourDurations above, because it appends to that list.
            FillMetaDataGrid();
            FillHourGrid();
            FillWeekDayGrid();
            FillMonthGrid();
            FillAnnualGrid();
            FillLargestEventGrid();
            FillLargestXGrids();
            FillFreqAnalGrid();
        }

        /// <summary>
        /// Finds the "HOUR" table inside the annualized block and fills rows up to the next blank
        /// line. If no such line is found, it returns with the grid empty. At most 18 tokens are
        /// kept from each line.
        /// </summary>
        private void FillHourGrid()
        {
            dataGridViewHour.Rows.Clear();
            // Rows are cleared and ColumnCount is set on every call, so switching station starts
            // from an empty grid.
            dataGridViewHour.ColumnCount = 18;
            dataGridViewHour.Columns[0].Width = 100;

            int i = 0;
            string s = "";
            // sAnnualized must hold at least one line, since index 0 is read before any length
            // test. The header is matched on its trimmed, upper-cased text.
            while (!s.ToUpper().StartsWith("HOUR"))
            {
                s = sAnnualized[i].Trim();
                i++;
                // The count test comes after the increment, so a "HOUR" line that is the block's
                // last line also ends here with an empty grid.
                if (i >= sAnnualized.Count)
                {
                    return;
                }
            }

            string[] sToken;
            sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Caps the header count at the 18 columns, so a longer header line does not index past
            // the grid.
            int nToken = Math.Min(sToken.Length, dataGridViewHour.ColumnCount);

            for (int j = 0; j < nToken; j++)
            {
                dataGridViewHour.Columns[j].HeaderText = sToken[j];
            }

            // Data rows start on the line right after the header.
            s = sAnnualized[i].Trim();
            i++;

            int iHour = 0;
            // There is no end-of-list guard, so the table must be followed by a blank line inside
            // sAnnualized; ReadInput keeps those blank lines.
            while (s != "")
            {
                sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Rows.Add inserts before the new-row placeholder, so the added row's index is
                // iHour.
                dataGridViewHour.Rows.Add();
                nToken = Math.Min(sToken.Length, dataGridViewHour.ColumnCount);
                for (int j = 0; j < nToken; j++)
                {
                    dataGridViewHour.Rows[iHour].Cells[j].Value = sToken[j];
                }
                s = sAnnualized[i].Trim();
                i++;
                iHour++;
            }
        }

        private void FillFreqAnalGrid()
        {
            dataGridViewFreqAnal.Rows.Clear();
            // Column 0, plus the 15 headers taken from the fourth line of the block.
            dataGridViewFreqAnal.ColumnCount = 16;

            int iFreq = 0;
            string s = "";
            while (s.ToUpper() != "FREQUENCY ESTIMATES")
            {
                // The block begins with this title, as ReadInput stored it, so the loop normally
                // stops after one pass with iFreq at 1.
                s = sFrequencyAnalysis[iFreq].Trim();
                iFreq++;
            }
            // The line after the title gives only the header of column 0, its first token.
            s = sFrequencyAnalysis[iFreq].Trim();
            iFreq++;

            string[] sToken;
            sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // That line must not be blank, or sToken[0] is out of range.
            dataGridViewFreqAnal.Columns[0].HeaderText = sToken[0];

            // The next line is skipped.
            s = sFrequencyAnalysis[iFreq].Trim();
            iFreq++;

            // This line gives headers for columns 1 to 15, so it needs at least 15 tokens. Its
            // first token goes to column 1.
            s = sFrequencyAnalysis[iFreq].Trim();
            iFreq++;
            sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 1; j < dataGridViewFreqAnal.ColumnCount; j++)
            {
                // Example: header tokens h0 to h14 go to columns 1 to 15; a line with only 14
                // tokens throws at j = 15.
                dataGridViewFreqAnal.Columns[j].HeaderText = sToken[j - 1];
            }

            int iRow = 0;
            // The first data row becomes grid row 0, which Graph_Depth_Duration_by_Recurrence
            // leaves out.
            s = sFrequencyAnalysis[iFreq].Trim();
            iFreq++;

            // Rows end at a blank line or at the end of the list. Tokens past column 15 are
            // dropped.
            while (s != "")
            {
                sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                dataGridViewFreqAnal.Rows.Add();

                int nToken = Math.Min(sToken.Length, dataGridViewFreqAnal.ColumnCount);
                for (int j = 0; j < nToken; j++)
                {
                    dataGridViewFreqAnal.Rows[iRow].Cells[j].Value = sToken[j];
                }

                if (iFreq < sFrequencyAnalysis.Count)
                {
                    s = sFrequencyAnalysis[iFreq].Trim();
                }
                else
                {
                    s = "";
                }
                iFreq++;
                iRow++;
            }
        }

        private void FillLargestXGrids()
        {
            DataGridView dataGridViewHourDurationNow;
            Label labelX;

            // Height in pixels of the label gap above each added grid.
            int hDist = 16;

            // Removes the grids and labels that an earlier call added, so that only the current
            // station's durations are shown.
            Control page = dataGridViewHourDuration.Parent;
            // Walking backwards keeps the unvisited indexes valid while controls are removed.
            for (int c = page.Controls.Count - 1; c >= 0; c--)
            {
                Control ctl = page.Controls[c];
                if (ctl != dataGridViewHourDuration && ctl != labelLargestX)
                {
                    page.Controls.RemoveAt(c);
                    // Removed controls are disposed here. dgvHourDurations no longer refers to
                    // them, because FillGrids emptied it before this call.
                    ctl.Dispose();
                }
            }

            // Grid 0 is the one from the designer. Every later duration gets a new grid and label
            // added to the same tab page.
            for (int k = 0; k < sHourDurations.Count; k++)
            {
                // Points the shared field at table k. The loop runs once per table, so with no
                // tables dgvHourDurations stays empty.
                sHourDuration = sHourDurations[k];

                if (k == 0)
                {
                    dataGridViewHourDurationNow = dataGridViewHourDuration;
                    labelX = labelLargestX;
                }
                else
                {
                    dataGridViewHourDurationNow = new DataGridView();
                    // Copies size and X position from the designer grid; Top is replaced just
                    // below.
                    dataGridViewHourDurationNow.Size = dataGridViewHourDuration.Size;
                    dataGridViewHourDurationNow.Location = dataGridViewHourDuration.Location;
                    // Stacks each extra grid below the designer grid, with a 16-pixel gap for its
                    // label. Example: the designer grid has Top 21 and Height 121, so Bottom is
                    // 142. For k=1, Top = 142 + 0 + 16 = 158. For k=2, Top = 142 + 121 + 32 = 295.
                    dataGridViewHourDurationNow.Top = dataGridViewHourDuration.Bottom + (k - 1) * dataGridViewHourDuration.Height + k * hDist;
                    dataGridViewHourDurationNow.Anchor = dataGridViewHourDuration.Anchor;
                    dataGridViewHourDurationNow.Parent = dataGridViewHourDuration.Parent;
                    dataGridViewHourDurationNow.Parent.Controls.Add(dataGridViewHourDurationNow);

                    labelX = new Label();
                    labelX.Location = dataGridViewHourDurationNow.Location;
                    // The label sits in the 16-pixel gap just above its grid.
                    labelX.Top = dataGridViewHourDurationNow.Top - hDist;
                    // The label joins the same tab page, so the cleanup loop at the top removes it
                    // on the next call.
                    labelX.Parent = dataGridViewHourDuration.Parent;
                    labelX.Parent.Controls.Add(labelX);
                    labelX.Text = sHourDuration[0];
                    labelX.AutoSize = true;
                }

                // This sets the designer label for grid 0 as well as any label made above.
                labelX.Text = sHourDuration[0];
                // Graph_Depth_Recurrence_by_Duration uses this title as the curve name.
                dataGridViewHourDurationNow.Tag = sHourDuration[0];     // Save the hour duration.

                dataGridViewHourDurationNow.Rows.Clear();
                // Six columns, because tokens 3 and 4 of each data line share column 3.
                dataGridViewHourDurationNow.ColumnCount = 6;
                dataGridViewHourDurationNow.Columns[3].Width = 150;     // Easier to see date-time.

                int i = 0;
                string s = "";
                // Each table's first line is its title, as ReadInput stored it, so i is 1 after
                // this loop.
                while (!s.ToUpper().EndsWith("HOUR DURATION TOTALS"))
                {
                    s = sHourDuration[i].Trim();
                    i++;
                }

                s = sHourDuration[i].Trim();
                i++;

                string[] sToken;
                sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // The line after the section title must give at least 6 header tokens.
                for (int j = 0; j < dataGridViewHourDurationNow.ColumnCount; j++)
                {
                    dataGridViewHourDurationNow.Columns[j].HeaderText = sToken[j];
                }

                s = sHourDuration[i].Trim();
                i++;

                sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int iRow = 0;
                // Each data row needs at least 7 tokens. Tokens 3 and 4 are joined into column 3,
                // so tokens 5 and 6 go to columns 4 and 5.
                while (s != "")
                {
                    sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    dataGridViewHourDurationNow.Rows.Add();

                    // Example: tokens t0 to t6 give the cells t0, t1, t2, "t3 t4", t5 and t6.
                    for (int j = 0; j < 3; j++)
                    {
                        dataGridViewHourDurationNow.Rows[iRow].Cells[j].Value = sToken[j];
                    }

                    dataGridViewHourDurationNow.Rows[iRow].Cells[3].Value = sToken[3] + " " + sToken[4];

                    for (int j = 5; j < 7; j++)
                    {
                        dataGridViewHourDurationNow.Rows[iRow].Cells[j - 1].Value = sToken[j];
                    }

                    // The loop must stop at the list's end as well as at a blank line, because
                    // ReadInput stores a table without the blank line that ended it.
                    if (i < sHourDuration.Count)
                    {
                        s = sHourDuration[i].Trim();
                    }
                    else
                    {
                        s = "";
                    }
                    i++;
                    iRow++;
                }
                // Appended in table order, so that dgvHourDurations[k] holds the grid for
                // sHourDurations[k].
                dgvHourDurations.Add(dataGridViewHourDurationNow);
            }
        }

        private void FillLargestEventGrid()
        {
            dataGridViewLargestEvents.Rows.Clear();
            // Header and data lines follow the same layout as the duration grids: 9 header tokens,
            // and data rows of at least 10 tokens, with tokens 3 and 4 joined.
            dataGridViewLargestEvents.ColumnCount = 9;
            dataGridViewLargestEvents.Columns[3].Width = 150;     // Easier to see date-time.

            int i = 0;
            string s = "";
            // The block begins with its title, so i is 1 after this loop.
            while (!s.ToUpper().StartsWith("LARGEST EVENTS"))
            {
                s = sLargestStorms[i].Trim();
                i++;
            }

            // The header line comes next and must give at least 9 tokens.
            s = sLargestStorms[i].Trim();
            i++;

            string[] sToken;
            sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < 9; j++)
            {
                dataGridViewLargestEvents.Columns[j].HeaderText = sToken[j];
            }

            s = sLargestStorms[i].Trim();
            i++;

            sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int iRow = 0;
            while (s != "")
            {
                sToken = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                dataGridViewLargestEvents.Rows.Add();

                for (int j = 0; j < 3; j++)
                {
                    dataGridViewLargestEvents.Rows[iRow].Cells[j].Value = sToken[j];
                }

                dataGridViewLargestEvents.Rows[iRow].Cells[3].Value = sToken[3] + " " + sToken[4];

                // Example: tokens t0 to t9 fill the cells t0, t1, t2, "t3 t4", then t5 to t9, so
                // the 9 columns take 10 tokens.
                for (int j = 5; j < 10; j++)
                {
                    dataGridViewLargestEvents.Rows[iRow].Cells[j - 1].Value = sToken[j];
                }

                if (i < sLargestStorms.Count)
                {
                    s = sLargestStorms[i].Trim();
                }
                else
                {
                    s = "";
                }
                i++;
                iRow++;
            }
        }

        /// <summary>
        /// The header is split over two lines: tokens 0 to 7 of the first line and tokens 0 to 6 of
        /// the second, giving 15 columns.
        /// </summary>
        private void FillAnnualGrid()
        {
            dataGridViewAnnual.Rows.Clear();
            dataGridViewAnnual.ColumnCount = 15;
            dataGridViewAnnual.Columns[0].Width = 100;

            int i = 0;
            string s = "";
            // Finds the first line whose upper-cased text starts with "YEAR"; the block must have
            // one, or the index runs past the end.
            while (!s.ToUpper().StartsWith("YEAR"))
            {
                s = sAnnualized[i].Trim();
                i++;
            }

            string[] sToken;
            // Only spaces separate tokens in the annualized tables, unlike the tab-aware splits of
            // the event, duration and frequency grids.
            sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < 8; j++)
            {
                dataGridViewAnnual.Columns[j].HeaderText = sToken[j];
            }

            s = sAnnualized[i].Trim();
            i++;
            // The second header line must give at least 7 tokens, so 8 + 7 = 15 headers in all.
            sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            for (int j = 8; j < 15; j++)
            {
                dataGridViewAnnual.Columns[j].HeaderText = sToken[j - 8];
            }

            // iYear counts only the rows actually added, which can be fewer than the lines read.
            int iYear = 0;
            // The second header line also passes through this loop. Like any other line with fewer
            // than 15 tokens, it adds no row.
            while (s != "")
            {
                sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // The annualized block always ends with its "Mean" line. If that line has 15
                // tokens it becomes the last row, and the histogram code treats the last row as
                // the mean.
                if (sToken.Length > 14)
                {
                    dataGridViewAnnual.Rows.Add();
                    for (int j = 0; j < 15; j++)
                    {
                        dataGridViewAnnual.Rows[iYear].Cells[j].Value = sToken[j];
                    }
                    iYear++;
                }
                // Guards the end of the list, where the "Mean" line is the last element.
                if (i < sAnnualized.Count)
                {
                    s = sAnnualized[i].Trim();
                }
                else
                {
                    s = "";
                }
                i++;
            }
        }

        private void FillMonthGrid()
        {
            dataGridViewMonth.Rows.Clear();
            dataGridViewMonth.ColumnCount = 7;
            dataGridViewMonth.Columns[0].Width = 100;

            int i = 0;
            string s = "";
            // The month table has 7 columns. Each row up to the next blank line must have at least
            // 7 tokens.
            while (!s.ToUpper().StartsWith("MONTH"))
            {
                s = sAnnualized[i].Trim();
                i++;
            }

            string[] sToken;
            sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < 7; j++)
            {
                dataGridViewMonth.Columns[j].HeaderText = sToken[j];
            }

            s = sAnnualized[i].Trim();
            i++;

            int iMonth = 0;
            // Stops only at a blank line, so as in FillHourGrid a blank line must follow the table
            // within sAnnualized.
            while (s != "")
            {
                sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                dataGridViewMonth.Rows.Add();
                for (int j = 0; j < 7; j++)
                {
                    dataGridViewMonth.Rows[iMonth].Cells[j].Value = sToken[j];
                }
                s = sAnnualized[i].Trim();
                i++;
                iMonth++;
            }
        }

        private void FillWeekDayGrid()
        {
            dataGridViewWeekday.Rows.Clear();
            dataGridViewWeekday.ColumnCount = 6;
            dataGridViewWeekday.Columns[0].Width = 100;

            int i = 0;
            string s = "";
            // The weekday table has 6 columns. Each row up to the next blank line must have at
            // least 6 tokens.
            while (!s.ToUpper().StartsWith("WEEKDAY"))
            {
                s = sAnnualized[i].Trim();
                i++;
            }

            string[] sToken;
            sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < 6; j++)
            {
                dataGridViewWeekday.Columns[j].HeaderText = sToken[j];
            }

            // Data rows start right after the WEEKDAY header line.
            s = sAnnualized[i].Trim();
            i++;

            int iWeekday = 0;
            while (s != "")
            {
                sToken = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                dataGridViewWeekday.Rows.Add();
                for (int j = 0; j < 6; j++)
                {
                    dataGridViewWeekday.Rows[iWeekday].Cells[j].Value = sToken[j];
                }
                s = sAnnualized[i].Trim();
                i++;
                iWeekday++;
            }
        }

        /// <summary>
        /// Only lines of the form "name = value" become rows. When the value itself holds one '=',
        /// the third part is joined back on. Lines with no '=' or with more than two are left out.
        /// </summary>
        private void FillMetaDataGrid()
        {
            dataGridViewMetaData.Rows.Clear();
            dataGridViewMetaData.ColumnCount = 2;
            dataGridViewMetaData.Columns[0].Width = 200;
            dataGridViewMetaData.Columns[1].Width = 400;
            dataGridViewMetaData.Columns[0].HeaderText = "Parameter";
            dataGridViewMetaData.Columns[1].HeaderText = "Value";

            int i = 0;
            // The list begins with the "Longest drought" line, which becomes a row only if it
            // holds one or two '=' signs.
            foreach (string si in sMetaData)
            {
                // Example: "A = 5" splits into two parts and gives the row A, 5; "B = x=y" splits
                // into three and gives the row B, x=y.
                string[] sToken = si.Split(new char[] { '=' });
                if (sToken.Length == 2)
                {
                    dataGridViewMetaData.Rows.Add();
                    dataGridViewMetaData.Rows[i].Cells[0].Value = sToken[0].Trim();
                    dataGridViewMetaData.Rows[i].Cells[1].Value = sToken[1].Trim();
                    // i counts the rows added so far, so it is always the index of the next row.
                    i++;
                }
                else if (sToken.Length == 3)
                {
                    dataGridViewMetaData.Rows.Add();
                    dataGridViewMetaData.Rows[i].Cells[0].Value = sToken[0].Trim();
                    // TrimStart(null) and TrimEnd(null) trim white space, and the '=' inside the
                    // value is kept.
                    dataGridViewMetaData.Rows[i].Cells[1].Value = sToken[1].TrimStart(null) + "=" + sToken[2].TrimEnd(null);
                    i++;
                }
            }
        }

        /// <summary>
        /// Every line, including the last, ends in CRLF. An empty list gives "".
        /// </summary>
        private string ListToText(List<string> sList)
        {
            string sText = "";
            foreach (string si in sList)
            {
                sText += si + "\r\n";
            }
            return sText;
        }

        /// <summary>
        /// Joins the lines of all lists in order, each ending in CRLF, with nothing between one
        /// list and the next.
        /// </summary>
        private string ListToText(List<List<string>> sLists)
        {
            string sText = "";
            foreach (List<string> sList in sLists)
            {
                foreach (string si in sList)
                {
                    sText += si + "\r\n";
                }
            }
            return sText;
        }

        /// <summary>
        /// Resets all parsed state before a file is read. Clearing the station items also sets the
        /// combo's SelectedIndex to -1.
        /// </summary>
        private void InitializeData()
        {
            sInputFile = "";
            sStations = new List<string>();
            comboBoxStation.Items.Clear();
            // Resetting the count means the first header of the new file saves no block.
            iCount = 0;
            sDryPreceding = new List<string>();
            sMetaData = new List<string>();
            sLargestStorms = new List<string>();
            sFrequencyAnalysis = new List<string>();
            sMetaData2 = new List<string>();
            sAnnualized = new List<string>();
            sNotes = new List<string>();
            sHourDurations = new List<List<string>>();
            dgvHourDurations = new List<DataGridView>();

            // The per-station stores start empty; ReadInput and ReadRainStatsFile add one entry
            // per station.
            sDryPrecedingList = new List<List<string>>();
            sMetaDataList = new List<List<string>>();
            sLargestStormsList = new List<List<string>>();
            sFrequencyAnalysisList = new List<List<string>>();
            sMetaData2List = new List<List<string>>();
            sAnnualizedList = new List<List<string>>();
            sNotesList = new List<List<string>>();
            sHourDurationsList = new List<List<List<string>>>();
        }

        private void labelFrequencyAnalysis_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Makes the chosen station's lists current by reference, then rebuilds every grid from
        /// them. An index of -1, set by Items.Clear, is ignored.
        /// </summary>
        private void comboBoxStation_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = comboBoxStation.SelectedIndex;
            if (i > -1)
            {
                labelStation.Text = sStations[i];
                this.Text = "Statistics for station " + sStations[i];
                // No copies are made: the current fields and the stored entries are the same list
                // objects, so changing a current list changes the stored one too.
                sDryPreceding = sDryPrecedingList[i];
                sMetaData = sMetaDataList[i];
                sLargestStorms = sLargestStormsList[i];
                sFrequencyAnalysis = sFrequencyAnalysisList[i];
                sMetaData2 = sMetaData2List[i];
                sAnnualized = sAnnualizedList[i];
                sNotes = sNotesList[i];
                sHourDurations = sHourDurationsList[i];
                FillGrids();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Plots only the last row of the annual grid, since the loop starts at nYear - 1. RowCount
        /// - 1 excludes the new-row placeholder.
        /// </summary>
        private void Graph_Annualized_Histogram()
        {
            int iStart = 8;
            // The grid's real rows, without the placeholder.
            int nYear = dataGridViewAnnual.RowCount - 1;
            int nSeries = 15 - iStart;
            string[] sXval = new string[nSeries];
            sXval.Initialize();
            // Indexed as [row, bin].
            double[,] fYval = new double[nYear, nSeries];
            fYval.Initialize();
            string[] sYears = new string[nYear];
            sYears.Initialize();

            for (int i = 0; i < nSeries; i++)
            {
                string sHeader = dataGridViewAnnual.Columns[i + iStart].HeaderText;
                sXval[i] = sHeader;
            }

            for (int y = 0; y < nYear; y++)
            {
                sYears[y] = dataGridViewAnnual.Rows[y].Cells[0].Value.ToString();
                for (int i = 0; i < nSeries; i++)
                {
                    string sY = dataGridViewAnnual.Rows[y].Cells[i + iStart].Value.ToString();
                    fYval[y, i] = Convert.ToDouble(sY);
                }
            }

            string sTitle = "Annualized";
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            IDFChart.Series.Clear();
            ChartArea chartArea = IDFChart.ChartAreas.FindByName("Default");
            IDFChart.Titles.Clear();
            IDFChart.Titles.Add(title);
            chartArea.AxisX.Title = "Histogram Bin";
            chartArea.AxisY.Title = "Count";
            IDFChart.Legends.FindByName("Legend1").Title = "Year";

            for (int y = nYear - 1; y < nYear; y++)
            {
                Series series = new Series();
                series.BorderColor = Color.Black;
                series.ChartArea = "Default";
                series.ChartType = SeriesChartType.Line;
                series.Color = Color.Blue;
                series.Legend = "Legend1";
                series.Name = sYears[y];
                series.ShadowColor = Color.Black;
                series.XValueType = ChartValueType.Double;
                series.YValueType = ChartValueType.Double;
                series.ChartType = SeriesChartType.Column;
                IDFChart.Series.Add(series);
                series.Points.Clear();
                for (int i = 0; i < sXval.Length; i++)
                {
                    series.Points.AddXY(sXval[i], fYval[y, i]);
                }
            }

            // The chart is redrawn, its axes are rescaled to the new points, and it is redrawn
            // again; the other Graph_* methods end the same way.
            IDFChart.Invalidate();
            IDFChart.Update();

            chartArea.RecalculateAxesScale();

            IDFChart.Invalidate();
            IDFChart.Update();
        }

        /// <summary>
        /// Draws one row of the annual grid as columns over the bins in columns 8 to 14, which is
        /// 15 - 8 = 7 bins. Given "", it first fills the picker with the row labels and shows the
        /// row labelled "Mean".
        /// </summary>
        private void Graph_Annualized_Histogram(string sYear)
        {
            int iStart = 8;
            // Example: 10 year rows and a Mean row give RowCount 12 with the placeholder, so nYear
            // is 11 and the Mean row sits at index 10.
            int nYear = dataGridViewAnnual.RowCount - 1;
            int nSeries = 15 - iStart;
            string[] sXval = new string[nSeries];
            sXval.Initialize();
            double[,] fYval = new double[nYear, nSeries];
            fYval.Initialize();
            string[] sYears = new string[nYear];
            sYears.Initialize();
            // yMax is taken over every row, so all years share one y scale.
            double yMax = 0;

            for (int i = 0; i < nSeries; i++)
            {
                string sHeader = dataGridViewAnnual.Columns[i + iStart].HeaderText;
                sXval[i] = sHeader;
            }

            for (int row = 0; row < nYear; row++)
            {
                sYears[row] = dataGridViewAnnual.Rows[row].Cells[0].Value.ToString();
                for (int j = 0; j < nSeries; j++)
                {
                    string sY = dataGridViewAnnual.Rows[row].Cells[j + iStart].Value.ToString();
                    // A blank or non-numeric bin cell throws here.
                    double fValue = Convert.ToDouble(sY);
                    if (fValue > yMax)
                    {
                        yMax = fValue;
                    }
                    fYval[row, j] = fValue;
                }
            }

            if (sYear == "")
            {
                // Clearing raises comboBoxYearPicker_SelectedIndexChanged with index -1, which
                // that handler ignores.
                comboBoxYearPicker.Items.Clear();
                for (int y = 0; y < nYear; y++)
                {
                    comboBoxYearPicker.Items.Add(sYears[y]);
                }
                // The row match below is exact, so the Mean row must be labelled exactly "Mean"
                // for this default to draw a column series.
                comboBoxYearPicker.Text = "Mean";
                // sYear takes the value too, so the drawing below works on the Mean row.
                sYear = "Mean";
            }

            string sTitle = "Annualized";
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            IDFChart.Series.Clear();
            ChartArea chartArea = IDFChart.ChartAreas.FindByName("Default");
            IDFChart.Titles.Clear();
            IDFChart.Titles.Add(title);
            chartArea.AxisX.Title = "Histogram Bin";
            chartArea.AxisY.Title = "Count";
            IDFChart.Legends.FindByName("Legend1").Title = "Year";

            // One column series is prepared here and added only if a row label matches.
            Series series = new Series();
            series.BorderColor = Color.Black;
            series.ChartArea = "Default";
            series.Color = Color.Blue;
            series.Legend = "Legend1";
            series.ShadowColor = Color.Black;
            series.XValueType = ChartValueType.Double;
            series.YValueType = ChartValueType.Double;
            series.ChartType = SeriesChartType.Column;

            for (int y = 0; y < nYear; y++)
            {
                // A label is matched to the exact text of column 0. A label that matches no row
                // adds no column series.
                if (sYear == sYears[y])
                {
                    series.Name = sYears[y];
                    IDFChart.Series.Add(series);
                    series.Points.Clear();
                    for (int i = 0; i < sXval.Length; i++)
                    {
                        series.Points.AddXY(sXval[i], fYval[y, i]);
                    }
                    break;
                }
            }

            // For a single year, the last row is overlaid as a box plot series. For the mean
            // itself, the one series is drawn in black.
            if (sYear.ToUpper() != "MEAN")
            {
                Series seriesBoxplot = new Series();
                seriesBoxplot.BorderColor = Color.Black;
                seriesBoxplot.ChartArea = "Default";
                seriesBoxplot.ChartType = SeriesChartType.BoxPlot;
                seriesBoxplot.Color = Color.Black;
                seriesBoxplot.Legend = "Legend1";
                // Takes the last row as the mean, which is where FillAnnualGrid puts the "Mean"
                // line.
                int iMean = nYear - 1;
                seriesBoxplot.Name = sYears[iMean];
                seriesBoxplot.ShadowColor = Color.Black;
                seriesBoxplot.XValueType = ChartValueType.Double;
                seriesBoxplot.YValueType = ChartValueType.Double;
                IDFChart.Series.Add(seriesBoxplot);
                seriesBoxplot.Points.Clear();
                for (int i = 0; i < sXval.Length; i++)
                {
                    seriesBoxplot.Points.AddXY(sXval[i], fYval[iMean, i]);
                }
                seriesBoxplot.BorderColor = Color.Black;
            }
            else
            {
                series.Color = Color.Black;
            }

            // Fixing the maximum at yMax keeps the same y scale whichever year is picked; the
            // other Graph_* methods set it back to NaN.
            chartArea.AxisY.Maximum = yMax;    // Handle outliers.
            IDFChart.Invalidate();
            IDFChart.Update();

            chartArea.RecalculateAxesScale();

            IDFChart.Invalidate();
            IDFChart.Update();
        }

        /// <summary>
        /// Plots recurrence from column 0 against depth from column 2 of the largest-events grid.
        /// </summary>
        private void Graph_Largest_Events()
        {
            // The -1 excludes the new-row placeholder.
            int nEvents = dataGridViewLargestEvents.RowCount - 1;
            double[] dRec = new double[nEvents];
            dRec.Initialize();
            double[] dY = new double[nEvents];
            dY.Initialize();

            string sChartAreaName = "Largest Events";

            for (int y = 0; y < nEvents; y++)
            {
                // Cells 0 and 2 of every event row must hold numbers.
                string sX = dataGridViewLargestEvents.Rows[y].Cells[0].Value.ToString();
                dRec[y] = Convert.ToDouble(sX);
                sX = dataGridViewLargestEvents.Rows[y].Cells[2].Value.ToString();
                dY[y] = Convert.ToDouble(sX);
            }

            string sTitle = "Largest Events Depth - Recurrence";
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            IDFChart.Series.Clear();
            ChartArea chartArea = IDFChart.ChartAreas.FindByName("Default");
            IDFChart.Titles.Clear();
            IDFChart.Titles.Add(title);
            chartArea.AxisX.Title = "Recurrence Interval (years)";
            chartArea.AxisY.Title = "Depth (inches)";
            // The chart is shared, so this undoes the fixed maximum that
            // Graph_Annualized_Histogram may have set and returns the axis to automatic.
            chartArea.AxisY.Maximum = Double.NaN;
            IDFChart.Legends.FindByName("Legend1").Title = "Depth - Recurrence";

            Series series = new Series();
            series.BorderColor = Color.Black;
            series.ChartArea = "Default";
            series.ChartType = SeriesChartType.Line;
            // GetColor(0, 1) picks the first colour, black.
            series.Color = GetColor(0, 1);
            series.Legend = "Legend1";
            series.Name = sChartAreaName;
            series.ShadowColor = Color.Black;
            series.XValueType = ChartValueType.Double;
            series.YValueType = ChartValueType.Double;
            IDFChart.Series.Add(series);
            series.Points.Clear();
            for (int y = 0; y < dRec.Length; y++)
            {
                series.Points.AddXY(dRec[y], dY[y]);
            }

            IDFChart.Invalidate();
            IDFChart.Update();

            chartArea.RecalculateAxesScale();

            IDFChart.Invalidate();
            IDFChart.Update();
        }

        /// <summary>
        /// Draws one line per recurrence column: columns 4 to 12, 13 - 4 = 9 curves. The x value is
        /// the duration in column 0.
        /// </summary>
        private void Graph_Depth_Duration_by_Recurrence()
        {
            int nStart = 4; // Column of first Depth column
            // nSeries is 9, so GetColor gets indexes 0 to 8, exactly its 9 colours.
            int nSeries = 13 - nStart;

            // Row 0 and the trailing new-row placeholder are both left out. Example: RowCount 12
            // gives nRows 10, read from rows 1 to 10.
            int nRows = dataGridViewFreqAnal.RowCount - 2;
            double[] fX = new double[nRows];
            fX.Initialize();
            double[,] fY = new double[nSeries, nRows];
            fY.Initialize();
            string[] sSeries = new string[nSeries];
            sSeries.Initialize();

            for (int j = 0; j < nSeries; j++)
            {
                // Curve names come from the header texts of columns 4 to 12.
                sSeries[j] = dataGridViewFreqAnal.Columns[j + nStart].HeaderText;
                for (int i = 0; i < nRows; i++)
                {
                    // fX is rewritten with the same column 0 values for each curve, so all curves
                    // share these x values.
                    string sX = dataGridViewFreqAnal.Rows[i + 1].Cells[0].Value.ToString();
                    fX[i] = Convert.ToDouble(sX);
                    sX = dataGridViewFreqAnal.Rows[i + 1].Cells[j + nStart].Value.ToString();
                    fY[j, i] = Convert.ToDouble(sX);
                }
            }

            string sTitle = "Depth - Duration - Recurrence";
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            IDFChart.Series.Clear();
            ChartArea chartArea = IDFChart.ChartAreas.FindByName("Default");
            IDFChart.Titles.Clear();
            IDFChart.Titles.Add(title);
            chartArea.AxisX.Title = "Duration (hours)";
            chartArea.AxisY.Title = "Depth (inches)";
            chartArea.AxisY.Maximum = Double.NaN;
            IDFChart.Legends.FindByName("Legend1").Title = "Recurrence Interval (years)";

            for (int iSeries = 0; iSeries < nSeries; iSeries++)
            {
                Series series = new Series();
                series.BorderColor = Color.Black;
                series.ChartArea = "Default";
                series.ChartType = SeriesChartType.Line;
                series.Color = GetColor(iSeries, nSeries);
                series.Legend = "Legend1";
                series.Name = sSeries[iSeries];
                series.ShadowColor = Color.Black;
                series.XValueType = ChartValueType.Double;
                series.YValueType = ChartValueType.Double;
                IDFChart.Series.Add(series);
                series.Points.Clear();
                for (int i = 0; i < fX.Length; i++)
                {
                    series.Points.AddXY(fX[i], fY[iSeries, i]);
                }
            }

            IDFChart.Invalidate();
            IDFChart.Update();

            chartArea.RecalculateAxesScale();

            IDFChart.Invalidate();
            IDFChart.Update();
        }

        /// <summary>
        /// Holds 9 fixed colours, indexed directly. A curve index of 9 or more throws
        /// IndexOutOfRangeException. nSeries is not used.
        /// </summary>
        private Color GetColor(int i, int nSeries)
        {
            Color[] c = { Color.Black, Color.LightGreen, Color.Blue, Color.Red, Color.LightBlue, Color.Magenta, Color.DarkGreen, Color.DarkBlue, Color.DarkRed };
            return c[i];
        }

        /// <summary>
        /// Draws one curve per duration grid: recurrence from column 0 against depth from column 2,
        /// named by the grid's Tag. At least one grid must exist.
        /// </summary>
        private void Graph_Depth_Recurrence_by_Duration()
        {
            // One curve per grid that FillLargestXGrids made for the current station.
            int nSeries = dgvHourDurations.Count;  // Number of curves.
            DataGridView dataGridViewHourDurationNow = dgvHourDurations[0];
            // The first grid sets the number of points. The -1 excludes the new-row placeholder.
            int nRows = dataGridViewHourDurationNow.RowCount - 1;

            // Indexed as [curve, point]; every curve gets nRows points.
            double[,] fX = new double[nSeries, nRows];
            fX.Initialize();
            double[,] fY = new double[nSeries, nRows];
            fY.Initialize();
            string[] sSeries = new string[nSeries];
            sSeries.Initialize();

            for (int iSeries = 0; iSeries < nSeries; iSeries++)
            {
                dataGridViewHourDurationNow = dgvHourDurations[iSeries];
                // Tag holds the table's title line, set by FillLargestXGrids, and it becomes the
                // legend name.
                sSeries[iSeries] = dataGridViewHourDurationNow.Tag.ToString();
                // A grid shorter than the first fills only its own rows. Its remaining points stay
                // at 0 and are still plotted.
                int iMax = Math.Min(nRows, dataGridViewHourDurationNow.RowCount - 1);
                for (int i = 0; i < iMax; i++)
                {
                    string sX = dataGridViewHourDurationNow.Rows[i].Cells[0].Value.ToString();
                    fX[iSeries, i] = Convert.ToDouble(sX);
                    sX = dataGridViewHourDurationNow.Rows[i].Cells[2].Value.ToString();
                    fY[iSeries, i] = Convert.ToDouble(sX);
                }
            }

            string sTitle = "Depth - Recurrence - Duration";
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            IDFChart.Series.Clear();
            ChartArea chartArea = IDFChart.ChartAreas.FindByName("Default");
            IDFChart.Titles.Clear();
            IDFChart.Titles.Add(title);
            chartArea.AxisX.Title = "Recurrence Interval (years)";
            chartArea.AxisY.Title = "Depth (inches)";
            chartArea.AxisY.Maximum = Double.NaN;
            IDFChart.Legends.FindByName("Legend1").Title = "Duration (hours)";

            for (int iSeries = 0; iSeries < nSeries; iSeries++)
            {
                Series series = new Series();
                series.BorderColor = Color.Black;
                series.ChartArea = "Default";
                series.ChartType = SeriesChartType.Line;
                series.Color = GetColor(iSeries, nSeries);
                series.Legend = "Legend1";
                series.Name = sSeries[iSeries];
                series.ShadowColor = Color.Black;
                series.XValueType = ChartValueType.Double;
                series.YValueType = ChartValueType.Double;
                IDFChart.Series.Add(series);
                series.Points.Clear();
                for (int i = 0; i < nRows; i++)
                {
                    series.Points.AddXY(fX[iSeries, i], fY[iSeries, i]);
                }
            }

            IDFChart.Invalidate();
            IDFChart.Update();

            chartArea.RecalculateAxesScale();

            IDFChart.Invalidate();
            IDFChart.Update();
        }

        /// <summary>
        /// Redraws the histogram for the chosen row label. An index of -1 from Items.Clear is
        /// ignored.
        /// </summary>
        private void comboBoxYearPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxYearPicker.SelectedIndex > -1)
            {
                // Redraws with the picked label; the histogram matches it against column 0 of the
                // annual grid.
                Graph_Annualized_Histogram(comboBoxYearPicker.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Removes the last tab, which is the designer's Graph tab. It exists only to hold IDFChart
        /// and comboBoxYearPicker until btnGraphIt_Click moves them into the pop-up.
        /// </summary>
        private void frmGraphIDF_Load(object sender, EventArgs e)
        {
            // Removing the page detaches it but does not dispose it, so IDFChart and the picker
            // stay alive as its children until btnGraphIt_Click moves them.
            tabControl1.TabPages.RemoveAt(tabControl1.TabPages.Count-1);  //Remove Graph tab.
        }

        /// <summary>
        /// Moves the shared chart and year picker into a new pop-up form on every click. Adding a
        /// control to another Controls collection takes it off its old parent. This has to happen
        /// before any Graph_* method draws, because they call Update on the chart in its new place.
        /// </summary>
        private void btnGraphIt_Click(object sender, EventArgs e)
        {
            // A new form is made on every click and is not reused.
            Form frmGraph = new Form();
            frmGraph.ClientSize = IDFChart.Size;
            frmGraph.Controls.Add(IDFChart);
            frmGraph.Controls.Add(comboBoxYearPicker);
            // The chart is docked to Fill and was added first. Without BringToFront the picker
            // would sit behind it.
            comboBoxYearPicker.BringToFront();
            frmGraph.Refresh();
            // The picker stays hidden unless the Annualized branch shows it.
            comboBoxYearPicker.Visible = false;

            // Tabs with no graph return before ShowDialog, so the pop-up is never shown for them.
            if (tabControl1.SelectedTab == tabPage1)
            {
                // Returning here leaves the chart and picker inside frmGraph, which is never
                // shown; the next click moves them again.
                return;
            }
            else if (tabControl1.SelectedTab == tabPage2)
            {
                return;
            }
            else if (tabControl1.SelectedTab == tabPage3)
            {
                comboBoxYearPicker.Visible = true;
                // Passing "" makes the histogram fill the picker and start on the Mean row.
                Graph_Annualized_Histogram("");
            }
            else if (tabControl1.SelectedTab == tabPage4)
            {
                return;
            }
            else if (tabControl1.SelectedTab == tabPage5)
            {
                Graph_Largest_Events();
            }
            else if (tabControl1.SelectedTab == tabPage6)
            {
                Graph_Depth_Recurrence_by_Duration();
            }
            else if (tabControl1.SelectedTab == tabPage7)
            {
                Graph_Depth_Duration_by_Recurrence();
            }
            else if (tabControl1.SelectedTab == tabPage8)
            {
                return;
            }

            // ShowDialog blocks until the pop-up is closed. The chart stays on that form until the
            // next click takes it.
            frmGraph.ShowDialog();
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The Graph It button is shown only on the tabs that btnGraphIt_Click can draw:
        /// Annualized, Largest Events, duration totals and Frequency Estimates.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The button is hidden first, so any tab without a branch that sets it visible leaves
            // it hidden.
            btnGraphIt.Visible = false;
            if (tabControl1.SelectedTab == tabPage1)
            {
            }
            else if (tabControl1.SelectedTab == tabPage2)
            {
            }
            else if (tabControl1.SelectedTab == tabPage3)
            {
                btnGraphIt.Visible = true;
            }
            else if (tabControl1.SelectedTab == tabPage4)
            {
            }
            else if (tabControl1.SelectedTab == tabPage5)
            {
                btnGraphIt.Visible = true;
            }
            else if (tabControl1.SelectedTab == tabPage6)
            {
                btnGraphIt.Visible = true;
            }
            else if (tabControl1.SelectedTab == tabPage7)
            {
                btnGraphIt.Visible = true;
            }
            else if (tabControl1.SelectedTab == tabPage8)
            {
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only the component container, which holds the ToolTip, is disposed here; base.Dispose
        /// handles the controls still on this form.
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
        /// Designer layout. It places the Graph tab last among the nine pages, which the Load
        /// handler relies on when it removes the last page. It names the chart area "Default" and
        /// the legend "Legend1", the names that every Graph_* method looks up with FindByName. It
        /// starts btnGraphIt hidden until a graphable tab is chosen, and wires the combo, tab,
        /// button and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            this.labelInputFile = new System.Windows.Forms.Label();
            this.labelStation = new System.Windows.Forms.Label();
            this.labelDryPreceding = new System.Windows.Forms.Label();
            this.labelMetaData = new System.Windows.Forms.Label();
            this.labelRainStatsFilename = new System.Windows.Forms.Label();
            this.labelLargestStorms = new System.Windows.Forms.Label();
            this.labelFrequencyAnalysis = new System.Windows.Forms.Label();
            this.labelMetaData2 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.comboBoxStation = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridViewMetaData = new System.Windows.Forms.DataGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dataGridViewHour = new System.Windows.Forms.DataGridView();
            this.dataGridViewAnnual = new System.Windows.Forms.DataGridView();
            this.dataGridViewMonth = new System.Windows.Forms.DataGridView();
            this.dataGridViewWeekday = new System.Windows.Forms.DataGridView();
            this.labelAnnualized = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.labelNotes = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.dataGridViewLargestEvents = new System.Windows.Forms.DataGridView();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.dataGridViewHourDuration = new System.Windows.Forms.DataGridView();
            this.labelLargestX = new System.Windows.Forms.Label();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.dataGridViewFreqAnal = new System.Windows.Forms.DataGridView();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.tabPageGraph = new System.Windows.Forms.TabPage();
            this.comboBoxYearPicker = new System.Windows.Forms.ComboBox();
            this.IDFChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.btnGraphIt = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMetaData)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAnnual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWeekday)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLargestEvents)).BeginInit();
            this.tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHourDuration)).BeginInit();
            this.tabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFreqAnal)).BeginInit();
            this.tabPage8.SuspendLayout();
            this.tabPageGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IDFChart)).BeginInit();
            this.SuspendLayout();
            // 
            // labelInputFile
            // 
            this.labelInputFile.AutoSize = true;
            this.labelInputFile.Location = new System.Drawing.Point(24, 57);
            this.labelInputFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelInputFile.Name = "labelInputFile";
            this.labelInputFile.Size = new System.Drawing.Size(45, 16);
            this.labelInputFile.TabIndex = 0;
            this.labelInputFile.Text = "label1";
            // 
            // labelStation
            // 
            this.labelStation.AutoSize = true;
            this.labelStation.Location = new System.Drawing.Point(24, 84);
            this.labelStation.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStation.Name = "labelStation";
            this.labelStation.Size = new System.Drawing.Size(45, 16);
            this.labelStation.TabIndex = 1;
            this.labelStation.Text = "label1";
            // 
            // labelDryPreceding
            // 
            this.labelDryPreceding.AutoSize = true;
            this.labelDryPreceding.Location = new System.Drawing.Point(4, 111);
            this.labelDryPreceding.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDryPreceding.Name = "labelDryPreceding";
            this.labelDryPreceding.Size = new System.Drawing.Size(45, 16);
            this.labelDryPreceding.TabIndex = 2;
            this.labelDryPreceding.Text = "label1";
            // 
            // labelMetaData
            // 
            this.labelMetaData.AutoSize = true;
            this.labelMetaData.Location = new System.Drawing.Point(12, 15);
            this.labelMetaData.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMetaData.Name = "labelMetaData";
            this.labelMetaData.Size = new System.Drawing.Size(45, 16);
            this.labelMetaData.TabIndex = 3;
            this.labelMetaData.Text = "label1";
            // 
            // labelRainStatsFilename
            // 
            this.labelRainStatsFilename.AutoSize = true;
            this.labelRainStatsFilename.Location = new System.Drawing.Point(24, 31);
            this.labelRainStatsFilename.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelRainStatsFilename.Name = "labelRainStatsFilename";
            this.labelRainStatsFilename.Size = new System.Drawing.Size(45, 16);
            this.labelRainStatsFilename.TabIndex = 4;
            this.labelRainStatsFilename.Text = "label1";
            // 
            // labelLargestStorms
            // 
            this.labelLargestStorms.AutoSize = true;
            this.labelLargestStorms.Location = new System.Drawing.Point(9, 13);
            this.labelLargestStorms.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLargestStorms.Name = "labelLargestStorms";
            this.labelLargestStorms.Size = new System.Drawing.Size(45, 16);
            this.labelLargestStorms.TabIndex = 5;
            this.labelLargestStorms.Text = "label1";
            this.labelLargestStorms.Visible = false;
            // 
            // labelFrequencyAnalysis
            // 
            this.labelFrequencyAnalysis.AutoSize = true;
            this.labelFrequencyAnalysis.Location = new System.Drawing.Point(15, 20);
            this.labelFrequencyAnalysis.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFrequencyAnalysis.Name = "labelFrequencyAnalysis";
            this.labelFrequencyAnalysis.Size = new System.Drawing.Size(45, 16);
            this.labelFrequencyAnalysis.TabIndex = 6;
            this.labelFrequencyAnalysis.Text = "label1";
            this.labelFrequencyAnalysis.Visible = false;
            this.labelFrequencyAnalysis.Click += new System.EventHandler(this.labelFrequencyAnalysis_Click);
            // 
            // labelMetaData2
            // 
            this.labelMetaData2.AutoSize = true;
            this.labelMetaData2.Location = new System.Drawing.Point(11, 14);
            this.labelMetaData2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMetaData2.Name = "labelMetaData2";
            this.labelMetaData2.Size = new System.Drawing.Size(45, 16);
            this.labelMetaData2.TabIndex = 7;
            this.labelMetaData2.Text = "label1";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPageGraph);
            this.tabControl1.Location = new System.Drawing.Point(9, 10);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(727, 468);
            this.tabControl1.TabIndex = 8;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.TabIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.comboBoxStation);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.labelRainStatsFilename);
            this.tabPage1.Controls.Add(this.labelInputFile);
            this.tabPage1.Controls.Add(this.labelStation);
            this.tabPage1.Controls.Add(this.labelDryPreceding);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage1.Size = new System.Drawing.Size(719, 439);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Info";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // comboBoxStation
            // 
            this.comboBoxStation.FormattingEnabled = true;
            this.comboBoxStation.Location = new System.Drawing.Point(291, 81);
            this.comboBoxStation.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxStation.Name = "comboBoxStation";
            this.comboBoxStation.Size = new System.Drawing.Size(225, 24);
            this.comboBoxStation.TabIndex = 8;
            this.comboBoxStation.SelectedIndexChanged += new System.EventHandler(this.comboBoxStation_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 18);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Output File:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 44);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(142, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Precipitation Data File:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(2, 71);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Station:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridViewMetaData);
            this.tabPage2.Controls.Add(this.labelMetaData);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage2.Size = new System.Drawing.Size(719, 439);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Misc";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridViewMetaData
            // 
            this.dataGridViewMetaData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewMetaData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMetaData.Location = new System.Drawing.Point(14, 15);
            this.dataGridViewMetaData.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewMetaData.Name = "dataGridViewMetaData";
            this.dataGridViewMetaData.RowTemplate.Height = 24;
            this.dataGridViewMetaData.Size = new System.Drawing.Size(692, 412);
            this.dataGridViewMetaData.TabIndex = 4;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dataGridViewHour);
            this.tabPage3.Controls.Add(this.dataGridViewAnnual);
            this.tabPage3.Controls.Add(this.dataGridViewMonth);
            this.tabPage3.Controls.Add(this.dataGridViewWeekday);
            this.tabPage3.Controls.Add(this.labelAnnualized);
            this.tabPage3.Location = new System.Drawing.Point(4, 25);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(719, 439);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Annualized";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dataGridViewHour
            // 
            this.dataGridViewHour.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewHour.Location = new System.Drawing.Point(14, 9);
            this.dataGridViewHour.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewHour.Name = "dataGridViewHour";
            this.dataGridViewHour.RowTemplate.Height = 24;
            this.dataGridViewHour.Size = new System.Drawing.Size(691, 98);
            this.dataGridViewHour.TabIndex = 1;
            // 
            // dataGridViewAnnual
            // 
            this.dataGridViewAnnual.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewAnnual.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAnnual.Location = new System.Drawing.Point(14, 316);
            this.dataGridViewAnnual.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewAnnual.Name = "dataGridViewAnnual";
            this.dataGridViewAnnual.RowTemplate.Height = 24;
            this.dataGridViewAnnual.Size = new System.Drawing.Size(691, 95);
            this.dataGridViewAnnual.TabIndex = 4;
            // 
            // dataGridViewMonth
            // 
            this.dataGridViewMonth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewMonth.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMonth.Location = new System.Drawing.Point(14, 214);
            this.dataGridViewMonth.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewMonth.Name = "dataGridViewMonth";
            this.dataGridViewMonth.RowTemplate.Height = 24;
            this.dataGridViewMonth.Size = new System.Drawing.Size(691, 98);
            this.dataGridViewMonth.TabIndex = 3;
            // 
            // dataGridViewWeekday
            // 
            this.dataGridViewWeekday.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewWeekday.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewWeekday.Location = new System.Drawing.Point(14, 111);
            this.dataGridViewWeekday.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewWeekday.Name = "dataGridViewWeekday";
            this.dataGridViewWeekday.RowTemplate.Height = 24;
            this.dataGridViewWeekday.Size = new System.Drawing.Size(691, 98);
            this.dataGridViewWeekday.TabIndex = 2;
            // 
            // labelAnnualized
            // 
            this.labelAnnualized.AutoSize = true;
            this.labelAnnualized.Location = new System.Drawing.Point(12, 9);
            this.labelAnnualized.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAnnualized.Name = "labelAnnualized";
            this.labelAnnualized.Size = new System.Drawing.Size(45, 16);
            this.labelAnnualized.TabIndex = 0;
            this.labelAnnualized.Text = "label1";
            this.labelAnnualized.Visible = false;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.labelNotes);
            this.tabPage4.Location = new System.Drawing.Point(4, 25);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(719, 439);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Notes";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // labelNotes
            // 
            this.labelNotes.AutoSize = true;
            this.labelNotes.Location = new System.Drawing.Point(20, 20);
            this.labelNotes.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(45, 16);
            this.labelNotes.TabIndex = 0;
            this.labelNotes.Text = "label1";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.dataGridViewLargestEvents);
            this.tabPage5.Controls.Add(this.labelLargestStorms);
            this.tabPage5.Location = new System.Drawing.Point(4, 25);
            this.tabPage5.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(719, 439);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Largest Events";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // dataGridViewLargestEvents
            // 
            this.dataGridViewLargestEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewLargestEvents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLargestEvents.Location = new System.Drawing.Point(11, 13);
            this.dataGridViewLargestEvents.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewLargestEvents.Name = "dataGridViewLargestEvents";
            this.dataGridViewLargestEvents.RowTemplate.Height = 24;
            this.dataGridViewLargestEvents.Size = new System.Drawing.Size(696, 414);
            this.dataGridViewLargestEvents.TabIndex = 6;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.dataGridViewHourDuration);
            this.tabPage6.Controls.Add(this.labelLargestX);
            this.tabPage6.Location = new System.Drawing.Point(4, 25);
            this.tabPage6.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(719, 439);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Largest x Hour Duration Totals";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // dataGridViewHourDuration
            // 
            this.dataGridViewHourDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewHourDuration.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewHourDuration.Location = new System.Drawing.Point(17, 21);
            this.dataGridViewHourDuration.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewHourDuration.Name = "dataGridViewHourDuration";
            this.dataGridViewHourDuration.RowTemplate.Height = 24;
            this.dataGridViewHourDuration.Size = new System.Drawing.Size(686, 121);
            this.dataGridViewHourDuration.TabIndex = 1;
            // 
            // labelLargestX
            // 
            this.labelLargestX.AutoSize = true;
            this.labelLargestX.Location = new System.Drawing.Point(15, 5);
            this.labelLargestX.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLargestX.Name = "labelLargestX";
            this.labelLargestX.Size = new System.Drawing.Size(45, 16);
            this.labelLargestX.TabIndex = 0;
            this.labelLargestX.Text = "label1";
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.dataGridViewFreqAnal);
            this.tabPage7.Controls.Add(this.labelFrequencyAnalysis);
            this.tabPage7.Location = new System.Drawing.Point(4, 25);
            this.tabPage7.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(719, 439);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Frequency Estimates";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // dataGridViewFreqAnal
            // 
            this.dataGridViewFreqAnal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewFreqAnal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFreqAnal.Location = new System.Drawing.Point(11, 11);
            this.dataGridViewFreqAnal.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewFreqAnal.Name = "dataGridViewFreqAnal";
            this.dataGridViewFreqAnal.RowTemplate.Height = 24;
            this.dataGridViewFreqAnal.Size = new System.Drawing.Size(698, 416);
            this.dataGridViewFreqAnal.TabIndex = 7;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.labelMetaData2);
            this.tabPage8.Location = new System.Drawing.Point(4, 25);
            this.tabPage8.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(719, 439);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "Footer";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // tabPageGraph
            // 
            this.tabPageGraph.Controls.Add(this.comboBoxYearPicker);
            this.tabPageGraph.Controls.Add(this.IDFChart);
            this.tabPageGraph.Location = new System.Drawing.Point(4, 25);
            this.tabPageGraph.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageGraph.Name = "tabPageGraph";
            this.tabPageGraph.Size = new System.Drawing.Size(719, 439);
            this.tabPageGraph.TabIndex = 8;
            this.tabPageGraph.Text = "Graph";
            this.tabPageGraph.UseVisualStyleBackColor = true;
            // 
            // comboBoxYearPicker
            // 
            this.comboBoxYearPicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxYearPicker.FormattingEnabled = true;
            this.comboBoxYearPicker.Location = new System.Drawing.Point(621, 14);
            this.comboBoxYearPicker.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxYearPicker.Name = "comboBoxYearPicker";
            this.comboBoxYearPicker.Size = new System.Drawing.Size(92, 24);
            this.comboBoxYearPicker.TabIndex = 3;
            this.comboBoxYearPicker.SelectedIndexChanged += new System.EventHandler(this.comboBoxYearPicker_SelectedIndexChanged);
            // 
            // IDFChart
            // 
            this.IDFChart.BackSecondaryColor = System.Drawing.Color.White;
            this.IDFChart.BorderlineWidth = 0;
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.Name = "Default";
            this.IDFChart.ChartAreas.Add(chartArea1);
            this.IDFChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IDFChart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            legend1.Alignment = System.Drawing.StringAlignment.Center;
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend1.Name = "Legend1";
            legend1.Title = "Recurrence";
            this.IDFChart.Legends.Add(legend1);
            this.IDFChart.Location = new System.Drawing.Point(0, 0);
            this.IDFChart.Margin = new System.Windows.Forms.Padding(2);
            this.IDFChart.Name = "IDFChart";
            this.IDFChart.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            this.IDFChart.Size = new System.Drawing.Size(719, 439);
            this.IDFChart.TabIndex = 2;
            // 
            // btnGraphIt
            // 
            this.btnGraphIt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGraphIt.BackColor = System.Drawing.SystemColors.Control;
            this.btnGraphIt.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnGraphIt.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnGraphIt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGraphIt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGraphIt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnGraphIt.Location = new System.Drawing.Point(560, 479);
            this.btnGraphIt.Margin = new System.Windows.Forms.Padding(2);
            this.btnGraphIt.Name = "btnGraphIt";
            this.btnGraphIt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnGraphIt.Size = new System.Drawing.Size(86, 24);
            this.btnGraphIt.TabIndex = 17;
            this.btnGraphIt.Text = "Graph It";
            this.btnGraphIt.UseVisualStyleBackColor = false;
            this.btnGraphIt.Visible = false;
            this.btnGraphIt.Click += new System.EventHandler(this.btnGraphIt_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(650, 479);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(86, 24);
            this.btnClose.TabIndex = 18;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "";
            // 
            // frmGraphIDF
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(745, 508);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnGraphIt);
            this.Controls.Add(this.tabControl1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "frmGraphIDF";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmGraphIDF";
            this.Load += new System.EventHandler(this.frmGraphIDF_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMetaData)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAnnual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWeekday)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLargestEvents)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHourDuration)).EndInit();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFreqAnal)).EndInit();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.tabPageGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.IDFChart)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

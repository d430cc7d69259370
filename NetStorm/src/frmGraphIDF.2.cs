/*
 * Loads a plain-text report of intensity-duration-frequency rainfall statistics, splits it into
 * sections per station, shows each section in grids and labels on separate tabs, and plots
 * selected tables on a chart. Setting RainStatsFilename starts the read: ReadRainStatsFile clears
 * all state, skips to the report header, and passes each line to ReadInput. ReadInput recognises
 * section headings and pulls the rest of each section from the same reader into the current
 * station's lists. When a new station heading appears, or the file ends, those lists are stored in
 * parallel per-station lists. Choosing a station copies its lists back into the current fields and
 * refills the grids. The graph methods read their numbers back from the filled grids rather than
 * from the text.
 */
namespace NetStorm
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.IO;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Security.Policy;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Displays and graphs the IDF statistics stored in a .txt file
    /// </summary>
    internal class frmGraphIDF : Form
    {
        /// <summary>
        /// Input file used for creating the .txt file that contains the IDF statistics
        /// </summary>
        string sInputFile;

        /// <summary>
        /// List of stations for which IDF statistics are available
        /// </summary>
        List<string> sStations;

        /// <summary>
        /// List of lines from the input file that store the number of previous dry days, for each event
        /// </summary>
        List<string> sDryPreceding;

        /// <summary>
        /// List of lines from the input file that contains the metadata
        /// </summary>
        List<string> sMetaData;

        /// <summary>
        /// List of lines from the input file that contain the largest events
        /// </summary>
        List<string> sLargestStorms;

        // list of lines from the input file that contain the results of a frequency analysis
        List<string> sFrequencyAnalysis;

        // list of lines from the input file that contains the 2nd metadata
        List<string> sMetaData2;

        // list of lines from the input file that contains Notes
        List<string> sNotes;
        
        // list of lines from the input file that contains a single Hour duration table
        List<string> sHourDuration;
        
        // list of lines from the input file that contains Hour duration tables
        List<List<string>> sHourDurations;
        
        // list of dataGridViewHourDuration
        List<DataGridView> dgvHourDurations;
        
        // list of lines from the input file that contain the annualized statistics
        List<string> sAnnualized;

        // list of lines from Dry Preceding by station
        List<List<string>> sDryPrecedingList;
        
        // list of lines from MetaData1 by station
        List<List<string>> sMetaDataList;
        
        // list of lines from Largest Storms by station
        List<List<string>> sLargestStormsList;
        
        // list of lines from Frequency Analysis by station
        List<List<string>> sFrequencyAnalysisList;
        
        // list of lines from MetaData2 by station
        List<List<string>> sMetaData2List;
        
        // list of lines from Notes by station
        List<List<string>> sNotesList;
        
        // list of lines from HourDuration by station
        List<List<List<string>>> sHourDurationsList;
        
        // list of lines from Annulized by station
        List<List<string>> sAnnualizedList;

        /// <summary>
        /// Number of station headings seen in the current read. The first heading has no earlier
        /// station to store, so ReadInput stores the current lists only while this is above zero.
        /// InitializeData sets it back to 0 before each read.
        /// </summary>
        int iCount = 0;

        /// <summary>
        /// Gets the name of the file that is read and displayed
        /// Setting the value of this property causes the file to be read and the graph initialized
        /// </summary>
        public string RainStatsFilename
        {
            // Returns the stored path; reading it has no side effects.
            get { return this._RainStatsFilename; }
            set
            {
                // Storing the value before the read matters, because ReadRainStatsFile opens the
                // file through this property and the field. Assigning the same path again reads
                // the file again.
                this._RainStatsFilename = value;
                this.labelRainStatsFilename.Text = this._RainStatsFilename;
                // The read runs during the assignment, so a caller sees the filled grids as soon
                // as the setter returns.
                ReadRainStatsFile();
            }
        }

        /// <summary>
        /// Starts empty. File.Exists is false for an empty path, so no read happens until a real
        /// path is assigned.
        /// </summary>
        string _RainStatsFilename = "";

        ///<summary>
        ///Constructor
        ///<summary>
        public frmGraphIDF()
        {
            // Builds the controls only. The data lists stay null until a file is read through
            // RainStatsFilename.
            InitializeComponent();
        }

        public frmGraphIDF(string sInFilename)
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the property setter writes to labels
            // and grids that only exist after it.
            this.RainStatsFilename = sInFilename;
        }

        ///<summary>
        ///Read information from RainStats .txt file
        /// <param name="s" type="string">
        /// line of text from the input file
        /// </param>
        ///<param name="sr" type="StreamReader">
        /// reference to the input file
        ///</param>
        ///<summary>
        ///
        private void ReadInput(string s, StreamReader sr)
        {
            // Takes the text after the "Input file:" prefix and one further character. For
            // example, "Input file: rain.dat" gives "rain.dat".
            if (s.StartsWith("Input file:"))
            {
                this.sInputFile = s.Substring(12).Trim();
                this.labelInputFile.Text = this.sInputFile;
            }
            else if (s.StartsWith("Statistics for station"))
            {
                // The prefix is 22 characters, so Substring(23) also skips the separating space.
                // For example, "Statistics for station 1234" gives "1234".
                string sStation = s.Substring(23).Trim();
                this.sStations.Add(sStation);
                this.comboBoxStation.Items.Add(sStation);
                this.labelStation.Text = sStation;
                // The window title becomes the whole heading line. After a full read it shows the
                // last station read until a station is chosen in the combo box.
                this.Text = s;
                // Stores the lists of the station that just ended. The per-station lists therefore
                // trail sStations by one entry until ReadRainStatsFile stores the final station.
                if (iCount > 0)
                {                    
                    this.sDryPrecedingList.Add(this.sDryPreceding);
                    this.sMetaDataList.Add(this.sMetaData);
                    this.sLargestStormsList.Add(this.sLargestStorms);
                    this.sFrequencyAnalysisList.Add(this.sFrequencyAnalysis);
                    this.sMetaData2List.Add(this.sMetaData2);
                    this.sAnnualizedList.Add(this.sAnnualized);
                    this.sNotesList.Add(this.sNotes);
                    this.sHourDurationsList.Add(this.sHourDurations);
                }
                // Counted after the store, so the store is skipped only for the file's first
                // station heading.
                iCount++;
                //initialize these lists for the current station
                this.sDryPreceding = new List<string>();
                this.sMetaData = new List<string>();
                this.sLargestStorms = new List<string>();
                this.sFrequencyAnalysis = new List<string>();
                this.sMetaData2 = new List<string>();
                this.sAnnualized = new List<string>();
                this.sNotes = new List<string>();
                this.sHourDurations = new List<List<string>>();
                // The grid list is reset with the station. FillGrids rebuilds it in any case
                // before the graphs use it.
                this.dgvHourDurations = new List<DataGridView>();
            }
            else if (s == "ANNUALIZED TOTALS")
            {
                // Keeps every line from the heading up to and including the first line starting
                // with "Mean", blank lines included. FillHourGrid, FillWeekDayGrid, FillMonthGrid
                // and FillAnnualGrid rely on those blank lines to find where each table ends.
                while (!s.StartsWith("Mean"))
                {
                    this.sAnnualized.Add(s);
                    s = sr.ReadLine();
                }
                this.sAnnualized.Add(s);
            }
            else if (s.StartsWith("Dry preceding"))
            {
                // "Dry preceding" is 13 characters long, so the comparison is case-insensitive on
                // that prefix. Blank lines are tested first, so Substring is not reached for an
                // empty line. The line that ends the loop has already been read and is not
                // dispatched again.
                while (s.Trim().Length > 0 && s.Trim().ToUpper().Substring(0,13) == "DRY PRECEDING")
                {
                    this.sDryPreceding.Add(s);
                    s = sr.ReadLine();
                }
            }
            else if (s.StartsWith("Longest drought"))
            {
                // Copies the block from this line up to the first blank line. FillMetaDataGrid
                // later turns its "name = value" lines into grid rows.
                while (s.Trim().Length > 0)
                {
                    this.sMetaData.Add(s);
                    s = sr.ReadLine();
                }                 
            }
            else if (s == "NOTES:")
            {
                // As in the other blocks, the blank line that ends the loop is taken from the
                // reader here, so each section is expected to end with a blank line.
                while (s.Trim().Length > 0)
                {
                    this.sNotes.Add(s);
                    s = sr.ReadLine();
                }
            }
            else if (s == "LARGEST EVENTS")
            {
                // The heading itself is kept as the first entry; FillLargestEventGrid searches for
                // it to find where the table starts.
                while (s.Trim().Length > 0)
                {
                    this.sLargestStorms.Add(s);
                    s = sr.ReadLine();
                }
            }
            else if (s.EndsWith("HOUR DURATION TOTALS"))
            {
                // Each duration table gets its own list, appended in file order. One station can
                // hold several tables, and each becomes its own grid in FillLargestXGrids.
                this.sHourDuration = new List<string>();
                while (s.Trim().Length > 0)
                {
                    this.sHourDuration.Add(s);
                    s = sr.ReadLine();
                }
                this.sHourDurations.Add(this.sHourDuration);
            }
            else if (s == "FREQUENCY ESTIMATES")
            {
                // The heading is stored with the block; FillFreqAnalGrid locates it by exact match
                // and counts fixed line offsets from it.
                while (s.Trim().Length > 0)
                {
                    this.sFrequencyAnalysis.Add(s);
                    s = sr.ReadLine();
                }
            }
            else if (s.StartsWith("Empirical results"))
            {
                // This loop also stops when ReadLine returns null, so this block can run up to the
                // end of the file.
                while (s != null && s.Trim().Length > 0)
                {
                    this.sMetaData2.Add(s);
                    s = sr.ReadLine();
                }
            }
        }
        /// <summary>
        /// File has been selected... open it and get the statistics to display them
        /// </summary>
        private void ReadRainStatsFile()
        {
            // When the file does not exist, nothing is cleared and whatever was shown before stays
            // on screen.
            if (File.Exists(this._RainStatsFilename))
            {
                // Clears every list and the station combo box, so reading a second file does not
                // add to the first file's stations.
                InitializeData();
                StreamReader sr = new StreamReader(RainStatsFilename);
                string s = "";
                // Discards all lines until one exactly equals the report header. If the end comes
                // first, the user sees an error and the data stays empty after InitializeData.
                while (s != "NetSTORM intensity-duration-frequency analysis")
                {
                    if (sr.EndOfStream)
                    {
                        MessageBox.Show("Could not find expected header in input file.", "ERROR");
                        sr.Close();
                        return;
                    }
                    s = sr.ReadLine();
                }
                // ReadInput may read further lines from sr itself, so one pass of this loop can
                // consume a whole section.
                while (!sr.EndOfStream)
                {
                    s = sr.ReadLine();
                    this.ReadInput(s, sr);
                }
                sr.Close();
                // Stores the last station's lists. No later heading exists to trigger that store
                // inside ReadInput, and this step makes the per-station lists line up index for
                // index with sStations.
                sDryPrecedingList.Add(sDryPreceding);
                sMetaDataList.Add(sMetaData);
                sLargestStormsList.Add(sLargestStorms);
                sFrequencyAnalysisList.Add(sFrequencyAnalysis);
                sMetaData2List.Add(sMetaData2);
                sAnnualizedList.Add(sAnnualized);
                sNotesList.Add(sNotes);
                sHourDurationsList.Add(sHourDurations);
                this.labelInputFile.Text = this.sInputFile;
                // Changing the selection from -1 to 0 raises comboBoxStation_SelectedIndexChanged.
                // That handler loads station 0's lists and fills the grids; the FillGrids call
                // below then fills them again from the same lists.
                this.comboBoxStation.SelectedIndex = 0;
                // A file with one station has nothing to choose, so the picker is hidden.
                if (this.comboBoxStation.Items.Count < 2) this.comboBoxStation.Visible = false;
                FillGrids();
            }
        }

        /// <summary>
        /// Fill the grids
        /// </summary>
        private void FillGrids()
        {
            // Started empty because FillLargestXGrids adds one grid per duration table.
            // Graph_Depth_Recurrence_by_Duration reads the grids in this list.
            this.dgvHourDurations = new List<DataGridView>();
            // Text sections are joined with line breaks and shown as labels; the tabular sections
            // each get their own grid fill below.
            this.labelDryPreceding.Text = ListToText(this.sDryPreceding);

            this.labelNotes.Text = ListToText(this.sNotes);
            this.labelMetaData2.Text = ListToText(this.sMetaData2);
            FillMetaDataGrid();

            FillHourGrid();
            FillWeekDayGrid();
            FillMonthGrid();
            FillAnnualGrid();
            FillLargestEventGrid();
            FillLargestXGrids();
            FillFreqAnalGrid();
        }

        private void FillHourGrid()
        {
            //fill annualized statistics for hour
            this.dataGridViewHour.Rows.Clear();
            // Fixed width of 18 columns. Header words and row words beyond that are dropped;
            // shorter lines leave the remaining cells empty.
            this.dataGridViewHour.ColumnCount = 18;
            this.dataGridViewHour.Columns[0].Width = 100;
            int i = 0;
            string s = "";

            // Searches the annualized lines for one that starts with "HOUR", ignoring case. If it
            // is not found before the last line, the grid stays empty.
            while (!s.ToUpper().StartsWith("HOUR"))
            {
                s = this.sAnnualized[i].Trim();
                i++;
                if (i >= this.sAnnualized.Count) return;
            }

            // Splits on spaces with empty entries removed, so any run of spaces counts as one
            // separator. Each word becomes one column header.
            string[] sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int nColumns = Math.Min(sWords.Length, this.dataGridViewHour.ColumnCount);
            for (int j = 0; j < nColumns; j++)
            {
                this.dataGridViewHour.Columns[j].HeaderText = sWords[j];
            }

            // Data rows start on the line after the header and continue up to the next blank line,
            // which the annualized block keeps. For example, the line "0   1.2  3.4" fills cells 0
            // to 2 with "0", "1.2" and "3.4".
            s = this.sAnnualized[i].Trim();
            i++;
            int k = 0;
            while (s != "")
            {
                sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                this.dataGridViewHour.Rows.Add();
                nColumns = Math.Min(sWords.Length, this.dataGridViewHour.ColumnCount);
                for (int j = 0; j < nColumns; j++)
                {
                    this.dataGridViewHour.Rows[k].Cells[j].Value = sWords[j];
                }
                s = this.sAnnualized[i].Trim();
                i++;
                k++;
            }
        }

        private void FillFreqAnalGrid()
        {
            this.dataGridViewFreqAnal.Rows.Clear();
            // Column 0 holds the row label; columns 1 to 15 hold the 15 values of each row.
            this.dataGridViewFreqAnal.ColumnCount = 16;
            int i = 0;
            string s = "";
            // Looks for the exact "FREQUENCY ESTIMATES" line, ignoring case. ReadInput stores that
            // heading first, so it is normally entry 0.
            while (s.ToUpper() != "FREQUENCY ESTIMATES")
            {
                s = this.sFrequencyAnalysis[i].Trim();
                i++;
            }

            // The first word of the line after the heading names column 0. Tabs and spaces both
            // separate words in this table.
            s = this.sFrequencyAnalysis[i].Trim();
            i++;
            string[] sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            this.dataGridViewFreqAnal.Columns[0].HeaderText = sWords[0];

            // Skips one line, then takes column headers 1 to 15 from the line after it. That line
            // needs at least 15 words.
            s = this.sFrequencyAnalysis[i].Trim();
            i++;
            s = this.sFrequencyAnalysis[i].Trim();
            i++;
            sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            for (int j = 1; j < 16; j++)
            {
                this.dataGridViewFreqAnal.Columns[j].HeaderText = sWords[j - 1];
            }

            int k = 0;
            // Data lines run up to a blank line or the end of the list. The bounds check is needed
            // because the stored block has no trailing blank line.
            s = this.sFrequencyAnalysis[i].Trim();
            i++;
            while (s != "")
            {
                sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                this.dataGridViewFreqAnal.Rows.Add();
                int nColumns = Math.Min(sWords.Length, this.dataGridViewFreqAnal.ColumnCount);
                for (int j = 0; j < nColumns; j++)
                {
                    this.dataGridViewFreqAnal.Rows[k].Cells[j].Value = sWords[j];
                }
                if (i < this.sFrequencyAnalysis.Count) s = this.sFrequencyAnalysis[i].Trim();
                else s = "";
                i++;
                k++;
            }

        }

        /// <summary>
        ///Fill grids for largest x-hour duration events
        /// </summary>
        private void FillLargestXGrids()
        {
            // Vertical gap in pixels kept above each added grid for its caption label.
            int dy = 16;
            DataGridView dgv;
            Label l;
            // Grids and labels added by an earlier fill are removed before the tables are laid out again.
            Control.ControlCollection cc = this.dataGridViewHourDuration.Parent.Controls;
            // Runs backwards because disposing a control removes it from the collection, which
            // would shift the later entries and skip every other one in a forward loop.
            for (int c = cc.Count - 1; c >= 0; c--)
            {
                if (cc[c] != this.dataGridViewHourDuration && cc[c] != this.labelLargestX) cc[c].Dispose();
            }
            // One grid per duration table. The first table uses the grid and label from the
            // designer; each later table gets a new grid and label stacked below.
            for (int k = 0; k < this.sHourDurations.Count; k++)
            {
                this.sHourDuration = this.sHourDurations[k];
                if (k == 0)
                {
                    dgv = dataGridViewHourDuration;
                    l = this.labelLargestX;
                }
                else
                {
                    dgv = new DataGridView();
                    dgv.Size = this.dataGridViewHourDuration.Size;
                    dgv.Location = this.dataGridViewHourDuration.Location;
                    // Each added grid sits one grid height plus dy below the previous one. With
                    // the designer grid at Top 21 and Height 121 (Bottom 142), k = 1 gives 142 + 0
                    // + 16 = 158, and k = 2 gives 142 + 121 + 32 = 295.
                    dgv.Top = this.dataGridViewHourDuration.Bottom + (k - 1) * this.dataGridViewHourDuration.Height + k * dy;
                    dgv.Anchor = this.dataGridViewHourDuration.Anchor;
                    // The new grid copies size, position and anchoring from the designer grid, so
                    // it resizes with the tab page in the same way.
                    dgv.Parent = this.dataGridViewHourDuration.Parent;
                    dgv.Parent.Controls.Add(dgv);

                    l = new Label();
                    l.Location = dgv.Location;
                    // The caption sits dy pixels above its grid, in the gap left by the Top
                    // calculation.
                    l.Top = dgv.Top - dy;
                    l.Parent = this.dataGridViewHourDuration.Parent;
                    l.Parent.Controls.Add(l);
                    l.Text = this.sHourDuration[0];
                    l.AutoSize = true;
                }
                // The caption is the table's first stored line, which is its "... HOUR DURATION
                // TOTALS" heading.
                l.Text = this.sHourDuration[0];
                // The heading is also kept in Tag; Graph_Depth_Recurrence_by_Duration uses it as
                // the series name.
                dgv.Tag = this.sHourDuration[0];
                dgv.Rows.Clear();
                dgv.ColumnCount = 6;
                // Column 3 is wider because it holds two words from the source joined into one
                // cell.
                dgv.Columns[3].Width = 150;
                int i = 0;
                string s = "";
                // Finds the heading line by its ending, ignoring case. ReadInput stores it first,
                // so the search normally stops at entry 0.
                while (!s.ToUpper().EndsWith("HOUR DURATION TOTALS"))
                {
                    s = this.sHourDuration[i].Trim();
                    i++;
                }

                // The line after the heading must give at least 6 header words, one for each
                // column.
                s = this.sHourDuration[i].Trim();
                i++;
                string[] sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < 6; j++)
                {
                    dgv.Columns[j].HeaderText = sWords[j];
                }

                s = this.sHourDuration[i].Trim();
                i++;
                sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int nRows = 0;
                while (s != "")
                {
                    sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    dgv.Rows.Add();
                    for (int j = 0; j < 3; j++)
                    {
                        dgv.Rows[nRows].Cells[j].Value = sWords[j];
                    }
                    // Words 3 and 4 go into one cell with a space between them, so each data line
                    // needs at least 7 words. For example, the words w0..w6 fill the cells w0, w1,
                    // w2, "w3 w4", w5, w6.
                    dgv.Rows[nRows].Cells[3].Value = sWords[3] + " " + sWords[4];
                    for (int j = 5; j < 7; j++)
                    {
                        dgv.Rows[nRows].Cells[j - 1].Value = sWords[j];
                    }
                    // The bounds check ends the table at the end of the stored block, because
                    // ReadInput does not keep the blank line after it.
                    if (i < this.sHourDuration.Count) s = this.sHourDuration[i].Trim();
                    else s = "";
                    i++;
                    nRows++;
                }
                // Grids are added in file order, so index k in dgvHourDurations matches index k in
                // sHourDurations.
                this.dgvHourDurations.Add(dgv);
            }
        }

        /// <summary>
        /// Fill grid for largest events
        /// </summary>
        private void FillLargestEventGrid()
        {
            //fill largest events
            this.dataGridViewLargestEvents.Rows.Clear();
            // Nine display columns come from ten source words, because two words are joined into
            // column 3.
            this.dataGridViewLargestEvents.ColumnCount = 9;
            this.dataGridViewLargestEvents.Columns[3].Width = 150;
            int i = 0;
            string s = "";

            // Finds the "LARGEST EVENTS" heading, ignoring case; the header row follows it
            // directly and must have at least 9 words.
            while (!s.ToUpper().StartsWith("LARGEST EVENTS"))
            {
                s = this.sLargestStorms[i].Trim();
                i++;
            }

            s = this.sLargestStorms[i].Trim();
            i++;
            string[] sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < 9; j++)
            {
                this.dataGridViewLargestEvents.Columns[j].HeaderText = sWords[j];
            }

            s = this.sLargestStorms[i].Trim();
            i++;
            sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int k = 0;
            while (s != "")
            {
                sWords = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                this.dataGridViewLargestEvents.Rows.Add();
                for (int j = 0; j < 3; j++)
                {
                    this.dataGridViewLargestEvents.Rows[k].Cells[j].Value = sWords[j];
                }
                // Words 3 and 4 are joined into cell 3, and words 5 to 9 fill cells 4 to 8. For
                // example, the words w0..w9 fill the cells w0, w1, w2, "w3 w4", w5, w6, w7, w8,
                // w9.
                this.dataGridViewLargestEvents.Rows[k].Cells[3].Value = sWords[3] + " " + sWords[4];
                for (int j = 5; j < 10; j++)
                {
                    this.dataGridViewLargestEvents.Rows[k].Cells[j - 1].Value = sWords[j];
                }
                if (i < this.sLargestStorms.Count) s = this.sLargestStorms[i].Trim();
                else s = "";
                i++;
                k++;
            }
        }

        /// <summary>
        /// Fill Annual grid
        /// </summary>
        private void FillAnnualGrid()
        {
            //fill annualized statistics for year
            this.dataGridViewAnnual.Rows.Clear();
            // Fifteen columns: the first 8 headers come from the "YEAR" line and the last 7 from
            // the line after it.
            this.dataGridViewAnnual.ColumnCount = 15;
            this.dataGridViewAnnual.Columns[0].Width = 100;
            int i = 0;
            string s = "";
            // Stops at the first annualized line starting with "YEAR", ignoring case.
            while (!s.ToUpper().StartsWith("YEAR"))
            {
                s = this.sAnnualized[i].Trim();
                i++;
            }

            string[] sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < 8; j++)
            {
                this.dataGridViewAnnual.Columns[j].HeaderText = sWords[j];
            }

            s = this.sAnnualized[i].Trim();
            i++;
            sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Headers for columns 8 to 14 come from the first 7 words of the second header line.
            // That line needs at least 7 words.
            for (int j = 8; j < 15; j++)
            {
                this.dataGridViewAnnual.Columns[j].HeaderText = sWords[j - 8];
            }

            int k = 0;
            // The loop starts with the second header line itself. Only lines with at least 15
            // words become rows, so short lines such as that header are skipped, and k counts only
            // the rows actually added.
            while (s != "")
            {
                sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (sWords.Length > 14)
                {
                    this.dataGridViewAnnual.Rows.Add();
                    for (int j = 0; j < 15; j++)
                    {
                        this.dataGridViewAnnual.Rows[k].Cells[j].Value = sWords[j];
                    }
                    k++;
                }
                if (i < this.sAnnualized.Count) s = this.sAnnualized[i].Trim();
                else s = "";
                i++;
            }
        }

        /// <summary>
        /// Fill month grid
        /// </summary>
        private void FillMonthGrid()
        {
            //fill annualized statistics for month
            this.dataGridViewMonth.Rows.Clear();
            // Seven columns. The "MONTH" header line and every data row up to the next blank line
            // must each have at least 7 words.
            this.dataGridViewMonth.ColumnCount = 7;
            this.dataGridViewMonth.Columns[0].Width = 100;
            int i = 0;
            string s = "";
            // Searches from the start of the annualized block, independently of the other
            // annualized fills, for the first line starting with "MONTH".
            while (!s.ToUpper().StartsWith("MONTH"))
            {
                s = this.sAnnualized[i].Trim();
                i++;
            }

            string[] sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < 7; j++)
            {
                this.dataGridViewMonth.Columns[j].HeaderText = sWords[j];
            }

            s = this.sAnnualized[i].Trim();
            i++;
            int k = 0;
            while (s != "")
            {
                sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                this.dataGridViewMonth.Rows.Add();
                for (int j = 0; j < 7; j++)
                {
                    this.dataGridViewMonth.Rows[k].Cells[j].Value = sWords[j];
                }
                // The table must be followed by a blank line inside the stored block; there is no
                // bounds check, unlike the year table.
                s = this.sAnnualized[i].Trim();
                i++;
                k++;
            }
        }

        /// <summary>
        ///  Fill weekday grid
        /// </summary>
        private void FillWeekDayGrid()
        {
            //fill annualized statistics for weekday
            this.dataGridViewWeekday.Rows.Clear();
            // Six columns. The "WEEKDAY" header line and each following row must have at least 6
            // words.
            this.dataGridViewWeekday.ColumnCount = 6;
            this.dataGridViewWeekday.Columns[0].Width = 100;
            int i = 0;
            string s = "";
            while (!s.ToUpper().StartsWith("WEEKDAY"))
            {
                s = this.sAnnualized[i].Trim();
                i++;
            }
            string[] sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < 6; j++)
            {
                this.dataGridViewWeekday.Columns[j].HeaderText = sWords[j];
            }
            

            s = this.sAnnualized[i].Trim();
            i++;
            int k = 0;
            while (s != "")
            {
                sWords = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                this.dataGridViewWeekday.Rows.Add();
                for (int j = 0; j < 6; j++)
                {
                    this.dataGridViewWeekday.Rows[k].Cells[j].Value = sWords[j];
                }
                // Reads up to the blank line that ReadInput keeps inside the annualized block
                // after this table.
                s = this.sAnnualized[i].Trim();
                i++;
                k++;
            }
        }

        /// <summary>
        /// Fill grid for Meta Data
        /// </summary>
        private void FillMetaDataGrid()
        {
            this.dataGridViewMetaData.Rows.Clear();
            this.dataGridViewMetaData.ColumnCount = 2;
            this.dataGridViewMetaData.Columns[0].Width = 200;
            this.dataGridViewMetaData.Columns[1].Width = 400;
            this.dataGridViewMetaData.Columns[0].HeaderText = "Parameter";
            this.dataGridViewMetaData.Columns[1].HeaderText = "Value";
            var i = 0;

            // Each line is split on '='. Two parts give a name and a value. Three parts keep the
            // second '=' inside the value. Lines with no '=' or more than two are skipped. For
            // example, "a = b = c" gives "a" and "b = c".
            foreach (string s in sMetaData)
            {
                string[] sWords = s.Split(new char[] { '=' });
                if (sWords.Length == 2)
                {
                    this.dataGridViewMetaData.Rows.Add();
                    this.dataGridViewMetaData.Rows[i].Cells[0].Value = sWords[0].Trim();
                    this.dataGridViewMetaData.Rows[i].Cells[1].Value = sWords[1].Trim();
                    // The row counter moves only when a row was added, so skipped lines leave no
                    // gaps in the grid.
                    i++;
                }
                else if (sWords.Length == 3)
                {
                    this.dataGridViewMetaData.Rows.Add();
                    this.dataGridViewMetaData.Rows[i].Cells[0].Value = sWords[0].Trim();
                    this.dataGridViewMetaData.Rows[i].Cells[1].Value = sWords[1].TrimStart() + "=" + sWords[2].TrimEnd();
                    i++;
                }

            }
        }

        /// <summary>
        /// Convert list of strings to one long string with carriage returns
        /// </summary>
        private string ListToText(List<string> sList)
        {
            string s = "";
            // Every line, including the last, is followed by a carriage return and line feed. An
            // empty list gives an empty string.
            foreach (string line in sList) s += line + "\r\n";
            return s;
        }

        private string ListToText(List<List<string>> sLists)
        {
            // Joins all inner lists in order into one block, each line followed by a line break.
            string s = "";
            foreach (List<string> sList in sLists)
            {
                foreach (string line in sList) s += line + "\r\n";
            }
            return s;
        }

        /// <summary>
        /// Initialize data by station
        /// </summary>
        private void InitializeData()
        {
            // Runs before every read. The station list and the combo box are cleared together, so
            // their indexes stay in step.
            this.sInputFile = "";
            this.sStations = new List<string>();
            this.comboBoxStation.Items.Clear();
            // Resetting the counter makes the first station heading of the new file skip the store
            // of earlier lists.
            this.iCount = 0;
            this.sDryPreceding = new List<string>();
            this.sMetaData = new List<string>();
            this.sLargestStorms = new List<string>();
            this.sFrequencyAnalysis = new List<string>();
            this.sMetaData2 = new List<string>();
            this.sAnnualized = new List<string>();
            this.sNotes = new List<string>();
            this.sHourDurations = new List<List<string>>();
            this.dgvHourDurations = new List<DataGridView>();
            // The per-station lists start empty and are filled in station order during the read,
            // so index i means the same station as sStations[i].
            this.sDryPrecedingList = new List<List<string>>();
            this.sMetaDataList = new List<List<string>>();
            this.sLargestStormsList = new List<List<string>>();
            this.sFrequencyAnalysisList = new List<List<string>>();
            this.sMetaData2List = new List<List<string>>();
            this.sAnnualizedList = new List<List<string>>();
            this.sNotesList = new List<List<string>>();
            this.sHourDurationsList = new List<List<List<string>>>();
        }

        /// <summary>
        /// Attached to labelFrequencyAnalysis.Click in InitializeComponent; its body is empty, so
        /// clicks have no effect.
        /// </summary>
        private void labelFrequencyAnalysis_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handling when a new station is picked from the dropdown box
        /// </summary>
        private void comboBoxStation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the combo box is cleared or has no selection, and that case
            // is ignored.
            int i = this.comboBoxStation.SelectedIndex;
            if (i > -1)
            {
                this.labelStation.Text = this.sStations[i];
                this.Text = "Statistics for station " + this.sStations[i];
                // Only references are swapped, so FillGrids and later fills read the stored
                // station lists directly.
                this.sDryPreceding = sDryPrecedingList[i];
                this.sMetaData = sMetaDataList[i];
                this.sLargestStorms = sLargestStormsList[i];
                this.sFrequencyAnalysis = sFrequencyAnalysisList[i];
                this.sMetaData2 = sMetaData2List[i];
                this.sAnnualized = sAnnualizedList[i];
                this.sNotes = sNotesList[i];
                this.sHourDurations = sHourDurationsList[i];
                // Refills every grid, including rebuilding the stacked duration grids, for the
                // chosen station.
                FillGrids();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Graph the annualized histogram statistics
        /// </summary>
        private void Graph_Annualized_Histogram()
        {
            // x-axis: annual discharge or month or hour or weekday
            // y-axis: measure of central tendency. One series for every month or one series for every year

            int iType = 8; ; // 2=hour,3=month,4=weekday,8=annual,
            // RowCount minus 1 leaves out the grid's empty new-row line at the bottom.
            int nYears = this.dataGridViewAnnual.RowCount - 1;
            // With iType 8 and 15 columns, the bins are columns 8 to 14, so nBins is 7.
            int nBins = 15 - iType;
            string[] sBins = new string[nBins];
            sBins.Initialize();
            double[,] dData = new double[nYears, nBins];
            dData.Initialize();
            string[] sYears = new string[nYears];
            sYears.Initialize();
            for (int j = 0; j < nBins; j++)
            {
                // Bin labels are the grid's column header texts, which FillAnnualGrid took from
                // the second header line.
                string sBin = this.dataGridViewAnnual.Columns[iType + j].HeaderText;
                sBins[j] = sBin;
            }
            for (int i = 0; i < nYears; i++)
            {
                sYears[i] = this.dataGridViewAnnual.Rows[i].Cells[0].Value.ToString();
                for (int j = 0; j < nBins; j++)
                {
                    string s = this.dataGridViewAnnual.Rows[i].Cells[j + iType].Value.ToString();
                    // Each cell's text is parsed with the current culture's number format.
                    dData[i, j] = Convert.ToDouble(s);
                }
            }
            // get title
            string sTitle = "Annualized";
            //Set title
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            // Add a Series to the Chart
            this.IDFChart.Series.Clear();
            ChartArea a = this.IDFChart.ChartAreas.FindByName("Default");
            this.IDFChart.Titles.Clear();
            this.IDFChart.Titles.Add(title);
            a.AxisX.Title = "Histogram Bin";
            a.AxisY.Title = "Count";
            Legend legend = this.IDFChart.Legends.FindByName("Legend1");
            legend.Title = "Year";

            // The loop runs once, for the last grid row only, so just that row is plotted.
            for (int i = nYears - 1; i < nYears; i++)
            {
                Series s = new Series();
                s.BorderColor = Color.Black;
                s.ChartArea = "Default";
                s.ChartType = SeriesChartType.Line;
                s.Color = Color.Blue;
                s.Legend = "Legend1";
                s.Name = sYears[i];
                s.ShadowColor = Color.Black;
                s.XValueType = ChartValueType.Double;
                s.YValueType = ChartValueType.Double;
                // This later assignment replaces the Line type set above, so the series is drawn
                // as columns.
                s.ChartType = SeriesChartType.Column;
                this.IDFChart.Series.Add(s);
                s.Points.Clear();
                for (int j = 0; j < sBins.Length; j++)
                {
                    // The X values are strings, so the points are placed as category labels in bin
                    // order.
                    s.Points.AddXY(sBins[j], dData[i, j]);
                }
            }

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();

            // Rescale the x axis
            a.RecalculateAxesScale();

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();
        }

        // Graph the annualized histogram statistics
        private void Graph_Annualized_Histogram(string sYear)
        {
            // x-axis: annual discharge or month or hour or weekday
            // y-axis: measure of central tendency. One series for every month or one series for every year

            int iType = 8; ; // 2=hour,3=month,4=weekday,8=annual,
            int nYears = this.dataGridViewAnnual.RowCount - 1;
            int nBins = 15 - iType;
            string[] sBins = new string[nBins];
            sBins.Initialize();
            double[,] dData = new double[nYears, nBins];
            dData.Initialize();
            string[] sYears = new string[nYears];
            sYears.Initialize();
            // The largest value across all years and bins, used below as a fixed Y-axis maximum so
            // every year is drawn on the same scale.
            double dMax = 0;
            for (int j = 0; j < nBins; j++)
            {
                string sBin = this.dataGridViewAnnual.Columns[iType + j].HeaderText;
                sBins[j] = sBin;
            }
            for (int i = 0; i < nYears; i++)
            {
                // The row label from column 0 is what the year picker lists and what sYear is
                // matched against.
                sYears[i] = this.dataGridViewAnnual.Rows[i].Cells[0].Value.ToString();
                for (int j = 0; j < nBins; j++)
                {
                    string sValue = this.dataGridViewAnnual.Rows[i].Cells[j + iType].Value.ToString();
                    double d = Convert.ToDouble(sValue);
                    if (d > dMax) dMax = d;
                    dData[i, j] = d;
                }
            }
            // An empty argument comes from the Graph It button. It fills the year picker with
            // every row label and starts with "Mean".
            if (sYear == "")
            {
                this.comboBoxYearPicker.Items.Clear();
                for (int i = 0; i < nYears; i++)
                {
                    this.comboBoxYearPicker.Items.Add(sYears[i]);
                }
                this.comboBoxYearPicker.Text = "Mean";
                sYear = "Mean";
            }

            // get title
            string sTitle = "Annualized";
            //Set title
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            // Add a Series to the Chart
            this.IDFChart.Series.Clear();
            ChartArea a = this.IDFChart.ChartAreas.FindByName("Default");
            this.IDFChart.Titles.Clear();
            this.IDFChart.Titles.Add(title);
            a.AxisX.Title = "Histogram Bin";
            a.AxisY.Title = "Count";
            Legend legend = this.IDFChart.Legends.FindByName("Legend1");
            legend.Title = "Year";

            Series s = new Series();
            s.BorderColor = Color.Black;
            s.ChartArea = "Default";
            s.Color = Color.Blue;
            s.Legend = "Legend1";
            s.ShadowColor = Color.Black;
            s.XValueType = ChartValueType.Double;
            s.YValueType = ChartValueType.Double;
            s.ChartType = SeriesChartType.Column;
            for (int i = 0; i < nYears; i++)
            {
                // Plots the first row whose label equals sYear exactly. If no row matches, the
                // column series is never added to the chart.
                if (sYear == sYears[i])
                {
                    s.Name = sYears[i];
                    this.IDFChart.Series.Add(s);
                    s.Points.Clear();
                    for (int j = 0; j < sBins.Length; j++)
                    {
                        s.Points.AddXY(sBins[j], dData[i, j]);
                    }
                    break;
                }
            }
        
            // For any year other than "Mean", the last row is drawn over the chosen year as a
            // second series, so the two can be compared.
            if (sYear.ToUpper() != "MEAN")
            {
                Series s2 = new Series();
                s2.BorderColor = Color.Black;
                s2.ChartArea = "Default";

                // Drawn as a box-plot series in black, over the blue columns of the chosen year.
                s2.ChartType = SeriesChartType.BoxPlot;
                s2.Color = Color.Black;
                s2.Legend = "Legend1";
                int i = nYears - 1; //mean values for all years in last row
                s2.Name = sYears[i]; 
                s2.ShadowColor = Color.Black;
                s2.XValueType = ChartValueType.Double;
                s2.YValueType = ChartValueType.Double;
                this.IDFChart.Series.Add(s2);
                s2.Points.Clear();
                for (int j = 0; j < sBins.Length; j++)
                {
                    s2.Points.AddXY(sBins[j], dData[i, j]);
                }
                s2.BorderColor = Color.Black;
             }
            else
            {
                // When "Mean" itself is chosen, only its column series is shown, recoloured black.
                s.Color = Color.Black;
            }

            // Rescale the y axis
            a.AxisY.Maximum = dMax;
          
            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();

            // Rescale the x axis
            a.RecalculateAxesScale();

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();
        }

        /// <summary>
        /// Graph depth vs. recurrence
        /// </summary>
        private void Graph_Largest_Events()
        {
            // x-axis: ARI
            // y-axis:depth
            int nEvents = this.dataGridViewLargestEvents.RowCount - 1;
            // One point per grid row. RowCount minus 1 leaves out the grid's empty new-row line.
            double[] dARI = new double[nEvents]; //recurrence interval
            dARI.Initialize();
            double[] dDepth = new double[nEvents];
            dDepth.Initialize();
            string sSeries = "Largest Events";
            for (int i = 0; i < nEvents; i++)
            {
                // Column 0 gives the X value and column 2 the Y value of each event.
                string sValue = this.dataGridViewLargestEvents.Rows[i].Cells[0].Value.ToString();
                dARI[i] = Convert.ToDouble(sValue);
                sValue = this.dataGridViewLargestEvents.Rows[i].Cells[2].Value.ToString();
                dDepth[i] = Convert.ToDouble(sValue);
            }
            //Set title
            string sTitle = "Largest Events Depth - Recurrence";
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            // Add a Series to the Chart
            this.IDFChart.Series.Clear();
            ChartArea a = this.IDFChart.ChartAreas.FindByName("Default");
            this.IDFChart.Titles.Clear();
            this.IDFChart.Titles.Add(title);
            a.AxisX.Title = "Recurrence Interval (years)";
            a.AxisY.Title = "Depth (inches)";
            // NaN puts the Y maximum back on automatic, undoing the fixed maximum set by the
            // annualized histogram.
            a.AxisY.Maximum = Double.NaN;
            Legend legend = this.IDFChart.Legends.FindByName("Legend1");
            legend.Title = "Depth - Recurrence";

            Series s = new Series();
            s.BorderColor = Color.Black;
            s.ChartArea = "Default";
            s.ChartType = SeriesChartType.Line;
            // Index 0 picks the first palette entry, black.
            s.Color = GetColor(0, 1);
            s.Legend = "Legend1";
            s.Name = sSeries;

            s.ShadowColor = Color.Black;
            s.XValueType = ChartValueType.Double;
            s.YValueType = ChartValueType.Double;
            this.IDFChart.Series.Add(s);
            s.Points.Clear();
            for (int i = 0; i < dARI.Length; i++)
            {
                s.Points.AddXY(dARI[i], dDepth[i]);
            }

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();

            //Rescale the x axis
            a.RecalculateAxesScale();

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();
        }

        /// <summary>
        /// Graph depth v. duration with duration on x axis and depth on y, one series per recurrence interval
        /// </summary>
        private void Graph_Depth_Duration_by_Recurrence()
        {
            // x-axis: duration hours
            // y-axis:depth

            int iStart = 4;
            // Columns 4 to 12 of the frequency grid become the series, so nY is 9.
            int nY = 13 - iStart;
            // Minus 2 leaves out the empty new-row line and the first data row, because reading
            // starts at Rows[i + 1].
            int nX = this.dataGridViewFreqAnal.RowCount - 2;
            double[] dDur = new double[nX];
            dDur.Initialize();
            double[,] dDepth = new double[nY, nX];
            dDepth.Initialize();
            string[] sSeries = new string[nY];
            sSeries.Initialize();

            //Set title
            string sTitle = "Depth - Duration - Recurrence";
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            for (int j = 0; j < nY; j++)
            {
                // Each series is named after its column header, which FillFreqAnalGrid took from
                // the header line of the file.
                sSeries[j] = this.dataGridViewFreqAnal.Columns[j + iStart].HeaderText;
                for (int i = 0; i < nX; i++)
                {
                    // The durations in column 0 are read again for every series and give the same
                    // shared X values each time.
                    string s = this.dataGridViewFreqAnal.Rows[i + 1].Cells[0].Value.ToString();
                    dDur[i] = Convert.ToDouble(s);
                    s = this.dataGridViewFreqAnal.Rows[i + 1].Cells[j + iStart].Value.ToString();
                    dDepth[j, i] = Convert.ToDouble(s);
                }
            }
            // Add a Series to the Chart
            this.IDFChart.Series.Clear();
            ChartArea a = this.IDFChart.ChartAreas.FindByName("Default");
            this.IDFChart.Titles.Clear();
            this.IDFChart.Titles.Add(title);
            a.AxisX.Title = "Duration (hours)";
            a.AxisY.Title = "Depth (inches)";
            a.AxisY.Maximum = Double.NaN;
            Legend legend = this.IDFChart.Legends.FindByName("Legend1");
            legend.Title = "Recurrence Interval (years)";

            for (int k = 0; k < nY; k++)
            {
                Series s = new Series();
                s.BorderColor = Color.Black;
                s.ChartArea = "Default";
                s.ChartType = SeriesChartType.Line;
                // The palette has 9 entries, which matches the 9 series drawn here.
                s.Color = GetColor(k, nY);
                s.Legend = "Legend1";
                s.Name = sSeries[k];
                s.ShadowColor = Color.Black;
                s.XValueType = ChartValueType.Double;
                s.YValueType = ChartValueType.Double;
                this.IDFChart.Series.Add(s);
                s.Points.Clear();
                for (int i = 0; i < dDur.Length; i++)
                {
                    s.Points.AddXY(dDur[i], dDepth[k, i]);
                }
            }

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();

            //Rescale the x axis
            a.RecalculateAxesScale();

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();            
        }

        /// <summary>
        /// Get a color for a line
        /// </summary>
        /// <param name="i">index of the series</param>
        /// <param name="nSeries">number of series identified</param>
        /// <returns>a color from a list of 9 colors</returns>
        /// <remarks>color is selected by the index of the series</remarks>
        private Color GetColor(int i, int nSeries)
        {
            Color c = new Color();
            double d = Convert.ToDouble(i) / Convert.ToDouble(nSeries);

            Color[] colors = { Color.Black, Color.LightGreen, Color.Blue, Color.Red, Color.LightBlue, Color.Magenta, Color.DarkGreen, Color.DarkBlue, Color.DarkRed };

            // The result depends only on i: i = 0 gives Black, and i = 3 gives Red.
            c = colors[i];
            return c;
        }

        /// <summary>
        /// Graph depth v. recurrence with recurrence on x axis and depth on y, one series per duration
        /// </summary>
        private void Graph_Depth_Recurrence_by_Duration()
        {
            // x-axis: recurrence interval
            // y-axis:depth
            int nY = this.dgvHourDurations.Count;
            // The first duration grid's row count, minus its empty new-row line, sets how many
            // points each series gets.
            DataGridView dgv = dgvHourDurations[0];
            int nX = dgv.RowCount - 1;
            double[,] dARI = new double[nY, nX]; //recurrence interval
            dARI.Initialize();
            double[,] dDepth = new double[nY, nX];
            dDepth.Initialize();
            string[] sSeries = new string[nY];
            sSeries.Initialize();

            //Set title
            string sTitle = "Depth - Recurrence - Duration";
            Title title = new Title();
            title.Font = new Font("Arial", 11);
            title.Text = sTitle;

            for (int i = 0; i < nY; i++)
            {
                dgv = dgvHourDurations[i];
                // The series name comes from the Tag that FillLargestXGrids set to the table
                // heading.
                sSeries[i] = dgv.Tag.ToString();
                // Using the smaller count keeps the reads inside grids that have fewer rows than
                // the first one.
                int n = Math.Min(nX, dgv.RowCount - 1);
                for (int j = 0; j < n; j++)
                {
                    string s = dgv.Rows[j].Cells[0].Value.ToString();
                    dARI[i, j] = Convert.ToDouble(s);
                    s = dgv.Rows[j].Cells[2].Value.ToString();
                    dDepth[i, j] = Convert.ToDouble(s);
                }
            }
            // Add a Series to the Chart
            this.IDFChart.Series.Clear();
            ChartArea a = this.IDFChart.ChartAreas.FindByName("Default");
            this.IDFChart.Titles.Clear();
            this.IDFChart.Titles.Add(title);
            a.AxisX.Title = "Recurrence Interval (years)";
            a.AxisY.Title = "Depth (inches)";
            // Puts the Y maximum back on automatic after any fixed maximum from the histogram.
            a.AxisY.Maximum = Double.NaN;
            Legend legend = this.IDFChart.Legends.FindByName("Legend1");
            legend.Title = "Duration (hours)";

            for (int k = 0; k < nY; k++)
            {
                Series s = new Series();
                s.BorderColor = Color.Black;
                s.ChartArea = "Default";
                s.ChartType = SeriesChartType.Line;
                s.Color = GetColor(k, nY);
                s.Legend = "Legend1";
                s.Name = sSeries[k];
                s.ShadowColor = Color.Black;
                s.XValueType = ChartValueType.Double;
                s.YValueType = ChartValueType.Double;
                this.IDFChart.Series.Add(s);
                s.Points.Clear();
                for (int i = 0; i < nX; i++)
                {
                    s.Points.AddXY(dARI[k, i], dDepth[k, i]);
                }
            }

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();

            //Rescale the x axis
            a.RecalculateAxesScale();

            // Make it refresh
            IDFChart.Invalidate();
            IDFChart.Update();
        }

        private void comboBoxYearPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection of -1, for example after Items.Clear, is ignored; any other choice
            // redraws the histogram for that row label.
            if (this.comboBoxYearPicker.SelectedIndex > -1)
            {
                Graph_Annualized_Histogram(this.comboBoxYearPicker.SelectedItem.ToString());
            }
        }

        private void frmGraphIDF_Load(object sender, EventArgs e)
        {
            // Removes the last tab page, the graph page added last in InitializeComponent, so the
            // chart is only shown through the Graph It dialog.
            this.tabControl1.TabPages.RemoveAt(this.tabControl1.TabPages.Count - 1);
        }

        private void btnGraphIt_Click(object sender, EventArgs e)
        {
            Form frm = new Form();
            // Adding the chart and year picker to the new form moves them out of their current
            // parent, since a control has only one parent.
            frm.ClientSize = this.IDFChart.Size;
            frm.Controls.Add(this.IDFChart);
            frm.Controls.Add(this.comboBoxYearPicker);
            this.comboBoxYearPicker.BringToFront();
            frm.Refresh();
            // The year picker is hidden by default; only the annualized tab shows it again.
            this.comboBoxYearPicker.Visible = false;
            // The Info tab draws nothing, and the check at the end also keeps the dialog from
            // opening for it.
            if (this.tabControl1.SelectedTab == this.tabPage1)
            {
            }
            else if (this.tabControl1.SelectedTab == this.tabPage2)
            {
                // The Misc, Notes and Footer tabs return before the dialog is shown, so no graph
                // opens for them.
                return;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage3)
            {
                this.comboBoxYearPicker.Visible = true;
                Graph_Annualized_Histogram("");
            }
            else if (this.tabControl1.SelectedTab == this.tabPage4)
            {
                return;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage5)
            {
                Graph_Largest_Events();
            }
            else if (this.tabControl1.SelectedTab == this.tabPage6)
            {
                Graph_Depth_Recurrence_by_Duration();
            }
            else if (this.tabControl1.SelectedTab == this.tabPage7)
            {
                Graph_Depth_Duration_by_Recurrence();
            }
            else if (this.tabControl1.SelectedTab == this.tabPage8)
            {
                return;
            }
            // Opens the chart as a modal dialog after the chosen graph method has filled it.
            if (this.tabControl1.SelectedTab != this.tabPage1)
            {
                frm.ShowDialog();
            }
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hidden first, then shown only for tabs 3, 5, 6 and 7, the tabs for which
            // btnGraphIt_Click draws a graph.
            this.btnGraphIt.Visible = false;
            if (this.tabControl1.SelectedTab == this.tabPage1)
            {
            }
            else if (this.tabControl1.SelectedTab == this.tabPage2)
            {
                return;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage3)
            {
                this.btnGraphIt.Visible = true;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage4)
            {
                return;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage5)
            {
                this.btnGraphIt.Visible = true;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage6)
            {
                this.btnGraphIt.Visible = true;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage7)
            {
                this.btnGraphIt.Visible = true;
            }
            else if (this.tabControl1.SelectedTab == this.tabPage8)
            {
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Releases the form's own handles after the component container has been disposed.
            base.Dispose(disposing);
        }

        Label labelInputFile;
        Label labelStation;
        Label labelDryPreceding;
        Label labelMetaData;
        Label labelRainStatsFilename;
        Label labelLargestStorms;
        Label labelFrequencyAnalysis;
        Label labelMetaData2;
        TabControl tabControl1;
        /// <summary>
        /// The tabs in order are Info, Misc, Annualized, Notes, Largest Events, Largest x Hour
        /// Duration Totals, Frequency Estimates and Footer, as set in InitializeComponent.
        /// </summary>
        TabPage tabPage1;
        TabPage tabPage2;
        TabPage tabPage3;
        TabPage tabPage4;
        TabPage tabPage5;
        TabPage tabPage6;
        TabPage tabPage7;
        TabPage tabPage8;
        Label labelAnnualized;
        Label labelNotes;
        /// <summary>
        /// Caption of the first duration table. FillLargestXGrids keeps it and the designer grid,
        /// and disposes the other controls on that tab.
        /// </summary>
        Label labelLargestX;
        private DataGridView dataGridViewMetaData;
        private DataGridView dataGridViewAnnual;
        private DataGridView dataGridViewMonth;
        private DataGridView dataGridViewWeekday;
        private DataGridView dataGridViewLargestEvents;
        /// <summary>
        /// Serves as the template for the added duration grids, which copy its size, anchor and
        /// position offsets.
        /// </summary>
        private DataGridView dataGridViewHourDuration;
        private DataGridView dataGridViewFreqAnal;
        private DataGridView dataGridViewHour;
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox comboBoxStation;
        private TabPage tabPageGraph;
        /// <summary>
        /// Its chart area "Default" and legend "Legend1" are created in InitializeComponent, and
        /// every graph method looks them up by those names.
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.Chart IDFChart;
        /// <summary>
        /// Moves with the chart into the Graph It dialog and is made visible there only for the
        /// annualized histogram.
        /// </summary>
        private ComboBox comboBoxYearPicker;
        private Button btnGraphIt;
        private Button btnClose;
        private HelpProvider helpProvider1;
        public ToolTip tt;
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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

/*
 * Lets the user pick a gage file, previews its rows in a list view, and imports it into an Access
 * database over OleDb or into SQL Server. Mode_Type ("Rain" or "Flow") has to be set before the
 * form loads, because SetRadioButtons and the preview both branch on it. Each browse sets Mode
 * from the radio buttons and fills the list view. For rain text files, the browse also guesses the
 * 1-based station, date and value columns into the up-down controls. Run passes those numbers, the
 * Overwrite box and the mode strings to an Access loader or to SQLServerGageDataLoader. The Access
 * loaders skip lines starting with ";" and run one parameterized insert per data line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NetStorm.DataAccessLayer;

namespace NetStorm
{
    /// <summary>
    /// The form's state is split between the private mode strings and its controls: the radio
    /// buttons, the up-down column pickers and textBoxID all feed the import on Run.
    /// </summary>
    public class frmReadGageData : Form
    {
        private IContainer components;
        public Button btnRun;
        public Button btnClose;
        public GroupBox FraMinFile;
        public Button btnBrowse;
        public TextBox txtDataFile;
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// The Header option stands for gage definitions and the Data option for gage time series.
        /// Which one is checked decides Mode on each browse and, for SQL Server, which loader
        /// overload Run calls.
        /// </summary>
        private RadioButton radioButtonHeader;
        private RadioButton radioButtonData;
        /// <summary>
        /// Hidden in the designer, so it can only be checked from code; ReadModeOption is its only
        /// reader here.
        /// </summary>
        private RadioButton radioButtonNetStorm;
        private CheckBox checkBoxOverwrite;
        private ListView listView1;
        private Label labelStatus;
        /// <summary>
        /// Holds the station or gage ID. It is filled from ";" comment lines during the preview or
        /// typed by the user, and is used when data rows carry no ID column of their own.
        /// </summary>
        private TextBox textBoxID;
        private Label labelID;
        /// <summary>
        /// The three up-down controls hold 1-based column numbers, with 0 meaning "not set". They
        /// are passed unchanged as idxStation, idxDate and idxValue to the loaders on Run.
        /// </summary>
        private NumericUpDown numericUpDownID;
        private Label labelIDCol;
        private Label labelDateCol;
        private NumericUpDown numericUpDownDate;
        private NumericUpDown numericUpDownValue;
        private Label labelValueCol;
        /// <summary>
        /// Hosts the three column pickers. It is shown only by the rain text preview and hidden
        /// again at the start of every preview.
        /// </summary>
        private Panel panelColumns;


        /// <summary>
        /// Either "HeaderText" or "DataText" once a file has been browsed; empty before that. An
        /// empty Mode with Mode_Type "Flow" sends an Access import to the time-series loader, since
        /// only "HeaderText" selects the gage-definition loader.
        /// </summary>
        private string _Mode = "";
        /// <summary>
        /// Set by the caller. Any value other than "Flow" makes LoadTextIntoMSAccess use the rain
        /// loader. A non-CSV file is previewed only for "Rain" and, when Mode is "DataText",
        /// "Flow".
        /// </summary>
        private string _Mode_Type = "";
        private string _Station = "";

        public string Mode_Type
        {
            get => _Mode_Type;
            set
            {
                _Mode_Type = value;
                // Only "Rain" changes the caption; setting any other value afterwards leaves the
                // caption as it was.
                if (_Mode_Type == "Rain")
                    Text = "Read Raingage Data";
            }
        }

        public string Mode
        {
            get => _Mode;
            set => _Mode = value;
        }

        /// <summary>
        /// The setter writes through to textBoxID. Because of this, a station found by the preview
        /// appears in the text box, and from there it can become the ID sent on Run.
        /// </summary>
        public string sStation
        {
            get => _Station;
            set
            {
                _Station = value;
                textBoxID.Text = _Station;
            }
        }

        /// <summary>
        /// Checks the buttons in a fixed order and returns the tag of the first checked one, or an
        /// empty string when none is checked.
        /// </summary>
        public string ReadModeOption
        {
            get
            {
                string readModeOption = "";
                if (radioButtonHeader.Checked)
                    readModeOption = "HeaderText";
                else if (radioButtonData.Checked)
                    readModeOption = "DataText";
                else if (radioButtonNetStorm.Checked)
                    readModeOption = "NetStorm";
                return readModeOption;
            }
        }

        /// <summary>
        /// Read at call time, so a change to the check box after browsing still counts on Run.
        /// </summary>
        public bool Overwrite => checkBoxOverwrite.Checked;

        /// <summary>
        /// Taken straight from the text box, so a path typed or pasted in, without browsing, is
        /// also what Run imports.
        /// </summary>
        public string DataFilename => txtDataFile.Text;

        public frmReadGageData() => this.InitializeComponent();
        /// <summary>
        /// A cancelled dialog changes nothing. When neither radio button is checked, Mode becomes
        /// "HeaderText". The preview then loads at most its default of 1000 rows.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            this.txtDataFile.Text = this.openFileDialog1.FileName;
            if (this.radioButtonData.Checked)
                this._Mode = "DataText";
            else
                this._Mode = "HeaderText";
            LoadTextIntoListView(this.txtDataFile.Text, listView1, _Mode, _Mode_Type);
           
         }


        /// <summary>
        /// Returns the first word after "STATION" in a comment line, matched without regard to
        /// case. For example, "; Station RG1 data" finds the word at index 2, takes the text from
        /// index 10 ("RG1 data") and returns "RG1". The split also breaks on tabs and "&amp;".
        /// </summary>
        public static string GetStationNameFromCommentLine(string sLine)
        {
            string nameFromCommentLine = "";
            int startIndex = sLine.ToUpper().IndexOf("STATION");
            // The test is greater than zero, not zero or more, so a line that begins with the word
            // itself yields an empty string.
            if (startIndex > 0)
            {
                // Adding 8 skips the seven letters of the word plus the one character after it,
                // normally a space.
                nameFromCommentLine = sLine.Substring(startIndex + 8);
                string[] strArray = nameFromCommentLine.Split(new char[3]
                {
          ' ',
          '\t',
          '&'
                }, StringSplitOptions.RemoveEmptyEntries);
                // When only separators follow the word, the raw remainder is returned as it is,
                // and it may be made of blanks.
                if (strArray.Length != 0)
                    nameFromCommentLine = strArray[0];
            }
            return nameFromCommentLine;
        }
        /// <summary>
        /// Removes every double quote, square bracket and single quote anywhere in the value, not
        /// only at its ends. "[Gagenum]" becomes "Gagenum" and "it's" becomes "its".
        /// </summary>
        public static string StripQuotes(string sVal) => sVal.Replace("\"", "").Replace("[", "").Replace("]", "").Replace("'", "");
        
        /// <summary>
        /// Runs a statement with no parameters. It opens the connection when needed and leaves it
        /// open for the caller. The result is the affected row count, or -1 for any exception.
        /// </summary>
        public static int ExecuteNonQuery(
          string sSQL,
          OleDbConnection oCon)
        {
            if (oCon.State != ConnectionState.Open)
                oCon.Open();
            int num = 0;
            try
            {
                num = new OleDbCommand(sSQL, oCon).ExecuteNonQuery();
            }
            catch
            {
                num = -1;
            }
            return num;
        }

        /// <summary>
        /// Binds each value to the next "?" in order; OleDb parameters are positional, so the names
        /// added here play no part. A null value becomes DBNull.Value. Unlike the public overload,
        /// an error is thrown on to the caller.
        /// </summary>
        private static int ExecuteNonQuery(
          string sSQL,
          OleDbConnection oCon,
          params object[] values)
        {
            if (oCon.State != ConnectionState.Open)
                oCon.Open();
            int num = 0;
            try
            {
                OleDbCommand oleDbCommand = new OleDbCommand(sSQL, oCon);
                foreach (object value in values)
                    oleDbCommand.Parameters.AddWithValue("?", value ?? DBNull.Value);
                num = oleDbCommand.ExecuteNonQuery();
            }
            catch
            {
                // A failed insert is not dropped: it goes on to the import's catch, which shows it.
                throw;
            }
            return num;
        }

        /// <summary>
        /// Fills a table from the Access file whose path is stored under the "CS Reporter"/"SWMMDB"
        /// setting. Any failure while connecting or querying is caught, and the table comes back
        /// empty, with no columns.
        /// </summary>
        public static DataTable GetDataTable_MSAccess(string sSQL)
        {
            DataTable dataTable = new DataTable();
            string str = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source = ";
            // The path is appended directly to the provider prefix. The same prefix and setting
            // are built again by each Access loader below for its own connection.
            str += RegistryHelper.GetSetting("CS Reporter", "SWMMDB", "");
          
            try
            {
                new OleDbDataAdapter(sSQL, str).Fill(dataTable);
            }
            catch
            {
            }
            return dataTable;
        }

        /// <summary>
        /// Same pattern as the Access version, but it uses the global SQL Server connection string.
        /// Errors again leave an empty table.
        /// </summary>
        private DataTable GetDataTable_SQLServer(string sSQL)
        {
            DataTable dataTable = new DataTable();          
            string str = Global.SQLServerConnString;
            try
            {
                new SqlDataAdapter(sSQL, str)
                {
                    // CommandTimeout is in seconds, so a select may run for up to three minutes
                    // before it fails.
                    SelectCommand = {
            CommandTimeout = 180
          }
                }.Fill(dataTable);
            }
            catch
            {
            }
            return dataTable;
        }

        private void LoadTextIntoRainGageData_SQLServer(string sFileName, bool boOverwrite)
        {
            string upper = Path.GetExtension(sFileName).ToUpper();
            StreamReader streamReader = new StreamReader(sFileName);
            if (upper == ".CSV")
            {
                try
                {
                    string str = "[Observed_RainData]";
                    this.GetDataTable_SQLServer("Select * from " + str + " Where (1 = -1)");
                }
                catch
                {
                }
                finally
                {
                    streamReader.Close();
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    streamReader.Close();
                }
            }
        }

        private void LoadTextIntoFlowGages_SQLServer(string sFileName, bool boOverwrite)
        {
            string upper = Path.GetExtension(sFileName).ToUpper();
            StreamReader streamReader = new StreamReader(sFileName);
            if (upper == ".CSV")
            {
                try
                {
                }
                finally
                {
                    streamReader.Close();
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    streamReader.Close();
                }
            }
        }

        private void LoadTextIntoFlowGageData_SQLServer(string sFileName, bool boOverwrite)
        {
            string upper = Path.GetExtension(sFileName).ToUpper();
            StreamReader streamReader = new StreamReader(sFileName);
            if (upper == ".CSV")
            {
                try
                {
                }
                finally
                {
                    streamReader.Close();
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    streamReader.Close();
                }
            }
        }

        /// <summary>
        /// Imports rain readings into [RainData] as gage, date/time and inches. For CSV, the three
        /// columns are picked by 0-based position. For text, the fields are split on blanks and
        /// picked by the 1-based column numbers given. Each row inserted is committed on its own,
        /// so rows written before an error stay in the table.
        /// </summary>
        public static void LoadTextIntoRainGageData_MSAccess(
          string sFileName,
          bool boOverwrite,
          int idxStation,
          int idxDate,
          int idxValue)
        {
            string upper = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            string str1 = "[RainData]";
            // The always-false filter returns the table's columns but no rows.
            GetDataTable_MSAccess("Select * from " + str1 + " Where (1 = -1)");
            string str2 = "Insert into " + str1 + " ([Raingagenum], [DateTime], [Inches]) Values (?, ?, ?)";
            OleDbConnection oCon = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source = " + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", ""));
            // One open connection is shared by the optional delete and every insert, and it is
            // closed in the CSV branch's finally block.
            oCon.Open();
            // The delete runs before the file type is checked, so the table is emptied even when
            // the import that follows inserts nothing.
            if (boOverwrite)
                ExecuteNonQuery("Delete * from [RainData]", oCon);
            if (upper == ".CSV")
            {
                try
                {
                    List<string> stringList = new List<string>();
                    string readLine1 = sr.ReadLine();
                    string str3 = "";
                    // If the file ends inside these comment lines, ReadLine returns null, and the
                    // exception that follows is shown by the catch below.
                    while (readLine1.Trim().StartsWith(";"))
                        readLine1 = sr.ReadLine();
                    // The first non-comment line is treated as data when it has a "." or ":" after
                    // its first character, as a time or a decimal value would. In that case the
                    // default header is used and the line is kept as the first row; otherwise the
                    // line is taken as the header, and the data starts on the next line.
                    if (readLine1.IndexOf(".") > 0 || readLine1.IndexOf(":") > 0)
                    {
                        str3 = readLine1;
                        readLine1 = "[Raingagenum],[DateTime],[Inches]";
                    }
                    else
                        str3 = sr.ReadLine();
                    string[] strArray = readLine1.Split(',');
                    foreach (string str4 in strArray)
                        stringList.Add(StripQuotes(str4.Trim()));
                    int[] numArray = new int[3];
                    numArray.Initialize();
                    // A column number of 0 falls back to the fixed layout gage, date, value.
                    // Example: idxStation 0, idxDate 3, idxValue 0 gives the indexes 0, 2, 2.
                    numArray[0] = idxStation > 0 ? idxStation - 1 : 0;
                    numArray[1] = idxDate > 0 ? idxDate - 1 : 1;
                    numArray[2] = idxValue > 0 ? idxValue - 1 : 2;
                    int num2 = 1;
                    bool flag = false;
                    while (!flag)
                    {
                        strArray = str3.Split(',');
                        // A line needs at least three comma-separated fields to be inserted, so a
                        // blank line, which splits into one field, is skipped.
                        if (strArray.Length > 2)
                            ExecuteNonQuery(str2, oCon, StripQuotes(strArray[numArray[0]]), StripQuotes(strArray[numArray[1]]), StripQuotes(strArray[numArray[2]]));
                        // The end is tested after the current line is handled, so the last line is
                        // also inserted.
                        if (sr.EndOfStream)
                            flag = true;
                        else
                            str3 = sr.ReadLine();
                        ++num2;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    sr.Close();
                    if (oCon.State == ConnectionState.Open)
                        oCon.Close();
                }
            }
            else
            {
                // The station carries across rows. When idxStation is below 1 it comes from ";"
                // comment lines; otherwise each row supplies its own.
                string sStation = "";
                try
                {
                    string readLine2 = sr.ReadLine();
                    while (readLine2.Trim().StartsWith(";"))
                    {
                        // The station is taken from comments only when no station column was
                        // chosen.
                        if (idxStation < 1)
                        {
                            string nameFromCommentLine = GetStationNameFromCommentLine(readLine2);
                            if (nameFromCommentLine.Length > 0)
                                sStation = nameFromCommentLine;
                        }
                        readLine2 = sr.ReadLine();
                    }
                    int num3 = 0;
                    bool flag = false;
                    while (!flag)
                    {
                        ++num3;
                        // Runs of spaces or tabs count as one separator because empty fields are
                        // dropped, so the column numbers count only non-empty fields.
                        string[] strArray = readLine2.Split(new char[2]
                        {
              '\t',
              ' '
                        }, StringSplitOptions.RemoveEmptyEntries);
                        if (strArray.Length > 2)
                        {
                            string str5 = "";
                            string str6 = "";
                            if (idxStation > 0)
                                sStation = strArray[idxStation - 1];
                            // Two date layouts are accepted, and both need idxDate of at least 1.
                            // Either field idxDate holds a "/" and the next field a ":", and the
                            // two are joined with a space. Or five separate fields starting at
                            // idxDate are assembled. Example with idxDate 2: fields 2 to 6 become
                            // "f2/f3/f4 f5:f6".
                            if (strArray[idxDate - 1].Contains("/") && strArray[idxDate].Contains(":"))
                                str5 = strArray[idxDate - 1] + " " + strArray[idxDate];
                            else
                                str5 = strArray[idxDate - 1] + "/" + strArray[idxDate] + "/" + strArray[idxDate + 1] + " " + strArray[idxDate + 2] + ":" + strArray[idxDate + 3];
                            // idxValue is 1-based like the other column numbers, so a value of 0
                            // reaches index -1 and ends the import through the catch.
                            str6 = strArray[idxValue - 1];
                            ExecuteNonQuery(str2, oCon, StripQuotes(sStation), StripQuotes(str5), StripQuotes(str6));
                        }
                        if (sr.EndOfStream)
                            flag = true;
                        else
                        {
                            // Comment lines between data rows are skipped here. One that names a
                            // station switches the station for every row after it, which lets one
                            // file hold several gages.
                            readLine2 = sr.ReadLine();
                            while (readLine2.Trim().StartsWith(";"))
                            {
                                if (idxStation < 1)
                                {
                                    string nameFromCommentLine = GetStationNameFromCommentLine(readLine2);
                                    if (nameFromCommentLine.Length > 0)
                                        sStation = nameFromCommentLine;
                                }
                                readLine2 = sr.ReadLine();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Imports gage definitions from a CSV file into [Gages], matching columns by header
        /// name. Non-CSV files are opened and closed without importing.
        /// </summary>
        private void LoadTextIntoFlowGages_MSAccess(
          string sFileName,
          bool boOverwrite,
          int idxStation,
          int idxDate,
          int idxValue)
        {
            // The extension is compared in upper case, so ".csv" and ".CSV" both take the CSV
            // branch.
            string upper = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            string str1 = "[Gages]";
            GetDataTable_MSAccess("Select * from " + str1 + " Where (1 = -1)");
            // The column list has 13 names. The value list appended to it later must produce
            // exactly 13 entries, each a "?" or a null.
            string str2 = "Insert into " + str1;
            string str3 = str2 + " ([Gagenum],[Conduit],[Junction],[Station],[Offset],[Comment],[Interval],";
            string str4 = str3 + "[Plot],[GraphHeader],[ConduitDepth],[RainGagenum],[RainCumulative],[PlotSequence]) ";
            string str5 = str4 + " Values (";
            // The connection comes from the same stored path that GetDataTable_MSAccess reads.
            OleDbConnection oCon = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source = " + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", ""));
            oCon.Open();
            if (boOverwrite)
                ExecuteNonQuery("Delete * from " + str1, oCon);
            if (upper == ".CSV")
            {
                try
                {
                    List<string> stringList = new List<string>();
                    string readLine1 = sr.ReadLine();
                    string str6 = "";
                    // Leading ";" comment lines are skipped before the header test.
                    while (readLine1.Trim().StartsWith(";"))
                        readLine1 = sr.ReadLine();
                    // The same header test as the rain loader. A first line with "." or ":" counts
                    // as data, and the default 13-column header below is put in its place.
                    if (readLine1.IndexOf(".") > 0 || readLine1.IndexOf(":") > 0)
                    {
                        str6 = readLine1;
                        readLine1 = "[Gagenum],[Conduit],[Junction],[Station],[Offset],[Comment],[Interval],";
                        readLine1 += "[Plot],[GraphHeader],[ConduitDepth],[RainGagenum],[RainCumulative],[PlotSequence]";
                    }
                    else
                        str6 = sr.ReadLine();
                    // Header names are trimmed and stripped of quotes and brackets before
                    // matching, so "[Gagenum]" and "Gagenum" both match.
                    string[] strArray = readLine1.Split(',');
                    foreach (string str7 in strArray)
                        stringList.Add(StripQuotes(str7.Trim()));
                    int[] numArray = new int[13];
                    numArray.Initialize();
                    // -1 marks a target column that the header did not name; this is checked for
                    // columns 2 to 12 below.
                    for (int index = 0; index < 13; ++index)
                        numArray[index] = -1;
                    int num2 = 0;
                    foreach (string columnName in stringList)
                    {
                        // Matching ignores case, and "GAGENAME" is accepted as another name for
                        // the gage number column. A name that matches nothing is ignored, but
                        // still uses up a position in the count.
                        if ((columnName.ToUpper() == "GAGENAME") || (columnName.ToUpper() == "GAGENUM"))
                            numArray[0] = num2;
                        else if (columnName.ToUpper() == "CONDUIT")
                            numArray[1] = num2;
                        else if (columnName.ToUpper() == "JUNCTION")
                            numArray[2] = num2;
                        else if (columnName.ToUpper() == "STATION")
                            numArray[3] = num2;
                        else if (columnName.ToUpper() == "OFFSET")
                            numArray[4] = num2;
                        else if (columnName.ToUpper() == "COMMENT")
                            numArray[5] = num2;
                        else if (columnName.ToUpper() == "INTERVAL")
                            numArray[6] = num2;
                        else if (columnName.ToUpper() == "PLOT")
                            numArray[7] = num2;
                        else if (columnName.ToUpper() == "GRAPHHEADER")
                            numArray[8] = num2;
                        else if (columnName.ToUpper() == "CONDUITDEPTH")
                            numArray[9] = num2;
                        else if (columnName.ToUpper() == "RAINGAGENUM")
                            numArray[10] = num2;
                        else if (columnName.ToUpper() == "RAINCUMULATIVE")
                            numArray[11] = num2;
                        else if (columnName.ToUpper() == "PLOTSEQUENCE")
                            numArray[12] = num2;
                        ++num2;
                    }
                    // Starts at 1 because the first data line is already in hand before the loop.
                    int num3 = 1;
                    bool flag = false;
                    while (!flag)
                    {
                        strArray = str6.Split(',');
                        string str8 = str5;
                        List<object> objectList = new List<object>();
                        // A row with two or more fields always binds its gage number and conduit
                        // from the mapped positions.
                        if (strArray.Length > 1)
                        {
                            string str9 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[0]]));
                            str8 = str9 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[1]]));
                        }
                        // Each later column is bound only when the row has more than k fields, the
                        // header named the column, and the stripped value is not empty; otherwise
                        // a literal null goes into the SQL. Example with the default header: the
                        // row "G1,C1,,S1" gives "Values (?,?,null,?,null,...,null)" with three
                        // values.
                        if (strArray.Length > 2 && numArray[2] > -1 && StripQuotes(strArray[numArray[2]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[2]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 3 && numArray[3] > -1 && StripQuotes(strArray[numArray[3]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[3]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 4 && numArray[4] > -1 && StripQuotes(strArray[numArray[4]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[4]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 5 && numArray[5] > -1 && StripQuotes(strArray[numArray[5]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[5]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 6 && numArray[6] > -1 && StripQuotes(strArray[numArray[6]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[6]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 7 && numArray[7] > -1 && StripQuotes(strArray[numArray[7]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[7]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 8 && numArray[8] > -1 && StripQuotes(strArray[numArray[8]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[8]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 9 && numArray[9] > -1 && StripQuotes(strArray[numArray[9]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[9]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 10 && numArray[10] > -1 && StripQuotes(strArray[numArray[10]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[10]]));
                        }
                        else
                            str8 += "null,";
                        if (strArray.Length > 11 && numArray[11] > -1 && StripQuotes(strArray[numArray[11]]).Length > 0)
                        {
                            str8 = str8 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[11]]));
                        }
                        else
                            str8 += "null,";
                        // The last column closes the value list with ")" instead of a comma.
                        if (strArray.Length > 12 && numArray[12] > -1 && StripQuotes(strArray[numArray[12]]).Length > 0)
                        {
                            str8 = str8 + "?)";
                            objectList.Add(StripQuotes(strArray[numArray[12]]));
                        }
                        else
                            str8 += "null)";
                        // The SQL text and the value list grow together: each "?" adds exactly one
                        // value and each "null" adds none. This keeps the positional parameters
                        // aligned with the 13 columns. A line with one field or none, such as a blank
                        // line, is not inserted.
                        if (strArray.Length > 1)
                            ExecuteNonQuery(str8, oCon, objectList.ToArray());
                        if (sr.EndOfStream)
                        {
                            flag = true;
                            // The count includes every line reached. A failed insert throws, so
                            // it is shown only when the end of the file is reached without an
                            // exception.
                            this.labelStatus.Text = "Imported " + num3.ToString() + " rows.";
                        }
                        else
                        {
                            str6 = sr.ReadLine();
                            ++num3;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    sr.Close();
                    if (oCon.State == ConnectionState.Open)
                        oCon.Close();
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Imports gage time series from a CSV file into [GageData], matching its seven columns by
        /// header name. As with the gage loader, non-CSV files are only opened and closed.
        /// </summary>
        private void LoadTextIntoFlowGageData_MSAccess(
          string sFileName,
          bool boOverwrite,
          int idxStation,
          int idxDate,
          int idxValue)
        {
            string upper = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            string str1 = "[GageData]";
            GetDataTable_MSAccess("Select * from " + str1 + " Where (1 = -1)");
            // The statement ends with "Values (", and seven "?" or null entries are added to it
            // for each row.
            string str2 = "Insert into " + str1 + " ([gagenum], [DateTime], [WaterLevel], [ftpersec], [Flowrate], [ErrorFlag], [FileName]) Values (";
            OleDbConnection oCon = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source = " + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", ""));
            oCon.Open();
            if (boOverwrite)
                ExecuteNonQuery("Delete * from " + str1, oCon);
            if (upper == ".CSV")
            {
                try
                {
                    List<string> stringList = new List<string>();
                    string readLine1 = sr.ReadLine();
                    string str3 = "";
                    while (readLine1.Trim().StartsWith(";"))
                        readLine1 = sr.ReadLine();
                    // A first line with "." or ":" is data, and the default header in table order
                    // is used in its place.
                    if (readLine1.IndexOf(".") > 0 || readLine1.IndexOf(":") > 0)
                    {
                        str3 = readLine1;
                        readLine1 = "[gagenum],[DateTime],[WaterLevel],[ftpersec],[Flowrate],[ErrorFlag],[FileName]";
                    }
                    else
                        str3 = sr.ReadLine();
                    string[] strArray = readLine1.Split(',');
                    foreach (string str4 in strArray)
                        stringList.Add(StripQuotes(str4.Trim()));
                    int[] numArray = new int[7];
                    numArray.Initialize();
                    for (int index = 0; index < 7; ++index)
                        numArray[index] = -1;
                    int num2 = 0;
                    foreach (string columnName in stringList)
                    {
                        // Both "DAYTIME" and "DATETIME" map to the date column, and "GAGENAME" to
                        // the gage number column.
                        if ((columnName.ToUpper() == "GAGENAME") || (columnName.ToUpper() == "GAGENUM"))
                            numArray[0] = num2;
                        else if ((columnName.ToUpper() == "DAYTIME") || (columnName.ToUpper() == "DATETIME"))
                            numArray[1] = num2;
                        else if (columnName.ToUpper() == "WATERLEVEL")
                            numArray[2] = num2;
                        else if (columnName.ToUpper() == "FTPERSEC")
                            numArray[3] = num2;
                        else if (columnName.ToUpper() == "FLOWRATE")
                            numArray[4] = num2;
                        else if (columnName.ToUpper() == "ERRORFLAG")
                            numArray[5] = num2;
                        else if (columnName.ToUpper() == "FILENAME")
                            numArray[6] = num2;
                        ++num2;
                    }
                    int num3 = 1;
                    bool flag = false;
                    while (!flag)
                    {
                        strArray = str3.Split(',');
                        string str5 = str2;
                        List<object> objectList = new List<object>();
                        // The gage number and date are always bound for rows with two or more
                        // fields. Columns 2 to 6 become parameters or nulls by the same rule as in
                        // the gage loader.
                        if (strArray.Length > 1)
                        {
                            string str6 = str5 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[0]]));
                            str5 = str6 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[1]]));
                        }
                        if (strArray.Length > 2 && numArray[2] > -1 && StripQuotes(strArray[numArray[2]]).Length > 0)
                        {
                            str5 = str5 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[2]]));
                        }
                        else
                            str5 += "null,";
                        if (strArray.Length > 3 && numArray[3] > -1 && StripQuotes(strArray[numArray[3]]).Length > 0)
                        {
                            str5 = str5 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[3]]));
                        }
                        else
                            str5 += "null,";
                        if (strArray.Length > 4 && numArray[4] > -1 && StripQuotes(strArray[numArray[4]]).Length > 0)
                        {
                            str5 = str5 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[4]]));
                        }
                        else
                            str5 += "null,";
                        if (strArray.Length > 5 && numArray[5] > -1 && StripQuotes(strArray[numArray[5]]).Length > 0)
                        {
                            str5 = str5 + "?,";
                            objectList.Add(StripQuotes(strArray[numArray[5]]));
                        }
                        else
                            str5 += "null,";
                        if (strArray.Length > 6 && numArray[6] > -1 && StripQuotes(strArray[numArray[6]]).Length > 0)
                        {
                            str5 = str5 + "?)";
                            objectList.Add(StripQuotes(strArray[numArray[6]]));
                        }
                        else
                            str5 += "null)";
                        // Each "?" has one matching value in the list, so the positional binding
                        // stays aligned. Rows with fewer than two fields are skipped.
                        if (strArray.Length > 1)
                            ExecuteNonQuery(str5, oCon, objectList.ToArray());
                        if (sr.EndOfStream)
                        {
                            flag = true;
                            // Counts every data line reached, including skipped ones. It is set
                            // only when the loop reaches the end of the file.
                            labelStatus.Text = "Imported " + num3.ToString() + " rows.";
                        }
                        else
                        {
                            str3 = sr.ReadLine();
                            ++num3;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    sr.Close();
                    if (oCon.State == ConnectionState.Open)
                        oCon.Close();
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Used for flow time series matched by gage name. The file path comes from the form's text
        /// box, while the source name is cut from sFileName.
        /// </summary>
        private void LoadTextIntoSQLServer(
          string sFileName,
          string sMode,
          string sMode_Type,
          bool boOverwrite,
          string sGageName)
        {
            SQLServerGageDataLoader gageDataLoader = new SQLServerGageDataLoader();
            gageDataLoader.Mode = sMode;
            gageDataLoader.Mode_Type = sMode_Type;
            gageDataLoader.Filename = this.DataFilename;
            gageDataLoader.Overwrite = this.checkBoxOverwrite.Checked;
            gageDataLoader.Server = Global.SQLServerDataSource;
            gageDataLoader.Database = Global.SQLServerDataBase;
            gageDataLoader.Mode = sMode;
            gageDataLoader.GageName = sGageName;
            // Keeps only the part after the last backslash, so "dir\sub\gage.txt" gives
            // "gage.txt".
            string[] strArray = sFileName.Split('\\');
            gageDataLoader.SourceFileName = strArray[strArray.Length - 1];
            gageDataLoader.LoadGageData();
        }

        /// <summary>
        /// Takes Mode, Mode_Type, the file name, Overwrite and the three column numbers from the
        /// form's own properties and controls rather than from its arguments.
        /// </summary>
        private void LoadTextIntoSQLServer(
          string sFileName,
          string sMode,
          string sMode_Type,
          bool boOverwrite,
          int idxStation,
          int idxDate,
          int idxValue)
        {
            
            SQLServerGageDataLoader gageDataLoader = new SQLServerGageDataLoader();
            gageDataLoader.Mode = this.Mode;
            gageDataLoader.Mode_Type = this.Mode_Type;
            gageDataLoader.Filename = this.DataFilename;
            gageDataLoader.Overwrite = this.checkBoxOverwrite.Checked;
            gageDataLoader.Server = Global.SQLServerDataSource;
            gageDataLoader.Database = Global.SQLServerDataBase;
            gageDataLoader.idxStation = (int)this.numericUpDownID.Value;
            gageDataLoader.idxDate = (int)this.numericUpDownDate.Value;
            gageDataLoader.idxValue = (int)this.numericUpDownValue.Value;           
            gageDataLoader.LoadGageData();
        }

        /// <summary>
        /// Chooses the Access loader. "Flow" with "HeaderText" imports gage definitions, "Flow"
        /// with any other mode imports time series, and every other Mode_Type imports rain data.
        /// </summary>
        private void LoadTextIntoMSAccess(
          string sFileName,
          string sMode,
          string sMode_Type,
          bool boOverwrite,
          int idxStation,
          int idxDate,
          int idxValue)
        {
            if (sMode_Type == "Flow")
            {
                if (sMode == "HeaderText")
                    this.LoadTextIntoFlowGages_MSAccess(sFileName, boOverwrite, idxStation, idxDate, idxValue);
                else
                    this.LoadTextIntoFlowGageData_MSAccess(sFileName, boOverwrite, idxStation, idxDate, idxValue);
            }
            else
                LoadTextIntoRainGageData_MSAccess(sFileName, boOverwrite, idxStation, idxDate, idxValue);
        }

        /// <summary>
        /// Fills the list view with at most iMaxRowsToLoad data rows, so the user can check the
        /// layout before importing. Exceptions are swallowed, which leaves whatever was loaded
        /// before the error on screen.
        /// </summary>
        private void LoadTextIntoListView(
          string sFileName,
          ListView lv,
          string sMode,
          string sMode_Type,
          int iMaxRowsToLoad = 1000)
        {
            // The column pickers are hidden first, and only the rain text branch shows them again.
            this.panelColumns.Visible = false;
            string upper = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            // Both the items and the columns are cleared, so each browse starts from an empty
            // grid.
            lv.Clear();
            lv.Columns.Clear();
            this.textBoxID.Text = "";
            if (upper == ".CSV")
            {
                try
                {
                    string readLine = sr.ReadLine();
                    while (readLine.Trim().StartsWith(";"))
                        readLine = sr.ReadLine();
                    // The first non-comment line always becomes the column headers here, even if
                    // it looks like data, which the import treats differently.
                    string[] strArray1 = readLine.Split(',');
                    foreach (string sVal in strArray1)
                    {
                        ColumnHeader columnHeader = new ColumnHeader();
                        columnHeader.Text = SQLServerGageDataLoader.StripQuotes(sVal);
                        columnHeader.Width = 130;
                        lv.Columns.Add(columnHeader);
                    }
                    int num = 0;
                    bool flag = false;
                    while (!flag)
                    {
                        readLine = sr.ReadLine();
                        ++num;
                        string[] strArray2 = readLine.Split(',');
                        // Split always returns at least one element, so each line read, even a
                        // blank one, adds an item.
                        if (strArray2.Length  != 0)
                        {
                            ListViewItem listViewItem = lv.Items.Add(SQLServerGageDataLoader.StripQuotes(strArray2[0]));
                            for (int index = 1; index < strArray2.Length; ++index)
                                listViewItem.SubItems.Add(SQLServerGageDataLoader.StripQuotes(strArray2[index]));
                        }
                        // Only data lines are counted. A header followed by three lines reports
                        // "Read 3 rows."
                        if (sr.EndOfStream)
                        {
                            flag = true;
                            this.labelStatus.Text = "Read " + num.ToString() + " rows.";
                        }
                        else if (num >= iMaxRowsToLoad)
                        {
                            flag = true;
                            this.labelStatus.Text = "Only read the first " + num.ToString() + " rows.";
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    sr.Close();
                }
            }
            else if (sMode_Type == "Rain")
            {
                // All three pickers are reset to 0 before the rows below fill them in.
                panelColumns.Visible = true;
                numericUpDownID.Value = 0;
                numericUpDownDate.Value = 0;
                numericUpDownValue.Value = 0;
                // Clearing the property also clears textBoxID through its setter.
                sStation = "";                   
                textBoxID.Text = "";
                textBoxID.Visible = false;
                          
                try
                {
                    string readLine = sr.ReadLine();
                    while (readLine.Trim().StartsWith(";"))
                    {
                        string nameFromCommentLine = GetStationNameFromCommentLine(readLine);
                        if (nameFromCommentLine.Length > 0)
                            sStation = nameFromCommentLine;
                        readLine = sr.ReadLine();
                    }
                    // Rain text files get three fixed columns, matching the fields the import
                    // writes.
                    ColumnHeader columnHeader = new ColumnHeader();
                    columnHeader.Text = "RainGageName";
                    columnHeader.Width = 130;
                    lv.Columns.Add(columnHeader);
                    columnHeader = new ColumnHeader();
                    columnHeader.Text = "DateTime";
                    columnHeader.Width = 130;
                    lv.Columns.Add(columnHeader);
                    columnHeader = new ColumnHeader();
                    columnHeader.Text = "Inches";
                    columnHeader.Width = 130;
                    lv.Columns.Add(columnHeader);
                    int num = 0;
                    bool flag = false;
                    while (!flag)
                    {
                        ++num;
                        string[] strArray = readLine.Split(new char[2]
                        {
              '\t',
              ' '
                        }, StringSplitOptions.RemoveEmptyEntries);
                       
                        if (strArray.Length  != 0)
                        {
                            string str1 = "";
                            string str2 = "";
                            string str3 = "";
                            int index = 0;
                            // Layout A: the first field holds a "/" and the second a ":". The date
                            // and value are then columns 1 and 3. Example: "a/b/c hh:mm 0.2" sets
                            // Date to 1 and Value to 3.
                            if (index < strArray.Length - 2 && strArray[index].Contains("/") && strArray[index + 1].Contains(":"))
                            {
                                str2 = strArray[index] + " " + strArray[index + 1];
                                numericUpDownDate.Value = index + 1;
                                str3 = strArray[index + 2];
                                numericUpDownValue.Value = index + 2 + 1;
                            }
                            // Layout B applies when layout A did not match and the row has at
                            // least seven fields. ID, date and value are then columns 1, 2 and 7,
                            // with fields 2 to 6 assembled the same way the import assembles them.
                            if (str2.Length < 1 && strArray.Length > 6)
                            {
                                str1 = strArray[0];
                                numericUpDownID.Value = 1;
                                str2 = strArray[1] + "/" + strArray[2] + "/" + strArray[3] + " " + strArray[4] + ":" + strArray[5];
                                numericUpDownDate.Value = 2;
                                str3 = strArray[6];
                                numericUpDownValue.Value = 7;
                            }
                            // With no ID yet, a row that starts with a date takes its ID from the
                            // column after the value when there is one. Example: a four-field
                            // layout-A row sets ID to 4. Otherwise the row falls back to the
                            // station in textBoxID.
                            if (str1.Length < 1)
                            {
                                if (strArray[0].Contains("/"))
                                {
                                    // The pickers are set again on every row, so the layout of the
                                    // last row previewed is the one sent to the import.
                                    if (strArray.Length > numericUpDownValue.Value)
                                    {
                                        numericUpDownID.Value = (numericUpDownValue.Value + 1);
                                        str1 = strArray[(int)numericUpDownID.Value - 1];
                                    }
                                    else
                                    {
                                        // The ID text box is shown so that the user can see or
                                        // type the station applied to every row.
                                        textBoxID.Visible = true;
                                        str1 = textBoxID.Text;
                                    }
                                }
                                else
                                {
                                    numericUpDownID.Value = 1;
                                    str1 = strArray[0];
                                }
                            }
                            
                            ListViewItem listViewItem = lv.Items.Add(str1);
                            listViewItem.SubItems.Add(str2);
                            listViewItem.SubItems.Add(str3);
                        }
                        if (sr.EndOfStream)
                        {
                            flag = true;
                            this.labelStatus.Text = "Read " + num.ToString() + " rows.";
                        }
                        else if (num >= iMaxRowsToLoad)
                        {
                            flag = true;
                            this.labelStatus.Text = "Only read the first " + num.ToString() + " rows.";
                        }
                        else
                        {
                            readLine = sr.ReadLine();
                            // Comment lines between rows are skipped, and one naming a station
                            // updates textBoxID for the rows after it. Reaching the end inside
                            // them stops the loop with the current count.
                            while (readLine.Trim().StartsWith(";"))
                            {
                                string nameFromCommentLine = GetStationNameFromCommentLine(readLine);
                                if (nameFromCommentLine.Length > 0)
                                    sStation = nameFromCommentLine;
                                if (sr.EndOfStream)
                                {
                                    flag = true;
                                    this.labelStatus.Text = "Read " + num.ToString() + " rows.";
                                    break;
                                }
                                else
                                    readLine = sr.ReadLine();
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    sr.Close();
                }
            }
            else if (sMode_Type == "Flow" && sMode == "HeaderText")
            { }
            else if (sMode_Type == "Flow" && sMode == "DataText")
            {
                try
                {
                    string readLine = sr.ReadLine();
                    while (readLine.Trim().StartsWith(";"))
                    {
                        // The same station parsing as GetStationNameFromCommentLine, written
                        // inline, that also shows the ID label and text box.
                        int startIndex = readLine.ToUpper().IndexOf("STATION");
                        if (startIndex > 0)
                        {
                            string str = readLine.Substring(startIndex + 8);
                            this.textBoxID.Text = str.Split(new char[3]
                            {
                ' ',
                '\t',
                '&'
                            }, StringSplitOptions.RemoveEmptyEntries)[0];
                            this.textBoxID.Visible = true;
                            this.labelID.Visible = true;
                        }
                        readLine = sr.ReadLine();
                    }
                    string[] strArray = readLine.Split(new char[2]
                    {
            '\t',
            ' '
                    });
                    ColumnHeader columnHeader = new ColumnHeader();
                    columnHeader.Text = "GageName";
                    columnHeader.Width = 130;
                    lv.Columns.Add(columnHeader);
                    columnHeader = new ColumnHeader();
                    columnHeader.Text = "DateTime";
                    columnHeader.Width = 130;
                    lv.Columns.Add(columnHeader);
                    columnHeader = new ColumnHeader();
                    columnHeader.Text = "Value";
                    columnHeader.Width = 130;
                    lv.Columns.Add(columnHeader);
                    int num = 0;
                    bool flag = false;
                    while (!flag)
                    {
                        ++num;
                        // Empty fields are kept here, so two spaces in a row produce an empty
                        // field and move every later position by one.
                        strArray = readLine.Split(new char[2]
                        {
              '\t',
              ' '
                        });
                        if (strArray.Length != 0)
                        {
                            string sData = "";
                            string str1 = "";
                            string str2 = "";
                            int index = 0;
                            // A date and time are shown only when they are the first two fields;
                            // the value is taken as the third field.
                            if (index < strArray.Length - 2 && strArray[index].Contains("/") && strArray[index + 1].Contains(":"))
                            {
                                str1 = strArray[index] + " " + strArray[index + 1];
                                str2 = strArray[index + 2];
                            }
                            // A row that starts with a date has no ID of its own, so the station
                            // from the comments is shown instead.
                            if (strArray[0].Contains("/"))
                                sData = this.textBoxID.Text;
                            else
                                sData = strArray[0];
                            ListViewItem listViewItem = lv.Items.Add(sData);
                            listViewItem.SubItems.Add(str1);
                            listViewItem.SubItems.Add(str2);
                        }
                        if (sr.EndOfStream)
                        {
                            flag = true;
                            this.labelStatus.Text = "Read " + num.ToString() + " rows.";
                        }
                        else if (num >= iMaxRowsToLoad)
                        {
                            flag = true;
                            this.labelStatus.Text = "Only read the first " + num.ToString() + " rows.";
                        }
                        else
                            readLine = sr.ReadLine();
                    }
                }
                catch
                {
                }
                finally
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Sets which import options are offered. At load the path is empty, so the extension is ""
        /// and the non-database branch runs. Rain shows only the Data option and checks it, while
        /// Flow shows both and checks Header.
        /// </summary>
        private void SetRadioButtons()
        {
            string upper = Path.GetExtension(this.txtDataFile.Text).ToUpper();
            // For .mdb or .accdb paths, both options are hidden and unchecked.
            if (upper == ".MDB" || upper == ".ACCDB")
            {
                this.radioButtonHeader.Checked = false;
                this.radioButtonHeader.Visible = false;
                this.radioButtonData.Checked = false;
                this.radioButtonData.Visible = false;
            }
            else
            {
                this.radioButtonHeader.Checked = false;
                this.radioButtonHeader.Visible = false;
                this.radioButtonData.Checked = false;
                this.radioButtonData.Visible = false;
                if (this._Mode_Type == "Rain")
                {
                    this.radioButtonData.Text = "Rain Gages and Hydrographs in same file";
                    // The Data option is moved to the Header option's position, so the lone rain
                    // choice sits where the first option would be.
                    this.radioButtonData.Left = this.radioButtonHeader.Left;
                    this.radioButtonData.Visible = true;
                    this.radioButtonData.Checked = true;
                }
                else
                {
                    this.radioButtonHeader.Visible = true;
                    this.radioButtonHeader.Checked = true;
                    this.radioButtonData.Visible = true;
                    this.radioButtonData.Checked = false;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With SQL Server, the Data option sends a name-based flow import using textBoxID as the
        /// gage name, and every other case uses the column-number overload. With Access, Mode and
        /// Mode_Type choose the loader in LoadTextIntoMSAccess.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            if (Global.UsingSQLServer)
            {
                if (this.radioButtonData.Checked)
                    this.LoadTextIntoSQLServer(DataFilename, "DataText", "Flow", Overwrite, textBoxID.Text);
                else
                    this.LoadTextIntoSQLServer(DataFilename, Mode, Mode_Type, this.Overwrite, (int)numericUpDownID.Value, (int)numericUpDownDate.Value, (int)numericUpDownValue.Value);
            }
            else
                this.LoadTextIntoMSAccess(this.DataFilename, this.Mode, this.Mode_Type, this.Overwrite, (int)numericUpDownID.Value, (int)numericUpDownDate.Value, (int)numericUpDownValue.Value);
        }

        private void frmReadGageData_Load(object sender, EventArgs e) => this.SetRadioButtons();

        /// <summary>
        /// Showing the ID box follows the Data option, so switching to Header hides the station.
        /// </summary>
        private void radioButtonData_CheckedChanged(object sender, EventArgs e) => this.textBoxID.Visible = this.radioButtonData.Checked;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls. The file dialog lists text/dat and CSV files. The column panel, the
        /// ID label and the ID text box start hidden. The column pickers keep the NumericUpDown
        /// default range of 0 to 100.
        /// </summary>
        private void InitializeComponent()
        {
            btnRun = new Button();
            btnClose = new Button();
            FraMinFile = new GroupBox();
            btnBrowse = new Button();
            txtDataFile = new TextBox();
            openFileDialog1 = new OpenFileDialog();
            radioButtonHeader = new RadioButton();
            radioButtonData = new RadioButton();
            radioButtonNetStorm = new RadioButton();
            checkBoxOverwrite = new CheckBox();
            listView1 = new ListView();
            labelStatus = new Label();
            textBoxID = new TextBox();
            labelID = new Label();
            numericUpDownID = new NumericUpDown();
            labelIDCol = new Label();
            labelDateCol = new Label();
            numericUpDownDate = new NumericUpDown();
            numericUpDownValue = new NumericUpDown();
            labelValueCol = new Label();
            panelColumns = new Panel();
            FraMinFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownID).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownDate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownValue).BeginInit();
            panelColumns.SuspendLayout();
            SuspendLayout();
            // 
            // btnRun
            // 
            btnRun.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnRun.BackColor = SystemColors.Control;
            btnRun.Cursor = Cursors.Default;
            btnRun.FlatAppearance.MouseOverBackColor = Color.Orange;
            btnRun.FlatStyle = FlatStyle.Flat;
            btnRun.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnRun.ForeColor = SystemColors.ControlText;
            btnRun.Location = new Point(793, 588);
            btnRun.Margin = new Padding(3, 2, 3, 2);
            btnRun.Name = "btnRun";
            btnRun.RightToLeft = RightToLeft.No;
            btnRun.Size = new Size(95, 31);
            btnRun.TabIndex = 7;
            btnRun.Text = "Run";
            btnRun.UseVisualStyleBackColor = false;
            btnRun.Click += new EventHandler(btnRun_Click);
            // 
            // btnClose
            // 
            btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnClose.BackColor = SystemColors.Control;
            btnClose.Cursor = Cursors.Default;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.FlatAppearance.MouseOverBackColor = Color.Orange;
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnClose.ForeColor = SystemColors.ControlText;
            btnClose.Location = new Point(900, 588);
            btnClose.Margin = new Padding(3, 2, 3, 2);
            btnClose.Name = "btnClose";
            btnClose.RightToLeft = RightToLeft.No;
            btnClose.Size = new Size(95, 31);
            btnClose.TabIndex = 8;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = false;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // FraMinFile
            // 
            FraMinFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            FraMinFile.BackColor = SystemColors.Control;
            FraMinFile.Controls.Add(btnBrowse);
            FraMinFile.Controls.Add(txtDataFile);
            FraMinFile.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FraMinFile.ForeColor = SystemColors.ControlText;
            FraMinFile.Location = new Point(12, 14);
            FraMinFile.Margin = new Padding(3, 4, 3, 4);
            FraMinFile.Name = "FraMinFile";
            FraMinFile.Padding = new Padding(0);
            FraMinFile.RightToLeft = RightToLeft.No;
            FraMinFile.Size = new Size(983, 50);
            FraMinFile.TabIndex = 10;
            FraMinFile.TabStop = false;
            FraMinFile.Text = "Data File";
            // 
            // btnBrowse
            // 
            btnBrowse.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnBrowse.BackColor = SystemColors.Control;
            btnBrowse.Cursor = Cursors.Default;
            btnBrowse.FlatAppearance.MouseOverBackColor = Color.Orange;
            btnBrowse.FlatStyle = FlatStyle.Flat;
            btnBrowse.Font = new Font("Arial", 8F, FontStyle.Bold);
            btnBrowse.ForeColor = SystemColors.ControlText;
            btnBrowse.Location = new Point(941, 18);
            btnBrowse.Margin = new Padding(3, 2, 3, 2);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.RightToLeft = RightToLeft.No;
            btnBrowse.Size = new Size(29, 22);
            btnBrowse.TabIndex = 2;
            btnBrowse.Text = "…";
            btnBrowse.UseVisualStyleBackColor = false;
            btnBrowse.Click += btnBrowse_Click;
            // 
            // txtDataFile
            // 
            txtDataFile.AcceptsReturn = true;
            txtDataFile.AllowDrop = true;
            txtDataFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            txtDataFile.BackColor = SystemColors.Window;
            txtDataFile.BorderStyle = BorderStyle.FixedSingle;
            txtDataFile.Cursor = Cursors.IBeam;
            txtDataFile.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtDataFile.ForeColor = SystemColors.WindowText;
            txtDataFile.Location = new Point(9, 18);
            txtDataFile.Margin = new Padding(3, 2, 3, 2);
            txtDataFile.MaxLength = 0;
            txtDataFile.Name = "txtDataFile";
            txtDataFile.RightToLeft = RightToLeft.No;
            txtDataFile.Size = new Size(929, 22);
            txtDataFile.TabIndex = 1;
            // 
            // openFileDialog1
            // 
            openFileDialog1.Filter = "Text/Dat Files (*.txt;*.dat)|*.txt;*.dat|CSV Files (*.csv)|*.csv";
            // 
            // radioButtonHeader
            // 
            radioButtonHeader.AutoSize = true;
            radioButtonHeader.Location = new Point(21, 78);
            radioButtonHeader.Margin = new Padding(3, 2, 3, 2);
            radioButtonHeader.Name = "radioButtonHeader";
            radioButtonHeader.Size = new Size(67, 20);
            radioButtonHeader.TabIndex = 4;
            radioButtonHeader.TabStop = true;
            radioButtonHeader.Text = "Gages";
            radioButtonHeader.UseVisualStyleBackColor = true;
            // 
            // radioButtonData
            // 
            radioButtonData.AutoSize = true;
            radioButtonData.Location = new Point(121, 78);
            radioButtonData.Margin = new Padding(3, 2, 3, 2);
            radioButtonData.Name = "radioButtonData";
            radioButtonData.Size = new Size(142, 20);
            radioButtonData.TabIndex = 3;
            radioButtonData.TabStop = true;
            radioButtonData.Text = "Gage Hydrographs";
            radioButtonData.UseVisualStyleBackColor = true;
            radioButtonData.CheckedChanged += radioButtonData_CheckedChanged;
            // 
            // radioButtonNetStorm
            // 
            radioButtonNetStorm.AutoSize = true;
            radioButtonNetStorm.Location = new Point(295, 78);
            radioButtonNetStorm.Margin = new Padding(3, 2, 3, 2);
            radioButtonNetStorm.Name = "radioButtonNetStorm";
            radioButtonNetStorm.Size = new Size(104, 20);
            radioButtonNetStorm.TabIndex = 5;
            radioButtonNetStorm.TabStop = true;
            radioButtonNetStorm.Text = "NetStorm DB";
            radioButtonNetStorm.UseVisualStyleBackColor = true;
            radioButtonNetStorm.Visible = false;
            // 
            // checkBoxOverwrite
            // 
            checkBoxOverwrite.AutoSize = true;
            checkBoxOverwrite.Location = new Point(21, 103);
            checkBoxOverwrite.Margin = new Padding(3, 2, 3, 2);
            checkBoxOverwrite.Name = "checkBoxOverwrite";
            checkBoxOverwrite.Size = new Size(83, 20);
            checkBoxOverwrite.TabIndex = 6;
            checkBoxOverwrite.Text = "Overwrite";
            checkBoxOverwrite.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            listView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            listView1.HideSelection = false;
            listView1.Location = new Point(12, 130);
            listView1.Margin = new Padding(4);
            listView1.Name = "listView1";
            listView1.Size = new Size(981, 451);
            listView1.TabIndex = 11;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            // 
            // labelStatus
            // 
            labelStatus.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            labelStatus.AutoSize = true;
            labelStatus.Location = new Point(8, 596);
            labelStatus.Margin = new Padding(4, 0, 4, 0);
            labelStatus.Name = "labelStatus";
            labelStatus.Size = new Size(0, 16);
            labelStatus.TabIndex = 12;
            // 
            // textBoxID
            // 
            textBoxID.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            textBoxID.Location = new Point(735, 101);
            textBoxID.Margin = new Padding(4, 4, 4, 4);
            textBoxID.Name = "textBoxID";
            textBoxID.Size = new Size(259, 22);
            textBoxID.TabIndex = 13;
            textBoxID.Visible = false;
            // 
            // labelID
            // 
            labelID.AutoSize = true;
            labelID.Location = new Point(647, 105);
            labelID.Margin = new Padding(4, 0, 4, 0);
            labelID.Name = "labelID";
            labelID.Size = new Size(68, 16);
            labelID.TabIndex = 14;
            labelID.Text = "Station ID:";
            labelID.Visible = false;
            // 
            // numericUpDownID
            // 
            numericUpDownID.Location = new Point(64, 1);
            numericUpDownID.Margin = new Padding(4, 4, 4, 4);
            numericUpDownID.Name = "numericUpDownID";
            numericUpDownID.Size = new Size(53, 22);
            numericUpDownID.TabIndex = 15;
            // 
            // labelIDCol
            // 
            labelIDCol.AutoSize = true;
            labelIDCol.Location = new Point(4, 4);
            labelIDCol.Margin = new Padding(4, 0, 4, 0);
            labelIDCol.Name = "labelIDCol";
            labelIDCol.Size = new Size(47, 16);
            labelIDCol.TabIndex = 16;
            labelIDCol.Text = "ID Col.";
            // 
            // labelDateCol
            // 
            labelDateCol.AutoSize = true;
            labelDateCol.Location = new Point(172, 4);
            labelDateCol.Margin = new Padding(4, 0, 4, 0);
            labelDateCol.Name = "labelDateCol";
            labelDateCol.Size = new Size(63, 16);
            labelDateCol.TabIndex = 17;
            labelDateCol.Text = "Date Col.";
            // 
            // numericUpDownDate
            // 
            numericUpDownDate.Location = new Point(248, 1);
            numericUpDownDate.Margin = new Padding(4, 4, 4, 4);
            numericUpDownDate.Name = "numericUpDownDate";
            numericUpDownDate.Size = new Size(53, 22);
            numericUpDownDate.TabIndex = 18;
            // 
            // numericUpDownValue
            // 
            numericUpDownValue.Location = new Point(435, 1);
            numericUpDownValue.Margin = new Padding(4, 4, 4, 4);
            numericUpDownValue.Name = "numericUpDownValue";
            numericUpDownValue.Size = new Size(53, 22);
            numericUpDownValue.TabIndex = 20;
            // 
            // labelValueCol
            // 
            labelValueCol.AutoSize = true;
            labelValueCol.Location = new Point(353, 4);
            labelValueCol.Margin = new Padding(4, 0, 4, 0);
            labelValueCol.Name = "labelValueCol";
            labelValueCol.Size = new Size(69, 16);
            labelValueCol.TabIndex = 19;
            labelValueCol.Text = "Value Col.";
            // 
            // panelColumns
            // 
            panelColumns.Controls.Add(labelIDCol);
            panelColumns.Controls.Add(numericUpDownValue);
            panelColumns.Controls.Add(numericUpDownID);
            panelColumns.Controls.Add(labelValueCol);
            panelColumns.Controls.Add(labelDateCol);
            panelColumns.Controls.Add(numericUpDownDate);
            panelColumns.Location = new Point(123, 102);
            panelColumns.Margin = new Padding(4);
            panelColumns.Name = "panelColumns";
            panelColumns.Size = new Size(500, 27);
            panelColumns.TabIndex = 21;
            panelColumns.Visible = false;
            // 
            // frmReadGageData
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1007, 626);
            Controls.Add(panelColumns);
            Controls.Add(labelID);
            Controls.Add(textBoxID);
            Controls.Add(labelStatus);
            Controls.Add(listView1);
            Controls.Add(checkBoxOverwrite);
            Controls.Add(radioButtonNetStorm);
            Controls.Add(radioButtonData);
            Controls.Add(radioButtonHeader);
            Controls.Add(btnRun);
            Controls.Add(btnClose);
            Controls.Add(FraMinFile);
            Margin = new Padding(3, 2, 3, 2);
            Name = "frmReadGageData";
            ShowIcon = false;
            Text = "Read Gage Data";
            Load += frmReadGageData_Load;
            FraMinFile.ResumeLayout(false);
            FraMinFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownID).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownDate).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownValue).EndInit();
            panelColumns.ResumeLayout(false);
            panelColumns.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

/*
 * Lets the user pick a gage data file, preview it in a list view and import it, either into an
 * Access database through OleDb inserts or through a SQL Server loader object. Browse sets _Mode
 * from the radio buttons and calls the preview. For rain text files the preview also detects
 * column positions and fills the station box and the column controls. Run re-reads the radio
 * buttons and hands those controls' values to the chosen loader. _Mode_Type picks both the preview
 * branch and the loader, and SetRadioButtons reads it on Load, so it must be set before the form
 * is shown. Each Access loader opens its own connection, may empty its table, then inserts one
 * parameterized row per file line.
 */
using NetStorm.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace NetStorm
{
    public class frmReadGageData : Form
    {
        public Button btnRun;
        public Button btnClose;
        public GroupBox FraMinFile;
        public Button btnBrowse;
        public TextBox txtDataFile;
        private OpenFileDialog openFileDialog1;
        private RadioButton radioButtonHeader;
        private RadioButton radioButtonData;
        private RadioButton radioButtonNetStorm;
        private CheckBox checkBoxOverwrite;
        /// <summary>
        /// Preview grid. LoadTextIntoListView clears it and rebuilds its columns on every browse.
        /// </summary>
        private ListView listView1;
        /// <summary>
        /// Shows the row count of the last preview, or of a flow CSV import once that import
        /// reaches the end of the file.
        /// </summary>
        private Label labelStatus;
        /// <summary>
        /// Holds the station or gage name. It is shown to the user and also read back as state: the
        /// rain preview and the rain import take it as the station for rows that have no station
        /// column.
        /// </summary>
        private TextBox textBoxID;
        private Label labelID;
        /// <summary>
        /// The three column controls hold 1-based column numbers, with 0 meaning not set. The rain
        /// preview writes them and btnRun passes them on to the loaders.
        /// </summary>
        private NumericUpDown numericUpDownID;
        private Label labelIDCol;
        private Label labelDateCol;
        private NumericUpDown numericUpDownDate;
        private NumericUpDown numericUpDownValue;
        private Label labelValueCol;
        /// <summary>
        /// Contains the three column controls and their labels, so hiding the panel hides them all.
        /// </summary>
        private Panel panelColumns;

        /// <summary>
        /// Holds "DataText" or "HeaderText" once browse or Run has run. The Access import uses
        /// "HeaderText" with flow data to choose the gage-definition loader.
        /// </summary>
        private string _Mode = "";
        /// <summary>
        /// Holds "Rain" or "Flow" in the shown code. LoadTextIntoMSAccess imports any value other
        /// than "Flow" as rain.
        /// </summary>
        private string _Mode_Type = "";
        /// <summary>
        /// Backing field for sStation. The rain preview writes it through the property, so
        /// textBoxID follows each change.
        /// </summary>
        private string _Station = "";
        private IContainer components = null;

        /// <summary>
        /// The radio buttons are not set here; the Load handler sets them once Mode_Type is known.
        /// </summary>
        public frmReadGageData()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Canceling the dialog leaves the file box, the mode and the preview as they were.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtDataFile.Text = this.openFileDialog1.FileName;
                // Mode follows the radio button at browse time. For rain only the data option is
                // shown and checked, so rain files preview as "DataText".
                if (this.radioButtonData.Checked)
                    this._Mode = "DataText";
                else
                    this._Mode = "HeaderText";
                // The preview resets textBoxID and the column controls, so choosing a file again
                // discards a station or column number typed in earlier. The 1000 caps the rows
                // previewed, not the rows imported.
                this.LoadTextIntoListView(this.txtDataFile.Text, this.listView1, this._Mode, this._Mode_Type, 1000);
            }
        }

        /// <summary>
        /// Set this before the form is shown: SetRadioButtons reads it in the Load handler, and the
        /// preview and the import branch on it afterwards.
        /// </summary>
        public string Mode_Type
        {
            get
            {
                return this._Mode_Type;
            }
            set
            {
                this._Mode_Type = value;
                // Only "Rain" changes the caption; other values keep the designer's title.
                if (this._Mode_Type == "Rain")
                {
                    this.Text = "Read Raingage Data";
                }
            }
        }

        /// <summary>
        /// The setter only stores the value. Browse and Run overwrite it from the radio buttons, so
        /// a value set from outside lasts only until one of them runs.
        /// </summary>
        public string Mode
        {
            get
            {
                return this._Mode;
            }
            set
            {
                this._Mode = value;
            }
        }

        /// <summary>
        /// The getter returns the last name stored here, which can differ from textBoxID once the
        /// user edits the box.
        /// </summary>
        public string sStation
        {
            get
            {
                return this._Station;
            }
            set
            {
                // The station is also shown in textBoxID, which the rain preview reads back for
                // rows without a station column.
                this._Station = value;
                this.textBoxID.Text = this._Station;
            }
        }

        /// <summary>
        /// InitializeComponent creates the NetStorm option hidden, so only "HeaderText" and
        /// "DataText" can be chosen through the UI.
        /// </summary>
        public string ReadModeOption
        {
            get
            {
                string funcRet = "";
                // Returns an empty string when no option is checked.
                if (this.radioButtonHeader.Checked)
                    funcRet = "HeaderText";
                else if (this.radioButtonData.Checked)
                    funcRet = "DataText";
                else if (this.radioButtonNetStorm.Checked)
                    funcRet = "NetStorm";
                return funcRet;
            }
        }

        /// <summary>
        /// When true, each Access loader deletes every row of its target table before it reads the
        /// file.
        /// </summary>
        public bool Overwrite
        {
            get
            {
                return this.checkBoxOverwrite.Checked;
            }
        }

        /// <summary>
        /// Read live from the text box, which the user can also type into. btnRun passes this value
        /// to the loaders.
        /// </summary>
        public string DataFilename
        {
            get
            {
                return this.txtDataFile.Text;
            }
        }

        /// <summary>
        /// Returns the first token after the word "STATION", matched in any case, or an empty
        /// string when the word is absent or sits at index 0.
        /// </summary>
        public static string GetStationNameFromCommentLine(string sLine)
        {
            string funcRet = "";
            // A match at index 0 does not count, so a line must have at least one character before
            // the word. Substring(idx + 8) skips the word plus one separator: "; Station: G12 &
            // rain" gives " G12 & rain" and then "G12". The line must run past that separator, or
            // Substring throws.
            int idx = sLine.ToUpper().IndexOf("STATION");
            if (idx > 0)
            {
                funcRet = sLine.Substring(idx + 8);
                string[] xary = funcRet.Split(new char[]
                    {
                        ' ',
                        '\t',
                        '&'
                    }, StringSplitOptions.RemoveEmptyEntries);
                // When only spaces, tabs or '&' follow the word, the split is empty and the raw
                // remainder, separators included, is returned.
                if (xary.Length != 0)
                    funcRet = xary[0];
            }
            return funcRet;
        }

        /// <summary>
        /// Removes every double quote, square bracket and single quote anywhere in the value, not
        /// only at the ends: "[Inches]" gives "Inches" and "O'Brien" gives "OBrien".
        /// </summary>
        public static string StripQuotes(string sVal)
        {
            string funcRet = sVal;
            funcRet = funcRet.Replace("\"", "");
            funcRet = funcRet.Replace("[", "");
            funcRet = funcRet.Replace("]", "");
            funcRet = funcRet.Replace("'", "");
            return funcRet;
        }

        /// <summary>
        /// This public form takes no parameters. The loaders use it for the overwrite delete.
        /// </summary>
        public static int ExecuteNonQuery(string sSQL, OleDbConnection oCon)
        {
            // Opens the connection if needed and leaves it open. Any execution failure returns -1
            // instead of throwing.
            if (!(oCon.State == ConnectionState.Open))
                oCon.Open();
            int recsAffected = 0;
            try
            {
                OleDbCommand cms = new OleDbCommand(sSQL, oCon);
                recsAffected = cms.ExecuteNonQuery();
            }
            catch
            {
                // Returning -1 lets a caller tell a failed command from one that touched zero
                // rows. The loaders ignore the result, so a failed delete does not stop the import
                // that follows.
                recsAffected = -1;
            }
            finally
            {
            }
            return recsAffected;
        }

        /// <summary>
        /// Every insert goes through this method. The SQL carries only '?' placeholders, so file
        /// values are never placed into the command text.
        /// </summary>
        private static int ExecuteNonQuery(string sSQL, OleDbConnection oCon, List<object> values)
        {
            // The connection is opened if needed and left open; the caller owns closing it.
            if (!(oCon.State == ConnectionState.Open))
                oCon.Open();
            int recsAffected = 0;
            try
            {
                OleDbCommand cms = new OleDbCommand(sSQL, oCon);
                foreach (object v in values)
                {
                    // OleDb binds '?' placeholders by position, so values must be added in the
                    // same order as the column list in the SQL. Null becomes DBNull.Value, and
                    // DateTime values are typed as Date.
                    OleDbParameter p = cms.Parameters.AddWithValue("?", v ?? DBNull.Value);
                    if (v is DateTime)
                        p.OleDbType = OleDbType.Date;
                }
                // The count of affected rows is returned, but the loaders do not read it.
                recsAffected = cms.ExecuteNonQuery();
            }
            catch
            {
                // A failed insert is not dropped: it goes on to the import's catch, which shows it.
                throw;
            }
            return recsAffected;
        }

        private static object DateValue(string sVal)
        {
            DateTime d;
            // Parsed with the invariant culture, so "01/02/2020" is January 2. Text that does not
            // parse is passed on unchanged as a string for the provider to convert.
            if (DateTime.TryParse(sVal, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d))
                return d;
            return sVal;
        }

        private static object NumberValue(string sVal)
        {
            double d;
            // Invariant culture expects '.' as the decimal point. "0,5" does not parse and is
            // passed on as the raw string.
            if (double.TryParse(sVal, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return sVal;
        }

        /// <summary>
        /// The database path comes from the "CS Reporter"/"SWMMDB" registry setting. Any failure
        /// returns an empty table instead of throwing.
        /// </summary>
        public static DataTable GetDataTable_MSAccess(string sSQL)
        {
            DataTable dt = new DataTable();
            // The database path from the registry is appended without quoting. Every Access loader
            // builds the same connection string.
            string sCs = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source = ";
            sCs += NetStorm.RegistryHelper.GetSetting("CS Reporter", "SWMMDB", "");
            try
            {
                OleDbDataAdapter da = new OleDbDataAdapter(sSQL, sCs);
                // The adapter opens and closes its own connection for the fill.
                da.Fill(dt);
            }
            catch
            {
            }
            return dt;
        }

        private DataTable GetDataTable_SQLServer(string sSQL)
        {
            /*** NOT USED ***/
            DataTable dt = new DataTable();
            string sCs = Global.SQLServerConnString;
            try
            {
                System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sSQL, sCs);
                da.SelectCommand.CommandTimeout = 180;
                da.Fill(dt);
            }
            catch
            {
            }
            return dt;
        }

        private void LoadTextIntoRainGageData_SQLServer(string sFileName, bool boOverwrite)
        {
            /*** NOT USED ***/
            string fileExt = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            if (fileExt == ".CSV")
            {
                try
                {
                    string tblName = "[Observed_RainData]";
                    string sSQL = "Select * from " + tblName + " Where (1 = -1)";
                    DataTable dt = GetDataTable_SQLServer(sSQL);
                }
                catch
                {
                }
                finally
                {
                    sr.Close();
                }
            }
            else
            {
                try
                {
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

        private void LoadTextIntoFlowGages_SQLServer(string sFileName, bool boOverwrite)
        {
            /*** NOT USED ***/
            string fileExt = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            if (fileExt == ".CSV")
            {
                try
                {
                }
                catch
                {
                }
                finally
                {
                    sr.Close();
                }
            }
            else
            {
                try
                {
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

        private void LoadTextIntoFlowGageData_SQLServer(string sFileName, bool boOverwrite)
        {
            /*** NOT USED ***/
            string fileExt = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            if (fileExt == ".CSV")
            {
                try
                {
                }
                catch
                {
                }
                finally
                {
                    sr.Close();
                }
            }
            else
            {
                try
                {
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
        /// Imports rain readings into RainData as one row per file line, holding station, date-time
        /// and inches. idxStation, idxDate and idxValue are the 1-based column numbers from the
        /// preview controls, and sDefaultStation is used when idxStation is below 1. A .CSV file is
        /// split on commas; any other file is split on spaces and tabs.
        /// </summary>
        public static void LoadTextIntoRainGageData_MSAccess(string sFileName, bool boOverwrite, int idxStation, int idxDate, int idxValue, string sDefaultStation)
        {
            string fileExt = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            string tblName = "[RainData]";
            // "1 = -1" is never true, so this returns the table's columns with no rows.
            string sSQL = "Select * from " + tblName + " Where (1 = -1)";
            DataTable dt = GetDataTable_MSAccess(sSQL);
            // Values are bound in the order station, date, inches, matching the three
            // placeholders.
            string prfSQL = "Insert into " + tblName + " ([Raingagenum], [DateTime], [Inches]) Values (?, ?, ?)";
            string sCs = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source = ";
            sCs += NetStorm.RegistryHelper.GetSetting("CS Reporter", "SWMMDB", "");
            // One connection serves the delete and every insert of this run.
            var connection = new OleDbConnection(sCs);
            connection.Open();
            // The delete runs on the open connection before the file is parsed, so every existing
            // RainData row is gone even if no new row loads.
            if (boOverwrite)
                ExecuteNonQuery("Delete * from [RainData]", connection);
            if (fileExt == ".CSV")
            {
                try
                {
                    List<string> Headers = new List<string>();
                    string sLine = sr.ReadLine();
                    string sFirstLine = "";
                    // If the file ends inside the comment block, ReadLine returns null and Trim
                    // throws, and the catch below reports that as a message.
                    while (sLine.Trim().StartsWith(";"))
                    {
                        sLine = sr.ReadLine();
                    }
                    // The first non-comment line is treated as data, not a header, when a '.' or
                    // ':' appears past its first character. For example, "G1,01/02/2020
                    // 10:00,0.12" counts as data and a fixed header is substituted, while
                    // "Station,Date,Inches" counts as a header and the data starts on the next
                    // line.
                    if (sLine.IndexOf(".") > 0 || sLine.IndexOf(":") > 0)
                    {
                        sFirstLine = sLine;
                        // The substitute header only names the columns. Field positions come from
                        // HdrIdx below.
                        sLine = "[Raingagenum],[DateTime],[Inches]";
                    }
                    else
                        sFirstLine = sr.ReadLine();
                    string[] arHeaders = sLine.Split(new char[] { ',' });
                    foreach (string sHdr in arHeaders)
                        Headers.Add(StripQuotes(sHdr.Trim()));
                    // The UI column numbers are 1-based, so 1 becomes field 0. A value of 0
                    // falls back to the field order of the fixed header above.
                    int[] HdrIdx = new int[3];
                    HdrIdx.Initialize();
                    // For example, idxStation 1, idxDate 2 and idxValue 3 select fields 0, 1 and
                    // 2. All zeros select the same three fields.
                    HdrIdx[0] = idxStation > 0 ? idxStation - 1 : 0;
                    HdrIdx[1] = idxDate > 0 ? idxDate - 1 : 1;
                    HdrIdx[2] = idxValue > 0 ? idxValue - 1 : 2;
                    int i = 1;
                    bool boDone = false;
                    while (!boDone)
                    {
                        arHeaders = sFirstLine.Split(new char[] { ',' });
                        // Rows with fewer than three comma fields are skipped without an insert.
                        if (arHeaders.Length > 2)
                        {
                            List<object> vals = new List<object>();
                            // A column number beyond the row's field count throws. Rows inserted
                            // before that stay in the table, because no transaction wraps the
                            // inserts.
                            vals.Add(StripQuotes(arHeaders[HdrIdx[0]]));
                            vals.Add(DateValue(StripQuotes(arHeaders[HdrIdx[1]])));
                            vals.Add(NumberValue(StripQuotes(arHeaders[HdrIdx[2]])));
                            ExecuteNonQuery(prfSQL, connection, vals);
                        }
                        // The current line is inserted before this check, so the last line of the
                        // file is still loaded. The loop ends only when the reader is exhausted.
                        if (sr.EndOfStream)
                        {
                            boDone = true;
                        }
                        else
                        {
                            sFirstLine = sr.ReadLine();
                            i += 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in reading, parsing or an insert ends the import here. The finally
                    // block still closes the reader and the connection.
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    sr.Close();
                    if (connection.State == ConnectionState.Open)
                        connection.Close();
                }
            }
            else
            {
                // Starts from the form's station box value. Comment lines or a station column can
                // replace it.
                string sStationName = sDefaultStation;
                try
                {
                    string sLine = sr.ReadLine();
                    while (sLine.Trim().StartsWith(";"))
                    {
                        // With no station column (idxStation below 1), the station comes from
                        // "STATION" comment lines, or else from the form's station box. A later
                        // such line changes the station for every row after it.
                        if (idxStation < 1)
                        {
                            string x = GetStationNameFromCommentLine(sLine);
                            if (x.Length > 0)
                            {
                                sStationName = x;
                            }
                        }
                        sLine = sr.ReadLine();
                    }
                    int i = 0;
                    bool boDone = false;
                    while (!boDone)
                    {
                        i += 1;
                        // RemoveEmptyEntries collapses runs of blanks, so "G1   01/02/2020  10:00
                        // 0.12" gives four tokens.
                        string[] arHeaders = sLine.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (arHeaders.Length > 2)
                        {
                            string sDateTime = "";
                            string sInches = "";
                            // idxStation counts from 1. With 0, the station from the comment lines
                            // or from sDefaultStation is kept.
                            if (idxStation > 0)
                                sStationName = arHeaders[idxStation - 1];
                            // The date is either two tokens, a date with '/' followed by a time
                            // with ':', or five tokens joined into one string. With idxDate = 2
                            // and tokens "G1 2020 01 02 10 00 0.12", the result is "2020/01/02
                            // 10:00". Either way, idxDate is 1-based and arHeaders[idxDate] is the
                            // token after the date.
                            if (arHeaders[idxDate - 1].Contains("/") &&
                                arHeaders[idxDate].Contains(":"))
                            {
                                sDateTime = arHeaders[idxDate - 1] + " " + arHeaders[idxDate];
                            }
                            else
                            {
                                // This form needs four tokens after the first date part. A shorter
                                // row throws and stops the import through the catch below.
                                sDateTime = arHeaders[idxDate - 1] + "/" +
                                    arHeaders[idxDate] + "/" +
                                    arHeaders[idxDate + 1] + " " +
                                    arHeaders[idxDate + 2] + ":" +
                                    arHeaders[idxDate + 3];
                            }
                            // idxValue and idxDate must be at least 1 here. A value of 0 indexes
                            // -1, which throws and stops the import through the catch below.
                            sInches = arHeaders[idxValue - 1];
                            List<object> vals = new List<object>();
                            vals.Add(StripQuotes(sStationName));
                            vals.Add(DateValue(StripQuotes(sDateTime)));
                            vals.Add(NumberValue(StripQuotes(sInches)));
                            // Each line is inserted as soon as it is parsed, so a failure later in
                            // the file leaves the earlier rows in RainData.
                            ExecuteNonQuery(prfSQL, connection, vals);
                        }
                        if (sr.EndOfStream)
                        {
                            boDone = true;
                        }
                        else
                        {
                            sLine = sr.ReadLine();
                            // Comment lines between data rows are skipped. In station-from-comment
                            // mode they can switch the station for the rows that follow.
                            while (sLine.Trim().StartsWith(";"))
                            {
                                if (idxStation < 1)
                                {
                                    string x = GetStationNameFromCommentLine(sLine);
                                    if (x.Length > 0)
                                    {
                                        sStationName = x;
                                    }
                                }
                                sLine = sr.ReadLine();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Rows inserted before the failing line remain stored.
                    MessageBox.Show("Rain data import stopped: " + ex.Message);
                }
                finally
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Imports gage definitions into the Gages table from a CSV file whose columns are found by
        /// header name. Slot 0, the gage name, must be present. The slots from 2 up are optional
        /// and are filled with numbers, text or nulls.
        /// </summary>
        private void LoadTextIntoFlowGages_MSAccess(string sFileName, bool boOverwrite, int idxStation, int idxDate, int idxValue)
        {
            string fileExt = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            string tblName = "[Gages]";
            string sSQL = "Select * from " + tblName + " Where (1 = -1)";
            DataTable dt = GetDataTable_MSAccess(sSQL);
            // There are thirteen placeholders, in the same order as HdrIdx slots 0 to 12, so slot
            // n feeds parameter n.
            string prfSQL = "Insert into " + tblName;
            prfSQL += " ([Gagenum],[Conduit],[Junction],[Station],[Offset],[Comment],[Interval],";
            prfSQL += "[Plot],[GraphHeader],[ConduitDepth],[RainGagenum],[RainCumulative],[PlotSequence]) ";
            prfSQL += " Values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            string sCs = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source = ";
            sCs += NetStorm.RegistryHelper.GetSetting("CS Reporter", "SWMMDB", "");
            var connection = new OleDbConnection(sCs);
            connection.Open();
            if (boOverwrite)
                ExecuteNonQuery("Delete * from " + tblName, connection);
            if (fileExt == ".CSV")
            {
                try
                {
                    List<string> Headers = new List<string>();
                    string sLine = sr.ReadLine();
                    string sFirstLine = "";
                    while (sLine.Trim().StartsWith(";"))
                    {
                        sLine = sr.ReadLine();
                    }
                    // This is the same data-or-header test as the rain import. A data first line
                    // gets the full thirteen-name header, which fills every slot in order.
                    if (sLine.IndexOf(".") > 0 || sLine.IndexOf(":") > 0)
                    {
                        sFirstLine = sLine;
                        sLine = "[Gagenum],[Conduit],[Junction],[Station],[Offset],[Comment],[Interval],";
                        sLine += "[Plot],[GraphHeader],[ConduitDepth],[RainGagenum],[RainCumulative],[PlotSequence]";
                    }
                    else
                        sFirstLine = sr.ReadLine();
                    string[] arHeaders = sLine.Split(new char[] { ',' });
                    foreach (string sHdr in arHeaders)
                        Headers.Add(StripQuotes(sHdr.Trim()));
                    int[] HdrIdx = new int[13];
                    // Initialize leaves zeros, so every slot is set to -1 to mean "column not
                    // present". A zero would wrongly point at the first field.
                    HdrIdx.Initialize();
                    for (int x = 0; x <= 12; x++)
                    {
                        HdrIdx[x] = -1;
                    }
                    // z is the field position of the header being tested. A later duplicate name
                    // overwrites the earlier slot.
                    int z = 0;
                    foreach (string y in Headers)
                    {
                        // Names are matched case-insensitively after StripQuotes, so the bracketed
                        // fixed header above maps onto the same slots. GAGENAME is accepted as
                        // GAGENUM.
                        if (y.ToUpper() == "GAGENAME" || y.ToUpper() == "GAGENUM")
                            HdrIdx[0] = z;
                        else if (y.ToUpper() == "CONDUIT")
                            HdrIdx[1] = z;
                        else if (y.ToUpper() == "JUNCTION")
                            HdrIdx[2] = z;
                        else if (y.ToUpper() == "STATION")
                            HdrIdx[3] = z;
                        else if (y.ToUpper() == "OFFSET")
                            HdrIdx[4] = z;
                        else if (y.ToUpper() == "COMMENT")
                            HdrIdx[5] = z;
                        else if (y.ToUpper() == "INTERVAL")
                            HdrIdx[6] = z;
                        else if (y.ToUpper() == "PLOT")
                            HdrIdx[7] = z;
                        else if (y.ToUpper() == "GRAPHHEADER")
                            HdrIdx[8] = z;
                        else if (y.ToUpper() == "CONDUITDEPTH")
                            HdrIdx[9] = z;
                        else if (y.ToUpper() == "RAINGAGENUM")
                            HdrIdx[10] = z;
                        else if (y.ToUpper() == "RAINCUMULATIVE")
                            HdrIdx[11] = z;
                        else if (y.ToUpper() == "PLOTSEQUENCE")
                            HdrIdx[12] = z;
                        z += 1;
                    }
                    int i = 1;
                    bool boDone = false;
                    while (!boDone)
                    {
                        arHeaders = sFirstLine.Split(new char[] { ',' });
                        List<object> vals = new List<object>();
                        // A line with one field or none, such as a blank line, is not inserted.
                        if (arHeaders.Length > 1)
                        {
                            // A file without a GAGENUM or GAGENAME header leaves slot 0 at -1.
                            // Indexing with it throws, which ends the import through the catch
                            // below.
                            vals.Add(StripQuotes(arHeaders[HdrIdx[0]]));
                            vals.Add(DateValue(StripQuotes(arHeaders[HdrIdx[1]])));
                        }
                        for (int c = 2; c <= 12; c++)
                        {
                            // A slot is filled only when its header was found and the field is
                            // non-blank. Otherwise DBNull is bound, so missing optional columns
                            // load as nulls.
                            if (arHeaders.Length > c && HdrIdx[c] > -1 && StripQuotes(arHeaders[HdrIdx[c]]).Length > 0)
                                vals.Add(NumberValue(StripQuotes(arHeaders[HdrIdx[c]])));
                            else
                                vals.Add(null);
                        }
                        // This is the same field-count test as above, so an insert always runs
                        // with 2 + 11 = 13 values for the 13 placeholders.
                        if (arHeaders.Length > 1)
                            ExecuteNonQuery(prfSQL, connection, vals);
                        // i counts every data line read. A failed insert throws, so the status text
                        // is set only when every line is in.
                        if (sr.EndOfStream)
                        {
                            boDone = true;
                            labelStatus.Text = "Imported " + i.ToString() + " rows.";
                        }
                        else
                        {
                            sFirstLine = sr.ReadLine();
                            i += 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Rows before the failing line stay in Gages, and the status label keeps its
                    // earlier text.
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    sr.Close();
                    if (connection.State == ConnectionState.Open)
                        connection.Close();
                }
            }
            else
            {
                try
                {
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
        /// Imports gage readings into GageData from a CSV file, with columns found by header name
        /// as in the gage-definition import. Slot 0 is the gage name and slot 1 the date-time,
        /// which DateValue turns into a DateTime when it parses. Slots 2 to 6 are optional.
        /// </summary>
        private void LoadTextIntoFlowGageData_MSAccess(string sFileName, bool boOverwrite, int idxStation, int idxDate, int idxValue)
        {
            string fileExt = Path.GetExtension(sFileName).ToUpper();
            StreamReader sr = new StreamReader(sFileName);
            string tblName = "[GageData]";
            string sSQL = "Select * from " + tblName + " Where (1 = -1)";
            DataTable dt = GetDataTable_MSAccess(sSQL);
            // Seven placeholders are fed in HdrIdx order: the name, the date-time, then the five
            // optional columns.
            string prfSQL = "Insert into " + tblName + " ([gagenum], [DateTime], [WaterLevel], [ftpersec], [Flowrate], [ErrorFlag], [FileName]) Values (?, ?, ?, ?, ?, ?, ?)";
            string sCs = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source = ";
            sCs += NetStorm.RegistryHelper.GetSetting("CS Reporter", "SWMMDB", "");
            var connection = new OleDbConnection(sCs);
            connection.Open();
            if (boOverwrite)
                ExecuteNonQuery("Delete * from " + tblName, connection);
            if (fileExt == ".CSV")
            {
                try
                {
                    List<string> Headers = new List<string>();
                    string sLine = sr.ReadLine();
                    string sFirstLine = "";
                    while (sLine.Trim().StartsWith(";"))
                    {
                        sLine = sr.ReadLine();
                    }
                    if (sLine.IndexOf(".") > 0 || sLine.IndexOf(":") > 0)
                    {
                        sFirstLine = sLine;
                        // The fixed header names exactly the seven table columns, so a file
                        // without a header must keep that column order.
                        sLine = "[gagenum],[DateTime],[WaterLevel],[ftpersec],[Flowrate],[ErrorFlag],[FileName]";
                    }
                    else
                        sFirstLine = sr.ReadLine();
                    string[] arHeaders = sLine.Split(new char[] { ',' });
                    foreach (string sHdr in arHeaders)
                        Headers.Add(StripQuotes(sHdr.Trim()));
                    int[] HdrIdx = new int[7];
                    HdrIdx.Initialize();
                    for (int x = 0; x <= 6; x++)
                    {
                        HdrIdx[x] = -1;
                    }
                    int z = 0;
                    foreach (string y in Headers)
                    {
                        // DAYTIME is accepted here as a second spelling for the date-time column.
                        if (y.ToUpper() == "GAGENAME" || y.ToUpper() == "GAGENUM")
                            HdrIdx[0] = z;
                        else if (y.ToUpper() == "DAYTIME" || y.ToUpper() == "DATETIME")
                            HdrIdx[1] = z;
                        else if (y.ToUpper() == "WATERLEVEL")
                            HdrIdx[2] = z;
                        else if (y.ToUpper() == "FTPERSEC")
                            HdrIdx[3] = z;
                        else if (y.ToUpper() == "FLOWRATE")
                            HdrIdx[4] = z;
                        else if (y.ToUpper() == "ERRORFLAG")
                            HdrIdx[5] = z;
                        else if (y.ToUpper() == "FILENAME")
                            HdrIdx[6] = z;
                        z += 1;
                    }
                    int i = 1;
                    bool boDone = false;
                    while (!boDone)
                    {
                        arHeaders = sFirstLine.Split(new char[] { ',' });
                        List<object> vals = new List<object>();
                        if (arHeaders.Length > 1)
                        {
                            vals.Add(StripQuotes(arHeaders[HdrIdx[0]]));
                            vals.Add(DateValue(StripQuotes(arHeaders[HdrIdx[1]])));
                        }
                        // ErrorFlag and FileName also go through NumberValue, so text that is not
                        // a number is bound as a string.
                        for (int c = 2; c <= 6; c++)
                        {
                            if (arHeaders.Length > c && HdrIdx[c] > -1 && StripQuotes(arHeaders[HdrIdx[c]]).Length > 0)
                                vals.Add(NumberValue(StripQuotes(arHeaders[HdrIdx[c]])));
                            else
                                vals.Add(null);
                        }
                        // The insert gets 2 + 5 = 7 values, one per placeholder.
                        if (arHeaders.Length > 1)
                            ExecuteNonQuery(prfSQL, connection, vals);
                        if (sr.EndOfStream)
                        {
                            boDone = true;
                            // i counts every data line read, blank ones included.
                            labelStatus.Text = "Imported " + i.ToString() + " rows.";
                        }
                        else
                        {
                            sFirstLine = sr.ReadLine();
                            i += 1;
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
                    if (connection.State == ConnectionState.Open)
                        connection.Close();
                }
            }
            else
            {
                try
                {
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
        /// SourceFileName is the part after the last backslash: "data\g1.txt" gives "g1.txt".
        /// </summary>
        private void LoadTextIntoSQLServer(string sFileName, string sMode, string sMode_Type, bool boOverwrite, string sGageName)
        {
            DataAccessLayer.SQLServerGageDataLoader oLd = new SQLServerGageDataLoader();
            oLd.Mode = sMode;
            oLd.Mode_Type = sMode_Type;
            // Filename comes from the file box, not from sFileName. btnRun passes that same text,
            // so the two agree.
            oLd.Filename = DataFilename;
            oLd.Overwrite = this.checkBoxOverwrite.Checked;
            oLd.Server = Global.SQLServerDataSource;
            oLd.Database = Global.SQLServerDataBase;
            oLd.Mode = sMode;
            oLd.GageName = sGageName;
            // Splitting on '\\' keeps only the last segment. A name with no backslash is kept
            // whole.
            string[] ary = sFileName.Split(new char[] { '\\' });
            oLd.SourceFileName = ary[ary.Length - 1];
            // The loader does the reading and writing with the settings assigned above.
            oLd.LoadGageData();
        }

        /// <summary>
        /// The loader settings come from the form's properties and numeric controls at call time.
        /// </summary>
        private void LoadTextIntoSQLServer(string sFileName, string sMode, string sMode_Type, bool boOverwrite, int idxStation, int idxDate, int idxValue)
        {
            SQLServerGageDataLoader oLd = new SQLServerGageDataLoader();
            // The form's Mode and Mode_Type properties are used rather than sMode and sMode_Type.
            // btnRun passes those same properties.
            oLd.Mode = Mode;
            oLd.Mode_Type = Mode_Type;
            oLd.Filename = DataFilename;
            oLd.Overwrite = this.checkBoxOverwrite.Checked;
            oLd.Server = Global.SQLServerDataSource;
            oLd.Database = Global.SQLServerDataBase;
            // Column numbers come straight from the controls, and are 0 where the preview detected
            // none.
            oLd.idxStation = (int)numericUpDownID.Value;
            oLd.idxDate = (int)numericUpDownDate.Value;
            oLd.idxValue = (int)numericUpDownValue.Value;
            oLd.LoadGageData();
        }

        private void LoadTextIntoMSAccess(string sFileName, string sMode, string sMode_Type, bool boOverwrite, int idxStation, int idxDate, int idxValue)
        {
            // "Flow" with "HeaderText" loads gage definitions, and "Flow" in any other mode loads
            // gage readings. Every other Mode_Type is loaded as rain data.
            if (sMode_Type == "Flow")
            {
                if (sMode == "HeaderText")
                {
                    this.LoadTextIntoFlowGages_MSAccess(sFileName, boOverwrite, idxStation, idxDate, idxValue);
                }
                else
                {
                    this.LoadTextIntoFlowGageData_MSAccess(sFileName, boOverwrite, idxStation, idxDate, idxValue);
                }
            }
            else
            {
                // The station box passed as the default holds the last station the preview found
                // in comment lines, or whatever the user typed.
                LoadTextIntoRainGageData_MSAccess(sFileName, boOverwrite, idxStation, idxDate, idxValue, this.textBoxID.Text);
            }
        }

        /// <summary>
        /// Fills the preview grid in one of three layouts: a CSV with its own header, rain text
        /// with detected columns, or flow text. Each branch swallows read errors in an empty catch,
        /// so a bad file leaves whatever rows were added before the failure. iMaxRowsToLoad caps
        /// the number of lines shown.
        /// </summary>
        private void LoadTextIntoListView(string sFileName, ListView lv, string sMode, string sMode_Type, int iMaxRowsToLoad)
        {
            // The column panel stays hidden except for rain text files, where the column positions
            // are detected below.
            this.panelColumns.Visible = false;
            string fileExt = Path.GetExtension(sFileName).ToUpper();
            // A path that cannot be opened throws here, before any try, and the exception goes out
            // to the caller.
            StreamReader sr = new StreamReader(sFileName);
            // Clear drops both the items and the columns, so each branch rebuilds the columns it
            // needs.
            lv.Clear();
            lv.Columns.Clear();
            // The box is cleared for every file type, so a station typed for one file does not
            // carry over to the next.
            this.textBoxID.Text = "";
            if (fileExt == ".CSV")
            {
                try
                {
                    int i = 0;
                    string sLine = sr.ReadLine();
                    // Lines starting with ';' are comments and are skipped before the header.
                    while (sLine.Trim().StartsWith(";"))
                    {
                        sLine = sr.ReadLine();
                    }
                    // In the preview, the first non-comment line is always taken as column
                    // headers, even when it would count as data on import.
                    string[] arHeaders = sLine.Split(new char[] { ',' });
                    foreach (string sHdr in arHeaders)
                    {
                        ColumnHeader oColHdr = new ColumnHeader();
                        oColHdr.Text = SQLServerGageDataLoader.StripQuotes(sHdr);
                        oColHdr.Width = 130;
                        lv.Columns.Add(oColHdr);
                    }
                    i = 0;
                    bool boDone = false;
                    // At most iMaxRowsToLoad data lines are shown; the browse handler passes 1000.
                    // The status text tells whether the file was read to the end.
                    while (!boDone)
                    {
                        // If the file holds only the header line, ReadLine returns null and Split
                        // throws. The empty catch then ends the preview with columns shown, no
                        // rows and no status update.
                        sLine = sr.ReadLine();
                        i += 1;
                        arHeaders = sLine.Split(new char[] { ',' });
                        // Split without options always returns at least one element, so a blank
                        // line still adds an empty row.
                        if (arHeaders.Length > 0)
                        {
                            ListViewItem itm = lv.Items.Add(SQLServerGageDataLoader.StripQuotes(arHeaders[0]));
                            for (int x = 1; x <= arHeaders.Length - 1; x++)
                            {
                                itm.SubItems.Add(SQLServerGageDataLoader.StripQuotes(arHeaders[x]));
                            }
                        }
                        // EndOfStream is tested first. A file with exactly 1000 data lines reports
                        // "Read 1000 rows.", and one with 1001 reports "Only read the first 1000
                        // rows."
                        if (sr.EndOfStream)
                        {
                            boDone = true;
                            labelStatus.Text = "Read " + i.ToString() + " rows.";
                        }
                        else if (i >= iMaxRowsToLoad)
                        {
                            boDone = true;
                            labelStatus.Text = "Only read the first " + i.ToString() + " rows.";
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
                // The column controls are reset to 0 and then set by the detection below. btnRun
                // passes their values to the import as 1-based column numbers.
                this.panelColumns.Visible = true;
                // Zero marks each column as not detected until a row fills it.
                this.numericUpDownID.Value = (decimal)0;
                this.numericUpDownDate.Value = (decimal)0;
                this.numericUpDownValue.Value = (decimal)0;
                // Assigning the property also clears textBoxID.
                sStation = "";
                textBoxID.Text = "";
                // The box stays hidden until a row with no station token needs it.
                this.textBoxID.Visible = false;
                try
                {
                    string sLine = sr.ReadLine();
                    while (sLine.Trim().StartsWith(";"))
                    {
                        // Through the property setter, this also puts the name into textBoxID,
                        // where the station lookup further down reads it.
                        string x = GetStationNameFromCommentLine(sLine);
                        if (x.Length > 0)
                            sStation = x;
                        sLine = sr.ReadLine();
                    }
                    // The rain preview always shows the same three columns, whatever the file's
                    // own layout.
                    ColumnHeader oColHdr = new ColumnHeader();
                    oColHdr.Text = "RainGageName";
                    oColHdr.Width = 130;
                    lv.Columns.Add(oColHdr);
                    oColHdr = new ColumnHeader();
                    oColHdr.Text = "DateTime";
                    oColHdr.Width = 130;
                    lv.Columns.Add(oColHdr);
                    oColHdr = new ColumnHeader();
                    oColHdr.Text = "Inches";
                    oColHdr.Width = 130;
                    lv.Columns.Add(oColHdr);
                    int i = 0;
                    bool boDone = false;
                    while (!boDone)
                    {
                        i += 1;
                        string[] arHeaders = sLine.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // A blank line yields no tokens and adds no row, yet it still counts
                        // toward i and the row cap.
                        if (arHeaders.Length > 0)
                        {
                            // This local shadows the sStation property only inside this block.
                            // Comment-line names assigned outside it go through the property
                            // setter into textBoxID, which the station lookup below reads back.
                            string sStation = "";
                            string sDateTime = "";
                            string sInches = "";
                            int cx = 0;
                            // The loop stops at the first pair of tokens that is a date followed by
                            // a time. With "01/02/2020 10:00 0.12 G1", the Date control becomes 1
                            // and the Value control becomes 3.
                            while (cx < arHeaders.Length - 2)
                            {
                                if (arHeaders[cx].Contains("/") &&
                                    arHeaders[cx + 1].Contains(":"))
                                {
                                    sDateTime = arHeaders[cx] + " " + arHeaders[cx + 1];
                                    // These controls are written on every row. After the preview
                                    // they hold the positions found in the last row shown, and
                                    // btnRun passes those to the import.
                                    this.numericUpDownDate.Value = cx + 1;
                                    sInches = arHeaders[cx + 2];
                                    this.numericUpDownValue.Value = cx + 2 + 1;
                                    break;
                                }
                                cx += 1;
                            }
                            // When no pair of tokens is a date/time pair, a row of seven or more
                            // tokens is read as station, five date parts and value. For "G1 2020
                            // 01 02 10 00 0.12", the ID control becomes 1, Date becomes 2 and
                            // Value becomes 7.
                            if (sDateTime.Length < 1)
                            {
                                // Seven tokens are the minimum for a station, five date parts and
                                // a value.
                                if (arHeaders.Length > 6)
                                {
                                    sStation = arHeaders[0];
                                    this.numericUpDownID.Value = 1;
                                    sDateTime = arHeaders[1] + "/" + arHeaders[2] + "/" + arHeaders[3] + " " +
                                        arHeaders[4] + ":" + arHeaders[5];
                                    this.numericUpDownDate.Value = 2;
                                    sInches = arHeaders[6];
                                    this.numericUpDownValue.Value = 7;
                                }
                            }
                            if (sStation.Length < 1)
                            {
                                // A row that starts with a date has no leading station. The token
                                // after the value is used if one exists: with four tokens and
                                // Value = 3, the ID control becomes 4. Otherwise the station comes
                                // from textBoxID, which is then shown for editing.
                                if (arHeaders[0].Contains("/"))
                                {
                                    if (arHeaders.Length > this.numericUpDownValue.Value)
                                    {
                                        this.numericUpDownID.Value = this.numericUpDownValue.Value + 1;
                                        sStation = arHeaders[(int)this.numericUpDownID.Value -1 ];
                                    } else
                                    {
                                        this.textBoxID.Visible = true;
                                        sStation = this.textBoxID.Text;
                                    }
                                }
                                else
                                {
                                    this.numericUpDownID.Value = 1;
                                    sStation = arHeaders[0];
                                }
                            }
                            // The grid shows the text exactly as split. DateValue and NumberValue
                            // apply only on import.
                            ListViewItem itm = lv.Items.Add(sStation);
                            itm.SubItems.Add(sDateTime);
                            itm.SubItems.Add(sInches);
                        }
                        if (sr.EndOfStream)
                        {
                            boDone = true;
                            this.labelStatus.Text = "Read " + i.ToString() + " rows.";
                        }
                        else if (i >= iMaxRowsToLoad)
                        {
                            boDone = true;
                            this.labelStatus.Text = "Only read the first " + i.ToString() + " rows.";
                        }
                        else
                        {
                            sLine = sr.ReadLine();
                            while (!boDone && sLine.Trim().StartsWith(";"))
                            {
                                string x = GetStationNameFromCommentLine(sLine);
                                if (x.Length > 0)
                                    sStation = x;
                                // Comment lines at the end of the file end the preview without
                                // another data row.
                                if (sr.EndOfStream)
                                {
                                    boDone = true;
                                    this.labelStatus.Text = "Read " + i.ToString() + " rows.";
                                } else sLine = sr.ReadLine();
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
            else if (sMode_Type == "Flow")
            {
                // No preview is built for flow gage-definition text files.
                if (sMode == "HeaderText")
                {
                }
                else if (sMode == "DataText")
                {
                    try
                    {
                        string sLine = sr.ReadLine();
                        while (sLine.Trim().StartsWith(";"))
                        {
                            // This is the same "STATION" parse as GetStationNameFromCommentLine,
                            // but xary[0] throws when nothing follows the word. The catch below
                            // then ends the preview.
                            int idx = sLine.ToUpper().IndexOf("STATION");
                            if (idx > 0)
                            {
                                string sStation = sLine.Substring(idx + 8);
                                string[] xary = sStation.Split(new char[]
                                {
                                    ' ',
                                    '\t',
                                    '&'
                                }, StringSplitOptions.RemoveEmptyEntries);
                                sStation = xary[0];
                                // The name goes into textBoxID, which is made visible with its
                                // label so the user can check or change it.
                                this.textBoxID.Text = sStation;
                                this.textBoxID.Visible = true;
                                this.labelID.Visible = true;
                            }
                            sLine = sr.ReadLine();
                        }
                        string[] arHeaders = sLine.Split(new char[] { '\t', ' ' });
                        ColumnHeader oColHdr = new ColumnHeader();
                        oColHdr.Text = "GageName";
                        oColHdr.Width = 130;
                        lv.Columns.Add(oColHdr);
                        oColHdr = new ColumnHeader();
                        oColHdr.Text = "DateTime";
                        oColHdr.Width = 130;
                        lv.Columns.Add(oColHdr);
                        oColHdr = new ColumnHeader();
                        oColHdr.Text = "Value";
                        oColHdr.Width = 130;
                        lv.Columns.Add(oColHdr);
                        int i = 0;
                        bool boDone = false;
                        while (!boDone)
                        {
                            // i counts lines read, blank ones included, and the row cap applies to
                            // that count.
                            i += 1;
                            // Without RemoveEmptyEntries, consecutive spaces or tabs produce empty
                            // tokens, which shift the positions tested below.
                            arHeaders = sLine.Split(new char[] { '\t', ' ' });
                            // Split always returns at least one element, so every line, blank or
                            // not, adds a row to the grid.
                            if (arHeaders.Length > 0)
                            {
                                string sStation = "";
                                string sDateTime = "";
                                string sValue = "";
                                int cx = 0;
                                while (cx < arHeaders.Length - 2)
                                {
                                    if (arHeaders[cx].Contains("/") &&
                                        arHeaders[cx + 1].Contains(":"))
                                    {
                                        sDateTime = arHeaders[cx] + " " + arHeaders[cx + 1];
                                        sValue = arHeaders[cx + 2];
                                    }
                                    break;
                                }
                                // A row starting with a date takes its gage name from textBoxID,
                                // which is filled from a "STATION" comment line above or typed by
                                // the user.
                                if (arHeaders[0].Contains("/"))
                                {
                                    sStation = this.textBoxID.Text;
                                } else
                                {
                                    sStation = arHeaders[0];
                                }
                                ListViewItem itm = lv.Items.Add(sStation);
                                itm.SubItems.Add(sDateTime);
                                itm.SubItems.Add(sValue);
                            }
                            if (sr.EndOfStream)
                            {
                                boDone = true;
                                labelStatus.Text = "Read " + i.ToString() + " rows.";
                            }
                            else if (i >= iMaxRowsToLoad)
                            {
                                boDone = true;
                                labelStatus.Text = "Only read the first " + i.ToString() + " rows.";
                            }
                            else
                            {
                                sLine = sr.ReadLine();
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
            }
        }

        /// <summary>
        /// Called only from the Load handler, so the options follow the file box and Mode_Type as
        /// they are when the form opens, not later changes. Unless the file box was filled before
        /// the form opened, it has no extension here and the text-file branch runs.
        /// </summary>
        private void SetRadioButtons()
        {
            // Both options are hidden and cleared first, then shown again depending on the mode.
            // For database files they stay hidden.
            string fileExt = Path.GetExtension(this.txtDataFile.Text).ToUpper();
            // With neither option checked, browse falls back to "HeaderText" and Run leaves _Mode
            // unchanged.
            if (fileExt == ".MDB" || fileExt == ".ACCDB")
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
                // Rain shows only the data option, moved to the left-hand slot and checked. Flow
                // shows both, with gage definitions checked.
                if (this._Mode_Type =="Rain")
                {
                    this.radioButtonData.Text = "Rain Gages and Hydrographs in same file";
                    // The rain layout puts the data option in the header option's slot, because
                    // the header option stays hidden.
                    this.radioButtonData.Left = this.radioButtonHeader.Left;
                    this.radioButtonData.Visible = true;
                    // Checking it raises CheckedChanged, which shows textBoxID.
                    this.radioButtonData.Checked = true;
                } else
                {
                    this.radioButtonHeader.Visible = true;
                    // Flow starts in gage-definition mode. textBoxID stays hidden until the
                    // hydrograph option is chosen.
                    this.radioButtonHeader.Checked = true;
                    this.radioButtonData.Visible = true;
                    this.radioButtonData.Checked = false;
                }
            }
        }

        /// <summary>
        /// The form closes through this button's DialogResult of Cancel, set in
        /// InitializeComponent, when it is shown as a dialog.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The file box and the controls are read as they are when Run is pressed. Without a rain
        /// preview, the column controls still hold 0.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            // Mode follows the radio buttons at the time Run is pressed.
            if (this.radioButtonData.Checked)
                this._Mode = "DataText";
            else if (this.radioButtonHeader.Checked)
                this._Mode = "HeaderText";
            // Global.UsingSQLServer is set outside this form and chooses between the SQL Server
            // loader and the OleDb import.
            if (Global.UsingSQLServer)
            {
                // On SQL Server, the hydrograph option always loads as "DataText"/"Flow", with the
                // gage name taken from textBoxID.
                if (this.radioButtonData.Checked)
                    this.LoadTextIntoSQLServer(this.DataFilename, "DataText", "Flow", this.checkBoxOverwrite.Checked, this.textBoxID.Text);
                else
                    this.LoadTextIntoSQLServer(this.DataFilename, this.Mode, this.Mode_Type, this.checkBoxOverwrite.Checked, (int)this.numericUpDownID.Value, (int)this.numericUpDownDate.Value, (int)this.numericUpDownValue.Value);
            }
            else
            {
                // The rain import reads the column controls as 1-based numbers, so they must match
                // the file's layout.
                this.LoadTextIntoMSAccess(this.DataFilename, this.Mode, this.Mode_Type, this.checkBoxOverwrite.Checked, (int)this.numericUpDownID.Value, (int)this.numericUpDownDate.Value, (int)this.numericUpDownValue.Value);
            }
        }

        private void frmReadGageData_Load(object sender, EventArgs e)
        {
            // Runs after the constructor and after any properties set before the form is shown, so
            // Mode_Type is known here.
            this.SetRadioButtons();
        }

        private void radioButtonData_CheckedChanged(object sender, EventArgs e)
        {
            // The station box is shown only while the hydrograph/data option is checked.
            this.textBoxID.Visible = this.radioButtonData.Checked;
        }

        /// <summary>
        /// Releases the components container when disposing. base.Dispose releases the form's child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the handlers for Browse, Run, Close, the data
        /// option's CheckedChanged and the form's Load. The file dialog filter offers .txt, .dat
        /// and .csv files. btnClose carries DialogResult.Cancel, and the NetStorm option, the
        /// station box and the column panel start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRun = new Button();
            this.btnClose = new Button();
            this.FraMinFile = new GroupBox();
            this.btnBrowse = new Button();
            this.txtDataFile = new TextBox();
            this.openFileDialog1 = new OpenFileDialog();
            this.radioButtonHeader = new RadioButton();
            this.radioButtonData = new RadioButton();
            this.radioButtonNetStorm = new RadioButton();
            this.checkBoxOverwrite = new CheckBox();
            this.listView1 = new ListView();
            this.labelStatus = new Label();
            this.textBoxID = new TextBox();
            this.labelID = new Label();
            this.numericUpDownID = new NumericUpDown();
            this.labelIDCol = new Label();
            this.labelDateCol = new Label();
            this.numericUpDownDate = new NumericUpDown();
            this.numericUpDownValue = new NumericUpDown();
            this.labelValueCol = new Label();
            this.panelColumns = new Panel();
            this.FraMinFile.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownID).BeginInit();
            ((ISupportInitialize)this.numericUpDownDate).BeginInit();
            ((ISupportInitialize)this.numericUpDownValue).BeginInit();
            this.panelColumns.SuspendLayout();
            this.SuspendLayout();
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
            this.btnRun.Location = new Point(793, 588);
            this.btnRun.Margin = new Padding(3, 2, 3, 2);
            this.btnRun.Name = "btnRun";
            this.btnRun.RightToLeft = RightToLeft.No;
            this.btnRun.Size = new Size(95, 31);
            this.btnRun.TabIndex = 7;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.BackColor = SystemColors.Control;
            this.btnClose.Cursor = Cursors.Default;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = SystemColors.ControlText;
            this.btnClose.Location = new Point(900, 588);
            this.btnClose.Margin = new Padding(3, 2, 3, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = RightToLeft.No;
            this.btnClose.Size = new Size(95, 31);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // FraMinFile
            // 
            this.FraMinFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.FraMinFile.BackColor = SystemColors.Control;
            this.FraMinFile.Controls.Add(this.btnBrowse);
            this.FraMinFile.Controls.Add(this.txtDataFile);
            this.FraMinFile.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FraMinFile.ForeColor = SystemColors.ControlText;
            this.FraMinFile.Location = new Point(12, 14);
            this.FraMinFile.Margin = new Padding(3, 4, 3, 4);
            this.FraMinFile.Name = "FraMinFile";
            this.FraMinFile.Padding = new Padding(0);
            this.FraMinFile.RightToLeft = RightToLeft.No;
            this.FraMinFile.Size = new Size(983, 50);
            this.FraMinFile.TabIndex = 10;
            this.FraMinFile.TabStop = false;
            this.FraMinFile.Text = "Data File";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.BackColor = SystemColors.Control;
            this.btnBrowse.Cursor = Cursors.Default;
            this.btnBrowse.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnBrowse.FlatStyle = FlatStyle.Flat;
            this.btnBrowse.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.btnBrowse.ForeColor = SystemColors.ControlText;
            this.btnBrowse.Location = new Point(941, 18);
            this.btnBrowse.Margin = new Padding(3, 2, 3, 2);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.RightToLeft = RightToLeft.No;
            this.btnBrowse.Size = new Size(29, 22);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "…";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // txtDataFile
            // 
            this.txtDataFile.AcceptsReturn = true;
            this.txtDataFile.AllowDrop = true;
            this.txtDataFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDataFile.BackColor = SystemColors.Window;
            this.txtDataFile.BorderStyle = BorderStyle.FixedSingle;
            this.txtDataFile.Cursor = Cursors.IBeam;
            this.txtDataFile.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDataFile.ForeColor = SystemColors.WindowText;
            this.txtDataFile.Location = new Point(9, 18);
            this.txtDataFile.Margin = new Padding(3, 2, 3, 2);
            this.txtDataFile.MaxLength = 0;
            this.txtDataFile.Name = "txtDataFile";
            this.txtDataFile.RightToLeft = RightToLeft.No;
            this.txtDataFile.Size = new Size(929, 22);
            this.txtDataFile.TabIndex = 1;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Text/Dat Files (*.txt;*.dat)|*.txt;*.dat|CSV Files (*.csv)|*.csv";
            // 
            // radioButtonHeader
            // 
            this.radioButtonHeader.AutoSize = true;
            this.radioButtonHeader.Location = new Point(21, 78);
            this.radioButtonHeader.Margin = new Padding(3, 2, 3, 2);
            this.radioButtonHeader.Name = "radioButtonHeader";
            this.radioButtonHeader.Size = new Size(67, 20);
            this.radioButtonHeader.TabIndex = 4;
            this.radioButtonHeader.TabStop = true;
            this.radioButtonHeader.Text = "Gages";
            this.radioButtonHeader.UseVisualStyleBackColor = true;
            // 
            // radioButtonData
            // 
            this.radioButtonData.AutoSize = true;
            this.radioButtonData.Location = new Point(121, 78);
            this.radioButtonData.Margin = new Padding(3, 2, 3, 2);
            this.radioButtonData.Name = "radioButtonData";
            this.radioButtonData.Size = new Size(142, 20);
            this.radioButtonData.TabIndex = 3;
            this.radioButtonData.TabStop = true;
            this.radioButtonData.Text = "Gage Hydrographs";
            this.radioButtonData.UseVisualStyleBackColor = true;
            this.radioButtonData.CheckedChanged += new EventHandler(this.radioButtonData_CheckedChanged);
            // 
            // radioButtonNetStorm
            // 
            this.radioButtonNetStorm.AutoSize = true;
            this.radioButtonNetStorm.Location = new Point(295, 78);
            this.radioButtonNetStorm.Margin = new Padding(3, 2, 3, 2);
            this.radioButtonNetStorm.Name = "radioButtonNetStorm";
            this.radioButtonNetStorm.Size = new Size(104, 20);
            this.radioButtonNetStorm.TabIndex = 5;
            this.radioButtonNetStorm.TabStop = true;
            this.radioButtonNetStorm.Text = "NetStorm DB";
            this.radioButtonNetStorm.UseVisualStyleBackColor = true;
            this.radioButtonNetStorm.Visible = false;
            // 
            // checkBoxOverwrite
            // 
            this.checkBoxOverwrite.AutoSize = true;
            this.checkBoxOverwrite.Location = new Point(21, 103);
            this.checkBoxOverwrite.Margin = new Padding(3, 2, 3, 2);
            this.checkBoxOverwrite.Name = "checkBoxOverwrite";
            this.checkBoxOverwrite.Size = new Size(83, 20);
            this.checkBoxOverwrite.TabIndex = 6;
            this.checkBoxOverwrite.Text = "Overwrite";
            this.checkBoxOverwrite.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(12, 130);
            this.listView1.Margin = new Padding(4, 4, 4, 4);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(981, 451);
            this.listView1.TabIndex = 11;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(8, 596);
            this.labelStatus.Margin = new Padding(4, 0, 4, 0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(0, 16);
            this.labelStatus.TabIndex = 12;
            // 
            // textBoxID
            // 
            this.textBoxID.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxID.Location = new Point(735, 101);
            this.textBoxID.Margin = new Padding(4, 4, 4, 4);
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.Size = new Size(259, 22);
            this.textBoxID.TabIndex = 13;
            this.textBoxID.Visible = false;
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new Point(647, 105);
            this.labelID.Margin = new Padding(4, 0, 4, 0);
            this.labelID.Name = "labelID";
            this.labelID.Size = new Size(68, 16);
            this.labelID.TabIndex = 14;
            this.labelID.Text = "Station ID:";
            this.labelID.Visible = false;
            // 
            // numericUpDownID
            // 
            this.numericUpDownID.Location = new Point(64, 1);
            this.numericUpDownID.Margin = new Padding(4, 4, 4, 4);
            this.numericUpDownID.Name = "numericUpDownID";
            this.numericUpDownID.Size = new Size(53, 22);
            this.numericUpDownID.TabIndex = 15;
            // 
            // labelIDCol
            // 
            this.labelIDCol.AutoSize = true;
            this.labelIDCol.Location = new Point(4, 4);
            this.labelIDCol.Margin = new Padding(4, 0, 4, 0);
            this.labelIDCol.Name = "labelIDCol";
            this.labelIDCol.Size = new Size(47, 16);
            this.labelIDCol.TabIndex = 16;
            this.labelIDCol.Text = "ID Col.";
            // 
            // labelDateCol
            // 
            this.labelDateCol.AutoSize = true;
            this.labelDateCol.Location = new Point(172, 4);
            this.labelDateCol.Margin = new Padding(4, 0, 4, 0);
            this.labelDateCol.Name = "labelDateCol";
            this.labelDateCol.Size = new Size(63, 16);
            this.labelDateCol.TabIndex = 17;
            this.labelDateCol.Text = "Date Col.";
            // 
            // numericUpDownDate
            // 
            this.numericUpDownDate.Location = new Point(248, 1);
            this.numericUpDownDate.Margin = new Padding(4, 4, 4, 4);
            this.numericUpDownDate.Name = "numericUpDownDate";
            this.numericUpDownDate.Size = new Size(53, 22);
            this.numericUpDownDate.TabIndex = 18;
            // 
            // numericUpDownValue
            // 
            this.numericUpDownValue.Location = new Point(435, 1);
            this.numericUpDownValue.Margin = new Padding(4, 4, 4, 4);
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Size = new Size(53, 22);
            this.numericUpDownValue.TabIndex = 20;
            // 
            // labelValueCol
            // 
            this.labelValueCol.AutoSize = true;
            this.labelValueCol.Location = new Point(353, 4);
            this.labelValueCol.Margin = new Padding(4, 0, 4, 0);
            this.labelValueCol.Name = "labelValueCol";
            this.labelValueCol.Size = new Size(69, 16);
            this.labelValueCol.TabIndex = 19;
            this.labelValueCol.Text = "Value Col.";
            // 
            // panelColumns
            // 
            this.panelColumns.Controls.Add(this.labelIDCol);
            this.panelColumns.Controls.Add(this.numericUpDownValue);
            this.panelColumns.Controls.Add(this.numericUpDownID);
            this.panelColumns.Controls.Add(this.labelValueCol);
            this.panelColumns.Controls.Add(this.labelDateCol);
            this.panelColumns.Controls.Add(this.numericUpDownDate);
            this.panelColumns.Location = new Point(123, 102);
            this.panelColumns.Margin = new Padding(4, 4, 4, 4);
            this.panelColumns.Name = "panelColumns";
            this.panelColumns.Size = new Size(500, 27);
            this.panelColumns.TabIndex = 21;
            this.panelColumns.Visible = false;
            // 
            // frmReadGageData
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1007, 626);
            this.Controls.Add(this.panelColumns);
            this.Controls.Add(this.labelID);
            this.Controls.Add(this.textBoxID);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.checkBoxOverwrite);
            this.Controls.Add(this.radioButtonNetStorm);
            this.Controls.Add(this.radioButtonData);
            this.Controls.Add(this.radioButtonHeader);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.FraMinFile);
            this.Margin = new Padding(3, 2, 3, 2);
            this.Name = "frmReadGageData";
            this.ShowIcon = false;
            this.Text = "Read Gage Data";
            this.Load += new EventHandler(this.frmReadGageData_Load);
            this.FraMinFile.ResumeLayout(false);
            this.FraMinFile.PerformLayout();
            ((ISupportInitialize)this.numericUpDownID).EndInit();
            ((ISupportInitialize)this.numericUpDownDate).EndInit();
            ((ISupportInitialize)this.numericUpDownValue).EndInit();
            this.panelColumns.ResumeLayout(false);
            this.panelColumns.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

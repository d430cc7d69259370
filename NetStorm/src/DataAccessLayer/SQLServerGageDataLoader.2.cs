/*
 * Loads gauge definitions and gauge time series into SQL Server tables, either from comma- or
 * space-delimited text files or from an Access database opened through the ACE OLEDB provider. A
 * caller sets Mode_Type first, which picks the flow or rain table names, default headers and
 * Access queries. The caller then sets Server, Database, Mode, Filename and Overwrite, and finally
 * calls LoadGageData. The text loaders fetch an empty copy of the destination table, map header
 * names onto its columns, fill it row by row in memory and hand it to SQLServerAccess for one bulk
 * copy. The Access path instead runs INSERT ... SELECT statements inside Access that write
 * straight into the SQL Server tables through an ODBC target, and every step appends to one log
 * shown at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Linq;


namespace NetStorm.DataAccessLayer
{
    /// <summary>
    /// An instance keeps state between calls. The log, SrcFields, DstFields, the destination
    /// DataTable and the name-to-ID dictionaries are fields that each load overwrites. The log is
    /// never cleared, so a reused instance shows earlier messages again.
    /// </summary>
    class SQLServerGageDataLoader
    {
        public SQLServerGageDataLoader()
        {
        }

        private string _Mode = "";
        private string _Mode_Type = "";
        private string _Filename = "";
        private bool _Overwrite = false;
        private string _Server = "";
        private string _Database = "";
        private int _idxStation = -1;
        private int _idxDate = -1;
        private int _idxValue = -1;

        /// <summary>
        /// Access query giving one row per gauge and source file. The rain form returns an empty
        /// file name for every gauge, which loadGageFilenamesTable matches by inserting '' into the
        /// rain filename table.
        /// </summary>
        string sSQL_AccessGagenumsAndFilenames = "";
        /// <summary>
        /// Schema-only queries rebuilt by the Mode_Type setter. The always-false WHERE returns no
        /// rows, so filling a DataTable from them yields just the destination columns in table
        /// order.
        /// </summary>
        private string sSQL_SQLServerGagesEmptyTable = "";
        private string sSQL_SQLServerGageDataEmptyTable = "";

        /// <summary>
        /// Table and column names switched by Mode_Type. sGageID, sGageName and sAltGageName are
        /// upper case because they are searched for in GetFieldList output, which is upper-cased.
        /// </summary>
        private string sGageNames = "";
        private string sGageData = "";
        private string sGageDataFileNames = "";
        private string sSrcGages = "";
        private string sGageID = "GAGEID";
        private string sGageName = "GAGENAME";
        private string sAltGageName = "GAGENUM";

        /// <summary>
        /// Must be set before any load, because the other methods read the table names, headers and
        /// SQL built here. A value other than Flow or Rain keeps the previous names but still
        /// rebuilds the two empty-table queries from them.
        /// </summary>
        public string Mode_Type
        {
            get { return _Mode_Type; }
            set
            {
                _Mode_Type = value;
                if (_Mode_Type == MODE_TYPE_FLOW)
                {
                    DEFAULTGAGEHEADER = "\"Gagenum\",\"Conduit\",\"Junction\",\"Station\",\"Offset\",\"Comment\",\"Interval\",\"Plot\",\"GraphHeader\",\"ConduitDepth\",\"MaxXValue\",\"MaxYValue\",\"MinXvalue\",\"MinYValue\",\"MajorIncrement\",\"MinorIncrement\",\"RainGagenum\",\"RainCumulative\",\"Rain_MaxYValue\",\"Rain_MajorIncrement\",\"PlotSequence\"";
                    DEFAULTGAGEDATAHEADER = "\"Gagenum\",\"DateTime\",\"WaterLevel\",\"ftpersec\",\"Flowrate\",\"ErrorFlag\",\"FileName\"";
                    sSQL_AccessGagenumsAndFilenames = "Select distinct [Gagenum], [FileName] from [GageData] ORDER BY [Gagenum], [FileName]";

                    sGageData = Global.SWMMTableGageData;
                    sGageNames = Global.SWMMTableGages;
                    sGageDataFileNames = "[Observed_GageDataFileNames]";
                    sSrcGages = "[Gages]";
                    sGageID = "GAGEID";
                    sGageName = "GAGENAME";
                    sAltGageName = "GAGENUM";

                }
                else if (_Mode_Type == MODE_TYPE_RAIN)
                {
                    DEFAULTGAGEHEADER = "\"RainGage\",\"Interval\",\"Units\",\"StartDate\",\"EndDate\"";
                    DEFAULTGAGEDATAHEADER = "\"RainGage\",\"DateTime\",\"Value\",\"FileName\"";
                    sSQL_AccessGagenumsAndFilenames = "Select distinct [RainGagenum], '' as [FileName] from [RainData] ORDER BY [RainGagenum]";

                    sGageData = Global.SWMMTableRainData;
                    sGageNames = Global.SWMMTableRainGages;
                    sGageDataFileNames = "[Observed_RainDataFileNames]";
                    // Rain has no separate gauge source table in Access, so loadGagesTable takes
                    // the distinct gauge numbers from the rain data table instead.
                    sSrcGages = "[RainData]";
                    sGageID = "RAINGAGEID";
                    sGageName = "RAINGAGE";
                    sAltGageName = "RAINGAGENUM";

                }

                // Built after the branch so both queries always use the table names current at
                // that moment.
                sSQL_SQLServerGagesEmptyTable = "Select * from " + sGageNames + " Where (1 = -1)";
                sSQL_SQLServerGageDataEmptyTable = "Select * from " + sGageData + " Where (1 = -1)";
            }
        }

        /// <summary>
        /// Mode selects the loader in LoadGageData. The Access connection string is built only when
        /// Mode is NetStorm and a file name is set. The Filename setter repeats the same check, so
        /// the two can be set in either order.
        /// </summary>
        public string Mode
        {
            get { return _Mode; }
            set { 
                _Mode = value;
                if (_Mode == MODE_NETSTORM && _Filename.Length > 0)
                {
                    ConnString_MSAccess = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source = " + _Filename;
                }
            }
        }

        public string Filename
        {
            get { return _Filename; }
            set
            {
                _Filename = value;
                if (_Mode == MODE_NETSTORM && _Filename.Length > 0)
                {
                    ConnString_MSAccess = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source = " + _Filename;
                }
            }
        }

        public bool Overwrite
        {
            get { return _Overwrite; }
            set { _Overwrite = value; }
        }

        /// <summary>
        /// Server and Database each rebuild the SQL Server connection string once the other is
        /// non-empty, so their order does not matter. The string uses Windows authentication and a
        /// 120 second connect timeout. The same two values are also substituted for $SERVER and
        /// $DATABASE in the ODBC targets of the Access statements.
        /// </summary>
        public string Server
        {
            get { return _Server; }
            set
            {
                _Server = value;
                if (_Database.Length > 0)
                {
                    ConnString_SQLServer = "Data Source=" + _Server + ";";
                    ConnString_SQLServer = ConnString_SQLServer + "Initial Catalog=" + _Database + ";";
                    ConnString_SQLServer = ConnString_SQLServer + "Connection Timeout=120;";
                    ConnString_SQLServer = ConnString_SQLServer + "Integrated Security=SSPI";
                }
            }
        }

        public string Database
        {
            get { return _Database; }
            set
            {
                _Database = value;
                if (_Server.Length > 0)
                {
                    ConnString_SQLServer = "Data Source=" + _Server + ";";
                    ConnString_SQLServer = ConnString_SQLServer + "Initial Catalog=" + _Database + ";";
                    ConnString_SQLServer = ConnString_SQLServer + "Connection Timeout=120;";
                    ConnString_SQLServer = ConnString_SQLServer + "Integrated Security=SSPI";
                }
            }
        }

        public int idxStation
        {
            get { return _idxStation; }
            set { _idxStation = value; }
        }

        public int idxDate
        {
            get { return _idxDate; }
            set { _idxDate = value; }
        }

        public int idxValue
        {
            get { return _idxValue; }
            set { _idxValue = value; }
        }



        /// <summary>
        /// Built only by the property setters and left empty until both parts of each are set.
        /// </summary>
        private string ConnString_MSAccess = "";
        private string ConnString_SQLServer = "";

        /// <summary>
        /// SrcFields is the bracketed source column list of the current load, and DstFields is the
        /// bracketed destination column list filled by GetDestGagesTable. GetFieldList turns both
        /// into upper-case names whose positions drive the field maps.
        /// </summary>
        private string SrcFields = "";
        private string DstFields = "";

        private string _Log = "";

        /// <summary>
        /// Headers used when a file's first line looks like data rather than names. Mode_Type
        /// replaces the first two with the flow or rain set, and the CSV loader uses
        /// DEFAULTRAINDATAHEADER for rain.
        /// </summary>
        public string DEFAULTGAGEHEADER = "\"Gagenum\",\"Conduit\",\"Junction\",\"Station\",\"Offset\",\"Comment\",\"Interval\",\"Plot\",\"GraphHeader\",\"ConduitDepth\",\"MaxXValue\",\"MaxYValue\",\"MinXvalue\",\"MinYValue\",\"MajorIncrement\",\"MinorIncrement\",\"RainGagenum\",\"RainCumulative\",\"Rain_MaxYValue\",\"Rain_MajorIncrement\",\"PlotSequence\"";
        public string DEFAULTGAGEDATAHEADER = "\"Gagenum\",\"DateTime\",\"WaterLevel\",\"ftpersec\",\"Flowrate\",\"ErrorFlag\",\"FileName\"";
        public string DEFAULTRAINDATAHEADER = "\"RainGage\",\"Year\",\"Month\",\"Day\",\"Hour\",\"Minute\",\"Value\"";
        /// <summary>
        /// When GageName is non-empty, the CSV loader replaces the file's header with a fixed one.
        /// It also wraps every data row with this gauge name in front and SourceFileName at the
        /// end.
        /// </summary>
        public string GageName = "";
        public string SourceFileName = "";

        public string Log
        {
            get { return _Log; }
        }

        public void LogString(string sLog)
        {
            _Log += sLog;
        }

        /// <summary>
        /// Wraps the message in banner lines and names the calling module. Callers usually follow
        /// it with LogString of the failing SQL so both appear together.
        /// </summary>
        public void LogError(string sErr, string sModule)
        {
            _Log += "\r\n******** ERROR ********\r\n";
            _Log += sErr;
            _Log += "\r\nIn " + sModule;
            _Log += "\r\n******** ERROR ********\r\n";
        }

        /// <summary>
        /// Mode and Mode_Type values, compared by exact, case-sensitive string equality.
        /// </summary>
        public const string MODE_GAGES = "HeaderText";
        public const string MODE_GAGEDATA = "DataText";
        public const string MODE_NETSTORM = "NetStorm";
        public const string MODE_TYPE_RAIN = "Rain";
        public const string MODE_TYPE_FLOW = "Flow";

        /// <summary>
        /// Runs one statement through Access inside a read-uncommitted transaction and commits it.
        /// Returns the affected-row count, -2 when the statement fails before commit, and -3 when
        /// the connection or transaction cannot be opened. Both failures are logged with the SQL,
        /// and callers treat any negative value as failure.
        /// </summary>
        private int ExecNonQueryAccess(string sSQL, string sConn)
        {
            int nRet = -1;
            //
            OleDbConnection Conn = new OleDbConnection(sConn);
            try
            {
                Conn.Open();
                OleDbTransaction trans = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                OleDbCommand cmd = new OleDbCommand(sSQL, Conn);
                cmd.Transaction = trans;

                try
                {
                    nRet = cmd.ExecuteNonQuery();
                    trans.Commit();
                }
                catch (Exception exInner)
                {
                    LogError(exInner.Message, "ExecNonQueryAccess 1");
                    LogString(sSQL);

                    nRet = -2;
                }
                finally
                {
                    cmd = null;
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "ExecNonQueryAccess 2");
                LogString(sSQL);

                nRet = -3;
            }
            finally
            {
                // Closed in finally so a failed statement does not leave the Access file open.
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
                Conn = null;
            }
            //
            //
            return nRet;
        }

        /// <summary>
        /// Returns an empty DataTable with the destination columns for the given mode. As a side
        /// effect it sets DstFields to those column names in order, and the text loaders rely on
        /// that order: position i in their value arrays is column i of this table. On error the
        /// table comes back without columns, and DstFields keeps its previous value.
        /// </summary>
        private DataTable GetDestGagesTable(string sMode)
        {
            string sSQL = "";

            DataTable dt = new DataTable();

            SqlConnection cn = new SqlConnection(ConnString_SQLServer);

            try
            {
                cn.Open();

                if (sMode == MODE_GAGES)
                    sSQL = sSQL_SQLServerGagesEmptyTable;
                else if (sMode == MODE_GAGEDATA)
                    sSQL = sSQL_SQLServerGageDataEmptyTable;

                SqlDataAdapter da = new SqlDataAdapter(sSQL, cn);
                da.SelectCommand.CommandTimeout = 180;
                da.Fill(dt);

                // Example: columns GageID, DateTime, WaterLevel give DstFields
                // "[GageID],[DateTime],[WaterLevel]".
                DstFields = "[" + dt.Columns[0].ColumnName + "]";
                for (int i = 1; i < dt.Columns.Count; i++)
                {
                    DstFields += ",[" + dt.Columns[i].ColumnName + "]";
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetDestTable");
                LogString(sSQL);
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }

            return dt;
        }

        /// <summary>
        /// Copies data from the Access file into SQL Server in an order that matters. It reads each
        /// source gauge's file names, inserts file names and gauge names into the destination and
        /// reads back their IDs. It then runs one INSERT ... SELECT per gauge and file pair known
        /// on both sides, stamping rows with those IDs. Pairs without a destination ID are skipped
        /// without a log entry. The return value is the row count of the last insert run, or -2 if
        /// none ran.
        /// </summary>
        private int LoadGagesAndHydrographsFromMSAccess()
        {
            int nRet = -2;
            
            // dctSourceGageAndFileNames is Gagenum and List of FileNames from Source
            dctSourceGageAndFileNames = GetSourceGageAndFileNames();

            //Retrieve Dictionary of FileNames and IDs that exist in destination table.
            dctDestGageFileNames = loadGageFilenamesTable();

            //Retrieve Dictionary of GageNames and IDs that exist in the destination table.
            dctDestGageNames = loadGagesTable();

            int k = 0;
            foreach (KeyValuePair<string, List<string>> kvp in dctSourceGageAndFileNames)
            {
                k++;
                string sGagenum = kvp.Key;
                List<string> lsFileNames = kvp.Value;
                int nGagenum = 0;

                if (dctDestGageNames.ContainsKey(sGagenum))
                {
                    nGagenum = dctDestGageNames[sGagenum];

                    foreach (string sFilename in lsFileNames)
                    {
                        int nFileNameID = 0;
                        if (dctDestGageFileNames.ContainsKey(sFilename))
                        {
                            nFileNameID = dctDestGageFileNames[sFilename];

                            string sSQL = "Insert into ";

                            if (_Mode_Type == MODE_TYPE_RAIN)
                            {
                                // The bracketed ODBC string makes Access write into the SQL Server
                                // table. Rain rows are selected by gauge only, since the rain
                                // source has no file name column and its single file name is ''.
                                sSQL += "[ODBC;DRIVER=SQL Server Native Client 11.0;SERVER=$SERVER;DATABASE=$DATABASE;Trusted_Connection=Yes].";
                                sSQL += Global.SWMMTableRainData;
                                sSQL += " ([RainGageID], [DateTime], [Value], [FileNameID]) ";

                                sSQL += " SELECT " + nGagenum.ToString();
                                sSQL += ", [DateTime], [Inches], " + nFileNameID.ToString();
                                sSQL += " FROM [RainData]";
                                // Single quotes are doubled so a name such as A'B stays one SQL
                                // literal.
                                sSQL += " WHERE [RainGagenum] = '" + sGagenum.Replace("'", "''") + "' ";
                            }
                            else if (_Mode_Type == MODE_TYPE_FLOW)
                            {
                                sSQL += "[ODBC;DRIVER=SQL Server Native Client 11.0;SERVER=$SERVER;DATABASE=$DATABASE;Trusted_Connection=Yes].";
                                sSQL += Global.SWMMTableGageData;
                                sSQL += " ([GageID], [DateTime], [WaterLevel], [Ftpersec], [Flowrate], [ErrorFlag], [FileNameID]) ";

                                sSQL += " SELECT " + nGagenum.ToString();
                                sSQL += ", [DateTime], [WaterLevel], [Ftpersec], [Flowrate], [ErrorFlag], " + nFileNameID.ToString();
                                sSQL += " FROM [GageData]";
                                sSQL += " WHERE [Gagenum] = '" + sGagenum.Replace("'", "''") + "' and [Filename] = '" + sFilename.Replace("'", "''") + "' ";
                            }

                            // Both forms end with this ORDER BY, so rows are inserted in time
                            // order.
                            sSQL += " ORDER BY [DateTime] ";

                            sSQL = sSQL.Replace("$SERVER", Server);
                            sSQL = sSQL.Replace("$DATABASE", Database);

                            // Each pair runs with its own connection and transaction, so a failed
                            // pair leaves pairs already committed in place.
                            nRet = ExecNonQueryAccess(sSQL, ConnString_MSAccess);
                            if (nRet < 0)
                            {
                                LogError("There was an error loading the GageData data. No data was loaded.", "LoadGagesAndHydrographsFromMSAccess");
                                LogString(sSQL);
                            }
                        }
                    }
                }
            }


            return nRet;
        }

        /// <summary>
        /// Inserts file names into the destination filename table through Access, then reads back
        /// the name-to-ID dictionary. Flow copies every distinct file name in the source GageData;
        /// rain inserts one empty name. The insert's result is not checked here, because
        /// ExecNonQueryAccess has already logged any failure, and the read-back still runs.
        /// </summary>
        private Dictionary<string, int> loadGageFilenamesTable()
        {
            Dictionary<string, int> _dctDestGageFileNames = new Dictionary<string, int>();
            string sSQL;

            sSQL = "Insert into ";
            sSQL += "[ODBC;DRIVER=SQL Server Native Client 11.0;SERVER=$SERVER;DATABASE=$DATABASE;Trusted_Connection=Yes].";
            sSQL += sGageDataFileNames;
            sSQL += " ( [FileName] ) ";

            if (_Mode_Type == MODE_TYPE_RAIN)
            {
                sSQL += "VALUES ('')";
            }
            else if (_Mode_Type == MODE_TYPE_FLOW)
            {
                sSQL += " SELECT Distinct [FileName] ";
                sSQL += " FROM [GageData]";
            }

            sSQL = sSQL.Replace("$SERVER", Server);
            sSQL = sSQL.Replace("$DATABASE", Database);

            try
            {
                int n = ExecNonQueryAccess(sSQL, ConnString_MSAccess);
                _dctDestGageFileNames = SQLServerAccess.GetFileNamesAndIDs(sGageData, "FileName");
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "loadGageFilenamesTable");
                LogString(sSQL);
            }

            return _dctDestGageFileNames;
        }

        /// <summary>
        /// Copies the distinct gauge names into the destination gauge table, then reads back each
        /// name with its ID. For rain, the SrcFields field is overwritten here with the DISTINCT
        /// select, and for flow with the Gagenum column.
        /// </summary>
        private Dictionary<string, int> loadGagesTable()
        {
            Dictionary<string, int> _dctDestGageNames = new Dictionary<string, int>();

            // Starts from whatever SrcFields an earlier load left; only an unrecognised Mode_Type
            // keeps that value.
            string sSrcFields = SrcFields;

            if (_Mode_Type == MODE_TYPE_RAIN)
            {
                sSrcFields = "[RainGage]";
                SrcFields = " DISTINCT [RainGagenum] ";
            }
            else if (_Mode_Type == MODE_TYPE_FLOW)
            {
                sSrcFields = SrcFields = "[Gagenum]";
            }

            // For flow this renames [Gagenum] to the destination column [GageName]. For rain,
            // sSrcFields is already [RainGage], so the Replace finds nothing.
            if (Mode_Type == MODE_TYPE_FLOW)
                sSrcFields = sSrcFields.Replace("[Gagenum]", "[GageName]");
            else if (Mode_Type == MODE_TYPE_RAIN)
                sSrcFields = sSrcFields.Replace("[RainGagenum]", "[RainGage]");

            // Resulting statements for rain: Insert into <rain gauges> ( [RainGage] ) SELECT
            // DISTINCT [RainGagenum] FROM [RainData]. For flow: Insert into <gauges> ( [GageName]
            // ) SELECT [Gagenum] FROM [Gages].
            string sSQL = "Insert into ";
            sSQL += "[ODBC;DRIVER=SQL Server Native Client 11.0;SERVER=$SERVER;DATABASE=$DATABASE;Trusted_Connection=Yes].";
            sSQL += sGageNames;
            sSQL += " ( " + sSrcFields + " ) ";
            sSQL += " SELECT " + SrcFields;
            sSQL += " FROM " + sSrcGages;

            sSQL = sSQL.Replace("$SERVER", Server);
            sSQL = sSQL.Replace("$DATABASE", Database);

            try
            {
                int n = ExecNonQueryAccess(sSQL, ConnString_MSAccess);
                _dctDestGageNames = GetDestGageNamesAndIDs();
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "loadGagesTable");
                LogString(sSQL);
            }

            return _dctDestGageNames;
        }

        /// <summary>
        /// Name-to-ID dictionary from SQLServerAccess for the current mode's data table. The
        /// loaders look gauge names up in it to fill the ID column.
        /// </summary>
        private Dictionary<string, int> GetDestGageNamesAndIDs()
        {
            Dictionary<string, int> _dctDestGageNames = SQLServerAccess.GetElementNamesAndIDs(sGageData);
            return _dctDestGageNames;
        }

        /// <summary>
        /// File-name-to-ID dictionary for the current mode's data table, read with the FileName
        /// column.
        /// </summary>
        private Dictionary<string, int> GetDestGageFileNamesAndIDs()
        {
            Dictionary<string, int> _dctDestGageFileNames = SQLServerAccess.GetFileNamesAndIDs(sGageData, "FileName");
            return _dctDestGageFileNames;
        }

        /// <summary>
        /// Reads the Access query chosen by Mode_Type into a map from gauge number to its distinct
        /// file names. Rows with a null gauge or null file name are dropped, so a gauge whose rows
        /// all have null file names never appears and is never loaded. Errors are logged, and the
        /// entries read so far are returned.
        /// </summary>
        private Dictionary<string, List<string>> GetSourceGageAndFileNames()
        {
            Dictionary<string, List<string>> dctGagenumAndFilenames = new Dictionary<string, List<string>>();

            OleDbConnection cnx = new OleDbConnection(ConnString_MSAccess);

            try
            {
                cnx.Open();

                OleDbCommand cmdSel = new OleDbCommand(sSQL_AccessGagenumsAndFilenames, cnx);
                OleDbDataReader rdr = cmdSel.ExecuteReader();
                try
                {
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            string sGagenum = "";
                            if (rdr.GetValue(0) != DBNull.Value && rdr.GetValue(0) != null)
                            {
                                sGagenum = rdr.GetString(0);
                                string sFilename = "";
                                if (rdr.GetValue(1) != DBNull.Value && rdr.GetValue(1) != null)
                                {
                                    sFilename = rdr.GetString(1);
                                    if (dctGagenumAndFilenames.ContainsKey(sGagenum))
                                    {
                                        // Keeps each gauge's list free of repeated file names.
                                        if (!dctGagenumAndFilenames[sGagenum].Contains(sFilename))
                                        {
                                            dctGagenumAndFilenames[sGagenum].Add(sFilename);
                                        }
                                    }
                                    else
                                    {
                                        List<string> lstr = new List<string>();
                                        lstr.Add(sFilename);
                                        dctGagenumAndFilenames.Add(sGagenum, lstr);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex1)
                {
                    LogError(ex1.Message, "GetSourceGageAndFileNames 1");
                }
                finally
                {
                    rdr.Close();
                }

            }
            catch (Exception ex2)
            {
                LogError(ex2.Message, "GetSourceGageAndFileNames 2");
            }
            finally
            {
                if (cnx.State == ConnectionState.Open)
                    cnx.Close();
                cnx = null;
            }

            return dctGagenumAndFilenames;
        }


        /// <summary>
        /// Filled by each load: source gauges with their file names, and destination gauge names
        /// and file names mapped to their database IDs.
        /// </summary>
        private Dictionary<string, List<string>> dctSourceGageAndFileNames;
        private Dictionary<string, int>  dctDestGageNames;
        private Dictionary<string, int>  dctDestGageFileNames;

        /// <summary>
        /// Schema-only destination table that the text loaders fill in memory before the single
        /// bulk copy; each load replaces it.
        /// </summary>
        private DataTable dtDest;

        /// <summary>
        /// The public entry point, which dispatches on Mode. For DataText the extension decides the
        /// format: .csv in any letter case uses the CSV loader, and every other extension is read
        /// as space-delimited rain data. An unrecognised Mode loads nothing and returns false. The
        /// modal results dialog is shown in every case, blocks until closed and shows the whole
        /// accumulated log.
        /// </summary>
        public bool LoadGageData()
        {
            bool bRet = false;

            dlgResults dlg;
            switch (Mode)
            {
                case MODE_GAGES:
                    bRet = LoadGagesFromText();
                    break;
                case MODE_GAGEDATA:
                    string sExt = Path.GetExtension(_Filename);
                    if (sExt.ToUpper() == ".CSV")
                        bRet = LoadGageHydrographsFromCSV();
                    else
                        bRet = LoadRainGageHydrographsFromSpaceDelimitedText();
                    break;
                case MODE_NETSTORM:
                    // Success here means the last Access insert affected at least one row.
                    bRet = LoadGagesAndHydrographsFromMSAccess() > 0;
                    break;
            }

            dlg = new dlgResults();
            dlg.textBox1.Text = _Log;
            dlg.ShowDialog();

            return bRet;
        }

        /// <summary>
        /// Reads lines of station, year, month, day, hour, minute and value separated by spaces or
        /// tabs, and bulk copies them into the rain data table. It forces Mode_Type to Rain,
        /// replacing the caller's setting. With Overwrite it first deletes every row from
        /// [Observed_RainData]. Returns true once at least one line was posted to the in-memory
        /// table, whatever the outcome of the bulk copy.
        /// </summary>
        private bool LoadRainGageHydrographsFromSpaceDelimitedText()
        {
            bool bRet = false;

            Mode_Type = SQLServerGageDataLoader.MODE_TYPE_RAIN;

            if (Overwrite)
            {
                int nRet = SQLServerAccess.ExecNonQuerySQLServer("Delete from [Observed_RainData]", true);
                // Only values below -1 count as failure here, so a result of -1 is logged as
                // success.
                if (nRet < -1)
                {
                    LogError("There was an error clearing existing data from [Observed_RainData]", "LoadRainGageHydrographsFromSpaceDelimitedText");
                }
                else
                {
                    LogString("Cleared existing data from [Observed_RainData]\r\n");
                }
            }

            dtDest = GetDestGagesTable(MODE_GAGEDATA);
            // Fixed source layout, which GetFieldList turns into RAINGAGENUM, DATETIME and VALUE,
            // matched to the first three tokens of each line.
            SrcFields = "[RainGagenum],[DateTime],[Value]";

            List<string> lstDstFields = GetFieldList(DstFields);
            List<string> lstSrcFields = GetFieldList(SrcFields);

            if (!File.Exists(_Filename))
            {
                LogError("File not found: '" + _Filename + "'", "LoadGageHydrographsFromSpaceDelimitedText");
                return bRet;
            }

            dctDestGageNames = GetDestGageNamesAndIDs();
            dctDestGageFileNames = GetDestGageFileNamesAndIDs();

            int[] arrFieldMap = new int[lstSrcFields.Count];
            arrFieldMap.Initialize();

            // RAINGAGENUM has no destination column of its own, so it is pointed at RAINGAGEID, a
            // slot the per-line ID overwrites below. GAGENUM is pointed at GAGENAME.
            for (int i = 0; i < lstSrcFields.Count; i++)
            {
                //Get array of indices for source to destination field correspondence
                arrFieldMap[i] = lstDstFields.IndexOf(lstSrcFields[i]);
                if (arrFieldMap[i] < 0)
                {
                    if (lstSrcFields[i] == "GAGENUM")
                        arrFieldMap[i] = lstDstFields.IndexOf("GAGENAME");
                    else if (lstSrcFields[i] == "RAINGAGENUM")
                        arrFieldMap[i] = lstDstFields.IndexOf("RAINGAGEID");
                    else
                        LogError("Field not found in Destination table: '" + lstSrcFields[i] + "'", "LoadGagesFromText");
                }
            }


            int nIdIdx = lstDstFields.IndexOf (sGageID);         // get RainGageID from destination table Name = "RainGageID" or GageID
            int nFilenameIDIdx = lstDstFields.IndexOf("FILENAMEID"); // get FilenameID from destination table Name = "FilenameID"

            // With the fixed source list this falls back to RAINGAGENUM, position 0, so the gauge
            // name is always the first token.
            int nNameIdx = lstSrcFields.IndexOf(sGageName);                // get RainGageName from source table Name = "RainGage" or GAGENUM
            if (nNameIdx < 0)
                nNameIdx = lstSrcFields.IndexOf(sAltGageName); 

            int nFileNameIdx = lstSrcFields.IndexOf("FILENAME");  // get Filename from source table Name = "Filename"

            int nGagenum = -1, nFilenameId = -1;

            StreamReader rAll = new StreamReader(_Filename);
            try
            {
                while (!rAll.EndOfStream)
                {
                    string sRead = rAll.ReadLine();
                    // Lines whose first non-blank character is ';' are comments and are skipped.
                    if (sRead.Trim().StartsWith(";"))
                        continue;

                    // RemoveEmptyEntries lets columns be separated by any run of spaces or tabs;
                    // tokens after the seventh are ignored.
                    string[] arrStrs = sRead.Split(new char[] { ' ', '\t' }, 
                                                    StringSplitOptions.RemoveEmptyEntries);
                    if (arrStrs.Length < 7)
                    {
                        LogError("Expected 7 substrings in string: '" + sRead + "'", "LoadGageHydrographsFromSpaceDelimitedText");
                        continue;
                    }

                    //Format Date for SQLServer
                    string sStation = arrStrs[0];
                    // Builds month/day/year hour:minute from the tokens. For example, tokens G Y M
                    // D h m v give "M/D/Y h:m". PostStringsToNewRecordInTable later parses this
                    // with Convert.ToDateTime under the current culture.
                    string sDate = arrStrs[2] + "/" + arrStrs[3] + "/" + arrStrs[1] + " " + arrStrs[4]+ ":" + arrStrs[5];
                    string sValue = arrStrs[6];

                    string[] strsHyd = new string[lstDstFields.Count];
                    strsHyd.Initialize();

                    // Copies tokens 0 to 2 into their mapped columns. Token 1 is the year and
                    // token 2 the month, so the DATETIME and VALUE slots get raw parts that are
                    // replaced below.
                    for (int i = 0; i < arrFieldMap.Length; i++)
                    {
                        if (arrFieldMap[i] > -1)
                        {
                            strsHyd[arrFieldMap[i]] = arrStrs[i];
                        }
                    }

                    //RainGageID  get rainGageId from rainGageNames table
                    nGagenum = SQLServerAccess.GetElementNameIDForElementName("RainGage", ref dctDestGageNames, StripQuotes(arrStrs[nNameIdx]));

                    // The gauge ID comes from the name in token 0 with quotes stripped. The
                    // dictionary is passed by ref, so the call may change it.
                    strsHyd[nIdIdx] = nGagenum.ToString();

                    // The file ID is keyed on the whole Filename property, so every line of one
                    // file gets the same ID.
                    nFilenameId = SQLServerAccess.GetFileNameIDForFileName(Global.SWMMTableRainData,
                                                                        ref dctDestGageFileNames,
                                                                        Filename, 0, "", "");
                    strsHyd[nFilenameIDIdx] = nFilenameId.ToString();

                    //Set dates 
                    strsHyd[2] = sDate;
                    
                    // Set value
                    strsHyd[3] = sValue;

                    PostStringsToNewRecordInTable(strsHyd, dtDest);

                    bRet = true;
                }

                // Bulk copy all data into SQL Server
                SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(dtDest, Global.SWMMTableRainData, false);

                // Called once after the loop with the IDs from the last parsed line, so only that
                // gauge's interval is set. If no line parsed, both are -1 and the lookup finds no
                // rows.
                SetRainGageInterval(nGagenum, nFilenameId);

            }
            catch (Exception ex)
            {
                LogError(ex.Message, "LoadGageHydrographsFromText");
            }
            finally
            {
                rAll.Close();
            }

            return bRet;
        }

        /// <summary>
        /// Derives the sampling interval of one gauge and file as the smallest positive
        /// whole-minute gap between consecutive stored timestamps. It writes that interval, with
        /// units Inches, into [Observed_RainGageNames]. Example: times 0:00, 0:15, 0:15 and 0:45
        /// give gaps 15, 0 and 30, so the interval is 15 and one duplicate is counted. An existing
        /// positive interval that differs is logged and left unchanged.
        /// </summary>
        private void SetRainGageInterval (int iRainGageID, int iFileNameID)
        {
            string sSQL;

            sSQL = "Select [DateTime] from [Observed_RainData] ";
            sSQL += " WHERE RainGageID = " + iRainGageID.ToString ();
            sSQL += " AND FileNameID = " + iFileNameID.ToString ();
            sSQL += " ORDER BY [DateTime]";

            int ncntNotUsed = 0;
            try
            {
                DataTable dt = SQLServerAccess.GetDataTable(sSQL);
                if (dt.Rows.Count < 1)
                {
                    LogError("Error setting RainGage interval.", "SetRainGageInterval");
                    return;
                }

                // 99999 marks that no positive gap was seen. It survives when there is a single
                // row or every gap is zero, and the > 9999 test catches that.
                int nMinInterval = 99999;

                DateTime dtPrevious =  System.Convert.ToDateTime (dt.Rows[0].ItemArray[0]);
                for (int i = 1; i < dt.Rows.Count; i++)
                {
                    DateTime dtCurrent = System.Convert.ToDateTime(dt.Rows[i].ItemArray[0]);

                    TimeSpan ts = dtCurrent.Subtract(dtPrevious);
                    // Floor makes a 90-second gap count as 1 minute and a 30-second gap as 0,
                    // which is then counted like a duplicate.
                    int  nMin = (int) Math.Floor (ts.TotalMinutes);
                    if (nMin > 0)
                    {
                        nMinInterval = Math.Min(nMinInterval, nMin);
                    }
                    else
                        ncntNotUsed++;

                    dtPrevious = dtCurrent;
                }

                if (nMinInterval > 9999)
                {
                    LogError("Error - Failed to determine Interval.", "SetRainGageInterval");
                    return;
                }

                if (nMinInterval > 0)
                {
                    sSQL = "Select Interval from [Observed_RainGageNames]";
                    sSQL += " WHERE RainGageID = " + iRainGageID.ToString();
                    // An existing positive interval must equal the new one, otherwise the method
                    // returns before updating. A value of 0 or less is overwritten.
                    int nExistingInterval = SQLServerAccess.GetIntScalarSQLServer(sSQL, true);
                    if (nExistingInterval > 0)
                    {
                        if (nExistingInterval != nMinInterval)
                        {
                            LogError("Error - Existing Interval = " + nExistingInterval.ToString () + "; New Interval = " + nMinInterval.ToString (), "SetRainGageInterval");
                            return;
                        }
                    }
                    sSQL = "Update [Observed_RainGageNames] set [Interval] = " + nMinInterval.ToString();
                    sSQL += ", [Units] = 'Inches' ";
                    sSQL += " WHERE RainGageID = " + iRainGageID.ToString();
                    SQLServerAccess.ExecNonQuerySQLServer(sSQL, true);
                    LogString("Set [Observed_RainGageNames].[Interval] to " + nMinInterval.ToString() + "\r\n");
                }
                else
                {
                    LogError("Error - Calculated RainGage interval = " + nMinInterval.ToString (), "SetRainGageInterval");
                }

                if (ncntNotUsed > 0)
                {
                    LogError("Error - encountered maybe " + ncntNotUsed.ToString () + " duplicate datestamps.", "SetRainGageInterval");
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "SetRainGageInterval");
            }

        }

        /// <summary>
        /// Loads observations from a comma-separated file whose first line names the columns.
        /// Header names are matched case-insensitively to destination columns. Gauge name and file
        /// name columns are turned into GageID and FileNameID through the lookup dictionaries. All
        /// rows go to the current mode's data table in one bulk copy at the end. An exception while
        /// reading stops the load before the bulk copy, so nothing from the file is stored.
        /// </summary>
        private bool LoadGageHydrographsFromCSV()
        {
            bool bRet = false;

            dtDest = GetDestGagesTable(MODE_GAGEDATA);

            if (!File.Exists(_Filename))
            {
                LogError("File not found: '" + _Filename + "'", "LoadGageHydrographsFromText");
                return bRet;
            }

            dctDestGageNames = GetDestGageNamesAndIDs();
            dctDestGageFileNames = GetDestGageFileNamesAndIDs();

            StreamReader rAll = new StreamReader(_Filename);
            try
            {
                string sHead = rAll.ReadLine();

                // The file's own first line is dropped, and this header describes the rows after
                // GageName is prepended and SourceFileName appended below.
                if (GageName.Length > 0)
                    sHead = "\"GAGENUM\",\"DateTime\",\"WaterLevel\",\"Ftpersec\",\"Flowrate\",\"FileName\"";

                // A '.' or ':' after the first character is taken to mean the first line is data,
                // so the mode's default header is used. That line has already been read and is not
                // loaded.
                if (sHead.IndexOf(".") > 0 || sHead.IndexOf(":") > 0)
                {
                    if (Mode_Type == MODE_TYPE_FLOW)
                        sHead = DEFAULTGAGEDATAHEADER;
                    else
                        sHead = DEFAULTRAINDATAHEADER;
                }

                //Format Header for SQLServer (separate strings in quotes and in brackes)
                SrcFields = GetSourcFields(sHead);

                List<string> lstDstFields = GetFieldList(DstFields);
                List<string> lstSrcFields = GetFieldList(SrcFields);

                int[] arrFieldMap = new int[lstSrcFields.Count];
                arrFieldMap.Initialize();

                for (int i = 0; i < lstSrcFields.Count; i++)
                {
                    //Get array of indices for source to destination field correspondence
                    arrFieldMap[i] = lstDstFields.IndexOf(lstSrcFields[i]);
                    if (arrFieldMap[i] < 0)
                    {
                        // These three are resolved to IDs below rather than copied, so no error is
                        // logged for them.
                        if (lstSrcFields[i] == "GAGENUM" || lstSrcFields[i] == "RAINGAGENUM" || lstSrcFields[i] == "FILENAME")
                        {
                        }
                        else
                        {
                            LogError("Field not found in Destination table: '" + lstSrcFields[i] + "'", "LoadGageHydrographsFromText");
                        }
                    }
                }

                int nIdIdx = lstDstFields.IndexOf(sGageID);         // get GagenameID from destination table Name = "GAGEID"
                int nFilenameIDIdx = lstDstFields.IndexOf("FILENAMEID"); // get FilenameID from destination table Name = "FilenameID"
                int nNameIdx = lstSrcFields.IndexOf(sGageName);                // get RainGageName from source table Name = "RainGage" or GAGENUM
                if (nNameIdx < 0)
                    nNameIdx = lstSrcFields.IndexOf(sAltGageName);                // or maybe GAGENUM
                // A gauge name column and a FILENAME column are both needed. If either is missing,
                // its index is -1, indexing arrStrs with it below throws, and the outer catch ends
                // the load before the bulk copy.
                int nFileNameIdx = lstSrcFields.IndexOf("FILENAME");  // get Filename from source table Name = "Filename"
                if (nNameIdx < 0)
                {
                    LogError("Could not find GageName field in specified file.", "LoadGageHydrographsFromText");
                    LogString("\r\nBe sure to load Gages data before loading Gage Hydrogaphs data.\r\n   Thanks!\r\n");
                }

                while (!rAll.EndOfStream)
                {
                    string sRead = rAll.ReadLine();

                    // Reading stops at the first line starting with M, the trailing memo block, so
                    // a data line beginning with M would also end the load.
                    if (sRead.StartsWith("M"))   // catch the MEMO containing descriptions of columns
                        break;
                        
                    // This is a plain split on commas, so a quoted value containing a comma shifts
                    // every later field. Quotes stay on values until StripQuotes runs.
                    string[] arrStrs = sRead.Split(new char[] { ',' });

                    // Example: GageName G, SourceFileName F and the line "d,1.2,0.5,3.4" become G,
                    // d, 1.2, 0.5, 3.4, F, which lines up with the fixed header above.
                    if (GageName.Length > 0)
                    {
                        //Add GageName and SourceFileName to Data Rows...
                        string[] a = new string[arrStrs.Length + 2];
                        a[0] = GageName;
                        a[a.Length - 1] = SourceFileName;
                        for (int i = 0; i < arrStrs.Length; i++)
                        {
                            a[i + 1] = arrStrs[i];
                        }

                        arrStrs = new string[a.Length];
                        for (int i = 0; i < a.Length; i++)
                        {
                            arrStrs[i] = a[i];
                        }
                    }

                    // Skips lines too short to hold the name or file name, such as a blank line,
                    // which splits into one empty field.
                    if (arrStrs.Length <= Math.Max(nNameIdx, nFileNameIdx))
                    {
                        LogError("Too few fields in line: '" + sRead + "'", "LoadGageHydrographsFromCSV");
                        continue;
                    }

                    string[] strsHyd = new string[lstDstFields.Count];
                    strsHyd.Initialize();

                    for (int i = 0; i < arrFieldMap.Length; i++)
                    {
                        // The i < arrStrs.Length test leaves trailing missing values unset instead
                        // of throwing.
                        if (arrFieldMap[i] > -1 && i < arrStrs.Length)
                        {
                            strsHyd[arrFieldMap[i]] = arrStrs[i];
                        }
                    }

                    //GageID  get gageId from gageNames table
                    if (dctDestGageNames.Keys.Contains(StripQuotes (arrStrs[nNameIdx])))
                    {
                        // An unknown gauge is logged in the else branch, and the row is still
                        // posted with no GageID.
                        strsHyd[nIdIdx] = dctDestGageNames[StripQuotes(arrStrs[nNameIdx])].ToString();
                    }
                    else
                    {
                        LogError("Could not find Gage named " + arrStrs[nNameIdx] + " in Gages table.", "LoadGageHydrographsFromText");
                    }

                    //FilenameID = FileNameID from [Observed_GageDataFileNames]
                    string sFilename = StripQuotes(arrStrs[nFileNameIdx]);
                    // Flow rows take their file ID from the row's own FileName value, so one CSV
                    // can mix several source files.
                    int iRetVal = SQLServerAccess.GetFileNameIDForFileName("Gagenum", ref dctDestGageFileNames, sFilename, 0, "", "");
                    strsHyd[nFilenameIDIdx] = iRetVal.ToString();

                    PostStringsToNewRecordInTable(strsHyd, dtDest);

                    bRet = true;
                }

                // Bulk copy all data into SQL Server
                SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(dtDest, sGageData, false);

            }
            catch (Exception ex)
            {
                LogError(ex.Message, "LoadGageHydrographsFromCSV");
            }
            finally
            {
                rAll.Close();
            }

            return bRet;
        }

        /// <summary>
        /// Loads gauge definitions from a comma-separated file into the flow or rain gauge table
        /// chosen by Mode_Type. The header is mapped to destination columns, with GAGENUM stored as
        /// GAGENAME and RAINGAGENUM as RAINGAGE; other unmatched names are logged and their values
        /// dropped. Every following line becomes one row, and a blank line becomes a row with no
        /// values set. Returns true when no exception occurred, even for a file with only a header.
        /// </summary>
        private bool LoadGagesFromText()
        {
            bool bRet = false;

            dtDest = GetDestGagesTable(MODE_GAGES);

            if (!File.Exists(_Filename))
            {
                LogError("File not found: '" + _Filename + "'", "LoadGagesFromText");
                return bRet;
            }

            StreamReader rAll = new StreamReader(_Filename);
            try
            {
                string sHead = rAll.ReadLine();
                // A ':' in the first line means it is data, so the mode's default gauge header is
                // used and that line is not loaded.
                if (sHead.IndexOf(":") > 0)
                {
                    sHead = DEFAULTGAGEHEADER;
                }

                //Format Header for SQLServer (separate strings in quotes and in brackes)
                SrcFields = GetSourcFields (sHead);

                List<string> lstDstFields = GetFieldList(DstFields);
                List<string> lstSrcFields = GetFieldList(SrcFields);

                int[] arrFieldMap = new int[lstSrcFields.Count];
                arrFieldMap.Initialize();

                for (int i = 0; i < lstSrcFields.Count; i++)
                {
                    arrFieldMap[i] = lstDstFields.IndexOf (lstSrcFields[i]);
                    if (arrFieldMap[i] < 0)
                    {
                        if (lstSrcFields[i] == "GAGENUM")
                            arrFieldMap[i] = lstDstFields.IndexOf ("GAGENAME");
                        else if (lstSrcFields[i] == "RAINGAGENUM")
                            arrFieldMap[i] = lstDstFields.IndexOf("RAINGAGE");
                        else
                        {
                            LogError("Field not found in Destination table: '" + lstSrcFields[i] + "'", "LoadGagesFromText");
                        }
                    }
                }

                // Unlike the CSV data loader, there is no memo or length check here, so every
                // remaining line is posted.
                while (!rAll.EndOfStream)
                {
                    string sRead = rAll.ReadLine();
                    string[] arrStrs = sRead.Split(new char[] { ',' });

                    string[] strsGage = new string[lstDstFields.Count];
                    strsGage.Initialize();

                    for (int i = 0; i < arrFieldMap.Length; i++)
                    {
                        if (arrFieldMap[i] > -1 && i < arrStrs.Length)
                        {
                            strsGage[arrFieldMap[i]] = arrStrs[i];
                        }
                    }

                    PostStringsToNewRecordInTable(strsGage, dtDest);
                }

                // The gauge table is picked from Mode_Type here, rather than from sGageNames,
                // though both name the same table for Flow and Rain.
                string sTable = Global.SWMMTableGages;
                if (Mode_Type == SQLServerGageDataLoader.MODE_TYPE_RAIN)
                    sTable = Global.SWMMTableRainGages;

                // Bulk copy all data into SQL Server
                SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(dtDest, sTable, false);

                bRet = true;
            }
            catch (Exception ex)
            {
                LogError (ex.Message, "LoadGagesFromText");
            }
            finally
            {
                rAll.Close();
            }

            return bRet;
        }

        /// <summary>
        /// Removes every double quote anywhere in the value, not only at the ends; for example "G1"
        /// in quotes becomes G1. A null argument throws.
        /// </summary>
        public static string StripQuotes(string sVal)
        {
            string sRet = sVal;
            sRet = sRet.Replace("\"", "");
            return sRet;
        }

        /// <summary>
        /// Converts sVals[i] to the type of column i and adds one row, so sVals must follow the
        /// column order from GetDestGagesTable. Null or empty values leave the column unset. A
        /// value that fails to convert is logged and left unset, and the rest of the row is still
        /// added. An error creating or adding the row is logged, and the row is dropped.
        /// </summary>
        private void PostStringsToNewRecordInTable (string[] sVals, DataTable dtDest)
        {
            try
            {
                DataRow dr = dtDest.NewRow();

                for (int i = 0; i < sVals .Length; i++)
                {
                    if (sVals[i] != null && sVals[i].Length > 0)
                    {
                        try
                        {
                            if (dtDest.Columns[i].DataType == System.Type.GetType("System.String"))
                            {
                                dr[i] = StripQuotes(sVals[i]);
                            }
                            else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Boolean"))
                            {
                                // Boolean columns are true only for the exact text "1"; "true" or
                                // "yes" store false.
                                dr[i] = sVals[i] == "1";
                            }
                            else if (dtDest.Columns[i].DataType == System.Type.GetType("System.DateTime"))
                            {
                                // Convert methods use the current culture, so dates and decimal
                                // separators must match the machine's regional settings.
                                dr[i] = System.Convert.ToDateTime(sVals[i]);
                            }
                            else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Int16"))
                            {
                                dr[i] = System.Convert.ToInt16(sVals[i]);
                            }
                            else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Int32"))
                            {
                                dr[i] = System.Convert.ToInt32(sVals[i]);
                            }
                            else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Int64"))
                            {
                                dr[i] = System.Convert.ToInt64(sVals[i]);
                            }
                            else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Decimal"))
                            {
                                dr[i] = System.Convert.ToDecimal(sVals[i]);
                            }
                            else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Double"))
                            {
                                dr[i] = System.Convert.ToDouble(sVals[i]);
                            }
                            else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Single"))
                            {
                                dr[i] = System.Convert.ToSingle(sVals[i]);
                            }
                            else
                            {
                                LogError("Unhandled data type in destination table: '" + dtDest.Columns[i].DataType.ToString(), "PostStringsToNewRecordInTable");
                            }
                        }
                        catch
                        {
                            LogError("Error converting string '" + sVals[i] + "' to " + dtDest.Columns[i].DataType.ToString(), "PostStringsToNewRecordInTable");
                        }
                    }
                }
                dtDest.Rows.Add(dr);
            }
            catch
            {
                LogError("Error adding record to destination table.", "PostStringsToNewRecordInTable");
            }
        }

        /// <summary>
        /// Splits a field list on commas, brackets and double quotes and returns trimmed upper-case
        /// names. For example, ["Gagenum"],[DateTime] gives GAGENUM and DATETIME. Upper-casing both
        /// the source and destination lists is what makes header matching case-insensitive.
        /// </summary>
        private List<string> GetFieldList(string sFields)
        {
            List<string> lstRet = new List<string>();

            string[] sarr = sFields.Split(new char[] { ',', '[', ']', '"' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string sFld in sarr)
            {
                lstRet.Add(sFld.Trim().ToUpper());
            }

            return lstRet;
        }

        /// <summary>
        /// Wraps each comma-separated header name in brackets. For example, "Gagenum","DateTime"
        /// becomes ["Gagenum"],["DateTime"], whose quotes GetFieldList removes later. Only the
        /// first name is trimmed, empty names between commas are dropped, and an empty header gives
        /// an empty string.
        /// </summary>
        private string GetSourcFields(string sHeader)
        {
            string sRet = "";

            string[] sarrHead = sHeader.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sarrHead.Length > 0)
            {
                //Format Header for SQLServer (separate strings in quotes and in brackes)
                sRet = "[" + sarrHead[0].Trim() + "]";
                for (int i = 1; i < sarrHead.Length; i++)
                {
                    sRet += ",[" + sarrHead[i] + "]";
                }
            }
            return sRet;
        }
    }
}

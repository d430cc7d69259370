using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Linq;

namespace NetStorm.DataAccessLayer
{
    /// <summary>
    /// This class is used to load gages and data from various sources into a Microsoft SQL Server database
    /// Supported Modes:
    ///     MODE_GAGES
    ///         This mode loads gages into the either the Gages or RainGages table
    ///         Parameters to this type are: Filename
    ///         Supported Modes_Types:
    ///                                 Mode_Type = Rain
    ///                                 Mode_Type = Flow
    ///     MODE_GAGEDATA
    ///         This mode loads gage data into either the Obs_GageData or the Obs_RainData table
    ///         Parameters to this type are: Filename
    ///         Supported Modes_Types:
    ///                                 Mode_Type = Rain
    ///                                 Mode_Type = Flow
    ///     MODE_NETSTORM
    ///         This mode loads both gages and gage data from a Microsoft access file
    ///         Parameters to this type are: Filename
    ///         Supported Modes_Types:
    ///                                 Mode_Type = Flow
    /// </summary>
    class SQLServerGageDataLoader
    {
        /// <summary>
        /// Modes are plain strings compared with Mode; any other value makes LoadGageData load
        /// nothing and only show the log.
        /// </summary>
        public const string MODE_GAGES = "HeaderText";
        public const string MODE_GAGEDATA = "DataText";
        public const string MODE_NETSTORM = "NetStorm";
		public const string MODE_TYPE_RAIN = "Rain";
		public const string MODE_TYPE_FLOW = "Flow";

        #region <"Properties"> 
        /// <summary>
        /// This member indicates how to interpret data imported from files.
        /// Supported modes are MODE_GAGES, MODE_GAGEDATA and MODE_NETSTORM.
        /// </summary>
        string _Mode = "";

        /// <summary>
        /// This member indicates whether rain gages or flow gages are processed.
        /// </summary>
        string _Mode_Type = "";

        /// <summary>
        /// This member refers to the name of the file from which data is to be loaded.
        /// </summary>
        string _Filename = "";

        /// <summary>
        /// This member refers to the name of the server on which the destination
        /// table resides.
        /// </summary>
        string _Server = "";

        /// <summary>
        /// This member refers to the name of the database in which the destination
        /// table resides.
        /// </summary>
        string _Database = "";

        /// <summary>
        /// This member refers to the base index of the station field.
        /// It is usually set to 0 or 1.
        /// </summary> 
        int _idxStation = -1;

        /// <summary>
        /// This property returns the _idxStation member variable.
        /// </summary>
        public int idxStation
        {
            get { return _idxStation; }
            set { _idxStation = value; }
        }

        /// <summary>
        ///  This member refers to the base index of the Date Value.
        ///  It is usually set to 2 or 3.
        /// </summary>
        int _idxDate = -1;
        public int idxDate
        {
            get { return _idxDate; }
            set { _idxDate = value; }
        }
        
        /// <summary>
        /// This member refers to the base index of the first data field.
        /// It is usually set to 3 or 4.
        /// </summary>
        int _idxValue = -1;
        public int idxValue
        {
            get { return _idxValue; }
            set { _idxValue = value; }
        }

        /// <summary>
        /// This property returns the log string.
        /// </summary>
        public string Log
        {
            get
            {
                return _Log;
            }
        }
        /// <summary>
        /// This method logs the supplied string to the Log string.
        /// </summary>
        /// <param name="sLog"></param>
        public void LogString(string sLog)
        {
            _Log += sLog;
        }
        /// <summary>
        /// This method logs error to the Log string.
        /// </summary>
        /// <param name="sErr">The error text.</param>
        /// <param name="sModule">The module in which the error occurred</param>
        public void LogError(string sErr, string sModule)
        {
            // Each error is framed by marker lines and followed by the module name. The log only
            // grows for the life of the object.
            _Log += "\r\n******** ERROR ********\r\n";
            _Log += sErr;
            _Log += "\r\nIn " + sModule;
            _Log += "\r\n******** ERROR ********\r\n";
        }
        /// <summary>
        /// This property sets or returns either "Rain" or "Flow". It supplements the Mode member.
        /// The Mode member indicates whether we want to load gages or we want to load gage data.
        /// The Mode_Type member indicates whether the we intend to process Rain gages or Flow gages.
        /// </summary>
        public string Mode_Type
        {
			set
			{
				_Mode_Type = value;
				if (_Mode_Type == MODE_TYPE_FLOW)
				{
					// Setting Mode_Type rewires the headers, the source query, the table names and
					// the ID column names used by every load, so it must be set before loading. A
					// value other than Rain or Flow keeps the previous table settings but still
					// rebuilds the empty-table queries.
					DEFAULTGAGEHEADER = "\"Gagenum\",\"Conduit\",\"Junction\",\"Station\",\"Offset\",\"Comment\",\"Interval\",\"Plot\"," +
									"\"GraphHeader\",\"ConduitDepth\",\"MaxXValue\",\"MaxYValue\",\"MinXvalue\",\"MinYValue\",\"MajorIncrement\"," +
									"\"MinorIncrement\",\"RainGagenum\",\"RainCumulative\",\"Rain_MaxYValue\",\"Rain_MajorIncrement\",\"PlotSequence\"";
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

					// Rain data has no file names, so every rain gage gets a single empty file
					// name. This matches the one empty row that loadGageFilenamesTable inserts for
					// rain.
					sSQL_AccessGagenumsAndFilenames = "Select distinct [RainGagenum], '' as [FileName]" +
													" from [RainData] ORDER BY [RainGagenum]";

                    sGageData = Global.SWMMTableRainData;
                    sGageNames = Global.SWMMTableRainGages;
                    sGageDataFileNames = "[Observed_RainDataFileNames]";

                    sSrcGages = "[RainData]";
                    sGageID = "RAINGAGEID";
                    sGageName = "RAINGAGE";
					sAltGageName = "RAINGAGENUM";
                }

                // The condition is never true, so these queries return the destination table's
                // columns with no rows. GetDestGagesTable uses them as empty templates, and their
                // column order drives every row built later.
                sSQL_SQLServerGagesEmptyTable = "Select * from " + sGageNames + " Where (1 = -1)";
				sSQL_SQLServerGageDataEmptyTable = "Select * from " + sGageData + " Where (1 = -1)";
            }
            get 
            {
                return _Mode_Type; 
            }
        }
        /// <summary>
        /// This property sets or returns the data and gage loader's mode: MODE_GAGES, MODE_GAGEDATA or MODE_NETSTORM.
        /// </summary>
        public string Mode
        {
            set
            { 
                _Mode = value;
                if (_Mode == MODE_NETSTORM)
                {
                    // The Access connection string is built by whichever of Mode and Filename is
                    // set last, so the two may be set in either order. An empty file name leaves
                    // the previous string in place.
                    if (_Filename.Length > 0)
                        ConnString_MSAccess = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source = " + _Filename;
                }
            }
            get { return _Mode; }
        }
        /// <summary>
        /// This property sets or returns the name of the file to be imported into the SQLServer database.
        /// </summary>
        public string Filename
        {
            set
            { 
                _Filename = value;
                if (_Mode == MODE_NETSTORM)
                {
                    if (_Filename.Length > 0)
                        ConnString_MSAccess = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source = " + _Filename;
                }
            }
            get { return _Filename; }
        }
		bool _Overwrite = false;
		public bool Overwrite
		{
			set { _Overwrite = value; }
			get { return _Overwrite; }
		}
        /// <summary>
        /// This property sets or returns the server on which the target database is installed
        /// </summary>
        public string Server
        {
            set 
            { 
                _Server = value;
                // The SQL Server connection string is rebuilt only once both Server and Database
                // are non-empty, so either may be set first.
                if (_Database.Length > 0)
                {
                    ConnString_SQLServer = "Data Source=" + _Server + ";";
                    ConnString_SQLServer += "Initial Catalog=" + _Database + ";";
                    ConnString_SQLServer += "Connection Timeout=120;";
                    ConnString_SQLServer += "Integrated Security=SSPI";
                }
            }
            get { return _Server; }
        }
        /// <summary>
        /// This property sets or returns the database to which the data is to be imported.
        /// </summary>
        public string Database
        {
            set 
            { 
                _Database = value;
                // Mirrors the Server setter so either property may be set last.
                if (_Server.Length > 0)
                {
                    ConnString_SQLServer = "Data Source=" + _Server + ";";
                    ConnString_SQLServer += "Initial Catalog=" + _Database + ";";
                    ConnString_SQLServer += "Connection Timeout=120;";
                    ConnString_SQLServer += "Integrated Security=SSPI";
                }
            }
            get { return _Database; }
        }
        #endregion
        #region <"Query Strings">
        string sSQL_AccessGagenumsAndFilenames = "";
        string sSQL_SQLServerGagesEmptyTable = "";
        string sSQL_SQLServerGageDataEmptyTable = "";
        #endregion
        #region <"Connection Strings">
        string ConnString_MSAccess = "";
        string ConnString_SQLServer = "";
        #endregion

        string SrcFields = "";
        string DstFields = "";

        string _Log = "";     // String to log any error messages to.

        public string DEFAULTGAGEHEADER = "\"Gagenum\",\"Conduit\",\"Junction\",\"Station\",\"Offset\",\"Comment\",\"Interval\",\"Plot\",\"GraphHeader\",\"ConduitDepth\",\"MaxXValue\",\"MaxYValue\",\"MinXvalue\",\"MinYValue\",\"MajorIncrement\",\"MinorIncrement\",\"RainGagenum\",\"RainCumulative\",\"Rain_MaxYValue\",\"Rain_MajorIncrement\",\"PlotSequence\"";
        public string DEFAULTGAGEDATAHEADER = "\"Gagenum\",\"DateTime\",\"WaterLevel\",\"ftpersec\",\"Flowrate\",\"ErrorFlag\",\"FileName\"";
        public string DEFAULTRAINDATAHEADER = "\"RainGage\",\"Year\",\"Month\",\"Day\",\"Hour\",\"Minute\",\"Value\"";
		/// <summary>
		/// When importing Gage Data, if the file header doesn't contain a GageName field then this parameter must be set
		/// </summary>
		public string GageName = "";
		/// <summary>
		/// When importing Gage Data, if the file header doesn't contain Date Stamps (eg. the data is best timestamp) then this parameter must be set
		/// </summary>
		public string SourceFileName = "";

        private string sGageNames = "";
        private string sGageData = "";
        private string sGageDataFileNames = "";
        private string sSrcGages = "";
        private string sGageID = "GAGEID";
        private string sGageName = "GAGENAME";
		private string sAltGageName = "GAGENUM";

        private Dictionary<string, List<string>> dctSourceGageAndFileNames;
        private Dictionary<string, int> dctDestGageNames;
        private Dictionary<string, int> dctDestGageFileNames;
        private DataTable dtDest;

        // Executes the specified SQL against an MSAccess database using the specified ConnectionString
        private int ExecNonQueryAccess(string sSQL, string sConn)
        {
            // Returns the rows affected. It returns -2 when the command fails after the connection
            // opened, in which case the transaction is not committed. It returns -3 when the
            // connection or transaction cannot be started. Callers treat any negative value as
            // failure.
            int rtn = -1;
            OleDbConnection Conn = new OleDbConnection(sConn);
            try
            {
                Conn.Open();
                System.Data.OleDb.OleDbTransaction objTrans;
                objTrans = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);

                System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand(sSQL, Conn);
                myCommand.Transaction = objTrans;
                try
                {
                    rtn = myCommand.ExecuteNonQuery();
                    objTrans.Commit();
                }

                catch (Exception e)
                {
                    LogError(e.Message, "ExecNonQueryAccess 1");
                    LogString(sSQL);
                    rtn = -2;
                }

                finally
                {
                    myCommand = null;
                }
            }
            catch (Exception err)
            {
                LogError(err.Message, "ExecNonQueryAccess 2");
                LogString(sSQL);
                rtn = -3;
            }

            finally
            {
                if (Conn.State == ConnectionState.Open)
                {
                    Conn.Close();
                }
                Conn = null;
            }
            return rtn;
        }
        // This method returns a table with the specified schema (columns) but no data.  These are templates for the destination 
        // tables into which we will load data from various sources
        private DataTable GetDestGagesTable(string sMode)
        {
            string sSQL = "";
            var dt = new DataTable();
            SqlConnection Conn = new SqlConnection(ConnString_SQLServer);
            try
            {
                Conn.Open();
                // Any other mode leaves the query empty, so Fill fails. The error is logged and an
                // empty table is returned with DstFields unchanged.
                if (sMode == MODE_GAGES)
                {
                    sSQL = sSQL_SQLServerGagesEmptyTable;
                }
                else if (sMode == MODE_GAGEDATA)
                {
                    sSQL = sSQL_SQLServerGageDataEmptyTable;
                }

                SqlDataAdapter da = new SqlDataAdapter(sSQL, Conn);
                da.SelectCommand.CommandTimeout = 180;
                da.Fill(dt);
                // Column names are gathered in table order. GetFieldList later upper-cases them so
                // source field names can be matched to column positions.
                DstFields = "[" + dt.Columns[0].ColumnName + "]";
                for (int i = 1; i < dt.Columns.Count; i++)
                {
                    DstFields += ",[" + dt.Columns[i].ColumnName + "]";
                }
            }

            catch (Exception err)
            {
                LogError(err.Message, "GetDestTable");
                LogString(sSQL);
            }

            finally
            {
                if (Conn.State == ConnectionState.Open)
                {
                    Conn.Close();
                }
            }
            return dt;
        }
        /// <summary>
        /// This function loads gages data and hydrograph data from an MSAccess file to an SQLServer table.  The MSAccess
        /// file and it's specific database structure are provided by the NetStorm project.
        /// </summary>
        /// <returns></returns>
        private int LoadGagesAndHydrographsFromMSAccess()
        {
            int iRowsAffected= -2;
            dctSourceGageAndFileNames = GetSourceGageAndFileNames();
            // File names and gages are copied into SQL Server first so their new IDs can be looked
            // up in the loop below.
            dctDestGageFileNames = loadGageFilenamesTable();
            dctDestGageNames = loadGagesTable();
            int g = 0;
            foreach (KeyValuePair<string, List<string>> kvp1 in dctSourceGageAndFileNames)
            {
                g++;
                string sSrcGagenum = kvp1.Key;
                List<string> sFileNames = kvp1.Value;
                int iDestGageNameID = 0;
                // Source gages or file names with no destination ID are skipped without a log
                // entry.
                if (dctDestGageNames.ContainsKey(sSrcGagenum))
                {
                    iDestGageNameID = dctDestGageNames[sSrcGagenum];
                    foreach (string sFilename in sFileNames)
                    {
                        int iDestGageFilenameID = 0;
                        if (dctDestGageFileNames.ContainsKey(sFilename))
                        {
                            iDestGageFilenameID = dctDestGageFileNames[sFilename];

                            string sInsert = "Insert into ";

							if (_Mode_Type == MODE_TYPE_RAIN)
							{
								// The bracketed ODBC string makes the Access engine write the
								// selected rows straight into the SQL Server table, so the whole
								// copy runs inside ExecNonQueryAccess. $SERVER and $DATABASE are
								// replaced below.
								sInsert += "[ODBC;DRIVER=SQL Server Native Client 11.0;SERVER=$SERVER;DATABASE=$DATABASE;Trusted_Connection=Yes].";
								sInsert += Global.SWMMTableRainData;
								sInsert += " ([RainGageID], [DateTime], [Value], [FileNameID]) ";
								sInsert += " SELECT " + iDestGageNameID.ToString();
								sInsert += ", [DateTime], [Inches], " + iDestGageFilenameID.ToString();
								sInsert += " FROM [RainData]";
								// Single quotes are doubled so gage names containing an apostrophe
								// stay inside the string literal.
								sInsert += " WHERE [RainGagenum] = '" + sSrcGagenum.Replace("'", "''") + "' ";
							}
							else if (_Mode_Type == MODE_TYPE_FLOW)
							{
								sInsert += "[ODBC;DRIVER=SQL Server Native Client 11.0;SERVER=$SERVER;DATABASE=$DATABASE;Trusted_Connection=Yes].";
								sInsert += Global.SWMMTableGageData;
								sInsert += " ([GageID], [DateTime], [WaterLevel], [Ftpersec], [Flowrate], [ErrorFlag], [FileNameID]) ";
								sInsert += " SELECT " + iDestGageNameID.ToString();
								sInsert += ", [DateTime], [WaterLevel], [Ftpersec], [Flowrate], [ErrorFlag], " + iDestGageFilenameID.ToString();
								sInsert += " FROM [GageData]";
								sInsert += " WHERE [Gagenum] = '" + sSrcGagenum.Replace("'", "''") + "' and [Filename] = '" + sFilename.Replace("'", "''") + "' ";
							}

							sInsert += " ORDER BY [DateTime] ";
							sInsert = sInsert.Replace("$SERVER", Server);
							sInsert = sInsert.Replace("$DATABASE", Database);
							iRowsAffected = ExecNonQueryAccess(sInsert, ConnString_MSAccess);
							if (iRowsAffected < 0)
							{
								LogError("There was an error loading the GageData data. No data was loaded.", "LoadGagesAndHydrographsFromMSAccess");
								LogString(sInsert);
							}
						}
                    }
                }
            }
            // Only the last insert's count is returned, or -2 when no gage and file name pair
            // matched. LoadGageData treats only a positive value as success.
            return iRowsAffected;
        }

        /// <summary>
        /// This method loads the FileName table from the MSAccess file
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, int> loadGageFilenamesTable()
        {
            Dictionary<string, int> dctDestGageFilenameIDs = new Dictionary<string, int>();

            string sInsert = "Insert into ";
            sInsert += "[ODBC;DRIVER=SQL Server Native Client 11.0;SERVER=$SERVER;DATABASE=$DATABASE;Trusted_Connection=Yes].";
            sInsert += sGageDataFileNames;
            sInsert += " ( [FileName] ) ";

			if (_Mode_Type == MODE_TYPE_RAIN)
			{
				// The single empty file name row gives rain gages, which list only the empty file
				// name, an ID to look up.
				sInsert += "VALUES ('')";
			}
			else if (_Mode_Type == MODE_TYPE_FLOW)
			{
				sInsert += " SELECT Distinct [FileName] ";
				sInsert += " FROM [GageData]";
			}

			sInsert = sInsert.Replace("$SERVER", Server);
            sInsert = sInsert.Replace("$DATABASE", Database);
            try
            {
                ExecNonQueryAccess(sInsert, ConnString_MSAccess);
                dctDestGageFilenameIDs = SQLServerAccess.GetFileNamesAndIDs(sGageData, "FileName");
            }

            catch (Exception err)
            {
                LogError(err.Message, "loadGageFilenamesTable");
                LogString(sInsert);
            }

            return dctDestGageFilenameIDs;
        }
        /// <summary>
        /// This loads the Gages table from the MSAccess file
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, int> loadGagesTable()
        {
            Dictionary<string, int> dctDestGageNameIDs = new Dictionary<string, int>();
           
            // Starts from SrcFields as last set. For rain, both lists are replaced by a distinct
            // select of gage numbers into the RainGage column; for flow, by the Gagenum column.
            string sDstFields = SrcFields;
            if (_Mode_Type == MODE_TYPE_RAIN)
            {
                sDstFields = "[RainGage]";
                SrcFields = " DISTINCT [RainGagenum] ";
            }
            else if (_Mode_Type == MODE_TYPE_FLOW)
            {
                sDstFields = SrcFields = "[Gagenum]";
            }

            if (Mode_Type == MODE_TYPE_FLOW)
            {
                sDstFields = sDstFields.Replace("[Gagenum]", "[GageName]");
            }
            if (Mode_Type == MODE_TYPE_RAIN)
            {
                sDstFields = sDstFields.Replace("[RainGagenum]", "[RainGage]");
            }

            string sInsert = "Insert into ";
            sInsert += "[ODBC;DRIVER=SQL Server Native Client 11.0;SERVER=$SERVER;DATABASE=$DATABASE;Trusted_Connection=Yes].";
            sInsert += sGageNames;

			sInsert += " ( " + sDstFields + " ) ";
			sInsert += " SELECT " + SrcFields;
            sInsert += " FROM " + sSrcGages;

            sInsert = sInsert.Replace("$SERVER", Server);
			sInsert = sInsert.Replace("$DATABASE", Database);
            try
            {
                ExecNonQueryAccess(sInsert, ConnString_MSAccess);
                dctDestGageNameIDs = GetDestGageNamesAndIDs();
            }

            catch (Exception err)
            {
                LogError(err.Message, "loadGagesTable");
                LogString(sInsert);
            }

            return dctDestGageNameIDs;

        }

        /// <summary>
        /// Returns a dictionary of GageName IDs and GageNames for all of the gages defined in 
        /// any of the SchemaView type tables.
        /// </summary>
        /// <returns></returns>
        Dictionary<string, int> GetDestGageNamesAndIDs()
        {
            return SQLServerAccess.GetElementNamesAndIDs(sGageData);
        }

        /// <summary>
        /// Returns a dictionary of FileNameNameIDs and GageFileNames for all of the FileNames in the 
        /// [Studies_Sims_Observed_RainDataFileNames]
        /// </summary>
        /// <returns></returns>
        Dictionary<string, int> GetDestGageFileNamesAndIDs()
        {
            return SQLServerAccess.GetFileNamesAndIDs(sGageData, "FileName");
        }
        /// <summary>
        /// Gets a dictionary of sorted gage names and sorted filenames that are in the specified MSAccess
        /// database.
        /// </summary>
        /// <returns></returns>
        Dictionary<string, List<string>> GetSourceGageAndFileNames()
        {
            var dctGageFileNames = new Dictionary<string, List<string>>();
            OleDbConnection Conn = new OleDbConnection(ConnString_MSAccess);
            try
            {
                Conn.Open();
                OleDbCommand dbComm = new OleDbCommand(sSQL_AccessGagenumsAndFilenames, Conn);
                OleDbDataReader dbReader = dbComm.ExecuteReader();
                try
                {
                    if (dbReader.HasRows)
                    {
                        while (dbReader.Read())
                        {
                            string sGagenum = "";
                            string sFileName = "";
                            // Rows with a null gage number or null file name are skipped. Each
                            // file name is kept once per gage, in the order the query sorts them.
                            if (dbReader.GetValue(0) != DBNull.Value && dbReader.GetValue(0) != null)
                            {
                                sGagenum = dbReader.GetString(0);
                                if (dbReader.GetValue(1) != DBNull.Value && dbReader.GetValue(1) != null)
                                {
                                    sFileName = dbReader.GetString(1);
                                    if (dctGageFileNames.ContainsKey(sGagenum))
                                    {
                                        if (dctGageFileNames[sGagenum].Contains(sFileName) == false)
                                        {
                                            dctGageFileNames[sGagenum].Add(sFileName);
                                        }
                                    }
                                    else
                                    {
                                        List<string> sVal = new List<string>();
                                        sVal.Add(sFileName);
                                        dctGageFileNames.Add(sGagenum, sVal);
                                    }
                                }
                            }
                        }
                    }
                }

                catch (Exception err)
                {
                    // An exception while reading stops the read, but the gages gathered so far are
                    // still returned.
                    LogError(err.Message, "GetSourceGageAndFileNames 1");
                }

                finally
                {
                    dbReader.Close();
                }
            }
            catch (Exception err)
            {
                LogError(err.Message, "GetSourceGageAndFileNames 2");
            }

            finally
            {
                if (Conn.State == ConnectionState.Open)
                {
                    Conn.Close();
                }
                Conn = null;
            }

            return dctGageFileNames;
        }
        public bool LoadGageData()
        {
            bool rtn = false;
            switch(Mode)
            {
                case MODE_GAGES:
                    rtn = LoadGagesFromText();
                    break;
                case MODE_GAGEDATA:
                    // In gage data mode any file whose extension is not .csv is read as
                    // space-delimited rain data.
                    if(System.IO.Path.GetExtension(_Filename).ToUpper() ==".CSV")
                        rtn = LoadGageHydrographsFromCSV();
                    else
                        rtn = LoadRainGageHydrographsFromSpaceDelimitedText();
                    break;
                case MODE_NETSTORM:
                    rtn = (LoadGagesAndHydrographsFromMSAccess() > 0);
                    break;
            }
			// The log is shown whether or not the load succeeded, and also for an unrecognised
			// mode.
			dlgResults dlgRslt = new dlgResults();
			dlgRslt.textBox1.Text = _Log;
			dlgRslt.ShowDialog();
            return rtn;
        }
        /// <summary>
        /// This method is a modified copy of the "LoadGagesFromText" method.  It expects a space delimited
        /// text file of rain gage data.
        /// </summary>
        private bool LoadRainGageHydrographsFromSpaceDelimitedText()
        {
            bool rtn = false;

			// Forcing rain mode switches the table names and ID columns to the rain tables before
			// anything below uses them.
			Mode_Type = MODE_TYPE_RAIN;

			if (Overwrite)
			{
				// This clears the rain data of every gage, not just the gages in the file. Only a
				// result below -1 is logged as a failure.
				if (SQLServerAccess.ExecNonQuerySQLServer("Delete from [Observed_RainData]", true) < -1)
				{
					LogError("There was an error clearing existing data from [Observed_RainData]", "LoadRainGageHydrographsFromSpaceDelimitedText");
				}
				else
				{
					LogString("Cleared existing data from [Observed_RainData]\r\n");
				}
			}

            dtDest = GetDestGagesTable(MODE_GAGEDATA);
            // Fixed source order for this format. The first three tokens map by name to these
            // columns, and positions 2 and 3 are overwritten below.
            SrcFields = "[RainGagenum],[DateTime],[Value]";
            List<string> lstDst = GetFieldList(DstFields);
            List<string> lstSrc = GetFieldList(SrcFields);
            
            if(!File.Exists(_Filename))
            {
                LogError("File not found: '" + _Filename + "'", "LoadGageHydrographsFromSpaceDelimitedText");
                return rtn;
            }

            dctDestGageNames = GetDestGageNamesAndIDs();
            dctDestGageFileNames = GetDestGageFileNamesAndIDs();

            int[] ixDeststringarray = new int[lstSrc.Count];
            ixDeststringarray.Initialize();
            for (int i = 0; i < lstSrc.Count; i++)
            {
                ixDeststringarray[i] = lstDst.IndexOf(lstSrc[i]);

                if (ixDeststringarray[i] < 0)
                {
                    if (lstSrc[i] == "GAGENUM")
                    {
                        ixDeststringarray[i] = lstDst.IndexOf("GAGENAME");
                    }
					else if (lstSrc[i] == "RAINGAGENUM")
					{
						ixDeststringarray[i] = lstDst.IndexOf("RAINGAGEID");
					}
					else
                    {
                        LogError("Field not found in Destination table: '" + lstSrc[i] + "'", "LoadGagesFromText");
                    }
                }
            }

            int idxGageID = lstDst.IndexOf(sGageID);
            int idxFilenameID = lstDst.IndexOf("FILENAMEID");
            int idxGageName = lstSrc.IndexOf(sGageName);
			if (idxGageName < 0)
			{
				idxGageName = lstSrc.IndexOf(sAltGageName);
			}

            int idxFilename = lstSrc.IndexOf("FILENAME");
            int iFilenameID = -1;
            int iRainGageID = -1;
            StreamReader oRead = new StreamReader(_Filename);
            try
            {
                while (!oRead.EndOfStream)
                {
                    string sVals = oRead.ReadLine();
                    // Lines whose first non-blank character is ';' are comments.
                    if (!sVals.Trim().StartsWith(";"))
                    {
                        string[] fields = sVals.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                        // Expected tokens are gage, year, month, day, hour, minute and value.
                        // Extra tokens are ignored; shorter lines are logged and skipped.
                        if (fields.Length >= 7)
                        {
							// Tokens Y M D h m give "M/D/Y h:m", which Convert.ToDateTime later
							// parses with the current culture.
							string sDate = fields[2] + "/" + fields[3] + "/" + fields[1] + " " + fields[4] + ":" + fields[5];
							string sValue = fields[6];

							string[] stringArray = new string[lstDst.Count];
							stringArray.Initialize();
							for (int i = 0; i < ixDeststringarray.Length; i++)
                            {
                                if (ixDeststringarray[i] > -1)
                                {
                                    stringArray[ixDeststringarray[i]] = fields[i];
                                }
                            }
							iRainGageID = SQLServerAccess.GetElementNameIDForElementName("RainGage", ref dctDestGageNames, StripQuotes(fields[idxGageName]));

							stringArray[idxGageID] = iRainGageID.ToString();
                            // Every line gets the same file name ID, taken from the file being
                            // read.
                            iFilenameID = SQLServerAccess.GetFileNameIDForFileName(Global.SWMMTableRainData, ref dctDestGageFileNames, Filename, 0, "", "");
                            stringArray[idxFilenameID] = iFilenameID.ToString();
                            // Assumes the rain data table's third and fourth columns are the date
                            // and value columns.
                            stringArray[2] = sDate;
                            stringArray[3] = sValue;
                            PostStringsToNewRecordInTable(stringArray, dtDest);
                            rtn = true;
                        }
                        else
                        {
                            LogError("Expected 7 substrings in string: '" + sVals + "'", "LoadGageHydrographsFromSpaceDelimitedText");
                        }
                    }
                }

                // All rows are held in dtDest and sent in one bulk copy after the whole file is
                // read.
                SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(dtDest, Global.SWMMTableRainData, false);
                // Only the gage on the last data line read gets its interval set. If no line was
                // valid, both IDs are still -1.
                SetRainGageInterval(iRainGageID, iFilenameID);
            }

            catch (Exception err)
            {
                LogError(err.Message, "LoadGageHydrographsFromText");
            }

            finally
            {
                oRead.Close();
            }
            return rtn;
        }
        /// <summary>
        /// This method tries to determine the interval field for a specific rain gage.
        /// </summary>
        private void SetRainGageInterval(int iRainGageID, int iFileNameID)
        {
            string sSql = "Select [DateTime] from [Observed_RainData] ";
            sSql += " WHERE RainGageID = " + iRainGageID.ToString();
            sSql += " AND FileNameID = " + iFileNameID.ToString();
            sSql += " ORDER BY [DateTime]";

            int iWarningCount = 0;
            try
            {
                DataTable dtRainData = SQLServerAccess.GetDataTable(sSql);
                if (dtRainData.Rows.Count < 1)
                {
                    LogError("Error setting RainGage interval.", "SetRainGageInterval");
                }
                else
                {
                    // 99999 is a sentinel. It survives only when no positive gap was found, for
                    // example with one reading or with all readings sharing one time stamp.
                    int iInterval = 99999;
                    DateTime dtDt0 = Convert.ToDateTime(dtRainData.Rows[0].ItemArray[0]);
                    for (int i = 1; i < dtRainData.Rows.Count; i++)
                    {
                        DateTime dtDt1 = Convert.ToDateTime(dtRainData.Rows[i].ItemArray[0]);

                        TimeSpan dtSpan = dtDt1.Subtract(dtDt0);
                        // Gaps are whole minutes rounded down, so a 90-second gap counts as 1 and
                        // a 30-second gap as 0. The interval is the smallest positive gap. For
                        // example, readings at 0:00, 0:15, 0:15 and 0:30 give gaps 15, 0 and 15,
                        // so the interval is 15 with one warning.
                        int iMinutes = (int)Math.Floor(dtSpan.TotalMinutes);
                        if(iMinutes > 0)
                        {
                            iInterval = Math.Min(iInterval, iMinutes);
                        }
                        else
                        {
                            iWarningCount += 1;
                        }
                        dtDt0 = dtDt1;
                    }

                    if (iInterval > 9999)
                    {
                        LogError("Error - Failed to determine Interval.", "SetRainGageInterval");
                    }
                    else
                    {
                        if(iInterval > 0)
                        {
                            sSql = "Select Interval from [Observed_RainGageNames]";
                            sSql += " WHERE RainGageID = " + iRainGageID.ToString();
                            int nCurInterval = SQLServerAccess.GetIntScalarSQLServer(sSql, true);
                            // A stored interval that differs stops here, so neither the update nor
                            // the duplicate warning below happens.
                            if(nCurInterval > 0 && nCurInterval != iInterval)
                            {
                                LogError("Error - Existing Interval = " + nCurInterval.ToString() + "; New Interval = " + iInterval.ToString(), "SetRainGageInterval");
                                return;
                            }

                            sSql = "Update [Observed_RainGageNames] set [Interval] = " + iInterval.ToString();
                            // Units are always written as Inches.
                            sSql += ", [Units] = 'Inches' ";
                            sSql += " WHERE RainGageID = " + iRainGageID.ToString();
                            SQLServerAccess.ExecNonQuerySQLServer(sSql, true);
                            LogString("Set [Observed_RainGageNames].[Interval] to " + iInterval.ToString() + "\r\n");
                        }
                        else
                        {
                            LogError("Error - Calculated RainGage interval = " + iInterval.ToString(), "SetRainGageInterval");
                        }
                        if (iWarningCount > 0)
                        {
                            LogError("Error - encountered maybe " + iWarningCount.ToString() + " duplicate datestamps.", "SetRainGageInterval");
                        }
                    }
                }
            }
            catch (Exception err)
            {
                LogError(err.Message, "SetRainGageInterval");
            }
        }
        /// <summary>
        /// This method loads gage hydrographs from a CSV file.
        /// </summary>
        private bool LoadGageHydrographsFromCSV()
        {
            bool rtn = false;
            dtDest = GetDestGagesTable(MODE_GAGEDATA);
            
            if(!File.Exists(_Filename))
            {
                LogError("File not found: '" + _Filename + "'", "LoadGageHydrographsFromText");
                return rtn;
            }

            dctDestGageNames = GetDestGageNamesAndIDs();
            dctDestGageFileNames = GetDestGageFileNamesAndIDs();

            StreamReader oRead = new StreamReader(_Filename);
            try
            {
                string sHeader = oRead.ReadLine();
                // When GageName is set, the file is taken to hold no gage or file name columns.
                // The fixed header matches the fields array built below, which gains GageName in
                // front and SourceFileName at the end.
                if (GageName.Length > 0)
                {
                    sHeader = "\"GAGENUM\",\"DateTime\",\"WaterLevel\",\"Ftpersec\",\"Flowrate\",\"FileName\"";
                }

                // A '.' or ':' after the first character marks the first line as data, so the
                // default header is used instead. That first line has then been read and is not
                // imported.
                if (sHeader.IndexOf(".") > 0 || sHeader.IndexOf(":") > 0)
                {
                    if (_Mode_Type == MODE_TYPE_FLOW)
                    {
                        sHeader = DEFAULTGAGEDATAHEADER;
                    }
                    else
                    {
                        sHeader = DEFAULTRAINDATAHEADER;
                    }
                }

                SrcFields = GetSourcFields(sHeader);
                List<string> lstDst = GetFieldList(DstFields);
                List<string> lstSrc = GetFieldList(SrcFields);

                int[] ixDeststringarray = new int[lstSrc.Count];
                ixDeststringarray.Initialize();
                for (int i = 0; i < lstSrc.Count; i++)
                {
                    ixDeststringarray[i] = lstDst.IndexOf(lstSrc[i]);

                    // These three source fields have no column of their own; they are resolved
                    // into ID columns below.
                    if (ixDeststringarray[i] < 0 && lstSrc[i] != "GAGENUM" && 
                        lstSrc[i] != "RAINGAGENUM" && lstSrc[i] != "FILENAME")
                    {
                        LogError("Field not found in Destination table: '" + lstSrc[i] + "'", "LoadGageHydrographsFromText");
                    }
                }

                int idxGageID = lstDst.IndexOf(sGageID);
                int idxFilenameID = lstDst.IndexOf("FILENAMEID");
                int idxGageName = lstSrc.IndexOf(sGageName);
				if(idxGageName < 0)
				{
					idxGageName = lstSrc.IndexOf(sAltGageName);
				}
                int idxFilename = lstSrc.IndexOf("FILENAME");

				if (idxGageName < 0)
				{
					LogError("Could not find GageName field in specified file.", "LoadGageHydrographsFromText");
					LogString("\r\nBe sure to load Gages data before loading Gage Hydrogaphs data.\r\n   Thanks!\r\n");
				}

				while (!oRead.EndOfStream)
				{
					string sVals = oRead.ReadLine();
					// A line starting with 'M' ends the import; rows before it are still loaded.
					if (sVals.StartsWith("M"))
					{
						break;
					}

					string[] fields = sVals.Split(new char[] { ',' });
					if (GageName.Length > 0)
					{
						// For example, with GageName "G1" and SourceFileName "f", the line "a,b"
						// becomes G1, a, b, f.
						string[] tmp = new string[fields.Length + 2];
						tmp[0] = GageName;
						tmp[tmp.Length - 1] = SourceFileName;
						for (int j = 0; j < fields.Length; j++)
						{
							tmp[j + 1] = fields[j];
						}
						fields = tmp;
					}

					if (fields.Length <= Math.Max(idxGageName, idxFilename))
					{
						LogError("Too few fields in line: '" + sVals + "'", "LoadGageHydrographsFromCSV");
						continue;
					}

					string[] stringArray = new string[lstDst.Count];
					stringArray.Initialize();
					for (int i = 0; i < ixDeststringarray.Length; i++)
					{
						if (ixDeststringarray[i] > -1 && i < fields.Length)
						{
							stringArray[ixDeststringarray[i]] = fields[i];
						}
					}
					// A gage missing from the Gages table is logged, and the row is still added
					// with an empty gage ID.
					if (dctDestGageNames.Keys.Contains(StripQuotes(fields[idxGageName])))
					{
						stringArray[idxGageID] = dctDestGageNames[StripQuotes(fields[idxGageName])].ToString();
					}
					else
					{
						LogError("Could not find Gage named " + fields[idxGageName] + " in Gages table.", "LoadGageHydrographsFromText");
					}
					// File name IDs are resolved per line from the file name field.
					stringArray[idxFilenameID] = SQLServerAccess.GetFileNameIDForFileName("Gagenum", ref dctDestGageFileNames, StripQuotes(fields[idxFilename]), 0, "", "").ToString();
					PostStringsToNewRecordInTable(stringArray, dtDest);
					rtn = true;
				}
                SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(dtDest, sGageData, false);
            }

            catch (Exception err)
            {
                LogError(err.Message, "LoadGageHydrographsFromCSV");
            }

            finally
            {
                oRead.Close();
            }
            return rtn;
        }
        /// <summary>
        /// This method loads Gages data from a text file.  it expects the table into which the gages are to be loaded,
        /// to be already initialized with a filename for the source of the gages data.
        /// </summary>
        private bool LoadGagesFromText()
        {
            bool rtn = false;
            dtDest = GetDestGagesTable(MODE_GAGES);

            if (!File.Exists(_Filename))
            {
                LogError("File not found: '" + _Filename + "'", "LoadGagesFromText");
                return rtn;
            }

            StreamReader oRead = new StreamReader(_Filename);
            try
            {
                string sHeader = oRead.ReadLine();

                // A ':' after the first character marks the first line as data, so the default
                // header for the current Mode_Type is used. That line is then not imported.
                if (sHeader.IndexOf(":") > 0)
                {
                    sHeader = DEFAULTGAGEHEADER;
                }

				SrcFields = GetSourcFields(sHeader);
                List<string> lstDst = GetFieldList(DstFields);
                List<string> lstSrc = GetFieldList(SrcFields);
                
                int[] ixDeststringarray = new int[lstSrc.Count];
                ixDeststringarray.Initialize();
                for (int i = 0; i < lstSrc.Count; i++)
                {
                    ixDeststringarray[i] = lstDst.IndexOf(lstSrc[i]);
                    if (ixDeststringarray[i] < 0)
                    {
                        // Gage number fields land in the name columns of the gage tables.
                        if (lstSrc[i] == "GAGENUM")
                        {
                            ixDeststringarray[i] = lstDst.IndexOf("GAGENAME");
                        }
						else if (lstSrc[i] == "RAINGAGENUM")
						{
							ixDeststringarray[i] = lstDst.IndexOf("RAINGAGE");
						}
						else
						{
							LogError("Field not found in Destination table: '" + lstSrc[i] + "'", "LoadGagesFromText");
						}
					}
                }
				while (!oRead.EndOfStream)
				{
					// Values are split on every comma, including commas inside quotes. A line with
					// fewer values than the header leaves the missing ones empty.
					string[] fields = oRead.ReadLine().Split(new char[] { ',' });
					string[] stringArray = new string[lstDst.Count];
					stringArray.Initialize();
					for (int i = 0; i < ixDeststringarray.Length; i++)
					{
						if (ixDeststringarray[i] > -1 && i < fields.Length)
						{
							stringArray[ixDeststringarray[i]] = fields[i];
						}
					}
					PostStringsToNewRecordInTable(stringArray, dtDest);
				}

				// The target table follows Mode_Type; anything but Rain goes to the flow gage
				// table.
				string sTable = Global.SWMMTableGages;
				if (Mode_Type == MODE_TYPE_RAIN)
					sTable = Global.SWMMTableRainGages;

				SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(dtDest, sTable, false);
                rtn = true;
            }

            catch (Exception err)
            {
                LogError(err.Message, "LoadGagesFromText");
            }

            finally
            {
                oRead.Close();
            }
            return rtn;
        }
        /// <summary>
        /// This method strips all quotation marks from the supplied string
        /// </summary> 
        /// <param name="sVal">A string</param>
        /// <returns></returns>
        public static string StripQuotes(string sVal)
        {
            return sVal.Replace("\"", "");
        }
        /// <summary>
        /// This method accepts a string array representing the values to be added to the supplied
        /// table's the new row.  The new row is added to the bottom of the table
        /// </summary>
        /// <param name="sVals">The string array</param>
        /// <param name="dtDest">The table</param>
        private void PostStringsToNewRecordInTable(string[] sVals, DataTable dtDest)
        {
            try
            {
                DataRow work_row = dtDest.NewRow();
                // sVals[i] fills column i, so the array must follow the table's column order. Null
                // or empty values leave the column null.
                for (int i = 0; i < sVals.Length; i++)
                {
                    if (sVals[i] != null)
                    {
                        if (sVals[i].Length > 0)
                        {
                            try
                            {
                                if (dtDest.Columns[i].DataType == System.Type.GetType("System.String"))
                                {
                                    work_row[i] = StripQuotes(sVals[i]);
                                }
                                else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Boolean"))
                                {
                                    // Only the exact string "1" is true; anything else is false.
                                    work_row[i] = (sVals[i] == "1");
                                }

                                else if (dtDest.Columns[i].DataType == System.Type.GetType("System.DateTime"))
                                {
                                    // Conversions use the current culture.
                                    work_row[i] = Convert.ToDateTime(sVals[i]);
                                }

                                else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Int16"))
                                {
                                    work_row[i] = Convert.ToInt16(sVals[i]);
                                }

                                else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Int32"))
                                {
                                    work_row[i] = Convert.ToInt32(sVals[i]);
                                }

                                else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Int64"))
                                {
                                    work_row[i] = Convert.ToInt64(sVals[i]);
                                }

                                else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Decimal"))
                                {
                                    work_row[i] = Convert.ToDecimal(sVals[i]);
                                }

                                else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Double"))
                                {
                                    work_row[i] = Convert.ToDouble(sVals[i]);
                                }

                                else if (dtDest.Columns[i].DataType == System.Type.GetType("System.Single"))
                                {
                                    work_row[i] = Convert.ToSingle(sVals[i]);
                                }
                                else
                                {
                                    LogError("Unhandled data type in destination table: '" + dtDest.Columns[i].DataType.ToString(), "PostStringsToNewRecordInTable");
                                }

                            }

                            catch
                            {
                                // A value that cannot be converted is logged and its column is
                                // left null; the row is still added.
                                LogError("Error converting string '" + sVals[i] + "' to " + dtDest.Columns[i].DataType.ToString(), "PostStringsToNewRecordInTable");
                            }
                        }
                    }
                }
                dtDest.Rows.Add(work_row);

            }

            catch
            {
                // A row the table rejects, for example one with a null in a column that disallows
                // it, is logged and dropped.
                LogError("Error adding record to destination table.", "PostStringsToNewRecordInTable");
            }
        }
        /// <summary>
        /// This method accepts a comma delimited string of field Source table columns or fields that are to be used,
        /// removes the square brackets, if they exist, and returns a list of field names, exclusive of square brackets.
        /// </summary>
        /// <param name="sFields">The comma delimited lisyt of fields</param>
        /// <returns></returns>
        List<string> GetFieldList(string sFields)
        {
            List<string> lstFields = new List<string>();
            // For example, "[Gagenum], \"DateTime\"" gives GAGENUM and DATETIME. Upper-casing
            // makes the name matches ignore case.
            string[] strArray = sFields.Split(new char[] { ',', '[', ']', '\"' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in strArray)
            {
                lstFields.Add(s.Trim().ToUpper());
            }
            return lstFields;
        }
        /// <summary>
        /// This method converts a header line in a file to a list of field names that should exist in 
        /// the destination table.
        /// </summary>
        /// <param name="sHeader">The header line</param>
        /// <returns></returns>
        string GetSourcFields(string sHeader)
        {
            string sRtn = "";
            // For example, "\"A\", \"B\"" gives "[\"A\"],[ \"B\"]"; the quotes and spaces are
            // removed later by GetFieldList. Empty names are dropped, so header positions line up
            // with data columns only when no header name is empty.
            string[] fields = sHeader.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length > 0)
            {
                sRtn = "[" + fields[0].Trim() + "]";
                for (int iFld = 1; iFld < fields.Length; iFld++)
                {
                    sRtn += ",[" + fields[iFld] + "]";
                }
            }
            return sRtn;
        }

    }
}

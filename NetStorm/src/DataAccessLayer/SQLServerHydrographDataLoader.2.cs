/*
 * Imports SWMM5 simulation results into SQL Server. Binary OUT files supply per-period time series
 * for junctions, links, gates, subcatchments and system totals, and text RPT files supply summary
 * tables. ParseElementsDatFile reads an elements file for a connection string and a list of OUT
 * files, then sets up a new loader, deletes rows from earlier imports of those files and calls
 * ReadSWMM5OUTtoSQLServer. That method opens the shared connection and empty DataTable buffers
 * through Start, fills them with the Load...Record methods (which bulk-copy whenever a buffer
 * reaches Global.SQLBulkInsertMax rows) and drains the remainder with FlushBuffer; the RPT pass
 * repeats this after StartSQLServerRPTDataLoader. Every step appends to sLog, End closes the
 * connection and writes the log file, and the ProgressMade, BufferFlushed and Done events report
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using ADODB;
using System.Diagnostics;

namespace NetStorm.DataAccessLayer
{
    /*
     * This module is used to read a SWMM5 Elements file, which specifies the connection and the files
     * to import into the database.
     */
    public class SQLServerHydrographDataLoader
    {

        #region "Internal Stuff"

        /// <summary>
        /// Row buffers, one per hydrograph target table: junction, conduit, subcatchment, system
        /// and gates. Start loads each with the table's columns and no rows, and the Load...Record
        /// methods add rows to it. After every bulk insert the buffer is replaced by a new empty
        /// one, so a buffer only ever holds rows not yet written.
        /// </summary>
        private DataTable dtJun = null;
        private DataTable dtCon = null;
        private DataTable dtSub = null;
        private DataTable dtSys = null;
        private DataTable dtGat = null;

        /// <summary>
        /// Name-to-ID caches loaded in Start, one for OUT file names and one per element kind. The
        /// Load...Record methods pass them by ref to the SQLServerAccess lookup helpers, which turn
        /// a name into the database ID stored in each row.
        /// </summary>
        private Dictionary<string, int> dctModFileNames = null;
        private Dictionary<string, int> dctJunNames = null;
        private Dictionary<string, int> dctConNames = null;
        private Dictionary<string, int> dctSubNames = null;

        /// <summary>
        /// Buffers for the RPT link flow summary and node depth summary tables.
        /// StartSQLServerRPTDataLoader sets them up, and the LoadRPT...Record methods fill them.
        /// </summary>
        private DataTable dtRPTLFS = null;
        private DataTable dtRPTNDS = null;

        /// <summary>
        /// RPT file name-to-ID map loaded by StartSQLServerRPTDataLoader.
        /// </summary>
        private Dictionary<string, int> dctRPTFileNames = null;

        /// <summary>
        /// Paired counters per buffer. The Inner counter is the number of rows in the current
        /// buffer, and the Outer counter is the number of full batches already bulk-copied, so rows
        /// so far = Outer × Global.SQLBulkInsertMax + Inner. With a batch size of 10,000 and 25,000
        /// junction rows added, OuterJunCounter is 2 and InnerJunCounter is 5,000 when FlushBuffer
        /// runs.
        /// </summary>
        int InnerJunCounter = 0;
        int OuterJunCounter = 0;
        int InnerConCounter = 0;
        int OuterConCounter = 0;
        int InnerSubCounter = 0;
        int OuterSubCounter = 0;
        int InnerSysCounter = 0;
        int OuterSysCounter = 0;
        int InnerGatCounter = 0;
        int OuterGatCounter = 0;
        int InnerRPTLFSCounter = 0;
        int OuterRPTLFSCounter = 0;
        int InnerRPTNDSCounter = 0;
        int OuterRPTNDSCounter = 0;

        /// <summary>
        /// dtStart is set when a loader starts, and dtEnd only stamps the end line of the log.
        /// </summary>
        private DateTime dtStart;
        private DateTime dtEnd;

        /// <summary>
        /// One connection shared by all database work of an instance. Start,
        /// StartSQLServerRPTDataLoader and ClearModelDataForResultsFile each assign a new one,
        /// ReadSWMM5RPTFile assigns one only when it is null, and End closes it.
        /// </summary>
        private SqlConnection CONN;

        /// <summary>
        /// Accumulated run log. LogString appends lines to it, AppendLogToFile writes it out, and
        /// it is public so callers can read it after a run.
        /// </summary>
        public string sLog = "";
        // Add all errors to sErrors with LogError()
        public string sErrors = "";

        /// <summary>
        /// Backing fields for the public properties. OUTFILES, RPTFILES and MODELNAMES hold
        /// '|'-terminated lists in matching order as built by ParseElementsDatFile, and ELEMENTS
        /// holds the elements file path handed to DataLoaderSwitches.
        /// </summary>
        private string SERVER;
        private string DATABASE;
        private bool OVERWRITE;
        private string ELEMENTS = "";
        private string OUTFILES;
        private string RPTFILES;
        private string LOGFILENAME = "";
        private string MODELNAMES = "";

        #endregion


        #region "Events"

        /// <summary>
        /// Raised each time a batch of rows reaches the bulk insert, with text giving the running
        /// count for that table.
        /// </summary>
        public event EventHandler<BufferFlushedEventArgs> BufferFlushed;
        protected virtual void OnBufferFlushed(BufferFlushedEventArgs e)
        {
            // The delegate is copied to a local before the null test, so a handler removed between
            // the test and the call cannot cause a call on null.
            EventHandler<BufferFlushedEventArgs> handler = BufferFlushed;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raised with the current and total record counts during the OUT import.
        /// ReadSWMM5OUTtoSQLServer invokes the event field directly rather than through
        /// OnProgressMade.
        /// </summary>
        public event EventHandler<ProgressMadeEventArgs> ProgressMade;
        protected virtual void OnProgressMade(ProgressMadeEventArgs e)
        {
            EventHandler<ProgressMadeEventArgs> handler = ProgressMade;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raised once at the end of ReadSWMM5OUTtoSQLServer with either "Done" or "Done with
        /// errors.".
        /// </summary>
        public event EventHandler<DoneEventArgs> Done;
        protected virtual void OnDone(DoneEventArgs e)
        {
            EventHandler<DoneEventArgs> handler = Done;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Stored only. Every connection in this class is built from Global.SQLServerConnString,
        /// not from these values.
        /// </summary>
        public string sServer
        {
            get { return SERVER; }
            set { SERVER = value; }
        }

        public string sDatabase
        {
            get { return DATABASE; }
            set { DATABASE = value; }
        }

        /// <summary>
        /// ReadSWMM5OUTtoSQLServer passes this to Start, which empties the Conduit, Junction,
        /// Subcatchment and System tables before loading when it is true.
        /// </summary>
        public bool boOverwrite
        {
            get { return OVERWRITE; }
            set { OVERWRITE = value; }
        }

        /// <summary>
        /// Path of the elements file. ReadSWMM5OUTtoSQLServer hands it to DataLoaderSwitches.
        /// </summary>
        public string sElements
        {
            get { return ELEMENTS; }
            set { ELEMENTS = value; }
        }

        /// <summary>
        /// Target file for AppendLogToFile. An empty value makes that method fall back to a fixed
        /// default path.
        /// </summary>
        public string sLogFilename
        {
            get { return LOGFILENAME; }
            set { LOGFILENAME = value; }
        }

        /// <summary>
        /// '|'-terminated OUT file paths. ClearModelDataForResultsFile and ReadSWMM5OUTtoSQLServer
        /// both split this value.
        /// </summary>
        public string sOUTFiles
        {
            get { return OUTFILES; }
            set { OUTFILES = value; }
        }

        public string sRPTFiles
        {
            get { return RPTFILES; }
            set { RPTFILES = value; }
        }

        /// <summary>
        /// '|'-terminated model names, in the same order as the OUT and RPT files.
        /// </summary>
        public string sMODELNames
        {
            get { return MODELNAMES; }
            set { MODELNAMES = value; }
        }

        #endregion

        /// <summary>
        /// Subscribes empty handlers to all three events. Elsewhere the event fields are invoked
        /// directly, as in ProgressMade(this, pma), and invoking a null delegate throws
        /// NullReferenceException. These subscriptions keep all three fields non-null even when no
        /// caller subscribes.
        /// </summary>
        public SQLServerHydrographDataLoader()
        {

            this.ProgressMade += SQLServerHydrographDataLoader_ProgressMade;
            this.BufferFlushed += SQLServerHydrographDataLoader_BufferFlushed;
            this.Done += SQLServerHydrographDataLoader_Done;
        }




        void SQLServerHydrographDataLoader_Done(object sender, DoneEventArgs e)
        {

        }

        void SQLServerHydrographDataLoader_BufferFlushed(object sender, BufferFlushedEventArgs e)
        {

        }

        void SQLServerHydrographDataLoader_ProgressMade(object sender, ProgressMadeEventArgs e)
        {

        }



        /// <summary>
        /// Empty finalizer that releases nothing. CONN is only closed by End or
        /// ClearModelDataForResultsFile.
        /// </summary>
        ~SQLServerHydrographDataLoader()
        {


        }


        /// <summary>
        /// Entry point for an elements file. ParseElementsDatFile returns true whenever the file
        /// exists, so the early return is taken in that case. The log append and end stamp below
        /// therefore run only when the file is missing. The import itself runs in a separate loader
        /// created by ParseElementsDatFile, which writes its own log.
        /// </summary>
        public void ImportSWMM5OUTfromElementsDATFile(string ElementsFile)
        {

            if (ParseElementsDatFile(ElementsFile))
                return;

            AppendLogToFile(sLogFilename);
            dtEnd = DateTime.Now;
            LogString(dtEnd + ":  Ended SQLServerDataLoader \r\n");

        }

        /// <summary>
        /// Appends s as a new entry of sLog, with a CRLF between entries but none before the first.
        /// </summary>
        private void LogString(string s)
        {
            if (sLog.Length > 0)
                sLog += "\r\n";
            sLog += s;
        }

        /// <summary>
        /// Writes a framed block to sLog (module, message, time) and adds only the message to
        /// sErrors. ReadSWMM5OUTtoSQLServer reports "Done with errors." whenever sErrors is
        /// non-empty at the end.
        /// </summary>
        private void LogError(string sMessage, string sModule)
        {
            LogString("*******************************");
            LogString("ERROR in " + sModule);
            LogString(sMessage);
            LogString(DateTime.Now.ToString());
            LogString("*******************************");
            sErrors = sErrors + sMessage + "\r\n";
        }

        /// <summary>
        /// Reads the elements file in two passes, one for the connection line and one for the OUT
        /// file list, then runs the import in a new loader. Returns true whenever the file exists,
        /// whether or not the import succeeded; exceptions are caught and logged here.
        /// </summary>
        private bool ParseElementsDatFile(string ElementsDatFilename)
        {
            bool b = false;

            if (File.Exists(ElementsDatFilename))
            {
                // The connection line, plus three '|'-joined lists built in step from the [OUT
                // section: OUT paths, RPT paths and model names.
                string sElements = "";
                string sOUT = "";
                string sRPT = "";
                string sRPTModelNames = "";
                // Directory of the elements file, used to resolve OUT names that do not exist as
                // given.
                string sDir = Path.GetDirectoryName(ElementsDatFilename);
                // Read a NetStorm SyncedElements file.
                LogString("\r\n\r\n" + DateTime.Now.ToString() + ":  Reading NetStorm Elements.dat file: " +
                    ElementsDatFilename + "\r\n");

                try
                {
                    // First pass: scan for a line starting with [CONNECTION, ignoring case. If
                    // there is no such line, ReadLine returns null at end of file and the Trim
                    // call throws, which the catch below logs.
                    StreamReader sr = new StreamReader(ElementsDatFilename);
                    bool boAction = false;
                    while (!boAction)
                    {
                        string s = sr.ReadLine();
                        // Line with actions.
                        if (s.Trim().ToUpper().StartsWith("[CONNECTION"))
                        {
                            boAction = true;
                        }
                    }

                    // The loop above only exits once the header is found, so this branch is always
                    // entered when control reaches it.
                    if (boAction)
                    {
                        // the line with the actions.
                        bool boAct = false;
                        // The first later line that does not start with ';' is taken as the
                        // connection string. A blank line also qualifies and yields an empty
                        // string, which makes the import below skip.
                        while (!boAct)
                        {
                            string s = sr.ReadLine();
                            // Only the ';' prefix is tested here, so a blank line ends this
                            // search.
                            if (!s.Trim().StartsWith(";"))
                            {
                                sElements = s.Trim();
                                boAct = true;
                            }
                        }
                    }
                    sr.Close();

                    // Now get the file.
                    sr = new StreamReader(ElementsDatFilename);
                    // Second pass from the top of the file, because the [OUT section may come
                    // before or after [CONNECTION. The header test needs "[OUT " with a trailing
                    // space.
                    bool boFile = false;
                    while (!boFile)
                    {
                        string s = sr.ReadLine();
                        // Line with file.
                        if (s.Trim().ToUpper().StartsWith("[OUT "))
                        {
                            boFile = true;
                        }
                    }
                    if (boFile)
                    {
                        bool boFileLine = false;
                        // Reads the file list up to the next line starting with '[' or the end of
                        // file. Lines starting with ';' and blank lines are skipped.
                        while (!boFileLine)
                        {
                            string s = sr.ReadLine();
                            // Start of the next section, or the end of the file.
                            if (s == null || s.Trim().StartsWith("["))
                            {
                                boFileLine = true;
                            }
                            else
                            {
                                if (!s.Trim().StartsWith(";"))
                                {
                                    // Process the line.
                                    if (s.Trim().Length > 0)
                                    {
                                        // Parse it.
                                        string sFilename = s.Trim();
                                        // A name that does not exist as given (that is, relative
                                        // to the working directory) is taken relative to the
                                        // elements file's directory instead.
                                        if (!File.Exists(sFilename))
                                        {
                                            // Try the dir it came from.
                                            sFilename = Path.Combine(sDir, sFilename);
                                        }
                                        // Each entry adds one '|'-terminated item to all three
                                        // lists, keeping them aligned by position. For an elements
                                        // file in folder D and the line Base.out not found as
                                        // given, this adds D\Base.out| to the OUT list, Base| to
                                        // the model names and D\Base.rpt| to the RPT list.
                                        sOUT += sFilename + "|";
                                        sRPTModelNames += Path.GetFileNameWithoutExtension(sFilename) + "|";
                                        sRPT += Path.ChangeExtension(sFilename, ".rpt") + "|";
                                    }
                                }
                            }
                        }
                    }
                    sr.Close();

                    // Now append the database name.
                    if ((sElements.Length > 0) && (sOUT.Length > 0))
                    {
                        // Nothing is imported unless both a connection line and at least one OUT
                        // file were found.
                        string sServer = "";
                        string sDatabase = "";
                        // Splits the connection line on ';' and keeps the text after the '=' of
                        // the Data Source and Initial Catalog parts. Parts are not trimmed, so a
                        // space after a ';' stops that part from matching. For "Data
                        // Source=SRV;Initial Catalog=DB" this gives SRV and DB.
                        string[] sArgs = sElements.Split(';');
                        foreach (string sArg in sArgs)
                        {
                            // The connection string.
                            if (sArg.ToUpper().StartsWith("DATA SOURCE"))
                            {
                                // Only the text between the first and second '=' is kept, so a
                                // value that itself contains '=' is cut at that point.
                                string[] sPart = sArg.Split('=');
                                sServer = sPart[1];
                            }
                            else if (sArg.ToUpper().StartsWith("INITIAL CATALOG"))
                            {

                                string[] sPart = sArg.Split('=');
                                sDatabase = sPart[1];
                            }
                        }
                        // Every connection of the import is built from Global's SQL Server
                        // settings, so a server named here becomes that setting, with its database.
                        if (sServer.Length > 0)
                        {
                            Global.SQLServerDataSource = sServer;
                            Global.SQLServerDataBase = sDatabase;
                        }



                        // A separate loader instance does the import, so its log, errors and
                        // connection are its own. This instance's sLog only receives the parsing
                        // messages.
                        SQLServerHydrographDataLoader DataLoader = new SQLServerHydrographDataLoader();
                        // Set up the variables.
                        DataLoader.sServer = sServer;
                        DataLoader.sDatabase = sDatabase;
                        DataLoader.boOverwrite = true;
                        DataLoader.sElements = ElementsDatFilename;
                        // The import log goes next to the elements file, with the extension
                        // changed to .LOG.
                        DataLoader.sLogFilename = Path.ChangeExtension(ElementsDatFilename, ".LOG");
                        DataLoader.sOUTFiles = sOUT;
                        DataLoader.sRPTFiles = sRPT;
                        // Rows from earlier imports of the same OUT and RPT files are deleted
                        // first, because boOverwrite was just set. sMODELNames is assigned
                        // afterwards, since the clearing step only uses the file lists.
                        if (DataLoader.boOverwrite)
                            DataLoader.ClearModelDataForResultsFile(false);
                        DataLoader.sMODELNames = sRPTModelNames;
                        // Passing false imports OUT data before RPT data.
                        DataLoader.ReadSWMM5OUTtoSQLServer(false);
                    }
                }
                catch (Exception E)
                {
                    LogError(E.Message, "ParseElementsDatFile");
                }
                // Set even when the import threw, so the caller treats any existing file as
                // handled.
                b = true;
            }

            return b;
        }



        /// <summary>
        /// Imports every listed OUT file unless boRPTOnly is set, then every listed RPT file. Each
        /// OUT file is handled in the order junctions, links, gates, catchments, system, with each
        /// group flushed to the database before the next group starts. Missing files and unknown
        /// element names are logged and skipped, and anything else that escapes lands in the outer
        /// catch. End and the Done event run after both passes in every case.
        /// </summary>
        public void ReadSWMM5OUTtoSQLServer(bool boRPTOnly)
        {
            // Read the SWMM5 Out File.

            // Create a new instance of the iFace class to read
            // the SWMM5 Output file.

            SWMM5iFaceClass SWMMIFace = new SWMM5iFaceClass();

            // Set up all the arrays.
            DataLoaderSwitches DataLoader = new DataLoaderSwitches(sElements);
            // DataLoaderSwitches turns these '|' lists into lstOutFiles, lstRptFiles and
            // lstModelNames. It also supplies the element lists, event windows and import switches
            // used below.
            DataLoader.InFiles = OUTFILES;
            DataLoader.RptFiles = RPTFILES;
            DataLoader.boOverwrite = boOverwrite;
            DataLoader.ModelNames = sMODELNames;

            // A single progress object is reused and raised repeatedly with updated counts.
            ProgressMadeEventArgs pma = new ProgressMadeEventArgs();

            // Read the OUT File.
            try
            {
                // An RPT-only run skips Start, so no hydrograph table is cleared or buffered.
                if (!boRPTOnly)
                {

                    // Set up and open the SQL Connection.
                    if (Start(boOverwrite))
                    {
                        // Loop through all the OUT files.
                        for (int iFile = 0; iFile < DataLoader.lstOutFiles.Count(); iFile++)
                        {
                            // Model names are matched to OUT files by position. An OUT file beyond
                            // the end of the name list gets an empty model name.
                            string sFilename = DataLoader.lstOutFiles[iFile];
                            string sModelName = "";
                            if (DataLoader.lstModelNames.Count > iFile)
                                sModelName = DataLoader.lstModelNames[iFile];

                            sFilename = sFilename.Trim();
                            LogString("SWMM5 OUT File " + (iFile + 1) + " / " + DataLoader.lstOutFiles.Count() + ": " + sFilename + "\r\n");


                            // A missing file is logged and the loop moves to the next one without
                            // opening anything.
                            if (!File.Exists(sFilename))
                            {
                                LogError("Could not find SWMM 5 Output file: " +
                                    "'" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");

                            }
                            else
                            {
                                // A non-zero status means the file could not be opened. The
                                // failure is logged and the next file is tried.
                                int iStatus = SWMMIFace.OpenSwmmOutFile(sFilename);

                                if (iStatus != 0)
                                {
                                    // Handle error.
                                    LogError("There was an error opening SWMM 5 Output file: " +
                                        "'" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                }
                                else
                                {

                                    LogString(DateTime.Now.ToString() + ":  Reading SWMM5 OUT File: " + sFilename + "\r\n");


                                    // With an import-all switch, the matching element list is
                                    // replaced by every name in this OUT file, so each file
                                    // contributes its own full set.
                                    if (DataLoader.boImportAllJunctions)
                                    {
                                        DataLoader.lstJunctions.Clear();
                                        for (int i = 0; i < SWMMIFace.NNodes; i++)
                                        {
                                            DataLoader.lstJunctions.Add(SWMMIFace.NodeName(i));
                                        }
                                    }

                                    if (DataLoader.boImportAllLinks)
                                    {
                                        DataLoader.lstLinks.Clear();
                                        for (int i = 0; i < SWMMIFace.NLinks; i++)
                                        {
                                            DataLoader.lstLinks.Add(SWMMIFace.LinkName(i));
                                        }
                                    }

                                    if (DataLoader.boImportAllCatchments)
                                    {
                                        DataLoader.lstCatchments.Clear();
                                        for (int i = 0; i < SWMMIFace.NSubcatch; i++)
                                        {
                                            DataLoader.lstCatchments.Add(SWMMIFace.SubcName(i));
                                        }
                                    }

                                    // Conversion factors to US units. Each block sets the static
                                    // CSUnitDefinition input unit, output unit and plot type, then
                                    // reads the factor. The blocks must stay sequential because
                                    // they share that static state. Flows are converted to cfs.
                                    string sFlows = SWMMIFace.StrFlowUnits.ToLower();
                                    CSUnitDefinition.IpUnit = sFlows;
                                    CSUnitDefinition.OpUnit = "cfs";
                                    CSUnitDefinition.PlotType = "Flowrate";
                                    float fFlows = (float)CSUnitDefinition.ConvertUnit();

                                    // Depth unit text from the file is spelled out (ft to feet, m
                                    // to meter) before conversion to feet. Any other text is
                                    // passed on unchanged.
                                    string sDepths = SWMMIFace.StrDepthUnits.ToLower();
                                    if (sDepths == "ft")
                                        sDepths = "feet";
                                    else if (sDepths == "m")
                                        sDepths = "meter";
                                    CSUnitDefinition.IpUnit = sDepths;
                                    CSUnitDefinition.OpUnit = "feet";
                                    CSUnitDefinition.PlotType = "Depth";
                                    float fDepths = (float)CSUnitDefinition.ConvertUnit();

                                    // Velocities are converted to fps. The factor applied to the
                                    // second junction value, stored as Flooding, is the velocity
                                    // factor cubed.
                                    string sVelocity = SWMMIFace.StrVelUnits.ToLower();
                                    CSUnitDefinition.IpUnit = sVelocity;
                                    CSUnitDefinition.OpUnit = "fps";
                                    CSUnitDefinition.PlotType = "Depth";
                                    float fVelocity = (float)CSUnitDefinition.ConvertUnit();
                                    float fVolume = (float)Math.Pow(fVelocity, 3);

                                    // Integer division drops leftover seconds: a 900-second report
                                    // step gives 15, and a 90-second step gives 1. The value is
                                    // passed with each row to the file-ID lookup.
                                    int iTimeStep = SWMMIFace.ReportStep / 60; // In minutes...
                                    DateTime Start = SWMMIFace.StartDateTime;
                                    DateTime End = SWMMIFace.EndDateTime;

                                    // Number of time steps used for the progress total: all
                                    // periods, or the sum of each event window's length in report
                                    // steps. An event lasting 7,200 seconds with a 900-second step
                                    // contributes 8.
                                    int iNumberOfTimeSteps = SWMMIFace.NPeriods;
                                    if (!DataLoader.boImportEntireTimeSeries)
                                    {
                                        iNumberOfTimeSteps = 0;
                                        for (int iEvent = 0; iEvent < DataLoader.lstEvents.Count; iEvent++)
                                        {
                                            DateTime[] dtDates = DataLoader.GetEventDates(iEvent);
                                            TimeSpan Diff = dtDates[1].Subtract(dtDates[0]);
                                            iNumberOfTimeSteps += (int)Math.Round((double)(Diff.TotalSeconds / (float)SWMMIFace.ReportStep));
                                        }
                                    }
                                    // Expected rows = steps × (junctions + links + catchments),
                                    // plus one series of steps for the system totals. Gate rows
                                    // are not part of this total.
                                    int iPoints = 0;
                                    iPoints = DataLoader.lstJunctions.Count * iNumberOfTimeSteps;
                                    iPoints += DataLoader.lstLinks.Count * iNumberOfTimeSteps;
                                    iPoints += DataLoader.lstCatchments.Count * iNumberOfTimeSteps;
                                    iPoints += iNumberOfTimeSteps;
                                    int iRec = 0;

                                    pma.CurrentRecno = iRec;
                                    pma.TotalRecs = iPoints;
                                    ProgressMade(this, pma);

                                    // Batch counters restart for each OUT file, so the totals in
                                    // BufferFlushed and the log refer to this file only.
                                    OuterJunCounter = 0;
                                    InnerJunCounter = 0;
                                    OuterConCounter = 0;
                                    InnerConCounter = 0;
                                    OuterSubCounter = 0;
                                    InnerSubCounter = 0;
                                    OuterSysCounter = 0;
                                    InnerSysCounter = 0;
                                    OuterGatCounter = 0;
                                    InnerGatCounter = 0;


                                    #region "Junctions"

                                    // Invert elevation per junction name. Dictionary.Add throws on
                                    // a repeated name; the exception passes through the finally
                                    // below to the outer catch, which ends the remaining OUT and
                                    // RPT work of the run.
                                    Dictionary<string, double> dctJunDepths = new Dictionary<string, double>();
                                    try
                                    {
                                        foreach (string sJun in DataLoader.lstJunctions)
                                        {
                                            // A negative index means the name is not in this file.
                                            // It is logged and skipped.
                                            int JunID = SWMMIFace.NodesIndexOf(sJun);
                                            if (JunID < 0)
                                            {
                                                LogError("Could not find specified Junction '" + sJun +
                                                    "' in '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                            }
                                            else
                                            {
                                                // make sure the current offset is reset to the start of the output file.
                                                SWMMIFace.ResetCurrentOffset();
                                                // In full-series mode the first period is stamped
                                                // one report step after the simulation start: with a
                                                // 900-second step, period 0 is Start + 15 minutes.
                                                DateTime dtTime = SWMMIFace.StartDateTime;
                                                dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                // Invert elevation = HGL − depth at period 0. If
                                                // either read throws, 0 is kept. The finally resets
                                                // the read offset again, so the series read below
                                                // starts from the beginning of the file.
                                                double InvertElev = 0f;
                                                try
                                                {
                                                    try
                                                    {
                                                        double lHGL = SWMMIFace.GetSwmmHGL(JunID, 0);
                                                        double lDepth = SWMMIFace.GetSwmmDepth(JunID, 0);
                                                        InvertElev = lHGL - lDepth;
                                                    }
                                                    catch
                                                    {
                                                        // Use 0...
                                                    }
                                                }
                                                finally
                                                {
                                                    SWMMIFace.ResetCurrentOffset();
                                                }
                                                dctJunDepths.Add(sJun, InvertElev);
                                                if (DataLoader.boImportEntireTimeSeries)
                                                {
                                                    // Each period yields three values from GetSwmmDTV or
                                                    // GetSwmmDTF, chosen by boVolumes. Value [0] is
                                                    // scaled by the flow factor into Inflow, [1] by the
                                                    // volume factor into Flooding, and [2] by the depth
                                                    // factor into Depth.
                                                    for (int i = 0; i < SWMMIFace.NPeriods; i++)
                                                    {
                                                        float[] Series;
                                                        if (DataLoader.boVolumes)
                                                            Series = SWMMIFace.GetSwmmDTV(JunID, i);
                                                        else
                                                            Series = SWMMIFace.GetSwmmDTF(JunID, i);
                                                        // Now move the values that aren't instantaneous
                                                        // into the correct spot.
                                                        LoadJunctionRecord(sJun, dtTime, Series[0] * fFlows, Series[1] * fVolume,
                                                            Series[2] * fDepths, sFilename, iTimeStep, sFlows, sModelName, Start, End);
                                                        dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                        iRec += 1;
                                                    }
                                                }
                                                else
                                                {
                                                    // Event mode reads only the periods inside each
                                                    // event window. The first period is the rounded
                                                    // (event start − simulation start) / step, and the
                                                    // count is the rounded event length / step. With a
                                                    // 900-second step, an event starting 3,600 seconds
                                                    // after the simulation start and lasting 7,200
                                                    // seconds reads periods 4 to 11.
                                                    for (int iEvent = 0; iEvent < DataLoader.lstEvents.Count; iEvent++)
                                                    {
                                                        DateTime[] dtDates = DataLoader.GetEventDates(iEvent);
                                                        TimeSpan startspan = dtDates[0].Subtract(SWMMIFace.StartDateTime);
                                                        TimeSpan span = dtDates[1].Subtract(dtDates[0]);
                                                        int iStart = (int)Math.Round((double)(startspan.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                        int iEnd = iStart + (int)Math.Round((double)(span.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                        // In event mode, stamps start at the event start
                                                        // itself, not one step later as in full-series mode.
                                                        dtTime = dtDates[0];
                                                        for (int z = iStart; z < iEnd; z++)
                                                        {
                                                            float[] Series;
                                                            if (DataLoader.boVolumes)
                                                                Series = SWMMIFace.GetSwmmDTV(JunID, z);
                                                            else
                                                                Series = SWMMIFace.GetSwmmDTF(JunID, z);
                                                            // Now move the values that aren't instantaneous
                                                            // into the correct spot.
                                                            LoadJunctionRecord(sJun, dtTime, Series[0] * fFlows, Series[1] * fVolume,
                                                                Series[2] * fDepths, sFilename, iTimeStep, sFlows, sModelName, Start,
                                                                End);
                                                            dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                            iRec += 1;
                                                        }
                                                    }
                                                }

                                                // Progress is reported once per junction, after all
                                                // of its rows.
                                                pma.CurrentRecno = iRec;
                                                ProgressMade(this, pma);

                                            }
                                        }
                                        // Writes the junction rows still pending below the batch
                                        // size. FlushBuffer does nothing for junctions when none
                                        // are pending.
                                        FlushBuffer("Junction");
                                    }
                                    finally
                                    {
                                        // The finally reports progress even when the loop throws.
                                        pma.CurrentRecno = iRec;
                                        ProgressMade(this, pma);
                                    }

                                    #endregion

                                    #region "Conduits / Links"

                                    // Links follow the junction pattern without the
                                    // invert-elevation step. GetSwmmQDV gives [0] flow, [1]
                                    // velocity and [2] depth, each scaled by its own factor, and
                                    // Event is always 0.
                                    try
                                    {
                                        foreach (string sCon in DataLoader.lstLinks)
                                        {
                                            int ConID = SWMMIFace.LinksIndexOf(sCon);
                                            if (ConID < 0)
                                            {
                                                LogError("Could not find specified Link '" + sCon +
                                                    "' in '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                            }
                                            else
                                            {
                                                // make sure the current offset is reset to the start of the output file.
                                                SWMMIFace.ResetCurrentOffset();
                                                DateTime dtTime = SWMMIFace.StartDateTime;
                                                dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                if (DataLoader.boImportEntireTimeSeries)
                                                {
                                                    for (int i = 0; i < SWMMIFace.NPeriods; i++)
                                                    {
                                                        float[] Series = SWMMIFace.GetSwmmQDV(ConID, i);
                                                        // Now move the values that aren't instantaneous
                                                        // into the correct spot.
                                                        LoadConduitRecord(sCon, dtTime, Series[0] * fFlows,
                                                            Series[1] * fVelocity, Series[2] * fDepths, 0, sFilename, iTimeStep,
                                                            sFlows, sModelName, Start, End);
                                                        dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                        iRec += 1;
                                                    }
                                                }
                                                else
                                                {
                                                    for (int iEvent = 0; iEvent < DataLoader.lstEvents.Count; iEvent++)
                                                    {
                                                        DateTime[] dtDates = DataLoader.GetEventDates(iEvent);
                                                        TimeSpan startspan = dtDates[0].Subtract(SWMMIFace.StartDateTime);
                                                        TimeSpan span = dtDates[1].Subtract(dtDates[0]);
                                                        int iStart = (int)Math.Round((double)(startspan.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                        int iEnd = iStart + (int)Math.Round((double)(span.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                        dtTime = dtDates[0];
                                                        for (int z = iStart; z < iEnd; z++)
                                                        {
                                                            float[] Series = SWMMIFace.GetSwmmQDV(ConID, z);
                                                            // Now move the values that aren't instantaneous
                                                            // into the correct spot.
                                                            LoadConduitRecord(sCon, dtTime, Series[0] * fFlows, Series[1] *
                                                                fVelocity, Series[2] * fDepths, 0, sFilename, iTimeStep, sFlows, sModelName,
                                                                Start, End);
                                                            dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                            iRec += 1;
                                                        }
                                                    }
                                                }
                                                pma.CurrentRecno = iRec;
                                                ProgressMade(this, pma);

                                            }
                                        }
                                        FlushBuffer("Conduit");
                                    }
                                    finally
                                    {
                                        pma.CurrentRecno = iRec;
                                        ProgressMade(this, pma);
                                    }
                                    #endregion

                                    #region "Gates"

                                    try
                                    {
                                        // Gates are looked up among the links, and per period the
                                        // value from GetSwmmResult is stored unscaled as the
                                        // setting.
                                        foreach (string sCon in DataLoader.lstGates)
                                        {
                                            int ConID = SWMMIFace.LinksIndexOf(sCon);
                                            if (ConID < 0)
                                            {
                                                LogError("Could not find specified Gate/Link '" + sCon +
                                                    "' in '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                            }
                                            else
                                            {
                                                // make sure the current offset is reset to the start of the output file.
                                                SWMMIFace.ResetCurrentOffset();
                                                DateTime dtTime = SWMMIFace.StartDateTime;
                                                dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);

                                                if (DataLoader.boImportEntireTimeSeries)
                                                {
                                                    for (int i = 0; i < SWMMIFace.NPeriods; i++)
                                                    {
                                                        // Setting 
                                                        double setting = SWMMIFace.GetSwmmResult(2, ConID, 4, i);
                                                        LoadGateRecord(sCon, dtTime, setting,
                                                            0, sFilename, iTimeStep, sFlows, sModelName, Start, End);
                                                        dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                        iRec += 1;
                                                    }
                                                }
                                                else
                                                {
                                                    for (int iEvent = 0; iEvent < DataLoader.lstEvents.Count; iEvent++)
                                                    {
                                                        DateTime[] dtDates = DataLoader.GetEventDates(iEvent);
                                                        TimeSpan startspan = dtDates[0].Subtract(SWMMIFace.StartDateTime);
                                                        TimeSpan span = dtDates[1].Subtract(dtDates[0]);
                                                        int iStart = (int)Math.Round((double)(startspan.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                        int iEnd = iStart + (int)Math.Round((double)(span.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                        dtTime = dtDates[0];
                                                        for (int z = iStart; z < iEnd; z++)
                                                        {
                                                            double setting = SWMMIFace.GetSwmmResult(2, ConID, 4, z);
                                                            LoadGateRecord(sCon, dtTime, setting, 0,
                                                                sFilename, iTimeStep, sFlows, sModelName, Start, End);
                                                            dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                            iRec += 1;
                                                        }
                                                    }
                                                }
                                                pma.CurrentRecno = iRec;
                                                ProgressMade(this, pma);

                                            }
                                        }
                                        // The Gates branch of FlushBuffer bulk-copies and logs
                                        // even when no gate row is pending.
                                        FlushBuffer("Gates");
                                    }
                                    finally
                                    {
                                        pma.CurrentRecno = iRec;
                                        ProgressMade(this, pma);
                                    }
                                    #endregion

                                    #region "Catchments"

                                    try
                                    {
                                        // Catchment values are stored unscaled. GetSwmmSubcData
                                        // returns eight values, passed in order as rainfall,
                                        // snowfall, evaporation, infiltration, runoff, groundwater
                                        // outflow, groundwater elevation and unsaturated moisture.
                                        foreach (string sSub in DataLoader.lstCatchments)
                                        {
                                            int SubID = SWMMIFace.SubsIndexOf(sSub);
                                            if (SubID < 0)
                                            {
                                                LogError("Could not find specified catchment '" + sSub +
                                                    "' in '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                            }
                                            else
                                            {
                                                // make sure the current offset is reset to the start of the output file.
                                                SWMMIFace.ResetCurrentOffset();
                                                DateTime dtTime = SWMMIFace.StartDateTime;
                                                dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);

                                                if (DataLoader.boImportEntireTimeSeries)
                                                {
                                                    for (int i = 0; i < SWMMIFace.NPeriods; i++)
                                                    {
                                                        float[] Series = SWMMIFace.GetSwmmSubcData(SubID, i);
                                                        LoadSubcatchmentRecord(sSub, dtTime, Series[0], Series[1],
                                                            Series[2], Series[3], Series[4], Series[5], Series[6],
                                                            Series[7], sFilename, iTimeStep, sFlows, sModelName, Start, End);
                                                        dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                        iRec += 1;
                                                    }
                                                }
                                                else
                                                {
                                                    for (int iEvent = 0; iEvent < DataLoader.lstEvents.Count; iEvent++)
                                                    {
                                                        DateTime[] dtDates = DataLoader.GetEventDates(iEvent);
                                                        TimeSpan startspan = dtDates[0].Subtract(SWMMIFace.StartDateTime);
                                                        TimeSpan span = dtDates[1].Subtract(dtDates[0]);
                                                        int iStart = (int)Math.Round((double)(startspan.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                        int iEnd = iStart + (int)Math.Round((double)(span.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                        dtTime = dtDates[0];
                                                        for (int z = iStart; z < iEnd; z++)
                                                        {
                                                            float[] Series = SWMMIFace.GetSwmmSubcData(SubID, z);
                                                            LoadSubcatchmentRecord(sSub, dtTime, Series[0], Series[1],
                                                                Series[2], Series[3], Series[4], Series[5], Series[6],
                                                                Series[7], sFilename, iTimeStep, sFlows, sModelName, Start,
                                                                End);
                                                            dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                            iRec += 1;
                                                        }
                                                    }
                                                }
                                                pma.CurrentRecno = iRec;
                                                ProgressMade(this, pma);

                                            }
                                        }
                                        FlushBuffer("Subcatchment");
                                    }
                                    finally
                                    {
                                        pma.CurrentRecno = iRec;
                                        ProgressMade(this, pma);
                                    }
                                    #endregion

                                    #region "System"

                                    // System totals form one series per file, with fifteen values
                                    // per period passed in order to LoadSystemRecord. Errors in
                                    // this region are caught and logged here, so the
                                    // CloseSwmmOutFile call after it still runs.
                                    try
                                    {
                                        try
                                        {
                                            // make sure the current offset is reset to the start of the output file.
                                            SWMMIFace.ResetCurrentOffset();
                                            DateTime dtTime = SWMMIFace.StartDateTime;
                                            dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);

                                            if (DataLoader.boImportEntireTimeSeries)
                                            {
                                                for (int i = 0; i < SWMMIFace.NPeriods; i++)
                                                {
                                                    var Series = SWMMIFace.GetSwmmSystemData(i);
                                                    LoadSystemRecord(dtTime, Series[0], Series[1],
                                                        Series[2], Series[3], Series[4], Series[5], Series[6],
                                                        Series[7], Series[8], Series[9], Series[10],
                                                        Series[11], Series[12], Series[13], Series[14], sFilename, iTimeStep, sFlows, sModelName, Start, End);
                                                    dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                    iRec += 1;
                                                }
                                            }
                                            else
                                            {
                                                for (int iEvent = 0; iEvent < DataLoader.lstEvents.Count; iEvent++)
                                                {
                                                    DateTime[] dtDates = DataLoader.GetEventDates(iEvent);
                                                    TimeSpan startspan = dtDates[0].Subtract(SWMMIFace.StartDateTime);
                                                    TimeSpan span = dtDates[1].Subtract(dtDates[0]);
                                                    int iStart = (int)Math.Round((double)(startspan.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                    int iEnd = iStart + (int)Math.Round((double)(span.TotalSeconds / (float)SWMMIFace.ReportStep));
                                                    dtTime = dtDates[0];
                                                    for (int z = iStart; z < iEnd; z++)
                                                    {
                                                        var Series = SWMMIFace.GetSwmmSystemData(z);
                                                        LoadSystemRecord(dtTime, Series[0], Series[1],
                                                            Series[2], Series[3], Series[4], Series[5], Series[6],
                                                            Series[7], Series[8], Series[9], Series[10],
                                                            Series[11], Series[12], Series[13], Series[14], sFilename, iTimeStep,
                                                            sFlows, sModelName, Start, End);
                                                        dtTime = dtTime.AddSeconds(SWMMIFace.ReportStep);
                                                        iRec += 1;
                                                    }
                                                }
                                            }
                                            pma.CurrentRecno = iRec;
                                            ProgressMade(this, pma);
                                            FlushBuffer("System");
                                        }
                                        catch (Exception ex)
                                        {
                                            LogError(ex.Message, "ReadSWMM5OUTtoSQLServer - System Variables Import");
                                        }

                                    }
                                    finally
                                    {
                                        pma.CurrentRecno = iRec;
                                        ProgressMade(this, pma);
                                    }
                                    #endregion

                                    // Closes this OUT file before the next one is opened.
                                    SWMMIFace.CloseSwmmOutFile();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Start returned false because the junction or conduit buffer could not be
                        // set up, so no OUT file is read. The RPT pass below is still attempted.
                        LogError("A fatal error occurred starting SQLServerDataLoader.", "ReadSWMM5OUTtoSQLServer");
                    }
                }
                // Runs whether or not boRPTOnly is set. It assigns a new connection to CONN and
                // sets up the RPT summary buffers.
                if (StartSQLServerRPTDataLoader(true))
                {
                    // Loop through all the RPT files.
                    for (int iFile = 0; iFile < DataLoader.lstRptFiles.Count(); iFile++)
                    {
                        string sRPTFilename = DataLoader.lstRptFiles[iFile];

                        sRPTFilename = sRPTFilename.Trim();
                        LogString("SWMM5 RPT File " + (iFile + 1) + " / " + DataLoader.lstRptFiles.Count() + ": " + sRPTFilename + "\r\n");

                        if (!File.Exists(sRPTFilename))
                        {
                            LogError("Could not find SWMM 5 Rptput file: " +
                                "'" + sRPTFilename + "'", "ReadSWMM5OUTtoSQLServer");
                        }
                        else
                        {

                            // RPT model names default to the file name without its extension and
                            // are overridden by position from lstModelNames.
                            string sModelName = Path.GetFileNameWithoutExtension(sRPTFilename);
                            if (DataLoader.lstModelNames.Count > iFile)
                                sModelName = DataLoader.lstModelNames[iFile];
                            // Each RPT file's summary buffers are flushed right after reading.
                            // Flushing also resets their batch counts, so the totals reported are
                            // per file.
                            ReadSWMM5RPTFile(sRPTFilename, sModelName);
                            FlushBuffer("RPTLFS");
                            FlushBuffer("RPTNDS");
                        }

                    }
                }
                else
                {
                    LogError("A fatal error occurred starting SQLServerRPTDataLoader.", "ReadSWMM5OUTtoSQLServer");
                }
            }
            catch (Exception E)
            {
                // An exception that escapes either pass ends both passes, but End and Done below
                // still run.
                LogError(E.Message, "ReadSWMM5OUTtoSQLServer");
            }

            // Any LogError call during the run, including those from Start and the RPT parsers,
            // turns the message into "Done with errors.".
            string Msg = "Done";

            if (sErrors.Length > 0)
            {
                Msg += " with errors.";
            }

            // End closes the connection and writes the log file. Its result is not used.
            bool b = End();
            DataLoader = null;
            DoneEventArgs dea = new DoneEventArgs();
            dea.Text = Msg;
            Done(this, dea);
        }

        /// <summary>
        /// Opens the connection, sets up both RPT summary buffers, loads the RPT file map and
        /// zeroes the RPT counters. Returns true only when both buffers were obtained, and logs any
        /// failure. The Open call sits outside any try, so a connection failure throws to the
        /// caller.
        /// </summary>
        public bool StartSQLServerRPTDataLoader(bool boOverWrite)
        {

            bool b = false;
            dtStart = DateTime.Now;
            LogString(DateTime.Now.ToString() + ":  Started SQLServerRPTDataLoader \r\n");

            CONN = new SqlConnection(Global.SQLServerConnString);
            CONN.Open();


            if (boOverWrite)
            {
                try
                {
                }
                catch (Exception E)
                {
                    LogError(E.Message, "Start");
                }
            }

            // The condition (1 = -1) is false for every row, so each buffer comes back with the
            // table's columns and no rows, ready for appending.
            try
            {


                // Open tables for appending...
                dtRPTLFS = SQLServerAccess.dtHydrogaph(CONN, "Model_RPT_LinkFlowSummary", "(1 = -1)");
                if (dtRPTLFS == null)
                    LogError("Null RPT LinkFlowSummary Table returned from SQLServerAccess.dtHydrogaph", "Start");

                dtRPTNDS = SQLServerAccess.dtHydrogaph(CONN, "Model_RPT_NodeDepthSummary", "(1 = -1)");
                if (dtRPTNDS == null)
                    LogError("Null RPT NodeDepthSummary Table returned from SQLServerAccess.dtHydrogaph", "Start");

                // Loaded here but not consulted by the RPT path. GetRPTFileNumber reloads its own
                // map on each call.
                dctRPTFileNames = SQLServerAccess.GetFileNamesAndIDs(CONN, "RPTFile", "FileName");


                InnerRPTLFSCounter = 0;
                OuterRPTLFSCounter = 0;
                InnerRPTNDSCounter = 0;
                OuterRPTNDSCounter = 0;

                b = true;
                b = b && (dtRPTLFS != null);
                b = b && (dtRPTNDS != null);
            }
            catch (Exception E)
            {
                LogError(E.Message, "StartSQLServerRPTDataLoader");
            }

            return b;
        }

        /// <summary>
        /// Adds one link flow summary row to dtRPTLFS. When the buffer reaches
        /// Global.SQLBulkInsertMax rows, it raises BufferFlushed, bulk-copies the buffer and starts
        /// an empty one. Any exception is swallowed and gives false, and the row is then lost;
        /// callers do not check the result.
        /// </summary>
        public bool LoadRPTLinkFlowSummaryRecord(string Conduit, float MaxFlow, int MaxTimeD, string MaxTimeHM,
            DateTime MaxDateTime, float MaxVel, float Max_Des, float Max_Des_D, float Length_Factor, float Flow_Inst_idx,
            float Time_Step_Crit, int iFilenameID)
        {
            bool b = false;

            try
            {
                DataRow dr = dtRPTLFS.NewRow();

                dr.SetField("Conduit", Conduit);
                dr.SetField("MaxFlow", MaxFlow);
                dr.SetField("MaxTimeD", MaxTimeD);
                dr.SetField("MaxTimeHM", MaxTimeHM);
                dr.SetField("MaxDateTime", MaxDateTime);
                dr.SetField("MaxVel", MaxVel);
                dr.SetField("Max_Des", Max_Des);
                dr.SetField("Max_Des_D", Max_Des_D);
                dr.SetField("Length_Factor", Length_Factor);
                dr.SetField("Flow_Inst_idx", Flow_Inst_idx);
                dr.SetField("Time_Step_Crit", Time_Step_Crit);
                dr.SetField("FileNameID", iFilenameID);

                dtRPTLFS.Rows.Add(dr);

                InnerRPTLFSCounter += 1;
                if (InnerRPTLFSCounter >= Global.SQLBulkInsertMax)
                {
                    OuterRPTLFSCounter += 1;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    // The event text is the running total including this batch, and it is raised
                    // before the bulk copy runs. With a batch size of 5,000, the second full batch
                    // reports 10,000.
                    e.Text = (OuterRPTLFSCounter * Global.SQLBulkInsertMax).ToString("N0") +
                        " records inserted into Model_RPT_LinkFlowSummary";
                    BufferFlushed(this, e);

                    // The insert helper's return text goes into the log with a timestamp.
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtRPTLFS,
                        "Model_RPT_LinkFlowSummary", false));
                    dtRPTLFS = SQLServerAccess.dtHydrogaph("Model_RPT_LinkFlowSummary", "(1 = -1)");
                    InnerRPTLFSCounter = 0;
                }

                b = true;
            }
            catch { }

            return b;
        }

        /// <summary>
        /// Buffers node depth summary rows the same way LoadRPTLinkFlowSummaryRecord buffers link
        /// rows, counting with InnerRPTNDSCounter and OuterRPTNDSCounter.
        /// </summary>
        public bool LoadRPTNodeDepthSummaryRecord(string Junction,
           float AvgDepth, float MaxDepth, float MaxHGL,
           int MaxTimeD, string MaxTimeHM, DateTime MaxDateTime,
           int iFilenameID)
        {
            bool b = false;
            try
            {
                DataRow dr = dtRPTNDS.NewRow();

                dr.SetField("Junction", Junction);
                dr.SetField("AvgDepth", AvgDepth);
                dr.SetField("MaxDepth", MaxDepth);
                dr.SetField("MaxHGL", MaxHGL);
                dr.SetField("MaxTimeD", MaxTimeD);
                dr.SetField("MaxTimeHM", MaxTimeHM);
                dr.SetField("MaxDateTime", MaxDateTime);
                dr.SetField("FileNameID", iFilenameID);

                dtRPTNDS.Rows.Add(dr);

                InnerRPTNDSCounter += 1;
                if (InnerRPTNDSCounter >= Global.SQLBulkInsertMax)
                {
                    OuterRPTNDSCounter += 1;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = (OuterRPTNDSCounter * Global.SQLBulkInsertMax).ToString("N0") +
                        " records inserted into Model_RPT_NodeDepthSummary";
                    BufferFlushed(this, e);

                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtRPTNDS,
                        "Model_RPT_NodeDepthSummary", false));
                    dtRPTNDS = SQLServerAccess.dtHydrogaph("Model_RPT_NodeDepthSummary", "(1 = -1)");
                    InnerRPTNDSCounter = 0;
                }

                b = true;

            }
            catch { }

            return b;

        }

        /// <summary>
        /// Opens the connection, optionally empties four hydrograph tables, and prepares the
        /// buffers and name caches for the OUT import. Returns true only when the junction and
        /// conduit buffers exist; the subcatchment, system and gates buffers are not checked. The
        /// Open call is outside any try, so a connection failure throws to the caller.
        /// </summary>
        public bool Start(bool boOverWrite)
        {

            bool b = false;
            dtStart = DateTime.Now;
            LogString(DateTime.Now.ToString() + ":  Started SQLServerDataLoader \r\n");

            CONN = new SqlConnection(Global.SQLServerConnString);
            CONN.Open();


            if (boOverWrite)
            {
                // ClearHydrographTable results below -1 are logged as errors; -1 and higher count
                // as success. The Gates table is not in this list.
                try
                {
                    // Set up the clear statements.
                    if (SQLServerAccess.ClearHydrographTable(CONN, "Conduit", false) < -1)
                    {
                        // Error
                        LogError("Error Clearing Conduit table", "Start");
                    }
                    if (SQLServerAccess.ClearHydrographTable(CONN, "Junction", false) < -1)
                    {
                        // Error
                        LogError("Error Clearing Junction table", "Start");
                    }
                    if (SQLServerAccess.ClearHydrographTable(CONN, "Subcatchment", false) < -1)
                    {
                        // Error
                        LogError("Error Clearing Subcatchment table", "Start");
                    }
                    if (SQLServerAccess.ClearHydrographTable(CONN, "System", false) < -1)
                    {
                        // Error
                        LogError("Error Clearing System table", "Start");
                    }
                }
                catch (Exception E)
                {
                    LogError(E.Message, "Start");
                }
            }

            try
            {


                // Open tables for appending...
                dtJun = SQLServerAccess.dtHydrogaph(CONN, "Junction", "(1 = -1)");
                // Only the junction and conduit buffers are checked for null here and in the
                // result below.
                if (dtJun == null)
                    LogError("Null Junction Table returned from SQLServerAccess.dtHydrogaph", "Start");

                dtCon = SQLServerAccess.dtHydrogaph(CONN, "Conduit", "(1 = -1)");
                if (dtCon == null)
                    LogError("Null Conduit Table returned from SQLServerAccess.dtHydrogaph", "Start");

                dtSub = SQLServerAccess.dtHydrogaph(CONN, "Subcatchment", "(1 = -1)");

                dtSys = SQLServerAccess.dtHydrogaph(CONN, "System", "(1 = -1)");

                dtGat = SQLServerAccess.dtHydrogaph(CONN, "Gates", "(1 = -1)");

                // Maps of known OUT file names and element names to their database IDs, used by
                // every Load...Record call.
                dctModFileNames = SQLServerAccess.GetFileNamesAndIDs(CONN, "OUTFile", "FileName");

                dctJunNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "Junction");

                dctConNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "Conduit");

                dctSubNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "Subcatchment");

                // Counters restart, since the buffers above are empty.
                InnerJunCounter = 0;
                OuterJunCounter = 0;
                InnerConCounter = 0;
                OuterConCounter = 0;
                InnerSubCounter = 0;
                OuterSubCounter = 0;
                InnerSysCounter = 0;
                OuterSysCounter = 0;
                InnerGatCounter = 0;
                OuterGatCounter = 0;

                b = true;
                b = b && (dtJun != null);
                b = b && (dtCon != null);
            }
            catch (Exception E)
            {
                LogError(E.Message, "Start");
            }

            return b;
        }

        /// <summary>
        /// Adds one junction row. The element name and file are turned into IDs through the caches
        /// passed by ref, so the helpers can update them. start and end go to the file lookup
        /// together with the time step, units and model name. Any exception is swallowed and gives
        /// false.
        /// </summary>
        public bool LoadJunctionRecord(string Name, DateTime DayTime, float Inflow, float Flooding, float Depth,
                                                        string FileName, int iTimeStep, string sUnits, string sModelName,
                                                        DateTime? start = null, DateTime? end = null)
        {
            bool b = false;
            try
            {

                DataRow dr = dtJun.NewRow();

                dr.SetField("JunctionID", SQLServerAccess.GetElementNameIDForElementName(CONN,
                    "Junction", ref dctJunNames, Name));
                dr.SetField("DayTime", DayTime);
                dr.SetField("Inflow", Inflow);
                dr.SetField("Flooding", Flooding);
                dr.SetField("Depth", Depth);
                dr.SetField("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN,
                    "Junction", ref dctModFileNames, FileName, iTimeStep, sUnits, sModelName, start, end));
                dtJun.Rows.Add(dr);
                InnerJunCounter += 1;
                // At Global.SQLBulkInsertMax rows the buffer is bulk-copied and replaced with an
                // empty one, and the Inner counter restarts.
                if (InnerJunCounter >= Global.SQLBulkInsertMax)
                {
                    OuterJunCounter += 1;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = (OuterJunCounter * Global.SQLBulkInsertMax).ToString("N0") +
                        " records inserted into " + Global.SWMMTableJunctionHydrographs;
                    BufferFlushed(this, e);
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtJun, "Junction", false));
                    dtJun = SQLServerAccess.dtHydrogaph("Junction", "(1 = -1)");
                    InnerJunCounter = 0;
                }

                b = true;
            }
            catch { }

            return b;
        }

        /// <summary>
        /// Same as LoadJunctionRecord for conduit rows. Before the bulk insert, AcceptChanges marks
        /// the buffered rows as Unchanged.
        /// </summary>
        public bool LoadConduitRecord(string Name, DateTime DayTime, float FlowRate, float Velocity, float Depth, int Event,
                                                    string FileName, int iTimeStep, string sUnits, string sModelName,
                                                    DateTime? start = null, DateTime? end = null)
        {
            bool b = false;
            try
            {

                DataRow dr = dtCon.NewRow();
                dr.SetField("ConduitID", SQLServerAccess.GetElementNameIDForElementName(CONN, "Conduit", ref dctConNames, Name));
                dr.SetField("DayTime", DayTime);
                dr.SetField("FlowRate", FlowRate);
                dr.SetField("Velocity", Velocity);
                dr.SetField("Depth", Depth);
                dr.SetField("Event", Event);
                dr.SetField("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "Conduit", ref dctModFileNames, FileName,
                    iTimeStep, sUnits, sModelName, start, end));

                dtCon.Rows.Add(dr);
                InnerConCounter += 1;
                if (InnerConCounter >= Global.SQLBulkInsertMax)
                {
                    OuterConCounter += 1;
                    dtCon.AcceptChanges();
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = (OuterConCounter * Global.SQLBulkInsertMax).ToString("N0") +
                        " records inserted into " + Global.SWMMTableConduitHydrographs;
                    BufferFlushed(this, e);
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtCon, "Conduit", false));
                    dtCon = SQLServerAccess.dtHydrogaph("Conduit", "(1 = -1)");
                    InnerConCounter = 0;
                }

                b = true;
            }
            catch { }

            return b;
        }

        /// <summary>
        /// Gate rows take their ModelElementID from the conduit name cache and register their file
        /// under the Conduit kind.
        /// </summary>
        private bool LoadGateRecord(string Name, DateTime DayTime, double dSetting, int Event,
                                                    string FileName, int iTimeStep, string sUnits, string sModelName,
                                                    DateTime start, DateTime end)
        {
            bool b = false;
            try
            {

                DataRow dr = dtGat.NewRow();
                dr.SetField("ModelElementID", SQLServerAccess.GetElementNameIDForElementName(CONN,
                    "Conduit", ref dctConNames, Name));
                dr.SetField("DayTime", DayTime);
                dr.SetField("Setting", dSetting);

                dr.SetField("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "Conduit", ref dctModFileNames, FileName,
                    iTimeStep, sUnits, sModelName, start, end));

                dtGat.Rows.Add(dr);
                InnerGatCounter += 1;
                if (InnerGatCounter >= Global.SQLBulkInsertMax)
                {
                    OuterGatCounter += 1;
                    dtGat.AcceptChanges();
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = (OuterGatCounter * Global.SQLBulkInsertMax).ToString("N0") +
                        " records inserted into " + Global.SWMMTableGateHydrographs;
                    BufferFlushed(this, e);
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtGat, "Gates", false));
                    dtGat = SQLServerAccess.dtHydrogaph("Gates", "(1 = -1)");
                    InnerGatCounter = 0;
                }

                b = true;
            }
            catch { }

            return b;
        }

        /// <summary>
        /// Subcatchment rows. The GWOutflow argument is stored in the GWFlow column.
        /// </summary>
        public bool LoadSubcatchmentRecord(string Name, DateTime DayTime, float Rainfall, float Snowfall, float Evaporation, float Infiltration,
            float Runoff, float GWOutflow, float GWElevation, float UnsatMoisture, string FileName,
            int iTimeStep, string sUnits, string sModelName,
            DateTime start, DateTime end)
        {
            bool b = false;
            try
            {

                DataRow dr = dtSub.NewRow();
                dr.SetField("SubcatchmentID",
                    SQLServerAccess.GetElementNameIDForElementName(CONN, "Subcatchment", ref dctSubNames, Name));
                dr.SetField("DayTime", DayTime);
                dr.SetField("Rainfall", Rainfall);
                dr.SetField("Snowfall", Snowfall);
                dr.SetField("Evaporation", Evaporation);
                dr.SetField("Infiltration", Infiltration);
                dr.SetField("Runoff", Runoff);
                dr.SetField("GWFlow", GWOutflow);
                dr.SetField("GWElevation", GWElevation);
                dr.SetField("UnsatMoisture", UnsatMoisture);
                dr.SetField("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "Subcatchment", ref dctModFileNames, FileName,
                    iTimeStep, sUnits, sModelName, start, end));
                dtSub.Rows.Add(dr);
                InnerSubCounter += 1;
                if (InnerSubCounter >= Global.SQLBulkInsertMax)
                {
                    OuterSubCounter += 1;
                    dtSub.AcceptChanges();
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = (OuterSubCounter * Global.SQLBulkInsertMax).ToString("N0") +
                        " records inserted into " + Global.SWMMTableSubCatchmentHydrographs;
                    BufferFlushed(this, e);
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtSub, "Subcatchment", false));
                    dtSub = SQLServerAccess.dtHydrogaph("Subcatchment", "(1 = -1)");
                    InnerSubCounter = 0;
                }

                b = true;
            }
            catch { }

            return b;
        }

        /// <summary>
        /// System rows carry no element ID. The fifteen totals map one-to-one to columns, and only
        /// the file is turned into an ID.
        /// </summary>
        public bool LoadSystemRecord(DateTime DayTime, float Temperature, float Rainfall, float Snowfall, float Losses, float Runoff, float DWF,
                                                         float GWF, float RDII, float UserInflow, float Lateral, float Flooding, float Outfalls,
                                                        float Volume, float EvaporationRate, float PET,
                                                        string FileName, int iTimeStep, string sUnits, string sModelName,
                                                        DateTime start, DateTime end)
        {
            bool b = false;
            try
            {

                DataRow dr = dtSys.NewRow();
                dr.SetField("DayTime", DayTime);
                dr.SetField("Temperature", Temperature);
                dr.SetField("Rainfall", Rainfall);
                dr.SetField("Snowfall", Snowfall);
                dr.SetField("Losses", Losses);
                dr.SetField("Runoff", Runoff);
                dr.SetField("DWF", DWF);
                dr.SetField("GWF", GWF);
                dr.SetField("RDII", RDII);
                dr.SetField("UserInflow", UserInflow);
                dr.SetField("Lateral", Lateral);
                dr.SetField("Flooding", Flooding);
                dr.SetField("Outfalls", Outfalls);
                dr.SetField("Volume", Volume);
                dr.SetField("EvaporationRate", EvaporationRate);
                dr.SetField("PET", PET);
                dr.SetField("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "System", ref dctModFileNames, FileName,
                    iTimeStep, sUnits, sModelName, start, end));
                dtSys.Rows.Add(dr);
                InnerSysCounter += 1;
                if (InnerSysCounter >= Global.SQLBulkInsertMax)
                {
                    OuterSysCounter += 1;
                    dtSys.AcceptChanges();
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = (OuterSysCounter * Global.SQLBulkInsertMax).ToString("N0") +
                        " records inserted into " + Global.SWMMTableSystemHydrographs;
                    BufferFlushed(this, e);
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtSys, "System", false));
                    dtSys = SQLServerAccess.dtHydrogaph("System", "(1 = -1)");
                    InnerSysCounter = 0;
                }

                b = true;
            }
            catch { }

            return b;
        }

        /// <summary>
        /// Writes the pending rows of one buffer, chosen by sElementType, raises BufferFlushed and
        /// logs this file's total, then starts an empty buffer. The total is Outer × batch size +
        /// Inner: two full batches of 10,000 plus 3,500 pending gives 23,500. A type string that
        /// matches no branch does nothing.
        /// </summary>
        public void FlushBuffer(string sElementType)
        {
            if (sElementType == "Junction")
            {
                // Skipped when no row is pending, so flushing an empty group writes nothing.
                if (InnerJunCounter > 0)
                {
                    dtJun.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtJun, "Junction", false));

                    int iTotal = (OuterJunCounter * Global.SQLBulkInsertMax) + InnerJunCounter;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = iTotal.ToString("N0") + " total records inserted into " + Global.SWMMTableJunctionHydrographs;
                    BufferFlushed(this, e);
                    InnerJunCounter = 0;

                    LogString("");
                    LogString(DateTime.Now + ":  Inserted " + iTotal.ToString("N0") +
                        " total records into " + Global.SWMMTableJunctionHydrographs);
                    LogString("");
                    dtJun = SQLServerAccess.dtHydrogaph("Junction", "(1 = -1)");
                }
            }
            else if (sElementType == "Conduit")
            {
                if (InnerConCounter > 0)
                {
                    dtCon.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtCon, "Conduit", false));

                    int iTotal = (OuterConCounter * Global.SQLBulkInsertMax) + InnerConCounter;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = iTotal.ToString("N0") + " total records inserted into " + Global.SWMMTableConduitHydrographs;
                    BufferFlushed(this, e);
                    InnerConCounter = 0;

                    LogString("");
                    LogString(DateTime.Now + ":  Inserted " + iTotal.ToString("N0") +
                        " total records into " + Global.SWMMTableConduitHydrographs);
                    LogString("");
                    dtCon = SQLServerAccess.dtHydrogaph("Conduit", "(1 = -1)");
                }
            }
            else if (sElementType == "Gates")
            {
                // This branch has no pending-row test, so it bulk-copies and logs even when the
                // gates buffer is empty.
                dtGat.AcceptChanges();
                LogString(DateTime.Now.ToString() + ":  " +
                    SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtGat, "Gates", false));

                int iTotal = (OuterGatCounter * Global.SQLBulkInsertMax) + InnerGatCounter;
                BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                e.Text = iTotal.ToString("N0") + " total records inserted into " + Global.SWMMTableGateHydrographs;
                BufferFlushed(this, e);
                InnerSubCounter = 0;

                LogString("");
                LogString(DateTime.Now + ":  Inserted " + iTotal.ToString("N0") +
                    " total records into " + Global.SWMMTableGateHydrographs);
                LogString("");
                dtGat = SQLServerAccess.dtHydrogaph("Gates", "(1 = -1)");
            }
            else if (sElementType == "Subcatchment")
            {
                if (InnerSubCounter > 0)
                {
                    dtSub.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtSub, "Subcatchment", false));

                    int iTotal = (OuterSubCounter * Global.SQLBulkInsertMax) + InnerSubCounter;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = iTotal.ToString("N0") + " total records inserted into " + Global.SWMMTableSubCatchmentHydrographs;
                    BufferFlushed(this, e);
                    InnerSubCounter = 0;

                    LogString("");
                    LogString(DateTime.Now + ":  Inserted " + iTotal.ToString("N0") +
                        " total records into " + Global.SWMMTableSubCatchmentHydrographs);
                    LogString("");
                    dtSub = SQLServerAccess.dtHydrogaph("Subcatchment", "(1 = -1)");
                }
            }
            else if (sElementType == "System")
            {
                if (InnerSysCounter > 0)
                {
                    dtSys.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtSys, "System", false));

                    int iTotal = (OuterSysCounter * Global.SQLBulkInsertMax) + InnerSysCounter;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = iTotal.ToString("N0") + " total records inserted into " + Global.SWMMTableSystemHydrographs;
                    BufferFlushed(this, e);
                    InnerSysCounter = 0;

                    LogString("");
                    LogString(DateTime.Now + ":  Inserted " + iTotal.ToString("N0") +
                        " total records into " + Global.SWMMTableSystemHydrographs);
                    LogString("");
                    dtSys = SQLServerAccess.dtHydrogaph("System", "(1 = -1)");

                }
            }
            else if (sElementType == "RPTLFS")
            {
                if (InnerRPTLFSCounter > 0)
                {
                    dtRPTLFS.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtRPTLFS, "Model_RPT_LinkFlowSummary", false));

                    int iTotal = (OuterRPTLFSCounter * Global.SQLBulkInsertMax) + InnerRPTLFSCounter;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = iTotal.ToString("N0") + " total records inserted into Model_RPT_LinkFlowSummary";
                    BufferFlushed(this, e);
                    InnerRPTLFSCounter = 0;

                    LogString("");
                    LogString(DateTime.Now + ":  Inserted " + iTotal.ToString("N0") +
                        " total records into Model_RPT_LinkFlowSummary");
                    LogString("");
                    dtRPTLFS = SQLServerAccess.dtHydrogaph("Model_RPT_LinkFlowSummary", "(1 = -1)");

                }
                // The RPT batch counts are zeroed after each flush, because
                // ReadSWMM5OUTtoSQLServer flushes once per RPT file and reports totals per file.
                OuterRPTLFSCounter = 0;
            }
            else if (sElementType == "RPTNDS")
            {
                if (InnerRPTNDSCounter > 0)
                {
                    dtRPTNDS.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " +
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtRPTNDS, "Model_RPT_NodeDepthSummary", false));

                    int iTotal = (OuterRPTNDSCounter * Global.SQLBulkInsertMax) + InnerRPTNDSCounter;
                    BufferFlushedEventArgs e = new BufferFlushedEventArgs();
                    e.Text = iTotal.ToString("N0") + " total records inserted into Model_RPT_NodeDepthSummary";
                    BufferFlushed(this, e);
                    InnerRPTNDSCounter = 0;

                    LogString("");
                    LogString(DateTime.Now + ":  Inserted " + iTotal.ToString("N0") +
                        " total records into Model_RPT_NodeDepthSummary");
                    LogString("");
                    dtRPTNDS = SQLServerAccess.dtHydrogaph("Model_RPT_NodeDepthSummary", "(1 = -1)");

                }
                OuterRPTNDSCounter = 0;
            }
        }

        /// <summary>
        /// Closes and reopens the connection, then logs row counts for the hydrograph tables and
        /// the name and file tables. Returns false and logs the message if any query fails.
        /// </summary>
        public bool GetCurrentCounts()
        {
            bool b = false;
            try
            {
                CONN.Close();
                CONN.Open();
                int numJuns = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from " +
                    Global.SWMMTableJunctionHydrographs, CONN, true);
                int numJunNames = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from Model_JunctionNames", CONN, true);
                int numConds = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from " +
                    Global.SWMMTableConduitHydrographs, CONN, true);
                int numConNames = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from Model_ConduitNames", CONN, true);
                int numSubs = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from " +
                    Global.SWMMTableSubCatchmentHydrographs, CONN, true);
                int numSubNames = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from Model_SubcatchmentNames", CONN, true);
                int numSys = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from " +
                    Global.SWMMTableSystemHydrographs, CONN, true);
                int numFileNames = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from Model_FileNames", CONN, true);

                LogString("\r\nCurrent Record Counts:");
                LogString("\r\nJunctions");
                LogString("    " + numJuns.ToString("N0") + "\t" + Global.SWMMTableJunctionHydrographs);
                LogString("    " + numJunNames.ToString() + "\tModel_JunctionNames");
                LogString("\r\nLinks");
                LogString("    " + numConds.ToString("N0") + "\t" + Global.SWMMTableConduitHydrographs);
                LogString("    " + numConNames.ToString() + "\tModel_ConduitNames");
                LogString("\r\nSubcatchments");
                LogString("    " + numSubs.ToString("N0") + "\t" + Global.SWMMTableSubCatchmentHydrographs);
                LogString("    " + numSubNames.ToString() + "\tModel_SubcatchmentNames");
                LogString("\r\nSystem");
                LogString("    " + numSys.ToString("N0") + "\t" + Global.SWMMTableSystemHydrographs);

                LogString("\r\nFile Names");
                LogString("    " + numFileNames.ToString() + "\tModel_FileNames");
                LogString("");

                b = true;
            }
            catch (Exception E)
            {
                LogError(E.Message, "GetCurrentCounts");
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Closes the connection and appends the log to sLogFilename. If the connection is not
        /// open, its state is logged as an error instead. The try holds no work, so the result is
        /// true unless the finally throws.
        /// </summary>
        public bool End()
        {
            bool b = false;
            try
            {
                b = true;
            }
            catch (Exception E)
            {
                b = false;
                LogError(E.Message, "End");
            }
            finally
            {
                if (CONN.State == ConnectionState.Open)
                    CONN.Close();
                else
                {

                    LogError("Database Connection State is " + CONN.State.ToString(), "End");
                }
                // When writing the log file fails, an end line is still added to the in-memory
                // sLog.
                if (!AppendLogToFile(sLogFilename))
                {
                    dtEnd = DateTime.Now;
                    LogString(dtEnd + ":  Ended SQLServerDataLoader \r\n");
                }
            }

            return b;
        }

        /// <summary>
        /// Shows sLog in a non-modal results dialog.
        /// </summary>
        private void ShowLog()
        {
            dlgResults dlg = new dlgResults();
            dlg.Text = "SQLServerDataLoader Results";
            dlg.textBox1.Text = sLog;
            dlg.Show();
        }

        /// <summary>
        /// Appends all of sLog to sFilename, creating the directory first if needed; an empty name
        /// falls back to the fixed path below. sLog is not cleared, so every call writes everything
        /// logged so far. Returns false and logs the reason on failure.
        /// </summary>
        private bool AppendLogToFile(string sFilename)
        {
            bool b = false;
            try
            {
                if (sFilename.Length < 1)
                    sFilename = "C:\\Logs\\NetStorm\\Log.txt";
                // Make sure that the directory exists, and create it if it doesn't
                string sDir = Path.GetDirectoryName(sFilename);
                if (!Directory.Exists(sDir)) // Then we need to try creating it
                {
                    try
                    {
                        Directory.CreateDirectory(sDir);
                    }
                    catch (Exception E)
                    {
                        LogError("\r\nCould not find or create directory for Log file: " + sDir + "\r\n", "AppendLogToFile");
                        LogError(E.Message, "AppendLogToFile");
                        return false;
                    }
                }


                var FileWriter = new StreamWriter(sFilename, true);

                // The end line is added before writing, so it appears in the file. The "Saved log"
                // line below is added after, so only a later write would include it.
                LogString(DateTime.Now.ToString() + ":  Ended SQLServerDataLoader \r\n");
                FileWriter.Write("\r\n" + sLog + "\r\n");
                FileWriter.Close();
                LogString("\r\nSaved log to: " + sFilename + "\r\n");

                b = true;
            }
            catch (Exception E)
            {
                LogError("\r\nFailed to saved log to: " + sFilename + "\r\n", "AppendLogToFile");
                LogError(E.Message, "AppendLogToFile");
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Looks up an RPT file's ID in a map freshly loaded from the database on every call.
        /// Returns -1 when the name is not registered.
        /// </summary>
        private int GetExistingRPTFileNumber(string sRPTFilename)
        {
            int iNum = -1;
            // we're already connected, so just doit...
            var dctNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "RPTFile");
            if (dctNames.ContainsKey(sRPTFilename))
            {
                iNum = (int)dctNames[sRPTFilename];
            }
            return iNum;
        }

        /// <summary>
        /// Same as GetExistingRPTFileNumber for OUT file names.
        /// </summary>
        private int GetExistingOUTFileNumber(string sOUTFilename)
        {
            int iNum = -1;
            // we're already connected, so just doit...
            var dctNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "OUTFile");
            if (dctNames.ContainsKey(sOUTFilename))
            {
                iNum = (int)dctNames[sOUTFilename];
            }
            return iNum;
        }

        /// <summary>
        /// Returns the ID of an RPT file, registering the name when it is new. A new file also gets
        /// a blank Model_RPT_Misc row, which AddRPTAnalysisOptionsRecord later fills through UPDATE
        /// statements; those updates only change a row that already exists.
        /// </summary>
        private int GetRPTFileNumber(string sRPTFilename, string sModelName)
        {
            int iNum = -1;
            // we're already connected, so just doit...
            var dctNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "RPTFile");
            if (dctNames.ContainsKey(sRPTFilename))
            {
                iNum = (int)dctNames[sRPTFilename];
            }
            else
            {
                iNum = SQLServerAccess.InsertNewFileName(sRPTFilename, "RPTFile", 0,
                    "", sModelName);
                // Insert a blank misc record...
                string sSQL = "Insert into [Model_RPT_Misc] (FilenameID) values (" + iNum.ToString() + ")";
                SQLServerAccess.ExecNonQuerySQLServer(sSQL, CONN, true);
            }
            return iNum;
        }

        private int ExecNonQueryWithParameters(SqlConnection conn, string sSQL, params object[] values)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            using (SqlCommand cmd = new SqlCommand(sSQL, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i.ToString(), values[i] ?? DBNull.Value);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads a SWMM5 report text file line by line as a state machine. A header line switches
        /// on one section flag, the header's rule lines are skipped, each later non-blank line is
        /// parsed into a row, and a line starting with "*****" ends the section. Link flow and node
        /// depth rows go to the RPT buffers; the other tables are written directly. Returns true
        /// when the whole file was read, and false after logging any exception.
        /// </summary>
        public bool ReadSWMM5RPTFile(string sRPTFilename, string sModelName)
        {
            bool b = false;

            // Opens a connection only when CONN is null, so the method also works when called on
            // its own.
            if (CONN == null)
            {
                CONN = new SqlConnection(Global.SQLServerConnString);
                CONN.Open();
            }
            // The file is registered, and its blank misc row inserted, before the existence check
            // below.
            int iFileNumber = GetRPTFileNumber(sRPTFilename, sModelName);
            // Base date for the day offsets in summary rows. It stays at the current time until
            // the Starting Date option line is read.
            DateTime dt = DateTime.Now;
            if (!File.Exists(sRPTFilename))
            {
                return false;
            }
            try
            {
                LogString("Reading RPT File");
                StreamReader reader = new StreamReader(sRPTFilename);
                // The first line of the file is read and ignored before the loop.
                string s = reader.ReadLine();
                bool boAnalysis = false;
                bool boNodeDepthSummary = false;
                bool boConduitFlowSummary = false;
                bool boNodeSurchargeSummary = false;
                bool boNodeFloodingSummary = false;
                bool boConduitSurchargeSummary = false;

                while (!reader.EndOfStream)
                {
                    s = reader.ReadLine();
                    // While a section flag is set, every line belongs to that section. The header
                    // tests further down are only reached between sections.
                    if (boAnalysis)
                    {
                        if (s.Trim().StartsWith("*****"))
                        {
                            boAnalysis = false;
                            LogString("Done Reading Analysis Options");
                        }
                        else
                        {
                            if (s.Trim().Length > 0)
                            {
                                if (s.Trim().ToUpper().StartsWith("STARTING DATE"))
                                {
                                    // The last 20 characters of the Starting Date line hold its
                                    // date and time, which become the base date for the summaries
                                    // that follow.
                                    string sTime = s.Trim().Substring(s.Trim().Length - 20);
                                    dt = Convert.ToDateTime(sTime);
                                }
                                // Every non-blank options line is passed on; lines whose label
                                // matches no column are ignored there.
                                AddRPTAnalysisOptionsRecord(CONN, iFileNumber, dt, s);
                            }
                        }
                    }
                    else if (boNodeDepthSummary)
                    {
                        if (s.Trim().StartsWith("*****"))
                        {
                            boNodeDepthSummary = false;
                            LogString("Done Reading Node Depth Summary");
                        }
                        else
                        {
                            if (s.Trim().Length > 0)
                            {
                                AddRPTNodeDepthRecord(CONN, iFileNumber, dt, s);
                            }
                        }
                    }
                    else if (boConduitFlowSummary)
                    {
                        if (s.Trim().StartsWith("*****"))
                        {
                            boConduitFlowSummary = false;
                            LogString("Done Reading Link Flow Summary");
                        }
                        else
                        {
                            if (s.Trim().Length > 0)
                            {
                                AddRPTConduitFlowRecord(CONN, iFileNumber, dt, s);
                            }
                        }
                    }
                    else if (boNodeSurchargeSummary)
                    {
                        if (s.Trim().StartsWith("*****"))
                        {
                            boNodeSurchargeSummary = false;
                            LogString("Done Reading Node Surcharge Summary");
                        }
                        else
                        {
                            if (s.Trim().Length > 0)
                            {
                                AddRPTNodeSurchargeRecord(CONN, iFileNumber, dt, s);
                            }
                        }
                    }
                    else if (boNodeFloodingSummary)
                    {
                        if (s.Trim().StartsWith("*****"))
                        {
                            boNodeFloodingSummary = false;
                            LogString("Done Reading Node Flooding Summary");
                        }
                        else
                        {
                            if (s.Trim().Length > 0)
                            {
                                AddRPTNodeFloodingRecord(CONN, iFileNumber, dt, s);
                            }
                        }
                    }
                    else if (boConduitSurchargeSummary)
                    {
                        if (s.Trim().StartsWith("*****"))
                        {
                            boConduitSurchargeSummary = false; // Conduit Surcharge Summary Reading Done.
                            LogString("Done Reading Conduit Surcharge Summary");
                        }
                        else
                        {
                            if (s.Trim().Length > 0)
                            {
                                // This table has no date column, so no base date is passed.
                                AddRPTConduitSurchargeRecord(CONN, iFileNumber, s);
                            }
                        }
                    }

                    else if (s.Trim().StartsWith("Conduit Surcharge Summary"))
                    {
                        // The seven lines after this header are read and thrown away as its
                        // heading.
                        boConduitSurchargeSummary = true;
                        LogString("Reading Conduit Surcharge Summary");
                        // for the next 7 lines, read until and throw away...
                        for (int i = 0; i < 7; i++)
                        {
                            s = reader.ReadLine();
                        }
                    }
                    // Read the Analysis Option.
                    else if (s.Trim().StartsWith("Analysis Options"))
                    {
                        boAnalysis = true; // Analysis Option Reading.
                        LogString("Reading Analysis Options");
                        // The line right after the Analysis Options header is skipped.
                        s = reader.ReadLine();
                    }
                    else if (s.Trim().StartsWith("Node Depth Summary"))
                    {
                        boNodeDepthSummary = true;
                        LogString("Reading Node Depth Summary");
                        // The column heading sits between two dashed rule lines. The code skips to
                        // the first one, steps past it, then skips to the second, so data starts
                        // on the next line.
                        while (!s.Trim().StartsWith("-----"))
                            s = reader.ReadLine();
                        s = reader.ReadLine();
                        while (!s.Trim().StartsWith("-----"))
                            s = reader.ReadLine();

                    }
                    else if (s.Trim().StartsWith("Link Flow Summary") || s.Trim().StartsWith("Conduit Flow Summary"))
                    {
                        boConduitFlowSummary = true;
                        LogString("Reading Link Flow Summary");
                        while (!s.Trim().StartsWith("-----"))
                            s = reader.ReadLine();
                        s = reader.ReadLine();
                        while (!s.Trim().StartsWith("-----"))
                            s = reader.ReadLine();
                    }
                    else if (s.Trim().StartsWith("Node Surcharge Summary"))
                    {
                        boNodeSurchargeSummary = true;
                        LogString("Reading Node Surcharge Summary");
                        // If a "*****" line comes before any dashed line, the section has no
                        // table, and the flag is cleared again below.
                        s = reader.ReadLine();

                        bool boFound = true;
                        while (!s.Trim().StartsWith("-----"))
                        {
                            s = reader.ReadLine();
                            if (s.Trim().StartsWith("*****"))
                            {
                                boFound = false;
                                break;
                            }
                        }
                        if (boFound)
                        {
                            s = reader.ReadLine();
                            while (!s.Trim().StartsWith("-----"))
                                s = reader.ReadLine();
                        }
                        else
                        {
                            boNodeSurchargeSummary = false;
                            LogString("No Nodes in Node Surcharge Summary");
                        }
                    }
                    else if (s.Trim().StartsWith("Node Flooding Summary"))
                    {
                        boNodeFloodingSummary = true;
                        LogString("Reading Node Flooding Summary");
                        s = reader.ReadLine();

                        bool boFound = true;
                        while (!s.Trim().StartsWith("-----"))
                        {
                            s = reader.ReadLine();
                            if (s.Trim().StartsWith("*****"))
                            {
                                boFound = false;
                                break;
                            }
                        }
                        if (boFound)
                        {
                            s = reader.ReadLine();
                            while (!s.Trim().StartsWith("-----"))
                                s = reader.ReadLine();
                        }
                        else
                        {
                            boNodeFloodingSummary = false;
                            LogString("No Nodes in Node Flooding Summary");
                        }
                    }
                    else if (s.Trim().ToUpper().StartsWith("ANALYSIS BEGUN ON:"))
                    {
                        // The run start and elapsed time lines lie outside the options section but
                        // are stored through the same update. The end line is only logged.
                        LogString(s);
                        AddRPTAnalysisOptionsRecord(CONN, iFileNumber, dt, s);
                    }
                    else if (s.Trim().ToUpper().StartsWith("ANALYSIS ENDED ON:"))
                    {
                        LogString(s);
                    }
                    else if (s.Trim().ToUpper().StartsWith("TOTAL ELAPSED TIME:"))
                    {
                        LogString(s);
                        AddRPTAnalysisOptionsRecord(CONN, iFileNumber, dt, s);
                    }
                }
                reader.Close();
                LogString("Done Reading RPT File");
                b = true;
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "ReadSWMM5RPTFile");
            }
            finally
            {
                // Only logs; the connection stays open for the caller.
                LogString("Closing DB Connection");
            }
            LogString("Done.");
            return b;

        }

        private void UpdateRPTMaxDateTimes(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate)
        {
        }

        /// <summary>
        /// Sets one column of this file's Model_RPT_Misc row from an options line. The label
        /// selects the column, and the value is the text from position 29 on. Lines of 30
        /// characters or fewer are ignored. For a line padded so that CFS starts at position 29
        /// after "Flow Units ....", FlowUnits is set to CFS.
        /// </summary>
        private void AddRPTAnalysisOptionsRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            // Lines should look like:  

            // To be safe, we're going to read from position 29 onward...

            //  Flow Units .................... CFS

            if (s.Length > 30)
            {

                string sField = "";
                string sValue = s.Substring(29).Trim();
                DateTime dtValue = DateTime.Now;

                // The label is tested on the trimmed line, while the value above was cut from the
                // untrimmed one.
                s = s.Trim();
                if (s.StartsWith("Flow Unit")) sField = "FlowUnits";
                else if (s.StartsWith("Infiltration Meth")) sField = "InfilMeth";
                else if (s.StartsWith("Flow Routing Meth")) sField = "FlowMeth";
                else if (s.StartsWith("Starting Date")) sField = "StartDate";
                else if (s.StartsWith("Ending Date")) sField = "EndDate";
                else if (s.StartsWith("Report Time Step")) sField = "ReportStep";
                else if(s.StartsWith("Wet Time Step")) sField = "WetStep";
                else if(s.StartsWith("Dry Time Step")) sField = "DryStep";
                else if(s.StartsWith("Routing Time Step")) sField = "RouteStep";
                else if (s.StartsWith("Analysis begun on:"))
                {
                    // The run start and elapsed time labels are shorter, so their value is taken
                    // after the label's first 19 characters.
                    sField = "RunDateTime";
                    sValue = s.Substring(19).Trim();
                }
                else if (s.StartsWith("Total elapsed time:"))
                {
                    sField = "ElapsedTime";
                    sValue = s.Substring(19).Trim();
                }

                if (sField.Length > 0)
                {
                    // The column name comes only from the fixed labels above; the value is bound
                    // as parameter @p0.
                    string sSQL = "Update [Model_RPT_Misc] set " + sField + " = @p0";
                    string sParam = sValue;
                    // RUNDATETIME is tested before the general DATE test because it also contains
                    // DATE.
                    if (sField.ToUpper().StartsWith("RUNDATE"))
                    {
                        dtValue = DateTime.ParseExact(sValue, "ddd MMM dd HH:mm:ss yyyy",
                            System.Globalization.CultureInfo.InvariantCulture);
                        // Parsed dates are sent as DateTime.ToString() text in the current
                        // culture.
                        sParam = dtValue.ToString();
                    }
                    else if(sField.ToUpper().StartsWith("ELAPSEDTIME"))
                    {
                        // An elapsed time such as 00:01:30 parses as that time on the current day,
                        // and the whole date-time text is stored.
                        dtValue = DateTime.ParseExact(sValue, "HH:mm:ss",
                            System.Globalization.CultureInfo.InvariantCulture);
                        sParam = dtValue.ToString();
                    }
                    else if (sField.ToUpper().Contains("DATE"))
                    {
                        // StartDate and EndDate try MMM-dd-yyyy HH:mm:ss first and MM/dd/yyyy
                        // HH:mm:ss second. These ParseExact calls, and the two above, are outside
                        // any try here, so a value in neither format throws to ReadSWMM5RPTFile,
                        // which stops reading that file.
                        try
                        {
                            dtValue = DateTime.ParseExact(sValue, "MMM-dd-yyyy HH:mm:ss",
                                System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            dtValue = DateTime.ParseExact(sValue, "MM/dd/yyyy HH:mm:ss",
                                System.Globalization.CultureInfo.InvariantCulture);
                        }
                        sParam = dtValue.ToString();
                    }

                    // The row is selected by the integer file ID.
                    sSQL = sSQL + " WHERE FilenameID = " + iRPTFileNumber.ToString();
                    try
                    {
                        ExecNonQueryWithParameters(CONN, sSQL, sParam);
                    }
                    catch (Exception E)
                    {
                        LogError("Error", "AddRPTAnalysisOptionsRecord");
                        LogError(E.Message, "AddRPTAnalysisOptionsRecord");
                        LogError("INP Line = '" + s, "AddRPTAnalysisOptionsRecord");
                        LogError("sSQL = '" + sSQL + "'", "AddRPTAnalysisOptionsRecord");
                    }
                }
            }
        }

        /// <summary>
        /// Parses a node depth summary line into a buffered row. Tokens are [0] name, [2] average
        /// depth, [3] maximum depth, [4] maximum HGL, [5] day and [6] hour:minute; [1] is skipped.
        /// Each field has its own try, so a missing or non-numeric token leaves that field at 0,
        /// empty or DateTime.MinValue, and the other fields are still read.
        /// </summary>
        private void AddRPTNodeDepthRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            // Tokenize the string...

            List<string> vars = new List<string>();
            vars = Tokenize(s);
            if (vars.Count > 0)
            {
                string sJunction = "";
                float dAvgDepth = 0;
                float dMaxDepth = 0;
                float dMaxHGL = 0;
                int iMaxTimeD = 0;
                string sMaxTimeHM = "";
                int iFilenameID = iRPTFileNumber;
                DateTime dtMaxDateTime = DateTime.MinValue;

                try
                {
                    sJunction = vars[0];
                }
                catch
                {
                }

                try
                {
                    dAvgDepth = Convert.ToSingle(vars[2]);
                }
                catch
                {
                }
                try
                {
                    dMaxDepth = Convert.ToSingle(vars[3]);
                }
                catch
                {
                }

                try
                {
                    dMaxHGL = Convert.ToSingle(vars[4]);
                }
                catch
                {
                }

                try
                {
                    iMaxTimeD = Convert.ToInt32(vars[5]);
                }
                catch
                {
                }

                try
                {
                    sMaxTimeHM = vars[6];
                }
                catch
                {
                }

                // Time of the maximum = base date + day count, with the hh:mm text appended. Day 1
                // and 12:30 give the day after the base date at 12:30. The date part is written as
                // MM/dd/yyyy and read back by Convert.ToDateTime in the current culture.
                try
                {
                    // We just have the time, so we need to add the start date to it.
                    dtMaxDateTime = StartDate.AddDays(Convert.ToInt32(vars[5]));
                    string sDateTime = dtMaxDateTime.ToString("MM/dd/yyyy ") + vars[6];
                    dtMaxDateTime = Convert.ToDateTime(sDateTime);
                }
                catch
                {
                }
                // Load the record into the table.
                try
                {


                    // LoadRPTNodeDepthSummaryRecord swallows its own exceptions, so this catch
                    // only sees errors raised before that call starts.
                    this.LoadRPTNodeDepthSummaryRecord(sJunction, dAvgDepth, dMaxDepth, dMaxHGL, iMaxTimeD, sMaxTimeHM,
                        dtMaxDateTime, iFilenameID);
                }
                catch (Exception E)
                {
                    LogError("Error", "AddRPTNodeDepthRecord");
                    LogError(E.Message, "AddRPTNodeDepthRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTNodeDepthRecord");
                }
            }
        }

        /// <summary>
        /// Link flow lines give [0] name, [2] maximum flow, [3] day, [4] hour:minute, [5] maximum
        /// velocity, and [6] and [7] stored as Max_Des and Max_Des_D; [1] is skipped. Length
        /// factor, flow instability index and critical time step do not come from the line and stay
        /// 0.
        /// </summary>
        private void AddRPTConduitFlowRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            // Tokenize the string...

            List<string> vars = new List<string>();
            vars = Tokenize(s);
            if (vars.Count > 0)
            {
                string sPipe = "";
                float dMaxFlow = 0;
                int iMaxTimeD = 0;
                string sMaxTimeHM = "";
                DateTime dtMaxDateTime = DateTime.MinValue;
                float dMaxVel = 0;
                float dMax_Des = 0;
                float dMax_Des_D = 0;
                float dLength_Fact = 0;
                float dFlow_Inst_idx = 0;
                float dTimestep_critical = 0;
                int iFilenameID = iRPTFileNumber;

                try
                {
                    sPipe = vars[0];
                }
                catch
                {
                }

                try
                {
                    dMaxFlow = Convert.ToSingle(vars[2]);
                }
                catch
                {
                }

                try
                {
                    iMaxTimeD = Convert.ToInt32(vars[3]);
                }
                catch
                {
                }

                try
                {
                    sMaxTimeHM = vars[4];
                }
                catch
                {
                }

                try
                {
                    dMaxVel = Convert.ToSingle(vars[5]);
                }
                catch
                {
                }

                try
                {
                    dMax_Des = Convert.ToSingle(vars[6]);
                }
                catch
                {
                }

                try
                {
                    dMax_Des_D = Convert.ToSingle(vars[7]);
                }
                catch
                {
                }

                // Same base-date-plus-day-count method as for node depth rows, using the already
                // parsed day and time.
                try
                {
                    // We just have the time, so we need to add the start date to it.
                    dtMaxDateTime = StartDate.AddDays(iMaxTimeD);
                    string sDateTime = dtMaxDateTime.ToString("MM/dd/yyyy ") + sMaxTimeHM;
                    dtMaxDateTime = Convert.ToDateTime(sDateTime);
                }
                catch
                {
                }

                // Load the record into the table.
                try
                {
                    this.LoadRPTLinkFlowSummaryRecord(sPipe, dMaxFlow, iMaxTimeD,
                        sMaxTimeHM, dtMaxDateTime, dMaxVel, dMax_Des, dMax_Des_D,
                        dLength_Fact, dFlow_Inst_idx, dTimestep_critical, iFilenameID);
                }
                catch (Exception E)
                {
                    LogError("Error", "AddRPTConduitFlowRecord");
                    LogError(E.Message, "AddRPTConduitFlowRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTConduitFlowRecord");
                }
            }
        }

        /// <summary>
        /// Inserts one node surcharge row directly, with the first five tokens as text parameters.
        /// The tokens are read outside the try, so a line with fewer than five tokens throws to
        /// ReadSWMM5RPTFile, which stops reading that file.
        /// </summary>
        private void AddRPTNodeSurchargeRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            List<string> vars = new List<string>();
            vars = Tokenize(s);
            if (vars.Count > 0)
            {
                string sSQL = "Insert into [Model_RPT_NodeSurchargeSummary]";
                sSQL += " (Junction, Type, Surcharged_Hrs, MaxHtAboveCrown_Ft, MinDepthBelowRim_Ft, FilenameID) values (";

                sSQL = sSQL + "@p0";
                sSQL = sSQL + ", @p1";
                sSQL = sSQL + ", @p2";
                sSQL = sSQL + ", @p3";
                sSQL = sSQL + ", @p4";
                // The file ID is an integer written into the statement text; all other values are
                // parameters.
                sSQL = sSQL + ", " + iRPTFileNumber.ToString();
                sSQL += ")";
                object[] values = { vars[0], vars[1], vars[2], vars[3], vars[4] };
                try
                {
                    ExecNonQueryWithParameters(CONN, sSQL, values);
                }
                catch (Exception E)
                {
                    LogError("Error", "AddRPTNodeSurchargeRecord");
                    LogError(E.Message, "AddRPTNodeSurchargeRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTNodeSurchargeRecord");
                    LogError("sSQL = '" + sSQL + "'", "AddRPTNodeSurchargeRecord");
                }
            }
        }

        /// <summary>
        /// Inserts one conduit surcharge row directly, with the first six tokens as text
        /// parameters. Indexing happens outside the try, so a shorter line throws to
        /// ReadSWMM5RPTFile.
        /// </summary>
        private void AddRPTConduitSurchargeRecord(SqlConnection CONN, int iRPTFileNumber, string s)
        {
            List<string> vars = new List<string>();
            vars = Tokenize(s);
            if (vars.Count > 0)
            {
                string sSQL = "Insert into [Model_RPT_ConduitSurchargeSummary]";
                sSQL += " (Conduit,FullBothEnds_Hrs,FullUpstream_Hrs,FullDownstream_Hrs,AboveFullFlow_Hrs,CapLimited_Hrs,FilenameID) values(";

                sSQL = sSQL + "@p0";
                sSQL = sSQL + ", @p1";
                sSQL = sSQL + ", @p2";
                sSQL = sSQL + ", @p3";
                sSQL = sSQL + ", @p4";
                sSQL = sSQL + ", @p5";
                sSQL = sSQL + ", " + iRPTFileNumber.ToString();
                sSQL += ")";
                object[] values = { vars[0], vars[1], vars[2], vars[3], vars[4], vars[5] };

                try
                {
                    ExecNonQueryWithParameters(CONN, sSQL, values);
                }
                catch (Exception E)
                {
                    LogError("Error", "AddRPTConduitSurchargeRecord");
                    LogError(E.Message, "AddRPTConduitSurchargeRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTConduitSurchargeRecord");
                    LogError(E.Message, "AddRPTConduitSurchargeRecord");
                    LogError("sSQL = '" + sSQL + "'", "AddRPTConduitSurchargeRecord");
                }
            }
        }

        /// <summary>
        /// Node flooding rows take tokens 0 to 6 as text, plus a combined day-time built from the
        /// base date + the day count in token 3 and the time in token 4. With day 2 and 06:15, the
        /// value is two days after the base date, formatted MM/dd/yyyy, followed by 06:15.
        /// </summary>
        private void AddRPTNodeFloodingRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            // Tokenize the string...

            List<string> vars = new List<string>();
            vars = Tokenize(s);
            if (vars.Count > 0)
            {
                string sSQL = "Insert into [Model_RPT_NodeFloodingSummary]";
                sSQL += " (Junction, Flooded_Hrs, MaxRate_MGD, MaxOccur_Day, MaxOccur_Time, MaxOccur_DayTime, TotalVol_Gal, MaxPonded_Ft, FilenameID) values(";

                sSQL = sSQL + "@p0";
                sSQL = sSQL + ", @p1";
                sSQL = sSQL + ", @p2";
                sSQL = sSQL + ", @p3";
                sSQL = sSQL + ", @p4";

                // This conversion is outside the try, so a non-integer day throws to
                // ReadSWMM5RPTFile.
                DateTime dtDayTime = StartDate.AddDays(Convert.ToInt32(vars[3]));
                sSQL = sSQL + ", @p5";
                sSQL = sSQL + ", @p6";
                sSQL = sSQL + ", @p7";
                sSQL = sSQL + ", " + iRPTFileNumber.ToString();
                sSQL += ")";
                object[] values = { vars[0], vars[1], vars[2], vars[3], vars[4],
                    dtDayTime.ToString("MM/dd/yyyy ") + vars[4], vars[5], vars[6] };
                try
                {
                    ExecNonQueryWithParameters(CONN, sSQL, values);
                }
                catch (Exception E)
                {
                    LogError("Error", "AddRPTNodeFloodingRecord");
                    LogError(E.Message, "AddRPTNodeFloodingRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTNodeFloodingRecord");
                    LogError(E.Message, "AddRPTNodeFloodingRecord");
                    LogError("sSQL = '" + sSQL + "'", "AddRPTNodeFloodingRecord");
                }
            }
        }

        /// <summary>
        /// Splits a line into tokens on spaces, tabs, CR and LF, drops everything from the first
        /// ';' on, and keeps a double-quoted run as one token without its quotes, spaces included.
        /// The line J1  JUNCTION 0.5 ; note gives J1, JUNCTION and 0.5, and "a b" c gives a b and
        /// c. An empty or blank line gives an empty list.
        /// </summary>
        public static List<string> Tokenize(string s)
        {
            List<string> result = new List<string>();
            int i = 0;
            bool boInToken = false;
            bool boInString = false;
            // iStart and iLength mark the current token as a substring of s, reset whenever a
            // token or quoted run begins.
            int iStart = 1;
            int iLength = 0;
            for (int z = 0; z < s.Length; z++)
            {
                char c = s[z];
                // The ';' test comes first, so a ';' inside quotes also ends the line. An open
                // quoted token is still added after the loop.
                if (c == ';')
                {
                    // It's the rest of the line
                    break;
                }
                else if ((isSeparator(c) > -1) && boInString == false)
                {
                    // end a token
                    if (boInToken)
                    {
                        result.Add(s.Substring(iStart, iLength));
                        boInToken = false;
                        i += 1;
                    }
                }
                else if (c == '"')
                {
                    // end a token
                    if (boInToken)
                    {
                        // A quote ends any plain token in progress, then either closes the open
                        // quoted token or opens a new one that starts after the quote.
                        result.Add(s.Substring(iStart, iLength));
                        boInToken = false;
                        i += 1;
                    }
                    if (boInString)
                    {
                        result.Add(s.Substring(iStart, iLength));
                        boInString = false;
                        i += 1;
                    }
                    else
                    {
                        boInString = true;
                        iStart = z + 1;
                        iLength = 0;
                    }
                }
                else
                {
                    // Build the token.
                    if ((boInToken == false) && (boInString == false))
                    {
                        // Outside quotes a new token starts here. Inside quotes every character,
                        // separators included, lengthens the quoted token.
                        boInToken = true;
                        iStart = z;
                        iLength = 1;
                    }
                    else
                    {
                        iLength += 1;
                    }
                }
            }
            // Adds the token still open at the end of the line, whether plain or quoted.
            if (boInToken || boInString)
            {
                // end a token
                result.Add(s.Substring(iStart, iLength));
                i += 1;
            }

            return result;
        }

        /// <summary>
        /// Returns the character's position in the separator list (space 0, tab 1, CR 2, LF 3), or
        /// -1. Callers only test whether it is greater than -1.
        /// </summary>
        public static int isSeparator(char c)
        {
            char[] sep = new char[] { ' ', '\t', '\r', '\n' };
            int i = -1;
            for (int z = 0; z < sep.Length; z++)
            {
                if (c == sep[z])
                {
                    i = z;
                    break;
                }
            }
            return i;
        }

        /// <summary>
        /// True when s parses as a double under the invariant culture with any number style
        /// allowed.
        /// </summary>
        public static bool IsNumeric(string s)
        {
            double v;
            return double.TryParse(s, System.Globalization.NumberStyles.Any,
                System.Globalization.NumberFormatInfo.InvariantInfo, out v);
        }

        /// <summary>
        /// Formats the start and end as MM/dd/yyyy and builds delete prefixes for the three
        /// hydrograph tables, limited to DayTime after the start and up to the end, and ending in a
        /// FileNameID comparison.
        /// </summary>
        public void ClearModelDataForDates(DateTime dtStart, DateTime dtEnd)
        {
            // Convert dates to string
            string StartDate = dtStart.ToString("MM/dd/yyyy");
            string EndDate = dtEnd.ToString("MM/dd/yyyy");

            string sCon = "Delete from Model_ConduitHydrographs";
            sCon = sCon + " where [DayTime] > " + StartDate;
            sCon = sCon + " and [DayTime] <= " + EndDate;
            sCon += " and FileNameID = ";

            string sJun = "Delete from Model_JunctionHydrographs";
            sJun = sJun + " where [DayTime] > " + StartDate;
            sJun = sJun + " and [DayTime] <= " + EndDate;
            sJun += " and FileNameID = ";

            string sCat = "Delete from Model_SubcatchmentHydrographs";
            sCat = sCat + " where [DayTime] > " + StartDate;
            sCat = sCat + " and [DayTime] <= " + EndDate;
            sCat += " and FileNameID = ";

            // The OUT data.
            string[] sFiles = sOUTFiles.Split('|');
            foreach (string sFilename in sFiles)
            {
            }
            // And the RPT data.
            string[] sFilesRPT = sRPTFiles.Split('|');
            foreach (string sFilename in sFilesRPT)
            {
            }
        }

        /// <summary>
        /// Deletes rows from earlier imports of the listed files. For each OUT file with an ID, its
        /// conduit, junction and subcatchment hydrograph rows are removed; for each RPT file with
        /// an ID, its misc row and its rows in five summary tables are removed. Unregistered files
        /// are skipped. It opens its own connection, closes it in the finally, and swallows any
        /// error without logging it.
        /// </summary>
        public void ClearModelDataForResultsFile(bool boRPTOnly)
        {
            CONN = new SqlConnection(Global.SQLServerConnString);
            CONN.Open();

            // Set up the clear statements.
            string sSQLClearCon = "Delete from Model_ConduitHydrographs  where FileNameID = ";
            string sSQLClearJun = "Delete from Model_JunctionHydrographs  where FileNameID = ";
            string sSQLClearCat = "Delete from Model_SubcatchmentHydrographs  where FileNameID = ";
            
            string sSQLClearMisc = "Delete from [Model_RPT_Misc] where FileNameID = ";
            string sSQLClearRPTLFS = "Delete from [Model_RPT_LinkFlowSummary] where FileNameID = ";
            string sSQLClearRPTCSS = "Delete from [Model_RPT_ConduitSurchargeSummary] where FileNameID = ";
            string sSQLClearRPTNDS = "Delete from [Model_RPT_NodeDepthSummary] where FileNameID = ";
            string sSQLClearRPTNFS = "Delete from [Model_RPT_NodeFloodingSummary] where FileNameID = ";
            string sSQLClearRPTNSS = "Delete from [Model_RPT_NodeSurchargeSummary] where FileNameID = ";

            try
            {
                if (!boRPTOnly)
                {

                    // Delete the OUT data.
                    string[] sFiles = sOUTFiles.Split('|');
                    // Splitting a '|'-terminated list also yields an empty last name. Only names
                    // that map to an ID lead to deletions.
                    foreach (string sFilename in sFiles)
                    {
                        int iNum = GetExistingOUTFileNumber(sFilename);
                        if (iNum > -1)
                        {
                            // Each ID is an integer appended to the fixed statement text.
                            SQLServerAccess.ExecNonQuerySQLServer(sSQLClearCon + iNum.ToString(), CONN, true);
                            SQLServerAccess.ExecNonQuerySQLServer(sSQLClearJun + iNum.ToString(), CONN, true);
                            SQLServerAccess.ExecNonQuerySQLServer(sSQLClearCat + iNum.ToString(), CONN, true);
                        }
                    }
                }

                // And the RPT data.
                string[] sFilesRPT = sRPTFiles.Split('|');
                foreach (string sFilename in sFilesRPT)
                {
                    string f = sFilename;
                    int iNum = GetExistingRPTFileNumber(f);
                    if (iNum > -1)
                    {
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLClearMisc + iNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLClearRPTLFS + iNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLClearRPTCSS + iNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLClearRPTNDS + iNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLClearRPTNFS + iNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLClearRPTNSS + iNum.ToString(), CONN, true);


                    }
                }

            }
            catch
            {
            }
            finally
            {
                // The connection is closed here, so the import that follows opens a new one in
                // Start.
                CONN.Close();
            }


        }
    }
}

/*
 * Imports SWMM 5 simulation results into SQL Server. Time series from binary OUT files go into
 * junction, conduit, gate, subcatchment and system tables, and summary sections parsed from text
 * RPT files go into report tables. An elements file names the connection and the OUT files;
 * ParseElementsDatFile reads it, derives matching RPT paths and model names, and drives a second
 * loader instance through ClearModelDataForResultsFile and then ReadSWMM5OUTtoSQLServer. Start and
 * StartSQLServerRPTDataLoader open the shared connection CONN and create empty row buffers, the
 * Load...Record methods fill them and bulk-copy each time Global.SQLBulkInsertMax rows collect,
 * and FlushBuffer sends the remainder. End closes CONN and appends the text log to a file, while
 * three events report flushes, progress and completion.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

namespace NetStorm.DataAccessLayer
{
    /// <summary>
    /// Holds one import run's state: the shared connection, a row buffer and pair of counters per
    /// target table, name-to-ID caches, and the accumulated log and error text. Start or
    /// StartSQLServerRPTDataLoader must set CONN and the buffers before any Load...Record or
    /// FlushBuffer call, and End expects CONN to exist.
    /// </summary>
    public class SQLServerHydrographDataLoader
    {
        /// <summary>
        /// Raised each time a buffer of rows is bulk-copied or flushed, with text giving the
        /// running record count for that table.
        /// </summary>
        public event EventHandler<BufferFlushedEventArgs> BufferFlushed;

        /// <summary>
        /// Standard raising pattern for BufferFlushed; the loader's own methods invoke the events
        /// directly instead, and they never meet a null delegate because the constructor attaches a
        /// handler to each event.
        /// </summary>
        protected virtual void OnBufferFlushed(BufferFlushedEventArgs e)
        {
            EventHandler<BufferFlushedEventArgs> eh = BufferFlushed;
            if (eh != null)
            {
                eh(this, e); // being out of date during the call would be bad  :-$
            }
        }
        /// <summary>
        /// Raised with CurrentRecno and TotalRecs as the OUT import advances: once before reading,
        /// once per element, and once after each element group.
        /// </summary>
        public event EventHandler<ProgressMadeEventArgs> ProgressMade;
        protected virtual void OnProgressMade(ProgressMadeEventArgs e)
        {
            EventHandler<ProgressMadeEventArgs> eh = ProgressMade;
            if (eh != null)
            {
                eh(this, e); // being out of date during the call would be bad  :-$
            }
        }
        /// <summary>
        /// Raised once at the end of ReadSWMM5OUTtoSQLServer, with the text "Done" or "Done with
        /// errors.".
        /// </summary>
        public event EventHandler<DoneEventArgs> Done;
        protected virtual void OnDone(DoneEventArgs e)
        {
            EventHandler<DoneEventArgs> eh = Done;
            if (eh != null)
            {
                eh(this, e); // being out of date during the call would be bad  :-$
            }
        }

        /// <summary>
        /// Row buffers for the junction, conduit, subcatchment, system and gate tables; Start fills
        /// each with an empty table, and every bulk copy replaces it with a new empty one.
        /// </summary>
        private DataTable dtJun;
        private DataTable dtCon;
        private DataTable dtSub;
        private DataTable dtSys;
        private DataTable dtGat;
        /// <summary>
        /// Name-to-ID caches loaded in Start and passed by ref to the SQLServerAccess lookup
        /// helpers, which may replace them, so each lookup works on the cache left by the previous
        /// one.
        /// </summary>
        private Dictionary<string, int> dctModFileNames;
        private Dictionary<string, int> dctJunNames;
        private Dictionary<string, int> dctConNames;
        private Dictionary<string, int> dctSubNames;
        /// <summary>
        /// Per table, the Inner counter is the number of rows in the current buffer and the Outer
        /// counter the number of full buffers of Global.SQLBulkInsertMax rows already sent; Outer
        /// times the maximum plus Inner is the running total that FlushBuffer reports.
        /// </summary>
        int InnerJunCounter;
        int OuterJunCounter;
        int InnerConCounter;
        int OuterConCounter;
        int InnerSubCounter;
        int OuterSubCounter;
        int InnerSysCounter;
        int OuterSysCounter;
        int InnerGatCounter;
        int OuterGatCounter;
        int InnerRPTLFSCounter;
        int OuterRPTLFSCounter;
        int InnerRPTNDSCounter;
        int OuterRPTNDSCounter;
        /// <summary>
        /// Row buffers and the RPT file-name cache for the link flow and node depth summaries,
        /// created by StartSQLServerRPTDataLoader.
        /// </summary>
        private DataTable dtRPTLFS;
        private DataTable dtRPTNDS;
        private Dictionary<string, int> dctRPTFileNames;
        /// <summary>
        /// Set when a loader starts and when the log is closed; they only feed log text.
        /// </summary>
        private DateTime dtStart;
        private DateTime dtEnd;
        /// <summary>
        /// Plain-text log built by LogString; nothing clears it, so it holds everything this
        /// instance has logged since construction.
        /// </summary>
        public string sLog = "";
        /// <summary>
        /// Error messages alone, one per line; any content makes the final Done text read "Done
        /// with errors.".
        /// </summary>
        public string sErrors = "";
        /// <summary>
        /// Shared connection used by every load, flush and RPT method; Start,
        /// StartSQLServerRPTDataLoader, ClearModelDataForResultsFile and, when it is still null,
        /// ReadSWMM5RPTFile each create it from Global.SQLServerConnString.
        /// </summary>
        private SqlConnection CONN;
        private string SERVER;
        public  string sServer
        {
            get {return SERVER;}
            set {SERVER = value;}
        }
        private string DATABASE;
        public string sDatabase
        {
            get { return DATABASE; }
            set { DATABASE = value; }
        }
        /// <summary>
        /// When true, ReadSWMM5OUTtoSQLServer passes it to Start, which empties the Conduit,
        /// Junction, Subcatchment and System tables before loading.
        /// </summary>
        private bool OVERWRITE;
        public bool boOverwrite
        {
            get { return OVERWRITE; }
            set { OVERWRITE = value; }
        }
        /// <summary>
        /// Path of the elements file; ReadSWMM5OUTtoSQLServer hands it to DataLoaderSwitches, which
        /// derives the element lists, events and import flags from it.
        /// </summary>
        private string ELEMENTS = "";
        public string sElements
        {
            get { return ELEMENTS; }
            set { ELEMENTS = value; }
        }
        /// <summary>
        /// Log file that End appends sLog to; an empty name makes AppendLogToFile fall back to a
        /// fixed default path.
        /// </summary>
        private string LOGFILENAME = "";
        public string sLogFilename
        {
            get { return LOGFILENAME; }
            set { LOGFILENAME = value; }
        }
        /// <summary>
        /// Pipe-separated OUT file paths; as built by ParseElementsDatFile each path is followed by
        /// '|', e.g. "a.out|b.out|", so splitting leaves an empty last piece.
        /// </summary>
        private string OUTFILES;
        public string sOUTFiles
        {
            get { return OUTFILES; }
            set { OUTFILES = value; }
        }
        /// <summary>
        /// Pipe-separated RPT paths in the same order as the OUT files, so one index pairs an OUT
        /// file, its RPT file and its model name.
        /// </summary>
        private string RPTFILES;
        public string sRPTFiles
        {
            get { return RPTFILES; }
            set { RPTFILES = value; }
        }
        /// <summary>
        /// Pipe-separated model names, matched to the OUT and RPT files by position.
        /// </summary>
        private string  MODELNAMES = "";
        public string sMODELNames
        {
            get { return MODELNAMES; }
            set { MODELNAMES = value; }
        }

        /// <summary>
        /// Attaching do-nothing handlers keeps every event delegate non-null, which the class
        /// relies on where it calls ProgressMade, BufferFlushed and Done directly without a null
        /// check.
        /// </summary>
        public SQLServerHydrographDataLoader()
        {
            this.ProgressMade +=new  EventHandler<ProgressMadeEventArgs>(SQLServerHydrographDataLoader_ProgressMade);
            this.BufferFlushed +=new  EventHandler<BufferFlushedEventArgs>(SQLServerHydrographDataLoader_BufferFlushed);
            this.Done += new EventHandler<DoneEventArgs>(SQLServerHydrographDataLoader_Done);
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

        ~SQLServerHydrographDataLoader()
        {
        }

        /// <summary>
        /// Runs a complete import described by an elements file. The log here is written only when
        /// ParseElementsDatFile returns false, which happens just when the file does not exist;
        /// otherwise the inner loader writes its own log through End.
        /// </summary>
        public void ImportSWMM5OUTfromElementsDATFile(string ElementsFile)
        {
            if (!ParseElementsDatFile(ElementsFile))
            {
                AppendLogToFile(sLogFilename);
                dtEnd = DateTime.Now;
                LogString(dtEnd.ToString() + ":  Ended SQLServerDataLoader \r\n");
            }
        }

        /// <summary>
        /// Appends s to sLog, inserting a CRLF first unless the log is still empty, so consecutive
        /// calls produce separate lines.
        /// </summary>
        private void LogString(string s)
        {
            if (sLog.Length > 0) { sLog += "\r\n"; }
            sLog += s;
        }

        /// <summary>
        /// Writes a starred block with the module name, message and current time to sLog, and
        /// records the bare message in sErrors so the run can be reported as finished with errors.
        /// </summary>
        private void LogError(string sMessage, string sModule)
        {
            LogString("*******************************");
            LogString("ERROR in " + sModule);
            LogString(sMessage);
            LogString(System.DateTime.Now.ToString());
            LogString("*******************************");
            sErrors += sMessage + "\r\n";
        }

        /// <summary>
        /// Returns false only when the file is missing; any exception while reading or importing is
        /// logged and the result is still true. The file is opened twice, once to find the
        /// [CONNECTION section and once for the [OUT section, so the two sections may appear in
        /// either order.
        /// </summary>
        private bool ParseElementsDatFile(string ElementsDatFilename)
        {
            bool boReturn = false;
            if (File.Exists(ElementsDatFilename))
            {
                string sConnectionString = "";
                string sOUTfiles = "";
                string sRPTfiles = "";
                string sModelNames = "";
                string sPath = Path.GetDirectoryName(ElementsDatFilename);
                LogString("\r\n\r\n" + DateTime.Now.ToString() + ":  Reading NetStorm Elements.dat file: " + ElementsDatFilename + "\r\n");
                // Exceptions from reading the elements file or from the second loader's setup are
                // logged here, in this instance's log only.
                try
                {
                      // Read [CONNECTION] section
                    StreamReader SRelements = new StreamReader(ElementsDatFilename);
                    // Scans for a line that, trimmed and upper-cased, starts with [CONNECTION; if
                    // there is none, ReadLine returns null at end of file and the Trim call on it
                    // throws, ending the parse through the catch below.
                    bool boFound = false;
                    while (!boFound)
                    {
                        if (SRelements.ReadLine().Trim().ToUpper().StartsWith("[CONNECTION"))
                        {
                            boFound = true;
                        }
                    }
                    if (boFound)
                    {
                        bool boDone = false;
                        // Takes the first line after the heading that does not start with ';' as
                        // the whole connection string; a blank line also qualifies, leaving the
                        // string empty so that no import happens.
                        while (!boDone)
                        {
                            string s = SRelements.ReadLine();
                            if (!s.Trim().StartsWith(";"))
                            {
                                sConnectionString = s.Trim(); 
                                boDone = true;
                            }
                        }
                    }
                    // The reader is closed and reopened so the [OUT search starts again from the
                    // top of the file.
                    SRelements.Close();
                    
                     // Read [OUT] section
                    SRelements = new StreamReader(ElementsDatFilename);
                    boFound = false;
                    while (!boFound)
                    {
                        // The heading must start with "[OUT " including the space, so a heading
                        // written as "[OUT]" is not matched and the search runs to end of file and
                        // throws.
                        if (SRelements.ReadLine().Trim().ToUpper().StartsWith("[OUT "))
                        {
                            boFound = true;
                        }
                    }
                    if (boFound)
                    {
                        bool boDone = false;
                        while (!boDone)
                        {
                            string s = SRelements.ReadLine();
                            // Entries are collected until end of file or the next line starting
                            // with '[', so the OUT section may be the last one in the file.
                            if (s == null || s.Trim().StartsWith("[")) { boDone = true; }
                            else
                            {
                                // Comment lines starting with ';' and blank lines inside the
                                // section are skipped.
                                if (!s.Trim().StartsWith(";") && s.Trim().Length >0)
                                {
                                    string sOut = s.Trim();
                                    // A name that does not exist as given is resolved against the
                                    // elements file's folder, e.g. "run1.out" becomes that
                                    // folder's run1.out, giving model name "run1" and an RPT path
                                    // ending in run1.rpt.
                                    if (!File.Exists(sOut)) { sOut = Path.Combine(sPath, sOut); }
                                    sOUTfiles += sOut + "|";
                                    string sMod = Path.GetFileNameWithoutExtension(sOut);
                                    sModelNames += sMod + "|";
                                    // Each OUT path yields a model name and an RPT path with the
                                    // same base name, so the three pipe lists stay aligned by
                                    // position.
                                    sRPTfiles += Path.ChangeExtension(sOut, ".rpt")+ "|";
                                }
                            }
                        }
                    }
                    SRelements.Close();
                
                        // Parse Connection String
                    if ((sConnectionString.Length > 0) && (sOUTfiles.Length > 0))
                    {
                        string sServer = "";
                        string sDatabase = "";
                        // Splits on ';' and takes the text after the first '=' of the Data Source
                        // and Initial Catalog keys; keys must start their piece, so a piece with a
                        // leading space, as after "; ", is not recognised. E.g. "Data
                        // Source=S1;Initial Catalog=D1" gives server S1 and database D1.
                        string[] sarr = sConnectionString.Split(';');
                        foreach (string s in sarr)
                        {
                            if (s.ToUpper().StartsWith("DATA SOURCE"))
                            {
                                // A piece with no '=' makes the [1] index throw, which the outer
                                // catch logs.
                                sServer = s.Split('=')[1];
                            }
                            else if (s.ToUpper().StartsWith("INITIAL CATALOG"))
                            {
                                sDatabase = s.Split('=')[1];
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
                        // connection are its own, and its End writes them to the .LOG file set
                        // below rather than to this instance's log.
                        SQLServerHydrographDataLoader dataLoader = new SQLServerHydrographDataLoader();
                        dataLoader.sServer = sServer;
                        dataLoader.sDatabase = sDatabase;
                        dataLoader.boOverwrite = true;
                        dataLoader.sElements = ElementsDatFilename;
                        // The log file sits beside the elements file with extension .LOG, e.g. an
                        // elements file named net.dat gives net.LOG.
                        dataLoader.sLogFilename = Path.ChangeExtension(ElementsDatFilename,".LOG");
                        dataLoader.sOUTFiles = sOUTfiles;
                        dataLoader.sRPTFiles = sRPTfiles;
                        // Runs before the import so that rows already stored for the same OUT and
                        // RPT file names are deleted first; boOverwrite was set to true just
                        // above, so this step always runs.
                        if (dataLoader.boOverwrite) { dataLoader.ClearModelDataForResultsFile(false); }
                            // extract names of out files into string for model names
                        dataLoader.sMODELNames = sModelNames;
                        // Passing false runs both the OUT stage and the RPT stage.
                        dataLoader.ReadSWMM5OUTtoSQLServer(false);
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, "ParseElementsDatFile");
                }
                boReturn = true;
            }
            return boReturn;
        }

        /// <summary>
        /// Imports every OUT file listed in sOUTFiles and then every RPT file in sRPTFiles; with
        /// boRPTOnly true, Start and the OUT stage are skipped. An exception not handled inside a
        /// group is logged by the catch at the end and skips the remaining work, but End and the
        /// Done event still follow.
        /// </summary>
        public void ReadSWMM5OUTtoSQLServer(bool boRPTOnly)
        {
            SWMM5iFaceClass  swmmIFace = new SWMM5iFaceClass();
            // DataLoaderSwitches turns the elements file and the pipe lists into lists of OUT
            // files, RPT files, model names, elements and events, plus the import flags read
            // below.
            DataLoaderSwitches se = new DataLoaderSwitches(sElements);
            se.InFiles = sOUTFiles;
            se.RptFiles = sRPTFiles;
            se.boOverwrite = boOverwrite;
            se.ModelNames = sMODELNames;

            ProgressMadeEventArgs ev = new ProgressMadeEventArgs();
            try
                {
                // The OUT stage needs Start's buffers and caches; the RPT stage below sets up its
                // own.
                if (!boRPTOnly)
                {
                    // If Start fails, no OUT file is read and only the error below is logged
                    // before the RPT stage.
                    if (Start(boOverwrite))
                    {
                        for (int j = 0; j < se.lstOutFiles.Count(); j++)
                        {
                            string sFilename = se.lstOutFiles[j];
                            string sModelName = "";
                            // Model names are matched by position; when there are fewer names than
                            // files, the extra files get an empty model name.
                            if (se.lstModelNames.Count > j) { sModelName = se.lstModelNames[j]; }
                            sFilename = sFilename.Trim();
                            LogString("SWMM5 OUT File " + (j + 1).ToString() + " / " + se.lstOutFiles.Count().ToString() + ": " + sFilename + "\r\n");
                            // A missing file is logged and the loop moves to the next one, so one
                            // bad path does not stop the others.
                            if (!File.Exists(sFilename))
                            {
                                LogError("Could not find SWMM 5 Output file: '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                            }
                            else
                            {
                                // A non-zero return from OpenSwmmOutFile means the file could not
                                // be opened; it is logged and the next file is tried.
                                if (swmmIFace.OpenSwmmOutFile(sFilename) != 0)
                                {
                                    LogError("There was an error opening SWMM 5 Output file: '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                }
                                else
                                {
                                    DateTime dtJust = DateTime.Now;
                                    LogString(dtJust.ToString() + ":  Reading SWMM5 OUT File: " + sFilename + "\r\n");
                                        // Build Lists of Elements to Include, if all, then all
                                    if (se.boImportAllJunctions)
                                    {
                                        // With an import-all flag the configured list is replaced
                                        // by every name in the current file; this is repeated for
                                        // each file, so each file's own full set of names is used.
                                        se.lstJunctions.Clear();
                                        for (int i = 0; i < swmmIFace.NNodes; i++)
                                        {
                                            se.lstJunctions.Add(swmmIFace.NodeName(i));
                                        }
                                    }
                                    if (se.boImportAllLinks)
                                    {
                                        se.lstLinks.Clear();
                                        for (int i = 0; i < swmmIFace.NLinks; i++)
                                        {
                                            se.lstLinks.Add(swmmIFace.LinkName(i));
                                        }
                                    }
                                    if (se.boImportAllCatchments)
                                    {
                                        se.lstCatchments.Clear();
                                        for (int i = 0; i < swmmIFace.NSubcatch; i++)
                                        {
                                            se.lstCatchments.Add(swmmIFace.SubcName(i));
                                        }
                                    }

                                    // Get Conversion Factors - 
                                        // Flow
                                    string sFlow_unit = swmmIFace.StrFlowUnits.ToLower();  //{='LPS' | 'LPM' | 'MLD' | 'CMS' | 'CMD' | 'CFS' | 'GPM' | 'MGD' | 'IMGD'}
                                    // CSUnitDefinition keeps its settings in static members, so
                                    // IpUnit, OpUnit and PlotType must all be set again before
                                    // each ConvertUnit call; the three conversions below share
                                    // that state.
                                    CSUnitDefinition.IpUnit = sFlow_unit;
                                    CSUnitDefinition.OpUnit = "cfs";
                                    CSUnitDefinition.PlotType = "Flowrate";
                                    float ffCFSFactor = (float)CSUnitDefinition.ConvertUnit();
                                        // Depth
                                    string sDepthUnits = swmmIFace.StrDepthUnits.ToLower();
                                    // Maps the short depth unit names reported by the file to the
                                    // longer names handed to the converter, matching the output
                                    // unit "feet".
                                    if (sDepthUnits == "ft") { sDepthUnits = "feet"; }
                                    else if (sDepthUnits == "m") { sDepthUnits = "meter"; }
                                    CSUnitDefinition.IpUnit = sDepthUnits;
                                    CSUnitDefinition.OpUnit = "feet";
                                    CSUnitDefinition.PlotType = "Depth";
                                    float ffDepthFactor = (float)CSUnitDefinition.ConvertUnit();
                                        // Velocity
                                    string sVelocity_unit = swmmIFace.StrVelUnits.ToLower();
                                    CSUnitDefinition.IpUnit = sVelocity_unit;
                                    CSUnitDefinition.OpUnit = "fps";
                                    CSUnitDefinition.PlotType = "Depth";
                                    // The velocity factor is reused below: the volume factor is
                                    // its cube, e.g. a factor of 2 would give 8.
                                    float ffVelFactor = (float)CSUnitDefinition.ConvertUnit();
                                        // Volume
                                    float ffVolFactor = (float)Math.Pow((double)ffVelFactor, 3.0);
                                        // Setup for Loops
                                        //  - Key Variables
                                    int iTimeStep;
	                                // ReportStep is in seconds, so iTimeStep is in minutes, e.g.
	                                // 900 s gives 15; integer division drops any remainder, so 90
	                                // s gives 1.
	                                iTimeStep = swmmIFace.ReportStep / 60;
	                                DateTime  dtFileStartDate = swmmIFace.StartDateTime;
	                                DateTime  dtFileEndDate = swmmIFace.EndDateTime;
	                                // NPeriods is the number of reporting periods in the file and
	                                // is the record count per element when the whole series is
	                                // imported.
	                                int  iNumRecords = swmmIFace.NPeriods;
                                        //  - Modify if Event Dates
	                                if (!se.boImportEntireTimeSeries)
	                                {
		                                // In event mode the count is rebuilt from the events, each
		                                // adding its duration divided by the report step, rounded;
		                                // e.g. events of 6 h and 3 h with a 3600 s step give 6 + 3
		                                // = 9 records per element.
		                                iNumRecords = 0;
		                                    // Add Length of Each Event
		                                for (int j2 = 0; j2 < se.lstEvents.Count; j2++)
		                                {
			                                DateTime[]  dta = se.GetEventDates(j2);
			                                TimeSpan  tsDuration = dta[1].Subtract(dta[0]);
			                                iNumRecords += (int)Math.Round(tsDuration.TotalSeconds / swmmIFace.ReportStep);
		                                }
	                                }
	                                int iRecs = 0;
                                    //  - Progress Bar and finishing
	                                int iBufferCounter = 0;
                                    // TotalRecs counts junctions, links and catchments plus one
                                    // system series, each iNumRecords long; gate records are not
                                    // part of this total though they still advance the current
                                    // count.
                                    iRecs = se.lstJunctions.Count * iNumRecords;
                                    iRecs += se.lstLinks.Count * iNumRecords;
                                    iRecs += se.lstCatchments.Count * iNumRecords;
                                    iRecs += iNumRecords;  // system totals
	                                int iCurrentRec = 0;
                                    ev.CurrentRecno = iCurrentRec;
                                    ev.TotalRecs = iRecs;
                                    // Reports zero progress before any element is read so
                                    // listeners can size a progress display from TotalRecs.
                                    ProgressMade(this, ev);
                                        // Reset In-Class Buffer Counters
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
                                // Loop outer wrapper - Junctions
                                Dictionary<string, double> dctInitInvert = new Dictionary<string, double>();
                                    try
                                    {
                                        foreach (string sJunc in se.lstJunctions)
                                        {
                                            // NodesIndexOf gives a negative index for a name not
                                            // in the file; such names are logged and skipped.
                                            int iJunc = swmmIFace.NodesIndexOf(sJunc);
                                            if (iJunc < 0)
                                            {
                                                LogError("Could not find specified Junction '" + sJunc + "' in '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                            }
                                            else
                                            {
                                                    // reset read pointer
                                                swmmIFace.ResetCurrentOffset();
                                                // Whole-series stamps start one report step after
                                                // the file start, e.g. a file starting at 00:00 with
                                                // a 900 s step stamps its first record 00:15, so
                                                // each value is dated at the end of its period.
                                                DateTime dtJunctionStartDate = swmmIFace.StartDateTime;  dtJunctionStartDate = dtJunctionStartDate.AddSeconds(swmmIFace.ReportStep);
                                                double dblInvert = 0.0;
                                                try
                                                {
                                                    // A failure reading period 0 is ignored and leaves
                                                    // the invert at 0.0; the finally resets the read
                                                    // pointer either way, so the series read below
                                                    // starts from the beginning.
                                                    try { 
                                                        double hgl = swmmIFace.GetSwmmHGL(iJunc, 0);
                                                        double depth = swmmIFace.GetSwmmDepth(iJunc, 0);
                                                        dblInvert = hgl - depth;
                                                    }catch
                                                    {
                                                    }
                                                }
                                                finally
                                                {
                                                    swmmIFace.ResetCurrentOffset();
                                                }
                                                // Add runs after the read pointer is reset, so a
                                                // duplicate name throws only after that reset.
                                                dctInitInvert.Add(sJunc, dblInvert);
                                                if (se.boImportEntireTimeSeries)
                                                {
                                                    // Every period in the file is loaded, one row per
                                                    // period for this junction.
                                                    for (int i = 0; i < swmmIFace.NPeriods; i++)
                                                    {
                                                        float[] swRet;
                                                        // With boVolumes set, GetSwmmDTV is read instead of
                                                        // GetSwmmDTF; either way element 0 is scaled by the
                                                        // flow factor, element 1 by the volume factor and
                                                        // element 2 by the depth factor.
                                                        if (se.boVolumes)
                                                        {
                                                            swRet = swmmIFace.GetSwmmDTV(iJunc, i);
                                                        }
                                                        else
                                                        {
                                                            swRet = swmmIFace.GetSwmmDTF(iJunc, i);
                                                        }
                                                        LoadJunctionRecord(sJunc, dtJunctionStartDate,
                                                            swRet[0] * ffCFSFactor, swRet[1] * ffVolFactor, swRet[2] * ffDepthFactor, 
                                                            sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
                                                        dtJunctionStartDate = dtJunctionStartDate.AddSeconds(swmmIFace.ReportStep);
                                                        // iCurrentRec counts rows offered to
                                                        // LoadJunctionRecord, whether or not that call
                                                        // succeeded.
                                                        iCurrentRec += 1;
                                                    }
                                                }
                                                else
                                                {
                                                    // Events are read one after another; overlapping
                                                    // events read the same periods again and produce
                                                    // repeated rows.
                                                    for (int i = 0; i < se.lstEvents.Count; i++)  // loop through number of Events
	                                                {
		                                                DateTime[] dtaEvent = se.GetEventDates(i);
                                                            // Get the start record:
                                                            //    Calc TimeSpan from SWMM Out base Begin Hour
		                                                TimeSpan tsFromBaseStart = dtaEvent[0].Subtract(swmmIFace.StartDateTime); 
                                                            //    Calc TimeSpan from Event Start to Event End
		                                                TimeSpan tsDuration = dtaEvent[1].Subtract(dtaEvent[0]);
		                                                // The first period is the rounded number of report
		                                                // steps from the file start to the event start, and
		                                                // the end is that plus the rounded event length;
		                                                // e.g. an event 2 h after the file start lasting 6 h
		                                                // with a 900 s step reads periods 8 through 31.
		                                                int iRecStart = (int)Math.Round(tsFromBaseStart.TotalSeconds / (float)swmmIFace.ReportStep);
		                                                int iRecEnd = iRecStart + (int)Math.Round(tsDuration.TotalSeconds / (float)swmmIFace.ReportStep);
                                                        // Event-mode stamps begin at the event start itself,
                                                        // not one step after it as in the whole-series
                                                        // branch.
                                                        dtJunctionStartDate = dtaEvent[0];
				                                        // The end index is exclusive, so an event shorter
				                                        // than half a report step rounds to zero length and
				                                        // loads nothing.
				                                        for (int j2 = iRecStart; j2 < iRecEnd; j2++)  // loop through number of Hours
		                                                {
                                                            float[] swRet;
                                                            if (se.boVolumes)
                                                            {
                                                                swRet = swmmIFace.GetSwmmDTV(iJunc, j2);
                                                            }
                                                            else
                                                            {
                                                                swRet = swmmIFace.GetSwmmDTF(iJunc, j2);
                                                            }
                                                            LoadJunctionRecord(sJunc, dtJunctionStartDate,
                                                                swRet[0] * ffCFSFactor, swRet[1] * ffVolFactor, swRet[2] * ffDepthFactor, 
                                                                sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
			                                                dtJunctionStartDate = dtJunctionStartDate.AddSeconds(swmmIFace.ReportStep);
                                                            iCurrentRec += 1;
		                                                }
	                                                }
                                                }
		                                        // Progress is reported once per junction, after all
		                                        // its records are loaded.
		                                        ev.CurrentRecno = iCurrentRec;
		                                        ProgressMade(this, ev);
                                            }
                                        }
		                                    // Flush Buffer - generic function
                                        FlushBuffer("Junction");
                                    }
                                    finally
                                    {
                                        // The finally reports the count reached even when a
                                        // junction read throws, before the exception moves on to
                                        // the outer catch.
                                        ev.CurrentRecno = iCurrentRec;
                                        ProgressMade(this, ev);
                                    }
                                // Loop outer wrapper - Links
                                    try
                                    {
                                        foreach (string sConduit in se.lstLinks)
                                        {
                                            // Link names are looked up in the file's link list; a
                                            // missing name is logged and skipped.
                                            int iConduit = swmmIFace.LinksIndexOf(sConduit);
                                            if (iConduit < 0)
                                            {
                                                LogError("Could not find specified Link '" + sConduit + "' in '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                            }
                                            else
                                            {
                                                    // reset read pointer
                                                swmmIFace.ResetCurrentOffset();
                                                // As for junctions, whole-series stamps start one
                                                // report step after the file start.
                                                DateTime dtConduitStartDate = swmmIFace.StartDateTime;  dtConduitStartDate = dtConduitStartDate.AddSeconds(swmmIFace.ReportStep);
                                                if (se.boImportEntireTimeSeries)
                                                {
                                                    for (int i = 0; i < swmmIFace.NPeriods; i++)
                                                    {
                                                        // GetSwmmQDV gives flow, velocity and depth, scaled
                                                        // by the flow, velocity and depth factors; the event
                                                        // number stored with each conduit row is 0 here.
                                                        float[] swRet = swmmIFace.GetSwmmQDV(iConduit, i);
                                                        LoadConduitRecord(sConduit, dtConduitStartDate,
                                                            swRet[0] * ffCFSFactor, swRet[1] * ffVelFactor, swRet[2] * ffDepthFactor, 
                                                            0, sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
                                                        dtConduitStartDate = dtConduitStartDate.AddSeconds(swmmIFace.ReportStep);
                                                        iCurrentRec += 1;
                                                    }
                                                }
                                                else
                                                {
                                                    for (int i = 0; i < se.lstEvents.Count; i++)  // loop through number of Events
	                                                {
		                                                DateTime[] dtaEvent = se.GetEventDates(i);
                                                            // Get the start record:
                                                            //    Calc TimeSpan from SWMM Out base Begin Hour
		                                                TimeSpan tsFromBaseStart = dtaEvent[0].Subtract(swmmIFace.StartDateTime); 
                                                            //    Calc TimeSpan from Event Start to Event End
		                                                TimeSpan tsDuration = dtaEvent[1].Subtract(dtaEvent[0]);
		                                                int iRecStart = (int)Math.Round(tsFromBaseStart.TotalSeconds / (float)swmmIFace.ReportStep);
		                                                // Same period arithmetic as for junctions: rounded
		                                                // steps from the file start to the event start, plus
		                                                // the rounded event length.
		                                                int iRecEnd = iRecStart + (int)Math.Round(tsDuration.TotalSeconds / (float)swmmIFace.ReportStep);
                                                        dtConduitStartDate = dtaEvent[0];
				                                        for (int j2 = iRecStart; j2 < iRecEnd; j2++)  // loop through number of Hours
		                                                {
                                                            float[] swRet = swmmIFace.GetSwmmQDV(iConduit, j2);
                                                            LoadConduitRecord(sConduit, dtConduitStartDate,
                                                                swRet[0] * ffCFSFactor, swRet[1] * ffVelFactor, swRet[2] * ffDepthFactor, 
                                                                0, sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
			                                                dtConduitStartDate = dtConduitStartDate.AddSeconds(swmmIFace.ReportStep);
                                                            iCurrentRec += 1;
		                                                }
	                                                }
                                                }
		                                        // Progress is reported per link once its records are
		                                        // loaded.
		                                        ev.CurrentRecno= iCurrentRec;
		                                        ProgressMade(this,ev);
                                            }
                                        }
		                                    // Flush Buffer - generic function
		                                FlushBuffer("Conduit");
                                    }
                                    finally
                                    {
                                        // Reports the reached count even if the link group throws,
                                        // before the exception reaches the outer catch.
                                        ev.CurrentRecno = iCurrentRec;
                                        ProgressMade(this, ev);
                                    }

                                // Loop outer wrapper - Gates
                                    try
                                    {
                                        foreach (string sGate in se.lstGates)
                                        {
                                            int iGate = swmmIFace.LinksIndexOf(sGate);  // gates are in link list
                                            if (iGate < 0)
                                            {
                                                LogError("Could not find specified Gate/Link '" + sGate + "' in '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                            }
                                            else
                                            {
                                                    // reset read pointer
                                                swmmIFace.ResetCurrentOffset();
                                                // Gates use the same timestamp rule as the other
                                                // groups: one report step after the file start for
                                                // the whole series.
                                                DateTime dtGateStartDate = swmmIFace.StartDateTime;  dtGateStartDate = dtGateStartDate.AddSeconds(swmmIFace.ReportStep);
                                                if (se.boImportEntireTimeSeries)
                                                {
                                                    for (int i = 0; i < swmmIFace.NPeriods; i++)
                                                    {
                                                        // The result is stored as read, with no unit factor
                                                        // applied.
                                                        double swRet = swmmIFace.GetSwmmResult(2, iGate, 4,i);  // type = 2, variable = 4
                                                        // Gate rows take conduit IDs and conduit file-name
                                                        // records, since LoadGateRecord looks both up under
                                                        // "Conduit".
                                                        LoadGateRecord(sGate, dtGateStartDate, swRet, 0, sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
                                                        dtGateStartDate = dtGateStartDate.AddSeconds(swmmIFace.ReportStep);
                                                        iCurrentRec += 1;
                                                    }
                                                }
                                                else
                                                {
                                                    for (int i = 0; i < se.lstEvents.Count; i++)  // loop through number of Events
	                                                {
		                                                DateTime[] dtaEvent = se.GetEventDates(i);
                                                            // Get the start record:
                                                            //    Calc TimeSpan from SWMM Out base Begin Hour
		                                                TimeSpan tsFromBaseStart = dtaEvent[0].Subtract(swmmIFace.StartDateTime); 
                                                            //    Calc TimeSpan from Event Start to Event End
		                                                TimeSpan tsDuration = dtaEvent[1].Subtract(dtaEvent[0]);
		                                                int iRecStart = (int)Math.Round(tsFromBaseStart.TotalSeconds / (float)swmmIFace.ReportStep);
		                                                int iRecEnd = iRecStart + (int)Math.Round(tsDuration.TotalSeconds / (float)swmmIFace.ReportStep);
		                                                dtGateStartDate = dtaEvent[0];
				                                        for (int j2 = iRecStart; j2 < iRecEnd; j2++)  // loop through number of Hours
		                                                {
                                                            double swRet = swmmIFace.GetSwmmResult(2,iGate,4,j2);
                                                            LoadGateRecord(sGate, dtGateStartDate, swRet, 0, sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
					                                        dtGateStartDate = dtGateStartDate.AddSeconds(swmmIFace.ReportStep);
                                                            iCurrentRec += 1;
                                                        }
                                                    }
                                                }
		                                        // Progress is reported per gate after its records
		                                        // are loaded.
		                                        ev.CurrentRecno= iCurrentRec;
		                                        ProgressMade(this,ev);
                                            }
                                        }
		                                    // Flush Buffer - generic function
		                                FlushBuffer("Gates");
                                    }
                                    finally
                                    {
                                        ev.CurrentRecno = iCurrentRec;
                                        ProgressMade(this, ev);
                                    }

                                // Loop outer wrapper - Subcatchments
                                    try
                                    {
                                        foreach (string sSubc in se.lstCatchments)
                                        {
                                            // SubsIndexOf gives the catchment index; a missing
                                            // name is logged and skipped.
                                            int iSubc = swmmIFace.SubsIndexOf(sSubc);
                                            if (iSubc < 0)
                                            {
                                                LogError("Could not find specified catchment '" + sSubc + "' in '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                                            }
                                            else
                                            {
                                                    // reset read pointer
                                                swmmIFace.ResetCurrentOffset();
                                                // Subcatchment stamps follow the same rule, starting
                                                // one report step after the file start.
                                                DateTime dtSubcStartDate = swmmIFace.StartDateTime;  dtSubcStartDate = dtSubcStartDate.AddSeconds(swmmIFace.ReportStep);
                                                if (se.boImportEntireTimeSeries)
                                                {
                                                    for (int i = 0; i < swmmIFace.NPeriods; i++)
                                                    {
                                                        // The eight subcatchment values are passed in order
                                                        // with no unit conversion; LoadSubcatchmentRecord
                                                        // maps them to Rainfall through UnsatMoisture.
                                                        float[] swRet = swmmIFace.GetSwmmSubcData(iSubc, i);
                                                        LoadSubcatchmentRecord(sSubc, dtSubcStartDate, 
                                                            swRet[0], swRet[1], swRet[2], swRet[3], swRet[4], swRet[5], swRet[6], swRet[7],
                                                            sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
                                                        dtSubcStartDate = dtSubcStartDate.AddSeconds(swmmIFace.ReportStep);
                                                        iCurrentRec += 1;
                                                    }
                                                }
                                                else
                                                {
                                                    for (int i = 0; i < se.lstEvents.Count; i++)  // loop through number of Events
	                                                {
		                                                DateTime[] dtaEvent = se.GetEventDates(i);
                                                            // Get the start record:
                                                            //    Calc TimeSpan from SWMM Out base Begin Hour
		                                                TimeSpan tsFromBaseStart = dtaEvent[0].Subtract(swmmIFace.StartDateTime); 
                                                            //    Calc TimeSpan from Event Start to Event End
		                                                TimeSpan tsDuration = dtaEvent[1].Subtract(dtaEvent[0]);
		                                                int iRecStart = (int)Math.Round(tsFromBaseStart.TotalSeconds / (float)swmmIFace.ReportStep);
		                                                int iRecEnd = iRecStart + (int)Math.Round(tsDuration.TotalSeconds / (float)swmmIFace.ReportStep);
		                                                // Event-mode stamps start at the event start, as in
		                                                // the other groups.
		                                                dtSubcStartDate = dtaEvent[0];
				                                        for (int j2 = iRecStart; j2 < iRecEnd; j2++)  // loop through number of Hours
		                                                {
                                                            float[] swRet = swmmIFace.GetSwmmSubcData(iSubc, j2);
                                                            LoadSubcatchmentRecord(sSubc, dtSubcStartDate, swRet[0], swRet[1], swRet[2], swRet[3], swRet[4], swRet[5], swRet[6], swRet[7], 
                                                                sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
					                                        dtSubcStartDate = dtSubcStartDate.AddSeconds(swmmIFace.ReportStep);
                                                            iCurrentRec += 1;
                                                        }
                                                    }
                                                }
		                                        // Progress is reported per catchment after its
		                                        // records are loaded.
		                                        ev.CurrentRecno= iCurrentRec;
		                                        ProgressMade(this,ev);
                                            }
                                        }
		                                    // Flush Buffer - generic function
                                        FlushBuffer("Subcatchment");
                                    }
                                    finally
                                    {
                                        ev.CurrentRecno = iCurrentRec;
                                        ProgressMade(this, ev);
                                    }

                                // Loop outer wrapper - System
                                    try
                                    {
                                        // The system series has no element index, so it is read
                                        // once per file after resetting the read pointer.
                                        swmmIFace.ResetCurrentOffset();
                                        DateTime dtSystemStartDate = swmmIFace.StartDateTime;  dtSystemStartDate = dtSystemStartDate.AddSeconds(swmmIFace.ReportStep);
                                            // System Total Data
                                        if (se.boImportEntireTimeSeries)
                                        {
                                            for (int i = 0; i < swmmIFace.NPeriods; i++)
                                            {
                                                // The fifteen system values are passed in order,
                                                // unconverted, to LoadSystemRecord's Temperature
                                                // through PET parameters.
                                                float[] swRet = swmmIFace.GetSwmmSystemData(i);
                                                LoadSystemRecord(dtSystemStartDate, 
                                                    swRet[0], swRet[1], swRet[2], swRet[3], swRet[4], swRet[5], swRet[6], swRet[7], swRet[8], swRet[9], swRet[10], swRet[11], swRet[12], swRet[13], swRet[14], 
                                                    sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
                                                dtSystemStartDate = dtSystemStartDate.AddSeconds(swmmIFace.ReportStep);
                                                iCurrentRec += 1;
                                            }
                                        }
                                        else
                                        {
                                            for (int i = 0; i < se.lstEvents.Count; i++)  // loop through number of Events
	                                        {
		                                        DateTime[] dtaEvent = se.GetEventDates(i);
                                                    // Get the start record:
                                                    //    Calc TimeSpan from SWMM Out base Begin Hour
		                                        TimeSpan tsFromBaseStart = dtaEvent[0].Subtract(swmmIFace.StartDateTime); 
                                                    //    Calc TimeSpan from Event Start to Event End
		                                        TimeSpan tsDuration = dtaEvent[1].Subtract(dtaEvent[0]);
		                                        int iRecStart = (int)Math.Round(tsFromBaseStart.TotalSeconds / (float)swmmIFace.ReportStep);
		                                        int iRecEnd = iRecStart + (int)Math.Round(tsDuration.TotalSeconds / (float)swmmIFace.ReportStep);
                                                dtSystemStartDate = dtaEvent[0];
				                                // Same exclusive period range as the element groups,
				                                // computed from the event start and length.
				                                for (int j2 = iRecStart; j2 < iRecEnd; j2++)  // loop through number of Hours
		                                        {
                                                    float[] swRet = swmmIFace.GetSwmmSystemData(j2);
                                                    LoadSystemRecord(dtSystemStartDate, 
                                                            swRet[0], swRet[1], swRet[2], swRet[3], swRet[4], swRet[5], swRet[6], swRet[7], swRet[8], swRet[9], swRet[10], swRet[11], swRet[12], swRet[13], swRet[14], 
                                                            sFilename, iTimeStep, sFlow_unit, sModelName, dtFileStartDate, dtFileEndDate);
			                                        dtSystemStartDate = dtSystemStartDate.AddSeconds(swmmIFace.ReportStep);
                                                    iCurrentRec += 1;
		                                        }
	                                        }
                                        }
		                                // Progress is reported once for the whole system series,
		                                // then the remaining system rows are flushed.
		                                ev.CurrentRecno= iCurrentRec;
		                                ProgressMade(this,ev);
		                                    // Flush Buffer - generic function
						                FlushBuffer("System");
                                    }
                                    catch (Exception ex)
                                    {
                                        // Unlike the other groups, a failure here is logged and
                                        // swallowed, so the OUT file is still closed and the loop
                                        // goes on to the next file.
                                        LogError(ex.Message, "ReadSWMM5OUTtoSQLServer - System Variables Import");
                                    }
                                    finally
                                    {
                                        ev.CurrentRecno = iCurrentRec;
                                        ProgressMade(this, ev);
                                    }
		                            // Close SWMM Out File
                                    swmmIFace.CloseSwmmOutFile();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when Start returns false, that is when the junction or conduit
                        // buffer could not be created or its setup threw.
                        LogError("A fatal error occurred starting SQLServerDataLoader.", "ReadSWMM5OUTtoSQLServer");
                    }
                }

                // Now process RPT files
                if (StartSQLServerRPTDataLoader(true))
                {
                    // The RPT stage runs whether or not the OUT stage ran, after
                    // StartSQLServerRPTDataLoader has put a new open connection in CONN and
                    // created the summary buffers.
                    for (int j = 0; j < se.lstRptFiles.Count(); j++)
                    {
                        string sFilename = se.lstRptFiles[j];
                        sFilename = sFilename.Trim();
                        LogString("SWMM5 RPT File " + (j + 1).ToString() + " / " + se.lstRptFiles.Count().ToString() + ": " + sFilename + "\r\n");
                        if (!File.Exists(sFilename))
                        {
                            LogError("Could not find SWMM 5 Rptput file: '" + sFilename + "'", "ReadSWMM5OUTtoSQLServer");
                        }
                        else
                        {
                            // The file name without extension is the default model name,
                            // overridden by the name at the same position in the model list when
                            // there is one.
                            string sModelName = Path.GetFileNameWithoutExtension(sFilename);
                            if (se.lstModelNames.Count > j) { sModelName = se.lstModelNames[j]; }
                            ReadSWMM5RPTFile(sFilename, sModelName);
                            // Both summary buffers are flushed after each RPT file; FlushBuffer
                            // also zeroes their Outer counters, so record totals restart for each
                            // file.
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
            catch (Exception ex)
            {
                // An exception that escapes the OUT or RPT stage skips everything after it but
                // still reaches End and Done below.
                LogError(ex.Message, "ReadSWMM5OUTtoSQLServer");
            }
            // sErrors builds up over this instance's whole lifetime, so errors from an earlier run
            // with the same loader also give "Done with errors.".
            string sMsg = "Done";
            if (sErrors.Length > 0) { sMsg += " with errors."; }
            // End closes CONN and appends the log to sLogFilename before Done is raised.
            End();
            se = null;
            DoneEventArgs de = new DoneEventArgs();
            de.Text = sMsg;
            // Listeners receive the final text; the constructor's empty handler keeps Done
            // non-null.
            Done(this, de);
        }

        /// <summary>
        /// Opens a fresh connection in CONN and prepares empty buffers for the two RPT summary
        /// tables plus the RPT file-name cache, returning true only when both tables were obtained.
        /// A failure in CONN.Open happens before the try and propagates to the caller.
        /// </summary>
        public bool StartSQLServerRPTDataLoader(bool boOverWrite)
        {
            bool boReturn = false;
            dtStart = System.DateTime.Now;
            LogString(System.DateTime.Now.ToString() + ":  Started SQLServerRPTDataLoader \r\n");
            CONN = new SqlConnection(Global.SQLServerConnString);
            CONN.Open();
            try
            {
                    // Initialize DataTable and Row Variables
                dtRPTLFS = SQLServerAccess.dtHydrogaph(CONN, "Model_RPT_LinkFlowSummary", "(1 = -1)");
                // The condition (1 = -1) is false for every row, so the table comes back with the
                // target's columns and no rows, ready to serve as a buffer; a null result is
                // logged and makes the method return false.
                if (dtRPTLFS == null)
                {
                    LogError("Null RPT LinkFlowSummary Table returned from SQLServerAccess.dtHydrogaph", "Start");
                }
                dtRPTNDS = SQLServerAccess.dtHydrogaph(CONN, "Model_RPT_NodeDepthSummary", "(1 = -1)");
                if (dtRPTNDS == null)
                {
                    LogError("Null RPT NodeDepthSummary Table returned from SQLServerAccess.dtHydrogaph", "Start");
                }
                // Maps RPT file names to their database IDs.
                dctRPTFileNames = SQLServerAccess.GetFileNamesAndIDs(CONN, "RPTFile", "FileName");
                InnerRPTLFSCounter = 0; OuterRPTLFSCounter = 0;
                InnerRPTNDSCounter = 0; OuterRPTNDSCounter = 0;
                boReturn = true;
                // Setup succeeds only when both summary buffers exist.
                boReturn = boReturn && dtRPTLFS != null && dtRPTNDS != null;
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "StartSQLServerRPTDataLoader");
            }
            return boReturn;
        }

        /// <summary>
        /// Adds one link flow summary row to the buffer. When Global.SQLBulkInsertMax rows have
        /// collected, the count is announced, the buffer is bulk-copied through CONN and replaced
        /// by a new empty table; e.g. with a maximum of 10,000 the second flush reports 20,000
        /// records. Any exception is swallowed and gives false.
        /// </summary>
        public bool LoadRPTLinkFlowSummaryRecord(string Conduit, float MaxFlow, int MaxTimeD, string MaxTimeHM, DateTime MaxDateTime,
                                                 float MaxVel, float Max_Des, float Max_Des_D, float Length_Factor, float Flow_Inst_idx,
                                                 float Time_Step_Crit, int iFilenameID)
        {
            bool boReturn = false;
            try
            {
                DataRow dtrNew = dtRPTLFS.NewRow();
                dtrNew.SetField<string>("Conduit", Conduit);
                dtrNew.SetField<float>("MaxFlow", MaxFlow);
                dtrNew.SetField<int>("MaxTimeD", MaxTimeD);
                dtrNew.SetField<string>("MaxTimeHM", MaxTimeHM);
                dtrNew.SetField<DateTime>("MaxDateTime", MaxDateTime);
                dtrNew.SetField<float>("MaxVel", MaxVel);
                dtrNew.SetField<float>("Max_Des", Max_Des);
                dtrNew.SetField<float>("Max_Des_D", Max_Des_D);
                dtrNew.SetField<float>("Length_Factor", Length_Factor);
                dtrNew.SetField<float>("Flow_Inst_idx", Flow_Inst_idx);
                dtrNew.SetField<float>("Time_Step_Crit", Time_Step_Crit);
                dtrNew.SetField<int>("FileNameID", iFilenameID);
                dtRPTLFS.Rows.Add(dtrNew);
                InnerRPTLFSCounter += 1;
                // Reaching the maximum triggers a flush, so the buffer never holds more than
                // Global.SQLBulkInsertMax rows.
                if (InnerRPTLFSCounter >= Global.SQLBulkInsertMax)
                {
                    OuterRPTLFSCounter += 1;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    // The announced count is full buffers times the maximum, raised before the
                    // copy it describes runs.
                    bf.Text = (OuterRPTLFSCounter * Global.SQLBulkInsertMax).ToString("N0") + " records inserted into Model_RPT_LinkFlowSummary";
                    BufferFlushed(this, bf);
                    // The bulk copy's result text is written to the log with a timestamp.
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtRPTLFS, "Model_RPT_LinkFlowSummary", false));
                    // A new empty table replaces the sent one, so rows are never copied twice.
                    dtRPTLFS = SQLServerAccess.dtHydrogaph("Model_RPT_LinkFlowSummary", "(1 = -1)");
                    InnerRPTLFSCounter = 0;
                }
                boReturn = true;
            }
            catch { }  // errors are logged in SQLServerAccess
            return boReturn;
        }

        /// <summary>
        /// Same buffering as LoadRPTLinkFlowSummaryRecord, for the node depth summary table and its
        /// own pair of counters.
        /// </summary>
        public bool LoadRPTNodeDepthSummaryRecord(string Junction, float AvgDepth, float MaxDepth, float MaxHGL, int MaxTimeD, string MaxTimeHM, DateTime MaxDateTime, int iFilenameID)
        {
            bool boReturn = false;
            try
            {
                DataRow dtrNew = dtRPTNDS.NewRow();
                dtrNew.SetField<string>("Junction", Junction);
                dtrNew.SetField<float>("AvgDepth", AvgDepth);
                dtrNew.SetField<float>("MaxDepth", MaxDepth);
                dtrNew.SetField<float>("MaxHGL", MaxHGL);
                dtrNew.SetField<int>("MaxTimeD", MaxTimeD);
                dtrNew.SetField<string>("MaxTimeHM", MaxTimeHM);
                dtrNew.SetField<DateTime>("MaxDateTime", MaxDateTime);
                dtrNew.SetField<int>("FileNameID", iFilenameID);
                dtRPTNDS.Rows.Add(dtrNew);
                InnerRPTNDSCounter += 1;
                // Flushes at Global.SQLBulkInsertMax rows, then restarts the Inner count for the
                // new empty buffer.
                if (InnerRPTNDSCounter >= Global.SQLBulkInsertMax)
                {
                    OuterRPTNDSCounter += 1;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = (OuterRPTNDSCounter * Global.SQLBulkInsertMax).ToString("N0") + " records inserted into Model_RPT_NodeDepthSummary";
                    BufferFlushed(this, bf);
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtRPTNDS, "Model_RPT_NodeDepthSummary", false));
                    dtRPTNDS = SQLServerAccess.dtHydrogaph("Model_RPT_NodeDepthSummary", "(1 = -1)");
                    InnerRPTNDSCounter = 0;
                }
                boReturn = true;
            }
            catch { }  // errors are logged in SQLServerAccess
            return boReturn;
        }
        
        /// <summary>
        /// Prepares the OUT import: opens CONN, optionally empties four hydrograph tables, creates
        /// empty buffers for five tables, loads the OUT file-name and element-name caches and
        /// zeroes every counter. Returns true only when the junction and conduit buffers exist; an
        /// exception from CONN.Open is not caught here.
        /// </summary>
        public bool Start(bool boOverWrite)
        {
            bool boReturn = false;
            dtStart = System.DateTime.Now;
            LogString(System.DateTime.Now.ToString() + ":  Started SQLServerDataLoader \r\n");
            CONN = new SqlConnection(Global.SQLServerConnString);
            // The connection is opened before clearing because every clear and table fetch below
            // runs through it.
            CONN.Open();
            if (boOverWrite)
            {
                try
                {
                    // A result below -1 from ClearHydrographTable is treated as a failure and
                    // logged; -1 and above pass without comment.
                    if (SQLServerAccess.ClearHydrographTable(CONN, "Conduit", false) < -1) 
                    { 
                        LogError("Error Clearing Conduit table", "Start");
                    }
                    if (SQLServerAccess.ClearHydrographTable(CONN, "Junction", false) < -1) 
                    { 
                        LogError("Error Clearing Junction table", "Start");
                    }
                    if (SQLServerAccess.ClearHydrographTable(CONN, "Subcatchment", false) < -1) 
                    { 
                        LogError("Error Clearing Subcatchment table", "Start");
                    }
                    if (SQLServerAccess.ClearHydrographTable(CONN, "System", false) < -1)
                    {
                        LogError("Error Clearing System table", "Start");
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, "Start");
                }
            }

            try
            {
                // Initialize DataTable and Row Variables
                dtJun = SQLServerAccess.dtHydrogaph(CONN, "Junction", "(1 = -1)");
                // Null buffers are logged; the junction and conduit ones also decide the return
                // value.
                if (dtJun == null)
                {
                    LogError("Null Junction Table returned from SQLServerAccess.dtHydrogaph", "Start");
                }
                dtCon = SQLServerAccess.dtHydrogaph(CONN, "Conduit", "(1 = -1)");
                if (dtCon == null)
                {
                    LogError("Null Conduit Table returned from SQLServerAccess.dtHydrogaph", "Start");
                }
                dtSub = SQLServerAccess.dtHydrogaph(CONN, "Subcatchment", "(1 = -1)");
                dtSys = SQLServerAccess.dtHydrogaph(CONN, "System", "(1 = -1)");
                dtGat = SQLServerAccess.dtHydrogaph(CONN, "Gates", "(1 = -1)");
                // These caches map file and element names to database IDs so the Load...Record
                // methods can fill the ID columns without repeated queries.
                dctModFileNames = SQLServerAccess.GetFileNamesAndIDs(CONN, "OUTFile", "FileName");
                dctJunNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "Junction");
                dctConNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "Conduit");
                dctSubNames = SQLServerAccess.GetElementNamesAndIDs(CONN, "Subcatchment");
                InnerJunCounter = 0; OuterJunCounter = 0;
                InnerConCounter = 0; OuterConCounter = 0;
                InnerSubCounter = 0; OuterSubCounter = 0;
                InnerSysCounter = 0; OuterSysCounter = 0;
                InnerGatCounter = 0; OuterGatCounter = 0;
                boReturn = true;
                // Setup is reported as successful only when the junction and conduit buffers were
                // created.
                boReturn = boReturn && dtJun != null && dtCon != null;
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "Start");
            }
            return boReturn;
        }

        /// <summary>
        /// Adds one junction row, resolving the junction and file names to IDs through the cached
        /// lookups, then bulk-copies and replaces the buffer once Global.SQLBulkInsertMax rows have
        /// collected. The file-name lookup also receives the time step, units, model name and file
        /// dates. Exceptions are swallowed and give false.
        /// </summary>
        public bool LoadJunctionRecord(string Name, DateTime DayTime, float Inflow, float Flooding, float Depth, string FileName, int iTimeStep, string sUnits, string sModelName, DateTime? start = null, DateTime? end = null)
        {
            bool boReturn = false;
            try
            {
                DataRow dtrNew = dtJun.NewRow();
                // The lookup receives the shared cache by ref, so a name resolved here is
                // available to the next call.
                dtrNew.SetField<int>("JunctionID", SQLServerAccess.GetElementNameIDForElementName(CONN, "Junction", ref dctJunNames, Name));
                dtrNew.SetField<DateTime>("DayTime", DayTime);
                dtrNew.SetField<float>("Inflow", Inflow);
                dtrNew.SetField<float>("Flooding", Flooding);
                dtrNew.SetField<float>("Depth", Depth);
                // The same OUT file cache serves every table, with the table kind passed as the
                // second argument.
                dtrNew.SetField<int>("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "Junction", ref dctModFileNames, FileName, iTimeStep, sUnits, sModelName, start, end));
                dtJun.Rows.Add(dtrNew);
                InnerJunCounter += 1;
                // Reaching the maximum flushes the buffer, so at most Global.SQLBulkInsertMax
                // junction rows are held at once.
                if (InnerJunCounter >= Global.SQLBulkInsertMax)
                {
                    OuterJunCounter += 1;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    // The message names the table from Global.SWMMTableJunctionHydrographs while
                    // the bulk copy is given the short name "Junction".
                    bf.Text = (OuterJunCounter * Global.SQLBulkInsertMax).ToString("N0") + " records inserted into " + Global.SWMMTableJunctionHydrographs;
                    BufferFlushed(this, bf);
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtJun, "Junction", false));
                    // The replacement buffer is fetched without passing CONN.
                    dtJun = SQLServerAccess.dtHydrogaph("Junction", "(1 = -1)");
                    InnerJunCounter = 0;
                }
                boReturn = true;
            }
            catch { }  // errors are logged in SQLServerAccess
            return boReturn;
        }

        /// <summary>
        /// Same pattern as LoadJunctionRecord for conduits, with the Event number stored in its own
        /// column.
        /// </summary>
        public bool LoadConduitRecord(string Name, DateTime DayTime, float FlowRate, float Velocity, float Depth, int Event, string FileName, int iTimeStep, string sUnits, string sModelName, DateTime? start = null, DateTime? end = null)
        {
            bool boReturn = false;
            try
            {
                DataRow dtrNew = dtCon.NewRow();
                dtrNew.SetField<int>("ConduitID", SQLServerAccess.GetElementNameIDForElementName(CONN, "Conduit", ref dctConNames, Name));
                dtrNew.SetField<DateTime>("DayTime", DayTime);
                dtrNew.SetField<float>("FlowRate", FlowRate);
                dtrNew.SetField<float>("Velocity", Velocity);
                dtrNew.SetField<float>("Depth", Depth);
                dtrNew.SetField<int>("Event", Event);
                dtrNew.SetField<int>("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "Conduit", ref dctModFileNames, FileName, iTimeStep, sUnits, sModelName, start, end));
                dtCon.Rows.Add(dtrNew);
                InnerConCounter += 1;
                if (InnerConCounter >= Global.SQLBulkInsertMax)
                {
                    OuterConCounter += 1;
                    // AcceptChanges is called on the full buffer before it is announced and
                    // bulk-copied.
                    dtCon.AcceptChanges();
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = (OuterConCounter * Global.SQLBulkInsertMax).ToString("N0") + " records inserted into " + Global.SWMMTableConduitHydrographs;
                    BufferFlushed(this, bf);
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtCon, "Conduit", false));
                    dtCon = SQLServerAccess.dtHydrogaph("Conduit", "(1 = -1)");
                    InnerConCounter = 0;
                }
                boReturn = true;
            }
            catch { }  // errors are logged in SQLServerAccess
            return boReturn;
        }
        /// <summary>
        /// Adds one gate setting row. Names resolve through the conduit cache and file-name records
        /// are requested with type "Conduit", so a gate takes the ID of the link with the same
        /// name.
        /// </summary>
        private bool LoadGateRecord(string Name, DateTime DayTime, double dSetting, int Event, string FileName, int iTimeStep, string sUnits, string sModelName, DateTime start, DateTime end)
        {
            bool boReturn = false;
            try
            {
                DataRow dtrNew = dtGat.NewRow();
                // ModelElementID holds the conduit ID for the gate's link name.
                dtrNew.SetField<int>("ModelElementID", SQLServerAccess.GetElementNameIDForElementName(CONN, "Conduit", ref dctConNames, Name));
                dtrNew.SetField<DateTime>("DayTime", DayTime);
                dtrNew.SetField<double>("Setting", dSetting);
                // The start and end parameters here are required rather than optional, as in the
                // subcatchment and system loaders.
                dtrNew.SetField<int>("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "Conduit", ref dctModFileNames, FileName, iTimeStep, sUnits, sModelName, start, end));
                dtGat.Rows.Add(dtrNew);
                InnerGatCounter += 1;
                if (InnerGatCounter >= Global.SQLBulkInsertMax)
                {
                    OuterGatCounter += 1;
                    dtGat.AcceptChanges();
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = (OuterGatCounter * Global.SQLBulkInsertMax).ToString("N0") + " records inserted into " + Global.SWMMTableGateHydrographs;
                    BufferFlushed(this, bf);
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtGat, "Gates", false));
                    dtGat = SQLServerAccess.dtHydrogaph("Gates", "(1 = -1)");
                    InnerGatCounter = 0;
                }
                boReturn = true;
            }
            catch { }  // errors are logged in SQLServerAccess
            return boReturn;
        }
        /// <summary>
        /// Adds one subcatchment row, buffered and flushed like the other tables.
        /// </summary>
        public bool LoadSubcatchmentRecord(string Name, DateTime DayTime, float Rainfall, float Snowfall, float Evaporation, float Infiltration, float Runoff, float GWOutflow, float GWElevation, float UnsatMoisture, string FileName, int iTimeStep, string sUnits, string sModelName, DateTime start, DateTime end)
        {
            bool boReturn = false;
            try
            {
                DataRow dtrNew = dtSub.NewRow();
                dtrNew.SetField<int>("SubcatchmentID", SQLServerAccess.GetElementNameIDForElementName(CONN, "Subcatchment", ref dctSubNames, Name));
                dtrNew.SetField<DateTime>("DayTime", DayTime);
                dtrNew.SetField<float>("Rainfall", Rainfall);
                dtrNew.SetField<float>("Snowfall", Snowfall);
                dtrNew.SetField<float>("Evaporation", Evaporation);
                dtrNew.SetField<float>("Infiltration", Infiltration);
                dtrNew.SetField<float>("Runoff", Runoff);
                // The GWOutflow parameter is stored in the GWFlow column.
                dtrNew.SetField<float>("GWFlow", GWOutflow);
                dtrNew.SetField<float>("GWElevation", GWElevation);
                dtrNew.SetField<float>("UnsatMoisture", UnsatMoisture);
                dtrNew.SetField<int>("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "Subcatchment", ref dctModFileNames, FileName, iTimeStep, sUnits, sModelName, start, end));
                dtSub.Rows.Add(dtrNew);
                InnerSubCounter += 1;
                if (InnerSubCounter >= Global.SQLBulkInsertMax)
                {
                    OuterSubCounter += 1;
                    dtSub.AcceptChanges();
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = (OuterSubCounter * Global.SQLBulkInsertMax).ToString("N0") + " records inserted into " + Global.SWMMTableSubCatchmentHydrographs;
                    BufferFlushed(this, bf);
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtSub, "Subcatchment", false));
                    dtSub = SQLServerAccess.dtHydrogaph("Subcatchment", "(1 = -1)");
                    InnerSubCounter = 0;
                }
                boReturn = true;
            }
            catch { }  // errors are logged in SQLServerAccess
            return boReturn;
        }

        /// <summary>
        /// Adds one system-total row. There is no element ID, so each row is tied to its OUT file
        /// only through FileNameID.
        /// </summary>
        public bool LoadSystemRecord(DateTime DayTime, 
            float Temperature, float Rainfall, float Snowfall, float Losses, float Runoff, float DWF, 
            float GWF, float RDII, float UserInflow, float Lateral, float Flooding, float Outfalls, float Volume, float EvaporationRate, float PET,
            string FileName, int iTimeStep, string sUnits, string sModelName, DateTime start, DateTime end)
        {
            bool boReturn = false;
            try
            {
                DataRow dtrNew = dtSys.NewRow();
                dtrNew.SetField<DateTime>("DayTime", DayTime);
                dtrNew.SetField<float>("Temperature", Temperature);
                dtrNew.SetField<float>("Rainfall", Rainfall);
                dtrNew.SetField<float>("Snowfall", Snowfall);
                dtrNew.SetField<float>("Losses", Losses);
                dtrNew.SetField<float>("Runoff", Runoff);
                dtrNew.SetField<float>("DWF", DWF);
                dtrNew.SetField<float>("GWF", GWF);
                dtrNew.SetField<float>("RDII", RDII);
                dtrNew.SetField<float>("UserInflow", UserInflow);
                dtrNew.SetField<float>("Lateral", Lateral);
                dtrNew.SetField<float>("Flooding", Flooding);
                dtrNew.SetField<float>("Outfalls", Outfalls);
                dtrNew.SetField<float>("Volume", Volume);
                dtrNew.SetField<float>("EvaporationRate", EvaporationRate);
                dtrNew.SetField<float>("PET", PET);
                // The file-name record is requested under the table kind "System".
                dtrNew.SetField<int>("FileNameID", SQLServerAccess.GetFileNameIDForFileName(CONN, "System", ref dctModFileNames, FileName, iTimeStep, sUnits, sModelName, start, end));
                dtSys.Rows.Add(dtrNew);
                InnerSysCounter += 1;
                if (InnerSysCounter >= Global.SQLBulkInsertMax)
                {
                    OuterSysCounter += 1;
                    dtSys.AcceptChanges();
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = (OuterSysCounter * Global.SQLBulkInsertMax).ToString("N0") + " records inserted into " + Global.SWMMTableSystemHydrographs;
                    BufferFlushed(this, bf);
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtSys, "System", false));
                    dtSys = SQLServerAccess.dtHydrogaph("System", "(1 = -1)");
                    InnerSysCounter = 0;
                }
                boReturn = true;
            }
            catch { }   // errors are logged in SQLServerAccess
            return boReturn;
        }

        /// <summary>
        /// Sends the partly filled buffer for one table kind, named by the same strings the import
        /// loops pass, and reports the running total, e.g. two earlier full buffers of 10,000 plus
        /// 3,456 pending rows give 23,456. Each branch then starts a new empty buffer; an
        /// unrecognised name does nothing.
        /// </summary>
        public void FlushBuffer(string sElementType)
        {
            if (sElementType == "Junction")
            {
                // Skipped when the buffer is empty, so no empty bulk copy or message is produced.
                if (InnerJunCounter > 0)
                {
                    dtJun.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtJun, "Junction", false));
                    // The total is full buffers sent times the maximum plus the rows in this last
                    // partial buffer.
                    int iCurJun = (OuterJunCounter) * Global.SQLBulkInsertMax + InnerJunCounter;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = iCurJun.ToString("N0") + " total records inserted into " + Global.SWMMTableJunctionHydrographs;
                    BufferFlushed(this, bf);
                    InnerJunCounter = 0;
                    LogString("");
                    LogString(DateTime.Now.ToString() + ":  Inserted " + iCurJun.ToString("N0") + " total records into " + Global.SWMMTableJunctionHydrographs);
                    LogString("");
                    // A fresh empty buffer lets the same loader load junctions again without
                    // re-running Start.
                    dtJun = SQLServerAccess.dtHydrogaph("Junction", "(1 = -1)");
                }
            }
            else if (sElementType == "Conduit")
            {
                if (InnerConCounter > 0)
                {
                    dtCon.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtCon, "Conduit", false));
                    int iCurLink = (OuterConCounter) * Global.SQLBulkInsertMax + InnerConCounter;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = iCurLink.ToString("N0") + " total records inserted into " + Global.SWMMTableConduitHydrographs;
                    BufferFlushed(this, bf);
                    InnerConCounter = 0;
                    LogString("");
                    LogString(DateTime.Now.ToString() + ":  Inserted " + iCurLink.ToString("N0") + " total records into " + Global.SWMMTableConduitHydrographs);
                    LogString("");
                    dtCon = SQLServerAccess.dtHydrogaph("Conduit", "(1 = -1)");
                }
            }
            else if (sElementType == "Gates")
            {
                // This branch has no empty-buffer check, so it copies and reports even when no
                // gate rows were added.
                dtGat.AcceptChanges();
                LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtGat, "Gates", false));
                int iCurGat = (OuterGatCounter) * Global.SQLBulkInsertMax + InnerGatCounter;
                BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                bf.Text = iCurGat.ToString("N0") + " total records inserted into " + Global.SWMMTableGateHydrographs;
                BufferFlushed(this, bf);
                InnerSubCounter = 0;
                LogString("");
                LogString(DateTime.Now.ToString() + ":  Inserted " + iCurGat.ToString("N0") + " total records into " + Global.SWMMTableGateHydrographs);
                LogString("");
                dtGat = SQLServerAccess.dtHydrogaph("Gates", "(1 = -1)");
            }
            else if (sElementType == "Subcatchment")
            {
                if (InnerSubCounter > 0)
                {
                    dtSub.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtSub, "Subcatchment", false));
                    int iCurCatch = (OuterSubCounter) * Global.SQLBulkInsertMax + InnerSubCounter;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = iCurCatch.ToString("N0") + " total records inserted into " + Global.SWMMTableSubCatchmentHydrographs;
                    BufferFlushed(this, bf);
                    InnerSubCounter = 0;
                    LogString("");
                    LogString(DateTime.Now.ToString() + ":  Inserted " + iCurCatch.ToString("N0") + " total records into " + Global.SWMMTableSubCatchmentHydrographs);
                    LogString("");
                    dtSub = SQLServerAccess.dtHydrogaph("Subcatchment", "(1 = -1)");
                }
            }
            else if (sElementType == "System")
            {
                if (InnerSysCounter > 0)
                {
                    dtSys.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtSys, "System", false));
                    int iCurSys = (OuterSysCounter) * Global.SQLBulkInsertMax + InnerSysCounter;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = iCurSys.ToString("N0") + " total records inserted into " + Global.SWMMTableSystemHydrographs;
                    BufferFlushed(this, bf);
                    InnerSysCounter = 0;
                    LogString("");
                    LogString(DateTime.Now.ToString() + ":  Inserted " + iCurSys.ToString("N0") + " total records into " + Global.SWMMTableSystemHydrographs);
                    LogString("");
                    dtSys = SQLServerAccess.dtHydrogaph("System", "(1 = -1)");
                }
            }
            else if (sElementType == "RPTLFS")
            {
                if (InnerRPTLFSCounter > 0)
                {
                    dtRPTLFS.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtRPTLFS, "Model_RPT_LinkFlowSummary", false));
                    int iCurLFS = (OuterRPTLFSCounter) * Global.SQLBulkInsertMax + InnerRPTLFSCounter;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = iCurLFS.ToString("N0") + " total records inserted into Model_RPT_LinkFlowSummary";
                    BufferFlushed(this, bf);
                    InnerRPTLFSCounter = 0;
                    LogString("");
                    LogString(DateTime.Now.ToString() + ":  Inserted " + iCurLFS.ToString("N0") + " total records into Model_RPT_LinkFlowSummary");
                    LogString("");
                    dtRPTLFS = SQLServerAccess.dtHydrogaph("Model_RPT_LinkFlowSummary", "(1 = -1)");
                }
                // Zeroing the Outer counter restarts the running total for the next RPT file; the
                // hydrograph branches keep theirs until the next OUT file resets them.
                OuterRPTLFSCounter = 0;
            }
            else if (sElementType == "RPTNDS")
            {
                if (InnerRPTNDSCounter > 0)
                {
                    dtRPTNDS.AcceptChanges();
                    LogString(DateTime.Now.ToString() + ":  " + SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(CONN, dtRPTNDS, "Model_RPT_NodeDepthSummary", false));
                    int iCurNDS = (OuterRPTNDSCounter) * Global.SQLBulkInsertMax + InnerRPTNDSCounter;
                    BufferFlushedEventArgs bf = new BufferFlushedEventArgs();
                    bf.Text = iCurNDS.ToString("N0") + " total records inserted into Model_RPT_NodeDepthSummary";
                    BufferFlushed(this, bf);
                    InnerRPTNDSCounter = 0;
                    LogString("");
                    LogString(DateTime.Now.ToString() + ":  Inserted " + iCurNDS.ToString("N0") + " total records into Model_RPT_NodeDepthSummary");
                    LogString("");
                    dtRPTNDS = SQLServerAccess.dtHydrogaph("Model_RPT_NodeDepthSummary", "(1 = -1)");
                }
                OuterRPTNDSCounter = 0;
            }
        }

        /// <summary>
        /// Logs the row counts of the hydrograph, element-name and file-name tables, returning
        /// false after logging any failure.
        /// </summary>
        public bool GetCurrentCounts()
        {
            bool boReturn = false;
            try
            {
                // Closes and reopens CONN before counting, so CONN must already exist.
                CONN.Close();
                CONN.Open();
                int iJun = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from " + Global.SWMMTableJunctionHydrographs, CONN, true);
                int iJunNames = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from Model_JunctionNames", CONN, true);
                int iCon = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from " + Global.SWMMTableConduitHydrographs, CONN, true);
                int iConNames = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from Model_ConduitNames", CONN, true);
                int iSub = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from " + Global.SWMMTableSubCatchmentHydrographs, CONN, true);
                int iSubNames = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from Model_SubcatchmentNames", CONN, true);
                int iSys = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from " + Global.SWMMTableSystemHydrographs, CONN, true);
                int iFN = SQLServerAccess.GetIntScalarSQLServer("Select Count(*) from Model_FileNames", CONN, true);
                LogString("\r\nCurrent Record Counts:");
                LogString("\r\nJunctions");
                LogString("    " + iJun.ToString("N0") + "\t" + Global.SWMMTableJunctionHydrographs);
                LogString("    " + iJunNames.ToString() + "\tModel_JunctionNames");
                LogString("\r\nLinks");
                LogString("    " + iCon.ToString("N0") + "\t" + Global.SWMMTableConduitHydrographs);
                LogString("    " + iConNames.ToString() + "\tModel_ConduitNames");
                LogString("\r\nSubcatchments");
                LogString("    " + iSub.ToString("N0") + "\t" + Global.SWMMTableSubCatchmentHydrographs);
                LogString("    " + iSubNames.ToString() + "\tModel_SubcatchmentNames");
                LogString("\r\nSystem");
                LogString("    " + iSys.ToString("N0") + "\t" + Global.SWMMTableSystemHydrographs);
                LogString("\r\nFile Names");
                LogString("    " + iFN.ToString() + "\tModel_FileNames");
                LogString("");
                boReturn = true;
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetCurrentCounts");
                boReturn = false;
            }
            return boReturn;
        }

        /// <summary>
        /// Closes CONN if open, otherwise logs its state as an error, then appends sLog to
        /// sLogFilename. The Ended line is added here only when that write failed, because
        /// AppendLogToFile adds it itself before writing. CONN must not be null.
        /// </summary>
        public bool End()
        {
            bool boReturn;
            try
            {
                boReturn = true;
            }
            catch (Exception ex)
            {
                boReturn = false;
                LogError(ex.Message, "End");
            }
            finally
            {
                // A connection that is not open at this point is recorded as an error, which also
                // marks the run as finished with errors.
                if (CONN.State == ConnectionState.Open) { CONN.Close(); }
                else { LogError("Database Connection State is " + CONN.State.ToString(), "End"); }
                // A failed write still leaves the Ended line in the in-memory log.
                if (!AppendLogToFile(sLogFilename))
                {
                    dtEnd = DateTime.Now;
                    LogString(dtEnd.ToString() + ":  Ended SQLServerDataLoader \r\n");
                }
            }
            return boReturn;
        }

        /// <summary>
        /// Shows sLog in a non-modal results dialog; the method returns without waiting for it.
        /// </summary>
        private void ShowLog()
        {
            dlgResults dlgR = new dlgResults();
            dlgR.Text ="SQLServerDataLoader Results";
            dlgR.textBox1.Text = sLog;
            dlgR.Show();
        }

        /// <summary>
        /// Appends the whole of sLog to the file, creating its folder if needed, so repeated calls
        /// write earlier text again. The Ended line is logged before writing so it lands in the
        /// file, while the Saved line is added afterwards and stays only in memory.
        /// </summary>
        private bool AppendLogToFile(string sFilename)
        {
            bool boReturn = false;
            try
            {
                // An empty name falls back to a fixed default log path.
                if (sFilename.Length < 1) { sFilename = "C:\\Logs\\NetStorm\\Log.txt"; }
                string sPath = Path.GetDirectoryName(sFilename);
                // A bare file name has an empty folder part; creating that folder throws, so such
                // a name makes the method log an error and return false.
                if (!Directory.Exists(sPath))
                {
                    try
                    {
                        Directory.CreateDirectory(sPath);
                    }
                    catch (Exception ex)
                    {
                        LogError("\r\nCould not find or create directory for Log file: " + sPath + "\r\n", "AppendLogToFile");
                        LogError(ex.Message, "AppendLogToFile");
                        return false;
                    }
                }
                // Opening with append set adds to an existing file or creates a new one.
                StreamWriter writer = new StreamWriter(sFilename, true);
                // Logged before writing so the file ends with the Ended line.
                LogString(DateTime.Now.ToString() + ":  Ended SQLServerDataLoader \r\n");
                writer.Write("\r\n" + sLog + "\r\n");
                writer.Close();
                // Added after the write, so this line reaches a file only on the next call.
                LogString("\r\nSaved log to: " + sFilename + "\r\n");
                boReturn = true;
            }
            catch (Exception ex)
            {
                LogError("\r\nFailed to saved log to: " + sFilename + "\r\n", "AppendLogToFile");
                LogError(ex.Message, "AppendLogToFile");
                boReturn = false;
            }
            return boReturn;
        }


        /// <summary>
        /// Returns the database ID of an RPT file name, or -1 when no record has that exact name;
        /// the name list is fetched from the database on every call.
        /// </summary>
        private int GetExistingRPTFileNumber(string sRPTFilename)
        {
            int iReturn = -1;
            Dictionary<string, int> dctFileNameIDs = SQLServerAccess.GetElementNamesAndIDs(CONN, "RPTFile");
            if (dctFileNameIDs.ContainsKey(sRPTFilename))
            {
                iReturn = dctFileNameIDs[sRPTFilename];
            }
            return iReturn;
        }


        /// <summary>
        /// Same lookup for OUT file names, also fetched on every call.
        /// </summary>
        private int GetExistingOUTFileNumber(string sOUTFilename)
        {
            int iReturn = -1;
            Dictionary<string, int> dctFileNameIDs = SQLServerAccess.GetElementNamesAndIDs(CONN, "OUTFile");
            if (dctFileNameIDs.ContainsKey(sOUTFilename))
            {
                iReturn = dctFileNameIDs[sOUTFilename];
            }
            return iReturn;
        }

        /// <summary>
        /// Returns the ID of an RPT file, creating a file-name record when none exists.
        /// </summary>
        private int GetRPTFileNumber(string sRPTFilename, string sModelName)
        {
            int iFileNum = -1;
            Dictionary<string, int> dctFileNameIDs = SQLServerAccess.GetElementNamesAndIDs(CONN, "RPTFile");
            if (dctFileNameIDs.ContainsKey(sRPTFilename))
            {
                iFileNum = dctFileNameIDs[sRPTFilename];
            }
            else
            {
                // A new file is registered with time step 0 and empty units, carrying only its
                // name and model name.
                iFileNum = SQLServerAccess.InsertNewFileName(sRPTFilename, "RPTFile", 0, "", sModelName);
                // For a new file a Model_RPT_Misc row with that ID is inserted too, which the
                // Update statements of AddRPTAnalysisOptionsRecord rely on, since they only change
                // an existing row.
                SQLServerAccess.ExecNonQuerySQLServer("Insert into [Model_RPT_Misc] (FilenameID) values (" + iFileNum.ToString() + ")", CONN, true);
            }
            return iFileNum;
        }

        /// <summary>
        /// Parses an RPT text file section by section. Headings switch on one reading flag at a
        /// time; while a flag is set, each non-blank line goes to that section's handler until a
        /// line starting with "*****" ends it. Node depth and link flow rows are buffered, while
        /// options, surcharge and flooding rows are written at once through CONN. Returns true when
        /// the whole file was read.
        /// </summary>
        public bool ReadSWMM5RPTFile(string sRPTFilename, string sModelName)
        {
            bool boRead = false;
            // The connection is created here only if no earlier setup did, so the method can also
            // be called on its own.
            if (CONN == null)
            {
                CONN = new SqlConnection(Global.SQLServerConnString);
                CONN.Open();
            }
            // The file's ID is fetched once, so every row from this file carries the same
            // FilenameID.
            int iRPTFileNumber = GetRPTFileNumber(sRPTFilename, sModelName);
            // This local start date hides the field; it stays at the current time until a Starting
            // Date line is read, and later sections add their day offsets to it, so the Analysis
            // Options section must come before them.
            System.DateTime dtStart =System.DateTime.Now;
            if (!File.Exists(sRPTFilename)) { return false; }
            try
            {
                LogString("Reading RPT File");
                StreamReader reader = new StreamReader(sRPTFilename);
                // This first line is replaced on the loop's first pass, so it is never compared
                // with a heading.
                string line = reader.ReadLine();
                bool boRead_Analysis = false;
                bool boRead_Node_Summary = false;
                bool boRead_Link_Flow = false;
                bool boRead_Node_Surcharge = false;
                bool boRead_Node_Flooding = false;
                bool boRead_Cond_Surch = false;
                // The active section flag is checked before any heading, so a heading inside a
                // section is treated as a data row until "*****" ends the section.
                while (!reader.EndOfStream)
                {
                    line = reader.ReadLine();
                    if (boRead_Analysis)
                    {
                        // A line of asterisks ends the options section; blank lines inside it are
                        // skipped.
                        if (line.Trim().StartsWith("*****")) { boRead_Analysis = false; LogString("Done Reading Analysis Options"); }
                        else if (line.Trim().Length > 0)
                        {
                            // The last 20 characters of the trimmed line are taken as the date and
                            // time and parsed with the current culture.
                            if (line.Trim().ToUpper().StartsWith("STARTING DATE"))
                            {
                                dtStart = Convert.ToDateTime(line.Trim().Substring(line.Trim().Length - 20));
                            }
                            // The Starting Date line is also passed on, so the options handler
                            // stores it as well.
                            AddRPTAnalysisOptionsRecord(CONN, iRPTFileNumber, dtStart, line);
                        }
                    }
                    else if (boRead_Node_Summary)
                    {
                        if (line.Trim().StartsWith("*****")) { boRead_Node_Summary = false; LogString("Done Reading Node Depth Summary"); }
                        else if (line.Trim().Length > 0)
                        {
                            // Each row is tokenised and added to the node depth buffer, which is
                            // flushed later by the caller.
                            AddRPTNodeDepthRecord(CONN, iRPTFileNumber, dtStart, line);
                        }
                    }
                    else if (boRead_Link_Flow)
                    {
                        if (line.Trim().StartsWith("*****")) { boRead_Link_Flow = false; LogString("Done Reading Link Flow Summary"); }
                        else if (line.Trim().Length > 0)
                        {
                            // Each row goes to the link flow buffer.
                            AddRPTConduitFlowRecord(CONN, iRPTFileNumber, dtStart, line);
                        }
                    }
                    else if (boRead_Node_Surcharge)
                    {
                        if (line.Trim().StartsWith("*****")) { boRead_Node_Surcharge = false; LogString("Done Reading Node Surcharge Summary"); }
                        else if (line.Trim().Length > 0)
                        {
                            // Each row is inserted into the node surcharge table straight away.
                            AddRPTNodeSurchargeRecord(CONN, iRPTFileNumber, dtStart, line);
                        }
                    }
                    else if (boRead_Node_Flooding)
                    {
                        if (line.Trim().StartsWith("*****")) { boRead_Node_Flooding = false; LogString("Done Reading Node Flooding Summary"); }
                        else if (line.Trim().Length > 0)
                        {
                            // Each row is inserted into the node flooding table straight away.
                            AddRPTNodeFloodingRecord(CONN, iRPTFileNumber, dtStart, line);
                        }
                    }
                    else if (boRead_Cond_Surch)
                    {
                        if (line.Trim().StartsWith("*****")) { boRead_Cond_Surch = false; LogString("Done Reading Conduit Surcharge Summary"); }
                        else if (line.Trim().Length > 0)
                        {
                            // Conduit surcharge rows carry no times, so no start date is passed.
                            AddRPTConduitSurchargeRecord(CONN, iRPTFileNumber, line);
                        }
                    }
                    else if (line.Trim().StartsWith("Conduit Surcharge Summary"))
                    {
                        boRead_Cond_Surch = true;
                        LogString("Reading Conduit Surcharge Summary");
                        // Skips seven lines after the heading before rows are read.
                        for (int i = 0; i < 7; i++)
                        {
                            line = reader.ReadLine();
                        }
                    }
                    else if (line.Trim().StartsWith("Analysis Options"))
                    {
                        boRead_Analysis = true;
                        LogString("Reading Analysis Options");
                        // Skips one line after the heading before options are read.
                        line = reader.ReadLine();
                    }
                    else if (line.Trim().StartsWith("Node Depth Summary"))
                    {
                        boRead_Node_Summary = true;
                        LogString("Reading Node Depth Summary");
                        // Table headings sit between two dashed rules: this skips to the first
                        // rule, past one line, then to the second, so rows start on the next line.
                        // If a rule never appears, ReadLine returns null at end of file and the
                        // Trim call throws, which the catch below logs.
                        while (!line.Trim().StartsWith("-----")) { line = reader.ReadLine(); }
                        line = reader.ReadLine();
                        while (!line.Trim().StartsWith("-----")) { line = reader.ReadLine(); }
                    }
                    else if (line.Trim().StartsWith("Link Flow Summary") || line.Trim().StartsWith("Conduit Flow Summary"))
                    {
                        // Both "Link Flow Summary" and "Conduit Flow Summary" headings start the
                        // same section.
                        boRead_Link_Flow = true;
                        LogString("Reading Link Flow Summary");
                        while (!line.Trim().StartsWith("-----")) { line = reader.ReadLine(); }
                        line = reader.ReadLine();
                        while (!line.Trim().StartsWith("-----")) { line = reader.ReadLine(); }
                    }
                    else if (line.Trim().StartsWith("Node Surcharge Summary"))
                    {
                        boRead_Node_Surcharge = true;
                        LogString("Reading Node Surcharge Summary");
                        line = reader.ReadLine();
                        // x records whether a dashed rule came before a "*****" line; if not, the
                        // section holds no table and its flag is cleared at once.
                        bool x = true;
                        while (!line.Trim().StartsWith("-----")) 
                        { 
                            line = reader.ReadLine();
                            // Finding the asterisks first means the section is empty, so the
                            // search stops without looking for a second rule.
                            if (line.Trim().StartsWith("*****")) { x = false; break; }
                        }
                        if (x)
                        {
                            line = reader.ReadLine();
                            while (!line.Trim().StartsWith("-----")) { line = reader.ReadLine(); }
                        }
                        else
                        {
                            boRead_Node_Surcharge = false;
                            LogString("No Nodes in Node Surcharge Summary");
                        }
                    }
                    else if (line.Trim().StartsWith("Node Flooding Summary"))
                    {
                        boRead_Node_Flooding = true;
                        LogString("Reading Node Flooding Summary");
                        line = reader.ReadLine();
                        bool x = true;
                        while (!line.Trim().StartsWith("-----"))
                        {
                            line = reader.ReadLine();
                            if (line.Trim().StartsWith("*****")) { x = false; break; }
                        }
                        if (x)
                        {
                            line = reader.ReadLine();
                            while (!line.Trim().StartsWith("-----")) { line = reader.ReadLine(); }
                        }
                        else
                        {
                            boRead_Node_Flooding = false;
                            LogString("No Nodes in Node Flooding Summary");
                        }
                    }
                    else if (line.Trim().ToUpper().StartsWith("ANALYSIS BEGUN ON:"))
                    {
                        // Run and elapsed-time lines outside the options section still go to the
                        // options handler, which recognises them by their own prefixes.
                        LogString(line);
                        AddRPTAnalysisOptionsRecord(CONN, iRPTFileNumber, dtStart, line);
                    }
                    else if (line.Trim().ToUpper().StartsWith("ANALYSIS ENDED ON:"))
                    {
                        // The end time is only logged, not stored.
                        LogString(line);
                    }
                    else if (line.Trim().ToUpper().StartsWith("TOTAL ELAPSED TIME:"))
                    {
                        LogString(line);
                        AddRPTAnalysisOptionsRecord(CONN, iRPTFileNumber, dtStart, line);
                    }
                }
                // The reader is closed only on success; after an exception the catch logs the
                // error and returns false.
                reader.Close();
                LogString("Done Reading RPT File");
                boRead = true;
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "ReadSWMM5RPTFile");
            }
            finally { LogString("Closing DB Connection");}
            // Logged whether or not the read succeeded.
            LogString("Done.");
            return boRead;
        }


        private void UpdateRPTMaxDateTimes(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate)
        {
        }

        /// <summary>
        /// Updates one column of this file's Model_RPT_Misc row from an options or run-time line,
        /// matched by a fixed list of prefixes.
        /// </summary>
        private void AddRPTAnalysisOptionsRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            // Lines of 30 characters or fewer are ignored.
            if (s.Length > 30)  // If its longer than 30, It's a line we're looking for
            {
                string sField = "";
                // The value is taken from character 29 of the untrimmed line onward, the column
                // where option values start.
                string sValue = s.Substring(29).Trim();
                DateTime dt = DateTime.Now;
                s = s.Trim();
                // The column is chosen by prefix on the trimmed line; a line matching none leaves
                // sField empty and nothing is written.
                if (s.StartsWith("Flow Unit")) { sField = "FlowUnits"; }
                else if (s.StartsWith("Infiltration Meth")) { sField = "InfilMeth"; }
                else if (s.StartsWith("Flow Routing Meth")) { sField = "FlowMeth"; }
                else if (s.StartsWith("Starting Date")) { sField = "StartDate"; }
                else if (s.StartsWith("Ending Date")) { sField = "EndDate"; }
                else if (s.StartsWith("Report Time Step")) { sField = "ReportStep"; }
                else if (s.StartsWith("Wet Time Step")) { sField = "WetStep"; }
                else if (s.StartsWith("Dry Time Step")) { sField = "DryStep"; }
                else if (s.StartsWith("Routing Time Step")) { sField = "RouteStep"; }
                else if (s.StartsWith("Analysis begun on:")) 
                { 
                    // The run and elapsed lines take their value after the label and one space, at
                    // character 19 of the trimmed line.
                    sField = "RunDateTime"; sValue = s.Substring(19).Trim(); 
                }
                else if (s.StartsWith("Total elapsed time:")) 
                { 
                    sField = "ElapsedTime"; sValue = s.Substring(19).Trim(); 
                }

                // Only recognised lines build and run an update.
                if (sField.Length > 0)
                {
                    string sSQL = "Update [Model_RPT_Misc] set " + sField + " = @Value";
                    string sSQLValue = sValue;
                    if (sField.ToUpper().StartsWith("RUNDATE"))
                    {
                        // The run time is parsed as weekday, month name, day, time and year in the
                        // invariant culture; a mismatch throws out of this method and ends the RPT
                        // read through the caller's catch.
                        dt = DateTime.ParseExact(sValue, "ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
                        sSQLValue = dt.ToString();
                    }
                    else if (sField.ToUpper().StartsWith("ELAPSEDTIME"))
                    {
                        // Only a time of day is parsed, so the stored text carries the current
                        // date with it; dt.ToString uses the current culture.
                        dt = DateTime.ParseExact(sValue, "HH:mm:ss", CultureInfo.InvariantCulture);
                        sSQLValue = dt.ToString();
                    }
                    else if (sField.ToUpper().Contains("DATE"))
                    {
                        // Dates are tried first as MMM-dd-yyyy HH:mm:ss, then as MM/dd/yyyy
                        // HH:mm:ss. If both fail, the second exception leaves this method and ends
                        // reading of the whole RPT file through the catch in ReadSWMM5RPTFile.
                        try
                        {
                            dt = DateTime.ParseExact(sValue, "MMM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                        }catch
                        {
                            dt = DateTime.ParseExact(sValue, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                        }
                        sSQLValue = dt.ToString();
                    }
                    // The value goes in as a parameter, while the column name and file ID are
                    // concatenated into the SQL text.
                    sSQL += " WHERE FilenameID = " + iRPTFileNumber.ToString();
                    try
                    {
                        // Opens the connection again if needed before running the update.
                        SqlCommand command = new SqlCommand(sSQL, CONN);
                        command.Parameters.AddWithValue("@Value", sSQLValue);
                        if (CONN.State != ConnectionState.Open) { CONN.Open(); }
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Update failures are logged with the input line and statement, and the
                        // file continues with the next line.
                        LogError("Error", "AddRPTAnalysisOptionsRecord");
                        LogError(ex.Message, "AddRPTAnalysisOptionsRecord");
                        LogError("INP Line = '" + s, "AddRPTAnalysisOptionsRecord");
                        LogError("sSQL = '" + sSQL + "'", "AddRPTAnalysisOptionsRecord");
                    }
                }
            }
        }
        /// <summary>
        /// Buffers one node depth summary row. Each field is parsed on its own, so a missing or bad
        /// token leaves that field at its default of 0, empty or DateTime.MinValue without
        /// affecting the rest.
        /// </summary>
        private void AddRPTNodeDepthRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            // Tokens are read by position: 0 name, 1 type (skipped), 2 average depth, 3 maximum
            // depth, 4 maximum HGL, 5 day and 6 hh:mm of the maximum.
            List<string> args = Tokenize(s);
            // Lines with no tokens, for example those that are only a ';' comment, are skipped.
            if (args.Count > 0)
            {
                string JUNCTION = "";
                float AvgDepth = 0.0f;
                float MaxDepth = 0.0f;
                float MaxHGL = 0.0f;
                int MaxTimeD = 0;
                string MaxTimeHM = "";
                int iFilenameID = iRPTFileNumber;
                DateTime dt = DateTime.MinValue;
                // Indexing beyond the token count throws and is caught per field, so short lines
                // still produce a row.
                try { JUNCTION = args[0]; } catch { }
                try { AvgDepth = Convert.ToSingle(args[2]); } catch { }
                try { MaxDepth = Convert.ToSingle(args[3]); } catch { }
                try { MaxHGL = Convert.ToSingle(args[4]); } catch { }
                try { MaxTimeD = Convert.ToInt32(args[5]); } catch { }
                try { MaxTimeHM = args[6]; } catch { }
                // The peak moment is the start date plus the day count, formatted as MM/dd/yyyy
                // and joined with the hh:mm token, then parsed; e.g. day 2 and "14:30" give two
                // days after the start date at 14:30, whatever time of day the start date had.
                try { dt = StartDate.AddDays(Convert.ToInt32(args[5])); dt = Convert.ToDateTime(dt.ToString("MM/dd/yyyy ") + args[6]); }
                catch { }
                try
                {
                    LoadRPTNodeDepthSummaryRecord(JUNCTION, AvgDepth, MaxDepth, MaxHGL, MaxTimeD, MaxTimeHM, dt, iFilenameID);
                }
                catch (Exception ex)
                {
                    LogError("Error", "AddRPTNodeDepthRecord");
                    LogError(ex.Message, "AddRPTNodeDepthRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTNodeDepthRecord");
                }
            }
        }

        /// <summary>
        /// Buffers one link flow summary row. Token 0 is the name, 1 is skipped, 2 is the maximum
        /// flow, 3 and 4 the day and hh:mm of the peak, 5 the maximum velocity, and 6 and 7 the two
        /// Max_Des values; the length factor, instability index and critical time step are stored
        /// as 0.
        /// </summary>
        private void AddRPTConduitFlowRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            List<string> args = Tokenize(s);
            if (args.Count > 0)
            {
                string CONDUIT = "";
                float fFlow = 0.0f;
                int MaxTimeD = 0;
                string MaxTimeHM = "";
                DateTime dt = DateTime.MinValue;
                float MaxVel = 0.0f;
                float Max_Des = 0.0f;
                float Max_Des_D = 0.0f;
                float iLngFact = 0.0f;
                float iFlow_Inst_idx = 0.0f;
                float iCrit = 0.0f;
                int iFilenameID = iRPTFileNumber;
                try { CONDUIT = args[0]; } catch { }
                // Each token is parsed separately; a bad value leaves only that field at zero.
                try { fFlow = Convert.ToSingle(args[2]); } catch { }
                try { MaxTimeD = Convert.ToInt32(args[3]); } catch { }
                try { MaxTimeHM = args[4]; } catch { }
                try { MaxVel = Convert.ToSingle(args[5]); } catch { }
                try { Max_Des = Convert.ToSingle(args[6]); } catch { }
                try { Max_Des_D = Convert.ToSingle(args[7]); } catch { }
                // Uses the already parsed day and time, so a bad day token falls back to day 0,
                // the start date itself.
                try { dt = StartDate.AddDays(MaxTimeD); dt = Convert.ToDateTime(dt.ToString("MM/dd/yyyy ") + MaxTimeHM); }
                catch { }
                try
                {
                    // Rows go to the buffer, which is flushed when full or by FlushBuffer after
                    // the file.
                    LoadRPTLinkFlowSummaryRecord(CONDUIT, fFlow, MaxTimeD, MaxTimeHM, dt, MaxVel, Max_Des, Max_Des_D, iLngFact, iFlow_Inst_idx, iCrit, iFilenameID);
                }
                catch (Exception ex)
                {
                    LogError("Error", "AddRPTConduitFlowRecord");
                    LogError(ex.Message, "AddRPTConduitFlowRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTConduitFlowRecord");
                }
            }
        }

        /// <summary>
        /// Inserts one node surcharge row directly, passing tokens 0 to 4 as text parameters.
        /// Indexing happens before the try, so a line with fewer than five tokens throws out of
        /// this method and ends the RPT read through the caller's catch.
        /// </summary>
        private void AddRPTNodeSurchargeRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            List<string> args = Tokenize(s);
            if (args.Count > 0)
            {
                string sSQL = "Insert into [Model_RPT_NodeSurchargeSummary]";
                sSQL += " (Junction, Type, Surcharged_Hrs, MaxHtAboveCrown_Ft, MinDepthBelowRim_Ft, FilenameID) values (";
                sSQL += "@Junction";
                sSQL += ", @Type";
                sSQL += ", @Surcharged_Hrs";
                sSQL += ", @MaxHtAboveCrown_Ft";
                sSQL += ", @MinDepthBelowRim_Ft";
                // The file ID is concatenated into the statement; the row values are parameters.
                sSQL += ", " + iRPTFileNumber.ToString();
                sSQL += ")";
                SqlCommand command = new SqlCommand(sSQL, CONN);
                // Values are passed as strings, leaving their conversion to the server.
                command.Parameters.AddWithValue("@Junction", args[0]);
                command.Parameters.AddWithValue("@Type", args[1]);
                command.Parameters.AddWithValue("@Surcharged_Hrs", args[2]);
                command.Parameters.AddWithValue("@MaxHtAboveCrown_Ft", args[3]);
                command.Parameters.AddWithValue("@MinDepthBelowRim_Ft", args[4]);
                try
                {
                    if (CONN.State != ConnectionState.Open) { CONN.Open(); }
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogError("Error", "AddRPTNodeSurchargeRecord");
                    LogError(ex.Message, "AddRPTNodeSurchargeRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTNodeSurchargeRecord");
                    LogError("sSQL = '" + sSQL + "'", "AddRPTNodeSurchargeRecord");
                }
            }
        }

        /// <summary>
        /// Inserts one conduit surcharge row from tokens 0 to 5, all as text; a line with fewer
        /// than six tokens throws before the try, as in the node surcharge handler.
        /// </summary>
        private void AddRPTConduitSurchargeRecord(SqlConnection CONN, int iRPTFileNumber, string s)
        {
            List<string> args = Tokenize(s);
            if (args.Count > 0)
            {
                string sSQL = "Insert into [Model_RPT_ConduitSurchargeSummary]";
                sSQL += " (Conduit,FullBothEnds_Hrs,FullUpstream_Hrs,FullDownstream_Hrs,AboveFullFlow_Hrs,CapLimited_Hrs,FilenameID) values(";
                sSQL += "@Conduit";
                sSQL += ", @FullBothEnds_Hrs";
                sSQL += ", @FullUpstream_Hrs";
                sSQL += ", @FullDownstream_Hrs";
                sSQL += ", @AboveFullFlow_Hrs";
                sSQL += ", @CapLimited_Hrs";
                sSQL += ", " + iRPTFileNumber.ToString();
                sSQL += ")";
                SqlCommand command = new SqlCommand(sSQL, CONN);
                command.Parameters.AddWithValue("@Conduit", args[0]);
                command.Parameters.AddWithValue("@FullBothEnds_Hrs", args[1]);
                command.Parameters.AddWithValue("@FullUpstream_Hrs", args[2]);
                command.Parameters.AddWithValue("@FullDownstream_Hrs", args[3]);
                command.Parameters.AddWithValue("@AboveFullFlow_Hrs", args[4]);
                command.Parameters.AddWithValue("@CapLimited_Hrs", args[5]);
                try
                {
                    if (CONN.State != ConnectionState.Open) { CONN.Open(); }
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogError("Error", "AddRPTConduitSurchargeRecord");
                    LogError(ex.Message, "AddRPTConduitSurchargeRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTConduitSurchargeRecord");
                    LogError(ex.Message, "AddRPTConduitSurchargeRecord");
                    LogError("sSQL = '" + sSQL + "'", "AddRPTConduitSurchargeRecord");
                }
            }
        }

        /// <summary>
        /// Inserts one node flooding row from tokens 0 to 6. The day token is converted before the
        /// try, so a non-numeric or missing value throws out to the caller and ends the RPT read.
        /// </summary>
        private void AddRPTNodeFloodingRecord(SqlConnection CONN, int iRPTFileNumber, DateTime StartDate, string s)
        {
            List<string> args = Tokenize(s);
            if (args.Count > 0)
            {
                string sSQL = "Insert into [Model_RPT_NodeFloodingSummary]";
                sSQL += " (Junction, Flooded_Hrs, MaxRate_MGD, MaxOccur_Day, MaxOccur_Time, MaxOccur_DayTime, TotalVol_Gal, MaxPonded_Ft, FilenameID) values(";
                sSQL += "@Junction";
                sSQL += ", @Flooded_Hrs";
                sSQL += ", @MaxRate_MGD";
                sSQL += ", @MaxOccur_Day";
                sSQL += ", @MaxOccur_Time";
                // The day count is added to the start date here, so a bad day token fails before
                // any parameter is built.
                DateTime dt = StartDate.AddDays(Convert.ToInt32(args[3]));
                sSQL += ", @MaxOccur_DayTime";
                sSQL += ", @TotalVol_Gal";
                sSQL += ", @MaxPonded_Ft";
                sSQL += ", " + iRPTFileNumber.ToString();
                sSQL += ")";
                SqlCommand command = new SqlCommand(sSQL, CONN);
                command.Parameters.AddWithValue("@Junction", args[0]);
                command.Parameters.AddWithValue("@Flooded_Hrs", args[1]);
                command.Parameters.AddWithValue("@MaxRate_MGD", args[2]);
                command.Parameters.AddWithValue("@MaxOccur_Day", args[3]);
                command.Parameters.AddWithValue("@MaxOccur_Time", args[4]);
                // The peak moment text is the start date plus the day count in MM/dd/yyyy form
                // followed by the hh:mm token, e.g. day 1 with "03:15" gives the next day's date
                // then 03:15.
                command.Parameters.AddWithValue("@MaxOccur_DayTime", dt.ToString("MM/dd/yyyy ") + args[4]);
                command.Parameters.AddWithValue("@TotalVol_Gal", args[5]);
                command.Parameters.AddWithValue("@MaxPonded_Ft", args[6]);
                try
                {
                    if (CONN.State != ConnectionState.Open) { CONN.Open(); }
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogError("Error", "AddRPTNodeFloodingRecord");
                    LogError(ex.Message, "AddRPTNodeFloodingRecord");
                    LogError("INP Line = '" + s + "'", "AddRPTNodeFloodingRecord");
                    LogError(ex.Message, "AddRPTNodeFloodingRecord");
                    LogError("sSQL = '" + sSQL + "'", "AddRPTNodeFloodingRecord");
                }
            }
        }

        /// <summary>
        /// Splits a line on spaces, tabs, CR and LF, stopping at the first ';' even inside quotes;
        /// text in double quotes becomes one token without its quotes, e.g. "My Node" 2 ; note
        /// gives My Node and 2, and empty quotes give an empty token.
        /// </summary>
        public static List<string> Tokenize(string s)
        {
            List<string> tokens = new List<string>();
            int Count = 0;
            bool inToken = false, inQuote = false;
            int startIndex = 1;
            int tokenLength = 0;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                // Everything from the first ';' on is dropped; an open quote at that point is
                // closed by the end-of-line step below.
                if (ch == ';') // start of comment aborts token detection
                {
                    break;
                }
                // Separators inside quotes are kept as part of the quoted token.
                if ((isSeparator(ch) >-1) && (!inQuote)) // handle token separators
                {
                    if (inToken)
                    {
                        tokens.Add(s.Substring(startIndex,tokenLength));
                        inToken = false;
                        Count++;
                    }
                    continue;
                }
                // handle quotes
                if (ch == '"')
                {
                    // A quote directly after a token ends that token, e.g. ab"c d" gives ab and
                    // then c d.
                    if (inToken)
                    {
                        tokens.Add(s.Substring(startIndex, tokenLength));
                        inToken = false;
                        Count++;
                    }
                    // The closing quote emits the text between the quotes, which may be empty.
                    if (inQuote) // terminate quoted string
                    {
                        tokens.Add(s.Substring(startIndex, tokenLength));
                        inQuote = false;
                        Count++;
                    }
                    else
                    {
                        inQuote = true;
                        startIndex = i + 1;
                        tokenLength = 0;
                    }
                    continue;
                }
                // The first non-separator character outside quotes starts a token one character
                // long.
                if ((!inToken) && (!inQuote))
                {
                    inToken = true;
                    startIndex = i;
                    tokenLength = 1;
                    continue;
                }
                tokenLength++;
            }
            // A token or quoted text still open at end of line is emitted, so the last token needs
            // no trailing separator.
            if (inToken | inQuote) // finish last token
            {
                tokens.Add(s.Substring(startIndex, tokenLength));
                Count++;
            }
            return tokens;
        }
        /// <summary>
        /// Returns the position of c in the separator list, space 0, tab 1, CR 2 and LF 3, or -1,
        /// so any value above -1 means a separator.
        /// </summary>
        public static int isSeparator(char c)
        {
            char[] separators = new char[] { ' ', '\t', '\r', '\n' };
            int iReturn = -1;
            for (int i = 0; i < separators.Length; i++)
            {
                if (c == separators[i]) { iReturn = i; break; }
            }
            return iReturn;
        }

        /// <summary>
        /// True when s parses as a double under NumberStyles.Any with invariant formatting, e.g.
        /// "1,234.5" and "1e3" pass.
        /// </summary>
        public static bool IsNumeric(string s)
        {
            Double d;
            return Double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out d);
        }

        public void ClearModelDataForDates(DateTime dtStart, DateTime dtEnd)
        {
            string sDTstart = dtStart.ToString("MM/dd/yyyy");
            string sDTend = dtEnd.ToString("MM/dd/yyyy");
            string sSQLCon = "Delete from Model_ConduitHydrographs";
            sSQLCon += " where [DayTime] > " + sDTstart + " and [DayTime] <= " + sDTend;
            sSQLCon += " and FileNameID = ";
            string sSQLJun = "Delete from Model_JunctionHydrographs";
            sSQLJun += " where [DayTime] > " + sDTstart + " and [DayTime] <= " + sDTend;
            sSQLJun += " and FileNameID = ";
            string sSQLSub = "Delete from Model_SubcatchmentHydrographs";
            sSQLSub += " where [DayTime] > " + sDTstart + " and [DayTime] <= " + sDTend;
            sSQLSub += " and FileNameID = ";

            string[] arrFiles = sOUTFiles.Split('|');
            foreach (string s1 in arrFiles)
            {
            }
            string[] arrFilesRPT = sRPTFiles.Split('|');
            foreach (string s2 in arrFilesRPT)
            {
            }
        }
        /// <summary>
        /// Deletes stored rows for the files in sOUTFiles and sRPTFiles: three hydrograph tables
        /// per known OUT file ID, skipped when boRPTOnly is true, and six RPT tables per known RPT
        /// file ID; the file-name records themselves are kept. Errors are swallowed.
        /// </summary>
        public void ClearModelDataForResultsFile(bool boRPTOnly)
        {
            // Opens its own connection in CONN and closes it at the end, so a later Start must
            // open a new one.
            CONN = new SqlConnection(Global.SQLServerConnString);
		    CONN.Open();

            string sSQLCon = "Delete from Model_ConduitHydrographs ";
            sSQLCon += " where FileNameID = ";
            string sSQLJun = "Delete from Model_JunctionHydrographs ";
            sSQLJun += " where FileNameID = ";
            string sSQLSub = "Delete from Model_SubcatchmentHydrographs ";
            sSQLSub += " where FileNameID = ";

            string sSQLMisc = "Delete from [Model_RPT_Misc] where FileNameID = ";
            string sSQLLink = "Delete from [Model_RPT_LinkFlowSummary] where FileNameID = ";
            string sSQLCond = "Delete from [Model_RPT_ConduitSurchargeSummary] where FileNameID = ";
            string sSQLNode = "Delete from [Model_RPT_NodeDepthSummary] where FileNameID = ";
            string sSQLFlood = "Delete from [Model_RPT_NodeFloodingSummary] where FileNameID = ";
            string sSQLSurch = "Delete from [Model_RPT_NodeSurchargeSummary] where FileNameID = ";
            
            try
            { 
                if (!boRPTOnly)
                {
                    // Files with no record are skipped, including the empty piece after a trailing
                    // '|' unless some record has an empty name.
                    string[] arrFiles = sOUTFiles.Split('|');
                    foreach (string s1 in arrFiles)
                    {
                        int iFileNum = GetExistingOUTFileNumber(s1);
                        if (iFileNum > -1)
                        {
                            SQLServerAccess.ExecNonQuerySQLServer(sSQLCon + iFileNum.ToString(), CONN, true);
                            SQLServerAccess.ExecNonQuerySQLServer(sSQLJun + iFileNum.ToString(), CONN, true);
                            SQLServerAccess.ExecNonQuerySQLServer(sSQLSub + iFileNum.ToString(), CONN, true);
                        }
                    }
                }
                // RPT rows are cleared for every listed RPT file, even when boRPTOnly is false.
                string[] arrFilesRPT = sRPTFiles.Split('|');
                foreach (string s2 in arrFilesRPT)
                {
                    int iFileNum = GetExistingRPTFileNumber(s2);
                    if (iFileNum > -1)
                    {
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLMisc + iFileNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLLink + iFileNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLCond + iFileNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLNode + iFileNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLFlood + iFileNum.ToString(), CONN, true);
                        SQLServerAccess.ExecNonQuerySQLServer(sSQLSurch + iFileNum.ToString(), CONN, true);
                    }
                }
            }
            catch
            {                
            }
            finally
            {
                // The connection is closed whether or not a delete failed.
                CONN.Close();
            }
        }
    }
}

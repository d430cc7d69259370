/*
 * Builds SQL text for the report database, runs it, and returns row counts or DataTables; each
 * statement has an Access form and a SQL Server form, chosen by Global.UsingSQLServer. Every
 * public method writes its statement into the shared strSql field and then calls one of three
 * private executors, which bind that text to the reused oleCmd. Statistics are built in stages:
 * hydrograph and gage tables feed _ModelCondStats, _ModelJuncStats and _GageStats, which are
 * joined into ModGageConStats and ModGageJunStats and then exported to an Excel workbook. A second
 * chain turns outfall hydrographs into per-event and per-outfall overflow totals. The properties
 * must be set before each call, and the shared strSql and oleCmd mean one instance can run only
 * one statement at a time.
 */
using System;
using System.Collections.Generic;
using NetStorm.DataAccessLayer;
using NetStorm.FacadeObjects;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;

using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace NetStorm
{
    /// <summary>
    /// Each method overwrites strSql before it executes, so a statement lasts only until the next
    /// call on the same instance, and properties such as StormStart, Gageid or StrSWMMTableName
    /// must be set before the method that reads them.
    /// </summary>
    public class SWMMReporterQuery : DataAccess
    {
       
        #region CLASS_OLEDB

        /// <summary>
        /// A single command object is reused by every executor, which clears its parameters and
        /// resets its text before each run.
        /// </summary>
        OleDbCommand oleCmd = new OleDbCommand();
        /// <summary>
        /// Helper that binds text to oleCmd and runs it against a connection string. Each executor
        /// passes it either the SQL Server OLE DB string or DB_SWMMReporter.
        /// </summary>
        OleDBAccess ods = new OleDBAccess();

        #endregion

        #region Properties

        /// <summary>
        /// The statement text for the next execution. StrSql exposes the same field, and the
        /// executors read it through that property.
        /// </summary>
        private string strSql;
        private string strSWMMTableName;
        private string gageid;

        public string Junction { get; set; }
        public string StrSql
        {
            get { return strSql; }
            set { strSql = value; }
        }
        public string StrSWMMTableName
        {
            get { return strSWMMTableName; }
            set { strSWMMTableName = value; }
        }
        /// <summary>
        /// Table names handed to UpdateDataCmdDS. The getter creates a three-element array on first
        /// read, so that call never receives null, even after the setter has stored null.
        /// </summary>
        private string[] tblNameSHydrographs;
        public string[] TblNameSHydrographs
        {
            get
            {
                if (tblNameSHydrographs == null)
                {
                    tblNameSHydrographs = new string[3];
                }
                return tblNameSHydrographs;
            }
            set { tblNameSHydrographs = value; }
        }
        /// <summary>
        /// Factor applied to the summed conduit flow rate to produce the VolMG column of
        /// _ModelCondStats.
        /// </summary>
        public float CfsToMG { get; set; }
        public string Gageid
        {
            get { return gageid; }
            set { gageid = value; }
        }
        public string ElementType { get; set; }
        public string Storm { get; set; }
        public string ModelId { get; set; }
        public string StormStart { get; set; }
        public string StormEnd { get; set; }
        public string Query { get; set; }
        public double MinFlow { get; set; }
        /// <summary>
        /// Kept as text because it is pasted into SQL as is. SmoothHydroData also parses it with
        /// Convert.ToInt32, so it must hold a whole number of seconds.
        /// </summary>
        public string Interval_Sec { get; set; }
        public string RainGagenum { get; set; }

        /// <summary>
        /// Values that InsertUnitDefinition reads by key and that UpdateUnitDefinition binds to its
        /// @ parameters. A missing required key throws KeyNotFoundException before any SQL runs.
        /// </summary>
        public Dictionary<string, string> DictionaryParams { get; set; }
        /// <summary>
        /// One-shot flag. Both non-query executors reset it to false in their finally blocks, so it
        /// must be set again before every parameterized call.
        /// </summary>
        public bool IsParameterizedQuery { get; set; }

        public string GageFlowUnit { get; set; }
        public double GageFlowToMGD { get; set; }
        public double GageDepthToFeet { get; set; }
        public double GageDepthOffset { get; set; }
        public double GageStatsFlowRate { get; set; }
        public double GageDataTable { get; set; }
        public double ReportYears { get; set; }

        #endregion

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted literal; for example,
        /// O'Neil becomes O''Neil. Null is returned as null and concatenates as empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Adds one row that holds only the Junction name; every other column of the junction
        /// hydrograph table is left at its default.
        /// </summary>
        public int InsertJunctionHydro()
        {
            strSql = "INSERT INTO " + Global.SWMMTableJunctionHydrographs
                            + " ([Junction])  VALUES ('" + SqlText(Junction) + "')";
            return ExecuteNonQuery();

        }


        /// <summary>
        /// For each storm, keeps the hydrograph rows whose DayTime falls between the storm's start
        /// and end. The Storms table is cross joined, so the BETWEEN test acts as the join. Rows
        /// are grouped by conduit, file and storm. For example, flows of 10 and 20 with CfsToMG
        /// 0.01 give VolMG 0.3, and with GageStatsFlowRate 1 they give MaxFlowRate 20.
        /// </summary>
        public int InsertIntoModelCondStatsFromCondHyd()
        {
            strSql = "INSERT INTO _ModelCondStats SELECT Storm, Conduit, max(FlowRate) * " + GageStatsFlowRate.ToString() + " AS MaxFlowRate, sum(flowrate) *" + CfsToMG.ToString() + " AS VolMG, max(Velocity) as MaxVelocity, max(Depth) as MaxCDepth, FileName FROM " + Global.SWMMTableConduitHydrographs + " , Storms WHERE DayTime between StormStart and StormEnd AND Storms.Plot = TRUE GROUP BY Conduit, FileName, Storm ";
            if (Global.UsingSQLServer)
            {
                // SQL Server stores name IDs in hydrograph rows, so the text joins Model_FileNames
                // and Model_ConduitNames to recover Conduit and FileName. Plot is compared with 1
                // instead of TRUE.
                strSql = "INSERT INTO _ModelCondStats SELECT Storm, Conduit, max(FlowRate) * " + GageStatsFlowRate.ToString() + " AS MaxFlowRate, sum(flowrate) *" + CfsToMG.ToString() + " AS VolMG, max(Velocity) as MaxVelocity, max(Depth) as MaxCDepth, FileName FROM (" + Global.SWMMTableConduitHydrographs + " a inner join Model_FileNames b on a.FileNameID = b.FileNameID) inner join Model_ConduitNames c on a.ConduitID = c.ConduitID, Model_Storms WHERE DayTime between StormStart and StormEnd AND Model_Storms.Plot = 1 GROUP BY Conduit, FileName, Storm ";
            }

            return ExecuteNonQuery();
        }

        /// <summary>
        /// Junction counterpart of the conduit statistics. Only the maximum depth per junction,
        /// file and plotted storm is kept.
        /// </summary>
        public int InsertIntoModelJuncStatsFromJuncHyd()
        {
            strSql = "INSERT INTO _ModelJuncStats SELECT Storm, Junction, max(Depth) AS MaxDepth, FileName FROM " + Global.SWMMTableJunctionHydrographs + " , Storms WHERE DayTime between StormStart and StormEnd AND Storms.Plot = TRUE GROUP BY Junction,FileName, Storm ";
            if (Global.UsingSQLServer)
            {
                strSql = "INSERT INTO _ModelJuncStats SELECT Storm, Junction, max(Depth) AS MaxDepth, FileName FROM (" + Global.SWMMTableJunctionHydrographs + " a inner join Model_FileNames b on a.FileNameID = b.FileNameID) inner join Model_JunctionNames c on a.JunctionID = c.JunctionID, Model_Storms WHERE DayTime between StormStart and StormEnd AND Model_Storms.Plot = 1 GROUP BY Junction, FileName, Storm ";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Same aggregation over the smoothed conduit table. The Access text has no Plot condition
        /// and so covers every storm, while the SQL Server text keeps only storms with Plot = 1.
        /// </summary>
        public int InsertIntoModelCondStatsFromCondSmooth()
        {
           strSql = "INSERT INTO _ModelCondStats SELECT Storm, Conduit, max(FlowRate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,sum(flowrate)*" + CfsToMG.ToString() + " AS VolMG, max(Velocity) as MaxVelocity, max(Depth) as MaxCDepth, FileName FROM " + Global.SWMMTable_ConduitSmooth + " , storms WHERE DayTime between StormStart and StormEnd GROUP BY Conduit, FileName, Storm ";
            if (Global.UsingSQLServer)
            {
                strSql = "INSERT INTO _ModelCondStats SELECT Storm, Conduit, max(FlowRate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,sum(flowrate)*" + CfsToMG.ToString() + " AS VolMG, max(Velocity) as MaxVelocity, max(Depth) as MaxCDepth, FileName FROM (" + Global.SWMMTable_ConduitSmooth + " a inner join Model_FileNames b on a.FileNameID = b.FileNameID) inner join Model_ConduitNames c on a.ConduitID = c.ConduitID, [Model_Storms] WHERE DayTime between StormStart and StormEnd AND Model_Storms.Plot = 1 GROUP BY Conduit, FileName, Storm ";
                strSql = SQLServerAccess.FixTrue(strSql);
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Smoothed junction depths per storm. Neither branch filters on Plot, so every storm in
        /// the storms table contributes rows.
        /// </summary>
        public int InsertIntoModelJuncStatsFromJuncSmooth()
        {
            strSql = "INSERT INTO _ModelJuncStats SELECT Storm, Junction, max(Depth) AS MaxDepth, FileName  FROM " + Global.SWMMTable_JunctionSmooth + " , Storms  WHERE DayTime between StormStart and StormEnd  GROUP BY Junction, FileName, Storm ";
            if (Global.UsingSQLServer)
            {
                strSql = "INSERT INTO _ModelJuncStats SELECT Storm, Junction, max(Depth) AS MaxDepth, FileName  FROM (" + Global.SWMMTable_JunctionSmooth + " a inner join Model_FileNames b on a.FileNameID = b.FileNameID) inner join Model_JunctionNames c on a.JunctionID = c.JunctionID , Model_Storms  WHERE DayTime between StormStart and StormEnd  GROUP BY Junction, FileName, Storm ";
                strSql = SQLServerAccess.FixTrue(strSql);
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Reads strTableName into a DataTable, opens scatter_plots.xlsm through Excel interop and
        /// rewrites strSheetName: it clears the old data block, writes a header row and the values,
        /// then copies the formula row beside the data down to the last data row and saves. It
        /// returns -1 only when the sheet cannot be found; success and a missing workbook both
        /// return 0.
        /// </summary>
        public int transferToScatterPlotExcel(string strDirectoryName, string strTableName, string strSheetName)
        {
            string strExcelFile = strDirectoryName + @"\scatter_plots.xlsm";
            int iReturnValue = 0;
            if (File.Exists(strExcelFile) == true)
            {
                DataTable dt = new DataTable();
                // Rows are sorted by gage and storm, so the sheet lists each gage's storms
                // together.
                strSql = "SELECT * FROM " + strTableName + " ORDER BY Gagenum, storm";
                if (Global.UsingSQLServer)
                {
                    dt = SQLServerAccess.SqlDT(strSql);
                }
                else
                {
                    dt = ExecuteDataCmd();
                }

                //Create COM Objects. Full path is required for the File.
                Excel.Application excel = new Excel.ApplicationClass();
                // Workbooks.Open has fourteen optional parameters after the path, and each one is
                // filled with Missing.Value.
                Excel.Workbook wb = excel.Workbooks.Open(strExcelFile, Missing.Value, Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,
                    Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value);
                Excel.Worksheet ws = null;
                Excel.Range rg = null;
                try
                {
                    // An unknown sheet name makes the Sheets indexer throw. The early return still
                    // passes through the outer finally, which releases the COM references.
                    try
                    {
                        ws = (Excel.Worksheet)wb.Sheets[strSheetName];
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, "Could not find ModGageCon or ModGageJun sheet");
                        return -1;
                    }
                    if (ws == null)
                    {
                        MessageBox.Show("Could not find ModGageCon or ModGageJun sheets", "Fatal");
                        return -1;
                    }
                    object missing = System.Reflection.Missing.Value;
                    ws.Select(Type.Missing);

                    // Turns off Excel prompts so that clearing, copying and saving run without
                    // dialogs waiting for a user.
                    excel.DisplayAlerts = false;

                    //Editing Header
                    string[] strHeader = new string[dt.Columns.Count];
                    int kk = 0;
                    foreach (DataColumn dc in dt.Columns)
                        strHeader[kk++] = dc.ColumnName;
                    // Column letter found by counting from 'A' (65). For example, 14 columns give
                    // 65 + 13 = 78, which is 'N'.
                    char lastCol = (char)(65 + dt.Columns.Count - 1);
                    // The used-range row count sets how far down the clear reaches, so rows left
                    // by an earlier, longer export are removed as well.
                    int nRowCount = ws.UsedRange.Rows.Count;
                    int colCount = ws.UsedRange.Columns.Count;
                    rg = ws.get_Range("A1", lastCol.ToString() + nRowCount.ToString());
                    // Only columns A through lastCol are cleared, so the formula columns to the
                    // right of the data survive.
                    rg.Clear();
                    // Assigning a one-dimensional array to a one-row range fills its cells from
                    // left to right with the column names.
                    ws.get_Range("A1", lastCol + "1").Value2 = strHeader; 
                    ws.get_Range("A1", lastCol + "1").Font.Bold = true;
                    ws.get_Range("A1", lastCol + "1").VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;

                    // Excel cells are 1-based and row 1 holds the header, so data row 0 goes to
                    // sheet row 2 and column 0 goes to column 1.
                    for (int row = 0; row < dt.Rows.Count; row++)
                    {
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            // Each value is written as its ToString text, not as a typed value.
                            string strVal = dt.Rows[row].ItemArray[col].ToString();
                            ws.Cells[row + 2, col + 1] = strVal;
                        }
                    }
                    //Copy the Second row Formula
                    char copyfirstCol = (char)(65 + dt.Columns.Count + 1);
                    char copylastCol = (char)(65 + dt.Columns.Count + 11);
                    rg = ws.get_Range(copyfirstCol + "2", copylastCol + "2");
                    // Row 2 holds the formulas; copying them to rows 3 through Rows.Count + 1
                    // gives each written data row its own copy.
                    rg.Copy(ws.get_Range(copyfirstCol + "3", copylastCol.ToString() + (dt.Rows.Count + 1).ToString()));
                    excel.DisplayAlerts = false;
                    // Saves before closing; Close(true) also asks Excel to save changes, and Quit
                    // ends the Excel process that this method started.
                    wb.Save();
                    wb.Close(true, missing, missing);
                    excel.Quit();
                }
                finally
                {
                    // References are released in the reverse order of creation: sheet first, then
                    // workbook, then application.
                    releaseObject(ws);
                    releaseObject(wb);
                    releaseObject(excel);
                }

            }
            else
            {
                // When the workbook is missing, only a message is shown; no table is read and the
                // method returns 0.
                MessageBox.Show(strExcelFile + " does not exists. Copy Scatter_plots.xlsm from Program Files/NetSTORM/AppData folder to "
                    + Path.GetDirectoryName(strExcelFile) 
                    + " to automatically fill in Model vs Gage stats. Otherwise you can do the same step manually by copying the tables ModGageCon and ModGageJun from the CSReporter tables to corresponding spreadsheet tabs, before creating scatter plots.");
            }
            return iReturnValue;
        }

        /// <summary>
        /// Exports conduit and then junction statistics into same-named sheets of the workbook
        /// beside the report database. The second result overwrites iRet, so the return value
        /// reflects only the junction export.
        /// </summary>
        public int InsertIntoModGage()
        {
            int iRet = -1;
            iRet = transferToScatterPlotExcel(Path.GetDirectoryName(Global.DB_SWMMReport), "ModGageConStats", "ModGageConStats");
            if (iRet == -1)
                MessageBox.Show("ModGageConStats table transfer failed. Check the CSReporter accdb and Scatter_plot.xlsm files.");

            iRet = transferToScatterPlotExcel(Path.GetDirectoryName(Global.DB_SWMMReport), "ModGageJunStats", "ModGageJunStats");
            if (iRet == -1)
                MessageBox.Show("ModGageJunStats table transfer failed. Check the CSReporter accdb and Scatter_plot.xlsm files.");

            return iRet;
        }

        //Properly release the COM object
        private void releaseObject(object obj)
        {
            // ReleaseComObject drops this runtime wrapper's reference. GC.Collect in the finally
            // runs after every release, whether or not the release threw.
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Exception Occured while releasing object " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// One row per gage and storm from raw gage data within the storm window. VolMG multiplies
        /// the summed flow by GageFlowToMGD and the interval, then divides by 1440; for example, a
        /// sum of 100, factor 1 and interval 15 give 1500 / 1440 ≈ 1.042. MaxDepth adds the largest
        /// Offset to the scaled peak water level.
        /// </summary>
        public int InsertIntoGageStatsFromGageData()
        {
            strSql = " INSERT INTO _GageStats ";
            strSql = strSql + " SELECT storm, gagedata.gagenum, max(Flowrate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,";
            strSql = strSql + " sum(Flowrate) *" + GageFlowToMGD.ToString() + " * First([Interval])/1440 AS VolMG, ";
            strSql = strSql + " (max(WaterLevel) *" + GageDepthToFeet.ToString() + "+ max(Offset)) AS MaxDepth, max(ftpersec) AS maxfps ";
            strSql += " FROM storms, gagedata INNER JOIN gages ON gagedata.gagenum = gages.gagenum ";
            strSql += " WHERE (datetime between stormstart and stormend) GROUP BY gagedata.gagenum, storm ";
            if (Global.UsingSQLServer)
            {
                strSql = " INSERT INTO _GageStats ";
                strSql = strSql + " SELECT Storm, Observed_Gages.GageName, Max(Flowrate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,";
                // SQL Server has no First aggregate, so Min([Interval]) takes its place; the two
                // agree when a gage has one interval value per storm.
                strSql = strSql + " Sum(Flowrate) *" + GageFlowToMGD.ToString() + " * Min([Interval])/1440 AS VolMG, ";
                strSql = strSql + " (Max(WaterLevel) *" + GageDepthToFeet.ToString() + "+ max(Offset)) AS MaxDepth, ";
                strSql += " Max(ftpersec) AS Maxfps ";
                strSql += " FROM Model_Storms, Observed_Gagedata ";
                strSql += " INNER JOIN Observed_Gages ON Observed_Gagedata.GageID = Observed_Gages.GageID ";
                strSql += " WHERE ([DateTime] BETWEEN Stormstart and Stormend) ";
                strSql += " GROUP BY Observed_Gages.GageName, Model_Storms.Storm ";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Same gage aggregation, reading the smoothed gage table instead of raw gage data. On SQL
        /// Server the rows come from Observed_Smooth_GageData, grouped by gage name.
        /// </summary>
        public int InsertIntoGageStatsFromGageSmooth()
        {
            strSql = "";
            strSql = " INSERT INTO _GageStats ";
            strSql = strSql + " SELECT storm, [_GageSmooth].gagenum, max(Flowrate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,";
            strSql = strSql + " sum(Flowrate) *" + GageFlowToMGD.ToString() + " * First([Interval])/1440 AS VolMG, ";
            strSql = strSql + " (max(WaterLevel) *" + GageDepthToFeet.ToString() + "+ max(Offset)) AS MaxDepth, max(ftpersec) AS maxfps ";
            strSql += " FROM storms, [_GageSmooth] INNER JOIN gages ON [_GageSmooth].gagenum = gages.gagenum ";
            strSql += " WHERE (datetime between stormstart and stormend) GROUP BY [_GageSmooth].gagenum, storm ";
            if (Global.UsingSQLServer)
            {
                strSql = " INSERT INTO _GageStats ";
                strSql = strSql + " SELECT Storm, [Observed_Gages].GageName, Max(Flowrate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,";
                strSql = strSql + " Sum(Flowrate) *" + GageFlowToMGD.ToString() + " * Min([Interval])/1440 AS VolMG, ";
                strSql = strSql + " (Max(WaterLevel) *" + GageDepthToFeet.ToString() + "+ max(Offset)) AS MaxDepth, ";
                strSql += " Max(ftpersec) AS Maxfps ";
                strSql += " FROM [Model_Storms], ([Observed_Smooth_GageData] ";
                strSql += " INNER JOIN [Observed_Gages] ON [Observed_Smooth_GageData].GageID = [Observed_Gages].GageID) ";
                strSql += " WHERE ([DateTime] BETWEEN Stormstart and Stormend) ";
                strSql += " GROUP BY [Observed_Gages].GageName, Storm ";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Pairs model conduit statistics with gage statistics for the same storm, linking them
        /// through the gage's conduit and gage number. Every model file for that conduit yields its
        /// own row. The Access text also copies pipe crown and sediment depths from Gages.
        /// </summary>
        public int InsertTableModGageConStats()
        {
            strSql = " INSERT INTO ModGageConStats ";
            strSql += " SELECT Gages.Gagenum, [_Gagestats].Storm, Gages.Station, ";
            strSql += " [_ModelCondStats].VolMG AS ModMG, [_gagestats].VolMG AS GageMG, [_ModelCondStats].MaxFlowRate AS ModFlowRate, ";
            strSql += " [_gagestats].MaxFlowRate AS GageFlowRate, [_ModelCondStats].MaxVelocity AS ModVel, [_gagestats].maxfps AS GageVel, ";
            strSql += " [_ModelCondStats].MaxCDepth AS ModCDepth, [_gagestats].MaxDepth AS GageDepth, [_ModelCondStats].FileName AS FileName, Gages.ConduitDepth as PipeCrownDepth, Gages.SedimentDepth as SedimentDepth ";
            strSql += " FROM gages, storms, _ModelCondStats, _gagestats ";
            strSql += " WHERE (";
            strSql += " ([_ModelCondStats].conduit=[gages].[conduit]) ";
            strSql += " AND ";
            strSql += " ([_gagestats].gagenum=[gages].[gagenum]) ";
            strSql += " AND ";
            strSql += " ([_ModelCondStats].storm=[_gagestats].[storm]) ";
            strSql += " AND ";
            strSql += " ([_ModelCondStats].storm=[storms].[storm])";
            strSql += ") ";
            strSql += " ORDER BY gages.Gagenum, [_ModelCondStats].FileName";
            if (Global.UsingSQLServer)
            {
                string strEx = "_ModelCondStats";
                // The SQL Server form names its target columns and fills only twelve of them; pipe
                // crown and sediment depths are not copied.
                strSql = "INSERT INTO " + Global.SWMMModGageConStats + " ";
                strSql += "(Gagenum, Filename, Storm, Station, ModMG, GageMG, ModFlowRate, GageFlowRate, ModVel,GageVel, ModCDepth, GageDepth) ";
                strSql += "SELECT Observed_Gages.GageName, ";
                strSql += "[" + strEx + "].FileName, ";

                strSql += "[_GageStats].Storm, ";
                strSql += "Observed_Gages.Station, ";
                strSql += "[" + strEx + "].VolMG, ";
                strSql += "[_GageStats].VolMG, ";
                strSql += "[" + strEx + "].MaxFlowRate, ";
                strSql += "[_GageStats].MaxFlowRate, ";
                strSql += "[" + strEx + "].MaxVelocity, ";
                strSql += "[_GageStats].maxfps, ";
                strSql += "[" + strEx + "].MaxCDepth, ";
                strSql += "[_GageStats].MaxDepth ";
                strSql += "FROM Observed_Gages, Model_Storms, " + strEx + ", ";
                strSql += "_GageStats WHERE (([" + strEx + "].Conduit=[Observed_Gages].[Conduit]) ";
                strSql += "AND  ([_GageStats].Gagenum=[Observed_Gages].[GageName]) ";
                strSql += "AND ([" + strEx + "].storm=[_GageStats].[storm]) ";
                strSql += "And  ([" + strEx + "].storm=[Model_Storms].[Storm])) ";
                strSql += "ORDER BY Observed_Gages.GageName, [" + strEx + "].FileName ";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Junction counterpart: for each gage, model junction depth is paired with gage depth for
        /// the same storm and model file.
        /// </summary>
        public int InsertTableModGageJunStats()
        {
            strSql = " INSERT INTO ModGageJunStats SELECT Gages.Gagenum, [_gagestats].storm, [_ModelJuncStats].MaxDepth AS ModDepth, [_gagestats].MaxDepth AS GageDepth,  [_ModelJuncStats].FileName AS FileName, Gages.ConduitDepth as PipeCrownDepth, Gages.SedimentDepth as SedimentDepth FROM gages, storms, _gagestats, _ModelJuncStats WHERE (([_ModelJuncStats].Junction=[gages].[junction]) AND ([_gagestats].gagenum=[gages].[gagenum]) AND ([_ModelJuncStats].Storm=[_gagestats].[storm]) AND ([_ModelJuncStats].Storm=[storms].[storm])) ORDER BY gages.Gagenum, [_ModelJuncStats].FileName";
            if (Global.UsingSQLServer)
            {
                string strEx = "_ModelJuncStats";
                strSql = " INSERT INTO " + Global.SWMMModGageJunStats + " ";
                strSql += " (Gagenum, FileName, Storm, ModDepth, GageDepth) ";
                strSql += " SELECT Observed_Gages.GageName, ";
                strSql += " [" + strEx + "].FileName, ";
                strSql += " [_GageStats].Storm, ";
                strSql += " [" + strEx + "].MaxDepth, ";
                strSql += " [_GageStats].MaxDepth ";
                strSql += " FROM Observed_Gages, Model_Storms, _GageStats, " + strEx + " ";
                strSql += " WHERE (([" + strEx + "].Junction=[Observed_Gages].[Junction]) ";
                strSql += " AND ([_GageStats].gagenum=[Observed_Gages].[GageName]) ";
                strSql += " AND ([" + strEx + "].Storm=[_GageStats].[Storm]) ";
                strSql += " And ([" + strEx + "].Storm=[Model_Storms].[Storm]))";
                strSql += " ORDER BY Observed_Gages.GageName, [" + strEx + "].FileName";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Builds _OutfallHydrographs: hydrograph rows are mapped to outfalls through STRUCIDS,
        /// filtered, and summed per outfall and time step, taking the maximum depth. A row is kept
        /// when its signed flow reaches Minflow or its depth reaches MinDepth.
        /// </summary>
        public int Append_OutfallHydrographs(double Minflow, double MinDepth)
        {
            int iReturn = 0;
            if (Global.UsingSQLServer)
            {
                string strInsert = "INSERT INTO _OutfallHydrographs (Outfall, DayTime, FlowRate, Depth) ";

                // UsePositiveFlow*2 - 1 maps 1 to +1 and 0 to -1. A flow of 5 with UsePositiveFlow
                // 0 therefore counts as -5 in the sum and in the Minflow test.
                strSql = " SELECT NPDES, DayTime, Sum(Flowrate*(UsePositiveFlow*2 - 1)), Max(Depth) ";
                strSql += " FROM (" + Global.SWMMTableConduitHydrographs;
                strSql += " INNER JOIN Model_ConduitNames";
                strSql += " ON " + Global.SWMMTableConduitHydrographs + ".ConduitID = Model_ConduitNames.ConduitID) ";
                strSql += " INNER JOIN STRUCIDS ON Model_ConduitNames.Conduit = STRUCIDS.STRUCNAME ";
                strSql += " WHERE Flowrate*(UsePositiveFlow*2 - 1) >= " + Minflow.ToString() + " OR Depth >= " + MinDepth.ToString();
                strSql += " GROUP BY NPDES, DayTime ";
                strSql += " ORDER BY NPDES, DayTime ";
                strSql = strInsert + strSql;
                iReturn = ExecuteNonQuery();

                strSql = " SELECT NPDES, DayTime, Sum(Inflow*(UsePositiveFlow*2 - 1)), Max(Depth) ";
                strSql += " FROM (" + Global.SWMMTableJunctionHydrographs;
                strSql += " INNER JOIN Model_JunctionNames";
                strSql += " ON " + Global.SWMMTableJunctionHydrographs + ".JunctionID = Model_JunctionNames.JunctionID) ";
                strSql += " INNER JOIN STRUCIDS ON Model_JunctionNames.Junction = STRUCIDS.STRUCNAME ";
                strSql += " WHERE Inflow*(UsePositiveFlow*2 - 1) >= " + Minflow.ToString() + " OR Depth >= " + MinDepth.ToString();
                strSql += " GROUP BY NPDES, DayTime ";
                strSql += " ORDER BY NPDES, DayTime ";
                strSql = strInsert + strSql;
                // Conduit rows and junction rows are inserted by two separate statements, and
                // their row counts are added together.
                return iReturn + ExecuteNonQuery();
            }
            else
            {
                // Schema adjustments whose errors are ignored, so a Depth column that already
                // exists, or an Outfall column that is already wide enough, does not stop the
                // insert.
                strSql = "ALTER TABLE [_OutfallHydrographs] ADD COLUMN Depth Double";
                ExecuteNonQuery_ReturningMinusOneOnError();

                strSql = "ALTER TABLE [_OutfallHydrographs] ALTER COLUMN Outfall Text(255)";
                ExecuteNonQuery_ReturningMinusOneOnError();

                string sModConHyd = "";
                // A value of 9999 switches off a source: a Minflow of 9999 leaves out the conduit
                // subquery, and a MinDepth of 9999 leaves out the junction subquery.
                if (Minflow != 9999)
                {
                    sModConHyd = " (SELECT DayTime, Flowrate*IIf(UsePositiveFlow,1,-1) as [Flow], Depth,  NPDES  FROM [Conduit Hydrographs] INNER JOIN STRUCIDS " +
                        " ON [Conduit Hydrographs].Conduit = STRUCIDS.STRUCNAME) ";
                }

                string sModJunHyd = "";
                if (MinDepth != 9999)
                {
                    sModJunHyd = " (SELECT DayTime, Inflow*IIf(UsePositiveFlow,1,-1) as [Flow], Depth, NPDES  FROM [junction Hydrographs] INNER JOIN STRUCIDS " +
                                    " ON [junction Hydrographs].junction = STRUCIDS.STRUCNAME) ";
                }

                string sUnion = "";
                // UNION joins the two subqueries only when both are present; otherwise the FROM
                // clause holds the one remaining subquery.
                if (Minflow != 9999 && MinDepth != 9999)
                    sUnion = " UNION ";

                strSql = "INSERT INTO _OutfallHydrographs (Outfall, DayTime, FlowRate, Depth)  SELECT NPDES, DayTime, " +
                "Sum(Flow), max(Depth) " +
                "FROM " + sModConHyd + sUnion + sModJunHyd +
                " WHERE Flow >= " + Minflow.ToString() + " OR Depth >= " + MinDepth.ToString() +
                 " GROUP BY NPDES, DayTime " +
                "ORDER BY NPDES, DayTime";

                return ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Totals per outfall and event from _OutfallHydrographs rows with Event &gt; 0. VolMG
        /// converts cubic feet to million gallons (1728 cubic inches per cubic foot, 231 per
        /// gallon). For example, a flow sum of 100 at 300 s is 30000 ft³, which gives 0.224 MG.
        /// Hours counts steps: 12 rows at 300 s give 1 hour.
        /// </summary>
        public int InsertIntoModelOutfallStatsByFlow(string strUnits)
        {
            // When the units are not cfs, QMax is divided by 1.547, the number of cfs in one
            // million gallons per day, so it is reported in MGD.
            strSql = " INSERT INTO _ModelOutfallStatsByFlow " +
                        " ([StormStart], [Outfall], [Event], [VolMG], [QMax], [Hours]) " +
                      " SELECT First(DayTime) as StormStart, Outfall, Event, " +
                            " Round(Sum(Flowrate) * " + Interval_Sec + " * 1728 / 231e6, 3) AS VolMG, " +
                            " Max(Flowrate)/1.547 as QMax, Count(Flowrate) * " +
                        Interval_Sec + " / 3600 AS Hours " +
                      " FROM _OutfallHydrographs WHERE Event > 0 GROUP BY Event, Outfall";
            // The comparison is exact and case-sensitive; only "cfs" keeps QMax in the stored flow
            // units.
            if(strUnits == "cfs")
            strSql = " INSERT INTO _ModelOutfallStatsByFlow " +
                        " ([StormStart], [Outfall], [Event], [VolMG], [QMax], [Hours]) " +
                      " SELECT First(DayTime) as StormStart, Outfall, Event, " +
                            " Round(Sum(Flowrate) * " + Interval_Sec + " * 1728 / 231e6, 3) AS VolMG, " +
                            " Max(Flowrate) as QMax, Count(Flowrate) * " +
                        Interval_Sec + " / 3600 AS Hours " +
                      " FROM _OutfallHydrographs WHERE Event > 0 GROUP BY Event, Outfall";
            if (Global.UsingSQLServer)
                strSql = SQLServerAccess.FixFirst(strSql);
            return ExecuteNonQuery();
        }


        /// <summary>
        /// Yearly overflow summary for each outfall. Volume and hours are divided by ReportYears,
        /// while Events is a raw count. For example, 3 events totalling 6 MG over 2 years give
        /// VolMG 3 and Events 3. The first step adds QMax to _CSOStats and ignores the error if the
        /// column already exists.
        /// </summary>
        public int InsertIntoCSOStats()
        {
            strSql = "ALTER TABLE [_CSOStats] ADD COLUMN QMax Double";
            ExecuteNonQuery_ReturningMinusOneOnError();

            strSql = "INSERT INTO _CSOStats (Outfall, VolMG, Hours, Events, QMax) " +
       
                    " SELECT Outfall, Sum(VolMG)/" + ReportYears.ToString() + ", Sum(Hours)/" + ReportYears.ToString() + ", " +
                "Count(Event), max(QMax) " +
                "FROM [_ModelOutfallStatsByFlow] " +
                " GROUP BY Outfall ORDER BY Outfall ";
            int iReturn = ExecuteNonQuery();

            // Adds a zero row for every NPDES in StrucIDs that has no event, so every outfall
            // appears in the summary. Only this second insert's count is returned.
            strSql = "INSERT INTO _CSOStats (Outfall, VolMG, Hours, Events, QMax) " +

                    " SELECT NPDES, 0, 0, 0, 0 from StrucIDs a LEFT JOIN _ModelOutfallStatsByFlow b " +
                "         on a.NPDES = b.Outfall " +
                "  where b.Outfall is null group by NPDES ";
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Values go into the table by position, so its columns must be ProjectName, GageFlow,
        /// GageDepth and GageVelocity, followed by DispUnits_Flow only when that key is present.
        /// Setting the flag makes the executor also bind the dictionary entries as parameters.
        /// </summary>
        public int InsertUnitDefinition()
        {
            strSql = "";
            IsParameterizedQuery = true;
            strSql = "INSERT INTO " + Global.SWMMPlotUnitDefinition
                            + " VALUES ('" + SqlText(DictionaryParams["ProjectName"]) + "','" + SqlText(DictionaryParams["GageFlow"]) + "','" + SqlText(DictionaryParams["GageDepth"]) + "','" + SqlText(DictionaryParams["GageVelocity"]) + "'";
            if(DictionaryParams.ContainsKey("DispUnits_Flow"))
                strSql = strSql + ", '" + SqlText(DictionaryParams["DispUnits_Flow"]) + "'";

            strSql = strSql + ")";

            return ExecuteNonQuery();

        }

        /// <summary>
        /// The folder comes from the "SWMMDB" registry setting, and the file name is appended to
        /// it. The method returns 1 when the file is deleted or was never there, and 0 when
        /// File.Delete throws. A locked file throws NetSTORMIOException instead of returning.
        /// </summary>
        public static int DeleteFileSafely(string sFilename)
        {
            int iReturnValue = 0;
            string strConString = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
            strConString = Path.GetDirectoryName(strConString);
            string filename = strConString + "\\" + sFilename;
            if (File.Exists(filename))
            {
                bool bIsLocked = DisplayData.IsFileLocked(filename);

                if (bIsLocked)
                {
                    throw new NetSTORMIOException(filename, "FIU", "");
                }

                try
                {
                    File.Delete(filename);
                    iReturnValue = 1;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error");
                }
            }
            else
            {
                iReturnValue = 1;
            }
            return iReturnValue;
        }

        /// <summary>
        /// The three wrappers below delete the hydrograph text files in the database folder by
        /// their fixed names.
        /// </summary>
        public int DelJunctionHydrographs()
        {
            return DeleteFileSafely("Junction.txt");
        }

        public int DelConduitHydrographs()
        {
            return DeleteFileSafely("Conduit.txt");
        }

        public int DelSubCatchmentHydrographs()
        {
            return DeleteFileSafely("Catchment.txt"); 
        }

        /// <summary>
        /// Access accepts DELETE *, which SQL Server rejects, so the SQL Server branch deletes
        /// first and then reseeds the identity. The return value comes from the reseed statement,
        /// not from the delete.
        /// </summary>
        public int DeleteAllRecords()
        {
            strSql = "DELETE * FROM " + StrSWMMTableName;
            if (Global.UsingSQLServer)
            {
                strSql = "DELETE FROM " + StrSWMMTableName;
                ExecuteNonQuery();
                strSql = "DBCC CHECKIDENT ('" + StrSWMMTableName + "', RESEED, 1);";
            }
            return ExecuteNonQuery();
        }

        public int DeleteModGageConStats()
        {
            strSql = "DELETE * FROM " + StrSWMMTableName;
            if (Global.UsingSQLServer)
                strSql = "DELETE FROM " + StrSWMMTableName;
            return ExecuteNonQuery();
        }

        public int DeleteModGageJunStats()
        {
            strSql = "DELETE * FROM " + StrSWMMTableName;
            if (Global.UsingSQLServer)
                strSql = "DELETE FROM " + StrSWMMTableName;
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Returns every row of the configured table whose Flowrate is at least MinFlow; the two
        /// branches build the same text.
        /// </summary>
        public DataTable GetOutFallHydro()
        {
            strSql = " SELECT * FROM " + StrSWMMTableName + " WHERE Flowrate >= " + MinFlow.ToString();
            if (Global.UsingSQLServer)
                strSql = "SELECT * FROM " + StrSWMMTableName + " WHERE Flowrate >= " + MinFlow.ToString();
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Query must end inside an open quoted literal, because the method closes it with the
        /// quote in "' AND". For example, "... WHERE Conduit = 'C1" becomes "... Conduit = 'C1' AND
        /// DayTime BETWEEN #start# AND #end#". The # date delimiters are Access syntax; on SQL
        /// Server the text first passes through FixDate.
        /// </summary>
        public DataTable GetHydroData()
        {
            strSql = "";
            strSql = Query + "' AND DayTime BETWEEN #" + StormStart;
            strSql = strSql + "# AND #" + StormEnd + "# ORDER BY FileName, DayTime";
            if (Global.UsingSQLServer)
                strSql = SQLServerAccess.FixDate(strSql);
            DataTable dt = ExecuteDataCmd();
            return dt;
        }

        /// <summary>
        /// Trailing moving average over columns 2 to 4, with a window of SmoothMinutes. For
        /// example, a 300 s interval and 60 minutes give Divisor 12 and Offset 6. Seconds / 60 uses
        /// integer division, so Interval_Sec must be at least 60, and Divisor must stay below the
        /// array width of 100. A SmoothMinutes of zero or less returns the input table itself.
        /// </summary>
        private DataTable SmoothHydroData(DataTable dt, int SmoothMinutes)
        {
            DataTable smoothDT = dt.Clone();
            if (SmoothMinutes > 0)
            {
                int Seconds = Convert.ToInt32(Interval_Sec);
                int Divisor = SmoothMinutes / Convert.ToInt32(Seconds / 60);
                int Offset = Divisor / 2;

                double[,] ThreeHourSum = new double[3, 100];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // Shifting from the top down makes slot k the sum of the last k values,
                        // counting the current one; slot 1 then becomes the current value. Slot
                        // Divisor therefore holds the whole window's sum.
                        for (int k = Divisor; k >= 2; k--)
                        {
                            ThreeHourSum[j, k] = ThreeHourSum[j, k - 1];
                            if (dt.Rows[i][j+2] != DBNull.Value)
                                ThreeHourSum[j, k] += Convert.ToDouble(dt.Rows[i][j+2]);
                        }

                        // A DBNull cell counts as 0 in the window.
                        if (dt.Rows[i][j+2] != DBNull.Value)
                            ThreeHourSum[j, 1] = Convert.ToDouble(dt.Rows[i][j+2]);
                        else
                            ThreeHourSum[j, 1] = 0;
                    }
                    // Output starts after Offset rows. Column 1 is taken from Offset rows back,
                    // which places each average at the middle of its window. For the first Divisor
                    // - 1 rows the window still holds zeros from initialization.
                    if (i > Offset)
                    {
                        DataRow newRow = smoothDT.NewRow();
                        newRow[0] = dt.Rows[i][0];
                        newRow[1] = dt.Rows[i - Offset][1];
                        newRow[2] = ThreeHourSum[0, Divisor] / (float)Divisor;
                        newRow[3] = ThreeHourSum[1, Divisor] / (float)Divisor;
                        newRow[4] = ThreeHourSum[2, Divisor] / (float)Divisor;

                        //add on the odd flow and velocity columns
                        for (int k = 5; k < smoothDT.Columns.Count; k++)
                        {
                            newRow[k] = dt.Rows[i][k];
                        }

                        smoothDT.Rows.Add(newRow);
                    }
                }

                // The last Offset input rows are copied unchanged, so the table's tail is kept
                // without smoothing.
                for (int i = dt.Rows.Count - Offset; i < dt.Rows.Count; i++)
                {
                    DataRow newRow = smoothDT.NewRow();
                    for (int j = 0; j < smoothDT.Columns.Count; j++)
                    {
                        newRow[j] = dt.Rows[i][j];
                    }
                    smoothDT.Rows.Add(newRow);
                }
            }
            else
            {
                smoothDT = dt;
            }
            return smoothDT;
        }

        /// <summary>
        /// Uses the same Query prefix and storm window as GetHydroData but groups by FileName, so
        /// the result has one row per file. Query must therefore select only FileName or
        /// aggregates.
        /// </summary>
        public DataTable GetHydroDataNumberOfFiles()
        {
            strSql = "";
            strSql = Query + "' AND DayTime BETWEEN #" + StormStart;
            strSql = strSql + "# AND #" + StormEnd + "# GROUP BY FileName";
            if (Global.UsingSQLServer)
            {
                strSql = SQLServerAccess.FixDate(strSql);
            }
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Access delimits dates with # while SQL Server quotes them as strings. On SQL Server the
        /// table text in strSWMMTableName must expose Observed_Gages.GageName for the filter to
        /// resolve.
        /// </summary>
        public DataTable GetGageData()
        {
            strSql = "SELECT * FROM " + strSWMMTableName + " WHERE GAGENUM = '" + SqlText(Gageid) + "' AND DATETIME BETWEEN #" + StormStart + "# AND #" + StormEnd + "# ORDER BY DATETIME";
            if (Global.UsingSQLServer)
            {
                strSql = "SELECT * FROM " + strSWMMTableName;
                strSql = strSql + " WHERE Observed_Gages.GageName = '" + SqlText(Gageid);
                strSql = strSql + "' AND [DATETIME] BETWEEN '" + StormStart + "' AND '" + StormEnd;
                strSql += "' ORDER BY [DATETIME]";
            }

            return ExecuteDataCmd();
        }
        /// <summary>
        /// Same window as GetGageData, limited to rows with ErrorFlag = 1.
        /// </summary>
        public DataTable GetGageErrData()
        {
            strSql = " SELECT * FROM " + strSWMMTableName + " WHERE GAGENUM = '" + SqlText(Gageid) + "' AND DATETIME BETWEEN #" + StormStart + "# AND #" + StormEnd + "# AND ErrorFlag = 1 ORDER BY DATETIME";
            if (Global.UsingSQLServer)
                strSql = SQLServerAccess.FixDate(strSql);
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Rain depths are multiplied by dblInchToRate. Access reaches the rain gage through the
        /// gage's RainGagenum; SQL Server filters directly on RainGagenum, which is pasted into the
        /// text unquoted as an ID.
        /// </summary>
        public DataTable GetRainData(double dblInchToRate)
        {
            strSql = " SELECT RainData.[RainGagenum], RainData.[DateTime], RainData.[Inches] * " + dblInchToRate.ToString() + " as [Inches] FROM " + strSWMMTableName + ", Gages WHERE RainData.RainGagenum = Gages.RainGagenum AND  Gages.Gagenum = '" + SqlText(gageid) + "' AND DATETIME BETWEEN #" + StormStart + "# AND #" + StormEnd + "# ORDER BY DATETIME";
            if (Global.UsingSQLServer)
            {
                strSql = " SELECT [RainGage] as [RainGagenum], [DateTime], [Value] *" + dblInchToRate.ToString() + " as [Inches] ";
                strSql += " FROM Observed_RainData INNER JOIN Observed_RainGageNames ";
                strSql += " ON Observed_RainData.RainGageID = Observed_RainGageNames.RainGageID ";
                strSql = strSql + " WHERE Observed_RainGageNames.RainGageID = " + RainGagenum;
                strSql = strSql + " AND [DATETIME] BETWEEN '" + StormStart;
                strSql = strSql + "' AND '" + StormEnd + "' ORDER BY [DATETIME]";
            }
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Access stores Plot as a Yes/No field and SQL Server as a bit. The SQL Server text reads
        /// Model_Storms whatever StrSWMMTableName holds.
        /// </summary>
        public DataTable GetStormsToPlot()
        {
            strSql = " SELECT * FROM " + StrSWMMTableName + " WHERE Plot = Yes ";
            if (Global.UsingSQLServer)
            {
                strSql = " SELECT * FROM Model_Storms WHERE Plot = 1 ";
            }
            return ExecuteDataCmd();
        }

        public DataTable GetGagesByIDs()
        {
            strSql = " SELECT * FROM " + StrSWMMTableName + " WHERE GageNum = '" + SqlText(Gageid) + "'";
            if (Global.UsingSQLServer)
            {
                strSql = "SELECT * FROM " + StrSWMMTableName;
                strSql = strSql + " WHERE Observed_Gages.GageName = '" + SqlText(Gageid) + "'";
            }
            return ExecuteDataCmd();
        }
        /// <summary>
        /// On SQL Server, GageName is also returned under the alias GageNum, so callers can read
        /// the same column name on either database.
        /// </summary>
        public DataTable GetGagesToPlot()
        {
            strSql = " SELECT * FROM " + StrSWMMTableName + " WHERE Plot = Yes ";
            if (Global.UsingSQLServer)
            {
                strSql = "Select GageName as [GageNum], * ";
                strSql = strSql + " from " + StrSWMMTableName;
                strSql += " WHERE Plot = 1 ";
            }
            return ExecuteDataCmd();
        }


        /// <summary>
        /// Distinct element names that belong to plotted gages. ElementType is used as a column
        /// name. On SQL Server the IDs are returned instead; any ElementType other than "Conduit"
        /// is treated as a junction.
        /// </summary>
        public DataTable GetElementsInHydrographs()
        {
            strSql = " SELECT "+ElementType+" FROM " + StrSWMMTableName+" GROUP BY "+ElementType;
            strSql = " SELECT " + ElementType + " FROM " + StrSWMMTableName;
            strSql = strSql + " WHERE " + ElementType + " IN (SELECT " + ElementType + " FROM " + Global.SWMMTableGages;
            strSql += " WHERE Plot = " + ((Global.UsingSQLServer) ? "1" : "Yes") + ")";
            strSql = strSql + " GROUP BY " + ElementType;
            if (Global.UsingSQLServer)
            {
                if (ElementType == "Conduit")
                {
                    strSql = " SELECT Distinct ConduitID FROM Model_ConduitNames";
                }
                else
                {
                    strSql = " SELECT Distinct JunctionID FROM Model_JunctionNames";
                }
                strSql = strSql + " WHERE " + ElementType + " IN ";
                strSql = strSql + "(SELECT " + ElementType + " FROM Observed_Gages";
                strSql += " WHERE Plot = 1)";
            }
            return ExecuteDataCmd();
        }

        public DataTable Get_CSOStatsRecords()
        {
            strSql = "SELECT [Outfall], [VolMG], [Hours], [Events], [QMax] FROM [_CSOStats] ORDER BY [Outfall]";
            return ExecuteDataCmd();
        }

        public DataTable GetAllRecords()
        {
            strSql = "SELECT * FROM " + StrSWMMTableName;
            return ExecuteDataCmd();
        }
        /// <summary>
        /// Empty strings leave out the WHERE or ORDER BY clause. The arguments are pasted into the
        /// text verbatim, and null arguments throw on Length.
        /// </summary>
        public DataTable GetAllRecords(string sFields, string sWhereclause, string sOrderby)
        {
            strSql = "SELECT " + sFields + " FROM " + StrSWMMTableName;
            if (sWhereclause.Length > 0)
                strSql = strSql + " WHERE " + sWhereclause;
            if (sOrderby.Length > 0)
                strSql = strSql + " ORDER BY " + sOrderby;
            return ExecuteDataCmd();
        }

        public DataTable GetModeGageConStats()
        {
            strSql = "SELECT * FROM " + Global.SWMMModGageConStats;
            return ExecuteDataCmd();
        }

        public DataTable GetModeGageJunStats()
        {
            strSql = "SELECT * FROM " + Global.SWMMModGageJunStats;
            return ExecuteDataCmd();
        }

        public DataTable GetDataSetJunctionHydroGraphs()
        {
            strSql = "SELECT * FROM " + Global.SWMMTableJunctionHydrographs;
            return ExecuteDataCmd();
        }
        public DataTable GetDataSetConduitHydroGraphs()
        {
            strSql = "SELECT * FROM " + Global.SWMMTableConduitHydrographs;
            return ExecuteDataCmd();
        }

        public DataTable GetDataSetSubcatchmentHydroGraphs()
        {
            strSql = "SELECT * FROM " + Global.SWMMTableSubCatchmentHydrographs;
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Sorting by element and file before time keeps each series' time steps together and in
        /// order.
        /// </summary>
        public DataTable GetDayTimeFromConduitHydrographs()
        {
            strSql = "SELECT DayTime FROM " + Global.SWMMTableConduitHydrographs + " ORDER BY Conduit, FileName, DayTime";
            return ExecuteDataCmd();
        }
        public DataTable GetDayTimeFromJunctionHydrographs()
        {
            strSql = "SELECT DayTime FROM " + Global.SWMMTableJunctionHydrographs + " ORDER BY Junction, FileName, DayTime";
            return ExecuteDataCmd();
        }
        /// <summary>
        /// Returns the first topnum time steps of one series, which gives the model's time step
        /// sequence. In Access, the first conduit and file are found first; a null result triggers
        /// the ChangeLink macro and one retry. If the table is empty, strSql still holds the TOP 1
        /// query, which then runs again.
        /// </summary>
        public DataTable GetDayTimeFromConduitHydrographs(int topnum)
        {
            if (!Global.UsingSQLServer)
            {
                strSql = "Select TOP 1 Conduit, Filename from " + Global.SWMMTableConduitHydrographs;
                DataTable dt = ExecuteDataCmd();
                if (dt == null)
                {
                    try
                    {
                        frmNewPlotter.RunMacro("ChangeLink");
                        dt = ExecuteDataCmd();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Could not find 'Data' sheet");
                        return null;
                    }
                }
                if (dt.Rows.Count > 0)
                {

                    string ilabel = dt.Rows[0][0].ToString();
                    string iFileName = "";
                    strSql = "SELECT TOP " + topnum.ToString() + " DayTime FROM " + Global.SWMMTableConduitHydrographs + " WHERE Conduit = '" + SqlText(ilabel) + "' ";
                    if (dt.Rows[0][1] != DBNull.Value)
                    {
                        iFileName = dt.Rows[0][1].ToString();
                        strSql = strSql + " AND FileName = '" + SqlText(iFileName) + "' ";
                    }
                    strSql += " ORDER BY DayTime";
                }
            }
            else if (Global.UsingSQLServer)
            {
                // On SQL Server the first conduit ID and the first file ID are chosen by separate
                // subqueries.
                strSql = "SELECT TOP " + topnum.ToString() + " DayTime FROM " + Global.SWMMTableConduitHydrographs + " WHERE ConduitID IN (SELECT TOP 1 ConduitID FROM " + Global.SWMMTableConduitHydrographs + ") AND FileNameID IN (SELECT TOP 1 FileNameID FROM " + Global.SWMMTableConduitHydrographs + ") ORDER BY DayTime";
            }
            return ExecuteDataCmd();
        }
        /// <summary>
        /// Junction version of the same time step lookup. A null first lookup returns null at once,
        /// with no macro retry.
        /// </summary>
        public DataTable GetDayTimeFromJunctionHydrographs(int topnum)
        {
            if (!Global.UsingSQLServer)
            {
                strSql = "Select TOP 1 Junction, Filename from " + Global.SWMMTableJunctionHydrographs;
                DataTable dt = ExecuteDataCmd();
                if (dt == null)
                    return null;
                if (dt.Rows.Count > 0)
                {

                    string ilabel = dt.Rows[0][0].ToString();
                    string iFileName = "";
                    strSql = "SELECT TOP " + topnum.ToString() + " DayTime FROM " + Global.SWMMTableJunctionHydrographs + " WHERE Junction = '" + SqlText(ilabel) + "' ";
                    if (dt.Rows[0][1] != DBNull.Value)
                    {
                        iFileName = dt.Rows[0][1].ToString();
                        strSql = strSql + " AND FileName = '" + SqlText(iFileName) + "' ";
                    }
                    strSql += " ORDER BY DayTime";
                }
            }
            else if (Global.UsingSQLServer)
            {
                strSql = "SELECT TOP " + topnum.ToString() + " DayTime FROM " + Global.SWMMTableJunctionHydrographs + " WHERE JunctionID IN (SELECT TOP 1 JunctionID FROM " + Global.SWMMTableJunctionHydrographs + ") AND FileNameID IN (SELECT TOP 1 FileNameID FROM " + Global.SWMMTableJunctionHydrographs + ") ORDER BY DayTime";
            }
            return ExecuteDataCmd();
        }
        /// <summary>
        /// Gage time steps: on Access they come from the first gage number found in gage data; on
        /// SQL Server from the first GageID in the gages table.
        /// </summary>
        public DataTable GetDayTimeFromGageHydrographs(int topnum)
        {
            if (!Global.UsingSQLServer)
            {
                strSql = "Select TOP 1 Gagenum from " + Global.SWMMTableGageData;
                DataTable dt = ExecuteDataCmd();
                if (dt.Rows.Count > 0)
                {

                    string ilabel = dt.Rows[0][0].ToString();
                    strSql = "SELECT TOP " + topnum.ToString() + " [DateTime] FROM " + Global.SWMMTableGageData + " WHERE Gagenum = '" + SqlText(ilabel) + "' ";
                    strSql += " ORDER BY [DateTime]";
                }
            }
            else if (Global.UsingSQLServer)
            {
                strSql = "SELECT TOP " + topnum.ToString() + " [DateTime] FROM " + Global.SWMMTableGageData + " WHERE GageID IN (SELECT TOP 1 GageID FROM " + Global.SWMMTableGages + ") ORDER BY [DateTime]";
            }
            return ExecuteDataCmd();
        }
        public DataTable GetUnitDefinition()
        {
            strSql = "SELECT * FROM " + Global.SWMMPlotUnitDefinition;
            return ExecuteDataCmd();
        }

        public DataTable GetModJunInvert()
        {
            strSql = "SELECT Junction, JunctionInvert FROM " + Global.SWMMTableGages;
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Starts from the Plotter "Unit" registry value, which defaults to "cfs", and uses the
        /// stored DispUnits_Flow of the first row when that column exists. When the column is
        /// missing, the method adds it and keeps the registry value for this call. An empty table
        /// also keeps the registry value.
        /// </summary>
        public string GetDispUnits_Flow()
        {
            string sReturn = RegistryHelper.GetSetting("Plotter", "Unit", "cfs");

            DataTable dt = GetUnitDefinition();
            if (dt.Rows.Count > 0)
            {
                if (dt.Columns.Contains("DispUnits_Flow"))
                {
                    sReturn = dt.Rows[0]["DispUnits_Flow"].ToString();
                }
                else
                {
                    AddDispUnitsToUnitDefinitionTable();
                }
            }

            return sReturn;
        }

        /// <summary>
        /// Adds the column as text(3) through a DAO connection to the Access file. Any error, such
        /// as the column already existing, is swallowed and yields false.
        /// </summary>
        private bool AddDispUnitsToUnitDefinitionTable()
        {
            bool bRet = false;
            Microsoft.Office.Interop.Access.Dao.Database db = DataAccessLayer.DAOdbConnection.OpenDatabase();
            try
            {
                db.Execute("Alter Table UnitDefinition Add DispUnits_Flow text(3)", null);
                bRet = true;
            }
            catch
            {

            }
            return bRet;
        }

        /// <summary>
        /// With no WHERE clause every row is updated. The result is true only when at least one row
        /// changed; the -1 returned on error gives false.
        /// </summary>
        public bool SetDispUnits_Flow(string sUnits)
        {
            int iret = -1;
            strSql = "Update " + Global.SWMMPlotUnitDefinition + " set DispUnits_Flow = '" + SqlText(sUnits) + "'";
            iret = ExecuteNonQuery();
            return iret > 0;
        }

        /// <summary>
        /// Save new unit definitions
        /// </summary>
        /// <returns></returns>
        public int UpdateUnitDefinition()
        {

            // On Access the method first tries to add a text(5) DispUnits_Flow column; an error,
            // such as the column already existing, is ignored.
            try
            {
                if (!Global.UsingSQLServer)
                {
                    IsParameterizedQuery = false;
                    oleCmd.Parameters.Clear();
                    ods.SetCommandType(oleCmd, CommandType.Text, "Alter table " + Global.SWMMPlotUnitDefinition + " Add DispUnits_Flow Text(5)");
                    ods.ExecuteNonQuery_ReturningMinusOneOnError(oleCmd, DB_SWMMReporter);
                }
            }
            catch { }

            strSql = "";
            IsParameterizedQuery = true;
            // Named @ parameters are filled from DictionaryParams by the executor. With no WHERE
            // clause, every row of the unit table receives the new values.
            strSql = "UPDATE " + Global.SWMMPlotUnitDefinition 
                        + " SET [ProjectName] = @ProjectName, [GageFlow] = @GageFlow, [GageDepth] = @GageDepth, [GageVelocity] = @GageVelocity";
            if(DictionaryParams.ContainsKey("DispUnits_Flow"))
            {
                strSql += ", [DispUnits_Flow] = @DispUnits_Flow";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Uses the current StrSql as the select text and writes changes from ds back for the
        /// tables named in TblNameSHydrographs.
        /// </summary>
        public void UpdateDataCmdDS(DataSet ds)
        {
            oleCmd.Parameters.Clear();
            ods.SetCommandType(oleCmd, CommandType.Text, StrSql);
            ods.UpdateDataCmdDS(oleCmd, DB_SWMMReporter, ds, TblNameSHydrographs);
        }

        private OleDbConnection GetOleDbConnect(string ConnectionString)
        {
            using (OleDbConnection con = new OleDbConnection(ConnectionString))
            {
                return con;
            }
        }

        /// <summary>
        /// The command builder derives insert, update and delete commands from sQuery, which must
        /// return the table's primary key. GetUpdateCommand(true) names parameters after columns.
        /// DoEvents lets the status label repaint before a long Update writes the changed rows of
        /// sTableName.
        /// </summary>
        public void UpdateDataSetAndMdb(string sQuery, string sTableName, DataSet dsNetSoft, System.Windows.Forms.ToolStripLabel toolStripLbl)
        {
            using (OleDbConnection con = new OleDbConnection(DB_SWMMReporter))
            {
                oleCmd.Connection = con;
                con.Open();
                OleDbDataAdapter odda = new OleDbDataAdapter();
                odda.SelectCommand = new OleDbCommand(sQuery, con);
                OleDbCommandBuilder odcb = new OleDbCommandBuilder(odda);
                odcb.GetUpdateCommand(true);

                Application.DoEvents();
                toolStripLbl.Text = "Updating Table: " + sTableName;
                odda.Update(dsNetSoft, sTableName);
                con.Close();
            }
        }

        /// <summary>
        /// Execute Non Query Command
        /// </summary>
        /// <returns></returns>
        private int ExecuteNonQuery()
        {
            // Returns -1 when execution throws, because the exception is swallowed. Otherwise it
            // returns the count from the underlying call.
            int iRet = -1;
            oleCmd.Parameters.Clear();
            ods.SetCommandType(oleCmd, CommandType.Text, StrSql);
            if(IsParameterizedQuery)
                ods.AddParameters(oleCmd, DictionaryParams);

            try
            {
                if (Global.UsingSQLServer)
                {
                    // Parameterized SQL Server statements go through SQLServerAccess; all other
                    // text runs through OLE DB with the SQL Server or Access connection string.
                    if (IsParameterizedQuery)
                        iRet = SQLServerAccess.ExecParamNonQuerySQLServer(StrSql, DictionaryParams, false);
                    else
                        iRet = ods.ExecuteNonQuery(oleCmd, Global.SQLServerOLEDBConnString);
                }
                else
                {
                    iRet = ods.ExecuteNonQuery(oleCmd, DB_SWMMReporter);
                }
            }
            catch { }
            finally
            {
                IsParameterizedQuery = false;
            }
            
            return iRet;
        }

        /// <summary>
        /// Execute Non Query Command
        /// </summary>
        /// <returns></returns>
        private int ExecuteNonQuery_ReturningMinusOneOnError()
        {
            // Same routing as ExecuteNonQuery, except that the OLE DB helper's error-returning
            // variant runs the plain text. Callers use it for schema changes expected to fail when
            // already applied.
            int iRet = -1;
            oleCmd.Parameters.Clear();
            ods.SetCommandType(oleCmd, CommandType.Text, StrSql);
            if(IsParameterizedQuery)
                ods.AddParameters(oleCmd, DictionaryParams);

            try
            {
                if (Global.UsingSQLServer)
                {
                    if (IsParameterizedQuery)
                        iRet = SQLServerAccess.ExecParamNonQuerySQLServer(StrSql, DictionaryParams, false);
                    else
                        iRet = ods.ExecuteNonQuery_ReturningMinusOneOnError(oleCmd, Global.SQLServerOLEDBConnString);
                }
                else
                {
                    iRet = ods.ExecuteNonQuery_ReturningMinusOneOnError(oleCmd, DB_SWMMReporter);
                }
            }catch { }
            finally
            {
                IsParameterizedQuery = false;
            }

            return iRet;
        }

        /// <summary>
        /// Execute Select Datatable Command
        /// </summary>
        /// <returns></returns>
        private DataTable ExecuteDataCmd()
        {
            // SQL Server errors are not caught here. On Access, any exception shows a message and
            // returns null, which is why some callers check for null.
            oleCmd.Parameters.Clear();
            ods.SetCommandType(oleCmd, CommandType.Text, StrSql);
            if (Global.UsingSQLServer)
            {
                return ods.ExcecuteDataCmd(oleCmd, Global.SQLServerOLEDBConnString);
            }
            else
            {
                try
                {
                    // Fills the report database path from the registry when it is empty, before
                    // the Access connection string is used.
                    if (Global.DB_SWMMReport.Length < 1)
                        Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
                    return ods.ExcecuteDataCmd(oleCmd, DB_SWMMReporter);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "CS Reporter hydrograph linked table error");
                    return null;
                }
            }
        }


    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Data.OleDb;
using System.Runtime.Remoting;
using NetStorm.DataAccessLayer;
using NetStorm.FacadeObjects;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.VisualBasic.FileIO;
using DataTable = System.Data.DataTable;
using System.Linq;
using System.Security.Policy;

namespace NetStorm
{
    /// <summary>
    /// Every SQL method follows one pattern: assign strSql, replace it with the SQL Server dialect
    /// when Global.UsingSQLServer is set, then call a private execute helper; the Access paths
    /// connect through DB_SWMMReporter, inherited from DataAccess.
    /// </summary>
    public class SWMMReporterQuery : DataAccess
    {
        #region private fields

        private string junction = null;
        /// <summary>
        /// Command text shared by all methods: each method overwrites it and the execute helpers
        /// read it through StrSql, so it only ever holds the most recent statement.
        /// </summary>
        private string strSql = null;
        private string strSWMMTableName = null;
        /// <summary>
        /// Table names handed to ods.UpdateDataCmdDS by UpdateDataCmdDS.
        /// </summary>
        private string[] tblNameSHydrographs = null;
        /// <summary>
        /// Multiplied into sum(flowrate) to give VolMG in the model stats inserts; those queries
        /// apply no separate time-step factor, so any step length has to be part of this value.
        /// </summary>
        private float cfsToMG;
        private string gageid = null;
        private string elementtype = null;
        private string storm = null;
        private string modelId = null;
        private string stormStart = null;
        private string stormEnd = null;
        private string query = null;
        /// <summary>
        /// Lower bound on Flowrate used by GetOutFallHydro.
        /// </summary>
        private double minFlow;
        /// <summary>
        /// Kept as a string because InsertIntoModelOutfallStatsByFlow writes it straight into the
        /// SQL text; SmoothHydroData converts it to int.
        /// </summary>
        private string interval_Sec = null;
        private string rainGagenum = null;
        /// <summary>
        /// Named parameter values for InsertUnitDefinition and UpdateUnitDefinition; both check it
        /// for the key DispUnits_Flow, so it must be set before either runs.
        /// </summary>
        private Dictionary<string, string> dictionaryParams;
        /// <summary>
        /// Applies to one execution only: both non-query helpers set it back to false in their
        /// finally blocks.
        /// </summary>
        private bool isParameterizedQuery = false;
        /// <summary>
        /// One command object reused by every execution; each helper clears its parameters and
        /// replaces its text first, so two calls on one instance cannot be in flight together.
        /// </summary>
        private OleDbCommand oleCmd = new OleDbCommand();
        private OleDBAccess ods = new OleDBAccess();
        #endregion
        #region public properties
        public string Junction { get => junction; set => junction = value; }
        public string StrSql { get => strSql; set => strSql = value; }
        public string StrSWMMTableName { get => strSWMMTableName; set => strSWMMTableName = value; }
        /// <summary>
        /// Created on first read as a three-element array; the setter replaces it with an array of
        /// any length.
        /// </summary>
        public string[] TblNameSHydrographs
        { get { if (tblNameSHydrographs == null) tblNameSHydrographs = new string[3]; return tblNameSHydrographs; } set => tblNameSHydrographs = value; }
        public float CfsToMG { get => cfsToMG; set => cfsToMG = value; }
        public string Gageid { get => gageid; set => gageid = value; }
        public string ElementType { get => elementtype; set => elementtype = value; }
        public string Storm { get => storm; set => storm = value; }
        public string ModelId { get => modelId; set => modelId = value; }
        public string StormStart { get => stormStart; set => stormStart = value; }
        public string StormEnd { get => stormEnd; set => stormEnd = value; }
        public string Query { get => query; set => query = value; }
        public double MinFlow { get => minFlow; set => minFlow = value; }
        public string Interval_Sec { get => interval_Sec; set => interval_Sec = value; }
        public string RainGagenum { get => rainGagenum; set => rainGagenum = value; }
        public Dictionary<string, string> DictionaryParams { get => dictionaryParams; set => dictionaryParams = value; }
        public bool IsParameterizedQuery { get => isParameterizedQuery; set => isParameterizedQuery = value; }
        /// <summary>
        /// Gage unit factors read by the gage stats SQL, where they are written into the statement
        /// text with ToString.
        /// </summary>
        public string GageFlowUnit { get => gageFlowUnit; set => gageFlowUnit = value; }
        public double GageFlowToMGD { get => gageFlowToMGD; set => gageFlowToMGD = value; }
        public double GageDepthToFeet { get => gageDepthToFeet; set => gageDepthToFeet = value; }
        public double GageDepthOffset { get => gageDepthOffset; set => gageDepthOffset = value; }
        public double GageStatsFlowRate { get => gageStatsFlowRate; set => gageStatsFlowRate = value; }
        public double GageDataTable { get => gageDataTable; set => gageDataTable = value; }
        /// <summary>
        /// Divisor for the per-outfall yearly averages in InsertIntoCSOStats; it must be nonzero.
        /// </summary>
        public double ReportYears { get => reportYears; set => reportYears = value; }
        #endregion
        #region Update insert methods
        private string gageFlowUnit;
        private double gageFlowToMGD;
        private double gageDepthToFeet;
        private double gageDepthOffset;
        private double gageStatsFlowRate;
        private double gageDataTable;
        private double reportYears;

        /// <summary>
        /// Insert into Junction Hydrographs table of SWMM Reporter database
        /// </summary>
        /// <returns></returns>
        public int InsertJunctionHydro()
        {
            // EscapeSqlLiteral doubles each single quote, so a name such as J'1 becomes J''1 and
            // stays inside the quoted literal; the result is the affected row count, or -1 if
            // execution threw.
            strSql = "INSERT INTO " + Global.SWMMTableJunctionHydrographs + " ([Junction])  VALUES ('" + EscapeSqlLiteral(Junction) + "')";
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Summarises conduit hydrographs per storm, conduit and file into _ModelCondStats. The
        /// comma join pairs each hydrograph row with every storm and the BETWEEN filter keeps rows
        /// inside that storm's window, so a row falling inside two overlapping storms counts toward
        /// both. MaxFlowRate is scaled by GageStatsFlowRate and VolMG is sum(flowrate) times
        /// CfsToMG.
        /// </summary>
        public int InsertIntoModelCondStatsFromCondHyd()
        {
            //ModelCondStats contains Summary information
            //for each Conduit Hydrograph profile.
            //Conduit Hydrographs must contain the resultant 
            //hydrographs for all the model/storm/conduits to be made
            //Aug 1 2021. Changed Access to gageStats flow rate conversion
            strSql = "INSERT INTO _ModelCondStats SELECT Storm, Conduit, max(FlowRate) * " + GageStatsFlowRate.ToString()
                + " AS MaxFlowRate, sum(flowrate) *" + CfsToMG.ToString() + " AS VolMG, max(Velocity) as MaxVelocity,"
                + " max(Depth) as MaxCDepth, FileName FROM " + Global.SWMMTableConduitHydrographs + " , Storms WHERE DayTime between StormStart and StormEnd AND Storms.Plot = TRUE "
                + " GROUP BY Conduit, FileName, Storm ";
            // The SQL Server schema stores conduit and file names in lookup tables, so the IDs in
            // the hydrograph table are joined to Model_FileNames and Model_ConduitNames to group
            // by name as the Access query does, and Plot is compared with 1 instead of TRUE.
            if (Global.UsingSQLServer)
            {
                strSql = "INSERT INTO _ModelCondStats SELECT Storm, Conduit, max(FlowRate) * " + GageStatsFlowRate.ToString()
                + " AS MaxFlowRate, sum(flowrate) *" + CfsToMG.ToString() + " AS VolMG, max(Velocity) as MaxVelocity,"
                + " max(Depth) as MaxCDepth, FileName FROM " 
                + "(" + Global.SWMMTableConduitHydrographs + " a inner join Model_FileNames b on a.FileNameID = b.FileNameID) "
                + "inner join Model_ConduitNames c on a.ConduitID = c.ConduitID, Model_Storms "
                + "WHERE DayTime between StormStart and StormEnd AND Model_Storms.Plot = 1 "
                + "GROUP BY Conduit, FileName, Storm ";
            }
            
            // Returns the inserted row count, or -1 when ExecuteNonQuery caught an error.
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Junction counterpart of the conduit summary: keeps only the maximum depth per storm,
        /// junction and file, again limited to storms whose Plot flag is set.
        /// </summary>
        public int InsertIntoModelJuncStatsFromJuncHyd()
        {
            strSql = "INSERT INTO _ModelJuncStats SELECT Storm, Junction, max(Depth) AS MaxDepth, "
                + "FileName FROM " + Global.SWMMTableJunctionHydrographs + " , Storms WHERE DayTime between StormStart and StormEnd AND Storms.Plot = TRUE "
                + " GROUP BY Junction,FileName, Storm ";

            // Joins Model_FileNames and Model_JunctionNames to recover the names used for
            // grouping.
            if (Global.UsingSQLServer)
            {
                strSql = "INSERT INTO _ModelJuncStats SELECT Storm, Junction, max(Depth) AS MaxDepth, "
                + "FileName FROM " + "(" + Global.SWMMTableJunctionHydrographs + " a inner join Model_FileNames b on a.FileNameID = b.FileNameID) "
                + "inner join Model_JunctionNames c on a.JunctionID = c.JunctionID, Model_Storms "
                + "WHERE DayTime between StormStart and StormEnd AND Model_Storms.Plot = 1 "
                + "GROUP BY Junction, FileName, Storm ";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the smoothed conduit table instead of the raw hydrographs. Unlike the raw version,
        /// the Access query has no Plot filter, so every storm in Storms whose window holds data
        /// gets rows; the SQL Server query still keeps only Plot = 1.
        /// </summary>
        public int InsertIntoModelCondStatsFromCondSmooth()
        {
            //Same as above InsertIntoModelCondStats only it suits the 
            //smooth (max 10 min interval) methods
            strSql = "INSERT INTO _ModelCondStats SELECT Storm, Conduit, max(FlowRate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,sum(flowrate)*" + CfsToMG.ToString() + " AS VolMG, max(Velocity) as MaxVelocity, max(Depth) as MaxCDepth, FileName FROM " + Global.SWMMTable_ConduitSmooth + " , storms WHERE DayTime between StormStart and StormEnd GROUP BY Conduit, FileName, Storm ";
            if (Global.UsingSQLServer)
            {
                strSql = "INSERT INTO _ModelCondStats SELECT Storm, Conduit, max(FlowRate)*" + GageStatsFlowRate.ToString()
                    + " AS MaxFlowRate,sum(flowrate)*" + CfsToMG.ToString() + " AS VolMG, max(Velocity) as MaxVelocity,"
                    + " max(Depth) as MaxCDepth, FileName " 
                    + "FROM (" + Global.SWMMTable_ConduitSmooth + " a inner join Model_FileNames b on a.FileNameID = b.FileNameID) "
                    + "inner join Model_ConduitNames c on a.ConduitID = c.ConduitID, [Model_Storms] "
                    + "WHERE DayTime between StormStart and StormEnd AND Model_Storms.Plot = 1 "
                    + "GROUP BY Conduit, FileName, Storm ";
                strSql = SQLServerAccess.FixTrue(strSql);
            }

            return ExecuteNonQuery();
        }

        /// <summary>
        /// Smoothed junction summary into _ModelJuncStats; neither dialect filters on Plot here, so
        /// every storm whose window holds data is summarised.
        /// </summary>
        public int InsertIntoModelJuncStatsFromJuncSmooth()
        {
            //Same as above InsertIntoModelJuncStatsFromJuncHyd only it suits the 
            //smooth (max 10 min interval) methods
            strSql = "INSERT INTO _ModelJuncStats "
                    + "SELECT Storm, Junction, max(Depth) AS MaxDepth, FileName "
                    + " FROM " + Global.SWMMTable_JunctionSmooth + " , Storms "
                    + " WHERE DayTime between StormStart and StormEnd "
                    + " GROUP BY Junction, FileName, Storm ";

            //Stuff all records that are greater than storm start and less than 
            //storm end in the storms table into the ModelJuncStats DB used in the 
            //scatter plots.
            if (Global.UsingSQLServer)
            {
                // Same lookup-table joins as the raw junction query, applied to the smoothed
                // table.
                strSql = "INSERT INTO _ModelJuncStats "
                    + "SELECT Storm, Junction, max(Depth) AS MaxDepth, FileName "
                    + " FROM (" + Global.SWMMTable_JunctionSmooth + " a inner join Model_FileNames b on a.FileNameID = b.FileNameID) "
                    + "inner join Model_JunctionNames c on a.JunctionID = c.JunctionID , Model_Storms "
                    + " WHERE DayTime between StormStart and StormEnd "
                    + " GROUP BY Junction, FileName, Storm ";
                strSql = SQLServerAccess.FixTrue(strSql);
            }
           
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Copies a stats table into sheet strSheetName of scatter_plots.xlsm in strDirectoryName
        /// through Excel automation, then extends the formula block beside the data down to every
        /// data row. Returns 0 on success and -1 when the sheet is missing or Excel raises an
        /// error; when the workbook file does not exist it only tells the user how to supply it and
        /// still returns 0.
        /// </summary>
        public int transferToScatterPlotExcel(string strDirectoryName, string strTableName, string strSheetName)
        {
            string scatterPlotsFile = Path.Combine(strDirectoryName, "scatter_plots.xlsm");
            int retVal = 0; // Default return value; indicates success
            if (System.IO.File.Exists(scatterPlotsFile))
            {
                // Prepare the SQL and DataTable
                strSql = "SELECT * FROM " + strTableName + " ORDER BY Gagenum, storm";
                DataTable dataTable = null;
                // SQL Server reads go through SQLServerAccess.SqlDT; Access reads go through
                // ExecuteDataCmd, which shows a message and returns null on failure.
                if (Global.UsingSQLServer)
                    dataTable = SQLServerAccess.SqlDT(strSql);
                else
                    dataTable = ExecuteDataCmd();

                // Start Excel and open workbook
                Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Workbook workbook = null;
                Worksheet worksheet = null;
                Range range = null;

                try
                {
                    workbook = excelApp.Workbooks.Open(scatterPlotsFile);
                    try
                    {
                        // Indexing Sheets by a name that does not exist throws rather than
                        // returning null, hence this catch; the null check below covers a sheet
                        // that exists but is not a Worksheet.
                        worksheet = workbook.Sheets[strSheetName] as Worksheet;
                    }
                    catch (Exception worksheetEx)
                    {
                        MessageBox.Show(worksheetEx.Message, "Could not find ModGageCon or ModGageJun sheet");
                        // Returning here still runs the finally block below, which releases the
                        // COM references.
                        return -1;
                    }
                    if (worksheet == null)
                    {
                        MessageBox.Show("Could not find ModGageCon or ModGageJun sheets", "Fatal");
                        return -1;
                    }
                    // Activate the requested sheet
                    object missing = System.Reflection.Missing.Value;
                    worksheet.Select(System.Reflection.Missing.Value);
                    // Turns off Excel prompts so the save and close below do not stop to ask the
                    // user.
                    excelApp.DisplayAlerts = false;
                    // Prepare column names and data rows for bulk write
                    string[] columnNames = dataTable.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToArray();
                    int columnCount = dataTable.Columns.Count;
                    int rowCount = dataTable.Rows.Count;
                    // The area cleared spans the old used row count but only as many columns as
                    // the new table has, so the formula columns to its right keep their contents,
                    // including the row-2 formulas copied later.
                    int lastRow = worksheet.UsedRange.Rows.Count;
                    string lastColumnLetter = GetExcelColumnName(columnCount);
                    range = worksheet.Range["A1", $"{lastColumnLetter}{lastRow}"];
                    range.Clear(); // Clears everything including formulas and values.
                                   // Write all column headers at once (row 1)
                    object[,] headersArray = new object[1, columnCount];
                    // Headers and data are each written with one Value2 assignment of a 2-D array,
                    // so the number of COM calls does not grow with the row count.
                    for (int i = 0; i < columnCount; i++)
                        headersArray[0, i] = columnNames[i];
                    range = worksheet.Range["A1", $"{lastColumnLetter}1"];
                    range.Value2 = headersArray;
                    range.Font.Bold = true;
                    range.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    // Write all data rows at once (start at row 2)
                    object[,] dataArray = new object[rowCount, columnCount];
                    for (int r = 0; r < rowCount; r++)
                    {
                        for (int c = 0; c < columnCount; c++)
                        {
                            // Each value is written as its string form; a DBNull becomes an empty
                            // string.
                            dataArray[r, c] = dataTable.Rows[r][c]?.ToString();
                        }
                    }
                    // Data starts under the header, so the last data row is rowCount + 1: three
                    // data rows fill row 2 to row 4.
                    range = worksheet.Range["A2", $"{lastColumnLetter}{rowCount + 1}"];
                    range.Value2 = dataArray;
                // Formulas sit in row 2 of the columns after the data
                    int startCol = columnCount +1 ; // e.g. 16 (P)
                    // The formula block is the eleven columns from columnCount + 1 to columnCount
                    // + 11; with 10 data columns that is 11 to 21, K to U.
                    int endCol = columnCount + 11; // e.g. 27 (AA)
                    string startColLetter = GetExcelColumnName(startCol);
                    string endColLetter = GetExcelColumnName(endCol);

                    // Copy formulas from row 2 down to the rest of the rows
                    range = worksheet.Range[startColLetter + "2", endColLetter + "2"];
                    // Pasting the row-2 formulas into rows 3 to rowCount + 1 lets Excel shift
                    // their relative references for each row, so every data row gets its own set.
                    var formulaDestRange = worksheet.Range[startColLetter + "3", endColLetter + (rowCount + 1)];
                    range.Copy(formulaDestRange);

                // Save and close workbook, quit Excel
                workbook.Save();
                    // Close with true saves again on the way out; Quit ends the Excel instance
                    // started above, and the finally block then drops the COM references.
                    workbook.Close(true, missing, missing);
                    excelApp.Quit();
                }
                catch (Exception ex)
                {
                    // Any Excel or COM failure inside the try is reported once and turned into -1.
                    MessageBox.Show("Excel export error: " + ex.Message, "Error");
                    retVal = -1;
                }
                finally
                {
                    // Released innermost first; each release also forces a garbage collection.
                    releaseObject(range);
                    releaseObject(worksheet);
                    releaseObject(workbook);
                    releaseObject(excelApp);
                }
                // Converts a 1-based column number to Excel letters. Example: 28 gives (27 % 26) =
                // 1, letter B, then (28 - 1) / 26 = 1, letter A, so the result is AB. Zero or a
                // negative number returns an empty string.
                string GetExcelColumnName(int columnNumber)
                {
                    string columnName = "";

                    while (columnNumber > 0)
                    {
                        // Subtracting 1 first maps 1..26 onto 0..25, so 26 comes out as Z (25
                        // gives Z, then (26 - 25) / 26 = 0 ends the loop) instead of rolling over
                        // to a second letter.
                        int modulo = (columnNumber - 1) % 26;
                        columnName = Convert.ToChar(65 + modulo) + columnName;
                        columnNumber = (columnNumber - modulo) / 26;
                    }

                    return columnName;
                }
            }
            else
            {
                // The workbook is never created here; without it nothing is written.
                MessageBox.Show(scatterPlotsFile + " does not exist. Copy Scatter_plots.xlsm from Program Files/NetSTORM/AppData folder to " + Path.GetDirectoryName(scatterPlotsFile) + " to automatically fill in Model vs Gage stats. Otherwise, you can do the same step manually by copying the tables ModGageCon and ModGageJun from the CSReporter tables to corresponding spreadsheet tabs, before creating scatter plots.");
            }
            return retVal;
        }

        /// <summary>
        /// Pushes both model-versus-gage tables into scatter_plots.xlsm. Access reads
        /// ModGageConStats and ModGageJunStats and looks for the workbook beside the reporter
        /// database; SQL Server reads Stats_Conduit and Stats_Junction and looks in a fixed Temp
        /// folder on drive C. The return value carries only the conduit result, so a junction
        /// failure shows up only as its message.
        /// </summary>
        public int InsertIntoModGage()
        {
            int iConduitResult = -1;
            int iJunctionResult = -1;
            if (!Global.UsingSQLServer)
            {
                iConduitResult = transferToScatterPlotExcel(Path.GetDirectoryName(Global.DB_SWMMReport), "ModGageConStats", "ModGageConStats");
                iJunctionResult = transferToScatterPlotExcel(Path.GetDirectoryName(Global.DB_SWMMReport), "ModGageJunStats", "ModGageJunStats");
            }
            else
            {
               iConduitResult = transferToScatterPlotExcel("C:\\Temp", "Stats_Conduit", "ModGageConStats");
               iJunctionResult = transferToScatterPlotExcel("C:\\Temp", "Stats_Junction", "ModGageJunStats");
            }
            if (iConduitResult == -1) MessageBox.Show("ModGageConStats or Stats_Conduit(in SQLExpress) table transfer failed. Check the CSReporter accdb" +
                " and Scatter_plot.xlsm files.");
            if (iJunctionResult == -1) MessageBox.Show("ModGageJunStats or Stats_Junction (in SQLExpress) table transfer failed. Check the CSReporter accdb" +
                " and Scatter_plot.xlsm files.");
            return iConduitResult;
       }
        /// <summary>
        /// Release a COM object
        /// </summary>
        /// <param name="obj"></param>
        private void releaseObject(object obj)
        {
            try
            {
                // Drops the runtime callable wrapper's reference so that Excel can end once every
                // reference is released.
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
                // Forces a collection after every release, whether or not the release succeeded.
                GC.Collect();
            }
        }

        /// <summary>
        /// Summarises observed gage readings per storm and gage into _GageStats. Dividing by the
        /// 1440 minutes in a day turns flow in MGD times minutes into MG: twelve 5-minute readings
        /// at 2 MGD give 24 * 5 / 1440 = 0.083 MG. Storms is cross-joined with the readings and the
        /// WHERE keeps each reading inside a storm's window, so each gage gets one row per storm
        /// that holds data.
        /// </summary>
        public int InsertIntoGageStatsFromGageData()
        {
            //Interval is in minutes
            //Passing full length Sql into stored procedure
            // failing even though Sql string length below maxium allowed
            //in sql server.

            strSql = " INSERT INTO _GageStats ";
            strSql = strSql + " SELECT storm, gagedata.gagenum, max(Flowrate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,";
            // Only one Interval value per group enters the volume, so all readings in a group are
            // weighted by that single interval; the SQL Server form uses Min because T-SQL has no
            // First aggregate.
            strSql = strSql + " sum(Flowrate) *" + GageFlowToMGD.ToString() + " * First([Interval])/1440 AS VolMG, ";
            // Example: a highest WaterLevel of 30 with GageDepthToFeet 0.1 and a highest Offset of
            // 0.5 gives MaxDepth 3 + 0.5 = 3.5; the two maxima may come from different rows.
            strSql = strSql + " (max(WaterLevel) *" + GageDepthToFeet.ToString() + "+ max(Offset)) AS MaxDepth, max(ftpersec) AS maxfps ";
            strSql = strSql + " FROM storms, gagedata INNER JOIN gages ON gagedata.gagenum = gages.gagenum ";
            strSql = strSql + " WHERE (datetime between stormstart and stormend) GROUP BY gagedata.gagenum, storm ";
            if (Global.UsingSQLServer)
            {
                strSql = " INSERT INTO _GageStats ";
                // SQL Server keys readings by GageID, so the name comes from Observed_Gages and is
                // aliased as Gagenum, the column the later ModGage joins match on.
                strSql = strSql + " SELECT Storm, Observed_Gages.GageName as [Gagenum], Max(Flowrate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,";
                strSql = strSql + " Sum(Flowrate) *" + GageFlowToMGD.ToString() + " * Min([Interval])/1440 AS VolMG, ";
                strSql = strSql + " (Max(WaterLevel) *" + GageDepthToFeet.ToString() + "+ max(Offset)) AS MaxDepth, ";
                strSql = strSql + " Max(ftpersec) AS Maxfps ";
                strSql = strSql + " FROM Model_Storms, Observed_Gagedata ";
                strSql = strSql + " INNER JOIN Observed_Gages ON Observed_Gagedata.GageID = Observed_Gages.GageID ";
                strSql = strSql + " WHERE ([DateTime] BETWEEN Stormstart and Stormend) ";
                strSql = strSql + " GROUP BY Observed_Gages.GageName, Model_Storms.Storm ";
            }

            return ExecuteNonQuery();
        }


        /// <summary>
        /// Same summary as InsertIntoGageStatsFromGageData but from the smoothed gage table,
        /// [_GageSmooth] on Access and Observed_Smooth_GageData on SQL Server, with the same volume
        /// and depth formulas.
        /// </summary>
        public int InsertIntoGageStatsFromGageSmooth()
        {
            strSql = "";
            strSql = " INSERT INTO _GageStats ";
            strSql = strSql + " SELECT storm, [_GageSmooth].gagenum, max(Flowrate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,";
            strSql = strSql + " sum(Flowrate) *" + GageFlowToMGD.ToString() + " * First([Interval])/1440 AS VolMG, ";
            strSql = strSql + " (max(WaterLevel) *" + GageDepthToFeet.ToString() + "+ max(Offset)) AS MaxDepth, max(ftpersec) AS maxfps ";
            strSql = strSql + " FROM storms, [_GageSmooth] INNER JOIN gages ON [_GageSmooth].gagenum = gages.gagenum ";
            strSql = strSql + " WHERE (datetime between stormstart and stormend) GROUP BY [_GageSmooth].gagenum, storm ";

            if (Global.UsingSQLServer)
            {
                strSql = " INSERT INTO _GageStats ";
                strSql = strSql + " SELECT Storm, [Observed_Gages].GageName as [Gagenum], Max(Flowrate)*" + GageStatsFlowRate.ToString() + " AS MaxFlowRate,";
                strSql = strSql + " Sum(Flowrate) *" + GageFlowToMGD.ToString() + " * Min([Interval])/1440 AS VolMG, ";
                strSql = strSql + " (Max(WaterLevel) *" + GageDepthToFeet.ToString() + "+ max(Offset)) AS MaxDepth, ";
                strSql = strSql + " Max(ftpersec) AS Maxfps ";
                strSql = strSql + " FROM [Model_Storms], ([Observed_Smooth_GageData] ";
                strSql = strSql + " INNER JOIN [Observed_Gages] ON [Observed_Smooth_GageData].GageID = [Observed_Gages].GageID) ";
                strSql = strSql + " WHERE ([DateTime] BETWEEN Stormstart and Stormend) ";
                strSql = strSql + " GROUP BY [Observed_Gages].GageName, Storm ";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Pairs model conduit stats with gage stats for the same storm, using the Gages table to
        /// map each gage to its conduit. A conduit present in several model files yields one row
        /// per file, ordered by gage then file; storms missing from either stats table produce no
        /// row.
        /// </summary>
        public int InsertTableModGageConStats()
        {
            //Pass each stat at a time (completely zero out ModGageConStats table before 
            //re-running a stats type via SWMMReporter.e.g. do all Normal stats,then do 
            //Smooth stats- each time ModGageConStats should be zeroed out.
            strSql = " INSERT INTO ModGageConStats ";
            strSql = strSql + " SELECT Gages.Gagenum, [_Gagestats].Storm, Gages.Station, ";
            strSql = strSql + " [_ModelCondStats].VolMG AS ModMG, [_gagestats].VolMG AS GageMG, ";
            strSql = strSql + " [_ModelCondStats].MaxFlowRate AS ModFlowRate, [_gagestats].MaxFlowRate AS GageFlowRate, ";
            strSql = strSql + " [_ModelCondStats].MaxVelocity AS ModVel, [_gagestats].maxfps AS GageVel, ";
            strSql = strSql + " [_ModelCondStats].MaxCDepth AS ModCDepth, [_gagestats].MaxDepth AS GageDepth, ";
            strSql = strSql + " [_ModelCondStats].FileName AS FileName, Gages.ConduitDepth as PipeCrownDepth, Gages.SedimentDepth as SedimentDepth ";
            // Storms takes part only to limit the result to storms present in that table; none of
            // its columns are selected.
            strSql = strSql + " FROM gages, storms, _ModelCondStats, _gagestats ";
            strSql = strSql + " WHERE (";
            strSql = strSql + " ([_ModelCondStats].conduit=[gages].[conduit]) ";
            strSql = strSql + " AND ";
            strSql = strSql + " ([_gagestats].gagenum=[gages].[gagenum]) ";
            strSql = strSql + " AND ";
            strSql = strSql + " ([_ModelCondStats].storm=[_gagestats].[storm]) ";
            strSql = strSql + " AND ";
            strSql = strSql + " ([_ModelCondStats].storm=[storms].[storm])";
            strSql = strSql + ") ";
            strSql = strSql + " ORDER BY gages.Gagenum, [_ModelCondStats].FileName";
            //Stuff all records that are greater than storm start and less than 
            //storm end in the storms table into the ModGageCon DB used in the 
            //scatter plots. 
            if (Global.UsingSQLServer)
            {
                // The SQL Server insert names its target columns and leaves out PipeCrownDepth and
                // SedimentDepth, which the Access version copies from Gages; the target table is
                // Global.SWMMModGageConStats rather than a fixed name.
                string sModelCondStats = "_ModelCondStats";
                strSql = "INSERT INTO " + Global.SWMMModGageConStats + " ";
                strSql = strSql + "(Gagenum, Filename, Storm, Station, ModMG, GageMG, ModFlowRate, GageFlowRate, ModVel,GageVel, ModCDepth, GageDepth) ";
                strSql = strSql + "SELECT Observed_Gages.GageName, ";
                strSql = strSql + "[" + sModelCondStats + "].FileName, ";
                strSql = strSql + "[_GageStats].Storm, ";
                strSql = strSql + "Observed_Gages.Station, ";
                strSql = strSql + "[" + sModelCondStats + "].VolMG, ";
                strSql = strSql + "[_GageStats].VolMG, ";
                strSql = strSql + "[" + sModelCondStats + "].MaxFlowRate, ";
                strSql = strSql + "[_GageStats].MaxFlowRate, ";
                strSql = strSql + "[" + sModelCondStats + "].MaxVelocity, ";
                strSql = strSql + "[_GageStats].maxfps, ";
                strSql = strSql + "[" + sModelCondStats + "].MaxCDepth, ";
                strSql = strSql + "[_GageStats].MaxDepth ";
                strSql = strSql + "FROM Observed_Gages, Model_Storms, " + sModelCondStats + ", ";
                strSql = strSql + "_GageStats WHERE (([" + sModelCondStats + "].Conduit=[Observed_Gages].[Conduit]) ";
                strSql = strSql + "AND  ([_GageStats].Gagenum=[Observed_Gages].[GageName]) ";
                strSql = strSql + "AND ([" + sModelCondStats + "].storm=[_GageStats].[storm]) ";
                strSql = strSql + "And  ([" + sModelCondStats + "].storm=[Model_Storms].[Storm])) ";
                strSql = strSql + "ORDER BY Observed_Gages.GageName, [" + sModelCondStats + "].FileName ";
            }
            return ExecuteNonQuery();
        }


        /// <summary>
        /// Junction counterpart: pairs _ModelJuncStats depths with _GageStats depths through each
        /// gage's junction, one row per gage, storm and model file.
        /// </summary>
        public int InsertTableModGageJunStats()
        {
            strSql = " INSERT INTO ModGageJunStats SELECT Gages.Gagenum, [_gagestats].storm, [_ModelJuncStats].MaxDepth AS ModDepth, [_gagestats].MaxDepth AS GageDepth,  [_ModelJuncStats].FileName AS FileName, Gages.ConduitDepth as PipeCrownDepth, Gages.SedimentDepth as SedimentDepth FROM gages, storms, _gagestats, _ModelJuncStats WHERE (([_ModelJuncStats].Junction=[gages].[junction]) AND ([_gagestats].gagenum=[gages].[gagenum]) AND ([_ModelJuncStats].Storm=[_gagestats].[storm]) AND ([_ModelJuncStats].Storm=[storms].[storm])) ORDER BY gages.Gagenum, [_ModelJuncStats].FileName";

            if (Global.UsingSQLServer)
            {
                string sModelJuncStats = "_ModelJuncStats";
                strSql = " INSERT INTO " + Global.SWMMModGageJunStats + " ";
                // Only five target columns are filled; the Access version also copies
                // PipeCrownDepth and SedimentDepth.
                strSql = strSql + " (Gagenum, FileName, Storm, ModDepth, GageDepth) ";
                strSql = strSql + " SELECT Observed_Gages.GageName, ";
                strSql = strSql + " [" + sModelJuncStats + "].FileName, ";
                strSql = strSql + " [_GageStats].Storm, ";
                strSql = strSql + " [" + sModelJuncStats + "].MaxDepth, ";
                strSql = strSql + " [_GageStats].MaxDepth ";
                strSql = strSql + " FROM Observed_Gages, Model_Storms, _GageStats, " + sModelJuncStats + " ";
                strSql = strSql + " WHERE (([" + sModelJuncStats + "].Junction=[Observed_Gages].[Junction]) ";
                strSql = strSql + " AND ([_GageStats].gagenum=[Observed_Gages].[GageName]) ";
                strSql = strSql + " AND ([" + sModelJuncStats + "].Storm=[_GageStats].[Storm]) ";
                strSql = strSql + " And ([" + sModelJuncStats + "].Storm=[Model_Storms].[Storm]))";
                strSql = strSql + " ORDER BY Observed_Gages.GageName, [" + sModelJuncStats + "].FileName";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Builds outfall hydrographs: for each NPDES code in STRUCIDS and each time step, it sums
        /// the signed flows of the conduits and junctions mapped to it and keeps the largest depth.
        /// Element rows enter only when the signed flow reaches Minflow or the depth reaches
        /// MinDepth. Returns the inserted row count.
        /// </summary>
        public int Append_OutfallHydrographs(double Minflow, double MinDepth)
        {
            int status = 0;


            string strSqlInsert;

            if (Global.UsingSQLServer)
            {
                strSqlInsert = "INSERT INTO _OutfallHydrographs (Outfall, DayTime, FlowRate, Depth) ";
                // UsePositiveFlow*2 - 1 turns a flag of 1 into +1 and 0 into -1, so a row with
                // Flowrate 3 and flag 0 contributes -3 to its outfall's sum.
                strSql = " SELECT NPDES, DayTime, Sum(Flowrate*(UsePositiveFlow*2 - 1)), Max(Depth) ";
                strSql = strSql + " FROM (" + Global.SWMMTableConduitHydrographs;
                strSql = strSql + " INNER JOIN Model_ConduitNames";
                strSql = strSql + " ON " + Global.SWMMTableConduitHydrographs + ".ConduitID = Model_ConduitNames.ConduitID) ";
                strSql = strSql + " INNER JOIN STRUCIDS ON Model_ConduitNames.Conduit = STRUCIDS.STRUCNAME ";
                // The filter is applied to each element row before grouping, so a row below both
                // thresholds is left out of its outfall's sum.
                strSql = strSql + " WHERE Flowrate*(UsePositiveFlow*2 - 1) >= " + Minflow.ToString() + " OR Depth >= " + MinDepth.ToString();
                strSql = strSql + " GROUP BY NPDES, DayTime ";
                strSql = strSql + " ORDER BY NPDES, DayTime ";
                strSql = strSqlInsert + strSql;
                // Conduits and junctions are inserted by separate statements, so an outfall fed by
                // both at the same DayTime gets two rows, one from each; the return adds both
                // counts.
                status = ExecuteNonQuery();

                strSql = " SELECT NPDES, DayTime, Sum(Inflow*(UsePositiveFlow*2 - 1)), Max(Depth) ";
                strSql = strSql + " FROM (" + Global.SWMMTableJunctionHydrographs;
                strSql = strSql + " INNER JOIN Model_JunctionNames";
                strSql = strSql + " ON " + Global.SWMMTableJunctionHydrographs + ".JunctionID = Model_JunctionNames.JunctionID) ";
                strSql = strSql + " INNER JOIN STRUCIDS ON Model_JunctionNames.Junction = STRUCIDS.STRUCNAME ";
                strSql = strSql + " WHERE Inflow*(UsePositiveFlow*2 - 1) >= " + Minflow.ToString() + " OR Depth >= " + MinDepth.ToString();
                strSql = strSql + " GROUP BY NPDES, DayTime ";
                strSql = strSql + " ORDER BY NPDES, DayTime ";
                strSql = strSqlInsert + strSql;

                return status + ExecuteNonQuery();
            }
            else
            {
                // Brings older Access tables up to the expected columns; the result is ignored, so
                // an ALTER that fails, for instance because the column already exists, does not
                // stop the insert.
                strSql = "ALTER TABLE [_OutfallHydrographs] ADD COLUMN Depth Double";
                ExecuteNonQuery_ReturningMinusOneOnError();
                strSql = "ALTER TABLE [_OutfallHydrographs] ALTER COLUMN Outfall Text(255)";
                ExecuteNonQuery_ReturningMinusOneOnError();

                string sConduitQuery = "";
                // A Minflow of exactly 9999 leaves the conduit subquery out entirely; a MinDepth
                // of 9999 does the same for junctions.
                if (Minflow != 9999)
                {
                    // IIf(UsePositiveFlow,1,-1) is the Access form of the sign flip used in the
                    // SQL Server branch.
                    sConduitQuery = " (SELECT DayTime, Flowrate*IIf(UsePositiveFlow,1,-1) as [Flow], Depth,  NPDES " +
                        " FROM [Conduit Hydrographs] INNER JOIN STRUCIDS " +
                        " ON [Conduit Hydrographs].Conduit = STRUCIDS.STRUCNAME) ";
                }

                string sJunctionQuery = "";
                if (MinDepth != 9999)
                {
                    sJunctionQuery = " (SELECT DayTime, Inflow*IIf(UsePositiveFlow,1,-1) as [Flow], Depth, NPDES " +
                        " FROM [junction Hydrographs] INNER JOIN STRUCIDS " +
                        " ON [junction Hydrographs].junction = STRUCIDS.STRUCNAME) ";
                }
                string sUnion = "";
                // UNION is inserted only when both subqueries are present; with just one, that
                // subquery alone is the source.
                if ((Minflow != 9999) && (MinDepth != 9999))
                {
                    sUnion = " UNION ";
                }

                // Here the combined rows are grouped once, so conduit and junction flows for the
                // same NPDES and DayTime are added into a single row, unlike the SQL Server
                // branch.
                strSql = "INSERT INTO _OutfallHydrographs (Outfall, DayTime, FlowRate, Depth) " +
                         " SELECT NPDES, DayTime, Sum(Flow), max(Depth) FROM " + sConduitQuery + sUnion + sJunctionQuery +
                         " WHERE Flow >= " + Minflow.ToString() + " OR Depth >= " + MinDepth.ToString() +
                      " GROUP BY NPDES, DayTime ORDER BY NPDES, DayTime";
                return ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Execute the insert of ModelOutfallStatsByFlow into database
        /// </summary>
        /// <returns>no.of rows affected </returns>
        public int InsertIntoModelOutfallStatsByFlow(string strUnits)
        {
            // Groups _OutfallHydrographs by Event and Outfall, skipping rows whose Event is 0 or
            // less. Sum(Flowrate) times Interval_Sec gives cubic feet for flows in cfs, and 1728 /
            // 231e6 (cubic inches per cubic foot over cubic inches per gallon, per million) turns
            // that into MG: a flow sum of 1000 at 60 s is 60000 ft3, about 0.449 MG. Hours is the
            // row count times Interval_Sec over 3600; Interval_Sec must be set.
            strSql = " INSERT INTO _ModelOutfallStatsByFlow "
                 + " ([StormStart], [Outfall], [Event], [VolMG], [QMax], [Hours]) "
                 + " SELECT First(DayTime) as StormStart, Outfall, Event, "
                 + " Round(Sum(Flowrate) * " + Interval_Sec + " * 1728 / 231e6, 3) AS VolMG, "
                 + " Max(Flowrate)/1.547 as QMax, Count(Flowrate) * " + Interval_Sec + " / 3600.0 AS Hours "
                 + " FROM _OutfallHydrographs WHERE Event > 0 GROUP BY Event, Outfall";

            // Only the exact string cfs keeps QMax as Max(Flowrate); any other unit string divides
            // it by 1.547. The volume formula is the same in both branches.
            if (strUnits == "cfs")
            { //VolMG units in MG
                strSql = " INSERT INTO _ModelOutfallStatsByFlow "
                     + " ([StormStart], [Outfall], [Event], [VolMG], [QMax], [Hours]) "
                     + " SELECT First(DayTime) as StormStart, Outfall, Event, "
                     + " Round(Sum(Flowrate) * " + Interval_Sec + " * 1728 / 231e6, 3) AS VolMG, "
                     + " Max(Flowrate) as QMax, Count(Flowrate) * " + Interval_Sec + " / 3600.0 AS Hours "
                     + " FROM _OutfallHydrographs WHERE Event > 0 GROUP BY Event, Outfall";
            }
            if (Global.UsingSQLServer)
            {
                strSql = SQLServerAccess.FixFirst(strSql);
            }

            return ExecuteNonQuery();
        }
        /// <summary>
        /// Execute the insert of CSOStats into database
        /// </summary>
        /// <returns>no.of rows affected </returns>
        public int InsertIntoCSOStats()
        {
            // Adds QMax to older tables; the result is ignored, so this can fail without stopping
            // the inserts.
            strSql = "ALTER TABLE [_CSOStats] ADD COLUMN QMax Double";
            ExecuteNonQuery_ReturningMinusOneOnError();
            // Per-outfall totals of volume and hours are divided by ReportYears to give yearly
            // averages, so 30 MG over 10 years stores 3; Events counts the event rows and QMax
            // keeps the highest peak.
            strSql = "INSERT INTO _CSOStats (Outfall, VolMG, Hours, Events, QMax) "
                + " SELECT Outfall, Sum(VolMG)/" + ReportYears.ToString() + ", Sum(Hours)/" + ReportYears.ToString() + ", Count(Event), max(QMax) "
                + " FROM [_ModelOutfallStatsByFlow] "
                + " GROUP BY Outfall ORDER BY Outfall ";
            // The count from this insert is discarded; only the second insert's count is returned.
            ExecuteNonQuery();
            // Adds a zero row for each NPDES in StrucIDs with no event at all, so every outfall
            // appears in _CSOStats; GROUP BY collapses structures sharing one NPDES code into a
            // single row.
            strSql = "INSERT INTO _CSOStats (Outfall, VolMG, Hours, Events, QMax) "
                + " SELECT NPDES, 0, 0, 0, 0 from StrucIDs a LEFT JOIN _ModelOutfallStatsByFlow b "
                + " on a.NPDES = b.Outfall " 
                + " where b.Outfall is null group by NPDES ";

            return ExecuteNonQuery();
        }

        /// <summary>
        /// populating the table with unit details
        /// </summary>
        /// <returns>no. of rows affected</returns>
        public int InsertUnitDefinition()
        {
            strSql = "";
            // DictionaryParams must supply ProjectName, GageFlow, GageDepth and GageVelocity; the
            // flag set here is cleared by ExecuteNonQuery after one run.
            IsParameterizedQuery = true;

            // VALUES without a column list fills the table's columns in order, so the table must
            // have exactly these four columns in this order, or five when DispUnits_Flow is
            // supplied.
            strSql = "INSERT INTO " + Global.SWMMPlotUnitDefinition + " VALUES (@ProjectName, @GageFlow, @GageDepth, @GageVelocity";

            if (DictionaryParams.ContainsKey("DispUnits_Flow"))
            {
                strSql = strSql + ", @DispUnits_Flow";
            }
            strSql = strSql + ")";

            return ExecuteNonQuery();
        }


        #region Deletion methods. Moved to here due to Delete_File method.

        /// <summary>
        /// Deletes a file from the folder holding the reporter database, whose path comes from the
        /// registry. Returns 1 when the file is gone, whether deleted or never there, and 0 when
        /// File.Delete throws, after a message. A file another process holds open raises
        /// NetSTORMIOException instead, so callers must handle that.
        /// </summary>
        public static int DeleteFileSafely(string sFilename)
        {
            int returnValue = 0;

            string strSWMMbDbasePath = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);

            string strDatabaseDirectory = Path.GetDirectoryName(strSWMMbDbasePath);

            if (File.Exists(strDatabaseDirectory + "\\" + sFilename))
            {
                // The lock is checked before deleting so an open file is reported as in use rather
                // than through a delete error.
                bool fileIsLocked = DisplayData.IsFileLocked(strDatabaseDirectory + "\\" + sFilename);

                if (fileIsLocked)
                {
                    throw new NetSTORMIOException(strDatabaseDirectory + "\\" + sFilename,
                            "FIU", "");
                }
                else
                {
                    try
                    {
                        File.Delete(strDatabaseDirectory + "\\" + sFilename);
        
                        returnValue = 1;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error");
                    }
                }
            }
            else
            {
                returnValue = 1;
            }
            return returnValue;
        }


        /// <summary>
        /// Each of these three wrappers deletes one fixed file name beside the database through
        /// DeleteFileSafely and returns its result.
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
        /// Empties the table named by StrSWMMTableName. Access uses DELETE *; SQL Server uses plain
        /// DELETE and then reseeds the identity column, and the value returned is then from the
        /// DBCC statement, not the deleted row count.
        /// </summary>
        public int DeleteAllRecords()
        {
            strSql = "DELETE * FROM " + StrSWMMTableName;
            if (Global.UsingSQLServer)
            {
                //Deleting all records with 'Delete *;' results in 
                //Delete * -problems with table. No fix found. Resorted
                //to deleting all rows without *, and then resetting the 
                //identify column
                strSql = "DELETE FROM " + StrSWMMTableName;
                // The delete count is discarded; this call must run before strSql is overwritten
                // with the reseed statement.
                ExecuteNonQuery();
                //Reset an identity column 
                strSql = "DBCC CHECKIDENT ('" + StrSWMMTableName + "', RESEED, 1);";
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Same DELETE as DeleteAllRecords without the SQL Server reseed; it deletes from whatever
        /// StrSWMMTableName holds, whatever the method name suggests.
        /// </summary>
        public int DeleteModGageConStats()
        {
            strSql = "DELETE * FROM " + StrSWMMTableName;
            if (Global.UsingSQLServer)
            {
                strSql = "DELETE FROM " + StrSWMMTableName;
            }
            return ExecuteNonQuery();
        }

        /// <summary>
        /// Identical to DeleteModGageConStats; the target is again StrSWMMTableName.
        /// </summary>
        public int DeleteModGageJunStats()
        {
            strSql = "DELETE * FROM " + StrSWMMTableName;
            if (Global.UsingSQLServer)
            {
                strSql = "DELETE FROM " + StrSWMMTableName;
            }
            return ExecuteNonQuery();
        }

        #endregion
        #endregion

        #region Get methods

        /// <summary>
        /// Get the Query result
        /// </summary>
        /// <returns> Query result </returns>
        public DataTable GetOutFallHydro()
        {
            // Returns every row of StrSWMMTableName with Flowrate at or above MinFlow; both
            // dialects run the same text.
            strSql = " SELECT * FROM " + StrSWMMTableName + " WHERE Flowrate >= " + MinFlow.ToString();

            if (Global.UsingSQLServer)
            {
                strSql = "SELECT * FROM " + StrSWMMTableName + " WHERE Flowrate >= " + MinFlow.ToString();
            }
            return ExecuteDataCmd();
        }


        /// <summary>
        /// Get the Hydro data
        /// </summary>
        /// <returns> Hydro data  </returns>
        public DataTable GetHydroData()
        {
            strSql = "";
            // Query must be a SELECT whose last condition ends in an open quoted value, such as
            // WHERE Conduit = 'C1, because this line closes the quote before appending the storm
            // window. On Access, # delimits date literals, so StormStart and StormEnd must be
            // dates Access can parse.
            strSql = Query + "' AND DayTime BETWEEN #" + StormStart;
            strSql = strSql + "# AND #" + StormEnd + "# ORDER BY FileName, DayTime";
            if (Global.UsingSQLServer)
            {
                strSql = SQLServerAccess.FixDate(strSql);
            }

            return ExecuteDataCmd();
        }

        /// <summary>
        /// Smooth hydrographs when dropping onto form
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="SmoothMinutes"></param>
        /// <returns></returns>
        private DataTable SmoothHydroData(DataTable dt, int SmoothMinutes)
        {
            // Centred moving average of columns 2 to 4 over SmoothMinutes. The window holds n =
            // SmoothMinutes / (Interval_Sec / 60) readings: 10 minutes at a 120 s step gives n = 5
            // and a half lag of 2. A SmoothMinutes of zero or less returns the input table itself,
            // not a copy.
            DataTable HydroDataTableSmooth = dt.Clone();
            if (SmoothMinutes > 0)
            {
                // Interval_Sec / 60 is integer division, so Interval_Sec must be at least 60 or
                // the next line divides by zero; 90 s counts as one minute.
                int Interval_Sec = Convert.ToInt32(this.Interval_Sec);
                int n = (SmoothMinutes / (Interval_Sec / 60));

                int n_HalfLag = n / 2;

                // dtCols[k, j] holds the sum of the latest j values of column k + 2; index 0 is
                // never used, and n must stay below 100.
                double[,] dtCols = new double[3, 100]; // 3, 100 is hard-coded

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        // Shifting from the top down makes each slot the next-shorter sum plus the
                        // current value. Values 3, 6, 9 with n = 3: after the third row slot 3
                        // holds 3 + 6 + 9 = 18, slot 2 holds 15 and slot 1 holds 9.
                        for (int j = n; j >= 2; j--)
                        {
                            dtCols[k, j] = dtCols[k, j - 1];

                            if (dt.Rows[i][k + 2] != DBNull.Value)
                                dtCols[k, j] += Convert.ToDouble(dt.Rows[i][k + 2]);
                        }
                        // Slot 1 is set last, to the current value alone, with DBNull counted as
                        // 0.
                        if (dt.Rows[i][k + 2] != DBNull.Value)
                            dtCols[k, 1] = Convert.ToDouble(dt.Rows[i][k + 2]);
                        else dtCols[k, 1] = 0;
                    }

                    // No output row is written until i exceeds the half lag, so the first
                    // n_HalfLag + 1 input rows have no smoothed counterpart.
                    if (i > n_HalfLag)
                    {
                        DataRow drSmooth;
                        drSmooth = HydroDataTableSmooth.NewRow();

                        drSmooth[0] = dt.Rows[i][0];
                        // The time stamp comes from n_HalfLag rows back, which places the trailing
                        // average at the middle of its window; column 0 keeps the current row's
                        // value.
                        drSmooth[1] = dt.Rows[i - n_HalfLag][1];

                        // Dividing slot n by n gives the mean of the last n readings, 18 / 3 = 6
                        // in the example above.
                        drSmooth[2] = dtCols[0, n] / n;
                        drSmooth[3] = dtCols[1, n] / n;
                        drSmooth[4] = dtCols[2, n] / n;

                        // Columns from index 5 on are copied unchanged from the current row.
                        for (int k = 5; k < HydroDataTableSmooth.Columns.Count; k++)
                        {
                            drSmooth[k] = dt.Rows[i][k];
                        }
                        HydroDataTableSmooth.Rows.Add(drSmooth);
                    }
                }
                // The last n_HalfLag input rows are appended unsmoothed so the output reaches the
                // end of the record: 20 rows with half lag 2 give smoothed rows for i = 3 to 19
                // plus rows 18 and 19 copied, 19 rows in all.
                for (int i = dt.Rows.Count - n_HalfLag; i < dt.Rows.Count; i++)
                {
                    DataRow drSmooth = HydroDataTableSmooth.NewRow();
                    for (int k = 0; k < HydroDataTableSmooth.Columns.Count; k++)
                        drSmooth[k] = dt.Rows[i][k];
                    HydroDataTableSmooth.Rows.Add(drSmooth);
                }
            }
            else
                HydroDataTableSmooth = dt;

            return HydroDataTableSmooth;

        }
        /// <summary>
        /// Uses the same Query prefix and storm window as GetHydroData but groups by FileName, so
        /// Query's select list may hold only FileName or aggregates; the result has one row per
        /// file with data in the window.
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
        /// Get the Gge data
        /// </summary>
        /// <returns>  Gge data </returns>
        public DataTable GetGageData()
        {
            // Reads one gage's readings inside the storm window in time order. Access delimits the
            // dates with #, SQL Server with single quotes, and the SQL Server filter names
            // Observed_Gages, so StrSWMMTableName must be a source that includes that table.
            strSql = "SELECT * FROM " + strSWMMTableName + " WHERE GAGENUM = '" + EscapeSqlLiteral(Gageid) +
                "' AND DATETIME BETWEEN #" + StormStart + "# AND #" + StormEnd + "# ORDER BY DATETIME";
            if (Global.UsingSQLServer)
            {
                strSql = "SELECT * FROM " + strSWMMTableName;
                strSql = strSql + " WHERE Observed_Gages.GageName = '" + EscapeSqlLiteral(Gageid);
                strSql = strSql + "' AND [DATETIME] BETWEEN '" + StormStart + "' AND '" + StormEnd;
                strSql = strSql + "' ORDER BY [DATETIME]";
            }
            return ExecuteDataCmd();
        }


        /// <summary>
        /// Get the Gge error data
        /// </summary>
        /// <returns>Gge error data</returns>
        public DataTable GetGageErrData()
        {
            // Same selection as GetGageData, restricted to rows whose ErrorFlag is 1.
            strSql = " SELECT * FROM " + strSWMMTableName + " WHERE GAGENUM = '" + EscapeSqlLiteral(Gageid) +
                "' AND DATETIME BETWEEN #" + StormStart + "# AND #" + StormEnd + "# AND ErrorFlag = 1 ORDER BY DATETIME";

            if (Global.UsingSQLServer)
            {
                // The SQL Server form is first written with # dates and filters on GAGENAME rather
                // than GAGENUM.
                strSql = " SELECT * FROM " + strSWMMTableName + " WHERE GAGENAME = '" + EscapeSqlLiteral(Gageid) +
                    "' AND DATETIME BETWEEN #" + StormStart + "# AND #" + StormEnd + "# AND ErrorFlag = 1 ORDER BY DATETIME";
                strSql = SQLServerAccess.FixDate(strSql);
            }
            return ExecuteDataCmd();
        }


        /// <summary>
        /// Get the Rain data
        /// </summary>
        /// <returns>  Rain data </returns>
        public DataTable GetRainData(double dblInchToRate)
        {
            // Scales rainfall by dblInchToRate and returns it under the name Inches. Access finds
            // the rain gauge through the Gages row whose Gagenum equals gageid, and the select
            // list names RainData directly, so StrSWMMTableName must be RainData.
            strSql = " SELECT RainData.[RainGagenum], RainData.[DateTime], RainData.[Inches] * " + dblInchToRate.ToString() + " as [Inches] FROM " + strSWMMTableName +
                 ", Gages WHERE RainData.RainGagenum = Gages.RainGagenum AND " +
                 " Gages.Gagenum = '" + EscapeSqlLiteral(gageid) + "' AND DATETIME BETWEEN #" + StormStart +
                 "# AND #" + StormEnd + "# ORDER BY DATETIME";

            if (Global.UsingSQLServer)
            {
                strSql = " SELECT [RainGage] as [RainGagenum], [DateTime], [Value] *" + dblInchToRate.ToString() + " as [Inches] ";
                strSql = strSql + " FROM Observed_RainData INNER JOIN Observed_RainGageNames ";
                strSql = strSql + " ON Observed_RainData.RainGageID = Observed_RainGageNames.RainGageID ";
                // SQL Server filters on RainGagenum instead of the gage id, written unquoted, so
                // it must hold a numeric RainGageID.
                strSql = strSql + " WHERE Observed_RainGageNames.RainGageID = " + RainGagenum;

                strSql = strSql + " AND [DATETIME] BETWEEN '" + StormStart;
                strSql = strSql + "' AND '" + StormEnd + "' ORDER BY [DATETIME]";
            }

            return ExecuteDataCmd();
        }

        /// <summary>
        /// Get the plot storms
        /// </summary>
        /// <returns> Storms to plot </returns>
        public DataTable GetStormsToPlot()
        {
            // Storms whose Plot flag is on; the SQL Server form always reads Model_Storms,
            // whatever StrSWMMTableName holds.
            strSql = " SELECT * FROM " + StrSWMMTableName + " WHERE Plot = Yes ";
            if (Global.UsingSQLServer)
            {
                strSql = " SELECT * FROM Model_Storms WHERE Plot = 1 ";
            }
            return ExecuteDataCmd();
        }


        /// <summary>
        /// Get the Gges by IDs
        /// </summary>
        /// <returns>Get the gges  </returns>
        public DataTable GetGagesByIDs()
        {
            // Rows for one gage id; the SQL Server form filters on Observed_Gages.GageName, so the
            // source named must include that table.
            strSql = " SELECT * FROM " + StrSWMMTableName + " WHERE GageNum = '" + EscapeSqlLiteral(Gageid) + "'";
            if (Global.UsingSQLServer)
            {
                strSql = "SELECT * FROM " + StrSWMMTableName;
                strSql = strSql + " WHERE Observed_Gages.GageName = '" + EscapeSqlLiteral(Gageid) + "'";
            }
            return ExecuteDataCmd();
        }
        /// <summary>
        /// Get the Gges to plot
        /// </summary>
        /// <returns>Get the Gges to plot </returns>
        public DataTable GetGagesToPlot()
        {
            strSql = " SELECT * FROM " + StrSWMMTableName + " WHERE Plot = Yes ";
            if (Global.UsingSQLServer)
            {
                // GageName is repeated under the alias GageNum ahead of all columns, so callers
                // can read GageNum from either dialect.
                strSql = "Select GageName as [GageNum], * ";
                strSql = strSql + " from " + StrSWMMTableName;
                strSql = strSql + " WHERE Plot = 1 ";
            }
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Get the Elements in hydros
        /// </summary>
        /// <returns> Elements in Hydros  </returns>
        public DataTable GetElementsInHydrographs()
        {

            //first sub query
            strSql = " SELECT " + ElementType + " FROM " + StrSWMMTableName + " GROUP BY " + ElementType;

            //second sub query
            strSql = " SELECT " + ElementType + " FROM " + StrSWMMTableName;
            // Returns the distinct names in column ElementType of StrSWMMTableName that also
            // appear for a gage with Plot set. ElementType is both the column read and the column
            // matched in the gages table, so it must name a column present in both.
            strSql = strSql + " WHERE " + ElementType + " IN (SELECT " + ElementType + " FROM " + Global.SWMMTableGages;
            strSql = strSql + " WHERE Plot = Yes)";
            strSql = strSql + " GROUP BY " + ElementType;

            if (Global.UsingSQLServer)
            {
                // Any ElementType other than Conduit is treated as junction; this form returns IDs
                // from the name tables rather than names, limited by the same Plot gages.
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
                strSql = strSql + " WHERE Plot = 1)";
            }

            return ExecuteDataCmd();
        }
        /// <summary>
        /// Get the CSOStats records
        /// </summary>
        /// <returns>CSOStats records</returns>
        public DataTable Get_CSOStatsRecords()
        {
            // Fixed columns and order from _CSOStats, independent of StrSWMMTableName.
            strSql = "SELECT [Outfall], [VolMG], [Hours], [Events], [QMax] FROM [_CSOStats] " +
                       " ORDER BY [Outfall]";
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Get the All records
        /// </summary>
        /// <returns> All records </returns>
        public DataTable GetAllRecords()
        {
            // Reads the whole table named by StrSWMMTableName; on Access a failure shows a message
            // and returns null.
            strSql = "SELECT * FROM " + StrSWMMTableName;
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Get the All records
        /// </summary>
        /// <param name="sFields">Records fields</param>
        /// <param name="sWhereclause"> Where clause</param>
        /// <param name="sOrderby"> orderby</param>
        /// <returns>All records</returns>
        public DataTable GetAllRecords(string sFields, string sWhereclause, string sOrderby)
        {
            // sFields, sWhereclause and sOrderby are inserted as written; the last two must be
            // non-null, and an empty string drops that clause.
            strSql = "SELECT " + sFields + " FROM " + StrSWMMTableName;
            if (sWhereclause.Length > 0)
            {
                strSql = strSql + " WHERE " + sWhereclause;
            }
            if (sOrderby.Length > 0)
            {
                strSql = strSql + " ORDER BY " + sOrderby;
            }
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Get the ModelGage conduit stats
        /// </summary>
        /// <returns>Model gage conduit stats</returns>
        public DataTable GetModeGageConStats()
        {
            // The ModGage tables are read by their Global names, independent of StrSWMMTableName.
            strSql = "SELECT * FROM " + Global.SWMMModGageConStats;
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Get the Modelgage jun stats
        /// </summary>
        /// <returns> Model gage jun stats</returns>
        public DataTable GetModeGageJunStats()
        {
            strSql = "SELECT * FROM " + Global.SWMMModGageJunStats;
            return ExecuteDataCmd();
        }

        /// <summary>
        /// These three return whole hydrograph tables named in Global.
        /// </summary>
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

        public System.Data.DataTable GetDayTimeFromConduitHydrographs()
        {
            // Time stamps of every conduit row, ordered by conduit, then file, then time, so each
            // element's series comes out in time order.
            strSql = "SELECT DayTime FROM " + Global.SWMMTableConduitHydrographs + " ORDER BY Conduit, FileName, DayTime";
            return ExecuteDataCmd();
        }

        public System.Data.DataTable GetDayTimeFromJunctionHydrographs()
        {
            strSql = "SELECT DayTime FROM " + Global.SWMMTableJunctionHydrographs + " ORDER BY Junction, FileName, DayTime";
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Returns the first topnum time stamps of one conduit series. Access finds the first
        /// conduit and file and queries that pair; SQL Server takes the first ConduitID and the
        /// first FileNameID from two separate subqueries.
        /// </summary>
        public System.Data.DataTable GetDayTimeFromConduitHydrographs(int topnum)
        {
            if (!Global.UsingSQLServer)
            {
                strSql = "Select TOP 1 Conduit, Filename from " + Global.SWMMTableConduitHydrographs;
                System.Data.DataTable dt = this.ExecuteDataCmd();

                // A null table means the Access read failed; running the ChangeLink macro in the
                // plotter and reading again gives one retry, and an exception there returns null.
                if (dt == null)
                {
                    try
                    {
                        frmNewPlotter.RunMacro("ChangeLink");
                        dt = this.ExecuteDataCmd();
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message, "Could not find 'Data' sheet"); return null; }

                }

                // With no rows, strSql still holds the TOP 1 query, so the final ExecuteDataCmd
                // reruns it and returns the empty table.
                if (dt.Rows.Count > 0)
                {
                    string conduit = dt.Rows[0][0].ToString();
                    string filename = "";
                    strSql = "SELECT TOP " + topnum.ToString() + " DayTime FROM " + Global.SWMMTableConduitHydrographs + " WHERE Conduit = '" + EscapeSqlLiteral(conduit) + "' ";
                    // FileName joins the filter only when the first row has one; a null file name
                    // matches on the conduit alone.
                    if (dt.Rows[0][1] != System.DBNull.Value)
                    {
                        filename = dt.Rows[0][1].ToString();
                        strSql = strSql + " AND FileName = '" + EscapeSqlLiteral(filename) + "' ";
                    }
                    strSql = strSql + " ORDER BY DayTime";
                }

            }
            else if (Global.UsingSQLServer)
            {
                strSql = "SELECT TOP " + topnum.ToString() + " DayTime FROM " + Global.SWMMTableConduitHydrographs +
                    " WHERE ConduitID IN (SELECT TOP 1 ConduitID FROM " + Global.SWMMTableConduitHydrographs +
                    ") AND FileNameID IN (SELECT TOP 1 FileNameID FROM " + Global.SWMMTableConduitHydrographs + ") ORDER BY DayTime";
            }
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Junction form of the conduit lookup; a failed first read returns null without the macro
        /// retry.
        /// </summary>
        public System.Data.DataTable GetDayTimeFromJunctionHydrographs(int topnum)
        {
            if (!Global.UsingSQLServer)
            {
                strSql = "Select TOP 1 Junction, Filename from " + Global.SWMMTableJunctionHydrographs;
                System.Data.DataTable dt = this.ExecuteDataCmd();
                if (dt == null)
                    return null;
                if (dt.Rows.Count > 0)
                {
                    string junction = dt.Rows[0][0].ToString();
                    string filename = "";
                    strSql = "SELECT TOP " + topnum.ToString() + " DayTime FROM " + Global.SWMMTableJunctionHydrographs + " WHERE Junction = '" + EscapeSqlLiteral(junction) + "' ";
                    if (dt.Rows[0][1] != System.DBNull.Value)
                    {
                        filename = dt.Rows[0][1].ToString();
                        strSql = strSql + " AND FileName = '" + EscapeSqlLiteral(filename) + "' ";
                    }
                    strSql = strSql + " ORDER BY DayTime";
                }
            }
            else if (Global.UsingSQLServer)
            {
                strSql = "SELECT TOP " + topnum.ToString() + " DayTime FROM " + Global.SWMMTableJunctionHydrographs +
                    " WHERE JunctionID IN (SELECT TOP 1 JunctionID FROM " + Global.SWMMTableJunctionHydrographs +
                    ") AND FileNameID IN (SELECT TOP 1 FileNameID FROM " + Global.SWMMTableJunctionHydrographs + ") ORDER BY DayTime";
            }
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Gage form: Access takes the first Gagenum in the gage data, SQL Server the first GageID
        /// in the gages table.
        /// </summary>
        public System.Data.DataTable GetDayTimeFromGageHydrographs(int topnum)
        {
            if (!Global.UsingSQLServer)
            {
                strSql = "Select TOP 1 Gagenum from " + Global.SWMMTableGageData;
                System.Data.DataTable dt = this.ExecuteDataCmd();
                if (dt.Rows.Count > 0)
                {
                    string gage = dt.Rows[0][0].ToString();
                    strSql = "SELECT TOP " + topnum.ToString() + " [DateTime] FROM " + Global.SWMMTableGageData + " WHERE Gagenum = '" + EscapeSqlLiteral(gage) + "' ";
                    strSql = strSql + " ORDER BY [DateTime]";
                }
            }
            else if (Global.UsingSQLServer)
            {
                strSql = "SELECT TOP " + topnum.ToString() + " [DateTime] FROM " + Global.SWMMTableGageData +
                    " WHERE GageID IN (SELECT TOP 1 GageID FROM " + Global.SWMMTableGages +
                    ") ORDER BY [DateTime]";
            }

            return ExecuteDataCmd();
        }

        /// <summary>
        /// Get the Unit Definition
        /// </summary>
        /// <returns> Unit definition </returns>
        public DataTable GetUnitDefinition()
        {
            // Reads every row of the unit definition table; GetDispUnits_Flow uses only the first.
            strSql = "SELECT * FROM " + Global.SWMMPlotUnitDefinition;
            return ExecuteDataCmd();
        }

        public DataTable GetModJunInvert()
        {
            // Junction names with their invert levels from the gages table.
            strSql = "SELECT Junction, JunctionInvert FROM " + Global.SWMMTableGages;
            return ExecuteDataCmd();
        }

        /// <summary>
        /// Returns the display flow unit. The registry value, defaulting to cfs, is the fallback
        /// and is replaced by DispUnits_Flow from the first unit definition row when that column
        /// exists. When the column is missing it is added through DAO and the registry value is
        /// still returned; an empty table also returns the registry value.
        /// </summary>
        public string GetDispUnits_Flow()
        {
            //Return the default value from the registry upon failure.
            //Registry corssover only applicable when this method is called from functions
            //that pass Global.DB_SWMMReport as is through a datatable.
            string strDisplayUnits = RegistryHelper.GetSetting("Plotter", "Unit", "cfs");
            System.Data.DataTable dt = GetUnitDefinition();

            if (dt.Rows.Count > 0)
            {
                if (dt.Columns.Contains("DispUnits_Flow"))
                {
                    strDisplayUnits = dt.Rows[0]["DispUnits_Flow"].ToString();
                }
                else
                {
                    //Add DispUnits_Flow if it is not there. Just legacy support - all databases should have this column.
                    AddDispUnitsToUnitDefinitionTable();
                }
            }
            return strDisplayUnits;
        }

        /// <summary>
        /// Adds a three-character DispUnits_Flow column to UnitDefinition through DAO; any error,
        /// such as the column already existing, is hidden and shows only as false, and the caller
        /// above ignores the result.
        /// </summary>
        private bool AddDispUnitsToUnitDefinitionTable()
        {
            bool boColumnAdded = false;

             Database db= DAOdbConnection.OpenDatabase();
                  
                try
                {
                    db.Execute("Alter Table UnitDefinition Add DispUnits_Flow text(3)", null);
                    boColumnAdded = true;
                    //(returning true)
                }
                catch {
                    //Hide from user. Just legacy support (returning false)
                }
            return boColumnAdded;
        }

        public bool SetDispUnits_Flow(string sUnits)
        {
            // There is no WHERE clause, so every row of the unit definition table gets sUnits.
            strSql = "Update " + Global.SWMMPlotUnitDefinition + " set DispUnits_Flow = '" + EscapeSqlLiteral(sUnits) + "'";
            // True when at least one row changed; no matching rows or a failed run (-1) give
            // false.
            return (ExecuteNonQuery() > 0);
        }

        /// <summary>
        /// Execute the update of unit definition for database
        /// </summary>
        /// <returns>no.of rows affected </returns>
        public int UpdateUnitDefinition()
        {
            try
            {
                // On Access, first tries to add DispUnits_Flow as Text(5) directly through ods,
                // discarding errors, so older files gain the column before the update below names
                // it.
                if (!Global.UsingSQLServer)
                {
                    IsParameterizedQuery = false;
                    oleCmd.Parameters.Clear();
                    ods.SetCommandType(oleCmd, CommandType.Text, "Alter table " +
                        Global.SWMMPlotUnitDefinition + " Add DispUnits_Flow Text(5)");

                    ods.ExecuteNonQuery_ReturningMinusOneOnError(oleCmd, DB_SWMMReporter);
                }
            }
            catch { }

            strSql = "";
            // Updates every row with the values in DictionaryParams; DispUnits_Flow is set only
            // when the dictionary carries that key, and ExecuteNonQuery clears the flag after the
            // run.
            IsParameterizedQuery = true;
            strSql = "UPDATE " + Global.SWMMPlotUnitDefinition + " SET [ProjectName] = @ProjectName, [GageFlow] = @GageFlow, [GageDepth] = @GageDepth, [GageVelocity] = @GageVelocity";
            if (DictionaryParams.ContainsKey("DispUnits_Flow"))
            {
                strSql = strSql + ", [DispUnits_Flow] = @DispUnits_Flow";
            }
            return ExecuteNonQuery();
        }


        /// <summary>
        /// Pushes changes in ds back to the Access database with StrSql as the command text and
        /// TblNameSHydrographs as the table names, so both must be set first.
        /// </summary>
        public void UpdateDataCmdDS(DataSet ds)
        {
            oleCmd.Parameters.Clear();
            ods.SetCommandType(oleCmd, CommandType.Text, StrSql);
            ods.UpdateDataCmdDS(oleCmd, DB_SWMMReporter, ds, TblNameSHydrographs);
        }

        private OleDbConnection GetOleDbConnect(string ConnectionString)
        {
            using (OleDbConnection conn = new OleDbConnection(ConnectionString))
            {
                return conn;
            }
        }

        /// <summary>
        /// Update the dataset and mdb
        /// </summary>
        /// <param name="sQuery"></param>
        /// <param name="sTableName"></param>
        /// <param name="dsNetSoft"></param>
        /// <param name="toolStripLbl"></param>
        public void UpdateDataSetAndMdb(string sQuery, string sTableName, DataSet dsNetSoft, ToolStripLabel toolStripLbl)
        {
            // Writes the changes in table sTableName of dsNetSoft back to the Access file. The
            // command builder derives INSERT, UPDATE and DELETE commands from sQuery, so sQuery
            // must select from a single table and include its primary key.
            using (OleDbConnection conn = new OleDbConnection(DB_SWMMReporter))
            {
                oleCmd.Connection = conn;
                    conn.Open();
                    OleDbDataAdapter oleAdapt = new OleDbDataAdapter();
                    oleAdapt.SelectCommand = new OleDbCommand(sQuery, conn);
                    OleDbCommandBuilder oleBuilder = new OleDbCommandBuilder(oleAdapt);
                    oleBuilder.GetUpdateCommand(true);
                    // Lets the form handle pending messages before the update, which can run long
                    // on large tables.
                    System.Windows.Forms.Application.DoEvents();
                    toolStripLbl.Text = "Updating Table: " + sTableName;
                    // Sends one command per added, changed or deleted row.
                    oleAdapt.Update(dsNetSoft, sTableName);
                    conn.Close();
            }
        }

        #endregion

        #region Execute methods

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal: A'B becomes A''B.
        /// Null stays null, and string concatenation then adds nothing for it.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Runs strSql as a non-query and returns the affected row count, or -1 if anything throws,
        /// since exceptions are swallowed. Parameterized SQL Server statements go to
        /// SQLServerAccess with DictionaryParams; other SQL Server statements use the OLE DB
        /// connection string, and Access statements use DB_SWMMReporter.
        /// </summary>
        private int ExecuteNonQuery()
        {
            int result = -1;
            oleCmd.Parameters.Clear();
            ods.SetCommandType(oleCmd, CommandType.Text, StrSql);          
            // Parameters are attached to the OLE DB command whenever the flag is set, even on the
            // SQL Server path that hands DictionaryParams over separately.
            if (IsParameterizedQuery)
                ods.AddParameters(oleCmd, DictionaryParams);
            
            try
            {
                if (Global.UsingSQLServer)
                {
                    if (isParameterizedQuery)
                    {
                        result = SQLServerAccess.ExecParamNonQuerySQLServer(StrSql, DictionaryParams,false);
                    }
                    else { result = ods.ExecuteNonQuery(oleCmd, Global.SQLServerOLEDBConnString); }
                }
                else { result = ods.ExecuteNonQuery(oleCmd, DB_SWMMReporter); }
            }
            catch
            { /*Either sequentially execute 2 statements or
               * try
               * catch{execute the secondary statement}
               * as there is a possibility of an Access error
               * when the records collection is getting emtpied out before
               * we have finished running insert into accessdb table.
               * but the error SHOULDN'T HAPPEN if the object literals were instantiated upon entering the dll*/
            }
            finally
            {
                // After this, the next statement runs unparameterized unless the caller sets the
                // flag again.
                IsParameterizedQuery = false;
            }

            return result;
        }


        /// <summary>
        /// Same routing as ExecuteNonQuery but through the ReturningMinusOneOnError variants of the
        /// access helper; the ALTER TABLE steps above call it and ignore its result.
        /// </summary>
        private int ExecuteNonQuery_ReturningMinusOneOnError()
        {
            int result = -1;
            oleCmd.Parameters.Clear();
            ods.SetCommandType(oleCmd, CommandType.Text, StrSql);

            if (IsParameterizedQuery)
                ods.AddParameters(oleCmd, DictionaryParams);

            try
            {
                if (Global.UsingSQLServer)
                {
                    if (isParameterizedQuery)
                    {
                        result = SQLServerAccess.ExecParamNonQuerySQLServer(StrSql, DictionaryParams, false);
                    }
                    else { result = ods.ExecuteNonQuery_ReturningMinusOneOnError(oleCmd, Global.SQLServerOLEDBConnString); }
                }
                else { 
                    result = ods.ExecuteNonQuery_ReturningMinusOneOnError(oleCmd, DB_SWMMReporter); }
            }
            catch
            { /*Either sequentially execute 2 statements or
               * try
               * catch{execute the secondary statement}
               * as there is a possibility of an Access error
               * when the records collection is getting emtpied out before
               * we have finished running insert into accessdb table.
               * but the error SHOULDN'T HAPPEN if the object literals were instantiated upon entering the dll*/
            }
            finally
            {
                IsParameterizedQuery = false;
            }

            return result;
        }

        /// <summary>
        /// Runs strSql as a query and returns its rows. On SQL Server exceptions reach the caller;
        /// on Access a failure shows a message and returns null, which is why several callers test
        /// for null.
        /// </summary>
        private System.Data.DataTable ExecuteDataCmd()
        {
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
                    // An empty DB_SWMMReport is reloaded from the CS Reporter SWMMDB registry
                    // setting before the read.
                    if (Global.DB_SWMMReport.Length < 1)
                    {
                        Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
                    }
                    return ods.ExcecuteDataCmd(oleCmd, DB_SWMMReporter);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "CS Reporter hydrograph linked table error");
                    return null;
                }
            }
        }
        #endregion
    }
}

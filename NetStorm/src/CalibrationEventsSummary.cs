/*
 * Builds calibration statistics that compare observed flow-gage data with model results, and
 * smooths gage time series with a trailing moving average. GageStats fills _GageStats using
 * unit-conversion factors it stores on the shared objSWMMQuery. Both ModGage overloads call
 * GageStats first, then refill the model conduit and junction statistics and join them into the
 * ModGage tables. GageSmooth takes a SQL Server path, or an Access DAO path that writes averages
 * through TSMovingAvg. Much of the work goes through shared static state (Global,
 * CSUnitDefinition, registry settings), so the order in which properties are set before each call
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Access.Dao;
using NetStorm;
using NetStorm.DataAccessLayer;
using NetStorm.FacadeObjects;

namespace NetStorm
{
    public class CalibrationEventsSummary
    {
        public string[] MyFiles = new string[200];
        /// <summary>
        /// Query helper shared by every method here. Its StrSWMMTableName and conversion-factor
        /// properties are set by one step and read by the next, so calls on one instance build on
        /// each other's settings.
        /// </summary>
        public SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();

        /// <summary>
        /// Status label used by GageStats and GageSmoothSQLServer. ModGage stores its label
        /// argument here on return, and GageSmoothSQLServer writes to it without a null check, so
        /// it must be set before smoothing on SQL Server.
        /// </summary>
        ToolStripLabel toolStripLbl;

        public ToolStripLabel ToolStripLbl
        {
            get { return toolStripLbl; }
            set { toolStripLbl = value; }
        }

        /// <summary>
        /// Display flow unit found by the last GageStats call. It is empty when no display unit is
        /// defined, and in that case conversion falls back to cfs.
        /// </summary>
        string gageStatsFlowRateUnit;

        public string GageStatsFlowRateUnit
        {
            get { return gageStatsFlowRateUnit; }
            set { gageStatsFlowRateUnit = value; }
        }

        /// <summary>
        /// Runs the full gage-versus-model comparison, working out the model time step itself and
        /// saving it to the registry as DataInterval. Steps run in a fixed order: gage statistics,
        /// clearing the model stat tables, the cubic-feet-to-MG factor, the cfs-to-display factor,
        /// model stats from raw or smoothed hydrographs, then the ModGage tables. Returns the two
        /// ModGage tables when showTable is true, otherwise an empty DataSet. Only
        /// NetSTORMIOException is caught and shown.
        /// </summary>
        public DataSet ModGage(bool showTable, ToolStripLabel toolStripLblGage, bool gageSmooth, bool modSmooth)
        {
            DataSet pQuery = new DataSet();
            try
            {
                #region get gage stats

                // Fills _GageStats and sets the gage conversion factors on objSWMMQuery; the
                // DataSet it returns is not used here. If no units are defined it only warns and
                // returns, and the model steps below still run.
                GageStats(showTable, gageSmooth);
                #endregion get gage stats

                #region modgage conduit stats

                // Re-reads the report database location from the registry before the query helper
                // deletes and inserts.
                Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);

                // Both model stat tables are emptied before the inserts below, so each run
                // replaces rather than appends.
                objSWMMQuery.StrSWMMTableName = "_ModelCondStats";
                objSWMMQuery.DeleteAllRecords();

                objSWMMQuery.StrSWMMTableName = "_ModelJuncStats";
                objSWMMQuery.DeleteAllRecords();

                // A separate instance, so the time step is read through its own query helper
                // rather than this one's.
                CalibrationEventsSummary objCalibrationEventsSummary = new CalibrationEventsSummary();

                // Interval in seconds. It is 0 when the Access path finds no hydrograph rows,
                // which makes CfsToMG 0 too.
                int Interval_Sec = objCalibrationEventsSummary.GetTimeInterval();
                objSWMMQuery.Interval_Sec = Convert.ToString(Interval_Sec);

                RegistryHelper.SaveSetting("CS Reporter", "DataInterval", Interval_Sec.ToString());

                // Converts a flow in cfs held for one interval into million gallons: seconds times
                // 1728 cubic inches per cubic foot, divided by 231 cubic inches per gallon times
                // one million. For a 300-second step, 300 * 1728 / 2.31e8 = 0.002244 MG per cfs.
                objSWMMQuery.CfsToMG = Convert.ToSingle((Interval_Sec * Math.Pow(12, 3) / 2.31e8));

                #region flow comes from conduit hydrographs

                toolStripLblGage.Text = "Result query 1 of 3";
                // Lets the label repaint between the long-running queries.
                Application.DoEvents();
                string strOpUnit = objSWMMQuery.GetDispUnits_Flow();

                // CSUnitDefinition is static, so PlotType, IpUnit and OpUnit must all be set just
                // before ConvertUnit. This replaces the gage-to-display factor that GageStats
                // stored with a cfs-to-display factor, because model flows are in cfs. Unlike
                // GageStats, there is no fallback to cfs when the display unit is empty.
                CSUnitDefinition.PlotType = "Flowrate";
                CSUnitDefinition.IpUnit = "cfs";
                CSUnitDefinition.OpUnit = strOpUnit;
                objSWMMQuery.GageStatsFlowRate = CSUnitDefinition.ConvertUnit();

                // modSmooth chooses the smoothed model hydrographs over the raw ones, and the
                // junction step below uses the same choice.
                if (!modSmooth)
                {
                    objSWMMQuery.InsertIntoModelCondStatsFromCondHyd();
                }
                else
                {
                    objSWMMQuery.InsertIntoModelCondStatsFromCondSmooth();
                }
                #endregion flow comes from conduit hydrographs

                #region flow comes from junction hydrographs

                toolStripLblGage.Text = "Result query 2 of 3";
                Application.DoEvents();
                if (!modSmooth)
                {
                    objSWMMQuery.InsertIntoModelJuncStatsFromJuncHyd();
                }
                else
                {
                    objSWMMQuery.InsertIntoModelJuncStatsFromJuncSmooth();
                }
                #endregion flow comes from junction hydrographs

                #region modgage

                toolStripLblGage.Text = "Result query 3 of 3";
                Application.DoEvents();

                // Each ModGage table is cleared and rebuilt with StrSWMMTableName pointed at it
                // first, then InsertIntoModGage combines them. The model stat tables filled above
                // must be complete before this runs.
                objSWMMQuery.StrSWMMTableName = Global.SWMMModGageConStats;
                objSWMMQuery.DeleteModGageConStats();
                objSWMMQuery.InsertTableModGageConStats();

                objSWMMQuery.StrSWMMTableName = Global.SWMMModGageJunStats;
                objSWMMQuery.DeleteModGageJunStats();
                objSWMMQuery.InsertTableModGageJunStats();

                objSWMMQuery.InsertIntoModGage();

                #endregion modgage


                // Table 0 holds conduit statistics and table 1 holds junction statistics.
                if (showTable)
                {
                    DataTable myDTable;

                    myDTable = objSWMMQuery.GetModeGageConStats();
                    pQuery.Tables.Add(myDTable);
                    pQuery.Tables[0].TableName = Global.SWMMModGageConStats;


                    myDTable = objSWMMQuery.GetModeGageJunStats();
                    pQuery.Tables.Add(myDTable);
                    pQuery.Tables[1].TableName = Global.SWMMModGageJunStats;
                }
                #endregion modgage conduit stats
            }
            catch (NetSTORMIOException ex)
            {
                MessageBox.Show(ex.Message,
                                "NetSTORM",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            // Stores the label so later calls on this instance, such as GageSmoothSQLServer, can
            // report progress. This also runs after the NetSTORMIOException handler has shown its
            // message.
            ToolStripLbl = toolStripLblGage;
            return pQuery;
        }
        /// <summary>
        /// Same sequence as the other overload, but the model interval in seconds comes from the
        /// caller and is neither looked up nor saved to the registry. Here the display flow unit is
        /// read before the first progress message, which gives the same result.
        /// </summary>
        public DataSet ModGage(bool showTable, ToolStripLabel toolStripLblGage, bool gageSmooth, bool modSmooth, int Interval_Sec)
        {
            DataSet pQuery = new DataSet();
            try
            {
                #region get gage stats

                GageStats(showTable, gageSmooth);
                #endregion get gage stats

                #region modgage conduit stats

                Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);

                objSWMMQuery.StrSWMMTableName = "_ModelCondStats";
                objSWMMQuery.DeleteAllRecords();


                objSWMMQuery.StrSWMMTableName = "_ModelJuncStats";
                objSWMMQuery.DeleteAllRecords();

                // Same cubic-feet-to-million-gallons factor as the other overload; a caller
                // passing 0 makes every volume 0.
                objSWMMQuery.CfsToMG = Convert.ToSingle((Interval_Sec * Math.Pow(12, 3) / 2.31e8));

                #region flow comes from conduit hydrographs
                string strOpUnit = objSWMMQuery.GetDispUnits_Flow();

                toolStripLblGage.Text = "Result query 1 of 3";
                Application.DoEvents();
                CSUnitDefinition.PlotType = "Flowrate";
                CSUnitDefinition.IpUnit = "cfs";
                CSUnitDefinition.OpUnit = strOpUnit;
                objSWMMQuery.GageStatsFlowRate = CSUnitDefinition.ConvertUnit();

                if (!modSmooth)
                {
                    objSWMMQuery.InsertIntoModelCondStatsFromCondHyd();
                }
                else
                {
                    objSWMMQuery.InsertIntoModelCondStatsFromCondSmooth();
                }
                #endregion flow comes from conduit hydrographs

                #region flow comes from junction hydrographs

                toolStripLblGage.Text = "Result query 2 of 3";
                Application.DoEvents();
                if (!modSmooth)
                {
                    objSWMMQuery.InsertIntoModelJuncStatsFromJuncHyd();
                }
                else
                {
                    objSWMMQuery.InsertIntoModelJuncStatsFromJuncSmooth();
                }

                #endregion flow comes from junction hydrographs

                #region modgage

                toolStripLblGage.Text = "Result query 3 of 3";
                Application.DoEvents();

                objSWMMQuery.StrSWMMTableName = Global.SWMMModGageConStats;
                objSWMMQuery.DeleteModGageConStats();
                objSWMMQuery.InsertTableModGageConStats();

                objSWMMQuery.StrSWMMTableName = Global.SWMMModGageJunStats;
                objSWMMQuery.DeleteModGageJunStats();
                objSWMMQuery.InsertTableModGageJunStats();

                objSWMMQuery.InsertIntoModGage();
                #endregion modgage



                if (showTable)
                {
                    DataTable myDTable;

                    myDTable = objSWMMQuery.GetModeGageConStats();
                    pQuery.Tables.Add(myDTable);
                    pQuery.Tables[0].TableName = Global.SWMMModGageConStats;

                    myDTable = objSWMMQuery.GetModeGageJunStats();
                    pQuery.Tables.Add(myDTable);
                    pQuery.Tables[1].TableName = Global.SWMMModGageJunStats;
                }
                #endregion modgage conduit stats
            }
            catch (NetSTORMIOException ex)
            {
                MessageBox.Show(ex.Message,
                                "NetSTORM",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            ToolStripLbl = toolStripLblGage;
            return pQuery;
        }

        /// <summary>
        /// Returns the model reporting step in seconds. On SQL Server it takes the largest Interval
        /// in Model_FileNames, treats it as minutes and multiplies by 60, so 5 becomes 300. On
        /// Access it uses the time between the first two conduit hydrograph rows, or junction rows
        /// when conduits give nothing; if both are empty it warns and returns 0.
        /// </summary>
        public int GetTimeInterval()
        {
            if (Global.UsingSQLServer)
            {
                return (SQLServerAccess.GetIntScalarSQLServer("Select Max(Interval) from Model_FileNames", true)) * 60;
            }

            DataTable myDT = objSWMMQuery.GetDayTimeFromConduitHydrographs(2);
            #region check junc for timestep
            if (myDT == null || myDT.Rows.Count == 0)
            {
                myDT = objSWMMQuery.GetDayTimeFromJunctionHydrographs(2);

                if (myDT == null || myDT.Rows.Count == 0)
                {
                    MessageBox.Show("Failed to get timestep!", "GetTimeInterval");
                    return 0;
                }
            }
            #endregion check junc for timestep

            // Needs two rows: rows at 00:00 and 00:05 give 300 seconds.
            return Convert.ToInt32(((DateTime)myDT.Rows[1][0]).Subtract((DateTime)myDT.Rows[0][0]).TotalSeconds);
        }

        /// <summary>
        /// Rebuilds hydrographs for gages flagged with FlowAddition, whose conduit field can join
        /// several conduits with '+'. The old rows for the combined name are deleted, and the flows
        /// of the component conduits are summed row by row by position. The sums are written back
        /// under the combined name with the timestamps of the last component read, so the component
        /// hydrographs must share the same times in the same order.
        /// </summary>
        void CheckForFlowAddition(ToolStripLabel toolStripLblChkFlowAdd)
        {
            Application.DoEvents();
            toolStripLblChkFlowAdd.Text = "Checking for flow addition...";

            Microsoft.Office.Interop.Access.Dao.Database database = DAOdbConnection.OpenDatabase();
            // -1 is how Access stores True in a Yes/No field.
            string strSQL = "SELECT * FROM Gages WHERE FlowAddition = -1 ";

            Recordset rstFlowAdd = database.OpenRecordset(strSQL,
                                                             RecordsetTypeEnum.dbOpenDynaset,
                                                             0,
                                                             LockTypeEnum.dbPessimistic);

            Recordset rstSource;
            Recordset rstFlowHydraulics;
            string[] arrConduit = new string[1];
            double[] arrFlowRateAddedFow = new double[1];
            DateTime[] arrDateTimeAdded = new DateTime[1];

            while (!rstFlowAdd.EOF)
            {
                // Arrays start fresh for each flagged gage so sums from the previous gage do not
                // carry over.
                arrFlowRateAddedFow = new double[1];
                arrDateTimeAdded = new DateTime[1];
                string conduit = Convert.ToString(rstFlowAdd.Fields["conduit"].Value);
                // Single quotes are doubled so conduit names with apostrophes still form valid
                // SQL; the same is done for each component below.
                database.Execute("DELETE * FROM " + Global.SWMMTableConduitHydrographs + " WHERE Conduit ='" + conduit.Replace("'", "''") + "'");
                arrConduit = conduit.Split(new char[] { '+' }); //allow multiple conduit flow to be added

                for (int i = 0; i < arrConduit.Length; i++)
                {
                    rstSource = database.OpenRecordset("SELECT * FROM " + Global.SWMMTableConduitHydrographs + " WHERE Conduit='" + arrConduit[i].Replace("'", "''") + "'",
                                                   RecordsetTypeEnum.dbOpenDynaset,
                                                   0,
                                                   LockTypeEnum.dbPessimistic);
                    // MoveLast makes a DAO dynaset report its full RecordCount, which sizes the
                    // arrays before reading again from the first row.
                    rstSource.MoveLast(0);

                    int j = 0;
                    DisplayData.GrowArrayDouble(ref arrFlowRateAddedFow, rstSource.RecordCount);
                    DisplayData.GrowArrayDateTime(ref arrDateTimeAdded, rstSource.RecordCount);

                    rstSource.MoveFirst();
                    while (!rstSource.EOF)
                    {
                        // Adds this component's value to the running total at the same position,
                        // so with A+B, position j ends up holding A[j] + B[j].
                        arrFlowRateAddedFow[j] = arrFlowRateAddedFow[j] + (double)rstSource.Fields["Flowrate"].Value;
                        arrDateTimeAdded[j] = (DateTime)rstSource.Fields["Daytime"].Value;

                        rstSource.MoveNext();
                        j++;
                    }
                    rstSource.Close();
                }

                rstFlowHydraulics = database.OpenRecordset("SELECT * FROM " + Global.SWMMTableConduitHydrographs,
                                                    RecordsetTypeEnum.dbOpenDynaset,
                                                    0,
                                                    LockTypeEnum.dbPessimistic);
                // Writes the summed positions back under the combined conduit name read from the
                // flagged gage row.
                for (int iCounter = 0; iCounter < arrFlowRateAddedFow.Length - 2; iCounter++)
                {
                    rstFlowHydraulics.AddNew();
                    rstFlowHydraulics.Fields["Conduit"].Value = rstFlowAdd.Fields["conduit"];
                    rstFlowHydraulics.Fields["Daytime"].Value = arrDateTimeAdded[iCounter];
                    rstFlowHydraulics.Fields["Flowrate"].Value = arrFlowRateAddedFow[iCounter];
                    rstFlowHydraulics.Update();
                }
                rstFlowHydraulics.Close();

                rstFlowAdd.MoveNext();
            }

            rstFlowAdd.Close();
        }

        /// <summary>
        /// Refills _GageStats from gage data and returns it when showTable is true. It needs a row
        /// of unit definitions: gage flow is converted to the display unit and to mgd, gage depth
        /// to feet, and each factor is stored on objSWMMQuery for the insert queries. With no unit
        /// definition it warns and returns an empty DataSet, leaving _GageStats empty.
        /// </summary>
        public DataSet GageStats(bool showTable, bool gageSmooth)
        {
            DataSet pQuery = new DataSet();
            Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
            objSWMMQuery.StrSWMMTableName = "_GageStats";
            // Emptied first, so an early return below still leaves no stale statistics.
            objSWMMQuery.DeleteAllRecords();

            DataTable dtUnitDefinition = objSWMMQuery.GetUnitDefinition();
            if (dtUnitDefinition.Rows.Count < 1)
            {
                MessageBox.Show("Specify units using CS Reporter | Define Units",
                                "NetSTORM",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return pQuery;
            }

            // Only the first unit-definition row is read.
            string strGageFlowUnit = Convert.ToString(dtUnitDefinition.Rows[0]["GageFlow"]);
            string strGageDepthUnit = Convert.ToString(dtUnitDefinition.Rows[0]["GageDepth"]);

            objSWMMQuery.GageFlowUnit = strGageFlowUnit;

            CSUnitDefinition.PlotType = "Flowrate";
            CSUnitDefinition.IpUnit = strGageFlowUnit;
            string strOpUnit = objSWMMQuery.GetDispUnits_Flow();
            GageStatsFlowRateUnit = strOpUnit;
            // An empty display unit falls back to cfs, while GageStatsFlowRateUnit still keeps the
            // empty value.
            CSUnitDefinition.OpUnit = !string.IsNullOrEmpty(GageStatsFlowRateUnit) ? GageStatsFlowRateUnit : "cfs";
            objSWMMQuery.GageStatsFlowRate = CSUnitDefinition.ConvertUnit();

            CSUnitDefinition.PlotType = "Flowrate";
            CSUnitDefinition.IpUnit = strGageFlowUnit;
            CSUnitDefinition.OpUnit = "mgd";
            objSWMMQuery.GageFlowToMGD = CSUnitDefinition.ConvertUnit();

            CSUnitDefinition.PlotType = "Depth";
            CSUnitDefinition.IpUnit = strGageDepthUnit;
            CSUnitDefinition.OpUnit = "feet";
            objSWMMQuery.GageDepthToFeet = CSUnitDefinition.ConvertUnit();

            // gageSmooth picks the smoothed gage table instead of the raw gage data.
            if (!(gageSmooth))
            {
                objSWMMQuery.InsertIntoGageStatsFromGageData();
            }
            else
            {
                objSWMMQuery.InsertIntoGageStatsFromGageSmooth();
            }


            if (showTable)
            {
                objSWMMQuery.StrSWMMTableName = "_GageStats";
                DataTable myDTable = objSWMMQuery.GetAllRecords();
                myDTable.TableName = "Flow Gage Statistics by Storm";
                pQuery.Tables.Add(myDTable);

                Application.DoEvents();

                // The label may not be set yet on a fresh instance, hence the null check.
                if (toolStripLbl != null)
                {
                    toolStripLbl.Text = "";
                    toolStripLbl.Text = "Results in _GageStats";
                }
            }

            return pQuery;
        }

        /// <summary>
        /// Smooths every gage on SQL Server with a trailing moving average of water level, velocity
        /// and flow, then bulk-inserts the results. The window in samples is SmoothMinutes divided
        /// by the gage's Interval in minutes, at least 1, and each output timestamp is moved back
        /// by half the window. A gage without a positive Interval stops the whole run after a
        /// warning, and gages already processed stay written.
        /// </summary>
        public void GageSmoothSQLServer(int SmoothMinutes)
        {
            // first: clear the hydrograph table
            SQLServerAccess.ClearHydrographTable(Global.SWMMTableGages, true);

            Application.DoEvents();
            toolStripLbl.Text = "Smoothing Gage data";
            int completed = 1;

            // second, get the list of gages
            List<string> GageList = SQLServerAccess.GetList("Select Cast(GageID as varchar(10)) from Observed_Gages");

            foreach (string gage in GageList)
            {
                int GageInterval = 0;
                // third, get the interval for the given gage

                object scalarInterval = SQLServerAccess.GetScalarSQLServer("Select Interval from Observed_Gages where GageID = " + gage, true);
                if (scalarInterval != null && !DBNull.Value.Equals(scalarInterval))
                {
                    GageInterval = (int)scalarInterval;
                }

                // forth, calculate the number of smooth elements 
                int SmoothSteps = 0;
                if (GageInterval > 0)
                {
                    // Integer division: 60 minutes over a 15-minute interval gives 4 samples. 10
                    // over 15 gives 0, which is raised to 1 so each point averages at least
                    // itself.
                    SmoothSteps = Math.Max(1, SmoothMinutes / GageInterval);
                }
                else
                {
                    MessageBox.Show("Error calculating timeseries interval", "GageSmoothSQLServer");
                    MessageBox.Show("Make sure Interval field of Observed_Gages table is populated (minutes).");
                    return;
                }

                // fifth, get the data for the given gage
                
                // this is how half-way down the data average is back to calculate from
                TimeSpan ts = new TimeSpan(0, (SmoothMinutes / 2), 0);
                // WHERE 1 = -1 never matches, so the adapter fills dtblDestination with the
                // columns of the smoothed table and no rows, giving a schema for the new rows.
                string upsertSQLSource = "SELECT * FROM ";
                upsertSQLSource += Global.SWMMTable_GageSmooth;
                upsertSQLSource += " WHERE 1 = -1 ";

               
                // Column order matters: the reader takes the time from index 1 and level, velocity
                // and flow from indexes 2 to 4. FileName is the constant 'NA'.
                string selectSQLSource = "SELECT GageID, [DateTime], WaterLevel, Ftpersec, Flowrate, 'NA' as FileName  FROM ";
                selectSQLSource += Global.SWMMTableGageData;
                selectSQLSource += " WHERE GageID = " + gage;
                selectSQLSource += " ORDER BY FileName, [DateTime]"; 

                System.Data.OleDb.OleDbConnection SQLServerConn = new System.Data.OleDb.OleDbConnection(Global.SQLServerOLEDBConnString);
                try
                {
                    SQLServerConn.Open();
                    DataTable dtblDestination = new DataTable();
                    System.Data.OleDb.OleDbDataAdapter Adapter = new System.Data.OleDb.OleDbDataAdapter(upsertSQLSource, SQLServerConn);
                    Adapter.Fill(dtblDestination);

                    System.Data.OleDb.OleDbCommand SelectSQLCommand = new System.Data.OleDb.OleDbCommand(selectSQLSource, SQLServerConn);
                    System.Data.OleDb.OleDbDataReader SQLReader = SelectSQLCommand.ExecuteReader();

                    Application.DoEvents();
                    toolStripLbl.Text = "Smoothing Gage Data " + completed + "/" + GageList.Count + " : " + gage;
                    Application.DoEvents();

                    Queue<double> H = new Queue<double>();
                    Queue<double> V = new Queue<double>();
                    Queue<double> Q = new Queue<double>();

                    try
                    {
                        // No gage key equals this value, so the first row always counts as a new
                        // series.
                        string lastFileName = ":";

                        while (SQLReader.Read())
                        {
                            // get the data for the row (add a non-zero value as needed)
                            int GageID = Convert.ToInt32(gage.Trim());
                            DateTime dt = SQLReader.GetDateTime(1);
                            // GetFloat reads a single-precision column; null readings become 0 and
                            // are averaged in as zero.
                            double dblH = 0;
                            if (!System.DBNull.Value.Equals(SQLReader.GetValue(2)))
                            {
                                dblH = ((double)SQLReader.GetFloat(2));
                            }
                            double dblV = 0;
                            if (!System.DBNull.Value.Equals(SQLReader.GetValue(3)))
                            {
                                dblV = ((double)SQLReader.GetFloat(3));
                            }
                            double dblQ = 0;
                            if (!System.DBNull.Value.Equals(SQLReader.GetValue(4)))
                            {
                                dblQ = ((double)SQLReader.GetFloat(4));
                            }
                            string strFileName = "";

                            // The series key is the trimmed gage ID plus strFileName, which stays
                            // empty, so the queues reset only at the first row of this gage.
                            if ((gage.Trim() + strFileName) != lastFileName)
                            {
                                // if we get to a new datset, clear the queues
                                Q.Clear();
                                V.Clear();
                                H.Clear();
                            }

                            // add new data point to the Queues
                            H.Enqueue(dblH);
                            // Each queue keeps at most the SmoothSteps latest values, and the
                            // average is over however many it holds, so the first rows of a series
                            // average fewer points. With 4 steps, values 2, 4 and 6 give averages
                            // of 2, 3 and 4.
                            while (H.Count > SmoothSteps)
                            {
                                H.Dequeue();
                            }
                            V.Enqueue(dblV);
                            while (V.Count > SmoothSteps)
                            {
                                V.Dequeue();
                            }
                            Q.Enqueue(dblQ);
                            while (Q.Count > SmoothSteps)
                            {
                                Q.Dequeue();
                            }
                            // add results to the output table
                            DataRow newRow = dtblDestination.NewRow();
                            newRow.SetField<int>("GageID", GageID);
                            // Moves the time back by half the window in whole minutes;
                            // SmoothMinutes of 45 gives 22 minutes, because the halving is integer
                            // division.
                            newRow.SetField("DateTime", dt.Subtract(ts));
                            newRow.SetField<double>("WaterLevel", H.Average());
                            newRow.SetField<double>("Ftpersec", V.Average());
                            newRow.SetField<double>("Flowrate", Q.Average());

                            dtblDestination.Rows.Add(newRow);

                            // update the last file name
                            lastFileName = (gage.Trim()+strFileName);
                        }

                        // accept the changes so the tables know the data in the table has changed
                        dtblDestination.AcceptChanges();

                        // finally, put the new table of smoothed data back into the database
                        SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(dtblDestination, "Gagenum", true);

                    }

                    catch (Exception ex)
                    {
                        // An error while reading or writing one gage is shown, and the loop then
                        // moves on to the next gage.
                        MessageBox.Show(ex.Message, "Error in GageSmoothSQLServer 1");
                    }
                    

                    SQLReader.Close();
                    Application.DoEvents();
                    completed++;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error in GageSmoothSQLServer 2");
                }
                finally
                {
                    // The connection is closed whether or not the gage succeeded; each gage opens
                    // its own.
                    if (SQLServerConn.State == ConnectionState.Open)
                    {
                        SQLServerConn.Close();
                    }
                    SQLServerConn = null;
                }
            }
        }

        /// <summary>
        /// Smooths gage data over a window of SmoothMinutes and does nothing for zero or negative
        /// values. On Access it adds temporary MeanH, MeanV and MeanQ columns to GageData and makes
        /// sure _GageSmooth exists and is empty. It then fills the mean columns with TSMovingAvg,
        /// copies them into _GageSmooth, moves the timestamps back by half the window and drops the
        /// temporary columns. Each step swallows its own errors, so an existing column or table
        /// does not stop the later steps.
        /// </summary>
        public void GageSmooth(int SmoothMinutes)
        {
            if (SmoothMinutes > 0)
            {
                if (Global.UsingSQLServer)
                {
                    GageSmoothSQLServer(SmoothMinutes);
                    return;
                }

                Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();
                string strRecordset = "";

                try
                {
                    db.Execute("Alter Table GageData Add  MeanH double, MeanQ double, MeanV double");

                }
                catch
                {
                    // ignored
                }

                try
                {
                    // SELECT ... INTO creates _GageSmooth with the columns of GageData only when
                    // the table does not exist. Otherwise the error is ignored and the existing
                    // table is reused.
                    db.Execute("select top 1 * into _GageSmooth from GageData");

                }
                catch
                {
                    // ignored
                }

                try
                {
                    db.Execute("Delete * from [_GageSmooth]");
                }
                catch
                {
                    // ignored
                }

                // Ordering by gage and time lets TSMovingAvg treat consecutive rows of one gage as
                // one series; each of the three passes fills one mean column.
                strRecordset = "SELECT * FROM GageData ORDER BY gagenum, DATETIME";

                TSMovingAvg("WaterLevel", "MeanH", "GageNum", SmoothMinutes, strRecordset, true);
                TSMovingAvg("FtPerSec", "MeanV", "GageNum", SmoothMinutes, strRecordset, true);
                TSMovingAvg("FlowRate", "MeanQ", "GageNum", SmoothMinutes, strRecordset, true);

                try
                {
                    db.Execute("INSERT INTO _GageSmooth (GageNum, [DateTime], WaterLevel, FtPerSec, FlowRate,FileName) SELECT gagenum, [Datetime], MeanH, MeanV, MeanQ, FileName FROM GageData");
                }
                catch
                {
                    // ignored
                }

                try
                {
                    // Access dates count in days, so half the window in days is 0.5 *
                    // SmoothMinutes / 1440; a 60-minute window moves each time back by 30 minutes.
                    db.Execute("UPDATE _GageSmooth SET [DateTime] = [DateTime] - 0.5 * " + SmoothMinutes + "/ 1440");
                }
                catch
                {
                    // ignored
                }

                try
                {
                    db.Execute("Alter Table GageData Drop MeanH, MeanQ, MeanV");
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Writes a trailing moving average of SourceField into TargetField for each row of
        /// txtRecordset, in the order of the recordset. Rows are grouped by LocationField plus
        /// FileName, or LocationField alone when FileName is null, and each group starts a fresh
        /// sum. The window is SmoothInterval minutes divided by the time step, which comes per gage
        /// from the Gages table when isGage is true and otherwise from the first two model
        /// hydrograph rows. The recordset must contain a FileName field.
        /// </summary>
        private void TSMovingAvg(string SourceField, string TargetField, string LocationField, int SmoothInterval, string txtRecordset, bool isGage)
        {
            string location = "";
            string strFileName = "";

            Field SourceFld = new Field();
            Field LocationFld = new Field();
            Field fldFileName = new Field();

            Double SmoothedValue = 0;

            Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();
            Recordset rec = db.OpenRecordset(txtRecordset,
                                             RecordsetTypeEnum.dbOpenDynaset,
                                             0,
                                             LockTypeEnum.dbOptimistic);

            // An empty recordset leaves nothing to average.
            if (!rec.EOF)
            {
                rec.MoveFirst();
            }

            else
                return;

            SourceFld = rec.Fields[SourceField];
            LocationFld = rec.Fields[LocationField];
            fldFileName = rec.Fields["FileName"];

            int TimeStep = 0;
            int SmoothSteps;
            if (!isGage)
            {
                DataTable myDTable = objSWMMQuery.GetDayTimeFromConduitHydrographs();

                #region check junctions for timestep

                if (myDTable.Rows.Count == 0)
                {
                    myDTable = objSWMMQuery.GetDayTimeFromJunctionHydrographs();
                }
                #endregion check junctions for timestep

                // Model step in minutes from the first two rows; this one step is used for every
                // group.
                TimeStep = Convert.ToInt32(((DateTime)myDTable.Rows[1][0]).Subtract((DateTime)myDTable.Rows[0][0]).TotalMinutes);
            }

            do
            {
                // HArray[k] holds the sum of the latest k values of the current group, so
                // SmoothSteps must stay below 100 to fit.
                var HArray = new double[100];
                location = (string)LocationFld.Value;

                if (DBNull.Value.Equals(fldFileName.Value))
                {
                    strFileName = (string)LocationFld.Value;
                }
                else
                {
                    strFileName = (string)LocationFld.Value + (string)fldFileName.Value;
                }

                if (isGage)
                {
                    // Gagenum is compared as text, quoted and with single quotes doubled.
                    txtRecordset = "SELECT Interval as GageInterval FROM gages WHERE Gagenum='" + (location ?? "").Replace("'", "''") + "'";
                    Recordset rstGageInterval = db.OpenRecordset(txtRecordset,
                                                      RecordsetTypeEnum.dbOpenDynaset,
                                                      0,
                                                      LockTypeEnum.dbOptimistic);
                    // For gages the step comes from the Gages table in minutes. With a 15-minute
                    // step and a 60-minute window, SmoothSteps is 4. A gage with no row or a null
                    // interval keeps the previous step, 0 before the first gage that has one.
                    TimeStep = Convert.ToInt32(!rstGageInterval.EOF && rstGageInterval.Fields["GageInterval"].Value != null && !(rstGageInterval.Fields["GageInterval"].Value is DBNull) ? rstGageInterval.Fields["GageInterval"].Value : TimeStep);
                    rstGageInterval.Close();
                }

                if (TimeStep > 0)
                {
                    // Integer division with a floor of 1: 60 over 15 gives 4, and 10 over 15 gives
                    // 1.
                    SmoothSteps = Math.Max(1, SmoothInterval / TimeStep);
                }
                else
                {
                    MessageBox.Show("Gage interval for " + location + " in Gages table is zero. Enter a valid number to continue");
                    return;
                }
                string strPrevHydrographI = "";
                if (!DBNull.Value.Equals(fldFileName.Value))
                {
                    strPrevHydrographI = fldFileName.Value.ToString();
                }

                // Stays in the group while location plus the latest non-null FileName still equals
                // the key taken at the first row of the group. The first row that differs starts
                // the next pass of the outer loop.
                while (LocationFld.Value.ToString() + strPrevHydrographI == strFileName)
                {
                    // A null or blank value skips the update, so the row gets the previous average
                    // again.
                    if (SourceFld.Value != null && SourceFld.Value.ToString() != "")
                    {
                        // Shifts the running sums up one place and adds the new value, so each
                        // HArray[k] becomes the previous HArray[k-1] plus the new value. With 4
                        // steps and values 2, 4, 6 and 8, HArray[4] goes 2, 6, 12, 20.
                        for (int i = SmoothSteps; i >= 2; i--)
                        {
                            HArray[i] = HArray[i - 1] + Convert.ToDouble(SourceFld.Value);
                        }

                        if (SourceFld.Value.ToString() != "")
                        {
                            HArray[1] = Convert.ToDouble(SourceFld.Value);
                        }
                    }

                    rec.Edit();
                    // Divides by SmoothSteps even before the window is full, so the values 2, 4, 6
                    // and 8 write 0.5, 1.5, 3 and 5.
                    SmoothedValue = HArray[SmoothSteps] / SmoothSteps;

                    // A NaN average is stored as 0.
                    if (SmoothedValue.ToString() == "NaN")
                    {
                        SmoothedValue = 0;
                    }
                    rec.Fields[TargetField].Value = SmoothedValue;

                    rec.Update();
                    // After MoveNext the field objects show the new row, which is what the group
                    // test reads.
                    rec.MoveNext();

                    if (rec.EOF)
                        break;

                    if (!DBNull.Value.Equals(fldFileName.Value))
                        strPrevHydrographI = fldFileName.Value.ToString();
                }
            } while (!rec.EOF);

            // Closes the recordset and the database connection this method opened.
            rec.Close();
            db.Close();
        }
    }
}

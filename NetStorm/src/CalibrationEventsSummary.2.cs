/*
 * Builds calibration summary tables that compare observed gage data with model results, and
 * smooths gage time series before that comparison. ModGage first fills gage statistics through
 * GageStats, then clears and refills the model conduit and junction statistics, then rebuilds the
 * combined model-versus-gage tables and, when asked, returns them as a DataSet. The work runs
 * through the shared SWMMReporterQuery object, whose table-name and conversion-factor properties
 * are set before each query call that reads them. It also runs through the static
 * CSUnitDefinition, whose PlotType, IpUnit and OpUnit are set before every ConvertUnit call.
 * GageSmooth picks a SQL Server path that builds trailing averages in memory and bulk-copies them,
 * or an Access path that writes moving averages through DAO recordsets into _GageSmooth.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using Microsoft.Office.Interop.Access.Dao;
namespace NetStorm
{
    /// <summary>
    /// Holds the query helper and status label that its methods share; an instance keeps state, so
    /// conversion factors that one method sets on objSWMMQuery stay there for the next call.
    /// </summary>
    public class CalibrationEventsSummary
    {
        public string[] MyFiles = new string[200];
        /// <summary>
        /// Query helper shared by every method here; several calls read properties such as
        /// StrSWMMTableName, GageStatsFlowRate or CfsToMG that an earlier line sets, so reordering
        /// those assignments changes which table or factor a query uses.
        /// </summary>
        public SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();
        /// <summary>
        /// Status label for progress text. GageStats checks it for null, but GageSmoothSQLServer
        /// writes to it directly, so it must be assigned before smoothing on SQL Server.
        /// </summary>
        private ToolStripLabel toolStripLbl = null;

        public ToolStripLabel ToolStripLbl
        {
            get { return toolStripLbl; }
            set { toolStripLbl = value; }
        }

        /// <summary>
        /// Display flow unit found by GageStats; it may be empty, in which case the conversion
        /// there falls back to cfs while this value stays empty.
        /// </summary>
        private string gageStatsFlowRateUnit;
        public string GageStatsFlowRateUnit
        {
            get { return gageStatsFlowRateUnit; }
            set { gageStatsFlowRateUnit = value; }
        }

        /// <summary>
        /// Runs the full calibration pipeline: gage statistics, model conduit and junction
        /// statistics, then the combined ModGage tables. gageSmooth and modSmooth choose smoothed
        /// or raw sources for gage and model data separately. The returned DataSet is empty unless
        /// showTable is true, and also when a NetSTORMIOException is caught; other exceptions
        /// propagate. The DataSet that GageStats returns is discarded here.
        /// </summary>
        public DataSet ModGage(bool showTable, ToolStripLabel toolStripLblGage, bool gageSmooth, bool modSmooth)
        {
            DataSet GeneratedData = new DataSet();
            try
            {
                // GageStats must run first: it stores the gage-to-display factor in
                // objSWMMQuery.GageStatsFlowRate, and the lines below overwrite that property with
                // the cfs-to-display factor for model results. If no units are defined, GageStats
                // only warns and this method still continues.
                GageStats(showTable, gageSmooth);

                //select db tables
                Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);

                // DeleteAllRecords acts on whichever table StrSWMMTableName names, so the name is
                // set before each call; both model statistics tables are emptied before being
                // refilled.
                objSWMMQuery.StrSWMMTableName = "_ModelCondStats";
                int rvalT21 = objSWMMQuery.DeleteAllRecords();
                objSWMMQuery.StrSWMMTableName = "_ModelJuncStats";
                int rvalT22 = objSWMMQuery.DeleteAllRecords();
                // GetTimeInterval runs on a separate instance with its own query helper, so it
                // does not see properties set on objSWMMQuery; it returns 0 after a warning when
                // no timestep is found.
                CalibrationEventsSummary objCalibrationEventsSummary = new CalibrationEventsSummary();
                int Interval_Sec = objCalibrationEventsSummary.GetTimeInterval();
                objSWMMQuery.Interval_Sec = Convert.ToString(Interval_Sec);
                // The interval is also saved in the registry under DataInterval; the other
                // overload does neither this nor the Interval_Sec assignment above.
                RegistryHelper.SaveSetting("CS Reporter", "DataInterval", Interval_Sec.ToString());
                // Volume factor from cfs held over one interval to million gallons: seconds times
                // 1728 cubic inches per cubic foot, divided by 231 cubic inches per gallon times
                // one million. For 300 s: 300 × 1728 / 231000000 ≈ 0.002244, so a 10 cfs step adds
                // about 0.0224 MG.
                objSWMMQuery.CfsToMG = Convert.ToSingle(Interval_Sec * (Math.Pow(12, 3)) / 231000000);

                toolStripLblGage.Text = "Result query 1 of 3";
                // DoEvents lets the label repaint before the next long query blocks the UI thread.
                Application.DoEvents();

                // Input unit is fixed to cfs for model results; this factor replaces the gage
                // factor GageStats stored in the same property.
                string strOpUnit = objSWMMQuery.GetDispUnits_Flow();
                CSUnitDefinition.PlotType = "Flowrate";
                CSUnitDefinition.IpUnit = "cfs";
                CSUnitDefinition.OpUnit = strOpUnit;
                objSWMMQuery.GageStatsFlowRate = CSUnitDefinition.ConvertUnit();

                // modSmooth picks the smoothed conduit table instead of the raw hydrographs; both
                // branches fill the _ModelCondStats table emptied above.
                if (!modSmooth)
                    objSWMMQuery.InsertIntoModelCondStatsFromCondHyd();
                else
                    objSWMMQuery.InsertIntoModelCondStatsFromCondSmooth();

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

                toolStripLblGage.Text = "Result query 3 of 3";
                Application.DoEvents();

                // Each combined table is emptied before it is refilled so repeated runs do not
                // accumulate rows; InsertIntoModGage runs only after both are rebuilt.
                objSWMMQuery.StrSWMMTableName = Global.SWMMModGageConStats;
                objSWMMQuery.DeleteModGageConStats();
                objSWMMQuery.InsertTableModGageConStats();
                objSWMMQuery.StrSWMMTableName = Global.SWMMModGageJunStats;
                objSWMMQuery.DeleteModGageJunStats();
                objSWMMQuery.InsertTableModGageJunStats();
                int rvalT16 = objSWMMQuery.InsertIntoModGage();

                // Tables are named after their source tables so callers can find them by those
                // names; indexes 0 and 1 hold because the DataSet is empty before this block.
                if (showTable)
                {
                    DataTable dt = objSWMMQuery.GetModeGageConStats();
                    GeneratedData.Tables.Add(dt);
                    GeneratedData.Tables[0].TableName = Global.SWMMModGageConStats;

                    dt = objSWMMQuery.GetModeGageJunStats();
                    GeneratedData.Tables.Add(dt);
                    GeneratedData.Tables[1].TableName = Global.SWMMModGageJunStats;
                }
            }
            catch (NetSTORMIOException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // The label is stored only here, so GageStats, called at the start of this run, sees
            // the label from a previous call, or null on the first run, and then skips its status
            // text.
            ToolStripLbl = toolStripLblGage;
            return GeneratedData;
        }

        /// <summary>
        /// Same pipeline as the overload above, but the caller supplies the interval in seconds.
        /// This overload neither saves the interval to the registry nor sets
        /// objSWMMQuery.Interval_Sec, so that property keeps whatever value an earlier call left in
        /// it.
        /// </summary>
        public DataSet ModGage(bool showTable, ToolStripLabel toolStripLblGage, bool gageSmooth, bool modSmooth, int Interval_Sec)
        {
            DataSet GeneratedData = new DataSet();
            try
            {
                GageStats(showTable, gageSmooth);

                //select db tables
                Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);

                objSWMMQuery.StrSWMMTableName = "_ModelCondStats";
                int rvalT21 = objSWMMQuery.DeleteAllRecords();
                objSWMMQuery.StrSWMMTableName = "_ModelJuncStats";
                int rvalT22 = objSWMMQuery.DeleteAllRecords();

                // Same cfs-to-million-gallons factor as in the other overload, from the supplied
                // interval: 60 s gives 60 × 1728 / 231000000 ≈ 0.000449.
                objSWMMQuery.CfsToMG = Convert.ToSingle(Interval_Sec * (Math.Pow(12, 3)) / 231000000);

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

                toolStripLblGage.Text = "Result query 3 of 3";
                Application.DoEvents();

                objSWMMQuery.StrSWMMTableName = Global.SWMMModGageConStats;
                objSWMMQuery.DeleteModGageConStats();
                objSWMMQuery.InsertTableModGageConStats();
                objSWMMQuery.StrSWMMTableName = Global.SWMMModGageJunStats;
                objSWMMQuery.DeleteModGageJunStats();
                objSWMMQuery.InsertTableModGageJunStats();
                int rvalT16 = objSWMMQuery.InsertIntoModGage();

                if (showTable)
                {
                    DataTable dt = objSWMMQuery.GetModeGageConStats();
                    GeneratedData.Tables.Add(dt);
                    GeneratedData.Tables[0].TableName = Global.SWMMModGageConStats;

                    dt = objSWMMQuery.GetModeGageJunStats();
                    GeneratedData.Tables.Add(dt);
                    GeneratedData.Tables[1].TableName = Global.SWMMModGageJunStats;
                }
            }
            catch (NetSTORMIOException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            ToolStripLbl = toolStripLblGage;
            return GeneratedData;
        }


        /// <summary>
        /// Returns the model reporting timestep in seconds. On SQL Server it takes the largest
        /// Interval in Model_FileNames, treated as minutes, and multiplies by 60, so 5 gives 300.
        /// Otherwise it takes the gap between the first two conduit hydrograph timestamps, falls
        /// back to junction hydrographs, and returns 0 after a message box when neither source
        /// yields rows.
        /// </summary>
        public int GetTimeInterval()
        {
            int interval;
            if (Global.UsingSQLServer)
            {                
                int interval_min = DataAccessLayer.SQLServerAccess.GetIntScalarSQLServer("Select Max(Interval) from Model_FileNames", true);
                interval_min = interval_min * 60;
                return interval_min;
            }
            else
            {
                interval = 0;

                DataTable dtTemp = objSWMMQuery.GetDayTimeFromConduitHydrographs(2);
                if (dtTemp == null || dtTemp.Rows.Count == 0)
                {
                    dtTemp = objSWMMQuery.GetDayTimeFromJunctionHydrographs(2);
                    if (dtTemp == null || dtTemp.Rows.Count == 0)
                    {
                        MessageBox.Show("Failed to get timestep!", "GetTimeInterval");
                        return 0;
                    }

                }

                // Rows 0 and 1 are consecutive timestamps: 00:00:00 and 00:05:00 give 300 seconds,
                // rounded to a whole number by Convert.ToInt32.
                interval = Convert.ToInt32(((DateTime)dtTemp.Rows[1][0]).Subtract((DateTime)dtTemp.Rows[0][0]).TotalSeconds);

                return interval;

            }
        }

        /// <summary>
        /// For each gage flagged with FlowAddition = -1 (Access stores True as -1), the gage's
        /// conduit value is a '+'-joined list of conduits. The hydrograph stored under the joined
        /// name is replaced by the sum of the listed conduits' flows. Sums line up by row position,
        /// not by timestamp, so the listed conduits need the same timestep sequence in the same
        /// order; the times written are those of the last conduit read.
        /// </summary>
        private void CheckForFlowAddition(ToolStripLabel toolStripLblChkFlowAdd)
        {
            Application.DoEvents();
            toolStripLblChkFlowAdd.Text = "Checking for flow addition...";
            Database dao = DataAccessLayer.DAOdbConnection.OpenDatabase();
            string strSQL = "SELECT * FROM Gages WHERE FlowAddition = -1 ";
            Recordset rstGage, rstTemp;
            rstGage = dao.OpenRecordset(strSQL, RecordsetTypeEnum.dbOpenDynaset, 0, LockTypeEnum.dbPessimistic);
            string[] conduit = new string[1];

            double[] FlowAll = new double[1];
            DateTime[] DateTimeAll = new DateTime[1];

            while (!rstGage.EOF)
            {
                FlowAll = new double[1];
                DateTimeAll = new DateTime[1];
                // Old rows under the joined name are deleted first so a rerun replaces the summed
                // series instead of adding a second copy; doubling single quotes keeps the name a
                // valid SQL literal.
                dao.Execute("DELETE * FROM " + Global.SWMMTableConduitHydrographs + " WHERE Conduit ='" + Convert.ToString(rstGage.Fields["conduit"].Value).Replace("'", "''") + "'");
                conduit = Convert.ToString(rstGage.Fields["conduit"].Value).Split('+');
                for (int j = 0; j < conduit.Length; j++)
                {
                    rstTemp = dao.OpenRecordset("SELECT * FROM " + Global.SWMMTableConduitHydrographs + " WHERE Conduit='" + conduit[j].Replace("'", "''") + "'", RecordsetTypeEnum.dbOpenDynaset, 0, LockTypeEnum.dbPessimistic);
                    // MoveLast populates the dynaset so RecordCount reports all rows, not just
                    // those visited; MoveFirst then rewinds for the summing pass.
                    rstTemp.MoveLast();
                    int ctr = 0;
                    FacadeObjects.DisplayData.GrowArrayDouble(ref FlowAll, rstTemp.RecordCount);
                    FacadeObjects.DisplayData.GrowArrayDateTime(ref DateTimeAll, rstTemp.RecordCount);
                        
                    rstTemp.MoveFirst();
                    while (!rstTemp.EOF)
                    {
                        // Each conduit adds into the same slot ctr, so slot k holds the sum of
                        // every listed conduit's k-th row, while DateTimeAll is overwritten by
                        // each conduit in turn.
                        FlowAll[ctr] += (double)rstTemp.Fields["Flowrate"].Value;
                        DateTimeAll[ctr] = rstTemp.Fields["Daytime"].Value;
                        rstTemp.MoveNext();
                        ctr += 1;
                    }
                    rstTemp.Close();

                }
                // The whole table is opened as a dynaset only to append with AddNew; the summed
                // rows are written under the joined conduit name.
                rstTemp = dao.OpenRecordset("SELECT * FROM " + Global.SWMMTableConduitHydrographs, RecordsetTypeEnum.dbOpenDynaset, 0, LockTypeEnum.dbPessimistic);
                for (int i = 0; i < FlowAll.Length - 2; i++)
                {
                    rstTemp.AddNew();
                    rstTemp.Fields["Conduit"].Value = rstGage.Fields["conduit"];
                    rstTemp.Fields["Daytime"].Value = DateTimeAll[i];
                    rstTemp.Fields["Flowrate"].Value = FlowAll[i];
                    rstTemp.Update(1, false);
                }
                rstTemp.Close();
                rstGage.MoveNext();
            }
            rstGage.Close();

        }

        /// <summary>
        /// Rebuilds _GageStats from raw gage data or, when gageSmooth is true, from the smoothed
        /// table. It reads the user's gage flow and depth units and sets three factors on
        /// objSWMMQuery for the insert query: gage flow to the display flow unit, gage flow to mgd,
        /// and gage depth to feet. If no unit definition row exists, it warns and returns an empty
        /// DataSet after _GageStats has already been emptied.
        /// </summary>
        public DataSet GageStats(bool showTable, bool gageSmooth)
        {
            DataSet GeneratedData = new DataSet();

            Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);

            objSWMMQuery.StrSWMMTableName = "_GageStats";
            objSWMMQuery.DeleteAllRecords();

            DataTable dtTemp = objSWMMQuery.GetUnitDefinition();
            if (dtTemp.Rows.Count < 1)
            {
                MessageBox.Show("Specify units using CS Reporter | Define Units", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return GeneratedData;
            }

            string strMyFlowUnit = dtTemp.Rows[0]["GageFlow"].ToString();
            string strMyLengthUnit = dtTemp.Rows[0]["GageDepth"].ToString();
            objSWMMQuery.GageFlowUnit = strMyFlowUnit;
            CSUnitDefinition.PlotType = "Flowrate";
            CSUnitDefinition.IpUnit = strMyFlowUnit;
            // An empty display unit falls back to cfs, so the factor is always defined.
            string strOpUnit = objSWMMQuery.GetDispUnits_Flow();
            GageStatsFlowRateUnit = strOpUnit;
            if (!String.IsNullOrEmpty(GageStatsFlowRateUnit))
                CSUnitDefinition.OpUnit = GageStatsFlowRateUnit;
            else
                CSUnitDefinition.OpUnit = "cfs";
            objSWMMQuery.GageStatsFlowRate = CSUnitDefinition.ConvertUnit();
                      
            // CSUnitDefinition is static, so PlotType and both units are set again before each
            // ConvertUnit, even when some values have not changed.
            CSUnitDefinition.PlotType = "Flowrate";
            CSUnitDefinition.IpUnit = strMyFlowUnit;
            CSUnitDefinition.OpUnit = "mgd";
            objSWMMQuery.GageFlowToMGD = CSUnitDefinition.ConvertUnit();

            CSUnitDefinition.PlotType = "Depth";
            CSUnitDefinition.IpUnit = strMyLengthUnit;
            CSUnitDefinition.OpUnit = "feet";
            objSWMMQuery.GageDepthToFeet = CSUnitDefinition.ConvertUnit();

            // The smoothed source holds whatever the last GageSmooth run wrote.
            if (!gageSmooth)
                objSWMMQuery.InsertIntoGageStatsFromGageData();
            else
                objSWMMQuery.InsertIntoGageStatsFromGageSmooth();

            if (showTable)
            {
                objSWMMQuery.StrSWMMTableName = "_GageStats";
                DataTable dt = objSWMMQuery.GetAllRecords();
                dt.TableName = "Flow Gage Statistics by Storm";
                GeneratedData.Tables.Add(dt);
                Application.DoEvents();
                // toolStripLbl is still null here when GageStats runs inside the first ModGage
                // call, because ModGage stores the label only at its end.
                if (toolStripLbl != null)
                {
                    toolStripLbl.Text = "";
                    toolStripLbl.Text = "Results in _GageStats";
                }
            }
            return GeneratedData;
        }


        /// <summary>
        /// Smooths each observed gage on SQL Server with a trailing moving average over
        /// SmoothMinutes and bulk-inserts the results. The table named by Global.SWMMTableGages is
        /// cleared first. Then each gage is read in FileName and DateTime order, and water level,
        /// velocity and flow each keep a queue of recent values. Every input row yields one output
        /// row holding the queue averages; null readings count as 0.
        /// </summary>
        public void GageSmoothSQLServer(int SmoothMinutes)
        {
            DataAccessLayer.SQLServerAccess.ClearHydrographTable(Global.SWMMTableGages, true);
            Application.DoEvents();
            toolStripLbl.Text = "Smoothing Gage data";
            int xcount = 1;

            List<string> lstGageIDs = DataAccessLayer.SQLServerAccess.GetList("Select Cast(GageID as varchar(10)) from Observed_Gages");
    

            foreach (string sGageID in lstGageIDs)
            {
                //--- interval of gage to cast from
                int interval = 0;
                // The gage interval is in minutes. A missing or non-positive interval ends the
                // whole method, so gages already processed keep their inserted rows and later
                // gages get none.
                object INT1 = DataAccessLayer.SQLServerAccess.GetScalarSQLServer("Select Interval from Observed_Gages where GageID = " + sGageID, true);
                if (INT1 != null && !(DBNull.Value.Equals(INT1)))
                {
                    interval = (int)INT1;
                }
                int xNumberOfRecords = 0;
                if (interval > 0)
                {
                    // Window size in rows, by integer division and at least 1: 15 minutes over a
                    // 5-minute interval gives 3, over a 4-minute interval also 3, and 3 minutes
                    // over 5 gives 1, which means no smoothing.
                    xNumberOfRecords = Math.Max(1, SmoothMinutes / interval);
                }
                else
                {
                    MessageBox.Show("Error calculating timeseries interval", "GageSmoothSQLServer");
                    MessageBox.Show("Make sure Interval field of Observed_Gages table is populated (minutes).");
                    return;
                }


                // Half the window, truncated to whole minutes: 15 gives 7. Each output time is
                // moved back by this so the trailing average sits nearer the middle of its window.
                TimeSpan dtSMoothInterval = new TimeSpan(0, SmoothMinutes / 2, 0);

                string strSQLDT = "SELECT * FROM ";
                strSQLDT = strSQLDT + Global.SWMMTable_GageSmooth;
                // WHERE 1 = -1 matches no row, so the adapter fills dt with the smoothed table's
                // columns only, giving the schema that NewRow needs.
                strSQLDT = strSQLDT + " WHERE 1 = -1 ";

                string strSqlG1 = "SELECT GageID, [DateTime], WaterLevel, Ftpersec, Flowrate, 'NA' as FileName  FROM ";
                strSqlG1 = strSqlG1 + Global.SWMMTableGageData;
                strSqlG1 = strSqlG1 + " WHERE GageID = " + sGageID; 
                strSqlG1 = strSqlG1 + " ORDER BY FileName, [DateTime]";
                
                
                string myConnStr = Global.SQLServerOLEDBConnString;
                var dbConn = new OleDbConnection(myConnStr);
                try
                {
                    dbConn.Open();
                    DataTable dt = new DataTable();
                    OleDbDataAdapter d = new OleDbDataAdapter(strSQLDT, dbConn);
                    d.Fill(dt);
                    OleDbCommand cmd1 = new OleDbCommand(strSqlG1, dbConn);
                    OleDbDataReader r = cmd1.ExecuteReader();
                    Application.DoEvents();
                    toolStripLbl.Text = "Smoothing Gage Data " + xcount.ToString() + "/" + lstGageIDs.Count.ToString() + " : " + sGageID;
                    Application.DoEvents();


                    Queue<double> queWL = new Queue<double>();
                    Queue<double> queFtpersec = new Queue<double>();
                    Queue<double> queFlowrate = new Queue<double>();

                    try
                    {
                        // The key starts at a value a numeric gage ID cannot produce, so the
                        // queues are cleared on the first row.
                        string sPreviousKey = ":";
                        
                        while (r.Read())
                        {
                            int GageIDDataReader = Convert.ToInt32(sGageID.Trim());
                            DateTime dtDateTime = r.GetDateTime(1);
                            double xwl = 0;
                            if (!(DBNull.Value.Equals(r.GetValue(2)))) { xwl = r.GetFloat(2); }
                            double xftpersec = 0;
                            if (!(DBNull.Value.Equals(r.GetValue(3)))) { xftpersec = r.GetFloat(3); }
                            double xflowrate = 0;
                            if (!(DBNull.Value.Equals(r.GetValue(4)))) { xflowrate = r.GetFloat(4); }
                            String xDelimiter = "";

                            // The delimiter is empty, so the key is the same for every row of this
                            // gage: the queues reset only on its first row, and the window runs on
                            // across FileName boundaries.
                            string sCurrentKey = sGageID.Trim() + xDelimiter ;

                            if (sCurrentKey != sPreviousKey)
                            {
                                queFlowrate.Clear();
                                queFtpersec.Clear();
                                queWL.Clear();
                            }

                            // Each queue is trimmed after each enqueue, so it never holds more
                            // than xNumberOfRecords values; early rows average fewer. With a
                            // window of 3 and flows 3, 6, 9, 12, the averages are 3, 4.5, 6, 9.
                            queWL.Enqueue((double)xwl);
                            while (queWL.Count > xNumberOfRecords) queWL.Dequeue();
                            queFtpersec.Enqueue((double)xftpersec);
                            while (queFtpersec.Count > xNumberOfRecords) queFtpersec.Dequeue();
                            queFlowrate.Enqueue((double)xflowrate);
                            while (queFlowrate.Count > xNumberOfRecords) queFlowrate.Dequeue();


                            
                            DataRow dr = dt.NewRow();
                            dr.SetField("GageID", GageIDDataReader);
                            dr.SetField("DateTime", dtDateTime.Subtract(dtSMoothInterval));
                            dr.SetField("WaterLevel", queWL.Average());
                            dr.SetField("Ftpersec", queFtpersec.Average());
                            dr.SetField("Flowrate", queFlowrate.Average());

                            dt.Rows.Add(dr);




                            sPreviousKey = sCurrentKey;
                        }
                        // Rows go out in one bulk copy only after the reader is exhausted, so an
                        // error while reading a gage inserts none of its rows.
                        dt.AcceptChanges();
                        DataAccessLayer.SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(dt, "Gagenum", true);
                    }
                    catch (Exception e2)
                    {
                        MessageBox.Show(e2.Message, "Error in GageSmoothSQLServer 1");
                    }
                    finally
                    {
                        r.Close();
                        Application.DoEvents();
                        // The progress counter advances in this finally, so it counts every gage
                        // whose reader opened, whether or not its insert succeeded.
                        xcount = xcount + 1;

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error in GageSmoothSQLServer 2");
                }
                finally
                {
                    if (dbConn.State == System.Data.ConnectionState.Open)
                    {
                        dbConn.Close();
                    }
                    dbConn = null;
                }
            }
            return;
        }
        /// <summary>
        /// Does nothing when SmoothMinutes is 0 or less. On SQL Server it delegates. Otherwise it
        /// uses the Access database through DAO: temporary MeanH, MeanQ and MeanV columns are added
        /// to GageData, filled by TSMovingAvg, copied with the other fields into _GageSmooth, and
        /// dropped again. Each statement swallows its own error, so later steps still run when an
        /// earlier one fails.
        /// </summary>
        public void GageSmooth(int SmoothMinutes)
        {

            if (SmoothMinutes > 0)
            {
                if (Global.UsingSQLServer)
                {
                    GageSmoothSQLServer(SmoothMinutes);
                }
                else
                {
                    Database dao = DataAccessLayer.DAOdbConnection.OpenDatabase();

                    string SqlQuery = "";
 
                    try  //add new columns
                    {
                        dao.Execute("Alter Table GageData Add  MeanH double, MeanQ double, MeanV double");
                    }
                    catch {; }  //--- if already exists no need to rewrite

                    try
                    {
                        // SELECT TOP 1 INTO copies GageData's structure and one row; the DELETE
                        // below removes that row, so _GageSmooth starts empty on every run.
                        dao.Execute("select top 1 * into _GageSmooth from GageData");
                    }
                    catch {; }  //--- if already exists no need to rewrite

                    try  //empty table
                    {
                        dao.Execute("Delete * from [_GageSmooth]");
                    }
                    catch {; }

                    // Sorting by gage and time gives TSMovingAvg contiguous runs per gage, and its
                    // grouping compares each row with the ones before it.
                    SqlQuery = "SELECT * FROM GageData ORDER BY gagenum, DATETIME";
                    TSMovingAvg("WaterLevel", "MeanH", "GageNum", SmoothMinutes, SqlQuery, true);
                    TSMovingAvg("FtPerSec", "MeanV", "GageNum", SmoothMinutes, SqlQuery, true);
                    TSMovingAvg("FlowRate", "MeanQ", "GageNum", SmoothMinutes, SqlQuery, true);
                    try  //copy GageData to tabele with  smoothed field
                    {
                        // The smoothed means land in the WaterLevel, FtPerSec and FlowRate columns
                        // of _GageSmooth, so readers of that table see smoothed values under the
                        // raw column names.
                        dao.Execute("INSERT INTO _GageSmooth (GageNum, [DateTime], WaterLevel, FtPerSec, FlowRate,FileName) " +
                                    "SELECT gagenum, [Datetime], MeanH, MeanV, MeanQ, FileName FROM GageData");
                    }
                    catch {; }

                    //move gage times with half smooth interval back
                    try
                    {
                        // Access stores dates as days, so SmoothMinutes / 1440 is the window in
                        // days: 15 minutes shifts each time back by 0.5 × 15 / 1440 ≈ 0.0052 days,
                        // or 7.5 minutes. The SQL Server path truncates the same shift to whole
                        // minutes.
                        dao.Execute("UPDATE _GageSmooth SET [DateTime] = [DateTime] - 0.5 * " + SmoothMinutes.ToString() + "/ 1440");
                    }
                    catch {; }

                    try  //drop column
                    {
                        dao.Execute("Alter Table GageData Drop MeanH, MeanQ, MeanV");
                    }
                    catch {; }
                }
            }

        }
        /// <summary>
        /// Writes a trailing moving average of SourceField into TargetField for every row of the
        /// txtRecordset query, in the order the query returns them. Rows are grouped by consecutive
        /// equal LocationField plus FileName, and each group restarts the sum buffer. The window in
        /// rows is SmoothInterval divided by the timestep in minutes. That timestep comes per gage
        /// from the Gages table when isGage is true; otherwise it is read once from the first two
        /// model hydrograph timestamps.
        /// </summary>
        private void TSMovingAvg(string SourceField, string TargetField, string LocationField,
                                   int SmoothInterval, string txtRecordset, bool isGage)
        {
            string sLocation = "";
            string sCurrentFN = "";


            Field fldData = (Field)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("A1EB89D6-0A9C-4575-A0AE-654A990A454C")));
            Field fldTarget = (Field)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("A1EB89D6-0A9C-4575-A0AE-654A990A454C")));
            Field fldFN = (Field)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("A1EB89D6-0A9C-4575-A0AE-654A990A454C")));
            double TSingle = 0;
            Database dao = DataAccessLayer.DAOdbConnection.OpenDatabase();
            Recordset rstInput = dao.OpenRecordset(txtRecordset, RecordsetTypeEnum.dbOpenDynaset, 0, LockTypeEnum.dbOptimistic);

            // An empty source leaves TargetField untouched.
            if (rstInput.EOF)
            {
                return;
            }
            else
            {
                rstInput.MoveFirst();
            }
            fldData = rstInput.Fields[SourceField];

            // fldTarget holds the location field used for grouping; the output column is written
            // by name through TargetField.
            fldTarget = rstInput.Fields[LocationField];
            fldFN = rstInput.Fields["FileName"];
            int Interval = 0;
            if (!isGage)
            {
                DataTable dt = objSWMMQuery.GetDayTimeFromConduitHydrographs();
                if (dt.Rows.Count == 0)
                {
                    dt = objSWMMQuery.GetDayTimeFromJunctionHydrographs();
                }
                // Model timestep in minutes from the first two timestamps, so 00:00 and 00:15 give
                // 15.
                Interval = Convert.ToInt32(((DateTime)dt.Rows[1][0]).Subtract((DateTime)dt.Rows[0][0]).TotalMinutes);
               
            }
            int Points;
            do
            {
                // X is reset for each group; X[k] holds the sum of the latest k values, using
                // slots 1 to 99.
                double[] X = new double[100];
                sLocation = (string)fldTarget.Value;
                if (DBNull.Value.Equals(fldFN.Value))
                {
                    sCurrentFN = (string)fldTarget.Value;
                }
                else
                {
                    sCurrentFN = (string)fldTarget.Value + (string)fldFN.Value;
                }
                if (isGage)
                {
                    txtRecordset = "SELECT Interval as GageInterval FROM gages WHERE Gagenum='" + sLocation.Replace("'", "''") + "'";
                    Recordset rstGage = dao.OpenRecordset(txtRecordset, RecordsetTypeEnum.dbOpenDynaset, 0, LockTypeEnum.dbOptimistic);
                    // A gage with no row or a null interval keeps the previous value, which is 0
                    // before the first gage that has one.
                    Interval = Convert.ToInt32(rstGage.EOF || rstGage.Fields["GageInterval"].Value == null || rstGage.Fields["GageInterval"].Value is DBNull ? Interval : rstGage.Fields["GageInterval"].Value);
                    rstGage.Close();
                }
                if (Interval > 0)
                {
                    // Window in rows, by integer division and at least 1: 60 minutes over a
                    // 15-minute interval gives 4, and 10 over 15 gives 1.
                    Points = Math.Max(1, SmoothInterval / Interval);
                }
                else
                {
                    // Returning here stops the whole pass: earlier groups keep their averages, and
                    // the remaining rows keep their old TargetField values.
                    MessageBox.Show("Gage interval for " + sLocation + " in Gages table " +
                                    "is zero. Enter a valid number to continue");
                    return;
                }
                string sDelimiter = "";
                if (fldFN.Value is DBNull == false)
                {
                    sDelimiter = Convert.ToString(fldFN.Value);
                }
                // The group goes on while the current row's location plus file name matches the
                // key built at the top of the outer loop; the first mismatch starts a new group.
                while (fldTarget.Value.ToString() + sDelimiter == sCurrentFN)
                {
                    // A null or empty reading leaves X unchanged, so that row gets the same
                    // average as the row before it.
                    if (fldData.Value != null && fldData.Value.ToString() != "")
                    {
                        // Shifts the window: each X[i] becomes the old X[i-1] plus the new value,
                        // then X[1] holds the new value alone. With Points 3 and values 3, 6, 9,
                        // 12, X[3] becomes 3, 9, 18, 27, giving averages 1, 3, 6, 9, because early
                        // rows are divided by Points before that many values exist.
                        for (int i = Points; i >= 2; i = i - 1)
                        {
                            X[i] = X[i - 1] + Convert.ToDouble(Convert.ToDouble(fldData.Value));
                        }
                        if (fldData.Value.ToString() != "")
                        {
                            X[1] = Convert.ToDouble(fldData.Value);
                        }
                    }

                    // Edit, then assigning TargetField and calling Update, writes the average into
                    // the current row before MoveNext advances.
                    rstInput.Edit();
                    TSingle = X[Points] / Points;
                    // A NaN average is stored as 0.
                    if (TSingle.ToString() == "NaN")
                    {
                        TSingle = 0;
                    }
                    rstInput.Fields[TargetField].Value = TSingle;
                    rstInput.Update(1, false);
                    rstInput.MoveNext();//move to next data point
                    if (rstInput.EOF)
                    {
                        break;
                    }
                    // The file name comes from the newly current row so the loop test compares it
                    // with the group key; a null file name keeps the previous one.
                    if (fldFN.Value is DBNull == false)
                    {
                        sDelimiter = Convert.ToString(fldFN.Value);
                    }
                }

            } while (!rstInput.EOF);
            rstInput.Close();
            dao.Close();
        }
    }
}

/*
 * Computes event statistics for model outfalls and shows summary grids, working against either SQL
 * Server or an Access database depending on Global.UsingSQLServer. CSOStatsByEvent clears the
 * result tables, collects hydrograph rows above a flow or depth threshold, and numbers the storm
 * events at each outfall. It then works out the record length in years and fills
 * _ModelOutfallStatsByFlow and _CSOStats through the shared SWMMReporterQuery object. The summary
 * methods (flow, duration, node storage and the two named summaries) read those tables. They build
 * temporary views, query definitions or tables, show pivoted results in MDI child windows through
 * FillDataGrid, and drop the temporary objects again. Most report methods return 0 when every step
 * works and subtract one for each step that throws, so a negative result counts failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.Office.Interop.Access.Dao;
using System.Data.SqlClient;

namespace NetStorm
{
    /// <summary>
    /// Every method here shares the single objSWMMQuery instance, and its table name, query,
    /// interval and year settings persist between calls. Each step therefore sets the property it
    /// needs just before the call that reads it, and a change to one step's settings can affect the
    /// next call.
    /// </summary>
    public class CSO
    {

        /// <summary>
        /// SQL Server path of the event analysis, reached only from CSOStatsByEvent after that
        /// method has cleared the result tables and appended the threshold rows to
        /// _OutfallHydrographs. It numbers the events in memory, writes the Event column back,
        /// stores the record length in NumYears, builds the statistics tables, and returns the
        /// _CSOStats rows.
        /// </summary>
        public DataTable CSOStatsByEvent_SQLServer_Fork(float InterEvent
            , double MinFlow, double MinDepth, string ReferenceLocation, ToolStripLabel toolStripLbl, ref double NumYears, string strUnits)
        {

            // The label is the only progress feedback, so it is updated before each long step.
            toolStripLbl.Text = "Identifying events";
            //Parameters are the same as those in the Access version
            string strCurOutfall = string.Empty;
            // The first row of each outfall always sets eventNum to 1, so these starting values
            // only need to hold until that row is read.
            DateTime dayOfLastEvent = DateTime.MinValue;
            int eventNum = 0;

            //Open the Outfall Hydrographs table for updating
            string strSQLCmd = "SELECT [ID], [Outfall], [DayTime], [Event] FROM [_OutfallHydrographs] " +
                "WHERE ";
            // Without a reference location, every outfall's rows at or above MinFlow are numbered.
            // With one, only that outfall's rows at or above MinDepth are numbered here.
            // CalcReferenceLocEvents later copies those event numbers onto the other locations'
            // rows that share a timestamp.
            if (ReferenceLocation == null || ReferenceLocation.Length < 1)
            {
                strSQLCmd = strSQLCmd + "Flowrate >=" + MinFlow.ToString();
            }
            else
            {
                // Single quotes in the location name are doubled so the SQL string literal stays
                // well-formed for names such as O'Neil.
                strSQLCmd = strSQLCmd + "Depth >=" + MinDepth.ToString() + " AND Outfall = '" + ReferenceLocation.Replace("'", "''") + "'";
            }
            //Required order
            strSQLCmd += " Order by Outfall, Daytime";

            // This connection is used only to read the rows. The write goes through BulkUpdate
            // after the connection is closed.
            SqlConnection InOutfallHydrographs = new SqlConnection(Global.SQLServerConnString);
            InOutfallHydrographs.Open();
            SqlDataAdapter InOutfallAdapter = new SqlDataAdapter(strSQLCmd, InOutfallHydrographs);
            DataTable InOutfallDT = new DataTable();
            // FillSchema runs before Fill so the in-memory table gets the source column types and
            // the ID key. BulkUpdate matches rows on ID.
            InOutfallAdapter.FillSchema(InOutfallDT, SchemaType.Source);
            InOutfallAdapter.Fill(InOutfallDT);
            InOutfallAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            SqlCommandBuilder builder = new SqlCommandBuilder(InOutfallAdapter);
            SqlCommand cm1 = builder.GetInsertCommand();
            SqlCommand cm2 = builder.GetDeleteCommand();

            SqlCommand cm3 = new SqlCommand("Update [_OutfallHydrographs] set [Event] = @Event where [ID] = @ID", InOutfallHydrographs);
            cm3.Parameters.Clear();
            SqlParameter prm1 = cm3.Parameters.Add("Event", SqlDbType.Int, 4, "Event");
            SqlParameter prm2 = cm3.Parameters.Add("ID", SqlDbType.Int, 4, "ID");
            prm2.SourceVersion = DataRowVersion.Original;

            cm3.UpdatedRowSource = UpdateRowSource.None;

            int ret;

            //Get data set
            foreach (DataRow cur in InOutfallDT.Rows)
            {
                //Check for new event
                string testOutfall = cur["Outfall"].ToString();
                // Convert.ToDateTime throws on a DBNull DayTime, so every selected row must carry
                // a timestamp.
                DateTime hydrographTime = Convert.ToDateTime(cur["DayTime"]);
                // The ORDER BY on Outfall then DayTime is what makes this test work: a change of
                // outfall name means the previous outfall's rows are finished, so numbering
                // restarts at 1 instead of carrying on from the last outfall.
                if ((testOutfall != strCurOutfall))
                {
                    strCurOutfall = testOutfall;
                    eventNum = 1;
                }
                else
                {
                    // A new event starts only when the gap since the previous reading is strictly
                    // longer than InterEvent hours. Example: with InterEvent = 6 and readings at
                    // 10:00, 11:00 and 17:00, the 17:00 row is exactly 6 hours after 11:00 and
                    // stays in the same event. A reading at 17:01 would start event 2.
                    if (DateTime.Compare(hydrographTime, dayOfLastEvent.Add(TimeSpan.FromHours(InterEvent))) > 0)
                    {
                        eventNum = eventNum + 1;
                        toolStripLbl.Text = strCurOutfall + " Event " + Convert.ToString(eventNum) + " starting " + hydrographTime.ToString("MM/dd/yy");
                    }
                }
                // The reference time moves forward on every row, so the gap is measured from the
                // previous reading and not from the start of the event. A long run of closely
                // spaced readings therefore stays one event however long it lasts.
                dayOfLastEvent = hydrographTime;
                cur.BeginEdit();
                // Editing the row marks it as modified in the DataTable. The later bulk write
                // sends only the ID and Event columns of this table.
                cur.SetField<Int32>("Event", eventNum);
                cur.EndEdit();
            }

            // The adapter and connection are released before the bulk write so that write does not
            // overlap with this open connection.
            InOutfallAdapter.Dispose();
            InOutfallAdapter = null;
            InOutfallHydrographs.Close();
            InOutfallHydrographs.Dispose();
            InOutfallHydrographs = null;

            //SAVE CHANGES USING BULK UPDATE METHOD
            //we don't want to save all the columns, just those updated
            ret = DataAccessLayer.SQLServerAccess.BulkUpdate("_OutfallHydrographs", InOutfallDT, "ID", "Event", "ID");
            // The table is disposed only after BulkUpdate has written it back; disposing it
            // earlier would lose the event numbers.
            InOutfallDT.Dispose();
            InOutfallDT = null;

            toolStripLbl.Text = "Computing dataset duration";
            //Calculate # of years
            DataTable dt = DataAccessLayer.SQLServerAccess.SqlDT("SELECT min(DayTime) as FirstDay, max(DayTime) as LastDay FROM " + Global.SWMMTableConduitHydrographs);
            // The MIN/MAX aggregate always returns one row. If the hydrograph table is empty, both
            // values are DBNull, ToString gives an empty string, and Convert.ToDateTime throws,
            // which ends the method.
            DataRow row = dt.Rows[0];
            DateTime dtFirstDay = Convert.ToDateTime(row[0].ToString());
            DateTime dtLastDay = Convert.ToDateTime(row[1].ToString());
            dt.Dispose();
            dt = null;


            // Both ends are snapped to month boundaries. The start becomes the first of the first
            // month, and the finish becomes the first of the month after the last reading, so
            // partial months count as whole ones.
            DateTime ReportStart = new DateTime(dtFirstDay.Year, dtFirstDay.Month, 1);
            DateTime ReportFinish = new DateTime(dtLastDay.AddMonths(1).Year, dtLastDay.AddMonths(1).Month, 1);
            // 30.4375 is 365.25 / 12, the average month length in days, so the rounded quotient is
            // a whole number of months. Example: a record running from mid-March to early February
            // two years later spans 730 or 731 days. That is about 24.0 months, rounded to 24, so
            // NumYears = 2.0.
            NumYears = (Math.Round(ReportFinish.Subtract(ReportStart).Days / 30.4375, 0)) / 12;

            //Query to location of summary table for reference location or summary of entire system
            if ((ReferenceLocation != null) && ReferenceLocation.Length > 0)
            {
                // Runs only in reference mode, after the reference outfall's own rows have been
                // numbered above, because it reads those Event values.
                toolStripLbl.Text = "Computing event IDs at all locations";
                this.CalcReferenceLocEvents(ReferenceLocation, toolStripLbl);
            }
            // The statistics are built from the Event numbers just written, so this call must come
            // after event numbering and after any reference propagation.
            ret = objSWMMQuery.InsertIntoModelOutfallStatsByFlow(strUnits);    //MG/2MG units
            toolStripLbl.Text = "Compiling annual totals";
            // InsertIntoCSOStats reads the table name and ReportYears from the shared query
            // object, so both are set first; ReportYears carries the record length computed above.
            objSWMMQuery.StrSWMMTableName = "_ModelOutfallStatsByFlow";
            objSWMMQuery.ReportYears = NumYears;
            ret = objSWMMQuery.InsertIntoCSOStats();
            // The table name is switched to _CSOStats so GetAllRecords reads the freshly built
            // totals, returning the listed columns sorted by Outfall.
            objSWMMQuery.StrSWMMTableName = "_CSOStats";
            DataTable dtResults = objSWMMQuery.GetAllRecords(" [Outfall], [VolMG], [Hours], [Events], [QMax] ", "", "[Outfall]");
            dtResults.TableName = "System Event Totals";
            toolStripLbl.Text = "Statistics compiled to _CSOStats";
            return dtResults;
        }

        /// <summary>
        /// Entry point for the event analysis. It prepares the working tables and then either hands
        /// off to the SQL Server path or numbers events through DAO in Access. NumYears receives
        /// the record length in years, and the returned table holds the _CSOStats totals, or null
        /// if the Access path fails.
        /// </summary>
        public DataTable CSOStatsByEvent(float InterEvent
            , double MinFlow, double MinDepth, string ReferenceLocation, ToolStripLabel toolStripLbl, ref double NumYears, string strUnits)
        {
            int ret = 0;
            // The database path read from the registry is stored in Global.DB_SWMMReport for the
            // data access code that follows.
            Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);

            // Lets the form repaint and process pending messages before the long-running steps
            // begin.
            Application.DoEvents();

            //Clear old collections
            toolStripLbl.Text = "Clearing old results";
            // All three result tables are emptied so the numbering and statistics start from
            // nothing; each DeleteAllRecords acts on whatever StrSWMMTableName holds at the moment
            // of the call.
            objSWMMQuery.StrSWMMTableName = "_OutfallHydrographs";
            ret = objSWMMQuery.DeleteAllRecords();
            objSWMMQuery.StrSWMMTableName = "_ModelOutfallStatsByFlow";
            ret = objSWMMQuery.DeleteAllRecords();
            objSWMMQuery.StrSWMMTableName = "_CSOStats";
            ret = objSWMMQuery.DeleteAllRecords();

            toolStripLbl.Text = "Checking timestep";
            // The model time step is read from the data and passed to the query object as seconds
            // text. It is also saved in the registry under DataInterval, so later runs see the
            // same interval.
            CalibrationEventsSummary objCECCheck = new CalibrationEventsSummary();
            int intTimestep;
            intTimestep = objCECCheck.GetTimeInterval();
            objSWMMQuery.Interval_Sec = Convert.ToString(intTimestep);
            RegistryHelper.SaveSetting("CS Reporter", "DataInterval", intTimestep.ToString());

            //Add Appropriate Flows
            toolStripLbl.Text = "Collecting data above thresholds";
            // Query is set to the append query's name before the append, and the threshold rows
            // land in _OutfallHydrographs for both database types.
            objSWMMQuery.Query = "Append_OutfallHydrographs";

            ret = objSWMMQuery.Append_OutfallHydrographs(MinFlow, MinDepth);

            // Everything above is shared by both back ends; only the numbering and statistics
            // steps differ from here on.
            if (Global.UsingSQLServer)
            {
                return CSOStatsByEvent_SQLServer_Fork(InterEvent,  MinFlow, MinDepth, ReferenceLocation, toolStripLbl, ref NumYears, strUnits);
            }
            else
            {



                // Same numbering rules as the SQL Server path, applied row by row through a DAO
                // recordset instead of an in-memory table.
                toolStripLbl.Text = "Identifying events";
                //We cannot do the event analysis in pure SQL, because there are lags in the
                //impacts of up-gradient discharges on downstream flows
                //Get collections containing data above FlowThreshold in correct order
                //Parameters are the same as those in the Access version
                string strCurOutfall = string.Empty;
                DateTime dayOfLastEvent = DateTime.MinValue;
                int eventNum = 0;
                string strSQLCmd;

                //Open the Outfall Hydrographs table for updating
                Database db;
                // The DAO database stays open for numbering, record length and statistics, and is
                // closed in the finally below.
                db = DataAccessLayer.DAOdbConnection.OpenDatabase();
                strSQLCmd = "SELECT * FROM [_OutfallHydrographs] WHERE ";
                if (ReferenceLocation == null || ReferenceLocation.Length < 1)
                {
                    strSQLCmd = strSQLCmd + "Flowrate >=" + MinFlow.ToString();
                }
                else
                {
                    strSQLCmd = strSQLCmd + "Depth >=" + MinDepth.ToString() + " AND Outfall = '" + ReferenceLocation.Replace("'", "''") + "'";
                }
                //Required order
                strSQLCmd += " Order by Outfall, Daytime";
                DataTable dt = null;
                //Get data set

                try
                {
                    // The same threshold filter and Outfall/DayTime ordering as the SQL Server
                    // path; the per-row logic depends on that order.
                    Recordset rsOutfallHydrographs = db.OpenRecordset(strSQLCmd);
                    while (!rsOutfallHydrographs.EOF)
                    {
                        //Check for new event
                        if (Convert.ToString(rsOutfallHydrographs.Fields["Outfall"].Value).ToString() != strCurOutfall)
                        {
                            strCurOutfall = Convert.ToString(rsOutfallHydrographs.Fields["Outfall"].Value);
                            eventNum = 1;
                        }
                        else
                        {
                            if (Convert.ToDateTime(rsOutfallHydrographs.Fields["DayTime"].Value).CompareTo(dayOfLastEvent.Add(TimeSpan.FromHours(InterEvent))) > 0)
                            {
                                eventNum = eventNum + 1;
                                toolStripLbl.Text = strCurOutfall + " Event " + Convert.ToString(eventNum) + " starting " + Convert.ToDateTime(rsOutfallHydrographs.Fields["DayTime"].Value).ToString("MM/dd/yy");
                            }
                        }
                        // The previous reading's time is stored before the edit, so the next row
                        // is compared with this one.
                        dayOfLastEvent = Convert.ToDateTime(rsOutfallHydrographs.Fields["DayTime"].Value);
                        rsOutfallHydrographs.Edit();
                        rsOutfallHydrographs.Fields["event"].Value = eventNum;
                        // Each row is written back immediately through the recordset before moving
                        // on, so the numbering goes to the table one row at a time.
                        rsOutfallHydrographs.Update(1, false);
                        rsOutfallHydrographs.MoveNext();
                    }
                    rsOutfallHydrographs = null;
                    toolStripLbl.Text = "Computing dataset duration";
                    //Calculate # of years
                    Recordset rs = db.OpenRecordset("SELECT min(DayTime) as FirstDay, max(DayTime) as LastDay FROM [Conduit Hydrographs]");
                    DateTime dtFirstDay = Convert.ToDateTime(Convert.ToString(rs.Fields["FirstDay"].Value));
                    DateTime dtLastDay = Convert.ToDateTime(Convert.ToString(rs.Fields["LastDay"].Value));
                    rs.Close();
                    rs = null;


                    DateTime ReportStart = new DateTime(dtFirstDay.Year, dtFirstDay.Month, 1);
                    DateTime ReportFinish = new DateTime(dtLastDay.AddMonths(1).Year, dtLastDay.AddMonths(1).Month, 1);
                    // Same month rounding as the SQL Server path: whole months between month
                    // boundaries, divided by 12.
                    NumYears = (Math.Round(ReportFinish.Subtract(ReportStart).Days / 30.4375, 0)) / 12;

                    //Query to location of summary table for reference location or summary of entire system
                    if ((ReferenceLocation != null) && ReferenceLocation.Length > 0)
                    {
                        toolStripLbl.Text = "Computing event IDs at all locations";
                        // CalcReferenceLocEvents opens its own DAO connection while this one is
                        // still open.
                        this.CalcReferenceLocEvents(ReferenceLocation, toolStripLbl);
                    }
                    //Generate data for ModelOutfallStats table
                    //These functions rely on _ModelOutfallStatsByFlow
                    ret = objSWMMQuery.InsertIntoModelOutfallStatsByFlow(strUnits);    //MG/2MG units
                    //Generate summary data
                    toolStripLbl.Text = "Compiling annual totals";
                    objSWMMQuery.StrSWMMTableName = "_ModelOutfallStatsByFlow";
                    objSWMMQuery.ReportYears = NumYears;
                    ret = objSWMMQuery.InsertIntoCSOStats();
                    objSWMMQuery.StrSWMMTableName = "_CSOStats";
                    // The Access path reads the totals through Get_CSOStatsRecords rather than
                    // GetAllRecords with an explicit column list.
                    dt = objSWMMQuery.Get_CSOStatsRecords();
                    dt.TableName = "System Event Totals";
                    toolStripLbl.Text = "Statistics compiled to _CSOStats";
                    // Returning from inside the try still runs the finally, so the database is
                    // closed on success too.
                    return dt;
                }
                catch
                {

                }
                finally
                {
                    // Runs on success and failure alike, so the DAO database never stays open
                    // after this method.
                    db.Close();
                    db = null;
                }
                // Reached only when an exception was swallowed by the empty catch; dt is then
                // still null, so callers receive null in place of a table.
                return dt;
            }
        }

        //DailyTotals
        public DataSet CSODailyTotals()
        {
            // This method reports through the toolStripLbl field and not a parameter. The field
            // starts as null, so a caller must assign it before calling, or the first label update
            // throws.
            DataSet ds = new DataSet();
            int ret;
            Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);

            Application.DoEvents();

            // The label turns orange while the totals are computed; this method does not reset the
            // color afterwards.
            toolStripLbl.BackColor = Color.Orange;
            toolStripLbl.Text = "Computing daily totals";
            // _DailyFlowbyStructure and _CSOStats are emptied first so the daily results do not
            // mix with earlier runs.
            objSWMMQuery.StrSWMMTableName = "_DailyFlowbyStructure";

            ret = objSWMMQuery.DeleteAllRecords();
            objSWMMQuery.StrSWMMTableName = "_CSOStats";
            ret = objSWMMQuery.DeleteAllRecords();
            //Compile daily results
            objSWMMQuery.Query = "Append _DailyFlowbyStructure";
            // Query is set to the daily append name before this call, and StrSWMMTableName still
            // holds _CSOStats from the clearing step; InsertIntoCSOStats runs with both settings.
            ret = objSWMMQuery.InsertIntoCSOStats();
            //Compile Results
            objSWMMQuery.StrSWMMTableName = "_CSOStats";
            // All rows of _CSOStats are read back and returned as a single-table DataSet.
            DataTable dt = objSWMMQuery.GetAllRecords();
            dt.TableName = "CSO Daily Totals";
            ds.Tables.Add(dt);
            Application.DoEvents();
            toolStripLbl.Text = "Statistics compiled to _CSOStats";
            return ds;
        }
        /// <summary>
        /// Copies the reference outfall's event numbers onto every other outfall. It finds each
        /// reference event's start and end, tags each reference timestamp with its event, and then
        /// updates all _OutfallHydrographs rows sharing those timestamps. The work is done with
        /// temporary DAO queries and tables that are removed before it returns.
        /// </summary>
        private void CalcReferenceLocEvents(string ReferenceLocation, ToolStripLabel toolStripLbl)
        {
            Database db;
            // Uses its own DAO connection, closed in the outer finally.
            db = DataAccessLayer.DAOdbConnection.OpenDatabase();

            try
            {
                //Need several temporary tables and a couple of temporary queries
                //The queries are defined before the tables because the queries point 
                //to _OutfallHydrographs not to the tables in this first step
                toolStripLbl.Text = "Finding start of each event at reference location";
                //Delete query (ignore raised errors)
                try
                {
                    // Each removal of a leftover object sits in its own empty catch, so an object
                    // that does not exist does not stop the run.
                    db.Execute("DROP TABLE EventQry1");
                }
                catch
                {

                }
                try
                {
                    // EventQry1 gives the first timestamp of every numbered event at the reference
                    // outfall. Event > 0 leaves out rows without an event number.
                    db.CreateQueryDef("EventQry1", "SELECT Min(DayTime) AS EventStart, Event FROM _OutfallHydrographs WHERE Event > 0 AND Outfall = '" + ReferenceLocation.Replace("'", "''") + "' GROUP BY Event");
                }
                catch
                {

                }

                toolStripLbl.Text = "Finding end of each event at reference location";
                //Delete query (ignore raised errors)
                try
                {
                    db.Execute("DROP TABLE EventQry2");
                }
                catch
                {

                }
                try
                {
                    // EventQry2 shifts each event's first timestamp back one minute (1/1440 of a
                    // day) and labels it with the previous event's number. Example: if event 3
                    // starts at 14:00, the row reads EndOfEvent 13:59 with NextEvent 2, which
                    // becomes the end of event 2.
                    db.CreateQueryDef("EventQry2", "SELECT Min(DayTime-1/1440) AS EndOfEvent, Event-1 AS NextEvent FROM _OutfallHydrographs WHERE Outfall = '" + ReferenceLocation.Replace("'", "''") + "' GROUP BY Event-1");
                }
                catch
                {

                }

                toolStripLbl.Text = "Identifying start and end time of each reference event";
                try
                {
                    db.Execute("DROP TABLE _tmpEventList");
                }
                catch
                {

                }
                try
                {
                    // The left join pairs each event's start with the end derived from the
                    // following event. The last event has no follower, so IsNull supplies a
                    // far-future end and every later timestamp still falls into it.
                    db.Execute("SELECT Event, EventStart, IIf(IsNull(EndOfEvent), #12/31/2199#, EndOfEvent) AS EventEnd INTO _tmpEventList FROM EventQry1 LEFT JOIN EventQry2 ON EventQry1.Event = EventQry2.NextEvent");
                }
                catch
                {

                }
                toolStripLbl.Text = "Matching reference events to each location";
                //Delete the table if it already exists
                try
                {
                    db.Execute("DROP TABLE _tmpEventTimes");
                }
                catch
                {

                }
                // One row per distinct reference timestamp, with Event starting at 0, to be filled
                // in by the walk below.
                db.Execute("SELECT Distinct DayTime, 0 as Event INTO _tmpEventTimes FROM _OutfallHydrographs Where Outfall = '" + ReferenceLocation.Replace("'", "''") + "' ORDER BY DayTime");
                Recordset rsTimeStamp;
                Recordset rsEvent;
                // Both recordsets are walked forward together in time and event order, like a
                // merge. Each timestamp is compared only with the current event, so the ordering
                // of both queries matters.
                rsTimeStamp = db.OpenRecordset("SELECT * FROM _tmpEventTimes ORDER BY DayTime");
                rsEvent = db.OpenRecordset("SELECT * from _tmpEventList  ORDER BY Event");

                try
                {
                    while (!rsTimeStamp.EOF)
                    {
                        // Rows with a null DayTime are skipped and keep Event 0.
                        if (rsTimeStamp.Fields["DayTime"].Value != System.DBNull.Value)
                        {
                            rsTimeStamp.Edit();
                            // When a timestamp passes the current event's end, the event cursor
                            // moves one step. Example: with event 1 ending at 13:59 and event 2
                            // starting at 14:00, the 14:00 timestamp advances the cursor to event
                            // 2.
                            if (Convert.ToDateTime(rsTimeStamp.Fields["DayTime"].Value) > Convert.ToDateTime(rsEvent.Fields["EventEnd"].Value))
                            {
                                rsEvent.MoveNext();
                                toolStripLbl.Text = "Matching " + Convert.ToDateTime(rsEvent.Fields["EventStart"].Value).ToString("MMM yyyy");
                            }
                            // The timestamp takes the number of the event it falls in, so every
                            // reference time inside an event window gets that event's ID.
                            rsTimeStamp.Fields["Event"].Value = rsEvent.Fields["Event"].Value;
                            rsTimeStamp.Update(1, false);
                        }
                        rsTimeStamp.MoveNext();
                    }
                    rsTimeStamp.Close();
                    rsEvent.Close();

                    //Save the matched events with a SQL update
                    toolStripLbl.Text = "Saving results";
                    // The join is on DayTime alone, so every outfall's row at a tagged timestamp
                    // receives the reference event number. Rows at times with no reference reading
                    // keep the number they had.
                    db.Execute("UPDATE _OutfallHydrographs INNER JOIN _tmpEventTimes ON "
                    + " [_OutfallHydrographs].DayTime = [_tmpEventTimes].DayTime "
                    + " SET [_OutfallHydrographs].Event =  " + "   [_tmpEventTimes].Event"
                    + "   ");
                    toolStripLbl.Text = "Cleaning up";
                }
                finally
                {
                    //Clean up --Always delete temp tables
                    db.DeleteQueryDef("EventQry1");
                    // These cleanup statements are not each wrapped in a try; if one throws, the
                    // rest are skipped and the outer catch reports the error.
                    db.DeleteQueryDef("EventQry2");
                    db.Execute("DROP TABLE _tmpEventTimes");
                    db.Execute("DROP TABLE _tmpEventList");
                }

            }
            catch (Exception ex)
            {
                // Any failure, including one during cleanup, ends here with a message box; nothing
                // is rethrown to CSOStatsByEvent.
                MessageBox.Show(ex.Message, "A previous analysis probably failed. Delete temporary tables/queries from database");
            }
            finally
            {
                // The connection is closed whether the propagation succeeded or not.
                db.Close();
                db = null;
            }
        }

        /// <summary>
        /// SQL Server version of the discharge volume report. It opens two grids: volume by year
        /// and outfall, and volume by event and outfall. The return value is 0 on full success, -1
        /// when no statistics exist, and otherwise a negative count of the steps that failed.
        /// </summary>
        public int FlowSummaries_SQLServer(Form CallingForm)
        {
            int ret = 0;

            string strSQLCmd = "SELECT DISTINCT Outfall FROM [_ModelOutfallStatsByFlow] order by Outfall;";

            // The distinct outfall names become the pivot columns, because a SQL Server PIVOT
            // needs its column list spelled out in the query text.
            List<string> ModelFields = DataAccessLayer.SQLServerAccess.GetList(strSQLCmd);

            // With no rows in _ModelOutfallStatsByFlow there is nothing to pivot, so the method
            // stops before creating any view.
            if (ModelFields.Count() < 1)
            {
                MessageBox.Show("No Records in _ModelOutfallStatsByFlow!", "Error");
                return -1;
            }

            // Builds two parallel lists from the same names. Example: outfalls A and B give
            // strFields " [A] ,  [B] " for column names and strValuesClause " 'A' ,  'B' " for the
            // IN filter.
            string strFields = "";
            string strValuesClause = "";
            foreach (string s in ModelFields)
            {
                if (strFields.Length < 1)
                    strFields = strFields + " [" + s + "] ";
                else
                    strFields = strFields + ", [" + s + "] ";

                if (strValuesClause.Length < 1)
                    strValuesClause = strValuesClause + " '" + s + "' ";
                else
                    strValuesClause = strValuesClause + ", '" + s + "' ";
            }

            //create View
            try
            {
                // QryEventTotals holds one row per Event, with the summed volume of each outfall
                // in its own column. The detail query below joins to it by name, so the view must
                // exist before that query runs.
                strSQLCmd = "Create View QryEventTotals ";
                strSQLCmd = strSQLCmd + " AS SELECT [Event], " + strFields;
                strSQLCmd += " FROM ( ";
                strSQLCmd += " SELECT [VolMG], [Event], [Outfall] ";
                strSQLCmd += " FROM [_ModelOutfallStatsByFlow] ";
                strSQLCmd = strSQLCmd + " WHERE [Outfall] in (" + strValuesClause + ") ";
                strSQLCmd += " ) c ";
                strSQLCmd += " PIVOT ( ";
                strSQLCmd += " Sum(VolMG) ";
                strSQLCmd = strSQLCmd + " FOR [Outfall] in (" + strFields + ") ";
                strSQLCmd += " ) p;";

                // If the view cannot be created, for example because one remains from an earlier
                // run, the error only lowers ret and the later steps still run.
                DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strSQLCmd, false);
            }
            catch
            {
                ret = ret - 1;
            }

            string strMyClientSetting = "";
            // The yearly grid pivots directly on Year(StormStart) without a view, so it does not
            // depend on QryEventTotals.
            string strMySql = " SELECT [Year], " + strFields;
            strMySql += " FROM ( ";
            strMySql += " SELECT [VolMG], Year([StormStart]) as [Year], [Outfall] ";
            strMySql += " FROM [_ModelOutfallStatsByFlow] ";
            strMySql = strMySql + " WHERE [Outfall] in (" + strValuesClause + ") ";
            strMySql += " ) c ";
            strMySql += " PIVOT ( ";
            strMySql += " Sum([VolMG]) ";
            strMySql = strMySql + " FOR [Outfall] in (" + strFields + ") ";
            strMySql += " ) p;";

            try
            {
                // Passing the SQL Server OLE DB connection string makes FillDataGrid read from the
                // server instead of the Access file.
                FillDataGrid(strMySql, "Total Discharge by Year (million gallons)", FormWindowState.Normal, CallingForm, Global.SQLServerOLEDBConnString);
            }
            catch
            {
                ret = ret - 1;
            }

            strMyClientSetting = RegistryHelper.GetSetting("CS Reporter", "ReferenceLocation", "");
            bool blnLocal;
            blnLocal = Convert.ToBoolean(RegistryHelper.GetSetting("CS Reporter", "rbLocal", "true"));
            string strFlowUnits = RegistryHelper.GetSetting("CS Reporter", "FlowUnits", "mgd");

            //Simplify and add StormStart field for Detail query (not varied by location)
            string strMyDetailSetting = "SELECT [StormStart] as [Date], QryEventTotals.* FROM QryEventTotals INNER JOIN _ModelOutfallStatsByFlow ON QryEventTotals.Event = [_ModelOutfallStatsByFlow].Event ";
            // In non-local mode with a reference location, the detail rows are limited to the
            // reference outfall. The join on Event alone otherwise repeats an event once for every
            // outfall row carrying that event.
            if ((strMyClientSetting.Length > 0) && !blnLocal)
                strMyDetailSetting = strMyDetailSetting + "WHERE Outfall='" + strMyClientSetting.Replace("'", "''") + "'";

            try
            {
                DataGridView dgvTarget;
                // This grid is parented to whichever form is active at the moment, not to
                // CallingForm.
                dgvTarget = FillDataGrid(strMyDetailSetting, "Total Discharge by Event (million gallons)", FormWindowState.Normal, Form.ActiveForm, Global.SQLServerOLEDBConnString);
                // If the query failed inside FillDataGrid, the grid has no columns and this index
                // throws; the catch then counts the failure.
                dgvTarget.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            catch
            {
                ret = ret - 1;
            }

            //drop view after done
            try
            {
                // The view is dropped after both grids are filled; the grids hold their own copies
                // of the data.
                strSQLCmd = "Drop view QryEventTotals";

                DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strSQLCmd, false);
            }
            catch
            {
                ret = ret - 1;
            }

            Application.DoEvents();
            // A negative value counts the failed steps; each one lowered ret by one.
            return ret;
        }

        /// <summary>
        /// Access version of the discharge volume report, using DAO crosstab queries. On SQL Server
        /// it returns the result of FlowSummaries_SQLServer without touching Access.
        /// </summary>
        public int FlowSummaries(Form CallingForm)
        {
            int ret = 0;
            if (Global.UsingSQLServer)
                return FlowSummaries_SQLServer(CallingForm);

            Database db;
            db = DataAccessLayer.DAOdbConnection.OpenDatabase();
            try
            {
                string strSQLCmd = "";


                //Create temporary query
                try
                {
                    // Any leftover QryEventTotals is removed first, so the create below does not
                    // fail on a name clash.
                    db.DeleteQueryDef("QryEventTotals");
                }
                catch
                {

                }

                try
                {
                    // A TRANSFORM crosstab creates one column per Outfall value by itself, so the
                    // Access path needs no column list, unlike the SQL Server PIVOT. Volumes are
                    // rounded to one decimal.
                    db.CreateQueryDef("QryEventTotals", "TRANSFORM round(Sum(VolMG),1) SELECT Event FROM _ModelOutfallStatsByFlow GROUP BY Event PIVOT Outfall");
                }
                catch
                {
                    ret = ret - 1;
                }

                //Summary table
                strSQLCmd = "TRANSFORM round(Sum(VolMG),1) AS [MGal] SELECT Year([StormStart]) AS [Year] FROM _ModelOutfallStatsByFlow GROUP BY Year([StormStart]) PIVOT [_ModelOutfallStatsByFlow].Outfall";

                try
                {
                    // Uses the two-argument connection form, which reads from the Access file
                    // named in the registry.
                    FillDataGrid(strSQLCmd, "Total Discharge by Year (million gallons)", FormWindowState.Normal, CallingForm);
                }
                catch
                {
                    ret = ret - 1;
                }

                string strMyClientSetting = RegistryHelper.GetSetting("CS Reporter", "ReferenceLocation", "");
                bool blnLocal = Convert.ToBoolean(RegistryHelper.GetSetting("CS Reporter", "rbLocal", "true"));
                string strFlowUnits = RegistryHelper.GetSetting("CS Reporter", "FlowUnits", "mgd");

                //Simplify and add StormStart field for Detail query (not varied by location)
                string strMyDetailSetting = "SELECT Format([StormStart],'mmm d'+', '+'yyyy h AM/PM') as [Date], QryEventTotals.* FROM QryEventTotals INNER JOIN _ModelOutfallStatsByFlow ON QryEventTotals.Event = [_ModelOutfallStatsByFlow].Event ";
                // Same reference-outfall filter as on SQL Server; without it, each event appears
                // once per outfall row joined on Event.
                if (!blnLocal && strMyClientSetting.Length > 0)
                    strMyDetailSetting = strMyDetailSetting + " WHERE Outfall='" + strMyClientSetting.Replace("'", "''") + "'";

                try
                {
                    //add a frame with the table
                    DataGridView dgvTarget;
                    // As in the SQL Server version, this grid goes to the active form and its
                    // first column is left-aligned.
                    dgvTarget = FillDataGrid(strMyDetailSetting, "Total Discharge by Event (million gallons)", FormWindowState.Normal, Form.ActiveForm);
                    dgvTarget.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                catch
                {
                    ret = ret - 1;
                }
                //drop temporary Query
                try
                {
                    // The temporary query is deleted after both grids are filled; a failure here
                    // is ignored and does not change ret.
                    db.DeleteQueryDef("QryEventTotals");

                }
                catch
                {
                }

            }
            catch
            {
                // Reached only for failures outside the inner try blocks.
                ret = ret - 1;
            }
            finally
            {
                db.Close();
                db = null;
            }
            // Lets the new grid windows paint before control returns.
            Application.DoEvents();
            return ret;
        }

        /// <summary>
        /// SQL Server report of active hours, built like FlowSummaries_SQLServer. The per-event
        /// view takes the largest Hours value per outfall and event, while the yearly grid sums
        /// Hours per outfall and year. The return value follows the same rule: 0, -1 when there is
        /// no data, or a negative failure count.
        /// </summary>
        public int DurationSummaries_SQLServer(Form MyMDI)
        {
            int ret = 0;

            //Model outfalls
            string strSQLCmd = "SELECT DISTINCT Outfall FROM [_ModelOutfallStatsByFlow] order by Outfall;";

            List<string> ModelFields = DataAccessLayer.SQLServerAccess.GetList(strSQLCmd);

            // Stops with -1 before any view is created when the statistics table is empty.
            if (ModelFields.Count() < 1)
            {
                MessageBox.Show("No Records in _ModelOutfallStatsByFlow!", "Error");
                return -1;
            }

            string strFields = "";
            string strValuesClause = "";
            foreach (string s in ModelFields)
            {
                if (strFields.Length < 1)
                    strFields = strFields + " [" + s + "] ";
                else
                    strFields = strFields + ", [" + s + "] ";

                if (strValuesClause.Length < 1)
                    strValuesClause = strValuesClause + " '" + s + "' ";
                else
                    strValuesClause = strValuesClause + ", '" + s + "' ";
            }

            //create View
            try
            {
                // QryEventDurations is created before the detail query, which joins to it by name.
                strSQLCmd = "Create View QryEventDurations ";
                strSQLCmd = strSQLCmd + " AS SELECT [Event], " + strFields;
                strSQLCmd += " FROM ( ";
                strSQLCmd += " SELECT [Hours], [Event], [Outfall] ";
                strSQLCmd += " FROM [_ModelOutfallStatsByFlow] ";
                strSQLCmd = strSQLCmd + " WHERE [Outfall] in (" + strValuesClause + ") ";
                strSQLCmd += " ) c ";
                strSQLCmd += " PIVOT ( ";
                strSQLCmd += " Max([Hours]) ";
                strSQLCmd = strSQLCmd + " FOR [Outfall] in (" + strFields + ") ";
                strSQLCmd += " ) p;";

                DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strSQLCmd, false);
            }
            catch
            {
                ret = ret - 1;
            }

            string strMyClientSetting = "";
            string strMySql = " SELECT [Year], " + strFields;
            strMySql += " FROM ( ";
            strMySql += " SELECT [Hours], Year([StormStart]) as [Year], [Outfall] ";
            strMySql += " FROM [_ModelOutfallStatsByFlow] ";
            strMySql = strMySql + " WHERE [Outfall] in (" + strValuesClause + ") ";
            strMySql += " ) c ";
            strMySql += " PIVOT ( ";
            strMySql += " Sum([Hours]) ";
            strMySql = strMySql + " FOR [Outfall] in (" + strFields + ") ";
            strMySql += " ) p;";

            try
            {
                // The yearly totals are built directly from _ModelOutfallStatsByFlow and do not
                // use the view.
                FillDataGrid(strMySql, "Hours Active by Year", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);
            }
            catch
            {
                ret = ret - 1;
            }

            strMyClientSetting = RegistryHelper.GetSetting("CS Reporter", "ReferenceLocation", "");
            bool blnLocal = Convert.ToBoolean(RegistryHelper.GetSetting("CS Reporter", "rbLocal", "true"));
            string strFlowUnits = RegistryHelper.GetSetting("CS Reporter", "FlowUnits", "mgd");

            //Simplify and add StormStart field for Detail query (not varied by location)
            string strMyDetailSetting = "SELECT [StormStart] as [Date], QryEventDurations.* FROM QryEventDurations INNER JOIN _ModelOutfallStatsByFlow ON QryEventDurations.Event = [_ModelOutfallStatsByFlow].Event ";
            // The reference outfall filter applies only in non-local mode and only when a
            // reference location is stored.
            if ((!blnLocal) && (strMyClientSetting.Length > 0))
                strMyDetailSetting = strMyDetailSetting + "WHERE Outfall='" + strMyClientSetting.Replace("'", "''") + "'";

            try
            {
                DataGridView dgvTarget;
                // Unlike FlowSummaries_SQLServer, this grid is parented to the passed form.
                dgvTarget = FillDataGrid(strMyDetailSetting, "Hours Active by Event", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);
                dgvTarget.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            catch
            {
                ret = ret - 1;
            }

            //drop view after done
            try
            {
                strSQLCmd = "Drop view QryEventDurations";

                // The view is dropped even if a grid failed, so the next run can create it again;
                // a failed drop lowers ret.
                DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strSQLCmd, false);
            }
            catch
            {
                ret = ret - 1;
            }

            Application.DoEvents();
            return ret;
        }

        /// <summary>
        /// Access report of active hours using DAO crosstabs; on SQL Server it returns the result
        /// of DurationSummaries_SQLServer.
        /// </summary>
        public int DurationSummaries(Form MyMDI)
        {
            int ret = 0;
            if (Global.UsingSQLServer)
                return DurationSummaries_SQLServer(MyMDI);

            Database db;
            db = DataAccessLayer.DAOdbConnection.OpenDatabase();
            try
            {
                string strSQLCmd = "";

                //Summary table
                try
                {
                    // No earlier delete is attempted here, so a QryEventDurations left over from a
                    // failed run makes this create fail, costing one from ret, while the detail
                    // query reads the existing definition.
                    db.CreateQueryDef("QryEventDurations", "TRANSFORM Max(Hours) AS MaxOfHours SELECT Event FROM _ModelOutfallStatsByFlow GROUP BY Event PIVOT Outfall");

                }
                catch
                {
                    ret = ret - 1;
                }

                // Hours are summed per year and outfall; the event query above takes the maximum
                // per event and outfall instead.
                strSQLCmd = "TRANSFORM Sum(Hours) AS SumOfHours SELECT Year([StormStart]) AS [Year] FROM _ModelOutfallStatsByFlow GROUP BY Year([StormStart]) PIVOT [_ModelOutfallStatsByFlow].Outfall";

                try
                {
                    FillDataGrid(strSQLCmd, "Hours Active by Year", FormWindowState.Normal, MyMDI);
                }
                catch
                {
                    ret = ret - 1;
                }

                string strMyClientSetting = RegistryHelper.GetSetting("CS Reporter", "ReferenceLocation", "");
                bool blnLocal = Convert.ToBoolean(RegistryHelper.GetSetting("CS Reporter", "rbLocal", "true"));
                string strFlowUnits = RegistryHelper.GetSetting("CS Reporter", "FlowUnits", "mgd");

                //Simplify and add StormStart field for Detail query (not varied by location)
                string strMyDetailSetting = "SELECT Format([StormStart],'mmm d'+', '+'yyyy h AM/PM') as [Date], QryEventDurations.* FROM QryEventDurations INNER JOIN _ModelOutfallStatsByFlow ON QryEventDurations.Event = [_ModelOutfallStatsByFlow].Event ";
                // Same reference-outfall filter rule as the other detail grids.
                if (!blnLocal && strMyClientSetting.Length > 0)
                    strMyDetailSetting = strMyDetailSetting + " WHERE Outfall='" + strMyClientSetting.Replace("'", "''") + "'";

                try
                {
                    //add a frame with the table
                    DataGridView dgvTarget;
                    dgvTarget = FillDataGrid(strMyDetailSetting, "Hours Active by Event", FormWindowState.Normal, MyMDI);
                    dgvTarget.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                catch
                {
                    ret = ret - 1;
                }

                //drop temporary Query
                try
                {
                    // Unlike FlowSummaries, a failed delete here lowers ret.
                    db.DeleteQueryDef("QryEventDurations");
                }
                catch
                {
                    ret = ret - 1;
                }

            }
            catch
            {
                ret = ret - 1;
            }
            finally
            {
                db.Close();
                db = null;
            }
            Application.DoEvents();
            return ret;
        }

        /// <summary>
        /// Reports the peak flooding volume at outfalls that are also model junctions, per event
        /// and per year. The per-event maxima are first saved into a temporary table,
        /// tmpNodeVolumes, which both grids read and which is dropped at the end. The return value
        /// is 0 on success or a negative count of failed steps.
        /// </summary>
        public int NodeStorage(Form MyMDI, ToolStripLabel toolStripLbl)
        {
            int ret = 0;

            toolStripLbl.Text = "retrieving list of junction IDs ";
            if (Global.UsingSQLServer)
            {
                // Only outfalls that match a junction name with hydrograph rows are listed; these
                // names become the pivot columns.
                string strSQLCmd = "SELECT DISTINCT Outfall FROM [_OutfallHydrographs] ";
                strSQLCmd += " Inner Join ";
                strSQLCmd += " (Model_JunctionNames a inner join " + Global.SWMMTableJunctionHydrographs + " b on a.JunctionID = b.JunctionID) ";
                strSQLCmd += " on a.Junction = _OutfallHydrographs.Outfall order by outfall ";
                List<string> ModelFields = DataAccessLayer.SQLServerAccess.GetList(strSQLCmd);

                string strValueQuery = "";
                string strFieldNames = "";
                foreach (string s in ModelFields)
                {
                    // Example: junctions J1 and J2 give strValueQuery ", Max([J1]) as [J1],
                    // Max([J2]) as [J2]" and strFieldNames " [J1] ,  [J2] ".
                    strValueQuery = strValueQuery + ", Max([" + s + "]) as [" + s + "]";
                    if (strFieldNames.Length < 1)
                        strFieldNames = strFieldNames + " [" + s + "] ";
                    else
                        strFieldNames = strFieldNames + ", [" + s + "] ";
                }

                try
                {
                    strSQLCmd = "CREATE VIEW [dbo].[qryNodeVolumes] ";
                    strSQLCmd = strSQLCmd + "AS SELECT [Event]," + strFieldNames;
                    strSQLCmd += "FROM (";
                    // Converts Flooding to million gallons: cubic feet times 1728 cubic inches,
                    // divided by 231 cubic inches per US gallon, divided by one million, rounded
                    // to one decimal.
                    strSQLCmd += " SELECT Round(Flooding*12*12*12/231/1E6,1) AS VolumeMGal, Event, Junction ";
                    strSQLCmd += " FROM (Model_JunctionNames a inner join " + Global.SWMMTableJunctionHydrographs + " b on a.JunctionID = b.JunctionID) ";
                    // The junction rows join the event-numbered outfall rows on both time and
                    // name, so only flooding during numbered events is counted, tagged with that
                    // event.
                    strSQLCmd += " INNER JOIN _OutfallHydrographs c ON (b.DayTime = c.DayTime) ";
                    strSQLCmd += " AND (a.Junction = c.Outfall) ";
                    strSQLCmd += ") c PIVOT (";
                    strSQLCmd += " Max([VolumeMGal])";
                    strSQLCmd = strSQLCmd + " FOR [Junction] IN (" + strFieldNames + ")";
                    strSQLCmd += ") p;";

                    DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strSQLCmd, false);
                }
                catch
                {
                    ret = ret - 1;
                }

                toolStripLbl.Text = "extracting maximum volume for each event";
                // The view is copied into a real table so the two grid queries can join it to the
                // event start times; the view is dropped right after.
                strSQLCmd = "Select * into tmpNodeVolumes from qryNodeVolumes";

                // These statements are outside any try, so a failure here, such as a
                // tmpNodeVolumes left from an earlier run, goes to the caller.
                DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strSQLCmd, false);

                strSQLCmd = "Drop view qryNodeVolumes";
                DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strSQLCmd, false);

                // The yearly grid takes the maximum per-event volume in each year for each
                // junction column.
                string strSQLByYear = "SELECT Year(StormStart) as [Year] " + strValueQuery + " FROM tmpNodeVolumes INNER JOIN _ModelOutfallStatsByFlow ON tmpNodeVolumes.Event = [_ModelOutfallStatsByFlow].Event GROUP BY Year(StormStart)";

                toolStripLbl.Text = "summarizing by year";
                try
                {
                    FillDataGrid(strSQLByYear, "Maximum Storage by Year (million gallons)", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);
                }
                catch
                {
                    ret = ret - 1;
                }


                // Each event is dated by its earliest StormStart across the joined statistics
                // rows.
                string strSQLByEvent = "SELECT Min([StormStart]) AS [Date], tmpNodeVolumes.Event " + strValueQuery + " FROM tmpNodeVolumes INNER JOIN _ModelOutfallStatsByFlow " +
                    " ON tmpNodeVolumes.Event = [_ModelOutfallStatsByFlow].Event " +
                    " GROUP BY tmpNodeVolumes.Event";

                toolStripLbl.Text = "summarizing by event";
                try
                {
                    DataGridView dgvTarget;
                    dgvTarget = FillDataGrid(strSQLByEvent, "Maximum Storage by Event (million gallons)", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);
                    dgvTarget.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                catch
                {
                    ret = ret - 1;
                }

                //cleanup
                strSQLCmd = "Drop Table tmpNodeVolumes";
                // The temporary table is dropped at the end; this drop is also outside any try.
                DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strSQLCmd, false);
            }
            else
            {
                // Access path: reads the outfall list through OLE DB and does the crosstab work
                // through DAO.
                OleDbConnection conn;
                OleDbCommand cmd;
                OleDbDataAdapter da;
                DataTable excelContent;

                string strSQLCmd = @"SELECT DISTINCT Outfall FROM [_OutfallHydrographs]";
                // create the connection
                conn = new OleDbConnection(@"Provider=Microsoft.ACE.OLEDB.12.0; Data Source=" + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null) + ";");
                conn.Open();
                cmd = new OleDbCommand(strSQLCmd, conn);
                da = new OleDbDataAdapter(cmd);
                // do the fill
                excelContent = new DataTable();

                try
                {
                    // A failed read lowers ret but leaves an empty table, and the method
                    // continues.
                    da.Fill(excelContent);
                }
                catch
                {
                    ret = ret - 1;
                }
                finally
                {
                    conn.Close();
                }

                string strFields = "";
                foreach (DataRow row in excelContent.Rows)
                {
                    strFields = strFields + ", max([" + row[0].ToString() + "]) as [" + row[0].ToString() + "]";
                }

                Database db;
                db = DataAccessLayer.DAOdbConnection.OpenDatabase();
                try
                {
                    //crosstab query
                    try
                    {
                        // The Access crosstab takes the maximum converted volume per Event for
                        // each Junction (12^3 = 1728 cubic inches per cubic foot); column headings
                        // come from the data, so no name list is needed.
                        db.CreateQueryDef("qryNodeVolumes", "TRANSFORM Max(Round(Flooding*12^3/231/1E6,1)) AS MaxVolumeMGal SELECT Event FROM [Junction Hydrographs] INNER JOIN _OutfallHydrographs ON ([Junction Hydrographs].DayTime = [_OutfallHydrographs].DayTime) AND ([Junction Hydrographs].Junction = [_OutfallHydrographs].Outfall) GROUP BY Event PIVOT Junction");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }

                    //Summarize event flow by year
                    toolStripLbl.Text = "extracting maximum volume for each event";
                    try
                    {
                        // Any leftover tmpNodeVolumes is dropped first so the SELECT INTO below
                        // can create it.
                        db.Execute("Drop Table tmpNodeVolumes");
                    }
                    catch
                    {

                    }

                    try
                    {
                        // Copies the crosstab into a table; the finally deletes the query
                        // definition whether this succeeds or not.
                        db.Execute("Select * into tmpNodeVolumes from qryNodeVolumes");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }
                    finally
                    {
                        db.DeleteQueryDef("qryNodeVolumes");
                    }

                    List<string> fieldNames;
                    // The column names are read back from the new table. Index 0 is skipped
                    // because the crosstab's row heading, Event, comes first; the rest are
                    // junction columns.
                    fieldNames = DataAccessLayer.OleDBAccess.GetFieldnames("tmpNodeVolumes");
                    string strQryMaxFields = "";
                    for (int i = 1; i < fieldNames.Count; i++)
                    {
                        strQryMaxFields = strQryMaxFields + ", Max([" + fieldNames[i] + "]) as [" + fieldNames[i] + "]";
                    }

                    // Yearly maxima per junction, sorted by year.
                    string strSQLByYear = "SELECT Year(StormStart) as [Year] " + strQryMaxFields + " FROM tmpNodeVolumes INNER JOIN _ModelOutfallStatsByFlow ON tmpNodeVolumes.Event = [_ModelOutfallStatsByFlow].Event GROUP BY Year(StormStart) ORDER BY Year(StormStart)";

                    toolStripLbl.Text = "summarizing by year";
                    try
                    {
                        FillDataGrid(strSQLByYear, "Maximum Storage by Year (million gallons)", FormWindowState.Normal, MyMDI);
                    }
                    catch
                    {
                        ret = ret - 1;
                    }

                    // First picks the StormStart of the first joined row for each event, formatted
                    // as month, day, year and hour.
                    string strSQLByEvent = "SELECT Format(First([StormStart]),'mmm d'+', '+'yyyy h AM/PM') AS [Date], tmpNodeVolumes.Event" + strQryMaxFields
                        + " FROM tmpNodeVolumes INNER JOIN _ModelOutfallStatsByFlow "
                        + " ON tmpNodeVolumes.Event = [_ModelOutfallStatsByFlow].Event "
                        + " GROUP BY tmpNodeVolumes.Event ORDER BY tmpNodeVolumes.Event";

                    toolStripLbl.Text = "summarizing by event";
                    try
                    {
                        DataGridView dgvTarget;
                        dgvTarget = FillDataGrid(strSQLByEvent, "Maximum Storage by Event (million gallons)", FormWindowState.Normal, MyMDI);
                        dgvTarget.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    }
                    catch
                    {
                        ret = ret - 1;
                    }

                    //cleanup
                    try
                    {
                        // Cleanup of the temporary table; a failure here lowers ret.
                        db.Execute("Drop Table tmpNodeVolumes");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }

                }
                catch
                {
                    ret = ret - 1;
                }
                finally
                {
                    db.Close();
                    db = null;
                }
            }
            // The label reads Done on both paths, even when some steps failed.
            toolStripLbl.Text = "Done";
            return ret;
        }
        /// <summary>
        /// Shows CSO/SSO volume, hours and event counts for the outfalls named QCSO and QSSO. It
        /// reads QryMITALIN1 to QryMITALIN6 as existing server objects. It returns 1 on success,
        /// and -1 if the stats table is empty or any step fails.
        /// </summary>
        public int MITALINSummary_SQLServer(Form MyMDI)
        {
            //computes CSO and SSO statistics

            int ret = 0;
            // Used as a row count; stays 0 if the count query throws, so an unreadable table is
            // treated as empty.
            int intFieldCount = 0;
            try
            {
                string strCount = "Select Count(*) from [_ModelOutfallStatsByFlow]";
                string strConnUse = Global.SQLServerConnString;
                // Counts rows in _ModelOutfallStatsByFlow through the SQL Server connection.
                intFieldCount = DataAccessLayer.SQLServerAccess.GetIntScalarSQLServer(strCount, strConnUse, true);
            }
            catch
            {
                intFieldCount = 0;
            }

            if (intFieldCount < 1)
            {
                MessageBox.Show("_ModelOutfallStatsByFlow must be populated before you can summarize stats.", "Error");
                return -1;
            }

            try
            {
                // Joins the three yearly queries on Year, so only years present in all three
                // appear.
                string strMySql = "SELECT * FROM (QryMITALIN1 INNER JOIN QryMITALIN2 ON QryMITALIN1.Year = QryMITALIN2.Year) INNER JOIN QryMITALIN3 ON QryMITALIN2.Year = QryMITALIN3.Year";

                //Change the format of the column headers for readability
                DataGridView myDGV = FillDataGrid(strMySql, "CSO/SSO Activity by Year", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);
                // The layout change applies only when more than 7 columns come back. Example, for
                // the Access versions of these queries with both outfalls present: columns 0 to 8
                // are Year, QCSO MGal, QSSO MGal, Year, QCSO Hours, QSSO Hours, Year, QCSO Events,
                // QSSO Events. Hiding columns 3 and 6 removes the repeated Year columns, and
                // moving columns 4 and 7 places the QCSO hours and events next to the QCSO volume.
                // With only QCSO present, just 6 columns return and the layout is left alone.
                if (myDGV.Columns.Count > 7)
                {
                    myDGV.Columns[0].HeaderText = "Year";
                    myDGV.Columns[3].Visible = false;
                    myDGV.Columns[6].Visible = false;
                    myDGV.Columns[4].DisplayIndex = 2;
                    myDGV.Columns[7].DisplayIndex = 3;
                }

                // Event rows come from joining the start-date query with the volume and hours
                // queries on Event.
                strMySql = "SELECT [Date], QryMITALIN6.Event, [QCSO MGal], [QCSO Hours], [QSSO MGal], [QSSO Hours] FROM QryMITALIN6 INNER JOIN (QryMITALIN4 INNER JOIN QryMITALIN5 ON QryMITALIN4.Event = QryMITALIN5.Event) ON QryMITALIN6.Event = QryMITALIN4.Event";

                myDGV = FillDataGrid(strMySql, "CSO/SSO Activity by Event", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);
                // If this query fails inside FillDataGrid, the grid has no columns, this index
                // throws, and the catch returns -1.
                myDGV.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                // ret becomes 1 only after both grids are shown.
                ret = 1;
            }

            catch
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// Builds _CYVATIASummary from observed gage levels on SQL Server: for each gage and year,
        /// the count of storms with overflow, the hours above the conduit crown, and the peak
        /// overflow depth. The table is rebuilt on every run.
        /// </summary>
        public int CYVATIASummary_SQLServer(Form MyMDI)
        {
            // Both the drop and the final grid use the server, but the grid reads through the OLE
            // DB form of the connection string.
            int ret = 0;
            string strConnUse = Global.SQLServerOLEDBConnString;
            string strNewTableName = "_CYVATIASummary";
            string strMySql = "";

            try
            {
                strMySql = "Drop Table " + strNewTableName;
                try
                {
                    // A failed drop is taken to mean the table did not exist; the finally clears
                    // the SQL text before the long statement is built.
                    DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strMySql, true);
                }
                catch
                {
                    //assume it didn't exist
                }
                finally
                {
                    strMySql = "";
                }

                // The statement works in two levels. The inner query keeps each plotted gage
                // reading inside a storm window with water above the crown. The middle level
                // groups those readings per storm and gage into a count and a peak. The outer
                // level groups per gage and year.
                strMySql += "SELECT ";
                strMySql += "GageName AS Gagenum ";
                // Counting the per-storm groups gives the number of storms in that year with at
                // least one overflow reading.
                strMySql += ", Count(CountOfOverflowFt) AS Events ";
                // Hours are reading counts times Interval divided by 60, so Interval is taken as
                // minutes. Example: two storms with 12 and 24 overflow readings and Interval 5
                // give (36 × 5) / 60 = 3.00 hours.
                strMySql += ", Round((Sum(CountOfOverflowFt) * [Interval]) / 60.0,2) AS [Hours] ";
                strMySql += ", Round(Max(MaxOfOverflowFt),2) AS MaxDepth ";
                strMySql += ", Year(StormStart) AS [Year] ";
                strMySql = strMySql + " INTO " + strNewTableName;
                strMySql += " FROM ";
                strMySql += "(";
                strMySql += "   SELECT Storm, GageName, Max(OverflowFt) AS MaxOfOverflowFt, Count(OverflowFt) AS CountOfOverflowFt, [Interval] ";
                strMySql += "   FROM ";
                strMySql += "      (";
                // WaterLevel divided by 12 is compared with ConduitDepth in the same unit, so
                // WaterLevel is treated as inches and ConduitDepth as feet; a positive result is
                // the depth above the crown.
                strMySql += "      SELECT Storm, Observed_Gages.GageName, [WaterLevel] / 12-[ConduitDepth] AS OverflowFt, [Interval] ";
                strMySql += "      FROM Model_Storms, (Observed_GageData INNER JOIN Observed_Gages ON Observed_GageData.GageID = Observed_Gages.GageID) ";
                strMySql += "      WHERE (Observed_Gages.Plot = 1) ";
                strMySql += "      AND ([DateTime] >= [StormStart]) ";
                strMySql += "      AND ([DateTime] <= [StormEnd]) ";
                // Readings at or below the crown are left out, so Count(OverflowFt) counts only
                // overflow readings.
                strMySql += "      AND (([WaterLevel] / 12) - [ConduitDepth] > 0) ";
                strMySql += "      ) As AnyNameWillDoHere";
                strMySql += "   GROUP BY Storm, GageName, [Interval] ";
                strMySql += ") ";
                strMySql += "AS EventStats ";
                strMySql += "INNER JOIN Model_Storms ON EventStats.Storm = Model_Storms.Storm ";
                // Interval is part of the grouping, so a gage whose readings carry more than one
                // interval value gets a separate row for each.
                strMySql += "GROUP BY GageName, Year(StormStart), [Interval]";

                DataAccessLayer.SQLServerAccess.ExecNonQuerySQLServer(strMySql, false);

                strMySql = " Select * from " + strNewTableName;
                // The grid shows the rebuilt table; the returned grid reference is not used
                // further.
                DataGridView myDGV = FillDataGrid(strMySql, "Event Summary (SQL Server)", FormWindowState.Normal, MyMDI, strConnUse);

            }
            catch
            {
                // Any failure while building the table returns -1; success returns 0.
                ret = ret - 1;
            }
            finally
            {
            }

            Application.DoEvents();
            return ret;

        }
        /// <summary>
        /// Access version of the gage overflow summary; on SQL Server it returns the SQL Server
        /// version's result.
        /// </summary>
        public int CYVATIASummary(Form MyMDI)
        {
            int ret = 0;
            if (Global.UsingSQLServer)
            {
                return CYVATIASummary_SQLServer(MyMDI);
            }
            Database db = DataAccessLayer.DAOdbConnection.OpenDatabase();
            string strNewTableName = "_CYVATIASummary";
            string strMySql = "";

            try
            {
                strMySql = "Drop Table " + strNewTableName;
                try
                {
                    try
                    {
                        // A failed drop is ignored, as in the SQL Server version.
                        db.Execute(strMySql, Type.Missing);
                    }
                    catch
                    {
                        //assume it didn't exist
                    }
                }
                finally
                {
                    strMySql = "";
                }

                strMySql += "SELECT ";
                strMySql += "Gagenum ";
                strMySql += ", Count(CountOfOverflowFt) AS Events ";
                strMySql += ", Round((Sum(CountOfOverflowFt) * [Interval]) / 60.0,2) AS [Hours] ";
                strMySql += ", Round(Max(MaxOfOverflowFt),2) AS MaxDepth ";
                strMySql += ", Year(StormStart) AS [Year] ";
                strMySql = strMySql + " INTO " + strNewTableName;
                strMySql += " FROM ";
                strMySql += "(";
                strMySql += "   SELECT Storm, Gagenum, Max(OverflowFt) AS MaxOfOverflowFt, Count(OverflowFt) AS CountOfOverflowFt, [Interval] ";
                strMySql += "   FROM ";
                strMySql += "      (";
                strMySql += "      SELECT Storm, GageData.Gagenum, [WaterLevel] / 12-[ConduitDepth] AS OverflowFt, [Interval] ";
                strMySql += "      FROM Storms, (GageData INNER JOIN Gages ON GageData.Gagenum = Gages.Gagenum) ";
                // Access uses True for the Plot flag and the Gages, GageData and Storms tables
                // keyed by Gagenum; otherwise the calculation matches the SQL Server statement.
                strMySql += "      WHERE (Gages.Plot = True) ";
                strMySql += "      AND ([DateTime] >= [StormStart]) ";
                strMySql += "      AND ([DateTime] <= [StormEnd]) ";
                strMySql += "      AND (([WaterLevel] / 12) - [ConduitDepth] > 0) ";
                strMySql += "      )";
                strMySql += "   GROUP BY Storm, Gagenum, [Interval] ";
                strMySql += ")  ";
                strMySql += "AS EventStats ";
                strMySql += "INNER JOIN Storms ON EventStats.Storm = Storms.Storm ";
                strMySql += "GROUP BY Gagenum, Year(StormStart), [Interval]";

                // SELECT INTO creates _CYVATIASummary, which is why it is dropped first.
                db.Execute(strMySql, Type.Missing);

                strMySql = " Select * from " + strNewTableName;
                // The run pauses on this message box until the user presses OK, and only then
                // opens the grid.
                MessageBox.Show("Press OK to continue.", "CYVATIASummary");

                DataGridView myDGV = FillDataGrid(strMySql, "Event Summary", FormWindowState.Normal, MyMDI);

            }
            catch
            {
                ret = ret - 1;
            }
            finally
            {
                // The DAO database is closed in all cases.
                db.Close();
            }

            Application.DoEvents();
            return ret;
        }
        /// <summary>
        /// Access report of volume, hours and event counts for the outfalls named QCSO and QSSO,
        /// built from six temporary DAO queries that are deleted at the end. On SQL Server it
        /// returns MITALINSummary_SQLServer's result instead.
        /// </summary>
        public int MITALINSummary(Form MyMDI)
        {
            //computes CSO and SSO statistics
            if (Global.UsingSQLServer)
            {
                return MITALINSummary_SQLServer(MyMDI);
            }
            int ret = 0;
            int intFieldCount = 0;
            try
            {
                string strCount = "Select Count(*) from [_ModelOutfallStatsByFlow]";
                // Row count through OLE DB against the registry database file; a failure leaves
                // the count at 0.
                string strConnUse = @"Provider=Microsoft.ACE.OLEDB.12.0; Data Source=" + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null) + ";";
                intFieldCount = DataAccessLayer.OleDBAccess.ExecuteIntScalar(strCount, strConnUse);
            }
            catch
            {
                intFieldCount = 0;
            }

            if (intFieldCount < 1)
            {
                MessageBox.Show("_ModelOutfallStatsByFlow must be populated before you can summarize stats.", "Error");
                // Here an empty statistics table returns 0 after the message, while the SQL Server
                // version returns -1.
                return ret;
            }

            Database db;
            db = DataAccessLayer.DAOdbConnection.OpenDatabase();
            try
            {
                //MillionGallons for each year and each outfall
                try
                {
                    // Crosstabs keyed by year with columns named from the outfall plus a suffix,
                    // such as "QCSO MGal". These names are what the event query and the column
                    // layout rely on.
                    db.CreateQueryDef("QryMITALIN1", "TRANSFORM Round(Sum(VolMG),1) SELECT Year(StormStart) as [Year] FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' GROUP BY Year(StormStart) PIVOT [Outfall]+' MGal'");
                }
                catch
                {
                    ret = ret - 1;
                }

                try
                {
                    db.CreateQueryDef("QryMITALIN2", "TRANSFORM Sum(Hours) SELECT Year(StormStart) as [Year] FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' GROUP BY Year(StormStart) PIVOT [Outfall]+' Hours'");
                }
                catch
                {
                    ret = ret - 1;
                }

                try
                {
                    // Counts the statistics rows per year and outfall, one row per event, as the
                    // Events columns.
                    db.CreateQueryDef("QryMITALIN3", "TRANSFORM Count(Event) SELECT Year(StormStart) as [Year] FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' GROUP BY Year(StormStart) PIVOT [Outfall]+' Events'");
                }
                catch
                {
                    ret = ret - 1;
                }
                try
                {
                    try
                    {
                        // QryMITALIN1 to 3 must all exist for this join; if any create failed, the
                        // grid step fails and lowers ret.
                        string strMySql = "SELECT * FROM (QryMITALIN1 INNER JOIN QryMITALIN2 ON QryMITALIN1.Year = QryMITALIN2.Year) INNER JOIN QryMITALIN3 ON QryMITALIN2.Year = QryMITALIN3.Year";

                        //Change the format of the column headers for readability
                        DataGridView myDGV = FillDataGrid(strMySql, "CSO/SSO Activity by Year", FormWindowState.Normal, MyMDI);
                        // Same column layout as the SQL Server version; it applies only when both
                        // outfalls produce columns.
                        if (myDGV.Columns.Count > 7)
                        {
                            myDGV.Columns[0].HeaderText = "Year";
                            myDGV.Columns[3].Visible = false;
                            myDGV.Columns[6].Visible = false;
                            myDGV.Columns[4].DisplayIndex = 2;
                            myDGV.Columns[7].DisplayIndex = 3;
                        }

                        //Do the same for Event summary with corresponding Start times of each event
                        db.CreateQueryDef("QryMITALIN4", "TRANSFORM Round(Sum(VolMG),1) SELECT Event FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' GROUP BY Event PIVOT [Outfall]+' MGal'");
                        // QryMITALIN4 and 5 repeat the volume and hours crosstabs keyed by Event
                        // for the per-event grid; these creates are inside the grid try, so a
                        // failure here skips the event grid.
                        db.CreateQueryDef("QryMITALIN5", "TRANSFORM Sum(Hours) SELECT Event FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' GROUP BY Event PIVOT [Outfall]+' Hours'");

                        //We need consistency with other CS Reporter tables which read StormStart from _ModelOutfallStatsByFlow
                        db.CreateQueryDef("QryMITALIN6", "SELECT Min(StormStart) AS [Date], Event FROM _ModelOutfallStatsByFlow WHERE outfall='QCSO' GROUP BY Event");
                        //Combine Start of each event with MG and hours statistics for each event (use align right for strictly StormStart (we don't want the last format element ('AM/PM') to be right aligned in the table
                        strMySql = "SELECT Format([Date],'mmm d'+', '+'yyyy h AM/PM') as [Date], qryMITALIN6.Event, [QCSO MGal], [QCSO Hours], [QSSO MGal], [QSSO Hours] FROM qryMITALIN6 INNER JOIN (QryMITALIN4 INNER JOIN QryMITALIN5 ON QryMITALIN4.Event = QryMITALIN5.Event) ON qryMITALIN6.Event = QryMITALIN4.Event";

                        // QryMITALIN6 takes event dates only from QCSO rows, so an event with QSSO
                        // activity alone has no date row and drops out of the inner join.
                        myDGV = FillDataGrid(strMySql, "CSO/SSO Activity by Event", FormWindowState.Normal, MyMDI);
                        myDGV.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    }
                    catch
                    {
                        ret = ret - 1;
                    }
                }
                finally
                {

                    //clean up
                    try
                    {
                        // Each delete has its own try, so one missing query does not stop the
                        // others. Each failure lowers ret, so queries 4 to 6 that were never
                        // created still lower the result.
                        db.DeleteQueryDef("QryMITALIN1");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }
                    try
                    {
                        db.DeleteQueryDef("QryMITALIN2");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }
                    try
                    {
                        db.DeleteQueryDef("QryMITALIN3");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }
                    try
                    {
                        db.DeleteQueryDef("QryMITALIN4");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }
                    try
                    {
                        db.DeleteQueryDef("QryMITALIN5");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }
                    try
                    {
                        db.DeleteQueryDef("QryMITALIN6");
                    }
                    catch
                    {
                        ret = ret - 1;
                    }
                }

            }
            catch
            {
                // Failures outside the inner blocks also lower ret.
                ret = ret - 1;
            }
            finally
            {
                // The DAO database is closed on every path.
                db.Close();
            }

            Application.DoEvents();
            return ret;
        }

        /// <summary>
        /// Builds an ACE OLE DB connection string to the database file named in the registry and
        /// forwards to the main overload; every Access grid goes through here.
        /// </summary>
        private DataGridView FillDataGrid(string QueryText, string FormTitle, FormWindowState fws, Form MyMDI)
        {
            string strConn = @"Provider=Microsoft.ACE.OLEDB.12.0; Data Source=" + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null) + ";";
            return FillDataGrid(QueryText, FormTitle, fws, MyMDI, strConn);
        }

        /// <summary>
        /// Runs the query, shows the result in a new frmGenericDataTable child window of MyMDI, and
        /// returns its grid so callers can adjust columns.
        /// </summary>
        private DataGridView FillDataGrid(string QueryText, string FormTitle, FormWindowState fws, Form MyMDI, string sConn)
        {
            OleDbCommand cmd1;
            OleDbDataAdapter da1;
            DataTable allDescriptions;

            // create the connection
            OleDbConnection conn1 = new OleDbConnection(sConn);
            // Opening the connection is outside the try, so a bad connection string or missing
            // file throws to the caller and no window is created.
            conn1.Open();
            cmd1 = new OleDbCommand(QueryText, conn1);
            da1 = new OleDbDataAdapter(cmd1);
            // do the fill
            allDescriptions = new DataTable();

            try
            {
                // Query errors are caught here: two message boxes show the error and the SQL text,
                // and the method continues with an empty table. Callers' catch blocks therefore do
                // not see query failures, only later errors such as indexing a grid with no
                // columns.
                da1.Fill(allDescriptions);
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, "Error in FillDataGrid");
                MessageBox.Show(QueryText, "QueryText = ");
            }

            // The connection is closed as soon as the fill finishes; the grid shows the
            // disconnected DataTable.
            conn1.Close();

            frmGenericDataTable objDataTable = new frmGenericDataTable();
            objDataTable.MdiParent = MyMDI;
            // The grid is looked up by the control name dataGDVGeneric on the generic form, and
            // that name must match the form's designer.
            DataGridView tmpQryTable = (DataGridView)objDataTable.Controls["dataGDVGeneric"];
            tmpQryTable.Name = allDescriptions.TableName;
            tmpQryTable.DataSource = allDescriptions;
            // Stops the grid from offering a blank new row, since these result tables are not
            // saved back.
            tmpQryTable.AllowUserToAddRows = false;

            objDataTable.Text = FormTitle;
            objDataTable.WindowState = fws;
            objDataTable.Show();
            // The window is already shown when the grid is returned, so callers' column changes
            // apply to the visible grid.
            return tmpQryTable;
        }

        /// <summary>
        /// The single query helper shared by every report method; its table name, query and
        /// settings stay set between calls.
        /// </summary>
        private SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();
        /// <summary>
        /// Read only by CSODailyTotals; the other methods take a label parameter with the same name
        /// that hides this field.
        /// </summary>
        public ToolStripLabel toolStripLbl = null;

        /// <summary>
        /// Nothing to set up: both fields are initialized where they are declared.
        /// </summary>
        public CSO()
        {
        }
    }
}

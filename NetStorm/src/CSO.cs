/*
 * Turns model outfall hydrographs into overflow statistics and shows pivoted summaries of them in
 * child grid windows. Each public entry point either works on an Access database through DAO and
 * OLE DB or, when Global.UsingSQLServer is set, hands off to a matching _SQLServer variant.
 * CSOStatsByEvent clears the working tables and appends the rows above a flow or depth threshold.
 * It then numbers events per outfall by the gap between successive timesteps, optionally gives
 * every location the events of a reference location through CalcReferenceLocEvents, and fills
 * _ModelOutfallStatsByFlow and _CSOStats through the shared SWMMReporterQuery object. The summary
 * methods read those tables or the gage tables, build temporary queries, views or tables, display
 * them through FillDataGrid and then remove those objects. Most report methods return 0 when every
 * step succeeds and subtract one for each failed step, so a negative result counts failures
 * without naming them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using NetStorm.DataAccessLayer;
using System.Linq;
using System.Data.SqlClient;


namespace NetStorm
{
    /// <summary>
    /// Status text goes to a ToolStripLabel passed in by the caller, except in CSODailyTotals,
    /// which uses the toolStripLbl field; Application.DoEvents is called at a few points so label
    /// changes can repaint during long runs.
    /// </summary>
    public class CSO
    {
        /// <summary>
        /// Shared by every method, so StrSWMMTableName, Query, ReportYears and Interval_Sec keep
        /// whatever the last call set; each call relies on the properties assigned by the lines
        /// just before it.
        /// </summary>
        SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();
  
        /// <summary>
        /// Only CSODailyTotals reads this field, and it must be assigned before that call; the
        /// other methods take a parameter of the same name that hides it.
        /// </summary>
        public System.Windows.Forms.ToolStripLabel toolStripLbl;

        /// <summary>
        /// Numbers events and builds statistics against SQL Server. It expects _OutfallHydrographs
        /// to be already cleared and refilled, which CSOStatsByEvent does before calling here, so a
        /// direct call skips that preparation. It has no try block, so any database error passes to
        /// the caller. NumYears is written as an output.
        /// </summary>
        public DataTable CSOStatsByEvent_SQLServer_Fork(float InterEvent, double MinFlow, double MinDepth, string ReferenceLocation, System.Windows.Forms.ToolStripLabel toolStripLbl, ref double NumYears, string strUnits)
        {
            // The label is set before the query so the user sees the stage while rows load.
            toolStripLbl.Text = "Identifying events";

            // LastOutfall, dtLastTime and EventCounter carry state from one row to the next in the
            // numbering loop below.
            string LastOutfall = string.Empty;
            DateTime dtLastTime = new DateTime();
            int EventCounter = 0;
            
            // Only ID, Outfall, DayTime and Event are loaded, the columns needed to number events
            // and write the numbers back by ID.
            string sql = "SELECT [ID], [Outfall], [DayTime], [Event] FROM [_OutfallHydrographs] WHERE ";
            // With no reference location, every outfall is numbered separately from its rows at or
            // above MinFlow. With one, only that outfall's rows at or above MinDepth are numbered
            // here, and CalcReferenceLocEvents later spreads its events to the other locations.
            if (ReferenceLocation == null || ReferenceLocation.Length < 1)
            {
                sql += "Flowrate >=" + MinFlow.ToString();
            }
            else
            {
                sql += "Depth >=" + MinDepth.ToString() + " AND Outfall = @Outfall";
            }
            // Ordering by outfall and then by time is what lets the loop detect a change of
            // outfall and measure each gap from the previous row.
            sql += " Order by Outfall, Daytime";

            // SQL client reader
            SqlConnection conn = new SqlConnection(Global.SQLServerConnString);
            conn.Open();
            SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
            if (ReferenceLocation != null && ReferenceLocation.Length > 0)
            {
                // The reference name goes in as a parameter, so a quote in the name needs no
                // escaping on this path.
                adapter.SelectCommand.Parameters.AddWithValue("@Outfall", ReferenceLocation);
            }
            DataTable dt = new DataTable();
            // FillSchema brings the source table's key information into dt before the rows arrive.
            adapter.FillSchema(dt, SchemaType.Source);
            adapter.Fill(dt);

            // Update the event using a data adapter
            adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            // Create new Command Builder to handle update, insert, and delete statements.
            SqlCommandBuilder builder = new SqlCommandBuilder(adapter);
            builder.GetInsertCommand();
            builder.GetDeleteCommand();


            // Define an Update command.
            SqlCommand UpdateMe = new SqlCommand("Update [_OutfallHydrographs] set [Event] = @Event where [ID] = @ID", conn);
            // Clear any existing parameters.
            UpdateMe.Parameters.Clear();
            // Add parameters.
            UpdateMe.Parameters.Add("Event", SqlDbType.Int, 4, "Event");
            UpdateMe.Parameters.Add("ID", SqlDbType.Int, 4, "ID").SourceVersion = DataRowVersion.Original;
            UpdateMe.UpdatedRowSource = UpdateRowSource.None;

            // Example with InterEvent 6: rows for outfall A at 01:00, 02:00 and 10:00 get events
            // 1, 1 and 2. 02:00 is not later than 01:00 plus 6 hours, but 10:00 is later than
            // 02:00 plus 6 hours. The gap is measured from the previous row, not from the event
            // start, so rows that each follow the last by less than InterEvent stay one event
            // however long the run lasts.
            foreach (DataRow r in dt.Rows)
            {
                // New Outfall causes individual events to stay distinct
                string CurOutfall = r["Outfall"].ToString();
                // Convert.ToDateTime throws on a null DayTime, which ends the method with the
                // exception.
                DateTime dtCurTime = Convert.ToDateTime(r["DayTime"]);
                
                // The first row of each outfall restarts numbering at 1, so event numbers repeat
                // across outfalls. This branch skips the gap test, so the previous outfall's
                // dtLastTime is never compared with the new outfall's first row.
                if (CurOutfall != LastOutfall)
                {
                    LastOutfall = CurOutfall;
                    EventCounter = 1;
                }
                
                // Define event here
                else if (DateTime.Compare(dtCurTime, dtLastTime.Add(TimeSpan.FromHours(InterEvent))) > 0)
                    {
                        // A gap exactly equal to InterEvent keeps the current event, because
                        // Compare must return greater than zero.
                        EventCounter++;
                        toolStripLbl.Text = LastOutfall + " Event " + Convert.ToString(EventCounter) + " starting " + dtCurTime.ToString("MM/dd/yy");
                    }
               
                
                // Updated on every row, including the first row of an outfall, so the next gap is
                // measured from this row.
                dtLastTime = dtCurTime;

                  // The edit changes only the in-memory table; nothing reaches the database until
                  // the bulk update after the connection closes.
                  r.BeginEdit();
                r.SetField<int>("Event", EventCounter);
               
                r.EndEdit();

            }

            // dispose of adapter
            adapter.Dispose();
            adapter = null;

            // The connection is closed before the bulk write below, which receives the edited
            // table and the ID and Event column names rather than this connection.
            conn.Close();
            conn.Dispose();
            conn = null;


            // To remotely update Database table
            NetStorm.DataAccessLayer.SQLServerAccess.BulkUpdate("_OutfallHydrographs",dt, "ID","Event", "ID");

            // Clean up
            dt.Dispose();
            dt = null;

            toolStripLbl.Text = "Computing dataset duration";
            // The span comes from the whole conduit hydrograph table, not only the rows above the
            // threshold.
            DataTable dtMinMax = DataAccessLayer.SQLServerAccess.SqlDT("SELECT min(DayTime) as FirstDay, max(DayTime) as LastDay FROM " + Global.SWMMTableConduitHydrographs);
            // An aggregate query always returns one row, so Rows[0] exists; on an empty table both
            // values are DBNull and the conversions below throw.
            DataRow r2 = dtMinMax.Rows[0];

            // Values are converted through their string form, which relies on the current culture
            // to parse them back.
            DateTime dtFirst = Convert.ToDateTime(r2[0].ToString());
            DateTime dtLast = Convert.ToDateTime(r2[1].ToString());

            // Clean up
            dtMinMax.Dispose();

            double daysPerMonth = 30.4375;
            // Days are turned into whole months and then into years. 3652 days gives 3652 /
            // 30.4375 = 119.98, rounded to 120 months, so NumYears is 10. 400 days gives 13 months
            // and NumYears of about 1.083. Only whole days count, because TimeSpan.Days drops the
            // fractional part.
            NumYears = Math.Round((double)dtLast.Subtract(dtFirst).Days / daysPerMonth, 0) / 12;
            // ---end set number of years----

            if (ReferenceLocation != null && ReferenceLocation.Length > 0)
            {
                toolStripLbl.Text = "Computing event IDs at all locations";
                // Runs after the reference outfall's own events are written, because it reads
                // those event numbers back from _OutfallHydrographs.
                CalcReferenceLocEvents(ReferenceLocation, toolStripLbl);
            }


            // Populate the model outfall stats table
            objSWMMQuery.InsertIntoModelOutfallStatsByFlow(strUnits);

            // The outfall statistics above are filled only after every Event value, reference
            // matching included, is in place, and before the CSO totals that are read from
            // _ModelOutfallStatsByFlow.
            toolStripLbl.Text = "Compiling annual totals";

            // Execute the query to extract system stats
            objSWMMQuery.StrSWMMTableName = "_ModelOutfallStatsByFlow";
            // ReportYears is set from this run's NumYears right before InsertIntoCSOStats, with
            // the table name pointing at _ModelOutfallStatsByFlow.
            objSWMMQuery.ReportYears = NumYears;
            objSWMMQuery.InsertIntoCSOStats();
            // Switching the table name to _CSOStats makes GetAllRecords read the results: five
            // columns, ordered by outfall.
            objSWMMQuery.StrSWMMTableName = "_CSOStats";
            DataTable dtReturn = objSWMMQuery.GetAllRecords(" [Outfall], [VolMG], [Hours], [Events], [QMax] ", "", "[Outfall]");
            dtReturn.TableName = "System Event Totals";

            // The table is renamed before return so callers see it as System Event Totals.
            toolStripLbl.Text = "Statistics compiled to _CSOStats";
            return dtReturn;
        }

        /// <summary>
        /// Entry point for both databases. It clears the three working tables, records the
        /// hydrograph interval and appends above-threshold rows, then either returns the SQL Server
        /// fork's result or continues with DAO on Access. On the Access path any exception inside
        /// the main try is swallowed and null is returned, so callers need to test the result.
        /// </summary>
        public DataTable CSOStatsByEvent(float InterEvent, double MinFlow, double MinDepth, string ReferenceLocation, System.Windows.Forms.ToolStripLabel toolStripLbl,ref double NumYears, string strUnits)
        {
            // Global.DB_SWMMReport is refreshed from the stored SWMMDB setting before any query
            // runs.
            Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
            // DoEvents lets the form repaint so the label changes that follow become visible.
            Application.DoEvents();
            toolStripLbl.Text = "Clearing old results";

            // Execute the query to clear previous entries
            objSWMMQuery.StrSWMMTableName = "_OutfallHydrographs";
            // The tables are cleared in order on every run: the raw event rows, then the per-event
            // outfall statistics, then the summary table.
            objSWMMQuery.DeleteAllRecords();
            objSWMMQuery.StrSWMMTableName = "_ModelOutfallStatsByFlow";
            objSWMMQuery.DeleteAllRecords();
            objSWMMQuery.StrSWMMTableName = "_CSOStats";
            objSWMMQuery.DeleteAllRecords();


            // The label names each stage so the user can see which step was running if the call
            // stops.
            toolStripLbl.Text = "Checking timestep";

            // Get time interval from conduit hydrographs
            CalibrationEventsSummary Cal = new CalibrationEventsSummary();
            // The interval is passed to the query object as text and also saved under the
            // DataInterval setting.
            int hyd_interval = Cal.GetTimeInterval();
            objSWMMQuery.Interval_Sec = Convert.ToString(hyd_interval);
            RegistryHelper.SaveSetting("CS Reporter", "DataInterval", hyd_interval.ToString());

            // This stage writes the above-threshold rows that both database paths number
            // afterwards.
            toolStripLbl.Text = "Collecting data above thresholds";

            // Hard call the appending query
            objSWMMQuery.Query = "Append_OutfallHydrographs";
            // Both thresholds are passed here, and the numbering query afterwards filters again by
            // whichever one applies.
            objSWMMQuery.Append_OutfallHydrographs(MinFlow, MinDepth);

            // The SQL Server branch returns here; everything below runs only against Access
            // through DAO.
            if (Global.UsingSQLServer)
            {
                 return CSOStatsByEvent_SQLServer_Fork( InterEvent,  MinFlow,  MinDepth,  ReferenceLocation,  toolStripLbl, ref  NumYears, strUnits);
            }
                    

            toolStripLbl.Text = "Identifying events";

            string LastOutfall = string.Empty;
            DateTime dtLastTime = new DateTime();
            int EventCounter = 0;

            // All columns are selected because the recordset is edited in place and its Event
            // field is written back row by row.
            string sql = "SELECT * FROM [_OutfallHydrographs] WHERE ";
            if (ReferenceLocation == null || ReferenceLocation.Length < 1)
            {
                sql += "Flowrate >=" + MinFlow.ToString();
            }
            else
            {
                // The reference name is embedded as an Access literal with single quotes doubled,
                // so A'1 becomes 'A''1'.
                sql += "Depth >=" + MinDepth.ToString() + " AND Outfall = '" + ReferenceLocation.Replace("'", "''") + "'";
            }
            sql += " Order by Outfall, Daytime";

            // db is closed in the finally block below however the try ends.
            Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();

            DataTable dtReturn = null;
            try
            {
                // The recordset follows the same numbering rule as the SQL Server fork, but each
                // row is written straight back through Edit and Update while the recordset is
                // walked.
                Microsoft.Office.Interop.Access.Dao.Recordset rstEvents = db.OpenRecordset(sql);
                
                // Define event

                while (!(rstEvents.EOF))
                {
                    // New Outfall causes individual events to stay distinct
                    if (Convert.ToString(rstEvents.Fields["Outfall"].Value) != LastOutfall)
                    {
                        // Reading Outfall again after the comparison keeps LastOutfall equal to
                        // the field's string form.
                        LastOutfall = Convert.ToString(rstEvents.Fields["Outfall"].Value);
                        EventCounter = 1;
                    }
                    else if (DateTime.Compare(Convert.ToDateTime(rstEvents.Fields["DayTime"].Value), dtLastTime.Add(TimeSpan.FromHours(InterEvent))) > 0)
                    {
                        EventCounter++;
                        toolStripLbl.Text = LastOutfall + " Event " + Convert.ToString(EventCounter) + " starting " + Convert.ToDateTime(rstEvents.Fields["DayTime"].Value).ToString("MM/dd/yy");
                    }

                    // The gap for the next row is measured from this row's DayTime.
                    dtLastTime = Convert.ToDateTime(rstEvents.Fields["DayTime"].Value);

                    // Edit, set, Update must run in this order for the DAO recordset to save the
                    // field before MoveNext.
                    rstEvents.Edit();
                    rstEvents.Fields["event"].Value = EventCounter;
                    rstEvents.Update();
                  
                    rstEvents.MoveNext();
                }
                rstEvents = null;
                toolStripLbl.Text = "Computing dataset duration";
                // On Access the conduit table is named [Conduit Hydrographs] directly, while the
                // SQL Server fork uses Global.SWMMTableConduitHydrographs.
                Microsoft.Office.Interop.Access.Dao.Recordset rstDates = db.OpenRecordset("SELECT min(DayTime) as FirstDay, max(DayTime) as LastDay FROM [Conduit Hydrographs]");
                DateTime dtFirst = Convert.ToDateTime(rstDates.Fields["FirstDay"].Value.ToString());
                DateTime dtLast = Convert.ToDateTime(rstDates.Fields["LastDay"].Value.ToString());
                rstDates.Close();
                rstDates = null;
                double daysPerMonth = 30.4375;
                // This uses the same months-then-years rounding as the SQL Server fork, so both
                // paths give the same NumYears for the same dates.
                NumYears = Math.Round((double)dtLast.Subtract(dtFirst).Days / daysPerMonth, 0) / 12;
                // ---end set number of years----

                if (ReferenceLocation != null && ReferenceLocation.Length > 0)
                {
                    toolStripLbl.Text = "Computing event IDs at all locations";
                    CalcReferenceLocEvents(ReferenceLocation, toolStripLbl);
                }


                // Populate the model outfall stats table
                objSWMMQuery.InsertIntoModelOutfallStatsByFlow(strUnits);

                toolStripLbl.Text = "Compiling annual totals";

                // Execute the query to extract system stats
                objSWMMQuery.StrSWMMTableName = "_ModelOutfallStatsByFlow";
                objSWMMQuery.ReportYears = NumYears;
                objSWMMQuery.InsertIntoCSOStats();
                objSWMMQuery.StrSWMMTableName = "_CSOStats";
                // Access reads the results through Get_CSOStatsRecords instead of the column list
                // used on SQL Server.
                dtReturn = objSWMMQuery.Get_CSOStatsRecords();
                dtReturn.TableName = "System Event Totals";

                toolStripLbl.Text = "Statistics compiled to _CSOStats";
            }
            catch
            { }
            finally
            {
                // The database closes here even when the empty catch above has left dtReturn null.
                db.Close();
                db = null;
            }

            return dtReturn;
        }


        /// <summary>
        /// Rebuilds _DailyFlowbyStructure and _CSOStats and returns them as a one-table DataSet
        /// named CSO Daily Totals. It reports through the toolStripLbl field, which must be set
        /// first, or the first label access throws NullReferenceException.
        /// </summary>
        public DataSet CSODailyTotals()
        {
            DataSet retDSet = new DataSet();

            Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
            Application.DoEvents();
            // Clear previous entries in DailyOutfalls table
            toolStripLbl.BackColor = System.Drawing.Color.Orange;
            // The label is turned orange while this runs, and this method does not set it back.
            toolStripLbl.Text = "Computing daily totals";

            objSWMMQuery.StrSWMMTableName = "_DailyFlowbyStructure";
            objSWMMQuery.DeleteAllRecords();

            objSWMMQuery.StrSWMMTableName = "_CSOStats";
            objSWMMQuery.DeleteAllRecords();

            // Hard call the appending query
            objSWMMQuery.Query = "Append _DailyFlowbyStructure";
            // The query name is set on the shared object just before InsertIntoCSOStats, which
            // runs with StrSWMMTableName still at _CSOStats, and the name stays set for later
            // calls.
            objSWMMQuery.InsertIntoCSOStats();

            objSWMMQuery.StrSWMMTableName = "_CSOStats";
            // With no arguments, GetAllRecords reads the table named just above.
            DataTable dtReturn = objSWMMQuery.GetAllRecords();
            dtReturn.TableName = "CSO Daily Totals";

            // The table is added under the name set on the line before, and the DataSet owns it
            // from here on.
            retDSet.Tables.Add(dtReturn);

            Application.DoEvents();

            toolStripLbl.Text = "Statistics compiled to _CSOStats";
             return retDSet;
        }


        

        /// <summary>
        /// Gives every location the event numbers of the reference location. It derives each
        /// reference event's start and end times, labels every reference timestep with its event,
        /// and then copies those labels onto all _OutfallHydrographs rows with the same DayTime.
        /// Rows whose DayTime never occurs at the reference location keep the Event value they had.
        /// Any exception outside the inner catches, including one from the cleanup block, ends in a
        /// message box instead of reaching the caller.
        /// </summary>
        private void CalcReferenceLocEvents(string ReferenceLocation, System.Windows.Forms.ToolStripLabel toolStripLbl)
        {
            Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();
            try
            {
                toolStripLbl.Text = "Finding start of each event at reference location";

                try
                {
                    // Leftovers from an earlier run are dropped first; the error raised when the
                    // object is absent is ignored.
                    db.Execute("DROP TABLE EventQry1");
                }
                catch
                {
                }

                try
                {
                    // EventQry1 holds the first timestep of each reference event; Event > 0 limits
                    // it to rows that the numbering gave an event.
                    db.CreateQueryDef("EventQry1", "SELECT Min(DayTime) AS EventStart, Event FROM _OutfallHydrographs WHERE Event > 0 AND Outfall = '" + ReferenceLocation.Replace("'", "''") + "' GROUP BY Event");
                }
                catch
                {
                }

                toolStripLbl.Text = "Finding end of each event at reference location";

                try
                {
                    db.Execute("DROP TABLE EventQry2");
                }
                catch
                {
                }

                try
                {
                    // EventQry2 subtracts 1/1440 of a day, one minute in Access date arithmetic,
                    // from each event's first timestep and files the result under Event-1. The end
                    // of event N is therefore one minute before event N+1 begins: with events 1
                    // and 2 starting at 01:00 and 10:00, event 1 ends at 09:59.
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
                    // The left join keeps the last event, which has no successor, and IIf gives it
                    // an end of 12/31/2199 so every later timestep falls inside it.
                    db.Execute("SELECT Event, EventStart, IIf(IsNull(EndOfEvent), #12/31/2199#, EndOfEvent) AS EventEnd INTO _tmpEventList FROM EventQry1 LEFT JOIN EventQry2 ON EventQry1.Event = EventQry2.NextEvent");
                }
                catch
                {
                }

                toolStripLbl.Text = "Matching reference events to each location";

                try
                {
                    db.Execute("DROP TABLE _tmpEventTimes");
                }
                catch
                {
                }

                // Each distinct reference timestep starts with Event 0 and is filled in by the
                // walk below.
                db.Execute("SELECT Distinct DayTime, 0 as Event INTO _tmpEventTimes FROM _OutfallHydrographs Where Outfall = '" + ReferenceLocation.Replace("'", "''") + "' ORDER BY DayTime");
                // Both recordsets are sorted, so one forward pass over the event list is enough to
                // match every timestep.
                Microsoft.Office.Interop.Access.Dao.Recordset rstTimes = db.OpenRecordset("SELECT * FROM _tmpEventTimes ORDER BY DayTime");
                Microsoft.Office.Interop.Access.Dao.Recordset evtList = db.OpenRecordset("SELECT * from _tmpEventList  ORDER BY Event");

                try
                {
                    // Times and events are walked together: when a time passes the current
                    // EventEnd, evtList moves forward one event. With the ends 09:59 and
                    // 12/31/2199, times from 01:00 to 09:59 get event 1 and times from 10:00
                    // onward get event 2. Only one step is taken per time, because each event ends
                    // just before the next begins.
                    while (!(rstTimes.EOF))
                    {
                        // A timestep with a null DayTime is skipped and keeps Event 0.
                        if (rstTimes.Fields["DayTime"].Value != DBNull.Value)
                        {
                            rstTimes.Edit();
                            // Set the event
                            if (Convert.ToDateTime(rstTimes.Fields["DayTime"].Value) > Convert.ToDateTime(evtList.Fields["EventEnd"].Value))
                            {
                                evtList.MoveNext();
                                // The label shows the month of the event just reached, which marks
                                // progress through the timeline.
                                toolStripLbl.Text = "Matching " + Convert.ToDateTime(evtList.Fields["EventStart"].Value).ToString("MMM yyyy");
                            }
                            // Each timestep takes the event that evtList currently points at.
                            rstTimes.Fields["Event"].Value = evtList.Fields["Event"].Value;
                            rstTimes.Update();
                        }
                        rstTimes.MoveNext();
                    }

                    // Close tables for update operations
                    rstTimes.Close();
                    // Both recordsets are closed before the UPDATE reads _tmpEventTimes.
                    evtList.Close();

                    toolStripLbl.Text = "Saving results";

                    // The join is on DayTime alone, so every outfall row at a reference timestep,
                    // including the reference outfall's own rows, takes that timestep's event.
                    db.Execute(
                        "UPDATE _OutfallHydrographs INNER JOIN _tmpEventTimes ON " +
                        " [_OutfallHydrographs].DayTime = [_tmpEventTimes].DayTime " +
                        " SET [_OutfallHydrographs].Event =" +
                        "   [_tmpEventTimes].Event" +
                        "    ");

                    toolStripLbl.Text = "Cleaning up";
                }
                finally
                {
                    // Cleanup runs even if the walk failed; a delete of an object that was never
                    // created throws into the outer catch and its message box.
                    db.DeleteQueryDef("EventQry1");
                    db.DeleteQueryDef("EventQry2");
                    db.Execute("DROP TABLE _tmpEventTimes");
                    db.Execute("DROP TABLE _tmpEventList");
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "A previous analysis probably failed. Delete temporary tables/queries from database");
            }
            finally
            {
                db.Close();
                db = null;
            }
        }




        /// <summary>
        /// SQL Server version of the flow summary. It builds a PIVOT with one column per outfall,
        /// shows yearly and per-event discharge grids, and then drops the QryEventTotals view.
        /// Returns -1 when _ModelOutfallStatsByFlow has no outfalls; otherwise it returns 0 less
        /// one per failed step, so -1 can also mean a single failure.
        /// </summary>
        public int FlowSummaries_SQLServer(Form CallingForm)
        {

            int iRetVal = 0;

            // Get a list of the outfalls
            List<string> listOutfalls = SQLServerAccess.GetList("SELECT DISTINCT Outfall FROM [_ModelOutfallStatsByFlow] order by Outfall;");
            if (listOutfalls.Count() < 1)
            {
                MessageBox.Show("No Records in _ModelOutfallStatsByFlow!", "Error");
                // The method returns before any view is created, so nothing needs cleaning up on
                // this path.
                return -1;
            }

            // Build column names and search strings
            string sSelectCols = "";
            string sSearchStr = "";
            // Each outfall name becomes both a bracketed column name and a quoted IN-list value.
            // For A1 and B]2, sSelectCols becomes [A1] , [B]]2] and sSearchStr 'A1' , 'B]2';
            // doubling ] and ' keeps such names inside one identifier or literal.
            foreach (string sOutfall in listOutfalls)
            {
                string sColName = sOutfall.Replace("]", "]]");
                string sValue = sOutfall.Replace("'", "''");
                if (sSelectCols.Length < 1)
                {
                    sSelectCols = sSelectCols + " [" + sColName + "] ";
                }
                else
                {
                    sSelectCols = sSelectCols + ", [" + sColName + "] ";
                }
                if (sSearchStr.Length < 1)
                {
                    sSearchStr = sSearchStr + " '" + sValue + "' ";
                }
                else
                {
                    sSearchStr = sSearchStr + ", '" + sValue + "' ";
                }
            } //end foreach

            // Create a view
            try
            {
                 // The view sums VolMG for each Event and outfall, with one column per outfall; a
                 // failed creation counts as a failure, and the steps below still run.
                 SQLServerAccess.ExecNonQuerySQLServer
                     ("Create View QryEventTotals " +
                        " AS SELECT [Event], " + sSelectCols +
                        " FROM ( " +
                        " SELECT [VolMG], [Event], [Outfall] " +
                        " FROM [_ModelOutfallStatsByFlow] " +
                        " WHERE [Outfall] in (" + sSearchStr + ") " +
                        " ) c " +
                        " PIVOT ( " +
                        " Sum(VolMG) " +
                        " FOR [Outfall] in (" + sSelectCols + ") " +
                        " ) p;",
                     false);
            }
            catch { iRetVal--; }  // view probably exists



            // Show flowrate totals at each outfall for each year - Form 1
            // query builds new fields for each location by year with PIVOT
            string qry1 = " SELECT [Year], " + sSelectCols ;
            qry1 +=  " FROM ( "; 
            // The inner query gives each row its calendar year, so the PIVOT sums VolMG per year
            // and outfall; a year with no discharge at an outfall shows NULL.
            qry1 +=  " SELECT [VolMG], Year([StormStart]) as [Year], [Outfall] " ;
            qry1 +=  " FROM [_ModelOutfallStatsByFlow] " ;
            qry1 += " WHERE [Outfall] in (" + sSearchStr + ") ";
            qry1 +=  " ) c " ;
            qry1 +=  " PIVOT ( " ;
            qry1 +=  " Sum([VolMG]) ";
            qry1 += " FOR [Outfall] in (" + sSelectCols + ") ";
            qry1 += " ) p;";
            try
            {
                // The SQL Server OLE DB connection string is used because FillDataGrid always
                // connects with OleDbConnection.
                FillDataGrid(qry1, "Total Discharge by Year (million gallons)", FormWindowState.Normal, CallingForm, Global.SQLServerOLEDBConnString);
            }
            catch
            { iRetVal--; }

              //Build event view qry
            string sScenarioRefLoc = RegistryHelper.GetSetting("CS Reporter", "ReferenceLocation", "");
            // rbLocal defaults to true when it is unset; the reference filter applies only when it
            // is false and a reference location is stored.
            bool bLocChk = Convert.ToBoolean(RegistryHelper.GetSetting("CS Reporter", "rbLocal", "true"));
            // The join repeats each event row once for every _ModelOutfallStatsByFlow row with
            // that Event number, so the WHERE on one outfall cuts the repeats down to that
            // outfall's rows.
            string qry2 = "SELECT [StormStart] as [Date], QryEventTotals.* FROM QryEventTotals " +
                "INNER JOIN _ModelOutfallStatsByFlow ON QryEventTotals.Event = [_ModelOutfallStatsByFlow].Event ";
            // add span reference location?
            if ((sScenarioRefLoc.Length > 0) & (bLocChk == false))
            {
                qry2 = qry2 + "WHERE Outfall='" + sScenarioRefLoc.Replace("'", "''") + "'";
            }


            // Show events
            try
            {
                // This grid's parent is Form.ActiveForm at that moment, not CallingForm; the first
                // column of the returned grid is left-aligned.
                FillDataGrid(qry2, "Total Discharge by Event (million gallons)", FormWindowState.Normal, Form.ActiveForm, Global.SQLServerOLEDBConnString).Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            catch
            {
                iRetVal--;
            }


            // Clean up % SQL Server
            try
            {
                // The view is dropped so the next run can create it again; a failure here still
                // counts against the result.
                SQLServerAccess.ExecNonQuerySQLServer("Drop view QryEventTotals", false);
            }
            catch { iRetVal--; }

            Application.DoEvents();
            return iRetVal;
        }
   

        /// <summary>
        /// Access version of the flow summary. A crosstab query, QryEventTotals, gives per-event
        /// volumes, a second crosstab gives yearly totals, and both are shown before the query is
        /// deleted. There is no check for an empty table, and an exception outside the inner
        /// catches also subtracts one.
        /// </summary>
        public int FlowSummaries(Form CallingForm)
        {

            int iRetVal = 0;

            if (Global.UsingSQLServer)
            {
                return FlowSummaries_SQLServer(CallingForm);
            }


            Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();

            try
            {
                // Delete the dummy query if it exists
                try
                {
                    // Removing a leftover QryEventTotals first lets CreateQueryDef succeed; the
                    // error raised when none exists is ignored.
                    db.DeleteQueryDef("QryEventTotals");
                }
                catch
                {
                }

                // Query for pivot of events
                try
                {
                    // TRANSFORM with PIVOT Outfall makes one column per outfall, with VolMG summed
                    // per event and rounded to one decimal.
                    db.CreateQueryDef("QryEventTotals", "TRANSFORM round(Sum(VolMG),1) SELECT Event FROM _ModelOutfallStatsByFlow GROUP BY Event PIVOT Outfall");
                }
                catch { iRetVal--; }  // query probably exists

                // Show volumes at each outfall for each year - Form 1
                // query builds new fields for each location by year TRANSFORM PIVOT	 
                string qry1 = "TRANSFORM round(Sum(VolMG),1) AS [MGal] SELECT Year([StormStart]) AS [Year] FROM _ModelOutfallStatsByFlow GROUP BY Year([StormStart]) PIVOT [_ModelOutfallStatsByFlow].Outfall";
                try{
                    // The yearly grid reads the Access file through the four-argument
                    // FillDataGrid, which builds its connection from the registry.
                    FillDataGrid(qry1, "Total Discharge by Year (million gallons)", FormWindowState.Normal, CallingForm);
                }
                catch
                { iRetVal--; }


                // Show events  
                string sScenarioRefLoc = RegistryHelper.GetSetting("CS Reporter", "ReferenceLocation", "");
                bool bLocChk = Convert.ToBoolean(RegistryHelper.GetSetting("CS Reporter", "rbLocal", "true"));
                // Format turns StormStart into text such as Mar 5, 2010 3 PM; the pieces of the
                // format string are joined with + inside the Access SQL.
                string qry2 = "SELECT Format([StormStart],'mmm d'+', '+'yyyy h AM/PM') as [Date], QryEventTotals.* FROM QryEventTotals " +
                    "INNER JOIN _ModelOutfallStatsByFlow ON QryEventTotals.Event = [_ModelOutfallStatsByFlow].Event ";
                // add span reference location?
                if ((bLocChk == false) & (sScenarioRefLoc.Length > 0))
                {
                    // The reference name is embedded with single quotes doubled, as in the SQL
                    // Server version.
                    qry2 = qry2 + " WHERE Outfall='" + sScenarioRefLoc.Replace("'", "''") + "'";
                }
                try
                {
                    FillDataGrid(qry2, "Total Discharge by Event (million gallons)", FormWindowState.Normal, Form.ActiveForm).Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                catch
                { iRetVal--; }

                // Clean up access
                try
                {
                    // A failed delete here is ignored and does not change the result.
                    db.DeleteQueryDef("QryEventTotals");
                }
                catch
                { }

            }
            catch
            {
                iRetVal--;
            }
            finally
            {
                db.Close();
                db = null;
            }
            Application.DoEvents();
            return iRetVal;
        }




        /// <summary>
        /// Mirrors FlowSummaries_SQLServer for the Hours column. Per event it takes the largest
        /// Hours value for each outfall, and per year it sums them. It drops QryEventDurations
        /// afterwards and uses the same return convention, with -1 when no outfalls exist.
        /// </summary>
        public int DurationSummaries_SQLServer(Form MyMDI)
        {

            int iRetVal = 0;

            // Get a list of the outfalls
            List<string> listOutfalls = SQLServerAccess.GetList("SELECT DISTINCT Outfall FROM [_ModelOutfallStatsByFlow] order by Outfall;");

            if (listOutfalls.Count() < 1)
            {
                MessageBox.Show("No Records in _ModelOutfallStatsByFlow!", "Error");
                // The early return comes before any view exists, so nothing is left behind.
                return -1;
            }

            // Build column names and search strings
            string sSelectCols = "";
            string sSearchStr = "";
            foreach (string sOutfall in listOutfalls)
            {
                string sColName = sOutfall.Replace("]", "]]");
                string sValue = sOutfall.Replace("'", "''");
                if (sSelectCols.Length < 1)
                {
                    sSelectCols = sSelectCols + " [" + sColName + "] ";
                }
                else
                {
                    sSelectCols = sSelectCols + ", [" + sColName + "] ";
                }
                if (sSearchStr.Length < 1)
                {
                    sSearchStr = sSearchStr + " '" + sValue + "' ";
                }
                else
                {
                    sSearchStr = sSearchStr + ", '" + sValue + "' ";
                }
            } //end foreach

            // Create a view
            try
            {
                // The per-event view takes Max of Hours, while the yearly query below adds Hours
                // up with Sum.
                SQLServerAccess.ExecNonQuerySQLServer
                    ("Create View QryEventDurations " +
                       " AS SELECT [Event], " + sSelectCols +
                       " FROM ( " +
                       " SELECT [Hours], [Event], [Outfall] " +
                       " FROM [_ModelOutfallStatsByFlow] " +
                       " WHERE [Outfall] in (" + sSearchStr + ") " +
                       " ) c " +
                       " PIVOT ( " +
                       " Max([Hours]) " +
                       " FOR [Outfall] in (" + sSelectCols + ") " +
                       " ) p;",
                    false);
            }
            catch
            { iRetVal--; }  // view probably exists

            // Show duration totals at each outfall for each year - Form 1
            // query builds new fields for each location by year with PIVOT
            string qry1 = " SELECT [Year], " + sSelectCols;
            qry1 += " FROM ( ";
            qry1 += " SELECT [Hours], Year([StormStart]) as [Year], [Outfall] ";
            qry1 += " FROM [_ModelOutfallStatsByFlow] ";
            qry1 += " WHERE [Outfall] in (" + sSearchStr + ") ";
            qry1 += " ) c ";
            qry1 += " PIVOT ( ";
            qry1 += " Sum([Hours]) ";
            qry1 += " FOR [Outfall] in (" + sSelectCols + ") ";
            qry1 += " ) p;";
            try
            {
                // The grid's parent is MyMDI, and it reads through the SQL Server OLE DB
                // connection string.
                FillDataGrid(qry1, "Hours Active by Year", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);
            }
            catch
            { iRetVal--; }

            //Build event view qry
            string sScenarioRefLoc = RegistryHelper.GetSetting("CS Reporter", "ReferenceLocation", "");
            bool bLocChk = Convert.ToBoolean(RegistryHelper.GetSetting("CS Reporter", "rbLocal", "true"));
            string qry2 = "SELECT [StormStart] as [Date], QryEventDurations.* FROM QryEventDurations " +
                "INNER JOIN _ModelOutfallStatsByFlow ON QryEventDurations.Event = [_ModelOutfallStatsByFlow].Event ";
            // add span reference location?
            if ((bLocChk == false) && (sScenarioRefLoc.Length > 0))
            {
                qry2 = qry2 + "WHERE Outfall='" + sScenarioRefLoc.Replace("'", "''") + "'";
            }


            // Show events
            try
            {
                // Unlike the flow version, this grid's parent is MyMDI; its first column is
                // left-aligned.
                FillDataGrid(qry2, "Hours Active by Event", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString).Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            catch
            { iRetVal--; }


            // Clean up % SQL Server
            try
            {
                // The view is dropped so the next run can create it again.
                SQLServerAccess.ExecNonQuerySQLServer("Drop view QryEventDurations", false);
            }
            catch { iRetVal--; }

            Application.DoEvents();
            return iRetVal;
        }



        /// <summary>
        /// Access version of the duration summary. It creates QryEventDurations as a crosstab of
        /// the largest Hours per event and outfall, shows yearly sums and per-event values, and
        /// then deletes the query. Here a failed delete does subtract one from the result.
        /// </summary>
        public int DurationSummaries(Form MyMDI)
        {

            int iRetVal = 0;

            if (Global.UsingSQLServer)
            {
                return DurationSummaries_SQLServer(MyMDI);
            }
            
            Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();

            try
            {
                // query for pivot of durations
                try
                {
                    // Crosstab of Max(Hours) per event, with one column per outfall.
                    db.CreateQueryDef("QryEventDurations", "TRANSFORM Max(Hours) AS MaxOfHours SELECT Event FROM _ModelOutfallStatsByFlow GROUP BY Event PIVOT Outfall");
                }
                catch
                { iRetVal--; }  // query probably exists

                // Show durations at each outfall for each year - Form 1
                // query builds new fields for each location by year TRANSFORM PIVOT	 
                string qry1 = "TRANSFORM Sum(Hours) AS SumOfHours SELECT Year([StormStart]) AS [Year] FROM _ModelOutfallStatsByFlow GROUP BY Year([StormStart]) PIVOT [_ModelOutfallStatsByFlow].Outfall";
                // The yearly totals sum Hours across events, with Year(StormStart) as the row
                // heading.
                try
                {
                    FillDataGrid(qry1, "Hours Active by Year", FormWindowState.Normal, MyMDI);
                }
                catch
                { iRetVal--; }


                // Show events
                string sScenarioRefLoc = RegistryHelper.GetSetting("CS Reporter", "ReferenceLocation", "");
                bool bLocChk = Convert.ToBoolean(RegistryHelper.GetSetting("CS Reporter", "rbLocal", "true"));
                string qry2 = "SELECT Format([StormStart],'mmm d'+', '+'yyyy h AM/PM') as [Date], QryEventDurations.* FROM QryEventDurations " +
                    "INNER JOIN _ModelOutfallStatsByFlow ON QryEventDurations.Event = [_ModelOutfallStatsByFlow].Event ";
                // add span reference location?
                if ((bLocChk == false) && (sScenarioRefLoc.Length > 0))
                {
                    qry2 = qry2 + " WHERE Outfall='" + sScenarioRefLoc.Replace("'", "''") + "'";
                }
                try
                {
                    FillDataGrid(qry2, "Hours Active by Event", FormWindowState.Normal, MyMDI).Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                catch
                { iRetVal--; }

                // Clean up Access
                try
                {
                    db.DeleteQueryDef("QryEventDurations");
                }
                catch
                { iRetVal--; }

            }
            catch
            {
                iRetVal--;
            }
            finally
            {
                db.Close();
                db = null;
            }
            Application.DoEvents();
            return iRetVal;
        }



        /// <summary>
        /// Reports the largest flooding volume at junctions whose names match an outfall in
        /// _OutfallHydrographs, by year and by event. Timesteps are matched on both DayTime and
        /// name, so only flooding at numbered event timesteps counts. Both paths copy the pivot
        /// into tmpNodeVolumes, query it twice and drop it; the result is 0 less one per failed
        /// step.
        /// </summary>
        public int NodeStorage(Form MyMDI, System.Windows.Forms.ToolStripLabel toolStripLbl)
        {
            int iRetVal = 0;

            toolStripLbl.Text = "retrieving list of junction IDs ";

            if (Global.UsingSQLServer)
            {
                // Only outfalls whose names match a junction that has hydrograph rows become
                // columns, so the PIVOT list matches the junction names the view can produce.
                List<string> listOutfalls = SQLServerAccess.GetList("SELECT DISTINCT Outfall FROM [_OutfallHydrographs] " +
                   " Inner Join " +
                   " (Model_JunctionNames a inner join " + Global.SWMMTableJunctionHydrographs + " b on a.JunctionID = b.JunctionID) " + 
                                " on a.Junction = _OutfallHydrographs.Outfall order by outfall ");

                // Build column names and search strings
                string sSelectMax = "";
                string sSelectStr = "";
                foreach (string sOutfall in listOutfalls)
                {
                    string sColName = sOutfall.Replace("]", "]]");
                    // sSelectMax gives each junction column a Max with an alias, so junction J1
                    // adds , Max([J1]) as [J1]; the leading comma is there because it follows the
                    // first select item.
                    sSelectMax = sSelectMax + ", Max([" + sColName + "]) as [" + sColName + "]";
                    
                    if (sSelectStr.Length < 1)
                    {
                        sSelectStr = sSelectStr + " [" + sColName + "] ";
                    }
                    else
                    {
                        sSelectStr = sSelectStr + ", [" + sColName + "] ";
                    }
                    
                } //end foreach

                // Create a view

                try
                {
                    // 12*12*12 is 1728 cubic inches per cubic foot and 231 is cubic inches per US
                    // gallon, so dividing by 231 and 1E6 turns a Flooding value taken as cubic
                    // feet into million gallons; 1,000,000 gives 7.5 after rounding. The view
                    // keeps the Max of that value per event and junction.
                    SQLServerAccess.ExecNonQuerySQLServer
                        ("CREATE VIEW [dbo].[qryNodeVolumes] " +
                            "AS SELECT [Event],"  + sSelectStr +
                            "FROM ("+
                            " SELECT Round(Flooding*12*12*12/231/1E6,1) AS VolumeMGal, Event, Junction " +
                            " FROM (Model_JunctionNames a inner join " + Global.SWMMTableJunctionHydrographs + " b on a.JunctionID = b.JunctionID) " +
                            " INNER JOIN _OutfallHydrographs c ON (b.DayTime = c.DayTime) " +
                            " AND (a.Junction = c.Outfall) " +
                            ") c PIVOT (" +
                            " Max([VolumeMGal])"  +
                            " FOR [Junction] IN (" + sSelectStr+ ")" +
                            ") p;", false);
                }
                catch
                {
                    iRetVal--;
                }

                toolStripLbl.Text = "extracting maximum volume for each event";
                // These two calls are outside any try, so their exceptions pass to the caller; the
                // view is dropped as soon as its rows are copied into tmpNodeVolumes.
                SQLServerAccess.ExecNonQuerySQLServer("Select * into tmpNodeVolumes from qryNodeVolumes", false);
                SQLServerAccess.ExecNonQuerySQLServer("Drop view qryNodeVolumes", false);
                
                // Volumes by year form
                string qry1 = "SELECT Year(StormStart) as [Year] " + sSelectMax + 
                    " FROM tmpNodeVolumes INNER JOIN _ModelOutfallStatsByFlow ON tmpNodeVolumes.Event = [_ModelOutfallStatsByFlow].Event GROUP BY Year(StormStart)";

                toolStripLbl.Text = "summarizing by year";

                // The join to _ModelOutfallStatsByFlow repeats a node row for every stats row of
                // the same event, which Max ignores; grouping by Year(StormStart) gives each
                // junction's largest event volume per year.
                try
                {
                    FillDataGrid(qry1, "Maximum Storage by Year (million gallons)", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);
                }
                catch
                { iRetVal--; }

                // Volumes by event form
                string qry2 = "SELECT Min([StormStart]) AS [Date], tmpNodeVolumes.Event " + sSelectMax +
                    " FROM tmpNodeVolumes INNER JOIN _ModelOutfallStatsByFlow " +
                    " ON tmpNodeVolumes.Event = [_ModelOutfallStatsByFlow].Event " +
                    " GROUP BY tmpNodeVolumes.Event"; 
                
                toolStripLbl.Text = "summarizing by event";

                // Per event, Min(StormStart) takes the earliest start among that event's stats
                // rows as its date.
                try
                {
                    FillDataGrid(qry2, "Maximum Storage by Event (million gallons)", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString).Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                catch
                { iRetVal--; }

                // Clean up
                SQLServerAccess.ExecNonQuerySQLServer("Drop Table tmpNodeVolumes",false);


            }

                else
                    {

                        // Connect to the database
                        string connection = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source="
                            + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null) +";";

                        // The outfall list is read through OLE DB from the SWMMDB file named in
                        // the registry; a fill failure counts once and leaves the list empty.
                        OleDbConnection conn = new OleDbConnection(connection);
                        conn.Open();

                        // Create a new data adapter based on the specified query
                        OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT Outfall FROM [_OutfallHydrographs]", conn);
                        OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
                        DataTable dtOutfalls = new DataTable();

                        try
                        {
                         // Filling is inside try so the connection is closed in the finally
                         // whether or not the query worked.
                         adapter.Fill(dtOutfalls);
                        }
                        catch { iRetVal--; }
                        finally
                        {
                            conn.Close();
                        }

                        string sSelectMax = "";

                        foreach (DataRow r in dtOutfalls.Rows)
                        {
                            sSelectMax = sSelectMax + ", max([" + r[0].ToString() + "]) as [" + r[0].ToString() + "]";
                        }


                        Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();               

                        try
                        {

                            // query for pivot of node volumes
                            try
                            {
                                // This Access crosstab uses the same conversion, written as 12^3,
                                // and takes the Max per event for each junction.
                                db.CreateQueryDef("qryNodeVolumes",
                                     "TRANSFORM Max(Round(Flooding*12^3/231/1E6,1)) AS MaxVolumeMGal " +
                                "SELECT Event " +
                                  "FROM [Junction Hydrographs] INNER JOIN _OutfallHydrographs ON ([Junction Hydrographs].DayTime = [_OutfallHydrographs].DayTime) " +
                                     "AND ([Junction Hydrographs].Junction = [_OutfallHydrographs].Outfall) " +
                                 "GROUP BY Event PIVOT Junction");
                            }
                            catch
                            { iRetVal--; }


                            toolStripLbl.Text = "extracting maximum volume for each event";

                            try
                            {
                                // SELECT INTO needs the target table to be absent, so a leftover
                                // tmpNodeVolumes is dropped first and a missing one is ignored.
                                db.Execute("Drop Table tmpNodeVolumes");
                            }
                            catch
                            { }

                            try
                            {
                                try
                                {
                                    // The copy fixes the crosstab's columns in a real table, so
                                    // the field list below can be read from it.
                                    db.Execute("Select * into tmpNodeVolumes from qryNodeVolumes");
                                }
                                catch { iRetVal--; }
                            }
                            finally
                            {
                                // The crosstab is removed whether or not the copy worked; if it
                                // was never created, the delete throws into the outer catch and
                                // the grids are skipped.
                                db.DeleteQueryDef("qryNodeVolumes");
                            }

                         
                            // query to collect maximum instantaneous storage volume by event
                            List<string> listFields = OleDBAccess.GetFieldnames("tmpNodeVolumes");

                            string sSelectFlooding = "";
                            // The field names come from tmpNodeVolumes itself; starting at index 1
                            // leaves out the crosstab's first column, its Event row heading, so
                            // only junction columns get a Max.
                            for(int i = 1; i < listFields.Count; i++)
                            { sSelectFlooding = sSelectFlooding + ", Max([" + listFields[i] + "]) as [" + listFields[i] + "]"; }


                            // Volumes by year form
                            string qry1 = "SELECT Year(StormStart) as [Year] " + sSelectFlooding +
                                " FROM tmpNodeVolumes INNER JOIN _ModelOutfallStatsByFlow ON tmpNodeVolumes.Event = [_ModelOutfallStatsByFlow].Event GROUP BY Year(StormStart) ORDER BY Year(StormStart)";

                            toolStripLbl.Text = "summarizing by year";

                            try
                            {
                                // The yearly query groups and orders by Year(StormStart), so rows
                                // appear in year order.
                                FillDataGrid(qry1, "Maximum Storage by Year (million gallons)", FormWindowState.Normal, MyMDI);
                            }
                            catch
                            { iRetVal--; }


                            // Volumes by event form
                            string qry2 = "SELECT Format(First([StormStart]),'mmm d'+', '+'yyyy h AM/PM') AS [Date], tmpNodeVolumes.Event " + sSelectFlooding +
                                " FROM tmpNodeVolumes INNER JOIN _ModelOutfallStatsByFlow " +
                                " ON tmpNodeVolumes.Event = [_ModelOutfallStatsByFlow].Event " +
                                " GROUP BY tmpNodeVolumes.Event ORDER BY tmpNodeVolumes.Event";

                            toolStripLbl.Text = "summarizing by event";

                            // First([StormStart]) takes the date from one of each event's stats
                            // rows and formats it like Mar 5, 2010 3 PM.
                            try
                            {
                                FillDataGrid(qry2, "Maximum Storage by Event (million gallons)", FormWindowState.Normal, MyMDI).Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            }
                            catch
                            { iRetVal--; }

                            // Clean up
                            try
                            {
                                // Unlike the silent drop before the copy, a failure to drop the
                                // table here subtracts one.
                                db.Execute("Drop Table tmpNodeVolumes");
                            }
                            catch
                            { iRetVal--; }
                        }
                        catch
                        {
                            iRetVal--;
                        }
                        finally
                        {
                            db.Close();
                            db = null;
                        }
                    }
                // Both branches reach this line, so the label reads Done even when iRetVal is
                // negative.
                toolStripLbl.Text = "Done";
                return iRetVal;
        }



        /// <summary>
        /// Reads QryMITALIN1 to 6 as existing database objects. Returns 1 on success, and -1 when
        /// the stats table is empty or any step fails.
        /// </summary>
        public int MITALINSummary_SQLServer(Form MyMDI)
        {

            int iRetVal = 0;

            // First check that we have summary data
            int intRecCount = 0;


            try
            {
                string sqlCount = "Select Count(*) from [_ModelOutfallStatsByFlow]";
                string sConstr = Global.SQLServerConnString;
                // Any failure of the count query is treated as zero rows, so a missing table gives
                // the same message as an empty one.
                intRecCount = SQLServerAccess.GetIntScalarSQLServer(sqlCount, sConstr, true);

            }
            catch
            {
                intRecCount = 0;
            }
            if (intRecCount < 1)
            {
                // The method returns -1 before any grid is opened.
                MessageBox.Show("_ModelOutfallStatsByFlow must be populated before you can summarize stats.", "Error");
                return -1;
            }


            try
            {

                // Show volumes at each CSO for each year - Form1
                // query builds new fields for each location by year TRANSFORM PIVOT	 
                string qry1 = "SELECT * FROM (QryMITALIN1 INNER JOIN QryMITALIN2 ON QryMITALIN1.Year = QryMITALIN2.Year) INNER JOIN QryMITALIN3 ON QryMITALIN2.Year = QryMITALIN3.Year";

                DataGridView dgv = FillDataGrid(qry1, "CSO/SSO Activity by Year", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString);

                // do column swaps as event column names sort before year column names
                if (dgv.Columns.Count > 7)
                {
                    // Same column rearrangement as the Access version further down: the duplicate
                    // Year columns are hidden and the QCSO Hours and Events columns are moved
                    // beside QCSO MGal, which relies on the three views each returning Year
                    // followed by their QCSO and QSSO columns.
                    dgv.Columns[0].HeaderText = "Year";
                    dgv.Columns[3].Visible = false;
                    dgv.Columns[6].Visible = false;
                    dgv.Columns[4].DisplayIndex = 2;
                    dgv.Columns[7].DisplayIndex = 3;
                }
                string qry2 = "SELECT [Date], QryMITALIN6.Event, [QCSO MGal], [QCSO Hours], [QSSO MGal], [QSSO Hours] " +
                        "FROM QryMITALIN6 INNER JOIN (QryMITALIN4 INNER JOIN QryMITALIN5 ON QryMITALIN4.Event = QryMITALIN5.Event) ON QryMITALIN6.Event = QryMITALIN4.Event";
                // QryMITALIN4 to 6 must also exist here; the first column of the event grid is
                // left-aligned.
                FillDataGrid(qry2, "CSO/SSO Activity by Event", FormWindowState.Normal, MyMDI, Global.SQLServerOLEDBConnString).Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft; 

                // The result is 1 once both grids are built; a query error caught inside
                // FillDataGrid shows its own message and still ends here.
                iRetVal = 1;
            }
            catch
            {
                // Any exception, including a missing view or fewer columns than expected, gives
                // -1.
                iRetVal = -1;
            }

            return iRetVal;
        }


        /// <summary>
        /// SQL Server version of the gage overflow summary, written to _CYVATIASummary and shown in
        /// a grid.
        /// </summary>
        public int CYVATIASummary_SQLServer(Form MyMDI)
        {
            // The result starts at 0 and drops to -1 if anything in the main try fails.
            int iRetVal = 0;
            string sConString = Global.SQLServerOLEDBConnString;
            string sTempTableName = "_CYVATIASummary";
            string sTempSQL = "";

            
            try
            {
                // initial look for temporary table, if does not exist, error will be caught
                sTempSQL = "Drop Table " + sTempTableName;
                try
                {
                    // Dropping the table first lets SELECT INTO create it anew; the finally resets
                    // sTempSQL so the statement below is built from nothing.
                    SQLServerAccess.ExecNonQuerySQLServer(sTempSQL, true);
                }
                catch { }
                finally { sTempSQL = ""; }


                // prep summary data by observed gage in a temporary table
                sTempSQL = sTempSQL + "SELECT ";
                // The innermost query keeps readings of plotted gages inside each storm's
                // StormStart to StormEnd window where WaterLevel/12 minus ConduitDepth is above
                // zero, treating that difference as OverflowFt. The middle query counts those
                // readings and takes their maximum per storm and gage; the outer one groups by
                // gage and year. A gage with 12 and 18 such readings in two storms of one year and
                // Interval 5 gets Events 2 and Hours (30 × 5) / 60 = 2.5.
                sTempSQL = sTempSQL + "GageName ";
               sTempSQL = sTempSQL + ", Count(CountOfOverflowFt) AS Events ";
               // Dividing by 60.0 rather than 60 keeps SQL Server from integer division when both
               // operands are integers.
               sTempSQL = sTempSQL + ", Round((Sum(CountOfOverflowFt) * [Interval]) / 60.0,2) AS [Hours] ";
               sTempSQL = sTempSQL + ", Round(Max(MaxOfOverflowFt),2) AS MaxDepth ";
                sTempSQL = sTempSQL + ", Year(StormStart) AS [Year] ";
                sTempSQL = sTempSQL + " INTO " + sTempTableName;
                sTempSQL = sTempSQL + " FROM ";
                sTempSQL = sTempSQL + "(";  
                sTempSQL = sTempSQL + "   SELECT Storm, GageName, Max(OverflowFt) AS MaxOfOverflowFt, Count(OverflowFt) AS CountOfOverflowFt, [Interval] ";
                sTempSQL = sTempSQL + "   FROM ";
                sTempSQL = sTempSQL + "      (";
                sTempSQL = sTempSQL + "      SELECT Storm, Observed_Gages.GageName, [WaterLevel] / 12-[ConduitDepth] AS OverflowFt, [Interval] ";
                // Model_Storms is cross-joined and filtered by its time window, so a reading
                // inside two storm windows is counted in both.
                sTempSQL = sTempSQL + "      FROM Model_Storms, (Observed_GageData INNER JOIN Observed_Gages ON Observed_GageData.GageID = Observed_Gages.GageID) ";
                sTempSQL = sTempSQL + "      WHERE (Observed_Gages.Plot = 1) ";
                sTempSQL = sTempSQL + "      AND ([DateTime] >= [StormStart]) ";
                sTempSQL = sTempSQL + "      AND ([DateTime] <= [StormEnd]) ";
                sTempSQL = sTempSQL + "      AND (([WaterLevel] / 12) - [ConduitDepth] > 0) ";
                // SQL Server requires an alias on every derived table; the name itself is not used
                // anywhere.
                sTempSQL = sTempSQL + "      ) As AnyNameWillDoHere";
                sTempSQL = sTempSQL + "   GROUP BY Storm, GageName, [Interval] ";
                sTempSQL = sTempSQL + ") ";
                sTempSQL = sTempSQL + "AS EventStats ";
                sTempSQL = sTempSQL + "INNER JOIN Model_Storms ON EventStats.Storm = Model_Storms.Storm ";
                sTempSQL = sTempSQL + "GROUP BY GageName, Year(StormStart), [Interval]";

                SQLServerAccess.ExecNonQuerySQLServer(sTempSQL, false);



                // pull and show the temporary table
                sTempSQL = " Select * from " + sTempTableName ;
                // The table is read through the OLE DB connection string, because FillDataGrid
                // connects with OleDbConnection.
                FillDataGrid(sTempSQL, "Event Summary (SQL Server)", FormWindowState.Normal, MyMDI, sConString);
            }
            catch
            { iRetVal--; }

            Application.DoEvents();
            return iRetVal;
        }

        /// <summary>
        /// Summarizes overflow at gages flagged for plotting, by gage and year, into
        /// _CYVATIASummary, then shows that table.
        /// </summary>
        public int CYVATIASummary(Form MyMDI)
        {
            int iRetVal = 0;
            if (Global.UsingSQLServer)
            {
                return CYVATIASummary_SQLServer( MyMDI);
            }

            // Access version of the same gage summary. It is built from Storms, GageData and Gages
            // keyed by Gagenum, with Plot = True, and Access accepts the inner derived table
            // without an alias.
            Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();
            String sTempTableName = "_CYVATIASummary";


            try
            {
                // A missing table makes the drop fail, which is ignored; the finally clears
                // sTempSQL for the statement below.
                string sTempSQL = "Drop Table " + sTempTableName;
                try
                {
                    db.Execute(sTempSQL);
                }
                catch { }
                finally { sTempSQL = ""; }

                // query for a summary of overflow by each gage
               
                sTempSQL = sTempSQL + "SELECT ";
                // The columns and grouping match the SQL Server version, with Gagenum in place of
                // GageName.
                sTempSQL = sTempSQL + "Gagenum ";
                sTempSQL = sTempSQL + ", Count(CountOfOverflowFt) AS Events ";
                sTempSQL = sTempSQL + ", Round((Sum(CountOfOverflowFt) * [Interval]) / 60.0,2) AS [Hours] ";
                sTempSQL = sTempSQL + ", Round(Max(MaxOfOverflowFt),2) AS MaxDepth ";
                sTempSQL = sTempSQL + ", Year(StormStart) AS [Year] ";
                sTempSQL = sTempSQL + " INTO " + sTempTableName;
                sTempSQL = sTempSQL + " FROM ";
                sTempSQL = sTempSQL + "(";
                sTempSQL = sTempSQL + "   SELECT Storm, Gagenum, Max(OverflowFt) AS MaxOfOverflowFt, Count(OverflowFt) AS CountOfOverflowFt, [Interval] ";
                sTempSQL = sTempSQL + "   FROM ";
                sTempSQL = sTempSQL + "      (";
                sTempSQL = sTempSQL + "      SELECT Storm, GageData.Gagenum, [WaterLevel] / 12-[ConduitDepth] AS OverflowFt, [Interval] ";
                sTempSQL = sTempSQL + "      FROM Storms, (GageData INNER JOIN Gages ON GageData.Gagenum = Gages.Gagenum) ";
                sTempSQL = sTempSQL + "      WHERE (Gages.Plot = True) ";
                sTempSQL = sTempSQL + "      AND ([DateTime] >= [StormStart]) ";
                sTempSQL = sTempSQL + "      AND ([DateTime] <= [StormEnd]) ";
                sTempSQL = sTempSQL + "      AND (([WaterLevel] / 12) - [ConduitDepth] > 0) ";
                sTempSQL = sTempSQL + "      )";
                sTempSQL = sTempSQL + "   GROUP BY Storm, Gagenum, [Interval] ";
                sTempSQL = sTempSQL + ")  ";
                sTempSQL = sTempSQL + "AS EventStats ";
                sTempSQL = sTempSQL + "INNER JOIN Storms ON EventStats.Storm = Storms.Storm ";
                sTempSQL = sTempSQL + "GROUP BY Gagenum, Year(StormStart), [Interval]";
                // SELECT INTO creates _CYVATIASummary from the grouped rows; an error here skips
                // the grid and subtracts one.
                db.Execute(sTempSQL);
                sTempSQL = " Select * from " + sTempTableName;
                // The message box halts until the user presses OK, and only then is the grid
                // opened.
                MessageBox.Show("Press OK to continue.", "CYVATIASummary");
                FillDataGrid(sTempSQL, "Event Summary", FormWindowState.Normal, MyMDI);
               
                
            }
            catch
            { iRetVal--; }
            finally
            {
                // The database is closed whether or not the summary failed.
                db.Close();
            }
            Application.DoEvents();
            return iRetVal;
        }

        /// <summary>
        /// Access version of the QCSO and QSSO summary. It builds six temporary queries limited to
        /// those two outfalls, three pivoted by year and three by event, shows a yearly and a
        /// per-event grid, and then deletes all six. Unlike the SQL Server version it returns 0,
        /// not -1, when _ModelOutfallStatsByFlow is empty, and otherwise 0 less one per failed
        /// step.
        /// </summary>
        public int MITALINSummary(Form MyMDI)
        {

            int iRetVal = 0;
            if (Global.UsingSQLServer)
            {
                return MITALINSummary_SQLServer(MyMDI);
            }

            // First check that we have summary data
            int intRecCount = 0;


            try
            {
                string sqlCount = "Select Count(*) from [_ModelOutfallStatsByFlow]";

                string conn = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source="
                                    + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null) +";";

                // The row count runs over OLE DB against the registry's SWMMDB file; any error
                // counts as no rows.
                intRecCount = OleDBAccess.ExecuteIntScalar(sqlCount, conn);

            }
            catch
            {
                intRecCount = 0;
            }
            if (intRecCount < 1)
            {
                MessageBox.Show("_ModelOutfallStatsByFlow must be populated before you can summarize stats.", "Error");
                // The method returns 0 here, the same value as a fully successful run.
                return iRetVal;
            }



            Microsoft.Office.Interop.Access.Dao.Database db = DAOdbConnection.OpenDatabase();

            try
            {

                // Query for volumes at CSOs for pivot by year
                try
                {
                    // Each year crosstab adds a suffix to its column headings, MGal here and Hours
                    // and Events in the next two, so the three can be joined on Year without the
                    // outfall columns clashing.
                    db.CreateQueryDef("QryMITALIN1",
                        "TRANSFORM Round(Sum(VolMG),1) " +
                        "SELECT Year(StormStart) as [Year] " +
                        "FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' " +
                        "GROUP BY Year(StormStart) " +
                        "PIVOT [Outfall]+' MGal'");
                }
                catch { iRetVal--; }

                // Query for hours active at CSOs for a pivot by year
                try
                {
                    // Hours are summed per outfall and year with Year(StormStart) as the row
                    // heading, which is the join key for qry1.
                    db.CreateQueryDef("QryMITALIN2",
                        "TRANSFORM Sum(Hours) " +
                        "SELECT Year(StormStart) as [Year] " +
                        "FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' " +
                        "GROUP BY Year(StormStart) " +
                        "PIVOT [Outfall]+' Hours'");
                }
                catch { iRetVal--; }

                // Query for count of events at CSOs for a pivot by year
                try
                {
                    // Count(Event) counts the stats rows for each outfall and year.
                    db.CreateQueryDef("QryMITALIN3",
                        "TRANSFORM Count(Event) " +
                        "SELECT Year(StormStart) as [Year] " +
                        "FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' " +
                        "GROUP BY Year(StormStart) " +
                        "PIVOT [Outfall]+' Events'");
                }
                catch { iRetVal--; }

                try
                {
                    // Everything in this block shares one catch: a failure creating QryMITALIN4 to
                    // 6 or showing either grid subtracts one and skips the rest of the block.
                    try
                    {
                        // Show volumes at each CSO for each year - Form1
                        // query builds new fields for each location by year TRANSFORM PIVOT	 
                        string qry1 = "SELECT * FROM (QryMITALIN1 INNER JOIN QryMITALIN2 ON QryMITALIN1.Year = QryMITALIN2.Year) " +
                        "INNER JOIN QryMITALIN3 ON QryMITALIN2.Year = QryMITALIN3.Year";

                        // SELECT * over the three joined crosstabs returns every Year column,
                        // which the block below hides.
                        DataGridView dgv = FillDataGrid(qry1, "CSO/SSO Activity by Year", FormWindowState.Normal, MyMDI);

                        // do column swaps as event column names sort before year column names
                        if (dgv.Columns.Count > 7)
                        {
                            // Access sorts crosstab column headings, so with both outfalls present
                            // the nine columns are 0 Year, 1 QCSO MGal, 2 QSSO MGal, 3 Year, 4
                            // QCSO Hours, 5 QSSO Hours, 6 Year, 7 QCSO Events and 8 QSSO Events.
                            // This block hides columns 3 and 6 and moves columns 4 and 7 to
                            // display positions 2 and 3. With only QCSO present there are six
                            // columns, the test fails and nothing moves.
                            dgv.Columns[0].HeaderText = "Year";
                            dgv.Columns[3].Visible = false;
                            dgv.Columns[6].Visible = false;
                            dgv.Columns[4].DisplayIndex = 2;
                            dgv.Columns[7].DisplayIndex = 3;
                        }

                        // Query for cso activity by storm for a pivot
                        db.CreateQueryDef("QryMITALIN4",
                            "TRANSFORM Round(Sum(VolMG),1) " +
                            "SELECT Event " +
                            "FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' " +
                            "GROUP BY Event " +
                            "PIVOT [Outfall]+' MGal'");

                        // Query for hours active at CSOs for a pivot for each event
                        db.CreateQueryDef("QryMITALIN5",
                            "TRANSFORM Sum(Hours) " +
                            "SELECT Event " +
                            "FROM _ModelOutfallStatsByFlow WHERE Outfall='QCSO' Or Outfall='QSSO' " +
                            "GROUP BY Event " +
                            "PIVOT [Outfall]+' Hours'");

                        // This one gives us the date
                        // TRANSFORM queries don't allow date fields - Crosstab and MIN of date works
                        db.CreateQueryDef("QryMITALIN6",
                            "SELECT Min(StormStart) AS [Date], Event " +
                            "FROM _ModelOutfallStatsByFlow " +
                            "WHERE outfall='QCSO' GROUP BY Event");

                        // Show activity at each CSO for each event - Form2
                        string qry5 = "SELECT Format([Date],'mmm d'+', '+'yyyy h AM/PM') as [Date], qryMITALIN6.Event, [QCSO MGal], [QCSO Hours], [QSSO MGal], [QSSO Hours] " +
                            "FROM qryMITALIN6 INNER JOIN (QryMITALIN4 INNER JOIN QryMITALIN5 ON QryMITALIN4.Event = QryMITALIN5.Event) ON qryMITALIN6.Event = QryMITALIN4.Event";
                        // Only QCSO records give QryMITALIN6 its date, so an event with QSSO
                        // activity alone has no date row and is left out of this grid.
                        FillDataGrid(qry5, "CSO/SSO Activity by Event", FormWindowState.Normal, MyMDI).Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    }
                    catch { iRetVal--; }
                }
                finally
                {

                    // Clean Up
                    try
                    {
                        // Each query is deleted on its own, so one missing query does not stop the
                        // rest; every failed delete subtracts one, so queries that were never
                        // created lower the result again.
                        db.DeleteQueryDef("QryMITALIN1");
                    }
                    catch { iRetVal--; }

                    try
                    {
                        db.DeleteQueryDef("QryMITALIN2");
                    }
                    catch { iRetVal--; }

                    try
                    {
                        db.DeleteQueryDef("QryMITALIN3");
                    }
                    catch { iRetVal--; }

                    try
                    {
                        db.DeleteQueryDef("QryMITALIN4");
                    }
                    catch { iRetVal--; }

                    try
                    {
                        db.DeleteQueryDef("QryMITALIN5");
                    }
                    catch { iRetVal--; }

                    try
                    {
                        db.DeleteQueryDef("QryMITALIN6");
                    }
                    catch { iRetVal--; }
                }

            }
            catch
            {
                iRetVal--;
            }
            finally
            {
                db.Close();
            }
            Application.DoEvents();
            return iRetVal;
        }
        


        


        // Select a query and a Form Title to have a DataGridView Appear
        private DataGridView FillDataGrid(string QueryText, string FormTitle, FormWindowState fws, Form MyMDI)
        {
            // The ACE OLE DB connection string is built from the SWMMDB path stored in the
            // registry, so every Access grid reads that database file.
            string conn = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source="
                                    + RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null) +";";

          return  FillDataGrid(  QueryText,  FormTitle,  fws,  MyMDI,  conn);
        }

        /// <summary>
        /// Runs QueryText over OLE DB, puts the rows in a new frmGenericDataTable child window of
        /// MyMDI, and returns its grid so callers can adjust columns. A query error shows the
        /// message and the query text and then continues with an empty table, so a blank window
        /// still opens; a failure to open the connection passes to the caller.
        /// </summary>
        private DataGridView FillDataGrid(string QueryText, string FormTitle, FormWindowState fws, Form MyMDI, string sConn)
        {
            // Connect to the database - defaults or overloaded
            OleDbConnection conn = new OleDbConnection(sConn);
            conn.Open();

            // Create a new data adapter based on the specified query
            OleDbCommand cmd = new OleDbCommand(QueryText, conn);
            OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                // Fill returns after reading all rows, so the connection can close before the form
                // is built.
                adapter.Fill(dt);
            }
            catch (Exception ox)
            {
                MessageBox.Show(ox.Message, "Error in FillDataGrid");
                // Showing the query text next to the error helps trace which generated SQL failed.
                MessageBox.Show(QueryText, "QueryText = ");
            }

            // Close the database
            conn.Close();


            // Create a new form and dock it
            frmGenericDataTable frmNew = new frmGenericDataTable();
            // MdiParent needs MyMDI to be an MDI container, and WinForms throws when it is not.
            frmNew.MdiParent = MyMDI;

            // Adjust the datagrid in the form
            DataGridView dgvNew = (DataGridView)frmNew.Controls["dataGDVGeneric"];
            // The form must hold a control named dataGDVGeneric; if it is absent the lookup gives
            // null and this line throws.
            dgvNew.Name = dt.TableName;
            dgvNew.DataSource = dt;
            // AllowUserToAddRows is turned off so the grid shows no blank row for new entries.
            dgvNew.AllowUserToAddRows = false;
            frmNew.Text = FormTitle;
            frmNew.WindowState = fws;       // fws is normal or maximized
            // Show returns at once, so the method hands back the grid while the window stays open.
            frmNew.Show();

            return dgvNew;
        }


    }
}

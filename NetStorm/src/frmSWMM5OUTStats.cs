/*
 * Windows form that turns stored hydrograph readings in SQL Server into per-day minimum, maximum
 * and average statistics, then optionally exports them to CSV. A Run click compiles the conduit
 * statistics and then the junction statistics for each ticked element type. Each compile rebuilds
 * its statistics table inside one transaction. Export is offered only when every requested compile
 * reports inserted rows. Export reads one statistics table joined to its names table into a
 * DataTable and passes it to the CSV writer; each database step opens its own connection from the
 * shared connection string and closes it before returning.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace NetStorm
{

    public class frmSWMM5OUTStats : Form
    {
        public frmSWMM5OUTStats()
        {
            InitializeComponent();
        }

        private void btnRun_Click(System.Object sender, System.EventArgs e)
        {
            string sStatPeriod = "Daily";
            // The designer creates this box checked and disabled, so the statistics table is
            // cleared before rebuilding unless the state is changed elsewhere.
            bool boOverwrite = checkBoxOverwrite.Checked;
            bool boConduits = checkBoxConduits.Checked;
            bool boJunctions = checkBoxJunctions.Checked;
            // The designer creates this box unchecked and disabled, so the plain per-day queries
            // are the ones built by default.
            bool boSplitByFilename = checkBoxSplitbyFilename.Checked;
            // Export is offered only after a successful compile, and each ticked element type gets
            // its own save prompt.
            bool boCompiled = (boConduits || boJunctions)
                && (!boConduits || CompileSWMM5OUTStats(sStatPeriod, boOverwrite, boSplitByFilename, true, false))
                && (!boJunctions || CompileSWMM5OUTStats(sStatPeriod, boOverwrite, boSplitByFilename, false, true));
            // The && chain short-circuits, so a failed conduit compile skips the junction compile.
            // For example, with both boxes ticked and no conduit rows inserted, boCompiled is
            // false, the junction tables are never touched and only the error message appears.
            if (boCompiled)
            {
                if (MessageBox.Show("Save results to CSV?", "Save to CSV", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if ((boConduits))
                    {
                        // One dialog serves both prompts, so its title is reset before each
                        // ShowDialog; the file name from the first prompt stays as the starting
                        // value for the second.
                        saveFileDialog1.Title = "Please enter/select the Conduits Statistics filename";
                        // Cancelling one prompt skips that type's export only.
                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                            ExportSWMM5OUTStatsToCSV("Conduits", saveFileDialog1.FileName, boSplitByFilename);
                    }
                    if ((boJunctions)) 
                    {
                        saveFileDialog1.Title = "Please enter/select the Junctions Statistics filename";
                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                            ExportSWMM5OUTStatsToCSV("Junctions", saveFileDialog1.FileName, boSplitByFilename);
                    }
                }
            }
            else
            {
                MessageBox.Show("There was an error compiling SWMM5 OUT Statistics");
            }
        }

        /// <summary>
        /// Reads the statistics table joined to its name table and writes it to CSV. The name
        /// column comes last, after all statistics columns.
        /// </summary>
        private void ExportSWMM5OUTStatsToCSV(string sType, string sFilename, bool boSplitByFilename)
        {
            string sTableName = "Model_Stats_ConduitHydrographs";
            string sSQL = "";

            // ToUpper makes the type match case-insensitive, so "conduits" also selects the
            // conduit query. A type matching neither branch leaves sSQL empty, and the empty
            // command then fails inside the try below.
            if (sType.ToUpper() == "CONDUITS")
            {
                sTableName = "Model_Stats_ConduitHydrographs";
                // The inner join drops any statistics row whose ConduitID has no entry in
                // Model_ConduitNames. Sorting by day first puts every element's row for one day
                // together in the file.
                sSQL = "Select a.*, b.Conduit from " + sTableName + " a " + 
                       " INNER JOIN Model_ConduitNames b " + " ON a.ConduitID = b.ConduitID " + " ORDER BY a.DayTime, a.ConduitID ";
                if ((boSplitByFilename))
                {
                    sSQL = "Select a.*, b.Conduit, from (" + sTableName + " a " + " INNER JOIN Model_ConduitNames b " + " ON a.ConduitID = b.ConduitID " + " ORDER BY a.DayTime, a.ConduitID, a.FilenameID ";
                }
            }
            else if (sType.ToUpper() == "JUNCTIONS")
            {
                sTableName = "Model_Stats_JunctionHydrographs";
                sSQL = "Select a.*, b.Junction from " + sTableName + " a " + " INNER JOIN Model_JunctionNames b " + " ON a.JunctionID = b.JunctionID " + " ORDER BY a.DayTime, a.JunctionID ";
                if ((boSplitByFilename))
                {
                    // Adding FilenameID as the last sort key keeps rows for the same day and
                    // junction grouped, ordered by source file.
                    sSQL = "Select a.*, b.Junction from " + sTableName + " a " + " INNER JOIN Model_JunctionNames b " + " ON a.JunctionID = b.JunctionID " + " ORDER BY a.DayTime, a.JunctionID, a.FilenameID ";
                }
            }

            System.Data.SqlClient.SqlConnection cnNetstorm = new System.Data.SqlClient.SqlConnection(NetStorm.Global.SQLServerConnString);
            System.Data.SqlClient.SqlCommand cmd = cnNetstorm.CreateCommand();
            cmd.CommandText = sSQL;
            System.Data.DataTable tbl = new DataTable();

            try
            {
                // The connection is opened here and closed in the finally block, so it is released
                // even when Fill throws.
                cnNetstorm.Open();
                System.Data.SqlClient.SqlDataAdapter DA = new System.Data.SqlClient.SqlDataAdapter(cmd);
                // Timeout in seconds, raised above the SqlClient default of 30 for large
                // statistics tables.
                DA.SelectCommand.CommandTimeout = 180;
                DA.Fill(tbl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            finally
            {
                if (cnNetstorm.State == ConnectionState.Open)
                {
                    cnNetstorm.Close();
                }
            }
            cnNetstorm = null;
            cmd = null;

            // A failed query also leaves the table empty, so this message follows the error
            // message in that case.
            if (tbl.Rows.Count > 0)
            {
                SaveTableToCSV(tbl, sFilename);
            }
            else
            {
                MessageBox.Show("No records returned.");
            }


            tbl = null;
        }

        /// <summary>
        /// First line holds the column names and each following line holds one row, using each
        /// value's ToString text. An existing file at this path is overwritten.
        /// </summary>
        private void SaveTableToCSV(System.Data.DataTable dt, string sFilename)
        {
            // The writer is created before anything is checked. It is only reached with at least
            // one row, so the table has columns and Columns[0] exists.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(sFilename);
            sw.Write(dt.Columns[0].ColumnName);

            for (int j = 1; j < dt.Columns.Count; j++)
                sw.Write("," + dt.Columns[j].ColumnName);
            sw.WriteLine("");

            foreach (DataRow r in dt.Rows)
            {
                // A null database value turns into an empty field, because DBNull.ToString returns
                // an empty string. For example, a row holding 3, DBNull and 1.5 is written as
                // "3,,1.5".
                sw.Write(r[0].ToString());
                for (int j = 1; j < dt.Columns.Count; j++)
                    sw.Write("," + r[j].ToString());
                sw.WriteLine("");
            }

            sw.Close();
        }



        /// <summary>
        /// Builds daily min, max and average rows from the stored hydrograph rows into the matching
        /// statistics table. Returns true only when any insert added at least one row.
        /// </summary>
        private bool CompileSWMM5OUTStats(string sStatPeriod, bool boOverwrite, bool boSplitByFilename, bool boConduits, bool boJunctions)
        {
            // The flag stays false unless an insert reports affected rows, so a run that inserts
            // nothing also counts as a failure in the caller.
            bool bostDailySuccessful = false;
            
            try
            {
                string sOverwriteSQL = "";
            
                string sInsertSQL = "";
                string sTableName = "";
                // Dropping the time of day groups every reading of one calendar day together, so
                // readings at 06:00 and 18:00 on the same day give one row.
                string sDatePart = "CONVERT(Date, DayTime)";
                // Conduits take precedence: when both boxes are ticked, only the conduit
                // statistics are built in this run.
                if (boConduits)
                {
                    sTableName = "Model_Stats_ConduitHydrographs";
                    // One output row is produced per conduit per calendar day. For example,
                    // conduit 7 with flow rates 2, 4 and 6 on one day gives FlowRate_Min 2,
                    // FlowRate_Max 6 and FlowRate_Avg 4.
                    sInsertSQL = "Insert into [" + sTableName + "] (ConduitID, DayTime, FlowRate_Min, FlowRate_Max, FlowRate_Avg, " + 
                                 "Velocity_Min, Velocity_Max, Velocity_Avg, Depth_Min, Depth_Max, Depth_Avg) " + 
                                 "Select ConduitID, " + sDatePart + ", Min(FlowRate), Max(FlowRate), AVG(FlowRate), " + 
                                 "Min(Velocity), Max(Velocity), AVG(Velocity), Min(Depth), Max(Depth), AVG(Depth) " + 
                                 "from Model_ConduitHydrographs group by ConduitID, " + sDatePart + " order by " + sDatePart + ", ConduitID";
                    if ((boSplitByFilename))
                    {
                        sInsertSQL = "Insert into [" + sTableName + "] (ConduitID, DayTime, FileNameID, FlowRate_Min, FlowRate_Max, FlowRate_Avg, " + 
                                     "Velocity_Min, Velocity_Max, Velocity_Avg, Depth_Min, Depth_Max, Depth_Avg) " + 
                                     "Select ConduitID, " + sDatePart + ", Min(a.FileNameID), Min(FlowRate), Max(FlowRate), AVG(FlowRate), " + 
                                     "Min(Velocity), Max(Velocity), AVG(Velocity), Min(Depth), Max(Depth), AVG(Depth) " + 
                                     "from Model_ConduitHydrographs a inner join Model_FileNames b on a.FileNameID = b.FileNameID " + 
                                     "group by ConduitID, b.Filename, " + sDatePart + " order by " + sDatePart + ", ConduitID, a.FileNameID";
                    }
                }
                else if (boJunctions)
                {
                    sTableName = "Model_Stats_JunctionHydrographs";
                    sInsertSQL = "Insert into [" + sTableName + "] (JunctionID, DayTime, Inflow_Min, Inflow_Max, Inflow_Avg, " + 
                                 "Flooding_Min, Flooding_Max, Flooding_Avg, Depth_Min, Depth_Max, Depth_Avg) " + 
                                 "Select $JunctionID, " + sDatePart + ", Min(Inflow), Max(Inflow), AVG(Inflow), " + 
                                 "Min(Flooding), Max(Flooding), AVG(Flooding), Min(Depth), Max(Depth), AVG(Depth) " + 
                                 "from Model_JunctionHydrographs where JunctionID = $JunctionID group by " + sDatePart + " order by " + sDatePart;
                    if ((boSplitByFilename))
                    {
                        sInsertSQL = "Insert into [" + sTableName + "] (JunctionID, DayTime, FileNameID, Inflow_Min, Inflow_Max, Inflow_Avg, " + 
                                     "Flooding_Min, Flooding_Max, Flooding_Avg, Depth_Min, Depth_Max, Depth_Avg) " + 
                                     "Select $JunctionID, " + sDatePart + ", Min(a.FileNameID), Min(Inflow), Max(Inflow), AVG(Inflow), " + 
                                     "Min(Flooding), Max(Flooding), AVG(Flooding), Min(Depth), Max(Depth), AVG(Depth) " + 
                                     "from Model_JunctionHydrographs  a inner join Model_FileNames b on a.FileNameID = b.FileNameID " + 
                                     "where JunctionID = $JunctionID group by b.FileName, "+ sDatePart + " order by " + sDatePart + ", b.Filename";
                    }
                }

                // With neither element type ticked the table name stays empty, nothing runs and
                // false is returned.
                if (sTableName.Length > 0)
                {
                    System.Data.SqlClient.SqlConnection cnNetstorm = new System.Data.SqlClient.SqlConnection(NetStorm.Global.SQLServerConnString);
                    System.Data.SqlClient.SqlCommand cmd = cnNetstorm.CreateCommand();

                    sOverwriteSQL = "";
                    // Overwrite clears the whole table, not just the days being rebuilt.
                    if ((boOverwrite))
                        sOverwriteSQL = "Delete from [" + sTableName + "]";

                    try
                    {
                        cnNetstorm.Open();
                        // The delete and every insert share one transaction. If any step throws,
                        // Commit is never reached and closing the connection rolls the work back,
                        // so the old table contents remain.
                        System.Data.SqlClient.SqlTransaction tran = cnNetstorm.BeginTransaction();
                        cmd.Transaction = tran;

                        if (sOverwriteSQL.Length > 0)
                        {
                            cmd.CommandText = sOverwriteSQL;
                            cmd.ExecuteNonQuery();
                        }

                        // Each pass runs the insert for one junction ID. Conduit SQL has no
                        // placeholder and runs once, but only inside this loop, so an empty
                        // Model_JunctionNames table means no insert runs at all and the method
                        // returns false.
                        foreach (string sJunctionID in NetStorm.DataAccessLayer.SQLServerAccess.GetList("Select JunctionID from Model_JunctionNames order by JunctionID"))
                        {
                            // Each pass rewrites the marker into a SQL parameter, so the junction
                            // ID is sent as a value and not spliced into the text. Clearing the
                            // parameters first keeps exactly one @JunctionID; otherwise each pass
                            // would add another one with the same name.
                            cmd.CommandText = sInsertSQL.Replace("$JunctionID", "@JunctionID");
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@JunctionID", sJunctionID);
                            // The result is true once any pass has inserted rows, so a junction
                            // with no readings does not undo the earlier passes.
                            bostDailySuccessful = (cmd.ExecuteNonQuery() > 0) || bostDailySuccessful;
                            // A statement without the placeholder does not depend on the junction,
                            // so it runs once only; running it again would insert the same daily
                            // rows a second time.
                            if (!sInsertSQL.Contains("$JunctionID"))
                                break;
                        }

                        // Commit is reached only after the delete and every insert have succeeded.
                        // The rebuilt table becomes visible only as a whole.
                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The second box shows the statement that was running when the error
                        // happened, which identifies the failing step: the delete, the insert, or
                        // the insert for a given junction.
                        MessageBox.Show(ex.Message, "Error");
                        MessageBox.Show(cmd.CommandText, "SQL = ");
                    }
                    finally
                    {
                        if (cnNetstorm.State == ConnectionState.Open)
                        {
                            // The command is detached from the transaction before the connection
                            // closes. On the error path, the transaction that was never committed
                            // is rolled back by the close.
                            cmd.Transaction = null;
                            cnNetstorm.Close();
                        }
                        cnNetstorm = null;
                        cmd = null;
                    }
                }
            }
            catch
            {
            }
            // Any exception outside the inner handler is caught by the empty catch above, so the
            // method returns the flag's current value instead of throwing.
            return bostDailySuccessful;
        }

        private void btnClose_Click(System.Object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disposing the form also disposes its child controls through the base class. The
        /// components container is disposed only when it was created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the option controls and the two buttons, and wires Run and Close to their
        /// handlers. Conduits and Junctions start ticked, so a plain Run compiles both element
        /// types. Daily is the only period option.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRun = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.radioButtonDaily = new System.Windows.Forms.RadioButton();
            this.checkBoxOverwrite = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxJunctions = new System.Windows.Forms.CheckBox();
            this.checkBoxConduits = new System.Windows.Forms.CheckBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.checkBoxSplitbyFilename = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
                
            //btnRun
            
            this.btnRun.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRun.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnRun.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRun.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular);
            this.btnRun.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRun.Location = new System.Drawing.Point(91, 197);
            this.btnRun.Margin = new System.Windows.Forms.Padding(4);
            this.btnRun.Name = "btnRun";
            this.btnRun.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRun.Size = new System.Drawing.Size(127, 31);
            this.btnRun.TabIndex = 37;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
                
            //btnClose
                
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular);
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(245, 197);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(127, 31);
            this.btnClose.TabIndex = 36;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
                
            //radioButtonDaily
                
            this.radioButtonDaily.AutoSize = true;
            this.radioButtonDaily.Checked = true;
            this.radioButtonDaily.Location = new System.Drawing.Point(16, 15);
            this.radioButtonDaily.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonDaily.Name = "radioButtonDaily";
            this.radioButtonDaily.Size = new System.Drawing.Size(157, 20);
            this.radioButtonDaily.TabIndex = 38;
            this.radioButtonDaily.TabStop = true;
            this.radioButtonDaily.Text = "Daily - Min / Max / Avg";
            this.radioButtonDaily.UseVisualStyleBackColor = true;
                
            //checkBoxOverwrite
                
            this.checkBoxOverwrite.AutoSize = true;
            this.checkBoxOverwrite.Checked = true;
            this.checkBoxOverwrite.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOverwrite.Enabled = false;
            this.checkBoxOverwrite.Location = new System.Drawing.Point(16, 43);
            this.checkBoxOverwrite.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxOverwrite.Name = "checkBoxOverwrite";
            this.checkBoxOverwrite.Size = new System.Drawing.Size(83, 20);
            this.checkBoxOverwrite.TabIndex = 39;
            this.checkBoxOverwrite.Text = "Overwrite";
            this.checkBoxOverwrite.UseVisualStyleBackColor = true;
                
            //groupBox1
                
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.checkBoxJunctions);
            this.groupBox1.Controls.Add(this.checkBoxConduits);
            this.groupBox1.Location = new System.Drawing.Point(16, 79);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(429, 80);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Model Element Types:";
                
            //checkBoxJunctions
                
            this.checkBoxJunctions.AutoSize = true;
            this.checkBoxJunctions.Checked = true;
            this.checkBoxJunctions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxJunctions.Location = new System.Drawing.Point(23, 52);
            this.checkBoxJunctions.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxJunctions.Name = "checkBoxJunctions";
            this.checkBoxJunctions.Size = new System.Drawing.Size(83, 20);
            this.checkBoxJunctions.TabIndex = 1;
            this.checkBoxJunctions.Text = "Junctions";
            this.checkBoxJunctions.UseVisualStyleBackColor = true;
                
            //checkBoxConduits
                
            this.checkBoxConduits.AutoSize = true;
            this.checkBoxConduits.Checked = true;
            this.checkBoxConduits.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxConduits.Location = new System.Drawing.Point(23, 23);
            this.checkBoxConduits.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxConduits.Name = "checkBoxConduits";
            this.checkBoxConduits.Size = new System.Drawing.Size(79, 20);
            this.checkBoxConduits.TabIndex = 0;
            this.checkBoxConduits.Text = "Conduits";
            this.checkBoxConduits.UseVisualStyleBackColor = true;
                
            //saveFileDialog1
                
            this.saveFileDialog1.Filter = "CSV Files (*.csv)|*.csv";
                
            //checkBoxSplitbyFilename
                
            this.checkBoxSplitbyFilename.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxSplitbyFilename.AutoSize = true;
            this.checkBoxSplitbyFilename.Enabled = false;
            this.checkBoxSplitbyFilename.Location = new System.Drawing.Point(315, 43);
            this.checkBoxSplitbyFilename.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxSplitbyFilename.Name = "checkBoxSplitbyFilename";
            this.checkBoxSplitbyFilename.Size = new System.Drawing.Size(130, 20);
            this.checkBoxSplitbyFilename.TabIndex = 41;
            this.checkBoxSplitbyFilename.Text = "Split by Filename";
            this.checkBoxSplitbyFilename.UseVisualStyleBackColor = true;
                
            //frmSWMM5OUTStats
                
            this.AutoScaleDimensions = new System.Drawing.SizeF(8.0f, 16.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 241);
            this.Controls.Add(this.checkBoxSplitbyFilename);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBoxOverwrite);
            this.Controls.Add(this.radioButtonDaily);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnClose);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmSWMM5OUTStats";
            this.ShowIcon = false;
            this.Text = "SWMM5 OUT Statistics";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBoxSplitbyFilename;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.RadioButton radioButtonDaily;

        private System.Windows.Forms.CheckBox checkBoxOverwrite;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxJunctions;
        private System.Windows.Forms.CheckBox checkBoxConduits;
        /// <summary>
        /// Its filter offers only .csv files. The title is set just before each prompt in the Run
        /// handler.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}

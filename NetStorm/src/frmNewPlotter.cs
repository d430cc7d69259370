/*
 * Builds a Windows Forms screen that turns gage and model hydrograph data into one chart tab per
 * gage, selected plot type and storm. The Plot button saves the options to the registry and clears
 * the old tabs. It can fill the gage smoothing table, then PlotCharts fetches the gages, the
 * reporting timestep and the element lists, and can build moving-average model data, either by SQL
 * Server bulk copy or through text files that an Access macro picks up. Each new chart is a
 * serialized copy of the designer chart and is drawn by the shared SWMMPlotter. The unit, image
 * format and rain unit choices travel through the Tag of their group boxes, and NSCharts keeps the
 * charts in tab order so the navigation buttons and the offset tool can find them by index.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Excel = Microsoft.Office.Interop.Excel;

namespace NetStorm
{
    /// <summary>
    /// Form holding the plot options, the chart tabs and the smoothing code. All work runs on the
    /// UI thread, and Application.DoEvents calls let the status label and the tabs repaint during
    /// long loops.
    /// </summary>
    public class frmNewPlotter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only builds the designer controls. Saved settings are applied later in the Load handler,
        /// so they replace the control values set here.
        /// </summary>
        public frmNewPlotter()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Opens the report database in a hidden Access instance and runs the named macro through a
        /// late-bound "Run" call, passing the database folder as its argument. The result is set in
        /// the finally block once CloseCurrentDatabase succeeds, so it is true even after one of
        /// the two caught errors, and false only when the close itself throws. Exceptions of other
        /// types propagate after the finally block.
        /// </summary>
        static public bool RunMacro(string sName)
        {
            bool OK = false;
            Microsoft.Office.Interop.Access.Application objAccess = null;
            // Global.DB_SWMMReport is passed as the default value for the "SWMMDB" registry
            // setting.
            string DBPath = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", Global.DB_SWMMReport);
            // The second argument of the macro call is this folder, which is also where
            // SmoothModelDataUsingLinkedTables writes Conduit_Smooth.txt and Junction_Smooth.txt.
            string CSVPath = Path.GetDirectoryName(DBPath);
            // The COM object is created from its CLSID and used through the Access interop
            // interface. Visible is false, so no Access window appears while the macro runs.
            objAccess = (Microsoft.Office.Interop.Access.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("73A4C9C1-D68D-11D0-98BF-00A0C90DC8D9")));
            objAccess.Visible = false;
            try
            {
                // The second argument false opens the database non-exclusively.
                objAccess.OpenCurrentDatabase(DBPath, false);
                // Run is invoked by reflection, so the macro name is just a string, and the folder
                // path is its single argument. Errors raised inside Access arrive here as
                // TargetInvocationException.
                objAccess.GetType().InvokeMember("Run", System.Reflection.BindingFlags.InvokeMethod, null, objAccess, new object[] { sName, CSVPath });
            }
            catch (System.Reflection.TargetInvocationException tiex)
            {
                // Three messages are shown in a row: the Access error, then how to enable macros
                // for the database.
                MessageBox.Show(tiex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                MessageBox.Show("Make sure you have enabled all macros under MS Access macro settings for the CSReporter database", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Information);
                MessageBox.Show("To Enable Macro Settings in Access -- Go to Access Options  --> Trust Center --> \r\nTrust Center Settings --> Macro Settings ==> Select radio button for Enable all Macros", "RunMacro");
            }
            catch (NetSTORMIOException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Closing is attempted whatever happened above, so the database is not left open
                // in the hidden instance. A failure here is swallowed and leaves OK false.
                try
                {
                    objAccess.CloseCurrentDatabase();
                    objAccess = null;
                    // Dropping the reference and forcing a collection lets the runtime release the
                    // COM wrapper now instead of at a later collection.
                    GC.Collect();
                    OK = true;
                }
                catch { }
            }

            return OK;
        }

        #region  Chart Methods

        /// <summary>
        /// Makes the chart for tab page iNum by saving the designer chart NSChart into a memory
        /// stream and loading it into a new chart. Every tab therefore starts with the same chart
        /// areas, legend, styling and series. The new chart is docked into the tab, appended to
        /// NSCharts and wired to the coordinate readout. The caller must already have added tab
        /// page iNum, or the TabPages indexer throws.
        /// </summary>
        System.Windows.Forms.DataVisualization.Charting.Chart GetNewChart(int iNum)
        {
            Chart newchart = new System.Windows.Forms.DataVisualization.Charting.Chart();

            MemoryStream mem = new MemoryStream();
            NSChart.Serializer.Save(mem);
            // The stream is rewound after Save, because Load reads from the current position and
            // would otherwise start at the end.
            mem.Position = 0;
            newchart.Serializer.Load(mem);

            newchart.Parent = tabControl1.TabPages[iNum];
            newchart.Dock = DockStyle.Fill;
            // Appending here keeps each chart's NSCharts index equal to its tab index, because
            // ClearCharts empties both and PlotCharts then adds exactly one tab and one chart per
            // step.
            NSCharts.Add(newchart);
            newchart.MouseMove += NSChart_MouseMove;

            return newchart;
        }

        /// <summary>
        /// Runs one plot pass and returns the number of tabs it created. The steps run in this
        /// order: 1) gages, where an empty list stops the run; 2) the reporting timestep; 3)
        /// optional model smoothing for conduits and then junctions; 4) the calibration
        /// spreadsheet; 5) one chart per gage, checked plot type and storm. An error on one chart
        /// is shown and the loops continue. Any other error ends the run with a message about the
        /// open workbook, and the count so far is returned.
        /// </summary>
        private int PlotCharts()
        {
            int iOut = 0;
            try
            {
                // Each run gives the plotter a fresh ExcelExport.
                objSWMMPlotter.ObjExcelExp = new ExcelExport();
                // The database path is reloaded from the registry, because the smoothed text files
                // built below are placed next to it.
                Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
                objSWMMQuery.StrSWMMTableName = Global.SWMMTableGages;
                toolStripLbl.Text = "Getting Gages Data";
                // DoEvents lets the status text repaint before the query blocks the UI thread.
                System.Windows.Forms.Application.DoEvents();
                dtGages = objSWMMQuery.GetGagesToPlot();
                if (dtGages.Rows.Count < 1)
                {
                    MessageBox.Show("No Gages selected for plotting!", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return 0;
                }
                objSWMMPlotter.objSWMMQuery = objSWMMQuery;
                objEventsSumm.objSWMMQuery = objSWMMQuery;
                toolStripLbl.Text = "Getting reporting timestep";
                // The interval is stored as a string on the query object, and each later use
                // converts it back with Convert.ToInt32.
                objSWMMQuery.Interval_Sec = objEventsSumm.GetTimeInterval().ToString();
                toolStripLbl.Text = "Reporting step " + objSWMMQuery.Interval_Sec + " seconds";
                // A zero interval would make both smoothing methods reject the timestep. The run
                // warns and carries on with the value set below instead of stopping.
                if (objSWMMQuery.Interval_Sec == "0")
                {
                    MessageBox.Show("OOPS. Got a timestep of 0", "Fatal");
                    MessageBox.Show("Please check the Interval field of the Model_FileNames table (minutes).");
                    objSWMMQuery.Interval_Sec = "900";  // fall back to 15 minutes (900 seconds) if the timestep is zero
                }
                // The interval actually used, including the fallback, is saved under
                // "DataInterval".
                RegistryHelper.SaveSetting("CS Reporter", "DataInterval", objSWMMQuery.Interval_Sec);
                // Gage statistics take their flow unit from the units group box Tag, for example
                // "mgd".
                objEventsSumm.GageStatsFlowRateUnit = fraUnits.Tag.ToString();

                toolStripLbl.Text = "Getting conduit hydrograph data";
                objSWMMQuery.StrSWMMTableName = Global.SWMMTableConduitHydrographs;
                objSWMMQuery.ElementType = "Conduit";
                // Column 0 of each returned row identifies the element. It is converted to an
                // integer ID on the SQL Server path and used as a name string on the Access path.
                dtElements = objSWMMQuery.GetElementsInHydrographs();

                // isAppend is false only for the first element of each type. That first call
                // clears the previous smoothed data (the SQL Server table or the text file), and
                // every later call adds to it.
                bool isAppend = false;
                if (chkModel.Checked == true)
                {
                    // The last argument is only progress text. With 3 conduits the status reads "1
                    // of 3", "2 of 3" and "3 of 3".
                    for (int i = 0, loopTo = dtElements.Rows.Count - 1; i <= loopTo; i++)
                    {
                        // The global storage flag picks the smoothing path: SQL Server uses an
                        // integer ID and bulk copy, Access uses the element name and an appended
                        // text file.
                        if (Global.UsingSQLServer == true)
                        {
                            SmoothModelDataUsingDataAdapter(Convert.ToInt32(objSWMMQuery.Interval_Sec), Convert.ToInt32(dtElements.Rows[i][0]), "Conduit", isAppend, (i + 1).ToString() + " of " + dtElements.Rows.Count.ToString());
                            isAppend = true;
                        }
                        else
                        {
                            SmoothModelDataUsingLinkedTables(Convert.ToInt32(objSWMMQuery.Interval_Sec), dtElements.Rows[i][0].ToString(), "Conduit", isAppend, (i + 1).ToString() + " of " + dtElements.Rows.Count.ToString());
                            isAppend = true;
                        }
                    }
                }

                toolStripLbl.Text = "Getting junction hydrograph data";
                objSWMMQuery.StrSWMMTableName = Global.SWMMTableJunctionHydrographs;
                objSWMMQuery.ElementType = "Junction";
                // The junction list replaces the conduit list in dtElements; the conduit rows are
                // not used after their loop.
                dtElements = objSWMMQuery.GetElementsInHydrographs();

                isAppend = false;
                if (chkModel.Checked == true)
                {
                    for (int i = 0, loopTo1 = dtElements.Rows.Count - 1; i <= loopTo1; i++)
                    {
                        if (Global.UsingSQLServer == true)
                        {
                            SmoothModelDataUsingDataAdapter(Convert.ToInt32(objSWMMQuery.Interval_Sec), Convert.ToInt32(dtElements.Rows[i][0]), "Junction", isAppend, (i + 1).ToString() + " of " + dtElements.Rows.Count.ToString());
                            isAppend = true;
                        }
                        else
                        {
                            SmoothModelDataUsingLinkedTables(Convert.ToInt32(objSWMMQuery.Interval_Sec), dtElements.Rows[i][0].ToString(), "Junction", isAppend, (i + 1).ToString() + " of " + dtElements.Rows.Count.ToString());
                            isAppend = true;
                        }
                    }

                    // On the Access path the smoothed data exists only as text files. Both files
                    // are made to exist, holding a single empty line when nothing was written,
                    // before the macro runs.
                    if (Global.UsingSQLServer == false)
                    {
                        string filePath = Global.DB_SWMMReport;
                        filePath = Path.GetDirectoryName(filePath);
                        filePath = Path.Combine(filePath, "Conduit_Smooth.txt");
                        if (File.Exists(filePath) == false)
                        {
                            var objStream = new StreamWriter(filePath);
                            objStream.WriteLine();
                            objStream.Close();
                        }

                        filePath = Global.DB_SWMMReport;
                        filePath = Path.GetDirectoryName(filePath);
                        filePath = Path.Combine(filePath, "Junction_Smooth.txt");
                        if (File.Exists(filePath) == false)
                        {
                            var objStream = new StreamWriter(filePath);
                            objStream.WriteLine();
                            objStream.Close();
                        }

                        // The macro's result only chooses the status text; the run continues
                        // either way.
                        if (RunMacro("ChangeSmoothLink") == true)
                            toolStripLbl.Text = "Smoothed Conduit and Junction data";
                        else
                            toolStripLbl.Text = "There was an error smoothing Conduit and Junction data";
                    }
                }

                toolStripLbl.Text = "Creating calibration spreadsheet";

                // The calibration spreadsheet is built after smoothing, using the gage and model
                // smoothing flags and the interval in seconds.
                objEventsSumm.ModGage(false, toolStripLbl, chkGage.Checked, chkModel.Checked, Convert.ToInt32(objSWMMQuery.Interval_Sec));

                // An empty catchment ID is passed when the catchment rain box is unchecked, so the
                // combo text only matters while that option is on.
                string sCatchmentIDForRain = comboBoxCatchmentRain.Text;
                if (!checkBoxUseCatchmentRain.Checked)
                    sCatchmentIDForRain = "";

                // Each gage loads its own storm list and axis settings before any of its charts
                // are drawn.
                for (int i = 0, loopTo2 = dtGages.Rows.Count - 1; i <= loopTo2; i++)
                {
                    string sGageNum = dtGages.Rows[i]["GageNum"].ToString();
                    toolStripLbl.Text = "Processing Gauge " + (i + 1).ToString() + " of " + dtGages.Rows.Count.ToString();

                    // The table name and Gageid must be set on the query object before the two
                    // calls below, which take their inputs from it.
                    objSWMMQuery.StrSWMMTableName = Global.SWMMTableGages;
                    objSWMMQuery.Gageid = sGageNum;
                    objSWMMQuery.GetGagesByIDs();
                    objSWMMQuery.StrSWMMTableName = "Storms";
                    // The storm index k passed to CreateTSPlot is a row position in this table.
                    DataTable dtStormsToPlot = objSWMMQuery.GetStormsToPlot(); // This is the DT from StormsToPlot. It can contain but often does not contain exactly the same ordinal set of storms as GetStmData
                    // Copies this gage's axis limits and plot sequence onto the plotter, which
                    // applies them to every chart of the gage.
                    RetrieveGaugeParameters(i);
                    // j indexes PlotTypes: 0 is "Flowrate" (chkFlow), 1 is " Depth"
                    // (chkCondDepth), 2 is "Depth" (chkDepth) and 3 is "Velocity" (chkVelocity).
                    for (int j = 0; j <= PlotTypes.Length - 1; j++)
                    {
                        // Some plot types may not be selected, skip them
                        if (j == 0 && chkFlow.Checked == false)
                            continue;
                        if (j == 1 && chkCondDepth.Checked == false)
                            continue;
                        if (j == 2 && chkDepth.Checked == false)
                            continue;
                        if (j == 3 && chkVelocity.Checked == false)
                            continue;
                        // Example: 2 gages, Flow and Velocity checked and 3 storms each give 2 × 2
                        // × 3 = 12 tabs.
                        for (int k = 0, loopTo3 = dtStormsToPlot.Rows.Count - 1; k <= loopTo3; k++)
                        {
                            toolStripLbl.Text = "Processing Gage " + (i + 1).ToString() + " of " + dtGages.Rows.Count.ToString() + " / Storm " + (k + 1).ToString() + " of " + dtStormsToPlot.Rows.Count.ToString();
                            // The tab is added before GetNewChart so that TabPages[iOut] exists.
                            // Its title, such as "Gage 1 / Velocity / Storm 3", is replaced by
                            // CreateTSPlot's return value once the chart is drawn.
                            tabControl1.TabPages.Add("Gage " + (i + 1).ToString() + " / " + PlotTypes[j] + " / Storm " + (k + 1).ToString());


                            Chart chart = GetNewChart(iOut);

                            try
                            {
                                // Only junction depth (j == 2) plots the gage's Junction column
                                // with element type "Junction". Every other type plots the Conduit
                                // column.
                                string strElement2Plot = dtGages.Rows[i]["Conduit"].ToString();
                                objSWMMPlotter.ElementType = "Conduit" ;
                                if (j == 2)
                                {
                                    strElement2Plot = dtGages.Rows[i]["Junction"].ToString();
                                    objSWMMPlotter.ElementType = "Junction";
                                }
                                // The plotter draws into the chart and returns the tab title. The
                                // image format, rain unit and catchment ID come from the Tags and
                                // the variable prepared above.
                                tabControl1.TabPages[iOut].Text = objSWMMPlotter.CreateTSPlot(chart, dtGages.Rows[i]["GageNum"].ToString(), AdjustedPlotType(PlotTypes[j]), k, strElement2Plot, AdjustedParamUnits(PlotTypes[j]), IsRainPlot(PlotTypes[j]), chkShowStats.Checked, chkGage.Checked, chkModel.Checked, chkShowPipeCrown.Checked, chkShowSedimentDepth.Checked, chkWeekendLine.Checked, chkDailyPkHr.Checked, fraImageFormat.Tag.ToString(), toolStripLbl, sCatchmentIDForRain, fraRainUnit.Tag.ToString());
                                // The flag is reset after every chart, so later charts in the run
                                // start with it false.
                                objSWMMPlotter.boInsertImportTable = false;
                                // Selecting the newest tab with DoEvents shows each chart as soon
                                // as it is drawn.
                                tabControl1.SelectedIndex = iOut; // show the last figure
                                Application.DoEvents();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "Error");
                            }
                            finally
                            {
                                // iOut is increased in finally, so it stays equal to the tab count
                                // even when a chart fails, and the next GetNewChart(iOut) lands on
                                // the tab just added.
                                iOut += 1;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("If the Scatter_Plot.xlsm is open, please close it and rerun the calibration plots tool.", ex.Message);
            }

            return iOut;
        }

        /// <summary>
        /// Overload that uses the folder of the database path saved in the registry.
        /// </summary>
        private void BulkLoadSmoothedHydrograph(string ElementType)
        {
            string sFolder = Path.GetDirectoryName(RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null));
            BulkLoadSmoothedHydrograph(ElementType, sFolder);
        }

        /// <summary>
        /// Replaces the SQL Server smoothed table for one element type with the contents of its
        /// text file. TRUNCATE TABLE and BULK INSERT run inside one transaction on the report
        /// connection. BULK INSERT reads the file on the database server, so the path must be
        /// reachable from there. Only "Conduit" and "Junction" do anything. Errors are shown in a
        /// message box, and the connection is closed in finally.
        /// </summary>
        private void BulkLoadSmoothedHydrograph(string ElementType, string sFolder)
        {
            toolStripLbl.Text = "Loading smoothed " + ElementType + " data.";
            string strFilePath = "";
            string strSQL = "";

            DataAccessLayer.DataAccess objDataAccess = new DataAccessLayer.DataAccess();

            System.Data.OleDb.OleDbConnection acConnection = new System.Data.OleDb.OleDbConnection(objDataAccess.DB_SWMMReporter);
            acConnection.Open();

            System.Data.OleDb.OleDbCommand acCmd = new System.Data.OleDb.OleDbCommand();
            acCmd.Connection = acConnection;

            var transaction = acConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
            // OLE DB commands on a connection with a pending local transaction must be enlisted in
            // it, or ExecuteNonQuery throws.
            acCmd.Transaction = transaction;

            try
            {
                if (ElementType == "Conduit")
                {
                    strFilePath = sFolder + "\\Conduit_Smooth.txt";
                    strSQL = "TRUNCATE TABLE " + Global.SWMMTable_ConduitSmooth;
                    acCmd.CommandText = strSQL;
                    acCmd.ExecuteNonQuery();
                    strSQL = "BULK INSERT " + Global.SWMMTable_ConduitSmooth;
                    // Single quotes in the path are doubled so it stays one valid quoted literal.
                    strSQL = strSQL + " FROM '" + strFilePath.Replace("'", "''") + "';";
                    acCmd.CommandText = strSQL;
                    acCmd.ExecuteNonQuery();
                    // Committing once makes the truncate and the load take effect together.
                    transaction.Commit();
                }
                else if (ElementType == "Junction")
                {
                    strFilePath = sFolder + "\\Junction_Smooth.txt";
                    strSQL = "TRUNCATE TABLE " + Global.SWMMTable_JunctionSmooth;
                    acCmd.CommandText = strSQL;
                    acCmd.ExecuteNonQuery();
                    strSQL = "BULK INSERT " + Global.SWMMTable_JunctionSmooth;
                    strSQL = strSQL + " FROM '" + strFilePath.Replace("'", "''") + "';";
                    acCmd.CommandText = strSQL;
                    acCmd.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                acConnection.Close();
            }
        }

        /// <summary>
        /// Returns the plot type unchanged. PlotCharts passes every type through it before handing
        /// it to the plotter.
        /// </summary>
        private string AdjustedPlotType(string sPlotType)
        {
            return sPlotType;
        }

        /// <summary>
        /// Picks the unit label for a plot type. "HGL", "Depth" and " Depth" give "feet",
        /// "Velocity" gives "fps", and anything else falls back to the flow unit in fraUnits.Tag.
        /// For example, "Flowrate" with the mgd radio checked returns "mgd". A null type is treated
        /// as empty and also gets the flow unit.
        /// </summary>
        private string AdjustedParamUnits(string sPlotType)
        {
            string strOut = fraUnits.Tag.ToString();
            switch (sPlotType ?? "")
            {
                case "HGL":
                    {
                        strOut = "feet";
                        break;
                    }

                case "Depth":
                    {
                        strOut = "feet";
                        break;
                    }

                case "Velocity":
                    {
                        strOut = "fps";
                        break;
                    }

                // The leading space matches the conduit depth entry in PlotTypes.
                case " Depth":
                    {
                        strOut = "feet";
                        break;
                    }
            }

            return strOut;
        }

        /// <summary>
        /// Decides whether a chart gets a rainfall panel. Rain is possible when the first gage row
        /// has a rain gage number, or when catchment rain is checked with a catchment chosen.
        /// "Depth plots only" then limits rain to HGL and both depth types, and "Rainfall OFF"
        /// turns it off. Example: rain gage present with depth-only checked gives false for
        /// "Velocity" and true for " Depth". Only row 0 of dtGages is read, whichever gage is being
        /// drawn.
        /// </summary>
        private bool IsRainPlot(string sPlotType)
        {
            var boOut = false;
            if (!string.IsNullOrEmpty(dtGages.Rows[0]["RainGagenum"].ToString()) || (checkBoxUseCatchmentRain.Checked && comboBoxCatchmentRain.Text.Length > 0))
            {
                if (chkRainfallOnDepth.Checked)
                {
                    boOut = (sPlotType == "Depth") || (sPlotType == "HGL") || (sPlotType == " Depth");
                }
                else
                {
                    boOut = true;
                }

                if (chkRainfallOff.Checked)
                {
                    boOut = false;
                }
            }

            return boOut;
        }

        /// <summary>
        /// Copies the axis settings of gage row i onto the plotter. Each value is parsed in its own
        /// try, so a missing column, a DBNull (which gives an empty string) or unparseable text
        /// sets only that value to 0.0, or the plot sequence to "", and leaves the others alone.
        /// </summary>
        private void RetrieveGaugeParameters(int i)
        {
            try
            {
                objSWMMPlotter.MaxYValue_Q = Convert.ToDouble(dtGages.Rows[i]["MaxYValue_Q"].ToString());
            }
            catch
            {
                objSWMMPlotter.MaxYValue_Q = 0.0;
            }

            try
            {
                objSWMMPlotter.MaxYValue_V = Convert.ToDouble(dtGages.Rows[i]["MaxYValue_V"].ToString());
            }
            catch
            {
                objSWMMPlotter.MaxYValue_V = 0.0;
            }

            try
            {
                objSWMMPlotter.MaxYValue_D = Convert.ToDouble(dtGages.Rows[i]["MaxYValue_D"].ToString());
            }
            catch
            {
                objSWMMPlotter.MaxYValue_D = 0.0;
            }

            try
            {
                objSWMMPlotter.MinYValue = Convert.ToDouble(dtGages.Rows[i]["MinYValue"].ToString());
            }
            catch
            {
                objSWMMPlotter.MinYValue = 0.0;
            }

            try
            {
                objSWMMPlotter.MajorIncrement = Convert.ToDouble(dtGages.Rows[i]["MajorIncrement"].ToString());
            }
            catch
            {
                objSWMMPlotter.MajorIncrement = 0.0;
            }

            try
            {
                objSWMMPlotter.MinorIncrement = Convert.ToDouble(dtGages.Rows[i]["MinorIncrement"].ToString());
            }
            catch
            {
                objSWMMPlotter.MinorIncrement = 0.0;
            }

            try
            {
                objSWMMPlotter.MaxYValue_Rain = Convert.ToDouble(dtGages.Rows[i]["Rain_MaxYValue"].ToString());
            }
            catch
            {
                objSWMMPlotter.MaxYValue_Rain = 0.0;
            }

            try
            {
                objSWMMPlotter.MajorIncrement_Rain = Convert.ToDouble(dtGages.Rows[i]["Rain_MajorIncrement"].ToString());
            }
            catch
            {
                objSWMMPlotter.MajorIncrement_Rain = 0.0;
            }

            try
            {
                objSWMMPlotter.PlotSequence = dtGages.Rows[i]["PlotSequence"].ToString();
            }
            catch
            {
                objSWMMPlotter.PlotSequence = "";
            }
        }

        /// <summary>
        /// SQL Server smoothing for one element. It reads the element's hydrograph ordered by run
        /// file and time and keeps a trailing moving average of the last numPts values for each of
        /// the three measures. Each timestamp is moved back by half the window, and the rows are
        /// bulk-copied into the smoothed table. Example: Interval_Sec 900 means 15-minute steps;
        /// with SmoothMinutes 60 that gives numPts 4 and a 30-minute shift, so values 1, 2, 3, 4 at
        /// 10:00 to 10:45 give 2.5 stamped 10:15.
        /// </summary>
        private void SmoothModelDataUsingDataAdapter(int Interval_Sec, int ElementID, string ElementType, bool isAppend, string ElementCountOutOfTotal = "0 of 0")
        {
            toolStripLbl.Text = "Smoothing " + ElementType + ":" + ElementID.ToString() + " Data." + ElementCountOutOfTotal;
            Application.DoEvents();

            // Only the first element of a type clears the destination table; later elements
            // append.
            if (isAppend == false)
                DataAccessLayer.SQLServerAccess.ClearHydrographTable(ElementType, true);
            Application.DoEvents();

            int numPts = 0;
            // Integer division: an interval under 60 seconds gives 0 minutes and ends the method
            // with a message, and 90 seconds gives 1 minute.
            int timeStepMinutes = Interval_Sec / 60;
            if (timeStepMinutes > 0)
            {
                // The remainder is dropped: a 60-minute window over 25-minute steps gives 2
                // points.
                numPts = SmoothMinutes / timeStepMinutes;
            }
            else
            {
                MessageBox.Show("Error calculating timeseries interval");
                return;
            }
            // The shift places each average near the middle of the values it covers instead of at
            // the last one. SmoothMinutes / 2 is also integer division, so 45 becomes 22 minutes.
            var timeOffset = new TimeSpan(0, SmoothMinutes / 2, 0);

            System.Data.OleDb.OleDbConnection acConnection = new System.Data.OleDb.OleDbConnection(Global.SQLServerOLEDBConnString);
            acConnection.Open();

            DataTable smoothedTable = new DataTable();
            string strSQL1 = "";
            string strSQLCon = "";
            if (ElementType == "Conduit")
            {
                strSQL1 = "Select * from " + Global.SWMMTable_ConduitSmooth;
                // "WHERE 1 = -1" never matches, so Fill only builds the destination table's
                // columns and leaves an empty table to add rows to.
                strSQL1 += " WHERE 1 = -1";
                strSQLCon = "SELECT " + ElementType + "ID, DayTime, FlowRate, Velocity, Depth, Event, FileNameID ";
                strSQLCon = strSQLCon + " FROM " + Global.SWMMTableConduitHydrographs;
                strSQLCon = strSQLCon + " Where " + ElementType + "ID = " + ElementID.ToString();
                // Ordering by FileNameID and then DayTime keeps each run together and in time
                // order, which the queue reset below depends on.
                strSQLCon += " ORDER BY FileNameID, DayTime";
            }
            else if (ElementType == "Junction")
            {
                strSQL1 = "Select * from " + Global.SWMMTable_JunctionSmooth;
                strSQL1 += " WHERE 1 = -1";
                // The junction query has no Event column, so FileNameID is at ordinal 5 instead of
                // 6.
                strSQLCon = "SELECT " + ElementType + "ID, DayTime, Inflow, Flooding, Depth, FileNameID ";
                strSQLCon = strSQLCon + " FROM " + Global.SWMMTableJunctionHydrographs;
                strSQLCon = strSQLCon + " Where " + ElementType + "ID = " + ElementID.ToString();
                strSQLCon += " ORDER BY FileNameID, DayTime";
            }

            System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(strSQL1, acConnection);
            da.Fill(smoothedTable);
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQLCon, acConnection);
            System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();
            Application.DoEvents();
            Queue<double> queueFlow = new Queue<double>();
            Queue<double> queueVelocity = new Queue<double>();
            Queue<double> queueDepth = new Queue<double>();
            try
            {
                // Starting at -1 makes the first row count as the start of a new run.
                int lastFileNameID = -1;
                while (dr.Read())
                {
                    int elementID = dr.GetInt32(0);
                    DateTime dayTime = dr.GetDateTime(1);
                    // GetFloat needs these three columns to be single-precision values; the result
                    // is widened to double.
                    double val1 = dr.GetFloat(2);   // Flow rate
                    double val2 = dr.GetFloat(3);   // velocity
                    double val3 = dr.GetFloat(4);   // depth
                    int eventid = 0;                // Event
                    int fileNameID = 0;             // FileNameID

                    if (ElementType == "Conduit")
                    {
                        eventid = dr.GetInt32(5);       // Event
                        fileNameID = dr.GetInt32(6);    // FileNameID
                    }
                    else if (ElementType == "Junction")
                    {
                        fileNameID = dr.GetInt32(5);    // FileNameID
                    }
                    
                    // Clearing on a new run keeps the average from mixing the end of one run with
                    // the start of the next. The first rows of each run therefore average fewer
                    // than numPts values.
                    if (fileNameID != lastFileNameID)
                    {
                        queueFlow.Clear();
                        queueVelocity.Clear();
                        queueDepth.Clear();
                    }

                    queueFlow.Enqueue(val1);
                    // Dropping from the front keeps only the numPts most recent values in each
                    // queue.
                    while (queueFlow.Count > numPts)
                        queueFlow.Dequeue();
                    queueVelocity.Enqueue(val2);
                    while (queueVelocity.Count > numPts)
                        queueVelocity.Dequeue();
                    queueDepth.Enqueue(val3);
                    while (queueDepth.Count > numPts)
                        queueDepth.Dequeue();
                    DataRow row = smoothedTable.NewRow();
                    // Fields are set by column name, so the column order of the smoothed table
                    // does not matter.
                    row.SetField("DayTime", dayTime.Subtract(timeOffset));
                    row.SetField(ElementType + "ID", elementID);
                    if (ElementType == "Conduit")
                    {
                        row.SetField("FlowRate", queueFlow.Average());
                        row.SetField("Velocity", queueVelocity.Average());
                        row.SetField("Depth", queueDepth.Average());
                        row.SetField("Event", eventid);
                    }
                    else if (ElementType == "Junction")
                    {
                        // For junctions the three queues carry Inflow, Flooding and Depth, in
                        // query column order.
                        row.SetField("Inflow", queueFlow.Average());
                        row.SetField("Flooding", queueVelocity.Average());
                        row.SetField("Depth", queueDepth.Average());
                    }
                    row.SetField("FileNameID", fileNameID);
                    smoothedTable.Rows.Add(row);
                    lastFileNameID = fileNameID;
                }

                smoothedTable.AcceptChanges();

                // All rows of this element go to the server in one bulk copy call after the reader
                // is fully read.
                DataAccessLayer.SQLServerAccess.InsertDataIntoSQLServerUsingSQLBulkCopy(smoothedTable, ElementType, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
            finally
            {
                smoothedTable = null;
            }

            dr.Close();
            dr = null;
            acConnection.Close();
            acConnection = null;
        }

        /// <summary>
        /// Access-path smoothing for one element, using the same trailing moving average and
        /// half-window shift as the SQL Server version. Rows are grouped by element and file name,
        /// and each smoothed row is appended as a text line to Conduit_Smooth.txt or
        /// Junction_Smooth.txt in the database folder. For the first element of a type, the old
        /// file is deleted first; if that fails, the method shows a message and returns without
        /// smoothing. PlotCharts runs the ChangeSmoothLink macro after both files exist.
        /// </summary>
        private void SmoothModelDataUsingLinkedTables(int Interval_Sec, string ElementName, string ElementType, bool isAppend, string ElementCountOutOfTotal = "0 of 0")
        {
            Application.DoEvents();
            toolStripLbl.Text = "Smoothing " + ElementType + " data";

            int numPts = 0;
            int timeStepMinutes = Interval_Sec / 60;
            if (timeStepMinutes > 0)
            {
                numPts = SmoothMinutes / timeStepMinutes;
            }
            else
            {
                MessageBox.Show("Error calculating timeseries interval");
                return;
            }
            var timeOffset = new TimeSpan(0, SmoothMinutes / 2, 0);

            string strSQLCon = "";

            if (ElementType == "Conduit")
            {
                strSQLCon = "SELECT " + ElementType + ", [DayTime], FlowRate, Velocity, Depth, FileName";
                strSQLCon = strSQLCon + " FROM " + Global.SWMMTableConduitHydrographs;
                // "?" is a positional OLE DB parameter, bound from the single parameter added
                // below; the parameter name plays no part in matching.
                strSQLCon = strSQLCon + " WHERE Conduit = ?";
                // Sorting by file name, element and time keeps each group together for the
                // group-key reset.
                strSQLCon += " ORDER BY FileName, Conduit, [DayTime]";
            }
            if (ElementType == "Junction")
            {
                strSQLCon = "SELECT " + ElementType + ", [DayTime], Inflow, Flooding, Depth, FileName";
                strSQLCon = strSQLCon + " FROM " + Global.SWMMTableJunctionHydrographs;
                strSQLCon = strSQLCon + " WHERE Junction = ?";
                strSQLCon += " ORDER BY FileName, Junction, [DayTime]";
            }

            string DBPath = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
            string CSVPath = Path.GetDirectoryName(DBPath);
            string C_SmoothFilePath = CSVPath + "\\Conduit_Smooth.txt";
            string J_SmoothFilePath = CSVPath + "\\Junction_Smooth.txt";
            C_SmoothFilePath = "Conduit_Smooth.txt";
            J_SmoothFilePath = "Junction_Smooth.txt";

            if (isAppend == false)
            {
                if (ElementType == "Conduit")
                {
                    // DeleteFileSafely returning 1 counts as success. Any other result stops
                    // smoothing for this element with a message.
                    if (SWMMReporterQuery.DeleteFileSafely(C_SmoothFilePath) == 1)
                    {
                    }
                    else
                    {
                        MessageBox.Show(C_SmoothFilePath + " is locked and connot be overwritten.", "Critical Error in SmoothModelDataUsingLinkedTables");
                        toolStripLbl.Text = "There was an error smoothing Conduit and Junction data";
                        return;
                    }
                }
                else if (ElementType == "Junction")
                {
                    if (SWMMReporterQuery.DeleteFileSafely(J_SmoothFilePath) == 1)
                    {
                    }
                    else
                    {
                        MessageBox.Show(J_SmoothFilePath + " is locked and connot be overwritten.", "Critical Error in SmoothModelDataUsingLinkedTables"); // will break if the file is open and messes up the overall smoothing
                        toolStripLbl.Text = "There was an error smoothing Conduit and Junction data";
                        return;
                    }
                }
            }

            // Connects straight to the Access file through the ACE OLE DB provider, separately
            // from the hidden Access instance used by RunMacro.
            System.Data.OleDb.OleDbConnection acConnection = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0; Data Source = " + DBPath);
            acConnection.Open();
            System.Data.OleDb.OleDbCommand acCmd = new System.Data.OleDb.OleDbCommand();
            acCmd.Connection = acConnection;
            // A null element name is bound as an empty string.
            acCmd.Parameters.AddWithValue("@ElementName", ElementName ?? "");
            Queue<double> queueFlow = new Queue<double>();
            Queue<double> queueVelocity = new Queue<double>();
            Queue<double> queueDepth = new Queue<double>(); // initialize a queue to store last x number of values (where x = numPts)
            System.Data.OleDb.OleDbDataReader dr;
            if (ElementType == "Conduit")
            {
                C_SmoothFilePath = CSVPath + "\\Conduit_Smooth.txt";
                // Append mode means each element's lines follow those of the elements before it in
                // the same run.
                var objStream = new StreamWriter(C_SmoothFilePath, true);
                toolStripLbl.Text = "Smoothing " + ElementType + ":" + ElementName + " Data." + ElementCountOutOfTotal;
                Application.DoEvents();
                try
                {
                    acCmd.CommandText = strSQLCon;
                    dr = acCmd.ExecuteReader();
                    string prevGroupKey = "";
                    while (dr.Read())
                    {
                        string elementID = dr.GetString(0);   // conduitid
                        DateTime dayTime = dr.GetDateTime(1);    // daytime
                        double val1 = dr.GetDouble(2);   // Flow rate
                        double val2 = dr.GetDouble(3);   // velocity
                        double val3 = dr.GetDouble(4);   // depth
                        string fileName = dr.GetString(5);  // fileNameID
                        // The group key joins element and file name, so a change in either one
                        // resets the queues.
                        string groupKey = elementID + fileName;
                        if (groupKey != prevGroupKey)
                        {
                            queueFlow.Clear();
                            queueVelocity.Clear();
                            queueDepth.Clear();
                        }

                        queueFlow.Enqueue(val1);
                        while (queueFlow.Count > numPts)
                            queueFlow.Dequeue();
                        queueVelocity.Enqueue(val2);
                        while (queueVelocity.Count > numPts)
                            queueVelocity.Dequeue();
                        queueDepth.Enqueue(val3);
                        while (queueDepth.Count > numPts)
                            queueDepth.Dequeue();
                        // Each line holds the element, the shifted time as MM/dd/yyyy HH:mm, the
                        // three averages in default double format and the file name, separated by
                        // a tab and a space.
                        objStream.WriteLine(elementID + "\t " + dayTime.Subtract(timeOffset).ToString("MM/dd/yyyy HH:mm") + "\t " + queueFlow.Average().ToString() + "\t " + queueVelocity.Average().ToString() + "\t " + queueDepth.Average().ToString() + "\t " + fileName);
                        prevGroupKey = groupKey;
                    }
                    dr.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error");
                }
                finally
                {
                    // Flushing and closing in finally keeps lines written before an error and
                    // releases the file for the macro and for the next delete.
                    objStream.Flush();
                    objStream.Close();
                }

                dr = null;
                acConnection.Close();
                acConnection = null;
            } // conduit
            else if (ElementType == "Junction")
            {
                J_SmoothFilePath = CSVPath + "\\Junction_Smooth.txt";
                var objStream = new StreamWriter(J_SmoothFilePath, true);
                toolStripLbl.Text = "Smoothing " + ElementType + ":" + ElementName + " Data." + ElementCountOutOfTotal;
                Application.DoEvents();
                // New empty queues for the junction pass act like a clear before the first row.
                queueFlow = new Queue<double>();
                queueVelocity = new Queue<double>();
                queueDepth = new Queue<double>(); // initialize a queue to store last x number of values (where x = numPts)
                try
                {
                    acCmd.CommandText = strSQLCon;
                    dr = acCmd.ExecuteReader();
                    string prevGroupKey = "";
                    while (dr.Read())
                    {
                        string elementID = dr.GetString(0);   // elementid
                        DateTime dayTime = dr.GetDateTime(1);    // daytime
                        // In the junction pass the flow, velocity and depth queues hold inflow,
                        // flooding and depth.
                        double val1 = dr.GetDouble(2);   // inflow
                        double val2 = dr.GetDouble(3);   // flooding
                        double val3 = dr.GetDouble(4);   // depth
                        string fileName = dr.GetString(5); // fileNameID
                        string groupKey = elementID + fileName;
                        if (groupKey != prevGroupKey)
                        {
                            queueFlow.Clear();
                            queueVelocity.Clear();
                            queueDepth.Clear();
                        }

                        queueFlow.Enqueue(val1);
                        while (queueFlow.Count > numPts)
                            queueFlow.Dequeue();
                        queueVelocity.Enqueue(val2);
                        while (queueVelocity.Count > numPts)
                            queueVelocity.Dequeue();
                        queueDepth.Enqueue(val3);
                        while (queueDepth.Count > numPts)
                            queueDepth.Dequeue();
                        objStream.WriteLine(elementID + "\t " + dayTime.Subtract(timeOffset).ToString("MM/dd/yyyy HH:mm") + "\t " + queueFlow.Average().ToString() + "\t " + queueVelocity.Average().ToString() + "\t " + queueDepth.Average().ToString() + "\t " + fileName);
                        prevGroupKey = groupKey;
                    }
                    dr.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error");
                }
                finally
                {
                    objStream.Flush();
                    objStream.Close();
                }

                dr = null;
                acConnection.Close();
                acConnection = null;
            } // junction
        }

        #endregion

        #region "  Register Settings "

        /// <summary>
        /// Checks the radio that matches a stored flow unit and puts the unit on fraUnits.Tag,
        /// which PlotCharts, AdjustedParamUnits and SaveSettings read. An unrecognised value
        /// changes no radio but still becomes the Tag.
        /// </summary>
        private void LoadUnit(string strUnitSelected)
        {
            switch (strUnitSelected ?? "")
            {
                case "cfs":
                    {
                        radcfs.Checked = true;
                        break;
                    }

                case "mgd":
                    {
                        radmgd.Checked = true;
                        break;
                    }

                case "gpm":
                    {
                        radgpm.Checked = true;
                        break;
                    }
            }

            fraUnits.Tag = strUnitSelected;
        }

        /// <summary>
        /// Same scheme for the image format. fraImageFormat.Tag holds "png", "tiff" or "jpeg" and
        /// is passed to CreateTSPlot.
        /// </summary>
        private void LoadImageFormat(string strImageFormatSelected)
        {
            switch (strImageFormatSelected ?? "")
            {
                case "png":
                    {
                        radPNG.Checked = true;
                        break;
                    }

                case "tiff":
                    {
                        radTIFF.Checked = true;
                        break;
                    }

                case "jpeg":
                    {
                        radJPEG.Checked = true;
                        break;
                    }
            }

            fraImageFormat.Tag = strImageFormatSelected;
        }

        /// <summary>
        /// Restores the form from the registry: plot type boxes, smoothing flags, display options,
        /// the smoothing window, the output folder, the flow unit and the image format. The title
        /// shows "server.database" for SQL Server or the Access file path. The flow unit comes
        /// through objSWMMQuery, which SaveSettings also updates. Catchment rain is restored only
        /// when the catchment list loaded and the saved ID is one of its items.
        /// </summary>
        private void RetrieveSettings()
        {
            FacadeObjects.HelpSettings.InitParams(this, helpProvider1, Global.HelpIDSWMMReporterSWMMPlotter);
            FacadeObjects.HelpSettings.SetHelpParams();
            // A stored "1" means checked; any other value leaves the box unchecked.
            chkFlow.Checked = (RegistryHelper.GetSetting("Plotter", "chkFlow", "0") == "1") ? true : false;
            chkDepth.Checked = (RegistryHelper.GetSetting("Plotter", "chkDepth", "0") == "1") ? true : false;
            chkVelocity.Checked = (RegistryHelper.GetSetting("Plotter", "chkVelocity", "0") == "1") ? true : false;
            chkCondDepth.Checked = (RegistryHelper.GetSetting("Plotter", "chkCondDepth", "0") == "1") ? true : false;
            chkGage.Checked = (RegistryHelper.GetSetting("Plotter", "GageSmooth", "0") == "1") ? true : false;
            chkModel.Checked = (RegistryHelper.GetSetting("Plotter", "ModelSmooth", "0") == "1") ? true : false;
            Global.DB_SWMMReport = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
            if (Global.UsingSQLServer == true)
                this.Text = Global.SQLServerDataSource + "." + Global.SQLServerDataBase;
            else
                this.Text = Global.DB_SWMMReport;
            txtOFolder.Text = RegistryHelper.GetSetting("Options", "ScratchDir", null);
            string flowUnit = objSWMMQuery.GetDispUnits_Flow();
            LoadUnit(flowUnit);
            string strImageFormat;
            strImageFormat = RegistryHelper.GetSetting("Plotter", "CSImageFormat", "png");
            LoadImageFormat(strImageFormat);

            chkDailyPkHr.Checked = (RegistryHelper.GetSetting("Plotter", "DailyPkHr", "0") == "1") ? true : false;
            chkShowStats.Checked = (RegistryHelper.GetSetting("Plotter", "Stats", "1") == "1") ? true : false;
            chkShowPipeCrown.Checked = (RegistryHelper.GetSetting("Plotter", "Crown", "1") == "1") ? true : false;
            chkRainfallOnDepth.Checked = (RegistryHelper.GetSetting("Plotter", "RainOnDepth", "1") == "1") ? true : false;
            // The window in minutes defaults to 60 and must be stored as an integer string, or
            // Convert.ToInt32 throws.
            SmoothMinutes = Convert.ToInt32(RegistryHelper.GetSetting("Plotter", "GageSmoothInterval", "60"));
            if (LoadCatchmentsIntoCatchmentRainComboBox() > 0)
            {
                string sCatchID = RegistryHelper.GetSetting("Plotter", "CatchmentID", "");
                // When the list loaded, its blank first item also matches a saved empty ID. An ID
                // that is not in the list leaves the use-catchment box unchanged.
                if (comboBoxCatchmentRain.Items.IndexOf(sCatchID) > -1)     // if we are looking for a valid cacthmentID
                {
                    checkBoxUseCatchmentRain.Checked = (RegistryHelper.GetSetting("Plotter", "UseCatchmentRain", "0") == "1") ? true : false;
                    comboBoxCatchmentRain.Text = sCatchID;
                }
            }
        }

        /// <summary>
        /// Fills the catchment combo from Catchment.txt in the database folder, taking the text
        /// before the first tab on each line. A blank first item stands for no catchment. Reading
        /// stops at the end of the file, at the first ID already in the list (a blank ID matches
        /// the blank item), or at any error such as a line without a tab, where IndexOf returns -1
        /// and Substring throws. Lines "A\t…", "B\t…", "A\t…" give the items "", "A", "B" and a
        /// result of 3. The result is 0 when the file is absent, and the controls stay hidden then.
        /// </summary>
        private int LoadCatchmentsIntoCatchmentRainComboBox()
        {
            // assumes the catchment file is there and is a tab delim text file
            comboBoxCatchmentRain.Items.Clear();
            groupBoxCatchmentRain.Visible = false;
            checkBoxUseCatchmentRain.Visible = false;

            string filePath = Global.DB_SWMMReport;
            filePath = Path.GetDirectoryName(filePath);
            filePath = Path.Combine(filePath, "Catchment.txt");
            if (File.Exists(filePath))
            {
                comboBoxCatchmentRain.Items.Add(""); // allow a blank string, which can mean 'none'
                var objStream = new StreamReader(filePath);
                bool stopReading = false;
                while (!stopReading)
                {
                    try
                    {
                        string strTheLine = objStream.ReadLine();
                        if (strTheLine == null)
                        {
                            stopReading = true;
                            break;
                        }
                        else
                        {
                            strTheLine = strTheLine.Substring(0, strTheLine.IndexOf('\t')).Trim();
                            if (comboBoxCatchmentRain.Items.Contains(strTheLine))
                            {
                                stopReading = true;   // stop readin if were are duplicating items
                                break;
                            }
                            else
                            {
                                comboBoxCatchmentRain.Items.Add(strTheLine);
                            }
                        }
                    }
                    catch
                    {
                        stopReading = true;   // stop readin if we have errors -- panic button in case file is damaged
                        break;
                    }
                }
                objStream.Close();
                groupBoxCatchmentRain.Visible = true;
                checkBoxUseCatchmentRain.Visible = true;
            }

            return comboBoxCatchmentRain.Items.Count;
        }

        /// <summary>
        /// Writes the options back to the registry as "1"/"0" flags and Tag strings, and pushes the
        /// flow unit into objSWMMQuery. It runs before ClearCharts and PlotCharts, so the plot uses
        /// what is on screen.
        /// </summary>
        private void SaveSettings()
        {
            toolStripLbl.Text = "Status"; // clear message before new tasks
            RegistryHelper.SaveSetting("Plotter", "chkFlow", (chkFlow.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "chkDepth", (chkDepth.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "chkVelocity", (chkVelocity.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "chkCondDepth", (chkCondDepth.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "Unit", fraUnits.Tag.ToString());
            objSWMMQuery.SetDispUnits_Flow(fraUnits.Tag.ToString());
            RegistryHelper.SaveSetting("Plotter", "CSImageFormat", fraImageFormat.Tag.ToString());
            RegistryHelper.SaveSetting("Plotter", "GageSmooth", (chkGage.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "ModelSmooth", (chkModel.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Options", "Plots", txtOFolder.Text.Trim());
            RegistryHelper.SaveSetting("Plotter", "DailyPkHr", (chkDailyPkHr.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "Stats", (chkShowStats.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "Crown", (chkShowPipeCrown.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "RainOnDepth", (chkRainfallOnDepth.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "UseCatchmentRain", (checkBoxUseCatchmentRain.Checked == true) ? "1" : "0");
            RegistryHelper.SaveSetting("Plotter", "CatchmentID", comboBoxCatchmentRain.Text.Trim());
        }

        /// <summary>
        /// Removes every tab page from last to first and disposes the chart at the same NSCharts
        /// index, then empties NSCharts. Going backwards keeps the remaining indices valid as
        /// RemoveAt shrinks the collection. The designer chart NSChart leaves with its tab page
        /// without being disposed, so GetNewChart can still copy it.
        /// </summary>
        private void ClearCharts()
        {
            btnPrevious.Visible = false;
            btnNext.Visible = false;
            for (int i = tabControl1.TabPages.Count - 1; i >= 0; i += -1)
            {
                if (NSCharts.Count > i)
                {
                    NSCharts[i].Dispose();
                    NSCharts[i] = null;
                }

                tabControl1.TabPages.RemoveAt(i);
            }

            NSCharts.Clear();

            toolStripLbl.Text = "Status"; // clear message before new tasks
            lblImgNumber.Text = ""; // clear message before new tasks
        }
        #endregion

        #region  ' EVENT HANDLER '
        /// <summary>
        /// Charts in tab order, so index i is the chart on tab page i after a plot run. Before the
        /// first run it holds one blank placeholder added at load.
        /// </summary>
        private List<Chart> NSCharts = new List<Chart>();

        /// <summary>
        /// Starts a plot run. It reads the gage smoothing window, saves and clears, and makes sure
        /// the output folder exists; if the folder cannot be created, it stops. The folder is
        /// stored as the scratch directory, and PlotCharts then builds the charts. Afterwards the
        /// first tab is shown and the navigation buttons appear.
        /// </summary>
        private void btnPlot_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The window defaults to "0" here, and Convert.ToInt16 throws for values above 32767
            // or non-numeric text.
            int gageSmoothMinutes = System.Convert.ToInt16(RegistryHelper.GetSetting("Plotter", "GageSmoothInterval", "0"));
            SaveSettings();
            ClearCharts();
            if (!Directory.Exists(txtOFolder.Text))
            {
                try
                {
                    Directory.CreateDirectory(txtOFolder.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Fatal");
                    return;
                }
            }
            Global.PathScratchDir = txtOFolder.Text;
            RegistryHelper.SaveSetting("Options", "ScratchDir", Global.PathScratchDir);
            // need to do a smoothing check on Gages if we are using SQL Server
            if (chkGage.Checked == true && Global.UsingSQLServer == true)
            {
                // Gage smoothing runs only when the SQL Server gage smoothing table is empty;
                // existing smoothed rows are reused.
                int c = System.Convert.ToInt32(DataAccessLayer.SQLServerAccess.GetScalarSQLServer("Select Count(*) from " + Global.SWMMTable_GageSmooth, false));
                if (c < 1)
                {
                    objEventsSumm.ToolStripLbl = toolStripLbl;
                    objEventsSumm.GageSmooth(gageSmoothMinutes);
                }
            }
            PlotCharts();
            // Selecting tab 0 also fires SelectedIndexChanged when the index changes, which
            // refreshes the image counter.
            tabControl1.SelectedIndex = 0;

            btnPrevious.Visible = true;
            btnNext.Visible = true;

            toolStripLbl.Text = "Status"; // clear message before new tasks
        }

        /// <summary>
        /// Shared by the three unit radios. It fires both for the radio being unchecked and for the
        /// one being checked. Each time it sets the Tag from whichever radio is checked, with cfs
        /// as the fallback.
        /// </summary>
        private void radcfs_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (radgpm.Checked == true)
            {
                fraUnits.Tag = "gpm";
            }
            else if (radmgd.Checked == true)
            {
                fraUnits.Tag = "mgd";
            }
            else
            {
                fraUnits.Tag = "cfs";
            }
        }

        private void btnClose_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ClearCharts();
            toolStripLbl.Text = "Status"; // clear message before new tasks
            Close();
        }



        #endregion

        /// <summary>
        /// Status label that the form also passes to objEventsSumm and the plotter so they can
        /// report progress.
        /// </summary>
        public ToolStripLabel toolStripLbl;
        /// <summary>
        /// Gage rows for the current run, with columns such as GageNum, Conduit, Junction,
        /// RainGagenum and the axis settings read by RetrieveGaugeParameters.
        /// </summary>
        private DataTable dtGages;
        /// <summary>
        /// Element list from the last hydrograph query, first conduits and then junctions.
        /// </summary>
        private DataTable dtElements;
        private CalibrationEventsSummary objEventsSumm = new CalibrationEventsSummary();
        private SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();
        private SWMMPlotter objSWMMPlotter = new SWMMPlotter();
        /// <summary>
        /// The order must match the checkbox tests in PlotCharts (index 0 to 3) and its j == 2
        /// junction branch. " Depth", with a leading space, is conduit depth and is kept distinct
        /// from junction "Depth".
        /// </summary>
        private string[] PlotTypes = { "Flowrate", " Depth", "Depth", "Velocity" };
        /// <summary>
        /// Smoothing window in minutes used by both model smoothing methods; RetrieveSettings
        /// replaces this default.
        /// </summary>
        private int SmoothMinutes = 60;

        /// <summary>
        /// Steps one tab back and does nothing on the first tab.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex > 0)
            {
                tabControl1.SelectedIndex -= 1;
            }
        }

        /// <summary>
        /// Steps one tab forward and does nothing on the last tab.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex < (tabControl1.TabCount - 1))
            {
                tabControl1.SelectedIndex += 1;
            }
        }

        /// <summary>
        /// Shows the one-based position, for example "Hydrograph 2 of 12".
        /// </summary>
        private void UpdateImageNumberLabel()
        {
            lblImgNumber.Text = "Hydrograph " + (tabControl1.SelectedIndex + 1).ToString() + " of " + tabControl1.TabCount.ToString();
        }

        /// <summary>
        /// The placeholder chart makes the NSCharts count 1, matching the single designer tab, so
        /// the first ClearCharts disposes it and removes that tab together.
        /// </summary>
        private void frmNewPlotter_Load(object sender, EventArgs e)
        {
            RetrieveSettings();
            NSCharts.Add(new Chart());
        }

        private void frmNewPlotter_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// Shared by the three image format radios. Like the unit handler, it sets the Tag from the
        /// checked radio, with jpeg as the fallback.
        /// </summary>
        private void radImageFormat_CheckedChanged(object sender, EventArgs e)
        {
            if (radPNG.Checked == true)
            {
                fraImageFormat.Tag = "png";
            }
            else if (radTIFF.Checked == true)
            {
                fraImageFormat.Tag = "tiff";
            }
            else
            {
                fraImageFormat.Tag = "jpeg";
            }
        }

        /// <summary>
        /// Lets the user pick the output folder, starting from the current text. Setting
        /// SelectedPath is wrapped in a try so an unusable path does not stop the dialog. The
        /// scratch directory is saved from the text box whether or not the dialog was confirmed.
        /// </summary>
        private void btnOFolder_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            var FolderBrowser = new FolderBrowserDialog();
            FolderBrowser.Description = "Select location for auxiliary files";
            try
            {
                FolderBrowser.SelectedPath = txtOFolder.Text;
            }
            catch { }
            if (FolderBrowser.ShowDialog() == DialogResult.OK)
            {
                TextRenderer.MeasureText(FolderBrowser.SelectedPath, txtOFolder.Font, new Size(txtOFolder.Width, txtOFolder.Height), TextFormatFlags.ModifyString | TextFormatFlags.SingleLine);
                txtOFolder.Text = FolderBrowser.SelectedPath;
            }

            Global.PathScratchDir = txtOFolder.Text;
            RegistryHelper.SaveSetting("Options", "ScratchDir", Global.PathScratchDir);
        }

        /// <summary>
        /// Converts a mouse pixel to X and Y values of the "Default" chart area. Any exception,
        /// including a missing area, leaves (0, 0), which the caller treats as no position.
        /// </summary>
        private Tuple<double, double> GetAxisValuesFromMouse(object sender, int x, int y)
        {
            Chart localChart = (Chart)sender;
            Tuple<double, double> dblXY = new Tuple<double, double>(0, 0);
            ChartArea CA = localChart.ChartAreas.FindByName("Default"); 
            try
            {
                double inX = CA.AxisX.PixelPositionToValue(x);
                double inY = CA.AxisY.PixelPositionToValue(y);
                dblXY = new Tuple<double, double>(inX, inY);
            }
            catch { } // a lot of crash could occur due to limitation of the API so trap it
            return dblXY;
        }

        /// <summary>
        /// Same conversion for the "ChartAreaRain" area, with the same (0, 0) result on failure.
        /// </summary>
        private Tuple<double, double> GetRainAxisValuesFromMouse(object sender, int x, int y)
        {
            Chart localChart = (Chart)sender;
            Tuple<double, double> dblXY = new Tuple<double, double>(0, 0);
            ChartArea CA = localChart.ChartAreas.FindByName("ChartAreaRain"); 
            try
            {
                double inX = CA.AxisX.PixelPositionToValue(x);
                double inY = CA.AxisY.PixelPositionToValue(y);
                dblXY = new Tuple<double, double>(inX, inY);
            }
            catch { } // a lot of crash could occur due to limitation of the API so trap it
            return dblXY;
        }

        /// <summary>
        /// Shows the pointer position as a time and a value, for the main area and for the rain
        /// area separately. X values are OLE Automation dates, so positions of 0 or below, or that
        /// fall before 1901, clear the label instead of showing a nonsense date.
        /// </summary>
        private void NSChart_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                Tuple<double, double> dblXY = GetAxisValuesFromMouse(sender, e.X, e.Y);
                if (dblXY.Item1 > 0) // some values seem odd so attn: such as with negative dates
                 {
                    DateTime dt = DateTime.FromOADate(dblXY.Item1);
                    if (dt.Year > 1900) // some values seem odd so attn: such as with Item1 being negative??
                    {
                        lblCoords.Text = dt.ToString("MM/dd/yyyy h:mm tt") + ", " + dblXY.Item2.ToString("0.00");
                    }
                    else { lblCoords.Text = ""; }
                }
                else { lblCoords.Text = ""; }

                dblXY = GetRainAxisValuesFromMouse(sender, e.X, e.Y);
                // A NaN rain Y value clears the rain label before the date checks run.
                if (dblXY.Item2.ToString() == "NaN") {lblCoordsRain.Text = "";  }
                else if (dblXY.Item1 > 0) // some values seem odd so attn: such as with negative dates
                {
                    DateTime dt = DateTime.FromOADate(dblXY.Item1);
                    if (dt.Year > 1900) // some values seem odd so attn: such as with Item1 being negative??
                    {
                        lblCoordsRain.Text = dt.ToString("MM/dd/yyyy h:mm tt") + ", " + dblXY.Item2.ToString("0.00");
                    }
                    else { lblCoordsRain.Text = ""; }
                }
                else { lblCoordsRain.Text = ""; }
            }
            catch { } // crashes can occur unexpectedly in the chart API so trap them
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateImageNumberLabel();
        }

        /// <summary>
        /// Choosing the blank item turns catchment rain off; choosing any catchment turns it on.
        /// </summary>
        private void comboBoxCatchmentRain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxCatchmentRain.SelectedItem.ToString() == "")
            {
                checkBoxUseCatchmentRain.Checked = false;
            }
            else
            {
                checkBoxUseCatchmentRain.Checked = true;   // makes an assumption you do not want save settings to update this check
            }
        }
        /// <summary>
        /// After a zoom or scroll, copies the main area's X range to the rain area so both panels
        /// cover the same time span.
        /// </summary>
        private void NSChart_AxisViewChanged(object sender, System.Windows.Forms.DataVisualization.Charting.ViewEventArgs e)
        {
            Chart localChart = (Chart)sender;
            ChartArea CAMajor = localChart.ChartAreas.FindByName("Default");
            ChartArea CAMinor = localChart.ChartAreas.FindByName("ChartAreaRain");
            CAMinor.AxisX.Minimum = CAMajor.AxisX.Minimum;
            CAMinor.AxisX.Maximum = CAMajor.AxisX.Maximum;
        }

        /// <summary>
        /// Passes the chart on the selected tab to a new frmOffsetAdj window and shows it without
        /// blocking. This relies on NSCharts indices matching tab indices.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var frmOffset = new frmOffsetAdj();
            var i = tabControl1.SelectedIndex;
            frmOffset.ch = NSCharts[i];
            frmOffset.Show();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only rdInches is wired to this handler. The two radios share one group, so checking
        /// either one changes rdInches, and this runs for both. It stores the checked radio's text,
        /// "in" or "in/hr", on fraRainUnit.Tag, which PlotCharts passes to CreateTSPlot.
        /// </summary>
        private void rdInches_CheckedChanged(object sender, EventArgs e)
        {
            fraRainUnit.Tag = rdInches.Text;
            if (rdInchesPerHour.Checked)
            {
                fraRainUnit.Tag = rdInchesPerHour.Text;
            }
            else
            {
                fraRainUnit.Tag = rdInches.Text;
            }
        }

        /// <summary>
        /// Keeps "depth plots only" and "rainfall off" from being checked together. Unchecking the
        /// other box fires its handler, which does nothing because it only acts when checked.
        /// </summary>
        private void chkRainfallOnDepth_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRainfallOnDepth.Checked)
            {
                chkRainfallOff.Checked = false;
            }
        }

        /// <summary>
        /// The same rule from the other side: checking "rainfall off" unchecks "depth plots only".
        /// </summary>
        private void chkRainfallOff_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRainfallOff.Checked)
            {
                chkRainfallOnDepth.Checked = false;
            }
        }

        #region  Designer

        /// <summary>
        /// Container for designer components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Template chart copied by GetNewChart. It has an upper "ChartAreaRain" area with a
        /// reversed Y axis aligned to the lower "Default" area, a bottom legend and an "Observed"
        /// line series on the Default area.
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.Chart NSChart;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnPlot;
        public System.Windows.Forms.Button btnNext;
        public System.Windows.Forms.Button btnPrevious;
        public System.Windows.Forms.GroupBox fraDatFile;
        private System.Windows.Forms.CheckBox chkCondDepth;
        private System.Windows.Forms.CheckBox chkVelocity;
        private System.Windows.Forms.CheckBox chkDepth;
        private System.Windows.Forms.CheckBox chkFlow;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        public System.Windows.Forms.GroupBox fraSmoothing;
        private System.Windows.Forms.CheckBox chkModel;
        private System.Windows.Forms.CheckBox chkGage;
        /// <summary>
        /// Its Tag starts as "png" and carries the chosen image format.
        /// </summary>
        private System.Windows.Forms.GroupBox fraImageFormat;
        private System.Windows.Forms.RadioButton radJPEG;
        private System.Windows.Forms.RadioButton radTIFF;
        private System.Windows.Forms.RadioButton radPNG;
        public System.Windows.Forms.CheckBox chkRainfallOnDepth;
        public System.Windows.Forms.CheckBox chkShowStats;
        public System.Windows.Forms.CheckBox chkShowPipeCrown;
        /// <summary>
        /// Its Tag starts as "cfs" and carries the chosen flow unit.
        /// </summary>
        public System.Windows.Forms.GroupBox fraUnits;
        private System.Windows.Forms.RadioButton radgpm;
        private System.Windows.Forms.RadioButton radmgd;
        private System.Windows.Forms.RadioButton radcfs;
        public System.Windows.Forms.GroupBox frmOPFolder;
        public System.Windows.Forms.TextBox txtOFolder;
        public System.Windows.Forms.Button btnOFolder;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Label lblCoords;
        private System.Windows.Forms.Label lblImgNumber;
        private System.Windows.Forms.GroupBox groupBoxCatchmentRain;
        private System.Windows.Forms.Label lblCoordsRain;
        public System.Windows.Forms.CheckBox chkShowSedimentDepth;
        private System.Windows.Forms.ComboBox comboBoxCatchmentRain;
        private System.Windows.Forms.CheckBox checkBoxUseCatchmentRain;
        public System.Windows.Forms.CheckBox chkWeekendLine;
        public System.Windows.Forms.CheckBox chkDailyPkHr;
        /// <summary>
        /// Its Tag starts as "in" and carries the chosen rain display unit.
        /// </summary>
        public System.Windows.Forms.GroupBox fraRainUnit;
        private System.Windows.Forms.RadioButton rdInchesPerHour;
        private System.Windows.Forms.RadioButton rdInches;
        public System.Windows.Forms.CheckBox chkRainfallOff;

        /// <summary>
        /// Disposes designer components when called from Dispose(), then lets the base form release
        /// its controls.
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
        /// Creates and lays out every control, sets the starting Tags of the unit, image format and
        /// rain unit boxes, and wires the event handlers. The template chart gets its two
        /// fixed-position chart areas, its legend and its series. Layout is suspended while
        /// controls are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartAreaRain = new ChartArea();
            ChartArea chartAreaDefault = new ChartArea();
            Legend legend1 = new Legend();
            Series seriesObserved = new Series();
            this.NSChart = new Chart();
            this.btnClose = new Button();
            this.btnPlot = new Button();
            this.btnNext = new Button();
            this.btnPrevious = new Button();
            this.fraDatFile = new GroupBox();
            this.chkRainfallOff = new CheckBox();
            this.chkDailyPkHr = new CheckBox();
            this.chkWeekendLine = new CheckBox();
            this.checkBoxUseCatchmentRain = new CheckBox();
            this.chkShowSedimentDepth = new CheckBox();
            this.chkCondDepth = new CheckBox();
            this.chkVelocity = new CheckBox();
            this.chkDepth = new CheckBox();
            this.chkRainfallOnDepth = new CheckBox();
            this.chkFlow = new CheckBox();
            this.chkShowPipeCrown = new CheckBox();
            this.chkShowStats = new CheckBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.fraSmoothing = new GroupBox();
            this.chkModel = new CheckBox();
            this.chkGage = new CheckBox();
            this.fraImageFormat = new GroupBox();
            this.radJPEG = new RadioButton();
            this.radTIFF = new RadioButton();
            this.radPNG = new RadioButton();
            this.fraUnits = new GroupBox();
            this.radgpm = new RadioButton();
            this.radmgd = new RadioButton();
            this.radcfs = new RadioButton();
            this.frmOPFolder = new GroupBox();
            this.txtOFolder = new TextBox();
            this.btnOFolder = new Button();
            this.lblImgNumber = new Label();
            this.helpProvider1 = new HelpProvider();
            this.lblCoords = new Label();
            this.groupBoxCatchmentRain = new GroupBox();
            this.comboBoxCatchmentRain = new ComboBox();
            this.lblCoordsRain = new Label();
            this.fraRainUnit = new GroupBox();
            this.rdInchesPerHour = new RadioButton();
            this.rdInches = new RadioButton();
            ((ISupportInitialize)this.NSChart).BeginInit();
            this.fraDatFile.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.fraSmoothing.SuspendLayout();
            this.fraImageFormat.SuspendLayout();
            this.fraUnits.SuspendLayout();
            this.frmOPFolder.SuspendLayout();
            this.groupBoxCatchmentRain.SuspendLayout();
            this.fraRainUnit.SuspendLayout();
            this.SuspendLayout();
            // 
            // NSChart
            // 
            this.NSChart.BackSecondaryColor = Color.White;
            this.NSChart.BorderlineWidth = 0;
            this.NSChart.BorderSkin.BorderWidth = 0;
            chartAreaRain.AlignWithChartArea = "Default";
            chartAreaRain.AxisX.MajorGrid.LineColor = Color.DimGray;
            chartAreaRain.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartAreaRain.AxisY.IsReversed = true;
            chartAreaRain.AxisY.MajorGrid.LineColor = Color.DimGray;
            chartAreaRain.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartAreaRain.InnerPlotPosition.Auto = false;
            chartAreaRain.InnerPlotPosition.Height = 60F;
            chartAreaRain.InnerPlotPosition.Width = 90.35816F;
            chartAreaRain.InnerPlotPosition.X = 5.646229F;
            chartAreaRain.InnerPlotPosition.Y = 40F;
            chartAreaRain.Name = "ChartAreaRain";
            chartAreaRain.Position.Auto = false;
            chartAreaRain.Position.Height = 28.19939F;
            chartAreaRain.Position.Width = 91.97604F;
            chartAreaRain.Position.X = 3.809586F;
            chartAreaRain.Position.Y = 5.074115F;
            chartAreaDefault.AxisX.MajorGrid.LineColor = Color.DimGray;
            chartAreaDefault.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartAreaDefault.AxisY.MajorGrid.LineColor = Color.DimGray;
            chartAreaDefault.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartAreaDefault.Name = "Default";
            chartAreaDefault.Position.Auto = false;
            chartAreaDefault.Position.Height = 48.19939F;
            chartAreaDefault.Position.Width = 91.97604F;
            chartAreaDefault.Position.X = 3.809586F;
            chartAreaDefault.Position.Y = 36.27351F;
            this.NSChart.ChartAreas.Add(chartAreaRain);
            this.NSChart.ChartAreas.Add(chartAreaDefault);
            this.NSChart.Cursor = Cursors.Default;
            this.NSChart.Dock = DockStyle.Fill;
            this.NSChart.ImeMode = ImeMode.NoControl;
            legend1.Alignment = StringAlignment.Center;
            legend1.Docking = Docking.Bottom;
            legend1.Name = "Legend1";
            this.NSChart.Legends.Add(legend1);
            this.NSChart.Location = new Point(4, 4);
            this.NSChart.Margin = new Padding(4);
            this.NSChart.Name = "NSChart";
            this.NSChart.Palette = ChartColorPalette.None;
            seriesObserved.BorderColor = Color.Black;
            seriesObserved.ChartArea = "Default";
            seriesObserved.ChartType = SeriesChartType.Line;
            seriesObserved.Color = Color.Red;
            seriesObserved.Legend = "Legend1";
            seriesObserved.Name = "Observed";
            seriesObserved.ShadowColor = Color.Black;
            seriesObserved.XValueType = ChartValueType.DateTime;
            this.NSChart.Series.Add(seriesObserved);
            this.NSChart.Size = new Size(1379, 521);
            this.NSChart.TabIndex = 2;
            this.NSChart.AxisViewChanged += new EventHandler<ViewEventArgs>(this.NSChart_AxisViewChanged);
            this.NSChart.MouseMove += new MouseEventHandler(this.NSChart_MouseMove);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.BackColor = SystemColors.Control;
            this.btnClose.Cursor = Cursors.Default;
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnClose.ForeColor = SystemColors.ControlText;
            this.btnClose.Location = new Point(1128, 58);
            this.btnClose.Margin = new Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = RightToLeft.No;
            this.btnClose.Size = new Size(107, 31);
            this.btnClose.TabIndex = 35;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnPlot
            // 
            this.btnPlot.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnPlot.BackColor = SystemColors.Control;
            this.btnPlot.Cursor = Cursors.Default;
            this.btnPlot.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnPlot.FlatStyle = FlatStyle.Flat;
            this.btnPlot.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnPlot.ForeColor = SystemColors.ControlText;
            this.btnPlot.Location = new Point(1128, 19);
            this.btnPlot.Margin = new Padding(4);
            this.btnPlot.Name = "btnPlot";
            this.btnPlot.RightToLeft = RightToLeft.No;
            this.btnPlot.Size = new Size(107, 31);
            this.btnPlot.TabIndex = 34;
            this.btnPlot.Text = "Plot";
            this.btnPlot.UseVisualStyleBackColor = false;
            this.btnPlot.Click += new EventHandler(this.btnPlot_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNext.BackColor = Color.White;
            this.btnNext.Cursor = Cursors.Default;
            this.btnNext.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnNext.ForeColor = SystemColors.ControlText;
            this.btnNext.Location = new Point(1363, 177);
            this.btnNext.Margin = new Padding(4);
            this.btnNext.Name = "btnNext";
            this.btnNext.RightToLeft = RightToLeft.No;
            this.btnNext.Size = new Size(40, 36);
            this.btnNext.TabIndex = 37;
            this.btnNext.Text = ">";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Visible = false;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnPrevious.BackColor = Color.White;
            this.btnPrevious.Cursor = Cursors.Default;
            this.btnPrevious.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnPrevious.FlatStyle = FlatStyle.Flat;
            this.btnPrevious.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnPrevious.ForeColor = SystemColors.ControlText;
            this.btnPrevious.Location = new Point(1315, 177);
            this.btnPrevious.Margin = new Padding(4);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.RightToLeft = RightToLeft.No;
            this.btnPrevious.Size = new Size(40, 36);
            this.btnPrevious.TabIndex = 36;
            this.btnPrevious.Text = "<";
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Visible = false;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // fraDatFile
            // 
            this.fraDatFile.BackColor = SystemColors.Control;
            this.fraDatFile.Controls.Add(this.chkRainfallOff);
            this.fraDatFile.Controls.Add(this.chkDailyPkHr);
            this.fraDatFile.Controls.Add(this.chkWeekendLine);
            this.fraDatFile.Controls.Add(this.checkBoxUseCatchmentRain);
            this.fraDatFile.Controls.Add(this.chkShowSedimentDepth);
            this.fraDatFile.Controls.Add(this.chkCondDepth);
            this.fraDatFile.Controls.Add(this.chkVelocity);
            this.fraDatFile.Controls.Add(this.chkDepth);
            this.fraDatFile.Controls.Add(this.chkRainfallOnDepth);
            this.fraDatFile.Controls.Add(this.chkFlow);
            this.fraDatFile.Controls.Add(this.chkShowPipeCrown);
            this.fraDatFile.Controls.Add(this.chkShowStats);
            this.fraDatFile.FlatStyle = FlatStyle.Flat;
            this.fraDatFile.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.fraDatFile.ForeColor = SystemColors.ControlText;
            this.fraDatFile.Location = new Point(17, 12);
            this.fraDatFile.Margin = new Padding(4);
            this.fraDatFile.Name = "fraDatFile";
            this.fraDatFile.Padding = new Padding(4);
            this.fraDatFile.RightToLeft = RightToLeft.No;
            this.fraDatFile.Size = new Size(862, 80);
            this.fraDatFile.TabIndex = 38;
            this.fraDatFile.TabStop = false;
            this.fraDatFile.Text = "Plot";
            // 
            // chkRainfallOff
            // 
            this.chkRainfallOff.AutoSize = true;
            this.chkRainfallOff.FlatStyle = FlatStyle.Flat;
            this.chkRainfallOff.Location = new Point(729, 17);
            this.chkRainfallOff.Margin = new Padding(4);
            this.chkRainfallOff.Name = "chkRainfallOff";
            this.chkRainfallOff.Size = new Size(108, 21);
            this.chkRainfallOff.TabIndex = 53;
            this.chkRainfallOff.Text = "Rainfall OFF";
            this.chkRainfallOff.UseVisualStyleBackColor = true;
            this.chkRainfallOff.CheckedChanged += new EventHandler(this.chkRainfallOff_CheckedChanged);
            // 
            // chkDailyPkHr
            // 
            this.chkDailyPkHr.AutoSize = true;
            this.chkDailyPkHr.FlatStyle = FlatStyle.Flat;
            this.chkDailyPkHr.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkDailyPkHr.Location = new Point(509, 46);
            this.chkDailyPkHr.Margin = new Padding(4);
            this.chkDailyPkHr.Name = "chkDailyPkHr";
            this.chkDailyPkHr.Size = new Size(189, 21);
            this.chkDailyPkHr.TabIndex = 52;
            this.chkDailyPkHr.Text = "Show Daily/Peak Hr Rain";
            this.chkDailyPkHr.UseVisualStyleBackColor = true;
            // 
            // chkWeekendLine
            // 
            this.chkWeekendLine.AutoSize = true;
            this.chkWeekendLine.FlatStyle = FlatStyle.Flat;
            this.chkWeekendLine.Location = new Point(387, 46);
            this.chkWeekendLine.Margin = new Padding(4);
            this.chkWeekendLine.Name = "chkWeekendLine";
            this.chkWeekendLine.Size = new Size(119, 21);
            this.chkWeekendLine.TabIndex = 47;
            this.chkWeekendLine.Text = "Weekend Line";
            this.chkWeekendLine.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseCatchmentRain
            // 
            this.checkBoxUseCatchmentRain.AutoSize = true;
            this.checkBoxUseCatchmentRain.FlatStyle = FlatStyle.Flat;
            this.checkBoxUseCatchmentRain.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.checkBoxUseCatchmentRain.Location = new Point(489, 79);
            this.checkBoxUseCatchmentRain.Margin = new Padding(4);
            this.checkBoxUseCatchmentRain.Name = "checkBoxUseCatchmentRain";
            this.checkBoxUseCatchmentRain.Size = new Size(162, 21);
            this.checkBoxUseCatchmentRain.TabIndex = 51;
            this.checkBoxUseCatchmentRain.Text = "Use Catchment Rain";
            this.checkBoxUseCatchmentRain.UseVisualStyleBackColor = true;
            // 
            // chkShowSedimentDepth
            // 
            this.chkShowSedimentDepth.AutoSize = true;
            this.chkShowSedimentDepth.FlatStyle = FlatStyle.Flat;
            this.chkShowSedimentDepth.Location = new Point(245, 46);
            this.chkShowSedimentDepth.Margin = new Padding(4);
            this.chkShowSedimentDepth.Name = "chkShowSedimentDepth";
            this.chkShowSedimentDepth.Size = new Size(131, 21);
            this.chkShowSedimentDepth.TabIndex = 45;
            this.chkShowSedimentDepth.Text = "Sediment Depth";
            this.chkShowSedimentDepth.UseVisualStyleBackColor = true;
            // 
            // chkCondDepth
            // 
            this.chkCondDepth.AutoSize = true;
            this.chkCondDepth.FlatStyle = FlatStyle.Flat;
            this.chkCondDepth.Location = new Point(115, 17);
            this.chkCondDepth.Margin = new Padding(4);
            this.chkCondDepth.Name = "chkCondDepth";
            this.chkCondDepth.Size = new Size(119, 21);
            this.chkCondDepth.TabIndex = 3;
            this.chkCondDepth.Text = "Conduit Depth";
            this.chkCondDepth.UseVisualStyleBackColor = true;
            // 
            // chkVelocity
            // 
            this.chkVelocity.AutoSize = true;
            this.chkVelocity.FlatStyle = FlatStyle.Flat;
            this.chkVelocity.Location = new Point(387, 17);
            this.chkVelocity.Margin = new Padding(4);
            this.chkVelocity.Name = "chkVelocity";
            this.chkVelocity.Size = new Size(75, 21);
            this.chkVelocity.TabIndex = 2;
            this.chkVelocity.Text = "Velocity";
            this.chkVelocity.UseVisualStyleBackColor = true;
            // 
            // chkDepth
            // 
            this.chkDepth.AutoSize = true;
            this.chkDepth.FlatStyle = FlatStyle.Flat;
            this.chkDepth.Location = new Point(245, 17);
            this.chkDepth.Margin = new Padding(4);
            this.chkDepth.Name = "chkDepth";
            this.chkDepth.Size = new Size(123, 21);
            this.chkDepth.TabIndex = 1;
            this.chkDepth.Text = "Junction Depth";
            this.chkDepth.UseVisualStyleBackColor = true;
            // 
            // chkRainfallOnDepth
            // 
            this.chkRainfallOnDepth.AutoSize = true;
            this.chkRainfallOnDepth.FlatStyle = FlatStyle.Flat;
            this.chkRainfallOnDepth.Location = new Point(509, 17);
            this.chkRainfallOnDepth.Margin = new Padding(4);
            this.chkRainfallOnDepth.Name = "chkRainfallOnDepth";
            this.chkRainfallOnDepth.Size = new Size(212, 21);
            this.chkRainfallOnDepth.TabIndex = 43;
            this.chkRainfallOnDepth.Text = "Rainfall On Depth Plots Only";
            this.chkRainfallOnDepth.UseVisualStyleBackColor = true;
            this.chkRainfallOnDepth.CheckedChanged += new EventHandler(this.chkRainfallOnDepth_CheckedChanged);
            // 
            // chkFlow
            // 
            this.chkFlow.AutoSize = true;
            this.chkFlow.Checked = true;
            this.chkFlow.CheckState = CheckState.Checked;
            this.chkFlow.FlatStyle = FlatStyle.Flat;
            this.chkFlow.Location = new Point(21, 17);
            this.chkFlow.Margin = new Padding(4);
            this.chkFlow.Name = "chkFlow";
            this.chkFlow.Size = new Size(57, 21);
            this.chkFlow.TabIndex = 0;
            this.chkFlow.Text = "Flow";
            this.chkFlow.UseVisualStyleBackColor = true;
            // 
            // chkShowPipeCrown
            // 
            this.chkShowPipeCrown.AutoSize = true;
            this.chkShowPipeCrown.Checked = true;
            this.chkShowPipeCrown.CheckState = CheckState.Checked;
            this.chkShowPipeCrown.FlatStyle = FlatStyle.Flat;
            this.chkShowPipeCrown.Location = new Point(115, 46);
            this.chkShowPipeCrown.Margin = new Padding(4);
            this.chkShowPipeCrown.Name = "chkShowPipeCrown";
            this.chkShowPipeCrown.Size = new Size(102, 21);
            this.chkShowPipeCrown.TabIndex = 44;
            this.chkShowPipeCrown.Text = "Pipe Crown";
            this.chkShowPipeCrown.UseVisualStyleBackColor = true;
            // 
            // chkShowStats
            // 
            this.chkShowStats.AutoSize = true;
            this.chkShowStats.Checked = true;
            this.chkShowStats.CheckState = CheckState.Checked;
            this.chkShowStats.FlatStyle = FlatStyle.Flat;
            this.chkShowStats.Location = new Point(21, 49);
            this.chkShowStats.Margin = new Padding(4);
            this.chkShowStats.Name = "chkShowStats";
            this.chkShowStats.Size = new Size(86, 21);
            this.chkShowStats.TabIndex = 42;
            this.chkShowStats.Text = "Statistics";
            this.chkShowStats.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new Point(16, 215);
            this.tabControl1.Margin = new Padding(4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(1395, 558);
            this.tabControl1.TabIndex = 39;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.NSChart);
            this.tabPage1.Location = new Point(4, 25);
            this.tabPage1.Margin = new Padding(4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(4);
            this.tabPage1.Size = new Size(1387, 529);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "CS Chart";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // fraSmoothing
            // 
            this.fraSmoothing.BackColor = SystemColors.Control;
            this.fraSmoothing.Controls.Add(this.chkModel);
            this.fraSmoothing.Controls.Add(this.chkGage);
            this.fraSmoothing.FlatStyle = FlatStyle.Flat;
            this.fraSmoothing.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.fraSmoothing.ForeColor = SystemColors.ControlText;
            this.fraSmoothing.Location = new Point(475, 100);
            this.fraSmoothing.Margin = new Padding(4);
            this.fraSmoothing.Name = "fraSmoothing";
            this.fraSmoothing.Padding = new Padding(4);
            this.fraSmoothing.RightToLeft = RightToLeft.No;
            this.fraSmoothing.Size = new Size(263, 57);
            this.fraSmoothing.TabIndex = 40;
            this.fraSmoothing.TabStop = false;
            this.fraSmoothing.Text = "Smoothing";
            // 
            // chkModel
            // 
            this.chkModel.AutoSize = true;
            this.chkModel.FlatStyle = FlatStyle.Flat;
            this.chkModel.Location = new Point(77, 23);
            this.chkModel.Margin = new Padding(4);
            this.chkModel.Name = "chkModel";
            this.chkModel.Size = new Size(64, 21);
            this.chkModel.TabIndex = 1;
            this.chkModel.Text = "Model";
            this.chkModel.UseVisualStyleBackColor = true;
            // 
            // chkGage
            // 
            this.chkGage.AutoSize = true;
            this.chkGage.FlatStyle = FlatStyle.Flat;
            this.chkGage.Location = new Point(8, 23);
            this.chkGage.Margin = new Padding(4);
            this.chkGage.Name = "chkGage";
            this.chkGage.Size = new Size(61, 21);
            this.chkGage.TabIndex = 0;
            this.chkGage.Text = "Gage";
            this.chkGage.UseVisualStyleBackColor = true;
            // 
            // fraImageFormat
            // 
            this.fraImageFormat.Controls.Add(this.radJPEG);
            this.fraImageFormat.Controls.Add(this.radTIFF);
            this.fraImageFormat.Controls.Add(this.radPNG);
            this.fraImageFormat.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.fraImageFormat.ForeColor = SystemColors.Desktop;
            this.fraImageFormat.Location = new Point(274, 100);
            this.fraImageFormat.Margin = new Padding(4);
            this.fraImageFormat.Name = "fraImageFormat";
            this.fraImageFormat.Padding = new Padding(4);
            this.fraImageFormat.Size = new Size(193, 57);
            this.fraImageFormat.TabIndex = 45;
            this.fraImageFormat.TabStop = false;
            this.fraImageFormat.Tag = "png";
            this.fraImageFormat.Text = "Image Format";
            // 
            // radJPEG
            // 
            this.radJPEG.AutoSize = true;
            this.radJPEG.Location = new Point(129, 23);
            this.radJPEG.Margin = new Padding(4);
            this.radJPEG.Name = "radJPEG";
            this.radJPEG.Size = new Size(56, 21);
            this.radJPEG.TabIndex = 2;
            this.radJPEG.Text = "jpeg";
            this.radJPEG.UseVisualStyleBackColor = true;
            this.radJPEG.CheckedChanged += new EventHandler(this.radImageFormat_CheckedChanged);
            // 
            // radTIFF
            // 
            this.radTIFF.AutoSize = true;
            this.radTIFF.Location = new Point(73, 23);
            this.radTIFF.Margin = new Padding(4);
            this.radTIFF.Name = "radTIFF";
            this.radTIFF.Size = new Size(44, 21);
            this.radTIFF.TabIndex = 1;
            this.radTIFF.Text = "tiff";
            this.radTIFF.UseVisualStyleBackColor = true;
            this.radTIFF.CheckedChanged += new EventHandler(this.radImageFormat_CheckedChanged);
            // 
            // radPNG
            // 
            this.radPNG.AutoSize = true;
            this.radPNG.Checked = true;
            this.radPNG.Location = new Point(9, 23);
            this.radPNG.Margin = new Padding(4);
            this.radPNG.Name = "radPNG";
            this.radPNG.Size = new Size(53, 21);
            this.radPNG.TabIndex = 0;
            this.radPNG.TabStop = true;
            this.radPNG.Text = "png";
            this.radPNG.UseVisualStyleBackColor = true;
            this.radPNG.CheckedChanged += new EventHandler(this.radImageFormat_CheckedChanged);
            // 
            // fraUnits
            // 
            this.fraUnits.BackColor = SystemColors.Control;
            this.fraUnits.Controls.Add(this.radgpm);
            this.fraUnits.Controls.Add(this.radmgd);
            this.fraUnits.Controls.Add(this.radcfs);
            this.fraUnits.FlatStyle = FlatStyle.Flat;
            this.fraUnits.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.fraUnits.ForeColor = SystemColors.ControlText;
            this.fraUnits.Location = new Point(17, 100);
            this.fraUnits.Margin = new Padding(4);
            this.fraUnits.Name = "fraUnits";
            this.fraUnits.Padding = new Padding(4);
            this.fraUnits.RightToLeft = RightToLeft.No;
            this.fraUnits.Size = new Size(237, 46);
            this.fraUnits.TabIndex = 46;
            this.fraUnits.TabStop = false;
            this.fraUnits.Tag = "cfs";
            this.fraUnits.Text = "Units";
            // 
            // radgpm
            // 
            this.radgpm.AutoSize = true;
            this.radgpm.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.radgpm.Location = new Point(159, 22);
            this.radgpm.Margin = new Padding(4);
            this.radgpm.Name = "radgpm";
            this.radgpm.Size = new Size(58, 21);
            this.radgpm.TabIndex = 2;
            this.radgpm.Text = "gpm";
            this.radgpm.UseVisualStyleBackColor = true;
            this.radgpm.CheckedChanged += new EventHandler(this.radcfs_CheckedChanged);
            // 
            // radmgd
            // 
            this.radmgd.AutoSize = true;
            this.radmgd.Location = new Point(84, 22);
            this.radmgd.Margin = new Padding(4);
            this.radmgd.Name = "radmgd";
            this.radmgd.Size = new Size(58, 21);
            this.radmgd.TabIndex = 1;
            this.radmgd.Text = "mgd";
            this.radmgd.UseVisualStyleBackColor = true;
            this.radmgd.CheckedChanged += new EventHandler(this.radcfs_CheckedChanged);
            // 
            // radcfs
            // 
            this.radcfs.AutoSize = true;
            this.radcfs.Checked = true;
            this.radcfs.Location = new Point(21, 22);
            this.radcfs.Margin = new Padding(4);
            this.radcfs.Name = "radcfs";
            this.radcfs.Size = new Size(49, 21);
            this.radcfs.TabIndex = 0;
            this.radcfs.TabStop = true;
            this.radcfs.Text = "cfs";
            this.radcfs.UseVisualStyleBackColor = true;
            this.radcfs.CheckedChanged += new EventHandler(this.radcfs_CheckedChanged);
            // 
            // frmOPFolder
            // 
            this.frmOPFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.frmOPFolder.BackColor = SystemColors.Control;
            this.frmOPFolder.Controls.Add(this.txtOFolder);
            this.frmOPFolder.Controls.Add(this.btnOFolder);
            this.frmOPFolder.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.frmOPFolder.ForeColor = SystemColors.ControlText;
            this.frmOPFolder.Location = new Point(17, 160);
            this.frmOPFolder.Margin = new Padding(4);
            this.frmOPFolder.Name = "frmOPFolder";
            this.frmOPFolder.Padding = new Padding(4);
            this.frmOPFolder.RightToLeft = RightToLeft.No;
            this.frmOPFolder.Size = new Size(1149, 53);
            this.frmOPFolder.TabIndex = 47;
            this.frmOPFolder.TabStop = false;
            this.frmOPFolder.Text = "Output Folder";
            // 
            // txtOFolder
            // 
            this.txtOFolder.AcceptsReturn = true;
            this.txtOFolder.AllowDrop = true;
            this.txtOFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtOFolder.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.txtOFolder.AutoCompleteSource = AutoCompleteSource.HistoryList;
            this.txtOFolder.BackColor = SystemColors.Window;
            this.txtOFolder.BorderStyle = BorderStyle.FixedSingle;
            this.txtOFolder.Cursor = Cursors.IBeam;
            this.txtOFolder.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtOFolder.ForeColor = SystemColors.WindowText;
            this.txtOFolder.Location = new Point(8, 22);
            this.txtOFolder.Margin = new Padding(4);
            this.txtOFolder.MaxLength = 0;
            this.txtOFolder.Name = "txtOFolder";
            this.txtOFolder.RightToLeft = RightToLeft.No;
            this.txtOFolder.Size = new Size(1081, 25);
            this.txtOFolder.TabIndex = 7;
            // 
            // btnOFolder
            // 
            this.btnOFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOFolder.BackColor = SystemColors.Control;
            this.btnOFolder.Cursor = Cursors.Default;
            this.btnOFolder.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.btnOFolder.FlatStyle = FlatStyle.Flat;
            this.btnOFolder.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnOFolder.ForeColor = SystemColors.ControlText;
            this.btnOFolder.Location = new Point(1100, 21);
            this.btnOFolder.Margin = new Padding(4);
            this.btnOFolder.Name = "btnOFolder";
            this.btnOFolder.RightToLeft = RightToLeft.No;
            this.btnOFolder.Size = new Size(41, 27);
            this.btnOFolder.TabIndex = 6;
            this.btnOFolder.Text = "…";
            this.btnOFolder.UseVisualStyleBackColor = false;
            this.btnOFolder.Click += new EventHandler(this.btnOFolder_Click);
            // 
            // lblImgNumber
            // 
            this.lblImgNumber.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblImgNumber.Location = new Point(1038, 128);
            this.lblImgNumber.Margin = new Padding(4, 0, 4, 0);
            this.lblImgNumber.Name = "lblImgNumber";
            this.lblImgNumber.Size = new Size(274, 21);
            this.lblImgNumber.TabIndex = 50;
            this.lblImgNumber.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblCoords
            // 
            this.lblCoords.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblCoords.Location = new Point(19, 757);
            this.lblCoords.Margin = new Padding(4, 0, 4, 0);
            this.lblCoords.Name = "lblCoords";
            this.lblCoords.Size = new Size(659, 16);
            this.lblCoords.TabIndex = 49;
            // 
            // groupBoxCatchmentRain
            // 
            this.groupBoxCatchmentRain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxCatchmentRain.Controls.Add(this.comboBoxCatchmentRain);
            this.groupBoxCatchmentRain.Location = new Point(888, 19);
            this.groupBoxCatchmentRain.Margin = new Padding(4);
            this.groupBoxCatchmentRain.Name = "groupBoxCatchmentRain";
            this.groupBoxCatchmentRain.Padding = new Padding(4);
            this.groupBoxCatchmentRain.Size = new Size(232, 57);
            this.groupBoxCatchmentRain.TabIndex = 50;
            this.groupBoxCatchmentRain.TabStop = false;
            this.groupBoxCatchmentRain.Text = "Use Catchment Rain";
            this.groupBoxCatchmentRain.Visible = false;
            // 
            // comboBoxCatchmentRain
            // 
            this.comboBoxCatchmentRain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxCatchmentRain.FormattingEnabled = true;
            this.comboBoxCatchmentRain.Location = new Point(8, 22);
            this.comboBoxCatchmentRain.Margin = new Padding(4);
            this.comboBoxCatchmentRain.Name = "comboBoxCatchmentRain";
            this.comboBoxCatchmentRain.Size = new Size(215, 24);
            this.comboBoxCatchmentRain.TabIndex = 0;
            this.comboBoxCatchmentRain.SelectedIndexChanged += new EventHandler(this.comboBoxCatchmentRain_SelectedIndexChanged);
            // 
            // lblCoordsRain
            // 
            this.lblCoordsRain.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblCoordsRain.Location = new Point(955, 757);
            this.lblCoordsRain.Margin = new Padding(4, 0, 4, 0);
            this.lblCoordsRain.Name = "lblCoordsRain";
            this.lblCoordsRain.Size = new Size(448, 16);
            this.lblCoordsRain.TabIndex = 52;
            this.lblCoordsRain.TextAlign = ContentAlignment.TopRight;
            // 
            // fraRainUnit
            // 
            this.fraRainUnit.BackColor = SystemColors.Control;
            this.fraRainUnit.Controls.Add(this.rdInchesPerHour);
            this.fraRainUnit.Controls.Add(this.rdInches);
            this.fraRainUnit.FlatStyle = FlatStyle.Flat;
            this.fraRainUnit.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.fraRainUnit.ForeColor = SystemColors.ControlText;
            this.fraRainUnit.Location = new Point(746, 106);
            this.fraRainUnit.Margin = new Padding(4);
            this.fraRainUnit.Name = "fraRainUnit";
            this.fraRainUnit.Padding = new Padding(4);
            this.fraRainUnit.RightToLeft = RightToLeft.No;
            this.fraRainUnit.Size = new Size(237, 51);
            this.fraRainUnit.TabIndex = 53;
            this.fraRainUnit.TabStop = false;
            this.fraRainUnit.Tag = "in";
            this.fraRainUnit.Text = "Rain Display Unit";
            this.fraRainUnit.Enter += new EventHandler(this.groupBox1_Enter);
            // 
            // rdInchesPerHour
            // 
            this.rdInchesPerHour.AutoSize = true;
            this.rdInchesPerHour.Location = new Point(84, 22);
            this.rdInchesPerHour.Margin = new Padding(4);
            this.rdInchesPerHour.Name = "rdInchesPerHour";
            this.rdInchesPerHour.Size = new Size(57, 21);
            this.rdInchesPerHour.TabIndex = 1;
            this.rdInchesPerHour.Text = "in/hr";
            this.rdInchesPerHour.UseVisualStyleBackColor = true;
            // 
            // rdInches
            // 
            this.rdInches.AutoSize = true;
            this.rdInches.Checked = true;
            this.rdInches.Location = new Point(21, 22);
            this.rdInches.Margin = new Padding(4);
            this.rdInches.Name = "rdInches";
            this.rdInches.Size = new Size(40, 21);
            this.rdInches.TabIndex = 0;
            this.rdInches.TabStop = true;
            this.rdInches.Text = "in";
            this.rdInches.UseVisualStyleBackColor = true;
            this.rdInches.CheckedChanged += new EventHandler(this.rdInches_CheckedChanged);
            // 
            // frmNewPlotter
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(1428, 782);
            this.Controls.Add(this.fraRainUnit);
            this.Controls.Add(this.lblImgNumber);
            this.Controls.Add(this.lblCoordsRain);
            this.Controls.Add(this.groupBoxCatchmentRain);
            this.Controls.Add(this.lblCoords);
            this.Controls.Add(this.frmOPFolder);
            this.Controls.Add(this.fraUnits);
            this.Controls.Add(this.fraImageFormat);
            this.Controls.Add(this.fraSmoothing);
            this.Controls.Add(this.fraDatFile);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPlot);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.tabControl1);
            this.Margin = new Padding(4);
            this.Name = "frmNewPlotter";
            this.ShowIcon = false;
            this.Text = "frmNewPlotter";
            this.FormClosing += new FormClosingEventHandler(this.frmNewPlotter_FormClosing);
            this.Load += new EventHandler(this.frmNewPlotter_Load);
            ((ISupportInitialize)this.NSChart).EndInit();
            this.fraDatFile.ResumeLayout(false);
            this.fraDatFile.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.fraSmoothing.ResumeLayout(false);
            this.fraSmoothing.PerformLayout();
            this.fraImageFormat.ResumeLayout(false);
            this.fraImageFormat.PerformLayout();
            this.fraUnits.ResumeLayout(false);
            this.fraUnits.PerformLayout();
            this.frmOPFolder.ResumeLayout(false);
            this.frmOPFolder.PerformLayout();
            this.groupBoxCatchmentRain.ResumeLayout(false);
            this.fraRainUnit.ResumeLayout(false);
            this.fraRainUnit.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

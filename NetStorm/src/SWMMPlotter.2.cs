using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace NetStorm
{
    public class SWMMPlotter
    {
        #region " Class Variables and Properties "

        public ToolStripLabel toolStripLbl = null;
        /// <summary>
        /// Shared by every read in this class. CreateTSPlot sets StrSWMMTableName, Gageid, Storm,
        /// StormStart, StormEnd and Query on it just before the call that needs them, and those
        /// values stay on the object afterwards. Moving an assignment past its read leaves the
        /// previous value in place when that read runs.
        /// </summary>
        public SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();
        /// <summary>
        /// Passed to GraphStuffMSChart and raised by one after each completed CreateTSPlot; the
        /// image file name does not include it, so it does not keep exports apart.
        /// </summary>
        int imc = 0;        // image counter

        // import model results database specific
        public bool boCreateImportTable = false;
        public bool boInsertImportTable = false;
        public bool boCreateJunctionImportTable = false;
        public bool boInsertJunctionImportTable = false;

        DateTime maxXValue;
        DateTime minXValue;
        /// <summary>
        /// A value of 0 means no fixed top. When it is set, GraphStuffMSChart sets the Y maximum to
        /// the larger of this value and the modeled peak, but only when the plot type is exactly
        /// "Flowrate". MaxYValue_V and MaxYValue_D work the same way for "Velocity" and "Depth", so
        /// " Depth" and "HGL" always scale automatically.
        /// </summary>
        double maxYValue_Q;
        double maxYValue_V;
        double maxYValue_D;
        /// <summary>
        /// A non-zero MinYValue fixes the bottom of the main Y axis; zero keeps the automatic
        /// minimum, so the axis cannot be pinned at exactly 0 this way.
        /// </summary>
        double minYValue;
        /// <summary>
        /// A non-zero MajorIncrement sets the main Y axis grid, tick and label interval. A non-zero
        /// MinorIncrement is applied after it and overwrites the label interval too, so with both
        /// set the labels follow the minor step: major 10 and minor 2 put a label every 2 units.
        /// </summary>
        double majorIncrement;
        double minorIncrement;
        /// <summary>
        /// When MaxYValue_Rain is non-zero, the rain axis top becomes the larger of it and
        /// MajorIncrement_Rain: 0.3 with an increment of 0.5 gives a top of 0.5. A non-zero
        /// MajorIncrement_Rain also sets the rain grid, tick and label step.
        /// </summary>
        double maxYValue_Rain;
        double majorIncrement_Rain;

        /// <summary>
        /// Prefix for exported image names. Any value other than the empty string adds itself plus
        /// an underscore, so a null value still gives a leading underscore.
        /// </summary>
        string plotSequence;
        /// <summary>
        /// Shown in the title as "Simulated: ElementType-ModelId". Its first three characters also
        /// go into the Excel plot name whenever observed data are plotted, so it needs at least
        /// three characters then.
        /// </summary>
        string elementType;

        /// <summary>
        /// Each plot with observed data appends one PlotData entry to ObjExcelExp.PltData, so this
        /// must be assigned before such a plot is drawn.
        /// </summary>
        ExcelExport objExcelExp;

        // rain data
        DataTable dtRainData = new DataTable();
        /// <summary>
        /// Holds the unit-definition table, which SaveUnits and GetConvertedUnits reload on each
        /// call. dtRainData, declared just above, holds the rain rows loaded in CreateTSPlot;
        /// GetRainData and the one-argument GetDailyPkHrRainData index into it by row.
        /// </summary>
        DataTable dtUnitDef;

        /// <summary>
        /// Copied from boIsRainPlot at the start of each CreateTSPlot call.
        /// </summary>
        bool IsRainPlot = false;

        public DateTime MaxXValue
        {
            get { return maxXValue; }
            set { maxXValue = value; }
        }
        public DateTime MinXValue
        {
            get { return minXValue; }
            set { minXValue = value; }
        }
        public double MaxYValue_Q
        {
            get { return maxYValue_Q; }
            set { maxYValue_Q = value; }
        }
        public double MaxYValue_V
        {
            get { return maxYValue_V; }
            set { maxYValue_V = value; }
        }
        public double MaxYValue_D
        {
            get { return maxYValue_D; }
            set { maxYValue_D = value; }
        }
        public double MinYValue
        {
            get { return minYValue; }
            set { minYValue = value; }
        }
        public double MajorIncrement
        {
            get { return majorIncrement; }
            set { majorIncrement = value; }
        }
        public double MinorIncrement
        {
            get { return minorIncrement; }
            set { minorIncrement = value; }
        }
        public double MaxYValue_Rain
        {
            get { return maxYValue_Rain; }
            set { maxYValue_Rain = value; }
        }
        public double MajorIncrement_Rain
        {
            get { return majorIncrement_Rain; }
            set { majorIncrement_Rain = value; }
        }
        public string PlotSequence
        {
            get { return plotSequence; }
            set { plotSequence = value; }
        }
        public string ElementType
        {
            get { return elementType; }
            set { elementType = value; }
        }
        public ExcelExport ObjExcelExp
        {
            get { return objExcelExp; }
            set { objExcelExp = value; }
        }

        #endregion

        #region " Create New SWMM Plot "

		/// <summary>
        /// Create and export plots of SWMM Results
        /// </summary>
        /// <param name="ac">Chart container for plot - on the hosting Form</param>
        /// <param name="sGage">Rain gage for the plot</param> 
        /// <param name="sPlotType">Plot type requested</param> 
        /// <param name="iStorm">Zero base recordset array index of storm to get data for, selected by user</param> 
        /// <param name="sModelID">Model element ID to plot</param> 
        /// <param name="sParamUnits">Units requested for flowrate plots</param>
        /// <param name="boIsRainPlot">Plots date-time along the x-axis</param>"
        /// <param name="boShowStats">Show statistical numbers on plots</param>"
        /// <param name="boSmoothGage">Smoothed data or not</param> 
        /// <param name="boSmoothModel">Smoothed data or not</param> 
        /// <param name="boShowCrown">Show pipe crown or not</param> 
        /// <param name="boWkndLine">Show weekend line or not</param> 
        /// <param name="sImageFormat">File type: png, tiff</param> 
        /// <returns>Plot file name</returns>
        public string CreateTSPlot(Chart ac, string sGage, string sPlotType, int iStorm, string sModelID, string sParamUnits,
                                   bool boIsRainPlot, bool boShowStats, bool boSmoothGage,
                                   bool boSmoothModel, bool boShowCrown, bool boShowSediment, bool boWkndLine, bool boDailyPkHr,
                                   string sImageFormat, ToolStripLabel toolStripLbl, string sCatchmentID, string strRainUnit)
        {
            string sPlotFileName = "";
            IsRainPlot = boIsRainPlot;

            // Suffixes marking modeled (m) and observed (o) values in the HGL and " Depth"
            // statistic labels; the other plot types write the same letters directly into their
            // text.
            char OpChar = 'o';
            char MdChar = 'm';

            // Title parts: 0 gage, 1 storm name, 2 statistics line, 3 second file token, 4 the
            // gage's GraphHeader, 5 model file names. Slots 3 and 5 start null and are filled
            // below.
            string[] GTitle = new string[6];
            string YCaption = "";

            string sGageData;
            string sHydrographData;
            string sHydrographDataCompressed;

            // The smoothing flags swap each raw table for its smoothed counterpart;
            // sHydrographDataCompressed is the junction table and sHydrographData the conduit
            // table.
            sGageData = boSmoothGage ? Global.SWMMTable_GageSmooth : Global.SWMMTableGageData;
            sHydrographData = boSmoothModel ? Global.SWMMTable_ConduitSmooth : Global.SWMMTableConduitHydrographs;
            sHydrographDataCompressed = boSmoothModel ? Global.SWMMTable_JunctionSmooth : Global.SWMMTableJunctionHydrographs;

            // On SQL Server the gage table name is replaced by a join clause on GageID with the
            // gages table. The whole clause is later assigned to StrSWMMTableName for GetGageData,
            // and both branches build the same form, differing only in the left-hand table.
            if (Global.UsingSQLServer)
            {
                if (boSmoothGage)
                {
                    sGageData = Global.SWMMTable_GageSmooth;
                    sGageData = sGageData + " INNER JOIN " + Global.SWMMTableGages;
                    sGageData = sGageData + " ON ";
                    sGageData = sGageData + Global.SWMMTable_GageSmooth + ".GageID = ";
                    sGageData = sGageData + Global.SWMMTableGages + ".GageID ";
                }
                else
                {
                    sGageData = Global.SWMMTableGageData;
                    sGageData = sGageData + " INNER JOIN " + Global.SWMMTableGages;
                    sGageData = sGageData + " ON ";
                    sGageData = sGageData + Global.SWMMTableGageData + ".GageID = ";
                    sGageData = sGageData + Global.SWMMTableGages + ".GageID ";
                }
            }

            // Read gage for units and rain_gage flag
            objSWMMQuery.StrSWMMTableName = Global.SWMMTableGages;
            // dtGages must return at least one row. Rows[0] supplies GraphHeader for every plot
            // and, depending on the options, RainGagenum, RainInterval, RainCumulative, Offset,
            // ConduitDepth and SedimentDepth.
            objSWMMQuery.Gageid = sGage;
            DataTable dtGages = objSWMMQuery.GetGagesByIDs();

            // read storm dates
            objSWMMQuery.StrSWMMTableName = "Storms";
            // iStorm is a zero-based index into these rows and must be below their count. The same
            // row gives the storm name and its start and end times.
            DataTable dtStormDates = objSWMMQuery.GetStormsToPlot();
            objSWMMQuery.Storm = dtStormDates.Rows[iStorm]["Storm"].ToString();

            String strHydrographQuery = string.Empty;
            string fileQuery = string.Empty;

            // The plot type picks the source: "HGL" and "Depth" read junction rows, while " Depth"
            // with a leading space, "Velocity" and "Flowrate" read conduit rows. Any other type
            // leaves both query strings empty.
            switch (sPlotType)
            {
                case "HGL":
                case "Depth":
                    {
                        // Single quotes in the element ID are doubled so the ID stays inside the
                        // SQL string literal. fileQuery selects FileName from the same rows, and
                        // its row count is later used as the number of model files.
                        strHydrographQuery = " SELECT * FROM " + sHydrographDataCompressed + " WHERE Junction='" + sModelID.Replace("'", "''") + "'";
                        fileQuery = " SELECT FileName FROM " + sHydrographDataCompressed + " WHERE Junction='" + sModelID.Replace("'", "''") + "'";

                        if (Global.UsingSQLServer)
                        {
                            // On SQL Server both queries come from DataAccessLayer helpers, keyed
                            // by the element column name, instead of the inline text above.
                            strHydrographQuery = DataAccessLayer.SQLServerAccess.GetHydrographDataQuery("Junction", sHydrographDataCompressed, sModelID);
                            fileQuery = DataAccessLayer.SQLServerAccess.GetNumberOfFilesQuery("Junction", sHydrographDataCompressed, sModelID);
                        }
                        break;
                    }

                case " Depth":
                case "Velocity":
                case "Flowrate":
                    {
                        strHydrographQuery = " SELECT * FROM " + sHydrographData + " WHERE Conduit='" + sModelID.Replace("'", "''") + "'";
                        fileQuery = " SELECT FileName FROM " + sHydrographData + " WHERE Conduit='" + sModelID.Replace("'", "''") + "'";

                        if (Global.UsingSQLServer)
                        {
                            strHydrographQuery = DataAccessLayer.SQLServerAccess.GetHydrographDataQuery("Conduit", sHydrographData, sModelID);
                            fileQuery = DataAccessLayer.SQLServerAccess.GetNumberOfFilesQuery("Conduit", sHydrographData, sModelID);
                        }
                        break;
                    }

                default:
                    {
                        break;
                    }
            }

            // Storm start and end are set on the query object before both hydrograph reads and the
            // gage read below.
            objSWMMQuery.StormStart = dtStormDates.Rows[iStorm]["StormStart"].ToString();
            objSWMMQuery.StormEnd = dtStormDates.Rows[iStorm]["StormEnd"].ToString();

            // read selected hydrograph
            objSWMMQuery.Query = strHydrographQuery;
            // ModelRecs sizes every model array; the rows of all model files arrive together in
            // this one table.
            DataTable dtHydrogData = objSWMMQuery.GetHydroData();
            int ModelRecs = dtHydrogData.Rows.Count;

            // read Hydrograph file names
            objSWMMQuery.Query = fileQuery;
            // Each row's FileName is put in front of the text so far, so the list ends up
            // reversed: rows "a.out" then "b.out" give "b.out; a.out". iNumFiles is later taken as
            // the number of model series to draw.
            DataTable dtHydroFileName = objSWMMQuery.GetHydroDataNumberOfFiles();
            int iNumFiles = dtHydroFileName.Rows.Count;
            GTitle[5] = "";
            string csvSeparator = "";

            for (int i = 0; i < iNumFiles; i++)
            {
                GTitle[5] = dtHydroFileName.Rows[i]["FileName"].ToString() + csvSeparator + GTitle[5] ;	
                csvSeparator = "; ";
            }

            // --------------------------------------------
            objSWMMQuery.StrSWMMTableName = sGageData;
            // StrSWMMTableName here is either the plain gage table or, on SQL Server, the join
            // clause built above.
            DataTable dtGageData = objSWMMQuery.GetGageData();
            int GageRecs = dtGageData.Rows.Count;
            // iRecords and cntd both hold the larger of the two record counts. cntd sizes the pipe
            // crown and sediment arrays so they cover every gage row.
            int iRecords = Math.Max(ModelRecs, GageRecs);
            int cntd = Math.Max(ModelRecs, GageRecs);
            // gDataArray is not written anywhere in this method, so every cell keeps its default
            // 0.0 when the zero count below reads it.
            double[,] gDataArray = new double[iRecords, 4];

            // read model values into an array
            double[] XValues1 = new double[ModelRecs];
            double[] YValues1 = new double[ModelRecs];
            double[] XValues2 = new double[ModelRecs];
            double[] YValues2 = new double[ModelRecs];
            // Both name arrays hold one entry per model row, parallel to XValues1 and YValues1.
            string[] strModelResultFileName = new string[ModelRecs];
            string[] strModelResultLegendName = new string[ModelRecs];

            // intitialize gage arrays
            double[] XValues2a = new double[GageRecs];
            double[] YValues2a = new double[GageRecs];
            // Stays empty unless a daily peak-hour series is requested; an empty array makes
            // GraphStuffMSChart drop the PkHrRain series.
            double[] YValues3 = new double[0];

            // rain / default Flowrate
            double[] XValues4 = new double[GageRecs];
            // Default rain arrays. cDataArrayRecs stays 0 unless rain is loaded, and a count of
            // zero hides the rain panel whatever these lengths are.
            double[] YValues4 = new double[GageRecs];

            int cDataArrayRecs = 0;
            bool boIsRainGage = false;

            // A gage unit of "in/hr" marks intensity data. The multiplier below then becomes 60
            // divided by RainInterval (12 for an interval of 5) and is passed to GetRainData; any
            // other unit passes 1.0.
            if (strRainUnit == "in/hr")
            {
                boIsRainGage = true;
            }
            else
            {
                boIsRainGage = false;
            }

            if (boIsRainPlot)
            {
                // An empty catchment ID reads rain for the gage's rain gage from the database; any
                // other ID reads that catchment's values from Catchment.txt.
                if (sCatchmentID.Length < 1)
                {
                    {
                        objSWMMQuery.RainGagenum = dtGages.Rows[0]["RainGagenum"].ToString();
                        objSWMMQuery.StrSWMMTableName = Global.SWMMTableRainData;
                        double dMultiplier = boIsRainGage ? (60.00 / Convert.ToDouble(dtGages.Rows[0]["RainInterval"].ToString())) : 1.0;
                        dtRainData = objSWMMQuery.GetRainData(dMultiplier);
                        cDataArrayRecs = dtRainData.Rows.Count;
                        XValues4 = new double[cDataArrayRecs];
                        YValues4 = new double[cDataArrayRecs];

                        // RainCumulative makes GetRainData return running totals: increments 0.1,
                        // 0.2 and 0 become 0.1, 0.3 and 0.3.
                        bool IsCumulative = Convert.ToBoolean(dtGages.Rows[0]["RainCumulative"]);
                        YValues4 = GetRainData(IsCumulative);
                        for (int i = 0; i < cDataArrayRecs; i++)
                        {
                            // Dates become OLE Automation values (days as a double), the X form
                            // every chart series here uses.
                            XValues4[i] = Convert.ToDateTime(dtRainData.Rows[i]["DateTime"].ToString()).ToOADate();
                        }

                        // The call writes into YValues4 in place, so the rain columns drawn later
                        // come from its changed contents.
                        if (boDailyPkHr)
                        {
                            YValues3 = GetDailyPkHrRainData( XValues4, YValues4);
                        }
                    }
                }
                else
                {
                    // Catchment Rain
                    string strCatchmentFile = Global.DB_SWMMReport;
                    // Catchment.txt is read from the folder that holds the DB_SWMMReport file.
                    // When it is missing, no rain points are made and the rain panel stays hidden.
                    strCatchmentFile = Path.GetDirectoryName(strCatchmentFile);
                    strCatchmentFile = Path.Combine(strCatchmentFile, "Catchment.txt");

                    if (File.Exists(strCatchmentFile))
                    {
                        List<string> dateTimes = new List<string>();
                        List<DateTime> dates = new List<DateTime>();
                        List<double> rVals = new List<double>();

                        using (StreamReader sr = new StreamReader(strCatchmentFile))
                        {
                            DateTime stormStart = Convert.ToDateTime(objSWMMQuery.StormStart);
                            DateTime stormEnd = Convert.ToDateTime(objSWMMQuery.StormEnd);
                            bool breakLoop = false;

                            // Reading stops at end of file, at the first blank line, at the first
                            // line with fewer than four fields, or at the first matching reading
                            // after the storm end. The catchment's readings are therefore expected
                            // in time order, and any blank line ends the data.
                            while (!breakLoop)
                            {
                                if (sr.EndOfStream)
                                {
                                    breakLoop = true;
                                    continue;
                                }

                                string line = sr.ReadLine();
                                if (line.Trim().Length < 1)
                                {
                                    breakLoop = true;
                                    continue;
                                }

                                // Fields are split on spaces and tabs with empty entries dropped:
                                // catchment ID, date, time, value. Only the first four are read.
                                string[] dataArray = line.Split(new Char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                if (dataArray.Length < 4)
                                {
                                    breakLoop = true;
                                    continue;
                                }

                                string csSubCatchment = dataArray[0].Trim();
                                // Lines of other catchments are skipped, but they still end the
                                // loop if they are blank or short.
                                if (csSubCatchment == sCatchmentID)
                                {
                                    string dt = dataArray[1].Trim() + " " + dataArray[2].Trim();
                                    try
                                    {
                                        // Date and time are joined and parsed with the current
                                        // culture. A parse failure shows two message boxes and
                                        // skips the line without stopping the read.
                                        DateTime cur_dt = Convert.ToDateTime(dt);
                                        if (cur_dt > stormEnd)
                                        {
                                            breakLoop = true;
                                            continue;
                                        }

                                        // Readings before the storm start are passed over; the
                                        // storm window includes both its start and its end.
                                        if (cur_dt >= stormStart)
                                        {
                                            dates.Add(cur_dt);
                                            double v = 0;
                                            try
                                            {
                                                string strV = dataArray[3];
                                                // An unreadable value becomes 0 rather than dropping
                                                // the date, which keeps dates and rVals the same
                                                // length for the copy below.
                                                v = Convert.ToDouble(strV);
                                            }
                                            catch
                                            {
                                                v = 0;
                                            }
                                            rVals.Add(v);
                                        }
                                    }
                                    catch (Exception es)
                                    {
                                        MessageBox.Show(es.Message, "Error converting to datetime");
                                        MessageBox.Show("'" + dt + "'", "Date string");
                                    }
                                }
                            }
                        }

                        // Both lists hold one entry per accepted reading, so the parallel copy
                        // never runs past either of them.
                        cDataArrayRecs = dates.Count;
                        XValues4 = new double[cDataArrayRecs];
                        YValues4 = new double[cDataArrayRecs];

                        for (int i = 0; i < cDataArrayRecs; i++)
                        {
                            XValues4[i] = dates[i].ToOADate();
                            YValues4[i] = rVals[i];
                        }

                        if (boDailyPkHr)
                        {
                            YValues3 = GetDailyPkHrRainData(XValues4, YValues4);
                        }
                    }
                }
            }

            // pipe crown and sediment depth arrays
            double[] XValues5 = new double[cntd];
            // XValues5 carries the conduit depth (pipe crown) and YValues5 the sediment depth,
            // each a constant repeated per gage row. Despite the X in its name, XValues5 holds Y
            // values; the two are passed to GraphStuffMSChart as cDepth and cSediment.
            double[] YValues5 = new double[cntd];

            // Q_ConvFactor scales the modeled values. Model flows are handled as cfs, since the
            // mgd and gpm cases convert from cfs. Q_ConvFactorGageMdl receives the gage-to-cfs
            // factor in the cfs case, and dep_datum is the gage offset added to observed depths.
            double Q_ConvFactor = 1.0;
            double Q_ConvFactorGageMdl = 1.0;
            double dep_datum = 0;

            #region "Set Offset "

            switch (sPlotType)
            {
                case "Flowrate":
                    {
                        switch (sParamUnits)
                        {
                            case "cfs":
                                {
                                    // Needs at least one unit-definition row; its GageFlow unit is
                                    // converted to cfs.
                                    DataTable dtUnit = objSWMMQuery.GetUnitDefinition();

                                    CSUnitDefinition.PlotType = "Flowrate";
                                    CSUnitDefinition.IpUnit = dtUnit.Rows[0]["GageFlow"].ToString();
                                    CSUnitDefinition.OpUnit = "cfs";
                                    Q_ConvFactorGageMdl = CSUnitDefinition.ConvertUnit();
                                    break;
                                }
                            case "mgd":
                                {
                                    // CSUnitDefinition takes the plot type and both units as
                                    // settings before ConvertUnit, so each case sets all three
                                    // rather than relying on values left over from another call.
                                    CSUnitDefinition.PlotType = "Flowrate";
                                    CSUnitDefinition.IpUnit = "cfs";
                                    CSUnitDefinition.OpUnit = "mgd";
                                    Q_ConvFactor = CSUnitDefinition.ConvertUnit();
                                    break;
                                }
                            case "gpm":
                                {
                                    CSUnitDefinition.PlotType = "Flowrate";
                                    CSUnitDefinition.IpUnit = "cfs";
                                    CSUnitDefinition.OpUnit = "gpm";
                                    Q_ConvFactor = CSUnitDefinition.ConvertUnit();
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }

                        break;
                    }
                case "Depth":
                case " Depth":
                case "HGL":
                    {
                        // An empty Offset counts as 0. The offset is added to observed depths and
                        // serves as the datum for observed HGL.
                        dep_datum = string.IsNullOrEmpty(dtGages.Rows[0]["Offset"].ToString()) ? 0 : Convert.ToDouble(dtGages.Rows[0]["Offset"].ToString());
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            #endregion

            // Setup array to get data
            double dMaxDatasetModel = 0;
            double dMaxDatasetObserved = 0;
            double dMaxYValue_V = 0;
            double dMaxYValue_D = 0;

            for (int counter = 0; counter < dtHydrogData.Rows.Count; counter++)
            {
                // Fallback title source when no file names were read: the first row with a
                // FileName splits it on a comma. "dir\a.out,dir\b.out" sets slot 5 to "a.out" and
                // slot 3 to "b.out". Once slot 5 is filled, this block no longer runs.
                if (string.IsNullOrEmpty(GTitle[5]) && string.IsNullOrEmpty(GTitle[3]))
                {
                    string[] strTokens = new string[2];
                    strTokens = dtHydrogData.Rows[counter]["FileName"].ToString().Split(new Char[] { ',' });

                    GTitle[5] = "";
                    GTitle[3] = "";

                    if (strTokens.Length > 1)
                    {
                        GTitle[5] = strTokens[0];
                        GTitle[3] = strTokens[1];
                    }
                    else if (strTokens.Length > 0)
                    {
                        GTitle[5] = strTokens[0];
                    }

                    // Any exception from Path.GetFileName is swallowed, leaving whatever the slots
                    // already hold.
                    try
                    {
                        GTitle[5] = Path.GetFileName(GTitle[5]);
                        GTitle[3] = Path.GetFileName(GTitle[3]);
                    }
                    catch
                    {

                    }
                }

                strModelResultFileName[counter] = dtHydrogData.Rows[counter]["FileName"].ToString();
                // The legend text is the LegendName column when that column exists and the row's
                // value is not empty; otherwise it is the FileName. GraphStuffMSChart groups rows
                // into series by this text.
                strModelResultLegendName[counter] = dtHydrogData.Columns.Contains("LegendName") ? ((!string.IsNullOrEmpty(dtHydrogData.Rows[counter]["LegendName"].ToString()) ? dtHydrogData.Rows[counter]["LegendName"].ToString() : dtHydrogData.Rows[counter]["FileName"].ToString())) : dtHydrogData.Rows[counter]["FileName"].ToString();

                // Model rows are timed by the DayTime column, observed rows by the DateTime
                // column.
                XValues1[counter] = Convert.ToDateTime(dtHydrogData.Rows[counter]["DayTime"].ToString()).ToOADate();
                XValues2[counter] = Convert.ToDateTime(dtHydrogData.Rows[counter]["DayTime"].ToString()).ToOADate();
                double dVal = 0.0;

                switch (sPlotType)
                {
                    case " Depth":
                    case "Depth":
                        {
                            // Junction depth and conduit depth both come from the Depth column; an
                            // empty cell counts as 0.
                            dVal = string.IsNullOrEmpty(dtHydrogData.Rows[counter]["Depth"].ToString()) ? 0 : Convert.ToDouble(dtHydrogData.Rows[counter]["Depth"].ToString());
                            break;
                        }
                    case "HGL":
                        {
                            dVal = string.IsNullOrEmpty(dtHydrogData.Rows[counter]["Depth"].ToString()) ? 0 : Convert.ToDouble(dtHydrogData.Rows[counter]["Depth"].ToString());
                            dVal = dVal == 0 ? 0 : dVal;
                            break;
                        }
                    default:
                        {
                            // Velocity and Flowrate read the column named by the plot type itself.
                            // Q_ConvFactor is 1.0 except for Flowrate shown in mgd or gpm.
                            dVal = string.IsNullOrEmpty(dtHydrogData.Rows[counter][sPlotType].ToString()) ? 0 : Convert.ToDouble(dtHydrogData.Rows[counter][sPlotType].ToString());
                            dVal = dVal == 0 ? 0 : dVal * Q_ConvFactor;
                            break;
                        }
                }

                YValues1[counter] = dVal;
                // dMaxDatasetModel collects the sum for the mean below, not a maximum.
                // dMaxYValue_V keeps the modeled peak and starts from 0, so an all-negative series
                // reports 0.
                dMaxDatasetModel = dMaxDatasetModel + YValues1[counter];
                if (YValues1[counter] > dMaxYValue_V) dMaxYValue_V = YValues1[counter];
            }

            double dMeanVal_V = 0.0;
            // The mean runs over all model rows, so several files are pooled into one average;
            // with no rows it stays 0.
            if (dtHydrogData.Rows.Count > 0) dMeanVal_V = dMaxDatasetModel / dtHydrogData.Rows.Count;

            // --------------------------------------------
            double dResVal = GetConvertedUnits(sPlotType, sParamUnits);
            double dMeanVal_O = 0.0;

            for (int counter = 0; counter < dtGageData.Rows.Count; counter++)
            {
                XValues2a[counter] = Convert.ToDateTime(dtGageData.Rows[counter]["DateTime"].ToString()).ToOADate();
                double dVal = 0.0;

                switch (sPlotType)
                {
                    case " Depth":
                    case "Depth":
                        {
                            dVal = string.IsNullOrEmpty(dtGageData.Rows[counter]["Waterlevel"].ToString()) ? 0 : Convert.ToDouble(dtGageData.Rows[counter]["Waterlevel"].ToString());
                            // Observed depth is converted and raised by the datum, but a reading
                            // of exactly 0 stays 0 rather than plotting at the datum. A reading of
                            // 2.0 with factor 1 and offset 1.5 gives 3.5, while 0 gives 0.
                            YValues2a[counter] = dVal == 0 ? 0 : dVal * dResVal + dep_datum;
                            break;
                        }
                    case "HGL":
                        {
                            dVal = string.IsNullOrEmpty(dtGageData.Rows[counter]["Waterlevel"].ToString()) ? 0 : Convert.ToDouble(dtGageData.Rows[counter]["Waterlevel"].ToString());
                            // The converted reading is passed to Psi2HGL as the pressure and the
                            // offset as its datum; zero readings again stay 0.
                            YValues2a[counter] = dVal == 0 ? 0 : Psi2HGL(dVal * dResVal,dep_datum);
                            break;
                        }
                    case "Velocity":
                        {
                            // Observed velocity is read from FtPerSec and observed flow from
                            // Flowrate, both scaled by dResVal. Any other plot type leaves the
                            // observed values at 0.
                            YValues2a[counter] = string.IsNullOrEmpty(dtGageData.Rows[counter]["FtPerSec"].ToString()) ? 0 : Convert.ToDouble(dtGageData.Rows[counter]["FtPerSec"].ToString()) * dResVal;
                            break;
                        }
                    case "Flowrate":
                        {
                            YValues2a[counter] = string.IsNullOrEmpty(dtGageData.Rows[counter]["Flowrate"].ToString()) ? 0 : Convert.ToDouble(dtGageData.Rows[counter]["Flowrate"].ToString()) * dResVal;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                // As in the model loop, dMaxDatasetObserved is a running sum for the mean and
                // dMaxYValue_D is the observed peak.
                dMaxDatasetObserved = dMaxDatasetObserved + YValues2a[counter];
                if (YValues2a[counter] > dMaxYValue_D) dMaxYValue_D = YValues2a[counter];

                // pipe crown line and sediment depth
                if (!string.IsNullOrEmpty(dtGages.Rows[0]["ConduitDepth"].ToString()))
                {
                    // Crown and sediment depths are gage constants copied into every slot up to
                    // the gage count; an empty field leaves 0 there.
                    XValues5[counter] = Convert.ToDouble(dtGages.Rows[0]["ConduitDepth"]);
                }

                if (!string.IsNullOrEmpty(dtGages.Rows[0]["SedimentDepth"].ToString()))
                {
                    YValues5[counter] = Convert.ToDouble(dtGages.Rows[0]["SedimentDepth"]);
                }
            }

            double dMeanVal = 0.0;
            if (dtGageData.Rows.Count > 0) dMeanVal = dMaxDatasetObserved / dtGageData.Rows.Count;

            double dzeroValues = 0.0;
            // gDataArray holds only zeros, so the count equals GageRecs - 1 when there are two or
            // more gage rows. GageRecs is therefore set to 0 only when at most one gage row was
            // read, and a single observed point is then not drawn.
            for (int counter = 0; counter < GageRecs - 1; counter++)
            {
                if (gDataArray[counter, 3] == 0.0)
                {
                    dzeroValues = dzeroValues + 1;
                }
            }

            if (dzeroValues == 0.0)
                GageRecs = 0;

            // --------------------------------------------
            GTitle[0] = sGage;
            GTitle[1] = dtStormDates.Rows[iStorm]["Storm"].ToString();
            // GraphHeader is shown after "Observed:" in the chart title.
            GTitle[4] = dtGages.Rows[0]["GraphHeader"].ToString();

            // YCaption is the plot type plus the units, for example "Flowrate (mgd)". For " Depth"
            // it keeps the leading space, which GraphStuffMSChart uses to tell conduit depth
            // apart.
            YCaption = sPlotType + " (" + sParamUnits + ")";

            // depending on plot type change text
            switch (sPlotType)
            {
                case "HGL":
                    {
                        // The custom format ends with a literal space, so 12.34 prints as "12.3 "
                        // before the units; depth and velocity use two decimals.
                        GTitle[2] = " HGL" + MdChar.ToString() + "=" + string.Format("{0:##0.0 }", dMaxYValue_V) + sParamUnits + ", HGL" + OpChar.ToString() + "=" + string.Format("{0:##0.0 }", dMaxYValue_D) + sParamUnits;
                        GTitle[2] = GTitle[2] + "; HGLavg," + MdChar.ToString() + "=" + string.Format("{0:##0.0 }", dMeanVal_V) + sParamUnits + ", HGLavg," + OpChar.ToString() + "=" + string.Format("{0:##0.0 }", dMeanVal) + sParamUnits;
                        break;
                    }
                case " Depth":
                    {
                        GTitle[2] = " D" + MdChar.ToString() + "=" + string.Format("{0:##0.00 }", dMaxYValue_V) + sParamUnits + ", D" + OpChar.ToString() + "=" + string.Format("{0:##0.00 }", dMaxYValue_D) + sParamUnits;
                        GTitle[2] = GTitle[2] + "; Davg," + MdChar.ToString() + "=" + string.Format("{0:##0.00 }", dMeanVal_V) + sParamUnits + ", Davg," + OpChar.ToString() + "=" + string.Format("{0:##0.00 }", dMeanVal) + sParamUnits;
                        break;
                    }
                case "Depth":
                    {
                        GTitle[2] = " Dm=" + string.Format("{0:##0.00 }", dMaxYValue_V) + sParamUnits + ", Do=" + string.Format("{0:##0.00 }", dMaxYValue_D) + sParamUnits;
                        GTitle[2] = GTitle[2] + "; Davg,m=" + string.Format("{0:##0.00 }", dMeanVal_V) + sParamUnits + ", Davg,o=" + string.Format("{0:##0.00 }", dMeanVal) + sParamUnits;
                        break;
                    }
                case "Velocity":
                    {
                        GTitle[2] = " Vm=" + string.Format("{0:##0.00 }", dMaxYValue_V) + sParamUnits + ", Vo=" + string.Format("{0:##0.00 }", dMaxYValue_D) + sParamUnits;
                        GTitle[2] = GTitle[2] + "; Vavg,m=" + string.Format("{0:##0.00 }", dMeanVal_V) + sParamUnits + ", Vavg,o=" + string.Format("{0:##0.00 }", dMeanVal) + sParamUnits;
                        break;
                    }
                case "Flowrate":
                    {
                        // For flow, Vm and Vo are volumes in million gallons: the mean rate times
                        // the storm duration, converted according to the unit.
                        double Vavgm = 0.0;
                        double Vavgo = 0.0;

                        DateTime dStormStart;
                        DateTime dStormEnd;
                        dStormStart = Convert.ToDateTime(objSWMMQuery.StormStart);
                        dStormEnd = Convert.ToDateTime(objSWMMQuery.StormEnd);
                        TimeSpan ts = dStormEnd.Subtract(dStormStart);

                        switch (sParamUnits)
                        {
                            case "gpm":
                                {
                                    // Mean gpm times minutes gives gallons, divided by a million
                                    // for MG; 500 gpm over a 1440-minute storm gives 0.72 MG.
                                    Vavgm = dMeanVal_V * ts.TotalMinutes / 1000000;
                                    Vavgo = dMeanVal * ts.TotalMinutes / 1000000;

                                    GTitle[2] = " Vm=" + string.Format("{0:##0.00 }", Vavgm) + "MG, Vo=" + string.Format("{0:##0.00 }", Vavgo) + "MG; Qm=" + string.Format("{0:##0.00 }", dMaxYValue_V) + sParamUnits + ", Qo=" + string.Format("{0:##0.00 }", dMaxYValue_D) + sParamUnits;
                                    break;
                                }
                            case "mgd":
                                {
                                    // mgd times days is already MG; 2 mgd over 1.5 days gives 3
                                    // MG.
                                    Vavgm = dMeanVal_V * ts.TotalDays;
                                    Vavgo = dMeanVal * ts.TotalDays;

                                    GTitle[2] = " Vm=" + string.Format("{0:##0.00 }", Vavgm) + "MG, Vo=" + string.Format("{0:##0.00 }", Vavgo) + "MG; Qm=" + string.Format("{0:##0.00 }", dMaxYValue_V) + sParamUnits + ", Qo=" + string.Format("{0:##0.00 }", dMaxYValue_D) + sParamUnits;
                                    break;
                                }
                            default:
                                {
                                    // Any other unit is taken as cfs: cubic feet times 1728 cubic
                                    // inches per cubic foot, divided by 231 cubic inches per
                                    // gallon and by a million. 1 cfs for one day gives about 0.646
                                    // MG.
                                    Vavgm = dMeanVal_V * ts.TotalSeconds * Math.Pow(12.00, 3) / (1000000.00 * 231.00);
                                    Vavgo = dMeanVal * ts.TotalSeconds * Math.Pow(12.00, 3) / (1000000.00 * 231.00); ;

                                    GTitle[2] = " Vm=" + string.Format("{0:##0.00 }", Vavgm) + "MG, Vo=" + string.Format("{0:##0.00 }", Vavgo) + "MG; Qm=" + string.Format("{0:##0.00 }", dMaxYValue_V) + sParamUnits + ", Qo=" + string.Format("{0:##0.00 }", dMaxYValue_D) + sParamUnits;
                                    break;
                                }
                        }

                        GTitle[2] = GTitle[2] + "; Qavg,m=" + string.Format("{0:##0.00 }", dMeanVal_V) + sParamUnits + ", Qavg,o=" + string.Format("{0:##0.00 }", dMeanVal) + sParamUnits;
                        break;
                    }
                default:
                    break;
            }

            // The counts must match the arrays. GraphStuffMSChart reads XValues1 and YValues1 up
            // to ModelRecs, the gage arrays up to the adjusted GageRecs, and the rain arrays up to
            // cDataArrayRecs.
            sPlotFileName = GraphStuffMSChart(ac, XValues1, YValues1, XValues2a, YValues2a, XValues4, YValues4, cntd, ModelRecs, GageRecs, cDataArrayRecs, GTitle, YCaption, sPlotType, XValues5, YValues5, imc, boShowStats, sModelID, strModelResultFileName, strModelResultLegendName, iNumFiles, "", boShowCrown, boShowSediment, boWkndLine, sImageFormat, YValues3, strRainUnit);
            // The counter only advances when drawing and export return without throwing.
            imc = imc + 1;

            return sPlotFileName;
        }

        /// <summary>
        /// Draw and export plot
        /// </summary>
        /// <param name="ac">Plot container</param>
        /// <param name="XValues1">Datetime values for first plot dataset (modeled)</param>
        /// <param name="YValues1">Values for first plot dataset (modeled)</param>
        /// <param name="XValues2">Datetime values for second plot dataset (gage)</param>
        /// <param name="YValues2">Values for second plot dataset (gage)</param>
        /// <param name="XValues3">Datetime values for third plot dataset (rain)</param>
        /// <param name="YValues3">Values for third plot dataset (rain)</param>
        /// <param name="cntd">Number of values in data arrays</param>
        /// <param name="ModelRecs">Number of values in data array for first plot dataset (modeled)</param>
        /// <param name="GageRecs">Number of values in data array for second plot dataset (gage)</param>
        /// <param name="RainRecs">Number of values in data array for third plot dataset (rain)</param>
        /// <param name="GTitle">Title strings - array</param>
        /// <param name="YCaption">Y Axis unit string</param>
        /// <param name="PlotType">Plot Type</param>
        /// <param name="cDepth">Pipe crown depth</param>
        /// <param name="cSediment">Sediment depth</param>
        /// <param name="imc">Temporary file naming suffix counter</param>
        /// <param name="ShowStats">Show stats on plot - NSE numbers</param>
        /// <param name="ModelId">SWMM Element being plotted</param>
        /// <param name="bShowCrown">Show pipe crown</param>
        /// <param name="bShowSediment">Show sediment</param>
        /// <param name="bWkndLine">Show weekend marking</param>
        /// <param name="strImageFormat">Image export file format: png, tiff</param>
        /// <returns>Exported plot file name</returns>
        private string GraphStuffMSChart(Chart ac, double[] XValues1, double[] YValues1, double[] XValues2,
                                         double[] YValues2, double[] XValues3, double[] YValues3, int cntd, int ModelRecs, int GageRecs, int RainRecs,
                                         string[] GTitle, string YCaption, string PlotType, double[] cDepth,
                                         double[] cSediment, int imc, bool ShowStats, string ModelId,
                                         string[] strModelResultFileName, string[] strModelResultLegendName, int numFiles, 
                                         string strGagedataFilename, bool blnShowPipeCrown, bool blnShowSediment, bool blnWkndLine, string ImageFormat, 
                                         double[] PeakHrlyRain, string strRainUnit)
        {
            string strPlotFileName = "";

            // The chart must already contain areas named "Default" and "ChartAreaRain". FindByName
            // gives null for a missing name, and the next line would then throw.
            ChartArea mAreaObs = ac.ChartAreas.FindByName("Default");
            ChartArea mAreaRain = ac.ChartAreas.FindByName("ChartAreaRain");

            // The rain panel never shows its own time labels; its X range is copied from the main
            // area further down.
            mAreaRain.AxisX.LabelStyle.Enabled = false;

            #region " ChartArea Settings "

            // Positions are percentages of the chart. With rain, the main area starts at the rain
            // area's height plus 8, which leaves a 2 percent gap because the rain area sits at 6;
            // a rain height of 25 puts it at 33. Without rain, the main area spans 15 to 88.
            if (RainRecs > 0)
            {
                mAreaRain.Visible = true;
                mAreaRain.Position.Y = 6;
                mAreaObs.Position.Auto = false;
                mAreaObs.Position.Y = mAreaRain.Position.Height + 8;
                mAreaObs.Position.Height = 50;
                mAreaRain.Position.Y = 6;
            }
            else
            {
                mAreaRain.Visible = false;
                mAreaObs.Position.Auto = false;
                mAreaObs.Position.Y = 15;
                mAreaObs.Position.Height = 73;
            }
            #endregion

            #region " Title Formatting "

            string model_name = "Simulated: "  + elementType + "-" + ModelId;
            // File names are lower-cased. With no second file token the title reads "files
            // Simulated: type-id, Observed: header"; otherwise the token follows a comma and the
            // model part follows a bar.
            string modGTitle5 = Microsoft.VisualBasic.Strings.LCase(GTitle[5]);

            //Add more details for cumulative rainfall plots when MULTI option is used in the Output Inputs file viz. mGTitle3 is null
            if (GTitle[3] == null || GTitle[3].Trim().Length < 1)
                modGTitle5 += " " + model_name + ", Observed: " + GTitle[4];
            else
                modGTitle5 += ", " + GTitle[3] + " | " + model_name + ", Observed: " + GTitle[4];

            string txt1 = GTitle[2];

            // NSE treats the gage values as observed and the model values as simulated, pairing
            // them by array index rather than by time. The statistics line is added on a new line.
            if (ShowStats)
            {
                modGTitle5 = modGTitle5 + "\nNSE=" + NSE(YValues2, YValues1).ToString("F2") + "; " + GTitle[2];
            }

            Title title = new Title();
            title.Font = new Font("Arial", 11f);
            title.Text = modGTitle5;

            // Label sizes are fixed at 9 points with auto-fit off, here and for the rain Y axis
            // below, so every exported image uses the same label size.
            mAreaObs.AxisX.LabelAutoFitMinFontSize = 9;
            mAreaObs.AxisX.LabelAutoFitMaxFontSize = 9;
            mAreaObs.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;
            mAreaObs.AxisY.LabelAutoFitMinFontSize = 9;
            mAreaObs.AxisY.LabelAutoFitMaxFontSize = 9;
            mAreaObs.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.None;

            mAreaRain.AxisY.LabelAutoFitMinFontSize = 9;
            mAreaRain.AxisY.LabelAutoFitMaxFontSize = 9;
            mAreaRain.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.None;

            // The rain axis title is the rain unit as given, for example "in/hr".
            mAreaRain.AxisY.Title = strRainUnit;

            #endregion

            #region " Set Series, Legends etc. "

            // Old titles and all points are cleared but the series are kept, so series reused
            // below keep their settings; series not drawn this time are removed further down.
            ac.Titles.Clear();
            for (int iseries = 0; iseries < ac.Series.Count; iseries++)
            {
                ac.Series[iseries].Points.Clear();
            }

            ac.Titles.Add(title);
            // The axis title is taken before YCaption gets its prefix code.
            mAreaObs.AxisY.Title = YCaption.Trim();
            // A prefix code is added by first letter: " Depth (ft)" becomes "1CDepth (ft)",
            // "Depth" gets 1, "Velocity" 2 and "Flowrate" 3, while HGL gets none. Characters 1 to
            // 3 name the Excel plot ("Flo"), and the first four end the image file name ("3Flo").
            string cs1 = YCaption.Substring(0, 1).ToUpper();
            if (cs1 == " ") YCaption = "1C" + YCaption.Trim();
            if (cs1 == "D") YCaption = "1" + YCaption;
            if (cs1 == "V") YCaption = "2" + YCaption;
            if (cs1 == "F") YCaption = "3" + YCaption;

            #region " Modeled Data plot "
            // Collects the dates and values handed to ObjExcelExp; it is added only when observed
            // data exist.
            PlotData objPlt = new PlotData();

            int cnt = 0;
            double dMaxDatasetModel = 0;

            if (ModelRecs != 0)
            {
                DateTime[] ReadXValues1 = new DateTime[ModelRecs];

                // Each pass starts a series at row cnt, and the inner loop adds consecutive rows
                // until the legend name changes. Rows must therefore arrive grouped by file, and
                // numFiles must not exceed the number of groups, or the next pass reads past the
                // arrays.
                for (int fileCounter = 0; fileCounter < numFiles; fileCounter++)
                {
                    String[] ModelName;
                    string ModelNameString;

                    // Series names are the legend text before the first dot: "Run1.out" gives
                    // "Run1", and an empty result becomes "Modeled". Two files with the same base
                    // name share one series, and the Clear call below then drops the earlier
                    // file's points.
                    ModelName = strModelResultLegendName[cnt].Split(new Char[] { '.' });
                    ModelNameString = ModelName[0].Trim();

                    if(ModelNameString.Trim() =="") ModelNameString = "Modeled";

                    if (ac.Series.FindByName(ModelNameString) == null)
                    {
                        Series s = new Series();
                        s.BorderColor = System.Drawing.Color.Black;
                        s.ChartArea = "Default";
                        s.ChartType = SeriesChartType.Line;
                        // Colors follow the file index: blue, green, purple, orange, then black
                        // for every later file.
                        s.Color = pltColorGenerator(fileCounter);
                        s.Legend = "Legend1";
                        s.Name  = ModelNameString;
                        s.ShadowColor = System.Drawing.Color.Black;
                        s.XValueType = ChartValueType.DateTime;
                        ac.Series.Add(s);
                    }
                    ac.Series[ModelNameString].Points.Clear();

                    do
                    {
                        ModelName = strModelResultLegendName[cnt].Split(new Char[] { '.' });
                        ModelNameString = ModelName[0].Trim();
                        if(ModelNameString.Trim() =="") ModelNameString = "Modeled";

                        ac.Series[ModelNameString].Points.AddXY(XValues1[cnt], YValues1[cnt]);
                        // Here dMaxDatasetModel is a true maximum; it keeps a fixed Y maximum from
                        // cutting off the modeled line.
                        dMaxDatasetModel = Math.Max(YValues1[cnt], dMaxDatasetModel);

                        //get the date data in datetime format for export
                        ReadXValues1[cnt] = DateTime.FromOADate(XValues1[cnt]);

                        cnt++;
                        // Stops at the last row. The while test reads the next row's name to
                        // decide whether that row belongs to the same series.
                        if (cnt >= strModelResultLegendName.Length)
                        {
                            break;
                        }

                        ModelName = strModelResultLegendName[cnt].Split(new Char[] { '.' });
                        
                    } while ((ModelName[0].Trim() == "" ? "Modeled" : ModelName[0].Trim()) == ModelNameString);

                }

                //Assign to plot dataset holder
                objPlt.XValue1 = ReadXValues1;
                objPlt.YValue1 = YValues1;
            }
            #endregion

            #region " Observed Data plot "
            // With no observed records, the Observed series is removed and nothing is queued for
            // Excel, so model-only plots are not exported there.
            if (GageRecs != 0)
            {
                DateTime[] ReadXValues2 = new DateTime[GageRecs];

                if (ac.Series.FindByName("Observed") == null)
                {
                    Series so = new Series();
                    so.ChartArea = "Default";
                    so.ChartType = SeriesChartType.Line;
                    so.Legend = "Legend1";
                    so.Name = "Observed";
                    so.XValueType = ChartValueType.DateTime;
                    ac.Series.Add(so);
                }

                for (cnt = 0; cnt < GageRecs; cnt++)
                {
                    ac.Series["Observed"].Points.AddXY(XValues2[cnt], YValues2[cnt]);
                    //get the date data in datetime format for export
                    ReadXValues2[cnt] = DateTime.FromOADate(XValues2[cnt]);
                }

                //Assign to plot dataset holder
                objPlt.XValue2 = ReadXValues2;
                objPlt.YValue2 = YValues2;

                // Export name example: storm "S1", element type "Conduit", ID "C12" and caption
                // "3Flowrate (cfs)" give "S1_Con-C12_Flo".
                objPlt.PltName = GTitle[1] + "_" + elementType.Substring(0, 3) + "-" + ModelId + "_" + YCaption.Substring(1, 3);
                objPlt.PltType = PlotType;

                //Add plot details to holder
                ObjExcelExp.PltData.Add(objPlt);
            }
            else { if (ac.Series.FindByName("Observed") != null)  { ac.Series.Remove(ac.Series.FindByName("Observed")); } }

            #endregion

            #region " Sediment and Pipe Crown plot "

            bool blnHasPipeCrown = false;
            bool blnHasSediment = false;
            bool blnHasWeekend = false;

            // cDepth has cntd entries, so this block, weekend marks included, is skipped only when
            // neither model rows nor gage rows were read.
            if (cDepth.Length != 0)
            {
                //-------------------
                if (blnShowPipeCrown)
                {
                    if (PlotType == "Depth" || PlotType == " Depth")
                    {
                        // Only the first value is checked, because every slot holds the same gage
                        // constant. The crown is drawn at that height across the gage times as a
                        // flat line, and sediment below works the same way.
                        if (cDepth[0] > 0)
                        {
                            //a vertical line to indicate the maximum depth of the conduit
                            if (ac.Series.FindByName("Pipe Crown") == null)
                            {
                                Series s3 = new Series();
                                s3.BorderColor = System.Drawing.Color.Black;
                                s3.BorderWidth = 3;
                                s3.ChartArea = "Default";
                                s3.ChartType = SeriesChartType.Line;
                                s3.Color = System.Drawing.Color.Black;
                                s3.Legend = "Legend1";
                                s3.Name = "Pipe Crown";
                                s3.ShadowColor = System.Drawing.Color.Black;
                                s3.XValueType = ChartValueType.DateTime;
                                ac.Series.Add(s3);
                            }
                            ac.Series["Pipe Crown"].Points.Clear();
                            for (cnt = 0; cnt < GageRecs; cnt++)
                            {
                                ac.Series["Pipe Crown"].Points.AddXY(XValues2[cnt], cDepth[cnt]);
                            }
                            blnHasPipeCrown = true;
                        }
                    }
                }
                //-------------------
                if (blnShowSediment)
                {
                    if (PlotType == "Depth" || PlotType == " Depth")
                    {
                        if (cSediment[0] > 0)
                        {
                            if (ac.Series.FindByName("Sediment") == null)
                            {
                                Series s4 = new Series();
                                s4.BorderColor = System.Drawing.Color.Black;
                                s4.BorderWidth = 3;
                                s4.ChartArea = "Default";
                                s4.ChartType = SeriesChartType.Line;
                                s4.Color = System.Drawing.Color.Orange;
                                s4.Legend = "Legend1";
                                s4.Name = "Sediment";
                                s4.ShadowColor = System.Drawing.Color.Black;
                                s4.XValueType = ChartValueType.DateTime;
                                ac.Series.Add(s4);
                            }
                            ac.Series["Sediment"].Points.Clear();
                            for (cnt = 0; cnt < GageRecs; cnt++)
                            {
                                ac.Series["Sediment"].Points.AddXY(XValues2[cnt], cSediment[cnt]);
                            }
                            blnHasSediment = true;
                        }
                    }
                }

                //-------------------
                if (blnWkndLine)
                {
                    if (ac.Series.FindByName("Weekend") == null)
                    {
                        Series s2 = new Series();
                        s2.BorderColor = System.Drawing.Color.LightGreen;
                        s2.BorderWidth = 3;
                        s2.ChartArea = "Default";
                        s2.ChartType = SeriesChartType.Line;
                        s2.MarkerColor = System.Drawing.Color.LightGreen;
                        s2.MarkerStyle = MarkerStyle.Diamond;
                        s2.MarkerSize = 3;
                        s2.Color = System.Drawing.Color.LightGreen;
                        s2.Legend = "Legend1";
                        s2.Name = "Weekend";
                        s2.ShadowColor = System.Drawing.Color.LightGreen;
                        s2.XValueType = ChartValueType.DateTime;
                        ac.Series.Add(s2);
                    }
                    ac.Series["Weekend"].Points.Clear();

                    // Weekend marks are small points at height 0.01 on each Saturday or Sunday
                    // gage time; weekday times get no point.
                    DateTime[] ReadXValues1 = new DateTime[GageRecs];

                    for (cnt = 0; cnt < GageRecs; cnt++)
                    {
                        //get the date data in datetime format to compare
                        ReadXValues1[cnt] = DateTime.FromOADate(XValues2[cnt]);

                        if (ReadXValues1[cnt].DayOfWeek == DayOfWeek.Saturday || ReadXValues1[cnt].DayOfWeek == DayOfWeek.Sunday)
                        {
                            ac.Series["Weekend"].Points.AddXY(XValues2[cnt], 0.01);
                        }
                    }
                    blnHasWeekend = true;
                }
            }
            // Series not drawn in this call are removed so they do not linger from an earlier
            // plot.
            if (!blnHasPipeCrown) { if (ac.Series.FindByName("Pipe Crown") != null) { ac.Series.Remove(ac.Series.FindByName("Pipe Crown")); } }
            if (!blnHasSediment) { if (ac.Series.FindByName("Sediment") != null) { ac.Series.Remove(ac.Series.FindByName("Sediment")); } }
            if (!blnHasWeekend) { if (ac.Series.FindByName("Weekend") != null) { ac.Series.Remove(ac.Series.FindByName("Weekend")); } }

            #endregion

            #region " Rain / Default plot (from Flowrate) "

            // Rain is drawn as columns in the rain area. PkHrRain shares the rain X values and
            // needs the same length, which GetDailyPkHrRainData provides.
            if (RainRecs > 0)
            {
                //Daily rainfall series
                if (ac.Series.FindByName("Rain") == null)
                {
                    Series s1 = new Series();
                    s1.BorderColor = System.Drawing.Color.Blue;
                    s1.ChartArea = "ChartAreaRain";
                    s1.ChartType = SeriesChartType.Column;
                    s1.Color = s1.BorderColor;
                    s1.Legend = "Legend1";
                    s1.Name = "Rain";
                    s1.ShadowColor = System.Drawing.Color.Black;
                    s1.XValueType = ChartValueType.DateTime;
                    ac.Series.Add(s1);
                }
                ac.Series["Rain"].Points.Clear();

                for (cnt = 0; cnt < RainRecs; cnt++)
                {
                    ac.Series["Rain"].Points.AddXY(XValues3[cnt], YValues3[cnt]);
                }

                if (PeakHrlyRain.Length != 0)
                {
                    if (ac.Series.FindByName("PkHrRain") == null)
                    {
                        Series s3 = new Series();
                        s3.BorderColor = System.Drawing.Color.Goldenrod;
                        s3.ChartArea = "ChartAreaRain";
                        s3.ChartType = SeriesChartType.Column;
                        s3.Color = s3.BorderColor;
                        s3.Legend = "Legend1";
                        s3.Name = "PkHrRain";
                        s3.ShadowColor = System.Drawing.Color.Black;
                        s3.XValueType = ChartValueType.DateTime;
                        ac.Series.Add(s3);
                    }
                    ac.Series["PkHrRain"].Points.Clear();

                    for (cnt = 0; cnt < RainRecs; cnt++)
                    {
                        ac.Series["PkHrRain"].Points.AddXY(XValues3[cnt], PeakHrlyRain[cnt]);
                    }
                }
                else
                {
                    if (ac.Series.FindByName("PkHrRain") != null) { ac.Series.Remove(ac.Series.FindByName("PkHrRain")); }
                }
            }
            else
            {
                if (ac.Series.FindByName("Rain") != null) { ac.Series.Remove(ac.Series.FindByName("Rain")); }
                if (ac.Series.FindByName("PkHrRain") != null) { ac.Series.Remove(ac.Series.FindByName("PkHrRain")); }
            }
            #endregion

            #endregion

            #region " Axis Settings "

            // Minor ticks are offset in days from the axis minimum, and GetIntervalOffset moves
            // them back to midnight.
            mAreaObs.AxisX.MinorTickMark.IntervalOffsetType = DateTimeIntervalType.Days;
            mAreaObs.AxisX.IsMarginVisible = false;
            // This first pass uses the major grid interval as it stands before rescaling; the same
            // two lines run again after the final recalculation.
            mAreaObs.AxisX.MinorTickMark.Interval = GetInterval(mAreaObs.AxisX.MajorGrid.Interval, mAreaObs.AxisX.MajorGrid.IntervalType);
            mAreaObs.AxisX.MinorTickMark.IntervalOffset = GetIntervalOffset(mAreaObs.AxisX.MinorTickMark.Interval, mAreaObs.AxisX.Minimum);

            if (MaxYValue_Q != 0 && PlotType == "Flowrate") mAreaObs.AxisY.Maximum = Math.Max(MaxYValue_Q, dMaxDatasetModel);
            if (MaxYValue_V != 0 && PlotType == "Velocity") mAreaObs.AxisY.Maximum = Math.Max(MaxYValue_V, dMaxDatasetModel);
            if (MaxYValue_D != 0 && PlotType == "Depth") mAreaObs.AxisY.Maximum = Math.Max(MaxYValue_D, dMaxDatasetModel);

            if (!MinYValue.Equals(0)) mAreaObs.AxisY.Minimum = MinYValue;

            if (!MajorIncrement.Equals(0))
            {
                mAreaObs.AxisY.MajorGrid.Interval = MajorIncrement;
                mAreaObs.AxisY.LabelStyle.Interval = MajorIncrement;
                mAreaObs.AxisY.MajorTickMark.Interval = MajorIncrement;
            }

            if (!MinorIncrement.Equals(0))
            {
                mAreaObs.AxisY.MinorGrid.Interval = MinorIncrement;
                mAreaObs.AxisY.LabelStyle.Interval = MinorIncrement;
                mAreaObs.AxisY.MinorTickMark.Interval = MinorIncrement;
            }

            //Axis for Rain
            if (MaxYValue_Rain != 0)
            {
                double dV = Math.Max(MaxYValue_Rain, MajorIncrement_Rain);
                mAreaRain.AxisY.Maximum = dV;
            }

            if (!MajorIncrement_Rain.Equals(0))
            {
                mAreaRain.AxisY.MajorGrid.Interval = MajorIncrement_Rain;
                mAreaRain.AxisY.LabelStyle.Interval = MajorIncrement_Rain;
                mAreaRain.AxisY.MajorTickMark.Interval = MajorIncrement_Rain;
            }

            // The main area is recalculated first so its X limits exist. Those limits are copied
            // to the rain area so both panels cover the same time span, and then the main area is
            // recalculated again.
            mAreaObs.RecalculateAxesScale();
            mAreaRain.RecalculateAxesScale();

            mAreaRain.AxisX.Minimum = mAreaObs.AxisX.Minimum;
            mAreaRain.AxisX.Maximum = mAreaObs.AxisX.Maximum;
            mAreaObs.RecalculateAxesScale();

            // With no X data the copied maximum is 0, so the rain minimum is set to 0 as well to
            // keep it from exceeding the maximum. Any rescale error is shown rather than stopping
            // the export.
            if (mAreaRain.AxisX.Maximum == 0) mAreaRain.AxisX.Minimum = 0;
            try
            { 
                mAreaRain.RecalculateAxesScale(); 
            } 
            catch(Exception es) 
            { 
                MessageBox.Show(es.Message, "Error"); 
            }

            mAreaObs.AxisX.MinorTickMark.LineWidth = 1;
            mAreaObs.AxisX.MinorTickMark.Size = -1;
            mAreaObs.AxisX.MinorTickMark.Enabled = true;
            mAreaObs.AxisX.MajorGrid.LineWidth = -1;
            mAreaObs.AxisY.MajorGrid.LineWidth = -1;

            // Labels show weekday and date, plus the hour when the major interval is under 24
            // hours.
            mAreaObs.AxisX.LabelStyle.Format = GetAxisXLabelStyleFormat(mAreaObs.AxisX.MajorGrid.Interval, mAreaObs.AxisX.MajorGrid.IntervalType);

            mAreaObs.AxisX.IsMarginVisible = false;
            mAreaObs.AxisX.MinorTickMark.Interval = GetInterval(mAreaObs.AxisX.MajorGrid.Interval, mAreaObs.AxisX.MajorGrid.IntervalType);
            mAreaObs.AxisX.MinorTickMark.IntervalOffset = GetIntervalOffset(mAreaObs.AxisX.MinorTickMark.Interval, mAreaObs.AxisX.Minimum);
            mAreaObs.RecalculateAxesScale();

            // Zooming, selection cursors and scroll bars are enabled on the main area for the
            // user.
            mAreaObs.AxisX.ScaleView.Zoomable = true;

            mAreaObs.CursorX.IsUserEnabled = true;
            mAreaObs.CursorX.IsUserSelectionEnabled = true;
            mAreaObs.CursorY.IsUserEnabled = true;
            mAreaObs.CursorY.IsUserSelectionEnabled = true;
            mAreaObs.CursorY.AutoScroll = true;
            mAreaObs.CursorX.AutoScroll = true;

            mAreaObs.AxisX.ScrollBar.Enabled = true;
            mAreaObs.AxisY.ScrollBar.Enabled = true;
            
            mAreaRain.AxisX.IsMarginVisible = false;
            // The rain X range is copied again after the main area's last recalculation so both
            // stay aligned.
            mAreaRain.AxisX.Minimum = mAreaObs.AxisX.Minimum;
            mAreaRain.AxisX.Maximum = mAreaObs.AxisX.Maximum;

            #endregion

            #region " Image Export "

            // Invalidate, Update and DoEvents repaint the on-screen chart and handle pending
            // window messages before the image is saved.
            ac.Invalidate();
            ac.Update();
            Application.DoEvents();

            //To save plots in scratch directory

            string cs2 = "";
            if (PlotSequence != "") cs2 = PlotSequence + "_";

            // The scratch folder is re-read from the registry Options key on each export and
            // stored in Global.PathScratchDir.
            Global.PathScratchDir = RegistryHelper.GetSetting("Options", "ScratchDir", null);

            // Name pattern is [sequence_]gage_storm_code.format, for example "G1_S1_3Flo.png". The
            // same gage, storm and plot type in one sequence write to the same file.
            string strPltFile = Global.PathScratchDir + "\\" + cs2 + GTitle[0] + "_" + GTitle[1] + "_" + YCaption.Substring(0, 4) + "." + ImageFormat;

            // Only png, tiff and jpeg are saved; any other format saves nothing, but a name is
            // still returned.
            switch (ImageFormat)
            {
                case "png":
                    ac.SaveImage(strPltFile, ChartImageFormat.Png);
                    break;

                case "tiff":
                    ac.SaveImage(strPltFile, ChartImageFormat.Tiff);
                    break;

                case "jpeg":
                    ac.SaveImage(strPltFile, ChartImageFormat.Jpeg);
                    break;
            }

            // The caller gets the bare name, without folder or extension.
            strPlotFileName = Path.GetFileNameWithoutExtension(strPltFile);
            #endregion

            return strPlotFileName;
        }
        #endregion

        #region " Private - Private Subroutines "

        /// <summary>
        /// Nash–Sutcliffe efficiency: 1 minus the squared error over the squared deviations of the
        /// observations from their mean. The mean uses every observed value, while the sums stop at
        /// the shorter array. Observed 1, 2, 3 and simulated 1, 2, 4 give mean 2, SSE 1, SSO 2 and
        /// a result of 0.5. Empty or constant observations divide by zero and yield NaN or an
        /// infinity.
        /// </summary>
        private double NSE(double[] ObsVals, double[] SimVals)
        {
            double NSE;
            double SSE = 0.0f;
            double SSO = 0.0f;
            double Omean = 0.0f;

            for (int counter = 0; counter < ObsVals.Length; counter++)
            {
                Omean = Omean + ObsVals[counter];
            }

            Omean = Omean / ObsVals.Length;
            int SimArraySize = Math.Min(ObsVals.Length, SimVals.Length);

            for (int counter = 0; counter < SimArraySize; counter++)
            {
                SSE = SSE + Math.Pow(ObsVals[counter] - SimVals[counter], 2);
                SSO = SSO + Math.Pow(ObsVals[counter] - Omean, 2);
            }

            NSE = 1 - SSE / SSO;
            return NSE;
        }

        /// <summary>
        /// Picks the minor tick spacing from the major grid interval. A Days interval of 10 returns
        /// 12/24 (half a day), and anything above 71 returns 7. Weeks intervals start at 1/7 and
        /// step up to 7, and every other interval type gets 1/24.
        /// </summary>
        private double GetInterval(double dInterval, DateTimeIntervalType dtType)
        {
            double interval = 1 / 24.0;

            if (dtType == DateTimeIntervalType.Days)
            {
                if (dInterval > 1) interval = 4 / 24.0;
                if (dInterval > 3) interval = 8 / 24.0;
                if (dInterval > 7) interval = 12 / 24.0;
                if (dInterval > 14) interval = 24 / 24.0;
                if (dInterval > 21) interval = 2;
                if (dInterval > 31) interval = 3;
                if (dInterval > 41) interval = 4;
                if (dInterval > 51) interval = 5;
                if (dInterval > 61) interval = 6;
                if (dInterval > 71) interval = 7;
            }
            else if (dtType == DateTimeIntervalType.Weeks)
            {
                interval = 1.0 / 7.0;

                if (dInterval > 1) interval = 1;
                if (dInterval > 2) interval = 3;
                if (dInterval > 3) interval = 4;
                if (dInterval > 4) interval = 5;
                if (dInterval > 5) interval = 6;
                if (dInterval > 6) interval = 7;
            }

            return interval;
        }

        /// <summary>
        /// Returns the negative fraction that moves ticks back to midnight of the first day: a
        /// minimum of 45000.25 (6 AM) gives -0.25.
        /// </summary>
        private double GetIntervalOffset(double dInterval, double dMinVal)
        {
            return Math.Floor(dMinVal) - dMinVal;
        }

        /// <summary>
        /// Uses the hourly label format only for Hours intervals below 24; every other case shows
        /// weekday and date.
        /// </summary>
        private string GetAxisXLabelStyleFormat(double dInterval, DateTimeIntervalType dtType)
        {
            string sFormat = "ddd, MM/dd/yy";
            if (dtType == DateTimeIntervalType.Hours)
            {
                if (dInterval < 24)
                    sFormat = "ddd, MM/dd/yy h tt";
            }

            return sFormat;
        }

        /// <summary>
        /// Sets decimal places from the size of an interval below 1: 0.25 gives F1 and 0.05 gives
        /// F2, while 0, 1 and larger values give F0.
        /// </summary>
        private string GetAxisYLabelStyleFormat(double dInterval)
        {
            string fg = "F0"; //default label format - no decimal places

            if (dInterval != 0 && Math.Abs(dInterval) < 1.0)
            {
                //Get Significant digits from decimal to the right of decimal point
                int numDigs = Convert.ToInt32(Math.Round(Math.Abs(Math.Log10(Math.Abs(dInterval)) - 0.4999), 0));
                fg = "F" + (numDigs).ToString();
            }

            return fg;
        }

        private Color pltColorGenerator(int pltCnt)
        {
            switch (pltCnt)
            {
                case 0:
                    return Color.FromName("Blue");
                case 1:
                    return Color.FromName("Green");
                case 2:
                    return Color.FromName("Purple");
                case 3:
                    return Color.FromName("Orange");
                default:
                    return Color.FromName("Black");
            }
        }

        /// <summary>
        /// Rounds to a number of significant digits. For 1234.5 with 2 digits the exponent is -(4 -
        /// 2) = -2, so the value is divided by 100, rounded to 12 and scaled back to 1200. For
        /// 0.012345 the truncated exponent term is 0, so it rounds to 2 decimals and gives 0.01.
        /// Zero returns at once, before the logarithm runs.
        /// </summary>
        private double SigDigits(double my_num, int digits)
        {

            if (my_num == 0.0f)
            {
                return 0.0f;
            }
            else
            {
                int my_exp = -(Convert.ToInt16(Math.Truncate(Math.Log10(Math.Abs(my_num)) + 1)) - digits);

                double my_my_num;
                if (my_exp > 0)
                {
                    my_my_num = Math.Round(my_num, my_exp);
                }
                else
                {
                    my_my_num = Math.Round(my_num / Math.Pow(10.0f, -my_exp)) * Math.Pow(10.0f, -my_exp);
                }

                return my_my_num;
            }
        }

        //Convert pressure in psi to HGL (ft of H2O)
        private double Psi2HGL(double Pressure, double DatumFt)
        {
            double HGL;

            // Multiplying by 144 turns psi into pounds per square foot, and 30.48³/453.59237
            // (about 62.43) is water's weight in pounds per cubic foot, so 1 psi is about 2.31 ft.
            // 10 psi on a 100 ft datum gives about 123.07.
            HGL = ((Pressure * 144) / (Math.Pow(30.48, 3) / 453.59237)) + DatumFt;

            return HGL;
        }

        /// <summary>
        /// Builds the daily peak-hour rain series. Values are grouped by consecutive runs sharing
        /// the same day of month. Within each run, a sliding queue sums consecutive values, and the
        /// largest sum is written to every index of that run. The caller's RainValues array is
        /// changed in place to hold each run's daily total, so the plotted rain columns show daily
        /// totals afterwards. Dates and RainValues must have equal length; empty arrays give an
        /// empty result.
        /// </summary>
        private double[] GetDailyPkHrRainData(double[] Dates, double[] RainValues)
        {
            double IntervalFactor = 1 / 288.0; //5 min i.e. 1/12 of an hour

            int dataHours = (int) Math.Round((1.0 / IntervalFactor));
            // The window length is counted in readings, not clock time, so it spans one hour only
            // when readings are 5 minutes apart.
            int dataIntervals = Convert.ToInt32(12 * 1);

            double[] pkHrValues = new double[RainValues.Length];
            if (RainValues.Length == 0) return pkHrValues;

            // Days are told apart by day of month only, so a new run starts whenever Day changes
            // between neighboring readings. Day 1 values 0.1, 0.2 and 0.3 followed by a day 2
            // value of 0.4 give peaks 0.6, 0.6, 0.6 and 0.4, and the same numbers as daily totals
            // in RainValues.
            DateTime prevDateTime = DateTime.FromOADate(Dates[0]);
            int prev_dt = prevDateTime.Day;
            double pkHrVal = RainValues[0];
            double newVal = pkHrVal;
            int sIdx = 0;

            for (int dataIdx = 1; dataIdx < RainValues.Length; dataIdx++)
            {
                double dData = RainValues[dataIdx];
                DateTime curDate = DateTime.FromOADate(Dates[dataIdx]);
                int cur_dt = curDate.Day;
                if (cur_dt == prev_dt)
                {
                    newVal += dData;
                }
                else
                {
                    double max_value = 0.0;
                    var queue = new Queue<double>();

                    // Each value is enqueued before its slot is overwritten with the daily total,
                    // so the window always sums the original readings; swapping the two steps
                    // would sum totals instead.
                    for (int iIdx = sIdx; iIdx < dataIdx; iIdx++)
                    {
                        // The count check runs before Enqueue, so the queue never holds more than
                        // dataIntervals values, one hour of readings.
                        if (queue.Count >= dataIntervals) queue.Dequeue();
                        queue.Enqueue(RainValues[iIdx]);
                        if (queue.Sum() > max_value) max_value = queue.Sum();

                        RainValues[iIdx] = newVal;
                    }

                    for (int iIdx = sIdx; iIdx < dataIdx; iIdx++)
                    {
                        pkHrValues[iIdx] = max_value;
                    }

                    // The new day's running total starts with the reading that ended the old day.
                    newVal = dData;
                    prev_dt = cur_dt;
                    sIdx = dataIdx; //reset start
                }
            }

            // The last run has no following day to close it, so it is handled here; with non-empty
            // input this always runs.
            if (sIdx < RainValues.Length)
            {
                double max_value = 0.0;
                var queue = new Queue<double>();

                for (int iIdx = sIdx; iIdx < RainValues.Length; iIdx++)
                {
                    if (queue.Count >= dataIntervals) queue.Dequeue();
                    queue.Enqueue(RainValues[iIdx]);
                    if (queue.Sum() > max_value) max_value = queue.Sum();

                    RainValues[iIdx] = newVal;
                }

                for (int iIdx = sIdx; iIdx < RainValues.Length; iIdx++)
                {
                    pkHrValues[iIdx] = max_value;
                }
            }

            return pkHrValues;
        }

        /// <summary>
        /// Uses the same grouping and window as the overload above, but takes dates from dtRainData
        /// rows by index. dtRainData must be loaded with at least as many rows as RainValues, and
        /// with at least one row, since row 0 is read without a length check.
        /// </summary>
        private double[] GetDailyPkHrRainData(double[] RainValues)
        {
            double IntervalFactor = 1 / 288.0; //5 min i.e. 1/12 of an hour

            int dataHours = (int)Math.Round((1.0 / IntervalFactor));
            int dataIntervals = Convert.ToInt32(12*1);

            double[] pkHrValues = new double[RainValues.Length];

            DateTime prevDateTime = Convert.ToDateTime(dtRainData.Rows[0]["DateTime"].ToString());
            int prev_dt = prevDateTime.Day;
            double pkHrVal = RainValues[0];
            double newVal = pkHrVal;
            int sIdx = 0;

            for (int dataIdx = 1; dataIdx < RainValues.Length; dataIdx++)
            {
                double dData = RainValues[dataIdx];
                DateTime curDate = Convert.ToDateTime(dtRainData.Rows[dataIdx]["DateTime"].ToString());
                int cur_dt = curDate.Day;
                if (cur_dt == prev_dt)
                {
                    newVal += dData;
                }
                else
                {
                    double max_value = 0.0;
                    var queue = new Queue<double>();

                    for (int iIdx = sIdx; iIdx < dataIdx; iIdx++)
                    {
                        if (queue.Count >= dataIntervals) queue.Dequeue();
                        queue.Enqueue(RainValues[iIdx]);
                        if (queue.Sum() > max_value) max_value = queue.Sum();

                        RainValues[iIdx] = newVal;
                    }

                    for (int iIdx = sIdx; iIdx < dataIdx; iIdx++)
                    {
                        pkHrValues[iIdx] = max_value;
                    }

                    newVal = dData;
                    prev_dt = cur_dt;
                    sIdx = dataIdx; //reset start
                }
            }

            if (sIdx < RainValues.Length)
            { 
                double max_value = 0.0;
                var queue = new Queue<double>();

                for (int iIdx = sIdx; iIdx < RainValues.Length; iIdx++)
                {
                    if (queue.Count >= dataIntervals) queue.Dequeue();
                    queue.Enqueue(RainValues[iIdx]);
                    if (queue.Sum() > max_value) max_value = queue.Sum();

                    RainValues[iIdx] =  newVal;
                }

                for (int iIdx = sIdx; iIdx < RainValues.Length; iIdx++)
                {
                    pkHrValues[iIdx] =  max_value;
                }
            }

            return pkHrValues;
        }

        /// <summary>
        /// Reads the Inches column of dtRainData. With IsCumulative each entry adds the previous
        /// total; otherwise values are copied as they are. Empty data gives an empty array.
        /// </summary>
        private double[] GetRainData(Boolean IsCumulative)
        {
            int iSize = dtRainData.Rows.Count;
            Double[] dData = new Double[iSize];

            if (iSize != 0)
            {
                dData[0] = Convert.ToDouble(dtRainData.Rows[0]["Inches"].ToString());
                for (int i = 0; i < iSize - 1; i++)
                {
                    if (IsCumulative)
                        dData[i + 1] = dData[i] + Convert.ToDouble(dtRainData.Rows[i + 1]["Inches"].ToString());
                    else
                        dData[i + 1] = Convert.ToDouble(dtRainData.Rows[i + 1]["Inches"].ToString());
                }
            }
            return dData;
        }
        #endregion

        #region " Plot Units Save, Retrieval and Conversion "

        /// <summary>
        /// Passes straight through to the query object's unit-definition read.
        /// </summary>
        public DataTable GetUnits()
        {
            return objSWMMQuery.GetUnitDefinition();
        }

        /// <summary>
        /// Inserts the unit choices when no unit-definition row exists yet and updates them
        /// otherwise. Either way it leaves StrSWMMTableName set to the unit table for later reads
        /// on the shared query object.
        /// </summary>
        public void SaveUnits(Dictionary<string, string> dictionaryUnits)
        {
            dtUnitDef = new DataTable();
            dtUnitDef = objSWMMQuery.GetUnitDefinition();

            if (dtUnitDef.Rows.Count == 0)
            {
                objSWMMQuery.StrSWMMTableName = Global.SWMMPlotUnitDefinition;
                objSWMMQuery.DictionaryParams = dictionaryUnits;
                int iRes2 = objSWMMQuery.InsertUnitDefinition();
            }
            else
            {
                objSWMMQuery.StrSWMMTableName = Global.SWMMPlotUnitDefinition;
                objSWMMQuery.DictionaryParams = dictionaryUnits;
                int iRes2 = objSWMMQuery.UpdateUnitDefinition();
            }
        }

        /// <summary>
        /// Get the conversion factor for gage data of a plot type
        /// </summary>
        /// <param name="PlotType">Plot type - Flowrate, Velocity, Depth</param>
        /// <param name="ParamUnits" >Hydrograph units</param>
        /// <returns>Conversion factor</returns>
        private double GetConvertedUnits(string PlotType, string ParamUnits)
        {
            double dConvFactor = 1.0;
            dtUnitDef = new DataTable();

            dtUnitDef = objSWMMQuery.GetUnitDefinition();

            // Only the first unit-definition row is used, and with none the factor stays 1.0.
            // Depth and HGL convert the gage depth unit to feet, Flowrate converts the gage flow
            // unit to the requested plot unit, and Velocity converts the gage velocity unit to
            // fps.
            if (dtUnitDef.Rows.Count != 0)
            {
                switch (PlotType)
                {
                    case " Depth":
                    case "Depth":
                    case "HGL":
                        {
                            // All three CSUnitDefinition settings are assigned before each
                            // ConvertUnit call, because CreateTSPlot's flow cases assign the same
                            // settings with other values.
                            CSUnitDefinition.OpUnit = "feet";
                            CSUnitDefinition.IpUnit = dtUnitDef.Rows[0]["GageDepth"].ToString();
                            CSUnitDefinition.PlotType = PlotType;
                            dConvFactor = CSUnitDefinition.ConvertUnit();
                            break;
                        }
                    case "Flowrate":
                        {
                            CSUnitDefinition.OpUnit = ParamUnits;
                            CSUnitDefinition.IpUnit = dtUnitDef.Rows[0]["GageFlow"].ToString();
                            CSUnitDefinition.PlotType = PlotType;
                            dConvFactor = CSUnitDefinition.ConvertUnit();
                            break;
                        }
                    case "Velocity":
                        {
                            CSUnitDefinition.OpUnit = "fps";
                            CSUnitDefinition.IpUnit = dtUnitDef.Rows[0]["GageVelocity"].ToString();
                            CSUnitDefinition.PlotType = PlotType;
                            dConvFactor = CSUnitDefinition.ConvertUnit();
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }
            return dConvFactor;
        }
        #endregion
    }
}

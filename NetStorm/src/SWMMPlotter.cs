/*
 * Builds a time-series chart that compares modeled SWMM hydrograph results with observed gage
 * readings for one storm. It can add a rainfall panel, and it saves the chart as an image.
 * CreateTSPlot pulls gage, storm, model and observed rows through the shared objSWMMQuery and
 * converts them into OA-date/value arrays plus header text. It then hands them to
 * GraphStuffMSChart, which fills named series in the "Default" and "ChartAreaRain" chart areas,
 * applies the axis override properties, writes the image to the scratch directory and returns its
 * name. Smaller helpers compute NSE, tick spacing, label formats, daily peak-hour rain and unit
 * factors. The axis properties, PlotSequence, ElementType and ObjExcelExp are read during
 * plotting, so set them before calling CreateTSPlot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using NetStorm.DataAccessLayer;

namespace NetStorm
{
	/// <summary>
	/// Keeps settings between calls: the axis override properties are read on every plot, imc
	/// counts the plots made by this instance, and dtRainData keeps the last gage rain table for
	/// the rain helpers.
	/// </summary>
	public class SWMMPlotter
	{
		/// <summary>
		/// Shared query object. Each Get call reads the table name, gage, storm and time-window
		/// properties set on it beforehand, so the order of assignments in CreateTSPlot matters.
		/// </summary>
		public SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();
		public ToolStripLabel toolStripLbl;
		/// <summary>
		/// Holds the rain rows from the latest gage-based rain query; GetRainData and the
		/// one-argument GetDailyPkHrRainData read it by row index.
		/// </summary>
		private DataTable dtRainData = new DataTable();
		private DateTime maxXValue, minXValue;
		/// <summary>
		/// Axis overrides applied by GraphStuffMSChart, where zero means keep the chart's automatic
		/// setting. The _Q, _V and _D maxima apply only to "Flowrate", "Velocity" and "Depth"
		/// plots.
		/// </summary>
		private double maxYValue_Q, maxYValue_V, maxYValue_D, minYValue, majorIncrement, minorIncrement;
		/// <summary>
		/// Rain-panel overrides; zero here also means automatic.
		/// </summary>
		private double maxYValue_Rain, majorIncrement_Rain;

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

		/// <summary>
		/// plotSequence, when not empty, prefixes the saved image name. elementType feeds the
		/// header's Simulated text and supplies the first three letters of the export plot name.
		/// </summary>
		string plotSequence, elementType;
		int imc;
		public bool boCreateImportTable, boInsertImportTable, boCreateJunctionImportTable, boInsertJunctionImportTable;
		ExcelExport objExcelExp;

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

		bool IsRainPlot;

		/// <summary>
		/// Gathers everything for one plot and returns the saved image's file name without
		/// extension. "HGL" and "Depth" read junction rows, while " Depth" (leading space),
		/// "Velocity" and "Flowrate" read conduit rows. iStorm is a position in the storms list.
		/// The gage query must return at least one row, since its first row is read without checks.
		/// </summary>
		public string CreateTSPlot(System.Windows.Forms.DataVisualization.Charting.Chart ac, string sGage, string sPlotType, int iStorm, string sModelID, string sParamUnits, bool boIsRainPlot, bool boShowStats, bool boSmoothGage, bool boSmoothModel, bool boShowCrown, bool boShowSediment, bool boWkndLine, bool boDailyPkHr, string sImageFormat, ToolStripLabel toolStripLbl, string sCatchmentID, string strRainUnit)
		{
			IsRainPlot = boIsRainPlot;
			char MODELED = 'm';
			char OBSERVED = 'o';
			// Header slots passed on as GTitle: 0 gage, 1 storm, 2 statistics text, 3 second
			// result file, 4 observed gage label, 5 result file names, 6 graph header text.
			string[] SWMMResultHeader = new string[7] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};

			string strRainFilename = string.Empty;

			// The smoothed tables replace the raw ones when the matching smoothing flag is set.
			string GageTable = boSmoothGage == true ? Global.SWMMTable_GageSmooth : Global.SWMMTableGageData;
			string ConduitTable = boSmoothModel == true ? Global.SWMMTable_ConduitSmooth : Global.SWMMTableConduitHydrographs;
			string JunctionTable = boSmoothModel == true ? Global.SWMMTable_JunctionSmooth : Global.SWMMTableJunctionHydrographs;

			// On SQL Server the gage "table name" becomes a join fragment with the gage list on
			// GageID, so GetGageData receives a FROM expression rather than a bare table name.
			if (Global.UsingSQLServer)
			{
				if (boSmoothGage)
				{
					GageTable = Global.SWMMTable_GageSmooth;
					GageTable = GageTable + " INNER JOIN " + Global.SWMMTableGages;
					GageTable += " ON ";
					GageTable = GageTable + Global.SWMMTable_GageSmooth + ".GageID = ";
					GageTable = GageTable + Global.SWMMTableGages + ".GageID ";
				}
				else
				{
					GageTable = Global.SWMMTableGageData;
					GageTable = GageTable + " INNER JOIN " + Global.SWMMTableGages;
					GageTable += " ON ";
					GageTable = GageTable + Global.SWMMTableGageData + ".GageID = ";
					GageTable = GageTable + Global.SWMMTableGages + ".GageID ";
				}
			}

			//Get Gage Data From the Summary Table Based on SelectedGage
			System.Data.DataTable dtGages = new DataTable();

			// Filters the gage list to sGage. Row 0 of the result supplies the offset, conduit and
			// sediment depths, rain gage and header settings used below.
			objSWMMQuery.StrSWMMTableName = Global.SWMMTableGages;
			objSWMMQuery.Gageid = sGage;
			dtGages = objSWMMQuery.GetGagesByIDs();

			//Get Storms Order By GageRecID
			DataTable dtStorm = new DataTable();
			objSWMMQuery.StrSWMMTableName = "Storms";
			// iStorm indexes the returned order, not a storm ID. StormStart and StormEnd from the
			// same row bound every later query.
			dtStorm = objSWMMQuery.GetStormsToPlot();

			//Get Storm from Report Table
			objSWMMQuery.Storm = dtStorm.Rows[iStorm]["Storm"].ToString();

			//Set Hydrograph Query based on Plot Type
			string strQueryResult = string.Empty;
			string strQueryResultFileName = string.Empty;
			// Doubles single quotes so the model ID can sit inside the SQL string literal of the
			// inline queries below.
			string strModelIDSql = sModelID == null ? null : sModelID.Replace("'", "''");
			// " Depth" with a leading space is its own plot type and reads conduit depths, while
			// "Depth" reads junction depths. The same split recurs in every switch below.
			switch (sPlotType)
			{
				case "HGL":
				case "Depth":
					strQueryResult = " SELECT * FROM " + JunctionTable + " WHERE Junction='" + strModelIDSql;
					strQueryResultFileName = " SELECT FileName FROM " + JunctionTable + " WHERE Junction='" + strModelIDSql;

					// On SQL Server, SQLServerAccess builds the query text from the raw, unquoted
					// model ID.
					if (Global.UsingSQLServer)
					{
						strQueryResult = SQLServerAccess.GetHydrographDataQuery("Junction", JunctionTable, sModelID);
						strQueryResultFileName = SQLServerAccess.GetNumberOfFilesQuery("Junction", JunctionTable, sModelID);
					}

					break;
				case " Depth":
				case "Velocity":
				case "Flowrate":
					strQueryResult = " SELECT * FROM " + ConduitTable + " WHERE Conduit='" + strModelIDSql;
					strQueryResultFileName = " SELECT FileName FROM " + ConduitTable + " WHERE Conduit='" + strModelIDSql;

					if (Global.UsingSQLServer)
					{
						strQueryResult = SQLServerAccess.GetHydrographDataQuery("Conduit", ConduitTable, sModelID);
						strQueryResultFileName = SQLServerAccess.GetNumberOfFilesQuery("Conduit", ConduitTable, sModelID);
					}
					break;
			};

			//Get Results Data for time Series Plot From the Files View
			objSWMMQuery.StormStart = dtStorm.Rows[iStorm]["StormStart"].ToString();
			objSWMMQuery.StormEnd = dtStorm.Rows[iStorm]["StormEnd"].ToString();
			objSWMMQuery.Query = strQueryResult;
			// Returns one row per modeled time step across all result files, with DayTime,
			// FileName and the plotted value column.
			DataTable dtFiles = objSWMMQuery.GetHydroData();

			int ModelRecs = dtFiles.Rows.Count;


			// Get Number of Files
			objSWMMQuery.Query = strQueryResultFileName;
			DataTable dtNumberofFiles = objSWMMQuery.GetHydroDataNumberOfFiles();

			int numfiles = dtNumberofFiles.Rows.Count;


			// Joins the file names with "; " by prepending each one, so files A, B, C read "C; B;
			// A".
			SWMMResultHeader[5] = "";
			string strDelimiter = "";
			for (int i = 0; i < numfiles; i++)
			{
				SWMMResultHeader[5] = dtNumberofFiles.Rows[i]["FileName"].ToString() + strDelimiter + SWMMResultHeader[5];
				strDelimiter = "; ";
			}

			//Get Observed Gage Data for time Series Plot
			DataTable dtObservedGageData = new DataTable();
			objSWMMQuery.StrSWMMTableName = GageTable;
			// Observed readings for the gage over the storm window, taken from the raw or smoothed
			// table (joined on SQL Server) chosen above.
			dtObservedGageData = objSWMMQuery.GetGageData();

			int GageRecs = dtObservedGageData.Rows.Count;

			// Sizes the arrays for whichever of the modeled and observed series is longer.
			int cntd = Math.Max(ModelRecs, GageRecs);

			long n = Math.Max(ModelRecs, GageRecs);

			double[,] depth = new double[cntd, 4];
			double[] YValues1 = new double[ModelRecs];
			double[] XValues1 = new double[ModelRecs];
			double[] XValues2 = new double[ModelRecs];
			double[] YValues2 = new double[ModelRecs];
			string[] strModelResultFileName = new string[ModelRecs];
			string[] strModelResultLegendName = new string[ModelRecs];
			double[] YValues3 = new double[GageRecs];
			double[] XValues3 = new double[GageRecs];
			double[] EntireValues = new double[ModelRecs];

			double[] YValues4 = new double[GageRecs];
			double[] XValues4 = new double[GageRecs];

			double[] ConduitDepth = new double[n];
			double[] SedimentDepth = new double[n];

			int RainRecs = 0;
			bool boIsInchPerHour = false;
			if (strRainUnit == "in/hr")
			{
				boIsInchPerHour = true;
			}
			else
			{
				boIsInchPerHour = false;
			}
			double[] PeakHrlyRain = new double[0];
			// Rain comes from one of two sources. With an empty catchment ID it is the gage's rain
			// gage rows in the database; otherwise it is Catchment.txt beside the report database.
			// sCatchmentID must not be null.
			if (boIsRainPlot)
			{
				if (sCatchmentID.Length < 1) {
					objSWMMQuery.RainGagenum = dtGages.Rows[0]["RainGagenum"].ToString();
					objSWMMQuery.StrSWMMTableName = Global.SWMMTableRainData;
					double Factor = 1;
					if (boIsInchPerHour)
					{
						// For in/hr the query receives 60 divided by the gage's RainInterval, so
						// an interval of 15 gives 4; for other units the factor stays 1.
						Factor = 60 / Convert.ToDouble(dtGages.Rows[0]["RainInterval"].ToString());
					}
					dtRainData = objSWMMQuery.GetRainData(Factor);

					if (dtRainData == null || dtRainData.Rows.Count == 0)
					{
						RainRecs = 0;
						XValues3 = new double[0];
						YValues3 = new double[0];
					}
					else
					{
						RainRecs = dtRainData.Rows.Count;
						XValues3 = new double[RainRecs];
						YValues3 = new double[RainRecs];
						bool IsCumulative = Convert.ToBoolean(dtGages.Rows[0]["RainCumulative"]);
						// GetRainData reads dtRainData and keeps a running total when the gage is
						// flagged RainCumulative.
						YValues3 = GetRainData(IsCumulative);
					}
					for (int i = 0; i < RainRecs; i++)
					{
						XValues3[i] = Convert.ToDateTime(dtRainData.Rows[i]["DateTime"].ToString()).ToOADate();
					}
					// The peak-hour values share the rain timestamps. GetDailyPkHrRainData also
					// overwrites YValues3 in place with daily totals, so the Rain series then
					// shows those totals.
					if (boDailyPkHr)
					{
						PeakHrlyRain = GetDailyPkHrRainData(XValues3, YValues3);
					}
				}
				else
				{
					strRainFilename = Global.DB_SWMMReport;
					strRainFilename = Path.GetDirectoryName(strRainFilename);
					strRainFilename = Path.Combine(strRainFilename, "Catchment.txt");
					// When the file is missing, RainRecs stays zero and the rain panel is hidden.
					if (File.Exists(strRainFilename))
					{
						List<string> dataLines = new List<string>();
						List<DateTime> binDates = new List<DateTime>();
						List<double> binInches = new List<double>();

						StreamReader sr = new StreamReader(strRainFilename);
						DateTime start = Convert.ToDateTime(objSWMMQuery.StormStart);
						DateTime end = Convert.ToDateTime(objSWMMQuery.StormEnd);
						bool Done;
						Done = false;
						// Reads whitespace-separated lines of catchment ID, date, time and value.
						// Reading stops at end of file, a blank line, a line with fewer than four
						// fields, or the first matching record after StormEnd. Records for other
						// catchments and those before StormStart are skipped.
						while (!Done) { 
							if (sr.EndOfStream == true)
							{
								Done = true;
							} 
							else
							{
								string line = sr.ReadLine();
								if (line.Trim().Length < 1)
								{
									Done = true;
								} else
								{
									string[] values = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
									if (values.Length < 4)
									{
										Done = true;
									} else  if (values[0].Trim() == sCatchmentID)
									{
										string strDT = values[1].Trim() + " " + values[2].Trim();
										try
										{
											DateTime currentDT = Convert.ToDateTime(strDT);
											if (currentDT > end)
											{
												Done = true;
											} else if (currentDT >= start)
											{
												binDates.Add(currentDT);
												double inches = 0;
												// An unparsable value still keeps its timestamp and
												// is plotted as zero rain.
												try
												{
													inches = Convert.ToDouble(values[3]);
												}
												catch
												{
													inches = 0;
												}
												binInches.Add(inches);
											}
										}
										catch (Exception ex)
										{
											// A bad date shows two message boxes and reading
											// continues with the next line.
											MessageBox.Show(ex.Message, "Error converting to datetime");
											MessageBox.Show("'" + strDT + "'", "Date string");
										}
									}
								}
							}
						}
						RainRecs = binDates.Count;
						XValues3 = new double[RainRecs];
						YValues3 = new double[RainRecs];
						for (int i = 0; i < RainRecs; i++)
						{
							XValues3[i] = binDates[i].ToOADate();
							YValues3[i] = binInches[i];
						}
						if (boDailyPkHr)
						{
							PeakHrlyRain = GetDailyPkHrRainData(XValues3, YValues3);
						}
					}
				}
			}

			double factor = 1;
			double flow_unit_offset = 0;

			// factor scales modeled values and flow_unit_offset shifts observed depths. Only the
			// mgd and gpm branches assign factor, so cfs leaves modeled flows unscaled.
			switch (sPlotType)
			{
				case "Flowrate":
					switch (sParamUnits)
					{
						case "cfs":
							System.Data.DataTable dtunitdef = objSWMMQuery.GetUnitDefinition();
							CSUnitDefinition.PlotType = "Flowrate";
							CSUnitDefinition.IpUnit = dtunitdef.Rows[0]["GageFlow"].ToString();
							CSUnitDefinition.OpUnit = "cfs";
							CSUnitDefinition.ConvertUnit();
							break;
						case "mgd":
							CSUnitDefinition.PlotType = "Flowrate";
							CSUnitDefinition.IpUnit = "cfs";
							CSUnitDefinition.OpUnit = "mgd";
							factor = CSUnitDefinition.ConvertUnit();
							break;
						case "gpm":
							CSUnitDefinition.PlotType = "Flowrate";
							CSUnitDefinition.IpUnit = "cfs";
							CSUnitDefinition.OpUnit = "gpm";
							factor = CSUnitDefinition.ConvertUnit();
							break;
					}
					break;
				case " Depth":
				case "Depth":
				case "HGL":
					// The gage Offset (blank counts as 0) is added to observed depths and serves
					// as the datum for HGL.
					flow_unit_offset = (string.IsNullOrEmpty(dtGages.Rows[0]["Offset"].ToString()) ? 0 : Convert.ToDouble(dtGages.Rows[0]["Offset"].ToString()));
					break;
			}

			double YMax1 = 0;
			double YTotal1 = 0;
			double Observed = 0;
			double ObservedMax = 0;


			// Builds the modeled arrays row by row; XValues1 and XValues2 receive the same OA
			// dates.
			for (int rowItr = 0; rowItr < dtFiles.Rows.Count; rowItr++)
			{
				// Runs only while both file-name slots are empty, which is the case when the
				// file-name query returned no rows. A FileName of "run1.out,run2.out" fills slot 5
				// with run1.out and slot 3 with run2.out, with directories stripped. A path error
				// leaves the names as split.
				if (string.IsNullOrEmpty(SWMMResultHeader[5]) && string.IsNullOrEmpty(SWMMResultHeader[3]))
				{
					string[] ModelResultFileName = new string[2];
					ModelResultFileName = dtFiles.Rows[rowItr]["FileName"].ToString().Split(',');
					SWMMResultHeader[5] = string.Empty;
					SWMMResultHeader[3] = string.Empty;
					if (ModelResultFileName.Length > 1)
					{
						SWMMResultHeader[5] = ModelResultFileName[0];
						SWMMResultHeader[3] = ModelResultFileName[1];
					}
					else if (ModelResultFileName.Length > 0)
					{
						SWMMResultHeader[5] = ModelResultFileName[0];
					}

					try
					{
						SWMMResultHeader[5] = Path.GetFileName(SWMMResultHeader[5]);
						SWMMResultHeader[3] = Path.GetFileName(SWMMResultHeader[3]);
					}
					catch
					{
					}
				}
				strModelResultFileName[rowItr] = dtFiles.Rows[rowItr]["FileName"].ToString();
				// Legend text uses a non-empty LegendName column and otherwise falls back to
				// FileName; the text before the first dot later names the series.
				if (dtFiles.Columns.Contains("LegendName"))
				{
					strModelResultLegendName[rowItr] = !String.IsNullOrEmpty(dtFiles.Rows[rowItr]["LegendName"].ToString()) ? dtFiles.Rows[rowItr]["LegendName"].ToString() : dtFiles.Rows[rowItr]["FileName"].ToString();
				}
				else
				{
					strModelResultLegendName[rowItr] = dtFiles.Rows[rowItr]["FileName"].ToString();
				}

				XValues1[rowItr] = Convert.ToDateTime(dtFiles.Rows[rowItr]["DayTime"].ToString()).ToOADate();
				XValues2[rowItr] = Convert.ToDateTime(dtFiles.Rows[rowItr]["DayTime"].ToString()).ToOADate();

				// Depth and HGL are plotted as stored. Other types read the column named after the
				// plot type and apply factor. Blank cells become 0.
				switch (sPlotType)
				{
					case " Depth":
					case "Depth":
						double Levelvalue = (string.IsNullOrEmpty(dtFiles.Rows[rowItr]["Depth"].ToString()) ? 0 : Convert.ToDouble(dtFiles.Rows[rowItr]["Depth"].ToString()));
						YValues2[rowItr] = Levelvalue;
						break;
					case "HGL":
						YValues2[rowItr] = (string.IsNullOrEmpty(dtFiles.Rows[rowItr]["Depth"].ToString()) ? 0 : Convert.ToDouble(dtFiles.Rows[rowItr]["Depth"].ToString()));
						break;
					default:
						YValues2[rowItr] = (string.IsNullOrEmpty(dtFiles.Rows[rowItr][sPlotType].ToString()) ? 0 : Convert.ToDouble(dtFiles.Rows[rowItr][sPlotType].ToString()) * factor);
						break;
				}
				// The running total and the peak feed the header's average and maximum.
				YTotal1 += YValues2[rowItr];

				if (YValues2[rowItr] > YMax1)
				{
					YMax1 = YValues2[rowItr];
				}
			}

			double dAveModeled = 0;
			if (dtFiles.Rows.Count > 0)
				dAveModeled = YTotal1 / dtFiles.Rows.Count;

			// Factor that converts the stored gage units to the plot units; it is 1 when no unit
			// definition row exists.
			double FullValue = GetConvertedUnits(sPlotType, sParamUnits);

			for (int rowItr = 0; rowItr < dtObservedGageData.Rows.Count; rowItr++)
			{
				XValues4[rowItr] = Convert.ToDateTime(dtObservedGageData.Rows[rowItr]["DateTime"].ToString()).ToOADate();

				double Levelvalue;

				// A zero level stays zero, so the offset is not added to empty readings. For
				// Depth, a level of 2.0 with FullValue 1 and offset 0.5 gives 2.5. HGL passes the
				// scaled level and the offset to Psi2HGL.
				switch (sPlotType)
				{
					case " Depth":
					case "Depth":
						Levelvalue = (string.IsNullOrEmpty(dtObservedGageData.Rows[rowItr]["Waterlevel"].ToString()) ? 0 : Convert.ToDouble(dtObservedGageData.Rows[rowItr]["Waterlevel"].ToString()));
						YValues4[rowItr] = (Levelvalue == 0 ? 0 : Levelvalue * FullValue + flow_unit_offset);
						break;
					case "HGL":
						Levelvalue = (string.IsNullOrEmpty(dtObservedGageData.Rows[rowItr]["Waterlevel"].ToString()) ? 0 : Convert.ToDouble(dtObservedGageData.Rows[rowItr]["Waterlevel"].ToString()));
						YValues4[rowItr] = (Levelvalue == 0 ? 0 : Psi2HGL(Levelvalue * FullValue, flow_unit_offset));
						break;
					case "Velocity":
						YValues4[rowItr] = (string.IsNullOrEmpty(dtObservedGageData.Rows[rowItr]["FtPerSec"].ToString()) ? 0 : Convert.ToDouble(dtObservedGageData.Rows[rowItr]["FtPerSec"].ToString()) * FullValue);
						break;
					case "Flowrate":
						YValues4[rowItr] = (string.IsNullOrEmpty(dtObservedGageData.Rows[rowItr]["Flowrate"].ToString()) ? 0 : Convert.ToDouble(dtObservedGageData.Rows[rowItr]["Flowrate"].ToString()) * FullValue);
						break;
				}
				Observed += YValues4[rowItr];
				if (YValues4[rowItr] > ObservedMax)
					ObservedMax = YValues4[rowItr];

				// The gage's fixed conduit and sediment depths are copied at each observed index,
				// so they can be drawn as flat lines over the observed timestamps.
				if (!String.IsNullOrEmpty(dtGages.Rows[0]["ConduitDepth"].ToString()))
				{
					ConduitDepth[rowItr] = Convert.ToDouble(dtGages.Rows[0]["ConduitDepth"]);
				}

				if (!String.IsNullOrEmpty(dtGages.Rows[0]["SedimentDepth"].ToString()))
				{
					SedimentDepth[rowItr] = Convert.ToDouble(dtGages.Rows[0]["SedimentDepth"]);
				}


			}

			double dAveObserved = 0;
			if (dtObservedGageData.Rows.Count > 0)
				dAveObserved = Observed / dtObservedGageData.Rows.Count;

			double Missed = 0;
			for (int rowItr = 0; rowItr < GageRecs - 1; rowItr++)
			{
				if (depth[rowItr, 3] == 0) Missed++;
			}

			// With GageRecs at zero, GraphStuffMSChart drops the Observed series and draws no pipe
			// crown, sediment or weekend points.
			if (Missed == 0) GageRecs = 0;

			SWMMResultHeader[0] = sGage;
			SWMMResultHeader[1] = dtStorm.Rows[iStorm]["Storm"].ToString();
			bool blShowIDs = true;
			// Non-SQL Server gage rows supply the gage number and the ID switch. On SQL Server the
			// gage name is shown and IDs are always on.
			if (!Global.UsingSQLServer)
			{
				SWMMResultHeader[4] = dtGages.Rows[0]["Gagenum"].ToString();
				blShowIDs = Convert.ToBoolean(dtGages.Rows[0]["GraphHeaderShowIDs"].ToString());
			}
			else
			{
				SWMMResultHeader[4] = dtGages.Rows[0]["GageName"].ToString();
			}

			SWMMResultHeader[6] = dtGages.Rows[0]["GraphHeader"].ToString();

			double dModeledVolMG = 0;
			double dObservedVolMG = 0;
			switch (sPlotType)
			{
				case "HGL":
					// The format "{0:##0.0 }" ends in a literal space, so 12.34 with ft reads
					// "HGLm=12.3 ft".
					SWMMResultHeader[2] = " HGL" + MODELED.ToString() + "=" + string.Format("{0:##0.0 }", YMax1) + sParamUnits + ", HGL" + OBSERVED.ToString() + "=" + string.Format("{0:##0.0 }", ObservedMax) + sParamUnits;
					SWMMResultHeader[2] += "; HGLavg," + MODELED.ToString() + "=" + string.Format("{0:##0.0 }", dAveModeled) + sParamUnits + ", HGLavg," + OBSERVED.ToString() + "=" + string.Format("{0:##0.0 }", dAveObserved) + sParamUnits;
					break;
				case " Depth":
					SWMMResultHeader[2] = " D" + MODELED.ToString() + "=" + string.Format("{0:##0.00 }", YMax1) + sParamUnits + ", D" + OBSERVED.ToString() + "=" + string.Format("{0:##0.00 }", ObservedMax) + sParamUnits;
					SWMMResultHeader[2] += "; Davg," + MODELED.ToString() + "=" + string.Format("{0:##0.00 }", dAveModeled) + sParamUnits + ", Davg," + OBSERVED.ToString() + "=" + string.Format("{0:##0.00 }", dAveObserved) + sParamUnits;
					break;
				case "Depth":
					SWMMResultHeader[2] = " Dm=" + string.Format("{0:##0.00 }", YMax1) + sParamUnits + ", Do=" + string.Format("{0:##0.00 }", ObservedMax) + sParamUnits;
					SWMMResultHeader[2] += "; Davg,m=" + string.Format("{0:##0.00 }", dAveModeled) + sParamUnits + ", Davg,o=" + string.Format("{0:##0.00 }", dAveObserved) + sParamUnits;
					break;
				case "Velocity":
					SWMMResultHeader[2] = " Vm=" + string.Format("{0:##0.00 }", YMax1) + sParamUnits + ", Vo=" + string.Format("{0:##0.00 }", ObservedMax) + sParamUnits;
					SWMMResultHeader[2] += "; Vavg,m=" + string.Format("{0:##0.00 }", dAveModeled) + sParamUnits + ", Vavg,o=" + string.Format("{0:##0.00 }", dAveObserved) + sParamUnits;
					break;
				case "Flowrate":
					dModeledVolMG = 0;
					dObservedVolMG = 0;
					// Volumes are average flow multiplied by storm duration, expressed in million
					// gallons.
					DateTime StormStart = Convert.ToDateTime(objSWMMQuery.StormStart);
					DateTime StormEnd = Convert.ToDateTime(objSWMMQuery.StormEnd);
					TimeSpan tDuration = StormEnd.Subtract(StormStart);

					switch (sParamUnits)
					{
						case "gpm":
							// Gallons per minute times minutes, divided by a million: 500 gpm over
							// 120 minutes gives 0.06 MG.
							dModeledVolMG = dAveModeled * tDuration.TotalMinutes / 1000000;
							dObservedVolMG = dAveObserved * tDuration.TotalMinutes / 1000000;
							SWMMResultHeader[2] = " Vm=" + string.Format("{0:##0.00 }", dModeledVolMG) + "MG, Vo=" + string.Format("{0:##0.00 }", dObservedVolMG) + "MG";
							SWMMResultHeader[2] += "; Qm=" + string.Format("{0:##0.00 }", YMax1) + sParamUnits + ", Qo=" + string.Format("{0:##0.00 }", ObservedMax) + sParamUnits;
							break;
						case "mgd":
							// Million gallons per day multiplied by days is already in million
							// gallons.
							dModeledVolMG = dAveModeled * tDuration.TotalDays;
							dObservedVolMG = dAveObserved * tDuration.TotalDays;
							SWMMResultHeader[2] = " Vm=" + string.Format("{0:##0.00 }", dModeledVolMG) + "MG, Vo=" + string.Format("{0:##0.00 }", dObservedVolMG) + "MG";
							SWMMResultHeader[2] += "; Qm=" + string.Format("{0:##0.00 }", YMax1) + sParamUnits + ", Qo=" + string.Format("{0:##0.00 }", ObservedMax) + sParamUnits;
							break;
						default:
							// Treats the flow as cubic feet per second, using 1728 cubic inches
							// per cubic foot, 231 per gallon and a million: 10 cfs over 86400
							// seconds gives about 6.46 MG.
							dModeledVolMG = dAveModeled * tDuration.TotalSeconds * Math.Pow(12, 3) / 231000000;
							dObservedVolMG = dAveObserved * tDuration.TotalSeconds * Math.Pow(12, 3) / 231000000;
							SWMMResultHeader[2] = " Vm=" + string.Format("{0:##0.00 }", dModeledVolMG) + "MG, Vo=" + string.Format("{0:##0.00 }", dObservedVolMG) + "MG";
							SWMMResultHeader[2] += "; Qm=" + string.Format("{0:##0.00 }", YMax1) + sParamUnits + ", Qo=" + string.Format("{0:##0.00 }", ObservedMax) + sParamUnits;
							break;
					}
					SWMMResultHeader[2] += "; Qavg,m=" + string.Format("{0:##0.00 }", dAveModeled) + sParamUnits + ", Qavg,o=" + string.Format("{0:##0.00 }", dAveObserved) + sParamUnits;

					break;
			}
			// The title, such as "Flowrate (cfs)", becomes the Y axis title, and its first letter
			// later selects the image and export name prefix.
			string PlotTitle = sPlotType + " (" + sParamUnits + ")";
			string sMChartAreaTag = GraphStuffMSChart(ac, XValues1, YValues2, XValues4, YValues4, XValues3, YValues3, cntd, ModelRecs, GageRecs, RainRecs, SWMMResultHeader, blShowIDs, PlotTitle, sPlotType, ConduitDepth, SedimentDepth, imc, boShowStats, sModelID, strModelResultFileName, strModelResultLegendName, numfiles, "", boShowCrown, boShowSediment, boWkndLine, sImageFormat,PeakHrlyRain, strRainUnit);
			imc = imc + 1;

			return sMChartAreaTag;
		}

		/// <summary>
		/// The parameter names shift here: YValues1 is the modeled series, XValues2/YValues2 the
		/// observed and XValues3/YValues3 the rain. The chart must already hold chart areas
		/// "Default" and "ChartAreaRain" and legend "Legend1". Series are found by name and reused,
		/// their points cleared, and optional series not drawn this time removed, so repeated calls
		/// leave only current data.
		/// </summary>
		private string GraphStuffMSChart(System.Windows.Forms.DataVisualization.Charting.Chart ac, double[] XValues1, double[] YValues1, double[] XValues2, double[] YValues2, double[] XValues3, double[] YValues3, int cntd, int ModelRecs, int GageRecs, int RainRecs, string[] GTitle, bool GHeaderShowID, string YCaption, string PlotType, double[] cDepth, double[] cSediment, int imc, bool ShowStats, string ModelId, string[] strModelResultFileName, string[] strModelResultLegendName, int numFiles, string strGagedataFilename, bool blnShowPipeCrown, bool blnShowSediment, bool blnWkndLine, string ImageFormat, double[] PeakHrlyRain, string strRainUnit)
		{
			System.Windows.Forms.DataVisualization.Charting.ChartArea ObjChart = ac.ChartAreas.FindByName("Default");
			System.Windows.Forms.DataVisualization.Charting.ChartArea ObjChartRain = ac.ChartAreas.FindByName("ChartAreaRain");
			ObjChartRain.AxisX.LabelStyle.Enabled = false;
			// Positions are percentages of the chart. With rain, the main area sits below the rain
			// panel at half height; without rain, it spans from 15 to 88.
			if (RainRecs > 0)
			{
				ObjChartRain.Visible = true;
				ObjChartRain.Position.Y = 6f;
				ObjChart.Position.Auto = false;
				ObjChart.Position.Y = ObjChartRain.Position.Height + 8;
				ObjChart.Position.Height = 50;
				ObjChartRain.Position.Y = 6f;
            }
			else
			{
				ObjChartRain.Visible = false;
				ObjChart.Position.Auto = false;
				ObjChart.Position.Y = 15;
				ObjChart.Position.Height = 73;
			}

			string Header = GTitle[6];

			if (GHeaderShowID)
			{
				string simulated = "Simulated: " + elementType + "-" + ModelId;
                // Without a second result file the IDs go on a new line; with one, that file name
                // and the IDs follow the header on the same line.
                if (GTitle[3] == null || GTitle[3].Trim().Length < 1)
                {
                    Header = Header + "\n" + simulated + ", Observed: " + GTitle[4];
                } else
                {
                    Header = Header + ", " + GTitle[3] + " | " + simulated + ", Observed: " + GTitle[4];
                }
			}

			if (ShowStats)
			{
				// NSE pairs the i-th observed value with the i-th modeled value, whatever their
				// timestamps.
				Header = Header + "\n" + "NSE=" + NSE(YValues2, YValues1).ToString("F2") + "; " + GTitle[2];
			}


			System.Windows.Forms.DataVisualization.Charting.Title mytitle = new System.Windows.Forms.DataVisualization.Charting.Title();
			mytitle.Font = new System.Drawing.Font("Arial", 13.0f);
			mytitle.Text = Header;

			ObjChart.AxisX.LabelAutoFitMinFontSize = 11;
			ObjChart.AxisX.LabelAutoFitMaxFontSize = 11;
			ObjChart.AxisX.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.None;
			ObjChart.AxisX.LabelStyle.Font = new System.Drawing.Font("Arial", 11.0f);
			ObjChart.AxisX.TitleFont = new System.Drawing.Font("Arial", 13.0f);
			ObjChart.AxisY.LabelAutoFitMinFontSize = 11;
			ObjChart.AxisY.LabelAutoFitMaxFontSize = 11;
			ObjChart.AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.None;
			ObjChart.AxisY.LabelStyle.Font = new System.Drawing.Font("Arial", 11.0f);
			ObjChart.AxisY.TitleFont = new System.Drawing.Font("Arial", 13.0f);
			ObjChartRain.AxisY.LabelAutoFitMinFontSize = 11;
			ObjChartRain.AxisY.LabelAutoFitMaxFontSize = 11;
			ObjChartRain.AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.None;
			ObjChartRain.AxisY.LabelStyle.Font = new System.Drawing.Font("Arial", 11.0f);
			ObjChartRain.AxisY.TitleFont = new System.Drawing.Font("Arial", 13.0f);
			ObjChartRain.AxisY.Title = strRainUnit;
			// Clears the titles and the points of every existing series before refilling them.
			ac.Titles.Clear();
			for (int i = 0; i < ac.Series.Count; i++)
			{
				ac.Series[i].Points.Clear();
			}

			ac.Titles.Add(mytitle);
			ObjChart.AxisY.Title = YCaption.Trim();

			// Prefixes YCaption with a digit keyed to its first letter. "Flowrate (cfs)" becomes
			// "3Flowrate (cfs)", " Depth (ft)" becomes "1CDepth (ft)", and HGL gets no prefix. The
			// image name later uses the first four characters and the export name uses characters
			// 1 to 3.
			string YAxisIndex = YCaption.Substring(0, 1).ToUpper();

			if (YAxisIndex == " ")
			{
				YCaption = "1C" + YCaption.Trim();
			}

			if (YAxisIndex == "D")
			{
				YCaption = "1" + YCaption;
			}

			if (YAxisIndex == "V")
			{
				YCaption = "2" + YCaption;
			}

			if (YAxisIndex == "F")
			{
				YCaption = "3" + YCaption;
			}

			PlotData objPlotData = new PlotData();

			int i1 = 0;
			double yMax = 0;
			if (ModelRecs != 0)
			{
				DateTime[] dt = new DateTime[ModelRecs];
				// Modeled rows are grouped into consecutive runs that share the legend stem before
				// the first dot, and each run becomes one series. A new series takes its colour
				// from the file index. An empty stem is named "Modeled". Each run maps to one
				// series only when the rows arrive grouped by file.
				for (int f = 0; f < numFiles; f++)
				{
					string[] sLegendName = strModelResultLegendName[i1].Split('.');
					string ModelledGage = sLegendName[0].Trim();
					if (ModelledGage.Trim() == "")
						ModelledGage = "Modeled";

					if (ac.Series.FindByName(ModelledGage) == null)
					{
						System.Windows.Forms.DataVisualization.Charting.Series mySeriesModel = new System.Windows.Forms.DataVisualization.Charting.Series();
						mySeriesModel.BorderColor = System.Drawing.Color.Black;
						mySeriesModel.BorderWidth = 2;
						mySeriesModel.ChartArea = "Default";
						mySeriesModel.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
						mySeriesModel.Color = pltColorGenerator(f);
						mySeriesModel.Legend = "Legend1";
						mySeriesModel.Name = ModelledGage;
						mySeriesModel.ShadowColor = System.Drawing.Color.Black;
						mySeriesModel.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
						ac.Series.Add(mySeriesModel);
						ac.Legends[mySeriesModel.Legend].Font = new System.Drawing.Font("Ariel", 13.0f);
					}

					ac.Series[ModelledGage].Points.Clear();
					// Adds points until the next row's stem differs or the rows run out; yMax
					// tracks the modeled peak for the axis maximum.
					do
					{
						sLegendName = strModelResultLegendName[i1].Split('.');
						ModelledGage = sLegendName[0].Trim();
						if (ModelledGage == "")
							ModelledGage = "Modeled";
						ac.Series[ModelledGage].Points.AddXY(XValues1[i1], YValues1[i1]);
						yMax = Math.Max(YValues1[i1], yMax);
						dt[i1] = DateTime.FromOADate(XValues1[i1]);
						i1 = i1 + 1;
						if (i1 >= strModelResultLegendName.Length)
						{
							break;
						}
						sLegendName = strModelResultLegendName[i1].Split('.');
					} while ((sLegendName[0].Trim() == "" ? "Modeled" : sLegendName[0].Trim()) == ModelledGage);
				}

				objPlotData.XValue1 = dt;
				objPlotData.YValue1 = YValues1;
			}

			// The observed data is also added to ObjExcelExp.PltData, so ObjExcelExp must be set.
			// ElementType needs at least three characters for the plot name.
			if (GageRecs != 0)
			{
				DateTime[] dt = new DateTime[GageRecs];
				if (ac.Series.FindByName("Observed") == null)
				{
					System.Windows.Forms.DataVisualization.Charting.Series seriesObserved = new System.Windows.Forms.DataVisualization.Charting.Series();
					seriesObserved.ChartArea = "Default";
					seriesObserved.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
					seriesObserved.Color = System.Drawing.Color.Red;
					seriesObserved.Legend = "Legend1";
					seriesObserved.Name = "Observed";
					seriesObserved.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
					ac.Series.Add(seriesObserved);
				}
				i1 = 0;
				for (; i1 < GageRecs; i1++)
				{
					ac.Series["Observed"].Points.AddXY(XValues2[i1], YValues2[i1]);
					ac.Series["Observed"].BorderWidth = 2;
					dt[i1] = DateTime.FromOADate(XValues2[i1]);
				}

				objPlotData.XValue2 = dt;
				objPlotData.YValue2 = YValues2;
				objPlotData.PltName = GTitle[1] + "_" + elementType.Substring(0, 3) + "-" + ModelId + "_" + YCaption.Substring(1, 3);
				objPlotData.PltType = PlotType;

				ObjExcelExp.PltData.Add(objPlotData);
			}
			else
			{
				if (ac.Series.FindByName("Observed") != null)
				{
					ac.Series.Remove(ac.Series.FindByName("Observed"));
				}
			}


			bool boPipeCrown, boCSediment;
			boPipeCrown = false;
			boCSediment = false;
			// cDepth is sized to the longer of the model and gage counts, so this block runs
			// whenever either has rows.
			if (cDepth.Length != 0)
			{
				if (blnShowPipeCrown)
				{
					// Crown and sediment lines appear only on depth plots, and only when the
					// gage's stored depth is positive.
					if (PlotType == "Depth" || PlotType == " Depth")
					{
						if (cDepth[0] > 0)
						{
							if (ac.Series.FindByName("Pipe Crown") == null)
							{
								Series mySeriesModel = new Series();
								mySeriesModel.BorderColor = System.Drawing.Color.SlateGray;
								mySeriesModel.BorderWidth = 6;
								mySeriesModel.ChartArea = "Default";
								mySeriesModel.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
								mySeriesModel.Color = System.Drawing.Color.SlateGray;
								mySeriesModel.Legend = "Legend1";
								mySeriesModel.Name = "Pipe Crown";
								mySeriesModel.ShadowColor = System.Drawing.Color.SlateGray;
								mySeriesModel.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
								ac.Series.Add(mySeriesModel);
								ac.Legends[mySeriesModel.Legend].Font = new System.Drawing.Font("Ariel", 13.0f);
							}

							ac.Series["Pipe Crown"].Points.Clear();
							i1 = 0;
							for (; i1 < GageRecs; i1++)
							{
								ac.Series["Pipe Crown"].Points.AddXY(XValues2[i1], cDepth[i1]);
							}
							boPipeCrown = true;
						}
					}
				}

				if (blnShowSediment)
				{
					if (PlotType == "Depth" || PlotType == " Depth")
					{
						if (cSediment[0] > 0)
						{
							if (ac.Series.FindByName("Sediment") == null)
							{
								Series mySeriesModel = new Series();
								mySeriesModel.BorderColor = System.Drawing.Color.Black;
								mySeriesModel.BorderWidth = 3;
								mySeriesModel.ChartArea = "Default";
								mySeriesModel.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
								mySeriesModel.Color = System.Drawing.Color.Orange;
								mySeriesModel.Legend = "Legend1";
								mySeriesModel.Name = "Sediment";
								mySeriesModel.ShadowColor = System.Drawing.Color.Black;
								mySeriesModel.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
								ac.Series.Add(mySeriesModel);
								ac.Legends[mySeriesModel.Legend].Font = new System.Drawing.Font("Ariel", 13.0f);
							}
							ac.Series["Sediment"].Points.Clear();
							i1 = 0;
							for (; i1 < GageRecs; i1++)
							{
								ac.Series["Sediment"].Points.AddXY(XValues2[i1], cSediment[i1]);
							}
							boCSediment = true;
						}
					}
				}

				if (blnWkndLine && ac.Series.FindByName("Weekend") == null)
				{
					System.Windows.Forms.DataVisualization.Charting.Series myWeekndModel = new System.Windows.Forms.DataVisualization.Charting.Series();
					myWeekndModel.BorderColor = System.Drawing.Color.LightGreen;
					myWeekndModel.BorderWidth = 3;
					myWeekndModel.ChartArea = "Default";
					myWeekndModel.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
					myWeekndModel.MarkerColor = System.Drawing.Color.LightGreen;
					myWeekndModel.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Diamond;
					myWeekndModel.MarkerSize = 3;
					myWeekndModel.Color = System.Drawing.Color.LightGreen;
					myWeekndModel.Legend = "Legend1";
					myWeekndModel.Name = "Weekend";
					myWeekndModel.ShadowColor = System.Drawing.Color.LightGreen;
					myWeekndModel.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
					ac.Series.Add(myWeekndModel);
					ac.Legends[myWeekndModel.Legend].Font = new System.Drawing.Font("Ariel", 13.0f);
				}
				// Adds a point at height 0.01 for each observed timestamp that falls on a Saturday
				// or Sunday, giving a marker strip along the bottom of the plot.
				if (blnWkndLine)
				{
					ac.Series["Weekend"].Points.Clear();
					DateTime[] dt = new DateTime[GageRecs];
					i1 = 0;
					for (; i1 < GageRecs; i1++)
					{
						dt[i1] = DateTime.FromOADate(XValues2[i1]);
						if (dt[i1].DayOfWeek == DayOfWeek.Saturday || dt[i1].DayOfWeek == DayOfWeek.Sunday)
						{
							ac.Series["Weekend"].Points.AddXY(XValues2[i1], 0.01);
						}
					}
				}
			}

			// Removes optional series not drawn on this call so they don't carry over from an
			// earlier plot.
			if (boPipeCrown == false && ac.Series.FindByName("Pipe Crown") != null)
			{
				ac.Series.Remove(ac.Series.FindByName("Pipe Crown"));
			}
			if (boCSediment == false && ac.Series.FindByName("Sediment") != null)
			{
				ac.Series.Remove(ac.Series.FindByName("Sediment"));
			}
			if ((!blnWkndLine || GageRecs == 0) && ac.Series.FindByName("Weekend") != null)
			{
				ac.Series.Remove(ac.Series.FindByName("Weekend"));
			}

			// Rain bars and peak-hour bars go in the rain area; the PkHrRain points reuse the rain
			// timestamps one for one.
			if (RainRecs > 0)
			{
				if (ac.Series.FindByName("Rain") == null)
				{
					System.Windows.Forms.DataVisualization.Charting.Series myRainSeriesModel = new System.Windows.Forms.DataVisualization.Charting.Series();
					myRainSeriesModel.BorderColor = System.Drawing.Color.Blue;
					myRainSeriesModel.BorderWidth = 1;
					myRainSeriesModel.ChartArea = "ChartAreaRain";
					myRainSeriesModel.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;
					myRainSeriesModel.Color = myRainSeriesModel.BorderColor;
					myRainSeriesModel.Legend = "Legend1";
					myRainSeriesModel.Name = "Rain";
					myRainSeriesModel.ShadowColor = System.Drawing.Color.Black;
					myRainSeriesModel.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
					ac.Series.Add(myRainSeriesModel);
					ac.Legends[myRainSeriesModel.Legend].Font = new System.Drawing.Font("Ariel", 13.0f);
				}
				ac.Series["Rain"].Points.Clear();
				i1 = 0;
				for (; i1 < RainRecs; i1++)
				{
					ac.Series["Rain"].Points.AddXY(XValues3[i1], YValues3[i1]);
				}

				if (PeakHrlyRain.Length != 0)
				{
					if (ac.Series.FindByName("PkHrRain") == null)
					{
						System.Windows.Forms.DataVisualization.Charting.Series myPkRainSeriesModel = new System.Windows.Forms.DataVisualization.Charting.Series();
						myPkRainSeriesModel.BorderColor = System.Drawing.Color.Goldenrod;
						myPkRainSeriesModel.ChartArea = "ChartAreaRain";
						myPkRainSeriesModel.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;
						myPkRainSeriesModel.Color = myPkRainSeriesModel.BorderColor;
						myPkRainSeriesModel.Legend = "Legend1";
						myPkRainSeriesModel.Name = "PkHrRain";
						myPkRainSeriesModel.ShadowColor = System.Drawing.Color.Black;
						myPkRainSeriesModel.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
						ac.Series.Add(myPkRainSeriesModel);
						ac.Legends[myPkRainSeriesModel.Legend].Font = new System.Drawing.Font("Ariel", 13.0f);
					}
					ac.Series["PkHrRain"].Points.Clear();
					i1 = 0;
					for (; i1 < RainRecs; i1++)
					{
						ac.Series["PkHrRain"].Points.AddXY(XValues3[i1], PeakHrlyRain[i1]);
					}

				} else
				{
					if (ac.Series.FindByName("PkHrRain") != null)
					{
						ac.Series.Remove(ac.Series.FindByName("PkHrRain"));
					}

				}
			}
			else
            {
				if (ac.Series.FindByName("Rain") != null)
				{
					ac.Series.Remove(ac.Series.FindByName("Rain"));
				}
				if (ac.Series.FindByName("PkHrRain") != null)
				{
					ac.Series.Remove(ac.Series.FindByName("PkHrRain"));
				}

			}

			// Minor ticks step by GetInterval's result and are offset back to midnight of the
			// first day.
			ObjChart.AxisX.MinorTickMark.IntervalOffsetType = DateTimeIntervalType.Days;
			ObjChart.AxisX.IsMarginVisible = false;
			ObjChart.AxisX.MinorTickMark.Interval = GetInterval(ObjChart.AxisX.MajorGrid.Interval, ObjChart.AxisX.MajorGrid.IntervalType);
			ObjChart.AxisX.MinorTickMark.IntervalOffset = GetIntervalOffset(ObjChart.AxisX.MinorTickMark.Interval, ObjChart.AxisX.Minimum);

			// An override never pulls the axis below the modeled peak yMax.
			if (MaxYValue_Q != 0 && PlotType == "Flowrate")
			{
				ObjChart.AxisY.Maximum = Math.Max(MaxYValue_Q, yMax);
			}

			if (MaxYValue_V != 0 && PlotType == "Velocity")
			{
				ObjChart.AxisY.Maximum = Math.Max(MaxYValue_V, yMax);
			}

			if (MaxYValue_D != 0 && PlotType == "Depth")
			{
				ObjChart.AxisY.Maximum = Math.Max(MaxYValue_D, yMax);
			}

			if (MinYValue != 0)
			{
				ObjChart.AxisY.Minimum = MinYValue;
			}

			if (MajorIncrement != 0)
			{
				ObjChart.AxisY.MajorGrid.Interval = MajorIncrement;
				ObjChart.AxisY.LabelStyle.Interval = MajorIncrement;
				ObjChart.AxisY.MajorTickMark.Interval = MajorIncrement;
			}

			if (MinorIncrement != 0)
			{
				// When both increments are set, the minor increment replaces the label interval
				// set just above.
				ObjChart.AxisY.MinorGrid.Interval = MinorIncrement;
				ObjChart.AxisY.LabelStyle.Interval = MinorIncrement;
				ObjChart.AxisY.MinorTickMark.Interval = MinorIncrement;
			}

			if (MaxYValue_Rain != 0)
			{
				// The rain maximum is at least one major rain step.
				double dMax = Math.Max(MaxYValue_Rain, MajorIncrement_Rain);
				ObjChartRain.AxisY.Maximum = dMax;
			}

			if (MajorIncrement_Rain != 0)
			{
				ObjChartRain.AxisY.MajorGrid.Interval = MajorIncrement_Rain;
				ObjChartRain.AxisY.LabelStyle.Interval = MajorIncrement_Rain;
				ObjChartRain.AxisY.MajorTickMark.Interval = MajorIncrement_Rain;
			}

			ObjChart.RecalculateAxesScale();
			ObjChartRain.RecalculateAxesScale();

			// The rain X range is copied from the main area after its scale is computed, so rain
			// bars line up in time with the hydrographs.
			ObjChartRain.AxisX.Minimum = ObjChart.AxisX.Minimum;
			ObjChartRain.AxisX.Maximum = ObjChart.AxisX.Maximum;

			ObjChart.RecalculateAxesScale();

			// An empty rain axis with a zero maximum gets its minimum reset to 0.
			if (ObjChartRain.AxisX.Maximum == 0)
			{
				ObjChartRain.AxisX.Minimum = 0;
			}
			try
			{
				ObjChartRain.RecalculateAxesScale();
			} catch (Exception ex)
            {
				MessageBox.Show(ex.Message, "Error");
			}

			ObjChart.AxisX.MinorTickMark.LineWidth = 1;
			ObjChart.AxisX.MinorTickMark.Size = -1f;
			ObjChart.AxisX.MinorTickMark.Enabled = true;
			ObjChart.AxisX.MajorGrid.LineWidth = -1;
			ObjChart.AxisY.MajorGrid.LineWidth = -1;
			// The label format and minor ticks are recomputed after the rescale, since the major
			// grid interval may have changed.
			ObjChart.AxisX.LabelStyle.Format = GetAxisXLabelStyleFormat(ObjChart.AxisX.MajorGrid.Interval, ObjChart.AxisX.MajorGrid.IntervalType);

			ObjChart.AxisX.IsMarginVisible = false;

			ObjChart.AxisX.MinorTickMark.Interval = GetInterval(ObjChart.AxisX.MajorGrid.Interval, ObjChart.AxisX.MajorGrid.IntervalType);
			ObjChart.AxisX.MinorTickMark.IntervalOffset = GetIntervalOffset(ObjChart.AxisX.MinorTickMark.Interval, ObjChart.AxisX.Minimum);


			ObjChart.RecalculateAxesScale();

			ObjChart.AxisX.ScaleView.Zoomable = true;

			ObjChart.CursorX.IsUserEnabled = true;
			ObjChart.CursorX.IsUserSelectionEnabled = true;
			ObjChart.CursorY.IsUserEnabled = true;
			ObjChart.CursorY.IsUserSelectionEnabled = true;
			ObjChart.CursorY.AutoScroll = true;
			ObjChart.CursorX.AutoScroll = true;

			ObjChart.AxisX.ScrollBar.Enabled = true;
			ObjChart.AxisY.ScrollBar.Enabled = true;
			ObjChartRain.AxisX.IsMarginVisible = false;
			ObjChartRain.AxisX.Minimum = ObjChart.AxisX.Minimum;
			ObjChartRain.AxisX.Maximum = ObjChart.AxisX.Maximum;

			// Forces a redraw and pumps the message loop before the image is saved.
			ac.Invalidate();
			ac.Update();
			Application.DoEvents();

			string strAccessPath = "";

			if (PlotSequence != "")
			{
				strAccessPath = PlotSequence + "_";
			}
			// Reads the scratch directory from the stored Options settings on every call. The
			// image name is [PlotSequence_]gage_storm_caption-prefix.format.
			Global.PathScratchDir = RegistryHelper.GetSetting("Options", "ScratchDir", null);
			string imgClipPath = Global.PathScratchDir + @"\" + strAccessPath + GTitle[0] + "_" + GTitle[1] + "_" + YCaption.Substring(0, 4) + "." + ImageFormat;

			// Formats other than png, tiff and jpeg save nothing, but the name is still returned.
			switch (ImageFormat)
			{
				case "png":
					ac.SaveImage(imgClipPath, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Png);
					break;
				case "tiff":
					ac.SaveImage(imgClipPath, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Tiff);
					break;
				case "jpeg":
					ac.SaveImage(imgClipPath, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Jpeg);
					break;
			}

			return Path.GetFileNameWithoutExtension(imgClipPath);

		}

		/// <summary>
		/// Nash–Sutcliffe efficiency, where 1 is a perfect match and 0 is no better than the
		/// observed mean. For obs {1,2,3} and sim {1,2,4}: mean 2, error sum 1, variance sum 2,
		/// result 0.5. The mean uses every observed value while the sums stop at the shorter array.
		/// Empty or constant observed data gives NaN or an infinite value.
		/// </summary>
		private double NSE(double[] ObsVals, double[] SimVals)
		{
			// E = 1 - sum((ObsVals-SimVals)^2)/sum((ObsVals-ObsAvg)^2)
			double SumObsSim = 0;
			double SumObserved = 0;

			double ObsAvg = 0;

			for (int i = 0; i < ObsVals.Length; i++)
			{
				ObsAvg += ObsVals[i];
			}

			ObsAvg = ObsAvg / ObsVals.Length;

			int max = Math.Min(ObsVals.Length, SimVals.Length);

			for (int i = 0; i < max; i++)
			{
				SumObsSim += Math.Pow((ObsVals[i] - SimVals[i]), 2);
				SumObserved += Math.Pow((ObsVals[i] - ObsAvg), 2);
			}

			double NashSutcliffe = 1 - (SumObsSim / SumObserved);

			return NashSutcliffe;
		}

		/// <summary>
		/// Turns the major grid interval into a minor tick spacing in days. Under Days, 5 gives
		/// 8/24 (8 hours) and 30 gives 2; under Weeks, 3 gives 3 days; any other type gives one
		/// hour. Thresholds are checked in ascending order, so the last one passed wins.
		/// </summary>
		private double GetInterval(double dInterval, System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType dtType)
		{
			double dInt = 1.0 / 24.0; // Hours
			if (dtType == DateTimeIntervalType.Days)
			{
				if (dInterval > 1)
					dInt = 4.0 / 24.0;
				if (dInterval > 3)
					dInt = 8.0 / 24.0;
				if (dInterval > 7)
					dInt = 12.0 / 24.0;
				if (dInterval > 14)
					dInt = 1.0;
				if (dInterval > 21)
					dInt = 2.0;
				if (dInterval > 31)
					dInt = 3.0;
				if (dInterval > 41)
					dInt = 4.0;
				if (dInterval > 51)
					dInt = 5.0;
				if (dInterval > 61)
					dInt = 6.0;
				if (dInterval > 71)
					dInt = 7.0;
			}
			else if (dtType == DateTimeIntervalType.Weeks)
			{
				dInt = 1.0 / 7.0; // Days
				if (dInterval > 1)
					dInt = 1.0;
				if (dInterval > 2)
					dInt = 3.0;
				if (dInterval > 3)
					dInt = 4.0;
				if (dInterval > 4)
					dInt = 5.0;
				if (dInterval > 5)
					dInt = 6.0;
				if (dInterval > 6)
					dInt = 7.0;
			}
			return dInt;
		}

		private double GetIntervalOffset(double dInterval, double dMinVal)
		{
			// Returns the negative fractional part of the axis minimum, for example -0.25 for
			// 45000.25, which shifts ticks back to the start of that day since OA dates count
			// whole days from midnight.
			double dIntOffset = Math.Floor(dMinVal) - dMinVal;

			return dIntOffset;
		}

		private string GetAxisXLabelStyleFormat(double dInterval, System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType dtType)
		{
			string strLabelFormat = "ddd, MM/dd/yy"; // days
			// The hour is added only for Hours intervals under 24.
			if (dtType == DateTimeIntervalType.Hours && dInterval < 24)
				strLabelFormat = "ddd, MM/dd/yy h tt"; // hours
			return strLabelFormat;
		}

		/// <summary>
		/// For intervals below 1, the number of decimals follows the interval's magnitude: 0.5
		/// gives F1 and 0.05 gives F2. Zero, or 1 and above, gives F0.
		/// </summary>
		private string GetAxisYLabelStyleFormat(double dInterval)
		{
			string strLabelFormat = "F0";
			if (dInterval != 0 && Math.Abs(dInterval) < 1)
			{
				int iDecPlaces = Convert.ToInt32(Math.Round(Math.Abs(Math.Log10(Math.Abs(dInterval)) - .4999), 0));
				strLabelFormat = "F" + iDecPlaces;
			}
			return strLabelFormat;
		}

		/// <summary>
		/// The first four files get distinct colours; the fifth and later are black.
		/// </summary>
		private System.Drawing.Color pltColorGenerator(int pltCnt)
		{
			switch (pltCnt)
			{
				case 0:
					return System.Drawing.Color.FromName("Blue");
				case 1:
					return System.Drawing.Color.FromName("Green");
				case 2:
					return System.Drawing.Color.FromName("Purple");
				case 3:
					return System.Drawing.Color.FromName("Orange");
				default:
					return System.Drawing.Color.FromName("Black");
			}
		}

		/// <summary>
		/// Rounds to a count of significant digits by deriving decimal places from the integer
		/// digit count. 1234.5 with 2 digits gives my_dec -2 and 1200, while 0.5 gives my_dec 2 and
		/// stays 0.5. Math.Round rounds halves to even here.
		/// </summary>
		private double SigDigits(double my_num, int digits)
		{
			double my_rounded;
			int my_dec;

			if (my_num == 0) {
				return 0;
			}

			my_dec = -(Convert.ToInt16(Math.Truncate(Math.Log10(Math.Abs(my_num)) + 1)) - digits);
			if (my_dec > 0)
			{
				my_rounded = Math.Round(my_num, my_dec);
			} else
            {
				my_rounded = Math.Round((my_num / Math.Pow(10, -my_dec))) * Math.Pow(10, -my_dec);
			}
			return my_rounded;
		}

		private double Psi2HGL(double Pressure, double DatumFt)
		{
			// psi -> feet of water (water weight in lb per cubic foot), plus the datum
			return Pressure * 144 / (Math.Pow(30.48, 3) / 453.59237) + DatumFt;
		}

		/// <summary>
		/// For each calendar day, finds the largest sum of up to OneHourNoOfObservation consecutive
		/// readings and writes it to every index of that day. Days split where the day of month
		/// changes between neighbours, so input must be in time order. It also overwrites each
		/// RainValues entry with its day's total, and the caller sees that change.
		/// </summary>
		private double[] GetDailyPkHrRainData(double[] Dates, double[] RainValues)
		{
			double MinutesIn1Day = 60 * 24;// Minutes in a day
			double ConvertMintoDayFraction = 5 / MinutesIn1Day;

			int IntervalOfInput = Convert.ToInt32(Math.Round(ConvertMintoDayFraction * MinutesIn1Day)); //Value expected is 5 and it is minutes. 
			int OneHourNoOfObservation = Convert.ToInt32(60.0 / IntervalOfInput); //OneHourNoOfObservation = 12

			double[] OutputPkHrRain = new double[RainValues.Length];
			if (RainValues.Length == 0)
				return OutputPkHrRain;
			DateTime dtStart = DateTime.FromOADate(Dates[0]);

			int CurrentDay = dtStart.Day;
			double CurrentRain = RainValues[0];
			int StartIndex = 0;
			for (int i = 1; i < RainValues.Length; i++)
			{
				double tempRain = RainValues[i];
				DateTime dtTemp = DateTime.FromOADate(Dates[i]);
				int TempDay = dtTemp.Day;

				// Accumulates the day's total until the day changes.
				if (TempDay == CurrentDay)
				{
					CurrentRain += tempRain;
				}
				else
				{
					// The day just ended runs from StartIndex to i - 1. The window is trimmed from
					// the front to at most OneHourNoOfObservation values, and MaxSum
					// keeps its largest sum.
					double MaxSum = 0;
					Queue<double> RainSum = new Queue<double>();
					// Readings 0.1, 0.2 and 0.3 give window sums 0.1, 0.3 and 0.6, so MaxSum is
					// 0.6.
					for (int j = StartIndex; j < i; j++)
					{
						if (RainSum.Count >= OneHourNoOfObservation)
							RainSum.Dequeue();
						RainSum.Enqueue(RainValues[j]);
						if (RainSum.Sum() > MaxSum)
							MaxSum = RainSum.Sum();

						// The reading is replaced by the day's total only after it is queued, so
						// the window still sees raw values.
						RainValues[j] = CurrentRain;
					}
					for (int k = StartIndex; k < i; k++)
					{
						OutputPkHrRain[k] = MaxSum;
					}
					CurrentRain = tempRain;
					CurrentDay = TempDay;
					StartIndex = i;
				}
			}
			// The last day never meets a day change, so it is closed here with the same steps.
			if(StartIndex < RainValues.Length)
            {
				double MaxSum = 0;
				Queue<double> RainSum = new Queue<double>();
				for (int j = StartIndex; j < RainValues.Length; j++)
				{
					if (RainSum.Count >= OneHourNoOfObservation)
						RainSum.Dequeue();
					RainSum.Enqueue(RainValues[j]);
					if (RainSum.Sum() > MaxSum)
						MaxSum = RainSum.Sum();
					RainValues[j] = CurrentRain;
				}
				for (int k = StartIndex; k < RainValues.Length; k++)
				{
					OutputPkHrRain[k] = MaxSum;
				}
			}

			return OutputPkHrRain;

		}

		/// <summary>
		/// Same procedure, but the timestamps come from dtRainData rows at the same indexes, so
		/// RainValues must line up with that table and hold at least one value.
		/// </summary>
		private double[] GetDailyPkHrRainData( double[] RainValues)
		{
			double MinutesIn1Day = 60 * 24;// Minutes in a day
			double ConvertMintoDayFraction = 5 / MinutesIn1Day;

			int IntervalOfInput = Convert.ToInt32(Math.Round(ConvertMintoDayFraction * MinutesIn1Day)); //Value expected is 5 and it is minutes. 
			int OneHourNoOfObservation = Convert.ToInt32(60.0 / IntervalOfInput); //OneHourNoOfObservation = 12

			double[] OutputPkHrRain = new double[RainValues.Length];
			DateTime dtStart = Convert.ToDateTime(dtRainData.Rows[0]["DateTime"].ToString());

			int CurrentDay = dtStart.Day;
			double CurrentRain = RainValues[0];
			int StartIndex = 0;
			for (int i = 1; i < RainValues.Length; i++)
			{
				double tempRain = RainValues[i];
				DateTime dtTemp = Convert.ToDateTime(dtRainData.Rows[i]["DateTime"].ToString());
				int TempDay = dtTemp.Day;

				if (TempDay == CurrentDay)
				{
					CurrentRain += tempRain;
				}
				else
				{
					double MaxSum = 0;
					Queue<double> RainSum = new Queue<double>();
					for (int j = StartIndex; j < i; j++)
					{
						if (RainSum.Count >= OneHourNoOfObservation)
							RainSum.Dequeue();
						RainSum.Enqueue(RainValues[j]);
						if (RainSum.Sum() > MaxSum)
							MaxSum = RainSum.Sum();

						RainValues[j] = CurrentRain;
					}
					for (int k = StartIndex; k < i; k++)
					{
						OutputPkHrRain[k] = MaxSum;
					}
					CurrentRain = tempRain;
					CurrentDay = TempDay;
					StartIndex = i;
				}
			}
			if (StartIndex < RainValues.Length)
			{
				double MaxSum = 0;
				Queue<double> RainSum = new Queue<double>();
				for (int j = StartIndex; j < RainValues.Length; j++)
				{
					if (RainSum.Count >= OneHourNoOfObservation)
						RainSum.Dequeue();
					RainSum.Enqueue(RainValues[j]);
					if (RainSum.Sum() > MaxSum)
						MaxSum = RainSum.Sum();
					RainValues[j] = CurrentRain;
				}
				for (int k = StartIndex; k < RainValues.Length; k++)
				{
					OutputPkHrRain[k] = MaxSum;
				}
			}

			return OutputPkHrRain;

		}

		/// <summary>
		/// Reads the Inches column in row order. Cumulative mode keeps a running total, so 0.1,
		/// 0.2, 0.0 become 0.1, 0.3, 0.3. No rows returns an empty array.
		/// </summary>
		private double[] GetRainData(bool IsCumulative)
		{
			int nRecs = dtRainData.Rows.Count;
			double[] RainData = new double[nRecs];
			if (nRecs != 0)
			{
				RainData[0] = Convert.ToDouble(dtRainData.Rows[0]["Inches"].ToString());
				for (int i = 0; i < nRecs - 1; i++)
				{
					if (IsCumulative)
					{
						RainData[i + 1] = RainData[i] + Convert.ToDouble(dtRainData.Rows[i + 1]["Inches"].ToString());
					}
					else
					{
						RainData[i + 1] = Convert.ToDouble(dtRainData.Rows[i + 1]["Inches"].ToString());
					}
				}
			}
			return RainData;
		}

		public DataTable GetUnits()
		{
			DataTable dtUnitDef = new DataTable();
			dtUnitDef = objSWMMQuery.GetUnitDefinition();
			return dtUnitDef;
		}

		DataTable dtUnitDef;

		/// <summary>
		/// Inserts the unit definition when none is stored and updates it otherwise, passing the
		/// dictionary through the query object.
		/// </summary>
		public void SaveUnits(Dictionary<string, string> dictionaryUnits)
		{
			dtUnitDef = new DataTable();
			dtUnitDef = objSWMMQuery.GetUnitDefinition();
			if (dtUnitDef.Rows.Count == 0)
			{
				objSWMMQuery.StrSWMMTableName = Global.SWMMPlotUnitDefinition;
				objSWMMQuery.DictionaryParams = dictionaryUnits;
				objSWMMQuery.InsertUnitDefinition();
			}
			else
			{
				objSWMMQuery.StrSWMMTableName = Global.SWMMPlotUnitDefinition;
				objSWMMQuery.DictionaryParams = dictionaryUnits;
				objSWMMQuery.UpdateUnitDefinition();
			}
		}

		/// <summary>
		/// Converts from the stored gage units to the plot's unit through the shared
		/// CSUnitDefinition settings, which are assigned before each ConvertUnit call. Depth and
		/// HGL go to feet, velocity to fps and flow to ParamUnits. Returns 1 when there is no
		/// definition row or for other plot types.
		/// </summary>
		private double GetConvertedUnits(string PlotType, string ParamUnits)
		{
			double FullValue = 1;
			dtUnitDef = new DataTable();
			dtUnitDef = objSWMMQuery.GetUnitDefinition();
			if (dtUnitDef.Rows.Count != 0)
			{
				switch (PlotType)
				{
					case " Depth":
					case "Depth":
						CSUnitDefinition.OpUnit = "feet";
						CSUnitDefinition.IpUnit = dtUnitDef.Rows[0]["GageDepth"].ToString();
						CSUnitDefinition.PlotType = PlotType;
						FullValue = CSUnitDefinition.ConvertUnit();
						break;
					case "HGL":
						CSUnitDefinition.OpUnit = "feet";
						CSUnitDefinition.IpUnit = dtUnitDef.Rows[0]["GageDepth"].ToString();
						CSUnitDefinition.PlotType = PlotType;
						FullValue = CSUnitDefinition.ConvertUnit();
						break;
					case "Flowrate":
						CSUnitDefinition.OpUnit = ParamUnits;
						CSUnitDefinition.IpUnit = dtUnitDef.Rows[0]["GageFlow"].ToString();
						CSUnitDefinition.PlotType = PlotType;
						FullValue = CSUnitDefinition.ConvertUnit();
						break;
					case "Velocity":
						CSUnitDefinition.OpUnit = "fps";
						CSUnitDefinition.IpUnit = dtUnitDef.Rows[0]["GageVelocity"].ToString();
						CSUnitDefinition.PlotType = PlotType;
						FullValue = CSUnitDefinition.ConvertUnit();
						break;
				}
			}
			return FullValue;
		}
	}
}

using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;

using System.Windows.Forms;

// New OleDb
using System.Data;
using System.Data.OleDb;

namespace NetStorm
{
	public class SWMM5iFaceClass : Object
	{
		private const int SUBCATCH = 0;
		private const int NODE = 1;
		private const int LINK = 2;
		private const int SYS = 3;

		private const int INFINITE = -1;
		private const int SW_SHOWNORMAL = 1;

		private int nSubcVars, nNodeVars, nLinkVars, nSystVars, offset0;

		private const int RECORDSIZE = 4;   // // of bytes per floating point value
		private int StartPos;              // file position where results section begins
		private long BytesPerPeriod;        // total bytes used for results in each reporting period

		private int version;
		private int nperiods;
		private int flowunits;
		private int nsubcatch;
		private int nnodes;
		private int nlinks;
		private int npolluts;
		private double startdate;
		private int reportstep;

		//array lists to hold strings
		private System.Collections.ArrayList SubsList;
		private System.Collections.ArrayList LinksList;
		private System.Collections.ArrayList NodesList;
		private System.Collections.ArrayList PollsList;

		//array lists to hold variables
		private System.Collections.ArrayList SubcVars;  //list of standard subcatchment result variables
		private System.Collections.ArrayList NodeVars;  //list of standard node result variables
		private System.Collections.ArrayList LinkVars;  //list of standard link result variables
		private System.Collections.ArrayList SysVars;   //list of standard system output variables

		//for reading binary output file
		private System.IO.BinaryReader r;
		private System.IO.FileStream fs;
		private int ISub, INod, ILin;
		private System.Collections.ArrayList SubcInpVars;
		private System.Collections.ArrayList NodeInpVars;
		private System.Collections.ArrayList LinkInpVars;

		//array lists for missing calculation variables
		private System.Collections.ArrayList NodeCalcVars;
		private System.Collections.ArrayList LinkCalcVars;
		private System.Collections.ArrayList NodeINVs;
		private System.Collections.ArrayList NodeGREs;
		private System.Collections.ArrayList LinkUSCrowns;
		private System.Collections.ArrayList LinkDSCrowns;

		/// <summary>
		/// Shared cursor for the sequential readers. Below 1 the next read seeks from the start of
		/// the file; otherwise it seeks forward from the current position. Call ResetCurrentOffset
		/// before each new series and whenever switching item, variable or reader, or the relative
		/// seek lands on the wrong value.
		/// </summary>
		private long CurrentOffset;
		public void ResetCurrentOffset()
		{
			CurrentOffset = 0;
		}

		private string sOUTFilename = "";

		private float Qfctr = 1.0F;     //flow unit conversion factor
		private float Vfctr = 1.0F;		//velocity unit conversion factor
		private float Dfctr = 1.0F;     //depth unit conversion factor

		/// <summary>
		/// These lists follow the order of values in each result record. IndexOf results are used
		/// as variable offsets, so reordering an entry shifts every read by name.
		/// </summary>
		public SWMM5iFaceClass()
		{
			//set up array lists

			//subcatchment result variables
			SubcVars = new ArrayList();
			SubcVars.Add("Rainfall");
			SubcVars.Add("Snowfall");
			SubcVars.Add("Evaporation");
			SubcVars.Add("Infiltration");
			SubcVars.Add("Runoff");
			SubcVars.Add("GWOutflow");
			SubcVars.Add("GWElevation");
			SubcVars.Add("UnsatMoisture");

			//node result variables
			NodeVars = new ArrayList();
			NodeVars.Add("Depth");      //or Water Elevation??
			NodeVars.Add("Head");
			NodeVars.Add("Volume");
			NodeVars.Add("LateralInflow");
			NodeVars.Add("TotalInflow");
			NodeVars.Add("Flooding");

			//link result variables
			LinkVars = new ArrayList();
			LinkVars.Add("Flow");
			LinkVars.Add("Depth");
			LinkVars.Add("Velocity");
			LinkVars.Add("Volume");
			LinkVars.Add("Capacity");

			//system output variables
			SysVars = new ArrayList();
			SysVars.Add("Temperature");
			SysVars.Add("Rainfall");
			SysVars.Add("Snowfall");
			SysVars.Add("Losses");
			SysVars.Add("Runoff");
			SysVars.Add("DWF");
			SysVars.Add("GWF");
			SysVars.Add("RDII");
			SysVars.Add("UserInflow");
			SysVars.Add("Lateral");
			SysVars.Add("Flooding");
			SysVars.Add("Outfalls");
			SysVars.Add("Volume");
			SysVars.Add("EvaporationRate");
			SysVars.Add("PET");

			//calculated from the above:
			LinkCalcVars = new ArrayList();
			LinkCalcVars.Add("USSurcharge");    //max depth - conduit height
			LinkCalcVars.Add("DSSurcharge");    //max depth - conduit height
			LinkCalcVars.Add("AvgSurcharge");	//bend value for above two

			//calculated from the above:
			NodeCalcVars = new ArrayList();
			NodeCalcVars.Add("Freeboard");      //rim elevation - hydraulic grade line
		}

		~SWMM5iFaceClass()
		{
			// destroy the array lists
			SubcVars = null;
			NodeVars = null;
			LinkVars = null;
			SysVars = null;
			LinkCalcVars = null;
			NodeCalcVars = null;
		}
		//*****************************
		//first time through do this
		//*****************************
		public float[] GetSwmmSystemData(int iPeriod)
		{
			float[] ret = new float[15];

			for (int i = 0; i < 15; i++)
			{
				ret[i] = 0;
			}
			if (CurrentOffset < 1)
			{
				// calculate current file position for the desired time period
				CurrentOffset = StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
				// advance file position to start of subcatch simulation results
				CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + //subcatch results
									nnodes * (nNodeVars + npolluts) + //node results
									nlinks * (nLinkVars + npolluts));  //link results
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				//take advantage of the move pointer
				//since there is no offset where system stats are
				CurrentOffset = (BytesPerPeriod - 15 * sizeof(float));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}

			//read from file
			//these are the 15 indexes 0 to 14 as used in
			//the network explorer
			// Temperature      0
			ret[0] = r.ReadSingle();
			// Rainfall         1
			ret[1] = r.ReadSingle();
			// Snowfall         2
			ret[2] = r.ReadSingle();
			// Losses           3
			ret[3] = r.ReadSingle();
			// Runoff           4
			ret[4] = r.ReadSingle();
			// DWF              5
			ret[5] = r.ReadSingle();
			// GWF              6
			ret[6] = r.ReadSingle();
			// RDII             7
			ret[7] = r.ReadSingle();
			// UserInflow       8
			ret[8] = r.ReadSingle();
			// Lateral          9
			ret[9] = r.ReadSingle();
			// Flooding         10
			ret[10] = r.ReadSingle();
			// Outfalls         11
			ret[11] = r.ReadSingle();
			// Volume           12
			ret[12] = r.ReadSingle();
			// EvaporationRate  13
			ret[13] = r.ReadSingle();
			// PET              14
			ret[14] = r.ReadSingle();

			return ret;
		}

		//*****************************
		//should be two times through
		//*****************************
		public float[] GetSwmmSubcData(int iIndex, int iPeriod)
		{
			float[] ret = new float[8];
			for (int i = 0; i < 8; i++)
			{
				ret[i] = 0;
			}
			if (iIndex >= 0 && r.BaseStream != null)
			{
				// locate subcatchment result data
				if (CurrentOffset < 1)
				{
					CurrentOffset = StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
					CurrentOffset += RECORDSIZE * (iIndex * (nSubcVars + npolluts));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
				}
				else
				{
					//move past the eight floats just read to the same place in the next period
					CurrentOffset = (BytesPerPeriod - 8 * sizeof(float));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
				}
				ret[0] = r.ReadSingle(); //subc[j].rainfall
				ret[1] = r.ReadSingle(); //subc[j].snowfall
				ret[2] = r.ReadSingle(); //subc[j].evap
				ret[3] = r.ReadSingle(); //subc[j].infil
				ret[4] = r.ReadSingle(); //subc[j].runoff
				ret[5] = r.ReadSingle(); //subc[j].gwflow
				ret[6] = r.ReadSingle(); //subc[j].gwelev
				ret[7] = r.ReadSingle(); //subc[j].soilmoi   
			}

			return ret;
		}

		private DataRow GetConduitDataRow(int idx, int j, System.Data.DataTable dt)
		{
			DataRow ret = dt.NewRow();

			GetSwmmQDV(idx, j, ret);

			return ret;
		}

		private double[] GetSwmmQVD(int iIndex, int iPeriod)
		{
			double[] ret = new double[4];
			for (int i = 0; i < 3; i++)
			{
				ret[i] = 0;
			}

			if (iIndex >= 0 && r.BaseStream != null)
			{
				// locate link flow on day of max flow
				if (CurrentOffset < 1)
				{
					CurrentOffset = StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) +
									  nnodes * (nNodeVars + npolluts) +
									  iIndex * (nLinkVars + npolluts));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
				}
				else
				{
					//subtract the values just read from current position
					//and move past the rest of the period
					CurrentOffset = (BytesPerPeriod - 3 * sizeof(float));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
				}
				// The file order is flow, depth, velocity. The array is stored as flow, velocity,
				// depth, and callers index it that way.
				ret[0] = r.ReadSingle();	//flow
				ret[2] = r.ReadSingle();     //depth
				ret[1] = r.ReadSingle();	//velocity
				// Flow times seconds per step gives cubic feet, and 7.48052E-6 turns cubic feet
				// into millions of gallons. 10 cfs over a 300 s step is 3000 cf, about 0.0224 MG.
				// This is a per-step volume that the caller sums.
				ret[3] = (ret[0] * ReportStep * 7.48052E-6);   //volume (MG) = flow * ReportStep * convert cf->mg
			}
			return ret;
		}

		public float[] GetSwmmQDV(int iIndex, int iPeriod)
		{
			float[] ret = new float[3];

			if (iIndex >= 0 && r.BaseStream != null)
			{
				// locate link flow on day of max flow
				if (CurrentOffset < 1)
				{
					CurrentOffset = StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) +
									  nnodes * (nNodeVars + npolluts) +
									  iIndex * (nLinkVars + npolluts));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
				}
				else
				{
					//subtract the values just read from current position
					//and move past the rest of the period
					CurrentOffset = (BytesPerPeriod - 3 * sizeof(float));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
				}

				// Same layout as GetSwmmQVD: the file order is flow, depth, velocity, and the
				// array order is flow, velocity, depth.
				ret[0] = r.ReadSingle();    //flow
				ret[2] = r.ReadSingle();    //depth
				ret[1] = r.ReadSingle();     //velocity
			}
			return ret;
		}

		//*****************************
		//should be two times through
		//*****************************
		private void GetSwmmQDV(int iIndex, int iPeriod, System.Data.DataRow drResult)
		{
			if (iIndex >= 0 && r.BaseStream != null)
			{
				// locate link flow on day of max flow
				if (CurrentOffset < 1)
				{
					CurrentOffset = StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) +
									  nnodes * (nNodeVars + npolluts) +
									  iIndex * (nLinkVars + npolluts));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
				}
				else
				{
					//subtract the values just read from current position
					//and move past the rest of the period
					CurrentOffset = (BytesPerPeriod - 3 * sizeof(float));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
				}
				// These indexes match the conduit table built in ExecuteQuery: 2 FlowRate, 3
				// Velocity, 4 Depth.
				drResult[2] = r.ReadSingle();   //flow
				drResult[4] = r.ReadSingle();   //depth
				drResult[3] = r.ReadSingle();   //velocity
			}
		}

		private DataRow GetJunctionDataRow(int idx, int j, System.Data.DataTable dt)
		{
			DataRow ret = dt.NewRow();

			GetSwmmDTF(idx, j, ret);

			return ret;
		}

		//*****************************
		//should be two times through
		//*****************************
		private void GetSwmmDTF(int iIndex, int iPeriod, System.Data.DataRow drResult)
		{
			if (iIndex >= 0 && r.BaseStream != null)
			{
				// locate max depth on day of peak depth
				if (CurrentOffset < 1)
				{
					CurrentOffset = StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) +
						iIndex * (nNodeVars + npolluts));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
				}
				else
				{
					//subtract the values just read from current position
					//and move past the rest of the period
					CurrentOffset = (BytesPerPeriod - 6 * sizeof(float));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
				}

				//reading data
				// Column 4 is Depth, 2 Inflow and 3 Flooding in the junction table from
				// ExecuteQuery. Head, volume and lateral inflow are read only to move the stream
				// on.
				drResult[4] = r.ReadSingle();			//depth
				r.ReadSingle();							//head
				r.ReadSingle();							//volume
				r.ReadSingle();							//lateral inflow
				drResult[2] = r.ReadSingle();			//total inflow
				drResult[3] = r.ReadSingle();			//flooding rate

			}
		}

		public float[] GetSwmmDTV(int iIndex, int iPeriod)
		{
			float[] ret = new float[3];

			if (iIndex >= 0 && r.BaseStream != null)
			{
				// locate max depth on day of peak depth
				if (CurrentOffset < 1)
				{
					CurrentOffset = StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) +
						iIndex * (nNodeVars + npolluts));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
				}
				else
				{
					//subtract the values just read from current position
					//and move past the rest of the period
					CurrentOffset = (BytesPerPeriod - 6 * sizeof(float));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
				}


				//reading data
				ret[2] = r.ReadSingle();				//depth
				r.ReadSingle();							//head
				ret[1] = r.ReadSingle();				//volume
				r.ReadSingle();							//lateral inflow
				ret[0] = r.ReadSingle();				//total inflow
				r.ReadSingle();							//flooding rate
			}

			return ret;
		}

		public float[] GetSwmmDTF(int iIndex, int iPeriod)
		{
			float[] ret = new float[3];

			if (iIndex >= 0 && r.BaseStream != null)
			{
				// locate max depth on day of peak depth
				if (CurrentOffset < 1)
				{
					CurrentOffset = StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) +
						iIndex * (nNodeVars + npolluts));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
				}
				else
				{
					//subtract the values just read from current position
					//and move past the rest of the period
					CurrentOffset = (BytesPerPeriod - 6 * sizeof(float));
					r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
				}


				//reading data
				ret[2] = r.ReadSingle();				//depth
				r.ReadSingle();							//head
				r.ReadSingle();							//volume
				r.ReadSingle();							//lateral inflow
				ret[0] = r.ReadSingle();				//total inflow
				ret[1] = r.ReadSingle();				//flooding rate
			}

			return ret;
		}

		/// <summary>
		/// For each plotted storm row whose conduit is in the open file, writes one _ModelCondStats
		/// row with that storm's maxima and volume. Rows naming an unknown conduit are skipped.
		/// Always returns 0.
		/// </summary>
		public int CompileConduitStormStats(string sDBName, double GageStatsFlowRate, double CfsToMG)
		{

			int ret = 0;

			//needs to compile the storm stats for a specified storm date during the output filter

			string sSQL = "SELECT Storm, Conduit, StormStart, StormEnd " +
				" FROM Gages, Storms " +
				" WHERE Storms.Plot = True";
			System.Data.OleDb.OleDbConnection dbMDB = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + sDBName);
			System.Data.OleDb.OleDbCommand dbCommand = new OleDbCommand(sSQL, dbMDB);

			try
			{
				//open the database
				dbMDB.Open();

				System.Data.OleDb.OleDbDataReader dbReader;

				//execute the sql command
				dbReader = dbCommand.ExecuteReader();
				while (dbReader.Read())
				{
					string sStorm = dbReader.GetString(0);
					string sConduit = dbReader.GetString(1);
					DateTime dtStart = dbReader.GetDateTime(2);
					DateTime dtEnd = dbReader.GetDateTime(3);

					//get the conduit index
					int idx = LinksIndexOf(sConduit);

					//get conduit stats for this storm
					if (idx > -1)
					{
						double[] dblMax = GetConduitMaxOverPeriod(idx, dtStart, dtEnd);

						// OleDb binds ? placeholders by position and ignores the names, so the
						// AddWithValue order must match the column list. dblMax holds flow in 0,
						// velocity in 1, depth in 2 and volume in 3.
						sSQL = "INSERT INTO _ModelCondStats (Storm, Conduit, MaxFlowRate, VolMG, MaxVelocity, MaxCDepth, FileName) ";
						sSQL = sSQL + " VALUES (?, ?, ?, ?, ?, ?, ?)";

						System.Data.OleDb.OleDbCommand dbCmdIns = new OleDbCommand(sSQL, dbMDB);
						dbCmdIns.Parameters.AddWithValue("@Storm", sStorm);
						dbCmdIns.Parameters.AddWithValue("@Conduit", sConduit);
						dbCmdIns.Parameters.AddWithValue("@MaxFlowRate", dblMax[0]);
						dbCmdIns.Parameters.AddWithValue("@VolMG", dblMax[3]);
						dbCmdIns.Parameters.AddWithValue("@MaxVelocity", dblMax[1]);
						dbCmdIns.Parameters.AddWithValue("@MaxCDepth", dblMax[2]);
						dbCmdIns.Parameters.AddWithValue("@FileName", this.sOUTFilename);
						dbCmdIns.ExecuteNonQuery();

					}

				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				dbCommand = null;
				dbMDB.Close();
				dbMDB = null;
			}

			return ret;

		}

		/// <summary>
		/// For each plotted storm row whose junction is in the open file, writes one
		/// _ModelJuncStats row with the peak depth. Unknown junctions are skipped. Always returns
		/// 0.
		/// </summary>
		public int CompileJunctionStormStats(string sDBName)
		{

			int ret = 0;

			//needs to compile the storm stats for a specified storm date during the output filter

			string sSQL = "SELECT Storm, Junction, StormStart, StormEnd " +
				" FROM Gages, Storms " +
				" WHERE Storms.Plot = True";
			System.Data.OleDb.OleDbConnection dbMDB = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + sDBName);
			System.Data.OleDb.OleDbCommand dbCommand = new OleDbCommand(sSQL, dbMDB);

			try
			{
				//open the database
				dbMDB.Open();

				System.Data.OleDb.OleDbDataReader dbReader;

				//execute the sql command
				dbReader = dbCommand.ExecuteReader();
				while (dbReader.Read())
				{
					string sStorm = dbReader.GetString(0);
					string sNode = dbReader.GetString(1);
					DateTime dtStart = dbReader.GetDateTime(2);
					DateTime dtEnd = dbReader.GetDateTime(3);

					//get the node index
					int idx = NodesIndexOf(sNode);

					//get junction stats for this storm
					if (idx > -1)
					{
						double dblMax = GetMaxDepthOverPeriod(idx, dtStart, dtEnd);

						// Placeholders are bound by position, so the parameter order below must
						// match this column list.
						sSQL = "INSERT INTO _ModelJuncStats (Storm, Junction, MaxDepth, FileName) ";
						sSQL = sSQL + " VALUES (?, ?, ?, ?)";

						System.Data.OleDb.OleDbCommand dbCmdIns = new OleDbCommand(sSQL, dbMDB);
						dbCmdIns.Parameters.AddWithValue("@Storm", sStorm);
						dbCmdIns.Parameters.AddWithValue("@Junction", sNode);
						dbCmdIns.Parameters.AddWithValue("@MaxDepth", dblMax);
						dbCmdIns.Parameters.AddWithValue("@FileName", this.sOUTFilename);
						dbCmdIns.ExecuteNonQuery();

					}

				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				dbCommand = null;
				dbMDB.Close();
				dbMDB = null;
			}

			return ret;

		}

		/// <summary>
		/// Maximum node depth over periods stamped within [dt1, dt2], both ends included. Returns 0
		/// when no period falls in range or no depth is positive.
		/// </summary>
		private double GetMaxDepthOverPeriod(int idx, System.DateTime dt1, System.DateTime dt2)
		{
			double ret = 0;
			int i = 0;
			DateTime dt = this.StartDateTime;
			// Period i is stamped StartDateTime + (i+1) × ReportStep. With a 300 s step, period 0
			// is 5 minutes after the start.
			dt = dt.AddSeconds(this.ReportStep);

			//zero out the file offset
			this.ResetCurrentOffset();

			while (i < this.nperiods)
			{
				if (dt.Ticks >= dt1.Ticks && dt.Ticks <= dt2.Ticks)
				{

					double dblTmp = GetSwmmDepth2(idx, i);

					if (dblTmp > ret)
					{
						ret = dblTmp;
					}

				}


				i += 1;
				dt = dt.AddSeconds(this.ReportStep);

				// Stops once the next stamp passes dt2, so later periods are never read.
				if (dt.Ticks > dt2.Ticks)
				{
					break;
				}
			}


			return ret;
		}

		/// <summary>
		/// Returns the maxima of flow, velocity and depth in 0–2 and the summed per-step volume in
		/// 3, over periods stamped within [dt1, dt2]. All four are 0 when no period falls in range.
		/// </summary>
		private double[] GetConduitMaxOverPeriod(int idx, System.DateTime dt1, System.DateTime dt2)
		{
			double[] ret = new double[4];
			int i;
			double dblVol;
			DateTime dt;

			for (int j = 0; j < 3; j++)
			{
				ret[j] = 0;
			}

			i = 0;
			dblVol = 0;
			dt = this.StartDateTime;
			// The first stamp is one report step after the start, the same stamping as
			// GetMaxDepthOverPeriod.
			dt = dt.AddSeconds(this.ReportStep);

			//zero out the file offset
			this.ResetCurrentOffset();

			while (i < this.nperiods)
			{
				//determine if the date time is in this period
				if (dt.Ticks >= dt1.Ticks && dt.Ticks <= dt2.Ticks)
				{
					double[] dblQDVV = GetSwmmQVD(idx, i);

					dblVol = dblVol + dblQDVV[3];

					//test the values in this period: flow, velocity, depth
					for (int j = 0; j < 3; j++)
					{
						if (dblQDVV[j] > ret[j])
						{
							ret[j] = dblQDVV[j];
						}

					}
				}



				i += 1;
				dt = dt.AddSeconds(this.ReportStep);

				if (dt.Ticks > dt2.Ticks)
				{
					break;
				}
			}

			ret[3] = dblVol;
			return ret;
		}

		public System.Data.DataTable ExecuteQuery(string sSQL)
		{

			System.Data.DataTable dt = new DataTable();

			try
			{
				//plan to execute certain types of SQL expressions that we know
				//we will need for model results

				//determine query type
				int iJuncLoc = sSQL.IndexOf("[Junction");
				int iCondLoc = sSQL.IndexOf("[Conduit");

				//determine expression to evaluate
				int i = sSQL.IndexOf("='");
				string sName = "";
				int j1 = i + 2;
				while (sSQL.Substring(j1, 1) != "'")
				{
					sName += sSQL.Substring(j1, 1);
					j1++;
				}

				//determine date time range
				DateTime dt1 = this.StartDateTime;
				DateTime dt2 = this.EndDateTime;

				// The optional range is read from "BETWEEN #...#" and the first "AND #...#" with
				// Convert.ToDateTime. Without it the whole simulation span is used.
				i = sSQL.IndexOf("BETWEEN #");
				if (i > 0)
				{
					//time range
					string sDt1 = "";
					j1 = i + 9;
					while (sSQL.Substring(j1, 1) != "#")
					{
						sDt1 += sSQL.Substring(j1, 1);
						j1++;
					}

					i = sSQL.IndexOf("AND #");
					string sDt2 = "";
					j1 = i + 5;
					while (sSQL.Substring(j1, 1) != "#")
					{
						sDt2 += sSQL.Substring(j1, 1);
						j1++;
					}

					dt1 = System.Convert.ToDateTime(sDt1);
					dt2 = System.Convert.ToDateTime(sDt2);
				}

				//create the return type, a datatable
				if (iJuncLoc > 0)
				{
					dt.Columns.Add("Junction", System.Type.GetType("System.String"));
					dt.Columns.Add("DayTime", System.Type.GetType("System.DateTime"));
					dt.Columns.Add("Inflow", System.Type.GetType("System.Single"));
					dt.Columns.Add("Flooding", System.Type.GetType("System.Single"));
					dt.Columns.Add("Depth", System.Type.GetType("System.Single"));
				}
				else if (iCondLoc > 0)
				{
					dt.Columns.Add("Conduit", System.Type.GetType("System.String"));
					dt.Columns.Add("DayTime", System.Type.GetType("System.DateTime"));
					dt.Columns.Add("FlowRate", System.Type.GetType("System.Single"));
					dt.Columns.Add("Velocity", System.Type.GetType("System.Single"));
					dt.Columns.Add("Depth", System.Type.GetType("System.Single"));
					dt.Columns.Add("Event", System.Type.GetType("System.Int32"));
				}
				dt.Columns.Add("FileName", System.Type.GetType("System.String"));

				//loop through the time period getting the data
				DateTime dt0 = this.StartDateTime;

				//first record timestep at the start datetime per swmm
				dt0 = dt0.AddSeconds(this.ReportStep);

				if (iJuncLoc > 0)
				{
					//retrieve results for this node
					int idx = this.NodesIndexOf(sName);

					//zero out the file offset
					this.ResetCurrentOffset();

					for (int iCtr = 0; iCtr < this.NPeriods; iCtr++)
					{
						//determine if the date time is in this period
						if (dt0.Ticks >= dt1.Ticks && dt0.Ticks <= dt2.Ticks)
						{
							// When the name is not in the file, idx is -1 and nothing is read. The
							// row then holds only name, time and file name.
							DataRow dr = GetJunctionDataRow(idx, iCtr, dt);
							dr[0] = sName;
							dr[1] = dt0;
							dr[5] = sOUTFilename;

							dt.Rows.Add(dr);
						}

						dt0 = dt0.AddSeconds(this.ReportStep);

						if (dt0.Ticks > dt2.Ticks)
						{
							break;
						}
					}



				}
				else if (iCondLoc > 0)
				{
					//retrieve results for a conduit
					int idx = this.LinksIndexOf(sName);

					//zero out the file offset
					this.ResetCurrentOffset();

					for (int iCtr = 0; iCtr < this.NPeriods; iCtr++)
					{
						//determine if the date time is in this period
						if ((dt0.Ticks >= dt1.Ticks) && (dt0.Ticks <= dt2.Ticks))
						{
							DataRow dr = GetConduitDataRow(idx, iCtr, dt);
							dr[0] = sName;
							dr[1] = dt0;
							// Event is 0 for every row built here.
							dr[5] = 0; //non-max -- only put drQtable.NewRow in, need something at index 5
							dr[6] = sOUTFilename;

							dt.Rows.Add(dr);
						}

						dt0 = dt0.AddSeconds(this.ReportStep);

						if (dt0.Ticks > dt2.Ticks)
						{
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Error in SWMM5iFace.ExecuteQuery");
				System.Windows.Forms.MessageBox.Show(sSQL, "sSQL = ");

			}


			return dt;
		}

		public float SubcInpVar(int iSubc, int iVar)
		{
			return (float)SubcInpVars[iSubc + iVar];
		}

		public float NodeInpVar(int iNode, int iVar)
		{
			// Assumes three input values per node: the code, the invert at index 1, and the value
			// NodeGre adds to the invert at index 2.
			return (float)NodeInpVars[(iNode * 3) + iVar];    //each node has 3 vars
		}


		public float LinkInpVar(int iLink, int iVar)
		{
			// Assumes five input values per link, with the code at index 0.
			return (float)LinkInpVars[(iLink * 5) + iVar];    //each link has 5 vars
		}


		public int LinksUSNodeIndexOf(string sLinkID)
		{
			// will return the index of the US node of link sLinkID
			string[] teststring = sLinkID.Split('_', ':', '-');

			return this.NodesIndexOf(teststring[0]);
		}

		public int LinksDSNodeIndexOf(string sLinkID)
		{
			// will return the index of the DS node of link sLinkID
			int i = -1;
			string[] teststring = sLinkID.Split('_', ':', '-');

			// Without a separator there is no second token, so -1 is returned.
			if (teststring.Length > 1)
			{
				i = this.NodesIndexOf(teststring[1]);
			}

			return i;

		}

		public float NodeInv(int iNode)
		{
			// will return the node invert elevation of node iNode (an index)
			return NodeInpVar(iNode, 1);
		}
		public float NodeGre(int iNode)
		{
			// will return the node GRE elevation of node iNode (an index)
			return NodeInpVar(iNode, 2) + NodeInpVar(iNode, 1);
		}
		public float LinkUSCrown(int iLink)
		{
			// will return the link US Crown of link iLink (an index)
			float ret = 0;

			//iLink is the index
			int idx = this.LinksUSNodeIndexOf(this.LinksList[iLink].ToString()); //node index of the us node
			if (idx > -1)
			{
				// Link input values 1 and 3 plus the upstream node invert. Returns 0 when the
				// upstream node name does not resolve.
				ret = this.LinkInpVar(iLink, 1) + this.LinkInpVar(iLink, 3) + this.NodeInv(idx);
			}
			return ret;
		}
		public float LinkDSCrown(int iLink)
		{
			// will return the link DS Crown of link iLink (an index)
			float ret = 0;

			//iLink is the index
			int idx = this.LinksDSNodeIndexOf(this.LinksList[iLink].ToString()); //node index of the ds node
			if (idx > -1)
			{
				// Link input values 2 and 3 plus the downstream node invert. Returns 0 when there
				// is no downstream token or it does not resolve.
				ret = this.LinkInpVar(iLink, 2) + this.LinkInpVar(iLink, 3) + this.NodeInv(idx);
			}
			return ret;
		}

		//property to return the number of report periods
		public int NPeriods
		{
			get { return nperiods; }
		}
		public int FlowUnits
		{
			get { return flowunits; }
			set
			{
				// The factor getters read flowunits, so it must be assigned before them.
				flowunits = value;
				Qfctr = cfsfctr;
				Vfctr = fpsfctr;
				Dfctr = ftfctr;
			}
		}
		public string StrFlowUnits
		{
			get
			{
				switch (this.flowunits)
				{
					case 0: return "cfs";
					case 1: return "gpm";
					case 2: return "MGD";
					case 3: return "CMS";
					case 4: return "LPS";
					case 5: return "MLD";
					default: return "{unknown}";
				}
			}
		}

		public string StrVolUnits
		{
			get
			{
				switch (this.flowunits)
				{
					case 0: return "CF";
					case 1: return "CF";
					case 2: return "CF";
					case 3: return "CM";
					case 4: return "CM";
					case 5: return "CM";
					default: return "{unknown}";
				}
			}
		}

		public string StrDepthUnits
		{
			get
			{
				switch (this.flowunits)
				{
					case 0: return "ft";
					case 1: return "ft";
					case 2: return "ft";
					case 3: return "m";
					case 4: return "m";
					case 5: return "m";
					default: return "{unknown}";
				}
			}
		}

		public string StrVelUnits
		{
			get
			{
				switch (this.flowunits)
				{
					case 0: return "fps";
					case 1: return "fps";
					case 2: return "fps";
					case 3: return "mps";
					case 4: return "mps";
					case 5: return "mps";
					default: return "{unknown}";
				}
			}
		}

		public double Vol_2_VolUnits(double _vol)
		{
			return _vol;
		}
		/// <summary>
		/// Volume over one report step, in cubic feet for codes 0–2 and cubic metres for 3–5. 1 MGD
		/// over 300 s is 300 × 1.5472 = 464.16 CF, and 100 gpm over 300 s is 500 gallons, about
		/// 66.8 CF. Unknown codes return 1.
		/// </summary>
		public double InstFlow_2_Volume(double _instflow)
		{
			//result should be in cubic feet for USA, cubic meters for international units.
			switch (this.flowunits)
			{
				case 0: return _instflow * this.reportstep;
				case 1: return _instflow / 60 * this.reportstep / 7.4805;
				case 2: return _instflow * this.reportstep * 1.5472;
				case 3: return _instflow * this.reportstep;
				case 4: return _instflow * this.reportstep / 1000;
				case 5: return _instflow * this.reportstep / 86.4;
				default: return 1;
			}
		}


		public float cfsfctr
		{
			get
			{
				switch (flowunits)
				{
					case 0: return 1.0F;                    // Converts CFS to CFS
					case 1: return 0.00222801F;             // Convert GPM to CFS
					case 2: return 1.54723F;                // Convert MGD to CFS
					case 3: return 35.3147F;                // Converts CMS to CFS
					case 4: return 0.0353147F;              // Converts LPS to CFS
					case 5: return 0.408734F;               // Converts MLD to CFS
					default: return 1;
				}
			}
		}

		public float fpsfctr
		{
			get
			{
				switch (flowunits)
				{
					//all velocities are ft/s
					case 0: return 1.0F;   // Converts FPS to FPS
					case 1: return 1.0F;
					case 2: return 1.0F;
					case 3: return 3.28084F;  // Converts MPS to FPS
					case 4: return 3.28084F;
					case 5: return 3.28084F;
					default: return 1;
				}
			}
		}

		public float ftfctr
		{
			get
			{
				switch (flowunits)
				{
					case 0: return 1.0F;
					case 1: return 1.0F;
					case 2: return 1.0F;
					case 3: return 3.28084F;  // Converts M to Feet
					case 4: return 3.28084F;
					case 5: return 3.28084F;
					default: return 1;
				}
			}
		}

		public int NSubcatch
		{
			get { return nsubcatch; }
		}

		public int NNodes
		{
			get { return nnodes; }
		}

		public int NLinks
		{
			get { return nlinks; }
		}

		public int NPollutes
		{
			get { return npolluts; }
		}

		public int ReportStep
		{
			get { return reportstep; }
		}

		public long StartDateTicks
		{
			get
			{
				// startdate counts days from this base, and its fraction is the time of day, so
				// 0.25 adds 6 hours.
				DateTime dt = new DateTime(1899, 12, 30, 0, 0, 0, 0);
				dt = dt.AddDays(startdate);
				return dt.Ticks;
			}
		}

		public System.DateTime StartDateTime
		{
			get
			{
				return new DateTime(this.StartDateTicks);
				
			}
		}

		public System.DateTime EndDateTime
		{
			get
			{
				// The end is the stamp of the last period. 288 periods of 300 s span 86400 s, one
				// day after the start.
				return (new DateTime(this.StartDateTicks)).AddSeconds(this.ReportStep * this.NPeriods);
			}
		}

		public int Version
		{
			get { return version; }
		}

		/// <summary>
		/// Returns 3 when the file is missing, 2 when it is too short, 1 when the trailer check
		/// fails, and 0 after reading the sizes and timing. Names and input data are not loaded.
		/// </summary>
		public int QuickOpenSwmmOutFile(string outFile)
		{
			int i;
			int len;
			int err = 2;
			sOUTFilename = outFile;
			System.IO.FileStream fs;
			if (System.IO.File.Exists(outFile) == false)
			{
				return 3;
			}
			try
			{
				//open output file for reading
				fs = new System.IO.FileStream(outFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			r = new System.IO.BinaryReader(fs);

			// A file shorter than 56 bytes cannot hold the trailer and the size header, so 2 is
			// returned.
			if (fs.Length < 14 * RECORDSIZE)
			{
				r.Close();
				return err;
			}

			//check if valid file
			r.BaseStream.Seek((int)fs.Length - 5 * RECORDSIZE, System.IO.SeekOrigin.Begin);

			// The file ends with five ints: offset0, StartPos, period count, an error code, and a
			// number that must equal the first int of the file.
			this.offset0 = r.ReadInt32();
			this.StartPos = r.ReadInt32();
			this.nperiods = r.ReadInt32();
			//error code
			len = r.ReadInt32();
			//magic number at end of file
			i = r.ReadInt32();

			//magic number at start of file
			r.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
			if (r.ReadInt32() != i)
			{
				err = 1;
			}
			else if (len != 0)
			{
				err = 1;
			}
			else if (nperiods == 0)
			{
				err = 1;
			}
			else
			{
				err = 0;
			}
			if (err > 0)
			{
				r.Close();

				return err;
			}

			//read problem size information
			this.version = r.ReadInt32();
			this.FlowUnits = r.ReadInt32();
			this.nsubcatch = r.ReadInt32();
			this.nnodes = r.ReadInt32();
			this.nlinks = r.ReadInt32();
			this.npolluts = r.ReadInt32();

			//seek through the header
			int offsetHdr = (this.nsubcatch + 2 + 3 * this.nnodes + 4 + 5 * this.nlinks + 6) * RECORDSIZE;

			offsetHdr = offsetHdr + this.offset0;

			r.BaseStream.Seek(offsetHdr, System.IO.SeekOrigin.Begin);

			this.nSubcVars = r.ReadInt32();
			offsetHdr = offsetHdr + (this.nSubcVars + 1) * RECORDSIZE;
			r.BaseStream.Seek(offsetHdr, System.IO.SeekOrigin.Begin);

			this.nNodeVars = r.ReadInt32();
			offsetHdr = offsetHdr + (this.nNodeVars + 1) * RECORDSIZE;
			r.BaseStream.Seek(offsetHdr, System.IO.SeekOrigin.Begin);

			this.nLinkVars = r.ReadInt32();
			offsetHdr = offsetHdr + (this.nLinkVars + 1) * RECORDSIZE;
			r.BaseStream.Seek(offsetHdr, System.IO.SeekOrigin.Begin);

			this.nSystVars = r.ReadInt32();
			offsetHdr = offsetHdr + (this.npolluts + 1) * RECORDSIZE;
			r.BaseStream.Seek(offsetHdr, System.IO.SeekOrigin.Begin);

			int Qdate;
			Qdate = r.ReadInt32();

			//compute # bytes used for results in each reporting period
			this.nSubcVars = this.nSubcVars - this.npolluts;            //minus 1 if no pond irriation
			this.nNodeVars = this.nNodeVars - this.npolluts;            //minus 1 if no infiltration routing
			this.nLinkVars = this.nLinkVars - this.npolluts;            //minus 2 if storage units

			int bytes1;
			bytes1 = RECORDSIZE * (this.nsubcatch * (this.nSubcVars + this.npolluts) + this.nnodes * (this.nNodeVars + this.npolluts) +
				this.nlinks * (this.nLinkVars + this.npolluts) + this.nSystVars + 2);

			//get output start date and report step
			r.BaseStream.Seek(this.StartPos - 3 * RECORDSIZE, System.IO.SeekOrigin.Begin);
			this.startdate = r.ReadDouble();
			this.reportstep = r.ReadInt32();

			//record variables that vary per reporting period
			this.BytesPerPeriod = bytes1;

			return err;
		}

		//*****************************
		//reads a binary output file to get data //sets FlowUnits to whats in the binary
		//*****************************
		public int OpenSwmmOutFile(string outFile)
		{
			int i, j;
			int len;
			int err = 2;
			float dtmp;
			int itmp;
			int offset1;

			this.sOUTFilename = outFile;

			if (System.IO.File.Exists(outFile) == false)
			{
				return 3;
			}
			try
			{
				//open output file for reading
				this.fs = new System.IO.FileStream(outFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			r = new System.IO.BinaryReader(fs);

			if (fs.Length < 14 * RECORDSIZE)
			{
				r.Close();
				return err;
			}

			//check if valid file
			r.BaseStream.Seek((int)fs.Length - ((RECORDSIZE * 5)), System.IO.SeekOrigin.Begin);

			this.offset0 = r.ReadInt32();
			this.StartPos = r.ReadInt32();
			this.nperiods = r.ReadInt32();
			//error code
			len = r.ReadInt32();
			//magic number at end of file
			i = r.ReadInt32();

			//magic number at start of file
			r.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
			if (r.ReadInt32() != i)
			{
				err = 1;
			}
			else if (len != 0)
			{
				err = 1;
			}
			else if (nperiods == 0)
			{
				err = 1;
			}
			else
			{
				err = 0;
			}
			if (err > 0)
			{
				r.Close();

				return err;
			}

			//read problem size information
			this.version = r.ReadInt32();
			this.FlowUnits = r.ReadInt32();
			this.nsubcatch = r.ReadInt32();
			this.nnodes = r.ReadInt32();
			this.nlinks = r.ReadInt32();
			this.npolluts = r.ReadInt32();

			//find list of subcatchment names
			SubsList = new ArrayList(nsubcatch);
			for (i = 0; i < nsubcatch; i++)
			{
				int nchar;
				nchar = r.ReadInt32();

				string name = new String(r.ReadChars(nchar));

				SubsList.Add(name);
			}

			//find list of node names
			NodesList = new ArrayList(nnodes);
			for (i = 0; i < nnodes; i++)
			{
				int nchar;
				nchar = r.ReadInt32();

				string name = new String(r.ReadChars(nchar));

				NodesList.Add(name);
			}

			//find list of link names
			LinksList = new ArrayList(nlinks);
			for (i = 0; i < nlinks; i++)
			{
				int nchar;
				nchar = r.ReadInt32();

				string name = new String(r.ReadChars(nchar));

				LinksList.Add(name);
			}

			//find list of pollutant names
			PollsList = new ArrayList(npolluts);
			for (i = 0; i < npolluts; i++)
			{
				int nchar;
				nchar = r.ReadInt32();

				string name = new String(r.ReadChars(nchar));

				PollsList.Add(name);
			}

			NodeINVs = new ArrayList(nnodes);
			NodeGREs = new ArrayList(nnodes);
			LinkUSCrowns = new ArrayList(nlinks);
			LinkDSCrowns = new ArrayList(nlinks);

			//find pollutant codes
			for (i = 0; i < npolluts; i++)
			{
				itmp = r.ReadInt32();
			}

			//get subcatchment input variables
			this.ISub = r.ReadInt32();
			for (j = 0; j < ISub; j++)
			{
				itmp = r.ReadInt32();
			}

			//set subcatchment input data
			SubcInpVars = new System.Collections.ArrayList(nsubcatch);
			for (j = 0; j < ISub * nsubcatch; j++)
			{
				dtmp = r.ReadSingle();
				SubcInpVars.Add(dtmp);
			}


			//get node input variables
			INod = r.ReadInt32();

			//loop and read and record index
			for (j = 0; j < INod; j++)
			{
				itmp = r.ReadInt32();
			}

			//get input data handled differently, each read returns either a code
			//or a value
			NodeInpVars = new System.Collections.ArrayList(INod * nnodes);
			for (j = 0; j < INod * nnodes; j++)
			{
				//readfloat
				if ((j % INod) == 0)
				{
					itmp = r.ReadInt32();
					// always zero ?
					NodeInpVars.Add((float)itmp);
				}
				else
				{
					dtmp = r.ReadSingle();
					NodeInpVars.Add(dtmp);
				}
			}

			//now link input data
			ILin = r.ReadInt32();

			//loop and read and record index
			for (j = 0; j < ILin; j++)
			{
				itmp = r.ReadInt32();
			}

			//get input data
			LinkInpVars = new System.Collections.ArrayList(ILin * nlinks);
			for (j = 0; j < ILin * nlinks; j++)
			{

				//readfloat
				if ((j % ILin) == 0)
				{
					itmp = r.ReadInt32();
					// always zero ?
					LinkInpVars.Add((float)itmp);
				}
				else
				{
					dtmp = r.ReadSingle();
					LinkInpVars.Add(dtmp);
				}

			}

			//seek through the header looking for results variables ...

			//compute offset in bytes for record on nSubcVars
			offset1 = (this.nsubcatch + 2 + 3 * this.nnodes + 4 + 5 * this.nlinks + 6) * RECORDSIZE;

			offset1 = offset1 + this.offset0;

			r.BaseStream.Seek(offset1, System.IO.SeekOrigin.Begin);

			//read the nSubcVars
			nSubcVars = r.ReadInt32();

			//move past the subcatchment variables.  We already have all the possible variables
			offset1 = offset1 + (this.nSubcVars + 1) * RECORDSIZE;
			r.BaseStream.Seek(offset1, System.IO.SeekOrigin.Begin);

			//read the nNodeVars
			nNodeVars = r.ReadInt32();

			offset1 = offset1 + (this.nNodeVars + 1) * RECORDSIZE;
			r.BaseStream.Seek(offset1, System.IO.SeekOrigin.Begin);

			//read the nLinkVars
			nLinkVars = r.ReadInt32();

			offset1 = offset1 + (this.nLinkVars + 1) * RECORDSIZE;
			r.BaseStream.Seek(offset1, System.IO.SeekOrigin.Begin);

			//read the nSystVars
			nSystVars = r.ReadInt32();
			offset1 = offset1 + (this.npolluts + 1) * RECORDSIZE;
			r.BaseStream.Seek(offset1, System.IO.SeekOrigin.Begin);

			int Qdate;
			Qdate = r.ReadInt32();

			//now our item variables are set, it would seem that swmm5 writes
			//one value per variable and that is how we know the number of
			//variables.  nSubcVars,nNodeVars,nLinkVars,nSystVars is the number
			//of variables for each result
			this.nSubcVars = this.nSubcVars - this.npolluts;            //minus 1 if no pond irriation
			this.nNodeVars = this.nNodeVars - this.npolluts;            //minus 1 if no infiltration routing
			this.nLinkVars = this.nLinkVars - this.npolluts;            //minus 2 if storage units

			//compute # bytes used for results in each reporting period
			int bytes1;
			// Each period holds every subcatchment, node, link and system value plus 2 records for
			// its 8-byte date. With 2 subcatchments of 8 values, 3 nodes of 6, 1 link of 5, 15
			// system values and no pollutants that is 16+18+5+15+2 = 56 records, 224 bytes.
			bytes1 = RECORDSIZE * (
				(this.nsubcatch * (this.nSubcVars + this.npolluts)) +
				(this.nnodes * (this.nNodeVars + this.npolluts)) +
				(this.nlinks * (this.nLinkVars + this.npolluts)) +
				this.nSystVars + 2);

			//seek from beginning until the correct position found
			r.BaseStream.Seek(this.StartPos - (3 * RECORDSIZE), System.IO.SeekOrigin.Begin);

			//get the output start date
			this.startdate = r.ReadDouble();

			this.reportstep = r.ReadInt32();

			//record variables that vary per reporting period
			this.BytesPerPeriod = bytes1;

			return err;
		}

		/// <summary>
		/// The random-access link readers take value 4 here, 3, 2, 1 and 0 below, in LinkVars
		/// order. A negative index returns -999.99 without reading.
		/// </summary>
		public double GetSwmmCap(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += (RECORDSIZE) * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 this.nnodes * (this.nNodeVars + this.npolluts) +
								 iIndex * (this.nLinkVars + this.npolluts) +
								 4);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		public double GetSwmmF(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += (RECORDSIZE) * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 this.nnodes * (this.nNodeVars + this.npolluts) +
								 iIndex * (this.nLinkVars + this.npolluts) +
								 3);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		public double GetSwmmV(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += (RECORDSIZE) * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 this.nnodes * (this.nNodeVars + this.npolluts) +
								 iIndex * (this.nLinkVars + this.npolluts) +
								 2);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		public double GetSwmmD(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += (RECORDSIZE) * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 this.nnodes * (this.nNodeVars + this.npolluts) +
								 iIndex * (this.nLinkVars + this.npolluts) +
								 1);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		public double GetSwmmQ(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += (RECORDSIZE) * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 this.nnodes * (this.nNodeVars + this.npolluts) +
								 iIndex * (this.nLinkVars + this.npolluts));

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		/// <summary>
		/// The random-access node readers take value 0 here and 1 to 5 below, in NodeVars order. A
		/// negative index returns -999.99.
		/// </summary>
		public double GetSwmmDepth(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += RECORDSIZE * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 iIndex * (this.nNodeVars + this.npolluts));

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}


		/// <summary>
		/// Sequential form of GetSwmmDepth. After one float, moving BytesPerPeriod minus 4 reaches
		/// the same node's depth in the next period.
		/// </summary>
		public double GetSwmmDepth2(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			if (CurrentOffset < 1)
			{
				//When reading data for the first time with each iFace call
				//we have to select the correct offset
				CurrentOffset = (this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE);
				//2 is the offset to get where the variables start from the reportperiod node
				CurrentOffset += (RECORDSIZE * (this.nsubcatch * (this.nSubcVars + this.npolluts) + iIndex * (this.nNodeVars + this.npolluts)));
				r.BaseStream.Seek(CurrentOffset, System.IO.SeekOrigin.Begin);
			}
			else
			{
				//just move pointer instead of seek
				CurrentOffset = BytesPerPeriod - RECORDSIZE;
				r.BaseStream.Seek(CurrentOffset, System.IO.SeekOrigin.Current);
			}


			dReturn = (double)r.ReadSingle();

			return dReturn;
		}

		public double GetSwmmHGL(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += RECORDSIZE * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 iIndex * (this.nNodeVars + this.npolluts) + 1);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		public double GetSwmmVol(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += RECORDSIZE * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 iIndex * (this.nNodeVars + this.npolluts) + 2);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		public double GetSwmmLInf(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += RECORDSIZE * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 iIndex * (this.nNodeVars + this.npolluts) + 3);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		public double GetSwmmTInf(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += RECORDSIZE * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 iIndex * (this.nNodeVars + this.npolluts) + 4);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		public double GetSwmmFlood(int iIndex, int iPeriod)
		{
			double dReturn;
			if (iIndex < 0 || r.BaseStream == null)
			{
				dReturn = -999.99;
				return dReturn;
			}

			long offset;
			offset = this.StartPos + iPeriod * BytesPerPeriod + 2 * RECORDSIZE;
			offset += RECORDSIZE * (this.nsubcatch * (this.nSubcVars + this.npolluts) +
								 iIndex * (this.nNodeVars + this.npolluts) + 5);

			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		/// <summary>
		/// Random access by type (SUBCATCH to SYS), item and variable, with no use of
		/// CurrentOffset. An unknown type returns 0 without reading.
		/// </summary>
		public double GetSwmmResult(int iType, int iIndex, int vIndex, int period)
		{
			//Hydrograph query, JunctionInfo query etc.
			double dReturn = 0;
			long offset;

			offset = this.StartPos + period * this.BytesPerPeriod + 2 * RECORDSIZE;

			//subcatchments
			if (iType == SUBCATCH)
			{
				offset += RECORDSIZE * (iIndex * (nSubcVars + npolluts) +
					vIndex);
			}
			else if (iType == NODE)
			{
				offset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + //subcatch results
					iIndex * (nNodeVars + npolluts) +		//node results
					vIndex);									//variable
			}
			else if (iType == LINK)
			{
				offset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + //subcatch results
									  nnodes * (nNodeVars + npolluts) +		//node results
									  iIndex * (nLinkVars + npolluts) +  //link results
									  vIndex);									//variable
			}
			else if (iType == SYS)
			{
				offset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + //subcatch results
					nnodes * (nNodeVars + npolluts) +		//node results
					nlinks * (nLinkVars + npolluts) +		//link results
					vIndex);									//variable
			}
			else
			{
				return dReturn;
			}

			//set position of filestream to read the data
			r.BaseStream.Seek(offset, System.IO.SeekOrigin.Begin);

			//read from the binary
			dReturn = (double)r.ReadSingle();

			return dReturn;
		}

		/// <summary>
		/// Relative mode holds only when the previous call used the same type, item and variable
		/// for the period just before.
		/// </summary>
		public double GetSwmmResult2(int iType, int iIndex, int vIndex, int period)
		{
			double dReturn = 0;

			if (CurrentOffset < 1)
			{
				//When reading data for the first time with each iFace call
				//we have to select the correct offset
				CurrentOffset = (this.StartPos + period * this.BytesPerPeriod + 2 * RECORDSIZE);

				//subcatchments
				if (iType == SUBCATCH)
				{
					CurrentOffset += RECORDSIZE * (iIndex * (nSubcVars + npolluts) +
						vIndex);
				}
				else if (iType == NODE)
				{
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + //subcatch results
						iIndex * (nNodeVars + npolluts) +		//node results
						vIndex);									//variable
				}
				else if (iType == LINK)
				{
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + //subcatch results
										  nnodes * (nNodeVars + npolluts) +		//node results
										  iIndex * (nLinkVars + npolluts) +  //link results
										  vIndex);									//variable
				}
				else if (iType == SYS)
				{
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + //subcatch results
						nnodes * (nNodeVars + npolluts) +		//node results
						nlinks * (nLinkVars + npolluts) +		//link results
						vIndex);									//variable
				}
				else
				{
					return dReturn;
				}

				//set position of filestream to read the data
				r.BaseStream.Seek(CurrentOffset, System.IO.SeekOrigin.Begin);
			}
			else
			{
				//this is just a `shortcut`, CurrentOffset is set and maintained until next read
				//we just assume read forward 1 float, and then correct it so we don't have to do 
				//calculations
				CurrentOffset = BytesPerPeriod - RECORDSIZE;
				r.BaseStream.Seek(CurrentOffset, System.IO.SeekOrigin.Current);

			}


			//read from the binary
			dReturn = (double)r.ReadSingle();


			return dReturn;
		}

		/// <summary>
		/// Reads the date stored at the start of the period instead of computing it from the step.
		/// CurrentOffset is left at an absolute position, so call ResetCurrentOffset before a
		/// sequential read.
		/// </summary>
		public System.DateTime GetSWMMDateTime(int period)
		{
			//generates the datetime for a given report iPeriod
			System.DateTime dtOut = new System.DateTime(1899, 12, 30);

			//the 0 point is the time of the first timestep,
			//the first timestep has magnitude of the output timestep (i.e. time_of_swmm + 1:00) 
			//also interpreted in swmm with the 'output time' rather than for the actual time

			CurrentOffset = this.StartPos + period * this.BytesPerPeriod;

			//set the filestream position
			r.BaseStream.Seek(CurrentOffset, System.IO.SeekOrigin.Begin);

			//read a double
			double dblTmp = r.ReadDouble();

			//add double as days to the existing date above
			dtOut = dtOut.AddDays(dblTmp);

			//return the date
			return dtOut;
		}

		public void CloseSwmmOutFile()
		{
			r.Close();
		}

		public int SubsIndexOf(string sSubcName)
		{
			return SubsList.IndexOf(sSubcName);
		}
		public int NodesIndexOf(string sNodeName)
		{
			return NodesList.IndexOf(sNodeName);
		}

		public int LinksIndexOf(string sLinkName)
		{
			return LinksList.IndexOf(sLinkName);
		}

		public int PollsIndexOf(string sPollName)
		{
			return PollsList.IndexOf(sPollName);
		}

		//returns  the index of the index of a variable name
		public int SubcVarIndexOf(string sVarName)
		{
			return SubcVars.IndexOf(sVarName);
		}
		public int NodeVarIndexOf(string sVarName)
		{
			return NodeVars.IndexOf(sVarName);
		}
		public int LinkVarIndexOf(string sVarName)
		{
			return LinkVars.IndexOf(sVarName);
		}
		public int SysVarIndexOf(string sVarName)
		{
			return SysVars.IndexOf(sVarName);
		}

	

		public string SubcName(int idx)
		{
			return  SubsList[idx].ToString();
		}
		public string NodeName(int idx)
		{
			return NodesList[idx].ToString();
		}
		public string LinkName(int idx)
		{
			return LinksList[idx].ToString();
		}
		public string PollName(int idx)
		{
			return PollsList[idx].ToString();
		}

		public int NumSubcVars
		{
			get { return SubcVars.Count; }
		}

		public int NumLinkVars
		{
			get { return LinkVars.Count; }
		}

		public int NumNodeVars
		{
			get { return NodeVars.Count; }
		}

		public int NumSystVars
		{
			get { return SysVars.Count; }
		}

		public string SubcVar(int idx)
		{
			//returns the subcatchment variable name of that index
			return SubcVars[idx].ToString();
		}

		public string LinkVar(int idx)
		{
			//returns the link variables name of that index
			return LinkVars[idx].ToString();
		}

		public string NodeVar(int idx)
		{
			//returns the node variable name of that index
			return NodeVars[idx].ToString();
		}

		public string SystVar(int idx)
		{
			//returns the system variable name of that index
			return SysVars[idx].ToString();
		}

		public int NumLinkCalcVars
		{
			get { return LinkCalcVars.Count; }
		}

		public int NumNodeCalcVars
		{
			get { return NodeCalcVars.Count; }
		}

		public string LinkCalcVar(int idx)
		{
			//returns the link variables name of that index
			return LinkCalcVars[idx].ToString();
		}

		public string NodeCalcVar(int idx)
		{
			//returns the node variable name of that index
			return NodeCalcVars[idx].ToString();
		}

		public int LinkCalcVarIndexOf(string sVarName)
		{
			return LinkCalcVars.IndexOf(sVarName);
		}
		public int NodeCalcVarIndexOf(string sVarName)
		{
			return NodeCalcVars.IndexOf(sVarName);
		}
	}
}

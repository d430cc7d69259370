/*
 * Reads a SWMM binary output file through one BinaryReader that stays open between calls.
 * OpenSwmmOutFile or QuickOpenSwmmOutFile checks the file against its 20-byte footer, loads the
 * counts, start date and report step, and works out the size of one period record; the getters
 * then seek into those records until CloseSwmmOutFile. Each record is an 8-byte date, then 4-byte
 * floats for every subcatchment, node, link and the system. Many readers share CurrentOffset as a
 * cursor, which the per-storm statistics and ExecuteQuery use to walk a time window.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace NetStorm
{
	public class SWMM5iFaceClass
	{
		//define subcatchment, node, and conduit result indexes
		private const int SUBCATCH=0, NODE=1, LINK=2, SYS=3;

		//members
		private const int INFINITE=-1;
		private const int SW_SHOWNORMAL = 1;

		/// <summary>
		/// Per-element result counts from the file. After opening, nSubcVars, nNodeVars and
		/// nLinkVars exclude pollutants, so each element's block is (count + npolluts) floats wide.
		/// offset0 is the footer's pointer to the input-property section, from which the variable
		/// counts are located.
		/// </summary>
		int nSubcVars, nNodeVars, nLinkVars, nSystVars, offset0;
		/// <summary>
		/// Size in bytes of every stored result value and header integer; it turns slot counts into
		/// byte offsets.
		/// </summary>
		private const int RECORDSIZE = 4;

		/// <summary>
		/// Byte position of the first period record, read from the footer; every period starts at
		/// StartPos + period * BytesPerPeriod.
		/// </summary>
		private int StartPos;
		/// <summary>
		/// Bytes in one period record: the 8-byte date plus four bytes for each value of every
		/// element and of the system. It is set during open.
		/// </summary>
		private long BytesPerPeriod;

		int version;
		int nperiods;
		int flowunits;
		int nsubcatch;
		int nnodes;
		int nlinks;
		int npolluts;
		/// <summary>
		/// Start of the run as a day count (fractional days carry the time of day) from the base
		/// used by StartDateTicks.
		/// </summary>
		double startdate;
		/// <summary>
		/// Path of the opened output file; it is written into the FileName column of stored
		/// statistics and query rows.
		/// </summary>
		private string sOUTFilename="";

		/// <summary>
		/// Seconds between reported periods; drives the period timestamps, EndDateTime and the
		/// per-step volume conversions.
		/// </summary>
		int reportstep;

		/// <summary>
		/// Element IDs in file order, where the list position is the index passed to the readers,
		/// and fixed names of the result variables in the order they sit inside each element's
		/// block.
		/// </summary>
		ArrayList SubsList, LinksList, NodesList, PollsList, SubcVars, NodeVars, LinkVars, SysVars;

		/// <summary>
		/// Shared reader over the open file. Every getter moves its position, so reads from two
		/// different sweeps must not interleave.
		/// </summary>
		BinaryReader r;
		FileStream fs;

		/// <summary>
		/// Number of input properties stored per subcatchment, node and link, as read by
		/// OpenSwmmOutFile.
		/// </summary>
		int ISub, INod, ILin;

		/// <summary>
		/// Input properties flattened element by element; the first value of each node and link
		/// group is read as an integer and stored as a float.
		/// </summary>
		ArrayList SubcInpVars, NodeInpVars, LinkInpVars;

		//calculated data
		ArrayList NodeCalcVars, LinkCalcVars;
		ArrayList NodeINVs;
		ArrayList NodeGREs;

		ArrayList LinkUSCrowns;
		ArrayList LinkDSCrowns;



		/// <summary>
		/// Puts the cursor-based readers back into absolute mode, so their next call seeks from the
		/// element index and period instead of stepping on from the last read. Call it before each
		/// new sweep.
		/// </summary>
		public void ResetCurrentOffset()
		{
			CurrentOffset = 0;
		}

		/// <summary>
		/// Cursor shared by GetSwmmSystemData, GetSwmmSubcData, GetSwmmQVD, both GetSwmmQDV, both
		/// GetSwmmDTF, GetSwmmDTV, GetSwmmDepth2 and GetSwmmResult2. Zero means the next call seeks
		/// absolutely; any other value means it seeks relative to the current stream position. In
		/// relative mode it holds the step just taken, not a file position.
		/// </summary>
		long CurrentOffset = 0;
		/// <summary>
		/// Conversion factors to cfs, ft/s and ft, refreshed whenever FlowUnits is assigned.
		/// </summary>
		float Qfctr = 1, Vfctr = 1, Dfctr = 1;




		/// <summary>
		/// Fills the fixed variable-name lists. Their order must match the value order inside each
		/// element's block, because the *VarIndexOf lookups return positions that serve as vIndex.
		/// </summary>
		public SWMM5iFaceClass()
		{
			SubcVars = new ArrayList();
			SubcVars.Add("Rainfall");
			SubcVars.Add("Snowfall");
			SubcVars.Add("Evaporation");
			SubcVars.Add("Infiltration");
			SubcVars.Add("Runoff");
			SubcVars.Add("GWOutflow");
			SubcVars.Add("GWElevation");
			SubcVars.Add("UnsatMoisture");

			NodeVars = new ArrayList();
			NodeVars.Add("Depth");
			NodeVars.Add("Head");
			NodeVars.Add("Volume");
			NodeVars.Add("LateralInflow");
			NodeVars.Add("TotalInflow");
			NodeVars.Add("Flooding");

			LinkVars = new ArrayList();
			LinkVars.Add("Flow");
			LinkVars.Add("Depth");
			LinkVars.Add("Velocity");
			LinkVars.Add("Volume");
			LinkVars.Add("Capacity");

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
			
			// Names of values derived from results and input properties rather than read from the
			// file.
			LinkCalcVars = new ArrayList();
			LinkCalcVars.Add("USSurcharge");
			LinkCalcVars.Add("DSSurcharge");
			LinkCalcVars.Add("AvgSurcharge");
			
			NodeCalcVars = new ArrayList();
			NodeCalcVars.Add("Freeboard");
			

		}

		/// <summary>
		/// Only drops the name lists; the file reader is released by CloseSwmmOutFile.
		/// </summary>
		~SWMM5iFaceClass()
		{
			SubcVars = null;
			NodeVars = null;
			LinkVars = null;
			SysVars = null;
			LinkCalcVars = null;
			NodeCalcVars = null;

		}

		/// <summary>
		/// Reads 15 system values for one period. In absolute mode it skips the date and all
		/// subcatchment, node and link blocks. In cursor mode it steps BytesPerPeriod minus the 60
		/// bytes just read, landing on the first system value of the next period; iPeriod matters
		/// only in absolute mode.
		/// </summary>
		public float[] GetSwmmSystemData(int iPeriod)
		{
			//has all 15 system variables - 1 node: {Xsi} - {Ysi} - {Xe_i} - {Ye_i}
			float[] Xs = new float[15];
			for(int i=0; i<15; i++)
			{
				Xs[i] = 0;
			}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 4-byte increments for the date fields
			if(CurrentOffset<1){
				// With StartPos 1000, BytesPerPeriod 320 and iPeriod 2 this gives 1648, the first
				// value after period 2's date, before the element blocks are added.
				CurrentOffset = (StartPos ) + iPeriod * BytesPerPeriod + 8;
				CurrentOffset += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + nlinks * (nLinkVars + npolluts) ));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				// After 15 reads the stream sits 60 bytes past the start of the block, so this
				// distance reaches the same block one period later.
				CurrentOffset=BytesPerPeriod - (15 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			Xs[ 0] = r.ReadSingle();
			Xs[ 1] = r.ReadSingle();
			Xs[ 2] = r.ReadSingle();
			Xs[ 3] = r.ReadSingle();
			Xs[ 4] = r.ReadSingle();
			Xs[ 5] = r.ReadSingle();
			Xs[ 6] = r.ReadSingle();
			Xs[ 7] = r.ReadSingle();
			Xs[ 8] = r.ReadSingle();
			Xs[ 9] = r.ReadSingle();
			Xs[10] = r.ReadSingle();
			Xs[11] = r.ReadSingle();
			Xs[12] = r.ReadSingle();
			Xs[13] = r.ReadSingle();
			Xs[14] = r.ReadSingle();

			return Xs;

		}

		/// <summary>
		/// Reads the first eight values of one subcatchment's block for a period, using the same
		/// absolute/cursor seeking as the other readers. A negative index returns all zeros without
		/// moving the stream.
		/// </summary>
		public float[] GetSwmmSubcData(int iIndex, int iPeriod)
		{
			//has all 8 subcatch variables - 1 subcatch:
			//	 RAINFALL	0
			//	 SNOWFALL	1
			//	 EVAPORATION 2
			//	 INFILTRATION 3
			//	 RUNOFF		4
			//	 GW OUTFLOW	5
			//	 GW ELEVATION 6
			//	 SOIL MOISTURE  7
			float[] Ss = new float[8];
			for(int i=0; i<8; i++)
			{
				Ss[i] = 0;
			}

			if(iIndex<0 || r.BaseStream==null){
				return Ss;
			}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 4-byte increments for the date fields
			if(CurrentOffset<1){
				CurrentOffset = (StartPos ) + iPeriod * BytesPerPeriod + 8;
				// Subcatchment blocks come first, so only the earlier subcatchments are skipped.
				CurrentOffset += (4 * (iIndex * (nSubcVars + npolluts)));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				// Eight values were read, so BytesPerPeriod - 32 lands on the same subcatchment in
				// the next period.
				CurrentOffset=BytesPerPeriod - ( 8 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			Ss[ 0] = r.ReadSingle();
			Ss[ 1] = r.ReadSingle();
			Ss[ 2] = r.ReadSingle();
			Ss[ 3] = r.ReadSingle();
			Ss[ 4] = r.ReadSingle();
			Ss[ 5] = r.ReadSingle();
			Ss[ 6] = r.ReadSingle();
			Ss[ 7] = r.ReadSingle();

			return Ss;
		}

		/// <summary>
		/// Builds a row shaped by dt and fills its flow, velocity and depth columns for one period.
		/// ExecuteQuery's conduit table supplies columns 2 to 4.
		/// </summary>
		private DataRow GetConduitDataRow(int idx, int j, DataTable dt)
		{
			DataRow drResult = dt.NewRow();
			GetSwmmQDV(idx, j, drResult);
			return drResult;
		}

		/// <summary>
		/// Returns the link's flow, depth and velocity in file order. Slot 3 holds the volume that
		/// flow carries over one report step, which GetConduitMaxOverPeriod sums.
		/// </summary>
		private double[] GetSwmmQVD(int iIndex, int iPeriod)
		{

			//has only 3 link variables - 1 link: {Qi} - {Vi} - {Li}
			//where {Qi} is instFlowRate - {Vi} is depth
			double[] Qs = new double[4];
			for(int i=0; i<3; i++)
			{
				Qs[i] = 0;
			}

			if(iIndex<0 || r.BaseStream==null){
				return Qs;
			}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 4-byte increments for the date fields
			if(CurrentOffset<1){
				CurrentOffset = (StartPos ) + iPeriod * BytesPerPeriod + 8;
				// Link blocks follow all subcatchment and node blocks.
				CurrentOffset += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) ));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				// Three values were read, so the step is one period minus 12 bytes.
				CurrentOffset=BytesPerPeriod - ( 3 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			Qs[ 0] = r.ReadSingle();
			Qs[ 1] = r.ReadSingle();
			Qs[ 2] = r.ReadSingle();
			// For example, 10 cfs over a 300 s step is 3000 cubic feet; times 7.48052e-6 that is
			// about 0.0224 MG.
			Qs[ 3] = Qs[0]*ReportStep*7.48052e-6;  //volume in MG

			return Qs;

		}

		/// <summary>
		/// Array form of the link read. The second stored value goes to index 2 and the third to
		/// index 1, so the result is flow, velocity, depth. A negative index returns zeros.
		/// </summary>
		public float[] GetSwmmQDV(int iIndex, int iPeriod)
		{

			//has only 3 link variables - 1 link: {Qi} - {Di} - {Vi}
			//where {Qi} is instFlowRate - {Di} is depth - {Vi} is velocity
			float[] Qs = new float[3];

			if(iIndex<0 || r.BaseStream==null){
				return Qs;
				}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 4-byte increments for the date fields
			if(CurrentOffset<1){
				CurrentOffset = (StartPos ) + iPeriod * BytesPerPeriod + 8;
				CurrentOffset += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) ));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				CurrentOffset=BytesPerPeriod - ( 3 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			Qs[0] = r.ReadSingle();
			Qs[2] = r.ReadSingle();
			Qs[1] = r.ReadSingle();

			return Qs;
		}


		/// <summary>
		/// Same read as the array form, but it writes flow, depth and velocity straight into
		/// columns 2, 4 and 3, matching ExecuteQuery's FlowRate, Depth and Velocity columns.
		/// </summary>
		private void GetSwmmQDV(int iIndex, int iPeriod, DataRow drResult)
		{


			if(iIndex<0 || r.BaseStream==null){
				return ;
			}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 4-byte increments for the date fields
			if(CurrentOffset<1) {

				CurrentOffset = (StartPos ) + iPeriod * BytesPerPeriod + 8;
				CurrentOffset += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) ));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				CurrentOffset=BytesPerPeriod - ( 3 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			drResult[2] = r.ReadSingle();
			drResult[4] = r.ReadSingle();
			drResult[3] = r.ReadSingle();
		}

		/// <summary>
		/// Node counterpart of GetConduitDataRow, filled by the DataRow overload of GetSwmmDTF.
		/// </summary>
		private DataRow GetJunctionDataRow(int idx, int j, DataTable dt)
		{
			DataRow drResult = dt.NewRow();
			GetSwmmDTF(idx, j, drResult);
			return drResult;
		}


		/// <summary>
		/// Reads all six node values for one period and stores depth in column 4, total inflow in
		/// column 2 and flooding in column 3. The head, volume and lateral-inflow reads are
		/// discarded, but they are still needed to move the stream to the last two values and to
		/// keep the cursor step at 24 bytes.
		/// </summary>
		private void GetSwmmDTF(int iIndex, int iPeriod, DataRow drResult)
		{
			if(iIndex<0 || r.BaseStream==null){
				return ;
			}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 4-byte increments for the date fields
			if(CurrentOffset<1)
			{
				CurrentOffset = (StartPos ) + iPeriod * BytesPerPeriod + 8;
				CurrentOffset += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) ));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				// Six values were read, so the step is one period minus 24 bytes.
				CurrentOffset = BytesPerPeriod - (6 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			drResult[4] = r.ReadSingle();
			float f = r.ReadSingle();
			f = r.ReadSingle();
			f = r.ReadSingle();
			drResult[2] = r.ReadSingle();
			drResult[3]= r.ReadSingle();
		}



		/// <summary>
		/// Returns total inflow, volume and depth in slots 0, 1 and 2. All six node values are
		/// read, so the cursor step stays BytesPerPeriod - 24.
		/// </summary>
		public float[] GetSwmmDTV(int iIndex, int iPeriod)
		{

			//has only 3 node variables - 1 node: {Di} - {Hi} - {Vi} - {Ii}
			float[] Ds = new float[3];

			if(iIndex<0 || r.BaseStream==null){
				return Ds;
				}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			if(CurrentOffset<1) {

				CurrentOffset = (StartPos ) + iPeriod *BytesPerPeriod + 8;//add 8 bytes for time-stamp
				CurrentOffset += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) ));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				CurrentOffset = BytesPerPeriod - (6 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			Ds[ 2] = r.ReadSingle();
			float f = r.ReadSingle();
			Ds[ 1] = r.ReadSingle();
			f = r.ReadSingle();
			Ds[ 0] = r.ReadSingle();
			f = r.ReadSingle();

			return Ds;
		}

		/// <summary>
		/// Returns total inflow, flooding and depth in slots 0, 1 and 2, read the same way as the
		/// DataRow overload.
		/// </summary>
		public float[] GetSwmmDTF(int iIndex, int iPeriod)
		{

			//has only 3 node variables - 1 node: {Di} - {Hi(WSel)} - {Vi} - {Fi(Flood)}
			float[] Ds = new float[3];

			if(iIndex<0 || r.BaseStream==null){
				return Ds;
				}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 4-byte increments for the date fields
			if(CurrentOffset<1) {


				CurrentOffset = (StartPos ) + iPeriod * BytesPerPeriod + 8;
				CurrentOffset += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) ));
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				CurrentOffset= BytesPerPeriod - (6 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			Ds[ 2] = r.ReadSingle();
			float f = r.ReadSingle();
			f = r.ReadSingle();
			f = r.ReadSingle();
			Ds[ 0] = r.ReadSingle();
			Ds[ 1] = r.ReadSingle();

			return Ds;
		}

		/// <summary>
		/// For each storm/conduit pair marked for plotting, finds the conduit in the file and
		/// computes peak flow, depth and velocity plus summed volume inside the storm window. It
		/// inserts one row per pair into _ModelCondStats. Pairs whose conduit is not in the output
		/// file are skipped.
		/// </summary>
		public int CompileConduitStormStats(string sDBName, double GageStatsFlowRate, double CfsToMG)
		{
			int iStormEvents = 0;
			string varStormID, varConduit;
			string sSQL;

			// Gages and Storms are joined without a condition, so each gage row is paired with
			// each plotted storm.
			sSQL = "SELECT Storm, Conduit, StormStart, StormEnd FROM Gages, Storms WHERE Storms.Plot = True";
			string cnstring = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + sDBName;
			System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(cnstring);
			System.Data.OleDb.OleDbCommand dbcmd;

			try
			{
				dbcmd = new System.Data.OleDb.OleDbCommand(sSQL, cn);
				cn.Open();

				OleDbDataReader rd;
				rd = dbcmd.ExecuteReader();
				while(rd.Read())
				{
					varStormID = rd.GetString(0);
					varConduit= rd.GetString(1);

					//get storm start and end dates for evaluation of hydrograph period
					DateTime dt1 = rd.GetDateTime(2);

					DateTime dt2 = rd.GetDateTime(3);

					int iLinkIndex;
					// The name lookup needs LinksList, so the file must have been opened with
					// OpenSwmmOutFile.
					iLinkIndex= LinksIndexOf(varConduit);
					if(iLinkIndex>-1)
					{
						//returns Qmax, Vmax, Dmax, V
						Double[] dResult= GetConduitMaxOverPeriod(iLinkIndex, dt1, dt2);

						sSQL = "INSERT INTO _ModelCondStats (Storm, Conduit, MaxFlowRate, VolMG, MaxVelocity, MaxCDepth, FileName) ";
						sSQL += " VALUES (?, ?, ?, ?, ?, ?, ?)";

						//write results to database
						OleDbCommand cmd2 = new OleDbCommand(sSQL, cn);
						// OLE DB binds ? markers by position, not by name, so these Add calls must
						// stay in the column order of the INSERT.
						cmd2.Parameters.AddWithValue("@Storm", varStormID);
						cmd2.Parameters.AddWithValue("@Conduit", varConduit);
						cmd2.Parameters.AddWithValue("@MaxFlowRate", dResult[0]);
						cmd2.Parameters.AddWithValue("@VolMG", dResult[3]);
						cmd2.Parameters.AddWithValue("@MaxVelocity", dResult[2]);
						cmd2.Parameters.AddWithValue("@MaxCDepth", dResult[1]);
						cmd2.Parameters.AddWithValue("@FileName", sOUTFilename);
						cmd2.ExecuteNonQuery();
						cmd2 = null;

					}
				}
			}
			catch (System.Exception caughtException)  
			{
				// The finally block closes the connection whether or not an exception propagates.
				throw  caughtException;
			}
			finally
			{
				dbcmd = null;
				cn.Close();
				cn = null;
			}
			return iStormEvents;
		}

		/// <summary>
		/// Junction counterpart: for each storm/junction pair it stores the peak node depth inside
		/// the storm window in _ModelJuncStats.
		/// </summary>
		public int CompileJunctionStormStats(string sDBName)
		{
			int iStormEvents = 0;
			string varStormID, varJunct;
			string sSQL;

			sSQL = "SELECT Storm, Junction, StormStart, StormEnd FROM Gages, Storms WHERE Storms.Plot = True";
			string cnstring = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + sDBName;
			System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(cnstring);
			System.Data.OleDb.OleDbCommand dbcmd;

			try
			{
				dbcmd = new System.Data.OleDb.OleDbCommand(sSQL, cn);
				cn.Open();

				OleDbDataReader rd;
				rd = dbcmd.ExecuteReader();
				while(rd.Read())
				{
					varStormID = rd.GetString(0);
					varJunct = rd.GetString(1);

					//get storm start and end dates for evaluation of hydrograph period
					DateTime dt1 = rd.GetDateTime(2);

					DateTime dt2 = rd.GetDateTime(3);

					int iNodeIndex;
					// An unknown junction name gives -1 and the pair is skipped.
					iNodeIndex= NodesIndexOf(varJunct);
					if(iNodeIndex>-1)
					{
						Double dResult= GetMaxDepthOverPeriod(iNodeIndex, dt1, dt2);

						sSQL = "INSERT INTO _ModelJuncStats (Storm, Junction, MaxDepth, FileName) ";
						sSQL += " VALUES (?, ?, ?, ?)";

						//write results to database
						OleDbCommand cmd2 = new OleDbCommand(sSQL, cn);
						cmd2.Parameters.AddWithValue("@Storm", varStormID);
						cmd2.Parameters.AddWithValue("@Junction", varJunct);
						cmd2.Parameters.AddWithValue("@MaxDepth", dResult);
						cmd2.Parameters.AddWithValue("@FileName", sOUTFilename);
						cmd2.ExecuteNonQuery();
						cmd2 = null;
					}
				}
			}
			catch (System.Exception caughtException)  
			{
				throw  caughtException;
			}
			finally
			{
				dbcmd = null;
				cn.Close();
				cn = null;
			}
			return iStormEvents;
		}

		/// <summary>
		/// Scans periods in time order with the cursor reset and keeps the largest depth whose
		/// timestamp falls inside [dt1, dt2]. The window is one contiguous run, so only the first
		/// in-window read seeks absolutely and each later one is for the very next period, as the
		/// cursor step assumes. The result starts at 0, so an empty window or all-negative depths
		/// yields 0.
		/// </summary>
		private double GetMaxDepthOverPeriod(int idx, DateTime dt1, DateTime dt2)
		{
			double dResult=0;
			int j=0;
			DateTime dt = StartDateTime;
			// Period j is stamped StartDateTime + (j + 1) * ReportStep; with a 300 s step, period
			// 0 is five minutes after the start.
			dt = dt.AddSeconds(ReportStep);
			ResetCurrentOffset();
			for (j=0; j < nperiods; j++)
			{
				if(dt.Ticks >= dt1.Ticks && dt.Ticks <= dt2.Ticks)
				{
					double drResult= GetSwmmDepth2(idx, j);
					if(drResult> dResult)
						dResult = drResult;
				}
				dt = dt.AddSeconds(ReportStep);
				// Stops as soon as the next timestamp passes dt2, so later periods are never read.
				if(dt.Ticks> dt2.Ticks)
					break;
			}
			return dResult;

		}

		/// <summary>
		/// Returns the maximum flow, depth and velocity over the window in slots 0 to 2 and the
		/// summed per-step volume in slot 3. It uses the same timestamp walk and cursor rule as
		/// GetMaxDepthOverPeriod.
		/// </summary>
		private double[] GetConduitMaxOverPeriod(int idx, DateTime dt1, DateTime dt2)
		{
			double[] dResult= new double[4];

			for(int i=0; i<3; i++)
			{
				dResult[i] = 0;
			}

			int j=0;
			double Vol=0;
			DateTime dt = StartDateTime;
			dt = dt.AddSeconds(ReportStep);
			ResetCurrentOffset();

			for (j=0; j < nperiods; j++)
			{
				if(dt.Ticks >= dt1.Ticks && dt.Ticks <= dt2.Ticks)
				{
					double[] thisResult = GetSwmmQVD(idx, j);

					for (int i=0; i < 3; i++)
					{
						if (thisResult[i]>dResult[i])
							dResult[i] = thisResult[i];
					}
					// Volume is summed, not maximised, and each flow adds with its sign.
					Vol += thisResult[3];
				}
				dt = dt.AddSeconds(ReportStep);
				if(dt.Ticks> dt2.Ticks)
					break;
			}
			dResult[3] = Vol;   //VolMG

			return dResult;

		}

	
		/// <summary>
		/// Answers a query against the output file by parsing sSQL for a [Junction or [Conduit
		/// marker, the element ID inside the first =' quote, and an optional BETWEEN #...# AND
		/// #...# range. It then reads that element's values for each period in range into a new
		/// DataTable; without a range the whole run is used. Any exception is shown in message
		/// boxes and the table built so far is returned.
		/// </summary>
		public DataTable ExecuteQuery(string sSQL)
		{
			DataTable results = new DataTable();

			try
			{
				DateTime dt1, dt2;

				// IndexOf returns -1 when absent. The later tests use > 0, so a marker at position
				// 0 also counts as absent.
				int is1 = sSQL.IndexOf("[Junction");
				int is2 = sSQL.IndexOf("[Conduit");
				int fs = sSQL.IndexOf("='");
				string var="";
				int i=fs+2;
				// Collects characters up to the closing quote, so "[Junction]='J7'" gives "J7". An
				// unterminated quote makes Substring throw, which ends in the catch block.
				while(sSQL.Substring(i,1) !="'")
				{
					var = var + sSQL.Substring(i,1);
					i++;
				}
				dt1 = StartDateTime;
				dt2 = EndDateTime;

				fs = sSQL.IndexOf("BETWEEN #");
				if(fs>0)
				{
					string s1="";
					i=fs+9;
					while(sSQL.Substring(i,1) !="#")
					{
						s1 = s1 + sSQL.Substring(i,1);
						i++;
					}
					fs = sSQL.IndexOf("AND #");
					string s2="";
					i=fs+5;
					while(sSQL.Substring(i,1) !="#")
					{
						s2 = s2 + sSQL.Substring(i,1);

						i++;
					}
					// Convert.ToDateTime parses with the current culture's date format.
					dt1 = System.Convert.ToDateTime(s1);
					dt2 = System.Convert.ToDateTime(s2);

				}


				// Junction rows hold name, timestamp, inflow, flooding and depth, then FileName at
				// column 5.
				if(is1>0)
				{
					DataColumn dc = new DataColumn("Junction", System.Type.GetType("System.String"));
					results.Columns.Add("Junction", System.Type.GetType("System.String"));
					results.Columns.Add("DayTime", System.Type.GetType("System.DateTime"));
					results.Columns.Add("Inflow", System.Type.GetType("System.Single"));
					results.Columns.Add("Flooding", System.Type.GetType("System.Single"));
					results.Columns.Add("Depth", System.Type.GetType("System.Single"));
				}
				else if(is2>0)
				{
					// Conduit rows hold name, timestamp, flow, velocity, depth and an Event column
					// set to 0, then FileName at column 6.
					results.Columns.Add("Conduit", System.Type.GetType("System.String"));
					results.Columns.Add("DayTime", System.Type.GetType("System.DateTime"));
					results.Columns.Add("FlowRate", System.Type.GetType("System.Single"));
					results.Columns.Add("Velocity", System.Type.GetType("System.Single"));
					results.Columns.Add("Depth", System.Type.GetType("System.Single"));
					results.Columns.Add("Event", System.Type.GetType("System.Int32"));
				}

				// Added last, so its position depends on the branch: 5 for junctions, 6 for
				// conduits, and 0 when neither marker is found, in which case no rows are read.
				results.Columns.Add("FileName", System.Type.GetType("System.String"));

				//SUBCATCH=0, NODE=1, LINK=2, SYS=3


				DateTime dt = StartDateTime;
				// Uses the same timestamp rule as the storm statistics: period i is stamped at the
				// start plus (i + 1) report steps.
				dt = dt.AddSeconds(ReportStep);

 
				if(is1>0)
				{
					// An ID not in NodesList gives -1. The reader then fills nothing, and the rows
					// carry only the name, time and file.
					int iNode = NodesIndexOf(var);
					ResetCurrentOffset();
					for (i=0; i < NPeriods;i++)
					{
						if(dt.Ticks >= dt1.Ticks && dt.Ticks <= dt2.Ticks)
						{
							//using DataRow drResult to calc stats in one pass;
							DataRow drResult = GetJunctionDataRow(iNode, i, results);
							drResult[0] = var;
							drResult[1] = dt;
							drResult[5] = sOUTFilename;
							results.Rows.Add(drResult);

						}
						dt = dt.AddSeconds(ReportStep);
						if(dt.Ticks> dt2.Ticks)
							break;
					}
				}
				else if(is2>0)
				{
					// An unknown link ID likewise gives rows with empty value columns.
					int iLink = LinksIndexOf(var);
					ResetCurrentOffset();
					for (i=0; i < NPeriods;i++)
					{
						if(dt.Ticks >= dt1.Ticks && dt.Ticks <= dt2.Ticks)
						{
							DataRow drResult = GetConduitDataRow(iLink, i, results);
							drResult[0] = var;
							drResult[1] = dt;
							drResult[5] = 0;
							drResult[6] = sOUTFilename;
							results.Rows.Add(drResult);
						}
						dt = dt.AddSeconds(ReportStep);
						if(dt.Ticks> dt2.Ticks)
							break;
					}
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "Error in SWMM5iFace.ExecuteQuery");
				System.Windows.Forms.MessageBox.Show(sSQL, "sSQL = ");
			}

			return results;
		}


		/// <summary>
		/// The flat index iSubc + iVar matches the stored layout when each subcatchment has one
		/// input property (ISub of 1).
		/// </summary>
		public float SubcInpVar( int iSubc, int iVar)
		{
			return (float)SubcInpVars[iSubc + iVar];
		}

		/// <summary>
		/// Assumes three stored properties per node (INod of 3); slot 0 is the value that was read
		/// as an integer.
		/// </summary>
		public float NodeInpVar( int iNode, int iVar)
		{
			return (float)NodeInpVars[iNode*3 + iVar];
		}

		/// <summary>
		/// Assumes five stored properties per link (ILin of 5).
		/// </summary>
		public float LinkInpVar( int iLink, int iVar)
		{
			return (float)LinkInpVars[iLink * 5 + iVar];
		}

		/// <summary>
		/// Takes the text before the first '_', ':' or '-' in the link ID as the upstream node
		/// name, so "J1-J2" gives J1. An ID without a separator is looked up whole.
		/// </summary>
		public int LinksUSNodeIndexOf(string sLinkID)
		{
			int iIndex = -1;
			string[] xStr = sLinkID.Split(new char[] { '_', ':', '-' });
			iIndex = NodesIndexOf(xStr[0]);

			return iIndex;
		}

		/// <summary>
		/// Takes the second separated part as the downstream node, so "J1-J2" gives J2 and an ID
		/// without a separator returns -1. With more separators, as in "A_B-C", only "B" is used.
		/// </summary>
		public int LinksDSNodeIndexOf(string sLinkID)
		{
			int iIndex = -1;
			string[] xStr= sLinkID.Split(new char[] {'_',':','-'});
			if(xStr.Length> 1)
				iIndex = NodesIndexOf(xStr[1]);

			return iIndex;
		}

		public float NodeInv(int iNode)
		{
			return NodeInpVar(iNode, 1);
		}

		/// <summary>
		/// Adds node properties 2 and 1, the second being the value NodeInv returns.
		/// </summary>
		public float NodeGre(int iNode)
		{
			return (float)(NodeInpVar(iNode,2) + NodeInpVar(iNode,1));
		}

		/// <summary>
		/// Adds link properties 1 and 3 to the invert of the node named before the separator. It
		/// returns 0 when that node is not found, which looks the same as a real zero.
		/// </summary>
		public float LinkUSCrown(int iLink)
		{
			float fResult = 0;
			int iIndex = LinksUSNodeIndexOf(LinksList[iLink].ToString());
			if(iIndex>-1)
			{
				fResult = LinkInpVar(iLink, 1) + LinkInpVar(iLink, 3) + NodeInv(iIndex);
			}
			return fResult;
		}

		/// <summary>
		/// Adds link properties 2 and 3 to the invert of the node named after the separator, with
		/// the same 0 result when the node is not found.
		/// </summary>
		public float LinkDSCrown(int iLink)
		{
			float fResult=0;
			int iIndex = LinksDSNodeIndexOf(LinksList[iLink].ToString());
			if(iIndex>-1)
			{
				fResult = LinkInpVar(iLink, 2) + LinkInpVar(iLink, 3) + NodeInv(iIndex);
			}
			return fResult;
		}

		public int NPeriods
		{
			get{return nperiods;}
		}
		/// <summary>
		/// Setting the units also refreshes the three conversion factors; flowunits is assigned
		/// first because the factor getters read it.
		/// </summary>
		public int FlowUnits
		{
			get{return flowunits;}
			set{ flowunits = value; 
				Qfctr = cfsfctr;  
				Vfctr = fpsfctr;  
				Dfctr = ftfctr; }
		}

		/// <summary>
		/// Labels for the unit codes 0 to 5 stored in the file header; any other code gives
		/// {unknown}.
		/// </summary>
		public string StrFlowUnits
		{
			get{
				switch(flowunits)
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

		/// <summary>
		/// Volume units follow the unit family: codes 0 to 2 give cubic feet and 3 to 5 cubic
		/// metres.
		/// </summary>
		public string StrVolUnits
		{
			get{switch(flowunits)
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
				get{switch(flowunits)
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
				get{switch(flowunits)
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

		/// <summary>
		/// Returns _vol unchanged for every unit code.
		/// </summary>
		public double Vol_2_VolUnits(double _vol)
		{
			int st;
			int su = flowunits;
			st = su;
			return _vol;

		}

		/// <summary>
		/// Converts one period's flow into the volume carried over one report step, in StrVolUnits.
		/// For example, 2 MGD over 300 s is 2 * 300 * 1.5472 = 928.3 cubic feet, and 10 LPS over
		/// 300 s is 3 cubic metres. Unknown codes return 1.
		/// </summary>
		public double InstFlow_2_Volume(double _instflow)
		{
			switch(flowunits)
			{
				case 0: return _instflow * reportstep;
				case 1: return _instflow/60.0 * reportstep / 7.4805;
				case 2: return _instflow * reportstep * 1.5472;
				case 3: return _instflow * reportstep;
				case 4: return _instflow * reportstep / 1000.0;
				case 5: return _instflow * reportstep / 86.4;
				default: return 1;
			}
		}

		/// <summary>
		/// Multiplier from the file's flow units to cfs; for example, 1 CMS × 35.3147 is 35.3147
		/// cfs.
		/// </summary>
		public float cfsfctr
		{
			get{switch(flowunits)
				   {
					case 0: return 1;	// CFS
					case 1: return 0.00222801f;//GPM
					case 2: return 1.54723f;	// MGD
					case 3: return 35.3147f;	// CMS  
					case 4: return 0.0353147f;	// LPS  
					case 5: return 0.408734f;	// MLD
					default: return 1;
				   }
			}
		}

		/// <summary>
		/// Multiplier to ft/s: 1 for codes 0 to 2 and 3.28084 for metric codes 3 to 5.
		/// </summary>
		public float fpsfctr
		{
			get{switch(flowunits)
				{
				case 0: return 1;// FPS
				case 1: return 1;   //ft/s
				case 2: return 1;   // = ft/s
				case 3: return 3.28084f;     //m/s to ft/s
				case 4: return 3.28084f;     //m/s to ft/s
				case 5: return 3.28084f;     //m/s to ft/s
				default: return 1;
				}
			}
		}

		/// <summary>
		/// Multiplier to feet, with the same split between the US and metric codes.
		/// </summary>
		public float ftfctr
		{
			get{switch(flowunits)
				{
					case 0: return 1;	// ft
					case 1: return 1;    // ft
					case 2: return 1;    // ft
					case 3: return 3.28084f;	    // m to ft
					case 4: return 3.28084f;	    // m to ft
					case 5: return 3.28084f;	    // m to ft
					default: return 1;
				}
			}
		}

		public int NSubcatch
		{
			get{return nsubcatch;}
		}

		public int NNodes
		{
			get{return nnodes;}
		}

		public int NLinks
		{
			get{return nlinks;}
		}
		public int NPollutes
		{
			get{return npolluts;}
		}

		/// <summary>
		/// Seconds between periods, read from just before the first period record.
		/// </summary>
		public int ReportStep
		{
			get{return reportstep;}
		}


		/// <summary>
		/// Adds the stored day count to the fixed base and returns ticks; a value of 0.5 is noon on
		/// the base day.
		/// </summary>
		public long StartDateTicks
		{
			get{
				DateTime startDateTime = new DateTime(1899,12,30, 0,0,0, 0);
				startDateTime = startDateTime.AddDays(startdate);
				return startDateTime.Ticks;
			}
		}

		public DateTime StartDateTime
		{
			get{
				return new DateTime(StartDateTicks);
			}
		}

		/// <summary>
		/// End of the last reported period, at start + ReportStep * NPeriods seconds. For example,
		/// 288 periods of 300 s end one day after the start, matching the last period's (j + 1)
		/// timestamp.
		/// </summary>
		public DateTime EndDateTime
		{
			get{
				DateTime endDateTime = new DateTime(StartDateTicks);
				endDateTime = endDateTime.AddSeconds(ReportStep * NPeriods);
				return endDateTime;
			}
		}
		
		public int Version
		{
			get{return version;}
		}

		/// <summary>
		/// Lighter open that reads the counts, variable layout, start date and report step, but not
		/// element IDs or input properties. It returns 3 if the file does not exist, 2 if it is
		/// shorter than 56 bytes, 1 if the magic numbers differ, the error code is nonzero or there
		/// are no periods, and 0 on success; on 1 and 2 the reader is closed.
		/// </summary>
		public int QuickOpenSwmmOutFile(string outFile)
		{
			sOUTFilename = outFile;
			// sOUTFilename is set even when the file is missing.
			if(!File.Exists(outFile))
				return 3;

			int i;
			int MagicNumber1, result = 2;
			int MagicNumber2;
			int errcode = 0;
			int iPos;


			FileStream f;
			try
			{
				f = new FileStream(outFile, FileMode.Open, FileAccess.Read);
				
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// The stream is kept only through r, and closing r closes it.
			r = new BinaryReader(f);
			if(f.Length < 56)
			{
				r.Close();
				return result;
			}

			//Read configuration info from end of file
			r.BaseStream.Seek(f.Length - 20, SeekOrigin.Begin);
			// The last 20 bytes are five integers: offset0, StartPos, the period count, an error
			// code and a second copy of the magic number.
			offset0 = r.ReadInt32();
			StartPos = r.ReadInt32();
			nperiods = r.ReadInt32();
			errcode = r.ReadInt32();
			MagicNumber2 = r.ReadInt32();

			//Check for a valid SWMM output file
			r.BaseStream.Seek(0, SeekOrigin.Begin);
			// The first integer of the file must equal the footer copy.
			MagicNumber1 = r.ReadInt32();
			if(MagicNumber1 != MagicNumber2)
				result = 1;
			else if(errcode != 0)
				result = 1;
			else if(nperiods == 0)
				result = 1;
			else
				result = 0;
			if(result > 0)
			{
				r.Close();
				return result;
			}


			version = r.ReadInt32();
			// Assigned through the property so the conversion factors are refreshed.
			FlowUnits = r.ReadInt32();
			nsubcatch = r.ReadInt32();
			nnodes = r.ReadInt32();
			nlinks = r.ReadInt32();
			npolluts = r.ReadInt32();

			// Skips the input-property section: a count, one code and one value per subcatchment
			// (nsubcatch + 2), a count, three codes and three values per node (3 * nnodes + 4),
			// then a count, five codes and five values per link (5 * nlinks + 6).
			iPos = (nsubcatch + 2 + (3 * nnodes + 4) + (5 * nlinks + 6)) * RECORDSIZE;
			iPos += offset0;

			// Read number & codes of subcatch. result variables
			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			nSubcVars = r.ReadInt32();
			// Steps over this count and its variable codes to reach the next count.
			iPos += (nSubcVars + 1) * RECORDSIZE;

			// Read number & codes of node result variables
			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			nNodeVars = r.ReadInt32();
			iPos += (nNodeVars + 1) * RECORDSIZE;

			// Read number & codes of link result variables
			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			nLinkVars = r.ReadInt32();
			iPos += (nLinkVars + 1) * RECORDSIZE;

			// Read number & codes of system result variables
			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			nSystVars = r.ReadInt32();
			iPos += (npolluts + 1) * RECORDSIZE;

			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			i = r.ReadInt32();

			// Compute total number of bytes stored per time period
			//   2 integer valued date variables

			nSubcVars -= npolluts;
			// The stored counts include one value per pollutant. They are reduced here and every
			// offset adds npolluts back, so each block keeps its full stored width.
			nNodeVars -= npolluts;
			nLinkVars -= npolluts;
			// For example, 2 subcatchments with 9 values, 3 nodes with 7, 4 links with 6 and 15
			// system values give 4 * (18 + 21 + 24 + 15 + 2) = 320 bytes per period; the 2 extra
			// slots are the 8-byte date.
			BytesPerPeriod = 4 * (nsubcatch * (nSubcVars + npolluts)
				+ nnodes * (nNodeVars + npolluts)
				+ nlinks * (nLinkVars + npolluts)
				+ nSystVars + 2);

			// The start date (an 8-byte double) and the report step (a 4-byte int) sit in the 12
			// bytes just before the first period record.
			r.BaseStream.Seek(StartPos - 12, SeekOrigin.Begin);
			startdate = r.ReadDouble();
			reportstep = r.ReadInt32();

			return result;

		}


		/// <summary>
		/// This is the full open. It also loads element names and input properties, which the name
		/// lookups and crown/invert helpers need. The result code is computed before the header is
		/// read; any failed check returns it at once with the file closed.
		/// </summary>
		public int OpenSwmmOutFile(string outFile)
		{
			sOUTFilename = outFile;
			if(!File.Exists(outFile))
				return 3;

			int i;
			int MagicNumber1, result = 2;
			int MagicNumber2, day;
			int errcode = 0;
			int iPos;
			string s;
			float ss;

			try
			{
				// Unlike the quick open, this open also keeps the stream in fs.
				fs = new FileStream(outFile, FileMode.Open, FileAccess.Read);
				
			}
			catch (Exception ex)
			{
				throw ex;
			}

			r = new BinaryReader(fs);
			if(fs.Length < 56)
			{
				r.Close();
				return result;
			}

			//Read configuration info from end of file
			r.BaseStream.Seek(fs.Length - 20, SeekOrigin.Begin);
			offset0 = r.ReadInt32();
			StartPos = r.ReadInt32();
			nperiods = r.ReadInt32();
			errcode = r.ReadInt32();
			MagicNumber2 = r.ReadInt32();

			//Check for a valid SWMM output file
			r.BaseStream.Seek(0, SeekOrigin.Begin);
			MagicNumber1 = r.ReadInt32();
			if(MagicNumber1 != MagicNumber2)
				result = 1;
			else if(errcode != 0)
				result = 1;
			else if(nperiods == 0)
				result = 1;
			else
				result = 0;
			if(result > 0)
			{
				r.Close();
				return result;
			}

			version = r.ReadInt32();
			FlowUnits = r.ReadInt32();
			nsubcatch = r.ReadInt32();
			nnodes = r.ReadInt32();
			nlinks = r.ReadInt32();
			npolluts = r.ReadInt32();

			////Reading id of subcatchs, nodes, conduits, pollutants
			SubsList = new ArrayList(nsubcatch);
			// Each ID is stored as an integer length followed by that many characters. List
			// positions become the element indexes used by every reader.
			for(i=0; i<nsubcatch; i++)
			{
				day = r.ReadInt32();
				s = new string(r.ReadChars(day));
				SubsList.Add(s);
			}

			NodesList = new ArrayList(nnodes);
			for(i=0; i<nnodes; i++)
			{
				day = r.ReadInt32();
				s = new string(r.ReadChars(day));
				NodesList.Add(s);
			}

			LinksList = new ArrayList(nlinks);
			for (i=0; i<nlinks; i++)
			{
				day = r.ReadInt32();
				s = new string(r.ReadChars(day));
				LinksList.Add(s);
			}

			PollsList = new ArrayList(npolluts);
			for(i=0; i<npolluts; i++)
			{
				day = r.ReadInt32();
				s = new string(r.ReadChars(day));
				PollsList.Add(s);
			}

			NodeINVs = new ArrayList(nnodes);
			NodeGREs = new ArrayList(nnodes);
			LinkUSCrowns = new ArrayList(nlinks);
			LinkDSCrowns = new ArrayList(nlinks);

			//reading constituents input data for subcatchments, 
			//nodes and links including those which are ignored in the input file
			for(i=0; i<npolluts; i++)
				day = r.ReadInt32();

			//**** Reading input constituents for subcatchment***
			ISub = r.ReadInt32();
			// Property codes are read past; only the per-element values are kept.
			for(i=0; i<ISub; i++)
				day = r.ReadInt32();

			SubcInpVars = new ArrayList(nsubcatch);
			// One float per subcatchment per property, in element order.
			for(i=0; i<ISub * nsubcatch; i++ )
			{
				ss= r.ReadSingle();
				SubcInpVars.Add(ss);
			}

			//**** Reading input constituents for node***
			INod = r.ReadInt32();
			ss=0;
			for(i=0; i<INod; i++)
				day = r.ReadInt32();

			NodeInpVars = new ArrayList(INod * nnodes);
			// Walks the nodes property by property. An i % INod of 0 marks a node's first
			// property, which is read as an integer and stored as a float. With INod 3 and two
			// nodes the reads are int, float, float, int, float, float.
			for(i=0; i<INod * nnodes; i++ )
			{
				int d2= i % INod;
				switch(d2)   
				{
					case 0: day= r.ReadInt32();   
							NodeInpVars.Add((float) day);   
							break;
					default:
							ss= r.ReadSingle();
							NodeInpVars.Add(ss);
							break;
				}
			}

			//**** Reading input constituents for link***
			ILin = r.ReadInt32();
			ss=0;
			for(i=0; i<ILin; i++)
				day = r.ReadInt32();

			LinkInpVars = new ArrayList(ILin * nlinks);

			// Same pattern for links, with ILin slots per link.
			for(i=0; i<ILin * nlinks; i++ )
			{
				int d2= i % ILin;
				switch(d2)   
				{
					case 0: day= r.ReadInt32();   
						LinkInpVars.Add((float) day);   
						break;
					default:
						ss= r.ReadSingle();
						LinkInpVars.Add(ss);   
						break;
				}
			}

			// Recomputed from offset0 and the element counts instead of using the current stream
			// position.
			iPos = (nsubcatch + 2 + (3 * nnodes + 4) + (5 * nlinks + 6)) * RECORDSIZE;
			iPos += offset0;

			// Read number & codes of subcatch. result variables
			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			nSubcVars = r.ReadInt32();
			iPos += (nSubcVars + 1) * RECORDSIZE;

			// Read number & codes of node result variables
			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			nNodeVars = r.ReadInt32();
			iPos += (nNodeVars + 1) * RECORDSIZE;

			// Read number & codes of link result variables
			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			nLinkVars = r.ReadInt32();
			iPos += (nLinkVars + 1) * RECORDSIZE;

			// Read number & codes of system result variables
			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			nSystVars = r.ReadInt32();
			iPos += (npolluts + 1) * RECORDSIZE;

			r.BaseStream.Seek( iPos, SeekOrigin.Begin);
			i = r.ReadInt32();

			nSubcVars -= npolluts;
			nNodeVars -= npolluts;
			nLinkVars -= npolluts;
			BytesPerPeriod = 4 * (nsubcatch * (nSubcVars + npolluts)
				+ nnodes * (nNodeVars + npolluts)
				+ nlinks * (nLinkVars + npolluts)
				+ nSystVars + 2);

			// 3 * RECORDSIZE is the same 12 bytes before the first record as in the quick open.
			r.BaseStream.Seek(StartPos - (3 * RECORDSIZE), SeekOrigin.Begin);
			startdate = r.ReadDouble();
			reportstep = r.ReadInt32();

			return result;

		}

		/// <summary>
		/// Absolute reader for link slot 4 (Capacity in LinkVars), returning -999.99 for a negative
		/// index. It moves the stream without touching CurrentOffset, so calling it during a cursor
		/// sweep shifts where the next relative step lands.
		/// </summary>
		public double GetSwmmCap(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) + 4));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of link slot 3, the Volume position in LinkVars.
		/// </summary>
		public double GetSwmmF(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) + 3));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of link slot 2, the Velocity position in LinkVars.
		/// </summary>
		public double GetSwmmV(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) + 2));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of link slot 1, the Depth position in LinkVars.
		/// </summary>
		public double GetSwmmD(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}
			 
			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) + 1));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of link slot 0, the flow.
		/// </summary>
		public double GetSwmmQ(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts)));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of node slot 0, the depth.
		/// </summary>
		public double GetSwmmDepth(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) ));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Cursor version of GetSwmmDepth. After the first absolute seek, each call steps
		/// BytesPerPeriod - 4 to the same node's depth one period later and ignores iPeriod.
		/// </summary>
		public double GetSwmmDepth2(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			if(CurrentOffset < 1){
				//the total bytes per period are in BytesPerPeriod
				//which skips 2 ints for the date fields
				CurrentOffset = (StartPos ) + iPeriod * BytesPerPeriod + 8;
				CurrentOffset += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) ));
				r.BaseStream.Seek( CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				CurrentOffset = BytesPerPeriod - (1 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of node slot 1, the Head position in NodeVars.
		/// </summary>
		public double GetSwmmHGL(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) + 1));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of node slot 2, the Volume position.
		/// </summary>
		public double GetSwmmVol(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) + 2));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of node slot 3, the lateral inflow.
		/// </summary>
		public double GetSwmmLInf(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) + 3));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of node slot 4, the total inflow.
		/// </summary>
		public double GetSwmmTInf(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) + 4));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}

		/// <summary>
		/// Absolute read of node slot 5, the flooding.
		/// </summary>
		public double GetSwmmFlood(int iIndex, int iPeriod)
		{
			if(iIndex<0 || r.BaseStream==null){return -999.99;}

			//the total bytes per period are in BytesPerPeriod
			//which skips 2 ints for the date fields
			long Position = (StartPos ) + iPeriod * BytesPerPeriod + 2 * 4;
			Position += (4 * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) + 5));
			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			return r.ReadSingle();
		}


		/// <summary>
		/// General absolute reader: iType picks which blocks to skip and vIndex picks the value
		/// within the element's block. For node 2 with vIndex 1 it reads 4 * (nsubcatch *
		/// (nSubcVars + npolluts) + 2 * (nNodeVars + npolluts) + 1) bytes past the period's first
		/// value. An unknown iType returns 0 without seeking.
		/// </summary>
		public double GetSwmmResult(int iType, int iIndex, int vIndex, int period)
		{
			//iType =0 - subcatch, 1 - node, 2 - link, 3 - system
			//vIndex = {0 Rainfall, 1 snow, 2 evap, 3 infil, 4 runoff, 5 gw outflow, 6 gw elevation, 7 soil moisture} 
			//		      for subcatch
			//vIndex = {0 depth, 1 head, 2 volume, 3 lateral inflow, 4 total inflow, 5 flooding} for node
			//vIndex = {0 flow, 1 depth, 2 velocity, 3 volume} for link
			double rslt=0;

			long Position = StartPos + period * BytesPerPeriod + 8;
			if (iType == SUBCATCH)
			{
				Position += RECORDSIZE * (iIndex * (nSubcVars + npolluts) + vIndex);
			}
			else if (iType == NODE)
			{
				Position += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) + vIndex);
			}
			else if (iType == LINK)
			{
				Position += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) + vIndex);
			}
			else if (iType == SYS)
			{
				// System values follow every link block and appear once per period.
				Position += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + nlinks * (nLinkVars + npolluts) + vIndex);
			}
			else
			{
				return rslt;
			}

			r.BaseStream.Seek( Position, SeekOrigin.Begin);
			rslt = r.ReadSingle();
			return rslt;
		}

		/// <summary>
		/// Cursor version of GetSwmmResult. iType, iIndex and vIndex matter only for the first call
		/// after a reset; later calls step BytesPerPeriod - 4 to the same slot one period on. An
		/// unknown iType returns 0 only on that first call.
		/// </summary>
		public double GetSwmmResult2(int iType, int iIndex, int vIndex, int period)
		{
			//iType =0 - subcatch, 1 - node, 2 - link, 3 - system
			//vIndex = {0 Rainfall, 1 snow, 2 evap, 3 infil, 4 runoff, 5 gw outflow, 6 gw elevation, 7 soil moisture} 
			//		      for subcatch
			//vIndex = {0 depth, 1 head, 2 volume, 3 lateral inflow, 4 total inflow, 5 flooding} for node
			//vIndex = {0 flow, 1 depth, 2 velocity, 3 volume} for link
			double rslt=0;

			if(CurrentOffset < 1){
				//the total bytes per period are in BytesPerPeriod
				//which skips 2 ints for the date fields
				CurrentOffset = (StartPos ) + period * BytesPerPeriod + 8;
				if(iType==0) {
					CurrentOffset += RECORDSIZE * (iIndex * (nSubcVars + npolluts) + vIndex);
				} else if(iType==1) {
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + iIndex * (nNodeVars + npolluts) + vIndex);
				} else if(iType==2) {
					CurrentOffset += RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + iIndex * (nLinkVars + npolluts) + vIndex);
				} else if(iType==3) {
					CurrentOffset +=  RECORDSIZE * (nsubcatch * (nSubcVars + npolluts) + nnodes * (nNodeVars + npolluts) + nlinks * (nLinkVars + npolluts) + vIndex);
				} else {
					return rslt;
				}
				r.BaseStream.Seek( CurrentOffset, SeekOrigin.Begin);
			}
			else
			{
				CurrentOffset = BytesPerPeriod - (1 * 4);
				r.BaseStream.Seek(CurrentOffset, SeekOrigin.Current);
			}

			rslt = r.ReadSingle();
			return rslt;
		}

		/// <summary>
		/// Reads the period's 8-byte date as a day count from the same base as StartDateTicks. It
		/// sets CurrentOffset to the record start, which leaves the cursor readers in relative
		/// mode, so call ResetCurrentOffset before a new sweep.
		/// </summary>
		public DateTime GetSWMMDateTime(int period)
		{
			DateTime startDateTime = new DateTime(1899,12,30, 0,0,0, 0);
			CurrentOffset = (StartPos ) + period * BytesPerPeriod;
			r.BaseStream.Seek( CurrentOffset, SeekOrigin.Begin);
			double doubleDays = r.ReadDouble();
			startDateTime = startDateTime.AddDays(doubleDays);

			return startDateTime;
		}
		/// <summary>
		/// Closing the reader also closes the stream it wraps.
		/// </summary>
		public void CloseSwmmOutFile()
		{
			r.Close();
		}

		/// <summary>
		/// Exact, case-sensitive match against the IDs loaded by OpenSwmmOutFile. It returns -1
		/// when absent, which the readers that check for a negative index turn into empty results.
		/// </summary>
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

		/// <summary>
		/// Position in the fixed name list; for stored variables this is the vIndex for
		/// GetSwmmResult.
		/// </summary>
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
			return SubsList[idx].ToString();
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

		/// <summary>
		/// Counts of the fixed name lists, not of the variables stored in the file.
		/// </summary>
		public int NumSubcVars
		{
			get{return SubcVars.Count;}
		}
		public int NumLinkVars
		{
			get{return LinkVars.Count;}
		}
		public int NumNodeVars
		{
			get{return NodeVars.Count;}
		}
		public int NumSystVars
		{
			get{return SysVars.Count;}
		}

		public string SubcVar(int idx)
		{
			return SubcVars[idx].ToString();
		}
		public string LinkVar(int idx)
		{
			return LinkVars[idx].ToString();
		}
		public string NodeVar(int idx)
		{
			return NodeVars[idx].ToString();
		}
		public string SystVar(int idx)
		{
			return SysVars[idx].ToString();
		}

		/// <summary>
		/// Lookups into the calculated-variable names set in the constructor.
		/// </summary>
		public int NumLinkCalcVars
		{
			get{return LinkCalcVars.Count;}
		}
		public int NumNodeCalcVars
		{
			get{return NodeCalcVars.Count;}
		}
		public string LinkCalcVar(int idx)
		{
			return LinkCalcVars[idx].ToString();
		}
		public string NodeCalcVar(int idx)
		{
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

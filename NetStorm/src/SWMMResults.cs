/*
 * Imports hydraulic model result files into the program's hydrograph stores. GetSWMMData picks the
 * files from a dialog or takes the one path passed in, clears the stored junction, conduit and
 * subcatchment hydrographs unless the dialog's read-only box was ticked, and then sends each file
 * to a parser chosen by its extension. Depending on Global.UsingSQLServer, the parsers write
 * tab-separated Junction.txt and Conduit.txt files next to the registry's SWMMDB path or feed a
 * SQLServerHydrographDataLoader; .B9 files go into a shared DataSet saved through objSWMMQuery.
 * The parsers report progress on toolStripLbl and save the time between the first two rows under
 * the DataInterval registry setting. A background-worker progress routine and a DataTable-to-CSV
 * writer sit alongside.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.ComponentModel;
using System.IO;
using Microsoft.VisualBasic;
using NetStorm.FacadeObjects;
using NetStorm.DataAccessLayer;

namespace NetStorm
{
	public class SWMMResults
	{
		/// <summary>
		/// Replaced as a whole by the dialog's selection or by a one-element array in GetSWMMData,
		/// so the initial 200 empty slots are only seen if neither assignment runs.
		/// </summary>
		public string[] MyFiles = new string[200];
		/// <summary>
		/// Shared query object; its StrSWMMTableName must be set to the right table before each
		/// delete call in GetSWMMData.
		/// </summary>
		private SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();
		/// <summary>
		/// Holds the conduit hydrograph table across every .B9 import made by this instance, and is
		/// what bw_DoWork repeatedly saves.
		/// </summary>
		DataSet ds = new DataSet();
        public frmProgress m_frmProgress = null;
        /// <summary>
        /// Must be assigned before GetSWMMData runs, because the import loop and every parser write
        /// to its Text without a null check.
        /// </summary>
        public ToolStripLabel toolStripLbl;

		/// <summary>
		/// Returns 0 only when a junction or conduit delete reports fewer than one affected result.
		/// It returns 1 otherwise, including when the dialog is cancelled and nothing is imported.
		/// </summary>
		public int GetSWMMData(string inFile)
		{
			OpenFileDialog objOFD = new OpenFileDialog();
			bool boCancelled = false;
			// An empty or whitespace-only path means the user picks one or more files; any other
			// value is imported on its own.
			if (inFile.Trim().Length == 0)
			{
				objOFD.Multiselect = true;
				objOFD.Filter = "Text output |*.rpt; *.txt; |All files|*.*";
				objOFD.Title = "Read CS Output";
				objOFD.ShowReadOnly = true;

				// Compares the DialogResult's name. Results other than OK and Cancel leave MyFiles
				// as it was and still go on to the import loop.
				switch (objOFD.ShowDialog().ToString())
				{
					case "OK":
						MyFiles = objOFD.FileNames;
                        break;
					case "Cancel":
						objOFD.Dispose();
						boCancelled = true;
						break;
					default:
                        break;
                }
			}
			else
			{
				MyFiles = new string[] { inFile };
			}

			if (!boCancelled)
			{
				// When a path was passed in, the dialog was never shown, so ReadOnlyChecked keeps
				// its default of false and the stored hydrographs are always cleared first.
				if (objOFD.ReadOnlyChecked)
				{
					MessageBox.Show("The read-only box was checked. Results will be appended to existing hydrographs", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					// The same query object serves all three tables, so the table name is switched
					// before each delete.
					objSWMMQuery.StrSWMMTableName = Global.SWMMTableJunctionHydrographs;
					int delResult = objSWMMQuery.DelJunctionHydrographs();
					objSWMMQuery.StrSWMMTableName = Global.SWMMTableConduitHydrographs;
					int delResult2 = objSWMMQuery.DelConduitHydrographs();
					objSWMMQuery.StrSWMMTableName = Global.SWMMTableSubCatchmentHydrographs;
					objSWMMQuery.DelSubCatchmentHydrographs();
					// Both checks come after all three deletes have run, so the subcatchment table
					// is already cleared when a locked junction or conduit file stops the import.
					if (delResult < 1)
					{
						MessageBox.Show("Junction.txt file is locked. Cannot proceed.", "Error in DelJunctionHydrographs");
						return 0;
					}

					if (delResult2 < 1)
					{
						MessageBox.Show("Conduit.txt file is locked. Cannot proceed.", "Error in DelConduitHydrographs");
						return 0;
					}
				}

				int cntFiles = 0;
				// The first file replaces the text outputs unless read-only was ticked; each later
				// file appends (cntFiles > 0). The .B9 branch takes no append flag.
				foreach (string myFile in MyFiles)
				{
					string fileExt = System.IO.Path.GetExtension(myFile);
					Application.DoEvents();
					toolStripLbl.Text = System.IO.Path.GetFileName(myFile);
					// GetExtension keeps the dot, so for ".b91" Substring(1, 2) gives "B9". The
					// length test keeps the substring in range for extensions like ".b".
					if (fileExt.Length >= 3 && fileExt.Substring(1, 2).ToUpper() == "B9")
					{
						//Following condition for comparing first two character of the Extension. 
						//If it is "B9" means its is SWMM 4
						GetSWMM4B9Data(myFile);
					}
					else if (myFile.ToUpper().Contains(".RPT"))
					{
						//If it contains RPT means its SWMM 5
						GetSWMM5RPTData(myFile, (objOFD.ReadOnlyChecked || cntFiles > 0) ? true : false);
					}
					else
					{
						//Some Other File
						GetMouseData(myFile, (objOFD.ReadOnlyChecked || cntFiles > 0) ? true : false);
					}
					cntFiles++;  // Number of Multiple File
				}
			}
			return 1;
		}
		/// <summary>
		/// Reads a column-oriented text export whose header names each column between &lt; and
		/// &gt;. It writes node-depth columns to Junction.txt and grouped link columns to
		/// Conduit.txt, converting metric values to feet and cubic feet per second. When SQL Server
		/// is in use, the work goes to GetMouseData_SQLServer instead.
		/// </summary>
		private void GetMouseData(string file, bool boAppend)
		{
			if (Global.UsingSQLServer)
			{
				GetMouseData_SQLServer(file, boAppend);
				return;
			}
             

			DateTime timeStart = new DateTime();
			int cntr1 = 1;
			int tmpTotal = 1;
			int tmpCount = 0;
			// Sentinel: -1000000 means no data row has been seen yet, 0 means the start time is
			// recorded, and a positive value is the saved interval in seconds.
			long tmpTime = -1000000;
			// Both the header entries and the whitespace-separated columns of one data row must
			// fit below this bound.
			int ArrSize = 30000;
			string strLine;
			string[] strTxtName = new string[ArrSize];
			int[] tCntr = new int[ArrSize];
			string[] strTemp = new string[ArrSize];
			string[] strType = new string[ArrSize];
			
			FileInfo thisFileInfo = new FileInfo(@file);

			if (DisplayData.IsFileLocked(@file))
			{
				throw new NetSTORMIOException(@file, "FIU", "");
			}
			// Opened exclusively. OpenOrCreate creates an empty file if the path does not exist.
			StreamReader sr = new StreamReader(new FileStream(@file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
			strLine = string.Empty;

			// The text outputs go in the directory of the registry's SWMMDB path, not next to the
			// input file.
			string tmpDir = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
			tmpDir = System.IO.Path.GetDirectoryName(tmpDir);
			//	Create output files
			string tmpFile = tmpDir + @"\Junction.txt";
			// With boAppend false an existing Junction.txt is overwritten; with true rows are
			// added to its end.
			StreamWriter swNodes = new StreamWriter(@tmpFile, boAppend);
			tmpFile = tmpDir + @"\Conduit.txt";
			StreamWriter swLinks = new StreamWriter(@tmpFile, boAppend);
			//	Skip 3 lines in Mouse input file
			for (int cnt = 1; cnt <= 3; cnt++)
			{
                strLine = sr.ReadLine();
			}
			// Each header line up to the one starting "*M11" describes one data column. Entries
			// are stored from index 1, so index 0 stays null and the first entry always counts as
			// a new name.
			while (DisplayData.Left(strLine, 4) != "*M11")
			{
				// Takes the text strictly between the first < and the first >. For "x0 <C12> y",
				// '<' is at 3 and '>' at 7, so it reads from 4 for 7 - 3 - 1 = 3 characters,
				// giving "C12".
				int boundaryStart = (strLine.IndexOf("<")) + 1;
				int boundaryEnd = (strLine.IndexOf(">")) - strLine.IndexOf("<");
				strTxtName[tmpTotal] = strLine.Substring(boundaryStart, boundaryEnd - 1);
				// A run of link columns sharing one name is counted in tmpCount. When the name
				// changes, the count is stored at the run's first index. Example: C1 at indices 5,
				// 6, 7 and a new name at 8 gives tCntr[5] = 3.
				if (strTxtName[tmpTotal] != strTxtName[tmpTotal - 1])
				{
					if (tmpCount > 0)
					{
						tCntr[tmpTotal - tmpCount] = tmpCount;
						tmpCount = 0;
					}
				}
				// Code 103 marks a node depth column. Codes 200, 300 and 100 mark link columns and
				// add to the current run; lines with other codes get no type.
				if (DisplayData.Mid(strLine, 4, 3) == "103")
				{
					strType[tmpTotal] = "NodeDepth";
				}
				else if (DisplayData.Mid(strLine, 4, 3) == "200")
				{
					strType[tmpTotal] = "2";
					tmpCount += 1;
				}
				else if (DisplayData.Mid(strLine, 4, 3) == "300")
				{
					strType[tmpTotal] = "3";
					tmpCount += 1;
				}
				else if (DisplayData.Mid(strLine, 4, 3) == "100")
				{
					strType[tmpTotal] = "4";
					tmpCount += 1;
				}
				tmpTotal += 1;
				strLine = sr.ReadLine();
			}
			if (tmpCount > 0)
			{
				tCntr[tmpTotal - tmpCount] = tmpCount;
			}
			//	Read the first line of real data
			strLine = sr.ReadLine();
			// Each data row begins with a date and a time. Header entry i matches column i + 1 of
			// the row after blanks are removed.
			while (sr.EndOfStream == false)
			{
				// Splitting on single spaces yields empty pieces between repeated blanks; only the
				// non-empty pieces are packed into strTemp from index 0.
				string[] strTmp = strLine.Split(' ');
				int cntr2 = 0;
				for (int i = 0; i <= strTmp.GetUpperBound(0); i++)
				{
					if (strTmp[i] != "")
					{
						strTemp[cntr2] = strTmp[i];
						cntr2 += 1;
					}
				}
				cntr1 = 1;
				Application.DoEvents();
				DateTime dateTime = Convert.ToDateTime(strTemp[0] + " " + strTemp[1]);
				toolStripLbl.Text = string.Format("{0:MM/dd/yyyy HH:mm:ss}", dateTime);

				// Visits the header entries in order. A node entry uses one column; a link entry
				// uses the three columns of its run and jumps over the whole run.
				while (cntr1 < tmpTotal)
				{
					if (strType[cntr1] == "NodeDepth")
					{
						// 3.28083 turns metres into feet, and 35.31467 turns cubic metres per
						// second into cubic feet per second. The source column shows the file name
						// plus its last write time.
						swNodes.WriteLine(strTxtName[cntr1] + "\t  " + string.Format("{0:MM/dd/yyyy HH:mm:ss}", dateTime) + "\t  0\t  0\t  " + (Convert.ToDouble(strTemp[cntr1 + 1]) * 3.28083) + "\t  " + System.IO.Path.GetFileName(file) + "," + string.Format("{0:g}", thisFileInfo.LastWriteTime));
						cntr1 += 1;
					}
					else
					{
						swLinks.WriteLine(strTxtName[cntr1] + "\t  " + string.Format("{0:MM/dd/yyyy HH:mm:ss}", dateTime) + "\t  " + (Convert.ToDouble(strTemp[cntr1 + 1]) * 35.31467) + "\t  " + (Convert.ToDouble(strTemp[cntr1 + 2]) * 3.2808399) + "\t  " + (Convert.ToDouble(strTemp[cntr1 + 3]) * 3.2808399) + "\t  0\t  " + System.IO.Path.GetFileName(file) + "," + string.Format("{0:g}", thisFileInfo.LastWriteTime));
						// Relies on tCntr holding the run length at the run's first index. For an
						// untyped header entry that is not a run start, tCntr is 0 and cntr1 does
						// not advance.
						cntr1 += tCntr[cntr1];
					}
				}

				// The first row sets the start time. A later row measures its offset by parsing
				// back the label text just written. For rows at 00:00 and 00:05 it saves 300
				// seconds to DataInterval; a zero offset leaves tmpTime at 0, so the next row
				// tries again.
				if (tmpTime <= 0)
				{
					if (tmpTime == -1000000)
					{
						timeStart = dateTime;
						tmpTime = 0;
					}
					else
					{
						TimeSpan diffTime = Convert.ToDateTime(toolStripLbl.Text).Subtract(timeStart);
						tmpTime = (diffTime.Days * 24 * 3600) + (((diffTime.Hours * 3600) + (diffTime.Minutes * 60) + diffTime.Seconds));
						RegistryHelper.SaveSetting("CS Reporter", "DataInterval", tmpTime.ToString());
					}
				}
				strLine = sr.ReadLine();
			}
			sr.Close();
			swNodes.Flush();
			swNodes.Close();
			swLinks.Flush();
			swLinks.Close();

			toolStripLbl.Text = "Imported Conduit and Junction data";

			//	Create dummy subcatchment file........
			tmpFile = tmpDir + @"\Catchment.txt";
			// An empty Catchment.txt is created only if none exists, so an existing one is never
			// overwritten.
			if (!File.Exists(tmpFile))
			{
				StreamWriter swCatchments = new StreamWriter(tmpFile);
				swCatchments.WriteLine("");
				swCatchments.Flush();
				swCatchments.Close();
			}

			// The status text reports success or failure from the macro's boolean result.
			Boolean result = frmNewPlotter.RunMacro("ChangeLink");
			if (result)
			{
				toolStripLbl.Text = "Updated tables " + Global.SWMMTableConduitHydrographs + "," + Global.SWMMTableJunctionHydrographs;
			}
			else
			{
				toolStripLbl.Text = "There was an error updating tables " + Global.SWMMTableConduitHydrographs + "," + Global.SWMMTableJunctionHydrographs;
			}
			Application.DoEvents();
		}

		/// <summary>
		/// Receives the loader's BufferFlushed events and shows their text in the status label.
		/// </summary>
		public void SQLLoader_BufferFlushed(object sender, BufferFlushedEventArgs e)
		{
			toolStripLbl.Text = e.Text;
		}

		/// <summary>
		/// Same header parsing as GetMouseData, but rows go to a SQLServerHydrographDataLoader. The
		/// units are converted through CSUnitDefinition, and the interval is taken from the first
		/// two data rows.
		/// </summary>
		private void GetMouseData_SQLServer(string file, bool boAppend)
		{
			int tmpCount = 1;
			int tmpTotal = 1;
			int tmpData = 0;
			int ArrSize = 30000;
			string strLine;
			string[] strTxtName = new string[ArrSize];
			int[] tCntr = new int[ArrSize];
			string[] strTemp = new string[ArrSize];
			string[] strType = new string[ArrSize];

			FileInfo thisFileInfo = new FileInfo(@file);

			if (DisplayData.IsFileLocked(@file))
			{
				throw new NetSTORMIOException(@file, "FIU", "");
			}
			StreamReader sr = new StreamReader(new FileStream(@file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
			strLine = String.Empty;

			SQLServerHydrographDataLoader objLoader = new SQLServerHydrographDataLoader();
			objLoader.BufferFlushed += new EventHandler<BufferFlushedEventArgs>(SQLLoader_BufferFlushed);

			// Passes true when the results are not being appended.
			objLoader.Start(!boAppend);

			// Source label stored with every record: the file name, a comma and the file's last
			// write time.
			string strPath = System.IO.Path.GetFileName(@file) + "," + string.Format("{0:g}", thisFileInfo.LastWriteTime);
			//	Skip 3 lines in Mouse input file
			for (int cnt = 1; cnt <= 3; cnt++)
			{
                strLine = sr.ReadLine();
			}
			while (DisplayData.Left(strLine, 4) != "*M11")
			{
				int boundaryStart = (strLine.IndexOf("<")) + 1;
				int boundaryEnd = (strLine.IndexOf(">")) - strLine.IndexOf("<");
				strTxtName[tmpTotal] = strLine.Substring(boundaryStart, boundaryEnd - 1);
				if (strTxtName[tmpTotal] != strTxtName[tmpTotal - 1])
				{
					if (tmpData > 0)
					{
						tCntr[tmpTotal - tmpData] = tmpData;
						tmpData = 0;
					}
				}
				if (DisplayData.Mid(strLine, 4, 3) == "103")
				{
					strType[tmpTotal] = "NodeDepth";
				}
				else if (DisplayData.Mid(strLine, 4, 3) == "200")
				{
					strType[tmpTotal] = "2";
					tmpData += 1;
				}
				else if (DisplayData.Mid(strLine, 4, 3) == "300")
				{
					strType[tmpTotal] = "3";
					tmpData += 1;
				}
				else if (DisplayData.Mid(strLine, 4, 3) == "100")
				{
					strType[tmpTotal] = "4";
					tmpData += 1;
				}
				tmpTotal += 1;
				strLine = sr.ReadLine();
			}
			if (tmpData > 0)
			{
				tCntr[tmpTotal - tmpData] = tmpData;
			}

			//	Read the first line of real data
			strLine = sr.ReadLine();
			// Reads the first two data rows up front to get the interval, rounded to whole
			// minutes; rows at 10:00 and 10:15 give 15. An unparsable row yields
			// DateTime.MinValue.
			DateTime dateTime0 = GetDateTimeFromMouseDataLine(strLine);
            string firstDataLine = sr.ReadLine();
			DateTime dateTime1 = GetDateTimeFromMouseDataLine(firstDataLine);
			TimeSpan t = dateTime1.Subtract(dateTime0);
			int intervalMinutes = (int)System.Math.Round(t.TotalMinutes);
			// The second row has already been read, so after the first row is processed it is
			// reused once rather than reading past it.
			bool useFirstDataLine = true;
			int counter = 0;

			// Sets the global CSUnitDefinition state twice, saving the cms-to-cfs and
			// metre-to-feet factors before the loop.
			CSUnitDefinition.PlotType = "Flowrate";
			CSUnitDefinition.IpUnit = "cms";
			CSUnitDefinition.OpUnit = "cfs";
			float flowConversionFactor = (float)CSUnitDefinition.ConvertUnit();

			CSUnitDefinition.PlotType = "Depth";
			CSUnitDefinition.IpUnit = "meter";
			CSUnitDefinition.OpUnit = "feet";
			float depthConversionFactor = (float)CSUnitDefinition.ConvertUnit();
			
			while (sr.EndOfStream == false)
			{
				counter++;
				string[] strTmp = strLine.Split(' ');
				int cntr = 0;
				for (int i = 0; i <= strTmp.GetUpperBound(0); i++)
				{
					if (strTmp[i] != "")
					{
						strTemp[cntr] = strTmp[i];
						cntr += 1;
					}
				}

				tmpCount = 1;
				System.Windows.Forms.Application.DoEvents();
				DateTime dateTime = Convert.ToDateTime(strTemp[0] + " " + strTemp[1]);
				// The status label is refreshed only every 120 rows.
				if (counter % 120 == 0)
				{
					toolStripLbl.Text = string.Format("{0:MM/dd/yyyy HH:mm:ss}", dateTime);
				}

				while (tmpCount < tmpTotal)
				{
					if (strType[tmpCount] == "NodeDepth")
					{
						objLoader.LoadJunctionRecord
						(
							strTxtName[tmpCount]
							, dateTime
							, 0
							, 0
							, (Convert.ToSingle(strTemp[tmpCount + 1])) * depthConversionFactor
							, strPath
							, intervalMinutes
							, "cms"
							, ""
						);
						tmpCount += 1;
					}
					else
					{
						objLoader.LoadConduitRecord
						(
							strTxtName[tmpCount]
							, dateTime
							, (Convert.ToSingle(strTemp[tmpCount + 1])) * flowConversionFactor
							, (Convert.ToSingle(strTemp[tmpCount + 2])) * depthConversionFactor
							, (Convert.ToSingle(strTemp[tmpCount + 3])) * depthConversionFactor
							, 0
							, strPath
							, intervalMinutes
							, "cms"
							, ""
						);
						tmpCount += tCntr[tmpCount];
					}
				}
				if (useFirstDataLine)
				{
					strLine = firstDataLine;
					useFirstDataLine = false;
				}
				else
				{
					strLine = sr.ReadLine();
				}
			}
			sr.Close();

			// Rows still held in the loader's buffers are written before End is called.
			objLoader.FlushBuffer("Junction");
			objLoader.FlushBuffer("Conduit");

			objLoader.End();
			objLoader = null;

			Cursor.Current = Cursors.Default;
			System.Windows.Forms.Application.DoEvents();
		}

        /// <summary>
        /// Returns the first two non-empty space-separated tokens parsed as a date and time. Any
        /// failure, such as a null line, fewer than two tokens or unparsable text, gives
        /// DateTime.MinValue.
        /// </summary>
        private DateTime GetDateTimeFromMouseDataLine(string MyString)
        {
            DateTime date = DateTime.MinValue;

            try
			{
				string[] values = MyString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                date = Convert.ToDateTime(values[0] + " " + values[1]);
			}
            catch
            {
                //noop
			}

            return date;
        }

        /// <summary>
        /// Return the output print interval (if found) from the specified SWMM5 RPT file.
        /// </summary>
        /// <param name="sFilename">The fully qualified filename of the ASCII .RPT file.</param>
        /// <returns>The report time interval, in minutes. If not found, 0 is returned.</returns>
        private int GetTimeStepFromRPTFile(string sFilename)
        {
			int timeStepInMinutes = 0;

			StreamReader sr = new StreamReader(sFilename);
			try
			{
				string strLine = sr.ReadLine();
				int lineCounter = 1;
				// If no line starts with "REPORT TIME STEP", ReadLine eventually returns null,
				// Trim throws, and the catch leaves the result at 0.
				while (strLine.Trim().ToUpper().StartsWith("REPORT TIME STEP") == false)
				{
					strLine = sr.ReadLine();
					lineCounter += 1;
				}
				// Takes the last eight characters as hh:mm:ss and ignores seconds; "... 01:15:00"
				// gives 1 * 60 + 15 = 75 minutes.
				strLine = strLine.Substring(strLine.Length - 8);
				string[] timeValues = strLine.Split(':');
				string strHours = timeValues[0];
				string strMinutes = timeValues[1];
				timeStepInMinutes = (Convert.ToInt32(strHours) * 60) + Convert.ToInt32(strMinutes);
			}
			catch
			{
				//no-op
			}
			finally
			{
				sr.Close();
				sr = null;
			}

			return timeStepInMinutes;
		}
		
		/// <summary>
		/// SQL Server form of GetSWMM5RPTData. It reads the same report layout but sends node and
		/// link rows to the loader with the interval from GetTimeStepFromRPTFile, keeping the
		/// original unit label.
		/// </summary>
		private void GetSWMM5RPTData_SQLServer(string file, bool boAppend)
		{
			try
			{

				int tmpTime = -1000000;
				DateTime timeStart = new DateTime();
				double ConversionUnit = 1.0;
				string strSectionLevel1 = string.Empty;

				if (DisplayData.IsFileLocked(@file))
				{
					throw new NetSTORMIOException(@file, "FIU", "");
				}

				int intervalMinutes = GetTimeStepFromRPTFile(@file);

				FileStream fsInputFile = new FileStream(@file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				StreamReader sr = new StreamReader(fsInputFile);

				// Looks for the first line whose characters 2 to 5 read "Flow". If the file ends
				// first, it returns without importing.
				string strLine = sr.ReadLine();
				if (strLine != null && strLine.Trim().Length > 0)
				{
					strLine = strLine.Substring(2, 4);
				}
				while (strLine != "Flow")
				{
					strLine = sr.ReadLine();
					if (strLine == null)
					{
						sr.Close();
						return;
					}
					if (strLine != null && strLine.Trim().Length > 0)
					{
						if (strLine.Substring(2, 4) == "Flow")
						{
							break;
						}
						strLine = strLine.Substring(2, 4);
					}
				}
				// The loop breaks with the full line kept, so its last three characters are the
				// flow unit; "Flow Units ...... CMS" gives "cms".
				string strUnit = DisplayData.Right(strLine, 3).ToLower();
				CSUnitDefinition.PlotType = "Flowrate";
				CSUnitDefinition.IpUnit = strUnit;
				CSUnitDefinition.OpUnit = "cfs";
				ConversionUnit = CSUnitDefinition.ConvertUnit();

				FileInfo thisFileInfo = new FileInfo(@file);

				string strPath = System.IO.Path.GetFileName(@file) + "," + string.Format("{0:g}", thisFileInfo.LastWriteTime);

				SQLServerHydrographDataLoader objLoader = new SQLServerHydrographDataLoader();
				objLoader.BufferFlushed += new EventHandler<BufferFlushedEventArgs>(SQLLoader_BufferFlushed);
				
				// Start receives true when not appending. A false return from Start stops the
				// import with a message.
				if (objLoader.Start(boAppend==false))
				{
					while (sr.EndOfStream == false)
					{
						string strSection = string.Empty;
						// Skips to the next line whose characters 2 to 4 are "<<<"; reaching the
						// end of the file ends the import.
						while (sr.EndOfStream == false)
						{
							strLine = sr.ReadLine();
							if (strLine != null && strLine.Trim().Length != 0 && strLine.Substring(2, 3) == "<<<")
							{
								break;
							}
						}
						if (sr.EndOfStream)
						{
							break;
						}
						// Four characters from index 6 give the section kind. Removing the markers
						// and the kind leaves the element name: "  <<< Node J1 >>>" gives "Node"
						// and "J1".
						strSection = strLine.Substring(6, 4);
						strSectionLevel1 = strLine.Replace("<<<", "").Replace(">>>", "").Replace(strSection, "").Trim();
						System.Windows.Forms.Application.DoEvents();
						toolStripLbl.Text = "Processing " + strSection + ":" + strSectionLevel1;
						// The four lines after a section heading are column headings.
						for (int cntr = 1; cntr <= 4; cntr++)
						{
							sr.ReadLine();
						}
						strLine = sr.ReadLine();
						Cursor.Current = Cursors.WaitCursor;
						// Rows are fixed-width up to the first blank line: date/time in 0-21, the
						// flow value in 22-32 (scaled to cfs), then 33-42 and 45-54 passed
						// unscaled.
						while (strLine.Trim().Length > 0)
						{
							if (strSection == "Node")
							{
								objLoader.LoadJunctionRecord
								(
									strSectionLevel1
									, Convert.ToDateTime(strLine.Substring(0, 22))
									, Convert.ToSingle(strLine.Substring(22, 11)) * (float)ConversionUnit
									, Convert.ToSingle(strLine.Substring(33, 10))
									, Convert.ToSingle(strLine.Substring(45, 10))
									, strPath
									, intervalMinutes
									, strUnit
									, ""
								);
							}
							else if (strSection == "Link")
							{
								objLoader.LoadConduitRecord
								(
									strSectionLevel1
									, Convert.ToDateTime(strLine.Substring(0, 22))
									, Convert.ToSingle(strLine.Substring(22, 11)) * (float)ConversionUnit
									, Convert.ToSingle(strLine.Substring(33, 10))
									, Convert.ToSingle(strLine.Substring(45, 10))
									, 0
									, strPath
									, intervalMinutes
									, strUnit
									, ""
								);
							}
							// Same start-then-interval logic as the text parsers, shared across
							// sections, so only the first two rows of the file count. TotalSeconds
							// text such as "300" parses to 300.
							if (tmpTime <= 0)
							{
								if (tmpTime == -1000000)
								{
									timeStart = Convert.ToDateTime(strLine.Substring(0, 22));
									tmpTime = 0;
								}
								else
								{
									DateTime dt = Convert.ToDateTime(strLine.Substring(0, 22));
									TimeSpan ts = dt.Subtract(timeStart);
									double timeInSeconds = ts.TotalSeconds;
									int iSeconds; int.TryParse(timeInSeconds.ToString(), out iSeconds);

									tmpTime = iSeconds;
								}
							}
							strLine = sr.ReadLine();
						}
					}
				}
				else
				{
					MessageBox.Show("A fatal error occurred starting the SQLLoader.", "ERROR");
					return;
				}
				fsInputFile.Close();

				objLoader.FlushBuffer("Junction");
				objLoader.FlushBuffer("Conduit");
				 
				objLoader.End();
				objLoader = null;

				// Saved after all sections are loaded, in seconds.
				RegistryHelper.SaveSetting("CS Reporter", "DataInterval", tmpTime.ToString());
				Cursor.Current = Cursors.Default;
			}
			catch (NetSTORMIOException tmpException)
			{
				System.Windows.Forms.MessageBox.Show(tmpException.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Parses the report's &lt;&lt;&lt; Node/Link &gt;&gt;&gt; sections into tab-separated rows
		/// in Junction.txt and Conduit.txt. It then creates Catchment.txt if needed, runs the
		/// ChangeLink macro and stores the interval.
		/// </summary>
		private void GetSWMM5RPTData(string file, bool boAppend)
		{
			if (Global.UsingSQLServer)
			{
				GetSWMM5RPTData_SQLServer(file, boAppend);
				return;
			}
			try
			{
				int tmpTime = -1000000;
				DateTime timeStart = new DateTime();
				double ConversionUnit = 1.0;
				string strSectionLevel1 = string.Empty;

				if (DisplayData.IsFileLocked(@file))
				{
					throw new NetSTORMIOException(@file, "FIU", "");
				}
				FileStream fsInputFile = new FileStream(@file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				StreamReader sr = new StreamReader(fsInputFile);

				string strLine = sr.ReadLine();
				if (strLine != null && strLine.Trim().Length > 0)
				{
					strLine = strLine.Substring(2, 4);
				}
				while (strLine != "Flow")
				{
					strLine = sr.ReadLine();
					if (strLine == null)
					{
						sr.Close();
						return;
					}
					if (strLine != null && strLine.Trim().Length > 0)
					{
						if (strLine.Substring(2, 4) == "Flow")
						{
							break;
						}
						strLine = strLine.Substring(2, 4);
					}
				}
				// Flows are converted to cfs. 1 MGD is about 1.5472 cfs. Metric units go through
				// CSUnitDefinition, which keeps the factor at 1.0 for a unit it does not list.
				switch (DisplayData.Right(strLine, 3).ToUpper())
				{
					case "MGD":
						ConversionUnit = 1.5472286522633745;
						break;
					case "CFS":
						ConversionUnit = 1;
						break;
					// 12^3 / 231 is about 7.4805 gallons per cubic foot, so one gpm is (1/60) /
					// 7.4805, about 0.002228 cfs.
					case "GPM":
						double gpmConv = System.Math.Pow(12, 3) / 231;
						ConversionUnit = .0166666666666667 / (Convert.ToSingle(gpmConv));
						break;
					default:
						CSUnitDefinition.PlotType = "Flowrate";
						CSUnitDefinition.IpUnit = DisplayData.Right(strLine, 3);
						CSUnitDefinition.OpUnit = "cfs";
						ConversionUnit = CSUnitDefinition.ConvertUnit();
						break;
				}

				// Output directory comes from the registry's SWMMDB path, as in GetMouseData.
				string strDir = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
				strDir = System.IO.Path.GetDirectoryName(strDir);
				string tmpFile = strDir + @"\Junction.txt";
				StreamWriter swNodes = new StreamWriter(@tmpFile, boAppend);
				tmpFile = strDir + @"\Conduit.txt";
				StreamWriter swLinks = new StreamWriter(@tmpFile, boAppend);
				while (sr.EndOfStream == false)
				{
					string strSection = string.Empty;
					while (sr.EndOfStream == false)
					{
						strLine = sr.ReadLine();
						if (strLine != null && strLine.Trim().Length != 0 && strLine.Substring(2, 3) == "<<<")
						{
							break;
						}
					}
					if (sr.EndOfStream)
					{
						break;
					}
					strSection = strLine.Substring(6, 4);
					strSectionLevel1 = strLine.Replace("<<<", "").Replace(">>>", "").Replace(strSection, "").Trim();
					System.Windows.Forms.Application.DoEvents();
					toolStripLbl.Text = "Processing " + strSection + ":" + strSectionLevel1;
					for (int cntr = 1; cntr <= 4; cntr++)
					{
						sr.ReadLine();
					}
					strLine = sr.ReadLine();
					Cursor.Current = Cursors.WaitCursor;
					while (strLine.Trim().Length > 0)
					{
						if (strSection == "Node")
						{
							// Node row: name, timestamp, converted flow, the two following raw
							// fields as text, and the source file name.
							swNodes.WriteLine(strSectionLevel1 + "\t  " + string.Format("{0:MM/dd/yyyy HH:mm:ss}", Convert.ToDateTime(strLine.Substring(0, 22))) + "\t  " + (Convert.ToSingle(strLine.Substring(22, 11)) * ConversionUnit).ToString() + "\t  " + strLine.Substring(33, 10) + "\t  " + strLine.Substring(45, 10) + "\t  " + Path.GetFileName(file));
						}
						else if (strSection == "Link")
						{
							// Link row: same fields as a node row with an extra 0 before the file
							// name, separated by a tab and one space.
							swLinks.WriteLine(strSectionLevel1 + "\t " + string.Format("{0:MM/dd/yyyy HH:mm:ss}", Convert.ToDateTime(strLine.Substring(0, 22))) + "\t " + (Convert.ToSingle(strLine.Substring(22, 11)) * ConversionUnit).ToString() + "\t " + strLine.Substring(33, 10) + "\t " + strLine.Substring(45, 10) + "\t 0\t " + Path.GetFileName(file));
						}
						if (tmpTime <= 0)
						{
							if (tmpTime == -1000000)
							{
								timeStart = Convert.ToDateTime(strLine.Substring(0, 22));
								tmpTime = 0;
							}
							else
							{
								DateTime dt = Convert.ToDateTime(strLine.Substring(0, 22));
								TimeSpan ts = dt.Subtract(timeStart);
								double timeInSeconds = ts.TotalSeconds;
								int iSeconds;
								int.TryParse(timeInSeconds.ToString(), out iSeconds);
								tmpTime = iSeconds;
							}
						}
						strLine = sr.ReadLine();
					}
				}
				fsInputFile.Close();
				swNodes.Flush();
				swNodes.Close();
				swLinks.Flush();
				swLinks.Close();

				toolStripLbl.Text = "Data transfer complete";
				//	Create dummy subcatchment file........
				tmpFile = strDir + @"\Catchment.txt";
				if (!File.Exists(tmpFile))
				{
					StreamWriter swCatchments = new StreamWriter(tmpFile);
					swCatchments.WriteLine("");
					swCatchments.Flush();
					swCatchments.Close();
				}

				// Only the macro's result decides whether success or an error is reported.
				Boolean result = frmNewPlotter.RunMacro("ChangeLink");
				if (result)
				{
					MessageBox.Show("Data transfer complete");
				}
				else
				{
					toolStripLbl.Text = "There was an error importing model data";
					MessageBox.Show("There was an error importing model data");
				}

				RegistryHelper.SaveSetting("CS Reporter", "DataInterval", tmpTime.ToString());

				Cursor.Current = Cursors.Default;
			}
			catch (NetSTORMIOException tmpException)
			{
				System.Windows.Forms.MessageBox.Show(tmpException.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		/// <summary>
		/// Reads a fixed-width table with one flow column per conduit into the shared DataSet,
		/// skipping zero flows. It saves the table through objSWMMQuery and stores the smallest
		/// positive hour field as DataInterval.
		/// </summary>
		private void GetSWMM4B9Data(string file)
		{
			try
			{
				// Starts high so the first positive hour value replaces it; if none is found,
				// 1000000 is saved.
				int tmpTime = 1000000;
				DataRow row;
				DataTable dtbl = objSWMMQuery.GetDataSetConduitHydroGraphs();
				dtbl.TableName = Global.SWMMTableConduitHydrographs;

				// The table is added only the first time; on later files the new DataTable is left
				// out and rows go into the existing one.
				if (ds.Tables.IndexOf(Global.SWMMTableConduitHydrographs) == -1)
				{
					ds.Tables.Add(dtbl);
				}

				if (DisplayData.IsFileLocked(@file))
				{
					throw new NetSTORMIOException(@file, "FIU", "");
				}
				FileStream fsInputFile = new FileStream(@file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				StreamReader sr = new StreamReader(fsInputFile);

				string strLine = string.Empty;
				
				string[] values;
				int cntValues;
				// The names line is the second line, or the third when the second begins with
				// "MO".
				for (int iLine = 1; iLine <= 2; iLine++)
				{
					strLine = sr.ReadLine();
				}
				//This is for SWMM-C. Some file has MO in starting and some does not.
				if (strLine.Trim().Substring(0, 2) == "MO")
				{
					strLine = sr.ReadLine();
				}
				// Each space-separated piece is taken as one column's conduit name, in column
				// order.
				values = strLine.Trim().Split(' ');
				cntValues = values.Length;
				strLine = sr.ReadLine();
				// A first row with "0" in characters 7 to 11 is skipped.
				if (strLine.Substring(7, 5).Trim() == "0")
				{
					strLine = sr.ReadLine();
				}
				while (strLine != null && strLine.Trim().Length > 0)
				{
					DateTime tmpDT = LexDate(strLine);
					float TmpHr = Convert.ToSingle(strLine.Substring(18, 7));
					// Keeps the smallest positive value of characters 18 to 24; Convert.ToInt32
					// rounds it to a whole number.
					if (tmpTime > TmpHr && TmpHr > 0)
					{
						tmpTime = Convert.ToInt32(TmpHr);
					}
					for (int l = 1; l <= cntValues; l++)
					{
						// Column l is 13 characters starting at 12 + l * 14, so column 1 covers 26
						// to 38 and column 2 covers 40 to 52.
						float tmpData = Convert.ToSingle(strLine.Substring(12 + (l) * 14, 13));
						if (tmpData != 0)
						{
							row = ds.Tables[Global.SWMMTableConduitHydrographs].NewRow();
							row["DayTime"] = tmpDT;
							row["Conduit"] = values[l - 1];
							row["Flowrate"] = tmpData;
							row["FileName"] = Path.GetFileName(file);
							ds.Tables[Global.SWMMTableConduitHydrographs].Rows.Add(row);
						}
					}
					strLine = sr.ReadLine();
				}
				// Rows are written only after the whole file is read.
				objSWMMQuery.UpdateDataCmdDS(ds);
				fsInputFile.Close();

				RegistryHelper.SaveSetting("CS Reporter", "DataInterval", tmpTime.ToString());
			}
			catch (NetSTORMIOException tmpException)
			{
				System.Windows.Forms.MessageBox.Show(tmpException.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Builds a date from fixed fields: month 0-2, day 4-6, year 7-11, hour 12-13. The field at
		/// 14-17 is multiplied by 60 and rounded to whole minutes.
		/// </summary>
		private DateTime LexDate(string datestring)
		{
			float float_min = float.Parse(datestring.Substring(14, 4)) * 60;

			string mnth = datestring.Substring(0, 3);
			string date = datestring.Substring(4, 3);
			string year = datestring.Substring(7, 5);
			string hr = datestring.Substring(12, 2);

			// The year and hour fields are joined with no separator, so the spacing comes from the
			// fields' own padding. Fields "  1", "  5", " 2001", " 3" and ".25" give "  1/  5/
			// 2001 3:15".
			return Convert.ToDateTime(mnth + "/" + date + "/" + year + hr + ":" + Convert.ToInt32(float_min).ToString());
		}
		/// <summary>
		/// Runs bw_DoWork on a worker thread while the progress form is shown modally.
		/// m_frmProgress must be set before RunWorkerAsync because the worker uses it.
		/// </summary>
		private void CreateBW()
		{
			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += new DoWorkEventHandler(bw_DoWork);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			m_frmProgress = new frmProgress();
			bw.RunWorkerAsync();
			m_frmProgress.ShowDialog();
			m_frmProgress = null;
		}
		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			Random rnd = new Random();
			// Random.Next excludes its upper bound, so the worker saves the DataSet 20 to 49 times
			// with a 100 ms pause after each save.
			int iCount = rnd.Next(20, 50);
			for (int i = 0; i < iCount; ++i)
			{
				objSWMMQuery.UpdateDataCmdDS(ds);
				System.Threading.Thread.Sleep(100);
				// Invoke marshals the label and progress bar update to the form's UI thread and
				// waits for it to finish.
				m_frmProgress.lblDescription.Invoke(new MethodInvoker(() =>
				{
					m_frmProgress.lblDescription.Text = "Processing file " + i.ToString() + " of " + iCount.ToString();
					// For i = 10 of 40, 100 / 40.0 = 2.5, so the bar is set to 25.
					m_frmProgress.progressBar1.Value = Convert.ToInt32(i * (100 / (double)iCount));
				}
				));
				// If cancellation request happened
				// fire anything to RunWorkerCompleted event
				if (m_frmProgress.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}
		}
		/// <summary>
		/// Hides the progress form. Errors take priority over cancellation, and each case shows its
		/// own message.
		/// </summary>
		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (m_frmProgress != null)
			{
				m_frmProgress.Hide();
				m_frmProgress = null;
			}

			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message);
				return;
			}
			if (e.Cancelled)
			{
				MessageBox.Show("Processing cancelled.");
				return;
			}
			MessageBox.Show("Processing is complete");
		}

		/// <summary>
		/// Writes the header row unquoted, then each row with values wrapped in double quotes and
		/// inner quotes turned into \". DBNull values leave the field empty. The separator is
		/// Options[0] when given, otherwise a comma.
		/// </summary>
		public static void SaveDataTableToCsvFile(string AbsolutePathAndFileName, DataTable TheDataTable, params string[] Options)
		{
			string Seperator;
			if (Options.Length > 0)
			{
				Seperator = Options[0];
			}
			else
			{
				Seperator = ",";
			}

			string StringDelimitor = "\"";

			StreamWriter TheStreamWriter = new StreamWriter(AbsolutePathAndFileName);
			int TheColumnsCount = TheDataTable.Columns.Count;
			// write the column headers
			for (int TheColumnCounter = 0; TheColumnCounter < TheColumnsCount; TheColumnCounter++)
			{
				// Writes each DataColumn's ToString text as the header.
				TheStreamWriter.Write(TheDataTable.Columns[TheColumnCounter]);
				// If it is the last column of the DataTable, do not print the seperator after it
				if (TheColumnCounter < TheColumnsCount - 1)
				{
					TheStreamWriter.Write(Seperator);
				}

			}
			TheStreamWriter.Write(TheStreamWriter.NewLine);
			foreach (DataRow TheDataRow in TheDataTable.Rows)
			{
				for (int TheCurrentColumn = 0; TheCurrentColumn < TheColumnsCount; TheCurrentColumn++)
				{
					// A DBNull value writes nothing, so a null middle field appears as two
					// adjacent separators.
					if (!(Convert.IsDBNull(TheDataRow[TheCurrentColumn])))
					{
						string TheStringToPrint;
						TheStringToPrint = TheDataRow[TheCurrentColumn].ToString();
						// A value a"b is written as "a\"b".
						TheStringToPrint = TheStringToPrint.Replace("\"", "\\\"");

						TheStreamWriter.Write(StringDelimitor + TheStringToPrint + StringDelimitor);
					}
					// If it is the last column of the DataTable, do not print the seperator after it
					if (TheCurrentColumn < TheColumnsCount - 1)
					{
						TheStreamWriter.Write(Seperator);
					}
				}

				TheStreamWriter.Write(TheStreamWriter.NewLine);
			}

			TheStreamWriter.Close();
		}
	}
}

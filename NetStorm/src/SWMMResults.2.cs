/*
 * Reads hydraulic model output files and stores their time series as junction, conduit and
 * subcatchment hydrographs. GetSWMMData takes the file list from a multi-select dialog or from
 * MyFiles as already set. Unless the dialog's read-only box is ticked, it first empties the
 * hydrograph tables through the shared objSWMMQuery. It then sends each file to a reader chosen
 * from the file name. Each reader writes to one of three stores: tab-separated Junction.txt and
 * Conduit.txt files beside the SWMMDB registry path, a SQL Server hydrograph loader, or rows in
 * the shared DataSet ds, and saves the data interval it finds to the "DataInterval" registry
 * setting. Every reader reports progress through toolStripLbl and calls Application.DoEvents so
 * that label repaints during the long synchronous read.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Data;
namespace NetStorm
{
    /// <summary>
    /// Holds the selected file list, the shared query object, the DataSet used for the B9 import
    /// and the status label that the import methods write progress text into.
    /// </summary>
    public class SWMMResults
    {
        /// <summary>
        /// Returns 0 only when one of the delete counts below is under one, and returns 1
        /// otherwise, including after a dialog cancel. When inFile is not blank no dialog is shown,
        /// objDlg keeps its defaults (read-only unchecked), and the loop works on whatever MyFiles
        /// already holds.
        /// </summary>
        public int GetSWMMData(string inFile)
        {

            OpenFileDialog objDlg = new OpenFileDialog();
            bool CancelFlag = false;
            // Only a blank or whitespace-only inFile opens the file dialog.
            if (inFile.Trim().Length == 0)
            {
                objDlg.Multiselect = true;
                objDlg.Filter = "Text output |*.rpt; *.txt; |All files|*.*";
                objDlg.Title = "Read CS Output";
                objDlg.ShowReadOnly = true;
                // The dialog result is compared by its enum name, so only "OK" and "Cancel" change
                // state here.
                DialogResult returnVal = objDlg.ShowDialog();
                switch (returnVal.ToString())
                {
                    case "OK":
                        // Replaces the 200-slot MyFiles array with the selected paths, so the loop
                        // below sees exactly the chosen files.
                        MyFiles = objDlg.FileNames;
                        break;
                    case "Cancel":
                        objDlg.Dispose();
                        CancelFlag = true;
                        break;
                }
            }
            // Cancel skips both the table clearing and the import, so existing hydrographs stay
            // untouched.
            if (CancelFlag == false)
            {
                //Delete Junction and Conduit records from all tables 
                if (objDlg.ReadOnlyChecked)
                {
                    MessageBox.Show("The read-only box was checked. Results will be appended to existing hydrographs", "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The shared query object reads StrSWMMTableName, so each delete call must
                    // follow the assignment of its own table name.
                    objSWMMQuery.StrSWMMTableName = Global.SWMMTableJunctionHydrographs;
                    int JunctionRecordsDeleted = objSWMMQuery.DelJunctionHydrographs();
                    objSWMMQuery.StrSWMMTableName = Global.SWMMTableConduitHydrographs;
                    int ConduitRecordsDeleted = objSWMMQuery.DelConduitHydrographs();
                    objSWMMQuery.StrSWMMTableName = Global.SWMMTableSubCatchmentHydrographs;
                    int SubCatchDeleted = objSWMMQuery.DelSubCatchmentHydrographs();
                    // Junction is checked before conduit, so a low junction count is the one
                    // reported when both are low. The subcatchment count is not tested.
                    if (JunctionRecordsDeleted < 1)
                    {
                        MessageBox.Show("Junction.txt file is locked. Cannot proceed.", "Error in DelJunctionHydrographs");
                        return 0;
                    }
                    else if (ConduitRecordsDeleted < 1)
                    {
                        MessageBox.Show("Conduit.txt file is locked. Cannot proceed.", "Error in DelConduitHydrographs");
                        return 0;
                    }
                }

                // Counts the files already imported; from the second file on, the readers append
                // instead of overwriting, so several files accumulate into one result set.
                int iFileCount = 0;
                foreach (string file in MyFiles)
                {
                    string fileExt = Path.GetExtension(file);
                    // Lets the form process pending messages so the label text set next can
                    // repaint while the import runs on this thread.
                    System.Windows.Forms.Application.DoEvents();
                    toolStripLbl.Text = Path.GetFileName(file);
                    string sFilePath = Path.GetDirectoryName(file);
                    string sFilenameUpcase = Path.GetFileName(file).ToUpper();

                    //handle SWMM4 binary
                    if (fileExt.ToUpper().StartsWith(".B9"))
                    {
                        GetSWMM4B9Data(file);
                    }
                    //handle SWMM5 report
                    else if (file.ToUpper().Contains(".RPT"))
                    {
                        // Append is true when the read-only box was ticked or when this is not the
                        // first file. The B9 reader takes no such flag.
                        GetSWMM5RPTData(file, (objDlg.ReadOnlyChecked || iFileCount > 0));
                    }
                    //handle SWMM plain text
                    else
                    {
                        GetMouseData(file, (objDlg.ReadOnlyChecked || iFileCount > 0));
                    }
                    iFileCount++;
                }
            }
            return 1;
        }
        /// <summary>
        /// Reads a space-separated time series file whose header lists one line per series, and
        /// writes rows to Junction.txt and Conduit.txt, or hands the file to the SQL Server variant
        /// when Global.UsingSQLServer is set. The NetSTORMIOException thrown on a locked file is
        /// not caught here, so it reaches GetSWMMData's caller.
        /// </summary>
        private void GetMouseData(string file, bool boAppend)
        {
            if (Global.UsingSQLServer)
            {
                GetMouseData_SQLServer(file, boAppend);
            }
            else
            {
                // Holds the time of the first data row, used to compute the interval once the
                // second row arrives.
                DateTime LastDateTime = new DateTime();
                // Header slots start at 1 so slot 0 stays null and the first name comparison below
                // can never match a previous entry.
                int HeaderIndex = 1;
                int LineIndex = 1;
                int NumConduits = 0;
                // -1000000 marks "first data row not seen yet", 0 marks "first row seen, interval
                // not known", and a positive value is the interval in seconds.
                long Timestep = -1000000;
                string sRecord;
                // All per-series arrays share this size, so header index and data column index map
                // onto the same slot.
                int maxElements = 30000;
                string[] Links = new string[maxElements];
                int[] CountsOfValues = new int[maxElements];
                string[] Values = new string[maxElements];
                string[] DataTypes = new string[maxElements];
                FileInfo fInfo = new FileInfo(file);
                
                
                bool IsLocked = FacadeObjects.DisplayData.IsFileLocked(file);
                if (IsLocked)
                {
                    throw new NetSTORMIOException(file, "FIU", "");
                }
                // FileShare.None keeps any other open of this file out while it is being read.
                FileStream objSWMMFileStream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                StreamReader objSWMMFile = new StreamReader(objSWMMFileStream);
                
                sRecord = String.Empty;

                //if append, don't start from scratch
                string sFile = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
                sFile = Path.GetDirectoryName(sFile);
                string sJunctionFile = sFile + "\\Junction.txt";
                
                
                // With boAppend false these writers truncate existing Junction.txt and
                // Conduit.txt.
                StreamWriter objOutJunction = new StreamWriter(sJunctionFile, boAppend);
                sJunctionFile = sFile + "\\Conduit.txt";
                StreamWriter objOutConduit = new StreamWriter(sJunctionFile, boAppend);

                //Waste 3 Header Records
                for (int i = 1; i <= 3; i++)
                {
                    // The third line read is the first one tested by the header loop.
                    sRecord = objSWMMFile.ReadLine();
                }

                //Read the conduit header records
                while (FacadeObjects.DisplayData.Left(sRecord, 4) != "*M11")
                {
                    //Strip out the name
                    int startInd = sRecord.IndexOf("<") + 1;
                    // The name is the text between the first '<' and the first '>'. For "<C12>"
                    // starting at index 0: startInd 1, iLength 4, Substring(1, 3) gives "C12".
                    int iLength = sRecord.IndexOf(">") - sRecord.IndexOf("<");
                    Links[HeaderIndex] = sRecord.Substring(startInd, iLength - 1);
                    // Consecutive header lines with the same name form one conduit group. When the
                    // name changes, the group size is stored at the group's first slot. Example:
                    // slots 1–3 name A and slot 4 names B, so at slot 4 NumConduits is 3 and
                    // CountsOfValues[1] becomes 3.
                    if (Links[HeaderIndex] != Links[HeaderIndex - 1] && NumConduits > 0)
                    {
                        CountsOfValues[HeaderIndex - NumConduits] = NumConduits;
                        NumConduits = 0;
                    }
                    // The three-character code read here decides the column's kind: 103 is a node
                    // depth column, while 200, 300 and 100 are conduit columns that grow the
                    // current group. A line with any other code still takes a slot but gets no
                    // type.
                    if (FacadeObjects.DisplayData.Mid(sRecord, 4, 3) == "103")
                    {
                        DataTypes[HeaderIndex] = "NodeDepth"; //Have not seen this (103) tested
                    }
                    else if (FacadeObjects.DisplayData.Mid(sRecord, 4, 3) == "200")
                    {
                        DataTypes[HeaderIndex] = "2";
                        NumConduits += 1;
                    }
                    else if (FacadeObjects.DisplayData.Mid(sRecord, 4, 3) == "300")
                    {
                        DataTypes[HeaderIndex] = "3";
                        NumConduits += 1;
                    }
                    else if (FacadeObjects.DisplayData.Mid(sRecord, 4, 3) == "100")
                    {
                        DataTypes[HeaderIndex] = "4"; //Flow data always comes last
                        NumConduits += 1;
                    }

                    // After the loop, HeaderIndex is one past the last used slot, and the data
                    // walk below stops there.
                    HeaderIndex += 1;
                    sRecord = objSWMMFile.ReadLine();

                }
                //This catches the last conduit when no Junction records follow
                if (NumConduits > 0)
                    CountsOfValues[HeaderIndex - NumConduits] = NumConduits;


                //Header done
                sRecord = objSWMMFile.ReadLine();
                // The first data line is read before the loop, and the loop stops at the end of
                // the file or at a blank line.
                while (sRecord != null && sRecord.Trim().Length > 0)
                {
                    // Splitting on single spaces leaves empty tokens between repeated spaces, so
                    // only non-empty tokens are packed into Values from index 0.
                    string[] sSplit = sRecord.Split(' ');
                    var iCounter = 0;
                    for (int i = 0; i <= sSplit.GetUpperBound(0); i++)
                    {
                        if (sSplit[i] != "")
                        {
                            Values[iCounter] = sSplit[i];
                            iCounter += 1;
                        }
                    }
                    // Restarts the walk over the header slots for each data row.
                    LineIndex = 1;
                    System.Windows.Forms.Application.DoEvents();

                    // The first two tokens are the date and the time, so the value for header slot
                    // n sits at Values[n + 1].
                    DateTime dateVal = Convert.ToDateTime(Values[0] + " " + Values[1]);
                    toolStripLbl.Text = String.Format("{0:MM/dd/yyyy HH:mm:ss}", dateVal);
                    // Each conduit group is written as one output line from its first slot, and
                    // each node depth slot as its own line.
                    while (LineIndex < HeaderIndex)
                    {
                        if (DataTypes[LineIndex] == "NodeDepth")
                        {
                            // A junction line holds the name, the time, two zero columns, the
                            // depth times 3.28083 (metres to feet, as the SQL branch converts
                            // meter to feet), and the source as "filename,last write time".
                            objOutJunction.WriteLine(Links[LineIndex] + "\t  " + String.Format("{0:MM/dd/yyyy HH:mm:ss}", dateVal) + "\t  " + "0" + "\t  " + "0" + "\t  " + (Convert.ToDouble(Values[LineIndex + 1]) * 3.28083) + "\t  " + Path.GetFileName(file) + "," + String.Format("{0:g}", fInfo.LastWriteTime));
                            LineIndex += 1;
                        }
                        else
                        {
                            //Flow , Vel, F HWLevel
                            objOutConduit.WriteLine(Links[LineIndex] + "\t  " + String.Format("{0:MM/dd/yyyy HH:mm:ss}", dateVal) + "\t  " + (Convert.ToDouble(Values[LineIndex + 1]) * 35.31467) + "\t  " + (Convert.ToDouble(Values[LineIndex + 2]) * 3.2808399) + "\t  " + (Convert.ToDouble(Values[LineIndex + 3]) * 3.2808399) + "\t  " + "0" + "\t  " + Path.GetFileName(file) + "," + String.Format("{0:g}", fInfo.LastWriteTime));
                            // Jumps past the whole group using the size stored at its first slot.
                            // Example: a group of 3 at slot 1 writes Values[2], [3] and [4], and
                            // the walk moves to slot 4.
                            LineIndex += CountsOfValues[LineIndex];
                        }
                    }

                    //update registry setting for dataInterval used in plotting
                    if (Timestep <= 0)
                    {
                        // The first row only records its time. Later rows keep recomputing until a
                        // positive interval is found, and then this block no longer runs.
                        if (Timestep == -1000000)
                        {
                            LastDateTime = dateVal;
                            Timestep = 0;
                        }
                        else
                        {
                            // The current row time is read back from the label text set for this
                            // row and measured against the first row's time.
                            TimeSpan span = Convert.ToDateTime(toolStripLbl.Text).Subtract(LastDateTime);
                            // Whole seconds of the span, with fractions dropped. Rows at 00:00:00
                            // and 00:05:00 give 300, which is saved as DataInterval.
                            Timestep = span.Days * 24 * 60 * 60 + span.Hours * 60 * 60 + span.Minutes * 60 + span.Seconds;
                            RegistryHelper.SaveSetting("CS Reporter", "DataInterval", Timestep.ToString());
                        }
                    }
                    // A null line (end of file) or a blank line ends the data loop.
                    sRecord = objSWMMFile.ReadLine();
                }
                // The writers are flushed and closed before the macro runs so it sees the complete
                // files.
                objSWMMFile.Close();
                objOutJunction.Flush();
                objOutJunction.Close();
                objOutConduit.Flush();
                objOutConduit.Close();
                toolStripLbl.Text = "Imported Conduit and Junction data";
                //create an empty catchment file if needed

                sJunctionFile = sFile + "\\Catchment.txt";
                // Catchment.txt is created with one blank line only when missing. An existing file
                // is left as it is.
                if (!File.Exists(sJunctionFile))
                {
                    var objOutCatchment = new StreamWriter(sJunctionFile);
                    objOutCatchment.WriteLine("");
                    objOutCatchment.Flush();
                    objOutCatchment.Close();
                }
                // The "ChangeLink" macro's result only selects which status text is shown.
                if (frmNewPlotter.RunMacro("ChangeLink"))
                    toolStripLbl.Text = "Updated tables " + Global.SWMMTableConduitHydrographs + "," + Global.SWMMTableJunctionHydrographs;
                else
                    toolStripLbl.Text = "There was an error updating tables " + Global.SWMMTableConduitHydrographs + "," + Global.SWMMTableJunctionHydrographs;
                Application.DoEvents();
               
            } 
        }

        /// <summary>
        /// Shows each message raised by the SQL hydrograph loader when it flushes a buffer. Both
        /// SQL import methods subscribe it.
        /// </summary>
        public void SQLLoader_BufferFlushed(object sender, DataAccessLayer.BufferFlushedEventArgs e)
        {
            toolStripLbl.Text = e.Text;
        }
        /// <summary>
        /// Parses the same header and data layout as GetMouseData but sends each series value to a
        /// SQLServerHydrographDataLoader instead of text files. The interval is taken from the
        /// first two data rows in minutes rather than from a running comparison.
        /// </summary>
        private void GetMouseData_SQLServer(string file, bool boAppend)
        {
            int LineIndex = 1;
            string sRecord;
            int maxElements = 30000;
            string[] Links = new string[maxElements];
            int[] CountsOfValues = new int[maxElements];
            string[] Values = new string[maxElements];
            string[] DataTypes = new string[maxElements];
            FileInfo fInfo = new FileInfo(file);

            bool IsLocked = FacadeObjects.DisplayData.IsFileLocked(file);
            if (IsLocked)
            {
                throw new NetSTORMIOException(file, "FIU", "");
            }
            FileStream objSWMMFileStream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            StreamReader objSWMMFile = new StreamReader(objSWMMFileStream);

            sRecord = String.Empty;

            DataAccessLayer.SQLServerHydrographDataLoader objLoader = new DataAccessLayer.SQLServerHydrographDataLoader();
            objLoader.BufferFlushed += new EventHandler<DataAccessLayer.BufferFlushedEventArgs>(SQLLoader_BufferFlushed);
            // Start receives true when this file is not appending.
            objLoader.Start( !boAppend );

            // Identifies every record from this file as "filename,last write time", the same
            // source text the text-file branch writes.
            var strSourceFile = $"{Path.GetFileName(file)},{String.Format("{0:g}", fInfo.LastWriteTime)}";
            
            //Waste 3 Header Records
            for (int i = 1; i <= 3; i++)
            {
                sRecord = objSWMMFile.ReadLine();
            }
            
            //Read the conduit header records
            var iHeaderIndex = 1;
            var iNumConduits = 0;
            while (FacadeObjects.DisplayData.Left(sRecord, 4) != "*M11")
            {
                //Strip out the name
                int startInd = sRecord.IndexOf("<") + 1;
                int iLength = sRecord.IndexOf(">") - sRecord.IndexOf("<");
                Links[iHeaderIndex] = sRecord.Substring(startInd, iLength - 1);
                if (Links[iHeaderIndex] != Links[iHeaderIndex - 1] && iNumConduits > 0)
                {
                    CountsOfValues[iHeaderIndex - iNumConduits] = iNumConduits;
                    iNumConduits = 0;
                }
                if (FacadeObjects.DisplayData.Mid(sRecord, 4, 3) == "103")
                {
                    DataTypes[iHeaderIndex] = "NodeDepth"; //Have not seen this (103) tested
                }
                else if (FacadeObjects.DisplayData.Mid(sRecord, 4, 3) == "200")
                {
                    DataTypes[iHeaderIndex] = "2";
                    iNumConduits += 1;
                }
                else if (FacadeObjects.DisplayData.Mid(sRecord, 4, 3) == "300")
                {
                    DataTypes[iHeaderIndex] = "3";
                    iNumConduits += 1;
                }
                else if (FacadeObjects.DisplayData.Mid(sRecord, 4, 3) == "100")
                {
                    DataTypes[iHeaderIndex] = "4"; //Flow data always comes last
                    iNumConduits += 1;
                }

                iHeaderIndex += 1;
                sRecord = objSWMMFile.ReadLine();

            }
            //This catches the last conduit when no Junction records follow
            if (iNumConduits > 0)
                CountsOfValues[iHeaderIndex - iNumConduits] = iNumConduits;

            sRecord = objSWMMFile.ReadLine();
            // The first two data rows are both read before the loop to measure the interval.
            // Example: 00:00:00 then 00:05:00 gives 5 minutes, and 00:05:40 would round to 6.
            DateTime dtTime = GetDateTimeFromMouseDataLine(sRecord);

            var NextLine = objSWMMFile.ReadLine() ;
            var dNextTime = GetDateTimeFromMouseDataLine(NextLine);
            TimeSpan myDiff = dNextTime.Subtract(dtTime);
            var iTimestep = (int)Math.Round(myDiff.TotalMinutes);
            // Marks that the second row is already held in NextLine, so the loop must take it from
            // there instead of reading again.
            var BeenOnce = true;

            // CSUnitDefinition is shared state: PlotType and both units must be set before each
            // ConvertUnit call, so the flow factor is taken before the settings are changed for
            // depth.
            CSUnitDefinition.PlotType = "Flowrate";
            CSUnitDefinition.IpUnit = "cms";
            CSUnitDefinition.OpUnit = "cfs";
            float Flowmult = (float)CSUnitDefinition.ConvertUnit();
            
            CSUnitDefinition.PlotType = "Depth";
            CSUnitDefinition.IpUnit = "meter";
            CSUnitDefinition.OpUnit = "feet";
            float Depthmult = (float)CSUnitDefinition.ConvertUnit();            

            var kLines = 0;
            // The test runs before each row is processed, with sRecord already holding that row.
            while (!(objSWMMFile.EndOfStream))
            {
                kLines++;
                string[] sSplit = sRecord.Split(' ');
                var iCounter = 0;
                for (int i = 0; i <= sSplit.GetUpperBound(0); i++)
                {
                    if (sSplit[i] != "")
                    {
                        Values[iCounter] = sSplit[i];
                        iCounter += 1;
                    }
                }
                LineIndex = 1;
                Application.DoEvents();

                DateTime dateVal = Convert.ToDateTime(Values[0] + " " + Values[1]);
                // The label is only refreshed every 120 rows to limit repaint cost.
                if ( kLines % 120 == 0 )
                    toolStripLbl.Text = String.Format("{0:MM/dd/yyyy HH:mm:ss}", dateVal);
                while (LineIndex < iHeaderIndex)
                {
                    if (DataTypes[LineIndex] == "NodeDepth")
                    {
                        // Node depth goes in as the depth argument with both flow-like arguments
                        // at 0, in the same column order as the text branch.
                        objLoader.LoadJunctionRecord(Links[LineIndex].ToString(), dateVal, 0, 0, Convert.ToSingle(Values[LineIndex + 1]) * Depthmult, strSourceFile,  iTimestep, "cms");
                        LineIndex += 1;
                    }
                    else
                    {
                        //Flow , Vel, Flow ratio ,HWlevel
                        objLoader.LoadConduitRecord(Links[LineIndex].ToString(), dateVal, Convert.ToSingle(Values[LineIndex + 1]) * Flowmult, Convert.ToSingle(Values[LineIndex + 2]) * Depthmult, Convert.ToSingle(Values[LineIndex + 3]) * Depthmult, 0, strSourceFile, iTimestep, "cms");
                        LineIndex += CountsOfValues[LineIndex];
                    }
                }
                
                // The first pass hands over the row already read into NextLine. Later passes read
                // the next line from the file.
                if (BeenOnce)
                {
                    sRecord = NextLine;
                    BeenOnce = false;
                }
                else
                {
                    sRecord = objSWMMFile.ReadLine();
                }
            }
           
            objSWMMFile.Close();
            // Both buffers are flushed before End so no queued junction or conduit records are
            // left unsent.
            objLoader.FlushBuffer("Junction");
            objLoader.FlushBuffer("Conduit");
            objLoader.End();
            objLoader = null;
            
           
           
           
            Cursor.Current = Cursors.Default;
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Returns the date and time formed by the first two space-separated tokens. A null line,
        /// fewer than two tokens or an unparsable value gives DateTime.MinValue instead of an
        /// exception.
        /// </summary>
        private DateTime GetDateTimeFromMouseDataLine(string MyString)
        {
            var dResult = DateTime.MinValue;
            try
            {
                var aText = MyString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                dResult = Convert.ToDateTime(aText[0] + " " + aText[1]);
            }
            catch
            { }
            return dResult;
        }
        /// <summary>
        /// Returns the report time step in whole minutes, read from the first line whose trimmed,
        /// upper-cased text starts with "REPORT TIME STEP". Any failure, including a missing line
        /// (ReadLine returns null and Trim throws), returns 0.
        /// </summary>
        private int GetTimeStepFromRPTFile(string sFilename)
        {
            int iReturn = 0;
            StreamReader objSWMM5RPT = new StreamReader(sFilename);
            try
            {
                var sLine = objSWMM5RPT.ReadLine();
                var iLineIndex = 1;
                while (!(sLine.Trim().ToUpper().StartsWith("REPORT TIME STEP")))
                {
                    sLine = objSWMM5RPT.ReadLine();
                    iLineIndex += 1;
                }
                // The last eight characters are taken as hh:mm:ss. "... 01:15:00" gives 1 × 60 +
                // 15 = 75, and the seconds part is ignored.
                sLine = sLine.Substring(sLine.Length - 8);
                var iArray = sLine.Split(':');
                var sHour = iArray[0];
                var sMin = iArray[1];
                iReturn = ((Convert.ToInt32(sHour) * 60) + Convert.ToInt32(sMin));
            }
            catch
            {
            }
            finally
            {
                // The finally block closes this reader even on failure, so the caller can then
                // open the file exclusively.
                objSWMM5RPT.Close();
                objSWMM5RPT = null;
            }
            return iReturn;
        }
        /// <summary>
        /// Imports a model report into SQL Server. It finds the flow units line, then reads each
        /// "&lt;&lt;&lt; Node/Link name &gt;&gt;&gt;" section's fixed-width rows into the loader.
        /// The minute step from GetTimeStepFromRPTFile goes with each record, and the seconds
        /// interval is saved to the registry.
        /// </summary>
        private void GetSWMM5RPTData_SQLServer(string file, bool boAppend)
        {
            try
            {
                // Same sentinel scheme as the text reader: -1000000 until the first row, then 0
                // until a positive seconds interval is found.
                var iTimeStep = -1000000;
                DateTime TimeVal = new DateTime();
                double ConvertFactor = 1;
                string sCurLocation = string.Empty;
                bool IsLocked = FacadeObjects.DisplayData.IsFileLocked(file);
                if (IsLocked)
                {
                    throw new NetSTORMIOException(file, "FIU", "");
                }
                // This must run before the FileShare.None stream below is opened. Called after
                // that, its own open would be refused and it would return 0.
                var iCalcTimeStep = this.GetTimeStepFromRPTFile( file);
                FileStream objSWMM5RPTFileStream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                StreamReader objSWMM5RPT = new StreamReader(objSWMM5RPTFileStream);
                


                //Spin down to the table of maxflows
                string sLine = objSWMM5RPT.ReadLine();
                // Non-blank lines are cut to the four characters at index 2 so the loop condition
                // can compare them with "Flow".
                if (sLine != null && sLine.Trim().Length != 0)
                {
                    sLine = sLine.Substring(2, 4);
                }
                // On a file without the "Flow" line, the loop stops when ReadLine returns null
                // and the import returns.
                while (sLine != "Flow" && sLine != null)
                {
                    sLine = objSWMM5RPT.ReadLine();
                    if (sLine != null && sLine.Trim().Length != 0)
                    {
                        // On a match the loop breaks with the full line still in sLine, because
                        // the units are read from its last three characters.
                        if (sLine.Substring(2, 4) != "Flow")
                        {
                            sLine = sLine.Substring(2, 4);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                if (sLine == null)
                {
                    objSWMM5RPT.Close();
                    return;
                }
                //read the volume units
                string sVolunits = FacadeObjects.DisplayData.Right(sLine, 3).ToLower();
                CSUnitDefinition.PlotType = "Flowrate";
                CSUnitDefinition.IpUnit = sVolunits;
                CSUnitDefinition.OpUnit = "cfs";
                ConvertFactor = CSUnitDefinition.ConvertUnit();

                FileInfo fInfo = new FileInfo(file);
                var strSourceFile = System.IO.Path.GetFileName(file) + "," + String.Format("{0:g}", fInfo.LastWriteTime);
               
                //open data loader
                DataAccessLayer.SQLServerHydrographDataLoader objLoader = new DataAccessLayer.SQLServerHydrographDataLoader();
                objLoader.BufferFlushed += new EventHandler<DataAccessLayer.BufferFlushedEventArgs>(SQLLoader_BufferFlushed);
                // If Start returns false, the message below is shown and nothing is imported.
                if (objLoader.Start(!boAppend))
                {
                    //start walking through rest of the file
                    while (!objSWMM5RPT.EndOfStream)
                    {
                        string sRecordType = string.Empty;

                        // Skips ahead to the next section marker, a line with "<<<" at index 2.
                        while (!objSWMM5RPT.EndOfStream)
                        {
                            sLine = objSWMM5RPT.ReadLine();
                            if (sLine != null && sLine.Trim().Length != 0)
                            {
                                if (sLine.Substring(2, 3) == "<<<")
                                    break;
                            }
                        }

                        // Reaching end of stream while searching means no further section, so the
                        // outer loop ends.
                        if (objSWMM5RPT.EndOfStream)
                        {
                            break;

                        }
                        // For "  <<< Node J1 >>>" this gives "Node". The location is what remains
                        // after removing the markers and that word, here "J1".
                        sRecordType = sLine.Substring(6, 4);
                        sCurLocation = sLine.Replace("<<<", "").Replace(">>>", "").Replace(sRecordType, "").Trim();
                        Application.DoEvents();
                        toolStripLbl.Text = "Processing " + sRecordType + ":" + sCurLocation;

                        //Waste 4 lines
                        for (int i = 1; i <= 4; i++)
                        {
                            // Skips the four column-heading lines between the section marker and
                            // its first data row.
                            objSWMM5RPT.ReadLine();
                        }

                        //Read how many lines till Maximum values
                        sLine = objSWMM5RPT.ReadLine();
                        Cursor.Current = Cursors.WaitCursor;

                        // A section's rows run until the first blank line.
                        while ((sLine.Trim().Length > 0))
                        {
                            //outType node= integer[22]+float[11]+2.3float[10]
                            //outType link=integer[22]+float[11]+2.4float[10]
                            if (sRecordType == "Node")
                            {
                                // Fixed columns: date and time 0–21, flow 22–32 (scaled to cfs),
                                // then 33–42 and 45–54 passed unscaled. A section type other than
                                // Node or Link reads its rows but loads nothing.
                                objLoader.LoadJunctionRecord(sCurLocation.ToString(), Convert.ToDateTime(sLine.Substring(0, 22)), Convert.ToSingle(sLine.Substring(22, 11)) * (float)ConvertFactor, Convert.ToSingle(sLine.Substring(33, 10)), Convert.ToSingle(sLine.Substring(45, 10)), strSourceFile, iCalcTimeStep, sVolunits);

                            }
                            else if (sRecordType == "Link")
                            {
                                objLoader.LoadConduitRecord(sCurLocation.ToString(), Convert.ToDateTime(sLine.Substring(0, 22)), Convert.ToSingle(sLine.Substring(22, 11)) * (float)ConvertFactor, Convert.ToSingle(sLine.Substring(33, 10)), Convert.ToSingle(sLine.Substring(45, 10)),0, strSourceFile, iCalcTimeStep, sVolunits);

                            }
                            //update registry setting for dataInterval used in plotting
                            if (iTimeStep <= 0)
                            {
                                // TimeVal is the first data row of the whole file, not of each
                                // section, so the interval is measured against it across sections.
                                if (iTimeStep == -1000000)
                                {
                                    TimeVal = Convert.ToDateTime(sLine.Substring(0, 22));
                                    iTimeStep = 0;
                                }
                                else
                                {
                                    // The span is turned into seconds through a string round trip.
                                    // With rows at 00:00 and 00:05, dSeconds is 300 and iTimeStep
                                    // becomes 300. A fractional value such as 300.5 fails
                                    // TryParse, which leaves 0, so later rows keep retrying.
                                    double dSeconds = System.TimeSpan.Parse(System.Convert.ToDateTime(sLine.Substring(0, 22).ToString()).Subtract(TimeVal).ToString()).TotalSeconds;
                                    int.TryParse(dSeconds.ToString(), out iTimeStep);
                                }
                            }
                            sLine = objSWMM5RPT.ReadLine();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("A fatal error occurred starting the SQLLoader.", "ERROR");
                    return; 
                }
                // Buffers are flushed before End so queued junction and conduit rows reach the
                // database.
                objSWMM5RPTFileStream.Close();
                objLoader.FlushBuffer("Junction");
                objLoader.FlushBuffer("Conduit");
                objLoader.End();
                objLoader = null;

                // Saved in seconds, while the records carry the report step in minutes.
                RegistryHelper.SaveSetting("CS Reporter", "DataInterval", iTimeStep.ToString());
                Cursor.Current = Cursors.Default;
            }
            catch (NetSTORMIOException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Text-file counterpart of the report import. It writes the section rows to Junction.txt
        /// and Conduit.txt with flow converted to cfs, then runs the "ChangeLink" macro. It
        /// delegates to the SQL Server version when Global.UsingSQLServer is set.
        /// </summary>
        private void GetSWMM5RPTData(string file, bool boAppend)
        {
            if (Global.UsingSQLServer)
            {
                GetSWMM5RPTData_SQLServer(file, boAppend);
            }
            else
            {
                try
                {
                    var iTimeStep = -1000000;
                    DateTime TimeVal = new DateTime();
                    double Conv = 1;
                    string CurLocation = string.Empty;
                    bool IsLocked = FacadeObjects.DisplayData.IsFileLocked(file);
                    if (IsLocked)
                    {
                        throw new NetSTORMIOException(file, "FIU", "");
                    }
                    FileStream objSWMM5RPTFileStream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    StreamReader objSWMM5RPT = new StreamReader(objSWMM5RPTFileStream);


                    //Spin down to the table of maxflows
                    string sLine = objSWMM5RPT.ReadLine();
                    if (sLine != null && sLine.Trim().Length != 0)
                    {
                        sLine = sLine.Substring(2, 4);
                    }
                    while (sLine != "Flow" && sLine != null)
                    {
                        sLine = objSWMM5RPT.ReadLine();
                        if (sLine != null && sLine.Trim().Length != 0)
                        {
                            if (sLine.Substring(2, 4) != "Flow")
                            {
                                sLine = sLine.Substring(2, 4);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    if (sLine == null)
                    {
                        objSWMM5RPT.Close();
                        return;
                    }
                    //read the volume units
                    switch (FacadeObjects.DisplayData.Right(sLine, 3).ToUpper())
                    {
                        case "MGD":
                            // Million gallons per day to cubic feet per second.
                            Conv = 1.5472286522633745;
                            break;
                        case "CFS":
                            Conv = 1;
                            break;
                        case "GPM":
                            {
                                double CuftPerGal = Math.Pow(12, 3) / 231;
                                // Gallons per minute to cfs. 1728 / 231 ≈ 7.4805 gallons per cubic
                                // foot, so 1 gpm ≈ 0.016667 / 7.4805 ≈ 0.002228 cfs. Any other
                                // unit is converted with the shared unit definition.
                                Conv = 0.016666666666666666 / Convert.ToSingle(CuftPerGal);
                                break;
                            }
                        default:
                            CSUnitDefinition.PlotType = "Flowrate";
                            CSUnitDefinition.IpUnit = FacadeObjects.DisplayData.Right(sLine, 3).ToLower();
                            CSUnitDefinition.OpUnit = "cfs";
                            Conv = CSUnitDefinition.ConvertUnit();
                            break;
                    }
                    // As in GetMouseData, the output files sit in the SWMMDB registry path's
                    // directory and are truncated unless boAppend is true.
                    string sFile = RegistryHelper.GetSetting("CS Reporter", "SWMMDB", null);
                    sFile = System.IO.Path.GetDirectoryName(sFile);
                    var sJunctionFile = sFile + "\\Junction.txt";

                    var objOutJunction = new StreamWriter(sJunctionFile, boAppend);
                    sJunctionFile = sFile + "\\Conduit.txt";
                    var objOutConduit = new StreamWriter(sJunctionFile, boAppend);
                    while (!objSWMM5RPT.EndOfStream)
                    {

                        string sRecordType = string.Empty;

                        while (!objSWMM5RPT.EndOfStream)
                        {
                            sLine = objSWMM5RPT.ReadLine();
                            if (sLine != null && sLine.Trim().Length != 0)
                            {
                                if (sLine.Substring(2, 3) == "<<<")
                                    break;
                            }
                        }

                        if (objSWMM5RPT.EndOfStream)
                        {
                            break;

                        }
                        sRecordType = sLine.Substring(6, 4);
                        CurLocation = sLine.Replace("<<<", "").Replace(">>>", "").Replace(sRecordType, "").Trim();
                        Application.DoEvents();
                        toolStripLbl.Text = "Processing " + sRecordType + ":" + CurLocation;

                        //Waste 4 lines
                        for (int i = 1; i <= 4; i++)
                        {
                            objSWMM5RPT.ReadLine();
                        }

                        //Read how many lines till Maximum values
                        sLine = objSWMM5RPT.ReadLine();
                        Cursor.Current = Cursors.WaitCursor;

                        while ((sLine.Trim().Length > 0))
                        {
                            //outType node= integer[22]+float[11]+2.3float[10]
                            //outType link=integer[22]+float[11]+2.4float[10]
                            if (sRecordType == "Node")
                            {
                                // Node lines hold name, time, converted flow, the two raw
                                // fixed-width fields as text and the file name, separated by a tab
                                // and two spaces.
                                objOutJunction.WriteLine(CurLocation.ToString() + "\t  " + String.Format("{0:MM/dd/yyyy HH:mm:ss}", Convert.ToDateTime(sLine.Substring(0, 22))) + "\t  " + (Convert.ToSingle(sLine.Substring(22, 11)) * Conv) + "\t  " + sLine.Substring(33, 10) + "\t  " + sLine.Substring(45, 10) + "\t  " + System.IO.Path.GetFileName(file));
                            }
                            else if (sRecordType == "Link")
                            {
                                // Link lines use a tab and one space, and add a 0 column before
                                // the file name.
                                objOutConduit.WriteLine(CurLocation.ToString() + "\t " + String.Format("{0:MM/dd/yyyy HH:mm:ss}", Convert.ToDateTime(sLine.Substring(0, 22))) + "\t " + (Convert.ToSingle(sLine.Substring(22, 11)) * Conv) + "\t " + sLine.Substring(33, 10) + "\t " + sLine.Substring(45, 10) + "\t 0\t " + System.IO.Path.GetFileName(file));
                            }
                            //update registry setting for dataInterval used in plotting
                            if (iTimeStep <= 0)
                            {
                                if (iTimeStep == -1000000)
                                {
                                    TimeVal = Convert.ToDateTime(sLine.Substring(0, 22));
                                    iTimeStep = 0;
                                }
                                else
                                {
                                    double dSeconds = System.TimeSpan.Parse(System.Convert.ToDateTime(sLine.Substring(0, 22).ToString()).Subtract(TimeVal).ToString()).TotalSeconds;
                                    int.TryParse(dSeconds.ToString(), out iTimeStep);
                                }
                            }
                            sLine = objSWMM5RPT.ReadLine();
                        }
                    }
                    // The input and both writers are closed before Catchment.txt is checked and
                    // the macro runs on the written files.
                    objSWMM5RPTFileStream.Close();
                    objOutJunction.Flush();
                    objOutJunction.Close();
                    objOutConduit.Flush();
                    objOutConduit.Close();

                    toolStripLbl.Text = "Data transfer complete";
                    //create an empty catchment file if needed

                    sJunctionFile = sFile + "\\Catchment.txt";
                    // Creates a one-blank-line Catchment.txt only when none exists.
                    if (!System.IO.File.Exists(sJunctionFile))
                    {
                        var objOutCatchment = new StreamWriter(sJunctionFile);
                        objOutCatchment.WriteLine("");
                        objOutCatchment.Flush();
                        objOutCatchment.Close();
                    }
                    // The macro's result decides between the completion message and the error
                    // message.
                    if (frmNewPlotter.RunMacro("ChangeLink"))
                        MessageBox.Show("Data transfer complete");
                    else
                    {
                        toolStripLbl.Text = "There was an error importing model data";
                        MessageBox.Show("There was an error importing model data");
                    }
                    // The interval in seconds found from the first rows is saved even when the
                    // macro reported an error.
                    RegistryHelper.SaveSetting("CS Reporter", "DataInterval", iTimeStep.ToString());
                    Cursor.Current = Cursors.Default;
                }
                catch (NetSTORMIOException ex)
                {
                    MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Reads a column-per-outlet flow file into the conduit hydrograph table held in ds and
        /// saves it through objSWMMQuery in one update. The smallest positive time-step field seen
        /// is kept as DataInterval.
        /// </summary>
        private void GetSWMM4B9Data(string file)
        {
            try
            {
                // Starts high so the first positive time-step field replaces it, and only smaller
                // positive values replace it later.
                var TimeStep = 1000000;
                DataRow objRow;
                System.Data.DataTable objTable = objSWMMQuery.GetDataSetConduitHydroGraphs();
                objTable.TableName = Global.SWMMTableConduitHydrographs;
                // The table is added only when ds has none by that name. Rows below go to
                // ds.Tables[0], which is this table only when ds held no table before.
                if (ds.Tables.IndexOf(Global.SWMMTableConduitHydrographs) == -1)
                    ds.Tables.Add(objTable);
                bool IsLocked = FacadeObjects.DisplayData.IsFileLocked(file);
                if (IsLocked)
                {
                    throw new NetSTORMIOException(file, "FIU", "");
                }
                FileStream objSWMM4DataFileStream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                StreamReader objSWMM4DataFile = new StreamReader(objSWMM4DataFileStream);

                var sLine = string.Empty;
                //Waste first 2 lines
                for (int i = 1; i <= 2; i++)
                {
                    // Two lines are skipped, and the second one read is kept for the test below.
                    sLine = objSWMM4DataFile.ReadLine();
                }

                // If that kept line starts with "MO" after trimming, the outlet names are on the
                // next line instead.
                if (sLine.Trim().Substring(0, 2) == "MO")
                    sLine = objSWMM4DataFile.ReadLine();

                //Get names of outlets
                string[] aConduit = sLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // One data column per outlet name, and the column loop below uses this count.
                var iCnt = aConduit.Length;

                //Waste Hydrograph Descriptions
                sLine = objSWMM4DataFile.ReadLine();
                // This line is used as the first data row unless characters 7–11 hold "0", in
                // which case the next line is used.
                if (sLine.Substring(7, 5).Trim() == "0")
                    sLine = objSWMM4DataFile.ReadLine();



                // The data ends at end of file or at the first blank line.
                while (sLine != null && sLine.Trim().Length > 0)
                {
                    DateTime dDate = LexDate(sLine);
                    float fTimeStep = Convert.ToSingle(sLine.Substring(18, 7));
                    // Example: time-step fields 15, 5 and 10 leave TimeStep at 5. Zero or negative
                    // fields are ignored.
                    if (TimeStep > fTimeStep && fTimeStep > 0)
                    {
                        TimeStep = Convert.ToInt32(fTimeStep);
                    }
                    for (int i = 1; i <= iCnt; i++)
                    {
                        // Outlet i's value is the 13 characters starting at 12 + 14i, so outlet 1
                        // uses 26–38 and outlet 2 uses 40–52.
                        float val = Convert.ToSingle(sLine.Substring(12 + (i * 14), 13));
                        // Zero flows are not stored, so the table holds only non-zero values.
                        if (val != 0)
                        {
                            objRow = ds.Tables[0].NewRow();
                            objRow["DayTime"] = dDate;
                            objRow["Conduit"] = aConduit[i - 1];
                            objRow["Flowrate"] = val;
                            objRow["FileName"] = System.IO.Path.GetFileName(file);
                            ds.Tables[0].Rows.Add(objRow);
                        }
                    }
                    sLine = objSWMM4DataFile.ReadLine();

                }

                // All rows collected for the file are sent in this one update call.
                objSWMMQuery.UpdateDataCmdDS(ds);
                objSWMM4DataFileStream.Close();
                RegistryHelper.SaveSetting("CS Reporter", "DataInterval", TimeStep.ToString());
            }
            catch (NetSTORMIOException ex)
            {
                MessageBox.Show(ex.Message, "NetSTORM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds a date from fixed positions: day 0–2, month 4–6, year 7–11, hour 12–13, and a
        /// value at 14–17 multiplied by 60 to give minutes. A value of 0.25 there gives 15 minutes.
        /// The assembled text is parsed with Convert.ToDateTime.
        /// </summary>
        private DateTime LexDate(string datestring)
        {
            // The float minutes are rounded by Convert.ToInt32, which rounds halves to even.
            var iMinutes = Convert.ToSingle(Convert.ToSingle(datestring.Substring(14, 4)) * 60);
            var iMilitaryMinutes = Convert.ToInt32(iMinutes);

            var sDay = datestring.Substring(0, 3);
            var sMon = datestring.Substring(4, 3);
            var sYear = datestring.Substring(7, 5);
            var sHour = datestring.Substring(12, 2);

            DateTime returnval = Convert.ToDateTime(sDay + "/" + sMon + "/" + sYear + sHour + ":" + Convert.ToInt32(iMinutes).ToString());
            return returnval;
        }
        /// <summary>
        /// Set by CreateBW while its dialog is open and read by both worker handlers. Those
        /// handlers dereference it, so it must be assigned before the worker starts.
        /// </summary>
        public frmProgress m_frmProgress = null;

        /// <summary>
        /// Runs bw_DoWork on a background thread while the progress form is shown modally. The form
        /// is created before RunWorkerAsync because the worker uses it at once.
        /// </summary>
        private void CreateBW()
        {
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();

            // attach events
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            //create the form for the UI
            m_frmProgress = new frmProgress();

            //start the async worker
            bw.RunWorkerAsync();

            //show the form (as a modal dialog box)
            //the form will not close until the 
            //RunWorkerCompleted event is Raised
            m_frmProgress.ShowDialog();
            // Runs after ShowDialog returns, which happens once the completion handler hides the
            // form.
            m_frmProgress = null;
        }

        /// <summary>
        /// Shared by the B9 import, which fills it, and by the background worker, which sends it to
        /// UpdateDataCmdDS.
        /// </summary>
        private DataSet ds = new System.Data.DataSet();

        /// <summary>
        /// Loops a random 20 to 49 times, since Random.Next excludes its upper bound, sending ds to
        /// the query object and updating the progress form between 100 ms pauses.
        /// </summary>
        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // just simulate progress - normally this is where your algorithm or code is processed
            int iCount = new System.Random().Next(20, 50);
            for (int i = 0; i < iCount; i++)
            {
                // Each pass sends the whole DataSet again.
                objSWMMQuery.UpdateDataCmdDS(ds);
                //simulate slow code by sleeping :)
                System.Threading.Thread.Sleep(100);
                //update progress on the UI thread
                m_frmProgress.lblDescription.Invoke(new System.Windows.Forms.MethodInvoker(
                    delegate
                    {
                        // Invoke runs this on the form's thread and waits, so the captured i still
                        // has this iteration's value. Example: i = 10 of 40 gives 25 percent, and
                        // the last pass stays below 100.
                        m_frmProgress.lblDescription.Text = "Processing file " + (i).ToString() + " of " + iCount.ToString();
                        //update the progress bar
                        m_frmProgress.progressBar1.Value = Convert.ToInt32(i * (100d / iCount));
                    }
                    ));
                //check for cancel AFTER completing a loop
                //if we had checked for cancel at the beginning of the loop
                //then we would not have gone through all iterations
                if (m_frmProgress.Cancel)
                {
                    // Setting e.Cancel makes the completion handler see Cancelled and show the
                    // cancel message.
                    e.Cancel = true;
                    return;
                }
            }
        }

        //event that is raised when the async code is completed
        private void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Hiding the modal progress form ends its ShowDialog call in CreateBW.
            if (m_frmProgress != null)
            {
                //Close the form
                m_frmProgress.Hide();
                m_frmProgress = null;
            }

            // An exception thrown in bw_DoWork arrives here as e.Error and is shown instead of a
            // completion message.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if (e.Cancelled)
            {
                MessageBox.Show("Processing cancelled.");
            }
            else
                MessageBox.Show("Processing is complete");
        }

        /// <summary>
        /// Writes a DataTable as delimited text, overwriting the file. Column names go on the first
        /// line unquoted. Each non-null value is wrapped in quotes with inner quotes doubled, so He
        /// said "hi" becomes "He said ""hi""".
        /// </summary>
        public static void SaveDataTableToCsvFile(string AbsolutePathAndFileName, System.Data.DataTable TheDataTable, params string[] Options)
        {
            string Delimiter;
            // Only the first optional argument is used as the delimiter, and a comma is the
            // default.
            if ((Options.Length != 0))
            {
                Delimiter = Options[0];
            }
            else
            {
                Delimiter = ",";
            }
            string QuoteValue = "\"";

            System.IO.StreamWriter sw = new System.IO.StreamWriter(AbsolutePathAndFileName);

            //get number of columns in the DT
            int DtColumnCount = TheDataTable.Columns.Count;

            // The delimiter is written only between columns, so no line ends with one.
            for (int i = 0; (i <= (DtColumnCount - 1)); i++)
            {
                //write in new column
                sw.Write(TheDataTable.Columns[i]);
                if (i < DtColumnCount - 1) //if it is not the last column
                {
                    //write delimiter too
                    sw.Write(Delimiter);
                }
            }
            //write in new row
            sw.Write(sw.NewLine);

            foreach (System.Data.DataRow dr in TheDataTable.Rows)
            {
                for (int i = 0; (i <= (DtColumnCount - 1)); i++)
                {
                    // A DBNull cell writes nothing, leaving an empty unquoted field between the
                    // delimiters.
                    if (!object.ReferenceEquals(dr[i], System.DBNull.Value))
                    {
                        string TempStr = dr[i].ToString();
                        //edit the text replacing all quote (") occurences
                        //with two quotes (""), which is the CSV way to
                        //handle (") chars inside of values
                        TempStr = TempStr.Replace("\"", "\"\"");
                        //write the value with quote identifier (") at the
                        //begining and at the end
                        sw.Write(QuoteValue + TempStr + QuoteValue);
                    }
                    if (i < DtColumnCount - 1) //if it is not the last column
                    {
                        //write delimiter too
                        sw.Write(Delimiter);
                    }
                }
                //write in new row
                sw.Write(sw.NewLine);
            }
            sw.Close();

        }

        /// <summary>
        /// Replaced by the dialog's FileNames in GetSWMMData, and every entry is imported in order.
        /// </summary>
        public string[] MyFiles = new string[200];


        /// <summary>
        /// Shared by the table clearing, the B9 import and the worker, and its StrSWMMTableName
        /// must be set before each delete call.
        /// </summary>
        private SWMMReporterQuery objSWMMQuery = new SWMMReporterQuery();


        /// <summary>
        /// Status label that every import method writes progress and result text into.
        /// </summary>
        public ToolStripLabel toolStripLbl;
        
    }
}

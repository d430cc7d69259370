/*
 * Writes plot series to an Excel workbook through COM interop, adding one worksheet per entry in
 * PltData. ExportToExcel starts Excel and fills each added sheet with the observed pair in columns
 * 1 and 2 and the modeled pair in columns 3 and 4. It then saves the workbook to a fixed path,
 * closes it, quits Excel and passes each COM object to releaseObject. PlotData carries the two
 * date/value series, the sheet name and the label used in the column headers.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Timers;
using Microsoft.Win32;

namespace NetStorm
{
    public class ExcelExport
    {
        private bool blnExportToExcel;// To check if export to excel is selected

        public bool BlnExportToExcel
        {
            get { return blnExportToExcel; }
            set { blnExportToExcel = value; }
        }

        private List<PlotData> pltData;

        public List<PlotData> PltData
        {
            get 
            {
                // Created on first read, so callers can Add entries without assigning a list;
                // assigning null makes the next read create a new empty list.
                if (pltData == null)
                    pltData = new List<PlotData>();
                return pltData;
            }
            set { pltData = value; }
        }

    //generate a new excel file
    public string  ExportToExcel()
        {
            string TempFileName = "C:\\Temp\\GraphData.xls";
            object misValue = System.Reflection.Missing.Value;
            Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            Workbook xlWorkBook = xlApp.Workbooks.Add(misValue);
            Sheets xlSheets = null;
            Worksheet xlWorkSheet = null;
            // With an empty list no sheets are added, and the workbook is saved with only the
            // sheets Excel creates by default.
            numSheets = PltData.Count;
            for (int i = 0; i < numSheets; i++)
            {
                xlSheets = xlWorkBook.Sheets as Sheets;
                // The first added sheet goes before sheet 1 and each later one goes after the
                // previous one, so the sheets follow PltData order.
                if (xlWorkSheet == null)
                    xlWorkSheet = (Worksheet)xlSheets.Add(xlSheets[1], Type.Missing, Type.Missing, Type.Missing);
                else
                    xlWorkSheet = (Worksheet)xlSheets.Add(Type.Missing, xlWorkSheet, Type.Missing, Type.Missing);

                // Excel rejects sheet names over 31 characters, so a longer name leaves the sheet
                // with the name Excel gave it.
                if(PltData[i].PltName.Length < 32)
                xlWorkSheet.Name = PltData[i].PltName;
                xlWorkSheet.Cells[1, 1] = "Observed Date time";
                xlWorkSheet.Cells[1, 2] = "Observed " + PltData[i].PltType;
                xlWorkSheet.Cells[1, 3] = "Modeled Date time";
                xlWorkSheet.Cells[1, 4] = "Modeled  " + PltData[i].PltType;
                // Row 1 holds the headers and Excel cells are 1-based, so j = 0 writes to row 2.
                int incVal = 2;
                // XValue1 sets the row count, so YValue1 must be at least as long; the modeled
                // loop restarts at row 2 and may run to a different length.
                for (int j = 0; j < PltData[i].XValue1.Length; j++)
                {
                    xlWorkSheet.Cells[j + incVal, 1] = PltData[i].XValue1[j];
                    xlWorkSheet.Cells[j + incVal, 2] = PltData[i].YValue1[j];
                }
                incVal = 2;
                for (int j = 0; j < PltData[i].XValue2.Length; j++)
                {
                    xlWorkSheet.Cells[j + incVal, 3] = PltData[i].XValue2[j];
                    xlWorkSheet.Cells[j + incVal, 4] = PltData[i].YValue2[j];
                }
            }

            xlWorkBook.SaveAs(TempFileName, XlFileFormat.xlWorkbookNormal, misValue, misValue, misValue, misValue, XlSaveAsAccessMode.xlExclusive, misValue, misValue, misValue, misValue, misValue);
            // Quitting Excel must follow closing the workbook, and each COM reference is released
            // after that, ending with the application.
            xlWorkBook.Close(true, misValue, misValue);
            xlApp.Quit();
            releaseObject(xlWorkSheet);
            releaseObject(xlSheets);
            releaseObject(xlWorkBook);
            releaseObject(xlApp);
            MessageBox.Show("Excel file created, you can find the file at " + TempFileName, "NetSTORM");
            // MessageBox.Show blocks until the user dismisses it, so the path is returned only
            // afterwards.
            return TempFileName;
        }

        /// <summary>
        /// Any release error is shown in a message box instead of being thrown, and the finally
        /// block runs GC.Collect in every case.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Exception Occured while releasing object " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        int numSheets;
    }
    /// <summary>
    /// Each X array is index-aligned with the Y array of the same number, and each pair is written
    /// down the sheet row by row.
    /// </summary>
    public class PlotData
    {
        private DateTime[] xValue2;

        public DateTime[] XValue2
        {
            get { return xValue2; }
            set { xValue2 = value; }
        }
        private DateTime[] xValue1;

        public DateTime[] XValue1
        {
            get { return xValue1; }
            set { xValue1 = value; }
        }
        private double[] yValue1;

        public double[] YValue1
        {
            get { return yValue1; }
            set { yValue1 = value; }
        }
        private double[] yValue2;

        public double[] YValue2
        {
            get { return yValue2; }
            set { yValue2 = value; }
        }
        private string pltName;

        public string PltName
        {
            get { return pltName; }
            set { pltName = value; }
        }
        private string pltType;

        public string PltType
        {
            get { return pltType; }
            set { pltType = value; }
        }

    }
}

// A plain stand-in for Excel's COM automation (Microsoft.Office.Interop.Excel), which is not on
// these machines. Only the members NetStorm calls are declared; workbooks are kept in memory and
// saved as plain tab-separated text (see Workbook.cs).
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool DisplayAlerts { get; set; } = true;

        // Nothing to shut down: there is no Excel process behind this object.
        public void Quit() { }
    }

    // Lets `new ApplicationClass()` compile as well as `new Application()`.
    public class ApplicationClass : Application { }

    public class Workbooks
    {
        // A new workbook with one sheet, "Sheet1". The template argument is ignored.
        public Workbook Add(object template)
        {
            Workbook wb = new Workbook(null, false);
            wb.Sheets.Add(null, null, null, null);
            return wb;
        }

        // A file written by this stand-in is read back (sheets and cells, as text). Any other
        // existing file gives an empty workbook with no sheets, which Save() will not overwrite.
        public Workbook Open(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Workbook not found: " + fileName, fileName);
            return Workbook.Read(fileName);
        }
    }
}

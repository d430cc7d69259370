// A plain stand-in for Excel's COM automation (Microsoft.Office.Interop.Excel), which is not on
// these machines. Only the enum members NetStorm passes are declared; the stand-in ignores them.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlWorkbookNormal }
    public enum XlSaveAsAccessMode { xlExclusive }
    public enum XlVAlign { xlVAlignCenter }
}

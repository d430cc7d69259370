// A plain stand-in for Excel's COM automation (Microsoft.Office.Interop.Excel), which is not on
// these machines. A worksheet keeps its cell values in a dictionary keyed by (row, column), both
// 1-based. Values are kept as given; formulas are not evaluated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal readonly Dictionary<(int, int), object> CellMap = new Dictionary<(int, int), object>();
        private readonly Sheets owner;
        private string name;

        internal Worksheet(Sheets owner, string name)
        {
            this.owner = owner;
            this.name = name;
            Cells = new WorksheetCells(this);
            Range = new WorksheetRanges(this);
        }

        // Two sheets of a workbook may not share a name (compared in any case).
        public string Name
        {
            get { return name; }
            set
            {
                Worksheet other = owner.Find(value);
                if (other != null && other != this)
                    throw new ArgumentException("A sheet named " + value + " already exists.");
                name = value;
            }
        }

        // Cells[row, column] reads or writes one value.
        public WorksheetCells Cells { get; }

        // Range["A1", "C10"] is the block between two cells; a single "A1:C10" also works.
        public WorksheetRanges Range { get; }

        // From A1 to the last used row and column (A1 alone on an empty sheet).
        public Range UsedRange
        {
            get
            {
                int rows = 1, cols = 1;
                foreach (var key in CellMap.Keys)
                {
                    rows = Math.Max(rows, key.Item1);
                    cols = Math.Max(cols, key.Item2);
                }
                return new Range(this, 1, 1, rows, cols);
            }
        }

        // Nothing to show: there is no window.
        public void Select(object replace) { }

        internal object GetCell(int row, int col)
        {
            object v;
            return CellMap.TryGetValue((row, col), out v) ? v : null;
        }

        // null or an empty string leaves the cell empty.
        internal void SetCell(int row, int col, object value)
        {
            if (value == null || value as string == "") CellMap.Remove((row, col));
            else CellMap[(row, col)] = value;
        }
    }

    public class WorksheetCells
    {
        private readonly Worksheet sheet;
        internal WorksheetCells(Worksheet sheet) { this.sheet = sheet; }

        public object this[int row, int col]
        {
            get { return sheet.GetCell(row, col); }
            set { sheet.SetCell(row, col, value); }
        }
    }

    public class WorksheetRanges
    {
        private readonly Worksheet sheet;
        internal WorksheetRanges(Worksheet sheet) { this.sheet = sheet; }

        // Each corner is an "A1"-style address (with or without $), an "A1:B2" block or a Range.
        public Range this[object cell1, object cell2]
        {
            get
            {
                Range a = Corner(cell1);
                Range b = cell2 == null || cell2 is Missing ? a : Corner(cell2);
                return new Range(sheet, Math.Min(a.Top, b.Top), Math.Min(a.Left, b.Left),
                    Math.Max(a.Bottom, b.Bottom), Math.Max(a.Right, b.Right));
            }
        }

        private Range Corner(object cell)
        {
            Range r = cell as Range;
            if (r != null) return r;
            string s = Convert.ToString(cell);
            string[] parts = s.Split(':');
            if (parts.Length > 2) throw new ArgumentException("Not a cell address: " + s);
            int row1, col1, row2, col2;
            Parse(parts[0], s, out row1, out col1);
            if (parts.Length == 2) Parse(parts[1], s, out row2, out col2);
            else { row2 = row1; col2 = col1; }
            return new Range(sheet, row1, col1, row2, col2);
        }

        private static void Parse(string address, string whole, out int row, out int col)
        {
            string a = address.Replace("$", "").Trim().ToUpperInvariant();
            int i = 0;
            col = 0;
            while (i < a.Length && a[i] >= 'A' && a[i] <= 'Z') col = col * 26 + (a[i++] - 'A' + 1);
            if (col == 0 || !int.TryParse(a.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row) || row < 1)
                throw new ArgumentException("Not a cell address: " + whole);
        }
    }
}

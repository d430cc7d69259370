// A plain stand-in for Excel's COM automation (Microsoft.Office.Interop.Excel), which is not on
// these machines. A workbook is its sheets in memory. SaveAs/Save write it as plain tab-separated
// text: a first line naming the format, then per sheet a line "#sheet<TAB>name<TAB>rows" followed
// by that many rows of cells (columns from A, empty cells left empty) and a blank line. Tabs,
// line breaks and backslashes inside a value are written as \t, \n, \r and \\.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        internal const string FirstLine = "#NetStorm Excel stand-in workbook, tab-separated text";
        private string path;     // where Save() writes; null until SaveAs for a new workbook
        private bool foreign;    // opened from a file this stand-in did not write

        internal Workbook(string path, bool foreign)
        {
            this.path = path;
            this.foreign = foreign;
        }

        public Sheets Sheets { get; } = new Sheets();

        // Only the file name is used; the format and other options are ignored, the file is text.
        public void SaveAs(object fileName, object fileFormat, object password, object writePassword,
            object readOnlyRecommended, object createBackup, object accessMode, object conflictResolution,
            object addToRecent, object codePage, object visualLayout, object local)
        {
            path = Convert.ToString(fileName);
            foreign = false;
            Write();
        }

        public void Save()
        {
            if (path == null)
                throw new InvalidOperationException("The workbook has no file yet; use SaveAs.");
            if (foreign)
                throw new InvalidOperationException("The stand-in will not overwrite " + path +
                    ", which it did not write; use SaveAs with another name.");
            Write();
        }

        // Does not save: the callers save before closing.
        public void Close(object saveChanges, object fileName, object routeWorkbook) { }

        private void Write()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(FirstLine).Append('\n');
            foreach (Worksheet ws in Sheets.List)
            {
                int rows = 0, cols = 0;
                foreach (var key in ws.CellMap.Keys)
                {
                    rows = Math.Max(rows, key.Item1);
                    cols = Math.Max(cols, key.Item2);
                }
                sb.Append("#sheet\t").Append(Escape(ws.Name)).Append('\t').Append(rows).Append('\n');
                for (int r = 1; r <= rows; r++)
                {
                    for (int c = 1; c <= cols; c++)
                    {
                        if (c > 1) sb.Append('\t');
                        object v;
                        if (ws.CellMap.TryGetValue((r, c), out v)) sb.Append(Escape(Text(v)));
                    }
                    sb.Append('\n');
                }
                sb.Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }

        internal static Workbook Read(string file)
        {
            string head;
            using (StreamReader reader = new StreamReader(file))
            {
                char[] buf = new char[FirstLine.Length];
                head = new string(buf, 0, reader.ReadBlock(buf, 0, buf.Length));
            }
            if (head != FirstLine)
                return new Workbook(file, true);

            Workbook wb = new Workbook(file, false);
            string[] lines = File.ReadAllLines(file);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split('\t');
                if (parts.Length != 3 || parts[0] != "#sheet") continue;
                Worksheet ws = wb.Sheets.AddNamed(Unescape(parts[1]));
                int rows = int.Parse(parts[2], CultureInfo.InvariantCulture);
                for (int r = 1; r <= rows && i + 1 < lines.Length; r++)
                {
                    string[] cells = lines[++i].Split('\t');
                    for (int c = 1; c <= cells.Length; c++)
                        ws.SetCell(r, c, Unescape(cells[c - 1]));
                }
            }
            return wb;
        }

        private static string Text(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            IFormattable f = v as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : Convert.ToString(v);
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    ch = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
                }
                sb.Append(ch);
            }
            return sb.ToString();
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> List = new List<Worksheet>();
        private int made;   // numbers the default names Sheet1, Sheet2, ...

        // 1-based position, or a sheet name (any case); an unknown name gives null.
        public object this[object index]
        {
            get
            {
                string name = index as string;
                if (name != null) return Find(name);
                int i = Convert.ToInt32(index);
                if (i < 1 || i > List.Count) throw new ArgumentOutOfRangeException("index");
                return List[i - 1];
            }
        }

        // Inserts a new sheet before or after the given sheet, or at the end when neither is one
        // of these sheets. Count and type are ignored: one worksheet is added.
        public object Add(object before, object after, object count, object type)
        {
            string name;
            do name = "Sheet" + (++made); while (Find(name) != null);
            Worksheet ws = new Worksheet(this, name);
            int at = List.IndexOf(before as Worksheet);
            if (at < 0)
            {
                at = List.IndexOf(after as Worksheet);
                at = at < 0 ? List.Count : at + 1;
            }
            List.Insert(at, ws);
            return ws;
        }

        internal Worksheet AddNamed(string name)
        {
            Worksheet ws = new Worksheet(this, name);
            List.Add(ws);
            return ws;
        }

        internal Worksheet Find(string name)
        {
            return List.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}

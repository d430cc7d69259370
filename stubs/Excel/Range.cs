// A plain stand-in for Excel's COM automation (Microsoft.Office.Interop.Excel), which is not on
// these machines. A range is a block of cells on one worksheet; it reads and writes that
// worksheet's values. Font and alignment are kept on the range object only and are not saved.
using System;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Worksheet sheet;
        internal readonly int Top, Left, Bottom, Right;

        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2)
        {
            this.sheet = sheet;
            Top = Math.Min(row1, row2);
            Bottom = Math.Max(row1, row2);
            Left = Math.Min(col1, col2);
            Right = Math.Max(col1, col2);
        }

        public RangeRows Rows { get { return new RangeRows(Bottom - Top + 1); } }
        public Font Font { get; } = new Font();
        public object VerticalAlignment { get; set; }

        // One cell: its value. Several: an object[,] indexed from 1, as Excel gives it. Setting a
        // 2-D array writes it from the top-left cell, as far as both reach; any other value is
        // written to every cell.
        public object Value2
        {
            get
            {
                if (Top == Bottom && Left == Right) return sheet.GetCell(Top, Left);
                Array a = Array.CreateInstance(typeof(object),
                    new[] { Bottom - Top + 1, Right - Left + 1 }, new[] { 1, 1 });
                for (int r = Top; r <= Bottom; r++)
                    for (int c = Left; c <= Right; c++)
                        a.SetValue(sheet.GetCell(r, c), r - Top + 1, c - Left + 1);
                return a;
            }
            set
            {
                Array a = value as Array;
                if (a != null && a.Rank == 2)
                {
                    int rows = Math.Min(Bottom - Top + 1, a.GetLength(0));
                    int cols = Math.Min(Right - Left + 1, a.GetLength(1));
                    for (int r = 0; r < rows; r++)
                        for (int c = 0; c < cols; c++)
                            sheet.SetCell(Top + r, Left + c, a.GetValue(a.GetLowerBound(0) + r, a.GetLowerBound(1) + c));
                }
                else
                {
                    for (int r = Top; r <= Bottom; r++)
                        for (int c = Left; c <= Right; c++)
                            sheet.SetCell(r, c, value);
                }
            }
        }

        public void Clear()
        {
            for (int r = Top; r <= Bottom; r++)
                for (int c = Left; c <= Right; c++)
                    sheet.SetCell(r, c, null);
        }

        // Copies the values (formulas are not evaluated or adjusted) over the destination range,
        // repeating this block across it; a one-cell destination takes the block's own size.
        public void Copy(object destination)
        {
            Range d = destination as Range;
            if (d == null) throw new NotSupportedException("The stand-in copies only to a Range.");
            int rows = Bottom - Top + 1, cols = Right - Left + 1;
            object[,] src = new object[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    src[r, c] = sheet.GetCell(Top + r, Left + c);
            int bottom = d.Bottom, right = d.Right;
            if (d.Top == d.Bottom && d.Left == d.Right)
            {
                bottom = d.Top + rows - 1;
                right = d.Left + cols - 1;
            }
            for (int r = d.Top; r <= bottom; r++)
                for (int c = d.Left; c <= right; c++)
                    d.sheet.SetCell(r, c, src[(r - d.Top) % rows, (c - d.Left) % cols]);
        }
    }

    public class RangeRows
    {
        internal RangeRows(int count) { Count = count; }
        public int Count { get; }
    }

    public class Font
    {
        public object Bold { get; set; }
    }
}

// Stand-in for the Excel COM interop assembly: an in-memory application/workbook/sheet/range
// model with the members the program calls. Saving hands the sheets on to NPOI, which writes a
// real .xlsx file; no spreadsheet program is needed.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public class ApplicationClass
    {
        private readonly Workbooks workbooks = new Workbooks();
        public Workbooks Workbooks { get { return workbooks; } }

        /// <summary>Closes every open workbook without saving.</summary>
        public void Quit()
        {
            workbooks.Open.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Open = new List<Workbook>();

        /// <summary>A new workbook with one empty sheet; no template is read.</summary>
        public Workbook Add(object Template)
        {
            Workbook wb = new Workbook(this);
            Open.Add(wb);
            return wb;
        }
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        private string path;

        internal Workbook(Workbooks owner)
        {
            this.owner = owner;
            sheets.Add(new Worksheet("Sheet1"));
        }

        public object ActiveSheet { get { return sheets[0]; } }

        /// <summary>Writes the workbook as an .xlsx file; only the file name is used.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            path = Convert.ToString(Filename);
            Write();
        }

        /// <summary>Saves first when SaveChanges is true (to Filename if given), then closes.</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string) path = (string)Filename;
                if (path == null) throw new InvalidOperationException("The workbook has no file name.");
                Write();
            }
            owner.Open.Remove(this);
        }

        private void Write()
        {
            XSSFWorkbook wb = new XSSFWorkbook();
            foreach (Worksheet s in sheets) s.WriteTo(wb);
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                wb.Write(fs);
        }
    }

    internal class CellData
    {
        public object Value;
        public bool Bold, Wrap;
        public int HAlign, VAlign;          // Excel alignment constants, 0 = not set
        public int? Fill, Border;           // Excel colours (0xBBGGRR)

        public CellData Copy() { return (CellData)MemberwiseClone(); }
    }

    public class Worksheet
    {
        internal const int MaxRow = 1048576, MaxCol = 16384;
        internal readonly string Name;
        internal readonly Dictionary<long, CellData> Data = new Dictionary<long, CellData>();
        internal readonly List<int[]> Merges = new List<int[]>();
        internal readonly Dictionary<int, double> Widths = new Dictionary<int, double>();
        internal CellData Defaults = new CellData();   // formats set on the whole sheet

        internal Worksheet(string name) { Name = name; }

        public Range Cells { get { return new Range(this, 1, 1, MaxRow, MaxCol); } }
        public Range Columns { get { return new Range(this, 1, 1, MaxRow, MaxCol); } }

        /// <summary>Cell1 and Cell2 are A1-style addresses ("B2", "A1:C3") or ranges; the result spans both.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            int[] a = Bounds(Cell1);
            int[] b = Cell2 == null || Cell2 is System.Reflection.Missing ? a : Bounds(Cell2);
            return new Range(this, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]));
        }

        private static int[] Bounds(object cell)
        {
            Range r = cell as Range;
            if (r != null) return new[] { r.R1, r.C1, r.R2, r.C2 };
            string[] parts = Convert.ToString(cell).Split(':');
            int[] p = ParseCell(parts[0]);
            int[] q = parts.Length > 1 ? ParseCell(parts[1]) : p;
            return new[] { p[0], p[1], q[0], q[1] };
        }

        private static int[] ParseCell(string s)
        {
            int col = 0, row = 0;
            foreach (char ch in s.Trim().ToUpperInvariant())
            {
                if (ch >= 'A' && ch <= 'Z') col = col * 26 + (ch - 'A' + 1);
                else if (ch >= '0' && ch <= '9') row = row * 10 + (ch - '0');
                else if (ch != '$') throw new ArgumentException("Bad cell address: " + s);
            }
            if (row == 0 || col == 0) throw new ArgumentException("Bad cell address: " + s);
            return new[] { row, col };
        }

        internal static long Key(int r, int c) { return (long)r * (MaxCol + 1) + c; }

        internal CellData Get(int r, int c, bool create)
        {
            CellData d;
            if (!Data.TryGetValue(Key(r, c), out d) && create)
                Data[Key(r, c)] = d = Defaults.Copy();
            return d;
        }

        internal void WriteTo(XSSFWorkbook wb)
        {
            ISheet sheet = wb.CreateSheet(Name);
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            IFont bold = wb.CreateFont();
            bold.IsBold = true;
            foreach (KeyValuePair<long, CellData> kv in Data)
            {
                int r = (int)(kv.Key / (MaxCol + 1)), c = (int)(kv.Key % (MaxCol + 1));
                CellData d = kv.Value;
                IRow row = sheet.GetRow(r - 1) ?? sheet.CreateRow(r - 1);
                ICell cell = row.CreateCell(c - 1);
                object v = d.Value;
                if (v is DateTime) cell.SetCellValue((DateTime)v);
                else if (v is bool) cell.SetCellValue((bool)v);
                else if (v is int || v is long || v is short || v is double || v is float || v is decimal)
                    cell.SetCellValue(Convert.ToDouble(v));
                else if (v != null) cell.SetCellValue(Convert.ToString(v));
                cell.CellStyle = Style(wb, styles, bold, d, v is DateTime);
            }
            foreach (int[] m in Merges)
                sheet.AddMergedRegion(new CellRangeAddress(m[0] - 1, m[2] - 1, m[1] - 1, m[3] - 1));
            foreach (KeyValuePair<int, double> w in Widths)
                sheet.SetColumnWidth(w.Key - 1, (int)Math.Min(255 * 256, w.Value * 256));
        }

        private static ICellStyle Style(XSSFWorkbook wb, Dictionary<string, ICellStyle> cache, IFont bold, CellData d, bool date)
        {
            string key = d.Bold + "|" + d.Wrap + "|" + d.HAlign + "|" + d.VAlign + "|" + d.Fill + "|" + d.Border + "|" + date;
            ICellStyle st;
            if (cache.TryGetValue(key, out st)) return st;
            XSSFCellStyle s = (XSSFCellStyle)wb.CreateCellStyle();
            if (d.Bold) s.SetFont(bold);
            s.WrapText = d.Wrap;
            if (d.HAlign == -4108) s.Alignment = HorizontalAlignment.Center;
            else if (d.HAlign == -4131) s.Alignment = HorizontalAlignment.Left;
            else if (d.HAlign == -4152) s.Alignment = HorizontalAlignment.Right;
            if (d.VAlign == -4108) s.VerticalAlignment = VerticalAlignment.Center;
            else if (d.VAlign == -4160) s.VerticalAlignment = VerticalAlignment.Top;
            else if (d.VAlign == -4107) s.VerticalAlignment = VerticalAlignment.Bottom;
            if (d.Fill.HasValue)
            {
                s.SetFillForegroundColor(Rgb(d.Fill.Value));
                s.FillPattern = FillPattern.SolidForeground;
            }
            if (d.Border.HasValue)
            {
                s.BorderTop = s.BorderBottom = s.BorderLeft = s.BorderRight = BorderStyle.Thin;
                XSSFColor bc = Rgb(d.Border.Value);
                s.SetTopBorderColor(bc); s.SetBottomBorderColor(bc); s.SetLeftBorderColor(bc); s.SetRightBorderColor(bc);
            }
            if (date) s.DataFormat = 14;   // the built-in short date format
            cache[key] = s;
            return s;
        }

        // Excel colour numbers keep red in the lowest byte.
        private static XSSFColor Rgb(int c)
        {
            return new XSSFColor(new byte[] { (byte)(c & 0xFF), (byte)((c >> 8) & 0xFF), (byte)((c >> 16) & 0xFF) });
        }
    }

    /// <summary>A rectangle of cells (1-based, inclusive). Setting a format sets it on every cell in it.</summary>
    public class Range
    {
        internal readonly Worksheet Sheet;
        internal readonly int R1, C1, R2, C2;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2)
        {
            Sheet = sheet; R1 = r1; C1 = c1; R2 = r2; C2 = c2;
        }

        private bool WholeSheet { get { return R1 == 1 && C1 == 1 && R2 == Worksheet.MaxRow && C2 == Worksheet.MaxCol; } }

        /// <summary>The cell at the given 1-based offset from the range's top-left cell.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = R1 + Convert.ToInt32(RowIndex) - 1, c = C1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Sheet, r, c, r, c);
            }
        }

        private void Apply(Action<CellData> set)
        {
            if (WholeSheet)
            {
                set(Sheet.Defaults);
                foreach (CellData d in Sheet.Data.Values) set(d);
                return;
            }
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++)
                    set(Sheet.Get(r, c, true));
        }

        internal CellData First { get { return Sheet.Get(R1, C1, false) ?? Sheet.Defaults; } }

        public object Value
        {
            get { return First.Value; }
            set { Apply(d => d.Value = value); }
        }

        public object HorizontalAlignment
        {
            get { return First.HAlign; }
            set { int v = Convert.ToInt32(value); Apply(d => d.HAlign = v); }
        }

        public object VerticalAlignment
        {
            get { return First.VAlign; }
            set { int v = Convert.ToInt32(value); Apply(d => d.VAlign = v); }
        }

        public object WrapText
        {
            get { return First.Wrap; }
            set { bool v = Convert.ToBoolean(value); Apply(d => d.Wrap = v); }
        }

        /// <summary>Width in characters of the range's columns.</summary>
        public object ColumnWidth
        {
            get { double w; return Sheet.Widths.TryGetValue(C1, out w) ? w : 8.43; }
            set
            {
                double w = Convert.ToDouble(value);
                for (int c = C1; c <= Math.Min(C2, Worksheet.MaxCol); c++) Sheet.Widths[c] = w;
            }
        }

        public Font Font { get { return new Font(this); } }
        public Interior Interior { get { return new Interior(this); } }
        public Borders Borders { get { return new Borders(this); } }

        /// <summary>Merges the range into one cell (each row on its own when Across is true).
        /// Merges that overlap it are dropped first.</summary>
        public void Merge(object Across)
        {
            if (Across is bool && (bool)Across)
            {
                for (int r = R1; r <= R2; r++) new Range(Sheet, r, C1, r, C2).Merge(false);
                return;
            }
            if (R1 == R2 && C1 == C2) return;
            Sheet.Merges.RemoveAll(m => m[0] <= R2 && m[2] >= R1 && m[1] <= C2 && m[3] >= C1);
            Sheet.Merges.Add(new[] { R1, C1, R2, C2 });
        }

        internal void SetBold(bool v) { Apply(d => d.Bold = v); }
        internal void SetFill(int c) { Apply(d => d.Fill = c); }
        internal void SetBorder(int c) { Apply(d => d.Border = c); }
    }

    public class Font
    {
        private readonly Range range;
        internal Font(Range range) { this.range = range; }
        public object Bold
        {
            get { return range.First.Bold; }
            set { range.SetBold(Convert.ToBoolean(value)); }
        }
    }

    public class Interior
    {
        private readonly Range range;
        internal Interior(Range range) { this.range = range; }
        /// <summary>Fill colour as an Excel colour number (red in the lowest byte).</summary>
        public object Color
        {
            get { return range.First.Fill ?? 0xFFFFFF; }
            set { range.SetFill(Convert.ToInt32(value)); }
        }
    }

    public class Borders
    {
        private readonly Range range;
        internal Borders(Range range) { this.range = range; }
        /// <summary>Setting a colour draws a thin border of that colour round every cell.</summary>
        public object Color
        {
            get { return range.First.Border ?? 0; }
            set { range.SetBorder(Convert.ToInt32(value)); }
        }
    }
}

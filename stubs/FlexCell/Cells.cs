// Stand-in for the FlexCell grid control library: the enums and the cell, row, column and range
// handles that Grid hands out. A handle names a position; the data lives in the Grid.
using System.Drawing;

namespace FlexCell
{
    public enum AlignmentEnum { LeftGeneral, BottomLeft, CenterCenter, MiddleCenter, cellAlignCenterCenter }
    public enum BorderStyleEnum { None, FixedSingle }
    public enum CellTypeEnum { TextBox, Button, Calendar, CheckBox }
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum MoveToEnum { NextRow, NextCol }
    public enum SortEnum { Ascending, Descending }

    internal class CellData
    {
        public string Text = "";
        public AlignmentEnum? Alignment;
        public Color BackColor = Color.Empty, ForeColor = Color.Empty;
        public bool FontBold, WrapText, Locked;
        public float FontSize;
        public CellTypeEnum CellType;
        public string ImageKey = "";
    }

    internal class RowData
    {
        public readonly System.Collections.Generic.List<CellData> Cells = new System.Collections.Generic.List<CellData>();
        public int Height = -1;                 // -1: the default height
        public bool Visible = true;
    }

    internal class MergeArea
    {
        public int R1, C1, R2, C2;
        public bool Contains(int r, int c) { return r >= R1 && r <= R2 && c >= C1 && c <= C2; }
    }

    public class Cell
    {
        private readonly Grid grid;
        private readonly int row, col;

        internal Cell(Grid grid, int row, int col) { this.grid = grid; this.row = row; this.col = col; }

        private CellData D { get { return grid.Data(row, col); } }

        public int Row { get { return row; } }
        public int Col { get { return col; } }

        /// <summary>A check box cell reads "1" when ticked and "0" when not.</summary>
        public string Text { get { return D.Text; } set { D.Text = value ?? ""; grid.Changed(); } }
        public AlignmentEnum Alignment { get { return D.Alignment ?? AlignmentEnum.LeftGeneral; } set { D.Alignment = value; grid.Changed(); } }
        public Color BackColor { get { return D.BackColor; } set { D.BackColor = value; grid.Changed(); } }
        public Color ForeColor { get { return D.ForeColor; } set { D.ForeColor = value; grid.Changed(); } }
        public bool FontBold { get { return D.FontBold; } set { D.FontBold = value; grid.Changed(); } }
        public float FontSize { get { return grid.CellFont(D).Size; } set { D.FontSize = value; grid.Changed(); } }
        public Font Font { get { return grid.CellFont(D); } }
        public bool WrapText { get { return D.WrapText; } set { D.WrapText = value; grid.Changed(); } }
        public bool Locked { get { return D.Locked; } set { D.Locked = value; } }
        public CellTypeEnum CellType { get { return D.CellType; } set { D.CellType = value; grid.Changed(); } }
        public string ImageKey { get { return D.ImageKey; } }
        /// <summary>True when the cell lies inside a merged area.</summary>
        public bool MergeCell { get { return grid.MergeAt(row, col) != null; } }
        /// <summary>Where the cell (or the merged area it belongs to) is drawn, in client coordinates.</summary>
        public Rectangle Bounds { get { return grid.CellRect(row, col); } }

        /// <summary>Shows the image added to Grid.Images under this key.</summary>
        public void SetImage(string key) { D.ImageKey = key ?? ""; grid.Changed(); }

        /// <summary>Makes this the active cell.</summary>
        public void SetFocus()
        {
            grid.MoveTo(row, col);
            if (grid.CanFocus) grid.Focus();
        }
    }

    public class Row
    {
        private readonly Grid grid;
        private readonly int row;
        internal Row(Grid grid, int row) { this.grid = grid; this.row = row; }

        public int Height { get { return grid.RowHeight(row); } set { grid.RowAt(row).Height = value; grid.Changed(); } }
        public bool Visible { get { return grid.RowAt(row).Visible; } set { grid.RowAt(row).Visible = value; grid.Changed(); } }
        /// <summary>Setting moves the row to that index; the rows between shift by one.</summary>
        public int Position { get { return row; } set { grid.MoveRow(row, value); } }
        /// <summary>Sets the height to fit the texts of the row.</summary>
        public void AutoFit() { grid.AutoFitRow(row); }
    }

    public class Column
    {
        private readonly Grid grid;
        private readonly int col;
        internal Column(Grid grid, int col) { this.grid = grid; this.col = col; }

        public int Width { get { return grid.Widths[col]; } set { grid.Widths[col] = value; grid.Changed(); } }
        public bool Visible { get { return grid.ColVisible[col]; } set { grid.ColVisible[col] = value; grid.Changed(); } }
        /// <summary>Sorts the rows below the fixed and frozen rows by this column's text.</summary>
        public void Sort(SortEnum order) { grid.SortRows(col, order); }
    }

    /// <summary>A rectangle of cells; formats set on it go to every cell in it.</summary>
    public class Range
    {
        private readonly Grid grid;
        internal readonly int R1, C1, R2, C2;

        internal Range(Grid grid, int r1, int c1, int r2, int c2)
        {
            this.grid = grid;
            R1 = System.Math.Min(r1, r2); R2 = System.Math.Max(r1, r2);
            C1 = System.Math.Min(c1, c2); C2 = System.Math.Max(c1, c2);
        }

        private void Each(System.Action<CellData> set)
        {
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++)
                    set(grid.Data(r, c));
            grid.Changed();
        }

        public AlignmentEnum Alignment { set { Each(d => d.Alignment = value); } }
        public Color BackColor { set { Each(d => d.BackColor = value); } }
        public bool FontBold { set { Each(d => d.FontBold = value); } }
        public bool Locked { set { Each(d => d.Locked = value); } }

        /// <summary>Joins the cells into one; the top-left cell's text and format are shown.</summary>
        public void Merge() { grid.AddMerge(R1, C1, R2, C2); }
        public void SelectCells() { grid.Select(R1, C1, R2, C2); }
        public void DeleteByRow() { grid.DeleteRows(R1, R2); }
        /// <summary>Copies the texts, tab-separated by column and one line per row.</summary>
        public void CopyData() { grid.Copy(R1, C1, R2, C2, false); }
        public void CutData() { grid.Copy(R1, C1, R2, C2, true); }
        /// <summary>Pastes copied text starting at the top-left cell, skipping locked cells.</summary>
        public void PasteData() { grid.Paste(R1, C1); }
    }
}

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace FMEAReports
{
	/// <summary>
	/// Header cell that paints its Heading centred across the first coloumnCount cells of its row,
	/// so one caption looks like it spans several columns.
	/// </summary>
	class mergeCellsClass : DataGridViewTextBoxCell
	{
		/// <summary>
		/// HeadRow and counter are static, so they are shared by every instance.
		/// </summary>
		public static ArrayList HeadRow = new ArrayList();
		public static Int32 counter = 0;
		private string m_nHeading = "";
		public Int32 coloumnCount = 0;
		public String Heading
		{
			get { return m_nHeading; }
			set { m_nHeading = value; }
		}
		protected override void Paint(Graphics graphics,
		Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
		DataGridViewElementStates cellState, object value,
		object formattedValue, string errorText,
		DataGridViewCellStyle cellStyle,
		DataGridViewAdvancedBorderStyle advancedBorderStyle,
		DataGridViewPaintParts paintParts)
		{
			try
			{
				Int32 _i = this.ColumnIndex;
				Int32 Loop;
				Int32 cellWidth;
				Int32 columnPosition;
				Pen p = new Pen(Brushes.Black);
				// Fill the background
				graphics.FillRectangle(new SolidBrush(Color.LightBlue), cellBounds);
				// Draw the bottom border for the cell only
				graphics.DrawLine(new Pen(new SolidBrush(SystemColors.ControlDark)),
				cellBounds.Left, cellBounds.Bottom - 1, cellBounds.Right,
				cellBounds.Bottom - 1);
				// Draw the right-side border for the cell only
				if (this.ColumnIndex == coloumnCount - 1)
					graphics.DrawLine(new Pen(new SolidBrush(SystemColors.ControlDark)),
					cellBounds.Right - 1, cellBounds.Top, cellBounds.Right - 1,
					cellBounds.Bottom);
				RectangleF myRectF = RectangleF.Empty;
				StringFormat fmt = new StringFormat();
				fmt.Alignment = StringAlignment.Center;
				fmt.LineAlignment = StringAlignment.Center;
				fmt.Trimming = StringTrimming.EllipsisCharacter;
				// Get total width of the cells to span
				cellWidth = 0;
				// coloumnCount must not exceed the row's cell count, or the index throws and only
				// the catch below runs.
				for (Loop = 0; Loop < coloumnCount; Loop++) cellWidth += this.OwningRow.Cells[Loop].Size.Width;
				// Set the starting point of the heading text (i.e. how much to draw in from the left)
				columnPosition = 0;
				// Offsetting by the widths of the cells to the left makes every cell draw the same
				// full-width text at the same place, e.g. widths 50 and 70 with ColumnIndex 1 give
				// a rectangle starting 50 pixels left of this cell.
				for (Loop = 0; Loop < this.ColumnIndex; Loop++) columnPosition += this.OwningRow.Cells[Loop].Size.Width;
				// Set the rectangle for the heading text
				myRectF = new RectangleF(cellBounds.Left - columnPosition,
				cellBounds.Top, cellWidth, cellBounds.Height);
				// Draw the heading text
				graphics.DrawString(Heading, new Font("TimesNewRoman", 8, FontStyle.Regular), Brushes.Black, myRectF, fmt);
				counter++;
			}
			catch (System.Exception ex)
			{
				// Paint errors are only traced, so a failing cell is left partly drawn instead of
				// stopping the grid.
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}
	}
}

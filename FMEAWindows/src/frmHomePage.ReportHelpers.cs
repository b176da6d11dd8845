/*
 * Adds right-click menus to three PFMEA document grids (control plan, FTA and ETA) that pass Open
 * and Delete on to existing button handlers. It also formats Stimulsoft table header and data
 * cells for the generated report, and routes the A3, A4 and Excel report buttons. Each grid
 * handler builds a fresh menu on every right-click and makes the clicked cell current before
 * showing it, so the forwarded button handlers see that row as current. setdatacell takes its
 * cells from the shared stitable and advances the shared dataindex counter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Base.Drawing;

namespace FMEAWindows
{
    public partial class frmHomePage : System.Windows.Forms.Form
    {

        #region PFMEA control plan file code

        /// <summary>
        /// Builds a new ContextMenuStrip on each right-click, with items that forward to
        /// btn_OpenCP_Click and btn_DeletePFMEACP_Click. Left clicks and other mouse buttons do
        /// nothing here.
        /// </summary>
        private void dgv_PFMEAcp_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip m = new ContextMenuStrip();
                System.Drawing.Image imgOpen = Properties.Resources.edit;

                ToolStripMenuItem open = new ToolStripMenuItem("Open", imgOpen);
                open.Click += new EventHandler(opencp_Click);

                System.Drawing.Image imgDelete = Properties.Resources.deleteDocument;
                ToolStripMenuItem delete = new ToolStripMenuItem("Delete", imgDelete);
                delete.Click += new EventHandler(deletecp_Click);
                DataGridView.HitTestInfo hitTest = dgv_PFMEAcp.HitTest(e.X, e.Y);
                // A hit on a column header reports RowIndex -1 and a hit on a row header reports
                // ColumnIndex -1, so the menu appears only over a data cell. Clicks on headers or
                // empty grid space show nothing.
                if (hitTest.RowIndex != -1 && hitTest.ColumnIndex != -1)
                {
                    // A right-click does not move the DataGridView's current row, so the clicked
                    // cell is made current here (selecting its row alone) before the menu opens.
                    dgv_PFMEAcp.CurrentCell = dgv_PFMEAcp.Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex];
                    m.Items.Add(open);
                    m.Items.Add(delete);
                    m.Show(dgv_PFMEAcp, new Point(e.X, e.Y));
                }
            }
        }
        private void deletecp_Click(object sender, System.EventArgs e)
        {
            // The menu item, not the button, is passed on as sender, so the button handler
            // receives the ToolStripMenuItem.
            btn_DeletePFMEACP_Click(sender, e);
        }
        private void opencp_Click(object sender, System.EventArgs e)
        {
            btn_OpenCP_Click(sender, e);
        }
        #endregion

        #region PFMEA FTA file code
        /// <summary>
        /// Follows the same pattern as the control plan grid, with items forwarding to
        /// btn_OpenFTAP_Click and btn_DeletePFMEAFTA_Click.
        /// </summary>
        private void dgv_PFMEAFTA_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip m = new ContextMenuStrip();
                System.Drawing.Image imgOpen = Properties.Resources.edit;
                ToolStripMenuItem open = new ToolStripMenuItem("Open", imgOpen);
                open.Click += new EventHandler(openpfta_Click);
                System.Drawing.Image imgDelete = Properties.Resources.deleteDocument;
                ToolStripMenuItem delete = new ToolStripMenuItem("Delete", imgDelete);
                delete.Click += new EventHandler(deletepfta_Click);
                DataGridView.HitTestInfo hitTest = dgv_PFMEAFTA.HitTest(e.X, e.Y);
                if (hitTest.RowIndex != -1 && hitTest.ColumnIndex != -1)
                {
                    dgv_PFMEAFTA.CurrentCell = dgv_PFMEAFTA.Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex];
                    m.Items.Add(open);
                    m.Items.Add(delete);
                    m.Show(dgv_PFMEAFTA, new Point(e.X, e.Y));
                }
            }
        }
        private void deletepfta_Click(object sender, System.EventArgs e)
        {
            btn_DeletePFMEAFTA_Click(sender, e);
        }
        private void openpfta_Click(object sender, System.EventArgs e)
        {
            btn_OpenFTAP_Click(sender, e);
        }
        #endregion
        #region PFMEA ETA file code

        /// <summary>
        /// Follows the same pattern again, with items forwarding to btn_OpenETAP_Click and
        /// btn_DeletePFMEAETA_Click.
        /// </summary>
        private void dgv_PFMEAETA_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip m = new ContextMenuStrip();
                System.Drawing.Image imgOpen = Properties.Resources.edit;
                ToolStripMenuItem open = new ToolStripMenuItem("Open", imgOpen);
                open.Click += new EventHandler(openpeta_Click);
                System.Drawing.Image imgDelete = Properties.Resources.deleteDocument;
                ToolStripMenuItem delete = new ToolStripMenuItem("Delete", imgDelete);
                delete.Click += new EventHandler(deletepeta_Click);
                DataGridView.HitTestInfo hitTest = dgv_PFMEAETA.HitTest(e.X, e.Y);
                if (hitTest.RowIndex != -1 && hitTest.ColumnIndex != -1)
                {
                    dgv_PFMEAETA.CurrentCell = dgv_PFMEAETA.Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex];
                    m.Items.Add(open);
                    m.Items.Add(delete);
                    m.Show(dgv_PFMEAETA, new Point(e.X, e.Y));
                }
            }
        }
        private void deletepeta_Click(object sender, System.EventArgs e)
        {
            btn_DeletePFMEAETA_Click(sender, e);
        }
        private void openpeta_Click(object sender, System.EventArgs e)
        {
            btn_OpenETAP_Click(sender, e);
        }
        #endregion

        /// <summary>
        /// Sets the text, centring, width and an 8-point font on a cell supplied by the caller. The
        /// height is fixed at 0.65 report units whatever the text length.
        /// </summary>
        private void setheader(StiTableCell headerCell, string headertext, double cellwidth)
        {
            headerCell.Text.Value = headertext;
            headerCell.Height = 0.65;
            headerCell.HorAlignment = StiTextHorAlignment.Center;
            headerCell.VertAlignment = StiVertAlignment.Center;
            headerCell.Width = cellwidth;
            headerCell.Font = new Font("Microsoft Sans Serif", 8);
        }

        public void setdatacell(StiTableCell dataCell, string datacelltext, double width, double left, int data_index)
        {
            // The cell that gets formatted is the component at data_index in stitable.Components.
            // If that component is not a StiTableCell, the as cast gives null and the next line
            // throws a NullReferenceException.
            dataCell = stitable.Components[data_index] as StiTableCell;
            dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
            dataCell.Text.Value = datacelltext;
            dataCell.VertAlignment = StiVertAlignment.Center;
            dataCell.HorAlignment = StiTextHorAlignment.Center;
            dataCell.Font = new Font("Microsoft Sans Serif", 9);
            // CanGrow together with WordWrap lets long text wrap onto more lines and make the cell
            // taller instead of being cut off.
            dataCell.CanGrow = true;
            dataCell.WordWrap = true;
            dataCell.Width = width;
            dataCell.Left = left;

            // Advances the form-level dataindex counter, not the data_index argument. A caller
            // that passes dataindex each time walks stitable's components one by one, for example
            // indices 4, 5 and 6 over three calls.
            dataindex = dataindex + 1;
        }

        private void btnA3_Click(object sender, EventArgs e)
        {
            // Sets the A3 and A4 flags as an exclusive pair before running btnReport_Click with
            // the same sender and arguments. btnA4_Click does the mirror image.
            flagA3 = true;
            flagA4 = false;
            btnReport_Click(sender, e);
        }

        private void btnA4_Click(object sender, EventArgs e)
        {
            flagA3 = false;
            flagA4 = true;
            btnReport_Click(sender, e);
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                Excel_Report report;
                // The FMEA id is read from the FmeaID setting. An empty or non-numeric value makes
                // int.Parse throw, which lands in the catch and is shown in an error box, as is
                // any failure inside Report.
                report = new Excel_Report(int.Parse(Properties.Settings.Default.FmeaID), this);
                report.Report();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                // Because this runs in finally, the default cursor comes back whether or not the
                // export failed.
                Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container first, then detaches the dgvFMEA handler,
            // and calls the base Dispose last.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Mono's DataGridView clears its selection while it is disposed; the selection handler
            // must not run then, as the form has already left its MDI parent.
            if (disposing && dgvFMEA != null)
                dgvFMEA.SelectionChanged -= new EventHandler(dgvFMEA_SelectionChanged);
            base.Dispose(disposing);
        }
    }
}

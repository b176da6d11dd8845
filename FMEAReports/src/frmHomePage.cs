/*
 * Shows a grid of nine report names and opens the matching report form as a child window when one
 * is chosen. Every route ends in btn_open_Click: the Open button, a double-click, the Enter key,
 * and the context menu raised by right-click or the Apps key. That method maps the grid's current
 * row index to a form, so the row order filled in at load must match its switch cases. The flag
 * given to the constructor is passed unchanged to each report form, and Exit ends the whole
 * application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FMEAReports
{
    public partial class frmHomePage : Form
    {
        /// <summary>
        /// Set only by the constructor and handed to every report form opened from this page.
        /// </summary>
        public bool IscloudLogin = false;
        public frmHomePage(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
        }

        private void btn_open_Click(object sender, EventArgs e)
        {
            // Only the row of the current cell matters here; its column is ignored.
            if (dgvreport.CurrentCell.RowIndex != -1)
            {
                int rowindex = dgvreport.CurrentCell.RowIndex;
                // Indexes follow the order rows are added in frmHomePage_Load, so Enter on the
                // fourth row gives index 3 and opens FrmActionOverdue; reordering rows there means
                // reordering these cases. An index outside 0 to 8 matches no case and opens
                // nothing.
                switch (rowindex)
                {

                    case 0:
                        FrmAudittrail frmobj = new FrmAudittrail(this.IscloudLogin);
                        // Each case repeats the same steps: parent the new form to whichever form
                        // is active at that moment, show it, dock it to fill, then bring it above
                        // any reports opened earlier.
                        frmobj.MdiParent = Form.ActiveForm;
                        frmobj.Show();
                        frmobj.Dock = DockStyle.Fill;
                        frmobj.BringToFront();
                        break;

                    case 1:
                        FrmFMEAListing frmobjfmealisting = new FrmFMEAListing(this.IscloudLogin);
                        frmobjfmealisting.MdiParent = Form.ActiveForm;
                        frmobjfmealisting.Show();
                        frmobjfmealisting.Dock = DockStyle.Fill;
                        frmobjfmealisting.BringToFront();
                        break;

                    case 2:
                        FrmRPNSeverityPriority frmobjfmearpn = new FrmRPNSeverityPriority(this.IscloudLogin);
                        frmobjfmearpn.MdiParent = Form.ActiveForm;
                        frmobjfmearpn.Show();
                        frmobjfmearpn.Dock = DockStyle.Fill;
                        frmobjfmearpn.BringToFront();
                        break;

                    case 3:
                        FrmActionOverdue frmobjfmearactionover = new FrmActionOverdue(this.IscloudLogin);
                        frmobjfmearactionover.MdiParent = Form.ActiveForm;
                        frmobjfmearactionover.Show();
                        frmobjfmearactionover.Dock = DockStyle.Fill;
                        frmobjfmearactionover.BringToFront();
                        break;
                    case 4:
                        FrmOpenActiondetails frmobjfmeraction = new FrmOpenActiondetails(this.IscloudLogin);
                        frmobjfmeraction.MdiParent = Form.ActiveForm;
                        frmobjfmeraction.Show();
                        frmobjfmeraction.Dock = DockStyle.Fill;
                        frmobjfmeraction.BringToFront();
                        break;
                    case 5:
                        FrmActionClosed frmobjfmearactionclose = new FrmActionClosed(this.IscloudLogin);
                        frmobjfmearactionclose.MdiParent = Form.ActiveForm;
                        frmobjfmearactionclose.Show();
                        frmobjfmearactionclose.Dock = DockStyle.Fill;
                        frmobjfmearactionclose.BringToFront();
                        break;
                    case 6:
                        FrmActionDue frmobjfmerActionDue = new FrmActionDue(this.IscloudLogin);
                        frmobjfmerActionDue.MdiParent = Form.ActiveForm;
                        frmobjfmerActionDue.Show();
                        frmobjfmerActionDue.Dock = DockStyle.Fill;
                        frmobjfmerActionDue.BringToFront();
                        break;

                    case 7:
                        FrmFMEACreated frmobjcreate = new FrmFMEACreated(this.IscloudLogin);
                        frmobjcreate.MdiParent = Form.ActiveForm;
                        frmobjcreate.Show();
                        frmobjcreate.Dock = DockStyle.Fill;
                        frmobjcreate.BringToFront();
                        break;
                    case 8:
                        FrmFailureModeReport frmfaiilure = new FrmFailureModeReport(this.IscloudLogin);
                        frmfaiilure.MdiParent = Form.ActiveForm;
                        frmfaiilure.Show();
                        frmfaiilure.Dock = DockStyle.Fill;
                        frmfaiilure.BringToFront();
                        break;
                }
            }
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // Opens the grid's current row, not the list view's own selection, because
            // btn_open_Click reads only dgvreport.
            btn_open_Click(sender, e);
        }

        private void btn_Exit_Click(object sender, EventArgs e)
        {
            // Application.Exit closes every form of the application, not just this page.
            Application.Exit();
        }

        private void lv_selectaction_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the list view also uses the grid's current row.
            if (e.KeyCode == Keys.Return)
                btn_open_Click(sender, e);
        }

        private void frmHomePage_Load(object sender, EventArgs e)
        {
            // Each Rows.Add appends one empty row, so the row just added has the index set on the
            // next line. This holds because the grid starts empty and AllowUserToAddRows is false,
            // so no placeholder row shifts the indexes.
            dgvreport.Rows.Add();
            dgvreport.Rows[0].Cells["dgv_report"].Value = "Audit Trail";

            dgvreport.Rows.Add();
            dgvreport.Rows[1].Cells["dgv_report"].Value = "FMEA Listing";

            dgvreport.Rows.Add();
            dgvreport.Rows[2].Cells["dgv_report"].Value = "RPN/Severity Priority";

            dgvreport.Rows.Add();
            dgvreport.Rows[3].Cells["dgv_report"].Value = "Actions Overdue";

            dgvreport.Rows.Add();
            dgvreport.Rows[4].Cells["dgv_report"].Value = "Open Action Details";

            dgvreport.Rows.Add();
            dgvreport.Rows[5].Cells["dgv_report"].Value = "Actions Closed";

            dgvreport.Rows.Add();
            dgvreport.Rows[6].Cells["dgv_report"].Value = "Actions Due";

            dgvreport.Rows.Add();
            dgvreport.Rows[7].Cells["dgv_report"].Value = "FMEAs Created";

            dgvreport.Rows.Add();
            dgvreport.Rows[8].Cells["dgv_report"].Value = "Failure Mode Priority";

        }

        private void dgvreport_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Opens the report for whichever grid row is current.
            btn_open_Click(sender, e);
        }

        private void dgvreport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btn_open_Click(sender, e);
            // The Apps key builds a new one-item menu on each press, the same as right-click does.
            if (e.KeyCode == Keys.Apps)
            {
                ContextMenuStrip ObjMenu = new ContextMenuStrip();
                System.Drawing.Image objimage = FMEAReports.Properties.Resources.edit;
                ToolStripMenuItem TMenuItem = new ToolStripMenuItem("Open", objimage);
                TMenuItem.Click += new System.EventHandler(openreport_Click);
                // Passing true returns only the visible part of the current cell. The menu is then
                // placed 10 pixels right of and below that part's top-left corner, so it appears
                // over the cell.
                Rectangle r = dgvreport.GetCellDisplayRectangle(dgvreport.CurrentCell.ColumnIndex, dgvreport.CurrentCell.RowIndex, true);
                int x = r.X;
                int y = r.Y;
                x = x + 10;
                y = y + 10;

                ObjMenu.Items.Add(TMenuItem);
                ObjMenu.Show(dgvreport, new Point(x, y));
            }
        }

        private void dgvreport_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip ObjMenu = new ContextMenuStrip();
                System.Drawing.Image objimage = FMEAReports.Properties.Resources.edit;
                ToolStripMenuItem TMenuItem = new ToolStripMenuItem("Open", objimage);
                TMenuItem.Click += new System.EventHandler(openreport_Click);
                // HitTest turns the click point into a cell. RowIndex is -1 for the header or
                // empty area, and there no menu is shown.
                DataGridView.HitTestInfo Thistest = dgvreport.HitTest(e.X, e.Y);
                if (Thistest.RowIndex != -1)
                {
                    // The clicked cell is made current, as Open opens the current row's report.
                    dgvreport.CurrentCell = dgvreport.Rows[Thistest.RowIndex].Cells[Thistest.ColumnIndex];
                    ObjMenu.Items.Add(TMenuItem);
                    // The point is in grid coordinates, so the menu opens at the click.
                    ObjMenu.Show(dgvreport, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Shared by both context menus. It opens the current cell's row, which was set before a
        /// right-click menu was shown.
        /// </summary>
        private void openreport_Click(object sender, EventArgs e)
        {
            btn_open_Click(sender, e);
        }
    }
}

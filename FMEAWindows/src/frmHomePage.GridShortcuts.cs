/*
 * Gives the home page's document grids mouse and keyboard shortcuts that reuse the existing Open,
 * Delete and report handlers. Double-clicking a row in dgv_PFMEAcp, dgv_PFMEAFTA or dgv_PFMEAETA
 * looks up the document's id by its name in the Access or SQL store chosen in settings. It then
 * either maximizes an MDI child already showing that id or opens a new one. Enter on a grid runs
 * that grid's Open handler, while the Apps key or a right-click over a data cell builds a fresh
 * context menu whose items forward to the same handlers. A custom sort compares one column of
 * dgvFMEA as dates.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FMEAWindows
{
    public partial class frmHomePage : Form
    {
        /// <summary>
        /// Opens the double-clicked control plan row, or brings forward the window that already
        /// shows it. Any failure along the way ends in an error message box and does not reach the
        /// grid.
        /// </summary>
        private void dgv_PFMEAcp_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex is -1 for a double-click on the column header row, which opens nothing.
                if (e.RowIndex != -1)
                {
                    // Only the in-memory settings value changes here; nothing in this handler
                    // saves the settings.
                    Properties.Settings.Default.cnt = 1;
                    // The form is built before the duplicate check because its Tag carries the id
                    // that the check compares. When a match is found, this instance is dropped
                    // without being shown.
                    frmControlPlan cpf = new frmControlPlan(IscloudLogin);

                    // The row's name goes into a static field of frmControlPlan, so it is shared
                    // by every instance rather than passed to this one.
                    FMEAWindows.frmControlPlan.controlplan_num = dgv_PFMEAcp.Rows[e.RowIndex].Cells["toolname"].Value.ToString();

                    // The id comes from whichever store the Database setting names, and the result
                    // is stored in Tag. The name is first passed through
                    // ReplaceSingleQuotes_Underscore. With any other setting value, Tag stays
                    // unset.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        cpf.Tag = con.getCPID(ReplaceSingleQuotes_Underscore(dgv_PFMEAcp.Rows[e.RowIndex].Cells["toolname"].Value.ToString()));
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        cpf.Tag = sqlcon.getCPID(ReplaceSingleQuotes_Underscore(dgv_PFMEAcp.Rows[e.RowIndex].Cells["toolname"].Value.ToString()));

                    // Only children of this form's MDI parent are searched, matched first by form
                    // Name and then by id.
                    Form[] ChildFrmList = MdiParent.MdiChildren;
                    foreach (Form item in ChildFrmList)
                    {
                        if (item.Name == "frmControlPlan")
                        {
                            // Both Tags are converted to int before comparing, so a string id and
                            // an int id of the same value match: "12" and 12 both give 12. A Tag
                            // that cannot convert throws and ends in the message box.
                            if (Convert.ToInt32(cpf.Tag.ToString()) == Convert.ToInt32(item.Tag.ToString()))
                            {
                                // The existing window is maximized and the handler returns, so
                                // this path never opens a second window for the same id.
                                item.WindowState = FormWindowState.Maximized;
                                return;
                            }
                        }
                    }

                    // The new form takes whatever form is active as its MDI parent. That is not
                    // necessarily this form's MdiParent, which was the one searched above.
                    cpf.MdiParent = System.Windows.Forms.Form.ActiveForm;
                    cpf.Show();
                }
            }
            catch (Exception Exp)
            {
                // Shows only the exception's message, so the exception type and stack are not
                // shown to the user.
                MessageBox.Show(Exp.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same flow as the control plan double-click, for dgv_PFMEAFTA. The name goes to a static
        /// field, the id comes from Read_FEBMaster, and a matching open window is reused; otherwise
        /// a new MDI child opens.
        /// </summary>
        private void dgv_PFMEAFTA_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    Properties.Settings.Default.cnt = 1;
                    frmFTA fp = new frmFTA(IscloudLogin);
                    FMEAWindows.frmFTA.FTAName = dgv_PFMEAFTA.Rows[e.RowIndex].Cells["toolname"].Value.ToString();
                    // DocType 1 is what this handler passes to Read_FEBMaster; the ETA handler
                    // passes 2 to the same call.
                    int DocType = 1; 
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        fp.Tag = con.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAFTA.Rows[e.RowIndex].Cells["toolname"].Value.ToString()), DocType);
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        fp.Tag = sqlcon.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAFTA.Rows[e.RowIndex].Cells["toolname"].Value.ToString()), DocType);

                    // An open frmFTA whose Tag converts to the same int is maximized, and the
                    // handler returns before the flag below is set.
                    Form[] ChildFrmList = MdiParent.MdiChildren;
                    foreach (Form item in ChildFrmList)
                    {
                        if (item.Name == "frmFTA")
                        {
                            if (Convert.ToInt32(fp.Tag.ToString()) == Convert.ToInt32(item.Tag.ToString()))
                            {
                                item.WindowState = FormWindowState.Maximized;
                                return;
                            }
                        }
                    }

                    fp.MdiParent = System.Windows.Forms.Form.ActiveForm;
                    fp.Show();
                    // MDIFmea.openfileflag is set only after a new window has been shown, never on
                    // the reuse path.
                    MDIFmea.openfileflag = true;
                }
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ETA counterpart of the FTA double-click. It differs only in the form type, its static
        /// ETAName field and the DocType value.
        /// </summary>
        private void dgv_PFMEAETA_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    Properties.Settings.Default.cnt = 1;
                    frmETA ep = new frmETA(IscloudLogin);
                    FMEAWindows.frmETA.ETAName = dgv_PFMEAETA.Rows[e.RowIndex].Cells["toolname"].Value.ToString();
                    // 2 selects the ETA variant of the shared Read_FEBMaster lookup, against the 1
                    // used for FTA.
                    int DocType = 2; 
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        ep.Tag = con.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAETA.Rows[e.RowIndex].Cells["toolname"].Value.ToString()), DocType);
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        ep.Tag = sqlcon.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAETA.Rows[e.RowIndex].Cells["toolname"].Value.ToString()), DocType);

                    Form[] ChildFrmList = MdiParent.MdiChildren;
                    foreach (Form item in ChildFrmList)
                    {
                        if (item.Name == "frmETA")
                        {
                            if (Convert.ToInt32(ep.Tag.ToString()) == Convert.ToInt32(item.Tag.ToString()))
                            {
                                item.WindowState = FormWindowState.Maximized;
                                return;
                            }
                        }
                    }

                    ep.MdiParent = System.Windows.Forms.Form.ActiveForm;
                    ep.Show();
                    // As with FTA, the flag is raised only when a new window has opened.
                    MDIFmea.openfileflag = true;
                }
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the search form modally. ShowDialog blocks this form until the search form closes,
        /// and nothing is read back from it.
        /// </summary>
        private void btn_Dbsearch_Click(object sender, EventArgs e)
        {
            frmDBSearch fdb = new frmDBSearch(IscloudLogin);
            fdb.ShowDialog();
        }

        private void dgvFMEA_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the selected analysis through the same handler as the Open button. The
            // context-menu check below runs as well, though Enter and the Apps key can never both match
            // one key event.
            if (e.KeyCode == Keys.Return) { rbtn_openeditfmea_Click(sender, e); }

            // Keys.Apps is the Windows context-menu key; it builds the same menu a
            // right-click would, placed by the current cell since there is no mouse position.
            if (e.KeyCode == Keys.Apps && dgvFMEA.CurrentCell != null)
            {
                // A new strip is built on each key press, so its own items and handlers start
                // fresh every time. Only deletefmea is carried from one menu to the next.
                ContextMenuStrip strip = new ContextMenuStrip();
                // Images are fetched by resource name; a name not found gives null, and the item
                // then shows text only.
                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(openfmea_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                // This keyboard SpreadSheetView entry is clickable and goes to the table view. The
                // right-click entry with the same title only holds report subitems.
                ToolStripMenuItem item6 = new ToolStripMenuItem("SpreadSheetView", img);
                item6.Click += new EventHandler(spreadsheetview_Click);

                // deletefmea is one item reused by every menu, so its handler is removed before
                // being added again. However often the menu is shown, the handler stays attached
                // once: three Apps presses still give one delete per click. Removing a handler
                // that is not attached does nothing.
                deletefmea.Click -= new EventHandler(deletefmea_Click);
                deletefmea.Click += new EventHandler(deletefmea_Click);

                // With cutOverflow true, the rectangle is only the visible part of the current
                // cell, in grid client coordinates, which is what Show below expects relative to
                // dgvFMEA.
                Rectangle rect = this.dgvFMEA.GetCellDisplayRectangle(dgvFMEA.CurrentCell.ColumnIndex, dgvFMEA.CurrentCell.RowIndex, true);
                // The 10 pixel offset opens the menu just inside the cell rather than on its
                // top-left corner.
                rect.X = rect.X + 10;
                rect.Y = rect.Y + 10;

                strip.Items.Add(item1);
                // Adding the reused item to this new strip takes it from whichever strip held it
                // before, since a ToolStripItem has one owner at a time.
                strip.Items.Add(deletefmea);
                strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(item6);
                strip.Show(dgvFMEA, new Point(rect.X, rect.Y));
            }
        }

        private void dgv_DFMEApdiag_KeyDown(object sender, KeyEventArgs e)
        {
            // Each grid's Enter key goes to its own Open button handler, and the Apps key shows a
            // per-grid Open/Delete menu at the current cell, as for the analyses grid.
            if (e.KeyCode == Keys.Return) btn_OpenExistingPDiagram_Click(sender, e);

            // CurrentCell is null when the grid has no current cell, for example when it is empty,
            // and then no menu opens.
            if (e.KeyCode == Keys.Apps && dgv_DFMEApdiag.CurrentCell != null)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(openpdiag_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletepdiag_Click);

                // The menu is placed 10 pixels inside the visible part of the current cell, as on
                // dgvFMEA.
                Rectangle rect = this.dgv_DFMEApdiag.GetCellDisplayRectangle(dgv_DFMEApdiag.CurrentCell.ColumnIndex, dgv_DFMEApdiag.CurrentCell.RowIndex, true);
                rect.X = rect.X + 10;
                rect.Y = rect.Y + 10;

                strip.Items.Add(item1);
                strip.Items.Add(item6);

                strip.Show(dgv_DFMEApdiag, new Point(rect.X, rect.Y));
            }
        }

        /// <summary>
        /// Enter goes to btn_OpenFTA_Click, and Apps shows Open and Delete at the current cell.
        /// Both items forward through the same wrappers the right-click menu of dgv_DFMEAFTA uses.
        /// </summary>
        private void dgv_DFMEAFTA_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) btn_OpenFTA_Click(sender, e);

            if (e.KeyCode == Keys.Apps && dgv_DFMEAFTA.CurrentCell != null)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(opendfta_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletedfta_Click);

                Rectangle rect = this.dgv_DFMEAFTA.GetCellDisplayRectangle(dgv_DFMEAFTA.CurrentCell.ColumnIndex, dgv_DFMEAFTA.CurrentCell.RowIndex, true);
                rect.X = rect.X + 10;
                rect.Y = rect.Y + 10;

                strip.Items.Add(item1);
                strip.Items.Add(item6);

                strip.Show(dgv_DFMEAFTA, new Point(rect.X, rect.Y));
            }
        }

        /// <summary>
        /// Same pattern for dgv_DFMEAETA, forwarding to btn_OpenETA_Click and the deletedeta_Click
        /// wrapper.
        /// </summary>
        private void dgv_DFMEAETA_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) btn_OpenETA_Click(sender, e);

            if (e.KeyCode == Keys.Apps && dgv_DFMEAETA.CurrentCell != null)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(opendeta_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletedeta_Click);

                Rectangle rect = this.dgv_DFMEAETA.GetCellDisplayRectangle(dgv_DFMEAETA.CurrentCell.ColumnIndex, dgv_DFMEAETA.CurrentCell.RowIndex, true);
                rect.X = rect.X + 10;
                rect.Y = rect.Y + 10;

                strip.Items.Add(item1);
                strip.Items.Add(item6);

                strip.Show(dgv_DFMEAETA, new Point(rect.X, rect.Y));
            }
        }

        /// <summary>
        /// Same pattern for dgv_PFMEApfc, with btn_OpenPFC_Click for Enter and the openpfc_Click
        /// and deletepfc_Click wrappers for the menu.
        /// </summary>
        private void dgv_PFMEApfc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) btn_OpenPFC_Click(sender, e);

            if (e.KeyCode == Keys.Apps && dgv_PFMEApfc.CurrentCell != null)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(openpfc_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletepfc_Click);

                Rectangle rect = this.dgv_PFMEApfc.GetCellDisplayRectangle(dgv_PFMEApfc.CurrentCell.ColumnIndex, dgv_PFMEApfc.CurrentCell.RowIndex, true);
                rect.X = rect.X + 10;
                rect.Y = rect.Y + 10;

                strip.Items.Add(item1);
                strip.Items.Add(item6);

                strip.Show(dgv_PFMEApfc, new Point(rect.X, rect.Y));
            }
        }

        /// <summary>
        /// Enter goes to btn_OpenCP_Click, not to the double-click handler above, which does its
        /// own lookup. The menu items forward to opencp_Click and deletecp_Click.
        /// </summary>
        private void dgv_PFMEAcp_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) btn_OpenCP_Click(sender, e);

            if (e.KeyCode == Keys.Apps && dgv_PFMEAcp.CurrentCell != null)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(opencp_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletecp_Click);

                Rectangle rect = this.dgv_PFMEAcp.GetCellDisplayRectangle(dgv_PFMEAcp.CurrentCell.ColumnIndex, dgv_PFMEAcp.CurrentCell.RowIndex, true);
                rect.X = rect.X + 10;
                rect.Y = rect.Y + 10;

                strip.Items.Add(item1);
                strip.Items.Add(item6);

                strip.Show(dgv_PFMEAcp, new Point(rect.X, rect.Y));
            }
        }

        /// <summary>
        /// Enter calls btn_OpenFTAP_Click, a different path from the double-click handler above,
        /// which builds frmFTA itself.
        /// </summary>
        private void dgv_PFMEAFTA_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) btn_OpenFTAP_Click(sender, e);

            if (e.KeyCode == Keys.Apps && dgv_PFMEAFTA.CurrentCell != null)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(openpfta_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletepfta_Click);

                Rectangle rect = this.dgv_PFMEAFTA.GetCellDisplayRectangle(dgv_PFMEAFTA.CurrentCell.ColumnIndex, dgv_PFMEAFTA.CurrentCell.RowIndex, true);
                rect.X = rect.X + 10;
                rect.Y = rect.Y + 10;

                strip.Items.Add(item1);
                strip.Items.Add(item6);

                strip.Show(dgv_PFMEAFTA, new Point(rect.X, rect.Y));
            }
        }

        /// <summary>
        /// Enter calls btn_OpenETAP_Click; the menu items forward to openpeta_Click and
        /// deletepeta_Click.
        /// </summary>
        private void dgv_PFMEAETA_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) btn_OpenETAP_Click(sender, e);

            if (e.KeyCode == Keys.Apps && dgv_PFMEAETA.CurrentCell != null)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(openpeta_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletepeta_Click);

                Rectangle rect = this.dgv_PFMEAETA.GetCellDisplayRectangle(dgv_PFMEAETA.CurrentCell.ColumnIndex, dgv_PFMEAETA.CurrentCell.RowIndex, true);
                rect.X = rect.X + 10;
                rect.Y = rect.Y + 10;

                strip.Items.Add(item1);
                strip.Items.Add(item6);

                strip.Show(dgv_PFMEAETA, new Point(rect.X, rect.Y));
            }
        }


        /// <summary>
        /// Sorts column index 5 of dgvFMEA by parsed date and time instead of by text; every other
        /// column keeps the grid's own comparison.
        /// </summary>
        private void dgvFMEA_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            try
            {
                // The check is by position, so moving or inserting a column changes which column
                // is sorted as a date.
                if (e.Column.Index == 5)
                {
                    // Each value is parsed with the current culture. When CellValue1 parses to a
                    // later moment than CellValue2 the result is 1, earlier gives -1, and equal
                    // gives 0.
                    if (DateTime.Parse(e.CellValue1.ToString()) > DateTime.Parse(e.CellValue2.ToString()))
                        e.SortResult = 1;
                    else if (DateTime.Parse(e.CellValue1.ToString()) < DateTime.Parse(e.CellValue2.ToString()))
                        e.SortResult = -1;
                    else
                        e.SortResult = 0;
                    // Handled tells the grid to use SortResult. If parsing throws, as on an empty
                    // or null cell, this line is skipped, and the empty catch leaves the grid's
                    // default comparison for that pair.
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A right-click over a data cell of dgvFMEA shows Open, the reused Delete item, a
        /// separator and a SpreadSheetView submenu holding two report entries.
        /// </summary>
        private void dgvFMEA_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // As with the keyboard menu, the strip and its items are created anew on every
                // right-click.
                ContextMenuStrip strip = new ContextMenuStrip();

                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(openfmea_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");

                Image img1 = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                // This entry gets no Click handler of its own; it only opens the two report
                // subitems added below.
                ToolStripMenuItem item7 = new ToolStripMenuItem("SpreadSheetView", img1);


                // Same remove-then-add step as in the key handler, so repeated right-clicks leave
                // deletefmea_Click attached once.
                deletefmea.Click -= new EventHandler(deletefmea_Click);
                deletefmea.Click += new EventHandler(deletefmea_Click);

                ToolStripMenuItem[] dynamicItem = new ToolStripMenuItem[2];
                // count starts at 3 and is post-incremented, so item 0 gets the text "A3" and item
                // 1 gets "A4". Their Names are dynamicItem0 and dynamicItem1.
                int count = 3;
                for (var i = 0; i < dynamicItem.Length; i++)
                    dynamicItem[i] = new ToolStripMenuItem() { Name = "dynamicItem" + i, Tag = "specialDataHere", Text = "A" + (count++) };

                item7.DropDownItems.AddRange(dynamicItem);

                // Indexes 0 and 1 are in range because exactly two items were just added.
                item7.DropDownItems[0].BackColor = Color.Transparent;
                item7.DropDownItems[1].BackColor = Color.Transparent;

                item7.DropDownItems[0].Image = Properties.Resources.edit;
                item7.DropDownItems[1].Image = Properties.Resources.edit;

                // A3 and A4 go to separate handlers, which decide which report flag is set.
                item7.DropDownItems[0].Click += new EventHandler(A3_click);
                item7.DropDownItems[1].Click += new EventHandler(A4_click);

                // HitTest takes client coordinates, which MouseEventArgs already gives for this
                // grid.
                DataGridView.HitTestInfo hit = dgvFMEA.HitTest(e.X, e.Y);
                if (hit.RowIndex != -1 && hit.ColumnIndex != -1)
                {
                    // Making the clicked cell current (which selects its row alone) makes the Open,
                    // Delete and report commands act on the row under the mouse, not on whatever row
                    // was current before.
                    dgvFMEA.CurrentCell = dgvFMEA.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
                    // The menu is filled and shown only on this branch; a right-click on a header
                    // or an empty area shows nothing.
                    strip.Items.Add(item1);
                    strip.Items.Add(deletefmea);
                    strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(item7);
                    // Shown at the mouse position relative to the grid, unlike the keyboard menu,
                    // which is placed by the current cell.
                    strip.Show(dgvFMEA, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Runs the report with flagA3 set and flagA4 cleared. Clearing the other flag means only
        /// one flag is true when btnReport_Click reads them, even right after an A4 run.
        /// </summary>
        private void A3_click(object sender, EventArgs e) {
            flagA4 = false;
            flagA3 = true;
            btnReport_Click(sender, e);
        }
        /// <summary>
        /// Mirror of A3_click: flagA3 is cleared and flagA4 set before the same report handler
        /// runs.
        /// </summary>
        private void A4_click(object sender, EventArgs e) {
            flagA3 = false;
            flagA4 = true;
            btnReport_Click(sender, e);
        }
        
        /// <summary>
        /// This wrapper and the two below pass the menu item as sender, with the same event args,
        /// to the ribbon handlers.
        /// </summary>
        private void spreadsheetview_Click(object sender, EventArgs e)
        {
            rbtn_TableView_Click(sender, e);
        }

        /// <summary>
        /// Attached to the reused deletefmea item each time a menu is built on dgvFMEA.
        /// </summary>
        private void deletefmea_Click(object sender, EventArgs e)
        {
            rbtn_deletefmea_Click(sender, e);
        }

        /// <summary>
        /// Used by the Open item of both the Apps-key and the right-click menu of dgvFMEA.
        /// </summary>
        private void openfmea_Click(object sender, EventArgs e)
        {
            rbtn_openeditfmea_Click(sender, e);
        }

        /// <summary>
        /// Right-click on a diagram row: the row is made current first, then the menu shows at the
        /// mouse, so Open and Delete act on the clicked row.
        /// </summary>
        private void dgv_DFMEApdiag_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip strip = new ContextMenuStrip();

                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(openpdiag_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletepdiag_Click);

                // A click outside any data cell gives -1 for the row or column, and then no menu
                // is shown.
                DataGridView.HitTestInfo hit = dgv_DFMEApdiag.HitTest(e.X, e.Y);
                if (hit.RowIndex != -1 && hit.ColumnIndex != -1)
                {
                    dgv_DFMEApdiag.CurrentCell = dgv_DFMEApdiag.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
                    strip.Items.Add(item1);
                    strip.Items.Add(item6);
                    strip.Show(dgv_DFMEApdiag, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Delete target for both the Apps-key and the right-click menu of dgv_DFMEApdiag.
        /// </summary>
        private void deletepdiag_Click(object sender, EventArgs e)
        {
            btn_deleteDFMEApdiag_Click(sender, e);
        }

        /// <summary>
        /// Open target shared by both menus of dgv_DFMEApdiag; Enter calls the same button handler
        /// directly.
        /// </summary>
        private void openpdiag_Click(object sender, EventArgs e)
        {
            btn_OpenExistingPDiagram_Click(sender, e);
        }

        /// <summary>
        /// Same steps as on dgv_DFMEApdiag: the clicked cell becomes current, then Open and Delete
        /// are shown at the mouse.
        /// </summary>
        private void dgv_DFMEAFTA_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip strip = new ContextMenuStrip();

                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(opendfta_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletedfta_Click);

                // Header or empty-area clicks give -1 and open no menu.
                DataGridView.HitTestInfo hit = dgv_DFMEAFTA.HitTest(e.X, e.Y);
                if (hit.RowIndex != -1 && hit.ColumnIndex != -1)
                {
                    dgv_DFMEAFTA.CurrentCell = dgv_DFMEAFTA.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
                    strip.Items.Add(item1);
                    strip.Items.Add(item6);
                    strip.Show(dgv_DFMEAFTA, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Shared by the keyboard and mouse menus of dgv_DFMEAFTA.
        /// </summary>
        private void deletedfta_Click(object sender, EventArgs e)
        {
            btn_DeleteDFMEAFTA_Click(sender, e);
        }

        /// <summary>
        /// Open target for both menus of dgv_DFMEAFTA.
        /// </summary>
        private void opendfta_Click(object sender, EventArgs e)
        {

            btn_OpenFTA_Click(sender, e);
        }

        /// <summary>
        /// Right-click menu for dgv_DFMEAETA, with the same steps as dgv_DFMEAFTA above.
        /// </summary>
        private void dgv_DFMEAETA_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip strip = new ContextMenuStrip();

                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(opendeta_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletedeta_Click);

                DataGridView.HitTestInfo hit = dgv_DFMEAETA.HitTest(e.X, e.Y);
                if (hit.RowIndex != -1 && hit.ColumnIndex != -1)
                {
                    // The row under the mouse becomes current before the menu shows, so Open and
                    // Delete act on that row.
                    dgv_DFMEAETA.CurrentCell = dgv_DFMEAETA.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
                    strip.Items.Add(item1);
                    strip.Items.Add(item6);
                    strip.Show(dgv_DFMEAETA, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Shared by the Apps-key and right-click menus of dgv_DFMEAETA.
        /// </summary>
        private void deletedeta_Click(object sender, EventArgs e)
        {
            btn_DeleteDFMEAETA_Click(sender, e);
        }

        /// <summary>
        /// Open target for both menus of dgv_DFMEAETA, the same handler Enter calls.
        /// </summary>
        private void opendeta_Click(object sender, EventArgs e)
        {

            btn_OpenETA_Click(sender, e);
        }

        /// <summary>
        /// Right-click menu for dgv_PFMEApfc, following the same hit-test, select, then show order.
        /// </summary>
        private void dgv_PFMEApfc_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip strip = new ContextMenuStrip();

                Image img = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem item1 = new ToolStripMenuItem("Open", img);
                item1.Click += new EventHandler(openpfc_Click);

                img = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem item6 = new ToolStripMenuItem("Delete", img);
                item6.Click += new EventHandler(deletepfc_Click);

                DataGridView.HitTestInfo hit = dgv_PFMEApfc.HitTest(e.X, e.Y);
                if (hit.RowIndex != -1 && hit.ColumnIndex != -1)
                {
                    // Selecting the hit cell first makes Open and Delete act on the clicked row
                    // rather than on the previously current one.
                    dgv_PFMEApfc.CurrentCell = dgv_PFMEApfc.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
                    strip.Items.Add(item1);
                    strip.Items.Add(item6);
                    strip.Show(dgv_PFMEApfc, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Delete target for both menus of dgv_PFMEApfc.
        /// </summary>
        private void deletepfc_Click(object sender, EventArgs e)
        {
            btn_DeletePFMEAPFC_Click(sender, e);
        }

        /// <summary>
        /// Open target for both menus of dgv_PFMEApfc, the same handler Enter calls.
        /// </summary>
        private void openpfc_Click(object sender, EventArgs e)
        {

            btn_OpenPFC_Click(sender, e);
        }

    }
}

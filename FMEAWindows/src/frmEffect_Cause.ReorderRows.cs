/*
 * Handles row reordering, right-click menus and small forwarding handlers for the form's effect
 * and cause/action grids. Effect rows form a flat list: a move swaps one row with its neighbour,
 * then every row's display order is rewritten to match its grid position. The writes go through
 * the Access or the SQL command source, chosen by the string in Settings.Default.Database. The
 * cause/action grid mixes cause rows (CauseDescription set) with the action rows beneath them
 * (CauseDescription null). A cause moves as a block together with its actions, while an action
 * only moves inside its cause's block. Context-menu items forward to the toolbar and button
 * handlers, so both entry points share one implementation; the file also releases the edit lock,
 * builds AI suggestion prompts and disposes the designer components.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    public partial class frmEffect_Cause : Form
    {
        /// <summary>
        /// Forwards to the toolbar move-down handler, so this entry point and the context menu
        /// share the same reorder and persistence logic.
        /// </summary>
        private void movedown_effect_Click(object sender, EventArgs e)
        {
            tsb_movedowneffect_Click(sender, e);
        }

        /// <summary>
        /// Forwards to the toolbar move-up handler in the same way.
        /// </summary>
        private void moveup_effect_Click(object sender, EventArgs e)
        {
            tsb_moveupeffect_Click(sender, e);
        }

        /// <summary>
        /// Deletes the lock for the record whose id is held in the form's Tag, using the backend
        /// the settings name; any Database value other than the two matched below does nothing.
        /// </summary>
        public void removemasterentry()
        {
            // Read only: the lock is the editor's.
            if (Settings.Default.chkvieworeditclick)
                return;
            // Passed as the second deletelock argument; it is always 0 here.
            var veff = 0;
            // Tag must hold integer text. A null Tag or non-numeric text throws here, before any
            // command is built.
            var num = Convert.ToInt32(Tag.ToString());
            // Database is compared as an exact string, so only "AccessDB" and "SqlDB" reach a
            // backend.
            if (Settings.Default.Database == "AccessDB")
            {
                var updateLockCommand = con.deletelock(num, veff);
                updateLockCommand.ExecuteNonQuery();
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                var updateLockCommand2 = sqlcon.deletelock(num, veff);
                updateLockCommand2.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds a fresh menu on each right-click. View-only users get no menu. The items are
        /// created before the hit test, but the menu is shown only when the click lands on a data
        /// row, since RowIndex -1 means a header or empty space.
        /// </summary>
        private void dgvEffect_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (!Settings.Default.PriviViewOnly)
                {
                    var contextMenuStrip = new ContextMenuStrip();
                    var image = (Image)Resources.ResourceManager.GetObject("addDocument");
                    var toolStripMenuItem = new ToolStripMenuItem("Add Effect", image);
                    toolStripMenuItem.Click += new EventHandler(addeffect_Click);
                    image = (Image)Resources.ResourceManager.GetObject("edit");
                    var toolStripMenuItem2 = new ToolStripMenuItem("Edit Effect", image);
                    toolStripMenuItem2.Click += new EventHandler(editeffect_Click);
                    image = (Image)Resources.ResourceManager.GetObject("deleteDocument");
                    var toolStripMenuItem3 = new ToolStripMenuItem("Delete Effect", image);
                    toolStripMenuItem3.Click += new EventHandler(deleteeffect_Click);
                    // The move icons are taken from positions 11 and 12 of the tree image list, so
                    // that list must hold at least 13 images or indexing throws.
                    image = imglstTree.Images[11];
                    var toolStripMenuItem4 = new ToolStripMenuItem("Move Up", image);
                    toolStripMenuItem4.Click += new EventHandler(moveup_Click);
                    image = imglstTree.Images[12];
                    var toolStripMenuItem5 = new ToolStripMenuItem("Move Down", image);
                    toolStripMenuItem5.Click += new EventHandler(movedown_Click);
                    var hitTestInfo = dgvEffect.HitTest(e.X, e.Y);
                    if (hitTestInfo.RowIndex != -1)
                    {
                        // Math.Max maps a row-header click (ColumnIndex -1) to column 0. Only the
                        // cell's selection changes, not CurrentCell. The move handlers read
                        // SelectedCells[0], so this selection is what they act on.
                        dgvEffect.Rows[hitTestInfo.RowIndex].Cells[Math.Max(hitTestInfo.ColumnIndex, 0)].Selected = true;
                        contextMenuStrip.Items.Add(toolStripMenuItem);
                        contextMenuStrip.Items.Add(new ToolStripSeparator());
                        contextMenuStrip.Items.Add(toolStripMenuItem2);
                        contextMenuStrip.Items.Add(toolStripMenuItem3);
                        contextMenuStrip.Items.Add(new ToolStripSeparator());
                        contextMenuStrip.Items.Add(toolStripMenuItem4);
                        contextMenuStrip.Items.Add(toolStripMenuItem5);
                        contextMenuStrip.Show(dgvEffect, new Point(e.X, e.Y));
                    }
                }
            }
        }

        /// <summary>
        /// These wrappers let the context-menu items reuse the toolbar handlers with the same
        /// sender and event arguments.
        /// </summary>
        private void movedown_Click(object sender, EventArgs e)
        {
            tsb_movedowneffect_Click(sender, e);
        }

        private void moveup_Click(object sender, EventArgs e)
        {
            tsb_moveupeffect_Click(sender, e);
        }

        private void deleteeffect_Click(object sender, EventArgs e)
        {
            tsbtnDeleteEffect_Click(sender, e);
        }

        private void editeffect_Click(object sender, EventArgs e)
        {
            tsbtnEditEffect_Click(sender, e);
        }

        private void addeffect_Click(object sender, EventArgs e)
        {
            tsbtnAddEffect_Click(sender, e);
        }

        /// <summary>
        /// Follows the same pattern as the effect grid, but the items shown depend on whether the
        /// clicked row is a cause row or an action row.
        /// </summary>
        private void dgvCauseAction_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (!Settings.Default.PriviViewOnly)
                {
                    var contextMenuStrip = new ContextMenuStrip();
                    var image = (Image)Resources.ResourceManager.GetObject("addDocument");
                    var toolStripMenuItem = new ToolStripMenuItem("Add Cause", image);
                    toolStripMenuItem.Click += new EventHandler(addcause_Click);
                    image = (Image)Resources.ResourceManager.GetObject("edit");
                    var toolStripMenuItem2 = new ToolStripMenuItem("Edit Cause", image);
                    toolStripMenuItem2.Click += new EventHandler(editcause_Click);
                    image = (Image)Resources.ResourceManager.GetObject("deleteDocument");
                    var toolStripMenuItem3 = new ToolStripMenuItem("Delete Cause", image);
                    toolStripMenuItem3.Click += new EventHandler(deletecause_Click);
                    image = (Image)Resources.ResourceManager.GetObject("addDocument");
                    var toolStripMenuItem4 = new ToolStripMenuItem("Add Action", image);
                    toolStripMenuItem4.Click += new EventHandler(addaction_Click);
                    image = (Image)Resources.ResourceManager.GetObject("edit");
                    var toolStripMenuItem5 = new ToolStripMenuItem("Edit Action", image);
                    toolStripMenuItem5.Click += new EventHandler(editaction_Click);
                    image = (Image)Resources.ResourceManager.GetObject("deleteDocument");
                    var toolStripMenuItem6 = new ToolStripMenuItem("Delete Action", image);
                    toolStripMenuItem6.Click += new EventHandler(deleteaction_Click);
                    image = imglstTree.Images[11];
                    var toolStripMenuItem7 = new ToolStripMenuItem("Move Up", image);
                    toolStripMenuItem7.Click += new EventHandler(moveupcause_Click);
                    image = imglstTree.Images[12];
                    var toolStripMenuItem8 = new ToolStripMenuItem("Move Down", image);
                    toolStripMenuItem8.Click += new EventHandler(movedowncause_Click);
                    var hitTestInfo = dgvCauseAction.HitTest(e.X, e.Y);
                    if (hitTestInfo.RowIndex != -1)
                    {
                        // CurrentCell is set first because CurrentRow, read just below, follows
                        // the current cell. Without this step the check would test whichever row
                        // was current before the click.
                        dgvCauseAction.CurrentCell = dgvCauseAction.Rows[hitTestInfo.RowIndex].Cells[Math.Max(hitTestInfo.ColumnIndex, 0)];
                        dgvCauseAction.Rows[hitTestInfo.RowIndex].Cells[Math.Max(hitTestInfo.ColumnIndex, 0)].Selected = true;

                        // A non-null value in column 1 gets the cause menu: cause add, edit and
                        // delete plus Add Action. Otherwise the action menu is shown: Add Action
                        // with action edit and delete. Both menus end with Move Up and Move Down.
                        if (dgvCauseAction.CurrentRow.Cells[1].Value != null)
                        {
                            contextMenuStrip.Items.Add(toolStripMenuItem);
                            contextMenuStrip.Items.Add(new ToolStripSeparator());
                            contextMenuStrip.Items.Add(toolStripMenuItem2);
                            contextMenuStrip.Items.Add(toolStripMenuItem3);
                            contextMenuStrip.Items.Add(new ToolStripSeparator());
                            contextMenuStrip.Items.Add(toolStripMenuItem4);
                            contextMenuStrip.Items.Add(new ToolStripSeparator());
                            contextMenuStrip.Items.Add(toolStripMenuItem7);
                            contextMenuStrip.Items.Add(toolStripMenuItem8);
                        }
                        else
                        {
                            contextMenuStrip.Items.Add(toolStripMenuItem4);
                            contextMenuStrip.Items.Add(new ToolStripSeparator());
                            contextMenuStrip.Items.Add(toolStripMenuItem5);
                            contextMenuStrip.Items.Add(toolStripMenuItem6);
                            contextMenuStrip.Items.Add(new ToolStripSeparator());
                            contextMenuStrip.Items.Add(toolStripMenuItem7);
                            contextMenuStrip.Items.Add(toolStripMenuItem8);
                        }
                        contextMenuStrip.Show(dgvCauseAction, new Point(e.X, e.Y));
                    }
                }
            }
        }

        /// <summary>
        /// Each of these wrappers forwards a context-menu click to the matching toolbar handler for
        /// causes or actions.
        /// </summary>
        private void movedowncause_Click(object sender, EventArgs e)
        {
            tsb_movedowncause_Click(sender, e);
        }

        private void moveupcause_Click(object sender, EventArgs e)
        {
            tsb_moveupcause_Click(sender, e);
        }

        private void deleteaction_Click(object sender, EventArgs e)
        {
            tsbtnDeleteAction_Click(sender, e);
        }

        private void editaction_Click(object sender, EventArgs e)
        {
            tsbtnEditAction_Click(sender, e);
        }

        private void addaction_Click(object sender, EventArgs e)
        {
            tsbtnAddAction_Click(sender, e);
        }

        private void deletecause_Click(object sender, EventArgs e)
        {
            tsbtnDeleteCause_Click(sender, e);
        }

        private void editcause_Click(object sender, EventArgs e)
        {
            tsbtnEditCause_Click(sender, e);
        }

        private void addcause_Click(object sender, EventArgs e)
        {
            tsbtnAddCause_Click(sender, e);
        }

        /// <summary>
        /// Moves the effect row holding the first selected cell up one place, then renumbers every
        /// effect. Example: with rows [A, B, C] and C selected at index 2, C is removed and
        /// inserted at 1, giving [A, C, B]. A, C and B are then written with orders 0, 1 and 2, and
        /// row 1 is selected.
        /// </summary>
        private void tsb_moveupeffect_Click(object sender, EventArgs e)
        {
            // Any exception ends the method silently, including the one from SelectedCells[0] when
            // nothing is selected. The empty catch does not undo a grid move or any updates
            // already written.
            try
            {
                // count is read before the move. Remove-then-insert leaves the row count
                // unchanged, so count still bounds the loop below.
                var count = dgvEffect.Rows.Count;
                var index = dgvEffect.SelectedCells[0].OwningRow.Index;
                // The top row cannot move up, so the method returns with no change.
                if (index == 0)
                {
                    return;
                }
                var rows = dgvEffect.Rows;
                var dataGridViewRow = rows[index];
                rows.Remove(dataGridViewRow);
                rows.Insert(index - 1, dataGridViewRow);
                dgvEffect.ClearSelection();
                // Every row is rewritten, not just the two that swapped, so the stored orders
                // become 0 to count-1 with no gaps.
                for (var i = 0; i < count; i = i + 1)
                {
                    // The command receives the FMID, the description after
                    // ReplaceSingleQuotes_Underscore, and the new order. A null EffectDescription
                    // cell throws here.
                    var description = ReplaceSingleQuotes_Underscore(dgvEffect.Rows[i].Cells["EffectDescription"].Value.ToString());
                    if (Settings.Default.Database == "AccessDB")
                    {
                        var updateEffectCommand = con.updateeffectDisplayOrder(Convert.ToInt32(Settings.Default.FMID.ToString()), description, i);
                        updateEffectCommand.ExecuteNonQuery();
                        // The connection is closed after each row, so each update runs on its own.
                        // A failure partway leaves the earlier rows renumbered.
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        var updateEffectCommand2 = sqlcon.updateeffectDisplayOrder(Convert.ToInt32(Settings.Default.FMID.ToString()), description, i);
                        updateEffectCommand2.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
                // ClearSelection ran above, so the moved row ends up as the only selected row.
                dgvEffect.Rows[index - 1].Selected = true;
                dgvEffect.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors move up. Example: with [A, B, C] and A selected at index 0, A is removed,
        /// leaving [B, C], and inserted at 1, giving [B, A, C]. Orders 0, 1 and 2 go to B, A and C,
        /// and row 1 is selected.
        /// </summary>
        private void tsb_movedowneffect_Click(object sender, EventArgs e)
        {
            try
            {
                var count = dgvEffect.Rows.Count;
                var index = dgvEffect.SelectedCells[0].OwningRow.Index;
                // The last row cannot move down. The check uses count - 1 from before any change.
                if (index == count - 1)
                {
                    return;
                }
                var rows = dgvEffect.Rows;
                var dataGridViewRow = rows[index];
                rows.Remove(dataGridViewRow);
                rows.Insert(index + 1, dataGridViewRow);
                dgvEffect.ClearSelection();
                // As in move up, every effect row is renumbered by its new grid position.
                for (var i = 0; i < count; i = i + 1)
                {
                    var description = ReplaceSingleQuotes_Underscore(dgvEffect.Rows[i].Cells["EffectDescription"].Value.ToString());
                    if (Settings.Default.Database == "AccessDB")
                    {
                        var updateEffectCommand = con.updateeffectDisplayOrder(Convert.ToInt32(Settings.Default.FMID.ToString()), description, i);
                        updateEffectCommand.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        var updateEffectCommand2 = sqlcon.updateeffectDisplayOrder(Convert.ToInt32(Settings.Default.FMID.ToString()), description, i);
                        updateEffectCommand2.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
                // index + 1 is where the row was inserted.
                dgvEffect.Rows[index + 1].Selected = true;
                dgvEffect.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The current cell's row picks one of two cases. A cause row moves, with its actions,
        /// above the previous cause's block. An action row swaps with the action just above it
        /// inside the same cause.
        /// </summary>
        private void tsb_moveupcause_Click(object sender, EventArgs e)
        {
            // An empty grid gets a message instead of a move.
            if (dgvCauseAction.Rows.Count == 0)
            {
                MessageBox.Show("Please select a row to Move up", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Cause branch: the current row has a CauseDescription value.
            if (dgvCauseAction.Rows[dgvCauseAction.CurrentCell.RowIndex].Cells["CauseDescription"].Value != null)
            {
                try
                {
                    // In this branch index comes from SelectedCells[0], not from CurrentCell. The
                    // context menu sets both to the same row.
                    var count = dgvCauseAction.Rows.Count;
                    var index = dgvCauseAction.SelectedCells[0].OwningRow.Index;
                    if (index == 0)
                    {
                        return;
                    }
                    var rows = dgvCauseAction.Rows;
                    var dataGridViewRow = rows[index];
                    var num = 0;
                    // Counts the action rows directly under the cause, stopping at the next cause
                    // row or the end of the grid, to size the array filled next.
                    for (var i = index + 1; i < count; i = i + 1)
                    {
                        if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                        {
                            break;
                        }
                        num++;
                    }
                    var array = new DataGridViewRow[num];
                    var num2 = 0;
                    // Collects those same action rows in order, so they can be re-inserted after
                    // the cause.
                    for (var j = index + 1; j < count; j = j + 1)
                    {
                        if (dgvCauseAction.Rows[j].Cells["CauseDescription"].Value == null)
                        {
                            array[num2] = rows[j];
                            num2++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // Scans upward for the previous cause row. The loop stops before row 0, so
                    // when the previous cause is row 0, or none is found, num3 stays 0 and the
                    // block goes to the top.
                    var num3 = 0;
                    for (var j = index - 1; j > 0; j = j - 1)
                    {
                        if (dgvCauseAction.Rows[j].Cells["CauseDescription"].Value != null)
                        {
                            num3 = j;
                            break;
                        }
                    }
                    // Every removed row lies at or below index, which is greater than num3, so
                    // num3 still points at the previous cause after the removals.
                    rows.Remove(dataGridViewRow);
                    for (var i = 0; i < array.Length; i = i + 1)
                    {
                        rows.Remove(array[i]);
                    }
                    // The cause goes in at num3, pushing the previous block down, and its actions
                    // follow it. Example: with C1, a1, C2, a2, a3 and C2 at index 2, array is [a2,
                    // a3] and num3 is 0. After removal the grid is [C1, a1], and the inserts give
                    // [C2, a2, a3, C1, a1].
                    rows.Insert(num3, dataGridViewRow);
                    for (var i = 0; i < array.Length; i = i + 1)
                    {
                        rows.Insert(num3 + i + 1, array[i]);
                    }
                    dgvCauseAction.ClearSelection();
                    // num4 counts only cause rows, so causes get orders 0, 1, 2 and so on in grid
                    // order. Action rows are skipped in this pass.
                    var num4 = 0;
                    for (var i = 0; i < dgvCauseAction.Rows.Count; i = i + 1)
                    {
                        if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                        {
                            var description = ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["CauseDescription"].Value.ToString());
                            if (Settings.Default.Database == "AccessDB")
                            {
                                var updateCauseCommand = con.updatecauseDisplayOrder(Convert.ToInt32(Settings.Default.FMID.ToString()), description, num4);
                                updateCauseCommand.ExecuteNonQuery();
                                con.CloseConnection();
                                num4++;
                            }
                            else if (Settings.Default.Database == "SqlDB")
                            {
                                var updateCauseCommand2 = sqlcon.updatecauseDisplayOrder(Convert.ToInt32(Settings.Default.FMID.ToString()), description, num4);
                                updateCauseCommand2.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                num4++;
                            }
                        }
                    }
                    // Selects the moved cause at its new position.
                    dgvCauseAction.CurrentCell = dgvCauseAction.Rows[num3].Cells["CauseDescription"];
                    dgvCauseAction.Rows[num3].Selected = true;
                    dgvCauseAction.Focus();
                    return;
                }
                catch
                {
                    // Returning here keeps the action branch below from running after a failed
                    // cause move.
                    return;
                }
            }
            // Action branch: reached only when the current row's CauseDescription is null.
            try
            {
                var count = dgvCauseAction.Rows.Count;
                var index = dgvCauseAction.SelectedCells[0].OwningRow.Index;
                // An action directly under its cause stays put, since moving it up would carry it
                // into the previous cause's block.
                if (dgvCauseAction.Rows[index - 1].Cells["CauseDescription"].Value != null)
                {
                    return;
                }
                var rows = dgvCauseAction.Rows;
                var dataGridViewRow = rows[index];
                rows.Remove(dataGridViewRow);
                rows.Insert(index - 1, dataGridViewRow);
                dgvCauseAction.ClearSelection();
                // num5 numbers actions through the whole grid and is not reset for each cause.
                // num6 holds the id from the Tag of the nearest cause row above. Example: C1 (Tag
                // 7), a1, a2, C2 (Tag 9), a3 writes (7, a1, 0), (7, a2, 1) and (9, a3, 2).
                var num5 = 0;
                var num6 = 0;
                for (var i = 0; i < dgvCauseAction.Rows.Count; i = i + 1)
                {
                    if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                    {
                        // Each cause row's CauseDescription cell must carry integer text in its
                        // Tag, or this throws and the catch ends the pass.
                        num6 = Convert.ToInt32(dgvCauseAction.Rows[i].Cells["CauseDescription"].Tag.ToString());
                    }
                    else
                    {
                        if (Settings.Default.Database == "AccessDB")
                        {
                            var updateActionCommand = con.updateactionDisplayOrder(num6, Convert.ToInt32(Settings.Default.FMID.ToString()), ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["RecAction"].Value.ToString()), num5);
                            updateActionCommand.ExecuteNonQuery();
                            con.CloseConnection();
                            num5++;
                        }
                        else if (Settings.Default.Database == "SqlDB")
                        {
                            var updateActionCommand2 = sqlcon.updateactionDisplayOrder(num6, Convert.ToInt32(Settings.Default.FMID.ToString()), ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["RecAction"].Value.ToString()), num5);
                            updateActionCommand2.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                            num5++;
                        }
                    }
                }
                // The moved action now sits at index - 1, which becomes both current and selected.
                dgvCauseAction.CurrentCell = dgvCauseAction.Rows[index - 1].Cells["CauseDescription"];
                dgvCauseAction.Rows[index - 1].Selected = true;
                dgvCauseAction.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors move up. A cause row moves below the next cause's block together with its
        /// actions. An action row swaps with the action just below it inside the same cause.
        /// </summary>
        private void tsb_movedowncause_Click(object sender, EventArgs e)
        {
            // An empty grid gets a message instead of a move.
            if (dgvCauseAction.Rows.Count == 0)
            {
                MessageBox.Show("Please select a row to Move down", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (dgvCauseAction.Rows[dgvCauseAction.CurrentCell.RowIndex].Cells["CauseDescription"].Value != null)
            {
                try
                {
                    var count = dgvCauseAction.Rows.Count;
                    var index = dgvCauseAction.SelectedCells[0].OwningRow.Index;
                    // flag records whether any cause row follows. With none, there is no block to
                    // jump over and the method returns.
                    var flag = false;
                    for (var i = index + 1; i < count; i = i + 1)
                    {
                        if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        return;
                    }
                    var rows = dgvCauseAction.Rows;
                    var dataGridViewRow = rows[index];
                    // Counts, then collects, the action rows directly under the moving cause,
                    // stopping at the next cause row.
                    var num = 0;
                    for (var i = index + 1; i < count; i = i + 1)
                    {
                        if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value == null)
                        {
                            num++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    var array = new DataGridViewRow[num];
                    var num2 = 0;
                    for (var j = index + 1; j < count; j = j + 1)
                    {
                        if (dgvCauseAction.Rows[j].Cells["CauseDescription"].Value == null)
                        {
                            array[num2] = rows[j];
                            num2++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // num3 is the next cause row. flag guarantees that one exists.
                    var num3 = 0;
                    for (var i = index + 1; i < count; i = i + 1)
                    {
                        if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                        {
                            num3 = i;
                            break;
                        }
                    }
                    // num4 starts just past the next cause and grows by each of its action rows.
                    // It ends at the index just after that block, in the grid before any removal.
                    var num4 = num3 + 1;
                    for (var i = num3 + 1; i < count; i = i + 1)
                    {
                        if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value == null)
                        {
                            num4++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // num5 is the size of the moving block: the cause plus one for each action
                    // removed.
                    var num5 = 1;
                    rows.Remove(dataGridViewRow);
                    for (var i = 0; i < array.Length; i = i + 1)
                    {
                        rows.Remove(array[i]);
                        num5++;
                    }
                    // The removed rows all sit above num4, so the later rows shift up by num5.
                    // Subtracting it gives the insert position in the shortened grid. Example:
                    // with C1, a1, C2, a2, a3, C3 and C1 at 0, num3 is 2, num4 is 5 and num5 is 2,
                    // so num4 becomes 3. After removal the grid is [C2, a2, a3, C3], and the
                    // inserts give [C2, a2, a3, C1, a1, C3].
                    num4 -= num5;
                    rows.Insert(num4, dataGridViewRow);
                    for (var i = 0; i < array.Length; i = i + 1)
                    {
                        rows.Insert(num4 + i + 1, array[i]);
                    }
                    dgvCauseAction.ClearSelection();
                    // Renumbers only the cause rows, from 0 in grid order, as in move up.
                    var num6 = 0;
                    for (var i = 0; i < dgvCauseAction.Rows.Count; i = i + 1)
                    {
                        if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                        {
                            var description = ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["CauseDescription"].Value.ToString());
                            if (Settings.Default.Database == "AccessDB")
                            {
                                var updateCauseCommand = con.updatecauseDisplayOrder(Convert.ToInt32(Settings.Default.FMID.ToString()), description, num6);
                                updateCauseCommand.ExecuteNonQuery();
                                con.CloseConnection();
                                num6++;
                            }
                            else if (Settings.Default.Database == "SqlDB")
                            {
                                var updateCauseCommand2 = sqlcon.updatecauseDisplayOrder(Convert.ToInt32(Settings.Default.FMID.ToString()), description, num6);
                                updateCauseCommand2.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                num6++;
                            }
                        }
                    }
                    // Selects the moved cause at its new index num4.
                    dgvCauseAction.CurrentCell = dgvCauseAction.Rows[num4].Cells["CauseDescription"];
                    dgvCauseAction.Rows[num4].Selected = true;
                    dgvCauseAction.Focus();
                    return;
                }
                catch
                {
                    // Returning here keeps the action branch below from running after a failed
                    // cause move.
                    return;
                }
            }
            // Action branch for a row whose CauseDescription is null.
            try
            {
                var count = dgvCauseAction.Rows.Count;
                var index = dgvCauseAction.SelectedCells[0].OwningRow.Index;
                // An action followed by a cause row is the last in its block and stays put. For
                // the last grid row, index + 1 is out of range and the exception is swallowed, so
                // nothing moves.
                if (dgvCauseAction.Rows[index + 1].Cells["CauseDescription"].Value != null)
                {
                    return;
                }
                var rows = dgvCauseAction.Rows;
                var dataGridViewRow = rows[index];
                rows.Remove(dataGridViewRow);
                rows.Insert(index + 1, dataGridViewRow);
                dgvCauseAction.ClearSelection();
                // Same whole-grid action renumbering as in move up: num7 is the running order and
                // num8 is the owning cause's Tag id.
                var num7 = 0;
                var num8 = 0;
                for (var i = 0; i < dgvCauseAction.Rows.Count; i = i + 1)
                {
                    if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                    {
                        num8 = Convert.ToInt32(dgvCauseAction.Rows[i].Cells["CauseDescription"].Tag.ToString());
                    }
                    else
                    {
                        if (Settings.Default.Database == "AccessDB")
                        {
                            var updateActionCommand = con.updateactionDisplayOrder(num8, Convert.ToInt32(Settings.Default.FMID.ToString()), ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["RecAction"].Value.ToString()), num7);
                            updateActionCommand.ExecuteNonQuery();
                            con.CloseConnection();
                            num7++;
                        }
                        else if (Settings.Default.Database == "SqlDB")
                        {
                            var updateActionCommand2 = sqlcon.updateactionDisplayOrder(num8, Convert.ToInt32(Settings.Default.FMID.ToString()), ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["RecAction"].Value.ToString()), num7);
                            updateActionCommand2.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                            num7++;
                        }
                    }
                }
                // The moved action now sits at index + 1.
                dgvCauseAction.CurrentCell = dgvCauseAction.Rows[index + 1].Cells["CauseDescription"];
                dgvCauseAction.Rows[index + 1].Selected = true;
                dgvCauseAction.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only a right-click shows the Open and Delete menu. The menu appears wherever the click
        /// lands in the list, and choosing which attachment to open or delete is left to the button
        /// handlers.
        /// </summary>
        private void lvFMAttach_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            // Exceptions while building or showing the menu are swallowed.
            try
            {
                var contextMenuStrip = new ContextMenuStrip();
                var image = (Image)Resources.ResourceManager.GetObject("edit");
                var toolStripMenuItem = new ToolStripMenuItem("Open", image);
                toolStripMenuItem.Click += new EventHandler(openfma_Click);
                image = (Image)Resources.ResourceManager.GetObject("deleteDocument");
                var toolStripMenuItem2 = new ToolStripMenuItem("Delete", image);
                toolStripMenuItem2.Click += new EventHandler(deletefma_Click);
                var listViewHitTestInfo = lvFMAttach.HitTest(e.X, e.Y);
                contextMenuStrip.Items.Add(toolStripMenuItem);
                contextMenuStrip.Items.Add(toolStripMenuItem2);
                contextMenuStrip.Show(lvFMAttach, new Point(e.X, e.Y));
            }
            catch (Exception)
            {
            }
        }

        private void deletefma_Click(object sender, EventArgs e)
        {
            btn_deleteattach_Click(sender, e);
        }

        private void openfma_Click(object sender, EventArgs e)
        {
            btn_viewattach_Click(sender, e);
        }

        /// <summary>
        /// A double-click opens an attachment through the same handler as the Open menu item.
        /// </summary>
        private void lvFMAttach_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btn_viewattach_Click(sender, e);
        }

        /// <summary>
        /// Builds a request from itemname and failuremode and opens a suggestion dialog chosen by
        /// the tab: 0 for effects, 1 for causes. Only FMEAType values "Process FMEA" and "Design
        /// FMEA" change the prompt text; any other value leaves it as first set.
        /// </summary>
        private void btn_AISuggestion_Click(object sender, EventArgs e)
        {
            string prompt = "";
            // Both dialogs are created on every click, although at most one is shown.
            frmAISuggestionEffects frmAISuggestionEffects = new frmAISuggestionEffects();
            frmAISuggestionCauses frmAISuggestionCauses = new frmAISuggestionCauses();
            if (tcEffectCause.SelectedIndex == 0)
            {
                if (FMEAType == "Process FMEA")
                {
                    prompt = "In the Process FMEA for Process Step => " + itemname + " and Failure Mode => " + failuremode + " list top potential Effects of Failure. Note that Effects are failures that occur on the product being processed. ";
                }
                if (FMEAType == "Design FMEA")
                {
                    prompt = "In the Design FMEA for current Item =>" + itemname + " and Failure Mode => " + failuremode + ", list top potential Effects of Failure. Note that Effects are failures that occur on the product in which the current item goes as a sub-item. ";
                }
                // The form's failurname value is handed to the dialog's failurename, alongside the
                // prompt.
                frmAISuggestionEffects.failurename = failurname;
                frmAISuggestionEffects.prompt = prompt;
                // ShowDialog is modal, so this handler waits until the dialog closes.
                frmAISuggestionEffects.ShowDialog();
            }
            else if (tcEffectCause.SelectedIndex == 1)
            {
                if (FMEAType == "Process FMEA")
                {
                    prompt = "In the Process FMEA for Process Step => " + itemname + " and  Failure Mode => " + failuremode + " list top potential Causes of Failure with suggested actions to prevent each cause from occurring. Note that Causes are failures that occur on equipment or accessories that are used in performing the process step.";
                }
                if (FMEAType == "Design FMEA")
                {
                    prompt = "In the Design FMEA for current Item =>" + itemname + " and Failure Mode => " + failuremode + ", <<>> list top potential Causes of Failure along with the suggested actions to prevent each cause from occurring. Note that Causes are  failures that occur on the components and sub-assemblies that go into the current item.";
                }
                frmAISuggestionCauses.failurename = failurname;
                frmAISuggestionCauses.prompt = prompt;
                frmAISuggestionCauses.ShowDialog();
            }
            else
            {
                // Any tab other than the first two gets this message and no dialog.
                MessageBox.Show("Please Select Failure Mode", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Standard designer dispose: the components container is released only when disposing is
        /// true, and base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

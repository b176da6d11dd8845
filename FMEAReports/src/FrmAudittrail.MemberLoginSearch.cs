/*
 * Lets the audit-trail user search member logins by login or display name and pick members by
 * ticking rows in a grid. The ticks are kept in TagvaluesATMemberLogin, a list of user-ID tags,
 * rather than in the grid, so a pick survives every new search that clears and refills the grid. A
 * search first lists matching users that are not already picked, unticked. It then appends every
 * picked user, ticked, at the bottom. Tick changes flow back into the list through the grid's
 * dirty-state and value-changed handlers. Access or SQL Server readers are used depending on the
 * Database setting.
 */
using AccessModule;
using SqlModule;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace FMEAReports

{
    public partial class FrmAudittrail : Form
    {
        /// <summary>
        /// Runs a text search and rebuilds the grid. Example: with TagvaluesATMemberLogin holding
        /// "7" and null, and the search returning users 3 and 7, user 3 lands unticked at row 0,
        /// user 7 is skipped in the search pass, and the picked-users pass then adds user 7 ticked
        /// at row 1.
        /// </summary>
        private void btnATMemberLoginSearch_Click(object sender, EventArgs e)
        {
            string columnVal = "";
            string searchValue = "";
            // An item must be selected in the combo, since SelectedItem.ToString() is called on
            // it; any item other than "Login" or "Name" leaves columnVal empty, and that empty
            // value is passed to searchUser as it is.
            if (this.cmbATMemberLoginSearch.SelectedItem.ToString() == "Login")
                columnVal = "Login";
            else if (this.cmbATMemberLoginSearch.SelectedItem.ToString() == "Name")
                columnVal = "DisplayName";
            // Escapes the typed text with ReplaceSingleQuotes_Underscore and wraps it in % on both
            // sides, so searching "ann" sends "%ann%", a contains-style pattern; displayed values
            // later go through ReplaceUnderscore_SingleQuotes.
            searchValue = "%" + ReplaceSingleQuotes_Underscore(this.txtATMemberLoginSearch.Text.ToString()) + "%";
            // Clearing the rows does not touch TagvaluesATMemberLogin, which is what lets earlier
            // picks survive the refresh.
            dgvATMemberLoginSelectUser.Rows.Clear();
            // i tracks the index of the row just added since the clear, and both passes below
            // share it so the picked users follow the search results.
            int i = 0;
            bool b = false;
            // The setting must be "AccessDB" or "SqlDB"; any other value adds no search rows, and
            // the picked-users pass below then adds nothing either.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader userReader = con.searchUser(columnVal, searchValue);
                while (userReader.Read())
                {
                    // Reset per row so a match found for an earlier reader row cannot hide this
                    // one.
                    b = false;
                    if (TagvaluesATMemberLogin.Count > 0)
                    {
                        // Linear scan of the picked tags; null entries are skipped, and each tag
                        // is parsed with Convert.ToInt32, so every non-null tag must be a numeric
                        // string.
                        for (int right = 0; right < TagvaluesATMemberLogin.Count; right++)
                        {
                            if (TagvaluesATMemberLogin[right] != null)
                            {
                                // A match means the user is already picked and will be shown
                                // ticked by the later pass, so the row is left out here to avoid
                                // listing it twice.
                                if (Convert.ToInt32(userReader["UserID"]) == Convert.ToInt32(TagvaluesATMemberLogin[right]))
                                {
                                    b = true;
                                    break;
                                }
                                else
                                { b = !true; }
                            }
                        }
                        if (!b)
                        {
                            dgvATMemberLoginSelectUser.Rows.Add();
                            dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userReader["Login"].ToString());
                            dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userReader["DisplayName"].ToString());
                            dgvATMemberLoginSelectUser.Rows[i].Tag = userReader["UserID"].ToString();
                            i++;
                        }
                    }
                    else
                    {
                        // With nothing picked, every search result is shown, unticked.
                        dgvATMemberLoginSelectUser.Rows.Add();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userReader["Login"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userReader["DisplayName"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Tag = userReader["UserID"].ToString();
                        i++;
                    }
                }
                // The reader is closed before the connection so the picked-users pass can issue
                // its own queries.
                userReader.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
              // Same flow as the Access branch, using the SQL Server helper.
              SqlDataReader userReader = sqlcon.searchUser(columnVal, searchValue);
                while (userReader.Read())
                {
                    b = false;
                    if (TagvaluesATMemberLogin.Count > 0)
                    {
                        for (int right = 0; right < TagvaluesATMemberLogin.Count; right++)
                        {
                            if (TagvaluesATMemberLogin[right] != null)
                            {
                                if (Convert.ToInt32(userReader["UserID"]) == Convert.ToInt32(TagvaluesATMemberLogin[right]))
                                {
                                    b = true;
                                    break;
                                }
                                else
                                { b = !true; }
                            }
                        }
                        if (!b)
                        {
                            dgvATMemberLoginSelectUser.Rows.Add();
                            dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userReader["Login"].ToString());
                            dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userReader["DisplayName"].ToString());
                            dgvATMemberLoginSelectUser.Rows[i].Tag = userReader["UserID"].ToString();
                            i++;
                        }
                    }
                    else
                    {
                        dgvATMemberLoginSelectUser.Rows.Add();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userReader["Login"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userReader["DisplayName"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Tag = userReader["UserID"].ToString();
                        i++;
                    }
                }
                userReader.Close();
                sqlcon.CloseConnection();
            }

            // Appends every picked user after the search results, whatever the search text, so the
            // current picks always stay visible and can be unticked.
            for (int jk = 0; jk < TagvaluesATMemberLogin.Count; jk++)
            {
                if (TagvaluesATMemberLogin[jk] != null)
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Only the first row of the returned reader is read; each stored ID is
                        // expected to still match a user row.
                        OleDbDataReader userInfoReader = con.readUserDetails(Convert.ToInt32(TagvaluesATMemberLogin[jk]));
                        userInfoReader.Read();
                        dgvATMemberLoginSelectUser.Rows.Add();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userInfoReader["Login"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userInfoReader["DisplayName"].ToString());
                        // The Tag is set before the tick, so if the tick raises the value-changed
                        // handler the ID is already in the list and Contains stops it being added
                        // again.
                        dgvATMemberLoginSelectUser.Rows[i].Tag = userInfoReader["UserID"].ToString();
                        // Ticks the row to show it is picked; 1 is read as ticked by
                        // Convert.ToInt32 in the value-changed handler.
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATmemberLoginSelectChk"].Value = 1;
                        i++;
                        userInfoReader.Close();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader userInfoReader = sqlcon.readUserDetails(Convert.ToInt32(TagvaluesATMemberLogin[jk]));
                        userInfoReader.Read();
                        dgvATMemberLoginSelectUser.Rows.Add();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userInfoReader["Login"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userInfoReader["DisplayName"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Tag = userInfoReader["UserID"].ToString();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATmemberLoginSelectChk"].Value = 1;
                        i++;
                        userInfoReader.Close();
                    }
                }

            }

        }

        /// <summary>
        /// Enter in the search box runs the same search as the button.
        /// </summary>
        private void txtATMemberLoginSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the carriage return produced by the Enter key.
            if (e.KeyChar == (Char)13)
            {
                this.btnATMemberLoginSearch_Click(sender, e);
                // Marking the key handled keeps the Enter character out of the text box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Ticks or unticks every row currently in the grid, which covers only the rows from the
        /// latest search plus the picked users.
        /// </summary>
        private void chkATMemberLoginSelectUser_CheckedChanged(object sender, EventArgs e)
        {
            if (chkATMemberLoginSelectUser.Checked)
            {
                // Each assignment is a cell value change, so the value-changed handler adds or
                // removes the row's tag when the tick column is column 0.
                for (int i = 0; i < dgvATMemberLoginSelectUser.Rows.Count; i++)
                    this.dgvATMemberLoginSelectUser.Rows[i].Cells["colATmemberLoginSelectChk"].Value = 1;
            }
            else
            {
                for (int i = 0; i < dgvATMemberLoginSelectUser.Rows.Count; i++)
                    this.dgvATMemberLoginSelectUser.Rows[i].Cells["colATmemberLoginSelectChk"].Value = 0;
            }
        }
        /// <summary>
        /// Keeps TagvaluesATMemberLogin in step with the ticks: a value of 1 adds the row's Tag if
        /// absent, anything else removes it.
        /// </summary>
        private void dgvATMemberLoginSelectUser_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 is treated as the tick column; edits to other columns leave the list alone.
            if (e.ColumnIndex == 0)
            {
                // Row index -1 is the header row, which has no Tag to add or remove.
                if (e.RowIndex != -1)
                {
                    // Convert.ToInt32 turns true into 1 and false or null into 0, so both boolean
                    // and numeric tick values work here.
                    if (Convert.ToInt32(dgvATMemberLoginSelectUser.Rows[e.RowIndex].Cells[0].Value) == 1)
                    {
                        // The Contains check keeps each ID in the list once, because the grid can
                        // tick the same row again, for example through the select-all box.
                        if (!TagvaluesATMemberLogin.Contains(dgvATMemberLoginSelectUser.Rows[e.RowIndex].Tag))
                            TagvaluesATMemberLogin.Add(dgvATMemberLoginSelectUser.Rows[e.RowIndex].Tag);
                    }
                    else
                    {
                        // Removing a tag that is not in the list leaves it unchanged, so unticking
                        // an unpicked row is harmless.
                        TagvaluesATMemberLogin.Remove(dgvATMemberLoginSelectUser.Rows[e.RowIndex].Tag);
                    }
                }
            }
        }
        /// <summary>
        /// A checkbox edit stays pending until the cell loses focus; committing it here makes the
        /// value-changed handler run as soon as the box is clicked.
        /// </summary>
        private void dgvATMemberLoginSelectUser_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Only dirty cells are committed, which avoids redundant commits when the state flips
            // back to clean.
            if (dgvATMemberLoginSelectUser.IsCurrentCellDirty)
                dgvATMemberLoginSelectUser.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Lists every user through the same search and merge steps as the search button, ignoring
        /// the text box; the combo still chooses the column passed to searchUser.
        /// </summary>
        private void btn_ShowAllLogin_Click(object sender, EventArgs e)
        {
            string columnVal = "";
            string searchValue = "";
            if (this.cmbATMemberLoginSearch.SelectedItem.ToString() == "Login")
                columnVal = "Login";
            else if (this.cmbATMemberLoginSearch.SelectedItem.ToString() == "Name")
                columnVal = "DisplayName";
            // Two wildcards with nothing between them, so the pattern carries no search text.
            searchValue = "%" + "%";
            dgvATMemberLoginSelectUser.Rows.Clear();
            int i = 0;
            bool b = false;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader userReader = con.searchUser(columnVal, searchValue);
                while (userReader.Read())
                {
                    // Same per-row reset and skip-if-picked test as in the text search, so picked
                    // users are not listed twice.
                    b = false;
                    if (TagvaluesATMemberLogin.Count > 0)
                    {
                        for (int right = 0; right < TagvaluesATMemberLogin.Count; right++)
                        {
                            if (TagvaluesATMemberLogin[right] != null)
                            {
                                if (Convert.ToInt32(userReader["UserID"]) == Convert.ToInt32(TagvaluesATMemberLogin[right]))
                                {
                                    b = true;
                                    break;
                                }
                                else
                                {
                                    b = !true;
                                }
                            }
                        }
                        if (!b)
                        {
                            dgvATMemberLoginSelectUser.Rows.Add();
                            dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userReader["Login"].ToString());
                            dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userReader["DisplayName"].ToString());
                            dgvATMemberLoginSelectUser.Rows[i].Tag = userReader["UserID"].ToString();
                            i++;
                        }
                    }
                    else
                    {
                        dgvATMemberLoginSelectUser.Rows.Add();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userReader["Login"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userReader["DisplayName"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Tag = userReader["UserID"].ToString();
                        i++;
                    }
                }
                // Closed before the picked-users pass below opens readers of its own.
                userReader.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // SQL Server counterpart of the Access branch above.
                SqlDataReader userReader = sqlcon.searchUser(columnVal, searchValue);
                while (userReader.Read())
                {
                    b = false;
                    if (TagvaluesATMemberLogin.Count > 0)
                    {
                        for (int right = 0; right < TagvaluesATMemberLogin.Count; right++)
                        {
                            if (TagvaluesATMemberLogin[right] != null)
                            {
                                if (Convert.ToInt32(userReader["UserID"]) == Convert.ToInt32(TagvaluesATMemberLogin[right]))
                                {
                                    b = true;
                                    break;
                                }
                                else
                                {
                                    b = !true;
                                }
                            }
                        }
                        if (!b)
                        {
                            dgvATMemberLoginSelectUser.Rows.Add();
                            dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userReader["Login"].ToString());
                            dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userReader["DisplayName"].ToString());
                            dgvATMemberLoginSelectUser.Rows[i].Tag = userReader["UserID"].ToString();
                            i++;
                        }
                    }
                    else
                    {
                        dgvATMemberLoginSelectUser.Rows.Add();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userReader["Login"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userReader["DisplayName"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Tag = userReader["UserID"].ToString();
                        i++;
                    }
                }
                userReader.Close();
                sqlcon.CloseConnection();
            }

            // As in the text search, the picked users are appended ticked after the full listing,
            // keeping them together at the bottom.
            for (int jk = 0; jk < TagvaluesATMemberLogin.Count; jk++)
            {
                if (TagvaluesATMemberLogin[jk] != null)
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader userInfoReader = con.readUserDetails(Convert.ToInt32(TagvaluesATMemberLogin[jk]));
                        userInfoReader.Read();
                        dgvATMemberLoginSelectUser.Rows.Add();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userInfoReader["Login"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userInfoReader["DisplayName"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Tag = userInfoReader["UserID"].ToString();
                        // Set after the Tag so that, if the value-changed handler runs, its
                        // Contains check finds the ID already listed.
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATmemberLoginSelectChk"].Value = 1;
                        i++;
                        userInfoReader.Close();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader userInfoReader = sqlcon.readUserDetails(Convert.ToInt32(TagvaluesATMemberLogin[jk]));
                        userInfoReader.Read();
                        dgvATMemberLoginSelectUser.Rows.Add();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value = ReplaceUnderscore_SingleQuotes(userInfoReader["Login"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value = ReplaceUnderscore_SingleQuotes(userInfoReader["DisplayName"].ToString());
                        dgvATMemberLoginSelectUser.Rows[i].Tag = userInfoReader["UserID"].ToString();
                        dgvATMemberLoginSelectUser.Rows[i].Cells["colATmemberLoginSelectChk"].Value = 1;
                        i++;
                        userInfoReader.Close();
                    }
                }

            }
        }

        private void btn_AtMembersLoginExporttoExcel_Click(object sender, EventArgs e)
        {

        }
    }
}

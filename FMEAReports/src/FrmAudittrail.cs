/*
 * Searches FMEA records in either an Access or a SQL Server database, chosen by the Database
 * setting, and lists each match's number, description, system name and type in a grid with a tick
 * column. TagvaluesATFMEAHistory holds the FmeaIDs the user has ticked and is shared by every
 * handler here. A tick first commits through CurrentCellDirtyStateChanged, then CellValueChanged
 * adds or removes the row's Tag in that list. The search and show-all handlers read the list to
 * leave ticked records out of the query results, then append those records at the bottom with the
 * tick set, so a selection survives each new search. con serves the Access path and sqlcon the SQL
 * path, and each handler closes its readers and then the connection.
 */
using AccessModule;
using SqlModule;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
namespace FMEAReports
{
    public partial class FrmAudittrail : Form
    {
        /// <summary>
        /// Rebuilds the grid from the search box. It handles built-in columns and custom fields,
        /// then appends every ticked FMEA so that it stays visible and ticked whatever the search
        /// text.
        /// </summary>
        private void btnATFmeaVisitHistorySearch_Click(object sender, EventArgs e)
        {

            // Clearing first lets the counter r match the index of each row that Rows.Add appends,
            // so Rows[r] is always the row just added.
            dgvATFmeaVisitHistorySelectFMEA.Rows.Clear();
            // Index of the next grid row to fill. It increases only when a row is added and is
            // shared by the search part and the selected-record part below.
            int r = 0;
            // The first four combo entries are fixed FMEA columns. Any later entry is a custom
            // field whose id comes from TagIDs at the same index, as in the else branch.
            if (cmbATFmeaVisitHistorySearch.SelectedIndex < 4)
            {
                string search = "";
                string Columnname = "";
                // The displayed item text must match one of these four strings exactly to choose a
                // database column. The column name is then passed to searchFMEA.
                if (cmbATFmeaVisitHistorySearch.SelectedItem.ToString() == "Fmea Number")
                {
                    Columnname = "FmeaNo";
                }
                else if (cmbATFmeaVisitHistorySearch.SelectedItem.ToString() == "Fmea Description")
                {
                    Columnname = "FmeaDescription";
                }
                else if (cmbATFmeaVisitHistorySearch.SelectedItem.ToString() == "System Name")
                {
                    Columnname = "SystemName";
                }
                else if (cmbATFmeaVisitHistorySearch.SelectedItem.ToString() == "Fmea Type")
                {
                    Columnname = "FmeaType";
                }

                // Example: the text pump becomes %pump% after it passes through
                // ReplaceSingleQuotes_Underscore. The surrounding percent signs let the match fall
                // anywhere in the column value.
                search = "%" + ReplaceSingleQuotes_Underscore(txtATFmeaVisitHistorySearch.Text.ToString()) + "%";
                // Declared once and reset for each result row, so one row's match cannot carry
                // over to the next.
                bool found = false;
                // The setting string picks the data path. If it is neither AccessDB nor SqlDB, no
                // search rows are added and only the ticked records from the final loop appear.
                if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr;

                    // Returns an open OleDb reader over the matching FMEA rows. The reader is
                    // closed below before the connection is closed.
                    dr = con.searchFMEA(Columnname, search);

                    while (dr.Read())
                    {
                        // Reset here because the loop below breaks on a match and sets found only
                        // for non-null entries.
                        found = false;
                        // When ticks exist, each result is checked against them. Ticked rows are
                        // skipped here and added once, ticked, by the final loop, which keeps them
                        // from appearing twice.
                        if (TagvaluesATFMEAHistory.Count > 0)
                        {
                            for (int i = 0; i < TagvaluesATFMEAHistory.Count; i++)
                            {
                                // Null entries are skipped. If every entry is null, found stays
                                // false and the row is shown.
                                if (TagvaluesATFMEAHistory[i] != null)
                                {
                                    // Tags are stored as strings. A tag of "12" converts to 12 and
                                    // equals a row whose FmeaID is 12, so that row is held back.
                                    if (Convert.ToInt32(dr["FmeaID"]) == Convert.ToInt32(TagvaluesATFMEAHistory[i]))
                                    {
                                        found = true;
                                        break;
                                    }
                                    else
                                    {
                                        found = false;
                                    }
                                }
                            }
                            // Only unticked results are added at this point. They are left
                            // unticked because the tick cell is not set.
                            if (found == false)
                            {

                                dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                                // Description and system name pass through
                                // ReplaceUnderscore_SingleQuotes for display. Number and type are
                                // shown as read.
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr["FmeaNo"].ToString();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr["FmeaType"].ToString();
                                // The FmeaID string stored in Tag is what CellValueChanged puts
                                // into TagvaluesATFMEAHistory, so the list holds strings that are
                                // converted back with Convert.ToInt32.
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr["FmeaID"].ToString();
                                r++;
                            }
                        }
                        else
                        {
                            // With no ticks at all, every result row is added without any
                            // comparison.
                            dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr["FmeaNo"].ToString();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr["FmeaType"].ToString();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr["FmeaID"].ToString();
                            r++;
                        }

                    }
                    // The reader is closed before the connection it reads from.
                    dr.Close();
                    con.CloseConnection();
                }
                else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr1;
                    // Mirrors the Access path through sqlcon, with the same filtering, cell
                    // filling and tag rules.
                    dr1 = sqlcon.searchFMEA(Columnname, search);
                    while (dr1.Read())
                    {
                        found = false;
                        if (TagvaluesATFMEAHistory.Count > 0)
                        {
                            for (int i = 0; i < TagvaluesATFMEAHistory.Count; i++)
                            {
                                if (TagvaluesATFMEAHistory[i] != null)
                                {
                                    if (Convert.ToInt32(dr1["FmeaID"]) == Convert.ToInt32(TagvaluesATFMEAHistory[i]))
                                    {
                                        found = true;
                                        break;
                                    }
                                    else
                                    {
                                        found = false;
                                    }
                                }
                            }
                            if (found == false)
                            {

                                dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr1["FmeaNo"].ToString();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr1["FmeaDescription"].ToString());
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr1["SystemName"].ToString());
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr1["FmeaType"].ToString();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr1["FmeaID"].ToString();
                                r++;
                            }
                        }
                        else
                        {
                            dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr1["FmeaNo"].ToString();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr1["FmeaDescription"].ToString());
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr1["SystemName"].ToString());
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr1["FmeaType"].ToString();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr1["FmeaID"].ToString();
                            r++;
                        }

                    }
                    // The reader is closed first, then the SQL connection.
                    dr1.Close();
                    sqlcon.CloseConnection();
                }
            }
            else
            {
                // Custom-field search is two-stage: one query finds the FmeaIDs whose field value
                // matches, and a second query per id fetches the columns shown in the grid.
                bool found = false;
                // Example: choosing the combo entry at index 5 uses TagIDs[5] as the custom field
                // id. TagIDs must therefore line up with the combo items by index.
                int tagid = int.Parse(TagIDs[cmbATFmeaVisitHistorySearch.SelectedIndex].ToString());
                // Built the same way as the column search, so the text pump becomes %pump%.
                string searchvalue = "%" + ReplaceSingleQuotes_Underscore(txtATFmeaVisitHistorySearch.Text.ToString()) + "%";

                if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr;

                    // This outer reader yields only the FmeaIDs to look up. The grid columns come
                    // from the inner query.
                    dr = con.searchFMEA_CustomFields(tagid, searchvalue);

                    while (dr.Read())
                    {
                        // Parsed through ToString, so the id column must hold an integer value.
                        int fmeaid = int.Parse(dr["FmeaID"].ToString());
                        OleDbDataReader dr2;
                        // A second reader is opened for each matching id while the outer reader
                        // stays open. It is closed at the end of each pass.
                        dr2 = con.searchRFMEA_CustomFields(fmeaid);

                        while (dr2.Read())
                        {
                            // The same held-back rule as the column search applies: ticked records
                            // are added later by the final loop.
                            found = false;
                            if (TagvaluesATFMEAHistory.Count > 0)
                            {
                                for (int i = 0; i < TagvaluesATFMEAHistory.Count; i++)
                                {
                                    if (TagvaluesATFMEAHistory[i] != null)
                                    {
                                        if (Convert.ToInt32(dr2["FmeaID"]) == Convert.ToInt32(TagvaluesATFMEAHistory[i]))
                                        {
                                            found = true;
                                            break;
                                        }
                                        else
                                        {
                                            found = false;
                                        }
                                    }
                                }
                                if (found == false)
                                {

                                    dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr2["FmeaNo"].ToString();
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr2["FmeaDescription"].ToString());
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr2["SystemName"].ToString());
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr2["FmeaType"].ToString();
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr2["FmeaID"].ToString();
                                    r++;
                                }
                            }
                            else
                            {
                                dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr2["FmeaNo"].ToString();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr2["FmeaDescription"].ToString());
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr2["SystemName"].ToString());
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr2["FmeaType"].ToString();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr2["FmeaID"].ToString();
                                r++;
                            }
                        }
                        // Each inner reader is closed before the outer reader advances to the next
                        // id.
                        dr2.Close();
                    }
                    dr.Close();
                    con.CloseConnection();
                }
                else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr1;
                    // The SQL path runs the same two-stage search.
                    dr1 = sqlcon.searchFMEA_CustomFields(tagid, searchvalue);

                    // The DataTable holds the whole first result, so the outer reader is consumed
                    // before any per-id reader is opened on sqlcon.
                    DataTable dt1 = new DataTable();
                    dt1.Load(dr1);

                    foreach (DataRow drt in dt1.Rows)
                    {
                        // Read from the buffered DataRow rather than from a live reader.
                        int fmeaid = int.Parse(drt["FmeaID"].ToString());
                        SqlDataReader dr2;
                        // One query per buffered id, and each reader is closed at the end of its
                        // pass.
                        dr2 = sqlcon.searchRFMEA_CustomFields(fmeaid);

                        while (dr2.Read())
                        {
                            found = false;
                            if (TagvaluesATFMEAHistory.Count > 0)
                            {
                                for (int i = 0; i < TagvaluesATFMEAHistory.Count; i++)
                                {
                                    if (TagvaluesATFMEAHistory[i] != null)
                                    {
                                        if (Convert.ToInt32(dr2["FmeaID"]) == Convert.ToInt32(TagvaluesATFMEAHistory[i]))
                                        {
                                            found = true;
                                            break;
                                        }
                                        else
                                        {
                                            found = false;
                                        }
                                    }
                                }
                                if (found == false)
                                {

                                    dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr2["FmeaNo"].ToString();
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr2["FmeaDescription"].ToString());
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr2["SystemName"].ToString());
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr2["FmeaType"].ToString();
                                    dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr2["FmeaID"].ToString();
                                    r++;
                                }
                            }
                            else
                            {
                                dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr2["FmeaNo"].ToString();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr2["FmeaDescription"].ToString());
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr2["SystemName"].ToString());
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr2["FmeaType"].ToString();
                                dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr2["FmeaID"].ToString();
                                r++;
                            }
                        }
                        // Closed before the next buffered id opens a new reader.
                        dr2.Close();
                    }
                    // The outer reader is closed after all inner lookups, then the connection is
                    // closed.
                    dr1.Close();
                    sqlcon.CloseConnection();
                }

            }



            // Appends every ticked FMEA after the search rows, whether or not it matched the
            // search text. Each one keeps its tick, so selections survive repeated searches.
            for (int i = 0; i < TagvaluesATFMEAHistory.Count; i++)
            {
                if (TagvaluesATFMEAHistory[i] != null)
                {
                    if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Each stored tag string is converted back to the integer id for the
                        // lookup.
                        OleDbDataReader dr = con.searchFMEADescription(Convert.ToInt32(TagvaluesATFMEAHistory[i]));
                        // Read is called once and its result is not tested, so the row is filled
                        // from the first record returned for this id.
                        dr.Read();

                        dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr["FmeaNo"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr["FmeaType"].ToString();
                        // Tag is set before the tick. If the tick column is column 0, the
                        // CellValueChanged it raises finds this tag already in the list, and the
                        // Contains test there adds no duplicate.
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr["FmeaID"].ToString();
                        // Marks the re-added record as ticked so the grid shows the current
                        // selection.
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorSelectFMEAyChk"].Value = 1;
                        // r keeps counting from where the search rows stopped, so these rows
                        // follow them in order.
                        r++;
                        dr.Close();
                    }
                    else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // Same lookup through sqlcon. Read is called once and its result is not
                        // tested.
                        SqlDataReader dr = sqlcon.searchFMEADescription(Convert.ToInt32(TagvaluesATFMEAHistory[i]));
                        dr.Read();

                        dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr["FmeaNo"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr["FmeaType"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr["FmeaID"].ToString();
                        // As in the Access branch, the tick is set after the Tag.
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorSelectFMEAyChk"].Value = 1;
                        r++;
                        dr.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Lets Enter in the search box run the same search as the button.
        /// </summary>
        private void txtATFmeaVisitHistorySearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the carriage return sent by the Enter key.
            if (e.KeyChar == 13)
            {
                // The KeyPress arguments are passed on as plain EventArgs, which the click handler
                // does not read.
                btnATFmeaVisitHistorySearch_Click(sender, e);
                // Marks the key as handled so the Enter key is not processed further by the text
                // box.
                e.Handled = true;

            }
        }
        /// <summary>
        /// Ticks or unticks every grid row to match the select-all box.
        /// </summary>
        private void chkATFmeaVisitHistoryselectFMEAs_CheckedChanged(object sender, EventArgs e)
        {
            if (chkATFmeaVisitHistoryselectFMEAs.Checked)
            {
                // Each value written here raises CellValueChanged. The selection list is therefore
                // filled or emptied row by row through that handler rather than directly.
                for (int i = 0; i < dgvATFmeaVisitHistorySelectFMEA.Rows.Count; i++)

                    dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorSelectFMEAyChk"].Value = 1;
            }
            else
            {
                // Writing 0 unticks each row, and the change handler then removes its Tag from the
                // list.
                for (int i = 0; i < dgvATFmeaVisitHistorySelectFMEA.Rows.Count; i++)

                    dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorSelectFMEAyChk"].Value = 0;
            }
        }
        /// <summary>
        /// Keeps TagvaluesATFMEAHistory in step with the tick column. This list is what both search
        /// handlers use to hold back and re-append selected records.
        /// </summary>
        private void dgvATFmeaVisitHistorySelectFMEA_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only column 0 is tracked as the tick column. A RowIndex of -1 is the header row,
            // which has no Tag.
            if (e.ColumnIndex == 0)
            {
                if (e.RowIndex != -1)
                {
                    // Convert.ToInt32 turns true into 1 and false or null into 0, so a ticked
                    // checkbox adds the row and anything else removes it.
                    if (Convert.ToInt32(dgvATFmeaVisitHistorySelectFMEA.Rows[e.RowIndex].Cells[0].Value) == 1)
                    {

                        // The Contains test keeps each id in the list once, even when a tick is
                        // set again by the search handlers or by the select-all box.
                        if (!TagvaluesATFMEAHistory.Contains(dgvATFmeaVisitHistorySelectFMEA.Rows[e.RowIndex].Tag))
                            TagvaluesATFMEAHistory.Add(dgvATFmeaVisitHistorySelectFMEA.Rows[e.RowIndex].Tag);
                    }
                    else
                    {
                        // Removes the first entry equal to this row's Tag. Unticking a row that
                        // was never stored leaves the list unchanged.
                        TagvaluesATFMEAHistory.Remove(dgvATFmeaVisitHistorySelectFMEA.Rows[e.RowIndex].Tag);
                    }
                }
            }
        }
        /// <summary>
        /// A checkbox click leaves the cell in an edit state. Committing it at once makes
        /// CellValueChanged fire on the click rather than only when the user leaves the cell.
        /// </summary>
        private void dgvATFmeaVisitHistorySelectFMEA_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvATFmeaVisitHistorySelectFMEA.IsCurrentCellDirty)
                    dgvATFmeaVisitHistorySelectFMEA.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Lists every FMEA, using the same skip-and-append handling of ticked records as the
        /// search button but ignoring the search text.
        /// </summary>
        private void btn_showallAtVisit_Click(object sender, EventArgs e)
        {
            dgvATFmeaVisitHistorySelectFMEA.Rows.Clear();
            string search = "";
            string Columnname = "";
            // Convert.ToString gives an empty string when nothing is selected, so this comparison
            // works with no item selected.
            if (Convert.ToString(cmbATFmeaVisitHistorySearch.SelectedItem) == "Fmea Number")
            {
                Columnname = "FmeaNo";
            }
            else if (Convert.ToString(cmbATFmeaVisitHistorySearch.SelectedItem) == "Fmea Description")
            {
                Columnname = "FmeaDescription";
            }
            else if (Convert.ToString(cmbATFmeaVisitHistorySearch.SelectedItem) == "System Name")
            {
                Columnname = "SystemName";
            }
            else if (Convert.ToString(cmbATFmeaVisitHistorySearch.SelectedItem) == "Fmea Type")
            {
                Columnname = "FmeaType";
            }
            // Fallback when nothing is selected or a custom-field entry is selected. That case
            // never uses the custom-field search here; it queries FmeaNo instead.
            if (Columnname == "")
                Columnname = "FmeaNo";
            // Two wildcards with no text between them, so the search text plays no part in the
            // results.
            search = "%" + "%";

            // Row counter, as in the search handler. The grid was just cleared, so it starts at 0.
            int r = 0;
            bool found = false;

            if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr;

                dr = con.searchFMEA(Columnname, search);

                // Same loop as the search button: ticked ids are skipped here and appended,
                // ticked, after the query.
                while (dr.Read())
                {
                    found = false;
                    if (TagvaluesATFMEAHistory.Count > 0)
                    {
                        for (int i = 0; i < TagvaluesATFMEAHistory.Count; i++)
                        {
                            if (TagvaluesATFMEAHistory[i] != null)
                            {
                                if (Convert.ToInt32(dr["FmeaID"]) == Convert.ToInt32(TagvaluesATFMEAHistory[i]))
                                {
                                    found = true;
                                    break;
                                }
                                else
                                {
                                    found = false;
                                }
                            }
                        }
                        if (found == false)
                        {

                            dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr["FmeaNo"].ToString();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr["FmeaType"].ToString();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr["FmeaID"].ToString();
                            r++;
                        }
                    }
                    else
                    {
                        dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr["FmeaNo"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr["FmeaType"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr["FmeaID"].ToString();
                        r++;
                    }
                }
                // The reader is closed before the connection.
                dr.Close();
                con.CloseConnection();
            }
            else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader dr1;
                // SQL counterpart of the Access query above, through sqlcon.
                dr1 = sqlcon.searchFMEA(Columnname, search);
                while (dr1.Read())
                {
                    found = false;
                    if (TagvaluesATFMEAHistory.Count > 0)
                    {
                        for (int i = 0; i < TagvaluesATFMEAHistory.Count; i++)
                        {
                            if (TagvaluesATFMEAHistory[i] != null)
                            {
                                if (Convert.ToInt32(dr1["FmeaID"]) == Convert.ToInt32(TagvaluesATFMEAHistory[i]))
                                {
                                    found = true;
                                    break;
                                }
                                else
                                {
                                    found = false;
                                }
                            }
                        }
                        if (found == false)
                        {

                            dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr1["FmeaNo"].ToString();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr1["FmeaDescription"].ToString());
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr1["SystemName"].ToString());
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr1["FmeaType"].ToString();
                            dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr1["FmeaID"].ToString();
                            r++;
                        }
                    }
                    else
                    {
                        dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr1["FmeaNo"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr1["FmeaDescription"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr1["SystemName"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr1["FmeaType"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr1["FmeaID"].ToString();
                        r++;
                    }
                }
                // The reader is closed before the connection.
                dr1.Close();
                sqlcon.CloseConnection();
            }
            // Re-appends each ticked FMEA with its tick set, exactly as the search handler does.
            // The Tag is set before the tick for the same reason given there.
            for (int i = 0; i < TagvaluesATFMEAHistory.Count; i++)
            {
                if (TagvaluesATFMEAHistory[i] != null)
                {
                    if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Read is called once, and only the first record returned for this id is
                        // used.
                        OleDbDataReader dr = con.searchFMEADescription(Convert.ToInt32(TagvaluesATFMEAHistory[i]));
                        dr.Read();

                        dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr["FmeaNo"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr["FmeaType"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr["FmeaID"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorSelectFMEAyChk"].Value = 1;
                        r++;
                        dr.Close();
                    }
                    else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader dr = sqlcon.searchFMEADescription(Convert.ToInt32(TagvaluesATFMEAHistory[i]));
                        dr.Read();

                        dgvATFmeaVisitHistorySelectFMEA.Rows.Add();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value = dr["FmeaNo"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorySelectFMEAType"].Value = dr["FmeaType"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Tag = dr["FmeaID"].ToString();
                        dgvATFmeaVisitHistorySelectFMEA.Rows[r].Cells["colATFmeaVisitHistorSelectFMEAyChk"].Value = 1;
                        r++;
                        dr.Close();
                    }
                }
            }
        }
        #region Export to Excel

        private void btn_AtFMEAVisitHistoryExporttoExcel_Click(object sender, EventArgs e)
        {
        }
        #endregion
    }
}

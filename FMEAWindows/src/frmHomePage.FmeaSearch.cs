/*
 * Handles the home page's actions on the FMEA list grid: handing a selected FMEA to a Save As
 * dialog, searching FMEAs into the grid, reloading the list, and creating a new design FMEA. Every
 * database step branches on the Database setting, using con's OleDb readers and commands for
 * "AccessDB" and sqlcon's SqlClient ones for "SqlDB". A search fills dgvFMEA row by row from one
 * query pass and then a second pass driven by the FMEA IDs returned for the current user. The
 * chosen or newly created FMEA ID travels between forms through the shared
 * Properties.Settings.Default.FmeaID value, which the create flow sets before it opens the tree
 * window.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public partial class frmHomePage : Form
    {
        public void rbtn_saveasfmea_Click(object sender, EventArgs e)
        {
            // With no row selected, no dialog opens and the user is only asked to pick one.
            if (dgvFMEA.SelectedRows.Count > 0)
            {
                // The ID is taken from CurrentRow and put in the shared FmeaID setting, because
                // the dialog's constructor receives only the IscloudLogin flag.
                Properties.Settings.Default.FmeaID = dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString();
                DialogResult result = DialogResult.None;
                frmSaveAs x1 = new frmSaveAs(IscloudLogin);
                result = x1.ShowDialog();
                // Only an OK result refreshes the list; any other dialog result leaves the grid as
                // it was.
                if (result == DialogResult.OK)
                {
                    // Choosing "Design FMEAs" and then "All" forces a real change of selection, so
                    // cmbPDAll's selection-changed handling runs and reloads the list even when
                    // "All" was already selected; a ComboBox raises that event only when the index
                    // actually changes.
                    cmbPDAll.SelectedItem = "Design FMEAs";
                    cmbPDAll.SelectedItem = "All";

                    // After the reload the grid is sorted on the KeyDate column in descending
                    // order.
                    DataGridViewColumn newColumn = dgvFMEA.Columns["KeyDate"];
                    this.dgvFMEA.Sort(newColumn, System.ComponentModel.ListSortDirection.Descending);
                }
            }
            else
            {
                MessageBox.Show("Please select a FMEA to Save As...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void rbtn_opentoviewfmea_Click(object sender, EventArgs e)
        {
        }

        #region Search
        /// <summary>
        /// Rebuilds the grid from scratch for the text in txtSearch and the field chosen in
        /// cmbSearchIn.
        /// </summary>
        private void btn_FindNow_Click(object sender, EventArgs e)
        {
            try
            {
                // icount is the index of the next row to fill. The grid is cleared first and every
                // match is appended with Rows.Add, so after three matches icount is 3 and the
                // fourth Rows.Add creates row 3. The counter is shared by all passes, so later
                // passes append after earlier ones.
                int icount = 0;
                dgvFMEA.Rows.Clear();
                // The first three cmbSearchIn entries are fixed header fields searched by column
                // name; any later index is a custom field whose tag ID is looked up in TagIDs at
                // the same position.
                if (cmbSearchIn.SelectedIndex < 3)
                {
                    //General Search
                    string sSrhFld = cmbSearchIn.SelectedItem.ToString();
                    // Display labels are mapped to column names; a label matching none of the
                    // three passes through unchanged and is used as the column name as it stands.
                    if (sSrhFld == "FMEA Number")
                        sSrhFld = "FmeaNo";
                    else if (sSrhFld == "FMEA Description")
                        sSrhFld = "FmeaDescription";
                    else if (sSrhFld == "Prepared By")
                        sSrhFld = "PreparedBy";

                    // The search text goes through ReplaceSingleQuotes_Underscore, the same
                    // conversion applied to header text when an FMEA is saved, and is wrapped in %
                    // wildcards for a contains match: "pump" becomes "%pump%".
                    string sSrhStr = "%" + ReplaceSingleQuotes_Underscore(txtSearch.Text.ToString()) + "%";
                    // A Database value other than "AccessDB" or "SqlDB" runs neither query pass
                    // and leaves the grid empty.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // First pass: FMEAs whose chosen field matches the pattern, one grid row
                        // per reader row, read straight from the open reader.
                        OleDbDataReader drSearch = con.searchFMEA(sSrhFld, sSrhStr);
                        while (drSearch.Read())
                        {
                            // Each match is appended as a blank row and then filled cell by cell
                            // through icount, so the cell names used here must exist as grid
                            // columns.
                            dgvFMEA.Rows.Add();
                            dgvFMEA.Rows[icount].Cells["dgv_FmeaID"].Value = drSearch["FmeaID"];
                            string srecFMEATYPE = drSearch["FMEAType"].ToString();
                            // Only a type code of exactly "D" is shown as a design FMEA; every
                            // other value, including an empty one, is labelled a process FMEA.
                            if (srecFMEATYPE == "D")
                                dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Design FMEA";
                            else
                                dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Process FMEA";
                            dgvFMEA.Rows[icount].Cells["FmeaNo"].Value = drSearch["FmeaNo"];
                            // Stored text is passed back through ReplaceUnderscore_SingleQuotes
                            // before display, the counterpart of the conversion applied on save.
                            dgvFMEA.Rows[icount].Cells["FmeaDesc"].Value = ReplaceUnderscore_SingleQuotes(drSearch["FmeaDescription"].ToString());
                            dgvFMEA.Rows[icount].Cells["PreparedBy"].Value = ReplaceUnderscore_SingleQuotes(drSearch["PreparedBy"].ToString());
                            // KeyDate is shown as a short date string in the current culture; a
                            // null or non-date value throws and ends the search in the catch
                            // below.
                            dgvFMEA.Rows[icount].Cells["KeyDate"].Value = Convert.ToDateTime(drSearch["KeyDate"]).ToShortDateString();
                            icount = icount + 1;
                        }
                        drSearch.Close();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL first pass reads its reader directly, just like the OleDb one,
                        // before any nested query is issued.
                        SqlDataReader drSearch = sqlcon.searchFMEA(sSrhFld, sSrhStr);
                        while (drSearch.Read())
                        {
                            dgvFMEA.Rows.Add();
                            dgvFMEA.Rows[icount].Cells["dgv_FmeaID"].Value = drSearch["FmeaID"];
                            string srecFMEATYPE = drSearch["FMEAType"].ToString();
                            if (srecFMEATYPE == "D")
                                dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Design FMEA";
                            else
                                dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Process FMEA";
                            dgvFMEA.Rows[icount].Cells["FmeaNo"].Value = drSearch["FmeaNo"];
                            dgvFMEA.Rows[icount].Cells["FmeaDesc"].Value = ReplaceUnderscore_SingleQuotes(drSearch["FmeaDescription"].ToString());
                            dgvFMEA.Rows[icount].Cells["PreparedBy"].Value = ReplaceUnderscore_SingleQuotes(drSearch["PreparedBy"].ToString());
                            dgvFMEA.Rows[icount].Cells["KeyDate"].Value = Convert.ToDateTime(drSearch["KeyDate"]).ToShortDateString();
                            icount = icount + 1;
                        }
                        drSearch.Close();
                    }

                    // The user ID setting must parse as an int; otherwise the second pass never
                    // runs and the catch reports no FMEAs, while rows from the first pass stay in
                    // the grid.
                    int currentUserID = int.Parse(Properties.Settings.Default.UserID.ToString());
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        //Based on tagging
                        OleDbDataReader drFmeaIDs = con.selectFMEAsForUser(currentUserID);
                        // Second pass: for each FMEA ID returned for the current user,
                        // searchFMEANR runs with that ID and the same field and pattern, and its
                        // rows are appended after the first pass.
                        while (drFmeaIDs.Read())
                        {
                            int FmeaID = int.Parse(drFmeaIDs["FmeaID"].ToString());
                            OleDbDataReader drSearch = con.searchFMEANR(FmeaID, sSrhFld, sSrhStr);
                            while (drSearch.Read())
                            {
                                dgvFMEA.Rows.Add();
                                dgvFMEA.Rows[icount].Cells["dgv_FmeaID"].Value = drSearch["FmeaID"];
                                string srecFMEATYPE = drSearch["FMEAType"].ToString();
                                if (srecFMEATYPE == "D")
                                    dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Design FMEA";
                                else
                                    dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Process FMEA";
                                dgvFMEA.Rows[icount].Cells["FmeaNo"].Value = drSearch["FmeaNo"];
                                dgvFMEA.Rows[icount].Cells["FmeaDesc"].Value = ReplaceUnderscore_SingleQuotes(drSearch["FmeaDescription"].ToString());
                                dgvFMEA.Rows[icount].Cells["PreparedBy"].Value = ReplaceUnderscore_SingleQuotes(drSearch["PreparedBy"].ToString());
                                dgvFMEA.Rows[icount].Cells["KeyDate"].Value = Convert.ToDateTime(drSearch["KeyDate"]).ToShortDateString();
                                icount = icount + 1;
                            }
                            drSearch.Close();
                        }
                        drFmeaIDs.Close();
                        // The connection is closed only once the outer ID reader has been read to
                        // the end and closed.
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        //Based on tagging
                        SqlDataReader drFmeaIDs = sqlcon.selectFMEAsForUser(currentUserID);
                        DataTable tblFmeasIDs = new DataTable();
                        // The ID list is loaded into a DataTable first, so every ID is read before
                        // any searchFMEANR query is issued on sqlcon; each nested SQL query below
                        // follows the same buffer-then-iterate pattern.
                        tblFmeasIDs.Load(drFmeaIDs);
                        foreach (DataRow drFmeaIDs1 in tblFmeasIDs.Rows)
                        {
                            // IDs are parsed through their string form, so a null FmeaID throws
                            // into the catch.
                            int FmeaID = int.Parse(drFmeaIDs1["FmeaID"].ToString());
                            SqlDataReader drSearch = sqlcon.searchFMEANR(FmeaID, sSrhFld, sSrhStr);
                            DataTable tblsearches = new DataTable();
                            // Each per-ID result set is likewise buffered and then copied into the
                            // grid with the same column mapping as the first pass.
                            tblsearches.Load(drSearch);
                            foreach (DataRow tblsearches1 in tblsearches.Rows)
                            {
                                dgvFMEA.Rows.Add();
                                dgvFMEA.Rows[icount].Cells["dgv_FmeaID"].Value = tblsearches1["FmeaID"];
                                string srecFMEATYPE = tblsearches1["FMEAType"].ToString();
                                if (srecFMEATYPE == "D")
                                    dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Design FMEA";
                                else
                                    dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Process FMEA";
                                dgvFMEA.Rows[icount].Cells["FmeaNo"].Value = tblsearches1["FmeaNo"];
                                dgvFMEA.Rows[icount].Cells["FmeaDesc"].Value = ReplaceUnderscore_SingleQuotes(tblsearches1["FmeaDescription"].ToString());
                                dgvFMEA.Rows[icount].Cells["PreparedBy"].Value = ReplaceUnderscore_SingleQuotes(tblsearches1["PreparedBy"].ToString());
                                dgvFMEA.Rows[icount].Cells["KeyDate"].Value = Convert.ToDateTime(tblsearches1["KeyDate"]).ToShortDateString();
                                icount = icount + 1;
                            }
                            drSearch.Close();
                        }
                        drFmeaIDs.Close();
                        sqlcon.CloseConnection();
                    }
                }
                else
                {
                    //Search in Custom Fields Search
                    int tagid = int.Parse(TagIDs[cmbSearchIn.SelectedIndex].ToString());
                    // Custom-field search: TagIDs must hold a numeric entry at every combo index
                    // past the first three; a missing or non-numeric entry throws into the catch.
                    string sSrhStr = "%" + ReplaceSingleQuotes_Underscore(txtSearch.Text.ToString()) + "%";
                    int currentUserID = int.Parse(Properties.Settings.Default.UserID.ToString());
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // searchFMEA_CustomFields returns the FMEAs whose value for that custom
                        // field matches the pattern; each returned ID drives two further lookups.
                        OleDbDataReader drFieldValues = con.searchFMEA_CustomFields(tagid, sSrhStr);
                        while (drFieldValues.Read())
                        {
                            int FmeaID = int.Parse(drFieldValues["FmeaID"].ToString());
                            // The rows from searchRFMEA_CustomFields are added for every matching
                            // ID.
                            OleDbDataReader drvaules = con.searchRFMEA_CustomFields(FmeaID);
                            while (drvaules.Read())
                            {
                                dgvFMEA.Rows.Add();
                                dgvFMEA.Rows[icount].Cells["dgv_FmeaID"].Value = drvaules["FmeaID"];
                                string srecFMEATYPE = drvaules["FMEAType"].ToString();
                                if (srecFMEATYPE == "D")
                                    dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Design FMEA";
                                else
                                    dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Process FMEA";
                                dgvFMEA.Rows[icount].Cells["FmeaNo"].Value = drvaules["FmeaNo"];
                                dgvFMEA.Rows[icount].Cells["FmeaDesc"].Value = ReplaceUnderscore_SingleQuotes(drvaules["FmeaDescription"].ToString());
                                dgvFMEA.Rows[icount].Cells["PreparedBy"].Value = ReplaceUnderscore_SingleQuotes(drvaules["PreparedBy"].ToString());
                                dgvFMEA.Rows[icount].Cells["KeyDate"].Value = Convert.ToDateTime(drvaules["KeyDate"]).ToShortDateString();
                                icount = icount + 1;
                            }
                            drvaules.Close();
                            //Based on tagging
                            OleDbDataReader drFmeaIDs = con.selectFMEAsForUser(currentUserID);
                            // The current user's FMEA IDs are read again for each matched FMEA,
                            // and only an ID equal to the matched one adds the rows from
                            // searchNRFMEA_CustomFields. Example: matches 5 and 9 with user IDs 9
                            // and 12 give the first lookup's rows for 5 and 9, plus the second
                            // lookup's rows for 9 only.
                            while (drFmeaIDs.Read())
                            {
                                int fmeaids = int.Parse(drFmeaIDs["FmeaID"].ToString());
                                if (fmeaids == FmeaID)
                                {
                                    // This reader is opened while both the matched-ID and user-ID
                                    // readers on con are still being read.
                                    OleDbDataReader drNRCFFMEA = con.searchNRFMEA_CustomFields(fmeaids);
                                    while (drNRCFFMEA.Read())
                                    {
                                        dgvFMEA.Rows.Add();
                                        dgvFMEA.Rows[icount].Cells["dgv_FmeaID"].Value = drNRCFFMEA["FmeaID"];
                                        string srecFMEATYPE = drNRCFFMEA["FMEAType"].ToString();
                                        if (srecFMEATYPE == "D")
                                            dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Design FMEA";
                                        else
                                            dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Process FMEA";
                                        dgvFMEA.Rows[icount].Cells["FmeaNo"].Value = drNRCFFMEA["FmeaNo"];
                                        dgvFMEA.Rows[icount].Cells["FmeaDesc"].Value = ReplaceUnderscore_SingleQuotes(drNRCFFMEA["FmeaDescription"].ToString());
                                        dgvFMEA.Rows[icount].Cells["PreparedBy"].Value = ReplaceUnderscore_SingleQuotes(drNRCFFMEA["PreparedBy"].ToString());
                                        dgvFMEA.Rows[icount].Cells["KeyDate"].Value = Convert.ToDateTime(drNRCFFMEA["KeyDate"]).ToShortDateString();
                                        icount = icount + 1;
                                    }
                                    drNRCFFMEA.Close();
                                }
                            }
                        }
                        drFieldValues.Close();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // Same flow as the OleDb branch, but every reader is buffered into a
                        // DataTable before its rows are used, so each nested sqlcon query starts
                        // only after the previous result set has been read.
                        SqlDataReader drFieldValues = sqlcon.searchFMEA_CustomFields(tagid, sSrhStr);
                        DataTable tblValuesCustomFie = new DataTable();
                        tblValuesCustomFie.Load(drFieldValues);
                        foreach (DataRow drFieldValues1 in tblValuesCustomFie.Rows)
                        {
                            int FmeaID = int.Parse(drFieldValues1["FmeaID"].ToString());
                            SqlDataReader drvaules = sqlcon.searchRFMEA_CustomFields(FmeaID);
                            DataTable tblvalues = new DataTable();
                            tblvalues.Load(drvaules);
                            foreach (DataRow tblvalues1 in tblvalues.Rows)
                            {
                                dgvFMEA.Rows.Add();
                                dgvFMEA.Rows[icount].Cells["dgv_FmeaID"].Value = tblvalues1["FmeaID"];
                                string srecFMEATYPE = tblvalues1["FMEAType"].ToString();
                                if (srecFMEATYPE == "D")
                                    dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Design FMEA";
                                else
                                    dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Process FMEA";
                                dgvFMEA.Rows[icount].Cells["FmeaNo"].Value = tblvalues1["FmeaNo"];
                                dgvFMEA.Rows[icount].Cells["FmeaDesc"].Value = ReplaceUnderscore_SingleQuotes(tblvalues1["FmeaDescription"].ToString());
                                dgvFMEA.Rows[icount].Cells["PreparedBy"].Value = ReplaceUnderscore_SingleQuotes(tblvalues1["PreparedBy"].ToString());
                                dgvFMEA.Rows[icount].Cells["KeyDate"].Value = Convert.ToDateTime(tblvalues1["KeyDate"]).ToShortDateString();
                                icount = icount + 1;
                            }
                            // The user's FMEA ID list is fetched and buffered again for every
                            // matched custom-field FMEA.
                            drvaules.Close();
                            //Based on tagging
                            SqlDataReader drFmeaIDs = sqlcon.selectFMEAsForUser(currentUserID);
                            DataTable tblfmeaids = new DataTable();
                            tblfmeaids.Load(drFmeaIDs);
                            foreach (DataRow tblfmeaids1 in tblfmeaids.Rows)
                            {
                                int fmeaids = int.Parse(tblfmeaids1["FmeaID"].ToString());
                                if (fmeaids == FmeaID)
                                {
                                    SqlDataReader drNRCFFMEA = sqlcon.searchNRFMEA_CustomFields(fmeaids);
                                    DataTable tblNRFmeas = new DataTable();
                                    tblNRFmeas.Load(drNRCFFMEA);
                                    foreach (DataRow tblnrsfmea in tblNRFmeas.Rows)
                                    {
                                        dgvFMEA.Rows.Add();
                                        dgvFMEA.Rows[icount].Cells["dgv_FmeaID"].Value = tblnrsfmea["FmeaID"];
                                        string srecFMEATYPE = tblnrsfmea["FMEAType"].ToString();
                                        if (srecFMEATYPE == "D")
                                            dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Design FMEA";
                                        else
                                            dgvFMEA.Rows[icount].Cells["FMEAType"].Value = "Process FMEA";
                                        dgvFMEA.Rows[icount].Cells["FmeaNo"].Value = tblnrsfmea["FmeaNo"];
                                        dgvFMEA.Rows[icount].Cells["FmeaDesc"].Value = ReplaceUnderscore_SingleQuotes(tblnrsfmea["FmeaDescription"].ToString());
                                        dgvFMEA.Rows[icount].Cells["PreparedBy"].Value = ReplaceUnderscore_SingleQuotes(tblnrsfmea["PreparedBy"].ToString());
                                        dgvFMEA.Rows[icount].Cells["KeyDate"].Value = Convert.ToDateTime(tblnrsfmea["KeyDate"]).ToShortDateString();
                                        icount = icount + 1;
                                    }
                                    drNRCFFMEA.Close();
                                }
                            }
                        }
                        drFieldValues.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the search, whether a parse failure, a missing column or a
                // query error, ends with this message; rows already added before the failure
                // remain in the grid.
                MessageBox.Show("No FMEAs found.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Clears the search box and reloads the list for the current cmbPDAll filter.
        /// </summary>
        private void btn_ShowAll_Click(object sender, EventArgs e)
        {
            txtSearch.Text = "";
            cmbPDAll.SelectedIndex = cmbPDAll.SelectedIndex;
            // Assigning the current index again raises no change event, so the handler is called
            // directly to repopulate the grid.
            cmbPDAll_SelectedIndexChanged(sender, e);
        }
        #endregion

        /// <summary>
        /// Shows the new-FMEA dialog set up for a design FMEA, writes the header, core team, edit
        /// privilege and custom field values, then opens the new FMEA in a tree window.
        /// </summary>
        public void rbtn_newdesignfmea_Click(object sender, EventArgs e)
        {
            // NewFMEAFlag is cleared only after the core team has been written.
            NewFMEAFlag = true;
                frmNewFMEA newfmea = new frmNewFMEA(IscloudLogin);
                newfmea.Text = "New Design FMEA";
                // The dialog is fixed to a design FMEA: the type box is filled and made read-only,
                // and the labels use design wording.
                newfmea.txtFmeaType.Text = "Design FMEA";
                newfmea.lblDesignResp.Text = "Design Responsibility : ";
                newfmea.lblSystemName.Text = "System/Subsystem/Component : ";
                newfmea.txtFmeaType.ReadOnly = true;
                // The third privilege entry is the default, which maps to privilege value 2 when
                // saved.
                newfmea.cmbEditPriviledge.SelectedItem = newfmea.cmbEditPriviledge.Items[2];
                // Clearing FmeaID keeps a previously selected FMEA from being taken as the one
                // being created.
                Properties.Settings.Default.FmeaID = "";
                // The same dialog instance is shown again after a validation failure, so the
                // user's entries are kept; every other outcome reaches the break and ends the
                // loop.
                while (true)
                {
                    DialogResult result = DialogResult.None;
                    result = newfmea.ShowDialog();
                    try
                    {
                        if (result == DialogResult.OK)
                        {
                            // frmNewFMEA.txtDesignResp and frmNewFMEA.UserID are reached through
                            // the class, not the dialog instance, so they are static members
                            // shared by every frmNewFMEA.
                            if (newfmea.txtFmeaNo.Text == "" || newfmea.dtpFmeaDate.Value == null || newfmea.dtpKeyDate.Value == null || frmNewFMEA.txtDesignResp.Text == "" || newfmea.txtPrepBy.Text == "")
                            {
                                MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                // continue goes back to ShowDialog with the entered values still
                                // in place.
                                continue;
                            }
                            else
                            {
                                // Free-text header fields go through
                                // ReplaceSingleQuotes_Underscore before storage; the prepared-by
                                // and design-responsibility values are passed as typed.
                                string sFmeaNo = ReplaceSingleQuotes_Underscore(newfmea.txtFmeaNo.Text.ToString());
                                string sFmeaDesc = ReplaceSingleQuotes_Underscore(newfmea.txtFmeaDesc.Text.ToString());
                                string sSystemName = ReplaceSingleQuotes_Underscore(newfmea.txtSystemName.Text.ToString());
                                string sMYP = ReplaceSingleQuotes_Underscore(newfmea.txtMYP.Text.ToString());
                                // With neither release button checked, the release status is saved
                                // as an empty string.
                                string sType = "";
                                if (newfmea.rdbReleased.Checked == true)
                                    sType = "Released";
                                else if (newfmea.rdbNotReleased.Checked == true)
                                    sType = "Not Released";

                                if (Properties.Settings.Default.Database == "AccessDB")
                                {
                                    // The expected ID is the value read before the insert plus
                                    // one; the value is read again after the insert and wins if it
                                    // differs. Example: 41 before gives 42 expected; if 42 is read
                                    // afterwards, 42 is used, and if 45 is read, 45 is used.
                                    int iFmeaid = con.readNewFmeaID();
                                    iFmeaid = iFmeaid + 1;
                                    con.insertHeadersDetails(sFmeaNo, sFmeaDesc, newfmea.txtFmeaType.Text, sSystemName, newfmea.dtpFmeaDate.Value, newfmea.dtpKeyDate.Value, frmNewFMEA.txtDesignResp.Text, newfmea.txtPrepBy.Text, sMYP, sType);
                                    con.CloseConnection();
                                    Properties.Settings.Default.FmeaID = "";
                                    int iFmeaidnew = con.readNewFmeaID();
                                    if (iFmeaid != iFmeaidnew)
                                        Properties.Settings.Default.FmeaID = iFmeaidnew.ToString();
                                    else
                                        Properties.Settings.Default.FmeaID = iFmeaid.ToString();
                                    con.CloseConnection();

                                    // Core-team rows for the new ID are deleted before inserting,
                                    // so the team holds only the users chosen in the dialog, each
                                    // inserted with the code "O".
                                    OleDbCommand ocdDeleteCT = con.deleteCoreTeam(int.Parse(Properties.Settings.Default.FmeaID));
                                    ocdDeleteCT.ExecuteNonQuery();
                                    con.CloseConnection();
                                    string sFmeaID = Properties.Settings.Default.FmeaID;

                                    // frmNewFMEA.UserID holds user IDs as strings; each must parse
                                    // as an int, or the catch reports a save failure after the
                                    // header has already been written.
                                    for (int iTemp = 0; iTemp < frmNewFMEA.UserID.Length; iTemp++)
                                    {
                                        OleDbCommand ocdInsertCT = con.insertCoreTeam(int.Parse(Properties.Settings.Default.FmeaID), int.Parse(frmNewFMEA.UserID[iTemp]), "O");
                                        ocdInsertCT.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                    NewFMEAFlag = false;
                                    Properties.Settings.Default.PriviViewOnly = false;
                                    int iImage = 2;
                                    // The position of the selected privilege item becomes the
                                    // stored value: Items[0] gives 0, Items[1] gives 1, and
                                    // anything else stays 2.
                                    if (newfmea.cmbEditPriviledge.SelectedItem == newfmea.cmbEditPriviledge.Items[0])
                                        iImage = 0;
                                    else if (newfmea.cmbEditPriviledge.SelectedItem == newfmea.cmbEditPriviledge.Items[1])
                                        iImage = 1;
                                    else if (newfmea.cmbEditPriviledge.SelectedItem == newfmea.cmbEditPriviledge.Items[2])
                                        iImage = 2;
                                    OleDbCommand ocdEditPriviledge = con.insertEditPriviledgeDetails(int.Parse(Properties.Settings.Default.FmeaID), iImage);
                                    ocdEditPriviledge.ExecuteNonQuery();
                                    con.CloseConnection();

                                    // Custom field rows with a null or empty value are skipped;
                                    // each stored value is keyed by the field ID kept in the row's
                                    // Tag, which must parse as an int.
                                    for (int i = 0; i < newfmea.dgvCustomFieldValues.Rows.Count; i++)
                                    {
                                        if (newfmea.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value != null)
                                        {
                                            if (newfmea.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value.ToString() != "")
                                            {
                                                OleDbCommand ocdInsertCFValues = con.insertCustomFieldValues(int.Parse(Properties.Settings.Default.FmeaID), int.Parse(newfmea.dgvCustomFieldValues.Rows[i].Tag.ToString()), ReplaceSingleQuotes_Underscore(newfmea.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value.ToString()));
                                                ocdInsertCFValues.ExecuteNonQuery();
                                                con.CloseConnection();
                                            }
                                        }
                                    }
                                }
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                {
                                    // The same save sequence runs through sqlcon's SqlCommand
                                    // objects, including the same expected-versus-reread ID
                                    // choice.
                                    int iFmeaid = sqlcon.readNewFmeaID();
                                    iFmeaid = iFmeaid + 1;
                                    sqlcon.insertHeadersDetails(sFmeaNo, sFmeaDesc, newfmea.txtFmeaType.Text, sSystemName, newfmea.dtpFmeaDate.Value, newfmea.dtpKeyDate.Value, frmNewFMEA.txtDesignResp.Text, newfmea.txtPrepBy.Text, sMYP, sType);
                                    sqlcon.CloseConnection();
                                    Properties.Settings.Default.FmeaID = "";
                                    int iFmeaidnew = sqlcon.readNewFmeaID();
                                    if (iFmeaid != iFmeaidnew)
                                        Properties.Settings.Default.FmeaID = iFmeaidnew.ToString();
                                    else
                                        Properties.Settings.Default.FmeaID = iFmeaid.ToString();
                                    con.CloseConnection();

                                    SqlCommand ocdDeleteCT = sqlcon.deleteCoreTeam(int.Parse(Properties.Settings.Default.FmeaID));
                                    ocdDeleteCT.ExecuteNonQuery();
                                    sqlcon.CloseConnection();

                                    string sFmeaID = Properties.Settings.Default.FmeaID;
                                    // Each core-team insert is executed and the connection closed
                                    // before the next member is written.
                                    for (int iTemp = 0; iTemp < frmNewFMEA.UserID.Length; iTemp++)
                                    {
                                        SqlCommand ocdInsertCT = sqlcon.insertCoreTeam(int.Parse(Properties.Settings.Default.FmeaID), int.Parse(frmNewFMEA.UserID[iTemp]), "O");
                                        ocdInsertCT.ExecuteNonQuery();
                                        sqlcon.CloseConnection();
                                    }
                                    NewFMEAFlag = false;
                                    Properties.Settings.Default.PriviViewOnly = false;
                                    int iImage = 2;
                                    if (newfmea.cmbEditPriviledge.SelectedItem == newfmea.cmbEditPriviledge.Items[0])
                                        iImage = 0;
                                    else if (newfmea.cmbEditPriviledge.SelectedItem == newfmea.cmbEditPriviledge.Items[1])
                                        iImage = 1;
                                    else if (newfmea.cmbEditPriviledge.SelectedItem == newfmea.cmbEditPriviledge.Items[2])
                                        iImage = 2;
                                    SqlCommand ocdEditPriviledge = sqlcon.insertEditPriviledgeDetails(int.Parse(Properties.Settings.Default.FmeaID), iImage);
                                    ocdEditPriviledge.ExecuteNonQuery();
                                    sqlcon.CloseConnection();

                                    // Custom field values follow the same null-or-empty skip and
                                    // Tag-keyed insert as the OleDb branch.
                                    for (int i = 0; i < newfmea.dgvCustomFieldValues.Rows.Count; i++)
                                    {
                                        if (newfmea.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value != null)
                                        {
                                            if (newfmea.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value.ToString() != "")
                                            {
                                                SqlCommand ocdInsertCFValues = sqlcon.insertCustomFieldValues(int.Parse(Properties.Settings.Default.FmeaID), int.Parse(newfmea.dgvCustomFieldValues.Rows[i].Tag.ToString()), ReplaceSingleQuotes_Underscore(newfmea.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value.ToString()));
                                                ocdInsertCFValues.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                            }
                                        }
                                    }
                                }
                                // Once saved, the new FMEA opens in a frmFMEATree window with the
                                // new ID as both FMEAID and Tag, parented to the currently active
                                // form and docked to fill it.
                                Properties.Settings.Default.NewFMEA = true;
                                string message = "You have an Edit Privilege to this FMEA";
                                frmFMEATree x = new frmFMEATree(IscloudLogin);

                                x.FMEAID = int.Parse(Properties.Settings.Default.FmeaID);
                                x.Tag = int.Parse(Properties.Settings.Default.FmeaID);
                                x.message = message;
                                x.MdiParent = ActiveForm;

                                // Both view-only flags are cleared so the tree window opens with
                                // edit rights, matching the message passed to it.
                                Properties.Settings.Default.chkvieworeditclick = false;
                                Properties.Settings.Default.PriviViewOnly = false;

                                x.Show();
                                x.BringToFront();
                                x.Dock = DockStyle.Fill;

                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while saving shows this error and the loop ends; rows
                        // written before the failure are not undone here.
                        MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Reached after a save, a cancel or a save error, so the dialog is shown again
                    // only through the blank-field check.
                    break;
                }
        }
    }
}

/*
 * Handles the home page's fault tree (FTA) and event tree (ETA) lists: deleting an entry,
 * filtering and resetting the FTA grid, and creating or opening an ETA document. Every data step
 * branches on Properties.Settings.Default.Database, using the OleDb helper con for "AccessDB" and
 * the SQL helper sqlcon for "SqlDB"; with any other value the delete, search and show-all handlers
 * do no database work. Records are looked up by the grid's toolname cell after
 * ReplaceSingleQuotes_Underscore, and names read back pass through ReplaceUnderscore_SingleQuotes
 * before display. Grids are refilled by clearing them and appending one row per Read_AllFEB
 * record, with the preparedby column filled through readDisplayName.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace FMEAWindows
{
    public partial class frmHomePage : Form
    {
        /// <summary>
        /// Deletes the FTA entry selected in dgv_DFMEAFTA, then reloads the grids. It resolves the
        /// record's febid and linkage count, refuses the delete if the record is restricted to
        /// another user, then shows exactly one confirmation. A linked record gets the "still
        /// delete?" prompt and, on Yes, loses its links and master row. An unlinked record gets
        /// "are you sure?" and, on Yes, loses only its master row. An empty grid makes the handler
        /// do nothing.
        /// </summary>
        private void btn_DeleteDFMEAFTA_Click(object sender, EventArgs e)
        {
            if (dgv_DFMEAFTA.Rows.Count > 0)
            {
                // febid identifies the master record for the selected name under the FTA document
                // type, and linkage is what getFEBLinkage returns for it, treated below as linked
                // when greater than zero. Both stay 0 when the database setting matches neither
                // branch.
                int febid = 0, linkage = 0;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The displayed name is converted back with ReplaceSingleQuotes_Underscore so
                    // it matches the form in which names are stored and later read back.
                    febid = con.getFEBID(ReplaceSingleQuotes_Underscore(dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), Convert.ToInt32(DocType.FTA));
                    linkage = con.getFEBLinkage(febid);
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    febid = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), Convert.ToInt32(DocType.FTA));
                    linkage = sqlcon.getFEBLinkage(febid);
                }
                // yesno holds the answer to the linked-delete prompt (1 means delete), and
                // linkageyn records whether that prompt was shown. Together they let only one of
                // the two delete paths below run.
                int yesno = 0;
                int linkageyn = 0;
                // cnt is the FTA document type, reused for every Read_AllFEB reload in this
                // handler.
                int cnt = Convert.ToInt32(DocType.FTA);
                int i = 0;
                int userid = 0;
                //Privileges
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Privilege rule: a Priviledge of 0 lets only the owning UserID delete, while
                    // any other value, or no row from Read_FEBData, lets the delete go on.
                    // Example: Priviledge 0, owner 7, current user 3 shows the warning and returns
                    // before anything is removed.
                    OleDbDataReader dr = con.Read_FEBData(ReplaceSingleQuotes_Underscore(dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), Convert.ToInt32(DocType.FTA));
                    if (dr.Read())
                    {
                        int prev = -1; int user = 0;
                        // Both columns go through ToString and Convert.ToInt32, so a DBNull value
                        // becomes an empty string and throws FormatException.
                        prev = Convert.ToInt32(dr["Priviledge"].ToString());
                        user = Convert.ToInt32(dr["UserID"].ToString());
                        if (prev == 0)
                        {
                            if (user != Properties.Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }

                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // Same privilege rule as the Access branch; this reader is closed once the
                    // check passes.
                    SqlDataReader dr = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), Convert.ToInt32(DocType.FTA));
                    if (dr.Read())
                    {
                        int prev = -1; int user = 0;
                        prev = Convert.ToInt32(dr["Priviledge"].ToString());
                        user = Convert.ToInt32(dr["UserID"].ToString());
                        if (prev == 0)
                        {
                            if (user != Properties.Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    dr.Close();
                }

                //Linkage
                if (linkage > 0)
                {
                    // Setting linkageyn here skips the plain confirmation at the end whatever the
                    // answer, so a No leaves the record and the grids untouched.
                    linkageyn = 1; //yes
                    switch (MessageBox.Show("Warning this '" + dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString() + "' is linked to FMEAs\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            yesno = 1;
                            break;
                        case DialogResult.No:
                            yesno = 0;
                            break;
                    }
                }
                if (yesno == 1) //so if you want to delete it. even if its linked
                {
                    // Linked delete: the linkage rows for febid are removed before the master
                    // record, so no link remains that points at a master that is gone. Each
                    // command's connection is closed right after it runs.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand cmd;
                        cmd = con.deleteFEB_Linkage(febid);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                        cmd = con.deleteMasterFEB(febid);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                        // The row is removed locally, but both grids are then cleared and rebuilt,
                        // so what they finally show comes from Read_AllFEB, not from this removal.
                        dgv_DFMEAFTA.Rows.RemoveAt(dgv_DFMEAFTA.CurrentRow.Index);
                        i = 0;
                        #region DFMEAFTA
                        // i is the index of the row just appended. After Rows.Clear the first Add
                        // creates row 0 and the next row 1, which is why i is reset to 0 before
                        // each reload.
                        OleDbDataReader DFMEAFTAdr = con.Read_AllFEB(cnt);
                        dgv_DFMEAFTA.Rows.Clear();
                        while (DFMEAFTAdr.Read())
                        {
                            dgv_DFMEAFTA.Rows.Add();
                            dgv_DFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(DFMEAFTAdr["Name"].ToString());
                            userid = Convert.ToInt32(DFMEAFTAdr["UserID"].ToString());
                            // preparedby shows the display name looked up for each record's
                            // UserID, not the raw id.
                            dgv_DFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            i++;
                        }
                        con.CloseConnection();

                        #endregion
                        i = 0;
                        #region PFMEAFTA
                        // dgv_PFMEAFTA is refilled from the same Read_AllFEB(cnt) call as the
                        // DFMEA grid, so both list the FTA records.
                        OleDbDataReader PFMEAFTAdr = con.Read_AllFEB(cnt);
                        dgv_PFMEAFTA.Rows.Clear();
                        while (PFMEAFTAdr.Read())
                        {
                            dgv_PFMEAFTA.Rows.Add();
                            dgv_PFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(PFMEAFTAdr["Name"].ToString());
                            userid = Convert.ToInt32(PFMEAFTAdr["UserID"].ToString());
                            dgv_PFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            i++;
                        }
                        con.CloseConnection();
                        #endregion
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // SQL Server version of the linked delete: links first, then the master
                        // record, each followed by CloseConnection.
                        SqlCommand cmd;
                        cmd = sqlcon.deleteFEB_Linkage(febid);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        cmd = sqlcon.deleteMasterFEB(febid);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        dgv_DFMEAFTA.Rows.RemoveAt(dgv_DFMEAFTA.CurrentRow.Index);
                        i = 0;
                        #region DFMEAFTA
                        // The reader is loaded fully into a DataTable first, so the per-row
                        // readDisplayName lookups on sqlcon run only after the reader has been
                        // read to its end.
                        SqlDataReader DFMEAFTAdr = sqlcon.Read_AllFEB(cnt);
                        DataTable dt1 = new DataTable();
                        dt1.Load(DFMEAFTAdr);
                        dgv_DFMEAFTA.Rows.Clear();
                        foreach (DataRow row1 in dt1.Rows)
                        {
                            dgv_DFMEAFTA.Rows.Add();
                            dgv_DFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row1["Name"].ToString());
                            userid = Convert.ToInt32(row1["UserID"].ToString());
                            dgv_DFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            i++;
                        }
                        //closing the table
                        DFMEAFTAdr.Close();

                        //closing the connection
                        sqlcon.CloseConnection();

                        #endregion
                        i = 0;
                        #region PFMEAFTA
                        SqlDataReader PFMEAFTAdr = sqlcon.Read_AllFEB(cnt);
                        DataTable dt2 = new DataTable();
                        dt2.Load(PFMEAFTAdr);
                        dgv_PFMEAFTA.Rows.Clear();
                        foreach (DataRow row2 in dt2.Rows)
                        {
                            dgv_PFMEAFTA.Rows.Add();
                            dgv_PFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row2["Name"].ToString());
                            userid = Convert.ToInt32(row2["UserID"].ToString());
                            dgv_PFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            i++;
                        }
                        //closing the table
                        PFMEAFTAdr.Close();

                        //closing the connection
                        sqlcon.CloseConnection();
                        #endregion
                    }
                }
                // Unlinked path, reached only when the linked prompt never appeared. On Yes it
                // deletes just the master record, because getFEBLinkage reported no links, then
                // reloads both grids as above. On No nothing changes.
                if (linkageyn == 0)
                {
                    switch (MessageBox.Show("Are you sure you want to delete '" + dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand cmd;
                                cmd = con.deleteMasterFEB(febid);
                                cmd.ExecuteNonQuery();
                                con.CloseConnection();
                                // As in the linked path, this local removal is overwritten by the
                                // full reload that follows.
                                dgv_DFMEAFTA.Rows.RemoveAt(dgv_DFMEAFTA.CurrentRow.Index);
                                i = 0;
                                #region DFMEAFTA
                                OleDbDataReader DFMEAFTAdr = con.Read_AllFEB(cnt);
                                dgv_DFMEAFTA.Rows.Clear();
                                while (DFMEAFTAdr.Read())
                                {
                                    dgv_DFMEAFTA.Rows.Add();
                                    dgv_DFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(DFMEAFTAdr["Name"].ToString());
                                    userid = Convert.ToInt32(DFMEAFTAdr["UserID"].ToString());
                                    dgv_DFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    i++;
                                }
                                con.CloseConnection();
                                #endregion
                                i = 0;
                                #region PFMEAFTA
                                OleDbDataReader PFMEAFTAdr = con.Read_AllFEB(cnt);
                                dgv_PFMEAFTA.Rows.Clear();
                                while (PFMEAFTAdr.Read())
                                {
                                    dgv_PFMEAFTA.Rows.Add();
                                    dgv_PFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(PFMEAFTAdr["Name"].ToString());
                                    userid = Convert.ToInt32(PFMEAFTAdr["UserID"].ToString());
                                    dgv_PFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    i++;
                                }
                                con.CloseConnection();
                                #endregion
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand cmd;
                                cmd = sqlcon.deleteMasterFEB(febid);
                                cmd.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                dgv_DFMEAFTA.Rows.RemoveAt(dgv_DFMEAFTA.CurrentRow.Index);
                                i = 0;
                                #region DFMEAFTA
                                // SQL reload: the table is materialised before the display-name
                                // lookups, then the reader and the connection are closed.
                                SqlDataReader DFMEAFTAdr = sqlcon.Read_AllFEB(cnt);
                                DataTable dt1 = new DataTable();
                                dt1.Load(DFMEAFTAdr);
                                dgv_DFMEAFTA.Rows.Clear();
                                foreach (DataRow row1 in dt1.Rows)
                                {
                                    dgv_DFMEAFTA.Rows.Add();
                                    dgv_DFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row1["Name"].ToString());
                                    userid = Convert.ToInt32(row1["UserID"].ToString());
                                    dgv_DFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    i++;
                                }
                                //closing the table
                                DFMEAFTAdr.Close();

                                //closing the connection
                                sqlcon.CloseConnection();
                                #endregion
                                i = 0;
                                #region PFMEAFTA
                                SqlDataReader PFMEAFTAdr = sqlcon.Read_AllFEB(cnt);
                                DataTable dt2 = new DataTable();
                                dt2.Load(PFMEAFTAdr);
                                dgv_PFMEAFTA.Rows.Clear();
                                foreach (DataRow row2 in dt2.Rows)
                                {
                                    dgv_PFMEAFTA.Rows.Add();
                                    dgv_PFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row2["Name"].ToString());
                                    userid = Convert.ToInt32(row2["UserID"].ToString());
                                    dgv_PFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    i++;
                                }
                                //closing the table
                                PFMEAFTAdr.Close();

                                //closing the connection
                                sqlcon.CloseConnection();
                                #endregion
                            }
                            break;
                        case DialogResult.No:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Filters dgv_DFMEAFTA to FTA records whose stored Name contains the search text.
        /// String.Contains is ordinal and case-sensitive, and it runs on the name before
        /// ReplaceUnderscore_SingleQuotes is applied. An empty search matches every record.
        /// Example: "Pump" keeps "Pump Seal" but drops "pump seal".
        /// </summary>
        private void btn_DFMEAFTAfindnow_Click(object sender, EventArgs e)
        {
            int i = 0;
            int cnt = Convert.ToInt32(DocType.FTA);
            int userid = 0;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr;
                dr = con.Read_AllFEB(cnt);
                dgv_DFMEAFTA.Rows.Clear();
                while (dr.Read())
                {
                    // Rows are appended only for matches, so i counts matches and stays equal to
                    // the index of the row just added.
                    if (dr["Name"].ToString().Contains(txt_DFMEAFTAsearch.Text))
                    {
                        dgv_DFMEAFTA.Rows.Add();
                        dgv_DFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                        userid = Convert.ToInt32(dr["UserID"].ToString());
                        dgv_DFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                        i++;
                    }
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader dr;
                dr = sqlcon.Read_AllFEB(cnt);
                DataTable dt1 = new DataTable();
                // The whole result is loaded into dt1 before filtering, so readDisplayName runs
                // against sqlcon only after the reader is exhausted.
                dt1.Load(dr);
                dgv_DFMEAFTA.Rows.Clear();
                foreach (DataRow row1 in dt1.Rows)
                {
                    if (row1["Name"].ToString().Contains(txt_DFMEAFTAsearch.Text))
                    {
                        dgv_DFMEAFTA.Rows.Add();
                        dgv_DFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row1["Name"].ToString());
                        userid = Convert.ToInt32(row1["UserID"].ToString());
                        dgv_DFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                        i++;
                    }
                }
                //closing the table
                dr.Close();
            }
        }
        /// <summary>
        /// Reloads every FTA record into dgv_DFMEAFTA and clears the search box first, undoing any
        /// filter from btn_DFMEAFTAfindnow_Click.
        /// </summary>
        private void btn_DFMEAFTAshowall_Click(object sender, EventArgs e)
        {
            txt_DFMEAFTAsearch.Text = "";
            int i = 0;
            int cnt = Convert.ToInt32(DocType.FTA);
            int userid = 0;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr;
                dr = con.Read_AllFEB(cnt);
                dgv_DFMEAFTA.Rows.Clear();
                while (dr.Read())
                {
                    // Without a filter every record gets a row, so i simply runs from 0 up to the
                    // record count minus one.
                    dgv_DFMEAFTA.Rows.Add();
                    dgv_DFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                    userid = Convert.ToInt32(dr["UserID"].ToString());
                    dgv_DFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                    i++;
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader dr;
                dr = sqlcon.Read_AllFEB(cnt);
                DataTable dt1 = new DataTable();
                dt1.Load(dr);
                dgv_DFMEAFTA.Rows.Clear();
                foreach (DataRow row1 in dt1.Rows)
                {
                    dgv_DFMEAFTA.Rows.Add();
                    dgv_DFMEAFTA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row1["Name"].ToString());
                    userid = Convert.ToInt32(row1["UserID"].ToString());
                    dgv_DFMEAFTA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                    i++;
                }
                //closing the table
                dr.Close();
            }
        }
        /// <summary>
        /// Pressing Enter ('\r') in the search box runs the same filter as the Find Now button.
        /// Setting Handled stops the text box from processing the key itself.
        /// </summary>
        private void txt_DFMEAFTAsearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btn_DFMEAFTAfindnow_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens a blank ETA editor as an MDI child. Properties.Settings.Default.cnt is set to the
        /// ETA document type before frmETA is built, and IscloudLogin is passed to its constructor.
        /// </summary>
        private void btn_NewETA_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.cnt = Convert.ToInt32(DocType.ETA);
            frmETA frm = new frmETA(IscloudLogin);
            frm.MdiParent = MDIFmea.ActiveForm;
            frm.Show();
        }

        /// <summary>
        /// Opens the ETA selected in dgv_DFMEAETA, or brings forward an editor already showing it.
        /// Settings cnt is set to 1 and the static frmETA.ETAName is set before the duplicate
        /// check, so both change even when an existing window is reused.
        /// </summary>
        private void btn_OpenETA_Click(object sender, EventArgs e)
        {
            if (dgv_DFMEAETA.Rows.Count > 0)
            {
                Properties.Settings.Default.cnt = 1;
                frmETA frm = new frmETA(IscloudLogin);
                frmETA.ETAName = dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString();
                int doctype = Convert.ToInt32(DocType.ETA);
                // The new form's Tag receives what Read_FEBMaster returns for the selected name
                // and ETA type. That value identifies the document when open windows are compared
                // below.
                if (Properties.Settings.Default.Database == "AccessDB")
                    frm.Tag = con.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), doctype);
                else if (Properties.Settings.Default.Database == "SqlDB")
                    frm.Tag = sqlcon.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), doctype);
                // Each MDI child named "frmETA" with a non-null Tag is compared with the new
                // form's Tag as integers. On a match that window is maximized and the new form is
                // dropped without being shown. Example: a string Tag "12" matches an int Tag 12,
                // because both sides go through ToString and Convert.ToInt32.
                Form[] childs = MdiParent.MdiChildren;
                for (int i = 0; i < childs.Length; i++)
                {
                    if (childs[i].Name == "frmETA")
                    {
                        if (childs[i].Tag != null)
                        {
                            if (Convert.ToInt32(frm.Tag.ToString()) == Convert.ToInt32(childs[i].Tag.ToString()))
                            {
                                childs[i].WindowState = FormWindowState.Maximized;
                                return;
                            }
                        }
                    }
                }

                // Reached only when no open window matched: MDIFmea.openfileflag is raised before
                // the new editor is attached to the active MDI parent and shown.
                MDIFmea.openfileflag = true;
                frm.MdiParent = MDIFmea.ActiveForm;
                frm.Show();
            }
        }

        /// <summary>
        /// Deletes the ETA entry selected in dgv_DFMEAETA with the same privilege check, linkage
        /// prompt and single confirmation as the FTA delete above. It uses the ETA document type
        /// for the lookup and for every reload.
        /// </summary>
        private void btn_DeleteDFMEAETA_Click(object sender, EventArgs e)
        {
            if (dgv_DFMEAETA.Rows.Count > 0)
            {
                int febid = 0, linkage = 0;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    febid = con.getFEBID(ReplaceSingleQuotes_Underscore(dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), Convert.ToInt32(DocType.ETA));
                    linkage = con.getFEBLinkage(febid);
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    febid = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), Convert.ToInt32(DocType.ETA));
                    linkage = sqlcon.getFEBLinkage(febid);
                }
                int yesno = 0;
                int linkageyn = 0;
                // cnt is the ETA document type here, so both ETA grids are reloaded with ETA
                // records.
                int cnt = Convert.ToInt32(DocType.ETA);
                int i = 0;
                int userid = 0;
                //Privileges
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Same rule as the FTA delete: a Priviledge of 0 restricts deletion to the
                    // owning UserID, otherwise the handler goes on.
                    OleDbDataReader dr = con.Read_FEBData(ReplaceSingleQuotes_Underscore(dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), Convert.ToInt32(DocType.ETA));
                    if (dr.Read())
                    {
                        int prev = -1; int user = 0;
                        prev = Convert.ToInt32(dr["Priviledge"].ToString());
                        user = Convert.ToInt32(dr["UserID"].ToString());
                        if (prev == 0)
                        {
                            if (user != Properties.Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }

                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), Convert.ToInt32(DocType.ETA));
                    if (dr.Read())
                    {
                        int prev = -1; int user = 0;
                        prev = Convert.ToInt32(dr["Priviledge"].ToString());
                        user = Convert.ToInt32(dr["UserID"].ToString());
                        if (prev == 0)
                        {
                            if (user != Properties.Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    dr.Close();
                }
                //Linkage
                if (linkage > 0)
                {
                    // A linked entry gets only this prompt, and a No ends the handler with nothing
                    // deleted.
                    linkageyn = 1; //yes
                    switch (MessageBox.Show("Warning this '" + dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString() + "' is linked to FMEAs\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            yesno = 1;
                            break;
                        case DialogResult.No:
                            yesno = 0;
                            break;
                    }
                }
                if (yesno == 1) //so if you want to delete it. even if its linked
                {
                    // Links are deleted before the master record, each command followed by
                    // CloseConnection, and then dgv_DFMEAETA and dgv_PFMEAETA are rebuilt from
                    // Read_AllFEB(cnt).
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand cmd;
                        cmd = con.deleteFEB_Linkage(febid);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                        cmd = con.deleteMasterFEB(febid);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                        // The local RemoveAt is superseded by the reload, which clears the grid
                        // and re-adds a row for each remaining record, indexing them with i from
                        // 0.
                        dgv_DFMEAETA.Rows.RemoveAt(dgv_DFMEAETA.CurrentRow.Index);
                        i = 0;
                        #region DFMEAETA
                        OleDbDataReader DFMEAETAdr = con.Read_AllFEB(cnt);
                        dgv_DFMEAETA.Rows.Clear();
                        while (DFMEAETAdr.Read())
                        {
                            dgv_DFMEAETA.Rows.Add();
                            dgv_DFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(DFMEAETAdr["Name"].ToString());
                            userid = Convert.ToInt32(DFMEAETAdr["UserID"].ToString());
                            dgv_DFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            i++;
                        }
                        con.CloseConnection();

                        #endregion
                        i = 0;
                        #region PFMEAETA
                        OleDbDataReader PFMEAETAdr = con.Read_AllFEB(cnt);
                        dgv_PFMEAETA.Rows.Clear();
                        while (PFMEAETAdr.Read())
                        {
                            dgv_PFMEAETA.Rows.Add();
                            dgv_PFMEAETA.Rows[i].Cells["toolname"].Value = PFMEAETAdr["Name"].ToString();
                            userid = Convert.ToInt32(PFMEAETAdr["UserID"].ToString());
                            dgv_PFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            i++;
                        }
                        con.CloseConnection();
                        #endregion
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmd;
                        cmd = sqlcon.deleteFEB_Linkage(febid);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        cmd = sqlcon.deleteMasterFEB(febid);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        dgv_DFMEAETA.Rows.RemoveAt(dgv_DFMEAETA.CurrentRow.Index);
                        i = 0;
                        #region DFMEAETA
                        // The SQL reader is loaded into dt1 and closed after the loop, and the
                        // connection is closed after each reload.
                        SqlDataReader DFMEAETAdr = sqlcon.Read_AllFEB(cnt);
                        DataTable dt1 = new DataTable();
                        dt1.Load(DFMEAETAdr);
                        dgv_DFMEAETA.Rows.Clear();
                        foreach (DataRow row1 in dt1.Rows)
                        {
                            dgv_DFMEAETA.Rows.Add();
                            dgv_DFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row1["Name"].ToString());
                            userid = Convert.ToInt32(row1["UserID"].ToString());
                            dgv_DFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            i++;
                        }
                        //closing the table
                        DFMEAETAdr.Close();

                        //closing the connection
                        sqlcon.CloseConnection();

                        #endregion
                        i = 0;
                        #region PFMEAETA
                        SqlDataReader PFMEAETAdr = sqlcon.Read_AllFEB(cnt);
                        DataTable dt2 = new DataTable();
                        dt2.Load(PFMEAETAdr);
                        dgv_PFMEAETA.Rows.Clear();
                        foreach (DataRow row2 in dt1.Rows)
                        {
                            dgv_PFMEAETA.Rows.Add();
                            dgv_PFMEAETA.Rows[i].Cells["toolname"].Value = row2["Name"].ToString();
                            userid = Convert.ToInt32(row2["UserID"].ToString());
                            dgv_PFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            i++;
                        }
                        //closing the table
                        PFMEAETAdr.Close();

                        //closing the connection
                        sqlcon.CloseConnection();
                        #endregion
                    }
                }
                // Unlinked path: Yes removes only the master record, then reloads both ETA grids
                // the same way as the linked path, and No leaves everything as it was.
                if (linkageyn == 0)
                {
                    switch (MessageBox.Show("Are you sure you want to delete '" + dgv_DFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand cmd;
                                cmd = con.deleteMasterFEB(febid);
                                cmd.ExecuteNonQuery();
                                con.CloseConnection();
                                dgv_DFMEAETA.Rows.RemoveAt(dgv_DFMEAETA.CurrentRow.Index);
                                i = 0;
                                #region DFMEAETA
                                OleDbDataReader DFMEAETAdr = con.Read_AllFEB(cnt);
                                dgv_DFMEAETA.Rows.Clear();
                                while (DFMEAETAdr.Read())
                                {
                                    dgv_DFMEAETA.Rows.Add();
                                    dgv_DFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(DFMEAETAdr["Name"].ToString());
                                    userid = Convert.ToInt32(DFMEAETAdr["UserID"].ToString());
                                    dgv_DFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    i++;
                                }
                                con.CloseConnection();
                                #endregion
                                i = 0;
                                #region PFMEAETA
                                OleDbDataReader PFMEAETAdr = con.Read_AllFEB(cnt);
                                dgv_PFMEAETA.Rows.Clear();
                                while (PFMEAETAdr.Read())
                                {
                                    dgv_PFMEAETA.Rows.Add();
                                    dgv_PFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(PFMEAETAdr["Name"].ToString());
                                    userid = Convert.ToInt32(PFMEAETAdr["UserID"].ToString());
                                    dgv_PFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    i++;
                                }
                                con.CloseConnection();
                                #endregion
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand cmd;
                                // Only the master record is deleted here, because getFEBLinkage
                                // reported no links for febid.
                                cmd = sqlcon.deleteMasterFEB(febid);
                                cmd.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                dgv_DFMEAETA.Rows.RemoveAt(dgv_DFMEAETA.CurrentRow.Index);
                                i = 0;
                                #region DFMEAETA
                                SqlDataReader DFMEAETAdr = sqlcon.Read_AllFEB(cnt);
                                DataTable dt1 = new DataTable();
                                dt1.Load(DFMEAETAdr);
                                dgv_DFMEAETA.Rows.Clear();
                                foreach (DataRow row1 in dt1.Rows)
                                {
                                    dgv_DFMEAETA.Rows.Add();
                                    dgv_DFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row1["Name"].ToString());
                                    userid = Convert.ToInt32(row1["UserID"].ToString());
                                    dgv_DFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    i++;
                                }
                                //closing the table
                                DFMEAETAdr.Close();

                                //closing the connection
                                sqlcon.CloseConnection();
                                #endregion
                                i = 0;
                                #region PFMEAETA
                                SqlDataReader PFMEAETAdr = sqlcon.Read_AllFEB(cnt);
                                DataTable dt2 = new DataTable();
                                dt2.Load(PFMEAETAdr);
                                dgv_PFMEAETA.Rows.Clear();
                                foreach (DataRow row2 in dt1.Rows)
                                {
                                    dgv_PFMEAETA.Rows.Add();
                                    dgv_PFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row2["Name"].ToString());
                                    userid = Convert.ToInt32(row2["UserID"].ToString());
                                    dgv_PFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    i++;
                                }
                                //closing the table
                                PFMEAETAdr.Close();

                                //closing the connection
                                sqlcon.CloseConnection();
                                #endregion
                            }
                            break;
                        case DialogResult.No:
                            break;
                    }
                }
            }
        }
    }
}

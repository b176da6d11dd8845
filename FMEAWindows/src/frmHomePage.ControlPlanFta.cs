/*
 * Handles the home page's control-plan and fault-tree list buttons, each working against either an
 * Access or a SQL Server store chosen by the Database setting. Every handler branches on that
 * string and calls the matching object, `con` for "AccessDB" or `sqlcon` for "SqlDB"; any other
 * value makes the handler do nothing. The delete handlers resolve the selected row's name to an
 * id, check ownership, ask about linkage, run the delete commands and then rebuild the grid from
 * the master table. Search and show-all rebuild the same grid from the full list. The fault-tree
 * buttons open an FTA child window, reusing one already open for the same record.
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
        #region AccessDB


        #region PFMEACP

        //deleting existing cp if it exists

        private void btn_DeletePFMEACP_Click(object sender, EventArgs e)
        {
            // An empty grid makes the whole handler do nothing; every later step also reads
            // SelectedRows[0], so a selected row is required.
            if (dgv_PFMEAcp.Rows.Count > 0)
            {
                // Both values stay 0 if the Database setting is neither known string, so no prompt
                // or delete below will match a real record.
                int CPId = 0;
                int existinglinkage = 0;
                // The grid shows names with single quotes restored, so the name is converted back
                // with ReplaceSingleQuotes_Underscore before the lookup to match the stored form.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The id found here is reused by every delete command below; the linkage count
                    // decides which confirmation path runs.
                    CPId = con.getCPID(ReplaceSingleQuotes_Underscore(dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString()));
                    existinglinkage = con.getCPLinkage(CPId);
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    CPId = sqlcon.getCPID(ReplaceSingleQuotes_Underscore(dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString()));
                    existinglinkage = sqlcon.getCPLinkage(CPId);
                }



                // response carries the dialog result remapped to 1 or 0, and exists records
                // whether the linked-record prompt was shown, so the plain confirmation is skipped
                // after it.
                int response = 0;
                int exists = 0;
                int rowcntr = 0;
                int userId = 0;


                //Priviledge Priviledge Check
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Owner check: a record whose Priviledge is 0 may be deleted only by the user
                    // whose id is stored on it. Any other Priviledge value, or no matching master
                    // row, lets the delete go on.
                    OleDbDataReader rdrpriviledgUsrIdCheck = con.Read_CPMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString()));

                    if (rdrpriviledgUsrIdCheck.Read())
                    {
                        int iPriviledge = -1;
                        int iStoredUserId = 0;

                        // Both columns go through ToString before Convert.ToInt32, so a DBNull
                        // value becomes an empty string and throws FormatException instead of
                        // being treated as 0.
                        iPriviledge = Convert.ToInt32(rdrpriviledgUsrIdCheck["Priviledge"].ToString());
                        iStoredUserId = Convert.ToInt32(rdrpriviledgUsrIdCheck["UserID"].ToString());
                        //private,if stored id != logged in id exit
                        if (iPriviledge == 0)
                        {
                            // Example: Priviledge 0, stored UserID 12, logged-in UserID 7, so the
                            // warning is shown and the handler returns before any prompt or
                            // delete.
                            if (iStoredUserId != Properties.Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // Same owner check as the Access branch, read through the SQL reader, which is
                    // closed here once the check passes.
                    SqlDataReader rdrpriviledgUsrIdCheck = sqlcon.Read_CPMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString()));

                    if (rdrpriviledgUsrIdCheck.Read())
                    {
                        int iPriviledge = -1;
                        int iStoredUserId = 0;

                        iPriviledge = Convert.ToInt32(rdrpriviledgUsrIdCheck["Priviledge"].ToString());
                        iStoredUserId = Convert.ToInt32(rdrpriviledgUsrIdCheck["UserID"].ToString());
                        //private,if stored id != logged in id exit
                        if (iPriviledge == 0)
                        {
                            if (iStoredUserId != Properties.Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    rdrpriviledgUsrIdCheck.Close();
                }

                //Priviledge check

                if (existinglinkage > 0)
                {
                    // exists = 1 makes the later plain confirmation block skip, whether the user
                    // answers Yes or No here.
                    exists = 1;
                    // The cast gives the raw DialogResult number, so Yes arrives as 6 and No as 7.
                    response = (int)MessageBox.Show("Warning this '" + dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString() + "' is linked to FMEAs\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    // The switch remaps 6 to 1 and 7 to 0, because the test below compares with 1.
                    // With no linkage response stays 0 and this whole delete block is skipped.
                    switch (response)
                    { 
                        case (int)DialogResult.Yes:
                        response = 1;
                        break;

                        case (int)DialogResult.No:
                        response = 0;
                        break;
                    }
                }
                
                // Reached with 1 only from the linked prompt, so this path also removes the
                // linkage rows, which the plain path below never does.
                if (response == 1)
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The order is linkage, data, master, core team, all keyed by the same
                        // CPId. The connection is closed after each command before the next
                        // builder is called.
                        OleDbCommand cmd1 = (OleDbCommand)con.deleteDataCPLinkage(CPId);
                        cmd1.ExecuteNonQuery();
                        con.CloseConnection();

                        OleDbCommand cmd = (OleDbCommand)con.deleteDataCP(CPId);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();

                        OleDbCommand cmd2 = (OleDbCommand)con.deleteMasterCP(CPId);
                        cmd2.ExecuteNonQuery();
                        con.CloseConnection();

                        OleDbCommand cmd3 = (OleDbCommand)con.deleteCoreTeamCP(CPId);
                        cmd3.ExecuteNonQuery();
                        con.CloseConnection();

                        // The removed row is only briefly gone, since the grid is cleared and
                        // filled again from the master table just below.
                        dgv_PFMEAcp.Rows.RemoveAt(dgv_PFMEAcp.CurrentRow.Index);

                        // rowcntr restarts at 0 because after Rows.Clear each Rows.Add appends at
                        // the end, so the counter is the index of the row just added: the first
                        // record goes to row 0, the second to row 1.
                        rowcntr = 0;
                        // Reload the full, unfiltered list, so any search filter in the textbox no
                        // longer applies to what is shown.
                        OleDbDataReader rdrAllCP = con.Read_AllCPMaster();
                        dgv_PFMEAcp.Rows.Clear();
                        while (rdrAllCP.Read())
                        {
                            dgv_PFMEAcp.Rows.Add();
                            dgv_PFMEAcp.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rdrAllCP["CPNumber"].ToString());
                            dgv_PFMEAcp.Rows[rowcntr].Cells["cptype"].Value = rdrAllCP["CPType"].ToString();

                            // A display name is looked up once per row, and the grid shows it with
                            // single quotes restored.
                            userId = Convert.ToInt32(rdrAllCP["UserID"].ToString());
                            dgv_PFMEAcp.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userId));

                            rowcntr++;
                        }

                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // SQL Server counterpart of the linked delete, with the same four commands
                        // in the same order and the connection closed after each.
                        SqlCommand sqlcmd1 = (SqlCommand)sqlcon.deleteDataCPLinkage(CPId);
                        sqlcmd1.ExecuteNonQuery();
                        sqlcon.CloseConnection();

                        SqlCommand sqlcmd = (SqlCommand)sqlcon.deleteDataCP(CPId);
                        sqlcmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();

                        SqlCommand sqlcmd2 = (SqlCommand)sqlcon.deleteMasterCP(CPId);
                        sqlcmd2.ExecuteNonQuery();
                        sqlcon.CloseConnection();

                        SqlCommand sqlcmd3 = (SqlCommand)sqlcon.deleteCoreTeamCP(CPId);
                        sqlcmd3.ExecuteNonQuery();
                        sqlcon.CloseConnection();

                        dgv_PFMEAcp.Rows.RemoveAt(dgv_PFMEAcp.CurrentRow.Index);

                        rowcntr = 0;
                        SqlDataReader rdrAllCP = sqlcon.Read_AllCPMaster();
                        // The reader is drained into a DataTable before the loop, so the per-row
                        // readDisplayName calls on sqlcon run after reading has finished.
                        DataTable dtAllCP = new DataTable();
                        dtAllCP.Load(rdrAllCP);

                        dgv_PFMEAcp.Rows.Clear();
                        foreach (DataRow row in dtAllCP.Rows)
                        {
                            dgv_PFMEAcp.Rows.Add();
                            dgv_PFMEAcp.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["CPNumber"].ToString());
                            dgv_PFMEAcp.Rows[rowcntr].Cells["cptype"].Value = row["CPType"].ToString();

                            userId = Convert.ToInt32(row["UserID"].ToString());
                            dgv_PFMEAcp.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userId));

                            rowcntr++;
                        }
                        rdrAllCP.Close();
                    }

                }

                // Only runs when the linkage count was 0. response is reused here for the plain
                // Yes/No answer, compared directly against the DialogResult values.
                if (exists == 0)
                {
                    response = (int)MessageBox.Show("Are you sure you want to delete '" + dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString() + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    switch (response)
                    {

                        case (int)DialogResult.Yes:


                            // Unlinked delete: the same steps as above minus the linkage command,
                            // so three commands run in the order data, master, core team.
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand cmd = (OleDbCommand)con.deleteDataCP(CPId);
                                cmd.ExecuteNonQuery();
                                con.CloseConnection();

                                OleDbCommand cmd2 = (OleDbCommand)con.deleteMasterCP(CPId);
                                cmd2.ExecuteNonQuery();
                                con.CloseConnection();

                                OleDbCommand cmd3 = (OleDbCommand)con.deleteCoreTeamCP(CPId);
                                cmd3.ExecuteNonQuery();
                                con.CloseConnection();

                                // As in the linked path, removing the row is followed by a full
                                // reload from the master table.
                                dgv_PFMEAcp.Rows.RemoveAt(dgv_PFMEAcp.CurrentRow.Index);

                                rowcntr = 0;
                                OleDbDataReader rdrAllCP = con.Read_AllCPMaster();
                                dgv_PFMEAcp.Rows.Clear();
                                while (rdrAllCP.Read())
                                {
                                    dgv_PFMEAcp.Rows.Add();
                                    dgv_PFMEAcp.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rdrAllCP["CPNumber"].ToString());
                                    dgv_PFMEAcp.Rows[rowcntr].Cells["cptype"].Value = rdrAllCP["CPType"].ToString();

                                    userId = Convert.ToInt32(rdrAllCP["UserID"].ToString());
                                    dgv_PFMEAcp.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userId));

                                    rowcntr++;
                                }
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                // SQL Server counterpart of the unlinked delete, with the
                                // connection closed after each of the three commands.
                                SqlCommand sqlcmd = (SqlCommand)sqlcon.deleteDataCP(CPId);
                                sqlcmd.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand sqlcmd2 = (SqlCommand)sqlcon.deleteMasterCP(CPId);
                                sqlcmd2.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand sqlcmd3 = (SqlCommand)sqlcon.deleteCoreTeamCP(CPId);
                                sqlcmd3.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                dgv_PFMEAcp.Rows.RemoveAt(dgv_PFMEAcp.CurrentRow.Index);

                                rowcntr = 0;
                                // The reader is loaded into a DataTable first, the grid is
                                // refilled from it, and the reader is closed once the rows are
                                // copied.
                                SqlDataReader rdrAllCP = sqlcon.Read_AllCPMaster();
                                DataTable dtAllCP = new DataTable();
                                dtAllCP.Load(rdrAllCP);

                                dgv_PFMEAcp.Rows.Clear();
                                foreach (DataRow row in dtAllCP.Rows)
                                {
                                    dgv_PFMEAcp.Rows.Add();
                                    dgv_PFMEAcp.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["CPNumber"].ToString());
                                    dgv_PFMEAcp.Rows[rowcntr].Cells["cptype"].Value = row["CPType"].ToString();

                                    userId = Convert.ToInt32(row["UserID"].ToString());
                                    dgv_PFMEAcp.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userId));

                                    rowcntr++;
                                }
                                rdrAllCP.Close();
                            }
                                
                                break;

                            // A No answer leaves both the database and the grid unchanged.
                            case (int)DialogResult.No:

                                break;

                    }
                    
                }




            }
        }

        //PFMEA CP Search button

        private void btn_PFMEACPfindnow_Click(object sender, EventArgs e)
        {
            // rowcntr counts only the rows kept by the filter, so it always equals the index of
            // the last row added.
            int rowcntr = 0;
            int userId = 0;
           
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // The full master list is read and filtered on the client side; nothing about the
                // search text is sent to the database.
                OleDbDataReader rdrAllCP = con.Read_AllCPMaster();
                dgv_PFMEAcp.Rows.Clear();
                while (rdrAllCP.Read())
                {
                    // The filter uses string.Contains, which is case-sensitive and ordinal. It
                    // tests the stored CPNumber before ReplaceUnderscore_SingleQuotes is applied
                    // for display. Empty search text matches every row.
                    if (rdrAllCP["CPNumber"].ToString().Contains(txt_PFMEACPsearch.Text))
                    {
                        dgv_PFMEAcp.Rows.Add();
                        dgv_PFMEAcp.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rdrAllCP["CPNumber"].ToString());
                        dgv_PFMEAcp.Rows[rowcntr].Cells["cptype"].Value = rdrAllCP["CPType"].ToString();

                        userId = Convert.ToInt32(rdrAllCP["UserID"].ToString());
                        dgv_PFMEAcp.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userId));

                        rowcntr++;
                    }

                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The SQL branch applies the same Contains filter to rows already loaded into the
                // DataTable, then closes the reader.
                SqlDataReader rdrAllCP = sqlcon.Read_AllCPMaster();
                DataTable dtAllCP = new DataTable();
                dtAllCP.Load(rdrAllCP);
                dgv_PFMEAcp.Rows.Clear();
                foreach (DataRow row in dtAllCP.Rows)
                {
                    if (row["CPNumber"].ToString().Contains(txt_PFMEACPsearch.Text))
                    {
                        dgv_PFMEAcp.Rows.Add();
                        dgv_PFMEAcp.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["CPNumber"].ToString());
                        dgv_PFMEAcp.Rows[rowcntr].Cells["cptype"].Value = row["CPType"].ToString();

                        userId = Convert.ToInt32(row["UserID"].ToString());
                        dgv_PFMEAcp.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userId));

                        rowcntr++;
                    }

                }
                rdrAllCP.Close();
            }

        }

        // Showall button

        private void btn_PFMEACPshowall_Click(object sender, EventArgs e)
        {
            // The search box is cleared first, so a later Enter or Find shows the full list.
            txt_PFMEACPsearch.Text = "";
            int rowcntr = 0;
            int userId = 0;
            

            // Fills the grid with every master record, in the order the reader returns them, with
            // no filtering.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader rdrAllCP = con.Read_AllCPMaster();
                dgv_PFMEAcp.Rows.Clear();
                while (rdrAllCP.Read())
                {
                    dgv_PFMEAcp.Rows.Add();
                    dgv_PFMEAcp.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rdrAllCP["CPNumber"].ToString());
                    dgv_PFMEAcp.Rows[rowcntr].Cells["cptype"].Value = rdrAllCP["CPType"].ToString();

                    userId = Convert.ToInt32(rdrAllCP["UserID"].ToString());
                    dgv_PFMEAcp.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userId));

                    rowcntr++;

                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // Loaded into a DataTable before the per-row display-name lookups, as in the other
                // SQL branches.
                SqlDataReader rdrAllCP = sqlcon.Read_AllCPMaster();
                DataTable dtAllCP = new DataTable();
                dtAllCP.Load(rdrAllCP);
                dgv_PFMEAcp.Rows.Clear();
                foreach (DataRow row in dtAllCP.Rows)
                {
                    dgv_PFMEAcp.Rows.Add();
                    dgv_PFMEAcp.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["CPNumber"].ToString());
                    dgv_PFMEAcp.Rows[rowcntr].Cells["cptype"].Value = row["CPType"].ToString();

                    userId = Convert.ToInt32(row["UserID"].ToString());
                    dgv_PFMEAcp.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userId));

                    rowcntr++;

                }
                rdrAllCP.Close();
            }
        }


        private void txt_PFMEACPsearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is carriage return, so pressing Enter in the search box runs the same
            // search as the Find button.
            if (e.KeyChar == 13)
            {
                btn_PFMEACPfindnow_Click(sender, e);
                // Marking the key handled stops the textbox from processing the Enter character
                // any further.
                e.Handled = true;
            }
        }
        #endregion



        #region PFMEA FTA

        /// <summary>
        /// Setting cnt to 2 before creating the form marks a new diagram; the open handler uses 1.
        /// The value lives in the shared application settings.
        /// </summary>
        private void btn_NewFTAP_Click(object sender, EventArgs e)
        {
            //new
            Properties.Settings.Default.cnt = 2;
            // The form becomes a child of whatever form is active at the time of the click.
            frmFTA f1 = new frmFTA(IscloudLogin);
            f1.MdiParent = Form.ActiveForm;
            f1.Show();
        }

        private void btn_OpenFTAP_Click(object sender, EventArgs e)
        {
            // Opening does nothing on an empty grid and otherwise needs a selected row.
            if (dgv_PFMEAFTA.Rows.Count > 0)
            {
            Properties.Settings.Default.cnt = 1;
            frmFTA f1 = new frmFTA(IscloudLogin);
            // FTAName is set on the frmFTA type rather than on this instance, so it is shared by
            // every frmFTA.
            frmFTA.FTAName = dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString();

            // type 1 is passed to every FEB call in this region, including the id lookup in the
            // delete handler.
            int type = 1;
            if (Properties.Settings.Default.Database == "AccessDB")
            f1.Tag = con.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()),type);
            else if (Properties.Settings.Default.Database == "SqlDB")
                f1.Tag = sqlcon.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), type);

            // The duplicate search looks at the main window's children.
            foreach (Form f in MdiParent.MdiChildren)
            {
                // The check matches on the form name "frmFTA" and skips any child whose Tag is
                // null.
                if (f.Name == "frmFTA")
                {

                    if (f.Tag != null)
                    {
                        // Both Tags go through ToString and Convert.ToInt32, so a Tag that is not
                        // numeric throws here. On a match the existing window is maximized and the
                        // new, never-shown instance is dropped.
                        if (Convert.ToInt32(f1.Tag.ToString()) == Convert.ToInt32(f.Tag.ToString()))
                        {
                            f.WindowState = FormWindowState.Maximized;
                            return;
                        }
                    }
                }
            }

            // The static openfileflag is set only when a new window is actually shown, not when an
            // existing one is reused.
            MDIFmea.openfileflag = true;
            f1.MdiParent = Form.ActiveForm;
            f1.Show();
            }
        }


        private void btn_DeletePFMEAFTA_Click(object sender, EventArgs e)
        {
            // Mirrors the control-plan delete: owner check, linkage prompt or plain prompt,
            // delete, then grid reload. FEB commands and the name column "Name" are used in place
            // of the CP ones.
            if (dgv_PFMEAFTA.Rows.Count > 0)
            {
                int FTAId = 0;
                int existinglinkage = 0;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The second argument 1 matches the type used for the reads below, so the
                    // lookup targets the same kind of record the grid lists.
                    FTAId = con.getFEBID(ReplaceSingleQuotes_Underscore(dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), 1);
                    existinglinkage = con.getFEBLinkage(FTAId);
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    FTAId = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), 1);
                    existinglinkage = sqlcon.getFEBLinkage(FTAId);
                }


                int response = 0;
                int exists = 0;
                int rowcntr = 0;
                int userId = 0;

                int type = 1;


                //Priviledge Priviledge Check
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The owner check reads the record through Read_FEBData with the same name and
                    // type; Priviledge 0 with a different stored user stops the handler.
                    OleDbDataReader rdrpriviledgUsrIdCheck = con.Read_FEBData(ReplaceSingleQuotes_Underscore(dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()),type);

                    if (rdrpriviledgUsrIdCheck.Read())
                    {
                        int iPriviledge = -1;
                        int iStoredUserId = 0;

                        iPriviledge = Convert.ToInt32(rdrpriviledgUsrIdCheck["Priviledge"].ToString());
                        iStoredUserId = Convert.ToInt32(rdrpriviledgUsrIdCheck["UserID"].ToString());
                        //private,if stored id != logged in id exit
                        if (iPriviledge == 0)
                        {
                            // Example: Priviledge 0, stored UserID 5, logged-in UserID 5, so the
                            // check passes and the handler goes on to the linkage test.
                            if (iStoredUserId != Properties.Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL reader is closed only when the check passes; on the early return it
                    // is left as is.
                    SqlDataReader rdrpriviledgUsrIdCheck = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), type);

                    if (rdrpriviledgUsrIdCheck.Read())
                    {
                        int iPriviledge = -1;
                        int iStoredUserId = 0;

                        iPriviledge = Convert.ToInt32(rdrpriviledgUsrIdCheck["Priviledge"].ToString());
                        iStoredUserId = Convert.ToInt32(rdrpriviledgUsrIdCheck["UserID"].ToString());
                        //private,if stored id != logged in id exit
                        if (iPriviledge == 0)
                        {
                            if (iStoredUserId != Properties.Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    rdrpriviledgUsrIdCheck.Close();
                }
                //Priviledge check

                if (existinglinkage > 0)
                {
                    // As in the control-plan handler, exists = 1 suppresses the plain confirmation
                    // after this prompt, and Yes (6) or No (7) is remapped to 1 or 0.
                    exists = 1;
                    response = (int)MessageBox.Show("Warning this '" + dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString() + "' is linked to FMEAs\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    switch (response)
                    {
                        case (int)DialogResult.Yes:
                            response = 1;
                        
                            break;

                        case (int)DialogResult.No:
                            response = 0;
                        
                            break;
                    }
                }




                // The linked path runs two commands, linkage then master, both keyed by FTAId and
                // each followed by closing the connection.
                if (response == 1)
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand cmd1 = (OleDbCommand)con.deleteFEB_Linkage(FTAId);
                        cmd1.ExecuteNonQuery();
                        con.CloseConnection();

                        OleDbCommand cmd2 = (OleDbCommand)con.deleteMasterFEB(FTAId);
                        cmd2.ExecuteNonQuery();
                        con.CloseConnection();

                        dgv_PFMEAFTA.Rows.RemoveAt(dgv_PFMEAFTA.CurrentRow.Index);

                        rowcntr = 0;
                        // After the delete, both fault-tree grids, DFMEA and then PFMEA, are
                        // cleared and refilled, each from its own call to Read_AllFEB with type 1.
                        OleDbDataReader rdrAllFTA = con.Read_AllFEB(type);
                        dgv_DFMEAFTA.Rows.Clear();
                        while (rdrAllFTA.Read())
                        {
                            dgv_DFMEAFTA.Rows.Add();
                            dgv_DFMEAFTA.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rdrAllFTA["Name"].ToString());

                            userId = Convert.ToInt32(rdrAllFTA["UserID"].ToString());
                            dgv_DFMEAFTA.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userId));

                            rowcntr++;
                        }

                        // The connection is closed between the two refills, so the second
                        // Read_AllFEB call starts separately from the first.
                        con.CloseConnection();

                        rowcntr = 0;
                        // This second read fills the PFMEA grid, whose row was removed just above.
                        OleDbDataReader rdrAllFTA1 = con.Read_AllFEB(type);
                        dgv_PFMEAFTA.Rows.Clear();
                        while (rdrAllFTA1.Read())
                        {
                            dgv_PFMEAFTA.Rows.Add();
                            dgv_PFMEAFTA.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rdrAllFTA1["Name"].ToString());

                            userId = Convert.ToInt32(rdrAllFTA1["UserID"].ToString());
                            dgv_PFMEAFTA.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userId));

                            rowcntr++;
                        }

                        con.CloseConnection();
                    }

                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // SQL Server counterpart of the linked delete: linkage, then master, then
                        // the same two grid refills.
                        SqlCommand sqlcmd1 = (SqlCommand)sqlcon.deleteFEB_Linkage(FTAId);
                        sqlcmd1.ExecuteNonQuery();
                        sqlcon.CloseConnection();

                        SqlCommand sqlcmd2 = (SqlCommand)sqlcon.deleteMasterFEB(FTAId);
                        sqlcmd2.ExecuteNonQuery();
                        sqlcon.CloseConnection();

                        dgv_PFMEAFTA.Rows.RemoveAt(dgv_PFMEAFTA.CurrentRow.Index);

                        rowcntr = 0;
                        // Each refill loads its reader into its own DataTable before the
                        // display-name lookups, and the reader is closed afterwards.
                        SqlDataReader rdrAllFTA = sqlcon.Read_AllFEB(type);
                        DataTable dtAllFTA = new DataTable();
                        dtAllFTA.Load(rdrAllFTA);
                        dgv_DFMEAFTA.Rows.Clear();
                        foreach (DataRow row1 in dtAllFTA.Rows)
                        {
                            dgv_DFMEAFTA.Rows.Add();
                            dgv_DFMEAFTA.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row1["Name"].ToString());

                            userId = Convert.ToInt32(row1["UserID"].ToString());
                            dgv_DFMEAFTA.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userId));

                            rowcntr++;
                        }
                        rdrAllFTA.Close();

                        sqlcon.CloseConnection();

                        rowcntr = 0;
                        // The second refill reads the list again rather than reusing dtAllFTA, so
                        // it reflects the table as it is after the first refill.
                        SqlDataReader rdrAllFTA1 = sqlcon.Read_AllFEB(type);
                        DataTable dtAllFTA1 = new DataTable();
                        dtAllFTA1.Load(rdrAllFTA1);
                        dgv_PFMEAFTA.Rows.Clear();
                        foreach (DataRow row1 in dtAllFTA1.Rows)
                        {
                            dgv_PFMEAFTA.Rows.Add();
                            dgv_PFMEAFTA.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row1["Name"].ToString());

                            userId = Convert.ToInt32(row1["UserID"].ToString());
                            dgv_PFMEAFTA.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userId));

                            rowcntr++;
                        }
                        rdrAllFTA1.Close();
                        sqlcon.CloseConnection();
                    }

                }

               

                // Unlinked fault-tree delete: only the master command runs, since the linkage
                // count was 0.
                if (exists == 0)
                {
                    response = (int)MessageBox.Show("Are you sure you want to delete '" + dgv_PFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    switch (response)
                    {

                        case (int)DialogResult.Yes:

                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // A single master delete, after which the connection is closed
                                // before the grids are rebuilt.
                                OleDbCommand cmd2 = (OleDbCommand)con.deleteMasterFEB(FTAId);
                                cmd2.ExecuteNonQuery();
                                con.CloseConnection();

                                dgv_PFMEAFTA.Rows.RemoveAt(dgv_PFMEAFTA.CurrentRow.Index);

                                rowcntr = 0;
                                OleDbDataReader rdrAllFTA = con.Read_AllFEB(type);
                                // The DFMEA grid is rebuilt first. Its reader is closed and the
                                // connection released before the same variable is reused for the
                                // PFMEA read.
                                dgv_DFMEAFTA.Rows.Clear();
                                while (rdrAllFTA.Read())
                                {
                                    dgv_DFMEAFTA.Rows.Add();
                                    dgv_DFMEAFTA.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rdrAllFTA["Name"].ToString());

                                    userId = Convert.ToInt32(rdrAllFTA["UserID"].ToString());
                                    dgv_DFMEAFTA.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userId));

                                    rowcntr++;
                                }

                                rdrAllFTA.Close();
                                con.CloseConnection();

                                rowcntr = 0;


                                // The reader variable is reassigned to a fresh Read_AllFEB result
                                // for the PFMEA grid, with rowcntr reset to 0 just before.
                                rdrAllFTA = con.Read_AllFEB(type);
                                dgv_PFMEAFTA.Rows.Clear();
                                while (rdrAllFTA.Read())
                                {
                                    dgv_PFMEAFTA.Rows.Add();
                                    dgv_PFMEAFTA.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rdrAllFTA["Name"].ToString());

                                    userId = Convert.ToInt32(rdrAllFTA["UserID"].ToString());
                                    dgv_PFMEAFTA.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userId));

                                    rowcntr++;
                                }
                                rdrAllFTA.Close();
                                con.CloseConnection();

                            }

                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                // SQL Server counterpart of the unlinked delete: one master
                                // command, then both grids refilled in the same DFMEA-then-PFMEA
                                // order.
                                SqlCommand sqlcmd2 = (SqlCommand)sqlcon.deleteMasterFEB(FTAId);
                                sqlcmd2.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                dgv_PFMEAFTA.Rows.RemoveAt(dgv_PFMEAFTA.CurrentRow.Index);

                                rowcntr = 0;
                                SqlDataReader rdrAllFTA = sqlcon.Read_AllFEB(type);
                                DataTable dtAllFTA = new DataTable();
                                dtAllFTA.Load(rdrAllFTA);
                                dgv_DFMEAFTA.Rows.Clear();
                                foreach (DataRow row in dtAllFTA.Rows)
                                {
                                    dgv_DFMEAFTA.Rows.Add();
                                    dgv_DFMEAFTA.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["Name"].ToString());

                                    userId = Convert.ToInt32(row["UserID"].ToString());
                                    dgv_DFMEAFTA.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userId));

                                    rowcntr++;
                                }
                                rdrAllFTA.Close();

                                sqlcon.CloseConnection();

                                rowcntr = 0;


                                // A second DataTable takes this read, so the PFMEA grid is filled
                                // from rows loaded after the DFMEA refill finished.
                                rdrAllFTA = sqlcon.Read_AllFEB(type);
                                DataTable dtAllFTA1 = new DataTable();
                                dtAllFTA1.Load(rdrAllFTA);
                                dgv_PFMEAFTA.Rows.Clear();
                                foreach (DataRow row in dtAllFTA1.Rows)
                                {
                                    dgv_PFMEAFTA.Rows.Add();
                                    dgv_PFMEAFTA.Rows[rowcntr].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["Name"].ToString());

                                    userId = Convert.ToInt32(row["UserID"].ToString());
                                    dgv_PFMEAFTA.Rows[rowcntr].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userId));

                                    rowcntr++;
                                }
                                rdrAllFTA.Close();
                                sqlcon.CloseConnection();
                            }
                            break;

                        // A No answer leaves both the database and both grids unchanged.
                        case (int)DialogResult.No:

                            break;

                    }

                }
            }
        }

        #endregion


        #endregion

    }
}

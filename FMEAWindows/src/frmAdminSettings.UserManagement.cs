/*
 * Runs the user-management part of the admin settings form. It lists users in dgvUserMgmt, loads a
 * chosen user into the edit panel, checks and then inserts or updates a user, and deletes users
 * who are not referenced elsewhere. Every database step branches on Settings.Default.Database:
 * "AccessDB" goes through con with OleDb readers and commands, "SqlDB" goes through sqlcon with
 * SqlClient, and any other value skips the database work. The handlers share several pieces of
 * state. The revisited flag is set by the edit handler and cleared by Enabledisabled, and it
 * decides whether Save updates or inserts. currentRow remembers the edited row's position. Each
 * grid row's Tag carries the UserID as a string. Two browse handlers at the end fill path text
 * boxes from file and folder dialogs.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FMEAWindows
{
    public partial class frmAdminSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// A double-click is routed to the edit handler, so opening a row this way behaves exactly
        /// like pressing Edit. The cell event args are passed on as plain EventArgs.
        /// </summary>
        private void dgvUserMgmt_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            btn_edituser_Click(sender, e);
        }

        /// <summary>
        /// Fills the grid by running searchUser twice with the same arguments. The first pass only
        /// counts the records so the grid can be sized. The second pass writes the cells into the
        /// rows created by that sizing.
        /// </summary>
        private void btn_showalluser_Click(object sender, System.EventArgs e)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            int i = 0;
            // The search value is fixed to a pair of percent signs rather than read from any text
            // box. The listing therefore depends only on the column chosen in cmbSearchinUser.
            string value = "%%";
            // cmbSearchinUser must have a selected item, because SelectedItem.ToString() is called
            // without a check. The three spaced captions are mapped to column names such as
            // "FirstName", and any other caption is passed to searchUser unchanged.
            string valToSearch = cmbSearchinUser.SelectedItem.ToString();
            if (valToSearch == "First Name")
                valToSearch = "FirstName";
            else if (valToSearch == "Middle Name")
                valToSearch = "MiddleName";
            else if (valToSearch == "Last Name")
                valToSearch = "LastName";

            // The grid is emptied before RowCount is set, so rows from an earlier listing never
            // mix with the new one.
            dgvUserMgmt.Rows.Clear();
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                // Only the number of records matters in this pass; the collected UserIDs are used
                // for nothing but list.Count.
                OleDbDataReader dr1 = con.searchUser(valToSearch, value);
                while (dr1.Read())
                {
                    list.Add(dr1["UserID"].ToString());
                }
                dr1.Close();
                dr1.Dispose();
                // Setting RowCount creates that many blank rows, which lets the second pass
                // address them by index as Rows[i]. Both queries are expected to return the same
                // records in the same number.
                dgvUserMgmt.RowCount = list.Count;

                OleDbDataReader dr2 = con.searchUser(valToSearch, value);
                while (dr2.Read())
                {
                    // The UserID is kept as a string in the row Tag. The edit, delete and save
                    // handlers read it back with Convert.ToInt32, so every row the grid shows must
                    // carry a numeric Tag.
                    dgvUserMgmt.Rows[i].Tag = dr2["UserID"].ToString();
                    // Names are shown through ReplaceUnderscore_SingleQuotes. Save passes typed
                    // text through ReplaceSingleQuotes_Underscore before storing it, so the two
                    // helpers are used as a pair.
                    dgvUserMgmt.Rows[i].Cells["colFirstName"].Value = ReplaceUnderscore_SingleQuotes(dr2["FirstName"].ToString());
                    dgvUserMgmt.Rows[i].Cells["colLastName"].Value = ReplaceUnderscore_SingleQuotes(dr2["LastName"].ToString());
                    dgvUserMgmt.Rows[i].Cells["colLogin"].Value = ReplaceUnderscore_SingleQuotes(dr2["Login"].ToString());
                    dgvUserMgmt.Rows[i].Cells["colDisplayName"].Value = ReplaceUnderscore_SingleQuotes(dr2["DisplayName"].ToString());

                    i = i + 1;
                }
                dr2.Close();
                // The connection is closed only after both readers are done, since both queries
                // run through con.
                con.CloseConnection();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                // Same two-pass fill as the Access branch, using sqlcon and SqlDataReader.
                SqlDataReader dr1 = sqlcon.searchUser(valToSearch, value);
                while (dr1.Read())
                {
                    list.Add(dr1["UserID"].ToString());
                }
                dr1.Close();
                dr1.Dispose();
                dgvUserMgmt.RowCount = list.Count;

                SqlDataReader dr2 = sqlcon.searchUser(valToSearch, value);
                while (dr2.Read())
                {
                    dgvUserMgmt.Rows[i].Tag = dr2["UserID"].ToString();
                    dgvUserMgmt.Rows[i].Cells["colFirstName"].Value = ReplaceUnderscore_SingleQuotes(dr2["FirstName"].ToString());
                    dgvUserMgmt.Rows[i].Cells["colLastName"].Value = ReplaceUnderscore_SingleQuotes(dr2["LastName"].ToString());
                    dgvUserMgmt.Rows[i].Cells["colLogin"].Value = ReplaceUnderscore_SingleQuotes(dr2["Login"].ToString());
                    dgvUserMgmt.Rows[i].Cells["colDisplayName"].Value = ReplaceUnderscore_SingleQuotes(dr2["DisplayName"].ToString());

                    i = i + 1;
                }
                dr2.Close();
                sqlcon.CloseConnection();
            }

            // These two steps run whichever branch was taken, including when neither branch
            // matched.
            dgvUserMgmt.Visible = true;
            lblErrorUser.Text = "";
        }
        /// <summary>
        /// Shows the edit panel, loads the selected user's stored record into the fields, and puts
        /// the Save and Clear buttons into Update and Cancel mode.
        /// </summary>
        private void btn_edituser_Click(object sender, System.EventArgs e)
        {
            // The panel is made visible before the selection check, so it stays shown even when no
            // row is selected.
            pnlUserValues.Visible = true;
            if (dgvUserMgmt.CurrentRow == null)
            {
                MessageBox.Show("Please select an user to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                int userid = Convert.ToInt32(dgvUserMgmt.CurrentRow.Tag.ToString());
                // currentRow is a grid position, not a UserID. The update path uses it to reselect
                // a row after the grid is refilled.
                currentRow = dgvUserMgmt.CurrentRow.Index;
                
                btn_saveupdateuser.Enabled = true;
                // Enabledisabled(true) also sets revisited to false and resets the button captions
                // to Save and Clear. That is why revisited and the Update/Cancel captions are set
                // further down, after this call.
                Enabledisabled(true);
                btn_clearuser.Enabled = true;
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr1 = con.readSpecificAdminUserDtls(userid);
                    // The result of Read is not checked, so the selected UserID is expected to
                    // have a stored record.
                    dr1.Read();
                    txtFirstName.Text = ReplaceUnderscore_SingleQuotes(dr1["FirstName"].ToString());
                    txtMiddleName.Text = ReplaceUnderscore_SingleQuotes(dr1["MiddleName"].ToString());
                    txtLastName.Text = ReplaceUnderscore_SingleQuotes(dr1["LastName"].ToString());
                    txtEmail.Text = dr1["Email"].ToString();
                    txtLogin.Text = dr1["Login"].ToString();
                    txtPassword.Text = dr1["Password1"].ToString();
                    // The confirm box is filled with the stored password. An unchanged password
                    // therefore passes the match check in the save handler.
                    txtConfirmPassword.Text = txtPassword.Text;
                    txtDisplayName.Text = ReplaceUnderscore_SingleQuotes(dr1["DisplayName"].ToString());
                    // The comparison is exact. "Administrator" selects item 0 and any other value,
                    // even an empty one, selects item 1, so the combo's item order must keep the
                    // administrator entry first.
                    if (dr1["Priviledge"].ToString() == "Administrator")
                        cmbPriviledge.SelectedIndex = 0;
                    else
                        cmbPriviledge.SelectedIndex = 1;
                    dr1.Close();
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {

                    SqlDataReader dr1 = sqlcon.readSpecificAdminUserDtls(userid);
                    dr1.Read();
                    txtFirstName.Text = ReplaceUnderscore_SingleQuotes(dr1["FirstName"].ToString());
                    txtMiddleName.Text = ReplaceUnderscore_SingleQuotes(dr1["MiddleName"].ToString());
                    txtLastName.Text = ReplaceUnderscore_SingleQuotes(dr1["LastName"].ToString());
                    txtEmail.Text = dr1["Email"].ToString();
                    txtLogin.Text = dr1["Login"].ToString();
                    txtPassword.Text = dr1["Password1"].ToString();
                    txtConfirmPassword.Text = txtPassword.Text;
                    txtDisplayName.Text = ReplaceUnderscore_SingleQuotes(dr1["DisplayName"].ToString());
                    if (dr1["Priviledge"].ToString() == "Administrator")
                        cmbPriviledge.SelectedIndex = 0;
                    else
                        cmbPriviledge.SelectedIndex = 1;
                    dr1.Close();
                    sqlcon.CloseConnection();
                }
                // With revisited true, the next Save click takes the update branch instead of
                // inserting a new user.
                revisited = true;
                // Editing another administrator locks both password boxes and the privilege combo.
                // Editing yourself, or any non-administrator, leaves the privilege combo enabled.
                // For example, if the signed-in UserID is 3, opening administrator 5 locks those
                // fields, while opening user 3 does not.
                if (userid != FMEAWindows.Properties.Settings.Default.UserID)
                {
                    if (cmbPriviledge.SelectedIndex == 0)
                    {
                        txtPassword.ReadOnly = true;
                        txtConfirmPassword.ReadOnly = true;
                        txtPassword.Enabled = false;
                        txtConfirmPassword.Enabled = false;
                        cmbPriviledge.Enabled = false;
                    }
                    else
                        cmbPriviledge.Enabled = true;
                }
                else
                    cmbPriviledge.Enabled = true;
                btn_saveupdateuser.Text = "Update";
                btn_clearuser.Text = "Cancel";
            }
        }
        /// <summary>
        /// Deletes the selected user after a confirmation. It refuses to delete the signed-in user,
        /// administrators, and users still referenced by any of the six lookups. The form fields
        /// are reset afterwards in every case.
        /// </summary>
        private void btn_deleteuser_Click(object sender, System.EventArgs e)
        {
            // A row must be selected, since CurrentRow.Tag is read without a null check.
            int userid = Convert.ToInt32(dgvUserMgmt.CurrentRow.Tag.ToString());
            if (userid == FMEAWindows.Properties.Settings.Default.UserID)
            {
                MessageBox.Show("You cannot delete yourself.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Are you sure you want to delete this user details?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                userid = Convert.ToInt32(dgvUserMgmt.CurrentRow.Tag.ToString());
                string priviledge = "";
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr1 = con.readSpecificAdminUserDtls(userid);
                    // The loop keeps the last Priviledge read. If no record is returned the value
                    // stays empty, which is then treated as a non-administrator.
                    while (dr1.Read())
                        priviledge = dr1["Priviledge"].ToString();
                    if (priviledge != "Administrator")
                    {
                        // Six lookups are made, with getFEBUser called twice with second argument
                        // 1 and 2. A positive result from any of them blocks the deletion.
                        int cpId = con.getCPUser(userid);
                        int pfcId = con.getPFCUser(userid);
                        int pDiagId = con.getPdiagUser(userid);
                        int febId = con.getFEBUser(userid,1);
                        int opmId = con.getFEBUser(userid, 2);
                        int fmeaId = con.getFMEAUser(userid);
                        if (cpId > 0 || opmId > 0 || febId > 0 || pDiagId > 0 || pfcId > 0 || fmeaId > 0)
                            MessageBox.Show("You cannot delete " + con.readDisplayName(userid) + ", because " + con.readDisplayName(userid) + " is a part of some FMEA or Tool.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                        {
                            OleDbCommand cmd = con.deleteSpecificAdminUserDtls(userid);
                            cmd.ExecuteNonQuery();
                            con.CloseConnection();
                            // The row is removed from the grid, BindUserGrid is called, and the
                            // Save caption is restored. The edit panel is then cleared at the end
                            // of the handler.
                            dgvUserMgmt.Rows.RemoveAt(dgvUserMgmt.CurrentRow.Index);
                            BindUserGrid();
                            btn_saveupdateuser.Text = "Save";
                        }
                    }
                    else
                        MessageBox.Show("You cannot delete a user with a administrator privilege.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // Same checks as the Access branch, through sqlcon. Here the reader is closed
                    // before the lookups run.
                    SqlDataReader dr1 = sqlcon.readSpecificAdminUserDtls(userid);
                    while (dr1.Read())
                        priviledge = dr1["Priviledge"].ToString();
                    dr1.Close();
                    if (priviledge != "Administrator")
                    {
                        int cpId = sqlcon.getCPUser(userid);
                        int pfcId = sqlcon.getPFCUser(userid);
                        int pDiagId = sqlcon.getPdiagUser(userid);
                        int febId = sqlcon.getFEBUser(userid,1);
                        int opmId = sqlcon.getFEBUser(userid,2);
                        int fmeaId = sqlcon.getFMEAUser(userid);
                        if (cpId > 0 || opmId > 0 || febId > 0 || pDiagId > 0 || pfcId > 0 || fmeaId > 0)
                            MessageBox.Show("You cannot delete " + sqlcon.readDisplayName(userid) + ", because " + sqlcon.readDisplayName(userid) + " is a part of some FMEA or Tool.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                        {
                            SqlCommand cmd = sqlcon.deleteSpecificAdminUserDtls(userid);
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                            dgvUserMgmt.Rows.RemoveAt(dgvUserMgmt.CurrentRow.Index);
                            BindUserGrid();
                            btn_saveupdateuser.Text = "Save";
                        }
                    }
                    else
                        MessageBox.Show("You cannot delete a user with a administrator privilege.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // This runs on every path: a declined confirmation, either refusal, or a completed
            // deletion. It also undoes the password lock that the edit handler applies to
            // administrators.
            InitializeUserMgmtFields();
            txtPassword.ReadOnly = false;
            txtConfirmPassword.ReadOnly = false;
            txtPassword.Enabled = true;
            txtConfirmPassword.Enabled = true;
        }
        /// <summary>
        /// Saves the edit panel. After the required-field check, revisited selects between updating
        /// the selected user and inserting a new one.
        /// </summary>
        private void btn_saveupdateuser_Click(object sender, System.EventArgs e)
        {
            // Middle name is the only text field that may be left empty.
            if ((txtFirstName.Text == "") || (txtLastName.Text == "") || (txtEmail.Text == "") || (txtLogin.Text == "") || (txtPassword.Text == "") || (txtConfirmPassword.Text == "") || (txtDisplayName.Text == ""))
                MessageBox.Show("Fields marked * cannot be blank.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                if (revisited)
                {

                    if (dgvUserMgmt.CurrentRow == null)
                    {
                        MessageBox.Show("Please select an user to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // A mismatch clears both password boxes and puts focus on the first, so both
                    // must be typed again.
                    if (txtPassword.Text != txtConfirmPassword.Text)
                    {
                        MessageBox.Show("Password does not match confirm password.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        txtPassword.Text = "";
                        txtConfirmPassword.Text = "";
                        txtPassword.Focus();
                        return;
                    }

                    int userid = Convert.ToInt32(dgvUserMgmt.CurrentRow.Tag.ToString());
                    bool validInput = true;
                    
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Display names must be unique among the other users, ignoring case. The
                        // typed name is converted with ReplaceSingleQuotes_Underscore before
                        // comparing, so it is matched in stored form. For example, typing "anne"
                        // is rejected if another user is stored as "Anne".
                        OleDbDataReader dr2 = con.readUserExceptSelected(userid);
                        while (dr2.Read())
                        {
                            if (ReplaceSingleQuotes_Underscore(txtDisplayName.Text.ToUpper()) == dr2["DisplayName"].ToString().ToUpper())
                            {
                                MessageBox.Show("Display name already exists. Please enter new display name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                txtDisplayName.Text = "";
                                txtDisplayName.Focus();
                                validInput = false;
                            }
                            
                        }
                        dr2.Close();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader dr2 = sqlcon.readUserExceptSelected(userid);
                        while (dr2.Read())
                        {
                            if (ReplaceSingleQuotes_Underscore(txtDisplayName.Text.ToUpper()) == dr2["DisplayName"].ToString().ToUpper())
                            {
                                MessageBox.Show("Display name already exists. Please enter new display name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                txtDisplayName.Text = "";
                                txtDisplayName.Focus();
                                validInput = false;
                            }
                        }
                        dr2.Close();
                        sqlcon.CloseConnection();
                    }
                    if(validInput)
                    {
                        string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                            @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                            @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

                        // The text is trimmed only for matching. The untrimmed txtEmail.Text is
                        // what gets stored.
                        Match match = Regex.Match(txtEmail.Text.Trim(), strRegex, RegexOptions.IgnoreCase);

                        if (!match.Success)
                        {
                            MessageBox.Show("Email ID is not valid", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        userid = Convert.ToInt32(dgvUserMgmt.CurrentRow.Tag.ToString());
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Names and display name are stored through
                            // ReplaceSingleQuotes_Underscore, while email, login and password are
                            // stored as typed. cmbPriviledge must have a selected item.
                            OleDbCommand cmd = con.updateUserDtls(userid,
                                ReplaceSingleQuotes_Underscore(txtFirstName.Text.ToString()),
                                ReplaceSingleQuotes_Underscore(txtMiddleName.Text.ToString()),
                                ReplaceSingleQuotes_Underscore(txtLastName.Text.ToString()),
                                txtEmail.Text,
                                txtLogin.Text,
                                txtPassword.Text,
                                ReplaceSingleQuotes_Underscore(txtDisplayName.Text.ToString()),
                                cmbPriviledge.SelectedItem.ToString());
                            // The confirmation appears only when the command reports at least one
                            // affected row. Otherwise nothing is shown and the handler carries on.
                            int updateStatus = cmd.ExecuteNonQuery();
                            if (updateStatus > 0)
                            {
                                MessageBox.Show("updated Successfully");
                            }
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand cmd = sqlcon.updateUserDtls(userid,
                               ReplaceSingleQuotes_Underscore(txtFirstName.Text.ToString()),
                               ReplaceSingleQuotes_Underscore(txtMiddleName.Text.ToString()),
                               ReplaceSingleQuotes_Underscore(txtLastName.Text.ToString()),
                               txtEmail.Text,
                               txtLogin.Text,
                               txtPassword.Text,
                               ReplaceSingleQuotes_Underscore(txtDisplayName.Text.ToString()),
                               cmbPriviledge.SelectedItem.ToString());
                            int updateStatus = cmd.ExecuteNonQuery();
                            if (updateStatus > 0)
                            {
                                MessageBox.Show("updated Successfully");
                            }
                           
                            sqlcon.CloseConnection();
                        }
                        int i = 0;
                        // The list is filled afresh: after a search it held fewer rows than there are users.
                        dgvUserMgmt.Rows.Clear();
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Rows are appended one per record, so a single pass is enough here,
                            // unlike the sized two-pass fill of the show-all handler.
                            OleDbDataReader dr2 = con.readAdminUserDtls();
                            while (dr2.Read())
                            {
                                dgvUserMgmt.Rows.Add();
                                dgvUserMgmt.Rows[i].Tag = dr2["UserID"].ToString();
                                dgvUserMgmt.Rows[i].Cells["colFirstName"].Value = ReplaceUnderscore_SingleQuotes(dr2["FirstName"].ToString());
                                dgvUserMgmt.Rows[i].Cells["colLastName"].Value = ReplaceUnderscore_SingleQuotes(dr2["LastName"].ToString());
                                dgvUserMgmt.Rows[i].Cells["colLogin"].Value = ReplaceUnderscore_SingleQuotes(dr2["Login"].ToString());
                                dgvUserMgmt.Rows[i].Cells["colDisplayName"].Value = ReplaceUnderscore_SingleQuotes(dr2["DisplayName"].ToString());

                                i = i + 1;
                            }
                            dr2.Close();
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader dr2 = sqlcon.readAdminUserDtls();

                            while (dr2.Read())
                            {
                                dgvUserMgmt.Rows.Add();
                                dgvUserMgmt.Rows[i].Tag = dr2["UserID"].ToString();
                                dgvUserMgmt.Rows[i].Cells["colFirstName"].Value = ReplaceUnderscore_SingleQuotes(dr2["FirstName"].ToString());
                                dgvUserMgmt.Rows[i].Cells["colLastName"].Value = ReplaceUnderscore_SingleQuotes(dr2["LastName"].ToString());
                                dgvUserMgmt.Rows[i].Cells["colLogin"].Value = ReplaceUnderscore_SingleQuotes(dr2["Login"].ToString());
                                dgvUserMgmt.Rows[i].Cells["colDisplayName"].Value = ReplaceUnderscore_SingleQuotes(dr2["DisplayName"].ToString());

                                i = i + 1;
                            }
                            dr2.Close();
                            sqlcon.CloseConnection();
                        }
                        // The password boxes are unlocked again in case the edit handler had
                        // locked them for an administrator.
                        txtPassword.ReadOnly = false;
                        txtConfirmPassword.ReadOnly = false;
                        txtPassword.Enabled = true;
                        txtConfirmPassword.Enabled = true;

                        btn_saveupdateuser.Text = "Save";
                        btn_saveupdateuser.Enabled = false;

                        btn_clearuser.Enabled = false;
                        // Enabledisabled(false) clears revisited, so the next Save inserts unless
                        // a row is edited again first.
                        Enabledisabled(false);
                        // The row is reselected by its remembered index. If the refilled list is
                        // ordered differently, this can land on a different user.
                        if (dgvUserMgmt.Rows.Count > 0)
                            SetCurrentRowOfDataGridAfterEditOrSave_Machine(currentRow);
                        btn_clearuser.Text = "Clear";
                    }
                }
                else
                {
                    // This is the insert path. Here the password check comes before the
                    // display-name check, and no row selection is needed.
                    if (txtPassword.Text == txtConfirmPassword.Text)
                    {
                        bool validInput = true;
                        
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // A new user's display name is checked against every stored user,
                            // using the same case-insensitive, converted comparison as the update
                            // path.
                            OleDbDataReader dr2 = con.readUserDetails();
                            while (dr2.Read())
                            {
                                if (ReplaceSingleQuotes_Underscore(txtDisplayName.Text.ToUpper()) == dr2["DisplayName"].ToString().ToUpper())
                                {
                                    MessageBox.Show("Display name already exists. Please enter new display name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    txtDisplayName.Text = "";
                                    txtDisplayName.Focus();
                                    validInput = false;
                                }
                            }
                            
                            dr2.Close();
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader dr2 = sqlcon.readUserDetails();
                            while (dr2.Read())
                            {
                                if (ReplaceSingleQuotes_Underscore(txtDisplayName.Text.ToUpper()) == dr2["DisplayName"].ToString().ToUpper())
                                {
                                    MessageBox.Show("Display name already exists. Please enter new display name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    txtDisplayName.Text = "";
                                    txtDisplayName.Focus();
                                    validInput = false;
                                }
                            }
                            dr2.Close();
                            sqlcon.CloseConnection();
                        }
                        if (validInput)
                        {
                            string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                                @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                                @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

                            System.Text.RegularExpressions.Match match = Regex.Match(txtEmail.Text.Trim(), strRegex, RegexOptions.IgnoreCase);

                            if (!match.Success)
                            {
                                MessageBox.Show("Email ID is not valid", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            // The fields and their conversions match the update call, minus the
                            // UserID.
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand cmd = con.insertNewUser(
                                ReplaceSingleQuotes_Underscore(txtFirstName.Text.ToString()),
                                ReplaceSingleQuotes_Underscore(txtMiddleName.Text.ToString()),
                                ReplaceSingleQuotes_Underscore(txtLastName.Text.ToString()),
                                txtEmail.Text,
                                txtLogin.Text,
                                txtPassword.Text,
                                ReplaceSingleQuotes_Underscore(txtDisplayName.Text.ToString()),
                                cmbPriviledge.SelectedItem.ToString());
                                int status = cmd.ExecuteNonQuery();
                                if (status > 0)
                                {
                                    MessageBox.Show("saved successfully");
                                }
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand cmd = sqlcon.insertNewUser(
                                ReplaceSingleQuotes_Underscore(txtFirstName.Text.ToString()),
                                ReplaceSingleQuotes_Underscore(txtMiddleName.Text.ToString()),
                                ReplaceSingleQuotes_Underscore(txtLastName.Text.ToString()),
                                txtEmail.Text,
                                txtLogin.Text,
                                txtPassword.Text,
                                ReplaceSingleQuotes_Underscore(txtDisplayName.Text.ToString()),
                                cmbPriviledge.SelectedItem.ToString());
                                int status = cmd.ExecuteNonQuery();
                                if (status > 0)
                                {
                                    MessageBox.Show("saved successfully");
                                }
                                sqlcon.CloseConnection();
                            }
                            // After BindUserGrid the last grid row is made current. The selection
                            // handler is then called directly rather than left to the grid.
                            BindUserGrid();
                            txtPassword.ReadOnly = false;
                            txtConfirmPassword.ReadOnly = false;
                            txtPassword.Enabled = true;
                            txtConfirmPassword.Enabled = true;
                            btn_saveupdateuser.Text = "Save";
                            btn_clearuser.Text = "Clear";
                            btn_saveupdateuser.Enabled = false;

                            btn_clearuser.Enabled = false;
                            Enabledisabled(false);
                            if (dgvUserMgmt.Rows.Count > 0)
                                SetCurrentRowOfDataGridAfterEditOrSave_Machine(dgvUserMgmt.Rows.Count - 1);

                            dgvUserMgmt_SelectionChanged(sender, e);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Password does not match confirm password.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        txtPassword.Text = "";
                        txtConfirmPassword.Text = "";
                        txtPassword.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Makes the first cell of the given row current. The count check only covers an empty
        /// grid, so the index must lie between 0 and RowCount − 1.
        /// </summary>
        private void SetCurrentRowOfDataGridAfterEditOrSave_Machine(int MachineRowIndex)
        {

            if (dgvUserMgmt.RowCount > 0)
                dgvUserMgmt.CurrentCell = dgvUserMgmt.Rows[MachineRowIndex].Cells[0];

        }
        /// <summary>
        /// Turns every input and both buttons on or off together. It always resets the captions and
        /// clears revisited, which ends any update mode. Exceptions are shown in a message box
        /// instead of being passed on.
        /// </summary>
        private void Enabledisabled(bool flag)
        {
            try
            {
                txtFirstName.Enabled = flag;
                txtMiddleName.Enabled = flag;
                txtLastName.Enabled = flag;
                txtEmail.Enabled = flag;
                txtLogin.Enabled = flag;
                txtPassword.Enabled = flag;
                txtConfirmPassword.Enabled = flag;
                txtDisplayName.Enabled = flag;
                btn_saveupdateuser.Text = "Save";
                btn_clearuser.Text = "Clear";
                cmbPriviledge.Enabled = flag;
                revisited = false;
                btn_saveupdateuser.Enabled = flag;
                btn_clearuser.Enabled = flag;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Cancels or clears the panel: it unlocks the password boxes and disables editing. When
        /// newUserFlag is set, the selection handler is run once and the flag is cleared.
        /// </summary>
        private void btn_clearuser_Click(object sender, System.EventArgs e)
        {
            txtPassword.ReadOnly = false;
            txtConfirmPassword.ReadOnly = false;
            btn_clearuser.Text = "Clear";
            Enabledisabled(false);
            btn_clearuser.Enabled = false;
            btn_saveupdateuser.Enabled = false;

            if (newUserFlag)
            {
                this.dgvUserMgmt_SelectionChanged(sender,e);
                newUserFlag = false;
            }
        }
        private void InitializeFileUploadFields()
        {
            txtBrowseGeneralGuidelinedoc.Text = "";
        }
        /// <summary>
        /// The previous text is kept, so cancelling the folder dialog leaves the path unchanged.
        /// </summary>
        private void btn_browsegeneralguidelinedoc_Click(object sender, System.EventArgs e)
        {
            string prevPath = txtBrowseGeneralGuidelinedoc.Text;
            FolderBrowserDialog fbdlg = new FolderBrowserDialog();
            if (fbdlg.ShowDialog() == DialogResult.OK)
                txtBrowseGeneralGuidelinedoc.Text = fbdlg.SelectedPath;
            else
                txtBrowseGeneralGuidelinedoc.Text = prevPath;
        }
        private void btn_browseDBpath_Click(object sender, System.EventArgs e)
        {
            string prevPath = txtBrowseDBPath.Text;
            OpenFileDialog OFileDlgBrowseErrorProofImg = new OpenFileDialog();
            // The first filter entry lists only .mdb files and the second lists all files.
            OFileDlgBrowseErrorProofImg.Filter = "*.mdb|*.mdb|All Files|*.*";

            if (OFileDlgBrowseErrorProofImg.ShowDialog() == DialogResult.OK)
                txtBrowseDBPath.Text = OFileDlgBrowseErrorProofImg.FileName;
            else
                txtBrowseDBPath.Text = prevPath;
        }
    }
}

/*
 * Turns a user name and password into a logged-in session. The Login button checks that a name was
 * typed and calls CheckUser. On success it hides this form and opens MDIFmea with the same cloud
 * flag. CheckUser picks the Access or SQL Server module from the Database setting and passes each
 * user row to Matches until one fits. A match also writes the user's fields into the shared
 * settings. The audit insert reads UserID back from those settings, so it can only run after a
 * successful Matches.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using AccessModule;
using SqlModule;

namespace FMEAWindows
{
    /// <summary>
    /// Checks the user name and password against tblUserMaster, keeps who logged in in the
    /// settings, writes the login audit entry and opens the main window.
    /// </summary>
    public partial class frmLogin : Form
    {
        /// <summary>
        /// Passed unchanged to the AccessDB constructor and to MDIFmea. The SQL Server path does
        /// not use it.
        /// </summary>
        public bool IscloudLogin = false;
        /// <summary>
        /// A new module is created on every CheckUser call for the configured database, and the
        /// field keeps whichever was created last.
        /// </summary>
        AccessDB con = null;
        SqlDBModule sqlcon = null;

        public frmLogin(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
        }

        private void btn_login_Click(object sender, EventArgs e)
        {
            // Only the name is required. An empty password is still compared with the stored one,
            // so it succeeds only where the stored password is empty.
            if (txtUserName.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter the user name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtUserName.Focus();
                return;
            }
            try
            {
                // The name is trimmed before matching but the password is passed exactly as typed,
                // so spaces around it are part of the comparison.
                if (!CheckUser(txtUserName.Text.Trim(), txtPassword.Text))
                {
                    MessageBox.Show("Invalid user name or password.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtPassword.Text = string.Empty;
                    txtPassword.Focus();
                    return;
                }
                // The form is hidden, not closed, so it no longer counts as visible.
                // frmLogin_FormClosed then lets a later close pass without exiting the
                // application.
                this.Hide();
                MDIFmea objMDI = new MDIFmea(IscloudLogin);
                objMDI.Show();
            }
            catch (Exception ex)
            {
                // Any exception from the database modules or from parsing a user row ends up here
                // as a plain error box, and the form stays open.
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The login name is matched without case, the password exactly. On success the user's id,
        /// privilege and display name are kept in the settings and the login (event 0) is audited.
        /// </summary>
        public bool CheckUser(string login, string password)
        {
            bool found = false;
            // A Database value other than these two takes neither branch, so found stays false and
            // the caller reports an invalid login.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                con = IscloudLogin ? new AccessDB(IscloudLogin) : new AccessDB();
                OleDbDataReader dr = con.readUserDetails();
                // The loop stops at the first row that matches, so later rows with the same login
                // are never read.
                while (!found && dr.Read())
                    found = Matches(dr["Login"], dr["Password1"], dr["UserID"], dr["Priviledge"], dr["DisplayName"], login, password);
                dr.Close();
                // The audit row uses event code 0 and the UserID that Matches has just stored.
                if (found)
                    con.insertAuditTrailDetails(Properties.Settings.Default.UserID, DateTime.Now.ToString(), 0).ExecuteNonQuery();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                sqlcon = new SqlDBModule();
                SqlDataReader dr = sqlcon.readUserDetails();
                while (!found && dr.Read())
                    found = Matches(dr["Login"], dr["Password1"], dr["UserID"], dr["Priviledge"], dr["DisplayName"], login, password);
                dr.Close();
                if (found)
                    sqlcon.insertAuditTrailDetails(Properties.Settings.Default.UserID, DateTime.Now.ToString(), 0).ExecuteNonQuery();
                sqlcon.CloseConnection();
            }
            return found;
        }

        private bool Matches(object dbLogin, object dbPassword, object userID, object priviledge, object displayName, string login, string password)
        {
            // A row that fails the comparison returns before the settings are touched, so the
            // earlier values are kept.
            if (!string.Equals(dbLogin.ToString(), login, StringComparison.OrdinalIgnoreCase) || dbPassword.ToString() != password)
                return false;
            // Convert.ToInt32 throws if the UserID column holds no number, and btn_login_Click
            // shows that exception as an error.
            Properties.Settings.Default.UserID = Convert.ToInt32(userID);
            Properties.Settings.Default.UserPriviledge = priviledge.ToString();
            Properties.Settings.Default.DisplayName = displayName.ToString();
            return true;
        }

        private void cb_credential_CheckedChanged(object sender, EventArgs e)
        {
            // The Windows user name stands in for the typed one; the password is still asked.
            if (cb_credential.Checked)
            {
                string name = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                txtUserName.Text = name.Substring(name.LastIndexOf('\\') + 1);
            }
            // Unchecking leaves the filled-in name in place but lets the user edit it again.
            txtUserName.ReadOnly = cb_credential.Checked;
        }

        /// <summary>
        /// Cancel ends the application, not just this dialog.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void frmLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs only if the form is still visible, meaning no successful login has hidden
            // it first.
            if (this.Visible)
                Application.Exit();
        }
    }
}

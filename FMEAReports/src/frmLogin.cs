using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using AccessModule;
using SqlModule;

namespace FMEAReports
{
    /// <summary>
    /// The reports program's own login, when it is started without arguments: checks the user
    /// name and password against tblUserMaster and opens the reports window.
    /// </summary>
    public partial class frmLogin : Form
    {
        public bool IscloudLogin = false;

        public frmLogin(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (IscloudLogin)
                cb_credential.Visible = false;
        }

        private void btn_login_Click(object sender, EventArgs e)
        {
            if (txtUserName.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter the user name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtUserName.Focus();
                return;
            }
            try
            {
                if (!CheckUser(IscloudLogin, txtUserName.Text.Trim(), txtPassword.Text))
                {
                    MessageBox.Show("Invalid user name or password.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtPassword.Text = string.Empty;
                    txtPassword.Focus();
                    return;
                }
                // Started alone there is no licensee, so the reports run as the demo does.
                MDIFMEAReports mdi = new MDIFMEAReports(txtUserName.Text.Trim(), txtPassword.Text, "", IscloudLogin);
                mdi.FormClosed += delegate { Close(); };
                this.Hide();
                mdi.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True when a user has this login (any case) and exactly this password, as the main
        /// program's login checks it.
        /// </summary>
        public static bool CheckUser(bool IsCloud, string login, string password)
        {
            bool found = false;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                AccessDB con = IsCloud ? new AccessDB(IsCloud) : new AccessDB();
                OleDbDataReader dr = con.readUserDetails();
                while (!found && dr.Read())
                    found = string.Equals(dr["Login"].ToString(), login, StringComparison.OrdinalIgnoreCase) && dr["Password1"].ToString() == password;
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDBModule sqlcon = new SqlDBModule();
                SqlDataReader dr = sqlcon.readUserDetails();
                while (!found && dr.Read())
                    found = string.Equals(dr["Login"].ToString(), login, StringComparison.OrdinalIgnoreCase) && dr["Password1"].ToString() == password;
                dr.Close();
                sqlcon.CloseConnection();
            }
            return found;
        }

        private void cb_credential_CheckedChanged(object sender, EventArgs e)
        {
            // The Windows user name stands in for the typed one; the password is still asked.
            if (cb_credential.Checked)
            {
                string name = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                txtUserName.Text = name.Substring(name.LastIndexOf('\\') + 1);
            }
            txtUserName.ReadOnly = cb_credential.Checked;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void frmLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.Visible)
                Application.Exit();
        }
    }
}

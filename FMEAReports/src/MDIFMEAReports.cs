using System;
using System.Windows.Forms;

namespace FMEAReports
{
    /// <summary>
    /// The reports program's main window. The report list (frmHomePage) sits on the left as an
    /// MDI child; each report it opens takes this window as its parent and fills the rest.
    /// </summary>
    public partial class MDIFMEAReports : Form
    {
        public bool IscloudLogin = false;
        string login, password;

        /// <summary>
        /// login and password are checked on load as the login form checks them. The main program
        /// passes the licensee with "~" for each space, so that it stays one argument.
        /// </summary>
        public MDIFMEAReports(string login, string password, string licensee, bool IsCloud)
        {
            InitializeComponent();
            this.login = login;
            this.password = password;
            IscloudLogin = IsCloud;
            Properties.Settings.Default.licensename = (licensee ?? "").Replace("~", " ");
        }

        private void MDIFMEAReports_Load(object sender, EventArgs e)
        {
            bool valid;
            try
            {
                valid = frmLogin.CheckUser(IscloudLogin, login, password);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                valid = false;
            }
            if (!valid)
            {
                MessageBox.Show("Invalid user name or password.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // A form cannot close while it loads; it closes as soon as it is up.
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            frmHomePage home = new frmHomePage(IscloudLogin);
            home.MdiParent = this;
            home.Dock = DockStyle.Left;
            home.Show();
        }
    }
}

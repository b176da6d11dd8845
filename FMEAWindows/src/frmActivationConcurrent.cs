using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// The network-licence twin of frmActivation. Program opens it only after frmNINInfo has taken
    /// a seat from the licence server; it shows the licensee and then moves on to the login.
    /// </summary>
    public partial class frmActivationConcurrent : Form
    {
        public bool IscloudLogin = false;
        int cnt = 0;

        public frmActivationConcurrent(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
        }

        private void frmActivationConcurrent_Load(object sender, EventArgs e)
        {
            FMEAWindows.Properties.Settings.Default.DemoMode = false;
            FMEAWindows.Properties.Settings.Default.Licensed = true;
            lblLicensedTo.Text = "Licensed To : " + frmNINInfo.licenseName;
            timerRedirect.Start();
        }

        private void timerRedirect_Tick(object sender, EventArgs e)
        {
            cnt++;
            if (cnt == 7)
            {
                timerRedirect.Stop();
                this.Hide();
                Class_DisplayOrderAdd objddo = new Class_DisplayOrderAdd();
                objddo.Change_DisplayOrder(IscloudLogin);
                frmLogin objfrmLogin = new frmLogin(IscloudLogin);
                if (IscloudLogin == true)
                {
                    objfrmLogin.cb_credential.Visible = false;
                }
                objfrmLogin.Show();
            }
        }
    }
}

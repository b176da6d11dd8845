using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Takes the licensee name and the activation key, checks the key against this machine's id
    /// and, when it is valid, writes the licence file FMEAEx6.lic and starts the activation form
    /// again so it reads the new licence.
    /// </summary>
    public partial class frmKeyActivation : Form
    {
        License.LicenseDtls licenseDtls = new License.LicenseDtls();

        public frmKeyActivation()
        {
            InitializeComponent();
        }

        private void btn_activate_Click(object sender, EventArgs e)
        {
            if (txt_licensee.Text.Trim() == string.Empty || txt_key.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter the licensee name and the activation key.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string macId = licenseDtls.Find_Keys_In_Registry() ? licenseDtls.chk_valid_Macid() : string.Empty;
            if (macId == string.Empty || licenseDtls.ValidateAllDetails(txt_key.Text.Trim(), macId, "058") != "Valid")
            {
                MessageBox.Show("Invalid activation key.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            licenseDtls.writeLicFileMac(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.lic", txt_licensee.Text.Trim(), txt_key.Text.Trim(), macId, "FMEAExecutive StandAlone");
            MessageBox.Show("FMEA Executive is activated.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.DialogResult = DialogResult.OK;
            this.Close();
            if (frmActivation.objActivation != null)
            {
                frmActivation.objActivation.Hide();
                new frmActivation(frmActivation.objActivation.IscloudLogin).Show();
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

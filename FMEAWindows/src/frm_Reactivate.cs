/*
 * Lets the user reactivate, continue or exit when the licence is near or past its end, and returns
 * the choice as a DialogResult. LicenseValid checks the licence file in the application folder
 * against this machine, and Load uses it to pick the message. Continue returns Yes only when that
 * check passes. Reactivate first runs frmKeyActivation, and returns Yes only if the check passes
 * and the expiry date lies in the future. Exit returns No.
 */
using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Shown when the licence expires within 30 days or has expired. Continue answers Yes only while
    /// the licence file is still valid for this machine; Reactivate asks for a new key first.
    /// </summary>
    public partial class frm_Reactivate : Form
    {
        License.LicenseDtls licenseDtls = new License.LicenseDtls();
        /// <summary>
        /// The licence file is looked up in the application's base directory.
        /// </summary>
        string filePath = AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.lic";

        public frm_Reactivate()
        {
            InitializeComponent();
        }

        private bool LicenseValid()
        {
            // Without the registry keys, the MAC check is skipped and the licence counts as
            // invalid.
            string macId = licenseDtls.Find_Keys_In_Registry() ? licenseDtls.chk_valid_Macid() : string.Empty;
            // The file reader's result must equal the literal "Valid License." exactly; any other
            // text means invalid.
            return macId != string.Empty && licenseDtls.readLicFileMac(filePath, "058", macId) == "Valid License.";
        }

        private void frm_Reactivate_Load(object sender, EventArgs e)
        {
            lbl_message.Text = LicenseValid()
                ? "Your FMEA Executive licence expires on " + licenseDtls.GetExpiryDate(filePath).ToShortDateString() + ".\nPlease reactivate it before that date."
                : "Your FMEA Executive licence has expired.\nPlease reactivate it to continue.";
        }

        private void btn_reactivate_Click(object sender, EventArgs e)
        {
            new frmKeyActivation().ShowDialog();
            // Unlike Continue, this path also demands an expiry after the current time. A valid
            // but expired file keeps the dialog open.
            if (LicenseValid() && licenseDtls.GetExpiryDate(filePath) > DateTime.Now)
            {
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
        }

        private void btn_continue_Click(object sender, EventArgs e)
        {
            if (LicenseValid())
            {
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            else
                MessageBox.Show("Your licence has expired.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btn_exit_Click(object sender, EventArgs e)
        {
            // No is returned only from here. Closing the window any other way leaves the form's
            // default result.
            this.DialogResult = DialogResult.No;
            this.Close();
        }
    }
}

/*
 * Collects SQL Server connection settings and, on OK, writes them to the ini file beside the
 * executable. Cancel closes the dialog without writing anything.
 */
using System;
using System.Windows.Forms;
using Ini;
using SqlModule;

namespace FMEAWindows
{
    /// <summary>
    /// Asks for the SQL Server details and keeps them in FMEAEx6.ini [serverdetails], where
    /// SqlDBModule reads them. The password is stored base64 encoded, as readpassword expects.
    /// </summary>
    public partial class frmServerDetails : Form
    {
        /// <summary>
        /// The path is built from the application base directory, so the same ini is found whatever
        /// the current working directory is.
        /// </summary>
        IniFile ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");

        public frmServerDetails()
        {
            InitializeComponent();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only server, database or user id stops the save with a warning
            // and leaves the dialog open. An empty password is accepted.
            if (txt_datasource.Text.Trim() == string.Empty || txt_catalog.Text.Trim() == string.Empty || txt_userid.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter the server name, database name and user id.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            ini.IniWriteValue("serverdetails", "datasource", txt_datasource.Text.Trim());
            ini.IniWriteValue("serverdetails", "catalog", txt_catalog.Text.Trim());
            ini.IniWriteValue("serverdetails", "userid", txt_userid.Text.Trim());
            ini.IniWriteValue("serverdetails", "password", SqlDBModule.base64Encode(txt_password.Text));
            // Setting DialogResult to OK lets a caller of ShowDialog tell a saved entry from a
            // cancelled one.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}

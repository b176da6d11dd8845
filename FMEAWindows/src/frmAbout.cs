/*
 * Fills the About labels on load from the application's product version and the saved LicenseMode
 * setting, adding " (Demo)" when DemoMode is set.
 */
using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Help > About: product name, version and licence mode.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            lbl_version.Text = "Version " + Application.ProductVersion;
            lbl_license.Text = "License : " + Properties.Settings.Default.LicenseMode + (Properties.Settings.Default.DemoMode ? " (Demo)" : "");
        }
    }
}

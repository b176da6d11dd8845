using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Report window: the caller renders its report into stiViewerControl1 and shows the form.
    /// </summary>
    public partial class frmstimulsoftReport : Form
    {
        public string reportname = "";

        public frmstimulsoftReport()
        {
            InitializeComponent();
        }

        private void frmstimulsoftReport_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(reportname))
                this.Text = "Report - " + reportname;
        }
    }
}

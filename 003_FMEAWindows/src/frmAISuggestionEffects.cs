using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// AI suggestion of effects for a failure mode (frmEffect_Cause). No suggestion service can be
    /// reached from this program, so the form shows the failure mode and the prompt it would send,
    /// and says so.
    /// </summary>
    public partial class frmAISuggestionEffects : Form
    {
        public string failurename = "";
        public string prompt = "";

        public frmAISuggestionEffects()
        {
            InitializeComponent();
        }

        private void frmAISuggestionEffects_Load(object sender, EventArgs e)
        {
            lbl_failure.Text = "Failure Mode : " + failurename;
            txt_prompt.Text = prompt;
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

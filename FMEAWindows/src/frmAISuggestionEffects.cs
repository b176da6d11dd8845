using System;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// AI suggestion of effects for a failure mode (frmEffect_Cause): shows the failure mode and the
    /// prompt the worksheet built, sends the prompt as text to the AI service at
    /// Settings.AIServiceUrl and shows what comes back.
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
            try
            {
                using (WebClient web = new WebClient())
                {
                    web.Encoding = Encoding.UTF8;
                    txt_suggestions.Text = web.UploadString(Properties.Settings.Default.AIServiceUrl, prompt);
                }
            }
            catch (WebException ex)
            {
                txt_suggestions.Text = "The AI service at " + Properties.Settings.Default.AIServiceUrl + " did not answer: " + ex.Message;
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

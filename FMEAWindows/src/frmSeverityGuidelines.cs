/*
 * Shows the severity rating scale and hands back the rating the user picks. On load,
 * frmOcc_DetGuidelines.ReadScale reads the scale for the 'S' kind and ShowScale puts it in the
 * grid. The same call also sets ratingColumn, which Assign later passes to SelectedRating to read
 * the chosen row.
 */
using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Shows the severity rating scale of the open FMEA's type (enabled ratings only); on OK the
    /// caller reads the chosen rating.
    /// </summary>
    public partial class frmSeverityGuidelines : Form
    {
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();

        public object rating;
        string ratingColumn;

        /// <summary>
        /// The cloud flag picks which AccessDB constructor builds con; sqlcon is always created
        /// with the field.
        /// </summary>
        public frmSeverityGuidelines(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        private void frmSeverityGuidelines_Load(object sender, EventArgs e)
        {
            try
            {
                // ReadScale fills ratingColumn through its out parameter, so Assign depends on
                // this load having run. If the call throws, the grid stays empty and only the
                // message is shown.
                frmOcc_DetGuidelines.ShowScale(dgvSeverity, frmOcc_DetGuidelines.ReadScale(con, sqlcon, 'S', out ratingColumn));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_assign_Click(object sender, EventArgs e)
        {
            rating = frmOcc_DetGuidelines.SelectedRating(dgvSeverity, ratingColumn);
            // When SelectedRating gives null, the dialog stays open and sets no DialogResult, so
            // the caller sees no OK.
            if (rating == null) return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

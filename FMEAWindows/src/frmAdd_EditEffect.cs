/*
 * Dialog for entering an effect's description and severity, which stay public on the form after it
 * closes. Save returns OK and Cancel returns Cancel.
 */
using System;
using System.Windows.Forms;
using AccessModule;

namespace FMEAWindows
{
    public partial class frmAdd_EditEffect : Form
    {
        AccessDB con;
        public bool IscloudLogin;
        public frmAdd_EditEffect(bool IsCloud)
        {

            InitializeComponent();
            IscloudLogin = IsCloud;

            // Either branch builds the database helper, passing the cloud flag only when it is
            // set.
            if(!IscloudLogin)
                con = new AccessDB();
            else if(IscloudLogin)
                con = new AccessDB(IscloudLogin);
            
        }
        #region Events
        //Event Rating of the View Button.
        private void rbtnSODView_Click(object sender, EventArgs e)
        {
            
        }

        private void txtEffectDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is Enter; marking it handled keeps line breaks out of the multiline
            // description.
            if (e.KeyChar== (char)13)
                e.Handled = true;
        }
        #endregion // End of events

        private void btn_guidelines_Click(object sender, EventArgs e)
        {
            frmSeverityGuidelines f = new frmSeverityGuidelines(IscloudLogin);
            // Only an OK result copies the chosen rating into the severity list.
            if (f.ShowDialog() == DialogResult.OK)
            {
                cmbEffSeverity.SelectedItem = f.rating;
            }
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // The button already carries DialogResult.OK, so closing ends the dialog with OK.
            this.Close();
        }
    }
}

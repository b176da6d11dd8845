/*
 * Small dialog for entering one text value, with an optional process step ID and classification
 * whose controls start hidden. On load it clears the inputs and selects the placeholder
 * classification; OK closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;


namespace FMEAWindows
{
    public partial class frmAdd : Form
    {
      
        /// <summary>
        /// When true, loading keeps any preset text in txtAdd.
        /// </summary>
        public bool flagforprompt=false;
        public frmAdd()
        {
            InitializeComponent();
        }

        private void frmAdd_Load(object sender, EventArgs e)
        {
            if (flagforprompt == false)
            {
                txt_processid.Text = "";
                txtAdd.Text = "";
                cmbClassification.SelectedItem = cmbClassification.Items[0];
                txt_processid.Focus();
            }
            else
            {
                txt_processid.Text = "";
                cmbClassification.SelectedItem = cmbClassification.Items[0];
                txt_processid.Focus();
            }
        }

        private void txtAdd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows Enter so the multiline box gets no line break.
            if (e.KeyChar == (char)Keys.Return)
                e.Handled = true; 
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

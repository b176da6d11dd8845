using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Edit dialog of the FMEA tree, laid out like frmAdd. The caller fills the boxes, shows the
    /// rows it needs and reads them back on OK; nothing is reset on load, because the caller
    /// shows the same dialog again after a rejected value.
    /// </summary>
    public partial class frmEdit : Form
    {
        public frmEdit()
        {
            InitializeComponent();
        }

        private void txtEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is swallowed, so the multiline box never holds a line break.
            if (e.KeyChar == (char)Keys.Return)
                e.Handled = true;
        }
    }
}

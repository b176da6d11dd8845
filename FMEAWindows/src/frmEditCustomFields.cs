using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Asks the new name of a custom header field; frmAdminSettings fills txtEditCustomField and
    /// saves it on OK.
    /// </summary>
    public partial class frmEditCustomFields : Form
    {
        public frmEditCustomFields()
        {
            InitializeComponent();
        }
    }
}

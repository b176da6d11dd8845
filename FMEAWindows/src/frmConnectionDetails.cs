using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Shows the database connection in use; MDIFmea fills the boxes from FMEAEx6.ini and hides
    /// the rows that do not apply to the database type.
    /// </summary>
    public partial class frmConnectionDetails : Form
    {
        public frmConnectionDetails()
        {
            InitializeComponent();
        }
    }
}

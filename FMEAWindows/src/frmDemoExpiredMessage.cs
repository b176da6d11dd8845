using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Demo-mode notice, shown by MDIFmea when the main window opens and again on exit; the
    /// caller sets the title.
    /// </summary>
    public partial class frmDemoExpiredMessage : Form
    {
        public frmDemoExpiredMessage()
        {
            InitializeComponent();
        }
    }
}

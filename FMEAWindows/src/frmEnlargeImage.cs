using System;
using System.Drawing;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Shows a P-diagram picture in its own window (frmPDiagram: enlarge), fitted to the window or
    /// at the bitmap's actual size with scroll bars.
    /// </summary>
    public partial class frmEnlargeImage : Form
    {
        public Bitmap bitmap;

        public frmEnlargeImage()
        {
            InitializeComponent();
        }

        private void btn_fit_Click(object sender, EventArgs e)
        {
            pb_viewimage.SizeMode = PictureBoxSizeMode.Zoom;
            pb_viewimage.Dock = DockStyle.Fill;
        }

        private void btn_actualsize_Click(object sender, EventArgs e)
        {
            if (bitmap == null)
                return;
            pb_viewimage.Dock = DockStyle.None;
            pb_viewimage.SizeMode = PictureBoxSizeMode.Normal;
            pb_viewimage.Location = new Point(0, 0);
            pb_viewimage.Size = bitmap.Size;
        }
    }
}

using System;
using System.Windows.Forms;
using MindFusion.Diagramming.WinForms;

namespace FMEAWindows
{
    /// <summary>
    /// Overview of a whole diagram (FTA and ETA preview buttons): the diagram of the view is drawn
    /// once, scaled to fit the window.
    /// </summary>
    public partial class frmOverviewForm : Form
    {
        public frmOverviewForm()
        {
            InitializeComponent();
        }

        public void SetView(DiagramView view)
        {
            pb_overview.Image = view.Diagram.CreateImage();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

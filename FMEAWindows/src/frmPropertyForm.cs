using System;
using System.Windows.Forms;
using MindFusion.Diagramming;

namespace FMEAWindows
{
    /// <summary>
    /// Property editor of an FTA basic event (frmFTA: double-click on the event symbol). The
    /// symbol's Text and Tag hold its probability of failure as text (0 to 1): the report and the
    /// one-event calculation show the Text, and Tag says it is set. The box above it (origin of the
    /// symbol's incoming link, "Output Event1") holds the event's name as text and the same
    /// probability as Tag, which the tree calculation reads.
    /// </summary>
    public partial class frmPropertyForm : Form
    {
        public static ShapeNode Snode;
        public static string previous_tag = "";

        public frmPropertyForm()
        {
            InitializeComponent();
        }

        private ShapeNode Box()
        {
            DiagramLinkCollection incoming = Snode.GetAllIncomingLinks();
            return incoming.Count > 0 ? incoming[0].Origin as ShapeNode : null;
        }

        private void frmPropertyForm_Load(object sender, EventArgs e)
        {
            ShapeNode box = Box();
            if (box != null)
                txt_name.Text = box.Text;
            txt_probability.Text = previous_tag;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            double p;
            if (!double.TryParse(txt_probability.Text.Trim(), out p) || p < 0 || p > 1)
            {
                MessageBox.Show("Probability should be a number from 0 to 1.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txt_probability.Focus();
                return;
            }
            Snode.Tag = p.ToString();
            Snode.Text = p.ToString();
            ShapeNode box = Box();
            if (box != null)
            {
                box.Text = txt_name.Text;
                box.Tag = p.ToString();
            }
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

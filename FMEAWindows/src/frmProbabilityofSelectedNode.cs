using System;
using System.Collections;
using System.Windows.Forms;
using MindFusion.Diagramming;

namespace FMEAWindows
{
    /// <summary>
    /// Shows every path from the start event to the selected node and the probability of reaching
    /// it (frmETA: btn_EvaluateprobabilityofSelectedNode). frmETA paints those paths red while
    /// the dialog is open, and the picture of the diagram shows them.
    /// </summary>
    public partial class frmProbabilityofSelectedNode : Form
    {
        public bool IscloudLogin = false;
        public Diagram diagram;

        /// <summary>
        /// branches: the branch labels of each path, every path closed by an empty entry. nodes:
        /// per path the start node, then the node each labelled link leads to. probability: one
        /// value, the probability of the selected node in percent.
        /// </summary>
        public frmProbabilityofSelectedNode(ArrayList branches, ArrayList nodes, ArrayList probability, string name, bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            this.Text = "Probability of Selected Node - " + name;
            int b = 0, n = 0;
            while (b < branches.Count && n < nodes.Count)
            {
                string line = "Path " + (lb_paths.Items.Count + 1) + " : " + nodes[n++];
                for (; b < branches.Count && branches[b].ToString() != ""; b++)
                    line += "  -(" + branches[b].ToString().Trim() + ")->  " + (n < nodes.Count ? nodes[n++] : "");
                b++;
                lb_paths.Items.Add(line);
            }
            if (probability.Count > 0)
                lbl_probability.Text = "Probability of the selected node : " + probability[0] + " %";
        }

        private void frmProbabilityofSelectedNode_Load(object sender, EventArgs e)
        {
            if (diagram != null)
                pb_diagram.Image = diagram.CreateImage();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

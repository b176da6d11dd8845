using System;
using System.Collections;
using System.Windows.Forms;
using MindFusion.Diagramming;

namespace FMEAWindows
{
    /// <summary>
    /// Lists the end events of an event tree with their probabilities. Each entry handed in reads
    /// "description:probability%:total:magnitude" (frmETA). Entries of the same description, in any
    /// case, are grouped and their total stands once in a merged cell of column 3. The grid is
    /// filled in the constructor, because the report path reads grid_PEE without showing the form.
    /// </summary>
    public partial class frmProbabilityofEndEvent : Form
    {
        public bool IscloudLogin = false;
        /// <summary>The event tree; shown as a picture beside the list.</summary>
        public Diagram diagram;

        public frmProbabilityofEndEvent(ArrayList endevents, string name, bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            this.Text = "Probability of End Events - " + name;
            FillGrid(endevents);
        }

        private void FillGrid(ArrayList endevents)
        {
            // The description may itself hold ':', so the three last fields are taken from the end.
            ArrayList keys = new ArrayList();
            Hashtable groups = new Hashtable();
            foreach (object entry in endevents)
            {
                string[] f = entry.ToString().Split(':');
                string desc = string.Join(":", f, 0, f.Length - 3);
                // Only the first blank description is named "Blank text"; later blanks join it.
                string key = (desc == "" ? "Blank text" : desc).ToLower();
                if (!groups.ContainsKey(key))
                {
                    keys.Add(key);
                    groups[key] = new ArrayList();
                }
                ((ArrayList)groups[key]).Add(f);
            }

            grid_PEE.Rows = endevents.Count + 1;
            int row = 1;
            foreach (string key in keys)
            {
                ArrayList group = (ArrayList)groups[key];
                int first = row;
                foreach (string[] f in group)
                {
                    grid_PEE.Cell(row, 0).Text = row.ToString();
                    grid_PEE.Cell(row, 1).Text = string.Join(":", f, 0, f.Length - 3);
                    grid_PEE.Cell(row, 2).Text = f[f.Length - 3];
                    grid_PEE.Cell(row, 4).Text = f[f.Length - 1];
                    row++;
                }
                // A description without duplicates carries total "0": its own probability is its total.
                string[] head = (string[])group[0];
                string total = head[head.Length - 2];
                grid_PEE.Cell(first, 3).Text = total == "0" ? head[head.Length - 3] : total;
                if (group.Count > 1)
                    grid_PEE.Range(first, 3, row - 1, 3).Merge();
            }
        }

        private void frmProbabilityofEndEvent_Load(object sender, EventArgs e)
        {
            if (diagram != null)
                pb_diagram.Image = diagram.CreateImage();
        }

        /// <summary>
        /// Hands the chosen end event back to frmETA as "description#magnitude" in
        /// Settings.node_desc; frmETA then paints the paths to that event red.
        /// </summary>
        private void btn_showpath_Click(object sender, EventArgs e)
        {
            if (grid_PEE.ActiveCell == null || grid_PEE.ActiveCell.Row < 1)
            {
                MessageBox.Show("Please select an end event.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int row = grid_PEE.ActiveCell.Row;
            Properties.Settings.Default.node_desc = grid_PEE.Cell(row, 1).Text + "#" + grid_PEE.Cell(row, 4).Text;
            this.Close();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

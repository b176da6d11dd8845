/*
 * Shows the distinct texts of a list of items in a one-column FlexCell grid, with row 0 as the
 * header. When Assign is pressed, the text of the active row is handed to frmETA.nodetext and the
 * form closes. The constructor does all the filling, so the grid is fixed for the life of the
 * form.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace FMEAWindows
{
    public partial class frmImpactEventLibrary : Form
    {
        public ArrayList nodelist = new ArrayList();

        public frmImpactEventLibrary(ArrayList nodelist)
        {
            this.nodelist = nodelist;
            InitializeComponent();

            // Items are compared by their ToString text, and the first one seen keeps its place:
            // ["A","B","A"] gives ["A","B"].
            ArrayList alist = new ArrayList();
            for (int i = 0; i < nodelist.Count; i++)
            {
                string s = nodelist[i].ToString();
                if (!alist.Contains(s))
                    alist.Add(nodelist[i].ToString());
            }
            // Row 0 is the header, so the grid needs one row per distinct text plus one: two texts
            // give Rows = 3, and none gives 1.
            if (alist.Count == 0)
                grid_ImpactEvent.Rows = 1;
            else
                grid_ImpactEvent.Rows = alist.Count + 1;

            grid_ImpactEvent.Cols = 2;
            grid_ImpactEvent.DisplayRowNumber = true;

            grid_ImpactEvent.Column(1).Width = 160;
            grid_ImpactEvent.Cell(0, 1).Text = "Impact/Event Library";

            // Starts at 1 so the texts go below the header row.
            int ic = 1;
            for (int i = 0; i < alist.Count; i++)
            {
                grid_ImpactEvent.Cell(ic, 1).Text = alist[i].ToString();
                grid_ImpactEvent.Cell(ic, 1).WrapText = true;
                ic++;
            }
            // The rows are fitted after WrapText is set, so long texts grow to several lines
            // instead of being cut off.
            for (int i = 0; i < grid_ImpactEvent.Rows; i++)
            {
                grid_ImpactEvent.Row(i).AutoFit();
            }

        }
        private void btn_Assigntoselectednode_Click(object sender, EventArgs e)
        {
            // Hands the text of the active row to frmETA through its nodetext member; the header
            // row is no text of the library.
            if (grid_ImpactEvent.ActiveCell.Row > 0)
                frmETA.nodetext = grid_ImpactEvent.ActiveCell.Text;
            this.Close();
        }
        /// <summary>
        /// Closes without writing frmETA.nodetext.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

using System;
using System.Collections;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Links P-diagrams, flow charts, control plans, FTAs or ETAs to the open FMEA
    /// (Settings.FmeaID). frmFMEATree fills the list of the chosen kind, hides the others and sets
    /// toolname to the kind's caption. Items shown Indeterminate are already linked elsewhere and
    /// cannot be ticked.
    /// </summary>
    public partial class frmAttachLink : Form
    {
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        public string toolname = "";
        private bool saved = false;
        // The list as the caller filled it, kept at the first search so "Show All" can restore it.
        private ArrayList allitems;

        public frmAttachLink(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        private CheckedListBox ActiveList()
        {
            switch (toolname)
            {
                case "Fault Tree Analysis(FTA)": return clb_FTA;
                case "Event Tree Analysis(ETA)": return clb_ETA;
                case "Control Plans": return clb_BDCP;
                default: return clb_PDPFC;
            }
        }

        // Links one tool, found by its stored name, to the FMEA.
        private void Link(string name, int fmeaid)
        {
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbCommand cmd;
                switch (toolname)
                {
                    case "P-Diagrams": cmd = con.Insert_PDLinkage(con.getPID(name), fmeaid); break;
                    case "Process Flow Charts": cmd = con.Insert_PFCLinkage(con.getPFID(name), fmeaid); break;
                    case "Control Plans": cmd = con.Insert_CPLinkage(con.getCPID(name), fmeaid); break;
                    case "Fault Tree Analysis(FTA)": cmd = con.Insert_FEBLinkage(con.getFEBID(name, 1), fmeaid); break;
                    default: cmd = con.Insert_FEBLinkage(con.getFEBID(name, 2), fmeaid); break;
                }
                cmd.ExecuteNonQuery();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlCommand cmd;
                switch (toolname)
                {
                    case "P-Diagrams": cmd = sqlcon.Insert_PDLinkage(sqlcon.getPID(name), fmeaid); break;
                    case "Process Flow Charts": cmd = sqlcon.Insert_PFCLinkage(sqlcon.getPFID(name), fmeaid); break;
                    case "Control Plans": cmd = sqlcon.Insert_CPLinkage(sqlcon.getCPID(name), fmeaid); break;
                    case "Fault Tree Analysis(FTA)": cmd = sqlcon.Insert_FEBLinkage(sqlcon.getFEBID(name, 1), fmeaid); break;
                    default: cmd = sqlcon.Insert_FEBLinkage(sqlcon.getFEBID(name, 2), fmeaid); break;
                }
                cmd.ExecuteNonQuery();
                sqlcon.CloseConnection();
            }
        }

        /// <summary>Links every ticked item and takes it off the list. False when none is ticked.</summary>
        private bool Save()
        {
            CheckedListBox clb = ActiveList();
            ArrayList done = new ArrayList();
            int fmeaid = Convert.ToInt32(Properties.Settings.Default.FmeaID);
            for (int i = 0; i < clb.Items.Count; i++)
                if (clb.GetItemCheckState(i) == CheckState.Checked)
                {
                    // Names are stored with "__" for a single quote.
                    Link(clb.Items[i].ToString().Replace("'", "__"), fmeaid);
                    done.Add(clb.Items[i]);
                }
            if (done.Count == 0)
            {
                MessageBox.Show("Please select at least one item to link.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            foreach (object item in done)
            {
                clb.Items.Remove(item);
                if (allitems != null)
                    allitems.Remove(item);
            }
            saved = true;
            return true;
        }

        private void Fill(string text)
        {
            CheckedListBox clb = ActiveList();
            clb.Items.Clear();
            foreach (object item in allitems)
                if (item.ToString().ToLower().Contains(text.ToLower()))
                    clb.Items.Add(item, item.ToString().Contains(" - Attached to ") ? CheckState.Indeterminate : CheckState.Unchecked);
        }

        private void btn_DFMEApdiagfindnow_Click(object sender, EventArgs e)
        {
            if (allitems == null)
                allitems = new ArrayList(ActiveList().Items);
            Fill(txt_search.Text.Trim());
        }

        private void btn_DFMEApdiagshowall_Click(object sender, EventArgs e)
        {
            txt_search.Text = "";
            if (allitems != null)
                Fill("");
        }

        // An item already linked elsewhere keeps its Indeterminate state.
        private void clb_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.CurrentValue == CheckState.Indeterminate)
                e.NewValue = CheckState.Indeterminate;
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void btn_saveanclose_Click(object sender, EventArgs e)
        {
            if (Save())
                this.DialogResult = DialogResult.OK;
        }

        // OK tells frmFMEATree to rebuild its linkage tree when anything was saved.
        private void btn_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = saved ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}

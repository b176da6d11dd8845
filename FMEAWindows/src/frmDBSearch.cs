/*
 * Searches one level of the FMEA data for a text and lists each hit with the item it belongs to.
 * The Access or SQL module is picked on every call from the Database setting. For a level below
 * item, btn_search_Click runs one more query per hit to find its owning item. When the form is
 * limited to one FMEA, it drops hits whose item is not among that FMEA's item descriptions. Every
 * reader is loaded into a DataTable and closed, and the connection in use is closed once each
 * search ends.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Searches a text in one level of all FMEAs (item, function, requirement, failure mode,
    /// effect, cause or action) and lists each hit with the item it belongs to. Opened from an
    /// FMEA (FMEAID set), it can keep to the items of that FMEA.
    /// </summary>
    public partial class frmDBSearch : Form
    {
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        public int FMEAID = 0;
        /// <summary>"FMEA" when opened from an open FMEA; the search then starts limited to it.</summary>
        public string frmwhere = "";

        public frmDBSearch(bool IsCloud)
        {
            InitializeComponent();
            // Both modules are created here, but only the one named by the Database setting is
            // queried. The cloud flag only changes how the Access module is constructed.
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        private void frmDBSearch_Load(object sender, EventArgs e)
        {
            // Level 0 (Item) is preselected, so Hits always gets a valid index on the first
            // search.
            cmb_searchin.SelectedIndex = 0;
            // Without an FMEAID (0) there is nothing to limit to, so the box is hidden. The search
            // only honours it while it is visible.
            chk_thisfmea.Visible = FMEAID > 0;
            chk_thisfmea.Checked = FMEAID > 0 && frmwhere == "FMEA";
        }

        // Hits as (id, text), in the order of cmb_searchin's entries.
        private DbDataReader Hits(int level, string s)
        {
            // The level is cmb_searchin's index: 0 item through 5 cause. Any other value, 6 or -1,
            // falls to the action query.
            if (Properties.Settings.Default.Database == "AccessDB")
                switch (level)
                {
                    case 0: return con.advSearchForItem(s);
                    case 1: return con.advSearchForFunc(s);
                    case 2: return con.advSearchForReq(s);
                    case 3: return con.advSearchForFM(s);
                    case 4: return con.advSearchForEff(s);
                    case 5: return con.advSearchForCau(s);
                    default: return con.advSearchForAct(s);
                }
            switch (level)
            {
                case 0: return sqlcon.advSearchForItem(s);
                case 1: return sqlcon.advSearchForFunc(s);
                case 2: return sqlcon.advSearchForReq(s);
                case 3: return sqlcon.advSearchForFM(s);
                case 4: return sqlcon.advSearchForEff(s);
                case 5: return sqlcon.advSearchForCau(s);
                default: return sqlcon.advSearchForAct(s);
            }
        }

        /// <summary>
        /// Has no case for level 0, because an item hit is its own item. btn_search_Click calls
        /// this only for levels above 0.
        /// </summary>
        private DbDataReader ItemOf(int level, int id)
        {
            if (Properties.Settings.Default.Database == "AccessDB")
                switch (level)
                {
                    case 1: return con.advSearchItemForFunc(id);
                    case 2: return con.advSearchItemForReq(id);
                    case 3: return con.advSearchItemForFM(id);
                    case 4: return con.advSearchItemForEff(id);
                    case 5: return con.advSearchItemForCau(id);
                    default: return con.advSearchItemForAct(id);
                }
            switch (level)
            {
                case 1: return sqlcon.advSearchItemForFunc(id);
                case 2: return sqlcon.advSearchItemForReq(id);
                case 3: return sqlcon.advSearchItemForFM(id);
                case 4: return sqlcon.advSearchItemForEff(id);
                case 5: return sqlcon.advSearchItemForCau(id);
                default: return sqlcon.advSearchItemForAct(id);
            }
        }

        private DataTable ToTable(DbDataReader r)
        {
            DataTable t = new DataTable();
            // Loading the whole reader before closing it lets the caller start the next query on
            // the same module.
            t.Load(r);
            r.Close();
            return t;
        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            // Returns before the try block, so the finally that closes the connection does not run
            // on an empty search.
            if (txt_search.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the text to search.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                dgv_results.Rows.Clear();
                int level = cmb_searchin.SelectedIndex;
                // Texts are stored with "__" for a single quote.
                DataTable hits = ToTable(Hits(level, "%" + txt_search.Text.Trim().Replace("'", "__") + "%"));
                ArrayList items = null;
                if (chk_thisfmea.Visible && chk_thisfmea.Checked)
                {
                    items = new ArrayList();
                    DbDataReader r = Properties.Settings.Default.Database == "AccessDB" ? (DbDataReader)con.readItemDetails(FMEAID) : sqlcon.readItemDetails(FMEAID);
                    foreach (DataRow row in ToTable(r).Rows)
                        items.Add(row["ItemDescription"].ToString());
                }
                foreach (DataRow hit in hits.Rows)
                {
                    // Column 0 is the hit's id and column 1 its text. At level 0 the text is the
                    // item name itself.
                    string item = hit[1].ToString();
                    if (level > 0)
                    {
                        DataTable owner = ToTable(ItemOf(level, Convert.ToInt32(hit[0])));
                        // If a hit has no owning row, item becomes "". The hit is then kept only
                        // when no filter is set.
                        item = owner.Rows.Count > 0 ? owner.Rows[0][0].ToString() : "";
                    }
                    // Both sides are compared in stored form, with "__" still in place. The quote
                    // is restored only for display.
                    if (items == null || items.Contains(item))
                        dgv_results.Rows.Add(cmb_searchin.Text, hit[1].ToString().Replace("__", "'"), item.Replace("__", "'"));
                }
                // Because AllowUserToAddRows is false, the grid has no blank new row. Rows.Count
                // therefore equals the number of hits shown.
                lbl_count.Text = dgv_results.Rows.Count + " found";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after a finished or failed search, so the module in use never stays open
                // between searches.
                if (Properties.Settings.Default.Database == "AccessDB")
                    con.CloseConnection();
                else
                    sqlcon.CloseConnection();
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

using System;
using System.Data;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Picks process steps to import. The caller fills the upper list and sets importname:
    /// "PFMEA" lists Process FMEAs in dgvFMEA (row Tag = FmeaID; frmControlPlan), "PFC" lists
    /// flow charts in dgvpfc (row Tag = PFCID; frmFMEATree). The steps of the selected row are
    /// shown in dgvpfcdata; the caller reads the checked ones (dgv_chk) after OK.
    /// </summary>
    public partial class frmPFCImport : Form
    {
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        public string importname = "";
        /// <summary>The FMEA whose steps are shown (PFMEA import); the caller links it to the plan.</summary>
        public int linkfmeaid = 0;

        public frmPFCImport(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        private void frmPFCImport_Load(object sender, EventArgs e)
        {
            dgvFMEA.Visible = importname == "PFMEA";
            dgvpfc.Visible = importname == "PFC";
            ShowSteps();
        }

        private void ShowSteps()
        {
            DataGridView list = importname == "PFMEA" ? dgvFMEA : dgvpfc;
            DataGridViewRow current = list.CurrentRow ?? (list.Rows.Count > 0 ? list.Rows[0] : null);
            dgvpfcdata.Rows.Clear();
            if (current == null || current.Tag == null)
                return;
            int id = Convert.ToInt32(current.Tag);
            DataTable steps = new DataTable();
            string stepcol = "ProcessNum", desccol = "ProcessStepName";
            if (importname == "PFMEA")
            {
                linkfmeaid = id;
                stepcol = "ProcessStepID";
                desccol = "ItemDescription";
                if (Properties.Settings.Default.Database == "AccessDB")
                    steps.Load(con.readItemDetails(id));
                else
                    steps.Load(sqlcon.readItemDetails(id));
            }
            else if (Properties.Settings.Default.Database == "AccessDB")
                steps.Load(con.Read_PFCData(id));
            else
                steps.Load(sqlcon.Read_PFCData(id));
            if (Properties.Settings.Default.Database == "AccessDB")
                con.CloseConnection();
            else
                sqlcon.CloseConnection();
            foreach (DataRow row in steps.Rows)
                dgvpfcdata.Rows.Add(false, row[stepcol].ToString().Replace("__", "'"), row[desccol].ToString().Replace("__", "'"));
        }

        private void dgv_SelectionChanged(object sender, EventArgs e)
        {
            if (Visible)
                ShowSteps();
        }

        // A ticked box is written to the cell at once, so OK reads it even while the cell is edited.
        private void dgvpfcdata_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvpfcdata.IsCurrentCellDirty)
                dgvpfcdata.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }
}

/*
 * Fills a grid with one row per user, ticks those already on the team, and hands the ticked users
 * back as parallel id and role lists. Load first builds a map from user id to role: from
 * frmControlPlan's arrays, from frmNewFMEA.UserID, or from the database. It then reads all users
 * and stores each id in its row's Tag. The click handler keeps the two check columns consistent,
 * and Save walks the rows to build the lists. Settings.Database picks the Access or SQL module,
 * and both expose the same read, delete and insert calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Picks the core team (members and owners) among the users. Three cases:
    /// - control plan (Settings.CPcoreteam set by frmControlPlan): the team of CPid, or the one
    ///   already picked, is shown; OK hands it back in frmControlPlan.userid/role, which the
    ///   plan saves;
    /// - new FMEA (Settings.FmeaID empty): the owners go to frmNewFMEA.UserID and its
    ///   responsibility box, which frmHomePage saves with the new FMEA;
    /// - open FMEA: Save rewrites tblFMEACoreTeam of Settings.FmeaID at once; the dialog stays
    ///   open and Close returns Cancel, on which the callers reload their lists.
    /// </summary>
    public partial class frmAssignCoreTeam : Form
    {
        /// <summary>
        /// Picks which AccessDB constructor runs; the constructor sets it from its argument.
        /// </summary>
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();

        /// <summary>
        /// Read only in control plan mode, when no team was handed in through
        /// frmControlPlan.userid; the caller must set it before showing the dialog.
        /// </summary>
        public int CPid = 0;
        /// <summary>
        /// Both are fixed in Load and steer both Load and Save; newFmea is never true while cpMode
        /// is.
        /// </summary>
        bool cpMode, newFmea;

        public frmAssignCoreTeam(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        private void frmAssignCoreTeam_Load(object sender, EventArgs e)
        {
            // frmControlPlan raises the flag just before showing the dialog; it is lowered here so
            // the next FMEA core team dialog is not taken for a control plan one.
            cpMode = Properties.Settings.Default.CPcoreteam;
            Properties.Settings.Default.CPcoreteam = false;
            newFmea = !cpMode && Properties.Settings.Default.FmeaID == "";
            string db = Properties.Settings.Default.Database;
            try
            {
                Dictionary<int, string> team = new Dictionary<int, string>();
                IDataReader dr = null;
                // A missing role defaults to member, e.g. userid {"4","7"} with role {"O"} gives
                // 4→O and 7→M. A non-numeric id makes int.Parse throw, which the catch below
                // reports.
                if (cpMode && frmControlPlan.userid != null)
                {
                    for (int i = 0; i < frmControlPlan.userid.Length; i++)
                        team[int.Parse(frmControlPlan.userid[i])] = (frmControlPlan.role != null && i < frmControlPlan.role.Length) ? frmControlPlan.role[i] : "M";
                }
                else if (newFmea)
                {
                    // A new FMEA keeps only owner ids, so each parsed id is marked "O"; ids that
                    // fail to parse are skipped.
                    if (frmNewFMEA.UserID != null)
                        foreach (string id in frmNewFMEA.UserID)
                        {
                            int uid;
                            if (int.TryParse(id, out uid)) team[uid] = "O";
                        }
                }
                else if (db == "AccessDB")
                    dr = cpMode ? con.readCoreTeamCP(CPid) : con.readCoreTeam(int.Parse(Properties.Settings.Default.FmeaID));
                else if (db == "SqlDB")
                    dr = cpMode ? sqlcon.readCoreTeamCP(CPid) : sqlcon.readCoreTeam(int.Parse(Properties.Settings.Default.FmeaID));
                // Stays null in the two in-memory cases and for an unknown Database value, so no
                // reader is closed then.
                if (dr != null)
                {
                    while (dr.Read())
                        team[Convert.ToInt32(dr["UserID"])] = dr["Role"].ToString();
                    dr.Close();
                    CloseDB();
                }

                dr = null;
                if (db == "AccessDB")
                    dr = con.readUserDetails();
                else if (db == "SqlDB")
                    dr = sqlcon.readUserDetails();
                dgvUsers.Rows.Clear();
                if (dr != null)
                {
                    while (dr.Read())
                    {
                        int uid = Convert.ToInt32(dr["UserID"]);
                        string role;
                        bool inTeam = team.TryGetValue(uid, out role);
                        // "__" in a stored name is shown as an apostrophe. The member box is
                        // ticked for any role, the owner box only for "O".
                        int row = dgvUsers.Rows.Add(dr["DisplayName"].ToString().Replace("__", "'"), inTeam, inTeam && role == "O");
                        dgvUsers.Rows[row].Tag = uid;
                    }
                    dr.Close();
                    CloseDB();
                }
                // Hidden for a new FMEA because Save then collects owners only.
                colMember.Visible = !newFmea;
                if (cpMode) this.Text = "Control Plan Core Team";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dgvUsers_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // An owner is always a member.
            dgvUsers.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // CommitEdit makes the cell hold the new tick before Checked reads it. Unticking the
            // owner box leaves the member box as it is.
            if (e.RowIndex >= 0 && e.ColumnIndex == colOwner.Index && Checked(dgvUsers.Rows[e.RowIndex], colOwner))
                dgvUsers.Rows[e.RowIndex].Cells[colMember.Index].Value = true;
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            // Commits a checkbox still being edited, so the last click counts.
            dgvUsers.EndEdit();
            List<string> ids = new List<string>(), roles = new List<string>(), owners = new List<string>(), ownerIds = new List<string>();
            foreach (DataGridViewRow row in dgvUsers.Rows)
            {
                bool owner = Checked(row, colOwner);
                // In a new FMEA only owners count; otherwise a row counts if either box is ticked.
                // An owner whose member box is unticked is still saved as "O".
                if (!owner && (newFmea || !Checked(row, colMember)))
                    continue;
                ids.Add(row.Tag.ToString());
                roles.Add(owner ? "O" : "M");
                if (owner)
                {
                    owners.Add(row.Cells[colName.Index].Value.ToString());
                    ownerIds.Add(row.Tag.ToString());
                }
            }
            // Only a control plan may end up with no owner.
            if (!cpMode && owners.Count == 0)
            {
                MessageBox.Show("Select at least one owner.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                if (cpMode)
                {
                    frmControlPlan.userid = ids.ToArray();
                    frmControlPlan.role = roles.ToArray();
                }
                else if (newFmea)
                {
                    frmNewFMEA.UserID = ownerIds.ToArray();
                    if (frmNewFMEA.txtDesignResp != null)
                        frmNewFMEA.txtDesignResp.Text = string.Join(", ", owners.ToArray());
                }
                else
                {
                    int fmeaid = int.Parse(Properties.Settings.Default.FmeaID);
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The old rows are deleted first, so Save replaces the team rather than
                        // merging into it; each command is followed by CloseConnection.
                        con.deleteCoreTeam(fmeaid).ExecuteNonQuery();
                        con.CloseConnection();
                        for (int i = 0; i < ids.Count; i++)
                        {
                            con.insertCoreTeam(fmeaid, int.Parse(ids[i]), roles[i]).ExecuteNonQuery();
                            con.CloseConnection();
                        }
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        sqlcon.deleteCoreTeam(fmeaid).ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        for (int i = 0; i < ids.Count; i++)
                        {
                            sqlcon.insertCoreTeam(fmeaid, int.Parse(ids[i]), roles[i]).ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                    }
                    MessageBox.Show("Core team saved.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Returns without setting DialogResult, so the dialog stays open for more
                    // edits.
                    return;
                }
                // Reached only in control plan and new FMEA modes, where the caller picks up the
                // handed-back values on OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void CloseDB()
        {
            if (Properties.Settings.Default.Database == "AccessDB")
                con.CloseConnection();
            else if (Properties.Settings.Default.Database == "SqlDB")
                sqlcon.CloseConnection();
        }

        /// <summary>
        /// Convert.ToBoolean turns a null cell value into false, so a box never touched counts as
        /// unticked.
        /// </summary>
        static bool Checked(DataGridViewRow row, DataGridViewColumn col)
        {
            return Convert.ToBoolean(row.Cells[col.Index].Value);
        }
    }
}

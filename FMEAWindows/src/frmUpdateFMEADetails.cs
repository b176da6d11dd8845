/*
 * Loads one FMEA's header into editable controls and writes the edited values back. The caller
 * sets Fmea_id and the public value fields before showing the form, and Load copies them into the
 * controls. Load also builds one grid row per custom field, keeping the field's TagID in the row's
 * Tag for Save. Every database step goes to con or sqlcon, as Properties.Settings.Default.Database
 * selects, and is followed by that module's CloseConnection. Save rewrites the header, the edit
 * privilege and all custom values in that order, and only then returns OK.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Edits the header of an open FMEA (the fields of frmNewFMEA). frmFMEATree fills the public
    /// fields; Save writes the header, the edit privilege and the custom field values of Fmea_id
    /// and returns OK, after which the caller reloads. The owners are changed through the core
    /// team dialog, which saves them at once.
    /// </summary>
    public partial class frmUpdateFMEADetails : Form
    {
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();

        public int Fmea_id;
        /// <summary>
        /// These hold display text as the caller supplies it; Load copies them into the text boxes
        /// unchanged.
        /// </summary>
        public string FMEANo = "", FMEAtype = "", FmeaDesc = "", SystemName = "", designResp = "", MYP = "", PrepBy = "", FMEAstatus = "";
        public DateTime fmeadate = DateTime.Today, keydate = DateTime.Today;
        /// <summary>
        /// An index into cmbEditPriviledge's three items. The default of -1, or any out-of-range
        /// value, leaves the combo box unselected.
        /// </summary>
        public int cmdvalue = -1;

        public frmUpdateFMEADetails(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        private void frmUpdateFMEADetails_Load(object sender, EventArgs e)
        {
            txtFmeaNo.Text = FMEANo;
            txtFmeaDesc.Text = FmeaDesc;
            txtFmeaType.Text = FMEAtype;
            txtSystemName.Text = SystemName;
            txtDesignResp.Text = designResp;
            txtPrepBy.Text = PrepBy;
            txtMYP.Text = MYP;
            // A process FMEA only relabels two fields. The stored values and the controls they go
            // into stay the same.
            if (IsProcess())
            {
                lblDesignResp.Text = "Process Responsibility * : ";
                lblSystemName.Text = "Item : ";
            }
            dtpFmeaDate.Value = fmeadate;
            dtpKeyDate.Value = keydate;
            // Only the exact text "Released" checks Released. Any other status, including an empty
            // one, checks Not Released.
            rdbReleased.Checked = FMEAstatus == "Released";
            rdbNotReleased.Checked = !rdbReleased.Checked;
            if (cmdvalue >= 0 && cmdvalue < cmbEditPriviledge.Items.Count)
                cmbEditPriviledge.SelectedIndex = cmdvalue;
            try
            {
                // One row per custom header field, with this FMEA's stored value.
                IDataReader dr = null;
                // With any other setting value dr stays null, the table stays empty, and the form
                // shows the no-custom-fields message.
                if (Properties.Settings.Default.Database == "AccessDB")
                    dr = con.readCustomFieldsDetails();
                else if (Properties.Settings.Default.Database == "SqlDB")
                    dr = sqlcon.readCustomFieldsDetails();
                DataTable tags = new DataTable();
                if (dr != null)
                {
                    // The reader is copied into a DataTable and closed before the loop, because
                    // each row then needs its own value query on the same module.
                    tags.Load(dr);
                    dr.Close();
                }
                CloseDB();
                dgvCustomFieldValues.Rows.Clear();
                foreach (DataRow tag in tags.Rows)
                {
                    int tagid = Convert.ToInt32(tag["TagID"]);
                    string value = "";
                    if (Properties.Settings.Default.Database == "AccessDB")
                        value = con.readTagValuesDetailsForFmeatag(Fmea_id, tagid);
                    else if (Properties.Settings.Default.Database == "SqlDB")
                        value = sqlcon.readTagValuesDetailsForFmeatag(Fmea_id, tagid);
                    // The connection is closed after every tag, so each value query opens a fresh
                    // one.
                    CloseDB();
                    // Replacing "__" with "'" reverses Quote. A stored "O__Neil" is shown as
                    // "O'Neil".
                    int row = dgvCustomFieldValues.Rows.Add(tag["TagName"].ToString().Replace("__", "'"), value.Replace("__", "'"));
                    // Save casts this Tag back to int, so every row must come from this loop.
                    // AllowUserToAddRows is off, so the user cannot add a row without a Tag.
                    dgvCustomFieldValues.Rows[row].Tag = tagid;
                }
                // The message is shown only when no custom fields exist at all, not when fields
                // exist but hold no values.
                lblCustomFieldMsg.Visible = dgvCustomFieldValues.Rows.Count == 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_addcoreteam_Click(object sender, EventArgs e)
        {
            // The dialog result is ignored. The core team dialog saves on its own, so the owners
            // are read back from the database whether it was cancelled or not.
            frmAssignCoreTeam objCoreTeam = new frmAssignCoreTeam(IscloudLogin);
            objCoreTeam.ShowDialog();
            // The owners shown are read back from the saved core team.
            StringBuilder sb = new StringBuilder();
            IDataReader dr = null;
            if (Properties.Settings.Default.Database == "AccessDB")
                dr = con.readCoreTeam(Fmea_id);
            else if (Properties.Settings.Default.Database == "SqlDB")
                dr = sqlcon.readCoreTeam(Fmea_id);
            if (dr != null)
            {
                while (dr.Read())
                    if (dr["Role"].ToString() == "O")
                        sb.Append((sb.Length > 0 ? ", " : "") + dr["DisplayName"].ToString());
                dr.Close();
            }
            CloseDB();
            // With no owners this is empty, and Save then refuses to proceed because Design
            // Responsibility is a required field.
            txtDesignResp.Text = sb.ToString();
        }

        private void txtFmeaDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is swallowed so the multiline description gets no line break.
            if (e.KeyChar == (char)Keys.Enter)
                e.Handled = true;
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            // Number and Prepared By are trimmed, so blanks alone fail. Design Responsibility is
            // read-only and filled by the owners button, so it is compared as is.
            if (txtFmeaNo.Text.Trim() == "" || txtDesignResp.Text == "" || txtPrepBy.Text.Trim() == "")
            {
                MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string fmeaNo = Quote(txtFmeaNo.Text), fmeaDesc = Quote(txtFmeaDesc.Text), sysName = Quote(txtSystemName.Text), myp = Quote(txtMYP.Text);
            // The stored type is the code, "D" or "P".
            string type = IsProcess() ? "P" : "D";
            string status = rdbReleased.Checked ? "Released" : "Not Released";
            // With nothing selected, index 2 is saved, which is the last of the three items.
            int priviledge = cmbEditPriviledge.SelectedIndex < 0 ? 2 : cmbEditPriviledge.SelectedIndex;
            try
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Access receives both dates as "yyyy-MM-dd" text, while the SQL branch passes
                    // DateTime values.
                    con.updateHeaderDetails(Fmea_id, fmeaNo, fmeaDesc, type, sysName, dtpFmeaDate.Value.ToString("yyyy-MM-dd"), dtpKeyDate.Value.ToString("yyyy-MM-dd"), txtDesignResp.Text, txtPrepBy.Text, myp, status).ExecuteNonQuery();
                    con.CloseConnection();
                    con.updateEditPriviledge(Fmea_id, priviledge).ExecuteNonQuery();
                    con.CloseConnection();
                    // All custom values are deleted first, and then only non-empty cells are
                    // inserted. Clearing a cell therefore removes that field's stored value. Each
                    // step runs and closes on its own, so an exception part way leaves the earlier
                    // steps written and keeps the dialog open with the message.
                    con.deleteCustomFieldValues(Fmea_id).ExecuteNonQuery();
                    con.CloseConnection();
                    foreach (DataGridViewRow row in dgvCustomFieldValues.Rows)
                        if (Convert.ToString(row.Cells[colCustomFieldValues.Index].Value) != "")
                        {
                            // The cell text goes through Quote, the same encoding that Load
                            // reverses.
                            con.insertCustomFieldValues(Fmea_id, (int)row.Tag, Quote(row.Cells[colCustomFieldValues.Index].Value.ToString())).ExecuteNonQuery();
                            con.CloseConnection();
                        }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    sqlcon.updateHeaderDetails(Fmea_id, fmeaNo, fmeaDesc, type, sysName, dtpFmeaDate.Value, dtpKeyDate.Value, txtDesignResp.Text, txtPrepBy.Text, myp, status).ExecuteNonQuery();
                    sqlcon.CloseConnection();
                    sqlcon.updateEditPriviledge(Fmea_id, priviledge).ExecuteNonQuery();
                    sqlcon.CloseConnection();
                    sqlcon.deleteCustomFieldValues(Fmea_id).ExecuteNonQuery();
                    sqlcon.CloseConnection();
                    foreach (DataGridViewRow row in dgvCustomFieldValues.Rows)
                        if (Convert.ToString(row.Cells[colCustomFieldValues.Index].Value) != "")
                        {
                            sqlcon.insertCustomFieldValues(Fmea_id, (int)row.Tag, Quote(row.Cells[colCustomFieldValues.Index].Value.ToString())).ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                }
                // OK is set only after every write succeeds. The caller relies on it to reload.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        bool IsProcess()
        {
            // The test is on the type text's first letter. Any text not starting with "P",
            // including an empty one, counts as design and is saved as "D".
            return txtFmeaType.Text.StartsWith("P");
        }

        /// <summary>Stored form of a text: "O'Neil" becomes "O__Neil".</summary>
        static string Quote(string value)
        {
            return value.Replace("'", "__");
        }

        /// <summary>
        /// Closes only the module the setting selects. With any other setting value, neither
        /// connection is touched.
        /// </summary>
        void CloseDB()
        {
            if (Properties.Settings.Default.Database == "AccessDB")
                con.CloseConnection();
            else if (Properties.Settings.Default.Database == "SqlDB")
                sqlcon.CloseConnection();
        }
    }
}

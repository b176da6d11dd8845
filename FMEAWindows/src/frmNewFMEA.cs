/*
 * Collects the header fields for a new FMEA in a dialog. On load it adds a read-only
 * responsibility box filled from settings, then reads the custom field names and IDs from Access
 * or SQL Server, as chosen by Settings.Default.Database. For each of those rows it then reads the
 * allowed values into that row's combo cell. Users may also type new values, which validation adds
 * to the cell's list. Both owner controls store the responsibility text in settings before opening
 * the core team dialog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.Remoting;
using FMEAWindows;

namespace FMEAWindows
{
    public partial class frmNewFMEA : Form
    {
        #region DATA DECLARATIONS

        /// <summary>
        /// Passed on to the Access module and to frmAssignCoreTeam, so both use the same login
        /// mode.
        /// </summary>
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        /// <summary>
        /// Static, so it is shared by every instance of this form; Load fills it from the UserID
        /// setting split on '_'.
        /// </summary>
        public static string[] UserID;

        /// <summary>
        /// Created whatever the database setting is; it is only used when Database is "SqlDB".
        /// </summary>
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        #endregion

        public frmNewFMEA(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            // The else-if covers the only other bool value, so con is always assigned.
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();

            else if(IscloudLogin)
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        #region PROPERTIES
       
        #endregion

        #region EVENTS

        private void frmNewFMEA_Load(object sender, EventArgs e)
        {
            // Static and rebuilt on every Load. It is placed at runtime beside lblDesignResp and
            // shares TabIndex 5 with btn_addcoreteam.
            txtDesignResp = new TextBox();

            pnlFMEAFields.Controls.Add(txtDesignResp);
            txtDesignResp.Location = new System.Drawing.Point(142, 150);
            txtDesignResp.Name = "txtDesignResp";
            txtDesignResp.ReadOnly = true;
            txtDesignResp.Size = new System.Drawing.Size(184, 20);
            txtDesignResp.TabIndex = 5;

            // For example, a setting of "a_b" gives { "a", "b" }.
            UserID = Properties.Settings.Default.UserID.ToString().Split('_');
            txtDesignResp.Text = Properties.Settings.Default.DisplayName;

            // i tracks the index of each appended row, which relies on the grid being cleared
            // first.
            int i = 0;
            dgvCustomFieldValues.Rows.Clear();

            // If Database is neither "AccessDB" nor "SqlDB", no rows are added and the empty-list
            // message is shown.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader odr = con.readCustomFieldsDetails();

                while (odr.Read())
                {
                    dgvCustomFieldValues.Rows.Add();
                    dgvCustomFieldValues.Rows[i].Cells["colCustomFieldNames"].Value = ReplaceUnderscore_SingleQuotes(odr["TagName"].ToString());
                    // The TagID is kept as a string on the row and parsed with int.Parse below, so
                    // a non-numeric ID throws.
                    dgvCustomFieldValues.Rows[i].Tag = odr["TagID"].ToString();
                    i++;
                }

                odr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader odr = sqlcon.readCustomFieldsDetails();

                while (odr.Read())
                {
                    dgvCustomFieldValues.Rows.Add();
                    dgvCustomFieldValues.Rows[i].Cells["colCustomFieldNames"].Value = ReplaceUnderscore_SingleQuotes(odr["TagName"].ToString());
                    dgvCustomFieldValues.Rows[i].Tag = odr["TagID"].ToString();
                    i++;
                }

                odr.Close();
                sqlcon.CloseConnection();
            }

            // One list is reused for every row and cleared after its items are copied into that
            // row's cell.
            ArrayList TAglist = new ArrayList();

            for (int j = 0; j < dgvCustomFieldValues.Rows.Count; j++)
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader odr = con.readTagValuesDetails(int.Parse(dgvCustomFieldValues.Rows[j].Tag.ToString()));

                    while (odr.Read())
                    {
                        TAglist.Add(ReplaceUnderscore_SingleQuotes(odr["TagValue"].ToString()));
                    }

                    odr.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader odr = sqlcon.readTagValuesDetails(int.Parse(dgvCustomFieldValues.Rows[j].Tag.ToString()));

                    while (odr.Read())
                    {
                        TAglist.Add(ReplaceUnderscore_SingleQuotes(odr["TagValue"].ToString()));
                    }

                    odr.Close();
                    sqlcon.CloseConnection();
                }

                // This cast holds because colCustomFieldValues is a DataGridViewComboBoxColumn.
                DataGridViewComboBoxCell dgv = (DataGridViewComboBoxCell)dgvCustomFieldValues.Rows[j].Cells["colCustomFieldValues"];

                dgv.Items.Clear();
                dgv.Items.AddRange(TAglist.ToArray());
                TAglist.Clear();
            }

            if (dgvCustomFieldValues.Rows.Count == 0)
                lblCustomFieldMsg.Visible = true;
        }
        
        private void pbOwnersCoreTeam_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.DesignResp = txtDesignResp.Text.ToString();
            frmAssignCoreTeam objCoreTeam = new frmAssignCoreTeam(IscloudLogin);
            objCoreTeam.ShowDialog();
        }

        private void rbtnCancel_Click(object sender, EventArgs e)
        {
        }


        private void txtFmeaDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
            }
        }
        
        private void dgvCustomFieldValues_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Column 0 holds the read-only names, so only the value column is handled.
            if (e.ColumnIndex != 0)
            {
                try
                {
                    int intCurrentColumn = dgvCustomFieldValues.CurrentCell.ColumnIndex;

                    // Empty text is left as it is.
                    if (!e.FormattedValue.Equals(string.Empty))
                    {
                        DataGridViewComboBoxCell dgvCB = (DataGridViewComboBoxCell)dgvCustomFieldValues.Rows[e.RowIndex].Cells[e.ColumnIndex];

                        // A value missing from the cell's Items would make the grid raise
                        // DataError, so typed text is added to the list and selected.
                        if (!dgvCB.Items.Contains(e.FormattedValue))
                        {
                            dgvCB.Items.Add(e.FormattedValue);
                            dgvCustomFieldValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dgvCB.Items[dgvCB.Items.Count - 1];
                            dgvCB.ValueMember = dgvCB.Items[dgvCB.Items.Count - 1].ToString();
                        }
                        else
                        {
                            dgvCustomFieldValues.CurrentCell.Value = e.FormattedValue;
                        }
                    }
                }
                catch (Exception exp)
                { }

            }
        }

        private void dgvCustomFieldValues_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Switching the editor to DropDown lets the user type text that is not in the list;
            // CellValidating then adds it.
            if (dgvCustomFieldValues.CurrentCellAddress.X == colCustomFieldValues.DisplayIndex)
            {
                ComboBox comboBox1 = e.Control as ComboBox;
                if (comboBox1 != null)
                {
                    comboBox1.DropDownStyle = ComboBoxStyle.DropDown;
                }
            }
        }

        public string ReplaceSingleQuotes_Underscore(string value)
        {
            // For example, "it's" becomes "it__s"; ReplaceUnderscore_SingleQuotes turns it back.
            string strReturn = value.Replace("'", "__");
            return strReturn;
        }

        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            // Any "__" in stored text comes back as a quote, even one that was never a quote.
            string strReturn = value.Replace("__", "'");
            return strReturn;
        }
        #endregion

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so the dialog also closes after this flag is
            // cleared.
            frmHomePage.NewFMEAFlag = false;
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            // DialogResult.OK, set on the button, is what the caller receives when the form
            // closes.
            this.Close();
        }

        private void btn_addcoreteam_Click(object sender, EventArgs e)
        {
            // Does the same as pbOwnersCoreTeam_Click: it stores the responsibility text first,
            // then shows the modal core team dialog.
            Properties.Settings.Default.DesignResp = txtDesignResp.Text.ToString();
            frmAssignCoreTeam objCoreTeam = new frmAssignCoreTeam(IscloudLogin);
            objCoreTeam.ShowDialog();
        }

        private void dgvCustomFieldValues_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}

/*
 * Lists template documents from the database named by Settings.Default.Database ("AccessDB" or
 * "SqlDB"). The user can search them by file name or narration, and the chosen file opens from the
 * common data pool folder. Each fill clears the grid and adds one row per reader record, putting
 * FileName and Narration in the cells and TemplateID in the row's Tag. It then closes the reader
 * and the connection. Load must run before View, because Load sets the folder path. When View
 * finds that a listed file is gone, it deletes that record and lists the documents again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace FMEAWindows
{
    public partial class frmViewTemplateDocs : Form
    {
        /// <summary>
        /// Used only when the setting is "SqlDB".
        /// </summary>
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        /// <summary>
        /// Empty until Load runs; after Load it always ends in a backslash.
        /// </summary>
        string strTemplateDocsPath = "";
        public bool IscloudLogin;
        /// <summary>
        /// IsCloud picks which AccessDB constructor builds con; con is used only when the setting
        /// is "AccessDB".
        /// </summary>
        public frmViewTemplateDocs(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin) con = new AccessModule.AccessDB();
            else if (IscloudLogin) con = new AccessModule.AccessDB(IscloudLogin);
        }

        AccessModule.AccessDB con;

        private void frmViewTemplateDocs_Load(object sender, EventArgs e)
        {
            // Selects "Document Name" so that the search handlers never call ToString on a null
            // SelectedItem.
            cmbSearchIn.SelectedItem = cmbSearchIn.Items[0];
            BindTemplateDocs();
            // The documents lie in the common data pool set on the admin screen's upload tab: the
            // ini's datapoolPath for Access, the "commondatapool" row for SqlDB.
            if (global::FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                strTemplateDocsPath = frmAdminSettings.ini.IniReadValue("Info", "datapoolPath");
            else if (global::FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                strTemplateDocsPath = sqlcon.getcommondatapool("commondatapool");
            // With no pool path configured, or with a setting that is neither value, the path
            // becomes a lone "\\", which View checks for.
            strTemplateDocsPath += "\\";
        }
        /// <summary>
        /// Fills the grid with every template record, using row index i for the row just added.
        /// </summary>
        public void BindTemplateDocs()
        {
            int i = 0;

            dgvTemplate.Rows.Clear();
            // If the setting matches neither branch, the grid is left empty.
            if (global::FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                System.Data.OleDb.OleDbDataReader dr = con.readTemplateDtls();

                while (dr.Read())
                {
                    // AllowUserToAddRows is off and the grid was just cleared, so the new row
                    // always sits at index i.
                    dgvTemplate.Rows.Add();
                    dgvTemplate.Rows[i].Cells["DocName"].Value = dr["FileName"].ToString();
                    // The View button deletes a row whose file is gone by this TemplateID.
                    dgvTemplate.Rows[i].Tag = dr["TemplateID"].ToString();
                    dgvTemplate.Rows[i].Cells["Description"].Value = dr["Narration"].ToString();
                    i++;
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (global::FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                System.Data.SqlClient.SqlDataReader dr = sqlcon.readTemplateDtls();

                while (dr.Read())
                {
                    dgvTemplate.Rows.Add();
                    dgvTemplate.Rows[i].Cells["DocName"].Value = dr["FileName"].ToString();
                    dgvTemplate.Rows[i].Tag = dr["TemplateID"].ToString();
                    dgvTemplate.Rows[i].Cells["Description"].Value = dr["Narration"].ToString();
                    i++;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
        }

        /// <summary>
        /// Fills the grid with the records whose chosen column matches the text in txtSearch.
        /// </summary>
        private void pbSearch_Click(object sender, EventArgs e)
        {
            try
            {
                int j = 0;
                dgvTemplate.Rows.Clear();
                // The text is wrapped in % so it can match anywhere in the value: "pump" becomes
                // "%pump%".
                string searchtext = "%" + txtSearch.Text + "%";
                string searchin = cmbSearchIn.SelectedItem.ToString();
                // Turns the shown choice into the database column name that searchTemplate
                // receives.
                if (searchin == "Document Name")
                    searchin = "FileName";
                else if (searchin == "Description")
                    searchin = "Narration";
                if (global::FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    System.Data.OleDb.OleDbDataReader dr = con.searchTemplate(searchin, searchtext);
                    while (dr.Read())
                    {
                        dgvTemplate.Rows.Add();
                        dgvTemplate.Rows[j].Cells["DocName"].Value = dr["FileName"].ToString();
                        dgvTemplate.Rows[j].Tag = dr["TemplateID"].ToString();
                        dgvTemplate.Rows[j].Cells["Description"].Value = dr["Narration"].ToString();
                        j++;
                    }
                    dr.Close();
                    con.CloseConnection();
                }
                else if (global::FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Data.SqlClient.SqlDataReader dr = sqlcon.searchTemplate(searchin, searchtext);
                    while (dr.Read())
                    {
                        dgvTemplate.Rows.Add();
                        dgvTemplate.Rows[j].Cells["DocName"].Value = dr["FileName"].ToString();
                        dgvTemplate.Rows[j].Tag = dr["TemplateID"].ToString();
                        dgvTemplate.Rows[j].Cells["Description"].Value = dr["Narration"].ToString();
                        j++;
                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }
            }
            catch (Exception)
            {
                // Any exception lands here. By then the grid is already cleared and may be partly
                // filled, so the message also covers failures other than an empty result.
                MessageBox.Show("No templates found.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Enter runs the same search as clicking the search picture.
        /// </summary>
        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(Keys.Enter))
            {
                this.pbSearch_Click(sender, e);
                // Marks the key as handled so the text box does no default handling of Enter.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs the search with nothing between the wildcards, so it lists what an empty search
        /// would. Unlike the search handler it has no try/catch, so errors reach the caller.
        /// </summary>
        private void btn_ShowAllTemplateDocs_Click(object sender, EventArgs e)
        {
            int j = 0;
            dgvTemplate.Rows.Clear();
            string searchtext = "%%";
            string searchin = cmbSearchIn.SelectedItem.ToString();
            if (searchin == "Document Name")
                searchin = "FileName";
            else if (searchin == "Description")
                searchin = "Narration";
            if (global::FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                System.Data.OleDb.OleDbDataReader dr = con.searchTemplate(searchin, searchtext);
                while (dr.Read())
                {
                    dgvTemplate.Rows.Add();
                    dgvTemplate.Rows[j].Cells["DocName"].Value = dr["FileName"].ToString();
                    dgvTemplate.Rows[j].Tag = dr["TemplateID"].ToString();
                    dgvTemplate.Rows[j].Cells["Description"].Value = dr["Narration"].ToString();
                    j++;
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (global::FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                System.Data.SqlClient.SqlDataReader dr = sqlcon.searchTemplate(searchin, searchtext);
                while (dr.Read())
                {
                    dgvTemplate.Rows.Add();
                    dgvTemplate.Rows[j].Cells["DocName"].Value = dr["FileName"].ToString();
                    dgvTemplate.Rows[j].Tag = dr["TemplateID"].ToString();
                    dgvTemplate.Rows[j].Cells["Description"].Value = dr["Narration"].ToString();
                    j++;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
        }

        private void btn_ViewDocs_Click(object sender, EventArgs e)
        {

            // A lone backslash means Load found no pool path.
            if (strTemplateDocsPath == "\\")
            {
                MessageBox.Show("Please select a path to upload a file.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (dgvTemplate.CurrentRow != null)
            {
                // Column 0 is DocName, the file name relative to the pool folder.
                string filename = dgvTemplate.Rows[dgvTemplate.CurrentRow.Index].Cells[0].Value.ToString();
                // A missing file is not just reported: its record is deleted by the TemplateID
                // kept in Tag and by its name, so the entry does not show again.
                if (!File.Exists(strTemplateDocsPath + filename))
                {
                    MessageBox.Show("File not found.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    if (global::FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Tag holds the TemplateID as a string, so it is converted back to an int
                        // here.
                        System.Data.OleDb.OleDbCommand cmd = con.deleteTemplate(Convert.ToInt32(dgvTemplate.Rows[dgvTemplate.CurrentRow.Index].Tag), dgvTemplate.Rows[dgvTemplate.CurrentRow.Index].Cells[0].Value.ToString());
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (global::FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        System.Data.SqlClient.SqlCommand cmd = sqlcon.deleteTemplate(Convert.ToInt32(dgvTemplate.Rows[dgvTemplate.CurrentRow.Index].Tag), dgvTemplate.Rows[dgvTemplate.CurrentRow.Index].Cells[0].Value.ToString());
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }

                    // Reloads the full list, which drops the deleted row and also clears any
                    // search filter.
                    BindTemplateDocs();
                }
                else if (Environment.OSVersion.Platform == PlatformID.Unix)   // Mono does not hand a document to the desktop's opener
                    Process.Start("xdg-open", "\"" + (strTemplateDocsPath + filename).Replace('\\', '/') + "\"");
                else
                    Process.Start(strTemplateDocsPath + filename);
            }
        }

        /// <summary>
        /// The button also has DialogResult set to Cancel in the designer.
        /// </summary>
        private void btn_closetemplate_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

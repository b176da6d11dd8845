/*
 * Lists general guideline documents from an Access or SQL Server backend, chosen by the Database
 * setting, in a read-only grid. It lets the user filter the list by file name or description and
 * opens the selected file from the common data pool folder. Every listing path clears the grid,
 * reads FileName, DocID and Narration from a data reader row by row, then closes the reader and
 * the connection. The View button relies on the folder path set during Load. If the file is
 * missing from that folder, the document's record is deleted and the list is rebuilt.
 */
using System;
using System.Windows.Forms;
using AccessModule;
using System.IO;
using System.Data.SqlClient;




namespace FMEAWindows
{
    public partial class frmViewGeneralGuidelineDocs : Form
    {
        /// <summary>
        /// Chooses which AccessDB constructor is used, so it must be set before con is created.
        /// </summary>
        public bool IscloudLogin;
        /// <summary>
        /// Access-side data object, created in the constructor. It supplies the readers and the
        /// delete command for the AccessDB setting.
        /// </summary>
        AccessDB con;
        /// <summary>
        /// Created when the form is built, whatever the Database setting. It serves the SqlDB
        /// branches and the pool-path lookup.
        /// </summary>
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        /// <summary>
        /// Empty until Load runs. After Load it always ends with a backslash, so a value of just
        /// "\\" means no pool path was found.
        /// </summary>
        String strGeneralGuidelineDocsPath = "";
        /// <summary>
        /// Initializes a new instance of the <see cref="frmViewGeneralGuidelineDocs"/> class.
        /// </summary>
        /// <param name="IsCloud">Whether the user is logged in to the cloud database.</param>
        public frmViewGeneralGuidelineDocs(bool IsCloud)
        {

            InitializeComponent();
            IscloudLogin = IsCloud;


            // A cloud login uses the AccessDB overload that takes the flag; otherwise the
            // parameterless constructor is used.
            if (!IscloudLogin)
                con = new AccessDB();
            else if(IscloudLogin)
                con = new AccessDB(IscloudLogin);

        }
        /// <summary>
        /// Handles the Load event of the frmViewGeneralGuidelineDocs control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void frmViewGeneralGuidelineDocs_Load(object sender, EventArgs e)
        {
            // Selects "Document Name" so that SelectedItem is not null when the search and Show
            // All handlers call ToString on it.
            cmbSearchIn.SelectedItem = cmbSearchIn.Items[0];
            // Fills the grid before the path is read. Listing does not depend on the path, only
            // viewing does.
            BindGeneralGuidelineDocs();
            // The documents lie in the common data pool set on the admin screen's upload tab: the
            // ini's datapoolPath for Access, the "commondatapool" row for SqlDB. Any other
            // Database setting leaves the path empty.
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                strGeneralGuidelineDocsPath = frmAdminSettings.ini.IniReadValue("Info", "datapoolPath");
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                strGeneralGuidelineDocsPath = sqlcon.getcommondatapool("commondatapool");
            // Adds the separator so a file name can be appended directly, e.g. "C:\Pool" becomes
            // "C:\Pool\". An empty path becomes "\\", which View treats as unset.
            strGeneralGuidelineDocsPath = strGeneralGuidelineDocsPath + "\\";
        }
        /// <summary>
        /// Binds the general guideline docs.
        /// </summary>
        public void BindGeneralGuidelineDocs()
        {
            // Index of the row just added. After Clear, each Rows.Add appends at position count,
            // so the new row can be reached as Rows[count].
            int count = 0;
            // Clearing first keeps a rebind, such as the one after a delete, from duplicating
            // rows.
            dgvGeneralGuideline.Rows.Clear();
            // If the setting is neither AccessDB nor SqlDB, no branch runs and the grid stays
            // empty.
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                // Reads every stored guideline document record, with no filter.
                System.Data.OleDb.OleDbDataReader dr = con.readGuidelineDocsDtls();
                while (dr.Read())
                {
                    dgvGeneralGuideline.Rows.Add();
                    dgvGeneralGuideline.Rows[count].Cells["DocName"].Value = dr["FileName"].ToString();
                    // The View button deletes a row whose file is gone by this DocID.
                    dgvGeneralGuideline.Rows[count].Tag = dr["DocID"].ToString();
                    dgvGeneralGuideline.Rows[count].Cells["Description"].Value = dr["Narration"].ToString();
                    count = count + 1;
                }
                // The reader is closed before its connection, so the connection is not closed
                // under an open reader.
                dr.Close();
                con.CloseConnection();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader dr = sqlcon.readGuidelineDocsDtls();
                while (dr.Read())
                {
                    dgvGeneralGuideline.Rows.Add();
                    dgvGeneralGuideline.Rows[count].Cells["DocName"].Value = dr["FileName"].ToString();
                    dgvGeneralGuideline.Rows[count].Tag = dr["DocID"].ToString();
                    dgvGeneralGuideline.Rows[count].Cells["Description"].Value = dr["Narration"].ToString();
                    count = count + 1;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
        }
        /// <summary>
        /// Handles the Click event of the pbSearch control and lists the odcumments
        /// with respect to the given search option and keyword.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pbSearch_Click(object sender, EventArgs e)
        {
            try
            {
                int count = 0;
                dgvGeneralGuideline.Rows.Clear();
                // Puts % on both sides of the keyword, e.g. "pump" becomes "%pump%". An empty box
                // gives "%%", the same pattern Show All uses.
                string strTemp = "%" + txtSearch.Text + "%";
                string strSearchIn = cmbSearchIn.SelectedItem.ToString();
                // Maps the combo's display label to the column name handed to the search call:
                // FileName or Narration.
                if (strSearchIn == "Document Name")
                    strSearchIn = "FileName";
                else if (strSearchIn == "Description")
                    strSearchIn = "Narration";

                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    System.Data.OleDb.OleDbDataReader dr = con.searchGuidelienDocs(strSearchIn, strTemp);
                    while (dr.Read())
                    {
                        dgvGeneralGuideline.Rows.Add();
                        dgvGeneralGuideline.Rows[count].Cells["DocName"].Value = dr["FileName"].ToString();
                        dgvGeneralGuideline.Rows[count].Tag = dr["DocID"].ToString();
                        dgvGeneralGuideline.Rows[count].Cells["Description"].Value = dr["Narration"].ToString();
                        count = count + 1;
                    }
                    dr.Close();
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr = sqlcon.searchGuidelienDocs(strSearchIn, strTemp);
                    while (dr.Read())
                    {
                        dgvGeneralGuideline.Rows.Add();
                        dgvGeneralGuideline.Rows[count].Cells["DocName"].Value = dr["FileName"].ToString();
                        dgvGeneralGuideline.Rows[count].Tag = dr["DocID"].ToString();
                        dgvGeneralGuideline.Rows[count].Cells["Description"].Value = dr["Narration"].ToString();
                        count = count + 1;
                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }
            }
            catch (Exception)
            {
                // Any exception, including a failed query, is reported as "No documents found."
                // The grid is left cleared or partly filled.
                MessageBox.Show("No documents found.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);    
            }
        }
        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the keyword box runs the same search as clicking the magnifier image.
            if (e.KeyChar == '\r')
            {
                pbSearch_Click(sender, e);
                // Marks the key as handled so the TextBox does not process the Enter itself.
                e.Handled = true;
            }

        }

        private void rbtnCloseDocs_Click(object sender, EventArgs e)
        {


        }
        private void btn_showallgeneraldoc_Click(object sender, EventArgs e)
        {
            int count = 0;
            dgvGeneralGuideline.Rows.Clear();
            // Search and Show All share the same search call. Here the pattern holds only the
            // wildcards, and the keyword box is ignored.
            string strTemp = "%%";
            // The column choice still comes from the combo, but with "%%" it does not narrow the
            // pattern.
            string strSearchIn = cmbSearchIn.SelectedItem.ToString();
            if (strSearchIn == "Document Name")
                strSearchIn = "FileName";
            else if (strSearchIn == "Description")
                strSearchIn = "Narration";

            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                System.Data.OleDb.OleDbDataReader dr = con.searchGuidelienDocs(strSearchIn, strTemp);
                while (dr.Read())
                {
                    dgvGeneralGuideline.Rows.Add();
                    dgvGeneralGuideline.Rows[count].Cells["DocName"].Value = dr["FileName"].ToString();
                    dgvGeneralGuideline.Rows[count].Tag = dr["DocID"].ToString();
                    dgvGeneralGuideline.Rows[count].Cells["Description"].Value = dr["Narration"].ToString();
                    count = count + 1;
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader dr = sqlcon.searchGuidelienDocs(strSearchIn, strTemp);
                while (dr.Read())
                {
                    dgvGeneralGuideline.Rows.Add();
                    dgvGeneralGuideline.Rows[count].Cells["DocName"].Value = dr["FileName"].ToString();
                    dgvGeneralGuideline.Rows[count].Tag = dr["DocID"].ToString();
                    dgvGeneralGuideline.Rows[count].Cells["Description"].Value = dr["Narration"].ToString();
                    count = count + 1;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
        }

        private void btn_viewdocs_Click(object sender, EventArgs e)
        {
            // "\\" is exactly what Load leaves when neither backend gave a pool path.
            if (strGeneralGuidelineDocsPath == "\\")
            {
                MessageBox.Show("Please select a path to upload a file.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // With no current row there is nothing to open, so the click does nothing.
                if (dgvGeneralGuideline.CurrentRow == null)
                    return;
                // Cells[0] is the DocName column, so its value is the file name joined to the pool
                // folder.
                string strFileName = dgvGeneralGuideline.Rows[dgvGeneralGuideline.CurrentRow.Index].Cells[0].Value.ToString();

                // A missing file triggers the cleanup: its record is deleted by the DocID stored
                // in the row's Tag plus the file name, and then the grid is rebuilt.
                if (!File.Exists(strGeneralGuidelineDocsPath + strFileName))
                {
                    MessageBox.Show("File not found.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Tag holds the DocID as a string, so Convert.ToInt32 parses it back to
                        // the integer the delete command takes.
                        System.Data.OleDb.OleDbCommand cmd = con.deleteGuidelineDocs(Convert.ToInt32(dgvGeneralGuideline.Rows[dgvGeneralGuideline.CurrentRow.Index].Tag), dgvGeneralGuideline.Rows[dgvGeneralGuideline.CurrentRow.Index].Cells[0].Value.ToString());
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmd = sqlcon.deleteGuidelineDocs(Convert.ToInt32(dgvGeneralGuideline.Rows[dgvGeneralGuideline.CurrentRow.Index].Tag), dgvGeneralGuideline.Rows[dgvGeneralGuideline.CurrentRow.Index].Cells[0].Value.ToString());
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    // Rebinding reloads the full list, so the deleted record disappears and any
                    // earlier search filter is dropped.
                    BindGeneralGuidelineDocs();
                }
                else if (Environment.OSVersion.Platform == PlatformID.Unix)   // Mono does not hand a document to the desktop's opener
                    System.Diagnostics.Process.Start("xdg-open", "\"" + (strGeneralGuidelineDocsPath + strFileName).Replace('\\', '/') + "\"");
                else
                    System.Diagnostics.Process.Start(strGeneralGuidelineDocsPath + strFileName);
            }
        }

        private void btn_closedocs_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Cancel, so closing reports Cancel when the form
            // is shown as a dialog.
            Close();
        }

    }
}

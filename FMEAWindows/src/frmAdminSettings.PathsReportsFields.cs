/*
 * Saves and loads the admin settings for the data pool and database paths, report details, company
 * logo, audit trail purge, custom fields, tool locks and mail server. Every handler branches on
 * Properties.Settings.Default.Database. With "AccessDB" it works through con and the ini file, and
 * with "SqlDB" it works through sqlcon, so any other value makes the handlers do nothing. A
 * database step gets a command or reader from the helper, runs it, and in most places then closes
 * that helper's connection. Grids are read again after each change, through BindCustomFieldsGrid
 * or frmAdminSettings_Load. Setting a new common data pool moves the pool's files and then
 * restarts the application.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AccessModule;

namespace FMEAWindows
{
    /// <summary>
    /// Summary description for frmAdminSettings.
    /// </summary>
    public partial class frmAdminSettings : Form
    {
        /// <summary>
        /// Port box of the mail settings. BindEmailsettings fills it, and a stored port of -1 is
        /// shown as blank.
        /// </summary>
        private TextBox txt_portnumber;

        /// <summary>
        /// Saves the common data pool path. Access keeps it, together with the database path, in
        /// the ini file. SqlDB keeps it in the database as the "commondatapool" entry, replaced by
        /// a delete followed by an insert. When an earlier pool exists and differs, its top-level
        /// files are moved to the new folder and the application restarts. Any exception ends in
        /// the message box at the bottom, and steps done before the throw are not undone.
        /// </summary>
        private void btn_set_Click(object sender, EventArgs e)
        {
            try
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    string olddatapoolpath = "";
                    string olddbpath = "";
                    // datapoolPath and dbPath hold the values in effect before this edit. They are
                    // the source of the file move and the fallback when a typed path does not
                    // exist.
                    olddatapoolpath = datapoolPath;
                    olddbpath = dbPath;
                    // The pool folder is checked before the database file. If the folder is
                    // missing, the box reverts to the old pool and the ini gets the old pool with
                    // the current database text. No file moves and there is no restart.
                    if (!Directory.Exists(txtBrowseGeneralGuidelinedoc.Text))
                    {
                        txtBrowseGeneralGuidelinedoc.Text = olddatapoolpath;
                        ini.IniWriteValue("Info", "datapoolPath", txtBrowseGeneralGuidelinedoc.Text);
                        ini.IniWriteValue("Info", "dbPath", txtBrowseDBPath.Text);
                        MessageBox.Show("Please verify upload path for Common Data Pool.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (!File.Exists(txtBrowseDBPath.Text))
                    {
                        // If the database file is missing, its box reverts to the old path and
                        // both values are rewritten to the ini, then the user is asked to check
                        // the path.
                        txtBrowseDBPath.Text = olddbpath;
                        ini.IniWriteValue("Info", "datapoolPath", txtBrowseGeneralGuidelinedoc.Text);
                        ini.IniWriteValue("Info", "dbPath", txtBrowseDBPath.Text);
                        MessageBox.Show("Please verify Database path.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (txtBrowseGeneralGuidelinedoc.Text == "" && txtBrowseDBPath.Text == "")
                        MessageBox.Show("Fields marked * cannot be blank.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                    {
                        string fullname = "";
                        FileInfo fi = new FileInfo(txtBrowseGeneralGuidelinedoc.Text);
                        fullname = fi.FullName;

                        string oldpath = "";
                        string newpath = "";
                        oldpath = datapoolPath;
                        newpath = txtBrowseGeneralGuidelinedoc.Text;

                        //Get the Files (none while no pool was set before, as in a fresh ini)
                        string[] dirFiles = oldpath == "" ? new string[0] : Directory.GetFiles(oldpath);
                        // Only bare file names are kept, so each one can be joined to both the old
                        // and the new folder. Directory.GetFiles lists top-level files only, so
                        // subfolders and their contents stay in the old pool.
                        string[] filenames = new string[dirFiles.Length];
                        for (int count = 0; count < dirFiles.Length; count++)
                        {
                            FileInfo f = new FileInfo(dirFiles[count]);
                            filenames[count] = f.Name;
                        }

                        // The separator is added so that names can be joined by plain
                        // concatenation. For example, old "D:\Pool", new "E:\Share\Pool" and file
                        // "a.doc" move "D:\Pool\a.doc" to "E:\Share\Pool\a.doc".
                        oldpath += "\\";
                        newpath += "\\";
                        for (int count = 0; count < filenames.Length; count++)
                        {
                            // The comparison ignores case, so "d:\pool" and "D:\Pool" count as the
                            // same folder and nothing is moved. The result is the same for every
                            // file, because neither path changes inside the loop.
                            if (oldpath.ToUpper() != newpath.ToUpper())
                            {
                                // File.Move throws when the target already exists, so a file of
                                // the same name in the new pool is deleted first and the moved
                                // file replaces it.
                                if (File.Exists(newpath + Convert.ToString(filenames[count])))
                                {
                                    File.Delete(newpath + filenames[count]);
                                    File.Move(oldpath + filenames[count], newpath + filenames[count]);
                                }
                                else
                                {
                                    // The source is checked again because a listed file may be
                                    // gone by now. A missing file is skipped instead of throwing.
                                    if (File.Exists(oldpath + filenames[count]))
                                        File.Move(oldpath + filenames[count], newpath + filenames[count]);
                                }
                            }
                        }

                        // The ini is written only after every move has succeeded. If a move
                        // throws, the ini keeps the old paths while the files moved so far stay in
                        // the new folder.
                        ini.IniWriteValue("Info", "datapoolPath", txtBrowseGeneralGuidelinedoc.Text);
                        ini.IniWriteValue("Info", "dbPath", txtBrowseDBPath.Text);
                        MessageBox.Show("Upload path is set successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        MessageBox.Show("The application need to restart to reflect the changes.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Application.Restart closes and relaunches the program, so the new paths
                        // are read at startup together with the flag set here.
                        Properties.Settings.Default.fileuploadflag = true;
                        Application.Restart();
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // Reads the pool path stored under "commondatapool". An empty result means no
                    // pool was set before.
                    string olddatapoolpath = sqlcon.getcommondatapool("commondatapool");
                    // If the typed folder is missing, the box reverts to the stored path, and the
                    // stored entry is rewritten with that same value through the
                    // delete-then-insert pair.
                    if (!Directory.Exists(txtBrowseGeneralGuidelinedoc.Text))
                    {
                        txtBrowseGeneralGuidelinedoc.Text = olddatapoolpath;
                        SqlCommand cmddeletecommondatapool = sqlcon.deletecommondatapool("commondatapool");
                        cmddeletecommondatapool.ExecuteNonQuery();
                        SqlCommand cmdcommonuploadpath = sqlcon.insertcommondatapool("commondatapool", txtBrowseGeneralGuidelinedoc.Text);
                        cmdcommonuploadpath.ExecuteNonQuery();
                        MessageBox.Show("Please verify path and also path is shared for Common Data Pool.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (txtBrowseGeneralGuidelinedoc.Text == "")
                        MessageBox.Show("Fields marked * cannot be blank.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                    {
                        // The value is mapped to a UNC form. A path with no "\\" in it, such as a
                        // local drive folder, is ignored without any message, because the folder
                        // must be reachable from other machines. The UNC form is what is stored.
                        string uncpath = ResolveToUNC(txtBrowseGeneralGuidelinedoc.Text);
                        if (uncpath.Contains(@"\\"))
                        {
                            txtBrowseGeneralGuidelinedoc.Text = uncpath;
                            // Files are moved and the application restarts only when a previous
                            // pool was stored. On first setup the path is just saved and the form
                            // stays open.
                            if (olddatapoolpath != "")
                            {
                                #region
                                string fullname = "";
                                FileInfo fi = new FileInfo(txtBrowseGeneralGuidelinedoc.Text);
                                fullname = fi.FullName;

                                string oldpath = "";
                                string newpath = "";
                                // Reads the stored path again. It is the same value as
                                // olddatapoolpath, because nothing was written in between.
                                oldpath = sqlcon.getcommondatapool("commondatapool"); ;
                                newpath = txtBrowseGeneralGuidelinedoc.Text;

                                //Get the Files
                                string[] dirFiles = Directory.GetFiles(oldpath);
                                // The move works as in the Access branch: top-level files only, an
                                // existing target deleted first, and nothing moved when the paths
                                // differ only in case.
                                string[] filenames = new string[dirFiles.Length];
                                for (int count = 0; count < dirFiles.Length; count++)
                                {
                                    FileInfo f = new FileInfo(dirFiles[count]);
                                    filenames[count] = f.Name;
                                }

                                oldpath += "\\";
                                newpath += "\\";
                                for (int count = 0; count < filenames.Length; count++)
                                {
                                    if (oldpath.ToUpper() != newpath.ToUpper())
                                    {
                                        if (File.Exists(newpath + Convert.ToString(filenames[count])))
                                        {
                                            File.Delete(newpath + filenames[count]);
                                            File.Move(oldpath + filenames[count], newpath + filenames[count]);
                                        }
                                        else
                                        {
                                            if (File.Exists(oldpath + filenames[count]))
                                                File.Move(oldpath + filenames[count], newpath + filenames[count]);
                                        }
                                    }
                                }
                                // The stored entry is replaced only after every move has
                                // succeeded. If a move fails, the database still points at the old
                                // pool.
                                SqlCommand cmddeletecommondatapool = sqlcon.deletecommondatapool("commondatapool");
                                cmddeletecommondatapool.ExecuteNonQuery();
                                SqlCommand cmdcommonuploadpath = sqlcon.insertcommondatapool("commondatapool", txtBrowseGeneralGuidelinedoc.Text);
                                cmdcommonuploadpath.ExecuteNonQuery();
                                MessageBox.Show("Upload path is set successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                MessageBox.Show("The application need to restart to reflect the changes.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                Properties.Settings.Default.fileuploadflag = true;
                                Application.Restart();
                                #endregion
                            }
                            else
                            {
                                // First pool setup: there is nothing to move, so the UNC path is
                                // saved and a success message shown without a restart.
                                SqlCommand cmddeletecommondatapool = sqlcon.deletecommondatapool("commondatapool");
                                cmddeletecommondatapool.ExecuteNonQuery();
                                SqlCommand cmdcommonuploadpath = sqlcon.insertcommondatapool("commondatapool", txtBrowseGeneralGuidelinedoc.Text);
                                cmdcommonuploadpath.ExecuteNonQuery();
                                MessageBox.Show("Upload path is set successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the database helpers, the file moves and ResolveToUNC all end
                // here as a message.
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the upload path boxes through InitializeFileUploadFields. Nothing is written to
        /// the ini or the database.
        /// </summary>
        private void btn_clearfileupload_Click(object sender, EventArgs e)
        {
            InitializeFileUploadFields();
        }

        private void dgvReportsList_SelectionChanged(object sender, EventArgs e)
        {
            // The boxes are cleared first, so a report with no stored details, or an empty
            // selection, shows blanks instead of the previous report's values.
            txtDocumentNo.Text = "";
            txtRevNo.Text = "";
            txtDate.Text = "";
            // CurrentCell is null when the grid is empty or has nothing selected, and its value is
            // still null while the load adds a row.
            if (dgvReportsList.CurrentCell == null || dgvReportsList.CurrentCell.Value == null)
                return;
            // The current cell's text is the report name looked up. If several rows come back, the
            // boxes keep the last row's values.
            string reportname = dgvReportsList.CurrentCell.Value.ToString();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader rdr = con.readReportDetails(reportname);
                while (rdr.Read())
                {
                    txtDocumentNo.Text = rdr["DocumentNo"].ToString();
                    txtRevNo.Text = rdr["RevisionNo"].ToString();
                    txtDate.Text = rdr["RevDate"].ToString();
                }
                // The reader is closed before the helper's connection is closed.
                rdr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader rdr = sqlcon.readReportDetails(reportname);
                while (rdr.Read())
                {
                    txtDocumentNo.Text = rdr["DocumentNo"].ToString();
                    txtRevNo.Text = rdr["RevisionNo"].ToString();
                    txtDate.Text = rdr["RevDate"].ToString();
                }
                rdr.Close();
                sqlcon.CloseConnection();
            }
        }

        /// <summary>
        /// Needs a current cell in the reports grid. With none, CurrentCell.Value throws a
        /// NullReferenceException, and this handler does not catch it.
        /// </summary>
        private void btn_setreportdtls_Click(object sender, EventArgs e)
        {
            string reportname = dgvReportsList.CurrentCell.Value.ToString();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbCommand cmd = con.updateReportDetails(txtDocumentNo.Text, txtRevNo.Text, txtDate.Text, reportname);
                // ExecuteNonQuery returns the number of rows changed. A result of 0 means no
                // report matched the name, and then no message is shown.
                int ID = cmd.ExecuteNonQuery();
                if (ID > 0)
                {
                    MessageBox.Show("settings saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlCommand cmd = sqlcon.updateReportDetails(txtDocumentNo.Text, txtRevNo.Text, txtDate.Text, reportname);
                int ID = cmd.ExecuteNonQuery();
                if (ID > 0)
                {
                    MessageBox.Show("settings saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                sqlcon.CloseConnection();
            }
        }

        /// <summary>
        /// Only clears the boxes. Stored details stay unchanged until the set button saves.
        /// </summary>
        private void btn_clearreportdtls_Click(object sender, EventArgs e)
        {
            txtDocumentNo.Text = "";
            txtRevNo.Text = "";
            txtDate.Text = "";
        }

        /// <summary>
        /// Lets the admin pick a logo image and stores it in the place the current mode uses: a
        /// local folder, the cloud user's folder, or the database.
        /// </summary>
        private void btn_browselogo_Click(object sender, EventArgs e)
        {
            try
            {
                string oldlogopath = txtCompanyLogo.Text;
                OpenFileDialog dlgOpen = new OpenFileDialog();
                // The "All files" entry allows any file to be chosen. A file that is not an image
                // makes Image.FromFile throw, and the catch shows the error.
                dlgOpen.Filter = "*.jpg|*.jpg|*.gif|*.gif|*.bmp|*.bmp|*.png|*.png|*.ico|*.ico|All files|*.*";
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                {
                    FileInfo fi = new FileInfo(dlgOpen.FileName);
                    string path = fi.DirectoryName;
                    // The image is loaded to check its size against 275 by 75 pixels. For example,
                    // 300x60 is too wide and brings up the prompt, while 200x75 passes without
                    // one.
                    Image img = Image.FromFile(dlgOpen.FileName);
                    // cancel starts false, so an image within the limit is stored directly.
                    // Answering No sets it to true and nothing is stored.
                    bool cancel = false;
                    if (img.Width > 275 || img.Height > 75)
                    {
                        switch (MessageBox.Show("The logo you are trying to assign will be resized to fit on the reports.\nDo you want to continue?", "FMEA Exceutive", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                        {
                            case DialogResult.Yes:
                                cancel = false;
                                break;
                            case DialogResult.No:
                                cancel = true;
                                break;
                        }
                    }
                    if (cancel == false)
                    {
                        #region
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Without a cloud login the file is copied into the Company Logo
                            // folder under the application base directory, and that copy's full
                            // path goes to the ini and the settings.
                            if (!IscloudLogin)
                            {
                                string filename = fi.Name;
                                // The base directory already ends in a separator, so plain
                                // concatenation gives "<base>Company Logo". The copy overwrites a
                                // logo with the same name; the reports open that copy.
                                string path1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "Company Logo", fi.Name);
                                fi.CopyTo(path1, true);
                                txtCompanyLogo.Text = path1;
                                ini.IniWriteValue("Info", "CompanyLogoPath", txtCompanyLogo.Text);
                                Properties.Settings.Default.CompanyLogo = txtCompanyLogo.Text;
                            }
                            else if (IscloudLogin)
                            {
                                // With a cloud login the user's logo folder is created if needed
                                // and emptied, so the new file is the only one in it. The box
                                // shows the bare file name, and the ini and settings are not
                                // touched.
                                string filename = fi.Name;
                                string UserCompanylogoPath = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                                if (!Directory.Exists(UserCompanylogoPath))
                                {
                                    Directory.CreateDirectory(UserCompanylogoPath);
                                }
                                // Every file in the folder is deleted, whatever its extension.
                                string[] files1 = Directory.GetFiles(UserCompanylogoPath);
                                foreach (string files in files1)
                                {
                                    File.Delete(files);
                                }
                                string Compresdpath = Path.Combine(UserCompanylogoPath, filename);
                                File.Copy(dlgOpen.FileName, Compresdpath, true);
                                txtCompanyLogo.Text = filename;
                            }
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            // Joining the file's own directory with its name rebuilds the chosen
                            // full path.
                            string filename = Path.Combine(path, fi.Name);
                            byte[] bytes;
                            MemoryStream ms = new MemoryStream();
                            Image MYunnamedimage = Image.FromFile(filename);
                            // RawFormat keeps the image's own encoding, so a JPEG is stored as
                            // JPEG bytes and not converted.
                            MYunnamedimage.Save(ms, MYunnamedimage.RawFormat);
                            StreamReader sr = new StreamReader(ms);
                            bytes = ms.ToArray();
                            // The stored logo is deleted before the new one is saved, so the save
                            // replaces it. If the save throws after this delete, no logo is left
                            // stored.
                            int ID_DEL = sqlcon.delete_companylogo("companylogo");
                            string uncpath = ResolveToUNC(filename);
                            // The part after the last separator is the bare file name. For
                            // example, "C:\img\logo.png" gives "logo.png".
                            string[] name= filename.Split('\\', '/');
                            // Saved with the bare name and the image bytes. A positive return
                            // counts as success, and the box then shows the name instead of a
                            // path.
                            int ID = sqlcon.save_logoDetails("companylogo", name[name.Length-1], bytes);
                            if (ID > 0)
                            {
                                MessageBox.Show("logo saved successfully..", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            txtCompanyLogo.Text = name[name.Length - 1];
                        }
                        #endregion
                    }
                }
                else
                    txtCompanyLogo.Text = oldlogopath;
            }
            catch (Exception ex)
            {
                // Failures while loading, copying or saving the image end here as a message, and
                // earlier steps stay done.
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears the logo. Without cloud login it blanks the ini value and settings, and with
        /// SqlDB deletes the stored logo the reports read. With a cloud
        /// login it deletes the image files in the user's logo folder. That folder must already
        /// exist, or Directory.GetFiles throws, and no try/catch handles it here.
        /// </summary>
        private void btn_removepath_Click(object sender, EventArgs e)
        {
            if (!IscloudLogin)
            {
                ini.IniWriteValue("Info", "CompanyLogoPath", "");
                Properties.Settings.Default.CompanyLogo = "";
                txtCompanyLogo.Text = "";
                if (Properties.Settings.Default.Database == "SqlDB")
                    sqlcon.delete_companylogo("companylogo");
            }
            else if (IscloudLogin)
            {
                string UserCompanylogoPath = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                // Only files matching these five patterns are deleted. Files of other types in the
                // folder remain.
                string[] files1 = new string[] { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                foreach (string s in files1)
                {
                    string[] strFiles = Directory.GetFiles(UserCompanylogoPath, s);
                    foreach (string files in strFiles)
                    {
                        File.Delete(files);
                        // The box is cleared only when at least one file was deleted. If none
                        // matched, it keeps its text.
                        txtCompanyLogo.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Deletes audit trail data using the date picked in dtpPurgeDate.
        /// </summary>
        private void btn_deleteaudittrail_Click(object sender, EventArgs e)
        {
            DateTime date = dtpPurgeDate.Value;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Access receives the date with its time of day cut to midnight.
                OleDbCommand cmd = con.deleteAuditTrail(date.Date);
                cmd.ExecuteNonQuery();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The SqlDateTime constructor throws for dates outside the SQL Server datetime
                // range, starting in 1753, and this handler has no catch. The value that comes
                // back keeps its time of day, unlike the Access branch.
                SqlDateTime dt = new SqlDateTime(date);
                date = Convert.ToDateTime(dt.ToString());
                SqlCommand cmd = sqlcon.deleteAuditTrail(date);
                cmd.ExecuteNonQuery();
                sqlcon.CloseConnection();
            }
            // The number of rows deleted is not read. The message shows only the date.
            MessageBox.Show("Audit Trail data before " + date.ToShortDateString() + " deleted.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Reloads the custom field grid from the database. Each row shows the field name, and its
        /// Tag holds the record's TagID.
        /// </summary>
        private void BindCustomFieldsGrid()
        {
            int rowadd = 0;
            // The grid is cleared first so a reload does not duplicate rows. rowadd then matches
            // the index of each row as it is added.
            dgvCustomFields.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader rdr = con.readCustomFieldsDetails();
                while (rdr.Read())
                {
                    dgvCustomFields.Rows.Add();
                    // Names are saved through ReplaceSingleQuotes_Underscore and shown through
                    // ReplaceUnderscore_SingleQuotes, so every insert and update here uses the
                    // same pair.
                    dgvCustomFields.Rows[rowadd].Cells["colCustomFields"].Value = ReplaceUnderscore_SingleQuotes(rdr["TagName"].ToString());
                    // TagID is kept as text. The edit and delete handlers turn it back into an int
                    // with Convert.ToInt32 to find the record.
                    dgvCustomFields.Rows[rowadd].Tag = rdr["TagID"].ToString();
                    rowadd++;
                }
                rdr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader rdr = sqlcon.readCustomFieldsDetails();
                while (rdr.Read())
                {
                    dgvCustomFields.Rows.Add();
                    dgvCustomFields.Rows[rowadd].Cells["colCustomFields"].Value = ReplaceUnderscore_SingleQuotes(rdr["TagName"].ToString());
                    dgvCustomFields.Rows[rowadd].Tag = rdr["TagID"].ToString();
                    rowadd++;
                }
                rdr.Close();
                sqlcon.CloseConnection();
            }
        }

        private void txtCustomFields_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the add button's handler. Setting Handled stops the key from being
            // processed further by the text box.
            if (e.KeyChar == (char)Keys.Return)
            {
                btn_addcustomfields_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// A double click on any cell opens the editor for the current row.
        /// </summary>
        private void dgvCustomFields_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            btn_editcustomfields_Click(sender, e);
        }

        private void btn_addcustomfields_Click(object sender, EventArgs e)
        {
            // Blank input is ignored, and the box is cleared in either case.
            if (txtCustomFields.Text != "")
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbCommand cmd = con.insertCustomFieldsDetails(ReplaceSingleQuotes_Underscore(txtCustomFields.Text.ToString()));
                    cmd.ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlCommand cmd = sqlcon.insertCustomFieldsDetails(ReplaceSingleQuotes_Underscore(txtCustomFields.Text.ToString()));
                    cmd.ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }
                // The grid is reloaded so the new field appears with the TagID the database gave
                // it.
                BindCustomFieldsGrid();
            }
            txtCustomFields.Text = "";
        }

        private void btn_editcustomfields_Click(object sender, EventArgs e)
        {
            // One dialog object is reused for every showing in the loop below, so its text box
            // keeps what the user typed between showings.
            frmEditCustomFields objEdit = new frmEditCustomFields();
            objEdit.txtEditCustomField.Text = "";
            // CurrentRow is null when the grid is empty or no row is selected.
            if (dgvCustomFields.CurrentRow == null)
                MessageBox.Show("Please select a field to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                objEdit.txtEditCustomField.Text = dgvCustomFields.CurrentRow.Cells["colCustomFields"].Value.ToString();
                int TagID = Convert.ToInt32(dgvCustomFields.CurrentRow.Tag.ToString());
                DialogResult result = DialogResult.None;
                // The dialog shows again while the user presses OK with a blank name. For example,
                // OK with "" reopens it. Any result other than OK leaves without saving. A
                // non-blank OK saves, reloads the grid and leaves.
                while (true)
                {
                    result = objEdit.ShowDialog();
                    if (result != DialogResult.OK)
                        break;
                    if (objEdit.txtEditCustomField.Text != "")
                    {
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand cmd = con.updateCustomFieldsDetails(ReplaceSingleQuotes_Underscore(objEdit.txtEditCustomField.Text.ToString()), TagID);
                            cmd.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand cmd = sqlcon.updateCustomFieldsDetails(ReplaceSingleQuotes_Underscore(objEdit.txtEditCustomField.Text.ToString()), TagID);
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        BindCustomFieldsGrid();
                        break;
                    }
                }
            }
        }

        private void btn_deletecustomfields_Click(object sender, EventArgs e)
        {
            // Runs only when the grid has rows. The current row is then taken as the one to
            // delete.
            if (dgvCustomFields.Rows.Count > 0)
            {
                // Only Yes deletes. The field name is read from the row's cell, and the record is
                // found by the row's TagID.
                if (MessageBox.Show("Are you sure you want to delete the field '" + dgvCustomFields.CurrentRow.Cells["colCustomFields"].Value + "' ?", "FMEA Executive", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    int TagID = Convert.ToInt32(dgvCustomFields.CurrentRow.Tag.ToString());
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand cmd = con.deleteCustomField(TagID);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmd = sqlcon.deleteCustomField(TagID);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    BindCustomFieldsGrid();
                }
            }
        }

        /// <summary>
        /// Click handler of the context menu's Delete item. It runs the delete button's logic on
        /// the current row.
        /// </summary>
        private void deletecustomhgeaderfields_Click(object sender, EventArgs e)
        {
            btn_deletecustomfields_Click(sender, e);
        }
        /// <summary>
        /// Click handler of the context menu's Edit item. It runs the edit button's logic on the
        /// current row.
        /// </summary>
        private void editcustomheaderfields_Click(object sender, EventArgs e)
        {
            btn_editcustomfields_Click(sender, e);
        }

        private void dgvCustomFields_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Apps is the Windows context-menu key. It opens the same Edit and Delete menu
            // that a right click does, placed near the current cell.
            if (e.KeyCode == Keys.Apps)
            {
                // A new menu is built on each key press, with images taken from the "edit" and
                // "deleteDocument" resources.
                ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();
                Image aimg = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem editMenuItem = new ToolStripMenuItem("Edit", aimg);
                editMenuItem.Click += new EventHandler(this.editcustomheaderfields_Click);

                aimg = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");

                ToolStripMenuItem deleteMenuItem = new ToolStripMenuItem("Delete", aimg);
                deleteMenuItem.Click += new EventHandler(this.deletecustomhgeaderfields_Click);

                // The menu opens 10 pixels right of and below the top-left corner of the current
                // cell, in grid coordinates. This needs a current cell, or CurrentCell.ColumnIndex
                // throws.
                Rectangle r = dgvCustomFields.GetCellDisplayRectangle(dgvCustomFields.CurrentCell.ColumnIndex, dgvCustomFields.CurrentCell.RowIndex, true);
                r.X += 10;
                r.Y += 10;
                contextMenuStrip1.Items.Add(editMenuItem);
                contextMenuStrip1.Items.Add(deleteMenuItem);
                contextMenuStrip1.Show(dgvCustomFields, new Point(r.X, r.Y));
            }
        }

        private void dgvCustomFields_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A new menu is built on each right click, the same as the one for the keyboard
                // menu key.
                ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();
                Image aimg = (Image)Properties.Resources.ResourceManager.GetObject("edit");
                ToolStripMenuItem editMenuItem = new ToolStripMenuItem("Edit", aimg);
                editMenuItem.Click += new EventHandler(this.editcustomheaderfields_Click);

                aimg = (Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
                ToolStripMenuItem deleteMenuItem = new ToolStripMenuItem("Delete", aimg);
                deleteMenuItem.Click += new EventHandler(this.deletecustomhgeaderfields_Click);

                // The clicked cell is made current first, so that the edit and delete handlers act
                // on the row under the mouse. Clicks outside any row show no menu.
                DataGridView.HitTestInfo hitTestInfo = dgvCustomFields.HitTest(e.X, e.Y);
                // HitTest returns -1 for a header, empty space below the rows, or any point
                // outside the rows.
                if (hitTestInfo.RowIndex != -1)
                {
                    dgvCustomFields.CurrentCell = dgvCustomFields.Rows[hitTestInfo.RowIndex].Cells[hitTestInfo.ColumnIndex];
                    contextMenuStrip1.Items.Add(editMenuItem);
                    contextMenuStrip1.Items.Add(deleteMenuItem);
                    // The menu opens at the mouse point, which is already relative to the grid.
                    contextMenuStrip1.Show(dgvCustomFields, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Removes the edit lock of the selected tool row after the user confirms that no one is
        /// editing.
        /// </summary>
        private void btn_Purge_Click(object sender, EventArgs e)
        {
            // Does nothing when the lock grid is empty.
            if (dgv_purgedata.RowCount > 0)
            {
                DialogResult result = new DialogResult();
                result = MessageBox.Show("Please make sure that none of the tool is being edited by any user \n Do you want to continue?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                switch (result)
                {
                    case DialogResult.Yes:
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The tool's id and its type id come from the Tag values of the
                            // col_toolname and col_tooltype cells in the current row.
                            OleDbCommand cmd = con.deletelock(Convert.ToInt32(dgv_purgedata.Rows[dgv_purgedata.CurrentRow.Index].Cells["col_toolname"].Tag.ToString()), Convert.ToInt32(dgv_purgedata.Rows[dgv_purgedata.CurrentRow.Index].Cells["col_tooltype"].Tag.ToString()));
                            cmd.ExecuteNonQuery();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand cmd = sqlcon.deletelock(Convert.ToInt32(dgv_purgedata.Rows[dgv_purgedata.CurrentRow.Index].Cells["col_toolname"].Tag.ToString()), Convert.ToInt32(dgv_purgedata.Rows[dgv_purgedata.CurrentRow.Index].Cells["col_tooltype"].Tag.ToString()));
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        // The form's load handler runs again so the lock grid and the other data
                        // reflect the deletion.
                        frmAdminSettings_Load(sender, e);
                        break;
                    case DialogResult.No:
                        break;
                }
            }
        }

        /// <summary>
        /// Removes every tool lock after the same confirmation, and only when the lock grid has
        /// rows.
        /// </summary>
        private void btn_purgeall_Click(object sender, EventArgs e)
        {
            if (dgv_purgedata.RowCount > 0)
            {
                DialogResult result = new DialogResult();
                result = MessageBox.Show("Please make sure that none of the tool is being edited by any user \n Do you want to continue?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                switch (result)
                {
                    case DialogResult.Yes:
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand cmd = con.deletealllock();
                            cmd.ExecuteNonQuery();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand cmd = sqlcon.deletealllock();
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        // The form's load handler runs again to refresh the now empty lock grid.
                        frmAdminSettings_Load(sender, e);
                        break;
                    case DialogResult.No:
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the mail server boxes from the stored SMTP details. If several rows come back, the
        /// boxes keep the last one.
        /// </summary>
        private void BindEmailsettings()
        {
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader rdr = con.read_SMTPDtls();
                while (rdr.Read())
                {
                    txt_hostname.Text = rdr["fldHost"].ToString();
                    // The stored port goes through Convert.ToInt32, so a non-numeric value throws
                    // a FormatException, and this method has no catch. -1 is shown as a blank box.
                    // For example, 587 shows "587".
                    int portid = Convert.ToInt32(rdr["fldPort"].ToString());
                    if (portid == -1)
                        txt_portnumber.Text = "";
                    else
                        txt_portnumber.Text = portid.ToString();
                    txt_username.Text = rdr["fldUserName"].ToString();
                    // The stored password is put into the text box as it is read.
                    txt_password.Text = rdr["fldPassword"].ToString();
                    txt_frommail.Text = rdr["fldFromMail"].ToString();
                    txt_displayname.Text = rdr["fldDisplayName"].ToString();
                    // The SSL box is only set to checked here. A false flag leaves the box in
                    // whatever state it already had.
                    bool IsSSL = Convert.ToBoolean(rdr["fldSSL"]);
                    if (IsSSL)
                        cb_ssl.Checked = true;
                }
                // The reader is closed before the helper's connection is closed.
                rdr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader rdr = sqlcon.read_SMTPDtls();
                while (rdr.Read())
                {
                    txt_hostname.Text = rdr["fldHost"].ToString();
                    int portid = Convert.ToInt32(rdr["fldPort"].ToString());
                    if (portid == -1)
                        txt_portnumber.Text = "";
                    else
                        txt_portnumber.Text = portid.ToString();
                    txt_username.Text = rdr["fldUserName"].ToString();
                    txt_password.Text = rdr["fldPassword"].ToString();
                    txt_frommail.Text = rdr["fldFromMail"].ToString();
                    txt_displayname.Text = rdr["fldDisplayName"].ToString();
                    bool IsSSL = Convert.ToBoolean(rdr["fldSSL"]);
                    if (IsSSL)
                        cb_ssl.Checked = true;
                }
                rdr.Close();
                sqlcon.CloseConnection();
            }
        }
    }
}

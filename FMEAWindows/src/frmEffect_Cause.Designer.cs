using System;
using System.IO;
using FMEAWindows.Properties;
using System.Windows.Forms;
using AccessModule;
using System.Data.OleDb;
using System.Data.SqlClient;
using SqlModule;

namespace FMEAWindows
{
    partial class frmEffect_Cause
    {
        public bool IscloudLogin = false;
        AccessDB con = new AccessDB();
        public System.Windows.Forms.ListView lvFMAttach;
        SplitterLib.Controls.CollapsibleSplitter csplitFailureMode;
        private System.Windows.Forms.TabControl tcEffectCause;
        private System.Windows.Forms.TabPage tpEffect;
        private System.Windows.Forms.TabPage tpCause;
        public System.Windows.Forms.DataGridView dgvEffect;
        public System.Windows.Forms.DataGridView dgvCauseAction;
        private System.Windows.Forms.DataGridViewTextBoxColumn BtnPlusMinus;
        private System.Windows.Forms.DataGridViewTextBoxColumn CauseDescription;
        public bool backclick = false;
        SqlDBModule sqlcon = new SqlDBModule();

        #region Button click events

        //Delete Action
        private void tsbtnDeleteAction_Click(object sender, EventArgs e)
        {
            try
            {
                int selectedindex = 0;
                if (dgvCauseAction.SelectedRows.Count > 0 && dgvCauseAction.CurrentRow.Cells["CauseDescription"].Value == null)
                {
                    DialogResult dr = new DialogResult();
                    dr = MessageBox.Show("Are you sure you want to delete this Action?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (dr == DialogResult.Yes)
                    {
                        string fmid_current = Settings.Default.FMID.ToString();
                        string causeid_current = "";
                        string actionid_current = "";
                        if (dgvCauseAction.CurrentRow.Cells["CauseDescription"].Value != null)
                            causeid_current = dgvCauseAction.CurrentRow.Tag.ToString();
                        else
                        {
                            string[] arrTag1 = dgvCauseAction.CurrentRow.Tag.ToString().Split(new char[] { '_' });
                            causeid_current = arrTag1[0].ToString();
                            actionid_current = arrTag1[1].ToString();
                            selectedindex = dgvCauseAction.CurrentRow.Index;
                            int selectedindex1 = 0;
                            for (selectedindex1 = selectedindex; selectedindex1 >= 0; selectedindex1--)
                            {
                                if (dgvCauseAction.Rows[selectedindex1].Cells["CauseDescription"].Value != null)
                                {
                                    break;
                                }
                            }
                            selectedindex = selectedindex1;
                        }

                        if (Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand dcooleDbCommand = con.deleteAction(int.Parse(actionid_current), int.Parse(causeid_current), int.Parse(fmid_current));
                            dcooleDbCommand.ExecuteNonQuery();
                            ((AccessDB)con).CloseConnection();
                        }//For SQL
                        else if (Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand dcooleDbCommand = sqlcon.deleteAction(int.Parse(actionid_current), int.Parse(causeid_current), int.Parse(fmid_current));
                            dcooleDbCommand.ExecuteNonQuery();
                            ((SqlDBModule)sqlcon).CloseConnection();
                        }
                        CauseBindData();
                        int indexToMakeVisible = showAddedAction(selectedindex);
                        dgvCauseAction.CurrentRow.Selected = false;
                        dgvCauseAction.ClearSelection();
                        dgvCauseAction.CurrentCell = dgvCauseAction.Rows[indexToMakeVisible].Cells[0];                        
                    }
                }
                else
                    MessageBox.Show("Please select an Action to delete.",  "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception)
            {
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        //Assign Core Team for Cause Plans
        private void tsbtnAssignCoreTeam_Click(object sender, EventArgs e)
        {
            try
            {
                frmAssignCoreTeam frmtodo = new frmAssignCoreTeam(IscloudLogin);
                frmtodo.ShowDialog();
            }
            catch (Exception)
            {
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

        }//end of tsbtnAssignCoreTeam_Click

        #endregion

        #region Expand/Collapse CauseAction

        //Expand the row - Show actions
        private int showAddedAction(int selectedIndex)
        {
            int i = 0;
            i = selectedIndex + 1;
            for (; i < dgvCauseAction.Rows.Count; i++)
            {
                if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                {
                    break;
                }
                else
                    dgvCauseAction.Rows[i].Visible = true;
            }
            dgvCauseAction.Rows[selectedIndex].Cells["BtnPlusMinus"].Value = "-";

            return (i - 1);

        }//end of showAddedAction()

        #endregion

        #region Open/MRU functions

        public string ReplaceSingleQuotes_Underscore(string value)
        {
            return value.Replace("'", "__");
        } //end of ReplaceSingleQuotes_Underscore()

        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            return value.Replace("__", "'");
        } //end of ReplaceUnderscore_SingleQuotes()

        #endregion

        #region Add/View/Delete-Failure Cause Attachments

        private void rbtnAddAttach_Click(object sender, EventArgs e)
        {

        }

        private void lvFMAttach_DoubleClick(object sender, EventArgs e)
        {
            rbtnViewAttach_Click(sender, e);
        }

        private void rbtnViewAttach_Click(object sender, EventArgs e)
        {
        }

        private void rbtnDeleteAttach_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Events

        private void csplitFailureMode_LocationChanged(object sender, EventArgs e)
        {
            int Failure_Mode_splt_pos = csplitFailureMode.Location.Y;
            if (Failure_Mode_splt_pos == 0)
            {
                dgvCauseAction.Height = tpCause.Height - (100 + 35);
                dgvEffect.Height = tpEffect.Height - (100 + 35);
            }  //end of if(Failure_Mode_splt_pos==0)
            else
            {
                dgvCauseAction.Height = tpCause.Height - (100 + 35);
                dgvEffect.Height = tpEffect.Height - (100 + 35);
            } //end of else
        }//End of csplitFailureMode_LocationChanged() 

        #endregion

        private void tcEffectCause_SelectedIndexChanged(object sender, EventArgs e)
        {
                if (tcEffectCause.SelectedIndex == 0)
                {
                    if (tpCause.Height == tpEffect.Height)
                    {
                        dgvCauseAction.Height = tpCause.Height - 150;
                        dgvEffect.Height = tpEffect.Height - 150;
                    }
                } //end of if(tcEffectCause.SelectedIndex==0)
                else
                {
                    if (tpCause.Height == tpEffect.Height)
                    {
                        dgvCauseAction.Height = tpCause.Height - 150;
                        dgvEffect.Height = tpEffect.Height - 150;
                    }
                } //end of else
        }

        private void gbFailureMode_Enter(object sender, EventArgs e)
        {

        }

        private void frmEffect_Cause_KeyDown(object sender, KeyEventArgs e)
        {
            Control x = this.ActiveControl;
            if (e.KeyCode == Keys.Back)
                btn_back_Click(sender, e);
        }

        private void frmEffect_Cause_Activated(object sender, EventArgs e)
        {
            // The tree docks this form to fill the main window; maximizing it as well sets Mono's MDI layout
            // resizing it without end, so it is left to the dock.
        }

        private void frmEffect_Cause_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!backclick)
                Settings.Default.FmeaID = "";
            removemasterentry();
        }

        private void tsb_derivecp_Click(object sender, EventArgs e)
        {

        }

        private void btn_addattach_Click(object sender, EventArgs e)
        {
            try
            {
                setPathValues();
                if (Settings.Default.FMAttachUploadPath.ToString() == "\\")
                {
                    MessageBox.Show("Please set the path to upload Failure Mode attachment documents.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    frmAdminSettings frmadmin = new frmAdminSettings(IscloudLogin);
                    frmadmin.MdiParent = Form.ActiveForm;
                    frmadmin.Show();
                    frmadmin.BringToFront();
                    frmadmin.Dock = DockStyle.Fill;
                    frmadmin.tcAdminSettings.SelectedIndex = 2;
                }
                else
                {
                    DialogResult R = DialogResult.None;
                    OpenFileDialog o = new OpenFileDialog();
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        frmCheckInDocs frmcheckIn = new frmCheckInDocs(o.FileName, IscloudLogin);
                        frmcheckIn.Text = "Check-in Failure Mode attachment documents";
                        R = frmcheckIn.ShowDialog();
                        if (R == DialogResult.OK)
                        {
                            FileInfo fi = new FileInfo(o.FileName.ToString());
                            string fname = fi.Name;
                            if (!fi.Exists)
                                System.IO.File.Copy(o.FileName.ToString(), Settings.Default.FMAttachUploadPath + fname);
                            else if (frmCheckInDocs.duplicateflag)
                                System.IO.File.Copy(o.FileName.ToString(), Settings.Default.FMAttachUploadPath + frmCheckInDocs.name);
                            else
                            {
                                System.IO.File.Delete(Settings.Default.FMAttachUploadPath + fname);
                                System.IO.File.Copy(o.FileName.ToString(), Settings.Default.FMAttachUploadPath + fname);
                            }
                            if (frmCheckInDocs.duplicateflag)
                            {
                                if (Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand ocmd = con.insertFMAttach(int.Parse(Settings.Default.FmeaID.ToString()), int.Parse(Settings.Default.FMID.ToString()), frmCheckInDocs.name, frmcheckIn.txtComments.Text.ToString(), DateTime.Today.ToShortDateString(), 0);
                                    ocmd.ExecuteNonQuery();
                                    con.CloseConnection();
                                }//For SQL
                                else if (Settings.Default.Database == "SqlDB")
                                {
                                    SqlCommand ocmd = sqlcon.insertFMAttach(int.Parse(Settings.Default.FmeaID.ToString()), int.Parse(Settings.Default.FMID.ToString()), frmCheckInDocs.name, frmcheckIn.txtComments.Text.ToString(), DateTime.Today.ToShortDateString(), 0);
                                    ocmd.ExecuteNonQuery();
                                    sqlcon.CloseConnection();                                    
                                }
                            }
                            FillFMAttach();
                        }
                    }
                }
            }
            catch (Exception)
            {
                removemasterentry();
                MessageBox.Show("Folder not found. Please verify the path '" + Settings.Default.FmeaAttachUploadPath.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btn_viewattach_Click(object sender, EventArgs e)
        {
            try
            {
                setPathValues();
                if (Settings.Default.FMAttachUploadPath.ToString() == "\\")
                {
                    MessageBox.Show("Please set the path to upload Failure Mode attachment documents.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    frmAdminSettings frmadmin = new frmAdminSettings(IscloudLogin);
                    frmadmin.MdiParent = Form.ActiveForm;
                    frmadmin.Show();
                    frmadmin.BringToFront();
                    frmadmin.Dock = DockStyle.Fill;
                    frmadmin.tcAdminSettings.SelectedIndex = 2;
                }
                else
                {
                    if (lvFMAttach.SelectedItems.Count <= 0)
                    {
                        MessageBox.Show("Please select a file to view.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        string fpath = lvFMAttach.SelectedItems[0].Text;
                        if (!System.IO.File.Exists(Settings.Default.FMAttachUploadPath + fpath))
                            MessageBox.Show("File not found.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        else if (Environment.OSVersion.Platform == PlatformID.Unix)   // Mono does not hand a document to the desktop's opener
                            System.Diagnostics.Process.Start("xdg-open", "\"" + (Settings.Default.FMAttachUploadPath + fpath).Replace('\\', '/') + "\"");
                        else
                            System.Diagnostics.Process.Start(Settings.Default.FMAttachUploadPath + fpath);
                    }
                }
            }
            catch (Exception)
            {
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btn_deleteattach_Click(object sender, EventArgs e)
        {
            try
            {
                setPathValues();
                if (Settings.Default.FMAttachUploadPath.ToString() == "\\")
                {
                    MessageBox.Show("Please set the path to upload Failure Mode attachment documents.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    frmAdminSettings frmadmin = new frmAdminSettings(IscloudLogin);
                    frmadmin.MdiParent = Form.ActiveForm;
                    frmadmin.Show();
                    frmadmin.BringToFront();
                    frmadmin.Dock = DockStyle.Fill;
                    frmadmin.tcAdminSettings.SelectedIndex = 2;
                }
                else
                {
                    if (lvFMAttach.SelectedItems.Count <= 0)
                    {
                        MessageBox.Show("Please select a file to delete.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        DialogResult R = DialogResult.None;
                        R = MessageBox.Show("Are you sure you want to delete this Attachment?", "FMEA Executive", MessageBoxButtons.YesNo);
                        if (R == DialogResult.Yes)
                        {
                            string fpath = lvFMAttach.SelectedItems[0].Text;                           

                            if (Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand olecmd = con.deleteFMAttach(int.Parse(Settings.Default.FmeaID.ToString()), int.Parse(Settings.Default.FMID.ToString()), fpath);
                                olecmd.ExecuteNonQuery();
                                con.CloseConnection();
                            }//For SQL
                            else if (Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand olecmd = sqlcon.deleteFMAttach(int.Parse(Settings.Default.FmeaID.ToString()), int.Parse(Settings.Default.FMID.ToString()), fpath);
                                olecmd.ExecuteNonQuery();
                                sqlcon.CloseConnection();                                
                            }

                            FillFMAttach();
                            System.IO.File.Delete(Settings.Default.FMAttachUploadPath + fpath);
                        }

                    }
                }

            }
            catch (Exception)
            {
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}//End of namespace FMEAWindows

using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    partial class frmHomePage
    {
        private void btn_PFMEAFTAfindnow_Click(object sender, EventArgs e)
        {
            int cnt = 0;
            int userstamp = 0;
            int b_move_ToolStrip = 1;

            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader feb_rdr = con.Read_AllFEB(b_move_ToolStrip);
                dgv_PFMEAFTA.Rows.Clear();
                while (feb_rdr.Read())
                {
                    if (feb_rdr["Name"].ToString().Contains(txt_PFMEAFTAsearch.Text))
                    {
                        dgv_PFMEAFTA.Rows.Add();
                        dgv_PFMEAFTA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(feb_rdr["Name"].ToString());
                        userstamp = Convert.ToInt32(feb_rdr["UserID"].ToString());
                        dgv_PFMEAFTA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userstamp));
                        cnt++;
                    }
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader feb_rdr = sqlcon.Read_AllFEB(b_move_ToolStrip);
                DataTable feb_dt = new DataTable();
                feb_dt.Load(feb_rdr);
                dgv_PFMEAFTA.Rows.Clear();
                foreach (DataRow dr in feb_dt.Rows)
                {
                    if (dr["Name"].ToString().Contains(txt_PFMEAFTAsearch.Text))
                    {
                        dgv_PFMEAFTA.Rows.Add();
                        dgv_PFMEAFTA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                        userstamp = Convert.ToInt32(dr["UserID"].ToString());
                        dgv_PFMEAFTA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userstamp));
                        cnt++;
                    }
                }
                feb_rdr.Close();
            }
        }
        private void btn_PFMEAFTAshowall_Click(object sender, EventArgs e)
        {
            txt_PFMEAFTAsearch.Text = "";
            int cnt = 0;
            int userstamp = 0;
            int b_move_ToolStrip = 1;

            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader feb_rdr = con.Read_AllFEB(b_move_ToolStrip);
                dgv_PFMEAFTA.Rows.Clear();
                while (feb_rdr.Read())
                {
                    dgv_PFMEAFTA.Rows.Add();
                    dgv_PFMEAFTA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(feb_rdr["Name"].ToString());
                    userstamp = Convert.ToInt32(feb_rdr["UserID"].ToString());
                    dgv_PFMEAFTA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userstamp));
                    cnt++;
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader feb_rdr = sqlcon.Read_AllFEB(b_move_ToolStrip);
                DataTable feb_dt = new DataTable();
                feb_dt.Load(feb_rdr);
                dgv_PFMEAFTA.Rows.Clear();
                foreach (DataRow dr in feb_dt.Rows)
                {
                    dgv_PFMEAFTA.Rows.Add();
                    dgv_PFMEAFTA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                    userstamp = Convert.ToInt32(dr["UserID"].ToString());
                    dgv_PFMEAFTA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userstamp));
                    cnt++;
                }
                feb_rdr.Close();
            }
        }
        private void txt_PFMEAFTAsearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btn_PFMEAFTAfindnow_Click(sender, e);
                e.Handled = true;
            }
        }
        private void btn_NewETAP_Click(object sender, EventArgs e)
        {
            Settings.Default.cnt = 2;
            frmETA newForm = new frmETA(this.IscloudLogin);
            newForm.MdiParent = ActiveForm;
            newForm.Show();
        }
        private void btn_OpenETAP_Click(object sender, EventArgs e)
        {
            if (dgv_PFMEAETA.Rows.Count > 0)
            {
                Settings.Default.cnt = 1;
                frmETA newForm = new frmETA(this.IscloudLogin);
                frmETA.ETAName = dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString();
                int id = 2;
                if (Settings.Default.Database == "AccessDB")
                    newForm.Tag = con.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), id);
                else if (Settings.Default.Database == "SqlDB")
                    newForm.Tag = sqlcon.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), id);

                foreach (Form childForm in MdiParent.MdiChildren)
                {
                    if (childForm.Name == "frmETA")
                    {
                        if (childForm.Tag != null)
                        {
                            if (Convert.ToInt32(newForm.Tag.ToString()) == Convert.ToInt32(childForm.Tag.ToString()))
                            {
                                childForm.WindowState = FormWindowState.Maximized;
                                return;
                            }
                        }
                    }
                }
                MDIFmea.openfileflag = true;
                newForm.MdiParent = ActiveForm;
                newForm.Show();
            }
        }
        private void btn_DeletePFMEAETA_Click(object sender, EventArgs e)
        {
            if (dgv_PFMEAETA.Rows.Count > 0)
            {
                int FTAid = 0;
                int tabid = 0;
                if (Settings.Default.Database == "AccessDB")
                {
                    FTAid = con.getFEBID(ReplaceSingleQuotes_Underscore(dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), 2);
                    tabid = con.getFEBLinkage(FTAid);
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    FTAid = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), 2);
                    tabid = sqlcon.getFEBLinkage(FTAid);
                }
                int confirmation = 0;
                int linkage = 0;
                int feb_id = 2; //1==pfmea_FTA, 2==pfmea_ETA, 3==dfmea_FTA, 4==dfmea_ETA
                int cnt = 0;
                int userstamp;
                if (Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader feb_rdr = con.Read_FEBData(ReplaceSingleQuotes_Underscore(dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), 2);
                    if (feb_rdr.Read())
                    {
                        int privilege = -1;
                        int userid = 0;
                        privilege = Convert.ToInt32(feb_rdr["Priviledge"].ToString());
                        userid = Convert.ToInt32(feb_rdr["UserID"].ToString());
                        if (privilege == 0)
                        {
                            if (userid != Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader feb_rdr = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString()), 2);
                    if (feb_rdr.Read())
                    {
                        int privilege = -1;
                        int userid = 0;
                        privilege = Convert.ToInt32(feb_rdr["Priviledge"].ToString());
                        userid = Convert.ToInt32(feb_rdr["UserID"].ToString());
                        if (privilege == 0)
                        {
                            if (userid != Settings.Default.UserID)
                            {
                                MessageBox.Show("You do not have suffient privileges to delete '" + dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    feb_rdr.Close();
                }
                if (tabid > 0)
                {
                    linkage = 1;
                    switch (MessageBox.Show("Warning this '" + dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString() + "' is linked to FMEAs\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            confirmation = 1;
                            break;
                        case DialogResult.No:
                            confirmation = 0;
                            break;
                    }
                }
                if (confirmation == 1)
                {
                    if (Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand deletelnkge = con.deleteFEB_Linkage(FTAid);
                        deletelnkge.ExecuteNonQuery();
                        con.CloseConnection();
                        OleDbCommand deletebc = con.deleteMasterFEB(FTAid);
                        deletebc.ExecuteNonQuery();
                        con.CloseConnection();

                        dgv_PFMEAETA.Rows.RemoveAt(dgv_PFMEAETA.CurrentRow.Index);

                        cnt = 0;
                        OleDbDataReader feb_rdr = con.Read_AllFEB(feb_id);
                        dgv_DFMEAETA.Rows.Clear();
                        while (feb_rdr.Read())
                        {
                            dgv_DFMEAETA.Rows.Add();
                            dgv_DFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(feb_rdr["Name"].ToString());
                            userstamp = Convert.ToInt32(feb_rdr["UserID"].ToString());
                            dgv_DFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userstamp));
                            cnt++;
                        }
                        feb_rdr.Close();
                        con.CloseConnection();

                        cnt = 0;
                        OleDbDataReader feb1_rdr = con.Read_AllFEB(feb_id);
                        dgv_PFMEAETA.Rows.Clear();
                        while (feb1_rdr.Read())
                        {
                            dgv_PFMEAETA.Rows.Add();
                            dgv_PFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(feb1_rdr["Name"].ToString());
                            userstamp = Convert.ToInt32(feb1_rdr["UserID"].ToString());
                            dgv_PFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userstamp));
                            cnt++;
                        }
                        feb1_rdr.Close();
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand deletelnkge = sqlcon.deleteFEB_Linkage(FTAid);
                        deletelnkge.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        SqlCommand deletebc = sqlcon.deleteMasterFEB(FTAid);
                        deletebc.ExecuteNonQuery();
                        sqlcon.CloseConnection();

                        dgv_PFMEAETA.Rows.RemoveAt(dgv_PFMEAETA.CurrentRow.Index);

                        cnt = 0;
                        SqlDataReader feb_rdr = sqlcon.Read_AllFEB(feb_id);
                        DataTable feb_dt = new DataTable();
                        feb_dt.Load(feb_rdr);
                        dgv_DFMEAETA.Rows.Clear();
                        foreach (DataRow dr in feb_dt.Rows)
                        {
                            dgv_DFMEAETA.Rows.Add();
                            dgv_DFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                            userstamp = Convert.ToInt32(dr["UserID"].ToString());
                            dgv_DFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userstamp));
                            cnt++;
                        }
                        feb_rdr.Close();
                        sqlcon.CloseConnection();

                        cnt = 0;
                        SqlDataReader feb1_rdr = sqlcon.Read_AllFEB(feb_id);
                        DataTable feb1_dt = new DataTable();
                        feb1_dt.Load(feb1_rdr);
                        dgv_PFMEAETA.Rows.Clear();
                        foreach (DataRow dr in feb1_dt.Rows)
                        {
                            dgv_PFMEAETA.Rows.Add();
                            dgv_PFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                            userstamp = Convert.ToInt32(dr["UserID"].ToString());
                            dgv_PFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userstamp));
                            cnt++;
                        }
                        feb1_rdr.Close();
                        sqlcon.CloseConnection();
                    }
                }
                if (linkage == 0)
                {
                    switch (MessageBox.Show("Are you sure you want to delete '" + dgv_PFMEAETA.SelectedRows[0].Cells["toolname"].Value.ToString() + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            if (Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand deletebc = con.deleteMasterFEB(FTAid);
                                deletebc.ExecuteNonQuery();
                                con.CloseConnection();

                                dgv_PFMEAETA.Rows.RemoveAt(dgv_PFMEAETA.CurrentRow.Index);

                                cnt = 0;
                                OleDbDataReader feb_rdr = con.Read_AllFEB(feb_id);
                                dgv_DFMEAETA.Rows.Clear();
                                while (feb_rdr.Read())
                                {
                                    dgv_DFMEAETA.Rows.Add();
                                    dgv_DFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(feb_rdr["Name"].ToString());
                                    userstamp = Convert.ToInt32(feb_rdr["UserID"].ToString());
                                    dgv_DFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userstamp));
                                    cnt++;
                                }
                                con.CloseConnection();

                                cnt = 0;
                                OleDbDataReader feb1_rdr = con.Read_AllFEB(feb_id);
                                dgv_PFMEAETA.Rows.Clear();
                                while (feb1_rdr.Read())
                                {
                                    dgv_PFMEAETA.Rows.Add();
                                    dgv_PFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(feb1_rdr["Name"].ToString());
                                    userstamp = Convert.ToInt32(feb1_rdr["UserID"].ToString());
                                    dgv_PFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userstamp));
                                    cnt++;
                                }
                                con.CloseConnection();
                            }
                            else if (Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand deletebc = sqlcon.deleteMasterFEB(FTAid);
                                deletebc.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                dgv_PFMEAETA.Rows.RemoveAt(dgv_PFMEAETA.CurrentRow.Index);

                                cnt = 0;
                                SqlDataReader feb_rdr = sqlcon.Read_AllFEB(feb_id);
                                DataTable feb_dt = new DataTable();
                                feb_dt.Load(feb_rdr);
                                dgv_DFMEAETA.Rows.Clear();
                                foreach (DataRow dr in feb_dt.Rows)
                                {
                                    dgv_DFMEAETA.Rows.Add();
                                    dgv_DFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                                    userstamp = Convert.ToInt32(dr["UserID"].ToString());
                                    dgv_DFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userstamp));
                                    cnt++;
                                }
                                feb_rdr.Close();
                                sqlcon.CloseConnection();

                                cnt = 0;
                                SqlDataReader feb1_rdr = sqlcon.Read_AllFEB(feb_id);
                                DataTable feb1_dt = new DataTable();
                                feb1_dt.Load(feb1_rdr);
                                dgv_PFMEAETA.Rows.Clear();
                                foreach (DataRow dr in feb1_dt.Rows)
                                {
                                    dgv_PFMEAETA.Rows.Add();
                                    dgv_PFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                                    userstamp = Convert.ToInt32(dr["UserID"].ToString());
                                    dgv_PFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userstamp));
                                    cnt++;
                                }
                                feb1_rdr.Close();
                                sqlcon.CloseConnection();
                            }
                            break;
                        case DialogResult.No:
                            break;
                    }
                }
            }
        }
        private void btn_PFMEAETAfindnow_Click(object sender, EventArgs e)
        {
            int cnt = 0;
            int userstamp = 0;
            int b_move_ToolStrip = 2;

            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader feb_rdr = con.Read_AllFEB(b_move_ToolStrip);
                dgv_PFMEAETA.Rows.Clear();
                while (feb_rdr.Read())
                {
                    if (feb_rdr["Name"].ToString().Contains(txt_PFMEAETAsearch.Text))
                    {
                        dgv_PFMEAETA.Rows.Add();
                        dgv_PFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(feb_rdr["Name"].ToString());
                        userstamp = Convert.ToInt32(feb_rdr["UserID"].ToString());
                        dgv_PFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userstamp));
                        cnt++;
                    }
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader feb_rdr = sqlcon.Read_AllFEB(b_move_ToolStrip);
                DataTable feb_dt = new DataTable();
                feb_dt.Load(feb_rdr);
                dgv_PFMEAETA.Rows.Clear();
                foreach (DataRow dr in feb_dt.Rows)
                {
                    if (dr["Name"].ToString().Contains(txt_PFMEAETAsearch.Text))
                    {
                        dgv_PFMEAETA.Rows.Add();
                        dgv_PFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                        userstamp = Convert.ToInt32(dr["UserID"].ToString());
                        dgv_PFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userstamp));
                        cnt++;
                    }
                }
                feb_rdr.Close();
            }
        }
        private void btn_PFMEAETAshowall_Click(object sender, EventArgs e)
        {
            txt_PFMEAETAsearch.Text = "";
            int cnt = 0;
            int userstamp = 0;
            int b_move_ToolStrip = 2;

            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader feb_rdr = con.Read_AllFEB(b_move_ToolStrip);
                dgv_PFMEAETA.Rows.Clear();
                while (feb_rdr.Read())
                {
                    dgv_PFMEAETA.Rows.Add();
                    dgv_PFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(feb_rdr["Name"].ToString());
                    userstamp = Convert.ToInt32(feb_rdr["UserID"].ToString());
                    dgv_PFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userstamp));
                    cnt++;
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader feb_rdr = sqlcon.Read_AllFEB(b_move_ToolStrip);
                DataTable feb_dt = new DataTable();
                feb_dt.Load(feb_rdr);
                dgv_PFMEAETA.Rows.Clear();
                foreach (DataRow dr in feb_dt.Rows)
                {
                    dgv_PFMEAETA.Rows.Add();
                    dgv_PFMEAETA.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                    userstamp = Convert.ToInt32(dr["UserID"].ToString());
                    dgv_PFMEAETA.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userstamp));
                    cnt++;
                }
                feb_rdr.Close();
            }
        }
        private void txt_PFMEAETAsearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btn_PFMEAETAfindnow_Click(sender, e);
                e.Handled = true;
            }
        }
        private void dgvFMEA_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1)
                rbtn_openeditfmea_Click(sender, e);
        }
        private void dgv_DFMEApdiag_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    Settings.Default.cnt = 1;
                    frmPDiagram newForm = new frmPDiagram(this.IscloudLogin);
                    frmPDiagram.pdiagramname = dgv_DFMEApdiag.Rows[e.RowIndex].Cells["toolname"].Value.ToString();
                    if (Settings.Default.Database == "AccessDB")
                        newForm.Tag = con.getPID(ReplaceSingleQuotes_Underscore(dgv_DFMEApdiag.Rows[e.RowIndex].Cells["toolname"].Value.ToString()));
                    else if (Settings.Default.Database == "SqlDB")
                        newForm.Tag = sqlcon.getPID(ReplaceSingleQuotes_Underscore(dgv_DFMEApdiag.Rows[e.RowIndex].Cells["toolname"].Value.ToString()));
                    foreach (Form childForm in MdiParent.MdiChildren)
                    {
                        if (childForm.Name == "frmPDiagram" && childForm.Tag != null)
                        {
                            if (Convert.ToInt32(newForm.Tag.ToString()) == Convert.ToInt32(childForm.Tag.ToString()))
                            {
                                childForm.WindowState = FormWindowState.Maximized;
                                return;
                            }
                        }
                    }
                    newForm.MdiParent = ActiveForm;
                    newForm.Show();
                }
            }
            catch (Exception ex_dfmeapdiagnxt)
            {
                MessageBox.Show(ex_dfmeapdiagnxt.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void dgv_DFMEAFTA_CellDoubleClick_1(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    Settings.Default.cnt = 1;
                    frmFTA newForm = new frmFTA(this.IscloudLogin);
                    frmFTA.FTAName = dgv_DFMEAFTA.Rows[e.RowIndex].Cells["toolname"].Value.ToString();
                    int id = 1;
                    //This is to be set as a tag to the form as this represents the unique id of the opened file.
                    if (Settings.Default.Database == "AccessDB")
                        newForm.Tag = con.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEAFTA.Rows[e.RowIndex].Cells["toolname"].Value.ToString()), id);
                    else if (Settings.Default.Database == "SqlDB")
                        newForm.Tag = sqlcon.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEAFTA.Rows[e.RowIndex].Cells["toolname"].Value.ToString()), id);
                    newForm.MdiParent = ActiveForm;
                    newForm.Show();
                    MDIFmea.openfileflag = true;
                }
            }
            catch (Exception ex_dfmeftanxt)
            {
                MessageBox.Show(ex_dfmeftanxt.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void dgv_DFMEAETA_CellDoubleClick_1(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    Settings.Default.cnt = 1;
                    frmETA newForm = new frmETA(this.IscloudLogin);
                    frmETA.ETAName = dgv_DFMEAETA.Rows[e.RowIndex].Cells["toolname"].Value.ToString();
                    int id = 2;
                    if (Settings.Default.Database == "AccessDB")
                        newForm.Tag = con.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEAETA.Rows[e.RowIndex].Cells["toolname"].Value.ToString()), id);
                    else if (Settings.Default.Database == "SqlDB")
                        newForm.Tag = sqlcon.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEAETA.Rows[e.RowIndex].Cells["toolname"].Value.ToString()), id);
                    foreach (Form childForm in MdiParent.MdiChildren)
                    {
                        if (childForm.Name == "frmETA" && childForm.Tag != null)
                        {
                            if (Convert.ToInt32(newForm.Tag.ToString()) == Convert.ToInt32(childForm.Tag.ToString()))
                            {
                                childForm.WindowState = FormWindowState.Maximized;
                                return;
                            }
                        }
                    }
                    newForm.MdiParent = ActiveForm;
                    newForm.Show();
                    MDIFmea.openfileflag = true;
                }
            }
            catch (Exception ex_dfmeanxt)
            {
                MessageBox.Show(ex_dfmeanxt.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void dgv_PFMEApfc_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    Settings.Default.cnt = 1;
                    frmPFC newForm = new frmPFC(this.IscloudLogin);
                    frmPFC.PFC_name = dgv_PFMEApfc.Rows[e.RowIndex].Cells["toolname"].Value.ToString();
                    if (Settings.Default.Database == "AccessDB")
                        newForm.Tag = con.getPFID(ReplaceSingleQuotes_Underscore(ReplaceSingleQuotes_Underscore(dgv_PFMEApfc.Rows[e.RowIndex].Cells["toolname"].Value.ToString())));
                    else if (Settings.Default.Database == "SqlDB")
                        newForm.Tag = sqlcon.getPFID(ReplaceSingleQuotes_Underscore(ReplaceSingleQuotes_Underscore(dgv_PFMEApfc.Rows[e.RowIndex].Cells["toolname"].Value.ToString())));
                    foreach (Form childForm in MdiParent.MdiChildren)
                    {
                        if (childForm.Name == "frmPFC" && childForm.Tag != null)
                        {
                            if (Convert.ToInt32(newForm.Tag.ToString()) == Convert.ToInt32(childForm.Tag.ToString()))
                            {
                                childForm.WindowState = FormWindowState.Maximized;
                                return;
                            }
                        }
                    }
                    newForm.MdiParent = ActiveForm;
                    newForm.Show();
                }
            }
            catch (Exception ex_dfmeapfcnxt)
            {
                MessageBox.Show(ex_dfmeapfcnxt.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Event handlers for three list panels on the home page (DFMEAETA, PFMEAPFC and PFMEACP) that fill
 * grids from the database, filter them by name, open editor windows and delete process flow
 * charts. Each handler checks Properties.Settings.Default.Database and sends its work either to
 * the OleDb helper `con` (when "AccessDB") or to the SQL helper `sqlcon` (when "SqlDB"); for any
 * other value nothing is read or written. Grid filling always follows the same order: clear the
 * grid, read the rows, then add one grid row per matching record and fill it through the counter
 * index. Names read from the database are shown through ReplaceUnderscore_SingleQuotes. Names
 * taken from the grid are passed through ReplaceSingleQuotes_Underscore before they are used as
 * database keys.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace FMEAWindows
    {
    public partial class frmHomePage : System.Windows.Forms.Form
    {
        //
        //DFMEAETA BEGIN
        //
        void btn_DFMEAETAfindnow_Click(object sender, EventArgs e)
            {            
            	// Rebuilds dgv_DFMEAETA with only the records whose Name contains the search text.
            	// `i` is the index of the grid row just added: the grid is cleared first, and each
            	// Rows.Add() appends one row, so Rows[i] is always the new row.
            	int i = 0;
                int cc = 2;
                int UID = 0;
                // The Database setting picks the data helper; the two branches fill the same two
                // cells the same way.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader odr = con.Read_AllFEB(cc);
                    dgv_DFMEAETA.Rows.Clear();
                    while (odr.Read())
                    {
                        // string.Contains is an ordinal, case-sensitive match, so "Pump" does not
                        // match "pump". An empty search box matches every record.
                        if (odr["Name"].ToString().Contains(txt_DFMEAETAsearch.Text))
                        {
                            dgv_DFMEAETA.Rows.Add();
                            dgv_DFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(odr["Name"].ToString());
                            // UserID is read as text and converted, so an empty or non-numeric
                            // value makes Convert.ToInt32 throw a FormatException.
                            UID = Convert.ToInt32(odr["UserID"].ToString());
                            // Each shown row costs one more call to readDisplayName to turn the
                            // stored user id into a display name.
                            dgv_DFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(UID));                            
                            i++;
                        }
                    }                    
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader sqldr = sqlcon.Read_AllFEB(cc);
                    // Loading the whole result into a DataTable reads the SqlDataReader to the end
                    // before any readDisplayName call is made, so the per-row name lookups never
                    // run while this reader is still being read.
                    DataTable dt = new DataTable();
                    dt.Load(sqldr);
                    dgv_DFMEAETA.Rows.Clear();
                    foreach (DataRow dr in dt.Rows)
                        {
                        if (dr["Name"].ToString().Contains(txt_DFMEAETAsearch.Text))
                        {
                            dgv_DFMEAETA.Rows.Add();
                            dgv_DFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                            UID = Convert.ToInt32(dr["UserID"].ToString());
                            dgv_DFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(UID));                            
                            i++;
                        }
                    }
                    // Only the SQL reader is closed here, after the DataTable has already taken
                    // all of its rows.
                    sqldr.Close();
                }
            }
        void btn_DFMEAETAshowall_Click(object sender, EventArgs e)
            {
                // Clearing the search box first keeps the box matching the unfiltered list this
                // handler builds. The body is otherwise the find handler without the Contains
                // test.
                txt_DFMEAETAsearch.Text = "";
                int i = 0;
                int cc = 2;
                int UID = 0;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader odr = con.Read_AllFEB(cc);
                    dgv_DFMEAETA.Rows.Clear();
                    while (odr.Read())
                    {
                        dgv_DFMEAETA.Rows.Add();
                        dgv_DFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(odr["Name"].ToString());
                        UID = Convert.ToInt32(odr["UserID"].ToString());
                        dgv_DFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(UID));
                        i++;
                    }                    
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader sqldr = sqlcon.Read_AllFEB(cc);
                    DataTable dt = new DataTable();
                    dt.Load(sqldr);
                    dgv_DFMEAETA.Rows.Clear();
                    foreach (DataRow dr in dt.Rows)
                    {
                        dgv_DFMEAETA.Rows.Add();
                        dgv_DFMEAETA.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                        UID = Convert.ToInt32(dr["UserID"].ToString());
                        dgv_DFMEAETA.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(UID));
                        i++;
                    }
                    sqldr.Close();
                }
             }

        void txt_DFMEAETAsearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyChar 13 is the carriage return sent by the Enter key, so pressing Enter in the
            // search box runs the same filter as the Find Now button.
            if (e.KeyChar == 13)
            {
                btn_DFMEAETAfindnow_Click(sender, e);
                // Marking the key as handled stops the textbox from processing the Enter key
                // further.
                e.Handled = true;
            }
        }
        //
        //DFMEAETA END
        //
        //
        //PFMEAPFC BEGIN
        //
        void btn_NewPFC_Click(object sender, EventArgs e)
            {
                // cnt is set to 2 for a new chart and to 1 in btn_OpenPFC_Click. It is always
                // written before the frmPFC instance is created, so the form sees the value for
                // this action.
                Properties.Settings.Default.cnt = 2;
                frmPFC objFrmPFC;
                objFrmPFC = new frmPFC(IscloudLogin);
                // The new window is attached to whichever form is active at the moment of the
                // click as its MDI parent.
                objFrmPFC.MdiParent = Form.ActiveForm;
                objFrmPFC.Show();
            }
        void btn_OpenPFC_Click(object sender, EventArgs e)
            {
                // An empty grid does nothing. Otherwise the first selected row picks the chart to
                // open.
                if (dgv_PFMEApfc.Rows.Count > 0)                
                {                                        
                    // cnt = 1 marks this as the open path, in contrast to the 2 used by
                    // btn_NewPFC_Click.
                    Properties.Settings.Default.cnt = 1;
                    frmPFC objFrmPFC;
                    objFrmPFC = new frmPFC(IscloudLogin);
                    // PFC_name is set on the frmPFC type itself, not on this instance, and it is
                    // set before the duplicate search. So it is updated even when an already open
                    // window is reused below.
                    frmPFC.PFC_name = dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString();
                    // The window's Tag holds the chart id from getPFID. The duplicate search
                    // compares windows by this id.
                    if (Properties.Settings.Default.Database == "AccessDB")
                        objFrmPFC.Tag = con.getPFID(ReplaceSingleQuotes_Underscore(dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString()));
                    else if (Properties.Settings.Default.Database == "SqlDB")
                        objFrmPFC.Tag = sqlcon.getPFID(ReplaceSingleQuotes_Underscore(dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString()));
                    // The duplicate search looks at the main window's children; the new window
                    // takes Form.ActiveForm as its MDI parent.
                    Form[] forms = MdiParent.MdiChildren;
                    // Only frmPFC windows with a Tag are compared. Both Tags are converted to int,
                    // so ids 7 and "7" count as the same chart.
                    foreach (Form myForm in forms)
                    {
                        if (myForm.Name == "frmPFC")
                        {
                            if (myForm.Tag != null)
                            {
                                if (Convert.ToInt32(objFrmPFC.Tag.ToString()) == Convert.ToInt32(myForm.Tag.ToString()))
                                {
                                    // A window for this chart is already open, so it is maximized
                                    // and the handler returns. The new frmPFC instance is never
                                    // shown.
                                    myForm.WindowState = FormWindowState.Maximized;
                                    return;
                                }
                            }
                        }
                    }
                    // Reached only when no open frmPFC window has the same id.
                    objFrmPFC.MdiParent = Form.ActiveForm;
                    objFrmPFC.Show();                    
                 }
            }
        void btn_DeletePFMEAPFC_Click(object sender, EventArgs e)
            {
                // Deletes the selected chart after an ownership check and one confirmation. Which
                // confirmation is shown, and which delete calls run, depend on the linkage count
                // `I`.
                if (dgv_PFMEApfc.Rows.Count > 0)
            {
                    int PFID = 0;
                    int I = 0;
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        PFID = con.getPFID(ReplaceSingleQuotes_Underscore(dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString()));
                        // `I` is the count returned by getPFCLinkage for this chart id. Any value
                        // above 0 switches to the linked-chart warning further down.
                        I = con.getPFCLinkage(PFID);
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        PFID = sqlcon.getPFID(ReplaceSingleQuotes_Underscore(dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString()));
                        I = sqlcon.getPFCLinkage(PFID);
                    }
                // CC = 1 means the user confirmed deleting a linked chart. w = 1 means the linked
                // warning was shown, so the plain confirmation must be skipped. r is the grid row
                // index used during the reload.
                int CC = 0;
                    int w = 0;
                    int r = 0;
                    int UID = 0;
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Ownership check: the master record of the selected chart is read, and
                        // only its creator (UserID equal to the logged-in Settings UserID) may
                        // delete it. If no master record is found, the check is skipped and
                        // deletion continues.
                        OleDbDataReader odr = con.Read_PFCMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString()));
                        if(odr.Read())
                        {
                            int priv = -1;
                            int UIDm = 0;
                            priv = Convert.ToInt32(odr["Priviledge"].ToString());
                            UIDm = Convert.ToInt32(odr["UserID"].ToString());
                            // For example, a chart stored with UserID 4 while Settings.UserID is 9
                            // shows the warning and returns before anything is deleted.
                            if(UIDm != Properties.Settings.Default.UserID)
                        {
                            MessageBox.Show("You do not have suffient privileges to delete '" + dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        }
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // SQL version of the same ownership check. The return inside it leaves
                        // before sqldr.Close() is reached.
                        SqlDataReader sqldr = sqlcon.Read_PFCMaster(ReplaceSingleQuotes_Underscore(dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString()));
                        if(sqldr.Read())
                        {
                            int priv = -1;
                            int UIDs = 0;
                            priv = Convert.ToInt32(sqldr["Priviledge"].ToString());
                            UIDs = Convert.ToInt32(sqldr["UserID"].ToString());
                            if(UIDs != Properties.Settings.Default.UserID)
                            {
                            MessageBox.Show("You do not have suffient privileges to delete '" + dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        }
                        sqldr.Close();
                    }
                    // Linked case, for example I = 3: w becomes 1 and the Yes/No warning sets CC
                    // to 1 or 0. Answering No leaves CC at 0 and w at 1, so neither delete path
                    // below runs.
                    if (I > 0)
                    {
                    w = 1;
                        switch (MessageBox.Show("Warning this '" + dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString() + "' is linked to FMEAs\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            case DialogResult.Yes:
                            CC = 1;
                            break;
                            case DialogResult.No:
                            CC = 0;
                            break;
                        }
                    }                   

                    // Linked-chart deletion runs three deletes in order: deletePFC, then
                    // deleteDataPFC, then deleteMasterPFC, with the master record last.
                    // CloseConnection is called after each ExecuteNonQuery.
                    if (CC == 1)
                    {
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand dcpfc = con.deletePFC(PFID);
                            dcpfc.ExecuteNonQuery();
                            con.CloseConnection();

                            OleDbCommand ddpfc = con.deleteDataPFC(PFID);
                            ddpfc.ExecuteNonQuery();
                            con.CloseConnection();

                            OleDbCommand dmpfc = con.deleteMasterPFC(PFID);
                            dmpfc.ExecuteNonQuery();
                            con.CloseConnection();

                            // The selected row is removed, but the grid is then cleared and
                            // rebuilt from Read_AllPFCMaster. The list shown therefore comes from
                            // the database after the delete.
                            dgv_PFMEApfc.Rows.RemoveAt(dgv_PFMEApfc.CurrentRow.Index);
                            r = 0;
                            OleDbDataReader odr2 = con.Read_AllPFCMaster();
                            dgv_PFMEApfc.Rows.Clear();
                            while (odr2.Read())
                            {           
                                dgv_PFMEApfc.Rows.Add();
                                dgv_PFMEApfc.Rows[r].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(odr2["PFCName"].ToString());
                                UID = Convert.ToInt32(odr2["UserID"].ToString());
                                dgv_PFMEApfc.Rows[r].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(UID));
                                // Convert.ToDateTime throws on a DBNull PFCDate. The date is shown
                                // in the current culture's short date format.
                                DateTime od = Convert.ToDateTime(odr2["PFCDate"]);                                
                                dgv_PFMEApfc.Rows[r].Cells["keydate"].Value = od.ToShortDateString();
                                r++;
                            }                                        
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            // SQL version of the three-step linked delete, in the same order as
                            // the Access branch.
                            SqlCommand dcpfc = sqlcon.deletePFC(PFID);
                            dcpfc.ExecuteNonQuery();
                            sqlcon.CloseConnection();

                            SqlCommand ddpfc = sqlcon.deleteDataPFC(PFID);
                            ddpfc.ExecuteNonQuery();
                            sqlcon.CloseConnection();

                            SqlCommand dmpfc = sqlcon.deleteMasterPFC(PFID);
                            dmpfc.ExecuteNonQuery();
                            sqlcon.CloseConnection();

                            dgv_PFMEApfc.Rows.RemoveAt(dgv_PFMEApfc.CurrentRow.Index);
                            r = 0;
                            // The full master list is loaded into a DataTable before the per-row
                            // readDisplayName calls, as in the find handlers.
                            SqlDataReader sqldr2 = sqlcon.Read_AllPFCMaster();
                            DataTable dtt = new DataTable();
                            dtt.Load(sqldr2);
                            dgv_PFMEApfc.Rows.Clear();
                            foreach(DataRow ddr in dtt.Rows)
                            {
                                dgv_PFMEApfc.Rows.Add();
                                dgv_PFMEApfc.Rows[r].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(ddr["PFCName"].ToString());
                                UID = Convert.ToInt32(ddr["UserID"].ToString());
                                dgv_PFMEApfc.Rows[r].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(UID));
                                DateTime od = Convert.ToDateTime(ddr["PFCDate"]);
                                dgv_PFMEApfc.Rows[r].Cells["keydate"].Value = od.ToShortDateString();
                                r++;
                            }
                            sqldr2.Close();
                        }
                    }                   
                      
                    if (w == 0)
                    {
                        switch (MessageBox.Show("Are you sure you want to delete '" + dgv_PFMEApfc.SelectedRows[0].Cells["toolname"].Value.ToString() + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            case DialogResult.Yes:
                                // Unlinked deletion runs only deleteDataPFC and then
                                // deleteMasterPFC. It does not call deletePFC, which the linked
                                // path calls first.
                                if (Properties.Settings.Default.Database == "AccessDB")
                                {                                    
                                    	OleDbCommand ddpfc = con.deleteDataPFC(PFID);
                                    	ddpfc.ExecuteNonQuery();
	                                    con.CloseConnection();
	                                    
	                                    OleDbCommand dmpfc = con.deleteMasterPFC(PFID);
				                           dmpfc.ExecuteNonQuery();
	                                    con.CloseConnection();
	
	                                    // As in the linked path, the removed row is superseded by
	                                    // a full reload of the grid from the master table.
	                                    dgv_PFMEApfc.Rows.RemoveAt(dgv_PFMEApfc.CurrentRow.Index);
	                                    r = 0;
	                                    OleDbDataReader odr2 = con.Read_AllPFCMaster();
	                                    dgv_PFMEApfc.Rows.Clear();
	                                    while (odr2.Read())
	                                    {           
	                                        dgv_PFMEApfc.Rows.Add();
	                                        dgv_PFMEApfc.Rows[r].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(odr2["PFCName"].ToString());
	                                        UID = Convert.ToInt32(odr2["UserID"].ToString());
	                                        dgv_PFMEApfc.Rows[r].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(UID));
	                                        DateTime od = Convert.ToDateTime(odr2["PFCDate"]);
	                                        dgv_PFMEApfc.Rows[r].Cells["keydate"].Value = od.ToShortDateString();
	                                        r++;
	                                    }
                                }
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                {                                    
                                	// SQL version of the two-step unlinked delete. The grid reload
                                	// after it follows the same DataTable pattern.
                                	SqlCommand ddpfc = sqlcon.deleteDataPFC(PFID);
                                	ddpfc.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
	                                    
	                                    SqlCommand dmpfc = sqlcon.deleteMasterPFC(PFID);
	                                    dmpfc.ExecuteNonQuery();
	                                    sqlcon.CloseConnection();
	
	                                    dgv_PFMEApfc.Rows.RemoveAt(dgv_PFMEApfc.CurrentRow.Index);
	                                    r = 0;
	                                    SqlDataReader sqldr2 = sqlcon.Read_AllPFCMaster();
	                            DataTable dtt = new DataTable();
	                            dtt.Load(sqldr2);
	                                    dgv_PFMEApfc.Rows.Clear();
	                                    foreach (DataRow ddr in dtt.Rows)
	                                    {           
	                                        dgv_PFMEApfc.Rows.Add();
	                                        dgv_PFMEApfc.Rows[r].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(ddr["PFCName"].ToString());
	                                        UID = Convert.ToInt32(ddr["UserID"].ToString());
	                                        dgv_PFMEApfc.Rows[r].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(UID));
	                                        DateTime od = Convert.ToDateTime(ddr["PFCDate"]);
	                                        dgv_PFMEApfc.Rows[r].Cells["keydate"].Value = od.ToShortDateString();
	                                        r++;
	                                    }
                                        sqldr2.Close();
                                }
                                break;
                                
                            // Choosing No leaves the database and the grid unchanged.
                            case DialogResult.No:

                                break;
                        }
                    }                    
                }
            }
        void btn_PFMEAPFCfindnow_Click(object sender, EventArgs e)
            {                                
                // Here `cc` holds each record's UserID for the display-name lookup, not a query
                // argument as in the DFMEAETA handlers. `i` tracks the row just added.
                int cc = 0;
                int i = 0;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader odr = con.Read_AllPFCMaster();
                    dgv_PFMEApfc.Rows.Clear();
                    while (odr.Read())
                    {
                        // The filter is an ordinal, case-sensitive Contains on the stored PFCName,
                        // tested before the name is converted for display. An empty search box
                        // lists every chart.
                        if (odr["PFCName"].ToString().Contains(txt_PFMEAPFCsearch.Text))
                        {
                            dgv_PFMEApfc.Rows.Add();
                            dgv_PFMEApfc.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(odr["PFCName"].ToString());
                            cc = Convert.ToInt32(odr["UserID"].ToString());
                            dgv_PFMEApfc.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(cc));
                            // Every matching chart needs a PFCDate that Convert.ToDateTime
                            // accepts. A DBNull value throws. The date is shown as a
                            // culture-dependent short date.
                            DateTime dt = Convert.ToDateTime(odr["PFCDate"]);
                            dgv_PFMEApfc.Rows[i].Cells["keydate"].Value = dt.ToShortDateString();
                            i++;
                        }
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The DataTable is filled before readDisplayName is called for each row.
                    SqlDataReader sqldr = sqlcon.Read_AllPFCMaster();
                    DataTable dt = new DataTable();
                    dt.Load(sqldr);
                    dgv_PFMEApfc.Rows.Clear();
                    foreach(DataRow dr in dt.Rows)
                    {
                        if (dr["PFCName"].ToString().Contains(txt_PFMEAPFCsearch.Text))
                        {
                            dgv_PFMEApfc.Rows.Add();
                            dgv_PFMEApfc.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["PFCName"].ToString());
                            cc = Convert.ToInt32(dr["UserID"].ToString());
                            dgv_PFMEApfc.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(cc));
                            DateTime dts = Convert.ToDateTime(dr["PFCDate"]);
                            dgv_PFMEApfc.Rows[i].Cells["keydate"].Value = dts.ToShortDateString();
                            i++;
                        }
                    }
                    sqldr.Close();
                }
            }
        void btn_PFMEAPFCshowall_Click(object sender, EventArgs e)
            {
                // Clearing the search text first keeps the box matching the complete chart list
                // this handler builds.
                txt_PFMEAPFCsearch.Text = "";
                int cc = 0;
                int i = 0;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader odr = con.Read_AllPFCMaster();
                    dgv_PFMEApfc.Rows.Clear();
                    while (odr.Read())
                    {                        
                        dgv_PFMEApfc.Rows.Add();
                        dgv_PFMEApfc.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(odr["PFCName"].ToString());
                        cc = Convert.ToInt32(odr["UserID"].ToString());
                        dgv_PFMEApfc.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(cc));
                        DateTime dt = Convert.ToDateTime(odr["PFCDate"]);
                        dgv_PFMEApfc.Rows[i].Cells["keydate"].Value = dt.ToShortDateString();
                        i++;
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader sqldr = sqlcon.Read_AllPFCMaster();
                    DataTable dt = new DataTable();
                    dt.Load(sqldr);
                    dgv_PFMEApfc.Rows.Clear();
                    foreach (DataRow dr in dt.Rows)
                    {
                        dgv_PFMEApfc.Rows.Add();
                        dgv_PFMEApfc.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["PFCName"].ToString());
                        cc = Convert.ToInt32(dr["UserID"].ToString());
                        dgv_PFMEApfc.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(cc));
                        DateTime dts = Convert.ToDateTime(dr["PFCDate"]);
                        dgv_PFMEApfc.Rows[i].Cells["keydate"].Value = dts.ToShortDateString();
                        i++;
                    }
                    sqldr.Close();
                }
            }
        void txt_PFMEAPFCsearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (carriage return, 13) in the chart search box runs btn_PFMEAPFCfindnow_Click.
            // The key is marked handled so the textbox does not process it further.
            if (e.KeyChar == 13)
            {
                btn_PFMEAPFCfindnow_Click(sender, e);
                e.Handled = true;
            }

        }
        //
        //PFMEAPFC END
        //
        //
        //PFMEACP BEGIN
        //
        void btn_NewCP_Click(object sender, EventArgs e)
        {
            // As for new flow charts, cnt = 2 is set before the control plan form is built, and
            // the form goes under the currently active form.
            Properties.Settings.Default.cnt = 2;
            frmControlPlan objFrmControlPlan;
                objFrmControlPlan = new frmControlPlan(IscloudLogin);
                objFrmControlPlan.MdiParent = Form.ActiveForm;
                objFrmControlPlan.Show();
        }
        void btn_OpenCP_Click(object sender, EventArgs e)
            {
                // An empty control plan grid does nothing. Otherwise the first selected row is
                // opened.
                if (dgv_PFMEAcp.Rows.Count > 0)
                {
                    Properties.Settings.Default.cnt = 1;
                    frmControlPlan objFrmControlPlan;
                    objFrmControlPlan = new frmControlPlan(IscloudLogin);
                    // controlplan_num is set on the frmControlPlan type itself, before the
                    // duplicate search. So it is also set when an existing window is reused.
                    frmControlPlan.controlplan_num = dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString();
                    // The window's Tag holds the id from getCPID. Open control plan windows are
                    // matched on this id.
                    if (Properties.Settings.Default.Database == "AccessDB")
                        objFrmControlPlan.Tag = con.getCPID(ReplaceSingleQuotes_Underscore(dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString()));
                    else if (Properties.Settings.Default.Database == "SqlDB")
                        objFrmControlPlan.Tag = sqlcon.getCPID(ReplaceSingleQuotes_Underscore(dgv_PFMEAcp.SelectedRows[0].Cells["toolname"].Value.ToString()));
                    // The duplicate search runs over the main window's MDI children, while the new
                    // window later takes Form.ActiveForm as its parent.
                    Form[] forms = MdiParent.MdiChildren;
                    foreach (Form myForm in forms)
                    {
                        if (myForm.Name == "frmControlPlan")
                        {
                            if (myForm.Tag != null)
                            {
                                // Both Tags are compared as integers. On a match the open window
                                // is maximized and this handler returns without showing the new
                                // instance.
                                if (Convert.ToInt32(objFrmControlPlan.Tag.ToString()) == Convert.ToInt32(myForm.Tag.ToString()))
                                {
                                    myForm.WindowState = FormWindowState.Maximized;
                                    return;
                                }
                            }
                        }
                    }
                    // Reached only when no open frmControlPlan window carries the same id.
                    objFrmControlPlan.MdiParent = Form.ActiveForm;
                    objFrmControlPlan.Show();
                }
            }        
        //
        //PFMEACP END
        //
    }
}

/*
 * Opens the FMEA picked in the home-page grid in a tree window, after deciding whether this
 * session may edit it or only view it. If a tree window for the same FMEA is already open, that
 * window is restored instead. Otherwise the handler reads the user's privilege level from the
 * database named by the Database setting, using con for Access and sqlcon for SQL Server. For each
 * level it checks the user's FMEA list, the user's role and the rows returned by Read_Alllock.
 * When no lock row carries this FMEA's ID, it writes a lock entry and grants edit. Otherwise it
 * builds a read-only message. The result is left in shared Properties.Settings flags and passed to
 * the new tree window as its message.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{    
    public partial class frmHomePage : Form
    {
        public void rbtn_openeditfmea_Click(object sender, EventArgs e)
        {
            // The check only makes sure something is selected; every ID below is read from
            // CurrentRow, not from SelectedRows. A null cell value throws on ToString, and a
            // non-numeric value makes Convert.ToInt32 throw FormatException.
            if (dgvFMEA.SelectedRows.Count > 0)
            {
                // MSG stays empty if no branch below assigns it: for example when the Database
                // setting is neither expected string, or when the privilege level is not 0, 1 or
                // 2. The tree window then gets an empty message.
                String MSG = "";
               // The FmeaID setting is written before the search for an open window. It therefore
               // changes even when an existing window is restored and the method returns early.
               Properties.Settings.Default.FmeaID = dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString();
                // toolid1 is the selected FMEA's ID. It is compared with each lock row's ToolID
                // and used as the ID of any lock entry written. The later Convert.ToInt32(toolid1)
                // calls receive an int that is already converted, so they return it unchanged.
                int toolid1 = Convert.ToInt32(dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString());

                // Only MDI children of the main window are searched. The match relies on the tree
                // window's Name being "frmFMEATree" and its Tag holding the FMEA ID as text, which
                // is set when the window is created at the end of this method.
                Form[] chldfrm = MdiParent.MdiChildren;
                // The first matching window ends the method. A frmFMEATree child whose Tag is null
                // throws on Tag.ToString(), and a non-numeric Tag throws in Convert.ToInt32.
                foreach (Form child in chldfrm)
                {
                    if (child.Name == "frmFMEATree")
                    {
                        if (Convert.ToInt32(dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString()) == Convert.ToInt32(child.Tag.ToString()))
                        {
                            // Setting WindowState to Normal is all that happens to the existing
                            // window, and a maximized window is also set to Normal. No privilege
                            // check runs and no lock entry is written for this click.
                            child.WindowState = FormWindowState.Normal;
                            return;
                            
                        }
                    }
                }
               

                // ID1 stays 0 for the whole method. It is passed unchanged as the first argument
                // to every Read_Alllock call.
                int ID1 = 0;
                int priviledge = 0;

                // The Database setting is compared exactly with "AccessDB" and "SqlDB". Any other
                // value leaves priviledge at 0. The level-0 block tests the same two strings, so
                // in that case no lock logic runs and MSG stays empty.
                if (Properties.Settings.Default.Database == "AccessDB")
                    priviledge = con.readFmeaPriviledges(Convert.ToInt32(dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString()));
                else if (Properties.Settings.Default.Database == "SqlDB")
                    priviledge = sqlcon.readFmeaPriviledges(Convert.ToInt32(dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString()));

                // Level 0 goes straight to the lock check, without looking at the user's FMEA
                // list. Each level block is a separate if, but priviledge is not changed
                // afterwards, so at most one block runs.
                if (priviledge == 0)
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Two readers over the same call are opened. DR is read once only to see
                        // whether any row exists, and DR1 walks the rows from the start. Reading
                        // DR for the test would use up its first row.
                        OleDbDataReader DR = con.Read_Alllock(ID1, toolid1);
                        OleDbDataReader DR1 = con.Read_Alllock(ID1, toolid1);

                        if (DR.Read())
                        {
                            int flagtool = 0;

                            // Trace with FMEA 12 and rows whose ToolID is 7 then 12: the first row
                            // sets flagtool to 1, then the second matches, resets flagtool to 0
                            // and breaks, giving read-only. With rows 7 and 9, flagtool is still 1
                            // after both, so a lock is written. A lock is written only when no
                            // row's ToolID equals the FMEA ID.
                            while (DR1.Read())
                            {
                                int toolid = Convert.ToInt32(DR1["ToolID"].ToString());
                                DateTime toolDateTime = Convert.ToDateTime(DR1["ToolDateTime"].ToString());
                                int toolUserID = Convert.ToInt32(DR1["ToolUserID"].ToString());

                               
                               
                                // The display name is fetched for every row visited, including
                                // rows that do not match. Each row therefore costs a separate
                                // lookup before the comparison.
                                string userName = ReplaceUnderscore_SingleQuotes(con.readDisplayName(toolUserID));
                                    
                            
                                // ToolUserID is only used for the name in the message and is never
                                // compared with the current UserID. A matching row gives read-only
                                // even when it was written by the current user. The else-if is the
                                // exact complement, so every row sets one of the two outcomes.
                                if (toolid == Convert.ToInt32(toolid1))
                                {
                                    // On the read-only path only chkvieworeditclick is set.
                                    // PriviViewOnly keeps whatever value it already had, unlike
                                    // the edit path, which clears both flags.
                                    Properties.Settings.Default.chkvieworeditclick = true;
                                    MSG = "Read only - FMEA being edited by " + userName.ToString() + " Since " + toolDateTime.ToShortDateString();
                                    flagtool = 0;
                                    break;
                                }
                                else if(toolid!= Convert.ToInt32(toolid1))
                                {
                                    flagtool = 1;
                                }

                                
                            }
                            if (flagtool == 1)
                            {
                                DateTime curdttime = DateTime.Now;
                                string winusername = System.Environment.UserName;
                                // The lock entry records the FMEA ID, a fixed 0, the session
                                // UserID, the current time as DateTime.Now.ToString() and the
                                // Windows user name. The time is written as text in the current
                                // culture. It is read back later with Convert.ToDateTime on a
                                // string, which also uses the current culture, so writer and
                                // reader cultures must agree for it to parse.
                                OleDbCommand cmdToolInsert = con.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                cmdToolInsert.ExecuteNonQuery();
                                Properties.Settings.Default.chkvieworeditclick = false;
                                Properties.Settings.Default.PriviViewOnly = false;
                                MSG = "You have an Edit Privilege to this FMEA.";
                            }
                        }
                        else
                        {
                            // No lock rows at all is handled the same way as rows that all failed
                            // to match: a lock entry is written and edit is granted.
                            DateTime curdttime = DateTime.Now;
                            string winusername = System.Environment.UserName;
                            OleDbCommand cmdToolInsert = con.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                            cmdToolInsert.ExecuteNonQuery();
                            Properties.Settings.Default.chkvieworeditclick = false;
                            Properties.Settings.Default.PriviViewOnly = false;
                            MSG = "You have an Edit Privilege to this FMEA.";
                        }
                        con.CloseConnection();

                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")                    
                    {
                        // The SQL path loads the single reader into a DataTable. That lets one
                        // query be both counted and walked, which replaces the two-reader pattern
                        // of the Access path. Load reads the reader to its end.
                        SqlDataReader DR = sqlcon.Read_Alllock(ID1, toolid1);
                        DataTable dt = new DataTable();
                        dt.Load(DR);
                        if (dt.Rows.Count > 0)
                        {
                            int flagtool = 0;

                            // The loop keeps the same rules as the Access path: a row whose ToolID
                            // equals the FMEA ID stops the walk with read-only. Otherwise flagtool
                            // ends at 1 and a lock is written.
                            foreach (DataRow row in dt.Rows)
                            {
                                int toolid = Convert.ToInt32(row["ToolID"].ToString());
                                DateTime toolDateTime = Convert.ToDateTime(row["ToolDateTime"].ToString());
                                int toolUserID = Convert.ToInt32(row["ToolUserID"].ToString());



                                string userName = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(toolUserID));



                                if (toolid == Convert.ToInt32(toolid1))
                                {
                                    Properties.Settings.Default.chkvieworeditclick = true;
                                    MSG = "Read only - FMEA being edited by " + userName.ToString() + " Since " + toolDateTime.ToShortDateString();
                                    flagtool = 0;
                                    break;
                                }
                                else if (toolid != Convert.ToInt32(toolid1))
                                {
                                    flagtool = 1;
                                }

                                
                            }
                            DR.Close();
                            if (flagtool == 1)
                            {
                                DateTime curdttime = DateTime.Now;
                                string winusername = System.Environment.UserName;
                                SqlCommand cmdToolInsert = sqlcon.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                cmdToolInsert.ExecuteNonQuery();
                                Properties.Settings.Default.chkvieworeditclick = false;
                                Properties.Settings.Default.PriviViewOnly = false;
                                MSG = "You have an Edit Privilege to this FMEA.";

                            }
                        }
                        else
                        {
                            DateTime curdttime = DateTime.Now;
                            string winusername = System.Environment.UserName;
                            SqlCommand cmdToolInsert = sqlcon.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                            cmdToolInsert.ExecuteNonQuery();
                            Properties.Settings.Default.chkvieworeditclick = false;
                            Properties.Settings.Default.PriviViewOnly = false;
                            MSG = "You have an Edit Privilege to this FMEA.";
                        }

                        sqlcon.CloseConnection();

                    }
                    
                }
                // Level 1 allows editing only for FMEAs returned by searchFMEAId for the current
                // UserID. flagUserid records whether the selected FMEA was found. Once found,
                // every inner path sets it to 1, either in the lock loop or in the no-rows branch.
                // It stays 0 only when the FMEA is not in the user's list.
                if (priviledge == 1)
                {
                    int intfmeaid1 = Convert.ToInt32(toolid1);
                    int intfmeaid = 0;
                    int flagUserid = 0;

                    if (Properties.Settings.Default.Database == "AccessDB")
                    {

                        // Each returned FmeaID is compared with the selected one. If the same ID
                        // comes back more than once, the whole lock check runs again for each
                        // copy. MSG and the settings then end up as the last pass left them.
                        OleDbDataReader drpriv = con.searchFMEAId(Properties.Settings.Default.UserID);
                        while (drpriv.Read())
                        {

                            intfmeaid = Convert.ToInt32(drpriv["FmeaID"].ToString());
                            if (intfmeaid1 == intfmeaid)
                            {
                                // The same two-reader pattern as level 0 is used: DR tests whether
                                // any lock row exists, and DR1 walks the rows.
                                OleDbDataReader DR = con.Read_Alllock(ID1, toolid1);
                                OleDbDataReader DR1 = con.Read_Alllock(ID1, toolid1);

                                if (DR.Read())
                                {
                                    int flagtool = 0;

                                    while (DR1.Read())
                                    {
                                        int toolid = Convert.ToInt32(DR1["ToolID"].ToString());
                                        DateTime toolDateTime = Convert.ToDateTime(DR1["ToolDateTime"].ToString());
                                        int toolUserID = Convert.ToInt32(DR1["ToolUserID"].ToString());



                                        string userName = ReplaceUnderscore_SingleQuotes(con.readDisplayName(toolUserID));



                                        if (toolid == Convert.ToInt32(toolid1))
                                        {
                                            Properties.Settings.Default.chkvieworeditclick = true;
                                            MSG = "Read only - FMEA being edited by " + userName.ToString() + " Since " + toolDateTime.ToShortDateString();
                                            flagtool = 0;
                                            // flagUserid is set on both arms of the comparison. A
                                            // read-only result caused by a lock still counts as
                                            // the FMEA being found, so it is not replaced by the
                                            // user-privilege message below.
                                            flagUserid = 1;
                                            break;
                                        }
                                        else if (toolid != Convert.ToInt32(toolid1))
                                        {
                                            flagUserid = 1;
                                            flagtool = 1;
                                        }
                                    }
                                    if (flagtool == 1)
                                    {
                                        DateTime curdttime = DateTime.Now;
                                        string winusername = System.Environment.UserName;
                                        OleDbCommand cmdToolInsert = con.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                        cmdToolInsert.ExecuteNonQuery();
                                        Properties.Settings.Default.chkvieworeditclick = false;
                                        Properties.Settings.Default.PriviViewOnly = false;
                                        MSG = "You have an Edit Privilege to this FMEA.";
                                    }
                                }
                                else
                                {
                                    // Here the FMEA is in the user's list and there are no lock
                                    // rows, so edit is granted and a lock entry is written.
                                    flagUserid = 1;
                                    DateTime curdttime = DateTime.Now;
                                    string winusername = System.Environment.UserName;
                                    OleDbCommand cmdToolInsert = con.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                    cmdToolInsert.ExecuteNonQuery();
                                    Properties.Settings.Default.chkvieworeditclick = false;
                                    Properties.Settings.Default.PriviViewOnly = false;
                                    MSG = "You have an Edit Privilege to this FMEA.";
                                }
                            }
                        }
                                                
                                
                        // The FMEA was not in the user's list. The result is read-only with a
                        // privilege message, no lock entry is written and PriviViewOnly is left
                        // unchanged.
                        if (flagUserid == 0)
                        {
                            Properties.Settings.Default.chkvieworeditclick = true;
                            MSG = "User privilege - Read only";
                        }
                        con.CloseConnection();
                        
                      
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The user's FMEA list is loaded into dt2 before the walk. The nested
                        // Read_Alllock and InsertLockentry calls on sqlcon therefore run while a
                        // table is being looped, not an open reader.
                        SqlDataReader drpriv = sqlcon.searchFMEAId(Properties.Settings.Default.UserID);
                        DataTable dt2 = new DataTable();
                        dt2.Load(drpriv);
                        foreach (DataRow rows in dt2.Rows)
                        {
                            intfmeaid = Convert.ToInt32(rows["FmeaID"].ToString());
                            if (intfmeaid1 == intfmeaid)
                            {
                                // Each matching FmeaID row gets its own lock query and a fresh
                                // DataTable, following the level-0 SQL rules.
                                SqlDataReader DR = sqlcon.Read_Alllock(ID1, toolid1);
                                DataTable dt = new DataTable();
                                dt.Load(DR);

                                if (dt.Rows.Count > 0)
                                {
                                    int flagtool = 0;

                                    foreach (DataRow row in dt.Rows)
                                    {
                                        int toolid = Convert.ToInt32(row["ToolID"].ToString());
                                        DateTime toolDateTime = Convert.ToDateTime(row["ToolDateTime"].ToString());
                                        int toolUserID = Convert.ToInt32(row["ToolUserID"].ToString());



                                        string userName = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(toolUserID));

                                        if (toolid == Convert.ToInt32(toolid1))
                                        {
                                            Properties.Settings.Default.chkvieworeditclick = true;
                                            MSG = "Read only - FMEA being edited by " + userName.ToString() + " Since " + toolDateTime.ToShortDateString();
                                            flagtool = 0;
                                            flagUserid = 1;
                                            break;
                                        }
                                        else if (toolid != Convert.ToInt32(toolid1))
                                        {
                                            flagUserid = 1;
                                            flagtool = 1;
                                        }
                                    }
                                    DR.Close();
                                    if (flagtool == 1)
                                    {
                                        DateTime curdttime = DateTime.Now;
                                        string winusername = System.Environment.UserName;
                                        SqlCommand cmdToolInsert = sqlcon.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                        cmdToolInsert.ExecuteNonQuery();
                                        Properties.Settings.Default.chkvieworeditclick = false;
                                        Properties.Settings.Default.PriviViewOnly = false;
                                        MSG = "You have an Edit Privilege to this FMEA.";

                                    }
                                }
                                else
                                {
                                    // There are no lock rows for an FMEA in the user's list, so a
                                    // lock entry is written and edit is granted, the same as the
                                    // Access path.
                                    flagUserid = 1;
                                    DateTime curdttime = DateTime.Now;
                                    string winusername = System.Environment.UserName;
                                    SqlCommand cmdToolInsert = sqlcon.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                    cmdToolInsert.ExecuteNonQuery();
                                    Properties.Settings.Default.chkvieworeditclick = false;
                                    Properties.Settings.Default.PriviViewOnly = false;
                                    MSG = "You have an Edit Privilege to this FMEA.";
                                }
                            }
                        }
                            

                        // The selected FMEA was not among the user's FmeaID rows, so the view is
                        // read-only whatever the lock table holds.
                        if (flagUserid == 0)
                        {
                            Properties.Settings.Default.chkvieworeditclick = true;
                            MSG = "User privilege - Read only";
                        }
                        sqlcon.CloseConnection();
                    }

                }
                // Level 2 works like level 1 but adds a role check. readUserRole must return "O"
                // for this FMEA and user before the lock check runs. Any other role leaves
                // flagUserid at 0 for that pass, which ends in the user-privilege read-only
                // message.
                if (priviledge == 2)
                {
                    int intfmeaid1 = Convert.ToInt32(toolid1);
                    int intfmeaid = 0;
                    int flagUserid = 0;
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader drpriv = con.searchFMEAId(Properties.Settings.Default.UserID);
                        while (drpriv.Read())
                        {

                            intfmeaid = Convert.ToInt32(drpriv["FmeaID"].ToString());
                            if (intfmeaid1 == intfmeaid)
                            {
                                string privsuccess = con.readUserRole(intfmeaid1, Properties.Settings.Default.UserID);
                                // The comparison is ordinal and case-sensitive. "o", a padded
                                // value or null does not match, and the user falls through to
                                // read-only.
                                if (privsuccess == "O")
                                {
                                    // The role passed, so the lock check follows the same
                                    // two-reader pattern and the same flag rules as level 1.
                                    OleDbDataReader DR = con.Read_Alllock(ID1, toolid1);
                                    OleDbDataReader DR1 = con.Read_Alllock(ID1, toolid1);

                                    if (DR.Read())
                                    {
                                        int flagtool = 0;

                                        while (DR1.Read())
                                        {
                                            int toolid = Convert.ToInt32(DR1["ToolID"].ToString());
                                            DateTime toolDateTime = Convert.ToDateTime(DR1["ToolDateTime"].ToString());
                                            int toolUserID = Convert.ToInt32(DR1["ToolUserID"].ToString());



                                            string userName = ReplaceUnderscore_SingleQuotes(con.readDisplayName(toolUserID));



                                            if (toolid == Convert.ToInt32(toolid1))
                                            {
                                                Properties.Settings.Default.chkvieworeditclick = true;
                                                MSG = "Read only - FMEA being edited by " + userName.ToString() + " Since " + toolDateTime.ToShortDateString();
                                                flagtool = 0;
                                                flagUserid = 1;
                                                break;
                                            }
                                            else if (toolid != Convert.ToInt32(toolid1))
                                            {
                                                flagUserid = 1;
                                                flagtool = 1;
                                            }
                                        }
                                        if (flagtool == 1)
                                        {
                                            DateTime curdttime = DateTime.Now;
                                            string winusername = System.Environment.UserName;
                                            OleDbCommand cmdToolInsert = con.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                            cmdToolInsert.ExecuteNonQuery();
                                            Properties.Settings.Default.chkvieworeditclick = false;
                                            Properties.Settings.Default.PriviViewOnly = false;
                                            MSG = "You have an Edit Privilege to this FMEA.";
                                        }
                                    }
                                    else
                                    {
                                        // The role is "O" and no lock rows exist, so edit is
                                        // granted and a lock entry is written.
                                        flagUserid = 1;
                                        DateTime curdttime = DateTime.Now;
                                        string winusername = System.Environment.UserName;
                                        OleDbCommand cmdToolInsert = con.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                        cmdToolInsert.ExecuteNonQuery();
                                        Properties.Settings.Default.chkvieworeditclick = false;
                                        Properties.Settings.Default.PriviViewOnly = false;
                                        MSG = "You have an Edit Privilege to this FMEA.";
                                    }
                                }


                            }
                        }
                            
                        // flagUserid is still 0 when the FMEA was missing from the list or the
                        // role was not "O"; both cases lead to the same message.
                        if (flagUserid == 0)
                        {
                            Properties.Settings.Default.chkvieworeditclick = true;
                            MSG = "User privilege - Read only";
                        }
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {

                        SqlDataReader drpriv = sqlcon.searchFMEAId(Properties.Settings.Default.UserID);
                        DataTable dt2 = new DataTable();
                        dt2.Load(drpriv);
                        foreach (DataRow rows in dt2.Rows)
                        {
                            intfmeaid = Convert.ToInt32(rows["FmeaID"].ToString());
                            if (intfmeaid1 == intfmeaid)
                            {
                                string privsuccess = sqlcon.readUserRole(intfmeaid1, Properties.Settings.Default.UserID);
                                // The same role rule applies as on the Access path: only the exact
                                // string "O" lets the lock check run.
                                if (privsuccess == "O")
                                {
                                    SqlDataReader DR = sqlcon.Read_Alllock(ID1, toolid1);
                                    DataTable dt = new DataTable();
                                    dt.Load(DR);

                                    if (dt.Rows.Count > 0)
                                    {
                                        int flagtool = 0;

                                        foreach (DataRow row in dt.Rows)
                                        {
                                            int toolid = Convert.ToInt32(row["ToolID"].ToString());
                                            DateTime toolDateTime = Convert.ToDateTime(row["ToolDateTime"].ToString());
                                            int toolUserID = Convert.ToInt32(row["ToolUserID"].ToString());



                                            string userName = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(toolUserID));



                                            if (toolid == Convert.ToInt32(toolid1))
                                            {
                                                Properties.Settings.Default.chkvieworeditclick = true;
                                                MSG = "Read only - FMEA being edited by " + userName.ToString() + " Since " + toolDateTime.ToShortDateString();
                                                flagtool = 0;
                                                flagUserid = 1;
                                                break;
                                            }
                                            else if (toolid != Convert.ToInt32(toolid1))
                                            {
                                                flagUserid = 1;
                                                flagtool = 1;
                                            }
                                        }
                                        // The lock reader is closed after its rows have been
                                        // copied into dt, and before any insert runs on sqlcon.
                                        DR.Close();
                                        if (flagtool == 1)
                                        {
                                            DateTime curdttime = DateTime.Now;
                                            string winusername = System.Environment.UserName;
                                            SqlCommand cmdToolInsert = sqlcon.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                            cmdToolInsert.ExecuteNonQuery();
                                            Properties.Settings.Default.chkvieworeditclick = false;
                                            Properties.Settings.Default.PriviViewOnly = false;
                                            MSG = "You have an Edit Privilege to this FMEA.";
                                        }
                                    }
                                    else
                                    {
                                        flagUserid = 1;
                                        DateTime curdttime = DateTime.Now;
                                        string winusername = System.Environment.UserName;
                                        SqlCommand cmdToolInsert = sqlcon.InsertLockentry(Convert.ToInt32(toolid1), 0, Properties.Settings.Default.UserID, curdttime.ToString(), winusername);
                                        cmdToolInsert.ExecuteNonQuery();
                                        Properties.Settings.Default.chkvieworeditclick = false;
                                        Properties.Settings.Default.PriviViewOnly = false;
                                        MSG = "You have an Edit Privilege to this FMEA.";
                                    }
                                }
                            }
                        }
                            
                        // drpriv is closed only after dt2 has been loaded and fully walked.
                        drpriv.Close();
                        if (flagUserid == 0)
                        {
                            Properties.Settings.Default.chkvieworeditclick = true;
                            MSG = "User privilege - Read only";
                        }
                        sqlcon.CloseConnection();
                    }

                }

                // The tree window is created only when no existing window was restored.
                // IscloudLogin is passed straight to its constructor.
                frmFMEATree fmeatree = new frmFMEATree(IscloudLogin);
                // The parent is whatever form is active at this moment, while the reuse search
                // walks this form's MdiParent. Later clicks find this window only if those two are
                // the same form.
                fmeatree.MdiParent = Form.ActiveForm;
                // FMEAID is parsed from the grid cell again, so it carries the same value as
                // toolid1.
                fmeatree.FMEAID = Convert.ToInt32(dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString());
                // Tag holds the ID as text. The reuse search converts it back to an int to spot
                // this window on later clicks.
                fmeatree.Tag = dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString();
                // The message is whatever the privilege and lock branches left in MSG, or an empty
                // string if none of them ran.
                fmeatree.message = MSG;
                fmeatree.Show();
                fmeatree.BringToFront();
                // Dock is set after Show, so the window fills its parent's client area once it is
                // already visible.
                fmeatree.Dock = DockStyle.Fill;
               
            }
            else
            {
                // This message is shown only when no grid row is selected. No settings, locks or
                // windows are touched.
                MessageBox.Show("Please select a FMEA to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}

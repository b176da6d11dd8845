/*
 * Lists the saved items of the kind named by the form's Tag (FTA, ETA, PFC, CP or PDiag) and lets
 * the user open, start, search for or delete them. The caller gets the outcome through two shared
 * places: the cnt setting (1 for open, 2 for new) and the static MDIFmea.toolname, which Open and
 * the combo box fill before closing. Every database call goes to the AccessDB object chosen in the
 * constructor or to the SqlDBModule field, depending on the Database setting. Names are shown
 * decoded and looked up encoded, using the two helpers at the end. Show All and Search rebuild the
 * grid's columns for the current kind before adding rows.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public partial class frmOpenTool : Form
    {
        /// <summary>
        /// Holds the flag passed to the constructor. It is set before any handler runs.
        /// </summary>
        public bool IscloudLogin;
        /// <summary>
        /// A field initializer, so the module is built before the constructor body runs, whatever
        /// the Database setting holds.
        /// </summary>
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        /// <summary>
        /// Null until the constructor assigns it. Every Access branch below uses it without a
        /// further check.
        /// </summary>
        private AccessModule.AccessDB con;
        /// <summary>
        /// IsCloud only chooses which AccessDB constructor is used. The SQL Server module is always
        /// created and is used whenever the Database setting is "SqlDB".
        /// </summary>
        public frmOpenTool(bool IsCloud)
        {
            this.InitializeComponent();
            IscloudLogin = IsCloud;
            // The two conditions cover both values of the flag, so con is always assigned when the
            // constructor ends.
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else if (IscloudLogin)
                con = new AccessModule.AccessDB(IscloudLogin);
            
        }

        /// <summary>
        /// Each toolname cell is read with Value.ToString(), so a row whose cell has no value would
        /// throw here.
        /// </summary>
        private void frmOpenTool_Load(object sender, EventArgs e)
        {
            // Only rows already in dgv_tools when the form loads reach the combo box. Show All and
            // Search refill the grid but leave the combo box as it is.
            for (int i = 0; i < this.dgv_tools.Rows.Count; i++)
                this.cb_filename.Items.Add(this.dgv_tools.Rows[i].Cells["toolname"].Value.ToString());
            // Both buttons start disabled. dgv_tools_SelectionChanged turns them on once a row is
            // selected.
            this.btn_Edit.Enabled = false;
            this.btn_delete.Enabled = false;
            // The grid selects a current cell on its own once it has rows. Clearing it means the
            // user must pick a row before Open or Delete is enabled. On an empty grid CurrentCell
            // is null, hence the guard.
            if (this.dgv_tools.RowCount > 0) 
                this.dgv_tools.CurrentCell.Selected = false;

            // In demo mode no new item can be started. Open and Delete still follow the selection.
            if (FMEAWindows.Properties.Settings.Default.DemoMode)
            {
                // Only the New button depends on the DemoMode flag, and it is read once, here at
                // load time.
                btn_New.Enabled = false;
            }
        }

        /// <summary>
        /// Every kind follows the same order: encode the selected name, look up its ID and link
        /// count, check the privilege row, ask once (the link warning or the plain confirmation),
        /// run that kind's delete statements on the configured database, and only then remove the
        /// grid row.
        /// </summary>
        private void btn_delete_Click(object sender, EventArgs e)
        {

            // The Delete button is enabled only while a row is selected (see
            // dgv_tools_SelectionChanged). So when rows exist, SelectedRows[0] is present here.
            if (this.dgv_tools.Rows.Count > 0)
            {
                // The grid shows decoded names, so the name is encoded again to match the stored
                // form used by the lookups below.
                string toolname = ReplaceSingleQuotes_Underscore(this.dgv_tools.SelectedRows[0].Cells["toolname"].Value.ToString());
                // Set to 1 only after a Yes on the link warning. That is the only value that runs
                // the linked delete block.
                int yesno = 0;
                // Set to 1 when the link warning is shown. It keeps the plain confirmation from
                // appearing as a second prompt.
                int rowexist = 0;
                // Holds the ID looked up for FEB, CP and PFC items. PDiag keeps its ID in a
                // separate variable.
                int fieldexist = 0;
                // Tag picks which kind of item the dialog lists. "FTA" and "ETA" share the FEB
                // tables and are told apart by type 1 and 2. "CP", "PFC" and "PDiag" each have
                // their own tables. Any other Tag falls through the switch and nothing is deleted.
                switch ((this.Tag.ToString()))
                {
                    case "ETA":
                        // If Database is neither value, no lookup runs. tlinkage and fieldexist
                        // stay 0, the plain confirmation is shown, and a Yes removes only the grid
                        // row.
                        int tlinkage = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // ETA items are FEB rows with type 2. The ID and link count are read
                            // before the privilege check, and the check can still cancel the
                            // delete.
                            fieldexist = con.getFEBID(toolname, 2);
                            // The link count is keyed by the ID from the line above, so getFEBID
                            // must run first.
                            tlinkage = con.getFEBLinkage(fieldexist);  

                            // The privilege row is looked up by the encoded name and type 2, the
                            // same key getFEBID used.
                            OleDbDataReader dre = con.Read_FEBData(toolname, 2);
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                // Both values are parsed from text, so the columns must hold plain
                                // integers for Convert.ToInt32 to succeed.
                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());

                                // Deletion is refused only when Priviledge is 0 and the item was
                                // created by someone else. Any other privilege value, or the
                                // user's own item, passes. If the reader returns no row, no check
                                // is made and deletion goes ahead.
                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    // The decoded name is shown, so quotes appear as typed rather
                                    // than as stored underscores.
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    // Nothing has been deleted at this point, so returning leaves
                                    // the database and the grid unchanged.
                                    return;
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            // Same lookups as the Access branch, through the SQL Server module
                            // with type 2.
                            fieldexist = sqlcon.getFEBID(toolname, 2);
                            // The link count again depends on the ID returned just before it.
                            tlinkage = sqlcon.getFEBLinkage(fieldexist);
                            SqlDataReader dre = sqlcon.Read_FEBData(toolname, 2);
                            // If no row comes back, the privilege check is skipped and the flow
                            // goes on to the prompts.
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;
                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());
                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            // Closed before any delete command is built from sqlcon.
                            dre.Close();
                        }
                        // A linked item gets only this warning. rowexist is set whatever the
                        // answer, so the plain "Are you sure" prompt below is skipped, and a No
                        // here deletes nothing.
                        if (tlinkage > 0)
                        {
                            rowexist = 1;
                            // The newline puts the question on its own line under the warning.
                            DialogResult dr = MessageBox.Show("Warning this '" + ReplaceUnderscore_SingleQuotes(toolname) + "' is linked to FMEAs"
                                   + "\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            // A YesNo box has no Cancel, so one of these two cases always runs.
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    yesno = 1;
                                    break;
                                case DialogResult.No:
                                    yesno = 0;
                                    break;

                            }
                        }
                        // yesno is 1 only after a Yes on the link warning. It starts at 0, so an
                        // unlinked item never takes this branch.
                        if (yesno == 1)
                        {
                            //linked
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // The link rows are removed before the master row, using the same
                                // ID that getFEBID returned for the name.
                                OleDbCommand feb_link = con.deleteFEB_Linkage(fieldexist); //delete linked 
                                feb_link.ExecuteNonQuery();
                                // Each statement's connection is closed before the next command is
                                // asked for, so every delete below starts from a closed
                                // connection.
                                con.CloseConnection();

                                // The master row goes last, once the link rows keyed by its ID are
                                // gone.
                                OleDbCommand feb = con.deleteMasterFEB(fieldexist); //delete toolname
                                // Runs only after the link delete has returned without an
                                // exception.
                                feb.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand feb_link = sqlcon.deleteFEB_Linkage(fieldexist); //delete linked 
                                feb_link.ExecuteNonQuery();
                                // Same close-after-each-statement pattern as the Access branch.
                                sqlcon.CloseConnection();

                                SqlCommand feb = sqlcon.deleteMasterFEB(fieldexist); //delete toolname
                                feb.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                            }
                            // The grid row is removed only after every delete statement has
                            // returned. If ExecuteNonQuery throws, the row stays and the exception
                            // leaves the handler. With MultiSelect off and full-row selection,
                            // CurrentRow is the row that was read into toolname.
                            this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                        }

                        // Reached only when the linkage count was zero. A linked item has already
                        // been handled or refused above, so the user is never asked twice.
                        if (rowexist == 0)  
                        {
                            // For an unlinked item only the master row is deleted. getFEBLinkage
                            // reported no link rows to remove.
                            DialogResult dr = MessageBox.Show("Are you sure you want to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            // No leaves both the database and the grid untouched.
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    //if not linked
                                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        // Uses the ID that getFEBID returned during the lookup at
                                        // the top of this case.
                                        OleDbCommand feb = con.deleteMasterFEB(fieldexist);
                                        feb.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        SqlCommand feb = sqlcon.deleteMasterFEB(fieldexist);
                                        feb.ExecuteNonQuery();
                                        sqlcon.CloseConnection(); 
                                    }
                                    // The grid row is removed only after the master delete has
                                    // returned.
                                    this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                                    break;
                                case DialogResult.No:
                                    break;
                            }

                        }
                        // At most one of the two blocks above has changed anything when control
                        // reaches this break.
                        break;
                    case "FTA":
                        // FTA repeats the ETA flow step by step, with type 1 in place of 2.
                        int flinkage = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // FTA items are FEB rows with type 1. The ID, link count and privilege
                            // row all come from the encoded name.
                            fieldexist = con.getFEBID(toolname, 1);
                            // The ID from getFEBID must exist before the link count can be read.
                            flinkage = con.getFEBLinkage(fieldexist);

                            OleDbDataReader dre = con.Read_FEBData(toolname, 1);
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());

                                // Same rule as for ETA: only a privilege of 0 combined with
                                // another creator refuses the delete.
                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    // Returns before any prompt, so the user sees only the
                                    // privilege message.
                                    return;
                                }
                            }

                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            fieldexist = sqlcon.getFEBID(toolname, 1);
                            // The SQL Server branch uses the same type 1 key as the Access branch.
                            flinkage = sqlcon.getFEBLinkage(fieldexist);

                            SqlDataReader dre = sqlcon.Read_FEBData(toolname, 1);
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());

                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            dre.Close();
                            // Unlike the other SQL branches, this one also closes the connection
                            // after reading the privilege row.
                            sqlcon.CloseConnection();

                        }

                        // A positive count shows the link warning and sets rowexist, so the plain
                        // confirmation below is skipped.
                        if (flinkage > 0)
                        {
                            rowexist = 1;
                            DialogResult dr = MessageBox.Show("Warning this '" + ReplaceUnderscore_SingleQuotes(toolname) + "' is linked to FMEAs"
                                   + "\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    yesno = 1;
                                    break;
                                case DialogResult.No:
                                    yesno = 0;
                                    break;

                            }
                        }
                        // yesno can be 1 only if the warning above was shown and answered Yes.
                        if (yesno == 1)
                        {
                            //linked
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // The same two steps as for ETA: link rows by ID first, then the
                                // master row.
                                OleDbCommand feb_link = con.deleteFEB_Linkage(fieldexist); //delete linked 
                                // The link rows keyed by fieldexist go first, then the master row.
                                feb_link.ExecuteNonQuery();
                                con.CloseConnection();

                                OleDbCommand feb = con.deleteMasterFEB(fieldexist); //delete toolname
                                feb.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                // Same two statements for SQL Server, in the same order.
                                SqlCommand feb_link = sqlcon.deleteFEB_Linkage(fieldexist); //delete linked 
                                feb_link.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand feb = sqlcon.deleteMasterFEB(fieldexist); //delete toolname
                                feb.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                            }
                           
                            // The row goes only after both statements have returned.
                            this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                        }

                        // Reached with rowexist 0 only when flinkage was 0 or no lookup ran.
                        if (rowexist == 0)
                        {
                            // The unlinked path deletes only the master FEB row.
                            DialogResult dr = MessageBox.Show("Are you sure you want to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    //if not linked
                                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        // The unlinked path runs the master delete alone.
                                        OleDbCommand feb = con.deleteMasterFEB(fieldexist);
                                        feb.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        SqlCommand feb = sqlcon.deleteMasterFEB(fieldexist);
                                        feb.ExecuteNonQuery();
                                        sqlcon.CloseConnection(); 
                                    }
                                    this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                                    break;
                                case DialogResult.No:
                                    break;
                            }

                        }
                        // Ends the FTA case whichever prompt was shown.
                        break;
                    case "CP":
                        // Decides between the link warning and the plain confirmation, as for the
                        // FEB kinds.
                        int cplinkage = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Control plans are found by their CPNumber, which is what the grid
                            // shows as the name.
                            fieldexist = con.getCPID(toolname);
                            // The link count is keyed by the control plan ID, so getCPID must run
                            // first.
                            cplinkage = con.getCPLinkage(fieldexist);

                            // Read by the encoded CPNumber, the same key passed to getCPID.
                            OleDbDataReader dre = con.Read_CPMaster(toolname);
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());

                                // Only Priviledge 0 on another user's plan stops the delete.
                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                         "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }

                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            fieldexist = sqlcon.getCPID(toolname);
                            // Same order on SQL Server: ID first, then the link count from that
                            // ID.
                            cplinkage = sqlcon.getCPLinkage(fieldexist);

                            SqlDataReader dre = sqlcon.Read_CPMaster(toolname);
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());

                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            // The reader is closed before the prompts, once the privilege check
                            // has passed.
                            dre.Close();
                        }

                        // Counts links from the control plan to analyses. Any positive count leads
                        // to the warning path.
                        if (cplinkage > 0)
                        {
                            // Marks that the warning was shown, whatever the answer.
                            rowexist = 1;
                            DialogResult dr = MessageBox.Show("Warning this '" + ReplaceUnderscore_SingleQuotes(toolname) + "' is linked to FMEAs"
                                   + "\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    yesno = 1;
                                    break;
                                case DialogResult.No:
                                    yesno = 0;
                                    break;

                            }
                        }
                        if (yesno == 1)
                        {
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // Linked control plans lose four sets of rows in order: links,
                                // data rows, the master row and the core team rows, all keyed by
                                // the same ID.
                                OleDbCommand linkage = con.deleteDataCPLinkage(fieldexist);
                                // Link rows are removed first, before the plan's own data rows.
                                linkage.ExecuteNonQuery();
                                con.CloseConnection();

                                OleDbCommand cpRec = con.deleteDataCP(fieldexist);
                                cpRec.ExecuteNonQuery();
                                con.CloseConnection();

                                OleDbCommand cpnm = con.deleteMasterCP(fieldexist);
                                cpnm.ExecuteNonQuery();
                                con.CloseConnection();

                                // The core team rows are the last of the four deletes, after the
                                // master row.
                                OleDbCommand coreteam = con.deleteCoreTeamCP(fieldexist);
                                coreteam.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                // The SQL Server path runs the same four statements in the same
                                // order.
                                SqlCommand linkage = sqlcon.deleteDataCPLinkage(fieldexist);
                                linkage.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand cpRec = sqlcon.deleteDataCP(fieldexist);
                                cpRec.ExecuteNonQuery();
                                sqlcon.CloseConnection();


                                SqlCommand cpnm = sqlcon.deleteMasterCP(fieldexist);
                                cpnm.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand coreteam = sqlcon.deleteCoreTeamCP(fieldexist);
                                coreteam.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                            }
                            // Removed only after all four statements have returned.
                            this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                        }

                        if (rowexist == 0)
                        {
                            // Shown only when cplinkage was 0, so this plan has no link rows to
                            // remove.
                            DialogResult dr = MessageBox.Show("Are you sure you want to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        // The unlinked path runs the same steps minus the link
                                        // delete: data rows, master row, then core team rows.
                                        OleDbCommand cpRec = con.deleteDataCP(fieldexist);
                                        // The data rows go before the master row, the same as on
                                        // the linked path.
                                        cpRec.ExecuteNonQuery();
                                        con.CloseConnection();

                                        OleDbCommand cpnm = con.deleteMasterCP(fieldexist);
                                        cpnm.ExecuteNonQuery();
                                        con.CloseConnection();

                                        OleDbCommand coreteam = con.deleteCoreTeamCP(fieldexist);
                                        coreteam.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        // Same three statements on SQL Server.
                                        SqlCommand cpRec = sqlcon.deleteDataCP(fieldexist);
                                        cpRec.ExecuteNonQuery();
                                        sqlcon.CloseConnection();


                                        SqlCommand cpnm = sqlcon.deleteMasterCP(fieldexist);
                                        cpnm.ExecuteNonQuery();
                                        sqlcon.CloseConnection();

                                        SqlCommand coreteam = sqlcon.deleteCoreTeamCP(fieldexist);
                                        coreteam.ExecuteNonQuery();
                                        sqlcon.CloseConnection(); 
                                    }
                           

                                    // The row goes once the core team delete has returned.
                                    this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                                    break;
                                case DialogResult.No:
                                    break;
                            }

                        }
                        break;
                    case "PFC":
                        // The same count-then-prompt flow as the other kinds, keyed by the chart's
                        // ID.
                        int pfclinkage = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Process flow charts are found by PFCName. The ID from getPFID keys
                            // every delete below.
                            fieldexist = con.getPFID(toolname);
                            // The link count comes from the ID just returned by getPFID.
                            pfclinkage = con.getPFCLinkage(fieldexist);

                            // Looked up by the encoded PFCName, the same key given to getPFID.
                            OleDbDataReader dr = con.Read_PFCMaster(toolname);
                            if (dr.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                privilege = Convert.ToInt32(dr["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dr["UserID"].ToString());

                                // Same refusal rule as for the other kinds.
                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            fieldexist = sqlcon.getPFID(toolname);
                            // SQL Server follows the same order: ID, link count, then the
                            // privilege row.
                            pfclinkage = sqlcon.getPFCLinkage(fieldexist);
                            SqlDataReader dre = sqlcon.Read_PFCMaster(toolname);
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());

                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            // Closed once the privilege check has passed, before the prompts.
                            dre.Close();
                        }

                        // A positive count leads to the linked path and its extra deletePFC
                        // statement.
                        if (pfclinkage > 0)
                        {
                            rowexist = 1;
                            DialogResult dr = MessageBox.Show("Warning this '" + ReplaceUnderscore_SingleQuotes(toolname) + "' is linked to FMEAs"
                                   + "\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    yesno = 1;
                                    break;
                                case DialogResult.No:
                                    yesno = 0;
                                    break;

                            }
                        }
                        if (yesno == 1)
                        {
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // deletePFC runs only on the linked path, before the data and
                                // master rows. The unlinked path below leaves it out.
                                OleDbCommand pfc = con.deletePFC(fieldexist);
                                // Each statement's connection is closed before the next command is
                                // built.
                                pfc.ExecuteNonQuery();
                                con.CloseConnection();

                                // Data rows go before the master row on both paths.
                                OleDbCommand pfcdata = con.deleteDataPFC(fieldexist);
                                pfcdata.ExecuteNonQuery();
                                con.CloseConnection();

                                OleDbCommand pfcmaster = con.deleteMasterPFC(fieldexist);
                                pfcmaster.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                // The same three statements and order as the Access branch.
                                SqlCommand pfc = sqlcon.deletePFC(fieldexist);
                                pfc.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand pfcdata = sqlcon.deleteDataPFC(fieldexist);
                                pfcdata.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand pfcmaster = sqlcon.deleteMasterPFC(fieldexist);
                                pfcmaster.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                            // Removed only after all three statements have returned.
                            this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                        }

                        // Shown only when the chart had no links.
                        if (rowexist == 0)
                        {
                            DialogResult dr = MessageBox.Show("Are you sure you want to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        // For an unlinked chart only the data rows and the master
                                        // row are removed.
                                        OleDbCommand pfcdata = con.deleteDataPFC(fieldexist);
                                        // Two statements here against three on the linked path.
                                        pfcdata.ExecuteNonQuery();
                                        con.CloseConnection();

                                        OleDbCommand pfcmaster = con.deleteMasterPFC(fieldexist);
                                        pfcmaster.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        // SQL Server runs the same two statements.
                                        SqlCommand pfcdata = sqlcon.deleteDataPFC(fieldexist);
                                        pfcdata.ExecuteNonQuery();
                                        sqlcon.CloseConnection();

                                        SqlCommand pfcmaster = sqlcon.deleteMasterPFC(fieldexist);
                                        pfcmaster.ExecuteNonQuery();
                                        sqlcon.CloseConnection();
                                    }
                                    
                                    // The grid row goes after the master delete.
                                    this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                                    break;
                                case DialogResult.No:
                                    break;
                            }

                        }
                        break;
                    case "PDiag":
                        // Decides the prompt, as the other link counts do.
                        int plinkage = 0;
                        // Parameter diagrams keep their ID in PDiagram_ID rather than fieldexist.
                        // Every delete in this case uses it.
                        int PDiagram_ID = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The diagram is found by PDiagramName, and its link count is taken
                            // from that ID.
                            PDiagram_ID = con.getPID(toolname);
                            // The link count is keyed by the diagram ID from getPID.
                            plinkage = con.getPdiagLinkage(PDiagram_ID);

                            // The privilege row is read by the encoded PDiagramName.
                            OleDbDataReader dre = con.Read_PdiagramMaster(toolname);
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());

                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            PDiagram_ID = sqlcon.getPID(toolname);
                            // Same ID-then-count order on SQL Server.
                            plinkage = sqlcon.getPdiagLinkage(PDiagram_ID);
                            SqlDataReader dre = sqlcon.Read_PdiagramMaster(toolname);
                            if (dre.Read())
                            {
                                int privilege = -1;
                                int toolcreator = 0;

                                privilege = Convert.ToInt32(dre["Priviledge"].ToString());
                                toolcreator = Convert.ToInt32(dre["UserID"].ToString());

                                if (privilege == 0 && toolcreator != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'.",
                                        "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            dre.Close();
                        }

                        // A positive count shows the link warning and skips the plain
                        // confirmation.
                        if (plinkage > 0)
                        {
                            rowexist = 1;
                            DialogResult dr = MessageBox.Show("Warning this '" + ReplaceUnderscore_SingleQuotes(toolname) + "' is linked to FMEAs"
                                   + "\nDo you still want to delete it?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    yesno = 1;
                                    break;
                                case DialogResult.No:
                                    yesno = 0;
                                    break;

                            }
                        }
                        if (yesno == 1)
                        {
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // deletePdiag runs only on the linked path, ahead of the diagram
                                // data and master rows.
                                OleDbCommand pdiag = con.deletePdiag(PDiagram_ID);
                                // Each statement's connection is closed before the next one.
                                pdiag.ExecuteNonQuery();
                                con.CloseConnection();

                                OleDbCommand pfcdata = con.deleteDataPDiagram(PDiagram_ID);
                                pfcdata.ExecuteNonQuery();
                                con.CloseConnection();

                                // The master row goes last, after the data rows keyed by the same
                                // ID.
                                OleDbCommand pdMaster = con.deleteMasterPDiagram(PDiagram_ID);
                                pdMaster.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                // The same three statements for SQL Server.
                                SqlCommand pdiag = sqlcon.deletePdiag(PDiagram_ID);
                                pdiag.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand pfcdata = sqlcon.deleteDataPDiagram(PDiagram_ID);
                                pfcdata.ExecuteNonQuery();
                                sqlcon.CloseConnection();

                                SqlCommand pdMaster = sqlcon.deleteMasterPDiagram(PDiagram_ID);
                                pdMaster.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                            // Removed only after every statement has returned.
                            this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                        }

                        // Reached for a diagram with no links, or when no lookup ran.
                        if (rowexist == 0)
                        {
                            DialogResult dr = MessageBox.Show("Are you sure you want to delete '" + ReplaceUnderscore_SingleQuotes(toolname) + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            switch (dr)
                            {
                                case DialogResult.Yes:
                                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        // The unlinked path removes the diagram data rows and then
                                        // the master row.
                                        OleDbCommand pfcdata = con.deleteDataPDiagram(PDiagram_ID);
                                        // Data rows first, then the master row, as on the linked
                                        // path.
                                        pfcdata.ExecuteNonQuery();
                                        con.CloseConnection();

                                        OleDbCommand pdMaster = con.deleteMasterPDiagram(PDiagram_ID);
                                        pdMaster.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        // SQL Server runs the same two statements.
                                        SqlCommand pfcdata = sqlcon.deleteDataPDiagram(PDiagram_ID);
                                        pfcdata.ExecuteNonQuery();
                                        sqlcon.CloseConnection();

                                        SqlCommand pdMaster = sqlcon.deleteMasterPDiagram(PDiagram_ID);
                                        pdMaster.ExecuteNonQuery();
                                        sqlcon.CloseConnection();
                                    }
                                    // The grid row goes last.
                                    this.dgv_tools.Rows.RemoveAt(this.dgv_tools.CurrentRow.Index);
                                    break;
                                case DialogResult.No:
                                    break;
                            }

                        }

                        // A Tag other than the five kinds matches no case, so the handler ends
                        // having done nothing.
                        break;
                }
            }
            else
            {
                // Reached only when the grid has no rows at all.
                MessageBox.Show("Select item to delete.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void btn_Edit_Click(object sender, EventArgs e)
        {
            // Double-clicking a header also lands here. Nothing is opened unless a row is
            // selected.
            if (this.dgv_tools.SelectedRows.Count != 0)
            {
                // cnt = 1 together with MDIFmea.toolname marks an open request. The name is passed
                // in its stored form, with quotes encoded.
                FMEAWindows.Properties.Settings.Default.cnt = 1;
                // The name goes into a static field, so it stays readable after this form closes.
                MDIFmea.toolname = ReplaceSingleQuotes_Underscore(this.dgv_tools.SelectedRows[0].Cells["toolname"].Value.ToString());
                // No DialogResult is set here; cnt is the value that marks an open.
                this.Close();
            }
            else
            {
                // Shown when no row is selected, for example after a double-click on a header.
                MessageBox.Show("Select item to open.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btn_New_Click(object sender, EventArgs e)
        {
            // btn_New carries DialogResult.Cancel in the designer, so the dialog result is the
            // same as for Cancel. Only cnt = 2 tells a new-item request apart.
            FMEAWindows.Properties.Settings.Default.cnt = 2;
            // Closes without touching MDIFmea.toolname, so that field keeps any earlier value.
            this.Close();
        }

        /// <summary>
        /// '\r' is the character Enter produces in KeyPress.
        /// </summary>
        private void txt_search_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the search box runs the search. Every other key is typed as usual.
            if (e.KeyChar == '\r')
                btn_search_Click(sender, e);
        }

        private void cb_filename_SelectedIndexChanged(object sender, EventArgs e)
        {
            // cnt and the name are both set before Close, the same as in btn_Edit_Click.
            FMEAWindows.Properties.Settings.Default.cnt = 1;
            // Picking a name in the combo box opens it at once, the same way btn_Edit_Click does,
            // by setting cnt = 1 and closing.
            MDIFmea.toolname = ReplaceSingleQuotes_Underscore(this.cb_filename.SelectedItem.ToString());
            // There is no confirmation step, so picking a name in the list closes the dialog
            // straight away.
            this.Close();
        }

        private void btn_showall_Click(object sender, EventArgs e)
        {
            // The box is cleared so it matches the full list shown below. btn_search_Click also
            // comes here when the box is empty.
            this.txt_search.Text = "";
            // Columns are rebuilt on every refill because the kinds use different column sets.
            // Delete and Open read Cells["toolname"], so every kind must keep a column with that
            // name.
            this.dgv_tools.Columns.Clear();
            // Both clears run before the switch, so an unknown Tag leaves an empty grid with no
            // columns.
            this.dgv_tools.Rows.Clear();
            // Used only by FTA and ETA, to pick which FEB rows Read_AllFEB returns.
            int type = 0;
            int userid = 0;
            // Each case sets it back to 0 before adding rows.
            int i = 0;

            switch (this.Tag.ToString())
            {
                case "FTA":
                    type = 1;
                    // The first column is named toolname for every kind. Load, Open and Delete
                    // read it by that name.
                    this.dgv_tools.Columns.Add("toolname", "Name");
                    this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                    // Two columns of 300 and 150 total 450, which fits the 512-wide grid with room
                    // for the vertical scroll bar.
                    this.dgv_tools.Columns[0].Width = 300;
                    this.dgv_tools.Columns[1].Width = 150;
                    i = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Type 1 FEB rows are the FTA items.
                        OleDbDataReader dr = con.Read_AllFEB(type);
                        while (dr.Read())
                        {
                            // Rows[i] stays in step with the row just added because the grid was
                            // cleared above and AllowUserToAddRows is false, so i always equals
                            // Rows.Count - 1.
                            this.dgv_tools.Rows.Add();
                            // The stored name is decoded here, so the grid never holds the
                            // underscore form.
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                            // UserID is parsed from its string form. A DBNull value becomes "" and
                            // Convert.ToInt32 throws on it, so every listed row needs a creator.
                            userid = Convert.ToInt32(dr["UserID"].ToString());
                            // readDisplayName runs once per row while dr is still open, so the
                            // name lookups and the row reading alternate.
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            // Moves on to the next grid row only after both cells are filled.
                            i++;
                        }
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The whole result is loaded into a DataTable before the loop. This way
                        // the reader is finished before sqlcon.readDisplayName runs once per row.
                        SqlDataReader dr = sqlcon.Read_AllFEB(type);
                        // The DataTable holds every row in memory before the grid fill starts.
                        System.Data.DataTable dt2 = new System.Data.DataTable();
                        dt2.Load(dr);
                        foreach (System.Data.DataRow row in dt2.Rows)
                        {
                            this.dgv_tools.Rows.Add();
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["Name"].ToString());
                            userid = Convert.ToInt32(row["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            i++;
                        }
                        dr.Close();
                    }

                    break;
                case "ETA":
                    // ETA uses the same columns and widths as FTA, with type 2.
                    type = 2;
                    this.dgv_tools.Columns.Add("toolname", "Name");
                    this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                    this.dgv_tools.Columns[0].Width = 300;
                    this.dgv_tools.Columns[1].Width = 150;
                    i = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Type 2 FEB rows are the ETA items.
                        OleDbDataReader dr = con.Read_AllFEB(type);
                        while (dr.Read())
                        {
                            this.dgv_tools.Rows.Add();
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                            userid = Convert.ToInt32(dr["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            i++;
                        }

                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // Same load-then-fill pattern as the FTA SQL branch.
                        SqlDataReader dr = sqlcon.Read_AllFEB(type);
                        System.Data.DataTable dt2 = new System.Data.DataTable();
                        dt2.Load(dr);
                        foreach (System.Data.DataRow row in dt2.Rows)
                        {
                            this.dgv_tools.Rows.Add();
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["Name"].ToString());
                            userid = Convert.ToInt32(row["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            i++;
                        }
                        dr.Close();
                    }

                    break;
                case "PFC":
                    // PFC adds a third column for the chart date.
                    this.dgv_tools.Columns.Add("toolname", "Name");
                    this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                    // keydate holds PFCDate already formatted as text.
                    this.dgv_tools.Columns.Add("keydate", "Date");
                    // Three columns of 250, 150 and 100 total 500, still inside the 512-wide grid.
                    dgv_tools.Columns[0].Width = 250;
                    dgv_tools.Columns[1].Width = 150;
                    dgv_tools.Columns[2].Width = 100;
                    i = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Reads every process flow chart master row, with no type filter.
                        OleDbDataReader dr = con.Read_AllPFCMaster();
                        while (dr.Read())
                        {
                            this.dgv_tools.Rows.Add();
                            // The chart's name comes from PFCName instead of a shared Name column.
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["PFCName"].ToString());
                            userid = Convert.ToInt32(dr["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            // Convert.ToDateTime throws on a DBNull PFCDate. The date is shown in
                            // the current culture's short format.
                            DateTime dt = Convert.ToDateTime(dr["PFCDate"]);
                            // The cell holds the formatted text, not the DateTime, so any
                            // comparison on this column is by text.
                            this.dgv_tools.Rows[i].Cells["keydate"].Value = dt.ToShortDateString();
                            i++;
                        }
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // Same columns and formatting as the Access branch, filled from the loaded
                        // table.
                        SqlDataReader dr = sqlcon.Read_AllPFCMaster();
                        System.Data.DataTable dt2 = new System.Data.DataTable();
                        dt2.Load(dr);
                        foreach (System.Data.DataRow row in dt2.Rows)
                        {
                            this.dgv_tools.Rows.Add();
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["PFCName"].ToString());
                            userid = Convert.ToInt32(row["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            // Throws on a DBNull PFCDate here too, the same as on Access.
                            DateTime dt = Convert.ToDateTime(row["PFCDate"]);
                            this.dgv_tools.Rows[i].Cells["keydate"].Value = dt.ToShortDateString();
                            i++;
                        }
                        dr.Close();
                    }
                    break;
                case "CP":
                    this.dgv_tools.Columns.Add("toolname", "Name");
                    // The type column sits between the name and the preparer only for control
                    // plans.
                    this.dgv_tools.Columns.Add("cptype", "Type");
                    this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                    dgv_tools.Columns[0].Width = 250;
                    dgv_tools.Columns[1].Width = 150;
                    dgv_tools.Columns[2].Width = 100;
                    i = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Reads every control plan master row.
                        OleDbDataReader dr = con.Read_AllCPMaster();
                        while (dr.Read())
                        {
                            this.dgv_tools.Rows.Add();
                            // For control plans, the toolname column holds CPNumber. Delete and
                            // Open look plans up by that value.
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["CPNumber"].ToString());
                            // CPType is shown as stored, without quote decoding.
                            this.dgv_tools.Rows[i].Cells["cptype"].Value = dr["CPType"].ToString();
                            // Creator comes from UserID, as in the other kinds' full lists.
                            userid = Convert.ToInt32(dr["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            i++;
                        }
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader dr = sqlcon.Read_AllCPMaster();
                        System.Data.DataTable dt2 = new System.Data.DataTable();
                        dt2.Load(dr);
                        foreach (System.Data.DataRow row in dt2.Rows)
                        {
                            this.dgv_tools.Rows.Add();
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["CPNumber"].ToString());
                            // Also shown as stored on SQL Server.
                            this.dgv_tools.Rows[i].Cells["cptype"].Value = row["CPType"].ToString();
                            userid = Convert.ToInt32(row["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            i++;
                        }
                        dr.Close();
                    }
                    break;
                case "PDiag":
                    // PDiag uses the same two-column layout and widths as FTA and ETA.
                    this.dgv_tools.Columns.Add("toolname", "Name");
                    this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                    dgv_tools.Columns[0].Width = 300;
                    dgv_tools.Columns[1].Width = 150;
                    i = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Reads every parameter diagram master row.
                        OleDbDataReader dr = con.Read_AllPdiagramMaster();
                        while (dr.Read())
                        {
                            this.dgv_tools.Rows.Add();
                            // The diagram's name comes from PDiagramName.
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["PDiagramName"].ToString());
                            userid = Convert.ToInt32(dr["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                            i++;
                        }
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // Same load-then-fill pattern as the other SQL branches.
                        SqlDataReader dr = sqlcon.Read_AllPdiagramMaster();
                        System.Data.DataTable dt2 = new System.Data.DataTable();
                        dt2.Load(dr);
                        foreach (System.Data.DataRow row in dt2.Rows)
                        {
                            this.dgv_tools.Rows.Add();
                            this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["PDiagramName"].ToString());
                            userid = Convert.ToInt32(row["UserID"].ToString());
                            this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                            i++;
                        }

                        dr.Close();
                    }
                    // After the switch the grid has its new rows, and SelectionChanged governs the
                    // buttons again.
                    break;
            }
            
        }

        private void dgv_tools_SelectionChanged(object sender, EventArgs e)
        {
            // With MultiSelect off there is at most one selected row. Open and Delete are enabled
            // exactly while there is one.
            if (this.dgv_tools.SelectedRows.Count == 0)
            {
                this.btn_Edit.Enabled = false;
                this.btn_delete.Enabled = false;
            }
            else
            {
                this.btn_Edit.Enabled = true;
                this.btn_delete.Enabled = true;
            }
        }
        private void dgv_tools_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a cell opens the selected row through the Open button's handler.
            this.btn_Edit_Click(sender, e);
        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            // An empty search box shows everything, so clearing the text and searching resets the
            // list.
            if (this.txt_search.Text.Equals(string.Empty))
                this.btn_showall_Click(sender, e);           
            else
            {
                // Rebuilt from scratch with the same columns and widths per kind as
                // btn_showall_Click, so only the rows differ.
                this.dgv_tools.Columns.Clear();
                this.dgv_tools.Rows.Clear();
                int userid = 0;
                // Counts matching rows only, so grid rows stay packed from index 0 even when rows
                // are skipped.
                int i = 0;

                // A Tag other than the five kinds matches no case and leaves the grid empty.
                switch ((this.Tag.ToString()))
                {
                    case "FTA":
                        // Declared in the FTA case but in scope for the whole switch, which is why
                        // the ETA case assigns it without a declaration.
                        int type = 1;
                        this.dgv_tools.Columns.Add("toolname", "Name");
                        this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                        this.dgv_tools.Columns[0].Width = 300;
                        this.dgv_tools.Columns[1].Width = 150;
                        i = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Every FEB row of the type is read and filtered here, not in the
                            // query.
                            OleDbDataReader dr = con.Read_AllFEB(type);
                            while (dr.Read())
                            {
                                // Matching is a case-insensitive substring test on the stored
                                // name, done client side after every row is read.
                                if (dr["Name"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    // The stored name is tested but the decoded name is shown, so
                                    // searching "pump" finds "Main PUMP__s seal" and lists it as
                                    // "Main PUMP's seal".
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                                    // Search takes the creator from the Creater column, while
                                    // btn_showall_Click reads UserID. Read_AllFEB rows need both
                                    // columns.
                                    userid = Convert.ToInt32(dr["Creater"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    i++;
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            // The rows are loaded first and then filtered in memory.
                            SqlDataReader dr = sqlcon.Read_AllFEB(type);
                            System.Data.DataTable dt2 = new System.Data.DataTable();
                            dt2.Load(dr);
                            foreach (System.Data.DataRow row in dt2.Rows)
                            {
                                // Same case-insensitive substring test as the Access branch,
                                // applied to the loaded DataTable rows.
                                if (row["Name"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["Name"].ToString());
                                    userid = Convert.ToInt32(row["Creater"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    i++;
                                }
                            }
                            dr.Close();
                            // The connection is closed after the reader, once every matching row
                            // has been added.
                            sqlcon.CloseConnection();
                        }

                        break;
                    case "ETA":
                        // Reuses the variable declared in the FTA case and sets it to 2.
                        type = 2;
                        this.dgv_tools.Columns.Add("toolname", "Name");
                        this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                        this.dgv_tools.Columns[0].Width = 300;
                        this.dgv_tools.Columns[1].Width = 150;
                        i = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader dr = con.Read_AllFEB(type);
                            while (dr.Read())
                            {
                                // Same case-insensitive substring test as the FTA case.
                                if (dr["Name"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                                    // Also reads Creater, as the FTA search does.
                                    userid = Convert.ToInt32(dr["Creater"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    i++;
                                }
                            }

                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader dr = sqlcon.Read_AllFEB(type);
                            System.Data.DataTable dt2 = new System.Data.DataTable();
                            dt2.Load(dr);
                            foreach (System.Data.DataRow row in dt2.Rows)
                            {
                                if (row["Name"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["Name"].ToString());
                                    // The SQL Server rows also need the Creater column.
                                    userid = Convert.ToInt32(row["Creater"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    i++;
                                }
                            }
                            dr.Close();
                            // Closed after the reader, as in the FTA SQL branch.
                            sqlcon.CloseConnection();
                        }

                        break;
                    case "PFC":
                        // The columns match the PFC full list, so the date column is present in
                        // search results too.
                        this.dgv_tools.Columns.Add("toolname", "Name");
                        this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                        this.dgv_tools.Columns.Add("keydate", "Date");
                        dgv_tools.Columns[0].Width = 250;
                        dgv_tools.Columns[1].Width = 150;
                        dgv_tools.Columns[2].Width = 100;
                        i = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader dr = con.Read_AllPFCMaster();
                            while (dr.Read())
                            {
                                // Tested against PFCName, the same value the grid shows.
                                if (dr["PFCName"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["PFCName"].ToString());
                                    // Process flow chart rows take their creator from UserID in
                                    // both the full list and the search.
                                    userid = Convert.ToInt32(dr["UserID"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    // Formatted exactly as in the full list, so both views show
                                    // dates the same way.
                                    DateTime dt = Convert.ToDateTime(dr["PFCDate"]);
                                    this.dgv_tools.Rows[i].Cells["keydate"].Value = dt.ToShortDateString();
                                    i++;
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            // Filtered in memory after loading, as in the other SQL branches.
                            SqlDataReader dr = sqlcon.Read_AllPFCMaster();
                            System.Data.DataTable dt2 = new System.Data.DataTable();
                            dt2.Load(dr);
                            foreach (System.Data.DataRow row in dt2.Rows)
                            {
                                if (row["PFCName"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["PFCName"].ToString());
                                    userid = Convert.ToInt32(row["UserID"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    DateTime dt = Convert.ToDateTime(row["PFCDate"]);
                                    this.dgv_tools.Rows[i].Cells["keydate"].Value = dt.ToShortDateString();
                                    i++;
                                }
                            }
                            dr.Close();
                            sqlcon.CloseConnection();
                        }
                        break;
                    // CP keeps its three-column layout in search results.
                    case "CP":
                        this.dgv_tools.Columns.Add("toolname", "Name");
                        this.dgv_tools.Columns.Add("cptype", "Type");
                        this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                        dgv_tools.Columns[0].Width = 250;
                        dgv_tools.Columns[1].Width = 150;
                        dgv_tools.Columns[2].Width = 100;
                        i = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader dr = con.Read_AllCPMaster();
                            while (dr.Read())
                            {
                                // Control plans are searched by CPNumber, the same value shown as
                                // the name.
                                if (dr["CPNumber"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["CPNumber"].ToString());
                                    // CPType is shown as stored here too, without quote decoding.
                                    this.dgv_tools.Rows[i].Cells["cptype"].Value = dr["CPType"].ToString();
                                    // Creator comes from UserID for control plans, in both views.
                                    userid = Convert.ToInt32(dr["UserID"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    i++;
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            // CPNumber is the tested field on SQL Server as well.
                            SqlDataReader dr = sqlcon.Read_AllCPMaster();
                            System.Data.DataTable dt2 = new System.Data.DataTable();
                            dt2.Load(dr);
                            foreach (System.Data.DataRow row in dt2.Rows)
                            {
                                if (row["CPNumber"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["CPNumber"].ToString());
                                    this.dgv_tools.Rows[i].Cells["cptype"].Value = row["CPType"].ToString();
                                    userid = Convert.ToInt32(row["UserID"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    i++;
                                }
                            }
                            dr.Close();
                            sqlcon.CloseConnection();
                        }
                        break;
                    case "PDiag":
                        this.dgv_tools.Columns.Add("toolname", "Name");
                        this.dgv_tools.Columns.Add("preparedby", "Prepared By");
                        dgv_tools.Columns[0].Width = 300;
                        dgv_tools.Columns[1].Width = 150;
                        i = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader dr = con.Read_AllPdiagramMaster();
                            while (dr.Read())
                            {
                                // Parameter diagrams are searched by PDiagramName.
                                if (dr["PDiagramName"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    // The matching name is decoded for display.
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["PDiagramName"].ToString());
                                    userid = Convert.ToInt32(dr["UserID"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                    i++;
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            // Same in-memory filter on PDiagramName.
                            SqlDataReader dr = sqlcon.Read_AllPdiagramMaster();
                            System.Data.DataTable dt2 = new System.Data.DataTable();
                            dt2.Load(dr);
                            foreach (System.Data.DataRow row in dt2.Rows)
                            {
                                if (row["PDiagramName"].ToString().ToLower().Contains(this.txt_search.Text.ToLower()))
                                {
                                    this.dgv_tools.Rows.Add();
                                    this.dgv_tools.Rows[i].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["PDiagramName"].ToString());
                                    userid = Convert.ToInt32(row["UserID"].ToString());
                                    this.dgv_tools.Rows[i].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                    i++;
                                }
                            }
                            dr.Close();
                            sqlcon.CloseConnection();
                        }
                        // After any case, the grid holds only matching rows until Show All or an
                        // empty search refills it.
                        break;
                }
            }
                        
        }

        public string ReplaceSingleQuotes_Underscore(string value)
        {
            // Names are stored with each single quote written as two underscores, so "Pump's seal"
            // is stored as "Pump__s seal". Every lookup or delete key taken from a grid cell goes
            // through this first, because the grid holds decoded names.
            return value.Replace("'", "__");
        }

        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            // Turns the stored form back into the displayed form: "Pump__s seal" shows as "Pump's
            // seal". Every pair of underscores becomes a quote, so "a____b" shows as "a''b".
            return value.Replace("__", "'");
        }
    }
}

/*
 * Loads one FMEA into this form and builds its two trees. The handler picks the FMEA id, collects
 * the owner names from the core team, and fills the header controls. Those header controls must be
 * filled first, because the type text in txt_FMEAtype then decides every later branch: button
 * layout, item node icons and which linked-document categories appear. The Settings.Default flags
 * Database, chkvieworeditclick, PriviViewOnly, EffCauBackClick and DemoMode choose the store and
 * the mode. Any exception ends in removemasterentry and a message box. The thread culture is
 * switched to en-US only once the whole load has finished.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    /// <summary>UI class for the FMEA tree structure navigation and management</summary>
    /// <remarks>This is the form class responsible for displaying project FMEAs in a hierarchical 
    /// tree view of items or process steps with their functions. It supports both viewing 
    /// existing FMEAs and editing/adding components. The form also lists linked documents 
    /// (P-Diagrams, FTA, ETA, PFC, Control Plans and attachments).</remarks>
    public partial class frmFMEATree : Form
    {
        #region Form Load Event Handler

        /// <summary>Form load event handler - initializes FMEA tree structure and details</summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">EventArgs containing event data</param>
        /// <remarks>Handles new FMEA entry resolution, reads the FMEA owners from the core team, 
        /// loads the FMEA header details, builds the hierarchical tree view (FMEA description → Item nodes), 
        /// initializes linkage tree for P-Diagrams/FTA/ETA/PFC/Control Plans/attachments, 
        /// and writes audit trail entries.</remarks>
        private void frmFMEATree_Load(object sender, EventArgs e)
        {
            // Every step below runs inside this try. A parse error, a bad cast, a duplicate
            // display order or an index out of range jumps straight to the catch, and whatever
            // nodes and controls were already filled stay as they are.
            try
            {
                // The tree starts empty. Later code reaches the root as Nodes[0] and the item
                // nodes as Nodes[i] from i = 1 upward, so those indices only line up when nothing
                // is left over from before.
                tvFMEA.Nodes.Clear();
                tvFMEA.ImageList = imglstTree;
                lbl_erormsg.Text = message;
                Settings.Default.Nodelete = false;
                // All queries in this handler use fmid, not FMEAID. For a newly created FMEA, the
                // block below may replace this value before any query runs.
                int fmid = FMEAID;
                // The NewFMEA flag is cleared at once, so a later load of the form keeps FMEAID
                // unchanged. Both outcomes of the comparison leave fmid equal to fnid: with FMEAID
                // 12 and a read id of 15, fmid becomes 15, and with a read id of 12 it stays 12.
                if (Settings.Default.NewFMEA == true)
                {
                    Settings.Default.NewFMEA = false;
                    // fnid stays 0 when Database is neither "AccessDB" nor "SqlDB". In that case
                    // fmid becomes 0 whenever FMEAID is not 0.
                    int fnid = 0;
                    if (Settings.Default.Database == "AccessDB")
                    {
                        fnid = con.readNewFmeaID();
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        fnid = sqlcon.readNewFmeaID();
                        sqlcon.CloseConnection();
                    }
                    if (FMEAID != fnid)
                        fmid = fnid;
                    else
                        fmid = FMEAID;
                }
                
                // Makes the update radio button span two rows of the table layout panel.
                tableLayoutPanel1.SetRowSpan(rbtnUpdate, 2);

                tvFMEA.ImageList = imglstTree;
                FmeaAttachDocsflag = true;
                setPathValues();
                // Collects the display names of the owners as one comma-separated string. The
                // string is shown in the responsibility box once the header row has been read.
                StringBuilder span = new StringBuilder();
                if (Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader cnrd = con.readCoreTeam(fmid);
                    while (cnrd.Read())
                    {
                        // Only rows whose Role is exactly "O" are kept. Each kept name is followed
                        // by ", ", and that trailing separator is trimmed below.
                        if (cnrd["Role"].ToString() == "O")
                            span.Append(cnrd["DisplayName"].ToString() + ", ");
                    }
                    cnrd.Close();
                    con.CloseConnection();
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    // The SQL path matches the Access path above. It reads the same columns
                    // through sqlcon and closes the reader before closing the connection.
                    SqlDataReader cnrd = sqlcon.readCoreTeam(fmid);
                    while (cnrd.Read())
                    {
                        if (cnrd["Role"].ToString() == "O")
                            span.Append(cnrd["DisplayName"].ToString() + ", ");
                    }
                    cnrd.Close();
                    sqlcon.CloseConnection();
                }
                // Trims the final ", ". For example, "X, Y, " becomes "X, Y". With no owners the
                // builder is empty, and the guard keeps Remove from being called with a start of
                // -2, which would throw.
                if (span.Length > 0)
                {
                    span.Remove((span.Length - 2), 2);
                }
                if (Settings.Default.Database == "AccessDB")
                {
                    // Reads the header row. If the query returns several rows, each one overwrites
                    // the controls, so the last row wins. An empty result leaves every header
                    // control as the designer set it.
                    OleDbDataReader fmeard = con.readSelectedFMEADetails(fmid);
                    while (fmeard.Read())
                    {
                        txt_FMEANo.Text = ReplaceUnderscore_SingleQuotes(fmeard["FmeaNo"].ToString());
                        txt_FMEAdesc.Text = ReplaceUnderscore_SingleQuotes(fmeard["FmeaDescription"].ToString());
                        // Only "D" and "P" are handled. "P" also renames the system label to
                        // "Item". For any other value, txt_FMEAtype keeps its old text, and none
                        // of the type branches further down run.
                        if (fmeard["FmeaType"].ToString() == "D")
                        {
                            lblDesignResp.Text = "Design\nResponsibility";
                            txt_FMEAtype.Text = "Design FMEA";
                        }
                        else if (fmeard["FmeaType"].ToString() == "P")
                        {
                            lblDesignResp.Text = "Process\nResponsibility";
                            lblSystemName.Text = "Item";
                            txt_FMEAtype.Text = "Process FMEA";
                        }
                        txt_sysitem.Text = ReplaceUnderscore_SingleQuotes(fmeard["SystemName"].ToString());
                        // The date is read by column position, so the query must return the FMEA
                        // date as its sixth column and the key date as its seventh. The round trip
                        // through ToShortDateString and Convert.ToDateTime keeps only the day, at
                        // midnight, using the thread culture in force at this point.
                        DateTime fmeadate = Convert.ToDateTime(fmeard.GetDateTime(5).ToShortDateString());
                        dtpFmeaDate.Value = fmeadate;
                        DateTime keydate = Convert.ToDateTime(fmeard.GetDateTime(6).ToShortDateString());
                        dtpKeyDate.Value = keydate;
                        // Puts the owner list built above into the responsibility box. This is why
                        // the core team must be read before the header loop.
                        txt_procresp.Text = span.ToString();
                        txt_prepBy.Text = fmeard["PreparedBy"].ToString();
                        txt_MYP.Text = ReplaceUnderscore_SingleQuotes(fmeard["ModelYearProgram"].ToString());
                        // Any status other than "Released" or "Not Released" leaves both radio
                        // buttons untouched.
                        if (fmeard["FmeaStatus"].ToString() == "Released")
                            rdbReleased.Checked = true;
                        else if (fmeard["FmeaStatus"].ToString() == "Not Released")
                            rdbNotReleased.Checked = true;
                    }
                    fmeard.Close();
                    con.CloseConnection();
                    // EditPriviledge values 0, 1 and 2 select the combo entry at the same
                    // position, so the combo must hold at least three items. Any other number
                    // changes nothing. Text that is not a number makes int.Parse throw, which
                    // lands in the catch.
                    OleDbDataReader editrd = con.selectEditPriviledgeDetails(fmid);
                    while (editrd.Read())
                    {
                        if ((int.Parse(editrd["EditPriviledge"].ToString()) == 0))
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[0];
                        else if ((int.Parse(editrd["EditPriviledge"].ToString()) == 1))
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[1];
                        else if ((int.Parse(editrd["EditPriviledge"].ToString()) == 2))
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[2];
                    }
                    editrd.Close();
                    con.CloseConnection();
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    // Same field mapping as the Access branch, read through sqlcon. The same
                    // column positions for the two dates apply.
                    SqlDataReader fmeard = sqlcon.readSelectedFMEADetails(fmid);
                    while (fmeard.Read())
                    {
                        txt_FMEANo.Text = ReplaceUnderscore_SingleQuotes(fmeard["FmeaNo"].ToString());
                        txt_FMEAdesc.Text = ReplaceUnderscore_SingleQuotes(fmeard["FmeaDescription"].ToString());
                        if (fmeard["FmeaType"].ToString() == "D")
                        {
                            lblDesignResp.Text = "Design\nResponsibility";
                            txt_FMEAtype.Text = "Design FMEA";
                        }
                        else if (fmeard["FmeaType"].ToString() == "P")
                        {
                            lblDesignResp.Text = "Process\nResponsibility";
                            lblSystemName.Text = "Item";
                            txt_FMEAtype.Text = "Process FMEA";
                        }
                        txt_sysitem.Text = ReplaceUnderscore_SingleQuotes(fmeard["SystemName"].ToString());
                        DateTime fmeadate = Convert.ToDateTime(fmeard.GetDateTime(5).ToShortDateString());
                        dtpFmeaDate.Value = fmeadate;
                        DateTime keydate = Convert.ToDateTime(fmeard.GetDateTime(6).ToShortDateString());
                        dtpKeyDate.Value = keydate;
                        txt_procresp.Text = span.ToString();
                        txt_prepBy.Text = fmeard["PreparedBy"].ToString();
                        txt_MYP.Text = ReplaceUnderscore_SingleQuotes(fmeard["ModelYearProgram"].ToString());

                        if (fmeard["FmeaStatus"].ToString() == "Released")
                            rdbReleased.Checked = true;
                        else if (fmeard["FmeaStatus"].ToString() == "Not Released")
                            rdbNotReleased.Checked = true;
                    }
                    fmeard.Close();
                    sqlcon.CloseConnection();
                    // Same privilege mapping as the Access branch. Values outside 0 to 2 leave the
                    // combo selection as it was.
                    SqlDataReader editrd = sqlcon.selectEditPriviledgeDetails(fmid);
                    while (editrd.Read())
                    {
                        if ((int.Parse(editrd["EditPriviledge"].ToString()) == 0))
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[0];
                        else if ((int.Parse(editrd["EditPriviledge"].ToString()) == 1))
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[1];
                        else if ((int.Parse(editrd["EditPriviledge"].ToString()) == 2))
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[2];
                    }
                    editrd.Close();
                    sqlcon.CloseConnection();
                }
                // The title is built from the header values just loaded. With an unrecognised
                // type, it shows whatever text txt_FMEAtype held before.
                this.Text = " FMEA Tree - (FMEA No. : " + txt_FMEANo.Text + "  Type : " + txt_FMEAtype.Text + ") ";
                #region chkvieworeditclick is false //

                // This branch and the one below test the same setting, which nothing in between
                // changes, so exactly one of them runs. This one serves the normal opening, either
                // editable or view-only.
                if (Settings.Default.chkvieworeditclick == false)
                {
                    // View-only disables only the two add buttons here. The function, requirement,
                    // delete, edit and linkage buttons keep their current state.
                    if (Settings.Default.PriviViewOnly == true)
                    {
                        tsbtnNewItem.Enabled = false;
                        tsbtnNewProcessStep.Enabled = false;

                        // An audit row is written only when the form is not being reopened through
                        // EffCauBackClick. Activity id 1 is used on the view-only path and 2 on
                        // the editable path. The time is sent as text formatted in the thread
                        // culture at this moment.
                        if (Settings.Default.EffCauBackClick == false)
                        {
                            int userID = Settings.Default.UserID;
                            DateTime traildate = System.DateTime.Now;
                            int ActivityID = 1;
                            if (Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand trailcom = con.insertAuditTrailDetails(userID, fmid, traildate.ToString(), ActivityID);
                                // The command returned by con is executed at once, and the
                                // connection is closed before the next query starts.
                                trailcom.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand trailcom = sqlcon.insertAuditTrailDetails(userID, fmid, traildate.ToString(), ActivityID);
                                trailcom.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                        }
                    }
                    else
                    {
                        tsbtnNewItem.Enabled = true;
                        tsbtnNewProcessStep.Enabled = true;

                        // Same audit write as the view-only path, but with activity id 2.
                        if (Settings.Default.EffCauBackClick == false)
                        {
                            int userID = Settings.Default.UserID;
                            DateTime traildate = System.DateTime.Now;
                            int ActivityID = 2;
                            if (Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand trailcom = con.insertAuditTrailDetails(userID, fmid, traildate.ToString(), ActivityID);
                                trailcom.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand trailcom = sqlcon.insertAuditTrailDetails(userID, fmid, traildate.ToString(), ActivityID);
                                trailcom.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                        }
                    }
                    // A Design FMEA shows New Item and hides New Process Step. A Process FMEA does
                    // the opposite and moves the process-step button into the first slot at (6,
                    // 14). Both place New Function at (103, 14) and store the type text in
                    // FMEA_type.
                    if (txt_FMEAtype.Text == "Design FMEA")
                    {
                        tsbtnNewItem.Visible = true;
                        tsbtnNewItem.Size = new System.Drawing.Size(91, 22);
                        tsbtnNewFunction.Location = new System.Drawing.Point(103, 14);
                        tsbtnNewFunction.Size = new System.Drawing.Size(96, 22);
                        tsbtnNewProcessStep.Visible = false;
                        FMEA_type = txt_FMEAtype.Text;
                    }
                    else if (txt_FMEAtype.Text == "Process FMEA")
                    {
                        tsbtnNewItem.Visible = false;
                        tsbtnNewProcessStep.Visible = true;
                        tsbtnNewProcessStep.Location = new System.Drawing.Point(6, 14);
                        tsbtnNewProcessStep.Size = new System.Drawing.Size(91, 22);
                        tsbtnNewFunction.Location = new System.Drawing.Point(103, 14);
                        tsbtnNewFunction.Size = new System.Drawing.Size(96, 22);
                        FMEA_type = txt_FMEAtype.Text;
                    }
                    // i is the root-level index of the next item node. It starts at 1 because
                    // index 0 is the FMEA description node added next.
                    int i = 1;
                    // The root is added with placeholder text and then relabelled with the FMEA
                    // description, drawn in a bold copy of the tree font.
                    tvFMEA.Nodes.Add("FMEA Description");
                    tvFMEA.Nodes[0].Text = ("FMEA : " + txt_FMEAdesc.Text.ToString());
                    System.Drawing.Font nodeFont = new Font(tvFMEA.Font, FontStyle.Bold);
                    tvFMEA.Nodes[0].NodeFont = nodeFont;
                    tvFMEA.Select();
                    // At this point only the root exists, so expanding affects nothing yet. The
                    // item nodes are added collapsed afterwards.
                    tvFMEA.ExpandAll();

                    // Both lists are keyed by DisplayOrder, so position j in each gives the id and
                    // the text of the same item in ascending order. For example, orders read as 3,
                    // 1, 2 are visited as 1, 2, 3. A repeated DisplayOrder makes Add throw
                    // ArgumentException, which lands in the catch.
                    SortedList<int, int> sl = new SortedList<int, int>();
                    SortedList<int, string> ssl = new SortedList<int, string>();
                    if (Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader itemrd = con.readItemDetails(fmid);
                        while (itemrd.Read())
                        {
                            int itemid = int.Parse(itemrd["ItemID"].ToString());
                            string item = "";
                            // A Design FMEA uses the item description alone. With any other type,
                            // item stays an empty string.
                            if (txt_FMEAtype.Text == "Design FMEA")
                                item = ReplaceUnderscore_SingleQuotes(itemrd["ItemDescription"].ToString());
                            else if (txt_FMEAtype.Text == "Process FMEA")
                            {
                                // When a process step id is present, the label is the id and the
                                // description joined by " : ", for example "10" and "Weld" give
                                // "10 : Weld". This joined form passes both parts through
                                // ReplaceSingleQuotes_Underscore, while the plain form uses
                                // ReplaceUnderscore_SingleQuotes.
                                if (itemrd["ProcessStepID"].ToString() == String.Empty)
                                    item = ReplaceUnderscore_SingleQuotes(itemrd["ItemDescription"].ToString());
                                else
                                    item = ReplaceSingleQuotes_Underscore(itemrd["ProcessStepID"].ToString()) + " : " +
                                        ReplaceSingleQuotes_Underscore(itemrd["ItemDescription"].ToString());
                            }
                            // DisplayOrder is parsed with int.Parse, so an empty or non-numeric
                            // value throws and lands in the catch.
                            int order = int.Parse(itemrd["DisplayOrder"].ToString());
                            sl.Add(order, itemid);
                            ssl.Add(order, item);
                        }
                        itemrd.Close();
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        // Same item read as the Access branch, through sqlcon. The same
                        // DisplayOrder keys are used, so the same rule on duplicate orders
                        // applies.
                        SqlDataReader itemrd = sqlcon.readItemDetails(fmid);
                        while (itemrd.Read())
                        {
                            int itemid = int.Parse(itemrd["ItemID"].ToString());
                            string item = "";
                            if (txt_FMEAtype.Text == "Design FMEA")
                                item = ReplaceUnderscore_SingleQuotes(itemrd["ItemDescription"].ToString());
                            else if (txt_FMEAtype.Text == "Process FMEA")
                            {
                                if (itemrd["ProcessStepID"].ToString() == String.Empty)
                                    item = ReplaceUnderscore_SingleQuotes(itemrd["ItemDescription"].ToString());
                                else
                                    item = ReplaceSingleQuotes_Underscore(itemrd["ProcessStepID"].ToString()) + " : " +
                                        ReplaceSingleQuotes_Underscore(itemrd["ItemDescription"].ToString());
                            }
                            int order = int.Parse(itemrd["DisplayOrder"].ToString());
                            sl.Add(order, itemid);
                            ssl.Add(order, item);
                        }
                        itemrd.Close();
                        sqlcon.CloseConnection();
                    }
                    // Adds one root-level node per item in display order, tags it with its ItemID,
                    // and then attaches the item's function nodes beneath it.
                    for (int j = 0; j < ssl.Count; j++)
                    {
                        int itemid = System.Convert.ToInt32(sl.Values[j]);
                        string itemdesc = ssl.Values[j].ToString();
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            // Design items use image index 1 for both states, with the description
                            // as key and text. The node just added is the last root node, and that
                            // is the one tagged.
                            tvFMEA.Nodes.Add(itemdesc, itemdesc, 1, 1);
                            tvFMEA.Nodes[tvFMEA.Nodes.Count - 1].Tag = itemid;
                        }
                        else if (txt_FMEAtype.Text == "Process FMEA")
                        {
                            // Process items use image index 5. The node is tagged through
                            // Nodes[i], which is the node just added only while exactly one root
                            // node has been added per item after the root.
                            tvFMEA.Nodes.Add(itemdesc, itemdesc, 5, 5);
                            tvFMEA.Nodes[i].Tag = itemid;
                        }
                        // Find_Function returns a node whose children are the function subtree for
                        // this item. Each child is added under the item node at index i.
                        TreeNode sourceNode = Find_Function(itemid);
                        for (int k = 0; k < sourceNode.Nodes.Count; k++)
                        {
                            tvFMEA.Nodes[i].Nodes.Add(sourceNode.Nodes[k]);
                        }
                        // Advancing i once per item keeps Nodes[i] pointing at the next item node.
                        i = i + 1;
                    }
                }
                #endregion
                #region chkvieworeditclick is true//

                // This branch is the locked opening. Every add, edit, delete, link, update and
                // reorder control is disabled, whatever the privilege setting.
                if (Settings.Default.chkvieworeditclick == true)
                {
                    tsbtnNewItem.Enabled = false;
                    tsbtnNewProcessStep.Enabled = false;
                    tsbtnDeleteIFnRFm.Enabled = false;
                    tsbtnEditIFnRFm.Enabled = false;
                    tsbtnNewFM.Enabled = false;
                    tsbtnNewFunction.Enabled = false;
                    tsbtnNewReq.Enabled = false;
                    btn_showlinkage.Enabled = false;
                    btn_DeleteLink.Enabled = false;
                    rbtnUpdate.Enabled = false;
                    btn_movedown.Enabled = false;
                    btn_moveup.Enabled = false;
                    
                    // Logs the same activity id 1 as the view-only path unless the form is
                    // returning through EffCauBackClick.
                    if (Settings.Default.EffCauBackClick == false)
                    {
                        int userID = Settings.Default.UserID;
                        DateTime traildate = System.DateTime.Now;
                        int ActivityID = 1;
                        if (Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand trailcom = con.insertAuditTrailDetails(userID, fmid, traildate.ToString(), ActivityID);
                            trailcom.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand trailcom = sqlcon.insertAuditTrailDetails(userID, fmid, traildate.ToString(), ActivityID);
                            trailcom.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                    }
                    // Both type branches do the same thing here: they keep the two add buttons
                    // disabled and record the type in FMEA_type. The button positions are not
                    // changed in this mode.
                    if (txt_FMEAtype.Text == "Design FMEA")
                    {
                       
                        tsbtnNewItem.Enabled = false;
                        tsbtnNewProcessStep.Enabled = false;
                        FMEA_type = txt_FMEAtype.Text;
                    }
                    else if (txt_FMEAtype.Text == "Process FMEA")
                    {
                        tsbtnNewItem.Enabled = false;
                        tsbtnNewProcessStep.Enabled = false;
                        FMEA_type = txt_FMEAtype.Text;
                    }
                    // Builds the item tree exactly as the other branch does: root at index 0, then
                    // items in DisplayOrder with their function subtrees.
                    int i = 1;
                    tvFMEA.Nodes.Add("FMEA Description");
                    tvFMEA.Nodes[0].Text = ("FMEA : " + txt_FMEAdesc.Text.ToString());
                    System.Drawing.Font nodeFont = new Font(tvFMEA.Font, FontStyle.Bold);
                    tvFMEA.Nodes[0].NodeFont = nodeFont;
                    tvFMEA.Select();
                    tvFMEA.ExpandAll();
                    SortedList<int, int> sl = new SortedList<int, int>();
                    SortedList<int, string> ssl = new SortedList<int, string>();

                    if (Settings.Default.Database == "AccessDB")
                    {
                        // Item labels follow the same rules as above: the description alone, or
                        // the process step id joined to the description.
                        OleDbDataReader itemrd = con.readItemDetails(fmid);
                        while (itemrd.Read())
                        {
                            int itemid = int.Parse(itemrd["ItemID"].ToString());
                            string item ="";
                            if (txt_FMEAtype.Text == "Design FMEA")
                             item = ReplaceUnderscore_SingleQuotes(itemrd["ItemDescription"].ToString());
                            else if (txt_FMEAtype.Text == "Process FMEA")
                            {
                                if (itemrd["ProcessStepID"].ToString() == String.Empty)
                                    item = ReplaceUnderscore_SingleQuotes(itemrd["ItemDescription"].ToString());
                                else
                                    item = ReplaceSingleQuotes_Underscore(itemrd["ProcessStepID"].ToString()) + " : " +
                                        ReplaceSingleQuotes_Underscore(itemrd["ItemDescription"].ToString());
                            }
                            int order = int.Parse(itemrd["DisplayOrder"].ToString());
                            sl.Add(order, itemid);
                            ssl.Add(order, item);
                        }
                        itemrd.Close();
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader itemrd = sqlcon.readItemDetails(fmid);
                        while (itemrd.Read())
                        {
                            int itemid = int.Parse(itemrd["ItemID"].ToString());
                            string item = "";
                            if (txt_FMEAtype.Text == "Design FMEA")
                                item = ReplaceUnderscore_SingleQuotes(itemrd["ItemDescription"].ToString());
                            else if (txt_FMEAtype.Text == "Process FMEA")
                            {
                                if (itemrd["ProcessStepID"].ToString() == String.Empty)
                                    item = ReplaceUnderscore_SingleQuotes(itemrd["ItemDescription"].ToString());
                                else
                                    item = ReplaceSingleQuotes_Underscore(itemrd["ProcessStepID"].ToString()) + " : " +
                                        ReplaceSingleQuotes_Underscore(itemrd["ItemDescription"].ToString());
                            }
                            int order = int.Parse(itemrd["DisplayOrder"].ToString());
                            sl.Add(order, itemid);
                            ssl.Add(order, item);
                        }
                        itemrd.Close();
                        sqlcon.CloseConnection();
                    }
                    // Same node construction as the editable branch, with image 1 for Design items
                    // and image 5 for Process items.
                    for (int j = 0; j < ssl.Count; j++)
                    {
                        int itemid = System.Convert.ToInt32(sl.Values[j]);
                        string itemdesc = ssl.Values[j].ToString();
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            tvFMEA.Nodes.Add(itemdesc, itemdesc, 1, 1);
                            tvFMEA.Nodes[tvFMEA.Nodes.Count - 1].Tag = itemid;
                        }
                        else if(txt_FMEAtype.Text == "Process FMEA")
                        {
                            tvFMEA.Nodes.Add(itemdesc, itemdesc, 5, 5);
                            tvFMEA.Nodes[i].Tag = itemid;
                        }
                        TreeNode sourceNode = Find_Function(itemid);        
                        for (int k = 0; k < sourceNode.Nodes.Count; k++)
                        {
                            tvFMEA.Nodes[i].Nodes.Add(sourceNode.Nodes[k]);
                        }
                        i = i + 1;
                    }
                }
                #endregion
                // Runs after both branches, so demo mode turns off the two add buttons even when
                // the privilege would allow them.
                if (Settings.Default.DemoMode == true)
                {
                    tsbtnNewItem.Enabled = false;
                    tsbtnNewProcessStep.Enabled = false;
                }
                // The linkage tree is rebuilt from scratch. The root and each category node carry
                // the tag "FN". Document and attachment leaves are added without a tag, so a null
                // Tag marks a leaf.
                tv_linkage.Nodes.Clear();
                TreeNode roottrnd = tv_linkage.Nodes.Add("Linked to this FMEA");
                System.Drawing.Font ff = new Font(tv_linkage.Font, FontStyle.Bold);
                roottrnd.NodeFont = ff;
                roottrnd.Tag = "FN";
                // count holds how many linkage rows of one document reference fmid. It is reset
                // for each document, and a document is listed once whenever count is above zero,
                // however many rows match.
                int count = 0;
                // For a Design FMEA, the linkage categories are P-Diagrams, FTA, ETA and
                // Attachments, and the report button is hidden. For an unrecognised type, only the
                // root node appears.
                if (txt_FMEAtype.Text == "Design FMEA")
                {
                    roottrnd = tv_linkage.Nodes.Add("P-Diagrams");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    if (Settings.Default.Database == "AccessDB")
                    {
                        // For every P-Diagram name, the id is looked up by name, its linkage rows
                        // are read, and the rows whose FMEAID equals fmid are counted.
                        OleDbDataReader pdtreerd = con.Read_AllPdiagramName();
                        while (pdtreerd.Read())
                        {
                            count = 0;

                                int pdid = con.getPID(pdtreerd["PDiagramName"].ToString());
                                OleDbDataReader pdlinkrd = con.Read_PDLinkage(pdid);
                                while (pdlinkrd.Read())
                                {
                                    // Convert.ToInt32 throws on a DBNull FMEAID, which would end
                                    // the whole load in the catch.
                                    if (System.Convert.ToInt32(pdlinkrd["FMEAID"]) == fmid)
                                        count = count + 1;
                                }
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(pdtreerd["PDiagramName"].ToString()));

                            }
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        // Loading the names into a DataTable consumes the outer reader first. Each
                        // per-diagram linkage reader is then closed before the next name is
                        // processed, so no two readers from sqlcon are open at once.
                        SqlDataReader pdtreerd = sqlcon.Read_AllPdiagramName();
                        DataTable dt = new DataTable();
                        dt.Load(pdtreerd);
                        foreach (DataRow dr in dt.Rows)
                        {
                            count = 0;
                            int pdid = sqlcon.getPID(dr["PDiagramName"].ToString());
                            SqlDataReader pdlinkrd = sqlcon.Read_PDLinkage(pdid);
                            while (pdlinkrd.Read())
                            {
                                if (System.Convert.ToInt32(pdlinkrd["FMEAID"]) == fmid)
                                    count = count + 1;
                            }
                            pdlinkrd.Close();
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(dr["PDiagramName"].ToString()));

                            }
                        }
                        sqlcon.CloseConnection();
                    }
                    roottrnd = tv_linkage.Nodes.Add("Fault Tree Analysis(FTA)");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    // FMType selects which diagrams Read_AllBdiagram and getFEBID work on: this
                    // FTA section passes 1, and the ETA section below passes 2.
                    int FMType = 1;
                    if (Settings.Default.Database == "AccessDB")
                    {
                        // Same counting pattern as for P-Diagrams, using the FTA diagram's Name
                        // and its FEB linkage rows.
                        OleDbDataReader ftatreerd = con.Read_AllBdiagram(FMType);
                        while (ftatreerd.Read())
                        {
                            count = 0;
                                int ftaid = con.getFEBID(ftatreerd["Name"].ToString(), FMType);
                                OleDbDataReader ftalinkrd = con.Read_FEBLinkage(ftaid);
                                while (ftalinkrd.Read())
                                {
                                    if (System.Convert.ToInt32(ftalinkrd["FMEAID"]) == fmid)
                                        count = count + 1;
                                }
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(ftatreerd["Name"].ToString()));

                            }
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        // SQL variant of the FTA listing. The names are buffered in a DataTable
                        // and each linkage reader is closed after counting.
                        SqlDataReader ftatreerd = sqlcon.Read_AllBdiagram(FMType);
                        DataTable dt = new DataTable();
                        dt.Load(ftatreerd);
                        foreach (DataRow dr in dt.Rows)
                        {
                            count = 0;
                            int ftaid = sqlcon.getFEBID(dr["Name"].ToString(), FMType);
                            SqlDataReader ftalinkrd = sqlcon.Read_FEBLinkage(ftaid);
                            while (ftalinkrd.Read())
                            {
                                if (System.Convert.ToInt32(ftalinkrd["FMEAID"]) == fmid)
                                    count = count + 1;
                            }
                            ftalinkrd.Close();
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(dr["Name"].ToString()));

                            }
                        }
                        sqlcon.CloseConnection();
                    }

                    roottrnd = tv_linkage.Nodes.Add("Event Tree Analysis(ETA)");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    // Reuses FMType for ETA. This value is also passed to getFEBID, so the same
                    // name under FTA and ETA resolves separately.
                    FMType = 2;
                    if (Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader etatreerd = con.Read_AllBdiagram(FMType);
                        while (etatreerd.Read())
                        {
                            count = 0;
                                int etaid = con.getFEBID(etatreerd["Name"].ToString(), FMType);
                                OleDbDataReader etalinkrd = con.Read_FEBLinkage(etaid);
                                while (etalinkrd.Read())
                                {
                                    if (System.Convert.ToInt32(etalinkrd["FMEAID"]) == fmid)
                                        count = count + 1;
                                }
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(etatreerd["Name"].ToString()));

                            }
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader etatreerd = sqlcon.Read_AllBdiagram(FMType);
                        DataTable dt = new DataTable();
                        dt.Load(etatreerd);
                        foreach (DataRow dr in dt.Rows)
                        {
                            count = 0;
                            int etaid = sqlcon.getFEBID(dr["Name"].ToString(), FMType);
                            SqlDataReader etalinkrd = sqlcon.Read_FEBLinkage(etaid);
                            while (etalinkrd.Read())
                            {
                                if (System.Convert.ToInt32(etalinkrd["FMEAID"]) == fmid)
                                    count = count + 1;
                            }
                            etalinkrd.Close();
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(dr["Name"].ToString()));

                            }
                        }
                        sqlcon.CloseConnection();
                    }

                    // Every attachment row for this FMEA becomes a leaf showing its FileName.
                    // Unlike the diagram categories, there is no linkage counting here.
                    roottrnd = tv_linkage.Nodes.Add("Attachments");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    if (Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader fmeardAtt = con.readFmeaAttachDR(fmid);
                        while (fmeardAtt.Read())
                        {
                            // The braces after the constructor form a plain block, not an object
                            // initializer. They simply set the node text before the node is added.
                            TreeNode fmeaAttnode = new TreeNode();
                            {
                                fmeaAttnode.Text = fmeardAtt["FileName"].ToString();
                            };
                            roottrnd.Nodes.Add(fmeaAttnode);
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader fmeardAtt = sqlcon.readFmeaAttachDR(fmid);
                        while (fmeardAtt.Read())
                        {
                            TreeNode fmeaAttnode = new TreeNode();
                            {
                                fmeaAttnode.Text = fmeardAtt["FileName"].ToString();
                            };
                            roottrnd.Nodes.Add(fmeaAttnode);
                        }
                        sqlcon.CloseConnection();
                    }
                    // The report button is hidden for Design FMEAs and shown for Process FMEAs
                    // further down.
                    btn_report.Visible = false;
                }
                // For a Process FMEA, the categories are Process Flow Charts, Control Plans, FTA,
                // ETA and Attachments. The P-Diagrams category is not built for this type.
                if (txt_FMEAtype.Text == "Process FMEA")
                {
                    roottrnd = tv_linkage.Nodes.Add("Process Flow Charts");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    if (Settings.Default.Database == "AccessDB")
                    {
                        // Lists each process flow chart whose linkage rows reference fmid. The id
                        // is looked up from PFCName through getPFID.
                        OleDbDataReader pftreerd = con.Read_AllPFCName();
                        while (pftreerd.Read())
                        {
                            count = 0;
                                int pfid = con.getPFID(pftreerd["PFCName"].ToString());
                                OleDbDataReader pflinkrd = con.Read_PFCLinkage(pfid);
                                while (pflinkrd.Read())
                                {
                                    if (System.Convert.ToInt32(pflinkrd["FMEAID"]) == fmid)
                                        count = count + 1;
                                }
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(pftreerd["PFCName"].ToString()));
                            }
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        // SQL variant of the flow chart listing, with the names buffered first and
                        // each linkage reader closed after counting.
                        SqlDataReader pftreerd = sqlcon.Read_AllPFCName();
                        DataTable dt = new DataTable();
                        dt.Load(pftreerd);
                        foreach (DataRow dr in dt.Rows)
                        {
                            count = 0;
                            int pfid = sqlcon.getPFID(dr["PFCName"].ToString());
                            SqlDataReader pflinkrd = sqlcon.Read_PFCLinkage(pfid);
                            while (pflinkrd.Read())
                            {
                                if (System.Convert.ToInt32(pflinkrd["FMEAID"]) == fmid)
                                    count = count + 1;
                            }
                            pflinkrd.Close();
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(dr["PFCName"].ToString()));
                            }
                        }
                        sqlcon.CloseConnection();
                    }
                    // count is reset again inside the loop for each plan, so this reset only
                    // matters if the control plan list is empty.
                    count = 0;
                    roottrnd = tv_linkage.Nodes.Add("Control Plans");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    if (Settings.Default.Database == "AccessDB")
                    {
                        // Control plans are identified and displayed by CPNumber rather than by a
                        // name column.
                        OleDbDataReader cptreerd = con.Read_AllCPName();
                        while (cptreerd.Read())
                        {
                            count = 0;
                                int cpid = con.getCPID(cptreerd["CPNumber"].ToString());
                                OleDbDataReader cplinkrd = con.Read_CPLinkage(cpid);
                                while (cplinkrd.Read())
                                {
                                    if (System.Convert.ToInt32(cplinkrd["FMEAID"]) == fmid)
                                        count = count + 1;
                                }
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(cptreerd["CPNumber"].ToString()));
                            }
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        // SQL variant of the control plan listing, following the same
                        // buffer-then-count pattern.
                        SqlDataReader cptreerd = sqlcon.Read_AllCPName();
                        DataTable dt = new DataTable();
                        dt.Load(cptreerd);
                        foreach (DataRow dr in dt.Rows)
                        {
                            count = 0;
                            int cpid = sqlcon.getCPID(dr["CPNumber"].ToString());
                            SqlDataReader cplinkrd = sqlcon.Read_CPLinkage(cpid);
                            while (cplinkrd.Read())
                            {
                                if (System.Convert.ToInt32(cplinkrd["FMEAID"]) == fmid)
                                    count = count + 1;

                            }
                            cplinkrd.Close();
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(dr["CPNumber"].ToString()));
                            }
                        }
                        sqlcon.CloseConnection();
                    }
                    roottrnd = tv_linkage.Nodes.Add("Fault Tree Analysis(FTA)");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    // This FMType is a separate local from the one in the Design branch, since
                    // each is declared in its own block. 1 again selects FTA diagrams.
                    int FMType = 1;
                    if (Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader ftatreerd = con.Read_AllBdiagram(FMType);
                        while (ftatreerd.Read())
                        {
                            count = 0;
                                int ftaid = con.getFEBID(ftatreerd["Name"].ToString(), FMType);
                                OleDbDataReader ftalinkrd = con.Read_FEBLinkage(ftaid);
                                while (ftalinkrd.Read())
                                {
                                    if (System.Convert.ToInt32(ftalinkrd["FMEAID"]) == fmid)
                                        count = count + 1;
                                }
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(ftatreerd["Name"].ToString()));

                            }
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader ftatreerd = sqlcon.Read_AllBdiagram(FMType);
                        DataTable dt = new DataTable();
                        dt.Load(ftatreerd);
                        foreach (DataRow dr in dt.Rows)
                        {
                            count = 0;
                            int ftaid = sqlcon.getFEBID(dr["Name"].ToString(), FMType);
                            SqlDataReader ftalinkrd = sqlcon.Read_FEBLinkage(ftaid);
                            while (ftalinkrd.Read())
                            {
                                if (System.Convert.ToInt32(ftalinkrd["FMEAID"]) == fmid)
                                    count = count + 1;
                            }
                            ftalinkrd.Close();
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(dr["Name"].ToString()));

                            }
                        }
                        sqlcon.CloseConnection();
                    }

                    roottrnd = tv_linkage.Nodes.Add("Event Tree Analysis(ETA)");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    // 2 selects ETA diagrams, matching the Design branch.
                    FMType = 2;
                    if (Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader etatreerd = con.Read_AllBdiagram(FMType);
                        while (etatreerd.Read())
                        {
                            count = 0;
                                int etaid = con.getFEBID(etatreerd["Name"].ToString(), FMType);
                                OleDbDataReader etalinkrd = con.Read_FEBLinkage(etaid);
                                while (etalinkrd.Read())
                                {
                                    if (System.Convert.ToInt32(etalinkrd["FMEAID"]) == fmid)
                                        count = count + 1;
                                }
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(etatreerd["Name"].ToString()));

                            }
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader etatreerd = sqlcon.Read_AllBdiagram(FMType);
                        DataTable dt = new DataTable();
                        dt.Load(etatreerd);
                        foreach (DataRow dr in dt.Rows)
                        {
                            count = 0;
                            int etaid = sqlcon.getFEBID(dr["Name"].ToString(), FMType);
                            SqlDataReader etalinkrd = sqlcon.Read_FEBLinkage(etaid);
                            while (etalinkrd.Read())
                            {
                                if (System.Convert.ToInt32(etalinkrd["FMEAID"]) == fmid)
                                    count = count + 1;
                            }
                            etalinkrd.Close();
                            if (count > 0)
                            {
                                roottrnd.Nodes.Add(ReplaceUnderscore_SingleQuotes(dr["Name"].ToString()));

                            }
                        }
                        sqlcon.CloseConnection();
                    }

                    // Attachments for a Process FMEA are listed exactly as for a Design FMEA, one
                    // leaf per FileName.
                    roottrnd = tv_linkage.Nodes.Add("Attachments");
                    roottrnd.ForeColor = Color.RoyalBlue;
                    roottrnd.Tag = "FN";
                    if (Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader fmeardAtt = con.readFmeaAttachDR(fmid);
                        while (fmeardAtt.Read())
                        {
                            TreeNode fmeaAttnode = new TreeNode();
                            {
                                fmeaAttnode.Text = fmeardAtt["FileName"].ToString();
                            };
                            roottrnd.Nodes.Add(fmeaAttnode);
                        }
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader fmeardAtt = sqlcon.readFmeaAttachDR(fmid);
                        while (fmeardAtt.Read())
                        {
                            TreeNode fmeaAttnode = new TreeNode();
                            {
                                fmeaAttnode.Text = fmeardAtt["FileName"].ToString();
                            };
                            roottrnd.Nodes.Add(fmeaAttnode);
                        }
                        sqlcon.CloseConnection();
                    }
                    btn_report.Visible = true;
                }
                // Expands every category so the linked documents are visible at once.
                tv_linkage.ExpandAll();

                // Each call flips Panel2Collapsed, so these two calls in a row leave the linkage
                // panel collapsed or shown exactly as it was before.
                btn_linkages_Click(sender, e);
                btn_linkages_Click(sender, e);

                // Returning through EffCauBackClick clears the flag and reselects the node
                // recorded in selectedFMList. No audit row was written on this path.
                if (Settings.Default.EffCauBackClick == true)
                {
                    Settings.Default.EffCauBackClick = false;
                    if (selectedFMList.Count > 0)
                    {
                        TreeNodeCollection Nodes = tvFMEA.Nodes;
                        // selectedFMList is walked from its last entry to its first. The last
                        // entry indexes a root-level node, and each earlier one indexes a child of
                        // the node reached so far. For example, [2, 0, 3] selects root node 3,
                        // then its child 0, then that node's child 2. An index out of range throws
                        // into the catch.
                        tvFMEA.SelectedNode = Nodes[System.Convert.ToInt32(selectedFMList[selectedFMList.Count - 1])];
                        TreeNode node1 = tvFMEA.SelectedNode;
                        for (int i = selectedFMList.Count - 2; i >= 0; i--)
                        {
                            tvFMEA.SelectedNode = node1.Nodes[System.Convert.ToInt32(selectedFMList[i])];
                            node1 = tvFMEA.SelectedNode;
                        }
                        tvFMEA.Select();
                    }
                }
                else
                {
                    // On a normal load, the FMEA description root is selected and the tree takes
                    // focus.
                    tvFMEA.SelectedNode = null;
                    TreeNodeCollection Nodes = tvFMEA.Nodes;
                    if (Nodes.Count > 0)
                    {
                        tvFMEA.SelectedNode = Nodes[0];
                        tvFMEA.Focus();
                    }
                }
                // The openers dock the tree to fill the main window; maximizing it as well sets Mono's MDI
                // layout resizing it without end, so it is left to the dock.
                FMEAType = txt_FMEAtype.Text;
            }//try
            catch (Exception error)
            {
                // removemasterentry runs before the message box is shown with the exception text.
                removemasterentry();
                MessageBox.Show(error.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after both success and failure. Formatting and parsing done later on this
            // thread use en-US, but the date and audit-time conversions above had already used the
            // earlier culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }
        #endregion

        /// <summary>Shows or hides the linkage tree beside the FMEA tree.</summary>
        private void btn_linkages_Click(object sender, EventArgs e)
        {
            // Each click inverts whether the second panel of the split container, which holds the
            // linkage tree, is collapsed.
            splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
        }
    }
}

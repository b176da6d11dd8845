/*
 * Builds the function, requirement and failure mode subtree for an item from the database named by
 * Settings.Default.Database, and refreshes the FMEA header fields after the update dialog closes.
 * Find_Function calls Find_Requirement for each function, and that calls Find_FM for each
 * requirement, so one call to Find_Function queries the whole three-level hierarchy. It returns a
 * root node that is not attached to any tree, and its children are meant to be placed into a tree
 * view. Each level orders its rows by the DisplayOrder column and stores each row's database ID in
 * the node's Tag. rbtnUpdate_Click passes the current header values to frmUpdateFMEADetails, then
 * reads the header and core team back from the database so the form shows what was stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    public partial class frmFMEATree : Form
    {
        #region Feature function/Requirements/Failure Modes Treeview
        /// <summary>
        /// Returns an unattached root node with one child per function of ItemID. Each child uses
        /// image index 2, has its FunctionID in Tag, and holds the requirement and failure mode
        /// nodes built beneath it. If the Database setting is neither "AccessDB" nor "SqlDB", no
        /// rows are read and the root comes back empty.
        /// </summary>
        public TreeNode Find_Function(int ItemID)
        {
            TreeNode tn = new TreeNode();
            int i = 0;

            // Both lists are keyed by DisplayOrder, so IDs and descriptions stay aligned at the
            // same index and sorted ascending; rows with orders 3, 1, 2 come out as 1, 2, 3. If
            // two functions share a DisplayOrder, SortedList.Add throws ArgumentException.
            SortedList<int, int> FuncIDList = new SortedList<int, int>();
            SortedList<int, string> FuncList = new SortedList<int, string>();
            if (Settings.Default.Database == "AccessDB")
            {
                // The Access and SQL Server branches differ only in reader type, so any change to
                // one has to be repeated in the other.
                OleDbDataReader FuncDescReader = con.readFuncDetails(ItemID);
                while (FuncDescReader.Read())
                {
                    int FuncID = int.Parse(FuncDescReader["FunctionID"].ToString());
                    string FuncDesc = ReplaceUnderscore_SingleQuotes(FuncDescReader["FunctionDescription"].ToString());
                    FuncIDList.Add(System.Convert.ToInt32(FuncDescReader["DisplayOrder"]), FuncID);
                    FuncList.Add(System.Convert.ToInt32(FuncDescReader["DisplayOrder"]), FuncDesc);
                }
                // The reader is closed before the nested Find_Requirement calls issue their own
                // queries.
                FuncDescReader.Close();
            }

            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader FuncDescReader = sqlcon.readFuncDetails(ItemID);
                while (FuncDescReader.Read())
                {
                    int FuncID = int.Parse(FuncDescReader["FunctionID"].ToString());
                    string FuncDesc = ReplaceUnderscore_SingleQuotes(FuncDescReader["FunctionDescription"].ToString());
                    FuncIDList.Add(System.Convert.ToInt32(FuncDescReader["DisplayOrder"]), FuncID);
                    FuncList.Add(System.Convert.ToInt32(FuncDescReader["DisplayOrder"]), FuncDesc);
                }
                FuncDescReader.Close();
            }
            for (int FuncCount = 0; FuncCount < FuncIDList.Count; FuncCount++)
            {
                int a = System.Convert.ToInt32(FuncIDList.Values[FuncCount]);
                string b = FuncList.Values[FuncCount].ToString();
                // The description serves as both node key and text, and 2, 2 are the image and
                // selected-image indexes. Duplicate descriptions therefore give duplicate keys,
                // and a lookup by key returns the first match.
                tn.Nodes.Add(b, b,2,2);
                // i counts the nodes added in this loop and always equals FuncCount, so
                // tn.Nodes[i] is the node just added.
                tn.Nodes[i].Tag = a;
                // The requirement level is built under its own separate root, and its children are
                // then attached one by one beneath this function node.
                TreeNode reqTreeNode = Find_Requirement(a);
                for (int j = 0; j < reqTreeNode.Nodes.Count; j++)
                {
                    tn.Nodes[i].Nodes.Add(reqTreeNode.Nodes[j]);
                }
                i++;
            }
            return tn;
        }

        /// <summary>
        /// Works like Find_Function one level down: one child per requirement of FuncID, with image
        /// index 3, ReqID in Tag, and the failure mode nodes from Find_FM beneath it.
        /// </summary>
        public TreeNode Find_Requirement(int FuncID)
        {
            TreeNode tn = new TreeNode();
            int i = 0;

            // Keyed by DisplayOrder as in Find_Function, so two requirements with the same display
            // order make Add throw.
            SortedList<int, int> reqIDList = new SortedList<int, int>();
            SortedList<int, string> reqList = new SortedList<int, string>();
            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader reqDescReader = con.readReqDetails(FuncID);
                while (reqDescReader.Read())
                {
                    int ReqID = int.Parse(reqDescReader["ReqID"].ToString());
                    string ReqDesc = ReplaceUnderscore_SingleQuotes(reqDescReader["ReqDescription"].ToString());
                    reqIDList.Add(System.Convert.ToInt32(reqDescReader["DisplayOrder"]), ReqID);
                    reqList.Add(System.Convert.ToInt32(reqDescReader["DisplayOrder"]), ReqDesc);
                }
                reqDescReader.Close();
            }

            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader reqDescReader = sqlcon.readReqDetails(FuncID);
                while (reqDescReader.Read())
                {
                    int ReqID = int.Parse(reqDescReader["ReqID"].ToString());
                    string ReqDesc = ReplaceUnderscore_SingleQuotes(reqDescReader["ReqDescription"].ToString());
                    reqIDList.Add(System.Convert.ToInt32(reqDescReader["DisplayOrder"]), ReqID);
                    reqList.Add(System.Convert.ToInt32(reqDescReader["DisplayOrder"]), ReqDesc);
                }
                reqDescReader.Close();
            }

            for (int ReqCount = 0; ReqCount < reqIDList.Count; ReqCount++)
            {
                int a = System.Convert.ToInt32(reqIDList.Values[ReqCount]);
                string b = reqList.Values[ReqCount].ToString();
                tn.Nodes.Add(b, b, 3, 3);
                tn.Nodes[i].Tag = a;
                TreeNode FMTreeNode = Find_FM(a);
                for (int j = 0; j < FMTreeNode.Nodes.Count; j++)
                {
                    tn.Nodes[i].Nodes.Add(FMTreeNode.Nodes[j]);
                }
                i++;
            }
            return tn;
        }

        /// <summary>
        /// Builds the lowest level: one node per failure mode of ReqID, with image index 4 and
        /// FailureModeID in Tag. Instead of deeper nodes, each gets a single gray hint child that
        /// shows its effect and cause counts.
        /// </summary>
        public TreeNode Find_FM(int ReqID)
        {
            TreeNode tn = new TreeNode();

            SortedList<int, int> FMIDList = new SortedList<int, int>();
            SortedList<int, string> FMList = new SortedList<int, string>();
            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader FMDescReader = con.readFMDetails(ReqID);
                while (FMDescReader.Read())
                {
                    // The failure mode ID is converted straight from the column value, not through
                    // the int.Parse(ToString()) used at the other two levels.
                    int fmID = System.Convert.ToInt32(FMDescReader["FailureModeID"]);
                    string FailureMode = ReplaceUnderscore_SingleQuotes(FMDescReader["FailureModeDescription"].ToString());
                    FMIDList.Add(System.Convert.ToInt32(FMDescReader["DisplayOrder"]), fmID);
                    FMList.Add(System.Convert.ToInt32(FMDescReader["DisplayOrder"]), FailureMode);
                }
                FMDescReader.Close();
            }

            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader FMDescReader = sqlcon.readFMDetails(ReqID);
                while (FMDescReader.Read())
                {
                    int fmID = System.Convert.ToInt32(FMDescReader["FailureModeID"]);
                    string FailureMode = ReplaceUnderscore_SingleQuotes(FMDescReader["FailureModeDescription"].ToString());
                    FMIDList.Add(System.Convert.ToInt32(FMDescReader["DisplayOrder"]), fmID);
                    FMList.Add(System.Convert.ToInt32(FMDescReader["DisplayOrder"]), FailureMode);
                }
                FMDescReader.Close();
            }
            for (int FMCount = 0; FMCount < FMIDList.Count; FMCount++)
            {
                int a = System.Convert.ToInt32(FMIDList.Values[FMCount]);
                string Failure = FMList.Values[FMCount].ToString();
                tn.Nodes.Add(Failure, Failure, 4, 4);
                // Counts are appended to this text. For example, 2 effects and 0 causes give
                // "Double Click to Goto Effects and Causes - Effect(s): 2".
                string hyperlink = "Double Click to Goto Effects and Causes -";

                int EffectCount=0;
                // Each failure mode triggers two more count queries, so N failure modes cost 2N
                // round trips after the list query.
                if (Settings.Default.Database == "AccessDB")
                    EffectCount = con.readCountEffect(a);
                else if (Settings.Default.Database == "SqlDB")
                    EffectCount = sqlcon.readCountEffect(a);
                if (EffectCount != 0) hyperlink = hyperlink + " Effect(s): " + EffectCount.ToString();
                int CauseCount = 0;
                if (Settings.Default.Database == "AccessDB")
                    CauseCount = con.readCountCause(a);
                else if (Settings.Default.Database == "SqlDB")
                    CauseCount = sqlcon.readCountCause(a);
                if (CauseCount != 0) hyperlink = hyperlink + " Cause(s): " + CauseCount.ToString();
                // With no effects and no causes the dash is removed, leaving "Double Click to Goto
                // Effects and Causes " with a trailing space.
                if (EffectCount == 0 && CauseCount == 0) hyperlink = hyperlink.Replace("-", "");
                // The hint is the only child added to this node, so Nodes[0] two lines below is
                // always the hint.
                tn.Nodes[FMCount].Nodes.Add(hyperlink);
                tn.Nodes[FMCount].Tag = a;
                tn.Nodes[FMCount].Nodes[0].ForeColor = Color.Gray;
            }
            return tn;
        }
        #endregion

        /// <summary>
        /// Opens the header update dialog with the form's current values, then reloads the header
        /// and core team from the database whatever the dialog returns. After OK it also reruns the
        /// form load.
        /// </summary>
        private void rbtnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // IscloudLogin is passed to the dialog's constructor. Every other value is set
                // through properties before ShowDialog.
                frmUpdateFMEADetails Updt = new frmUpdateFMEADetails(IscloudLogin);
                Updt.FMEAtype = txt_FMEAtype.Text;
                Updt.FMEANo = txt_FMEANo.Text;
                Updt.FmeaDesc = txt_FMEAdesc.Text;
                Updt.SystemName = txt_sysitem.Text;
                Updt.MYP = txt_MYP.Text;
                // If neither radio button is checked, this code does not assign FMEAstatus.
                if (rdbReleased.Checked) Updt.FMEAstatus = "Released";
                if (rdbNotReleased.Checked) Updt.FMEAstatus = "NotReleased";
                Updt.fmeadate = dtpFmeaDate.Value;
                Updt.keydate = dtpKeyDate.Value;
                Updt.designResp = txt_procresp.Text;
                // The dialog receives the combo's selected index, and the reload below maps stored
                // EditPriviledge values 0 to 2 back to that index.
                Updt.cmdvalue = cmbEditPriviledge.SelectedIndex;
                Updt.PrepBy = txt_prepBy.Text;
                // The dialog gets the form's FMEAID field, while both reloads below read
                // Settings.Default.FmeaID.
                Updt.Fmea_id = FMEAID;

                DialogResult DR = DialogResult.None;

                DR = Updt.ShowDialog();


                // On Cancel, the responsibility box is rebuilt from the stored core team, which
                // replaces any text typed there before the dialog opened.
                if (DR == DialogResult.Cancel)
                {
                    string fmeaid = Settings.Default.FmeaID.ToString();
                    StringBuilder designsb = new StringBuilder();
                    if (Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader FMReader = con.readCoreTeam(int.Parse(fmeaid));
                        while (FMReader.Read())
                        {
                            // Only core team members whose Role is "O" are listed.
                            if (FMReader["Role"].ToString() == "O")
                                designsb.Append(FMReader["DisplayName"].ToString() + ", ");
                        }
                        FMReader.Close();
                        // The reader is closed first and the connection after it.
                        con.CloseConnection();
                    }
                    else if (Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader FMReader = sqlcon.readCoreTeam(int.Parse(fmeaid));
                        while (FMReader.Read())
                        {
                            if (FMReader["Role"].ToString() == "O")
                                designsb.Append(FMReader["DisplayName"].ToString() + ", ");
                        }
                        FMReader.Close();
                        sqlcon.CloseConnection();
                    }
                    if (designsb.Length > 0)
                    {
                        // Strips the trailing separator, so "A, B, " becomes "A, B". The length
                        // check stops Remove getting a negative start when no member matched.
                        designsb.Remove(designsb.Length - 2, 2);            // to remove last comma
                    }
                    txt_procresp.Text = designsb.ToString();
                }

                // This runs after every dialog result. A non-numeric FmeaID setting makes
                // int.Parse throw FormatException, which lands in the catch block.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());
                StringBuilder sb1 = new StringBuilder();
                if (Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader FMReader = con.readCoreTeam(fmeaID);
                    while (FMReader.Read())
                    {
                        if (FMReader["Role"].ToString() == "O")
                            sb1.Append(FMReader["DisplayName"].ToString() + ", ");
                    }
                    FMReader.Close();
                    con.CloseConnection();
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader FMReader = sqlcon.readCoreTeam(fmeaID);
                    while (FMReader.Read())
                    {
                        if (FMReader["Role"].ToString() == "O")
                            sb1.Append(FMReader["DisplayName"].ToString() + ", ");
                    }
                    FMReader.Close();
                    sqlcon.CloseConnection();
                }
                if (sb1.Length > 0)
                {
                    sb1.Remove(sb1.Length - 2, 2);            // to remove last comma
                }
                // Reloads the header from the stored FMEA record. Each row read overwrites the
                // controls, so if several rows are returned the last one wins.
                if (Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader FMEADesignReader = con.readSelectedFMEADetails(fmeaID);
                    while (FMEADesignReader.Read())
                    {
                        txt_FMEANo.Text = ReplaceUnderscore_SingleQuotes(FMEADesignReader["FmeaNo"].ToString());
                        txt_FMEAdesc.Text = ReplaceUnderscore_SingleQuotes(FMEADesignReader["FmeaDescription"].ToString());
                        // FmeaType "D" selects the design labels and "P" the process labels. Any
                        // other value leaves the labels and the type text unchanged.
                        if (FMEADesignReader["FmeaType"].ToString() == "D")
                        {
                            lblDesignResp.Text = "Design Responsibility : ";
                            lblSystemName.Text = "System/Subsystem/Component : ";
                            txt_FMEAtype.Text = "Design FMEA";
                        }
                        else if (FMEADesignReader["FmeaType"].ToString() == "P")
                        {
                            lblDesignResp.Text = "Process Responsibility : ";
                            lblSystemName.Text = "Item : ";
                            txt_FMEAtype.Text = "Process FMEA";
                        }
                        txt_sysitem.Text = ReplaceUnderscore_SingleQuotes(FMEADesignReader["SystemName"].ToString());
                        // Columns 5 and 6 are read by position, so they depend on the column order
                        // in readSelectedFMEADetails' query. Converting to a short date string and
                        // back drops the time of day.
                        DateTime FmeaDate = Convert.ToDateTime(FMEADesignReader.GetDateTime(5).ToShortDateString());
                        dtpFmeaDate.Value = FmeaDate;
                        DateTime KeyDate = Convert.ToDateTime(FMEADesignReader.GetDateTime(6).ToShortDateString());
                        dtpKeyDate.Value = KeyDate;
                        // When a header row is read, the responsibility box is set from sb1, the
                        // same Role "O" join as the Cancel path.
                        txt_procresp.Text = sb1.ToString();
                        txt_prepBy.Text = FMEADesignReader["PreparedBy"].ToString();
                        txt_MYP.Text = ReplaceUnderscore_SingleQuotes(FMEADesignReader["ModelYearProgram"].ToString());
                        // Status is compared with "Released" and "Not Released" (with a space).
                        // Any other value leaves both radio buttons as they were.
                        if (FMEADesignReader["FmeaStatus"].ToString() == "Released")
                            rdbReleased.Checked = true;
                        else if (FMEADesignReader["FmeaStatus"].ToString() == "Not Released")
                            rdbNotReleased.Checked = true;

                    }
                    FMEADesignReader.Close();
                    con.CloseConnection();

                    OleDbDataReader FMEAEditPriviledgeReader = con.selectEditPriviledgeDetails(fmeaID);
                    while (FMEAEditPriviledgeReader.Read())
                    {
                        // A stored EditPriviledge of 0, 1 or 2 selects the combo item at that
                        // index, so the combo needs at least three items. Other values leave the
                        // selection unchanged, and a non-numeric value throws.
                        if (int.Parse(FMEAEditPriviledgeReader["EditPriviledge"].ToString()) == 0)
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[0];
                        else if (int.Parse(FMEAEditPriviledgeReader["EditPriviledge"].ToString()) == 1)
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[1];
                        else if (int.Parse(FMEAEditPriviledgeReader["EditPriviledge"].ToString()) == 2)
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[2];
                    }
                    FMEAEditPriviledgeReader.Close();
                    con.CloseConnection();
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    // The SQL Server branch repeats the Access reload with SqlDataReader.
                    SqlDataReader FMEADesignReader = sqlcon.readSelectedFMEADetails(fmeaID);
                    while (FMEADesignReader.Read())
                    {
                        txt_FMEANo.Text = ReplaceUnderscore_SingleQuotes(FMEADesignReader["FmeaNo"].ToString());
                        txt_FMEAdesc.Text = ReplaceUnderscore_SingleQuotes(FMEADesignReader["FmeaDescription"].ToString());
                        if (FMEADesignReader["FmeaType"].ToString() == "D")
                        {
                            lblDesignResp.Text = "Design Responsibility : ";
                            lblSystemName.Text = "System/Subsystem/Component : ";
                            txt_FMEAtype.Text = "Design FMEA";
                        }
                        else if (FMEADesignReader["FmeaType"].ToString() == "P")
                        {
                            lblDesignResp.Text = "Process Responsibility : ";
                            lblSystemName.Text = "Item : ";
                            txt_FMEAtype.Text = "Process FMEA";
                        }
                        txt_sysitem.Text = ReplaceUnderscore_SingleQuotes(FMEADesignReader["SystemName"].ToString());
                        DateTime FmeaDate = Convert.ToDateTime(FMEADesignReader.GetDateTime(5).ToShortDateString());
                        dtpFmeaDate.Value = FmeaDate;
                        DateTime KeyDate = Convert.ToDateTime(FMEADesignReader.GetDateTime(6).ToShortDateString());
                        dtpKeyDate.Value = KeyDate;
                        txt_procresp.Text = sb1.ToString();
                        txt_prepBy.Text = FMEADesignReader["PreparedBy"].ToString();
                        txt_MYP.Text = ReplaceUnderscore_SingleQuotes(FMEADesignReader["ModelYearProgram"].ToString());
                        if (FMEADesignReader["FmeaStatus"].ToString() == "Released")
                            rdbReleased.Checked = true;
                        else if (FMEADesignReader["FmeaStatus"].ToString() == "Not Released")
                            rdbNotReleased.Checked = true;

                    }
                    FMEADesignReader.Close();
                    sqlcon.CloseConnection();

                    // The edit-privilege reader is opened only after the header reader and its
                    // connection have been closed.
                    SqlDataReader FMEAEditPriviledgeReader = sqlcon.selectEditPriviledgeDetails(fmeaID);
                    while (FMEAEditPriviledgeReader.Read())
                    {
                        if (int.Parse(FMEAEditPriviledgeReader["EditPriviledge"].ToString()) == 0)
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[0];
                        else if (int.Parse(FMEAEditPriviledgeReader["EditPriviledge"].ToString()) == 1)
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[1];
                        else if (int.Parse(FMEAEditPriviledgeReader["EditPriviledge"].ToString()) == 2)
                            cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[2];
                    }
                    FMEAEditPriviledgeReader.Close();
                    sqlcon.CloseConnection();
                }
                // On OK the whole form load runs again, so the tree and header show the saved
                // data.
                if (DR == DialogResult.OK)
                {

                    frmFMEATree_Load(sender, e);

                    tv_linkage.ResetText();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog or the reloads calls removemasterentry before the
                // message is shown.
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Copies and pastes branches of the FMEA tree and turns clipboard text into new items, functions,
 * requirements and failure modes. It also forwards context-menu add commands and opens the
 * effects-and-causes form for one failure mode. Tree level 0 holds items or process steps, level 1
 * functions, level 2 requirements and level 3 failure modes. copyBranch_Click records the selected
 * node in the copied* fields, and pasteBranch_Click checks them against the target node before
 * calling paste_module. insert_Cause, insert_Action and insert_Effect copy the child rows of one
 * failure mode to another. Each database step branches on the Database setting, using con for
 * "AccessDB" or sqlcon for "SqlDB", and most steps call CloseConnection after each call.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public partial class frmFMEATree : Form
    {
        #region Insert new Cause branched node
        /// <summary>
        /// Copies every cause row of copiedFMId to newFMId, one row at a time, and for each copied
        /// cause also copies that cause's actions through insert_Action. The read values are
        /// reused, but the last argument to insertNewCause is always 0. Nothing happens when the
        /// Database setting is neither "AccessDB" nor "SqlDB", because the comparisons are exact.
        /// </summary>
        private void insert_Cause(int copiedFMId, int newFMId)
        {
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                //Fetch cause details for the selected FM from tblCauses
                OleDbDataReader dr1 = con.readCause(copiedFMId);
                // The loop runs once per cause of the source failure mode; with no causes it
                // inserts nothing and only closes the connection.
                while (dr1.Read())
                {
                    // The source cause id is kept so its actions can be read; the copied cause
                    // gets a new id from the database below.
                    int CauseID = Convert.ToInt32(dr1["CauseID"]);
                    //Insert new cause details for the copied FM
                    OleDbCommand insertcauseCommand = con.insertNewCause(newFMId, ReplaceSingleQuotes_Underscore(dr1["CauseDescription"].ToString()), ReplaceSingleQuotes_Underscore(dr1["PrevControl"].ToString()), Convert.ToInt32(dr1["Occurance"]), ReplaceSingleQuotes_Underscore(dr1["DetControl"].ToString()), Convert.ToInt32(dr1["Detection"]), Convert.ToInt32(dr1["RPN"]), 0);
                    // A DBNull in Occurance, Detection or RPN makes Convert.ToInt32 throw, and the
                    // exception leaves this method before the connection is closed.
                    insertcauseCommand.ExecuteNonQuery();
                    // readNewCauID is called straight after the insert, so the id it returns is
                    // taken as the id of the cause just written; insert_Action needs that id
                    // before the next cause is inserted.
                    int newCauseID = con.readNewCauID();
                    //Fetch action details for the selected Cause from tblActions
                    insert_Action(CauseID, newCauseID, newFMId);
                }
                // Closed once, after all causes and their actions have been copied.
                con.CloseConnection();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                //Fetch cause details for the selected FM from tblCauses
                SqlDataReader dr1 = sqlcon.readCause(copiedFMId);
                // Same steps as the Access branch, through the sqlcon wrapper.
                while (dr1.Read())
                {
                    int CauseID = Convert.ToInt32(dr1["CauseID"]);
                    //Insert new cause details for the copied FM
                    SqlCommand insertcauseCommand = sqlcon.insertNewCause(newFMId, ReplaceSingleQuotes_Underscore(dr1["CauseDescription"].ToString()), ReplaceSingleQuotes_Underscore(dr1["PrevControl"].ToString()), Convert.ToInt32(dr1["Occurance"]), ReplaceSingleQuotes_Underscore(dr1["DetControl"].ToString()), Convert.ToInt32(dr1["Detection"]), Convert.ToInt32(dr1["RPN"]), 0);
                    insertcauseCommand.ExecuteNonQuery();
                    // Read before insert_Action so the copied actions point at the new cause, as
                    // in the Access branch.
                    int newCauseID = sqlcon.readNewCauID();
                    //Fetch action details for the selected Cause from tblActions
                    insert_Action(CauseID, newCauseID, newFMId);
                }
                sqlcon.CloseConnection();
            }
        }
        #endregion

        #region Insert new Action branched node
        /// <summary>
        /// Copies every action of copiedCauseId to newCauseId, stamping each copy with the FMEA id
        /// from settings and with newFMId. Text is passed through ReplaceSingleQuotes_Underscore
        /// only for the description; the date and ActionTaken fields go in as their ToString text.
        /// </summary>
        private void insert_Action(int copiedCauseId, int newCauseId, int newFMId)
        {
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                // int.Parse throws FormatException when the FmeaID setting does not hold a whole
                // number, so no action is copied in that case.
                int FMEAID = int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString());
                OleDbDataReader dr1 = con.readAction(copiedCauseId);
                while (dr1.Read())
                {
                    // ResponsiblePerson, Severity, Occurance, Detection, RPN and CompletionStatus
                    // are copied unchanged as integers; the last argument is always 0.
                    OleDbCommand insertCommand = con.insertNewAction(newCauseId, FMEAID, newFMId, ReplaceSingleQuotes_Underscore(dr1["ReccActionDescription"].ToString()), Convert.ToInt32(dr1["ResponsiblePerson"]), dr1["TargetDate"].ToString(), dr1["ActionTaken"].ToString(), dr1["ActionDate"].ToString(), Convert.ToInt32(dr1["Severity"]), Convert.ToInt32(dr1["Occurance"]), Convert.ToInt32(dr1["Detection"]), Convert.ToInt32(dr1["RPN"]), Convert.ToInt32(dr1["CompletionStatus"]), 0);
                    insertCommand.ExecuteNonQuery();
                }
                // Closed after the last action of this one cause; insert_Cause calls this method
                // once per cause.
                con.CloseConnection();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                // Same FMEA id rule as the Access branch.
                int FMEAID = int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString());
                SqlDataReader dr1 = sqlcon.readAction(copiedCauseId);
                while (dr1.Read())
                {
                    SqlCommand insertCommand = sqlcon.insertNewAction(newCauseId, FMEAID, newFMId, ReplaceSingleQuotes_Underscore(dr1["ReccActionDescription"].ToString()), Convert.ToInt32(dr1["ResponsiblePerson"]), dr1["TargetDate"].ToString(), dr1["ActionTaken"].ToString(), dr1["ActionDate"].ToString(), Convert.ToInt32(dr1["Severity"]), Convert.ToInt32(dr1["Occurance"]), Convert.ToInt32(dr1["Detection"]), Convert.ToInt32(dr1["RPN"]), Convert.ToInt32(dr1["CompletionStatus"]), 0);
                    insertCommand.ExecuteNonQuery();
                }
                sqlcon.CloseConnection();
            }
        }
        #endregion

        #region Insert new Effect branched node
        /// <summary>
        /// Copies every effect of copiedFMId to newFMId, keeping the description and the
        /// EffSeverity value and passing 0 as the last argument.
        /// </summary>
        private void insert_Effect(int copiedFMId, int newFMId)
        {
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr1 = con.readEffect(copiedFMId);
                while (dr1.Read())
                {
                    // The description goes through ReplaceSingleQuotes_Underscore; a DBNull
                    // EffSeverity makes Convert.ToInt32 throw.
                    OleDbCommand insertCommand = con.insertNewEffect(newFMId, ReplaceSingleQuotes_Underscore(dr1["EffectDescription"].ToString()), Convert.ToInt32(dr1["EffSeverity"]), 0);
                    insertCommand.ExecuteNonQuery();
                }
                con.CloseConnection();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                // Same steps through the sqlcon wrapper.
                SqlDataReader dr1 = sqlcon.readEffect(copiedFMId);
                while (dr1.Read())
                {
                    SqlCommand insertCommand = sqlcon.insertNewEffect(newFMId, ReplaceSingleQuotes_Underscore(dr1["EffectDescription"].ToString()), Convert.ToInt32(dr1["EffSeverity"]), 0);
                    insertCommand.ExecuteNonQuery();
                }
                sqlcon.CloseConnection();
            }
        }
        #endregion

        #region Paste copied branch
        /// <summary>
        /// Checks that something was copied and that the selected target node sits at a level that
        /// may take the copied branch, then hands the real work to paste_module. A branch may go
        /// onto its parent level or beside a node of its own level: Function on level 0 or 1,
        /// Requirement on 1 or 2, FM on 2 or 3, Item only on level 0.
        /// </summary>
        private void pasteBranch_Click(object sender, EventArgs e)
        {
            // Starts true; each failing level check shows its own message and clears it, so
            // paste_module runs only when no check failed.
            bool canPaste = true;
            // copiedFMEA_Type is empty before any copy and also after a copy made when the FMEA
            // type text was neither "Design FMEA" nor "Process FMEA".
            if (copiedFMEA_Type.Equals(string.Empty))

            {
                MessageBox.Show("No data copied.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // A copied "Process Step" matches none of these tests, so canPaste stays true for
                // it whatever level is selected.
                if (copiedNodeType.Equals("Item"))
                {
                    // The level checks read tvFMEA.SelectedNode, so a node must be selected when
                    // this handler runs.
                    if (tvFMEA.SelectedNode.Level != 0)
                    {
                        // Only the wording differs between Design and Process FMEA; both block the
                        // paste.
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            MessageBox.Show("Please select FMEA or Item to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            canPaste = false;
                        }
                        else
                        {
                            MessageBox.Show("Please select FMEA or Process to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            canPaste = false;
                        }
                    }
                }
                else if (copiedNodeType.Equals("Function"))
                {
                    // Level 0 makes the function a child of the selected item, level 1 places it
                    // beside the selected function.
                    if (tvFMEA.SelectedNode.Level != 0 && tvFMEA.SelectedNode.Level != 1)
                    {
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            MessageBox.Show("Please select Item or Function to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            canPaste = false;
                        }
                        else
                        {
                            MessageBox.Show("Please select Process or Function to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            canPaste = false;
                        }
                    }
                }
                else if (copiedNodeType.Equals("Requirement"))
                {
                    // Level 1 takes the requirement under a function, level 2 beside a
                    // requirement.
                    if (tvFMEA.SelectedNode.Level != 1 && tvFMEA.SelectedNode.Level != 2)
                    {
                        MessageBox.Show("Please select Function or Requirement to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        canPaste = false;
                    }
                }
                else if (copiedNodeType.Equals("FM"))
                {
                    // Level 2 takes the failure mode under a requirement, level 3 beside a failure
                    // mode.
                    if (tvFMEA.SelectedNode.Level != 2 && tvFMEA.SelectedNode.Level != 3)
                    {
                        MessageBox.Show("Please select Requirement or Failure Mode to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        canPaste = false;
                    }
                }
                // paste_module reads the copied* fields set by copyBranch_Click.
                if (canPaste)
                    paste_module();
            }
        }
        #endregion

        #region Copy selected branch
        /// <summary>
        /// Records the selected node as the copy source: its type from its level, its id from its
        /// Tag and its text. Level 0 is recorded as "Item" in a Design FMEA and as "Process Step"
        /// otherwise. A node deeper than level 3 leaves the earlier copied values in place, but
        /// copiedFMEA_Type is still refreshed.
        /// </summary>
        private void copyBranch_Click(object sender, EventArgs e)
        {
            try
            {
                if (tvFMEA.SelectedNode.Level == 0)
                {
                    if (txt_FMEAtype.Text == "Design FMEA")
                        copiedNodeType = "Item";
                    else
                        copiedNodeType = "Process Step";
                    // Convert.ToInt32 throws when the Tag is not numeric, which lands in the catch
                    // below and leaves the copy incomplete.
                    copiedNodeId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                    copiedNodeText = tvFMEA.SelectedNode.Text;
                }
                else if (tvFMEA.SelectedNode.Level == 1)
                {
                    copiedNodeType = "Function";
                    copiedNodeId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                    copiedNodeText = tvFMEA.SelectedNode.Text;
                }
                else if (tvFMEA.SelectedNode.Level == 2)
                {
                    copiedNodeType = "Requirement";
                    copiedNodeId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                    copiedNodeText = tvFMEA.SelectedNode.Text;
                }
                else if (tvFMEA.SelectedNode.Level == 3)
                {
                    copiedNodeType = "FM";
                    copiedNodeId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                    copiedNodeText = tvFMEA.SelectedNode.Text;
                }
                // copiedFMEA_Type is reset on every run that reaches this point; any FMEA type
                // text other than the two known ones gives "", which pasteBranch_Click reads as
                // "No data copied.".
                if (txt_FMEAtype.Text == "Design FMEA")
                    copiedFMEA_Type = "Design FMEA";
                else if (txt_FMEAtype.Text == "Process FMEA")
                    copiedFMEA_Type = "Process FMEA";
                else
                    copiedFMEA_Type = "";
            }
            catch (Exception ex)
            {
                // On any failure removemasterentry runs before the error text is shown; the other
                // handlers in this file follow the same order.
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region Context menu add handlers
        /// <summary>
        /// ItemFlag picks whether the context menu adds an item or a process step, so both menu
        /// entries share one handler.
        /// </summary>
        private void AddItem_Process_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from the toolbar handlers are caught here as well.
                if (ItemFlag)
                    tsbtnNewItem_Click(sender, e);
                else
                    tsbtnNewProcessStep_Click(sender, e);
            }
            catch (Exception ex)
            {
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Forwards to the toolbar handler so the context menu and toolbar add a function the same
        /// way.
        /// </summary>
        private void AddFunction_Click(object sender, EventArgs e)
        {
            tsbtnNewFunction_Click(sender, e);
        }

        /// <summary>
        /// Forwards to the toolbar handler for new requirements.
        /// </summary>
        private void AddReq_Click(object sender, EventArgs e)
        {
            tsbtnNewReq_Click(sender, e);
        }

        /// <summary>
        /// Forwards to the toolbar handler for new failure modes.
        /// </summary>
        private void AddFM_Click(object sender, EventArgs e)
        {
            tsbtnNewFM_Click(sender, e);
        }
        #endregion

        #region Explore selected Failure Mode
        /// <summary>
        /// Opens the effects-and-causes form for the selected failure mode. It finds the database
        /// ids of the item, function, requirement and failure mode by walking up the tree, stores
        /// the path of the selected node, closes this form and shows frmEffect_Cause filled with
        /// those ids.
        /// </summary>
        private void AddExplore_Click(object sender, EventArgs e)
        {
            try
            {
                // For a level 3 failure mode the four steps up reach a requirement, a function, an
                // item and then null, so the branch runs. For a level 4 node, such as the
                // placeholder child under a failure mode, the fourth step is the item node, so the
                // else message is shown.
                if (tvFMEA.SelectedNode.Parent.Parent.Parent.Parent == null)
                {
                    MDIFmea.tslblStatus.Text = "";
                    // The ancestor texts are passed through ReplaceSingleQuotes_Underscore, the
                    // same form the insert calls in this file store, so the text lookups below can
                    // match them.
                    string functionText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
                    string requirementText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
                    string fmText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                    // Stays 0 when the FMEA type is Design but the Database setting is neither
                    // known value.
                    int itemId = 0;
                    // A Design FMEA finds the item id by its text within FMEAID; a Process FMEA
                    // reads it straight from the level 0 node's Tag, and int.Parse throws if that
                    // Tag is not numeric.
                    if (txt_FMEAtype.Text == "Design FMEA")
                    {
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            itemId = con.getItemID(FMEAID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString()));
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            itemId = sqlcon.getItemID(FMEAID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString()));
                            sqlcon.CloseConnection();
                        }
                    }
                    else
                    {
                        itemId = int.Parse(tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString());
                    }
                    int funcId = 0;
                    int reqId = 0;
                    int fmId = 0;
                    // The ids are found in a chain: the function by item id and text, the
                    // requirement by function id and text, then the failure mode by requirement id
                    // and text. Each lookup needs the id from the one before, so the order cannot
                    // change.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        funcId = con.getFuncID(itemId, functionText);
                        con.CloseConnection();
                        reqId = con.getReqID(funcId, requirementText);
                        con.CloseConnection();
                        fmId = con.getFMID(reqId, fmText);
                        con.CloseConnection();
                        // The failure mode id is kept in the FMID setting as text.
                        FMEAWindows.Properties.Settings.Default.FMID = fmId.ToString();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        funcId = sqlcon.getFuncID(itemId, functionText);
                        sqlcon.CloseConnection();
                        reqId = sqlcon.getReqID(funcId, requirementText);
                        sqlcon.CloseConnection();
                        fmId = sqlcon.getFMID(reqId, fmText);
                        sqlcon.CloseConnection();
                        FMEAWindows.Properties.Settings.Default.FMID = fmId.ToString();
                    }
                    // Cleared before the new form opens.
                    FmeaAttachDocsflag = false;
                    //Remember the path of the selected node
                    selectedFMList.Clear();
                    // Walks from the selected node up to the top of the tree, recording each
                    // node's index among its siblings.
                    TreeNode node = tvFMEA.SelectedNode;
                    for (; node.Parent != null; node = node.Parent)
                    {
                        // For a failure mode at index 3 under requirement 1, function 0 and item
                        // 2, the list ends as 3, 1, 0, 2: leaf first, top-level node last.
                        selectedFMList.Add(node.Index);
                    }
                    // The loop stops at the top-level node without adding it, so its index is
                    // added here.
                    selectedFMList.Add(node.Index);
                    FMEAWindows.Properties.Settings.Default.Nodelete = true;
                    // Effects and causes takes this tree's read-only state, not that of the FMEA
                    // opened last.
                    FMEAWindows.Properties.Settings.Default.chkvieworeditclick = message.Contains("Read only");
                    // 1 when lbl_erormsg shows any text, 0 when it is empty; the value reaches the
                    // new form as text in llb_arg.
                    int errorFlag = 0;
                    if (lbl_erormsg.Text == "")
                        errorFlag = 0;
                    else
                        errorFlag = 1;
                    // This form closes before the new one is built; the ids and flag it needs were
                    // already copied into locals.
                    Close();
                    // Writes this form's FMEAID into the FmeaID setting, which insert_Action and
                    // the paste handlers in this file parse.
                    FMEAWindows.Properties.Settings.Default.FmeaID = FMEAID.ToString();
                    // Processstepid receives itemId for both FMEA types, whether it came from a
                    // text lookup or from the node Tag.
                    frmEffect_Cause effectCause = new frmEffect_Cause(IscloudLogin);
                    effectCause.FMEAdesc = txt_FMEAdesc.Text;
                    effectCause.Processstepid = itemId;
                    effectCause.reqID = reqId;
                    effectCause.funcID = funcId;
                    // The MDI parent is whatever form is active at this moment, after this form
                    // has closed.
                    effectCause.MdiParent = Form.ActiveForm;
                    effectCause.llb_arg.Text = errorFlag.ToString();
                    effectCause.Tag = FMEAID;
                    effectCause.Show();
                    effectCause.BringToFront();
                    // Docking is set after Show, so the form fills its parent once it is already
                    // visible.
                    effectCause.Dock = DockStyle.Fill;
                }
                else
                {
                    MessageBox.Show("Please select a Failure Mode to explore further.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region Paste Items from clipboard
        /// <summary>
        /// Turns lines of clipboard text into new items of the current FMEA. It first decides
        /// whether the selection is a valid target, then rejects the whole paste if any line
        /// already exists, then inserts each line and renumbers the display order of the top-level
        /// nodes.
        /// </summary>
        private void PasteItems_ProcessStepsExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // True only when the first top-level node is selected, which appends the new items
                // at the end instead of after the selection.
                bool pasteAtRoot = false;
                bool validSelection = false;
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    // Any stored item whose description equals the selected text makes the
                    // selection valid, meaning the new items go after that item.
                    OleDbDataReader itemReader = con.readItemDetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()));
                    while (itemReader.Read())
                    {
                        if (tvFMEA.SelectedNode != null)
                        {
                            // Compared after ReplaceSingleQuotes_Underscore because descriptions
                            // are stored in that form by insertNewItem below.
                            string selectedText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                            if (selectedText.ToString() == itemReader["ItemDescription"].ToString())
                                validSelection = true;
                        }
                    }
                    // The reader is closed before CloseConnection, unlike the copy helpers above.
                    itemReader.Close();
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader itemReader = sqlcon.readItemDetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()));
                    while (itemReader.Read())
                    {
                        if (tvFMEA.SelectedNode != null)
                        {
                            string selectedText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                            if (selectedText.ToString() == itemReader["ItemDescription"].ToString())
                                validSelection = true;
                        }
                    }
                    itemReader.Close();
                    sqlcon.CloseConnection();
                }
                if (tvFMEA.SelectedNode != null)
                {
                    // The match is by text against tvFMEA.Nodes[0], the node skipped when display
                    // orders are renumbered below.
                    if (tvFMEA.SelectedNode.Text == tvFMEA.Nodes[0].Text)
                    {
                        validSelection = true;
                        pasteAtRoot = true;
                    }
                }

                string clipboardText = "";
                try
                {
                    // A failure to read the clipboard shows its message and ends the paste before
                    // anything is written.
                    clipboardText = Clipboard.GetText();
                    // Text copied from a spreadsheet column arrives as lines ending in "\r\n". For
                    // example "Pump\r\nValve\r\n" becomes "Pump|Valve|", and the TrimEnd below
                    // gives "Pump|Valve".
                    clipboardText = clipboardText.Replace("\r\n", "|");
                    clipboardText = clipboardText.TrimEnd(new char[] { '|' });
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Splits on "\n", "\r" and "|", dropping empty entries, so blank lines add
                // nothing; a "|" typed inside a cell also splits that cell into two lines.
                string[] lines = clipboardText.Split(new char[] { '\n', '\r', '|' }, StringSplitOptions.RemoveEmptyEntries);
                ArrayList newItems = new ArrayList();
                for (int i = 0; i < lines.Length; i++)
                {
                    // Counts stored items of this FMEA with the same text; any nonzero count
                    // rejects the whole paste.
                    int sameCount = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        sameCount = con.getSameItemCnt(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(lines[i].ToString()));
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        sameCount = sqlcon.getSameItemCnt(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(lines[i].ToString()));
                        sqlcon.CloseConnection();
                    }
                    // Every line is checked before any insert, so one existing item cancels the
                    // paste with nothing written.
                    if (sameCount == 0)
                    {
                        newItems.Add(lines[i].ToString());
                    }
                    else
                    {
                        MessageBox.Show("Same Item already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // When ItemFlag is false the lines are checked but no item is inserted and no
                // message is shown.
                if (ItemFlag)
                {
                    if (validSelection)
                    {
                        for (int i = 0; i < newItems.Count; i++)
                        {
                            // The node is only a holder for the text and id; a new node is added
                            // to the tree below.
                            TreeNode newNode = new TreeNode();
                            newNode.Text = newItems[i].ToString();
                            newNode.ExpandAll();
                            string itemImage = string.Empty;
                            // Stays empty; it is passed as the image argument of insertNewItem.
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // Each item is inserted with 0 as the third argument, then its new
                                // id is read back in a separate call.
                                OleDbCommand insertCommand = con.insertNewItem(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(newItems[i].ToString()), 0, itemImage);
                                insertCommand.ExecuteNonQuery();
                                con.CloseConnection();
                                // readNewItemID runs after the insert has been executed, so it can
                                // return the id of this item for the node Tag.
                                newNode.Tag = con.readNewItemID();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand insertCommand = sqlcon.insertNewItem(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(newItems[i].ToString()), 0, itemImage);
                                insertCommand.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                newNode.Tag = sqlcon.readNewItemID();
                                sqlcon.CloseConnection();
                            }
                            if (pasteAtRoot)
                            {
                                // Appended after the last top-level node, with image index 1,
                                // carrying the new item id.
                                tvFMEA.Nodes.Add(newNode.Text, newNode.Text, 1, 1).Tag = newNode.Tag;
                            }
                            else
                            {
                                // The i-th new item goes to the selected index plus i plus 1,
                                // which keeps clipboard order: with the selection at index 2,
                                // three items land at 3, 4 and 5.
                                tvFMEA.Nodes.Insert(tvFMEA.SelectedNode.Index + (i + 1), newNode.Text, newNode.Text, 1, 1).Tag = newNode.Tag;
                            }
                        }
                        //Update the display order of the items
                        for (int i = 1; i < tvFMEA.Nodes.Count; i++)
                        {
                            // The loop starts at 1, so top-level node 1 gets display order 1, node
                            // 2 order 2, and the first node is never written. Only a Design FMEA
                            // is renumbered, and nodes are matched by their text.
                            string itemText = "";
                            if (txt_FMEAtype.Text == "Design FMEA")
                            {
                                itemText = tvFMEA.Nodes[i].Text;
                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand updateCommand = con.updateItemDisplayOrder(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemText), i);
                                    updateCommand.ExecuteNonQuery();
                                    con.CloseConnection();
                                }
                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                {
                                    SqlCommand updateCommand = sqlcon.updateItemDisplayOrder(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemText), i);
                                    updateCommand.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Shown when the selected node is neither the first top-level node nor a
                        // stored item.
                        MessageBox.Show("Please select FMEA Description or an Item to Paste Item Branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region Paste Functions from clipboard
        /// <summary>
        /// Turns lines of clipboard text into new functions. It resolves the item id, decides
        /// whether the selection is an item (paste as its children) or a function (paste after it),
        /// rejects the paste if any line already exists for that item, then inserts the lines and
        /// renumbers the functions under the parent.
        /// </summary>
        private void PasteFunctionsExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Set only when the selection matches an item description; it chooses child
                // placement over sibling placement.
                bool pasteUnderItem = false;
                bool validSelection = false;
                // Stays 0 when nothing is selected, so the duplicate check below runs against item
                // 0 and the paste ends at the selection message.
                int itemId = 0;
                if (tvFMEA.SelectedNode != null)
                {
                    // A Design FMEA finds the item by text: the selected node's own text when it
                    // is top-level, otherwise its parent's text.
                    if (txt_FMEAtype.Text == "Design FMEA")
                    {
                        string itemText = "";
                        if (tvFMEA.SelectedNode.Parent == null)
                        {
                            itemText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                        }
                        else
                        {
                            itemText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
                        }
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            itemId = con.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), itemText);
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            itemId = sqlcon.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), itemText);
                            sqlcon.CloseConnection();
                        }
                    }
                    else if (txt_FMEAtype.Text == "Process FMEA")
                    {
                        // A Process FMEA takes the item id from a Tag instead, the parent's when a
                        // function is selected; int.Parse throws on a non-numeric Tag.
                        if (tvFMEA.SelectedNode.Parent != null)
                        {
                            itemId = int.Parse(tvFMEA.SelectedNode.Parent.Tag.ToString());
                        }
                        else
                        {
                            itemId = int.Parse(tvFMEA.SelectedNode.Tag.ToString());
                        }
                    }

                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Matching one of the item's functions marks the selection valid for
                        // pasting beside that function.
                        OleDbDataReader funcReader = con.readFuncDetails(itemId);
                        while (funcReader.Read())
                        {
                            if (tvFMEA.SelectedNode != null)
                            {
                                string selectedText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                if (selectedText.ToString() == funcReader["FunctionDescription"].ToString())
                                    validSelection = true;
                            }
                        }
                        funcReader.Close();
                        con.CloseConnection();
                        // Checks whether the selection is the item itself, which sets
                        // pasteUnderItem.
                        OleDbDataReader itemReader = con.readItemDetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()));
                        while (itemReader.Read())
                        {
                            if (tvFMEA.SelectedNode != null)
                            {
                                string selectedText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                if (txt_FMEAtype.Text == "Process FMEA")
                                {
                                    // Process step text may read "number: description". Only the
                                    // part after the first colon is compared. Text with no colon
                                    // is compared whole.
                                    string[] parts = selectedText.Split(new char[] { ':' }, 2);
                                    // For "10: Weld frame" the parts are "10" and " Weld frame",
                                    // so "Weld frame" is compared; "Weld frame" alone has one part
                                    // and is compared as it is.
                                    string description = parts.Length == 2 ? parts[1].ToString() : parts[0].ToString();
                                    description = description.Trim();
                                    selectedText = description;
                                }
                                if (selectedText.ToString() == itemReader["ItemDescription"].ToString())
                                {
                                    validSelection = true;
                                    pasteUnderItem = true;
                                    // Only this Access branch reloads itemId from the matched
                                    // description; the Sql branch keeps the id found above.
                                    itemId = con.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemReader["ItemDescription"].ToString()));
                                }
                            }
                        }
                        itemReader.Close();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // Same checks as the Access branch, through the sqlcon wrapper.
                        SqlDataReader funcReader = sqlcon.readFuncDetails(itemId);
                        while (funcReader.Read())
                        {
                            if (tvFMEA.SelectedNode != null)
                            {
                                string selectedText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                if (selectedText.ToString() == funcReader["FunctionDescription"].ToString())
                                    validSelection = true;
                            }
                        }
                        funcReader.Close();
                        sqlcon.CloseConnection();
                        SqlDataReader itemReader = sqlcon.readItemDetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()));
                        while (itemReader.Read())
                        {
                            if (tvFMEA.SelectedNode != null)
                            {
                                string selectedText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                if (txt_FMEAtype.Text == "Process FMEA")
                                {
                                    string[] parts = selectedText.Split(new char[] { ':' }, 2);
                                    string description = parts.Length == 2 ? parts[1].ToString() : parts[0].ToString();
                                    description = description.Trim();
                                    selectedText = description;
                                }
                                if (selectedText.ToString() == itemReader["ItemDescription"].ToString())
                                {
                                    validSelection = true;
                                    pasteUnderItem = true;
                                }
                            }
                        }
                        itemReader.Close();
                        sqlcon.CloseConnection();
                    }
                }

                string clipboardText = "";
                try
                {
                    // Read and split the same way as in PasteItems_ProcessStepsExcel_Click, ending
                    // the paste if the clipboard cannot be read.
                    clipboardText = Clipboard.GetText();
                    clipboardText = clipboardText.Replace("\r\n", "|");
                    clipboardText = clipboardText.TrimEnd(new char[] { '|' });
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // A "|" inside a cell also splits it, and empty entries are dropped.
                string[] lines = clipboardText.Split(new char[] { '\n', '\r', '|' }, StringSplitOptions.RemoveEmptyEntries);
                ArrayList newFunctions = new ArrayList();
                for (int i = 0; i < lines.Length; i++)
                {
                    int sameCount = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Duplicates are counted within the resolved item only, not across the
                        // whole FMEA as the message text says.
                        sameCount = con.getSameFuncCnt(itemId, ReplaceSingleQuotes_Underscore(lines[i].ToString()));
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        sameCount = sqlcon.getSameFuncCnt(itemId, ReplaceSingleQuotes_Underscore(lines[i].ToString()));
                        sqlcon.CloseConnection();
                    }
                    // All lines are checked before any insert, so one duplicate cancels the paste
                    // with nothing written.
                    if (sameCount == 0)
                    {
                        newFunctions.Add(lines[i].ToString());
                    }
                    else
                    {
                        MessageBox.Show("Same function already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                if (validSelection)
                {
                    // Starts as an empty holder; if no lines were pasted its zero children make
                    // the renumbering loop below do nothing.
                    TreeNode parentNode = new TreeNode();
                    for (int i = 0; i < newFunctions.Count; i++)
                    {
                        TreeNode newNode = new TreeNode();
                        newNode.Text = newFunctions[i].ToString();
                        newNode.ExpandAll();
                        if (pasteUnderItem)
                        {
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // Inserted with 0 as the last argument; no id is read back, so the
                                // new tree node has no Tag.
                                OleDbCommand insertCommand = con.insertNewFunc(itemId, ReplaceSingleQuotes_Underscore(newFunctions[i].ToString()), 0);
                                insertCommand.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand insertCommand = sqlcon.insertNewFunc(itemId, ReplaceSingleQuotes_Underscore(newFunctions[i].ToString()), 0);
                                insertCommand.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                            // Added as the last child of the selected item, with image index 2,
                            // and that item becomes the node whose children are renumbered.
                            tvFMEA.SelectedNode.Nodes.Add(newNode.Text, newNode.Text, 2, 2);
                            parentNode = tvFMEA.SelectedNode;
                            tvFMEA.SelectedNode.ExpandAll();
                        }
                        else
                        {
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand insertCommand = con.insertNewFunc(itemId, ReplaceSingleQuotes_Underscore(newFunctions[i].ToString()), 0);
                                insertCommand.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand insertCommand = sqlcon.insertNewFunc(itemId, ReplaceSingleQuotes_Underscore(newFunctions[i].ToString()), 0);
                                insertCommand.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                            // The i-th new function goes to the selected index plus i plus 1 under
                            // the selected function's parent, keeping clipboard order.
                            tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + (i + 1), newNode.Text, newNode.Text, 2, 2);
                            parentNode = tvFMEA.SelectedNode.Parent;
                            tvFMEA.SelectedNode.Parent.ExpandAll();
                        }
                    }
                    //Update the display order of the functions
                    for (int i = 0; i < parentNode.Nodes.Count; i++)
                    {
                        // Every child of parentNode gets a 1-based display order in tree order,
                        // matched by its text within itemId, so existing functions are renumbered
                        // as well as the new ones.
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand updateCommand = con.updateFunctionDisplayOrder(itemId, ReplaceSingleQuotes_Underscore(parentNode.Nodes[i].Text), i + 1);
                            updateCommand.ExecuteNonQuery();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand updateCommand = sqlcon.updateFunctionDisplayOrder(itemId, ReplaceSingleQuotes_Underscore(parentNode.Nodes[i].Text), i + 1);
                            updateCommand.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    // Shown when the selection matched neither one of the item's functions nor an
                    // item description.
                    MessageBox.Show("Please select an Item or a Function to Paste Function Branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region Paste Requirements and Failure Modes from clipboard
        private void PasteRequirementsExcel_Click(object sender, EventArgs e)
        {
            // Level 2 makes PasteListExcel paste requirements.
            PasteListExcel(2);
        }

        private void PasteFailureModesExcel_Click(object sender, EventArgs e)
        {
            // Level 3 makes PasteListExcel paste failure modes.
            PasteListExcel(3);
        }

        /// <summary>
        /// Pastes clipboard lines as requirements (level 2) or failure modes (level 3), under the
        /// selected parent or straight after the selected sibling, as PasteFunctionsExcel_Click does
        /// one level up. Parent ids are found by text as tsbtnNewFM_Click finds them. One line that
        /// already exists cancels the whole paste.
        /// </summary>
        private void PasteListExcel(int level)
        {
            // Any exception, including a bad FmeaID setting or a non-numeric Tag, is caught at the
            // end of this method.
            try
            {
                // Used only in the message texts.
                string what = level == 2 ? "Requirement" : "Failure Mode";
                TreeNode sel = tvFMEA.SelectedNode;
                // Only the parent level or the pasted level is accepted: for level 3 a selected
                // node at level 2 or 3 passes, anything else shows the message and stops.
                if (sel == null || sel.Level < level - 1 || sel.Level > level)
                {
                    MessageBox.Show("Please select " + (level == 2 ? "a Function or a Requirement" : "a Requirement or a Failure Mode") + " to Paste " + what + " Branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A selected sibling gives its parent; a selected parent is used as it is.
                TreeNode parent = sel.Level == level ? sel.Parent : sel;
                // For requirements the parent is the function; for failure modes the parent is a
                // requirement, and the function sits one level above it.
                TreeNode func = level == 2 ? parent : parent.Parent;
                bool acc = FMEAWindows.Properties.Settings.Default.Database == "AccessDB";
                int fmeaid = int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID);
                // The item node is always the function's parent.
                string itemText = ReplaceSingleQuotes_Underscore(func.Parent.Text);
                // The id is resolved down the tree and ends as the id of the node that will own
                // the new rows. A Process FMEA reads the item id from the item node's Tag, a
                // Design FMEA looks it up by text; then the function id is found, and for level 3
                // the requirement id as well.
                int id = txt_FMEAtype.Text != "Design FMEA" ? Convert.ToInt32(func.Parent.Tag) : acc ? con.getItemID(fmeaid, itemText) : sqlcon.getItemID(fmeaid, itemText);
                id = acc ? con.getFuncID(id, ReplaceSingleQuotes_Underscore(func.Text)) : sqlcon.getFuncID(id, ReplaceSingleQuotes_Underscore(func.Text));
                if (level == 3)
                    id = acc ? con.getReqID(id, ReplaceSingleQuotes_Underscore(parent.Text)) : sqlcon.getReqID(id, ReplaceSingleQuotes_Underscore(parent.Text));
                // Splits on "\n" and "\r" only, so unlike the item and function pastes a "|" stays
                // inside the text; empty lines are dropped.
                string[] lines = Clipboard.GetText().Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines)
                {
                    string text = ReplaceSingleQuotes_Underscore(line);
                    // Counts existing requirements, or failure modes, with the same text under the
                    // resolved parent id.
                    int same = level == 2 ? (acc ? con.getSameReqCnt(id, text) : sqlcon.getSameReqCnt(id, text)) : (acc ? con.getSameFMCnt(id, text) : sqlcon.getSameFMCnt(id, text));
                    // All lines are checked first, so one duplicate cancels the paste before
                    // anything is inserted.
                    if (same != 0)
                    {
                        MessageBox.Show("Same " + what + " already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // A selected parent appends at the end of its children; a selected sibling inserts
                // straight after itself. With the sibling at index 1, three lines land at 2, 3 and
                // 4.
                int at = sel == parent ? parent.Nodes.Count : sel.Index + 1;
                foreach (string line in lines)
                {
                    string text = ReplaceSingleQuotes_Underscore(line);
                    // The node keeps the clipboard text as it is, while the database gets the
                    // ReplaceSingleQuotes_Underscore form; image index is 3 for a requirement and
                    // 4 for a failure mode.
                    TreeNode node = new TreeNode(line, level + 1, level + 1);
                    if (level == 2 && acc)
                    {
                        // The new id is read back right after the insert and stored in the node
                        // Tag.
                        con.insertNewReq(id, text, 0).ExecuteNonQuery();
                        node.Tag = con.readNewReqID();
                    }
                    else if (level == 2)
                    {
                        sqlcon.insertNewReq(id, text, 0).ExecuteNonQuery();
                        node.Tag = sqlcon.readNewReqID();
                    }
                    else
                    {
                        if (acc)
                        {
                            // Failure modes are inserted with 0 and "- Select -" as the last two
                            // arguments.
                            con.insertNewFM(id, text, 0, "- Select -").ExecuteNonQuery();
                            node.Tag = con.readNewFMID();
                        }
                        else
                        {
                            sqlcon.insertNewFM(id, text, 0, "- Select -").ExecuteNonQuery();
                            node.Tag = sqlcon.readNewFMID();
                        }
                        // Each new failure mode gets a gray placeholder child that carries the
                        // same failure mode id in its Tag.
                        node.Nodes.Add("Double Click to Goto Effects and Causes").ForeColor = System.Drawing.Color.Gray;
                        node.Nodes[0].Tag = node.Tag;
                    }
                    // at is raised after each insert, so the lines keep their clipboard order.
                    parent.Nodes.Insert(at++, node);
                }
                //Update the display order of the requirements or failure modes
                for (int i = 0; i < parent.Nodes.Count; i++)
                {
                    // Renumbers every child of the parent from 1 in tree order, matched by text
                    // under the parent id, so existing siblings shift to make room for the new
                    // ones.
                    string text = ReplaceSingleQuotes_Underscore(parent.Nodes[i].Text);
                    if (level == 2 && acc)
                        con.updateReqDisplayOrder(id, text, i + 1).ExecuteNonQuery();
                    else if (level == 2)
                        sqlcon.updateReqDisplayOrder(id, text, i + 1).ExecuteNonQuery();
                    else if (acc)
                        con.updateFMDisplatOrder(id, text, i + 1).ExecuteNonQuery();
                    else
                        sqlcon.updateFMDisplatOrder(id, text, i + 1).ExecuteNonQuery();
                }
                // Opens the parent so the pasted nodes are visible.
                parent.ExpandAll();
                // This method closes the connection once, at the end, rather than after each call.
                if (acc) con.CloseConnection(); else sqlcon.CloseConnection();
            }
            catch (Exception ex)
            {
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion
    }
}

/*
 * Handles the toolbar's edit button for the FMEA tree by working out the selected node's level
 * from its Parent chain and renaming that node through a frmEdit dialog. Top-level nodes are Items
 * in a Design FMEA or Process Steps in a Process FMEA, and the levels below them are Functions,
 * Requirements and Failure Modes, where a Failure Mode also carries a classification. For each
 * level the handler resolves database IDs from the top-level node down to the node's parent, runs
 * a duplicate-count query, and only on a count of 0 runs the update command it gets back and
 * renames the tree node. Database calls go to con when the Database setting is AccessDB and to
 * sqlcon when it is SqlDB, usually followed by CloseConnection on the same helper. The dialog
 * repeats until the user cancels or a non-empty, non-duplicate name is saved, and any exception
 * runs removemasterentry before its message is shown.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace FMEAWindows
{
    public partial class frmFMEATree : Form
    {

        //------------------------
        // Edit Node
        //------------------------
        private void tsbtnEditIFnRFm_Click(object sender, EventArgs e)
        {
            // Any exception thrown by the code below ends up in the catch block at the end.
            // Examples are int.Parse or Convert.ToInt32 on a missing or non-numeric Tag, or a
            // failing database call.
            try
            {
                // The level tests below must stay in this order. Each one dereferences one more
                // Parent, and only the failed test before it has shown that this Parent is not
                // null. Nodes five or more levels deep match no branch, so nothing happens for
                // them.
                if (tvFMEA.SelectedNode != null)
                {
                    // Edit Item/Process
                    if (tvFMEA.SelectedNode.Parent == null && tvFMEA.Nodes[0].Text == tvFMEA.SelectedNode.Text)
                    {

                    }
                    else if (tvFMEA.SelectedNode.Parent == null)
                    {
                        // A top-level node other than the one whose text matches the first root
                        // node is an Item or a Process Step, chosen by the FMEA type text. If the
                        // type text is neither value, the dialog is created but never shown.
                        frmEdit edit = new frmEdit();

                        // Design FMEA: the top-level node is an Item, and its tree text is its
                        // full name.
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            edit.lblEdit.Text = "Edit Item : ";
                            edit.Text = "Edit Item";
                            edit.txtEdit.Text = tvFMEA.SelectedNode.Text;
                            // The classification controls are only shown when a Failure Mode is
                            // edited, so each other branch hides them explicitly on its own dialog
                            // instance.
                            edit.lblClassificationEdit.Visible = false;
                            edit.cmbClassificationEdit.Visible = false;

                            // The same frmEdit instance is shown on each pass of the loop. Text
                            // the user typed stays in the box when the dialog is shown again after
                            // a rejected entry.
                            DialogResult dr = DialogResult.None;

                            while (true)
                            {
                                // ShowDialog returns OK only when the user confirms. Any other
                                // result falls through to the break at the end of the loop and
                                // leaves the node and the database unchanged.
                                dr = edit.ShowDialog();

                                if (dr == DialogResult.OK)
                                {
                                    // An empty name is rejected with a message, and the loop shows
                                    // the dialog again without breaking.
                                    if (edit.txtEdit.Text != "")
                                    {
                                        // The current FMEA's ID comes from the application
                                        // settings, and int.Parse turns it back into a number for
                                        // each query.
                                        string fmeaId = Properties.Settings.Default.FmeaID.ToString();

                                        // The new name goes through ReplaceSingleQuotes_Underscore
                                        // before the duplicate check, and the old node text goes
                                        // through the same call before the update, so both are
                                        // handled the same way.
                                        string editText = ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString());

                                        // For an Item, pFuncId holds the Item's own ID. It is read
                                        // from the node's Tag when one is set, and otherwise
                                        // looked up by the form's Tag and the node text.
                                        int pFuncId = 0;
                                        int itemCount = 0;

                                        //Get the parentFuncId of the selected node - use the itemId of the selected node
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            //check whether node is tagged or not
                                            //if tagged no need to genrate itemID  
                                            if (tvFMEA.SelectedNode.Tag != null)
                                                pFuncId = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                                            else
                                                pFuncId = con.getItemID(int.Parse(this.Tag.ToString()), tvFMEA.SelectedNode.Text);
                                            // The connection is closed between the ID lookup and
                                            // the duplicate count. The same close-after-call
                                            // pattern repeats for the database calls below.
                                            con.CloseConnection();
                                            // The count query receives the FMEA ID, the new name
                                            // and the Item's own ID. A result of 0 is the only
                                            // case that lets the rename go ahead.
                                            itemCount = con.getSameItemCntEdit(int.Parse(fmeaId), editText, pFuncId);
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            //check whether node is tagged or not
                                            //if tagged no need to genrate itemID       

                                            if (tvFMEA.SelectedNode.Tag != null)
                                                pFuncId = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                                            else
                                                pFuncId = sqlcon.getItemID(int.Parse(this.Tag.ToString()), tvFMEA.SelectedNode.Text);
                                            sqlcon.CloseConnection();
                                            itemCount = sqlcon.getSameItemCntEdit(int.Parse(fmeaId), editText, pFuncId);
                                            sqlcon.CloseConnection();
                                        }

                                        // The update runs only when the count is 0. Any other
                                        // count shows a message and sends the loop back to the
                                        // dialog.
                                        if (itemCount == 0)
                                        {
                                            if (Properties.Settings.Default.Database == "AccessDB")
                                            {
                                                // The node's current text is passed as the third
                                                // argument, so the tree node must not be renamed
                                                // until after this command has been built and
                                                // executed.
                                                OleDbCommand dbCmd = con.updateItemDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), int.Parse(fmeaId), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                                dbCmd.ExecuteNonQuery();
                                                con.CloseConnection();
                                            }
                                            else if (Properties.Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand dbCmd = sqlcon.updateItemDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), int.Parse(fmeaId), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                                dbCmd.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                            }

                                            // The tree node is renamed only after the database
                                            // update has run, so the tree matches what was just
                                            // saved.
                                            tvFMEA.SelectedNode.Text = edit.txtEdit.Text;
                                            // The edit box is cleared after a successful save.
                                            edit.txtEdit.Text = "";
                                        }
                                        else
                                        {
                                            MessageBox.Show("Same Item already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            // continue shows the dialog again with the rejected
                                            // name still in the box, so the user can correct it.
                                            continue;
                                        }
                                        // Reached only after a successful save, which ends the
                                        // loop.
                                        break;
                                    }
                                    else
                                    {
                                        // There is no break here, so the while loop shows the
                                        // dialog again.
                                        MessageBox.Show("Please specify the Item name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                                else
                                {
                                    // Cancel or any other non-OK result leaves the loop without
                                    // saving anything.
                                    break;
                                }
                            }
                        }
                        else if (txt_FMEAtype.Text == "Process FMEA")
                        {
                            // Process FMEA: the top-level node is a Process Step. Its tree text
                            // can be "step id : name", so the dialog is filled from the database
                            // instead of from the node text.
                            edit.lblEdit.Text = "Edit Process Step : ";
                            edit.Text = "Edit Process Step";

                            // The Process Step ID field is shown only in this branch. Its value is
                            // checked for duplicates and saved together with the name.
                            edit.lbl_processstepid.Visible = true;
                            edit.txt_processstepid.Visible = true;

                            //Process Step ID
                            int itemId = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());

                            // itemId comes from the node's Tag, read just above. A node without a
                            // Tag throws at that line and goes straight to the catch block.
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // The stored description and Process Step ID for itemId fill the
                                // two text boxes, so the user edits the bare name and not the
                                // combined tree text.
                                edit.txtEdit.Text = con.getItemDesc(itemId);
                                edit.txt_processstepid.Text = con.getProcessStepID(itemId);
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                edit.txtEdit.Text = sqlcon.getItemDesc(itemId);
                                edit.txt_processstepid.Text = sqlcon.getProcessStepID(itemId);
                            }

                            // Classification does not apply to Process Steps, so its controls stay
                            // hidden.
                            edit.lblClassificationEdit.Visible = false;
                            edit.cmbClassificationEdit.Visible = false;

                            DialogResult dr = DialogResult.None;

                            // This loop uses the same OK, empty-name, duplicate and cancel
                            // handling as the Item loop above.
                            while (true)
                            {
                                dr = edit.ShowDialog();

                                if (dr == DialogResult.OK)
                                {
                                    if (edit.txtEdit.Text != "")
                                    {
                                        // The FMEA ID is read again on each pass, and every query
                                        // in this pass uses it.
                                        string fmeaId = Properties.Settings.Default.FmeaID.ToString();

                                        string editText = ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString());

                                        // When the node has a Tag, pFuncId equals itemId, the
                                        // Process Step's own ID.
                                        int pFuncId = 0; // var of ParentFunction Id
                                        //Get the parentFuncId of the selected node - use the itemId of the selected node

                                        //check whether node is tagged or not
                                        //if tagged no need to genrate itemID
                                        if (tvFMEA.SelectedNode.Tag != null)
                                            pFuncId = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                                        else
                                        {

                                            // Without a Tag, the ID is looked up by name using
                                            // part of the node's tree text.
                                            string nodetext = tvFMEA.SelectedNode.Text;

                                            //this item selected node is having format as [processstepid:itemname] so we need to split it and then if processstepid is present then take itemname 
                                            //and pass it for getting itemid
                                            String[] words = null;
                                            char[] delimiter = new char[] { ':' };

                                            // The text is split at every colon, and words[0] is
                                            // the part before the first colon. For example, "P10 :
                                            // Weld" gives "P10 " and then "P10" after Trim. A text
                                            // with no colon is kept whole.
                                            words = nodetext.Split(delimiter);

                                            String nodetextitem = words[0].ToString();
                                            nodetextitem = nodetextitem.Trim();

                                            if (Properties.Settings.Default.Database == "AccessDB")
                                            {
                                                // The lookup uses the form's Tag parsed as an int,
                                                // not the FMEA ID from the settings.
                                                pFuncId = con.getItemID(int.Parse(this.Tag.ToString()), ReplaceSingleQuotes_Underscore(nodetextitem));
                                                con.CloseConnection();
                                            }
                                            else if (Properties.Settings.Default.Database == "SqlDB")
                                            {

                                                pFuncId = sqlcon.getItemID(int.Parse(this.Tag.ToString()), ReplaceSingleQuotes_Underscore(nodetextitem));
                                                sqlcon.CloseConnection();
                                            }

                                        }

                                        // processstepidCount stays 0 when the Process Step ID box
                                        // is empty, so an empty ID never counts as a duplicate.
                                        int processstepidCount = 0;
                                        if (edit.txt_processstepid.Text != "")
                                        {
                                            // The entered Process Step ID is checked against the
                                            // others in this FMEA, together with pFuncId.
                                            string txt_processstepidtext = ReplaceSingleQuotes_Underscore(edit.txt_processstepid.Text.ToString());

                                            if (Properties.Settings.Default.Database == "AccessDB")
                                                processstepidCount = con.getSameprocessstepidCntEdit(int.Parse(fmeaId), txt_processstepidtext, pFuncId);
                                            else if (Properties.Settings.Default.Database == "SqlDB")
                                                processstepidCount = sqlcon.getSameprocessstepidCntEdit(int.Parse(fmeaId), txt_processstepidtext, pFuncId);
                                        }

                                        // The name count is separate from the step ID count, and
                                        // both have to be 0 before anything is saved.
                                        int itemCount = 0;
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            itemCount = con.getSameItemCntEdit(int.Parse(fmeaId), editText, pFuncId);
                                            con.CloseConnection();

                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {

                                            itemCount = sqlcon.getSameItemCntEdit(int.Parse(fmeaId), editText, pFuncId);
                                            sqlcon.CloseConnection();
                                        }

                                        // A duplicate name or a duplicate step ID alone is enough
                                        // to reject the edit.
                                        if (itemCount == 0 && processstepidCount == 0)
                                        {
                                            if (Properties.Settings.Default.Database == "AccessDB")
                                            {
                                                // The current description is read again from the
                                                // database with getItemDesc(itemId) and passed as
                                                // the old name, because the tree text may carry the
                                                // step ID prefix. The new name, the new step ID and
                                                // itemId are passed as well.
                                                OleDbCommand dbCmd = con.updateProcessStepDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), int.Parse(fmeaId), ReplaceSingleQuotes_Underscore(con.getItemDesc(itemId)), ReplaceSingleQuotes_Underscore(edit.txt_processstepid.Text.ToString()), itemId);
                                                dbCmd.ExecuteNonQuery();
                                                con.CloseConnection();
                                            }
                                            else if (Properties.Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand dbCmd = sqlcon.updateProcessStepDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), int.Parse(fmeaId), ReplaceSingleQuotes_Underscore(sqlcon.getItemDesc(itemId)), ReplaceSingleQuotes_Underscore(edit.txt_processstepid.Text.ToString()), itemId);
                                                dbCmd.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                            }

                                            // The tree text is rebuilt in the same form the split
                                            // above reads. For example, step ID "P10" and name
                                            // "Weld" give "P10 : Weld", and an empty step ID gives
                                            // just "Weld".
                                            if (edit.txt_processstepid.Text != "")
                                                tvFMEA.SelectedNode.Text = edit.txt_processstepid.Text + " : " + edit.txtEdit.Text;
                                            else
                                                tvFMEA.SelectedNode.Text = edit.txtEdit.Text;

                                            edit.txtEdit.Text = "";
                                        }
                                        else
                                        {
                                            // One message covers both kinds of duplicate, and
                                            // continue shows the dialog again with the entered
                                            // values kept.
                                            MessageBox.Show("Same Process Step Name or Process Step ID already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            continue;
                                        }
                                        // Reached only after a successful save.
                                        break;
                                    }
                                    else
                                    {
                                        // The empty-name message is shown, and the loop shows the
                                        // dialog again.
                                        MessageBox.Show("Please specify the Process Step name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                                else
                                {
                                    // Cancelling leaves both the Process Step and its ID
                                    // unchanged.
                                    break;
                                }
                            }
                        }
                    }
                    // Edit Function
                    else if (tvFMEA.SelectedNode.Parent.Parent == null)
                    {
                        // A node whose parent is a top-level node is a Function. Its tree text is
                        // its name and fills the dialog.
                        frmEdit edit = new frmEdit();

                        edit.lblEdit.Text = "Edit Function : ";
                        edit.Text = "Edit Function";

                        edit.lblClassificationEdit.Visible = false;
                        edit.cmbClassificationEdit.Visible = false;

                        // The node text is used as the starting value of the dialog.
                        edit.txtEdit.Text = tvFMEA.SelectedNode.Text;

                        DialogResult dr = DialogResult.None;

                        while (true)
                        {
                            // This loop uses the same OK, empty-name, duplicate and cancel
                            // handling as the loops above.
                            dr = edit.ShowDialog();

                            if (dr == DialogResult.OK)
                            {
                                if (edit.txtEdit.Text != "")
                                {
                                    string fmeaId = Properties.Settings.Default.FmeaID.ToString();
                                    // The parent node is the Item or Process Step that owns this
                                    // Function.
                                    string selNodeParent = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
                                    string editText = ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString());

                                    int pFuncId = 0;
                                    // Design FMEA: the parent Item's ID is looked up by the FMEA
                                    // ID and the parent's text.
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            pFuncId = con.getItemID(int.Parse(fmeaId), selNodeParent);
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            pFuncId = sqlcon.getItemID(int.Parse(fmeaId), selNodeParent);
                                            sqlcon.CloseConnection();
                                        }
                                    }
                                    // Process FMEA: the parent's ID is read from the parent node's
                                    // Tag, and a missing Tag throws. For any other FMEA type,
                                    // pFuncId stays 0.
                                    if (txt_FMEAtype.Text == "Process FMEA")
                                        //in case of process FMEA pFuncId and ProcessID is same and it is already stored in node as Tag
                                        pFuncId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag.ToString());

                                    // GET FuncID
                                    int funcId = 0;
                                    // funcId is the ID of the Function under its current name,
                                    // found within the parent given by pFuncId.
                                    if (Properties.Settings.Default.Database == "AccessDB")
                                        funcId = con.getFuncID(pFuncId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                    else if (Properties.Settings.Default.Database == "SqlDB")
                                        funcId = sqlcon.getFuncID(pFuncId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));

                                    // The duplicate count receives the parent ID, the new name and
                                    // the Function's own ID.
                                    int funcCount = 0;
                                    if (Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        funcCount = con.getSameFuncCntEdit(pFuncId, editText, funcId);
                                        con.CloseConnection();
                                    }
                                    else if (Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        funcCount = sqlcon.getSameFuncCntEdit(pFuncId, editText, funcId);
                                        sqlcon.CloseConnection();
                                    }

                                    // The rename is saved only when the count is 0.
                                    if (funcCount == 0)
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The update receives the new name, the parent ID and
                                            // the current node text. The node is therefore renamed
                                            // only after this call.
                                            OleDbCommand dbCmd = con.updateFuncDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), pFuncId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            dbCmd.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand dbCmd = sqlcon.updateFuncDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), pFuncId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            dbCmd.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        // The tree text is changed after the database update has
                                        // run.
                                        tvFMEA.SelectedNode.Text = edit.txtEdit.Text;
                                        edit.txtEdit.Text = "";
                                    }
                                    else
                                    {
                                        // continue shows the dialog again with the rejected name
                                        // still in the box.
                                        MessageBox.Show("Same function already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        continue;
                                    }

                                    break;
                                }
                                else
                                {
                                    // Empty name: a message is shown, and the loop shows the
                                    // dialog again.
                                    MessageBox.Show("Please specify the Function name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            else
                            {
                                break;
                            }

                        }
                    }
                    // Edit Requirement
                    else if (tvFMEA.SelectedNode.Parent.Parent.Parent == null)
                    {
                        // A node two levels below a top-level node is a Requirement. Its
                        // grandparent is the Item or Process Step, and its parent is the Function.
                        frmEdit edit = new frmEdit();

                        edit.lblEdit.Text = "Edit Requirement : ";
                        edit.Text = "Edit Requirement";

                        edit.lblClassificationEdit.Visible = false;
                        edit.cmbClassificationEdit.Visible = false;


                        // The current Requirement text fills the dialog.
                        edit.txtEdit.Text = tvFMEA.SelectedNode.Text;

                        DialogResult dr = DialogResult.None;

                        while (true)
                        {
                            // This loop uses the same OK, empty-name, duplicate and cancel
                            // handling as the loops above.
                            dr = edit.ShowDialog();

                            if (dr == DialogResult.OK)
                            {
                                if (edit.txtEdit.Text != "")
                                {
                                    string fmeaId = Properties.Settings.Default.FmeaID.ToString();
                                    // The three node texts are prepared once per pass to resolve
                                    // the ID chain from the top-level node down to the Requirement
                                    // itself.
                                    string selParentParent = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
                                    string selParentText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
                                    string selNodeText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    string editText = ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString());

                                    int pFuncId = 0;
                                    // Design FMEA: the top-level ID is found by the grandparent's
                                    // text.
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            pFuncId = con.getItemID(int.Parse(fmeaId), selParentParent);
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            pFuncId = sqlcon.getItemID(int.Parse(fmeaId), selParentParent);
                                            sqlcon.CloseConnection();
                                        }
                                    }
                                    
                                    // Process FMEA: the top-level ID is read from the grandparent
                                    // node's Tag.
                                    if (txt_FMEAtype.Text == "Process FMEA")
                                        //in case of process FMEA pFuncId and ProcessID is same and it is already stored in node as Tag
                                        pFuncId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Tag.ToString());

                                    int funcId = 0;
                                    int reqId = 0;
                                    int reqCount = 0;
                                    // The IDs are resolved in a fixed order. The top-level ID
                                    // gives the Function ID by the parent's text, and the Function
                                    // ID gives the Requirement ID by the current node text. Each
                                    // later lookup needs the ID found before it.
                                    if (Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        funcId = con.getFuncID(pFuncId, selParentText);
                                        con.CloseConnection();
                                        reqId = con.getReqID(funcId, selNodeText);
                                        con.CloseConnection();

                                        // The duplicate count receives the Function ID, the new
                                        // name and the Requirement's own ID.
                                        reqCount = con.getSameReqCntEdit(funcId, editText, reqId);
                                        con.CloseConnection();
                                    }
                                    else if (Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        funcId = sqlcon.getFuncID(pFuncId, selParentText);
                                        sqlcon.CloseConnection();
                                        reqId = sqlcon.getReqID(funcId, selNodeText);
                                        sqlcon.CloseConnection();

                                        reqCount = sqlcon.getSameReqCntEdit(funcId, editText, reqId);
                                        sqlcon.CloseConnection();
                                    }

                                    // The update runs only when no duplicate is counted.
                                    if (reqCount == 0)
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The update receives the new name, the Function ID
                                            // and the current node text, so the node is renamed
                                            // afterwards.
                                            OleDbCommand dbCmd = con.updateReqDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), funcId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            dbCmd.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand dbCmd = sqlcon.updateReqDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), funcId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            dbCmd.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        // The tree node takes the saved name.
                                        tvFMEA.SelectedNode.Text = edit.txtEdit.Text;
                                        edit.txtEdit.Text = "";
                                    }
                                    else
                                    {
                                        // continue shows the dialog again with the rejected text
                                        // kept.
                                        MessageBox.Show("Same requirement already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        continue;
                                    }

                                    break;
                                }
                                else
                                {
                                    // Empty name: a message is shown, and the loop shows the
                                    // dialog again.
                                    MessageBox.Show("Please specify the Requirement name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            else
                            {
                                // Cancel leaves the Requirement unchanged.
                                break;
                            }

                        }
                        
                    }
                    // Edit Failuremode
                    else if (tvFMEA.SelectedNode.Parent.Parent.Parent.Parent == null)
                    {
                        // A node three levels below a top-level node is a Failure Mode. Unlike the
                        // other levels, its IDs and classification are resolved once, before the
                        // dialog opens, and are reused on every pass of the loop.
                        string fmeaId = Properties.Settings.Default.FmeaID.ToString();
                        string selParentParentText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
                        string selParentText = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());

                        int pFuncId = 0;

                        // Design FMEA: the top-level ID is looked up by the great-grandparent's
                        // text.
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                pFuncId = con.getItemID(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text));
                                con.CloseConnection();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                pFuncId = sqlcon.getItemID(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text));
                                sqlcon.CloseConnection();
                            }
                        }
                        else if (txt_FMEAtype.Text == "Process FMEA")
                        {
                            //this node parent parent parent is shows ItemNode So we need to get the ItemId to get the FuncId

                            //we have stored itemId as Tag attribute for this node
                            //check whether the Tag attributre is null or contains itemId
                            //if node is tagged, no need to genrate itemID
                            if (tvFMEA.SelectedNode.Parent.Parent.Parent.Tag != null)
                                pFuncId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString());
                            else
                            {

                                // Without a Tag on the top-level node, the ID is looked up by name
                                // using part of its tree text.
                                string nodetext = tvFMEA.SelectedNode.Parent.Parent.Parent.Text;

                                //this item selected node is having format as [processstepid:itemname] so we need to split it and then if processstepid is present then take itemname 
                                //and pass it for getting itemid
                                String[] words = null;
                                char[] delimiter = new char[] { ':' };

                                // With a limit of 2, only the first colon splits the text, and the
                                // last piece is used. For example, "P10 : Weld" gives " Weld",
                                // which becomes "Weld" after Trim. Text without a colon stays
                                // whole.
                                words = nodetext.Split(delimiter, 2);

                                String nodetextitem = words[words.Length - 1].ToString();
                                nodetextitem = nodetextitem.Trim();


                                // As in the Process Step branch, this lookup uses the form's Tag
                                // parsed as an int.
                                if (Properties.Settings.Default.Database == "AccessDB")
                                    pFuncId = con.getItemID(int.Parse(this.Tag.ToString()), ReplaceSingleQuotes_Underscore(nodetextitem));
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                    pFuncId = sqlcon.getItemID(int.Parse(this.Tag.ToString()), ReplaceSingleQuotes_Underscore(nodetextitem));

                            }
                        }

                        // classification starts empty and is replaced by the stored value for this
                        // Failure Mode.
                        int funcId = 0;
                        int reqId = 0;
                        string classification = ""; //For classification combobox

                        //Get function Id
                        //Get Requirement ID
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The lookups follow the same chain as for Requirements: top-level ID,
                            // then Function by the grandparent's text, then Requirement by the
                            // parent's text.
                            funcId = con.getFuncID(pFuncId, selParentParentText);
                            con.CloseConnection();
                            reqId = con.getReqID(funcId, selParentText);
                            con.CloseConnection();

                            //Get Classification
                            classification = con.getClassification(reqId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                            // The stored classification is looked up by the Requirement ID and the
                            // Failure Mode's current text.
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            funcId = sqlcon.getFuncID(pFuncId, selParentParentText);
                            sqlcon.CloseConnection();
                            reqId = sqlcon.getReqID(funcId, selParentText);
                            sqlcon.CloseConnection();

                            //Get Classification
                            classification = sqlcon.getClassification(reqId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                            sqlcon.CloseConnection();
                        }

                        // The dialog is created only after the lookups, so it can be filled with
                        // the classification.
                        frmEdit edit = new frmEdit();

                        edit.lblEdit.Text = "Edit Failure Mode : ";
                        edit.Text = "Edit Failure Mode";

                        // This is the only branch that shows the classification controls.
                        edit.lblClassificationEdit.Visible = true;
                        edit.cmbClassificationEdit.Visible = true;

                        edit.txtEdit.Text = tvFMEA.SelectedNode.Text;
                        // The combo box starts on the stored classification.
                        edit.cmbClassificationEdit.SelectedItem = classification;

                        DialogResult dr = DialogResult.None;

                        // reqId is fixed before the loop, so each retry checks and saves under the
                        // same Requirement.
                        while (true)
                        {
                            dr = edit.ShowDialog();

                            if (dr == DialogResult.OK)
                            {
                                if (edit.txtEdit.Text != "")
                                {
                                    // The new name is prepared the same way as the names used in
                                    // the other branches.
                                    string editText = ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString());
                                    // SelectedItem is null when no classification is selected. The
                                    // classification text is then empty.
                                    string comboText = Convert.ToString(edit.cmbClassificationEdit.SelectedItem);

                                    // fmId is looked up again on each pass, using the node's
                                    // current text, which has not changed yet.
                                    int fmId = 0;
                                    int fmCount = 0;

                                    if (Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        fmId = con.getFMID(reqId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                        con.CloseConnection();

                                        // The duplicate count receives the Requirement ID, the new
                                        // name and the Failure Mode's own ID.
                                        fmCount = con.getSameFMCntEdit(reqId, editText, fmId);
                                        con.CloseConnection();
                                    }
                                    else if (Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        fmId = sqlcon.getFMID(reqId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                        sqlcon.CloseConnection();

                                        fmCount = sqlcon.getSameFMCntEdit(reqId, editText, fmId);
                                        sqlcon.CloseConnection();
                                    }

                                    // Only a count of 0 lets the name and classification be saved.
                                    if (fmCount == 0)
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The classification text is passed without going
                                            // through ReplaceSingleQuotes_Underscore, along with
                                            // the new name, the Requirement ID and the current
                                            // node text.
                                            OleDbCommand dbCmd = con.updateFMDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), comboText, reqId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            dbCmd.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand dbCmd = sqlcon.updateFMDtls(ReplaceSingleQuotes_Underscore(edit.txtEdit.Text.ToString()), comboText, reqId, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            dbCmd.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        // The tree shows only the name. The classification is
                                        // stored in the database but is not added to the node
                                        // text.
                                        tvFMEA.SelectedNode.Text = edit.txtEdit.Text;
                                        edit.txtEdit.Text = "";
                                    }
                                    else
                                    {
                                        // continue shows the dialog again with both the name and
                                        // the chosen classification kept.
                                        MessageBox.Show("Same failure mode already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        continue;
                                    }

                                    break;
                                }
                                else
                                {
                                    // Empty name: a message is shown, and the loop shows the
                                    // dialog again.
                                    MessageBox.Show("Please specify the Failure Mode name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            else
                            {
                                // Cancel leaves both the name and the classification unchanged.
                                break;
                            }

                        }
                        
                    }

                }
                else
                {
                    // Reached only when no node is selected.
                    MessageBox.Show("Please select a node to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception Excep)
            {
                // removemasterentry runs first for any exception thrown above, before the
                // exception's message is shown.
                removemasterentry();
                // The raw exception message is shown to the user with an error icon.
                MessageBox.Show(Excep.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

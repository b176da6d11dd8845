/*
 * Renames nodes of the FMEA tree and starts a paste-special of a copied branch, both as menu
 * handlers of frmFMEATree. Renaming depends on depth. A top-level node whose text differs from the
 * first root node's is an item or process step, its children are functions, then requirements,
 * then failure modes. Each depth finds its database ids by walking up the parent chain, matching
 * parent text or Tag values, and using the id found at each step. Every rename shows the modal
 * frmEdit dialog, rejects empty text, runs a duplicate count and, only on zero, runs an update
 * command and then renames the node. Data goes through con when the Database setting is "AccessDB"
 * or sqlcon when it is "SqlDB", and both handlers send any exception to a catch that calls
 * removemasterentry first.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public partial class frmFMEATree : Form
    {
       /// <summary>
       /// Chooses what to edit by how many ancestors the selected node has: none for an item or
       /// process step, one for a function, two for a requirement, three for a failure mode. A node
       /// with four or more ancestors matches no branch and nothing happens. Every dialog loop
       /// repeats until a save succeeds. A result other than OK breaks out with the node and the
       /// database left as they were.
       /// </summary>
       private void editbranch_Click(object sender, EventArgs e)
        {
            // A bad int parse, a null Tag, a null SelectedItem or a failing database call at any
            // depth ends the edit in the catch at the bottom.
            try
            {
                // With no selection only the prompt in the final else is shown.
                if ((tvFMEA.SelectedNode) != null)
                {
                    // A top-level node whose text equals the first root node's text gets no
                    // dialog. The test compares text, not identity, so any other top-level node
                    // with that same text is skipped as well.
                    if (tvFMEA.SelectedNode.Parent == null && tvFMEA.Nodes[0].Text ==  tvFMEA.SelectedNode.Text)
                    {
                    }
                    else if (tvFMEA.SelectedNode.Parent == null)
                    {
                        // One dialog instance serves all retries, so text typed before a rejected
                        // save is still in the box when the dialog reopens.
                        frmEdit frmEdit = new frmEdit();

                        // Only the exact texts "Design FMEA" and "Process FMEA" open a dialog
                        // here; any other txt_FMEAtype value leaves the node untouched.
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {

                            frmEdit.lblEdit.Text = "Edit Item : ";
                            frmEdit.Text = "Edit Item";
                            frmEdit.txtEdit.Text = tvFMEA.SelectedNode.Text;
                            // In this method the classification label and combo are shown only for
                            // failure-mode edits, so each other branch hides them.
                            frmEdit.lblClassificationEdit.Visible = false;
                            frmEdit.cmbClassificationEdit.Visible = false;

                            DialogResult result = DialogResult.None;

                            // result starts as None so the loop runs at least once. Each
                            // validation failure below sets it back to None, and the while
                            // condition then reopens the dialog.
                            while (result != DialogResult.OK)
                            {
                                result = frmEdit.ShowDialog();
                                if ((result == DialogResult.OK))
                                {
                                    if (frmEdit.txtEdit.Text != "")
                                    {
                                        // FmeaID is read as text and parsed back with int.Parse
                                        // for each call, so a non-numeric setting throws into the
                                        // catch.
                                        string str_fmeaid = Properties.Settings.Default.FmeaID.ToString();
                                        // The database receives the text after
                                        // ReplaceSingleQuotes_Underscore, while the tree node
                                        // later shows the raw dialog text.
                                        string itemdesc = ReplaceSingleQuotes_Underscore(frmEdit.txtEdit.Text.ToString());

                                        int itemid = 0;
                                        int cnt = 0;
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The item id comes from the node's Tag when one is
                                            // set. Otherwise it is looked up by the form's own
                                            // Tag, parsed as an int, together with the node's
                                            // current text, which has not been renamed yet.
                                            if (tvFMEA.SelectedNode.Tag != null)
                                                itemid = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                                            else
                                                 itemid = con.getItemID(int.Parse(this.Tag.ToString()), tvFMEA.SelectedNode.Text);

                                            // CloseConnection runs here even when the id came from
                                            // the Tag and no lookup was made.
                                            con.CloseConnection();
                                            // The duplicate check gets the FMEA id, the new
                                            // description and the edited item's id; only a result
                                            // of 0 lets the update run.
                                            cnt = con.getSameItemCntEdit(int.Parse(str_fmeaid), itemdesc, itemid);
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            if (tvFMEA.SelectedNode.Tag != null)
                                                itemid = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                                            else
                                                 itemid = sqlcon.getItemID(int.Parse(this.Tag.ToString()), tvFMEA.SelectedNode.Text);

                                            sqlcon.CloseConnection();
                                            cnt = sqlcon.getSameItemCntEdit(int.Parse(str_fmeaid), itemdesc, itemid);
                                            sqlcon.CloseConnection();
                                        }

                                        // With a count of 1 or more the else branch shows a
                                        // message, and the dialog reopens with the typed text
                                        // still in it.
                                        if (cnt == 0)
                                        {
                                            if (Properties.Settings.Default.Database == "AccessDB")
                                            {
                                                // The update gets the new description, the FMEA id
                                                // and the old node text passed through the same
                                                // ReplaceSingleQuotes_Underscore call as the new
                                                // text. The node therefore has to keep its old text
                                                // until the command has run.
                                                OleDbCommand cmd_update = con.updateItemDtls(itemdesc, int.Parse(str_fmeaid), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                                cmd_update.ExecuteNonQuery();
                                                con.CloseConnection();
                                            }
                                            else if (Properties.Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd_update = sqlcon.updateItemDtls(itemdesc, int.Parse(str_fmeaid), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                                cmd_update.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                            }

                                            // The node is renamed only after ExecuteNonQuery
                                            // returns. If the update throws, the catch runs and
                                            // the tree still shows the old name. txtEdit is
                                            // cleared afterwards, and the loop ends because result
                                            // is still OK.
                                            tvFMEA.SelectedNode.Text = frmEdit.txtEdit.Text;
                                            frmEdit.txtEdit.Text = "";
                                        }
                                        else
                                        {
                                            MessageBox.Show("Same Item already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            // Setting result to None makes the while condition
                                            // reopen the dialog instead of leaving the loop.
                                            result = DialogResult.None;
                                        }

                                    }
                                    else
                                    {
                                        // Empty text is refused before any database work, and the
                                        // reset below makes the dialog reopen.
                                        MessageBox.Show("Please specify the Item name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        result = DialogResult.None;
                                    }
                                }
                                else
                                    break;
                            } // end of while
                        }  //Design FMEA
                        else if (txt_FMEAtype.Text == "Process FMEA")
                        {
                            // Process steps show an extra step-id field. Both fields are filled
                            // from the database by item id rather than from the node text, because
                            // the node text can hold the id and the description together.
                            frmEdit.lblEdit.Text = "Edit Process Step : ";
                            frmEdit.Text = "Edit Process Step";
                            frmEdit.lbl_processstepid.Visible = true;
                            frmEdit.txt_processstepid.Visible = true;
                            // Precondition for process steps: the node's Tag must hold the item
                            // id. A null Tag throws here, before the dialog ever opens, and the
                            // catch reports it.
                            int itemid = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                frmEdit.txtEdit.Text = con.getItemDesc(itemid);
                                frmEdit.txt_processstepid.Text = con.getProcessStepID(itemid);
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                frmEdit.txtEdit.Text = sqlcon.getItemDesc(itemid);
                                frmEdit.txt_processstepid.Text = sqlcon.getProcessStepID(itemid);
                            }
                            frmEdit.lblClassificationEdit.Visible = false;
                            frmEdit.cmbClassificationEdit.Visible = false;

                            DialogResult result = DialogResult.None;

                            while (result != DialogResult.OK)
                            {
                                result = frmEdit.ShowDialog();
                                if ((result == DialogResult.OK))
                                {
                                    if (frmEdit.txtEdit.Text != "")
                                    {
                                        string str_fmeaid = Properties.Settings.Default.FmeaID.ToString();
                                        string itemdesc = ReplaceSingleQuotes_Underscore(frmEdit.txtEdit.Text.ToString());

                                        int itemid1 = 0;
                                        // Uses the Tag id when present. Otherwise it rebuilds a
                                        // lookup key from the node text.
                                        if (tvFMEA.SelectedNode.Tag != null)
                                            itemid1 = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                                        else
                                        {
                                            string str = tvFMEA.SelectedNode.Text;
                                            string[] strSplt = null;
                                            char[] splitter = { ':' };
                                            // Splitting on ':' and trimming the first piece turns
                                            // "P10 : Weld" into "P10". A text with no ':' gives
                                            // the whole text, trimmed.
                                            strSplt = str.Split(splitter);
                                            string str1 = strSplt[0].ToString();
                                            str1 = str1.Trim();

                                            if (Properties.Settings.Default.Database == "AccessDB")
                                            {
                                                // The key from the split is looked up under the
                                                // form's own Tag, parsed as an int, just as in the
                                                // Design FMEA branch.
                                                itemid1 = con.getItemID(int.Parse(this.Tag.ToString()), ReplaceSingleQuotes_Underscore(str1));
                                                con.CloseConnection();
                                            }
                                            else if (Properties.Settings.Default.Database == "SqlDB")
                                            {
                                                itemid1 = sqlcon.getItemID(int.Parse(this.Tag.ToString()), ReplaceSingleQuotes_Underscore(str1));
                                                sqlcon.CloseConnection();
                                            }
                                        }

                                        int cnt1 = 0;
                                        // The step-id clash check runs only when a step id was
                                        // entered; with an empty box cnt1 stays 0.
                                        if (frmEdit.txt_processstepid.Text != "")
                                        {
                                            string processstepid = ReplaceSingleQuotes_Underscore(frmEdit.txt_processstepid.Text.ToString());
                                            if (Properties.Settings.Default.Database == "AccessDB")
                                                cnt1 = con.getSameprocessstepidCntEdit(int.Parse(str_fmeaid), processstepid, itemid1);
                                            else if (Properties.Settings.Default.Database == "SqlDB")
                                                cnt1 = sqlcon.getSameprocessstepidCntEdit(int.Parse(str_fmeaid), processstepid, itemid1);
                                        }

                                        int cnt = 0;
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The description clash check runs for every save,
                                            // using the same FMEA id and item id as the step-id
                                            // check.
                                            cnt = con.getSameItemCntEdit(int.Parse(str_fmeaid), itemdesc, itemid1);
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            cnt = sqlcon.getSameItemCntEdit(int.Parse(str_fmeaid), itemdesc, itemid1);
                                            sqlcon.CloseConnection();
                                        }
                                        // Both counts must be zero. A clash in either the name or
                                        // the step id blocks the save and shows one combined
                                        // message.
                                        if (cnt == 0 && cnt1 == 0)
                                        {
                                            if (Properties.Settings.Default.Database == "AccessDB")
                                            {
                                                // The old description for the update is read from
                                                // the database again by itemid instead of being
                                                // taken from the node. The command also gets the new
                                                // step id and itemid.
                                                OleDbCommand cmd_update = con.updateProcessStepDtls(itemdesc, int.Parse(str_fmeaid), ReplaceSingleQuotes_Underscore(con.getItemDesc(itemid)), ReplaceSingleQuotes_Underscore(frmEdit.txt_processstepid.Text.ToString()), itemid);
                                                cmd_update.ExecuteNonQuery();
                                                con.CloseConnection();
                                            }
                                            else if (Properties.Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd_update = sqlcon.updateProcessStepDtls(itemdesc, int.Parse(str_fmeaid), ReplaceSingleQuotes_Underscore(sqlcon.getItemDesc(itemid)), ReplaceSingleQuotes_Underscore(frmEdit.txt_processstepid.Text.ToString()), itemid);
                                                cmd_update.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                            }

                                            // Rebuilds the node text in the "id : description"
                                            // form that the split above takes apart, for example
                                            // "P10" and "Weld" give "P10 : Weld". With no step id
                                            // it uses the bare description.
                                            if (frmEdit.txt_processstepid.Text != "")
                                                tvFMEA.SelectedNode.Text = frmEdit.txt_processstepid.Text + " : " + frmEdit.txtEdit.Text;
                                            else
                                                tvFMEA.SelectedNode.Text = frmEdit.txtEdit.Text;
                                            frmEdit.txtEdit.Text = "";
                                        }
                                        else
                                        {
                                            MessageBox.Show("Same Process Step Name or Process Step ID already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            result = DialogResult.None;
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Please specify the Process Step name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        result = DialogResult.None;
                                    }
                                }
                                else
                                    break;
                            } // end of while

                        } //end of Process FMEA
                    }
                    else if (tvFMEA.SelectedNode.Parent.Parent == null)
                    {
                        // Functions sit one level below an item, so the item is identified from
                        // the node's parent.
                        frmEdit frmEdit = new frmEdit();

                        frmEdit.lblEdit.Text = "Edit Function : ";
                        frmEdit.Text = "Edit Function";
                        frmEdit.lblClassificationEdit.Visible = false;
                        frmEdit.cmbClassificationEdit.Visible = false;
                        // The dialog starts with the function's current node text, which later
                        // also serves as the key to find its id.
                        frmEdit.txtEdit.Text = tvFMEA.SelectedNode.Text;

                        DialogResult result = DialogResult.None;

                        while (result != DialogResult.OK)
                        {
                            result = frmEdit.ShowDialog();
                            if ((result == DialogResult.OK))
                            {
                                if (frmEdit.txtEdit.Text != "")
                                {
                                    string str_fmeaid = Properties.Settings.Default.FmeaID.ToString();
                                    // itemdesc is the parent item's text. It is used only by the
                                    // Design FMEA lookup below.
                                    string itemdesc = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
                                    string funcdesc = ReplaceSingleQuotes_Underscore(frmEdit.txtEdit.Text.ToString());

                                    int itemid = 0;
                                    // Design FMEA finds the item id from the FmeaID setting and
                                    // the parent's text. The item branch above used the form's Tag
                                    // as the first argument instead.
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            itemid = con.getItemID(int.Parse(str_fmeaid), itemdesc);
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            itemid = sqlcon.getItemID(int.Parse(str_fmeaid), itemdesc);
                                            sqlcon.CloseConnection();
                                        }
                                    }
                                    // Process FMEA reads the item id straight from the parent's
                                    // Tag, which must be set or the conversion throws into the
                                    // catch.
                                    if (txt_FMEAtype.Text == "Process FMEA")
                                        itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag.ToString());

                                    // The function id is found by item id and the function's old
                                    // node text before anything is renamed. Swapping this with the
                                    // rename would make the lookup use the new name.
                                    int funcid = 0;
                                    if (Properties.Settings.Default.Database == "AccessDB")
                                        funcid = con.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                    else if (Properties.Settings.Default.Database == "SqlDB")
                                        funcid = sqlcon.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));

                                    int cnt = 0;
                                    if (Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        // The duplicate count for the new function name is taken
                                        // under this item, passing the function's own id as well;
                                        // only 0 allows the update.
                                        cnt = con.getSameFuncCntEdit(itemid, funcdesc, funcid);
                                        con.CloseConnection();
                                    }
                                    else if (Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        cnt = sqlcon.getSameFuncCntEdit(itemid, funcdesc, funcid);
                                        sqlcon.CloseConnection();
                                    }
                                    if (cnt == 0)
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The update finds the function by item id and its old
                                            // text. The node text changes only after the command
                                            // has run.
                                            OleDbCommand cmd_update = con.updateFuncDtls(funcdesc, itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            cmd_update.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand cmd_update = sqlcon.updateFuncDtls(funcdesc, itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            cmd_update.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        tvFMEA.SelectedNode.Text = frmEdit.txtEdit.Text;
                                        frmEdit.txtEdit.Text = "";
                                    }
                                    else
                                    {
                                        MessageBox.Show("Same function already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        result = DialogResult.None;
                                    }

                                }
                                else
                                {
                                    // An empty name is refused before any lookup, and resetting
                                    // result reopens the dialog.
                                    MessageBox.Show("Please specify the Function name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    result = DialogResult.None;
                                }
                            }
                            else
                                break;
                        } // end of while
                    }
                    else if (tvFMEA.SelectedNode.Parent.Parent.Parent == null)
                    {
                        // Requirements sit two levels below the item, so the item and the function
                        // are both identified from ancestors.
                        frmEdit frmEdit = new frmEdit();

                        frmEdit.lblEdit.Text = "Edit Requirement : ";
                        frmEdit.Text = "Edit Requirement";
                        frmEdit.lblClassificationEdit.Visible = false;
                        frmEdit.cmbClassificationEdit.Visible = false;
                        frmEdit.txtEdit.Text = tvFMEA.SelectedNode.Text;

                        DialogResult result = DialogResult.None;

                        while (result != DialogResult.OK)
                        {
                            result = frmEdit.ShowDialog();
                            if ((result == DialogResult.OK))
                            {
                                if (frmEdit.txtEdit.Text != "")
                                {
                                    string str_fmeaid = Properties.Settings.Default.FmeaID.ToString();
                                    // The item text comes from the grandparent and the function
                                    // text from the parent. reqdesc is the requirement's old text
                                    // and reqdesc1 the new one.
                                    string itemdesc = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
                                    string funcdesc = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
                                    string reqdesc = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    string reqdesc1 = ReplaceSingleQuotes_Underscore(frmEdit.txtEdit.Text.ToString());

                                    int itemid = 0;
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            itemid = con.getItemID(int.Parse(str_fmeaid), itemdesc);
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            itemid = sqlcon.getItemID(int.Parse(str_fmeaid), itemdesc);
                                            sqlcon.CloseConnection();
                                        }
                                    }
                                    // As for functions, Process FMEA takes the item id from the
                                    // grandparent's Tag rather than from its text.
                                    if (txt_FMEAtype.Text == "Process FMEA")
                                        itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Tag.ToString());

                                    // The ids are found from the top down, each lookup needing the
                                    // one before it. The item id gives the function id by function
                                    // text. That gives the requirement id by old requirement text.
                                    // Then the new text is counted under that function, passing
                                    // the requirement's id.
                                    int funcid = 0, reqid = 0, cnt=0;
                                    if (Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        funcid = con.getFuncID(itemid, funcdesc);
                                        con.CloseConnection();
                                        reqid = con.getReqID(funcid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                        con.CloseConnection();
                                        cnt = con.getSameReqCntEdit(funcid, reqdesc1, reqid);
                                        con.CloseConnection();
                                    }
                                    else if (Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        funcid = sqlcon.getFuncID(itemid, funcdesc);
                                        sqlcon.CloseConnection();
                                        reqid = sqlcon.getReqID(funcid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                        sqlcon.CloseConnection();
                                        cnt = sqlcon.getSameReqCntEdit(funcid, reqdesc1, reqid);
                                        sqlcon.CloseConnection();
                                    }
                                    if (cnt == 0)
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The update is keyed by function id and the old
                                            // requirement text, passed through the same
                                            // ReplaceSingleQuotes_Underscore call as the new text.
                                            OleDbCommand cmd_update = con.updateReqDtls (reqdesc1, funcid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            cmd_update.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand cmd_update = sqlcon.updateReqDtls(reqdesc1, funcid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            cmd_update.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        tvFMEA.SelectedNode.Text = frmEdit.txtEdit.Text;
                                        frmEdit.txtEdit.Text = "";
                                    }
                                    else
                                    {
                                        MessageBox.Show("Same requirement already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        result = DialogResult.None;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Please specify the Requirement name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    result = DialogResult.None;
                                }
                            }
                            else
                                break;
                        } // end of while

                    }
                    else if (tvFMEA.SelectedNode.Parent.Parent.Parent.Parent == null)
                    {
                        // For failure modes the ids are found once, before the dialog opens, so
                        // every retry reuses the same reqid.
                        string str_fmeaid = Properties.Settings.Default.FmeaID.ToString();
                        // Despite the names, itemdesc holds the grandparent's text and funcdesc
                        // the parent's text. They serve below as the function and requirement
                        // keys, while the item text is read from the great-grandparent.
                        string itemdesc = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
                        string funcdesc = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());

                        int itemid = 0;
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // Design FMEA looks up the item id by the FmeaID setting and the
                                // great-grandparent's text.
                                itemid = con.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text));
                                con.CloseConnection();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                itemid = sqlcon.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text));
                                sqlcon.CloseConnection();
                            }
                        }
                        else if (txt_FMEAtype.Text == "Process FMEA")
                        {
                            // Process FMEA uses the great-grandparent's Tag when set, or otherwise
                            // the text before its first ':', the same rule as in the process-step
                            // branch.
                            if (tvFMEA.SelectedNode.Parent.Parent.Parent.Tag != null)
                                itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString());
                            else
                            {
                                string str = tvFMEA.SelectedNode.Parent.Parent.Parent.Text;
                                string[] strSplt = null;
                                char[] splitter = { ':' };
                                strSplt = str.Split(splitter);
                                string str1 = strSplt[0].ToString();
                                str1 = str1.Trim();

                                if (Properties.Settings.Default.Database == "AccessDB")
                                    itemid = con.getItemID(int.Parse(this.Tag.ToString()), ReplaceSingleQuotes_Underscore(str1));
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                    itemid = sqlcon.getItemID(int.Parse(this.Tag.ToString()), ReplaceSingleQuotes_Underscore(str1));
                            }
                        }

                        // funcid is found from itemid and the text in itemdesc, and reqid from
                        // funcid and the text in funcdesc. Then the failure mode's current
                        // classification is read under reqid by its old node text.
                        int funcid = 0, reqid = 0;
                        string classification = "";
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            funcid = con.getFuncID(itemid, itemdesc);
                            con.CloseConnection();
                            reqid = con.getReqID(funcid, funcdesc);
                            con.CloseConnection();
                            classification = con.getClassification(reqid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            funcid = sqlcon.getFuncID(itemid, itemdesc);
                            sqlcon.CloseConnection();
                            reqid = sqlcon.getReqID(funcid, funcdesc);
                            sqlcon.CloseConnection();
                            classification = sqlcon.getClassification(reqid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                            sqlcon.CloseConnection();
                        }
                        frmEdit frmEdit = new frmEdit();

                        frmEdit.lblEdit.Text = "Edit Failure Mode : ";
                        frmEdit.Text = "Edit Failure Mode";
                        frmEdit.lblClassificationEdit.Visible = true;
                        frmEdit.cmbClassificationEdit.Visible = true;
                        frmEdit.txtEdit.Text = tvFMEA.SelectedNode.Text;
                        // The dialog opens with the stored classification preselected in the
                        // combo, which is shown only in this branch.
                        frmEdit.cmbClassificationEdit.SelectedItem = classification;

                        DialogResult result = DialogResult.None;

                        while (result != DialogResult.OK)
                        {
                            result = frmEdit.ShowDialog();
                            if ((result == DialogResult.OK))
                            {
                                if (frmEdit.txtEdit.Text != "")
                                {
                                    string fm1 = ReplaceSingleQuotes_Underscore(frmEdit.txtEdit.Text.ToString());
                                    // Reads the chosen classification. If nothing is selected,
                                    // SelectedItem is null and ToString throws into the catch.
                                    string s1 = frmEdit.cmbClassificationEdit.SelectedItem.ToString();

                                    int fmid = 0;
                                    int cnt = 0;
                                    if (Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        // fmid is looked up by reqid and the old node text on each
                                        // pass, before the duplicate count for the new name.
                                        fmid = con.getFMID(reqid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                        con.CloseConnection();
                                        cnt = con.getSameFMCntEdit(reqid, fm1, fmid);
                                        con.CloseConnection();
                                    }
                                    else if (Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        fmid = sqlcon.getFMID(reqid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                        sqlcon.CloseConnection();
                                        cnt = sqlcon.getSameFMCntEdit(reqid, fm1, fmid);
                                        sqlcon.CloseConnection();
                                    }
                                    if (cnt == 0)
                                    {
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The update gets the new name, the chosen
                                            // classification, reqid and the old name passed
                                            // through ReplaceSingleQuotes_Underscore.
                                            OleDbCommand cmd_update = con.updateFMDtls(fm1, s1, reqid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            cmd_update.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand cmd_update = sqlcon.updateFMDtls(fm1, s1, reqid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()));
                                            cmd_update.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        // Only the name goes into the node text; the
                                        // classification is kept only in the database.
                                        tvFMEA.SelectedNode.Text = frmEdit.txtEdit.Text;
                                        frmEdit.txtEdit.Text = "";
                                    }
                                    else
                                    {
                                        MessageBox.Show("Same failure mode already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        result = DialogResult.None;
                                    }

                                }
                                else
                                {
                                    MessageBox.Show("Please specify the Failure Mode name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    result = DialogResult.None;
                                }
                            }
                            else
                                break;
                        } // end of while
                    }
                }
                else
                {
                    MessageBox.Show("Please select a node to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // removemasterentry runs before the message, whichever branch or lookup threw.
                removemasterentry();

                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Pastes only when something was copied and the selected node's depth fits the copied node
        /// type. It then opens frmPasteSpecial and, on OK, passes that dialog instance to
        /// paste_module_Special.
        /// </summary>
        private void pasteSpecialBranch_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns before any selection check when copiedFMEA_Type is empty, so the
                // connection close at the end is skipped on this path.
                if (copiedFMEA_Type.Equals(string.Empty))
                {
                    MessageBox.Show("No data copied.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // flag starts true and any depth mismatch below clears it. A copiedNodeType not
                // named below leaves it true, so the dialog opens without a depth check.
                Boolean flag = true;
                // Items and process steps may be pasted only onto a level-0 node, the FMEA root or
                // another top-level node. The message wording follows the FMEA type.
                if (copiedNodeType.Equals("Item") || copiedNodeType.Equals("Process Step"))
                {
                    // With no node selected, SelectedNode is null and reading Level throws into
                    // the catch.
                    if (tvFMEA.SelectedNode.Level != 0)
                    {
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            MessageBox.Show("Please select FMEA or Item to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            flag = false;
                        }
                        else
                        {
                            MessageBox.Show("Please select FMEA or Process to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            flag = false;
                        }
                    }
                }
                else if (copiedNodeType.Equals("Function"))
                {
                    // Each type may be pasted onto the level above it or a node of its own level:
                    // functions at 0 or 1, requirements at 1 or 2, failure modes at 2 or 3.
                    if (tvFMEA.SelectedNode.Level != 0 && !(tvFMEA.SelectedNode.Level == 1))
                    {
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            MessageBox.Show("Please select Item or Function to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            flag = false;
                        }
                        else
                        {
                            MessageBox.Show("Please select Process or Function to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            flag = false;
                        }
                    }
                }
                else if (copiedNodeType.Equals("Requirement"))
                {
                    // For example, a copied requirement with a level-3 failure mode selected fails
                    // this test, since 3 is neither 1 nor 2, and the prompt is shown.
                    if (tvFMEA.SelectedNode.Level != 1 && !(tvFMEA.SelectedNode.Level == 2))
                    {
                        MessageBox.Show("Please select Function or Requirement to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        flag = false;
                    }
                }
                else if (copiedNodeType.Equals("FM"))
                {
                    // Copied failure modes are recognised by the text "FM", not a longer name.
                    if (tvFMEA.SelectedNode.Level != 2 && !(tvFMEA.SelectedNode.Level == 3))
                    {
                        MessageBox.Show("Please select Requirement or Failure Mode to paste the copied branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        flag = false;
                    }
                }
                if (flag)
                {
                    // The paste itself happens only after the user confirms the frmPasteSpecial
                    // dialog with OK; any other result skips it.
                    frmPasteSpecial frm = new frmPasteSpecial();
                    DialogResult result = frm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // paste_module_Special receives the closed dialog instance, not values
                        // taken from it.
                        paste_module_Special(frm);
                    }
                }
                // con is closed on every path that gets this far, including a refused selection or
                // a cancelled dialog, whichever Database setting is active.
                con.CloseConnection();
            }
            catch (Exception ex)
            {
                // The failure path matches the edit handler: removemasterentry runs first, then
                // the exception message is shown with a Stop icon.
                removemasterentry();

                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        
    }
}

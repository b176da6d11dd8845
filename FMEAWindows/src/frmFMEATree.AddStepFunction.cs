/*
 * Handles two toolbar actions on the FMEA tree: adding a process step at the top level, and adding
 * a function under an item or process step. Each handler first uses the selected node, the FMEA
 * type text and database rows for the FmeaID setting to decide whether an add is allowed at that
 * spot. It then shows a frmAdd dialog in a loop until the user cancels or an entry is stored.
 * Every database call goes through con (OleDb) or sqlcon (SqlClient), chosen by the exact string
 * in the Database setting. After an insert, the new node is placed next to the selection and its
 * siblings' display order is rewritten to match their tree positions. Any exception calls
 * removemasterentry and shows the error text.
 */
using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// frmFMEATree class describes the tree structure of the
    /// FMEA window that is created and displayed.
    /// It also has wide range of methods and events as well for
    /// adding new tree nodes.
    /// New nodes are three kinds. 1. function 2. failure node 
    /// and 3. cause node.
    /// Nodes can be added at any level. Number of levels in a
    /// tree structure is entirely dynamic.
    /// </summary>
    public partial class frmFMEATree : Form
    {
        /// <summary>
        /// Event called when adding Process Step
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbtnNewProcessStep_Click(object sender, EventArgs e)
        {
            // The handler works in two phases. It first decides whether the selection may receive
            // a new process step (blnSameProcess) and whether the selection is the root
            // (blnPStep). Only then does it show the dialog. With no selection both flags stay
            // false and the final else shows the selection message.
            try
            {
                // blnPStep becomes true only when the root node Nodes[0] is selected. In that case
                // the new step is appended at the end of the top-level nodes instead of being
                // inserted after the selection.
                bool blnPStep = false;
                // blnSameProcess gates the dialog. It becomes true when the selected node's text
                // matches an item description of this FMEA, or when the root is selected.
                bool blnSameProcess = false;
                // The Database setting is compared to two exact strings. With any other value
                // neither branch runs, no rows are checked, and the flag depends only on the root
                // test below.
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {

                    // readItemDetails returns the items of the current FMEA. FmeaID passes through
                    // ToString and int.Parse, so a non-numeric setting throws FormatException and
                    // ends in the catch block.
                    using (System.Data.OleDb.OleDbDataReader dr = con.readItemDetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString())))
                    {
                        // Every row is tested against the same selected node. A match on any row
                        // sets the flag, and a later non-matching row never clears it.
                        while (dr.Read())
                        {
                            // SelectedNode is checked again on each row. With nothing selected,
                            // the rows are still read but nothing can match.
                            if (tvFMEA.SelectedNode != null)
                            {
                                string strtvselected = "";
                                // A Design FMEA compares the whole node text. For a type text
                                // other than the two literals, strtvselected stays empty.
                                if (txt_FMEAtype.Text == "Design FMEA")
                                    strtvselected = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                if (txt_FMEAtype.Text == "Process FMEA")
                                {
                                    strtvselected = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    // Process step nodes are labelled "ID : description", so only
                                    // the part after the first colon is compared. For example, "10
                                    // : Weld" compares as "Weld".
                                    if (strtvselected.Contains(":"))
                                    {
                                        string[] mystring = null;
                                        char[] delimiter = new char[] { ':' };
                                        // Split with a count of 2 cuts only at the first colon, so
                                        // a description that contains a colon stays whole. For
                                        // example, "10 : Weld: spot" becomes "Weld: spot".
                                        mystring = strtvselected.Split(delimiter, 2);
                                        strtvselected = mystring[1].ToString().Trim();
                                    }
                                }
                                //if the tree view has DFMEA description, build test
                                //to test if selected the "item" that was created for the FMEA
                                if (strtvselected.ToString() == dr["ItemDescription"].ToString().Trim())
                                    blnSameProcess = true;
                            }
                        }
                    }//using
                    // The using block disposes the reader before CloseConnection runs on con.
                    con.CloseConnection();
                }//if
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {

                    // The SqlDB branch repeats the AccessDB test row for row, using sqlcon and a
                    // SqlDataReader instead of con and an OleDbDataReader.
                    using (System.Data.SqlClient.SqlDataReader dr = sqlcon.readItemDetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString())))
                    {
                        while (dr.Read())
                        {
                            if (tvFMEA.SelectedNode != null)
                            {
                                string strtvselected = "";
                                if (txt_FMEAtype.Text == "Design FMEA")
                                    strtvselected = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                if (txt_FMEAtype.Text == "Process FMEA")
                                {
                                    strtvselected = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    // As in the AccessDB branch, only the text after the first
                                    // colon is compared, and a label without a colon is compared
                                    // whole.
                                    if (strtvselected.Contains(":"))
                                    {
                                        string[] mystring = null;
                                        char[] delimiter = new char[] { ':' };
                                        mystring = strtvselected.Split(delimiter, 2);
                                        strtvselected = mystring[1].ToString().Trim();
                                    }
                                }
                                //if the tree view has DFMEA description, build test
                                //to test if selected the "item" that was created for the FMEA
                                if (strtvselected.ToString() == dr["ItemDescription"].ToString().Trim())
                                    blnSameProcess = true;
                            }
                        }
                    }
                    sqlcon.CloseConnection();
                }
                if (tvFMEA.SelectedNode != null)
                {
                    // Selecting the root, which shows the FMEA description, always allows the add
                    // and makes it an append to the top level. The test compares text, so any
                    // top-level node whose text equals the root's also counts as the root.
                    if (tvFMEA.SelectedNode.Text == tvFMEA.Nodes[0].Text)
                    {
                        blnSameProcess = true;
                        blnPStep = true;
                    }
                }

                // dr1 starts as None, so the dialog loop below runs at least once.
                DialogResult dr1 = new DialogResult();
                dr1 = DialogResult.None;
                // One frmAdd instance is reused on every pass of the loop. After a rejected entry
                // the dialog reopens with the user's typing still in its fields.
                frmAdd frmadd = new frmAdd();
                // Showing the process step ID field and its required marker, and hiding
                // classification, turns the generic add dialog into a process step form.
                frmadd.lblAdd.Text = "Process Step\nDescription :";
                frmadd.Text = "Add Process Step";
                frmadd.lbl_processstepid.Visible = true;
                frmadd.txt_processid.Visible = true;
                frmadd.lblStarProcessStepID.Visible = true;
                frmadd.lblClassification.Visible = false;
                frmadd.cmbClassification.Visible = false;
                if (blnSameProcess == true)
                {
                    // The loop ends on Cancel, on the else-break for any result other than OK, or
                    // on the break after a successful add. Rejected entries loop back and show the
                    // dialog again.
                    while (dr1 != DialogResult.Cancel)
                    {
                        dr1 = frmadd.ShowDialog();
                        if (dr1 == DialogResult.OK)
                        {
                            // Both description and ID are required. If either is empty, the
                            // message below is shown and the loop reopens the dialog.
                            if (frmadd.txtAdd.Text != "" && frmadd.txt_processid.Text != "")
                            {
                                // getSameProcessstepCnt receives the FMEA ID and the entered
                                // process step ID. Only a count of zero lets the insert go ahead;
                                // any other count shows the duplicate message and reopens the
                                // dialog.
                                int intcntsameprocess = 0;
                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                {
                                    intcntsameprocess = con.getSameProcessstepCnt(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()),
                                        System.Convert.ToString(frmadd.txt_processid.Text.ToString()));
                                    con.CloseConnection();
                                }
                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                {
                                    intcntsameprocess = sqlcon.getSameProcessstepCnt(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()),
                                        System.Convert.ToString(frmadd.txt_processid.Text.ToString()));
                                    sqlcon.CloseConnection();
                                }
                                if (intcntsameprocess == 0)
                                {
                                    if (blnPStep)//If condition to execute if it is the first process step
                                    {
                                        // Both command variables are declared, but only the one
                                        // for the configured Database value is assigned and
                                        // executed.
                                        System.Data.OleDb.OleDbCommand myCommand;
                                        System.Data.SqlClient.SqlCommand mySqlCommand;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // insertNewItem receives the FMEA ID, the
                                            // quote-replaced description, 0 and the quote-replaced
                                            // step ID. The command runs here and the connection is
                                            // closed immediately after.
                                            myCommand = con.insertNewItem(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()),
                                                ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()), 0, ReplaceSingleQuotes_Underscore(frmadd.txt_processid.Text.ToString()));
                                            myCommand.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            mySqlCommand = sqlcon.insertNewItem(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()),
                                                ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()), 0, ReplaceSingleQuotes_Underscore(frmadd.txt_processid.Text.ToString()));
                                            mySqlCommand.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        // newTreeNode only carries the label. The node placed in
                                        // the tree is created by Nodes.Add below, so its Tag is
                                        // set in the loop that follows, not copied from
                                        // newTreeNode.Tag.
                                        TreeNode newTreeNode = new TreeNode();
                                        // With ID 10 and description Weld the label becomes "10 :
                                        // Weld". This is the pattern the prefix stripping above
                                        // and the display order loop below split on.
                                        if (frmadd.txt_processid.Text != "") //Condition to append node with Process Step ID and description
                                            newTreeNode.Text = frmadd.txt_processid.Text + " : " + frmadd.txtAdd.Text;
                                        else
                                            newTreeNode.Text = frmadd.txtAdd.Text;
                                        newTreeNode.ExpandAll();
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // readNewItemID runs right after the insert, with a
                                            // CloseConnection call in between.
                                            newTreeNode.Tag = con.readNewItemID();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            newTreeNode.Tag = sqlcon.readNewItemID();
                                            sqlcon.CloseConnection();
                                        }
                                        // Nodes.Add uses the label as both key and text, and image
                                        // index 5 for the normal and selected states. In this
                                        // branch the new step goes to the end of the top-level
                                        // list.
                                        this.tvFMEA.Nodes.Add(newTreeNode.Text, newTreeNode.Text, 5, 5);
                                        // The added node is found again by its text. Every
                                        // top-level node with exactly that label gets the Tag from
                                        // getMaxItemID and is selected, so with duplicate labels
                                        // the last match ends up selected.
                                        foreach (TreeNode tn in this.tvFMEA.Nodes)
                                        {
                                            if (tn.Text == newTreeNode.Text)
                                            {
                                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                                {
                                                    // Convert.ToInt32 makes the Tag an int. The
                                                    // add-function handler below reads it back through
                                                    // Tag.ToString and Convert.ToInt32 as the owning
                                                    // item's ID.
                                                    tn.Tag = System.Convert.ToInt32(con.getMaxItemID());
                                                    this.tvFMEA.SelectedNode = tn;
                                                    this.tvFMEA.Focus();
                                                }
                                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                                {
                                                    tn.Tag = System.Convert.ToInt32(sqlcon.getMaxItemID());
                                                    this.tvFMEA.SelectedNode = tn;
                                                    this.tvFMEA.Focus();
                                                }
                                            }
                                        }
                                    }
                                    else//Else condition added to handle cases where process step is not the first process step
                                    {
                                        // This branch differs from the one above only in
                                        // placement: the new step goes directly after the selected
                                        // step instead of at the end.
                                        System.Data.OleDb.OleDbCommand myCommand;
                                        System.Data.SqlClient.SqlCommand mySqlCommand;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            myCommand = con.insertNewItem(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()),
                                                ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()), 0, ReplaceSingleQuotes_Underscore(frmadd.txt_processid.Text.ToString()));
                                            myCommand.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            mySqlCommand = sqlcon.insertNewItem(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()),
                                                ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()), 0, ReplaceSingleQuotes_Underscore(frmadd.txt_processid.Text.ToString()));
                                            mySqlCommand.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        TreeNode newTreeNode = new TreeNode();
                                        if (frmadd.txt_processid.Text != "") //Condition to append node with Process Step ID and description
                                            newTreeNode.Text = frmadd.txt_processid.Text + " : " + frmadd.txtAdd.Text;
                                        else
                                            newTreeNode.Text = frmadd.txtAdd.Text;
                                        newTreeNode.ExpandAll();
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            newTreeNode.Tag = con.readNewItemID();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            newTreeNode.Tag = sqlcon.readNewItemID();
                                            sqlcon.CloseConnection();
                                        }
                                        // Inserting at SelectedNode.Index + 1 places the new step
                                        // right after the selected one. Example: with root, "10 :
                                        // Weld" and "20 : Paint", selecting Weld and adding "15 :
                                        // Drill" puts Drill at index 2, between them.
                                        this.tvFMEA.Nodes.Insert(this.tvFMEA.SelectedNode.Index + 1, newTreeNode.Text, newTreeNode.Text, 5, 5);
                                        // This is the same lookup by text as in the append branch.
                                        // The matching node gets its Tag from getMaxItemID and
                                        // becomes the selection.
                                        foreach (TreeNode tn in this.tvFMEA.Nodes)
                                        {
                                            if (tn.Text == newTreeNode.Text)
                                            {
                                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                                {
                                                    tn.Tag = System.Convert.ToInt32(con.getMaxItemID());
                                                    this.tvFMEA.SelectedNode = tn;
                                                    this.tvFMEA.Focus();
                                                }
                                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                                {
                                                    tn.Tag = System.Convert.ToInt32(sqlcon.getMaxItemID());
                                                    this.tvFMEA.SelectedNode = tn;
                                                    this.tvFMEA.Focus();
                                                }
                                            }
                                        }
                                    }//End of else
                                    // After either branch, every top-level node except the root is
                                    // renumbered, and index i becomes its display order, so the
                                    // first step gets 1. Continuing the example, Weld gets 1,
                                    // Drill 2 and Paint 3.
                                    for (int i = 1; i < this.tvFMEA.Nodes.Count; i++)
                                    {
                                        string strprocesstepname = ((TreeNode)this.tvFMEA.Nodes[i]).Text;
                                        string[] mystring = null;
                                        char[] delimiter = new char[] { ':' };
                                        // Split without a count cuts at every colon, but only the
                                        // first piece is kept. "15 : Drill" therefore yields the
                                        // ID "15" after Trim, and a label with no colon is used
                                        // whole as the ID.
                                        mystring = strprocesstepname.Split(delimiter);
                                        string strprocess_step_id = mystring[0].ToString();
                                        strprocess_step_id = strprocess_step_id.Trim();
                                        System.Data.OleDb.OleDbCommand myCommand;
                                        System.Data.SqlClient.SqlCommand mySqlCommand;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // updateProcessDisplayOrder is called with the FMEA ID
                                            // and the quote-replaced step ID taken from the label,
                                            // so the description is not part of the call.
                                            myCommand = con.updateProcessDisplayOrder(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(strprocess_step_id), i);
                                            myCommand.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            mySqlCommand = sqlcon.updateProcessDisplayOrder(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(strprocess_step_id), i);
                                            mySqlCommand.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                    }
                                }
                                else
                                {
                                    // continue skips the break below and reopens the dialog with
                                    // the entry still filled in.
                                    MessageBox.Show("Same Process Step Name or Process Step ID already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    continue;
                                }
                                // This is reached only after a successful insert and renumbering,
                                // and it leaves the dialog loop.
                                break;
                            }
                            else
                            {
                                // There is no break here, so the loop reopens the dialog for
                                // another try.
                                MessageBox.Show("Please specify the Process Step ID and Process Step Description.", "FMEA Executive", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);

                            }

                        }
                        else
                            break;
                    }
                }
                else
                {
                    // Shown when the selection is neither the root nor a node matching an item
                    // description, including when nothing is selected.
                    MessageBox.Show("Please select FMEA Description or a Process Step to add new Process Step.", "FMEA Executive", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            catch (Exception exMsg)
            {
                // Any exception thrown anywhere in the handler, including a parse error or a
                // failing database call, runs removemasterentry before the error text is shown.
                removemasterentry();
                MessageBox.Show(exMsg.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Event called when adding Function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbtnNewFunction_Click(object sender, EventArgs e)
        {
            // Before the dialog, the handler decides two things. blnsameFunction says whether the
            // selection may receive a function. blnItem says whether the selection is the item or
            // process step itself (new function becomes a child) or an existing function (new
            // function becomes a sibling). intItemid carries the owner's ID through the duplicate
            // check, insert and renumbering.
            try
            {
                // blnItem is set only by the item-details pass further down.
                bool blnItem = false;
                bool blnsameFunction = false;
                // intItemid starts at 0 and is overwritten by whichever lookup below assigns it
                // last.
                int intItemid = 0;
                if (tvFMEA.SelectedNode != null)
                {
                    // This first pass handles a selected function. A node with a parent is checked
                    // as a possible function, and its parent identifies the owning item.
                    if (tvFMEA.SelectedNode.Parent != null)
                    {
                        if (txt_FMEAtype.Text == "Design FMEA")//This block of code is written to find out if the function is same as the ITEM for DFMEA
                        {
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // For a Design FMEA, the owner's ID is looked up by the parent
                                // node's quote-replaced text.
                                intItemid = con.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()),
                                    ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                intItemid = sqlcon.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()),
                                    ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                sqlcon.CloseConnection();
                            }
                        }
                        if (txt_FMEAtype.Text == "Process FMEA")//This block of code is written to find out if the function is same as the PROCESS STEP for PFMEA
                        {
                            // For a Process FMEA, the parent's Tag holds the item ID stored when
                            // the step was added. With a null Tag, intItemid keeps its previous
                            // value.
                            if (tvFMEA.SelectedNode.Parent.Tag != null)
                                intItemid = System.Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag.ToString());
                        }
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // readFuncDetails lists the functions stored under intItemid. A match
                            // between the selected text and any FunctionDescription allows adding
                            // a sibling.
                            using (System.Data.OleDb.OleDbDataReader dr = con.readFuncDetails(intItemid))
                            {
                                while (dr.Read())
                                {
                                    if (tvFMEA.SelectedNode != null)
                                    {
                                        // Unlike the item comparisons further down, this
                                        // comparison does not trim the stored description.
                                        string strFunction = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                        if (strFunction.ToString() == dr["FunctionDescription"].ToString())//This statement to see if the function is same as ITEM(for DFMEA) or PROCESS STEP(for PFMEA) 
                                            blnsameFunction = true;
                                    }

                                }
                            }
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            using (System.Data.SqlClient.SqlDataReader dr = sqlcon.readFuncDetails(intItemid))
                            {
                                while (dr.Read())
                                {
                                    if (tvFMEA.SelectedNode != null)
                                    {
                                        string strFunction = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                        if (strFunction.ToString() == dr["FunctionDescription"].ToString())//This statement to see if the function is same as ITEM(for DFMEA) or PROCESS STEP(for PFMEA) 
                                            blnsameFunction = true;
                                    }

                                }
                            }
                            sqlcon.CloseConnection();
                        }
                    }
                }//if
                // The second pass handles a selected item or process step and runs whether or not
                // the first pass matched. A match here sets blnItem and replaces intItemid.
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    using (System.Data.OleDb.OleDbDataReader dr = con.readItemDetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString())))
                    {
                        while (dr.Read())
                        {
                            if (tvFMEA.SelectedNode != null)
                            {
                                if (txt_FMEAtype.Text == "Process FMEA")//This block of code is written to find out if the function is same as the PROCESS STEP for PFMEA
                                {
                                    string strtvselected = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    if (strtvselected.Contains(":"))
                                    {
                                        string[] mystring = null;
                                        char[] delimiter = new char[] { ':' };
                                        mystring = strtvselected.Split(delimiter, 2);
                                        strtvselected = mystring[1].ToString().Trim();//for Process step node split the text and get the processstep (Exclude the p id)
                                    }
                                    string strtest = dr["ItemDescription"].ToString();
                                    if (strtvselected.ToString() == dr["ItemDescription"].ToString().Trim())//This condition identifies the PROCESS STEP for PFMEA
                                    {
                                        blnsameFunction = true;
                                        blnItem = true;
                                        // The owner ID comes from the selected node's Tag. A null
                                        // Tag throws here and ends in the catch block.
                                        intItemid = System.Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                                    }
                                }
                                if (txt_FMEAtype.Text == "Design FMEA")//This block of code is written to find out if the function is same as the ITEM for DFMEA
                                {
                                    string strtvselected = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    // Unlike the Process FMEA branch, this comparison uses the
                                    // stored description untrimmed.
                                    if (strtvselected.ToString() == dr["ItemDescription"].ToString())//This condition identifies the ITEM for DFMEA
                                    {
                                        blnsameFunction = true;
                                        blnItem = true;
                                        // The item ID is looked up by the stored description after
                                        // the same quote replacement.
                                        intItemid = con.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(dr["ItemDescription"].ToString()));
                                    }
                                }
                            }

                        }
                    }
                    con.CloseConnection();

                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    using (System.Data.SqlClient.SqlDataReader dr = sqlcon.readItemDetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString())))
                    {
                        // The rows are buffered in a DataTable, so the reader has been read to the
                        // end before sqlcon.getItemID is called inside the loop.
                        System.Data.DataTable dt = new System.Data.DataTable();
                        dt.Load(dr);
                        foreach (System.Data.DataRow row in dt.Rows)
                        {
                            if (tvFMEA.SelectedNode != null)
                            {
                                if (txt_FMEAtype.Text == "Process FMEA")//This block of code is written to find out if the function is same as the PROCESS STEP for PFMEA
                                {
                                    string strtvselected = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    if (strtvselected.Contains(":"))
                                    {
                                        string[] mystring = null;
                                        char[] delimiter = new char[] { ':' };
                                        mystring = strtvselected.Split(delimiter, 2);
                                        strtvselected = mystring[1].ToString().Trim();//for Process step node split the text and get the processstep (Exclude the p id)
                                    }
                                    string strtest = row["ItemDescription"].ToString();
                                    if (strtvselected.ToString() == row["ItemDescription"].ToString().Trim())//This condition identifies the PROCESS STEP for PFMEA
                                    {
                                        blnsameFunction = true;
                                        blnItem = true;
                                        intItemid = System.Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
                                    }
                                }
                                if (txt_FMEAtype.Text == "Design FMEA")//This block of code is written to find out if the function is same as the ITEM for DFMEA
                                {
                                    string strtvselected = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    if (strtvselected.ToString() == row["ItemDescription"].ToString())//This condition identifies the ITEM for DFMEA
                                    {
                                        blnsameFunction = true;
                                        blnItem = true;
                                        intItemid = sqlcon.getItemID(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(row["ItemDescription"].ToString()));
                                    }
                                }
                            }
                        }
                    }//using
                    sqlcon.CloseConnection();
                }
                // dr1 starts as None, so the dialog loop below runs at least once.
                DialogResult dr1 = new DialogResult();
                dr1 = DialogResult.None;
                // The add dialog keeps its default layout apart from the label, the title and the
                // hidden classification controls. Only the description box is checked below.
                frmAdd frmadd = new frmAdd();
                frmadd.lblAdd.Text = "Function\nDescription : ";
                frmadd.Text = "Add Function";
                frmadd.lblClassification.Visible = false;
                frmadd.cmbClassification.Visible = false;
                if (blnsameFunction == true)
                {
                    while (dr1 != DialogResult.Cancel)
                    {
                        dr1 = frmadd.ShowDialog();
                        if (dr1 == DialogResult.OK)
                        {
                            // Only the description is required for a function. An empty entry
                            // shows the message below and the dialog reopens.
                            if (frmadd.txtAdd.Text != "")
                            {
                                // getSameFuncCnt receives only intItemid and the entered text, so
                                // the duplicate check is tied to that owner. Any non-zero count
                                // reopens the dialog.
                                int intcntsamefunction = 0;
                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                {
                                    intcntsamefunction = con.getSameFuncCnt(intItemid, ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()));
                                    con.CloseConnection();
                                }
                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                {
                                    intcntsamefunction = sqlcon.getSameFuncCnt(intItemid, ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()));
                                    sqlcon.CloseConnection();
                                }
                                if (intcntsamefunction == 0)
                                {
                                    // newTreeNode supplies the text. Unlike in the process step
                                    // handler, its Tag is copied onto the node actually added.
                                    TreeNode newTreeNode = new TreeNode();
                                    newTreeNode.Text = frmadd.txtAdd.Text;
                                    newTreeNode.ExpandAll();
                                    TreeNode parent = new TreeNode(); //This node is for keeping track of the parent to update the display_order for existing FUNCTIONS 
                                    if (blnItem)////Condition to add subnode here for the selected node
                                    {
                                        System.Data.OleDb.OleDbCommand myCommand;
                                        System.Data.SqlClient.SqlCommand mySqlCommand;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // insertNewFunc receives the owner ID, the
                                            // quote-replaced text and 0. readNewFuncID is called
                                            // after CloseConnection, and its result becomes the
                                            // Tag.
                                            myCommand = con.insertNewFunc(intItemid, ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()), 0);
                                            myCommand.ExecuteNonQuery();
                                            con.CloseConnection();
                                            newTreeNode.Tag = con.readNewFuncID();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            mySqlCommand = sqlcon.insertNewFunc(intItemid, ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()), 0);
                                            mySqlCommand.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                            newTreeNode.Tag = sqlcon.readNewFuncID();
                                        }
                                        // The new function becomes the last child of the selected
                                        // item, with image index 2. The item is expanded and the
                                        // new child is selected by the loop below.
                                        this.tvFMEA.SelectedNode.Nodes.Add(newTreeNode.Text, newTreeNode.Text, 2, 2).Tag = newTreeNode.Tag;
                                        parent = this.tvFMEA.SelectedNode;
                                        this.tvFMEA.SelectedNode.ExpandAll();
                                        // Children are matched by text, so if several children
                                        // share the name, the last one is selected.
                                        foreach (TreeNode tn in this.tvFMEA.SelectedNode.Nodes)
                                        {
                                            if (tn.Text == newTreeNode.Text)
                                            {
                                                this.tvFMEA.SelectedNode = tn;
                                                this.tvFMEA.Focus();
                                            }
                                        }
                                    }
                                    else////Else condition included to add subnode and  on its parent.
                                    {
                                        System.Data.OleDb.OleDbCommand myCommand;
                                        System.Data.SqlClient.SqlCommand mySqlCommand;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            myCommand = con.insertNewFunc(intItemid, ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()), 0);
                                            myCommand.ExecuteNonQuery();
                                            con.CloseConnection();
                                            newTreeNode.Tag = con.readNewFuncID();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            mySqlCommand = sqlcon.insertNewFunc(intItemid, ReplaceSingleQuotes_Underscore(frmadd.txtAdd.Text.ToString()), 0);
                                            mySqlCommand.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                            newTreeNode.Tag = sqlcon.readNewFuncID();
                                        }
                                        // Inserting at SelectedNode.Index + 1 among the parent's
                                        // children places the new function right after the
                                        // selected one. Example: under an item with "Hold" and
                                        // "Align", selecting Hold and adding "Clamp" gives Hold,
                                        // Clamp, Align.
                                        this.tvFMEA.SelectedNode.Parent.Nodes.Insert(this.tvFMEA.SelectedNode.Index + 1, newTreeNode.Text, newTreeNode.Text, 2, 2).Tag = newTreeNode.Tag;
                                        // parent is the node whose children are renumbered after
                                        // either branch.
                                        parent = this.tvFMEA.SelectedNode.Parent;
                                        this.tvFMEA.SelectedNode.Parent.ExpandAll();
                                        foreach (TreeNode tn in parent.Nodes)
                                        {
                                            if (tn.Text == newTreeNode.Text)
                                            {
                                                this.tvFMEA.SelectedNode = tn;
                                                this.tvFMEA.Focus();
                                            }
                                        }
                                    }//End of else
                                    // Every child of parent is renumbered from 1 in tree order,
                                    // identified by quote-replaced node text under intItemid. In
                                    // the example, Hold gets 1, Clamp 2 and Align 3.
                                    for (int i = 0; i < parent.Nodes.Count; i++)
                                    {
                                        /*function created for the first time need to update display_order*/
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            System.Data.OleDb.OleDbCommand myCommand = con.updateFunctionDisplayOrder(intItemid, ReplaceSingleQuotes_Underscore(parent.Nodes[i].Text), i + 1);
                                            myCommand.ExecuteNonQuery();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            System.Data.SqlClient.SqlCommand mySqlCommand = sqlcon.updateFunctionDisplayOrder(intItemid, ReplaceSingleQuotes_Underscore(parent.Nodes[i].Text), i + 1);
                                            mySqlCommand.ExecuteNonQuery();
                                        }
                                    }
                                }//if
                                else
                                {
                                    // continue reopens the dialog with the duplicate name still
                                    // filled in.
                                    MessageBox.Show("Same function already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    continue;
                                }
                                // This leaves the dialog loop after the insert and renumbering
                                // have finished.
                                break;
                            }
                            else
                            {
                                // There is no break here, so the loop shows the dialog again.
                                MessageBox.Show("Please specify the Function name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                        else
                            break;
                    }
                }
                else
                {
                    // Reached when neither pass matched, including when nothing is selected.
                    MessageBox.Show("Please select an ITEM or a Function to add new Function.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }

            }
            catch (Exception exMsg)
            {
                // As in the process step handler, removemasterentry runs before the error text is
                // shown.
                removemasterentry();
                MessageBox.Show(exMsg.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

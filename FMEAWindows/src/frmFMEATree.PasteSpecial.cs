using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using FMEAWindows.Properties;

namespace FMEAWindows
{
	public partial class frmFMEATree : Form
	{
        #region SpecialPaste Function

        /// <summary>
        /// Gets the index of type.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>
        /// <returns></returns>

        //************************************************
        //Function which return the index of checkbox list.
        //This function return index, if checked parameter for the index in checkbox list is true.
        //else it returns -1.
        //************************************************

        private int getIndexOfType(string p, frmPasteSpecial obj_pasteSpecial)
        {
            //For checkbox length.
            for (int i = 0; i < 9; i++)
            {
                //If checkbox is null return -1.
                if (obj_pasteSpecial.checkBoxSelected[i] != null)
                {
                    //Comparing the checkbox text with "p".
                    if (obj_pasteSpecial.checkBoxSelected[i].Text == p)
                    {
                        //If checkbox is checked.
                        if (obj_pasteSpecial.checkBoxSelected[i].Checked)
                        {
                            // Callers only compare this result with -1, so any non-negative value
                            // means "copy this level".
                            return i;
                        }
                        else
                        {
                            // A match that is unchecked ends the search here, so a later box with
                            // the same text is never consulted.
                            return -1;
                        }
                    }
                }
            }
            //Returns -1.
            return -1;
        }

        /// <summary>
        /// Insert_s the function_ special.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <param name="newItemId">New item id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>
        /// <returns></returns>

        //**********************************************************
        //Function which inserts a function for the copied function for the paste special.
        //**********************************************************

        private TreeNode insert_Function_Special(int ItemId, int newItemId, frmPasteSpecial obj_pasteSpecial)
        {
            //Intializing the order.
            int order = 1;
            // subTreeCount is always the index of the node added in the current pass. It must go
            // up once per row, or the Tag and the children are written to the wrong node.
            int subTreeCount;
            subTreeCount = 0;
            // This node is only a holder. Callers take its Nodes as the new branch and do not use
            // the holder itself.
            TreeNode subTree = new TreeNode();
            //If Database is Access.
            if (Settings.Default.Database == "AccessDB")
            {
                //Reading the function Details for the copied function id.
                OleDbDataReader functionDetails = con.readFuncDetails(ItemId);

                //If reader is not null.
                while (functionDetails.Read())
                {
                    //Pasting the functional details.
                    int funcID = Convert.ToInt32(functionDetails["FunctionID"]);
                    // The tree shows the converted description, and the text is converted back
                    // before it is stored. For example, a source description is shown in converted
                    // form, but the insert receives it in its stored form.
                    string funcDesc = ReplaceUnderscore_SingleQuotes(functionDetails["FunctionDescription"].ToString());

                    //Inserting new function using the details from copied function at a new location.
                    OleDbCommand inertFunc = con.insertNewFunc(newItemId, ReplaceSingleQuotes_Underscore(funcDesc), order);
                    // The new id is read right after this insert, so nothing else may insert a
                    // function between these two calls.
                    inertFunc.ExecuteNonQuery();

                    //Incrementing order.
                    order = order + 1;

                    //Reading the newly pasted function id.
                    int newFuncId = con.readNewFuncID();

                    //Adding new function to the sub tree using the function id.
                    subTree.Nodes.Add(funcDesc, funcDesc, 2, 2);

                    //Setting tag of the sub tree to the particular function id.
                    subTree.Nodes[subTreeCount].Tag = newFuncId;

                    // Requirements, and every level below them, are copied only when the
                    // Requirement box is checked. If it is unchecked, the pasted functions have no
                    // children.
                    int indexReq = getIndexOfType("Requirement", obj_pasteSpecial);

                    // Stays an empty node when requirements are not copied, so the loop below adds
                    // nothing.
                    TreeNode reqTree = new TreeNode();
                    // The source function id (funcID) selects what to copy, and newFuncId is the
                    // parent for the copies. Swapping them would copy from, or attach to, the
                    // wrong function.
                    if(indexReq!=-1)
                    {
                        //Inserting the Requirements for the copied function.
                        reqTree = insert_Req_Special(funcID, newFuncId, obj_pasteSpecial);
                        //Loop for all the requirements belonging to a function.
                        for (int slaveCount = 0; slaveCount < reqTree.Nodes.Count; slaveCount++)
                        {
                            //Adding the newly pasted requirements to the tree.
                            subTree.Nodes[subTreeCount].Nodes.Add(reqTree.Nodes[slaveCount]);
                        }
                    }
                    //Incrementing the subTreeCount.
                    subTreeCount = subTreeCount + 1;
                }
                //Closing the reader.
                functionDetails.Close();
            }
                //If database is Sql.
            else if (Settings.Default.Database == "SqlDB")
            {
                //Reading the function Details for the copied function id.
                SqlDataReader functionDetails = sqlcon.readFuncDetails(ItemId);
                // The rows are buffered before the loop, so the reader is finished before the
                // nested inserts and reads run on sqlcon. A SqlConnection without multiple active
                // result sets allows only one open reader at a time.
                DataTable table = new DataTable();
                // Load consumes the reader. The Close below runs on an already drained reader.
                table.Load(functionDetails);

                //If reader is not null.
                foreach (DataRow functionDetail in table.Rows)
                {
                    //Pasting the functional details.
                    int funcID = Convert.ToInt32(functionDetail["FunctionID"]);
                    // Same conversion as the Access branch: the tree shows the converted form, and
                    // the stored form is passed to the insert.
                    string funcDesc = ReplaceUnderscore_SingleQuotes(functionDetail["FunctionDescription"].ToString());

                    //Inserting new function using the details from copied function at a new location.
                    SqlCommand inertFunc = sqlcon.insertNewFunc(newItemId, ReplaceSingleQuotes_Underscore(funcDesc), order);
                    // The new id is read right after this insert, so the two calls must stay
                    // adjacent.
                    inertFunc.ExecuteNonQuery();

                    //Incrementing order.
                    order = order + 1;

                    //Reading the newly pasted function id.
                    int newFuncId = sqlcon.readNewFuncID();

                    //Adding new function to the sub tree using the function id.
                    subTree.Nodes.Add(funcDesc, funcDesc, 2, 2);

                    //Setting tag of the sub tree to the particular function id.
                    subTree.Nodes[subTreeCount].Tag = newFuncId;

                    //Inserting the Requirements for the copied function.
                    int indexReq = getIndexOfType("Requirement", obj_pasteSpecial);

                    // Stays empty when the Requirement box is unchecked.
                    TreeNode reqTree = new TreeNode();
                    // The same rule as the Access branch: lower levels are copied only under a
                    // checked Requirement box.
                    if (indexReq != -1)
                    {
                        //Inserting the Requirements for the copied function.
                        reqTree = insert_Req_Special(funcID, newFuncId, obj_pasteSpecial);
                        //Loop for all the requirements belonging to a function.
                        for (int slaveCount = 0; slaveCount < reqTree.Nodes.Count; slaveCount++)
                        {
                            //Adding the newly pasted requirements to the tree.
                            subTree.Nodes[subTreeCount].Nodes.Add(reqTree.Nodes[slaveCount]);
                        }
                    }
                    //Incrementing the subTreeCount.
                    subTreeCount = subTreeCount + 1;
                }
                //Closing the reader.
                functionDetails.Close();
            }
            // If Settings.Default.Database is neither "AccessDB" nor "SqlDB", nothing is inserted
            // and the holder comes back with no children.
            return subTree;
        }

        /// <summary>
        /// Insert_s the req_ special.
        /// </summary>
        /// <param name="copiedFunId">The copied fun id.</param>
        /// <param name="newFunId">New fun id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>
        /// <returns></returns>

        //************************************************
        //Function which inserts requirements for the copied function in to a new page.
        //************************************************

        private TreeNode insert_Req_Special(int copiedFunId, int newFunId, frmPasteSpecial obj_pasteSpecial)
        {
            //Intializing the order.
            int order = 1;
            // Index of the requirement node added in the current pass. It must be incremented on
            // every row.
            int subTreeCount = 0;
            // A holder node. Only its Nodes are moved into the caller's function node.
            TreeNode subTree = new TreeNode();
            //If Database is Access.
            if (Settings.Default.Database == "AccessDB")
            {
                //Reading the function Details for the copied function id.
                OleDbDataReader requirementDetails = con.readReqDetails(copiedFunId);

                //If reader is not null.
                while (requirementDetails.Read())
                {
                    //Pasting the requirement details.
                    int reqID = Convert.ToInt32(requirementDetails["ReqID"]);
                    // The tree shows the converted text, and the insert receives it converted
                    // back.
                    string reqDesc = ReplaceUnderscore_SingleQuotes(requirementDetails["ReqDescription"].ToString());

                    //Inserting new requirement using the details from copied requirement at a new location.
                    OleDbCommand inertReq = con.insertNewReq(newFunId, ReplaceSingleQuotes_Underscore(reqDesc), order);
                    // readNewReqID below must follow this insert directly to get this row's id.
                    inertReq.ExecuteNonQuery();

                    //Incrementing order.
                    order = order + 1;

                    //Reading the newly pasted Requirement id.
                    int newReqId = con.readNewReqID();

                    //Adding new requirement to the sub tree using the requirement id.
                    subTree.Nodes.Add(reqDesc, reqDesc, 3, 3);

                    //Setting tag of the sub tree to the particular requirement id.
                    subTree.Nodes[subTreeCount].Tag = newReqId;

                    //Inserting the failuremodes for the copied requirement.
                    int indexFM = getIndexOfType("Failure Mode", obj_pasteSpecial);
                    // Stays empty when the Failure Mode box is unchecked.
                    TreeNode fmTree = new TreeNode();
                    if(indexFM!=-1)
                    {
                        // Failure modes are read by the source requirement id and attached to the
                        // new requirement id.
                        fmTree = insert_FM_Special(reqID, newReqId, obj_pasteSpecial);
                        //Loop for all the failure modes belonging to a requirement.
                        for (int slaveCount = 0; slaveCount < fmTree.Nodes.Count; slaveCount++)
                        {
                            //Adding the newly pasted failure modes to the tree.
                            subTree.Nodes[subTreeCount].Nodes.Add(fmTree.Nodes[slaveCount]);
                        }
                    }
                    //Incrementing the subTreeCount.
                    subTreeCount = subTreeCount + 1;
                }
                //Close the reader.
                requirementDetails.Close();
            }

                //If database is Sql.
            else if (Settings.Default.Database == "SqlDB")
            {
                //Reading the function Details for the copied function id.
                SqlDataReader requirementDetails = sqlcon.readReqDetails(copiedFunId);
                // The rows are buffered so the reader on sqlcon is closed before the nested
                // failure mode inserts use the same connection.
                DataTable table = new DataTable();
                // The reader is drained here, so the Close below has nothing left to read.
                table.Load(requirementDetails);

                //If reader is not null.
                foreach (DataRow requirementDetail in table.Rows)
                {
                    //Pasting the requirement details.
                    int reqID = Convert.ToInt32(requirementDetail["ReqID"]);
                    // The tree shows the converted text, and the insert receives it converted
                    // back.
                    string reqDesc = ReplaceUnderscore_SingleQuotes(requirementDetail["ReqDescription"].ToString());

                    //Inserting new requirement using the details from copied requirement at a new location.
                    SqlCommand inertReq = sqlcon.insertNewReq(newFunId, ReplaceSingleQuotes_Underscore(reqDesc), order);
                    // readNewReqID must run right after this insert.
                    inertReq.ExecuteNonQuery();

                    //Incrementing order.
                    order = order + 1;

                    //Reading the newly pasted Requirement id.
                    int newReqId = sqlcon.readNewReqID();

                    //Adding new requirement to the sub tree using the requirement id.
                    subTree.Nodes.Add(reqDesc, reqDesc, 3, 3);

                    //Setting tag of the sub tree to the particular requirement id.
                    subTree.Nodes[subTreeCount].Tag = newReqId;

                    //Inserting the failuremodes for the copied requirement.
                    int indexFM = getIndexOfType("Failure Mode", obj_pasteSpecial);
                    // Stays empty when the Failure Mode box is unchecked.
                    TreeNode fmTree = new TreeNode();
                    if (indexFM != -1)
                    {
                        // Source and new requirement ids must keep this order: copy from reqID and
                        // attach to newReqId.
                        fmTree = insert_FM_Special(reqID, newReqId, obj_pasteSpecial);
                        //Loop for all the failure modes belonging to a requirement.
                        for (int slaveCount = 0; slaveCount < fmTree.Nodes.Count; slaveCount++)
                        {
                            //Adding the newly pasted failure modes to the tree.
                            subTree.Nodes[subTreeCount].Nodes.Add(fmTree.Nodes[slaveCount]);
                        }
                    }
                    //Incrementing the subTreeCount.
                    subTreeCount = subTreeCount + 1;
                }
                //Close the reader.
                requirementDetails.Close();
            }
            return subTree;
        }

        /// <summary>
        /// Insert_s the FM_ special.
        /// </summary>
        /// <param name="copiedReqId">The copied req id.</param>
        /// <param name="newReqId">New req id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>
        /// <returns></returns>

        //************************************************
        //Function which inserts the FMs belonging the pasted requirement of paste special.
        //************************************************

        private TreeNode insert_FM_Special(int copiedReqId, int newReqId, frmPasteSpecial obj_pasteSpecial)
        {
            //Intializing the order.
            int order = 1;
            // Index of the failure mode node added in the current pass. The placeholder child at
            // Nodes[0] is reached through it.
            int subTreeCount = 0;
            // A holder node whose children become the failure modes under the new requirement.
            TreeNode subTree = new TreeNode();
            //If Database is Access.
            if (Settings.Default.Database == "AccessDB")
            {
                //Reading the function Details for the copied function id.
                OleDbDataReader failureModeDetails = con.readFMDetails(copiedReqId);

                //If reader is not null.
                while (failureModeDetails.Read())
                {
                    //Pasting the failure mode details.
                    int failID = Convert.ToInt32(failureModeDetails["FailureModeID"]);
                    // The tree shows the converted text, and the insert receives it converted
                    // back. Classification is copied unchanged.
                    string failDesc = ReplaceUnderscore_SingleQuotes(failureModeDetails["FailureModeDescription"].ToString());

                    //Inserting new failure mode using the details from copied failure mode at a new location.
                    OleDbCommand inertFM = con.insertNewFM(newReqId, ReplaceSingleQuotes_Underscore(failDesc), order, failureModeDetails["Classification"].ToString());
                    // readNewFMID must follow this insert directly. The id is used for the tags,
                    // for the effect and cause copies, and for the counts.
                    inertFM.ExecuteNonQuery();

                    //Incrementing order.
                    order = order + 1;

                    //Reading the newly pasted failure mode id.
                    int newFMId = con.readNewFMID();

                    //Adding new failure mode to the sub tree using the failure mode id.
                    subTree.Nodes.Add(failDesc, failDesc, 4, 4);
                    // Every pasted failure mode gets exactly one child, at index 0, whether or not
                    // effects or causes are copied. Its text is rewritten further down.
                    subTree.Nodes[subTreeCount].Nodes.Add("Double Click to Goto Effects and Causes");
                    // Gray marks this child as a placeholder rather than a record.
                    subTree.Nodes[subTreeCount].Nodes[0].ForeColor = Color.Gray;
                    // The placeholder carries the failure mode id so a double click on it can find
                    // the failure mode.
                    subTree.Nodes[subTreeCount].Nodes[0].Tag = newFMId;

                    //Setting tag of the sub tree to the particular failure mode id.
                    subTree.Nodes[subTreeCount].Tag = newFMId;

                    // Effects are inserted only into the database. No tree nodes are built for
                    // them; they show up only in the count text.
                    int indexEffect = getIndexOfType("Effect", obj_pasteSpecial);

                    TreeNode effectTree = new TreeNode();
                    if(indexEffect!=-1)
                    {
                        // The effects must be inserted before readCountEffect below, or the count
                        // would miss them.
                        insert_Effect_Special(failID, newFMId, obj_pasteSpecial);
                    }

                    // Causes, and the actions below them, are copied only when the Cause box is
                    // checked.
                    int indexCause = getIndexOfType("Cause", obj_pasteSpecial);

                    if(indexCause!=-1)
                    {
                        // The causes must be inserted before readCountCause below.
                        insert_Cause_Special(failID, newFMId, obj_pasteSpecial);
                    }

                    // The counts are read back from the database for the new failure mode. For
                    // example, 2 effects and 0 causes give "Double Click to Goto Effects and
                    // Causes - Effect(s): 2".
                    string textDescp = "Double Click to Goto Effects and Causes" + " -";
                    // A zero count leaves its part out of the text.
                    int leftEffectCount = con.readCountEffect(newFMId);
                    if (leftEffectCount != 0)
                        textDescp = textDescp + " " + "Effect(s): " + leftEffectCount.ToString();

                    // A zero count leaves its part out. With 0 effects and 3 causes the text
                    // becomes "... Causes - Cause(s): 3".
                    int leftCauseCount = con.readCountCause(newFMId);
                    if (leftCauseCount != 0)
                        textDescp = textDescp + " " + "Cause(s): " + leftCauseCount.ToString();
                    // When both counts are 0 the dash is removed and the plain prompt remains,
                    // followed by a trailing space.
                    if (leftEffectCount == 0 && leftCauseCount == 0)
                        textDescp = textDescp.Replace("-", "");

                    // Index 0 is the placeholder added above, since this new node has no other
                    // children.
                    subTree.Nodes[subTreeCount].Nodes[0].Text = textDescp;

                    //Incrementing the subTreeCount.
                    subTreeCount = subTreeCount + 1;
                }
                //Close the reader.
                failureModeDetails.Close();
            }

                //If database is Sql.
            else if (Settings.Default.Database == "SqlDB")
            {
                //Reading the function Details for the copied function id.
                SqlDataReader failureModeDetails = sqlcon.readFMDetails(copiedReqId);
                // The rows are buffered so the reader is closed before the effect and cause
                // inserts run on sqlcon.
                DataTable table = new DataTable();
                // Load drains the reader, so the Close below has nothing left to read.
                table.Load(failureModeDetails);

                //If reader is not null.
                foreach (DataRow failureModeDetail in table.Rows)
                {
                    //Pasting the failure mode details.
                    int failID = Convert.ToInt32(failureModeDetail["FailureModeID"]);
                    // The tree shows the converted text, and the insert receives it converted
                    // back. Classification is copied unchanged.
                    string failDesc = ReplaceUnderscore_SingleQuotes(failureModeDetail["FailureModeDescription"].ToString());

                    //Inserting new failure mode using the details from copied failure mode at a new location.
                    SqlCommand inertFM = sqlcon.insertNewFM(newReqId, ReplaceSingleQuotes_Underscore(failDesc), order, failureModeDetail["Classification"].ToString());
                    // readNewFMID must run right after this insert.
                    inertFM.ExecuteNonQuery();

                    //Incrementing order.
                    order = order + 1;

                    //Reading the newly pasted failure mode id.
                    int newFMId = sqlcon.readNewFMID();

                    //Adding new failure mode to the sub tree using the failure mode id.
                    subTree.Nodes.Add(failDesc, failDesc, 4, 4);
                    // Each failure mode gets exactly one placeholder child at index 0. Its text is
                    // set once the counts are known.
                    subTree.Nodes[subTreeCount].Nodes.Add("Double Click to Goto Effects and Causes");
                    // Gray marks this child as a placeholder.
                    subTree.Nodes[subTreeCount].Nodes[0].ForeColor = Color.Gray;
                    // The failure mode id goes on the placeholder so a double click on it can find
                    // the failure mode.
                    subTree.Nodes[subTreeCount].Nodes[0].Tag = newFMId;

                    //Setting tag of the sub tree to the particular failure mode id.
                    subTree.Nodes[subTreeCount].Tag = newFMId;

                    // Effects go only to the database. They show up in the tree only through the
                    // count text.
                    int indexEffect = getIndexOfType("Effect", obj_pasteSpecial);

                    TreeNode effectTree = new TreeNode();
                    // Effects must be inserted before the count is read below.
                    if (indexEffect != -1)
                    {
                        insert_Effect_Special(failID, newFMId, obj_pasteSpecial);
                    }

                    // Causes and their actions are copied only when the Cause box is checked.
                    int indexCause = getIndexOfType("Cause", obj_pasteSpecial);

                    // Causes must be inserted before the count is read below.
                    if (indexCause != -1)
                    {
                        insert_Cause_Special(failID, newFMId, obj_pasteSpecial);
                    }

                    // For example, 1 effect and 4 causes give "Double Click to Goto Effects and
                    // Causes - Effect(s): 1 Cause(s): 4".
                    string textDescp = "Double Click to Goto Effects and Causes" + " -";
                    // The counts come from sqlcon for the new failure mode id, so they reflect
                    // only what was just pasted.
                    int leftEffectCount = sqlcon.readCountEffect(newFMId);
                    if (leftEffectCount != 0)
                        textDescp = textDescp + " " + "Effect(s): " + leftEffectCount.ToString();

                    // A zero count leaves its part out of the text.
                    int leftCauseCount = sqlcon.readCountCause(newFMId);
                    if (leftCauseCount != 0)
                        textDescp = textDescp + " " + "Cause(s): " + leftCauseCount.ToString();

                    // With no effects and no causes the dash is removed and only the prompt
                    // remains.
                    if (leftEffectCount == 0 && leftCauseCount == 0)
                        textDescp = textDescp.Replace("-", "");

                    // Index 0 is always the placeholder here.
                    subTree.Nodes[subTreeCount].Nodes[0].Text = textDescp;

                    //Incrementing the subTreeCount.
                    subTreeCount = subTreeCount + 1;
                }
                //Close the reader.
                failureModeDetails.Close();
            }
            // If neither database setting matches, the holder is returned with no children.
            return subTree;
        }

        /// <summary>
        /// Insert_s the Cause_ special.
        /// </summary>
        /// <param name="copiedFMId">The copied FM id.</param>
        /// <param name="newFMId">New FM id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>

        //************************************************
        //Function which inserts the Causes belonging the pasted FM of paste special.
        //************************************************

        private void insert_Cause_Special(int copiedFMId, int newFMId, frmPasteSpecial obj_pasteSpecial)
        {
            //If Database is Access.
            if (Settings.Default.Database == "AccessDB")
            {
                //Reading the cause Details for the copied failure mode id.
                OleDbDataReader causeDetails = con.readCause(copiedFMId);

                //If reader is not null.
                while (causeDetails.Read())
                {
                    //Pasting the cause details.
                    int copiedCauID = Convert.ToInt32(causeDetails["CauseID"]);

                    //Inserting new cause using the details from copied cause at a new location.
                    OleDbCommand inertCause = con.insertNewCause(newFMId,
                                                                 ReplaceSingleQuotes_Underscore(
                                                                     causeDetails["CauseDescription"].ToString()),
                                                                 ReplaceSingleQuotes_Underscore(
                                                                     causeDetails["PrevControl"].ToString()),
                                                                 Convert.ToInt32(causeDetails["Occurance"]),
                                                                 ReplaceSingleQuotes_Underscore(
                                                                     causeDetails["DetControl"].ToString()),
                                                                 Convert.ToInt32(causeDetails["Detection"]),
                                                                 Convert.ToInt32(causeDetails["RPN"]),
                                                                 Convert.ToInt32(causeDetails["DisplayOrder"]));
                    
                    // readNewCauID must follow this insert directly so the actions attach to this
                    // cause. Occurance, Detection, RPN and DisplayOrder are copied unchanged;
                    // Convert.ToInt32 throws if any of them is DBNull.
                    inertCause.ExecuteNonQuery();

                    //Reading the newly pasted cause id.
                    int newCauID = con.readNewCauID();

                    // Actions are copied only when the Actions box is checked. The schedule and
                    // status boxes only pick which variant copies them.
                    int indexAction = getIndexOfType("Actions", obj_pasteSpecial);

                    TreeNode actionsTree = new TreeNode();
                    // Without the Actions box, the schedule and status boxes have no effect.
                    if(indexAction!=-1)
                    {
                        // Four variants: schedule only goes to the schedule variant, both go to
                        // the full copy, status only goes to the status variant, and neither goes
                        // to the actions-only copy.
                        int indexActionSchedule = getIndexOfType("Action Schedule", obj_pasteSpecial);
                        int indexActionStatus = getIndexOfType("Action Status", obj_pasteSpecial);

                        // Schedule without status: the copied TargetDate is kept and
                        // CompletionStatus is fixed to 1.
                        if (indexActionSchedule != -1 && indexActionStatus == -1)
                        {
                            // The copied cause id selects the source actions. The new cause id and
                            // the new failure mode id become their parents.
                            insert_Action_Special_Action_Schedule(copiedCauID, newCauID, newFMId, obj_pasteSpecial);
                        }
                        else if (indexActionSchedule != -1 && indexActionStatus != -1)
                        {
                            // Both boxes checked: TargetDate and CompletionStatus are both copied.
                            insert_Action_Special(copiedCauID, newCauID, newFMId, obj_pasteSpecial);
                        }
                        else if (indexActionSchedule == -1 && indexActionStatus != -1)
                        {
                            // Status without schedule: CompletionStatus is copied and TargetDate
                            // is replaced by a fixed literal.
                            insert_Action_Special_Action_Status(copiedCauID, newCauID, newFMId, obj_pasteSpecial);
                        }
                        else
                        {
                            // Neither box checked: TargetDate is a fixed literal and
                            // CompletionStatus is 1.
                            insert_Only_Action_Special(copiedCauID, newCauID, newFMId, obj_pasteSpecial);
                        }
                    }
                }
                //Closing the reader.
                causeDetails.Close();
            }

                //If database is Sql.
            else if (Settings.Default.Database == "SqlDB")
            {
                //Reading the cause Details for the copied failure mode id.
                SqlDataReader causeDetails = sqlcon.readCause(copiedFMId);
                // The cause rows are buffered so the reader is closed before the action reads and
                // inserts use sqlcon.
                DataTable table = new DataTable();
                // Load drains the reader, so the Close below has nothing left to read.
                table.Load(causeDetails);

                //If reader is not null.
                foreach (DataRow causeDetail in table.Rows)
                {
                    //Pasting the cause details.
                    int copiedCauID = Convert.ToInt32(causeDetail["CauseID"]);

                    //Inserting new cause using the details from copied cause at a new location.
                    SqlCommand inertCause = sqlcon.insertNewCause(newFMId,
                                                                  ReplaceSingleQuotes_Underscore(
                                                                      causeDetail["CauseDescription"].ToString()),
                                                                  ReplaceSingleQuotes_Underscore(
                                                                      causeDetail["PrevControl"].ToString()),
                                                                  Convert.ToInt32(causeDetail["Occurance"]),
                                                                  ReplaceSingleQuotes_Underscore(
                                                                      causeDetail["DetControl"].ToString()),
                                                                  Convert.ToInt32(causeDetail["Detection"]),
                                                                  Convert.ToInt32(causeDetail["RPN"]),
                                                                  Convert.ToInt32(causeDetail["DisplayOrder"]));
                    // readNewCauID must run right after this insert. The numeric fields are copied
                    // unchanged, and Convert.ToInt32 throws on DBNull.
                    inertCause.ExecuteNonQuery();

                    //Reading the newly pasted cause id.
                    int newCauID = sqlcon.readNewCauID();

                    // Actions are copied only when the Actions box is checked.
                    int indexAction = getIndexOfType("Actions", obj_pasteSpecial);

                    TreeNode actionsTree = new TreeNode();
                    // The schedule and status boxes matter only inside this block.
                    if (indexAction != -1)
                    {
                        // Same four-way choice as the Access branch, decided by the two boxes.
                        int indexActionSchedule = getIndexOfType("Action Schedule", obj_pasteSpecial);
                        int indexActionStatus = getIndexOfType("Action Status", obj_pasteSpecial);

                        // Schedule only: TargetDate is copied and CompletionStatus is 1.
                        if (indexActionSchedule != -1 && indexActionStatus == -1)
                        {
                            // Actions are read by the source cause and attached to the new cause
                            // and failure mode.
                            insert_Action_Special_Action_Schedule(copiedCauID, newCauID, newFMId, obj_pasteSpecial);
                        }
                        else if (indexActionSchedule != -1 && indexActionStatus != -1)
                        {
                            // Both boxes checked: TargetDate and CompletionStatus are both copied.
                            insert_Action_Special(copiedCauID, newCauID, newFMId, obj_pasteSpecial);
                        }
                        else if (indexActionSchedule == -1 && indexActionStatus != -1)
                        {
                            // Status only: CompletionStatus is copied and TargetDate is a fixed
                            // literal.
                            insert_Action_Special_Action_Status(copiedCauID, newCauID, newFMId, obj_pasteSpecial);
                        }
                        else
                        {
                            // Neither box checked: TargetDate is a fixed literal and
                            // CompletionStatus is 1.
                            insert_Only_Action_Special(copiedCauID, newCauID, newFMId, obj_pasteSpecial);
                        }
                    }
                }
                //Closing the reader.
                causeDetails.Close();
            }
        }

        /// <summary>
        /// Insert_s the only_ action_ special.
        /// </summary>
        /// <param name="copiedCauseId">The copied cause id.</param>
        /// <param name="newCauseId">New cause id.</param>
        /// <param name="newFMId">New FM id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>

        //*****************************************************
        //Function which insert only the actions for the paste special.
        //*****************************************************

        private void insert_Only_Action_Special(int copiedCauseId, int newCauseId, int newFMId,
                                                frmPasteSpecial obj_pasteSpecial)
        {
            // Copies actions without their schedule or status. TargetDate becomes a fixed literal
            // for each back end and CompletionStatus becomes 1; the other fields are copied.
            if (Settings.Default.Database == "AccessDB")
            {
                // The new actions belong to the FMEA in Settings.Default.FmeaID. int.Parse throws
                // if that setting is not an integer.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());

                //Reading the Action Details for the copied cause id.
                OleDbDataReader actionDetails = con.readAction(copiedCauseId);

                //If reader is not null.
                while (actionDetails.Read())
                {
                    //Inserting new action using the details from copied action at a new location.
                    OleDbCommand inertAction = con.insertNewAction(newCauseId, fmeaID, newFMId,
                                                                   ReplaceSingleQuotes_Underscore(
                                                                       actionDetails["ReccActionDescription"].ToString
                                                                           ()),
                                                                   Convert.ToInt32(actionDetails["ResponsiblePerson"]),
                                                                   "1001/01/01", actionDetails["ActionTaken"].ToString(),
                                                                   actionDetails["ActionDate"].ToString(),
                                                                   Convert.ToInt32(actionDetails["Severity"]),
                                                                   Convert.ToInt32(actionDetails["Occurance"]),
                                                                   Convert.ToInt32(actionDetails["Detection"]),
                                                                   Convert.ToInt32(actionDetails["RPN"]), 1, 0);
                    // Each copied action row gives exactly one new action under newCauseId. No new
                    // ids are read back.
                    inertAction.ExecuteNonQuery();


                }

                //Closing the db Connection.
                con.CloseConnection();
            }

                //If database is Sql.
            else if (Settings.Default.Database == "SqlDB")
            {
                // int.Parse throws if FmeaID is not an integer.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());

                //Reading the Action Details for the copied cause id.
                SqlDataReader actionDetails = sqlcon.readAction(copiedCauseId);
                // The rows are buffered so the reader is finished before the inserts run on
                // sqlcon.
                DataTable table = new DataTable();
                // Load drains the reader.
                table.Load(actionDetails);

                //If reader is not null.
                foreach (DataRow actionDetail in table.Rows)
                {
                    //Inserting new action using the details from copied action at a new location.
                    SqlCommand inertAction = sqlcon.insertNewAction(newCauseId, fmeaID, newFMId,
                                                                    ReplaceSingleQuotes_Underscore(
                                                                        actionDetail["ReccActionDescription"].ToString
                                                                            ()),
                                                                    Convert.ToInt32(
                                                                        actionDetail["ResponsiblePerson"]), "1753/01/01",
                                                                    actionDetail["ActionTaken"].ToString(),
                                                                    actionDetail["ActionDate"].ToString(),
                                                                    Convert.ToInt32(actionDetail["Severity"]),
                                                                    Convert.ToInt32(actionDetail["Occurance"]),
                                                                    Convert.ToInt32(actionDetail["Detection"]),
                                                                    Convert.ToInt32(actionDetail["RPN"]), 1, 0);
                    // One insert per copied action. ResponsiblePerson and the ratings go through
                    // Convert.ToInt32, which throws on DBNull.
                    inertAction.ExecuteNonQuery();
                }
                // The reader was already drained by Load, so this Close only releases it.
                actionDetails.Close();
                //Closing the db Connection.
                sqlcon.CloseConnection();
            }
        }

        /// <summary>
        /// Insert_s the action_ special.
        /// </summary>
        /// <param name="copiedCauseId">The copied cause id.</param>
        /// <param name="newCauseId">New cause id.</param>
        /// <param name="newFMId">New FM id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>

        //************************************************
        //Function which inserts the action belonging the pasted cause of paste special when all the three checkbox are checked.
        //************************************************

        private void insert_Action_Special(int copiedCauseId, int newCauseId, int newFMId,
                                           frmPasteSpecial obj_pasteSpecial)
        {
            // Full copy: TargetDate and CompletionStatus come from the source row, unlike the
            // other three variants.
            if (Settings.Default.Database == "AccessDB")
            {
                // int.Parse throws if FmeaID is not an integer.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());

                //Reading the Action Details for the copied cause id.
                OleDbDataReader actionDetails = con.readAction(copiedCauseId);

                //If reader is not null.
                while (actionDetails.Read())
                {
                    //Inserting new action using the details from copied action at a new location.
                    OleDbCommand inertAction = con.insertNewAction(newCauseId, fmeaID, newFMId,
                                                                   ReplaceSingleQuotes_Underscore(
                                                                       actionDetails["ReccActionDescription"].ToString
                                                                           ()),
                                                                   Convert.ToInt32(actionDetails["ResponsiblePerson"]),
                                                                   actionDetails["TargetDate"].ToString(),
                                                                   actionDetails["ActionTaken"].ToString(),
                                                                   actionDetails["ActionDate"].ToString(),
                                                                   Convert.ToInt32(actionDetails["Severity"]),
                                                                   Convert.ToInt32(actionDetails["Occurance"]),
                                                                   Convert.ToInt32(actionDetails["Detection"]),
                                                                   Convert.ToInt32(actionDetails["RPN"]),
                                                                   Convert.ToInt32(actionDetails["CompletionStatus"]),
                                                                   0);
                    // One new action per source action, attached to newCauseId and newFMId.
                    inertAction.ExecuteNonQuery();
                }
                // The reader is closed here; this variant leaves the connection open.
                actionDetails.Close();
            }
                //If database is Sql.
            else if (Settings.Default.Database == "SqlDB")
            {
                // int.Parse throws if FmeaID is not an integer.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());

                //Reading the Action Details for the copied cause id.
                SqlDataReader actionDetails = sqlcon.readAction(copiedCauseId);
                // The rows are buffered so the reader is finished before the inserts run on
                // sqlcon.
                DataTable table = new DataTable();
                // Load drains the reader.
                table.Load(actionDetails);

                //If reader is not null.
                foreach (DataRow actionDetail in table.Rows)
                {
                    //Inserting new action using the details from copied action at a new location.
                    SqlCommand inertAction = sqlcon.insertNewAction(newCauseId, fmeaID, newFMId,
                                                                    ReplaceSingleQuotes_Underscore(
                                                                        actionDetail["ReccActionDescription"].ToString
                                                                            ()),
                                                                    Convert.ToInt32(
                                                                        actionDetail["ResponsiblePerson"]),
                                                                    actionDetail["TargetDate"].ToString(),
                                                                    actionDetail["ActionTaken"].ToString(),
                                                                    actionDetail["ActionDate"].ToString(),
                                                                    Convert.ToInt32(actionDetail["Severity"]),
                                                                    Convert.ToInt32(actionDetail["Occurance"]),
                                                                    Convert.ToInt32(actionDetail["Detection"]),
                                                                    Convert.ToInt32(actionDetail["RPN"]),
                                                                    Convert.ToInt32(actionDetail["CompletionStatus"]),
                                                                    0);
                    // CompletionStatus goes through Convert.ToInt32, which throws on DBNull.
                    inertAction.ExecuteNonQuery();
                }
                // Only the reader is closed here; the connection stays open.
                actionDetails.Close();
            }
        }

        /// <summary>
        /// Insert_s the action_ special_ action_ schedule.
        /// </summary>
        /// <param name="copiedCauseId">The copied cause id.</param>
        /// <param name="newCauseId">New cause id.</param>
        /// <param name="newFMId">New FM id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>

        //*****************************************
        //Function which inserts the actions belonging the pasted cause of paste special when only Action Schedule check box is checked.
        //*****************************************

        private void insert_Action_Special_Action_Schedule(int copiedCauseId, int newCauseId, int newFMId,
                                                           frmPasteSpecial obj_pasteSpecial)
        {
            // Schedule variant: TargetDate is copied and CompletionStatus is fixed to 1.
            if (Settings.Default.Database == "AccessDB")
            {
                // int.Parse throws if FmeaID is not an integer.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());

                //Reading the Action Details for the copied cause id.
                OleDbDataReader actionDetails = con.readAction(copiedCauseId);

                //If reader is not null.
                while (actionDetails.Read())
                {
                    //Inserting new action using the details from copied action at a new location.
                    OleDbCommand inertAction = con.insertNewAction(newCauseId, fmeaID, newFMId,
                                                                   ReplaceSingleQuotes_Underscore(
                                                                       actionDetails["ReccActionDescription"].ToString
                                                                           ()),
                                                                   Convert.ToInt32(actionDetails["ResponsiblePerson"]),
                                                                   actionDetails["TargetDate"].ToString(),
                                                                   actionDetails["ActionTaken"].ToString(),
                                                                   actionDetails["ActionDate"].ToString(),
                                                                   Convert.ToInt32(actionDetails["Severity"]),
                                                                   Convert.ToInt32(actionDetails["Occurance"]),
                                                                   Convert.ToInt32(actionDetails["Detection"]),
                                                                   Convert.ToInt32(actionDetails["RPN"]), 1, 0);
                    // One new action per source action.
                    inertAction.ExecuteNonQuery();
                }

                //Closing db connection.
                con.CloseConnection();
            }
                //If database is Sql.
            else if (Settings.Default.Database == "SqlDB")
            {
                // int.Parse throws if FmeaID is not an integer.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());

                //Reading the Action Details for the copied cause id.
                SqlDataReader actionDetails = sqlcon.readAction(copiedCauseId);
                // The rows are buffered so the reader is finished before the inserts run on
                // sqlcon.
                DataTable table = new DataTable();
                // Load drains the reader.
                table.Load(actionDetails);

                //If reader is not null.
                foreach (DataRow actionDetail in table.Rows)
                {
                    //Inserting new action using the details from copied action at a new location.
                    SqlCommand inertAction = sqlcon.insertNewAction(newCauseId, fmeaID, newFMId,
                                                                    ReplaceSingleQuotes_Underscore(
                                                                        actionDetail["ReccActionDescription"].ToString
                                                                            ()),
                                                                    Convert.ToInt32(
                                                                        actionDetail["ResponsiblePerson"]),
                                                                    actionDetail["TargetDate"].ToString(),
                                                                    actionDetail["ActionTaken"].ToString(),
                                                                    actionDetail["ActionDate"].ToString(),
                                                                    Convert.ToInt32(actionDetail["Severity"]),
                                                                    Convert.ToInt32(actionDetail["Occurance"]),
                                                                    Convert.ToInt32(actionDetail["Detection"]),
                                                                    Convert.ToInt32(actionDetail["RPN"]), 1, 0);
                    // TargetDate is passed as the source value's string form.
                    inertAction.ExecuteNonQuery();
                }
                // Closes the drained reader before the connection is closed below.
                actionDetails.Close();

                //Closing db connection.
                sqlcon.CloseConnection();
            }
        }

        /// <summary>
        /// Insert_s the action_ special_ action_ status.
        /// </summary>
        /// <param name="copiedCauseId">The copied cause id.</param>
        /// <param name="newCauseId">New cause id.</param>
        /// <param name="newFMId">New FM id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>

        //***********************************************
        //Function which inserts the Actions with actionstatus checked.
        //***********************************************

        private void insert_Action_Special_Action_Status(int copiedCauseId, int newCauseId, int newFMId,
                                                         frmPasteSpecial obj_pasteSpecial)
        {
            // Status variant: CompletionStatus is copied and TargetDate is a fixed literal for
            // each back end.
            if (Settings.Default.Database == "AccessDB")
            {
                // int.Parse throws if FmeaID is not an integer.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());

                //Reading the Action Details for the copied cause id.
                OleDbDataReader actionDetails = con.readAction(copiedCauseId);

                //If reader is not null.
                while (actionDetails.Read())
                {
                    //Inserting new action using the details from copied action at a new location.
                    OleDbCommand inertAction = con.insertNewAction(newCauseId, fmeaID, newFMId,
                                                                   ReplaceSingleQuotes_Underscore(
                                                                       actionDetails["ReccActionDescription"].ToString
                                                                           ()),
                                                                   Convert.ToInt32(actionDetails["ResponsiblePerson"]),
                                                                   "1001/01/01",
                                                                   actionDetails["ActionTaken"].ToString(),
                                                                   actionDetails["ActionDate"].ToString(),
                                                                   Convert.ToInt32(actionDetails["Severity"]),
                                                                   Convert.ToInt32(actionDetails["Occurance"]),
                                                                   Convert.ToInt32(actionDetails["Detection"]),
                                                                   Convert.ToInt32(actionDetails["RPN"]),
                                                                   Convert.ToInt32(actionDetails["CompletionStatus"]),
                                                                   0);
                    // One new action per source action.
                    inertAction.ExecuteNonQuery();
                }
                // Closes the Access connection after the inserts.
                con.CloseConnection();
            }
                //If database is Sql.
            else if (Settings.Default.Database == "SqlDB")
            {
                // int.Parse throws if FmeaID is not an integer.
                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());

                //Reading the Action Details for the copied cause id.
                SqlDataReader actionDetails = sqlcon.readAction(copiedCauseId);
                // The rows are buffered so the reader is finished before the inserts run on
                // sqlcon.
                DataTable table = new DataTable();
                // Load drains the reader.
                table.Load(actionDetails);

                //If reader is not null.
                foreach (DataRow actionDetail in table.Rows)
                {
                    //Inserting new action using the details from copied action at a new location.
                    SqlCommand inertAction = sqlcon.insertNewAction(newCauseId, fmeaID, newFMId,
                                                                    ReplaceSingleQuotes_Underscore(
                                                                        actionDetail["ReccActionDescription"].ToString
                                                                            ()),
                                                                    Convert.ToInt32(actionDetail["ResponsiblePerson"]),
                                                                    "1753/01/01",
                                                                    actionDetail["ActionTaken"].ToString(),
                                                                    actionDetail["ActionDate"].ToString(),
                                                                    Convert.ToInt32(actionDetail["Severity"]),
                                                                    Convert.ToInt32(actionDetail["Occurance"]),
                                                                    Convert.ToInt32(actionDetail["Detection"]),
                                                                    Convert.ToInt32(actionDetail["RPN"]),
                                                                    Convert.ToInt32(actionDetail["CompletionStatus"]),
                                                                    0);
                    // CompletionStatus goes through Convert.ToInt32, which throws on DBNull.
                    inertAction.ExecuteNonQuery();
                }
                // Closes the drained reader.
                actionDetails.Close();
                // Closes the connection after this cause's actions are copied.
                sqlcon.CloseConnection();
            }
        }

        /// <summary>
        /// Insert_s the Effect_ special.
        /// </summary>
        /// <param name="copiedFMId">The copied FM id.</param>
        /// <param name="newFMId">New FM id.</param>
        /// <param name="obj_pasteSpecial">The obj_paste special.</param>

        //**************************************************
        //Function which inserts the effect belonging to a copied FM during paste special.
        //*************************************************

        private void insert_Effect_Special(int copiedFMId, int newFMId, frmPasteSpecial obj_pasteSpecial)
        {
            //If Database is Access.
            if (Settings.Default.Database == "AccessDB")
            {
                //Reading the effect Details for the copied failure mode id.
                OleDbDataReader effectDetails = con.readEffect(copiedFMId);

                //If reader is not null.
                while (effectDetails.Read())
                {
                    //Inserting new effect using the details from copied effect at a new location.
                    OleDbCommand inertEffect = con.insertNewEffect(newFMId, ReplaceSingleQuotes_Underscore(effectDetails["EffectDescription"].ToString()), Convert.ToInt32(effectDetails["EffSeverity"]), Convert.ToInt32(effectDetails["DisplayOrder"]));
                    // Effects keep their copied DisplayOrder and EffSeverity. No new id is read,
                    // since nothing is attached below an effect.
                    inertEffect.ExecuteNonQuery();
                }
                //Close the reader.
                effectDetails.Close();
            }

                //If Database is SqlDB.
            else if (Settings.Default.Database == "SqlDB")
            {
                //Reading the effect Details for the copied failure mode id.
                SqlDataReader effectDetails = sqlcon.readEffect(copiedFMId);
                // The rows are buffered so the reader is finished before the inserts run on
                // sqlcon.
                DataTable table = new DataTable();
                // Load drains the reader.
                table.Load(effectDetails);

                //If reader is not null.
                foreach (DataRow effectDetail in table.Rows)
                {
                    //Inserting new effect using the details from copied effect at a new location.
                    SqlCommand inertEffect = sqlcon.insertNewEffect(newFMId, ReplaceSingleQuotes_Underscore(effectDetail["EffectDescription"].ToString()), Convert.ToInt32(effectDetail["EffSeverity"]), Convert.ToInt32(effectDetail["DisplayOrder"]));
                    // One new effect per source effect. EffSeverity and DisplayOrder go through
                    // Convert.ToInt32, which throws on DBNull.
                    inertEffect.ExecuteNonQuery();
                }
                //Close the reader.
                effectDetails.Close();
            }
        }

        #endregion
	}
}

/*
 * Works out, after a tree selection, which toolbar buttons apply to the chosen node, and adds new
 * top-level items from a dialog. tvFMEA_AfterSelect identifies the node by its depth and by
 * matching its text against descriptions read from either an Access (OleDb) or a SQL Server
 * connection, chosen by the Database setting. It then sets the add, edit and delete buttons from
 * that result, the view-only privilege and demo mode. tsbtnNewItem_Click uses the same tree
 * layout: the first root node is the FMEA itself and the other root nodes are items, whose display
 * order it renumbers from their tree positions after each insert. AfterSelect writes the FmeaID
 * setting that the click handler later parses, and both call CloseConnection after every database
 * call.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;

namespace FMEAWindows
{
    public partial class frmFMEATree : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs after each selection change. Unless the view-or-edit-click setting is on, it
        /// classifies the selected node with four flags, tested from shallow to deep. Each later
        /// block overwrites the earlier flags when it finds a match. bolFMEA marks a node found
        /// among the FMEA's items, bolItem a child found among its item's functions, bolFunc a
        /// grandchild found among its function's requirements, and bolReq a great-grandchild found
        /// among its requirement's failure modes. Nodes deeper than that clear every flag. The
        /// flags then pick a row of button states.
        /// </summary>
        private void tvFMEA_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // When this setting is on, the whole classification is skipped and only the final
            // block at the end of the method runs.
            if (!Properties.Settings.Default.chkvieworeditclick)
            {
                // The status label on the MDI parent is cleared on every selection, before any
                // lookup.
                MDIFmea.tslblStatus.Text = "";
                // The form's Tag carries this FMEA's id as text. Copying it into the setting gives
                // every lookup below, and tsbtnNewItem_Click, the value they parse with int.Parse.
                Properties.Settings.Default.FmeaID = this.Tag.ToString();
                // The flags start false. If the Database setting is neither AccessDB nor SqlDB, no
                // query runs and they stay false, so only the first-root branch further down can
                // still enable a button.
                bool bolFMEA = false;
                bool bolItem = false;
                bool bolFunc = false;
                bool bolReq = false;
                // Depth-zero test. The reader yields the item rows of this FMEA and is read to the
                // end with no early exit; every matching row sets the same values.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader rdr = con.readItemDetails(int.Parse(Properties.Settings.Default.FmeaID.ToString()));
                    while (rdr.Read())
                    {
                        // Change made for process FMEA.
                        if (txt_FMEAtype.Text == "Process FMEA")
                        {
                            // In a Process FMEA, any returned row sets bolFMEA, whatever node is
                            // selected and whatever its text. Only a match in a later, deeper
                            // block clears it again.
                            bolFMEA = true;
                            bolItem = false;
                            bolFunc = false;
                            bolReq = false;
                        }
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            // The node text goes through ReplaceSingleQuotes_Underscore before the
                            // comparison. Every name compared with or passed to the database in
                            // this file gets the same transform, so tree text and stored text must
                            // agree after it. Node depth is not checked here.
                            string source = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                            if (source.ToString() == rdr["ItemDescription"].ToString())
                            {
                                bolFMEA = true;
                                bolItem = false;
                                bolFunc = false;
                                bolReq = false;
                            }
                        }
                    }
                    // The reader is closed before its connection. The same order follows every
                    // reader loop in this file.
                    rdr.Close();
                    con.CloseConnection();

                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // Same depth-zero test on the SQL Server connection. The OleDb and Sql
                    // branches mirror each other throughout and have to be changed together.
                    SqlDataReader rdr = sqlcon.readItemDetails(int.Parse(Properties.Settings.Default.FmeaID.ToString()));
                    while (rdr.Read())
                    {
                        if (txt_FMEAtype.Text == "Process FMEA")
                        {
                            bolFMEA = true;
                            bolItem = false;
                            bolFunc = false;
                            bolReq = false;
                        }
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            // Same quote-replaced comparison against ItemDescription as the OleDb
                            // branch.
                            string source = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                            if (source.ToString() == rdr["ItemDescription"].ToString())
                            {
                                bolFMEA = true;
                                bolItem = false;
                                bolFunc = false;
                                bolReq = false;
                            }
                        }
                    }
                    rdr.Close();
                    sqlcon.CloseConnection();

                }

                // Depth-one test. It runs for every nested node, not only for children of root
                // nodes. It needs the id of the parent item before the function rows of that item
                // can be read.
                if (tvFMEA.SelectedNode.Parent != null)
                {
                    // Stays 0 when the FMEA type is neither Design nor Process FMEA, or when a
                    // Process FMEA parent has no Tag. In that case 0 is passed on as the item id.
                    int intItemID = 0;
                    if (txt_FMEAtype.Text == "Design FMEA")
                    {
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // A Design FMEA resolves the item id by looking up the parent node's
                            // quote-replaced text within this FMEA.
                            intItemID = con.getItemID(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            intItemID = sqlcon.getItemID(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                            sqlcon.CloseConnection();

                        }

                    }
                    else if (txt_FMEAtype.Text == "Process FMEA")
                    {
                        // A Process FMEA takes the id straight from the parent node's Tag through
                        // Convert.ToInt32, so that Tag must hold integer text.
                        if (tvFMEA.SelectedNode.Parent.Tag != null)
                            intItemID = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag.ToString());
                    }
                    

                    // Scans the functions of the resolved item. A FunctionDescription equal to the
                    // selected node's text marks the node as a function: bolItem is set and
                    // bolFMEA cleared.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader rdr = con.readFuncDetails(intItemID);
                        string FMEAID = Properties.Settings.Default.FmeaID;
                        while (rdr.Read())
                        {
                            string source = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                            if (source.ToString() == rdr["FunctionDescription"].ToString())
                            {
                                bolFMEA = false;
                                bolItem = true;
                                bolFunc = false;
                                bolReq = false;
                            }
                        }
                        rdr.Close();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // SQL Server twin of the function scan above.
                        SqlDataReader rdr = sqlcon.readFuncDetails(intItemID);
                        string FMEAID = Properties.Settings.Default.FmeaID;
                        while (rdr.Read())
                        {
                            string source = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                            if (source.ToString() == rdr["FunctionDescription"].ToString())
                            {
                                bolFMEA = false;
                                bolItem = true;
                                bolFunc = false;
                                bolReq = false;
                            }
                        }
                        rdr.Close();
                        sqlcon.CloseConnection();
                    }

                }
                // Depth-two test, for nodes with a grandparent. The item sits two levels up and
                // the function is the parent. Both ids are resolved before the requirement rows of
                // that function are read.
                if (tvFMEA.SelectedNode.Parent != null)
                {
                    if (tvFMEA.SelectedNode.Parent.Parent != null)
                    {
                        int intItemID = 0;
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // Same item lookup as in the depth-one block, now keyed on the
                                // grandparent's text.
                                intItemID = con.getItemID(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                con.CloseConnection();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                intItemID = sqlcon.getItemID(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                sqlcon.CloseConnection();

                            }

                        }
                        else if (txt_FMEAtype.Text == "Process FMEA")
                        {
                            // In a Process FMEA, the item id comes from the grandparent's Tag when
                            // it has one, and stays 0 otherwise.
                            if (tvFMEA.SelectedNode.Parent.Parent.Tag != null)
                                intItemID = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Tag.ToString());
                        }

                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The function id is found from the parent's text within the resolved
                            // item. A match against ReqDescription in its requirement rows then
                            // sets bolFunc and clears the other flags.
                            int intFunctionID = con.getFuncID(intItemID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                            con.CloseConnection();
                            OleDbDataReader rdr = con.readReqDetails(intFunctionID);
                            while (rdr.Read())
                            {
                                string source = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                if (source.ToString() == rdr["ReqDescription"].ToString())
                                {
                                    bolFMEA = false;
                                    bolItem = false;
                                    bolFunc = true;
                                    bolReq = false;
                                }
                            }
                            rdr.Close();
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            // SQL Server twin: function id from the parent's text, then the
                            // requirement scan.
                            int intFunctionID = sqlcon.getFuncID(intItemID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                            sqlcon.CloseConnection();
                            SqlDataReader rdr = sqlcon.readReqDetails(intFunctionID);

                            while (rdr.Read())
                            {
                                string source = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                if (source.ToString() == rdr["ReqDescription"].ToString())
                                {
                                    bolFMEA = false;
                                    bolItem = false;
                                    bolFunc = true;
                                    bolReq = false;
                                }
                            }
                            rdr.Close();
                            sqlcon.CloseConnection();
                        }
                    }

                }
                // Depth-three test. The item is three levels up, the function two, the requirement
                // one. Each id feeds the next lookup, and the failure modes of that requirement
                // are then read. A matching FailureModeDescription sets bolReq.
                if (tvFMEA.SelectedNode.Parent != null)
                {
                    if (tvFMEA.SelectedNode.Parent.Parent != null)
                    {
                        if (tvFMEA.SelectedNode.Parent.Parent.Parent != null)
                        {
                            int intItemID = 0;
                            if (txt_FMEAtype.Text == "Design FMEA")
                            {
                                if (Properties.Settings.Default.Database == "AccessDB")
                                {
                                    // Item lookup keyed on the great-grandparent's text in a
                                    // Design FMEA.
                                    intItemID = con.getItemID(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString()));
                                    con.CloseConnection();

                                }
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                {
                                    intItemID = sqlcon.getItemID(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString()));
                                    sqlcon.CloseConnection();

                                }

                            }
                            else if (txt_FMEAtype.Text == "Process FMEA")
                            {
                                // In a Process FMEA, the item id is read from the
                                // great-grandparent's Tag when present.
                                if (tvFMEA.SelectedNode.Parent.Parent.Parent.Tag != null)
                                    intItemID = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString());
                            }

                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                int intFunctionID = con.getFuncID(intItemID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                con.CloseConnection();
                                // The requirement is found by the parent's text within the
                                // function id just resolved.
                                int intReqID = con.getReqID(intFunctionID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                con.CloseConnection();
                                OleDbDataReader rdr = con.readFMDetails(intReqID);
                                while (rdr.Read())
                                {
                                    string source = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    // A matching failure mode leaves bolReq as the only flag set.
                                    if (source.ToString() == rdr["FailureModeDescription"].ToString())
                                    {
                                        bolFMEA = false;
                                        bolItem = false;
                                        bolFunc = false;
                                        bolReq = true;
                                    }
                                }
                                rdr.Close();
                                con.CloseConnection();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                // SQL Server twin of the item to function to requirement chain
                                // above.
                                int intFunctionID = sqlcon.getFuncID(intItemID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                sqlcon.CloseConnection();
                                int intReqID = sqlcon.getReqID(intFunctionID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                sqlcon.CloseConnection();
                                SqlDataReader rdr = sqlcon.readFMDetails(intReqID);
                                while (rdr.Read())
                                {
                                    string source = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
                                    if (source.ToString() == rdr["FailureModeDescription"].ToString())
                                    {
                                        bolFMEA = false;
                                        bolItem = false;
                                        bolFunc = false;
                                        bolReq = true;
                                    }
                                }
                                rdr.Close();
                                sqlcon.CloseConnection();
                            }

                        }
                    }
                }

                // Four or more ancestors is deeper than any level tested above. This block runs
                // last among the depth tests, so it clears whatever they set.
                if (tvFMEA.SelectedNode.Parent != null)
                {
                    if (tvFMEA.SelectedNode.Parent.Parent != null)
                    {
                        if (tvFMEA.SelectedNode.Parent.Parent.Parent != null)
                        {
                            if (tvFMEA.SelectedNode.Parent.Parent.Parent.Parent != null)
                            {
                                bolFMEA = false;
                                bolItem = false;
                                bolFunc = false;
                                bolReq = false;

                                // With every flag false, no flag branch below touches these
                                // buttons, so they stay off for such nodes. The first-root branch
                                // cannot match a nested node, and demo mode turns them off anyway.
                                tsbtnNewProcessStep.Enabled = false;
                                tsbtnNewFunction.Enabled = false;
                                tsbtnNewReq.Enabled = false;
                                tsbtnNewFM.Enabled = false;
                                tsbtnNewItem.Enabled = false;
                                tsbtnEditIFnRFm.Enabled = false;
                                tsbtnDeleteIFnRFm.Enabled = false;
                            }
                        }
                    }
                }
                // Outside demo mode the buttons follow a table by node kind, and the view-only
                // privilege turns every listed button off. First root: only New Item or New
                // Process Step. bolFMEA: those plus New Function, Edit and Delete. bolItem: New
                // Function, New Req, Edit, Delete. bolFunc: New Req, New FM, Edit, Delete. bolReq:
                // New FM, Edit, Delete.
                if (!Properties.Settings.Default.DemoMode)
                {
                    // TreeNodeCollection.IndexOf searches only the root collection and returns -1
                    // for nested nodes, so only the first root node, the FMEA itself, takes this
                    // branch. It is tested before the flags, so it wins even when that node's text
                    // also set one.
                    if (tvFMEA.Nodes.IndexOf(tvFMEA.SelectedNode) == 0)
                    {
                        if (!Properties.Settings.Default.PriviViewOnly)
                        {
                            // Only the button that matches the FMEA type is changed. The other one
                            // keeps its previous state.
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = true;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = true;
                            
                            tsbtnNewFunction.Enabled = false;
                            tsbtnNewReq.Enabled = false;
                            tsbtnNewFM.Enabled = false;
                            tsbtnEditIFnRFm.Enabled = false;
                            tsbtnDeleteIFnRFm.Enabled = false;
                        }
                        else
                        {
                            // View-only: the type's add button and the other five are all off.
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = false;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = false;
                            
                            tsbtnNewFunction.Enabled = false;
                            tsbtnNewReq.Enabled = false;
                            tsbtnNewFM.Enabled = false;
                            tsbtnEditIFnRFm.Enabled = false;
                            tsbtnDeleteIFnRFm.Enabled = false;
                        }
                    }
                    else if (bolFMEA)
                    {
                        // For an item node, a sibling item can be added; tsbtnNewItem_Click
                        // inserts it right after the selected one. A function can also be added,
                        // and the item can be edited or deleted.
                        if (!Properties.Settings.Default.PriviViewOnly)
                        {
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = true;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = true;
                            
                            tsbtnNewFunction.Enabled = true;
                            tsbtnNewReq.Enabled = false;
                            tsbtnNewFM.Enabled = false;
                            tsbtnEditIFnRFm.Enabled = true;
                            tsbtnDeleteIFnRFm.Enabled = true;
                        }
                        else
                        {
                            // View-only: every button this branch handles is turned off.
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = false;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = false;
                            
                            tsbtnNewFunction.Enabled = false;
                            tsbtnNewReq.Enabled = false;
                            tsbtnNewFM.Enabled = false;
                            tsbtnEditIFnRFm.Enabled = false;
                            tsbtnDeleteIFnRFm.Enabled = false;
                        }
                    }
                    else if (bolItem)
                    {
                        // For a function node, new functions and requirements are offered along
                        // with edit and delete. The item-level add button is turned off.
                        if (!Properties.Settings.Default.PriviViewOnly)
                        {
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = false;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = false;

                            tsbtnNewFunction.Enabled = true;
                            tsbtnNewReq.Enabled = true;
                            tsbtnNewFM.Enabled = false;
                            tsbtnEditIFnRFm.Enabled = true;
                            tsbtnDeleteIFnRFm.Enabled = true;
                        }
                        else
                        {
                            // View-only: every button this branch handles is turned off.
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = false;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = false;
                            
                            tsbtnNewFunction.Enabled = false;
                            tsbtnNewReq.Enabled = false;
                            tsbtnNewFM.Enabled = false;
                            tsbtnEditIFnRFm.Enabled = false;
                            tsbtnDeleteIFnRFm.Enabled = false;
                        }
                    }
                    else if (bolFunc)
                    {
                        // For a requirement node, new requirements and failure modes are offered
                        // along with edit and delete.
                        if (!Properties.Settings.Default.PriviViewOnly)
                        {
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = false;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = false;
                            
                            tsbtnNewFunction.Enabled = false;
                            tsbtnNewReq.Enabled = true;
                            tsbtnNewFM.Enabled = true;
                            tsbtnEditIFnRFm.Enabled = true;
                            tsbtnDeleteIFnRFm.Enabled = true;
                        }
                        else
                        {
                            // View-only: every button this branch handles is turned off.
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = false;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = false;
                            
                            tsbtnNewFunction.Enabled = false;
                            tsbtnNewReq.Enabled = false;
                            tsbtnNewFM.Enabled = false;
                            tsbtnEditIFnRFm.Enabled = false;
                            tsbtnDeleteIFnRFm.Enabled = false;
                        }
                    }
                    else if (bolReq)
                    {
                        // For a failure-mode node, only New FM, Edit and Delete stay available.
                        if (!Properties.Settings.Default.PriviViewOnly)
                        {
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = false;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = false;
                            
                            tsbtnNewFunction.Enabled = false;
                            tsbtnNewReq.Enabled = false;
                            tsbtnNewFM.Enabled = true;
                            tsbtnEditIFnRFm.Enabled = true;
                            tsbtnDeleteIFnRFm.Enabled = true;
                        }
                        else
                        {
                            // View-only: every button this branch handles is turned off. The
                            // failure-mode id below is still resolved.
                            if (txt_FMEAtype.Text == "Design FMEA")
                                tsbtnNewItem.Enabled = false;
                            else if (txt_FMEAtype.Text == "Process FMEA")
                                tsbtnNewProcessStep.Enabled = false;
                            
                            tsbtnNewFunction.Enabled = false;
                            tsbtnNewReq.Enabled = false;
                            tsbtnNewFM.Enabled = false;
                            tsbtnEditIFnRFm.Enabled = false;
                            tsbtnDeleteIFnRFm.Enabled = false;
                        }

                        // bolReq can only be true at depth three, because the depth-four block
                        // clears it. The three Parent hops below therefore reach the root item
                        // node. The item to function to requirement to failure-mode chain is
                        // resolved again so that the failure mode's id is kept in FMID after this
                        // handler returns.
                        string strFMEAID = Properties.Settings.Default.FmeaID.ToString();
                        string strItem = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString());
                        string strFunction = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
                        string strRequirement = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
                        string strFailureMode = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());

                        // In a Process FMEA the item id comes from the root item's Tag through
                        // int.Parse. A type that is neither Design nor Process leaves it 0.
                        int intItemID = 0;
                        if (txt_FMEAtype.Text == "Design FMEA")
                        {
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                intItemID = con.getItemID(int.Parse(strFMEAID), strItem);
                                con.CloseConnection();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                intItemID = sqlcon.getItemID(int.Parse(strFMEAID), strItem);
                                sqlcon.CloseConnection();
                            }
                        }
                        else if (txt_FMEAtype.Text == "Process FMEA")
                            intItemID = int.Parse(tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString());

                        // Each id feeds the next lookup. For example, item id 7 with the function
                        // text gives a function id, say 12. Function 12 with the requirement text
                        // gives the requirement id, and that id with the failure-mode text gives
                        // FMID.
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            int intFunctionID = con.getFuncID(intItemID, strFunction);
                            con.CloseConnection();
                            int intReqID = con.getReqID(intFunctionID, strRequirement);
                            con.CloseConnection();
                            FMID = con.getFMID(intReqID, strFailureMode);
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            // SQL Server twin of the FMID chain, with the same CloseConnection
                            // after each step.
                            int intFunctionID = sqlcon.getFuncID(intItemID, strFunction);
                            sqlcon.CloseConnection();
                            int intReqID = sqlcon.getReqID(intFunctionID, strRequirement);
                            sqlcon.CloseConnection();
                            FMID = sqlcon.getFMID(intReqID, strFailureMode);
                            sqlcon.CloseConnection();
                        }
                    }
                }
                else
                {
                    // Demo mode: both branches switch all seven buttons off, so no node allows
                    // adding, editing or deleting.
                    if (bolReq == true)
                    {
                        tsbtnNewItem.Enabled = false;
                        tsbtnNewProcessStep.Enabled = false;
                        tsbtnNewFunction.Enabled = false;
                        tsbtnNewReq.Enabled = false;
                        tsbtnNewFM.Enabled = false;
                        tsbtnEditIFnRFm.Enabled = false;
                        tsbtnDeleteIFnRFm.Enabled = false;

                    }
                    else
                    {
                        tsbtnNewItem.Enabled = false;
                        tsbtnNewProcessStep.Enabled = false;
                        tsbtnNewFunction.Enabled = false;
                        tsbtnNewReq.Enabled = false;
                        tsbtnNewFM.Enabled = false;
                        tsbtnEditIFnRFm.Enabled = false;
                        tsbtnDeleteIFnRFm.Enabled = false;
                    }
                }
            }
            // Checked after everything above. When the setting is on, the classification never
            // ran, so these five buttons are forced off. New Item and New Process Step keep
            // whatever state they already had.
            if (Properties.Settings.Default.chkvieworeditclick)
            {
                tsbtnDeleteIFnRFm.Enabled = false;
                tsbtnEditIFnRFm.Enabled = false;
                tsbtnNewFM.Enabled = false;
                tsbtnNewFunction.Enabled = false;
                tsbtnNewReq.Enabled = false;
            }
        }

        /// <summary>
        /// Adds a new top-level item after asking for its name. It proceeds only when the selection
        /// is the FMEA root or an existing item. The dialog reopens until the user cancels, or
        /// enters a non-empty name that the duplicate count finds no match for. On success the item
        /// is inserted, added to the tree and selected, and every item's display order is
        /// rewritten. Any exception runs removemasterentry and then shows its message.
        /// </summary>
        private void tsbtnNewItem_Click(object sender, EventArgs e)
        {
            try
            {
                // bolItem here means the selection is a valid anchor for a new item. bolFMEA means
                // that anchor is the root, which decides where the new node goes.
                bool bolFMEA = false;
                bool bolItem = false;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader rdr = con.readItemDetails(int.Parse(Properties.Settings.Default.FmeaID.ToString()));
                    while (rdr.Read())
                    {
                        // The null check sits inside the loop, so with no selection the rows are
                        // still read but nothing matches.
                        if (tvFMEA.SelectedNode != null)
                        {
                            string str = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());

                            if (str.ToString() == rdr["ItemDescription"].ToString())
                            {
                                bolItem = true;
                            }
                        }

                    }
                    rdr.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader rdr = sqlcon.readItemDetails(int.Parse(Properties.Settings.Default.FmeaID.ToString()));
                    while (rdr.Read())
                    {
                        if (tvFMEA.SelectedNode != null)
                        {
                            // Same quote-replaced comparison with ItemDescription as in
                            // tvFMEA_AfterSelect.
                            string str = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());

                            if (str.ToString() == rdr["ItemDescription"].ToString())
                            {
                                bolItem = true;
                            }
                        }
                    }
                    rdr.Close();
                    sqlcon.CloseConnection();
                }
                // The root is recognised by comparing the selected node's text with the first root
                // node's text. It sets both flags, so a root selection passes the anchor test even
                // though it matches no item row.
                if (tvFMEA.SelectedNode != null)
                {
                    if (tvFMEA.SelectedNode.Text == tvFMEA.Nodes[0].Text)
                    {
                        bolItem = true;
                        bolFMEA = true;
                    }
                }

                // The same dialog instance is shown again on each retry inside the loop below.
                DialogResult s2 = new DialogResult();
                frmAdd add = new frmAdd();

                // Only a description is asked for: the classification label and combo box are
                // hidden.
                add.lblAdd.Text = "Item\nDescription : ";
                add.Text = "Add Item";
                add.lblClassification.Visible = false;
                add.cmbClassification.Visible = false;

                if (bolItem == true)
                {
                    // Loops until a break. Any result other than OK exits at once, and a
                    // successful add exits after the display-order rewrite. An empty or duplicate
                    // name shows a message and reopens the dialog.
                    while (true)
                    {
                        s2 = add.ShowDialog();
                        if (s2 == DialogResult.OK)
                        {
                            // An empty name skips to the message at the end of the loop body, and
                            // the dialog is shown again.
                            if (add.txtAdd.Text != "")
                            {
                                int cnt = 0;
                                if (Properties.Settings.Default.Database == "AccessDB")
                                {
                                    // The duplicate count uses the quote-replaced name, the same
                                    // form that is passed to the insert. Only a count of zero
                                    // allows the insert.
                                    cnt = con.getSameItemCnt(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(add.txtAdd.Text.ToString()));
                                    con.CloseConnection();
                                }
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                {
                                    cnt = sqlcon.getSameItemCnt(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(add.txtAdd.Text.ToString()));
                                    sqlcon.CloseConnection();
                                }
                                if (cnt == 0)
                                {
                                    // Every insert receives this empty status string, with 0 as
                                    // the third argument.
                                    string strStatus = string.Empty;
                                    // With the root selected, the new item is appended after the
                                    // last root node. Otherwise it goes directly after the
                                    // selected item.
                                    if (bolFMEA == true)
                                    {
                                        TreeNode node = new TreeNode();
                                        node.Text = add.txtAdd.Text;
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            OleDbCommand cmd3 = con.insertNewItem(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(add.txtAdd.Text.ToString()), 0, strStatus);
                                            cmd3.ExecuteNonQuery();
                                            con.CloseConnection();
                                            // The new id is read back after the insert and its
                                            // connection are closed. The insert has to be
                                            // committed before readNewItemID can see it.
                                            node.Tag = con.readNewItemID();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand cmd3 = sqlcon.insertNewItem(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(add.txtAdd.Text.ToString()), 0, strStatus);
                                                cmd3.ExecuteNonQuery();

                                                sqlcon.CloseConnection();
                                                node.Tag = sqlcon.readNewItemID();
                                                sqlcon.CloseConnection();
                                        }

                                        // Key and text are both the raw typed name, and image
                                        // index 1 is used for both states. The id read back
                                        // becomes the Tag, which tvFMEA_AfterSelect reads as the
                                        // item id in a Process FMEA.
                                        tvFMEA.Nodes.Add(node.Text, node.Text, 1, 1).Tag = node.Tag;
                                        // Selects the root node whose text equals the new name; if
                                        // several match, the last one wins. Setting SelectedNode
                                        // raises the tree's AfterSelect event.
                                        foreach (TreeNode nd in tvFMEA.Nodes)
                                        {
                                            if (nd.Text == node.Text)
                                            {
                                                tvFMEA.SelectedNode = nd;
                                                tvFMEA.Focus();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        TreeNode node = new TreeNode();
                                        node.Text = add.txtAdd.Text;
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            OleDbCommand cmd3 = con.insertNewItem(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(add.txtAdd.Text.ToString()), 0, strStatus);
                                            cmd3.ExecuteNonQuery();
                                            con.CloseConnection();
                                            // As in the root branch, the new id is read back only
                                            // after the insert's connection is closed, and it
                                            // becomes the node's Tag.
                                            node.Tag = con.readNewItemID();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand cmd3 = sqlcon.insertNewItem(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(add.txtAdd.Text.ToString()), 0, strStatus);
                                            cmd3.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                            node.Tag = sqlcon.readNewItemID();
                                            sqlcon.CloseConnection();
                                        }

                                        // Inserted at the selected node's index plus one, so it
                                        // lands right after that node among the root nodes.
                                        // Example: with root, A, B and A selected (index 1), the
                                        // new node goes to index 2, giving root, A, new, B.
                                        tvFMEA.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, node.Text, node.Text, 1, 1).Tag = node.Tag;
                                        foreach (TreeNode nd in tvFMEA.Nodes)
                                        {
                                            if (nd.Text == node.Text)
                                            {
                                                tvFMEA.SelectedNode = nd;
                                                tvFMEA.Focus();
                                            }
                                        }
                                    }
                                    // Rewrites every item's display order from its tree position,
                                    // starting at 1 because index 0 is the FMEA root. Continuing
                                    // the example, A gets 1, the new item 2, and B moves from 2 to
                                    // 3. Items are matched by their quote-replaced text, so this
                                    // relies on names being unique within the FMEA.
                                    for (int i = 1; i < tvFMEA.Nodes.Count; i++)
                                    {
                                        string strItem = tvFMEA.Nodes[i].Text;
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            OleDbCommand cmd = con.updateItemDisplayOrder(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(strItem), i);
                                            cmd.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand cmd = sqlcon.updateItemDisplayOrder(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(strItem), i);
                                            cmd.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                    }
                                }
                                else
                                {
                                    // A duplicate name shows this message, and continue skips the
                                    // break below so the dialog opens again.
                                    System.Windows.Forms.MessageBox.Show("Same Item already exists for this FMEA.", "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    continue;
                                }
                                // Reached only after a successful add and reorder.
                                break;
                            }
                            else
                            {
                                // Without a break here, control returns to the top of the loop and
                                // the dialog reappears.
                                System.Windows.Forms.MessageBox.Show("Please specify the Item name.", "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            }
                        }
                        else
                        {
                            // Cancel or any other non-OK result ends the loop with no change.
                            break;
                        }
                    }
                }
                else
                {
                    // Shown when the selection is neither the root nor a known item, including
                    // when nothing is selected.
                    System.Windows.Forms.MessageBox.Show("Please select FMEA Description or an Item to add new Item.", "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Any failure during the lookups, the insert or the reorder lands here.
                // removemasterentry runs before the error message is shown.
                removemasterentry();
                System.Windows.Forms.MessageBox.Show(ex.Message, "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

    }
}

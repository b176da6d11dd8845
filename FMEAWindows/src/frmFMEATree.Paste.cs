using System;
using System.Windows.Forms;
using FMEAWindows.Properties;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;

namespace FMEAWindows
{
    public partial class frmFMEATree : Form
    {
        public void paste_module()
        {
            paste_module_Special(null);
        }

        /// <summary>
        /// Pastes the copied node under the selected tree node. Both the database rows and the tree
        /// nodes are built from the stored copy, using new IDs, and then the siblings at the paste
        /// level get renumbered display orders. If the node type and selected level do not fit
        /// together, nothing is pasted and no message is shown. A plain paste (frm null) copies
        /// every level below the node; paste special copies only the levels checked in frm.
        /// </summary>
        public void paste_module_Special(frmPasteSpecial frm)
        {
            // A paste is only allowed into an FMEA of the same type as the copy, compared
            // case-insensitively. Otherwise the user is told which type to select.
            if (this.txt_FMEAtype.Text.Equals(copiedFMEA_Type, StringComparison.OrdinalIgnoreCase))
            {
                #region "Paste Item Node"
                // Check if item type of node
                // A copied process step is pasted as an item is (copyBranch_Click names it "Process Step").
                if (copiedNodeType.Equals("Item") || copiedNodeType.Equals("Process Step"))
                {
                    // An item can only be pasted when a root-level node is selected. At any other
                    // level this branch does nothing.
                    if (tvFMEA.SelectedNode.Level == 0)
                    {
                        //check if Database= AccessDB
                        if (Settings.Default.Database == "AccessDB")
                        {
                            // Read the itemDetails of the copiedNodeId
                            OleDbCommand com_read_ItemDtls = con.read_ItemDtls(copiedNodeId);
                            // Only the first row is used on Access. The SQL Server path below
                            // loops over every row that is returned.
                            OleDbDataReader r1 = com_read_ItemDtls.ExecuteReader();
                            if (r1.Read())
                            {
                                // FmeaID comes from settings and is parsed as an int, so a
                                // non-numeric setting throws a FormatException here.
                                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());
                                // The description is kept in display form. Every time it goes to
                                // the database it is passed through
                                // ReplaceSingleQuotes_Underscore, so the duplicate checks and the
                                // insert all use the same stored form.
                                string itemDescription = ReplaceUnderscore_SingleQuotes(r1["ItemDescription"].ToString());
                                //Check if Item with same description and under the same fmea already exist
                                int cnt = con.getSameItemCnt(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemDescription));
                                con.CloseConnection();
                                // The prefix is added until no item in this FMEA has the name. For
                                // example, if "Pump" and "Copy of Pump" both exist, the copy
                                // becomes "Copy of Copy of Pump".
                                if (cnt != 0)
                                {
                                    itemDescription = "Copy of " + itemDescription;
                                    int checkcnt0 = con.getSameItemCnt(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemDescription));
                                    while (checkcnt0 != 0)
                                    {
                                        itemDescription = "Copy of " + itemDescription;
                                        checkcnt0 = con.getSameItemCnt(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemDescription));
                                    }
                                }

                                // The pasted item always gets an empty file path, so the source
                                // item's path is not carried over.
                                string newitemFilePath = string.Empty;
                                
                                //Insert New Item
                                OleDbCommand com_insertItems = con.insertNewItem(fmeaID, ReplaceSingleQuotes_Underscore(itemDescription),0, newitemFilePath);
                                com_insertItems.ExecuteNonQuery();

                                //Read the new Item id of the Inserted item
                                int newItemId = con.readNewItemID();


                                //Add the Inserted item node into the treeview
                                TreeNode ni;
                                // Image index 1 is used for Design FMEA items and 5 for every
                                // other type. This matches the icons that items of each type get
                                // in the tree.
                                if (txt_FMEAtype.Text == "Design FMEA")
                                {
                                    ni = new TreeNode(itemDescription, 1, 1);
                                }
                                else
                                    ni = new TreeNode(itemDescription, 5, 5);
                                // The Tag holds the new database ID. Later pastes and renumbering
                                // read it back with Convert.ToInt32.
                                ni.Tag = newItemId;

                                //Insert and Read the Functional Under the Inserted Item
                                TreeNode node = insert_Function(copiedNodeId, newItemId, frm);
                                for (int j = 0; j < node.Nodes.Count; j++)
                                {
                                    ni.Nodes.Add(node.Nodes[j]);
                                }
                                // Add the inserted item to the treeview
                                if (tvFMEA.Nodes[0].Text.Equals(tvFMEA.SelectedNode.Text))
                                {
                                    tvFMEA.Nodes.Add(ni);
                                }
                                else
                                    tvFMEA.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, ni);


                                // Renumbering starts at index 1 and skips root 0, so every other
                                // root's display order equals its tree index. Rows are matched by
                                // name, not by ID.
                                for (int k = 1; k < tvFMEA.Nodes.Count; k++)
                                {
                                    string nodeText = "";
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        nodeText = tvFMEA.Nodes[k].Text;
                                        OleDbCommand com_updateDisplayOrder = con.updateItemDisplayOrder(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(nodeText), k);
                                        com_updateDisplayOrder.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                    else
                                    {
                                        // Process node text has the form "op : name", and only the
                                        // part before the first colon is used as the key. For
                                        // example, "20 : Weld" becomes "20".
                                        string itemname = tvFMEA.Nodes[k].Text;
                                        string[] str_opname = null;
                                        char[] splitter = { ':' };
                                        str_opname = itemname.Split(splitter);
                                        nodeText = str_opname[0].ToString();
                                        nodeText = nodeText.Trim();
                                        OleDbCommand com_updateOPDisplayOrder = con.updateProcessDisplayOrder(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(nodeText), k);
                                        com_updateOPDisplayOrder.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                }
                                tvFMEA.Refresh();

                            }
                            con.CloseConnection();

                        }
                        // check if Database = SQLServerDB
                        else if (Settings.Default.Database == "SqlDB")
                        {
                            // Read the itemDetails of the copiedNodeId
                            SqlCommand com_read_ItemDtls = sqlcon.read_ItemDtls(copiedNodeId);
                            // The reader is loaded into a DataTable so it is fully consumed before
                            // the duplicate checks and inserts run more commands.
                            SqlDataReader r1 = com_read_ItemDtls.ExecuteReader();
                            DataTable dt = new DataTable();
                            dt.Load(r1);
                            foreach (DataRow dr in dt.Rows)
                            {
                                int fmeaID = int.Parse(Settings.Default.FmeaID.ToString());
                                string itemDescription = ReplaceUnderscore_SingleQuotes(dr["ItemDescription"].ToString());
                                //Check if Item with same description and under the same fmea already exist
                                int cnt = sqlcon.getSameItemCnt(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemDescription));
                                sqlcon.CloseConnection();
                                if (cnt != 0)
                                {
                                    itemDescription = "Copy of " + itemDescription;
                                    int checkcnt0 = sqlcon.getSameItemCnt(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemDescription));
                                    while (checkcnt0 != 0)
                                    {
                                        itemDescription = "Copy of " + itemDescription;
                                        checkcnt0 = sqlcon.getSameItemCnt(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemDescription));
                                    }
                                }

                                string newitemFilePath = string.Empty;


                                //Insert New Item
                                SqlCommand com_insertItems = sqlcon.insertNewItem(fmeaID, ReplaceSingleQuotes_Underscore(itemDescription),0, newitemFilePath);
                                com_insertItems.ExecuteNonQuery();
                                // The connection is closed after the insert and before the new ID
                                // is read. The steps below depend on this order.
                                sqlcon.CloseConnection();

                                //Read the new Item id of the Inserted item
                                int newItemId = sqlcon.readNewItemID();


                                //Add the Inserted item node into the treeview
                                TreeNode ni;
                                if (txt_FMEAtype.Text == "Design FMEA")
                                {
                                    ni = new TreeNode(itemDescription, 1, 1);
                                }
                                else
                                    ni = new TreeNode(itemDescription, 5, 5);
                                ni.Tag = newItemId;

                                //Insert and Read the Functional Under the Inserted Item
                                TreeNode node = insert_Function(copiedNodeId, newItemId, frm);
                                for (int j = 0; j < node.Nodes.Count; j++)
                                {
                                    ni.Nodes.Add(node.Nodes[j]);
                                }
                                // Add the inserted item to the treeview
                                if (tvFMEA.Nodes[0].Text.Equals(tvFMEA.SelectedNode.Text))
                                {
                                    tvFMEA.Nodes.Add(ni);
                                }
                                else
                                    tvFMEA.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, ni);


                                // This uses the same rule as the Access path: index k becomes the
                                // display order, and root 0 is left alone.
                                for (int k = 1; k < tvFMEA.Nodes.Count; k++)
                                {
                                    string nodeText = "";
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        nodeText = tvFMEA.Nodes[k].Text;
                                        SqlCommand com_updateDisplayOrder = sqlcon.updateItemDisplayOrder(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(nodeText), k);
                                        com_updateDisplayOrder.ExecuteNonQuery();
                                        sqlcon.CloseConnection();
                                    }
                                    else
                                    {
                                        string itemname = tvFMEA.Nodes[k].Text;
                                        string[] str_opname = null;
                                        char[] splitter = { ':' };
                                        str_opname = itemname.Split(splitter);
                                        nodeText = str_opname[0].ToString();
                                        nodeText = nodeText.Trim();
                                        SqlCommand com_updateOPDisplayOrder = sqlcon.updateProcessDisplayOrder(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(nodeText), k);
                                        com_updateOPDisplayOrder.ExecuteNonQuery();
                                        sqlcon.CloseConnection();
                                    }
                                }
                                tvFMEA.Refresh();

                            }
                            sqlcon.CloseConnection();
                        }

                    }

                }
                #endregion

                #region "Paste Function Node"
                // Check if Function type of node
                if (copiedNodeType.Equals("Function"))
                {
                    // check if the selected node is item or function node
                    if (tvFMEA.SelectedNode.Level == 0 || tvFMEA.SelectedNode.Level == 1)
                    {
                        //check if Database= AccessDB
                        if (Settings.Default.Database == "AccessDB")
                        {
                            // A function can be pasted onto an item, where it is added as the last
                            // child, or onto a function, where it is placed right after it. In
                            // both cases the owning item ID is taken from the Tag.
                            int itemId = 0;
                            // if the selectd node is item node then the itemId is taken from items node else if fucntion node then the parent item node is used
                            if (tvFMEA.SelectedNode.Level == 0)
                                itemId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                            else
                                itemId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag);


                            // Read the FunctionDetails of the copiedNodeId
                            OleDbCommand com_read_FunDtls = con.read_FunDtls(copiedNodeId);
                            OleDbDataReader r1 = com_read_FunDtls.ExecuteReader();
                            if (r1.Read())
                            {
                                string functionDescription = ReplaceUnderscore_SingleQuotes(r1["FunctionDescription"].ToString());
                                //Check if function with same description and under the same item already exist
                                int cnt = con.getSameFuncCnt(itemId, ReplaceSingleQuotes_Underscore(functionDescription));
                                con.CloseConnection();
                                if (cnt != 0)
                                {
                                    functionDescription = "Copy of " + functionDescription;
                                    int checkcnt0 = con.getSameFuncCnt(itemId, ReplaceSingleQuotes_Underscore(functionDescription));
                                    while (checkcnt0 != 0)
                                    {
                                        functionDescription = "Copy of " + functionDescription;
                                        checkcnt0 = con.getSameFuncCnt(itemId, ReplaceSingleQuotes_Underscore(functionDescription));
                                    }
                                }

                                //Insert New Function
                                OleDbCommand com_insertFun = con.insertNewFunc(itemId, ReplaceSingleQuotes_Underscore(functionDescription),0);
                                com_insertFun.ExecuteNonQuery();

                                //Read the new Function id of the Inserted function
                                int newfunId = con.readNewFuncID();

                                //Insert and Read the Requirement Under the Inserted Function
                                TreeNode ni = new TreeNode(functionDescription, 2, 2);
                                ni.Tag = newfunId;
                                // insert_Req copies the requirements of the source function, with
                                // their failure modes, effects and causes, under the new function
                                // ID.
                                TreeNode node = insert_Req(copiedNodeId, newfunId, frm);
                                // selectednode is the item whose children are renumbered after the
                                // insert, whichever level was clicked.
                                TreeNode selectednode = null;
                                for (int j = 0; j < node.Nodes.Count; j++)
                                {
                                    ni.Nodes.Add(node.Nodes[j]);
                                }
                                // Add the inserted function to the treeview
                                if (tvFMEA.SelectedNode.Level == 0)
                                {
                                    selectednode = tvFMEA.SelectedNode;
                                    tvFMEA.SelectedNode.Nodes.Add(ni);
                                }
                                else
                                {
                                    selectednode = tvFMEA.SelectedNode.Parent;
                                    tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, ni);
                                }


                                // All functions of the item are renumbered from 1 in tree order,
                                // using the IDs in their Tags. For example, pasting after the 2nd
                                // of 3 functions gives orders 1, 2, 3 (new), 4.
                                for (int k = 0; k < selectednode.Nodes.Count; k++)
                                {
                                    string nodeText = selectednode.Nodes[k].Text;
                                    con.update_DisplayOrder_Function(itemId, System.Convert.ToInt32(selectednode.Nodes[k].Tag), k + 1);
                                }
                            }
                            con.CloseConnection();

                        }
                        // check if Database = SQLServerDB
                        if (Settings.Default.Database == "SqlDB")
                        {
                            // This uses the same parent resolution as the Access path: the item
                            // itself, or the parent of a selected function.
                            int itemId = 0;
                            // if the selectd node is item node then the itemId is taken from items node else if fucntion node then the parent item node is used
                            if (tvFMEA.SelectedNode.Level == 0)
                                itemId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                            else
                                itemId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag);


                            // Read the FunctionDetails of the copiedNodeId
                            SqlCommand com_read_FunDtls = sqlcon.read_FunDtls(copiedNodeId);
                            SqlDataReader r1 = com_read_FunDtls.ExecuteReader();
                            DataTable dt = new DataTable();
                            dt.Load(r1);
                            // Every returned row is pasted, and each one is renumbered after its
                            // insert.
                            foreach (DataRow dr in dt.Rows)
                            {
                                string functionDescription = ReplaceUnderscore_SingleQuotes(dr["FunctionDescription"].ToString());
                                //Check if function with same description and under the same item already exist
                                int cnt = sqlcon.getSameFuncCnt(itemId, ReplaceSingleQuotes_Underscore(functionDescription));
                                sqlcon.CloseConnection();
                                if (cnt != 0)
                                {
                                    functionDescription = "Copy of " + functionDescription;
                                    int checkcnt0 = sqlcon.getSameFuncCnt(itemId, ReplaceSingleQuotes_Underscore(functionDescription));
                                    while (checkcnt0 != 0)
                                    {
                                        functionDescription = "Copy of " + functionDescription;
                                        checkcnt0 = sqlcon.getSameFuncCnt(itemId, ReplaceSingleQuotes_Underscore(functionDescription));
                                    }
                                }

                                //Insert New Function
                                SqlCommand com_insertFun = sqlcon.insertNewFunc(itemId, ReplaceSingleQuotes_Underscore(functionDescription),0);
                                com_insertFun.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                //Read the new Function id of the Inserted function
                                int newfunId = sqlcon.readNewFuncID();

                                //Insert and Read the Requirement Under the Inserted Function
                                TreeNode ni = new TreeNode(functionDescription, 2, 2);
                                ni.Tag = newfunId;
                                TreeNode node = insert_Req(copiedNodeId, newfunId, frm);
                                TreeNode selectednode = null;
                                for (int j = 0; j < node.Nodes.Count; j++)
                                {
                                    ni.Nodes.Add(node.Nodes[j]);
                                }
                                // Add the inserted function to the treeview
                                if (tvFMEA.SelectedNode.Level == 0)
                                {
                                    selectednode = tvFMEA.SelectedNode;
                                    tvFMEA.SelectedNode.Nodes.Add(ni);
                                }
                                else
                                {
                                    selectednode = tvFMEA.SelectedNode.Parent;
                                    tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, ni);
                                }


                                // The renumbering is 1-based over the item's children in their
                                // current tree order.
                                for (int k = 0; k < selectednode.Nodes.Count; k++)
                                {
                                    string nodeText = selectednode.Nodes[k].Text;
                                    sqlcon.update_DisplayOrder_Function(itemId, System.Convert.ToInt32(selectednode.Nodes[k].Tag), k + 1);
                                }
                            }
                            sqlcon.CloseConnection();

                        }
                    }
                }
                #endregion

                #region "Paste Requirement Node"
                // Check if Requirement type of node
                if (copiedNodeType.Equals("Requirement"))
                {
                    // check if the selected node is function or requirement node
                    if (tvFMEA.SelectedNode.Level == 1 || tvFMEA.SelectedNode.Level == 2)
                    {
                        //check if Database= AccessDB
                        if (Settings.Default.Database == "AccessDB")
                        {
                            // A requirement can be pasted onto a function, where it is appended,
                            // or onto a requirement, where it is placed after it. The parent
                            // function ID always comes from a Tag.
                            int funtionId = 0;
                            // if the selectd node is function node then the functionId is taken from that node else if requirement node then the parent function node is used
                            if (tvFMEA.SelectedNode.Level == 1)
                                funtionId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                            else
                                funtionId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag);



                            // Read the RequirementDetails of the copiedNodeId
                            OleDbCommand com_read_ReqDtls = con.read_ReqDtls(copiedNodeId);
                            OleDbDataReader r1 = com_read_ReqDtls.ExecuteReader();
                            if (r1.Read())
                            {
                                string reqDescription = ReplaceUnderscore_SingleQuotes(r1["ReqDescription"].ToString());
                                //Check if Requirement with same description and under the same function already exist
                                int cnt = con.getSameReqCnt(funtionId, ReplaceSingleQuotes_Underscore(reqDescription));
                                con.CloseConnection();
                                if (cnt != 0)
                                {
                                    reqDescription = "Copy of " + reqDescription;
                                    int checkcnt0 = con.getSameReqCnt(funtionId, ReplaceSingleQuotes_Underscore(reqDescription));
                                    while (checkcnt0 != 0)
                                    {
                                        reqDescription = "Copy of " + reqDescription;
                                        checkcnt0 = con.getSameReqCnt(funtionId, ReplaceSingleQuotes_Underscore(reqDescription));
                                    }
                                }

                                //Insert New Requirment
                                OleDbCommand com_insertReq = con.insertNewReq(funtionId, ReplaceSingleQuotes_Underscore(reqDescription),0);
                                com_insertReq.ExecuteNonQuery();

                                //Read the new Requirment id of the Inserted requirement
                                int newReqId = con.readNewReqID();

                                //Insert and Read the FM under the Inserted Requirement
                                TreeNode ni = new TreeNode(reqDescription, 3, 3);
                                ni.Tag = newReqId;
                                // insert_FM copies the source requirement's failure modes, with
                                // their effects and causes, under the new requirement.
                                TreeNode node = insert_FM(copiedNodeId, newReqId, frm);
                                TreeNode selectednode = null;
                                for (int j = 0; j < node.Nodes.Count; j++)
                                {
                                    ni.Nodes.Add(node.Nodes[j]);
                                }
                                // Add the inserted requirement to the treeview
                                if (tvFMEA.SelectedNode.Level == 1)
                                {
                                    selectednode = tvFMEA.SelectedNode;
                                    tvFMEA.SelectedNode.Nodes.Add(ni);
                                }
                                else
                                {
                                    selectednode = tvFMEA.SelectedNode.Parent;
                                    tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, ni);
                                }

                                // All requirements of the function are renumbered from 1 to match
                                // their tree order.
                                for (int k = 0; k < selectednode.Nodes.Count; k++)
                                {
                                    string nodeText = selectednode.Nodes[k].Text;
                                    con.update_DisplayOrder_Requirment(funtionId, System.Convert.ToInt32(selectednode.Nodes[k].Tag), k + 1);
                                }
                            }
                            con.CloseConnection();

                        }
                        // check if Database = SQLServerDB
                        if (Settings.Default.Database == "SqlDB")
                        {
                            int funtionId = 0;
                            // if the selectd node is function node then the functionId is taken from that node else if requirement node then the parent function node is used
                            if (tvFMEA.SelectedNode.Level == 1)
                                funtionId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                            else
                                funtionId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag);



                            // Read the RequirementDetails of the copiedNodeId
                            SqlCommand com_read_ReqDtls = sqlcon.read_ReqDtls(copiedNodeId);
                            SqlDataReader r1 = com_read_ReqDtls.ExecuteReader();
                            DataTable dt = new DataTable();
                            dt.Load(r1);
                            // Each returned row produces its own inserted requirement and
                            // renumbering pass.
                            foreach (DataRow dr in dt.Rows)
                            {
                                string reqDescription = ReplaceUnderscore_SingleQuotes(dr["ReqDescription"].ToString());
                                //Check if Requirement with same description and under the same function already exist
                                int cnt = sqlcon.getSameReqCnt(funtionId, ReplaceSingleQuotes_Underscore(reqDescription));
                                sqlcon.CloseConnection();
                                if (cnt != 0)
                                {
                                    reqDescription = "Copy of " + reqDescription;
                                    int checkcnt0 = sqlcon.getSameReqCnt(funtionId, ReplaceSingleQuotes_Underscore(reqDescription));
                                    while (checkcnt0 != 0)
                                    {
                                        reqDescription = "Copy of " + reqDescription;
                                        checkcnt0 = sqlcon.getSameReqCnt(funtionId, ReplaceSingleQuotes_Underscore(reqDescription));
                                    }
                                }

                                //Insert New Requirment
                                SqlCommand com_insertReq = sqlcon.insertNewReq(funtionId, ReplaceSingleQuotes_Underscore(reqDescription),0);
                                com_insertReq.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                //Read the new Requirment id of the Inserted requirement
                                int newReqId = sqlcon.readNewReqID();

                                //Insert and Read the FM under the Inserted Requirement
                                TreeNode ni = new TreeNode(reqDescription, 3, 3);
                                ni.Tag = newReqId;
                                TreeNode node = insert_FM(copiedNodeId, newReqId, frm);
                                TreeNode selectednode = null;
                                for (int j = 0; j < node.Nodes.Count; j++)
                                {
                                    ni.Nodes.Add(node.Nodes[j]);
                                }
                                // Add the inserted requirement to the treeview
                                if (tvFMEA.SelectedNode.Level == 1)
                                {
                                    selectednode = tvFMEA.SelectedNode;
                                    tvFMEA.SelectedNode.Nodes.Add(ni);
                                }
                                else
                                {
                                    selectednode = tvFMEA.SelectedNode.Parent;
                                    tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, ni);
                                }

                                // This uses the same 1-based renumbering as the Access path.
                                for (int k = 0; k < selectednode.Nodes.Count; k++)
                                {
                                    string nodeText = selectednode.Nodes[k].Text;
                                    sqlcon.update_DisplayOrder_Requirment(funtionId, System.Convert.ToInt32(selectednode.Nodes[k].Tag), k + 1);
                                }
                            }
                            sqlcon.CloseConnection();

                        }
                    }
                }
                #endregion
                //Paste Failure Mode
                #region "Paste Failure Mode Node"
                // Check if FM type of node
                if (copiedNodeType.Equals("FM"))
                {
                    // check if the selected node is requirement or failure mode node
                    if (tvFMEA.SelectedNode.Level == 2 || tvFMEA.SelectedNode.Level == 3)
                    {
                        //check if Database= AccessDB
                        if (Settings.Default.Database == "AccessDB")
                        {
                            // A failure mode can be pasted onto a requirement, where it is
                            // appended, or onto a failure mode, where it is placed after it. reqId
                            // is the owning requirement.
                            int reqId = 0;
                            // if the selectd node is requirement node then the reqId is taken from that node else if failure mode node then the parent requirement node is used
                            if (tvFMEA.SelectedNode.Level == 2)
                                reqId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                            else
                                reqId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag);


                            // Read the FailureModeDetails of the copiedNodeId
                            OleDbCommand com_read_FMDtls = con.read_FMDtls(copiedNodeId);
                            OleDbDataReader r1 = com_read_FMDtls.ExecuteReader();
                            if (r1.Read())
                            {
                                string fmDescription = ReplaceUnderscore_SingleQuotes(r1["FailureModeDescription"].ToString());
                                // Classification is copied as read, without the quote and
                                // underscore conversion applied to descriptions.
                                string fmclass = r1["Classification"].ToString();
                                //Check if FM with same description and under the same requirement already exist
                                int cnt = con.getSameFMCnt(reqId, ReplaceSingleQuotes_Underscore(fmDescription));
                                con.CloseConnection();
                                if (cnt != 0)
                                {
                                    fmDescription = "Copy of " + fmDescription;
                                    int checkcnt0 = con.getSameFMCnt(reqId, ReplaceSingleQuotes_Underscore(fmDescription));
                                    while (checkcnt0 != 0)
                                    {
                                        fmDescription = "Copy of " + fmDescription;
                                        checkcnt0 = con.getSameFMCnt(reqId, ReplaceSingleQuotes_Underscore(fmDescription));
                                    }
                                }

                                //Insert New Failure Mode
                                OleDbCommand com_insertFM = con.insertNewFM(reqId, ReplaceSingleQuotes_Underscore(fmDescription),0,fmclass);
                                com_insertFM.ExecuteNonQuery();

                                //Read the new Failuremode id of the Inserted failure mode
                                int newfmId = con.readNewFMID();

                                //Add the inserted node to the tree
                                TreeNode ni = new TreeNode(fmDescription, 4, 4);
                                ni.Tag = newfmId;
                                // Effects and causes are copied only in the database, keyed by the
                                // source and new failure mode IDs. No tree nodes are built for
                                // them.
                                insert_Effect(copiedNodeId, newfmId, frm);
                                insert_Cause(copiedNodeId, newfmId, frm);

                                TreeNode selectednode = null;
                                // Add the inserted FM to the treeview
                                if (tvFMEA.SelectedNode.Level == 2)
                                {
                                    selectednode = tvFMEA.SelectedNode;
                                    tvFMEA.SelectedNode.Nodes.Add(ni);
                                }
                                else
                                {
                                    selectednode = tvFMEA.SelectedNode.Parent;
                                    tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, ni);
                                }

                                // All failure modes under the requirement are renumbered from 1 in
                                // tree order.
                                for (int k = 0; k < selectednode.Nodes.Count; k++)
                                {
                                    string nodeText = selectednode.Nodes[k].Text;
                                    con.update_DisplayOrder_FM(reqId, System.Convert.ToInt32(selectednode.Nodes[k].Tag), k + 1);
                                }
                            }
                            con.CloseConnection();

                        }
                        // check if Database = SQLServerDB
                        if (Settings.Default.Database == "SqlDB")
                        {
                            int reqId = 0;
                            // if the selectd node is requirement node then the reqId is taken from that node else if failure mode node then the parent requirement node is used
                            if (tvFMEA.SelectedNode.Level == 2)
                                reqId = Convert.ToInt32(tvFMEA.SelectedNode.Tag);
                            else
                                reqId = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag);


                            // Read the FailureModeDetails of the copiedNodeId
                            SqlCommand com_read_FMDtls = sqlcon.read_FMDtls(copiedNodeId);
                            SqlDataReader r1 = com_read_FMDtls.ExecuteReader();
                            DataTable dt = new DataTable();
                            dt.Load(r1);
                            // Every returned row is pasted as its own failure mode.
                            foreach (DataRow dr in dt.Rows)
                            {
                                string fmDescription = ReplaceUnderscore_SingleQuotes(dr["FailureModeDescription"].ToString());
                                string fmclass = dr["Classification"].ToString();
                                //Check if FM with same description and under the same requirement already exist
                                int cnt = sqlcon.getSameFMCnt(reqId, ReplaceSingleQuotes_Underscore(fmDescription));
                                sqlcon.CloseConnection();
                                if (cnt != 0)
                                {
                                    fmDescription = "Copy of " + fmDescription;
                                    int checkcnt0 = sqlcon.getSameFMCnt(reqId, ReplaceSingleQuotes_Underscore(fmDescription));
                                    while (checkcnt0 != 0)
                                    {
                                        fmDescription = "Copy of " + fmDescription;
                                        checkcnt0 = sqlcon.getSameFMCnt(reqId, ReplaceSingleQuotes_Underscore(fmDescription));
                                    }
                                }

                                //Insert New Failure Mode
                                SqlCommand com_insertFM = sqlcon.insertNewFM(reqId, ReplaceSingleQuotes_Underscore(fmDescription),0,fmclass);
                                com_insertFM.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                //Read the new Failuremode id of the Inserted failure mode
                                int newfmId = sqlcon.readNewFMID();

                                //Add the inserted node to the tree
                                TreeNode ni = new TreeNode(fmDescription, 4, 4);
                                ni.Tag = newfmId;
                                insert_Effect(copiedNodeId, newfmId, frm);
                                insert_Cause(copiedNodeId, newfmId, frm);

                                TreeNode selectednode = null;
                                // Add the inserted FM to the treeview
                                if (tvFMEA.SelectedNode.Level == 2)
                                {
                                    selectednode = tvFMEA.SelectedNode;
                                    tvFMEA.SelectedNode.Nodes.Add(ni);
                                }
                                else
                                {
                                    selectednode = tvFMEA.SelectedNode.Parent;
                                    tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, ni);
                                }

                                // This uses the same 1-based renumbering as the Access path.
                                for (int k = 0; k < selectednode.Nodes.Count; k++)
                                {
                                    string nodeText = selectednode.Nodes[k].Text;
                                    sqlcon.update_DisplayOrder_FM(reqId, System.Convert.ToInt32(selectednode.Nodes[k].Tag), k + 1);
                                }
                            }
                            sqlcon.CloseConnection();

                        }
                    }
                }
                #endregion
            }
            else
            {
                // This message is shown when the target FMEA type differs from the type of the
                // copied node.
                MessageBox.Show("Please select a " + copiedFMEA_Type + " to copy.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        // Paste special copies a level only when its box is checked in frm; a plain paste copies all.
        private TreeNode insert_Function(int id, int newId, frmPasteSpecial frm)
        {
            return frm == null ? insert_Function(id, newId) : getIndexOfType("Function", frm) != -1 ? insert_Function_Special(id, newId, frm) : new TreeNode();
        }

        private TreeNode insert_Req(int id, int newId, frmPasteSpecial frm)
        {
            return frm == null ? insert_Req(id, newId) : getIndexOfType("Requirement", frm) != -1 ? insert_Req_Special(id, newId, frm) : new TreeNode();
        }

        private TreeNode insert_FM(int id, int newId, frmPasteSpecial frm)
        {
            return frm == null ? insert_FM(id, newId) : getIndexOfType("Failure Mode", frm) != -1 ? insert_FM_Special(id, newId, frm) : new TreeNode();
        }

        private void insert_Effect(int id, int newId, frmPasteSpecial frm)
        {
            if (frm == null) insert_Effect(id, newId);
            else if (getIndexOfType("Effect", frm) != -1) insert_Effect_Special(id, newId, frm);
        }

        private void insert_Cause(int id, int newId, frmPasteSpecial frm)
        {
            if (frm == null) insert_Cause(id, newId);
            else if (getIndexOfType("Cause", frm) != -1) insert_Cause_Special(id, newId, frm);
        }

        //Function to insert copied function to selected Parent item
        private TreeNode insert_Function(int ItemId, int newItemId)
        {
            // The copies get display orders 1, 2, 3 and so on, in the order the reader returns the
            // source rows, rather than the source display orders.
            int j = 1;//for display order
            // m is always the index of the function node just added to nodefun, which is
            // Nodes.Count - 1.
            int m = 0;//for index of tree
            TreeNode nodefun = new TreeNode();
            //check if Database= AccessDB
            if (Settings.Default.Database == "AccessDB")
            {
                //Read all the Fucntion under the selected Item
                OleDbDataReader r1 = con.readFuncDetails(ItemId);
                while (r1.Read())
                {
                    int funID = System.Convert.ToInt32(r1["FunctionID"]);
                    string fundesc = ReplaceUnderscore_SingleQuotes(r1["FunctionDescription"].ToString());
                    // Copied child functions keep their exact names. The "Copy of" prefix applies
                    // only to the pasted top node.
                    OleDbCommand com_insertFun = con.insertNewFunc(newItemId, ReplaceSingleQuotes_Underscore(fundesc), j);
                    com_insertFun.ExecuteNonQuery();
                    j++;//for display order

                    int newfunId = con.readNewFuncID();

                    //Add the read function node to the treeview
                    nodefun.Nodes.Add(fundesc, fundesc, 2, 2);
                    nodefun.Nodes[m].Tag = newfunId;

                    //Insert the read Requirement node to the treeview under the selected item node
                    TreeNode node = insert_Req(funID, newfunId);
                    for (int k = 0; k < node.Nodes.Count; k++)
                    {
                        nodefun.Nodes[m].Nodes.Add(node.Nodes[k]);
                    }

                    m++;
                }
                // The connection is closed only after the whole recursive copy for this level has
                // finished.
                con.CloseConnection();
            }
            // check if Database = SQLServerDB
            else if (Settings.Default.Database == "SqlDB")
            {
                //Read all the Fucntion under the selected Item
                SqlDataReader r1 = sqlcon.readFuncDetails(ItemId);
                while (r1.Read())
                {
                    int funID = System.Convert.ToInt32(r1["FunctionID"]);
                    string fundesc = ReplaceUnderscore_SingleQuotes(r1["FunctionDescription"].ToString());
                    SqlCommand com_insertFun = sqlcon.insertNewFunc(newItemId, ReplaceSingleQuotes_Underscore(fundesc), j);
                    com_insertFun.ExecuteNonQuery();
                    j++;//for display order

                    int newfunId = sqlcon.readNewFuncID();

                    //Add the read function node to the treeview
                    nodefun.Nodes.Add(fundesc, fundesc, 2, 2);
                    nodefun.Nodes[m].Tag = newfunId;

                    //Insert the read Requirement node to the treeview under the selected item node
                    TreeNode node = insert_Req(funID, newfunId);
                    for (int k = 0; k < node.Nodes.Count; k++)
                    {
                        nodefun.Nodes[m].Nodes.Add(node.Nodes[k]);
                    }

                    m++;
                }
                sqlcon.CloseConnection();
            }


            return nodefun;
        }

        //Function to insert copied requirement to selected Parent Function
        private TreeNode insert_Req(int copiedFunId, int newFunId)
        {
            // Display orders restart at 1 for each function, following reader order.
            int j = 1;//for display order
            // m is the index in nodereq of the requirement node just added.
            int m = 0;//for index of tree
            TreeNode nodereq = new TreeNode();
            //check if Database= AccessDB
            if (Settings.Default.Database == "AccessDB")
            {
                //Read all the Requirement under the selected Function
                OleDbDataReader r1 = con.readReqDetails(copiedFunId);
                while (r1.Read())
                {
                    int reqID = System.Convert.ToInt32(r1["ReqID"]);
                    string reqdesc = ReplaceUnderscore_SingleQuotes(r1["ReqDescription"].ToString());

                    //Read new function id and insert as parentid
                    OleDbCommand com_insertReq = con.insertNewReq(newFunId, ReplaceSingleQuotes_Underscore(reqdesc), j);
                    com_insertReq.ExecuteNonQuery();
                    j++;//for display order

                    int newReqId = con.readNewReqID();

                    //Add the read req node to the treeview
                    nodereq.Nodes.Add(reqdesc, reqdesc, 3, 3);
                    nodereq.Nodes[m].Tag = newReqId;

                    //Insert the read FM node to the treeview under the selected function node
                    TreeNode node = insert_FM(reqID, newReqId);
                    for (int k = 0; k < node.Nodes.Count; k++)
                    {
                        nodereq.Nodes[m].Nodes.Add(node.Nodes[k]);
                    }

                    m++;
                }
                con.CloseConnection();
            }
            // check if Database = SQLServerDB
            else if (Settings.Default.Database == "SqlDB")
            {
                //Read all the Requirement under the selected Function
                SqlDataReader r1 = sqlcon.readReqDetails(copiedFunId);
                while (r1.Read())
                {
                    int reqID = System.Convert.ToInt32(r1["ReqID"]);
                    string reqdesc = ReplaceUnderscore_SingleQuotes(r1["ReqDescription"].ToString());

                    //Read new function id and insert as parentid
                    SqlCommand com_insertReq = sqlcon.insertNewReq(newFunId, ReplaceSingleQuotes_Underscore(reqdesc), j);
                    com_insertReq.ExecuteNonQuery();
                    j++;//for display order

                    int newReqId = sqlcon.readNewReqID();

                    //Add the read req node to the treeview
                    nodereq.Nodes.Add(reqdesc, reqdesc, 3, 3);
                    nodereq.Nodes[m].Tag = newReqId;

                    //Insert the read FM node to the treeview under the selected function node
                    TreeNode node = insert_FM(reqID, newReqId);
                    for (int k = 0; k < node.Nodes.Count; k++)
                    {
                        nodereq.Nodes[m].Nodes.Add(node.Nodes[k]);
                    }

                    m++;
                }
                sqlcon.CloseConnection();
            }

            return nodereq;

        }

        //Function to insert copied failure mode to selected Parent requirement
        private TreeNode insert_FM(int copiedReqId, int newReqId)
        {
            // Display orders restart at 1 for each requirement, in reader order.
            int j = 1;//for display order
            int m = 0;//for index of tree
            TreeNode nodefm = new TreeNode();
            //check if Database= AccessDB
            if (Settings.Default.Database == "AccessDB")
            {
                //Read all the Failure mode under the selected Requirement
                OleDbDataReader r1 = con.readFMDetails(copiedReqId);
                while (r1.Read())
                {
                    int fmID = System.Convert.ToInt32(r1["FailureModeID"]);
                    string fmdesc = ReplaceUnderscore_SingleQuotes(r1["FailureModeDescription"].ToString());

                    //Insert new failure mode under the selected Req
                    OleDbCommand com_insertFM = con.insertNewFM(newReqId, ReplaceSingleQuotes_Underscore(fmdesc), j, r1["Classification"].ToString());
                    com_insertFM.ExecuteNonQuery();
                    j++;//for display order

                    int newFMId = con.readNewFMID();

                    //Add the read FM node to the treeview
                    nodefm.Nodes.Add(fmdesc, fmdesc, 4, 4);
                    nodefm.Nodes[m].Tag = newFMId;

                    // Effects must be copied after the new failure mode ID has been read, because
                    // both calls use it as the parent.
                    insert_Effect(fmID, newFMId);
                    insert_Cause(fmID, newFMId);

                    m++;
                }
                con.CloseConnection();
            }
            // check if Database = SQLServerDB
            else if (Settings.Default.Database == "SqlDB")
            {
                //Read all the Failure mode under the selected Requirement
                SqlDataReader r1 = sqlcon.readFMDetails(copiedReqId);
                while (r1.Read())
                {
                    int fmID = System.Convert.ToInt32(r1["FailureModeID"]);
                    string fmdesc = ReplaceUnderscore_SingleQuotes(r1["FailureModeDescription"].ToString());

                    //Insert new failure mode under the selected Req
                    SqlCommand com_insertFM = sqlcon.insertNewFM(newReqId, ReplaceSingleQuotes_Underscore(fmdesc), j, r1["Classification"].ToString());
                    com_insertFM.ExecuteNonQuery();
                    j++;//for display order

                    int newFMId = sqlcon.readNewFMID();

                    //add the read FM node to the treeview
                    nodefm.Nodes.Add(fmdesc, fmdesc, 4, 4);
                    nodefm.Nodes[m].Tag = newFMId;

                    insert_Effect(fmID, newFMId);
                    insert_Cause(fmID, newFMId);

                    m++;
                }
                sqlcon.CloseConnection();
            }

            // The holder may be empty. Callers only move its children, so an empty holder adds
            // nothing.
            return nodefm;

        }


    }
}

/*
 * Adds a new requirement or failure mode to the FMEA tree and to the database named by
 * Settings.Default.Database, using con for Access and sqlcon for SQL Server. Each handler first
 * works out the item, function and requirement IDs from the selected node's ancestors. It shows
 * the dialog only if the selected text matches a stored description at the expected level. It then
 * reuses one frmAdd dialog until cancel or a save, rejects duplicate descriptions with a count
 * query, inserts the row, stores the new ID in the node's Tag, places the node and rewrites the
 * display order of every child under the same parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    public partial class frmFMEATree : Form
    {
        private void tsbtnNewReq_Click(object sender, EventArgs e)
        {
            try
            {
                    // fparent becomes true only when the selected node matched a function
                    // description, so the new requirement is added as its child. unique becomes
                    // true when the selection matched a function or a requirement at all; without
                    // it the dialog is never shown.
                    bool fparent = false;
                    bool unique = false;
                    // Both IDs start at 0 and keep that value when no lookup below assigns them,
                    // for example when the Database setting is neither AccessDB nor SqlDB.
                    int itemid = 0; int functionid = 0;

                    // First probe: treat the selected node as a function and its parent as the
                    // item. Any node with a parent enters here, so only the match against stored
                    // function descriptions below confirms the guess.
                    if (tvFMEA.SelectedNode != null)
                    {
                        if (tvFMEA.SelectedNode.Parent != null)
                        {
                            // The item ID is found differently by FMEA type: Design FMEA looks it
                            // up by the item's text within the current FMEA, while Process FMEA
                            // reads it from the item node's Tag.
                            if (txt_FMEAtype.Text == "Design FMEA")
                            {
                                if (Settings.Default.Database == "AccessDB")
                                {
                                    // FmeaID is turned into text and parsed, so a value that isn't
                                    // an integer throws a FormatException that lands in the catch
                                    // block. The parent's text goes through
                                    // ReplaceSingleQuotes_Underscore so it has the same form as
                                    // the stored descriptions.
                                    itemid = con.getItemID(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                    con.CloseConnection();
                                }
                                else if (Settings.Default.Database == "SqlDB")
                                {
                                    itemid = sqlcon.getItemID(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                    sqlcon.CloseConnection();
                                }
                            }
                            else if (txt_FMEAtype.Text == "Process FMEA")
                            {
                                // With a null Tag the item ID keeps its earlier value, which is 0
                                // at this point.
                                if (tvFMEA.SelectedNode.Parent.Tag != null)
                                    itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag.ToString());
                            }

                            // Scan every function stored under the item and compare each one with
                            // the selected node's text.
                            if (Settings.Default.Database == "AccessDB")
                            {
                                OleDbDataReader dr = con.readFuncDetails(itemid);
                                while (dr.Read())
                                {
                                    if (tvFMEA.SelectedNode != null)
                                    {
                                        // The tree shows the text as typed, but descriptions are
                                        // stored after ReplaceSingleQuotes_Underscore. The node
                                        // text therefore goes through the same function before the
                                        // comparison.
                                        if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr["FunctionDescription"].ToString())
                                        {
                                            unique = true;
                                            fparent = true;
                                            // The function ID is fetched by item ID and the
                                            // matched description while dr is still open on con.
                                            functionid = con.getFuncID(itemid, ReplaceSingleQuotes_Underscore(dr["FunctionDescription"].ToString()));
                                        }
                                    }
                                }
                                dr.Close();
                                con.CloseConnection();
                            }
                            else if (Settings.Default.Database == "SqlDB")
                            {
                                SqlDataReader dr = sqlcon.readFuncDetails(itemid);
                                // The SQL rows are loaded into a DataTable first, so the reader
                                // has been read to its end before getFuncID runs inside the loop,
                                // rather than while rows are still being fetched.
                                DataTable dt = new DataTable();
                                dt.Load(dr);
                                foreach (DataRow dr1 in dt.Rows)
                                {
                                    if (tvFMEA.SelectedNode != null)
                                    {
                                        if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr1["FunctionDescription"].ToString())
                                        {
                                            unique = true;
                                            fparent = true;
                                            functionid = sqlcon.getFuncID(itemid, ReplaceSingleQuotes_Underscore(dr1["FunctionDescription"].ToString()));
                                        }
                                    }
                                }
                                dr.Close();
                                sqlcon.CloseConnection();
                            }
                        }
                    }
                    // Second probe: it runs whatever the first one found and treats the selected
                    // node as a requirement, its parent as the function and its grandparent as the
                    // item. When the node has a grandparent, this block reassigns functionid, and
                    // also itemid whenever it can be derived.
                    if (tvFMEA.SelectedNode != null)
                    {
                        if (tvFMEA.SelectedNode.Parent != null)
                        {
                            if (tvFMEA.SelectedNode.Parent.Parent != null)
                            {
                                if (txt_FMEAtype.Text == "Design FMEA")
                                {
                                    if (Settings.Default.Database == "AccessDB")
                                    {
                                        // Design FMEA resolves the chain by text: first the item
                                        // ID from the grandparent within the current FMEA, then
                                        // the function ID from the parent within that item. Each
                                        // call is followed by CloseConnection.
                                        itemid = con.getItemID(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                        con.CloseConnection();
                                        functionid = con.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                        con.CloseConnection();
                                    }
                                    else if (Settings.Default.Database == "SqlDB")
                                    {
                                        itemid = sqlcon.getItemID(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                        sqlcon.CloseConnection();
                                        functionid = sqlcon.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                        sqlcon.CloseConnection();
                                    }
                                }
                                else if (txt_FMEAtype.Text == "Process FMEA")
                                {
                                    // Process FMEA takes the item ID from the grandparent's Tag,
                                    // so only the function still needs a lookup by text.
                                    if (tvFMEA.SelectedNode.Parent.Parent.Tag != null)
                                        itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Tag.ToString());
                                    if (Settings.Default.Database == "AccessDB")
                                    {
                                        functionid = con.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                        con.CloseConnection();
                                    }
                                    else if (Settings.Default.Database == "SqlDB")
                                    {
                                        functionid = sqlcon.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                        sqlcon.CloseConnection();
                                    }
                                }

                                // Scan the requirements of that function. A match on the selected
                                // text sets unique but leaves fparent unchanged, so on its own it
                                // makes the new requirement a sibling of the selected one.
                                if (Settings.Default.Database == "AccessDB")
                                {
                                    OleDbDataReader dr = con.readReqDetails(functionid);
                                    while (dr.Read())
                                    {
                                        if (tvFMEA.SelectedNode != null)
                                        {
                                            // The selected text is converted the same way as in
                                            // the function scan before it is compared with the
                                            // stored ReqDescription.
                                            if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr["ReqDescription"].ToString())
                                            {
                                                unique = true;
                                            }

                                        }
                                    }
                                    dr.Close();
                                    con.CloseConnection();
                                }
                                else if (Settings.Default.Database == "SqlDB")
                                {
                                    // Unlike the function scan, this loop makes no other query, so
                                    // it reads straight from the SqlDataReader without buffering.
                                    SqlDataReader dr = sqlcon.readReqDetails(functionid);
                                    while (dr.Read())
                                    {
                                        if (tvFMEA.SelectedNode != null)
                                        {
                                            if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr["ReqDescription"].ToString())
                                            {
                                                unique = true;
                                            }

                                        }
                                    }
                                    dr.Close();
                                    sqlcon.CloseConnection();
                                }
                            }
                        }
                    }
                    // One frmAdd instance is set up once and shown repeatedly, so after a rejected
                    // entry the same form opens again.
                    DialogResult result = DialogResult.None;
                    frmAdd fadd = new frmAdd();
                    fadd.lblAdd.Text = "Requirement\nDescription : ";
                    fadd.Text = "Add Requirement";
                    // Requirements carry no classification, so its label and combo box are hidden.
                    fadd.lblClassification.Visible = false;
                    fadd.cmbClassification.Visible = false;
                    // Without a confirmed function or requirement selection there are no IDs to
                    // attach the new row to, so only the hint message is shown.
                    if (unique)
                    {
                        // Loop until the user cancels or an entry is saved. An empty text or a
                        // duplicate reopens the dialog, a saved entry reaches the break, and any
                        // result other than OK also breaks.
                        while (result != DialogResult.Cancel)
                        {
                            result = fadd.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                // An empty description shows a hint, and the loop then reopens the
                                // dialog.
                                if (fadd.txtAdd.Text != "")
                                {
                                    // val receives the number of requirements under functionid
                                    // with the same converted description. It stays 0 if neither
                                    // database branch runs.
                                    int val = 0;
                                    if (Settings.Default.Database == "AccessDB")
                                    {
                                        // The count is taken on the converted text, the same form
                                        // that the insert stores, so the comparison lines up with
                                        // existing rows.
                                        val = con.getSameReqCnt(functionid, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()));
                                        con.CloseConnection();
                                    }
                                    else if (Settings.Default.Database == "SqlDB")
                                    {
                                        val = sqlcon.getSameReqCnt(functionid, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()));
                                        sqlcon.CloseConnection();
                                    }
                                    // Zero means no requirement with that description exists under
                                    // this function yet. Example: adding "Seal" when the function
                                    // already has "Seal" gives 1, so the duplicate message is
                                    // shown and the dialog reopens.
                                    if (val == 0)
                                    {
                                        // reqtreenode only carries the text and the Tag. It is
                                        // never put into the tree itself, because Nodes.Add or
                                        // Nodes.Insert below create a fresh node.
                                        TreeNode reqtreenode = new TreeNode();
                                        reqtreenode.Text = fadd.txtAdd.Text;
                                        reqtreenode.ExpandAll();
                                        // Ptreenode ends up as the node whose children changed.
                                        // The display-order pass walks its children afterwards.
                                        TreeNode Ptreenode = new TreeNode();
                                        // When fparent is true the selection is the function, so
                                        // the requirement goes to the end of its children. When it
                                        // is false the selection is a requirement, so the new one
                                        // goes beside it.
                                        if (fparent)
                                        {
                                            if (Settings.Default.Database == "AccessDB")
                                            {
                                                // The row is inserted with display order 0 and the
                                                // connection is closed. readNewReqID then reads back
                                                // the new key, which becomes the node's Tag; the
                                                // real orders are written after the node is placed.
                                                OleDbCommand cmd1 = con.insertNewReq(functionid, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()), 0);
                                                cmd1.ExecuteNonQuery();
                                                con.CloseConnection();
                                                reqtreenode.Tag = con.readNewReqID();
                                            }
                                            else if (Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd1 = sqlcon.insertNewReq(functionid, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()), 0);
                                                cmd1.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                                reqtreenode.Tag = sqlcon.readNewReqID();
                                            }
                                            // Nodes.Add uses the raw text as both key and label,
                                            // and image index 3 for the normal and the selected
                                            // state. The Tag is copied onto the created node.
                                            tvFMEA.SelectedNode.Nodes.Add(reqtreenode.Text, reqtreenode.Text, 3, 3).Tag = reqtreenode.Tag;
                                            Ptreenode = tvFMEA.SelectedNode;
                                            tvFMEA.SelectedNode.ExpandAll();

                                            // Select the new node by text so the user sees it. The
                                            // loop runs to the end, so if several siblings share
                                            // that text, the last one ends up selected.
                                            foreach (TreeNode node in tvFMEA.SelectedNode.Nodes)
                                            {
                                                if (node.Text == reqtreenode.Text)
                                                {
                                                    tvFMEA.SelectedNode = node;
                                                    tvFMEA.Focus();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Same insert and ID read-back as the child case. Only
                                            // the placement in the tree differs.
                                            if (Settings.Default.Database == "AccessDB")
                                            {
                                                OleDbCommand cmd1 = con.insertNewReq(functionid, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()), 0);
                                                cmd1.ExecuteNonQuery();
                                                con.CloseConnection();
                                                reqtreenode.Tag = con.readNewReqID();
                                            }
                                            else if (Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd1 = sqlcon.insertNewReq(functionid, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()), 0);
                                                cmd1.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                                reqtreenode.Tag = sqlcon.readNewReqID();
                                            }

                                            // Inserting at Index + 1 puts the new requirement
                                            // directly after the selected one among its parent's
                                            // children. Example: with A, B, C and B selected, the
                                            // result is A, B, X, C.
                                            tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, reqtreenode.Text, reqtreenode.Text, 3, 3).Tag = reqtreenode.Tag;
                                            Ptreenode = tvFMEA.SelectedNode.Parent;
                                            tvFMEA.SelectedNode.Parent.ExpandAll();

                                            foreach (TreeNode node in tvFMEA.SelectedNode.Parent.Nodes)
                                            {
                                                if (node.Text == reqtreenode.Text)
                                                {
                                                    tvFMEA.SelectedNode = node;
                                                    tvFMEA.Focus();
                                                }
                                            }
                                        }
                                        // Renumber every child of Ptreenode to match the tree.
                                        // Position a gets display order a + 1, and each row is
                                        // found by functionid and its converted text. For A, B, X,
                                        // C this writes 1, 2, 3, 4.
                                        for (int a = 0; a < Ptreenode.Nodes.Count; a++)
                                        {
                                            if (Settings.Default.Database == "AccessDB")
                                            {
                                                OleDbCommand cmd1 = con.updateReqDisplayOrder(functionid, ReplaceSingleQuotes_Underscore(Ptreenode.Nodes[a].Text), a + 1);
                                                cmd1.ExecuteNonQuery();
                                            }
                                            else if (Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd1 = sqlcon.updateReqDisplayOrder(functionid, ReplaceSingleQuotes_Underscore(Ptreenode.Nodes[a].Text), a + 1);
                                                cmd1.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For a duplicate, continue skips the break below and
                                        // shows the dialog again.
                                        MessageBox.Show("Same requirement already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        continue;
                                    }
                                    // Reached only after a successful insert, placement and
                                    // renumbering; it ends the dialog loop.
                                    break;

                                }
                                else
                                    MessageBox.Show("Please specify the Requirement name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                                break;
                        }
                    }
                    else
                        MessageBox.Show("Please select a Function or a Requirement to add new Requirement.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // Any exception, from parsing the FMEA ID to a failed insert, calls
                // removemasterentry before the error text is shown.
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the new-failure-mode button, one tree level deeper than the requirement handler.
        /// The selection may be a requirement (parent function, grandparent item) or a failure mode
        /// (one more ancestor). A requirement selection adds the failure mode as its last child,
        /// while a failure-mode selection inserts it right after the selected one.
        /// </summary>
        private void tsbtnNewFM_Click(object sender, EventArgs e)
        {
            try
            {
                    // fparent marks a confirmed requirement selection, and unique marks any
                    // confirmed selection.
                    bool fparent = false;
                    bool unique = false;
                    // ReqID, like the other IDs, stays 0 unless a lookup sets it.
                    int itemid = 0; int functionid = 0; int ReqID = 0;
                    if (tvFMEA.SelectedNode != null)
                    {
                        if (tvFMEA.SelectedNode.Parent != null)
                        {
                            // First probe: treat the selected node as a requirement, its parent as
                            // the function and its grandparent as the item. It needs at least two
                            // ancestors.
                            if (tvFMEA.SelectedNode.Parent.Parent != null)
                            {
                                // Design FMEA resolves the item and the function by text, then
                                // scans that function's requirements for the selected text.
                                if (txt_FMEAtype.Text == "Design FMEA")
                                {
                                    if (Settings.Default.Database == "AccessDB")
                                    {
                                        itemid = con.getItemID(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                        con.CloseConnection();
                                        functionid = con.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                        con.CloseConnection();

                                        OleDbDataReader dr = con.readReqDetails(functionid);
                                        while (dr.Read())
                                        {
                                            if (tvFMEA.SelectedNode != null)
                                            {
                                                if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr["ReqDescription"].ToString())
                                                {
                                                    unique = true;
                                                    fparent = true;
                                                    // The requirement ID is fetched by function ID and
                                                    // description while dr is still open on con.
                                                    ReqID = con.getReqID(functionid, ReplaceSingleQuotes_Underscore(dr["ReqDescription"].ToString()));
                                                }
                                            }
                                        }
                                        dr.Close();
                                        con.CloseConnection();
                                    }
                                    else if (Settings.Default.Database == "SqlDB")
                                    {
                                        itemid = sqlcon.getItemID(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                        sqlcon.CloseConnection();
                                        functionid = sqlcon.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                        sqlcon.CloseConnection();

                                        // As in the requirement handler, the rows are buffered
                                        // into a DataTable before getReqID runs inside the loop.
                                        SqlDataReader dr = sqlcon.readReqDetails(functionid);
                                        DataTable dt = new DataTable();
                                        dt.Load(dr);
                                        foreach (DataRow dr1 in dt.Rows)
                                        {
                                            if (tvFMEA.SelectedNode != null)
                                            {
                                                if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr1["ReqDescription"].ToString())
                                                {
                                                    unique = true;
                                                    fparent = true;
                                                    ReqID = sqlcon.getReqID(functionid, ReplaceSingleQuotes_Underscore(dr1["ReqDescription"].ToString()));
                                                }
                                            }
                                        }
                                        dr.Close();
                                        sqlcon.CloseConnection();
                                    }
                                }
                                else if (txt_FMEAtype.Text == "Process FMEA")
                                {
                                    // Process FMEA takes the item ID from the grandparent's Tag
                                    // and looks up only the function by text. The requirement scan
                                    // that follows matches the Design FMEA one.
                                    if (tvFMEA.SelectedNode.Parent.Parent.Tag != null)
                                        itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Tag.ToString());
                                    if (Settings.Default.Database == "AccessDB")
                                    {
                                        functionid = con.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                        con.CloseConnection();

                                        OleDbDataReader dr = con.readReqDetails(functionid);
                                        while (dr.Read())
                                        {
                                            if (tvFMEA.SelectedNode != null)
                                            {
                                                if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr["ReqDescription"].ToString())
                                                {
                                                    unique = true;
                                                    fparent = true;
                                                    ReqID = con.getReqID(functionid, ReplaceSingleQuotes_Underscore(dr["ReqDescription"].ToString()));
                                                }
                                            }
                                        }
                                        dr.Close();
                                        con.CloseConnection();
                                    }
                                    else if (Settings.Default.Database == "SqlDB")
                                    {
                                        functionid = sqlcon.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                        sqlcon.CloseConnection();

                                        SqlDataReader dr = sqlcon.readReqDetails(functionid);
                                        DataTable dt = new DataTable();
                                        dt.Load(dr);
                                        foreach (DataRow dr1 in dt.Rows)
                                        {
                                            if (tvFMEA.SelectedNode != null)
                                            {
                                                if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr1["ReqDescription"].ToString())
                                                {
                                                    unique = true;
                                                    fparent = true;
                                                    ReqID = sqlcon.getReqID(functionid, ReplaceSingleQuotes_Underscore(dr1["ReqDescription"].ToString()));
                                                }
                                            }
                                        }
                                        dr.Close();
                                        sqlcon.CloseConnection();
                                    }
                                }
                            }
                        }
                    }
                    // Second probe: it runs in any case and treats the selected node as a failure
                    // mode, so it needs three ancestors (requirement, function and item). When it
                    // runs it reassigns functionid and ReqID from the ancestor texts.
                    if (tvFMEA.SelectedNode != null)
                    {
                        if (tvFMEA.SelectedNode.Parent != null)
                        {
                            if (tvFMEA.SelectedNode.Parent.Parent != null)
                            {
                                if (tvFMEA.SelectedNode.Parent.Parent.Parent != null)
                                {
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        if (Settings.Default.Database == "AccessDB")
                                        {
                                            // The ID chain is resolved top-down, and each lookup
                                            // needs the previous ID: the item from the
                                            // great-grandparent's text, the function from the
                                            // grandparent's, then the requirement from the
                                            // parent's.
                                            itemid = con.getItemID(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString()));
                                            con.CloseConnection();
                                            functionid = con.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                            con.CloseConnection();
                                            ReqID = con.getReqID(functionid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                            con.CloseConnection();
                                        }
                                        else if (Settings.Default.Database == "SqlDB")
                                        {
                                            itemid = sqlcon.getItemID(int.Parse(Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString()));
                                            sqlcon.CloseConnection();
                                            functionid = sqlcon.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                            sqlcon.CloseConnection();
                                            ReqID = sqlcon.getReqID(functionid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                            sqlcon.CloseConnection();
                                        }
                                    }
                                    else if (txt_FMEAtype.Text == "Process FMEA")
                                    {
                                        // Process FMEA reads the item ID from the
                                        // great-grandparent's Tag, then resolves the function and
                                        // the requirement by text.
                                        if (tvFMEA.SelectedNode.Parent.Parent.Parent.Tag != null)
                                            itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString());
                                        if (Settings.Default.Database == "AccessDB")
                                        {
                                            functionid = con.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                            con.CloseConnection();
                                            ReqID = con.getReqID(functionid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                            con.CloseConnection();
                                        }
                                        else if (Settings.Default.Database == "SqlDB")
                                        {
                                            functionid = sqlcon.getFuncID(itemid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString()));
                                            sqlcon.CloseConnection();
                                            ReqID = sqlcon.getReqID(functionid, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString()));
                                            sqlcon.CloseConnection();
                                        }
                                    }

                                    // Scan the failure modes under ReqID for the selected text. A
                                    // match sets unique only, so fparent keeps whatever value the
                                    // first probe left.
                                    if (Settings.Default.Database == "AccessDB")
                                    {
                                        OleDbDataReader dr = con.readFMDetails(ReqID);
                                        while (dr.Read())
                                        {
                                            if (tvFMEA.SelectedNode != null)
                                            {
                                                if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr["FailureModeDescription"].ToString())
                                                {
                                                    unique = true;
                                                }
                                            }
                                        }
                                        dr.Close();
                                        con.CloseConnection();
                                    }
                                    else if (Settings.Default.Database == "SqlDB")
                                    {
                                        // This scan makes no nested query, so it reads the
                                        // SqlDataReader directly.
                                        SqlDataReader dr = sqlcon.readFMDetails(ReqID);
                                        while (dr.Read())
                                        {
                                            if (tvFMEA.SelectedNode != null)
                                            {
                                                if (ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString()) == dr["FailureModeDescription"].ToString())
                                                {
                                                    unique = true;
                                                }
                                            }
                                        }
                                        dr.Close();
                                        sqlcon.CloseConnection();
                                    }
                                }
                            }
                        }
                    }
                    // As in the requirement handler, one dialog instance is reused across retries.
                    DialogResult result = DialogResult.None;
                    frmAdd fadd = new frmAdd();
                    fadd.lblAdd.Text = "Failure Mode\nDescription : ";
                    fadd.Text = "Add Failure Mode";
                    // Failure modes carry a classification, so the combo box is shown; its
                    // selected item is stored with the insert.
                    fadd.lblClassification.Visible = true;
                    fadd.cmbClassification.Visible = true;

                    if (unique)
                    {
                        // Same loop rules as for requirements: empty text and duplicates reopen
                        // the dialog, a save or a non-OK result ends it.
                        while (result != DialogResult.Cancel)
                        {
                            result = fadd.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                if (fadd.txtAdd.Text != "")
                                {
                                    // val1 starts at -1, so if neither database branch runs, the
                                    // entry is treated as a duplicate rather than saved.
                                    int val1 = -1;
                                    if (Settings.Default.Database == "AccessDB")
                                    {
                                        val1 = con.getSameFMCnt(ReqID, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()));
                                        con.CloseConnection();
                                    }
                                    else if (Settings.Default.Database == "SqlDB")
                                    {
                                        val1 = sqlcon.getSameFMCnt(ReqID, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()));
                                        sqlcon.CloseConnection();
                                    }
                                    // Zero means no failure mode with that converted description
                                    // exists under ReqID yet.
                                    if (val1 == 0)
                                    {
                                        TreeNode Consetreenode = new TreeNode();
                                        Consetreenode.Text = fadd.txtAdd.Text;
                                        Consetreenode.ExpandAll();

                                        // A gray placeholder child is placed under the new failure
                                        // mode. It carries the same FMID in its Tag, so the new
                                        // node shows children at once and tells the user to
                                        // double-click.
                                        TreeNode DoubleClickNode = new TreeNode();
                                        DoubleClickNode.Text = "Double Click to Goto Effects and Causes";
                                        DoubleClickNode.ForeColor = Color.Gray;
                                        DoubleClickNode.ExpandAll();

                                        TreeNode Ptreenode = new TreeNode();
                                        // When fparent is true the selection is the requirement,
                                        // so the failure mode goes to the end of its children.
                                        // Otherwise it is inserted after the selected failure
                                        // mode.
                                        if (fparent)
                                        {
                                            int FMID=0;
                                            if (Settings.Default.Database == "AccessDB")
                                            {
                                                // The row is inserted with display order 0 and the
                                                // classification text. cmbClassification needs a
                                                // selected item, because SelectedItem.ToString() is
                                                // evaluated before the command is built. The new ID
                                                // is read back after the connection is closed.
                                                OleDbCommand cmd1 = con.insertNewFM(ReqID, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()), 0, fadd.cmbClassification.SelectedItem.ToString());
                                                cmd1.ExecuteNonQuery();
                                                con.CloseConnection();
                                                FMID = con.readNewFMID();
                                            }
                                            else if (Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd1 = sqlcon.insertNewFM(ReqID, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()), 0, fadd.cmbClassification.SelectedItem.ToString());
                                                cmd1.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                                FMID = sqlcon.readNewFMID();
                                            }
                                            // Both the new node and its placeholder get the same
                                            // FMID as Tag.
                                            Consetreenode.Tag = FMID;
                                            DoubleClickNode.Tag = FMID;
                                            // Adds the visible node with image index 4 and the raw
                                            // text as key and label, copying over the Tag set on
                                            // Consetreenode.
                                            tvFMEA.SelectedNode.Nodes.Add(Consetreenode.Text, Consetreenode.Text, 4, 4).Tag = Consetreenode.Tag;
                                            // The placeholder is attached by searching the
                                            // children for the new text, so a child with that text
                                            // receives DoubleClickNode.
                                            for (int i = 0; i < tvFMEA.SelectedNode.Nodes.Count; i++)
                                            {
                                                if (tvFMEA.SelectedNode.Nodes[i].Text == Consetreenode.Text)
                                                    tvFMEA.SelectedNode.Nodes[i].Nodes.Add(DoubleClickNode);
                                            }
                                            Ptreenode = tvFMEA.SelectedNode;

                                            tvFMEA.SelectedNode.ExpandAll();

                                            // Select the new node by text; if several children
                                            // share it, the last one ends up selected.
                                            foreach (TreeNode node in tvFMEA.SelectedNode.Nodes)
                                            {
                                                if (node.Text == Consetreenode.Text)
                                                {
                                                    tvFMEA.SelectedNode = node;
                                                    tvFMEA.Focus();

                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Same insert and ID read-back as the child case. Only
                                            // the placement differs.
                                            int FMID = 0;
                                            if (Settings.Default.Database == "AccessDB")
                                            {
                                                OleDbCommand cmd1 = con.insertNewFM(ReqID, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()), 0, fadd.cmbClassification.SelectedItem.ToString());
                                                cmd1.ExecuteNonQuery();
                                                con.CloseConnection();
                                                FMID = con.readNewFMID();
                                            }
                                            else if (Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd1 = sqlcon.insertNewFM(ReqID, ReplaceSingleQuotes_Underscore(fadd.txtAdd.Text.ToString()), 0, fadd.cmbClassification.SelectedItem.ToString());
                                                cmd1.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                                FMID = sqlcon.readNewFMID();
                                            }
                                            Consetreenode.Tag = FMID;
                                            DoubleClickNode.Tag = FMID;
                                            // Index + 1 places the new failure mode straight after
                                            // the selected one. Example: with F1, F2 and F1
                                            // selected, the result is F1, New, F2.
                                            tvFMEA.SelectedNode.Parent.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, Consetreenode.Text, Consetreenode.Text, 4, 4).Tag = Consetreenode.Tag;
                                            // The placeholder is attached by searching the
                                            // parent's children for the new text.
                                            for (int i = 0; i < tvFMEA.SelectedNode.Parent.Nodes.Count; i++)
                                            {
                                                if (tvFMEA.SelectedNode.Parent.Nodes[i].Text == Consetreenode.Text)
                                                    tvFMEA.SelectedNode.Parent.Nodes[i].Nodes.Add(DoubleClickNode);
                                            }
                                            Ptreenode = tvFMEA.SelectedNode.Parent;
                                            tvFMEA.SelectedNode.Parent.ExpandAll();

                                            foreach (TreeNode node in tvFMEA.SelectedNode.Parent.Nodes)
                                            {
                                                if (node.Text == Consetreenode.Text)
                                                {
                                                    tvFMEA.SelectedNode = node;
                                                    tvFMEA.Focus();

                                                }
                                            }
                                        }
                                        // Rewrite the display order of every child of Ptreenode to
                                        // its 1-based tree position, with each row matched by
                                        // ReqID and its converted text. For F1, New, F2 this
                                        // writes 1, 2, 3.
                                        for (int a = 0; a < Ptreenode.Nodes.Count; a++)
                                        {
                                            if (Settings.Default.Database == "AccessDB")
                                            {
                                                OleDbCommand cmd1 = con.updateFMDisplatOrder(ReqID, ReplaceSingleQuotes_Underscore(Ptreenode.Nodes[a].Text), a + 1);
                                                cmd1.ExecuteNonQuery();
                                            }
                                            else if (Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd1 = sqlcon.updateFMDisplatOrder(ReqID, ReplaceSingleQuotes_Underscore(Ptreenode.Nodes[a].Text), a + 1);
                                                cmd1.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For a duplicate, continue skips the break and reopens
                                        // the dialog.
                                        MessageBox.Show("Same Failure Mode already exists for this FMEA.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        continue;
                                    }
                                    // Reached only after a successful insert; it ends the dialog
                                    // loop.
                                    break;

                                }
                                else
                                    MessageBox.Show("Please specify the Failure Mode name.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                                break;
                        }
                    }
                    else
                        MessageBox.Show("Please select a Requirement or a Failure Mode to add new Failure Mode.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // Any exception, including a parse failure or a missing classification selection,
                // calls removemasterentry before the error text is shown.
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

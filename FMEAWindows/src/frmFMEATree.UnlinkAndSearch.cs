/*
 * Removes links from the linkage tree, opens reports for a selected FMEA tree node, searches the
 * FMEA tree and tidies up when the form closes. Every database step checks the Database setting
 * and then calls the same-named method on con (the OleDb branch) or sqlcon (the SqlClient branch).
 * It runs the returned command or reader and closes that connection. Next and Previous share
 * search state in the fields matchedNodes, currentIndex and lastSearchText, while each key-up
 * rebuilds a separate text list in txtsearch, position and currentposition. Closing releases this
 * FMEA's lock, may clear the FmeaID setting and archives non-empty current-session notes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;

namespace FMEAWindows
{
    /// <summary>
    /// Class is used to view the FMEA Tree. 
    /// It will show Process FMEA, Design FMEA, Machinery FMEA,Data Procedural FMEA.
    /// It will show P-Diagram
    /// It will show FTA and ETA.
    /// It will show Process Flow Chart.
    /// It will show Control Plan and Attchments 
    /// </summary>
    public partial class frmFMEATree : Form
    {
        /// <summary>
        /// This method is used to delete the selected attachment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DeleteLink_Click(object sender, EventArgs e)
        {

            // Any exception in the deletion path, such as a null SelectedNode or a node with no
            // parent, lands in the catch below, which calls removemasterentry and then shows the
            // message.
            try
            {
                // linkedname is the node text after ReplaceSingleQuotes_Underscore. This converted
                // form is used for the id lookups and for matching the file on disk, and the
                // prompt converts it back for display.
                string linkedname = ReplaceSingleQuotes_Underscore(tv_linkage.SelectedNode.Text);
                int result = 0;
                // Only a node whose Tag is null counts as a deletable link. Any node with a Tag
                // set makes the method return at once, without a prompt.
                if (tv_linkage.SelectedNode.Tag == null)
                {
                    var mesRes = MessageBox.Show("Do you want to delete linked " + ReplaceUnderscore_SingleQuotes(linkedname) + " attachment ?", "FMEA Exceutive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    switch (mesRes)
                    {
                        case DialogResult.Yes:
                            TreeNode mytreenode = tv_linkage.SelectedNode;
                            // The parent's text picks which link table is changed. A top-level
                            // node has no Parent, so this line throws and the catch reports it.
                            string parentnodename = mytreenode.Parent.Text;

                            // Design FMEA and Process FMEA each have their own set of groups. For
                            // any other FMEA_type, neither block deletes anything, but the tree is
                            // still reloaded below.
                            if (FMEA_type == "Design FMEA")
                            {
                                // intflag is passed to getFEBID as 1 under the FTA group and 2
                                // under the ETA group, and stays 0 otherwise.
                                int intflag = 0;


                                switch (parentnodename)
                                {
                                    case "P-Diagrams":

                                        // If the Database setting is neither "AccessDB" nor
                                        // "SqlDB", nothing is deleted for this group.
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The diagram id is looked up by name, and then the
                                            // link between that id and this FMEA is deleted. The
                                            // FMEA id is read from the form's Tag, which holds the
                                            // id as text.
                                            result = con.getPID(linkedname);
                                            OleDbCommand deletepdiag = con.deletePdiag(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletepdiag.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            result = sqlcon.getPID(linkedname);
                                            SqlCommand deletepdiagsql = sqlcon.deletePdiag(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletepdiagsql.ExecuteNonQuery();
                                            sqlcon.CloseConnection();

                                        }
                                        break;
                                    case "Fault Tree Analysis(FTA)":
                                        intflag = 1;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The same getFEBID/deleteFEB_Linkage pair serves FTA
                                            // and ETA; only intflag differs between them.
                                            result = con.getFEBID(linkedname, intflag);
                                            OleDbCommand deletefeb = con.deleteFEB_Linkage(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletefeb.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            result = sqlcon.getFEBID(linkedname, intflag);
                                            SqlCommand deletefebsql = sqlcon.deleteFEB_Linkage(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletefebsql.ExecuteNonQuery();
                                            sqlcon.CloseConnection();

                                        }
                                        break;
                                    case "Event Tree Analysis(ETA)":
                                        intflag = 2;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            result = con.getFEBID(linkedname, intflag);
                                            OleDbCommand deletefeb = con.deleteFEB_Linkage(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletefeb.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            result = sqlcon.getFEBID(linkedname, intflag);
                                            SqlCommand deletefebsql = sqlcon.deleteFEB_Linkage(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletefebsql.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        break;
                                    case "Attachments":
                                        // AttachmentName is the raw node text, not linkedname, so
                                        // the row deletion uses the unconverted name while the
                                        // file match below uses the converted one. The FMEA id
                                        // here comes from the FmeaID setting, not from Tag.
                                        string AttachmentName = tv_linkage.SelectedNode.Text;

                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            OleDbCommand deletefmeaattach = con.deleteFmeaAttach(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID), AttachmentName);
                                            deletefmeaattach.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand deletefmeaattach = sqlcon.deleteFmeaAttach(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID), AttachmentName);
                                            deletefmeaattach.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        // The upload folder is scanned for a file whose name
                                        // equals linkedname. The delete path is the folder setting
                                        // and the name joined directly, so the setting has to end
                                        // with a directory separator for the path to point into
                                        // the folder.
                                        string[] fileNames = Directory.GetFiles(FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath);
                                        for (int i = 0; i < fileNames.Length; i++)
                                        {
                                            if (Path.GetFileName(fileNames[i].ToString()) == linkedname)
                                            {
                                                // A failed file delete shows its own message and
                                                // does not reach the outer catch. The database row
                                                // has already been removed by this point.
                                                try
                                                {
                                                    File.Delete(FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + linkedname);
                                                }
                                                catch (Exception ex)
                                                {
                                                    MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                }

                                                // Only the first file with a matching name is
                                                // deleted before the scan stops.
                                                break;
                                            }
                                        }
                                        break;
                                }
                            }
                            // This is a separate if, not an else, but the two type strings differ,
                            // so at most one of the blocks runs.
                            if (FMEA_type == "Process FMEA")
                            {
                                int intflag = 0;


                                switch (parentnodename)
                                {
                                    case "Process Flow Charts":
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // Process flow charts are found by name through
                                            // getPFID and unlinked from the FMEA id held in Tag.
                                            result = con.getPFID(linkedname);
                                            OleDbCommand deletepfc = con.deletePFC(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletepfc.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            result = sqlcon.getPFID(linkedname);
                                            SqlCommand deletepfc = sqlcon.deletePFC(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletepfc.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        break;
                                    case "Control Plans":
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // Control plans follow the same lookup-then-unlink
                                            // pattern through getCPID and deleteCPLink.
                                            result = con.getCPID(linkedname);
                                            OleDbCommand deletecp = con.deleteCPLink(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletecp.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            result = sqlcon.getCPID(linkedname);
                                            SqlCommand deletecpsql = sqlcon.deleteCPLink(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletecpsql.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        break;
                                    case "Fault Tree Analysis(FTA)":
                                        intflag = 1;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            result = con.getFEBID(linkedname, intflag);
                                            OleDbCommand deletefeb = con.deleteFEB_Linkage(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletefeb.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            result = sqlcon.getFEBID(linkedname, intflag);
                                            SqlCommand deletefebsql = sqlcon.deleteFEB_Linkage(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletefebsql.ExecuteNonQuery();
                                            sqlcon.CloseConnection();

                                        }
                                        break;
                                    case "Event Tree Analysis(ETA)":
                                        intflag = 2;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            result = con.getFEBID(linkedname, intflag);
                                            OleDbCommand deletefeb = con.deleteFEB_Linkage(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletefeb.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            result = sqlcon.getFEBID(linkedname, intflag);
                                            SqlCommand deletefebsql = sqlcon.deleteFEB_Linkage(result, Convert.ToInt32(this.Tag.ToString()));
                                            deletefebsql.ExecuteNonQuery();
                                            sqlcon.CloseConnection();

                                        }
                                        break;
                                    case "Attachments":
                                        // The attachment steps here are the same as in the Design
                                        // FMEA branch: remove the row by raw name and FmeaID, then
                                        // delete the first file named linkedname.
                                        string AttachmentName = tv_linkage.SelectedNode.Text;
                                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            OleDbCommand deletefmeaattach = con.deleteFmeaAttach(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID), AttachmentName);
                                            deletefmeaattach.ExecuteNonQuery();
                                            con.CloseConnection();
                                        }
                                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlCommand deletefmeaattach = sqlcon.deleteFmeaAttach(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID), AttachmentName);
                                            deletefmeaattach.ExecuteNonQuery();
                                            sqlcon.CloseConnection();
                                        }
                                        string[] fileNames = Directory.GetFiles(FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath);
                                        for (int i = 0; i < fileNames.Length; i++)
                                        {
                                            if (Path.GetFileName(fileNames[i].ToString()) == linkedname)
                                            {
                                                try
                                                {
                                                    File.Delete(FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + linkedname);
                                                }
                                                catch (Exception ex)
                                                {
                                                    MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                }
                            }
                            // After a confirmed deletion, frmFMEATree_Load is run again with the
                            // same sender and arguments so the trees are rebuilt without the
                            // removed link. ResetText then clears the linkage tree's Text
                            // property.
                            frmFMEATree_Load(sender, e);
                            tv_linkage.ResetText();
                            break;
                        case DialogResult.No:
                            break;
                    }
                }
                else
                    return;


            }
            catch (Exception ex)
            {
                // removemasterentry is called before the error is shown. This is the same pattern
                // as in the other handlers here.
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Finds the item id behind the selected FMEA node by climbing a number of levels set by
        /// its ImageIndex. It then checks that the item has a ProcessStepID and shows the report
        /// dialog only if it does.
        /// </summary>
        private void btn_report_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing selection returns at once. ImageIndex 0 or -1 gets a prompt to choose
                // another node.
                if (tvFMEA.SelectedNode == null)
                {
                    MessageBox.Show("Select a node to view reports.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else if (tvFMEA.SelectedNode.ImageIndex == 0 || tvFMEA.SelectedNode.ImageIndex == -1)
                    MessageBox.Show("Select appropriate node to view reports.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                {

                    string nodecode = "";
                    // The placeholder child with this exact text sits four levels below the node
                    // whose Tag holds the item code.
                    if (tvFMEA.SelectedNode.Text == "Double Click to View Effects and Causes")
                        nodecode = tvFMEA.SelectedNode.Parent.Parent.Parent.Parent.Tag.ToString();
                    else
                    {


                        // ImageIndex encodes depth: 2 reads the parent's Tag, 3 the grandparent's,
                        // 4 the great-grandparent's and 5 the node's own Tag. Example: a node with
                        // ImageIndex 3 takes the Tag from two levels up. Any other index, such as
                        // 1, leaves nodecode empty. Convert.ToInt32("") then throws a
                        // FormatException, which goes to the catch.
                        switch (tvFMEA.SelectedNode.ImageIndex)
                        {
                            case 2:
                                nodecode = tvFMEA.SelectedNode.Parent.Tag.ToString();
                                break;
                            case 3:
                                nodecode = tvFMEA.SelectedNode.Parent.Parent.Tag.ToString();
                                break;
                            case 4:
                                nodecode = tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString();
                                break;
                            case 5:
                                nodecode = tvFMEA.SelectedNode.Tag.ToString();
                                break;

                        }
                    }
                    string ProcStepID = "";

                    // The report form is built and given the FMEA id, the description and the item
                    // code before the check. It is shown only if a ProcessStepID turns up below.
                    frmFMEAReports myreport = new frmFMEAReports(IscloudLogin);
                    myreport.FMEAID = Convert.ToInt32(this.Tag);
                    myreport.FMEAdesc = txt_FMEAdesc.Text;
                    myreport.Processstepid = Convert.ToInt32(nodecode);
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Every item row of this FMEA is read. The ProcessStepID is kept from each
                        // row whose ItemID equals the resolved code, so if several rows match, the
                        // last one wins.
                        OleDbDataReader dr = con.readItemDetails(Convert.ToInt32(this.Tag));
                        while (dr.Read())
                        {
                            if (myreport.Processstepid == Convert.ToInt32(dr["ItemID"].ToString()))
                                ProcStepID = ReplaceSingleQuotes_Underscore(dr["ProcessStepID"].ToString());
                        }
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader dr = sqlcon.readItemDetails(Convert.ToInt32(this.Tag));
                        while (dr.Read())
                        {
                            if (myreport.Processstepid == Convert.ToInt32(dr["ItemID"].ToString()))
                                ProcStepID = ReplaceSingleQuotes_Underscore(dr["ProcessStepID"].ToString());
                        }
                        dr.Close();
                        sqlcon.CloseConnection();
                    }
                    // If no row matched, or the matching row's ProcessStepID was blank, the report
                    // is not shown.
                    if (ProcStepID == string.Empty)
                        MessageBox.Show("Selected Process Step doesn't have Process Step ID.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        myreport.ShowDialog();

                }
            }
            catch (Exception ex)
            {
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Rebuilds the text-match list on every key release. The Next and Previous buttons work
        /// from matchedNodes instead, which only btn_SearchNxt_Click fills.
        /// </summary>
        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // An empty box disables both search buttons. Any other text enables them.
                if (txtSearch.Text == "")
                {
                    btn_SearchNxt.Enabled = false;
                    btn_SearchPrevious.Enabled = false;
                }
                else
                {
                    if (txtSearch.Text != null)
                    {
                        btn_SearchNxt.Enabled = true;
                        btn_SearchPrevious.Enabled = true;
                        txtsearch = txtSearch.Text;


                        // currentposition goes back to 0, and position gets a fresh list.
                        // ForwardRecursive then fills it from every root node with the texts of
                        // nodes that match without regard to case.
                        currentposition = 0;
                        position = new ArrayList();
                        TreeNodeCollection nodes = tvFMEA.Nodes;
                        foreach (TreeNode n in nodes)
                        {
                            ForwardRecursive(n);
                        }


                    }
                }
            }

            catch (Exception w)
            {
                removemasterentry();
                MessageBox.Show(w.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Walks the tree depth-first, checking a parent before its children and siblings in order,
        /// and adds each node whose text contains searchText to matchedNodes. That order is the
        /// order Next steps through. The match is case-sensitive: "Pump" finds "Pump seal" but not
        /// "pump seal".
        /// </summary>
        private void SearchNodes(TreeNodeCollection nodes, string searchText)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text.Contains(searchText))
                {
                    matchedNodes.Add(node);
                }

                if (node.Nodes.Count > 0)
                {
                    SearchNodes(node.Nodes, searchText);
                }
            }
        }
        /// <summary>
        /// Sets BackColor to Transparent on every node at every depth. No record is kept of which
        /// node was highlighted, so this full sweep is how an earlier highlight gets removed.
        /// </summary>
        private void ClearSearchHighlights(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.BackColor = Color.Transparent;

                if (node.Nodes.Count > 0)
                {
                    ClearSearchHighlights(node.Nodes);
                }
            }
        }








        /// <summary>
        /// Steps forward through matchedNodes, highlighting one match at a time. The match list is
        /// rebuilt only when the trimmed text differs from the last search.
        /// </summary>
        private void btn_SearchNxt_Click(object sender, EventArgs e)
        {

            // The text is trimmed, so "pump " and "pump" count as the same search and continue
            // from the current position.
            string searchText = txtSearch.Text.Trim();
            if (string.IsNullOrEmpty(searchText))
            {
                MessageBox.Show("Please enter a search term.","Search",MessageBoxButtons.OK,MessageBoxIcon.Information);
                return;
            }
            // synchorniseflag is set on every click that has a search term, before any matching is
            // done.
            synchorniseflag = true;

            TreeNodeCollection nodes = tvFMEA.Nodes;

            // If we changed the search text, do a new search
            if (searchText != lastSearchText)
            {
                ClearSearchHighlights(nodes);
                matchedNodes.Clear();
                SearchNodes(nodes, searchText);


                // -1 makes the increment below land on the first match, index 0.
                currentIndex = -1;
                lastSearchText = searchText;

            }

            // Move to the next match
            currentIndex++;

            // Example with three matches: clicks highlight indexes 0, 1 and 2. The fourth click
            // reaches 3, which fails this test, so the else branch shows a message and wraps back
            // to match 0.
            if (currentIndex < matchedNodes.Count)
            {
                ClearSearchHighlights(nodes);

                TreeNode node = matchedNodes[currentIndex];
                // Only the current match gets this background colour. EnsureVisible expands its
                // parents and scrolls the tree so the match can be seen.
                node.BackColor = Color.FromArgb(36, 117, 177);

                node.EnsureVisible();
            }
            else if(matchedNodes.Count > 0)
            {
                MessageBox.Show("No more matches found.","Search",MessageBoxButtons.OK,MessageBoxIcon.Information);
               
                // With currentIndex set to 0 after wrapping, the next click moves on to match 1.
                currentIndex = 0; // Loop back to the first result
                ClearSearchHighlights(nodes);
                matchedNodes[0].BackColor = Color.FromArgb(36, 117, 177);
                matchedNodes[0].EnsureVisible();
                return;
            }
            else
            {
                MessageBox.Show("No more matches found.","Search",MessageBoxButtons.OK,MessageBoxIcon.Information);
                // With no matches at all, the index goes back to -1. Repeating the same text does
                // not rebuild the list, so the result stays empty until the text changes.
                currentIndex = -1;
                ClearSearchHighlights(nodes);
            }
        }

        /// <summary>
        /// Steps backward through the list built by the last Next click. It does not compare the
        /// box text with lastSearchText, so text changed since then still walks the old matches.
        /// </summary>
        private void btn_SearchPrevious_Click(object sender, EventArgs e)
        {
            if (matchedNodes.Count == 0)
            {
                MessageBox.Show("No more matches found.","Search",MessageBoxButtons.OK,MessageBoxIcon.Information);
                return;
            }

            // Example: at index 0, this makes -1. The else branch then shows a message and sets
            // the index back to 0 without changing the highlight, so the first match stays marked.
            currentIndex--;

            if (currentIndex >= 0)
            {
                TreeNode node = matchedNodes[currentIndex];
                ClearSearchHighlights(tvFMEA.Nodes);
                node.BackColor = Color.FromArgb(36, 117, 177);
                node.EnsureVisible();
            }
            else
            {
                MessageBox.Show("No more matches found.","Search",MessageBoxButtons.OK,MessageBoxIcon.Information);
                currentIndex = 0; // Reset to start if going below zero
            }
        }



        /// <summary>
        /// Compares lower-cased node text with lower-cased txtsearch and adds the node's text, not
        /// the node, to position. Identical texts are therefore added once per matching node. It
        /// then recurses into every child.
        /// </summary>
        private void ForwardRecursive(TreeNode treeNode)
        {
            try
            {
                string nodetext = treeNode.Text;
                if (nodetext.ToLower().Contains(txtsearch.ToLower()))
                {
                    position.Add(treeNode.Text);
                }
                foreach (TreeNode tn in treeNode.Nodes)
                {
                    ForwardRecursive(tn);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Selects and focuses each node whose text contains the text at position[currentposition].
        /// The walk goes on after a hit, so the last matching node in depth-first order is the one
        /// left selected.
        /// </summary>
        private void FrwdRecursive(TreeNode treeNode)
        {
            string nodetext = treeNode.Text;
            try
            {
                if (nodetext.ToLower().Contains(position[currentposition].ToString().ToLower()))
                {
                    this.tvFMEA.SelectedNode = treeNode;
                    tvFMEA.Focus();
                }

                foreach (TreeNode tn in treeNode.Nodes)
                {
                    FrwdRecursive(tn);
                }
            }
            catch (Exception ex)
            {
                // An empty position list or an index past its end throws
                // ArgumentOutOfRangeException here. Each recursion level that catches one resets
                // currentposition to 0 and shows the error.
                currentposition = 0;
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// A double-click on the linkage tree is passed to btn_open_Click with the same sender and
        /// the mouse event arguments.
        /// </summary>
        private void tv_linkage_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                btn_open_Click(sender, e);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void tv_linkage_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Runs whenever the form closes, including through btn_closeFMEA_Click. The order is:
        /// release the lock, reset the settings, then archive the session notes.
        /// </summary>
        private void frmFMEATree_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The lock is released only when the Nodelete setting is false, and only by a tree
                // that was not opened read-only (the lock there is its editor's). Lock type 0 is
                // the kind removed on close.
                if (Properties.Settings.Default.Nodelete == false)
                {
                    int locktype = 0;
                    // The Tag text is turned into an int here and back into text for the FmeaID
                    // comparison below. Example: Tag "12" with FmeaID "12" clears the setting, but
                    // FmeaID "15" is left as it is.
                    int fmeaid = Convert.ToInt32(this.Tag.ToString());
                if (!message.Contains("Read only"))
                {
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbCommand deletelock = con.deletelock(fmeaid,locktype);
                    deletelock.ExecuteNonQuery();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlCommand deletelock = sqlcon.deletelock(fmeaid,locktype);
                    deletelock.ExecuteNonQuery();
                }
                }
                // Clearing FmeaID means later code that reads this setting no longer sees this
                // FMEA as open; it is left when it holds another FMEA's id (effects and causes
                // opened from another tree reads it).
                if (Properties.Settings.Default.FmeaID == fmeaid.ToString())
                    Properties.Settings.Default.FmeaID = "";
                }
                // Nodelete was set for this tree's way to effects and causes only; another tree
                // closed later releases its own lock.
                Properties.Settings.Default.Nodelete = false;

                // If ReadCurrentSession returns several rows, the loop keeps the Notes and
                // CurrentDate of the last one. If it returns none, both stay empty.
                string fmeanotes = "";
                string currentdt = "";
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader currentsession = con.ReadCurrentSession(Convert.ToInt32(this.Tag.ToString()));
                    while (currentsession.Read())
                    {

                        fmeanotes = currentsession["Notes"].ToString();
                        currentdt = currentsession["CurrentDate"].ToString();

                    }
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader currentsession = sqlcon.ReadCurrentSession(Convert.ToInt32(this.Tag.ToString()));
                    while (currentsession.Read())
                    {
                        fmeanotes = currentsession["Notes"].ToString();
                        currentdt = currentsession["CurrentDate"].ToString();
                    }
                    currentsession.Close();
                    sqlcon.CloseConnection();
                }
                // Empty notes leave the stored session untouched. Otherwise this FMEA's
                // current-session notes are cleared and archived as one row.
                if (fmeanotes != string.Empty)
                {
                    // The values were read before either command runs. The delete goes first, then
                    // the insert writes the notes and date that were just read.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand deletecs = con.DeleteCurrentSession(Convert.ToInt32(this.Tag.ToString()));
                        deletecs.ExecuteNonQuery();
                        con.CloseConnection();
                        OleDbCommand inserttoCS = con.InsertFMEASession(Convert.ToInt32(this.Tag.ToString()), currentdt, fmeanotes);
                        inserttoCS.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand deletecs = sqlcon.DeleteCurrentSession(Convert.ToInt32(this.Tag.ToString()));
                        deletecs.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        SqlCommand inserttoCS = sqlcon.InsertFMEASession(Convert.ToInt32(this.Tag.ToString()), currentdt, fmeanotes);
                        inserttoCS.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception here only shows the message. The handler never sets e.Cancel, so
                // the form still closes, and any steps after the failure are skipped.
                System.Windows.Forms.MessageBox.Show(ex.Message, "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void btn_closeFMEA_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the lock release and the notes archiving above run
            // before the form goes away.
            this.Close();
        }

        private void btn_DBSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The database search form opens modally with frmwhere set to "FMEA" and the same
                // IscloudLogin value that this form holds.
                frmDBSearch frmdbsearch = new frmDBSearch(IscloudLogin);
                frmdbsearch.frmwhere = "FMEA";
                frmdbsearch.ShowDialog();
            }
            catch (Exception ex)
            {
                removemasterentry();
                System.Windows.Forms.MessageBox.Show(ex.Message, "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}

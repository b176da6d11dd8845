using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;


using System.Collections;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;

namespace FMEAWindows
{
    public partial class frmETA : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs on every close, including the Close calls made by the buttons below. It acts only
        /// when flagclosed is false and the diagram has a stored row (opennewflag true); then it
        /// releases the type 2 lock for the id in Tag, first offering to save if changeFlag is set.
        /// A diagram that was never saved closes without any prompt, because the whole body sits
        /// under the opennewflag check.
        /// </summary>
        private void ETA_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Close without saving and Save and Close release the lock themselves and set
            // flagclosed before calling Close, so this guard stops a second release and a second
            // prompt.
            if (flagclosed == false)
            {
                if (opennewflag == true)
                {
                    // Lock type 2 matches the value used when the lock row is inserted in the save
                    // and Save As paths, so the delete finds that row.
                    int txtLocktype = 2;
                    // Tag must hold the row id here; the insert path of the save sets both Tag and
                    // opennewflag.
                    int forId = Convert.ToInt32(this.Tag.ToString());

                    // The prompt appears only after diagramView1_Click has set changeFlag.
                    // Otherwise the lock is released without asking.
                    if (changeFlag == true)
                    {
                        switch (MessageBox.Show("Do you want to save the changes?", "Event Tree Analysis",
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                        {
                            case DialogResult.Yes:
                                // The save runs first and the lock is released afterwards, so the
                                // lock is still held while the row is written. A save that
                                // stopped keeps the form open with its lock and the edits.
                                flagsaveandclose = false;
                                // The save handler does not read its arguments, so passing the
                                // closing event's ones is harmless; it reports failure only
                                // through flagsaveandclose.
                                this.btn_SaveETA_Click(sender, e);
                                if (flagsaveandclose) { e.Cancel = true; break; }
                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand updateLockStatus = con.deletelock(forId, txtLocktype);
                                    updateLockStatus.ExecuteNonQuery();
                                    con.CloseConnection();
                                }
                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                {
                                    SqlCommand updateLockStatus = sqlcon.deletelock(forId, txtLocktype);
                                    updateLockStatus.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                                break;
                            // No discards the edits: the lock is released and the close goes ahead
                            // without writing anything.
                            case DialogResult.No:
                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand updateLockStatus = con.deletelock(forId, txtLocktype);
                                    updateLockStatus.ExecuteNonQuery();
                                    con.CloseConnection();
                                }
                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")                                {
                                    SqlCommand updateLockStatus = sqlcon.deletelock(forId, txtLocktype);
                                    updateLockStatus.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                                break;
                            // Cancel keeps the form, its edits and its lock; nothing is written.
                            case DialogResult.Cancel:
                                e.Cancel = true;
                                break;
                        }
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        con.deletelock(forId, txtLocktype).ExecuteNonQuery();
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        sqlcon.deletelock(forId, txtLocktype).ExecuteNonQuery();
                }
            }
         }

        /// <summary>
        /// Shows an overview window bound to diagramView1 and owned by this form; ShowDialog is
        /// modal, so the call returns only after the preview is closed.
        /// </summary>
        private void btn_Preview_Click(object sender, EventArgs e)
        {
            frmOverviewForm frmPreview = new frmOverviewForm();
            frmPreview.Owner = this;
            frmPreview.SetView(diagramView1);
            frmPreview.ShowDialog();
        }

        /// <summary>
        /// Opens the impact/event library with the texts typed so far in this tree (grey texts are
        /// placeholders) and puts the one assigned there on the selected node, as an in-place edit
        /// would.
        /// </summary>
        private void btn_library_Click(object sender, EventArgs e)
        {
            // Only texts not drawn in LightGray are collected, so grey placeholders such as a new
            // "Next Event" node are left out; the casts assume every node in diagram1 is a
            // ShapeNode and throw InvalidCastException otherwise.
            ArrayList texts = new ArrayList();
            foreach (DiagramNode n in diagram1.Nodes)
                if (((ShapeNode)n).TextColor != Color.LightGray)
                    texts.Add(((ShapeNode)n).Text);
            // The target is read before the dialog opens, so the node active at the click is the
            // one that receives the text; if no shape node is active the assignment below is
            // skipped.
            ShapeNode node = diagram1.ActiveItem as ShapeNode;
            // nodetext is cleared first so that a value still empty after the dialog leaves the
            // node as it was.
            nodetext = "";
            // The using block disposes the library form once its modal dialog returns.
            using (frmImpactEventLibrary library = new frmImpactEventLibrary(texts))
                library.ShowDialog();
            if (node != null && nodetext != "")
            {
                node.Text = nodetext;
                // Black text marks the node as holding real text, so later library calls include
                // it in the list built above.
                node.TextColor = Color.Black;
                // Calling the in-place edit handler directly makes a library assignment go through
                // the same follow-up work as typing the text into the node.
                diagram1_NodeTextEdited(diagram1, new EditNodeTextEventArgs(node));
            }
        }

        private void ETA_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// F2 starts in-place editing of the active item when it is a shape node; every other key
        /// is ignored here.
        /// </summary>
        private void diagramView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                ShapeNode selected_node = diagram1.ActiveItem as ShapeNode;
                diagramView1.BeginEdit(selected_node);
            }
            
        }       
        
        /// <summary>
        /// Deletes part of the event tree after a Yes/No confirmation. Which nodes go depends on
        /// the selected node: for first_node or second_node everything under their parent is
        /// removed, for basic_node everything under itself is removed and a new placeholder is
        /// added, and for other nodes the removal starts at the parent or grandparent depending on
        /// the outgoing link count. Every confirmed deletion ends with the diagram resized to fit.
        /// </summary>
        private void btn_deleteBranch_Click(object sender, EventArgs e)
        {
            if (diagram1.ActiveItem == null)
                return;
            // The check compares the exact runtime type name, so a selected link, or a node of a
            // type derived from ShapeNode, does nothing.
            Type t = diagram1.ActiveItem.GetType();

            string s = t.Name;
            if (s == "ShapeNode")
            {

                switch (MessageBox.Show("All the Subbranches will be Deleted\n\n              Are you Sure?", "FMEA Executive",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    case DialogResult.Yes:

                        ShapeNode selected_node = diagram1.ActiveItem as ShapeNode;

                        // For first_node and second_node the walk starts at their parent, so both
                        // of them and all nodes below that parent are removed while the parent
                        // itself stays.
                        if (selected_node == first_node || selected_node == second_node)
                        {
                            DiagramLinkCollection incoming_link = selected_node.GetAllIncomingLinks();

                            // The parent is the origin of the last incoming link; if the node has
                            // no incoming link it stays a new, unattached ShapeNode with no
                            // outgoing links, and nothing is removed.
                            ShapeNode parent = new ShapeNode();
                            foreach (DiagramLink dl in incoming_link)
                            {
                                parent = dl.Origin as ShapeNode;
                            }
                            // Depth-first walk with an explicit stack: each popped node adds the
                            // destinations of its outgoing links to the removal list and pushes
                            // them, so the list holds every descendant of the start node but not
                            // the start node. Example: parent P with children A and B, and A with
                            // child C, yields A, B, C for links in that order.
                            Stack st = new Stack();
                            st.Push(parent);
                            DiagramNodeCollection nodes = new DiagramNodeCollection();
                            while (st.Count > 0)
                            {
                                ShapeNode node = st.Pop() as ShapeNode;
                                foreach (DiagramLink link in node.OutgoingLinks)
                                {
                                    nodes.Add(link.Destination);
                                    st.Push(link.Destination);
                                }
                            }

                            // Removal happens only after the walk ends, so the diagram is not
                            // changed while its links are still being followed.
                            foreach (DiagramNode n in nodes)
                            {
                                diagram1.Nodes.Remove(n);
                            }
                        }
                        else if (selected_node == basic_node)
                        {

                            DiagramLinkCollection incoming_link = selected_node.GetAllIncomingLinks();

                            ShapeNode parent = new ShapeNode();
                            // For basic_node the walk starts at the node itself, so basic_node
                            // stays and everything after it goes.
                            parent = selected_node;

                            Stack st = new Stack();
                            st.Push(parent);
                            DiagramNodeCollection nodes = new DiagramNodeCollection();
                            while (st.Count > 0)
                            {
                                ShapeNode node = st.Pop() as ShapeNode;
                                foreach (DiagramLink link in node.OutgoingLinks)
                                {
                                    nodes.Add(link.Destination);
                                    st.Push(link.Destination);
                                }
                            }

                            foreach (DiagramNode n in nodes)
                            {
                                diagram1.Nodes.Remove(n);
                            }

                            //Add "Next Event" node

                            next_node = diagram1.Factory.CreateShapeNode(15, 55, 15, 10);

                            // A fresh placeholder keeps the tree from ending at basic_node; it
                            // gets grey text, which btn_library_Click treats as a placeholder, a
                            // yellow fill and a link from basic_node without an arrowhead.
                            next_node.Shape = Shapes.Rectangle;
                            next_node.Text = "Next Event";
                            next_node.TextColor = System.Drawing.Color.LightGray;
                            next_node.Brush = new MindFusion.Drawing.SolidBrush(Color.Yellow);
                            DiagramLink downLink = new DiagramLink(diagram1, basic_node, next_node);
                            downLink.HeadShape = ArrowHead.None;
                            diagram1.Nodes.Add(next_node);
                            diagram1.Links.Add(downLink);
                            // The layout is re-run left to right with the root position kept, so
                            // basic_node stays where it was and the new node is placed after it.
                            treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                            treeLayout1.KeepRootPosition = true;
                            treeLayout1.Type = TreeLayoutType.Cascading;
                            treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading2;
                            treeLayout1.Arrange(diagram1);
                        }

                        else
                        {
                            // Nodes with no or one outgoing link start the walk at their
                            // grandparent, which removes the parent, its siblings, the selected
                            // node and everything under them. Example: for G to P to S with S a
                            // leaf, P and S and every other node below G are removed and G stays.
                            if (selected_node.GetAllOutgoingLinks().Count == 0 || selected_node.GetAllOutgoingLinks().Count == 1)
                            {
                                DiagramLinkCollection incoming_link = selected_node.GetAllIncomingLinks();

                                ShapeNode parent = new ShapeNode();
                                foreach (DiagramLink dl in incoming_link)
                                {
                                    parent = dl.Origin as ShapeNode;
                                }

                                DiagramLinkCollection g_link = parent.GetAllIncomingLinks();

                                // As above, parent and grand_par come from the last incoming link;
                                // without one they stay detached new nodes, and a walk from a
                                // detached node removes nothing.
                                ShapeNode grand_par = new ShapeNode();
                                foreach (DiagramLink gl in g_link)
                                {
                                    grand_par = gl.Origin as ShapeNode;
                                }

                                Stack st = new Stack();
                                st.Push(grand_par);
                                DiagramNodeCollection nodes = new DiagramNodeCollection();
                                while (st.Count > 0)
                                {
                                    ShapeNode node = st.Pop() as ShapeNode;
                                    foreach (DiagramLink link in node.OutgoingLinks)
                                    {
                                        nodes.Add(link.Destination);
                                        st.Push(link.Destination);
                                    }
                                }

                                foreach (DiagramNode n in nodes)
                                {
                                    diagram1.Nodes.Remove(n);
                                }
                            }
                            else
                            {
                                // With exactly two outgoing links the walk starts at the parent
                                // instead, removing the selected node with its siblings and their
                                // subtrees; a node with three or more outgoing links is left
                                // untouched and only the resize below runs.
                                if (selected_node.GetAllOutgoingLinks().Count == 2)
                                {
                                    DiagramLinkCollection incoming_link = selected_node.GetAllIncomingLinks();

                                    ShapeNode parent = new ShapeNode();
                                    foreach (DiagramLink dl in incoming_link)
                                    {
                                        parent = dl.Origin as ShapeNode;
                                    }

                                    Stack st = new Stack();
                                    st.Push(parent);
                                    DiagramNodeCollection nodes = new DiagramNodeCollection();
                                    while (st.Count > 0)
                                    {
                                        ShapeNode node = st.Pop() as ShapeNode;
                                        foreach (DiagramLink link in node.OutgoingLinks)
                                        {
                                            nodes.Add(link.Destination);
                                            st.Push(link.Destination);
                                        }
                                    }

                                    foreach (DiagramNode n in nodes)
                                    {
                                        diagram1.Nodes.Remove(n);
                                    }

                                    // When a single node is left, the tree is rebuilt to its
                                    // starting shape with the same placeholder, link and layout as
                                    // in the basic_node case.
                                    if (diagram1.Nodes.Count == 1)
                                    {
                                        next_node = diagram1.Factory.CreateShapeNode(15, 55, 15, 10);

                                        next_node.Shape = Shapes.Rectangle;
                                        next_node.Text = "Next Event";
                                        next_node.TextColor = System.Drawing.Color.LightGray;
                                        next_node.Brush = new MindFusion.Drawing.SolidBrush(Color.Yellow);
                                        DiagramLink downLink = new DiagramLink(diagram1, basic_node, next_node);
                                        downLink.HeadShape = ArrowHead.None;
                                        diagram1.Nodes.Add(next_node);
                                        diagram1.Links.Add(downLink);
                                        treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                                        treeLayout1.KeepRootPosition = true;
                                        treeLayout1.Type = TreeLayoutType.Cascading;
                                        treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading2;
                                        treeLayout1.Arrange(diagram1);
                                    }
                                }
                            }
                        }
                        // Runs for every confirmed deletion, so the diagram's bounds follow the
                        // nodes that remain.
                        diagram1.ResizeToFitItems(5, true);

                        break;
                    case DialogResult.No:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns every link to black, setting pen color, brush and a pen width of 0; node colors
        /// and texts are not touched.
        /// </summary>
        private void btn_ResettheTree_Click(object sender, EventArgs e)
        {
            DiagramLinkCollection backup_links = diagram1.Links;
            foreach (DiagramLink dl in backup_links)
            {
                dl.Pen.Color = Color.Black;
                dl.Brush = new MindFusion.Drawing.SolidBrush(Color.Black);
                dl.Pen.Width = 0;
            }           
        }

        /// <summary>
        /// Shared save step used by the Save button, by FormClosing, by Save and Close and, for a
        /// form without a Tag, by Save As. It inserts a new row when opennewflag is false and
        /// updates the row with id Tag otherwise. It returns nothing; instead it sets
        /// flagsaveandclose to true whenever the save is refused or the name dialog is not
        /// confirmed, and FormClosing and Save and Close clear that field before the call and read
        /// it after.
        /// </summary>
        private void btn_SaveETA_Click(object sender, EventArgs e)
        {
            // forId is the fixed value 2 handed to the name lookup, insert and update calls; the
            // diagram's own id is kept in Tag.
            int forId = 2;
            if (opennewflag == false)
            {
                // The caption dialog asks for a name; Diagramname and creator, used below, are not
                // assigned in this method, and Settings.Default.flag true after the dialog is
                // taken as confirmation.
                frmCaption f = new frmCaption();
                f.label1.Text = "ETA Name";
                f.Text = "Event Tree Analysis";
                f.ShowDialog();
                if (FMEAWindows.Properties.Settings.Default.flag == true)
                {
                    // The flag is reset at once so that a later dialog that is cancelled is not
                    // mistaken for a confirmation.
                    FMEAWindows.Properties.Settings.Default.flag = false;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The name is escaped the same way it is stored before the lookup; any
                        // returned row means the name is taken. The loop body returns on its first
                        // pass, so it acts as an if.
                        OleDbDataReader or = con.Read_FEBData(ReplaceSingleQuotes_Underscore(Diagramname), forId);
                        while (or.Read())
                        {
                            MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Diagramname = "";
                            // Setting flagsaveandclose makes FormClosing cancel the close and Save
                            // and Close keep the form open.
                            flagsaveandclose = true;
                            return;
                        }
                        or.Close();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader or = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(Diagramname), forId);
                        while (or.Read())
                        {
                            MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Diagramname = "";
                            flagsaveandclose = true;
                            return;
                        }
                        or.Close();
                    }
                    // The whole diagram is serialized to one string, which is the content stored
                    // in the row.
                    string btnDisplay = diagram1.SaveToString();

                    int forUser = FMEAWindows.Properties.Settings.Default.UserID;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The insert stores the escaped name, the serialized diagram, creator, the
                        // privilege index chosen in cb_Priviledge and the current user id.
                        OleDbCommand insertdatatomasterdiagram = con.InsertMasterDataFEBDiagram(forId, ReplaceSingleQuotes_Underscore(Diagramname), btnDisplay, creator, cb_Priviledge.SelectedIndex, forUser);
                        insertdatatomasterdiagram.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand insertdatatomasterdiagram = sqlcon.InsertMasterDataFEBDiagram(forId, ReplaceSingleQuotes_Underscore(Diagramname), btnDisplay, creator, cb_Priviledge.SelectedIndex, forUser);
                        insertdatatomasterdiagram.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    // flags is true only during Save and Close, which suppresses this message for
                    // that save.
                    if (flags == false)
                        MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    this.Text = "Event Tree Analysis - " + ReplaceUnderscore_SingleQuotes(Diagramname);
                    // The highest stored id is taken as the id of the row just inserted, and Tag
                    // keeps it for later saves, lock deletes and Save As.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        this.Tag = con.getMaxFEBID();
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        this.Tag = sqlcon.getMaxFEBID();
                    // From now on the form takes the update path, and closing releases the lock
                    // inserted next.
                    opennewflag = true;
                    // The lock row for the new id records the user id, the current time as text
                    // and the Windows user name.
                    int txtLocktype = 2;
                    DateTime dt = DateTime.Now;
                    string LCAE = Environment.UserName;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand updateLockStatus = con.InsertLockentry(Convert.ToInt32(this.Tag), txtLocktype, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), LCAE);
                        updateLockStatus.ExecuteNonQuery();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand updateLockStatus = sqlcon.InsertLockentry(Convert.ToInt32(this.Tag), txtLocktype, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), LCAE);
                        updateLockStatus.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    // Returning here keeps the update block below from running in the same call,
                    // since the row was just written.
                    return;
                }
                else
                    flagsaveandclose = true;

            }
            if (opennewflag == true)
            {
                // Update path for a diagram that already has a row; Tag gives its id.
                int forUpdate = Convert.ToInt32(this.Tag);
                // The owner check runs only when the privilege selector is at index 0. It reads
                // the stored row by its name and refuses the save when that row's Priviledge is 0
                // and its UserID is not the current user; with any other selection no check is
                // made.
                if (cb_Priviledge.SelectedIndex == 0)
                {
                    int forUser = -1, intUserId = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The Access branch looks at the first matching row only, while the
                        // SqlClient branch loads all matches into a DataTable and checks each one.
                        OleDbDataReader odr = con.Read_FEBData(con.getFEBName(forUpdate), 2);
                        if (odr.Read())
                        {
                            forUser = Convert.ToInt32(odr["Priviledge"].ToString());
                            intUserId = Convert.ToInt32(odr["UserID"].ToString());
                            if (forUser == 0)
                            {
                                if (intUserId != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(con.getFEBName(forUpdate)) + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    flagsaveandclose = true;
                                    return;
                                }
                            }
                        }
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader sdr = sqlcon.Read_FEBData(sqlcon.getFEBName(forUpdate), 2);
                        DataTable dt = new DataTable();
                        dt.Load(sdr);
                        foreach (DataRow dr in dt.Rows)
                        {
                            forUser = Convert.ToInt32(dr["Priviledge"].ToString());
                            intUserId = Convert.ToInt32(dr["UserID"].ToString());
                            if (forUser == 0)
                            {
                                if (intUserId != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(forUpdate)) + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    flagsaveandclose = true;
                                    return;
                                }
                            }
                        }
                        sqlcon.CloseConnection();
                    }
                }
                // lockedETA true makes the save refuse with this.message and report back through
                // flagsaveandclose; no row is written.
                if (lockedETA == true)
                {
                    MessageBox.Show(this.message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    flagsaveandclose = true;
                }
                else
                {
                    
                    // The name is reread from the stored row by id, the last row read winning, and
                    // written back unchanged; coming from the database it is already in escaped
                    // form and is not passed through ReplaceSingleQuotes_Underscore again.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader sdr = con.Read_FEBContent(forUpdate);
                        while (sdr.Read())
                        {
                            Diagramname = sdr["Name"].ToString();
                        }
                        
                        FMEAWindows.Properties.Settings.Default.flag = false;

                        string btnDisplay = diagram1.SaveToString();

                        // The update writes the serialized diagram and the current privilege index
                        // over the row with id forUpdate.
                        OleDbCommand insertdatatomasterdiagram = con.UpdateMasterFEB(forUpdate, forId, Diagramname, btnDisplay, cb_Priviledge.SelectedIndex);
                        insertdatatomasterdiagram.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader sdr = sqlcon.Read_FEBContent(forUpdate);
                        while (sdr.Read())
                        {
                            Diagramname = sdr["Name"].ToString();

                        }
                        sdr.Close();
                        FMEAWindows.Properties.Settings.Default.flag = false;

                        string btnDisplay = diagram1.SaveToString();

                        SqlCommand insertdatatomasterdiagram = sqlcon.UpdateMasterFEB(forUpdate, forId, Diagramname, btnDisplay, cb_Priviledge.SelectedIndex);
                        insertdatatomasterdiagram.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    if (flags == false)
                        MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The stored, escaped name is unescaped for the title, which uses brackets
                    // here but not in the insert path.
                    this.Text = "Event Tree Analysis - [ " + ReplaceUnderscore_SingleQuotes(Diagramname) + " ]";
                }
            }
        }

        private void copyBranchToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void pasteBranchToolStripMenuItem_Click(object sender, EventArgs e)
        {
                                                       
        }
        
        /// <summary>
        /// The report reuses the evaluation of all end events, with Settings.ck_flag set to true
        /// before that call.
        /// </summary>
        private void btn_report_Click(object sender, EventArgs e)
        {

            FMEAWindows.Properties.Settings.Default.ck_flag = true;
            btn_EvaluateProbabilityofAllEndEvents_Click(sender, e);
        }

        /// <summary>
        /// Discards the edits: if the diagram has a row, its type 2 lock is released by the id in
        /// Tag, and flagclosed is then set so FormClosing neither prompts nor deletes the lock
        /// again.
        /// </summary>
        private void btn_Closewithoutsaving_Click(object sender, EventArgs e)
        {
            if (flagclosed == false)
            {
                if (opennewflag == true)
                {
                    int txtLocktype = 2;
                    int forId = Convert.ToInt32(this.Tag.ToString());
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand updateLockStatus = con.deletelock(forId, txtLocktype);
                        updateLockStatus.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand updateLockStatus = sqlcon.deletelock(forId, txtLocktype);
                        updateLockStatus.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
            }
            flagclosed = true;
            this.Close();
        }

        /// <summary>
        /// Saves with the success message suppressed, then releases the lock and closes, but only
        /// when the save was not refused.
        /// </summary>
        private void btn_SaveandClose_Click(object sender, EventArgs e)
        {
            // Suppresses the success message for this save; a refusal left by a plain Save is cleared.
            flags = true;
            flagsaveandclose = false;
            btn_SaveETA_Click(sender, e);
            // The lock is released after the save, which covers a new diagram whose first save
            // inserted a lock for the new id. If the save was refused or cancelled,
            // flagsaveandclose is true and the form stays open with its lock.
            if (flagsaveandclose == false)
            {
                if (opennewflag == true)
                {
                    int txtLocktype = 2;
                    // Tag holds the row id here, also when the save just inserted a new row and
                    // set it.
                    int forId = Convert.ToInt32(this.Tag.ToString());
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand updateLockStatus = con.deletelock(forId, txtLocktype);
                        updateLockStatus.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand updateLockStatus = sqlcon.deletelock(forId, txtLocktype);
                        updateLockStatus.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
            }
            if (flagsaveandclose == false)
            {
                // Set before Close so FormClosing neither prompts again nor releases the lock a
                // second time.
                flagclosed = true;
                this.Close();
            }
            // Reset so the next Save shows its message.
            flags = false;
        }

        /// <summary>
        /// Stores the current diagram as a new row under a new name and moves the form over to that
        /// row. Without a Tag there is nothing to copy from, so the ordinary save runs and asks for
        /// a name.
        /// </summary>
        private void btn_SaveAs_Click(object sender, EventArgs e)
        {
            if (this.Tag == null)
            {
                this.btn_SaveETA_Click(sender, e);
            }
            else
            {
                // The dialog is prefilled from the stored row: the name unescaped and prefixed
                // with "Copy of ", so Pump becomes Copy of Pump, and the creator box from the
                // Creater column.
                int forCopy = Convert.ToInt32(this.Tag);
                frmCaption f = new frmCaption();
                f.label1.Text = "ETA Name";
                f.Text = "Event Tree Analysis";
                
                if(FMEAWindows.Properties.Settings.Default.Database=="AccessDB")
                {
                    OleDbDataReader ord = con.Read_FEBContent(forCopy);
                    while (ord.Read())
                    {
                        string diagramname = ReplaceUnderscore_SingleQuotes(ord["Name"].ToString());
                        f.txt_name.Text = "Copy of " + diagramname;
                        f.txt_creator.Text = ord["Creater"].ToString();
                    }
                    ord.Close();
                }
                else if(FMEAWindows.Properties.Settings.Default.Database=="SqlDB")
                {
                    SqlDataReader ord = sqlcon.Read_FEBContent(forCopy);
                     while (ord.Read())
                    {
                        string diagramname =ReplaceUnderscore_SingleQuotes(ord["Name"].ToString());
                        f.txt_name.Text = "Copy of " + diagramname;
                        f.txt_creator.Text = ord["Creater"].ToString();
                    }
                    ord.Close();
                }
                // As in the save, Settings.Default.flag true means the dialog was confirmed, and
                // the insert below uses Diagramname and creator rather than the text boxes filled
                // here.
                f.ShowDialog();
                if (FMEAWindows.Properties.Settings.Default.flag == true)
                {
                    FMEAWindows.Properties.Settings.Default.flag = false;
                    int forId = 2;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // A taken name stops Save As with a message; unlike the save,
                        // flagsaveandclose is not set here.
                        OleDbDataReader or = con.Read_FEBData(ReplaceSingleQuotes_Underscore(Diagramname), forId);
                        while (or.Read())
                        {
                            MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Diagramname = "";
                            return;
                        }
                        or.Close();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader or = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(Diagramname), forId);
                        while (or.Read())
                        {
                            MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Diagramname = "";
                            return;
                        }
                        or.Close();
                    }
                    string btnDisplay = diagram1.SaveToString();

                    // The copy is inserted with the current user id and the privilege index chosen
                    // now, not the original row's.
                    int forUser = FMEAWindows.Properties.Settings.Default.UserID;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand insertdatatomasterdiagram = con.InsertMasterDataFEBDiagram(forId, ReplaceSingleQuotes_Underscore(Diagramname), btnDisplay, creator, cb_Priviledge.SelectedIndex, forUser);
                        insertdatatomasterdiagram.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand insertdatatomasterdiagram = sqlcon.InsertMasterDataFEBDiagram(forId, ReplaceSingleQuotes_Underscore(Diagramname), btnDisplay, creator, cb_Priviledge.SelectedIndex, forUser);
                        insertdatatomasterdiagram.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }

                    int txtLocktype = 2;
                    // While the form is still open, the lock on the original row is released
                    // before Tag moves on, since the form no longer edits that row.
                    if (flagclosed == false)
                    {
                        int forLock = Convert.ToInt32(this.Tag.ToString());
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand updateLockStatus = con.deletelock(forLock, txtLocktype);
                            updateLockStatus.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand updateLockStatus = sqlcon.deletelock(forLock, txtLocktype);
                            updateLockStatus.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                    }
                    this.Text = "Event Tree Analysis - " + ReplaceUnderscore_SingleQuotes(Diagramname);
                    // Tag is set to the highest stored id, taken as the copy's id; with any
                    // Database value other than AccessDB the SqlClient connection is used.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        this.Tag = Convert.ToString(con.getMaxFEBID());
                    else
                        this.Tag = Convert.ToString(sqlcon.getMaxFEBID());
                    DateTime dt = DateTime.Now;
                    string LCAE = Environment.UserName;
                    // The copy is locked for this user in the same way as a newly saved diagram.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand updateLockStatus = con.InsertLockentry(Convert.ToInt32(this.Tag), txtLocktype, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), LCAE);
                        updateLockStatus.ExecuteNonQuery();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand updateLockStatus = sqlcon.InsertLockentry(Convert.ToInt32(this.Tag), txtLocktype, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), LCAE);
                        updateLockStatus.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    // flagclosed and lockedETA are cleared so a later close releases the copy's
                    // lock and a later save is not refused by lockedETA state carried over from
                    // the original row.
                    flagclosed = false;
                    lockedETA = false;
                }
            }
        }
        /// <summary>
        /// Stored names have each single quote replaced by two underscores, so Pump's becomes
        /// Pump__s; a null value throws NullReferenceException.
        /// </summary>
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            return value.Replace("'", "__");
        }

        /// <summary>
        /// Reverses the escaping for display, so Pump__s becomes Pump's. Any double underscore
        /// turns into a quote, so a name typed as A__B is shown as A'B.
        /// </summary>
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            return value.Replace("__", "'");
        }

        /// <summary>
        /// Any click on the view counts as a change, whether or not anything was edited, and that
        /// is what makes FormClosing offer to save.
        /// </summary>
        private void diagramView1_Click(object sender, EventArgs e)
        {
            changeFlag = true;
        }

       
        /// <summary>
        /// Writes the diagram shown in diagramView1 to a PDF file chosen in a save dialog;
        /// cancelling the dialog writes nothing.
        /// </summary>
        private void btn_ExportToExcel_Click(object sender, System.EventArgs e) {

            System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            dlg.DefaultExt = "pdf";
            dlg.Filter = "PDF files|*.pdf";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                MindFusion.Diagramming.Export.PdfExporter exporter = new MindFusion.Diagramming.Export.PdfExporter();
                exporter.Export(this.diagramView1.Diagram, dlg.FileName);
            }
        }

        /// <summary>
        /// Disposes the designer's components container when called with disposing true, then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Handles three context-menu actions on a tree diagram of Yes/No branches: adding a branch under
 * the selected node, editing its probabilities, and deleting branches. Each handler reads
 * diagram1.ActiveItem, changes diagram1's nodes and links, and then rearranges the tree with
 * treeLayout1 using the same left-to-right cascading settings. A node's branch probabilities are
 * kept in its Tag as two numbers joined by '#', such as "50#50". The add and edit handlers hand
 * the chosen node to frmProbability through its static fields and show it modally, and the add
 * handler then reads the confrim setting to keep or undo the new branch. The fields flag,
 * first_node, second_node, basic_node and next_node are shared across these handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using System.Collections;

namespace FMEAWindows
{
    public partial class frmETA : Form
    {
        /// <summary>
        /// Adds a Yes/No pair of "Impact" nodes under the selected node, each at 50%, if that node
        /// has no outgoing links yet. It then opens frmProbability, and the saved confrim setting
        /// decides whether the branch is kept or removed again.
        /// </summary>
        private void addBranchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Counts the selected node's outgoing links; a branch may only be added when this
            // stays 0.
            int counter=0;
            // Set to 1 when the second probability in the node's tag is 0, which refuses the
            // branch and skips the layout and dialog.
            int check_flag = 0;
            // GetType is called on ActiveItem, so an item must be active. The exact type name is
            // compared, so a subclass of ShapeNode with another name is treated as not a node.
            Type treetype = diagram1.ActiveItem.GetType();
            if (treetype.Name == "ShapeNode")
            {
                ShapeNode node = diagram1.ActiveItem as ShapeNode;
                DiagramLink link = new DiagramLink(diagram1);
                // flag is a field, so it keeps its value between calls. It becomes 1 when the
                // diagram holds exactly two nodes, and that picks the first-branch path, which
                // hangs the Impact nodes straight off the selected node.
                if (diagram1.Nodes.Count == 2)
                {
                    flag = 1;
                }
                
                DiagramLinkCollection linkcollection = new DiagramLinkCollection();
                // The empty collection created above is replaced at once by the node's own
                // outgoing links.
                linkcollection = node.GetAllOutgoingLinks();
                foreach (DiagramLink tree_link in linkcollection)
                    counter++;
                if (counter == 0)
                {
                    // Kept so the undo path can put the node's tag back if the dialog's result
                    // asks for the branch to be removed.
                    string original_tag = node.Tag as string;
                    if (flag == 1)
                    {
                        // Create two new node 
                        first_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                        // first_node and second_node are fields, so the delete handler can later
                        // recognise these two nodes and delete everything under their parent.
                        first_node.ToolTip = "Right Click on Node to Add Branch";
                        first_node.Text = "Impact";
                        first_node.TextColor = Color.LightGray;
                        second_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                        second_node.ToolTip = "Right Click on Node to Add Branch";
                        second_node.Text = "Impact";
                        second_node.TextColor = Color.LightGray;

                        //Create Links
                        DiagramLink first_link = new DiagramLink(diagram1, node, first_node);
                        first_link.Text = "Yes (P: 50%)";
                        //No Link
                        DiagramLink second_link = new DiagramLink(diagram1, node, second_node);
                        second_link.Text = "No (P: 50%)";

                        // The tag holds the Yes and No probabilities in the same order as the
                        // labels; the Next Event path splits this on '#' and reads the second
                        // part.
                        node.Tag = "50#50";
                        node.ToolTip = null;

                        diagram1.Links.Add(first_link);
                        diagram1.Links.Add(second_link);
                        diagram1.Nodes.Add(first_node);
                        diagram1.Nodes.Add(second_node);
                        // Cleared so later adds take the Next Event path unless the node count is
                        // exactly two again.
                        flag = 0;
                    }
                    else
                    {
                        string checkform_tag;
                        // Tag must be non-null here or ToString throws, and it must contain a '#'
                        // or reading the second part goes out of range.
                        checkform_tag =node.Tag.ToString();
                        string[] tag_attribute = null;

                        // Splits the two branch probabilities saved in the tag on '#'.
                        char[] delimiterChars = { '#' };
                        tag_attribute = checkform_tag.Split(delimiterChars);
                        // Example: "70#0" splits into "70" and "0", gives 0.0, and the branch is
                        // refused; "70#30" gives 30.0 and goes on. Only an exact 0 is refused.
                        if (Convert.ToDouble(tag_attribute[1].ToString()) == 0)
                        {
                            check_flag = 1;
                        }
                        else { 
                        // Create two new node 
                        ShapeNode first_child_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                        first_child_node.ToolTip = "Right Click on Node to Add Branch";
                        first_child_node.Text = "Impact";
                        first_child_node.TextColor = Color.LightGray;
                        
                        ShapeNode second_child_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                        second_child_node.ToolTip = "Right Click on Node to Add Branch";
                        second_child_node.Text = "Impact";
                        second_child_node.TextColor = Color.LightGray;

                        //Create the Next Event
                        ShapeNode third_child_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                        third_child_node.Brush = new MindFusion.Drawing.SolidBrush(Color.Yellow);
                        
                        // Create link from Event to Next Event
                        link = new DiagramLink(diagram1, node, third_child_node);
                        link.HeadShape = ArrowHead.None;
                        // Both the selected node and its new Next Event start at 50/50, so a later
                        // add under the Next Event passes the zero check.
                        node.Tag = "50#50";
                        node.ToolTip = null;
                        

                        //Create Links
                        //Yes link
                        third_child_node.Tag = "50#50";
                        third_child_node.TextColor = Color.LightGray;

                        // Yes leads to second_child_node and No to first_child_node, so the first
                        // node created ends up on the No side.
                        DiagramLink first_link = new DiagramLink(diagram1, third_child_node, second_child_node);
                        first_link.Text = "Yes (P: 50%)";
                        //No Link
                        DiagramLink second_link = new DiagramLink(diagram1, third_child_node, first_child_node);
                        second_link.Text = "No (P: 50%)";
                        third_child_node.Text = "Next Event";

                        diagram1.Links.Add(link);
                        diagram1.Links.Add(first_link);
                        diagram1.Links.Add(second_link);
                        diagram1.Nodes.Add(second_child_node);
                        diagram1.Nodes.Add(first_child_node);
                        diagram1.Nodes.Add(third_child_node);
                        treelayout_flag = 1;
                        }
                    }
                    // A refused branch only shows the warning; no nodes were added, so there is
                    // nothing to lay out.
                    if (check_flag == 1)
                        MessageBox.Show("Probability of Previous Branch is 0" +"\n"+"You cannot add the Branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else{
                    DiagramLinkCollection linkcolec = diagram1.Links;

                    //Set The Properties of Links 
                    foreach (DiagramLink links in linkcolec)
                    {
                        links.Pen.Color = Color.Black;
                        links.Pen.Width = 0.2f;
                        links.Brush = new MindFusion.Drawing.SolidBrush(Color.Black);
                    }

                    //Set for the Tree layout
                    treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                    treeLayout1.KeepRootPosition = true;
                    treeLayout1.Type = TreeLayoutType.Cascading;
                    treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading;

                    // Setting the Layout of Tree
                    treeLayout1.Arrange(diagram1);

                    //Draw Diagram According to Particular Size
                    diagram1.ResizeToFitItems(5, true);

                    //Instance of Property Form
                    frmProbability prob = new frmProbability();
                    // The node and its current tag are handed over through static fields before
                    // ShowDialog, which blocks until the probability form closes.
                    frmProbability.current_node = node;
                    frmProbability.previous_tag = (string)node.Tag;

                    //0-->Add 1-->Edit
                    frmProbability.mainflag = 1;
                    prob.ShowDialog();

                    }
                    // Read after the modal dialog has closed. False keeps the branch: the tree is
                    // laid out again, the node is deselected and the three branch buttons are
                    // disabled.
                    if (FMEAWindows.Properties.Settings.Default.confrim == false)
                    {                             
                        treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                        treeLayout1.KeepRootPosition = true;
                        treeLayout1.Type = TreeLayoutType.Cascading;
                        treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading;

                        // Setting the Layout of Tree
                        treeLayout1.Arrange(diagram1);
                        node.Selected = false;
                        btn_EditBranch.Enabled = false;
                        btn_Addbranch.Enabled = false;
                        btn_deleteBranch.Enabled = false;
                    }

                    else
                    {
                        // The flag is cleared first, so the next add starts from false. Then the
                        // node gets its tag back and its children and grandchildren are removed,
                        // which undoes the branch built above.

                        FMEAWindows.Properties.Settings.Default.confrim = false;
                        node.Tag = original_tag;
                        node.ToolTip = "Right Click on Node to Add Branch";
                        DiagramLinkCollection deletelink = node.GetAllOutgoingLinks();
                        foreach (DiagramLink tree_link in deletelink)
                        {
                            // Children on the first-branch path have no outgoing links. On the
                            // Next Event path one child is the Next Event node, and its two Impact
                            // nodes are removed in the inner loop.
                            ShapeNode tree_node = tree_link.Destination as ShapeNode;
                            if (tree_node.GetAllOutgoingLinks().Count > 0)
                            {
                                foreach (DiagramLink tree_link2 in tree_node.GetAllOutgoingLinks())
                                {
                                    ShapeNode tree_node2 = tree_link2.Destination as ShapeNode;
                                    diagram1.Nodes.Remove(tree_node2);
                                    diagram1.Links.Remove(tree_link2);
                                }

                            }
                            diagram1.Nodes.Remove(tree_node);
                            diagram1.Links.Remove(tree_link);


                        }
                    }
                }
                else
                {
                    // The selected node already has outgoing links, so only one branch per node is
                    // allowed.
                    MessageBox.Show("Already Contain a Branch,You Cannot Add Another Branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    node.Selected = false;
                }
                
            }
            else
            {
                MessageBox.Show("Please Select the Node.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Opens frmProbability in edit mode for the node that holds the probabilities shown around
        /// the selection. That is the selected node itself, or the Next Event node just after it,
        /// and the tree is laid out again afterwards unless the root was picked.
        /// </summary>
        private void editBranchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Type typeobj = diagram1.ActiveItem.GetType();
            if (typeobj.Name == "ShapeNode")
            {
                ShapeNode node = diagram1.ActiveItem as ShapeNode;
                // A null tag means no branch has been added under this node, so there are no
                // probabilities to edit.
                if (node.Tag == null)
                {
                    MessageBox.Show("Please add a branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {

                    // A node with no incoming links is the root; its own tag is edited and no
                    // neighbour node is passed.
                    if (node.GetAllIncomingLinks().Count == 0)
                    {
                        //In-case if First node is selected.
                        frmProbability prob = new frmProbability();
                        frmProbability.previous_tag = (string)node.Tag;
                        frmProbability.current_node = node;
                        frmProbability.colorflag = 1;
                        diagram1.ActiveItem.Selected = false;
                        prob.ShowDialog();

                    }
                    else
                    {
                        DiagramLinkCollection collection = node.GetAllOutgoingLinks();
                        ShapeNode new_node = new ShapeNode();
                        // Only the destination of the last outgoing link is kept. If the loop sees
                        // no links, new_node stays the detached ShapeNode made above.
                        foreach (DiagramLink tree_link in collection)
                        {
                            new_node = tree_link.Destination as ShapeNode;
                        }
                        // When the following node has exactly two outgoing links, it is a node
                        // holding a Yes/No pair. That node's tag is edited, and the selected node
                        // is passed as previousnode_nextnode.
                        if (new_node.GetAllOutgoingLinks().Count == 2)
                        {
                            //In-case if the middle node is selected.Because in trigger form we can't calculate sum.
                            frmProbability prob = new frmProbability();
                            frmProbability.previous_tag = (string)new_node.Tag;
                            frmProbability.current_node = new_node;
                            frmProbability.previousnode_nextnode = node;
                            frmProbability.colorflag = 1;
                            diagram1.ActiveItem.Selected = false;
                            prob.ShowDialog();
                        }
                        else
                        {
                            // Otherwise the selected node is edited, and the origin of its last
                            // incoming link, its parent in this tree, is passed as the neighbour.
                            DiagramLinkCollection incoming = node.GetAllIncomingLinks();
                            ShapeNode origin_node = new ShapeNode();
                            foreach (DiagramLink tree_link in incoming)
                            {
                                origin_node = tree_link.Origin as ShapeNode;
                            }
                            frmProbability prob = new frmProbability();
                            frmProbability.previous_tag = (string)node.Tag;
                            frmProbability.current_node = node;
                            frmProbability.previousnode_nextnode = origin_node;
                            frmProbability.colorflag = 1;
                            diagram1.ActiveItem.Selected = false;
                            prob.ShowDialog();
                        }
                        // The layout is redone after the modal dialog closes, so any nodes it
                        // changed are placed again.
                        treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                        treeLayout1.KeepRootPosition = true;
                        treeLayout1.Type = TreeLayoutType.Cascading;
                        treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading;

                        // Setting the Layout of Tree
                        treeLayout1.Arrange(diagram1);
                        diagram1.ResizeToFitItems(5, true);
                    }
                }

                
            }
            else
            {
                MessageBox.Show("Please Select the Node.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// After a Yes answer, removes the subtree around the selected node. Which subtree goes
        /// depends on whether the node is one of the first Impact pair, the basic event node, or
        /// another node.
        /// </summary>
        private void deleteBranchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Type type = diagram1.ActiveItem.GetType();
            if (type.Name == "ShapeNode")
            {
                DialogResult reple;
                // Only a Yes answer changes the diagram; No and any other result fall through to
                // break.
                reple = MessageBox.Show("All the Subbranches will be Deleted" + "\n\n               " + "Are you Sure?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
               
                switch (reple)
                {
                    case DialogResult.Yes:
                        ShapeNode node = diagram1.ActiveItem as ShapeNode;

                        //Delete When you delete First Penault
                        if (node == first_node || node == second_node)
                        {
                            DiagramLinkCollection precollection = node.GetAllIncomingLinks();
                            ShapeNode new_node = new ShapeNode();
                            foreach (DiagramLink tree_link in precollection)
                            {
                                new_node = tree_link.Origin as ShapeNode;
                            }

                            // Depth-first walk with an explicit stack. Each popped node pushes the
                            // destinations of its outgoing links, and those destinations are
                            // collected; the start node is never collected, so it survives. Only
                            // nodes are removed from diagram1.Nodes; links are not removed here.
                            Stack stack = new Stack();
                            stack.Push(new_node);
                            DiagramNodeCollection coll = new DiagramNodeCollection();
                            while (stack.Count > 0)
                            {
                                ShapeNode current = stack.Pop() as ShapeNode;
                           
                                foreach (DiagramLink link in current.OutgoingLinks)
                                {
                                    coll.Add(link.Destination);
                                    stack.Push(link.Destination);
                                }
                            }
                            foreach (DiagramNode node1 in coll)
                            {
                                diagram1.Nodes.Remove(node1);
                            }

                      
                        }

                        //Delete When Basic Event Node is Selected
                        else if (node == basic_node)
                        {
                            DiagramLinkCollection precollection = node.GetAllIncomingLinks();
                            ShapeNode new_node = new ShapeNode();
                            new_node = node;
                            Stack stack = new Stack();
                            stack.Push(new_node);
                            DiagramNodeCollection coll = new DiagramNodeCollection();
                            while (stack.Count > 0)
                            {
                                ShapeNode current = stack.Pop() as ShapeNode;

                                foreach (DiagramLink link in current.OutgoingLinks)
                                {
                                    coll.Add(link.Destination);
                                    stack.Push(link.Destination);
                                }
                            }
                            foreach (DiagramNode node1 in coll)
                            {
                                diagram1.Nodes.Remove(node1);
                            }


                            // The next_node field is replaced by the newly created node, with the
                            // same look and arrowless link used when adding a branch.
                            next_node = diagram1.Factory.CreateShapeNode(15, 55, 15, 10);
                            next_node.Shape = Shapes.Rectangle;
                            next_node.Text = "Next Event";


                            next_node.TextColor = Color.LightGray;
                            next_node.Brush = new MindFusion.Drawing.SolidBrush(Color.Yellow);

                            DiagramLink next_link = new DiagramLink(diagram1, basic_node, next_node);
                            next_link.HeadShape = ArrowHead.None;
                            diagram1.Nodes.Add(next_node);
                            diagram1.Links.Add(next_link);
                            treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                            treeLayout1.KeepRootPosition = true;
                            treeLayout1.Type = TreeLayoutType.Cascading;
                            treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading;
                            // Setting the Layout of Tree
                            treeLayout1.Arrange(diagram1);

                        }
                        // Delete During Branch Event And Delete Upto NextNode
                        else
                        {
                            // A node with zero or one outgoing link is climbed two levels, to its
                            // parent and then to the parent's parent, and everything below that
                            // node is removed. Example: an Impact leaf under a Next Event under
                            // event node E gives parent Next Event and root_node E, so E's whole
                            // subtree is deleted and E is kept.
                            if (node.GetAllOutgoingLinks().Count == 0 || node.GetAllOutgoingLinks().Count == 1)
                            {
                                DiagramLinkCollection precollection = node.GetAllIncomingLinks();
                                ShapeNode new_node = new ShapeNode();
                                foreach (DiagramLink tree_link in precollection)
                                {
                                    new_node = tree_link.Origin as ShapeNode;
                                }

                                DiagramLinkCollection linkCollection = new_node.GetAllIncomingLinks();
                                ShapeNode root_node = new ShapeNode();
                                foreach (DiagramLink tree_link in linkCollection)
                                {
                                    root_node = tree_link.Origin as ShapeNode;
                                }


                                Stack stack = new Stack();
                                stack.Push(root_node);
                                DiagramNodeCollection coll = new DiagramNodeCollection();
                                while (stack.Count > 0)
                                {
                                    ShapeNode current = stack.Pop() as ShapeNode;

                                    foreach (DiagramLink link in current.OutgoingLinks)
                                    {
                                        coll.Add(link.Destination);
                                        stack.Push(link.Destination);
                                    }
                                }
                                foreach (DiagramNode node1 in coll)
                                {
                                    diagram1.Nodes.Remove(node1);
                                }
                                
                            }
                            else
                            {
                                // A node with two outgoing links holds its own Yes/No pair.
                                // Everything below its parent is removed, which also removes the
                                // selected node.
                                if (node.GetAllOutgoingLinks().Count == 2) {
                                    DiagramLinkCollection precollection = node.GetAllIncomingLinks();
                                    ShapeNode new_node = new ShapeNode();
                                    foreach (DiagramLink tree_link in precollection)
                                    {
                                        new_node = tree_link.Origin as ShapeNode;
                                    }

                                    
                                    Stack stack = new Stack();
                                    stack.Push(new_node);
                                    DiagramNodeCollection coll = new DiagramNodeCollection();
                                    while (stack.Count > 0)
                                    {
                                        ShapeNode current = stack.Pop() as ShapeNode;

                                        foreach (DiagramLink link in current.OutgoingLinks)
                                        {
                                            coll.Add(link.Destination);
                                            stack.Push(link.Destination);
                                        }
                                    }
                                    foreach (DiagramNode node1 in coll)
                                    {
                                        diagram1.Nodes.Remove(node1);
                                    }
                                
                                }

                                // Restores the starting shape only when a single node is left, by
                                // linking a new Next Event node to basic_node and laying the tree
                                // out again.
                                if (diagram1.Nodes.Count == 1)//Only For Basic Event
                                {
                                    next_node = diagram1.Factory.CreateShapeNode(15, 55, 15, 10);
                                    next_node.Shape = Shapes.Rectangle;
                                    next_node.Text = "Next Event";


                                    next_node.TextColor = Color.LightGray;
                                    next_node.Brush = new MindFusion.Drawing.SolidBrush(Color.Yellow);

                                    DiagramLink next_link = new DiagramLink(diagram1, basic_node, next_node);
                                    next_link.HeadShape = ArrowHead.None;
                                    diagram1.Nodes.Add(next_node);
                                    diagram1.Links.Add(next_link);
                                    treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                                    treeLayout1.KeepRootPosition = true;
                                    treeLayout1.Type = TreeLayoutType.Cascading;
                                    treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading;
                                    
                                    // Setting the Layout of Tree
                                    treeLayout1.Arrange(diagram1);
                                }
                            }
                        }
                       
                        // Runs after every Yes case, so the diagram area shrinks or grows to the
                        // nodes that remain.
                        diagram1.ResizeToFitItems(5, true);
                      
                        break;

                    case DialogResult.No:
                        break;
                    default:
                        break;
                }

            }
        
        }

    }
}

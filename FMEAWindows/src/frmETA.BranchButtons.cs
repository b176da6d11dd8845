/*
 * Event-handler methods of the event-tree form that grow the tree from the selected node, let the
 * user edit branch probabilities, copy and paste node text, and work out the probability of
 * reaching a selected node. Each outgoing link carries its probability in text such as "Yes (P:
 * 50%)", and a node's Tag holds a '#'-separated string of its branch percentages. Adding and
 * editing a branch both hand the node to frmProbability through static fields before opening it as
 * a modal dialog, then re-run the cascading left-to-right tree layout. The form fields flag,
 * treelayout_flag, clipboard, copiednode, basic_node and paths are shared state between these
 * handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using System.Collections;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    public partial class frmETA : Form
    {
        // Event method for Add Branch Button action
        private void btn_Addbranch_Click(object sender, EventArgs e)
        {
            // Any exception raised while building the branch is caught below and its full text is
            // shown in a message box. This includes a Tag without a second '#' part, which makes
            // the index into the split array fail.
            try
            {
                // countlinks counts the selected node's outgoing links. current_flag becomes 1
                // when the node's parent branch has a second percentage of 0, which blocks the
                // add.
                int countlinks = 0; int current_flag = 0;
                // The active item's runtime type name decides whether a node is selected. Only an
                // item whose concrete type is named ShapeNode passes.
                Type t1 = diagram1.ActiveItem.GetType();

                // Only shape nodes can receive a branch; any other active item drops to the
                // "Please Select the Node" message.
                if (t1.Name == "ShapeNode")
                {
                    ShapeNode Current_node = diagram1.ActiveItem as ShapeNode;
                    // This placeholder link is only replaced and added to the diagram in the
                    // later-branch case; the other paths leave it unused.
                    DiagramLink link = new DiagramLink(diagram1);

                    //Canvas initial state which contain only two node for basic event and root event and create branch second time
                    if (diagram1.Nodes.Count == 2)
                    {
                        // With only the root and basic-event nodes on the canvas, the next add is
                        // treated as a first branch. The flag field is cleared again once the two
                        // event nodes are drawn.
                        flag = 1;
                    }
                    DiagramLinkCollection alloutlinks = new DiagramLinkCollection();
                    alloutlinks = Current_node.GetAllOutgoingLinks();
                    foreach (DiagramLink p in alloutlinks)
                        countlinks++;

                    // A node that already has any outgoing link gets no second branch and reaches
                    // the "Already Contain a Branch" message instead.
                    if (countlinks == 0)
                    {
                        // The Tag is saved before it is overwritten with "50#50", so it can be put
                        // back if the dialog reports a cancel.
                        string original_tag = Current_node.Tag as string;
                        // First Branch you can draw two event nodes
                        if (flag == 1)
                        {
                            // A first branch hangs two "Impact" nodes directly off the selected
                            // node. The Yes and No links default to 50% each, matching the "50#50"
                            // Tag.
                            first_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                            first_node.ToolTip = ("Right Click on Node to Add Branch");
                            first_node.Text = "Impact";
                            first_node.TextColor = Color.LightGray;

                            second_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                            second_node.ToolTip = ("Right Click on Node to Add Branch");
                            second_node.Text = "Impact";
                            second_node.TextColor = Color.LightGray;

                            DiagramLink link1 = new DiagramLink(diagram1, Current_node, first_node);
                            link1.Text = "Yes (P: 50%)";
                            DiagramLink link2 = new DiagramLink(diagram1, Current_node, second_node);
                            link2.Text = "No (P: 50%)";
                            Current_node.Tag = "50#50";
                            Current_node.ToolTip = null;
                            diagram1.Links.Add(link1);
                            diagram1.Links.Add(link2);
                            diagram1.Nodes.Add(first_node);
                            diagram1.Nodes.Add(second_node);
                            flag = 0;
                        }
                            //N Branch you can draw only three nodes two node are event node and another one is satisfactory node
                        else
                        {
                            string previous_tag= string.Empty;
                            if (Current_node.Tag == null)
                            {
                                // A node without a Tag is given "-1#-1#-1". Its second field, -1,
                                // is not 0, so the branch is always allowed.
                                previous_tag = "-1#-1#-1";
                            }
                            else
                            {
                                previous_tag = Current_node.Tag.ToString();
                            }
                            string[] total_division = null;
                            char[] characters = { '#' };
                            total_division = previous_tag.Split(characters);

                            // Field 1 of the '#'-split Tag is the second branch percentage. For
                            // example, Tag "100#0" splits to ["100", "0"], field 1 parses to 0.0,
                            // and the add is refused.
                            if (Convert.ToDouble(total_division[1].ToString()) == 0.0)
                            {
                                current_flag = 1;
                            }
                            else
                            {
                                // A later branch inserts a yellow "Next Event" node after the
                                // selected node, joined by an unlabelled link with no arrowhead.
                                // From that node it adds Yes and No links at 50% to two new
                                // "Impact" nodes.
                                ShapeNode end_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                                end_node.ToolTip = ("Right Click on Node to Add Branch");
                                end_node.Text = "Impact";
                                end_node.TextColor = Color.LightGray;

                                ShapeNode second_end = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                                second_end.ToolTip = ("Right Click on Node to Add Branch");
                                second_end.Text = "Impact";
                                second_end.TextColor = Color.LightGray;
                              
                                ShapeNode middle_node = diagram1.Factory.CreateShapeNode(10, 20, 15, 10, MindFusion.Diagramming.Shapes.Rectangle);
                                middle_node.Brush = new MindFusion.Drawing.SolidBrush(Color.Yellow);

                                // Because this link has no text, the probability evaluation below
                                // skips it and counts only the labelled Yes/No links.
                                link = new DiagramLink(diagram1, Current_node, middle_node);
                                link.HeadShape = ArrowHead.None;
                                Current_node.Tag = ("50#50");
                                Current_node.ToolTip = null;
                                middle_node.Tag = "50#50";
                                middle_node.TextColor = Color.LightGray;

                                DiagramLink link1 = new DiagramLink(diagram1, middle_node, second_end);
                                link1.Text = "Yes (P: 50%)";
                                DiagramLink link2 = new DiagramLink(diagram1, middle_node, end_node);
                                link2.Text = "No (P: 50%)";
                                middle_node.Text = "Next Event";

                                diagram1.Links.Add(link);
                                diagram1.Links.Add(link1);
                                diagram1.Links.Add(link2);
                                diagram1.Nodes.Add(second_end);
                                diagram1.Nodes.Add(end_node);
                                diagram1.Nodes.Add(middle_node);
                                // treelayout_flag is set here only on the later-branch path; it is
                                // not read in these handlers.
                                treelayout_flag = 1;
                            }

                        }
                        // When the add was refused, no nodes were created and the probability
                        // dialog is not shown. The Settings check below still runs either way.
                        if (current_flag == 1)
                            MessageBox.Show("Probability of Previous Branch is 0\nYou cannot add the Branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        else
                        {
                            // chnage the parameter to draw the tree
                            DiagramLinkCollection allinks = diagram1.Links;
                            // Every link is drawn black and thin before the layout, which also
                            // clears any red path highlight left by an earlier evaluation.
                            foreach (DiagramLink al in allinks)
                            {
                                al.Pen.Color = Color.Black;
                                al.Pen.Width = 0.2f;
                                al.Brush = new MindFusion.Drawing.SolidBrush(Color.Black);
                            }
                            treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                            treeLayout1.KeepRootPosition = true;
                            treeLayout1.Type = TreeLayoutType.Cascading;
                            treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading;
                            // The cascading layout keeps the root where it is and lays the new
                            // nodes out to the right. The canvas is then resized around all items
                            // with a margin of 5.
                            treeLayout1.Arrange(diagram1);
                            diagram1.ResizeToFitItems(5f, true);

                            // call second form to enter the probability for each link
                            frmProbability frm_show = new frmProbability();
                            // frmProbability reads its input from static fields, so these must be
                            // set before ShowDialog opens it. mainflag = 1 marks the call as
                            // coming from an add.
                            frmProbability.current_node = Current_node;
                            frmProbability.previous_tag = (string)Current_node.Tag;
                            frmProbability.mainflag = 1;
                            frm_show.ShowDialog();
                        }
                        // After the dialog closes, Settings.Default.confrim tells the outcome.
                        // When it is false, the new branch is kept, re-laid out, and both branch
                        // buttons are disabled until another selection.
                        if (Settings.Default.confrim == false)
                        {
                            treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                            treeLayout1.KeepRootPosition = true;
                            treeLayout1.Type = TreeLayoutType.Cascading;
                            treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading;
                            treeLayout1.Arrange(diagram1);
                            Current_node.Selected = false;
                            btn_EditBranch.Enabled = false;
                            btn_Addbranch.Enabled = false;
                        }
                        else
                        {
                            // The setting is reset right away so the next add starts with it
                            // false.
                            Settings.Default.confrim = false;
                            // The node gets back the tag it had before the add, so a stored
                            // probability and id survive.
                            Current_node.Tag = original_tag;

                            Current_node.ToolTip = ("Right Click on Node to Add Branch");
                            // removing branches
                            foreach (DiagramLink link3 in Current_node.GetAllOutgoingLinks())
                            {
                                // Removal goes two levels deep: each child of the selected node,
                                // then each child of that child. This covers a later branch, whose
                                // middle node has its own two "Impact" nodes.
                                ShapeNode second_destination = link3.Destination as ShapeNode;
                                if (second_destination.GetAllOutgoingLinks().Count > 0)
                                {
                                    foreach (DiagramLink link4 in second_destination.GetAllOutgoingLinks())
                                    {
                                        ShapeNode third_destination = link4.Destination as ShapeNode;
                                        diagram1.Nodes.Remove(third_destination);
                                        diagram1.Links.Remove(link4);
                                    }

                                }
                                diagram1.Nodes.Remove(second_destination);
                                diagram1.Links.Remove(link3);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Already Contain a Branch,You Cannot Add Another Branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Current_node.Selected = false;
                    }

                }
                else
                {
                    MessageBox.Show("Please Select the Node.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.ToString());
            }
        }
        // Event method for Edit Branch Button action
        private void btn_EditBranch_Click(object sender, EventArgs e)
        {
            // No null check is made on ActiveItem here, unlike the evaluation handler; the type
            // test needs an item to be active.
            Type t1 = diagram1.ActiveItem.GetType();
            if (t1.Name == "ShapeNode")
            {
                ShapeNode current_node = diagram1.ActiveItem as ShapeNode;
                // A node with no Tag has never had a branch added or edited, so there are no
                // probabilities to change.
                if (current_node.Tag == null)
                    MessageBox.Show("Please add a branch.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                {
                    // A node with no incoming links is the tree's root; its own Tag is edited
                    // directly. On this path the tree is not re-laid out afterwards.
                    if (current_node.GetAllIncomingLinks().Count == 0)
                    {
                        frmProbability frm_show = new frmProbability();
                        frmProbability.previous_tag = (string)current_node.Tag;
                        frmProbability.current_node = current_node;
                        frmProbability.colorflag = 1;
                        diagram1.ActiveItem.Selected = false;
                        frm_show.ShowDialog();
                    }
                    else
                    {
                        // The loop keeps only the last outgoing link's destination. For a node
                        // that leads into a "Next Event" node, that destination is the middle
                        // node.
                        DiagramLinkCollection alloutlinks = current_node.GetAllOutgoingLinks();
                        ShapeNode dest_node = new ShapeNode();
                        foreach (DiagramLink p in alloutlinks)
                        {
                            dest_node = p.Destination as ShapeNode;
                        }
                        // A destination with exactly two outgoing links is a middle node holding
                        // Yes/No links, so its Tag is the one to edit. The selected node is passed
                        // along as previousnode_nextnode.
                        if (dest_node.GetAllOutgoingLinks().Count == 2)
                        {
                            frmProbability frm_show = new frmProbability();
                            frmProbability.previous_tag = (string)dest_node.Tag;
                            frmProbability.current_node = dest_node;
                            frmProbability.previousnode_nextnode = current_node;
                            frmProbability.colorflag = 1;
                            diagram1.ActiveItem.Selected = false;
                            frm_show.ShowDialog();
                        }
                        else
                        {
                            // Otherwise the selected node's own Tag is edited, and the origin of
                            // its last incoming link is passed as the neighbouring node.
                            DiagramLinkCollection allincomelinks = current_node.GetAllIncomingLinks();
                            ShapeNode origin_node = new ShapeNode();
                            foreach (DiagramLink p in allincomelinks)
                            {
                                origin_node = p.Origin as ShapeNode;
                            }
                            frmProbability frm_show = new frmProbability();
                            frmProbability.previous_tag = (string)current_node.Tag;
                            frmProbability.current_node = current_node;
                            frmProbability.previousnode_nextnode = origin_node;
                            frmProbability.colorflag = 1;
                            diagram1.ActiveItem.Selected = false;
                            frm_show.ShowDialog();
                        }
                        // The layout and resize run after the modal dialog closes, so they pick up
                        // any links or probabilities it changed.
                        treeLayout1.Direction = TreeLayoutDirections.LeftToRight;
                        treeLayout1.KeepRootPosition = true;
                        treeLayout1.Type = TreeLayoutType.Cascading;
                        treeLayout1.LinkStyle = TreeLayoutLinkType.Cascading;
                        treeLayout1.Arrange(diagram1);
                        diagram1.ResizeToFitItems(5f, true);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please Select the Node.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        // copy action that When you select the text of node and right click to click the copy button
        private void copyTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The text goes into the form's string field rather than the system clipboard.
            // copiednode is kept so paste can also copy its text colour.
            ShapeNode copynode = diagram1.ActiveItem as ShapeNode;
            copiednode = diagram1.ActiveItem as ShapeNode;
            clipboard = copynode.Text;
        }
        // paste action that when you press the right click mouse and select the paste button
        private void pasteTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShapeNode pastenode = diagram1.ActiveItem as ShapeNode;
            // Paste takes the stored text and the copied node's text colour; it relies on a copy
            // having run first so copiednode is set.
            pastenode.Text = clipboard;
            pastenode.TextColor = copiednode.TextColor;
        }
        //copy text
        private void copyTextToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same copy behaviour as the handler above, wired to a second menu item.
            ShapeNode copynode = diagram1.ActiveItem as ShapeNode;
            copiednode = diagram1.ActiveItem as ShapeNode;
            clipboard = copynode.Text;
        }
        //paste text
        private void pasteTextToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same paste behaviour as the handler above, wired to a second menu item.
            ShapeNode pastenode = diagram1.ActiveItem as ShapeNode;
            pastenode.Text = clipboard;
            pastenode.TextColor = copiednode.TextColor;
        }
        // evalulate the probability of the selected node
        private void btn_EvaluateprobabilityofSelectedNode_Click(object sender, EventArgs e)
        {
            if (diagram1.ActiveItem == null)
            {
                MessageBox.Show("Please Select One Node.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                int count = diagram1.Nodes.Count;
                // With two or fewer nodes there is no branch yet, so there are no labelled links
                // to evaluate.
                if (count > 2)
                {

                    // When opennewflag is set, the first node in the diagram's node collection
                    // becomes the start node for the path search.
                    if (opennewflag == true)
                    {
                        basic_node = (ShapeNode)diagram1.Nodes[0];
                    }

                    ShapeNode end_node = diagram1.ActiveItem as ShapeNode;
                    // list collects each labelled link's answer (such as "Yes "), with an empty
                    // string after each path. list1 collects the start node's text plus each
                    // labelled link's destination text. list2 holds the single rounded result.
                    ArrayList list = new ArrayList();
                    ArrayList list1 = new ArrayList();
                    ArrayList list2 = new ArrayList();
                    DiagramLinkCollection allinks = diagram1.Links;

                    foreach (DiagramLink al in allinks)
                    {
                        al.Pen.Color = Color.Black;
                        al.Pen.Width = 0.2f;
                        al.Brush = new MindFusion.Drawing.SolidBrush(Color.Black);
                    }

                    double final_output = 0;
                    PathFinder pf = new PathFinder(diagram1);
                    // PathFinder returns every path from the start node to the selected node.
                    // These paths are stored in the form's paths field.
                    paths = pf.FindAllPaths(basic_node, end_node);

                    foreach (Path path in paths)
                    {
                        // The start node's text is added once per path, so list1 repeats it at the
                        // start of each path.
                        list1.Add(basic_node.Text);

                        foreach (DiagramLink l in path.Links)
                        {

                            // Every link on a found path is highlighted red and wider, including
                            // the unlabelled links into middle nodes.
                            l.Pen.Color = Color.Red;
                            l.Pen.Width = 0.7f;
                            l.Brush = new MindFusion.Drawing.SolidBrush(Color.Tomato);

                            // Unlabelled links, such as the one into a "Next Event" node, carry no
                            // probability and are skipped.
                            if (l.Text != "")
                            {
                                ShapeNode dest = l.Destination as ShapeNode;
                                list1.Add(dest.Text);
                                string linktext = l.Text;
                                String[] words = null;
                                String[] words1 = null;
                                char[] ch = { ':' };
                                char[] ch1 = { '(' };
                                // For "Yes (P: 50%)", splitting on ':' gives " 50%" and then
                                // splitting on '%' gives " 50", which parses to 50. Splitting on
                                // '(' gives "Yes ", the answer text stored in list.
                                words = linktext.Split(ch);
                                words1 = linktext.Split(ch1);
                                String temp = words[1];
                                String[] words2 = null;
                                char[] ch2 = { '%' };
                                words2 = temp.Split(ch2);
                                String each_link = words2[0];

                                string temp1 = words1[0].ToString();

                                list.Add(temp1);
                                // Each probability is added as a natural log, so the exponential
                                // below turns the sum into a product. For example, 50% and 40%
                                // give ln 0.5 + ln 0.4 = ln 0.2.
                                double j = Convert.ToDouble(each_link);
                                j = j / 100;
                                j = Math.Log(j);
                                final_output = final_output + j;

                            }
                        }
                        list.Add("");
                    }
                    // The log sum spans every labelled link on every found path, so the result is
                    // the product of all of them, given as a percentage to two decimals. For
                    // example, exp(ln 0.2) × 100 = 20.00.
                    final_output = Math.Exp(final_output);
                    final_output = final_output * 100;
                    final_output = Math.Round(final_output, 2);

                    list2.Add(final_output);

                    // The window title is split on '-'. Part 1, the text after the first '-', is
                    // passed to the result form as a name whenever the title is not exactly "Event
                    // Tree Analysis".
                    String s = this.Text;
                    String[] split_string = null;
                    char[] ch_split = { '-' };
                    split_string = s.Split(ch_split);
                    if (this.Text == "Event Tree Analysis")
                    {
                        // With the default title the name passed is "Unknown", and the form's Tag
                        // is copied only when it is set.
                        frmProbabilityofSelectedNode frm = new frmProbabilityofSelectedNode(list, list1, list2, "Unknown",IscloudLogin);
                        frm.diagram = diagram1;
                        if(this.Tag != null)
                        frm.Tag = this.Tag.ToString();

                        frm.ShowDialog();

                    }
                    else
                    {
                        frmProbabilityofSelectedNode frm = new frmProbabilityofSelectedNode(list, list1, list2, split_string[1].ToString(),IscloudLogin);
                        frm.diagram = diagram1;
                        frm.Tag = this.Tag.ToString();
                        frm.ShowDialog();
                    }

                    // Once the result dialog closes, all links go back to black so the path
                    // highlight does not persist.
                    DiagramLinkCollection allinks1 = diagram1.Links;

                    foreach (DiagramLink al in allinks1)
                    {
                        al.Pen.Color = Color.Black;
                        al.Pen.Width = 0.0f;
                        al.Brush = new MindFusion.Drawing.SolidBrush(Color.Black);
                    }

                    // list2 is not cleared here; all three lists are local and are rebuilt on the
                    // next evaluation anyway.
                    list1.Clear();
                    list.Clear();
                }
                else
                {
                    MessageBox.Show("Can't Evaluate Probability.\n     Please add Events.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
    }
}

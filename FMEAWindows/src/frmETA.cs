/*
 * Hosts an event tree editor built on a MindFusion diagram. On load it seeds a two-node tree; when
 * a saved tree is being opened, it loads the stored diagram from an Access or SQL Server store,
 * uses the owner and privilege to decide whether editing is allowed, and inserts an edit lock
 * unless a lock or a privilege rule forces read-only mode. The diagram event handlers keep the
 * tree shape fixed: nodes can't be dragged, and links can't be reshaped or deleted. The add, edit
 * and delete buttons and the context menus are enabled from each clicked node's incoming and
 * outgoing link counts. In-place text editing clears the grey placeholder labels on entry and
 * restores them on exit when the text is left empty, and the modify, delete and text handlers
 * re-run a left-to-right cascading layout.
 */
#region Using directives

using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using MindFusion.Diagramming;
using System.Collections;
using System.Data.OleDb;
using AccessModule;
using System.Data.SqlClient;
using SqlModule;
using FMEAWindows.Properties;

#endregion
namespace FMEAWindows
{
    /// <summary>
    /// frmETA is used to model and illustrate a diagram. 
    /// Developers can add nodes, edit the default text and move nodes around. 
    /// The diagrams can also be saved and opened later. 
    /// </summary>
    public partial class frmETA : Form
    {
        public ShapeNode first_node;
        public ShapeNode second_node;
        public float last_node_y = 0;
        public float last_node = 0;
        public ShapeNode attachnode;
        public ShapeNode basic_node;
        public ShapeNode next_node;
        public ShapeNode copiednode;
        public int flag = 0;
        public int treelayout_flag = 0;
        public static int creator;
         public static int priviledge;
        public string previoustext_beforeinplaceedit = "";
        public MindFusion.Diagramming.PathCollection paths ;
        public string clipboard = "";
        public string message = "";
        /// <summary>
        /// Set true on load only when the lock table already holds a row whose ToolID matches this
        /// tree's ID, which also opens the tree read-only.
        /// </summary>
        public bool lockedETA= false;   
        public Stimulsoft.Report.StiReport report;
        /// <summary>
        /// Access data layer; the constructor picks the cloud variant of AccessDB when IscloudLogin
        /// is true.
        /// </summary>
        AccessDB con;
        public Queue allnodes = new Queue();
        public Queue alllinks = new Queue();
        /// <summary>
        /// True once a stored tree has been loaded; tells the in-place edit handler that basic_node
        /// must be looked up again in the loaded diagram.
        /// </summary>
        public bool opennewflag = false;
        public bool flags = false;
        public bool flagsaveandclose = false;
        /// <summary>
        /// Set on load when the tree opens read-only, either for lack of privilege or because a
        /// lock exists; while true, the lock insertion step is skipped.
        /// </summary>
        public bool flagclosed = false;
        public bool IscloudLogin=false;

        public bool changeFlag = false;

        /// <summary>
        /// SQL Server data layer, used instead of con when Settings.Database is "SqlDB".
        /// </summary>
        SqlDBModule sqlcon = new SqlDBModule();

        private MindFusion.Diagramming.WinForms.DiagramView diagramView1;
        private Diagram diagram1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem addBranchToolStripMenuItem;
        private MindFusion.Diagramming.Layout.TreeLayout treeLayout1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem editBranchToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_EditBranch;
        private System.Windows.Forms.Button btn_Addbranch;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btn_Preview;
        private System.Windows.Forms.Button btn_EvaluateprobabilityofSelectedNode;
        private System.Windows.Forms.Button btn_EvaluateProbabilityofAllEndEvents;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_deleteBranch;
        private System.Windows.Forms.ToolStripMenuItem deleteBranchToolStripMenuItem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_ResettheTree;
        public System.Windows.Forms.Button btn_SaveETA;
        private System.Windows.Forms.ToolStripMenuItem copyTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyTextToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pasteTextToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Button btn_SaveandClose;
        private System.Windows.Forms.Button btn_Closewithoutsaving;
        private System.Windows.Forms.Button btn_report;
        private System.Windows.Forms.ComboBox cb_Priviledge;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Button btn_SaveAs;
        private System.Windows.Forms.Button btn_ExportToExcel;
        private System.ComponentModel.IContainer components = null;

        public frmETA(bool IsCloud)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            // Stored before con is built so the field reflects the login mode; the two branches
            // cover both bool values, so con is always assigned.
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessDB();
            else if (IscloudLogin)
                con = new AccessDB(IscloudLogin);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Seed tree: a root whose min and max constraints are equal, pinning it to 18 by 13,
            // plus one yellow child. The yellow brush is what the in-place edit handler later uses
            // to tell a "Next Event" node from an "Impact" node.
            basic_node = diagram1.Factory.CreateShapeNode(5, 55, 15, 10);
            basic_node.Shape = MindFusion.Diagramming.Shapes.Rectangle;
            basic_node.Constraints.MaxHeight = 13;
            basic_node.Constraints.MaxWidth = 18;
            basic_node.Constraints.MinHeight = 13;
            basic_node.Constraints.MinWidth = 18;
            basic_node.Text = "Basic Event";
            basic_node.TextColor = Color.LightGray;

            next_node = diagram1.Factory.CreateShapeNode(15, 70, 15, 10);
            next_node.Shape = MindFusion.Diagramming.Shapes.Rectangle;
            next_node.Text = "Next Event";
            next_node.TextColor = Color.LightGray;
            next_node.Brush = new MindFusion.Drawing.SolidBrush(Color.Yellow);

            // Links carry no arrowhead; direction is conveyed by the left-to-right layout.
            DiagramLink link1 = new DiagramLink(diagram1, basic_node, next_node);
            link1.HeadShape = MindFusion.Diagramming.ArrowHead.None;
           
            diagram1.Nodes.Add(basic_node);
            diagram1.Nodes.Add(next_node);
            diagram1.Links.Add(link1);

            // Left-to-right cascading layout with the root kept where it is; the handlers below
            // repeat these same four settings before each Arrange.
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.LeftToRight;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);

            // For Opening ETA
            if (Properties.Settings.Default.cnt == 1)
            {
                // A cnt of 1 marks that this form should open a saved tree; it is reset at once so
                // the next form starts as a new tree.
                opennewflag = true;
                Properties.Settings.Default.cnt = 0;
                // The type code 2 is passed to the lookups by name and to every lock call in this
                // block; i becomes the stored ID of the tree named ETAName and is used to match
                // and insert lock rows.
                int x = 2;
                int i = 0;

                if (Properties.Settings.Default.Database == "AccessDB")
                    i = con.getFEBID(ReplaceSingleQuotes_Underscore(ETAName), x);
                else if (Properties.Settings.Default.Database == "SqlDB")
                    i = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(ETAName), x);

                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Each row read loads the stored diagram in place of the seed nodes built
                    // above and sets the privilege combo from the saved index; if several rows
                    // come back, the last one wins.
                    OleDbDataReader dr = con.Read_FEBData(ReplaceSingleQuotes_Underscore(ETAName), x);
                    while (dr.Read())
                    {
                        diagram1.LoadFromString(dr["Data"].ToString());
                        diagram1.ResizeToFitItems(6, true);
                        cb_Priviledge.SelectedIndex= Convert.ToInt32(dr["Priviledge"].ToString());
                    }
                    con.CloseConnection();

               
                    // Looks the tree up again, by the name found for the form's Tag ID, to read
                    // its owner and privilege.
                    OleDbDataReader datareader = con.Read_FEBData(con.getFEBName(Convert.ToInt32(this.Tag)), 2); 
                    if (datareader.Read())
                    {
                        int priv = -1;
                        int ownerid = 0;
                        priv = (Convert.ToInt32(datareader["Priviledge"].ToString()));
                        ownerid = Convert.ToInt32(datareader["UserID"].ToString());

                        // Non-owners can never change the privilege. With privilege index 0 they
                        // also get a read-only title, a notice and flagclosed, which skips the
                        // lock step below. Only the owner gets the combo enabled.
                        if (ownerid != Settings.Default.UserID)
                        {
                            if (cb_Priviledge.SelectedIndex == 0)
                            {
                                cb_Priviledge.Enabled = false;
                                this.Text = "Event Tree Analysis - " + ReplaceUnderscore_SingleQuotes(con.getFEBName(Convert.ToInt32(this.Tag))) + "  [Read-Only].";
                                MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(con.getFEBName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "Event Tree Analysis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                flagclosed = true;
                            }
                            else
                            {
                                cb_Priviledge.Enabled = false;
                                this.Text = "Event Tree Analysis - " + ReplaceUnderscore_SingleQuotes(con.getFEBName(Convert.ToInt32(this.Tag)));
                            }
                        }
                        else
                        {
                            cb_Priviledge.Enabled = true;
                            this.Text = "Event Tree Analysis - " + ReplaceUnderscore_SingleQuotes(con.getFEBName(Convert.ToInt32(this.Tag)));
                        }
                    }

                    int x1 = 2;
                    if (flagclosed == false)
                    {
                        // Two readers over the same lock query: dr1 only tests whether any lock
                        // row exists, while dr2 walks the rows. With no rows at all, a lock for
                        // tree i is inserted directly in the else branch.
                        OleDbDataReader dr1 = con.Read_Alllock(x1, i);
                        OleDbDataReader dr2 = con.Read_Alllock(x1, i);
                        if (dr1.Read())
                        {
                            int flag1 = 0;
                            while (dr2.Read())
                            {
                                int ToolID1 = Convert.ToInt32(dr2["ToolID"].ToString());
                                DateTime temp2 = Convert.ToDateTime(dr2["ToolDateTime"].ToString());
                                int User = Convert.ToInt32(dr2["ToolUserID"].ToString());
                                string tempo = ReplaceUnderscore_SingleQuotes(con.readDisplayName(User));

                                // A row whose ToolID equals i means the tree is already locked:
                                // the form opens read-only, keeps the holder's name and lock time
                                // in message, and stops scanning.
                                if (ToolID1 == i)
                                {
                                    flagclosed = true;
                                    lockedETA = true;
                                    MessageBox.Show("This Event Tree Analysis '" + ReplaceUnderscore_SingleQuotes(con.getFEBName(i)) + "' is being edited by '" + tempo.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    message = "Read only - Event Tree Analysis  being edited by " + tempo.ToString() + " Since " + temp2.ToShortDateString() + " " + temp2.ToShortTimeString() + ".";
                                    flag1 = 0;
                                    break;
                                }
                                if (ToolID1 != i)
                                {
                                    flag1 = 1;
                                }
                            }
                            // flag1 is cleared by a match, so a lock for this tree read after
                            // rows for other trees never inserts a second lock.
                            if (flag1 == 1)
                            {
                                // The lock row records the tree ID, type code 2, the current user
                                // ID, the local time as text and the Windows user name.
                                DateTime Today = DateTime.Now;
                                string systemName = System.Environment.UserName;
                                OleDbCommand cmd = con.InsertLockentry(i, x1, Settings.Default.UserID, Today.ToString(), systemName);
                                cmd.ExecuteNonQuery();
                            }

                        }
                        else
                        {
                            DateTime Today = DateTime.Now;
                            string systemName = System.Environment.UserName;
                            OleDbCommand cmd = con.InsertLockentry(i, x1, Settings.Default.UserID, Today.ToString(), systemName);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    con.CloseConnection();


                }


                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // Same flow as the Access branch, but readers are loaded into DataTables so
                    // each can be closed before the next query, and lock presence is tested by row
                    // count rather than with a second reader.
                    SqlDataReader dr = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(ETAName), x);
                    while (dr.Read())
                    {
                        diagram1.LoadFromString(dr["Data"].ToString());
                        diagram1.ResizeToFitItems(6, true);
                        cb_Priviledge.SelectedIndex = Convert.ToInt32(dr["Priviledge"].ToString());
                    }
                    dr.Close();

                    sqlcon.CloseConnection();

                    // The owner lookup goes through the form's Tag ID, as in the Access branch,
                    // and the rows are buffered so the reader can be closed afterwards.
                    SqlDataReader SwiftUserOwner = sqlcon.Read_FEBData(sqlcon.getFEBName(Convert.ToInt32(this.Tag)), 2);
                    DataTable dtSwiftUserOwner = new DataTable();
                    dtSwiftUserOwner.Load(SwiftUserOwner);

                    // Each owner row applies the same owner and privilege rules as the Access
                    // branch; the last row decides the title and combo state.
                    foreach (DataRow row in dtSwiftUserOwner.Rows)
                    {
                        int priv = -1;       
                        int ownerid = 0;
                        priv = (Convert.ToInt32(row["Priviledge"].ToString()));
                        ownerid = Convert.ToInt32(row["UserID"].ToString());

                        if (ownerid != Settings.Default.UserID)
                        {
                            if (cb_Priviledge.SelectedIndex == 0)
                            {
                                cb_Priviledge.Enabled = false;
                                this.Text = "Event Tree Analysis - " + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(Convert.ToInt32(this.Tag))) + "  [Read-Only].";
                                MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "Event Tree Analysis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                flagclosed = true;
                            }
                            else
                            {
                                cb_Priviledge.Enabled = false;
                                this.Text = "Event Tree Analysis - " + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(Convert.ToInt32(this.Tag)));
                            }
                        }
                        else
                        {
                            cb_Priviledge.Enabled = true;
                            this.Text = "Event Tree Analysis - " + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(Convert.ToInt32(this.Tag)));
                        }
                    }
                    SwiftUserOwner.Close();


                    int x1 = 2;
                    if (flagclosed == false)
                    {
                        SqlDataReader rdrSwiftTool = sqlcon.Read_Alllock(x1, i);
                        DataTable dtSwiftTool = new DataTable();
                        dtSwiftTool.Load(rdrSwiftTool);
                        if (dtSwiftTool.Rows.Count > 0)
                        {
                            int flag1 = 0;
                            // Same scan as the Access branch: a matching ToolID forces read-only
                            // mode and breaks; otherwise flag1 stays 1 and a lock is inserted
                            // after the loop.
                            foreach (DataRow row in dtSwiftTool.Rows)
                            {
                                int ToolID1 = Convert.ToInt32(row["ToolID"].ToString());
                                DateTime temp2 = Convert.ToDateTime(row["ToolDateTime"].ToString());
                                int User = Convert.ToInt32(row["ToolUserID"].ToString());
                                string tempo = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(User));

                                if (ToolID1 == i)
                                {
                                    flagclosed = true;
                                    lockedETA = true;
                                    MessageBox.Show("This Event Tree Analysis '" + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(i)) + "' is being edited by '" + tempo.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    message = "Read only - Event Tree Analysis  being edited by " + tempo.ToString() + " Since " + temp2.ToShortDateString() + " " + temp2.ToShortTimeString() + ".";
                                    flag1 = 0;
                                    break;
                                }
                                if (ToolID1 != i)
                                {
                                    flag1 = 1;
                                }
                            }
                            if (flag1 == 1)
                            {
                                DateTime Today = DateTime.Now;
                                string systemName = System.Environment.UserName;
                                // The connection is closed right after the insert, and again after
                                // the whole block.
                                SqlCommand cmdToolLock = sqlcon.InsertLockentry(i, x1, Settings.Default.UserID, Today.ToString(), systemName);
                                cmdToolLock.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }

                        }
                        else
                        {
                            DateTime Today = DateTime.Now;
                            string systemName = System.Environment.UserName;
                            SqlCommand cmdToolLock = sqlcon.InsertLockentry(i, x1, Settings.Default.UserID, Today.ToString(), systemName);
                            cmdToolLock.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                    }
                    sqlcon.CloseConnection();
                }


            }
            // Reset again so cnt is also cleared on the new-tree path.
            Properties.Settings.Default.cnt = 0;

            // In demo mode the tree stays editable, but all three save buttons are disabled.
            if (Properties.Settings.Default.DemoMode)
            {
                btn_SaveETA.Enabled = false;
                btn_SaveAs.Enabled = false;
                btn_SaveandClose.Enabled = false;
            }

            // Switches the UI thread to en-US formatting for later conversions; values formatted
            // earlier in this method, such as the lock time text, used the culture in effect
            // before this line.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        }

        /// <summary>
        /// A click on empty canvas targets no node, so node selection is cleared and the add, edit
        /// and delete buttons are disabled; link selection is left as it is.
        /// </summary>
        private void diagram1_Clicked(object sender, DiagramEventArgs e)
        {
            foreach (DiagramNode node in diagram1.Nodes)
            {
                node.Selected = false;
            }
            btn_Addbranch.Enabled = false;
            btn_EditBranch.Enabled = false;
            btn_deleteBranch.Enabled = false;
        }

        private void diagram1_NodeClicked(object sender, NodeEventArgs e)
        {
            // Re-enables in-place editing, which a link click turns off, then clears all node and
            // link selection before choosing actions from the node's link counts.
            diagramView1.AllowInplaceEdit = true;
            foreach (DiagramNode node in diagram1.Nodes)
            {
                node.Selected = false;
            }
            foreach (DiagramLink link in diagram1.Links)
            {
                link.Selected = false;
            }
            // Left-click rules by link counts: a root (no incoming) allows delete only; a branch
            // point (1 in, 2 out) allows edit and delete; a pass-through (1 in, 1 out) allows
            // nothing; a leaf (1 in, 0 out) allows add only. Any other shape leaves the buttons as
            // they were.
            if (e.MouseButton == MouseButtons.Left)
            {
                if (e.Node.GetAllIncomingLinks().Count == 0)
                {
                    btn_EditBranch.Enabled = false;
                    btn_Addbranch.Enabled = false;
                    btn_deleteBranch.Enabled = true;
                }
                if (e.Node.GetAllIncomingLinks().Count == 1 && e.Node.GetAllOutgoingLinks().Count == 2)
                {
                    btn_EditBranch.Enabled = true;
                    btn_Addbranch.Enabled = false;
                    btn_deleteBranch.Enabled = true;
                }
                if (e.Node.GetAllOutgoingLinks().Count == 1 && e.Node.GetAllIncomingLinks().Count == 1)
                {
                    btn_Addbranch.Enabled = false;
                    btn_EditBranch.Enabled = false;
                    btn_deleteBranch.Enabled = false;
                }
                if (e.Node.GetAllIncomingLinks().Count == 1 && e.Node.GetAllOutgoingLinks().Count == 0)
                {
                    btn_deleteBranch.Enabled = false;
                    btn_Addbranch.Enabled = true;
                    btn_EditBranch.Enabled = false;
                }



            }
            // Right-click picks a menu by shape: any leaf gets contextMenuStrip1 with add enabled;
            // a branch point, root or inner, gets contextMenuStrip2; a pass-through gets
            // contextMenuStrip1 with add disabled.
            if (e.MouseButton == MouseButtons.Right)
            {
                // This local flag hides the field of the same name; it only records whether a menu
                // was shown, so the buttons can be disabled when none was.
                int flag = 0;
                if (e.Node.GetAllOutgoingLinks().Count == 0)
                {
                    e.Node.Selected = true;

                    // The mouse position arrives in document units and is converted to view client
                    // pixels so the menu appears under the cursor.
                    Point Location = diagramView1.DocToClient(e.MousePosition);

                    addBranchToolStripMenuItem.Enabled = true;

                    contextMenuStrip1.Show(diagramView1, Location);
                    flag = 1;
                }

                if (e.Node.GetAllIncomingLinks().Count == 0 && e.Node.GetAllOutgoingLinks().Count == 2)
                {
                    e.Node.Selected = true;

                    Point Location = diagramView1.DocToClient(e.MousePosition);

                    contextMenuStrip2.Show(diagramView1, Location);
                    flag = 1;
                }
                if (e.Node.GetAllOutgoingLinks().Count == 2 && e.Node.GetAllIncomingLinks().Count == 1)
                {
                    e.Node.Selected = true;

                    Point Location = diagramView1.DocToClient(e.MousePosition);

                    contextMenuStrip2.Show(diagramView1, Location);
                    flag = 1;
                }
                if (e.Node.GetAllIncomingLinks().Count == 1 && e.Node.GetAllOutgoingLinks().Count == 1)
                {
                    e.Node.Selected = true;

                    Point Location = diagramView1.DocToClient(e.MousePosition);

                    contextMenuStrip1.Show(diagramView1, Location);
                    // The add item is disabled after Show, so the pass-through menu opens with add
                    // unavailable, while the leaf case above enables it before showing.
                    addBranchToolStripMenuItem.Enabled = false;
                    flag = 1;
                }
                if (flag == 0)
                {
                    btn_deleteBranch.Enabled = false;
                    btn_Addbranch.Enabled = false;
                    btn_EditBranch.Enabled = false;
                }

            }
            else
                e.Node.Selected = true;

        }

        /// <summary>
        /// After a node change, the tree is laid out again and the canvas is resized to fit with a
        /// margin of 5; KeepGroupLayout is set after Arrange, so it applies from the next
        /// arrangement on.
        /// </summary>
        private void diagram1_NodeModified(object sender, NodeEventArgs e)
        {
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.LeftToRight;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);
            treeLayout1.KeepGroupLayout = true;
            diagram1.ResizeToFitItems(5, true);
        }

        private void diagram1_NodeModifying(object sender, NodeValidationEventArgs e)
        {
            // Cancelling every interactive node modification stops users from dragging or resizing
            // nodes, so node positions come only from the tree layout.
            e.Cancel = true;

        }

        private void diagram1_NodeTextEdited(object sender, EditNodeTextEventArgs e)
        {
            ShapeNode EditNode;
            EditNode = e.Node as ShapeNode;
            // Remembers the node's top-left corner with the default 15 by 10 size. Text height is
            // then fitted at the current width, and a result under 10 high, such as a short
            // one-word label, snaps back to that default box.
            RectangleF rect= new RectangleF(EditNode.Bounds.Left, EditNode.Bounds.Top, 15, 10);
            EditNode.ResizeToFitText(MindFusion.Diagramming.FitSize.KeepWidth);
            if (EditNode.Bounds.Height < 10)
                EditNode.Bounds = rect;
            // The canvas is resized before the relayout, so it fits the node sizes produced by the
            // text fit.
            diagram1.ResizeToFitItems(5, true);
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.LeftToRight;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);
            treeLayout1.KeepGroupLayout = true;

        }

        private void diagram1_NodeDeleted(object sender, NodeEventArgs e)
        {
            // Re-arranges the remaining tree after a deletion; here KeepGroupLayout is set before
            // Arrange, unlike the modify and text handlers.
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.LeftToRight;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.KeepGroupLayout = true;
            treeLayout1.Arrange(diagram1);
        }

        private void diagramView1_LeaveInplaceEditMode(object sender, MindFusion.Diagramming.WinForms.InPlaceEditEventArgs e)
        {
            ShapeNode node1 = new ShapeNode();
            node1 = e.Node as ShapeNode;

            
            
            // Leaving the editor with an empty box restores a grey placeholder by role: the root
            // gets "Basic Event", a yellow node "Next Event" and any other node "Impact".
            // Non-empty text turns black to mark real content.
            if (e.EditControl.Text == "")
            {
                // After a file has been opened, the first node in the collection is the root.
                if (opennewflag == true)
                    basic_node = (ShapeNode)diagram1.Nodes[0];

                // basic_node is compared by reference, which is why it is first refreshed from
                // Nodes[0] when a stored tree has replaced the seed nodes.
                if (node1 == basic_node)
                {
                    e.EditControl.Text = "Basic Event";
                    node1.TextColor = Color.LightGray;
                }
                else
                {
                    MindFusion.Drawing.SolidBrush color = (MindFusion.Drawing.SolidBrush) node1.Brush;
                    // The role is read from the brush's colour name, so a "Next Event" node must
                    // keep its solid yellow brush for its placeholder to come back correctly.
                    if (color.Color.Name == "Yellow")
                    {
                        e.EditControl.Text = "Next Event";
                        node1.TextColor = Color.LightGray;
                    }
                    else
                    {
                        e.EditControl.Text = "Impact";
                        node1.TextColor = Color.LightGray;
                    }
                }
            }
            else
            {
                node1.TextColor = Color.Black;
            }

            // The layout is re-run because restoring or changing the text may have changed the
            // node's size.
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.LeftToRight;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);
        }

        /// <summary>
        /// Starts editing the node and clears a placeholder label from the edit box, so the user
        /// starts from empty; the leave handler puts it back if nothing is typed.
        /// </summary>
        private void diagramView1_EnterInplaceEditMode(object sender, MindFusion.Diagramming.WinForms.InPlaceEditEventArgs e)
        {
            ShapeNode node1= new ShapeNode();
            node1 = e.Node as ShapeNode;
            diagramView1.BeginEdit(node1);

            if (node1.Text == "Basic Event" || node1.Text == "Next Event" ||
                node1.Text == "Impact")
            {
                e.EditControl.Text = "";
            }

            ShapeNode node;
            node = diagram1.ActiveItem as ShapeNode;
            // The edit box is hidden when the node being edited isn't the diagram's active item.
            if (e.Node != node)
            {
                e.EditControl.Visible = false;
            }
        }

        private void diagram1_LinkClicked(object sender, LinkEventArgs e)
        {
            // Turning in-place editing off keeps a link click from opening a text editor; a node
            // click turns it back on. Only the clicked link stays selected.
            diagramView1.AllowInplaceEdit = false;
            foreach (DiagramLink link in diagram1.Links)
            {
                link.Selected = false;
            }
            foreach (DiagramNode node in diagram1.Nodes)
            {
                node.Selected = false;
            }
            e.Link.Selected = true;
        }

        private void diagram1_LinkModifying(object sender, LinkValidationEventArgs e)
        {
            // Cancelled so users can't reshape links by dragging their points.
            e.Cancel = true;
        }

        private void diagram1_LinkDeleting(object sender, LinkValidationEventArgs e)
        {
            // Cancelled so users can't delete links directly, which keeps each branch connected to
            // its parent.
            e.Cancel=true;
        }


    }

}

using System.Drawing;
using System.Windows.Forms;

namespace FMEAWindows
{
    partial class frmETA
    {
        /// <summary>Name of the stored tree to open (set by the opener before Show).</summary>
        public static string ETAName = "";
        /// <summary>Text picked in the impact event library.</summary>
        public static string nodetext = "";
        /// <summary>Name given in the caption dialog when the tree is saved.</summary>
        public static string Diagramname = "";
        public static Ini.IniFile ini = new Ini.IniFile(System.AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
        private Button btn_library;
        private ToolStripMenuItem copyBranchToolStripMenuItem;
        private ToolStripMenuItem pasteBranchToolStripMenuItem;

        private static Button Btn(string name, string text, int y, System.EventHandler click)
        {
            Button b = new Button { Name = name, Text = text, Location = new Point(6, y), Size = new Size(150, 23), BackColor = SystemColors.Menu };
            b.Click += click;
            return b;
        }

        private static ToolStripMenuItem Item(string name, string text, System.EventHandler click)
        {
            ToolStripMenuItem i = new ToolStripMenuItem(text) { Name = name };
            i.Click += click;
            return i;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // contextMenuStrip1: leaf and pass-through nodes
            // 
            this.addBranchToolStripMenuItem = Item("addBranchToolStripMenuItem", "Add Branch", this.addBranchToolStripMenuItem_Click);
            this.copyTextToolStripMenuItem = Item("copyTextToolStripMenuItem", "Copy Text", this.copyTextToolStripMenuItem_Click);
            this.pasteTextToolStripMenuItem = Item("pasteTextToolStripMenuItem", "Paste Text", this.pasteTextToolStripMenuItem_Click);
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.pasteBranchToolStripMenuItem = Item("pasteBranchToolStripMenuItem", "Paste Branch", this.pasteBranchToolStripMenuItem_Click);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components) { Name = "contextMenuStrip1" };
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.addBranchToolStripMenuItem, this.toolStripSeparator1, this.copyTextToolStripMenuItem,
                this.pasteTextToolStripMenuItem, this.pasteBranchToolStripMenuItem });
            // 
            // contextMenuStrip2: nodes that branch
            // 
            this.editBranchToolStripMenuItem = Item("editBranchToolStripMenuItem", "Edit Branch", this.editBranchToolStripMenuItem_Click);
            this.deleteBranchToolStripMenuItem = Item("deleteBranchToolStripMenuItem", "Delete Branch", this.deleteBranchToolStripMenuItem_Click);
            this.copyTextToolStripMenuItem1 = Item("copyTextToolStripMenuItem1", "Copy Text", this.copyTextToolStripMenuItem1_Click);
            this.pasteTextToolStripMenuItem1 = Item("pasteTextToolStripMenuItem1", "Paste Text", this.pasteTextToolStripMenuItem1_Click);
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.copyBranchToolStripMenuItem = Item("copyBranchToolStripMenuItem", "Copy Branch", this.copyBranchToolStripMenuItem_Click);
            this.contextMenuStrip2 = new ContextMenuStrip(this.components) { Name = "contextMenuStrip2" };
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] { this.editBranchToolStripMenuItem, this.deleteBranchToolStripMenuItem, this.toolStripSeparator2,
                this.copyTextToolStripMenuItem1, this.pasteTextToolStripMenuItem1, this.copyBranchToolStripMenuItem });
            // 
            // groupBox1: building the tree
            // 
            this.btn_Addbranch = Btn("btn_Addbranch", "Add Branch", 18, this.btn_Addbranch_Click);
            this.btn_EditBranch = Btn("btn_EditBranch", "Edit Branch", 43, this.btn_EditBranch_Click);
            this.btn_deleteBranch = Btn("btn_deleteBranch", "Delete Branch", 68, this.btn_deleteBranch_Click);
            this.btn_ResettheTree = Btn("btn_ResettheTree", "Reset the Tree", 93, this.btn_ResettheTree_Click);
            this.btn_library = Btn("btn_library", "Impact Library", 118, this.btn_library_Click);
            this.groupBox1 = new GroupBox { Name = "groupBox1", Text = "Build", Location = new Point(6, 3), Size = new Size(162, 148) };
            this.groupBox1.Controls.AddRange(new Control[] { this.btn_Addbranch, this.btn_EditBranch, this.btn_deleteBranch, this.btn_ResettheTree, this.btn_library });
            // 
            // groupBox2: probabilities, report and saving
            // 
            this.btn_EvaluateprobabilityofSelectedNode = Btn("btn_EvaluateprobabilityofSelectedNode", "Probability of Node", 18, this.btn_EvaluateprobabilityofSelectedNode_Click);
            this.btn_EvaluateProbabilityofAllEndEvents = Btn("btn_EvaluateProbabilityofAllEndEvents", "Probability of End Events", 43, this.btn_EvaluateProbabilityofAllEndEvents_Click);
            this.btn_Preview = Btn("btn_Preview", "Preview", 68, this.btn_Preview_Click);
            this.btn_report = Btn("btn_report", "&Report", 93, this.btn_report_Click);
            this.btn_ExportToExcel = Btn("btn_ExportToExcel", "Export to PDF", 118, this.btn_ExportToExcel_Click);
            this.btn_SaveETA = Btn("btn_SaveETA", "Save", 143, this.btn_SaveETA_Click);
            this.btn_SaveAs = Btn("btn_SaveAs", "Save As", 168, this.btn_SaveAs_Click);
            this.btn_SaveandClose = Btn("btn_SaveandClose", "&Save && Close", 193, this.btn_SaveandClose_Click);
            this.btn_Closewithoutsaving = Btn("btn_Closewithoutsaving", "Close without Saving", 218, this.btn_Closewithoutsaving_Click);
            this.label2 = new Label { Name = "label2", Text = "Privilege :", Location = new Point(6, 248), AutoSize = true };
            this.cb_Priviledge = new ComboBox { Name = "cb_Priviledge", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(6, 265), Width = 150 };
            this.cb_Priviledge.Items.AddRange(new object[] { "Owner can edit", "All can edit" });
            this.groupBox2 = new GroupBox { Name = "groupBox2", Text = "Tools", Location = new Point(6, 155), Size = new Size(162, 295) };
            this.groupBox2.Controls.AddRange(new Control[] { this.btn_EvaluateprobabilityofSelectedNode, this.btn_EvaluateProbabilityofAllEndEvents, this.btn_Preview,
                this.btn_report, this.btn_ExportToExcel, this.btn_SaveETA, this.btn_SaveAs, this.btn_SaveandClose, this.btn_Closewithoutsaving, this.label2, this.cb_Priviledge });
            this.label1 = new Label { Name = "label1", Location = new Point(6, 455), AutoSize = true, Visible = false };
            this.panel2 = new Panel { Name = "panel2", Dock = DockStyle.Left, Width = 176, BackColor = SystemColors.Menu, BorderStyle = BorderStyle.FixedSingle, AutoScroll = true };
            this.panel2.Controls.AddRange(new Control[] { this.groupBox1, this.groupBox2, this.label1 });
            // 
            // diagram1 / diagramView1 / treeLayout1
            // 
            this.treeLayout1 = new MindFusion.Diagramming.Layout.TreeLayout();
            this.diagram1 = new MindFusion.Diagramming.Diagram();
            this.diagram1.LinkHeadShape = MindFusion.Diagramming.ArrowHead.None;
            this.diagram1.Clicked += new MindFusion.Diagramming.DiagramEventHandler(this.diagram1_Clicked);
            this.diagram1.NodeClicked += new MindFusion.Diagramming.NodeEventHandler(this.diagram1_NodeClicked);
            this.diagram1.NodeModified += new MindFusion.Diagramming.NodeEventHandler(this.diagram1_NodeModified);
            this.diagram1.NodeModifying += new MindFusion.Diagramming.NodeValidationEventHandler(this.diagram1_NodeModifying);
            this.diagram1.NodeTextEdited += new MindFusion.Diagramming.EditNodeTextEventHandler(this.diagram1_NodeTextEdited);
            this.diagram1.NodeDeleted += new MindFusion.Diagramming.NodeEventHandler(this.diagram1_NodeDeleted);
            this.diagram1.LinkClicked += new MindFusion.Diagramming.LinkEventHandler(this.diagram1_LinkClicked);
            this.diagram1.LinkModifying += new MindFusion.Diagramming.LinkValidationEventHandler(this.diagram1_LinkModifying);
            this.diagram1.LinkDeleting += new MindFusion.Diagramming.LinkValidationEventHandler(this.diagram1_LinkDeleting);
            this.diagramView1 = new MindFusion.Diagramming.WinForms.DiagramView { Name = "diagramView1", Dock = DockStyle.Fill, Diagram = this.diagram1,
                Behavior = MindFusion.Diagramming.Behavior.Modify, AllowInplaceEdit = true, RightButtonActions = MindFusion.Diagramming.MouseButtonActions.Pan };
            this.diagramView1.Click += new System.EventHandler(this.diagramView1_Click);
            this.diagramView1.KeyDown += new KeyEventHandler(this.diagramView1_KeyDown);
            this.diagramView1.EnterInplaceEditMode += new MindFusion.Diagramming.WinForms.InPlaceEditEventHandler(this.diagramView1_EnterInplaceEditMode);
            this.diagramView1.LeaveInplaceEditMode += new MindFusion.Diagramming.WinForms.InPlaceEditEventHandler(this.diagramView1_LeaveInplaceEditMode);
            this.panel1 = new Panel { Name = "panel1", Dock = DockStyle.Fill };
            this.panel1.Controls.Add(this.diagramView1);
            // 
            // frmETA
            // 
            this.BackColor = SystemColors.Menu;
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "frmETA";
            this.ShowInTaskbar = false;
            this.Text = "Event Tree Analysis";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.ETA_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new KeyEventHandler(this.ETA_KeyDown);
            this.ResumeLayout(false);
        }
    }
}

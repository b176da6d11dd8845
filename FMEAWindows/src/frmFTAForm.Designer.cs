namespace FMEAWindows
{
    partial class frmFTA
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFTA));
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_SaveAs = new System.Windows.Forms.Button();
            this.cb_priviledge = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_SaveFTA = new System.Windows.Forms.Button();
            this.btn_ExporttoExcel = new System.Windows.Forms.Button();
            this.btn_preview = new System.Windows.Forms.Button();
            this.btn_calculate = new System.Windows.Forms.Button();
            this.btn_layout = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_orgate = new System.Windows.Forms.Button();
            this.btn_andgate = new System.Windows.Forms.Button();
            this.btn_secondarybasicevent = new System.Windows.Forms.Button();
            this.btn_primarybasicevent = new System.Windows.Forms.Button();
            this.btn_cursorarrow = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.treeLayout1 = new MindFusion.Diagramming.Layout.TreeLayout();
            this.CMNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagram1 = new MindFusion.Diagramming.Diagram();
            this.diagramView1 = new MindFusion.Diagramming.WinForms.DiagramView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tt_calculate = new System.Windows.Forms.ToolTip(this.components);
            this.cm_rightpan = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectArrowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.insertANDGateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertORGateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertPrimaryBasicEventToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertSecondaryBasicEventToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.CMNode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.cm_rightpan.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScrollMargin = new System.Drawing.Size(0, 30);
            this.panel2.BackColor = System.Drawing.SystemColors.Menu;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(129, 596);
            this.panel2.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_SaveAs);
            this.groupBox2.Controls.Add(this.cb_priviledge);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.btn_Close);
            this.groupBox2.Controls.Add(this.btn_Cancel);
            this.groupBox2.Controls.Add(this.btn_SaveFTA);
            this.groupBox2.Controls.Add(this.btn_ExporttoExcel);
            this.groupBox2.Controls.Add(this.btn_preview);
            this.groupBox2.Controls.Add(this.btn_calculate);
            this.groupBox2.Controls.Add(this.btn_layout);
            this.groupBox2.Location = new System.Drawing.Point(6, 335);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(116, 256);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Tools";
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_SaveAs.Location = new System.Drawing.Point(6, 139);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new System.Drawing.Size(104, 23);
            this.btn_SaveAs.TabIndex = 10;
            this.btn_SaveAs.Text = "Save As";
            this.tt_calculate.SetToolTip(this.btn_SaveAs, "Close without Saving");
            this.btn_SaveAs.UseVisualStyleBackColor = false;
            this.btn_SaveAs.Click += new System.EventHandler(this.btn_SaveAs_Click);
            // 
            // cb_priviledge
            // 
            this.cb_priviledge.FormattingEnabled = true;
            this.cb_priviledge.Items.AddRange(new object[] {
            "Owner can edit",
            "All can edit"});
            this.cb_priviledge.Location = new System.Drawing.Point(6, 228);
            this.cb_priviledge.Name = "cb_priviledge";
            this.cb_priviledge.Size = new System.Drawing.Size(104, 21);
            this.cb_priviledge.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 213);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Privilege :";
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_Close.Location = new System.Drawing.Point(6, 189);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(104, 23);
            this.btn_Close.TabIndex = 12;
            this.btn_Close.Text = "&Save && Close";
            this.tt_calculate.SetToolTip(this.btn_Close, "Save and close");
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            this.btn_Close.MouseLeave += new System.EventHandler(this.btn_Close_MouseLeave);
            this.btn_Close.MouseHover += new System.EventHandler(this.btn_Close_MouseHover);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_Cancel.Location = new System.Drawing.Point(6, 164);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(104, 23);
            this.btn_Cancel.TabIndex = 11;
            this.btn_Cancel.Text = "Cancel";
            this.tt_calculate.SetToolTip(this.btn_Cancel, "Close without Saving");
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            this.btn_Cancel.MouseLeave += new System.EventHandler(this.btn_Cancel_MouseLeave);
            this.btn_Cancel.MouseHover += new System.EventHandler(this.btn_Cancel_MouseHover);
            // 
            // btn_SaveFTA
            // 
            this.btn_SaveFTA.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_SaveFTA.Location = new System.Drawing.Point(6, 114);
            this.btn_SaveFTA.Name = "btn_SaveFTA";
            this.btn_SaveFTA.Size = new System.Drawing.Size(104, 23);
            this.btn_SaveFTA.TabIndex = 9;
            this.btn_SaveFTA.Text = "Save";
            this.tt_calculate.SetToolTip(this.btn_SaveFTA, "Save to Database");
            this.btn_SaveFTA.UseVisualStyleBackColor = false;
            this.btn_SaveFTA.Click += new System.EventHandler(this.btn_SaveFTA_Click);
            this.btn_SaveFTA.MouseLeave += new System.EventHandler(this.btn_SaveFTA_MouseLeave);
            this.btn_SaveFTA.MouseHover += new System.EventHandler(this.btn_SaveFTA_MouseHover);
            // 
            // btn_ExporttoExcel
            // 
            this.btn_ExporttoExcel.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_ExporttoExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_ExporttoExcel.Location = new System.Drawing.Point(6, 89);
            this.btn_ExporttoExcel.Name = "btn_ExporttoExcel";
            this.btn_ExporttoExcel.Size = new System.Drawing.Size(104, 23);
            this.btn_ExporttoExcel.TabIndex = 8;
            this.btn_ExporttoExcel.Text = "&Report";
            this.tt_calculate.SetToolTip(this.btn_ExporttoExcel, "Export a report to MS Excel");
            this.btn_ExporttoExcel.UseVisualStyleBackColor = false;
            this.btn_ExporttoExcel.Click += new System.EventHandler(this.btn_ExporttoExcel_Click);
            this.btn_ExporttoExcel.MouseLeave += new System.EventHandler(this.btn_ExporttoExcel_MouseLeave);
            this.btn_ExporttoExcel.MouseHover += new System.EventHandler(this.btn_ExporttoExcel_MouseHover);
            // 
            // btn_preview
            // 
            this.btn_preview.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_preview.Location = new System.Drawing.Point(6, 39);
            this.btn_preview.Name = "btn_preview";
            this.btn_preview.Size = new System.Drawing.Size(104, 23);
            this.btn_preview.TabIndex = 6;
            this.btn_preview.Text = "Preview";
            this.tt_calculate.SetToolTip(this.btn_preview, "Scroll preview visible");
            this.btn_preview.UseVisualStyleBackColor = false;
            this.btn_preview.Click += new System.EventHandler(this.btn_preview_Click);
            this.btn_preview.MouseLeave += new System.EventHandler(this.btn_preview_MouseLeave);
            this.btn_preview.MouseHover += new System.EventHandler(this.btn_preview_MouseHover);
            // 
            // btn_calculate
            // 
            this.btn_calculate.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_calculate.Location = new System.Drawing.Point(6, 64);
            this.btn_calculate.Name = "btn_calculate";
            this.btn_calculate.Size = new System.Drawing.Size(104, 23);
            this.btn_calculate.TabIndex = 7;
            this.btn_calculate.Text = "Calculate";
            this.tt_calculate.SetToolTip(this.btn_calculate, "Calculate the probability of occurance & failure of the selected node\\r\\nbased on" +
        " primary event failure probabilities.");
            this.btn_calculate.UseVisualStyleBackColor = false;
            this.btn_calculate.Click += new System.EventHandler(this.btn_calculate_Click);
            this.btn_calculate.MouseLeave += new System.EventHandler(this.btn_calculate_MouseLeave);
            this.btn_calculate.MouseHover += new System.EventHandler(this.btn_calculate_MouseHover);
            // 
            // btn_layout
            // 
            this.btn_layout.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_layout.Location = new System.Drawing.Point(6, 14);
            this.btn_layout.Name = "btn_layout";
            this.btn_layout.Size = new System.Drawing.Size(104, 23);
            this.btn_layout.TabIndex = 5;
            this.btn_layout.Text = "Layout";
            this.tt_calculate.SetToolTip(this.btn_layout, "Automatically layout the Fault tree in a structured layout");
            this.btn_layout.UseVisualStyleBackColor = false;
            this.btn_layout.Click += new System.EventHandler(this.btn_layout_Click);
            this.btn_layout.MouseLeave += new System.EventHandler(this.btn_layout_MouseLeave);
            this.btn_layout.MouseHover += new System.EventHandler(this.btn_layout_MouseHover);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_orgate);
            this.groupBox1.Controls.Add(this.btn_andgate);
            this.groupBox1.Controls.Add(this.btn_secondarybasicevent);
            this.groupBox1.Controls.Add(this.btn_primarybasicevent);
            this.groupBox1.Controls.Add(this.btn_cursorarrow);
            this.groupBox1.Location = new System.Drawing.Point(15, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(96, 331);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Build";
            // 
            // btn_orgate
            // 
            this.btn_orgate.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_orgate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_orgate.Image = global::FMEAWindows.Properties.Resources.Or_Gate;
            this.btn_orgate.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn_orgate.Location = new System.Drawing.Point(9, 131);
            this.btn_orgate.Name = "btn_orgate";
            this.btn_orgate.Size = new System.Drawing.Size(78, 58);
            this.btn_orgate.TabIndex = 2;
            this.btn_orgate.Text = "OR Gate";
            this.btn_orgate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn_orgate.UseVisualStyleBackColor = false;
            this.btn_orgate.Click += new System.EventHandler(this.btn_orgate_Click);
            // 
            // btn_andgate
            // 
            this.btn_andgate.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_andgate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_andgate.Image = global::FMEAWindows.Properties.Resources.And_Gate;
            this.btn_andgate.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn_andgate.Location = new System.Drawing.Point(9, 72);
            this.btn_andgate.Name = "btn_andgate";
            this.btn_andgate.Size = new System.Drawing.Size(78, 58);
            this.btn_andgate.TabIndex = 1;
            this.btn_andgate.Text = "AND Gate";
            this.btn_andgate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn_andgate.UseVisualStyleBackColor = false;
            this.btn_andgate.Click += new System.EventHandler(this.btn_andgate_Click);
            // 
            // btn_secondarybasicevent
            // 
            this.btn_secondarybasicevent.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_secondarybasicevent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_secondarybasicevent.Image = global::FMEAWindows.Properties.Resources.secondary_basic_event;
            this.btn_secondarybasicevent.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn_secondarybasicevent.Location = new System.Drawing.Point(9, 259);
            this.btn_secondarybasicevent.Name = "btn_secondarybasicevent";
            this.btn_secondarybasicevent.Size = new System.Drawing.Size(78, 68);
            this.btn_secondarybasicevent.TabIndex = 4;
            this.btn_secondarybasicevent.Text = " Secondary  \r\nBasic Event";
            this.btn_secondarybasicevent.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn_secondarybasicevent.UseVisualStyleBackColor = false;
            this.btn_secondarybasicevent.Click += new System.EventHandler(this.btn_secondarybasicevent_Click);
            // 
            // btn_primarybasicevent
            // 
            this.btn_primarybasicevent.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_primarybasicevent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_primarybasicevent.Image = global::FMEAWindows.Properties.Resources.primary_basic_event;
            this.btn_primarybasicevent.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn_primarybasicevent.Location = new System.Drawing.Point(9, 190);
            this.btn_primarybasicevent.Name = "btn_primarybasicevent";
            this.btn_primarybasicevent.Size = new System.Drawing.Size(78, 68);
            this.btn_primarybasicevent.TabIndex = 3;
            this.btn_primarybasicevent.Text = "Primary\r\nBasic Event";
            this.btn_primarybasicevent.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn_primarybasicevent.UseVisualStyleBackColor = false;
            this.btn_primarybasicevent.Click += new System.EventHandler(this.btn_primarybasicevent_Click);
            // 
            // btn_cursorarrow
            // 
            this.btn_cursorarrow.BackColor = System.Drawing.SystemColors.Menu;
            this.btn_cursorarrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_cursorarrow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_cursorarrow.Image = global::FMEAWindows.Properties.Resources.rsz_select;
            this.btn_cursorarrow.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn_cursorarrow.Location = new System.Drawing.Point(9, 13);
            this.btn_cursorarrow.Name = "btn_cursorarrow";
            this.btn_cursorarrow.Size = new System.Drawing.Size(78, 58);
            this.btn_cursorarrow.TabIndex = 0;
            this.btn_cursorarrow.Text = "Select";
            this.btn_cursorarrow.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btn_cursorarrow.UseVisualStyleBackColor = false;
            this.btn_cursorarrow.Click += new System.EventHandler(this.btn_cursorarrow_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(1, 524);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(2, 15);
            this.label1.TabIndex = 11;
            this.label1.Visible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "FTA Files|*.fta";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "FTA Files|*.fta";
            // 
            // treeLayout1
            // 
            this.treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.BottomToTop;
            this.treeLayout1.LevelDistance = 3F;
            this.treeLayout1.NodeDistance = 4F;
            // 
            // CMNode
            // 
            this.CMNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tagToolStripMenuItem});
            this.CMNode.Name = "CMNode";
            this.CMNode.ShowImageMargin = false;
            this.CMNode.Size = new System.Drawing.Size(70, 26);
            // 
            // tagToolStripMenuItem
            // 
            this.tagToolStripMenuItem.Name = "tagToolStripMenuItem";
            this.tagToolStripMenuItem.Size = new System.Drawing.Size(69, 22);
            this.tagToolStripMenuItem.Text = "Tag";
            this.tagToolStripMenuItem.Click += new System.EventHandler(this.tagToolStripMenuItem_Click);
            // 
            // diagram1
            // 
            this.diagram1.BackBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.diagram1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagram1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.diagram1.GridSizeX = 8F;
            this.diagram1.GridSizeY = 8F;
            this.diagram1.GridStyle = MindFusion.Diagramming.GridStyle.Lines;
            this.diagram1.LinkBrush = new MindFusion.Drawing.SolidBrush("#FF000000");
            this.diagram1.LinkHeadShape = MindFusion.Diagramming.ArrowHead.None;
            this.diagram1.ShadowsStyle = MindFusion.Diagramming.ShadowsStyle.None;
            this.diagram1.ShapeBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.diagram1.ShowGrid = true;
            this.diagram1.LinkCreated += new MindFusion.Diagramming.LinkEventHandler(this.diagram1_LinkCreated_1);
            this.diagram1.NodeModified += new MindFusion.Diagramming.NodeEventHandler(this.diagram1_NodeModified_1);
            this.diagram1.LinkClicked += new MindFusion.Diagramming.LinkEventHandler(this.diagram1_LinkClicked);
            this.diagram1.NodeClicked += new MindFusion.Diagramming.NodeEventHandler(this.diagram1_NodeClicked);
            this.diagram1.NodeDoubleClicked += new MindFusion.Diagramming.NodeEventHandler(this.diagram1_NodeDoubleClicked_1);
            this.diagram1.NodeSelected += new MindFusion.Diagramming.NodeEventHandler(this.diagram1_NodeSelected_1);
            this.diagram1.LinkDeleting += new MindFusion.Diagramming.LinkValidationEventHandler(this.diagram1_LinkDeleting);
            this.diagram1.NodeDeleting += new MindFusion.Diagramming.NodeValidationEventHandler(this.diagram1_NodeDeleting_1);
            this.diagram1.NodeDeleted += new MindFusion.Diagramming.NodeEventHandler(this.diagram1_NodeDeleted);
            this.diagram1.NodeTextEdited += new MindFusion.Diagramming.EditNodeTextEventHandler(this.diagram1_NodeTextEdited_1);
            this.diagram1.Clicked += new MindFusion.Diagramming.DiagramEventHandler(this.diagram1_Clicked_1);
            // 
            // diagramView1
            // 
            this.diagramView1.Behavior = MindFusion.Diagramming.Behavior.LinkShapes;
            this.diagramView1.ControlHandlesStyle = MindFusion.Diagramming.HandlesStyle.SquareHandles;
            this.diagramView1.ControlMouseAction = MindFusion.Diagramming.ControlMouseAction.ForwardToControl;
            this.diagramView1.DelKeyAction = MindFusion.Diagramming.DelKeyAction.DeleteSelectedItems;
            this.diagramView1.Diagram = this.diagram1;
            this.diagramView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagramView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagramView1.InplaceEditFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagramView1.Location = new System.Drawing.Point(0, 0);
            this.diagramView1.MiddleButtonActions = MindFusion.Diagramming.MouseButtonActions.None;
            this.diagramView1.ModificationStart = MindFusion.Diagramming.ModificationStart.SelectedOnly;
            this.diagramView1.Name = "diagramView1";
            this.diagramView1.RightButtonActions = MindFusion.Diagramming.MouseButtonActions.Pan;
            this.diagramView1.Size = new System.Drawing.Size(700, 596);
            this.diagramView1.TabIndex = 14;
            this.diagramView1.Text = "diagramView1";            
            this.diagramView1.Click += new System.EventHandler(this.diagramView1_Click);
            this.diagramView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.diagramView1_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.diagramView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(129, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 596);
            this.panel1.TabIndex = 2;
            // 
            // tt_calculate
            // 
            this.tt_calculate.BackColor = System.Drawing.Color.PaleTurquoise;
            // 
            // cm_rightpan
            // 
            this.cm_rightpan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectArrowToolStripMenuItem,
            this.layoutToolStripMenuItem,
            this.previewToolStripMenuItem,
            this.calculateToolStripMenuItem,
            this.toolStripSeparator1,
            this.insertANDGateToolStripMenuItem,
            this.insertORGateToolStripMenuItem,
            this.insertPrimaryBasicEventToolStripMenuItem,
            this.insertSecondaryBasicEventToolStripMenuItem});
            this.cm_rightpan.Name = "cm_rightpan";
            this.cm_rightpan.Size = new System.Drawing.Size(224, 186);
            // 
            // selectArrowToolStripMenuItem
            // 
            this.selectArrowToolStripMenuItem.Name = "selectArrowToolStripMenuItem";
            this.selectArrowToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.selectArrowToolStripMenuItem.Text = "Select Arrow";
            this.selectArrowToolStripMenuItem.Click += new System.EventHandler(this.selectArrowToolStripMenuItem_Click);
            // 
            // layoutToolStripMenuItem
            // 
            this.layoutToolStripMenuItem.Name = "layoutToolStripMenuItem";
            this.layoutToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.layoutToolStripMenuItem.Text = "Layout";
            this.layoutToolStripMenuItem.Click += new System.EventHandler(this.layoutToolStripMenuItem_Click);
            // 
            // previewToolStripMenuItem
            // 
            this.previewToolStripMenuItem.Name = "previewToolStripMenuItem";
            this.previewToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.previewToolStripMenuItem.Text = "Preview";
            this.previewToolStripMenuItem.Click += new System.EventHandler(this.previewToolStripMenuItem_Click);
            // 
            // calculateToolStripMenuItem
            // 
            this.calculateToolStripMenuItem.Name = "calculateToolStripMenuItem";
            this.calculateToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.calculateToolStripMenuItem.Text = "Calculate";
            this.calculateToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(220, 6);
            // 
            // insertANDGateToolStripMenuItem
            // 
            this.insertANDGateToolStripMenuItem.Name = "insertANDGateToolStripMenuItem";
            this.insertANDGateToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.insertANDGateToolStripMenuItem.Text = "Insert AND Gate";
            this.insertANDGateToolStripMenuItem.Click += new System.EventHandler(this.insertANDGateToolStripMenuItem_Click);
            // 
            // insertORGateToolStripMenuItem
            // 
            this.insertORGateToolStripMenuItem.Name = "insertORGateToolStripMenuItem";
            this.insertORGateToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.insertORGateToolStripMenuItem.Text = "Insert OR Gate";
            this.insertORGateToolStripMenuItem.Click += new System.EventHandler(this.insertORGateToolStripMenuItem_Click);
            // 
            // insertPrimaryBasicEventToolStripMenuItem
            // 
            this.insertPrimaryBasicEventToolStripMenuItem.Name = "insertPrimaryBasicEventToolStripMenuItem";
            this.insertPrimaryBasicEventToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.insertPrimaryBasicEventToolStripMenuItem.Text = "Insert Primary Basic Event";
            this.insertPrimaryBasicEventToolStripMenuItem.Click += new System.EventHandler(this.insertPrimaryBasicEventToolStripMenuItem_Click);
            // 
            // insertSecondaryBasicEventToolStripMenuItem
            // 
            this.insertSecondaryBasicEventToolStripMenuItem.Name = "insertSecondaryBasicEventToolStripMenuItem";
            this.insertSecondaryBasicEventToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.insertSecondaryBasicEventToolStripMenuItem.Text = "Insert Secondary Basic Event";
            this.insertSecondaryBasicEventToolStripMenuItem.Click += new System.EventHandler(this.insertSecondaryBasicEventToolStripMenuItem_Click);
            // 
            // frmFTA
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(829, 596);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmFTA";
            this.ShowInTaskbar = false;
            this.Text = "Fault Tree Analysis";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.frmFTA_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFTA_KeyDown);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.CMNode.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.cm_rightpan.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private MindFusion.Diagramming.Layout.TreeLayout treeLayout1;
        private System.Windows.Forms.ContextMenuStrip CMNode;
        private System.Windows.Forms.ToolStripMenuItem tagToolStripMenuItem;
        private MindFusion.Diagramming.Diagram diagram1;
        private MindFusion.Diagramming.WinForms.DiagramView diagramView1;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_orgate;
        private System.Windows.Forms.Button btn_andgate;
        private System.Windows.Forms.Button btn_secondarybasicevent;
        private System.Windows.Forms.Button btn_primarybasicevent;
        private System.Windows.Forms.Button btn_cursorarrow;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_ExporttoExcel;
        private System.Windows.Forms.Button btn_preview;
        private System.Windows.Forms.Button btn_calculate;
        private System.Windows.Forms.Button btn_layout;
        public System.Windows.Forms.Button btn_SaveFTA;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cb_priviledge;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ToolTip tt_calculate;
        public System.Windows.Forms.Button btn_SaveAs;
        private System.Windows.Forms.ContextMenuStrip cm_rightpan;
        private System.Windows.Forms.ToolStripMenuItem selectArrowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calculateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem insertANDGateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertORGateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertPrimaryBasicEventToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertSecondaryBasicEventToolStripMenuItem;

    }
    
}

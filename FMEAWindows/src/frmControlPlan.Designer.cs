namespace FMEAWindows
{
    partial class frmControlPlan
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmControlPlan));
            this.grid_controlplan = new FlexCell.Grid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertRowAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertRowBelowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsim_importfrompfmea = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cutRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cb_merge = new System.Windows.Forms.CheckBox();
            this.btn_SaveAs = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_priviledge = new System.Windows.Forms.ComboBox();
            this.btn_SaveandClose = new System.Windows.Forms.Button();
            this.btn_Closewithoutsaving = new System.Windows.Forms.Button();
            this.btn_report = new System.Windows.Forms.Button();
            this.btn_SaveCP = new System.Windows.Forms.Button();
            this.pnl_forgrid = new System.Windows.Forms.Panel();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnl_forgrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid_controlplan
            // 
            this.grid_controlplan.BackColorFixedSel = System.Drawing.Color.LightGray;
            this.grid_controlplan.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_controlplan.CheckedImage")));
            this.grid_controlplan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_controlplan.EnterKeyMoveTo = FlexCell.MoveToEnum.NextRow;
            this.grid_controlplan.ExtendLastCol = true;
            this.grid_controlplan.GridColor = System.Drawing.Color.Gray;
            this.grid_controlplan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grid_controlplan.Location = new System.Drawing.Point(0, 0);
            this.grid_controlplan.Name = "grid_controlplan";
            this.grid_controlplan.Size = new System.Drawing.Size(798, 437);
            this.grid_controlplan.TabIndex = 0;
            this.grid_controlplan.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_controlplan.UncheckedImage")));
            this.grid_controlplan.Click += new FlexCell.Grid.ClickEventHandler(this.grid_controlplan_Click);
            this.grid_controlplan.KeyDown += new FlexCell.Grid.KeyDownEventHandler(this.grid_controlplan_KeyDown);
            this.grid_controlplan.ButtonClick += new FlexCell.Grid.ButtonClickEventHandler(this.grid_controlplan_ButtonClick);
            this.grid_controlplan.EnterRow += new FlexCell.Grid.EnterRowEventHandler(this.grid_controlplan_EnterRow);
            this.grid_controlplan.LeaveCell += new FlexCell.Grid.LeaveCellEventHandler(this.grid_controlplan_LeaveCell);
            this.grid_controlplan.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_controlplan_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertRowAboveToolStripMenuItem,
            this.insertRowBelowToolStripMenuItem,
            this.toolStripSeparator1,
            this.tsim_importfrompfmea,
            this.toolStripSeparator3,
            this.cutRowToolStripMenuItem,
            this.copyRowToolStripMenuItem,
            this.pasteRowToolStripMenuItem,
            this.toolStripSeparator2,
            this.deleteRowToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 176);
            // 
            // insertRowAboveToolStripMenuItem
            // 
            this.insertRowAboveToolStripMenuItem.Name = "insertRowAboveToolStripMenuItem";
            this.insertRowAboveToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.insertRowAboveToolStripMenuItem.Text = "Insert Row Above";
            this.insertRowAboveToolStripMenuItem.Click += new System.EventHandler(this.insertRowAboveToolStripMenuItem_Click);
            // 
            // insertRowBelowToolStripMenuItem
            // 
            this.insertRowBelowToolStripMenuItem.Name = "insertRowBelowToolStripMenuItem";
            this.insertRowBelowToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.insertRowBelowToolStripMenuItem.Text = "Insert Row Below";
            this.insertRowBelowToolStripMenuItem.Click += new System.EventHandler(this.insertRowBelowToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // tsim_importfrompfmea
            // 
            this.tsim_importfrompfmea.Image = global::FMEAWindows.Properties.Resources.importformpfc;
            this.tsim_importfrompfmea.Name = "tsim_importfrompfmea";
            this.tsim_importfrompfmea.Size = new System.Drawing.Size(180, 22);
            this.tsim_importfrompfmea.Text = "Import from PFMEA";
            this.tsim_importfrompfmea.Click += new System.EventHandler(this.tsim_importfrompfmea_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // cutRowToolStripMenuItem
            // 
            this.cutRowToolStripMenuItem.Name = "cutRowToolStripMenuItem";
            this.cutRowToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.cutRowToolStripMenuItem.Text = "Cut Row";
            this.cutRowToolStripMenuItem.Click += new System.EventHandler(this.cutRowToolStripMenuItem_Click);
            // 
            // copyRowToolStripMenuItem
            // 
            this.copyRowToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.Copy;
            this.copyRowToolStripMenuItem.Name = "copyRowToolStripMenuItem";
            this.copyRowToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.copyRowToolStripMenuItem.Text = "Copy Row";
            this.copyRowToolStripMenuItem.Click += new System.EventHandler(this.copyRowToolStripMenuItem_Click);
            // 
            // pasteRowToolStripMenuItem
            // 
            this.pasteRowToolStripMenuItem.Name = "pasteRowToolStripMenuItem";
            this.pasteRowToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.pasteRowToolStripMenuItem.Text = "Paste Row";
            this.pasteRowToolStripMenuItem.Click += new System.EventHandler(this.pasteRowToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // deleteRowToolStripMenuItem
            // 
            this.deleteRowToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.deleteDocument;
            this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            this.deleteRowToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteRowToolStripMenuItem.Text = "Delete Row";
            this.deleteRowToolStripMenuItem.Click += new System.EventHandler(this.deleteRowToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.cb_merge);
            this.panel1.Controls.Add(this.btn_SaveAs);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cb_priviledge);
            this.panel1.Controls.Add(this.btn_SaveandClose);
            this.panel1.Controls.Add(this.btn_Closewithoutsaving);
            this.panel1.Controls.Add(this.btn_report);
            this.panel1.Controls.Add(this.btn_SaveCP);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 437);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(798, 31);
            this.panel1.TabIndex = 1;
            // 
            // cb_merge
            // 
            this.cb_merge.AutoSize = true;
            this.cb_merge.Location = new System.Drawing.Point(3, 8);
            this.cb_merge.Name = "cb_merge";
            this.cb_merge.Size = new System.Drawing.Size(82, 17);
            this.cb_merge.TabIndex = 9;
            this.cb_merge.Text = "Merge View";
            this.cb_merge.UseVisualStyleBackColor = true;
            this.cb_merge.Visible = false;
            this.cb_merge.CheckStateChanged += new System.EventHandler(this.cb_merge_CheckStateChanged);
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SaveAs.Location = new System.Drawing.Point(498, 4);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new System.Drawing.Size(60, 23);
            this.btn_SaveAs.TabIndex = 4;
            this.btn_SaveAs.Text = "Sa&ve As";
            this.btn_SaveAs.UseVisualStyleBackColor = true;
            this.btn_SaveAs.Click += new System.EventHandler(this.btn_SaveAs_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(132, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Privilege :";
            // 
            // cb_priviledge
            // 
            this.cb_priviledge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_priviledge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_priviledge.FormattingEnabled = true;
            this.cb_priviledge.Items.AddRange(new object[] {
            "Owner can edit",
            "All can edit "});
            this.cb_priviledge.Location = new System.Drawing.Point(191, 6);
            this.cb_priviledge.Name = "cb_priviledge";
            this.cb_priviledge.Size = new System.Drawing.Size(97, 21);
            this.cb_priviledge.TabIndex = 1;
            // 
            // btn_SaveandClose
            // 
            this.btn_SaveandClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SaveandClose.Location = new System.Drawing.Point(690, 4);
            this.btn_SaveandClose.Name = "btn_SaveandClose";
            this.btn_SaveandClose.Size = new System.Drawing.Size(100, 23);
            this.btn_SaveandClose.TabIndex = 6;
            this.btn_SaveandClose.Text = "Save and &Close";
            this.btn_SaveandClose.UseVisualStyleBackColor = true;
            this.btn_SaveandClose.Click += new System.EventHandler(this.btn_SaveandClose_Click);
            // 
            // btn_Closewithoutsaving
            // 
            this.btn_Closewithoutsaving.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Closewithoutsaving.Location = new System.Drawing.Point(564, 4);
            this.btn_Closewithoutsaving.Name = "btn_Closewithoutsaving";
            this.btn_Closewithoutsaving.Size = new System.Drawing.Size(120, 23);
            this.btn_Closewithoutsaving.TabIndex = 5;
            this.btn_Closewithoutsaving.Text = "C&lose Without Saving ";
            this.btn_Closewithoutsaving.UseVisualStyleBackColor = true;
            this.btn_Closewithoutsaving.Click += new System.EventHandler(this.btn_Closewithoutsaving_Click);
            // 
            // btn_report
            // 
            this.btn_report.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_report.Location = new System.Drawing.Point(294, 4);
            this.btn_report.Name = "btn_report";
            this.btn_report.Size = new System.Drawing.Size(90, 23);
            this.btn_report.TabIndex = 2;
            this.btn_report.Text = "&Report";
            this.btn_report.UseVisualStyleBackColor = true;
            this.btn_report.Click += new System.EventHandler(this.btn_report_Click);
            // 
            // btn_SaveCP
            // 
            this.btn_SaveCP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SaveCP.Location = new System.Drawing.Point(390, 4);
            this.btn_SaveCP.Name = "btn_SaveCP";
            this.btn_SaveCP.Size = new System.Drawing.Size(102, 23);
            this.btn_SaveCP.TabIndex = 3;
            this.btn_SaveCP.Text = "&Save to Database";
            this.btn_SaveCP.UseVisualStyleBackColor = true;
            this.btn_SaveCP.Click += new System.EventHandler(this.btn_SaveCP_Click);
            // 
            // pnl_forgrid
            // 
            this.pnl_forgrid.Controls.Add(this.grid_controlplan);
            this.pnl_forgrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_forgrid.Location = new System.Drawing.Point(0, 0);
            this.pnl_forgrid.Name = "pnl_forgrid";
            this.pnl_forgrid.Size = new System.Drawing.Size(798, 437);
            this.pnl_forgrid.TabIndex = 2;
            // 
            // frmControlPlan
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(798, 468);
            this.Controls.Add(this.pnl_forgrid);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmControlPlan";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Control Plan";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmControlPlan_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnl_forgrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private FlexCell.Grid grid_controlplan;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem insertRowAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertRowBelowToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Button btn_SaveCP;
        private System.Windows.Forms.Panel pnl_forgrid;
        private System.Windows.Forms.Button btn_SaveandClose;
        private System.Windows.Forms.Button btn_Closewithoutsaving;
        private System.Windows.Forms.Button btn_report;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_priviledge;
        public System.Windows.Forms.Button btn_SaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem copyRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem deleteRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsim_importfrompfmea;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.CheckBox cb_merge;
    }
}

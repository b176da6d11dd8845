namespace FMEAWindows
{
    partial class frmPFC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPFC));
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt_idnumber = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cb_priviledge = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dtp_Date = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_ProductDescription = new System.Windows.Forms.TextBox();
            this.txt_PFCName = new System.Windows.Forms.TextBox();
            this.txt_Department = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnl_forgrid = new System.Windows.Forms.Panel();
            this.grid_PFC = new FlexCell.Grid();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btn_SaveAs = new System.Windows.Forms.Button();
            this.btn_SaveandClose = new System.Windows.Forms.Button();
            this.btn_Closewithoutsaving = new System.Windows.Forms.Button();
            this.btn_report = new System.Windows.Forms.Button();
            this.btn_SavePFC = new System.Windows.Forms.Button();
            this.cms_addimage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.operationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inspectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.delayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.combinedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_edit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertRowAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertRowBelowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnl_forgrid.SuspendLayout();
            this.panel3.SuspendLayout();
            this.cms_addimage.SuspendLayout();
            this.cms_edit.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Menu;
            this.panel1.Controls.Add(this.txt_idnumber);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.cb_priviledge);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.dtp_Date);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txt_ProductDescription);
            this.panel1.Controls.Add(this.txt_PFCName);
            this.panel1.Controls.Add(this.txt_Department);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(694, 126);
            this.panel1.TabIndex = 1;
            // 
            // txt_idnumber
            // 
            this.txt_idnumber.Location = new System.Drawing.Point(108, 53);
            this.txt_idnumber.Multiline = true;
            this.txt_idnumber.Name = "txt_idnumber";
            this.txt_idnumber.Size = new System.Drawing.Size(206, 20);
            this.txt_idnumber.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "ID Number :";
            // 
            // cb_priviledge
            // 
            this.cb_priviledge.FormattingEnabled = true;
            this.cb_priviledge.Items.AddRange(new object[] {
            "Owner can edit",
            "All can edit"});
            this.cb_priviledge.Location = new System.Drawing.Point(466, 89);
            this.cb_priviledge.Name = "cb_priviledge";
            this.cb_priviledge.Size = new System.Drawing.Size(124, 21);
            this.cb_priviledge.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(392, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Privilege :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(320, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(13, 16);
            this.label6.TabIndex = 10;
            this.label6.Text = "*";
            // 
            // dtp_Date
            // 
            this.dtp_Date.CustomFormat = "MM/dd/yyyy";
            this.dtp_Date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_Date.Location = new System.Drawing.Point(466, 10);
            this.dtp_Date.Name = "dtp_Date";
            this.dtp_Date.Size = new System.Drawing.Size(124, 20);
            this.dtp_Date.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(392, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Date :";
            // 
            // txt_ProductDescription
            // 
            this.txt_ProductDescription.Location = new System.Drawing.Point(108, 79);
            this.txt_ProductDescription.Multiline = true;
            this.txt_ProductDescription.Name = "txt_ProductDescription";
            this.txt_ProductDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_ProductDescription.Size = new System.Drawing.Size(206, 38);
            this.txt_ProductDescription.TabIndex = 2;
            // 
            // txt_PFCName
            // 
            this.txt_PFCName.Location = new System.Drawing.Point(108, 8);
            this.txt_PFCName.Multiline = true;
            this.txt_PFCName.Name = "txt_PFCName";
            this.txt_PFCName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_PFCName.Size = new System.Drawing.Size(206, 38);
            this.txt_PFCName.TabIndex = 0;
            // 
            // txt_Department
            // 
            this.txt_Department.Location = new System.Drawing.Point(466, 40);
            this.txt_Department.Multiline = true;
            this.txt_Department.Name = "txt_Department";
            this.txt_Department.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_Department.Size = new System.Drawing.Size(216, 38);
            this.txt_Department.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 26);
            this.label3.TabIndex = 2;
            this.label3.Text = "Product \r\nDescription :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "PFC Name :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(392, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Department :";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnl_forgrid);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 126);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(694, 342);
            this.panel2.TabIndex = 2;
            // 
            // pnl_forgrid
            // 
            this.pnl_forgrid.BackColor = System.Drawing.Color.White;
            this.pnl_forgrid.Controls.Add(this.grid_PFC);
            this.pnl_forgrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_forgrid.Location = new System.Drawing.Point(0, 0);
            this.pnl_forgrid.Name = "pnl_forgrid";
            this.pnl_forgrid.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.pnl_forgrid.Size = new System.Drawing.Size(694, 312);
            this.pnl_forgrid.TabIndex = 2;
            // 
            // grid_PFC
            // 
            this.grid_PFC.BackColorFixed = System.Drawing.Color.LightGray;
            this.grid_PFC.BackColorFixedSel = System.Drawing.Color.LightGray;
            this.grid_PFC.BorderStyle = FlexCell.BorderStyleEnum.FixedSingle;
            this.grid_PFC.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_PFC.CheckedImage")));
            this.grid_PFC.Cursor = System.Windows.Forms.Cursors.Default;
            this.grid_PFC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_PFC.EnterKeyMoveTo = FlexCell.MoveToEnum.NextCol;
            this.grid_PFC.GridColor = System.Drawing.SystemColors.GrayText;
            this.grid_PFC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grid_PFC.Location = new System.Drawing.Point(5, 0);
            this.grid_PFC.Name = "grid_PFC";
            this.grid_PFC.Rows = 2;
            this.grid_PFC.Size = new System.Drawing.Size(684, 312);
            this.grid_PFC.TabIndex = 6;
            this.grid_PFC.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_PFC.UncheckedImage")));
            this.grid_PFC.Click += new FlexCell.Grid.ClickEventHandler(this.grid_PFC_Click);
            this.grid_PFC.KeyDown += new FlexCell.Grid.KeyDownEventHandler(this.grid_PFC_KeyDown);
            this.grid_PFC.EditRow += new FlexCell.Grid.EditRowEventHandler(this.grid_PFC_EditRow);
            this.grid_PFC.EnterRow += new FlexCell.Grid.EnterRowEventHandler(this.grid_PFC_EnterRow);
            this.grid_PFC.LeaveCell += new FlexCell.Grid.LeaveCellEventHandler(this.grid_PFC_LeaveCell);
            this.grid_PFC.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.grid_PFC_ControlRemoved);
            this.grid_PFC.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_PFC_MouseClick);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Menu;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.btn_SaveAs);
            this.panel3.Controls.Add(this.btn_SaveandClose);
            this.panel3.Controls.Add(this.btn_Closewithoutsaving);
            this.panel3.Controls.Add(this.btn_report);
            this.panel3.Controls.Add(this.btn_SavePFC);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 312);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(694, 30);
            this.panel3.TabIndex = 1;
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SaveAs.Location = new System.Drawing.Point(396, 3);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new System.Drawing.Size(60, 23);
            this.btn_SaveAs.TabIndex = 9;
            this.btn_SaveAs.Text = "Save &As";
            this.btn_SaveAs.UseVisualStyleBackColor = true;
            this.btn_SaveAs.Click += new System.EventHandler(this.btn_SaveAs_Click);
            // 
            // btn_SaveandClose
            // 
            this.btn_SaveandClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SaveandClose.Location = new System.Drawing.Point(588, 3);
            this.btn_SaveandClose.Name = "btn_SaveandClose";
            this.btn_SaveandClose.Size = new System.Drawing.Size(100, 23);
            this.btn_SaveandClose.TabIndex = 11;
            this.btn_SaveandClose.Text = "Sa&ve and Close";
            this.btn_SaveandClose.UseVisualStyleBackColor = true;
            this.btn_SaveandClose.Click += new System.EventHandler(this.btn_SaveandClose_Click);
            // 
            // btn_Closewithoutsaving
            // 
            this.btn_Closewithoutsaving.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Closewithoutsaving.Location = new System.Drawing.Point(462, 3);
            this.btn_Closewithoutsaving.Name = "btn_Closewithoutsaving";
            this.btn_Closewithoutsaving.Size = new System.Drawing.Size(120, 23);
            this.btn_Closewithoutsaving.TabIndex = 10;
            this.btn_Closewithoutsaving.Text = "&Close Without Saving ";
            this.btn_Closewithoutsaving.UseVisualStyleBackColor = true;
            this.btn_Closewithoutsaving.Click += new System.EventHandler(this.btn_Closewithoutsaving_Click);
            // 
            // btn_report
            // 
            this.btn_report.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_report.Location = new System.Drawing.Point(192, 3);
            this.btn_report.Name = "btn_report";
            this.btn_report.Size = new System.Drawing.Size(90, 23);
            this.btn_report.TabIndex = 7;
            this.btn_report.Text = "&Report";
            this.btn_report.UseVisualStyleBackColor = true;
            this.btn_report.Click += new System.EventHandler(this.btn_report_Click);
            // 
            // btn_SavePFC
            // 
            this.btn_SavePFC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SavePFC.Location = new System.Drawing.Point(288, 3);
            this.btn_SavePFC.Name = "btn_SavePFC";
            this.btn_SavePFC.Size = new System.Drawing.Size(102, 23);
            this.btn_SavePFC.TabIndex = 8;
            this.btn_SavePFC.Text = "&Save to Database";
            this.btn_SavePFC.UseVisualStyleBackColor = true;
            this.btn_SavePFC.Click += new System.EventHandler(this.btn_SavePFC_Click);
            // 
            // cms_addimage
            // 
            this.cms_addimage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.operationToolStripMenuItem,
            this.inspectionToolStripMenuItem,
            this.storageToolStripMenuItem,
            this.delayToolStripMenuItem,
            this.combinedToolStripMenuItem,
            this.transportToolStripMenuItem,
            this.removeImageToolStripMenuItem});
            this.cms_addimage.Name = "cms_addimage";
            this.cms_addimage.Size = new System.Drawing.Size(154, 158);
            // 
            // operationToolStripMenuItem
            // 
            this.operationToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.operation_16by16;
            this.operationToolStripMenuItem.Name = "operationToolStripMenuItem";
            this.operationToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.operationToolStripMenuItem.Text = "Operation";
            this.operationToolStripMenuItem.Click += new System.EventHandler(this.operationToolStripMenuItem_Click);
            // 
            // inspectionToolStripMenuItem
            // 
            this.inspectionToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.inspection_16by16;
            this.inspectionToolStripMenuItem.Name = "inspectionToolStripMenuItem";
            this.inspectionToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.inspectionToolStripMenuItem.Text = "Inspection";
            this.inspectionToolStripMenuItem.Click += new System.EventHandler(this.inspectionToolStripMenuItem_Click);
            // 
            // storageToolStripMenuItem
            // 
            this.storageToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.storage_16by16;
            this.storageToolStripMenuItem.Name = "storageToolStripMenuItem";
            this.storageToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.storageToolStripMenuItem.Text = "Storage";
            this.storageToolStripMenuItem.Click += new System.EventHandler(this.storageToolStripMenuItem_Click);
            // 
            // delayToolStripMenuItem
            // 
            this.delayToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.delay_16by16;
            this.delayToolStripMenuItem.Name = "delayToolStripMenuItem";
            this.delayToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.delayToolStripMenuItem.Text = "Delay";
            this.delayToolStripMenuItem.Click += new System.EventHandler(this.delayToolStripMenuItem_Click);
            // 
            // combinedToolStripMenuItem
            // 
            this.combinedToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.combined_16by16;
            this.combinedToolStripMenuItem.Name = "combinedToolStripMenuItem";
            this.combinedToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.combinedToolStripMenuItem.Text = "Combined";
            this.combinedToolStripMenuItem.Click += new System.EventHandler(this.combinedToolStripMenuItem_Click);
            // 
            // transportToolStripMenuItem
            // 
            this.transportToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.transport_16by16;
            this.transportToolStripMenuItem.Name = "transportToolStripMenuItem";
            this.transportToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.transportToolStripMenuItem.Text = "Transport";
            this.transportToolStripMenuItem.Click += new System.EventHandler(this.transportToolStripMenuItem_Click);
            // 
            // removeImageToolStripMenuItem
            // 
            this.removeImageToolStripMenuItem.Name = "removeImageToolStripMenuItem";
            this.removeImageToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.removeImageToolStripMenuItem.Text = "Remove Image";
            this.removeImageToolStripMenuItem.Click += new System.EventHandler(this.removeImageToolStripMenuItem_Click);
            // 
            // cms_edit
            // 
            this.cms_edit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertRowAboveToolStripMenuItem,
            this.insertRowBelowToolStripMenuItem,
            this.toolStripSeparator1,
            this.cutRowToolStripMenuItem,
            this.copyRowToolStripMenuItem,
            this.pasteRowToolStripMenuItem,
            this.toolStripSeparator2,
            this.deleteRowToolStripMenuItem});
            this.cms_edit.Name = "cms_edit";
            this.cms_edit.Size = new System.Drawing.Size(168, 148);
            // 
            // insertRowAboveToolStripMenuItem
            // 
            this.insertRowAboveToolStripMenuItem.Name = "insertRowAboveToolStripMenuItem";
            this.insertRowAboveToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.insertRowAboveToolStripMenuItem.Text = "Insert Row Above";
            this.insertRowAboveToolStripMenuItem.Click += new System.EventHandler(this.insertRowAboveToolStripMenuItem_Click);
            // 
            // insertRowBelowToolStripMenuItem
            // 
            this.insertRowBelowToolStripMenuItem.Name = "insertRowBelowToolStripMenuItem";
            this.insertRowBelowToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.insertRowBelowToolStripMenuItem.Text = "Insert Row Below ";
            this.insertRowBelowToolStripMenuItem.Click += new System.EventHandler(this.insertRowBelowToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
            // 
            // cutRowToolStripMenuItem
            // 
            this.cutRowToolStripMenuItem.Name = "cutRowToolStripMenuItem";
            this.cutRowToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.cutRowToolStripMenuItem.Text = "Cut Row";
            this.cutRowToolStripMenuItem.Click += new System.EventHandler(this.cutRowToolStripMenuItem_Click);
            // 
            // copyRowToolStripMenuItem
            // 
            this.copyRowToolStripMenuItem.Name = "copyRowToolStripMenuItem";
            this.copyRowToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.copyRowToolStripMenuItem.Text = "Copy Row";
            this.copyRowToolStripMenuItem.Click += new System.EventHandler(this.copyRowToolStripMenuItem_Click);
            // 
            // pasteRowToolStripMenuItem
            // 
            this.pasteRowToolStripMenuItem.Name = "pasteRowToolStripMenuItem";
            this.pasteRowToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.pasteRowToolStripMenuItem.Text = "Paste Row";
            this.pasteRowToolStripMenuItem.Click += new System.EventHandler(this.pasteRowToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(164, 6);
            // 
            // deleteRowToolStripMenuItem
            // 
            this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            this.deleteRowToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.deleteRowToolStripMenuItem.Text = "Delete Row";
            this.deleteRowToolStripMenuItem.Click += new System.EventHandler(this.deleteRowToolStripMenuItem_Click);
            // 
            // frmPFC
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(694, 468);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPFC";
            this.ShowInTaskbar = false;
            this.Text = "Process Flow Chart";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPFC_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pnl_forgrid.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.cms_addimage.ResumeLayout(false);
            this.cms_edit.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txt_ProductDescription;
        private System.Windows.Forms.TextBox txt_PFCName;
        private System.Windows.Forms.TextBox txt_Department;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtp_Date;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.Button btn_SavePFC;
        private System.Windows.Forms.Label label6;
        private FlexCell.Grid grid_PFC;
        private System.Windows.Forms.ContextMenuStrip cms_addimage;
        private System.Windows.Forms.ToolStripMenuItem operationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inspectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem storageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem delayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem combinedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeImageToolStripMenuItem;
        private System.Windows.Forms.Panel pnl_forgrid;
        private System.Windows.Forms.Button btn_SaveandClose;
        private System.Windows.Forms.Button btn_Closewithoutsaving;
        private System.Windows.Forms.Button btn_report;
        private System.Windows.Forms.ComboBox cb_priviledge;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.Button btn_SaveAs;
        private System.Windows.Forms.ContextMenuStrip cms_edit;
        private System.Windows.Forms.ToolStripMenuItem insertRowAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertRowBelowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem cutRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem deleteRowToolStripMenuItem;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txt_idnumber;
    }
}

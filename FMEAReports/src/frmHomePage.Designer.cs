namespace FMEAReports
{
    partial class frmHomePage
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Audit Trail");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("FMEA Listing");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("RPN/Severity Priority");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Actions Overdue");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Open Actions Details");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Actions Closed");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Actions Due");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("FMEAs Created");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("Failure Mode Priority Report");
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvreport = new System.Windows.Forms.DataGridView();
            this.dgv_report = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_Exit = new System.Windows.Forms.Button();
            this.btn_open = new System.Windows.Forms.Button();
            this.lv_selectaction = new System.Windows.Forms.ListView();
            this.colReports = new System.Windows.Forms.ColumnHeader();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvreport)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Menu;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.dgvreport);
            this.panel1.Controls.Add(this.btn_Exit);
            this.panel1.Controls.Add(this.btn_open);
            this.panel1.Controls.Add(this.lv_selectaction);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(398, 269);
            this.panel1.TabIndex = 0;
            // 
            // dgvreport
            // 
            this.dgvreport.AllowUserToAddRows = false;
            this.dgvreport.AllowUserToDeleteRows = false;
            this.dgvreport.AllowUserToResizeRows = false;
            this.dgvreport.BackgroundColor = System.Drawing.SystemColors.Menu;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvreport.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvreport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvreport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_report});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvreport.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvreport.EnableHeadersVisualStyles = false;
            this.dgvreport.Location = new System.Drawing.Point(8, 8);
            this.dgvreport.MultiSelect = false;
            this.dgvreport.Name = "dgvreport";
            this.dgvreport.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvreport.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvreport.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            this.dgvreport.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvreport.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvreport.Size = new System.Drawing.Size(378, 223);
            this.dgvreport.StandardTab = true;
            this.dgvreport.TabIndex = 7;
            this.dgvreport.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvreport_MouseClick);
            this.dgvreport.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgvreport_MouseDoubleClick);
            this.dgvreport.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvreport_KeyDown);
            // 
            // dgv_report
            // 
            this.dgv_report.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgv_report.HeaderText = "Reports";
            this.dgv_report.Name = "dgv_report";
            this.dgv_report.ReadOnly = true;
            this.dgv_report.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btn_Exit
            // 
            this.btn_Exit.Location = new System.Drawing.Point(321, 237);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.Size = new System.Drawing.Size(65, 23);
            this.btn_Exit.TabIndex = 2;
            this.btn_Exit.Text = "&Exit";
            this.btn_Exit.UseVisualStyleBackColor = true;
            this.btn_Exit.Click += new System.EventHandler(this.btn_Exit_Click);
            // 
            // btn_open
            // 
            this.btn_open.Location = new System.Drawing.Point(250, 237);
            this.btn_open.Name = "btn_open";
            this.btn_open.Size = new System.Drawing.Size(65, 23);
            this.btn_open.TabIndex = 1;
            this.btn_open.Text = "&Open";
            this.btn_open.UseVisualStyleBackColor = true;
            this.btn_open.Click += new System.EventHandler(this.btn_open_Click);
            // 
            // lv_selectaction
            // 
            this.lv_selectaction.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colReports});
            this.lv_selectaction.FullRowSelect = true;
            this.lv_selectaction.GridLines = true;
            this.lv_selectaction.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lv_selectaction.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            listViewItem9.StateImageIndex = 0;
            this.lv_selectaction.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9});
            this.lv_selectaction.Location = new System.Drawing.Point(97, 111);
            this.lv_selectaction.MultiSelect = false;
            this.lv_selectaction.Name = "lv_selectaction";
            this.lv_selectaction.Size = new System.Drawing.Size(86, 40);
            this.lv_selectaction.TabIndex = 0;
            this.lv_selectaction.UseCompatibleStateImageBehavior = false;
            this.lv_selectaction.View = System.Windows.Forms.View.Details;
            this.lv_selectaction.Visible = false;
            this.lv_selectaction.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.lv_selectaction.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lv_selectaction_KeyDown);
            // 
            // colReports
            // 
            this.colReports.Text = "Reports";
            this.colReports.Width = 368;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Reports";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // frmHomePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(398, 269);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmHomePage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Home Page";
            this.Load += new System.EventHandler(this.frmHomePage_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvreport)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_open;
        private System.Windows.Forms.Button btn_Exit;
        private System.Windows.Forms.ListView lv_selectaction;
        private System.Windows.Forms.ColumnHeader colReports;
        public System.Windows.Forms.DataGridView dgvreport;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_report;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    }
}

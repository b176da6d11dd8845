namespace FMEAWindows
{
    partial class frmViewTemplateDocs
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewTemplateDocs));
            this.gbTemplate = new System.Windows.Forms.GroupBox();
            this.btn_closetemplate = new System.Windows.Forms.Button();
            this.btn_ViewDocs = new System.Windows.Forms.Button();
            this.btn_ShowAllTemplateDocs = new System.Windows.Forms.Button();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.cmbSearchIn = new System.Windows.Forms.ComboBox();
            this.lblSearchIn = new System.Windows.Forms.Label();
            this.dgvTemplate = new System.Windows.Forms.DataGridView();
            this.DocName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // gbTemplate
            // 
            this.gbTemplate.Controls.Add(this.btn_closetemplate);
            this.gbTemplate.Controls.Add(this.btn_ViewDocs);
            this.gbTemplate.Controls.Add(this.btn_ShowAllTemplateDocs);
            this.gbTemplate.Controls.Add(this.pbSearch);
            this.gbTemplate.Controls.Add(this.txtSearch);
            this.gbTemplate.Controls.Add(this.lblSearch);
            this.gbTemplate.Controls.Add(this.cmbSearchIn);
            this.gbTemplate.Controls.Add(this.lblSearchIn);
            this.gbTemplate.Controls.Add(this.dgvTemplate);
            this.gbTemplate.Location = new System.Drawing.Point(12, 6);
            this.gbTemplate.Name = "gbTemplate";
            this.gbTemplate.Size = new System.Drawing.Size(994, 594);
            this.gbTemplate.TabIndex = 1;
            this.gbTemplate.TabStop = false;
            this.gbTemplate.Text = "Template documents list";
            // 
            // btn_closetemplate
            // 
            this.btn_closetemplate.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_closetemplate.Location = new System.Drawing.Point(911, 12);
            this.btn_closetemplate.Name = "btn_closetemplate";
            this.btn_closetemplate.Size = new System.Drawing.Size(75, 23);
            this.btn_closetemplate.TabIndex = 16;
            this.btn_closetemplate.Text = "&Close";
            this.btn_closetemplate.UseVisualStyleBackColor = true;
            this.btn_closetemplate.Click += new System.EventHandler(this.btn_closetemplate_Click);
            // 
            // btn_ViewDocs
            // 
            this.btn_ViewDocs.Location = new System.Drawing.Point(830, 13);
            this.btn_ViewDocs.Name = "btn_ViewDocs";
            this.btn_ViewDocs.Size = new System.Drawing.Size(75, 23);
            this.btn_ViewDocs.TabIndex = 4;
            this.btn_ViewDocs.Text = "&View";
            this.btn_ViewDocs.UseVisualStyleBackColor = true;
            this.btn_ViewDocs.Click += new System.EventHandler(this.btn_ViewDocs_Click);
            // 
            // btn_ShowAllTemplateDocs
            // 
            this.btn_ShowAllTemplateDocs.Location = new System.Drawing.Point(405, 13);
            this.btn_ShowAllTemplateDocs.Name = "btn_ShowAllTemplateDocs";
            this.btn_ShowAllTemplateDocs.Size = new System.Drawing.Size(75, 23);
            this.btn_ShowAllTemplateDocs.TabIndex = 2;
            this.btn_ShowAllTemplateDocs.Text = "&Show All";
            this.btn_ShowAllTemplateDocs.UseVisualStyleBackColor = true;
            this.btn_ShowAllTemplateDocs.Click += new System.EventHandler(this.btn_ShowAllTemplateDocs_Click);
            // 
            // pbSearch
            // 
            this.pbSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbSearch.Image = global::FMEAWindows.Properties.Resources.search;
            this.pbSearch.Location = new System.Drawing.Point(374, 15);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new System.Drawing.Size(25, 20);
            this.pbSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSearch.TabIndex = 13;
            this.pbSearch.TabStop = false;
            this.pbSearch.Click += new System.EventHandler(this.pbSearch_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(252, 15);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(118, 20);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(196, 18);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(50, 13);
            this.lblSearch.TabIndex = 12;
            this.lblSearch.Text = "Search : ";
            // 
            // cmbSearchIn
            // 
            this.cmbSearchIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSearchIn.FormattingEnabled = true;
            this.cmbSearchIn.Items.AddRange(new object[] {
            "Document Name",
            "Description"});
            this.cmbSearchIn.Location = new System.Drawing.Point(74, 15);
            this.cmbSearchIn.Name = "cmbSearchIn";
            this.cmbSearchIn.Size = new System.Drawing.Size(116, 21);
            this.cmbSearchIn.TabIndex = 0;
            // 
            // lblSearchIn
            // 
            this.lblSearchIn.AutoSize = true;
            this.lblSearchIn.Location = new System.Drawing.Point(6, 18);
            this.lblSearchIn.Name = "lblSearchIn";
            this.lblSearchIn.Size = new System.Drawing.Size(62, 13);
            this.lblSearchIn.TabIndex = 10;
            this.lblSearchIn.Text = "Search In : ";
            // 
            // dgvTemplate
            // 
            this.dgvTemplate.AllowUserToAddRows = false;
            this.dgvTemplate.AllowUserToDeleteRows = false;
            this.dgvTemplate.AllowUserToResizeColumns = false;
            this.dgvTemplate.AllowUserToResizeRows = false;
            this.dgvTemplate.BackgroundColor = System.Drawing.SystemColors.Menu;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTemplate.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTemplate.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTemplate.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DocName,
            this.Description});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTemplate.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTemplate.EnableHeadersVisualStyles = false;
            this.dgvTemplate.Location = new System.Drawing.Point(9, 40);
            this.dgvTemplate.MultiSelect = false;
            this.dgvTemplate.Name = "dgvTemplate";
            this.dgvTemplate.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvTemplate.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTemplate.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.RoyalBlue;
            this.dgvTemplate.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTemplate.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvTemplate.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTemplate.Size = new System.Drawing.Size(977, 545);
            this.dgvTemplate.StandardTab = true;
            this.dgvTemplate.TabIndex = 3;
            // 
            // DocName
            // 
            this.DocName.HeaderText = "Document Name";
            this.DocName.Name = "DocName";
            this.DocName.ReadOnly = true;
            this.DocName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DocName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DocName.Width = 450;
            // 
            // Description
            // 
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Description.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Description.Width = 500;
            // 
            // frmViewTemplateDocs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(1018, 736);
            this.ControlBox = false;
            this.Controls.Add(this.gbTemplate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmViewTemplateDocs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Template Documents";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmViewTemplateDocs_Load);
            this.gbTemplate.ResumeLayout(false);
            this.gbTemplate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTemplate)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbTemplate;
        internal System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.ComboBox cmbSearchIn;
        private System.Windows.Forms.Label lblSearchIn;
        public System.Windows.Forms.DataGridView dgvTemplate;
        private System.Windows.Forms.DataGridViewTextBoxColumn DocName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.Button btn_ShowAllTemplateDocs;
        private System.Windows.Forms.Button btn_ViewDocs;
        private System.Windows.Forms.Button btn_closetemplate;
    }
}

namespace FMEAWindows
{
    partial class frmViewGeneralGuidelineDocs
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewGeneralGuidelineDocs));
            this.gbGeneralGuideline = new System.Windows.Forms.GroupBox();
            this.btn_closedocs = new System.Windows.Forms.Button();
            this.btn_viewdocs = new System.Windows.Forms.Button();
            this.btn_showallgeneraldoc = new System.Windows.Forms.Button();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.cmbSearchIn = new System.Windows.Forms.ComboBox();
            this.lblSearchIn = new System.Windows.Forms.Label();
            this.dgvGeneralGuideline = new System.Windows.Forms.DataGridView();
            this.DocName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbGeneralGuideline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGeneralGuideline)).BeginInit();
            this.SuspendLayout();
            // 
            // gbGeneralGuideline
            // 
            this.gbGeneralGuideline.Controls.Add(this.btn_closedocs);
            this.gbGeneralGuideline.Controls.Add(this.btn_viewdocs);
            this.gbGeneralGuideline.Controls.Add(this.btn_showallgeneraldoc);
            this.gbGeneralGuideline.Controls.Add(this.pbSearch);
            this.gbGeneralGuideline.Controls.Add(this.txtSearch);
            this.gbGeneralGuideline.Controls.Add(this.lblSearch);
            this.gbGeneralGuideline.Controls.Add(this.cmbSearchIn);
            this.gbGeneralGuideline.Controls.Add(this.lblSearchIn);
            this.gbGeneralGuideline.Controls.Add(this.dgvGeneralGuideline);
            this.gbGeneralGuideline.Location = new System.Drawing.Point(12, 6);
            this.gbGeneralGuideline.Name = "gbGeneralGuideline";
            this.gbGeneralGuideline.Size = new System.Drawing.Size(994, 594);
            this.gbGeneralGuideline.TabIndex = 0;
            this.gbGeneralGuideline.TabStop = false;
            this.gbGeneralGuideline.Text = "General Guideline documents list";
            // 
            // btn_closedocs
            // 
            this.btn_closedocs.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_closedocs.Location = new System.Drawing.Point(911, 13);
            this.btn_closedocs.Name = "btn_closedocs";
            this.btn_closedocs.Size = new System.Drawing.Size(75, 23);
            this.btn_closedocs.TabIndex = 5;
            this.btn_closedocs.Text = "&Close";
            this.btn_closedocs.UseVisualStyleBackColor = true;
            this.btn_closedocs.Click += new System.EventHandler(this.btn_closedocs_Click);
            // 
            // btn_viewdocs
            // 
            this.btn_viewdocs.Location = new System.Drawing.Point(830, 13);
            this.btn_viewdocs.Name = "btn_viewdocs";
            this.btn_viewdocs.Size = new System.Drawing.Size(75, 23);
            this.btn_viewdocs.TabIndex = 4;
            this.btn_viewdocs.Text = "&View";
            this.btn_viewdocs.UseVisualStyleBackColor = true;
            this.btn_viewdocs.Click += new System.EventHandler(this.btn_viewdocs_Click);
            // 
            // btn_showallgeneraldoc
            // 
            this.btn_showallgeneraldoc.Location = new System.Drawing.Point(405, 13);
            this.btn_showallgeneraldoc.Name = "btn_showallgeneraldoc";
            this.btn_showallgeneraldoc.Size = new System.Drawing.Size(75, 23);
            this.btn_showallgeneraldoc.TabIndex = 2;
            this.btn_showallgeneraldoc.Text = "&Show All";
            this.btn_showallgeneraldoc.UseVisualStyleBackColor = true;
            this.btn_showallgeneraldoc.Click += new System.EventHandler(this.btn_showallgeneraldoc_Click);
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
            // dgvGeneralGuideline
            // 
            this.dgvGeneralGuideline.AllowUserToAddRows = false;
            this.dgvGeneralGuideline.AllowUserToDeleteRows = false;
            this.dgvGeneralGuideline.AllowUserToResizeColumns = false;
            this.dgvGeneralGuideline.AllowUserToResizeRows = false;
            this.dgvGeneralGuideline.BackgroundColor = System.Drawing.SystemColors.Menu;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGeneralGuideline.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvGeneralGuideline.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGeneralGuideline.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DocName,
            this.Description});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGeneralGuideline.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvGeneralGuideline.EnableHeadersVisualStyles = false;
            this.dgvGeneralGuideline.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvGeneralGuideline.Location = new System.Drawing.Point(9, 40);
            this.dgvGeneralGuideline.MultiSelect = false;
            this.dgvGeneralGuideline.Name = "dgvGeneralGuideline";
            this.dgvGeneralGuideline.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvGeneralGuideline.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvGeneralGuideline.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.RoyalBlue;
            this.dgvGeneralGuideline.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvGeneralGuideline.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvGeneralGuideline.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGeneralGuideline.Size = new System.Drawing.Size(977, 545);
            this.dgvGeneralGuideline.StandardTab = true;
            this.dgvGeneralGuideline.TabIndex = 3;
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
            // frmViewGeneralGuidelineDocs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(1018, 736);
            this.ControlBox = false;
            this.Controls.Add(this.gbGeneralGuideline);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmViewGeneralGuidelineDocs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "General Guideline Documents";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmViewGeneralGuidelineDocs_Load);
            this.gbGeneralGuideline.ResumeLayout(false);
            this.gbGeneralGuideline.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGeneralGuideline)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbGeneralGuideline;
        public System.Windows.Forms.DataGridView dgvGeneralGuideline;
        private System.Windows.Forms.DataGridViewTextBoxColumn DocName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        internal System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.ComboBox cmbSearchIn;
        private System.Windows.Forms.Label lblSearchIn;
        private System.Windows.Forms.Button btn_showallgeneraldoc;
        private System.Windows.Forms.Button btn_viewdocs;
        private System.Windows.Forms.Button btn_closedocs;
    }
}

namespace FMEAWindows
{
    partial class frmDBSearch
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
            this.pnl_search = new System.Windows.Forms.Panel();
            this.lbl_search = new System.Windows.Forms.Label();
            this.txt_search = new System.Windows.Forms.TextBox();
            this.lbl_searchin = new System.Windows.Forms.Label();
            this.cmb_searchin = new System.Windows.Forms.ComboBox();
            this.chk_thisfmea = new System.Windows.Forms.CheckBox();
            this.btn_search = new System.Windows.Forms.Button();
            this.dgv_results = new System.Windows.Forms.DataGridView();
            this.col_foundin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_text = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_item = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnl_buttons = new System.Windows.Forms.Panel();
            this.lbl_count = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.pnl_search.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_results)).BeginInit();
            this.pnl_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_search
            // 
            this.pnl_search.Controls.Add(this.lbl_search);
            this.pnl_search.Controls.Add(this.txt_search);
            this.pnl_search.Controls.Add(this.lbl_searchin);
            this.pnl_search.Controls.Add(this.cmb_searchin);
            this.pnl_search.Controls.Add(this.chk_thisfmea);
            this.pnl_search.Controls.Add(this.btn_search);
            this.pnl_search.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_search.Name = "pnl_search";
            this.pnl_search.Size = new System.Drawing.Size(640, 70);
            // 
            // lbl_search
            // 
            this.lbl_search.AutoSize = true;
            this.lbl_search.Location = new System.Drawing.Point(10, 12);
            this.lbl_search.Name = "lbl_search";
            this.lbl_search.Text = "Search for :";
            // 
            // txt_search
            // 
            this.txt_search.Location = new System.Drawing.Point(90, 9);
            this.txt_search.Name = "txt_search";
            this.txt_search.Size = new System.Drawing.Size(250, 20);
            this.txt_search.TabIndex = 0;
            // 
            // lbl_searchin
            // 
            this.lbl_searchin.AutoSize = true;
            this.lbl_searchin.Location = new System.Drawing.Point(10, 42);
            this.lbl_searchin.Name = "lbl_searchin";
            this.lbl_searchin.Text = "Search in :";
            // 
            // cmb_searchin
            // 
            this.cmb_searchin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_searchin.Items.AddRange(new object[] {
            "Item",
            "Function",
            "Requirement",
            "Failure Mode",
            "Effect",
            "Cause",
            "Action"});
            this.cmb_searchin.Location = new System.Drawing.Point(90, 39);
            this.cmb_searchin.Name = "cmb_searchin";
            this.cmb_searchin.Size = new System.Drawing.Size(150, 21);
            this.cmb_searchin.TabIndex = 1;
            // 
            // chk_thisfmea
            // 
            this.chk_thisfmea.AutoSize = true;
            this.chk_thisfmea.Location = new System.Drawing.Point(255, 41);
            this.chk_thisfmea.Name = "chk_thisfmea";
            this.chk_thisfmea.TabIndex = 2;
            this.chk_thisfmea.Text = "Only in this FMEA";
            // 
            // btn_search
            // 
            this.btn_search.Location = new System.Drawing.Point(355, 8);
            this.btn_search.Name = "btn_search";
            this.btn_search.Size = new System.Drawing.Size(75, 23);
            this.btn_search.TabIndex = 3;
            this.btn_search.Text = "&Search";
            this.btn_search.Click += new System.EventHandler(this.btn_search_Click);
            // 
            // dgv_results
            // 
            this.dgv_results.AllowUserToAddRows = false;
            this.dgv_results.AllowUserToDeleteRows = false;
            this.dgv_results.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_results.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_foundin,
            this.col_text,
            this.col_item});
            this.dgv_results.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_results.Name = "dgv_results";
            this.dgv_results.ReadOnly = true;
            this.dgv_results.RowHeadersVisible = false;
            this.dgv_results.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_results.TabIndex = 4;
            // 
            // col_foundin
            // 
            this.col_foundin.FillWeight = 20F;
            this.col_foundin.HeaderText = "Found in";
            this.col_foundin.Name = "col_foundin";
            // 
            // col_text
            // 
            this.col_text.FillWeight = 50F;
            this.col_text.HeaderText = "Text";
            this.col_text.Name = "col_text";
            // 
            // col_item
            // 
            this.col_item.FillWeight = 30F;
            this.col_item.HeaderText = "Item / Process Step";
            this.col_item.Name = "col_item";
            // 
            // pnl_buttons
            // 
            this.pnl_buttons.Controls.Add(this.lbl_count);
            this.pnl_buttons.Controls.Add(this.btn_close);
            this.pnl_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_buttons.Name = "pnl_buttons";
            this.pnl_buttons.Size = new System.Drawing.Size(640, 40);
            // 
            // lbl_count
            // 
            this.lbl_count.AutoSize = true;
            this.lbl_count.Location = new System.Drawing.Point(10, 13);
            this.lbl_count.Name = "lbl_count";
            // 
            // btn_close
            // 
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_close.Location = new System.Drawing.Point(553, 8);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 5;
            this.btn_close.Text = "&Close";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmDBSearch
            // 
            this.AcceptButton = this.btn_search;
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.Controls.Add(this.dgv_results);
            this.Controls.Add(this.pnl_search);
            this.Controls.Add(this.pnl_buttons);
            this.Name = "frmDBSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database Search";
            this.Load += new System.EventHandler(this.frmDBSearch_Load);
            this.pnl_search.ResumeLayout(false);
            this.pnl_search.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_results)).EndInit();
            this.pnl_buttons.ResumeLayout(false);
            this.pnl_buttons.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnl_search;
        private System.Windows.Forms.Label lbl_search;
        private System.Windows.Forms.TextBox txt_search;
        private System.Windows.Forms.Label lbl_searchin;
        private System.Windows.Forms.ComboBox cmb_searchin;
        private System.Windows.Forms.CheckBox chk_thisfmea;
        private System.Windows.Forms.Button btn_search;
        private System.Windows.Forms.DataGridView dgv_results;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_foundin;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_text;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_item;
        private System.Windows.Forms.Panel pnl_buttons;
        private System.Windows.Forms.Label lbl_count;
        private System.Windows.Forms.Button btn_close;
    }
}

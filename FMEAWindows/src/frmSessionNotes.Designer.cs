namespace FMEAWindows
{
    partial class frmSessionNotes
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
            this.lbl_fmea = new System.Windows.Forms.Label();
            this.txt_notes = new System.Windows.Forms.TextBox();
            this.lbl_history = new System.Windows.Forms.Label();
            this.dgv_history = new System.Windows.Forms.DataGridView();
            this.col_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnl_buttons = new System.Windows.Forms.Panel();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_history)).BeginInit();
            this.pnl_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_fmea
            // 
            this.lbl_fmea.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_fmea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lbl_fmea.Name = "lbl_fmea";
            this.lbl_fmea.Size = new System.Drawing.Size(520, 24);
            this.lbl_fmea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_notes
            // 
            this.txt_notes.Dock = System.Windows.Forms.DockStyle.Top;
            this.txt_notes.Multiline = true;
            this.txt_notes.Name = "txt_notes";
            this.txt_notes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_notes.Size = new System.Drawing.Size(520, 140);
            this.txt_notes.TabIndex = 0;
            // 
            // lbl_history
            // 
            this.lbl_history.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_history.Name = "lbl_history";
            this.lbl_history.Size = new System.Drawing.Size(520, 22);
            this.lbl_history.Text = "Earlier sessions :";
            this.lbl_history.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgv_history
            // 
            this.dgv_history.AllowUserToAddRows = false;
            this.dgv_history.AllowUserToDeleteRows = false;
            this.dgv_history.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_history.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_date,
            this.col_notes});
            this.dgv_history.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_history.Name = "dgv_history";
            this.dgv_history.ReadOnly = true;
            this.dgv_history.RowHeadersVisible = false;
            this.dgv_history.TabIndex = 1;
            // 
            // col_date
            // 
            this.col_date.FillWeight = 30F;
            this.col_date.HeaderText = "Date";
            this.col_date.Name = "col_date";
            // 
            // col_notes
            // 
            this.col_notes.FillWeight = 70F;
            this.col_notes.HeaderText = "Notes";
            this.col_notes.Name = "col_notes";
            // 
            // pnl_buttons
            // 
            this.pnl_buttons.Controls.Add(this.btn_save);
            this.pnl_buttons.Controls.Add(this.btn_cancel);
            this.pnl_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_buttons.Name = "pnl_buttons";
            this.pnl_buttons.Size = new System.Drawing.Size(520, 40);
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(352, 8);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.TabIndex = 2;
            this.btn_save.Text = "&Save";
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(433, 8);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // frmSessionNotes
            // 
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(520, 420);
            this.Controls.Add(this.dgv_history);
            this.Controls.Add(this.lbl_history);
            this.Controls.Add(this.txt_notes);
            this.Controls.Add(this.lbl_fmea);
            this.Controls.Add(this.pnl_buttons);
            this.Name = "frmSessionNotes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Session Notes";
            this.Load += new System.EventHandler(this.frmSessionNotes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_history)).EndInit();
            this.pnl_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_fmea;
        private System.Windows.Forms.TextBox txt_notes;
        private System.Windows.Forms.Label lbl_history;
        private System.Windows.Forms.DataGridView dgv_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_notes;
        private System.Windows.Forms.Panel pnl_buttons;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_cancel;
    }
}

namespace FMEAWindows
{
    partial class frmSeverityGuidelines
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.dgvSeverity = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_assign = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSeverity)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.dgvSeverity.AllowUserToAddRows = false;
            this.dgvSeverity.AllowUserToDeleteRows = false;
            this.dgvSeverity.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSeverity.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSeverity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSeverity.MultiSelect = false;
            this.dgvSeverity.Name = "dgvSeverity";
            this.dgvSeverity.ReadOnly = true;
            this.dgvSeverity.RowHeadersVisible = false;
            this.dgvSeverity.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSeverity.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.btn_assign_Click);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Size = new System.Drawing.Size(700, 34);
            this.pnlButtons.Controls.Add(this.btn_cancel);
            this.pnlButtons.Controls.Add(this.btn_assign);
            this.btn_assign.Size = new System.Drawing.Size(100, 23);
            this.btn_assign.Text = "&Assign";
            this.btn_assign.Click += new System.EventHandler(this.btn_assign_Click);
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.Text = "&Cancel";
            this.AcceptButton = this.btn_assign;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(700, 400);
            this.Controls.Add(this.dgvSeverity);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmSeverityGuidelines";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Severity Guidelines";
            this.Load += new System.EventHandler(this.frmSeverityGuidelines_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSeverity)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvSeverity;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btn_assign;
        private System.Windows.Forms.Button btn_cancel;
    }
}

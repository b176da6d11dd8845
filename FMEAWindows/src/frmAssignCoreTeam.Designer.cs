namespace FMEAWindows
{
    partial class frmAssignCoreTeam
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
            this.dgvUsers = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMember = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colOwner = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsers)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.dgvUsers.AllowUserToAddRows = false;
            this.dgvUsers.AllowUserToDeleteRows = false;
            this.dgvUsers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvUsers.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvUsers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colMember,
            this.colOwner});
            this.dgvUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvUsers.Name = "dgvUsers";
            this.dgvUsers.RowHeadersVisible = false;
            this.dgvUsers.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvUsers_CellContentClick);
            this.colName.FillWeight = 200F;
            this.colName.HeaderText = "User";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colMember.HeaderText = "Core Team";
            this.colMember.Name = "colMember";
            this.colOwner.HeaderText = "Owner";
            this.colOwner.Name = "colOwner";
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Size = new System.Drawing.Size(420, 34);
            this.pnlButtons.Controls.Add(this.btn_close);
            this.pnlButtons.Controls.Add(this.btn_save);
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.Text = "&Save";
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.Text = "&Close";
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(420, 360);
            this.Controls.Add(this.dgvUsers);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmAssignCoreTeam";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Assign Core Team";
            this.Load += new System.EventHandler(this.frmAssignCoreTeam_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsers)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvUsers;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colMember;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colOwner;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_close;
    }
}

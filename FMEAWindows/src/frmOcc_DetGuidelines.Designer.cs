namespace FMEAWindows
{
    partial class frmOcc_DetGuidelines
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
            this.splitGuidelines = new System.Windows.Forms.SplitContainer();
            this.lblOccurrence = new System.Windows.Forms.Label();
            this.dgvOccurrence = new System.Windows.Forms.DataGridView();
            this.lblDetection = new System.Windows.Forms.Label();
            this.dgvDetection = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_assignocc = new System.Windows.Forms.Button();
            this.btn_assigndet = new System.Windows.Forms.Button();
            this.btn_assignboth = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.splitGuidelines.Panel1.SuspendLayout();
            this.splitGuidelines.Panel2.SuspendLayout();
            this.splitGuidelines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOccurrence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetection)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.splitGuidelines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitGuidelines.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitGuidelines.Panel1.Controls.Add(this.dgvOccurrence);
            this.splitGuidelines.Panel1.Controls.Add(this.lblOccurrence);
            this.splitGuidelines.Panel2.Controls.Add(this.dgvDetection);
            this.splitGuidelines.Panel2.Controls.Add(this.lblDetection);
            this.lblOccurrence.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblOccurrence.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOccurrence.Size = new System.Drawing.Size(100, 20);
            this.lblOccurrence.Text = "Occurrence Ratings";
            this.lblDetection.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDetection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblDetection.Size = new System.Drawing.Size(100, 20);
            this.lblDetection.Text = "Detection Ratings";
            foreach (System.Windows.Forms.DataGridView dgv in new System.Windows.Forms.DataGridView[] { this.dgvOccurrence, this.dgvDetection })
            {
                dgv.AllowUserToAddRows = false;
                dgv.AllowUserToDeleteRows = false;
                dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
                dgv.BackgroundColor = System.Drawing.SystemColors.Window;
                dgv.Dock = System.Windows.Forms.DockStyle.Fill;
                dgv.MultiSelect = false;
                dgv.ReadOnly = true;
                dgv.RowHeadersVisible = false;
                dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            }
            this.dgvOccurrence.Name = "dgvOccurrence";
            this.dgvDetection.Name = "dgvDetection";
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Size = new System.Drawing.Size(700, 34);
            this.pnlButtons.Controls.Add(this.btn_cancel);
            this.pnlButtons.Controls.Add(this.btn_assignboth);
            this.pnlButtons.Controls.Add(this.btn_assigndet);
            this.pnlButtons.Controls.Add(this.btn_assignocc);
            this.btn_assignocc.Size = new System.Drawing.Size(120, 23);
            this.btn_assignocc.Tag = "AssignOcc";
            this.btn_assignocc.Text = "Assign &Occurrence";
            this.btn_assignocc.Click += new System.EventHandler(this.btn_assign_Click);
            this.btn_assigndet.Size = new System.Drawing.Size(120, 23);
            this.btn_assigndet.Tag = "AssignDet";
            this.btn_assigndet.Text = "Assign &Detection";
            this.btn_assigndet.Click += new System.EventHandler(this.btn_assign_Click);
            this.btn_assignboth.Size = new System.Drawing.Size(120, 23);
            this.btn_assignboth.Tag = "AssignOcc_Det";
            this.btn_assignboth.Text = "Assign &Both";
            this.btn_assignboth.Click += new System.EventHandler(this.btn_assign_Click);
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.Text = "&Cancel";
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(700, 540);
            this.Controls.Add(this.splitGuidelines);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmOcc_DetGuidelines";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Occurrence / Detection Guidelines";
            this.Load += new System.EventHandler(this.frmOcc_DetGuidelines_Load);
            this.splitGuidelines.Panel1.ResumeLayout(false);
            this.splitGuidelines.Panel2.ResumeLayout(false);
            this.splitGuidelines.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOccurrence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetection)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitGuidelines;
        private System.Windows.Forms.Label lblOccurrence;
        private System.Windows.Forms.DataGridView dgvOccurrence;
        private System.Windows.Forms.Label lblDetection;
        private System.Windows.Forms.DataGridView dgvDetection;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btn_assignocc;
        private System.Windows.Forms.Button btn_assigndet;
        private System.Windows.Forms.Button btn_assignboth;
        private System.Windows.Forms.Button btn_cancel;
    }
}

namespace FMEAWindows
{
    partial class frmOverviewForm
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
            this.pb_overview = new System.Windows.Forms.PictureBox();
            this.btn_close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pb_overview)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_overview
            // 
            this.pb_overview.BackColor = System.Drawing.Color.White;
            this.pb_overview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_overview.Name = "pb_overview";
            this.pb_overview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pb_overview.TabStop = false;
            // 
            // btn_close
            // 
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_close.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(600, 28);
            this.btn_close.TabIndex = 0;
            this.btn_close.Text = "&Close";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmOverviewForm
            // 
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(600, 500);
            this.Controls.Add(this.pb_overview);
            this.Controls.Add(this.btn_close);
            this.Name = "frmOverviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Overview";
            ((System.ComponentModel.ISupportInitialize)(this.pb_overview)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pb_overview;
        private System.Windows.Forms.Button btn_close;
    }
}

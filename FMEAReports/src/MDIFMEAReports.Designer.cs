namespace FMEAReports
{
    partial class MDIFMEAReports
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
            this.SuspendLayout();
            // 
            // MDIFMEAReports
            // 
            this.ClientSize = new System.Drawing.Size(1200, 720);
            this.IsMdiContainer = true;
            this.Name = "MDIFMEAReports";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMEA Executive - Reports";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MDIFMEAReports_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

namespace FMEAWindows
{
    partial class frmstimulsoftReport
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
            this.stiViewerControl1 = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.SuspendLayout();
            this.stiViewerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stiViewerControl1.Name = "stiViewerControl1";
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.stiViewerControl1);
            this.Name = "frmstimulsoftReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmstimulsoftReport_Load);
            this.ResumeLayout(false);
        }

        #endregion

        public Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl1;
    }
}

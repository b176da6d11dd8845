namespace FMEAWindows
{
    partial class frmActivationConcurrent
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
            this.components = new System.ComponentModel.Container();
            this.lblLicensedTo = new System.Windows.Forms.Label();
            this.timerRedirect = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.lblLicensedTo.Location = new System.Drawing.Point(20, 70);
            this.lblLicensedTo.Size = new System.Drawing.Size(400, 23);
            this.lblLicensedTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.timerRedirect.Interval = 300;
            this.timerRedirect.Tick += new System.EventHandler(this.timerRedirect_Tick);
            this.ClientSize = new System.Drawing.Size(440, 160);
            this.Controls.Add(this.lblLicensedTo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmActivationConcurrent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMEA Executive";
            this.Load += new System.EventHandler(this.frmActivationConcurrent_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblLicensedTo;
        private System.Windows.Forms.Timer timerRedirect;
    }
}

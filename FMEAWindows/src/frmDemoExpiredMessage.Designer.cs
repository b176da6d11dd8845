namespace FMEAWindows
{
    partial class frmDemoExpiredMessage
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
            this.lbl_message = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbl_message.Location = new System.Drawing.Point(20, 20);
            this.lbl_message.Size = new System.Drawing.Size(360, 60);
            this.lbl_message.Text = "You are using the demo version of FMEA Executive. Some features are limited.\n\nTo buy the full version use Help > Request for Quote.";
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Location = new System.Drawing.Point(305, 90);
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.Text = "&Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_ok;
            this.ClientSize = new System.Drawing.Size(400, 125);
            this.Controls.Add(this.lbl_message);
            this.Controls.Add(this.btn_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDemoExpiredMessage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMEA Executive";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl_message;
        private System.Windows.Forms.Button btn_ok;
    }
}

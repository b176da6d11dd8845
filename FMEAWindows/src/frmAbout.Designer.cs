namespace FMEAWindows
{
    partial class frmAbout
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
            this.lbl_product = new System.Windows.Forms.Label();
            this.lbl_version = new System.Windows.Forms.Label();
            this.lbl_license = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbl_product.AutoSize = true;
            this.lbl_product.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.lbl_product.Location = new System.Drawing.Point(20, 20);
            this.lbl_product.Text = "FMEA Executive";
            this.lbl_version.AutoSize = true;
            this.lbl_version.Location = new System.Drawing.Point(22, 55);
            this.lbl_license.AutoSize = true;
            this.lbl_license.Location = new System.Drawing.Point(22, 78);
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Location = new System.Drawing.Point(225, 110);
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.Text = "&Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_ok;
            this.ClientSize = new System.Drawing.Size(310, 145);
            this.Controls.Add(this.lbl_product);
            this.Controls.Add(this.lbl_version);
            this.Controls.Add(this.lbl_license);
            this.Controls.Add(this.btn_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About FMEA Executive";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbl_product;
        private System.Windows.Forms.Label lbl_version;
        private System.Windows.Forms.Label lbl_license;
        private System.Windows.Forms.Button btn_ok;
    }
}

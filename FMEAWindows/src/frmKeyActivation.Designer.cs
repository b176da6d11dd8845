namespace FMEAWindows
{
    partial class frmKeyActivation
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
            this.lbl_licensee = new System.Windows.Forms.Label();
            this.txt_licensee = new System.Windows.Forms.TextBox();
            this.lbl_key = new System.Windows.Forms.Label();
            this.txt_key = new System.Windows.Forms.TextBox();
            this.btn_activate = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbl_licensee.AutoSize = true;
            this.lbl_licensee.Location = new System.Drawing.Point(20, 23);
            this.lbl_licensee.Text = "Licensee Name";
            this.txt_licensee.Location = new System.Drawing.Point(120, 20);
            this.txt_licensee.Size = new System.Drawing.Size(260, 20);
            this.lbl_key.AutoSize = true;
            this.lbl_key.Location = new System.Drawing.Point(20, 53);
            this.lbl_key.Text = "Activation Key";
            this.txt_key.Location = new System.Drawing.Point(120, 50);
            this.txt_key.Size = new System.Drawing.Size(260, 20);
            this.btn_activate.Location = new System.Drawing.Point(224, 85);
            this.btn_activate.Size = new System.Drawing.Size(75, 23);
            this.btn_activate.Text = "Activate";
            this.btn_activate.Click += new System.EventHandler(this.btn_activate_Click);
            this.btn_cancel.Location = new System.Drawing.Point(305, 85);
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            this.AcceptButton = this.btn_activate;
            this.ClientSize = new System.Drawing.Size(400, 125);
            this.Controls.Add(this.lbl_licensee);
            this.Controls.Add(this.txt_licensee);
            this.Controls.Add(this.lbl_key);
            this.Controls.Add(this.txt_key);
            this.Controls.Add(this.btn_activate);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmKeyActivation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activate FMEA Executive";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbl_licensee;
        private System.Windows.Forms.TextBox txt_licensee;
        private System.Windows.Forms.Label lbl_key;
        private System.Windows.Forms.TextBox txt_key;
        private System.Windows.Forms.Button btn_activate;
        private System.Windows.Forms.Button btn_cancel;
    }
}

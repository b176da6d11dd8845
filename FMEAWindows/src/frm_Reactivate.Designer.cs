namespace FMEAWindows
{
    partial class frm_Reactivate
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
            this.btn_reactivate = new System.Windows.Forms.Button();
            this.btn_continue = new System.Windows.Forms.Button();
            this.btn_exit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbl_message.Location = new System.Drawing.Point(20, 20);
            this.lbl_message.Size = new System.Drawing.Size(340, 50);
            this.btn_reactivate.Location = new System.Drawing.Point(113, 85);
            this.btn_reactivate.Size = new System.Drawing.Size(85, 23);
            this.btn_reactivate.Text = "Reactivate";
            this.btn_reactivate.Click += new System.EventHandler(this.btn_reactivate_Click);
            this.btn_continue.Location = new System.Drawing.Point(204, 85);
            this.btn_continue.Size = new System.Drawing.Size(75, 23);
            this.btn_continue.Text = "Continue";
            this.btn_continue.Click += new System.EventHandler(this.btn_continue_Click);
            this.btn_exit.Location = new System.Drawing.Point(285, 85);
            this.btn_exit.Size = new System.Drawing.Size(75, 23);
            this.btn_exit.Text = "Exit";
            this.btn_exit.Click += new System.EventHandler(this.btn_exit_Click);
            this.ClientSize = new System.Drawing.Size(380, 125);
            this.Controls.Add(this.lbl_message);
            this.Controls.Add(this.btn_reactivate);
            this.Controls.Add(this.btn_continue);
            this.Controls.Add(this.btn_exit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frm_Reactivate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMEA Executive";
            this.Load += new System.EventHandler(this.frm_Reactivate_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl_message;
        private System.Windows.Forms.Button btn_reactivate;
        private System.Windows.Forms.Button btn_continue;
        private System.Windows.Forms.Button btn_exit;
    }
}

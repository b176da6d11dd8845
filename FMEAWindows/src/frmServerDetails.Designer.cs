namespace FMEAWindows
{
    partial class frmServerDetails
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
            this.lbl_datasource = new System.Windows.Forms.Label();
            this.txt_datasource = new System.Windows.Forms.TextBox();
            this.lbl_catalog = new System.Windows.Forms.Label();
            this.txt_catalog = new System.Windows.Forms.TextBox();
            this.lbl_userid = new System.Windows.Forms.Label();
            this.txt_userid = new System.Windows.Forms.TextBox();
            this.lbl_password = new System.Windows.Forms.Label();
            this.txt_password = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbl_datasource.AutoSize = true;
            this.lbl_datasource.Location = new System.Drawing.Point(20, 23);
            this.lbl_datasource.Text = "Server Name";
            this.txt_datasource.Location = new System.Drawing.Point(120, 20);
            this.txt_datasource.Size = new System.Drawing.Size(200, 20);
            this.lbl_catalog.AutoSize = true;
            this.lbl_catalog.Location = new System.Drawing.Point(20, 53);
            this.lbl_catalog.Text = "Database Name";
            this.txt_catalog.Location = new System.Drawing.Point(120, 50);
            this.txt_catalog.Size = new System.Drawing.Size(200, 20);
            this.lbl_userid.AutoSize = true;
            this.lbl_userid.Location = new System.Drawing.Point(20, 83);
            this.lbl_userid.Text = "User Id";
            this.txt_userid.Location = new System.Drawing.Point(120, 80);
            this.txt_userid.Size = new System.Drawing.Size(200, 20);
            this.lbl_password.AutoSize = true;
            this.lbl_password.Location = new System.Drawing.Point(20, 113);
            this.lbl_password.Text = "Password";
            this.txt_password.Location = new System.Drawing.Point(120, 110);
            this.txt_password.PasswordChar = '*';
            this.txt_password.Size = new System.Drawing.Size(200, 20);
            this.btn_ok.Location = new System.Drawing.Point(164, 145);
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.Text = "OK";
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            this.btn_cancel.Location = new System.Drawing.Point(245, 145);
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            this.AcceptButton = this.btn_ok;
            this.ClientSize = new System.Drawing.Size(344, 185);
            this.Controls.Add(this.lbl_datasource);
            this.Controls.Add(this.txt_datasource);
            this.Controls.Add(this.lbl_catalog);
            this.Controls.Add(this.txt_catalog);
            this.Controls.Add(this.lbl_userid);
            this.Controls.Add(this.txt_userid);
            this.Controls.Add(this.lbl_password);
            this.Controls.Add(this.txt_password);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmServerDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SQL Server Details";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbl_datasource;
        private System.Windows.Forms.TextBox txt_datasource;
        private System.Windows.Forms.Label lbl_catalog;
        private System.Windows.Forms.TextBox txt_catalog;
        private System.Windows.Forms.Label lbl_userid;
        private System.Windows.Forms.TextBox txt_userid;
        private System.Windows.Forms.Label lbl_password;
        private System.Windows.Forms.TextBox txt_password;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}

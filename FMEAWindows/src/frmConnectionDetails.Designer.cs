namespace FMEAWindows
{
    partial class frmConnectionDetails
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
            this.tlp_details = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_type = new System.Windows.Forms.Label();
            this.txt_type = new System.Windows.Forms.TextBox();
            this.lbl_accesspath = new System.Windows.Forms.Label();
            this.txt_accesspath = new System.Windows.Forms.TextBox();
            this.lbl_servername = new System.Windows.Forms.Label();
            this.txt_servername = new System.Windows.Forms.TextBox();
            this.lbl_catalog = new System.Windows.Forms.Label();
            this.txt_catalog = new System.Windows.Forms.TextBox();
            this.lbl_username = new System.Windows.Forms.Label();
            this.txt_username = new System.Windows.Forms.TextBox();
            this.lbl_password = new System.Windows.Forms.Label();
            this.txt_password = new System.Windows.Forms.TextBox();
            this.lbl_ipadd = new System.Windows.Forms.Label();
            this.txt_ipadd = new System.Windows.Forms.TextBox();
            this.lbl_portno = new System.Windows.Forms.Label();
            this.txt_portno = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.tlp_details.SuspendLayout();
            this.SuspendLayout();
            this.lbl_type.Text = "Database Type : ";
            this.lbl_accesspath.Text = "Access Path : ";
            this.lbl_servername.Text = "Server Name : ";
            this.lbl_catalog.Text = "Database Name : ";
            this.lbl_username.Text = "User Name : ";
            this.lbl_password.Text = "Password : ";
            this.txt_password.PasswordChar = '*';
            this.lbl_ipadd.Text = "Server IP Address : ";
            this.lbl_portno.Text = "Port No : ";
            this.tlp_details.ColumnCount = 2;
            this.tlp_details.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlp_details.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_details.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlp_details.AutoSize = true;
            this.tlp_details.Padding = new System.Windows.Forms.Padding(8);
            System.Windows.Forms.Label[] labels = { this.lbl_type, this.lbl_accesspath, this.lbl_servername, this.lbl_catalog, this.lbl_username, this.lbl_password, this.lbl_ipadd, this.lbl_portno };
            System.Windows.Forms.TextBox[] boxes = { this.txt_type, this.txt_accesspath, this.txt_servername, this.txt_catalog, this.txt_username, this.txt_password, this.txt_ipadd, this.txt_portno };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Anchor = System.Windows.Forms.AnchorStyles.Left;
                boxes[i].ReadOnly = true;
                boxes[i].Dock = System.Windows.Forms.DockStyle.Fill;
                this.tlp_details.Controls.Add(labels[i], 0, i);
                this.tlp_details.Controls.Add(boxes[i], 1, i);
            }
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ok.Location = new System.Drawing.Point(317, 250);
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.Text = "&Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_ok;
            this.ClientSize = new System.Drawing.Size(400, 282);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.tlp_details);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConnectionDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection Details";
            this.tlp_details.ResumeLayout(false);
            this.tlp_details.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlp_details;
        public System.Windows.Forms.Label lbl_type;
        public System.Windows.Forms.TextBox txt_type;
        public System.Windows.Forms.Label lbl_accesspath;
        public System.Windows.Forms.TextBox txt_accesspath;
        public System.Windows.Forms.Label lbl_servername;
        public System.Windows.Forms.TextBox txt_servername;
        public System.Windows.Forms.Label lbl_catalog;
        public System.Windows.Forms.TextBox txt_catalog;
        public System.Windows.Forms.Label lbl_username;
        public System.Windows.Forms.TextBox txt_username;
        public System.Windows.Forms.Label lbl_password;
        public System.Windows.Forms.TextBox txt_password;
        public System.Windows.Forms.Label lbl_ipadd;
        public System.Windows.Forms.TextBox txt_ipadd;
        public System.Windows.Forms.Label lbl_portno;
        public System.Windows.Forms.TextBox txt_portno;
        private System.Windows.Forms.Button btn_ok;
    }
}

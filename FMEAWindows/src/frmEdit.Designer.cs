namespace FMEAWindows
{
    partial class frmEdit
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
            this.lbl_processstepid = new System.Windows.Forms.Label();
            this.txt_processstepid = new System.Windows.Forms.TextBox();
            this.lblEdit = new System.Windows.Forms.Label();
            this.txtEdit = new System.Windows.Forms.TextBox();
            this.lblClassificationEdit = new System.Windows.Forms.Label();
            this.cmbClassificationEdit = new System.Windows.Forms.ComboBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbl_processstepid.AutoSize = true;
            this.lbl_processstepid.Location = new System.Drawing.Point(34, 22);
            this.lbl_processstepid.Text = "Process Step ID :";
            this.lbl_processstepid.Visible = false;
            this.txt_processstepid.Location = new System.Drawing.Point(130, 19);
            this.txt_processstepid.Size = new System.Drawing.Size(206, 20);
            this.txt_processstepid.TabIndex = 0;
            this.txt_processstepid.Visible = false;
            this.lblEdit.AutoSize = true;
            this.lblEdit.Location = new System.Drawing.Point(34, 49);
            this.lblEdit.Text = "Edit : ";
            this.txtEdit.Location = new System.Drawing.Point(130, 47);
            this.txtEdit.Multiline = true;
            this.txtEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEdit.Size = new System.Drawing.Size(206, 44);
            this.txtEdit.TabIndex = 1;
            this.txtEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEdit_KeyPress);
            this.lblClassificationEdit.AutoSize = true;
            this.lblClassificationEdit.Location = new System.Drawing.Point(34, 99);
            this.lblClassificationEdit.Text = "Classification : ";
            this.lblClassificationEdit.Visible = false;
            this.cmbClassificationEdit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClassificationEdit.Items.AddRange(new object[] {
            "- Select -",
            "Critical",
            "Key",
            "Major",
            "Significant"});
            this.cmbClassificationEdit.Location = new System.Drawing.Point(130, 96);
            this.cmbClassificationEdit.Size = new System.Drawing.Size(206, 21);
            this.cmbClassificationEdit.TabIndex = 2;
            this.cmbClassificationEdit.Visible = false;
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Location = new System.Drawing.Point(192, 132);
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 3;
            this.btn_ok.Text = "&Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(273, 132);
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 4;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btn_ok;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(356, 160);
            this.Controls.Add(this.lbl_processstepid);
            this.Controls.Add(this.txt_processstepid);
            this.Controls.Add(this.lblEdit);
            this.Controls.Add(this.txtEdit);
            this.Controls.Add(this.lblClassificationEdit);
            this.Controls.Add(this.cmbClassificationEdit);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Label lbl_processstepid;
        public System.Windows.Forms.TextBox txt_processstepid;
        public System.Windows.Forms.Label lblEdit;
        public System.Windows.Forms.TextBox txtEdit;
        public System.Windows.Forms.Label lblClassificationEdit;
        public System.Windows.Forms.ComboBox cmbClassificationEdit;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}

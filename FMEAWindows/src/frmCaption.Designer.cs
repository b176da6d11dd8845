namespace FMEAWindows
{
    partial class frmCaption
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
            this.label1 = new System.Windows.Forms.Label();
            this.txt_name = new System.Windows.Forms.TextBox();
            this.lbl_creator = new System.Windows.Forms.Label();
            this.txt_creator = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(90, 30);
            this.label1.Text = "Name : ";
            this.txt_name.Location = new System.Drawing.Point(105, 15);
            this.txt_name.Size = new System.Drawing.Size(220, 20);
            this.txt_name.TabIndex = 0;
            this.lbl_creator.Location = new System.Drawing.Point(12, 53);
            this.lbl_creator.Size = new System.Drawing.Size(90, 20);
            this.lbl_creator.Text = "Creator : ";
            this.txt_creator.Location = new System.Drawing.Point(105, 50);
            this.txt_creator.ReadOnly = true;
            this.txt_creator.Size = new System.Drawing.Size(220, 20);
            this.txt_creator.TabStop = false;
            this.btn_ok.Location = new System.Drawing.Point(169, 85);
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 1;
            this.btn_ok.Text = "&Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(250, 85);
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(340, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_name);
            this.Controls.Add(this.lbl_creator);
            this.Controls.Add(this.txt_creator);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCaption";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Name";
            this.Load += new System.EventHandler(this.frmCaption_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txt_name;
        private System.Windows.Forms.Label lbl_creator;
        public System.Windows.Forms.TextBox txt_creator;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}

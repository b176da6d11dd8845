namespace FMEAWindows
{
    partial class frmAdd
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdd));
            this.lblAdd = new System.Windows.Forms.Label();
            this.txtAdd = new System.Windows.Forms.TextBox();
            this.lblStarFmeaNo = new System.Windows.Forms.Label();
            this.lblErrMsg = new System.Windows.Forms.Label();
            this.lblStar = new System.Windows.Forms.Label();
            this.lblClassification = new System.Windows.Forms.Label();
            this.cmbClassification = new System.Windows.Forms.ComboBox();
            this.lbl_processstepid = new System.Windows.Forms.Label();
            this.txt_processid = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lblStarProcessStepID = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblAdd
            // 
            this.lblAdd.AutoSize = true;
            this.lblAdd.Location = new System.Drawing.Point(34, 49);
            this.lblAdd.Name = "lblAdd";
            this.lblAdd.Size = new System.Drawing.Size(35, 13);
            this.lblAdd.TabIndex = 1;
            this.lblAdd.Text = "Add : ";
            // 
            // txtAdd
            // 
            this.txtAdd.Location = new System.Drawing.Point(130, 47);
            this.txtAdd.Multiline = true;
            this.txtAdd.Name = "txtAdd";
            this.txtAdd.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAdd.Size = new System.Drawing.Size(206, 44);
            this.txtAdd.TabIndex = 1;
            this.txtAdd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAdd_KeyPress);
            // 
            // lblStarFmeaNo
            // 
            this.lblStarFmeaNo.AutoSize = true;
            this.lblStarFmeaNo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarFmeaNo.ForeColor = System.Drawing.Color.Red;
            this.lblStarFmeaNo.Location = new System.Drawing.Point(337, 49);
            this.lblStarFmeaNo.Name = "lblStarFmeaNo";
            this.lblStarFmeaNo.Size = new System.Drawing.Size(16, 14);
            this.lblStarFmeaNo.TabIndex = 21;
            this.lblStarFmeaNo.Text = "*";
            // 
            // lblErrMsg
            // 
            this.lblErrMsg.AutoSize = true;
            this.lblErrMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrMsg.ForeColor = System.Drawing.Color.Black;
            this.lblErrMsg.Location = new System.Drawing.Point(13, 0);
            this.lblErrMsg.Name = "lblErrMsg";
            this.lblErrMsg.Size = new System.Drawing.Size(140, 13);
            this.lblErrMsg.TabIndex = 20;
            this.lblErrMsg.Text = "Indicates Compulsory Fields.";
            // 
            // lblStar
            // 
            this.lblStar.AutoSize = true;
            this.lblStar.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar.ForeColor = System.Drawing.Color.Red;
            this.lblStar.Location = new System.Drawing.Point(-1, 0);
            this.lblStar.Name = "lblStar";
            this.lblStar.Size = new System.Drawing.Size(16, 14);
            this.lblStar.TabIndex = 19;
            this.lblStar.Text = "*";
            // 
            // lblClassification
            // 
            this.lblClassification.AutoSize = true;
            this.lblClassification.Location = new System.Drawing.Point(34, 99);
            this.lblClassification.Name = "lblClassification";
            this.lblClassification.Size = new System.Drawing.Size(77, 13);
            this.lblClassification.TabIndex = 22;
            this.lblClassification.Text = "Classification : ";
            this.lblClassification.Visible = false;
            // 
            // cmbClassification
            // 
            this.cmbClassification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClassification.FormattingEnabled = true;
            this.cmbClassification.Items.AddRange(new object[] {
            "- Select -",
            "Critical",
            "Key",
            "Major",
            "Significant"});
            this.cmbClassification.Location = new System.Drawing.Point(130, 96);
            this.cmbClassification.Name = "cmbClassification";
            this.cmbClassification.Size = new System.Drawing.Size(206, 21);
            this.cmbClassification.TabIndex = 2;
            this.cmbClassification.Visible = false;
            // 
            // lbl_processstepid
            // 
            this.lbl_processstepid.AutoSize = true;
            this.lbl_processstepid.Location = new System.Drawing.Point(34, 22);
            this.lbl_processstepid.Name = "lbl_processstepid";
            this.lbl_processstepid.Size = new System.Drawing.Size(90, 13);
            this.lbl_processstepid.TabIndex = 23;
            this.lbl_processstepid.Text = "Process Step ID :";
            this.lbl_processstepid.Visible = false;
            // 
            // txt_processid
            // 
            this.txt_processid.Location = new System.Drawing.Point(130, 19);
            this.txt_processid.Name = "txt_processid";
            this.txt_processid.Size = new System.Drawing.Size(206, 20);
            this.txt_processid.TabIndex = 0;
            this.txt_processid.Visible = false;
            // 
            // btn_ok
            // 
            this.btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Location = new System.Drawing.Point(192, 132);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 3;
            this.btn_ok.Text = "&Ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(273, 132);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 4;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            // 
            // lblStarProcessStepID
            // 
            this.lblStarProcessStepID.AutoSize = true;
            this.lblStarProcessStepID.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarProcessStepID.ForeColor = System.Drawing.Color.Red;
            this.lblStarProcessStepID.Location = new System.Drawing.Point(337, 19);
            this.lblStarProcessStepID.Name = "lblStarProcessStepID";
            this.lblStarProcessStepID.Size = new System.Drawing.Size(16, 14);
            this.lblStarProcessStepID.TabIndex = 24;
            this.lblStarProcessStepID.Text = "*";
            this.lblStarProcessStepID.Visible = false;
            // 
            // frmAdd
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(356, 160);
            this.Controls.Add(this.lblStarProcessStepID);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.txt_processid);
            this.Controls.Add(this.lbl_processstepid);
            this.Controls.Add(this.cmbClassification);
            this.Controls.Add(this.lblClassification);
            this.Controls.Add(this.lblStarFmeaNo);
            this.Controls.Add(this.lblErrMsg);
            this.Controls.Add(this.lblStar);
            this.Controls.Add(this.txtAdd);
            this.Controls.Add(this.lblAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add";
            this.Load += new System.EventHandler(this.frmAdd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label lblAdd;
        public System.Windows.Forms.TextBox txtAdd;
        public System.Windows.Forms.Label lblStarFmeaNo;
        private System.Windows.Forms.Label lblErrMsg;
        private System.Windows.Forms.Label lblStar;
        public System.Windows.Forms.Label lblClassification;
        public System.Windows.Forms.ComboBox cmbClassification;
        public System.Windows.Forms.Label lbl_processstepid;
        public System.Windows.Forms.TextBox txt_processid;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
        public System.Windows.Forms.Label lblStarProcessStepID;
    }
}

namespace FMEAWindows
{
    partial class frmSaveAs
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSaveAs));
            this.lblStarDesi = new System.Windows.Forms.Label();
            this.lblStarFmeaDt = new System.Windows.Forms.Label();
            this.lblStarKeyDt = new System.Windows.Forms.Label();
            this.lblStarFmeaType = new System.Windows.Forms.Label();
            this.lblStarFmeaNo = new System.Windows.Forms.Label();
            this.lblErrMsg = new System.Windows.Forms.Label();
            this.lblStar = new System.Windows.Forms.Label();
            this.txtMYP = new System.Windows.Forms.TextBox();
            this.txtPrepBy = new System.Windows.Forms.TextBox();
            this.lblMYP = new System.Windows.Forms.Label();
            this.lblPrepBy = new System.Windows.Forms.Label();
            this.lblDesignResp = new System.Windows.Forms.Label();
            this.lblKeyDate = new System.Windows.Forms.Label();
            this.lblFmeaDate = new System.Windows.Forms.Label();
            this.lblSystemName = new System.Windows.Forms.Label();
            this.lblFmeaType = new System.Windows.Forms.Label();
            this.lblFmeaDesc = new System.Windows.Forms.Label();
            this.lblFmeaNo = new System.Windows.Forms.Label();
            this.txtDesignResp = new System.Windows.Forms.TextBox();
            this.txtSystemName = new System.Windows.Forms.TextBox();
            this.txtFmeaType = new System.Windows.Forms.TextBox();
            this.txtFmeaDesc = new System.Windows.Forms.TextBox();
            this.txtFmeaNo = new System.Windows.Forms.TextBox();
            this.dtpKeyDate = new System.Windows.Forms.DateTimePicker();
            this.dtpFmeaDate = new System.Windows.Forms.DateTimePicker();
            this.lblStarPrepBy = new System.Windows.Forms.Label();
            this.cmbEditPriviledge = new System.Windows.Forms.ComboBox();
            this.lblEditPriviledge = new System.Windows.Forms.Label();
            this.rdbNotReleased = new System.Windows.Forms.RadioButton();
            this.rdbReleased = new System.Windows.Forms.RadioButton();
            this.lblFMEAStatus = new System.Windows.Forms.Label();
            this.btn_SaveAs = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStarDesi
            // 
            this.lblStarDesi.AutoSize = true;
            this.lblStarDesi.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarDesi.ForeColor = System.Drawing.Color.Red;
            this.lblStarDesi.Location = new System.Drawing.Point(125, 154);
            this.lblStarDesi.Name = "lblStarDesi";
            this.lblStarDesi.Size = new System.Drawing.Size(16, 14);
            this.lblStarDesi.TabIndex = 49;
            this.lblStarDesi.Text = "*";
            // 
            // lblStarFmeaDt
            // 
            this.lblStarFmeaDt.AutoSize = true;
            this.lblStarFmeaDt.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarFmeaDt.ForeColor = System.Drawing.Color.Red;
            this.lblStarFmeaDt.Location = new System.Drawing.Point(125, 124);
            this.lblStarFmeaDt.Name = "lblStarFmeaDt";
            this.lblStarFmeaDt.Size = new System.Drawing.Size(16, 14);
            this.lblStarFmeaDt.TabIndex = 48;
            this.lblStarFmeaDt.Text = "*";
            // 
            // lblStarKeyDt
            // 
            this.lblStarKeyDt.AutoSize = true;
            this.lblStarKeyDt.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarKeyDt.ForeColor = System.Drawing.Color.Red;
            this.lblStarKeyDt.Location = new System.Drawing.Point(490, 124);
            this.lblStarKeyDt.Name = "lblStarKeyDt";
            this.lblStarKeyDt.Size = new System.Drawing.Size(16, 14);
            this.lblStarKeyDt.TabIndex = 47;
            this.lblStarKeyDt.Text = "*";
            // 
            // lblStarFmeaType
            // 
            this.lblStarFmeaType.AutoSize = true;
            this.lblStarFmeaType.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarFmeaType.ForeColor = System.Drawing.Color.Red;
            this.lblStarFmeaType.Location = new System.Drawing.Point(125, 94);
            this.lblStarFmeaType.Name = "lblStarFmeaType";
            this.lblStarFmeaType.Size = new System.Drawing.Size(16, 14);
            this.lblStarFmeaType.TabIndex = 46;
            this.lblStarFmeaType.Text = "*";
            // 
            // lblStarFmeaNo
            // 
            this.lblStarFmeaNo.AutoSize = true;
            this.lblStarFmeaNo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarFmeaNo.ForeColor = System.Drawing.Color.Red;
            this.lblStarFmeaNo.Location = new System.Drawing.Point(125, 29);
            this.lblStarFmeaNo.Name = "lblStarFmeaNo";
            this.lblStarFmeaNo.Size = new System.Drawing.Size(16, 14);
            this.lblStarFmeaNo.TabIndex = 45;
            this.lblStarFmeaNo.Text = "*";
            // 
            // lblErrMsg
            // 
            this.lblErrMsg.AutoSize = true;
            this.lblErrMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrMsg.ForeColor = System.Drawing.Color.Black;
            this.lblErrMsg.Location = new System.Drawing.Point(26, 6);
            this.lblErrMsg.Name = "lblErrMsg";
            this.lblErrMsg.Size = new System.Drawing.Size(137, 13);
            this.lblErrMsg.TabIndex = 44;
            this.lblErrMsg.Text = "Indicates Compulsory Fields";
            // 
            // lblStar
            // 
            this.lblStar.AutoSize = true;
            this.lblStar.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar.ForeColor = System.Drawing.Color.Red;
            this.lblStar.Location = new System.Drawing.Point(12, 6);
            this.lblStar.Name = "lblStar";
            this.lblStar.Size = new System.Drawing.Size(16, 14);
            this.lblStar.TabIndex = 43;
            this.lblStar.Text = "*";
            // 
            // txtMYP
            // 
            this.txtMYP.Location = new System.Drawing.Point(144, 182);
            this.txtMYP.Name = "txtMYP";
            this.txtMYP.Size = new System.Drawing.Size(184, 20);
            this.txtMYP.TabIndex = 8;
            // 
            // txtPrepBy
            // 
            this.txtPrepBy.Location = new System.Drawing.Point(509, 152);
            this.txtPrepBy.Name = "txtPrepBy";
            this.txtPrepBy.Size = new System.Drawing.Size(184, 20);
            this.txtPrepBy.TabIndex = 7;
            // 
            // lblMYP
            // 
            this.lblMYP.AutoSize = true;
            this.lblMYP.Location = new System.Drawing.Point(11, 185);
            this.lblMYP.Name = "lblMYP";
            this.lblMYP.Size = new System.Drawing.Size(112, 13);
            this.lblMYP.TabIndex = 42;
            this.lblMYP.Text = "Model Year Program : ";
            // 
            // lblPrepBy
            // 
            this.lblPrepBy.AutoSize = true;
            this.lblPrepBy.Location = new System.Drawing.Point(335, 155);
            this.lblPrepBy.Name = "lblPrepBy";
            this.lblPrepBy.Size = new System.Drawing.Size(74, 13);
            this.lblPrepBy.TabIndex = 41;
            this.lblPrepBy.Text = "Prepared By : ";
            // 
            // lblDesignResp
            // 
            this.lblDesignResp.AutoSize = true;
            this.lblDesignResp.Location = new System.Drawing.Point(10, 155);
            this.lblDesignResp.Name = "lblDesignResp";
            this.lblDesignResp.Size = new System.Drawing.Size(121, 13);
            this.lblDesignResp.TabIndex = 40;
            this.lblDesignResp.Text = "Process Responsibility : ";
            // 
            // lblKeyDate
            // 
            this.lblKeyDate.AutoSize = true;
            this.lblKeyDate.Location = new System.Drawing.Point(335, 125);
            this.lblKeyDate.Name = "lblKeyDate";
            this.lblKeyDate.Size = new System.Drawing.Size(60, 13);
            this.lblKeyDate.TabIndex = 39;
            this.lblKeyDate.Text = "Key Date : ";
            // 
            // lblFmeaDate
            // 
            this.lblFmeaDate.AutoSize = true;
            this.lblFmeaDate.Location = new System.Drawing.Point(11, 125);
            this.lblFmeaDate.Name = "lblFmeaDate";
            this.lblFmeaDate.Size = new System.Drawing.Size(68, 13);
            this.lblFmeaDate.TabIndex = 38;
            this.lblFmeaDate.Text = "Fmea Date : ";
            // 
            // lblSystemName
            // 
            this.lblSystemName.AutoSize = true;
            this.lblSystemName.Location = new System.Drawing.Point(335, 95);
            this.lblSystemName.Name = "lblSystemName";
            this.lblSystemName.Size = new System.Drawing.Size(165, 13);
            this.lblSystemName.TabIndex = 36;
            this.lblSystemName.Text = "System/Subsystem/Component : ";
            // 
            // lblFmeaType
            // 
            this.lblFmeaType.AutoSize = true;
            this.lblFmeaType.Location = new System.Drawing.Point(11, 95);
            this.lblFmeaType.Name = "lblFmeaType";
            this.lblFmeaType.Size = new System.Drawing.Size(72, 13);
            this.lblFmeaType.TabIndex = 34;
            this.lblFmeaType.Text = "FMEA Type : ";
            // 
            // lblFmeaDesc
            // 
            this.lblFmeaDesc.AutoSize = true;
            this.lblFmeaDesc.Location = new System.Drawing.Point(335, 30);
            this.lblFmeaDesc.Name = "lblFmeaDesc";
            this.lblFmeaDesc.Size = new System.Drawing.Size(101, 13);
            this.lblFmeaDesc.TabIndex = 32;
            this.lblFmeaDesc.Text = "FMEA Description : ";
            // 
            // lblFmeaNo
            // 
            this.lblFmeaNo.AutoSize = true;
            this.lblFmeaNo.Location = new System.Drawing.Point(11, 30);
            this.lblFmeaNo.Name = "lblFmeaNo";
            this.lblFmeaNo.Size = new System.Drawing.Size(85, 13);
            this.lblFmeaNo.TabIndex = 31;
            this.lblFmeaNo.Text = "FMEA Number : ";
            // 
            // txtDesignResp
            // 
            this.txtDesignResp.Location = new System.Drawing.Point(144, 152);
            this.txtDesignResp.Name = "txtDesignResp";
            this.txtDesignResp.ReadOnly = true;
            this.txtDesignResp.Size = new System.Drawing.Size(184, 20);
            this.txtDesignResp.TabIndex = 6;
            // 
            // txtSystemName
            // 
            this.txtSystemName.Location = new System.Drawing.Point(507, 94);
            this.txtSystemName.Name = "txtSystemName";
            this.txtSystemName.Size = new System.Drawing.Size(184, 20);
            this.txtSystemName.TabIndex = 3;
            // 
            // txtFmeaType
            // 
            this.txtFmeaType.Location = new System.Drawing.Point(144, 92);
            this.txtFmeaType.Name = "txtFmeaType";
            this.txtFmeaType.Size = new System.Drawing.Size(184, 20);
            this.txtFmeaType.TabIndex = 2;
            // 
            // txtFmeaDesc
            // 
            this.txtFmeaDesc.Location = new System.Drawing.Point(507, 27);
            this.txtFmeaDesc.Multiline = true;
            this.txtFmeaDesc.Name = "txtFmeaDesc";
            this.txtFmeaDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFmeaDesc.Size = new System.Drawing.Size(184, 55);
            this.txtFmeaDesc.TabIndex = 1;
            this.txtFmeaDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFmeaDesc_KeyPress);
            // 
            // txtFmeaNo
            // 
            this.txtFmeaNo.Location = new System.Drawing.Point(144, 27);
            this.txtFmeaNo.Name = "txtFmeaNo";
            this.txtFmeaNo.Size = new System.Drawing.Size(184, 20);
            this.txtFmeaNo.TabIndex = 0;
            // 
            // dtpKeyDate
            // 
            this.dtpKeyDate.CustomFormat = "MM/dd/yyyy";
            this.dtpKeyDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpKeyDate.Location = new System.Drawing.Point(509, 122);
            this.dtpKeyDate.Name = "dtpKeyDate";
            this.dtpKeyDate.Size = new System.Drawing.Size(184, 20);
            this.dtpKeyDate.TabIndex = 5;
            // 
            // dtpFmeaDate
            // 
            this.dtpFmeaDate.CustomFormat = "MM/dd/yyyy";
            this.dtpFmeaDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFmeaDate.Location = new System.Drawing.Point(144, 122);
            this.dtpFmeaDate.Name = "dtpFmeaDate";
            this.dtpFmeaDate.Size = new System.Drawing.Size(184, 20);
            this.dtpFmeaDate.TabIndex = 4;
            // 
            // lblStarPrepBy
            // 
            this.lblStarPrepBy.AutoSize = true;
            this.lblStarPrepBy.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarPrepBy.ForeColor = System.Drawing.Color.Red;
            this.lblStarPrepBy.Location = new System.Drawing.Point(490, 154);
            this.lblStarPrepBy.Name = "lblStarPrepBy";
            this.lblStarPrepBy.Size = new System.Drawing.Size(16, 14);
            this.lblStarPrepBy.TabIndex = 50;
            this.lblStarPrepBy.Text = "*";
            // 
            // cmbEditPriviledge
            // 
            this.cmbEditPriviledge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEditPriviledge.FormattingEnabled = true;
            this.cmbEditPriviledge.Items.AddRange(new object[] {
            "Allow All",
            "Allow Core Team Members",
            "Allow only Owners"});
            this.cmbEditPriviledge.Location = new System.Drawing.Point(509, 182);
            this.cmbEditPriviledge.Name = "cmbEditPriviledge";
            this.cmbEditPriviledge.Size = new System.Drawing.Size(184, 21);
            this.cmbEditPriviledge.TabIndex = 9;
            // 
            // lblEditPriviledge
            // 
            this.lblEditPriviledge.AutoSize = true;
            this.lblEditPriviledge.Location = new System.Drawing.Point(335, 185);
            this.lblEditPriviledge.Name = "lblEditPriviledge";
            this.lblEditPriviledge.Size = new System.Drawing.Size(77, 13);
            this.lblEditPriviledge.TabIndex = 52;
            this.lblEditPriviledge.Text = "Edit Privilege : ";
            // 
            // rdbNotReleased
            // 
            this.rdbNotReleased.AutoSize = true;
            this.rdbNotReleased.Location = new System.Drawing.Point(220, 212);
            this.rdbNotReleased.Name = "rdbNotReleased";
            this.rdbNotReleased.Size = new System.Drawing.Size(90, 17);
            this.rdbNotReleased.TabIndex = 11;
            this.rdbNotReleased.Text = "Not Released";
            this.rdbNotReleased.UseVisualStyleBackColor = true;
            this.rdbNotReleased.Visible = false;
            // 
            // rdbReleased
            // 
            this.rdbReleased.AutoSize = true;
            this.rdbReleased.Checked = true;
            this.rdbReleased.Location = new System.Drawing.Point(144, 212);
            this.rdbReleased.Name = "rdbReleased";
            this.rdbReleased.Size = new System.Drawing.Size(70, 17);
            this.rdbReleased.TabIndex = 10;
            this.rdbReleased.TabStop = true;
            this.rdbReleased.Text = "Released";
            this.rdbReleased.UseVisualStyleBackColor = true;
            this.rdbReleased.Visible = false;
            // 
            // lblFMEAStatus
            // 
            this.lblFMEAStatus.AutoSize = true;
            this.lblFMEAStatus.Location = new System.Drawing.Point(12, 214);
            this.lblFMEAStatus.Name = "lblFMEAStatus";
            this.lblFMEAStatus.Size = new System.Drawing.Size(78, 13);
            this.lblFMEAStatus.TabIndex = 55;
            this.lblFMEAStatus.Text = "FMEA Status : ";
            this.lblFMEAStatus.Visible = false;
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_SaveAs.Location = new System.Drawing.Point(537, 228);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveAs.TabIndex = 12;
            this.btn_SaveAs.Text = "&Save As...";
            this.btn_SaveAs.UseVisualStyleBackColor = true;
            this.btn_SaveAs.Click += new System.EventHandler(this.btn_SaveAs_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(618, 228);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 13;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // frmSaveAs
            // 
            this.AcceptButton = this.btn_SaveAs;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(705, 256);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_SaveAs);
            this.Controls.Add(this.rdbNotReleased);
            this.Controls.Add(this.rdbReleased);
            this.Controls.Add(this.lblFMEAStatus);
            this.Controls.Add(this.cmbEditPriviledge);
            this.Controls.Add(this.lblEditPriviledge);
            this.Controls.Add(this.lblStarPrepBy);
            this.Controls.Add(this.lblStarDesi);
            this.Controls.Add(this.lblStarFmeaDt);
            this.Controls.Add(this.lblStarKeyDt);
            this.Controls.Add(this.lblStarFmeaType);
            this.Controls.Add(this.lblStarFmeaNo);
            this.Controls.Add(this.lblErrMsg);
            this.Controls.Add(this.lblStar);
            this.Controls.Add(this.txtMYP);
            this.Controls.Add(this.txtPrepBy);
            this.Controls.Add(this.lblMYP);
            this.Controls.Add(this.lblPrepBy);
            this.Controls.Add(this.lblDesignResp);
            this.Controls.Add(this.lblKeyDate);
            this.Controls.Add(this.lblFmeaDate);
            this.Controls.Add(this.lblSystemName);
            this.Controls.Add(this.lblFmeaType);
            this.Controls.Add(this.lblFmeaDesc);
            this.Controls.Add(this.lblFmeaNo);
            this.Controls.Add(this.txtDesignResp);
            this.Controls.Add(this.txtSystemName);
            this.Controls.Add(this.txtFmeaType);
            this.Controls.Add(this.txtFmeaDesc);
            this.Controls.Add(this.txtFmeaNo);
            this.Controls.Add(this.dtpKeyDate);
            this.Controls.Add(this.dtpFmeaDate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSaveAs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Save As...";
            this.Load += new System.EventHandler(this.frmSaveAs_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblStarDesi;
        private System.Windows.Forms.Label lblStarFmeaDt;
        private System.Windows.Forms.Label lblStarKeyDt;
        private System.Windows.Forms.Label lblStarFmeaType;
        private System.Windows.Forms.Label lblStarFmeaNo;
        private System.Windows.Forms.Label lblErrMsg;
        private System.Windows.Forms.Label lblStar;
        public System.Windows.Forms.TextBox txtMYP;
        public System.Windows.Forms.TextBox txtPrepBy;
        private System.Windows.Forms.Label lblMYP;
        private System.Windows.Forms.Label lblPrepBy;
        private System.Windows.Forms.Label lblKeyDate;
        private System.Windows.Forms.Label lblFmeaDate;
        private System.Windows.Forms.Label lblFmeaType;
        private System.Windows.Forms.Label lblFmeaDesc;
        private System.Windows.Forms.Label lblFmeaNo;
        public System.Windows.Forms.TextBox txtDesignResp;
        public System.Windows.Forms.TextBox txtSystemName;
        public System.Windows.Forms.TextBox txtFmeaType;
        public System.Windows.Forms.TextBox txtFmeaDesc;
        public System.Windows.Forms.TextBox txtFmeaNo;
        public System.Windows.Forms.DateTimePicker dtpKeyDate;
        public System.Windows.Forms.DateTimePicker dtpFmeaDate;
        private System.Windows.Forms.Label lblStarPrepBy;
        public System.Windows.Forms.Label lblDesignResp;
        public System.Windows.Forms.Label lblSystemName;
        public System.Windows.Forms.ComboBox cmbEditPriviledge;
        private System.Windows.Forms.Label lblEditPriviledge;
        public System.Windows.Forms.RadioButton rdbNotReleased;
        public System.Windows.Forms.RadioButton rdbReleased;
        private System.Windows.Forms.Label lblFMEAStatus;
        private System.Windows.Forms.Button btn_SaveAs;
        private System.Windows.Forms.Button btn_Cancel;
    }
}

namespace FMEAWindows
{
    partial class frmUpdateFMEADetails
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
            this.tlpFields = new System.Windows.Forms.TableLayoutPanel();
            this.lblFmeaNo = new System.Windows.Forms.Label();
            this.txtFmeaNo = new System.Windows.Forms.TextBox();
            this.lblFmeaDesc = new System.Windows.Forms.Label();
            this.txtFmeaDesc = new System.Windows.Forms.TextBox();
            this.lblFmeaType = new System.Windows.Forms.Label();
            this.txtFmeaType = new System.Windows.Forms.TextBox();
            this.lblSystemName = new System.Windows.Forms.Label();
            this.txtSystemName = new System.Windows.Forms.TextBox();
            this.lblFmeaDate = new System.Windows.Forms.Label();
            this.dtpFmeaDate = new System.Windows.Forms.DateTimePicker();
            this.lblKeyDate = new System.Windows.Forms.Label();
            this.dtpKeyDate = new System.Windows.Forms.DateTimePicker();
            this.lblDesignResp = new System.Windows.Forms.Label();
            this.txtDesignResp = new System.Windows.Forms.TextBox();
            this.btn_addcoreteam = new System.Windows.Forms.Button();
            this.lblPrepBy = new System.Windows.Forms.Label();
            this.txtPrepBy = new System.Windows.Forms.TextBox();
            this.lblMYP = new System.Windows.Forms.Label();
            this.txtMYP = new System.Windows.Forms.TextBox();
            this.lblFmeaStatus = new System.Windows.Forms.Label();
            this.pnlStatus = new System.Windows.Forms.FlowLayoutPanel();
            this.rdbReleased = new System.Windows.Forms.RadioButton();
            this.rdbNotReleased = new System.Windows.Forms.RadioButton();
            this.lblEditPriviledge = new System.Windows.Forms.Label();
            this.cmbEditPriviledge = new System.Windows.Forms.ComboBox();
            this.lblCustomHeaderFields = new System.Windows.Forms.Label();
            this.lblCustomFieldMsg = new System.Windows.Forms.Label();
            this.dgvCustomFieldValues = new System.Windows.Forms.DataGridView();
            this.colCustomFieldNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCustomFieldValues = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.tlpFields.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustomFieldValues)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.lblFmeaNo.Text = "FMEA Number * : ";
            this.lblFmeaDesc.Text = "FMEA Description : ";
            this.txtFmeaDesc.Multiline = true;
            this.txtFmeaDesc.Height = 40;
            this.txtFmeaDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFmeaDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFmeaDesc_KeyPress);
            this.lblFmeaType.Text = "FMEA Type : ";
            this.txtFmeaType.ReadOnly = true;
            this.lblSystemName.Text = "System/Subsystem/Component : ";
            this.lblFmeaDate.Text = "FMEA Date * : ";
            this.dtpFmeaDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.lblKeyDate.Text = "Key Date * : ";
            this.dtpKeyDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.lblDesignResp.Text = "Design Responsibility * : ";
            this.txtDesignResp.ReadOnly = true;
            this.btn_addcoreteam.AutoSize = true;
            this.btn_addcoreteam.Text = "&Owner(s)";
            this.btn_addcoreteam.UseVisualStyleBackColor = true;
            this.btn_addcoreteam.Click += new System.EventHandler(this.btn_addcoreteam_Click);
            this.lblPrepBy.Text = "Prepared By * : ";
            this.lblMYP.Text = "Model/Year/Program : ";
            this.lblFmeaStatus.Text = "FMEA Status : ";
            this.rdbReleased.AutoSize = true;
            this.rdbReleased.Text = "Released";
            this.rdbNotReleased.AutoSize = true;
            this.rdbNotReleased.Text = "Not Released";
            this.pnlStatus.AutoSize = true;
            this.pnlStatus.Controls.Add(this.rdbReleased);
            this.pnlStatus.Controls.Add(this.rdbNotReleased);
            this.lblEditPriviledge.Text = "Edit Privilege : ";
            this.cmbEditPriviledge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEditPriviledge.Items.AddRange(new object[] {
            "Allow All",
            "Allow Core Team Members",
            "Allow only Owners"});
            this.tlpFields.AutoSize = true;
            this.tlpFields.ColumnCount = 3;
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFields.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpFields.Padding = new System.Windows.Forms.Padding(6);
            System.Windows.Forms.Label[] labels = { this.lblFmeaNo, this.lblFmeaDesc, this.lblFmeaType, this.lblSystemName, this.lblFmeaDate, this.lblKeyDate, this.lblDesignResp, this.lblPrepBy, this.lblMYP, this.lblFmeaStatus, this.lblEditPriviledge };
            System.Windows.Forms.Control[] fields = { this.txtFmeaNo, this.txtFmeaDesc, this.txtFmeaType, this.txtSystemName, this.dtpFmeaDate, this.dtpKeyDate, this.txtDesignResp, this.txtPrepBy, this.txtMYP, this.pnlStatus, this.cmbEditPriviledge };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Anchor = System.Windows.Forms.AnchorStyles.Left;
                fields[i].Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
                fields[i].TabIndex = i;
                this.tlpFields.Controls.Add(labels[i], 0, i);
                this.tlpFields.Controls.Add(fields[i], 1, i);
            }
            this.tlpFields.Controls.Add(this.btn_addcoreteam, 2, 6);
            this.tlpFields.Controls.Add(this.lblCustomHeaderFields, 0, labels.Length);
            this.tlpFields.Controls.Add(this.lblCustomFieldMsg, 1, labels.Length);
            this.lblCustomHeaderFields.AutoSize = true;
            this.lblCustomHeaderFields.Text = "Custom Header Fields : ";
            this.lblCustomFieldMsg.AutoSize = true;
            this.lblCustomFieldMsg.Text = "Administrator has not defined any Custom Fields for FMEA.";
            this.lblCustomFieldMsg.Visible = false;
            this.dgvCustomFieldValues.AllowUserToAddRows = false;
            this.dgvCustomFieldValues.AllowUserToDeleteRows = false;
            this.dgvCustomFieldValues.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCustomFieldValues.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCustomFieldValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCustomFieldNames,
            this.colCustomFieldValues});
            this.dgvCustomFieldValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCustomFieldValues.Name = "dgvCustomFieldValues";
            this.dgvCustomFieldValues.RowHeadersVisible = false;
            this.colCustomFieldNames.HeaderText = "Name";
            this.colCustomFieldNames.Name = "colCustomFieldNames";
            this.colCustomFieldNames.ReadOnly = true;
            this.colCustomFieldValues.HeaderText = "Value";
            this.colCustomFieldValues.Name = "colCustomFieldValues";
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Size = new System.Drawing.Size(520, 34);
            this.pnlButtons.Controls.Add(this.btn_cancel);
            this.pnlButtons.Controls.Add(this.btn_save);
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.Text = "&Save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(520, 560);
            this.Controls.Add(this.dgvCustomFieldValues);
            this.Controls.Add(this.tlpFields);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmUpdateFMEADetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update FMEA Details";
            this.Load += new System.EventHandler(this.frmUpdateFMEADetails_Load);
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.tlpFields.ResumeLayout(false);
            this.tlpFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustomFieldValues)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpFields;
        private System.Windows.Forms.Label lblFmeaNo;
        public System.Windows.Forms.TextBox txtFmeaNo;
        private System.Windows.Forms.Label lblFmeaDesc;
        public System.Windows.Forms.TextBox txtFmeaDesc;
        private System.Windows.Forms.Label lblFmeaType;
        public System.Windows.Forms.TextBox txtFmeaType;
        public System.Windows.Forms.Label lblSystemName;
        public System.Windows.Forms.TextBox txtSystemName;
        private System.Windows.Forms.Label lblFmeaDate;
        public System.Windows.Forms.DateTimePicker dtpFmeaDate;
        private System.Windows.Forms.Label lblKeyDate;
        public System.Windows.Forms.DateTimePicker dtpKeyDate;
        public System.Windows.Forms.Label lblDesignResp;
        public System.Windows.Forms.TextBox txtDesignResp;
        private System.Windows.Forms.Button btn_addcoreteam;
        private System.Windows.Forms.Label lblPrepBy;
        public System.Windows.Forms.TextBox txtPrepBy;
        private System.Windows.Forms.Label lblMYP;
        public System.Windows.Forms.TextBox txtMYP;
        private System.Windows.Forms.Label lblFmeaStatus;
        private System.Windows.Forms.FlowLayoutPanel pnlStatus;
        public System.Windows.Forms.RadioButton rdbReleased;
        public System.Windows.Forms.RadioButton rdbNotReleased;
        private System.Windows.Forms.Label lblEditPriviledge;
        public System.Windows.Forms.ComboBox cmbEditPriviledge;
        private System.Windows.Forms.Label lblCustomHeaderFields;
        private System.Windows.Forms.Label lblCustomFieldMsg;
        public System.Windows.Forms.DataGridView dgvCustomFieldValues;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCustomFieldNames;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCustomFieldValues;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_cancel;
    }
}

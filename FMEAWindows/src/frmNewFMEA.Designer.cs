namespace FMEAWindows
{
    partial class frmNewFMEA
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewFMEA));
            this.pnlFMEAFields = new System.Windows.Forms.Panel();
            this.btn_addcoreteam = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.lblCustomFieldMsg = new System.Windows.Forms.Label();
            this.lblCustomHeaderFields = new System.Windows.Forms.Label();
            this.dgvCustomFieldValues = new System.Windows.Forms.DataGridView();
            this.colCustomFieldNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCustomFieldValues = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cmbEditPriviledge = new System.Windows.Forms.ComboBox();
            this.lblEditPriviledge = new System.Windows.Forms.Label();
            this.pbOwnersCoreTeam = new System.Windows.Forms.PictureBox();
            this.lblStarPrepBy = new System.Windows.Forms.Label();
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
            this.txtSystemName = new System.Windows.Forms.TextBox();
            this.txtFmeaType = new System.Windows.Forms.TextBox();
            this.txtFmeaDesc = new System.Windows.Forms.TextBox();
            this.txtFmeaNo = new System.Windows.Forms.TextBox();
            this.dtpKeyDate = new System.Windows.Forms.DateTimePicker();
            this.dtpFmeaDate = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbReleased = new System.Windows.Forms.RadioButton();
            this.rdbNotReleased = new System.Windows.Forms.RadioButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlFMEAFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustomFieldValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOwnersCoreTeam)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFMEAFields
            // 
            this.pnlFMEAFields.AutoSize = true;
            this.pnlFMEAFields.BackColor = System.Drawing.SystemColors.Menu;
            this.pnlFMEAFields.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlFMEAFields.Controls.Add(this.btn_addcoreteam);
            this.pnlFMEAFields.Controls.Add(this.btn_cancel);
            this.pnlFMEAFields.Controls.Add(this.btn_save);
            this.pnlFMEAFields.Controls.Add(this.lblCustomFieldMsg);
            this.pnlFMEAFields.Controls.Add(this.lblCustomHeaderFields);
            this.pnlFMEAFields.Controls.Add(this.dgvCustomFieldValues);
            this.pnlFMEAFields.Controls.Add(this.cmbEditPriviledge);
            this.pnlFMEAFields.Controls.Add(this.lblEditPriviledge);
            this.pnlFMEAFields.Controls.Add(this.pbOwnersCoreTeam);
            this.pnlFMEAFields.Controls.Add(this.lblStarPrepBy);
            this.pnlFMEAFields.Controls.Add(this.lblStarDesi);
            this.pnlFMEAFields.Controls.Add(this.lblStarFmeaDt);
            this.pnlFMEAFields.Controls.Add(this.lblStarKeyDt);
            this.pnlFMEAFields.Controls.Add(this.lblStarFmeaType);
            this.pnlFMEAFields.Controls.Add(this.lblStarFmeaNo);
            this.pnlFMEAFields.Controls.Add(this.lblErrMsg);
            this.pnlFMEAFields.Controls.Add(this.lblStar);
            this.pnlFMEAFields.Controls.Add(this.txtMYP);
            this.pnlFMEAFields.Controls.Add(this.txtPrepBy);
            this.pnlFMEAFields.Controls.Add(this.lblMYP);
            this.pnlFMEAFields.Controls.Add(this.lblPrepBy);
            this.pnlFMEAFields.Controls.Add(this.lblDesignResp);
            this.pnlFMEAFields.Controls.Add(this.lblKeyDate);
            this.pnlFMEAFields.Controls.Add(this.lblFmeaDate);
            this.pnlFMEAFields.Controls.Add(this.lblSystemName);
            this.pnlFMEAFields.Controls.Add(this.lblFmeaType);
            this.pnlFMEAFields.Controls.Add(this.lblFmeaDesc);
            this.pnlFMEAFields.Controls.Add(this.lblFmeaNo);
            this.pnlFMEAFields.Controls.Add(this.txtSystemName);
            this.pnlFMEAFields.Controls.Add(this.txtFmeaType);
            this.pnlFMEAFields.Controls.Add(this.txtFmeaDesc);
            this.pnlFMEAFields.Controls.Add(this.txtFmeaNo);
            this.pnlFMEAFields.Controls.Add(this.dtpKeyDate);
            this.pnlFMEAFields.Controls.Add(this.dtpFmeaDate);
            this.pnlFMEAFields.Controls.Add(this.groupBox1);
            this.pnlFMEAFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFMEAFields.Location = new System.Drawing.Point(0, 0);
            this.pnlFMEAFields.Name = "pnlFMEAFields";
            this.pnlFMEAFields.Size = new System.Drawing.Size(728, 353);
            this.pnlFMEAFields.TabIndex = 0;
            // 
            // btn_addcoreteam
            // 
            this.btn_addcoreteam.Location = new System.Drawing.Point(142, 180);
            this.btn_addcoreteam.Name = "btn_addcoreteam";
            this.btn_addcoreteam.Size = new System.Drawing.Size(69, 23);
            this.btn_addcoreteam.TabIndex = 5;
            this.btn_addcoreteam.Text = "&Owner(s)";
            this.btn_addcoreteam.UseVisualStyleBackColor = true;
            this.btn_addcoreteam.Click += new System.EventHandler(this.btn_addcoreteam_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(637, 322);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 13;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_save
            // 
            this.btn_save.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_save.Location = new System.Drawing.Point(556, 322);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.TabIndex = 12;
            this.btn_save.Text = "&Save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // lblCustomFieldMsg
            // 
            this.lblCustomFieldMsg.Location = new System.Drawing.Point(362, 162);
            this.lblCustomFieldMsg.Name = "lblCustomFieldMsg";
            this.lblCustomFieldMsg.Size = new System.Drawing.Size(323, 36);
            this.lblCustomFieldMsg.TabIndex = 35;
            this.lblCustomFieldMsg.Text = "Administrator has not defined any Custom Fields for FMEA. Currently the list is blank.";
            this.lblCustomFieldMsg.Visible = false;
            // 
            // lblCustomHeaderFields
            // 
            this.lblCustomHeaderFields.AutoSize = true;
            this.lblCustomHeaderFields.Location = new System.Drawing.Point(354, 123);
            this.lblCustomHeaderFields.Name = "lblCustomHeaderFields";
            this.lblCustomHeaderFields.Size = new System.Drawing.Size(119, 13);
            this.lblCustomHeaderFields.TabIndex = 32;
            this.lblCustomHeaderFields.Text = "Custom Header Fields : ";
            // 
            // dgvCustomFieldValues
            // 
            this.dgvCustomFieldValues.AllowUserToAddRows = false;
            this.dgvCustomFieldValues.AllowUserToDeleteRows = false;
            this.dgvCustomFieldValues.AllowUserToResizeColumns = false;
            this.dgvCustomFieldValues.AllowUserToResizeRows = false;
            this.dgvCustomFieldValues.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvCustomFieldValues.BackgroundColor = System.Drawing.SystemColors.Menu;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCustomFieldValues.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCustomFieldValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCustomFieldValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCustomFieldNames,
            this.colCustomFieldValues});
            this.dgvCustomFieldValues.EnableHeadersVisualStyles = false;
            this.dgvCustomFieldValues.GridColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvCustomFieldValues.Location = new System.Drawing.Point(357, 138);
            this.dgvCustomFieldValues.MultiSelect = false;
            this.dgvCustomFieldValues.Name = "dgvCustomFieldValues";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvCustomFieldValues.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvCustomFieldValues.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.RoyalBlue;
            this.dgvCustomFieldValues.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvCustomFieldValues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCustomFieldValues.Size = new System.Drawing.Size(353, 178);
            this.dgvCustomFieldValues.StandardTab = true;
            this.dgvCustomFieldValues.TabIndex = 11;
            this.dgvCustomFieldValues.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCustomFieldValues_CellEndEdit);
            this.dgvCustomFieldValues.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvCustomFieldValues_CellValidating);
            this.dgvCustomFieldValues.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvCustomFieldValues_EditingControlShowing);
            // 
            // colCustomFieldNames
            // 
            this.colCustomFieldNames.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colCustomFieldNames.FillWeight = 50F;
            this.colCustomFieldNames.HeaderText = "Name";
            this.colCustomFieldNames.Name = "colCustomFieldNames";
            this.colCustomFieldNames.ReadOnly = true;
            this.colCustomFieldNames.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colCustomFieldNames.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCustomFieldValues
            // 
            this.colCustomFieldValues.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colCustomFieldValues.FillWeight = 50F;
            this.colCustomFieldValues.HeaderText = "Value";
            this.colCustomFieldValues.Name = "colCustomFieldValues";
            this.colCustomFieldValues.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // cmbEditPriviledge
            // 
            this.cmbEditPriviledge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEditPriviledge.FormattingEnabled = true;
            this.cmbEditPriviledge.Items.AddRange(new object[] {
            "Allow All",
            "Allow Core Team Members",
            "Allow only Owners"});
            this.cmbEditPriviledge.Location = new System.Drawing.Point(142, 297);
            this.cmbEditPriviledge.Name = "cmbEditPriviledge";
            this.cmbEditPriviledge.Size = new System.Drawing.Size(184, 21);
            this.cmbEditPriviledge.TabIndex = 9;
            // 
            // lblEditPriviledge
            // 
            this.lblEditPriviledge.AutoSize = true;
            this.lblEditPriviledge.Location = new System.Drawing.Point(10, 300);
            this.lblEditPriviledge.Name = "lblEditPriviledge";
            this.lblEditPriviledge.Size = new System.Drawing.Size(77, 13);
            this.lblEditPriviledge.TabIndex = 28;
            this.lblEditPriviledge.Text = "Edit Privilege : ";
            // 
            // pbOwnersCoreTeam
            // 
            this.pbOwnersCoreTeam.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbOwnersCoreTeam.Image = global::FMEAWindows.Properties.Resources.coreteam;
            this.pbOwnersCoreTeam.Location = new System.Drawing.Point(142, 322);
            this.pbOwnersCoreTeam.Name = "pbOwnersCoreTeam";
            this.pbOwnersCoreTeam.Size = new System.Drawing.Size(23, 20);
            this.pbOwnersCoreTeam.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbOwnersCoreTeam.TabIndex = 27;
            this.pbOwnersCoreTeam.TabStop = false;
            this.pbOwnersCoreTeam.Visible = false;
            this.pbOwnersCoreTeam.Click += new System.EventHandler(this.pbOwnersCoreTeam_Click);
            // 
            // lblStarPrepBy
            // 
            this.lblStarPrepBy.AutoSize = true;
            this.lblStarPrepBy.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarPrepBy.ForeColor = System.Drawing.Color.Red;
            this.lblStarPrepBy.Location = new System.Drawing.Point(123, 270);
            this.lblStarPrepBy.Name = "lblStarPrepBy";
            this.lblStarPrepBy.Size = new System.Drawing.Size(16, 14);
            this.lblStarPrepBy.TabIndex = 23;
            this.lblStarPrepBy.Text = "*";
            // 
            // lblStarDesi
            // 
            this.lblStarDesi.AutoSize = true;
            this.lblStarDesi.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarDesi.ForeColor = System.Drawing.Color.Red;
            this.lblStarDesi.Location = new System.Drawing.Point(123, 152);
            this.lblStarDesi.Name = "lblStarDesi";
            this.lblStarDesi.Size = new System.Drawing.Size(16, 14);
            this.lblStarDesi.TabIndex = 22;
            this.lblStarDesi.Text = "*";
            // 
            // lblStarFmeaDt
            // 
            this.lblStarFmeaDt.AutoSize = true;
            this.lblStarFmeaDt.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarFmeaDt.ForeColor = System.Drawing.Color.Red;
            this.lblStarFmeaDt.Location = new System.Drawing.Point(123, 122);
            this.lblStarFmeaDt.Name = "lblStarFmeaDt";
            this.lblStarFmeaDt.Size = new System.Drawing.Size(16, 14);
            this.lblStarFmeaDt.TabIndex = 21;
            this.lblStarFmeaDt.Text = "*";
            // 
            // lblStarKeyDt
            // 
            this.lblStarKeyDt.AutoSize = true;
            this.lblStarKeyDt.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarKeyDt.ForeColor = System.Drawing.Color.Red;
            this.lblStarKeyDt.Location = new System.Drawing.Point(123, 241);
            this.lblStarKeyDt.Name = "lblStarKeyDt";
            this.lblStarKeyDt.Size = new System.Drawing.Size(16, 14);
            this.lblStarKeyDt.TabIndex = 20;
            this.lblStarKeyDt.Text = "*";
            // 
            // lblStarFmeaType
            // 
            this.lblStarFmeaType.AutoSize = true;
            this.lblStarFmeaType.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarFmeaType.ForeColor = System.Drawing.Color.Red;
            this.lblStarFmeaType.Location = new System.Drawing.Point(123, 92);
            this.lblStarFmeaType.Name = "lblStarFmeaType";
            this.lblStarFmeaType.Size = new System.Drawing.Size(16, 14);
            this.lblStarFmeaType.TabIndex = 19;
            this.lblStarFmeaType.Text = "*";
            // 
            // lblStarFmeaNo
            // 
            this.lblStarFmeaNo.AutoSize = true;
            this.lblStarFmeaNo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarFmeaNo.ForeColor = System.Drawing.Color.Red;
            this.lblStarFmeaNo.Location = new System.Drawing.Point(123, 27);
            this.lblStarFmeaNo.Name = "lblStarFmeaNo";
            this.lblStarFmeaNo.Size = new System.Drawing.Size(16, 14);
            this.lblStarFmeaNo.TabIndex = 18;
            this.lblStarFmeaNo.Text = "*";
            // 
            // lblErrMsg
            // 
            this.lblErrMsg.AutoSize = true;
            this.lblErrMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrMsg.ForeColor = System.Drawing.Color.Black;
            this.lblErrMsg.Location = new System.Drawing.Point(24, 4);
            this.lblErrMsg.Name = "lblErrMsg";
            this.lblErrMsg.Size = new System.Drawing.Size(137, 13);
            this.lblErrMsg.TabIndex = 17;
            this.lblErrMsg.Text = "Indicates Compulsory Fields";
            // 
            // lblStar
            // 
            this.lblStar.AutoSize = true;
            this.lblStar.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar.ForeColor = System.Drawing.Color.Red;
            this.lblStar.Location = new System.Drawing.Point(10, 4);
            this.lblStar.Name = "lblStar";
            this.lblStar.Size = new System.Drawing.Size(16, 14);
            this.lblStar.TabIndex = 16;
            this.lblStar.Text = "*";
            // 
            // txtMYP
            // 
            this.txtMYP.Location = new System.Drawing.Point(142, 209);
            this.txtMYP.Name = "txtMYP";
            this.txtMYP.Size = new System.Drawing.Size(184, 20);
            this.txtMYP.TabIndex = 6;
            // 
            // txtPrepBy
            // 
            this.txtPrepBy.Location = new System.Drawing.Point(142, 267);
            this.txtPrepBy.Name = "txtPrepBy";
            this.txtPrepBy.Size = new System.Drawing.Size(184, 20);
            this.txtPrepBy.TabIndex = 8;
            // 
            // lblMYP
            // 
            this.lblMYP.AutoSize = true;
            this.lblMYP.Location = new System.Drawing.Point(9, 212);
            this.lblMYP.Name = "lblMYP";
            this.lblMYP.Size = new System.Drawing.Size(116, 13);
            this.lblMYP.TabIndex = 15;
            this.lblMYP.Text = "Model/Year/Program : ";
            // 
            // lblPrepBy
            // 
            this.lblPrepBy.AutoSize = true;
            this.lblPrepBy.Location = new System.Drawing.Point(10, 270);
            this.lblPrepBy.Name = "lblPrepBy";
            this.lblPrepBy.Size = new System.Drawing.Size(74, 13);
            this.lblPrepBy.TabIndex = 14;
            this.lblPrepBy.Text = "Prepared By : ";
            // 
            // lblDesignResp
            // 
            this.lblDesignResp.AutoSize = true;
            this.lblDesignResp.Location = new System.Drawing.Point(8, 153);
            this.lblDesignResp.Name = "lblDesignResp";
            this.lblDesignResp.Size = new System.Drawing.Size(121, 13);
            this.lblDesignResp.TabIndex = 13;
            this.lblDesignResp.Text = "Process Responsibility : ";
            // 
            // lblKeyDate
            // 
            this.lblKeyDate.AutoSize = true;
            this.lblKeyDate.Location = new System.Drawing.Point(10, 241);
            this.lblKeyDate.Name = "lblKeyDate";
            this.lblKeyDate.Size = new System.Drawing.Size(60, 13);
            this.lblKeyDate.TabIndex = 12;
            this.lblKeyDate.Text = "Key Date : ";
            // 
            // lblFmeaDate
            // 
            this.lblFmeaDate.AutoSize = true;
            this.lblFmeaDate.Location = new System.Drawing.Point(9, 123);
            this.lblFmeaDate.Name = "lblFmeaDate";
            this.lblFmeaDate.Size = new System.Drawing.Size(71, 13);
            this.lblFmeaDate.TabIndex = 11;
            this.lblFmeaDate.Text = "FMEA Date : ";
            // 
            // lblSystemName
            // 
            this.lblSystemName.AutoSize = true;
            this.lblSystemName.Location = new System.Drawing.Point(354, 93);
            this.lblSystemName.Name = "lblSystemName";
            this.lblSystemName.Size = new System.Drawing.Size(165, 13);
            this.lblSystemName.TabIndex = 10;
            this.lblSystemName.Text = "System/Subsystem/Component : ";
            // 
            // lblFmeaType
            // 
            this.lblFmeaType.AutoSize = true;
            this.lblFmeaType.Location = new System.Drawing.Point(9, 93);
            this.lblFmeaType.Name = "lblFmeaType";
            this.lblFmeaType.Size = new System.Drawing.Size(72, 13);
            this.lblFmeaType.TabIndex = 9;
            this.lblFmeaType.Text = "FMEA Type : ";
            // 
            // lblFmeaDesc
            // 
            this.lblFmeaDesc.AutoSize = true;
            this.lblFmeaDesc.Location = new System.Drawing.Point(354, 28);
            this.lblFmeaDesc.Name = "lblFmeaDesc";
            this.lblFmeaDesc.Size = new System.Drawing.Size(101, 13);
            this.lblFmeaDesc.TabIndex = 8;
            this.lblFmeaDesc.Text = "FMEA Description : ";
            // 
            // lblFmeaNo
            // 
            this.lblFmeaNo.AutoSize = true;
            this.lblFmeaNo.Location = new System.Drawing.Point(9, 28);
            this.lblFmeaNo.Name = "lblFmeaNo";
            this.lblFmeaNo.Size = new System.Drawing.Size(85, 13);
            this.lblFmeaNo.TabIndex = 7;
            this.lblFmeaNo.Text = "FMEA Number : ";
            // 
            // txtSystemName
            // 
            this.txtSystemName.Location = new System.Drawing.Point(526, 90);
            this.txtSystemName.Name = "txtSystemName";
            this.txtSystemName.Size = new System.Drawing.Size(184, 20);
            this.txtSystemName.TabIndex = 3;
            // 
            // txtFmeaType
            // 
            this.txtFmeaType.Location = new System.Drawing.Point(142, 90);
            this.txtFmeaType.Name = "txtFmeaType";
            this.txtFmeaType.Size = new System.Drawing.Size(184, 20);
            this.txtFmeaType.TabIndex = 2;
            // 
            // txtFmeaDesc
            // 
            this.txtFmeaDesc.Location = new System.Drawing.Point(526, 25);
            this.txtFmeaDesc.Multiline = true;
            this.txtFmeaDesc.Name = "txtFmeaDesc";
            this.txtFmeaDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFmeaDesc.Size = new System.Drawing.Size(184, 55);
            this.txtFmeaDesc.TabIndex = 1;
            this.txtFmeaDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFmeaDesc_KeyPress);
            // 
            // txtFmeaNo
            // 
            this.txtFmeaNo.Location = new System.Drawing.Point(142, 24);
            this.txtFmeaNo.Name = "txtFmeaNo";
            this.txtFmeaNo.Size = new System.Drawing.Size(184, 20);
            this.txtFmeaNo.TabIndex = 0;
            // 
            // dtpKeyDate
            // 
            this.dtpKeyDate.CustomFormat = "MM/dd/yyyy";
            this.dtpKeyDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpKeyDate.Location = new System.Drawing.Point(142, 237);
            this.dtpKeyDate.Name = "dtpKeyDate";
            this.dtpKeyDate.Size = new System.Drawing.Size(184, 20);
            this.dtpKeyDate.TabIndex = 7;
            // 
            // dtpFmeaDate
            // 
            this.dtpFmeaDate.CustomFormat = "MM/dd/yyyy";
            this.dtpFmeaDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFmeaDate.Location = new System.Drawing.Point(142, 120);
            this.dtpFmeaDate.Name = "dtpFmeaDate";
            this.dtpFmeaDate.Size = new System.Drawing.Size(184, 20);
            this.dtpFmeaDate.TabIndex = 4;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbReleased);
            this.groupBox1.Controls.Add(this.rdbNotReleased);
            this.groupBox1.Location = new System.Drawing.Point(365, 241);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(183, 48);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "FMEA Status";
            this.groupBox1.Visible = false;
            // 
            // rdbReleased
            // 
            this.rdbReleased.AutoSize = true;
            this.rdbReleased.Checked = true;
            this.rdbReleased.Location = new System.Drawing.Point(6, 19);
            this.rdbReleased.Name = "rdbReleased";
            this.rdbReleased.Size = new System.Drawing.Size(70, 17);
            this.rdbReleased.TabIndex = 10;
            this.rdbReleased.TabStop = true;
            this.rdbReleased.Text = "Released";
            this.rdbReleased.UseVisualStyleBackColor = true;
            this.rdbReleased.Visible = false;
            // 
            // rdbNotReleased
            // 
            this.rdbNotReleased.AutoSize = true;
            this.rdbNotReleased.Location = new System.Drawing.Point(82, 19);
            this.rdbNotReleased.Name = "rdbNotReleased";
            this.rdbNotReleased.Size = new System.Drawing.Size(90, 17);
            this.rdbNotReleased.TabIndex = 11;
            this.rdbNotReleased.Text = "Not Released";
            this.rdbNotReleased.UseVisualStyleBackColor = true;
            this.rdbNotReleased.Visible = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.FillWeight = 50F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // frmNewFMEA
            // 
            this.AcceptButton = this.btn_save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(728, 353);
            this.Controls.Add(this.pnlFMEAFields);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewFMEA";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New FMEA";
            this.Load += new System.EventHandler(this.frmNewFMEA_Load);
            this.pnlFMEAFields.ResumeLayout(false);
            this.pnlFMEAFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustomFieldValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOwnersCoreTeam)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlFMEAFields;
        private System.Windows.Forms.Label lblKeyDate;
        private System.Windows.Forms.Label lblFmeaDate;
        private System.Windows.Forms.Label lblFmeaType;
        private System.Windows.Forms.Label lblFmeaDesc;
        private System.Windows.Forms.Label lblFmeaNo;
        private System.Windows.Forms.Label lblMYP;
        private System.Windows.Forms.Label lblPrepBy;
        public System.Windows.Forms.TextBox txtFmeaType;
        private System.Windows.Forms.Label lblStar;
        private System.Windows.Forms.Label lblErrMsg;
        private System.Windows.Forms.Label lblStarDesi;
        private System.Windows.Forms.Label lblStarFmeaDt;
        private System.Windows.Forms.Label lblStarKeyDt;
        private System.Windows.Forms.Label lblStarFmeaType;
        private System.Windows.Forms.Label lblStarFmeaNo;
        public static System.Windows.Forms.TextBox txtDesignResp;
        public System.Windows.Forms.TextBox txtSystemName;
        public System.Windows.Forms.TextBox txtFmeaDesc;
        public System.Windows.Forms.TextBox txtFmeaNo;
        public System.Windows.Forms.TextBox txtMYP;
        public System.Windows.Forms.TextBox txtPrepBy;
        public System.Windows.Forms.DateTimePicker dtpFmeaDate;
        public System.Windows.Forms.DateTimePicker dtpKeyDate;
        private System.Windows.Forms.Label lblStarPrepBy;
        public System.Windows.Forms.Label lblDesignResp;
        public System.Windows.Forms.Label lblSystemName;
        internal System.Windows.Forms.PictureBox pbOwnersCoreTeam;
        private System.Windows.Forms.Label lblEditPriviledge;
        public System.Windows.Forms.ComboBox cmbEditPriviledge;
        public System.Windows.Forms.RadioButton rdbNotReleased;
        public System.Windows.Forms.RadioButton rdbReleased;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        public System.Windows.Forms.DataGridView dgvCustomFieldValues;
        private System.Windows.Forms.Label lblCustomHeaderFields;
        private System.Windows.Forms.Label lblCustomFieldMsg;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCustomFieldNames;
        private System.Windows.Forms.DataGridViewComboBoxColumn colCustomFieldValues;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_addcoreteam;
    }
}

namespace FMEAWindows
{
    partial class frmAdd_EditEffect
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdd_EditEffect));
            this.pnlEffectFields = new System.Windows.Forms.Panel();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_guidelines = new System.Windows.Forms.Button();
            this.cmbEffSeverity = new System.Windows.Forms.ComboBox();
            this.lblStarEffSeverity = new System.Windows.Forms.Label();
            this.lblStarEffectDesc = new System.Windows.Forms.Label();
            this.lblErrMsg = new System.Windows.Forms.Label();
            this.lblStar = new System.Windows.Forms.Label();
            this.lblEffSeverity = new System.Windows.Forms.Label();
            this.lblEffectDesc = new System.Windows.Forms.Label();
            this.txtEffectDesc = new System.Windows.Forms.TextBox();
            this.pnlEffectFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlEffectFields
            // 
            this.pnlEffectFields.AutoSize = true;
            this.pnlEffectFields.BackColor = System.Drawing.SystemColors.Menu;
            this.pnlEffectFields.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlEffectFields.Controls.Add(this.btn_Save);
            this.pnlEffectFields.Controls.Add(this.btn_Cancel);
            this.pnlEffectFields.Controls.Add(this.btn_guidelines);
            this.pnlEffectFields.Controls.Add(this.cmbEffSeverity);
            this.pnlEffectFields.Controls.Add(this.lblStarEffSeverity);
            this.pnlEffectFields.Controls.Add(this.lblStarEffectDesc);
            this.pnlEffectFields.Controls.Add(this.lblErrMsg);
            this.pnlEffectFields.Controls.Add(this.lblStar);
            this.pnlEffectFields.Controls.Add(this.lblEffSeverity);
            this.pnlEffectFields.Controls.Add(this.lblEffectDesc);
            this.pnlEffectFields.Controls.Add(this.txtEffectDesc);
            this.pnlEffectFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEffectFields.Location = new System.Drawing.Point(0, 0);
            this.pnlEffectFields.Name = "pnlEffectFields";
            this.pnlEffectFields.Size = new System.Drawing.Size(410, 157);
            this.pnlEffectFields.TabIndex = 1;
            // 
            // btn_Save
            // 
            this.btn_Save.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Save.Location = new System.Drawing.Point(248, 129);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 3;
            this.btn_Save.Text = "&Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(329, 129);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_guidelines
            // 
            this.btn_guidelines.Location = new System.Drawing.Point(218, 91);
            this.btn_guidelines.Name = "btn_guidelines";
            this.btn_guidelines.Size = new System.Drawing.Size(92, 23);
            this.btn_guidelines.TabIndex = 2;
            this.btn_guidelines.Text = "&Guidelines...";
            this.btn_guidelines.UseVisualStyleBackColor = true;
            this.btn_guidelines.Click += new System.EventHandler(this.btn_guidelines_Click);
            // 
            // cmbEffSeverity
            // 
            this.cmbEffSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEffSeverity.FormattingEnabled = true;
            this.cmbEffSeverity.Items.AddRange(new object[] {
            "- Select -"});
            this.cmbEffSeverity.Location = new System.Drawing.Point(116, 93);
            this.cmbEffSeverity.Name = "cmbEffSeverity";
            this.cmbEffSeverity.Size = new System.Drawing.Size(72, 21);
            this.cmbEffSeverity.TabIndex = 1;
            // 
            // lblStarEffSeverity
            // 
            this.lblStarEffSeverity.AutoSize = true;
            this.lblStarEffSeverity.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarEffSeverity.ForeColor = System.Drawing.Color.Red;
            this.lblStarEffSeverity.Location = new System.Drawing.Point(391, 25);
            this.lblStarEffSeverity.Name = "lblStarEffSeverity";
            this.lblStarEffSeverity.Size = new System.Drawing.Size(16, 14);
            this.lblStarEffSeverity.TabIndex = 19;
            this.lblStarEffSeverity.Text = "*";
            // 
            // lblStarEffectDesc
            // 
            this.lblStarEffectDesc.AutoSize = true;
            this.lblStarEffectDesc.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarEffectDesc.ForeColor = System.Drawing.Color.Red;
            this.lblStarEffectDesc.Location = new System.Drawing.Point(194, 93);
            this.lblStarEffectDesc.Name = "lblStarEffectDesc";
            this.lblStarEffectDesc.Size = new System.Drawing.Size(16, 14);
            this.lblStarEffectDesc.TabIndex = 18;
            this.lblStarEffectDesc.Text = "*";
            // 
            // lblErrMsg
            // 
            this.lblErrMsg.AutoSize = true;
            this.lblErrMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrMsg.ForeColor = System.Drawing.Color.Black;
            this.lblErrMsg.Location = new System.Drawing.Point(24, 4);
            this.lblErrMsg.Name = "lblErrMsg";
            this.lblErrMsg.Size = new System.Drawing.Size(136, 13);
            this.lblErrMsg.TabIndex = 17;
            this.lblErrMsg.Text = "Indicates compulsory fields.";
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
            // lblEffSeverity
            // 
            this.lblEffSeverity.AutoSize = true;
            this.lblEffSeverity.Location = new System.Drawing.Point(10, 96);
            this.lblEffSeverity.Name = "lblEffSeverity";
            this.lblEffSeverity.Size = new System.Drawing.Size(85, 13);
            this.lblEffSeverity.TabIndex = 9;
            this.lblEffSeverity.Text = "Effect Severity : ";
            // 
            // lblEffectDesc
            // 
            this.lblEffectDesc.AutoSize = true;
            this.lblEffectDesc.Location = new System.Drawing.Point(10, 28);
            this.lblEffectDesc.Name = "lblEffectDesc";
            this.lblEffectDesc.Size = new System.Drawing.Size(100, 13);
            this.lblEffectDesc.TabIndex = 8;
            this.lblEffectDesc.Text = "Effect Description : ";
            // 
            // txtEffectDesc
            // 
            this.txtEffectDesc.Location = new System.Drawing.Point(116, 25);
            this.txtEffectDesc.Multiline = true;
            this.txtEffectDesc.Name = "txtEffectDesc";
            this.txtEffectDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEffectDesc.Size = new System.Drawing.Size(269, 55);
            this.txtEffectDesc.TabIndex = 0;
            this.txtEffectDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEffectDesc_KeyPress);
            // 
            // frmAdd_EditEffect
            // 
            this.AcceptButton = this.btn_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(410, 157);
            this.Controls.Add(this.pnlEffectFields);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdd_EditEffect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlEffectFields.ResumeLayout(false);
            this.pnlEffectFields.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlEffectFields;
        private System.Windows.Forms.Label lblStarEffSeverity;
        private System.Windows.Forms.Label lblStarEffectDesc;
        private System.Windows.Forms.Label lblErrMsg;
        private System.Windows.Forms.Label lblStar;
        private System.Windows.Forms.Label lblEffSeverity;
        private System.Windows.Forms.Label lblEffectDesc;
        public System.Windows.Forms.TextBox txtEffectDesc;
        public System.Windows.Forms.ComboBox cmbEffSeverity;
        private System.Windows.Forms.Button btn_guidelines;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Button btn_Cancel;
    }
}

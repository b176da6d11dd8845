namespace FMEAWindows
{
    partial class frmPasteSpecial
    {
        private System.Windows.Forms.Panel pnlSamples;
        private System.Windows.Forms.Button btn_pastespecial;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label lbl_nodename;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPasteSpecial));
            this.pnlSamples = new System.Windows.Forms.Panel();
            this.btn_pastespecial = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lbl_nodename = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pnlSamples
            // 
            this.pnlSamples.AutoScroll = true;
            this.pnlSamples.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSamples.Location = new System.Drawing.Point(12, 33);
            this.pnlSamples.Name = "pnlSamples";
            this.pnlSamples.Size = new System.Drawing.Size(268, 205);
            this.pnlSamples.TabIndex = 0;
            // 
            // btn_pastespecial
            // 
            this.btn_pastespecial.Location = new System.Drawing.Point(116, 244);
            this.btn_pastespecial.Name = "btn_pastespecial";
            this.btn_pastespecial.Size = new System.Drawing.Size(83, 23);
            this.btn_pastespecial.TabIndex = 1;
            this.btn_pastespecial.Text = "&Paste Branch";
            this.btn_pastespecial.UseVisualStyleBackColor = true;
            this.btn_pastespecial.Click += new System.EventHandler(this.btn_pastespecial_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(205, 244);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lbl_nodename
            // 
            this.lbl_nodename.AutoSize = true;
            this.lbl_nodename.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_nodename.Location = new System.Drawing.Point(9, 5);
            this.lbl_nodename.Name = "lbl_nodename";
            this.lbl_nodename.Size = new System.Drawing.Size(35, 13);
            this.lbl_nodename.TabIndex = 48;
            this.lbl_nodename.Text = "label1\r\n";
            // 
            // frmPasteSpecial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(292, 274);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_nodename);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_pastespecial);
            this.Controls.Add(this.pnlSamples);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPasteSpecial";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Paste Branch";
            this.Load += new System.EventHandler(this.frmPasteSpecial_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

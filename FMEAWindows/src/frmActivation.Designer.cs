namespace FMEAWindows
{
    partial class frmActivation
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActivation));
            this.pnlActivation = new System.Windows.Forms.Panel();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_continuedemo = new System.Windows.Forms.Button();
            this.btn_activate = new System.Windows.Forms.Button();
            this.btn_copy = new System.Windows.Forms.Button();
            this.lblBuyMessage = new System.Windows.Forms.Label();
            this.lblTryMessage = new System.Windows.Forms.Label();
            this.pnlDivider = new System.Windows.Forms.Panel();
            this.lblDemo = new System.Windows.Forms.Label();
            this.lblBuy = new System.Windows.Forms.Label();
            this.txtMACAddress = new System.Windows.Forms.TextBox();
            this.timerRedirect = new System.Windows.Forms.Timer(this.components);
            this.lblLicensedTo = new System.Windows.Forms.Label();
            this.pnlActivation.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlActivation
            // 
            this.pnlActivation.BackColor = System.Drawing.Color.Transparent;
            this.pnlActivation.Controls.Add(this.btn_cancel);
            this.pnlActivation.Controls.Add(this.btn_continuedemo);
            this.pnlActivation.Controls.Add(this.btn_activate);
            this.pnlActivation.Controls.Add(this.btn_copy);
            this.pnlActivation.Controls.Add(this.lblBuyMessage);
            this.pnlActivation.Controls.Add(this.lblTryMessage);
            this.pnlActivation.Controls.Add(this.pnlDivider);
            this.pnlActivation.Controls.Add(this.lblDemo);
            this.pnlActivation.Controls.Add(this.lblBuy);
            this.pnlActivation.Controls.Add(this.txtMACAddress);
            this.pnlActivation.Location = new System.Drawing.Point(0, 188);
            this.pnlActivation.Name = "pnlActivation";
            this.pnlActivation.Size = new System.Drawing.Size(555, 104);
            this.pnlActivation.TabIndex = 0;
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.Location = new System.Drawing.Point(458, 79);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 4;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_continuedemo
            // 
            this.btn_continuedemo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_continuedemo.Location = new System.Drawing.Point(298, 79);
            this.btn_continuedemo.Name = "btn_continuedemo";
            this.btn_continuedemo.Size = new System.Drawing.Size(97, 23);
            this.btn_continuedemo.TabIndex = 3;
            this.btn_continuedemo.Text = "Continue &Demo";
            this.btn_continuedemo.UseVisualStyleBackColor = true;
            this.btn_continuedemo.Click += new System.EventHandler(this.btn_continuedemo_Click);
            // 
            // btn_activate
            // 
            this.btn_activate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_activate.Location = new System.Drawing.Point(215, 79);
            this.btn_activate.Name = "btn_activate";
            this.btn_activate.Size = new System.Drawing.Size(69, 23);
            this.btn_activate.TabIndex = 2;
            this.btn_activate.Text = "&Activate";
            this.btn_activate.UseVisualStyleBackColor = true;
            this.btn_activate.Click += new System.EventHandler(this.btn_activate_Click);
            // 
            // btn_copy
            // 
            this.btn_copy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_copy.Image = global::FMEAWindows.Properties.Resources.Copy;
            this.btn_copy.Location = new System.Drawing.Point(135, 76);
            this.btn_copy.Name = "btn_copy";
            this.btn_copy.Size = new System.Drawing.Size(29, 26);
            this.btn_copy.TabIndex = 1;
            this.btn_copy.UseVisualStyleBackColor = true;
            this.btn_copy.Click += new System.EventHandler(this.btn_copy_Click);
            // 
            // lblBuyMessage
            // 
            this.lblBuyMessage.Location = new System.Drawing.Point(2, 18);
            this.lblBuyMessage.Name = "lblBuyMessage";
            this.lblBuyMessage.Size = new System.Drawing.Size(280, 55);
            this.lblBuyMessage.TabIndex = 15;
            this.lblBuyMessage.Text = resources.GetString("lblBuyMessage.Text");
            // 
            // lblTryMessage
            // 
            this.lblTryMessage.AutoSize = true;
            this.lblTryMessage.Location = new System.Drawing.Point(295, 18);
            this.lblTryMessage.Name = "lblTryMessage";
            this.lblTryMessage.Size = new System.Drawing.Size(221, 26);
            this.lblTryMessage.TabIndex = 16;
            this.lblTryMessage.Text = "The software will work in demo mode without \r\nactivation.";
            // 
            // pnlDivider
            // 
            this.pnlDivider.BackColor = System.Drawing.SystemColors.ControlText;
            this.pnlDivider.Location = new System.Drawing.Point(290, 4);
            this.pnlDivider.Name = "pnlDivider";
            this.pnlDivider.Size = new System.Drawing.Size(2, 93);
            this.pnlDivider.TabIndex = 14;
            // 
            // lblDemo
            // 
            this.lblDemo.AutoSize = true;
            this.lblDemo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDemo.ForeColor = System.Drawing.Color.Blue;
            this.lblDemo.Location = new System.Drawing.Point(295, 2);
            this.lblDemo.Name = "lblDemo";
            this.lblDemo.Size = new System.Drawing.Size(58, 14);
            this.lblDemo.TabIndex = 13;
            this.lblDemo.Text = "Demo : ";
            // 
            // lblBuy
            // 
            this.lblBuy.AutoSize = true;
            this.lblBuy.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuy.ForeColor = System.Drawing.Color.Blue;
            this.lblBuy.Location = new System.Drawing.Point(26, 2);
            this.lblBuy.Name = "lblBuy";
            this.lblBuy.Size = new System.Drawing.Size(45, 14);
            this.lblBuy.TabIndex = 12;
            this.lblBuy.Text = "Buy : ";
            // 
            // txtMACAddress
            // 
            this.txtMACAddress.Location = new System.Drawing.Point(27, 80);
            this.txtMACAddress.Name = "txtMACAddress";
            this.txtMACAddress.ReadOnly = true;
            this.txtMACAddress.Size = new System.Drawing.Size(102, 20);
            this.txtMACAddress.TabIndex = 0;
            // 
            // timerRedirect
            // 
            this.timerRedirect.Interval = 300;
            this.timerRedirect.Tick += new System.EventHandler(this.timerRedirect_Tick);
            // 
            // lblLicensedTo
            // 
            this.lblLicensedTo.AutoSize = true;
            this.lblLicensedTo.BackColor = System.Drawing.Color.Transparent;
            this.lblLicensedTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicensedTo.ForeColor = System.Drawing.Color.Black;
            this.lblLicensedTo.Location = new System.Drawing.Point(24, 200);
            this.lblLicensedTo.Name = "lblLicensedTo";
            this.lblLicensedTo.Size = new System.Drawing.Size(106, 16);
            this.lblLicensedTo.TabIndex = 5;
            this.lblLicensedTo.Text = "Licensed To : ";
            // 
            // frmActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.BackgroundImage = FMEAWindows.Properties.Resources.FMEAActivationBelnovik;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(556, 312);
            this.Controls.Add(this.pnlActivation);
            this.Controls.Add(this.lblLicensedTo);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmActivation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Activation";
            this.Load += new System.EventHandler(this.frmActivation_Load);
            this.pnlActivation.ResumeLayout(false);
            this.pnlActivation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlActivation;
        private System.Windows.Forms.TextBox txtMACAddress;
        private System.Windows.Forms.Label lblBuy;
        private System.Windows.Forms.Label lblDemo;
        private System.Windows.Forms.Label lblBuyMessage;
        private System.Windows.Forms.Panel pnlDivider;
        private System.Windows.Forms.Label lblTryMessage;
        private System.Windows.Forms.Timer timerRedirect;
        private System.Windows.Forms.Label lblLicensedTo;
        private System.Windows.Forms.Button btn_copy;
        private System.Windows.Forms.Button btn_activate;
        private System.Windows.Forms.Button btn_continuedemo;
        private System.Windows.Forms.Button btn_cancel;

    }
}

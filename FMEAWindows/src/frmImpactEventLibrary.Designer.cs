namespace FMEAWindows
{
    partial class frmImpactEventLibrary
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImpactEventLibrary));
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Assigntoselectednode = new System.Windows.Forms.Button();
            this.grid_ImpactEvent = new FlexCell.Grid();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(262, 362);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Assigntoselectednode
            // 
            this.btn_Assigntoselectednode.Location = new System.Drawing.Point(122, 362);
            this.btn_Assigntoselectednode.Name = "btn_Assigntoselectednode";
            this.btn_Assigntoselectednode.Size = new System.Drawing.Size(134, 23);
            this.btn_Assigntoselectednode.TabIndex = 1;
            this.btn_Assigntoselectednode.Text = "&Assign to Selected Node";
            this.btn_Assigntoselectednode.UseVisualStyleBackColor = true;
            this.btn_Assigntoselectednode.Click += new System.EventHandler(this.btn_Assigntoselectednode_Click);
            // 
            // grid_ImpactEvent
            // 
            this.grid_ImpactEvent.AllowUserReorderColumn = true;
            this.grid_ImpactEvent.BackColorFixed = System.Drawing.Color.LightGray;
            this.grid_ImpactEvent.BackColorFixedSel = System.Drawing.Color.LightGray;
            this.grid_ImpactEvent.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_ImpactEvent.CheckedImage")));
            this.grid_ImpactEvent.Cols = 2;
            this.grid_ImpactEvent.DrawMode = FlexCell.DrawModeEnum.OwnerDraw;
            this.grid_ImpactEvent.ExtendLastCol = true;
            this.grid_ImpactEvent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grid_ImpactEvent.Location = new System.Drawing.Point(11, 12);
            this.grid_ImpactEvent.Name = "grid_ImpactEvent";
            this.grid_ImpactEvent.Rows = 50;
            this.grid_ImpactEvent.Size = new System.Drawing.Size(325, 337);
            this.grid_ImpactEvent.TabIndex = 0;
            this.grid_ImpactEvent.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_ImpactEvent.UncheckedImage")));
            // 
            // frmImpactEventLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(349, 397);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Assigntoselectednode);
            this.Controls.Add(this.grid_ImpactEvent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImpactEventLibrary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Impact and Event Library";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Assigntoselectednode;
        private FlexCell.Grid grid_ImpactEvent;
    }
}

namespace FMEAWindows
{
    partial class frmEnlargeImage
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
            this.pnl_image = new System.Windows.Forms.Panel();
            this.pb_viewimage = new System.Windows.Forms.PictureBox();
            this.pnl_buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_fit = new System.Windows.Forms.Button();
            this.btn_actualsize = new System.Windows.Forms.Button();
            this.pnl_image.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_viewimage)).BeginInit();
            this.pnl_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_image
            // 
            this.pnl_image.AutoScroll = true;
            this.pnl_image.BackColor = System.Drawing.Color.White;
            this.pnl_image.Controls.Add(this.pb_viewimage);
            this.pnl_image.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_image.Name = "pnl_image";
            // 
            // pb_viewimage
            // 
            this.pb_viewimage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_viewimage.Name = "pb_viewimage";
            this.pb_viewimage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pb_viewimage.TabStop = false;
            // 
            // pnl_buttons
            // 
            this.pnl_buttons.Controls.Add(this.btn_fit);
            this.pnl_buttons.Controls.Add(this.btn_actualsize);
            this.pnl_buttons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_buttons.Name = "pnl_buttons";
            this.pnl_buttons.Size = new System.Drawing.Size(700, 32);
            // 
            // btn_fit
            // 
            this.btn_fit.Name = "btn_fit";
            this.btn_fit.Size = new System.Drawing.Size(100, 23);
            this.btn_fit.TabIndex = 0;
            this.btn_fit.Text = "&Fit to Window";
            this.btn_fit.Click += new System.EventHandler(this.btn_fit_Click);
            // 
            // btn_actualsize
            // 
            this.btn_actualsize.Name = "btn_actualsize";
            this.btn_actualsize.Size = new System.Drawing.Size(100, 23);
            this.btn_actualsize.TabIndex = 1;
            this.btn_actualsize.Text = "&Actual Size";
            this.btn_actualsize.Click += new System.EventHandler(this.btn_actualsize_Click);
            // 
            // frmEnlargeImage
            // 
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Controls.Add(this.pnl_image);
            this.Controls.Add(this.pnl_buttons);
            this.Name = "frmEnlargeImage";
            this.Text = "P-Diagram";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.pnl_image.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_viewimage)).EndInit();
            this.pnl_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnl_image;
        public System.Windows.Forms.PictureBox pb_viewimage;
        private System.Windows.Forms.FlowLayoutPanel pnl_buttons;
        private System.Windows.Forms.Button btn_fit;
        private System.Windows.Forms.Button btn_actualsize;
    }
}

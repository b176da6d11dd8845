namespace FMEAWindows
{
    partial class frmProbabilityofSelectedNode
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
            this.lbl_probability = new System.Windows.Forms.Label();
            this.lb_paths = new System.Windows.Forms.ListBox();
            this.pb_diagram = new System.Windows.Forms.PictureBox();
            this.btn_close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pb_diagram)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_probability
            // 
            this.lbl_probability.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_probability.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_probability.Name = "lbl_probability";
            this.lbl_probability.Padding = new System.Windows.Forms.Padding(6);
            this.lbl_probability.Size = new System.Drawing.Size(584, 30);
            this.lbl_probability.Text = "Probability of the selected node :";
            // 
            // lb_paths
            // 
            this.lb_paths.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb_paths.HorizontalScrollbar = true;
            this.lb_paths.Name = "lb_paths";
            this.lb_paths.Size = new System.Drawing.Size(584, 134);
            this.lb_paths.TabIndex = 0;
            // 
            // pb_diagram
            // 
            this.pb_diagram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_diagram.Name = "pb_diagram";
            this.pb_diagram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pb_diagram.TabStop = false;
            // 
            // btn_close
            // 
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_close.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(584, 28);
            this.btn_close.TabIndex = 1;
            this.btn_close.Text = "&Close";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmProbabilityofSelectedNode
            // 
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.pb_diagram);
            this.Controls.Add(this.lb_paths);
            this.Controls.Add(this.lbl_probability);
            this.Controls.Add(this.btn_close);
            this.Name = "frmProbabilityofSelectedNode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Probability of Selected Node";
            this.Load += new System.EventHandler(this.frmProbabilityofSelectedNode_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pb_diagram)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbl_probability;
        private System.Windows.Forms.ListBox lb_paths;
        private System.Windows.Forms.PictureBox pb_diagram;
        private System.Windows.Forms.Button btn_close;
    }
}

namespace FMEAWindows
{
    partial class frmProbabilityofEndEvent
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
            this.grid_PEE = new FlexCell.Grid();
            this.pb_diagram = new System.Windows.Forms.PictureBox();
            this.pnl_buttons = new System.Windows.Forms.Panel();
            this.btn_showpath = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pb_diagram)).BeginInit();
            this.pnl_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid_PEE
            // 
            this.grid_PEE.Cols = 5;
            this.grid_PEE.Rows = 1;
            this.grid_PEE.Cell(0, 0).Text = "Sr. No.";
            this.grid_PEE.Cell(0, 1).Text = "End Event";
            this.grid_PEE.Cell(0, 2).Text = "Probability";
            this.grid_PEE.Cell(0, 3).Text = "Total Probability";
            this.grid_PEE.Cell(0, 4).Text = "Failure Magnitude";
            this.grid_PEE.Column(1).Width = 220;
            this.grid_PEE.Column(2).Width = 90;
            this.grid_PEE.Column(3).Width = 110;
            this.grid_PEE.ExtendLastCol = true;
            this.grid_PEE.Dock = System.Windows.Forms.DockStyle.Top;
            this.grid_PEE.Name = "grid_PEE";
            this.grid_PEE.Size = new System.Drawing.Size(584, 200);
            this.grid_PEE.TabIndex = 0;
            // 
            // pb_diagram
            // 
            this.pb_diagram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_diagram.Name = "pb_diagram";
            this.pb_diagram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pb_diagram.TabStop = false;
            // 
            // pnl_buttons
            // 
            this.pnl_buttons.Controls.Add(this.btn_showpath);
            this.pnl_buttons.Controls.Add(this.btn_close);
            this.pnl_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_buttons.Name = "pnl_buttons";
            this.pnl_buttons.Size = new System.Drawing.Size(584, 40);
            // 
            // btn_showpath
            // 
            this.btn_showpath.Location = new System.Drawing.Point(380, 8);
            this.btn_showpath.Name = "btn_showpath";
            this.btn_showpath.Size = new System.Drawing.Size(100, 23);
            this.btn_showpath.TabIndex = 1;
            this.btn_showpath.Text = "&Show Paths";
            this.btn_showpath.Click += new System.EventHandler(this.btn_showpath_Click);
            // 
            // btn_close
            // 
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_close.Location = new System.Drawing.Point(490, 8);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 2;
            this.btn_close.Text = "&Close";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmProbabilityofEndEvent
            // 
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.pb_diagram);
            this.Controls.Add(this.grid_PEE);
            this.Controls.Add(this.pnl_buttons);
            this.Name = "frmProbabilityofEndEvent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Probability of End Events";
            this.Load += new System.EventHandler(this.frmProbabilityofEndEvent_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pb_diagram)).EndInit();
            this.pnl_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public FlexCell.Grid grid_PEE;
        private System.Windows.Forms.PictureBox pb_diagram;
        private System.Windows.Forms.Panel pnl_buttons;
        private System.Windows.Forms.Button btn_showpath;
        private System.Windows.Forms.Button btn_close;
    }
}

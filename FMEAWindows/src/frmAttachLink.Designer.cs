namespace FMEAWindows
{
    partial class frmAttachLink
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
            this.pnl_search = new System.Windows.Forms.Panel();
            this.txt_search = new System.Windows.Forms.TextBox();
            this.btn_DFMEApdiagfindnow = new System.Windows.Forms.Button();
            this.btn_DFMEApdiagshowall = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.clb_FTA = new System.Windows.Forms.CheckedListBox();
            this.clb_ETA = new System.Windows.Forms.CheckedListBox();
            this.clb_PDPFC = new System.Windows.Forms.CheckedListBox();
            this.clb_BDCP = new System.Windows.Forms.CheckedListBox();
            this.pnl_buttons = new System.Windows.Forms.Panel();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_saveanclose = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.pnl_search.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnl_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_search
            // 
            this.pnl_search.Controls.Add(this.txt_search);
            this.pnl_search.Controls.Add(this.btn_DFMEApdiagfindnow);
            this.pnl_search.Controls.Add(this.btn_DFMEApdiagshowall);
            this.pnl_search.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_search.Name = "pnl_search";
            this.pnl_search.Size = new System.Drawing.Size(500, 38);
            // 
            // txt_search
            // 
            this.txt_search.Location = new System.Drawing.Point(10, 9);
            this.txt_search.Name = "txt_search";
            this.txt_search.Size = new System.Drawing.Size(250, 20);
            this.txt_search.TabIndex = 0;
            // 
            // btn_DFMEApdiagfindnow
            // 
            this.btn_DFMEApdiagfindnow.Location = new System.Drawing.Point(270, 7);
            this.btn_DFMEApdiagfindnow.Name = "btn_DFMEApdiagfindnow";
            this.btn_DFMEApdiagfindnow.Size = new System.Drawing.Size(75, 23);
            this.btn_DFMEApdiagfindnow.TabIndex = 1;
            this.btn_DFMEApdiagfindnow.Text = "&Find Now";
            this.btn_DFMEApdiagfindnow.Click += new System.EventHandler(this.btn_DFMEApdiagfindnow_Click);
            // 
            // btn_DFMEApdiagshowall
            // 
            this.btn_DFMEApdiagshowall.Location = new System.Drawing.Point(351, 7);
            this.btn_DFMEApdiagshowall.Name = "btn_DFMEApdiagshowall";
            this.btn_DFMEApdiagshowall.Size = new System.Drawing.Size(75, 23);
            this.btn_DFMEApdiagshowall.TabIndex = 2;
            this.btn_DFMEApdiagshowall.Text = "Show &All";
            this.btn_DFMEApdiagshowall.Click += new System.EventHandler(this.btn_DFMEApdiagshowall_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.clb_FTA);
            this.groupBox1.Controls.Add(this.clb_ETA);
            this.groupBox1.Controls.Add(this.clb_PDPFC);
            this.groupBox1.Controls.Add(this.clb_BDCP);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "List";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Name = "label2";
            this.label2.Visible = false;
            // 
            // clb_FTA
            // 
            this.clb_FTA.CheckOnClick = true;
            this.clb_FTA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clb_FTA.Name = "clb_FTA";
            this.clb_FTA.TabIndex = 3;
            this.clb_FTA.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clb_ItemCheck);
            // 
            // clb_ETA
            // 
            this.clb_ETA.CheckOnClick = true;
            this.clb_ETA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clb_ETA.Name = "clb_ETA";
            this.clb_ETA.TabIndex = 4;
            this.clb_ETA.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clb_ItemCheck);
            // 
            // clb_PDPFC
            // 
            this.clb_PDPFC.CheckOnClick = true;
            this.clb_PDPFC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clb_PDPFC.Name = "clb_PDPFC";
            this.clb_PDPFC.TabIndex = 5;
            this.clb_PDPFC.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clb_ItemCheck);
            // 
            // clb_BDCP
            // 
            this.clb_BDCP.CheckOnClick = true;
            this.clb_BDCP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clb_BDCP.Name = "clb_BDCP";
            this.clb_BDCP.TabIndex = 6;
            this.clb_BDCP.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clb_ItemCheck);
            // 
            // pnl_buttons
            // 
            this.pnl_buttons.Controls.Add(this.btn_save);
            this.pnl_buttons.Controls.Add(this.btn_saveanclose);
            this.pnl_buttons.Controls.Add(this.btn_close);
            this.pnl_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_buttons.Name = "pnl_buttons";
            this.pnl_buttons.Size = new System.Drawing.Size(500, 40);
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(226, 8);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.TabIndex = 7;
            this.btn_save.Text = "&Save";
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_saveanclose
            // 
            this.btn_saveanclose.Location = new System.Drawing.Point(307, 8);
            this.btn_saveanclose.Name = "btn_saveanclose";
            this.btn_saveanclose.Size = new System.Drawing.Size(100, 23);
            this.btn_saveanclose.TabIndex = 8;
            this.btn_saveanclose.Text = "Save && Cl&ose";
            this.btn_saveanclose.Click += new System.EventHandler(this.btn_saveanclose_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(413, 8);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 9;
            this.btn_close.Text = "&Close";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmAttachLink
            // 
            this.AcceptButton = this.btn_DFMEApdiagfindnow;
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pnl_search);
            this.Controls.Add(this.pnl_buttons);
            this.Name = "frmAttachLink";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Link to FMEA";
            this.pnl_search.ResumeLayout(false);
            this.pnl_search.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnl_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnl_search;
        private System.Windows.Forms.TextBox txt_search;
        public System.Windows.Forms.Button btn_DFMEApdiagfindnow;
        public System.Windows.Forms.Button btn_DFMEApdiagshowall;
        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.CheckedListBox clb_FTA;
        public System.Windows.Forms.CheckedListBox clb_ETA;
        public System.Windows.Forms.CheckedListBox clb_PDPFC;
        public System.Windows.Forms.CheckedListBox clb_BDCP;
        private System.Windows.Forms.Panel pnl_buttons;
        public System.Windows.Forms.Button btn_save;
        public System.Windows.Forms.Button btn_saveanclose;
        private System.Windows.Forms.Button btn_close;
    }
}

namespace FMEAWindows
{
    partial class frmPFCImport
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
            this.label1 = new System.Windows.Forms.Label();
            this.dgvFMEA = new System.Windows.Forms.DataGridView();
            this.dgv_fmeano = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_fmeadesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_keydate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvpfc = new System.Windows.Forms.DataGridView();
            this.dgv_pfcname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_idnumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_proddesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.dgvpfcdata = new System.Windows.Forms.DataGridView();
            this.dgv_chk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgv_processstepid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_processdesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnl_list = new System.Windows.Forms.Panel();
            this.pnl_buttons = new System.Windows.Forms.Panel();
            this.btn_import = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFMEA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvpfc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvpfcdata)).BeginInit();
            this.pnl_list.SuspendLayout();
            this.pnl_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(600, 22);
            this.label1.Text = "List :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvFMEA
            // 
            this.dgvFMEA.AllowUserToAddRows = false;
            this.dgvFMEA.AllowUserToDeleteRows = false;
            this.dgvFMEA.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFMEA.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_fmeano,
            this.dgv_fmeadesc,
            this.dgv_keydate});
            this.dgvFMEA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFMEA.MultiSelect = false;
            this.dgvFMEA.Name = "dgvFMEA";
            this.dgvFMEA.ReadOnly = true;
            this.dgvFMEA.RowHeadersVisible = false;
            this.dgvFMEA.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFMEA.TabIndex = 0;
            this.dgvFMEA.SelectionChanged += new System.EventHandler(this.dgv_SelectionChanged);
            // 
            // dgv_fmeano
            // 
            this.dgv_fmeano.HeaderText = "FMEA No.";
            this.dgv_fmeano.Name = "dgv_fmeano";
            // 
            // dgv_fmeadesc
            // 
            this.dgv_fmeadesc.HeaderText = "FMEA Description";
            this.dgv_fmeadesc.Name = "dgv_fmeadesc";
            // 
            // dgv_keydate
            // 
            this.dgv_keydate.HeaderText = "Key Date";
            this.dgv_keydate.Name = "dgv_keydate";
            // 
            // dgvpfc
            // 
            this.dgvpfc.AllowUserToAddRows = false;
            this.dgvpfc.AllowUserToDeleteRows = false;
            this.dgvpfc.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvpfc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_pfcname,
            this.dgv_idnumber,
            this.dgv_proddesc});
            this.dgvpfc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvpfc.MultiSelect = false;
            this.dgvpfc.Name = "dgvpfc";
            this.dgvpfc.ReadOnly = true;
            this.dgvpfc.RowHeadersVisible = false;
            this.dgvpfc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvpfc.TabIndex = 1;
            this.dgvpfc.SelectionChanged += new System.EventHandler(this.dgv_SelectionChanged);
            // 
            // dgv_pfcname
            // 
            this.dgv_pfcname.HeaderText = "PFC Name";
            this.dgv_pfcname.Name = "dgv_pfcname";
            // 
            // dgv_idnumber
            // 
            this.dgv_idnumber.HeaderText = "ID Number";
            this.dgv_idnumber.Name = "dgv_idnumber";
            // 
            // dgv_proddesc
            // 
            this.dgv_proddesc.HeaderText = "Product Description";
            this.dgv_proddesc.Name = "dgv_proddesc";
            // 
            // pnl_list
            // 
            this.pnl_list.Controls.Add(this.dgvFMEA);
            this.pnl_list.Controls.Add(this.dgvpfc);
            this.pnl_list.Controls.Add(this.label1);
            this.pnl_list.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_list.Name = "pnl_list";
            this.pnl_list.Size = new System.Drawing.Size(600, 170);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(600, 22);
            this.label2.Text = "Process steps (tick the ones to import) :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvpfcdata
            // 
            this.dgvpfcdata.AllowUserToAddRows = false;
            this.dgvpfcdata.AllowUserToDeleteRows = false;
            this.dgvpfcdata.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvpfcdata.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_chk,
            this.dgv_processstepid,
            this.dgv_processdesc});
            this.dgvpfcdata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvpfcdata.Name = "dgvpfcdata";
            this.dgvpfcdata.RowHeadersVisible = false;
            this.dgvpfcdata.TabIndex = 2;
            this.dgvpfcdata.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvpfcdata_CurrentCellDirtyStateChanged);
            // 
            // dgv_chk
            // 
            this.dgv_chk.FillWeight = 10F;
            this.dgv_chk.HeaderText = "";
            this.dgv_chk.Name = "dgv_chk";
            // 
            // dgv_processstepid
            // 
            this.dgv_processstepid.FillWeight = 30F;
            this.dgv_processstepid.HeaderText = "Process Step ID";
            this.dgv_processstepid.Name = "dgv_processstepid";
            this.dgv_processstepid.ReadOnly = true;
            // 
            // dgv_processdesc
            // 
            this.dgv_processdesc.FillWeight = 60F;
            this.dgv_processdesc.HeaderText = "Process Step Description";
            this.dgv_processdesc.Name = "dgv_processdesc";
            this.dgv_processdesc.ReadOnly = true;
            // 
            // pnl_buttons
            // 
            this.pnl_buttons.Controls.Add(this.btn_import);
            this.pnl_buttons.Controls.Add(this.btn_cancel);
            this.pnl_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_buttons.Name = "pnl_buttons";
            this.pnl_buttons.Size = new System.Drawing.Size(600, 40);
            // 
            // btn_import
            // 
            this.btn_import.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_import.Location = new System.Drawing.Point(432, 8);
            this.btn_import.Name = "btn_import";
            this.btn_import.Size = new System.Drawing.Size(75, 23);
            this.btn_import.TabIndex = 3;
            this.btn_import.Text = "&Import";
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(513, 8);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 4;
            this.btn_cancel.Text = "&Cancel";
            // 
            // frmPFCImport
            // 
            this.AcceptButton = this.btn_import;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(600, 460);
            this.Controls.Add(this.dgvpfcdata);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pnl_list);
            this.Controls.Add(this.pnl_buttons);
            this.Name = "frmPFCImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import from Process Flow Chart";
            this.Load += new System.EventHandler(this.frmPFCImport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFMEA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvpfc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvpfcdata)).EndInit();
            this.pnl_list.ResumeLayout(false);
            this.pnl_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.DataGridView dgvFMEA;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_fmeano;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_fmeadesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_keydate;
        public System.Windows.Forms.DataGridView dgvpfc;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_pfcname;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_idnumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_proddesc;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.DataGridView dgvpfcdata;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgv_chk;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_processstepid;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_processdesc;
        private System.Windows.Forms.Panel pnl_list;
        private System.Windows.Forms.Panel pnl_buttons;
        private System.Windows.Forms.Button btn_import;
        private System.Windows.Forms.Button btn_cancel;
    }
}

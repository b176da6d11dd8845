namespace FMEAReports
{
    partial class FrmReportBase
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
            this.pnlSelection = new System.Windows.Forms.FlowLayoutPanel();
            this.lblFMEA = new System.Windows.Forms.Label();
            this.cmbFMEA = new System.Windows.Forms.ComboBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.cmbUser = new System.Windows.Forms.ComboBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.btnShow = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.stiViewerControl = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.pnlSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSelection
            // 
            this.pnlSelection.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblFMEA, this.cmbFMEA, this.lblUser, this.cmbUser, this.lblFrom, this.dtpFrom, this.lblTo, this.dtpTo,
                this.btnShow, this.btnClose});
            this.pnlSelection.AutoSize = true;
            this.pnlSelection.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSelection.Name = "pnlSelection";
            this.pnlSelection.Padding = new System.Windows.Forms.Padding(4);
            this.pnlSelection.Size = new System.Drawing.Size(900, 36);
            // 
            // lblFMEA, lblUser, lblFrom, lblTo
            // 
            this.lblFMEA.AutoSize = true;
            this.lblFMEA.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblFMEA.Name = "lblFMEA";
            this.lblFMEA.Text = "FMEA";
            this.lblUser.AutoSize = true;
            this.lblUser.Margin = new System.Windows.Forms.Padding(9, 7, 3, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "Member";
            this.lblFrom.AutoSize = true;
            this.lblFrom.Margin = new System.Windows.Forms.Padding(9, 7, 3, 0);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Text = "From";
            this.lblTo.AutoSize = true;
            this.lblTo.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblTo.Name = "lblTo";
            this.lblTo.Text = "To";
            // 
            // cmbFMEA
            // 
            this.cmbFMEA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFMEA.Name = "cmbFMEA";
            this.cmbFMEA.Size = new System.Drawing.Size(220, 21);
            // 
            // cmbUser
            // 
            this.cmbUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUser.Name = "cmbUser";
            this.cmbUser.Size = new System.Drawing.Size(150, 21);
            // 
            // dtpFrom, dtpTo
            // 
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(100, 20);
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(100, 20);
            // 
            // btnShow
            // 
            this.btnShow.Margin = new System.Windows.Forms.Padding(9, 2, 3, 0);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(75, 23);
            this.btnShow.Text = "Show";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // btnClose
            // 
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "Make the selection and click Show.";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stiViewerControl
            // 
            this.stiViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stiViewerControl.Name = "stiViewerControl";
            this.stiViewerControl.Visible = false;
            this.stiViewerControl.ProcessExport += new System.EventHandler(this.stiViewerControl_ProcessExport);
            // 
            // FrmReportBase
            // 
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.stiViewerControl);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlSelection);
            this.Name = "FrmReportBase";
            this.Load += new System.EventHandler(this.FrmReportBase_Load);
            this.pnlSelection.ResumeLayout(false);
            this.pnlSelection.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlSelection;
        private System.Windows.Forms.Label lblFMEA;
        protected System.Windows.Forms.ComboBox cmbFMEA;
        private System.Windows.Forms.Label lblUser;
        protected System.Windows.Forms.ComboBox cmbUser;
        private System.Windows.Forms.Label lblFrom;
        protected System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label lblTo;
        protected System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Button btnShow;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblMessage;
        protected Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl;
    }
}

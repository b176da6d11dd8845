using System;
using System.Collections;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using AccessModule;
using SqlModule;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Viewer;

namespace FMEAReports
{
    /// <summary>
    /// The four audit-trail reports, one tab each: FMEA visit history, member login history,
    /// unvisited FMEAs and inactive logins.
    /// </summary>
    public partial class FrmAudittrail : Form
    {
        public bool IscloudLogin = false;
        AccessDB con;
        SqlDBModule sqlcon = new SqlDBModule();
        private System.ComponentModel.IContainer components = null;

        /// <summary>Ticked rows of the two selection grids: the FmeaID / UserID tags, as strings.</summary>
        ArrayList TagvaluesATFMEAHistory = new ArrayList();
        ArrayList TagvaluesATMemberLogin = new ArrayList();

        string companyLogo = "";
        StiReport report;
        StiPage page;
        StiTable stitable;
        StiTableCell dataCell = new StiTableCell();
        int dataindex;

        public FrmAudittrail(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessDB();
            else
                con = new AccessDB(IscloudLogin);
        }

        /// <summary>
        /// Fills the FMEA search combo with the four fixed fields and the custom fields (their ids
        /// kept at the same index in TagIDs), then lists every FMEA and every member to pick from.
        /// </summary>
        private void FrmAudittrail_Load(object sender, EventArgs e)
        {
            TagIDs.Clear();
            cmbATFmeaVisitHistorySearch.Items.Clear();
            foreach (string field in new string[] { "Fmea Number", "Fmea Description", "System Name", "Fmea Type" })
            {
                cmbATFmeaVisitHistorySearch.Items.Add(field);
                TagIDs.Add("0");
            }
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader readTag = con.readCustomFieldsDetails();
                while (readTag.Read())
                {
                    cmbATFmeaVisitHistorySearch.Items.Add(ReplaceUnderscore_SingleQuotes(readTag["TagName"].ToString()));
                    TagIDs.Add(readTag["TagID"].ToString());
                }
                readTag.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader readTag = sqlcon.readCustomFieldsDetails();
                while (readTag.Read())
                {
                    cmbATFmeaVisitHistorySearch.Items.Add(ReplaceUnderscore_SingleQuotes(readTag["TagName"].ToString()));
                    TagIDs.Add(readTag["TagID"].ToString());
                }
                readTag.Close();
                sqlcon.CloseConnection();
            }
            cmbATFmeaVisitHistorySearch.SelectedIndex = 0;
            cmbATMemberLoginSearch.SelectedIndex = 0;
            btn_showallAtVisit_Click(sender, e);
            btn_ShowAllLogin_Click(sender, e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tcAuditTrail = new System.Windows.Forms.TabControl();
            this.tpFmeaVisitHistory = new System.Windows.Forms.TabPage();
            this.tpMemberLogin = new System.Windows.Forms.TabPage();
            this.tpUnvisitedFMEAs = new System.Windows.Forms.TabPage();
            this.tpInactiveLogins = new System.Windows.Forms.TabPage();
            this.pnlATFmeaVisitHistory = new System.Windows.Forms.Panel();
            this.pnlATMemberLogin = new System.Windows.Forms.Panel();
            this.pnlATUnvisitedFMEAs = new System.Windows.Forms.Panel();
            this.pnlATInactiveLogins = new System.Windows.Forms.Panel();
            this.cmbATFmeaVisitHistorySearch = new System.Windows.Forms.ComboBox();
            this.txtATFmeaVisitHistorySearch = new System.Windows.Forms.TextBox();
            this.btnATFmeaVisitHistorySearch = new System.Windows.Forms.Button();
            this.btn_showallAtVisit = new System.Windows.Forms.Button();
            this.chkATFmeaVisitHistoryselectFMEAs = new System.Windows.Forms.CheckBox();
            this.dgvATFmeaVisitHistorySelectFMEA = new System.Windows.Forms.DataGridView();
            this.colATFmeaVisitHistorSelectFMEAyChk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colATFmeaVisitHistorySelectFMEAFMEANo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colATFmeaVisitHistorySelectFMEAFMEADesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colATFmeaVisitHistorySelectFMEASystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colATFmeaVisitHistorySelectFMEAType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtpATFmeaVisitHistoryDateFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpATFmeaVisitHistoryDateTo = new System.Windows.Forms.DateTimePicker();
            this.btn_AtFMEAVisitHistoryShow = new System.Windows.Forms.Button();
            this.btn_AtFMEAVisitHistoryExporttoExcel = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.dgvATFmeaVisitHistory = new System.Windows.Forms.DataGridView();
            this.lblATFMEAVisitHistory = new System.Windows.Forms.Label();
            this.stiViewerControl1 = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.cmbATMemberLoginSearch = new System.Windows.Forms.ComboBox();
            this.txtATMemberLoginSearch = new System.Windows.Forms.TextBox();
            this.btnATMemberLoginSearch = new System.Windows.Forms.Button();
            this.btn_ShowAllLogin = new System.Windows.Forms.Button();
            this.chkATMemberLoginSelectUser = new System.Windows.Forms.CheckBox();
            this.dgvATMemberLoginSelectUser = new System.Windows.Forms.DataGridView();
            this.colATmemberLoginSelectChk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colATMemberLoginSelectLogin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colATMemberLoginSelectName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtpATMemberLoginDateFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpATMemberLoginDateTo = new System.Windows.Forms.DateTimePicker();
            this.btn_AtMembersLoginShow = new System.Windows.Forms.Button();
            this.btn_AtMembersLoginExporttoExcel = new System.Windows.Forms.Button();
            this.btn_MemClose = new System.Windows.Forms.Button();
            this.dgvATMemberLogin = new System.Windows.Forms.DataGridView();
            this.lblATMemberLogin = new System.Windows.Forms.Label();
            this.stiViewerControl2 = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.dtpATUnvisitedFMEAsDate = new System.Windows.Forms.DateTimePicker();
            this.btn_AtUnvisitedFMEAShow = new System.Windows.Forms.Button();
            this.btn_AtUnvisitedFMEAExporttoExcel = new System.Windows.Forms.Button();
            this.btn_UnvClose = new System.Windows.Forms.Button();
            this.dgvATUnvisitedFMEAs = new System.Windows.Forms.DataGridView();
            this.lblAtUnvisitedFMEAs = new System.Windows.Forms.Label();
            this.stiViewerControl3 = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.dtpATInactiveLogins = new System.Windows.Forms.DateTimePicker();
            this.btn_AtInactiveLoginsShow = new System.Windows.Forms.Button();
            this.btn_AtInactiveLoginExporttoExcel = new System.Windows.Forms.Button();
            this.btn_IncClose = new System.Windows.Forms.Button();
            this.lblATInactiveLogins = new System.Windows.Forms.Label();
            this.stiViewerControl4 = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.tcAuditTrail.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcAuditTrail
            // 
            this.tcAuditTrail.Controls.Add(this.tpFmeaVisitHistory);
            this.tcAuditTrail.Controls.Add(this.tpMemberLogin);
            this.tcAuditTrail.Controls.Add(this.tpUnvisitedFMEAs);
            this.tcAuditTrail.Controls.Add(this.tpInactiveLogins);
            this.tcAuditTrail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcAuditTrail.Name = "tcAuditTrail";
            // 
            // tpFmeaVisitHistory: selection on the left, the report on the right
            // 
            this.tpFmeaVisitHistory.Controls.Add(this.stiViewerControl1);
            this.tpFmeaVisitHistory.Controls.Add(this.lblATFMEAVisitHistory);
            this.tpFmeaVisitHistory.Controls.Add(this.pnlATFmeaVisitHistory);
            this.tpFmeaVisitHistory.Name = "tpFmeaVisitHistory";
            this.tpFmeaVisitHistory.Text = "FMEA Visit History";
            this.pnlATFmeaVisitHistory.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.cmbATFmeaVisitHistorySearch, this.txtATFmeaVisitHistorySearch, this.btnATFmeaVisitHistorySearch,
                this.btn_showallAtVisit, this.chkATFmeaVisitHistoryselectFMEAs, this.dgvATFmeaVisitHistorySelectFMEA,
                this.dtpATFmeaVisitHistoryDateFrom, this.dtpATFmeaVisitHistoryDateTo, this.btn_AtFMEAVisitHistoryShow,
                this.btn_AtFMEAVisitHistoryExporttoExcel, this.btn_Close, this.dgvATFmeaVisitHistory,
                NewLabel("Search in", 8, 12), NewLabel("From", 8, 398), NewLabel("To", 214, 398)});
            SetSelectionPanel(this.pnlATFmeaVisitHistory, "pnlATFmeaVisitHistory");
            this.cmbATFmeaVisitHistorySearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATFmeaVisitHistorySearch.Location = new System.Drawing.Point(70, 8);
            this.cmbATFmeaVisitHistorySearch.Name = "cmbATFmeaVisitHistorySearch";
            this.cmbATFmeaVisitHistorySearch.Size = new System.Drawing.Size(130, 21);
            this.txtATFmeaVisitHistorySearch.Location = new System.Drawing.Point(206, 8);
            this.txtATFmeaVisitHistorySearch.Name = "txtATFmeaVisitHistorySearch";
            this.txtATFmeaVisitHistorySearch.Size = new System.Drawing.Size(206, 20);
            this.txtATFmeaVisitHistorySearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtATFmeaVisitHistorySearch_KeyPress);
            SetButton(this.btnATFmeaVisitHistorySearch, "btnATFmeaVisitHistorySearch", "Search", 256, 36);
            this.btnATFmeaVisitHistorySearch.Click += new System.EventHandler(this.btnATFmeaVisitHistorySearch_Click);
            SetButton(this.btn_showallAtVisit, "btn_showallAtVisit", "Show All", 337, 36);
            this.btn_showallAtVisit.Click += new System.EventHandler(this.btn_showallAtVisit_Click);
            this.chkATFmeaVisitHistoryselectFMEAs.AutoSize = true;
            this.chkATFmeaVisitHistoryselectFMEAs.Location = new System.Drawing.Point(8, 40);
            this.chkATFmeaVisitHistoryselectFMEAs.Name = "chkATFmeaVisitHistoryselectFMEAs";
            this.chkATFmeaVisitHistoryselectFMEAs.Text = "Select all FMEAs";
            this.chkATFmeaVisitHistoryselectFMEAs.CheckedChanged += new System.EventHandler(this.chkATFmeaVisitHistoryselectFMEAs_CheckedChanged);
            this.colATFmeaVisitHistorSelectFMEAyChk.HeaderText = "";
            this.colATFmeaVisitHistorSelectFMEAyChk.Name = "colATFmeaVisitHistorSelectFMEAyChk";
            this.colATFmeaVisitHistorSelectFMEAyChk.TrueValue = 1;
            this.colATFmeaVisitHistorSelectFMEAyChk.FalseValue = 0;
            this.colATFmeaVisitHistorSelectFMEAyChk.Width = 30;
            SetColumn(this.colATFmeaVisitHistorySelectFMEAFMEANo, "colATFmeaVisitHistorySelectFMEAFMEANo", "FMEA No.");
            SetColumn(this.colATFmeaVisitHistorySelectFMEAFMEADesc, "colATFmeaVisitHistorySelectFMEAFMEADesc", "Description");
            SetColumn(this.colATFmeaVisitHistorySelectFMEASystem, "colATFmeaVisitHistorySelectFMEASystem", "System");
            SetColumn(this.colATFmeaVisitHistorySelectFMEAType, "colATFmeaVisitHistorySelectFMEAType", "Type");
            this.dgvATFmeaVisitHistorySelectFMEA.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colATFmeaVisitHistorSelectFMEAyChk, this.colATFmeaVisitHistorySelectFMEAFMEANo, this.colATFmeaVisitHistorySelectFMEAFMEADesc,
                this.colATFmeaVisitHistorySelectFMEASystem, this.colATFmeaVisitHistorySelectFMEAType});
            SetSelectionGrid(this.dgvATFmeaVisitHistorySelectFMEA, "dgvATFmeaVisitHistorySelectFMEA");
            this.dgvATFmeaVisitHistorySelectFMEA.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvATFmeaVisitHistorySelectFMEA_CellValueChanged);
            this.dgvATFmeaVisitHistorySelectFMEA.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvATFmeaVisitHistorySelectFMEA_CurrentCellDirtyStateChanged);
            SetDate(this.dtpATFmeaVisitHistoryDateFrom, "dtpATFmeaVisitHistoryDateFrom", 48, 394);
            SetDate(this.dtpATFmeaVisitHistoryDateTo, "dtpATFmeaVisitHistoryDateTo", 240, 394);
            SetButton(this.btn_AtFMEAVisitHistoryShow, "btn_AtFMEAVisitHistoryShow", "Show", 8, 428);
            this.btn_AtFMEAVisitHistoryShow.Click += new System.EventHandler(this.btn_AtFMEAVisitHistoryShow_Click);
            SetButton(this.btn_AtFMEAVisitHistoryExporttoExcel, "btn_AtFMEAVisitHistoryExporttoExcel", "Export to Excel", 89, 428);
            this.btn_AtFMEAVisitHistoryExporttoExcel.Width = 110;
            this.btn_AtFMEAVisitHistoryExporttoExcel.Click += new System.EventHandler(this.btn_AtFMEAVisitHistoryExporttoExcel_Click);
            SetButton(this.btn_Close, "btn_Close", "Close", 337, 428);
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            this.dgvATFmeaVisitHistory.Name = "dgvATFmeaVisitHistory";
            this.dgvATFmeaVisitHistory.Visible = false;
            SetResult(this.lblATFMEAVisitHistory, "lblATFMEAVisitHistory", this.stiViewerControl1, "stiViewerControl1", "Tick FMEAs, choose the dates and click Show.");
            this.stiViewerControl1.ProcessExport += new System.EventHandler(this.stiViewerControl1_ProcessExport);
            // 
            // tpMemberLogin
            // 
            this.tpMemberLogin.Controls.Add(this.stiViewerControl2);
            this.tpMemberLogin.Controls.Add(this.lblATMemberLogin);
            this.tpMemberLogin.Controls.Add(this.pnlATMemberLogin);
            this.tpMemberLogin.Name = "tpMemberLogin";
            this.tpMemberLogin.Text = "Member Login History";
            this.pnlATMemberLogin.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.cmbATMemberLoginSearch, this.txtATMemberLoginSearch, this.btnATMemberLoginSearch, this.btn_ShowAllLogin,
                this.chkATMemberLoginSelectUser, this.dgvATMemberLoginSelectUser, this.dtpATMemberLoginDateFrom,
                this.dtpATMemberLoginDateTo, this.btn_AtMembersLoginShow, this.btn_AtMembersLoginExporttoExcel,
                this.btn_MemClose, this.dgvATMemberLogin,
                NewLabel("Search in", 8, 12), NewLabel("From", 8, 398), NewLabel("To", 214, 398)});
            SetSelectionPanel(this.pnlATMemberLogin, "pnlATMemberLogin");
            this.cmbATMemberLoginSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATMemberLoginSearch.Items.AddRange(new object[] { "Login", "Name" });
            this.cmbATMemberLoginSearch.Location = new System.Drawing.Point(70, 8);
            this.cmbATMemberLoginSearch.Name = "cmbATMemberLoginSearch";
            this.cmbATMemberLoginSearch.Size = new System.Drawing.Size(130, 21);
            this.txtATMemberLoginSearch.Location = new System.Drawing.Point(206, 8);
            this.txtATMemberLoginSearch.Name = "txtATMemberLoginSearch";
            this.txtATMemberLoginSearch.Size = new System.Drawing.Size(206, 20);
            this.txtATMemberLoginSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtATMemberLoginSearch_KeyPress);
            SetButton(this.btnATMemberLoginSearch, "btnATMemberLoginSearch", "Search", 256, 36);
            this.btnATMemberLoginSearch.Click += new System.EventHandler(this.btnATMemberLoginSearch_Click);
            SetButton(this.btn_ShowAllLogin, "btn_ShowAllLogin", "Show All", 337, 36);
            this.btn_ShowAllLogin.Click += new System.EventHandler(this.btn_ShowAllLogin_Click);
            this.chkATMemberLoginSelectUser.AutoSize = true;
            this.chkATMemberLoginSelectUser.Location = new System.Drawing.Point(8, 40);
            this.chkATMemberLoginSelectUser.Name = "chkATMemberLoginSelectUser";
            this.chkATMemberLoginSelectUser.Text = "Select all members";
            this.chkATMemberLoginSelectUser.CheckedChanged += new System.EventHandler(this.chkATMemberLoginSelectUser_CheckedChanged);
            this.colATmemberLoginSelectChk.HeaderText = "";
            this.colATmemberLoginSelectChk.Name = "colATmemberLoginSelectChk";
            this.colATmemberLoginSelectChk.TrueValue = 1;
            this.colATmemberLoginSelectChk.FalseValue = 0;
            this.colATmemberLoginSelectChk.Width = 30;
            SetColumn(this.colATMemberLoginSelectLogin, "colATMemberLoginSelectLogin", "Login");
            SetColumn(this.colATMemberLoginSelectName, "colATMemberLoginSelectName", "Name");
            this.dgvATMemberLoginSelectUser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colATmemberLoginSelectChk, this.colATMemberLoginSelectLogin, this.colATMemberLoginSelectName});
            SetSelectionGrid(this.dgvATMemberLoginSelectUser, "dgvATMemberLoginSelectUser");
            this.dgvATMemberLoginSelectUser.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvATMemberLoginSelectUser_CellValueChanged);
            this.dgvATMemberLoginSelectUser.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvATMemberLoginSelectUser_CurrentCellDirtyStateChanged);
            SetDate(this.dtpATMemberLoginDateFrom, "dtpATMemberLoginDateFrom", 48, 394);
            SetDate(this.dtpATMemberLoginDateTo, "dtpATMemberLoginDateTo", 240, 394);
            SetButton(this.btn_AtMembersLoginShow, "btn_AtMembersLoginShow", "Show", 8, 428);
            this.btn_AtMembersLoginShow.Click += new System.EventHandler(this.btn_AtMembersLoginShow_Click);
            SetButton(this.btn_AtMembersLoginExporttoExcel, "btn_AtMembersLoginExporttoExcel", "Export to Excel", 89, 428);
            this.btn_AtMembersLoginExporttoExcel.Width = 110;
            this.btn_AtMembersLoginExporttoExcel.Click += new System.EventHandler(this.btn_AtMembersLoginExporttoExcel_Click);
            SetButton(this.btn_MemClose, "btn_MemClose", "Close", 337, 428);
            this.btn_MemClose.Click += new System.EventHandler(this.btn_MemClose_Click);
            this.dgvATMemberLogin.Name = "dgvATMemberLogin";
            this.dgvATMemberLogin.Visible = false;
            SetResult(this.lblATMemberLogin, "lblATMemberLogin", this.stiViewerControl2, "stiViewerControl2", "Tick members, choose the dates and click Show.");
            this.stiViewerControl2.ProcessExport += new System.EventHandler(this.stiViewerControl2_ProcessExport);
            // 
            // tpUnvisitedFMEAs
            // 
            this.tpUnvisitedFMEAs.Controls.Add(this.stiViewerControl3);
            this.tpUnvisitedFMEAs.Controls.Add(this.lblAtUnvisitedFMEAs);
            this.tpUnvisitedFMEAs.Controls.Add(this.pnlATUnvisitedFMEAs);
            this.tpUnvisitedFMEAs.Name = "tpUnvisitedFMEAs";
            this.tpUnvisitedFMEAs.Text = "Unvisited FMEAs";
            this.pnlATUnvisitedFMEAs.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.dtpATUnvisitedFMEAsDate, this.btn_AtUnvisitedFMEAShow, this.btn_AtUnvisitedFMEAExporttoExcel,
                this.btn_UnvClose, this.dgvATUnvisitedFMEAs, NewLabel("Not visited since", 8, 12)});
            SetSelectionPanel(this.pnlATUnvisitedFMEAs, "pnlATUnvisitedFMEAs");
            SetDate(this.dtpATUnvisitedFMEAsDate, "dtpATUnvisitedFMEAsDate", 110, 8);
            SetButton(this.btn_AtUnvisitedFMEAShow, "btn_AtUnvisitedFMEAShow", "Show", 8, 40);
            this.btn_AtUnvisitedFMEAShow.Click += new System.EventHandler(this.btn_AtUnvisitedFMEAShow_Click);
            SetButton(this.btn_AtUnvisitedFMEAExporttoExcel, "btn_AtUnvisitedFMEAExporttoExcel", "Export to Excel", 89, 40);
            this.btn_AtUnvisitedFMEAExporttoExcel.Width = 110;
            this.btn_AtUnvisitedFMEAExporttoExcel.Click += new System.EventHandler(this.btn_AtUnvisitedFMEAExporttoExcel_Click);
            SetButton(this.btn_UnvClose, "btn_UnvClose", "Close", 337, 40);
            this.btn_UnvClose.Click += new System.EventHandler(this.btn_UnvClose_Click);
            // Nothing fills this grid; with its one column and the new-row line it holds a row, so
            // the Show button's "any rows" check lets the report through.
            this.dgvATUnvisitedFMEAs.Columns.Add("colATUnvisitedFMEAs", "FMEA");
            this.dgvATUnvisitedFMEAs.Name = "dgvATUnvisitedFMEAs";
            this.dgvATUnvisitedFMEAs.Visible = false;
            SetResult(this.lblAtUnvisitedFMEAs, "lblAtUnvisitedFMEAs", this.stiViewerControl3, "stiViewerControl3", "Choose the date and click Show.");
            this.stiViewerControl3.ProcessExport += new System.EventHandler(this.stiViewerControl3_ProcessExport);
            // 
            // tpInactiveLogins
            // 
            this.tpInactiveLogins.Controls.Add(this.stiViewerControl4);
            this.tpInactiveLogins.Controls.Add(this.lblATInactiveLogins);
            this.tpInactiveLogins.Controls.Add(this.pnlATInactiveLogins);
            this.tpInactiveLogins.Name = "tpInactiveLogins";
            this.tpInactiveLogins.Text = "Inactive Logins";
            this.pnlATInactiveLogins.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.dtpATInactiveLogins, this.btn_AtInactiveLoginsShow, this.btn_AtInactiveLoginExporttoExcel,
                this.btn_IncClose, NewLabel("No login since", 8, 12)});
            SetSelectionPanel(this.pnlATInactiveLogins, "pnlATInactiveLogins");
            SetDate(this.dtpATInactiveLogins, "dtpATInactiveLogins", 110, 8);
            SetButton(this.btn_AtInactiveLoginsShow, "btn_AtInactiveLoginsShow", "Show", 8, 40);
            this.btn_AtInactiveLoginsShow.Click += new System.EventHandler(this.btn_AtInactiveLoginsShow_Click);
            SetButton(this.btn_AtInactiveLoginExporttoExcel, "btn_AtInactiveLoginExporttoExcel", "Export to Excel", 89, 40);
            this.btn_AtInactiveLoginExporttoExcel.Width = 110;
            this.btn_AtInactiveLoginExporttoExcel.Click += new System.EventHandler(this.btn_AtInactiveLoginExporttoExcel_Click);
            SetButton(this.btn_IncClose, "btn_IncClose", "Close", 337, 40);
            this.btn_IncClose.Click += new System.EventHandler(this.btn_IncClose_Click);
            SetResult(this.lblATInactiveLogins, "lblATInactiveLogins", this.stiViewerControl4, "stiViewerControl4", "Choose the date and click Show.");
            this.stiViewerControl4.ProcessExport += new System.EventHandler(this.stiViewerControl4_ProcessExport);
            // 
            // FrmAudittrail
            // 
            this.ClientSize = new System.Drawing.Size(1000, 560);
            this.Controls.Add(this.tcAuditTrail);
            this.Name = "FrmAudittrail";
            this.Text = "Audit Trail";
            this.Load += new System.EventHandler(this.FrmAudittrail_Load);
            this.tcAuditTrail.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        static Label NewLabel(string text, int x, int y)
        {
            return new Label { Text = text, AutoSize = true, Location = new System.Drawing.Point(x, y) };
        }

        static void SetSelectionPanel(Panel panel, string name)
        {
            panel.Dock = DockStyle.Left;
            panel.Name = name;
            panel.Width = 424;
        }

        static void SetButton(Button button, string name, string text, int x, int y)
        {
            button.Location = new System.Drawing.Point(x, y);
            button.Name = name;
            button.Size = new System.Drawing.Size(75, 23);
            button.Text = text;
            button.UseVisualStyleBackColor = true;
        }

        static void SetColumn(DataGridViewTextBoxColumn column, string name, string header)
        {
            column.HeaderText = header;
            column.Name = name;
            column.ReadOnly = true;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        static void SetSelectionGrid(DataGridView grid, string name)
        {
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.Location = new System.Drawing.Point(8, 66);
            grid.Name = name;
            grid.Size = new System.Drawing.Size(404, 318);
        }

        static void SetDate(DateTimePicker picker, string name, int x, int y)
        {
            picker.Format = DateTimePickerFormat.Short;
            picker.Location = new System.Drawing.Point(x, y);
            picker.Name = name;
            picker.Size = new System.Drawing.Size(110, 20);
        }

        /// <summary>The message label and the viewer share the space right of the selection; Show swaps them.</summary>
        static void SetResult(Label label, string labelName, StiViewerControl viewer, string viewerName, string text)
        {
            label.Dock = DockStyle.Fill;
            label.Name = labelName;
            label.Text = text;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            viewer.Dock = DockStyle.Fill;
            viewer.Name = viewerName;
            viewer.Visible = false;
        }

        #endregion

        private System.Windows.Forms.TabControl tcAuditTrail;
        private System.Windows.Forms.TabPage tpFmeaVisitHistory;
        private System.Windows.Forms.TabPage tpMemberLogin;
        private System.Windows.Forms.TabPage tpUnvisitedFMEAs;
        private System.Windows.Forms.TabPage tpInactiveLogins;
        private System.Windows.Forms.Panel pnlATFmeaVisitHistory;
        private System.Windows.Forms.Panel pnlATMemberLogin;
        private System.Windows.Forms.Panel pnlATUnvisitedFMEAs;
        private System.Windows.Forms.Panel pnlATInactiveLogins;
        private System.Windows.Forms.ComboBox cmbATFmeaVisitHistorySearch;
        private System.Windows.Forms.TextBox txtATFmeaVisitHistorySearch;
        private System.Windows.Forms.Button btnATFmeaVisitHistorySearch;
        private System.Windows.Forms.Button btn_showallAtVisit;
        private System.Windows.Forms.CheckBox chkATFmeaVisitHistoryselectFMEAs;
        private System.Windows.Forms.DataGridView dgvATFmeaVisitHistorySelectFMEA;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colATFmeaVisitHistorSelectFMEAyChk;
        private System.Windows.Forms.DataGridViewTextBoxColumn colATFmeaVisitHistorySelectFMEAFMEANo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colATFmeaVisitHistorySelectFMEAFMEADesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn colATFmeaVisitHistorySelectFMEASystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colATFmeaVisitHistorySelectFMEAType;
        private System.Windows.Forms.DateTimePicker dtpATFmeaVisitHistoryDateFrom;
        private System.Windows.Forms.DateTimePicker dtpATFmeaVisitHistoryDateTo;
        private System.Windows.Forms.Button btn_AtFMEAVisitHistoryShow;
        private System.Windows.Forms.Button btn_AtFMEAVisitHistoryExporttoExcel;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.DataGridView dgvATFmeaVisitHistory;
        private System.Windows.Forms.Label lblATFMEAVisitHistory;
        private Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl1;
        private System.Windows.Forms.ComboBox cmbATMemberLoginSearch;
        private System.Windows.Forms.TextBox txtATMemberLoginSearch;
        private System.Windows.Forms.Button btnATMemberLoginSearch;
        private System.Windows.Forms.Button btn_ShowAllLogin;
        private System.Windows.Forms.CheckBox chkATMemberLoginSelectUser;
        private System.Windows.Forms.DataGridView dgvATMemberLoginSelectUser;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colATmemberLoginSelectChk;
        private System.Windows.Forms.DataGridViewTextBoxColumn colATMemberLoginSelectLogin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colATMemberLoginSelectName;
        private System.Windows.Forms.DateTimePicker dtpATMemberLoginDateFrom;
        private System.Windows.Forms.DateTimePicker dtpATMemberLoginDateTo;
        private System.Windows.Forms.Button btn_AtMembersLoginShow;
        private System.Windows.Forms.Button btn_AtMembersLoginExporttoExcel;
        private System.Windows.Forms.Button btn_MemClose;
        private System.Windows.Forms.DataGridView dgvATMemberLogin;
        private System.Windows.Forms.Label lblATMemberLogin;
        private Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl2;
        private System.Windows.Forms.DateTimePicker dtpATUnvisitedFMEAsDate;
        private System.Windows.Forms.Button btn_AtUnvisitedFMEAShow;
        private System.Windows.Forms.Button btn_AtUnvisitedFMEAExporttoExcel;
        private System.Windows.Forms.Button btn_UnvClose;
        private System.Windows.Forms.DataGridView dgvATUnvisitedFMEAs;
        private System.Windows.Forms.Label lblAtUnvisitedFMEAs;
        private Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl3;
        private System.Windows.Forms.DateTimePicker dtpATInactiveLogins;
        private System.Windows.Forms.Button btn_AtInactiveLoginsShow;
        private System.Windows.Forms.Button btn_AtInactiveLoginExporttoExcel;
        private System.Windows.Forms.Button btn_IncClose;
        private System.Windows.Forms.Label lblATInactiveLogins;
        private Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl4;
    }
}

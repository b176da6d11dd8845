/*
 * Builds the home window and holds the state its handlers share. The constructor runs
 * InitializeComponent, then opens an AccessDB connection, using the cloud overload only when
 * IsCloud is true. InitializeComponent creates every control and lays it out through the
 * SetButton, SetGrid and SetToolTab helpers. It also wires each button, grid, search box and
 * report item to a handler on this form. The fields below carry the connection, the INI settings,
 * the current FMEA id and the report-building values between those handlers.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using AccessModule;
using SqlModule;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

namespace FMEAWindows
{
    partial class frmHomePage
    {
        #region DATA DECLARATIONS

        /// <summary>Tool document kinds kept in the FEB master table.</summary>
        enum DocType { FTA = 1, ETA = 2 }

        /// <summary>
        /// Set by the constructor from its argument; it decides which AccessDB overload builds con.
        /// </summary>
        public bool IscloudLogin = false;
        /// <summary>
        /// Stays null until the constructor body runs, after InitializeComponent.
        /// </summary>
        AccessDB con;
        /// <summary>
        /// A field initializer, so unlike con it exists before the constructor body runs.
        /// </summary>
        SqlDBModule sqlcon = new SqlDBModule();
        /// <summary>
        /// Static, so every frmHomePage instance shares this one value.
        /// </summary>
        public static bool NewFMEAFlag = false;
        /// <summary>
        /// Static and built once per application domain. The path is the application's base
        /// directory plus FMEAEx6.ini, so it does not follow the working directory.
        /// </summary>
        static Ini.IniFile ini = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
        /// <summary>
        /// An untyped ArrayList, so items come back as object and need a cast.
        /// </summary>
        ArrayList TagIDs = new ArrayList();
        bool flagA3, flagA4;
        int? CurrFMEAId;
        int Cntrow, dataindex;
        string MaxES, fmeatype, itemorprocessname, function, requirement, PFM, PEF, PCF, classification, CPCP, CPCD, Occ, Det, RPN;
        /// <summary>
        /// Both report fields are null until some code assigns them.
        /// </summary>
        StiPage page;
        StiTable stitable;
        // setdatacell formats the table's own cells; the angle the report code sets after it lands here.
        StiTableCell dataCell = new StiTableCell();
        /// <summary>
        /// A ToolStripItem belongs to one strip at a time, so adding this single item to another
        /// context menu moves it out of the previous one.
        /// </summary>
        ToolStripMenuItem deletefmea;
        private System.ComponentModel.IContainer components = null;

        #endregion

        public frmHomePage(bool IsCloud)
        {
            // This must run first: it creates the controls and wires the Load and Activated
            // handlers, which fire only after construction ends.
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessDB();
            else
                con = new AccessDB(IscloudLogin);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates all controls under SuspendLayout, configures them, then resumes layout once. The
        /// form adds the fill grid first and the toolbar last. WinForms docks starting from the
        /// last-added control, so pnlToolbar takes the top, pnlSearch sits below it, tcTools takes
        /// 260 pixels at the bottom, and dgvFMEA fills what remains. Adding the grid later would
        /// let it fill before the panels dock, leaving it under them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlToolbar = new System.Windows.Forms.FlowLayoutPanel();
            this.rbtn_newdesignfmea = new System.Windows.Forms.Button();
            this.rbtn_newprocessfmea = new System.Windows.Forms.Button();
            this.rbtn_openeditfmea = new System.Windows.Forms.Button();
            this.rbtn_opentoviewfmea = new System.Windows.Forms.Button();
            this.rbtn_saveasfmea = new System.Windows.Forms.Button();
            this.rbtn_deletefmea = new System.Windows.Forms.Button();
            this.btnX_Report = new DevComponents.DotNetBar.ButtonX();
            this.btnSpreadsheet = new DevComponents.DotNetBar.BaseItem();
            this.btnA3 = new DevComponents.DotNetBar.BaseItem();
            this.btnA4 = new DevComponents.DotNetBar.BaseItem();
            this.btnExcel = new DevComponents.DotNetBar.BaseItem();
            this.btn_Dbsearch = new System.Windows.Forms.Button();
            this.pnlSearch = new System.Windows.Forms.FlowLayoutPanel();
            this.cmbPDAll = new System.Windows.Forms.ComboBox();
            this.lblSearchIn = new System.Windows.Forms.Label();
            this.cmbSearchIn = new System.Windows.Forms.ComboBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.btn_ShowAll = new System.Windows.Forms.Button();
            this.dgvFMEA = new System.Windows.Forms.DataGridView();
            this.dgv_FmeaID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FMEAType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FmeaNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FmeaDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PreparedBy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.KeyDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deletefmea = new System.Windows.Forms.ToolStripMenuItem();
            this.tcTools = new System.Windows.Forms.TabControl();
            this.tpDFMEApdiag = new System.Windows.Forms.TabPage();
            this.pnl_DFMEPdiagupper = new System.Windows.Forms.Panel();
            this.txt_DFMEApdiagsearch = new System.Windows.Forms.TextBox();
            this.btn_DFMEApdiagshowall = new System.Windows.Forms.Button();
            this.btn_NewPdiagram = new System.Windows.Forms.Button();
            this.dgv_DFMEApdiag = new System.Windows.Forms.DataGridView();
            this.tpDFMEAFTA = new System.Windows.Forms.TabPage();
            this.pnl_DFMEAFTAupper = new System.Windows.Forms.Panel();
            this.txt_DFMEAFTAsearch = new System.Windows.Forms.TextBox();
            this.btn_DFMEAFTAshowall = new System.Windows.Forms.Button();
            this.btn_NewFTA = new System.Windows.Forms.Button();
            this.dgv_DFMEAFTA = new System.Windows.Forms.DataGridView();
            this.tpDFMEAETA = new System.Windows.Forms.TabPage();
            this.pnl_DFMEAETAupper = new System.Windows.Forms.Panel();
            this.txt_DFMEAETAsearch = new System.Windows.Forms.TextBox();
            this.btn_DFMEAETAshowall = new System.Windows.Forms.Button();
            this.btn_NewETA = new System.Windows.Forms.Button();
            this.dgv_DFMEAETA = new System.Windows.Forms.DataGridView();
            this.tpPFMEAPFC = new System.Windows.Forms.TabPage();
            this.pnl_PFMEAPFCupper = new System.Windows.Forms.Panel();
            this.txt_PFMEAPFCsearch = new System.Windows.Forms.TextBox();
            this.btn_PFMEAPFCshowall = new System.Windows.Forms.Button();
            this.btn_NewPFC = new System.Windows.Forms.Button();
            this.dgv_PFMEApfc = new System.Windows.Forms.DataGridView();
            this.tpPFMEACP = new System.Windows.Forms.TabPage();
            this.pnl_PFMEACPUpper = new System.Windows.Forms.Panel();
            this.txt_PFMEACPsearch = new System.Windows.Forms.TextBox();
            this.btn_PFMEACPshowall = new System.Windows.Forms.Button();
            this.btn_NewCP = new System.Windows.Forms.Button();
            this.dgv_PFMEAcp = new System.Windows.Forms.DataGridView();
            this.tpPFMEAFTA = new System.Windows.Forms.TabPage();
            this.pnl_PFMEAFTAupper = new System.Windows.Forms.Panel();
            this.txt_PFMEAFTAsearch = new System.Windows.Forms.TextBox();
            this.btn_PFMEAFTAshowall = new System.Windows.Forms.Button();
            this.btn_NewFTAP = new System.Windows.Forms.Button();
            this.dgv_PFMEAFTA = new System.Windows.Forms.DataGridView();
            this.tpPFMEAETA = new System.Windows.Forms.TabPage();
            this.pnl_PFMEAETAupper = new System.Windows.Forms.Panel();
            this.txt_PFMEAETAsearch = new System.Windows.Forms.TextBox();
            this.btn_PFMEAETAshowall = new System.Windows.Forms.Button();
            this.btn_NewETAP = new System.Windows.Forms.Button();
            this.dgv_PFMEAETA = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            //
            // pnlToolbar
            //
            this.pnlToolbar.AutoSize = true;
            this.pnlToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlToolbar.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.rbtn_newdesignfmea, this.rbtn_newprocessfmea, this.rbtn_openeditfmea, this.rbtn_opentoviewfmea,
            this.rbtn_saveasfmea, this.rbtn_deletefmea, this.btnX_Report, this.btn_Dbsearch});
            SetButton(this.rbtn_newdesignfmea, "New Design FMEA", 120);
            SetButton(this.rbtn_newprocessfmea, "New Process FMEA", 120);
            SetButton(this.rbtn_openeditfmea, "Open / Edit", 90);
            SetButton(this.rbtn_opentoviewfmea, "Open to View", 90);
            SetButton(this.rbtn_saveasfmea, "Save As", 80);
            SetButton(this.rbtn_deletefmea, "Delete", 80);
            SetButton(this.btnX_Report, "Report", 80);
            SetButton(this.btn_Dbsearch, "Database Search", 110);
            this.rbtn_newdesignfmea.Click += new System.EventHandler(this.rbtn_newdesignfmea_Click);
            this.rbtn_newprocessfmea.Click += new System.EventHandler(this.rbtn_newprocessfmea_Click);
            this.rbtn_openeditfmea.Click += new System.EventHandler(this.rbtn_openeditfmea_Click);
            this.rbtn_opentoviewfmea.Click += new System.EventHandler(this.rbtn_opentoviewfmea_Click);
            this.rbtn_saveasfmea.Click += new System.EventHandler(this.rbtn_saveasfmea_Click);
            this.rbtn_deletefmea.Click += new System.EventHandler(this.rbtn_deletefmea_Click);
            this.btn_Dbsearch.Click += new System.EventHandler(this.btn_Dbsearch_Click);
            //
            // btnX_Report: Spreadsheet View (A3, A4) and Excel
            //
            this.btnX_Report.Name = "btnX_Report";
            this.btnX_Report.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] { this.btnSpreadsheet, this.btnExcel });
            this.btnSpreadsheet.Name = "btnSpreadsheet";
            this.btnSpreadsheet.Text = "Spreadsheet View";
            this.btnSpreadsheet.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] { this.btnA3, this.btnA4 });
            this.btnA3.Name = "btnA3";
            this.btnA3.Text = "A3";
            this.btnA3.Click += new System.EventHandler(this.btnA3_Click);
            this.btnA4.Name = "btnA4";
            this.btnA4.Text = "A4";
            this.btnA4.Click += new System.EventHandler(this.btnA4_Click);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Text = "Excel";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            //
            // pnlSearch
            //
            this.pnlSearch.AutoSize = true;
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.cmbPDAll, this.lblSearchIn, this.cmbSearchIn, this.txtSearch, this.pbSearch, this.btn_ShowAll});
            this.cmbPDAll.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPDAll.Items.AddRange(new object[] { "Design FMEAs", "Process FMEAs", "All", "My FMEAs" });
            this.cmbPDAll.Name = "cmbPDAll";
            this.cmbPDAll.Width = 130;
            this.cmbPDAll.SelectedIndexChanged += new System.EventHandler(this.cmbPDAll_SelectedIndexChanged);
            this.lblSearchIn.AutoSize = true;
            this.lblSearchIn.Margin = new System.Windows.Forms.Padding(10, 7, 0, 0);
            this.lblSearchIn.Text = "Search in";
            this.cmbSearchIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSearchIn.Name = "cmbSearchIn";
            this.cmbSearchIn.Width = 140;
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Width = 220;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            this.pbSearch.Image = Properties.Resources.search;
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new System.Drawing.Size(20, 20);
            this.pbSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSearch.Click += new System.EventHandler(this.pbSearch_Click);
            SetButton(this.btn_ShowAll, "Show All", 80);
            this.btn_ShowAll.Click += new System.EventHandler(this.btn_ShowAll_Click);
            //
            // dgvFMEA
            //
            SetGrid(this.dgvFMEA);
            this.dgvFMEA.Name = "dgvFMEA";
            this.dgvFMEA.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_FmeaID, this.FMEAType, this.FmeaNo, this.FmeaDesc, this.PreparedBy, this.KeyDate});
            this.dgv_FmeaID.Name = "dgv_FmeaID";
            this.dgv_FmeaID.Visible = false;
            this.FMEAType.HeaderText = "FMEA Type";
            this.FMEAType.Name = "FMEAType";
            this.FmeaNo.HeaderText = "FMEA Number";
            this.FmeaNo.Name = "FmeaNo";
            this.FmeaDesc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FmeaDesc.HeaderText = "FMEA Description";
            this.FmeaDesc.Name = "FmeaDesc";
            this.PreparedBy.HeaderText = "Prepared By";
            this.PreparedBy.Name = "PreparedBy";
            this.KeyDate.HeaderText = "Key Date";
            this.KeyDate.Name = "KeyDate";
            this.dgvFMEA.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFMEA_CellDoubleClick);
            this.dgvFMEA.SelectionChanged += new System.EventHandler(this.dgvFMEA_SelectionChanged);
            this.dgvFMEA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvFMEA_KeyDown);
            this.dgvFMEA.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvFMEA_MouseClick);
            //
            // deletefmea (shared item of the grid's context menus)
            //
            this.deletefmea.Image = Properties.Resources.deleteDocument;
            this.deletefmea.Name = "deletefmea";
            this.deletefmea.Text = "Delete";
            //
            // tcTools: one tab per tool, each a search panel over its grid
            //
            this.tcTools.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tcTools.Height = 260;
            this.tcTools.Name = "tcTools";
            this.tcTools.TabPages.AddRange(new System.Windows.Forms.TabPage[] {
            this.tpDFMEApdiag, this.tpDFMEAFTA, this.tpDFMEAETA, this.tpPFMEAPFC, this.tpPFMEACP, this.tpPFMEAFTA, this.tpPFMEAETA});
            SetToolTab(this.tpDFMEApdiag, "Design: P-Diagram", this.pnl_DFMEPdiagupper, this.txt_DFMEApdiagsearch, this.btn_DFMEApdiagshowall, this.btn_NewPdiagram, this.dgv_DFMEApdiag);
            SetToolTab(this.tpDFMEAFTA, "Design: FTA", this.pnl_DFMEAFTAupper, this.txt_DFMEAFTAsearch, this.btn_DFMEAFTAshowall, this.btn_NewFTA, this.dgv_DFMEAFTA);
            SetToolTab(this.tpDFMEAETA, "Design: ETA", this.pnl_DFMEAETAupper, this.txt_DFMEAETAsearch, this.btn_DFMEAETAshowall, this.btn_NewETA, this.dgv_DFMEAETA);
            SetToolTab(this.tpPFMEAPFC, "Process: PFC", this.pnl_PFMEAPFCupper, this.txt_PFMEAPFCsearch, this.btn_PFMEAPFCshowall, this.btn_NewPFC, this.dgv_PFMEApfc);
            SetToolTab(this.tpPFMEACP, "Process: Control Plan", this.pnl_PFMEACPUpper, this.txt_PFMEACPsearch, this.btn_PFMEACPshowall, this.btn_NewCP, this.dgv_PFMEAcp);
            SetToolTab(this.tpPFMEAFTA, "Process: FTA", this.pnl_PFMEAFTAupper, this.txt_PFMEAFTAsearch, this.btn_PFMEAFTAshowall, this.btn_NewFTAP, this.dgv_PFMEAFTA);
            SetToolTab(this.tpPFMEAETA, "Process: ETA", this.pnl_PFMEAETAupper, this.txt_PFMEAETAsearch, this.btn_PFMEAETAshowall, this.btn_NewETAP, this.dgv_PFMEAETA);
            this.txt_DFMEApdiagsearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_DFMEApdiagsearch_KeyPress);
            this.btn_DFMEApdiagshowall.Click += new System.EventHandler(this.btn_DFMEApdiagshowall_Click);
            this.btn_NewPdiagram.Click += new System.EventHandler(this.btn_NewPdiagram_Click);
            this.dgv_DFMEApdiag.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_DFMEApdiag_CellDoubleClick);
            this.dgv_DFMEApdiag.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgv_DFMEApdiag_KeyDown);
            this.dgv_DFMEApdiag.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_DFMEApdiag_MouseClick);
            this.txt_DFMEAFTAsearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_DFMEAFTAsearch_KeyPress);
            this.btn_DFMEAFTAshowall.Click += new System.EventHandler(this.btn_DFMEAFTAshowall_Click);
            this.btn_NewFTA.Click += new System.EventHandler(this.btn_NewFTA_Click);
            this.dgv_DFMEAFTA.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_DFMEAFTA_CellDoubleClick_1);
            this.dgv_DFMEAFTA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgv_DFMEAFTA_KeyDown);
            this.dgv_DFMEAFTA.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_DFMEAFTA_MouseClick);
            this.txt_DFMEAETAsearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_DFMEAETAsearch_KeyPress);
            this.btn_DFMEAETAshowall.Click += new System.EventHandler(this.btn_DFMEAETAshowall_Click);
            this.btn_NewETA.Click += new System.EventHandler(this.btn_NewETA_Click);
            this.dgv_DFMEAETA.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_DFMEAETA_CellDoubleClick_1);
            this.dgv_DFMEAETA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgv_DFMEAETA_KeyDown);
            this.dgv_DFMEAETA.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_DFMEAETA_MouseClick);
            this.txt_PFMEAPFCsearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_PFMEAPFCsearch_KeyPress);
            this.btn_PFMEAPFCshowall.Click += new System.EventHandler(this.btn_PFMEAPFCshowall_Click);
            this.btn_NewPFC.Click += new System.EventHandler(this.btn_NewPFC_Click);
            this.dgv_PFMEApfc.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_PFMEApfc_CellDoubleClick);
            this.dgv_PFMEApfc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgv_PFMEApfc_KeyDown);
            this.dgv_PFMEApfc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_PFMEApfc_MouseClick);
            this.txt_PFMEACPsearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_PFMEACPsearch_KeyPress);
            this.btn_PFMEACPshowall.Click += new System.EventHandler(this.btn_PFMEACPshowall_Click);
            this.btn_NewCP.Click += new System.EventHandler(this.btn_NewCP_Click);
            this.dgv_PFMEAcp.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_PFMEAcp_CellDoubleClick);
            this.dgv_PFMEAcp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgv_PFMEAcp_KeyDown);
            this.dgv_PFMEAcp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_PFMEAcp_MouseClick);
            this.txt_PFMEAFTAsearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_PFMEAFTAsearch_KeyPress);
            this.btn_PFMEAFTAshowall.Click += new System.EventHandler(this.btn_PFMEAFTAshowall_Click);
            this.btn_NewFTAP.Click += new System.EventHandler(this.btn_NewFTAP_Click);
            this.dgv_PFMEAFTA.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_PFMEAFTA_CellDoubleClick);
            this.dgv_PFMEAFTA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgv_PFMEAFTA_KeyDown);
            this.dgv_PFMEAFTA.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_PFMEAFTA_MouseClick);
            this.txt_PFMEAETAsearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_PFMEAETAsearch_KeyPress);
            this.btn_PFMEAETAshowall.Click += new System.EventHandler(this.btn_PFMEAETAshowall_Click);
            this.btn_NewETAP.Click += new System.EventHandler(this.btn_NewETAP_Click);
            this.dgv_PFMEAETA.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_PFMEAETA_CellDoubleClick);
            this.dgv_PFMEAETA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgv_PFMEAETA_KeyDown);
            this.dgv_PFMEAETA.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_PFMEAETA_MouseClick);
            //
            // frmHomePage
            //
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.dgvFMEA);
            this.Controls.Add(this.tcTools);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.pnlToolbar);
            this.Name = "frmHomePage";
            this.Text = "Home";
            this.Activated += new System.EventHandler(this.frmHomePage_Activated);
            this.Load += new System.EventHandler(this.frmHomePage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Takes Control so it serves both the WinForms Buttons and the DotNetBar ButtonX. Only the
        /// text and width change; the height stays the control's default.
        /// </summary>
        private static void SetButton(System.Windows.Forms.Control button, string text, int width)
        {
            button.Text = text;
            button.Width = width;
        }

        /// <summary>
        /// Shared by the main grid and all seven tool grids. Read-only, full-row selection without
        /// MultiSelect means at most one row is selected, so the current row names one record. With
        /// no add row, the row count equals the rows loaded.
        /// </summary>
        private static void SetGrid(System.Windows.Forms.DataGridView grid)
        {
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.BackgroundColor = System.Drawing.SystemColors.Window;
            grid.Dock = System.Windows.Forms.DockStyle.Fill;
            grid.MultiSelect = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Lays out one tool tab, with its three controls side by side in a 30-pixel top strip. The
        /// search box spans x 4 to 224, Show All 230 to 310 and New 316 to 396, each 6 pixels
        /// apart. The grid is added before the strip so the strip docks at the top first and the
        /// grid fills the space below it.
        /// </summary>
        private static void SetToolTab(System.Windows.Forms.TabPage tab, string text, System.Windows.Forms.Panel upper,
            System.Windows.Forms.TextBox search, System.Windows.Forms.Button showAll, System.Windows.Forms.Button newTool,
            System.Windows.Forms.DataGridView grid)
        {
            tab.Text = text;
            upper.Dock = System.Windows.Forms.DockStyle.Top;
            upper.Height = 30;
            upper.Controls.AddRange(new System.Windows.Forms.Control[] { search, showAll, newTool });
            search.SetBounds(4, 4, 220, 20);
            showAll.SetBounds(230, 3, 80, 23);
            showAll.Text = "Show All";
            newTool.SetBounds(316, 3, 80, 23);
            newTool.Text = "New";
            SetGrid(grid);
            tab.Controls.Add(grid);
            tab.Controls.Add(upper);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlToolbar;
        private System.Windows.Forms.Button rbtn_newdesignfmea;
        private System.Windows.Forms.Button rbtn_newprocessfmea;
        private System.Windows.Forms.Button rbtn_openeditfmea;
        private System.Windows.Forms.Button rbtn_opentoviewfmea;
        private System.Windows.Forms.Button rbtn_saveasfmea;
        private System.Windows.Forms.Button rbtn_deletefmea;
        private DevComponents.DotNetBar.ButtonX btnX_Report;
        private DevComponents.DotNetBar.BaseItem btnSpreadsheet;
        private DevComponents.DotNetBar.BaseItem btnA3;
        private DevComponents.DotNetBar.BaseItem btnA4;
        private DevComponents.DotNetBar.BaseItem btnExcel;
        private System.Windows.Forms.Button btn_Dbsearch;
        private System.Windows.Forms.FlowLayoutPanel pnlSearch;
        private System.Windows.Forms.ComboBox cmbPDAll;
        private System.Windows.Forms.Label lblSearchIn;
        private System.Windows.Forms.ComboBox cmbSearchIn;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.Button btn_ShowAll;
        private System.Windows.Forms.DataGridView dgvFMEA;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_FmeaID;
        private System.Windows.Forms.DataGridViewTextBoxColumn FMEAType;
        private System.Windows.Forms.DataGridViewTextBoxColumn FmeaNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn FmeaDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn PreparedBy;
        private System.Windows.Forms.DataGridViewTextBoxColumn KeyDate;
        private System.Windows.Forms.TabControl tcTools;
        private System.Windows.Forms.TabPage tpDFMEApdiag;
        private System.Windows.Forms.Panel pnl_DFMEPdiagupper;
        private System.Windows.Forms.TextBox txt_DFMEApdiagsearch;
        private System.Windows.Forms.Button btn_DFMEApdiagshowall;
        private System.Windows.Forms.Button btn_NewPdiagram;
        private System.Windows.Forms.DataGridView dgv_DFMEApdiag;
        private System.Windows.Forms.TabPage tpDFMEAFTA;
        private System.Windows.Forms.Panel pnl_DFMEAFTAupper;
        private System.Windows.Forms.TextBox txt_DFMEAFTAsearch;
        private System.Windows.Forms.Button btn_DFMEAFTAshowall;
        private System.Windows.Forms.Button btn_NewFTA;
        private System.Windows.Forms.DataGridView dgv_DFMEAFTA;
        private System.Windows.Forms.TabPage tpDFMEAETA;
        private System.Windows.Forms.Panel pnl_DFMEAETAupper;
        private System.Windows.Forms.TextBox txt_DFMEAETAsearch;
        private System.Windows.Forms.Button btn_DFMEAETAshowall;
        private System.Windows.Forms.Button btn_NewETA;
        private System.Windows.Forms.DataGridView dgv_DFMEAETA;
        private System.Windows.Forms.TabPage tpPFMEAPFC;
        private System.Windows.Forms.Panel pnl_PFMEAPFCupper;
        private System.Windows.Forms.TextBox txt_PFMEAPFCsearch;
        private System.Windows.Forms.Button btn_PFMEAPFCshowall;
        private System.Windows.Forms.Button btn_NewPFC;
        private System.Windows.Forms.DataGridView dgv_PFMEApfc;
        private System.Windows.Forms.TabPage tpPFMEACP;
        private System.Windows.Forms.Panel pnl_PFMEACPUpper;
        private System.Windows.Forms.TextBox txt_PFMEACPsearch;
        private System.Windows.Forms.Button btn_PFMEACPshowall;
        private System.Windows.Forms.Button btn_NewCP;
        private System.Windows.Forms.DataGridView dgv_PFMEAcp;
        private System.Windows.Forms.TabPage tpPFMEAFTA;
        private System.Windows.Forms.Panel pnl_PFMEAFTAupper;
        private System.Windows.Forms.TextBox txt_PFMEAFTAsearch;
        private System.Windows.Forms.Button btn_PFMEAFTAshowall;
        private System.Windows.Forms.Button btn_NewFTAP;
        private System.Windows.Forms.DataGridView dgv_PFMEAFTA;
        private System.Windows.Forms.TabPage tpPFMEAETA;
        private System.Windows.Forms.Panel pnl_PFMEAETAupper;
        private System.Windows.Forms.TextBox txt_PFMEAETAsearch;
        private System.Windows.Forms.Button btn_PFMEAETAshowall;
        private System.Windows.Forms.Button btn_NewETAP;
        private System.Windows.Forms.DataGridView dgv_PFMEAETA;
    }
}

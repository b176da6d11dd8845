using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    partial class frmFMEATree
    {
        private System.ComponentModel.IContainer components = null;
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();

        /// <summary>Set by the opener: the FMEA shown and the privilege message put on the form.</summary>
        public int FMEAID;
        public string message = "";
        string FMEA_type, FMEAType, fmeatype, itemname, function, requirement, failuremode, itemorprocessname, classification, MaxES, Occ, Det, RPN, PEF, PFM, PCF, CPCP, CPCD;
        bool ItemFlag, synchorniseflag;
        int CurrFMEAId, Cntrow, dataindex, currentIndex, currentposition;
        string lastSearchText;
        List<TreeNode> matchedNodes = new List<TreeNode>();
        ArrayList position = new ArrayList();
        Stimulsoft.Report.Components.StiPage page;
        Stimulsoft.Report.Components.Table.StiTable stitable;
        Stimulsoft.Report.Components.Table.StiTableCell dataCell = new Stimulsoft.Report.Components.Table.StiTableCell();

        public frmFMEATree(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else if (IscloudLogin)
                con = new AccessModule.AccessDB(IscloudLogin);
        }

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
            this.components = new System.ComponentModel.Container();
            this.imglstTree = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txt_FMEANo = new System.Windows.Forms.TextBox();
            this.txt_FMEAtype = new System.Windows.Forms.TextBox();
            this.txt_FMEAdesc = new System.Windows.Forms.TextBox();
            this.txt_sysitem = new System.Windows.Forms.TextBox();
            this.txt_procresp = new System.Windows.Forms.TextBox();
            this.txt_prepBy = new System.Windows.Forms.TextBox();
            this.txt_MYP = new System.Windows.Forms.TextBox();
            this.lblSystemName = new System.Windows.Forms.Label();
            this.lblDesignResp = new System.Windows.Forms.Label();
            this.lbl_erormsg = new System.Windows.Forms.Label();
            this.dtpFmeaDate = new System.Windows.Forms.DateTimePicker();
            this.dtpKeyDate = new System.Windows.Forms.DateTimePicker();
            this.rdbReleased = new System.Windows.Forms.RadioButton();
            this.rdbNotReleased = new System.Windows.Forms.RadioButton();
            this.cmbEditPriviledge = new System.Windows.Forms.ComboBox();
            this.rbtnUpdate = new RibbonMenuButtonControl.RibbonMenuButton();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.tsbtnNewItem = new System.Windows.Forms.Button();
            this.tsbtnNewProcessStep = new System.Windows.Forms.Button();
            this.tsbtnNewFunction = new System.Windows.Forms.Button();
            this.tsbtnNewReq = new System.Windows.Forms.Button();
            this.tsbtnNewFM = new System.Windows.Forms.Button();
            this.tsbtnEditIFnRFm = new System.Windows.Forms.Button();
            this.tsbtnDeleteIFnRFm = new System.Windows.Forms.Button();
            this.tsbtnExplore = new System.Windows.Forms.Button();
            this.btn_moveup = new System.Windows.Forms.Button();
            this.btn_movedown = new System.Windows.Forms.Button();
            this.btn_Expand = new System.Windows.Forms.Button();
            this.btn_collapse = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btn_SearchPrevious = new System.Windows.Forms.Button();
            this.btn_SearchNxt = new System.Windows.Forms.Button();
            this.btn_DBSearch = new System.Windows.Forms.Button();
            this.rbtnTableView = new RibbonMenuButtonControl.RibbonMenuButton();
            this.btn_report = new System.Windows.Forms.Button();
            this.btn_SessionNotes = new System.Windows.Forms.Button();
            this.btn_linkages = new System.Windows.Forms.Button();
            this.btn_closeFMEA = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvFMEA = new System.Windows.Forms.TreeView();
            this.tv_linkage = new System.Windows.Forms.TreeView();
            this.pnlLinkage = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_showlinkage = new System.Windows.Forms.Button();
            this.btn_open = new System.Windows.Forms.Button();
            this.btn_DeleteLink = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // Slots 1-5 are item, function, requirement, failure mode and process step; 11-14 the
            // move up, move down, expand and collapse menu icons.
            this.imglstTree.Images.AddRange(new System.Drawing.Image[] {
            Resources.blankDocument, Resources.itemdesc, Resources.functiondesc, Resources.requirementdesc, Resources.failuremodedesc,
            Resources.processstep, Resources.explore, Resources.copybranch, Resources.pastebranch, Resources.editbranch,
            Resources.deletebranch, Resources.white, Resources.white, Resources.white, Resources.white});
            // header of the FMEA, filled by frmFMEATree_Load and changed through rbtnUpdate
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 9;
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = "FMEA No.", AutoSize = true }, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txt_FMEANo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = "FMEA Type", AutoSize = true }, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txt_FMEAtype, 3, 0);
            this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = "FMEA Date", AutoSize = true }, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.dtpFmeaDate, 5, 0);
            this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = "Key Date", AutoSize = true }, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.dtpKeyDate, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.rbtnUpdate, 8, 0);
            this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = "FMEA Description", AutoSize = true }, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txt_FMEAdesc, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSystemName, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.txt_sysitem, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblDesignResp, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.txt_procresp, 5, 1);
            this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = "Prepared By", AutoSize = true }, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.txt_prepBy, 7, 1);
            this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = "Model Year/Program", AutoSize = true }, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txt_MYP, 1, 2);
            this.tableLayoutPanel1.Controls.Add(new System.Windows.Forms.Label { Text = "Edit Privilege", AutoSize = true }, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbEditPriviledge, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.rdbReleased, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.rdbNotReleased, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbl_erormsg, 6, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_erormsg, 3);
            this.txt_FMEANo.ReadOnly = true;
            this.txt_FMEANo.Size = new System.Drawing.Size(140, 20);
            this.txt_FMEAtype.ReadOnly = true;
            this.txt_FMEAtype.Size = new System.Drawing.Size(140, 20);
            this.txt_FMEAdesc.ReadOnly = true;
            this.txt_FMEAdesc.Size = new System.Drawing.Size(140, 20);
            this.txt_sysitem.ReadOnly = true;
            this.txt_sysitem.Size = new System.Drawing.Size(140, 20);
            this.txt_procresp.ReadOnly = true;
            this.txt_procresp.Size = new System.Drawing.Size(140, 20);
            this.txt_prepBy.ReadOnly = true;
            this.txt_prepBy.Size = new System.Drawing.Size(140, 20);
            this.txt_MYP.ReadOnly = true;
            this.txt_MYP.Size = new System.Drawing.Size(140, 20);
            this.lblSystemName.AutoSize = true;
            this.lblSystemName.Text = "System/Subsystem/Component";
            this.lblDesignResp.AutoSize = true;
            this.lblDesignResp.Text = "Design\nResponsibility";
            this.lbl_erormsg.AutoSize = true;
            this.lbl_erormsg.ForeColor = System.Drawing.Color.Red;
            this.dtpFmeaDate.Enabled = false;
            this.dtpFmeaDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFmeaDate.Size = new System.Drawing.Size(110, 20);
            this.dtpKeyDate.Enabled = false;
            this.dtpKeyDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpKeyDate.Size = new System.Drawing.Size(110, 20);
            this.rdbReleased.AutoSize = true;
            this.rdbReleased.Enabled = false;
            this.rdbReleased.Text = "Released";
            this.rdbNotReleased.AutoSize = true;
            this.rdbNotReleased.Enabled = false;
            this.rdbNotReleased.Text = "Not Released";
            this.cmbEditPriviledge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEditPriviledge.Enabled = false;
            this.cmbEditPriviledge.Items.AddRange(new object[] {
            "Allow All",
            "Allow Core Team Members",
            "Allow only Owners"});
            this.cmbEditPriviledge.Size = new System.Drawing.Size(140, 21);
            this.rbtnUpdate.Text = "Update";
            this.rbtnUpdate.Click += new System.EventHandler(this.rbtnUpdate_Click);
            // tree buttons
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tsbtnNewItem, this.tsbtnNewProcessStep, this.tsbtnNewFunction, this.tsbtnNewReq, this.tsbtnNewFM,
            this.tsbtnEditIFnRFm, this.tsbtnDeleteIFnRFm, this.tsbtnExplore, this.btn_moveup, this.btn_movedown,
            this.btn_Expand, this.btn_collapse, this.txtSearch, this.btn_SearchPrevious, this.btn_SearchNxt,
            this.btn_DBSearch, this.rbtnTableView, this.btn_report, this.btn_SessionNotes, this.btn_linkages, this.btn_closeFMEA});
            this.tsbtnNewItem.AutoSize = true;
            this.tsbtnNewItem.Text = "New Item";
            this.tsbtnNewItem.Click += new System.EventHandler(this.tsbtnNewItem_Click);
            this.tsbtnNewProcessStep.AutoSize = true;
            this.tsbtnNewProcessStep.Text = "New Process Step";
            this.tsbtnNewProcessStep.Click += new System.EventHandler(this.tsbtnNewProcessStep_Click);
            this.tsbtnNewFunction.AutoSize = true;
            this.tsbtnNewFunction.Text = "New Function";
            this.tsbtnNewFunction.Click += new System.EventHandler(this.tsbtnNewFunction_Click);
            this.tsbtnNewReq.AutoSize = true;
            this.tsbtnNewReq.Text = "New Requirement";
            this.tsbtnNewReq.Click += new System.EventHandler(this.tsbtnNewReq_Click);
            this.tsbtnNewFM.AutoSize = true;
            this.tsbtnNewFM.Text = "New Failure Mode";
            this.tsbtnNewFM.Click += new System.EventHandler(this.tsbtnNewFM_Click);
            this.tsbtnEditIFnRFm.AutoSize = true;
            this.tsbtnEditIFnRFm.Text = "Edit";
            this.tsbtnEditIFnRFm.Click += new System.EventHandler(this.tsbtnEditIFnRFm_Click);
            this.tsbtnDeleteIFnRFm.AutoSize = true;
            this.tsbtnDeleteIFnRFm.Text = "Delete";
            this.tsbtnDeleteIFnRFm.Click += new System.EventHandler(this.tsbtnDeleteIFnRFm_Click);
            this.tsbtnExplore.AutoSize = true;
            this.tsbtnExplore.Text = "Effects and Causes";
            this.tsbtnExplore.Click += new System.EventHandler(this.tsbtnExplore_Click);
            this.btn_moveup.AutoSize = true;
            this.btn_moveup.Text = "Move Up";
            this.btn_moveup.Click += new System.EventHandler(this.btn_moveup_Click);
            this.btn_movedown.AutoSize = true;
            this.btn_movedown.Text = "Move Down";
            this.btn_movedown.Click += new System.EventHandler(this.btn_movedown_Click);
            this.btn_Expand.AutoSize = true;
            this.btn_Expand.Text = "Expand All";
            this.btn_Expand.Click += new System.EventHandler(this.btn_Expand_Click);
            this.btn_collapse.AutoSize = true;
            this.btn_collapse.Text = "Collapse All";
            this.btn_collapse.Click += new System.EventHandler(this.btn_collapse_Click);
            this.txtSearch.Size = new System.Drawing.Size(140, 20);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            this.txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyUp);
            this.btn_SearchPrevious.AutoSize = true;
            this.btn_SearchPrevious.Enabled = false;
            this.btn_SearchPrevious.Text = "Previous";
            this.btn_SearchPrevious.Click += new System.EventHandler(this.btn_SearchPrevious_Click);
            this.btn_SearchNxt.AutoSize = true;
            this.btn_SearchNxt.Enabled = false;
            this.btn_SearchNxt.Text = "Next";
            this.btn_SearchNxt.Click += new System.EventHandler(this.btn_SearchNxt_Click);
            this.btn_DBSearch.AutoSize = true;
            this.btn_DBSearch.Text = "Database Search";
            this.btn_DBSearch.Click += new System.EventHandler(this.btn_DBSearch_Click);
            this.rbtnTableView.AutoSize = true;
            this.rbtnTableView.Text = "Table View";
            this.rbtnTableView.Click += new System.EventHandler(this.rbtnTableView_Click);
            this.btn_report.AutoSize = true;
            this.btn_report.Text = "Report";
            this.btn_report.Click += new System.EventHandler(this.btn_report_Click);
            this.btn_SessionNotes.AutoSize = true;
            this.btn_SessionNotes.Text = "Session Notes";
            this.btn_SessionNotes.Click += new System.EventHandler(this.btn_SessionNotes_Click);
            this.btn_linkages.AutoSize = true;
            this.btn_linkages.Text = "Linkages";
            this.btn_linkages.Click += new System.EventHandler(this.btn_linkages_Click);
            this.btn_closeFMEA.AutoSize = true;
            this.btn_closeFMEA.Text = "Close FMEA";
            this.btn_closeFMEA.Click += new System.EventHandler(this.btn_closeFMEA_Click);
            // the FMEA tree on the left, the linked documents on the right
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(1000, 500);
            this.splitContainer1.SplitterDistance = 700;
            this.splitContainer1.Panel1.Controls.Add(this.tvFMEA);
            this.splitContainer1.Panel2.Controls.Add(this.tv_linkage);
            this.splitContainer1.Panel2.Controls.Add(this.pnlLinkage);
            this.tvFMEA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFMEA.HideSelection = false;
            this.tvFMEA.Name = "tvFMEA";
            this.tvFMEA.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFMEA_AfterSelect);
            this.tvFMEA.DoubleClick += new System.EventHandler(this.tsbtnExplore_Click);
            this.tvFMEA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvFMEA_KeyDown);
            this.tvFMEA.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvFMEA_MouseClick);
            this.tv_linkage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv_linkage.HideSelection = false;
            this.tv_linkage.Name = "tv_linkage";
            this.tv_linkage.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_linkage_AfterSelect);
            this.tv_linkage.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tv_linkage_NodeMouseDoubleClick);
            this.tv_linkage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tv_linkage_KeyDown);
            this.tv_linkage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tv_linkage_MouseClick);
            this.pnlLinkage.AutoSize = true;
            this.pnlLinkage.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLinkage.Name = "pnlLinkage";
            this.pnlLinkage.Controls.AddRange(new System.Windows.Forms.Control[] { this.btn_showlinkage, this.btn_open, this.btn_DeleteLink });
            this.btn_showlinkage.AutoSize = true;
            this.btn_showlinkage.Text = "Link";
            this.btn_showlinkage.Click += new System.EventHandler(this.btn_showlinkage_Click);
            this.btn_open.AutoSize = true;
            this.btn_open.Text = "Open";
            this.btn_open.Click += new System.EventHandler(this.btn_open_Click);
            this.btn_DeleteLink.AutoSize = true;
            this.btn_DeleteLink.Text = "Delete Link";
            this.btn_DeleteLink.Click += new System.EventHandler(this.btn_DeleteLink_Click);
            // the guideline and template documents of the common data pool
            System.Windows.Forms.Button btn_guidelines = new System.Windows.Forms.Button { AutoSize = true, Name = "btn_guidelines", Text = "Guidelines" };
            btn_guidelines.Click += delegate { using (Form f = new frmViewGeneralGuidelineDocs(IscloudLogin)) f.ShowDialog(); };
            System.Windows.Forms.Button btn_templates = new System.Windows.Forms.Button { AutoSize = true, Name = "btn_templates", Text = "Templates" };
            btn_templates.Click += delegate { using (Form f = new frmViewTemplateDocs(IscloudLogin)) f.ShowDialog(); };
            this.pnlLinkage.Controls.AddRange(new System.Windows.Forms.Control[] { btn_guidelines, btn_templates });
            // frmFMEATree
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmFMEATree";
            this.Text = "FMEA Tree";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFMEATree_FormClosing);
            this.Load += new System.EventHandler(this.frmFMEATree_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ImageList imglstTree;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox txt_FMEANo;
        private System.Windows.Forms.TextBox txt_FMEAtype;
        private System.Windows.Forms.TextBox txt_FMEAdesc;
        private System.Windows.Forms.TextBox txt_sysitem;
        private System.Windows.Forms.TextBox txt_procresp;
        private System.Windows.Forms.TextBox txt_prepBy;
        private System.Windows.Forms.TextBox txt_MYP;
        private System.Windows.Forms.Label lblSystemName;
        private System.Windows.Forms.Label lblDesignResp;
        private System.Windows.Forms.Label lbl_erormsg;
        private System.Windows.Forms.DateTimePicker dtpFmeaDate;
        private System.Windows.Forms.DateTimePicker dtpKeyDate;
        private System.Windows.Forms.RadioButton rdbReleased;
        private System.Windows.Forms.RadioButton rdbNotReleased;
        private System.Windows.Forms.ComboBox cmbEditPriviledge;
        private RibbonMenuButtonControl.RibbonMenuButton rbtnUpdate;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button tsbtnNewItem;
        private System.Windows.Forms.Button tsbtnNewProcessStep;
        private System.Windows.Forms.Button tsbtnNewFunction;
        private System.Windows.Forms.Button tsbtnNewReq;
        private System.Windows.Forms.Button tsbtnNewFM;
        private System.Windows.Forms.Button tsbtnEditIFnRFm;
        private System.Windows.Forms.Button tsbtnDeleteIFnRFm;
        private System.Windows.Forms.Button tsbtnExplore;
        private System.Windows.Forms.Button btn_moveup;
        private System.Windows.Forms.Button btn_movedown;
        private System.Windows.Forms.Button btn_Expand;
        private System.Windows.Forms.Button btn_collapse;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Button btn_SearchPrevious;
        private System.Windows.Forms.Button btn_SearchNxt;
        private System.Windows.Forms.Button btn_DBSearch;
        private RibbonMenuButtonControl.RibbonMenuButton rbtnTableView;
        private System.Windows.Forms.Button btn_report;
        private System.Windows.Forms.Button btn_SessionNotes;
        private System.Windows.Forms.Button btn_linkages;
        private System.Windows.Forms.Button btn_closeFMEA;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView tvFMEA;
        private System.Windows.Forms.TreeView tv_linkage;
        private System.Windows.Forms.FlowLayoutPanel pnlLinkage;
        private System.Windows.Forms.Button btn_showlinkage;
        private System.Windows.Forms.Button btn_open;
        private System.Windows.Forms.Button btn_DeleteLink;
    }
}

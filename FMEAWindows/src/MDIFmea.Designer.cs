namespace FMEAWindows
{
    partial class MDIFmea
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIFmea));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newDesignFMEA = new System.Windows.Forms.ToolStripMenuItem();
            this.newProcessFMEA = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.editFMEA = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFMEA = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsFMEA = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.changePassword = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.exitFMEA = new System.Windows.Forms.ToolStripMenuItem();
            this.adminMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.createAttachGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.userManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.commonDataPool = new System.Windows.Forms.ToolStripMenuItem();
            this.reportDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.purgeAuditTrail = new System.Windows.Forms.ToolStripMenuItem();
            this.customFields = new System.Windows.Forms.ToolStripMenuItem();
            this.purgeFMEAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tSM_OpenFTA = new System.Windows.Forms.ToolStripMenuItem();
            this.tSM_OpenETA = new System.Windows.Forms.ToolStripMenuItem();
            this.tSM_OpenControlPlan = new System.Windows.Forms.ToolStripMenuItem();
            this.tSM_OpenPFC = new System.Windows.Forms.ToolStripMenuItem();
            this.tSM_OpenPDiagram = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cascadeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileHorizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangeIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tutorialMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.purchaseMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.connectionDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.tsNewDocument = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsMInewDesignFMEA = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMInewProcessFMEA = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnAdmin = new System.Windows.Forms.ToolStripDropDownButton();
            this.editRatingGuidlinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userManagementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileUploadPathsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsExit = new System.Windows.Forms.ToolStripButton();
            this.tslblLoggedinAs = new System.Windows.Forms.ToolStripLabel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tssl_leftside = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssl_rightside = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.AllowMerge = false;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.adminMenu,
            this.toolsToolStripMenuItem,
            this.reportsMenu,
            this.windowsToolStripMenuItem,
            this.helpMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.MdiWindowListItem = this.windowsToolStripMenuItem;
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1022, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "MenuStrip";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newDesignFMEA,
            this.newProcessFMEA,
            this.toolStripSeparator2,
            this.editFMEA,
            this.deleteFMEA,
            this.saveAsFMEA,
            this.toolStripSeparator5,
            this.changePassword,
            this.toolStripSeparator6,
            this.exitFMEA});
            this.fileMenu.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(37, 20);
            this.fileMenu.Text = "&File";
            // 
            // newDesignFMEA
            // 
            this.newDesignFMEA.Image = global::FMEAWindows.Properties.Resources.addDocument;
            this.newDesignFMEA.ImageTransparentColor = System.Drawing.Color.Black;
            this.newDesignFMEA.Name = "newDesignFMEA";
            this.newDesignFMEA.Size = new System.Drawing.Size(175, 22);
            this.newDesignFMEA.Text = "New De&sign FMEA";
            this.newDesignFMEA.ToolTipText = "New Design FMEA";
            this.newDesignFMEA.Click += new System.EventHandler(this.newDesignFMEA_Click);
            // 
            // newProcessFMEA
            // 
            this.newProcessFMEA.Image = global::FMEAWindows.Properties.Resources.addDocument;
            this.newProcessFMEA.ImageTransparentColor = System.Drawing.Color.Black;
            this.newProcessFMEA.Name = "newProcessFMEA";
            this.newProcessFMEA.Size = new System.Drawing.Size(175, 22);
            this.newProcessFMEA.Text = "New &Process FMEA";
            this.newProcessFMEA.ToolTipText = "New Process FMEA";
            this.newProcessFMEA.Click += new System.EventHandler(this.newProcessFMEA_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(172, 6);
            // 
            // editFMEA
            // 
            this.editFMEA.Image = global::FMEAWindows.Properties.Resources.edit;
            this.editFMEA.ImageTransparentColor = System.Drawing.Color.Black;
            this.editFMEA.Name = "editFMEA";
            this.editFMEA.Size = new System.Drawing.Size(175, 22);
            this.editFMEA.Text = "Open/&Edit FMEA";
            this.editFMEA.ToolTipText = "Open/Edit FMEA";
            this.editFMEA.Click += new System.EventHandler(this.editFMEA_Click);
            // 
            // deleteFMEA
            // 
            this.deleteFMEA.Image = global::FMEAWindows.Properties.Resources.deleteDocument;
            this.deleteFMEA.ImageTransparentColor = System.Drawing.Color.Black;
            this.deleteFMEA.Name = "deleteFMEA";
            this.deleteFMEA.Size = new System.Drawing.Size(175, 22);
            this.deleteFMEA.Text = "&Delete FMEA";
            this.deleteFMEA.ToolTipText = "Delete FMEA";
            this.deleteFMEA.Click += new System.EventHandler(this.deleteFMEA_Click);
            // 
            // saveAsFMEA
            // 
            this.saveAsFMEA.Image = global::FMEAWindows.Properties.Resources.saveAll;
            this.saveAsFMEA.ImageTransparentColor = System.Drawing.Color.Black;
            this.saveAsFMEA.Name = "saveAsFMEA";
            this.saveAsFMEA.Size = new System.Drawing.Size(175, 22);
            this.saveAsFMEA.Text = "Save &As...";
            this.saveAsFMEA.ToolTipText = "Save As...";
            this.saveAsFMEA.Click += new System.EventHandler(this.saveAsFMEA_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(172, 6);
            // 
            // changePassword
            // 
            this.changePassword.Image = global::FMEAWindows.Properties.Resources.changepassword;
            this.changePassword.ImageTransparentColor = System.Drawing.Color.Black;
            this.changePassword.Name = "changePassword";
            this.changePassword.Size = new System.Drawing.Size(175, 22);
            this.changePassword.Text = "&Change Password";
            this.changePassword.ToolTipText = "Change Password";
            this.changePassword.Click += new System.EventHandler(this.changePassword_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(172, 6);
            // 
            // exitFMEA
            // 
            this.exitFMEA.Image = global::FMEAWindows.Properties.Resources.Exit;
            this.exitFMEA.ImageTransparentColor = System.Drawing.Color.Black;
            this.exitFMEA.Name = "exitFMEA";
            this.exitFMEA.Size = new System.Drawing.Size(175, 22);
            this.exitFMEA.Text = "E&xit";
            this.exitFMEA.ToolTipText = "Exit";
            this.exitFMEA.Click += new System.EventHandler(this.exitFMEA_Click);
            // 
            // adminMenu
            // 
            this.adminMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createAttachGuide,
            this.userManagement,
            this.commonDataPool,
            this.reportDetails,
            this.purgeAuditTrail,
            this.customFields,
            this.purgeFMEAsToolStripMenuItem,
            this.emailConfigurationToolStripMenuItem});
            this.adminMenu.Name = "adminMenu";
            this.adminMenu.Size = new System.Drawing.Size(55, 20);
            this.adminMenu.Text = "&Admin";
            this.adminMenu.Click += new System.EventHandler(this.adminMenu_Click);
            // 
            // createAttachGuide
            // 
            this.createAttachGuide.Image = global::FMEAWindows.Properties.Resources.editranking;
            this.createAttachGuide.Name = "createAttachGuide";
            this.createAttachGuide.Size = new System.Drawing.Size(237, 22);
            this.createAttachGuide.Text = "&Edit Ranking Guidelines";
            this.createAttachGuide.ToolTipText = "Edit Rating Guidelines";
            this.createAttachGuide.Click += new System.EventHandler(this.createAttachGuide_Click);
            // 
            // userManagement
            // 
            this.userManagement.Image = global::FMEAWindows.Properties.Resources.Usermanagement;
            this.userManagement.Name = "userManagement";
            this.userManagement.Size = new System.Drawing.Size(237, 22);
            this.userManagement.Text = "&User Management";
            this.userManagement.ToolTipText = "User Management";
            this.userManagement.Click += new System.EventHandler(this.userManagement_Click);
            // 
            // commonDataPool
            // 
            this.commonDataPool.Image = global::FMEAWindows.Properties.Resources.fileupload;
            this.commonDataPool.Name = "commonDataPool";
            this.commonDataPool.Size = new System.Drawing.Size(237, 22);
            this.commonDataPool.Text = "&File Upload Paths";
            this.commonDataPool.ToolTipText = "File Upload Paths";
            this.commonDataPool.Click += new System.EventHandler(this.commonDataPool_Click);
            // 
            // reportDetails
            // 
            this.reportDetails.Image = global::FMEAWindows.Properties.Resources.reportsnumbering;
            this.reportDetails.Name = "reportDetails";
            this.reportDetails.Size = new System.Drawing.Size(237, 22);
            this.reportDetails.Text = "&Reports Document Numbering";
            this.reportDetails.ToolTipText = "Reports Document Numbering";
            this.reportDetails.Click += new System.EventHandler(this.reportDetails_Click);
            // 
            // purgeAuditTrail
            // 
            this.purgeAuditTrail.Image = global::FMEAWindows.Properties.Resources.purgedata;
            this.purgeAuditTrail.Name = "purgeAuditTrail";
            this.purgeAuditTrail.Size = new System.Drawing.Size(237, 22);
            this.purgeAuditTrail.Text = "Purge &Audit Trail data";
            this.purgeAuditTrail.ToolTipText = "Purge Audit Trail data";
            this.purgeAuditTrail.Click += new System.EventHandler(this.purgeAuditTrail_Click);
            // 
            // customFields
            // 
            this.customFields.Image = global::FMEAWindows.Properties.Resources.customheader;
            this.customFields.Name = "customFields";
            this.customFields.Size = new System.Drawing.Size(237, 22);
            this.customFields.Text = "&Custom Header Fields";
            this.customFields.ToolTipText = "Custom Header Fields for FMEA";
            this.customFields.Click += new System.EventHandler(this.customFields_Click);
            // 
            // purgeFMEAsToolStripMenuItem
            // 
            this.purgeFMEAsToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.Unlockfmea;
            this.purgeFMEAsToolStripMenuItem.Name = "purgeFMEAsToolStripMenuItem";
            this.purgeFMEAsToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.purgeFMEAsToolStripMenuItem.Text = "&Unblock FMEAs";
            this.purgeFMEAsToolStripMenuItem.Click += new System.EventHandler(this.purgeFMEAsToolStripMenuItem_Click);
            // 
            // emailConfigurationToolStripMenuItem
            // 
            this.emailConfigurationToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.E_mailconf;
            this.emailConfigurationToolStripMenuItem.Name = "emailConfigurationToolStripMenuItem";
            this.emailConfigurationToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.emailConfigurationToolStripMenuItem.Text = "Email Configuration";
            this.emailConfigurationToolStripMenuItem.Click += new System.EventHandler(this.emailConfigurationToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSM_OpenFTA,
            this.tSM_OpenETA,
            this.tSM_OpenControlPlan,
            this.tSM_OpenPFC,
            this.tSM_OpenPDiagram});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // tSM_OpenFTA
            // 
            this.tSM_OpenFTA.Image = global::FMEAWindows.Properties.Resources.FTA;
            this.tSM_OpenFTA.Name = "tSM_OpenFTA";
            this.tSM_OpenFTA.Size = new System.Drawing.Size(174, 22);
            this.tSM_OpenFTA.Text = "FTA";
            this.tSM_OpenFTA.Click += new System.EventHandler(this.tSM_OpenFTA_Click);
            // 
            // tSM_OpenETA
            // 
            this.tSM_OpenETA.Image = global::FMEAWindows.Properties.Resources.ETA;
            this.tSM_OpenETA.Name = "tSM_OpenETA";
            this.tSM_OpenETA.Size = new System.Drawing.Size(174, 22);
            this.tSM_OpenETA.Text = "ETA";
            this.tSM_OpenETA.Click += new System.EventHandler(this.tSM_OpenETA_Click);
            // 
            // tSM_OpenControlPlan
            // 
            this.tSM_OpenControlPlan.Image = global::FMEAWindows.Properties.Resources.control_plan;
            this.tSM_OpenControlPlan.Name = "tSM_OpenControlPlan";
            this.tSM_OpenControlPlan.Size = new System.Drawing.Size(174, 22);
            this.tSM_OpenControlPlan.Text = "Control Plan";
            this.tSM_OpenControlPlan.Click += new System.EventHandler(this.tSM_OpenControlPlan_Click);
            // 
            // tSM_OpenPFC
            // 
            this.tSM_OpenPFC.Image = global::FMEAWindows.Properties.Resources.PFC;
            this.tSM_OpenPFC.Name = "tSM_OpenPFC";
            this.tSM_OpenPFC.Size = new System.Drawing.Size(174, 22);
            this.tSM_OpenPFC.Text = "Process Flow Chart";
            this.tSM_OpenPFC.Click += new System.EventHandler(this.tSM_OpenPFC_Click);
            // 
            // tSM_OpenPDiagram
            // 
            this.tSM_OpenPDiagram.Image = global::FMEAWindows.Properties.Resources.p_dia;
            this.tSM_OpenPDiagram.Name = "tSM_OpenPDiagram";
            this.tSM_OpenPDiagram.Size = new System.Drawing.Size(174, 22);
            this.tSM_OpenPDiagram.Text = "P-Diagram";
            this.tSM_OpenPDiagram.Click += new System.EventHandler(this.tSM_OpenPDiagram_Click);
            // 
            // reportsMenu
            // 
            this.reportsMenu.Name = "reportsMenu";
            this.reportsMenu.Size = new System.Drawing.Size(59, 20);
            this.reportsMenu.Text = "&Reports";
            this.reportsMenu.Click += new System.EventHandler(this.reportsMenu_Click);
            // 
            // windowsToolStripMenuItem
            // 
            this.windowsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cascadeToolStripMenuItem,
            this.tileVerticalToolStripMenuItem,
            this.tileHorizontalToolStripMenuItem,
            this.arrangeIconToolStripMenuItem});
            this.windowsToolStripMenuItem.Name = "windowsToolStripMenuItem";
            this.windowsToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.windowsToolStripMenuItem.Text = "&Windows";
            // 
            // cascadeToolStripMenuItem
            // 
            this.cascadeToolStripMenuItem.Name = "cascadeToolStripMenuItem";
            this.cascadeToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.cascadeToolStripMenuItem.Text = "&Cascade";
            this.cascadeToolStripMenuItem.Click += new System.EventHandler(this.cascadeToolStripMenuItem_Click);
            // 
            // tileVerticalToolStripMenuItem
            // 
            this.tileVerticalToolStripMenuItem.Name = "tileVerticalToolStripMenuItem";
            this.tileVerticalToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.tileVerticalToolStripMenuItem.Text = "Tile &Vertical";
            this.tileVerticalToolStripMenuItem.Click += new System.EventHandler(this.tileVerticalToolStripMenuItem_Click);
            // 
            // tileHorizontalToolStripMenuItem
            // 
            this.tileHorizontalToolStripMenuItem.Name = "tileHorizontalToolStripMenuItem";
            this.tileHorizontalToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.tileHorizontalToolStripMenuItem.Text = "Tile &Horizontal";
            this.tileHorizontalToolStripMenuItem.Click += new System.EventHandler(this.tileHorizontalToolStripMenuItem_Click);
            // 
            // arrangeIconToolStripMenuItem
            // 
            this.arrangeIconToolStripMenuItem.Name = "arrangeIconToolStripMenuItem";
            this.arrangeIconToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.arrangeIconToolStripMenuItem.Text = "Arrange Icon";
            this.arrangeIconToolStripMenuItem.Click += new System.EventHandler(this.arrangeIconToolStripMenuItem_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsMenu,
            this.tutorialMenu,
            this.purchaseMenu,
            this.connectionDetailsToolStripMenuItem,
            this.menuStripSeparator4,
            this.aboutMenu,
            this.checkForUpdateToolStripMenuItem});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(44, 20);
            this.helpMenu.Text = "&Help";
            // 
            // contentsMenu
            // 
            this.contentsMenu.Image = global::FMEAWindows.Properties.Resources.Help;
            this.contentsMenu.Name = "contentsMenu";
            this.contentsMenu.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1;
            this.contentsMenu.Size = new System.Drawing.Size(196, 22);
            this.contentsMenu.Text = "&Contents";
            this.contentsMenu.ToolTipText = "Contents";
            this.contentsMenu.Click += new System.EventHandler(this.contentsMenu_Click);
            // 
            // tutorialMenu
            // 
            this.tutorialMenu.Name = "tutorialMenu";
            this.tutorialMenu.Size = new System.Drawing.Size(196, 22);
            this.tutorialMenu.Text = "Getting Started &Tutorial";
            this.tutorialMenu.ToolTipText = "Getting Started Tutorial";
            this.tutorialMenu.Visible = false;
            this.tutorialMenu.Click += new System.EventHandler(this.tutorialMenu_Click);
            // 
            // purchaseMenu
            // 
            this.purchaseMenu.Name = "purchaseMenu";
            this.purchaseMenu.Size = new System.Drawing.Size(196, 22);
            this.purchaseMenu.Text = "Request for &Quote";
            this.purchaseMenu.ToolTipText = "Request for Quote";
            this.purchaseMenu.Visible = false;
            this.purchaseMenu.Click += new System.EventHandler(this.purchaseMenu_Click);
            // 
            // connectionDetailsToolStripMenuItem
            // 
            this.connectionDetailsToolStripMenuItem.Name = "connectionDetailsToolStripMenuItem";
            this.connectionDetailsToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.connectionDetailsToolStripMenuItem.Text = "Connection Details";
            this.connectionDetailsToolStripMenuItem.Click += new System.EventHandler(this.connectionDetailsToolStripMenuItem_Click);
            // 
            // menuStripSeparator4
            // 
            this.menuStripSeparator4.Name = "menuStripSeparator4";
            this.menuStripSeparator4.Size = new System.Drawing.Size(193, 6);
            // 
            // aboutMenu
            // 
            this.aboutMenu.Name = "aboutMenu";
            this.aboutMenu.Size = new System.Drawing.Size(196, 22);
            this.aboutMenu.Text = "&About ...";
            this.aboutMenu.ToolTipText = "About ...";
            this.aboutMenu.Click += new System.EventHandler(this.aboutMenu_Click);
            // 
            // checkForUpdateToolStripMenuItem
            // 
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            this.checkForUpdateToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.checkForUpdateToolStripMenuItem.Text = "Check for Update...";
            this.checkForUpdateToolStripMenuItem.Visible = false;
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.AutoSize = false;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsNewDocument,
            this.toolStripSeparator1,
            this.toolStripBtnAdmin,
            this.tsReport,
            this.toolStripSeparator3,
            this.tsHelp,
            this.toolStripSeparator4,
            this.tsExit,
            this.tslblLoggedinAs});
            this.toolStripMain.Location = new System.Drawing.Point(0, 24);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(1022, 31);
            this.toolStripMain.TabIndex = 1;
            this.toolStripMain.Text = "ToolStrip";
            // 
            // tsNewDocument
            // 
            this.tsNewDocument.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsNewDocument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMInewDesignFMEA,
            this.tsMInewProcessFMEA});
            this.tsNewDocument.Image = global::FMEAWindows.Properties.Resources.blankDocument;
            this.tsNewDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsNewDocument.Name = "tsNewDocument";
            this.tsNewDocument.Size = new System.Drawing.Size(29, 28);
            this.tsNewDocument.Text = "New";
            this.tsNewDocument.ToolTipText = "New";
            // 
            // tsMInewDesignFMEA
            // 
            this.tsMInewDesignFMEA.Image = global::FMEAWindows.Properties.Resources.addDocument;
            this.tsMInewDesignFMEA.Name = "tsMInewDesignFMEA";
            this.tsMInewDesignFMEA.Size = new System.Drawing.Size(175, 22);
            this.tsMInewDesignFMEA.Text = "New Design FMEA";
            this.tsMInewDesignFMEA.ToolTipText = "New Design FMEA";
            this.tsMInewDesignFMEA.Click += new System.EventHandler(this.tsMInewDesignFMEA_Click);
            // 
            // tsMInewProcessFMEA
            // 
            this.tsMInewProcessFMEA.Image = global::FMEAWindows.Properties.Resources.addDocument;
            this.tsMInewProcessFMEA.Name = "tsMInewProcessFMEA";
            this.tsMInewProcessFMEA.Size = new System.Drawing.Size(175, 22);
            this.tsMInewProcessFMEA.Text = "New Process FMEA";
            this.tsMInewProcessFMEA.ToolTipText = "New Process FMEA";
            this.tsMInewProcessFMEA.Click += new System.EventHandler(this.tsMInewProcessFMEA_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripBtnAdmin
            // 
            this.toolStripBtnAdmin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editRatingGuidlinesToolStripMenuItem,
            this.userManagementToolStripMenuItem,
            this.fileUploadPathsToolStripMenuItem});
            this.toolStripBtnAdmin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnAdmin.Name = "toolStripBtnAdmin";
            this.toolStripBtnAdmin.Size = new System.Drawing.Size(13, 28);
            this.toolStripBtnAdmin.Text = "&Admin";
            // 
            // editRatingGuidlinesToolStripMenuItem
            // 
            this.editRatingGuidlinesToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.editranking;
            this.editRatingGuidlinesToolStripMenuItem.Name = "editRatingGuidlinesToolStripMenuItem";
            this.editRatingGuidlinesToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.editRatingGuidlinesToolStripMenuItem.Text = "&Edit Rating Guidelines";
            this.editRatingGuidlinesToolStripMenuItem.Click += new System.EventHandler(this.editRatingGuidlinesToolStripMenuItem_Click);
            // 
            // userManagementToolStripMenuItem
            // 
            this.userManagementToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.Usermanagement;
            this.userManagementToolStripMenuItem.Name = "userManagementToolStripMenuItem";
            this.userManagementToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.userManagementToolStripMenuItem.Text = "&User Management";
            this.userManagementToolStripMenuItem.Click += new System.EventHandler(this.userManagementToolStripMenuItem_Click);
            // 
            // fileUploadPathsToolStripMenuItem
            // 
            this.fileUploadPathsToolStripMenuItem.Image = global::FMEAWindows.Properties.Resources.fileupload;
            this.fileUploadPathsToolStripMenuItem.Name = "fileUploadPathsToolStripMenuItem";
            this.fileUploadPathsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.fileUploadPathsToolStripMenuItem.Text = "&File Upload Paths";
            this.fileUploadPathsToolStripMenuItem.Click += new System.EventHandler(this.fileUploadPathsToolStripMenuItem_Click);
            // 
            // tsReport
            // 
            this.tsReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsReport.Image = global::FMEAWindows.Properties.Resources.Report;
            this.tsReport.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsReport.Name = "tsReport";
            this.tsReport.Size = new System.Drawing.Size(23, 28);
            this.tsReport.Text = "Reports";
            this.tsReport.ToolTipText = "Reports";
            this.tsReport.Click += new System.EventHandler(this.tsReport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
            // 
            // tsHelp
            // 
            this.tsHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsHelp.Image = global::FMEAWindows.Properties.Resources.Help;
            this.tsHelp.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsHelp.Name = "tsHelp";
            this.tsHelp.Size = new System.Drawing.Size(23, 28);
            this.tsHelp.Text = "Help";
            this.tsHelp.Click += new System.EventHandler(this.tsHelp_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 31);
            // 
            // tsExit
            // 
            this.tsExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsExit.Image = global::FMEAWindows.Properties.Resources.Exit;
            this.tsExit.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsExit.Name = "tsExit";
            this.tsExit.Size = new System.Drawing.Size(23, 28);
            this.tsExit.Text = "Exit";
            this.tsExit.Click += new System.EventHandler(this.tsExit_Click);
            // 
            // tslblLoggedinAs
            // 
            this.tslblLoggedinAs.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslblLoggedinAs.Name = "tslblLoggedinAs";
            this.tslblLoggedinAs.Size = new System.Drawing.Size(122, 28);
            this.tslblLoggedinAs.Text = "You are logged in as : ";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssl_leftside,
            this.toolStripStatusLabel2,
            this.tssl_rightside});
            this.statusStrip.Location = new System.Drawing.Point(0, 687);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1022, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "StatusStrip";
            // 
            // tssl_leftside
            // 
            this.tssl_leftside.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tssl_leftside.Name = "tssl_leftside";
            this.tssl_leftside.Size = new System.Drawing.Size(118, 17);
            this.tssl_leftside.Text = "toolStripStatusLabel1";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(771, 17);
            this.toolStripStatusLabel2.Spring = true;
            // 
            // tssl_rightside
            // 
            this.tssl_rightside.Name = "tssl_rightside";
            this.tssl_rightside.Size = new System.Drawing.Size(118, 17);
            this.tssl_rightside.Text = "toolStripStatusLabel3";
            // 
            // MDIFmea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::FMEAWindows.Properties.Resources.white;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1022, 709);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MDIFmea";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMEA Executive";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MDIFmea_FormClosing);
            this.Load += new System.EventHandler(this.MDIFmea_Load);
            this.MdiChildActivate += new System.EventHandler(this.MDIFmea_MdiChildActivate);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator menuStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem aboutMenu;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem adminMenu;
        private System.Windows.Forms.ToolStripMenuItem createAttachGuide;
        private System.Windows.Forms.ToolStripMenuItem userManagement;
        private System.Windows.Forms.ToolStripMenuItem commonDataPool;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStripMenuItem contentsMenu;
        private System.Windows.Forms.ToolStripButton tsReport;
        private System.Windows.Forms.ToolStripButton tsHelp;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.ToolStripMenuItem reportsMenu;
        public static System.Windows.Forms.ToolStripLabel tslblFMEADtls;
        public System.Windows.Forms.ToolStripMenuItem editFMEA;
        public System.Windows.Forms.MenuStrip menuStrip;
        public System.Windows.Forms.ToolStripMenuItem newProcessFMEA;
        public System.Windows.Forms.ToolStripMenuItem newDesignFMEA;
        public System.Windows.Forms.ToolStripMenuItem saveAsFMEA;
        public System.Windows.Forms.ToolStripMenuItem exitFMEA;
        public System.Windows.Forms.ToolStripMenuItem deleteFMEA;
        private System.Windows.Forms.ToolStripMenuItem reportDetails;
        private System.Windows.Forms.ToolStripDropDownButton tsNewDocument;
        private System.Windows.Forms.ToolStripMenuItem tsMInewDesignFMEA;
        private System.Windows.Forms.ToolStripMenuItem tsMInewProcessFMEA;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsExit;
        private System.Windows.Forms.ToolStripLabel tslblLoggedinAs;
        private System.Windows.Forms.ToolStripMenuItem purgeAuditTrail;
        private System.Windows.Forms.ToolStripMenuItem customFields;
        private System.Windows.Forms.ToolStripMenuItem purchaseMenu;
        private System.Windows.Forms.ToolStripMenuItem tutorialMenu;
        public System.Windows.Forms.ToolStripMenuItem changePassword;
        public static System.Windows.Forms.ToolStripStatusLabel tslblStatus;
        private System.Windows.Forms.ToolStripDropDownButton toolStripBtnAdmin;
        private System.Windows.Forms.ToolStripMenuItem editRatingGuidlinesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userManagementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileUploadPathsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cascadeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileVerticalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileHorizontalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arrangeIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tSM_OpenFTA;
        private System.Windows.Forms.ToolStripMenuItem tSM_OpenETA;
        private System.Windows.Forms.ToolStripMenuItem tSM_OpenControlPlan;
        private System.Windows.Forms.ToolStripMenuItem tSM_OpenPFC;
        private System.Windows.Forms.ToolStripMenuItem tSM_OpenPDiagram;
        private System.Windows.Forms.ToolStripMenuItem purgeFMEAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectionDetailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel tssl_leftside;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel tssl_rightside;
    }
}

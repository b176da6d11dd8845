using System.Drawing;
using System.Windows.Forms;
using AccessModule;
using SqlModule;

namespace FMEAWindows
{
    partial class frmAdminSettings
    {
        public bool IscloudLogin = false;
        AccessDB con;
        SqlDBModule sqlcon = new SqlDBModule();
        private System.ComponentModel.IContainer components = null;
        bool newUserFlag = false;
        bool revisited = false;
        int currentRow = 0;
        string datapoolPath = "";
        string dbPath = "";

        public frmAdminSettings(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessDB();
            else if (IscloudLogin)
                con = new AccessDB(IscloudLogin);
        }

        /// <summary>
        /// Reads the common data pool folder, the database file in use and the company logo into
        /// the fields and boxes of the upload and report tabs: Access keeps them in the ini file (a
        /// cloud login keeps its logo in the user's "Company Logo" folder), SqlDB in its tables.
        /// </summary>
        public void setPathValues()
        {
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                datapoolPath = ini.IniReadValue("Info", "datapoolPath");
                dbPath = AccessDB.getDBPath(IscloudLogin);
                if (!IscloudLogin)
                    txtCompanyLogo.Text = ini.IniReadValue("Info", "CompanyLogoPath");
                else if (AccessDB.GlobalUserPath != null && System.IO.Directory.Exists(System.IO.Path.Combine(AccessDB.GlobalUserPath, "Company Logo")))
                    foreach (string f in System.IO.Directory.GetFiles(System.IO.Path.Combine(AccessDB.GlobalUserPath, "Company Logo")))
                        txtCompanyLogo.Text = System.IO.Path.GetFileName(f);
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                datapoolPath = sqlcon.getcommondatapool("commondatapool");
                System.Data.SqlClient.SqlDataReader dr = sqlcon.read_LogoDetails("companylogo");
                if (dr.Read())
                    txtCompanyLogo.Text = dr["fldName"].ToString();
                dr.Close();
                sqlcon.CloseConnection();
            }
            txtBrowseGeneralGuidelinedoc.Text = datapoolPath;
            txtBrowseDBPath.Text = dbPath;
        }

        private static Label Lbl(string text, int x, int y)
        {
            return new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true };
        }

        private static Button Btn(string name, string text, int x, int y, System.EventHandler click)
        {
            Button b = new Button { Name = name, Text = text, Location = new Point(x, y), Size = new Size(100, 23) };
            b.Click += click;
            return b;
        }

        private static TextBox Txt(string name, int x, int y, int width)
        {
            return new TextBox { Name = name, Location = new Point(x, y), Width = width };
        }

        /// <summary>A plain grid without an add row: cols holds column names and headers in pairs.</summary>
        private static DataGridView Grid(string name, bool readOnly, params string[] cols)
        {
            DataGridView g = new DataGridView { Name = name, Dock = DockStyle.Fill, ReadOnly = readOnly, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, MultiSelect = false };
            for (int i = 0; i < cols.Length; i += 2)
                g.Columns.Add(cols[i], cols[i + 1]);
            return g;
        }

        /// <summary>A rating scale grid: text columns, a read-only rating and the "in use" check column.</summary>
        private static DataGridView RatingGrid(string name, string suffix, params string[] cols)
        {
            DataGridView g = Grid(name, false, cols);
            g.Columns.Add("Rating" + suffix, "Rating");
            g.Columns["Rating" + suffix].ReadOnly = true;
            g.Columns.Add(new DataGridViewCheckBoxColumn { Name = "CheckYN" + suffix, HeaderText = "Use" });
            return g;
        }

        private static TabPage Page(string name, string text, params Control[] controls)
        {
            TabPage p = new TabPage(text) { Name = name };
            p.Controls.AddRange(controls);
            return p;
        }

        private static TabControl Tabs(string name, params TabPage[] pages)
        {
            TabControl t = new TabControl { Name = name, Dock = DockStyle.Fill };
            t.TabPages.AddRange(pages);
            return t;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // Ranking guidelines: design and process S/O/D scales, tab order Severity, Occurrence, Detection.
            this.dgvDesignS = RatingGrid("dgvDesignS", "DesignS", "EffectDesignS", "Effect", "CriteriaDesignS", "Criteria");
            this.dgvDesignO = RatingGrid("dgvDesignO", "DesignO", "Likelihood_of_FailureDesignO", "Likelihood of Failure", "Criteria_LifeDesignO", "Criteria (Life)", "Criteria_Per_ItemDesignO", "Criteria (per Item)");
            this.dgvDesignD = RatingGrid("dgvDesignD", "DesignD", "DetectionDesignD", "Detection", "CriteriaDesignD", "Criteria", "Likelihood_of_DetectionDesignD", "Likelihood of Detection");
            this.dgvProcessS = RatingGrid("dgvProcessS", "ProcessS", "Cust_EffectProcessS", "Effect on Customer", "Cust_CriteriaProcessS", "Customer Criteria", "Mfg_EffectProcessS", "Effect on Manufacturing", "Mfg_CriteriaProcessS", "Manufacturing Criteria");
            this.dgvProcessO = RatingGrid("dgvProcessO", "ProcessO", "ProbabilityProcessO", "Probability", "FailureRateProcessO", "Failure Rate");
            this.dgvProcessD = RatingGrid("dgvProcessD", "ProcessD", "DetectionProcessD", "Detection", "CriteriaProcessD", "Criteria", "Likelihood_of_DetectionProcessD", "Likelihood of Detection");
            this.tcDesign = Tabs("tcDesign", Page("tpDesignS", "Severity", this.dgvDesignS), Page("tpDesignO", "Occurrence", this.dgvDesignO), Page("tpDesignD", "Detection", this.dgvDesignD));
            this.tcProcess = Tabs("tcProcess", Page("tpProcessS", "Severity", this.dgvProcessS), Page("tpProcessO", "Occurrence", this.dgvProcessO), Page("tpProcessD", "Detection", this.dgvProcessD));
            Button btn_updatedesign = Btn("btn_updatedesign", "Update", 0, 0, this.btn_updatedesign_Click);
            btn_updatedesign.Dock = DockStyle.Bottom;
            Button btn_updateprocess = Btn("btn_updateprocess", "Update", 0, 0, this.btn_updateprocess_Click);
            btn_updateprocess.Dock = DockStyle.Bottom;
            GroupBox gbDesign = new GroupBox { Text = "Design FMEA", Dock = DockStyle.Fill };
            gbDesign.Controls.AddRange(new Control[] { this.tcDesign, btn_updatedesign });
            GroupBox gbProcess = new GroupBox { Text = "Process FMEA", Dock = DockStyle.Fill };
            gbProcess.Controls.AddRange(new Control[] { this.tcProcess, btn_updateprocess });
            TableLayoutPanel tlpRatings = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 2, ColumnCount = 1 };
            tlpRatings.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpRatings.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpRatings.Controls.Add(gbDesign, 0, 0);
            tlpRatings.Controls.Add(gbProcess, 0, 1);
            // User management: search bar, user list and its buttons, and the user fields.
            this.cmbSearchinUser = new ComboBox { Name = "cmbSearchinUser", DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
            this.cmbSearchinUser.Items.AddRange(new object[] { "First Name", "Middle Name", "Last Name", "Login", "Email" });
            this.txtSearchforUser = new TextBox { Name = "txtSearchforUser", Width = 160 };
            this.txtSearchforUser.KeyPress += new KeyPressEventHandler(this.txtSearchforUser_KeyPress);
            FlowLayoutPanel flpUserSearch = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            flpUserSearch.Controls.AddRange(new Control[] { new Label { Text = "Search in :", AutoSize = true, Margin = new Padding(3, 6, 3, 0) }, this.cmbSearchinUser, this.txtSearchforUser,
                Btn("btn_search", "Search", 0, 0, this.btn_search_Click), Btn("btn_showalluser", "Show All", 0, 0, this.btn_showalluser_Click) });
            this.dgvUserMgmt = Grid("dgvUserMgmt", true, "colFirstName", "First Name", "colLastName", "Last Name", "colLogin", "Login", "colDisplayName", "Display Name");
            this.dgvUserMgmt.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvUserMgmt.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvUserMgmt_CellDoubleClick);
            this.lblErrorUser = new Label { Name = "lblErrorUser", Dock = DockStyle.Top, ForeColor = Color.Red };
            FlowLayoutPanel flpUserButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            flpUserButtons.Controls.AddRange(new Control[] { Btn("btn_newuser", "New", 0, 0, this.btn_newuser_Click), Btn("btn_edituser", "Edit", 0, 0, this.btn_edituser_Click), Btn("btn_deleteuser", "Delete", 0, 0, this.btn_deleteuser_Click) });
            this.txtFirstName = Txt("txtFirstName", 130, 10, 180);
            this.txtMiddleName = Txt("txtMiddleName", 130, 40, 180);
            this.txtLastName = Txt("txtLastName", 130, 70, 180);
            this.txtEmail = Txt("txtEmail", 130, 100, 180);
            this.txtEmail.KeyPress += new KeyPressEventHandler(this.txtEmail_KeyPress);
            this.txtLogin = Txt("txtLogin", 130, 130, 180);
            this.txtLogin.KeyPress += new KeyPressEventHandler(this.txtLogin_KeyPress);
            this.txtPassword = Txt("txtPassword", 130, 160, 180);
            this.txtPassword.PasswordChar = '*';
            this.txtConfirmPassword = Txt("txtConfirmPassword", 130, 190, 180);
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtDisplayName = Txt("txtDisplayName", 130, 220, 180);
            this.cmbPriviledge = new ComboBox { Name = "cmbPriviledge", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 250), Width = 180 };
            this.cmbPriviledge.Items.AddRange(new object[] { "Administrator", "User" });
            this.btn_saveupdateuser = Btn("btn_saveupdateuser", "Save", 100, 285, this.btn_saveupdateuser_Click);
            this.btn_clearuser = Btn("btn_clearuser", "Clear", 210, 285, this.btn_clearuser_Click);
            this.pnlUserValues = new Panel { Name = "pnlUserValues", Dock = DockStyle.Right, Width = 330, Visible = false };
            this.pnlUserValues.Controls.AddRange(new Control[] { Lbl("First Name *", 10, 10), this.txtFirstName, Lbl("Middle Name", 10, 40), this.txtMiddleName,
                Lbl("Last Name *", 10, 70), this.txtLastName, Lbl("Email *", 10, 100), this.txtEmail, Lbl("Login *", 10, 130), this.txtLogin,
                Lbl("Password *", 10, 160), this.txtPassword, Lbl("Confirm Password *", 10, 190), this.txtConfirmPassword,
                Lbl("Display Name *", 10, 220), this.txtDisplayName, Lbl("Privilege", 10, 250), this.cmbPriviledge, this.btn_saveupdateuser, this.btn_clearuser });
            // File upload paths (removed for cloud sign-ins; label1 is the mark of the database path).
            this.txtBrowseGeneralGuidelinedoc = Txt("txtBrowseGeneralGuidelinedoc", 170, 20, 400);
            this.lblBrowseDBPath = Lbl("Database path :", 10, 55);
            this.lblBrowseDBPath.Name = "lblBrowseDBPath";
            this.txtBrowseDBPath = Txt("txtBrowseDBPath", 170, 55, 400);
            this.label1 = new Label { Name = "label1", Text = "*", ForeColor = Color.Red, Location = new Point(575, 58), AutoSize = true };
            this.btn_browseDBpath = Btn("btn_browseDBpath", "Browse...", 590, 54, this.btn_browseDBpath_Click);
            TabPage tpFileUpload = Page("tpFileUpload", "File Upload Paths", Lbl("Common data pool path : *", 10, 20), this.txtBrowseGeneralGuidelinedoc,
                Btn("btn_browsegeneralguidelinedoc", "Browse...", 590, 19, this.btn_browsegeneralguidelinedoc_Click),
                this.lblBrowseDBPath, this.txtBrowseDBPath, this.label1, this.btn_browseDBpath,
                Btn("btn_set", "Set", 170, 95, this.btn_set_Click), Btn("btn_clearfileupload", "Clear", 280, 95, this.btn_clearfileupload_Click));
            // Report document numbering and the company logo printed on the reports.
            this.dgvReportsList = Grid("dgvReportsList", true, "colReportsList", "Report");
            this.dgvReportsList.Dock = DockStyle.Left;
            this.dgvReportsList.Width = 300;
            this.dgvReportsList.SelectionChanged += new System.EventHandler(this.dgvReportsList_SelectionChanged);
            this.txtDocumentNo = Txt("txtDocumentNo", 120, 10, 200);
            this.txtRevNo = Txt("txtRevNo", 120, 40, 200);
            this.txtDate = Txt("txtDate", 120, 70, 200);
            this.txtCompanyLogo = Txt("txtCompanyLogo", 120, 180, 300);
            this.txtCompanyLogo.ReadOnly = true;
            Panel pnlReportValues = new Panel { Dock = DockStyle.Fill };
            pnlReportValues.Controls.AddRange(new Control[] { Lbl("Document No. :", 10, 10), this.txtDocumentNo, Lbl("Revision No. :", 10, 40), this.txtRevNo,
                Lbl("Revision Date :", 10, 70), this.txtDate, Btn("btn_setreportdtls", "Set", 120, 105, this.btn_setreportdtls_Click),
                Btn("btn_clearreportdtls", "Clear", 230, 105, this.btn_clearreportdtls_Click), Lbl("Company logo :", 10, 180), this.txtCompanyLogo,
                Btn("btn_browselogo", "Browse...", 120, 210, this.btn_browselogo_Click), Btn("btn_removepath", "Remove", 230, 210, this.btn_removepath_Click) });
            // Purge of old audit trail rows.
            this.dtpPurgeDate = new DateTimePicker { Name = "dtpPurgeDate", Format = DateTimePickerFormat.Short, Location = new Point(200, 20), Width = 120 };
            // Custom header fields of the FMEA form.
            this.txtCustomFields = Txt("txtCustomFields", 10, 10, 300);
            this.txtCustomFields.KeyPress += new KeyPressEventHandler(this.txtCustomFields_KeyPress);
            Panel pnlCustomFields = new Panel { Dock = DockStyle.Top, Height = 40 };
            pnlCustomFields.Controls.AddRange(new Control[] { this.txtCustomFields, Btn("btn_addcustomfields", "Add", 320, 9, this.btn_addcustomfields_Click),
                Btn("btn_editcustomfields", "Edit", 430, 9, this.btn_editcustomfields_Click), Btn("btn_deletecustomfields", "Delete", 540, 9, this.btn_deletecustomfields_Click) });
            this.dgvCustomFields = Grid("dgvCustomFields", true, "colCustomFields", "Custom Header Field");
            this.dgvCustomFields.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvCustomFields_CellDoubleClick);
            this.dgvCustomFields.KeyDown += new KeyEventHandler(this.dgvCustomFields_KeyDown);
            this.dgvCustomFields.MouseClick += new MouseEventHandler(this.dgvCustomFields_MouseClick);
            // Edit locks held on FMEAs and tools.
            this.dgv_purgedata = Grid("dgv_purgedata", true, "col_toolname", "Name", "col_tooltype", "Type", "col_user", "Locked by", "col_datetime", "Locked at", "col_username", "System user");
            this.dgv_purgedata.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            FlowLayoutPanel flpPurge = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            flpPurge.Controls.AddRange(new Control[] { Btn("btn_Purge", "Unblock", 0, 0, this.btn_Purge_Click), Btn("btn_purgeall", "Unblock All", 0, 0, this.btn_purgeall_Click) });
            // E-mail (SMTP) settings.
            this.txt_hostname = Txt("txt_hostname", 150, 10, 250);
            this.txt_portnumber = Txt("txt_portnumber", 150, 40, 80);
            this.txt_username = Txt("txt_username", 150, 70, 250);
            this.txt_password = Txt("txt_password", 150, 100, 250);
            this.txt_password.PasswordChar = '*';
            this.txt_frommail = Txt("txt_frommail", 150, 130, 250);
            this.txt_displayname = Txt("txt_displayname", 150, 160, 250);
            this.cb_ssl = new CheckBox { Name = "cb_ssl", Text = "Use SSL", Location = new Point(150, 190), AutoSize = true };
            // The tabs in the order MDIFmea's admin menu selects them by index (0..7).
            this.tcAdminSettings = Tabs("tcAdminSettings",
                Page("tpRankingGuidelines", "Ranking Guidelines", tlpRatings),
                Page("tpUserManagement", "User Management", this.dgvUserMgmt, this.lblErrorUser, flpUserSearch, flpUserButtons, this.pnlUserValues),
                tpFileUpload,
                Page("tpReportNumbering", "Reports Document Numbering", pnlReportValues, this.dgvReportsList),
                Page("tpPurgeAuditTrail", "Purge Audit Trail", Lbl("Delete audit trail data before :", 10, 20), this.dtpPurgeDate, Btn("btn_deleteaudittrail", "Delete", 330, 19, this.btn_deleteaudittrail_Click)),
                Page("tpCustomFields", "Custom Header Fields", this.dgvCustomFields, pnlCustomFields),
                Page("tpUnblockFMEA", "Unblock FMEAs", this.dgv_purgedata, flpPurge),
                Page("tpEmail", "Email Configuration", Lbl("Host name : *", 10, 10), this.txt_hostname, Lbl("Port number :", 10, 40), this.txt_portnumber,
                    Lbl("User name : *", 10, 70), this.txt_username, Lbl("Password : *", 10, 100), this.txt_password, Lbl("From e-mail : *", 10, 130), this.txt_frommail,
                    Lbl("Display name :", 10, 160), this.txt_displayname, this.cb_ssl, Btn("btn_emailsave", "Save", 150, 225, this.btn_emailsave_Click),
                    Btn("btn_emailcancel", "Cancel", 260, 225, this.btn_emailcancel_Click)));
            Button btn_adminsettingsclose = Btn("btn_adminsettingsclose", "Close", 0, 0, this.btn_adminsettingsclose_Click);
            btn_adminsettingsclose.Dock = DockStyle.Bottom;
            // 
            // frmAdminSettings
            // 
            this.ClientSize = new Size(950, 620);
            this.Controls.Add(this.tcAdminSettings);
            this.Controls.Add(btn_adminsettingsclose);
            this.Name = "frmAdminSettings";
            this.Text = "Admin Settings";
            this.Load += new System.EventHandler(this.frmAdminSettings_Load);
            this.ResumeLayout(false);
        }

        public TabControl tcAdminSettings;
        private TabControl tcDesign;
        private TabControl tcProcess;
        private DataGridView dgvDesignS;
        private DataGridView dgvDesignO;
        private DataGridView dgvDesignD;
        private DataGridView dgvProcessS;
        private DataGridView dgvProcessO;
        private DataGridView dgvProcessD;
        private DataGridView dgvUserMgmt;
        private DataGridView dgvReportsList;
        private DataGridView dgvCustomFields;
        private DataGridView dgv_purgedata;
        private ComboBox cmbSearchinUser;
        private ComboBox cmbPriviledge;
        private TextBox txtSearchforUser;
        private TextBox txtFirstName;
        private TextBox txtMiddleName;
        private TextBox txtLastName;
        private TextBox txtEmail;
        private TextBox txtLogin;
        private TextBox txtPassword;
        private TextBox txtConfirmPassword;
        private TextBox txtDisplayName;
        private TextBox txtBrowseGeneralGuidelinedoc;
        private TextBox txtBrowseDBPath;
        private TextBox txtDocumentNo;
        private TextBox txtRevNo;
        private TextBox txtDate;
        private TextBox txtCompanyLogo;
        private TextBox txtCustomFields;
        private TextBox txt_hostname;
        private TextBox txt_username;
        private TextBox txt_password;
        private TextBox txt_frommail;
        private TextBox txt_displayname;
        private CheckBox cb_ssl;
        private DateTimePicker dtpPurgeDate;
        private Panel pnlUserValues;
        private Label lblErrorUser;
        private Label lblBrowseDBPath;
        private Label label1;
        private Button btn_browseDBpath;
        private Button btn_saveupdateuser;
        private Button btn_clearuser;
    }
}

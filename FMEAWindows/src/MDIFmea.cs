/*
 * Acts as the main MDI window: it sets up the session on load, routes menu and toolbar clicks to
 * child editors, and manages the exit. The constructor picks the Access helper's overload from the
 * cloud flag. MDIFmea_Load then applies privilege, demo and licence rules to the menus, opens the
 * home page child, and fills the status bar. The tool handlers (FTA, ETA, control plan, flow
 * chart, P-diagram) all follow one path: fill a frmOpenTool grid from the Access or SQL helper
 * chosen by Settings.Default.Database, show it modally, then read Settings.Default.cnt and the
 * static toolname to open or create an editor. MDIFmea_FormClosing asks for confirmation, removes
 * the user's master lock row and ends the application, with static closeflag stopping the prompt
 * from showing twice.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FMEAWindows.Properties;
using System.Globalization;
using System.IO;
using License;
using System.Data.OleDb;
using System.Net.NetworkInformation;
using System.Management;
using System.Data.SqlClient;
using System.Threading;
using System.Diagnostics;

namespace FMEAWindows
{
    public partial class MDIFmea : Form
    {
        /// <summary>
        /// Holds the name of the item chosen in the open-tool dialog; each tool handler reads it
        /// after ShowDialog returns. This class only initialises it to empty, so it must be set
        /// elsewhere before cnt is 1.
        /// </summary>
        public static string toolname="";
        /// <summary>
        /// Once the exit is confirmed this becomes true, and from then on every FormClosing pass
        /// skips the Yes/No prompt. It is static, so it applies to every instance for the rest of
        /// the process.
        /// </summary>
        public static bool closeflag = false;
        /// <summary>
        /// Access helper; the constructor picks its overload, and every branch where
        /// Settings.Default.Database is "AccessDB" runs its reads and the lock delete through it.
        /// </summary>
        AccessModule.AccessDB con;
        /// <summary>
        /// SQL Server helper used when Settings.Default.Database is "SqlDB"; handlers call
        /// CloseConnection on it after their reads.
        /// </summary>
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        /// <summary>
        /// Licence reader used at load to check the licence file and to get the licensee name for
        /// the status bar and the reports launcher.
        /// </summary>
        LicenseDtls licenseDtls = new LicenseDtls();
        /// <summary>
        /// Settings file in the application folder, opened once per process; only
        /// connectionDetailsToolStripMenuItem_Click reads it here.
        /// </summary>
        public static Ini.IniFile iniObj = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "//FMEAEx6.ini");
        /// <summary>
        /// Copied from the constructor argument and passed on to every child form and dialog this
        /// window creates, so all of them use the same kind of connection.
        /// </summary>
        public bool IscloudLogin = false;
        /// <summary>
        /// Set to true just before an FTA or ETA editor opens an existing item; nothing in this
        /// class resets it.
        /// </summary>
        public static bool openfileflag = false;
        /// <summary>
        /// IsCloud picks which AccessDB constructor runs and turns off some local-only menu entries
        /// in MDIFmea_Load.
        /// </summary>
        public MDIFmea(bool IsCloud)
        {
            InitializeComponent();
            // Mono maximizes a child shown or activated while another is maximized (the tool editors maximize
            // themselves); one its opener docks to fill this window is then resized without end, so a docked child is
            // set back to Normal when the children are laid out.
            foreach (Control c in Controls)
                if (c is MdiClient)
                    c.Layout += delegate { foreach (Form f in MdiChildren) if (f.Dock == DockStyle.Fill && f.WindowState == FormWindowState.Maximized) f.WindowState = FormWindowState.Normal; };
            // A bool is always true or false, so exactly one of the two branches below runs and
            // con is never left null.
            IscloudLogin = IsCloud;
            if (IscloudLogin == false)
            {
                con = new AccessModule.AccessDB();
            }
            else if (IscloudLogin == true)
            {
                con = new AccessModule.AccessDB(IscloudLogin);
            }
        }

        /// <summary>
        /// Runs once when the window first loads. The order matters: the status label and menu
        /// visibility are set before the home page child is shown, and the demo message is modal,
        /// so it blocks until the home page is already on screen.
        /// </summary>
        private void MDIFmea_Load(object sender, EventArgs e)
        {
            Size screenSize = SystemInformation.PrimaryMonitorSize;
            int screenWidth = screenSize.Width;
            int screenHeight = screenSize.Height;
            // Both sides must be below the limit: a 1280×720 screen passes because its width is at
            // least 1024, while 800×600 shows the warning.
            if (screenWidth < 1024 && screenHeight < 768)
                MessageBox.Show("The software is best viewed in resolution 1024 * 768 an above.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The label is built in code and kept in a public static field, so code outside this
            // instance can write status text. It is added after the three labels the designer
            // created, and it starts with zero width.
            tslblStatus = new ToolStripStatusLabel();
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            tslblStatus});
            tslblStatus.Name = "tslblStatus";
            tslblStatus.Size = new System.Drawing.Size(0, 17);
            // The string match is exact. A privilege other than "Administrator" or "User" leaves
            // the admin menu and admin toolbar button as the designer set them, which is visible.
            if (Settings.Default.UserPriviledge.ToString() == "Administrator")
            {
                menuStrip.Items["adminMenu"].Visible = true;
                toolStripBtnAdmin.Visible = true;
            }
            else if (Settings.Default.UserPriviledge.ToString() == "User")
            {
                menuStrip.Items["adminMenu"].Visible = false;
                toolStripBtnAdmin.Visible = false;
            }
            // Adds the display name to the designer's "You are logged in as : " text, plus three
            // trailing spaces as padding against the strip's right edge.
            tslblLoggedinAs.Text = tslblLoggedinAs.Text + Settings.Default.DisplayName.ToString() + "   ";
                string filePath = "";
                string PrductTime = "";
                string licenseCode = "";           
                // The licence file is expected next to the executable. The check passes its path,
                // a fixed product code and a code from getParticularMACid.
                filePath = AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.lic";
                PrductTime = "008";
                licenseCode = licenseDtls.getParticularMACid();
                string res = licenseDtls.readLicFileMac(filePath, PrductTime, licenseCode);
                // Only this exact return text hides the purchase entry; any other text leaves its
                // visibility unchanged.
                if (res == "Valid License.")
                    purchaseMenu.Visible = false;
                // MDIFmea_MdiChildActivate opens a new home page whenever this flag is true.
                // Clearing it before the first child is shown stops a value left from an earlier
                // run from opening a second home page.
                Settings.Default.AdminClosed = false;
            // Demo mode turns off creation, deletion, Save As and the admin menu entries. The
            // toolbar admin drop-down items call the same handlers through the wrappers near the
            // end of this class.
            if (Settings.Default.DemoMode)
            {
                newDesignFMEA.Enabled = false;
                newProcessFMEA.Enabled = false;
                deleteFMEA.Enabled = false;
                saveAsFMEA.Enabled = false;
                createAttachGuide.Enabled = false;
                userManagement.Enabled = false;
                commonDataPool.Enabled = false;
                reportDetails.Enabled = false;
                purgeAuditTrail.Enabled = false;
                customFields.Enabled = false;
                tsMInewDesignFMEA.Enabled = false;
                tsMInewProcessFMEA.Enabled = false;
                purchaseMenu.Enabled = true;
            }
            // Cloud logins hide both the connection details and the upload paths entries.
            // Stand-alone mode hides only connection details. Any other mode keeps both visible,
            // as the designer set them.
            if(IscloudLogin)
            {
                connectionDetailsToolStripMenuItem.Visible = false;
                commonDataPool.Visible = false;
            }
            else
                if (Settings.Default.LicenseMode == "StandAlone")
            {
                connectionDetailsToolStripMenuItem.Visible = false;
                commonDataPool.Visible = true;
            }
            // The home page becomes the first MDI child. Showing it activates it and fires
            // MDIFmea_MdiChildActivate, which enables the Edit and Delete entries.
            frmHomePage fa = new frmHomePage(IscloudLogin);
            fa.MdiParent = this;
            fa.Show();
            //License
            #region code for license expiry
            if (Settings.Default.DemoMode)
            {
                // In demo mode a modal demo message follows the home page, and the rest of this
                // method waits until it is closed.
                frmDemoExpiredMessage f= new frmDemoExpiredMessage();
                f.Text = "FMEA Executive";
                f.ShowDialog();
            }
            string licfilepath = "";
            licfilepath = AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.lic";
            // With a licence file present, cloud and stand-alone modes set both status texts; any
            // other mode leaves the designer's placeholder text. Without the file, non-stand-alone
            // mode shows concurrent licence text with frmNINInfo.licenseName, and stand-alone mode
            // shows frmActivation.remainingDays and a fixed demo-copy label.
            if (File.Exists(licfilepath))
            {
                if (IscloudLogin)
                {
                    tssl_leftside.Text = "Perpetual License - [License type : Cloud]";
                    tssl_rightside.Text = "Licensed To : " + AccessModule.AccessDB.GlobalCustomerName;
                }
                else
                    if (Settings.Default.LicenseMode == "StandAlone")
                {
                    tssl_leftside.Text = "Perpetual License - [License type : StandAlone]";
                    tssl_rightside.Text = "Licensed To : " + licenseDtls.GetLicenseeName(licfilepath);
                }
            }
            else
            {
                if (Settings.Default.LicenseMode != "StandAlone")
                {
                    tssl_leftside.Text = "Perpetual License - [License type : Concurrent]";
                    tssl_rightside.Text = "Licensed To : " + frmNINInfo.licenseName;
                }
                else
                {
                    //Status Bar Message Text For Remaining Days
                    tssl_leftside.Text = frmActivation.remainingDays;
                    tssl_rightside.Text = "Brightfield Works Demo Copy";
                }
            }
            #endregion
            // This is set last, so it affects only formatting that happens after load on the UI
            // thread. For example, the flow chart list later formats dates with ToShortDateString
            // in month/day/year order.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }


        #region FMEA's Creation And Editing
        /// <summary>
        /// A new frmHomePage is built but never shown, and only its public handler is called. That
        /// handler therefore runs on the new instance, not on the home page on screen.
        /// </summary>
        private void newDesignFMEA_Click(object sender, EventArgs e)
        {
            frmHomePage fa = new frmHomePage(IscloudLogin);
            fa.rbtn_newdesignfmea_Click(sender, e);
        }

        private void newProcessFMEA_Click(object sender, EventArgs e)
        {
            frmHomePage fa = new frmHomePage(IscloudLogin);
            fa.rbtn_newprocessfmea_Click(sender, e);
        }

        /// <summary>
        /// Casts the active child to frmHomePage. MDIFmea_MdiChildActivate enables this entry only
        /// while a frmHomePage is active; with another child active the cast throws
        /// InvalidCastException.
        /// </summary>
        private void editFMEA_Click(object sender, EventArgs e)
        {
            frmHomePage fa = (frmHomePage)this.ActiveMdiChild;
            fa.rbtn_openeditfmea_Click(sender, e);
        }

        /// <summary>
        /// Has the same precondition as editFMEA_Click: it relies on the activation handler
        /// enabling Delete only while the home page is the active child.
        /// </summary>
        private void deleteFMEA_Click(object sender, EventArgs e)
        {
            frmHomePage fa = (frmHomePage)this.ActiveMdiChild;
            fa.rbtn_deletefmea_Click(sender, e);
        }

        /// <summary>
        /// Chooses what to do from the active child's Name. The home page handles Save As itself.
        /// The two editor forms get a frmSaveAs dialog; if it ends with OK, the new id goes into
        /// Settings.Default.FmeaID and the current editor closes. Any other child, or no child at
        /// all, does nothing.
        /// </summary>
        private void saveAsFMEA_Click(object sender, EventArgs e)
        {
            Form ff=this.ActiveMdiChild; 
            if (ff == null)
                return;
            if(ff.Name.Equals("frmHomePage"))
            {
                frmHomePage fa = (frmHomePage)this.ActiveMdiChild;
                fa.rbtn_saveasfmea_Click(sender, e);
            }
            else if (ff.Name.Equals("frmFMEATree"))
            {
                // Starts at None so that only an explicit OK from the dialog leads to saving the
                // id and closing the editor; Cancel leaves the editor open.
                DialogResult result = DialogResult.None;
                frmSaveAs frmsaveas = new frmSaveAs(IscloudLogin);
                result = frmsaveas.ShowDialog();
                if (result == DialogResult.OK)
                {
                    Settings.Default.FmeaID = frmsaveas.newFMEAId;
                    ff.Close();
                }
            }
            else if (ff.Name.Equals("frmEffect_Cause"))
            {
                DialogResult result = DialogResult.None;
                frmSaveAs frmsaveas = new frmSaveAs(IscloudLogin);
                result = frmsaveas.ShowDialog();
                if (result == DialogResult.OK)
                {
                    Settings.Default.FmeaID = frmsaveas.newFMEAId;
                    ff.Close();
                }
            }
        }

        /// <summary>
        /// Opens the password dialog modally and does nothing with its result.
        /// </summary>
        private void changePassword_Click(object sender, EventArgs e)
        {
            frmChangePassword frmChpwd = new frmChangePassword(IscloudLogin);
            frmChpwd.ShowDialog();
        }

        /// <summary>
        /// Application.Exit raises FormClosing on open forms, so the exit confirmation in
        /// MDIFmea_FormClosing still runs.
        /// </summary>
        private void exitFMEA_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion


        #region FMEA Admin Settings Code
        /// <summary>
        /// Every admin entry follows one pattern: close any open frmAdminSettings, open a new one
        /// docked to fill this window, and select a tab. The tab index is 0 here, then 1 to 7 for
        /// user management, upload paths, report numbering, audit purge, custom headers, unblocking
        /// and email.
        /// </summary>
        private void createAttachGuide_Click(object sender, EventArgs e)
        {
            // MdiChildren returns a copy of the child array, so closing forms inside the loop does
            // not disturb the loop.
            Form[] ff = MdiChildren;
            for (int x = 0; x < ff.Length; x++)
                if (ff[x].Name == "frmAdminSettings")
                {
                    ff[x].Close();
                }

            frmAdminSettings fm = new frmAdminSettings(IscloudLogin);
            fm.MdiParent = this;
            fm.Show();
            fm.BringToFront();
            // Dock is set after Show. The Layout handler added in the constructor then sets a
            // docked child that Mono maximised back to Normal.
            fm.Dock = DockStyle.Fill;
            fm.tcAdminSettings.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the admin settings on tab 1; the toolbar's User Management item also routes here.
        /// </summary>
        private void userManagement_Click(object sender, EventArgs e)
        {
            Form[] ff = MdiChildren;
            for (int x = 0; x < ff.Length; x++)
                if (ff[x].Name == "frmAdminSettings")
                {
                    ff[x].Close();
                }

            frmAdminSettings fm = new frmAdminSettings(IscloudLogin);
            fm.MdiParent = this;
            fm.Show();
            fm.BringToFront();
            fm.Dock = DockStyle.Fill;
            fm.tcAdminSettings.SelectedIndex = 1;
        }

        /// <summary>
        /// Opens the admin settings on tab 2; the toolbar's File Upload Paths item also routes
        /// here. Cloud logins hide this entry at load.
        /// </summary>
        private void commonDataPool_Click(object sender, EventArgs e)
        {
            Form[] ff = MdiChildren;
            for (int x = 0; x < ff.Length; x++)
                if (ff[x].Name == "frmAdminSettings")
                {
                    ff[x].Close();
                }
            frmAdminSettings fm = new frmAdminSettings(IscloudLogin);
            fm.MdiParent = this;
            fm.Show();
            fm.BringToFront();
            fm.Dock = DockStyle.Fill;
            fm.tcAdminSettings.SelectedIndex = 2;
        }

        /// <summary>
        /// Opens the admin settings on tab 3 after closing any open admin window.
        /// </summary>
        private void reportDetails_Click(object sender, EventArgs e)
        {
            Form[] ff = MdiChildren;
            for (int x = 0; x < ff.Length; x++)
                if (ff[x].Name == "frmAdminSettings")
                {
                    ff[x].Close();
                }
            frmAdminSettings fm = new frmAdminSettings(IscloudLogin);
            fm.MdiParent = this;
            fm.Show();
            fm.BringToFront();
            fm.Dock = DockStyle.Fill;
            fm.tcAdminSettings.SelectedIndex = 3;
        }

        /// <summary>
        /// Opens the admin settings on tab 4 after closing any open admin window.
        /// </summary>
        private void purgeAuditTrail_Click(object sender, EventArgs e)
        {
            Form[] ff = MdiChildren;
            for (int x = 0; x < ff.Length; x++)
                if (ff[x].Name == "frmAdminSettings")
                {
                    ff[x].Close();
                }
            frmAdminSettings fm = new frmAdminSettings(IscloudLogin);
            fm.MdiParent = this;
            fm.Show();
            fm.BringToFront();
            fm.Dock = DockStyle.Fill;
            fm.tcAdminSettings.SelectedIndex =4;
        }

        /// <summary>
        /// Opens the admin settings on tab 5 after closing any open admin window.
        /// </summary>
        private void customFields_Click(object sender, EventArgs e)
        {
            Form[] ff = MdiChildren;
            for (int x = 0; x < ff.Length; x++)
                if (ff[x].Name == "frmAdminSettings")
                {
                    ff[x].Close();
                }
            frmAdminSettings fm = new frmAdminSettings(IscloudLogin);
            fm.MdiParent = this;
            fm.Show();
            fm.BringToFront();
            fm.Dock = DockStyle.Fill;
            fm.tcAdminSettings.SelectedIndex =5;
        }

        /// <summary>
        /// Despite the field name, the menu text is about unblocking FMEAs; this opens the admin
        /// settings on tab 6.
        /// </summary>
        private void purgeFMEAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form[] ff = MdiChildren;
            for (int x = 0; x < ff.Length; x++)
                if (ff[x].Name == "frmAdminSettings")
                {
                    ff[x].Close();
                }
            frmAdminSettings fm = new frmAdminSettings(IscloudLogin);
            fm.MdiParent = this;
            fm.Show();
            fm.BringToFront();
            fm.Dock = DockStyle.Fill;
            fm.tcAdminSettings.SelectedIndex = 6;
        }

        /// <summary>
        /// Opens the admin settings on tab 7, the last index these handlers use.
        /// </summary>
        private void emailConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form[] ff = MdiChildren;
            for (int x = 0; x < ff.Length; x++)
                if (ff[x].Name == "frmAdminSettings")
                {
                    ff[x].Close();
                }
            frmAdminSettings fm = new frmAdminSettings(IscloudLogin);
            fm.MdiParent = this;
            fm.Show();
            fm.BringToFront();
            fm.Dock = DockStyle.Fill;
            fm.tcAdminSettings.SelectedIndex = 7;
        }
        #endregion


        /// <summary>
        /// Opens the compiled help file from the application folder; tsHelp_Click does the same.
        /// </summary>
        private void contentsMenu_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.chm");
        }
        /// <summary>
        /// The menu entry is hidden by the designer. If shown, it opens the presentation file
        /// through its shell file association.
        /// </summary>
        private void tutorialMenu_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.pps");
        }

        private void purchaseMenu_Click(object sender, EventArgs e)
        {
            #region
            // Builds a mailto URI whose subject and body are query parameters.
            StringBuilder strpurchaseorder = new StringBuilder();
            strpurchaseorder.Append("mailto:products@vendor.example");
            strpurchaseorder.Append("?Subject=Quote for FMEA Executive 5 &body=" +
                    "Please send a quotation for FMEA Executive 5");
            Process purchasemessage = new Process();
            purchasemessage.StartInfo.FileName = strpurchaseorder.ToString();
            // Shell execute is what lets a mailto URI open the default mail program; without it,
            // Start would try to run the URI as an executable file.
            purchasemessage.StartInfo.UseShellExecute = true;
            purchasemessage.StartInfo.RedirectStandardOutput = false;
            purchasemessage.Start();
            // Disposing only frees this Process object; the mail program that was started keeps
            // running.
            purchasemessage.Dispose();
            #endregion
        }

        private void aboutMenu_Click(object sender, EventArgs e)
        {
            frmAbout fa = new frmAbout();
            fa.ShowDialog();
        }

        /// <summary>
        /// This toolbar item does the same as newDesignFMEA_Click and also works on a home page
        /// instance that is never shown.
        /// </summary>
        private void tsMInewDesignFMEA_Click(object sender, EventArgs e)
        {
            frmHomePage fa = new frmHomePage(IscloudLogin);
            fa.rbtn_newdesignfmea_Click(sender, e);
        }

        private void tsMInewProcessFMEA_Click(object sender, EventArgs e)
        {
            frmHomePage fa = new frmHomePage(IscloudLogin);
            fa.rbtn_newprocessfmea_Click(sender, e);
        }

        /// <summary>
        /// Launches the separate reports executable with the login, password and licensee name as
        /// command-line arguments. reportsMenu_Click does the same, except for how it picks the
        /// name.
        /// </summary>
        private void tsReport_Click(object sender, EventArgs e)
        {
            string filePath = "";
            filePath = AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.lic";
            string Username = "";
            // The licensee name comes from the cloud customer name, the licence file, or
            // frmNINInfo.licenseName. If the licence file exists and the mode is neither cloud,
            // "StandAlone" nor "StandAlone1", the name stays empty.
            if (File.Exists(filePath))
            {
                if (IscloudLogin)
                {
                    Username = AccessModule.AccessDB.GlobalCustomerName;
                }
                else
                    if (Settings.Default.LicenseMode == "StandAlone")
                {
                    Username = licenseDtls.GetLicenseeName(filePath);
                }
                else
                    if (Settings.Default.LicenseMode == "StandAlone1")
                {
                    Username = frmNINInfo.licenseName;
                }
            }
            else
            {
                if (Settings.Default.LicenseMode != "StandAlone")
                    Username = frmNINInfo.licenseName;
                else
                    Username = "Brightfield Works Demo Copy";
            }
            // Spaces separate arguments on the command line, so "Ab Cd" becomes "Ab~Cd" and
            // reaches the reports program as one argument.
            Username = Username.Replace(" ", "~");
         
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = AppDomain.CurrentDomain.BaseDirectory + "FMEAReports.exe";
            if (Settings.Default.Database == "AccessDB")
            {
                // If no row matches Settings.Default.UserID, login and password stay empty. The
                // arguments then begin with two separating spaces around empty values.
                OleDbDataReader sdr = con.readUserDetails(Settings.Default.UserID);
                string login = "";
                string password = "";
                if (sdr.Read())
                {
                    login = sdr["Login"].ToString();
                    password = sdr["Password1"].ToString();
                }
                psi.Arguments = login.ToString() + " " + password.ToString() + " " + Username.ToString();
                Process.Start(psi);
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader sdr = sqlcon.readUserDetails(Settings.Default.UserID);
                string login = "";
                string password = "";
                if (sdr.Read())
                {
                    login = sdr["Login"].ToString();
                    password = sdr["Password1"].ToString();
                }
                // The SQL reader is closed before launch. The Access branch above leaves its
                // reader open.
                sdr.Close();
                psi.Arguments = login.ToString() + " " + password.ToString() + " " + Username.ToString();
                Process.Start(psi);
            }

        }

        /// <summary>
        /// Does the same as contentsMenu_Click, but from the toolbar.
        /// </summary>
        private void tsHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.chm");
        }

        /// <summary>
        /// Closing this window raises FormClosing, so the toolbar Exit uses the same confirmation
        /// as the window's close box.
        /// </summary>
        private void tsExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Makes sure the licence or demo message on exit appears at most once per window, even if
        /// closing is reached again.
        /// </summary>
        public bool firstExitFlag = true;
        /// <summary>
        /// The whole check is skipped while Settings.Default.fileuploadflag is true, and the close
        /// then goes ahead without a prompt. The empty catch swallows any failure, for example in
        /// the lock delete; Cancel stays false, so the window still closes.
        /// </summary>
        private void MDIFmea_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!Settings.Default.fileuploadflag)
                {
                    if (!closeflag)
                    {
                        switch (MessageBox.Show("Do you want to Exit FMEA Exceutive?",
                                                "FMEA Exceutive", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                        {
                            case DialogResult.Yes:
                                //License
                                #region code for license expiry
                                if (!Settings.Default.Licensed)
                                {
                                    // Only unlicensed runs reach this point. Non-demo copies show
                                    // the remaining-days text from frmActivation, and demo copies
                                    // show the demo form titled as a thank-you.
                                    if(!Settings.Default.DemoMode && firstExitFlag)
                                    {
                                        //Status Bar Message Text For Remaining Days
                                        MessageBox.Show(frmActivation.remainingDays, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        firstExitFlag = false;
                                    }
                                    else
                                        if (Settings.Default.DemoMode && firstExitFlag)
                                    {
                                        frmDemoExpiredMessage f = new frmDemoExpiredMessage();
                                        f.Text = "Thank You!";   
                                        f.ShowDialog();
                                        firstExitFlag=false;
                                    }
                                }
                                #endregion
                                // Set before Application.Exit, because Exit raises FormClosing on
                                // this window again. With the flag set, that second pass skips the
                                // prompt, the licence message and the lock delete.
                                closeflag = true;
                                {
                                    // The lock row is found by the application user id together
                                    // with the operating-system account name. Exiting removes this
                                    // user's row on this account.
                                    string lname = Environment.UserName;
                                    if (Settings.Default.Database == "AccessDB")
                                    {
                                        OleDbCommand cmd = con.deletemasterlock(Settings.Default.UserID, lname);
                                        cmd.ExecuteNonQuery();
                                        con.CloseConnection();
                                    }
                                    else
                                        if (Settings.Default.Database == "SqlDB")
                                    {
                                        // The SQL helper's connection is closed both before and
                                        // after the delete; the delete command runs between the
                                        // two calls.
                                        sqlcon.CloseConnection();
                                        SqlCommand cmd = sqlcon.deletemasterlock(Settings.Default.UserID, lname);
                                        cmd.ExecuteNonQuery();
                                        sqlcon.CloseConnection();
                                    }
                                }
                                Application.Exit();
                                break;
                            case DialogResult.No:
                                // Answering No cancels this close, and closeflag stays false, so
                                // the next attempt asks again.
                                e.Cancel = true;
                                break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs every time the active MDI child changes, including when the last child closes and
        /// ActiveMdiChild becomes null.
        /// </summary>
        private void MDIFmea_MdiChildActivate(object sender, EventArgs e)
        {
            Form Active = this.ActiveMdiChild;
            // Another form sets Settings.Default.AdminClosed. The flag is cleared before the new
            // home page is shown, because Show activates that page and re-enters this handler;
            // without the clear, every pass would open another home page.
            if (Settings.Default.AdminClosed)
            {
                Settings.Default.AdminClosed = false;
                frmHomePage fa1 = new frmHomePage(IscloudLogin);
                fa1.MdiParent = this;
                fa1.Show();
            }
            // Read again because the home page opened above is now the active child.
            Active = this.ActiveMdiChild;
            // With the home page active, every other child is minimised, the home page is
            // restored, and its Load handler is called again to refresh it. The Edit and Delete
            // entries are enabled only in this case, which is the precondition their handlers cast
            // on.
            if (Active != null && Active.Name == "frmHomePage")
            {
                Form[] fm = MdiChildren;
                for (int x = 0; x < fm.Length; x++)
                {
                    if (fm[x].Name != "frmHomePage")
                        fm[x].WindowState = FormWindowState.Minimized;
                    else
                    {
                        fm[x].WindowState = FormWindowState.Normal;
                        frmHomePage fa = (frmHomePage)fm[x];
                        fa.frmHomePage_Load(sender, e);
                    }
                }
                editFMEA.Enabled = true;
                deleteFMEA.Enabled = true;
            }
            else
            {
                editFMEA.Enabled = false;
                deleteFMEA.Enabled = false;
            }
        }

        /// <summary>
        /// The toolbar admin drop-down items only forward to the matching menu handlers, so both
        /// paths open the same admin tab.
        /// </summary>
        private void userManagementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            userManagement_Click(sender, e);
        }

        private void fileUploadPathsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commonDataPool_Click(sender, e);
        }

        private void editRatingGuidlinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            createAttachGuide_Click(sender, e);
        }

        /// <summary>
        /// Lays out the non-minimised children; the Windows menu also lists open children, because
        /// the designer sets it as MdiWindowListItem.
        /// </summary>
        private void cascadeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.Cascade);
        }

        private void tileVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.TileVertical);
        }

        private void tileHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.TileHorizontal);
        }

        /// <summary>
        /// Lines up the icons of minimised children, such as those minimised when the home page is
        /// activated.
        /// </summary>
        private void arrangeIconToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.ArrangeIcons);
        }

        /// <summary>
        /// Lists existing fault tree analyses in frmOpenTool, then acts on Settings.Default.cnt
        /// after the dialog closes. The value 1 opens the selected item, named by the static
        /// toolname. The value 2 opens a blank frmFTA. Any value ends reset to 0.
        /// </summary>
        private void tSM_OpenFTA_Click(object sender, EventArgs e)
        {
            frmOpenTool fotool = new frmOpenTool(IscloudLogin);
            fotool.dgv_tools.Rows.Clear();
            fotool.dgv_tools.Columns.Clear();
            // The name is used as it stands. The same value goes to Read_AllFEB and
            // Read_FEBMaster, and the ETA handler passes 2 to these same methods, so the value
            // selects which kind of record they return.
            int noofrows = 1;
            fotool.dgv_tools.Columns.Add("toolname", "FTA Name");
            fotool.dgv_tools.Columns.Add("preparedby", "Prepared By");
            fotool.dgv_tools.Columns[0].Width = 300;
            fotool.dgv_tools.Columns[1].Width = 150;
            int j = 0, i = 0;
            if (Settings.Default.Database == "AccessDB")
            {
                // Each row is read straight from the Access reader, and readDisplayName is called
                // on the same helper while the reader is still open.
                OleDbDataReader r = con.Read_AllFEB(noofrows);
                while (r.Read())
                {
                    fotool.dgv_tools.Rows.Add();
                    // Names are stored with each single quote written as "__", so this turns them
                    // back for display.
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(r["Name"].ToString());
                    int userid = Convert.ToInt32(r["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                    j++;
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                // The SQL rows are first buffered in a DataTable, which reads the reader to its
                // end. The readDisplayName query for each row therefore runs only after the list
                // query has been fully read.
                SqlDataReader r = sqlcon.Read_AllFEB(noofrows);
                DataTable dd = new DataTable();
                dd.Load(r);
                foreach (DataRow dr in dd.Rows)
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                    int userid = Convert.ToInt32(dr["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                    j++;
                }
                r.Close();
                sqlcon.CloseConnection();
            }
            fotool.groupBox1.Text = "Existing Fault Tree Analysis";
            fotool.Tag = "FTA";
            fotool.ShowDialog();
            // The Rows.Count check keeps an empty list from opening an editor for no item, even if
            // cnt is 1.
            if (Settings.Default.cnt == 1)
            {
                if (fotool.dgv_tools.Rows.Count > 0)
                {
                    frmFTA fa = new frmFTA(IscloudLogin);
                    frmFTA.FTAName = toolname;
                    if (Settings.Default.Database == "AccessDB")
                    fa.Tag = con.Read_FEBMaster(toolname, noofrows);
                    else if (Settings.Default.Database == "SqlDB")
                    fa.Tag = sqlcon.Read_FEBMaster(toolname, noofrows);
                    // If a frmFTA with the same numeric id in its Tag is already open, that window
                    // is maximised and the method returns without opening a second copy. A child
                    // with a null Tag is skipped.
                    Form[] ff = MdiChildren;
                    for (i = 0; i < ff.Length; i++)
                        if (ff[i].Name == "frmFTA")
                            if (ff[i].Tag != null)
                                if (Convert.ToInt32(fa.Tag.ToString()) == Convert.ToInt32(ff[i].Tag.ToString()))
                                {
                                    ff[i].WindowState = FormWindowState.Maximized;
                                    return;
                                }
                    openfileflag = true;
                    // The dialog has closed by now, so the currently active form, normally this
                    // window, becomes the editor's MDI parent.
                    fa.MdiParent = Form.ActiveForm;
                    fa.Show();
                }
                Settings.Default.cnt = 0;
            }
            if (Settings.Default.cnt == 2)
            {
                frmFTA fa1 = new frmFTA(IscloudLogin);
                fa1.MdiParent = Form.ActiveForm;
                fa1.Show();
                Settings.Default.cnt = 0;
            }
            // cnt is a shared setting, so it is cleared here; otherwise a stale 1 or 2 would act
            // on the next tool dialog.
            Settings.Default.cnt = 0;
        }

        /// <summary>
        /// Works like tSM_OpenFTA_Click, but for event trees: it passes 2 to the same FEB reads and
        /// opens frmETA, with ETAName set from toolname.
        /// </summary>
        private void tSM_OpenETA_Click(object sender, EventArgs e)
        {
            frmOpenTool fotool = new frmOpenTool(IscloudLogin);
            fotool.dgv_tools.Rows.Clear();
            fotool.dgv_tools.Columns.Clear();
            // Passing 2 instead of FTA's 1 is the only thing that makes these shared FEB calls
            // return event trees.
            int noofrows = 2;
            fotool.dgv_tools.Columns.Add("toolname", "ETA Name");
            fotool.dgv_tools.Columns.Add("preparedby", "Prepared By");
            fotool.dgv_tools.Columns[0].Width = 300;
            fotool.dgv_tools.Columns[1].Width = 150;
            int j = 0, i = 0;
            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader r = con.Read_AllFEB(noofrows);
                while (r.Read())
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(r["Name"].ToString());
                    int userid = Convert.ToInt32(r["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                    j++;
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader r = sqlcon.Read_AllFEB(noofrows);
                DataTable dd = new DataTable();
                dd.Load(r);
                foreach (DataRow dr in dd.Rows)
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                    int userid = Convert.ToInt32(dr["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                    j++;
                }
                r.Close();
                sqlcon.CloseConnection();
            }
            fotool.groupBox1.Text = "Existing Event Tree Analysis";
            fotool.Tag = "ETA";
            fotool.ShowDialog();
            // As with FTA, an open frmETA whose Tag holds the same id is maximised instead of
            // opening a second one.
            if (Settings.Default.cnt == 1)
            {
                if (fotool.dgv_tools.Rows.Count > 0)
                {
                    frmETA fa = new frmETA(IscloudLogin);
                    frmETA.ETAName = toolname;
                    if (Settings.Default.Database == "AccessDB")
                        fa.Tag = con.Read_FEBMaster(toolname, noofrows);
                    else if (Settings.Default.Database == "SqlDB")
                        fa.Tag = sqlcon.Read_FEBMaster(toolname, noofrows);
                    Form[] ff = MdiChildren;
                    for (i = 0; i < ff.Length; i++)
                        if (ff[i].Name == "frmETA")
                            if (ff[i].Tag != null)
                                if (Convert.ToInt32(fa.Tag.ToString()) == Convert.ToInt32(ff[i].Tag.ToString()))
                                {
                                    ff[i].WindowState = FormWindowState.Maximized;
                                    return;
                                }
                    openfileflag = true;
                    fa.MdiParent = Form.ActiveForm;
                    fa.Show();
                }
                Settings.Default.cnt = 0;
            }
            if (Settings.Default.cnt == 2)
            {
                frmETA fa1 = new frmETA(IscloudLogin);
                fa1.MdiParent = Form.ActiveForm;
                fa1.Show();
                Settings.Default.cnt = 0;
            }
            Settings.Default.cnt = 0;
        }

        /// <summary>
        /// Lists control plans with three columns, name or number, type and preparer, and looks up
        /// their id with getCPID. Unlike FTA and ETA, it does not set openfileflag.
        /// </summary>
        private void tSM_OpenControlPlan_Click(object sender, EventArgs e)
        {
            frmOpenTool fotool = new frmOpenTool(IscloudLogin);
            fotool.dgv_tools.Rows.Clear();
            fotool.dgv_tools.Columns.Clear();
            fotool.dgv_tools.Columns.Add("toolname", "CP Name/Number");
            fotool.dgv_tools.Columns.Add("cptype", "Type");
            fotool.dgv_tools.Columns.Add("preparedby", "Prepared By");
            fotool.dgv_tools.Columns[0].Width = 250;
            fotool.dgv_tools.Columns[1].Width = 150;
            fotool.dgv_tools.Columns[2].Width = 100;
            int j = 0, i = 0;
            if (Settings.Default.Database == "AccessDB")
            {
                // The Access branch reads rows directly from the open reader, as the other tool
                // lists do.
                OleDbDataReader r = con.Read_AllCPMaster();
                while (r.Read())
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(r["CPNumber"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["cptype"].Value = ReplaceUnderscore_SingleQuotes(r["CPType"].ToString());
                    int userid = Convert.ToInt32(r["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                    j++;
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                // Buffered in a DataTable, like the other SQL lists, before the display-name
                // lookups.
                SqlDataReader r = sqlcon.Read_AllCPMaster();
                DataTable dd = new DataTable();
                dd.Load(r);
                foreach (DataRow dr in dd.Rows)
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["CPNumber"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["cptype"].Value = ReplaceUnderscore_SingleQuotes(dr["CPType"].ToString());
                    int userid = Convert.ToInt32(dr["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                    j++;
                }
                r.Close();
                sqlcon.CloseConnection();
            }
            fotool.groupBox1.Text = "Existing Control Plan's";
            fotool.Tag = "CP";
            fotool.ShowDialog();
            // toolname holds the control plan number here, and it is passed to the editor through
            // the static controlplan_num.
            if (Settings.Default.cnt == 1)
            {
                if (fotool.dgv_tools.Rows.Count > 0)
                {
                    frmControlPlan fc = new frmControlPlan(IscloudLogin);
                    frmControlPlan.controlplan_num = toolname;
                    if (Settings.Default.Database == "AccessDB")
                        fc.Tag = con.getCPID(toolname);
                    else if (Settings.Default.Database == "SqlDB")
                        fc.Tag = sqlcon.getCPID(toolname);
                    // Finds a duplicate by comparing getCPID's result, stored in Tag, with the
                    // Tags of open frmControlPlan children.
                    Form[] ff = MdiChildren;
                    for (i = 0; i < ff.Length; i++)
                        if (ff[i].Name == "frmControlPlan")
                            if (ff[i].Tag != null)
                                if (Convert.ToInt32(fc.Tag.ToString()) == Convert.ToInt32(ff[i].Tag.ToString()))
                                {
                                    ff[i].WindowState = FormWindowState.Maximized;
                                    return;
                                }
                    fc.MdiParent = Form.ActiveForm;
                    fc.Show();
                }
                Settings.Default.cnt = 0;
            }
            if (Settings.Default.cnt == 2)
            {
                frmControlPlan fc = new frmControlPlan(IscloudLogin);
                fc.MdiParent = Form.ActiveForm;
                fc.Show();
                Settings.Default.cnt = 0;
            }
            Settings.Default.cnt = 0;
        }

        /// <summary>
        /// Lists flow charts with a date column and looks them up with getPFID; otherwise it
        /// follows the same open-or-create path.
        /// </summary>
        private void tSM_OpenPFC_Click(object sender, EventArgs e)
        {
            frmOpenTool fotool = new frmOpenTool(IscloudLogin);
            fotool.dgv_tools.Rows.Clear();
            fotool.dgv_tools.Columns.Clear();
            fotool.dgv_tools.Columns.Add("toolname", "PFC Name");
            fotool.dgv_tools.Columns.Add("preparedby", "Prepared By");
            fotool.dgv_tools.Columns.Add("keydate", "Date");
            fotool.dgv_tools.Columns[0].Width = 250;
            fotool.dgv_tools.Columns[1].Width = 150;
            fotool.dgv_tools.Columns[2].Width = 100;
            int j = 0, i = 0;
            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader r = con.Read_AllPFCMaster();
                while (r.Read())
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(r["PFCName"].ToString());
                    int userid = Convert.ToInt32(r["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                    // Convert.ToDateTime throws InvalidCastException on a DBNull date, and nothing
                    // in this method catches it. The short date uses the en-US culture set at the
                    // end of MDIFmea_Load.
                    DateTime date = Convert.ToDateTime(r["PFCDate"]);
                    fotool.dgv_tools.Rows[j].Cells["keydate"].Value = date.ToShortDateString();
                    j++;
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader r = sqlcon.Read_AllPFCMaster();
                DataTable dd = new DataTable();
                dd.Load(r);
                foreach (DataRow dr in dd.Rows)
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["PFCName"].ToString());
                    int userid = Convert.ToInt32(dr["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                    DateTime date = Convert.ToDateTime(dr["PFCDate"]);
                    fotool.dgv_tools.Rows[j].Cells["keydate"].Value = date.ToShortDateString();
                    j++;
                }
                r.Close();
                sqlcon.CloseConnection();
            }
            fotool.groupBox1.Text = "Existing Process Flow Chart's";
            fotool.Tag = "PFC";
            fotool.ShowDialog();
            // An existing chart is found by the numeric id from getPFID, stored in Tag.
            if (Settings.Default.cnt == 1)
            {
                if (fotool.dgv_tools.Rows.Count > 0)
                {
                    frmPFC fp = new frmPFC(IscloudLogin);
                    frmPFC.PFC_name = toolname;
                    if (Settings.Default.Database == "AccessDB")
                        fp.Tag = con.getPFID(toolname);
                    else if (Settings.Default.Database == "SqlDB")
                        fp.Tag = sqlcon.getPFID(toolname);
                    Form[] ff = MdiChildren;
                    for (i = 0; i < ff.Length; i++)
                        if (ff[i].Name == "frmPFC")
                            if (ff[i].Tag != null)
                                if (Convert.ToInt32(fp.Tag.ToString()) == Convert.ToInt32(ff[i].Tag.ToString()))
                                {
                                    ff[i].WindowState = FormWindowState.Maximized;
                                    return;
                                }
                    fp.MdiParent = Form.ActiveForm;
                    fp.Show();
                }
                Settings.Default.cnt = 0;
            }
            if (Settings.Default.cnt == 2)
            {
                frmPFC fp = new frmPFC(IscloudLogin);
                fp.MdiParent = Form.ActiveForm;
                fp.Show();
                Settings.Default.cnt = 0;
            }
            Settings.Default.cnt = 0;
        }

        /// <summary>
        /// Lists P-diagrams and looks them up with getPID. The editor receives the chosen name
        /// through the static pdiagramname.
        /// </summary>
        private void tSM_OpenPDiagram_Click(object sender, EventArgs e)
        {
            frmOpenTool fotool = new frmOpenTool(IscloudLogin);
            fotool.dgv_tools.Rows.Clear();
            fotool.dgv_tools.Columns.Clear();
            fotool.dgv_tools.Columns.Add("toolname", "P-diag Name");
            fotool.dgv_tools.Columns.Add("preparedby", "Prepared By");
            fotool.dgv_tools.Columns[0].Width = 300;
            fotool.dgv_tools.Columns[1].Width = 150;
            int j = 0, i = 0;
            if (Settings.Default.Database == "AccessDB")
            {
                // Access rows are read directly; only the name and preparer columns are filled.
                OleDbDataReader r = con.Read_AllPdiagramMaster();
                while (r.Read())
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(r["PDiagramName"].ToString());
                    int userid = Convert.ToInt32(r["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                    j++;
                }
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader r = sqlcon.Read_AllPdiagramMaster();
                DataTable dd = new DataTable();
                dd.Load(r);
                foreach (DataRow dr in dd.Rows)
                {
                    fotool.dgv_tools.Rows.Add();
                    fotool.dgv_tools.Rows[j].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(dr["PDiagramName"].ToString());
                    int userid = Convert.ToInt32(dr["UserID"].ToString());
                    fotool.dgv_tools.Rows[j].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                    j++;
                }
                r.Close();
                sqlcon.CloseConnection();
            }
            fotool.groupBox1.Text = "Existing P-diagram's";
            fotool.Tag = "PDiag";
            fotool.ShowDialog();
            // As in the other tool handlers, an open frmPDiagram with the same id in its Tag is
            // maximised instead of being opened again.
            if (Settings.Default.cnt == 1)
            {
                if (fotool.dgv_tools.Rows.Count > 0)
                {
                    frmPDiagram fp = new frmPDiagram(IscloudLogin);
                    frmPDiagram.pdiagramname = toolname;
                    if (Settings.Default.Database == "AccessDB")
                        fp.Tag = con.getPID(toolname);
                    else if (Settings.Default.Database == "SqlDB")
                        fp.Tag = sqlcon.getPID(toolname);
                    Form[] ff = MdiChildren;
                    for (i = 0; i < ff.Length; i++)
                        if (ff[i].Name == "frmPDiagram")
                            if (ff[i].Tag != null)
                                if (Convert.ToInt32(fp.Tag.ToString()) == Convert.ToInt32(ff[i].Tag.ToString()))
                                {
                                    ff[i].WindowState = FormWindowState.Maximized;
                                    return;
                                }
                    fp.MdiParent = Form.ActiveForm;
                    fp.Show();
                }
                Settings.Default.cnt = 0;
            }
            if (Settings.Default.cnt == 2)
            {
                frmPDiagram fp = new frmPDiagram(IscloudLogin);
                fp.MdiParent = Form.ActiveForm;
                fp.Show();
                Settings.Default.cnt = 0;
            }
            Settings.Default.cnt = 0;
        }

        /// <summary>
        /// Builds the same reports launch as tsReport_Click. Here the "StandAlone1" check is a
        /// separate if, not part of the else chain, so when the licence file exists and the mode is
        /// "StandAlone1", frmNINInfo.licenseName replaces a cloud name set just above.
        /// </summary>
        private void reportsMenu_Click(object sender, EventArgs e)
        {
            string filePath = "";
            filePath = AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.lic";
            string Username = "";
            if (File.Exists(filePath))
            {
                if (IscloudLogin)
                {
                    Username = AccessModule.AccessDB.GlobalCustomerName;
                }
                else
                    if (Settings.Default.LicenseMode == "StandAlone")
                    {
                        Username = licenseDtls.GetLicenseeName(filePath);
                    }
                if (Settings.Default.LicenseMode == "StandAlone1")
                {
                    Username = frmNINInfo.licenseName;
                }
            }
            else
            {
                if (Settings.Default.LicenseMode != "StandAlone")
                    Username = frmNINInfo.licenseName;
                else
                    Username = "Brightfield Works Demo Copy";
            }
            // Replaces spaces with "~" for the same reason as in tsReport_Click: the name must
            // reach the reports program as one argument.
            Username = Username.Replace(" ", "~");

            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = AppDomain.CurrentDomain.BaseDirectory + "FMEAReports.exe";
            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader sdr = con.readUserDetails(Settings.Default.UserID);
                string login = "";
                string password = "";
                if (sdr.Read())
                {
                    login = sdr["Login"].ToString();
                    password = sdr["Password1"].ToString();
                }
                psi.Arguments = login.ToString() + " " + password.ToString() + " " + Username.ToString();
                Process.Start(psi);
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                // The SQL branch here also calls CloseConnection after closing the reader, which
                // tsReport_Click does not.
                int id = Settings.Default.UserID;
                SqlDataReader sdr = sqlcon.readUserDetails(Settings.Default.UserID);
                string login = "";
                string password = "";
                if (sdr.Read())
                {
                    login = sdr["Login"].ToString();
                    password = sdr["Password1"].ToString();
                }
                sdr.Close();
                sqlcon.CloseConnection();
                psi.Arguments = login.ToString() + " " + password.ToString() + " " + Username.ToString();
                Process.Start(psi);
            }
        }

       /// <summary>
       /// Stores text with each single quote written as two underscores: "O'Neil" becomes
       /// "O__Neil".
       /// </summary>
       public string ReplaceSingleQuotes_Underscore(string value)
        {
               return value.Replace("'", "__");
        }

       /// <summary>
       /// The inverse of ReplaceSingleQuotes_Underscore. Any text that already contained "__" also
       /// turns into a quote, so "a__b" is shown as "a'b".
       /// </summary>
       public string ReplaceUnderscore_SingleQuotes(string value)
       {
               return value.Replace("__", "'");
       }

       /// <summary>
       /// Starts the update utility from the application folder with two fixed words as arguments.
       /// The designer hides this menu entry.
       /// </summary>
       private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
       {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = AppDomain.CurrentDomain.BaseDirectory + "FMEAUpdateUtility.exe";
            string version = "FMEA";
            string versioni = "Executive";
            psi.Arguments = version.ToString() + " " + versioni.ToString();
            Process.Start(psi);
       }

        /// <summary>
        /// Runs only outside stand-alone mode; at load, cloud logins and stand-alone mode hide this
        /// entry anyway. The dialog is filled from the settings file, and the fields that do not
        /// apply to the database type are hidden.
        /// </summary>
        private void connectionDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Settings.Default.LicenseMode != "StandAlone")
            {
                frmConnectionDetails frmci = new frmConnectionDetails();
                frmci.txt_ipadd.Text = iniObj.IniReadValue("IPAddress", "ip_address").ToString();
                // The port goes through an int and back to text, so "0080" is shown as "80", and a
                // value that is not a number throws FormatException.
                frmci.txt_portno.Text = Convert.ToString(Convert.ToInt32(iniObj.IniReadValue("PortNo", "port_no")));
                if (Settings.Default.Database == "AccessDB")
                {
                    frmci.txt_type.Text = "Ms-Access Database";
                    frmci.lbl_accesspath.Visible = true;
                    frmci.lbl_accesspath.Text = "Access Path : ";
                    frmci.txt_accesspath.Text = iniObj.IniReadValue("Info", "FileUploadPath").ToString();
                    frmci.lbl_servername.Visible = false;
                    frmci.lbl_catalog.Visible = false;
                    frmci.lbl_username.Visible = false;
                    frmci.lbl_password.Visible = false;
                    frmci.txt_servername.Visible = false;
                    frmci.txt_catalog.Visible = false;
                    frmci.txt_username.Visible = false;
                    frmci.txt_password.Visible = false;
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    frmci.txt_type.Text = "Sql Server Database";
                    frmci.lbl_accesspath.Visible = false;
                    frmci.txt_accesspath.Visible = false;
                    frmci.txt_servername.Text = iniObj.IniReadValue("serverdetails", "datasource").ToString();
                    frmci.txt_catalog.Text = iniObj.IniReadValue("serverdetails", "catalog").ToString();
                    frmci.txt_username.Text = iniObj.IniReadValue("serverdetails", "userid").ToString();
                    // The SQL password is kept Base64-encoded in the settings file and decoded
                    // here for display.
                    string pwd = iniObj.IniReadValue("serverdetails", "password").ToString();
                    string decodeed_pwd = base64Decode(pwd);
                    frmci.txt_password.Text = decodeed_pwd;
                }
                frmci.ShowDialog();
            }
        }
        /// <summary>
        /// Converts the text to UTF-8 bytes and then to Base64. Every three bytes become four
        /// characters, padded with '=', so a 4-byte input gives 8 characters. The array allocated
        /// first is replaced by the one GetBytes returns. A failure is rethrown with the message
        /// appended directly to the prefix text.
        /// </summary>
        public string base64Encode(string sData)
        {
            try
            {
                byte[] encData_byte = new byte[sData.Length];
                encData_byte = System.Text.Encoding.UTF8.GetBytes(sData);
                string encodedData = Convert.ToBase64String(encData_byte);
                return encodedData;
            }
            catch (Exception e)
            {
                throw new Exception("Error in base64Encode" + e.Message);
            }
            
        }
        /// <summary>
        /// Converts the Base64 text back to bytes, counts the UTF-8 characters they hold, and fills
        /// an array of exactly that size. Input that is not valid Base64 makes FromBase64String
        /// throw FormatException, which is rethrown as a plain Exception with a prefix.
        /// </summary>
        public string base64Decode(string sData)
        {
            try
            {
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();
                byte[] todecode_byte = Convert.FromBase64String(sData);
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                string result = new String(decoded_char);
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("Error in base64Decode" + e.Message);
            }
        }

        /// <summary>
        /// Clicking the Admin header only opens its drop-down; the actions are in the handlers of
        /// its items.
        /// </summary>
        private void adminMenu_Click(object sender, EventArgs e)
        {

        }
        }
}

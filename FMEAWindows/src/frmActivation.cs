/*
 * Startup license screen: on load it checks the license store and the license file, then either
 * shows the machine ID with activation and demo choices or, for a valid license, shows the
 * licensee and starts a timer that, after a short pause, hides this form and opens the login form.
 * Continue Demo asks the registry helper whether demo use may go on, checks stored dates against
 * the clock, may shift dates in sample FMEA records to today, and opens the login form. The cloud
 * flag given to the constructor decides which database connection is built and is passed to each
 * form opened next.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using Ini;


namespace FMEAWindows
{
    public partial class frmActivation : Form
    {
        #region " Member Variables "
        
        /// <summary>
        /// Settings file in the application folder; its Run/Flag entry controls the one-time date
        /// shift in Continue Demo.
        /// </summary>
        IniFile ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
        /// <summary>
        /// Created in the constructor, so it is set before any handler uses it.
        /// </summary>
        AccessModule.AccessDB con = null;
        ReadRegisteryDLL.Read_Registry regdtls = new ReadRegisteryDLL.Read_Registry();
        License.LicenseDtls licenseDtls = new License.LicenseDtls();

        #endregion

        #region " Member Functions "
        /// <summary>
        /// Set to this instance when Activate is pressed, giving the key activation dialog a static
        /// way back to this form.
        /// </summary>
        public static frmActivation objActivation;
        /// <summary>
        /// Counts timer ticks; the redirect happens on the seventh tick.
        /// </summary>
        int cnt = 0;
        /// <summary>
        /// The flag is stored before the connection is built, because the choice of AccessDB
        /// constructor depends on it; either value of the bool selects one of the two branches.
        /// </summary>
        public frmActivation(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
             if(IscloudLogin ==false)
                 con = new AccessModule.AccessDB();
             else   if (IscloudLogin ==true)
                 con = new AccessModule.AccessDB(IscloudLogin);
        }
        public bool IscloudLogin = false;
        /// <summary>
        /// Licensing checks run in order: registry folder, registry keys, machine ID, then the
        /// license file. With no machine ID, Activate and Copy are disabled and the method returns,
        /// leaving only Continue Demo and Cancel.
        /// </summary>
        private void frmActivation_Load(object sender, EventArgs e)
        {
            string l = "";

            string filePath = AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.lic";
            string file_pwd = "058";
            string s = string.Empty;


            if (licenseDtls.Check_Registry_Folder())
            {

                if (licenseDtls.Find_Keys_In_Registry())
                {
                    // The returned value feeds both the text box and the license file check below;
                    // an empty string means no usable ID.
                    s = licenseDtls.chk_valid_Macid();

                }

                if (s != string.Empty)
                {
                    txtMACAddress.Text = s;
                }
                else
                {
                    //If MAC address doesn't exists disable the whole activation process.
                    txtMACAddress.Text = "XXXXXXXXXXXX";
                    btn_activate.Enabled = false;
                    btn_copy.Enabled = false;
                   
                    return;
                }

                // The result is a status message, and the branches below compare it by exact text,
                // so any change of wording in the license library changes which branch runs.
                l = licenseDtls.readLicFileMac(filePath, file_pwd, s);

                if (l == "Valid License.")
                {
                    pnlActivation.Visible = false;
                    // A valid license leaves demo mode and marks the settings as licensed before
                    // any later form reads them.
                    FMEAWindows.Properties.Settings.Default.DemoMode = false;
                    FMEAWindows.Properties.Settings.Default.Licensed = true;
                    // Cloud sessions take the customer name from the connection module; local
                    // sessions read it from the license file.
                    if (IscloudLogin)
                    {
                        lblLicensedTo.Text = "Licensed To : " + AccessModule.AccessDB.GlobalCustomerName;
                    }
                    else
                    {
                        lblLicensedTo.Text = "Licensed To : " + licenseDtls.GetLicenseeName(filePath);
                    }
                    DateTime expDate = licenseDtls.GetExpiryDate(filePath);

                    DialogResult RetVal = System.Windows.Forms.DialogResult.None;

                    // An expiry year of 2099 counts as never expiring and goes straight on.
                    // Otherwise, with 0 to 30 whole days left the reactivation dialog decides, and
                    // with more than 30 days the redirect proceeds. Example: expiry 12 days away
                    // gives ts.Days 12, so the dialog shows. If the date has passed, ts.Days is
                    // negative, RetVal stays None and the timer never starts.
                    if (expDate.Year != 2099)
                    {
                        DateTime CurrentDate = DateTime.Now;

                        // TimeSpan.Days truncates, so 30 days and 20 hours left counts as 30.
                        TimeSpan ts = expDate.Subtract(CurrentDate);

                        if (ts.Days <= 30 && ts.Days >= 0)
                        {
                            frm_Reactivate objReactivate1 = new frm_Reactivate();
                            RetVal = objReactivate1.ShowDialog();
                        }
                        if (ts.Days > 30)
                        {
                            RetVal = System.Windows.Forms.DialogResult.Yes;
                        }

                    }
                    else
                    {
                        RetVal = System.Windows.Forms.DialogResult.Yes;
                    }

                    if (RetVal == System.Windows.Forms.DialogResult.Yes)
                    {
                        // At the 300 ms interval set in the designer, seven ticks make a pause of
                        // about 2.1 seconds before login opens.
                        timerRedirect.Start();
                    }

                }
                else if (l.Equals("License Expired", StringComparison.Ordinal))
                {
                    if (l == "License Expired" || l == "License expired")
                    {
                        // For an expired license the reactivation dialog decides: Yes redirects
                        // after seven 100 ms ticks, about 0.7 seconds; any other result exits the
                        // application.
                        frm_Reactivate objReactivate = new frm_Reactivate();
                        DialogResult RetVal = objReactivate.ShowDialog();

                        if (RetVal == System.Windows.Forms.DialogResult.Yes)
                        {
                            timerRedirect.Interval = 100; timerRedirect.Start();
                        }
                        else
                        {
                            Application.Exit();
                        }
                    }
                }
                else if (l != "Error Reading License file!")
                {
                    // Any other status except the file read error is shown to the user and the
                    // application exits.
                    MessageBox.Show(l, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Application.Exit();
                }
                else if (l.Equals("Error Reading License file!"))
                {
                    // When the license file cannot be read, the activation panel stays visible and
                    // only the licensee label is hidden, so the user can still activate or
                    // continue in demo.
                    lblLicensedTo.Visible = false;
                }

            }

            else
            {
                // A missing registry folder is handled like a missing machine ID: the ID is masked
                // and activation is disabled.
                txtMACAddress.Text = "XXXXXXXXXXXX";
                btn_activate.Enabled = false;
                btn_copy.Enabled = false;
            }
        }
       
        /// <summary>
        /// Runs on each interval while the timer is on; stopping it at the seventh tick keeps the
        /// login form from being opened more than once. Display order is updated before login
        /// opens.
        /// </summary>
        private void timerRedirect_Tick(object sender, EventArgs e)
        {
            cnt++;

            if (cnt == 7)
            {
                timerRedirect.Stop();
                this.Hide();
                Class_DisplayOrderAdd objddo = new Class_DisplayOrderAdd();
                objddo.Change_DisplayOrder(IscloudLogin);
                frmLogin objfrmLogin = new frmLogin(IscloudLogin);
                if (IscloudLogin == true)
                {
                    // Cloud logins hide the credential checkbox on the login form.
                    objfrmLogin.cb_credential.Visible = false;
                }
                objfrmLogin.Show();
            }
        }

        #endregion

        /// <summary>
        /// Copies the displayed machine ID so it can be pasted elsewhere for activation.
        /// </summary>
        private void btn_copy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txtMACAddress.Text);
        }
        /// <summary>
        /// Holds the demo message from the registry helper after Continue Demo; static so other
        /// forms can read it.
        /// </summary>
        public static string remainingDays = string.Empty;
        private void btn_activate_Click(object sender, EventArgs e)
        {
            objActivation = this;
            frmKeyActivation objActivate = new frmKeyActivation();
            objActivate.ShowDialog();
        }

        /// <summary>
        /// Demo path: registry check first, then stored table dates against the clock, then the
        /// sample data date shift and login.
        /// </summary>
        private void btn_continuedemo_Click(object sender, EventArgs e)
        {
            string keyName = "FMEA Executive 6";

            int demoDays = 30;
            // The registry helper decides demo state from the product key name and a 30-day
            // period; it also sets the static flags and messages read just after.
            FMEAWindows.Properties.Settings.Default.DemoMode = regdtls.Read_RegistryEntries(keyName, demoDays, "-z3chrql");

            bool demoMode = FMEAWindows.Properties.Settings.Default.DemoMode;
            remainingDays = ReadRegisteryDLL.Read_Registry.str_DemoMSG;

            if (ReadRegisteryDLL.Read_Registry.RegistryEntry_Present == false)
            {
                MessageBox.Show("FMEA Executive is not installed properly. Please re-install. \nPlease ensure that you have administrative/install privileges before installing FMEA Executive.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }

            // A non-empty clock message from the registry helper forces demo mode and exits.
            if (ReadRegisteryDLL.Read_Registry.str_SystemClockMSG != String.Empty)
            {
                FMEAWindows.Properties.Settings.Default.DemoMode = true;
                MessageBox.Show("Please check your system Date and Time.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }


            // Runs only when the registry helper cleared demo mode. A missing table, count 0, is
            // created; otherwise a modified date later than now is treated as a clock problem, and
            // if not, the column is dropped and created again.
            if (FMEAWindows.Properties.Settings.Default.DemoMode == false)
            {
                // This local count is separate from the field that counts timer ticks.
                int cnt = con.checkTableExistance(); //check table exist or not

                con.CloseConnection();
                if (cnt == 0)
                {
                    OleDbCommand cmd = con.createTable();
                    cmd.ExecuteNonQuery();
                    con.CloseConnection();

                    FMEAWindows.Properties.Settings.Default.DemoMode = false;

                }
                else
                {
                    DateTime creationDate = con.getCreationDate();
                    DateTime modifiedDate = con.getModifiedDate();

                    if (modifiedDate > DateTime.Now)
                    {
                        FMEAWindows.Properties.Settings.Default.DemoMode = true;
                        MessageBox.Show("Please check your system Date and Time.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();

                    }
                    else
                    {
                        FMEAWindows.Properties.Settings.Default.DemoMode = false;

                        //Delete table and create new table
                        OleDbCommand cmd1 = con.deleteTableColumn();
                        cmd1.ExecuteNonQuery();
                        con.CloseConnection();

                        OleDbCommand cmd2 = con.createTableColumn();
                        cmd2.ExecuteNonQuery();
                        con.CloseConnection();
                    }

                }
            }

            // Continue Demo
           
            this.Hide();
            Class_DisplayOrderAdd objddo = new Class_DisplayOrderAdd();
            objddo.Change_DisplayOrder(IscloudLogin);

            // The shift runs only when the flag reads exactly "true"; local sessions write "false"
            // back afterwards, so there it runs once.
            string RunFlag = ini.IniReadValue("Run", "Flag");
            if (RunFlag == "true")//To change the dates in FMEAs created in the trial version copied from one system to another on upgrade
            {
                // Each stored date is moved so that its offset from this fixed reference date
                // becomes the same offset from today. Example: an action date 10 days after the
                // reference becomes today plus 10 days; one 3 days before it becomes today minus
                // 3.
                DateTime dtReferenceDate = new DateTime(2012, 09, 01);
                DateTime today = System.DateTime.Now;
                // Action and target dates equal to this value, compared as short date strings,
                // count as unset and are left alone.
                DateTime dtDefaultDate = new DateTime(1001, 1, 1);

                // Only these two FMEA IDs are shifted.
                string[] FMEAID = new string[] { "86", "87" };
                for (int i = 0; i < FMEAID.Length; i++)
                {
                    int nFMEAID = Convert.ToInt32(FMEAID[i].ToString());

                    OleDbDataReader rdrActionFMEA = con.readActionFMEA(nFMEAID);
                    while (rdrActionFMEA.Read())
                    {
                        int nActionID = Convert.ToInt32(rdrActionFMEA["ActionID"].ToString());
                        DateTime actionDt = Convert.ToDateTime(rdrActionFMEA["ActionDate"]);
                        DateTime targetDt = Convert.ToDateTime(rdrActionFMEA["TargetDate"]);

                        if (actionDt.ToShortDateString() != dtDefaultDate.ToShortDateString())
                        {
                            TimeSpan diff = actionDt.Subtract(dtReferenceDate);
                            int iDiff = diff.Days;
                            DateTime newactionDate;
                            newactionDate = today.AddDays(iDiff);

                            OleDbCommand objUpdateAction = con.updateActionDate(newactionDate.ToShortDateString(), nActionID);
                            objUpdateAction.ExecuteNonQuery();
                        }
                        if (targetDt.ToShortDateString() != dtDefaultDate.ToShortDateString())
                        {
                            TimeSpan diff = targetDt.Subtract(dtReferenceDate);
                            int iDiff = diff.Days;
                            DateTime newtargetDate;
                            newtargetDate = today.AddDays(iDiff);

                            OleDbCommand objUpdateTarget = con.updateTargetDate(newtargetDate.ToShortDateString(), nActionID);
                            objUpdateTarget.ExecuteNonQuery();
                        }

                    }

                    OleDbDataReader rdrAuditTrails = con.readAuditTrail(nFMEAID);
                    while (rdrAuditTrails.Read())
                    {

                        DateTime dtAudit = Convert.ToDateTime(rdrAuditTrails["AuditDate"]);
                        int iHour = dtAudit.Hour;
                        int iMinute = dtAudit.Minute;
                        int iSecond = dtAudit.Second;

                        TimeSpan diff = dtAudit.Subtract(dtReferenceDate);
                        int iDiff = diff.Days;
                        DateTime newactionDate;

                        newactionDate = today.AddDays(iDiff);
                        // Audit entries keep their original time of day and only the date part
                        // moves; the old timestamp identifies the row to update.
                        DateTime newAuditDate = new DateTime(newactionDate.Year, newactionDate.Month, newactionDate.Day, iHour, iMinute, iSecond);

                        OleDbCommand objUpdateAudit = con.updateAuditTrail(newAuditDate.ToString(), dtAudit);
                        objUpdateAudit.ExecuteNonQuery();
                    }
                    OleDbDataReader rdrHeaderDetails = con.readHeaderDetails(nFMEAID);
                    while (rdrHeaderDetails.Read())
                    {
                        // Header FMEA and key dates are shifted without the unset date check.
                        DateTime FMEAdate = Convert.ToDateTime(rdrHeaderDetails["FmeaDate"]);
                        DateTime KeyDate = Convert.ToDateTime(rdrHeaderDetails["KeyDate"]);

                        TimeSpan diff = FMEAdate.Subtract(dtReferenceDate);
                        TimeSpan diff2 = KeyDate.Subtract(dtReferenceDate);

                        int iDiff = diff.Days;
                        int iDiff2 = diff2.Days;
                        DateTime NewFMEADate;
                        DateTime NewKeyDate;

                        NewFMEADate = today.AddDays(iDiff);
                        NewKeyDate = today.AddDays(iDiff2);

                        OleDbCommand objUpdateAudit = con.updateFMEADates(nFMEAID, NewFMEADate.ToShortDateString(), NewKeyDate.ToShortDateString());
                        objUpdateAudit.ExecuteNonQuery();

                    }
                }
                con.CloseConnection();
                // Cloud sessions skip writing the logo path and resetting the flag.
                if (!IscloudLogin)
                {
                    ini.IniWriteValue("Info", "CompanyLogoPath", AppDomain.CurrentDomain.BaseDirectory + "Company Logo\\Logo_Only.GIF");
                    FMEAWindows.Properties.Settings.Default.CompanyLogo = AppDomain.CurrentDomain.BaseDirectory + "Company Logo\\Logo_Only.GIF";
                    ini.IniWriteValue("Run", "Flag", "false");
                }
            }

            // The login form opens with its user name and password fields already filled for demo
            // use.
            frmLogin objfrmLogin = new frmLogin(IscloudLogin);

            objfrmLogin.txtUserName.Text = "symphony";
            objfrmLogin.txtPassword.Text = "symphony";

            objfrmLogin.Show();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // exit the application
            Application.Exit();
        }

        /// <summary>
        /// Starts the same redirect as a valid license, with whatever interval the timer currently
        /// has.
        /// </summary>
        private void btn_Contunue_reactive_Click(object sender, EventArgs e)
        {
            timerRedirect.Start();
             
        }
    }
}

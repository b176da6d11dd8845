/*
 * Chooses one of three start-up paths from saved settings and ends by running an activation form.
 * The cloud path checks a date window taken from AccessDB's static members, and checks that an
 * activation database exists under the user path. The stand-alone and concurrent paths work out
 * where FMEAEx6.mdb lives, using the default App_Data folder, an FMEAEx6.ini file next to the
 * executable, or a file dialog. They store the full path in the INI file and the containing folder
 * in the FileUploadPath setting. The concurrent path first refuses a second running instance and
 * connects through frmNINInfo, then branches on the Database setting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AccessModule;
using System.Diagnostics;
using System.IO;
using Ini;
using SqlModule;
using System.Data.SqlClient;

namespace FMEAWindows
{
    /// <summary>
    /// Has no fields of its own, so all start-up state passes through Properties.Settings.Default,
    /// the INI file and static members of other classes.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The whole sequence sits in one try, so any exception that reaches Main, such as one
            // from a string operation below, ends in the catch and no further form is run.
            try
            {
                // IsCloud takes precedence: when it is true, LicenseMode is never read.
                bool IsCloud = Properties.Settings.Default.IsCloud;

                if (IsCloud == true)
                {
                    // The checks below read AccessDB's static members only after this constructor
                    // has run. The instance itself is not referenced again.
                    AccessDB objAccess = new AccessDB(IsCloud);
                    // A backslash is put in front of the file name, so GlobalUserPath is used as a
                    // folder path without a trailing separator.
                    string activationFilePath = AccessDB.GlobalUserPath + @"\FMEAEx6.mdb";

                    // Only StartDate and EndDate are cut to their date, and currentDate is
                    // compared as it is. For example, with EndDate at 17:00 on some day, the upper
                    // bound becomes midnight of that day. A currentDate of exactly that midnight
                    // passes, but 09:00 on the same day is already past the bound and the program
                    // ends without a message.
                    if (AccessDB.currentDate < (AccessDB.StartDate).Date || AccessDB.currentDate > (AccessDB.EndDate).Date)
                    {
                        // No message loop is running yet, so it is the return that ends Main and
                        // with it the process.
                        Application.Exit();
                        return;
                    }

                    // A missing activation database also ends the program silently, before
                    // frmActivation is created.
                    if (!File.Exists(activationFilePath))
                    {
                        Application.Exit();
                        return;
                    }

                    // Reached only when the date window and the activation file both check out.
                    // The message loop blocks here until the form closes.
                    Application.Run(new frmActivation(IsCloud));
                }
                else if (Properties.Settings.Default.LicenseMode == "StandAlone")
                {
                    AccessDB objAccess = new AccessDB();
                    Application.EnableVisualStyles();
                    // SetCompatibleTextRenderingDefault throws if a window has already been
                    // created, so both calls stay ahead of every message box and dialog in this
                    // path.
                    Application.SetCompatibleTextRenderingDefault(false);

                    #region StandAlone
                    // The base directory is used with no separator added, so the path relies on
                    // BaseDirectory ending with one. Whether this INI file exists on disk decides
                    // between first-run setup and reading the stored database path.
                    IniFile objIniFile = new IniFile(AppDomain.CurrentDomain.BaseDirectory + @"FMEAEx6.ini");
                    if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"FMEAEx6.ini"))
                    {
                        // The first write goes to the INI file that was just found missing. On
                        // later starts, once the file exists, the else branch reads dbPath instead
                        // of repeating this setup.
                        objIniFile.IniWriteValue("Run", "Flag", "true");
                        // The default database location is App_Data under the base directory. The
                        // user is asked to pick a file only if it is missing there.
                        FileInfo mdbDefaultPath = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb");
                        if (!mdbDefaultPath.Exists)
                        {
                            System.Windows.Forms.MessageBox.Show("Please locate the FMEA database [FMEAEx6.mdb] file.",
                                       "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Asterisk);
                            // No filter is set, so any file can be picked. The name check below is
                            // what restricts the choice.
                            OpenFileDialog dlg = new OpenFileDialog();
                            dlg.Multiselect = false;
                            // If the dialog is cancelled, Exit is called and Main returns, so
                            // Application.Run below is not reached.
                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                FileInfo fileInfo = new FileInfo(dlg.FileName);
                                // If the chosen path does not exist, the message is shown and Main
                                // returns with no form run.
                                if (!fileInfo.Exists)
                                {
                                    System.Windows.Forms.MessageBox.Show("Please verify the path for FMEA mdb.",
                                       "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                                // The comparison is exact and case-sensitive, so fmeaex6.mdb or a
                                // renamed copy is rejected and Main returns.
                                if (fileInfo.Name == "FMEAEx6.mdb")
                                {
                                    // The full file path is stored under both FileUploadPath and
                                    // dbPath in the INI file before the setting is cut down to its
                                    // folder.
                                    Properties.Settings.Default.FileUploadPath = dlg.FileName;
                                    objIniFile.IniWriteValue("Info", "FileUploadPath", Properties.Settings.Default.FileUploadPath);
                                    objIniFile.IniWriteValue("Info", "dbPath", Properties.Settings.Default.FileUploadPath);
                                    // Removing from the first occurrence of the file name leaves
                                    // the folder with its trailing separator, so
                                    // C:\Data\FMEAEx6.mdb becomes C:\Data\. The setting then holds
                                    // a folder while the INI keys hold the full file path.
                                    Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("Please select FMEAEx6.mdb",
                                      "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                      System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            else
                            {
                                Application.Exit();
                                return;
                            }
                        }
                        else
                        {
                            // The default file exists, so its full path goes to both INI keys and
                            // the setting is trimmed the same way, down to the base directory plus
                            // App_Data\.
                            objIniFile.IniWriteValue("Info", "FileUploadPath", AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb");
                            Properties.Settings.Default.FileUploadPath = AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb";
                            objIniFile.IniWriteValue("Info", "dbPath", Properties.Settings.Default.FileUploadPath);
                            Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                        }

                    }
                    else
                    {
                        // The INI file already exists. An empty dbPath, or a dbPath naming a
                        // missing file, leads to the prompt and dialog. A valid dbPath skips
                        // straight to reading FileUploadPath further down.
                        if (string.IsNullOrEmpty(objIniFile.IniReadValue("Info", "dbPath")))
                        {
                            System.Windows.Forms.MessageBox.Show("FMEA Database file could not be located in\"" + AppDomain.CurrentDomain.BaseDirectory + "AppData\".Either the database file is missing or the path is invalid.\nLocate FMEA database file to continue using the Software.",
                                   "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                   System.Windows.Forms.MessageBoxIcon.Asterisk);

                            OpenFileDialog dlg = new OpenFileDialog();
                            dlg.Multiselect = false;
                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                FileInfo fileInfo = new FileInfo(dlg.FileName);
                                if (!fileInfo.Exists)
                                {
                                    System.Windows.Forms.MessageBox.Show("Please verify the path for FMEA mdb.",
                                       "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                                if (fileInfo.Name == "FMEAEx6.mdb")
                                {
                                    Properties.Settings.Default.FileUploadPath = dlg.FileName;
                                    objIniFile.IniWriteValue("Info", "FileUploadPath", Properties.Settings.Default.FileUploadPath);
                                    objIniFile.IniWriteValue("Info", "dbPath", Properties.Settings.Default.FileUploadPath);
                                    Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("Please select FMEAEx6.mdb",
                                      "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                      System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            else
                            {
                                Application.Exit();
                                return;
                            }
                        }
                        else if (!File.Exists(objIniFile.IniReadValue("Info", "dbPath")))
                        {
                            // Reached when dbPath is set but no longer points at an existing file.
                            // The handling is the same as for an empty value.
                            System.Windows.Forms.MessageBox.Show("FMEA Database file could not be located in\"" + AppDomain.CurrentDomain.BaseDirectory + "AppData\".Either the database file is missing or the path is invalid.\nLocate FMEA database file to continue using the Software.",
                                  "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                  System.Windows.Forms.MessageBoxIcon.Asterisk);

                            OpenFileDialog dlg = new OpenFileDialog();
                            dlg.Multiselect = false;
                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                FileInfo fileInfo = new FileInfo(dlg.FileName);
                                if (!fileInfo.Exists)
                                {
                                    System.Windows.Forms.MessageBox.Show("Please verify the path for FMEA mdb.",
                                       "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                       System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                                if (fileInfo.Name == "FMEAEx6.mdb")
                                {
                                    Properties.Settings.Default.FileUploadPath = dlg.FileName;
                                    objIniFile.IniWriteValue("Info", "FileUploadPath", Properties.Settings.Default.FileUploadPath);
                                    objIniFile.IniWriteValue("Info", "dbPath", Properties.Settings.Default.FileUploadPath);
                                    Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("Please select FMEAEx6.mdb",
                                      "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                      System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            else
                            {
                                Application.Exit();
                                return;
                            }

                        }
                        // Reached after either repair branch above, or directly when dbPath was
                        // valid. The setting is taken from the FileUploadPath key, not from
                        // dbPath, so if the two keys differ the setting follows FileUploadPath.
                        Properties.Settings.Default.FileUploadPath = objIniFile.IniReadValue("Info", "FileUploadPath");
                        // If the FileUploadPath value does not contain FMEAEx6.mdb, for example
                        // because the key is empty, IndexOf returns -1. Remove then throws
                        // ArgumentOutOfRangeException, which ends in the outer catch.
                        Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                    }

                    // IsCloud is false here, and frmActivation runs whichever way the database
                    // path was resolved.
                    Application.Run(new frmActivation(IsCloud));
                    #endregion
                }
                else
                {
                    // Any LicenseMode other than StandAlone takes this concurrent path. Processes
                    // are counted by name, and this process is one of them, so a count above one
                    // means another copy with the same name is running.
                    string progname = Process.GetCurrentProcess().ProcessName;
                    string appName = Path.GetFileNameWithoutExtension(progname);
                    Process[] p = Process.GetProcessesByName(appName);
                    // When another copy is found, the message is shown and Main returns before
                    // visual styles are set or the INI file is touched.
                    if (p.Length > 1)
                    {
                        System.Windows.Forms.MessageBox.Show("FMEA Executive is already running.",
                                 "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                 System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    #region Concurrent
                    IniFile objIniFile = new IniFile(AppDomain.CurrentDomain.BaseDirectory + @"FMEAEx6.ini");

                    // The INI file's presence picks the route. If it exists, the connection is
                    // attempted without showing frmNINInfo; otherwise frmNINInfo is shown in its
                    // own Application.Run.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"//FMEAEx6.ini"))
                    {
                        frmNINInfo objNinInfo = new frmNINInfo();
                        
                        // The click handler is called directly with a null sender and null
                        // arguments, on a form that is never shown. Only connectionComplete is
                        // then used to learn whether the connection succeeded.
                        objNinInfo.btnConnect_Click(null, null);
                        if (objNinInfo.connectionComplete == true)
                        {
                            // timer1 is static, so it is enabled on the class rather than through
                            // objNinInfo.
                            frmNINInfo.timer1.Enabled = true;

                            // A Database value other than AccessDB or SqlDB matches neither
                            // branch, so no form is run and Main returns.
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // The stored path is used only if it is non-empty and the file
                                // still exists. Otherwise the default folder and then the dialog
                                // are tried.
                                if (!objIniFile.IniReadValue("Info", "FileUploadPath").Equals(string.Empty) && File.Exists(objIniFile.IniReadValue("Info", "FileUploadPath")))
                                {
                                    // Unlike the stand-alone path, the stored FileUploadPath is
                                    // the source here, and dbPath is rewritten from it before the
                                    // setting is trimmed to its folder.
                                    Properties.Settings.Default.FileUploadPath = objIniFile.IniReadValue("Info", "FileUploadPath");
                                    objIniFile.IniWriteValue("Info", "dbPath", Properties.Settings.Default.FileUploadPath);
                                    Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                                }
                                else
                                {
                                    // Same default-then-dialog sequence as the stand-alone path.
                                    // On success both INI keys hold the full path and the setting
                                    // holds its folder.
                                    FileInfo mdbDefaultPath = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb");
                                    if (!mdbDefaultPath.Exists)
                                    {
                                        System.Windows.Forms.MessageBox.Show("Please locate the FMEA database [FMEAEx6.mdb] file.",
                                                            "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        OpenFileDialog dlg = new OpenFileDialog();
                                        dlg.Multiselect = false;
                                        if (dlg.ShowDialog() == DialogResult.OK)
                                        {
                                            FileInfo fileInfo = new FileInfo(dlg.FileName);
                                            if (!fileInfo.Exists)
                                            {
                                                System.Windows.Forms.MessageBox.Show("Please verify the path for FMEA mdb.",
                                                   "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                                   System.Windows.Forms.MessageBoxIcon.Error);
                                                return;
                                            }
                                            if (fileInfo.Name == "FMEAEx6.mdb")
                                            {
                                                Properties.Settings.Default.FileUploadPath = dlg.FileName;
                                                objIniFile.IniWriteValue("Info", "FileUploadPath", Properties.Settings.Default.FileUploadPath);
                                                objIniFile.IniWriteValue("Info", "dbPath", Properties.Settings.Default.FileUploadPath);

                                                Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                                            }
                                            else
                                            {
                                                System.Windows.Forms.MessageBox.Show("Please select FMEAEx6.mdb",
                                                  "FMEA Exceutive", System.Windows.Forms.MessageBoxButtons.OK,
                                                  System.Windows.Forms.MessageBoxIcon.Error);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            Application.Exit();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        objIniFile.IniWriteValue("Info", "FileUploadPath", AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb");
                                        Properties.Settings.Default.FileUploadPath = AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb";
                                        objIniFile.IniWriteValue("Info", "dbPath", Properties.Settings.Default.FileUploadPath);
                                        Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                                    }
                                }
                                // Reached only when the Access path is settled, since every
                                // failure above has already returned.
                                Application.Run(new frmActivationConcurrent(IsCloud));
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlDBModule objSql = new SqlDBModule();
                                // The company-logo table is checked first and created when the
                                // check returns zero or less, before any server-details prompt.
                                int IsExist = objSql.chk_tblCompanyLogo_Isexists();
                                if (IsExist <= 0)
                                {
                                    int resultVal = objSql.create_tblCompanyLogo();
                                }

                                // The server-details form appears only when both datasource and
                                // catalog are empty. If either one is set, control goes straight
                                // to the activation form.
                                if (objIniFile.IniReadValue("serverdetails", "datasource").Equals(string.Empty) && objIniFile.IniReadValue("serverdetails", "catalog").Equals(string.Empty))
                                {
                                    frmServerDetails frm = new frmServerDetails();
                                    // The dialog is shown modally with no message loop running
                                    // yet. Only an OK result leads to the activation form; any
                                    // other result ends without one.
                                    if (frm.ShowDialog() == DialogResult.OK)
                                    {
                                        Application.Run(new frmActivationConcurrent(IsCloud));
                                    }
                                    else
                                        Application.Exit();
                                }
                                else
                                    Application.Run(new frmActivationConcurrent(IsCloud));
                            }
                        }
                        else
                        {
                            // The direct connection attempt did not complete, so Main ends without
                            // running a form or showing a message of its own.
                            Application.Exit();
                        }
                    }
                    else
                    {
                        // With no INI file, frmNINInfo runs as the main form and this call blocks
                        // until it closes. The instance is not kept in a local, so the outcome is
                        // read afterwards through the static frmNINInfoObject_static reference.
                        Application.Run(new frmNINInfo());
                        if (frmNINInfo.frmNINInfoObject_static.connectionComplete == true)
                        {
                            // Set only after the first message loop has ended. Its effect depends
                            // on the activation form's loop that follows.
                            frmNINInfo.timer1.Enabled = true;

                            if (Properties.Settings.Default.Database == "AccessDB")
                            {                               
                                // This branch does not consult the INI file for a stored path. It
                                // goes straight to the default App_Data file and then to the
                                // dialog.
                                FileInfo mdbDefaultPath = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb");
                                if (!mdbDefaultPath.Exists)
                                {
                                    System.Windows.Forms.MessageBox.Show("Please locate the FMEA database [FMEAEx6.mdb] file.",
                                                        "FMEA Exceeutive", System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    OpenFileDialog dlg = new OpenFileDialog();
                                    dlg.Multiselect = false;
                                    if (dlg.ShowDialog() == DialogResult.OK)
                                    {
                                        FileInfo fileInfo = new FileInfo(dlg.FileName);
                                        if (!fileInfo.Exists)
                                        {
                                            System.Windows.Forms.MessageBox.Show("Please verify the path for FMEAEx6 mdb.",
                                               "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                               System.Windows.Forms.MessageBoxIcon.Error);
                                            return;
                                        }
                                        if (fileInfo.Name == "FMEAEx6.mdb")
                                        {
                                            Properties.Settings.Default.FileUploadPath = dlg.FileName;
                                            objIniFile.IniWriteValue("Info", "FileUploadPath", Properties.Settings.Default.FileUploadPath);
                                            objIniFile.IniWriteValue("Info", "dbPath", Properties.Settings.Default.FileUploadPath);

                                            Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                                        }
                                        else
                                        {
                                            System.Windows.Forms.MessageBox.Show("Please select FMEAEx6.mdb",
                                              "FMEA Executive", System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        Application.Exit();
                                        return;
                                    }
                                }
                                else
                                {
                                    // Only the FileUploadPath key is written in this case, unlike
                                    // the matching default-path branches above, which also write
                                    // dbPath.
                                    objIniFile.IniWriteValue("Info", "FileUploadPath", AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb");
                                    Properties.Settings.Default.FileUploadPath = AppDomain.CurrentDomain.BaseDirectory + @"App_Data\FMEAEx6.mdb";
                                    Properties.Settings.Default.FileUploadPath = Properties.Settings.Default.FileUploadPath.Remove(Properties.Settings.Default.FileUploadPath.IndexOf("FMEAEx6.mdb"));
                                }
                                Application.Run(new frmActivationConcurrent(IsCloud));
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                // Here datasource, catalog and userid must all be empty for the
                                // server-details form to appear. No company-logo table check is
                                // made on this route.
                                if (objIniFile.IniReadValue("serverdetails", "datasource").Equals(string.Empty) && objIniFile.IniReadValue("serverdetails", "catalog").Equals(string.Empty) && objIniFile.IniReadValue("serverdetails", "userid").Equals(string.Empty))
                                {
                                    frmServerDetails frm = new frmServerDetails();
                                    if (frm.ShowDialog() == DialogResult.OK)
                                    {
                                        Application.Run(new frmActivationConcurrent(IsCloud));
                                    }
                                    else
                                        Application.Exit();
                                }
                                else
                                    Application.Run(new frmActivationConcurrent(IsCloud));
                            }
                        }
                        else
                        {
                            // connectionComplete was false after frmNINInfo closed, so no
                            // activation form is run.
                            Application.Exit();
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception that reaches Main is shown with its full ToString text, including
                // the stack trace, and Main then ends.
                MessageBox.Show("Error........." + ex.ToString());
            }
        }
    }
}

/*
 * Holds process-wide licence settings and one message receiver in static members, and answers
 * licence questions by reading a licence file and a data file in the application's base directory.
 * Remote callers reach it through FMEA_RemotableObject, which reads the static settings directly
 * and creates short-lived Cache instances for the file-based properties. Text set on MessageString
 * goes straight to whatever IObserver was last passed to Attach, so Attach has to run before any
 * message is set. Nothing is kept between calls: every licence, expiry or user-list read opens its
 * file again.
 */
using System;
using System.Data.OleDb;
using License;
namespace FMEA_RemotableObjects
{
    /// <summary>
    /// Receiver for text set through Cache.MessageString; only one can be attached at a time.
    /// </summary>
    public interface IObserver
    {
        void Notify(string text);
    }
    
    public class Cache
    {
        private static Cache myInstance = null;
        static private string productNo = "";
        static private string noLicencedUser = "" ;
        static private string portNo ="" ;
        static private int concurrentUsers = 0;
        static private string licenseName = "";

        /// <summary>
        /// Shared by every Cache instance, because it is static; each call to Attach overwrites it,
        /// so a second Attach replaces the first receiver.
        /// </summary>
        public static IObserver Observer = null;
             
        public Cache()
        {           

        }

        public static void Attach(IObserver observer)
        {

            Observer = observer;
        }
        
        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance afterwards.
        /// The constructor is still public, and other code creates its own instances, which behave
        /// the same because all state here is static.
        /// </summary>
        public static Cache GetInstance()
        {
            if (myInstance == null)
            {
                myInstance = new Cache();
            }
            return myInstance;
        }

        /// <summary>
        /// This property is write-only: setting it passes the text to the attached observer at once
        /// and stores nothing.
        /// </summary>
        public string MessageString
        {
            set { Observer.Notify(value); }
        }
        public static string ProductNo
        {
            get { return productNo; }
            set { productNo = value; }
        }
         public static string NoLicencedUser
         {
             get { return noLicencedUser; }
             set { noLicencedUser = value; }
         }

         public static string PortNo
         {
             get { return portNo; }
             set { portNo = value; }
         }

         public static int ConcurrentUsers
         {
             get { return concurrentUsers; }
             set { concurrentUsers = value; }
         }

         public static string LicenseName
         {
             get { return licenseName; }
             set { licenseName = value; }
         }
        
    

        /// <summary>
        /// Returns "YES" when the licence is expired and "NO" when both the machine-checked read
        /// and the expiry verification report "Valid License.". It returns "Invalid License" for
        /// any other read result, including when the registry folder check fails and the read is
        /// skipped. It returns an empty string when the licence file is missing.
        /// </summary>
        public string LicenseExpired
        {

            get
            {
                string licenseOk = "";
                if (System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMEAEx6.lic")))
                {
                    string licenseFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMEAEx6.lic");
                    LicenseDtls lcd = new LicenseDtls();
                    

                    string ret = "";
                    string mc = "";
                    System.Collections.ArrayList pname = new System.Collections.ArrayList();
                    // Only the first entry of this list is used, as the product id passed to
                    // readLicFileMac.
                    pname = lcd.getProductIdVersion("FMEAExecutive Concurrent");

                    if (lcd.Check_Registry_Folder())
                    {
                        // If the registry keys are not found, an empty machine id is passed to the
                        // file read.
                        if (lcd.Find_Keys_In_Registry())
                        {
                            mc = lcd.chk_valid_Macid();
                        }
                        else
                        {
                            mc = "";
                        }
                        ret = lcd.readLicFileMac(licenseFile, pname[0].ToString(), mc);

                        // Both spellings of the expiry message count as expired.
                        if (ret == "License Expired" || ret == "License expired")
                            return "YES";
                    }


                    if (licenseOk == "")
                    {
                        if (ret == "Valid License.")
                        {

                            // A licence that passes the machine check is still reported as expired
                            // unless the separate expiry verification also returns "Valid
                            // License.".
                            if (lcd.LicenseFileExpiryVerification(licenseFile) != "Valid License.")
                                return "YES";
                            else
                                return "NO";                            

                        }
                        else
                        {
                            licenseOk = "Invalid License";

                        }
                    }

                }
                else
                {
                    licenseOk = "";
                }
                return licenseOk;

            }

        }

        /// <summary>
        /// Day of month of the licence file's expiry date as text with no leading zero, for example
        /// "7". It is empty when the file is missing. Month and year follow the same pattern, so
        /// reading a whole date opens the file three times.
        /// </summary>
        public string ExpiryDay
        {
            get
            {
                string day = "";
                if (System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMEAEx6.lic")))
                {
                    string licenseFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMEAEx6.lic");
                    LicenseDtls lcd = new LicenseDtls();
                    day = lcd.GetExpiryDate(licenseFile).Day.ToString();
                }
                else
                {
                    day = "";
                }

                return day;
            }

        }

        /// <summary>
        /// Month number from 1 to 12 as text, with the same missing-file rule as ExpiryDay.
        /// </summary>
        public string ExpiryMonth
        {

            get
            {
                string month = "";
                if (System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMEAEx6.lic")))
                {
                    string licenseFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMEAEx6.lic");
                    LicenseDtls lcd = new LicenseDtls();
                    month = lcd.GetExpiryDate(licenseFile).Month.ToString();
                }
                else
                {
                    month = "";
                }
                return month;
            }

        }

        public string ExpiryYear
        {

            get
            {
                string year = "";
                if (System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMEAEx6.lic")))
                {
                    string licenseFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMEAEx6.lic");
                    LicenseDtls lcd = new LicenseDtls();
                    year = lcd.GetExpiryDate(licenseFile).Year.ToString();
                }
                else
                {
                    year = "";
                }
                return year;
            }

        }

        /// <summary>
        /// Builds a list of loginUser:userName pairs, each ending in a comma, from every row of
        /// tblData in the database file next to the application. For example, two rows give
        /// "a:Ann,b:Bob,". Any exception is caught and discarded, so the result is empty when there
        /// are no rows or the file is missing. Pairs added before an error are still returned.
        /// </summary>
        public string User_List
        {
            get
            {
                string list = string.Empty;
                OleDbConnection myAccessConn = new OleDbConnection("Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.dat");

                try 
                {
                    if (myAccessConn.State == System.Data.ConnectionState.Closed)
                    {
                        myAccessConn.Open();
                    }
                    if (myAccessConn.State == System.Data.ConnectionState.Open)
                    {
                        OleDbCommand myAccessCommand = new OleDbCommand("SELECT * FROM tblData", myAccessConn);
                        OleDbDataReader myAccessReader = myAccessCommand.ExecuteReader();

                        while (myAccessReader.Read())
                        {
                            list = list + Convert.ToString(myAccessReader["fldLoginUser"]) + ":" + Convert.ToString(myAccessReader["fldFMEA_Login_User_Name"]) + ",";
                        }
                    }
                    
                }
                catch (System.Exception) { }
                finally
                {
                    // Runs on both the success and the error path, so the connection is always
                    // closed before the list is returned.
                    myAccessConn.Close();                    
                }
                return list;
            }
        }

    }
}

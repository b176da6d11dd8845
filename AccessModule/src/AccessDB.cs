/*
 * Provides login checks and all data access for FMEA records over a Jet OLE DB connection held in
 * con. The constructor taking a cloud flag runs GetUserName, which looks up the Windows user in
 * System.dat and calls getCustomerId to fill the static customer, product, subscription-date and
 * path fields. It then creates the workspace folder and opens con on the database chosen by
 * getDBPath, which depends on those statics in cloud mode. Most later methods open con if it is
 * closed and leave it open, then return a reader, an adapter or an unexecuted command for the
 * caller to run.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using ADODB;
using Ini;

namespace AccessModule
{
    public partial class AccessDB
    {
        /// <summary>
        /// Shared connection used by every query method; GetUserName, getCustomerId and
        /// GetUserNameForCustomer each replace it with a System.dat connection, so the constructor
        /// builds the final one last.
        /// </summary>
        OleDbConnection con;
        /// <summary>
        /// Holds the last reader returned by any reader method; each call overwrites it.
        /// </summary>
        OleDbDataReader readDtls;
        /// <summary>
        /// Holds the adapter last returned by readFmeaAttach.
        /// </summary>
        OleDbDataAdapter dareadDtls;
        /// <summary>
        /// Chooses where getDBPath looks: false reads the ini setting, true uses GlobalUserPath.
        /// </summary>
        public bool IsCloud = false;
        /// <summary>
        /// Static fields are shared by every instance; getCustomerId and GetUserName fill them
        /// during login.
        /// </summary>
        public static string GlobalUserName;
        public static string GlobalUserPath;
        public static string GlobalCustomerName;
        public int GlobalUserID;
        public int GlobalProductId;
        public static string GlobalProductName;
        public static DateTime StartDate;
        public static DateTime EndDate;

        /// <summary>
        /// Today's date without time, set during GetUserName for the subscription check.
        /// </summary>
        public static DateTime currentDate;

        /// <summary>
        /// Folder built by getPathforPCCFiles from the customer, user and product names.
        /// </summary>
        public static string myWorkspacePath;

        /// <summary>
        /// IsCloud is still false here, so getDBPath reads the ini path or falls back to
        /// App_Data\FMEAEx6.mdb under the application folder.
        /// </summary>
        public AccessDB()
        {           
            con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + getDBPath(IsCloud) + ";User ID=" + UserID + ";Password=" + Password + ";");
        }

        /// <summary>
        /// The order matters: GetUserName sets GlobalUserPath and the name statics, which
        /// getPathforPCCFiles and the cloud branch of getDBPath read before con is rebuilt.
        /// </summary>
        public AccessDB(bool IsCloudLogin)
        {
            IsCloud = IsCloudLogin;
            GetUserName();
            getPathforPCCFiles();            
            con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + getDBPath(IsCloud) + ";User ID=" + UserID + ";Password=" + Password + ";");
        }

        public void getPathforPCCFiles()
        {         
            string UserDirPath = @"F:\" + GlobalCustomerName;          
            string UserFolderName = GlobalUserName;
            string CoreTeamFolder = GlobalProductName;

            myWorkspacePath = UserDirPath + @"\" + UserFolderName + @"\" + CoreTeamFolder;

            // CreateDirectory also creates any missing parent folders, so only the full path needs
            // checking.
            if (!System.IO.Directory.Exists(myWorkspacePath))
            {
                System.IO.Directory.CreateDirectory(myWorkspacePath);
            }
        }

        /// <summary>
        /// Takes the account name after the backslash of the Windows identity, finds it in tblUsers
        /// and validates the subscription that getCustomerId loads for that user.
        /// </summary>
        public void GetUserName()
        {
            int UserID;
            string user = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            string[] names = user.Split('\\');
            GlobalUserName = names[1];

            // Points con at the fixed System.dat database; calling Close on the new connection
            // does nothing before Open.
            con = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0; Data Source= C:\\Program Files (x86)\\Brightfield\\Firmware\\System.dat");
            con.Close();
            con.Open();            
                            
            if (con.State == System.Data.ConnectionState.Open)
            {                
                if (GlobalUserName != null)
                {
                    OleDbCommand test = new OleDbCommand("SELECT * from tblUsers where UserName=@UserName ", con);
                    test.Parameters.Add("@UserName", OleDbType.VarChar).Value = GlobalUserName;
                    OleDbDataReader dr1 = test.ExecuteReader();                    
                    if (dr1.HasRows)
                    {
                        while (dr1.Read())
                        {
                            // getCustomerId runs once per matching user row and overwrites the
                            // customer, product, date and path statics each time.
                            UserID = System.Convert.ToInt32(dr1["UserID"]);
                            int CustID = System.Convert.ToInt32(getCustomerId(UserID));
                            currentDate = System.DateTime.Now.Date;
                            
                            // getCustomerId filters on product 4, so GlobalProductId is 4 only
                            // when a row for that product was found; otherwise it keeps its
                            // earlier value, 0 at first.
                            if (GlobalProductId != 4)
                            {
                                MessageBox.Show("You do not have an active Subscription to 'FMEA Executive'. \n To subscribe, please contact Symphony Tech.", "Login", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            else
                            {
                                // Checking if subscription is active or not
                                if (currentDate < StartDate.Date || currentDate > EndDate.Date)
                                {
                                    MessageBox.Show("Your subscription is not active. Please contact Syraren.\n\n" +
                                                    "Following are the details of subscription:\n\nStart Date: " + StartDate.ToShortDateString() + "\n" +
                                                    "End Date: " + EndDate.ToShortDateString(),
                                            "Login ProMSA", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return;
                                }

                                // Set only after the product and date checks pass; both failure
                                // paths return first.
                                GlobalUserID = System.Convert.ToInt32(UserID);

                                string DB_FilePath = GlobalUserPath + "\\FMEAEx6.mdb";

                                // A missing database file only shows a message; the login is not
                                // stopped, and the constructor goes on to build con.
                                if (!System.IO.File.Exists(DB_FilePath))
                                {
                                    MessageBox.Show("The database path does not exist.", "Login",
                                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                        }

                    }
                    else
                    {
                        MessageBox.Show("User does not exists.", "Login",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ProductName for the given ID, not a user name; the text ID is bound to an
        /// integer parameter, and with several rows the last one wins, or empty string if none.
        /// </summary>
        public string GetUserNameForCustomer(string ProductID)
        {
            // Replaces the shared con; a reader already open on the previous connection object
            // keeps that object.
            con = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0; Data Source= C:\\Program Files (x86)\\Brightfield\\Firmware\\System.dat");
            if (con.State == System.Data.ConnectionState.Open) con.Close();
            con.Open();
            string ProductName = "";
            OleDbCommand test1 = new OleDbCommand("SELECT ProductName from tblProducts where ProductID=@ProductID ", con);
            test1.Parameters.Add("@ProductID", OleDbType.Integer).Value = ProductID;
            OleDbDataReader dr1 = test1.ExecuteReader();                   
            if (dr1.HasRows)
            {                
                while (dr1.Read())
                {
                    ProductName = dr1["ProductName"].ToString();
                }
            }
            dr1.Close();
            dr1.Dispose();
            return ProductName;
        }

        /// <summary>
        /// Joins users, customers and product links for this user and product 4, fills the static
        /// customer fields from each row read, and returns the last CustomerId, or 0 when no row
        /// matches.
        /// </summary>
        public int getCustomerId(Int32 UserID)
        {
            con = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0; Data Source= C:\\Program Files (x86)\\Brightfield\\Firmware\\System.dat");
            if (con.State == System.Data.ConnectionState.Open) con.Close();
            con.Open();
            int CustomerId = 0;
            OleDbCommand OledbCmd1 = new OleDbCommand("SELECT tblUsers.CustomerId, tblCustomers.CustomerName,tblProductCustomer.ProductId, " +
                                               "tblProductCustomer.StartDate, tblProductCustomer.EndDate, tblProductCustomer.path "+
                                                "FROM (tblUsers INNER JOIN tblCustomers ON tblUsers.CustomerId = tblCustomers.CustomerId) " +
                                                "INNER JOIN tblProductCustomer ON tblCustomers.CustomerId = tblProductCustomer.CustomerId "+
                                                "WHERE tblUsers.UserID = " + UserID + " AND tblProductCustomer.ProductId = " + System.Convert.ToInt32(4), con);

            OleDbDataReader dr1 = OledbCmd1.ExecuteReader();

            if (dr1 != null)
            {
                while (dr1.Read())
                {
                    GlobalCustomerName = dr1["CustomerName"].ToString();
                    CustomerId = System.Convert.ToInt32(dr1["CustomerId"]);
                    GlobalProductId = System.Convert.ToInt32(dr1["ProductId"]);                   
                    // Calls GetUserNameForCustomer while dr1 is open; that call swaps con, but dr1
                    // keeps reading from the connection object created above.
                    GlobalProductName = GetUserNameForCustomer(System.Convert.ToInt32(GlobalProductId).ToString());
                    StartDate = Convert.ToDateTime(dr1["StartDate"]);
                    EndDate = Convert.ToDateTime(dr1["EndDate"]);
                    // This path later becomes the folder holding FMEAEx6.mdb in cloud mode, via
                    // getDBPath.
                    GlobalUserPath = dr1["Path"].ToString();
                }
            }
            dr1.Close();
            dr1.Dispose();
            return CustomerId;
        }

        /// <summary>
        /// Static, so it can run before any instance has a connection; in cloud mode the path is
        /// always GlobalUserPath plus \FMEAEx6.mdb, e.g. X:\data gives X:\data\FMEAEx6.mdb.
        /// </summary>
        public static string getDBPath(bool Iscloud)
        {
            string DB_FilePath = "";

            if (!Iscloud)
            {
                DB_FilePath = ini.IniReadValue("Info", "dbPath");

                // An empty ini value falls back to the copy under App_Data in the application's
                // base folder.
                if (DB_FilePath == "")
                    DB_FilePath = System.AppDomain.CurrentDomain.BaseDirectory + "App_Data\\FMEAEx6.mdb";
            }
            else if (Iscloud)
            {
                // DB_FilePath is still empty on this branch, so this test always passes.
                if (DB_FilePath == "")
                    DB_FilePath = GlobalUserPath + "\\FMEAEx6.mdb";
            }

            return DB_FilePath;
        }

        /// <summary>
        /// Same result as getDBPath, but as an instance method.
        /// </summary>
        public string readDBPath(bool Iscloud)
        {
            string DB_FilePath = "";

            if (!Iscloud)
            {
                DB_FilePath = ini.IniReadValue("Info", "dbPath");

                if (DB_FilePath == "")
                    DB_FilePath = System.AppDomain.CurrentDomain.BaseDirectory + "App_Data\\FMEAEx6.mdb";
            }
            else if (Iscloud)
            {
                if (DB_FilePath == "")
                    DB_FilePath = GlobalUserPath + "\\FMEAEx6.mdb";
            }

            return DB_FilePath;
        }

        /// <summary>
        /// Returns the CREATE TABLE command without running it; the caller executes it on the open
        /// con.
        /// </summary>
        public OleDbCommand createTable()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("CREATE TABLE tblDocumentation(ID integer)", con);
            return cmd;
        }

        /// <summary>
        /// Returns the number of schema rows for tblDocumentation: 1 if it exists, 0 if not.
        /// </summary>
        public int checkTableExistance()
        {
            //schemaSpecifiers - Name of the table is at index 2
            string[] schemaSpecifiers = new string[3];
            // The Tables restriction order is catalog, schema, table name, table type, so only the
            // name is filtered.
            schemaSpecifiers[2] = "tblDocumentation";
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            //get "Tables" schema, which is a list of all tables
            DataTable schema = con.GetSchema("Tables", schemaSpecifiers);
            //if our table is there then the "Tables" schema  
            //will return a populated row                   
            return schema.Rows.Count;
        }

        /// <summary>
        /// Opens a separate ADODB connection with UserID and Password, points the catalog cat at it
        /// and reads tblDocumentation's creation time; the table must exist or the lookup throws.
        /// </summary>
        public DateTime getCreationDate()
        {            
            ADODB.Connection adodb = new ADODB.ConnectionClass();
            adodb.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + getDBPath(IsCloud), UserID, Password, 0); 
            ((ADOX._Catalog)cat).ActiveConnection = adodb;
            DateTime dt = Convert.ToDateTime(((ADOX._Table)((ADOX._Catalog)cat).Tables["tblDocumentation"]).DateCreated);
            adodb.Close();
            return dt;
        }

        /// <summary>
        /// Same steps as getCreationDate, but reads the table's DateModified.
        /// </summary>
        public DateTime getModifiedDate()
        {
            ADODB.Connection adodb = new ADODB.ConnectionClass();
            adodb.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + getDBPath(IsCloud), UserID, Password, 0); 
            ((ADOX._Catalog)cat).ActiveConnection = adodb;
            DateTime dt = Convert.ToDateTime(((ADOX._Table)((ADOX._Catalog)cat).Tables["tblDocumentation"]).DateModified);
            adodb.Close();
            return dt;
        }

        /// <summary>
        /// Returns, unexecuted, a command that drops column ID from tblDocumentation.
        /// </summary>
        public OleDbCommand deleteTableColumn()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("ALTER TABLE tblDocumentation DROP COLUMN ID", con);
            return cmd;
        }

        /// <summary>
        /// Returns, unexecuted, a command that adds integer column ID to tblDocumentation.
        /// </summary>
        public OleDbCommand createTableColumn()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("ALTER TABLE tblDocumentation ADD ID integer", con);
            return cmd;
        }

        #region FMEA Login / Change Password
        /// <summary>
        /// Reads login, password, display name, ID and privilege for every row of tblUserMaster;
        /// the caller reads and closes the reader.
        /// </summary>
        public OleDbDataReader readUserDetails()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT Login, Password1, DisplayName, UserID, Priviledge FROM tblUserMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns a reader over the Password1 values for rows whose DisplayName matches.
        /// </summary>
        public OleDbDataReader getPassword(string DisplayName)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT Password1 FROM tblUserMaster WHERE DisplayName = @DisplayName", con);
            cmd.Parameters.Add("@DisplayName", OleDbType.VarChar).Value = DisplayName;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// OLE DB binds parameters by position, so they are added in placeholder order: password
        /// first, then display name.
        /// </summary>
        public OleDbCommand updatePassword(string DisplayName, string NewPassword)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("UPDATE tblUserMaster SET Password1 = @Password1 WHERE DisplayName = @DisplayName", con);            
            cmd.Parameters.Add("@Password1", OleDbType.VarChar).Value = NewPassword;
            cmd.Parameters.Add("@DisplayName", OleDbType.VarChar).Value = DisplayName;
            return cmd;
        }
        #endregion
        
        #region FMEA Header Details
        /// <summary>
        /// Reads every released header row from tblFMEAMaster.
        /// </summary>
        public OleDbDataReader readHeaderDetails()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Released'", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the header row with this FmeaID whatever its status.
        /// </summary>
        public OleDbDataReader readHeaderDetails(int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaID = " + fmeaid, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads this FmeaID only if its status is Not Released, so a released record yields no
        /// rows.
        /// </summary>
        public OleDbDataReader readHeaderDetailsNR(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Not Released' AND FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads released headers of one stored type code, such as D or P as written by the insert
        /// methods.
        /// </summary>
        public OleDbDataReader readD_PHeaderDetails(string FmeaType)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaType = @FmeaType AND FmeaStatus = 'Released'", con);
            cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = FmeaType;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Matches type, Not Released status and ID all at once; any mismatch gives an empty
        /// reader.
        /// </summary>
        public OleDbDataReader readD_PHeaderDetailsNR(string FmeaType, int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaType = @FmeaType AND FmeaStatus = 'Not Released' AND FmeaID = " + FmeaID, con);
            cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = FmeaType;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Released counterpart of readD_PHeaderDetailsNR.
        /// </summary>
        public OleDbDataReader readD_PHeaderDetailsR(string FmeaType, int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaType = @FmeaType AND FmeaStatus = 'Released' AND FmeaID = " + FmeaID, con);
            cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = FmeaType;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds the INSERT command for a header without executing it; insertHeadersDetails runs
        /// the same insert inside a transaction.
        /// </summary>
        public OleDbCommand insertHeaderDetails(string FmeaNo, string FmeaDesc, string FmeaType, string SysName, DateTime FmeaDt, DateTime KeyDt, string DesignResp, string PrepBy, string MYP, string FmeaStatus)
        {
                if (con.State == System.Data.ConnectionState.Closed)
                    con.Open();
                OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFMEAMaster(FmeaNo, FmeaDescription, FmeaType, SystemName, FmeaDate, KeyDate, DesignResponsibility, PreparedBy, ModelYearProgram, FmeaStatus) VALUES(@FmeaNo, @FmeaDescription, @FmeaType, @SystemName, @FmeaDate, @KeyDate, @DesignResponsibility, @PreparedBy, @ModelYearProgram, @FmeaStatus)", con);
                
                cmd.Parameters.Add("@FmeaNo",OleDbType.VarChar).Value = FmeaNo;
                cmd.Parameters.Add("@FmeaDescription", OleDbType.VarChar).Value = FmeaDesc;
                // Maps the display names to stored codes: Design FMEA becomes D and Process FMEA
                // becomes P; any other value adds no type parameter.
                if (FmeaType == "Design FMEA")
                    cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = "D";
                else if(FmeaType == "Process FMEA")
                    cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = "P";
                cmd.Parameters.Add("@SystemName", OleDbType.VarChar).Value = SysName;
                // Dates are bound as OleDbType.Date here, unlike the update methods, which take
                // dates as text.
                cmd.Parameters.Add("@FmeaDate", OleDbType.Date).Value = FmeaDt;
                cmd.Parameters.Add("@KeyDate", OleDbType.Date).Value = KeyDt;
                cmd.Parameters.Add("@DesignResponsibility", OleDbType.VarChar).Value = DesignResp;
                cmd.Parameters.Add("@PreparedBy", OleDbType.VarChar).Value = PrepBy;
                cmd.Parameters.Add("@ModelYearProgram", OleDbType.VarChar).Value = MYP;
                cmd.Parameters.Add("@FmeaStatus", OleDbType.VarChar).Value = FmeaStatus;

                return cmd;
        }

        /// <summary>
        /// Runs the header insert in a transaction on con and reports errors in message boxes
        /// instead of throwing, so the caller cannot tell from a return value whether it succeeded.
        /// </summary>
        public void insertHeadersDetails(string FmeaNo, string FmeaDesc, string FmeaType, string SysName, DateTime FmeaDt, DateTime KeyDt, string DesignResp, string PrepBy, string MYP, string FmeaStatus)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                    con.Open();
             OleDbTransaction OleTrans1 = con.BeginTransaction();
            try
            {                
                OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFMEAMaster(FmeaNo, FmeaDescription, FmeaType, SystemName, FmeaDate, KeyDate, DesignResponsibility, PreparedBy, ModelYearProgram, FmeaStatus) VALUES(@FmeaNo, @FmeaDescription, @FmeaType, @SystemName, @FmeaDate, @KeyDate, @DesignResponsibility, @PreparedBy, @ModelYearProgram, @FmeaStatus)", con);
                // The command must be enrolled in the open transaction before it can execute on a
                // connection that has one.
                cmd.Transaction = OleTrans1;

                cmd.Parameters.Add("@FmeaNo", OleDbType.VarChar).Value = FmeaNo;
                cmd.Parameters.Add("@FmeaDescription", OleDbType.VarChar).Value = FmeaDesc;
                if (FmeaType == "Design FMEA")
                    cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = "D";
                else if (FmeaType == "Process FMEA")
                    cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = "P";
                cmd.Parameters.Add("@SystemName", OleDbType.VarChar).Value = SysName;
                cmd.Parameters.Add("@FmeaDate", OleDbType.Date).Value = FmeaDt;
                cmd.Parameters.Add("@KeyDate", OleDbType.Date).Value = KeyDt;
                cmd.Parameters.Add("@DesignResponsibility", OleDbType.VarChar).Value = DesignResp;
                cmd.Parameters.Add("@PreparedBy", OleDbType.VarChar).Value = PrepBy;
                cmd.Parameters.Add("@ModelYearProgram", OleDbType.VarChar).Value = MYP;
                cmd.Parameters.Add("@FmeaStatus", OleDbType.VarChar).Value = FmeaStatus;

                cmd.ExecuteNonQuery(); 
                OleTrans1.Commit();                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception : " + ex.Message);
                // A rollback failure is shown as its type and message and then swallowed.
                try
                {
                    OleTrans1.Rollback();
                }
                catch (Exception exRollback)
                {                    
                    MessageBox.Show("Rollback Exception Type: " + exRollback.GetType());
                    MessageBox.Show("Message:" + exRollback.Message);
                }
            }                               
        }
        
        /// <summary>
        /// Returns the largest existing FmeaID, or 0 when the table is empty; e.g. IDs 3 and 7 give
        /// 7.
        /// </summary>
        public int readNewFmeaID()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            #region Count tblFMEAMaster table
            OleDbCommand cmd = new OleDbCommand("select count(*) from tblFMEAMaster", con);
            OleDbDataReader dr1 = cmd.ExecuteReader();
            int total_rec = 0;
            int fmeaid = 0;
            if (dr1.Read())
            {
                total_rec = dr1.GetInt32(0);
            }
            #endregion

            // Skipping MAX on an empty table avoids converting its NULL result.
            if (total_rec > 0)
            {
                #region Reading max fmeaid from tblFMEAMaster
                OleDbCommand cmd1 = new OleDbCommand("SELECT MAX(FmeaID) AS CurrFmeaID FROM tblFMEAMaster", con);
                fmeaid = Convert.ToInt32(cmd1.ExecuteScalar());
                #endregion
            }
            return fmeaid;
        }

        /// <summary>
        /// Returns, unexecuted, a DELETE of the header row with this ID; DELETE * is Jet's accepted
        /// form.
        /// </summary>
        public OleDbCommand deleteFMEA(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblFMEAMaster WHERE FmeaID = "+ FmeaID, con);                    
            return cmd;
        }

        /// <summary>
        /// Searches released headers in the column named by searchIn; searchstr is bound unchanged,
        /// so any LIKE wildcards must already be in it.
        /// </summary>
        public OleDbDataReader searchFMEA(string searchIn, string searchstr)
        {            
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // The column name cannot be a parameter, so getMasterColumnName checks it against the
            // table's real columns before it is placed in the SQL.
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Released' AND " + getMasterColumnName(searchIn) + " LIKE @searchstr", con);
            cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Same search as searchFMEA, limited to one Not Released FmeaID.
        /// </summary>
        public OleDbDataReader searchFMEANR(int FmeaID, string searchIn, string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Not Released' AND FmeaID = " + FmeaID + " AND " + getMasterColumnName(searchIn) + " LIKE @searchstr", con);
            cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Matches searchIn case-insensitively against tblFMEAMaster's columns and returns the real
        /// name in brackets, or throws ArgumentException; it uses con as opened by the calling
        /// search method.
        /// </summary>
        private string getMasterColumnName(string searchIn)
        {
            // Whitespace is trimmed before brackets, so " [fmeano] " becomes fmeano and returns
            // [FmeaNo], while "[ FmeaNo ]" keeps inner spaces and matches nothing; null becomes
            // empty and always throws.
            string requested = (searchIn ?? "").Trim().Trim('[', ']');
            //schemaSpecifiers - Name of the table is at index 2
            string[] schemaSpecifiers = new string[4];
            // Columns restrictions are catalog, schema, table, column; only the table at index 2
            // is set, so every column is returned.
            schemaSpecifiers[2] = "tblFMEAMaster";
            DataTable columns = con.GetSchema("Columns", schemaSpecifiers);
            foreach (DataRow row in columns.Rows)
            {
                string name = row["COLUMN_NAME"].ToString();
                if (string.Equals(name, requested, StringComparison.OrdinalIgnoreCase))
                    return "[" + name + "]";
            }
            throw new ArgumentException("Unknown search column: " + searchIn, "searchIn");
        }

        /// <summary>
        /// Returns only FmeaIDs whose value for the given tag matches; the caller then fetches
        /// headers with searchRFMEA_CustomFields or searchNRFMEA_CustomFields.
        /// </summary>
        public OleDbDataReader searchFMEA_CustomFields(int TagID, string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT FmeaID FROM tblFMEATagValues WHERE TagID = " + TagID + " AND TagValue LIKE @searchstr", con);
            cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Fetches the header for an ID found by the tag search, only if it is released.
        /// </summary>
        public OleDbDataReader searchRFMEA_CustomFields(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Released' AND FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Fetches the header for an ID found by the tag search, only if it is Not Released.
        /// </summary>
        public OleDbDataReader searchNRFMEA_CustomFields(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Not Released' AND FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion

        #region FMEA Edit Priviledges
        /// <summary>
        /// Reads the EditPriviledge values stored for this FMEA.
        /// </summary>
        public OleDbDataReader selectEditPriviledgeDetails (int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT EditPriviledge FROM tblFMEAEditPriviledges WHERE FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns, unexecuted, an insert of one privilege row; parameters are added in column
        /// order for positional binding.
        /// </summary>
        public OleDbCommand insertEditPriviledgeDetails(int FmeaID, int EditPriviledge)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFMEAEditPriviledges(FmeaID, EditPriviledge) VALUES(@FmeaID, @EditPriviledge)", con);
            cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
            cmd.Parameters.Add("@EditPriviledge", OleDbType.Integer).Value = EditPriviledge;
            return cmd;
        }

        /// <summary>
        /// Returns, unexecuted, an update of every privilege row for this FmeaID.
        /// </summary>
        public OleDbCommand updateEditPriviledge(int FmeaID, int EditPriviledge)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("UPDATE tblFMEAEditPriviledges SET EditPriviledge = " + EditPriviledge + " WHERE FmeaID = " + FmeaID, con);
            return cmd;
        }
        #endregion 
        
        #region FMEA Details
        /// <summary>
        /// Reads the tblFMEACoreTeam rows for this user, which give the FMEAs they belong to.
        /// </summary>
        public OleDbDataReader selectFMEAsForUser(int UserID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEACoreTeam WHERE UserID = " + UserID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the header row for this ID, with no status filter.
        /// </summary>
        public OleDbDataReader readSelectedFMEADetails(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads headers of one stored type code, released or not.
        /// </summary>
        public OleDbDataReader readDFMEADetails(string fmeatype)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaType = @FmeaType", con);
            cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = fmeatype;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns, unexecuted, an update of every header field; unlike the insert, FmeaType is
        /// stored as given with no mapping of display names to D or P.
        /// </summary>
        public OleDbCommand updateHeaderDetails(int FmeaID, string FmeaNo, string FmeaDesc, string FmeaType, string SysName, string FmeaDt, string KeyDt, string DesignResp, string PrepBy, string MYP, string FmeaStatus)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("UPDATE tblFMEAMaster SET FmeaNo = @FmeaNo, FmeaDescription = @FmeaDescription, FmeaType = @FmeaType, SystemName = @SystemName, FmeaDate = @FmeaDate, KeyDate = @KeyDate, DesignResponsibility = @DesignResponsibility, PreparedBy = @PreparedBy, ModelYearProgram = @ModelYearProgram, FmeaStatus = @FmeaStatus WHERE FmeaID = " + FmeaID, con);
            cmd.Parameters.Add("@FmeaNo", OleDbType.VarChar).Value = FmeaNo;
            cmd.Parameters.Add("@FmeaDescription", OleDbType.VarChar).Value = FmeaDesc;
            cmd.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = FmeaType;
            cmd.Parameters.Add("@SystemName", OleDbType.VarChar).Value = SysName;
            // Dates arrive as text and are bound as VarChar, so they must be in a form the
            // database can convert to its date columns.
            cmd.Parameters.Add("@FmeaDate", OleDbType.VarChar).Value = FmeaDt;
            cmd.Parameters.Add("@KeyDate", OleDbType.VarChar).Value = KeyDt;
            cmd.Parameters.Add("@DesignResponsibility", OleDbType.VarChar).Value = DesignResp;
            cmd.Parameters.Add("@PreparedBy", OleDbType.VarChar).Value = PrepBy;
            cmd.Parameters.Add("@ModelYearProgram", OleDbType.VarChar).Value = MYP;
            cmd.Parameters.Add("@FmeaStatus", OleDbType.VarChar).Value = FmeaStatus;
            return cmd;
        }

        /// <summary>
        /// Returns, unexecuted, an update of only the two dates, also bound as text.
        /// </summary>
        public OleDbCommand updateFMEADates(int FmeaID, string FmeaDt, string KeyDt)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("UPDATE tblFMEAMaster SET FmeaDate = @FmeaDate, KeyDate = @KeyDate WHERE FmeaID = " + FmeaID, con);
            cmd.Parameters.Add("@FmeaDate", OleDbType.VarChar).Value = FmeaDt;
            cmd.Parameters.Add("@KeyDate", OleDbType.VarChar).Value = KeyDt;
            return cmd;
        }
        #endregion 
        
        #region FMEA Attachments
        /// <summary>
        /// Returns a forward-only reader over the FMEA's attachment rows.
        /// </summary>
        public OleDbDataReader readFmeaAttachDR(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAAttachments WHERE FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns an adapter over the same query, for callers that fill a DataTable instead of
        /// reading rows one by one.
        /// </summary>
        public OleDbDataAdapter readFmeaAttach(int FmeaID)
        {
           if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAAttachments WHERE FmeaID = " + FmeaID, con);
            dareadDtls = new OleDbDataAdapter(cmd);
            return dareadDtls;
        }

        /// <summary>
        /// Returns, unexecuted, an insert of one attachment row with its display position.
        /// </summary>
        public OleDbCommand insertFmeaAttach(int FmeaID, string FileName, string Narration, int DispOrd)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFMEAAttachments(FmeaID, FileName, Narration, DisplayOrder) VALUES(@FmeaID, @FileName, @Narration, @DisplayOrder)", con);
            cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
            cmd.Parameters.Add("@FileName", OleDbType.VarChar).Value = FileName;
            cmd.Parameters.Add("@Narration", OleDbType.VarChar).Value = Narration;
            cmd.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
            return cmd;
        }

        /// <summary>
        /// Returns, unexecuted, a delete of rows matching both the FMEA and this file name.
        /// </summary>
        public OleDbCommand deleteFmeaAttach(int FmeaID, string FileName)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblFMEAAttachments WHERE FmeaID = " + FmeaID + " AND FileName = @FileName", con);
            cmd.Parameters.Add("@FileName", OleDbType.VarChar).Value = FileName;
            return cmd;
        }
        #endregion 
        
        #region FMEA Items Details
        /// <summary>
        /// COUNT gives 0, not NULL, when the FMEA has no items, so the conversion is always valid.
        /// </summary>
        public int readCountItem(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID, con);
            int count = Convert.ToInt32(cmd.ExecuteScalar());            
            return count;
        }

        /// <summary>
        /// Counts causes for a failure mode; 0 when none exist.
        /// </summary>
        public int readCountCause(int FailureModeID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(CauseID) FROM tblFailureModeCause WHERE FailureModeID = " + FailureModeID, con);
            int count = Convert.ToInt32(cmd.ExecuteScalar());
            return count;
        }

        /// <summary>
        /// Items come back in DisplayOrder so the caller can show them in stored order.
        /// </summary>
        public OleDbDataReader readItemDetails(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID + " ORDER BY DisplayOrder", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the whole item row for this ItemID; the caller reads FmeaID from it.
        /// </summary>
        public OleDbDataReader readFMEAID(int itemid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAItemMaster WHERE ItemID = " + itemid, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Counts functions under an item; 0 when none exist.
        /// </summary>
        public int readCountFunc(int ItemID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(FunctionID) FROM tblItemFunctionMaster WHERE ItemID = " + ItemID, con);
            int count = Convert.ToInt32(cmd.ExecuteScalar());
            return count;
        }

        /// <summary>
        /// Returns the highest ItemID, or -1 when tblFMEAItemMaster is empty; e.g. IDs 1 to 5 give
        /// 5.
        /// </summary>
        public int getMaxItemID()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(ItemID) FROM tblFMEAItemMaster", con);
            int maxRec = 0;            
            // MAX over no rows returns DBNull, which Convert.ToInt32 would turn into 0, so it is
            // tested first; on the other branch the query runs a second time.
            if (cmd.ExecuteScalar() == DBNull.Value)
                maxRec = -1;
            else
                maxRec = Convert.ToInt32(cmd.ExecuteScalar());
            return maxRec;
        }
        #endregion

    }
}

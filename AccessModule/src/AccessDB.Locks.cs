/*
 * Builds and runs queries against an Access database over the shared connection con, covering tool
 * lock rows in tblLock, SMTP settings, FMEA core-team counts and master name lists. Each method
 * first opens con if it is closed. Insert and delete methods return commands that have not been
 * run, so the caller must execute them. Reader methods store their reader in the shared field
 * readDtls, which CloseConnection closes along with dareadDtls before closing con. Each reader
 * call overwrites readDtls, so only the latest reader is closed there.
 */
using System;
using System.Data;
using System.Data.OleDb;
using ADOX;
using ADODB;
using System.Windows.Forms;

namespace AccessModule
{
  public partial class AccessDB  //This class connect to access database
    {
        /// <summary>
        /// Builds a command that adds one lock row recording which user holds a tool of a given
        /// type. The date and time arrive as text and are stored as VarChar.
        /// </summary>
        public OleDbCommand InsertLockentry(int toolid, int typeid, int userid, string tooldatetime, string username)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("INSERT INTO tblLock(ToolID,ToolType,ToolUserID,ToolDateTime,ToolUserName) " +
                "VALUES(@ToolID,@ToolType,@ToolUserID,@ToolDateTime,@ToolUserName)", con);
            // OleDb binds parameters by position, not by name, so these Add calls must stay in the
            // same order as the VALUES list.
            cmd.Parameters.Add("@ToolID", OleDbType.Integer).Value = toolid;
            cmd.Parameters.Add("@ToolType", OleDbType.Integer).Value = typeid;
            cmd.Parameters.Add("@ToolUserID", OleDbType.Integer).Value = userid;
            cmd.Parameters.Add("@ToolDateTime", OleDbType.VarChar).Value = tooldatetime;
            cmd.Parameters.Add("@ToolUserName", OleDbType.VarChar).Value = username;
            return cmd;
        }
        /// <summary>
        /// Builds a command that removes every lock row held by one user, matching both the name
        /// and the id.
        /// </summary>
        public OleDbCommand deletemasterlock(int userid, string username)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblLock WHERE ToolUserName = @ToolUserName" + " AND ToolUserID = " + userid, con);
            // A null username becomes an empty string, so it matches only rows whose name is
            // empty, not rows with no name.
            cmd.Parameters.Add("@ToolUserName", OleDbType.VarChar).Value = username ?? string.Empty;
            return cmd;
        }
        /// <summary>
        /// Builds a command that removes the lock on one tool of one type, whoever holds it. For
        /// example, typeid 2 and toolid 15 give the filter ToolType = 2 AND ToolID = 15.
        /// </summary>
        public OleDbCommand deletelock(int toolid, int typeid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblLock WHERE ToolType = " + typeid + " AND ToolID = " + toolid, con);
            return cmd;
        }
        /// <summary>
        /// Builds a command that clears the whole lock table.
        /// </summary>
        public OleDbCommand deletealllock()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblLock", con);
            return cmd;
        }
        public OleDbDataReader read_SMTPDtls()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("Select * from tblEmailSMTPDetails", con);
            // The reader stays open on con until CloseConnection or the caller closes it.
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public OleDbCommand InsertSMTPDetails(string hostname, int portnumber, string username, string password, string frommail, string displayname,bool ssl)  //This method uses to insert smtp details
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            // The parameters below follow the column order in this statement, because OleDb binds
            // them by position.
            OleDbCommand cmd = new OleDbCommand
                ("INSERT INTO tblEmailSMTPDetails(fldHost, fldPort, fldUserName, fldPassword,fldFromMail,fldDisplayName,fldSSL) VALUES(@fldHost, @fldPort, @fldUserName, @fldPassword,@fldFromMail,@fldDisplayName,@fldSSL)", con);
            cmd.Parameters.Add("@fldHost", OleDbType.VarChar).Value = hostname;
            cmd.Parameters.Add("@fldPort", OleDbType.Integer).Value = portnumber;
            cmd.Parameters.Add("@fldUserName", OleDbType.VarChar).Value = username;
            cmd.Parameters.Add("@fldPassword", OleDbType.VarChar).Value = password;
            cmd.Parameters.Add("@fldFromMail", OleDbType.VarChar).Value = frommail;
            cmd.Parameters.Add("@fldDisplayName", OleDbType.VarChar).Value = displayname;
            cmd.Parameters.Add("@fldSSL", OleDbType.Boolean).Value = ssl;
            return cmd;
        }
        /// <summary>
        /// Builds a command that removes all SMTP rows. Running it before InsertSMTPDetails leaves
        /// a single settings row.
        /// </summary>
        public OleDbCommand deletesmtpdtls()   //This method is used to Delete SMTP details
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblEmailSMTPDetails", con);
            return cmd;
        }
        public int getFMEAUser(int userid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(FMEAID) FROM tblFMEACoreTeam WHERE UserID = " + userid, con);
            // COUNT always returns one row, so the result is 0 when the user is on no core team.
            int loghistory = Convert.ToInt32(cmd.ExecuteScalar());
            return loghistory;
        }
        public int getFMEAUserPart(int fmeaid, int userid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            // Returns 1 or more when the user belongs to that FMEA's core team, and 0 otherwise.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(UserID) FROM tblFMEACoreTeam WHERE FMEAID = " + fmeaid + " AND UserID = " + userid, con);
            int loghistory = Convert.ToInt32(cmd.ExecuteScalar());
            return loghistory;
        }
        public OleDbDataReader ReturnAllName_CP()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("Select CPNumber from tblCPMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public OleDbDataReader ReturnAllName_PFC()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("Select PFCName from tblPFCMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public OleDbDataReader ReturnAllName_Pdiagram()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("Select PDiagramName from tblPDiagramMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// This method and the next two run the same query on tblFEBMaster. Only the type value
        /// passed in changes the rows returned.
        /// </summary>
        public OleDbDataReader ReturnAllName_ETA(int type)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("Select Name from tblFEBMaster where Type = " + type, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public OleDbDataReader ReturnAllName_FTA(int type)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("Select Name from tblFEBMaster where Type = " + type, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public OleDbDataReader ReturnAllName_Bdiagram(int type)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("Select Name from tblFEBMaster where Type = " + type, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// The null checks cover the case where no reader has been opened yet. The connection is
        /// returned after it is closed.
        /// </summary>
        public OleDbConnection CloseConnection()
        {
            if (readDtls != null)
            {
                readDtls.Close();
            }
            if (dareadDtls != null)
            {
                dareadDtls.Dispose();
            }
            con.Close();
            return con;
        }
        /// <summary>
        /// The settings file path is built from the application's base directory. The field is
        /// static, so every instance shares it.
        /// </summary>
        static Ini.IniFile ini = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "\\FMEAEx6.ini");
        /// <summary>
        /// The ADOX catalog is created once when the class loads and is shared by every instance.
        /// </summary>
        public static ADOX.Catalog cat = new ADOX.CatalogClass();
        private static string UserID = "";
        private static string Password = "";
    }
}

/*
 * Builds the SQL Server queries for several areas: P-diagram names, tblFEBMaster diagrams and
 * their FMEA links, FMEA-to-FMEA linkages, session notes, tool locks, SMTP settings, core team
 * counts and logos. Every method opens the shared connection con only when it is closed. Scalar
 * queries run at once and return their value. Reader methods store their reader in readDtls and
 * return it. Insert, update and delete methods return an unexecuted SqlCommand. The caller
 * executes the command or drains the reader and then calls CloseConnection, which closes readDtls
 * and con, as frmUpdateFMEADetails does after each call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ADOX;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SqlModule
{
    public partial class SqlDBModule
    {
        public SqlDataReader Search_PdiagName(string searchfor)
        {

            // Only the Closed state triggers Open. An open connection is reused, so calls between
            // two CloseConnection calls share it.
            if (con.State == ConnectionState.Closed) con.Open();
            // The search text is bound unchanged. The caller supplies any % or _ wildcards, and
            // with none LIKE matches only the exact name.
            SqlCommand cmd = new SqlCommand("Select PDiagramName from tblPDiagramMaster where PDiagramName LIKE @PDiagramName", con);
            cmd.Parameters.Add("@PDiagramName", SqlDbType.NVarChar).Value = searchfor;
            // Kept in readDtls so CloseConnection can close it. A later reader method replaces it.
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        // get user pfd count
        public int getPdiagUser(int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT COUNT(PID) FROM tblPDiagramMaster WHERE UserID = " + userid + "", con);
            // COUNT always yields one row, so a user with no diagrams gives 0.
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }

        public SqlCommand deletePdiagramLinkage(int pdrecordid, int fmid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes only the link matching both PDRecordID and FMID. The command is not run
            // here.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblPDLinkage WHERE PDRecordID = " + pdrecordid  + " AND FMID = " + fmid, con);
            return deletecmd;
        }

        public SqlCommand InsertDFMEALinkage(int fmeaid, int causeid, int fmid, int pfmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Each row records a CauseID and FMID under FMEAID and under PFMEAID. The readers,
            // counts and deletes below mostly select rows by PFMEAID.
            SqlCommand InsertCmd = new SqlCommand("INSERT INTO tblDFMEALinkage(FMEAID, CauseID, FMID,PFMEAID) VALUES(@FMEAID, @CauseID, @FMID,@PFMEAID)", con);
            InsertCmd.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            InsertCmd.Parameters.Add("@CauseID", SqlDbType.Int).Value = causeid;
            InsertCmd.Parameters.Add("@FMID", SqlDbType.Int).Value = fmid;
            InsertCmd.Parameters.Add("@PFMEAID", SqlDbType.Int).Value = pfmeaid;
            return InsertCmd;
        }

        public SqlDataReader Read_DFMEALinkage(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // The argument is matched against PFMEAID, not FMEAID.
            SqlCommand cmd = new SqlCommand("Select * from tblDFMEALinkage where PFMEAID = " + fmeaid, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public int getFMEAID(string fmeades)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT FmeaID FROM tblFMEAMaster WHERE FmeaDescription = @FmeaDescription", con);
            cmd.Parameters.Add("@FmeaDescription", SqlDbType.NVarChar).Value = fmeades;
            // ExecuteScalar gives null when no description matches, and Convert.ToInt32(null) is
            // 0, so 0 means not found. When several FMEAs share a description, the first row
            // returned wins.
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }
        public int getCauseStatus(int fmid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // A result above 0 means the FMID has at least one linkage row under this PFMEAID.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(FMID) FROM tblDFMEALinkage WHERE FMID = " + fmid + " AND PFMEAID = " + fmeaid, con);
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }
        public int getCauseIDLinkage(int fmid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns the FMEAID column of the first matching linkage row, or 0 when there is
            // none.
            SqlCommand cmd = new SqlCommand("SELECT FMEAID FROM tblDFMEALinkage WHERE FMID = " + fmid + " AND PFMEAID = " + fmeaid, con);
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }
        public SqlDataReader Search_DFMEAName(string searchfor, string fmeatype)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("Select FmeaDescription from tblFMEAMaster where FmeaDescription LIKE @FmeaDescription AND FmeaType = @FmeaType", con);
            // SqlClient binds parameters by name, so the add order need not follow their order in
            // the text.
            cmd.Parameters.Add("@FmeaType", SqlDbType.NVarChar).Value = fmeatype;
            cmd.Parameters.Add("@FmeaDescription", SqlDbType.NVarChar).Value = searchfor;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public string getDFMEAName(int dfmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT FmeaDescription FROM tblFMEAMaster WHERE FmeaID = " + dfmeaid, con);

            // Convert.ToString(null) is an empty string, so an unknown id returns "".
            string retvalue = System.Convert.ToString(cmd.ExecuteScalar());
            return retvalue;
        }


        // get fmea number
        public string getFMEANumber(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT FmeaNo FROM tblFMEAMaster WHERE FmeaID = " + fmeaid, con);

            // An unknown id gives "" rather than null.
            string retvalue = System.Convert.ToString(cmd.ExecuteScalar());
            return retvalue;
        }
        public int getDfmeaId(string dfmeaname)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // The lookup is by exact description. The result is 0 when none matches, and the first
            // row wins on duplicates.
            SqlCommand cmd = new SqlCommand("SELECT FmeaID FROM tblFMEAMaster WHERE FmeaDescription = @FmeaDescription", con);
            cmd.Parameters.Add("@FmeaDescription", SqlDbType.NVarChar).Value = dfmeaname;
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }
        public SqlDataReader Read_AllDFMEAName(string fmeatype)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // fmeatype is compared exactly with the stored FmeaType.
            SqlCommand cmd = new SqlCommand("Select FmeaDescription from tblFMEAMaster WHERE FmeaType = @FmeaType", con);
            cmd.Parameters.Add("@FmeaType", SqlDbType.NVarChar).Value = fmeatype;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlCommand deleteDFMEALinkages(int fmid, int dfmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes every link of this FMID under one PFMEAID, whatever the cause.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblDFMEALinkage WHERE FMID = " + fmid + " AND PFMEAID = " + dfmeaid, con);
            return deletecmd;
        }

        // Delete Failure Mode Linkage with Design FMEA
        public SqlCommand deleteDFMEALinkage(int causeid, int fmid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes the links of one CauseID and FMID under every PFMEAID.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblDFMEALinkage WHERE CauseID = " + causeid + " AND FMID = " + fmid, con);
            return deletecmd;
        }


        public SqlCommand InsertMasterDataFEBDiagram(int type, string name, string data, int creator, int priviledge, int userid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // FEBID is left out of the column list, so this row's id is not chosen by the caller.
            SqlCommand InsertCmd = new SqlCommand("INSERT INTO tblFEBMaster(Type, Name, Data, Creater,Priviledge,UserID) VALUES(@Type, @Name, @Data, @Creater,@Priviledge,@UserID)", con);
            InsertCmd.Parameters.Add("@Type", SqlDbType.Int).Value = type;
            InsertCmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = name;
            InsertCmd.Parameters.Add("@Data", SqlDbType.NVarChar).Value = data;
            InsertCmd.Parameters.Add("@Creater", SqlDbType.Int).Value = creator;
            InsertCmd.Parameters.Add("@Priviledge", SqlDbType.Int).Value = priviledge;
            InsertCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userid;
            return InsertCmd;
        }
        public SqlCommand InsertMasterDataFEBDiagram_Update(int febid, int type, string name, string data, int creator, int priviledge, int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Writes the caller's FEBID together with the same fields as
            // InsertMasterDataFEBDiagram.
            SqlCommand InsertCmd = new SqlCommand("INSERT INTO tblFEBMaster(FEBID,Type, Name, Data, Creater,Priviledge,UserID) VALUES(@FEBID,@Type, @Name, @Data, @Creater,@Priviledge,@UserID)", con);
            InsertCmd.Parameters.Add("@FEBID", SqlDbType.Int).Value = febid;
            InsertCmd.Parameters.Add("@Type", SqlDbType.Int).Value = type;
            InsertCmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = name;
            InsertCmd.Parameters.Add("@Data", SqlDbType.NVarChar).Value = data;
            InsertCmd.Parameters.Add("@Creater", SqlDbType.Int).Value = creator;
            InsertCmd.Parameters.Add("@Priviledge", SqlDbType.Int).Value = priviledge;
            InsertCmd.Parameters.Add("@UserID", SqlDbType.Int).Value = userid;
            return InsertCmd;
        }
        //Searching for Particular FEB Diagram
        public SqlDataReader Read_FEBData(string febname, int type)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // A diagram is found by its Name together with its Type, so diagrams of different
            // types may share a name.
            SqlCommand cmd = new SqlCommand("Select * from tblFEBMaster where Name = @Name AND Type = " + type + "", con);
            cmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = febname;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        //Searching for Particular FEB Diagram
        public SqlDataReader Read_FEBContent(int febid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Reads the full row, including Data, by id.
            SqlCommand cmd = new SqlCommand("Select * from tblFEBMaster where FEBID = " + febid + "", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }


        //Searching FEBID
        public int getFEBID(string febname, int type)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT FEBID FROM tblFEBMaster WHERE Name = @Name AND Type = " + type + "", con);
            cmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = febname;
            // Returns 0 when no diagram of that name and type exists. When several match, the
            // first row returned wins.
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }




        public int Read_FEBMaster(string febname, int type)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Same lookup as getFEBID, returned as an int.
            SqlCommand cmd = new SqlCommand("Select FEBID from tblFEBMaster where Name = @Name AND Type = " + type + "", con);
            cmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = febname;
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }

        public SqlCommand UpdateMasterFEB(int febid, int type, string name, string data, int priviledge)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Creater and UserID are not in the SET list, so the creator and owner stay unchanged.
            SqlCommand updatecmd = new SqlCommand("UPDATE tblFEBMaster SET Type = @Type, Name = @Name, Data = @Data, Priviledge = @Priviledge WHERE FEBID = " + febid + "", con);
            updatecmd.Parameters.Add("@Type", SqlDbType.Int).Value = type;
            updatecmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = name;
            updatecmd.Parameters.Add("@Data", SqlDbType.NVarChar).Value = data;
            updatecmd.Parameters.Add("@Priviledge", SqlDbType.Int).Value = priviledge;
            return updatecmd;
        }

        /* To Fill FTA and BD Diagrams */
        public SqlDataReader Read_AllBdiagram(int type)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns names only, for filling lists of one diagram type.
            SqlCommand cmd = new SqlCommand("Select Name from tblFEBMaster where Type = " + type + "", con);

            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /* To read the rows of tblFEBMaster Table based on the type */
        public SqlDataReader Read_AllFEB(int type)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns whole rows of one type, Data included.
            SqlCommand cmd = new SqlCommand("Select * from tblFEBMaster where Type = " + type + "", con);

            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader Read_AllFEBLinkage(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // All diagram links of one FMEA. Read_FEBLinkage reads the reverse direction.
            SqlCommand cmd = new SqlCommand("Select * from tblFEBLinkage where FMEAID = " + fmeaid, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }



        public SqlDataReader Read_FEBLinkage(int febid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // All FMEA links of one diagram.
            SqlCommand cmd = new SqlCommand("Select * from tblFEBLinkage where FEBID = " + febid, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlCommand Insert_FEBLinkage(int febid, int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Adds one FEBID and FMEAID pair. getFEBLinkage and the deleteFEB_Linkage overloads
            // work on these rows.
            SqlCommand InsertCmd = new SqlCommand("INSERT INTO tblFEBLinkage(FEBID,FMEAID) VALUES(@FEBID,@FMEAID)", con);
            InsertCmd.Parameters.Add("@FEBID", SqlDbType.Int).Value = febid;
            InsertCmd.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return InsertCmd;
        }

        public int getFEBLinkage(int febid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // The number of link rows for the diagram; 0 means no FMEA uses it.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(FEBID) FROM tblFEBLinkage WHERE FEBID = " + febid, con);
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }

        public SqlCommand deleteFEB_Linkage(int febid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes every link of the diagram. The overload below removes a single pair.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblFEBLinkage WHERE FEBID = " + febid, con);
            return deletecmd;
        }
        public SqlCommand deleteFEB_Linkage(int febid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblFEBLinkage WHERE FEBID = " + febid + " AND FMEAID = @FMEAID", con);
            deletecmd.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return deletecmd;
        }
        public SqlCommand deleteMasterFEB(int febid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes only the tblFEBMaster row. Its links are removed separately through
            // deleteFEB_Linkage.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblFEBMaster WHERE FEBID = " + febid, con);
            return deletecmd;
        }
        //To get the FEB Name
        public string getFEBName(int id)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT Name FROM tblFEBMaster WHERE FEBID = " + id, con);
            // Returns "" when the id is unknown.
            string retvalue = System.Convert.ToString(cmd.ExecuteScalar());
            return retvalue;
        }
        // To get the max FEB ID
        public int getMaxFEBID()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT MAX(FEBID) AS CurrFEBID FROM tblFEBMaster", con);
            // An empty table makes MAX return NULL, which Convert.ToInt32 does not accept, so this
            // call then throws.
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }

        // get user Febs count
        public int getFEBUser(int userid, int type)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Counts one user's diagrams of a single type. Other types are not included.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(FEBID) FROM tblFEBMaster WHERE Type = " + type + " AND UserID = " + userid + "", con);
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }


        public SqlCommand InsertCurrentSession(int fmeaid, string datetime, string notes)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand InsertCmd = new SqlCommand("INSERT INTO tblCurrentSessionNotes(FMEAID,CurrentDate,Notes) VALUES(@FMEAID, @CurrentDate, @Notes)", con);
            InsertCmd.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            // The text is parsed with Convert.ToDateTime under the current culture. Text that
            // cannot be parsed throws here, before any command is returned.
            InsertCmd.Parameters.Add("@CurrentDate", SqlDbType.DateTime).Value = System.Convert.ToDateTime(datetime);
            InsertCmd.Parameters.Add("@Notes", SqlDbType.NVarChar).Value = notes;
            return InsertCmd;
        }
        public SqlCommand InsertFMEASession(int fmeaid, string datetime, string notes)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand InsertCmd = new SqlCommand("INSERT INTO tblFMEASessionNotes(FMEAID,FMEADate,Notes) VALUES(@FMEAID,@FMEADate,@Notes)", con);
            InsertCmd.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            // Parsed the same way as in InsertCurrentSession.
            InsertCmd.Parameters.Add("@FMEADate", SqlDbType.DateTime).Value = System.Convert.ToDateTime(datetime);
            InsertCmd.Parameters.Add("@Notes", SqlDbType.NVarChar).Value = notes;
            return InsertCmd;
        }
        public SqlDataReader ReadCurrentSession(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("Select * from tblCurrentSessionNotes where FMEAID = " + fmeaid, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader ReadFMEASession(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Newest notes come first.
            SqlCommand cmd = new SqlCommand("Select * from tblFMEASessionNotes where FMEAID = " + fmeaid + " ORDER BY FMEADate DESC", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        // Delete the current session notes of one FMEA
        public SqlCommand DeleteCurrentSession(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes every current-session note of the FMEA.
            SqlCommand deletecmd = new SqlCommand("Delete from tblCurrentSessionNotes where FMEAID = @FMEAID", con);
            deletecmd.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return deletecmd;
        }
        //Reading the lock
        public SqlDataReader Read_Alllock(int typeid, int toolid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // A lock is identified by the pair of ToolType and ToolID.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblLock WHERE ToolType = " + typeid + " AND ToolID = " + toolid + "", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        // getting all the locks details
        public SqlDataReader Read_locks()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns every lock of every user and tool.
            SqlCommand cmd = new SqlCommand("Select * from tblLock", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        //Reading the particular lock
        public SqlDataReader Read_lock(int toolid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Matches ToolID alone, so locks of any type with that id are returned.
            SqlCommand cmd = new SqlCommand("Select * from tblLock where ToolID = " + toolid + "", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        // Insert Lock entry
        public SqlCommand InsertLockentry(int toolid, int typeid, int userid, string tooldatetime, string username)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // ToolDateTime is stored as the caller's text, unlike the session notes, which parse
            // to DateTime.
            SqlCommand InsertCmd = new SqlCommand("INSERT INTO tblLock(ToolID,ToolType,ToolUserID,ToolDateTime,ToolUserName) VALUES(@ToolID,@ToolType,@ToolUserID,@ToolDateTime,@ToolUserName)", con);
            InsertCmd.Parameters.Add("@ToolID", SqlDbType.Int).Value = toolid;
            InsertCmd.Parameters.Add("@ToolType", SqlDbType.Int).Value = typeid;
            InsertCmd.Parameters.Add("@ToolUserID", SqlDbType.Int).Value = userid;
            InsertCmd.Parameters.Add("@ToolDateTime", SqlDbType.NVarChar).Value = tooldatetime;
            InsertCmd.Parameters.Add("@ToolUserName", SqlDbType.NVarChar).Value = username;
            return InsertCmd;
        }


        //Delete entry in the lock by username
        public SqlCommand deletemasterlock(int userid, string username)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Both name and id must match. Every lock held by that user is removed.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblLock WHERE ToolUserName = @ToolUserName AND ToolUserID = " + userid + "", con);
            deletecmd.Parameters.Add("@ToolUserName", SqlDbType.NVarChar).Value = username;

            return deletecmd;
        }


        //Delete lock entry using the toolid
        public SqlCommand deletelock(int toolid, int typeid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes the lock of one tool, identified by type and id.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblLock WHERE ToolType = " + typeid + " AND ToolID = " + toolid + "", con);
            return deletecmd;
        }
        // Delete All Lock Entry
        public SqlCommand deletealllock()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes every lock in the table.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblLock", con);
            return deletecmd;
        }
        //Returning the SMTP Details

        public SqlDataReader read_SMTPDtls()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns every stored SMTP row.
            SqlCommand cmd = new SqlCommand("Select * from tblEmailSMTPDetails", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        //Insert SMTP Details

        public SqlCommand InsertSMTPDetails(string hostname, int portnumber, string username, string password, string frommail, string displayname, bool ssl)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Adds a row without removing earlier ones. deletesmtpdtls empties the table. The SSL
            // flag is stored as a bit.
            SqlCommand InsertCmd = new SqlCommand("INSERT INTO tblEmailSMTPDetails(fldHost, fldPort, fldUserName, fldPassword,fldFromMail,fldDisplayName,fldSSL) VALUES(@fldHost, @fldPort, @fldUserName, @fldPassword,@fldFromMail,@fldDisplayName,@fldSSL)", con);
            InsertCmd.Parameters.Add("@fldHost", SqlDbType.NVarChar).Value = hostname;
            InsertCmd.Parameters.Add("@fldPort", SqlDbType.Int).Value = portnumber;
            InsertCmd.Parameters.Add("@fldUserName", SqlDbType.NVarChar).Value = username;
            InsertCmd.Parameters.Add("@fldPassword", SqlDbType.NVarChar).Value = password;
            InsertCmd.Parameters.Add("@fldFromMail", SqlDbType.NVarChar).Value = frommail;
            InsertCmd.Parameters.Add("@fldDisplayName", SqlDbType.NVarChar).Value = displayname;
            InsertCmd.Parameters.Add("@fldSSL", SqlDbType.Bit).Value = ssl;
            return InsertCmd;
        }

        //delete SMTP Details

        public SqlCommand deletesmtpdtls()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Deletes every SMTP row.
            SqlCommand deletecmd = new SqlCommand("DELETE FROM tblEmailSMTPDetails", con);
            return deletecmd;
        }

        // Returning the number of FMEA teams the user belongs to

        public int getFMEAUser(int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // The number of core-team rows for the user, across all FMEAs.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(FMEAID) FROM tblFMEACoreTeam WHERE UserID = " + userid + "", con);
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }

        //Returning if the user is added to the team
        public int getFMEAUserPart(int fmeaid, int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // A result above 0 means the user is on this FMEA's team.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(UserID) FROM tblFMEACoreTeam WHERE FMEAID = " + fmeaid + " AND UserID = " + userid, con);
            int retvalue = System.Convert.ToInt32(cmd.ExecuteScalar());
            return retvalue;
        }

        public SqlDataReader ReturnAllName_CP()
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // A single-column reader of control plan numbers.
            SqlCommand cmd = new SqlCommand("Select CPNumber from tblCPMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader ReturnAllName_PFC()
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // A single-column reader of PFC names.
            SqlCommand cmd = new SqlCommand("Select PFCName from tblPFCMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader ReturnAllName_Pdiagram()
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Lists every P-diagram name without a filter.
            SqlCommand cmd = new SqlCommand("Select PDiagramName from tblPDiagramMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader ReturnAllName_ETA(int type)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // The same query as the other name lists of tblFEBMaster. Only the type argument
            // decides which kind of diagram is listed.
            SqlCommand cmd = new SqlCommand("Select Name from tblFEBMaster where Type = " + type + "", con);

            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader ReturnAllName_FTA(int type)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // The type argument alone selects the diagrams listed.
            SqlCommand cmd = new SqlCommand("Select Name from tblFEBMaster where Type = " + type + "", con);

            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader ReturnAllName_Bdiagram(int type)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Same query; the kind comes only from the type argument.
            SqlCommand cmd = new SqlCommand("Select Name from tblFEBMaster where Type = " + type + "", con);

            readDtls = cmd.ExecuteReader();
            return readDtls;
        }


        public SqlConnection CloseConnection()
        {
            // Only the reader last stored in readDtls is closed here. A null reader is skipped, so
            // the method can be called when no reader was opened.
            if (readDtls != null)
            {
                readDtls.Close();
            }
            if (dareadDtls != null)
            {
                dareadDtls.Dispose();
            }

            // Closing con also ends any other command or reader still using it, so callers finish
            // reading before calling this.
            con.Close();
            // The closed connection is returned for callers that want it.
            return con;
        }

        //------------To Update the Logo--------------------

        //Code to save logo to database


        public int save_logoDetails(string fldtype, string ImgName, byte[] imgData)
        {
            // Unlike the other write methods, this one runs its insert at once and returns the
            // affected row count, 1 on success. It leaves con open.
            if (con.State == ConnectionState.Closed) con.Open();
            //Inserting logo detail inside database
            SqlCommand InsertCmd = new SqlCommand("insert into tblCompanylogo(fldType,fldName,fldvalue) values(@type,@name,@value)", con);
            InsertCmd.Parameters.Add("@type", System.Data.SqlDbType.NVarChar).Value = fldtype;
            InsertCmd.Parameters.Add("@name", System.Data.SqlDbType.NVarChar).Value = ImgName;
            // The parameter size comes from imgData.Length, so a null array throws here.
            InsertCmd.Parameters.Add("@value", System.Data.SqlDbType.VarBinary, imgData.Length).Value = imgData;
            int insertcome = InsertCmd.ExecuteNonQuery();
            return insertcome;

        }

        public SqlDataReader read_LogoDetails(string fldtype)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmd = new SqlCommand("Select * from tblCompanylogo where fldType=@type", con);
            cmd.Parameters.Add("@type", System.Data.SqlDbType.NVarChar).Value = fldtype;
            // The reader is not stored in readDtls, so CloseConnection does not close it. The
            // caller closes it.
            SqlDataReader reader = cmd.ExecuteReader();
            return reader;
        }
    }
}

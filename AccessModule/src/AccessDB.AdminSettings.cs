/*
 * Provides the OLE DB calls behind the administration screens and the cross-reference searches
 * over an Access database. The searches trace a failure mode, effect, cause, control or action
 * back to its related descriptions. The admin calls read, insert, update, delete and search users,
 * parts, guideline documents, templates, upload paths and rating tables. Every method opens the
 * shared connection con when it is closed and leaves it open afterwards. Read methods execute at
 * once, store the reader in the shared readDtls field and return it, while write methods return an
 * unexecuted command bound to con for the caller to run. OLE DB binds parameters by position, so
 * each Parameters.Add sequence follows the placeholder order in its SQL.
 */
using System;
using System.Data.OleDb;  //to perform database interaction ADO.NET used
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text.RegularExpressions; //regex
using System.Runtime.CompilerServices;

namespace AccessModule
{
    public partial class AccessDB
    {
        /// <summary>
        /// Walks from a failure mode up to its item: failure mode to requirement on ReqID,
        /// requirement to function on FunctionID, function to item on ItemID, returning
        /// ItemDescription. The tables are listed with commas and linked in WHERE, so they act as
        /// inner joins, and without DISTINCT one row comes back per matching chain. FMID is an int,
        /// so concatenating it yields plain digits: 42 gives 'FailureModeID = 42'.
        /// </summary>
        public OleDbDataReader advSearchItemForFM(int FMID)
        {
            // Only a Closed connection is opened; an already Open one is reused as is, and nothing
            // in these methods closes it again.
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT ItemDescription FROM tblFunctionReqMaster, tblReqFailureModeMaster, " +
                "tblItemFunctionMaster, tblFMEAItemMaster WHERE tblFunctionReqMaster.ReqID = tblReqFailureModeMaster.ReqID" +
                " AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND" +
                " tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND FailureModeID = " + FMID, con);

            // The reader is stored in the shared readDtls field as well as returned, so each later
            // reading call in this class replaces the field with its own reader.
            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the FailureModeDescription of the failure mode an effect belongs to, linking
        /// tblFailureModeEffect to tblReqFailureModeMaster on FailureModeID. An unknown EffID
        /// yields an empty reader, not an error.
        /// </summary>
        public OleDbDataReader advSearchFMForEff(int EffID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT FailureModeDescription FROM tblReqFailureModeMaster, tblFailureModeEffect " +
                "WHERE tblFailureModeEffect.FailureModeID = tblReqFailureModeMaster.FailureModeID AND EffectID = " + EffID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Goes one level further than advSearchFMForEff: effect to failure mode to requirement,
        /// returning ReqDescription.
        /// </summary>
        public OleDbDataReader advSearchReqForEff(int EffID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT ReqDescription FROM tblFailureModeEffect, tblReqFailureModeMaster, tblFunctionReqMaster" +
                        " WHERE tblFailureModeEffect.FailureModeID = tblReqFailureModeMaster.FailureModeID" +
                        " AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND EffectID = " + EffID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Same effect chain extended through FunctionID to tblItemFunctionMaster, returning
        /// FunctionDescription; each extra table adds one more join condition.
        /// </summary>
        public OleDbDataReader advSearchFunForEff(int EffID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT FunctionDescription FROM tblFailureModeEffect, tblReqFailureModeMaster, tblFunctionReqMaster, tblItemFunctionMaster" +
                        " WHERE tblFailureModeEffect.FailureModeID = tblReqFailureModeMaster.FailureModeID AND" +
                        " tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID" +
                        " AND EffectID = " + EffID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Longest effect chain: effect, failure mode, requirement, function, then item, returning
        /// ItemDescription. A missing link at any level drops the row entirely, because the comma
        /// joins behave as inner joins.
        /// </summary>
        public OleDbDataReader advSearchItemForEff(int EffID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT ItemDescription FROM tblFailureModeEffect, tblReqFailureModeMaster, tblFunctionReqMaster, tblItemFunctionMaster," +
                        " tblFMEAItemMaster WHERE tblFailureModeEffect.FailureModeID = tblReqFailureModeMaster.FailureModeID AND" +
                        " tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID" +
                        " AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND EffectID = " + EffID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Looks up preventive controls by cause text rather than by ID, so every cause row whose
        /// CauseDescription equals CauDesc contributes a row.
        /// </summary>
        public OleDbDataReader advSearchPrevCtrlForCau(String CauDesc)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT PrevControl FROM tblFailureModeCause WHERE CauseDescription = @CauseDescription", con);
            // A null CauDesc becomes the empty string, which matches only empty descriptions and
            // never rows where CauseDescription is NULL, since an equality test against NULL is
            // never true in SQL.
            command.Parameters.Add("@CauseDescription", OleDbType.VarChar).Value = CauDesc ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Same text lookup as advSearchPrevCtrlForCau, returning DetControl instead.
        /// </summary>
        public OleDbDataReader advSearchDetCtrlForCau(String CauDesc)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT DetControl FROM tblFailureModeCause WHERE CauseDescription = @CauseDescription", con);
            command.Parameters.Add("@CauseDescription", OleDbType.VarChar).Value = CauDesc ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Cause-based chain mirroring the effect-based ones: tblFailureModeCause links to the
        /// failure mode on FailureModeID, filtered by the concatenated CauseID.
        /// </summary>
        public OleDbDataReader advSearchFMForCau(int CauID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT FailureModeDescription FROM tblReqFailureModeMaster, tblFailureModeCause WHERE" +
                        " tblFailureModeCause.FailureModeID = tblReqFailureModeMaster.FailureModeID AND CauseID = " + CauID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Cause to failure mode to requirement, returning ReqDescription.
        /// </summary>
        public OleDbDataReader advSearchReqForCau(int CauID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT ReqDescription FROM tblFailureModeCause, tblReqFailureModeMaster, tblFunctionReqMaster WHERE" +
                        " tblFailureModeCause.FailureModeID = tblReqFailureModeMaster.FailureModeID AND" +
                        " tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND CauseID = " + CauID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Cause chain extended to the function level, returning FunctionDescription.
        /// </summary>
        public OleDbDataReader advSearchFunForCau(int CauID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT FunctionDescription FROM tblFailureModeCause, tblReqFailureModeMaster, tblFunctionReqMaster, tblItemFunctionMaster WHERE" +
                        " tblFailureModeCause.FailureModeID = tblReqFailureModeMaster.FailureModeID AND" +
                        " tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND CauseID = " + CauID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Full cause chain up to the item, returning ItemDescription; it has the same structure as
        /// advSearchItemForEff, with tblFailureModeCause in place of tblFailureModeEffect.
        /// </summary>
        public OleDbDataReader advSearchItemForCau(int CauID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT ItemDescription FROM tblFailureModeCause, tblReqFailureModeMaster, tblFunctionReqMaster, tblItemFunctionMaster," +
                        " tblFMEAItemMaster WHERE tblFailureModeCause.FailureModeID = tblReqFailureModeMaster.FailureModeID AND" +
                        " tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID" +
                        " AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND CauseID = " + CauID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reverse of advSearchPrevCtrlForCau: returns causes whose PrevControl text equals
        /// PrevCtrl as a whole field, so a control stored with extra words does not match.
        /// </summary>
        public OleDbDataReader advSearchCauForPrevCtrl(String PrevCtrl)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT CauseDescription FROM tblFailureModeCause WHERE PrevControl = @PrevControl", con);
            command.Parameters.Add("@PrevControl", OleDbType.VarChar).Value = PrevCtrl ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the detection controls recorded on the same cause rows as the given preventive
        /// control text.
        /// </summary>
        public OleDbDataReader advSearchDetCtrlForPrevCtrl(String PrevCtrl)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT DetControl FROM tblFailureModeCause WHERE PrevControl = @PrevControl", con);
            command.Parameters.Add("@PrevControl", OleDbType.VarChar).Value = PrevCtrl ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns causes whose DetControl text equals DetCtrl; a null argument is compared as the
        /// empty string.
        /// </summary>
        public OleDbDataReader advSearchCauForDetCtrl(String DetCtrl)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT CauseDescription FROM tblFailureModeCause WHERE DetControl = @DetControl", con);
            command.Parameters.Add("@DetControl", OleDbType.VarChar).Value = DetCtrl ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the preventive controls recorded on the same cause rows as the given detection
        /// control text.
        /// </summary>
        public OleDbDataReader advSearchPrevCtrlForDetCtrl(String DetCtrl)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT PrevControl FROM tblFailureModeCause WHERE DetControl = @DetControl", con);
            command.Parameters.Add("@DetControl", OleDbType.VarChar).Value = DetCtrl ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Action-based lookups start from tblCauseAction: here the action's CauseID selects the
        /// cause row and CauseDescription is returned.
        /// </summary>
        public OleDbDataReader advSearchCauForAct(int ActID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT CauseDescription FROM tblFailureModeCause, tblCauseAction WHERE" +
                        " tblFailureModeCause.CauseID = tblCauseAction.CauseID AND ActionID = " + ActID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Same action-to-cause join as advSearchCauForAct, returning that cause's preventive
        /// control.
        /// </summary>
        public OleDbDataReader advSearchPrevCtrlForAct(int ActID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT PrevControl FROM tblFailureModeCause, tblCauseAction WHERE" +
                        " tblFailureModeCause.CauseID = tblCauseAction.CauseID AND ActionID = " + ActID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Same action-to-cause join, returning that cause's detection control.
        /// </summary>
        public OleDbDataReader advSearchDetCtrlForAct(int ActID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT DetControl FROM tblFailureModeCause, tblCauseAction WHERE" +
                        " tblFailureModeCause.CauseID = tblCauseAction.CauseID AND ActionID = " + ActID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Switches to the failure-mode chain. tblCauseAction carries its own FailureModeID, which
        /// is joined directly to tblReqFailureModeMaster without passing through
        /// tblFailureModeCause.
        /// </summary>
        public OleDbDataReader advSearchFMForAct(int ActID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT FailureModeDescription FROM tblReqFailureModeMaster, tblCauseAction WHERE" +
                        " tblReqFailureModeMaster.FailureModeID = tblCauseAction.FailureModeID AND ActionID = " + ActID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Action to failure mode to requirement, returning ReqDescription.
        /// </summary>
        public OleDbDataReader advSearchReqForAct(int ActID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT ReqDescription FROM tblReqFailureModeMaster, tblCauseAction, tblFunctionReqMaster" +
                        " WHERE tblReqFailureModeMaster.FailureModeID = tblCauseAction.FailureModeID" +
                        " AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND ActionID = " + ActID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Action chain extended to the function level, returning FunctionDescription.
        /// </summary>
        public OleDbDataReader advSearchFuncForAct(int ActID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT FunctionDescription FROM tblReqFailureModeMaster, tblCauseAction, tblFunctionReqMaster, tblItemFunctionMaster" +
                        " WHERE tblReqFailureModeMaster.FailureModeID = tblCauseAction.FailureModeID AND" +
                        " tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID" +
                        " AND ActionID = " + ActID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Action chain extended up to the item, returning ItemDescription.
        /// </summary>
        public OleDbDataReader advSearchItemForAct(int ActID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            OleDbCommand command = new OleDbCommand("SELECT ItemDescription FROM tblReqFailureModeMaster, tblCauseAction, tblFunctionReqMaster, tblItemFunctionMaster," +
                        " tblFMEAItemMaster WHERE tblReqFailureModeMaster.FailureModeID = tblCauseAction.FailureModeID AND" +
                        " tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID" +
                        " AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND ActionID = " + ActID, con);

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns every column of every user row, Password1 included. Column order follows the
        /// table definition, so code reading this result by ordinal depends on that definition.
        /// </summary>
        public OleDbDataReader readAdminUserDtls()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblUserMaster";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Lists every user except the given one, using an explicit column list: ordinal 0 is
        /// Login, 1 Password1, 2 DisplayName, 3 UserID and 4 Priviledge. Reordering the list shifts
        /// those ordinals for callers. UserID 3 gives 'WHERE UserID &lt;&gt; 3', and an ID that
        /// matches no row returns all users.
        /// </summary>
        public OleDbDataReader readUserExceptSelected(int UserID)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT Login, Password1, DisplayName, UserID, Priviledge FROM tblUserMaster WHERE UserID <> " + UserID;
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the single row for UserID, or an empty reader when none exists; Read must be
        /// called before any column is accessed.
        /// </summary>
        public OleDbDataReader readSpecificAdminUserDtls(int UserID)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblUserMaster WHERE UserID = " + UserID;
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the delete unexecuted. Running it with ExecuteNonQuery gives the number of rows
        /// removed, which is 0 when no user has that ID.
        /// </summary>
        public OleDbCommand deleteSpecificAdminUserDtls(int UserID)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // DELETE * FROM is accepted by Access SQL, and only the WHERE clause decides which
            // rows are removed.
            command.CommandText = "DELETE * FROM tblUserMaster WHERE UserID = " + UserID;
            command.Connection = con;

            return command;
        }

        /// <summary>
        /// Builds an update that overwrites all eight editable fields of one user at once, so
        /// callers pass the current value for any field they leave unchanged. A null argument is
        /// stored as an empty string rather than NULL.
        /// </summary>
        public OleDbCommand updateUserDtls(int userId, String fname, String mname, String lname, string email
            , string login, string pwd, string displayname, string priviledge)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // The integer userId is concatenated into the WHERE clause, so the parameter list
            // holds only the eight SET values, in the same order as their placeholders.
            command.CommandText = "UPDATE tblUserMaster SET FirstName = @FirstName, MiddleName = @MiddleName, LastName = @LastName, Email = @Email"
                + ", Login = @Login, Password1 = @Password1, DisplayName = @DisplayName , Priviledge = @Priviledge"
                + " WHERE UserID = " + userId;
            command.Connection = con;

            // These bind by position, not by name, so adding them in another order would put
            // values into the wrong columns.
            command.Parameters.Add("@FirstName", OleDbType.VarChar).Value = fname ?? "";
            command.Parameters.Add("@MiddleName", OleDbType.VarChar).Value = mname ?? "";
            command.Parameters.Add("@LastName", OleDbType.VarChar).Value = lname ?? "";
            command.Parameters.Add("@Email", OleDbType.VarChar).Value = email ?? "";
            command.Parameters.Add("@Login", OleDbType.VarChar).Value = login ?? "";
            command.Parameters.Add("@Password1", OleDbType.VarChar).Value = pwd ?? "";
            command.Parameters.Add("@DisplayName", OleDbType.VarChar).Value = displayname ?? "";
            command.Parameters.Add("@Priviledge", OleDbType.VarChar).Value = priviledge ?? "";

            return command;
        }

        /// <summary>
        /// Inserts a user. UserID is absent from the column list, so its value is left for the
        /// database to supply.
        /// </summary>
        public OleDbCommand insertNewUser(String fname, String mname, String lname, string email
            , string login, string pwd, string displayname, string priviledge)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "INSERT INTO tblUserMaster(FirstName, MiddleName, LastName, Email, Login, Password1, DisplayName, Priviledge)" +
                " VALUES(@FirstName, @MiddleName, @LastName, @Email, @Login, @Password1, @DisplayName, @Priviledge)";
            command.Connection = con;

            // Unlike updateUserDtls, these have no ?? "" fallback, so a null argument is passed on
            // as a null parameter value.
            command.Parameters.Add("@FirstName", OleDbType.VarChar).Value = fname;
            command.Parameters.Add("@MiddleName", OleDbType.VarChar).Value = mname;
            command.Parameters.Add("@LastName", OleDbType.VarChar).Value = lname;
            command.Parameters.Add("@Email", OleDbType.VarChar).Value = email;
            command.Parameters.Add("@Login", OleDbType.VarChar).Value = login;
            command.Parameters.Add("@Password1", OleDbType.VarChar).Value = pwd;
            command.Parameters.Add("@DisplayName", OleDbType.VarChar).Value = displayname;
            command.Parameters.Add("@Priviledge", OleDbType.VarChar).Value = priviledge;

            return command;
        }

        /// <summary>
        /// Searches users in a column chosen by the caller. A column name cannot be a parameter, so
        /// searchIn is bracket-quoted by quoteSearchColumn and spliced into the SQL, while the
        /// search text is bound as a parameter.
        /// </summary>
        public OleDbDataReader searchUser(String searchIn, String searchstr)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblUserMaster WHERE " + quoteSearchColumn(searchIn) + " LIKE @SearchStr";
            command.Connection = con;
            // No wildcards are added, so searchstr must carry its own, as in '%smith%'; without
            // any, LIKE acts as an equality test. A null becomes the empty string.
            command.Parameters.Add("@SearchStr", OleDbType.VarChar).Value = searchstr ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds an insert for a part with PartID left out of the column list; null arguments pass
        /// through without the empty-string fallback used by updatePartMasterDtls.
        /// </summary>
        public OleDbCommand insertNewPartMaster(String pnumber, String pname, String pdesc)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "INSERT INTO tblPartMaster(PartNo, PartName, PartDescription) VALUES(@PartNo, @PartName, @PartDescription)";

            command.Connection = con;

            command.Parameters.Add("@PartNo", OleDbType.VarChar).Value = pnumber;
            command.Parameters.Add("@PartName", OleDbType.VarChar).Value = pname;
            command.Parameters.Add("@PartDescription", OleDbType.VarChar).Value = pdesc;

            return command;
        }

        /// <summary>
        /// Returns every part row with all of its columns.
        /// </summary>
        public OleDbDataReader readAdminPartMasterDtls()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblPartMaster";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads one part row by PartID; an ID with no row yields an empty reader.
        /// </summary>
        public OleDbDataReader readSpecificAdminPartMasterDtls(int Partid)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblPartMaster WHERE PartID = " + Partid;
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Overwrites number, name and description of one part keyed by the concatenated partId.
        /// The three parameters follow the SET order, and a partId with no row updates nothing.
        /// </summary>
        public OleDbCommand updatePartMasterDtls(int partId, String pno, String pname, String pdesc)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "UPDATE tblPartMaster SET PartNo = @PartNo, PartName = @PartName, PartDescription = @PartDescription"
                + " WHERE PartID = " + partId;
            command.Connection = con;

            command.Parameters.Add("@PartNo", OleDbType.VarChar).Value = pno ?? "";
            command.Parameters.Add("@PartName", OleDbType.VarChar).Value = pname ?? "";
            command.Parameters.Add("@PartDescription", OleDbType.VarChar).Value = pdesc ?? "";

            return command;
        }

        /// <summary>
        /// Returns an unexecuted delete for one part; ExecuteNonQuery on it reports how many rows
        /// were removed.
        /// </summary>
        public OleDbCommand deleteSpecificAdminPartMasterDtls(int PartID)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "DELETE * FROM tblPartMaster WHERE PartID = " + PartID;
            command.Connection = con;

            return command;
        }

        /// <summary>
        /// Same column-quoted LIKE search as searchUser, applied to tblPartMaster.
        /// </summary>
        public OleDbDataReader searchPartMaster(String searchIn, String searchstr)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblPartMaster WHERE " + quoteSearchColumn(searchIn) + " LIKE @SearchStr";
            command.Connection = con;
            command.Parameters.Add("@SearchStr", OleDbType.VarChar).Value = searchstr ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns every guideline document row. There is no ORDER BY on DisplayOrder, so any
        /// ordering by display order is left to the caller.
        /// </summary>
        public OleDbDataReader readGuidelineDocsDtls()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblGuidelineDocs";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Records a guideline document's file name, narration and display order. DisplayOrder is
        /// bound as an integer and the other two as text, added in VALUES order.
        /// </summary>
        public OleDbCommand insertGuidelineDocs(String FileName, String Narration, int DispOrd)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "INSERT INTO tblGuidelineDocs(FileName, Narration, DisplayOrder) VALUES(@FileName, @Narration, @DisplayOrder)";

            command.Connection = con;

            command.Parameters.Add("@FileName", OleDbType.VarChar).Value = FileName;
            command.Parameters.Add("@Narration", OleDbType.VarChar).Value = Narration;
            command.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;

            return command;
        }

        /// <summary>
        /// Deletes a guideline document only when both DocID and FileName match, so a file name
        /// that differs leaves the row in place and ExecuteNonQuery reports 0.
        /// </summary>
        public OleDbCommand deleteGuidelineDocs(int DocID, String FileName)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "DELETE * FROM tblGuidelineDocs WHERE DocID = " + DocID + " AND FileName = @FileName";
            command.Connection = con;
            // This single parameter binds to the only placeholder, because DocID is concatenated
            // as a number rather than parameterised.
            command.Parameters.Add("@FileName", OleDbType.VarChar).Value = FileName ?? "";

            return command;
        }

        /// <summary>
        /// Same column-quoted LIKE search as searchUser, applied to tblGuidelineDocs.
        /// </summary>
        public OleDbDataReader searchGuidelienDocs(String searchIn, String searchstr)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblGuidelineDocs WHERE " + quoteSearchColumn(searchIn) + " LIKE @SearchStr";
            command.Connection = con;
            command.Parameters.Add("@SearchStr", OleDbType.VarChar).Value = searchstr ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns every template row; like readGuidelineDocsDtls, it applies no ordering.
        /// </summary>
        public OleDbDataReader readTemplateDtls()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblTemplates";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Template counterpart of insertGuidelineDocs, with identical columns and parameter order
        /// against tblTemplates.
        /// </summary>
        public OleDbCommand insertTemplate(String FileName, String Narration, int DispOrd)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "INSERT INTO tblTemplates(FileName, Narration, DisplayOrder) VALUES(@FileName, @Narration, @DisplayOrder)";

            command.Connection = con;

            command.Parameters.Add("@FileName", OleDbType.VarChar).Value = FileName;
            command.Parameters.Add("@Narration", OleDbType.VarChar).Value = Narration;
            command.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;

            return command;
        }

        /// <summary>
        /// Deletes a template only when both TemplateID and FileName match. A null file name
        /// becomes the empty string, which matches only rows with an empty FileName.
        /// </summary>
        public OleDbCommand deleteTemplate(int TemplateID, String FileName)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "DELETE * FROM tblTemplates WHERE TemplateID = " + TemplateID + " AND FileName = @FileName";
            command.Connection = con;
            command.Parameters.Add("@FileName", OleDbType.VarChar).Value = FileName ?? "";

            return command;
        }

        /// <summary>
        /// Same column-quoted LIKE search as searchUser, applied to tblTemplates.
        /// </summary>
        public OleDbDataReader searchTemplate(String searchIn, String searchstr)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblTemplates WHERE " + quoteSearchColumn(searchIn) + " LIKE @SearchStr";
            command.Connection = con;
            command.Parameters.Add("@SearchStr", OleDbType.VarChar).Value = searchstr ?? "";

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Adds a row holding the guideline-document and logo paths. It does not check for an
        /// existing row, so calling it when one exists leaves two rows.
        /// </summary>
        public OleDbCommand insertFileUploadPath(String GeneralGuidelineDoc, String CompanyLogo)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "INSERT INTO tblFileUploadPath(GeneralGuidelineDoc, CompanyLogo) VALUES(@GeneralGuidelineDoc, @CompanyLogo)";

            command.Connection = con;

            command.Parameters.Add("@GeneralGuidelineDoc", OleDbType.VarChar).Value = GeneralGuidelineDoc;
            command.Parameters.Add("@CompanyLogo", OleDbType.VarChar).Value = CompanyLogo;

            return command;
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so it rewrites GeneralGuidelineDoc and CompanyLogo on
        /// every row of tblFileUploadPath. On an empty table it affects no rows, and only
        /// insertFileUploadPath creates one.
        /// </summary>
        public OleDbCommand updateFileUploadPath(String GeneralGuidelineDoc, String CompanyLogo)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "UPDATE tblFileUploadPath SET GeneralGuidelineDoc = @GeneralGuidelineDoc, CompanyLogo = @CompanyLogo";

            command.Connection = con;

            command.Parameters.Add("@GeneralGuidelineDoc", OleDbType.VarChar).Value = GeneralGuidelineDoc ?? "";
            command.Parameters.Add("@CompanyLogo", OleDbType.VarChar).Value = CompanyLogo ?? "";

            return command;
        }

        /// <summary>
        /// Counts rows of tblFileUploadPath whose GeneralGuidelineDoc is not NULL, because COUNT on
        /// a column skips NULLs. A table with one row whose GeneralGuidelineDoc is NULL therefore
        /// gives 0.
        /// </summary>
        public int countFileUploadPath()
        {
            OleDbCommand command = new OleDbCommand();
            int result;

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT COUNT(GeneralGuidelineDoc) FROM tblFileUploadPath";
            command.Connection = con;

            // ExecuteScalar returns the first column of the first row, here the single count,
            // which Convert.ToInt32 turns into an int.
            result = Convert.ToInt32(command.ExecuteScalar());

            return result;
        }

        /// <summary>
        /// Returns all upload-path rows. Because updateFileUploadPath applies to every row, they
        /// all carry the same paths after an update.
        /// </summary>
        public OleDbDataReader readFileUploadPath()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblFileUploadPath";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the whole process severity rating table.
        /// </summary>
        public OleDbDataReader readProcessSeverity()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblPSeverityMaster";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads every row of tblSevClass.
        /// </summary>
        public OleDbDataReader readCASev()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblSevClass";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the whole process occurrence rating table.
        /// </summary>
        public OleDbDataReader readProcessOccurrence()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblPOccurrenceMaster";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the whole process detection rating table.
        /// </summary>
        public OleDbDataReader readProcessDetection()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblPDetectionMaster";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Rewrites the texts and the CheckYN flag of the process severity row or rows with the
        /// given Rating; Rating itself is the key and is not changed. The five text parameters
        /// follow the SET order, and a Rating absent from the table updates nothing.
        /// </summary>
        public OleDbCommand updateProcessSeverity(String Cust_Effect, String Cust_Criteria, String Mfg_Effect,
            String Mfg_Criteria, String CheckYN, int Rating)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "UPDATE tblPSeverityMaster SET Cust_Effect = @Cust_Effect, Cust_Criteria = @Cust_Criteria"
                + ", Mfg_Effect = @Mfg_Effect, Mfg_Criteria = @Mfg_Criteria, CheckYN = @CheckYN"
                + " WHERE Rating = " + Rating;
            command.Connection = con;

            command.Parameters.Add("@Cust_Effect", OleDbType.VarChar).Value = Cust_Effect ?? "";
            command.Parameters.Add("@Cust_Criteria", OleDbType.VarChar).Value = Cust_Criteria ?? "";
            command.Parameters.Add("@Mfg_Effect", OleDbType.VarChar).Value = Mfg_Effect ?? "";
            command.Parameters.Add("@Mfg_Criteria", OleDbType.VarChar).Value = Mfg_Criteria ?? "";
            command.Parameters.Add("@CheckYN", OleDbType.VarChar).Value = CheckYN ?? "";

            return command;
        }

        /// <summary>
        /// Same pattern for occurrence ratings: Probability, FailureRate and checkYN, bound in SET
        /// order, for rows with the given Rating.
        /// </summary>
        public OleDbCommand updateProcessOccurrence(String Probability, String FailureRate, String checkYN
            , int Rating)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "UPDATE tblPOccurrenceMaster SET Probability = @Probability, FailureRate = @FailureRate"
                + ", checkYN = @checkYN WHERE Rating = " + Rating;
            command.Connection = con;

            command.Parameters.Add("@Probability", OleDbType.VarChar).Value = Probability ?? "";
            command.Parameters.Add("@FailureRate", OleDbType.VarChar).Value = FailureRate ?? "";
            command.Parameters.Add("@checkYN", OleDbType.VarChar).Value = checkYN ?? "";

            return command;
        }

        /// <summary>
        /// Same pattern for detection ratings, with four text parameters in SET order and null
        /// arguments stored as empty strings.
        /// </summary>
        public OleDbCommand updateProcessDetection(String Detection, String Criteria, String Likelihood_of_Detection,
            String checkYN, int Rating)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "UPDATE tblPDetectionMaster SET Detection = @Detection, Criteria = @Criteria"
                + ", Likelihood_of_Detection = @Likelihood_of_Detection, checkYN = @checkYN WHERE Rating = " + Rating;
            command.Connection = con;

            command.Parameters.Add("@Detection", OleDbType.VarChar).Value = Detection ?? "";
            command.Parameters.Add("@Criteria", OleDbType.VarChar).Value = Criteria ?? "";
            command.Parameters.Add("@Likelihood_of_Detection", OleDbType.VarChar).Value = Likelihood_of_Detection ?? "";
            command.Parameters.Add("@checkYN", OleDbType.VarChar).Value = checkYN ?? "";

            return command;
        }

        /// <summary>
        /// Reads the whole design severity rating table.
        /// </summary>
        public OleDbDataReader readDesignSeverity()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblDSeverityMaster";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the whole design occurrence rating table.
        /// </summary>
        public OleDbDataReader readDesignOccurrence()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblDOccurrenceMaster";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the whole design detection rating table.
        /// </summary>
        public OleDbDataReader readDesignDetection()
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "SELECT * FROM tblDDetectionMaster";
            command.Connection = con;

            readDtls = command.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Design severity counterpart of updateProcessSeverity, changing only Effect, Criteria and
        /// checkYN for the given Rating; null arguments become empty strings.
        /// </summary>
        public OleDbCommand updateDesignSeverity(String Effect, String Criteria, String checkYN, int Rating)
        {
            OleDbCommand command = new OleDbCommand();

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            command.CommandText = "UPDATE tblDSeverityMaster SET Effect = @Effect, Criteria = @Criteria, checkYN = @checkYN"
                + " WHERE Rating = " + Rating;
            command.Connection = con;

            command.Parameters.Add("@Effect", OleDbType.VarChar).Value = Effect ?? "";
            command.Parameters.Add("@Criteria", OleDbType.VarChar).Value = Criteria ?? "";
            command.Parameters.Add("@checkYN", OleDbType.VarChar).Value = checkYN ?? "";

            return command;
        }

        /// <summary>
        /// Wraps a column name in square brackets so it can be spliced into SQL as an identifier,
        /// so 'DisplayName' becomes '[DisplayName]' and names with spaces also work. Null, empty
        /// and any name containing '[' or ']' throw ArgumentException, because a bracket inside the
        /// name could end the quoted identifier early. Whether the column exists is not checked, so
        /// an unknown name fails only when the query runs.
        /// </summary>
        private static string quoteSearchColumn(String columnName)
        {
            if (String.IsNullOrEmpty(columnName) || columnName.IndexOfAny(new[] { '[', ']' }) >= 0)
                throw new ArgumentException("Invalid column name.", "columnName");
            return "[" + columnName + "]";
        }

    }
}

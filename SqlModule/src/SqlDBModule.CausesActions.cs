/*
 * Builds and runs SQL Server queries for failure-mode effects, causes, recommended actions,
 * attachments, rating master tables, users and core-team membership, all on the shared connection
 * con. Every method first opens con if it is Closed and leaves it open afterwards. Read methods
 * run at once and return a live SqlDataReader (also kept in readDtls), an unfilled SqlDataAdapter
 * (kept in dareadDtls) or a single scalar value. Insert, update and delete methods only build an
 * SqlCommand and return it for the caller to execute. Text values are passed as typed parameters,
 * while integer keys are mostly joined straight into the SQL text.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Data.OleDb;

using System.Windows.Forms;
using ADOX;

namespace SqlModule
{
    public partial class SqlDBModule
    {
        /// <summary>
        /// Returns a reader over the IDs of causes whose prevention or detection control text
        /// matches the pattern. Because the reader stays open on con, the caller must close it
        /// before another method here runs a command, unless the connection string enables multiple
        /// active result sets.
        /// </summary>
        public SqlDataReader searchCauseIDCC(string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // DISTINCT makes a cause that matches through both controls, or through several rows,
            // appear only once in the result.
            SqlCommand search = new SqlCommand("SELECT DISTINCT CauseID FROM tblFailureModeCause WHERE PrevControl LIKE @PrevControl OR DetControl LIKE @DetControl", con);

            // Both LIKE parameters get the same pattern, so a cause matches if either its
            // prevention or its detection control matches. The caller supplies any % or _ wildcards.

            search.Parameters.Add("@PrevControl", SqlDbType.NVarChar).Value = searchstr;
            search.Parameters.Add("@DetControl", SqlDbType.NVarChar).Value = searchstr;

            // The reader is stored in the shared readDtls field as well as returned, so each later
            // read method overwrites that field.
            readDtls = search.ExecuteReader();

            return readDtls;
        }

        /// <summary>
        /// Gives a reader over the distinct IDs of actions whose recommended-action text matches
        /// the LIKE pattern. The pattern is used exactly as given, so the caller adds any % or _
        /// wildcards.
        /// </summary>
        public SqlDataReader searchActionID(string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT DISTINCT ActionID FROM tblCauseAction WHERE ReccActionDescription LIKE @ReccActionDescription", con);
            search.Parameters.Add("@ReccActionDescription", SqlDbType.NVarChar).Value = searchstr;


            readDtls = search.ExecuteReader();
            return readDtls;
                           
        }

        /// <summary>
        /// Gives a reader over the distinct IDs of effects whose description matches the LIKE
        /// pattern, across every failure mode. searchEffect does the same search limited to one
        /// failure mode.
        /// </summary>
        public SqlDataReader searchEffectID(string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT DISTINCT EffectID FROM tblFailureModeEffect WHERE EffectDescription LIKE @EffectDescription", con);
            search.Parameters.Add("@EffectDescription", SqlDbType.NVarChar).Value = searchstr;


            readDtls = search.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the master row of one failure mode. The integer ID is formatted into the SQL, so
        /// an ID with no row yields a reader that has no rows.
        /// </summary>
        public SqlDataReader readFailureMode(int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblReqFailureModeMaster WHERE FailureModeID = " + FMID, con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the highest EffSeverity among the effects of one failure mode, or -1 when it has
        /// none. For example, severities 3, 7 and 5 give 7.
        /// </summary>
        public int getMaxSeverity(int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand readScala = new SqlCommand("SELECT MAX(EffSeverity) FROM tblFailureModeEffect WHERE FailureModeID = " + FMID, con);

            int getMax = 0;
            // MAX over zero rows gives SQL NULL, which arrives as DBNull.Value. Testing for it
            // first keeps Convert.ToInt32 from throwing and turns the empty case into -1.
            if (readScala.ExecuteScalar() == DBNull.Value)
                getMax = -1;
            else
                getMax = Convert.ToInt32(readScala.ExecuteScalar());

            return getMax;
        }

        /// <summary>
        /// Reads every attachment row of one failure mode, whatever its FMEA. The overload below
        /// also filters by FMEA.
        /// </summary>
        public SqlDataReader readFMAttach(int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblFailureModeAttachments WHERE FailureModeID = " + FMID, con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the attachment rows that match both the FMEA and the failure mode. Row order is
        /// not specified because there is no ORDER BY.
        /// </summary>
        public SqlDataReader readFMAttach(int FmeaID, int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblFailureModeAttachments WHERE FmeaID = " + FmeaID + " AND FailureModeID = " + FMID , con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds, but does not run, an insert of one attachment row. The caller executes the
        /// returned command, for example with ExecuteNonQuery.
        /// </summary>
        public SqlCommand insertFMAttach(int FmeaID, int FMID, string FileName, string Narration, string AttachDt, int DispOrd)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
           
                SqlCommand insert = new SqlCommand("INSERT INTO tblFailureModeAttachments" +
                                                 "(FmeaID, FailureModeID, FileName, Narration, AttachDate, DisplayOrder) " +
                                                 "VALUES(@FmeaID, @FailureModeID, @FileName, @Narration, @AttachDate, @DisplayOrder)", con);

                insert.Parameters.Add("@FmeaID", SqlDbType.Int).Value = FmeaID;
                insert.Parameters.Add("@FailureModeID", SqlDbType.Int).Value = FMID;
                insert.Parameters.Add("@FileName", SqlDbType.NVarChar).Value = FileName;
                insert.Parameters.Add("@Narration", SqlDbType.NVarChar).Value = Narration;
                // The attach date is sent as text, not as a DateTime, so any conversion to the
                // column type happens on the server.
                insert.Parameters.Add("@AttachDate", SqlDbType.NVarChar).Value = AttachDt;
                insert.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;

                return insert;
           
           
        }

        /// <summary>
        /// Builds a delete for attachment rows that match the FMEA, the failure mode and the exact
        /// file name. Every row with that file name under the pair is removed when the command is
        /// executed.
        /// </summary>
        public SqlCommand deleteFMAttach(int FmeaID, int FMID, string FileName)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand delete = new SqlCommand("DELETE FROM tblFailureModeAttachments WHERE FmeaID = " + FmeaID + 
                                                                                    " AND FailureModeID = " + FMID +
                                                                                    " AND FileName = @FileName", con);

            // FileName is compared with =, not LIKE, so wildcard characters in it are matched
            // literally.
            delete.Parameters.Add("@FileName", SqlDbType.NVarChar).Value = FileName;

            return delete;

        }

        /// <summary>
        /// Reads the whole severity master table, with no filter and no ORDER BY. Callers that need
        /// a fixed order must sort the rows themselves.
        /// </summary>
        public SqlDataReader readSeverityMasterD()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblDSeverityMaster", con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the whole occurrence master table, with no filter or ordering, as a reader on the
        /// shared connection.
        /// </summary>
        public SqlDataReader readOccuranceMasterD()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblDOccurrenceMaster", con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the whole detection master table, with no filter or ordering, as a reader on the
        /// shared connection.
        /// </summary>
        public SqlDataReader readDetectionMasterD()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblDDetectionMaster", con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads all effects of one failure mode, sorted by DisplayOrder so they come back in the
        /// order set when they were inserted.
        /// </summary>
        public SqlDataReader readEffect(int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblFailureModeEffect WHERE FailureModeID = " + FMID + " ORDER BY DisplayOrder", con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Counts the effects of one failure mode. COUNT returns 0, not NULL, when there are none,
        /// so the conversion always gets a number.
        /// </summary>
        public int readCountEffect(int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT COUNT(EffectID) FROM tblFailureModeEffect WHERE FailureModeID = " + FMID, con);
            int count = Convert.ToInt32(read.ExecuteScalar()); //ExecuteScalar to get single value

            return count;
        }

        /// <summary>
        /// Reads a single effect row by its EffectID, without checking which failure mode it
        /// belongs to.
        /// </summary>
        public SqlDataReader readFMEffect(int effectid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblFailureModeEffect WHERE EffectID = " + effectid, con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads all causes of one failure mode, sorted by DisplayOrder.
        /// </summary>
        public SqlDataReader readCause(int FMID)
        {

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblFailureModeCause WHERE FailureModeID = " + FMID + " ORDER BY DisplayOrder", con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads one cause by CauseID. It runs the same query as readCauseDetails below.
        /// </summary>
        public SqlDataReader readFMCause(int causeid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblFailureModeCause WHERE CauseID = " + causeid, con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the actions recorded for one cause, sorted by DisplayOrder.
        /// </summary>
        public SqlDataReader readAction(int CauseID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblCauseAction WHERE CauseID = " + CauseID  + " ORDER BY DisplayOrder", con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads every action row stored under one FMEA, across all its failure modes and causes,
        /// in no set order.
        /// </summary>
        public SqlDataReader readActionFMEA(int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + fmeaid, con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads a single action row by its ActionID.
        /// </summary>
        public SqlDataReader readCauseAction(int Actionid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblCauseAction WHERE ActionID = " + Actionid,con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads one cause by CauseID. It runs the same query as readFMCause above.
        /// </summary>
        public SqlDataReader readCauseDetails(int CauseID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT * FROM tblFailureModeCause WHERE CauseID = " + CauseID, con);

            readDtls = read.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds an insert for one effect under a failure mode. DispOrd sets where readEffect will
        /// sort the effect. The command is returned unexecuted.
        /// </summary>
        public SqlCommand insertNewEffect(int FMID, string EffDesc, int Severity, int DispOrd)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
                SqlCommand insert = new SqlCommand("INSERT INTO tblFailureModeEffect" +
                                                                "(FailureModeID, EffectDescription, EffSeverity, DisplayOrder) " +
                                                                "VALUES(@FailureModeID, @EffectDescription, @EffSeverity, @DisplayOrder)", con);

                insert.Parameters.Add("@FailureModeID", SqlDbType.Int).Value = FMID;
                insert.Parameters.Add("@EffectDescription", SqlDbType.NVarChar).Value = EffDesc;
                insert.Parameters.Add("@EffSeverity", SqlDbType.Int).Value = Severity;
                insert.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;

                return insert;
            
        }

        /// <summary>
        /// Builds an update of an effect's description and severity. It touches a row only when
        /// both EffectID and FMID match, so an effect ID paired with the wrong failure mode updates
        /// nothing.
        /// </summary>
        public SqlCommand updateEffectDtls(string newEffDesc, int newSeverity, int EffectID, int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand update = new SqlCommand("UPDATE tblFailureModeEffect" +
                                                 " SET EffectDescription = @EffectDescription, EffSeverity = @EffSeverity" +
                                                 " WHERE EffectID = " + EffectID + " AND FailureModeID = " + FMID ,con);

            update.Parameters.Add("@EffectDescription", SqlDbType.NVarChar).Value = newEffDesc;
            update.Parameters.Add("@EffSeverity", SqlDbType.Int).Value = newSeverity;

            return update;
        }

        /// <summary>
        /// Builds a delete for one effect. Both the effect ID and the failure-mode ID must match
        /// for a row to be removed.
        /// </summary>
        public SqlCommand deleteEffect(int EffectID, int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand delete = new SqlCommand("DELETE FROM tblFailureModeEffect WHERE EffectID = " + EffectID + " AND FailureModeID = " + FMID,con);

            return delete;
        }

        /// <summary>
        /// Builds an update that sets only the RPN of one cause. All three values are integers
        /// formatted into the SQL text, with no parameters.
        /// </summary>
        public SqlCommand updateCauseRPN(int newRPN, int CauseID, int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand update = new SqlCommand("UPDATE tblFailureModeCause" +
                                               " SET RPN = " + newRPN +
                                               " WHERE CauseID = " + CauseID + " AND FailureModeID = " + FMID, con);


            return update;
        }

        /// <summary>
        /// Builds an insert for a cause with its controls, occurrence and detection ratings, RPN
        /// and display order. RPN is stored exactly as passed, not computed here.
        /// </summary>
        public SqlCommand insertNewCause(int FMID, string CauDesc, string PrevCtrl, int CauOcc, string DetCtrl, int CauDet, int RPN, int DispOrd)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            
                SqlCommand insert = new SqlCommand("INSERT INTO tblFailureModeCause" +
                                                        "(FailureModeID, CauseDescription, PrevControl, Occurance, DetControl, Detection, RPN, DisplayOrder) " +
                                                        "VALUES(@FailureModeID, @CauseDescription, @PrevControl, @Occurance, @DetControl, @Detection, @RPN, @DisplayOrder)", con);

                insert.Parameters.Add("@FailureModeID", SqlDbType.Int).Value = FMID;
                insert.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = CauDesc;
                insert.Parameters.Add("@PrevControl", SqlDbType.NVarChar).Value = PrevCtrl;
                insert.Parameters.Add("@Occurance", SqlDbType.Int).Value = CauOcc;
                insert.Parameters.Add("@DetControl", SqlDbType.NVarChar).Value = DetCtrl;
                insert.Parameters.Add("@Detection", SqlDbType.Int).Value = CauDet;
                insert.Parameters.Add("@RPN", SqlDbType.Int).Value = RPN;
                insert.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;

                return insert;
            
        }

        /// <summary>
        /// Builds a full update of a cause's text, controls, ratings and RPN. Unlike most methods
        /// here, it also passes the key columns as parameters.
        /// </summary>
        public SqlCommand updateCauseDtls(string newCauDesc, string newPrevDesc, int newOcc, string newDetCtrl, int newDet,
                                          int newRPN, int CauseID, int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand update = new SqlCommand("UPDATE tblFailureModeCause " +
                                         "SET CauseDescription = @CauseDescription, PrevControl = @PrevControl, " +
                                         "Occurance = @Occurance, DetControl = @DetControl, Detection = @Detection, " +
                                         "RPN = @RPN " +
                                         "WHERE CauseID = @CauseID AND FailureModeID = @FailureModeID",con);

            update.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = newCauDesc;
            update.Parameters.Add("@PrevControl", SqlDbType.NVarChar).Value = newPrevDesc;
            update.Parameters.Add("@Occurance", SqlDbType.NVarChar).Value = newOcc;
            update.Parameters.Add("@DetControl", SqlDbType.NVarChar).Value = newDetCtrl;
            update.Parameters.Add("@Detection", SqlDbType.NVarChar).Value = newDet;
            update.Parameters.Add("@RPN", SqlDbType.Int).Value = newRPN;
            update.Parameters.Add("@CauseID", SqlDbType.Int).Value = CauseID;
            update.Parameters.Add("@FailureModeID", SqlDbType.Int).Value = FMID;

            return update;
        }

        public SqlCommand deleteCause(int CauseID, int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand delete = new SqlCommand("DELETE FROM tblFailureModeCause WHERE CauseID = " + CauseID + " AND FailureModeID = " + FMID,con);

            return delete;
        }

        /// <summary>
        /// Returns the largest CauseID stored under the failure mode. For example, causes 12, 15
        /// and 14 give 15.
        /// </summary>
        public int readNewCauseID(int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT MAX(CauseID) AS CurrCauseID FROM tblFailureModeCause" +
                                             " WHERE FailureModeID = " + FMID, con);

            // With no causes, MAX yields DBNull. Convert.ToInt32 throws InvalidCastException on
            // DBNull, and nothing here catches it.
            int curr = Convert.ToInt32(read.ExecuteScalar());

            return curr;
        }

        /// <summary>
        /// Builds an insert for a recommended action, linking it to its cause, FMEA and failure
        /// mode, with responsible user ID, dates, ratings, RPN, status and display order.
        /// </summary>
        public SqlCommand insertNewAction(int CauseID, int FmeaID, int FMID, string RecActDesc, int RespPer, string TargetDt, string ActTaken, string ActionDt, int Seve, int Occ, int Det, int RPN, int Status, int DispOrd)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand insert = new SqlCommand("INSERT INTO tblCauseAction" +
                                                    "(CauseID, FmeaID, FailureModeID, ReccActionDescription, ResponsiblePerson, TargetDate, ActionTaken, ActionDate, " +
                                                    "Severity, Occurance, Detection, RPN, CompletionStatus, DisplayOrder) " +
                                                    "VALUES(@CauseID, @FmeaID, @FailureModeID, @ReccActionDescription, @ResponsiblePerson, @TargetDate, @ActionTaken, @ActionDate, " +
                                                    "@Severity, @Occurance, @Detection, @RPN, @CompletionStatus, @DisplayOrder)", con);

                insert.Parameters.Add("@CauseID", SqlDbType.Int).Value = CauseID;
                insert.Parameters.Add("@FmeaID", SqlDbType.Int).Value = FmeaID;
                insert.Parameters.Add("@FailureModeID", SqlDbType.Int).Value = FMID;
                insert.Parameters.Add("@ReccActionDescription", SqlDbType.NVarChar).Value = RecActDesc;
                insert.Parameters.Add("@ResponsiblePerson", SqlDbType.Int).Value = RespPer;
                // Convert.ToDateTime parses the string with the current culture. An unparsable
                // string throws FormatException here, before any command exists. A null string
                // gives DateTime.MinValue, which is below the SQL DateTime range starting in 1753,
                // so running the command would fail.
                insert.Parameters.Add("@TargetDate", SqlDbType.DateTime).Value = Convert.ToDateTime(TargetDt) ;
                insert.Parameters.Add("@ActionTaken", SqlDbType.NVarChar).Value = ActTaken;
                insert.Parameters.Add("@ActionDate", SqlDbType.DateTime).Value = Convert.ToDateTime(ActionDt);
                insert.Parameters.Add("@Severity", SqlDbType.Int).Value = Seve;
                insert.Parameters.Add("@Occurance", SqlDbType.Int).Value = Occ;
                insert.Parameters.Add("@Detection", SqlDbType.Int).Value = Det;
                insert.Parameters.Add("@RPN", SqlDbType.Int).Value = RPN;
                insert.Parameters.Add("@CompletionStatus", SqlDbType.Int).Value = Status;
                insert.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;

                return insert;
            
        }

        /// <summary>
        /// Builds a full update of one action. A row is changed only when ActionID, CauseID, FmeaID
        /// and FMID all match. Ratings, RPN and status are formatted into the SQL text, while text
        /// and date values go in as parameters.
        /// </summary>
        public SqlCommand updateActionDtls(string newRecActDesc, int newRespPer, DateTime newTargetDt, string newActTaken, DateTime newActionDt, int newSeve, int newOcc, int newDet, int newRPN, int newStatus, int ActionID, int CauseID, int FmeaID, int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand update = new SqlCommand("UPDATE tblCauseAction SET " +
                                                "ReccActionDescription = @ReccActionDescriptionnew, " +
                                                "ResponsiblePerson = @ResponsiblePerson, " +
                                                "TargetDate = @targdate, " +
                                                "ActionTaken = @ActionTakennew, " +
                                                "ActionDate = @actidate, " +
                                                "Severity = " + newSeve + ", " +
                                                "Occurance = " + newOcc + ", " +
                                                "Detection = " + newDet + ", " +
                                                "RPN = " + newRPN + ", " +
                                                "CompletionStatus = " + newStatus + " " +
                                                "WHERE ActionID = " + ActionID + 
                                                " AND CauseID = " + CauseID +
                                                " AND FmeaID = " + FmeaID +
                                                " AND FailureModeID = " + FMID,con);

            // Parameters are matched by name, so the names added here must match the placeholders
            // in the SQL text exactly, including the "new" suffixes. The order in which they are
            // added does not matter.
            update.Parameters.Add("@ReccActionDescriptionnew", SqlDbType.NVarChar).Value = newRecActDesc;
            update.Parameters.Add("@ResponsiblePerson", SqlDbType.Int).Value = newRespPer;
            update.Parameters.Add("@ActionTakennew", SqlDbType.NVarChar).Value = newActTaken;
            update.Parameters.Add("@targdate", SqlDbType.DateTime).Value = newTargetDt;
            update.Parameters.Add("@actidate", SqlDbType.DateTime).Value = newActionDt; 

            return update;
        }

        /// <summary>
        /// Builds an update of only the action date of one action, identified by ActionID alone.
        /// The date is sent as text, so the server converts it.
        /// </summary>
        public SqlCommand updateActionDate(string actiondate, int actionid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand update = new SqlCommand("UPDATE tblCauseAction " +
                                               "SET ActionDate = @ActionDate " +
                                               "WHERE ActionID = " + actionid, con);

            update.Parameters.Add("@ActionDate", SqlDbType.NVarChar).Value = actiondate;

            return update;
        }

        /// <summary>
        /// Builds an update of only the target date of one action, identified by ActionID alone.
        /// The date is sent as text, as in updateActionDate.
        /// </summary>
        public SqlCommand updateTargetDate(string targetdate, int actionid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand update = new SqlCommand("UPDATE tblCauseAction " +
                                               "SET TargetDate = @TargetDate " +
                                               "WHERE ActionID = " + actionid, con);

            update.Parameters.Add("@TargetDate", SqlDbType.NVarChar).Value = targetdate;

            return update;
        }

        /// <summary>
        /// Builds a delete for one action. ActionID, CauseID and FMID must all match. FmeaID is not
        /// part of the filter.
        /// </summary>
        public SqlCommand deleteAction(int ActionID, int CauseID, int FMID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand delete = new SqlCommand("DELETE FROM tblCauseAction WHERE ActionID = " + ActionID + " AND CauseID = " + CauseID + " AND FailureModeID = " + FMID,con);

            return delete;
        }

        /// <summary>
        /// Returns an unfilled adapter over the name columns of every user. Because con is already
        /// open, Fill leaves it open after reading.
        /// </summary>
        public SqlDataAdapter readUserDtls()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT FirstName, LastName, DisplayName FROM tblUserMaster", con);

            dareadDtls = new SqlDataAdapter(read);

            return dareadDtls;
        }

        /// <summary>
        /// Runs the same user query as readUserDtls, but returns a live reader instead of an
        /// adapter.
        /// </summary>
        public SqlDataReader readUserDtlsDR()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT FirstName, LastName, DisplayName FROM tblUserMaster", con);

           readDtls = read.ExecuteReader();

            return readDtls;
        }

        /// <summary>
        /// Returns an unfilled adapter over the users whose display name matches the LIKE pattern.
        /// The pattern is used as given, with any wildcards supplied by the caller.
        /// </summary>
        public SqlDataAdapter searchCoreTeam(string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT FirstName, LastName, DisplayName FROM tblUserMaster WHERE DisplayName LIKE @DisplayName", con);
            search.Parameters.Add("@DisplayName", SqlDbType.NVarChar).Value = searchstr;

            dareadDtls = new SqlDataAdapter(search);

            return dareadDtls;
        }

        /// <summary>
        /// Runs the same display-name search as searchCoreTeam, but returns a live reader that must
        /// be closed before con runs another command.
        /// </summary>
        public SqlDataReader searchCoreTeamDR(string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT FirstName, LastName, DisplayName FROM tblUserMaster WHERE DisplayName LIKE @DisplayName", con);
            search.Parameters.Add("@DisplayName", SqlDbType.NVarChar).Value = searchstr;

            readDtls = search.ExecuteReader();


            return readDtls;
        }
        /// <summary>
        /// Joins users to core-team rows on UserID and returns each member's ID, role and names for
        /// one FMEA. Users with no core-team row for that FMEA are left out.
        /// </summary>
        public SqlDataReader readCoreTeam(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT tblFMEACoreTeam.UserID, tblFMEACoreTeam.Role, FirstName, LastName, DisplayName " +
                                                    "FROM tblUserMaster, tblFMEACoreTeam " +
                                                    "WHERE tblUserMaster.UserID = tblFMEACoreTeam.UserID " +
                                                    "AND FmeaID = " + FmeaID, con);

            readDtls = read.ExecuteReader();

            return readDtls;
        }

        /// <summary>
        /// Looks up a user's ID by exact display name. When no user matches, ExecuteScalar returns
        /// null and Convert.ToInt32(null) gives 0. When several match, the first row returned is
        /// used.
        /// </summary>
        public int readUserID(string DispName)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT UserID FROM tblUserMaster WHERE DisplayName = @DisplayName", con);
            read.Parameters.Add("@DisplayName", SqlDbType.NVarChar).Value = DispName;

            int UserID = Convert.ToInt32(read.ExecuteScalar());

            return UserID;
        }

        /// <summary>
        /// Looks up a display name by user ID. A missing user makes ExecuteScalar return null,
        /// which Convert.ToString turns into an empty string, not null.
        /// </summary>
        public string readDisplayName(int UserID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand read = new SqlCommand("SELECT DisplayName FROM tblUserMaster WHERE UserID = " + UserID, con);           

            string DispName = Convert.ToString(read.ExecuteScalar());

            return DispName;
        }

        /// <summary>
        /// Builds a delete that removes every core-team row of the FMEA at once, whatever the user
        /// or role.
        /// </summary>
        public SqlCommand deleteCoreTeam(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand delete = new SqlCommand("DELETE FROM tblFMEACoreTeam WHERE FmeaID = " + FmeaID,con);

            return delete;
        }

        /// <summary>
        /// Builds an insert of one core-team membership: an FMEA, a user ID and a free-text role.
        /// </summary>
        public SqlCommand insertCoreTeam(int FmeaID, int UserID, string Role)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand insert = new SqlCommand("INSERT INTO tblFMEACoreTeam" +
                                                        "(FmeaID, UserID, Role) " +
                                                        "VALUES(@FmeaID, @UserID, @Role)", con);

                insert.Parameters.Add("@FmeaID", SqlDbType.Int).Value = FmeaID;
                insert.Parameters.Add("@UserID", SqlDbType.Int).Value = UserID;
                insert.Parameters.Add("@Role", SqlDbType.NVarChar).Value = Role;

                return insert;
            
        }      

        /// <summary>
        /// Reads the full effect rows of one failure mode whose description matches the LIKE
        /// pattern. searchEffectID returns only the IDs, across all failure modes.
        /// </summary>
        public SqlDataReader searchEffect(int FMID, string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT * FROM tblFailureModeEffect WHERE FailureModeID = " + FMID + " AND EffectDescription LIKE @EffectDescription", con);
            search.Parameters.Add("@EffectDescription", SqlDbType.NVarChar).Value = searchstr;

            readDtls = search.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the full cause rows of one failure mode whose description matches the LIKE
        /// pattern.
        /// </summary>
        public SqlDataReader searchCause(int FMID, string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT * FROM tblFailureModeCause WHERE FailureModeID = " + FMID + " AND CauseDescription LIKE @CauseDescription", con);
            search.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = searchstr;

            readDtls = search.ExecuteReader();

            return readDtls;
        }

        /// <summary>
        /// Lists the distinct item IDs and descriptions whose description matches the LIKE pattern.
        /// </summary>
        public SqlDataReader advSearchForItem(string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT DISTINCT ItemID, ItemDescription FROM tblFMEAItemMaster WHERE ItemDescription LIKE @ItemDescription", con);
            // A null search string becomes an empty pattern. With no wildcard, LIKE then matches
            // only items whose description is itself empty.
            search.Parameters.Add("@ItemDescription", SqlDbType.NVarChar).Value = (object)searchstr ?? string.Empty;

            readDtls = search.ExecuteReader();

            return readDtls;
        }

        /// <summary>
        /// Lists the distinct function IDs and descriptions whose description matches the LIKE
        /// pattern. The search string is used as given.
        /// </summary>
        public SqlDataReader advSearchForFunc(string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT DISTINCT FunctionID, FunctionDescription FROM tblItemFunctionMaster WHERE FunctionDescription LIKE @FunctionDescription", con);
            search.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = searchstr;

            readDtls = search.ExecuteReader();

            return readDtls;
        }

        /// <summary>
        /// Lists the distinct requirement IDs and descriptions whose description matches the LIKE
        /// pattern. The search string is used as given.
        /// </summary>
        public SqlDataReader advSearchForReq(string searchstr)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand search = new SqlCommand("SELECT DISTINCT ReqID, ReqDescription FROM tblFunctionReqMaster WHERE ReqDescription LIKE @ReqDescription", con);
            search.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = searchstr;

            readDtls = search.ExecuteReader();

            return readDtls;
        }
    }
}

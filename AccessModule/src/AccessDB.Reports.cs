/*
 * Builds the database queries behind the FMEA rating tables, report headers and footers, custom
 * tags, dashboards, action follow-up, audit trail and access checks, all on the shared connection
 * `con`. Every method first opens `con` if it is closed and then leaves it open for later calls.
 * Reader methods run their query at once and also store the reader in the shared `readDtls` field,
 * so each such call replaces that field's reference. Insert, update and delete methods only build
 * and return an `OleDbCommand`; nothing changes in the database until the caller runs it. Text and
 * date values go through parameters, while integer IDs are joined into the SQL text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using ADOX;

namespace AccessModule
{
    public partial class AccessDB
    {
        #region Methods
        #region DesignFMEA Updation Methods
        /// <summary>
        /// Builds an update for the design occurrence row picked by Rank. A null text argument is
        /// stored as an empty string. The OleDb provider binds parameters by position, not by name,
        /// so the Add calls must stay in the same order as the placeholders in the SET clause.
        /// </summary>
        public OleDbCommand updateDesignOccurrence(string Likelihood_of_Failure, string Criteria_Life, string Criteria_Per_Item, String checkYN, int Rank)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            // Rank is an int, so it is concatenated as digits. For Rank 5 the clause reads "WHERE
            // Rank = 5", and every row with that Rank is updated.
            OleDbCommand cmd = new OleDbCommand("UPDATE tblDOccurrenceMaster SET Likelihood_of_Failure = @Likelihood_of_Failure, Criteria_Life = @Criteria_Life, Criteria_Per_Item = @Criteria_Per_Item, checkYN = @checkYN WHERE Rank = " + Rank, con);
            cmd.Parameters.Add("@Likelihood_of_Failure", OleDbType.VarChar).Value = Likelihood_of_Failure ?? "";
            cmd.Parameters.Add("@Criteria_Life", OleDbType.VarChar).Value = Criteria_Life ?? "";
            cmd.Parameters.Add("@Criteria_Per_Item", OleDbType.VarChar).Value = Criteria_Per_Item ?? "";
            cmd.Parameters.Add("@checkYN", OleDbType.VarChar).Value = checkYN ?? "";
            return cmd;
        }

        /// <summary>
        /// Same pattern as the occurrence update, but for the design detection table, keyed by
        /// Rating. The four parameters must be added in SET-clause order because OleDb binds by
        /// position.
        /// </summary>
        public OleDbCommand updateDesignDetection(string Detection, string Criteria, string Likelihood_of_Detection, String checkYN, int Rating)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("UPDATE tblDDetectionMaster SET Detection = @Detection, Criteria = @Criteria, Likelihood_of_Detection = @Likelihood_of_Detection, checkYN = @checkYN WHERE Rating = " + Rating, con);
            cmd.Parameters.Add("@Detection", OleDbType.VarChar).Value = Detection ?? "";
            cmd.Parameters.Add("@Criteria", OleDbType.VarChar).Value = Criteria ?? "";
            cmd.Parameters.Add("@Likelihood_of_Detection", OleDbType.VarChar).Value = Likelihood_of_Detection ?? "";
            cmd.Parameters.Add("@checkYN", OleDbType.VarChar).Value = checkYN ?? "";
            return cmd;
        }

        /// <summary>
        /// Returns a reader over every report-details row, with no filter. The reader is also kept
        /// in `readDtls`.
        /// </summary>
        public OleDbDataReader readReportDetails()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblReportDetails", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Filters by ReportName using a parameter. A null name is matched as an empty string, so
        /// it finds only rows whose ReportName is exactly empty.
        /// </summary>
        public OleDbDataReader readReportDetails(string ReportName)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblReportDetails WHERE ReportName = @ReportName", con);
            cmd.Parameters.Add("@ReportName", OleDbType.VarChar).Value = ReportName ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Parameter order matters: the three SET values come first and ReportName comes last,
        /// matching the placeholders, because OleDb ignores the names. The RevNo argument goes to
        /// the RevisionNo column. These are the same three columns that `readFooters` reads back.
        /// </summary>
        public OleDbCommand updateReportDetails(string DocumentNo, string RevNo, string RevDate, string ReportName)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("UPDATE tblReportDetails SET DocumentNo = @DocumentNo, RevisionNo = @RevisionNo, RevDate = @RevDate WHERE ReportName = @ReportName", con);
            cmd.Parameters.Add("@DocumentNo", OleDbType.VarChar).Value = DocumentNo ?? "";
            cmd.Parameters.Add("@RevisionNo", OleDbType.VarChar).Value = RevNo ?? "";
            cmd.Parameters.Add("@RevDate", OleDbType.VarChar).Value = RevDate ?? "";
            cmd.Parameters.Add("@ReportName", OleDbType.VarChar).Value = ReportName ?? "";
            return cmd;
        }
        #endregion DesignFMEA Updation Methods
        #region Audit Trail Purge Methods
        /// <summary>
        /// Builds a delete of audit rows dated strictly before `purgeDate`. Rows at exactly
        /// `purgeDate` are kept. For example, with a purge date of 1 March 00:00, a row at 1 March
        /// 00:00 stays and a row at 28 February 23:59 is removed.
        /// </summary>
        public OleDbCommand deleteAuditTrail(DateTime purgeDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblAuditTrail WHERE AuditDate < @purgedate", con);
            cmd.Parameters.Add("@purgedate", OleDbType.Date).Value = purgeDate;
            return cmd;
        }
        #endregion Audit Trail Purge Methods
        #region Reports
        /// <summary>
        /// Reads every custom tag definition. The values for each FMEA live separately in
        /// tblFMEATagValues and are joined to these rows by TagID.
        /// </summary>
        public OleDbDataReader readCustomFieldsDetails()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEATags", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// TagName is bound as given. Unlike most methods here, there is no null-to-empty
        /// replacement, so a null argument reaches the parameter unchanged.
        /// </summary>
        public OleDbCommand insertCustomFieldsDetails(string TagName)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFMEATags(TagName) VALUES(@TagName)", con);
            cmd.Parameters.Add("@TagName", OleDbType.VarChar).Value = TagName;
            return cmd;
        }

        /// <summary>
        /// Renames one tag, chosen by its integer TagID. A null name becomes an empty string.
        /// </summary>
        public OleDbCommand updateCustomFieldsDetails(string TagName, int TagID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("UPDATE tblFMEATags SET TagName = @TagName WHERE TagID = " + TagID, con);
            cmd.Parameters.Add("@TagName", OleDbType.VarChar).Value = TagName ?? "";
            return cmd;
        }
        /// <summary>
        /// Builds a delete of the tag definition only. Rows in tblFMEATagValues that use this TagID
        /// are not touched by this command.
        /// </summary>
        public OleDbCommand deleteCustomField(int TagID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblFMEATags WHERE TagID = " + TagID, con);
            return cmd;
        }

        /// <summary>
        /// DISTINCT collapses repeated values across all FMEAs for one tag. If two FMEAs both store
        /// the same text, the reader returns it once.
        /// </summary>
        public OleDbDataReader readTagValuesDetails(int TagID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT(TagValue) FROM tblFMEATagValues WHERE TagID = " + TagID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns every stored tag value of one FMEA, one row per stored value, across all tags.
        /// </summary>
        public OleDbDataReader readTagValuesDetailsForFmea(int FmeaID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEATagValues WHERE FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns one tag's value for one FMEA as a string, and never null. With no matching row,
        /// ExecuteScalar returns null, which is not DBNull, and Convert.ToString(null) gives an
        /// empty string. A NULL column value skips the conversion and also leaves "". The query
        /// runs twice: once for the check and once for the value.
        /// </summary>
        public String readTagValuesDetailsForFmeatag(int FmeaID,int Tagid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT TagValue FROM tblFMEATagValues WHERE FmeaID = " + FmeaID+" and TagID = "+Tagid, con);
                 String tagvalue="";
            if (cmd.ExecuteScalar()!= DBNull.Value )
                tagvalue = Convert.ToString ( cmd.ExecuteScalar());
           
            return tagvalue;
        }
        /// <summary>
        /// The parameters are added in column order: FmeaID, TagID, TagValue, because OleDb binds
        /// by position. TagValue is passed without null replacement.
        /// </summary>
        public OleDbCommand insertCustomFieldValues(int FmeaID, int TagID, string TagValue)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFMEATagValues(FmeaID, TagID, TagValue) VALUES(@FmeaID, @TagID, @TagValue)", con);
            cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
            cmd.Parameters.Add("@TagID", OleDbType.Integer).Value = TagID;
            cmd.Parameters.Add("@TagValue", OleDbType.VarChar).Value = TagValue;
            return cmd;
        }
        /// <summary>
        /// Deletes every tag value of the given FMEA at once, not one tag at a time.
        /// </summary>
        public OleDbCommand deleteCustomFieldValues(int FmeaID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblFMEATagValues WHERE FmeaID = " + FmeaID, con);
            return cmd;
        }
        #endregion
        #region Dashboard Methods
        #region FMEA Methods
        /// <summary>
        /// Lists the FMEA IDs whose core team includes the user. Each row is one membership, so the
        /// result depends on how many times the user is listed per FMEA.
        /// </summary>
        public OleDbDataReader searchFMEAId(int userId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT FmeaID FROM tblFMEACoreTeam WHERE UserID = " + userId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns the full master row or rows for one FMEA ID.
        /// </summary>
        public OleDbDataReader searchFMEADescription(int FMEAId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaID = " + FMEAId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Filters actions by cause, by CompletionStatus 1 and by responsible user. The user is
        /// matched against the ResponsiblePerson column by numeric ID.
        /// </summary>
        public OleDbDataReader searchActiveAction(int CauseId, int userId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE CauseID = " + CauseId + " and CompletionStatus=1 and ResponsiblePerson=" + userId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns the display names of every user except the given one.
        /// </summary>
        public OleDbDataReader searchOtherUsers(int userId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT DisplayName FROM tblUserMaster WHERE UserID <> " + userId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Same lookup as `searchOtherUsers`, but with equality, so it returns only the given
        /// user's display name.
        /// </summary>
        public OleDbDataReader searchUsers(int userId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT DisplayName FROM tblUserMaster WHERE UserID = " + userId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Finds user IDs by display name. If two users share a name, all of their IDs are
        /// returned, so the caller sees more than one row.
        /// </summary>
        public OleDbDataReader searchOtherUserId(string userName)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT UserID FROM tblUserMaster WHERE DisplayName = @DisplayName", con);
            cmd.Parameters.Add("@DisplayName", OleDbType.VarChar).Value = userName ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion FMEA Methods
        #region Action Methods
        /// <summary>
        /// Returns the listing columns for every FMEA, whatever its status.
        /// </summary>
        public OleDbDataReader searchFMEA()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT FmeaID,FmeaNo,FmeaDescription,SystemName,FmeaType FROM tblFMEAMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Same columns as `searchFMEA`, but only for FMEAs whose status is the literal 'Released'.
        /// </summary>
        public OleDbDataReader searchReleaseFMEA()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT FmeaID, FmeaNo, FmeaDescription, SystemName, FmeaType FROM tblFMEAMaster WHERE FmeaStatus = 'Released'", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Narrows the active-action filter to one failure mode and one cause, keeping rows with
        /// CompletionStatus 1.
        /// </summary>
        public OleDbDataReader readActiveActions1(int FMID, int causeId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE FailureModeID = " + FMID + " AND CauseID = " + causeId + " AND CompletionStatus = 1", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns the full user row or rows for one UserID.
        /// </summary>
        public OleDbDataReader readUserDetails(int UserID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblUserMaster WHERE UserID = " + UserID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns the first FmeaID for an FMEA number. When no FMEA has that number, ExecuteScalar
        /// returns null and Convert.ToInt32(null) gives 0, so a result of 0 means not found. A NULL
        /// FmeaID would instead make Convert throw.
        /// </summary>
        public int GetFmeaID(string Fmeanumber)
        {

            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT FmeaID FROM tblFMEAMaster WHERE FmeaNo = @FmeaNo", con);
            cmd.Parameters.Add("@FmeaNo", OleDbType.VarChar).Value = Fmeanumber ?? "";
            int fmeaid;
            fmeaid = Convert.ToInt32(cmd.ExecuteScalar());
            return fmeaid;
        }
        /// <summary>
        /// Like `readActiveActions1`, but it does not filter on cause, so it returns the
        /// CompletionStatus 1 actions for every cause of the failure mode.
        /// </summary>
        public OleDbDataReader readActiveActions(int FMID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE FailureModeID = " + FMID + " AND CompletionStatus = 1", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns the effect rows of a failure mode whose EffSeverity equals the given value.
        /// Passing the highest severity returns every effect that ties at that value.
        /// </summary>
        public OleDbDataReader getMaxEffectDescription(int EffSeverity, int FailureModeID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeEffect WHERE EffSeverity = " + EffSeverity + " AND FailureModeID = " + FailureModeID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns actions of one FMEA and one responsible user whose TargetDate is strictly before
        /// `CurrentDate`. If CurrentDate carries a time of day, a target earlier on the same day
        /// also counts as before it.
        /// </summary>
        public OleDbDataReader FindActionsOverdue(int FmeaID, int userId, DateTime CurrentDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + FmeaID + " AND ResponsiblePerson = " + userId + " AND TargetDate < @tardate", con);
            cmd.Parameters.Add("@tardate", OleDbType.Date).Value = CurrentDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Uses exact equality on TargetDate rather than a range. Only actions whose stored
        /// TargetDate equals `targetdate` to the instant are returned, so both values need the same
        /// time part.
        /// </summary>
        public OleDbDataReader FindActionsOverdue_email(int FmeaID, int userId, DateTime targetdate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + FmeaID + " AND ResponsiblePerson = " + userId + " AND TargetDate  = @tardate", con);
            cmd.Parameters.Add("@tardate", OleDbType.Date).Value = targetdate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion Action Methods
        #endregion
        #region Monitoring
        /// <summary>
        /// Returns every cause row of a failure mode, with all columns.
        /// </summary>
        public OleDbDataReader findRPN(int FailureModeID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeCause WHERE FailureModeID = " + FailureModeID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns the causes of a failure mode, highest RPN first. No second sort key is given, so
        /// the order among equal RPNs is not fixed.
        /// </summary>
        public OleDbDataReader SortRPN(int FailureModeID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT FailureModeID, CauseDescription, RPN,CauseID FROM tblFailureModeCause WHERE FailureModeID = " + FailureModeID + " ORDER BY RPN DESC", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion Monitoring
        #region ActionsDue
        /// <summary>
        /// Both date bounds are inclusive. If ToDate is 10 March 00:00 and ActionDate holds times,
        /// an action at 10 March 14:00 falls outside the range. The two date parameters must stay
        /// in from-then-to order.
        /// </summary>
        public OleDbDataReader readActionsSpecificUserForActionsClosed(int FmeaID, int UserID, DateTime FromDate, DateTime ToDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + FmeaID + " AND ResponsiblePerson = " + UserID + " AND ActionDate >= @actfrmdate AND ActionDate <= @acttodate", con);
            cmd.Parameters.Add("@actfrmdate", OleDbType.Date).Value = FromDate;
            cmd.Parameters.Add("@acttodate", OleDbType.Date).Value = ToDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Same inclusive range and parameter order as `readActionsSpecificUserForActionsClosed`,
        /// but applied to TargetDate, so it selects actions due within the window instead of
        /// actions taken within it.
        /// </summary>
        public OleDbDataReader readActionsSpecificUserForActionsDue(int FmeaID, int UserID, DateTime FromDate, DateTime ToDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + FmeaID + " AND ResponsiblePerson = " + UserID + " AND TargetDate >= @tarfrmdate AND TargetDate <= @tartodate", con);
            cmd.Parameters.Add("@tarfrmdate", OleDbType.Date).Value = FromDate;
            cmd.Parameters.Add("@tartodate", OleDbType.Date).Value = ToDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion ActionsDue

        #region Modification - 03-May-2011
        #region FMEAInfo
        /// <summary>
        /// Returns released FMEAs whose FmeaDate falls within the inclusive range from FromDate to
        /// ToDate. FmeaStatus must be the literal 'Released'.
        /// </summary>
        public OleDbDataReader readFMEABtwnDate(DateTime FromDate, DateTime ToDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAMaster WHERE FmeaDate >= @fmeafrmdate AND FmeaDate <= @fmeatodate AND FmeaStatus = 'Released'", con);
            cmd.Parameters.Add("@fmeafrmdate", OleDbType.Date).Value = FromDate;
            cmd.Parameters.Add("@fmeatodate", OleDbType.Date).Value = ToDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion FMEAInfo
        #region AuditTrail
        #region VisitHistory
        /// <summary>
        /// Returns audit entries for one FMEA within an inclusive date range. The two Date
        /// parameters bind in the order they appear.
        /// </summary>
        public OleDbDataReader readATFMEAVisitHistory(int FmeaID, DateTime FromDate, DateTime ToDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblAuditTrail WHERE FmeaID = " + FmeaID + " AND AuditDate >= @fromdate AND AuditDate <= @todate", con);
            cmd.Parameters.Add("@fromdate", OleDbType.Date).Value = FromDate;
            cmd.Parameters.Add("@todate", OleDbType.Date).Value = ToDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }


        /// <summary>
        /// Returns one user's audit entries within an inclusive date range.
        /// </summary>
        public OleDbDataReader readATMemberVisitHistory(int UserID, DateTime FromDate, DateTime ToDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblAuditTrail WHERE UserID = " + UserID + " AND AuditDate >= @frmdate AND AuditDate <= @todate", con);
            cmd.Parameters.Add("@frmdate", OleDbType.Date).Value = FromDate;
            cmd.Parameters.Add("@todate", OleDbType.Date).Value = ToDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion VisitHistory
        #region LoginHistory
        /// <summary>
        /// Groups audit rows by FMEA and keeps those whose latest entry is on or before the cutoff.
        /// For example, with a cutoff of 1 June, an FMEA last seen on 20 May is returned and one
        /// also seen on 3 June is not. An FMEA with no audit rows at all never appears.
        /// </summary>
        public OleDbDataReader readATUnvisitedFMEAs(DateTime UnvisitedDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT FmeaID, MAX(AuditDate) AS ADate FROM tblAuditTrail GROUP BY FmeaID HAVING MAX(AuditDate) <= @unvisteddatevar", con);
            cmd.Parameters.Add("@unvisteddatevar", OleDbType.Date).Value = UnvisitedDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns users who have no row at all in tblAuditTrail, whatever the dates.
        /// </summary>
        public OleDbDataReader readATInactiveLogins()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT * FROM tblUserMaster WHERE UserID NOT IN (SELECT UserID FROM tblAuditTrail)", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Each result row pairs a UserID with that user's latest AuditDate at or before the
        /// cutoff. Those two columns match the parameters of the (int, DateTime) overload below,
        /// which fetches the full audit rows for that entry.
        /// </summary>
        public OleDbDataReader readATInactiveLogins(DateTime UnvisitedDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            //AuditTrail Objects
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(AuditDate) AS MaxDate, UserID FROM tblAuditTrail GROUP BY(UserID) HAVING MAX(AuditDate) <= @UnvisitedDatevar", con);
            // Each user's latest entry is compared with the cutoff, so users also active after the
            // cutoff are left out.
            OleDbParameter param = new OleDbParameter("@UnvisitedDatevar", OleDbType.Date);
            // Set up as a standalone parameter object rather than through Add(name, type).Value,
            // with the same positional binding.
            param.Value = UnvisitedDate;
            cmd.Parameters.Add(param);
            readDtls = cmd.ExecuteReader();
            //AuditTrail End
            return readDtls;
        }
        /// <summary>
        /// Matches AuditDate exactly, so MaxDate must carry the same stored value. For example, a
        /// MaxDate taken from the grouped query above finds the entry or entries recorded at that
        /// instant.
        /// </summary>
        public OleDbDataReader readATInactiveLogins(int UserID, DateTime MaxDate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();

            //AuditTrail Objects
            OleDbCommand cmd1 = new OleDbCommand("SELECT * FROM tblAuditTrail WHERE UserID = " + UserID + " AND AuditDate = @maxdatevar", con);
            cmd1.Parameters.Add("@maxdatevar", OleDbType.Date).Value = MaxDate;

            readDtls = cmd1.ExecuteReader();
            //AuditTrail End
            return readDtls;
        }
        /// <summary>
        /// Rewrites AuditDate on every row whose date equals `realauditdate` exactly. The new value
        /// is bound as text and comes first, so its parameter must stay ahead of the Date parameter
        /// in the WHERE clause. A null string becomes empty.
        /// </summary>
        public OleDbCommand updateAuditTrail(string auditdate, DateTime realauditdate)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("UPDATE tblAuditTrail SET AuditDate = @newauditdate WHERE AuditDate = @auditdate", con);
            cmd.Parameters.Add("@newauditdate", OleDbType.VarChar).Value = auditdate ?? "";
            cmd.Parameters.Add("@auditdate", OleDbType.Date).Value = realauditdate;
            return cmd;
        }
        #endregion LoginHistory
        #region AuditReports
        /// <summary>
        /// Returns every audit entry of one FMEA, unordered and unfiltered by date.
        /// </summary>
        public OleDbDataReader readAuditTrail(int fmea_id)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblAuditTrail where FmeaID = " + fmea_id, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion AuditReports
        #endregion AuditTrail
        #endregion Modification - 03-May-2011
        #region Modification - 05-May-2011
        #region Header
        /// <summary>
        /// Returns every row of tblFileUploadPath, with no filter.
        /// </summary>
        public OleDbDataReader readCompanyLogo()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFileUploadPath", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion Header
        #region Footer
        /// <summary>
        /// Reads only the three footer columns that `updateReportDetails` writes, for one report
        /// name. A null name is matched as an empty string.
        /// </summary>
        public OleDbDataReader readFooters(string ReportName)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT DocumentNo, RevisionNo, RevDate FROM tblReportDetails WHERE ReportName = @ReportName", con);
            cmd.Parameters.Add("@ReportName", OleDbType.VarChar).Value = ReportName ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        #endregion Footer
        #region DatabaseFields
        /// <summary>
        /// Returns the largest existing ItemID, not a next one. For example, with IDs 3, 7 and 9 it
        /// returns 9. On an empty table MAX yields NULL, which Convert.ToInt32 cannot convert, so
        /// the call throws.
        /// </summary>
        public int readNewItemID()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(ItemID) AS CurrItemID FROM tblFMEAItemMaster", con);
            int itemId;
            itemId = Convert.ToInt32(cmd.ExecuteScalar());
            return itemId;
        }

        /// <summary>
        /// Same rule as `readNewItemID`: it returns the current largest FunctionID and throws when
        /// the table has no rows.
        /// </summary>
        public int readNewFuncID()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(FunctionID) AS CurrFuncID FROM tblItemFunctionMaster", con);
            int funcId;
            funcId = Convert.ToInt32(cmd.ExecuteScalar());
            return funcId;
        }

        /// <summary>
        /// Same rule as `readNewItemID`: it returns the largest ReqID and throws when the table has
        /// no rows.
        /// </summary>
        public int readNewReqID()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(ReqID) AS CurrReqID FROM tblFunctionReqMaster", con);
            int reqID;
            reqID = Convert.ToInt32(cmd.ExecuteScalar());
            return reqID;
        }

        /// <summary>
        /// Same rule as `readNewItemID`: it returns the largest FailureModeID and throws when the
        /// table has no rows.
        /// </summary>
        public int readNewFMID()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(FailureModeID) AS CurrFMID FROM tblReqFailureModeMaster", con);
            int failId;
            failId = Convert.ToInt32(cmd.ExecuteScalar());
            return failId;
        }

        /// <summary>
        /// Same rule as `readNewItemID`: it returns the largest CauseID and throws when the table
        /// has no rows.
        /// </summary>
        public int readNewCauID()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(CauseID) AS CurrCauID FROM tblFailureModeCause", con);
            int causeId;
            causeId = Convert.ToInt32(cmd.ExecuteScalar());
            return causeId;
        }
        #endregion DatabaseFields

        #region FMEACoreTeamMethod
        /// <summary>
        /// Returns the part links stored for one FMEA.
        /// </summary>
        public OleDbDataReader readFMEAPartIndex(int FmeaID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFMEAPartIndex WHERE FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Parameters are added in column order, PartID then FmeaID, matching positional binding.
        /// Adding the same pair twice is left to the table's own constraints.
        /// </summary>
        public OleDbCommand insertFMEAPartIndex(int PartID, int FmeaID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFMEAPartIndex(PartID, FmeaID) VALUES(@PartID, @FmeaID)", con);
            cmd.Parameters.Add("@PartID", OleDbType.Integer).Value = PartID;
            cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
            return cmd;
        }
        #endregion FMEACoreTeamMethod

        #region RelatedFMMethod
        /// <summary>
        /// A comma join on FmeaID that keeps only items of FMEAs whose status is 'Released'. An
        /// item whose FMEA is missing from the master table is dropped.
        /// </summary>
        public OleDbDataReader readAllItemDetails()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT tblFMEAItemMaster.ItemID, tblFMEAItemMaster.FmeaID, tblFMEAItemMaster.ItemDescription, tblFMEAItemMaster.DisplayOrder FROM tblFMEAItemMaster, tblFMEAMaster WHERE tblFMEAMaster.FmeaID = tblFMEAItemMaster.FmeaID AND FmeaStatus = 'Released'", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Joins related-failure-mode rows to their master rows by FailureModeID to add the
        /// description. The FmeaID filter is written without a table name.
        /// </summary>
        public OleDbDataReader readRelatedFMDetails(int FmeaID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT tblRelatedFailureMode.RelatedFMID, tblRelatedFailureMode.FailureModeID, tblReqFailureModeMaster.FailureModeDescription, tblRelatedFailureMode.Narration FROM tblRelatedFailureMode, tblReqFailureModeMaster WHERE FmeaID = " + FmeaID + " AND tblRelatedFailureMode.FailureModeID = tblReqFailureModeMaster.FailureModeID", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// The four parameters follow the column order FmeaID, FailureModeID, Narration,
        /// DisplayOrder. Narration is passed without null replacement.
        /// </summary>
        public OleDbCommand insertRelatedFMDetails(int FmeaID, int FailureModeID, string Narration, int DispOrd)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("INSERT INTO tblRelatedFailureMode(FmeaID, FailureModeID, Narration, DisplayOrder) VALUES (@FmeaID, @FailureModeID, @Narration, @DisplayOrder)", con);
            cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
            cmd.Parameters.Add("@FailureModeID", OleDbType.Integer).Value = FailureModeID;
            cmd.Parameters.Add("@Narration", OleDbType.VarChar).Value = Narration;
            cmd.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
            return cmd;
        }

        /// <summary>
        /// Removes every related-failure-mode link of the given FMEA and failure-mode pair,
        /// including duplicates of that pair.
        /// </summary>
        public OleDbCommand deleteRelatedFMDetails(int FmeaID, int FailureModeID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblRelatedFailureMode WHERE FmeaID = " + FmeaID + " AND FailureModeID = " + FailureModeID, con);
            return cmd;
        }
        #endregion RelatedFMMethod

        #region AccessPrivilegeMethods
        /// <summary>
        /// Returns the user's role in one FMEA's core team, or "" when they are not on it, because
        /// ExecuteScalar gives null with no rows. A NULL Role also comes back as "", since DBNull
        /// turns into an empty string. The query runs a second time to fetch the value.
        /// </summary>
        public string readUserRole(int FmeaID, int UserID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT Role FROM tblFMEACoreTeam WHERE FmeaID = " + FmeaID + " AND UserID = " + UserID, con);
            string role = "";
            if (cmd.ExecuteScalar() == null)
                role = "";
            else
                role = cmd.ExecuteScalar().ToString();

            return role;
        }

        /// <summary>
        /// Returns -1 only when a row exists and its EditPriviledge is NULL. With no row,
        /// ExecuteScalar gives null, which is not DBNull, so the else branch runs and
        /// Convert.ToInt32(null) gives 0. Any other value is converted to an int.
        /// </summary>
        public int readFmeaPriviledges(int FmeaID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT EditPriviledge FROM tblFMEAEditPriviledges WHERE FmeaID = " + FmeaID, con);
            int Priviledges = -1;
            if (cmd.ExecuteScalar() == DBNull.Value)
                Priviledges = -1;
            else
                Priviledges = Convert.ToInt32(cmd.ExecuteScalar());
            return Priviledges;
        }
        #endregion AccessPrivilegeMethods
        #region AuditTrial Methods
        /// <summary>
        /// Builds the insert for one audit entry. AuditDate is bound as text rather than a date,
        /// and its format must be one the database can store in that column. The parameter order
        /// follows the column list.
        /// </summary>
        public OleDbCommand insertAuditTrailDetails(int UserID, int FmeaID, string AuditDate, int AuditActionEvent)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmd = new OleDbCommand("INSERT INTO tblAuditTrail(UserID, FmeaID, AuditDate, AuditActionEvent) VALUES (@UserID, @FmeaID, @AuditDate, @AuditActionEvent)", con);
            cmd.Parameters.Add("@UserID", OleDbType.Integer).Value = UserID;
            cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
            cmd.Parameters.Add("@AuditDate", OleDbType.VarChar).Value = AuditDate;
            cmd.Parameters.Add("@AuditActionEvent", OleDbType.Integer).Value = AuditActionEvent;
            return cmd;
        }
        #endregion AuditTrail Methods
        #endregion
        #endregion Methods
    }
}

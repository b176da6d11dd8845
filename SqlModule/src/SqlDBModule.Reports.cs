/*
 * Builds and runs SQL over one shared connection, con, for FMEA report queries, latest-ID lookups,
 * display-order updates, audit-trail writes, analysis-tool rows and control-plan inserts. Every
 * method first opens con when its State is Closed and leaves it open afterwards, so closing the
 * connection is left to the rest of the class. Reader methods store their reader in the shared
 * field readDtls and also return it, so a caller must close one reader before asking for another
 * unless the connection allows several active result sets. Methods that return a SqlCommand only
 * build it, and the caller runs it. Scalar and display-order methods execute at once.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace SqlModule
{
    public partial class SqlDBModule
    {
        //Actions that are overdue - Functions for Email Notification
        public SqlDataReader FindActionsOverdue_email(int FmeaID, int userId, DateTime targetdate)
        {
            // Only the Closed state triggers Open, and any other state is passed through. The
            // connection stays open on return so that the returned reader can go on reading.
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // TargetDate is compared with = on the full DateTime. A row matches only when its
            // stored value, time of day included, equals targetdate exactly. A targetdate with a
            // time part misses rows stored at midnight, and the reverse is also true.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + FmeaID + " AND ResponsiblePerson = " + userId + " AND TargetDate  = @tardate", con);
            cmd.Parameters.Add("@tardate", System.Data.SqlDbType.DateTime).Value = targetdate;
            // The reader is kept in readDtls as well as returned. The next reader method called on
            // this class overwrites that field, so callers should hold on to the returned value.
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        //Find RPN
        public SqlDataReader findRPN(int FailureModeID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Reads every column of every cause row for the failure mode. A FailureModeID with no
            // rows gives an empty reader, not an error.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFailureModeCause WHERE FailureModeID = " + FailureModeID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        //Sort RPN in descending order
        public SqlDataReader SortRPN(int FailureModeID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Rows come back with the highest RPN first. Rows with equal RPN have no defined order
            // among themselves, because RPN is the only sort key. Only the four listed columns
            // exist in the reader, so access by name or index must stay within them.
            SqlCommand cmd = new SqlCommand("SELECT FailureModeID, CauseDescription, RPN,CauseID FROM tblFailureModeCause WHERE FailureModeID = " + FailureModeID + " ORDER BY RPN DESC", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        //-----------Reports starts---------------

        //Read open / closed actions for a specific user
        public SqlDataReader readActionsSpecificUserForActionsClosed(int FmeaID, int UserID, DateTime FromDate, DateTime ToDate)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Both bounds are inclusive and compare full DateTime values. If ActionDate holds a
            // time of day, a ToDate at midnight leaves out actions later on that last day. A
            // FromDate later than ToDate gives an empty reader.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + FmeaID + " AND ResponsiblePerson = " + UserID + " AND ActionDate >= @frmdate AND ActionDate <= @todate", con);
            cmd.Parameters.Add("@frmdate", System.Data.SqlDbType.DateTime).Value = FromDate;
            cmd.Parameters.Add("@todate", System.Data.SqlDbType.DateTime).Value = ToDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        //Read open / closed actions for a specific user
        public SqlDataReader readActionsSpecificUserForActionsDue(int FmeaID, int UserID, DateTime FromDate, DateTime ToDate)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Uses the same FMEA and user filter as the closed-actions report, but the window
            // applies to TargetDate instead of ActionDate. An action can therefore appear in one
            // of the two reports and not in the other.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + FmeaID + " AND ResponsiblePerson = " + UserID + " AND TargetDate >= @frmdate AND TargetDate <= @todate", con);
            cmd.Parameters.Add("@frmdate", System.Data.SqlDbType.DateTime).Value = FromDate;
            cmd.Parameters.Add("@todate", System.Data.SqlDbType.DateTime).Value = ToDate;            
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        //FMEAs created in a period
        public SqlDataReader readFMEABtwnDate(DateTime FromDate, DateTime ToDate)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Only FMEAs whose FmeaStatus is exactly 'Released' are returned. The FmeaDate bounds
            // are inclusive on both ends.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaDate >= @frmdate AND FmeaDate <= @todate AND FmeaStatus = 'Released'", con);
            cmd.Parameters.Add("@frmdate", System.Data.SqlDbType.DateTime).Value = FromDate;
            cmd.Parameters.Add("@todate", System.Data.SqlDbType.DateTime).Value = ToDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        //Report on visits to an FMEA in a date range
        public SqlDataReader readATFMEAVisitHistory(int FmeaID, DateTime FromDate, DateTime ToDate)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns the raw audit rows for one FMEA in the window, one row per recorded event.
            // Repeated visits by the same user appear as separate rows.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblAuditTrail WHERE FmeaID = " + FmeaID + " AND AuditDate >= @frmdate AND AuditDate <= @todate", con);
            cmd.Parameters.Add("@frmdate", System.Data.SqlDbType.DateTime).Value = FromDate;
            cmd.Parameters.Add("@todate", System.Data.SqlDbType.DateTime).Value = ToDate;
            readDtls = cmd.ExecuteReader();

            return readDtls;
        }

        //Audit Trail of a specific member
        public SqlDataReader readATMemberVisitHistory(int UserID, DateTime FromDate, DateTime ToDate)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Counterpart of the FMEA visit report, keyed on the user. Only UserID and AuditDate
            // are filtered, so rows written by the insertAuditTrailDetails overload without an
            // FmeaID are included too.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblAuditTrail WHERE UserID = " + UserID + " AND AuditDate >= @frmdate AND AuditDate <= @todate", con);
            cmd.Parameters.Add("@frmdate", System.Data.SqlDbType.DateTime).Value = FromDate;
            cmd.Parameters.Add("@todate", System.Data.SqlDbType.DateTime).Value = ToDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        //Unvisited FMEAs
        public SqlDataReader readATUnvisitedFMEAs(DateTime UnvisitedDate)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Each FMEA's latest audit date is compared with the cutoff, so an FMEA visited once
            // before the cutoff and once after it is left out. FMEAs with no audit rows never form
            // a group and so never appear. All rows with a NULL FmeaID fall together into one
            // group.
            SqlCommand cmd = new SqlCommand("SELECT FmeaID, MAX(AuditDate) AS ADate FROM tblAuditTrail GROUP BY FmeaID HAVING MAX(AuditDate) <= @auditdate", con);
            cmd.Parameters.Add("@auditdate", System.Data.SqlDbType.DateTime).Value = UnvisitedDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }


        //Inactive Logins
        public SqlDataReader readATInactiveLogins()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Lists users who have no audit row at all, whatever its date. Both
            // insertAuditTrailDetails overloads here always supply a UserID. Under SQL's NULL
            // rules, a single NULL UserID in tblAuditTrail would make NOT IN exclude every user.
            SqlCommand cmd = new SqlCommand("SELECT DISTINCT * FROM tblUserMaster WHERE UserID NOT IN (SELECT UserID FROM tblAuditTrail)", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        //Inactive Logins
        public SqlDataReader readATInactiveLogins(DateTime UnvisitedDate)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Gives the users whose latest audit date is at or before the cutoff, with that date.
            SqlCommand cmd = new SqlCommand("SELECT MAX(AuditDate) AS MaxDate, UserID FROM tblAuditTrail GROUP BY(UserID) HAVING MAX(AuditDate) <= @auditdate", con);
            // The cutoff is inclusive, so a user whose latest entry falls exactly on UnvisitedDate
            // is reported. Users who were never audited form no group, and only the parameterless
            // overload lists them.
            cmd.Parameters.Add("@auditdate", System.Data.SqlDbType.DateTime).Value = UnvisitedDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Fetches one user's audit rows whose AuditDate equals MaxDate exactly. A MaxDate value
        /// read from the grouped overload and passed back unchanged matches those rows, and several
        /// rows sharing that timestamp all come back. Both overloads share con, so the grouped
        /// reader must be closed before this runs, unless the connection allows multiple active
        /// result sets.
        /// </summary>
        public SqlDataReader readATInactiveLogins(int UserID, DateTime MaxDate)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            SqlCommand cmd = new SqlCommand("SELECT * FROM tblAuditTrail WHERE UserID = " + UserID + " AND AuditDate = @maxdate", con);
            cmd.Parameters.Add("@maxdate", System.Data.SqlDbType.DateTime).Value = MaxDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }


        //-----------Reports end---------------


        public SqlDataReader readCompanyLogo()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns every row of the upload path table with no filter, leaving the choice of row
            // and column to the caller.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFileUploadPath", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        public SqlDataReader readFooters(string ReportName)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // ReportName is matched exactly through an NVarChar parameter. An unknown name gives
            // an empty reader, so callers must check Read before taking DocumentNo, RevisionNo or
            // RevDate.
            SqlCommand cmd = new SqlCommand("SELECT DocumentNo, RevisionNo, RevDate FROM tblReportDetails WHERE ReportName = @ReportName", con);
            cmd.Parameters.Add("@ReportName", System.Data.SqlDbType.NVarChar).Value = ReportName;
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        public int readNewItemID()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns the current highest ItemID, not a fresh one. Right after an item insert,
            // this is that item's ID only if no other insert came in between. On an empty table
            // MAX gives NULL and ExecuteScalar returns DBNull.Value, for which Convert.ToInt32
            // throws InvalidCastException.
            SqlCommand cmd = new SqlCommand("SELECT MAX(ItemID) AS CurrItemID FROM tblFMEAItemMaster", con);
            int readDtls = Convert.ToInt32(cmd.ExecuteScalar());
            return readDtls;
        }

        public int readNewFuncID()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Uses the same MAX pattern over FunctionID. For example, with FunctionIDs 3, 7 and 12
            // present, the method returns 12.
            SqlCommand cmd = new SqlCommand("SELECT MAX(FunctionID) AS CurrFuncID FROM tblItemFunctionMaster", con);
            int readDtls = Convert.ToInt32(cmd.ExecuteScalar());
            return readDtls;
        }

        public int readNewReqID()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Uses the same MAX pattern over ReqID, and an empty table behaves as described for
            // readNewItemID.
            SqlCommand cmd = new SqlCommand("SELECT MAX(ReqID) AS CurrReqID FROM tblFunctionReqMaster", con);
            int readDtls = Convert.ToInt32(cmd.ExecuteScalar());
            return readDtls;
        }

        public int readNewFMID()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Uses the same MAX pattern over FailureModeID in the failure mode master table.
            SqlCommand cmd = new SqlCommand("SELECT MAX(FailureModeID) AS CurrFMID FROM tblReqFailureModeMaster", con);
            int readDtls = Convert.ToInt32(cmd.ExecuteScalar());
            return readDtls;
        }

        public int readNewCauID()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Uses the same MAX pattern over CauseID in the cause table that findRPN and SortRPN
            // read.
            SqlCommand cmd = new SqlCommand("SELECT MAX(CauseID) AS CurrCauID FROM tblFailureModeCause", con);
            int readDtls = Convert.ToInt32(cmd.ExecuteScalar());
            return readDtls;
        }


        ////////////////////////////////////////////////////////////
        //tblFMEAPartIndex
        ////////////////////////////////////////////////////////////

        public SqlDataReader readFMEAPartIndex(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns every part index row linked to the FMEA, or an empty reader when there are
            // none.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFMEAPartIndex WHERE FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        public SqlCommand insertFMEAPartIndex(int PartID, int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Only builds the insert, so no row exists until the caller executes the returned
            // command. Running it twice inserts the same pair twice unless the table itself
            // forbids duplicates.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblFMEAPartIndex(PartID, FmeaID) VALUES(@PartID, @FmeaID)", con);
            cmd.Parameters.Add("@PartID", System.Data.SqlDbType.Int).Value = PartID;
            cmd.Parameters.Add("@FmeaID", System.Data.SqlDbType.Int).Value = FmeaID;
            return cmd;

        }

        ////////////////////////////////////////////////////////////
        //tblFMEAItemMaster
        ////////////////////////////////////////////////////////////

        public SqlDataReader readAllItemDetails()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // The comma join on FmeaID keeps only items whose parent FMEA is Released. Items of
            // FMEAs in other states, or with no matching master row, are dropped.
            SqlCommand cmd = new SqlCommand("SELECT tblFMEAItemMaster.ItemID, tblFMEAItemMaster.FmeaID, tblFMEAItemMaster.ItemDescription, tblFMEAItemMaster.DisplayOrder FROM tblFMEAItemMaster, tblFMEAMaster WHERE tblFMEAMaster.FmeaID = tblFMEAItemMaster.FmeaID AND FmeaStatus = 'Released'", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        ////////////////////////////////////////////////////////////
        //tblRelatedFailureMode
        ////////////////////////////////////////////////////////////

        public SqlDataReader readRelatedFMDetails(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Joins each related link to its failure mode to pick up the description. A link whose
            // FailureModeID has no master row is left out of the result, and no ORDER BY is
            // applied.
            SqlCommand cmd = new SqlCommand("SELECT tblRelatedFailureMode.RelatedFMID, tblRelatedFailureMode.FailureModeID, tblReqFailureModeMaster.FailureModeDescription, tblRelatedFailureMode.Narration FROM tblRelatedFailureMode, tblReqFailureModeMaster WHERE FmeaID = " + FmeaID + " AND tblRelatedFailureMode.FailureModeID = tblReqFailureModeMaster.FailureModeID", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        public SqlCommand insertRelatedFMDetails(int FmeaID, int FailureModeID, string Narration, int DispOrd)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // DisplayOrder is stored with the link. readRelatedFMDetails does not sort by it, so
            // any ordering by that column is up to the caller.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblRelatedFailureMode(FmeaID, FailureModeID, Narration, DisplayOrder) VALUES (@FmeaID, @FailureModeID, @Narration, @DisplayOrder)", con);
            cmd.Parameters.Add("@FmeaID", System.Data.SqlDbType.Int).Value = FmeaID;
            cmd.Parameters.Add("@FailureModeID", System.Data.SqlDbType.Int).Value = FailureModeID;
            cmd.Parameters.Add("@Narration", System.Data.SqlDbType.NVarChar).Value = Narration;
            cmd.Parameters.Add("@DisplayOrder", System.Data.SqlDbType.Int).Value = DispOrd;
            return cmd;
           
        }

        public SqlCommand deleteRelatedFMDetails(int FmeaID, int FailureModeID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Removes every link for this FMEA and failure mode pair, duplicates included, once
            // the caller executes the command.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblRelatedFailureMode WHERE FmeaID = " + FmeaID + " AND FailureModeID = " + FailureModeID, con);
            return cmd;
        }


        ////////////////////////////////////////////////////////////
        //tblFMEACoreTeam / tblFMEAEditPriviledges
        ////////////////////////////////////////////////////////////

        public string readUserRole(int FmeaID, int UserID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // When a row exists, ExecuteScalar runs the query twice: once for the null test and
            // once for the value. With no core-team row the result is null and the role stays
            // empty. A NULL Role returns DBNull, whose ToString is also an empty string, so both
            // cases give an empty string.
            SqlCommand cmd = new SqlCommand("SELECT Role FROM tblFMEACoreTeam WHERE FmeaID = " + FmeaID + " AND UserID = " + UserID, con);
            string FmeaRole = "";
            if (cmd.ExecuteScalar() != null)
                FmeaRole = cmd.ExecuteScalar().ToString();
            else
                FmeaRole = "";
            return FmeaRole;
        }

        public int readFmeaPriviledges(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            SqlCommand cmd = new SqlCommand("SELECT EditPriviledge FROM tblFMEAEditPriviledges WHERE FmeaID = " + FmeaID, con);
            int FmeaPriv = -1;
            // If the FMEA has no row, ExecuteScalar returns null, which is not DBNull.Value, so
            // Convert.ToInt32(null) yields 0. Only a row whose EditPriviledge is NULL gives -1.
            // With several rows, the first row's value is used.
            if (cmd.ExecuteScalar()!=System.DBNull.Value)
                FmeaPriv = Convert.ToInt32(cmd.ExecuteScalar());
            else
                FmeaPriv = -1;

            return FmeaPriv;
        }

        ////////////////////////////////////////////////////////////
        //tblAuditTrail
        ////////////////////////////////////////////////////////////

        public SqlCommand insertAuditTrailDetails(int UserID, int FmeaID, string AuditDate, int AuditActionEvent)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            SqlCommand cmd = new SqlCommand("INSERT INTO tblAuditTrail(UserID, FmeaID, AuditDate, AuditActionEvent) VALUES (@UserID, @FmeaID, @AuditDate, @AuditActionEvent)", con);
            cmd.Parameters.Add("@UserID", System.Data.SqlDbType.Int).Value = UserID;
            cmd.Parameters.Add("@FmeaID", System.Data.SqlDbType.Int).Value = FmeaID;
            // AuditDate arrives as text and is parsed with the current culture before the command
            // is returned. An unparsable string therefore throws FormatException here, not when
            // the command runs.
            cmd.Parameters.Add("@AuditDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(AuditDate);
            cmd.Parameters.Add("@AuditActionEvent", System.Data.SqlDbType.Int).Value = AuditActionEvent;
            return cmd;

        }

        public SqlCommand insertAuditTrailDetails(int UserID, string AuditDate, int AuditActionEvent)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // This overload leaves FmeaID out of the column list, so that column takes whatever
            // the table supplies for it. readATMemberVisitHistory still returns these rows,
            // because it filters on UserID and date alone.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblAuditTrail(UserID, AuditDate, AuditActionEvent) VALUES (@UserID, @AuditDate, @AuditActionEvent)", con);
            cmd.Parameters.Add("@UserID", System.Data.SqlDbType.Int).Value = UserID;
            cmd.Parameters.Add("@AuditDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(AuditDate);
            cmd.Parameters.Add("@AuditActionEvent", System.Data.SqlDbType.Int).Value = AuditActionEvent;
            return cmd;

        }



        ////////////////////////////////////////////////////////////
        //tblFMEAMaster
        ////////////////////////////////////////////////////////////

        public SqlDataReader readAllFMEA()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Reads every FMEA regardless of status, unlike the report queries that keep only
            // Released ones.
            SqlCommand cmd = new SqlCommand("Select * from tblFMEAMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        ////////////////////////////////////////////////////////////
        //tblFMEAItemMaster
        ////////////////////////////////////////////////////////////

        public SqlDataReader readItemHavingDisplayOrder_0()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Lists items across all FMEAs whose DisplayOrder is 0. update_DisplayOrder_Item can
            // then set a position for each one by its ItemID and FmeaID.
            SqlCommand cmd = new SqlCommand("Select * from tblFMEAItemMaster where DisplayOrder=0", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        ////////////////////////////////////////////////////////////
        //tblItemFunctionMaster
        ////////////////////////////////////////////////////////////

        public SqlDataReader readFunctionHavingDisplayOrder_0()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Lists functions with DisplayOrder 0 across all items, for positioning with
            // update_DisplayOrder_Function.
            SqlCommand cmd = new SqlCommand("Select * from tblItemFunctionMaster where DisplayOrder=0", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }


        ////////////////////////////////////////////////////////////
        //tblFunctionReqMaster
        ////////////////////////////////////////////////////////////

        public SqlDataReader readRequirmentHavingDisplayOrder_0()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Lists requirements with DisplayOrder 0 across all functions, for positioning with
            // update_DisplayOrder_Requirment.
            SqlCommand cmd = new SqlCommand("Select * from tblFunctionReqMaster where DisplayOrder=0", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        ////////////////////////////////////////////////////////////
        //tblReqFailureModeMaster
        ////////////////////////////////////////////////////////////

        public SqlDataReader readFailureModeHavingDisplayOrder_0()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Lists failure modes with DisplayOrder 0 across all requirements, for positioning
            // with update_DisplayOrder_FM.
            SqlCommand cmd = new SqlCommand("Select * from tblReqFailureModeMaster where DisplayOrder=0", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        ////////////////////////////////////////////////////////////
        //update DisplayOrder
        ////////////////////////////////////////////////////////////

        public void update_DisplayOrder_Item(int FMEAId, int ItemId, int displayOrder)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Runs at once, unlike the insert builders. It changes only the row matching both
            // ItemID and FmeaID, so a mismatched pair updates nothing and raises no error.
            SqlCommand cmd = new SqlCommand("Update tblFMEAItemMaster set DisplayOrder=" + displayOrder + " where ItemID=" + ItemId + " and FmeaID=" + FMEAId, con);
            cmd.ExecuteNonQuery();
        }

        public void update_DisplayOrder_Function(int ItemId, int FunId, int displayOrder)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // For example, a call with ItemId 4, FunId 9 and displayOrder 2 sets DisplayOrder to 2
            // for FunctionID 9 only if that function belongs to ItemID 4. Otherwise zero rows
            // change.
            SqlCommand cmd = new SqlCommand("Update tblItemFunctionMaster set DisplayOrder=" + displayOrder + " where FunctionID=" + FunId + " and ItemID=" + ItemId, con);
            cmd.ExecuteNonQuery();
        }

        public void update_DisplayOrder_Requirment(int FunId, int ReqId, int displayOrder)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Requires both ReqID and FunctionID to match; a requirement under a different
            // function stays unchanged.
            SqlCommand cmd = new SqlCommand("Update tblFunctionReqMaster set DisplayOrder=" + displayOrder + " where ReqID=" + ReqId + " and FunctionID=" + FunId, con);
            cmd.ExecuteNonQuery();
        }

        public void update_DisplayOrder_FM(int ReqId, int FMId, int displayOrder)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Requires both FailureModeID and ReqID to match before the new position is written.
            SqlCommand cmd = new SqlCommand("Update tblReqFailureModeMaster set DisplayOrder=" + displayOrder + " where FailureModeID=" + FMId + " and ReqID=" + ReqId, con);
            cmd.ExecuteNonQuery();
        }

        ////////////////////////////////////////////////////////////
        //read details based on ID
        ////////////////////////////////////////////////////////////

        public SqlCommand read_ItemDtls(int itemId)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns the command without running it, so the caller picks how to execute it. The
            // item is found by ItemID alone, with no FmeaID check.
            SqlCommand cmd = new SqlCommand("Select * from tblFMEAItemMaster where ItemID=@itemId", con);
            cmd.Parameters.Add("@itemId", System.Data.SqlDbType.Int).Value = itemId;
            return cmd;
        }

        public SqlCommand read_FunDtls(int funId)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Finds the function by FunctionID alone and leaves execution to the caller.
            SqlCommand cmd = new SqlCommand("Select * from tblItemFunctionMaster where FunctionID=@funId", con);
            cmd.Parameters.Add("@funId", System.Data.SqlDbType.Int).Value = funId;
            return cmd;
        }

        public SqlCommand read_ReqDtls(int reqId)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Finds the requirement by ReqID alone and leaves execution to the caller.
            SqlCommand cmd = new SqlCommand("Select * from tblFunctionReqMaster where ReqID=@reqId", con);
            cmd.Parameters.Add("@reqId", System.Data.SqlDbType.Int).Value = reqId;
            return cmd;
        }

        public SqlCommand read_FMDtls(int FMId)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Finds the failure mode by FailureModeID alone and leaves execution to the caller.
            SqlCommand cmd = new SqlCommand("Select * from tblReqFailureModeMaster where FailureModeID=@FMId", con);
            cmd.Parameters.Add("@FMId", System.Data.SqlDbType.Int).Value = FMId;
            return cmd;
        }

        ////////////////////////////////////////////////////////////
        //tblAnalysisTool
        ////////////////////////////////////////////////////////////

        public SqlCommand insertEventTreeAnalysisTool(int FmeaID, string Name, string AnalysisType, string Data)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Builds an insert keyed by FmeaID, Name and AnalysisType, with Data bound as NVarChar
            // text. Nothing here stops a second row with the same key, and
            // readEventTreeAnalysisTool would then return both rows.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblAnalysisTool(FmeaID,Name,AnalysisType,Data) VALUES(@FmeaID,@Name,@AnalysisType,@Data)", con);
            cmd.Parameters.Add("@FmeaID", System.Data.SqlDbType.Int).Value = FmeaID;
            cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar).Value = Name;
            cmd.Parameters.Add("@AnalysisType", System.Data.SqlDbType.NVarChar).Value = AnalysisType;
            cmd.Parameters.Add("@Data", System.Data.SqlDbType.NVarChar).Value = Data;
            return cmd;

        }

        public SqlCommand updateEventTreeAnalysisTool(int FmeaID, string Name, string AnalysisType, string Data)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Only Data changes, and the row is located by FmeaID, Name and AnalysisType. If no
            // such row exists, the command affects zero rows and inserts nothing. A caller
            // therefore needs to read first and then choose between this method and
            // insertEventTreeAnalysisTool.
            SqlCommand cmd = new SqlCommand("UPDATE tblAnalysisTool SET Data = @Data WHERE FmeaID = @FmeaID AND Name = @Name AND AnalysisType = @AnalysisType", con);
            cmd.Parameters.Add("@Data", System.Data.SqlDbType.NVarChar).Value = Data;
            cmd.Parameters.Add("@FmeaID", System.Data.SqlDbType.Int).Value = FmeaID;
            cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar).Value = Name;
            cmd.Parameters.Add("@AnalysisType", System.Data.SqlDbType.NVarChar).Value = AnalysisType;
            return cmd;

        }
        public SqlDataReader readEventTreeAnalysisTool(int FmeaID, string Name, string AnalysisType)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Matches the same three-part key as the update. The reader holds the saved Data for
            // one named analysis, or no rows at all.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblAnalysisTool WHERE FmeaID = @FmeaID AND Name = @Name AND AnalysisType = @AnalysisType", con);
            cmd.Parameters.Add("@FmeaID", System.Data.SqlDbType.Int).Value = FmeaID;
            cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar).Value = Name;
            cmd.Parameters.Add("@AnalysisType", System.Data.SqlDbType.NVarChar).Value = AnalysisType;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader readEventTreeAnalysisTool(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns every analysis stored for the FMEA, whatever its name or type.
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblAnalysisTool WHERE FmeaID = @FmeaID", con);
            cmd.Parameters.Add("@FmeaID", System.Data.SqlDbType.Int).Value = FmeaID;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlCommand deleteEventTreeAnalysisTool(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Once the caller executes the command, it deletes all analysis rows of the FMEA,
            // every name and type included.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblAnalysisTool WHERE FmeaID = " + FmeaID, con);
            return cmd;
        }


        public SqlDataReader readAllFMEA(int FmeaID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns every FMEA except the given one, of any status. An ID found in no row
            // returns the whole table.
            SqlCommand cmd = new SqlCommand("Select * from tblFMEAMaster where FmeaID <> " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;

        }

        //get FmeaID from FmeaNo
        public int GetFmeaID_FmeaNo(string FmeaNo)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // If no FmeaNo matches, ExecuteScalar returns null, which Convert.ToInt32 turns into
            // 0, so 0 means not found. If several FMEAs share the number, the first row's FmeaID
            // is returned.
            SqlCommand cmd = new SqlCommand("SELECT FmeaID FROM tblFMEAMaster WHERE FmeaNo = @FmeaNo", con);
            cmd.Parameters.Add("@FmeaNo", System.Data.SqlDbType.NVarChar).Value = FmeaNo;
            int value = Convert.ToInt32(cmd.ExecuteScalar());
            return value;
        }

        /// <summary>
        /// Control Plan
        /// </summary>
        public SqlCommand InsertMasterDataControlPlan(string cpnum, string cptype, string partnum, string partname, string org, string orgcode, string keycontact, string orgappdate, string origdate, string revisiondate, string enggappdate, string qualityappdate, string otherappdate, int userid, int priviledge)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // All date fields are bound as NVarChar strings exactly as passed, with no parsing
            // here. Their format is whatever the caller supplies and the columns accept. The
            // command is returned unexecuted and yields no new ID.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblCPMaster(CPNumber, CPType, PartNumber, PartName,Organization,OrgCode,KeyContact,OrgApprovalDate,OriginalDate,RevisionDate,EnggApprovalDate,QualityApprovalDate,OtherApprovalDate,UserID,Priviledge) VALUES(@CPNumber, @CPType, @PartNumber, @PartName,@Organization,@OrgCode,@KeyContact,@OrgApprovalDate,@OriginalDate,@RevisionDate,@EnggApprovalDate,@QualityApprovalDate,@OtherApprovalDate,@UserID,@Priviledge)", con);
            cmd.Parameters.Add("@CPNumber", System.Data.SqlDbType.NVarChar).Value = cpnum;
            cmd.Parameters.Add("@CPType", System.Data.SqlDbType.NVarChar).Value = cptype;
            cmd.Parameters.Add("@PartNumber", System.Data.SqlDbType.NVarChar).Value = partnum;
            cmd.Parameters.Add("@PartName", System.Data.SqlDbType.NVarChar).Value = partname;
            cmd.Parameters.Add("@Organization", System.Data.SqlDbType.NVarChar).Value = org;
            cmd.Parameters.Add("@OrgCode", System.Data.SqlDbType.NVarChar).Value = orgcode;
            cmd.Parameters.Add("@KeyContact", System.Data.SqlDbType.NVarChar).Value = keycontact;
            cmd.Parameters.Add("@OrgApprovalDate", System.Data.SqlDbType.NVarChar).Value = orgappdate;
            cmd.Parameters.Add("@OriginalDate", System.Data.SqlDbType.NVarChar).Value = origdate;
            cmd.Parameters.Add("@RevisionDate", System.Data.SqlDbType.NVarChar).Value = revisiondate;
            cmd.Parameters.Add("@EnggApprovalDate", System.Data.SqlDbType.NVarChar).Value = enggappdate;
            cmd.Parameters.Add("@QualityApprovalDate", System.Data.SqlDbType.NVarChar).Value = qualityappdate;
            cmd.Parameters.Add("@OtherApprovalDate", System.Data.SqlDbType.NVarChar).Value = otherappdate;
            cmd.Parameters.Add("@UserID", System.Data.SqlDbType.Int).Value = userid;
            cmd.Parameters.Add("@Priviledge", System.Data.SqlDbType.Int).Value = priviledge;           
            return cmd;
        }

    }

}

/*
 * Builds and runs the Access database statements behind FMEA display ordering, audit trail
 * entries, stored analysis-tool data, and control plans with their FMEA linkages, all on the
 * shared connection con. Each method first opens con if it is Closed. It then does one of three
 * things: returns an unexecuted OleDbCommand, so the caller runs it and can enlist it in a
 * transaction; executes the statement itself; or runs a query and returns the reader, which it
 * also stores in the shared readDtls field. OleDb binds parameters by position rather than by
 * name, so each sequence of Parameters.Add calls mirrors the placeholder order in its SQL text.
 * Several statements write integer keys straight into the SQL text instead of binding them.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using ADOX;

namespace AccessModule
{
	public partial class AccessDB
	{
        /// <summary>
        /// Returns the audit insert unexecuted, and the caller runs it. AuditDate is bound as
        /// VarChar text, so whatever string the caller formats is stored as given. The three
        /// parameters follow the VALUES order, which is what OleDb binds by.
        /// </summary>
        public OleDbCommand insertAuditTrailDetails(int UserID, String AuditDate, int AuditActionEvent)
        {
            // Only a Closed connection is opened here. In any other state con is used as found,
            // and it stays open afterwards for the next call; every method below repeats this
            // step.
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO tblAuditTrail(UserID, AuditDate, AuditActionEvent) VALUES (@UserID, @AuditDate, @AuditActionEvent)", con);
            cmdInsert.Parameters.Add("@UserID", OleDbType.Integer).Value = UserID;
            cmdInsert.Parameters.Add("@AuditDate", OleDbType.VarChar).Value = AuditDate;
            cmdInsert.Parameters.Add("@AuditActionEvent", OleDbType.Integer).Value = AuditActionEvent;
            return cmdInsert;
      
        }
        /// <summary>
        /// Runs at once and returns a reader over every FMEA master row. The same reader is kept in
        /// readDtls, so the next reader method in this class replaces that reference. Reading and
        /// closing it is up to the caller.
        /// </summary>
        public OleDbDataReader readAllFMEA()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllFMEA = new OleDbCommand("Select * from tblFMEAMaster", con);
            readDtls = cmdGetAllFMEA.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Reads the item rows whose DisplayOrder is still 0. Paired with update_DisplayOrder_Item,
        /// it lets a caller find items with no assigned position and write one. The function,
        /// requirement and failure-mode readers below follow the same pattern for their tables.
        /// </summary>
        public OleDbDataReader readItemHavingDisplayOrder_0()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllItems = new OleDbCommand("Select * from tblFMEAItemMaster where DisplayOrder=0", con);
            readDtls = cmdGetAllItems.ExecuteReader();
            return readDtls;
        }
        public OleDbDataReader readFunctionHavingDisplayOrder_0()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllFunctions = new OleDbCommand("Select * from tblItemFunctionMaster where DisplayOrder=0", con);
            readDtls = cmdGetAllFunctions.ExecuteReader();
            return readDtls;
        }
        public OleDbDataReader readRequirmentHavingDisplayOrder_0()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllRequirment = new OleDbCommand("Select * from tblFunctionReqMaster where DisplayOrder=0", con);
            readDtls = cmdGetAllRequirment.ExecuteReader();
            return readDtls;
        }
        public OleDbDataReader readFailureModeHavingDisplayOrder_0()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllFailuremode = new OleDbCommand("Select * from tblReqFailureModeMaster where DisplayOrder=0", con);
            readDtls = cmdGetAllFailuremode.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Writes a display order for one item row, matched by both ItemID and FmeaID, and executes
        /// immediately outside any transaction. The integers go into the SQL text: FMEAId 3, ItemId
        /// 7 and displayOrder 2 give "Update tblFMEAItemMaster set DisplayOrder=2 where ItemID=7
        /// and FmeaID=3". If no row matches, nothing changes and no error is raised.
        /// </summary>
        public void update_DisplayOrder_Item(int FMEAId,int ItemId , int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdupdateDisplayOrder = new OleDbCommand("Update tblFMEAItemMaster set DisplayOrder=" + displayOrder + " where ItemID=" + ItemId + " and FmeaID=" + FMEAId, con);
            cmdupdateDisplayOrder.ExecuteNonQuery();
        }
        /// <summary>
        /// Same as the item update one level down: the function row is matched by FunctionID
        /// together with its parent ItemID.
        /// </summary>
        public void update_DisplayOrder_Function(int ItemId, int FunId, int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdupdateDisplayOrder = new OleDbCommand("Update tblItemFunctionMaster set DisplayOrder=" + displayOrder + " where FunctionID=" + FunId + " and ItemID=" + ItemId, con);
            cmdupdateDisplayOrder.ExecuteNonQuery();
        }
        /// <summary>
        /// Requirement level of the same update: the row is matched by ReqID together with its
        /// parent FunctionID.
        /// </summary>
        public void update_DisplayOrder_Requirment(int FunId,int ReqId, int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdupdateDisplayOrder = new OleDbCommand("Update tblFunctionReqMaster set DisplayOrder=" + displayOrder + " where ReqID=" + ReqId + " and FunctionID=" + FunId , con);
            cmdupdateDisplayOrder.ExecuteNonQuery();
        }
        /// <summary>
        /// Failure-mode level of the same update: the row is matched by FailureModeID together with
        /// its parent ReqID.
        /// </summary>
        public void update_DisplayOrder_FM(int ReqId, int FMId, int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdupdateDisplayOrder = new OleDbCommand("Update tblReqFailureModeMaster set DisplayOrder=" + displayOrder + " where FailureModeID=" + FMId + " and ReqID=" + ReqId , con);
            cmdupdateDisplayOrder.ExecuteNonQuery();
        }



        /// <summary>
        /// Returns an unexecuted query for a single item by ItemID, leaving the caller to choose
        /// how to run it (reader, adapter or scalar). The three methods after it do the same for a
        /// function, a requirement and a failure mode.
        /// </summary>
        public OleDbCommand read_ItemDtls(int itemId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllItems = new OleDbCommand("Select * from tblFMEAItemMaster where ItemID=@itemId", con);
            cmdGetAllItems.Parameters.Add("@itemId", OleDbType.Integer).Value = itemId;
            return cmdGetAllItems;
        }
        public OleDbCommand read_FunDtls(int funId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllItems = new OleDbCommand("Select * from tblItemFunctionMaster where FunctionID=@funId", con);
            cmdGetAllItems.Parameters.Add("@funId", OleDbType.Integer).Value = funId;
            return cmdGetAllItems;
        }
        public OleDbCommand read_ReqDtls(int reqId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllItems = new OleDbCommand("Select * from tblFunctionReqMaster where ReqID=@reqId", con);
            cmdGetAllItems.Parameters.Add("@reqId", OleDbType.Integer).Value = reqId;
            return cmdGetAllItems;
        }
        public OleDbCommand read_FMDtls(int FMId)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllItems = new OleDbCommand("Select * from tblReqFailureModeMaster where FailureModeID=@FMId", con);
            cmdGetAllItems.Parameters.Add("@FMId", OleDbType.Integer).Value = FMId;
            return cmdGetAllItems;
        }

		#region EventTreeAnalysisTool

		/// <summary>
		/// Stores one analysis-tool record, with Data bound as VarChar text. Rows are later found
		/// by the three-part key of FmeaID, Name and AnalysisType, which the reader and the update
		/// below both use. Nothing here checks whether a row with the same key already exists.
		/// </summary>
		public OleDbCommand insertEventTreeAnalysisTool(int FmeaID, String Name, String AnalysisType, String Data)
		{
			if (con.State == ConnectionState.Closed)
				con.Open();
			OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO tblAnalysisTool(FmeaID,Name,AnalysisType,Data) VALUES(@FmeaID,@Name,@AnalysisType,@Data)", con);
			cmdInsert.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
			cmdInsert.Parameters.Add("@Name", OleDbType.VarChar).Value = Name;
			cmdInsert.Parameters.Add("@AnalysisType", OleDbType.VarChar).Value = AnalysisType;
			cmdInsert.Parameters.Add("@Data", OleDbType.VarChar).Value = Data;
			return cmdInsert;
		}

		public OleDbCommand updateEventTreeAnalysisTool(int FmeaID, String Name, String AnalysisType, String Data)
		{
			if (con.State == ConnectionState.Closed)
				con.Open();
			OleDbCommand cmdUpdate = new OleDbCommand("UPDATE tblAnalysisTool SET Data = @Data WHERE FmeaID = @FmeaID AND Name = @Name AND AnalysisType = @AnalysisType", con);
			cmdUpdate.Parameters.Add("@Data", OleDbType.VarChar).Value = Data;
			cmdUpdate.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
			cmdUpdate.Parameters.Add("@Name", OleDbType.VarChar).Value = Name;
			cmdUpdate.Parameters.Add("@AnalysisType", OleDbType.VarChar).Value = AnalysisType;
			return cmdUpdate;
		}

		/// <summary>
		/// Executes the three-key lookup and returns the reader. An empty reader means no record
		/// yet exists for that FMEA, name and type.
		/// </summary>
		public OleDbDataReader readEventTreeAnalysisTool(int FmeaID, String Name, String AnalysisType)
		{
			if (con.State == ConnectionState.Closed)
				con.Open();
			OleDbCommand cmdSearch = new OleDbCommand("SELECT * FROM tblAnalysisTool WHERE FmeaID = @FmeaID AND Name = @Name AND AnalysisType = @AnalysisType", con);
			cmdSearch.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
			cmdSearch.Parameters.Add("@Name", OleDbType.VarChar).Value = Name;
			cmdSearch.Parameters.Add("@AnalysisType", OleDbType.VarChar).Value = AnalysisType;
			readDtls = cmdSearch.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Overload that returns every analysis-tool row of one FMEA, whatever its name or type.
		/// </summary>
		public OleDbDataReader readEventTreeAnalysisTool(int FmeaID)
		{
			if (con.State == ConnectionState.Closed)
				con.Open();
			OleDbCommand cmdSearch = new OleDbCommand("SELECT * FROM tblAnalysisTool WHERE FmeaID = @FmeaID", con);
			cmdSearch.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
			readDtls = cmdSearch.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns an unexecuted delete of all analysis-tool rows of one FMEA, with the id written
		/// into the SQL text.
		/// </summary>
		public OleDbCommand deleteEventTreeAnalysisTool(int FmeaID)
		{
			if (con.State == ConnectionState.Closed)
				con.Open();
			OleDbCommand cmdSearch = new OleDbCommand("DELETE FROM tblAnalysisTool WHERE FmeaID = " + FmeaID, con);
			return cmdSearch;
		}


		#endregion

		#region CP
		/// <summary>
		/// Overload of readAllFMEA that lists every FMEA except the given one, because "&lt;&gt;"
		/// drops only that id. For FmeaID 5 the reader holds all master rows whose FmeaID is not 5.
		/// </summary>
		public OleDbDataReader readAllFMEA(int FmeaID)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetAllFMEA = new OleDbCommand("Select * from tblFMEAMaster where FmeaID <> " + FmeaID, con);
            readDtls = cmdGetAllFMEA.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Looks up the id of the FMEA with this number. A null number is sent as an empty string,
        /// so the parameter always carries a value. ExecuteScalar gives null when no row matches
        /// and Convert.ToInt32(null) is 0, so 0 means not found. If several rows share the number,
        /// the first row's id is returned.
        /// </summary>
        public int GetFmeaID_FmeaNo(String FmeaNo)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdget = new OleDbCommand("SELECT FmeaID FROM tblFMEAMaster WHERE FmeaNo = @FmeaNo", con);
            cmdget.Parameters.Add("@FmeaNo", OleDbType.VarChar).Value = FmeaNo ?? String.Empty;
            int FmeaID = Convert.ToInt32(cmdget.ExecuteScalar());
            return FmeaID;
        }
        /// <summary>
        /// Returns the control-plan master insert unexecuted, so a caller can run it in its own
        /// transaction alongside the detail and linkage inserts. All dates are bound as text. The
        /// fifteen Add calls follow the VALUES order exactly, since OleDb binds by position.
        /// </summary>
        public OleDbCommand InsertMasterDataControlPlan(String cpnum, String cptype, String partnum, String partname, String org, String orgcode, String keycontact, String orgappdate, String origdate, String revisiondate, String enggappdate, String qualityappdate, String otherappdate, int userid, int priviledge)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO tblCPMaster(CPNumber, CPType, PartNumber, PartName,Organization,OrgCode,KeyContact,OrgApprovalDate,OriginalDate,RevisionDate,EnggApprovalDate,QualityApprovalDate,OtherApprovalDate,UserID,Priviledge) VALUES(@CPNumber, @CPType, @PartNumber, @PartName,@Organization,@OrgCode,@KeyContact,@OrgApprovalDate,@OriginalDate,@RevisionDate,@EnggApprovalDate,@QualityApprovalDate,@OtherApprovalDate,@UserID,@Priviledge)", con);
            cmdInsert.Parameters.Add("@CPNumber", OleDbType.VarChar).Value = cpnum;
            cmdInsert.Parameters.Add("@CPType", OleDbType.VarChar).Value = cptype;
            cmdInsert.Parameters.Add("@PartNumber", OleDbType.VarChar).Value = partnum;
            cmdInsert.Parameters.Add("@PartName", OleDbType.VarChar).Value = partname;
            cmdInsert.Parameters.Add("@Organization", OleDbType.VarChar).Value = org;
            cmdInsert.Parameters.Add("@OrgCode", OleDbType.VarChar).Value = orgcode;
            cmdInsert.Parameters.Add("@KeyContact", OleDbType.VarChar).Value = keycontact;
            cmdInsert.Parameters.Add("@OrgApprovalDate", OleDbType.VarChar).Value = orgappdate;
            cmdInsert.Parameters.Add("@OriginalDate", OleDbType.VarChar).Value = origdate;
            cmdInsert.Parameters.Add("@RevisionDate", OleDbType.VarChar).Value = revisiondate;
            cmdInsert.Parameters.Add("@EnggApprovalDate", OleDbType.VarChar).Value = enggappdate;
            cmdInsert.Parameters.Add("@QualityApprovalDate", OleDbType.VarChar).Value = qualityappdate;
            cmdInsert.Parameters.Add("@OtherApprovalDate", OleDbType.VarChar).Value = otherappdate;
            cmdInsert.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
            cmdInsert.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
            return cmdInsert;
        }
        /// <summary>
        /// Executes the same master insert as InsertMasterDataControlPlan at once, inside a
        /// transaction of its own on con.
        /// </summary>
        public void InsertMasterDataCP(String cpnum, String cptype, String partnum, String partname, String org, String orgcode, String keycontact, String orgappdate, String origdate, String revisiondate, String enggappdate, String qualityappdate, String otherappdate, int userid, int priviledge)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            // BeginTransaction needs an open connection, which is why it comes only after the
            // state check above.
            OleDbTransaction trans = con.BeginTransaction();

            try
            {
                OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO tblCPMaster(CPNumber, CPType, PartNumber, PartName,Organization,OrgCode,KeyContact,OrgApprovalDate,OriginalDate,RevisionDate,EnggApprovalDate,QualityApprovalDate,OtherApprovalDate,UserID,Priviledge) VALUES(@CPNumber, @CPType, @PartNumber, @PartName,@Organization,@OrgCode,@KeyContact,@OrgApprovalDate,@OriginalDate,@RevisionDate,@EnggApprovalDate,@QualityApprovalDate,@OtherApprovalDate,@UserID,@Priviledge)", con);
                // OleDb requires a command on a connection with a pending local transaction to
                // carry that transaction. Without this assignment, ExecuteNonQuery throws instead
                // of inserting.
                cmdInsert.Transaction = trans;
                cmdInsert.Parameters.Add("@CPNumber", OleDbType.VarChar).Value = cpnum;
                cmdInsert.Parameters.Add("@CPType", OleDbType.VarChar).Value = cptype;
                cmdInsert.Parameters.Add("@PartNumber", OleDbType.VarChar).Value = partnum;
                cmdInsert.Parameters.Add("@PartName", OleDbType.VarChar).Value = partname;
                cmdInsert.Parameters.Add("@Organization", OleDbType.VarChar).Value = org;
                cmdInsert.Parameters.Add("@OrgCode", OleDbType.VarChar).Value = orgcode;
                cmdInsert.Parameters.Add("@KeyContact", OleDbType.VarChar).Value = keycontact;
                cmdInsert.Parameters.Add("@OrgApprovalDate", OleDbType.VarChar).Value = orgappdate;
                cmdInsert.Parameters.Add("@OriginalDate", OleDbType.VarChar).Value = origdate;
                cmdInsert.Parameters.Add("@RevisionDate", OleDbType.VarChar).Value = revisiondate;
                cmdInsert.Parameters.Add("@EnggApprovalDate", OleDbType.VarChar).Value = enggappdate;
                cmdInsert.Parameters.Add("@QualityApprovalDate", OleDbType.VarChar).Value = qualityappdate;
                cmdInsert.Parameters.Add("@OtherApprovalDate", OleDbType.VarChar).Value = otherappdate;
                cmdInsert.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
                cmdInsert.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
                cmdInsert.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception ex3)
            {
                // Failures are shown in a message box and not rethrown. The method therefore
                // returns normally either way, and the caller cannot tell from it whether the row
                // was stored.
                MessageBox.Show("Exception : " + ex3.Message);
                try
                {
                    // Rollback is wrapped in its own try because it can throw as well. Its
                    // exception type and message are then shown in two further boxes.
                    trans.Rollback();
                }
                catch (Exception ex2)
                {
                    MessageBox.Show("Rollback Exception Type: " + ex2.GetType());
                    MessageBox.Show("Message:" + ex2.Message);
                }
            }
        }
        /// <summary>
        /// Returns an unexecuted insert of one control-plan row under master CPID. RowOrder carries
        /// the row's position within the plan. Sample size and frequency are stored as text like
        /// the other descriptive fields, and the Add order mirrors the column list.
        /// </summary>
        public OleDbCommand InsertDataControlPlan(int cpid, String partprocno, String procoperdesc, String machine, String chartno, String chartprod, String chartproc, String splcharclass, String spectol, String meastech, String samplesize, String samplefreq, String controlmethod, String reactionplan, int roworder)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO tblControlPlan(CPID,PartProcNo, ProcOperDesc,Machine,ChartNo,CharProduct,CharProcess,SplCharClass,SpecTolerance,MeasTechnique,SampleSize,SampleFrequency,ControlMethod,ReactionPlan,RowOrder) VALUES(@CPID, @PartProcNo, @ProcOperDesc,@Machine,@ChartNo,@CharProduct,@CharProcess,@SplCharClass,@SpecTolerance,@MeasTechnique,@SampleSize,@SampleFrequency,@ControlMethod,@ReactionPlan,@RowOrder)", con);
            cmdInsert.Parameters.Add("@CPID", OleDbType.Integer).Value = cpid;
            cmdInsert.Parameters.Add("@PartProcNo", OleDbType.VarChar).Value = partprocno;
            cmdInsert.Parameters.Add("@ProcOperDesc", OleDbType.VarChar).Value = procoperdesc;
            cmdInsert.Parameters.Add("@Machine", OleDbType.VarChar).Value = machine;
            cmdInsert.Parameters.Add("@ChartNo", OleDbType.VarChar).Value = chartno;
            cmdInsert.Parameters.Add("@CharProduct", OleDbType.VarChar).Value = chartprod;
            cmdInsert.Parameters.Add("@CharProcess", OleDbType.VarChar).Value = chartproc;
            cmdInsert.Parameters.Add("@SplCharClass", OleDbType.VarChar).Value = splcharclass;
            cmdInsert.Parameters.Add("@SpecTolerance", OleDbType.VarChar).Value = spectol;
            cmdInsert.Parameters.Add("@MeasTechnique", OleDbType.VarChar).Value = meastech;
            cmdInsert.Parameters.Add("@SampleSize", OleDbType.VarChar).Value = samplesize;
            cmdInsert.Parameters.Add("@SampleFrequency", OleDbType.VarChar).Value = samplefreq;
            cmdInsert.Parameters.Add("@ControlMethod", OleDbType.VarChar).Value = controlmethod;
            cmdInsert.Parameters.Add("@ReactionPlan", OleDbType.VarChar).Value = reactionplan;
            cmdInsert.Parameters.Add("@RowOrder", OleDbType.Integer).Value = roworder;
            return cmdInsert;
        }
        /// <summary>
        /// Resolves a control-plan number to its CPID, sending null as an empty string. No match
        /// yields 0 through Convert.ToInt32(null), and with duplicate numbers the first row's CPID
        /// is returned.
        /// </summary>
        public int getCPID(String cpnum)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdget = new OleDbCommand("SELECT CPID FROM tblCPMaster WHERE CPNumber = @CPNumber", con);
            cmdget.Parameters.Add("@CPNumber", OleDbType.VarChar).Value = cpnum ?? String.Empty;
            int cpid = Convert.ToInt32(cmdget.ExecuteScalar());
            return cpid;
        }
        /// <summary>
        /// Reverse lookup from CPID to CPNumber. Convert.ToString turns both a missing row (null)
        /// and a null column into an empty string, so "" means either not found or unnamed.
        /// </summary>
        public String getCPName(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdget = new OleDbCommand("SELECT CPNumber FROM tblCPMaster WHERE CPID = " + cpid, con);
            String cpname = Convert.ToString(cmdget.ExecuteScalar());
            return cpname;
        }
        /// <summary>
        /// Returns the highest CPID in the master table; rows with CPIDs 1, 4 and 9 give 9.
        /// </summary>
        public int getMaxCPID()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            // MAX over an empty table yields DBNull, taken as 0 (as the SQL module does).
            OleDbCommand cmdget = new OleDbCommand("SELECT MAX(CPID) AS CurrCPID FROM tblCPMaster", con);
            object max = cmdget.ExecuteScalar();
            int cpid = max == DBNull.Value ? 0 : Convert.ToInt32(max);
            return cpid;
        }
        /// <summary>
        /// Returns how many product-linkage rows reference this CPID, not an id. COUNT always
        /// yields exactly one row, so a plan with no links gives 0 rather than null. The two
        /// methods after it count process-linkage and FMEA-linkage rows the same way.
        /// </summary>
        public int getCPProdLinkage(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdget = new OleDbCommand("SELECT COUNT(CPID) FROM tblCPProdLinkage WHERE CPID = " + cpid, con);
            int id = Convert.ToInt32(cmdget.ExecuteScalar());
            return id;
        }
        public int getCPProcLinkage(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdget = new OleDbCommand("SELECT COUNT(CPID) FROM tblCPProcLinkage WHERE CPID = " + cpid, con);
            int id = Convert.ToInt32(cmdget.ExecuteScalar());
            return id;
        }
        public int getCPLinkage(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdget = new OleDbCommand("SELECT COUNT(CPID) FROM tblCPLinkage WHERE CPID = " + cpid, con);
            int id = Convert.ToInt32(cmdget.ExecuteScalar());
            return id;
        }
        /// <summary>
        /// Returns an unexecuted delete of every FMEA link of one plan, using the Access form
        /// "DELETE * FROM". This, the product and process linkage deletes, deleteDataCP and
        /// deleteMasterCP are separate commands. The caller decides their order and whether they
        /// share a transaction.
        /// </summary>
        public OleDbCommand deleteDataCPLinkage(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdDelete = new OleDbCommand("DELETE * FROM tblCPLinkage WHERE CPID = " + cpid, con);
            return cmdDelete;
        }
        public OleDbCommand deleteDataCPProdLinkage(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdDelete = new OleDbCommand("DELETE * FROM tblCPProdLinkage WHERE CPID = " + cpid, con);
            return cmdDelete;
        }
        public OleDbCommand deleteDataCPprocLinkage(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdDelete = new OleDbCommand("DELETE * FROM tblCPProcLinkage WHERE CPID = " + cpid, con);
            return cmdDelete;
        }
        /// <summary>
        /// Removes a single plan-to-FMEA link. CPID goes into the SQL text while FMEAID is the only
        /// bound parameter, so OleDb's positional binding has one slot to fill. For cpid 4 and
        /// fmeaid 11 it deletes the tblCPLinkage rows where CPID = 4 and FMEAID = 11.
        /// </summary>
        public OleDbCommand deleteCPLink(int cpid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdDelete = new OleDbCommand("DELETE * FROM tblCPLinkage WHERE CPID = " + cpid + " AND FMEAID = @FMEAID", con);
            cmdDelete.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
            return cmdDelete;
        }
        /// <summary>
        /// Removes one FMEA's links to every control plan, the counterpart of deleteDataCPLinkage
        /// keyed on the other column.
        /// </summary>
        public OleDbCommand delete_CPLinkage(int fmeaid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdDelete = new OleDbCommand("DELETE * FROM tblCPLinkage WHERE FMEAID = " + fmeaid, con);
            return cmdDelete;
        }
        /// <summary>
        /// Deletes all detail rows of a plan from tblControlPlan but leaves its master row;
        /// deleteMasterCP removes that row.
        /// </summary>
        public OleDbCommand deleteDataCP(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdDelete = new OleDbCommand("DELETE * FROM tblControlPlan WHERE CPID = " + cpid, con);
            return cmdDelete;
        }
        public OleDbCommand deleteMasterCP(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdDelete = new OleDbCommand("DELETE * FROM tblCPMaster WHERE CPID = " + cpid, con);
            return cmdDelete;
        }
        /// <summary>
        /// Returns an unexecuted update of every master field except UserID, which keeps the value
        /// written at insert. The row is chosen by the CPID written into the SQL text. The fourteen
        /// parameters are added in SET order because OleDb binds by position.
        /// </summary>
        public OleDbCommand updateMasterCP(int cpid, String cpnum, String cptype, String partnum, String partname, String org, String orgcode, String keycontact, String orgappdate, String origdate, String revisiondate, String enggappdate, String qualityappdate, String otherappdate, int priviledge)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdUpdate = new OleDbCommand("UPDATE tblCPMaster SET CPNumber = @CPNumber, CPType = @CPType, PartNumber = @PartNumber, PartName = @PartName, Organization = @Organization, OrgCode = @OrgCode, KeyContact = @KeyContact, OrgApprovalDate = @OrgApprovalDate, OriginalDate = @OriginalDate, RevisionDate = @RevisionDate, EnggApprovalDate = @EnggApprovalDate, QualityApprovalDate = @QualityApprovalDate, OtherApprovalDate = @OtherApprovalDate, Priviledge = @Priviledge WHERE CPID = " + cpid, con);
            cmdUpdate.Parameters.Add("@CPNumber", OleDbType.VarChar).Value = cpnum;
            cmdUpdate.Parameters.Add("@CPType", OleDbType.VarChar).Value = cptype;
            cmdUpdate.Parameters.Add("@PartNumber", OleDbType.VarChar).Value = partnum;
            cmdUpdate.Parameters.Add("@PartName", OleDbType.VarChar).Value = partname;
            cmdUpdate.Parameters.Add("@Organization", OleDbType.VarChar).Value = org;
            cmdUpdate.Parameters.Add("@OrgCode", OleDbType.VarChar).Value = orgcode;
            cmdUpdate.Parameters.Add("@KeyContact", OleDbType.VarChar).Value = keycontact;
            cmdUpdate.Parameters.Add("@OrgApprovalDate", OleDbType.VarChar).Value = orgappdate;
            cmdUpdate.Parameters.Add("@OriginalDate", OleDbType.VarChar).Value = origdate;
            cmdUpdate.Parameters.Add("@RevisionDate", OleDbType.VarChar).Value = revisiondate;
            cmdUpdate.Parameters.Add("@EnggApprovalDate", OleDbType.VarChar).Value = enggappdate;
            cmdUpdate.Parameters.Add("@QualityApprovalDate", OleDbType.VarChar).Value = qualityappdate;
            cmdUpdate.Parameters.Add("@OtherApprovalDate", OleDbType.VarChar).Value = otherappdate;
            cmdUpdate.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
            return cmdUpdate;
        }
        /// <summary>
        /// Returns a reader over the master rows with this number, sending null as an empty string.
        /// An empty reader means no such plan exists.
        /// </summary>
        public OleDbDataReader Read_CPMaster(String cpnum)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetCPMaster = new OleDbCommand("Select * from tblCPMaster where CPNumber = @CPNumber", con);
            cmdGetCPMaster.Parameters.Add("@CPNumber", OleDbType.VarChar).Value = cpnum ?? String.Empty;
            readDtls = cmdGetCPMaster.ExecuteReader();
            return readDtls;
        }
        public OleDbDataReader Read_AllCPMaster()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetCPMaster = new OleDbCommand("Select * from tblCPMaster", con);
            readDtls = cmdGetCPMaster.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Reader over all detail rows of one plan. The query has no ORDER BY, so a caller that
        /// needs the stored sequence must sort on the RowOrder column itself.
        /// </summary>
        public OleDbDataReader Read_CPData(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetCPData = new OleDbCommand("Select * from tblControlPlan where CPID = " + cpid, con);
            readDtls = cmdGetCPData.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns only the CPNumber column for every plan, enough to fill a list of plan numbers.
        /// </summary>
        public OleDbDataReader Read_AllCPName()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetCPName = new OleDbCommand("Select CPNumber from tblCPMaster", con);
            readDtls = cmdGetCPName.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Returns an unexecuted insert that links one control-plan row, identified by RowNumber,
        /// to requirement ReqID of FMEA FMEAID. These rows are what getCPProdLinkage counts and
        /// Read_CPProdLinkage returns.
        /// </summary>
        public OleDbCommand InsertCPProdLinkage(int cpid, int rownum, int reqid,int fmeaid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO tblCPProdLinkage(CPID, RowNumber, ReqID,FMEAID) VALUES(@CPID, @RowNumber, @ReqID,@FMEAID)", con);
            cmdInsert.Parameters.Add("@CPID", OleDbType.Integer).Value = cpid;
            cmdInsert.Parameters.Add("@RowNumber", OleDbType.Integer).Value = rownum;
            cmdInsert.Parameters.Add("@ReqID", OleDbType.Integer).Value = reqid;
            cmdInsert.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
            return cmdInsert;
        }
        /// <summary>
        /// Returns an unexecuted insert of one plan-to-FMEA link. Nothing here checks for an
        /// existing identical pair, so running it twice stores two rows unless the table itself
        /// forbids it.
        /// </summary>
        public OleDbCommand Insert_CPLinkage(int cpid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO tblCPLinkage(CPID,FMEAID) VALUES(@CPID,@FMEAID)", con);
            cmdInsert.Parameters.Add("@CPID", OleDbType.Integer).Value = cpid;
            cmdInsert.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
            return cmdInsert;
        }
        /// <summary>
        /// Reader over all product-linkage rows of one plan, in whatever order the database returns
        /// them.
        /// </summary>
        public OleDbDataReader Read_CPProdLinkage(int cpid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetCPProdLink = new OleDbCommand("Select * from tblCPProdLinkage where CPID = " + cpid, con);
            readDtls = cmdGetCPProdLink.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Reader over the product-linkage rows of one FMEA across all plans, the FMEA-side view of
        /// the same table.
        /// </summary>
        public OleDbDataReader Read_AllCPProdLinkage(int fmeaid)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            OleDbCommand cmdGetCPProdLink = new OleDbCommand("Select * from tblCPProdLinkage where FMEAID = " + fmeaid, con);
            readDtls = cmdGetCPProdLink.ExecuteReader();
            return readDtls;
        }
		#endregion
    }
}

/*
 * Reads and writes Access tables through the class's shared OleDb connection `con`. The tables
 * cover three groups: CP linkages and CP core teams, PFC master rows, step rows and requirement
 * linkages, and parameter-diagram master and factor rows. Every method first opens `con` if it is
 * closed and never closes it. Reader methods execute at once, store the reader in the shared
 * `readDtls` field and return it. Scalar methods return a count, an id or a name, and most other
 * methods only build an OleDbCommand and hand it back unexecuted, leaving execution and any
 * transaction to the caller. InsertMasterDataPFC, InsertMasterDataPD and InsertMasterDataPD_Update
 * run their own insert inside a transaction on `con`.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace AccessModule
{
    public partial class AccessDB
    {
        //#####################CP data begin
        public System.Data.OleDb.OleDbDataReader Read_AllCPLinkage(int fmeaid)
        {

            // The same check heads every method in this file, so they can be called in any order
            // and whichever runs first opens `con`; nothing here closes it again.
            if (con.State == ConnectionState.Closed) con.Open();
            // fmeaid is an int, so its decimal text drops straight into the SQL as a numeric
            // comparison: 12 gives "... where FMEAID = 12". The result is all CP linkage rows of
            // that FMEAID.
            OleDbCommand ins = new OleDbCommand("Select * from tblCPLinkage where FMEAID = " + fmeaid.ToString(), con);
            // The reader is kept in the shared readDtls field as well as returned, and the next
            // reader call on this class overwrites that field, so the caller should finish with
            // and close this reader before asking for another.
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Same shape as Read_AllCPLinkage, but filters tblCPLinkage on one CPID instead of a whole
        /// FMEAID.
        /// </summary>
        public System.Data.OleDb.OleDbDataReader Read_CPLinkage(int cpid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand ins = new OleDbCommand("Select * from tblCPLinkage where CPID = " + cpid.ToString(), con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Builds, but does not run, an insert of one tblCPProcLinkage row tying a CP and a row
        /// number to a CauseID within an FMEAID. The caller executes it, for example with
        /// ExecuteNonQuery, and must set its Transaction if one is pending on con.
        /// </summary>
        public OleDbCommand InsertCPProcLinkage(int cpid, int rownum, int causeid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand ins = new OleDbCommand("INSERT INTO tblCPProcLinkage(CPID, RowNumber, CauseID,FMEAID) VALUES(@CPID, @RowNumber, @CauseID,@FMEAID)", con);

            // OleDb binds parameters by position, not by name, so these four Add calls must stay
            // in the same order as the VALUES list.
            ins.Parameters.Add("@CPID", OleDbType.Integer).Value = cpid;
            ins.Parameters.Add("@RowNumber", OleDbType.Integer).Value = rownum;
            ins.Parameters.Add("@CauseID", OleDbType.Integer).Value = causeid;
            ins.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
            return ins;
        }

        /// <summary>
        /// Reads the process-linkage rows of a single CP; Read_AllCPProcLinkage below reads them
        /// for a whole FMEAID.
        /// </summary>
        public System.Data.OleDb.OleDbDataReader Read_CPProcLinkage(int cpid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand ins = new OleDbCommand("Select * from tblCPProcLinkage where CPID = " + cpid.ToString(), con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public System.Data.OleDb.OleDbDataReader Read_AllCPProcLinkage(int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand ins = new OleDbCommand("Select * from tblCPProcLinkage where FMEAID = " + fmeaid.ToString(), con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public int getCPProdStatus(int reqid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // COUNT always returns exactly one row, so when no tblCPProdLinkage row joins this
            // ReqID to this FMEAID the result is 0, and any value above 0 means at least one link
            // exists.
            OleDbCommand com = new OleDbCommand("SELECT COUNT(CPID) FROM tblCPProdLinkage WHERE ReqID = " + reqid.ToString() + " AND FMEAID = " + fmeaid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public int getCPProdLinkage(int reqid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns the CPID of the first matching row. With no match ExecuteScalar returns null
            // and Convert.ToInt32(null) gives 0, so 0 means no link; with several matches there is
            // no ORDER BY, so which CPID comes back is up to the database.
            OleDbCommand com = new OleDbCommand("SELECT CPID FROM tblCPProdLinkage WHERE ReqID = " + reqid.ToString() + " AND FMEAID = " + fmeaid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public System.Data.OleDb.OleDbDataReader Search_CPName(string searchfor)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // The search text is bound as the whole LIKE pattern and no wildcards are added here,
            // so the caller supplies them; a null argument becomes an empty pattern. Only the
            // CPNumber column is returned.
            OleDbCommand ins = new OleDbCommand("Select CPNumber from tblCPMaster where CPNumber LIKE ?", con);
            ins.Parameters.Add("@CPNumber", OleDbType.VarChar).Value = searchfor ?? "";
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public int getCPProcStatus(int causeid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Cause-side counterpart of getCPProdStatus: counts tblCPProcLinkage rows for this
            // CauseID within the FMEAID, 0 when there are none.
            OleDbCommand com = new OleDbCommand("SELECT COUNT(CPID) FROM tblCPProcLinkage WHERE CauseID = " + causeid.ToString() + " AND FMEAID = " + fmeaid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public int getCPProcLinkage(int causeid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Cause-side counterpart of getCPProdLinkage, with the same rules: 0 for no match,
            // first row returned for several.
            OleDbCommand com = new OleDbCommand("SELECT CPID FROM tblCPProcLinkage WHERE CauseID = " + causeid.ToString() + " AND FMEAID = " + fmeaid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public int getCPUser(int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Counts tblCPMaster rows recorded under this UserID; 0 when the user has none.
            OleDbCommand com = new OleDbCommand("SELECT COUNT(CPID) FROM tblCPMaster WHERE UserID = " + userid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        #region "Delete CPLinkage Data"

        public OleDbCommand deleteCPProdLinkage(int rownum, int reqid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // DELETE * FROM is the Access form of DELETE. This removes the single prod-linkage row
            // with this RowNumber under the ReqID; the command is only built, and ExecuteNonQuery
            // on it returns the number of rows deleted.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblCPProdLinkage WHERE RowNumber = " + rownum.ToString() + " AND ReqID = " + reqid.ToString(), con);
            return ins;
        }
        public OleDbCommand deleteCPProdLinkages(int cpid, int reqid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Unlike deleteCPProdLinkage, this removes every row linking the CPID to the ReqID,
            // whatever their RowNumber.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblCPProdLinkage WHERE CPID = " + cpid.ToString() + " AND ReqID = " + reqid.ToString(), con);
            return ins;
        }
        public OleDbCommand deleteCPProcLinkage(int rownum, int causeid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Cause-side forms of the two deletes above, on tblCPProcLinkage keyed by CauseID
            // instead of ReqID.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblCPProcLinkage WHERE RowNumber = " + rownum.ToString() + " AND CauseID = " + causeid.ToString(), con);
            return ins;
        }
        public OleDbCommand deleteCPProcLinkages(int cpid, int causeid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes every row that links this CPID to the CauseID, regardless of RowNumber.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblCPProcLinkage WHERE CPID = " + cpid.ToString() + " AND CauseID = " + causeid.ToString(), con);
            return ins;
        }

        #endregion
        #region "CP Core Team"

        public OleDbCommand insertCoreTeamCP(int CPID, int UserID, string Role)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Placeholder names are ignored by OleDb; the values fill the VALUES list in Add
            // order, so CPID, UserID and Role must be added in exactly this sequence.
            OleDbCommand ins = new OleDbCommand("INSERT INTO tblCPCoreTeam(CPID, UserID, Role) VALUES(@FmeaID, @UserID, @Role)", con);
            ins.Parameters.Add("@CPID", OleDbType.Integer).Value = CPID;
            ins.Parameters.Add("@UserID", OleDbType.Integer).Value = UserID;
            ins.Parameters.Add("@Role", OleDbType.VarChar).Value = Role;
            return ins;
        }

        public System.Data.OleDb.OleDbDataReader readCoreTeamCP(int CPID)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // The join to tblUserMaster is written as a WHERE condition, so a team row whose
            // UserID has no tblUserMaster row is left out of the result. Each row carries the
            // member's UserID, Role and the three name fields.
            OleDbCommand ins = new OleDbCommand("SELECT tblCPCoreTeam.UserID, tblCPCoreTeam.Role, FirstName, LastName, DisplayName FROM tblUserMaster, tblCPCoreTeam WHERE tblUserMaster.UserID = tblCPCoreTeam.UserID AND CPID = " + CPID.ToString(), con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }

        public OleDbCommand deleteCoreTeamCP(int CPID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes the whole core team of one CP at once, so a team can be replaced by running
            // this and then one insertCoreTeamCP command per member.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblCPCoreTeam WHERE CPID = " + CPID.ToString(), con);
            return ins;
        }
        #endregion
        //#####################CP data end

        //#####################PFC data begin
        public OleDbCommand InsertMasterDataProcessFlowChart(string pfcname, string department, string productdesc, int priviledge, string pfcdate, int userid)
        {
            // Builds an unexecuted tblPFCMaster insert that omits PFCDispID; InsertMasterDataPFC
            // below runs a similar insert that includes it.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand ins = new OleDbCommand("INSERT INTO tblPFCMaster(PFCName, Department, ProductDesc, Priviledge, PFCDate,UserID) VALUES(@PFCName, @Department, @ProductDesc, @Priviledge, @PFCDate, @UserID)", con);

            ins.Parameters.Add("@PFCName", OleDbType.VarChar).Value = pfcname;
            ins.Parameters.Add("@Department", OleDbType.VarChar).Value = department;
            ins.Parameters.Add("@ProductDesc", OleDbType.VarChar).Value = productdesc;
            ins.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
            // The date is bound as VarChar text, so it is stored in whatever format the caller
            // passes.
            ins.Parameters.Add("@PFCDate", OleDbType.VarChar).Value = pfcdate;
            ins.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
            return ins;
        }
        public void InsertMasterDataPFC(string pfcname, string department, string productdesc,
           int priviledge, string pfcdate, int userid, string pfcdispid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            // BeginTransaction sits outside the try, so if it throws, the exception reaches the
            // caller and there is nothing to roll back.
            OleDbTransaction trans = con.BeginTransaction();
            try
            {
                OleDbCommand ins = new OleDbCommand("INSERT INTO tblPFCMaster(PFCName, Department, ProductDesc, Priviledge, PFCDate,UserID,PFCDispID) VALUES(@PFCName, @Department, @ProductDesc, @Priviledge, @PFCDate, @UserID,@PFCDispID)", con);
                // OleDb requires every command run on con while a transaction is pending to be
                // enlisted in it; without this line ExecuteNonQuery would throw.
                ins.Transaction = trans;
                ins.Parameters.Add("@PFCName", OleDbType.VarChar).Value = pfcname;
                ins.Parameters.Add("@Department", OleDbType.VarChar).Value = department;
                ins.Parameters.Add("@ProductDesc", OleDbType.VarChar).Value = productdesc;
                ins.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
                ins.Parameters.Add("@PFCDate", OleDbType.VarChar).Value = pfcdate;
                ins.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
                ins.Parameters.Add("@PFCDispID", OleDbType.VarChar).Value = pfcdispid;
                ins.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Errors are only shown in a message box and not rethrown, so the method returns
                // normally whether or not the row was written, and the caller cannot tell the
                // difference.
                System.Windows.Forms.MessageBox.Show("Exception : " + ex.Message);
                try
                {
                    // Rollback has its own try because it can itself throw, for example when the
                    // connection has failed; that second error is also only shown, in two message
                    // boxes.
                    trans.Rollback();
                }
                catch (Exception ex2)
                {
                    System.Windows.Forms.MessageBox.Show("Rollback Exception Type: " + ex2.GetType().ToString());
                    System.Windows.Forms.MessageBox.Show("Message:" + ex2.Message);
                }

            }
        }
        public OleDbCommand InsertDataProcessFlowChart(int pfcid, string processnum, string srcvariation, int symbolcode, string deliverable, int roworder, string processstepname)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Builds an insert of one step row of a flow chart, tied to its master by PFCID, with
            // RowOrder holding its position; the seven Add calls below follow the column order.
            OleDbCommand ins = new OleDbCommand("INSERT INTO tblPFC(PFCID, ProcessNum, SrcVariation, SymbolCode, Deliveralble, RowOrder,ProcessStepName) VALUES(@PFCID, @ProcessNum, @SrcVariation, @SymbolCode, @Deliveralble, @RowOrder,@ProcessStepName)", con);

            ins.Parameters.Add("@PFCID", OleDbType.Integer).Value = pfcid;
            ins.Parameters.Add("@ProcessNum", OleDbType.VarChar).Value = processnum;
            ins.Parameters.Add("@SrcVariation", OleDbType.VarChar).Value = srcvariation;
            ins.Parameters.Add("@SymbolCode", OleDbType.Integer).Value = symbolcode;
            ins.Parameters.Add("@Deliveralble", OleDbType.VarChar).Value = deliverable;
            ins.Parameters.Add("@RowOrder", OleDbType.Integer).Value = roworder;
            ins.Parameters.Add("@ProcessStepName", OleDbType.VarChar).Value = processstepname;
            return ins;
        }
        public int getPFID(string pfcname)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Exact-name lookup through a bound parameter; a null name becomes an empty string.
            OleDbCommand com = new OleDbCommand("SELECT PFCID FROM tblPFCMaster WHERE PFCName = ?", con);
            com.Parameters.Add("@PFCName", OleDbType.VarChar).Value = pfcname ?? "";
            // No matching name makes ExecuteScalar return null, which Convert turns into 0; if
            // several masters share the name, whichever row the database returns first supplies
            // the id.
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public string getPFCName(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand com = new OleDbCommand("SELECT PFCName FROM tblPFCMaster WHERE PFCID = " + pfcid.ToString(), con);
            // Convert.ToString turns a missing row's null into an empty string, so "" means no
            // master has this PFCID.
            string count = Convert.ToString(com.ExecuteScalar());
            return count;
        }
        public int getMaxPFCID()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand com = new OleDbCommand("SELECT MAX(PFCID) AS CurrPFCID FROM tblPFCMaster", con);
            int count = 0;
            // MAX over an empty table still returns one row holding DBNull, which Convert.ToInt32
            // would reject, so that case maps to -1; with PFCIDs 3 and 7 present the result is 7.
            // The query is executed a second time for the conversion.
            if (com.ExecuteScalar() == DBNull.Value) count = -1;
            else
                count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public int getPFCLinkage(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Counts linkage rows that still reference this chart; 0 means no FMEAID or
            // requirement is linked to it.
            OleDbCommand com = new OleDbCommand("SELECT COUNT(PFCID) FROM tblPFCLinkage WHERE PFCID = " + pfcid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;

        }

        public OleDbCommand deletePFCLinks(int pfcid, int reqid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes every linkage row pairing this PFCID with the ReqID, whatever their
            // RowNumber.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblPFCLinkage WHERE PFCID = " + pfcid.ToString()
                            + " AND ReqID = " + reqid.ToString(), con);
            return ins;
        }
        public OleDbCommand delete_PFCLinks(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes all PFC linkage rows of one FMEAID across all PFCIDs.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblPFCLinkage WHERE FMEAID = " + fmeaid.ToString(), con);
            return ins;
        }
        public OleDbCommand deletePFC(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Touches only tblPFCLinkage and removes the chart's links in every FMEAID; its step
            // rows and master row are removed by deleteDataPFC and deleteMasterPFC.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblPFCLinkage WHERE PFCID = " + pfcid.ToString(), con);
            return ins;
        }
        public OleDbCommand deletePFC(int pfcid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Overload limited to one FMEAID: the PFCID is concatenated into the SQL and the
            // FMEAID is bound as the single parameter.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblPFCLinkage WHERE PFCID = " + pfcid.ToString() + " AND FMEAID = @FMEAID", con);
            ins.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
            return ins;
        }
        public OleDbCommand deleteDataPFC(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Deletes all step rows of the chart from tblPFC, leaving its master row and links in
            // place.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblPFC WHERE PFCID = " + pfcid.ToString(), con);
            return ins;
        }
        public OleDbCommand deleteMasterPFC(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Deletes only the chart's master row.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblPFCMaster WHERE PFCID = " + pfcid.ToString(), con);
            return ins;
        }
        public OleDbCommand updateMasterPFC(int pfcid, string pfcname, string department, string productdesc, int priviledge, string pfcdate, string pfcdispid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Only the six SET values are parameters, bound by position in SET order; the PFCID is
            // concatenated into WHERE and needs no Add call. UserID is not changed by this update.
            OleDbCommand ins = new OleDbCommand("UPDATE tblPFCMaster SET PFCName = @PFCName,Department = @Department, ProductDesc = @ProductDesc, Priviledge = @Priviledge, PFCDate = @PFCDate, PFCDispID = @PFCDispID WHERE PFCID = " + pfcid.ToString(), con);
            ins.Parameters.Add("@PFCName", OleDbType.VarChar).Value = pfcname;
            ins.Parameters.Add("@Department", OleDbType.VarChar).Value = department;
            ins.Parameters.Add("@ProductDesc", OleDbType.VarChar).Value = productdesc;
            ins.Parameters.Add("Priviledge", OleDbType.Integer).Value = priviledge;
            ins.Parameters.Add("@PFCDate", OleDbType.VarChar).Value = pfcdate;
            ins.Parameters.Add("@PFCDispID", OleDbType.VarChar).Value = pfcdispid;
            return ins;
        }
        public System.Data.OleDb.OleDbDataReader Read_PFCMaster(string pfcname)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Reads the master row or rows with this exact name; a null name becomes an empty
            // string.
            OleDbCommand ins = new OleDbCommand("Select * from tblPFCMaster where PFCName = ?", con);
            ins.Parameters.Add("@PFCName", OleDbType.VarChar).Value = pfcname ?? "";
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public System.Data.OleDb.OleDbDataReader Read_AllPFCMaster()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns every master row unfiltered; Read_AllPFCName below runs the identical query.
            OleDbCommand ins = new OleDbCommand("Select * from tblPFCMaster", con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public System.Data.OleDb.OleDbDataReader Read_PFCData(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Reads a chart's step rows; there is no ORDER BY, so a caller that needs step order
            // sorts on the returned RowOrder values.
            OleDbCommand ins = new OleDbCommand("Select * from tblPFC where PFCID = " + pfcid.ToString(), con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public System.Data.OleDb.OleDbDataReader Read_AllPFCName()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand ins = new OleDbCommand("Select * from tblPFCMaster", con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        //#####################PFC data end

        //#####################PFC links begin
        public OleDbCommand InsertPFCLinkage(int pfcid, int rownum, int reqid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Builds an insert of a full link row carrying PFCID, RowNumber, ReqID and FMEAID,
            // bound in that order.
            OleDbCommand ins = new OleDbCommand("INSERT INTO tblPFCLinkage(PFCID, RowNumber, ReqID,FMEAID) VALUES(@PFCID, @RowNumber, @ReqID,@FMEAID)", con);

            ins.Parameters.Add("@PFCID", OleDbType.Integer).Value = pfcid;
            ins.Parameters.Add("@RowNumber", OleDbType.Integer).Value = rownum;
            ins.Parameters.Add("@ReqID", OleDbType.Integer).Value = reqid;
            ins.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
            return ins;
        }

        public OleDbCommand Insert_PFCLinkage(int pfcid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Sets only PFCID and FMEAID, tying a whole chart to an FMEAID; RowNumber and ReqID
            // take whatever the table gives columns left out of an insert.
            OleDbCommand ins = new OleDbCommand("INSERT INTO tblPFCLinkage(PFCID,FMEAID) VALUES(@PFCID,@FMEAID)", con);


            ins.Parameters.Add("@PFCID", OleDbType.Integer).Value = pfcid;
            ins.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
            return ins;
        }

        public System.Data.OleDb.OleDbDataReader Read_PFCLinkage(int pfcid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Reads every link of one chart, across all FMEAIDs.
            OleDbCommand ins = new OleDbCommand("Select * from tblPFCLinkage where PFCID = " + pfcid.ToString(), con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public System.Data.OleDb.OleDbDataReader Read_AllPFCLinkage(int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Reads every PFC link of one FMEAID, across all charts.
            OleDbCommand ins = new OleDbCommand("Select * from tblPFCLinkage where FMEAID = " + fmeaid.ToString(), con);
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public int getReqStatus(int reqid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Counts links between this ReqID and any PFC within the FMEAID; 0 means the
            // requirement has none.
            OleDbCommand com = new OleDbCommand("SELECT COUNT(ReqID) FROM tblPFCLinkage WHERE ReqID = " + reqid.ToString() + " AND FMEAID = " + fmeaid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public int getPFCIDLinkage(int reqid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns the PFCID of the first matching link, or 0 when there is none, because the
            // null from ExecuteScalar converts to 0.
            OleDbCommand com = new OleDbCommand("SELECT PFCID FROM tblPFCLinkage WHERE ReqID = " + reqid.ToString() + " AND FMEAID = " + fmeaid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public OleDbCommand deletePFCLinkage(int rownum, int reqid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Removes one row of the ReqID by RowNumber; deletePFCLinks removes a ReqID's rows by
            // PFCID instead.
            OleDbCommand ins = new OleDbCommand("DELETE * FROM tblPFCLinkage WHERE RowNumber = " + rownum.ToString()
                            + " AND ReqID = " + reqid.ToString(), con);
            return ins;
        }
        //#####################PFC links end
        //#####################PFC data begin
        public System.Data.OleDb.OleDbDataReader Search_PFCName(string searchfor)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Same pattern search as Search_CPName, over PFCName: the caller's text is the whole
            // LIKE pattern and null becomes empty.
            OleDbCommand ins = new OleDbCommand("Select PFCName from tblPFCMaster where PFCName LIKE ?", con);
            ins.Parameters.Add("@PFCName", OleDbType.VarChar).Value = searchfor ?? "";
            readDtls = ins.ExecuteReader();
            return readDtls;
        }
        public int getPFCUser(int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Counts tblPFCMaster rows recorded under this UserID; 0 when none.
            OleDbCommand com = new OleDbCommand("SELECT COUNT(PFCID) FROM tblPFCMaster WHERE UserID = " + userid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        //#####################PFC data end

        //#####################Parameter data begin
        public OleDbCommand InsertMasterDataPDiagram(string pdiagramname, byte[] pdiagramimage, int creator, int priviledge, int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand ins = new OleDbCommand("INSERT INTO tblPDiagramMaster(PDiagramName, PDiagramImage, Creator, Priviledge,UserID) VALUES(@PDiagramName, @PDiagramImage, @Creator, @Priviledge,@UserID)", con);
            ins.Parameters.Add("@PDiagramName", OleDbType.VarChar).Value = pdiagramname;
            // A non-null image is bound as LongVarBinary sized to the array, so a 2048-byte array
            // gives Size 2048; null is stored as DBNull. Both branches add the parameter, keeping
            // the positional order of the five values intact.
            if (pdiagramimage != null)
                ins.Parameters.Add("@PDiagramImage", OleDbType.LongVarBinary, pdiagramimage.Length).Value = pdiagramimage;
            else
                ins.Parameters.Add("@PDiagramImage", OleDbType.LongVarBinary).Value = System.DBNull.Value;
            ins.Parameters.Add("@Creator", OleDbType.Integer).Value = creator;
            ins.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
            ins.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
            return ins;
        }
        public void InsertMasterDataPD(string pdiagramname, byte[] pdiagramimage, int creator, int priviledge, int userid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            // Same transaction pattern as InsertMasterDataPFC: the command is enlisted before it
            // runs, and failures are only shown and rolled back, never rethrown.
            OleDbTransaction trans = con.BeginTransaction();
            try
            {
                OleDbCommand ins = new OleDbCommand("INSERT INTO tblPDiagramMaster(PDiagramName, PDiagramImage, Creator, Priviledge,UserID) VALUES(@PDiagramName, @PDiagramImage, @Creator, @Priviledge,@UserID)", con);
                ins.Transaction = trans;
                ins.Parameters.Add("@PDiagramName", OleDbType.VarChar).Value = pdiagramname;
                // Same image handling as InsertMasterDataPDiagram: an array is sized to its
                // length, and null becomes DBNull.
                if (pdiagramimage != null)
                    ins.Parameters.Add("@PDiagramImage", OleDbType.LongVarBinary, pdiagramimage.Length).Value = pdiagramimage;
                else
                    ins.Parameters.Add("@PDiagramImage", OleDbType.LongVarBinary).Value = System.DBNull.Value;
                ins.Parameters.Add("@Creator", OleDbType.Integer).Value = creator;
                ins.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
                ins.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
                ins.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Exception : " + ex.Message);
                try
                {
                    trans.Rollback();
                }
                catch (Exception ex2)
                {
                    System.Windows.Forms.MessageBox.Show("Rollback Exception Type: " + ex2.GetType().ToString());
                    System.Windows.Forms.MessageBox.Show("Message:" + ex2.Message);
                }

            }
        }
        public void InsertMasterDataPD_Update(int pid, string pdiagramname, byte[] pdiagramimage, int creator, int priviledge, int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            OleDbTransaction trans = con.BeginTransaction();
            try
            {
                // Differs from InsertMasterDataPD only by writing the caller's PID into the new
                // row, where that method leaves PID out of the column list; it still performs an
                // INSERT, never an UPDATE.
                OleDbCommand ins = new OleDbCommand("INSERT INTO tblPDiagramMaster(PID,PDiagramName, PDiagramImage, Creator, Priviledge,UserID) VALUES(@PID,@PDiagramName, @PDiagramImage, @Creator, @Priviledge,@UserID)", con);
                ins.Transaction = trans;
                ins.Parameters.Add("@PID", OleDbType.Integer).Value = pid;
                ins.Parameters.Add("@PDiagramName", OleDbType.VarChar).Value = pdiagramname;
                if (pdiagramimage != null)
                    ins.Parameters.Add("@PDiagramImage", OleDbType.LongVarBinary, pdiagramimage.Length).Value = pdiagramimage;
                else
                    ins.Parameters.Add("@PDiagramImage", OleDbType.LongVarBinary).Value = System.DBNull.Value;
                ins.Parameters.Add("@Creator", OleDbType.Integer).Value = creator;
                ins.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
                ins.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
                ins.ExecuteNonQuery();
                trans.Commit();
            }
            catch (Exception ex)
            {
                // As in the other transactional inserts, the error is shown, the insert is rolled
                // back, and the method returns normally.
                System.Windows.Forms.MessageBox.Show("Exception : " + ex.Message);
                try
                {
                    trans.Rollback();
                }
                catch (Exception ex2)
                {
                    System.Windows.Forms.MessageBox.Show("Rollback Exception Type: " + ex2.GetType().ToString());
                    System.Windows.Forms.MessageBox.Show("Message:" + ex2.Message);
                }

            }
        }
        public OleDbCommand InsertDataPDiagram(int pid, string factortype, string category, string description, int displayorder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Builds an insert of one factor row of a diagram, keyed by PID, with DisplayOrder
            // holding its position; values are bound in column order.
            OleDbCommand ins = new OleDbCommand("INSERT INTO tblPDiagram(PID,FactorType, Category,Description,DisplayOrder) VALUES(@PID, @FactorType, @Category,@Description,@DisplayOrder)", con);

            ins.Parameters.Add("@PID", OleDbType.Integer).Value = pid;
            ins.Parameters.Add("@FactorType", OleDbType.VarChar).Value = factortype;
            ins.Parameters.Add("@Category", OleDbType.VarChar).Value = category;
            ins.Parameters.Add("@Description", OleDbType.VarChar).Value = description;
            ins.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = displayorder;
            return ins;
        }
        public int getPID(string pdiagramname)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Same lookup rules as getPFID: a null name becomes "", and no match gives 0.
            OleDbCommand com = new OleDbCommand("SELECT PID FROM tblPDiagramMaster WHERE PDiagramName = ?", con);
            com.Parameters.Add("@PDiagramName", OleDbType.VarChar).Value = pdiagramname ?? "";
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        public int getPuserid(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns the UserID stored on a diagram's master row, or 0 when the PID does not
            // exist, because the null from ExecuteScalar converts to 0.
            OleDbCommand com = new OleDbCommand("SELECT UserID FROM tblPDiagramMaster WHERE PID = " + pid.ToString(), con);
            int count = Convert.ToInt32(com.ExecuteScalar());
            return count;
        }
        //#####################Parameter data end
    }
}

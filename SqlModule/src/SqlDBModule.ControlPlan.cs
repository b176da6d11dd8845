/*
 * Builds and runs the SQL Server statements for control plans: the master record in tblCPMaster,
 * its grid rows in tblControlPlan, FMEA links in tblCPLinkage, tblCPProdLinkage and
 * tblCPProcLinkage, core team members, and process flow chart master records. Every method works
 * on the shared connection con, opening it when it is closed and leaving it open afterwards. Most
 * insert, update and delete methods only build a parameterised SqlCommand and return it
 * unexecuted, so the caller runs it and may attach a transaction. Only InsertMasterDataCP and
 * InsertMasterDataPFC execute and commit their own transaction. Read methods keep the reader they
 * open in the shared readDtls field and also return it, while count and lookup methods return one
 * scalar value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;

namespace SqlModule
{
    public partial class SqlDBModule
    {
        //Control plan procedures - Insert, Retrieve, Update and Delete 

        //Insertion - START
        public void InsertMasterDataCP(string cpnum, string cptype, string partnum, string partname, string org, string orgcode, string keycontact, string orgappdate, string origdate, string revisiondate, string enggappdate, string qualityappdate, string otherappdate, int userid, int priviledge)
        {
            // The connection is opened only when its state is exactly Closed, and nothing here
            // closes it again, so it stays open for later calls on the same con.
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            SqlTransaction trans;

            // The transaction is begun before the try block, so if beginning it fails, that
            // exception reaches the caller directly, with no message box and no rollback.
            trans = con.BeginTransaction();
            try
            {
                // All parameter setup sits inside the try block. A date string that cannot be
                // parsed therefore throws here, is caught, and leads to the same rollback as a
                // failed insert.
                SqlCommand cmd = new SqlCommand("INSERT INTO tblCPMaster(CPNumber, CPType, PartNumber, PartName,Organization,OrgCode,KeyContact,OrgApprovalDate,OriginalDate,RevisionDate,EnggApprovalDate,QualityApprovalDate,OtherApprovalDate,UserID,Priviledge) VALUES(@CPNumber, @CPType, @PartNumber, @PartName,@Organization,@OrgCode,@KeyContact,@OrgApprovalDate,@OriginalDate,@RevisionDate,@EnggApprovalDate,@QualityApprovalDate,@OtherApprovalDate,@UserID,@Priviledge)", con);

                // While a local transaction is pending on con, SqlClient refuses to execute any
                // command on that connection unless the command carries the transaction.
                cmd.Transaction = trans;

                cmd.Parameters.Add("@CPNumber", System.Data.SqlDbType.NVarChar).Value = cpnum;

                cmd.Parameters.Add("@CPType", System.Data.SqlDbType.NVarChar).Value = cptype;

                cmd.Parameters.Add("@PartNumber", System.Data.SqlDbType.NVarChar).Value = partnum;

                cmd.Parameters.Add("@PartName", System.Data.SqlDbType.NVarChar).Value = partname;

                cmd.Parameters.Add("@Organization", System.Data.SqlDbType.NVarChar).Value = org;

                cmd.Parameters.Add("@OrgCode", System.Data.SqlDbType.NVarChar).Value = orgcode;

                cmd.Parameters.Add("@KeyContact", System.Data.SqlDbType.NVarChar).Value = keycontact;

                // Convert.ToDateTime parses with the current culture, so "03/04/2020" becomes 3
                // April or 4 March depending on the machine's settings. A null string becomes
                // DateTime.MinValue, which lies below the SQL DateTime range, so execution throws
                // and the transaction rolls back.
                cmd.Parameters.Add("@OrgApprovalDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(orgappdate);

                cmd.Parameters.Add("@OriginalDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(origdate);

                cmd.Parameters.Add("@RevisionDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(revisiondate);

                cmd.Parameters.Add("@EnggApprovalDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(enggappdate);

                cmd.Parameters.Add("@QualityApprovalDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(qualityappdate);

                cmd.Parameters.Add("@OtherApprovalDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(otherappdate);

                // The UserID stored here is what getCPUser counts by, and updateMasterCP never
                // changes it.
                cmd.Parameters.Add("@UserID", System.Data.SqlDbType.Int).Value = userid;

                cmd.Parameters.Add("@Priviledge", System.Data.SqlDbType.Int).Value = priviledge;

                cmd.ExecuteNonQuery();

                // Commit is reached only after ExecuteNonQuery succeeds, so either the whole
                // master row is written or none of it is.
                trans.Commit();
            }
            catch (Exception e)
            {
                // Errors are shown to the user and then rethrown after the rollback, so the caller
                // sees that the insert failed.
                MessageBox.Show("Exception : " + e.Message);

                // Rollback can throw as well, for example when the connection has already dropped.
                // That second error is shown and then swallowed, so the exception rethrown below
                // is still the original one.
                try
                {
                    trans.Rollback();
                }
                catch (Exception exRollback)
                {
                    MessageBox.Show("Rollback Exception Type: " + exRollback.GetType());

                    MessageBox.Show("Message:" + exRollback.Message);
                }

                // A bare throw keeps the original exception object and its stack trace.
                throw;
            }
        }

        //Insert SQL Command for multiple data insert
        public SqlCommand InsertDataControlPlan(int cpid, string partprocno, string procoperdesc, string machine, string chartno, string chartprod, string chartproc, string splcharclass, string spectol, string meastech, string samplesize, string samplefreq, string controlmethod, string reactionplan, int roworder)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            //Leave Connection open until done!!
            SqlCommand cmdDataInsert = new SqlCommand("INSERT INTO tblControlPlan(CPID,PartProcNo, ProcOperDesc,Machine,ChartNo,CharProduct,CharProcess,SplCharClass,SpecTolerance,MeasTechnique,SampleSize,SampleFrequency,ControlMethod,ReactionPlan,RowOrder) VALUES(@CPID, @PartProcNo, @ProcOperDesc,@Machine,@ChartNo,@CharProduct,@CharProcess,@SplCharClass,@SpecTolerance,@MeasTechnique,@SampleSize,@SampleFrequency,@ControlMethod,@ReactionPlan,@RowOrder)", con);

            // The returned command has no Transaction set. If a transaction is pending on con when
            // the caller runs it, the caller must assign that transaction first. The cpid value is
            // expected to be an existing tblCPMaster key, such as one from getCPID or getMaxCPID.
            cmdDataInsert.Parameters.Add("@CPID",System.Data.SqlDbType.Int).Value = cpid;

            // Text fields are bound as NVarChar with no size, so SqlClient sizes each one from its
            // value. A null string leaves the parameter without a value and execution fails, so
            // blank cells must be passed as empty strings or DBNull.
            cmdDataInsert.Parameters.Add("@PartProcNo", System.Data.SqlDbType.NVarChar).Value = partprocno;

            cmdDataInsert.Parameters.Add("@ProcOperDesc", System.Data.SqlDbType.NVarChar).Value = procoperdesc;

            cmdDataInsert.Parameters.Add("@Machine", System.Data.SqlDbType.NVarChar).Value = machine;

            cmdDataInsert.Parameters.Add("@ChartNo", System.Data.SqlDbType.NVarChar).Value = chartno;

            cmdDataInsert.Parameters.Add("@CharProduct", System.Data.SqlDbType.NVarChar).Value = chartprod;

            cmdDataInsert.Parameters.Add("@CharProcess", System.Data.SqlDbType.NVarChar).Value = chartproc;

            cmdDataInsert.Parameters.Add("@SplCharClass", System.Data.SqlDbType.NVarChar).Value = splcharclass;

            cmdDataInsert.Parameters.Add("@SpecTolerance", System.Data.SqlDbType.NVarChar).Value = spectol;

            cmdDataInsert.Parameters.Add("@MeasTechnique", System.Data.SqlDbType.NVarChar).Value = meastech;

            cmdDataInsert.Parameters.Add("@SampleSize", System.Data.SqlDbType.NVarChar).Value = samplesize;

            cmdDataInsert.Parameters.Add("@SampleFrequency", System.Data.SqlDbType.NVarChar).Value = samplefreq;

            cmdDataInsert.Parameters.Add("@ControlMethod", System.Data.SqlDbType.NVarChar).Value = controlmethod;

            cmdDataInsert.Parameters.Add("@ReactionPlan", System.Data.SqlDbType.NVarChar).Value = reactionplan;

            // The stored RowOrder is the only value here that records the row's position, because
            // Read_CPData returns rows without sorting them.
            cmdDataInsert.Parameters.Add("@RowOrder", System.Data.SqlDbType.Int).Value = roworder;

            return cmdDataInsert;
        }
        //Insert Control Plan Master information - END

        //Retrieve the key data of the record with the given CP number
        public int getCPID(string cpnum)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            SqlCommand cmd = new SqlCommand("SELECT CPID FROM tblCPMaster WHERE CPNumber = @CPNumber", con);

            cmd.Parameters.Add("@CPNumber", System.Data.SqlDbType.NVarChar).Value = cpnum;

            // ExecuteScalar returns the first column of the first row. When no master row has this
            // number it returns null, which Convert.ToInt32 turns into 0, so an unknown number
            // gives 0. If several rows share the number, the first row returned decides the
            // result.
            int cpid = Convert.ToInt32(cmd.ExecuteScalar());

            return cpid;
        }

        //Get the Control Plan number
        public string getCPName(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Because cpid is an int, the appended text is always a plain number, for example
            // "WHERE CPID = 12".
            SqlCommand cmd = new SqlCommand("SELECT CPNumber FROM tblCPMaster WHERE CPID = " + cpid, con);

            // Convert.ToString turns both a missing row (null) and a NULL column (DBNull) into an
            // empty string, so callers get "" rather than null.
            string cpnum = Convert.ToString(cmd.ExecuteScalar());

            return cpnum;
        }

        //Insertion - END

        //Retrieve - START
        
        //Get the largest CPID
        public int getMaxCPID()
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // MAX over an empty table still returns one row holding NULL, which ExecuteScalar
            // returns as DBNull.Value, not null.
            SqlCommand cmd = new SqlCommand("SELECT MAX(CPID) AS CurrCPID FROM tblCPMaster", con);

            int maxid = 0;
            // The DBNull check keeps Convert.ToInt32 from throwing on an empty table, so 0 comes
            // back in that case. The else branch runs the query a second time to read the value;
            // with CPIDs 4, 9 and 15 present, the result is 15.
            if (cmd.ExecuteScalar() == System.DBNull.Value)
                maxid = 0;
            else
                maxid = Convert.ToInt32(cmd.ExecuteScalar());

            return maxid;
        }

        //Get the number of product linkage rows of the selected Control Plan
        public int getCPProdLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // COUNT always returns exactly one row, so a plan with no product linkage rows gives 0
            // rather than null.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(CPID) FROM tblCPProdLinkage WHERE CPID = " + cpid, con);

            int extractedrows = Convert.ToInt32(cmd.ExecuteScalar());

            return extractedrows;
        }

        //Get the number of process linkage rows of the selected Control Plan
        public int getCPProcLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Same counting pattern as the product version, applied to tblCPProcLinkage. A plan
            // with no process links gives 0.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(CPID) FROM tblCPProcLinkage WHERE CPID = " + cpid, con);

            int extractedrows = Convert.ToInt32(cmd.ExecuteScalar());

            return extractedrows;
        }

        //Get the number of rows in tblCPLinkage for the selected Control Plan
        public int getCPLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Counts every tblCPLinkage row of the plan. Duplicate plan–FMEA pairs are counted
            // separately.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(CPID) FROM tblCPLinkage WHERE CPID = " + cpid, con);

            int extractedrows = Convert.ToInt32(cmd.ExecuteScalar());

            return extractedrows;
        }
        //Retrieve - END

        //Delete - START

        //Delete the CPLinkage table
        public SqlCommand deleteDataCPLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // This removes every FMEA link of the plan. deleteCPLink removes a single plan–FMEA
            // pair, and delete_CPLinkage removes the links of all plans to one FMEA.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPLinkage WHERE CPID = " + cpid, con);

            return cmd;
        }

        //Delete the CPProdLinkage table
        public SqlCommand deleteDataCPProdLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Removes all product linkage rows of the plan, whatever their RowNumber, ReqID or
            // FMEAID.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPProdLinkage WHERE CPID = " + cpid, con);

            return cmd;
        }

        //Delete the CPProcLinkage table
        public SqlCommand deleteDataCPprocLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Removes all process linkage rows of the plan, whatever their RowNumber, CauseID or
            // FMEAID.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPProcLinkage WHERE CPID = " + cpid, con);

            return cmd;
        }

        //Delete the CPlinkadata
        public SqlCommand deleteCPLink(int cpid, int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Only rows matching both keys are deleted. A plan linked to FMEAs 5 and 8 keeps its
            // link to 8 when fmeaid is 5.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPLinkage WHERE CPID = " + cpid + " AND FMEAID = @FMEAID", con);
            cmd.Parameters.Add("@FMEAID", System.Data.SqlDbType.Int).Value = fmeaid;

            return cmd;
        }

        //Delete the Control Plan Linkage data from tblCPLinkage.
        public SqlCommand delete_CPLinkage(int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Filters on FMEAID alone, so the links from every control plan to this FMEA are
            // removed together.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPLinkage WHERE FMEAID = " + fmeaid, con);

            return cmd;
        }
        //Delete the Control Plan table
        public SqlCommand deleteDataCP(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // tblControlPlan rows have only this delete and InsertDataControlPlan here. Rewriting
            // a plan's rows therefore means running this delete and then inserting fresh rows.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblControlPlan WHERE CPID = " + cpid, con);

            return cmd;
        }

        //Delete the control plan record from tblCPMaster table.
        public SqlCommand deleteMasterCP(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Deletes only the master row. Grid rows, linkage rows and core team rows each have
            // their own delete command, which must be run separately.
            SqlCommand updatecmd = new SqlCommand("DELETE FROM tblCPMaster WHERE CPID = " + cpid, con);

            return updatecmd;
        }
        //Delete - END

        //Update - Start
        public SqlCommand updateMasterCP(int cpid, string cpnum, string cptype, string partnum, string partname, string org, string orgcode, string keycontact, string orgappdate, string origdate, string revisiondate, string enggappdate, string qualityappdate, string otherappdate, int priviledge)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // The SET list covers every column except CPID and UserID, so the user recorded at
            // insert time stays on the record after an update.
            SqlCommand updatecmd = new SqlCommand("UPDATE tblCPMaster SET CPNumber = @CPNumber, CPType = @CPType, PartNumber = @PartNumber, PartName = @PartName, Organization = @Organization, OrgCode = @OrgCode, KeyContact = @KeyContact, OrgApprovalDate = @OrgApprovalDate, OriginalDate = @OriginalDate, RevisionDate = @RevisionDate, EnggApprovalDate = @EnggApprovalDate, QualityApprovalDate = @QualityApprovalDate, OtherApprovalDate = @OtherApprovalDate, Priviledge = @Priviledge WHERE CPID = " + cpid, con);
            
            updatecmd.Parameters.Add("@CPNumber", System.Data.SqlDbType.NVarChar).Value = cpnum;

            updatecmd.Parameters.Add("@CPType", System.Data.SqlDbType.NVarChar).Value = cptype;

            updatecmd.Parameters.Add("@PartNumber", System.Data.SqlDbType.NVarChar).Value = partnum;

            updatecmd.Parameters.Add("@PartName", System.Data.SqlDbType.NVarChar).Value = partname;

            updatecmd.Parameters.Add("@Organization", System.Data.SqlDbType.NVarChar).Value = org;

            updatecmd.Parameters.Add("@OrgCode", System.Data.SqlDbType.NVarChar).Value = orgcode;

            updatecmd.Parameters.Add("@KeyContact", System.Data.SqlDbType.NVarChar).Value = keycontact;

            // Unlike InsertMasterDataCP, the dates here are bound as NVarChar text. Any conversion
            // to a date therefore happens on the server under its own date settings, not the
            // client's culture, and a bad string fails only when the caller executes the command.
            updatecmd.Parameters.Add("@OrgApprovalDate", System.Data.SqlDbType.NVarChar).Value = orgappdate;

            updatecmd.Parameters.Add("@OriginalDate", System.Data.SqlDbType.NVarChar).Value = origdate;

            updatecmd.Parameters.Add("@RevisionDate", System.Data.SqlDbType.NVarChar).Value = revisiondate;

            updatecmd.Parameters.Add("@EnggApprovalDate", System.Data.SqlDbType.NVarChar).Value = enggappdate;

            updatecmd.Parameters.Add("@QualityApprovalDate", System.Data.SqlDbType.NVarChar).Value = qualityappdate;

            updatecmd.Parameters.Add("@OtherApprovalDate", System.Data.SqlDbType.NVarChar).Value = otherappdate;

            updatecmd.Parameters.Add("@Priviledge", System.Data.SqlDbType.Int).Value = priviledge;

            // The command is returned unexecuted, with no transaction attached.
            return updatecmd;
        }
            //Update - END

        //Control Plan procedures - END

        //Read Control Plan records and data
        public SqlDataReader Read_CPMaster(string cpnum)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            SqlCommand cmdata = new SqlCommand("Select * from tblCPMaster where CPNumber = @CPNumber", con);
            // The ?? operator keeps the parameter from holding null, which SqlClient would treat
            // as not supplied. A null cpnum instead matches only rows whose CPNumber is an empty
            // string.
            cmdata.Parameters.Add("@CPNumber", System.Data.SqlDbType.NVarChar).Value = cpnum ?? string.Empty;
            // The reader keeps con busy until it is closed. Unless the connection enables multiple
            // active result sets, the reader must be closed before any other command runs on con.
            // The next read method here overwrites readDtls.
            readDtls = cmdata.ExecuteReader();
            return readDtls;
        }

        //Select all records in tblCPMaster
        public SqlDataReader Read_AllCPMaster()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            SqlCommand cmcp = new SqlCommand("Select * from tblCPMaster", con);
            // Returns every master row, unfiltered and unsorted.
            readDtls = cmcp.ExecuteReader();
            return readDtls;
        }

        //Select Control Plan data of the current CP number
        public SqlDataReader Read_CPData(int cpid)
        {
            if (con.State == ConnectionState.Closed) 
                con.Open();
            // There is no ORDER BY, so SQL Server may return the rows in any order. Callers that
            // need the grid order must sort by RowOrder themselves.
            SqlCommand cmdata = new SqlCommand("Select * from tblControlPlan where CPID = " + cpid, con);
            readDtls = cmdata.ExecuteReader();
            return readDtls;
        }

        //Select all Control Plan Numbers
        public SqlDataReader Read_AllCPName()
        {
            if (con.State == ConnectionState.Closed)
                con.Open();
            // Returns only the number column, one row per master record, duplicates included.
            SqlCommand cmcp = new SqlCommand("Select CPNumber from tblCPMaster",con);
            readDtls = cmcp.ExecuteReader();
            return readDtls;
        }

        //Insert CP Req Linkage information
        public SqlCommand InsertCPProdLinkage(int cpid, int rownum, int reqid, int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Each row ties grid row rownum of plan cpid to ReqID reqid of FMEA fmeaid.
            // getCPProdStatus and the two-argument getCPProdLinkage later search by that ReqID and
            // FMEAID.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblCPProdLinkage(CPID, RowNumber, ReqID,FMEAID) VALUES(@CPID, @RowNumber, @ReqID,@FMEAID)", con);
            
            cmd.Parameters.Add("@CPID", System.Data.SqlDbType.Int).Value = cpid;

            cmd.Parameters.Add("@RowNumber", System.Data.SqlDbType.Int).Value = rownum;

            cmd.Parameters.Add("@ReqID", System.Data.SqlDbType.Int).Value = reqid;

            cmd.Parameters.Add("@FMEAID", System.Data.SqlDbType.Int).Value = fmeaid;

            return cmd;
        }

        //Insert the link between the FMEA number and the Control Plan number
        public SqlCommand Insert_CPLinkage(int cpid, int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // No check for an existing pair happens here, so inserting the same plan–FMEA pair
            // twice creates two rows.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblCPLinkage(CPID,FMEAID) VALUES(@CPID,@FMEAID)", con);

            cmd.Parameters.Add("@CPID", System.Data.SqlDbType.Int).Value = cpid;

            cmd.Parameters.Add("@FMEAID", System.Data.SqlDbType.Int).Value = fmeaid;

            return cmd;
        }

        //Retrieve all matching record of the CP Num
        public SqlDataReader Read_CPProdLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // Returns all product linkage rows of one plan, across every FMEA it links to.
            SqlCommand cp = new SqlCommand("Select * from tblCPProdLinkage where CPID = " + cpid , con);
            readDtls = cp.ExecuteReader();
            return readDtls;
        }

        //Get all records belonging to the selected FMEA
        public SqlDataReader Read_AllCPProdLinkage(int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // Selects by FMEA instead of by plan, so rows from every plan linked to that FMEA come
            // back.
            SqlCommand cp = new SqlCommand("Select * from tblCPProdLinkage where FMEAID = " + fmeaid, con);
            readDtls = cp.ExecuteReader();
            return readDtls;
        }

        //Get the rows based on the selected fmea
        public SqlDataReader Read_AllCPLinkage(int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // Returns one row per plan linked to the FMEA, giving the plans that reference it.
            SqlCommand cp = new SqlCommand("Select * from tblCPLinkage where FMEAID = " + fmeaid, con);
            readDtls = cp.ExecuteReader();
            return readDtls;
        }

        //Get the rows based on the current CP number
        public SqlDataReader Read_CPLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // Returns the FMEA links of one plan, which is the same set getCPLinkage counts.
            SqlCommand cp = new SqlCommand("Select * from tblCPLinkage where CPID = " + cpid, con);
            readDtls = cp.ExecuteReader();
            return readDtls;
        }

        //Insert CP Cause Linkage info
        public SqlCommand InsertCPProcLinkage(int cpid, int rownum, int causeid, int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Same shape as InsertCPProdLinkage, but here the linked key is a CauseID stored in
            // tblCPProcLinkage.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblCPProcLinkage(CPID, RowNumber, CauseID,FMEAID) VALUES(@CPID, @RowNumber, @CauseID,@FMEAID)", con);
            
            cmd.Parameters.Add("@CPID", System.Data.SqlDbType.Int).Value = cpid;

            cmd.Parameters.Add("@RowNumber", System.Data.SqlDbType.Int).Value = rownum;

            cmd.Parameters.Add("@CauseID", System.Data.SqlDbType.Int).Value = causeid;

            cmd.Parameters.Add("@FMEAID", System.Data.SqlDbType.Int).Value = fmeaid;

            return cmd;
        }
        
        //Retrieve all matching record of the CP Num
        //Get the correct cause id
        public SqlDataReader Read_CPProcLinkage(int cpid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // Returns all process linkage rows of the plan, so a caller can find the CauseID
            // stored for each grid row.
            SqlCommand cp = new SqlCommand("Select * from tblCPProcLinkage where CPID = " + cpid , con);
            readDtls = cp.ExecuteReader();
            return readDtls;
        }

        //Retrieve all matching the FMEA number
        //Get the correct cause id
        public SqlDataReader Read_AllCPProcLinkage(int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            // Returns process links from every plan that refers to this FMEA.
            SqlCommand cp = new SqlCommand("Select * from tblCPProcLinkage where FMEAID = " + fmeaid, con);
            readDtls = cp.ExecuteReader();
            return readDtls;
        }

        //Retrieve the number of matches in the tblCPProdLinkage
        public int getCPProdStatus(int reqid, int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // A result of 0 means the ReqID of that FMEA is not linked to any plan. A result of 2
            // means it is linked in two rows, which may belong to the same plan or to different
            // plans.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(CPID) FROM tblCPProdLinkage WHERE ReqID = " + reqid + " AND FMEAID = " + fmeaid, con);

            int extractedrows = Convert.ToInt32(cmd.ExecuteScalar());

            return extractedrows;
        }

        //Retrieve the CP ID via the Req ID
        public int getCPProdLinkage(int reqid, int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns the CPID of the first matching row, or 0 when nothing matches, because
            // Convert.ToInt32(null) gives 0. When the link exists in several plans, only one CPID
            // comes back, so getCPProdStatus is the way to see whether there are more.
            SqlCommand cmd = new SqlCommand("SELECT CPID FROM tblCPProdLinkage WHERE ReqID = " + reqid + " AND FMEAID = " + fmeaid, con);

            int cpid = Convert.ToInt32(cmd.ExecuteScalar());

            return cpid;
        }
        //Search various and get Control Plan number
        public SqlDataReader Search_CPName(string searchfor)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();

            // searchfor is used as the LIKE pattern unchanged, so the caller supplies any
            // wildcards. "%A1%" matches every number containing A1, while a value with no % or _
            // works as an exact match.
            SqlCommand cmdata = new SqlCommand("Select CPNumber from tblCPMaster where CPNumber LIKE @CPNumber", con);

            cmdata.Parameters.Add("@CPNumber", System.Data.SqlDbType.NVarChar).Value = searchfor;

            readDtls = cmdata.ExecuteReader();

            return readDtls;
        }

        //Retrieve the number of matches in the tblCPProcLinkage
        public int getCPProcStatus(int causeid, int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Same count as getCPProdStatus, but for a CauseID in tblCPProcLinkage. A result of 0
            // means the cause is not linked to any plan.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(CPID) FROM tblCPProcLinkage WHERE CauseID = " + causeid + " AND FMEAID = "+ fmeaid, con);

            int extractedcauserows = Convert.ToInt32(cmd.ExecuteScalar());

            return extractedcauserows;
        }

        //Retrieve the CP ID via the Cause ID
        public int getCPProcLinkage(int causeid, int fmeaid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Returns the CPID of the first matching cause link, or 0 when there is none.
            SqlCommand cmd = new SqlCommand("SELECT CPID FROM tblCPProcLinkage WHERE CauseID = " + causeid +  " AND FMEAID = " + fmeaid, con);

            int cpid = Convert.ToInt32(cmd.ExecuteScalar());

            return cpid;
        }

        //Retrieve the number of matches in the tblCPMaster
        public int getCPUser(int userid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Counts the master rows whose UserID equals userid. A result of 0 means no control
            // plan is recorded under that user.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(CPID) FROM tblCPMaster WHERE UserID = " + userid, con);

            int userrows = Convert.ToInt32(cmd.ExecuteScalar());

            return userrows;
        }

        //Delete the mrapping data of the selected P-Diagram in tblCPProdLinkage
        public SqlCommand deleteCPProdLinkage(int rownum, int reqid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // There is no CPID filter, so rows with this RowNumber and ReqID are removed from
            // every plan at once.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPProdLinkage WHERE RowNumber = " + rownum + " AND ReqID = " + reqid, con);

            return cmd;
        }

        //Delete the mapping in tblCPProdLinkage if the P-Diagram if it has already been deleted
        public SqlCommand deleteCPProdLinkages(int cpid, int reqid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Removes every row of this one plan for the ReqID, whatever their RowNumber.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPProdLinkage WHERE CPID = " + cpid + " AND ReqID = " + reqid, con);

            return cmd;
        }

        //Delete the mrapping data of the selected cause in tblCPProcLinkage
        public SqlCommand deleteCPProcLinkage(int rownum, int causeid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // There is no CPID filter, so rows with this RowNumber and CauseID are removed from
            // every plan.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPProcLinkage WHERE RowNumber = " + rownum + " AND CauseID = " + causeid, con);

            return cmd;
        }

        //Delete the mapping in tblCPProcLinkage if the P-Diagram if it has already been deleted
        public SqlCommand deleteCPProcLinkages(int cpid, int causeid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Removes every row of this one plan for the CauseID, whatever their RowNumber.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPProcLinkage WHERE CPID = " + cpid + " AND CauseID = " + causeid, con);

            return cmd;
        }

        //Insert record into the Control Plan Core Team
        public SqlCommand insertCoreTeamCP(int CPID, int UserID, string Role)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Nothing here checks for an existing member, so adding the same user to a plan twice
            // creates two rows. Role is stored as free text.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblCPCoreTeam(CPID, UserID, Role) VALUES(@CPID, @UserID, @Role)", con);

            cmd.Parameters.Add("@CPID", System.Data.SqlDbType.Int).Value = CPID;

            cmd.Parameters.Add("@UserID", System.Data.SqlDbType.Int).Value = UserID;

            cmd.Parameters.Add("@Role", System.Data.SqlDbType.NVarChar).Value = Role;

            return cmd;
        }

        //Read the core team members based on the CPID.
        public SqlDataReader readCoreTeamCP(int CPID)
        {
            if (con.State == System.Data.ConnectionState.Closed) con.Open();

            // The WHERE clause joins the two tables. A team member whose UserID has no
            // tblUserMaster row is left out, and the name columns come from tblUserMaster.
            SqlCommand cmdata = new SqlCommand("SELECT tblCPCoreTeam.UserID, " +
                                                      "tblCPCoreTeam.Role, " +
                                                      "FirstName, " +
                                                      "LastName, " +
                                                      "DisplayName " +
                                                      "FROM tblUserMaster, tblCPCoreTeam " +
                                                      "WHERE tblUserMaster.UserID = tblCPCoreTeam.UserID " +
                                                      "AND CPID = " + CPID, con);

            // The reader has to be closed before con runs another command, just like the other
            // readers stored in readDtls.
            readDtls = cmdata.ExecuteReader();

            return readDtls;
        }

        //Delete core team members when the selected Control Plan is deleted.
        public SqlCommand deleteCoreTeamCP(int CPID)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Removes all core team rows of the plan in one statement.
            SqlCommand cmd = new SqlCommand("DELETE FROM tblCPCoreTeam WHERE CPID = " + CPID, con);

            return cmd;
        }

        //Insert Master data of Process Flow Chart
        public SqlCommand InsertMasterDataProcessFlowChart(string pfcname, string department, string productdesc, int priviledge, string pfcdate, int userid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            // Unlike InsertMasterDataPFC, this version returns an unexecuted command. It leaves
            // PFCDispID out of the column list and binds PFCDate as NVarChar text, so any date
            // conversion happens on the server.
            SqlCommand cmd = new SqlCommand("INSERT INTO tblPFCMaster(PFCName, Department, ProductDesc, Priviledge, PFCDate,UserID) VALUES(@PFCName, @Department, @ProductDesc, @Priviledge, @PFCDate, @UserID)", con);

            cmd.Parameters.Add("@PFCName", System.Data.SqlDbType.NVarChar).Value = pfcname;

            cmd.Parameters.Add("@Department", System.Data.SqlDbType.NVarChar).Value = department;

            cmd.Parameters.Add("@ProductDesc", System.Data.SqlDbType.NVarChar).Value = productdesc;

            cmd.Parameters.Add("@Priviledge", System.Data.SqlDbType.Int).Value = priviledge;

            cmd.Parameters.Add("@PFCDate", System.Data.SqlDbType.NVarChar).Value = pfcdate;

            cmd.Parameters.Add("@UserID", System.Data.SqlDbType.Int).Value = userid;

            return cmd;
        }

        //Insert master data starts
        public void InsertMasterDataPFC(string pfcname, string department, string productdesc, int priviledge, string pfcdate, int userid, string pfcdispid)
        {
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();

            SqlTransaction trans;

            SqlCommand cmd = null;

            // As in InsertMasterDataCP, the transaction is begun before the try block, so a
            // failure to begin it is not caught here.
            trans = con.BeginTransaction();
             try
             {
                 // Assigning cmd inside the try block means a failure while building or binding
                 // the command is also handled by the rollback below.
                 cmd = new SqlCommand("INSERT INTO tblPFCMaster(PFCName, Department, ProductDesc, Priviledge, PFCDate,UserID,PFCDispID) VALUES(@PFCName, @Department, @ProductDesc, @Priviledge, @PFCDate, @UserID,@PFCDispID)", con);
                
                cmd.Transaction = trans;

                cmd.Parameters.Add("@PFCName", System.Data.SqlDbType.NVarChar).Value = pfcname;

                cmd.Parameters.Add("@Department", System.Data.SqlDbType.NVarChar).Value = department;

                cmd.Parameters.Add("@ProductDesc", System.Data.SqlDbType.NVarChar).Value = productdesc;

                cmd.Parameters.Add("@Priviledge", System.Data.SqlDbType.Int).Value = priviledge;

                // The date text is parsed with the current culture. Text that cannot be parsed
                // throws inside the try block and leads to a rollback.
                cmd.Parameters.Add("@PFCDate", System.Data.SqlDbType.DateTime).Value = Convert.ToDateTime(pfcdate);

                cmd.Parameters.Add("@UserID", System.Data.SqlDbType.Int).Value = userid;

                cmd.Parameters.Add("@PFCDispID", System.Data.SqlDbType.NVarChar).Value = pfcdispid;

                cmd.ExecuteNonQuery();

                // Commit is reached only after the insert succeeds.
                trans.Commit();
            }
            catch (Exception e)
            {
                // The catch block does not rethrow. After the message and the rollback, the method
                // returns normally, so the caller cannot tell from the call itself that no row was
                // written.
                MessageBox.Show("Exception : " + e.Message);

                try
                {
                    // If Rollback fails as well, its error is only shown, and the method still
                    // returns normally.
                    trans.Rollback();
                }
                catch (Exception exRollback)
                {
                    MessageBox.Show("Rollback Exception Type: " + exRollback.GetType());

                    MessageBox.Show("Message:" + exRollback.Message);
                }
            }
        }
        //Insert master data ends
    }
}
